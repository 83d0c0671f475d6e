/*
 * Builds, per instance, a list of FlightSimEvent entries, each created with the string
 * "ELDADEX_777", an integer id and a name string. Nearly every id is the public field
 * THIRD_PARTY_EVENT_ID_MIN (0x00011000, which is 69632) plus a fixed offset; three values are used
 * without the base. The constructor first computes locals for the left-hand CDU keys. It then uses
 * them three ways: plain for the EVT_CDU_L_ names, and shifted by two computed offsets for the
 * EVT_CDU_C_ and EVT_CDU_R_ names. Field initializers run before the constructor body, so the base
 * value and the empty list both exist before the first Add.
 */
using System;
using System.Collections.Generic;
using TormeLia.SimConnectDefinitions;

namespace TormeLia.ELDADEX
{
    /// <summary>
    /// Catalogue of the custom control events for the "ELDADEX_777" aircraft key. Each entry pairs a
    /// name with the numeric id sent to the simulator. Building an instance fills the list once.
    /// Nothing in this class removes or re-sorts entries afterwards.
    /// </summary>
    public partial class Eldadex777EventList
    {
        /// <summary>
        /// Nearly every id below is built by adding an offset to this base. 0x00011000 is 69632 in
        /// decimal, so offset 1 gives 69633 and the largest offset used, 14600, gives 84232, far
        /// inside Int32 range. It is a plain public instance field, neither const nor readonly. The
        /// constructor reads it only while it builds the list, and each id is evaluated before its
        /// Add call. Assigning a new value after construction therefore leaves the ids already in
        /// the list unchanged.
        /// </summary>
        public Int32 THIRD_PARTY_EVENT_ID_MIN = 0x00011000;


        /// <summary>
        /// Starts empty from its initializer and is filled by the Add calls in the constructor
        /// below. Within this file the list therefore holds the entries in the order the statements
        /// run. Add appends without looking at what is already present, so nothing here stops two
        /// entries from sharing a name or an id. The field is public, so any code holding the
        /// instance reads and can change this same list object.
        /// </summary>
        public List<FlightSimEvent> simEvents = new List<FlightSimEvent>();

        /// <summary>
        /// Works in three stages. It computes two CDU reference values and the two offsets derived
        /// from them, then one local per left-hand CDU key, then appends every entry. All of these
        /// are locals of the constructor, so other code sees the offsets only through the two
        /// entries that carry them as ids. Rebuilding the catalogue means constructing a new
        /// instance, because nothing here appends again to an existing one.
        /// </summary>
        public Eldadex777EventList()
        {
            // Evaluates to 69632 + 653 = 70285, the same value written for EVT_CDU_C_L1 much
            // further down. Its only use in this constructor is as the first operand of
            // CDU_EVT_OFFSET_C, where the base cancels out.
            var CDU_EVT_ID_MIN_L = THIRD_PARTY_EVENT_ID_MIN + 653;
            // Evaluates to 69632 + 328 = 69960, the id given to EVT_CDU_L_L1 and one below
            // EVT_CDU_L_L2 at 329. The left-hand CDU ids therefore start here. Both offsets below
            // subtract this value, so changing the 328 shifts every EVT_CDU_C_ and EVT_CDU_R_ id
            // that is computed from the offsets.
            var CDU_EVT_ID_MIN_C = THIRD_PARTY_EVENT_ID_MIN + 328;
            // Evaluates to 69632 + 401 = 70033, the value written literally for EVT_CDU_R_L1. Its
            // only use here is to compute CDU_EVT_OFFSET_R.
            var CDU_EVT_ID_MIN_R = THIRD_PARTY_EVENT_ID_MIN + 401;
            // The base cancels, leaving 653 - 328 = 325. Adding 325 to a left-hand CDU id gives
            // the EVT_CDU_C_ id with the same suffix; for the 0 key that is 69632 + 364 + 325 =
            // 70321. Changing 653 or 328 moves every offset-based C entry at once.
            // EVT_CDU_C_FMCCOMM and EVT_CDU_C_L1 are written as literals and do not move with it.
            var CDU_EVT_OFFSET_C = CDU_EVT_ID_MIN_L - CDU_EVT_ID_MIN_C;
            // Likewise 401 - 328 = 73. Adding 73 to a left-hand CDU id gives the matching
            // EVT_CDU_R_ id, so the R key for 0 is 69632 + 364 + 73 = 70069. EVT_CDU_R_FMCCOMM and
            // EVT_CDU_R_L1 are literals and would not follow a change to this offset.
            var CDU_EVT_OFFSET_R = CDU_EVT_ID_MIN_R - CDU_EVT_ID_MIN_C;
            // Each of the left-hand CDU locals declared from here on feeds three entries: itself,
            // itself plus 325 and itself plus 73. They are declared in name order, not id order,
            // so the values jump around. Together with the L1 literal they span 328 to 400 above
            // the base. A new entry given an offset in 328 to 400, 401 to 473 or 653 to 725 would
            // land on the same id as one of these keys or one of their derived C or R ids.
            var EVT_CDU_L_0 = THIRD_PARTY_EVENT_ID_MIN + 364;
            // Digits 1 to 9 take the consecutive offsets 354 to 362, so digit n sits at 353 + n,
            // for example 7 at 360. Digit 0, declared just above, is not at 353. It comes at 364,
            // after DOT at 363 and before PLUS_MINUS at 365.
            var EVT_CDU_L_1 = THIRD_PARTY_EVENT_ID_MIN + 354;
            var EVT_CDU_L_2 = THIRD_PARTY_EVENT_ID_MIN + 355;
            var EVT_CDU_L_3 = THIRD_PARTY_EVENT_ID_MIN + 356;
            var EVT_CDU_L_4 = THIRD_PARTY_EVENT_ID_MIN + 357;
            var EVT_CDU_L_5 = THIRD_PARTY_EVENT_ID_MIN + 358;
            var EVT_CDU_L_6 = THIRD_PARTY_EVENT_ID_MIN + 359;
            var EVT_CDU_L_7 = THIRD_PARTY_EVENT_ID_MIN + 360;
            var EVT_CDU_L_8 = THIRD_PARTY_EVENT_ID_MIN + 361;
            var EVT_CDU_L_9 = THIRD_PARTY_EVENT_ID_MIN + 362;
            // Letters A to Z take consecutive offsets 366 to 391 in alphabetical order, so a
            // letter's id is 366 plus its zero-based position. E is 366 + 4 = 370 and Z is 366 +
            // 25 = 391. Letter R, at 383, is a different key from R1 to R6, which sit at 334 to
            // 339.
            var EVT_CDU_L_A = THIRD_PARTY_EVENT_ID_MIN + 366;
            // The named keys from INIT_REF at 340 to NEXT_PAGE at 353 fill that range without
            // gaps: INIT_REF, RTE, DEP_ARR, ALTN, VNAV, FIX, LEGS, HOLD, PROG, EXEC, MENU,
            // NAV_RAD, PREV_PAGE, NEXT_PAGE. The block sits between R6 at 339 and digit 1 at 354.
            // Because the declarations are alphabetical, this contiguous block looks scattered
            // here.
            var EVT_CDU_L_ALTN = THIRD_PARTY_EVENT_ID_MIN + 343;
            var EVT_CDU_L_B = THIRD_PARTY_EVENT_ID_MIN + 367;
            // The highest left-hand CDU offset. Its derived ids are 69632 + 400 + 325 = 70357 for
            // the C entry and 69632 + 400 + 73 = 70105 for the R entry.
            var EVT_CDU_L_BRITENESS = THIRD_PARTY_EVENT_ID_MIN + 400;
            var EVT_CDU_L_C = THIRD_PARTY_EVENT_ID_MIN + 368;
            // SPACE 392, DEL 393, SLASH 394 and CLR 395 follow Z at 391 directly. No left-hand CDU
            // local uses 396 to 399, so BRITENESS at 400 stands apart from the rest of the block.
            var EVT_CDU_L_CLR = THIRD_PARTY_EVENT_ID_MIN + 395;
            var EVT_CDU_L_D = THIRD_PARTY_EVENT_ID_MIN + 369;
            var EVT_CDU_L_DEL = THIRD_PARTY_EVENT_ID_MIN + 393;
            var EVT_CDU_L_DEP_ARR = THIRD_PARTY_EVENT_ID_MIN + 342;
            var EVT_CDU_L_DOT = THIRD_PARTY_EVENT_ID_MIN + 363;
            var EVT_CDU_L_E = THIRD_PARTY_EVENT_ID_MIN + 370;
            var EVT_CDU_L_EXEC = THIRD_PARTY_EVENT_ID_MIN + 349;
            var EVT_CDU_L_F = THIRD_PARTY_EVENT_ID_MIN + 371;
            var EVT_CDU_L_FIX = THIRD_PARTY_EVENT_ID_MIN + 345;
            var EVT_CDU_L_G = THIRD_PARTY_EVENT_ID_MIN + 372;
            var EVT_CDU_L_H = THIRD_PARTY_EVENT_ID_MIN + 373;
            var EVT_CDU_L_HOLD = THIRD_PARTY_EVENT_ID_MIN + 347;
            var EVT_CDU_L_I = THIRD_PARTY_EVENT_ID_MIN + 374;
            var EVT_CDU_L_INIT_REF = THIRD_PARTY_EVENT_ID_MIN + 340;
            var EVT_CDU_L_J = THIRD_PARTY_EVENT_ID_MIN + 375;
            var EVT_CDU_L_K = THIRD_PARTY_EVENT_ID_MIN + 376;
            var EVT_CDU_L_L = THIRD_PARTY_EVENT_ID_MIN + 377;
            // Keys L2 to L6 take 329 to 333, directly after the 328 used for L1. L1 has no local
            // of its own. Each of its three entries is written as a literal that matches what the
            // offset rule would give.
            var EVT_CDU_L_L2 = THIRD_PARTY_EVENT_ID_MIN + 329;
            var EVT_CDU_L_L3 = THIRD_PARTY_EVENT_ID_MIN + 330;
            var EVT_CDU_L_L4 = THIRD_PARTY_EVENT_ID_MIN + 331;
            var EVT_CDU_L_L5 = THIRD_PARTY_EVENT_ID_MIN + 332;
            var EVT_CDU_L_L6 = THIRD_PARTY_EVENT_ID_MIN + 333;
            var EVT_CDU_L_LEGS = THIRD_PARTY_EVENT_ID_MIN + 346;
            var EVT_CDU_L_M = THIRD_PARTY_EVENT_ID_MIN + 378;
            var EVT_CDU_L_MENU = THIRD_PARTY_EVENT_ID_MIN + 350;
            var EVT_CDU_L_N = THIRD_PARTY_EVENT_ID_MIN + 379;
            var EVT_CDU_L_NAV_RAD = THIRD_PARTY_EVENT_ID_MIN + 351;
            var EVT_CDU_L_NEXT_PAGE = THIRD_PARTY_EVENT_ID_MIN + 353;
            var EVT_CDU_L_O = THIRD_PARTY_EVENT_ID_MIN + 380;
            var EVT_CDU_L_P = THIRD_PARTY_EVENT_ID_MIN + 381;
            var EVT_CDU_L_PLUS_MINUS = THIRD_PARTY_EVENT_ID_MIN + 365;
            var EVT_CDU_L_PREV_PAGE = THIRD_PARTY_EVENT_ID_MIN + 352;
            var EVT_CDU_L_PROG = THIRD_PARTY_EVENT_ID_MIN + 348;
            var EVT_CDU_L_Q = THIRD_PARTY_EVENT_ID_MIN + 382;
            var EVT_CDU_L_R = THIRD_PARTY_EVENT_ID_MIN + 383;
            // R1 to R6 take 334 to 339, directly after L6 at 333, so the twelve keys L1 to R6 fill
            // 328 to 339 in order. These are separate from the letter key R at 383.
            var EVT_CDU_L_R1 = THIRD_PARTY_EVENT_ID_MIN + 334;
            var EVT_CDU_L_R2 = THIRD_PARTY_EVENT_ID_MIN + 335;
            var EVT_CDU_L_R3 = THIRD_PARTY_EVENT_ID_MIN + 336;
            var EVT_CDU_L_R4 = THIRD_PARTY_EVENT_ID_MIN + 337;
            var EVT_CDU_L_R5 = THIRD_PARTY_EVENT_ID_MIN + 338;
            var EVT_CDU_L_R6 = THIRD_PARTY_EVENT_ID_MIN + 339;
            var EVT_CDU_L_RTE = THIRD_PARTY_EVENT_ID_MIN + 341;
            var EVT_CDU_L_S = THIRD_PARTY_EVENT_ID_MIN + 384;
            var EVT_CDU_L_SLASH = THIRD_PARTY_EVENT_ID_MIN + 394;
            var EVT_CDU_L_SPACE = THIRD_PARTY_EVENT_ID_MIN + 392;
            var EVT_CDU_L_T = THIRD_PARTY_EVENT_ID_MIN + 385;
            var EVT_CDU_L_U = THIRD_PARTY_EVENT_ID_MIN + 386;
            var EVT_CDU_L_V = THIRD_PARTY_EVENT_ID_MIN + 387;
            var EVT_CDU_L_VNAV = THIRD_PARTY_EVENT_ID_MIN + 344;
            var EVT_CDU_L_W = THIRD_PARTY_EVENT_ID_MIN + 388;
            var EVT_CDU_L_X = THIRD_PARTY_EVENT_ID_MIN + 389;
            var EVT_CDU_L_Y = THIRD_PARTY_EVENT_ID_MIN + 390;
            var EVT_CDU_L_Z = THIRD_PARTY_EVENT_ID_MIN + 391;

            // The two offsets are themselves added as entries, so these two ids are the bare
            // differences 325 and 73 rather than base-relative values. Both are far below 69633,
            // the smallest base-relative id in the list, so they cannot coincide with any of
            // those.
            simEvents.Add(new FlightSimEvent("ELDADEX_777", CDU_EVT_OFFSET_C, "CDU_EVT_OFFSET_C"));
            // Because the base cancels in the subtraction, this id stays 73 whatever
            // THIRD_PARTY_EVENT_ID_MIN holds, as the 325 on the previous line does.
            simEvents.Add(new FlightSimEvent("ELDADEX_777", CDU_EVT_OFFSET_R, "CDU_EVT_OFFSET_R"));
            // 20000 is used as is, without the base. A change to THIRD_PARTY_EVENT_ID_MIN moves
            // every other id in the list except this one and the two offset entries above.
            simEvents.Add(new FlightSimEvent("ELDADEX_777", 20000, "EVT_2D_PANEL_OFFSET"));
            // From here on most ids are written as the base plus a literal offset, so this one is
            // 69632 + 292 = 69924. The list is laid out by event name, not by id. Neighbouring
            // lines can therefore be far apart numerically, and one numeric range can be split
            // across distant parts of the list.
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 292, "EVT_ABS_AUTOBRAKE_SELECTOR"));
            // The EVT_ACP_CAPT_ entries use offsets between 536 and 575. MIC_ entries take 536 to
            // 541 and 554 to 558. REC_ entries take 548 to 553, 564 to 568, 571 and 573. The three
            // selectors take 569, 572 and 575. This line resolves to 69632 + 575 = 70207. The FO
            // and OBS groups below are tied to these values by fixed arithmetic, so renumbering
            // one group breaks that relation unless the others are renumbered too.
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 575, "EVT_ACP_CAPT_APP_SELECTOR"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 572, "EVT_ACP_CAPT_FILTER_SELECTOR"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 540, "EVT_ACP_CAPT_MIC_CAB"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 539, "EVT_ACP_CAPT_MIC_FLT"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 555, "EVT_ACP_CAPT_MIC_HFL"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 556, "EVT_ACP_CAPT_MIC_HFR"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 554, "EVT_ACP_CAPT_MIC_INT_SWITCH"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 541, "EVT_ACP_CAPT_MIC_PA"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 557, "EVT_ACP_CAPT_MIC_SAT1"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 558, "EVT_ACP_CAPT_MIC_SAT2"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 537, "EVT_ACP_CAPT_MIC_VHFC"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 536, "EVT_ACP_CAPT_MIC_VHFL"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 538, "EVT_ACP_CAPT_MIC_VHFR"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 573, "EVT_ACP_CAPT_REC_APP"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 552, "EVT_ACP_CAPT_REC_CAB"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 551, "EVT_ACP_CAPT_REC_FLT"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 565, "EVT_ACP_CAPT_REC_HFL"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 566, "EVT_ACP_CAPT_REC_HFR"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 553, "EVT_ACP_CAPT_REC_PA"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 567, "EVT_ACP_CAPT_REC_SAT1"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 568, "EVT_ACP_CAPT_REC_SAT2"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 564, "EVT_ACP_CAPT_REC_SPKR"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 549, "EVT_ACP_CAPT_REC_VHFC"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 548, "EVT_ACP_CAPT_REC_VHFL"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 550, "EVT_ACP_CAPT_REC_VHFR"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 571, "EVT_ACP_CAPT_REC_VORADF"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 569, "EVT_ACP_CAPT_VOR_ADF_SELECTOR"));
            // Each EVT_ACP_FO_ offset equals 1327 minus the EVT_ACP_CAPT_ offset with the same
            // suffix. APP_SELECTOR is 1327 - 575 = 752, which resolves to 69632 + 752 = 70384, and
            // MIC_VHFL is 1327 - 536 = 791. The order within the group is therefore reversed: VHFL
            // is the lowest of the three VHF ids for CAPT but the highest here. A mapping between
            // the two groups has to subtract from 1327 rather than add a constant.
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 752, "EVT_ACP_FO_APP_SELECTOR"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 755, "EVT_ACP_FO_FILTER_SELECTOR"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 787, "EVT_ACP_FO_MIC_CAB"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 788, "EVT_ACP_FO_MIC_FLT"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 772, "EVT_ACP_FO_MIC_HFL"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 771, "EVT_ACP_FO_MIC_HFR"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 773, "EVT_ACP_FO_MIC_INT_SWITCH"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 786, "EVT_ACP_FO_MIC_PA"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 770, "EVT_ACP_FO_MIC_SAT1"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 769, "EVT_ACP_FO_MIC_SAT2"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 790, "EVT_ACP_FO_MIC_VHFC"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 791, "EVT_ACP_FO_MIC_VHFL"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 789, "EVT_ACP_FO_MIC_VHFR"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 754, "EVT_ACP_FO_REC_APP"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 775, "EVT_ACP_FO_REC_CAB"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 776, "EVT_ACP_FO_REC_FLT"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 762, "EVT_ACP_FO_REC_HFL"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 761, "EVT_ACP_FO_REC_HFR"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 774, "EVT_ACP_FO_REC_PA"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 760, "EVT_ACP_FO_REC_SAT1"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 759, "EVT_ACP_FO_REC_SAT2"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 763, "EVT_ACP_FO_REC_SPKR"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 778, "EVT_ACP_FO_REC_VHFC"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 779, "EVT_ACP_FO_REC_VHFL"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 777, "EVT_ACP_FO_REC_VHFR"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 756, "EVT_ACP_FO_REC_VORADF"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 758, "EVT_ACP_FO_VOR_ADF_SELECTOR"));
            // Every EVT_ACP_OBS_ offset is exactly 71 above the EVT_ACP_CAPT_ offset with the same
            // suffix. MIC_VHFL goes from 536 to 607, which is 70239 in full, and APP_SELECTOR goes
            // from 575 to 646. Unlike the FO group, the OBS group keeps the CAPT ordering.
            // EVT_PED_OBS_AUDIO_SELECTOR, much further down at 648, lies just past this group's
            // highest offset.
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 646, "EVT_ACP_OBS_APP_SELECTOR"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 643, "EVT_ACP_OBS_FILTER_SELECTOR"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 611, "EVT_ACP_OBS_MIC_CAB"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 610, "EVT_ACP_OBS_MIC_FLT"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 626, "EVT_ACP_OBS_MIC_HFL"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 627, "EVT_ACP_OBS_MIC_HFR"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 625, "EVT_ACP_OBS_MIC_INT_SWITCH"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 612, "EVT_ACP_OBS_MIC_PA"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 628, "EVT_ACP_OBS_MIC_SAT1"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 629, "EVT_ACP_OBS_MIC_SAT2"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 608, "EVT_ACP_OBS_MIC_VHFC"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 607, "EVT_ACP_OBS_MIC_VHFL"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 609, "EVT_ACP_OBS_MIC_VHFR"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 644, "EVT_ACP_OBS_REC_APP"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 623, "EVT_ACP_OBS_REC_CAB"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 622, "EVT_ACP_OBS_REC_FLT"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 636, "EVT_ACP_OBS_REC_HFL"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 637, "EVT_ACP_OBS_REC_HFR"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 624, "EVT_ACP_OBS_REC_PA"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 638, "EVT_ACP_OBS_REC_SAT1"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 639, "EVT_ACP_OBS_REC_SAT2"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 635, "EVT_ACP_OBS_REC_SPKR"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 620, "EVT_ACP_OBS_REC_VHFC"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 619, "EVT_ACP_OBS_REC_VHFL"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 621, "EVT_ACP_OBS_REC_VHFR"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 642, "EVT_ACP_OBS_REC_VORADF"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 640, "EVT_ACP_OBS_VOR_ADF_SELECTOR"));
            // The three ALTN_FLAPS entries take consecutive offsets 510, 511 and 512, giving 70142
            // to 70144. They sit inside the 496 to 521 range used by the EVT_CONTROL_STAND_
            // entries listed later.
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 510, "EVT_ALTN_FLAPS_ARM"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 511, "EVT_ALTN_FLAPS_ARM_GUARD"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 512, "EVT_ALTN_FLAPS_POS"));
            // 69632 + 14027 = 83659. This id is far from EVT_MCP_AT_ARM_SWITCH_L and _R at 204 and
            // 205, so the three cannot be treated as one numeric range.
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 14027, "EVT_AT_ARM_SWITCHES"));

            // Each EVT_CDU_C_ id is the left-hand local plus CDU_EVT_OFFSET_C. Integer addition is
            // order-free, so writing the offset first changes nothing: key 1 is 325 + 69632 + 354
            // = 70311. The block repeats the left-hand block key for key, so adding a CDU key
            // means adding one local and three entries.
            simEvents.Add(new FlightSimEvent("ELDADEX_777", CDU_EVT_OFFSET_C + EVT_CDU_L_0, "EVT_CDU_C_0"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", CDU_EVT_OFFSET_C + EVT_CDU_L_1, "EVT_CDU_C_1"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", CDU_EVT_OFFSET_C + EVT_CDU_L_2, "EVT_CDU_C_2"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", CDU_EVT_OFFSET_C + EVT_CDU_L_3, "EVT_CDU_C_3"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", CDU_EVT_OFFSET_C + EVT_CDU_L_4, "EVT_CDU_C_4"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", CDU_EVT_OFFSET_C + EVT_CDU_L_5, "EVT_CDU_C_5"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", CDU_EVT_OFFSET_C + EVT_CDU_L_6, "EVT_CDU_C_6"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", CDU_EVT_OFFSET_C + EVT_CDU_L_7, "EVT_CDU_C_7"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", CDU_EVT_OFFSET_C + EVT_CDU_L_8, "EVT_CDU_C_8"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", CDU_EVT_OFFSET_C + EVT_CDU_L_9, "EVT_CDU_C_9"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", CDU_EVT_OFFSET_C + EVT_CDU_L_A, "EVT_CDU_C_A"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", CDU_EVT_OFFSET_C + EVT_CDU_L_ALTN, "EVT_CDU_C_ALTN"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", CDU_EVT_OFFSET_C + EVT_CDU_L_B, "EVT_CDU_C_B"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", CDU_EVT_OFFSET_C + EVT_CDU_L_BRITENESS, "EVT_CDU_C_BRITENESS"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", CDU_EVT_OFFSET_C + EVT_CDU_L_C, "EVT_CDU_C_C"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", CDU_EVT_OFFSET_C + EVT_CDU_L_CLR, "EVT_CDU_C_CLR"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", CDU_EVT_OFFSET_C + EVT_CDU_L_D, "EVT_CDU_C_D"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", CDU_EVT_OFFSET_C + EVT_CDU_L_DEL, "EVT_CDU_C_DEL"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", CDU_EVT_OFFSET_C + EVT_CDU_L_DEP_ARR, "EVT_CDU_C_DEP_ARR"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", CDU_EVT_OFFSET_C + EVT_CDU_L_DOT, "EVT_CDU_C_DOT"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", CDU_EVT_OFFSET_C + EVT_CDU_L_E, "EVT_CDU_C_E"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", CDU_EVT_OFFSET_C + EVT_CDU_L_EXEC, "EVT_CDU_C_EXEC"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", CDU_EVT_OFFSET_C + EVT_CDU_L_F, "EVT_CDU_C_F"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", CDU_EVT_OFFSET_C + EVT_CDU_L_FIX, "EVT_CDU_C_FIX"));
            // Written with its own literal, 69632 + 6721 = 76353. It stands outside the offset
            // rule: 6721 is not 3471 + 325, so it cannot be derived from EVT_CDU_L_FMCCOMM and
            // does not move when CDU_EVT_OFFSET_C changes.
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 6721, "EVT_CDU_C_FMCCOMM"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", CDU_EVT_OFFSET_C + EVT_CDU_L_G, "EVT_CDU_C_G"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", CDU_EVT_OFFSET_C + EVT_CDU_L_H, "EVT_CDU_C_H"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", CDU_EVT_OFFSET_C + EVT_CDU_L_HOLD, "EVT_CDU_C_HOLD"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", CDU_EVT_OFFSET_C + EVT_CDU_L_I, "EVT_CDU_C_I"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", CDU_EVT_OFFSET_C + EVT_CDU_L_INIT_REF, "EVT_CDU_C_INIT_REF"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", CDU_EVT_OFFSET_C + EVT_CDU_L_J, "EVT_CDU_C_J"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", CDU_EVT_OFFSET_C + EVT_CDU_L_K, "EVT_CDU_C_K"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", CDU_EVT_OFFSET_C + EVT_CDU_L_L, "EVT_CDU_C_L"));
            // 69632 + 653 = 70285, equal to CDU_EVT_ID_MIN_L and also to 328 + 325 over the base,
            // so it agrees with the offset rule. No EVT_CDU_L_L1 local exists, so this id is a
            // literal. A change to 328 or to the offsets has to be repeated here by hand.
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 653, "EVT_CDU_C_L1"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", CDU_EVT_OFFSET_C + EVT_CDU_L_L2, "EVT_CDU_C_L2"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", CDU_EVT_OFFSET_C + EVT_CDU_L_L3, "EVT_CDU_C_L3"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", CDU_EVT_OFFSET_C + EVT_CDU_L_L4, "EVT_CDU_C_L4"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", CDU_EVT_OFFSET_C + EVT_CDU_L_L5, "EVT_CDU_C_L5"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", CDU_EVT_OFFSET_C + EVT_CDU_L_L6, "EVT_CDU_C_L6"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", CDU_EVT_OFFSET_C + EVT_CDU_L_LEGS, "EVT_CDU_C_LEGS"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", CDU_EVT_OFFSET_C + EVT_CDU_L_M, "EVT_CDU_C_M"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", CDU_EVT_OFFSET_C + EVT_CDU_L_MENU, "EVT_CDU_C_MENU"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", CDU_EVT_OFFSET_C + EVT_CDU_L_N, "EVT_CDU_C_N"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", CDU_EVT_OFFSET_C + EVT_CDU_L_NAV_RAD, "EVT_CDU_C_NAV_RAD"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", CDU_EVT_OFFSET_C + EVT_CDU_L_NEXT_PAGE, "EVT_CDU_C_NEXT_PAGE"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", CDU_EVT_OFFSET_C + EVT_CDU_L_O, "EVT_CDU_C_O"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", CDU_EVT_OFFSET_C + EVT_CDU_L_P, "EVT_CDU_C_P"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", CDU_EVT_OFFSET_C + EVT_CDU_L_PLUS_MINUS, "EVT_CDU_C_PLUS_MINUS"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", CDU_EVT_OFFSET_C + EVT_CDU_L_PREV_PAGE, "EVT_CDU_C_PREV_PAGE"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", CDU_EVT_OFFSET_C + EVT_CDU_L_PROG, "EVT_CDU_C_PROG"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", CDU_EVT_OFFSET_C + EVT_CDU_L_Q, "EVT_CDU_C_Q"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", CDU_EVT_OFFSET_C + EVT_CDU_L_R, "EVT_CDU_C_R"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", CDU_EVT_OFFSET_C + EVT_CDU_L_R1, "EVT_CDU_C_R1"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", CDU_EVT_OFFSET_C + EVT_CDU_L_R2, "EVT_CDU_C_R2"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", CDU_EVT_OFFSET_C + EVT_CDU_L_R3, "EVT_CDU_C_R3"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", CDU_EVT_OFFSET_C + EVT_CDU_L_R4, "EVT_CDU_C_R4"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", CDU_EVT_OFFSET_C + EVT_CDU_L_R5, "EVT_CDU_C_R5"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", CDU_EVT_OFFSET_C + EVT_CDU_L_R6, "EVT_CDU_C_R6"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", CDU_EVT_OFFSET_C + EVT_CDU_L_RTE, "EVT_CDU_C_RTE"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", CDU_EVT_OFFSET_C + EVT_CDU_L_S, "EVT_CDU_C_S"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", CDU_EVT_OFFSET_C + EVT_CDU_L_SLASH, "EVT_CDU_C_SLASH"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", CDU_EVT_OFFSET_C + EVT_CDU_L_SPACE, "EVT_CDU_C_SPACE"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", CDU_EVT_OFFSET_C + EVT_CDU_L_T, "EVT_CDU_C_T"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", CDU_EVT_OFFSET_C + EVT_CDU_L_U, "EVT_CDU_C_U"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", CDU_EVT_OFFSET_C + EVT_CDU_L_V, "EVT_CDU_C_V"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", CDU_EVT_OFFSET_C + EVT_CDU_L_VNAV, "EVT_CDU_C_VNAV"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", CDU_EVT_OFFSET_C + EVT_CDU_L_W, "EVT_CDU_C_W"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", CDU_EVT_OFFSET_C + EVT_CDU_L_X, "EVT_CDU_C_X"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", CDU_EVT_OFFSET_C + EVT_CDU_L_Y, "EVT_CDU_C_Y"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", CDU_EVT_OFFSET_C + EVT_CDU_L_Z, "EVT_CDU_C_Z"));

            // The left-hand entries use the locals directly, so each id is the base plus the
            // offset from its declaration. EVT_CDU_L_0 is 69632 + 364 = 69996. These are the
            // values the C and R blocks add 325 and 73 to.
            simEvents.Add(new FlightSimEvent("ELDADEX_777", EVT_CDU_L_0, "EVT_CDU_L_0"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", EVT_CDU_L_1, "EVT_CDU_L_1"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", EVT_CDU_L_2, "EVT_CDU_L_2"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", EVT_CDU_L_3, "EVT_CDU_L_3"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", EVT_CDU_L_4, "EVT_CDU_L_4"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", EVT_CDU_L_5, "EVT_CDU_L_5"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", EVT_CDU_L_6, "EVT_CDU_L_6"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", EVT_CDU_L_7, "EVT_CDU_L_7"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", EVT_CDU_L_8, "EVT_CDU_L_8"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", EVT_CDU_L_9, "EVT_CDU_L_9"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", EVT_CDU_L_A, "EVT_CDU_L_A"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", EVT_CDU_L_ALTN, "EVT_CDU_L_ALTN"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", EVT_CDU_L_B, "EVT_CDU_L_B"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", EVT_CDU_L_BRITENESS, "EVT_CDU_L_BRITENESS"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", EVT_CDU_L_C, "EVT_CDU_L_C"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", EVT_CDU_L_CLR, "EVT_CDU_L_CLR"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", EVT_CDU_L_D, "EVT_CDU_L_D"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", EVT_CDU_L_DEL, "EVT_CDU_L_DEL"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", EVT_CDU_L_DEP_ARR, "EVT_CDU_L_DEP_ARR"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", EVT_CDU_L_DOT, "EVT_CDU_L_DOT"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", EVT_CDU_L_E, "EVT_CDU_L_E"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", EVT_CDU_L_EXEC, "EVT_CDU_L_EXEC"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", EVT_CDU_L_F, "EVT_CDU_L_F"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", EVT_CDU_L_FIX, "EVT_CDU_L_FIX"));
            // 69632 + 3471 = 73103. This id has no local, so neither the C nor the R FMCCOMM entry
            // is computed from it.
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 3471, "EVT_CDU_L_FMCCOMM"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", EVT_CDU_L_G, "EVT_CDU_L_G"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", EVT_CDU_L_H, "EVT_CDU_L_H"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", EVT_CDU_L_HOLD, "EVT_CDU_L_HOLD"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", EVT_CDU_L_I, "EVT_CDU_L_I"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", EVT_CDU_L_INIT_REF, "EVT_CDU_L_INIT_REF"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", EVT_CDU_L_J, "EVT_CDU_L_J"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", EVT_CDU_L_K, "EVT_CDU_L_K"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", EVT_CDU_L_L, "EVT_CDU_L_L"));
            // 69632 + 328 = 69960, the same value as CDU_EVT_ID_MIN_C. The L1 id therefore appears
            // twice in the constructor: once in that local and once as this literal.
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 328, "EVT_CDU_L_L1"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", EVT_CDU_L_L2, "EVT_CDU_L_L2"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", EVT_CDU_L_L3, "EVT_CDU_L_L3"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", EVT_CDU_L_L4, "EVT_CDU_L_L4"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", EVT_CDU_L_L5, "EVT_CDU_L_L5"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", EVT_CDU_L_L6, "EVT_CDU_L_L6"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", EVT_CDU_L_LEGS, "EVT_CDU_L_LEGS"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", EVT_CDU_L_M, "EVT_CDU_L_M"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", EVT_CDU_L_MENU, "EVT_CDU_L_MENU"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", EVT_CDU_L_N, "EVT_CDU_L_N"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", EVT_CDU_L_NAV_RAD, "EVT_CDU_L_NAV_RAD"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", EVT_CDU_L_NEXT_PAGE, "EVT_CDU_L_NEXT_PAGE"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", EVT_CDU_L_O, "EVT_CDU_L_O"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", EVT_CDU_L_P, "EVT_CDU_L_P"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", EVT_CDU_L_PLUS_MINUS, "EVT_CDU_L_PLUS_MINUS"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", EVT_CDU_L_PREV_PAGE, "EVT_CDU_L_PREV_PAGE"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", EVT_CDU_L_PROG, "EVT_CDU_L_PROG"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", EVT_CDU_L_Q, "EVT_CDU_L_Q"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", EVT_CDU_L_R, "EVT_CDU_L_R"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", EVT_CDU_L_R1, "EVT_CDU_L_R1"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", EVT_CDU_L_R2, "EVT_CDU_L_R2"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", EVT_CDU_L_R3, "EVT_CDU_L_R3"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", EVT_CDU_L_R4, "EVT_CDU_L_R4"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", EVT_CDU_L_R5, "EVT_CDU_L_R5"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", EVT_CDU_L_R6, "EVT_CDU_L_R6"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", EVT_CDU_L_RTE, "EVT_CDU_L_RTE"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", EVT_CDU_L_S, "EVT_CDU_L_S"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", EVT_CDU_L_SLASH, "EVT_CDU_L_SLASH"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", EVT_CDU_L_SPACE, "EVT_CDU_L_SPACE"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", EVT_CDU_L_T, "EVT_CDU_L_T"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", EVT_CDU_L_U, "EVT_CDU_L_U"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", EVT_CDU_L_V, "EVT_CDU_L_V"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", EVT_CDU_L_VNAV, "EVT_CDU_L_VNAV"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", EVT_CDU_L_W, "EVT_CDU_L_W"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", EVT_CDU_L_X, "EVT_CDU_L_X"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", EVT_CDU_L_Y, "EVT_CDU_L_Y"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", EVT_CDU_L_Z, "EVT_CDU_L_Z"));

            // Each EVT_CDU_R_ id is the left-hand local plus 73. Letter Z, at 391, becomes 69632 +
            // 391 + 73 = 70096. The derived R ids span 401 to 473 above the base.
            simEvents.Add(new FlightSimEvent("ELDADEX_777", CDU_EVT_OFFSET_R + EVT_CDU_L_0, "EVT_CDU_R_0"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", CDU_EVT_OFFSET_R + EVT_CDU_L_1, "EVT_CDU_R_1"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", CDU_EVT_OFFSET_R + EVT_CDU_L_2, "EVT_CDU_R_2"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", CDU_EVT_OFFSET_R + EVT_CDU_L_3, "EVT_CDU_R_3"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", CDU_EVT_OFFSET_R + EVT_CDU_L_4, "EVT_CDU_R_4"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", CDU_EVT_OFFSET_R + EVT_CDU_L_5, "EVT_CDU_R_5"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", CDU_EVT_OFFSET_R + EVT_CDU_L_6, "EVT_CDU_R_6"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", CDU_EVT_OFFSET_R + EVT_CDU_L_7, "EVT_CDU_R_7"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", CDU_EVT_OFFSET_R + EVT_CDU_L_8, "EVT_CDU_R_8"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", CDU_EVT_OFFSET_R + EVT_CDU_L_9, "EVT_CDU_R_9"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", CDU_EVT_OFFSET_R + EVT_CDU_L_A, "EVT_CDU_R_A"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", CDU_EVT_OFFSET_R + EVT_CDU_L_ALTN, "EVT_CDU_R_ALTN"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", CDU_EVT_OFFSET_R + EVT_CDU_L_B, "EVT_CDU_R_B"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", CDU_EVT_OFFSET_R + EVT_CDU_L_BRITENESS, "EVT_CDU_R_BRITENESS"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", CDU_EVT_OFFSET_R + EVT_CDU_L_C, "EVT_CDU_R_C"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", CDU_EVT_OFFSET_R + EVT_CDU_L_CLR, "EVT_CDU_R_CLR"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", CDU_EVT_OFFSET_R + EVT_CDU_L_D, "EVT_CDU_R_D"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", CDU_EVT_OFFSET_R + EVT_CDU_L_DEL, "EVT_CDU_R_DEL"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", CDU_EVT_OFFSET_R + EVT_CDU_L_DEP_ARR, "EVT_CDU_R_DEP_ARR"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", CDU_EVT_OFFSET_R + EVT_CDU_L_DOT, "EVT_CDU_R_DOT"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", CDU_EVT_OFFSET_R + EVT_CDU_L_E, "EVT_CDU_R_E"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", CDU_EVT_OFFSET_R + EVT_CDU_L_EXEC, "EVT_CDU_R_EXEC"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", CDU_EVT_OFFSET_R + EVT_CDU_L_F, "EVT_CDU_R_F"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", CDU_EVT_OFFSET_R + EVT_CDU_L_FIX, "EVT_CDU_R_FIX"));
            // 69632 + 4201 = 73833. Like the other two FMCCOMM entries it is an independent
            // literal. 4201 is not 3471 + 73, so CDU_EVT_OFFSET_R does not reach it.
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 4201, "EVT_CDU_R_FMCCOMM"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", CDU_EVT_OFFSET_R + EVT_CDU_L_G, "EVT_CDU_R_G"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", CDU_EVT_OFFSET_R + EVT_CDU_L_H, "EVT_CDU_R_H"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", CDU_EVT_OFFSET_R + EVT_CDU_L_HOLD, "EVT_CDU_R_HOLD"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", CDU_EVT_OFFSET_R + EVT_CDU_L_I, "EVT_CDU_R_I"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", CDU_EVT_OFFSET_R + EVT_CDU_L_INIT_REF, "EVT_CDU_R_INIT_REF"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", CDU_EVT_OFFSET_R + EVT_CDU_L_J, "EVT_CDU_R_J"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", CDU_EVT_OFFSET_R + EVT_CDU_L_K, "EVT_CDU_R_K"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", CDU_EVT_OFFSET_R + EVT_CDU_L_L, "EVT_CDU_R_L"));
            // 69632 + 401 = 70033, equal to CDU_EVT_ID_MIN_R and to 328 + 73 over the base. It has
            // to be kept in step by hand with the R offset.
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 401, "EVT_CDU_R_L1"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", CDU_EVT_OFFSET_R + EVT_CDU_L_L2, "EVT_CDU_R_L2"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", CDU_EVT_OFFSET_R + EVT_CDU_L_L3, "EVT_CDU_R_L3"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", CDU_EVT_OFFSET_R + EVT_CDU_L_L4, "EVT_CDU_R_L4"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", CDU_EVT_OFFSET_R + EVT_CDU_L_L5, "EVT_CDU_R_L5"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", CDU_EVT_OFFSET_R + EVT_CDU_L_L6, "EVT_CDU_R_L6"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", CDU_EVT_OFFSET_R + EVT_CDU_L_LEGS, "EVT_CDU_R_LEGS"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", CDU_EVT_OFFSET_R + EVT_CDU_L_M, "EVT_CDU_R_M"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", CDU_EVT_OFFSET_R + EVT_CDU_L_MENU, "EVT_CDU_R_MENU"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", CDU_EVT_OFFSET_R + EVT_CDU_L_N, "EVT_CDU_R_N"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", CDU_EVT_OFFSET_R + EVT_CDU_L_NAV_RAD, "EVT_CDU_R_NAV_RAD"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", CDU_EVT_OFFSET_R + EVT_CDU_L_NEXT_PAGE, "EVT_CDU_R_NEXT_PAGE"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", CDU_EVT_OFFSET_R + EVT_CDU_L_O, "EVT_CDU_R_O"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", CDU_EVT_OFFSET_R + EVT_CDU_L_P, "EVT_CDU_R_P"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", CDU_EVT_OFFSET_R + EVT_CDU_L_PLUS_MINUS, "EVT_CDU_R_PLUS_MINUS"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", CDU_EVT_OFFSET_R + EVT_CDU_L_PREV_PAGE, "EVT_CDU_R_PREV_PAGE"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", CDU_EVT_OFFSET_R + EVT_CDU_L_PROG, "EVT_CDU_R_PROG"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", CDU_EVT_OFFSET_R + EVT_CDU_L_Q, "EVT_CDU_R_Q"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", CDU_EVT_OFFSET_R + EVT_CDU_L_R, "EVT_CDU_R_R"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", CDU_EVT_OFFSET_R + EVT_CDU_L_R1, "EVT_CDU_R_R1"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", CDU_EVT_OFFSET_R + EVT_CDU_L_R2, "EVT_CDU_R_R2"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", CDU_EVT_OFFSET_R + EVT_CDU_L_R3, "EVT_CDU_R_R3"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", CDU_EVT_OFFSET_R + EVT_CDU_L_R4, "EVT_CDU_R_R4"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", CDU_EVT_OFFSET_R + EVT_CDU_L_R5, "EVT_CDU_R_R5"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", CDU_EVT_OFFSET_R + EVT_CDU_L_R6, "EVT_CDU_R_R6"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", CDU_EVT_OFFSET_R + EVT_CDU_L_RTE, "EVT_CDU_R_RTE"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", CDU_EVT_OFFSET_R + EVT_CDU_L_S, "EVT_CDU_R_S"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", CDU_EVT_OFFSET_R + EVT_CDU_L_SLASH, "EVT_CDU_R_SLASH"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", CDU_EVT_OFFSET_R + EVT_CDU_L_SPACE, "EVT_CDU_R_SPACE"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", CDU_EVT_OFFSET_R + EVT_CDU_L_T, "EVT_CDU_R_T"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", CDU_EVT_OFFSET_R + EVT_CDU_L_U, "EVT_CDU_R_U"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", CDU_EVT_OFFSET_R + EVT_CDU_L_V, "EVT_CDU_R_V"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", CDU_EVT_OFFSET_R + EVT_CDU_L_VNAV, "EVT_CDU_R_VNAV"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", CDU_EVT_OFFSET_R + EVT_CDU_L_W, "EVT_CDU_R_W"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", CDU_EVT_OFFSET_R + EVT_CDU_L_X, "EVT_CDU_R_X"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", CDU_EVT_OFFSET_R + EVT_CDU_L_Y, "EVT_CDU_R_Y"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", CDU_EVT_OFFSET_R + EVT_CDU_L_Z, "EVT_CDU_R_Z"));

            // The chart light pair resolves to 69632 + 1107 = 70739 and 70740. Left takes the
            // lower id here, while the WORKTABLE_LIGHT pair near the end gives left the higher one
            // (1106 against 1105).
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 1107, "EVT_CHART_LIGHT_L"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 1108, "EVT_CHART_LIGHT_R"));
            // For CHR, ET, SET and TIME_DATE_SELECT, each EVT_CHRONO_R_ offset is 108 above its _L
            // counterpart: 171 becomes 279, so 69803 becomes 69911. The TIME_DATE_PUSH pair, 1721
            // and 2802, does not follow that step. Each of these two equals ten times the matching
            // SELECT offset (172 or 280) plus a final digit.
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 171, "EVT_CHRONO_L_CHR"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 173, "EVT_CHRONO_L_ET"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 174, "EVT_CHRONO_L_SET"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 1721, "EVT_CHRONO_L_TIME_DATE_PUSH"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 172, "EVT_CHRONO_L_TIME_DATE_SELECT"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 279, "EVT_CHRONO_R_CHR"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 281, "EVT_CHRONO_R_ET"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 282, "EVT_CHRONO_R_SET"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 2802, "EVT_CHRONO_R_TIME_DATE_PUSH"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 280, "EVT_CHRONO_R_TIME_DATE_SELECT"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 1112, "EVT_CLICKSPOT_GMCS_ZOOM"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 1101, "EVT_CLICKSPOT_ISFD"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 1102, "EVT_CLICKSPOT_STBY_ADI"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 1104, "EVT_CLICKSPOT_STBY_ALTIMETER"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 1103, "EVT_CLICKSPOT_STBY_ASI"));
            // EVT_CLOCK_L and _R are 165 and 275, a gap of 110. The map lights differ by 108, the
            // glareshield mics by 106 and the master warning resets by 95. No single constant
            // turns a left id into its right counterpart across this list.
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 165, "EVT_CLOCK_L"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 275, "EVT_CLOCK_R"));
            // 69632 + 14002 = 83634. The _TOGGLE entries spread through the list use 14000 to
            // 14004, the EVT_DOOR_ entries 14011 to 14026, and EVT_AT_ARM_SWITCHES 14027. Together
            // these form one contiguous band of offsets apart from 14005 to 14010.
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 14002, "EVT_COCKPIT_LIGHTS_TOGGLE"));
            // The EVT_COM1_ entries occupy 525 to 535. AM_SWITCH, for example, is 69632 + 534 =
            // 70166. The COM2 and COM3 groups below are tied to these offsets arithmetically, so a
            // change to one COM1 value breaks those relations unless its counterparts change as
            // well.
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 534, "EVT_COM1_AM_SWITCH"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 525, "EVT_COM1_HF_SENSOR_KNOB"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 533, "EVT_COM1_HFL_SWITCH"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 535, "EVT_COM1_HFR_SWITCH"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 528, "EVT_COM1_INNER_SELECTOR"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 527, "EVT_COM1_OUTER_SELECTOR"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 532, "EVT_COM1_PNL_OFF_SWITCH"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 526, "EVT_COM1_TRANSFER_SWITCH"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 530, "EVT_COM1_VHFC_SWITCH"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 529, "EVT_COM1_VHFL_SWITCH"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 531, "EVT_COM1_VHFR_SWITCH"));
            // Each EVT_COM2_ offset equals 1327 minus the COM1 offset with the same suffix, the
            // same sum that links the ACP CAPT and FO groups. AM_SWITCH is 1327 - 534 = 793, so
            // the group fills 792 to 802 in reverse order, with HFR lowest at 792 and
            // HF_SENSOR_KNOB highest at 802.
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 793, "EVT_COM2_AM_SWITCH"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 802, "EVT_COM2_HF_SENSOR_KNOB"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 794, "EVT_COM2_HFL_SWITCH"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 792, "EVT_COM2_HFR_SWITCH"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 799, "EVT_COM2_INNER_SELECTOR"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 800, "EVT_COM2_OUTER_SELECTOR"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 795, "EVT_COM2_PNL_OFF_SWITCH"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 801, "EVT_COM2_TRANSFER_SWITCH"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 797, "EVT_COM2_VHFC_SWITCH"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 798, "EVT_COM2_VHFL_SWITCH"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 796, "EVT_COM2_VHFR_SWITCH"));
            // Each EVT_COM3_ offset is exactly 71 above the COM1 offset with the same suffix:
            // AM_SWITCH goes from 534 to 605, and HF_SENSOR_KNOB from 525 to 596. This is the same
            // step that links the ACP CAPT and OBS groups, and it gives the range 596 to 606.
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 605, "EVT_COM3_AM_SWITCH"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 596, "EVT_COM3_HF_SENSOR_KNOB"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 604, "EVT_COM3_HFL_SWITCH"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 606, "EVT_COM3_HFR_SWITCH"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 599, "EVT_COM3_INNER_SELECTOR"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 598, "EVT_COM3_OUTER_SELECTOR"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 603, "EVT_COM3_PNL_OFF_SWITCH"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 597, "EVT_COM3_TRANSFER_SWITCH"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 601, "EVT_COM3_VHFC_SWITCH"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 600, "EVT_COM3_VHFL_SWITCH"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 602, "EVT_COM3_VHFR_SWITCH"));
            // The EVT_CONTROL_STAND_ entries use offsets from 496 to 521 for the levers and
            // switches, with detent entries placed far above. Within this group, engine 2 items
            // are mostly 4 above engine 1: TOGA 500 and 504, FWD_THRUST 501 and 505, REV_THRUST
            // 499 and 503, AT_DISENGAGE 502 and 506. The START_LEVER pair, 520 and 521, differ by
            // 1.
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 496, "EVT_CONTROL_STAND_ALT_PITCH_TRIM_LEVER"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 502, "EVT_CONTROL_STAND_AT1_DISENGAGE_SWITCH"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 506, "EVT_CONTROL_STAND_AT2_DISENGAGE_SWITCH"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 520, "EVT_CONTROL_STAND_ENG1_START_LEVER"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 521, "EVT_CONTROL_STAND_ENG2_START_LEVER"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 507, "EVT_CONTROL_STAND_FLAPS_LEVER"));
            // Each detent is ten times the lever's 507 plus 1 to 7, running 0, 1, 5, 15, 20, 25,
            // 30 in angle order: 5071 is 74703 in full. The lines are sorted by name, so _5 (5073)
            // comes last here even though its id lies between _1 and _15.
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 5071, "EVT_CONTROL_STAND_FLAPS_LEVER_0"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 5072, "EVT_CONTROL_STAND_FLAPS_LEVER_1"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 5074, "EVT_CONTROL_STAND_FLAPS_LEVER_15"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 5075, "EVT_CONTROL_STAND_FLAPS_LEVER_20"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 5076, "EVT_CONTROL_STAND_FLAPS_LEVER_25"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 5077, "EVT_CONTROL_STAND_FLAPS_LEVER_30"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 5073, "EVT_CONTROL_STAND_FLAPS_LEVER_5"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 501, "EVT_CONTROL_STAND_FWD_THRUST1_LEVER"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 505, "EVT_CONTROL_STAND_FWD_THRUST2_LEVER"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 515, "EVT_CONTROL_STAND_PARK_BRAKE_LEVER"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 499, "EVT_CONTROL_STAND_REV_THRUST1_LEVER"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 503, "EVT_CONTROL_STAND_REV_THRUST2_LEVER"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 498, "EVT_CONTROL_STAND_SPEED_BRAKE_LEVER"));
            // The speed brake detents are ten times the lever's 498 plus 1 to 4: DOWN 4981, ARM
            // 4982, UP 4983 and 50 at 4984, which is 74616 in full. As with the flaps, the name
            // order of the lines differs from the id order.
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 4984, "EVT_CONTROL_STAND_SPEED_BRAKE_LEVER_50"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 4982, "EVT_CONTROL_STAND_SPEED_BRAKE_LEVER_ARM"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 4981, "EVT_CONTROL_STAND_SPEED_BRAKE_LEVER_DOWN"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 4983, "EVT_CONTROL_STAND_SPEED_BRAKE_LEVER_UP"));
            // Each STABCUTOUT switch sits one above its _GUARD entry (517 over 516, 519 over 518).
            // Several other guard pairs in this list put the guard above the switch instead, so
            // the direction has to be checked for each pair.
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 517, "EVT_CONTROL_STAND_STABCUTOUT_SWITCH_C"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 516, "EVT_CONTROL_STAND_STABCUTOUT_SWITCH_C_GUARD"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 519, "EVT_CONTROL_STAND_STABCUTOUT_SWITCH_R"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 518, "EVT_CONTROL_STAND_STABCUTOUT_SWITCH_R_GUARD"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 500, "EVT_CONTROL_STAND_TOGA1_SWITCH"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 504, "EVT_CONTROL_STAND_TOGA2_SWITCH"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 14600, "EVT_CTRL_ACCELERATION_DISABLE"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 14600, "EVT_CTRL_ACCELERATION_ENABLE"));
            // ACPT, CANC and RJCT take 178 to 180 on the left and 269 to 271 on the right. Within
            // each side the order is the same, but the left-to-right gap here is 91.
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 178, "EVT_DATA_LINK_ACPT_LEFT"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 269, "EVT_DATA_LINK_ACPT_RIGHT"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 179, "EVT_DATA_LINK_CANC_LEFT"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 270, "EVT_DATA_LINK_CANC_RIGHT"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 180, "EVT_DATA_LINK_RJCT_LEFT"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 271, "EVT_DATA_LINK_RJCT_RIGHT"));
            // The numbered doors 1L to 4R take 14011 to 14018, alternating L then R, so 1L
            // resolves to 83643. Next come the overwing exits at 14019 and 14020, then the cargo
            // doors at 14021 to 14024 starting with FWD, FWD_ACCESS at 14025 and EE_ACCESS at
            // 14026. Name order puts CARGO_AFT (14022) before CARGO_FWD (14021).
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 14011, "EVT_DOOR_1L"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 14012, "EVT_DOOR_1R"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 14013, "EVT_DOOR_2L"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 14014, "EVT_DOOR_2R"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 14015, "EVT_DOOR_3L"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 14016, "EVT_DOOR_3R"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 14017, "EVT_DOOR_4L"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 14018, "EVT_DOOR_4R"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 14022, "EVT_DOOR_CARGO_AFT"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 14023, "EVT_DOOR_CARGO_BULK"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 14021, "EVT_DOOR_CARGO_FWD"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 14024, "EVT_DOOR_CARGO_MAIN"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 14026, "EVT_DOOR_EE_ACCESS"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 14025, "EVT_DOOR_FWD_ACCESS"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 14019, "EVT_DOOR_OVERWING_EXIT_L"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 14020, "EVT_DOOR_OVERWING_EXIT_R"));
            // The DSP switch entries occupy 231 to 247 without gaps. AIR_SWITCH, first by name, is
            // 239, and L_INBD_SWITCH, the lowest, is 69632 + 231 = 69863. The two INDB_DSPL
            // entries below do not belong to that run.
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 239, "EVT_DSP_AIR_SWITCH"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 243, "EVT_DSP_CAM_SWITCH"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 247, "EVT_DSP_CANC_RCL_SWITCH"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 244, "EVT_DSP_CHKL_SWITCH"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 245, "EVT_DSP_COMM_SWITCH"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 240, "EVT_DSP_DOOR_SWITCH"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 236, "EVT_DSP_ELEC_SWITCH"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 234, "EVT_DSP_ENG_SWITCH"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 242, "EVT_DSP_FCTL_SWITCH"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 238, "EVT_DSP_FUEL_SWITCH"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 241, "EVT_DSP_GEAR_SWITCH"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 237, "EVT_DSP_HYD_SWITCH"));
            // INDB_DSPL_L at 315 and INDB_DSPL_R at 290 sit outside the 231 to 247 run of the
            // other DSP entries, and the left one takes the higher id.
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 315, "EVT_DSP_INDB_DSPL_L"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 290, "EVT_DSP_INDB_DSPL_R"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 231, "EVT_DSP_L_INBD_SWITCH"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 233, "EVT_DSP_LWR_CTR_SWITCH"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 246, "EVT_DSP_NAV_SWITCH"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 232, "EVT_DSP_R_INBD_SWITCH"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 235, "EVT_DSP_STAT_SWITCH"));
            // Captain-named EFIS entries occupy 181 to 201 without gaps. This line is 69632 + 198
            // = 69830. MINIMUMS_RADIO_BARO is lowest at 181 and TERR highest at 201.
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 198, "EVT_EFIS_CPT_ARPT"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 191, "EVT_EFIS_CPT_BARO"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 190, "EVT_EFIS_CPT_BARO_IN_HPA"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 192, "EVT_EFIS_CPT_BARO_STD"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 199, "EVT_EFIS_CPT_DATA"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 193, "EVT_EFIS_CPT_FPV"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 182, "EVT_EFIS_CPT_MINIMUMS"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 181, "EVT_EFIS_CPT_MINIMUMS_RADIO_BARO"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 183, "EVT_EFIS_CPT_MINIMUMS_RST"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 185, "EVT_EFIS_CPT_MODE"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 186, "EVT_EFIS_CPT_MODE_CTR"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 194, "EVT_EFIS_CPT_MTRS"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 200, "EVT_EFIS_CPT_POS"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 187, "EVT_EFIS_CPT_RANGE"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 188, "EVT_EFIS_CPT_RANGE_TFC"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 196, "EVT_EFIS_CPT_STA"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 201, "EVT_EFIS_CPT_TERR"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 184, "EVT_EFIS_CPT_VOR_ADF_SELECTOR_L"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 189, "EVT_EFIS_CPT_VOR_ADF_SELECTOR_R"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 197, "EVT_EFIS_CPT_WPT"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 195, "EVT_EFIS_CPT_WXR"));
            // Every EVT_EFIS_FO_ offset except DATA is 67 above the EVT_EFIS_CPT_ offset with the
            // same suffix: ARPT goes from 198 to 265, which is 69897 in full. EVT_EFIS_FO_DATA, at
            // 2661, is not 199 + 67, so a CPT-to-FO conversion by adding 67 gives 266 for it, not
            // the 2661 listed here.
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 265, "EVT_EFIS_FO_ARPT"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 258, "EVT_EFIS_FO_BARO"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 257, "EVT_EFIS_FO_BARO_IN_HPA"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 259, "EVT_EFIS_FO_BARO_STD"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 2661, "EVT_EFIS_FO_DATA"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 260, "EVT_EFIS_FO_FPV"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 249, "EVT_EFIS_FO_MINIMUMS"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 248, "EVT_EFIS_FO_MINIMUMS_RADIO_BARO"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 250, "EVT_EFIS_FO_MINIMUMS_RST"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 252, "EVT_EFIS_FO_MODE"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 253, "EVT_EFIS_FO_MODE_CTR"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 261, "EVT_EFIS_FO_MTRS"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 267, "EVT_EFIS_FO_POS"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 254, "EVT_EFIS_FO_RANGE"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 255, "EVT_EFIS_FO_RANGE_TFC"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 263, "EVT_EFIS_FO_STA"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 268, "EVT_EFIS_FO_TERR"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 251, "EVT_EFIS_FO_VOR_ADF_SELECTOR_L"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 256, "EVT_EFIS_FO_VOR_ADF_SELECTOR_R"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 264, "EVT_EFIS_FO_WPT"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 262, "EVT_EFIS_FO_WXR"));
            // Here the guard, 314 (69946), is one above the switch at 313, the same direction as
            // the GPWS, EEC and hydraulic valve guards, and opposite to the STABCUTOUT pairs.
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 314, "EVT_EFIS_HDG_REF_GUARD"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 313, "EVT_EFIS_HDG_REF_SWITCH"));
            // The three FCTL entries are consecutive, 727 to 729, so AILERON_TRIM resolves to
            // 70359 and RUDDER_TRIM_CANCEL to 70361.
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 727, "EVT_FCTL_AILERON_TRIM"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 728, "EVT_FCTL_RUDDER_TRIM"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 729, "EVT_FCTL_RUDDER_TRIM_CANCEL"));
            // Each engine fire handle has a base offset (651, 652) with BOTTOM and UNLOCK at ten
            // times it plus 1 and plus 2. Engine 1 BOTTOM is 6511, which is 76143 in full. The APU
            // handle further down uses the same scheme around 84.
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 6511, "EVT_FIRE_HANDLE_ENGINE_1_BOTTOM"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 651, "EVT_FIRE_HANDLE_ENGINE_1_TOP"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 6521, "EVT_FIRE_HANDLE_ENGINE_2_BOTTOM"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 652, "EVT_FIRE_HANDLE_ENGINE_2_TOP"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 6512, "EVT_FIRE_UNLOCK_SWITCH_ENGINE_1"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 6522, "EVT_FIRE_UNLOCK_SWITCH_ENGINE_2"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 14004, "EVT_FLOOD_LIGHTS_TOGGLE"));
            // The FWD source selectors are 168 to 170 on the left and 276 to 278 on the right, 108
            // apart for each suffix, so NAV_SOURCE_L is 69800 and NAV_SOURCE_R is 69908.
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 170, "EVT_FWD_AIR_DATA_ATT_SOURCE_L"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 278, "EVT_FWD_AIR_DATA_ATT_SOURCE_R"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 169, "EVT_FWD_DSPL_CTRL_SOURCE_L"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 277, "EVT_FWD_DSPL_CTRL_SOURCE_R"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 291, "EVT_FWD_FMC_SELECTOR"));
            // Each flood light control is ten times the PANEL_LIGHT_CONTROL offset on its side:
            // left 322 gives 3220 (72852), right 285 gives 2850 (72482). The INBD_TERR entries are
            // likewise ten times their INBD_BRIGHT entry: 321 gives 3210 and 286 gives 2860.
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 3220, "EVT_FWD_LEFT_FLOOD_LIGHT_CONTROL"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 319, "EVT_FWD_LEFT_FOOT_HEATER"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 321, "EVT_FWD_LEFT_INBD_BRIGHT_CONTROL"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 3210, "EVT_FWD_LEFT_INBD_TERR_BRIGHT_CONTROL"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 320, "EVT_FWD_LEFT_OUTBD_BRIGHT_CONTROL"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 322, "EVT_FWD_LEFT_PANEL_LIGHT_CONTROL"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 318, "EVT_FWD_LEFT_SHOULDER_HEATER"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 168, "EVT_FWD_NAV_SOURCE_L"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 276, "EVT_FWD_NAV_SOURCE_R"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 2850, "EVT_FWD_RIGHT_FLOOD_LIGHT_CONTROL"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 288, "EVT_FWD_RIGHT_FOOT_HEATER"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 286, "EVT_FWD_RIGHT_INBD_BRIGHT_CONTROL"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 2860, "EVT_FWD_RIGHT_INBD_TERR_BRIGHT_CONTROL"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 287, "EVT_FWD_RIGHT_OUTBD_BRIGHT_CONTROL"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 285, "EVT_FWD_RIGHT_PANEL_LIGHT_CONTROL"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 289, "EVT_FWD_RIGHT_SHOULDER_HEATER"));
            // The four gear entries are consecutive, 293 to 296, with GEAR_LEVER at 295, which is
            // 69927 in full.
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 293, "EVT_GEAR_ALTN_GEAR_DOWN"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 294, "EVT_GEAR_ALTN_GEAR_DOWN_GUARD"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 295, "EVT_GEAR_LEVER"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 296, "EVT_GEAR_LEVER_UNLOCK"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 167, "EVT_GLARESHIELD_MIC_L"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 273, "EVT_GLARESHIELD_MIC_R"));
            // The FLAP, GEAR and TERR override pairs sit between 297 and 302, with each guard one
            // above its switch. GS_INHIBIT follows at 303. The RWY pair at 1109 and 1110 (70741
            // and 70742) keeps the same guard-above-switch order but lies far from the rest.
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 302, "EVT_GPWS_FLAP_OVRD_GUARD"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 301, "EVT_GPWS_FLAP_OVRD_SWITCH"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 300, "EVT_GPWS_GEAR_OVRD_GUARD"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 299, "EVT_GPWS_GEAR_OVRD_SWITCH"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 303, "EVT_GPWS_GS_INHIBIT_SWITCH"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 1110, "EVT_GPWS_RWY_OVRD_GUARD"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 1109, "EVT_GPWS_RWY_OVRD_SWITCH"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 298, "EVT_GPWS_TERR_OVRD_GUARD"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 297, "EVT_GPWS_TERR_OVRD_SWITCH"));
            // The ISFD entries are consecutive, 810 to 816, so ISFD_APP is 70442. They are
            // separate from EVT_CLICKSPOT_ISFD at 1101.
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 810, "EVT_ISFD_APP"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 814, "EVT_ISFD_ATT_RST"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 815, "EVT_ISFD_BARO"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 816, "EVT_ISFD_BARO_PUSH"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 811, "EVT_ISFD_HP_IN"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 813, "EVT_ISFD_MINUS"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 812, "EVT_ISFD_PLUS"));
            // 69632 + 14000 = 83632, the lowest of the 14000 band. The other lighting toggles take
            // 14001 to 14004.
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 14000, "EVT_LDG_LIGHTS_TOGGLE"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 166, "EVT_MAP_LIGHT_L"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 274, "EVT_MAP_LIGHT_R"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 177, "EVT_MASTER_WARNING_RESET_LEFT"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 272, "EVT_MASTER_WARNING_RESET_RIGHT"));
            // The EVT_MCP_ switch and selector entries use 202 to 230, with push and related
            // entries at ten times a nearby offset plus a digit. ALTITUDE_SELECTOR 2250 and
            // ALTITUDE_PUSH_SWITCH 2251 (71882, 71883) relate this way to ALT_INCR_SELECTOR at
            // 225. HEADING_SELECTOR 2180 and BANK_ANGLE_SELECTOR 2181 relate to
            // HEADING_PUSH_SWITCH at 218.
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 226, "EVT_MCP_ALT_HOLD_SWITCH"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 225, "EVT_MCP_ALT_INCR_SELECTOR"));
            // The six _SET entries sit in a band of their own: IAS 14502, MACH 14503, HDGTRK
            // 14504, ALT 14505, VS 14506, FPA 14507. This one is 69632 + 14505 = 84137.
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 14505, "EVT_MCP_ALT_SET"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 2251, "EVT_MCP_ALTITUDE_PUSH_SWITCH"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 2250, "EVT_MCP_ALTITUDE_SELECTOR"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 203, "EVT_MCP_AP_L_SWITCH"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 229, "EVT_MCP_AP_R_SWITCH"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 228, "EVT_MCP_APP_SWITCH"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 204, "EVT_MCP_AT_ARM_SWITCH_L"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 205, "EVT_MCP_AT_ARM_SWITCH_R"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 207, "EVT_MCP_AT_SWITCH"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 2181, "EVT_MCP_BANK_ANGLE_SELECTOR"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 206, "EVT_MCP_CLB_CON_SWITCH"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 214, "EVT_MCP_DISENGAGE_BAR"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 202, "EVT_MCP_FD_SWITCH_L"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 230, "EVT_MCP_FD_SWITCH_R"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 14507, "EVT_MCP_FPA_SET"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 219, "EVT_MCP_HDG_HOLD_SWITCH"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 216, "EVT_MCP_HDG_TRK_SWITCH"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 14504, "EVT_MCP_HDGTRK_SET"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 218, "EVT_MCP_HEADING_PUSH_SWITCH"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 2180, "EVT_MCP_HEADING_SELECTOR"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 208, "EVT_MCP_IAS_MACH_SWITCH"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 14502, "EVT_MCP_IAS_SET"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 211, "EVT_MCP_LNAV_SWITCH"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 227, "EVT_MCP_LOC_SWITCH"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 213, "EVT_MCP_LVL_CHG_SWITCH"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 14503, "EVT_MCP_MACH_SET"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 2100, "EVT_MCP_SPEED_PUSH_SWITCH"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 210, "EVT_MCP_SPEED_SELECTOR"));
            // The two TOGA_SCREW entries take 5001 and 5002 (74633 and 74634), a range not shared
            // with the other MCP entries.
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 5001, "EVT_MCP_TOGA_SCREW_L"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 5002, "EVT_MCP_TOGA_SCREW_R"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 212, "EVT_MCP_VNAV_SWITCH"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 220, "EVT_MCP_VS_FPA_SWITCH"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 222, "EVT_MCP_VS_SELECTOR"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 14506, "EVT_MCP_VS_SET"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 223, "EVT_MCP_VS_SWITCH"));
            // Overhead entries use the lowest offsets in the list, mostly 1 to 164, plus a band
            // from 1050 to 1077 and a few ten-times values such as 2801, 8401, 10100 and 12600.
            // This line is 69632 + 59 = 69691.
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 59, "EVT_OH_ADIRU_SWITCH"));
            // AIRCOND entries come in two bands: 135 to 149 and 1050 to 1057. LWR_CARGO_FWD, for
            // instance, is 1050, which is 70682 in full. ALT_VENT_GUARD at 1111 sits apart from
            // its switch at 1057, unlike the one-step guard pairs elsewhere.
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 1111, "EVT_OH_AIRCOND_ALT_VENT_GUARD"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 1057, "EVT_OH_AIRCOND_ALT_VENT_SWITCH"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 144, "EVT_OH_AIRCOND_EQUIP_COOLING_SWITCH"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 145, "EVT_OH_AIRCOND_GASPER_SWITCH"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 1053, "EVT_OH_AIRCOND_MAIN_DECK_FLOW_SWITCH"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 135, "EVT_OH_AIRCOND_PACK_SWITCH_L"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 136, "EVT_OH_AIRCOND_PACK_SWITCH_R"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 143, "EVT_OH_AIRCOND_RECIRC_FAN_LWR_SWITCH"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 142, "EVT_OH_AIRCOND_RECIRC_FAN_UPP_SWITCH"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 1052, "EVT_OH_AIRCOND_RECIRC_FANS_SWITCH"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 141, "EVT_OH_AIRCOND_RESET_SWITCH"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 140, "EVT_OH_AIRCOND_TEMP_SELECTOR_CABIN"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 148, "EVT_OH_AIRCOND_TEMP_SELECTOR_CARGO_AFT"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 149, "EVT_OH_AIRCOND_TEMP_SELECTOR_CARGO_BULK"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 139, "EVT_OH_AIRCOND_TEMP_SELECTOR_FLT_DECK"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 1051, "EVT_OH_AIRCOND_TEMP_SELECTOR_LWR_CARGO_AFT"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 1050, "EVT_OH_AIRCOND_TEMP_SELECTOR_LWR_CARGO_FWD"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 1055, "EVT_OH_AIRCOND_TEMP_SELECTOR_MAIN_CARGO_AFT"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 1054, "EVT_OH_AIRCOND_TEMP_SELECTOR_MAIN_CARGO_FWD"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 137, "EVT_OH_AIRCOND_TRIM_AIR_SWITCH_L"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 138, "EVT_OH_AIRCOND_TRIM_AIR_SWITCH_R"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 159, "EVT_OH_APU_TEST_SWITCH"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 160, "EVT_OH_APU_TEST_SWITCH_GUARD"));
            // The bleed entries fill 129 to 134 without gaps: ENG_1, ENG_2 and APU at 129 to 131,
            // then isolation valves L, C and R at 132, 133 and 134.
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 131, "EVT_OH_BLEED_APU_SWITCH"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 129, "EVT_OH_BLEED_ENG_1_SWITCH"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 130, "EVT_OH_BLEED_ENG_2_SWITCH"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 133, "EVT_OH_BLEED_ISOLATION_VALVE_SWITCH_C"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 132, "EVT_OH_BLEED_ISOLATION_VALVE_SWITCH_L"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 134, "EVT_OH_BLEED_ISOLATION_VALVE_SWITCH_R"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 19, "EVT_OH_CAMERA_LTS_SWITCH"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 2501, "EVT_OH_CB_LIGHT_CONTROL"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 157, "EVT_OH_CVR_ERASE"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 156, "EVT_OH_CVR_TEST"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 26, "EVT_OH_DOME_SWITCH"));
            // For both EEC channels the guard is one above the switch (91 over 90, 93 over 92).
            // The EEC_TEST pairs below follow the same order at 161 to 164.
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 91, "EVT_OH_EEC_L_GUARD"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 90, "EVT_OH_EEC_L_SWITCH"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 93, "EVT_OH_EEC_R_GUARD"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 92, "EVT_OH_EEC_R_SWITCH"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 161, "EVT_OH_EEC_TEST_L_SWITCH"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 162, "EVT_OH_EEC_TEST_L_SWITCH_GUARD"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 163, "EVT_OH_EEC_TEST_R_SWITCH"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 164, "EVT_OH_EEC_TEST_R_SWITCH_GUARD"));
            // The ELEC entries start at offset 1. EVT_OH_ELEC_BATTERY_SWITCH, further down at
            // 69632 + 1 = 69633, has the smallest base-relative id in the list. Most ELEC ids are
            // single or low double digits, interleaved with other overhead groups.
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 2, "EVT_OH_ELEC_APU_GEN_SWITCH"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 3, "EVT_OH_ELEC_APU_SEL_SWITCH"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 11, "EVT_OH_ELEC_BACKUP_GEN1_SWITCH"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 12, "EVT_OH_ELEC_BACKUP_GEN2_SWITCH"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 1, "EVT_OH_ELEC_BATTERY_SWITCH"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 5, "EVT_OH_ELEC_BUS_TIE1_SWITCH"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 6, "EVT_OH_ELEC_BUS_TIE2_SWITCH"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 18, "EVT_OH_ELEC_CAB_UTIL"));
            // Each DISCONNECT guard is one above its switch (14 over 13, 16 over 15). The
            // STBY_PWR, GND_TEST and TOWING_PWR pairs below also put the guard one higher.
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 14, "EVT_OH_ELEC_DISCONNECT1_GUARD"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 13, "EVT_OH_ELEC_DISCONNECT1_SWITCH"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 16, "EVT_OH_ELEC_DISCONNECT2_GUARD"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 15, "EVT_OH_ELEC_DISCONNECT2_SWITCH"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 9, "EVT_OH_ELEC_GEN1_SWITCH"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 10, "EVT_OH_ELEC_GEN2_SWITCH"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 153, "EVT_OH_ELEC_GND_TEST_GUARD"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 152, "EVT_OH_ELEC_GND_TEST_SWITCH"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 8, "EVT_OH_ELEC_GRD_PWR_PRIM_SWITCH"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 7, "EVT_OH_ELEC_GRD_PWR_SEC_SWITCH"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 17, "EVT_OH_ELEC_IFE"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 82, "EVT_OH_ELEC_STBY_PWR_GUARD"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 81, "EVT_OH_ELEC_STBY_PWR_SWITCH"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 151, "EVT_OH_ELEC_TOWING_PWR_GUARD"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 150, "EVT_OH_ELEC_TOWING_PWR_SWITCH"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 50, "EVT_OH_EMER_EXIT_LIGHT_GUARD"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 49, "EVT_OH_EMER_EXIT_LIGHT_SWITCH"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 96, "EVT_OH_ENGINE_AUTOSTART"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 94, "EVT_OH_ENGINE_L_START"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 95, "EVT_OH_ENGINE_R_START"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 30, "EVT_OH_FASTEN_BELTS_LIGHT_SWITCH"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 86, "EVT_OH_FIRE_CARGO_ARM_AFT"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 85, "EVT_OH_FIRE_CARGO_ARM_FWD"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 1074, "EVT_OH_FIRE_CARGO_ARM_MAIN_DECK"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 87, "EVT_OH_FIRE_CARGO_DISCH"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 1075, "EVT_OH_FIRE_CARGO_DISCH_DEPR"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 88, "EVT_OH_FIRE_CARGO_DISCH_GUARD"));
            // The APU fire handle has its TOP at 84, with BOTTOM and UNLOCK at 8401 and 8402
            // (78033 and 78034), the same ten-times-plus-digit scheme the engine handles use.
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 8401, "EVT_OH_FIRE_HANDLE_APU_BOTTOM"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 84, "EVT_OH_FIRE_HANDLE_APU_TOP"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 89, "EVT_OH_FIRE_OVHT_TEST"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 8402, "EVT_OH_FIRE_UNLOCK_SWITCH_APU"));
            // The fuel entries mostly occupy 97 to 110, with PUMP_AUX at 1037 and TO_REMAIN_PULL
            // at 10100 outside that run. Crossfeed FORWARD is 107 and AFT is 108, while the pumps
            // take 103 to 106.
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 108, "EVT_OH_FUEL_CROSSFEED_AFT"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 107, "EVT_OH_FUEL_CROSSFEED_FORWARD"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 102, "EVT_OH_FUEL_JETTISON_ARM"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 97, "EVT_OH_FUEL_JETTISON_NOZZLE_L"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 98, "EVT_OH_FUEL_JETTISON_NOZZLE_L_GUARD"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 99, "EVT_OH_FUEL_JETTISON_NOZZLE_R"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 100, "EVT_OH_FUEL_JETTISON_NOZZLE_R_GUARD"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 105, "EVT_OH_FUEL_PUMP_1_AFT"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 103, "EVT_OH_FUEL_PUMP_1_FORWARD"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 106, "EVT_OH_FUEL_PUMP_2_AFT"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 104, "EVT_OH_FUEL_PUMP_2_FORWARD"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 1037, "EVT_OH_FUEL_PUMP_AUX"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 109, "EVT_OH_FUEL_PUMP_L_CENTER"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 110, "EVT_OH_FUEL_PUMP_R_CENTER"));
            // 69632 + 10100 = 79732, ten times the 101 of TO_REMAIN_ROTATE on the next line, plus
            // 0.
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 10100, "EVT_OH_FUEL_TO_REMAIN_PULL"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 101, "EVT_OH_FUEL_TO_REMAIN_ROTATE"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 2101, "EVT_OH_GS_FLOOD_LIGHT_CONTROL"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 21, "EVT_OH_GS_PANEL_LIGHT_CONTROL"));
            // The HYD entries take 35 to 44, and the valve power entries below take 60 to 75 in
            // wing then tail order. Each valve guard is one above its switch: WING_L 60 and 61,
            // TAIL_R 74 and 75.
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 36, "EVT_OH_HYD_AIR1"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 37, "EVT_OH_HYD_AIR2"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 35, "EVT_OH_HYD_DEMAND_ELEC1"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 38, "EVT_OH_HYD_DEMAND_ELEC2"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 40, "EVT_OH_HYD_ELEC1"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 41, "EVT_OH_HYD_ELEC2"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 39, "EVT_OH_HYD_ENG1"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 42, "EVT_OH_HYD_ENG2"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 43, "EVT_OH_HYD_RAM_AIR"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 44, "EVT_OH_HYD_RAM_AIR_COVER"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 71, "EVT_OH_HYD_VLV_PWR_TAIL_C"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 72, "EVT_OH_HYD_VLV_PWR_TAIL_C_GUARD"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 69, "EVT_OH_HYD_VLV_PWR_TAIL_L"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 70, "EVT_OH_HYD_VLV_PWR_TAIL_L_GUARD"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 74, "EVT_OH_HYD_VLV_PWR_TAIL_R"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 75, "EVT_OH_HYD_VLV_PWR_TAIL_R_GUARD"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 63, "EVT_OH_HYD_VLV_PWR_WING_C"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 64, "EVT_OH_HYD_VLV_PWR_WING_C_GUARD"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 60, "EVT_OH_HYD_VLV_PWR_WING_L"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 61, "EVT_OH_HYD_VLV_PWR_WING_L_GUARD"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 66, "EVT_OH_HYD_VLV_PWR_WING_R"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 67, "EVT_OH_HYD_VLV_PWR_WING_R_GUARD"));
            // Each BU_WINDOW_HEAT guard is one above its switch (77 and 78, 79 and 80).
            // WINDOW_HEAT_1 to _4 below take consecutive offsets 45 to 48.
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 77, "EVT_OH_ICE_BU_WINDOW_HEAT_L"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 78, "EVT_OH_ICE_BU_WINDOW_HEAT_L_GUARD"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 79, "EVT_OH_ICE_BU_WINDOW_HEAT_R"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 80, "EVT_OH_ICE_BU_WINDOW_HEAT_R_GUARD"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 112, "EVT_OH_ICE_ENGINE_ANTIICE_1"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 113, "EVT_OH_ICE_ENGINE_ANTIICE_2"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 45, "EVT_OH_ICE_WINDOW_HEAT_1"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 46, "EVT_OH_ICE_WINDOW_HEAT_2"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 47, "EVT_OH_ICE_WINDOW_HEAT_3"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 48, "EVT_OH_ICE_WINDOW_HEAT_4"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 111, "EVT_OH_ICE_WING_ANTIICE"));
            // The exterior light entries mostly fill 114 to 122, while the landing lights take 22
            // to 24 and STORM 27. BEACON here is 69632 + 114 = 69746.
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 114, "EVT_OH_LIGHTS_BEACON"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 118, "EVT_OH_LIGHTS_IND_LTS_SWITCH"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 119, "EVT_OH_LIGHTS_L_TURNOFF"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 22, "EVT_OH_LIGHTS_LANDING_L"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 23, "EVT_OH_LIGHTS_LANDING_NOSE"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 24, "EVT_OH_LIGHTS_LANDING_R"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 116, "EVT_OH_LIGHTS_LOGO"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 115, "EVT_OH_LIGHTS_NAV"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 120, "EVT_OH_LIGHTS_R_TURNOFF"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 27, "EVT_OH_LIGHTS_STORM"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 122, "EVT_OH_LIGHTS_STROBE"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 121, "EVT_OH_LIGHTS_TAXI"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 117, "EVT_OH_LIGHTS_WING"));
            // 2801 is 69632 + 2801 = 72433, ten times the 28 of MASTER_BRIGHT_ROTATE on the next
            // line, plus 1.
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 2801, "EVT_OH_MASTER_BRIGHT_PUSH"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 28, "EVT_OH_MASTER_BRIGHT_ROTATE"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 29, "EVT_OH_NO_SMOKING_LIGHT_SWITCH"));
            // Here too each guard is one above its switch: OXY_PASS at 52 and 53, SUPRNMRY at 1076
            // and 1077.
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 53, "EVT_OH_OXY_PASS_GUARD"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 52, "EVT_OH_OXY_PASS_SWITCH"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 1077, "EVT_OH_OXY_SUPRNMRY_GUARD"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 1076, "EVT_OH_OXY_SUPRNMRY_SWITCH"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 25, "EVT_OH_PANEL_LIGHT_CONTROL"));
            // 69632 + 12600 = 82232. This id sits far from the PRESS_VALVE entries that follow at
            // 124 to 128.
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 12600, "EVT_OH_PRESS_LAND_ALT_KNOB_PULL"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 127, "EVT_OH_PRESS_VALVE_SWITCH_1"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 128, "EVT_OH_PRESS_VALVE_SWITCH_2"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 124, "EVT_OH_PRESS_VALVE_SWITCH_MANUAL_1"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 125, "EVT_OH_PRESS_VALVE_SWITCH_MANUAL_2"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 55, "EVT_OH_PRIM_FLT_COMPUTERS"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 56, "EVT_OH_PRIM_FLT_COMPUTERS_GUARD"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 51, "EVT_OH_SERVICE_INTERPHONE_SWITCH"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 54, "EVT_OH_THRUST_ASYM_COMP"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 20, "EVT_OH_WIPER_LEFT_SWITCH"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 123, "EVT_OH_WIPER_RIGHT_SWITCH"));
            // The OXY entries form pairs three apart: L at 1063 and 1064, R at 1066 and 1067,
            // OBS_R at 1069 and 1070, OBS_L at 1072 and 1073. In each pair TEST_RESET is one below
            // NORM_EMER, so EVT_OXY_TEST_RESET_SWITCH_L is 70695.
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 1064, "EVT_OXY_NORM_EMER_L"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 1073, "EVT_OXY_NORM_EMER_OBS_L"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 1070, "EVT_OXY_NORM_EMER_OBS_R"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 1067, "EVT_OXY_NORM_EMER_R"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 1063, "EVT_OXY_TEST_RESET_SWITCH_L"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 1072, "EVT_OXY_TEST_RESET_SWITCH_OBS_L"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 1069, "EVT_OXY_TEST_RESET_SWITCH_OBS_R"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 1066, "EVT_OXY_TEST_RESET_SWITCH_R"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 14003, "EVT_PANEL_LIGHTS_TOGGLE"));
            // The PED_CALL entries fill 1078 to 1083 without gaps: GND first, then CREW_REST,
            // SUPRNMRY, CARGO, CARGO_AUDIO and MAIN_DK_ALERT. GND resolves to 70710.
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 1081, "EVT_PED_CALL_CARGO"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 1082, "EVT_PED_CALL_CARGO_AUDIO"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 1079, "EVT_PED_CALL_CREW_REST"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 1078, "EVT_PED_CALL_GND"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 1083, "EVT_PED_CALL_MAIN_DK_ALERT"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 1080, "EVT_PED_CALL_SUPRNMRY"));
            // The PED display entries fill 478 to 491, with the left CCD entries at 482 to 484 and
            // the right at 489 to 491. LOWER_TERR_BRIGHT_CONTROL uses 4811 (74443), ten times
            // LOWER_BRIGHT_CONTROL's 481 plus 1.
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 478, "EVT_PED_DSPL_CTRL_SOURCE_C"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 479, "EVT_PED_EICAS_EVENT_RCD"));
            // The evac entries are consecutive, 739 to 742, with the guard one above the switch
            // (740 over 739).
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 741, "EVT_PED_EVAC_HORN_SHUTOFF"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 739, "EVT_PED_EVAC_SWITCH"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 740, "EVT_PED_EVAC_SWITCH_GUARD"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 742, "EVT_PED_EVAC_TEST_SWITCH"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 737, "EVT_PED_FLOOD_LIGHT_CONTROL"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 735, "EVT_PED_FLOOR_LIGHTS"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 483, "EVT_PED_L_CCD_INBD"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 484, "EVT_PED_L_CCD_LWR"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 482, "EVT_PED_L_CCD_SIDE"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 481, "EVT_PED_LOWER_BRIGHT_CONTROL"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 4811, "EVT_PED_LOWER_TERR_BRIGHT_CONTROL"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 648, "EVT_PED_OBS_AUDIO_SELECTOR"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 736, "EVT_PED_PANEL_LIGHT_CONTROL"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 490, "EVT_PED_R_CCD_INBD"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 489, "EVT_PED_R_CCD_LWR"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 491, "EVT_PED_R_CCD_SIDE"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 480, "EVT_PED_UPPER_BRIGHT_CONTROL"));
            // The standby instrument knobs take 1058 to 1061, each _PUSH one above its knob: ASI
            // at 1058 and 1059, ALTIMETER at 1060 and 1061.
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 1060, "EVT_STANDBY_ALTIMETER_KNOB"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 1061, "EVT_STANDBY_ALTIMETER_KNOB_PUSH"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 1058, "EVT_STANDBY_ASI_KNOB"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 1059, "EVT_STANDBY_ASI_KNOB_PUSH"));
            // The TCAS entries use 743 to 749 and 751, and TEST at 7491 (77123) is ten times
            // MODE's 749 plus 1. The left knobs (744, 745) and right knobs (747, 748) each put
            // OUTER one below INNER.
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 743, "EVT_TCAS_ALTSOURCE"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 746, "EVT_TCAS_IDENT"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 745, "EVT_TCAS_KNOB_L_INNER"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 744, "EVT_TCAS_KNOB_L_OUTER"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 748, "EVT_TCAS_KNOB_R_INNER"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 747, "EVT_TCAS_KNOB_R_OUTER"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 749, "EVT_TCAS_MODE"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 7491, "EVT_TCAS_TEST"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 751, "EVT_TCAS_XPNDR"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 14001, "EVT_TURNOFF_LIGHTS_TOGGLE"));
            // In this pair the right light has the lower id (1105) and the left the higher (1106),
            // the reverse of the chart light pair at 1107 and 1108.
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 1106, "EVT_WORKTABLE_LIGHT_L"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 1105, "EVT_WORKTABLE_LIGHT_R"));
            // The WXR entries fill 576 to 592. The left-side items take 576 to 582, AUTO 583, the
            // L_R entry 584 and TEST 585. The right side follows from 586 to 592, but in a
            // different order from the left.
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 583, "EVT_WXR_AUTO"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 582, "EVT_WXR_L_GAIN_CONTROL"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 580, "EVT_WXR_L_GC"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 579, "EVT_WXR_L_MAP"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 584, "EVT_WXR_L_R"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 576, "EVT_WXR_L_TFR"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 581, "EVT_WXR_L_TILT_CONTROL"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 577, "EVT_WXR_L_WX"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 578, "EVT_WXR_L_WX_T"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 587, "EVT_WXR_R_GAIN_CONTROL"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 592, "EVT_WXR_R_GC"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 591, "EVT_WXR_R_MAP"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 588, "EVT_WXR_R_TFR"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 586, "EVT_WXR_R_TILT_CONTROL"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 589, "EVT_WXR_R_WX"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 590, "EVT_WXR_R_WX_T"));
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 585, "EVT_WXR_TEST"));
            // The last entry added, at 69632 + 1084 = 70716, just after PED_CALL_MAIN_DK_ALERT at
            // 1083. Because the list follows name order, new entries go wherever their names sort
            // rather than after this line.
            simEvents.Add(new FlightSimEvent("ELDADEX_777", THIRD_PARTY_EVENT_ID_MIN + 1084, "EVT_YOKE_AP_DISC_SWITCH"));
        }
    }
}
