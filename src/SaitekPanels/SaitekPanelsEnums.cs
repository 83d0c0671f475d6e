/*
 * Numbers the radio, multi panel and switch panel events and readout variables as plain enums. No
 * member has an explicit value, so declaration order fixes every number, and inserting a member
 * shifts all later ones.
 */
namespace TormeLia.SaitekPanels
{
    /// <summary>
    /// NO_EVENT sits at 0, so a zeroed or default SAITEK_EVENTS value means no event.
    /// </summary>
    public enum SAITEK_EVENTS
    {
        NO_EVENT,

        // Radio 1 Connections
        RP_COM1_SET,
        /// <summary>
        /// With RP_COM1_SET at 1, the COM1 steps take 2 to 5, and the COM2 group repeats the same
        /// order at 6 to 10.
        /// </summary>
        RP_COM1_KHZ_UP,
        RP_COM1_KHZ_DOWN,
        RP_COM1_MHZ_UP,
        RP_COM1_MHZ_DOWN,

        // Radio 2 Connections
        RP_COM2_SET,
        RP_COM2_KHZ_UP,
        RP_COM2_KHZ_DOWN,
        RP_COM2_MHZ_UP,
        RP_COM2_MHZ_DOWN,

        // Radio 3 Connections
        RP_NAV1_SET,
        RP_NAV2_SET,

        // Radio 4 Connections
        RP_ADF1_MHZ_UP,
        RP_ADF1_MHZ_DOWN,
        RP_ADF1_KHZ_UP,
        RP_ADF1_KHZ_DOWN,
        RP_ADF2_MHZ_UP,
        RP_ADF2_MHZ_DOWN,
        RP_ADF2_KHZ_UP,
        RP_ADF2_KHZ_DOWN,

        // Radio 5 Connections
        RP_XPDR_1_UP,
        /// <summary>
        /// Transponder steps list the 1, 10, 100 and 1000 places going up, then the same places
        /// going down, so RP_XPDR_1_UP is 21 and RP_XPDR_1_DOWN is 25.
        /// </summary>
        RP_XPDR_10_UP,
        RP_XPDR_100_UP,
        RP_XPDR_1000_UP,
        RP_XPDR_1_DOWN,
        RP_XPDR_10_DOWN,
        RP_XPDR_100_DOWN,
        RP_XPDR_1000_DOWN,

        // Radio 6 Connections
        RP_FLIP_COM1,
        RP_FLIP_COM2,
        RP_TOGGLE_COM1_8333,
        RP_TOGGLE_COM2_8333,
        RP_FLIP_NAV1,
        RP_FLIP_NAV2,
        RP_FLIP_DME,

        // New Events.
        RP_KOHL_UP,
        RP_KOHL_DOWN,

        // Multi Panel events
        MP_AP_TOGGLE,
        /// <summary>
        /// The MP_AP members span 38 to 48. VS alone has separate on and off members beside its
        /// toggle, like the MP_AT group at 49 to 51.
        /// </summary>
        MP_AP_ALT_TOGGLE,
        MP_AP_HDG_TOGGLE,
        MP_AP_IAS_TOGGLE,
        MP_AP_VS_TOGGLE,
        MP_AP_WINGLEVEL_TOGGLE,
        MP_AP_VS_ON,
        MP_AP_VS_OFF,
        MP_AP_APR_TOGGLE,
        MP_AP_NAV_TOGGLE,
        MP_AP_REV_TOGGLE,

        MP_AT_ON,
        MP_AT_OFF,
        MP_AT_TOGGLE,

        MP_FLAPS_UP,
        MP_FLAPS_DOWN,
        MP_TRIM_UP,
        MP_TRIM_DOWN,

        /// <summary>
        /// Each selector lists SET, UP and DOWN, three values per selector: MP_ALTSEL_SET is 56,
        /// MP_VSSEL_SET is 59 and MP_CRSSEL_SET is 68.
        /// </summary>
        MP_ALTSEL_SET,
        MP_ALTSEL_UP,
        MP_ALTSEL_DOWN,

        MP_VSSEL_SET,
        MP_VSSEL_UP,
        MP_VSSEL_DOWN,

        MP_IASSEL_SET,
        MP_IASSEL_UP,
        MP_IASSEL_DOWN,

        MP_HDGSEL_SET,
        MP_HDGSEL_UP,
        MP_HDGSEL_DOWN,

        MP_CRSSEL_SET,
        MP_CRSSEL_UP,
        MP_CRSSEL_DOWN,

        // Switch Panel
        SP_MAG_SELECT,

        /// <summary>
        /// Each numbered magneto set holds five members in the same order, so set n starts at 72 +
        /// 5 × (n − 1); SP_MAG_OFF_3 is 82.
        /// </summary>
        SP_MAG_OFF_1,
        SP_MAG_L_1,
        SP_MAG_R_1,
        SP_MAG_ALL_1,
        SP_STARTERS_ON_1,

        SP_MAG_OFF_2,
        SP_MAG_L_2,
        SP_MAG_R_2,
        SP_MAG_ALL_2,
        SP_STARTERS_ON_2,

        SP_MAG_OFF_3,
        SP_MAG_L_3,
        SP_MAG_R_3,
        SP_MAG_ALL_3,
        SP_STARTERS_ON_3,

        SP_MAG_OFF_4,
        SP_MAG_L_4,
        SP_MAG_R_4,
        SP_MAG_ALL_4,
        SP_STARTERS_ON_4,

        SP_MASTER_BATTERY_ON,
        SP_MASTER_ALTERNATOR_1_ON,
        SP_MASTER_ALTERNATOR_2_ON,
        SP_MASTER_ALTERNATOR_3_ON,
        SP_MASTER_ALTERNATOR_4_ON,
        SP_MASTER_AVIONICS_ON,

        /// <summary>
        /// The master OFF members follow the six ON members directly, each six values later:
        /// SP_MASTER_BATTERY_ON is 92 and SP_MASTER_BATTERY_OFF is 98.
        /// </summary>
        SP_MASTER_BATTERY_OFF,
        SP_MASTER_ALTERNATOR_1_OFF,
        SP_MASTER_ALTERNATOR_2_OFF,
        SP_MASTER_ALTERNATOR_3_OFF,
        SP_MASTER_ALTERNATOR_4_OFF,
        SP_MASTER_AVIONICS_OFF,

        SP_FUEL_PUMP_1_ON,
        SP_FUEL_PUMP_2_ON,
        SP_FUEL_PUMP_3_ON,
        SP_FUEL_PUMP_4_ON,

        SP_DEICE_ON,
        SP_DEICE_PROPELLER_ON,
        SP_DEICE_ENGINE_1_ON,
        SP_DEICE_ENGINE_2_ON,
        SP_DEICE_ENGINE_3_ON,
        SP_DEICE_ENGINE_4_ON,
        SP_PITOT_HEAT_ON,


        SP_COWLING_SET_1_OPEN,
        SP_COWLING_SET_2_OPEN,
        SP_COWLING_SET_3_OPEN,
        SP_COWLING_SET_4_OPEN,

        SP_PANEL_LIGHTS_ON,
        SP_BEACON_ON,
        SP_NAVLIGHTS_ON,
        SP_STROBE_ON,
        SP_TAXILIGHTS_ON,
        SP_LANDINGLIGHTS_ON,

        /// <summary>
        /// These OFF members repeat the pump, de-ice, cowl and light ON order, each 21 values after
        /// its partner: SP_FUEL_PUMP_1_ON is 104 and SP_FUEL_PUMP_1_OFF is 125.
        /// </summary>
        SP_FUEL_PUMP_1_OFF,
        SP_FUEL_PUMP_2_OFF,
        SP_FUEL_PUMP_3_OFF,
        SP_FUEL_PUMP_4_OFF,

        SP_DEICE_OFF,
        SP_DEICE_PROPELLER_OFF,
        SP_DEICE_ENGINE_1_OFF,
        SP_DEICE_ENGINE_2_OFF,
        SP_DEICE_ENGINE_3_OFF,
        SP_DEICE_ENGINE_4_OFF,
        SP_PITOT_HEAT_OFF,

        SP_COWLING_SET_1_CLOSE,
        SP_COWLING_SET_2_CLOSE,
        SP_COWLING_SET_3_CLOSE,
        SP_COWLING_SET_4_CLOSE,

        SP_PANEL_LIGHTS_OFF,
        SP_BEACON_OFF,
        SP_NAVLIGHTS_OFF,
        SP_STROBE_OFF,
        SP_TAXILIGHTS_OFF,
        SP_LANDINGLIGHTS_OFF,

        SP_GEAR_UP,
        SP_GEAR_DOWN,

        /// <summary>
        /// Members without ON or OFF restart the same switch order at 148 and end with
        /// SP_LANDINGLIGHTS at 174; gear has no such member.
        /// </summary>
        SP_MASTER_BATTERY,
        SP_MASTER_ALTERNATOR_1,
        SP_MASTER_ALTERNATOR_2,
        SP_MASTER_ALTERNATOR_3,
        SP_MASTER_ALTERNATOR_4,
        SP_MASTER_AVIONICS,
        SP_FUEL_PUMP_1,
        SP_FUEL_PUMP_2,
        SP_FUEL_PUMP_3,
        SP_FUEL_PUMP_4,
        SP_DEICE,
        SP_DEICE_PROPELLER,
        SP_DEICE_ENGINE_1,
        SP_DEICE_ENGINE_2,
        SP_DEICE_ENGINE_3,
        SP_DEICE_ENGINE_4,
        SP_PITOT_HEAT,
        SP_COWLING_SET_1,
        SP_COWLING_SET_2,
        SP_COWLING_SET_3,
        SP_COWLING_SET_4,
        SP_PANEL_LIGHTS,
        SP_BEACON,
        SP_NAVLIGHTS,
        SP_STROBE,
        SP_TAXILIGHTS,
        SP_LANDINGLIGHTS,

        /// <summary>
        /// TRIMWHEEL_UP and TRIMWHEEL_DOWN take 175 and 176, so the add-on block below occupies 177
        /// to 196.
        /// </summary>
        TRIMWHEEL_UP,
        TRIMWHEEL_DOWN,

        /// <summary>
        /// Add-on events that saved configurations may still hold as overrides; Definitions drops
        /// them on load. Placed last, and in this order, for the ranges that check relies on.
        /// </summary>
        ELDADEX_A320_CAPTAIN_MIP_COMMA_ENCODER_CW,
        ELDADEX_A320_CAPTAIN_MIP_COMMA_ENCODER_CCW,
        ELDADEX_A320_FO_MIP_COMMA_ENCODER_CW,
        ELDADEX_A320_FO_MIP_COMMA_ENCODER_CCW,
        ELDADEX_A320_CAPTAIN_MIP_ATHR_ENGAGED,
        ELDADEX_A320_FO_MIP_ATHR_ENGAGED,
        ELDADEX_737_UPPER_INST_IRS_LIGHT_TARGET_ALIGN,
        ELDADEX_737_UPPER_INST_IRS_LIGHT_ON_DC,
        ELDADEX_737_UPPER_INST_IRS_LIGHT_ADR,
        ELDADEX_737_UPPER_INST_IRS_LIGHT_IR,
        ELDADEX_747_PANEL_FO_MIP_TERR_ON_ND_FO,
        ELDADEX_MIP_CDU_R_SELECTED,
        ELDADEX_MIP_CDU_L_SELECTED,
        ELDADEX_777_LOWER_MAIN_PANEL_SWITCH_LEFT_VOID_4_DSPLMD,
        ELDADEX_777_UPPER_MAIN_PANEL_SWITCH_LEFT_VOID_DSPLYMD,
        ELDADEX_777_LOWER_MAIN_PANEL_SWITCH_R_VOID4_DSPLYMD,
        ELDADEX_777_UPPER_MAIN_PANEL_SWITCH_R_VOID_DSPLYMD,
        ELDADEX_747_ALT_FO_MIP_VOID_1_STWDSIGN_2,
        ELDADEX_747_ALT_FO_MIP_VOID_1_STWDSIGN_1,
        ELDADEX_737_UPPER_INST_IRS_LIGHT_OFF_DC,
    }

    /// <summary>
    /// Values restart at 0 here, so RP_COM1_ACTIVE is 1, the same number as RP_COM1_SET in
    /// SAITEK_EVENTS.
    /// </summary>
    public enum SAITEK_VARIABLES
    {
        NO_EVENT,
        RP_COM1_ACTIVE,
        RP_COM1_STANDBY,
        RP_COM2_ACTIVE,
        RP_COM2_STANDBY,
        RP_NAV1_ACTIVE,
        RP_NAV1_STANDBY,
        RP_NAV2_ACTIVE,
        RP_NAV2_STANDBY,
        RP_ADF_ACTIVE,
        RP_ADF_STANDBY,
        RP_DME_1_DIST,
        RP_DME_1_SPEED,
        RP_DME_2_DIST,
        RP_DME_2_SPEED,
        /// <summary>
        /// Radio readouts run from 1 to 17, with RP_XPDR_CODE at 15 and the two barometer forms at
        /// 16 and 17.
        /// </summary>
        RP_XPDR_CODE,
        RP_BARO_INHG,
        RP_BARO_MB,

        /// <summary>
        /// Selector readouts take 18 to 22, then one state per autopilot mode runs from 23 to 30,
        /// and the three gear members close the enum at 31 to 33.
        /// </summary>
        MP_ALT_SEL,
        MP_VS_SEL,
        MP_IAS_SEL,
        MP_HDG_SEL,
        MP_CRS_SEL,
        MP_AP_MASTER_STATE,
        MP_AP_HDG_STATE,
        MP_AP_NAV_STATE,
        MP_AP_IAS_STATE,
        MP_AP_ALT_STATE,
        MP_AP_VS_STATE,
        MP_AP_APR_STATE,
        MP_AP_REV_STATE,

        SP_GEAR_CENTER_PRECENT,
        SP_GEAR_LEFT_PRECENT,
        SP_GEAR_RIGHT_PRECENT,
    }
}
