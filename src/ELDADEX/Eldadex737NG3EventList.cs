/*
 * Builds a fixed table of simulator event IDs for one aircraft add-on and declares the byte layout
 * of a data record that sits beside it. The constructor fills the public simEvents list with 734
 * FlightSimEvent objects. Each is built from the same group string "ELDADEX_737NGX", a hex ID and
 * an EVT_ name, so every instance holds its own identical copy in the same order. The nested
 * ELDADEX_Datastruct carries only fields and marshalling attributes, which fix each field's offset
 * for interop, and ELDADEX_DATA_NAME is a static string kept next to it. Nothing here talks to the
 * simulator: other code reads the list, the name and the layout.
 */
using System;
using TormeLia.SimConnectDefinitions;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using Microsoft.FlightSimulator.SimConnect;
using System.Windows;


namespace TormeLia.ELDADEX
{
	/// <summary>
	/// The only instance state is the simEvents list, and the only member with code is the
	/// constructor, so the table exists only after an instance is built. The nested struct and the
	/// static name are reached through the type itself and need no instance. Because the list is a
	/// public, mutable field, code holding an instance can add, remove or reorder entries after
	/// construction. Such changes affect only that instance, since every instance builds its own
	/// list.
	/// </summary>
	public class Eldadex737NG3EventList
	{
		/// <summary>
		/// Every ID passed to the constructor is at or above this value. The lowest in the table is
		/// 0x00011001 (EVT_OH_ELEC_BATTERY_SWITCH), one above it, and the highest are in the
		/// 0x00014Bxx range. Subtracting this base gives an entry's offset within that range. For
		/// example, the first entry's 0x000112F3 minus 0x00011000 is 0x2F3, which is 755 in
		/// decimal.
		/// </summary>
		private const int THIRD_PARTY_EVENT_ID_MIN = 0x00011000;

		/// <summary>
		/// The field initializer runs before the constructor body, so the list already exists when
		/// the first Add is called. List&lt;T&gt; keeps insertion order and accepts duplicates
		/// without complaint, so nothing here stops a repeated ID or name. An entry's index is its
		/// position among the Add calls: 0 for EVT_ACP_CAPT_ALT_NORM_SWITCH and 733 for
		/// EVT_YOKE_R_COUNTER_3. If an entry is inserted in the middle, every later index moves up
		/// by one.
		/// </summary>
		public List<FlightSimEvent> simEvents = new List<FlightSimEvent>();

		/// <summary>
		/// The body is 734 unconditional Add calls with no branching, so every construction yields
		/// the same content in the same order. Starting from an empty List, the backing array grows
		/// by doubling (4, 8, … 1024) as the entries arrive. Nothing is cached in static state, so
		/// each new instance repeats the whole build and owns separate FlightSimEvent objects.
		/// </summary>
		public Eldadex737NG3EventList()
		{
			// The entries are ordered by name as text, not by ID. The first three IDs run downward
			// (0x112F3, 0x112F2, 0x112F1) while the names rise alphabetically. A lookup by event
			// must therefore match the name or the ID and must not rely on neighbouring lines
			// being numerically adjacent.
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000112F3, "EVT_ACP_CAPT_ALT_NORM_SWITCH"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000112F2, "EVT_ACP_CAPT_FILTER_SWITCH"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000112F1, "EVT_ACP_CAPT_MASK_BOOM_SWITCH"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000112E0, "EVT_ACP_CAPT_MIC_FLT"));
			// The captain panel's IDs are not one contiguous run. MIC_FLT is 0x112E0 and MIC_VHF1
			// and VHF2 are 0x112DE and 0x112DF, but MIC_HF1, MIC_HF2 and MIC_VHF3 sit at 0x1136E,
			// 0x1136F and 0x1136D. An ID cannot be derived from a panel base plus a fixed offset,
			// and each must be read from its own entry.
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001136E, "EVT_ACP_CAPT_MIC_HF1"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001136F, "EVT_ACP_CAPT_MIC_HF2"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000112E2, "EVT_ACP_CAPT_MIC_PA"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000112E1, "EVT_ACP_CAPT_MIC_SVC"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000112DE, "EVT_ACP_CAPT_MIC_VHF1"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000112DF, "EVT_ACP_CAPT_MIC_VHF2"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001136D, "EVT_ACP_CAPT_MIC_VHF3"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000112EC, "EVT_ACP_CAPT_REC_ADF1"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000112ED, "EVT_ACP_CAPT_REC_ADF2"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000112E7, "EVT_ACP_CAPT_REC_FLT"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000112E6, "EVT_ACP_CAPT_REC_HF1"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011370, "EVT_ACP_CAPT_REC_HF2"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000112EE, "EVT_ACP_CAPT_REC_MKR"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000112EA, "EVT_ACP_CAPT_REC_NAV1"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000112EB, "EVT_ACP_CAPT_REC_NAV2"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000112E9, "EVT_ACP_CAPT_REC_PA"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000112EF, "EVT_ACP_CAPT_REC_SPKR"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000112E8, "EVT_ACP_CAPT_REC_SVC"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000112E3, "EVT_ACP_CAPT_REC_VHF1"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000112E4, "EVT_ACP_CAPT_REC_VHF2"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000112E5, "EVT_ACP_CAPT_REC_VHF3"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000112F0, "EVT_ACP_CAPT_RT_IC_SWITCH"));
			// Most first-officer panel IDs are the captain's value plus 0x74. For example, 0x112F3
			// + 0x74 = 0x11367 for ALT_NORM, and 0x112E0 + 0x74 = 0x11354 for MIC_FLT. The HF
			// entries and MIC_VHF3 break the rule: the captain's MIC_HF1 is 0x1136E but the first
			// officer's is 0x11372, four above. Any table-driven rewrite has to keep these
			// exceptions as listed.
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011367, "EVT_ACP_FO_ALT_NORM_SWITCH"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011366, "EVT_ACP_FO_FILTER_SWITCH"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011365, "EVT_ACP_FO_MASK_BOOM_SWITCH"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011354, "EVT_ACP_FO_MIC_FLT"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011372, "EVT_ACP_FO_MIC_HF1"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011373, "EVT_ACP_FO_MIC_HF2"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011356, "EVT_ACP_FO_MIC_PA"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011355, "EVT_ACP_FO_MIC_SVC"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011352, "EVT_ACP_FO_MIC_VHF1"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011353, "EVT_ACP_FO_MIC_VHF2"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011371, "EVT_ACP_FO_MIC_VHF3"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011360, "EVT_ACP_FO_REC_ADF1"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011361, "EVT_ACP_FO_REC_ADF2"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001135B, "EVT_ACP_FO_REC_FLT"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001135A, "EVT_ACP_FO_REC_HF1"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011374, "EVT_ACP_FO_REC_HF2"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011362, "EVT_ACP_FO_REC_MKR"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001135E, "EVT_ACP_FO_REC_NAV1"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001135F, "EVT_ACP_FO_REC_NAV2"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001135D, "EVT_ACP_FO_REC_PA"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011363, "EVT_ACP_FO_REC_SPKR"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001135C, "EVT_ACP_FO_REC_SVC"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011357, "EVT_ACP_FO_REC_VHF1"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011358, "EVT_ACP_FO_REC_VHF2"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011359, "EVT_ACP_FO_REC_VHF3"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011364, "EVT_ACP_FO_RT_IC_SWITCH"));
			// The five first-officer volume IDs run consecutively from 0x11746 in the order NAV1,
			// NAV2, ADF1, ADF2, MKR. The observer's volume entries use the same order from
			// 0x11500. In the list they appear in name order instead (ADF1, ADF2, MKR, NAV1,
			// NAV2), so position in the list and numeric order disagree.
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011748, "EVT_ACP_FO_VOL_ADF1"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011749, "EVT_ACP_FO_VOL_ADF2"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001174A, "EVT_ACP_FO_VOL_MKR"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011746, "EVT_ACP_FO_VOL_NAV1"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011747, "EVT_ACP_FO_VOL_NAV2"));
			// The observer panel mostly uses 0x11114–0x11129, starting with RT_IC 0x11114,
			// MASK_BOOM 0x11115, FILTER 0x11116 and ALT_NORM 0x11117. MIC_PA (0x11369) and
			// REC_VHF3, REC_HF1 and REC_HF2 (0x1136A–0x1136C) fall in the 0x1136x range. That
			// range also holds the other panels' HF and VHF3 entries, so one panel's IDs are
			// spread across two ranges.
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011117, "EVT_ACP_OBS_ALT_NORM_SWITCH"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011116, "EVT_ACP_OBS_FILTER_SWITCH"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011115, "EVT_ACP_OBS_MASK_BOOM_SWITCH"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011128, "EVT_ACP_OBS_MIC_FLT"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011126, "EVT_ACP_OBS_MIC_HF1"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011127, "EVT_ACP_OBS_MIC_HF2"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011369, "EVT_ACP_OBS_MIC_PA"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011129, "EVT_ACP_OBS_MIC_SVC"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011123, "EVT_ACP_OBS_MIC_VHF1"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011124, "EVT_ACP_OBS_MIC_VHF2"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011125, "EVT_ACP_OBS_MIC_VHF3"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001111A, "EVT_ACP_OBS_REC_ADF1"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001111B, "EVT_ACP_OBS_REC_ADF2"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011120, "EVT_ACP_OBS_REC_FLT"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001136B, "EVT_ACP_OBS_REC_HF1"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001136C, "EVT_ACP_OBS_REC_HF2"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001111C, "EVT_ACP_OBS_REC_MKR"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011118, "EVT_ACP_OBS_REC_NAV1"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011119, "EVT_ACP_OBS_REC_NAV2"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011122, "EVT_ACP_OBS_REC_PA"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001111D, "EVT_ACP_OBS_REC_SPKR"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011121, "EVT_ACP_OBS_REC_SVC"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001111E, "EVT_ACP_OBS_REC_VHF1"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001111F, "EVT_ACP_OBS_REC_VHF2"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001136A, "EVT_ACP_OBS_REC_VHF3"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011114, "EVT_ACP_OBS_RT_IC_SWITCH"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011502, "EVT_ACP_OBS_VOL_ADF1"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011503, "EVT_ACP_OBS_VOL_ADF2"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011504, "EVT_ACP_OBS_VOL_MKR"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011500, "EVT_ACP_OBS_VOL_NAV1"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011501, "EVT_ACP_OBS_VOL_NAV2"));
			// In ID order the ADF entries are MODE 0x11332, TONE 0x11334, INNER 0x11336, MIDDLE
			// 0x11337, OUTER 0x11338 and TRANSFER 0x1133B. Name order puts INNER, MIDDLE and MODE
			// first. The three selector IDs are consecutive, and the tone and transfer switches
			// sit two and three away on either side.
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011336, "EVT_ADF_INNER_SELECTOR"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011337, "EVT_ADF_MIDDLE_SELECTOR"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011332, "EVT_ADF_MODE_SELECTOR"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011338, "EVT_ADF_OUTER_SELECTOR"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011334, "EVT_ADF_TONE_SWITCH"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001133B, "EVT_ADF_TRANSFER_SWITCH"));
			// The cargo-fire controls occupy 0x112F8–0x11301: detector selects FWD 0x112F8 and AFT
			// 0x112F9, arm switches FWD 0x112FC and AFT 0x112FE, then DISC_SWITCH_GUARD 0x112FF,
			// DISC_SWITCH 0x11300 and TEST 0x11301. Here the guard's ID is one below its switch,
			// which is the reverse of most guard pairs further down.
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000112FE, "EVT_CARGO_FIRE_ARM_SWITCH_AFT"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000112FC, "EVT_CARGO_FIRE_ARM_SWITCH_FWD"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000112F9, "EVT_CARGO_FIRE_DET_SEL_SWITCH_AFT"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000112F8, "EVT_CARGO_FIRE_DET_SEL_SWITCH_FWD"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011300, "EVT_CARGO_FIRE_DISC_SWITCH"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000112FF, "EVT_CARGO_FIRE_DISC_SWITCH_GUARD"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011301, "EVT_CARGO_FIRE_TEST_SWITCH"));
			// The left keypad IDs follow a fixed layout. Digits 1–9 are 0x11231–0x11239, DOT is
			// 0x1123A, 0 is 0x1123B, PLUS_MINUS is 0x1123C, and letters A–Z are 0x1123D–0x11256
			// without gaps. A letter's ID is therefore 0x1123D plus its alphabet index; for M that
			// is 0x1123D + 12 = 0x11249, matching EVT_CDU_L_M. Name order puts _0 first, even
			// though its ID follows 9 and DOT.
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001123B, "EVT_CDU_L_0"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011231, "EVT_CDU_L_1"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011232, "EVT_CDU_L_2"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011233, "EVT_CDU_L_3"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011234, "EVT_CDU_L_4"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011235, "EVT_CDU_L_5"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011236, "EVT_CDU_L_6"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011237, "EVT_CDU_L_7"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011238, "EVT_CDU_L_8"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011239, "EVT_CDU_L_9"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001123D, "EVT_CDU_L_A"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001123E, "EVT_CDU_L_B"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001125D, "EVT_CDU_L_BRITENESS"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001123F, "EVT_CDU_L_C"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011224, "EVT_CDU_L_CLB"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001125A, "EVT_CDU_L_CLR"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011225, "EVT_CDU_L_CRZ"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011240, "EVT_CDU_L_D"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011258, "EVT_CDU_L_DEL"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011229, "EVT_CDU_L_DEP_ARR"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011226, "EVT_CDU_L_DES"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001123A, "EVT_CDU_L_DOT"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011241, "EVT_CDU_L_E"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001122C, "EVT_CDU_L_EXEC"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011242, "EVT_CDU_L_F"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001122E, "EVT_CDU_L_FIX"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011243, "EVT_CDU_L_G"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011244, "EVT_CDU_L_H"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001122A, "EVT_CDU_L_HOLD"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011245, "EVT_CDU_L_I"));
			// The left function keys run INIT_REF 0x11222, RTE 0x11223, CLB 0x11224, CRZ 0x11225,
			// DES 0x11226, MENU 0x11227, LEGS 0x11228, DEP_ARR 0x11229, HOLD 0x1122A, PROG
			// 0x1122B, EXEC 0x1122C, N1_LIMIT 0x1122D, FIX 0x1122E, PREV_PAGE 0x1122F and
			// NEXT_PAGE 0x11230. That is fifteen consecutive IDs lying between the line-select
			// keys and the digits.
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011222, "EVT_CDU_L_INIT_REF"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011246, "EVT_CDU_L_J"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011247, "EVT_CDU_L_K"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011248, "EVT_CDU_L_L"));
			// The twelve line-select keys are consecutive: L1–L6 are 0x11216–0x1121B and R1–R6
			// continue at 0x1121C–0x11221. So EVT_CDU_L_R1 is L1 + 6. Name order interleaves them
			// with the letter keys (L, L1…L6, LEGS), which is why they appear split across the
			// block.
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011216, "EVT_CDU_L_L1"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011217, "EVT_CDU_L_L2"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011218, "EVT_CDU_L_L3"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011219, "EVT_CDU_L_L4"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001121A, "EVT_CDU_L_L5"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001121B, "EVT_CDU_L_L6"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011228, "EVT_CDU_L_LEGS"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011249, "EVT_CDU_L_M"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011227, "EVT_CDU_L_MENU"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001124A, "EVT_CDU_L_N"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001122D, "EVT_CDU_L_N1_LIMIT"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011230, "EVT_CDU_L_NEXT_PAGE"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001124B, "EVT_CDU_L_O"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001124C, "EVT_CDU_L_P"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001123C, "EVT_CDU_L_PLUS_MINUS"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001122F, "EVT_CDU_L_PREV_PAGE"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001122B, "EVT_CDU_L_PROG"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001124D, "EVT_CDU_L_Q"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001124E, "EVT_CDU_L_R"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001121C, "EVT_CDU_L_R1"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001121D, "EVT_CDU_L_R2"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001121E, "EVT_CDU_L_R3"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001121F, "EVT_CDU_L_R4"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011220, "EVT_CDU_L_R5"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011221, "EVT_CDU_L_R6"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011223, "EVT_CDU_L_RTE"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001124F, "EVT_CDU_L_S"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011259, "EVT_CDU_L_SLASH"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011257, "EVT_CDU_L_SPACE"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011250, "EVT_CDU_L_T"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011251, "EVT_CDU_L_U"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011252, "EVT_CDU_L_V"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011253, "EVT_CDU_L_W"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011254, "EVT_CDU_L_X"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011255, "EVT_CDU_L_Y"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011256, "EVT_CDU_L_Z"));
			// Every right-CDU ID in this table equals its left counterpart plus 0x48. For example,
			// EVT_CDU_L_1 0x11231 + 0x48 = 0x11279 (EVT_CDU_R_1), and EVT_CDU_L_BRITENESS 0x1125D
			// + 0x48 = 0x112A5 (EVT_CDU_R_BRITENESS). Editing one side's value without the
			// matching entry on the other side breaks that one-to-one offset across the 68 key
			// pairs.
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011283, "EVT_CDU_R_0"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011279, "EVT_CDU_R_1"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001127A, "EVT_CDU_R_2"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001127B, "EVT_CDU_R_3"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001127C, "EVT_CDU_R_4"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001127D, "EVT_CDU_R_5"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001127E, "EVT_CDU_R_6"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001127F, "EVT_CDU_R_7"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011280, "EVT_CDU_R_8"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011281, "EVT_CDU_R_9"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011285, "EVT_CDU_R_A"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011286, "EVT_CDU_R_B"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000112A5, "EVT_CDU_R_BRITENESS"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011287, "EVT_CDU_R_C"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001126C, "EVT_CDU_R_CLB"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000112A2, "EVT_CDU_R_CLR"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001126D, "EVT_CDU_R_CRZ"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011288, "EVT_CDU_R_D"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000112A0, "EVT_CDU_R_DEL"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011271, "EVT_CDU_R_DEP_ARR"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001126E, "EVT_CDU_R_DES"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011282, "EVT_CDU_R_DOT"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011289, "EVT_CDU_R_E"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011274, "EVT_CDU_R_EXEC"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001128A, "EVT_CDU_R_F"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011276, "EVT_CDU_R_FIX"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001128B, "EVT_CDU_R_G"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001128C, "EVT_CDU_R_H"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011272, "EVT_CDU_R_HOLD"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001128D, "EVT_CDU_R_I"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001126A, "EVT_CDU_R_INIT_REF"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001128E, "EVT_CDU_R_J"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001128F, "EVT_CDU_R_K"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011290, "EVT_CDU_R_L"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001125E, "EVT_CDU_R_L1"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001125F, "EVT_CDU_R_L2"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011260, "EVT_CDU_R_L3"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011261, "EVT_CDU_R_L4"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011262, "EVT_CDU_R_L5"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011263, "EVT_CDU_R_L6"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011270, "EVT_CDU_R_LEGS"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011291, "EVT_CDU_R_M"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001126F, "EVT_CDU_R_MENU"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011292, "EVT_CDU_R_N"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011275, "EVT_CDU_R_N1_LIMIT"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011278, "EVT_CDU_R_NEXT_PAGE"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011293, "EVT_CDU_R_O"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011294, "EVT_CDU_R_P"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011284, "EVT_CDU_R_PLUS_MINUS"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011277, "EVT_CDU_R_PREV_PAGE"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011273, "EVT_CDU_R_PROG"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011295, "EVT_CDU_R_Q"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011296, "EVT_CDU_R_R"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011264, "EVT_CDU_R_R1"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011265, "EVT_CDU_R_R2"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011266, "EVT_CDU_R_R3"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011267, "EVT_CDU_R_R4"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011268, "EVT_CDU_R_R5"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011269, "EVT_CDU_R_R6"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001126B, "EVT_CDU_R_RTE"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011297, "EVT_CDU_R_S"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000112A1, "EVT_CDU_R_SLASH"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001129F, "EVT_CDU_R_SPACE"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011298, "EVT_CDU_R_T"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011299, "EVT_CDU_R_U"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001129A, "EVT_CDU_R_V"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001129B, "EVT_CDU_R_W"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001129C, "EVT_CDU_R_X"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001129D, "EVT_CDU_R_Y"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001129E, "EVT_CDU_R_Z"));
			// Each right chronometer ID is the left one plus 0xD1. For example, CHR 0x1113A + 0xD1
			// = 0x1120B and ET 0x11141 + 0xD1 = 0x11212. Within each side the IDs run CHR,
			// TIME_DATE, SET, PLUS, MINUS, RESET, ET, which differs from the alphabetical order
			// used in the list.
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001113A, "EVT_CHRONO_L_CHR"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011141, "EVT_CHRONO_L_ET"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001113E, "EVT_CHRONO_L_MINUS"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001113D, "EVT_CHRONO_L_PLUS"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011140, "EVT_CHRONO_L_RESET"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001113C, "EVT_CHRONO_L_SET"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001113B, "EVT_CHRONO_L_TIME_DATE"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001120B, "EVT_CHRONO_R_CHR"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011212, "EVT_CHRONO_R_ET"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001120F, "EVT_CHRONO_R_MINUS"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001120E, "EVT_CHRONO_R_PLUS"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011211, "EVT_CHRONO_R_RESET"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001120D, "EVT_CHRONO_R_SET"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001120C, "EVT_CHRONO_R_TIME_DATE"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001137A, "EVT_CLOCK_L"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001137D, "EVT_CLOCK_R"));
			// The light toggles form one block from 0x146B0 to 0x146B4: EVT_LDG_LIGHTS_TOGGLE
			// 0x146B0, EVT_TURNOFF_LIGHTS_TOGGLE 0x146B1, then COCKPIT_LIGHTS TOGGLE, ON and OFF
			// at 0x146B2–0x146B4. Name order scatters the block, so its members appear here, in
			// the L section and near the end of the list.
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000146B4, "EVT_COCKPIT_LIGHTS_OFF"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000146B3, "EVT_COCKPIT_LIGHTS_ON"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000146B2, "EVT_COCKPIT_LIGHTS_TOGGLE"));
			// In each COM panel, VHF1 is PNL_OFF + 1 and the next switches follow in steps of two:
			// VHF2, VHF3, HF1, AM, HF2. For COM1 that is 0x11387, 0x11388, 0x1138A, 0x1138C,
			// 0x1138E, 0x11390, 0x11392. HF_SENSOR_KNOB is listed before HF1_SWITCH, which plain
			// character-code order would not do, because '_' sorts above '1'. An ordinal re-sort
			// would therefore move these lines.
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011390, "EVT_COM1_AM_SWITCH"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000112D4, "EVT_COM1_HF_SENSOR_KNOB"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001138E, "EVT_COM1_HF1_SWITCH"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011392, "EVT_COM1_HF2_SWITCH"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000112D7, "EVT_COM1_INNER_SELECTOR"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000112D6, "EVT_COM1_OUTER_SELECTOR"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011387, "EVT_COM1_PNL_OFF_SWITCH"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000112D5, "EVT_COM1_TEST_SWICTH"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000112D1, "EVT_COM1_TRANSFER_SWITCH"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011388, "EVT_COM1_VHF1_SWITCH"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001138A, "EVT_COM1_VHF2_SWITCH"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001138C, "EVT_COM1_VHF3_SWITCH"));
			// COM2 keeps COM1's switch spacing, starting one above PNL_OFF: 0x1139C, 0x1139D,
			// 0x1139F, 0x113A1, 0x113A3, 0x113A5, 0x113A7. Its knob group is TRANSFER 0x11345,
			// TEST 0x11349, OUTER 0x1134A, INNER 0x1134B, with HF_SENSOR_KNOB at 0x11348. This is
			// the same relative layout as COM1's 0x112D1 and 0x112D4–0x112D7.
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000113A5, "EVT_COM2_AM_SWITCH"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011348, "EVT_COM2_HF_SENSOR_KNOB"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000113A3, "EVT_COM2_HF1_SWITCH"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000113A7, "EVT_COM2_HF2_SWITCH"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001134B, "EVT_COM2_INNER_SELECTOR"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001134A, "EVT_COM2_OUTER_SELECTOR"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001139C, "EVT_COM2_PNL_OFF_SWITCH"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011349, "EVT_COM2_TEST_SWICTH"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011345, "EVT_COM2_TRANSFER_SWITCH"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001139D, "EVT_COM2_VHF1_SWITCH"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001139F, "EVT_COM2_VHF2_SWITCH"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000113A1, "EVT_COM2_VHF3_SWITCH"));
			// COM3 repeats the switch pattern from PNL_OFF 0x113B9 through 0x113BA, 0x113BC,
			// 0x113BE, 0x113C0, 0x113C2, 0x113C4. Its knob group is packed tighter: TRANSFER
			// 0x113B2, then HF_SENSOR_KNOB, TEST, OUTER and INNER at 0x113B5–0x113B8. The gap
			// between TRANSFER and the knobs is smaller than in the other two COM panels.
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000113C2, "EVT_COM3_AM_SWITCH"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000113B5, "EVT_COM3_HF_SENSOR_KNOB"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000113C0, "EVT_COM3_HF1_SWITCH"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000113C4, "EVT_COM3_HF2_SWITCH"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000113B8, "EVT_COM3_INNER_SELECTOR"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000113B7, "EVT_COM3_OUTER_SELECTOR"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000113B9, "EVT_COM3_PNL_OFF_SWITCH"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000113B6, "EVT_COM3_TEST_SWICTH"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000113B2, "EVT_COM3_TRANSFER_SWITCH"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000113BA, "EVT_COM3_VHF1_SWITCH"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000113BC, "EVT_COM3_VHF2_SWITCH"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000113BE, "EVT_COM3_VHF3_SWITCH"));
			// The engine controls form two three-ID runs: AT1_DISENGAGE, FWD_THRUST1 and TOGA1 at
			// 0x112AA–0x112AC, and AT2_DISENGAGE, FWD_THRUST2 and TOGA2 at 0x112AD–0x112AF. The
			// reverse levers sit just below at 0x112A8 and 0x112A9, and the start levers just
			// above at 0x112B0 and 0x112B1.
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000112AA, "EVT_CONTROL_STAND_AT1_DISENGAGE_SWITCH"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000112AD, "EVT_CONTROL_STAND_AT2_DISENGAGE_SWITCH"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000112B0, "EVT_CONTROL_STAND_ENG1_START_LEVER"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000112B1, "EVT_CONTROL_STAND_ENG2_START_LEVER"));
			// FLAPS_LEVER (0x112CA) is in the 0x112xx control-stand range. The nine per-detent
			// entries that follow use a separate run at 0x12BE5–0x12BED, so both a general lever
			// event and one event per position exist side by side.
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000112CA, "EVT_CONTROL_STAND_FLAPS_LEVER"));
			// The detent IDs rise with the detent. Detents 0, 1, 2, 5, 10, 15, 25, 30 and 40 map
			// to 0x12BE5 through 0x12BED in that order, so detent 25 is 0x12BE5 + 6 = 0x12BEB. The
			// list uses text order, which places _10 and _15 before _2 and _5, so counting lines
			// does not give the detent order.
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00012BE5, "EVT_CONTROL_STAND_FLAPS_LEVER_0"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00012BE6, "EVT_CONTROL_STAND_FLAPS_LEVER_1"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00012BE9, "EVT_CONTROL_STAND_FLAPS_LEVER_10"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00012BEA, "EVT_CONTROL_STAND_FLAPS_LEVER_15"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00012BE7, "EVT_CONTROL_STAND_FLAPS_LEVER_2"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00012BEB, "EVT_CONTROL_STAND_FLAPS_LEVER_25"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00012BEC, "EVT_CONTROL_STAND_FLAPS_LEVER_30"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00012BED, "EVT_CONTROL_STAND_FLAPS_LEVER_40"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00012BE8, "EVT_CONTROL_STAND_FLAPS_LEVER_5"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000112AB, "EVT_CONTROL_STAND_FWD_THRUST1_LEVER"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000112AE, "EVT_CONTROL_STAND_FWD_THRUST2_LEVER"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000112C9, "EVT_CONTROL_STAND_HORN_CUTOUT_SWITCH"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000112B5, "EVT_CONTROL_STAND_PARK_BRAKE_LEVER"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000112A8, "EVT_CONTROL_STAND_REV_THRUST1_LEVER"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000112A9, "EVT_CONTROL_STAND_REV_THRUST2_LEVER"));
			// The general SPEED_BRAKE_LEVER is 0x112A7. The five position events that follow rise
			// with lever travel: DOWN 0x12A87, ARM 0x12A88, 50PCT 0x12A89, FLT_DET 0x12A8A, UP
			// 0x12A8B. In the list they appear as 50PCT, ARM, DOWN, FLT_DET, UP, which is
			// alphabetical.
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000112A7, "EVT_CONTROL_STAND_SPEED_BRAKE_LEVER"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00012A89, "EVT_CONTROL_STAND_SPEED_BRAKE_LEVER_50PCT"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00012A88, "EVT_CONTROL_STAND_SPEED_BRAKE_LEVER_ARM"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00012A87, "EVT_CONTROL_STAND_SPEED_BRAKE_LEVER_DOWN"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00012A8A, "EVT_CONTROL_STAND_SPEED_BRAKE_LEVER_FLT_DET"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00012A8B, "EVT_CONTROL_STAND_SPEED_BRAKE_LEVER_UP"));
			// The stabilizer-trim guards are one above their switches: STABTRIM_AP 0x112C7 with
			// guard 0x112C8, and STABTRIM_ELEC 0x112C5 with guard 0x112C6. HORN_CUTOUT 0x112C9
			// follows the AP guard, and the guard entries are events of their own, separate from
			// the switch entries.
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000112C7, "EVT_CONTROL_STAND_STABTRIM_AP_SWITCH"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000112C8, "EVT_CONTROL_STAND_STABTRIM_AP_SWITCH_GUARD"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000112C5, "EVT_CONTROL_STAND_STABTRIM_ELEC_SWITCH"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000112C6, "EVT_CONTROL_STAND_STABTRIM_ELEC_SWITCH_GUARD"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000112AC, "EVT_CONTROL_STAND_TOGA1_SWITCH"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000112AF, "EVT_CONTROL_STAND_TOGA2_SWITCH"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000112A6, "EVT_CONTROL_STAND_TRIM_WHEEL"));
			// The door entries occupy 0x146B5–0x146C0, directly after the light toggles. FWD_L and
			// FWD_R are 0x146B5 and 0x146B6, AFT_L and AFT_R are 0x146B7 and 0x146B8, the overwing
			// exits are 0x146B9 and 0x146BA, and CARGO_FWD, CARGO_AFT, EQUIPMENT_HATCH and
			// AIRSTAIR are 0x146BD–0x146C0.
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000146B7, "EVT_DOOR_AFT_L"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000146B8, "EVT_DOOR_AFT_R"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000146C0, "EVT_DOOR_AIRSTAIR"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000146BE, "EVT_DOOR_CARGO_AFT"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000146BD, "EVT_DOOR_CARGO_FWD"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000146BF, "EVT_DOOR_EQUIPMENT_HATCH"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000146B5, "EVT_DOOR_FWD_L"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000146B6, "EVT_DOOR_FWD_R"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000146B9, "EVT_DOOR_OVERWING_EXIT_L"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000146BA, "EVT_DOOR_OVERWING_EXIT_R"));
			// The captain's display-select IDs run AP_RESET 0x11153, AT_RESET 0x11154, FMC_RESET
			// 0x11155, DISENGAGE_TEST 0x11156. The first officer's run the other way:
			// DISENGAGE_TEST 0x111BA, FMC_RESET 0x111BB, AT_RESET 0x111BC, AP_RESET 0x111BD. No
			// fixed offset maps one side to the other.
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011153, "EVT_DSP_CPT_AP_RESET_SWITCH"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011154, "EVT_DSP_CPT_AT_RESET_SWITCH"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011147, "EVT_DSP_CPT_BELOW_GS_INHIBIT_SWITCH"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011156, "EVT_DSP_CPT_DISENGAGE_TEST_SWITCH"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011155, "EVT_DSP_CPT_FMC_RESET_SWITCH"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011150, "EVT_DSP_CPT_LOWER_DU_SELECTOR"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001114F, "EVT_DSP_CPT_MAIN_DU_SELECTOR"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001115A, "EVT_DSP_CPT_MASTER_LIGHTS_SWITCH"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000111BD, "EVT_DSP_FO_AP_RESET_SWITCH"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000111BC, "EVT_DSP_FO_AT_RESET_SWITCH"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000111BE, "EVT_DSP_FO_BELOW_GS_INHIBIT_SWITCH"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000111BA, "EVT_DSP_FO_DISENGAGE_TEST_SWITCH"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000111BB, "EVT_DSP_FO_FMC_RESET_SWITCH"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000111B9, "EVT_DSP_FO_LOWER_DU_SELECTOR"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000111B8, "EVT_DSP_FO_MAIN_DU_SELECTOR"));
			// Every first-officer EFIS ID in this table is the captain's plus 0x38. For example,
			// ARPT 0x11174 + 0x38 = 0x111AC, and MINIMUMS 0x11163 + 0x38 = 0x1119B. This holds for
			// all twenty-one EFIS pairs, so the captain block 0x11163–0x11177 and the
			// first-officer block 0x1119B–0x111AF have the same internal layout.
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011174, "EVT_EFIS_CPT_ARPT"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001116D, "EVT_EFIS_CPT_BARO"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001116E, "EVT_EFIS_CPT_BARO_IN_HPA"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001116F, "EVT_EFIS_CPT_BARO_STD"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011175, "EVT_EFIS_CPT_DATA"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001116B, "EVT_EFIS_CPT_FPV"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011163, "EVT_EFIS_CPT_MINIMUMS"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011164, "EVT_EFIS_CPT_MINIMUMS_RADIO_BARO"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011165, "EVT_EFIS_CPT_MINIMUMS_RST"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011167, "EVT_EFIS_CPT_MODE"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011168, "EVT_EFIS_CPT_MODE_CTR"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001116C, "EVT_EFIS_CPT_MTRS"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011176, "EVT_EFIS_CPT_POS"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011169, "EVT_EFIS_CPT_RANGE"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001116A, "EVT_EFIS_CPT_RANGE_TFC"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011172, "EVT_EFIS_CPT_STA"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011177, "EVT_EFIS_CPT_TERR"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011166, "EVT_EFIS_CPT_VOR_ADF_SELECTOR_L"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011170, "EVT_EFIS_CPT_VOR_ADF_SELECTOR_R"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011173, "EVT_EFIS_CPT_WPT"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011171, "EVT_EFIS_CPT_WXR"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000111AC, "EVT_EFIS_FO_ARPT"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000111A5, "EVT_EFIS_FO_BARO"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000111A6, "EVT_EFIS_FO_BARO_IN_HPA"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000111A7, "EVT_EFIS_FO_BARO_STD"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000111AD, "EVT_EFIS_FO_DATA"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000111A3, "EVT_EFIS_FO_FPV"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001119B, "EVT_EFIS_FO_MINIMUMS"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001119C, "EVT_EFIS_FO_MINIMUMS_RADIO_BARO"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001119D, "EVT_EFIS_FO_MINIMUMS_RST"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001119F, "EVT_EFIS_FO_MODE"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000111A0, "EVT_EFIS_FO_MODE_CTR"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000111A4, "EVT_EFIS_FO_MTRS"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000111AE, "EVT_EFIS_FO_POS"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000111A1, "EVT_EFIS_FO_RANGE"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000111A2, "EVT_EFIS_FO_RANGE_TFC"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000111AA, "EVT_EFIS_FO_STA"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000111AF, "EVT_EFIS_FO_TERR"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001119E, "EVT_EFIS_FO_VOR_ADF_SELECTOR_L"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000111A8, "EVT_EFIS_FO_VOR_ADF_SELECTOR_R"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000111AB, "EVT_EFIS_FO_WPT"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000111A9, "EVT_EFIS_FO_WXR"));
			// The two trim entries are adjacent, aileron 0x1132A and rudder 0x1132B. They lie near
			// the SELCAL VHF switches (0x1132C–0x1132E), apart from the control-stand trim wheel
			// at 0x112A6.
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001132A, "EVT_FCTL_AILERON_TRIM"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001132B, "EVT_FCTL_RUDDER_TRIM"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000112C0, "EVT_FIRE_BELL_CUTOUT_SWITCH"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000112B8, "EVT_FIRE_DETECTION_TEST_SWITCH"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000112CB, "EVT_FIRE_EXTINGUISHER_TEST_SWITCH"));
			// The fire handles have a TOP and a BOTTOM entry each. The tops are consecutive in the
			// order engine 1, APU, engine 2 (0x112B9, 0x112BA, 0x112BB). The bottoms step by 0x0A
			// in the same order (0x12B3B, 0x12B45, 0x12B4F), so APU bottom = engine-1 bottom +
			// 0x0A. The list shows them alphabetically, with APU first.
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00012B45, "EVT_FIRE_HANDLE_APU_BOTTOM"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000112BA, "EVT_FIRE_HANDLE_APU_TOP"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00012B3B, "EVT_FIRE_HANDLE_ENGINE_1_BOTTOM"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000112B9, "EVT_FIRE_HANDLE_ENGINE_1_TOP"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00012B4F, "EVT_FIRE_HANDLE_ENGINE_2_BOTTOM"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000112BB, "EVT_FIRE_HANDLE_ENGINE_2_TOP"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000112B6, "EVT_FIRE_OVHT_DET_SWITCH_1"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000112C1, "EVT_FIRE_OVHT_DET_SWITCH_2"));
			// The unlock switches use the same engine 1, APU, engine 2 order as the handle tops:
			// ENGINE_1 0x113D0, APU 0x113D1, ENGINE_2 0x113D2. Name order lists APU first, so the
			// first of these three lines is not the lowest ID.
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000113D1, "EVT_FIRE_UNLOCK_SWITCH_APU"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000113D0, "EVT_FIRE_UNLOCK_SWITCH_ENGINE_1"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000113D2, "EVT_FIRE_UNLOCK_SWITCH_ENGINE_2"));
			// The left-side warning lights are consecutive upward: FIRE_WARN_LIGHT_LEFT 0x1115B,
			// MASTER_CAUTION_LIGHT_LEFT 0x1115C, SYSTEM_ANNUNCIATOR_PANEL_LEFT 0x1115D. The right
			// side runs downward: FIRE_WARN 0x111B7, MASTER_CAUTION 0x111B6, ANNUNCIATOR 0x111B5.
			// A rule that derives right from left would have to reverse the order.
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001115B, "EVT_FIRE_WARN_LIGHT_LEFT"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000111B7, "EVT_FIRE_WARN_LIGHT_RIGHT"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011342, "EVT_FLT_DK_DOOR_KNOB"));
			// GEAR_LEVER is 0x111C7. GEAR_LEVER_OFF is exactly 0x1000 above it at 0x121C7, and
			// UNLOCK is the next ID, 0x121C8, so the two position events sit in a separate range
			// from the lever event.
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000111C7, "EVT_GEAR_LEVER"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000121C7, "EVT_GEAR_LEVER_OFF"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000121C8, "EVT_GEAR_LEVER_UNLOCK"));
			// Each GPWS inhibit guard is its switch plus one: FLAP 0x111F5 and 0x111F6, GEAR
			// 0x111F7 and 0x111F8, TERR 0x111F9 and 0x111FA. SYS_TEST_BTN comes just before at
			// 0x111F4, so the seven GPWS entries form one unbroken run from 0x111F4 to 0x111FA.
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000111F6, "EVT_GPWS_FLAP_INHIBIT_GUARD"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000111F5, "EVT_GPWS_FLAP_INHIBIT_SWITCH"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000111F8, "EVT_GPWS_GEAR_INHIBIT_GUARD"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000111F7, "EVT_GPWS_GEAR_INHIBIT_SWITCH"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000111F4, "EVT_GPWS_SYS_TEST_BTN"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000111FA, "EVT_GPWS_TERR_INHIBIT_GUARD"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000111F9, "EVT_GPWS_TERR_INHIBIT_SWITCH"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001120A, "EVT_HGS_FAIL_SWITCH"));
			// The HUD keypad uses the same digit layout as the CDU. Digits 1–9 are
			// 0x1130A–0x11312, ENTER is 0x11313 and 0 is 0x11314. The preceding controls MODE,
			// STB, RWY, GS, CLR, BRT and DIM use 0x11302–0x11309. STOW, BRIGTHNESS and AUTO_MAN
			// are in a separate group at 0x113D3–0x113D5.
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011314, "EVT_HUD_0"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001130A, "EVT_HUD_1"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001130B, "EVT_HUD_2"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001130C, "EVT_HUD_3"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001130D, "EVT_HUD_4"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001130E, "EVT_HUD_5"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001130F, "EVT_HUD_6"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011310, "EVT_HUD_7"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011311, "EVT_HUD_8"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011312, "EVT_HUD_9"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000113D5, "EVT_HUD_AUTO_MAN"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000113D4, "EVT_HUD_BRIGTHNESS"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011308, "EVT_HUD_BRT"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011307, "EVT_HUD_CLR"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011309, "EVT_HUD_DIM"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011313, "EVT_HUD_ENTER"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011305, "EVT_HUD_GS"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011302, "EVT_HUD_MODE"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011304, "EVT_HUD_RWY"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011303, "EVT_HUD_STB"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000113D3, "EVT_HUD_STOW"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011315, "EVT_HUD_TEST"));
			// The two MSU entries are 0x110FF and 0x11100. The ISDU keypad puts digits 1–9 at
			// 0x110E8–0x110F0, ENT at 0x110F1, 0 at 0x110F3 and CLR at 0x110F4. DSPL_SEL,
			// DSPL_SEL_BRT and SYS_DSPL precede them at 0x110E5–0x110E7.
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000110FF, "EVT_IRU_MSU_LEFT"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011100, "EVT_IRU_MSU_RIGHT"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000110E5, "EVT_ISDU_DSPL_SEL"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000110E6, "EVT_ISDU_DSPL_SEL_BRT"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000110F3, "EVT_ISDU_KBD_0"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000110E8, "EVT_ISDU_KBD_1"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000110E9, "EVT_ISDU_KBD_2"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000110EA, "EVT_ISDU_KBD_3"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000110EB, "EVT_ISDU_KBD_4"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000110EC, "EVT_ISDU_KBD_5"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000110ED, "EVT_ISDU_KBD_6"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000110EE, "EVT_ISDU_KBD_7"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000110EF, "EVT_ISDU_KBD_8"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000110F0, "EVT_ISDU_KBD_9"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000110F4, "EVT_ISDU_KBD_CLR"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000110F1, "EVT_ISDU_KBD_ENT"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000110E7, "EVT_ISDU_SYS_DSPL"));
			// The standby-instrument entries fall in 0x113DA–0x113E1: HP_IN 0x113DA, APP 0x113DB,
			// PLUS 0x113DC, MINUS 0x113DD, ATT_RST 0x113DE, BARO 0x113DF and BARO_PUSH 0x113E1.
			// The list shows them in name order.
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000113DB, "EVT_ISFD_APP"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000113DE, "EVT_ISFD_ATT_RST"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000113DF, "EVT_ISFD_BARO"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000113E1, "EVT_ISFD_BARO_PUSH"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000113DA, "EVT_ISFD_HP_IN"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000113DD, "EVT_ISFD_MINUS"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000113DC, "EVT_ISFD_PLUS"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000146B0, "EVT_LDG_LIGHTS_TOGGLE"));
			// The captain's lower-main brightness entries run from MAIN_PANEL 0x11148 through
			// OUTBD 0x11149, INBD 0x1114A and 0x1114B, LOWER 0x1114C and 0x1114D, and UPPER
			// 0x1114E to BACKGROUND 0x11151 and AFDS 0x11152. The first officer's four sit at
			// 0x111FB–0x111FE, with no fixed offset from the captain's.
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011152, "EVT_LWRMAIN_CAPT_AFDS_BRT"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011151, "EVT_LWRMAIN_CAPT_BACKGROUND_BRT"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001114A, "EVT_LWRMAIN_CAPT_INBD_DU_BRT"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001114B, "EVT_LWRMAIN_CAPT_INBD_DU_INNER_BRT"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001114C, "EVT_LWRMAIN_CAPT_LOWER_DU_BRT"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001114D, "EVT_LWRMAIN_CAPT_LOWER_DU_INNER_BRT"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011148, "EVT_LWRMAIN_CAPT_MAIN_PANEL_BRT"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011149, "EVT_LWRMAIN_CAPT_OUTBD_DU_BRT"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001114E, "EVT_LWRMAIN_CAPT_UPPER_DU_BRT"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000111FB, "EVT_LWRMAIN_FO_INBD_DU_BRT"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000111FC, "EVT_LWRMAIN_FO_INBD_DU_INNER_BRT"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000111FE, "EVT_LWRMAIN_FO_MAIN_PANEL_BRT"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000111FD, "EVT_LWRMAIN_FO_OUTBD_DU_BRT"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001115C, "EVT_MASTER_CAUTION_LIGHT_LEFT"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000111B6, "EVT_MASTER_CAUTION_LIGHT_RIGHT"));
			// The MCP buttons and knobs are in 0x11178–0x11199, but the *_SET entries form a
			// separate consecutive run: CRS_L 0x148A4, CRS_R 0x148A5, IAS 0x148A6, MACH 0x148A7,
			// HDG 0x148A8, ALT 0x148A9, VS 0x148AA. The overhead pressurization SET entries
			// continue that run at 0x148AB and 0x148AC.
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001118A, "EVT_MCP_ALT_HOLD_SWITCH"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011375, "EVT_MCP_ALT_INTV_SWITCH"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000148A9, "EVT_MCP_ALT_SET"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011190, "EVT_MCP_ALTITUDE_SELECTOR"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011189, "EVT_MCP_APP_SWITCH"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001117C, "EVT_MCP_AT_ARM_SWITCH"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011185, "EVT_MCP_BANK_ANGLE_SELECTOR"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011192, "EVT_MCP_CMD_A_SWITCH"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011193, "EVT_MCP_CMD_B_SWITCH"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001117F, "EVT_MCP_CO_SWITCH"));
			// The paired left and right MCP controls are far apart. COURSE_SELECTOR_L is 0x11178
			// and _R is 0x11199, and FD_SWITCH_L is 0x1117A and _R is 0x11197. The right-hand pair
			// sits near the end of the MCP range, below CMD, CWS and the disengage bar
			// (0x11192–0x11196).
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011178, "EVT_MCP_COURSE_SELECTOR_L"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011199, "EVT_MCP_COURSE_SELECTOR_R"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000148A4, "EVT_MCP_CRS_L_SET"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000148A5, "EVT_MCP_CRS_R_SET"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011194, "EVT_MCP_CWS_A_SWITCH"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011195, "EVT_MCP_CWS_B_SWITCH"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011196, "EVT_MCP_DISENGAGE_BAR"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001117A, "EVT_MCP_FD_SWITCH_L"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011197, "EVT_MCP_FD_SWITCH_R"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011188, "EVT_MCP_HDG_SEL_SWITCH"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000148A8, "EVT_MCP_HDG_SET"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011186, "EVT_MCP_HEADING_SELECTOR"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000148A6, "EVT_MCP_IAS_SET"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001118D, "EVT_MCP_LNAV_SWITCH"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011187, "EVT_MCP_LVL_CHG_SWITCH"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000148A7, "EVT_MCP_MACH_SET"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001117D, "EVT_MCP_N1_SWITCH"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011183, "EVT_MCP_SPD_INTV_SWITCH"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011180, "EVT_MCP_SPEED_SELECTOR"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001117E, "EVT_MCP_SPEED_SWITCH"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011182, "EVT_MCP_VNAV_SWITCH"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001118C, "EVT_MCP_VOR_LOC_SWITCH"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011191, "EVT_MCP_VS_SELECTOR"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000148AA, "EVT_MCP_VS_SET"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001118B, "EVT_MCP_VS_SWITCH"));
			// Most MPM entries are in 0x111CC–0x111D4: AUTOBRAKE 0x111CC, SYS 0x111CE, ENG
			// 0x111CF, SPEED_REFERENCE selector and control 0x111D0 and 0x111D1, N1SET selector
			// and control 0x111D2 and 0x111D3, FUEL_FLOW 0x111D4. MFD_C_R_BUTTON stands apart at
			// 0x1220D.
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000111CC, "EVT_MPM_AUTOBRAKE_SELECTOR"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000111D4, "EVT_MPM_FUEL_FLOW_SWITCH"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001220D, "EVT_MPM_MFD_C_R_BUTTON"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000111CF, "EVT_MPM_MFD_ENG_BUTTON"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000111CE, "EVT_MPM_MFD_SYS_BUTTON"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000111D3, "EVT_MPM_N1SET_CONTROL"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000111D2, "EVT_MPM_N1SET_SELECTOR"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000111D1, "EVT_MPM_SPEED_REFERENCE_CONTROL"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000111D0, "EVT_MPM_SPEED_REFERENCE_SELECTOR"));
			// NAV1 runs TRANSFER 0x112D9, TEST 0x112DB, INNER 0x112DC, OUTER 0x112DD. NAV2 swaps
			// inner and outer: TRANSFER 0x1134D, TEST 0x1134F, OUTER 0x11350, INNER 0x11351. Code
			// that maps one radio's knobs onto the other by offset would pair the wrong knobs.
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000112DC, "EVT_NAV1_INNER_SELECTOR"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000112DD, "EVT_NAV1_OUTER_SELECTOR"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000112DB, "EVT_NAV1_TEST_SWICTH"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000112D9, "EVT_NAV1_TRANSFER_SWITCH"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011351, "EVT_NAV2_INNER_SELECTOR"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011350, "EVT_NAV2_OUTER_SELECTOR"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001134F, "EVT_NAV2_TEST_SWICTH"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001134D, "EVT_NAV2_TRANSFER_SWITCH"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011145, "EVT_NOSE_WHEEL_STEERING_SWITCH"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011146, "EVT_NOSE_WHEEL_STEERING_SWITCH_GUARD"));
			// The air-conditioning entries fall in two groups. TEMP_SOURCE_SELECTOR 0x110BB,
			// TEMP_SELECTOR_CONT 0x110BF and TEMP_SELECTOR_CABIN 0x110C0 form one group. The _800
			// entries form the other: CONT 0x11131, FWD 0x11132, AFT 0x11133, TRIM_AIR 0x11137 and
			// SOURCE 0x11139. The names are used exactly as written.
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011133, "EVT_OH_AIRCOND_TEMP_SELECTOR_AFT_800"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000110C0, "EVT_OH_AIRCOND_TEMP_SELECTOR_CABIN"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000110BF, "EVT_OH_AIRCOND_TEMP_SELECTOR_CONT"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011131, "EVT_OH_AIRCOND_TEMP_SELECTOR_CONT_800"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011132, "EVT_OH_AIRCOND_TEMP_SELECTOR_FWD_800"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000110BB, "EVT_OH_AIRCOND_TEMP_SOURCE_SELECTOR"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011139, "EVT_OH_AIRCOND_TEMP_SOURCE_SELECTOR_800"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011137, "EVT_OH_AIRCOND_TRIM_AIR_SWITCH_800"));
			// Here the guard is one above its switch, MASTER_SWITCH 0x11049 and MASTER_GUARD
			// 0x1104A. POS_SWITCH follows at 0x1104B, so the three alternate-flaps entries are
			// consecutive.
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001104A, "EVT_OH_ALT_FLAPS_MASTER_GUARD"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011049, "EVT_OH_ALT_FLAPS_MASTER_SWITCH"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001104B, "EVT_OH_ALT_FLAPS_POS_SWITCH"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011069, "EVT_OH_ATTND_CALL_SWITCH"));
			// The bleed switches use the engine 1, APU, engine 2 order seen with the fire handles:
			// ENG_1 0x110D2, APU 0x110D3, ENG_2 0x110D4. The left recirculation fan is at 0x11368,
			// in the 0x1136x range, while the right one is at 0x110C4 with the other bleed
			// entries.
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000110D3, "EVT_OH_BLEED_APU_SWITCH"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000110D2, "EVT_OH_BLEED_ENG_1_SWITCH"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000110D4, "EVT_OH_BLEED_ENG_2_SWITCH"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000110CA, "EVT_OH_BLEED_ISOLATION_VALVE_SWITCH"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000110C7, "EVT_OH_BLEED_OVHT_TEST_BUTTON"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000110C8, "EVT_OH_BLEED_PACK_L_SWITCH"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000110C9, "EVT_OH_BLEED_PACK_R_SWITCH"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011368, "EVT_OH_BLEED_RECIRC_FAN_L_SWITCH"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000110C4, "EVT_OH_BLEED_RECIRC_FAN_R_SWITCH"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000110D1, "EVT_OH_BLEED_TRIP_RESET_BUTTON"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000110B7, "EVT_OH_CAB_ALT_HORN_CUTOUT_BUTTON"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001105E, "EVT_OH_CB_LIGHT_CONTROL"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000110B4, "EVT_OH_CVR_ERASE"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000110B2, "EVT_OH_CVR_TEST"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011102, "EVT_OH_DOME_SWITCH"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011061, "EVT_OH_EC_EXHAUST_SWITCH"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011060, "EVT_OH_EC_SUPPLY_SWITCH"));
			// The engine-control guards are one below their switches, which is the reverse of most
			// pairs: EEC_L_GUARD 0x1110B with EEC_L_SWITCH 0x1110C, and EEC_R_GUARD 0x1110E with
			// EEC_R_SWITCH 0x1110F. Code that assumes guard = switch + 1 would pick the wrong
			// event for both engines.
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001110B, "EVT_OH_EEC_L_GUARD"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001110C, "EVT_OH_EEC_L_SWITCH"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001110E, "EVT_OH_EEC_R_GUARD"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001110F, "EVT_OH_EEC_R_SWITCH"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00012B08, "EVT_OH_EFIS_HDG_REF_TOGGLE"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011004, "EVT_OH_ELEC_AC_METER"));
			// The generator switches read outward from the APU pair: GEN1 0x1101B, APU_GEN1
			// 0x1101C, APU_GEN2 0x1101D, GEN2 0x1101E. The meters and cabin loads sit at the
			// bottom of the range: DC_METER 0x11003, AC_METER 0x11004, CAB_UTIL 0x11005, IFE
			// 0x11006. GALLEY is the exception at 0x113CE.
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001101C, "EVT_OH_ELEC_APU_GEN1_SWITCH"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001101D, "EVT_OH_ELEC_APU_GEN2_SWITCH"));
			// Where a GUARD entry has a matching SWITCH entry, the two IDs differ by exactly one.
			// In the electrical block the guard is always the higher: BATTERY 0x11002 over
			// 0x11001, BUS_TRANSFER 0x11013 over 0x11012, DISCONNECT_1 0x1100D over 0x1100C,
			// DISCONNECT_2 0x1100F over 0x1100E, STBY_PWR 0x1100B over 0x1100A.
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011002, "EVT_OH_ELEC_BATTERY_GUARD"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011001, "EVT_OH_ELEC_BATTERY_SWITCH"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011013, "EVT_OH_ELEC_BUS_TRANSFER_GUARD"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011012, "EVT_OH_ELEC_BUS_TRANSFER_SWITCH"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011005, "EVT_OH_ELEC_CAB_UTIL"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011003, "EVT_OH_ELEC_DC_METER"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001100D, "EVT_OH_ELEC_DISCONNECT_1_GUARD"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001100C, "EVT_OH_ELEC_DISCONNECT_1_SWITCH"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001100F, "EVT_OH_ELEC_DISCONNECT_2_GUARD"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001100E, "EVT_OH_ELEC_DISCONNECT_2_SWITCH"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000113CE, "EVT_OH_ELEC_GALLEY"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001101B, "EVT_OH_ELEC_GEN1_SWITCH"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001101E, "EVT_OH_ELEC_GEN2_SWITCH"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011011, "EVT_OH_ELEC_GRD_PWR_SWITCH"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011006, "EVT_OH_ELEC_IFE"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001105D, "EVT_OH_ELEC_MAINT_SWITCH"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001100B, "EVT_OH_ELEC_STBY_PWR_GUARD"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001100A, "EVT_OH_ELEC_STBY_PWR_SWITCH"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011065, "EVT_OH_EMER_EXIT_LIGHT_GUARD"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011064, "EVT_OH_EMER_EXIT_LIGHT_SWITCH"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011068, "EVT_OH_FASTEN_BELTS_LIGHT_SWITCH"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001104F, "EVT_OH_FCTL_A_GUARD"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001104E, "EVT_OH_FCTL_A_SWITCH"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011051, "EVT_OH_FCTL_B_GUARD"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011050, "EVT_OH_FCTL_B_SWITCH"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001112B, "EVT_OH_FLTREC_GUARD"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001112A, "EVT_OH_FLTREC_SWITCH"));
			// The fuel pumps do not follow one pattern per side. Engine 1 has AFT 0x11025 before
			// FORWARD 0x11026, and engine 2 has FORWARD 0x11027 before AFT 0x11028. The centre
			// pumps are L 0x1102D and R 0x1102E, and CROSSFEED is 0x11031.
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011031, "EVT_OH_FUEL_CROSSFEED"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011025, "EVT_OH_FUEL_PUMP_1_AFT"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011026, "EVT_OH_FUEL_PUMP_1_FORWARD"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011028, "EVT_OH_FUEL_PUMP_2_AFT"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011027, "EVT_OH_FUEL_PUMP_2_FORWARD"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001102D, "EVT_OH_FUEL_PUMP_L_CENTER"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001102E, "EVT_OH_FUEL_PUMP_R_CENTER"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001106A, "EVT_OH_GRND_CALL_SWITCH"));
			// The hydraulic pump IDs in order are ENG1 0x110A5, ENG2 0x110A6, ELEC2 0x110A7, ELEC1
			// 0x110A8. The electric pumps are numbered in reverse relative to their IDs, so ELEC1
			// cannot be found as ENG1 + 2.
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000110A8, "EVT_OH_HYD_ELEC1"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000110A7, "EVT_OH_HYD_ELEC2"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000110A5, "EVT_OH_HYD_ENG1"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000110A6, "EVT_OH_HYD_ENG2"));
			// Window heat runs 1 at 0x11087, 2 at 0x11088, TEST at 0x11089, 3 at 0x1108A and 4 at
			// 0x1108B, so the test switch falls between the numbered ones. The probe-heat entries
			// and TAT_TEST follow at 0x1108C–0x1108E. Wing and engine anti-ice use
			// 0x1109C–0x1109E.
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001109D, "EVT_OH_ICE_ENGINE_ANTIICE_1"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001109E, "EVT_OH_ICE_ENGINE_ANTIICE_2"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001108C, "EVT_OH_ICE_PROBE_HEAT_1"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001108D, "EVT_OH_ICE_PROBE_HEAT_2"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001108E, "EVT_OH_ICE_TAT_TEST"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011087, "EVT_OH_ICE_WINDOW_HEAT_1"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011088, "EVT_OH_ICE_WINDOW_HEAT_2"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001108A, "EVT_OH_ICE_WINDOW_HEAT_3"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001108B, "EVT_OH_ICE_WINDOW_HEAT_4"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011089, "EVT_OH_ICE_WINDOW_HEAT_TEST"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001109C, "EVT_OH_ICE_WING_ANTIICE"));
			// The outside-light entries form one unbroken run from LAND_LIGHTS_GUARD 0x1106E to
			// WHEEL_WELL 0x1107E. Left and right alternate: L_RETRACT 0x1106F, R_RETRACT 0x11070,
			// L_FIXED 0x11071, R_FIXED 0x11072, L_TURNOFF 0x11073, R_TURNOFF 0x11074. TAXI follows
			// at 0x11075, and the APU and engine-start entries at 0x11076–0x11079.
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001106E, "EVT_OH_LAND_LIGHTS_GUARD"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000110E0, "EVT_OH_LE_DEVICES_TEST_SWITCH"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001107C, "EVT_OH_LIGHTS_ANT_COL"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011076, "EVT_OH_LIGHTS_APU_START"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000113D6, "EVT_OH_LIGHTS_COMPASS"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011078, "EVT_OH_LIGHTS_IGN_SEL"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011077, "EVT_OH_LIGHTS_L_ENGINE_START"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011071, "EVT_OH_LIGHTS_L_FIXED"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001106F, "EVT_OH_LIGHTS_L_RETRACT"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011073, "EVT_OH_LIGHTS_L_TURNOFF"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001107A, "EVT_OH_LIGHTS_LOGO"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001107B, "EVT_OH_LIGHTS_POS_STROBE"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011079, "EVT_OH_LIGHTS_R_ENGINE_START"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011072, "EVT_OH_LIGHTS_R_FIXED"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011070, "EVT_OH_LIGHTS_R_RETRACT"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011074, "EVT_OH_LIGHTS_R_TURNOFF"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011075, "EVT_OH_LIGHTS_TAXI"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001107E, "EVT_OH_LIGHTS_WHEEL_WELL"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001107D, "EVT_OH_LIGHTS_WING"));
			// In ID order the nav-display selectors are DISPLAYS_SOURCE 0x1103A, CONTROL_PANEL
			// 0x1103B, FMC 0x1103C, IRS 0x1103D, VHF_NAV 0x1103E. EVT_OH_YAW_DAMPER follows at
			// 0x1103F, so it is adjacent to this group by ID even though it is listed much later
			// by name.
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001103B, "EVT_OH_NAVDSP_CONTROL_PANEL_SEL"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001103A, "EVT_OH_NAVDSP_DISPLAYS_SOURCE_SEL"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001103C, "EVT_OH_NAVDSP_FMC_SEL"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001103D, "EVT_OH_NAVDSP_IRS_SEL"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001103E, "EVT_OH_NAVDSP_VHF_NAV_SEL"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011067, "EVT_OH_NO_SMOKING_LIGHT_SWITCH"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011109, "EVT_OH_OXY_PASS_GUARD"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011108, "EVT_OH_OXY_PASS_SWITCH"));
			// The oxygen buttons use a run from 0x13667 to 0x13669: RED_BUTTON_L 0x13667,
			// TEST_RESET_SWITCH_R 0x13668, RED_BUTTON_R 0x13669. TEST_RESET_SWITCH_L is 0x113D7,
			// in a different range, so left and right of the same control cannot be found from
			// each other by a fixed offset.
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00013667, "EVT_OH_OXY_RED_BUTTON_L"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00013669, "EVT_OH_OXY_RED_BUTTON_R"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000113D7, "EVT_OH_OXY_TEST_RESET_SWITCH_L"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00013668, "EVT_OH_OXY_TEST_RESET_SWITCH_R"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001105F, "EVT_OH_PANEL_LIGHT_CONTROL"));
			// Each pressurization altitude has two entries: a KNOB in the overhead range (FLT
			// 0x110DA, LAND 0x110DC) and a SET in the 0x148xx run (FLT 0x148AB, LAND 0x148AC). The
			// two are separate events with unrelated IDs, so choosing one or the other changes
			// which number is sent.
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000110DA, "EVT_OH_PRESS_FLT_ALT_KNOB"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000148AB, "EVT_OH_PRESS_FLT_ALT_SET"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000110DC, "EVT_OH_PRESS_LAND_ALT_KNOB"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000148AC, "EVT_OH_PRESS_LAND_ALT_SET"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000110DF, "EVT_OH_PRESS_SELECTOR"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000110DE, "EVT_OH_PRESS_VALVE_SWITCH"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011101, "EVT_OH_SERVICE_INTERPHONE_SWITCH"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011042, "EVT_OH_SPOILER_A_GUARD"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011041, "EVT_OH_SPOILER_A_SWITCH"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011044, "EVT_OH_SPOILER_B_GUARD"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011043, "EVT_OH_SPOILER_B_SWITCH"));
			// TRIM_AIR_SWITCH_TOGGLE 0x14B60 and WING_BODY_OVERHEAT_TEST_PUSH 0x14B61 form the
			// highest run in the table. The four warning-test pushes are far lower at
			// 0x1112D–0x11130, just after the flight-recorder pair.
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00014B60, "EVT_OH_TRIM_AIR_SWITCH_TOGGLE"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001112D, "EVT_OH_WARNING_TEST_MACH_IAS_1_PUSH"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001112E, "EVT_OH_WARNING_TEST_MACH_IAS_2_PUSH"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001112F, "EVT_OH_WARNING_TEST_STALL_1_PUSH"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011130, "EVT_OH_WARNING_TEST_STALL_2_PUSH"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00014B61, "EVT_OH_WING_BODY_OVERHEAT_TEST_PUSH"));
			// The wiper controls are far apart, LEFT 0x11024 and RIGHT 0x1106D. The right wiper
			// sits next to the light-switch run while the left one sits among the fuel entries, so
			// the pair cannot be found from each other by offset.
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011024, "EVT_OH_WIPER_LEFT_CONTROL"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001106D, "EVT_OH_WIPER_RIGHT_CONTROL"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001103F, "EVT_OH_YAW_DAMPER"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000112F4, "EVT_PED_FLOOD_CONTROL"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000112F5, "EVT_PED_PANEL_CONTROL"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000111F1, "EVT_RMI_LEFT_SELECTOR"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000111F2, "EVT_RMI_RIGHT_SELECTOR"));
			// The SELCAL entries come in two groups. The HF switches are 0x113A9 and 0x113AA, next
			// to COM2's switches, and the VHF switches 1–3 are consecutive at 0x1132C–0x1132E,
			// next to the trim entries. Each group is consecutive on its own.
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000113A9, "EVT_SELCAL_HF1_SWITCH"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000113AA, "EVT_SELCAL_HF2_SWITCH"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001132C, "EVT_SELCAL_VHF1_SWITCH"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001132D, "EVT_SELCAL_VHF2_SWITCH"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001132E, "EVT_SELCAL_VHF3_SWITCH"));
			// This guard is one below its switch: STAB_TRIM_OVRD_SWITCH_GUARD 0x1133E and
			// STAB_TRIM_OVRD_SWITCH 0x1133F. That is the same direction as the EEC and cargo-fire
			// pairs and the opposite of most others, so the relation must be taken from these two
			// lines.
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001133F, "EVT_STAB_TRIM_OVRD_SWITCH"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001133E, "EVT_STAB_TRIM_OVRD_SWITCH_GUARD"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000111DA, "EVT_STANDBY_ADI_APPR_MODE"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000111DC, "EVT_STANDBY_ADI_CAGE_KNOB"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000111EC, "EVT_STANDBY_ALT_BARO_KNOB"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001115D, "EVT_SYSTEM_ANNUNCIATOR_PANEL_LEFT"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000111B5, "EVT_SYSTEM_ANNUNCIATOR_PANEL_RIGHT"));
			// The TCAS entries fall in 0x1131E–0x11328: XPNDR 0x1131E, MODE 0x11320, TEST 0x11321,
			// ALTSOURCE 0x11323, KNOB1 0x11324, KNOB2 0x11325, IDENT 0x11326, KNOB4 0x11327, KNOB3
			// 0x11328. KNOB3 and KNOB4 are in reverse order by ID.
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011323, "EVT_TCAS_ALTSOURCE"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011326, "EVT_TCAS_IDENT"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011324, "EVT_TCAS_KNOB1"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011325, "EVT_TCAS_KNOB2"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011328, "EVT_TCAS_KNOB3"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011327, "EVT_TCAS_KNOB4"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011320, "EVT_TCAS_MODE"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011321, "EVT_TCAS_TEST"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001131E, "EVT_TCAS_XPNDR"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000113CF, "EVT_TILLER"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000146B1, "EVT_TURNOFF_LIGHTS_TOGGLE"));
			// Here the guard is the higher ID, WLAN_GUARD 0x11379 over WLAN_SWITCH 0x11378. The
			// two CLOCK entries nearby (0x1137A and 0x1137D) continue this part of the range.
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011379, "EVT_WLAN_GUARD"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011378, "EVT_WLAN_SWITCH"));
			// No single offset maps left weather-radar entries to right ones. L_TFR, L_WX, L_MAP
			// and L_GC are 0x11316–0x11319, while R_MAP is 0x1131D but R_GC is 0x11399. AUTO,
			// L_WX_T, TEST, R_TFR, R_WX_T and R_GC fill 0x11394–0x11399, and the gain controls are
			// R 0x1139A and L 0x1139B.
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011395, "EVT_WXR_AUTO"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001139B, "EVT_WXR_L_GAIN_CONTROL"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011319, "EVT_WXR_L_GC"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011318, "EVT_WXR_L_MAP"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011316, "EVT_WXR_L_TFR"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001131A, "EVT_WXR_L_TILT_CONTROL"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011317, "EVT_WXR_L_WX"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011394, "EVT_WXR_L_WX_T"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001139A, "EVT_WXR_R_GAIN_CONTROL"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011399, "EVT_WXR_R_GC"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001131D, "EVT_WXR_R_MAP"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011397, "EVT_WXR_R_TFR"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001131B, "EVT_WXR_R_TILT_CONTROL"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x0001131C, "EVT_WXR_R_WX"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011398, "EVT_WXR_R_WX_T"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x00011396, "EVT_WXR_TEST"));
			// Each yoke has three counters and a disconnect. The left counters are 0x113E6–0x113E8
			// and the right counters 0x113E9–0x113EB, so right counter n = left counter n + 3. The
			// disconnect switches follow as L 0x113EC and R 0x113ED, which makes the last entry
			// added not the highest ID.
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000113EC, "EVT_YOKE_L_AP_DISC_SWITCH"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000113E6, "EVT_YOKE_L_COUNTER_1"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000113E7, "EVT_YOKE_L_COUNTER_2"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000113E8, "EVT_YOKE_L_COUNTER_3"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000113ED, "EVT_YOKE_R_AP_DISC_SWITCH"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000113E9, "EVT_YOKE_R_COUNTER_1"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000113EA, "EVT_YOKE_R_COUNTER_2"));
			simEvents.Add(new FlightSimEvent("ELDADEX_737NGX", 0x000113EB, "EVT_YOKE_R_COUNTER_3"));
		}

		/// <summary>
		/// A static field holds one string shared by the whole process, readable without
		/// constructing the class, so reading it does not run the 734 Adds. It is neither const nor
		/// readonly, so any assignment to it changes the value seen by every later reader.
		/// </summary>
		public static string ELDADEX_DATA_NAME = "ELDADEX_NG3_Data";

		/// <summary>
		/// Sequential layout places the fields in declaration order. Pack = 4 aligns each field to
		/// the smaller of its own size and four bytes, so single bytes and byte arrays pack without
		/// gaps, UInt16 and Int16 land on even offsets, and float, Int32 and UInt32 land on
		/// multiples of four. There are no string or char fields, so CharSet.Ansi does not change
		/// anything here. Reordering, inserting or deleting a field, or changing a SizeConst, moves
		/// every later offset.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 4)]
		public struct ELDADEX_Datastruct
		{
			/// <summary>
			/// The first 54 bytes, from offset 0 through the NAVDIS selectors, are all byte fields
			/// or byte arrays, so no padding appears before FUEL_FuelTempNeedle.
			/// </summary>
			public byte IRS_DisplaySelector;
			public byte IRS_SysDisplay_R;
			public byte IRS_annunGPS;
			/// <summary>
			/// ByValArray embeds the elements inline rather than a pointer, so these two bytes
			/// occupy offsets 3 and 4. When marshalled in, the array is created with exactly
			/// SizeConst elements, valid indices 0 and 1. In new ELDADEX_Datastruct() every array
			/// field, this one included, starts as null until it is assigned.
			/// </summary>
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
			public byte[] IRS_annunALIGN;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
			public byte[] IRS_annunON_DC;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
			public byte[] IRS_annunFAULT;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
			public byte[] IRS_annunDC_FAIL;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
			public byte[] IRS_ModeSelector;
			public byte WARN_annunPSEU;
			public byte COMM_ServiceInterphoneSw;
			public byte LTS_DomeWhiteSw;
			/// <summary>
			/// The struct is a value type, but its array fields are references. Copying the struct
			/// copies the references, so two copies share the same arrays, and writing an element
			/// through one copy is visible through the other. Only scalar fields such as
			/// LTS_DomeWhiteSw are independent per copy.
			/// </summary>
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
			public byte[] ENG_EECSwitch;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
			public byte[] ENG_annunREVERSER;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
			public byte[] ENG_annunENGINE_CONTROL;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
			public byte[] ENG_annunALTN;
			public byte OXY_Needle;
			public byte OXY_SwNormal;
			public byte OXY_annunPASS_OXY_ON;
			public byte GEAR_annunOvhdLEFT;
			public byte GEAR_annunOvhdNOSE;
			public byte GEAR_annunOvhdRIGHT;
			public byte FLTREC_SwNormal;
			public byte FLTREC_annunOFF;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
			public byte[] FCTL_FltControl_Sw;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
			public byte[] FCTL_Spoiler_Sw;
			public byte FCTL_YawDamper_Sw;
			public byte FCTL_AltnFlaps_Sw_ARM;
			public byte FCTL_AltnFlaps_Control_Sw;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
			public byte[] FCTL_annunFC_LOW_PRESSURE;
			public byte FCTL_annunYAW_DAMPER;
			public byte FCTL_annunLOW_QUANTITY;
			public byte FCTL_annunLOW_PRESSURE;
			public byte FCTL_annunLOW_STBY_RUD_ON;
			public byte FCTL_annunFEEL_DIFF_PRESS;
			public byte FCTL_annunSPEED_TRIM_FAIL;
			public byte FCTL_annunMACH_TRIM_FAIL;
			public byte FCTL_annunAUTO_SLAT_FAIL;
			public byte NAVDIS_VHFNavSelector;
			public byte NAVDIS_IRSSelector;
			public byte NAVDIS_FMCSelector;
			public byte NAVDIS_SourceSelector;
			public byte NAVDIS_ControlPaneSelector;
			/// <summary>
			/// This is the first worked padding case. Fields so far fill offsets 0–53, so the next
			/// free offset is 54. Pack = 4 moves this float to 56, leaving two unused bytes at 54
			/// and 55. The float then occupies 56–59, and FUEL_CrossFeedSw follows at 60.
			/// </summary>
			public float FUEL_FuelTempNeedle;
			public byte FUEL_CrossFeedSw;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
			public byte[] FUEL_PumpFwdSw;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
			public byte[] FUEL_PumpAftSw;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
			public byte[] FUEL_PumpCtrSw;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
			public byte[] FUEL_AuxFwd;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
			public byte[] FUEL_AuxAft;
			public byte FUEL_FWDBleed;
			public byte FUEL_AFTBleed;
			public byte FUEL_GNDXfr;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
			public byte[] FUEL_annunENG_VALVE_CLOSED;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
			public byte[] FUEL_annunSPAR_VALVE_CLOSED;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
			public byte[] FUEL_annunFILTER_BYPASS;
			public byte FUEL_annunXFEED_VALVE_OPEN;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
			public byte[] FUEL_annunLOWPRESS_Fwd;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
			public byte[] FUEL_annunLOWPRESS_Aft;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
			public byte[] FUEL_annunLOWPRESS_Ctr;
			public byte ELEC_annunBAT_DISCHARGE;
			public byte ELEC_annunTR_UNIT;
			public byte ELEC_annunELEC;
			public byte ELEC_DCMeterSelector;
			public byte ELEC_ACMeterSelector;
			public byte ELEC_BatSelector;
			public byte ELEC_CabUtilSw;
			public byte ELEC_IFEPassSeatSw;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
			public byte[] ELEC_annunDRIVE;
			public byte ELEC_annunSTANDBY_POWER_OFF;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
			public byte[] ELEC_IDGDisconnectSw;
			public byte ELEC_StandbyPowerSelector;
			public byte ELEC_annunGRD_POWER_AVAILABLE;
			public byte ELEC_GrdPwrSw;
			public byte ELEC_BusTransSw_AUTO;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
			public byte[] ELEC_GenSw;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
			public byte[] ELEC_APUGenSw;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
			public byte[] ELEC_annunTRANSFER_BUS_OFF;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
			public byte[] ELEC_annunSOURCE_OFF;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
			public byte[] ELEC_annunGEN_BUS_OFF;
			public byte ELEC_annunAPU_GEN_OFF_BUS;
			/// <summary>
			/// This is the second worked padding case. Counting on from 60, the fuel and electrical
			/// bytes end with ELEC_annunAPU_GEN_OFF_BUS at 114, so the next free offset is 115. The
			/// float is moved to 116, leaving one padding byte, and occupies 116–119. Adding or
			/// removing a single byte above this point would change that padding.
			/// </summary>
			public float APU_EGTNeedle;
			public byte APU_annunMAINT;
			public byte APU_annunLOW_OIL_PRESSURE;
			public byte APU_annunFAULT;
			public byte APU_annunOVERSPEED;
			public byte OH_WiperLSelector;
			public byte OH_WiperRSelector;
			public byte LTS_CircuitBreakerKnob;
			public byte LTS_OvereadPanelKnob;
			public byte AIR_EquipCoolingSupplyNORM;
			public byte AIR_EquipCoolingExhaustNORM;
			public byte AIR_annunEquipCoolingSupplyOFF;
			public byte AIR_annunEquipCoolingExhaustOFF;
			public byte LTS_annunEmerNOT_ARMED;
			public byte LTS_EmerExitSelector;
			public byte COMM_NoSmokingSelector;
			public byte COMM_FastenBeltsSelector;
			public byte COMM_annunCALL;
			public byte COMM_annunPA_IN_USE;
			/// <summary>
			/// These three arrays hold four elements each, indices 0–3, occupying twelve
			/// consecutive bytes. The count matches the four EVT_OH_ICE_WINDOW_HEAT_n entries in
			/// the constructor. Which index goes with which event is not stated here.
			/// </summary>
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
			public byte[] ICE_annunOVERHEAT;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
			public byte[] ICE_annunON;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
			public byte[] ICE_WindowHeatSw;
			public byte ICE_annunCAPT_PITOT;
			public byte ICE_annunL_ELEV_PITOT;
			public byte ICE_annunL_ALPHA_VANE;
			public byte ICE_annunL_TEMP_PROBE;
			public byte ICE_annunFO_PITOT;
			public byte ICE_annunR_ELEV_PITOT;
			public byte ICE_annunR_ALPHA_VANE;
			public byte ICE_annunAUX_PITOT;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
			public byte[] ICE_ProbeHeatSw;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
			public byte[] ICE_annunVALVE_OPEN;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
			public byte[] ICE_annunCOWL_ANTI_ICE;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
			public byte[] ICE_annunCOWL_VALVE_OPEN;
			public byte ICE_WingAntiIceSw;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
			public byte[] ICE_EngAntiIceSw;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
			public byte[] HYD_annunLOW_PRESS_eng;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
			public byte[] HYD_annunLOW_PRESS_elec;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
			public byte[] HYD_annunOVERHEAT_elec;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
			public byte[] HYD_PumpSw_eng;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
			public byte[] HYD_PumpSw_elec;
			public byte AIR_TempSourceSelector;
			public byte AIR_TrimAirSwitch;
			/// <summary>
			/// This array has three elements, unlike the two-element arrays around it, so it takes
			/// three bytes. A SizeConst change here shifts every later field.
			/// </summary>
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
			public byte[] AIR_annunZoneTemp;
			public byte AIR_annunDualBleed;
			public byte AIR_annunRamDoorL;
			public byte AIR_annunRamDoorR;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
			public byte[] AIR_RecircFanSwitch;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
			public byte[] AIR_PackSwitch;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
			public byte[] AIR_BleedAirSwitch;
			public byte AIR_APUBleedAirSwitch;
			public byte AIR_IsolationValveSwitch;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
			public byte[] AIR_annunPackTripOff;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
			public byte[] AIR_annunWingBodyOverheat;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
			public byte[] AIR_annunBleedTripOff;
			/// <summary>
			/// The four UInt32 fields need four-byte alignment. Any padding falls before the first
			/// of them, and after that they occupy 16 bytes with no gaps between them. Each holds 0
			/// to 4294967295 with no sign.
			/// </summary>
			public UInt32 AIR_FltAltWindow;
			public UInt32 AIR_LandAltWindow;
			public UInt32 AIR_OutflowValveSwitch;
			public UInt32 AIR_PressurizationModeSelector;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
			public byte[] LTS_LandingLtRetractableSw;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
			public byte[] LTS_LandingLtFixedSw;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
			public byte[] LTS_RunwayTurnoffSw;
			public byte LTS_TaxiSw;
			public byte APU_Selector;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
			public byte[] ENG_StartSelector;
			public byte ENG_IgnitionSelector;
			public byte LTS_LogoSw;
			public byte LTS_PositionSw;
			public byte LTS_AntiCollisionSw;
			public byte LTS_WingSw;
			public byte LTS_WheelWellSw;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
			public byte[] WARN_annunFIRE_WARN;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
			public byte[] WARN_annunMASTER_CAUTION;
			public byte WARN_annunFLT_CONT;
			public byte WARN_annunIRS;
			public byte WARN_annunFUEL;
			public byte WARN_annunELEC;
			public byte WARN_annunAPU;
			public byte WARN_annunOVHT_DET;
			public byte WARN_annunANTI_ICE;
			public byte WARN_annunHYD;
			public byte WARN_annunDOORS;
			public byte WARN_annunENG;
			public byte WARN_annunOVERHEAD;
			public byte WARN_annunAIR_COND;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
			public byte[] EFIS_MinsSelBARO;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
			public byte[] EFIS_BaroSelHPA;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
			public byte[] EFIS_VORADFSel1;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
			public byte[] EFIS_VORADFSel2;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
			public byte[] EFIS_ModeSel;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
			public byte[] EFIS_RangeSel;
			/// <summary>
			/// This array of two UInt16 takes four bytes and needs only two-byte alignment. Each
			/// element ranges from 0 to 65535, and the marshaller reads exactly two of them.
			/// </summary>
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
			public UInt16[] MCP_Course;
			public float MCP_IASMach;
			public byte MCP_IASBlank;
			public byte MCP_IASOverspeedFlash;
			public byte MCP_IASUnderspeedFlash;
			/// <summary>
			/// Heading and altitude are unsigned 16-bit, 0–65535, while MCP_VertSpeed below is
			/// signed Int16, −32768 to 32767, so only it can hold negative values. Converting a
			/// larger number into these types throws in a checked context and wraps silently
			/// otherwise.
			/// </summary>
			public UInt16 MCP_Heading;
			public UInt16 MCP_Altitude;
			public Int16 MCP_VertSpeed;
			public byte MCP_VertSpeedBlank;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
			public byte[] MCP_FDSw;
			public byte MCP_ATArmSw;
			public byte MCP_BankLimitSel;
			public byte MCP_DisengageBar;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
			public byte[] MCP_annunFD;
			public byte MCP_annunATArm;
			public byte MCP_annunN1;
			public byte MCP_annunSPEED;
			public byte MCP_annunVNAV;
			public byte MCP_annunLVL_CHG;
			public byte MCP_annunHDG_SEL;
			public byte MCP_annunLNAV;
			public byte MCP_annunVOR_LOC;
			public byte MCP_annunAPP;
			public byte MCP_annunALT_HOLD;
			public byte MCP_annunVS;
			public byte MCP_annunCMD_A;
			public byte MCP_annunCWS_A;
			public byte MCP_annunCMD_B;
			public byte MCP_annunCWS_B;
			public byte MAIN_NoseWheelSteeringSwNORM;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
			public byte[] MAIN_annunBELOW_GS;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
			public byte[] MAIN_MainPanelDUSel;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
			public byte[] MAIN_LowerDUSel;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
			public byte[] MAIN_annunAP;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
			public byte[] MAIN_annunAT;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
			public byte[] MAIN_annunFMC;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
			public byte[] MAIN_DisengageTestSelector;
			public byte MAIN_annunSPEEDBRAKE_ARMED;
			public byte MAIN_annunSPEEDBRAKE_DO_NOT_ARM;
			public byte MAIN_annunSPEEDBRAKE_EXTENDED;
			public byte MAIN_annunSTAB_OUT_OF_TRIM;
			public byte MAIN_LightsSelector;
			public byte MAIN_RMISelector1_VOR;
			public byte MAIN_RMISelector2_VOR;
			public byte MAIN_N1SetSelector;
			public byte MAIN_SpdRefSelector;
			public byte MAIN_FuelFlowSelector;
			public byte MAIN_AutobrakeSelector;
			public byte MAIN_annunANTI_SKID_INOP;
			public byte MAIN_annunAUTO_BRAKE_DISARM;
			public byte MAIN_annunLE_FLAPS_TRANSIT;
			public byte MAIN_annunLE_FLAPS_EXT;
			/// <summary>
			/// This array of two floats takes eight bytes aligned to four. Because it follows a run
			/// of single bytes, up to three padding bytes can appear before it.
			/// </summary>
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
			public float[] MAIN_TEFlapsNeedle;
			/// <summary>
			/// MAIN_annunGEAR_transit and MAIN_annunGEAR_locked each take three bytes, indices 0–2.
			/// MAIN_GearLever follows at the very next byte, since byte fields need no alignment.
			/// </summary>
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
			public byte[] MAIN_annunGEAR_transit;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
			public byte[] MAIN_annunGEAR_locked;
			public byte MAIN_GearLever;
			public float MAIN_BrakePressNeedle;
			public byte HGS_annun_AIII;
			public byte HGS_annun_NO_AIII;
			public byte HGS_annun_FLARE;
			public byte HGS_annun_RO;
			public byte HGS_annun_RO_CTN;
			public byte HGS_annun_RO_ARM;
			public byte HGS_annun_TO;
			public byte HGS_annun_TO_CTN;
			public byte HGS_annun_APCH;
			public byte HGS_annun_TO_WARN;
			public byte HGS_annun_Bar;
			public byte HGS_annun_FAIL;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
			public byte[] LTS_MainPanelKnob;
			public byte LTS_BackgroundKnob;
			public byte LTS_AFDSFloodKnob;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
			public byte[] LTS_OutbdDUBrtKnob;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
			public byte[] LTS_InbdDUBrtKnob;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
			public byte[] LTS_InbdDUMapBrtKnob;
			public byte LTS_UpperDUBrtKnob;
			public byte LTS_LowerDUBrtKnob;
			public byte LTS_LowerDUMapBrtKnob;
			public byte GPWS_annunINOP;
			public byte GPWS_FlapInhibitSw_NORM;
			public byte GPWS_GearInhibitSw_NORM;
			public byte GPWS_TerrInhibitSw_NORM;
			/// <summary>
			/// These six two-element byte arrays take twelve contiguous bytes. Each has two slots,
			/// the same count as the L and R CDU groups in the constructor. Which slot corresponds
			/// to which side is not stated here.
			/// </summary>
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
			public byte[] CDU_annunEXEC;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
			public byte[] CDU_annunCALL;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
			public byte[] CDU_annunFAIL;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
			public byte[] CDU_annunMSG;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
			public byte[] CDU_annunOFST;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
			public byte[] CDU_BrtKnob;
			public byte TRIM_StabTrimMainElecSw_NORMAL;
			public byte TRIM_StabTrimAutoPilotSw_NORMAL;
			public byte PED_annunParkingBrake;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
			public byte[] FIRE_OvhtDetSw;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
			public byte[] FIRE_annunENG_OVERHEAT;
			public byte FIRE_DetTestSw;
			/// <summary>
			/// FIRE_HandlePos, FIRE_HandleIlluminated and FIRE_annunExtinguisherTest each have
			/// three elements, the same count as the three fire-handle TOP events in the
			/// constructor. An index-to-handle mapping is not given in this code.
			/// </summary>
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
			public byte[] FIRE_HandlePos;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
			public byte[] FIRE_HandleIlluminated;
			public byte FIRE_annunWHEEL_WELL;
			public byte FIRE_annunFAULT;
			public byte FIRE_annunAPU_DET_INOP;
			public byte FIRE_annunAPU_BOTTLE_DISCHARGE;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
			public byte[] FIRE_annunBOTTLE_DISCHARGE;
			public byte FIRE_ExtinguisherTestSw;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
			public byte[] FIRE_annunExtinguisherTest;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
			public byte[] CARGO_annunExtTest;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
			public byte[] CARGO_DetSelect;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
			public byte[] CARGO_ArmedSw;
			public byte CARGO_annunFWD;
			public byte CARGO_annunAFT;
			public byte CARGO_annunDETECTOR_FAULT;
			public byte CARGO_annunDISCH;
			public byte HGS_annunRWY;
			public byte HGS_annunGS;
			public byte HGS_annunFAULT;
			public byte HGS_annunCLR;
			public byte XPDR_XpndrSelector_2;
			public byte XPDR_AltSourceSel_2;
			public byte XPDR_ModeSel;
			public byte XPDR_annunFAIL;
			public byte LTS_PedFloodKnob;
			public byte LTS_PedPanelKnob;
			public byte TRIM_StabTrimSw_NORMAL;
			public byte PED_annunLOCK_FAIL;
			public byte PED_annunAUTO_UNLK;
			public byte PED_FltDkDoorSel;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
			public byte[] ENG_StartValve;
			/// <summary>
			/// AIR_DuctPress is a two-float array of eight bytes. AIR_DuctPressNeedle further down
			/// has the same shape and is a separate field at a different offset.
			/// </summary>
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
			public float[] AIR_DuctPress;
			public byte COMM_Attend_PressCount;
			public byte COMM_GrdCall_PressCount;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
			public byte[] COMM_SelectedMic;
			/// <summary>
			/// Three consecutive floats take twelve bytes with no gaps between them. Alignment to
			/// four may add padding before the first one, depending on the bytes above.
			/// </summary>
			public float FUEL_QtyCenter;
			public float FUEL_QtyLeft;
			public float FUEL_QtyRight;
			public byte IRS_aligned;
			public byte AircraftModel;
			public byte WeightInKg;
			public byte GPWS_V1CallEnabled;
			public byte GroundConnAvailable;
			/// <summary>
			/// The FMC speed and flap fields here are single bytes, so each holds 0–255. The
			/// altitude fields that follow are 16-bit and need even offsets.
			/// </summary>
			public byte FMC_TakeoffFlaps;
			public byte FMC_V1;
			public byte FMC_VR;
			public byte FMC_V2;
			public byte FMC_LandingFlaps;
			public byte FMC_LandingVREF;
			/// <summary>
			/// FMC_CruiseAlt, FMC_TransitionAlt and FMC_TransitionLevel are unsigned, 0–65535.
			/// FMC_LandingAltitude is signed, −32768 to 32767, so it alone can hold a value below
			/// zero.
			/// </summary>
			public UInt16 FMC_CruiseAlt;
			public Int16 FMC_LandingAltitude;
			public UInt16 FMC_TransitionAlt;
			public UInt16 FMC_TransitionLevel;
			public byte FMC_PerfInputComplete;
			public float FMC_DistanceToTOD;
			public float FMC_DistanceToDest;
			/// <summary>
			/// This is nine raw bytes, not a string, so the marshaller copies all nine whatever
			/// they contain, zeros included. Turning it into text is left to the reader, who has to
			/// choose an encoding and decide where the text ends. ELEC_MeterDisplayTop and
			/// ELEC_MeterDisplayBottom (13 bytes), IRS_DisplayLeft (7), IRS_DisplayRight (8) and
			/// AIR_DisplayFltAlt and AIR_DisplayLandAlt (6) are raw bytes in the same way.
			/// </summary>
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 9)]
			public byte[] FMC_flightNumber;
			/// <summary>
			/// Three UInt32 values take twelve bytes aligned to four. The two two-byte amber arrays
			/// that follow need no alignment.
			/// </summary>
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
			public UInt32[] COMM_ReceiverSwitches;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
			public byte[] MAIN_annunAP_Amber;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
			public byte[] MAIN_annunAT_Amber;
			/// <summary>
			/// This is signed 32-bit, unlike the unsigned UInt32 window and frequency fields. It
			/// takes four bytes aligned to four, so padding may appear after the amber arrays.
			/// </summary>
			public Int32 ICE_WindowHeatTestSw;
			public byte DOOR_annunFWD_ENTRY;
			public byte DOOR_annunFWD_SERVICE;
			public byte DOOR_annunAIRSTAIR;
			public byte DOOR_annunLEFT_FWD_OVERWING;
			public byte DOOR_annunRIGHT_FWD_OVERWING;
			public byte DOOR_annunFWD_CARGO;
			public byte DOOR_annunEQUIP;
			public byte DOOR_annunLEFT_AFT_OVERWING;
			public byte DOOR_annunRIGHT_AFT_OVERWING;
			public byte DOOR_annunAFT_CARGO;
			public byte DOOR_annunAFT_ENTRY;
			public byte DOOR_annunAFT_SERVICE;
			public byte AIR_annunAUTO_FAIL;
			public byte AIR_annunOFFSCHED_DESCENT;
			public byte AIR_annunALTN;
			public byte AIR_annunMANUAL;
			/// <summary>
			/// Five floats and the following two-float array make 28 contiguous bytes with no
			/// padding between them, because each is four bytes wide and starts four-aligned once
			/// the first one is.
			/// </summary>
			public float AIR_CabinAltNeedle;
			public float AIR_CabinDPNeedle;
			public float AIR_CabinVSNeedle;
			public float AIR_CabinValveNeedle;
			public float AIR_TemperatureNeedle;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
			public float[] AIR_DuctPressNeedle;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 13)]
			public byte[] ELEC_MeterDisplayTop;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 13)]
			public byte[] ELEC_MeterDisplayBottom;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 7)]
			public byte[] IRS_DisplayLeft;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
			public byte[] IRS_DisplayRight;
			public byte IRS_DisplayShowsDots;
			/// <summary>
			/// This UInt32 needs a four-byte-aligned offset, so up to three padding bytes may fall
			/// between IRS_DisplayShowsDots and it. The three AFS bytes after it need no alignment.
			/// </summary>
			public UInt32 ADF_StandbyFrequency;
			public byte AFS_AutothrottleServosConnected;
			public byte AFS_ControlsPitch;
			public byte AFS_ControlsRoll;
			/// <summary>
			/// ELEC_BusPowered holds sixteen bytes, indices 0–15, inline. The marshaller allocates
			/// exactly sixteen elements when reading, so indexing past 15 throws
			/// IndexOutOfRangeException.
			/// </summary>
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
			public byte[] ELEC_BusPowered;
			public byte MCP_indication_powered;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
			public byte[] AIR_DisplayFltAlt;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
			public byte[] AIR_DisplayLandAlt;
			public byte MAIN_annunCABIN_ALTITUDE;
			public byte MAIN_annunTAKEOFF_CONFIG;
			public byte CVR_annunTEST;
			/// <summary>
			/// These eleven trailing bytes count toward Marshal.SizeOf for the struct. Resizing or
			/// removing them changes that size, but no field offset, since nothing follows. With
			/// Pack = 4, the total size is rounded up to a multiple of four.
			/// </summary>
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 11)]
			public byte[] reserved;

		}
	}
}
