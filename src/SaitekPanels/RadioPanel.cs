/*
 * Drives a radio panel with two halves over HID. Each input report is turned into selector, button
 * and encoder changes, which become queued simulator events or, in controller mode, MIDI events.
 * Radio values from the shared data store are drawn into a byte buffer of digit cells.
 * ProcessInput applies the two selectors into dials first, then the two buttons, then the four
 * encoders, and stores the report in lastInput only at the end, because the next call compares
 * against it. SetDisplayBuffer reads dials, the transponder editing state and store values, and
 * writes four five-cell fields through WriteStringToBuffer. Two 200 ms timers turn the per-half
 * click counts into RotSpeed, the step multiplier that the encoder handlers apply.
 */
namespace TormeLia.SaitekPanels
{
    using HidLibrary;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Timers;
    /// <summary>
    /// Index 0 in every per-half array is the first selector, button 1 and encoders 0 and 1; index
    /// 1 is the second selector, button 2 and encoders 2 and 3. Base members such as displayBuffer,
    /// dataStore, profile, myConfig, device and SingleClickEncoders are read here but set up
    /// elsewhere in the class hierarchy.
    /// </summary>
    public class RadioPanel : SaitekPanel
    {
        /// <summary>
        /// Mode chosen by a selector knob. It is stored per half in dials and picks both what that
        /// half shows and what its encoders and button do. COM1, value 0, is what dials holds
        /// before any selector has been applied.
        /// </summary>
        private enum DIAL_POSITIONS
        {
            COM1 = 0,
            COM2 = 1,
            NAV1 = 2,
            NAV2 = 3,
            ADF = 4,
            DME = 5,
            XPDR = 6
        }

        /// <summary>
        /// Chooses whether the inner encoder at the XPDR position edits the transponder code or the
        /// altimeter setting. The half's button toggles it, and SetDisplayBuffer shows it by where
        /// it places the decimal point.
        /// </summary>
        private enum XPDR_EDIT_MODE
        {
            XPDR,
            QNH
        }

        /// <summary>
        /// Unit in which the altimeter setting is shown at the XPDR position. It also sets how many
        /// KOHL events one inner-encoder click queues: three in MB, one in HG.
        /// </summary>
        private enum QNH_DISP_MODE
        {
            MB,
            HG
        }

        /// <summary>
        /// Bit masks for the int read from each input report. Encoder directions use the low byte
        /// (1 to 128). Second-selector positions are 256 to 8192 plus 8388608 for its COM1, the
        /// buttons are 16384 and 32768, and first-selector positions are 65536 to 4194304. A
        /// selector reading is the report masked with SelectorBits, so it equals one member only
        /// when exactly one position bit is set.
        /// </summary>
        private enum RPButtons
        {
            SEL_1_COM1 = 65536,
            SEL_1_COM2 = 131072,
            SEL_1_NAV1 = 262144,
            SEL_1_NAV2 = 524288,
            SEL_1_ADF = 1048576,
            SEL_1_DME = 2097152,
            SEL_1_XPDR = 4194304,
            SEL_2_COM1 = 8388608,
            SEL_2_COM2 = 256,
            SEL_2_NAV1 = 512,
            SEL_2_NAV2 = 1024,
            SEL_2_ADF = 2048,
            SEL_2_DME = 4096,
            SEL_2_XPDR = 8192,
            ROT_INN_1_UP = 1,
            ROT_INN_1_DOWN = 2,
            ROT_OUT_1_UP = 4,
            ROT_OUT_1_DOWN = 8,
            ROT_INN_2_UP = 16,
            ROT_INN_2_DOWN = 32,
            ROT_OUT_2_UP = 64,
            ROT_OUT_2_DOWN = 128,
            BTN_SWITCH_1 = 16384,
            BTN_SWITCH_2 = 32768
        }

        /// <summary>
        /// Previous report. The selector and button checks in the next ProcessInput call find edges
        /// by comparing against it.
        /// </summary>
        private int lastInput;
        /// <summary>
        /// Set by each COM1 inner-encoder click, with LastCom1FracTurn holding the tick of that
        /// click. TimerRotSpeedOne_Elapsed clears the flag once 7,500,000 ticks (0.75 s) pass
        /// without another click.
        /// </summary>
        private bool com1FracTurn;
        private long LastCom1FracTurn;
        /// <summary>
        /// Same pair as for COM1, driven by COM2 inner-encoder clicks.
        /// </summary>
        private bool com2FracTurn;
        private long LastCom2FracTurn;
        /// <summary>
        /// True from a flight-sim-mode press of button 1 until its release. The release only times
        /// a long hold when this is set, measuring from LastButton1Press.
        /// </summary>
        private bool button1Press;
        private long LastButton1Press;
        /// <summary>
        /// Same pair for button 2, timed against LastButton2Press.
        /// </summary>
        private bool button2Press;
        private long LastButton2Press;
        private long LastButtonDownTick;
        private RPButtons LastButtonDown;

        /// <summary>
        /// Which transponder digit the inner encoder changes: 0 is the ones digit (XPNDR_1 events)
        /// and 3 the thousands digit (XPNDR_1000). The outer encoder cycles it within 0 to 3, and
        /// the display puts the decimal point on that digit.
        /// </summary>
        private int transponderDigit;

        private XPDR_EDIT_MODE xpdrEditMode = XPDR_EDIT_MODE.XPDR;
        private QNH_DISP_MODE qnhMode = QNH_DISP_MODE.MB;

        /// <summary>
        /// Default link from each panel event to a simulator event name, handed out by
        /// GetDefaultAssignments. The input handlers in this class queue only the SAITEK_EVENTS
        /// value, sometimes with RotSpeed as a second argument, and never these objects directly.
        /// </summary>
        private SaitekEvent[] defaultEvents = new SaitekEvent[] {
            new SaitekEvent(SAITEK_EVENTS.RP_FLIP_COM1, new SaitekFlightSimEvent("RadioPanel", "COM_STBY_RADIO_SWAP", "Swaps COM 1 frequency with standby", 0, 1)),
            new SaitekEvent(SAITEK_EVENTS.RP_FLIP_COM2, new SaitekFlightSimEvent("RadioPanel", "COM2_RADIO_SWAP", "Swaps COM 2 frequency with standby", 0, 1)),
            new SaitekEvent(SAITEK_EVENTS.RP_FLIP_NAV1, new SaitekFlightSimEvent("RadioPanel", "NAV1_RADIO_SWAP", "Swaps NAV 1 frequency with standby", 0, 1)),
            new SaitekEvent(SAITEK_EVENTS.RP_FLIP_NAV2, new SaitekFlightSimEvent("RadioPanel", "NAV2_RADIO_SWAP", "Swaps NAV 2 frequency with standby", 0, 1)),
            new SaitekEvent(SAITEK_EVENTS.RP_FLIP_DME, new SaitekFlightSimEvent("RadioPanel", "TOGGLE_DME", "Toggles between NAV 1 and NAV 2", 0, 1)),
            new SaitekEvent(SAITEK_EVENTS.RP_COM1_SET, new SaitekFlightSimEvent("RadioPanel", "COM_STBY_RADIO_SET", "", 0, 1)),
            new SaitekEvent(SAITEK_EVENTS.RP_COM2_SET, new SaitekFlightSimEvent("RadioPanel", "COM2_STBY_RADIO_SET", "", 0, 1)),
            new SaitekEvent(SAITEK_EVENTS.RP_COM1_KHZ_UP, new SaitekFlightSimEvent("RadioPanel", "COM_RADIO_FRACT_INC_CARRY", "", 0, 1)),
            new SaitekEvent(SAITEK_EVENTS.RP_COM1_KHZ_DOWN, new SaitekFlightSimEvent("RadioPanel", "COM_RADIO_FRACT_DEC_CARRY", "", 0, 1)),
            new SaitekEvent(SAITEK_EVENTS.RP_COM2_KHZ_UP, new SaitekFlightSimEvent("RadioPanel", "COM2_RADIO_FRACT_INC_CARRY", "", 0, 1)),
            new SaitekEvent(SAITEK_EVENTS.RP_COM2_KHZ_DOWN, new SaitekFlightSimEvent("RadioPanel", "COM2_RADIO_FRACT_DEC_CARRY", "", 0, 1)),
            new SaitekEvent(SAITEK_EVENTS.RP_COM1_MHZ_UP, new SaitekFlightSimEvent("RadioPanel", "COM_RADIO_WHOLE_INC", "", 0, 1)),
            new SaitekEvent(SAITEK_EVENTS.RP_COM1_MHZ_DOWN, new SaitekFlightSimEvent("RadioPanel", "COM_RADIO_WHOLE_DEC", "", 0, 1)),
            new SaitekEvent(SAITEK_EVENTS.RP_COM2_MHZ_UP, new SaitekFlightSimEvent("RadioPanel", "COM2_RADIO_WHOLE_INC", "", 0, 1)),
            new SaitekEvent(SAITEK_EVENTS.RP_COM2_MHZ_DOWN, new SaitekFlightSimEvent("RadioPanel", "COM2_RADIO_WHOLE_DEC", "", 0, 1)),
            new SaitekEvent(SAITEK_EVENTS.RP_NAV1_SET, new SaitekFlightSimEvent("RadioPanel", "NAV1_STBY_SET", "", 0, 1)),
            new SaitekEvent(SAITEK_EVENTS.RP_NAV2_SET, new SaitekFlightSimEvent("RadioPanel", "NAV2_STBY_SET", "", 0, 1)),
            new SaitekEvent(SAITEK_EVENTS.RP_ADF1_KHZ_UP, new SaitekFlightSimEvent("RadioPanel", "ADF_FRACT_INC_CARRY", "Increments ADF1 by 0.1 KHz", 0, 1)),
            new SaitekEvent(SAITEK_EVENTS.RP_ADF1_KHZ_DOWN, new SaitekFlightSimEvent("RadioPanel", "ADF_FRACT_DEC_CARRY", "Decrements ADF1 by 0.1 KHz", 0, 1)),
            new SaitekEvent(SAITEK_EVENTS.RP_ADF1_MHZ_UP, new SaitekFlightSimEvent("RadioPanel", "ADF1_WHOLE_INC", "Increments ADF1 by 1 KHz", 0, 1)),
            new SaitekEvent(SAITEK_EVENTS.RP_ADF1_MHZ_DOWN, new SaitekFlightSimEvent("RadioPanel", "ADF1_WHOLE_DEC", "Decrements ADF1 by 1 KHz", 0, 1)),
            new SaitekEvent(SAITEK_EVENTS.RP_ADF2_KHZ_UP, new SaitekFlightSimEvent("RadioPanel", "ADF2_FRACT_INC_CARRY", "Increments ADF2 by 0.1 KHz", 0, 1)),
            new SaitekEvent(SAITEK_EVENTS.RP_ADF2_KHZ_DOWN, new SaitekFlightSimEvent("RadioPanel", "ADF2_FRACT_DEC_CARRY", "Decrements ADF2 by 1 KHz", 0, 1)),
            new SaitekEvent(SAITEK_EVENTS.RP_ADF2_MHZ_UP, new SaitekFlightSimEvent("RadioPanel", "ADF2_WHOLE_INC", "Increments ADF2 by 1 KHz", 0, 1)),
            new SaitekEvent(SAITEK_EVENTS.RP_ADF2_MHZ_DOWN, new SaitekFlightSimEvent("RadioPanel", "ADF2_WHOLE_DEC", "Decrements ADF2 by 1 KHz", 0, 1)),
            new SaitekEvent(SAITEK_EVENTS.RP_XPDR_1_UP, new SaitekFlightSimEvent("RadioPanel", "XPNDR_1_INC", "Increments fourth digit of transponder", 0, 1)),
            new SaitekEvent(SAITEK_EVENTS.RP_XPDR_10_UP, new SaitekFlightSimEvent("RadioPanel", "XPNDR_10_INC", "Increments thrid digit of transponder", 0, 1)),
            new SaitekEvent(SAITEK_EVENTS.RP_XPDR_100_UP, new SaitekFlightSimEvent("RadioPanel", "XPNDR_100_INC", "Increments second digit of transponder", 0, 1)),
            new SaitekEvent(SAITEK_EVENTS.RP_XPDR_1000_UP, new SaitekFlightSimEvent("RadioPanel", "XPNDR_1000_INC", "Increments first digit of transponder", 0, 1)),
            new SaitekEvent(SAITEK_EVENTS.RP_XPDR_1_DOWN, new SaitekFlightSimEvent("RadioPanel", "XPNDR_1_DEC", "Decrements fourth digit of transponder", 0, 1)),
            new SaitekEvent(SAITEK_EVENTS.RP_XPDR_10_DOWN, new SaitekFlightSimEvent("RadioPanel", "XPNDR_10_DEC", "Decrements thrid digit of transponder", 0, 1)),
            new SaitekEvent(SAITEK_EVENTS.RP_XPDR_100_DOWN, new SaitekFlightSimEvent("RadioPanel", "XPNDR_100_DEC", "Decrements second digit of transponder", 0, 1)),
            new SaitekEvent(SAITEK_EVENTS.RP_XPDR_1000_DOWN, new SaitekFlightSimEvent("RadioPanel", "XPNDR_1000_DEC", "Decrements first digit of transponder", 0, 1)),
            new SaitekEvent(SAITEK_EVENTS.RP_KOHL_UP, new SaitekFlightSimEvent("RadioPanel", "KOHLSMAN_INC", "Increments altimeter setting", 0, 1)),
            new SaitekEvent(SAITEK_EVENTS.RP_KOHL_DOWN, new SaitekFlightSimEvent("RadioPanel", "KOHLSMAN_DEC", "Decrements altimeter setting", 0, 1))
        };

        /// <summary>
        /// Store values this panel can show, returned by GetAvailableVariables.
        /// </summary>
        private SaitekVariable[] availableVars = new SaitekVariable[] {
            new SaitekVariable(SAITEK_VARIABLES.RP_COM1_ACTIVE),
            new SaitekVariable(SAITEK_VARIABLES.RP_COM1_STANDBY),
            new SaitekVariable(SAITEK_VARIABLES.RP_COM2_ACTIVE),
            new SaitekVariable(SAITEK_VARIABLES.RP_COM2_STANDBY),
            new SaitekVariable(SAITEK_VARIABLES.RP_NAV1_ACTIVE),
            new SaitekVariable(SAITEK_VARIABLES.RP_NAV1_STANDBY),
            new SaitekVariable(SAITEK_VARIABLES.RP_NAV2_ACTIVE),
            new SaitekVariable(SAITEK_VARIABLES.RP_NAV2_STANDBY),
            new SaitekVariable(SAITEK_VARIABLES.RP_ADF_ACTIVE),
            new SaitekVariable(SAITEK_VARIABLES.RP_ADF_STANDBY),
            new SaitekVariable(SAITEK_VARIABLES.RP_DME_1_DIST),
            new SaitekVariable(SAITEK_VARIABLES.RP_DME_1_SPEED),
            new SaitekVariable(SAITEK_VARIABLES.RP_DME_2_DIST),
            new SaitekVariable(SAITEK_VARIABLES.RP_DME_2_SPEED),
            new SaitekVariable(SAITEK_VARIABLES.RP_XPDR_CODE),
            new SaitekVariable(SAITEK_VARIABLES.RP_BARO_INHG),
            new SaitekVariable(SAITEK_VARIABLES.RP_BARO_MB)
        };

        /// <summary>
        /// Current selector mode per half. A new enum array is zero-filled, so both halves start at
        /// COM1 until ProcessInput applies the selectors.
        /// </summary>
        private DIAL_POSITIONS[] dials = new DIAL_POSITIONS[2];

        /// <summary>
        /// Per-selector mask covering all of that selector's position bits, filled in the
        /// constructor.
        /// </summary>
        private int[] SelectorBits = new int[2];
        /// <summary>
        /// Last masked selector value per half. SetSelector compares against it to skip repeats.
        /// Controller-mode encoder MIDI adds it to the encoder bit, so the same encoder gives a
        /// different number in each selector position.
        /// </summary>
        private int[] SelectorPosition = new int[2];

        /// <summary>
        /// RotSpeed is the step multiplier per half (1, 5, 10 or 20). RotSpeedCounter counts
        /// reports with an encoder bit set since the last reset, and LastRotSpeedCounter is that
        /// count at the previous timer tick. All entries start at 0, and RotSpeed becomes at least
        /// 1 from the first timer tick on.
        /// </summary>
        private int[] RotSpeed = new int[4];
        private int[] RotSpeedCounter = new int[4];
        private int[] LastRotSpeedCounter = new int[4];

        private long[] LastRotUp = new long[4];
        /// <summary>
        /// Per encoder: the trigger is set while the up bit is seen and cleared on the report where
        /// the bit drops, which is when the action runs. The waiting flag holds the first of two
        /// releases when SingleClickEncoders is set for that half.
        /// </summary>
        private bool[] TriggerRotUp = new bool[4];
        private bool[] WaitingRotUp = new bool[4];

        private long[] LastRotDown = new long[4];
        /// <summary>
        /// Same roles as the up arrays, for the down direction.
        /// </summary>
        private bool[] TriggerRotDown = new bool[4];
        private bool[] WaitingRotDown = new bool[4];

        /// <summary>
        /// Which ADF, 1 or 2, the encoders change at the ADF position. The button swaps it, while
        /// the display always shows both ADF frequencies.
        /// </summary>
        private int selectedADF = 1;

        /// <summary>
        /// Each timer refreshes one half's RotSpeed every 200 ms once started. Elapsed is raised on
        /// a thread-pool thread, apart from the path that calls ProcessInput.
        /// </summary>
        private Timer timerRotSpeedZero = new Timer();
        private Timer timerRotSpeedOne = new Timer();

        /// <summary>
        /// Sets the selector masks, blanks the display buffer when the base has made one, marks the
        /// next input and output as first, and starts both speed timers.
        /// </summary>
        public RadioPanel(HidDevice device, bool hasDisplay, bool hasInput) : base(device, hasDisplay, hasInput)
        {
            // 8323072 is the sum of SEL_1_COM1 through SEL_1_XPDR (65536 × 127). 8404736 is
            // SEL_2_COM1 (8388608) plus SEL_2_COM2 through SEL_2_XPDR (256 × 63 = 16128).
            SelectorBits[0] = 8323072;
            SelectorBits[1] = 8404736;

            // 255 marks a blank cell for WriteStringToBuffer. Bytes 0, 21 and 22 lie outside the
            // four five-cell fields (1–5, 6–10, 11–15, 16–20) and are kept at zero, as
            // ClearDisplay also does.
            if (this.displayBuffer != null)
            {
                for (int i = 0; i < this.displayBuffer.Length; i++)
                {
                    this.displayBuffer[i] = 255;
                }
                this.displayBuffer[0] = 0;
                this.displayBuffer[21] = 0;
                this.displayBuffer[22] = 0;
            }

            // With firstInput set, ProcessInput applies both selectors even when their bits match
            // lastInput, so dials reflects the knobs from the first report on.
            this.firstInput = true;
            this.firstOutput = true;

            // timerRotSpeedZero refreshes RotSpeed[0]. timerRotSpeedOne refreshes RotSpeed[1] and
            // also expires the COM fraction flags.
            timerRotSpeedZero = new Timer();
            timerRotSpeedZero.Interval = 200;
            timerRotSpeedZero.Elapsed += TimerRotSpeedZero_Elapsed;
            timerRotSpeedZero.Start();

            timerRotSpeedOne = new Timer();
            timerRotSpeedOne.Interval = 200;
            timerRotSpeedOne.Elapsed += TimerRotSpeedOne_Elapsed;
            timerRotSpeedOne.Start();
        }

        /// <summary>
        /// Restarts the timers that ShutDown stops and makes the next input report apply both
        /// selectors again.
        /// </summary>
        protected override void Revive()
        {
            this.firstInput = true;
            this.firstOutput = true;
            // Starting a timer that is already running has no effect, so calling this without a
            // prior ShutDown does no harm.
            timerRotSpeedZero.Start();
            timerRotSpeedOne.Start();
        }

        /// <summary>
        /// First updates displayOn from power, then fills each half's top and bottom field from
        /// that half's dial mode. Each field is a string handed to WriteStringToBuffer, which reads
        /// '.' or ',' as the point on the character to its left.
        /// </summary>
        protected override void SetDisplayBuffer()
        {
            //on virtual aircraft, electrical master is not set on first start, thus the panel is not powered and display off

                if ((!displayOn && (dataStore.electricalMaster && dataStore.avionicsMaster || profile.SaitekIgnorePower)))
                {
                    // Power counts as both the electrical and avionics masters on, or the
                    // profile's ignore-power flag set. Switching on only lets the fields below be
                    // drawn in this same call.
                    displayOn = true;
                }
                else if ((displayOn && !(dataStore.electricalMaster && dataStore.avionicsMaster) && !profile.SaitekIgnorePower))
                {
                    // Turning off blanks the device once through ClearDisplay. While displayOn
                    // stays false, the method returns before touching the buffer.
                    displayOn = false;
                    ClearDisplay();
                }

            if (!displayOn)
            {
                return;
            }

            for (int j = 0; j < this.dials.Length; j++)
            {
                // Half 0 writes fields starting at cells 1 and 6, half 1 at cells 11 and 16. Each
                // field spans five cells.
                int topStart = 1;
                int bottomStart = 6;
                if (j == 1)
                {
                    topStart = 11;
                    bottomStart = 0x10;
                }
                // Five spaces is the fallback for a mode with no case below; WriteStringToBuffer
                // turns spaces into blank cells.
                string topText = "     ";
                string bottomText = "     ";
                DIAL_POSITIONS dials = this.dials[j];
                switch (dials)
                {
                    case DIAL_POSITIONS.COM1:
                        {
                            // Example: 11825000 / 100000 = 118.25, formatted with four decimals as
                            // 118.2500 and cut by two characters to 118.25. That fills five cells,
                            // with the point after the 8. profile.numberFormat sets the separator,
                            // and a comma works as the point too.
                            string com1Text = (((double)this.dataStore.com1ActiveFrequency) / 100000.0).ToString("F4", this.profile.numberFormat);
                            com1Text = com1Text.Substring(0, com1Text.Length - 2);
                            topText = com1Text;
                            com1Text = (((double)this.dataStore.com1StandbyFrequency) / 100000.0).ToString("F4", this.profile.numberFormat);
                            com1Text = com1Text.Substring(0, com1Text.Length - 2);
                            bottomText = com1Text;
                            break;
                        }

                    case DIAL_POSITIONS.COM2:
                        {
                            // Same formatting as COM1, from COM2's active and standby values.
                            string txt = (((double)this.dataStore.com2ActiveFrequency) / 100000.0).ToString("F4", this.profile.numberFormat);
                            txt = txt.Substring(0, txt.Length - 2);
                            topText = txt;
                            txt = (((double)this.dataStore.com2StandbyFrequency) / 100000.0).ToString("F4", this.profile.numberFormat);
                            txt = txt.Substring(0, txt.Length - 2);
                            bottomText = txt;
                            break;
                        }
                    case DIAL_POSITIONS.NAV1:
                        {
                            // NAV keeps two decimals by cutting one character from a three-decimal
                            // format: 11095000 gives 110.950, then 110.95.
                            string nav1Text = (((double)this.dataStore.nav1ActiveFrequency) / 100000.0).ToString("F3", this.profile.numberFormat);
                            nav1Text = nav1Text.Substring(0, nav1Text.Length - 1);
                            topText = nav1Text;
                            nav1Text = (((double)this.dataStore.nav1StandbyFrequency) / 100000.0).ToString("F3", this.profile.numberFormat);
                            nav1Text = nav1Text.Substring(0, nav1Text.Length - 1);
                            bottomText = nav1Text;
                            break;
                        }

                    case DIAL_POSITIONS.NAV2:
                        {
                            // Same formatting as NAV1, from NAV2's values.
                            string nav2Text = (((double)this.dataStore.nav2ActiveFrequency) / 100000.0).ToString("F3", this.profile.numberFormat);
                            nav2Text = nav2Text.Substring(0, nav2Text.Length - 1);
                            topText = nav2Text;
                            nav2Text = (((double)this.dataStore.nav2StandbyFrequency) / 100000.0).ToString("F3", this.profile.numberFormat);
                            nav2Text = nav2Text.Substring(0, nav2Text.Length - 1);
                            bottomText = nav2Text;
                            break;
                        }

                    case DIAL_POSITIONS.ADF:
                        // ADF values are divided by 100 and shown with one decimal, so 34500
                        // becomes 345.0. This format uses the current culture rather than
                        // profile.numberFormat. The top row is always ADF1 and the bottom ADF2,
                        // whatever selectedADF holds.
                        topText = (((double)this.dataStore.adf1ActiveFrequency) / 100.0).ToString("####.0");
                        bottomText = (((double)this.dataStore.adf2ActiveFrequency) / 100.0).ToString("####.0");
                        break;

                    case DIAL_POSITIONS.DME:
                        {
                            // Placeholder shown when the chosen DME reports neither distance nor
                            // speed above zero. Each space followed by a point becomes a 0xdf cell
                            // in the last three cells, and the first two cells stay blank.
                            topText = " . . .";
                            bottomText = " . . .";
                            // selectedDme 1 reads DME 1, and any other value reads DME 2. Distance
                            // uses 00.0 and speed 000, so 5.2 and 140 show as 05.2 and 140. The >=
                            // 0 tests matter only when the other value is positive: a negative
                            // value beside a positive one prints 0.0.
                            if (this.dataStore.selectedDme == 1L)
                            {
                                if ((this.dataStore.dme1Dist > 0.0) || (this.dataStore.dme1Speed > 0.0))
                                {
                                    topText = (this.dataStore.dme1Dist >= 0.0) ? this.dataStore.dme1Dist.ToString("00.0", this.profile.numberFormat) : "0.0";
                                    bottomText = (this.dataStore.dme1Speed >= 0.0) ? this.dataStore.dme1Speed.ToString("000", this.profile.numberFormat) : "0.0";
                                }
                            }
                            else if ((this.dataStore.dme2Dist > 0.0) || (this.dataStore.dme2Speed > 0.0))
                            {
                                topText = (this.dataStore.dme2Dist >= 0.0) ? this.dataStore.dme2Dist.ToString("00.0", this.profile.numberFormat) : "0.0";
                                bottomText = (this.dataStore.dme2Speed >= 0.0) ? this.dataStore.dme2Speed.ToString("000", this.profile.numberFormat) : "0.0";
                            }
                            break;
                        }

                    case DIAL_POSITIONS.XPDR:
                        {
                            double transponderValue = this.dataStore.transponder;
                            if (this.xpdrEditMode == XPDR_EDIT_MODE.XPDR)
                            {
                                // Dividing by 10 to the power of the selected digit puts the
                                // separator right after that digit, which becomes the display's
                                // marker. For code 1200: digit 1 gives 120, formatted 000.# as
                                // 120, then 120. and padded to 120.0. Digit 2 gives 12, which
                                // becomes 12.00. Digit 3 gives 1.2, padded to 1.200. Each case
                                // keeps the digits 1200 and moves only the point.
                                transponderValue /= Math.Pow(10.0, this.transponderDigit);
                                string format = "";
                                switch (this.transponderDigit)
                                {
                                    case 0:
                                        format = "0000";
                                        break;

                                    case 1:
                                        format = "000.#";
                                        break;

                                    case 2:
                                        format = "00.##";
                                        break;

                                    case 3:
                                        format = "0.###";
                                        break;
                                }
                                topText = transponderValue.ToString(format, this.profile.numberFormat);
                                // Digit 0 needs the point added after the last digit. For other
                                // digits the # placeholders drop trailing zeros, so the point is
                                // restored when missing and zeros are appended until there are
                                // four digits plus the point.
                                if (this.transponderDigit == 0)
                                {
                                    topText = topText + ".";
                                }
                                else
                                {
                                    if (!topText.Contains("."))
                                    {
                                        topText = topText + ".";
                                    }
                                    while (topText.Length < 5)
                                    {
                                        topText = topText + "0";
                                    }
                                }
                                // The trailing space blanks the field's fifth cell, so the four
                                // transponder digits sit in the field's first four cells.
                                topText = topText + " ";
                                // In transponder mode the bottom row has no point. MB shows, for
                                // example, 1013. HG shows the value times 100, so 29.92 becomes
                                // 2992. The four digits land in the field's last four cells.
                                if (this.qnhMode == QNH_DISP_MODE.MB)
                                {
                                    bottomText = this.dataStore.kohlsmannMb.ToString("F0", this.profile.numberFormat);
                                }
                                else
                                {
                                    bottomText = (this.dataStore.kohlsmannHg * 100.0).ToString("F0", this.profile.numberFormat);
                                }
                            }
                            else
                            {
                                // In altimeter mode the code is shown without a point and the
                                // altimeter value gets a trailing point. The point's position
                                // therefore tells which value the inner encoder currently changes.
                                topText = transponderValue.ToString("0000", this.profile.numberFormat);
                                while (topText.Length < 4)
                                {
                                    topText = topText + "0";
                                }
                                topText = topText + " ";
                                if (this.qnhMode == QNH_DISP_MODE.MB)
                                {
                                    bottomText = this.dataStore.kohlsmannMb.ToString("F0", this.profile.numberFormat) + ".";
                                }
                                else
                                {
                                    bottomText = (this.dataStore.kohlsmannHg * 100.0).ToString("F0", this.profile.numberFormat) + ".";
                                }
                            }
                            break;
                        }
                }

                this.WriteStringToBuffer(topText, topStart);
                this.WriteStringToBuffer(bottomText, bottomStart);
            }
        }

        /// <summary>
        /// Order matters here. Selector changes are applied before buttons and encoders, so an
        /// action in the same report already uses the new mode. lastInput is replaced only at the
        /// end, because the selector and button checks compare against the previous report.
        /// </summary>
        protected override void ProcessInput(byte[] data)
        {
            // The report is read as one int, and every check below masks it with RPButtons bits.
            int inputs = this.GetIntFromInputBuffer(data);
            long currentTime = DateTime.Now.Ticks;

            for (int i = 0; i < 2; i++)
            {
                // A selector is applied only when its own masked bits changed or on the first
                // report; bits of the other selector or of encoders do not trigger it.
                if (firstInput || ((lastInput & SelectorBits[i]) != (inputs & SelectorBits[i])))
                {
                    SetSelector(i, inputs & SelectorBits[i]);
                    forceDisplayUpdate = true;
                }
            }

            // A held button produces no further edges, so its press action runs once per press.
            FireButtonEvents(inputs, RPButtons.BTN_SWITCH_1);
            FireButtonEvents(inputs, RPButtons.BTN_SWITCH_2);

            // Encoders 0 and 1 are the first half's inner and outer knobs, 2 and 3 the second
            // half's. Up is checked before down for each.
            for (int i = 0; i < 4; i++)
            {
                CheckRotaryUp(i, inputs, currentTime);
                CheckRotaryDown(i, inputs, currentTime);
            }

            lastInput = inputs;
        }

        /// <summary>
        /// Stores the new masked value and maps it to a dial mode. One mapping serves both
        /// selectors because SEL_1 and SEL_2 bits fall in separate ranges. A value matching no
        /// single member (0, or two bits at once) updates SelectorPosition but leaves dials as it
        /// was.
        /// </summary>
        private void SetSelector(int i, int position)
        {
            if (this.SelectorPosition[i] == position)
            {
                return;
            }
            this.SelectorPosition[i] = position;
            // Controller mode sends a pair of MIDI events, value 0x7f then 0, numbered by the
            // position mask. It does not return, so dials below still follows the knob and the
            // display keeps up.
            if (this.myConfig.ControllerMode)
            {
                MainWindow.Instance.EnqueueMIDIEvent(new MidiEvent(this.device.Attributes.ProductId, this.myConfig.channel, this.SelectorPosition[i], 0x7f));
                MainWindow.Instance.EnqueueMIDIEvent(new MidiEvent(this.device.Attributes.ProductId, this.myConfig.channel, this.SelectorPosition[i], 0));
            }
            switch (((RPButtons)position))
            {
                case RPButtons.SEL_1_COM1:
                case RPButtons.SEL_2_COM1:
                    this.dials[i] = DIAL_POSITIONS.COM1;
                    break;

                case RPButtons.SEL_1_COM2:
                case RPButtons.SEL_2_COM2:
                    this.dials[i] = DIAL_POSITIONS.COM2;
                    break;

                case RPButtons.SEL_1_NAV1:
                case RPButtons.SEL_2_NAV1:
                    this.dials[i] = DIAL_POSITIONS.NAV1;
                    break;

                case RPButtons.SEL_1_NAV2:
                case RPButtons.SEL_2_NAV2:
                    this.dials[i] = DIAL_POSITIONS.NAV2;
                    break;

                case RPButtons.SEL_1_ADF:
                case RPButtons.SEL_2_ADF:
                    this.dials[i] = DIAL_POSITIONS.ADF;
                    break;

                case RPButtons.SEL_1_DME:
                case RPButtons.SEL_2_DME:
                    this.dials[i] = DIAL_POSITIONS.DME;
                    break;

                case RPButtons.SEL_1_XPDR:
                case RPButtons.SEL_2_XPDR:
                    this.dials[i] = DIAL_POSITIONS.XPDR;
                    break;
            }
        }

        /// <summary>
        /// Detects up clicks of one encoder and acts on release. While the bit is set in a report,
        /// it stamps the time, counts toward the half's speed and arms the trigger. The first
        /// report with the bit clear runs the action for the half's current dial.
        /// </summary>
        private void CheckRotaryUp(int Rotary, int NewInputs, long CurrentTime)
        {
            RPButtons rpb = RPButtons.ROT_INN_1_UP;
            switch (Rotary)
            {
                case 0:
                    rpb = RPButtons.ROT_INN_1_UP;
                    break;

                case 1:
                    rpb = RPButtons.ROT_OUT_1_UP;
                    break;

                case 2:
                    rpb = RPButtons.ROT_INN_2_UP;
                    break;

                case 3:
                    rpb = RPButtons.ROT_OUT_2_UP;
                    break;
            }
            // Every report with the bit set counts, so a click spanning two reports adds two to
            // RotSpeedCounter.
            if ((NewInputs & ((int)rpb)) > 0)
            {
                LastRotUp[Rotary] = CurrentTime;
                RotSpeedCounter[(Rotary < 2) ? 0 : 1]++;
                TriggerRotUp[Rotary] = true;
            }
            // The action runs on the first clear report after the bit was set, so each click acts
            // once however many reports held it.
            if (TriggerRotUp[Rotary] && ((NewInputs & ((int)rpb)) == 0))
            {
                TriggerRotUp[Rotary] = false;
                int selector = (Rotary < 2) ? 0 : 1;

                // With SingleClickEncoders set for the half, the first release only sets the
                // waiting flag, and the second runs the action and clears it. Otherwise every
                // release acts.
                if (WaitingRotUp[Rotary] || !SingleClickEncoders[selector])
                {
                    if (myConfig.ControllerMode)
                    {
                        // Value 0x41 with TURN_RIGHT, numbered by encoder bit plus selector mask.
                        // For example, ROT_INN_1_UP (1) with SEL_1_NAV1 (262144) gives 262145.
                        MainWindow.Instance.EnqueueMIDIEvent(new MidiEvent(this.device.Attributes.ProductId, this.myConfig.channel, ((int)rpb) + this.SelectorPosition[selector], 0x41, MidiEncoderType.TURN_RIGHT));
                        return;
                    }

                    switch (this.dials[selector])
                    {
                        case DIAL_POSITIONS.COM1:
                            {
                                switch (rpb)
                                {
                                    case RPButtons.ROT_INN_1_UP:
                                    case RPButtons.ROT_INN_2_UP:
                                        // The fraction flag marks recent inner-encoder use on
                                        // COM1. The KHZ event carries RotSpeed as its step count.
                                        com1FracTurn = true;
                                        LastCom1FracTurn = DateTime.Now.Ticks;
                                        PanelHandler.Instance._SaitekEventQueue.Enqueue(new SaitekEvent(SAITEK_EVENTS.RP_COM1_KHZ_UP, RotSpeed[selector]));
                                        break;

                                    case RPButtons.ROT_OUT_1_UP:
                                    case RPButtons.ROT_OUT_2_UP:
                                        // When com1Spacing8333 is set, the whole-number step goes
                                        // out as an event carrying the step count. Otherwise the
                                        // new standby value is computed here and sent as an
                                        // absolute SET.
                                        if (this.dataStore.com1Spacing8333)
                                            PanelHandler.Instance._SaitekEventQueue.Enqueue(new SaitekEvent(SAITEK_EVENTS.RP_COM1_MHZ_UP, RotSpeed[selector]));
                                        else
                                        {
                                            // Example: 11825000 + 100000 × 1 = 11925000, and /
                                            // 1000 gives 11925. Above 13697 the value wraps to 118
                                            // while keeping its last two digits, so 13725 becomes
                                            // 11825. Dec2Bcd then turns 11925 into 0x11925 for the
                                            // SET event.
                                            int deCom1StandbyVal = Convert.ToInt32(this.dataStore.com1StandbyFrequency + (100000 * RotSpeed[selector])) / 1000;
                                            if (deCom1StandbyVal > 13697)
                                            {
                                                int nr3 = deCom1StandbyVal % 100;
                                                deCom1StandbyVal = 11800 + nr3;
                                            }
                                            PanelHandler.Instance._SaitekEventQueue.Enqueue(new SaitekEvent(SAITEK_EVENTS.RP_COM1_SET, this.Dec2Bcd(deCom1StandbyVal)));
                                        }
                                        break;
                                }
                                break;
                            }
                        case DIAL_POSITIONS.COM2:
                            {
                                switch (rpb)
                                {
                                    case RPButtons.ROT_INN_1_UP:
                                    case RPButtons.ROT_INN_2_UP:
                                        // Same handling as COM1's inner encoder, for COM2.
                                        com2FracTurn = true;
                                        LastCom2FracTurn = DateTime.Now.Ticks;
                                        PanelHandler.Instance._SaitekEventQueue.Enqueue(new SaitekEvent(SAITEK_EVENTS.RP_COM2_KHZ_UP, RotSpeed[selector]));
                                        break;

                                    case RPButtons.ROT_OUT_1_UP:
                                    case RPButtons.ROT_OUT_2_UP:
                                        if (this.dataStore.com2Spacing8333)
                                            PanelHandler.Instance._SaitekEventQueue.Enqueue(new SaitekEvent(SAITEK_EVENTS.RP_COM2_MHZ_UP, RotSpeed[selector]));
                                        else
                                        {
                                            // Same computation and wrap as COM1, using COM2's
                                            // standby value and spacing flag.
                                            int deCom2StandbyVal = Convert.ToInt32(this.dataStore.com2StandbyFrequency + (100000 * RotSpeed[selector])) / 1000;
                                            if (deCom2StandbyVal > 13697)
                                            {
                                                int nr3 = deCom2StandbyVal % 100;
                                                deCom2StandbyVal = 11800 + nr3;
                                            }
                                            PanelHandler.Instance._SaitekEventQueue.Enqueue(new SaitekEvent(SAITEK_EVENTS.RP_COM2_SET, this.Dec2Bcd(deCom2StandbyVal)));
                                        }
                                        break;
                                }
                                break;
                            }
                        case DIAL_POSITIONS.NAV1:
                            {
                                switch (rpb)
                                {
                                    case RPButtons.ROT_INN_1_UP:
                                    case RPButtons.ROT_INN_2_UP:
                                        // Only the part below 100000 moves, by 2500 per step. It
                                        // resets to zero on reaching 100000 without carrying into
                                        // the whole part.
                                        int nav1std = Convert.ToInt32(dataStore.nav1StandbyFrequency);
                                        int nav1pre = nav1std / 100000 * 100000;
                                        int nav1post = nav1std % 100000;
                                        // Example: 11095000 splits into 11000000 and 95000. One
                                        // step gives 97500, and 11097500 / 1000 = 11097, where
                                        // integer division drops the last 500. At speed 5, 95000 +
                                        // 12500 = 107500 resets to 0, giving 11000.
                                        nav1post += (2500 * RotSpeed[selector]);
                                        if (nav1post >= 100000)
                                        {
                                            nav1post = 0;
                                        }
                                        nav1std = (nav1pre + nav1post) / 1000;
                                        PanelHandler.Instance._SaitekEventQueue.Enqueue(new SaitekEvent(SAITEK_EVENTS.RP_NAV1_SET, Dec2Bcd(nav1std)));
                                        break;

                                    case RPButtons.ROT_OUT_1_UP:
                                    case RPButtons.ROT_OUT_2_UP:
                                        // One whole step of 100000 per speed unit, wrapped above
                                        // 11797 to 108 with the same last two digits. For example,
                                        // 11795000 + 100000 gives 11895, which becomes 10895.
                                        int nav1stdout = Convert.ToInt32(this.dataStore.nav1StandbyFrequency + (100000 * RotSpeed[selector])) / 1000;
                                        if (nav1stdout > 11797)
                                        {
                                            int nr3 = nav1stdout % 100;
                                            nav1stdout = 10800 + nr3;
                                        }
                                        PanelHandler.Instance._SaitekEventQueue.Enqueue(new SaitekEvent(SAITEK_EVENTS.RP_NAV1_SET, this.Dec2Bcd(nav1stdout)));
                                        break;
                                }
                                break;
                            }

                        case DIAL_POSITIONS.NAV2:
                            {
                                switch (rpb)
                                {
                                    case RPButtons.ROT_INN_1_UP:
                                    case RPButtons.ROT_INN_2_UP:
                                        // Same fraction stepping as NAV1, applied to NAV2's
                                        // standby value.
                                        int nav2std = Convert.ToInt32(this.dataStore.nav2StandbyFrequency);
                                        int nav2pre = nav2std / 100000 * 100000;
                                        int nav2post = nav2std % 100000;
                                        nav2post += (2500 * RotSpeed[selector]);
                                        if (nav2post >= 100000)
                                        {
                                            nav2post = 0;
                                        }
                                        nav2std = (nav2pre + nav2post) / 1000;
                                        PanelHandler.Instance._SaitekEventQueue.Enqueue(new SaitekEvent(SAITEK_EVENTS.RP_NAV2_SET, Dec2Bcd(nav2std)));
                                        break;

                                    case RPButtons.ROT_OUT_1_UP:
                                    case RPButtons.ROT_OUT_2_UP:
                                        // Same whole-number step and wrap as NAV1, for NAV2.
                                        int nav2stdout = Convert.ToInt32(this.dataStore.nav2StandbyFrequency + (100000 * RotSpeed[selector])) / 1000;
                                        if (nav2stdout > 11797)
                                        {
                                            int nr3 = nav2stdout % 100;
                                            nav2stdout = 10800 + nr3;
                                        }
                                        PanelHandler.Instance._SaitekEventQueue.Enqueue(new SaitekEvent(SAITEK_EVENTS.RP_NAV2_SET, this.Dec2Bcd(nav2stdout)));
                                        break;
                                }
                                break;
                            }
                        case DIAL_POSITIONS.ADF:
                            {
                                // ADF events carry no step argument, so the matching event is
                                // queued RotSpeed times. selectedADF decides whether ADF1 or ADF2
                                // receives them.
                                for (uint i = 0; i < RotSpeed[selector]; i++)
                                {
                                    switch (rpb)
                                    {
                                        case RPButtons.ROT_INN_1_UP:
                                        case RPButtons.ROT_INN_2_UP:
                                            if (selectedADF == 1)
                                            {
                                                PanelHandler.Instance._SaitekEventQueue.Enqueue(new SaitekEvent(SAITEK_EVENTS.RP_ADF1_KHZ_UP));
                                            }
                                            if (selectedADF == 2)
                                            {
                                                PanelHandler.Instance._SaitekEventQueue.Enqueue(new SaitekEvent(SAITEK_EVENTS.RP_ADF2_KHZ_UP));
                                            }
                                            break;

                                        case RPButtons.ROT_OUT_1_UP:
                                        case RPButtons.ROT_OUT_2_UP:
                                            if (selectedADF == 1)
                                            {
                                                PanelHandler.Instance._SaitekEventQueue.Enqueue(new SaitekEvent(SAITEK_EVENTS.RP_ADF1_MHZ_UP));
                                            }
                                            if (selectedADF == 2)
                                            {
                                                PanelHandler.Instance._SaitekEventQueue.Enqueue(new SaitekEvent(SAITEK_EVENTS.RP_ADF2_MHZ_UP));
                                            }
                                            break;
                                    }
                                }
                                break;
                            }

                        case DIAL_POSITIONS.XPDR:
                            {
                                // In transponder mode the inner encoder queues one increment for
                                // the selected digit per click, whatever RotSpeed is.
                                if (this.xpdrEditMode == XPDR_EDIT_MODE.XPDR)
                                {
                                    switch (rpb)
                                    {
                                        case RPButtons.ROT_INN_1_UP:
                                        case RPButtons.ROT_INN_2_UP:
                                            switch (this.transponderDigit)
                                            {
                                                case 0:
                                                    PanelHandler.Instance._SaitekEventQueue.Enqueue(new SaitekEvent(SAITEK_EVENTS.RP_XPDR_1_UP));
                                                    break;
                                                case 1:
                                                    PanelHandler.Instance._SaitekEventQueue.Enqueue(new SaitekEvent(SAITEK_EVENTS.RP_XPDR_10_UP));
                                                    break;
                                                case 2:
                                                    PanelHandler.Instance._SaitekEventQueue.Enqueue(new SaitekEvent(SAITEK_EVENTS.RP_XPDR_100_UP));
                                                    break;
                                                case 3:
                                                    PanelHandler.Instance._SaitekEventQueue.Enqueue(new SaitekEvent(SAITEK_EVENTS.RP_XPDR_1000_UP));
                                                    break;
                                            }
                                            break;

                                        case RPButtons.ROT_OUT_1_UP:
                                        case RPButtons.ROT_OUT_2_UP:
                                            // Outer up lowers transponderDigit toward the ones
                                            // digit, wrapping from 0 to 3.
                                            this.transponderDigit--;
                                            if (this.transponderDigit < 0)
                                            {
                                                this.transponderDigit = 3;
                                            }
                                            break;
                                    }
                                    // This break ends the XPDR case, so the altimeter switch below
                                    // runs only in altimeter mode.
                                    break;
                                }
                                switch (rpb)
                                {
                                    case RPButtons.ROT_INN_1_UP:
                                    case RPButtons.ROT_INN_2_UP:
                                        // Inner up queues three KOHL_UP events in MB display and
                                        // one in HG display. Outer up only flips the display unit
                                        // and changes no simulator value.
                                        if (this.qnhMode == QNH_DISP_MODE.MB)
                                        {
                                            PanelHandler.Instance._SaitekEventQueue.Enqueue(new SaitekEvent(SAITEK_EVENTS.RP_KOHL_UP));
                                            PanelHandler.Instance._SaitekEventQueue.Enqueue(new SaitekEvent(SAITEK_EVENTS.RP_KOHL_UP));
                                            PanelHandler.Instance._SaitekEventQueue.Enqueue(new SaitekEvent(SAITEK_EVENTS.RP_KOHL_UP));
                                        }
                                        else
                                        {
                                            PanelHandler.Instance._SaitekEventQueue.Enqueue(new SaitekEvent(SAITEK_EVENTS.RP_KOHL_UP));
                                        }
                                        break;

                                    case RPButtons.ROT_OUT_1_UP:
                                    case RPButtons.ROT_OUT_2_UP:
                                        if (this.qnhMode == QNH_DISP_MODE.MB)
                                        {
                                            this.qnhMode = QNH_DISP_MODE.HG;
                                        }
                                        else
                                        {
                                            this.qnhMode = QNH_DISP_MODE.MB;
                                        }
                                        break;
                                }
                            }
                            break;
                    }
                    // Clearing the flag means that, under single-click pairing, the next release
                    // only arms again.
                    WaitingRotUp[Rotary] = false;
                }
                else
                {
                    WaitingRotUp[Rotary] = true;
                }
            }
        }

        /// <summary>
        /// Mirror of CheckRotaryUp for the down bits, with the same release timing, single-click
        /// pairing and speed counting. It differs in its wrap rules and sends MIDI value 0x3f with
        /// TURN_LEFT.
        /// </summary>
        private void CheckRotaryDown(int Rotary, int NewInputs, long CurrentTime)
        {
            RPButtons rpb = RPButtons.ROT_INN_1_DOWN;
            switch (Rotary)
            {
                case 0:
                    rpb = RPButtons.ROT_INN_1_DOWN;
                    break;

                case 1:
                    rpb = RPButtons.ROT_OUT_1_DOWN;
                    break;

                case 2:
                    rpb = RPButtons.ROT_INN_2_DOWN;
                    break;

                case 3:
                    rpb = RPButtons.ROT_OUT_2_DOWN;
                    break;
            }

            if ((NewInputs & ((int)rpb)) > 0)
            {
                LastRotDown[Rotary] = CurrentTime;
                RotSpeedCounter[(Rotary < 2) ? 0 : 1]++;
                TriggerRotDown[Rotary] = true;
            }
            if (TriggerRotDown[Rotary] && ((NewInputs & ((int)rpb)) == 0))
            {
                TriggerRotDown[Rotary] = false;
                int selector = (Rotary < 2) ? 0 : 1;

                if (WaitingRotDown[Rotary] || !SingleClickEncoders[selector])
                {
                    if (myConfig.ControllerMode)
                    {
                        // Uses the same numbering as the up direction, for example ROT_INN_1_DOWN
                        // (2) plus the selector mask.
                        MainWindow.Instance.EnqueueMIDIEvent(new MidiEvent(this.device.Attributes.ProductId, this.myConfig.channel, (int)rpb + this.SelectorPosition[selector], 0x3f, MidiEncoderType.TURN_LEFT));
                        return;
                    }

                    switch (this.dials[selector])
                    {
                        case DIAL_POSITIONS.COM1:
                            {
                                switch (rpb)
                                {
                                    case RPButtons.ROT_INN_1_DOWN:
                                    case RPButtons.ROT_INN_2_DOWN:
                                        com1FracTurn = true;
                                        LastCom1FracTurn = DateTime.Now.Ticks;
                                        PanelHandler.Instance._SaitekEventQueue.Enqueue(new SaitekEvent(SAITEK_EVENTS.RP_COM1_KHZ_DOWN, RotSpeed[selector]));
                                        break;

                                    case RPButtons.ROT_OUT_1_DOWN:
                                    case RPButtons.ROT_OUT_2_DOWN:
                                        if (this.dataStore.com1Spacing8333)
                                            PanelHandler.Instance._SaitekEventQueue.Enqueue(new SaitekEvent(SAITEK_EVENTS.RP_COM1_MHZ_DOWN, RotSpeed[selector]));
                                        else
                                        { 
                                            // Down wraps below 11800 to 136 with the same last two
                                            // digits, so 11725 becomes 13625 before Dec2Bcd.
                                            int deCom1StandbyVal = Convert.ToInt32(this.dataStore.com1StandbyFrequency - (100000 * RotSpeed[selector])) / 1000;
                                            if (deCom1StandbyVal < 11800)
                                            {
                                                int nr3 = deCom1StandbyVal % 100;
                                                deCom1StandbyVal = 13600 + nr3;
                                            }
                                            PanelHandler.Instance._SaitekEventQueue.Enqueue(new SaitekEvent(SAITEK_EVENTS.RP_COM1_SET, this.Dec2Bcd(deCom1StandbyVal)));
                                        }
                                        break;
                                }
                                break;
                            }
                        case DIAL_POSITIONS.COM2:
                            {
                                switch (rpb)
                                {
                                    case RPButtons.ROT_INN_1_DOWN:
                                    case RPButtons.ROT_INN_2_DOWN:
                                        com2FracTurn = true;
                                        LastCom2FracTurn = DateTime.Now.Ticks;
                                        PanelHandler.Instance._SaitekEventQueue.Enqueue(new SaitekEvent(SAITEK_EVENTS.RP_COM2_KHZ_DOWN, RotSpeed[selector]));
                                        break;

                                    case RPButtons.ROT_OUT_1_DOWN:
                                    case RPButtons.ROT_OUT_2_DOWN:
                                        if (this.dataStore.com2Spacing8333)
                                            PanelHandler.Instance._SaitekEventQueue.Enqueue(new SaitekEvent(SAITEK_EVENTS.RP_COM2_MHZ_DOWN, RotSpeed[selector]));
                                        else
                                        {
                                            // Same down wrap as COM1, for COM2's standby value.
                                            int deCom2StandbyVal = Convert.ToInt32(this.dataStore.com2StandbyFrequency - (100000 * RotSpeed[selector])) / 1000;
                                            if (deCom2StandbyVal < 11800)
                                            {
                                                int nr3 = deCom2StandbyVal % 100;
                                                deCom2StandbyVal = 13600 + nr3;
                                            }
                                            PanelHandler.Instance._SaitekEventQueue.Enqueue(new SaitekEvent(SAITEK_EVENTS.RP_COM2_SET, this.Dec2Bcd(deCom2StandbyVal)));
                                        }
                                        break;
                                }
                                break;
                            }
                        case DIAL_POSITIONS.NAV1:
                            {
                                switch (rpb)
                                {
                                    case RPButtons.ROT_INN_1_DOWN:
                                    case RPButtons.ROT_INN_2_DOWN:
                                        int nav1std = Convert.ToInt32(this.dataStore.nav1StandbyFrequency);
                                        int nav1pre = nav1std / 100000 * 100000;
                                        int nav1post = nav1std % 100000;
                                        // Below zero the fraction jumps to 97500 whatever the step
                                        // size. For example, 0 - 2500 becomes 97500, and 11097500
                                        // / 1000 gives 11097 while the whole part stays the same.
                                        nav1post -= (2500 * RotSpeed[selector]);
                                        if (nav1post < 0)
                                        {
                                            nav1post = 97500;
                                        }
                                        nav1std = Convert.ToInt32((nav1pre + nav1post) / 1000);
                                        PanelHandler.Instance._SaitekEventQueue.Enqueue(new SaitekEvent(SAITEK_EVENTS.RP_NAV1_SET, Dec2Bcd(nav1std)));
                                        break;

                                    case RPButtons.ROT_OUT_1_DOWN:
                                    case RPButtons.ROT_OUT_2_DOWN:
                                        // Below 10800 the value wraps to 117 with the same last
                                        // two digits, so 10795 becomes 11795.
                                        int nav1stdout = Convert.ToInt32(this.dataStore.nav1StandbyFrequency - (100000 * RotSpeed[selector])) / 1000;
                                        if (nav1stdout < 10800)
                                        {
                                            int nr3 = nav1stdout % 100;
                                            nav1stdout = 11700 + nr3;
                                        }
                                        PanelHandler.Instance._SaitekEventQueue.Enqueue(new SaitekEvent(SAITEK_EVENTS.RP_NAV1_SET, this.Dec2Bcd(nav1stdout)));
                                        break;
                                }
                                break;
                            }
                        case DIAL_POSITIONS.NAV2:
                            {
                                switch (rpb)
                                {
                                    case RPButtons.ROT_INN_1_DOWN:
                                    case RPButtons.ROT_INN_2_DOWN:
                                        int nav2std = Convert.ToInt32(this.dataStore.nav2StandbyFrequency);
                                        int nav2pre = nav2std / 100000 * 100000;
                                        int nav2post = nav2std % 100000;
                                        // Same fraction stepping and wrap as NAV1, for NAV2.
                                        nav2post -= (2500 * RotSpeed[selector]);
                                        if (nav2post < 0)
                                        {
                                            nav2post = 97500;
                                        }
                                        nav2std = Convert.ToInt32((nav2pre + nav2post) / 1000);
                                        PanelHandler.Instance._SaitekEventQueue.Enqueue(new SaitekEvent(SAITEK_EVENTS.RP_NAV2_SET, Dec2Bcd(nav2std)));
                                        break;

                                    case RPButtons.ROT_OUT_1_DOWN:
                                    case RPButtons.ROT_OUT_2_DOWN:
                                        // Same whole-number wrap as NAV1, for NAV2.
                                        int nav2stdout = Convert.ToInt32(this.dataStore.nav2StandbyFrequency - (100000 * RotSpeed[selector])) / 1000;
                                        if (nav2stdout < 10800)
                                        {
                                            int nr3 = nav2stdout % 100;
                                            nav2stdout = 11700 + nr3;
                                        }
                                        PanelHandler.Instance._SaitekEventQueue.Enqueue(new SaitekEvent(SAITEK_EVENTS.RP_NAV2_SET, this.Dec2Bcd(nav2stdout)));
                                        break;
                                }
                                break;
                            }
                        case DIAL_POSITIONS.ADF:
                            {
                                // Each click queues RotSpeed decrement events for the ADF that
                                // selectedADF picks.
                                for (int i = 0; i < RotSpeed[selector]; i++)
                                {
                                    switch (rpb)
                                    {
                                        case RPButtons.ROT_INN_1_DOWN:
                                        case RPButtons.ROT_INN_2_DOWN:
                                            if (selectedADF == 1)
                                            {
                                                PanelHandler.Instance._SaitekEventQueue.Enqueue(new SaitekEvent(SAITEK_EVENTS.RP_ADF1_KHZ_DOWN));
                                            }
                                            if (selectedADF == 2)
                                            {
                                                PanelHandler.Instance._SaitekEventQueue.Enqueue(new SaitekEvent(SAITEK_EVENTS.RP_ADF2_KHZ_DOWN));
                                            }
                                            break;

                                        case RPButtons.ROT_OUT_1_DOWN:
                                        case RPButtons.ROT_OUT_2_DOWN:
                                            if (selectedADF == 1)
                                            {
                                                PanelHandler.Instance._SaitekEventQueue.Enqueue(new SaitekEvent(SAITEK_EVENTS.RP_ADF1_MHZ_DOWN));
                                            }
                                            if (selectedADF == 2)
                                            {
                                                PanelHandler.Instance._SaitekEventQueue.Enqueue(new SaitekEvent(SAITEK_EVENTS.RP_ADF2_MHZ_DOWN));
                                            }
                                            break;
                                    }
                                }
                                break;
                            }

                        case DIAL_POSITIONS.XPDR:
                            {
                                if (this.xpdrEditMode == XPDR_EDIT_MODE.XPDR)
                                {
                                    switch (rpb)
                                    {
                                        case RPButtons.ROT_INN_1_DOWN:
                                        case RPButtons.ROT_INN_2_DOWN:
                                            // Queues one decrement for the selected digit per
                                            // click, mirroring the up direction.
                                            switch (this.transponderDigit)
                                            {
                                                case 0:
                                                    PanelHandler.Instance._SaitekEventQueue.Enqueue(new SaitekEvent(SAITEK_EVENTS.RP_XPDR_1_DOWN));
                                                    break;
                                                case 1:
                                                    PanelHandler.Instance._SaitekEventQueue.Enqueue(new SaitekEvent(SAITEK_EVENTS.RP_XPDR_10_DOWN));
                                                    break;
                                                case 2:
                                                    PanelHandler.Instance._SaitekEventQueue.Enqueue(new SaitekEvent(SAITEK_EVENTS.RP_XPDR_100_DOWN));
                                                    break;
                                                case 3:
                                                    PanelHandler.Instance._SaitekEventQueue.Enqueue(new SaitekEvent(SAITEK_EVENTS.RP_XPDR_1000_DOWN));
                                                    break;
                                            }
                                            break;

                                        case RPButtons.ROT_OUT_1_DOWN:
                                        case RPButtons.ROT_OUT_2_DOWN:
                                            // Outer down raises transponderDigit toward the
                                            // thousands digit, wrapping from 3 back to 0.
                                            this.transponderDigit++;
                                            if (this.transponderDigit > 3)
                                            {
                                                this.transponderDigit = 0;
                                            }
                                            break;
                                    }
                                    break;
                                }
                                switch (rpb)
                                {
                                    case RPButtons.ROT_INN_1_DOWN:
                                    case RPButtons.ROT_INN_2_DOWN:
                                        // Three KOHL_DOWN events in MB display and one in HG,
                                        // matching the up direction.
                                        if (this.qnhMode == QNH_DISP_MODE.MB)
                                        {
                                            PanelHandler.Instance._SaitekEventQueue.Enqueue(new SaitekEvent(SAITEK_EVENTS.RP_KOHL_DOWN));
                                            PanelHandler.Instance._SaitekEventQueue.Enqueue(new SaitekEvent(SAITEK_EVENTS.RP_KOHL_DOWN));
                                            PanelHandler.Instance._SaitekEventQueue.Enqueue(new SaitekEvent(SAITEK_EVENTS.RP_KOHL_DOWN));
                                        }
                                        else
                                        {
                                            PanelHandler.Instance._SaitekEventQueue.Enqueue(new SaitekEvent(SAITEK_EVENTS.RP_KOHL_DOWN));
                                        }
                                        break;

                                    case RPButtons.ROT_OUT_1_DOWN:
                                    case RPButtons.ROT_OUT_2_DOWN:
                                        // The unit toggle is the same for both directions, so any
                                        // outer click flips it.
                                        if (this.qnhMode == QNH_DISP_MODE.MB)
                                        {
                                            this.qnhMode = QNH_DISP_MODE.HG;
                                        }
                                        else
                                        {
                                            this.qnhMode = QNH_DISP_MODE.MB;
                                        }
                                        break;
                                }
                            }
                            break;
                    }
                    WaitingRotDown[Rotary] = false;
                }
                else
                {
                    WaitingRotDown[Rotary] = true;
                }
            }
        }

        /// <summary>
        /// Acts on an edge of one button bit compared with lastInput. A press runs the action for
        /// the half's current dial at once, and a release only checks for a long hold in COM modes.
        /// Controller mode replaces both with MIDI values 0x7f and 0, numbered by the button bit
        /// alone, with no dial dependency.
        /// </summary>
        private void FireButtonEvents(int Inputs, RPButtons Btn)
        {
            if ((lastInput & ((int)Btn)) != (Inputs & ((int)Btn)))
            {
                long pressDuration;
                // A bit now set is a press; a bit now clear is a release.
                if ((Inputs & ((int)Btn)) > 0)
                {
                    if (myConfig.ControllerMode)
                    {
                        MainWindow.Instance.EnqueueMIDIEvent(new MidiEvent(this.device.Attributes.ProductId, this.myConfig.channel, (int)Btn, 0x7f));
                        return;
                    }

                    // Button 1 uses dials[0] and button 2 uses dials[1]. COM and NAV queue a
                    // standby swap and DME queues its toggle. ADF and XPDR only flip local state
                    // (selectedADF, xpdrEditMode), which the encoders and display read.
                    switch (Btn)
                    {
                        case RPButtons.BTN_SWITCH_1:
                            LastButton1Press = DateTime.Now.Ticks;
                            button1Press = true;
                            switch (dials[0])
                            {
                                case DIAL_POSITIONS.COM1:
                                    PanelHandler.Instance._SaitekEventQueue.Enqueue(new SaitekEvent(SAITEK_EVENTS.RP_FLIP_COM1));
                                    break;
                                case DIAL_POSITIONS.COM2:
                                    PanelHandler.Instance._SaitekEventQueue.Enqueue(new SaitekEvent(SAITEK_EVENTS.RP_FLIP_COM2));
                                    break;
                                case DIAL_POSITIONS.NAV1:
                                    PanelHandler.Instance._SaitekEventQueue.Enqueue(new SaitekEvent(SAITEK_EVENTS.RP_FLIP_NAV1));
                                    break;
                                case DIAL_POSITIONS.NAV2:
                                    PanelHandler.Instance._SaitekEventQueue.Enqueue(new SaitekEvent(SAITEK_EVENTS.RP_FLIP_NAV2));
                                    break;
                                case DIAL_POSITIONS.ADF:
                                    if (selectedADF == 1)
                                    {
                                        selectedADF = 2;
                                    }
                                    else
                                    {
                                        selectedADF = 1;
                                    }
                                    break;
                                case DIAL_POSITIONS.DME:
                                    PanelHandler.Instance._SaitekEventQueue.Enqueue(new SaitekEvent(SAITEK_EVENTS.RP_FLIP_DME));
                                    break;
                                case DIAL_POSITIONS.XPDR:
                                    if (this.xpdrEditMode == XPDR_EDIT_MODE.XPDR)
                                    {
                                        this.xpdrEditMode = XPDR_EDIT_MODE.QNH;
                                    }
                                    else
                                    {
                                        this.xpdrEditMode = XPDR_EDIT_MODE.XPDR;
                                    }
                                    break;
                            }
                            break;

                        case RPButtons.BTN_SWITCH_2:
                            LastButton2Press = DateTime.Now.Ticks;
                            button2Press = true;
                            switch (dials[1])
                            {
                                case DIAL_POSITIONS.COM1:
                                    PanelHandler.Instance._SaitekEventQueue.Enqueue(new SaitekEvent(SAITEK_EVENTS.RP_FLIP_COM1));
                                    break;
                                case DIAL_POSITIONS.COM2:
                                    PanelHandler.Instance._SaitekEventQueue.Enqueue(new SaitekEvent(SAITEK_EVENTS.RP_FLIP_COM2));
                                    break;
                                case DIAL_POSITIONS.NAV1:
                                    PanelHandler.Instance._SaitekEventQueue.Enqueue(new SaitekEvent(SAITEK_EVENTS.RP_FLIP_NAV1));
                                    break;
                                case DIAL_POSITIONS.NAV2:
                                    PanelHandler.Instance._SaitekEventQueue.Enqueue(new SaitekEvent(SAITEK_EVENTS.RP_FLIP_NAV2));
                                    break;
                                case DIAL_POSITIONS.ADF:
                                    if (selectedADF == 1)
                                    {
                                        selectedADF = 2;
                                    }
                                    else
                                    {
                                        selectedADF = 1;
                                    }
                                    break;
                                case DIAL_POSITIONS.DME:
                                    PanelHandler.Instance._SaitekEventQueue.Enqueue(new SaitekEvent(SAITEK_EVENTS.RP_FLIP_DME));
                                    break;
                                case DIAL_POSITIONS.XPDR:
                                    if (this.xpdrEditMode == XPDR_EDIT_MODE.XPDR)
                                    {
                                        this.xpdrEditMode = XPDR_EDIT_MODE.QNH;
                                    }
                                    else
                                    {
                                        this.xpdrEditMode = XPDR_EDIT_MODE.XPDR;
                                    }
                                    break;
                            }
                            break;
                    }
                    LastButtonDownTick = DateTime.Now.Ticks;
                    LastButtonDown = Btn;
                }
                else
                {
                    if (myConfig.ControllerMode)
                    {
                        MainWindow.Instance.EnqueueMIDIEvent(new MidiEvent(this.device.Attributes.ProductId, this.myConfig.channel, (int)Btn, 0));
                        return;
                    }
                    switch (Btn)
                    {
                        case RPButtons.BTN_SWITCH_1:
                            // The hold is measured from this button's own press tick, and
                            // 7,500,000 ticks is 0.75 s. The dial is read again at release, so
                            // moving the selector while holding changes which case runs.
                            pressDuration = DateTime.Now.Ticks - LastButton1Press;
                            switch (dials[0])
                            {
                                case DIAL_POSITIONS.COM1:
                                    // A long hold queues the spacing toggle and a second swap. The
                                    // press already queued one swap, so with the default swap
                                    // assignment the two cancel and the frequencies end where they
                                    // began.
                                    if (button1Press && (pressDuration > 7500000L))
                                    {
                                        PanelHandler.Instance._SaitekEventQueue.Enqueue(new SaitekEvent(SAITEK_EVENTS.RP_TOGGLE_COM1_8333));
                                        PanelHandler.Instance._SaitekEventQueue.Enqueue(new SaitekEvent(SAITEK_EVENTS.RP_FLIP_COM1));
                                    }
                                    break;
                                case DIAL_POSITIONS.COM2:
                                    if (button1Press && (pressDuration > 7500000L))
                                    {
                                        PanelHandler.Instance._SaitekEventQueue.Enqueue(new SaitekEvent(SAITEK_EVENTS.RP_TOGGLE_COM2_8333));
                                        PanelHandler.Instance._SaitekEventQueue.Enqueue(new SaitekEvent(SAITEK_EVENTS.RP_FLIP_COM2));
                                    }
                                    break;
                                case DIAL_POSITIONS.NAV1:
                                    break;
                                case DIAL_POSITIONS.NAV2:
                                    break;
                                case DIAL_POSITIONS.ADF:
                                    break;
                                case DIAL_POSITIONS.DME:
                                    break;
                                case DIAL_POSITIONS.XPDR:
                                    break;
                            }
                            // Cleared on every release, so a later release without a
                            // flight-sim-mode press is never timed against an old tick.
                            button1Press = false;
                            break;

                        case RPButtons.BTN_SWITCH_2:
                            // Same long-hold rules as button 1, timed from LastButton2Press and
                            // read against dials[1].
                            pressDuration = DateTime.Now.Ticks - LastButton2Press;
                            switch (dials[1])
                            {
                                case DIAL_POSITIONS.COM1:
                                    if (button2Press && (pressDuration > 7500000L))
                                    {
                                        PanelHandler.Instance._SaitekEventQueue.Enqueue(new SaitekEvent(SAITEK_EVENTS.RP_TOGGLE_COM1_8333));
                                        PanelHandler.Instance._SaitekEventQueue.Enqueue(new SaitekEvent(SAITEK_EVENTS.RP_FLIP_COM1));
                                    }
                                    break;
                                case DIAL_POSITIONS.COM2:
                                    if (button2Press && (pressDuration > 7500000L))
                                    {
                                        PanelHandler.Instance._SaitekEventQueue.Enqueue(new SaitekEvent(SAITEK_EVENTS.RP_TOGGLE_COM2_8333));
                                        PanelHandler.Instance._SaitekEventQueue.Enqueue(new SaitekEvent(SAITEK_EVENTS.RP_FLIP_COM2));
                                    }
                                    break;
                                case DIAL_POSITIONS.NAV1:
                                    break;
                                case DIAL_POSITIONS.NAV2:
                                    break;
                                case DIAL_POSITIONS.ADF:
                                    break;
                                case DIAL_POSITIONS.DME:
                                    break;
                                case DIAL_POSITIONS.XPDR:
                                    break;
                            }
                            button2Press = false;
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Blanks every cell after byte 0, restores the zero bytes at 0, 21 and 22, and sends the
        /// whole buffer to the device as one feature report.
        /// </summary>
        protected override void ClearDisplay()
        {
            for (int i = 1; i < this.displayBuffer.Length; i++)
            {
                this.displayBuffer[i] = 255;
            }
            this.displayBuffer[0] = 0;
            this.displayBuffer[21] = 0;
            this.displayBuffer[22] = 0;
            this.device.WriteFeatureData(this.displayBuffer);
        }

        /// <summary>
        /// Writes s right-aligned into the five cells from startPoint to startPoint + 4, walking
        /// from the last character leftward. A '.' or ',' takes no cell and sets the point on the
        /// next character to its left: a digit becomes its value plus 0xd0, any other character
        /// 0xdf. Other non-digits become 0xff. Example: 118.25 at cell 1 puts 5 and 2 in cells 5
        /// and 4, 8 + 0xd0 = 0xd8 in cell 3, and 1 in cells 2 and 1.
        /// </summary>
        private void WriteStringToBuffer(string s, int startPoint)
        {
            int position = startPoint + 4;
            // Only the first four cells are reset here; the fifth is overwritten by the rightmost
            // character that is not a point.
            for (int i = 0; i < 4; i++)
            {
                this.displayBuffer[startPoint + i] = 0xff;
            }
            bool decimalPoint = false;
            for (int i = s.Length - 1; i >= 0; i--)
            {
                char c = s[i];
                if ((c == '.') || (c == ','))
                {
                    decimalPoint = true;
                    continue;
                }
                if ((c >= '0') && (c <= '9'))
                {
                    // Digits that would fall left of startPoint are not written.
                    if (position >= startPoint)
                    {
                        this.displayBuffer[position] = Convert.ToByte((int)(c - '0'));
                    }
                    if (decimalPoint)
                    {
                        this.displayBuffer[position] = Convert.ToByte((int)(this.displayBuffer[position] + 0xd0));
                    }
                }
                else if (position >= startPoint)
                {
                    if(decimalPoint)
                    {
                        this.displayBuffer[position] = 0xdf;
                    }
                    else
                    {
                        this.displayBuffer[position] = 0xff;
                    }                       
                }
                // Every character that is not a point uses one cell, written or not.
                position--;
                if (decimalPoint)
                {
                    // The point applies only to the one character immediately left of it.
                    decimalPoint = false;
                }
            }
        }

        /// <summary>
        /// Every SET event gets its value from here. The values are built as decimal numbers in the
        /// encoder handlers and queued with one hex digit per decimal digit.
        /// </summary>
        private int Dec2Bcd(int DecNum)
        {
            //IN: decimal number
            //OUT: integer whose hex digits are the decimal digits, e.g. IN 11500 -> OUT 0x11500
            int Num = DecNum;
            // A second example: 25 becomes 2 × 16 + 5 = 37, which is 0x25.
            int BcdNum = HornerScheme(Num, 10, 16);

            return BcdNum;
        }

        /// <summary>
        /// Recursively splits off the lowest base-Divider digit and rebuilds the number in base
        /// Factor: HornerScheme(Num / Divider) × Factor + Num % Divider. Example with 10 and 16:
        /// 118 gives (1 × 16 + 1) × 16 + 8 = 280, which is 0x118. Recursion depth equals the number
        /// of digits.
        /// </summary>
        private int HornerScheme(int Num, int Divider, int Factor)
        {
            int RestN = 0, DivN = 0, ResultN = 0;

            RestN = Num % Divider;
            DivN = Num / Divider;
            // Both parts zero means no digits remain. This base case also maps 0 to 0.
            if (DivN != 0 || RestN != 0)
                ResultN = ResultN + HornerScheme(DivN, Divider, Factor) * Factor + RestN;

            return ResultN;
        }

        /// <summary>
        /// ToList builds a new list on each call, but it holds the array's own event instances.
        /// </summary>
        public override List<SaitekEvent> GetDefaultAssignments()
        {
            return defaultEvents.ToList<SaitekEvent>();
        }

        /// <summary>
        /// Unlike ClearDisplay, leaves bytes 0, 21 and 22 as they are. It also clears displayOn, so
        /// the next SetDisplayBuffer checks power again before drawing.
        /// </summary>
        protected override void TurnOffDisplay()
        {
            for (int i = 1; i < this.displayBuffer.Length; i++)
            {
                this.displayBuffer[i] = 255;
            }
            this.displayOn = false;
            this.device.WriteFeatureData(this.displayBuffer);
        }

        /// <summary>
        /// Besides refreshing half 1's speed, this tick expires each COM fraction flag 0.75 s after
        /// its last inner-encoder click.
        /// </summary>
        private void TimerRotSpeedOne_Elapsed(object sender, ElapsedEventArgs e)
        {
            if (com1FracTurn)
            {
                // Ticks are 100 ns each, so 7,500,000 ticks is 0.75 s.
                if ((DateTime.Now.Ticks - LastCom1FracTurn) > 7500000L)
                {
                    com1FracTurn = false;
                }
            }
            if (com2FracTurn)
            {
                if ((DateTime.Now.Ticks - LastCom2FracTurn) > 7500000L)
                {
                    com2FracTurn = false;
                }
            }
            SetRotSpeedCounter(1);
        }

        /// <summary>
        /// Only index 0 is refreshed here and only index 1 by the other timer. RotSpeed is read as
        /// RotSpeed[selector], where selector is 0 or 1, and clicks are counted per panel half:
        /// index 0 for encoders 0 and 1, index 1 for encoders 2 and 3. So both encoders of each
        /// half feed that half's speed value.
        /// </summary>
        private void TimerRotSpeedZero_Elapsed(object sender, ElapsedEventArgs e)
        {
            SetRotSpeedCounter(0);
        }

        /// <summary>
        /// Compares the clicks counted for a half since the previous tick. No new clicks resets the
        /// counter and sets speed 1. More than 5 new clicks gives 5, more than 10 gives 10, more
        /// than 15 gives 20, and 1 to 5 keep the previous speed. Example: 12 in one tick gives 10,
        /// a following tick with 3 keeps 10, and a silent tick drops it to 1.
        /// </summary>
        private void SetRotSpeedCounter(int index)
        {
            if (RotSpeedCounter[index] == LastRotSpeedCounter[index])
            {
                RotSpeedCounter[index] = 0;
                RotSpeed[index] = 1;
            }
            // The checks run in rising order, so the last one that holds wins. A difference of 16,
            // for example, passes all three and ends at 20.
            if ((RotSpeedCounter[index] - LastRotSpeedCounter[index]) > 5)
            {
                RotSpeed[index] = 5;
            }
            if ((RotSpeedCounter[index] - LastRotSpeedCounter[index]) > 10)
            {
                RotSpeed[index] = 10;
            }
            if ((RotSpeedCounter[index] - LastRotSpeedCounter[index]) > 15)
            {
                RotSpeed[index] = 20;
            }
            // Saving the count (0 after a silent tick) makes the next tick measure only clicks
            // that arrive after this one.
            LastRotSpeedCounter[index] = RotSpeedCounter[index];
        }

        /// <summary>
        /// Stops both speed timers; Revive starts them again.
        /// </summary>
        protected override void ShutDown()
        {
            timerRotSpeedZero.Stop();
            timerRotSpeedOne.Stop();
        }

        /// <summary>
        /// Copy list holding the same variable objects as availableVars, as with
        /// GetDefaultAssignments.
        /// </summary>
        public override List<SaitekVariable> GetAvailableVariables()
        {
            return availableVars.ToList<SaitekVariable>();
        }

    }
}
