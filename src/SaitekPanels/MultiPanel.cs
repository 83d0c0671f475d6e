/*
 * Drives a HID panel that has a five-position selector, a rotary encoder, autopilot buttons, flap
 * and trim switches, two five-digit readouts and a row of mode backlights. ProcessInput reads each
 * input report and turns changes in it into output. When myConfig.ControllerMode is set that
 * output is MIDI events; otherwise it is SaitekEvent items on the shared PanelHandler queue. Every
 * edge is found by comparing against lastInput, so lastInput is saved only after all checks have
 * run. SetDisplayBuffer fills displayBuffer from dataStore for the current dial, and ClearDisplay
 * and TurnOffDisplay write that buffer to the device. Two 200 ms timers measure how fast the
 * encoder and trim wheel move and raise RotSpeed and TrimSpeed, which multiply the events sent on
 * each release.
 */
using HidLibrary;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Timers;
using System.Windows;

namespace TormeLia.SaitekPanels
{
    /// <summary>
    /// Relies on SaitekPanel members such as displayBuffer, dataStore, profile, myConfig, device,
    /// SingleClickEncoders and the firstInput, firstOutput and forceDisplayUpdate flags, and
    /// overrides its display, input and lifecycle methods.
    /// </summary>
    class MultiPanel : SaitekPanel
    {
        /// <summary>
        /// Bit masks for the integer read from each input report. The five SEL_ values are selector
        /// positions, and ROT_UP and ROT_DOWN are encoder pulses. In controller mode these masks
        /// are also sent as MIDI note numbers.
        /// </summary>
        private enum MPButtons
        {
            SEL_ALT = 65536,
            SEL_VS = 131072,
            SEL_IAS = 262144,
            SEL_HDG = 524288,
            SEL_CRS = 1048576,
            BTN_AP = 8388608,
            BTN_HDG = 256,
            BTN_NAV = 512,
            BTN_IAS = 1024,
            BTN_ALT = 2048,
            BTN_VS = 4096,
            BTN_APR = 8192,
            BTN_REV = 16384,
            ROT_UP = 2097152,
            ROT_DOWN = 4194304,
            AT_ARM = 32768,
            FLAPS_UP = 1,
            FLAPS_DOWN = 2,
            TRIM_UP = 8,
            TRIM_DOWN = 4
        }

        /// <summary>
        /// Backlight bits for displayBuffer[11]. SetDisplayBuffer builds the same values from
        /// literal numbers, so the two must stay in step.
        /// </summary>
        private enum MPLights
        {
            AP_L = 1,
            HDG_L = 2,
            NAV_L = 4,
            IAS_L = 8,
            ALT_L = 16,
            VS_L = 32,
            APR_L = 64,
            REV_L = 128
        }

        /// <summary>
        /// Which value the selector points at. dials[0] holds the current one and decides what the
        /// readouts show and which events the encoder sends.
        /// </summary>
        private enum DIAL_POSITIONS
        {
            ALT,
            VS,
            IAS,
            HDG,
            CRS
        }

        /// <summary>
        /// Default mapping from each panel event to a simulator event name and description.
        /// GetDefaultAssignments hands out a new list holding these same objects.
        /// </summary>
        private SaitekEvent[] defaultEvents = {
            new SaitekEvent(SAITEK_EVENTS.MP_AP_TOGGLE,
                new SaitekFlightSimEvent("MultiPanel", "AP_MASTER", "Toggles AP on/off", 0, 1)),
            new SaitekEvent(SAITEK_EVENTS.MP_AP_ALT_TOGGLE,
                new SaitekFlightSimEvent("MultiPanel", "AP_PANEL_ALTITUDE_HOLD", "Toggles altitude hold mode on/off", 0, 1)),
            new SaitekEvent(SAITEK_EVENTS.MP_AP_HDG_TOGGLE,
                new SaitekFlightSimEvent("MultiPanel", "AP_PANEL_HEADING_HOLD", "Toggles heading hold mode on/off", 0, 1)),
            new SaitekEvent(SAITEK_EVENTS.MP_AP_IAS_TOGGLE,
                new SaitekFlightSimEvent("MultiPanel", "AP_PANEL_SPEED_HOLD", "Toggles airspeed hold mode", 0, 1)),
            new SaitekEvent(SAITEK_EVENTS.MP_AP_VS_TOGGLE,
                new SaitekFlightSimEvent("MultiPanel", "AP_ATT_HOLD", "Toggle attitude hold mode", 0, 1)),
            new SaitekEvent(SAITEK_EVENTS.MP_AP_WINGLEVEL_TOGGLE,
                new SaitekFlightSimEvent("MultiPanel", "AP_WING_LEVELER_OFF", "Turns off wing leveler mode", 0, 1)),
            new SaitekEvent(SAITEK_EVENTS.MP_AP_APR_TOGGLE,
                new SaitekFlightSimEvent("MultiPanel", "AP_APR_HOLD", "Toggles approach hold (localizer and glide-slope)", 0, 1)),
            new SaitekEvent(SAITEK_EVENTS.MP_AP_NAV_TOGGLE,
                new SaitekFlightSimEvent("MultiPanel", "AP_NAV1_HOLD", "Toggles the nav hold mode", 0, 1)),
            new SaitekEvent(SAITEK_EVENTS.MP_AP_REV_TOGGLE,
                new SaitekFlightSimEvent("MultiPanel", "AP_BC_HOLD", "Toggles the backcourse mode for the localizer hold", 0, 1)),
            new SaitekEvent(SAITEK_EVENTS.MP_AT_ON,
                new SaitekFlightSimEvent("MultiPanel", "", "", 0, 1)),
            new SaitekEvent(SAITEK_EVENTS.MP_AT_OFF,
                new SaitekFlightSimEvent("MultiPanel", "", "", 0, 1)),
            new SaitekEvent(SAITEK_EVENTS.MP_AT_TOGGLE,
                new SaitekFlightSimEvent("MultiPanel", "AUTO_THROTTLE_ARM", "Toggles autothrottle arming mode", 0, 1)),
            new SaitekEvent(SAITEK_EVENTS.MP_FLAPS_UP,
                new SaitekFlightSimEvent("MultiPanel", "FLAPS_DECR", "Decrements flap handle position", 0, 1)),
            new SaitekEvent(SAITEK_EVENTS.MP_FLAPS_DOWN,
                new SaitekFlightSimEvent("MultiPanel", "FLAPS_INCR", "Increments flap handle position", 0, 1)),
            new SaitekEvent(SAITEK_EVENTS.MP_TRIM_UP,
                new SaitekFlightSimEvent("MultiPanel", "ELEV_TRIM_UP", "Increment elevator trim up", 0, 1)),
            new SaitekEvent(SAITEK_EVENTS.MP_TRIM_DOWN,
                new SaitekFlightSimEvent("MultiPanel", "ELEV_TRIM_DN", "Increments elevator trim down", 0, 1)),
            new SaitekEvent(SAITEK_EVENTS.MP_ALTSEL_UP,
                new SaitekFlightSimEvent("MultiPanel", "AP_ALT_VAR_INC", "Increments reference altitude", 0, 1)),
            new SaitekEvent(SAITEK_EVENTS.MP_ALTSEL_DOWN,
                new SaitekFlightSimEvent("MultiPanel", "AP_ALT_VAR_DEC", "Decrements reference altitude", 0, 1)),
            new SaitekEvent(SAITEK_EVENTS.MP_VSSEL_UP,
                new SaitekFlightSimEvent("MultiPanel", "AP_VS_VAR_INC", "Increments vertical speed reference ", 0, 1)),
            new SaitekEvent(SAITEK_EVENTS.MP_VSSEL_DOWN,
                new SaitekFlightSimEvent("MultiPanel", "AP_VS_VAR_DEC", "Decrements vertical speed reference", 0, 1)),
            new SaitekEvent(SAITEK_EVENTS.MP_IASSEL_UP,
                new SaitekFlightSimEvent("MultiPanel", "AP_SPD_VAR_INC", "", 0, 1)),
             new SaitekEvent(SAITEK_EVENTS.MP_IASSEL_DOWN,
                new SaitekFlightSimEvent("MultiPanel", "AP_SPD_VAR_DEC", "", 0, 1)),
            new SaitekEvent(SAITEK_EVENTS.MP_HDGSEL_UP,
                new SaitekFlightSimEvent("MultiPanel", "HEADING_BUG_INC", "", 0, 1)),
             new SaitekEvent(SAITEK_EVENTS.MP_HDGSEL_DOWN,
                new SaitekFlightSimEvent("MultiPanel", "HEADING_BUG_DEC", "", 0, 1)),
            new SaitekEvent(SAITEK_EVENTS.MP_CRSSEL_UP,
                new SaitekFlightSimEvent("MultiPanel", "VOR1_OBI_INC", "", 0, 1)),
             new SaitekEvent(SAITEK_EVENTS.MP_CRSSEL_DOWN,
                new SaitekFlightSimEvent("MultiPanel", "VOR1_OBI_DEC", "", 0, 1))
        };

        /// <summary>
        /// Variables this panel exposes, returned as a new list by GetAvailableVariables.
        /// </summary>
        private SaitekVariable[] availableVars = {
            new SaitekVariable(SAITEK_VARIABLES.MP_ALT_SEL),
            new SaitekVariable(SAITEK_VARIABLES.MP_VS_SEL),
            new SaitekVariable(SAITEK_VARIABLES.MP_IAS_SEL),
            new SaitekVariable(SAITEK_VARIABLES.MP_HDG_SEL),
            new SaitekVariable(SAITEK_VARIABLES.MP_CRS_SEL),
            new SaitekVariable(SAITEK_VARIABLES.MP_AP_MASTER_STATE),
            new SaitekVariable(SAITEK_VARIABLES.MP_AP_HDG_STATE),
            new SaitekVariable(SAITEK_VARIABLES.MP_AP_NAV_STATE),
            new SaitekVariable(SAITEK_VARIABLES.MP_AP_IAS_STATE),
            new SaitekVariable(SAITEK_VARIABLES.MP_AP_ALT_STATE),
            new SaitekVariable(SAITEK_VARIABLES.MP_AP_VS_STATE),
            new SaitekVariable(SAITEK_VARIABLES.MP_AP_APR_STATE),
            new SaitekVariable(SAITEK_VARIABLES.MP_AP_REV_STATE)
        };

        /// <summary>
        /// Both arrays hold one entry per selector and must be the same length. ProcessInput loops
        /// over dials.Length and indexes SelectorBits with the same index.
        /// </summary>
        private DIAL_POSITIONS[] dials = new DIAL_POSITIONS[1];
        private int[] SelectorBits = new int[1];

        /// <summary>
        /// Last masked selector value, such as 65536 for SEL_ALT. In controller mode it is added to
        /// the rotary MIDI note, so each selector position gives the encoder its own pair of notes.
        /// </summary>
        private int SelectorPosition = 0; //Fix for controller mode

        /// <summary>
        /// Previous input report. Every press, release and selector test compares against it, which
        /// is why it is overwritten only at the very end of ProcessInput.
        /// </summary>
        private int lastInput = 0;

        /// <summary>
        /// Encoder acceleration state. RotSpeedCounter counts reports that have a rotary bit set,
        /// and the timer turns the count per 200 ms into RotSpeed. The Trigger and Waiting flags
        /// follow a pulse until its release sends events.
        /// </summary>
        private uint RotSpeed = 1;
        private int RotSpeedCounter = 0;
        private int LastRotSpeedCounter = 0;
        private long LastRotUp = 0;
        private bool TriggerRotUp = false;
        private bool WaitingRotUp = false;
        private long LastRotDown = 0;
        private bool TriggerRotDown = false;
        private bool WaitingRotDown = false;
        private System.Timers.Timer timerRotSpeed = new System.Timers.Timer();

        /// <summary>
        /// Same scheme for the trim wheel, with lower thresholds in its timer. LastTrimUp and
        /// LastTrimDown let a change of direction reset the speed.
        /// </summary>
        private uint TrimSpeed = 1;
        private int TrimSpeedCounter = 0;
        private int LastTrimSpeedCounter = 0;
        private long LastTrimUp = 0;
        private bool TriggerTrimUp = false;
        private long LastTrimDown = 0;
        private bool TriggerTrimDown = false;
        private System.Timers.Timer timerTrimSpeed = new System.Timers.Timer();

        /// <summary>
        /// 0x1f0000 is the sum of the five SEL_ bits (65536 + 131072 + 262144 + 524288 + 1048576 =
        /// 2031616), so masking an input report with it leaves only the selector position.
        /// </summary>
        public MultiPanel(HidDevice device, bool hasDisplay, bool hasInput) : base(device, hasDisplay, hasInput)
        {
            //Selector Bits
            SelectorBits[0] = 0x1f0000;

            // Only panels built with a display have a buffer to prepare here. Setting firstInput
            // and firstOutput makes the next report re-read the selector even if its bits have not
            // changed.
            if (displayBuffer != null)
            {
                //Fill every digit with nothing
                for (int i = 1; i < 11; i++)
                {
                    displayBuffer[i] = 10;
                }
                //Turn off backlights
                displayBuffer[0] = 0;
                // Indexes 11 and 12 follow the ten digit cells; SetDisplayBuffer later writes the
                // mode lights into index 11.
                displayBuffer[11] = 0;
                displayBuffer[12] = 0;
                firstInput = true;
                firstOutput = true;
            }

            // Every 200 ms this timer compares pulse counts to set RotSpeed. Its Elapsed handler
            // is raised on a thread-pool thread and shares the counters with ProcessInput.
            timerRotSpeed = new System.Timers.Timer();
            timerRotSpeed.Interval = 200;
            timerRotSpeed.Elapsed += new ElapsedEventHandler(TimerRotSpeed_Elapsed);
            timerRotSpeed.Start();

            // The trim timer works the same way on TrimSpeedCounter and TrimSpeed.
            timerTrimSpeed = new System.Timers.Timer();
            timerTrimSpeed.Interval = 200;
            timerTrimSpeed.Elapsed += new ElapsedEventHandler(TimerTrimSpeed_Elapsed);
            timerTrimSpeed.Start();
        }

        /// <summary>
        /// Restarts the timers stopped by ShutDown. It also sets both first flags, so the next
        /// report calls SetSelector even when the selector bits are unchanged.
        /// </summary>
        protected override void Revive()
        {
            firstInput = true;
            firstOutput = true;

            timerRotSpeed.Start();
            timerTrimSpeed.Start();
        }

        /// <summary>
        /// Writes blank digits and dark backlights straight to the device. Unlike TurnOffDisplay it
        /// leaves displayOn alone; SetDisplayBuffer has already cleared that flag before calling
        /// it.
        /// </summary>
        protected override void ClearDisplay()
        {
            //Fill every digit with nothing
            for (int i = 1; i < 11; i++)
            {
                displayBuffer[i] = 15;
            }
            //Turn off backlights
            displayBuffer[11] = 0;

            device.WriteFeatureData(displayBuffer);
        }

        /// <summary>
        /// Fills displayBuffer from dataStore but does not send it. Power gating comes first: the
        /// display turns on only when the electrical and avionics masters are both on, or when the
        /// profile ignores power. It turns off when either master drops without that override.
        /// </summary>
        protected override void SetDisplayBuffer()
        {
            if (!displayOn)
            {
                if ((dataStore.electricalMaster && dataStore.avionicsMaster) || profile.SaitekIgnorePower)
                {
                    // Once on, the display stays on until a master goes off without the profile
                    // override.
                    displayOn = true;
                }
                else
                {
                    return;
                }
            }
            else if (displayOn)
            {
                if (!dataStore.electricalMaster || !dataStore.avionicsMaster)
                {
                    if (!profile.SaitekIgnorePower)
                    {
                        displayOn = false;
                        // ClearDisplay writes to the device at once. The return then skips
                        // building the buffer while power is off.
                        ClearDisplay();
                        return;
                    }
                }
            }

            string leftscreen = "      ";
            string rightscreen = "      ";

            // ALT and VS share one page, with altitude on the left and vertical speed on the
            // right. The other positions fill only the left readout and leave the right one as six
            // spaces, which WriteStringToBuffer writes as blanks.
            switch (dials[0])
            {
                case DIAL_POSITIONS.ALT:
                case DIAL_POSITIONS.VS:
                    // F0 rounds to a whole number using the profile's number format, so 1500.4
                    // becomes 1500.
                    leftscreen = dataStore.altsel.ToString("F0", profile.numberFormat);
                    rightscreen = dataStore.vssel.ToString("F0", profile.numberFormat);
                    break;
                case DIAL_POSITIONS.IAS:
                    leftscreen = dataStore.iassel.ToString("F0", profile.numberFormat);
                    break;
                case DIAL_POSITIONS.HDG:
                    leftscreen = dataStore.hdgsel.ToString("F0", profile.numberFormat);
                    break;
                case DIAL_POSITIONS.CRS:
                    leftscreen = dataStore.crssel.ToString("F0", profile.numberFormat);
                    break;
            }

            //Store values in buffer Array
            WriteStringToBuffer(leftscreen, 1);
            // Left digits occupy buffer indexes 1 to 5 and right digits indexes 6 to 10.
            WriteStringToBuffer(rightscreen, 6);

            //Backlights
            int testvar = 0;

            // Each active mode adds its MPLights bit. For example, autopilot with altitude and
            // heading hold gives 1 | 16 | 2 = 19. The largest possible total, 255, still fits the
            // byte conversion.
            if (dataStore.autopilotOn) { testvar |= 1; }
            if (dataStore.altHold) { testvar |= 16; }
            if (dataStore.vsHold) { testvar |= 32; }
            if (dataStore.iasHold) { testvar |= 8; }
            if (dataStore.hdgHold) { testvar |= 2; }
            if (dataStore.navHold) { testvar |= 4; }
            if (dataStore.revHold) { testvar |= 128; }
            if (dataStore.aprHold) { testvar |= 64; }

            //Set Backlights
            displayBuffer[11] = System.Convert.ToByte(testvar);
        }

        /// <summary>
        /// Handles one input report in a fixed order: selector changes, button edges, trim and
        /// encoder release logic, then saving the report for the next comparison.
        /// </summary>
        protected override void ProcessInput(byte[] data)
        {
            int currInput = GetIntFromInputBuffer(data);
            // DateTime ticks are 100 ns units, so the 2500000 used below is 250 ms.
            long currTicks = DateTime.Now.Ticks;

            for (int i = 0; i < dials.Length; i++)
            {
                // On the first report the selector is set even without a change. After that, only
                // a change in the masked bits triggers SetSelector and a forced display update.
                if (this.firstInput || (lastInput & SelectorBits[i]) != (currInput & SelectorBits[i]))
                {
                    SetSelector(i, currInput & SelectorBits[i]);
                    this.forceDisplayUpdate = true;
                }
            }

            // Each call acts only when its own bit differs from lastInput, so a held button
            // produces exactly one press and, later, one release.
            FireButtonEvents(currInput, MPButtons.BTN_AP);
            FireButtonEvents(currInput, MPButtons.BTN_HDG);
            FireButtonEvents(currInput, MPButtons.BTN_NAV);
            FireButtonEvents(currInput, MPButtons.BTN_REV);
            FireButtonEvents(currInput, MPButtons.BTN_ALT);
            FireButtonEvents(currInput, MPButtons.BTN_VS);
            FireButtonEvents(currInput, MPButtons.BTN_APR);
            FireButtonEvents(currInput, MPButtons.BTN_IAS);
            FireButtonEvents(currInput, MPButtons.AT_ARM);

            FireButtonEvents(currInput, MPButtons.FLAPS_UP);
            FireButtonEvents(currInput, MPButtons.FLAPS_DOWN);

            // While trim-up is held, each report bumps TrimSpeedCounter. If trim-down was seen
            // within the last 250 ms, the speed restarts at 1, so reversing direction does not
            // carry the acceleration over.
            if ((currInput & (int)MPButtons.TRIM_UP) > 0)
            {
                TriggerTrimUp = true;
                LastTrimUp = DateTime.Now.Ticks;

                if ((currTicks - LastTrimDown) < 2500000)
                {
                    //Reset Counter for Speed
                    TrimSpeedCounter = 0;
                    TrimSpeed = 1;
                }
                TrimSpeedCounter++;
            }
            else if (TriggerTrimUp && (currInput & (int)MPButtons.TRIM_UP) == 0)
            {
                // On release, TrimSpeed events are sent at once; for example, TrimSpeed 5 gives
                // five MP_TRIM_UP events. In controller mode each one is a MIDI turn-left with
                // value 63.
                for (int i = 0; i < TrimSpeed; i++)
                {
                    if (myConfig.ControllerMode)
                    {
                        MainWindow.Instance.EnqueueMIDIEvent(new MidiEvent(device.Attributes.ProductId, myConfig.channel, (int)MPButtons.TRIM_UP, 63, MidiEncoderType.TURN_LEFT));
                    }
                    else
                    {
                        PanelHandler.Instance._SaitekEventQueue.Enqueue(new SaitekEvent(SAITEK_EVENTS.MP_TRIM_UP));
                    }
                }

                // Clearing the trigger means a later report without a new press sends nothing.
                TriggerTrimUp = false;
            }

            // Mirror of the trim-up logic, where trim-up activity within 250 ms resets the speed.
            if ((currInput & (int)MPButtons.TRIM_DOWN) > 0)
            {
                TriggerTrimDown = true;
                LastTrimDown = DateTime.Now.Ticks;

                if ((currTicks - LastTrimUp) < 2500000)
                {
                    //Reset Counter for Speed
                    TrimSpeedCounter = 0;
                    TrimSpeed = 1;
                }
                TrimSpeedCounter++;
            }
            else if (TriggerTrimDown && (currInput & (int)MPButtons.TRIM_DOWN) == 0)
            {
                // Trim down goes out in controller mode as a turn-right with value 65.
                for (int i = 0; i < TrimSpeed; i++)
                {
                    if (myConfig.ControllerMode)
                    {
                        MainWindow.Instance.EnqueueMIDIEvent(new MidiEvent(device.Attributes.ProductId, myConfig.channel, (int)MPButtons.TRIM_DOWN, 65, MidiEncoderType.TURN_RIGHT));
                    }
                    else
                    {
                        PanelHandler.Instance._SaitekEventQueue.Enqueue(new SaitekEvent(SAITEK_EVENTS.MP_TRIM_DOWN));
                    }
                }

                TriggerTrimDown = false;
            }

            // Each report with the up pulse set counts toward RotSpeed. Events are sent only once
            // the bit clears.
            if ((currInput & (int)MPButtons.ROT_UP) > 0)
            {
                LastRotUp = DateTime.Now.Ticks;

                RotSpeedCounter++;
                TriggerRotUp = true;
            }
            else if (TriggerRotUp && (currInput & (int)MPButtons.ROT_UP) == 0)
            {
                // With SingleClickEncoders[0] set, the first report after release only sets
                // WaitingRotUp while TriggerRotUp stays set, so the next report without the bit
                // sends the events. Without that option, the first release report sends them.
                if (WaitingRotUp || !SingleClickEncoders[0])
                {
                    if (myConfig.ControllerMode)
                    {
                        // Controller mode sends one MIDI event whatever RotSpeed is. Its note is
                        // ROT_UP plus the selector value, for example 2097152 + 65536 = 2162688 in
                        // the ALT position.
                        MainWindow.Instance.EnqueueMIDIEvent(new MidiEvent(device.Attributes.ProductId, myConfig.channel, (int)MPButtons.ROT_UP + SelectorPosition, 65, MidiEncoderType.TURN_RIGHT));
                    }
                    else
                    {
                        // Otherwise RotSpeed copies of the selected dial's up event are queued.
                        // The altitude events carry an extra argument of 100.
                        switch (dials[0])
                        {
                            case DIAL_POSITIONS.ALT:
                                for (int i = 0; i < RotSpeed; i++)
                                {
                                    PanelHandler.Instance._SaitekEventQueue.Enqueue(new SaitekEvent(SAITEK_EVENTS.MP_ALTSEL_UP, 100));
                                }
                                break;
                            case DIAL_POSITIONS.VS:
                                for (int i = 0; i < RotSpeed; i++)
                                {
                                    PanelHandler.Instance._SaitekEventQueue.Enqueue(new SaitekEvent(SAITEK_EVENTS.MP_VSSEL_UP));
                                }
                                break;
                            case DIAL_POSITIONS.IAS:
                                for (int i = 0; i < RotSpeed; i++)
                                {
                                    PanelHandler.Instance._SaitekEventQueue.Enqueue(new SaitekEvent(SAITEK_EVENTS.MP_IASSEL_UP));
                                }
                                break;
                            case DIAL_POSITIONS.HDG:
                                for (int i = 0; i < RotSpeed; i++)
                                {
                                    PanelHandler.Instance._SaitekEventQueue.Enqueue(new SaitekEvent(SAITEK_EVENTS.MP_HDGSEL_UP));
                                }
                                break;
                            case DIAL_POSITIONS.CRS:
                                for (int i = 0; i < RotSpeed; i++)
                                {
                                    PanelHandler.Instance._SaitekEventQueue.Enqueue(new SaitekEvent(SAITEK_EVENTS.MP_CRSSEL_UP));
                                }
                                break;
                        }
                    }

                    // Both flags reset, so the next pulse starts the single-click cycle again.
                    WaitingRotUp = false;
                    TriggerRotUp = false;
                }
                else
                {
                    WaitingRotUp = true;
                }
            }

            // Down pulses feed the same RotSpeedCounter as up pulses, so turning in either
            // direction raises the speed for both.
            if ((currInput & (int)MPButtons.ROT_DOWN) > 0)
            {
                LastRotDown = DateTime.Now.Ticks;

                RotSpeedCounter++;
                TriggerRotDown = true;
            }

            if (TriggerRotDown && (currInput & (int)MPButtons.ROT_DOWN) == 0)
            {
                // Same single-click handling as the up direction, using WaitingRotDown.
                if (WaitingRotDown || !SingleClickEncoders[0])
                {
                    if (myConfig.ControllerMode)
                    {
                        // The note is ROT_DOWN plus the selector value, sent with value 63 as a
                        // turn-left.
                        MainWindow.Instance.EnqueueMIDIEvent(new MidiEvent(device.Attributes.ProductId, myConfig.channel, (int)MPButtons.ROT_DOWN + SelectorPosition, 63, MidiEncoderType.TURN_LEFT));
                    }
                    else
                    {
                        switch (dials[0])
                        {
                            case DIAL_POSITIONS.ALT:
                                // Altitude decrements are queued only while altsel is above 0, so
                                // at 0 the dial does nothing. The check is made once, so a fast
                                // turn at altsel 100 with RotSpeed 20 still queues 20 events.
                                if (dataStore.altsel > 0)
                                {
                                    for (int i = 0; i < RotSpeed; i++)
                                    {
                                        PanelHandler.Instance._SaitekEventQueue.Enqueue(new SaitekEvent(SAITEK_EVENTS.MP_ALTSEL_DOWN, 100));
                                    }
                                }
                                break;
                            case DIAL_POSITIONS.VS:
                                for (int i = 0; i < RotSpeed; i++)
                                {
                                    PanelHandler.Instance._SaitekEventQueue.Enqueue(new SaitekEvent(SAITEK_EVENTS.MP_VSSEL_DOWN));
                                }
                                break;
                            case DIAL_POSITIONS.IAS:
                                for (int i = 0; i < RotSpeed; i++)
                                {
                                    PanelHandler.Instance._SaitekEventQueue.Enqueue(new SaitekEvent(SAITEK_EVENTS.MP_IASSEL_DOWN));
                                }
                                break;
                            case DIAL_POSITIONS.HDG:
                                for (int i = 0; i < RotSpeed; i++)
                                {
                                    PanelHandler.Instance._SaitekEventQueue.Enqueue(new SaitekEvent(SAITEK_EVENTS.MP_HDGSEL_DOWN));
                                }
                                break;
                            case DIAL_POSITIONS.CRS:
                                for (int i = 0; i < RotSpeed; i++)
                                {
                                    PanelHandler.Instance._SaitekEventQueue.Enqueue(new SaitekEvent(SAITEK_EVENTS.MP_CRSSEL_DOWN));
                                }
                                break;
                        }
                    }

                    TriggerRotDown = false;
                    WaitingRotDown = false;
                }
                else
                {
                    WaitingRotDown = true;
                }
            }

            //Save Input for Reference
            lastInput = currInput;
        }

        /// <summary>
        /// Clamps to ±16383, then returns non-negative values unchanged and maps a negative v to
        /// 4294967295 + v. For example, -1 gives 4294967294 and -16383 gives 4294950912.
        /// </summary>
        private uint EncodeInt(int val)
        {
            if (val > 16383) { val = 16383; }
            if (val < -16383) { val = -16383; }

            return Convert.ToUInt32((val >= 0) ? val : 4294967295 + val);
        }

        /// <summary>
        /// Sends a press or release for one button when its bit differs from lastInput. In
        /// controller mode the button mask is the note, with value 127 on press and 0 on release.
        /// Otherwise presses map to queue events, and only AT_ARM reacts to a release.
        /// </summary>
        private void FireButtonEvents(int Inputs, MPButtons Btn)
        {
            if ((lastInput & (int)Btn) != (Inputs & (int)Btn))
            {
                if ((Inputs & (int)Btn) > 0)
                {
                    if (myConfig.ControllerMode)
                    {
                        MainWindow.Instance.EnqueueMIDIEvent(new MidiEvent(device.Attributes.ProductId, myConfig.channel, (int)Btn, 127));
                    }
                    else
                    {
                        // The SEL_ cases do nothing; selector changes reach SetSelector from
                        // ProcessInput instead.
                        switch (Btn)
                        {
                            case MPButtons.SEL_ALT:
                                break;
                            case MPButtons.SEL_VS:
                                break;
                            case MPButtons.SEL_IAS:
                                break;
                            case MPButtons.SEL_HDG:
                                break;
                            case MPButtons.SEL_CRS:
                                break;
                            case MPButtons.BTN_AP:
                                PanelHandler.Instance._SaitekEventQueue.Enqueue(new SaitekEvent(SAITEK_EVENTS.MP_AP_TOGGLE));
                                break;
                            case MPButtons.BTN_HDG:
                                PanelHandler.Instance._SaitekEventQueue.Enqueue(new SaitekEvent(SAITEK_EVENTS.MP_AP_HDG_TOGGLE));
                                break;
                            case MPButtons.BTN_NAV:
                                PanelHandler.Instance._SaitekEventQueue.Enqueue(new SaitekEvent(SAITEK_EVENTS.MP_AP_NAV_TOGGLE));
                                break;
                            case MPButtons.BTN_ALT:
                                PanelHandler.Instance._SaitekEventQueue.Enqueue(new SaitekEvent(SAITEK_EVENTS.MP_AP_ALT_TOGGLE));
                                break;
                            // The VS button queues two events, attitude hold and then wing
                            // leveler, in that order.
                            case MPButtons.BTN_VS:
                                PanelHandler.Instance._SaitekEventQueue.Enqueue(new SaitekEvent(SAITEK_EVENTS.MP_AP_VS_TOGGLE));
                                PanelHandler.Instance._SaitekEventQueue.Enqueue(new SaitekEvent(SAITEK_EVENTS.MP_AP_WINGLEVEL_TOGGLE));
                                break;
                            case MPButtons.BTN_APR:
                                PanelHandler.Instance._SaitekEventQueue.Enqueue(new SaitekEvent(SAITEK_EVENTS.MP_AP_APR_TOGGLE));
                                break;
                            case MPButtons.BTN_IAS:
                                PanelHandler.Instance._SaitekEventQueue.Enqueue(new SaitekEvent(SAITEK_EVENTS.MP_AP_IAS_TOGGLE));
                                break;
                            case MPButtons.BTN_REV:
                                PanelHandler.Instance._SaitekEventQueue.Enqueue(new SaitekEvent(SAITEK_EVENTS.MP_AP_REV_TOGGLE));
                                break;
                            // AT_ARM is handled as a switch. On press it toggles only when
                            // dataStore shows the autothrottle not armed, then queues MP_AT_ON. On
                            // release it toggles only when armed, then queues MP_AT_OFF, so the
                            // arm state follows the switch position.
                            case MPButtons.AT_ARM:
                                if (!dataStore.atArmed)
                                {
                                    PanelHandler.Instance._SaitekEventQueue.Enqueue(new SaitekEvent(SAITEK_EVENTS.MP_AT_TOGGLE));
                                }
                                PanelHandler.Instance._SaitekEventQueue.Enqueue(new SaitekEvent(SAITEK_EVENTS.MP_AT_ON));
                                break;
                            case MPButtons.FLAPS_UP:
                                PanelHandler.Instance._SaitekEventQueue.Enqueue(new SaitekEvent(SAITEK_EVENTS.MP_FLAPS_UP));
                                break;
                            case MPButtons.FLAPS_DOWN:
                                PanelHandler.Instance._SaitekEventQueue.Enqueue(new SaitekEvent(SAITEK_EVENTS.MP_FLAPS_DOWN));
                                break;
                        }
                    }
                }
                else
                {
                    if (myConfig.ControllerMode)
                    {
                        MainWindow.Instance.EnqueueMIDIEvent(new MidiEvent(device.Attributes.ProductId, myConfig.channel, (int)Btn, 0));
                    }
                    else
                    {
                        switch (Btn)
                        {
                            case MPButtons.AT_ARM:
                                if (dataStore.atArmed)
                                {
                                    PanelHandler.Instance._SaitekEventQueue.Enqueue(new SaitekEvent(SAITEK_EVENTS.MP_AT_TOGGLE));
                                }
                                PanelHandler.Instance._SaitekEventQueue.Enqueue(new SaitekEvent(SAITEK_EVENTS.MP_AT_OFF));
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Records the masked selector value and maps it to a dial. A value matching none of the
        /// five bits, such as 0 or two bits at once, leaves dials[i] as it was. In controller mode
        /// the raw value, for example 65536, is sent as a note with value 127.
        /// </summary>
        private void SetSelector(int i, int position)
        {
            SelectorPosition = position;

            if (myConfig.ControllerMode)
            {
                MainWindow.Instance.EnqueueMIDIEvent(new MidiEvent(device.Attributes.ProductId, myConfig.channel, SelectorPosition, 127));
            }

            switch (position)
            {
                case (int)MPButtons.SEL_ALT:
                    dials[i] = DIAL_POSITIONS.ALT;
                    break;
                case (int)MPButtons.SEL_VS:
                    dials[i] = DIAL_POSITIONS.VS;
                    break;
                case (int)MPButtons.SEL_IAS:
                    dials[i] = DIAL_POSITIONS.IAS;
                    break;
                case (int)MPButtons.SEL_HDG:
                    dials[i] = DIAL_POSITIONS.HDG;
                    break;
                case (int)MPButtons.SEL_CRS:
                    dials[i] = DIAL_POSITIONS.CRS;
                    break;
            }
        }

        /// <summary>
        /// Right-aligns the last five characters of s into five digit cells starting at startPoint.
        /// For "1500" (length 4), i = 0 is blanked and i = 1 to 4 take s[0] to s[3], giving blank,
        /// 1, 5, 0, 0. For "123456" the cells show 23456. Digits become 0 to 9, '-' becomes 14, and
        /// any other character becomes 10.
        /// </summary>
        private void WriteStringToBuffer(string s, int startPoint)
        {
            int i;
            int strLen = s.Length;
            int tempChar;

            for (i = 0; i < 5; i++)
            {
                //If there are fewer than 5 characters, blank the rest of the screen
                if ((5 - i) > strLen)
                {
                    displayBuffer[i + startPoint] = 10;
                }
                else
                {
                    // i - 5 + strLen counts from the end of the string, so i = 4 always reads the
                    // last character.
                    tempChar = s[i - 5 + strLen];

                    // Preset to 10 so a character that is neither a digit nor a minus, such as a
                    // space, keeps the blank code.
                    displayBuffer[i + startPoint] = 10;

                    //Apply numbers
                    if (tempChar > 47 && tempChar < 58)
                    {
                        displayBuffer[i + startPoint] = System.Convert.ToByte(tempChar - 48);
                    }

                    //Apply minus
                    if (tempChar == 45)
                    {
                        displayBuffer[i + startPoint] = 14;
                    }
                }
            }
        }

        /// <summary>
        /// Returns a new list on each call; the SaitekEvent objects in it are the same ones held in
        /// defaultEvents.
        /// </summary>
        public override List<SaitekEvent> GetDefaultAssignments()
        {
            return defaultEvents.ToList<SaitekEvent>();
        }


        /// <summary>
        /// Makes the same buffer writes as ClearDisplay and also clears displayOn, so
        /// SetDisplayBuffer re-checks power before showing anything.
        /// </summary>
        protected override void TurnOffDisplay()
        {
            //Fill every digit with nothing
            for (int i = 1; i < 11; i++)
            {
                displayBuffer[i] = 15;
            }
            //Turn off backlights
            displayBuffer[11] = 0;

            displayOn = false;
            device.WriteFeatureData(displayBuffer);
        }

        /// <summary>
        /// Runs every 200 ms. If no new pulses arrived since the last tick, it resets the count and
        /// sets RotSpeed to 1. Otherwise the pulses counted in this tick pick the speed: 10 passes
        /// the first test (giving 5) and then the second (over 8, giving 10), and 13 or more gives
        /// 20.
        /// </summary>
        private void TimerRotSpeed_Elapsed(object sender, ElapsedEventArgs e)
        {
            if (RotSpeedCounter == LastRotSpeedCounter)
            {
                RotSpeedCounter = 0;
                RotSpeed = 1;
                return;
            }

            // The tests are cumulative and in rising order, so the last one that passes wins. A
            // tick with 1 to 4 pulses leaves RotSpeed at its previous value.
            if ((RotSpeedCounter - LastRotSpeedCounter) > 4)
            {
                RotSpeed = 5;
            }

            if ((RotSpeedCounter - LastRotSpeedCounter) > 8)
            {
                RotSpeed = 10;
            }

            if ((RotSpeedCounter - LastRotSpeedCounter) > 12)
            {
                RotSpeed = 20;
            }

            LastRotSpeedCounter = RotSpeedCounter;
        }

        /// <summary>
        /// Works like the encoder timer with thresholds 2, 4 and 6. For example, 5 trim reports in
        /// one tick pass the first two tests and give TrimSpeed 10.
        /// </summary>
        private void TimerTrimSpeed_Elapsed(object sender, ElapsedEventArgs e)
        {
            if (TrimSpeedCounter == LastTrimSpeedCounter)
            {
                TrimSpeedCounter = 0;
                TrimSpeed = 1;
                return;
            }

            if ((TrimSpeedCounter - LastTrimSpeedCounter) > 2)
            {
                TrimSpeed = 5;
            }

            if ((TrimSpeedCounter - LastTrimSpeedCounter) > 4)
            {
                TrimSpeed = 10;
            }

            if ((TrimSpeedCounter - LastTrimSpeedCounter) > 6)
            {
                TrimSpeed = 20;
            }

            LastTrimSpeedCounter = TrimSpeedCounter;
        }

        /// <summary>
        /// Stops both speed timers; Revive starts them again.
        /// </summary>
        protected override void ShutDown()
        {
            timerRotSpeed.Stop();
            timerTrimSpeed.Stop();
        }

        /// <summary>
        /// Returns a new list built from availableVars.
        /// </summary>
        public override List<SaitekVariable> GetAvailableVariables()
        {
            return availableVars.ToList<SaitekVariable>();
        }
    }
}
