/*
 * Defines a flat, fixed binary record, nested in Eldadex747EventList, whose fields are named for
 * switches, annunciators, selectors, display controls, autoflight values, fuel quantities and
 * flight-management values. The interop marshaler uses it to copy a block of unmanaged bytes into
 * named managed fields. Fields are laid out in declaration order with no gaps, so each field's
 * byte offset is the total size of every field declared above it. Each array is marshaled inline
 * as a fixed-length run whose element count comes from SizeConst, so several related controls can
 * share one field. The struct holds data only and has no members that read, write or check it.
 */
using System.Runtime.InteropServices;

namespace TormeLia.ELDADEX
{
    public partial class Eldadex747EventList
    {
        /// <summary>
        /// Sequential keeps the declaration order in the unmanaged layout. Pack = 1 removes all
        /// alignment padding, so a short or float can land at an odd offset and Marshal.SizeOf is
        /// the plain sum of the field sizes. Because most fields are byte[] references, the struct
        /// is not blittable. It has to pass through Marshal.PtrToStructure or StructureToPtr rather
        /// than a raw memory copy. After PtrToStructure, each array holds exactly SizeConst
        /// elements. In default(ELDADEX_Datastruct), every array field is null.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct ELDADEX_Datastruct
        {        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=4)]
        public byte[] ELEC_GenFieldReset;

        /// <summary>
        /// ELEC_GenFieldReset takes bytes 0 to 3, so this two-entry field sits at offsets 4 and 5.
        /// Reordering, inserting or resizing any field above a given field moves that field's
        /// offset.
        /// </summary>
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=2)]
        public byte[] ELEC_APUFieldReset;

        /// <summary>
        /// This single byte sits at offset 6. The array that follows starts at 7, which shows that
        /// Pack = 1 inserts no padding before an array, even at an odd offset.
        /// </summary>
        public byte ELEC_SplitSystemBreaker;

        /// <summary>
        /// Four entries at offsets 7 through 10. Offset 11 then starts the two-entry APU
        /// counterpart.
        /// </summary>
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=4)]
        public byte[] ELEC_annunGen_FIELD_OFF;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=2)]
        public byte[] ELEC_annunAPU_FIELD_OFF;

        /// <summary>
        /// With the groups above, this byte falls at offset 13: 4 + 2 + 1 + 4 + 2 bytes come before
        /// it.
        /// </summary>
        public byte ELEC_annunSplitSystemBreaker_OPEN;

        /// <summary>
        /// Offset 14. Scalar byte fields like this one add exactly one byte to every later offset.
        /// </summary>
        public byte FUEL_CWTScavengePump_Sw_ON;

        /// <summary>
        /// Offset 15. The four-entry ENG_EECPower_Sw_TEST array that follows therefore begins at
        /// 16.
        /// </summary>
        public byte FUEL_Reserve23Xfer_Sw_OPEN;

        /// <summary>
        /// For byte elements, SizeConst counts both elements and bytes, so this field spans offsets
        /// 16 to 19.
        /// </summary>
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=4)]
        public byte[] ENG_EECPower_Sw_TEST;

        /// <summary>
        /// Offsets 20 to 23. The tail-valve switch, tail-valve annunciator and wing-valve
        /// annunciator arrays follow in four-byte steps, at 24, 28 and 32.
        /// </summary>
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=4)]
        public byte[] FCTL_WingHydValve_Sw_SHUT_OFF;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=4)]
        public byte[] FCTL_TailHydValve_Sw_SHUT_OFF;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=4)]
        public byte[] FCTL_annunTailHydVALVE_CLOSED;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=4)]
        public byte[] FCTL_annunWingHydVALVE_CLOSED;

        /// <summary>
        /// The two lower-lobe selector bytes sit at offsets 36 and 37, right after the last
        /// four-entry FCTL array ends at 35.
        /// </summary>
        public byte AIR_LowerLobeFlowRate_Selector;

        public byte AIR_LowerLobeAftCargoHt_Selector;

        /// <summary>
        /// Three entries at offsets 38 to 40. An odd element count is fine here because Pack = 1
        /// never rounds the next field up to an even boundary. IRS_annunON_BAT lands at 41.
        /// </summary>
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=3)]
        public byte[] IRS_Selector;

        public byte IRS_annunON_BAT;

        /// <summary>
        /// Two entries starting at 42. From here on, offsets keep adding up the same way: each
        /// field's size is its element count times its element size.
        /// </summary>
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=2)]
        public byte[] ELEC_annunUtilOFF;

        public byte ELEC_Battery_Sw_ON;

        public byte ELEC_APU_Selector;

        public byte ELEC_StandbyPowerSw;

        /// <summary>
        /// The two-entry ELEC_APUGen_Sw_ON and ELEC_UtilSw arrays and the four-entry groups below
        /// each get their own fixed length. Nothing in the layout requires related fields to share
        /// a count.
        /// </summary>
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=2)]
        public byte[] ELEC_APUGen_Sw_ON;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=2)]
        public byte[] ELEC_UtilSw;

        /// <summary>
        /// Switch and annunciator fields with matching names, such as ELEC_BusTie_Sw_AUTO and
        /// ELEC_annunBusTieISLN, are independent runs. The layout does not link their entries; any
        /// pairing by index is up to the code that reads them.
        /// </summary>
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=4)]
        public byte[] ELEC_BusTie_Sw_AUTO;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=4)]
        public byte[] ELEC_annunBusTieISLN;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=4)]
        public byte[] ELEC_Gen_Sw_ON;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=4)]
        public byte[] ELEC_IDGDiscSw;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=2)]
        public byte[] ELEC_ExtPwrSw;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=2)]
        public byte[] ELEC_annunExtPowr_ON;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=2)]
        public byte[] ELEC_annunExtPowr_AVAIL;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=2)]
        public byte[] ELEC_annunAPUGen_ON;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=2)]
        public byte[] ELEC_annunAPUGen_AVAIL;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=4)]
        public byte[] ELEC_annunGenOFF;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=4)]
        public byte[] ELEC_annunIDGDiscDRIVE;

        /// <summary>
        /// The HYD group is five consecutive four-entry byte arrays, 20 bytes in all, before the
        /// single-byte ram air turbine fields.
        /// </summary>
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=4)]
        public byte[] HYD_EnginePump_Sw_ON;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=4)]
        public byte[] HYD_DemandPump_Selector;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=4)]
        public byte[] HYD_annunSYS_FAULT;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=4)]
        public byte[] HYD_annunEnginePumpPRESS;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=4)]
        public byte[] HYD_annunDemandPumpPRESS;

        /// <summary>
        /// Three single bytes follow the HYD arrays back to back. Changing any of them to a wider
        /// type would shift every later field.
        /// </summary>
        public byte HYD_RamAirTurbineSw;

        public byte HYD_annunRamAirTurbinePRESS;

        public byte HYD_annunRamAirTurbineUNLKD;

        /// <summary>
        /// The FIRE section starts with three four-entry arrays and two two-entry arrays.
        /// Single-byte fields follow, and FIRE_HandleIllumination further down has its own
        /// five-entry length.
        /// </summary>
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=4)]
        public byte[] FIRE_EngineHandle;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=4)]
        public byte[] FIRE_EngineHandleUnlock_Sw;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=4)]
        public byte[] FIRE_annunENG_BTL_DISCH;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=2)]
        public byte[] FIRE_CargoFire_Sw_Arm;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=2)]
        public byte[] FIRE_annunCargoFire;

        /// <summary>
        /// Single bytes between two-entry arrays. As everywhere in this struct, the marshaler
        /// places fields by position, not by name.
        /// </summary>
        public byte FIRE_MainDeckFire_Sw_Arm;

        public byte FIRE_annunMainDeckFire;

        public byte FIRE_CargoFireDisch_Sw;

        public byte FIRE_annunCargoDISCH;

        public byte FIRE_FireOvhtTest_Sw;

        public byte FIRE_APUHandle;

        public byte FIRE_APUHandleUnlock_Sw;

        public byte FIRE_annunAPU_BTL_DISCH;

        /// <summary>
        /// ENG_EECMode_Sw_NORM and ENG_Start_Sw_Pulled together occupy eight bytes ahead of the
        /// ignition fields.
        /// </summary>
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=4)]
        public byte[] ENG_EECMode_Sw_NORM;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=4)]
        public byte[] ENG_Start_Sw_Pulled;

        /// <summary>
        /// A one-byte field. The name is used as it stands, and renaming a field never changes the
        /// marshaled layout, while reordering it does.
        /// </summary>
        public byte ENG_ConIginition_Sw_ON;

        public byte ENG_StbyIginition_Selector;

        /// <summary>
        /// A two-byte signed field. Under Pack = 1 it is stored with no alignment, directly after
        /// the preceding byte, so it may sit at an odd offset.
        /// </summary>
        public short ENG_AutoIginition_Selector;

        /// <summary>
        /// Occupies two bytes, like any short. Removing it would shift ENG_Autostart_Sw_ON and
        /// every field after it two bytes earlier, so all of them would be read from the wrong
        /// place.
        /// </summary>
        public short dummy1;

        public byte ENG_Autostart_Sw_ON;

        /// <summary>
        /// ENG_Start_Light and ENG_annunALTN are four-entry byte runs that immediately follow the
        /// single autostart byte.
        /// </summary>
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=4)]
        public byte[] ENG_Start_Light;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=4)]
        public byte[] ENG_annunALTN;

        /// <summary>
        /// The FUEL arrays here mix four-entry and two-entry lengths. The four-entry crossfeed and
        /// main pump fields are followed by two-entry override, stab and center pump fields.
        /// </summary>
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=4)]
        public byte[] FUEL_CrossFeed_Sw;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=4)]
        public byte[] FUEL_MainPumpFwd_Sw;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=4)]
        public byte[] FUEL_MainPumpAft_Sw;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=2)]
        public byte[] FUEL_OvrdPumpFwd_Sw;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=2)]
        public byte[] FUEL_OvrdPumpAft_Sw;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=2)]
        public byte[] FUEL_PumpStab_Sw;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=2)]
        public byte[] FUEL_PumpCtr_Sw;

        /// <summary>
        /// A lone byte between the two-entry pump arrays and the jettison nozzle array. Its
        /// position sets the start of FUEL_JettisonNozle_Sw.
        /// </summary>
        public byte FUEL_XferMain14_Sw;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=2)]
        public byte[] FUEL_JettisonNozle_Sw;

        public byte FUEL_JettisonArm_Selector;

        public byte FUEL_FuelToRemain_Selector;

        /// <summary>
        /// The fuel annunciator arrays mirror the switch arrays' lengths: four entries for the
        /// first three, then two each.
        /// </summary>
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=4)]
        public byte[] FUEL_annunXFEED_VALVE;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=4)]
        public byte[] FUEL_annunPRESS_MainFwd;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=4)]
        public byte[] FUEL_annunPRESS_MainAft;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=2)]
        public byte[] FUEL_annunPRESS_OvrdFwd;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=2)]
        public byte[] FUEL_annunPRESS_OvrdAft;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=2)]
        public byte[] FUEL_annunPRESS_Stab;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=2)]
        public byte[] FUEL_annunPRESS_Ctr;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=2)]
        public byte[] FUEL_annunJettisonNozleVALVE;

        /// <summary>
        /// ICE_WingAntiIceSw is a single byte, while engine anti-ice uses a four-entry array. The
        /// matching annunciators follow the same one-versus-four split.
        /// </summary>
        public byte ICE_WingAntiIceSw;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=4)]
        public byte[] ICE_EngAntiIceSw;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=4)]
        public byte[] ICE_annunEngAntiIceVALVE;

        public byte ICE_annunWingAntiIceVALVE;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=2)]
        public byte[] ICE_WindowHeat_Sw_ON;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=2)]
        public byte[] ICE_annunWindowHeatINOP;

        /// <summary>
        /// WIPERS_Selector, WASHER_Sw and RAIN_REP_Sw are two-entry arrays, six bytes together.
        /// </summary>
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=2)]
        public byte[] WIPERS_Selector;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=2)]
        public byte[] WASHER_Sw;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=2)]
        public byte[] RAIN_REP_Sw;

        /// <summary>
        /// The lighting knobs are stored as plain bytes, so each one holds 0 to 255. The struct
        /// applies no narrower range.
        /// </summary>
        public byte LTS_DomeLightKnob;

        public byte LTS_CktBkrOverheadKnob;

        public byte LTS_GlareshieldPNLlKnob;

        public byte LTS_GlareshieldFLOODKnob;

        public byte LTS_AisleStandPNLKnob;

        public byte LTS_AisleStandFLOODKnob;

        public byte LTS_Storm_Sw_ON;

        public byte LTS_IndLightsTestSw;

        /// <summary>
        /// The only four-entry array among the lighting fields. The beacon, nav, logo and wing
        /// fields that follow are single bytes.
        /// </summary>
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=4)]
        public byte[] LTS_LandingLights_Sw_ON;

        public byte LTS_Beacon_Sw;

        public byte LTS_NAV_Sw_ON;

        public byte LTS_Logo_Sw_ON;

        public byte LTS_Wing_Sw_ON;

        /// <summary>
        /// A two-entry array between single-byte lighting fields. Its SizeConst alone fixes where
        /// LTS_Taxi_Sw_ON begins.
        /// </summary>
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=2)]
        public byte[] LTS_RunwayTurnoff_Sw_ON;

        public byte LTS_Taxi_Sw_ON;

        public byte LTS_Strobe_Sw_ON;

        public byte AIR_LdgAlt_PushOn_Sw;

        public byte AIR_LdgAlt_Selector;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=2)]
        public byte[] AIR_OutflowValveMan_Sw;

        /// <summary>
        /// SizeConst counts elements, not bytes. Four short elements take 4 × 2 = 8 bytes. Changing
        /// the element type to byte would halve the span and shift every later field by four bytes.
        /// </summary>
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=4)]
        public short[] AIR_OutflowValveNeedle;

        public byte AIR_OutflowValves_Selector;

        public byte AIR_CabinAltAuto_Selector;

        public byte AIR_SmokeEvacHandle_Pulled;

        /// <summary>
        /// A three-entry run. AIR_annunPackOFF below also has three entries, while the trim air and
        /// recirculation fan arrays have two.
        /// </summary>
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=3)]
        public byte[] AIR_Pack_Selector;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=2)]
        public byte[] AIR_TrimAir_Sw_On;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=2)]
        public byte[] AIR_RecircFan_Sw_On;

        /// <summary>
        /// The largest AIR byte array, at six entries. Shortening it would move
        /// AIR_PackReset_Sw_Pushed and everything after it.
        /// </summary>
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=6)]
        public byte[] AIR_TempSelector;

        /// <summary>
        /// The AIR section continues as nine single-byte fields in a row, from pack reset to the
        /// alternate vent selector.
        /// </summary>
        public byte AIR_PackReset_Sw_Pushed;

        public byte AIR_EquipCooling_Selector;

        public byte AIR_HighFlow_Sw_On;

        public byte AIR_Gasper_Sw_On;

        public byte AIR_FltDeckFan_Sw_On;

        public byte AIR_AftCargoHeat_Sw_On;

        public byte AIR_ZoneReset_Sw_Pushed;

        public byte AIR_AltnVent_Sw_On;

        public byte AIR_AltnVent_Selector;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=3)]
        public byte[] AIR_annunPackOFF;

        public byte AIR_annunPack_SYS_FAIL;

        public byte AIR_annunZone_SYS_FAIL;

        public byte AIR_annunAftCragoHeat_TEMP;

        /// <summary>
        /// The bleed air fields go four entries for engines' switches, one byte for APU, two
        /// entries for isolation valves. The annunciator fields below follow the same counts.
        /// </summary>
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=4)]
        public byte[] AIR_EngBleedAir_Sw_ON;

        public byte AIR_APUBleedAir_Sw_ON;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=2)]
        public byte[] AIR_IsolationValve_Sw;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=4)]
        public byte[] AIR_annunEngBleedAirOFF;

        public byte AIR_annunAPUBleedAirVALVE;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=2)]
        public byte[] AIR_annunIsolationVALVE;

        /// <summary>
        /// AIR_annun_SYS_FAULT ends the air-system group with four entries. Single-byte lighting
        /// and communication fields follow.
        /// </summary>
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=4)]
        public byte[] AIR_annun_SYS_FAULT;

        public byte LTS_EmerLightsSelector;

        public byte COMM_CAPTAudio_Selector;

        public byte COMM_OBSAudio_Selector;

        public byte COMM_ServiceInterphoneSw;

        public byte COMM_CargoCabinInterphoneSw;

        public byte OXY_Oxygen_Sw_On;

        /// <summary>
        /// The FCTL yaw damper switch and annunciator are two-entry arrays, and so are the WARN
        /// reset and master warning and caution fields.
        /// </summary>
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=2)]
        public byte[] FCTL_YawDamper_Sw;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=2)]
        public byte[] FCTL_annunYawDamperINOP;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=2)]
        public byte[] WARN_Reset_Sw_Pushed;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=2)]
        public byte[] WARN_annunMASTER_WARNING;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=2)]
        public byte[] WARN_annunMASTER_CAUTION;

        /// <summary>
        /// Every EFIS field in this run is a two-entry byte array. Taken together, they occupy 2 ×
        /// 19 = 38 consecutive bytes.
        /// </summary>
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=2)]
        public byte[] EFIS_MinsSelBARO;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=2)]
        public byte[] EFIS_BaroSelHPA;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=2)]
        public byte[] EFIS_VORADFSel1;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=2)]
        public byte[] EFIS_VORADFSel2;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=2)]
        public byte[] EFIS_ModeSel;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=2)]
        public byte[] EFIS_RangeSel;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=2)]
        public byte[] EFIS_MinsKnob;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=2)]
        public byte[] EFIS_BaroKnob;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=2)]
        public byte[] EFIS_MinsRST_Sw_Pushed;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=2)]
        public byte[] EFIS_BaroSTD_Sw_Pushed;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=2)]
        public byte[] EFIS_ModeCTR_Sw_Pushed;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=2)]
        public byte[] EFIS_RangeTFC_Sw_Pushed;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=2)]
        public byte[] EFIS_WXR_Sw_Pushed;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=2)]
        public byte[] EFIS_STA_Sw_Pushed;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=2)]
        public byte[] EFIS_WPT_Sw_Pushed;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=2)]
        public byte[] EFIS_ARPT_Sw_Pushed;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=2)]
        public byte[] EFIS_DATA_Sw_Pushed;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=2)]
        public byte[] EFIS_POS_Sw_Pushed;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=2)]
        public byte[] EFIS_TERR_Sw_Pushed;

        /// <summary>
        /// The DSP switch and annunciator fields are 20 single bytes in a row, so each one's offset
        /// is one more than the field before it.
        /// </summary>
        public byte DSP_L_INBD_Sw;

        public byte DSP_R_INBD_Sw;

        public byte DSP_LWR_CTR_Sw;

        public byte DSP_ENG_Sw;

        public byte DSP_STAT_Sw;

        public byte DSP_ELEC_Sw;

        public byte DSP_HYD_Sw;

        public byte DSP_FUEL_Sw;

        public byte DSP_ECS_Sw;

        public byte DSP_DRS_Sw;

        public byte DSP_GEAR_Sw;

        public byte DSP_FCTL_Sw;

        public byte DSP_INFO_Sw;

        public byte DSP_CHKL_Sw;

        public byte DSP_NAV_Sw;

        public byte DSP_CANC_Sw;

        public byte DSP_RCL_Sw;

        public byte DSP_annunL_INBD;

        public byte DSP_annunR_INBD;

        public byte DSP_annunLWR_CTR;

        /// <summary>
        /// A four-byte float placed with no alignment after DSP_annunLWR_CTR. Under Pack = 1,
        /// readers of the raw block must not assume it starts on a four-byte boundary.
        /// </summary>
        public float MCP_IASMach;

        /// <summary>
        /// Kept as its own byte next to MCP_IASMach. The struct enforces no relation between the
        /// two values.
        /// </summary>
        public byte MCP_IASBlank;

        /// <summary>
        /// Unsigned 16-bit, so it holds 0 to 65535. Reading the same two bytes as short would turn
        /// values above 32767 negative.
        /// </summary>
        public ushort MCP_Heading;

        public ushort MCP_Altitude;

        /// <summary>
        /// Signed 16-bit, so it holds -32768 to 32767, unlike the unsigned MCP_Heading and
        /// MCP_Altitude just above.
        /// </summary>
        public short MCP_VertSpeed;

        public byte MCP_VertSpeedBlank;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=2)]
        public byte[] MCP_FD_Sw_On;

        public byte MCP_ATArm_Sw_On;

        public byte MCP_BankLimitSel;

        public byte MCP_DisengageBar;

        /// <summary>
        /// The speed, heading, altitude and VS wheel fields are single bytes, each limited to 0 to
        /// 255 by its type.
        /// </summary>
        public byte MCP_Speed_Dial;

        public byte MCP_Heading_Dial;

        public byte MCP_Altitude_Dial;

        public byte MCP_VS_Wheel;

        /// <summary>
        /// A three-entry array. MCP_annunAP further down uses the same count, while the other MCP
        /// push switches are single bytes.
        /// </summary>
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=3)]
        public byte[] MCP_AP_Sw_Pushed;

        public byte MCP_THR_Sw_Pushed;

        public byte MCP_SPD_Sw_Pushed;

        public byte MCP_LNAV_Sw_Pushed;

        public byte MCP_VNAV_Sw_Pushed;

        public byte MCP_FLCH_Sw_Pushed;

        public byte MCP_HDG_HOLD_Sw_Pushed;

        public byte MCP_VS_Sw_Pushed;

        public byte MCP_ALT_HOLD_Sw_Pushed;

        public byte MCP_LOC_Sw_Pushed;

        public byte MCP_APP_Sw_Pushed;

        /// <summary>
        /// The name is used as it stands. Since marshaling matches by position, a rename here would
        /// not affect the layout.
        /// </summary>
        public byte MCP_Speeed_Sw_Pushed;

        public byte MCP_Heading_Sw_Pushed;

        public byte MCP_Altitude_Sw_Pushed;

        public byte MCP_IAS_MACH_Toggle_Sw_Pushed;

        /// <summary>
        /// Three entries, followed by ten single-byte MCP annunciator fields.
        /// </summary>
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=3)]
        public byte[] MCP_annunAP;

        public byte MCP_annunTHR;

        public byte MCP_annunSPD;

        public byte MCP_annunLNAV;

        public byte MCP_annunVNAV;

        public byte MCP_annunFLCH;

        public byte MCP_annunHDG_HOLD;

        public byte MCP_annunVS;

        public byte MCP_annunALT_HOLD;

        public byte MCP_annunLOC;

        public byte MCP_annunAPP;

        /// <summary>
        /// The display selector fields are single bytes, as are the ISP_FMC_Selector and
        /// ISP_EIU_C_Selector fields after them.
        /// </summary>
        public byte DSP_InbdDspl_L_Selector;

        public byte DSP_LwrDspl_L_Selector;

        public byte DSP_InbdDspl_R_Selector;

        public byte DSP_LwrDspl_R_Selector;

        public byte ISP_FMC_Selector;

        public byte ISP_EIU_C_Selector;

        public byte LTS_UpperDsplBRIGHTNESSKnob;

        public byte LTS_LowerDsplBRIGHTNESSKnob;

        public byte EICAS_EventRcd_Sw_Pushed;

        public byte EFIS_HdgRef_Sw_Norm;

        public byte FCTL_AltnFlaps_Sw_ARM;

        public byte FCTL_AltnFlaps_Control_Sw;

        /// <summary>
        /// The GEAR and GPWS fields are all single bytes. Their order alone determines where
        /// ISFD_Baro_Sw_Pushed begins.
        /// </summary>
        public byte GEAR_Lever;

        public byte GEAR_LockOvrd_Sw;

        public byte GEAR_AltnGearNoseBody_Sw_DPushed;

        public byte GEAR_AltnGearWing_Sw_DPushed;

        public byte GPWS_GSInhibit_Sw;

        public byte GPWS_annunGND_PROX_top;

        public byte GPWS_annunGND_PROX_bottom;

        public byte GPWS_FlapInhibitSw_OVRD;

        public byte GPWS_GearInhibitSw_OVRD;

        public byte GPWS_TerrInhibitSw_OVRD;

        public byte ISFD_Baro_Sw_Pushed;

        public byte ISFD_RST_Sw_Pushed;

        public byte ISFD_Minus_Sw_Pushed;

        public byte ISFD_Plus_Sw_Pushed;

        public byte ISFD_APP_Sw_Pushed;

        public byte ISFD_HP_IN_Sw_Pushed;

        /// <summary>
        /// The five left-side ISP selectors come before the brake fields. The matching right-side
        /// selectors appear only after BRAKES_annunBRAKE_SOURCE, so the two sides are not adjacent.
        /// </summary>
        public byte ISP_FltDir_L_Selector;

        public byte ISP_Nav_L_Selector;

        public byte ISP_EIU_L_Selector;

        public byte ISP_IRS_L_Selector;

        public byte ISP_AirData_L_Selector;

        /// <summary>
        /// Four byte entries, so each value is limited to 0 to 255. AIR_OutflowValveNeedle instead
        /// uses short elements.
        /// </summary>
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=4)]
        public byte[] BRAKES_BrakePressNeedle;

        public byte BRAKES_annunBRAKE_SOURCE;

        public byte ISP_FltDir_R_Selector;

        public byte ISP_Nav_R_Selector;

        public byte ISP_EIU_R_Selector;

        public byte ISP_IRS_R_Selector;

        public byte ISP_AirData_R_Selector;

        /// <summary>
        /// The forward-panel and display brightness knobs are eight consecutive single bytes.
        /// </summary>
        public byte LTS_LeftFwdPanelPNLKnob;

        public byte LTS_LeftFwdPanelFLOODKnob;

        public byte LTS_LeftOutbdDsplBRIGHTNESSKnob;

        public byte LTS_LeftInbdDsplBRIGHTNESSKnob;

        public byte LTS_RightFwdPanelPNLKnob;

        public byte LTS_RightFwdPanelFLOODKnob;

        public byte LTS_RightInbdDsplBRIGHTNESSKnob;

        public byte LTS_RightOutbdDsplBRIGHTNESSKnob;

        /// <summary>
        /// The AIR heater and windshield fields and the CHR fields are all two-entry arrays, 14
        /// bytes together.
        /// </summary>
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=2)]
        public byte[] AIR_ShoulderHeaterKnob;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=2)]
        public byte[] AIR_FootHeaterSelector;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=2)]
        public byte[] AIR_WShldAirSelector;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=2)]
        public byte[] CHR_Chr_Sw_Pushed;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=2)]
        public byte[] CHR_Date_Sw_Pushed;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=2)]
        public byte[] CHR_Set_Selector;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=2)]
        public byte[] CHR_ET_Selector;

        /// <summary>
        /// Five single-byte FCTL fields sit between the CHR arrays and the four-entry
        /// ENG_FuelControl_Sw_RUN.
        /// </summary>
        public byte FCTL_StabCutOutSw_2_NORMAL;

        public byte FCTL_StabCutOutSw_3_NORMAL;

        public byte FCTL_AltnPitch_Switches;

        public byte FCTL_Speedbrake_Lever;

        public byte FCTL_Flaps_Lever;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=4)]
        public byte[] ENG_FuelControl_Sw_RUN;

        public byte BRAKES_ParkingBrakeLeverOn;

        /// <summary>
        /// The CDU and COMM fields from here are three-entry byte arrays, eleven of them in a row,
        /// or 33 bytes.
        /// </summary>
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=3)]
        public byte[] CDU_annunEXEC;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=3)]
        public byte[] CDU_annunDSPY;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=3)]
        public byte[] CDU_annunFAIL;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=3)]
        public byte[] CDU_annunMSG;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=3)]
        public byte[] CDU_annunOFST;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=3)]
        public byte[] CDU_BrtKnob;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=3)]
        public byte[] COMM_SelectedMic;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=3)]
        public byte[] COMM_ReceiverSwitches;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=3)]
        public byte[] COMM_SelectedRadio;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=3)]
        public byte[] COMM_RadioTransfer_Sw_Pushed;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=3)]
        public byte[] COMM_RadioPanelOff;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=3)]
        public byte[] COMM_annunAM;

        /// <summary>
        /// The transponder, autobrake, trim, sign and EVAC fields below are all single bytes.
        /// </summary>
        public byte XPDR_XpndrSelector_R;

        public byte XPDR_ModeSel;

        public byte XPDR_Ident_Sw_Pushed;

        public byte BRAKES_AutobrakeSelector;

        public byte FCTL_AileronTrim_Switches;

        public byte FCTL_RudderTrim_Knob;

        public byte SIGNS_NoSmokingSelector;

        public byte SIGNS_SeatBeltsSelector;

        public byte EVAC_Command_Sw_ON;

        public byte EVAC_PressToTest_Sw_Pressed;

        public byte EVAC_HornSutOff_Sw_Pulled;

        public byte EVAC_LightIlluminated;

        /// <summary>
        /// Twenty entries, the longest array in the struct. Its length alone sets the start of
        /// ENG_StartValve.
        /// </summary>
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=20)]
        public byte[] DOOR_state;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=4)]
        public byte[] ENG_StartValve;

        /// <summary>
        /// Three float elements, so 3 × 4 = 12 bytes, with no alignment applied under Pack = 1.
        /// </summary>
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=3)]
        public float[] AIR_DuctPress;

        /// <summary>
        /// Nine float elements, taking 9 × 4 = 36 bytes.
        /// </summary>
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=9)]
        public float[] FUEL_TankQty;

        /// <summary>
        /// The single-byte fields from here to FMC_LandingVREF store each value as 0 to 255.
        /// FMC_V1, FMC_VR and FMC_V2 cannot hold anything larger.
        /// </summary>
        public byte IRS_aligned;

        public byte AircraftModel;

        public byte WeightInKg;

        public byte GPWS_V1CallEnabled;

        public byte GroundConnAvailable;

        public byte FMC_TakeoffFlaps;

        public byte FMC_V1;

        public byte FMC_VR;

        public byte FMC_V2;

        public byte FMC_LandingFlaps;

        public byte FMC_LandingVREF;

        /// <summary>
        /// Four consecutive ushort fields, 8 bytes together, each holding 0 to 65535.
        /// </summary>
        public ushort FMC_CruiseAlt;

        public ushort FMC_LandingAltitude;

        public ushort FMC_TransitionAlt;

        public ushort FMC_TransitionLevel;

        public byte FMC_PerfInputComplete;

        /// <summary>
        /// Two unaligned four-byte floats follow the single FMC_PerfInputComplete byte.
        /// </summary>
        public float FMC_DistanceToTOD;

        public float FMC_DistanceToDest;

        /// <summary>
        /// Nine raw bytes, not a string. Turning them into text, including choosing an encoding and
        /// deciding where the text ends, is left to the caller.
        /// </summary>
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=9)]
        public byte[] FMC_flightNumber;

        public byte ELEC_annunBatteryOFF;

        public byte FIRE_annunCargoDEPRESS;

        /// <summary>
        /// The panel-powered fields mix single bytes with three-entry arrays for the radio and
        /// audio control panels.
        /// </summary>
        public byte MCP_panelPowered;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=3)]
        public byte[] COMM_RadioPanelPowered;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=3)]
        public byte[] COMM_AudioControlPanelPowered;

        public byte TCAS_ATC_panelPowered;

        /// <summary>
        /// Five entries, one more than the four-entry FIRE_EngineHandle. Array lengths are set per
        /// field and are not shared.
        /// </summary>
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=5)]
        public byte[] FIRE_HandleIllumination;

        public byte WheelChocksSet;

        /// <summary>
        /// The final 16 bytes. They count toward Marshal.SizeOf, but no field name gives them
        /// meaning. Changing their length changes the total size without moving any field above.
        /// </summary>
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=16)]
        public byte[] reserved;
        }
    }
}
