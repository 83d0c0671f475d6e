/*
 * Drives a Saitek-style switch panel over HID. Each input report is read as one integer bitmask
 * and compared with the previous report. Changes become either MIDI note events (in controller
 * mode) or SaitekEvents queued on PanelHandler for the simulator. Toggle switches go through
 * FireSwitchEvent, which keeps its own per-switch state, while the magneto selector and gear lever
 * are compared against lastInput inside ProcessInput. SetDisplayBuffer turns the simulator's gear
 * extension percentages into six landing-gear LED bits in displayBuffer[1], gated by electrical
 * power. The firstInput flag, set by the constructor and Revive, makes the next report resend the
 * selector position and any set gear bit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using HidLibrary;

namespace TormeLia.SaitekPanels {
    /// <summary>
    /// Specialises SaitekPanel for the switch panel by overriding input handling, display output,
    /// lifecycle hooks and the default binding and variable lists. dataStore, profile, myConfig,
    /// device, displayBuffer, displayOn, firstInput and firstOutput are not declared here and are
    /// used as state from the base.
    /// </summary>
    class SwitchPanel : SaitekPanel {
        /// <summary>
        /// Default bindings from each panel event to a simulator event. The last two arguments are
        /// 0 and 1 for most entries, 1 and 4 for the MAGNETO selector and 0 and 16383 for the
        /// cowl-flap set events. The ON and OFF members for battery, alternators, avionics, fuel
        /// pumps and de-ice bind to the same TOGGLE event, which is why FireSwitchEvent checks
        /// simulator state before sending them. The magneto and starter entries run OFF, L, R, ALL,
        /// STARTERS_ON per engine, the five-member stride that SetSelector's arithmetic relies on.
        /// </summary>
        private SaitekEvent[] defaultEvents = new SaitekEvent[] {
            new SaitekEvent(
                SAITEK_EVENTS.SP_MAG_SELECT,
                new SaitekFlightSimEvent("SwitchPanel", "MAGNETO", "MAGNETO", 1, 4)
                ),
            new SaitekEvent(
                SAITEK_EVENTS.SP_MAG_OFF_1,
                new SaitekFlightSimEvent("SwitchPanel", "MAGNETO1_OFF", "MAGNETO1_OFF", 0, 1)
                ),
            new SaitekEvent(
                SAITEK_EVENTS.SP_MAG_L_1,
                new SaitekFlightSimEvent("SwitchPanel", "MAGNETO1_LEFT", "MAGNETO1_LEFT", 0, 1)
                ),
            new SaitekEvent(
                SAITEK_EVENTS.SP_MAG_R_1,
                new SaitekFlightSimEvent("SwitchPanel", "MAGNETO1_RIGHT", "MAGNETO1_RIGHT", 0, 1)
                ),
            new SaitekEvent(
                SAITEK_EVENTS.SP_MAG_ALL_1,
                new SaitekFlightSimEvent("SwitchPanel", "MAGNETO1_BOTH", "MAGNETO1_BOTH", 0, 1)
                ),
            new SaitekEvent(
                SAITEK_EVENTS.SP_STARTERS_ON_1,
                new SaitekFlightSimEvent("SwitchPanel", "TOGGLE_STARTER1", "TOGGLE_STARTER1", 0, 1)
                ),
            new SaitekEvent(
                SAITEK_EVENTS.SP_MAG_OFF_2,
                new SaitekFlightSimEvent("SwitchPanel", "MAGNETO2_OFF", "MAGNETO2_OFF", 0, 1)
                ),
            new SaitekEvent(
                SAITEK_EVENTS.SP_MAG_L_2,
                new SaitekFlightSimEvent("SwitchPanel", "MAGNETO2_LEFT", "MAGNETO2_LEFT", 0, 1)
                ),
            new SaitekEvent(
                SAITEK_EVENTS.SP_MAG_R_2,
                new SaitekFlightSimEvent("SwitchPanel", "MAGNETO2_RIGHT", "MAGNETO2_RIGHT", 0, 1)
                ),
            new SaitekEvent(
                SAITEK_EVENTS.SP_MAG_ALL_2,
                new SaitekFlightSimEvent("SwitchPanel", "MAGNETO2_BOTH", "MAGNETO2_BOTH", 0, 1)
                ),
            new SaitekEvent(
                SAITEK_EVENTS.SP_STARTERS_ON_2,
                new SaitekFlightSimEvent("SwitchPanel", "TOGGLE_STARTER2", "TOGGLE_STARTER2", 0, 1)
                ),
            new SaitekEvent(
                SAITEK_EVENTS.SP_MAG_OFF_3,
                new SaitekFlightSimEvent("SwitchPanel", "MAGNETO3_OFF", "MAGNETO3_OFF", 0, 1)
                ),
            new SaitekEvent(
                SAITEK_EVENTS.SP_MAG_L_3,
                new SaitekFlightSimEvent("SwitchPanel", "MAGNETO3_LEFT", "MAGNETO3_LEFT", 0, 1)
                ),
            new SaitekEvent(
                SAITEK_EVENTS.SP_MAG_R_3,
                new SaitekFlightSimEvent("SwitchPanel", "MAGNETO3_RIGHT", "MAGNETO3_RIGHT", 0, 1)
                ),
            new SaitekEvent(
                SAITEK_EVENTS.SP_MAG_ALL_3,
                new SaitekFlightSimEvent("SwitchPanel", "MAGNETO3_BOTH", "MAGNETO3_BOTH", 0, 1)
                ),
            new SaitekEvent(
                SAITEK_EVENTS.SP_STARTERS_ON_3,
                new SaitekFlightSimEvent("SwitchPanel", "TOGGLE_STARTER3", "TOGGLE_STARTER3", 0, 1)
                ),
            new SaitekEvent(
                SAITEK_EVENTS.SP_MAG_OFF_4,
                new SaitekFlightSimEvent("SwitchPanel", "MAGNETO4_OFF", "MAGNETO4_OFF", 0, 1)
                ),
            new SaitekEvent(
                SAITEK_EVENTS.SP_MAG_L_4,
                new SaitekFlightSimEvent("SwitchPanel", "MAGNETO4_LEFT", "MAGNETO4_LEFT", 0, 1)
                ),
            new SaitekEvent(
                SAITEK_EVENTS.SP_MAG_R_4,
                new SaitekFlightSimEvent("SwitchPanel", "MAGNETO4_RIGHT", "MAGNETO4_RIGHT", 0, 1)
                ),
            new SaitekEvent(
                SAITEK_EVENTS.SP_MAG_ALL_4,
                new SaitekFlightSimEvent("SwitchPanel", "MAGNETO4_BOTH", "MAGNETO4_BOTH", 0, 1)
                ),
            new SaitekEvent(
                SAITEK_EVENTS.SP_STARTERS_ON_4,
                new SaitekFlightSimEvent("SwitchPanel", "TOGGLE_STARTER4", "TOGGLE_STARTER4", 0, 1)
                ),
            new SaitekEvent(
                SAITEK_EVENTS.SP_MASTER_BATTERY_ON,
                new SaitekFlightSimEvent("SwitchPanel", "TOGGLE_MASTER_BATTERY", "TOGGLE_MASTER_BATTERY", 0, 1)
                ),
            new SaitekEvent(
                SAITEK_EVENTS.SP_MASTER_ALTERNATOR_1_ON,
                new SaitekFlightSimEvent("SwitchPanel", "TOGGLE_ALTERNATOR1", "TOGGLE_ALTERNATOR1", 0, 1)
                ),
            new SaitekEvent(
                SAITEK_EVENTS.SP_MASTER_ALTERNATOR_2_ON,
                new SaitekFlightSimEvent("SwitchPanel", "TOGGLE_ALTERNATOR2", "TOGGLE_ALTERNATOR2", 0, 1)
                ),
            new SaitekEvent(
                SAITEK_EVENTS.SP_MASTER_ALTERNATOR_3_ON,
                new SaitekFlightSimEvent("SwitchPanel", "TOGGLE_ALTERNATOR3", "TOGGLE_ALTERNATOR3", 0, 1)
                ),
            new SaitekEvent(
                SAITEK_EVENTS.SP_MASTER_ALTERNATOR_4_ON,
                new SaitekFlightSimEvent("SwitchPanel", "TOGGLE_ALTERNATOR4", "TOGGLE_ALTERNATOR4", 0, 1)
                ),
            new SaitekEvent(
                SAITEK_EVENTS.SP_MASTER_AVIONICS_ON,
                new SaitekFlightSimEvent("SwitchPanel", "TOGGLE_AVIONICS_MASTER", "TOGGLE_AVIONICS_MASTER", 0, 1)
                ),
            new SaitekEvent(
                SAITEK_EVENTS.SP_MASTER_BATTERY_OFF,
                new SaitekFlightSimEvent("SwitchPanel", "TOGGLE_MASTER_BATTERY", "TOGGLE_MASTER_BATTERY", 0, 1)
                ),
            new SaitekEvent(
                SAITEK_EVENTS.SP_MASTER_ALTERNATOR_1_OFF,
                new SaitekFlightSimEvent("SwitchPanel", "TOGGLE_ALTERNATOR1", "TOGGLE_ALTERNATOR1", 0, 1)
                ),
            new SaitekEvent(
                SAITEK_EVENTS.SP_MASTER_ALTERNATOR_2_OFF,
                new SaitekFlightSimEvent("SwitchPanel", "TOGGLE_ALTERNATOR2", "TOGGLE_ALTERNATOR2", 0, 1)
                ),
            new SaitekEvent(
                SAITEK_EVENTS.SP_MASTER_ALTERNATOR_3_OFF,
                new SaitekFlightSimEvent("SwitchPanel", "TOGGLE_ALTERNATOR3", "TOGGLE_ALTERNATOR3", 0, 1)
                ),
            new SaitekEvent(
                SAITEK_EVENTS.SP_MASTER_ALTERNATOR_4_OFF,
                new SaitekFlightSimEvent("SwitchPanel", "TOGGLE_ALTERNATOR4", "TOGGLE_ALTERNATOR4", 0, 1)
                ),
            new SaitekEvent(
                SAITEK_EVENTS.SP_MASTER_AVIONICS_OFF,
                new SaitekFlightSimEvent("SwitchPanel", "TOGGLE_AVIONICS_MASTER", "TOGGLE_AVIONICS_MASTER", 0, 1)
                ),
            new SaitekEvent(
                SAITEK_EVENTS.SP_FUEL_PUMP_1_ON,
                new SaitekFlightSimEvent("SwitchPanel", "TOGGLE_ELECT_FUEL_PUMP1", "TOGGLE_ELECT_FUEL_PUMP1", 0, 1)
                ),
            new SaitekEvent(
                SAITEK_EVENTS.SP_FUEL_PUMP_2_ON,
                new SaitekFlightSimEvent("SwitchPanel", "TOGGLE_ELECT_FUEL_PUMP2", "TOGGLE_ELECT_FUEL_PUMP2", 0, 1)
                ),
            new SaitekEvent(
                SAITEK_EVENTS.SP_FUEL_PUMP_3_ON,
                new SaitekFlightSimEvent("SwitchPanel", "TOGGLE_ELECT_FUEL_PUMP3", "TOGGLE_ELECT_FUEL_PUMP3", 0, 1)
                ),
            new SaitekEvent(
                SAITEK_EVENTS.SP_FUEL_PUMP_4_ON,
                new SaitekFlightSimEvent("SwitchPanel", "TOGGLE_ELECT_FUEL_PUMP4", "TOGGLE_ELECT_FUEL_PUMP4", 0, 1)
                ),
            new SaitekEvent(
                SAITEK_EVENTS.SP_DEICE_ON,
                new SaitekFlightSimEvent("SwitchPanel", "TOGGLE_STRUCTURAL_DEICE", "TOGGLE_STRUCTURAL_DEICE", 0, 1)
                ),
            new SaitekEvent(
                SAITEK_EVENTS.SP_DEICE_PROPELLER_ON,
                new SaitekFlightSimEvent("SwitchPanel", "TOGGLE_PROPELLER_DEICE", "TOGGLE_PROPELLER_DEICE", 0, 1)
                ),
            new SaitekEvent(
                SAITEK_EVENTS.SP_DEICE_ENGINE_1_ON,
                new SaitekFlightSimEvent("SwitchPanel", "ANTI_ICE_TOGGLE_ENG1", "ANTI_ICE_TOGGLE_ENG1", 0, 1)
                ),
            new SaitekEvent(
                SAITEK_EVENTS.SP_DEICE_ENGINE_2_ON,
                new SaitekFlightSimEvent("SwitchPanel", "ANTI_ICE_TOGGLE_ENG2", "ANTI_ICE_TOGGLE_ENG2", 0, 1)
                ),
            new SaitekEvent(
                SAITEK_EVENTS.SP_DEICE_ENGINE_3_ON,
                new SaitekFlightSimEvent("SwitchPanel", "ANTI_ICE_TOGGLE_ENG3", "ANTI_ICE_TOGGLE_ENG3", 0, 1)
                ),
            new SaitekEvent(
                SAITEK_EVENTS.SP_DEICE_ENGINE_4_ON,
                new SaitekFlightSimEvent("SwitchPanel", "ANTI_ICE_TOGGLE_ENG4", "ANTI_ICE_TOGGLE_ENG4", 0, 1)
                ),
            new SaitekEvent(
                SAITEK_EVENTS.SP_PITOT_HEAT_ON,
                new SaitekFlightSimEvent("SwitchPanel", "PITOT_HEAT_ON", "PITOT_HEAT_ON", 0, 1)
                ),
            new SaitekEvent(
                SAITEK_EVENTS.SP_COWLING_SET_1_OPEN,
                new SaitekFlightSimEvent("SwitchPanel", "COWLFLAP1_SET", "COWLFLAP1_SET", 0, 16383)
                ),
            new SaitekEvent(
                SAITEK_EVENTS.SP_COWLING_SET_2_OPEN,
                new SaitekFlightSimEvent("SwitchPanel", "COWLFLAP2_SET", "COWLFLAP2_SET", 0, 16383)
                ),
            new SaitekEvent(
                SAITEK_EVENTS.SP_COWLING_SET_3_OPEN,
                new SaitekFlightSimEvent("SwitchPanel", "COWLFLAP3_SET", "COWLFLAP3_SET", 0, 16383)
                ),
            new SaitekEvent(
                SAITEK_EVENTS.SP_COWLING_SET_4_OPEN,
                new SaitekFlightSimEvent("SwitchPanel", "COWLFLAP4_SET", "COWLFLAP4_SET", 0, 16383)
                ),
            new SaitekEvent(
                SAITEK_EVENTS.SP_PANEL_LIGHTS_ON,
                new SaitekFlightSimEvent("SwitchPanel", "PANEL_LIGHTS_ON", "PANEL_LIGHTS_ON", 0, 1)
                ),
            new SaitekEvent(
                SAITEK_EVENTS.SP_STROBE_ON,
                new SaitekFlightSimEvent("SwitchPanel", "STROBES_ON", "STROBES_ON", 0, 1)
                ),
            new SaitekEvent(
                SAITEK_EVENTS.SP_LANDINGLIGHTS_ON,
                new SaitekFlightSimEvent("SwitchPanel", "LANDING_LIGHTS_ON", "LANDING_LIGHTS_ON", 0, 1)
                ),
            new SaitekEvent(
                SAITEK_EVENTS.SP_BEACON_ON,
                new SaitekFlightSimEvent("SwitchPanel", "BEACON_LIGHTS_ON", "BEACON_LIGHTS_ON", 0, 1)
                ),
            new SaitekEvent(
                SAITEK_EVENTS.SP_NAVLIGHTS_ON,
                new SaitekFlightSimEvent("SwitchPanel", "NAV_LIGHTS_ON", "NAV_LIGHTS_ON", 0, 1)
                ),
            new SaitekEvent(
                SAITEK_EVENTS.SP_TAXILIGHTS_ON,
                new SaitekFlightSimEvent("SwitchPanel", "TAXI_LIGHTS_ON", "TAXI_LIGHTS_ON", 0, 1)
                ),
            new SaitekEvent(
                SAITEK_EVENTS.SP_FUEL_PUMP_1_OFF,
                new SaitekFlightSimEvent("SwitchPanel", "TOGGLE_ELECT_FUEL_PUMP1", "TOGGLE_ELECT_FUEL_PUMP1", 0, 1)
                ),
            new SaitekEvent(
                SAITEK_EVENTS.SP_FUEL_PUMP_2_OFF,
                new SaitekFlightSimEvent("SwitchPanel", "TOGGLE_ELECT_FUEL_PUMP2", "TOGGLE_ELECT_FUEL_PUMP2", 0, 1)
                ),
            new SaitekEvent(
                SAITEK_EVENTS.SP_FUEL_PUMP_3_OFF,
                new SaitekFlightSimEvent("SwitchPanel", "TOGGLE_ELECT_FUEL_PUMP3", "TOGGLE_ELECT_FUEL_PUMP3", 0, 1)
                ),
            new SaitekEvent(
                SAITEK_EVENTS.SP_FUEL_PUMP_4_OFF,
                new SaitekFlightSimEvent("SwitchPanel", "TOGGLE_ELECT_FUEL_PUMP4", "TOGGLE_ELECT_FUEL_PUMP4", 0, 1)
                ),
            new SaitekEvent(
                SAITEK_EVENTS.SP_DEICE_OFF,
                new SaitekFlightSimEvent("SwitchPanel", "TOGGLE_STRUCTURAL_DEICE", "TOGGLE_STRUCTURAL_DEICE", 0, 1)
                ),
            new SaitekEvent(
                SAITEK_EVENTS.SP_DEICE_PROPELLER_OFF,
                new SaitekFlightSimEvent("SwitchPanel", "TOGGLE_PROPELLER_DEICE", "TOGGLE_PROPELLER_DEICE", 0, 1)
                ),
            new SaitekEvent(
                SAITEK_EVENTS.SP_DEICE_ENGINE_1_OFF,
                new SaitekFlightSimEvent("SwitchPanel", "ANTI_ICE_TOGGLE_ENG1", "ANTI_ICE_TOGGLE_ENG1", 0, 1)
                ),
            new SaitekEvent(
                SAITEK_EVENTS.SP_DEICE_ENGINE_2_OFF,
                new SaitekFlightSimEvent("SwitchPanel", "ANTI_ICE_TOGGLE_ENG2", "ANTI_ICE_TOGGLE_ENG2", 0, 1)
                ),
            new SaitekEvent(
                SAITEK_EVENTS.SP_DEICE_ENGINE_3_OFF,
                new SaitekFlightSimEvent("SwitchPanel", "ANTI_ICE_TOGGLE_ENG3", "ANTI_ICE_TOGGLE_ENG3", 0, 1)
                ),
            new SaitekEvent(
                SAITEK_EVENTS.SP_DEICE_ENGINE_4_OFF,
                new SaitekFlightSimEvent("SwitchPanel", "ANTI_ICE_TOGGLE_ENG4", "ANTI_ICE_TOGGLE_ENG4", 0, 1)
                ),
            new SaitekEvent(
                SAITEK_EVENTS.SP_PITOT_HEAT_OFF,
                new SaitekFlightSimEvent("SwitchPanel", "PITOT_HEAT_OFF", "PITOT_HEAT_OFF", 0, 1)
                ),
            new SaitekEvent(
                SAITEK_EVENTS.SP_COWLING_SET_1_CLOSE,
                new SaitekFlightSimEvent("SwitchPanel", "COWLFLAP1_SET", "COWLFLAP1_SET", 0, 16383)
                ),
            new SaitekEvent(
                SAITEK_EVENTS.SP_COWLING_SET_2_CLOSE,
                new SaitekFlightSimEvent("SwitchPanel", "COWLFLAP2_SET", "COWLFLAP2_SET", 0, 16383)
                ),
            new SaitekEvent(
                SAITEK_EVENTS.SP_COWLING_SET_3_CLOSE,
                new SaitekFlightSimEvent("SwitchPanel", "COWLFLAP3_SET", "COWLFLAP3_SET", 0, 16383)
                ),
            new SaitekEvent(
                SAITEK_EVENTS.SP_COWLING_SET_4_CLOSE,
                new SaitekFlightSimEvent("SwitchPanel", "COWLFLAP4_SET", "COWLFLAP4_SET", 0, 16383)
                ),
            new SaitekEvent(
                SAITEK_EVENTS.SP_PANEL_LIGHTS_OFF,
                new SaitekFlightSimEvent("SwitchPanel", "PANEL_LIGHTS_OFF", "PANEL_LIGHTS_OFF", 0, 1)
                ),
            new SaitekEvent(
                SAITEK_EVENTS.SP_STROBE_OFF,
                new SaitekFlightSimEvent("SwitchPanel", "STROBES_OFF", "STROBES_OFF", 0, 1)
                ),
            new SaitekEvent(
                SAITEK_EVENTS.SP_LANDINGLIGHTS_OFF,
                new SaitekFlightSimEvent("SwitchPanel", "LANDING_LIGHTS_OFF", "LANDING_LIGHTS_OFF", 0, 1)
                ),
            new SaitekEvent(
                SAITEK_EVENTS.SP_BEACON_OFF,
                new SaitekFlightSimEvent("SwitchPanel", "BEACON_LIGHTS_OFF", "BEACON_LIGHTS_OFF", 0, 1)
                ),
            new SaitekEvent(
                SAITEK_EVENTS.SP_NAVLIGHTS_OFF,
                new SaitekFlightSimEvent("SwitchPanel", "NAV_LIGHTS_OFF", "NAV_LIGHTS_OFF", 0, 1)
                ),
            new SaitekEvent(
                SAITEK_EVENTS.SP_TAXILIGHTS_OFF,
                new SaitekFlightSimEvent("SwitchPanel", "TAXI_LIGHTS_OFF", "TAXI_LIGHTS_OFF", 0, 1)
                ),
            new SaitekEvent(
                SAITEK_EVENTS.SP_GEAR_DOWN,
                new SaitekFlightSimEvent("SwitchPanel", "GEAR_DOWN", "GEAR_DOWN", 0, 1)
                ),
            
            new SaitekEvent(
                SAITEK_EVENTS.SP_GEAR_UP,
                new SaitekFlightSimEvent("SwitchPanel", "GEAR_UP", "GEAR_UP", 0, 1)
                )
        };

        /// <summary>
        /// Names three colour codes with values 0 to 2. The gear lamps in SetDisplayBuffer are set
        /// by bit position rather than through these values.
        /// </summary>
        private enum LED_COLORS {
            RED = 0,
            GREEN = 1,
            YELLOW = 2
        }

        /// <summary>
        /// Single-bit masks into the integer built from each input report, one bit per switch
        /// position, so a position is active when its bit is set. In controller mode the enum value
        /// itself is passed as the MIDI note argument.
        /// </summary>
        private enum SPButtons {
            /// <summary>
            /// Selector positions are not in bit order: OFF, R and L sit at bits 13 to 15, while
            /// SEL_ALL and SEL_START sit at bits 0 and 1. All five are combined into
            /// SelectorBits[0].
            /// </summary>
            SEL_OFF = 1 << 13,   
            SEL_R = 1 << 14,     
            SEL_L = 1 << 15,     
            SEL_ALL = 1,       
            SEL_START = 1 << 1,  
            /// <summary>
            /// Bits 16 to 23 hold battery, alternator, avionics, fuel pump, de-ice, pitot heat,
            /// cowl and panel-light toggles, each handled by FireSwitchEvent.
            /// </summary>
            SWITCH_MASTER_BAT = 1 << 16,   
            SWITCH_MASTER_ALT = 1 << 17,   
            SWITCH_AVIONICS_MASTER = 1 << 18,   
            SWITCH_FUEL_PUMP = 1 << 19,    
            SWITCH_DEICE = 1 << 20,        
            SWITCH_PITOT_HEAT = 1 << 21,   
            SWITCH_COWL = 1 << 22,         
            SWITCH_PANEL_LIGHTS = 1 << 23, 
            /// <summary>
            /// Beacon, nav, strobe, taxi and landing lights occupy bits 8 to 12, apart from the
            /// panel-light bit at 23.
            /// </summary>
            SWITCH_BEACON_LIGHTS = 1 << 8,  
            SWITCH_NAV_LIGHTS = 1 << 9,    
            SWITCH_STROBE_LIGHTS = 1 << 10,
            SWITCH_TAXI_LIGHTS = 1 << 11,  
            SWITCH_LANDING_LIGHTS = 1 << 12,
            /// <summary>
            /// The gear lever reports two separate bits, up at bit 2 and down at bit 3.
            /// ProcessInput acts only when either bit turns on.
            /// </summary>
            GEAR_UP = 1 << 2,    
            GEAR_DOWN = 1 << 3,  
        }

        /// <summary>
        /// Bitmask of the previous report. ProcessInput compares against it to drop repeated
        /// reports and to find selector and gear edges, and updates it only at its very end. It
        /// starts at 0, so firstInput is what forces the first report through.
        /// </summary>
        private int lastInput;

        /// <summary>
        /// The three gear extension variables this panel offers. GetAvailableVariables hands out a
        /// list built from them.
        /// </summary>
        private SaitekVariable[] availableVars = new SaitekVariable[] {
            new SaitekVariable(SAITEK_VARIABLES.SP_GEAR_CENTER_PRECENT),
            new SaitekVariable(SAITEK_VARIABLES.SP_GEAR_LEFT_PRECENT),
            new SaitekVariable(SAITEK_VARIABLES.SP_GEAR_RIGHT_PRECENT),
        };

        /// <summary>
        /// Masks for selectors, indexed as in the ProcessInput loop. The constructor fills only
        /// index 0, with all five magneto positions. Index 1 stays 0, so its masked old and new
        /// values always compare equal, and only the firstInput branch reaches SetSelector for it,
        /// with a position of 0.
        /// </summary>
        private int[] SelectorBits = new int[2];

        /// <summary>
        /// Last masked value seen for each toggle switch, kept apart from lastInput. A missing key
        /// is seeded with -1, which no masked value can equal because those are 0 or a positive
        /// bit. As a result, the first call for each switch always counts as a change and sends its
        /// current position. Revive does not clear this dictionary, so after a revive only toggles
        /// that differ from the recorded value are sent again.
        /// </summary>
        private Dictionary<SPButtons, int> buttonState = new Dictionary<SPButtons, int>();


        /// <summary>
        /// Passes the device and capability flags to the base, then builds the magneto mask 8192 |
        /// 16384 | 32768 | 1 | 2 = 57347. Setting firstInput lets the first report pass the
        /// unchanged-input check in ProcessInput, so the selector and gear state are sent even if
        /// the report matches the initial lastInput of 0.
        /// </summary>
        public SwitchPanel(HidDevice device, bool hasDisplay, bool hasInput) : base (device, hasDisplay, hasInput) { 
            SelectorBits[0] = (int)(SPButtons.SEL_OFF | SPButtons.SEL_L | SPButtons.SEL_R | SPButtons.SEL_ALL | SPButtons.SEL_START);
            firstInput = true;
            firstOutput = true;
        }

        /// <summary>
        /// Re-arms the first-report flags so the next ProcessInput call sends the selector position
        /// and a set gear bit again. lastInput and buttonState are left untouched.
        /// </summary>
        protected override void Revive() {
            firstInput = true;
            firstOutput = true;
        }

        /// <summary>
        /// Zeros every byte of displayBuffer, byte 0 included, and writes the buffer to the device
        /// as a feature report, turning all gear lamps off. SetDisplayBuffer calls this when power
        /// goes away.
        /// </summary>
        protected override void ClearDisplay() {
            for (int i=0; i< displayBuffer.Length; i++) {
                displayBuffer[i] = 0;
            }
            device.WriteFeatureData(displayBuffer);
        }

        /// <summary>
        /// Builds the lamp state in displayBuffer without writing it to the device itself. It first
        /// tracks displayOn from power. The display switches on when the electrical master is on or
        /// the profile ignores power. It switches off, with one ClearDisplay write, the first time
        /// both conditions are false.
        /// </summary>
        protected override void SetDisplayBuffer() {
            if (!displayOn &&
                (dataStore.electricalMaster || profile.SaitekIgnorePower)) {
                displayOn = true;
            } else if (displayOn && !dataStore.electricalMaster &&
                !profile.SaitekIgnorePower) {
                // ClearDisplay runs only on the on-to-off transition, so the device gets one
                // blanking write rather than one per update while unpowered.
                displayOn = false;
                ClearDisplay();
                return;
            }

            // Reached with displayOn false only when the display was already off and power is
            // still absent; the buffer is left unchanged.
            if (!displayOn) {
                return;
            }

            // The buffer is rebuilt from zero on each call. A leg that has gone back to 0 percent,
            // or an aircraft without retractable gear, therefore ends with its lamps dark.
            for (int i = 0; i < displayBuffer.Length; i++) {
                displayBuffer[i] = 0;
            }
            // Bits 0, 1 and 2 are the green lamps for center, left and right gear; bits 3, 4 and 5
            // are the matching red lamps.
            byte gearIndicators = 0;
            // With fixed gear, the zeroed buffer is kept as is and no lamp is lit.
            if (dataStore.gearRetractable) {
                // Damage overrides the per-leg readings. All three red bits, 8 + 16 + 32 = 56, go
                // into byte 1, and the method returns before any percentage is checked.
                if (dataStore.gearDamage )
                {
                    //Damaged/too fast gear (red)
                    gearIndicators |= (byte)(1 << 3);
                    gearIndicators |= (byte)(1 << 4);
                    gearIndicators |= (byte)(1 << 5);
                    displayBuffer[1] = gearIndicators;
                    return;
                }


                
                // Each leg has three states. At exactly 0 percent both its bits stay clear. At 98
                // percent or more the green bit is set. Anything in between sets the red bit, so a
                // reading of 98.5 already shows green while 97 shows red.
                if (dataStore.gearCenterPercent == 0) {
                    // The mask works out to 254 & 247 = 246, clearing bits 0 and 3. Because
                    // gearIndicators starts at 0, this leaves the value unchanged and both center
                    // lamps off.
                    gearIndicators &= (Byte.MaxValue & ~(1 << 0)) & (Byte.MaxValue & ~(1 << 3));
                }
                else if (dataStore.gearCenterPercent >= 98.0) {
                    gearIndicators |= (1 << 0);  // green
                } else {
                    // Example: center at 50 percent sets bit 3, lighting the center red lamp.
                    gearIndicators |= (1 << 3); // red
                }

                // Left leg: green is bit 1 and red is bit 4.
                if (dataStore.gearLeftPercent == 0)
                {
                    // Same mask pattern as the center leg, clearing bits 1 and 4.
                    gearIndicators &= (Byte.MaxValue & ~(1 << 1)) & (Byte.MaxValue & ~(1 << 4));
                }
                else if (dataStore.gearLeftPercent >= 98.0)
                {
                    gearIndicators |= (1 << 1); // green
                }
                else
                {
                    gearIndicators |= (1 << 4); // red
                }

                // Right leg: green is bit 2 and red is bit 5.
                if (dataStore.gearRightPercent == 0)
                {
                    // Clears bits 2 and 5 for the right leg.
                    gearIndicators &= (Byte.MaxValue & ~(1 << 2)) & (Byte.MaxValue & ~(1 << 5));
                }
                else if (dataStore.gearRightPercent >= 98.0)
                {
                    gearIndicators |= (1 << 2); // green
                }
                else
                {
                    gearIndicators |= (1 << 5);  // red
                }

                // Worked example: center 100, left 60 and right 0 give bit 0 (green) plus bit 4
                // (red), so byte 1 becomes 0x11 = 17. Only byte 1 carries gear lamps; the rest of
                // the buffer stays zero.
                displayBuffer[1] = gearIndicators;





            }

        }

        /// <summary>
        /// Handles one raw input report. The report is folded into one integer and compared with
        /// lastInput, and identical reports are dropped unless firstInput is set. It then updates
        /// the selector, the thirteen toggle switches and the gear lever, in that order, and
        /// finally records the report. Each part decides on its own whether it changed, so one
        /// report can queue several events.
        /// </summary>
        protected override void ProcessInput(byte[] data) {
            // Every switch below is tested against this single integer using the SPButtons masks.
            int Inputs = GetIntFromInputBuffer(data);

            // With an unchanged report nothing below would send anything, since every check
            // compares against a previous value. firstInput lets the first report through even
            // when it equals the initial lastInput.
            if (!firstInput &&
                Inputs == lastInput) {
                return;
            }
            // Sends the selector position whenever its masked bits differ. For example, turning
            // from L to ALL changes the masked value from 32768 to 1, and SetSelector is called
            // with 1.
            for (int i = 0; i < 2; i++) {
                if (firstInput ||
                    (lastInput & SelectorBits[i]) != (Inputs & SelectorBits[i])) {
                    SetSelector(i, Inputs & SelectorBits[i]);
                }
            }

            // Each toggle is checked on every report that gets this far. FireSwitchEvent compares
            // against buttonState rather than lastInput, so these calls do not depend on
            // firstInput.
            FireSwitchEvent(Inputs, SPButtons.SWITCH_MASTER_BAT);
            FireSwitchEvent(Inputs, SPButtons.SWITCH_MASTER_ALT);
            FireSwitchEvent(Inputs, SPButtons.SWITCH_AVIONICS_MASTER);
            FireSwitchEvent(Inputs, SPButtons.SWITCH_FUEL_PUMP);
            FireSwitchEvent(Inputs, SPButtons.SWITCH_DEICE);
            FireSwitchEvent(Inputs, SPButtons.SWITCH_PITOT_HEAT);
            FireSwitchEvent(Inputs, SPButtons.SWITCH_COWL);
            FireSwitchEvent(Inputs, SPButtons.SWITCH_PANEL_LIGHTS);
            FireSwitchEvent(Inputs, SPButtons.SWITCH_BEACON_LIGHTS);
            FireSwitchEvent(Inputs, SPButtons.SWITCH_NAV_LIGHTS);
            FireSwitchEvent(Inputs, SPButtons.SWITCH_STROBE_LIGHTS);
            FireSwitchEvent(Inputs, SPButtons.SWITCH_TAXI_LIGHTS);
            FireSwitchEvent(Inputs, SPButtons.SWITCH_LANDING_LIGHTS);

            // Gear acts on rising edges only. A bit that turns on, or is already on at the first
            // report, sends one event; a bit that turns off sends nothing, since the lever's other
            // position has its own bit.
            if ((Inputs & (int)SPButtons.GEAR_DOWN) != (lastInput & (int)SPButtons.GEAR_DOWN) ||
                firstInput) { 
                // The masked value is either 0 or 8, so this test means the down bit is set.
                if ((Inputs & (int)SPButtons.GEAR_DOWN) > 0) {
                    // In controller mode a press and a release, velocity 127 then 0, are queued
                    // together with note argument 8, because the falling edge of this bit is never
                    // acted on.
                    if (myConfig.ControllerMode) {
                        MainWindow.Instance.EnqueueMIDIEvent(new MidiEvent(device.Attributes.ProductId, myConfig.channel, (int)SPButtons.GEAR_DOWN, 127));
                        MainWindow.Instance.EnqueueMIDIEvent(new MidiEvent(device.Attributes.ProductId, myConfig.channel, (int)SPButtons.GEAR_DOWN, 0));

                    } else {
                        // Otherwise the simulator gets SP_GEAR_DOWN with value 1, bound by default
                        // to GEAR_DOWN.
                        PanelHandler.Instance._SaitekEventQueue.Enqueue(new SaitekEvent(SAITEK_EVENTS.SP_GEAR_DOWN, 1));
                    }
                }
            }

            // Same rising-edge logic for the up bit, whose mask is 4.
            if ((Inputs & (int)SPButtons.GEAR_UP) != (lastInput & (int)SPButtons.GEAR_UP) ||
                firstInput) {
                if ((Inputs & (int)SPButtons.GEAR_UP) > 0) {
                    if (myConfig.ControllerMode) {
                        // Note argument 4 here, the GEAR_UP mask value.
                        MainWindow.Instance.EnqueueMIDIEvent(new MidiEvent(device.Attributes.ProductId, myConfig.channel, (int)SPButtons.GEAR_UP, 127));
                        MainWindow.Instance.EnqueueMIDIEvent(new MidiEvent(device.Attributes.ProductId, myConfig.channel, (int)SPButtons.GEAR_UP, 0));

                    } else {
                        // Queues SP_GEAR_UP with value 1, bound by default to GEAR_UP.
                        PanelHandler.Instance._SaitekEventQueue.Enqueue(new SaitekEvent(SAITEK_EVENTS.SP_GEAR_UP, 1));
                    }
                }
            }
            // These two assignments must stay after every comparison above. Moving them earlier
            // would make all edges look unchanged and lose the first-report sends.
            firstInput = false;
            lastInput = Inputs;
        }

        /// <summary>
        /// Turns a magneto selector position, passed as its masked bit value, into actions. In
        /// controller mode it sends a MIDI press and release with the position value as the note.
        /// Otherwise it loops over engines 1 to 4 and, for each engine dataStore reports as
        /// selected, queues the magneto or starter events for that position.
        /// </summary>
        private void SetSelector(int i, int position) {

            // Example: moving to START queues note 2 at 127 and then at 0, regardless of which
            // engines are selected.
            if (myConfig.ControllerMode) {
                MainWindow.Instance.EnqueueMIDIEvent(new MidiEvent(device.Attributes.ProductId, myConfig.channel, position, 127));
                MainWindow.Instance.EnqueueMIDIEvent(new MidiEvent(device.Attributes.ProductId, myConfig.channel, position, 0));

            } else {
                // Engines are numbered 1 to 4 to match IsEngineSelected and the numbered dataStore
                // fields; an unselected engine gets nothing.
                for (int EngNum = 1; EngNum <= 4; EngNum++) {
                    if (dataStore.IsEngineSelected(EngNum)) {
                        int offset = EngNum;
                        // evtNum stays 0 for L and R, which queue their events inline. It also
                        // stays 0 for a position that matches no case, such as 0 or two bits at
                        // once. The check before enqueuing skips all of these.
                        int evtNum = 0;

                        switch ((SPButtons)position) {
                            case SPButtons.SEL_OFF:
                                // Event numbers come from arithmetic on SAITEK_EVENTS. Each engine
                                // has five consecutive members, so engine n sits 5 * (n - 1) past
                                // engine 1. Example: engine 3 gives SP_MAG_OFF_1 + 10, which is
                                // SP_MAG_OFF_3 only while the enum keeps that layout.
                                evtNum = (int)SAITEK_EVENTS.SP_MAG_OFF_1 + ((offset - 1) * 5);
                                break;
                            case SPButtons.SEL_L:
                                // Left-only is reached with per-magneto events plus the current
                                // simulator state. SP_MAG_R is sent when the right magneto is on,
                                // and SP_MAG_L when the left one is off. This pairing reaches
                                // left-only only if each event flips its own magneto, so these
                                // conditions must stay in step with the dataStore fields they
                                // read.
                                switch (offset) {
                                    case 1:
                                        if (dataStore.rightMagnetoOn_1)
                                        {
                                            // Engine 1's left-select case; engines 2 to 4 repeat
                                            // it with their own fields and events.
                                            PanelHandler.Instance._SaitekEventQueue.Enqueue(new SaitekEvent(SAITEK_EVENTS.SP_MAG_R_1, 1));
                                        }
                                        if (!dataStore.leftMagnetoOn_1)
                                        {
                                            PanelHandler.Instance._SaitekEventQueue.Enqueue(new SaitekEvent(SAITEK_EVENTS.SP_MAG_L_1, 1));
                                        }
                                        break;
                                    case 2:
                                        if (dataStore.rightMagnetoOn_2)
                                        {
                                            PanelHandler.Instance._SaitekEventQueue.Enqueue(new SaitekEvent(SAITEK_EVENTS.SP_MAG_R_2, 1));
                                        }
                                        if (!dataStore.leftMagnetoOn_2)
                                        {
                                            PanelHandler.Instance._SaitekEventQueue.Enqueue(new SaitekEvent(SAITEK_EVENTS.SP_MAG_L_2, 1));
                                        }
                                        break;
                                    case 3:
                                        if (dataStore.rightMagnetoOn_3)
                                        {
                                            PanelHandler.Instance._SaitekEventQueue.Enqueue(new SaitekEvent(SAITEK_EVENTS.SP_MAG_R_3, 1));
                                        }
                                        if (!dataStore.leftMagnetoOn_3)
                                        {
                                            PanelHandler.Instance._SaitekEventQueue.Enqueue(new SaitekEvent(SAITEK_EVENTS.SP_MAG_L_3, 1));
                                        }
                                        break;
                                    case 4:
                                        if (dataStore.rightMagnetoOn_4)
                                        {
                                            PanelHandler.Instance._SaitekEventQueue.Enqueue(new SaitekEvent(SAITEK_EVENTS.SP_MAG_R_4, 1));
                                        }
                                        if (!dataStore.leftMagnetoOn_4)
                                        {
                                            PanelHandler.Instance._SaitekEventQueue.Enqueue(new SaitekEvent(SAITEK_EVENTS.SP_MAG_L_4, 1));
                                        }
                                        break;
                                }
                                break;
                            case SPButtons.SEL_R:

                                // Mirror of the L case. The left magneto's event is sent when it
                                // is on and the right magneto's event when it is off, leaving only
                                // the right magneto running.
                                switch (offset) {
                                    case 1:
                                        if (dataStore.leftMagnetoOn_1)
                                        {
                                            PanelHandler.Instance._SaitekEventQueue.Enqueue(new SaitekEvent(SAITEK_EVENTS.SP_MAG_L_1, 1));
                                        }
                                        if (!dataStore.rightMagnetoOn_1)
                                        {
                                            PanelHandler.Instance._SaitekEventQueue.Enqueue(new SaitekEvent(SAITEK_EVENTS.SP_MAG_R_1, 1));
                                        }
                                        break;
                                    case 2:
                                        if (dataStore.leftMagnetoOn_2)
                                        {
                                            PanelHandler.Instance._SaitekEventQueue.Enqueue(new SaitekEvent(SAITEK_EVENTS.SP_MAG_L_2, 1));
                                        }
                                        if (!dataStore.rightMagnetoOn_2)
                                        {
                                            PanelHandler.Instance._SaitekEventQueue.Enqueue(new SaitekEvent(SAITEK_EVENTS.SP_MAG_R_2, 1));
                                        }
                                        break;
                                    case 3:
                                        if (dataStore.leftMagnetoOn_3)
                                        {
                                            PanelHandler.Instance._SaitekEventQueue.Enqueue(new SaitekEvent(SAITEK_EVENTS.SP_MAG_L_3, 1));
                                        }
                                        if (!dataStore.rightMagnetoOn_3)
                                        {
                                            PanelHandler.Instance._SaitekEventQueue.Enqueue(new SaitekEvent(SAITEK_EVENTS.SP_MAG_R_3, 1));
                                        }
                                        break;
                                    case 4:
                                        if (dataStore.leftMagnetoOn_4)
                                        {
                                            PanelHandler.Instance._SaitekEventQueue.Enqueue(new SaitekEvent(SAITEK_EVENTS.SP_MAG_L_4, 1));
                                        }
                                        if (!dataStore.rightMagnetoOn_4)
                                        {
                                            PanelHandler.Instance._SaitekEventQueue.Enqueue(new SaitekEvent(SAITEK_EVENTS.SP_MAG_R_4, 1));
                                        }
                                        break;
                                }
                                break;
                            case SPButtons.SEL_ALL:
                                // Example: engine 2 gives SP_MAG_ALL_1 + 5, the ALL member of
                                // engine 2's block.
                                evtNum = (int)SAITEK_EVENTS.SP_MAG_ALL_1 + ((offset - 1) * 5);
                                break;
                            case SPButtons.SEL_START:
                                // Starter event for the engine, for example SP_STARTERS_ON_1 + 15
                                // for engine 4. By default it binds to a TOGGLE_STARTER event with
                                // value 1.
                                evtNum = (int)SAITEK_EVENTS.SP_STARTERS_ON_1 + ((offset - 1) * 5);
                                break;
                        }

                        // Runs once per selected engine, so with engines 1 and 2 selected, a move
                        // to ALL queues two events.
                        if (evtNum > 0) {
                            PanelHandler.Instance._SaitekEventQueue.Enqueue(new SaitekEvent((SAITEK_EVENTS)evtNum, 1));
                        }
                    }

                }
            }

        }

        /// <summary>
        /// Sends a toggle switch's new position when it differs from the last one recorded for that
        /// switch. In controller mode it queues a single MIDI event, 127 when the bit is set and 0
        /// when it is cleared, and returns. Otherwise it queues only the simulator events needed to
        /// match the switch, reading dataStore to skip systems already in that state. Several ON
        /// and OFF events share one toggle binding, so sending them blindly would invert the
        /// system.
        /// </summary>
        private void FireSwitchEvent(int Inputs, SPButtons Btn) {
            if (!buttonState.ContainsKey(Btn)) {
                buttonState.Add(Btn, -1);
            }
            // thisState is 0 or the switch's own bit, for example 65536 for the battery switch
            // when it is on.
            int thisState = Inputs & (int)Btn;
            if (thisState != buttonState[Btn]) {
                // The new state is stored before anything is queued, so the early controller-mode
                // returns below still record it.
                buttonState[Btn] = thisState;
                if (thisState > 0) {

                    // Only one MIDI event per edge is sent here, unlike the gear lever and
                    // selector, because the switch's off edge arrives later as its own 0 event.
                    if (myConfig.ControllerMode) {
                        MainWindow.Instance.EnqueueMIDIEvent(new MidiEvent(device.Attributes.ProductId, myConfig.channel, (int)Btn, 127));
                        // Returning here skips the simulator branch, so in controller mode this
                        // switch never touches the SaitekEvent queue.
                        return;
                    }


                    switch (Btn) {
                        case SPButtons.SWITCH_MASTER_BAT:
                            // TOGGLE_MASTER_BATTERY is bound to both ON and OFF, so the ON event
                            // is sent only while the simulator reports the master off.
                            if (!dataStore.electricalMaster) {
                                PanelHandler.Instance._SaitekEventQueue.Enqueue(new SaitekEvent(SAITEK_EVENTS.SP_MASTER_BATTERY_ON));
                            }
                            break;
                        case SPButtons.SWITCH_MASTER_ALT:
                            // Per-engine systems need both conditions: the engine is selected and
                            // its alternator is off. Example: with engines 1 and 3 selected and
                            // only alternator 1 already on, one event goes out, for alternator 3.
                            if (!dataStore.masterAlternator_1 &&
                                dataStore.IsEngineSelected(1)) {
                                PanelHandler.Instance._SaitekEventQueue.Enqueue(new SaitekEvent(SAITEK_EVENTS.SP_MASTER_ALTERNATOR_1_ON));
                            }
                            if (!dataStore.masterAlternator_2 &&
                                dataStore.IsEngineSelected(2)) {
                                PanelHandler.Instance._SaitekEventQueue.Enqueue(new SaitekEvent(SAITEK_EVENTS.SP_MASTER_ALTERNATOR_2_ON));
                            }
                            if (!dataStore.masterAlternator_3 &&
                                dataStore.IsEngineSelected(3)) {
                                PanelHandler.Instance._SaitekEventQueue.Enqueue(new SaitekEvent(SAITEK_EVENTS.SP_MASTER_ALTERNATOR_3_ON));
                            }
                            if (!dataStore.masterAlternator_4 &&
                                dataStore.IsEngineSelected(4)) {
                                PanelHandler.Instance._SaitekEventQueue.Enqueue(new SaitekEvent(SAITEK_EVENTS.SP_MASTER_ALTERNATOR_4_ON));
                            }
                            break;
                        case SPButtons.SWITCH_AVIONICS_MASTER:
                            if (!dataStore.avionicsMaster) {
                                PanelHandler.Instance._SaitekEventQueue.Enqueue(new SaitekEvent(SAITEK_EVENTS.SP_MASTER_AVIONICS_ON));
                            }
                            break;
                        case SPButtons.SWITCH_FUEL_PUMP:
                            // Fuel pumps follow the same per-engine pattern as the alternators,
                            // since their ON and OFF events also share one toggle binding.
                            if (!dataStore.fuelPump_1 &&
                                dataStore.IsEngineSelected(1)) {
                                PanelHandler.Instance._SaitekEventQueue.Enqueue(new SaitekEvent(SAITEK_EVENTS.SP_FUEL_PUMP_1_ON));
                            }
                            if (!dataStore.fuelPump_2 &&
                                dataStore.IsEngineSelected(2)) {
                                PanelHandler.Instance._SaitekEventQueue.Enqueue(new SaitekEvent(SAITEK_EVENTS.SP_FUEL_PUMP_2_ON));
                            }
                            if (!dataStore.fuelPump_3 &&
                                dataStore.IsEngineSelected(3)) {
                                PanelHandler.Instance._SaitekEventQueue.Enqueue(new SaitekEvent(SAITEK_EVENTS.SP_FUEL_PUMP_3_ON));
                            }
                            if (!dataStore.fuelPump_4 &&
                                dataStore.IsEngineSelected(4)) {
                                PanelHandler.Instance._SaitekEventQueue.Enqueue(new SaitekEvent(SAITEK_EVENTS.SP_FUEL_PUMP_4_ON));
                            }
                            break;
                        case SPButtons.SWITCH_DEICE:
                            // Structural and propeller de-ice are not filtered by engine
                            // selection, and the propeller check reads only prop1Deice. Engine
                            // anti-ice events are filtered per selected engine.
                            if (!dataStore.structDeice) {
                                PanelHandler.Instance._SaitekEventQueue.Enqueue(new SaitekEvent(SAITEK_EVENTS.SP_DEICE_ON));
                            }
                            if (!dataStore.prop1Deice) {
                                PanelHandler.Instance._SaitekEventQueue.Enqueue(new SaitekEvent(SAITEK_EVENTS.SP_DEICE_PROPELLER_ON));
                            }
                            if (!dataStore.engine1Deice &&
                                dataStore.IsEngineSelected(1)) {
                                PanelHandler.Instance._SaitekEventQueue.Enqueue(new SaitekEvent(SAITEK_EVENTS.SP_DEICE_ENGINE_1_ON));
                            }
                            if (!dataStore.engine2Deice &&
                                dataStore.IsEngineSelected(2)) {
                                PanelHandler.Instance._SaitekEventQueue.Enqueue(new SaitekEvent(SAITEK_EVENTS.SP_DEICE_ENGINE_2_ON));
                            }
                            if (!dataStore.engine3Deice &&
                                dataStore.IsEngineSelected(3)) {
                                PanelHandler.Instance._SaitekEventQueue.Enqueue(new SaitekEvent(SAITEK_EVENTS.SP_DEICE_ENGINE_3_ON));
                            }
                            if (!dataStore.engine4Deice &&
                                dataStore.IsEngineSelected(4)) {
                                PanelHandler.Instance._SaitekEventQueue.Enqueue(new SaitekEvent(SAITEK_EVENTS.SP_DEICE_ENGINE_4_ON));
                            }
                            break;
                        case SPButtons.SWITCH_PITOT_HEAT:
                            // Pitot heat, panel lights and the exterior lights have separate ON
                            // and OFF bindings, so their events are sent without checking
                            // simulator state.
                            PanelHandler.Instance._SaitekEventQueue.Enqueue(new SaitekEvent(SAITEK_EVENTS.SP_PITOT_HEAT_ON));
                            break;
                        case SPButtons.SWITCH_COWL:
                            // Opens only the flaps that the simulator reports closed on selected
                            // engines, passing the open value as the event's second argument.
                            if (!dataStore.cowlFlap1Open &&
                                dataStore.IsEngineSelected(1)) {
                                // Opening the cowl flaps sends 16383 and closing sends 0, within
                                // the binding range of 0 to 16383.
                                PanelHandler.Instance._SaitekEventQueue.Enqueue(new SaitekEvent(SAITEK_EVENTS.SP_COWLING_SET_1_OPEN, 16383));
                            }
                            if (!dataStore.cowlFlap2Open &&
                                dataStore.IsEngineSelected(2)) {
                                PanelHandler.Instance._SaitekEventQueue.Enqueue(new SaitekEvent(SAITEK_EVENTS.SP_COWLING_SET_2_OPEN, 16383));
                            }
                            if (!dataStore.cowlFlap3Open &&
                                dataStore.IsEngineSelected(3)) {
                                PanelHandler.Instance._SaitekEventQueue.Enqueue(new SaitekEvent(SAITEK_EVENTS.SP_COWLING_SET_3_OPEN, 16383));
                            }
                            if (!dataStore.cowlFlap4Open &&
                                dataStore.IsEngineSelected(4)) {
                                PanelHandler.Instance._SaitekEventQueue.Enqueue(new SaitekEvent(SAITEK_EVENTS.SP_COWLING_SET_4_OPEN, 16383));
                            }
                            break;
                        case SPButtons.SWITCH_PANEL_LIGHTS:
                            PanelHandler.Instance._SaitekEventQueue.Enqueue(new SaitekEvent(SAITEK_EVENTS.SP_PANEL_LIGHTS_ON));
                            break;
                        case SPButtons.SWITCH_BEACON_LIGHTS:
                            PanelHandler.Instance._SaitekEventQueue.Enqueue(new SaitekEvent(SAITEK_EVENTS.SP_BEACON_ON));
                            break;
                        case SPButtons.SWITCH_NAV_LIGHTS:
                            PanelHandler.Instance._SaitekEventQueue.Enqueue(new SaitekEvent(SAITEK_EVENTS.SP_NAVLIGHTS_ON));
                            break;
                        case SPButtons.SWITCH_STROBE_LIGHTS:
                            PanelHandler.Instance._SaitekEventQueue.Enqueue(new SaitekEvent(SAITEK_EVENTS.SP_STROBE_ON));
                            break;
                        case SPButtons.SWITCH_TAXI_LIGHTS:
                            PanelHandler.Instance._SaitekEventQueue.Enqueue(new SaitekEvent(SAITEK_EVENTS.SP_TAXILIGHTS_ON));
                            break;
                        case SPButtons.SWITCH_LANDING_LIGHTS:
                            PanelHandler.Instance._SaitekEventQueue.Enqueue(new SaitekEvent(SAITEK_EVENTS.SP_LANDINGLIGHTS_ON));
                            break;

                    }
                } else { 
                    // Switch turned off: the reverse of the branch above, with each system's OFF
                    // event sent only where dataStore shows that system on.
                    if (myConfig.ControllerMode) {
                        MainWindow.Instance.EnqueueMIDIEvent(new MidiEvent(device.Attributes.ProductId, myConfig.channel, (int)Btn, 0));
                        return;
                    }

                    switch (Btn) {
                        case SPButtons.SWITCH_MASTER_BAT:
                            // Example: if the battery switch moves down while electricalMaster is
                            // already false, nothing is queued. This keeps the shared toggle
                            // binding from switching the battery back on.
                            if (dataStore.electricalMaster) {
                                PanelHandler.Instance._SaitekEventQueue.Enqueue(new SaitekEvent(SAITEK_EVENTS.SP_MASTER_BATTERY_OFF));
                            }
                            break;
                        case SPButtons.SWITCH_MASTER_ALT:
                            if (dataStore.masterAlternator_1 &&
                                dataStore.IsEngineSelected(1)) {
                                PanelHandler.Instance._SaitekEventQueue.Enqueue(new SaitekEvent(SAITEK_EVENTS.SP_MASTER_ALTERNATOR_1_OFF));
                            }
                            if (dataStore.masterAlternator_2 &&
                                dataStore.IsEngineSelected(2)) {
                                PanelHandler.Instance._SaitekEventQueue.Enqueue(new SaitekEvent(SAITEK_EVENTS.SP_MASTER_ALTERNATOR_2_OFF));
                            }
                            if (dataStore.masterAlternator_3 &&
                                dataStore.IsEngineSelected(3)) {
                                PanelHandler.Instance._SaitekEventQueue.Enqueue(new SaitekEvent(SAITEK_EVENTS.SP_MASTER_ALTERNATOR_3_OFF));
                            }
                            if (dataStore.masterAlternator_4 &&
                                dataStore.IsEngineSelected(4)) {
                                PanelHandler.Instance._SaitekEventQueue.Enqueue(new SaitekEvent(SAITEK_EVENTS.SP_MASTER_ALTERNATOR_4_OFF));
                            }
                            break;
                        case SPButtons.SWITCH_AVIONICS_MASTER:
                            if (dataStore.avionicsMaster) {
                                PanelHandler.Instance._SaitekEventQueue.Enqueue(new SaitekEvent(SAITEK_EVENTS.SP_MASTER_AVIONICS_OFF));
                            }
                            break;
                        case SPButtons.SWITCH_FUEL_PUMP:
                            if (dataStore.fuelPump_1 &&
                                dataStore.IsEngineSelected(1)) {
                                PanelHandler.Instance._SaitekEventQueue.Enqueue(new SaitekEvent(SAITEK_EVENTS.SP_FUEL_PUMP_1_OFF));
                            }
                            if (dataStore.fuelPump_2 &&
                                dataStore.IsEngineSelected(2)) {
                                PanelHandler.Instance._SaitekEventQueue.Enqueue(new SaitekEvent(SAITEK_EVENTS.SP_FUEL_PUMP_2_OFF));
                            }
                            if (dataStore.fuelPump_3 &&
                                dataStore.IsEngineSelected(3)) {
                                PanelHandler.Instance._SaitekEventQueue.Enqueue(new SaitekEvent(SAITEK_EVENTS.SP_FUEL_PUMP_3_OFF));
                            }
                            if (dataStore.fuelPump_4 &&
                                dataStore.IsEngineSelected(4)) {
                                PanelHandler.Instance._SaitekEventQueue.Enqueue(new SaitekEvent(SAITEK_EVENTS.SP_FUEL_PUMP_4_OFF));
                            }
                            break;
                        case SPButtons.SWITCH_DEICE:
                            if (dataStore.structDeice) {
                                PanelHandler.Instance._SaitekEventQueue.Enqueue(new SaitekEvent(SAITEK_EVENTS.SP_DEICE_OFF));
                            }
                            if (dataStore.prop1Deice) {
                                PanelHandler.Instance._SaitekEventQueue.Enqueue(new SaitekEvent(SAITEK_EVENTS.SP_DEICE_PROPELLER_OFF));
                            }
                            if (dataStore.engine1Deice &&
                                dataStore.IsEngineSelected(1)) {
                                PanelHandler.Instance._SaitekEventQueue.Enqueue(new SaitekEvent(SAITEK_EVENTS.SP_DEICE_ENGINE_1_OFF));
                            }
                            if (dataStore.engine2Deice &&
                                dataStore.IsEngineSelected(2)) {
                                PanelHandler.Instance._SaitekEventQueue.Enqueue(new SaitekEvent(SAITEK_EVENTS.SP_DEICE_ENGINE_2_OFF));
                            }
                            if (dataStore.engine3Deice &&
                                dataStore.IsEngineSelected(3)) {
                                PanelHandler.Instance._SaitekEventQueue.Enqueue(new SaitekEvent(SAITEK_EVENTS.SP_DEICE_ENGINE_3_OFF));
                            }
                            if (dataStore.engine4Deice &&
                                dataStore.IsEngineSelected(4)) {
                                PanelHandler.Instance._SaitekEventQueue.Enqueue(new SaitekEvent(SAITEK_EVENTS.SP_DEICE_ENGINE_4_OFF));
                            }
                            break;
                        case SPButtons.SWITCH_PITOT_HEAT:
                            PanelHandler.Instance._SaitekEventQueue.Enqueue(new SaitekEvent(SAITEK_EVENTS.SP_PITOT_HEAT_OFF));
                            break;
                        case SPButtons.SWITCH_COWL:
                            // Closing sends 0 to each open flap on a selected engine.
                            if (dataStore.cowlFlap1Open &&
                                dataStore.IsEngineSelected(1)) {
                                PanelHandler.Instance._SaitekEventQueue.Enqueue(new SaitekEvent(SAITEK_EVENTS.SP_COWLING_SET_1_CLOSE, 0));
                            }
                            if (dataStore.cowlFlap2Open &&
                                dataStore.IsEngineSelected(2)) {
                                PanelHandler.Instance._SaitekEventQueue.Enqueue(new SaitekEvent(SAITEK_EVENTS.SP_COWLING_SET_2_CLOSE, 0));
                            }
                            if (dataStore.cowlFlap3Open &&
                                dataStore.IsEngineSelected(3)) {
                                PanelHandler.Instance._SaitekEventQueue.Enqueue(new SaitekEvent(SAITEK_EVENTS.SP_COWLING_SET_3_CLOSE, 0));
                            }
                            if (dataStore.cowlFlap4Open &&
                                dataStore.IsEngineSelected(4)) {
                                PanelHandler.Instance._SaitekEventQueue.Enqueue(new SaitekEvent(SAITEK_EVENTS.SP_COWLING_SET_4_CLOSE, 0));
                            }
                            break;
                        case SPButtons.SWITCH_PANEL_LIGHTS:
                            PanelHandler.Instance._SaitekEventQueue.Enqueue(new SaitekEvent(SAITEK_EVENTS.SP_PANEL_LIGHTS_OFF));
                            break;
                        case SPButtons.SWITCH_BEACON_LIGHTS:
                            PanelHandler.Instance._SaitekEventQueue.Enqueue(new SaitekEvent(SAITEK_EVENTS.SP_BEACON_OFF));
                            break;
                        case SPButtons.SWITCH_NAV_LIGHTS:
                            PanelHandler.Instance._SaitekEventQueue.Enqueue(new SaitekEvent(SAITEK_EVENTS.SP_NAVLIGHTS_OFF));
                            break;
                        case SPButtons.SWITCH_STROBE_LIGHTS:
                            PanelHandler.Instance._SaitekEventQueue.Enqueue(new SaitekEvent(SAITEK_EVENTS.SP_STROBE_OFF));
                            break;
                        case SPButtons.SWITCH_TAXI_LIGHTS:
                            PanelHandler.Instance._SaitekEventQueue.Enqueue(new SaitekEvent(SAITEK_EVENTS.SP_TAXILIGHTS_OFF));
                            break;
                        case SPButtons.SWITCH_LANDING_LIGHTS:
                            PanelHandler.Instance._SaitekEventQueue.Enqueue(new SaitekEvent(SAITEK_EVENTS.SP_LANDINGLIGHTS_OFF));
                            break;
                    }
                }

            }
            

        }

        /// <summary>
        /// Builds a fresh List from defaultEvents on each call, so callers can add or remove
        /// entries without affecting the array.
        /// </summary>
        public override List<SaitekEvent> GetDefaultAssignments() {
            return defaultEvents.ToList();
        }

        /// <summary>
        /// Blanks the lamps from byte 1 onward, leaving byte 0 as it was, then marks displayOn
        /// false and writes the buffer. The next SetDisplayBuffer call with power present switches
        /// the display back on.
        /// </summary>
        protected override void TurnOffDisplay() {
            for (int i=1; i < displayBuffer.Length; i++ ) {
                displayBuffer[i] = 0;
            }
            displayOn = false;
            device.WriteFeatureData(displayBuffer);
        }

        protected override void ShutDown() {
        }

        /// <summary>
        /// Builds a new list of the three gear variables on each call.
        /// </summary>
        public override List<SaitekVariable> GetAvailableVariables() {
            return availableVars.ToList();
        }
    }
}
