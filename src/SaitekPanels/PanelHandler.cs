/*
 * Runs a hidden 1x1 WinForms window whose message pump carries a SimConnect session, and bridges
 * that session to hardware panels in both directions. On load it connects, registers a fixed
 * user-data definition and system-event subscriptions, gathers panel event assignments, and binds
 * their simulator names to numeric ids. Two WinForms timers then drive the work on the form's
 * thread. The data timer asks for one user-data snapshot per tick, and the reply handler copies it
 * into the shared SimulatorDataStore; the display timer drains panel events from a concurrent
 * queue and turns them into SimConnect events, variable writes or script calls. Aircraft changes
 * flow from the open handshake, through a system-state or load event, to a one-shot title request
 * that selects the configuration whose overrides take precedence. A stop request closes the form,
 * which disposes SimConnect and disconnects the panels.
 */
using System;
using System.CodeDom;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Media;
using System.Xml.Serialization;
using Microsoft.FlightSimulator.SimConnect;
using SharpDX.DirectInput;
using TormeLia.Scripting;
using TormeLia;

namespace TormeLia.SaitekPanels
{
    /// <summary>
    /// This is a singleton implemented as a Form which has a message pump.  SimConnect wants a message pump so this is
    /// the cleanest way to do it since other solutions basically cause updates to run in hard to debug threads.
    /// </summary>
    public class PanelHandler : Form
    {
        /// <summary>
        /// These are from the SDK.
        /// </summary>
        public enum NOTIFICATION_GROUPS
        {
            /// <summary>
            /// Group id passed with each event sent in CallKeyAction, which transmits it together
            /// with the group-id-is-priority flag.
            /// </summary>
            EVENT_GROUP,
        };

        /// <summary>
        /// Requests we will make of the simulator.
        /// </summary>
        public enum DATA_REQUESTS
        {
            /// <summary>
            /// Request ids come back in dwRequestID, and simconnect_OnRecvSimobjectData switches on
            /// them to tell a polling reply from an aircraft title reply.
            /// </summary>
            NO_REQUEST = 0,
            USER_DATA_LOOP = 1,
            /// <summary>
            /// Issued once per system-state or flight/aircraft-load notification to fetch the title
            /// used to pick a configuration.
            /// </summary>
            REQUEST_AC_DATA = 2,
            /// <summary>
            /// Used for the RequestSystemState call made after the open handshake.
            /// </summary>
            SYSTEM_STATE = 3,
        };

        /// <summary>
        /// Defines the kinds of events we can receive from the simulator.
        /// </summary>
        public enum EVENTS
        {
            /// <summary>
            /// These first values double as client event ids for the system events subscribed in
            /// initDataRequest; their notifications return through OnRecvEvent or
            /// OnRecvEventFilename.
            /// </summary>
            PAUSE,
            FLIGHTLOAD,
            AIRCRAFTLOAD,
            /// <summary>
            /// BindEvent hands out ids from this base upward, one per distinct simulator event
            /// name: the first mapped name gets 1000, the next new name 1001.
            /// </summary>
            ASSIGNED_EVENT_BASE = 1000,
            ASSIGNED_EVENT_END = 1999,
        };

        /// <summary>
        /// Defines the kinds of structures built from simulator data we can use.
        /// </summary>
        public enum DEFINITIONS
        {
            /// <summary>
            /// AC_DATA and USER_DATA are the two fixed definitions built in initDataRequest.
            /// </summary>
            AC_DATA,
            USER_DATA,
            /// <summary>
            /// Ids from here upward are handed out by BindDefinition, one per distinct simulator
            /// variable name, starting at 1000.
            /// </summary>
            ASSIGNED_VARIABLE_BASE = 1000,
            ASSIGNED_VARIABLE_END = 4999
        };

        /// <summary>
        /// This is the structure for the static data that only needs to be acquired once.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
        public struct acStruct
        {
            /// <summary>
            /// Each string is a fixed 256-byte ANSI buffer, so the layout matches the STRING256
            /// TITLE and CATEGORY entries registered for AC_DATA.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            public string title;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            public string category;
        };

        /// <summary>
        /// This is the structure for the data that we want to process every cycle.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
        public struct userDataStruct
        {
            /// <summary>
            /// Field order, type and size must match the AddToDataDefinition calls for USER_DATA
            /// one for one. With Pack = 1 and only 8-byte fields, the reply is read as a flat run
            /// of values, so inserting, removing or reordering a definition without doing the same
            /// here shifts every later field.
            /// </summary>
            public double com1ActiveFrequency;
            public double com1StandbyFrequency;
            public double com2ActiveFrequency;
            public double com2StandbyFrequency;
            public double nav1ActiveFrequency;
            public double nav1StandbyFrequency;
            public double nav2ActiveFrequency;
            public double nav2StandbyFrequency;
            public double adf1ActiveFrequency;
            public double adf1StandbyFrequency;
            public double adf2ActiveFrequency;
            public double adf2StandbyFrequency;
            public double nav1DmeDist;
            public double nav1DmeSpeed;
            public double nav2DmeDist;
            public double nav2DmeSpeed;
            /// <summary>
            /// Int64 fields pair with INT64 definitions; switch and light states arrive as integers
            /// that the reply handler turns into booleans with a greater-than-zero test.
            /// </summary>
            public Int64 selectedDme;
            public Int64 transponderCode;
            public double kohlsmannMb;
            public double kohlsmannHg;
            public Int64 groundSpeed;
            public Int64 simOnGround;
            public Int64 electricalMaster;
            public Int64 avionicsMaster;
            // Added these in for A32NX support.
            public double gearCenterPercent;
            public double gearLeftPercent;
            public double gearRightPercent;
            public Int64 autopilotMaster;
            public Int64 altitudeLock;
            public double altSel;
            public Int64 verticalHold;
            public double vsSel;
            public Int64 iasHold;
            public double iasSel;
            public Int64 hdgHold;
            public double hdgSel;
            public Int64 nav1Hold;
            public double nav1Sel;
            public Int64 appHold;
            public Int64 revHold;
            public Int64 atArmed;
            public Int64 gearRetractable;
            public Int64 engineControlSelect;
            public Int64 leftMagOn_1;
            public Int64 rightMagOn_1;
            public Int64 leftMagOn_2;
            public Int64 rightMagOn_2;
            public Int64 leftMagOn_3;
            public Int64 rightMagOn_3;
            public Int64 leftMagOn_4;
            public Int64 rightMagOn_4;
            public Int64 masterAlternator_1;
            public Int64 masterAlternator_2;
            public Int64 masterAlternator_3;
            public Int64 masterAlternator_4;
            public Int64 masterAvionics;
            public Int64 fuelPump_1;
            public Int64 fuelPump_2;
            public Int64 fuelPump_3;
            public Int64 fuelPump_4;
            public Int64 structuralDeice;
            public Int64 propDeice_1;
            public Int64 propDeice_2;
            public Int64 propDeice_3;
            public Int64 propDeice_4;
            public Int64 engineDeice_1;
            public Int64 engineDeice_2;
            public Int64 engineDeice_3;
            public Int64 engineDeice_4;
            public Int64 cowlFlapOpen_1;
            public Int64 cowlFlapOpen_2;
            public Int64 cowlFlapOpen_3;
            public Int64 cowlFlapOpen_4;
            public Int64 pitotHeat;
            public Int64 panelLights;
            public Int64 beaconLights;
            public Int64 navLights;
            public Int64 strobes;
            public Int64 taxiLights;
            public Int64 landingLights;
            public Int64 gearDamage;
        };

        /// <summary>
        /// Structure for passing variable values for SimConnect to flight sim.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
        public struct varValueStruct
        {
            /// <summary>
            /// One double, sent by SetKeyVariable through SetDataOnSimObject to the definition id a
            /// variable received from BindDefinition.
            /// </summary>
            public double dValue;
        };

        public static string configDirSuffix = "";

        /// <summary>
        /// Created lazily by Instance and reset to null in FormClosing, so the next Instance call
        /// builds a new form.
        /// </summary>
        private static PanelHandler instance = null;
        // This message ID is used by SimConnect to handle messages.
        private const int WM_USER_SIMCONNECT = 0x476;

        /// <summary>
        /// Null before Load connects and after OnRecvQuit; the timer paths and the send helpers
        /// check it before use.
        /// </summary>
        private SimConnect simconnect = null;
        /// <summary>
        /// Reusable buffer for single-value writes; it is filled and sent in one step on the form's
        /// thread.
        /// </summary>
        private varValueStruct varval;

        /// <summary>
        /// Last user-data snapshot, replaced on each USER_DATA_LOOP reply.
        /// </summary>
        private userDataStruct currentAircraftData;

        // Indicates that the panels should be initialized with the next data read.
        private bool initializeSaitek = false;

        // This is the main method of communication for the stopping thread.
        public readonly ConcurrentQueue<Int32> _refreshRateRequest = new ConcurrentQueue<int>();
        /// <summary>
        /// Any value dequeued here means shut down; the Boolean itself is never examined.
        /// DefWndProc and the data reply handler also post here, and both timers drain it.
        /// </summary>
        public readonly ConcurrentQueue<Boolean> _stop = new ConcurrentQueue<Boolean>();

        // This is for keeping track of event assignments. 
        private Dictionary<String, EVENTS> eventCache = new Dictionary<String, EVENTS>();
        /// <summary>
        /// Next id BindDefinition will hand out; it is post-incremented, so each new variable name
        /// gets a fresh id.
        /// </summary>
        private DEFINITIONS currentDef = DEFINITIONS.ASSIGNED_VARIABLE_BASE;

        // This is for keeping track of variable assignments.
        private Dictionary<String, DEFINITIONS> definitionCache = new Dictionary<string, DEFINITIONS>();
        /// <summary>
        /// Next id BindEvent will hand out, advanced the same way for each new event name.
        /// </summary>
        private EVENTS currentEvent = EVENTS.ASSIGNED_EVENT_BASE;

        // This holds the active Saitek panels.
        private List<SaitekPanel> activeSaitekPanels = new List<SaitekPanel>();

        // This is to keep track of events that come in from the Saitek panels for passing into the sim.
        public readonly ConcurrentQueue<SaitekEvent> _SaitekEventQueue = new ConcurrentQueue<SaitekEvent>();

        // The timer for checking Saitek panel inputs.
        System.Windows.Forms.Timer displayTimer = null;

        // This is the timer for reading the simulator.
        System.Windows.Forms.Timer dataTimer = null;

        // Indicate to the processing loop that we are headed for termination. 
        private Boolean AppIsStopping = false;

        // Indicates if the simulator is paused or not.
        private Boolean simpaused = false;

        // This is the master data store for simulator state.
        private SimulatorDataStore dataStore = SimulatorDataStore.Instance;

        /// <summary>
        /// Configuration for the loaded aircraft title, looked up on each AC_DATA reply. While it
        /// is null, no override events or variables apply, and display initialization in the data
        /// reply is skipped.
        /// </summary>
        private AircraftConfiguration currentConfig = null;

        // This indicates what aircraft is in use.
        private acStruct currentAircraftTitle;

        // This is for checking events associated with override events.
        private List<SaitekEvent> saitekEvents = new List<SaitekEvent>();

        // Ths is the currently loaded aircraft file.
        String airFile;

        // This locks out new data requests while one is outstanding.
        private Boolean sclock = false;
        /// <summary>
        /// Counts data-timer ticks that could not issue a request; on reaching 4 it clears sclock,
        /// so a lost reply cannot stall polling for good.
        /// </summary>
        private int scblock = 0;

        /// <summary>
        /// Shared profile singleton that supplies the refresh rate, aircraft configurations and
        /// hardware settings.
        /// </summary>
        private Definitions profile = Definitions.Instance;

        /// <summary>
        /// Builds the hidden window and both timers but starts neither; they start at the end of
        /// PanelHandler_Load, once SimConnect and the bindings exist.
        /// </summary>
        private PanelHandler()
        {
            InitializeComponent();
            ShowInTaskbar = false;
            this.Width = 1;
            this.Height = 1;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Load += new EventHandler(PanelHandler_Load);
            this.FormClosing += new FormClosingEventHandler(PanelHandler_FormClosing);
            displayTimer = new System.Windows.Forms.Timer();
            // The display timer begins at 100 ms, and DisplayTimer_Tick retunes it from the
            // measured work time.
            displayTimer.Interval = 100;
            displayTimer.Tick += new EventHandler(DisplayTimer_Tick);
            dataTimer = new System.Windows.Forms.Timer();
            // Integer division: 20 Hz gives 50 ms and 30 Hz gives 33 ms. The configured rate must
            // be non-zero, since zero throws DivideByZeroException here.
            dataTimer.Interval = 1000 / profile.SimConnectRefreshRateHz;
            dataTimer.Tick += new EventHandler(DataTimer_Tick);
        }

        /// <summary>
        /// Our singleton pattern implementation.
        /// </summary>
        public static PanelHandler Instance
        {
            get
            {
                // No locking is done here; FormClosing clears the field, so a later call creates a
                // new handler.
                if (instance == null)
                {
                    instance = new PanelHandler();
                }
                return instance;
            }
        }

        /// <summary>
        /// Runs on the form's thread at each displayTimer interval. It handles a pending stop,
        /// queues an altitude reset when altsel is negative, drains the panel event queue, and then
        /// resizes its own interval from how long the pass took. An exception abandons the rest of
        /// the pass and leaves queued events for the next tick.
        /// </summary>
        private void DisplayTimer_Tick(object sender, EventArgs e)
        {
            try
            {
                // Start time for measuring this pass, in 100 ns DateTime ticks.
                Int64 timerStart = DateTime.Now.Ticks;

                // Time to stop the world?
                Boolean val;
                // A stop request marks the handler as stopping, halts both timers and closes the
                // form, which runs PanelHandler_FormClosing to release SimConnect and the panels.
                if (_stop.TryDequeue(out val)) {
                    AppIsStopping = true;
                    displayTimer.Stop();
                    dataTimer.Stop();
                    this.Close();
                    return;
                }

                // If no state, try to reestablish it.
                if (dataStore.altsel < 0) {
                    // A negative altsel is treated as missing state, so a set-to-zero event is
                    // queued. It is dispatched in this same pass through the fixed MP_ALTSEL_SET
                    // entry added in PanelHandler_Load, unless an override claims it, and it
                    // repeats each tick until a non-negative value is read.
                    this._SaitekEventQueue.Enqueue(new SaitekEvent(SAITEK_EVENTS.MP_ALTSEL_SET, (Int32)0));
                }

                // Read the panels and publish the events and variables we want to the simulator.
                SaitekEvent saitekEvent;
                // Drains everything queued since the last tick before the elapsed time is
                // measured.
                while (_SaitekEventQueue.TryDequeue(out saitekEvent))
                {
                    // Check for over rides first.
                    Boolean matched = false;
                    // Overrides from the current aircraft configuration are searched first. The
                    // first override with the same panel event id wins, and its event takes
                    // precedence over its variable.
                    if (this.currentConfig != null && this.currentConfig.overrideSaitekEvents != null)
                        foreach (SaitekEvent overEvent in this.currentConfig.overrideSaitekEvents)
                        {
                            // Matching is by panel event id alone.
                            if (overEvent.sevent == saitekEvent.sevent)
                            {
                                if (overEvent.downEvent != null)
                                {
                                    matched = true;
                                    // The panel's value is written into the shared event object
                                    // before sending, so it stays on that object until the next
                                    // event for the same entry overwrites it.
                                    overEvent.downEvent.ValueToSet = saitekEvent.uVal;
                                    this.CallKeyAction(overEvent.downEvent);
                                    break;
                                }
                                // A variable override is used only when the matching override has
                                // no event.
                                if (overEvent.setVariable !=  null)
                                {
                                    matched = true;
                                    overEvent.setVariable.ValueToSet = saitekEvent.uVal;
                                    this.SetKeyVariable(overEvent.setVariable);
                                    break;
                                }
                                // A matching override with neither an event nor a variable still
                                // ends the search but leaves matched false, so the default
                                // assignments are tried next.
                                break;
                            }
                       }

                    // If no overrides, go with standard behavior.
                    if (!matched)
                    {
                        // The defaults hold the fixed altitude entry first and then the clones
                        // gathered from the panels in PanelHandler_Load; the earliest entry with a
                        // given event id handles it.
                        foreach (SaitekEvent sevent in saitekEvents)
                        {
                            if (sevent.sevent == saitekEvent.sevent)
                            {
                                if (sevent.downEvent != null)
                                {
                                    sevent.downEvent.ValueToSet = saitekEvent.uVal;
                                    this.CallKeyAction(sevent.downEvent);
                                    break;
                                }
                                if (sevent.setVariable != null)
                                {
                                    sevent.setVariable.ValueToSet = saitekEvent.uVal;
                                    this.SetKeyVariable(sevent.setVariable);
                                    break;
                                }
                                // Same rule as for overrides: an entry with neither target ends
                                // the search without sending anything.
                                break;
                            }
                        }
                    }
                }
                Int64 timerEnd = DateTime.Now.Ticks;

                // Pass duration, built from the tick difference, for the interval logic below.
                TimeSpan ts = new TimeSpan(timerEnd - timerStart);

                // Adjust intervals to deal with the rate of variations during execution in the current pattern.
                if (ts.TotalMilliseconds < 100.0 || (ts.TotalMilliseconds < displayTimer.Interval && Math.Abs(ts.TotalMilliseconds - displayTimer.Interval) > 10))
                {
                    // Passes under 100 ms pull the interval back to the 100 ms floor. Passes of at
                    // least 100 ms that are shorter than the interval by more than 10 ms shrink it
                    // to the measured time. Example: at interval 150, a 40 ms pass gives 100 and a
                    // 120 ms pass gives 120.
                    Int32 newval = ts.TotalMilliseconds < 100.0 ? 100 : Convert.ToInt32(ts.TotalMilliseconds);
                    // Restart only on a real change, since Stop and Start reset the countdown.
                    if (newval != displayTimer.Interval)
                    {
                        displayTimer.Stop();
                        displayTimer.Interval = newval;
                        displayTimer.Start();
                    }
                } else if (ts.TotalMilliseconds > 100.0 && Math.Abs(ts.TotalMilliseconds - displayTimer.Interval) > 10)
                {
                    // Passes over 100 ms that differ from the interval by more than 10 ms stretch
                    // it to the pass time, rounded by Convert.ToInt32. A 170 ms pass at interval
                    // 100 gives 170, while a 105 ms pass leaves 100 unchanged.
                    displayTimer.Stop();
                    displayTimer.Interval = Convert.ToInt32(ts.TotalMilliseconds);
                    displayTimer.Start();
                }


            }
            catch
            {
            }
        }

        // Calls a simconnect event processing action.
        private void CallKeyAction(SaitekFlightSimEvent keyEvent)
        {
            // An event with no simulator name does nothing. Otherwise the name picks the route: a
            // dash means a remote script call with the value, a leading "(MIDI" means raw script
            // code, and anything else goes to SimConnect under the id bound by BindEvent.
            if (keyEvent == null || keyEvent.SimulatorEventName == null || keyEvent.SimulatorEventName.Length == 0)
                return;

            // Logs the label, bound id and value when Definitions.TrackControls is set.
            if (Definitions.TrackControls) 
                Console.WriteLine("Key Event " + keyEvent.Label + " " + keyEvent.attachedEvent.ToString() + " " + keyEvent.ValueToSet.ToString());

            // Remote scripting call?
            if (keyEvent.SimulatorEventName.Contains("-"))
            {
                // The dash test runs before the "(MIDI" test, so a name containing both goes to
                // ExecuteRemoteScript.
                ScriptHandler.Instance.ExecuteRemoteScript(keyEvent.SimulatorEventName, keyEvent.ValueToSet);
                return;
            }


            if (keyEvent.SimulatorEventName.StartsWith("(MIDI"))
            {
                ScriptHandler.Instance.ExecuteRemoteScriptCode(keyEvent.SimulatorEventName);
                return;
            }

            // After OnRecvQuit clears simconnect, plain simulator events are dropped while the
            // script routes keep working.
            if (simconnect != null)
            {
                // The user aircraft receives the event with its value as a 32-bit word from
                // EncodeLong, so -5 becomes 4294967291.
                simconnect.TransmitClientEvent(SimConnect.SIMCONNECT_OBJECT_ID_USER,
                                               keyEvent.attachedEvent,
                                               EncodeLong(keyEvent.ValueToSet),
                                               NOTIFICATION_GROUPS.EVENT_GROUP,
                                               SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
            }
        }

        // Encode a signed int for transport.
        private uint EncodeInt(int val)
        {
            // Non-negative ints fit a uint unchanged.
            if (val >= 0)
                return Convert.ToUInt32(val);
            // 0xFFFFFFFF is a uint, so the sum is done in long arithmetic: -1 gives 4294967294 and
            // -2 gives 4294967293.
            return Convert.ToUInt32(0xFFFFFFFF + (Convert.ToInt32(val)));
        }

        // Encode a signed int64 for transport.
        private uint EncodeLong(Int64 val)
        {
            // Values from 0 to 4294967295 pass through; a larger positive value makes
            // Convert.ToUInt32 throw OverflowException.
            if (val >= 0)
                return Convert.ToUInt32(val);
            // Adding 2^32 yields the two's-complement low 32 bits: -1 gives 4294967295 and -100
            // gives 4294967196. Values below -2^32 stay negative and also throw.
            return Convert.ToUInt32(0x100000000L + (Convert.ToInt64(val)));
        }

        // Sets a simulator variable to the value coming from a panel.
        private void SetKeyVariable(SaitekFlightSimVariable keyVar)
        {
            // A null variable is ignored; otherwise the value is written as one double to the
            // definition id the variable received from BindDefinition.
            if (keyVar == null)
                return;

            if (Definitions.TrackControls) 
                Console.WriteLine("Key Variable " + keyVar.Label + " " + keyVar.attachedDefinition.ToString() + " " + keyVar.ValueToSet.ToString());

            // Is there a simconnect variable to set?
            if (simconnect != null)
            {
                // varval is overwritten on every call. SetDataOnSimObject takes it as an object,
                // so the struct is boxed at the call, and later calls cannot change what was
                // passed.
                varval.dValue = keyVar.ValueToSet;
                simconnect.SetDataOnSimObject(keyVar.attachedDefinition, SimConnect.SIMCONNECT_OBJECT_ID_USER, SIMCONNECT_DATA_SET_FLAG.DEFAULT, varval);
            }
        }

        /// <summary>
        /// Polling tick on the form's thread. It handles shutdown, issues at most one user-data
        /// request while none is outstanding and the simulator is not paused, and applies one
        /// queued refresh-rate change. Errors are swallowed.
        /// </summary>
        private void DataTimer_Tick(object sender, EventArgs e)
        {
            try
            {
                // Need to shut down?
                Boolean val;
                // Either a queued stop or the stopping flag halts both timers and closes the form;
                // whichever tick dequeues a stop first performs the shutdown.
                if (AppIsStopping || _stop.TryDequeue(out val))
                {
                    AppIsStopping = true;
                    displayTimer.Stop();
                    dataTimer.Stop();
                    this.Close();
                    return;
                }

                // Don't process while the simulator is paused.
                if (simpaused == false)
                {
                    // If connected to the simulator, request new data.
                    if (!sclock && simconnect != null)
                    {
                        // ONCE asks for a single snapshot. The reply arrives later through
                        // DefWndProc and simconnect_OnRecvSimobjectData, which clears sclock.
                        // While paused, no requests are sent and scblock does not advance.
                        this.simconnect.RequestDataOnSimObject(DATA_REQUESTS.USER_DATA_LOOP,
                                                                DEFINITIONS.USER_DATA,
                                                                SimConnect.SIMCONNECT_OBJECT_ID_USER,
                                                                SIMCONNECT_PERIOD.ONCE,
                                                                SIMCONNECT_DATA_REQUEST_FLAG.DEFAULT,
                                                                0, 0, 0);
                        // Blocks further requests until the reply, or the scblock timeout, clears
                        // it.
                        this.sclock = true;
                    } else
                    {
                        // Reached when a request is outstanding or simconnect is null. scblock
                        // counts these ticks, and on reaching 4 it resets to 0 and clears sclock,
                        // so the next tick can send a fresh request even if a reply was lost.
                        scblock++;
                        if (scblock > 3)
                        {
                            scblock = 0;
                            sclock = false;
                        }
                    }
                }

                int frate;
                // Rate requests are in hertz: 10 gives a 100 ms interval and 25 gives 40 ms. Zero
                // is skipped to avoid dividing by zero, and only one request is applied per tick.
                if (_refreshRateRequest.TryDequeue(out frate))
                {
                    if (frate != 0)
                    {
                        dataTimer.Stop();
                        dataTimer.Interval = 1000 / frate;
                        dataTimer.Start();
                    }
                }
            }
            catch 
            {
            }
        }

        /// <summary>
        /// Runs when the form closes: stops both timers, disposes SimConnect and disconnects panels
        /// with failures ignored, clears the singleton, and releases images held for
        /// IMAGE_REQUESTER.HARDWARE_FIP.
        /// </summary>
        private void PanelHandler_FormClosing(object sender, FormClosingEventArgs e)
        {
            displayTimer.Stop();
            dataTimer.Stop();
            
            // Close SimConnect
            if (simconnect != null)
            {
                // Dispose errors are ignored, so panel release and the singleton reset still run.
                try { 
                    simconnect.Dispose();
                } catch
                {
                }
            }

            // Release Saitek Panels.
            try { 
                // StopSaitek already catches errors per panel; this catch guards against anything
                // else thrown while it iterates.
                StopSaitek();
            } catch
            {
            }

            // Cleared here so Instance builds a new handler on the next request.
            instance = null;

            // Release Image Manager Holdings
            ImageManager.Instance.ClearImages(IMAGE_REQUESTER.HARDWARE_FIP);
        }

        /// <summary>
        /// Setup order matters: SimConnect must exist before initDataRequest and the bind helpers
        /// call into it, panels must be scanned before their assignments are gathered, and the
        /// timers start last so no tick runs against half-built state.
        /// </summary>
        private void PanelHandler_Load(object sender, EventArgs e)
        {
            this.WindowState = FormWindowState.Minimized;
            // Clears any outstanding-request flag so the first data tick can send a request.
            this.sclock = false;
            try
            {
                // Connect to SimConnect.
                this.simpaused = false;
                // The window handle and WM_USER_SIMCONNECT tell SimConnect where to post its
                // notifications, which DefWndProc turns into ReceiveMessage calls; the name string
                // identifies this client.
                simconnect = new SimConnect("LaaoPanelHandler", this.Handle, (uint)WM_USER_SIMCONNECT, null, 0);
                // Handlers and definitions are registered before Load returns to the message loop,
                // which is where SimConnect's replies get delivered.
                initDataRequest();
                // Scanning stops any previously active panels and rebuilds the list used for the
                // assignments below.
                ScanSaitek();

                // These are the known fixed items provided by the software.
                saitekEvents.Clear();
                // Fixed first entry; the MP_ALTSEL_SET events queued by the display tick reach
                // AP_ALT_VAR_SET_ENGLISH through it.
                saitekEvents.Add(new SaitekEvent(SAITEK_EVENTS.MP_ALTSEL_SET, new SaitekFlightSimEvent("MultiPanel", "AP_ALT_VAR_SET_ENGLISH", "", 0, 1)));

                // These are the various events we want to hook into the simulator.
                foreach (SaitekPanel s in this.activeSaitekPanels)
                {
                    List<SaitekEvent> events;
                    // A panel's saved configuration is used when it has at least one event;
                    // otherwise the panel's default assignments are taken.
                    if (s.myConfig != null && s.myConfig.saitekEvents != null && s.myConfig.saitekEvents.Count > 0)
                        events = s.myConfig.saitekEvents;
                    else
                        events = s.GetDefaultAssignments();

                    foreach (SaitekEvent el in events)
                    {
                        // Entries already present, as judged by SaitekEvent's own equality, are
                        // skipped. An entry is cloned once for a named event and again for a named
                        // variable, and an entry with neither is not added, so the bindings below
                        // land on copies rather than on the panel configuration.
                        if (!saitekEvents.Contains(el))
                        {
                            if (el.downEvent != null && el.downEvent.SimulatorEventName != null && el.downEvent.SimulatorEventName.Length > 0)
                                saitekEvents.Add(el.Clone());
                            if (el.setVariable != null && el.setVariable.SimulatorVariableName != null && el.setVariable.SimulatorVariableName.Length > 0)
                                saitekEvents.Add(el.Clone());
                        }
                    }
                }

                // Now that we know everything we need, set the names and then bind everything.
                foreach (SaitekEvent saitekEvent in saitekEvents)
                {
                    // Each gathered event and variable is bound here; names seen before reuse
                    // their cached ids.
                    if (saitekEvent.downEvent != null)
                        BindEvent(saitekEvent.downEvent);
                    if (saitekEvent.setVariable != null)
                        BindDefinition(saitekEvent.setVariable);
                }

                // Turn on panels.
                this.StartSaitek();

                // Start data processing.
                this.dataTimer.Start();
                // Both timers start only after the panels are connected, so the first ticks see
                // bound events.
                this.displayTimer.Start();
            } catch (Exception ex)
            {
                // A failure anywhere above, including in the SimConnect constructor, ends here;
                // Close triggers FormClosing, which disposes SimConnect if it was created.
                System.Console.WriteLine("Error in PanelHandler Load: " + ex.Message);
                this.Close();
            }
        }

        // Binds a simulator variable to a local identifier to make things faster.
        private void BindDefinition(SaitekFlightSimVariable simVar)
        {
            // Variables that share a simulator name share one definition id, so Bind runs only the
            // first time a name appears.
            DEFINITIONS returnedDef;
            if (definitionCache.TryGetValue(simVar.SimulatorVariableName, out returnedDef))
                simVar.attachedDefinition = returnedDef;
            else
            {
                // Post-increment: the first new name gets 1000 and the next gets 1001. The cache
                // stores attachedDefinition as set by Bind rather than the counter value.
                simVar.Bind(simconnect, this.currentDef++);
                definitionCache.Add(simVar.SimulatorVariableName, simVar.attachedDefinition);
            }
        }

        // Binds a simulator event to a local identifier.
        private void BindEvent(SaitekFlightSimEvent evt)
        {
            // Empty or null names are skipped and keep whatever attachedEvent they already had.
            if (evt.SimulatorEventName == null || evt.SimulatorEventName.Length == 0)
                return;

            EVENTS returnedEvent;
            // Reuses the id of a name that is already mapped, so each simulator event is mapped
            // once however many panel entries point to it.
            if (eventCache.TryGetValue(evt.SimulatorEventName, out returnedEvent))
                evt.attachedEvent = returnedEvent;
            else
            {
                // Post-increment: the first new name gets id 1000, then 1001, and so on.
                evt.attachedEvent = this.currentEvent++;
                // Mapping ties the client id to the simulator event name so TransmitClientEvent
                // can send it by id.
                this.simconnect.MapClientEventToSimEvent(evt.attachedEvent, evt.SimulatorEventName);
                eventCache.Add(evt.SimulatorEventName, evt.attachedEvent);
            }
        }

        /// <summary>
        /// Registers handlers and builds the two fixed data definitions; it runs from
        /// PanelHandler_Load right after connecting. A COMException is logged and stops the setup
        /// at the failing call; other exceptions propagate to Load.
        /// </summary>
        private void initDataRequest()
        {
            try
            {
                // listen to connect and quit msgs
                this.simconnect.OnRecvOpen += new SimConnect.RecvOpenEventHandler(this.simconnect_OnRecvOpen);
                // OnRecvQuit and OnRecvSystemState complete the connection handshake;
                // OnRecvEventFilename receives the FlightLoaded and AircraftLoaded notifications
                // subscribed below.
                this.simconnect.OnRecvQuit += new SimConnect.RecvQuitEventHandler(this.simconnect_OnRecvQuit);
                this.simconnect.OnRecvSystemState += new SimConnect.RecvSystemStateEventHandler(this.simconnect_OnRecvSystemState);
                this.simconnect.OnRecvEventFilename += new SimConnect.RecvEventFilenameEventHandler(this.simconnect_OnRecvEventFilename);

                // Handle flight and aircraft loads.
                this.simconnect.SubscribeToSystemEvent(EVENTS.FLIGHTLOAD, "FlightLoaded");
                this.simconnect.SubscribeToSystemEvent(EVENTS.AIRCRAFTLOAD, "AircraftLoaded");
                // Simulator exceptions are routed to a handler that only logs them when tracking
                // is on.
                this.simconnect.OnRecvException += new SimConnect.RecvExceptionEventHandler(this.simconnect_OnRecvException);

                // Handle simulator pauses.
                this.simconnect.SubscribeToSystemEvent(EVENTS.PAUSE, "Pause");

                // The user-data definition starts here. Each call appends one field, in an order
                // that must stay in step with userDataStruct, and the unit string sets how the
                // simulator scales each value.
                this.simconnect.AddToDataDefinition(DEFINITIONS.USER_DATA, "COM ACTIVE FREQUENCY:1", "seconds", SIMCONNECT_DATATYPE.FLOAT64, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                this.simconnect.AddToDataDefinition(DEFINITIONS.USER_DATA, "COM STANDBY FREQUENCY:1", "seconds", SIMCONNECT_DATATYPE.FLOAT64, 0.0f, SimConnect.SIMCONNECT_UNUSED);

                this.simconnect.AddToDataDefinition(DEFINITIONS.USER_DATA, "COM ACTIVE FREQUENCY:2", "seconds", SIMCONNECT_DATATYPE.FLOAT64, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                this.simconnect.AddToDataDefinition(DEFINITIONS.USER_DATA, "COM STANDBY FREQUENCY:2", "seconds", SIMCONNECT_DATATYPE.FLOAT64, 0.0f, SimConnect.SIMCONNECT_UNUSED);

                this.simconnect.AddToDataDefinition(DEFINITIONS.USER_DATA, "NAV ACTIVE FREQUENCY:1", "seconds", SIMCONNECT_DATATYPE.FLOAT64, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                this.simconnect.AddToDataDefinition(DEFINITIONS.USER_DATA, "NAV STANDBY FREQUENCY:1", "seconds", SIMCONNECT_DATATYPE.FLOAT64, 0.0f, SimConnect.SIMCONNECT_UNUSED);

                this.simconnect.AddToDataDefinition(DEFINITIONS.USER_DATA, "NAV ACTIVE FREQUENCY:2", "seconds", SIMCONNECT_DATATYPE.FLOAT64, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                this.simconnect.AddToDataDefinition(DEFINITIONS.USER_DATA, "NAV STANDBY FREQUENCY:2", "seconds", SIMCONNECT_DATATYPE.FLOAT64, 0.0f, SimConnect.SIMCONNECT_UNUSED);

                this.simconnect.AddToDataDefinition(DEFINITIONS.USER_DATA, "ADF ACTIVE FREQUENCY:1", "seconds", SIMCONNECT_DATATYPE.FLOAT64, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                this.simconnect.AddToDataDefinition(DEFINITIONS.USER_DATA, "ADF STANDBY FREQUENCY:1", "seconds", SIMCONNECT_DATATYPE.FLOAT64, 0.0f, SimConnect.SIMCONNECT_UNUSED);

                this.simconnect.AddToDataDefinition(DEFINITIONS.USER_DATA, "ADF ACTIVE FREQUENCY:2", "seconds", SIMCONNECT_DATATYPE.FLOAT64, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                this.simconnect.AddToDataDefinition(DEFINITIONS.USER_DATA, "ADF STANDBY FREQUENCY:2", "seconds", SIMCONNECT_DATATYPE.FLOAT64, 0.0f, SimConnect.SIMCONNECT_UNUSED);

                // DME distance and speed for each nav radio follow the ADF pairs, filling
                // nav1DmeDist through nav2DmeSpeed.
                this.simconnect.AddToDataDefinition(DEFINITIONS.USER_DATA, "NAV DME:1", "nautical miles", SIMCONNECT_DATATYPE.FLOAT64, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                this.simconnect.AddToDataDefinition(DEFINITIONS.USER_DATA, "NAV DMESPEED:1", "knots", SIMCONNECT_DATATYPE.FLOAT64, 0.0f, SimConnect.SIMCONNECT_UNUSED);

                this.simconnect.AddToDataDefinition(DEFINITIONS.USER_DATA, "NAV DME:2", "nautical miles", SIMCONNECT_DATATYPE.FLOAT64, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                this.simconnect.AddToDataDefinition(DEFINITIONS.USER_DATA, "NAV DMESPEED:2", "knots", SIMCONNECT_DATATYPE.FLOAT64, 0.0f, SimConnect.SIMCONNECT_UNUSED);

                // From here, integer-typed entries pair with Int64 struct fields. Putting FLOAT64
                // and INT64 in the wrong slots would misread the bytes rather than fail.
                this.simconnect.AddToDataDefinition(DEFINITIONS.USER_DATA, "SELECTED DME", "number", SIMCONNECT_DATATYPE.INT64, 0.0f, SimConnect.SIMCONNECT_UNUSED);

                this.simconnect.AddToDataDefinition(DEFINITIONS.USER_DATA, "TRANSPONDER CODE:1", "seconds", SIMCONNECT_DATATYPE.INT64, 0.0f, SimConnect.SIMCONNECT_UNUSED);

                this.simconnect.AddToDataDefinition(DEFINITIONS.USER_DATA, "KOHLSMAN SETTING MB", "Millibars", SIMCONNECT_DATATYPE.FLOAT64, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                this.simconnect.AddToDataDefinition(DEFINITIONS.USER_DATA, "KOHLSMAN SETTING HG", "inHg", SIMCONNECT_DATATYPE.FLOAT64, 0.0f, SimConnect.SIMCONNECT_UNUSED);

                this.simconnect.AddToDataDefinition(DEFINITIONS.USER_DATA, "GROUND VELOCITY", "knots", SIMCONNECT_DATATYPE.INT64, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                this.simconnect.AddToDataDefinition(DEFINITIONS.USER_DATA, "SIM ON GROUND", "Bool", SIMCONNECT_DATATYPE.INT64, 0.0f, SimConnect.SIMCONNECT_UNUSED);

                this.simconnect.AddToDataDefinition(DEFINITIONS.USER_DATA, "ELECTRICAL MASTER BATTERY", "Bool", SIMCONNECT_DATATYPE.INT64, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                this.simconnect.AddToDataDefinition(DEFINITIONS.USER_DATA, "AVIONICS MASTER SWITCH", "Bool", SIMCONNECT_DATATYPE.INT64, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                // The three gear positions are doubles in percent and map to gearCenterPercent,
                // gearLeftPercent and gearRightPercent.
                this.simconnect.AddToDataDefinition(DEFINITIONS.USER_DATA, "GEAR CENTER POSITION", "percent", SIMCONNECT_DATATYPE.FLOAT64, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                this.simconnect.AddToDataDefinition(DEFINITIONS.USER_DATA, "GEAR LEFT POSITION", "percent", SIMCONNECT_DATATYPE.FLOAT64, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                this.simconnect.AddToDataDefinition(DEFINITIONS.USER_DATA, "GEAR RIGHT POSITION", "percent", SIMCONNECT_DATATYPE.FLOAT64, 0.0f, SimConnect.SIMCONNECT_UNUSED);

                // Autopilot switches alternate with their selected values, in the same order as
                // the autopilotMaster through atArmed fields.
                this.simconnect.AddToDataDefinition(DEFINITIONS.USER_DATA, "AUTOPILOT MASTER", "Bool", SIMCONNECT_DATATYPE.INT64, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                this.simconnect.AddToDataDefinition(DEFINITIONS.USER_DATA, "AUTOPILOT ALTITUDE LOCK", "Bool", SIMCONNECT_DATATYPE.INT64, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                this.simconnect.AddToDataDefinition(DEFINITIONS.USER_DATA, "AUTOPILOT ALTITUDE LOCK VAR", "feet", SIMCONNECT_DATATYPE.FLOAT64, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                this.simconnect.AddToDataDefinition(DEFINITIONS.USER_DATA, "AUTOPILOT VERTICAL HOLD", "Bool", SIMCONNECT_DATATYPE.INT64, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                this.simconnect.AddToDataDefinition(DEFINITIONS.USER_DATA, "AUTOPILOT VERTICAL HOLD VAR", "feet/minute", SIMCONNECT_DATATYPE.FLOAT64, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                this.simconnect.AddToDataDefinition(DEFINITIONS.USER_DATA, "AUTOPILOT AIRSPEED HOLD", "Bool", SIMCONNECT_DATATYPE.INT64, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                this.simconnect.AddToDataDefinition(DEFINITIONS.USER_DATA, "AUTOPILOT AIRSPEED HOLD VAR", "knots", SIMCONNECT_DATATYPE.FLOAT64, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                this.simconnect.AddToDataDefinition(DEFINITIONS.USER_DATA, "AUTOPILOT HEADING LOCK", "Bool", SIMCONNECT_DATATYPE.INT64, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                this.simconnect.AddToDataDefinition(DEFINITIONS.USER_DATA, "AUTOPILOT HEADING LOCK DIR", "Degrees", SIMCONNECT_DATATYPE.FLOAT64, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                this.simconnect.AddToDataDefinition(DEFINITIONS.USER_DATA, "AUTOPILOT NAV1 LOCK", "Bool", SIMCONNECT_DATATYPE.INT64, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                // NAV OBS:1 fills nav1Sel, which the reply handler publishes as crssel.
                this.simconnect.AddToDataDefinition(DEFINITIONS.USER_DATA, "NAV OBS:1", "Degrees", SIMCONNECT_DATATYPE.FLOAT64, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                this.simconnect.AddToDataDefinition(DEFINITIONS.USER_DATA, "AUTOPILOT APPROACH HOLD", "Bool", SIMCONNECT_DATATYPE.INT64, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                this.simconnect.AddToDataDefinition(DEFINITIONS.USER_DATA, "AUTOPILOT BACKCOURSE HOLD", "Bool", SIMCONNECT_DATATYPE.INT64, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                this.simconnect.AddToDataDefinition(DEFINITIONS.USER_DATA, "AUTOPILOT THROTTLE ARM", "Bool", SIMCONNECT_DATATYPE.INT64, 0.0f, SimConnect.SIMCONNECT_UNUSED);

                this.simconnect.AddToDataDefinition(DEFINITIONS.USER_DATA, "IS GEAR RETRACTABLE", "Bool", SIMCONNECT_DATATYPE.INT64, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                // ENGINE CONTROL SELECT is read as a mask and later narrowed to int for
                // selectedEngineMask.
                this.simconnect.AddToDataDefinition(DEFINITIONS.USER_DATA, "ENGINE CONTROL SELECT", "Mask", SIMCONNECT_DATATYPE.INT64, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                this.simconnect.AddToDataDefinition(DEFINITIONS.USER_DATA, "RECIP ENG LEFT MAGNETO:1", "Bool", SIMCONNECT_DATATYPE.INT64, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                this.simconnect.AddToDataDefinition(DEFINITIONS.USER_DATA, "RECIP ENG RIGHT MAGNETO:1", "Bool", SIMCONNECT_DATATYPE.INT64, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                this.simconnect.AddToDataDefinition(DEFINITIONS.USER_DATA, "RECIP ENG LEFT MAGNETO:2", "Bool", SIMCONNECT_DATATYPE.INT64, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                this.simconnect.AddToDataDefinition(DEFINITIONS.USER_DATA, "RECIP ENG RIGHT MAGNETO:2", "Bool", SIMCONNECT_DATATYPE.INT64, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                this.simconnect.AddToDataDefinition(DEFINITIONS.USER_DATA, "RECIP ENG LEFT MAGNETO:3", "Bool", SIMCONNECT_DATATYPE.INT64, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                this.simconnect.AddToDataDefinition(DEFINITIONS.USER_DATA, "RECIP ENG RIGHT MAGNETO:3", "Bool", SIMCONNECT_DATATYPE.INT64, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                this.simconnect.AddToDataDefinition(DEFINITIONS.USER_DATA, "RECIP ENG LEFT MAGNETO:4", "Bool", SIMCONNECT_DATATYPE.INT64, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                this.simconnect.AddToDataDefinition(DEFINITIONS.USER_DATA, "RECIP ENG RIGHT MAGNETO:4", "Bool", SIMCONNECT_DATATYPE.INT64, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                this.simconnect.AddToDataDefinition(DEFINITIONS.USER_DATA, "GENERAL ENG MASTER ALTERNATOR:1", "Bool", SIMCONNECT_DATATYPE.INT64, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                this.simconnect.AddToDataDefinition(DEFINITIONS.USER_DATA, "GENERAL ENG MASTER ALTERNATOR:2", "Bool", SIMCONNECT_DATATYPE.INT64, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                this.simconnect.AddToDataDefinition(DEFINITIONS.USER_DATA, "GENERAL ENG MASTER ALTERNATOR:3", "Bool", SIMCONNECT_DATATYPE.INT64, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                this.simconnect.AddToDataDefinition(DEFINITIONS.USER_DATA, "GENERAL ENG MASTER ALTERNATOR:4", "Bool", SIMCONNECT_DATATYPE.INT64, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                // This second AVIONICS MASTER SWITCH entry fills masterAvionics, separate from the
                // avionicsMaster slot read earlier.
                this.simconnect.AddToDataDefinition(DEFINITIONS.USER_DATA, "AVIONICS MASTER SWITCH", "Bool", SIMCONNECT_DATATYPE.INT64, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                this.simconnect.AddToDataDefinition(DEFINITIONS.USER_DATA, "GENERAL ENG FUEL PUMP SWITCH:1", "Bool", SIMCONNECT_DATATYPE.INT64, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                this.simconnect.AddToDataDefinition(DEFINITIONS.USER_DATA, "GENERAL ENG FUEL PUMP SWITCH:2", "Bool", SIMCONNECT_DATATYPE.INT64, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                this.simconnect.AddToDataDefinition(DEFINITIONS.USER_DATA, "GENERAL ENG FUEL PUMP SWITCH:3", "Bool", SIMCONNECT_DATATYPE.INT64, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                this.simconnect.AddToDataDefinition(DEFINITIONS.USER_DATA, "GENERAL ENG FUEL PUMP SWITCH:4", "Bool", SIMCONNECT_DATATYPE.INT64, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                this.simconnect.AddToDataDefinition(DEFINITIONS.USER_DATA, "STRUCTURAL DEICE SWITCH", "Bool", SIMCONNECT_DATATYPE.INT64, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                this.simconnect.AddToDataDefinition(DEFINITIONS.USER_DATA, "PROP DEICE SWITCH:1", "Bool", SIMCONNECT_DATATYPE.INT64, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                this.simconnect.AddToDataDefinition(DEFINITIONS.USER_DATA, "PROP DEICE SWITCH:2", "Bool", SIMCONNECT_DATATYPE.INT64, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                this.simconnect.AddToDataDefinition(DEFINITIONS.USER_DATA, "PROP DEICE SWITCH:3", "Bool", SIMCONNECT_DATATYPE.INT64, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                this.simconnect.AddToDataDefinition(DEFINITIONS.USER_DATA, "PROP DEICE SWITCH:4", "Bool", SIMCONNECT_DATATYPE.INT64, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                this.simconnect.AddToDataDefinition(DEFINITIONS.USER_DATA, "ENG ANTI ICE:1", "Bool", SIMCONNECT_DATATYPE.INT64, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                this.simconnect.AddToDataDefinition(DEFINITIONS.USER_DATA, "ENG ANTI ICE:2", "Bool", SIMCONNECT_DATATYPE.INT64, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                this.simconnect.AddToDataDefinition(DEFINITIONS.USER_DATA, "ENG ANTI ICE:3", "Bool", SIMCONNECT_DATATYPE.INT64, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                this.simconnect.AddToDataDefinition(DEFINITIONS.USER_DATA, "ENG ANTI ICE:4", "Bool", SIMCONNECT_DATATYPE.INT64, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                // Cowl flap positions arrive as integer percent; the reply handler treats any
                // value above zero as open.
                this.simconnect.AddToDataDefinition(DEFINITIONS.USER_DATA, "RECIP ENG COWL FLAP POSITION:1", "Percent", SIMCONNECT_DATATYPE.INT64, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                this.simconnect.AddToDataDefinition(DEFINITIONS.USER_DATA, "RECIP ENG COWL FLAP POSITION:2", "Percent", SIMCONNECT_DATATYPE.INT64, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                this.simconnect.AddToDataDefinition(DEFINITIONS.USER_DATA, "RECIP ENG COWL FLAP POSITION:3", "Percent", SIMCONNECT_DATATYPE.INT64, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                this.simconnect.AddToDataDefinition(DEFINITIONS.USER_DATA, "RECIP ENG COWL FLAP POSITION:4", "Percent", SIMCONNECT_DATATYPE.INT64, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                this.simconnect.AddToDataDefinition(DEFINITIONS.USER_DATA, "PITOT HEAT", "Bool", SIMCONNECT_DATATYPE.INT64, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                this.simconnect.AddToDataDefinition(DEFINITIONS.USER_DATA, "LIGHT PANEL", "Bool", SIMCONNECT_DATATYPE.INT64, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                this.simconnect.AddToDataDefinition(DEFINITIONS.USER_DATA, "LIGHT BEACON", "Bool", SIMCONNECT_DATATYPE.INT64, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                this.simconnect.AddToDataDefinition(DEFINITIONS.USER_DATA, "LIGHT NAV", "Bool", SIMCONNECT_DATATYPE.INT64, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                this.simconnect.AddToDataDefinition(DEFINITIONS.USER_DATA, "LIGHT STROBE", "Bool", SIMCONNECT_DATATYPE.INT64, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                this.simconnect.AddToDataDefinition(DEFINITIONS.USER_DATA, "LIGHT TAXI", "Bool", SIMCONNECT_DATATYPE.INT64, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                this.simconnect.AddToDataDefinition(DEFINITIONS.USER_DATA, "LIGHT LANDING", "Bool", SIMCONNECT_DATATYPE.INT64, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                this.simconnect.AddToDataDefinition(DEFINITIONS.USER_DATA, "GEAR DAMAGE BY SPEED", "Bool", SIMCONNECT_DATATYPE.INT64, 0.0f, SimConnect.SIMCONNECT_UNUSED);

                // Registering the struct lets the managed wrapper return each USER_DATA reply as a
                // userDataStruct in dwData[0].
                this.simconnect.RegisterDataDefineStruct<userDataStruct>(DEFINITIONS.USER_DATA);

                // The aircraft definition holds only the title and category strings, fetched once
                // per aircraft change rather than on the polling timer.
                this.simconnect.AddToDataDefinition(DEFINITIONS.AC_DATA, "TITLE", null, SIMCONNECT_DATATYPE.STRING256, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                this.simconnect.AddToDataDefinition(DEFINITIONS.AC_DATA, "CATEGORY", null, SIMCONNECT_DATATYPE.STRING256, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                this.simconnect.RegisterDataDefineStruct<acStruct>(DEFINITIONS.AC_DATA);

                // Handle incoming events and exceptions.
                this.simconnect.OnRecvEvent += new SimConnect.RecvEventEventHandler(this.simconnect_OnRecvEvent);
                // OnRecvSimobjectData receives both the polling replies and the title replies,
                // told apart by request id.
                this.simconnect.OnRecvSimobjectData += new SimConnect.RecvSimobjectDataEventHandler(this.simconnect_OnRecvSimobjectData);

            }
            catch (COMException ex)
            {
                // Only the message is printed; the setup stops at the call that failed.
                System.Console.WriteLine(ex.Message);
            }
        }

        // Processing for window events includes sim data events.
        protected override void DefWndProc(ref Message m)
        {
            // Once stopping, every message is dropped, including ones the base window procedure
            // would otherwise handle.
            if (AppIsStopping)
                return;
            try
            {
                // WM_USER_SIMCONNECT is the id given to the SimConnect constructor; SimConnect
                // posts it when data is waiting.
                if (m.Msg == WM_USER_SIMCONNECT)
                {
                    if (simconnect != null && AppIsStopping == false)
                    {
                        // ReceiveMessage dispatches to the registered handlers synchronously, so
                        // all SimConnect callbacks run here on the form's thread, alongside the
                        // timer ticks.
                        simconnect.ReceiveMessage();
                    }
                }
                else
                {
                    base.DefWndProc(ref m);
                }
            }
            catch
            {
                // Any failure that escapes, including one from a handler run by ReceiveMessage,
                // becomes a stop request that the next timer tick acts on.
                _stop.Enqueue(true);
            }
        }

        // Called when data is first read from the system and when an aircraft is loaded.
        private void simconnect_OnRecvSystemState(SimConnect sender, SIMCONNECT_RECV_SYSTEM_STATE recEvent)
        {
            // Reply to the AircraftLoaded system-state request made on open. The returned string
            // is kept as the loaded aircraft file, and a one-shot title request follows whose
            // reply selects the configuration.
            airFile = recEvent.szString;

            // Prepare for first data read.
            this.simconnect.RequestDataOnSimObject(DATA_REQUESTS.REQUEST_AC_DATA,
                                                                DEFINITIONS.AC_DATA,
                                                                SimConnect.SIMCONNECT_OBJECT_ID_USER,
                                                                SIMCONNECT_PERIOD.ONCE,
                                                                SIMCONNECT_DATA_REQUEST_FLAG.DEFAULT,
                                                                0, 0, 0);

        }

        // Handles events that return a file name, namely flight load completion.
        private void simconnect_OnRecvEventFilename(SimConnect sender, SIMCONNECT_RECV_EVENT_FILENAME recEvent)
        {
            // Only the two load events act; anything else received here is ignored.
            EVENTS eventType = (EVENTS)recEvent.uEventID;
            switch (eventType)
            {
                case EVENTS.FLIGHTLOAD:
                case EVENTS.AIRCRAFTLOAD:
                    // A flight load and an aircraft load both refresh the file and request the
                    // title again, so the configuration follows aircraft changes.
                    airFile = recEvent.szFileName;

                    // Prepare for first data read.
                    this.simconnect.RequestDataOnSimObject(DATA_REQUESTS.REQUEST_AC_DATA,
                                                                        DEFINITIONS.AC_DATA,
                                                                        SimConnect.SIMCONNECT_OBJECT_ID_USER,
                                                                        SIMCONNECT_PERIOD.ONCE,
                                                                        SIMCONNECT_DATA_REQUEST_FLAG.DEFAULT,
                                                                        0, 0, 0);
                    break;
            }
        }

        private void simconnect_OnRecvEvent(SimConnect sender, SIMCONNECT_RECV_EVENT recEvent)
        {
            // Only the pause subscription is handled. A dwData of 1 marks the simulator paused and
            // any other value, such as 0, marks it running; while paused, the data timer stops
            // requesting.
            EVENTS eventType = (EVENTS)recEvent.uEventID;
            switch (eventType)
            {
                case EVENTS.PAUSE:
                    if (recEvent.dwData == 1)
                        simpaused = true;
                    else
                        simpaused = false;

                    break;

            }
        }

        /// <summary>
        /// This shouldn't be needed.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="data"></param>
        private void simconnect_OnRecvException(SimConnect sender, SIMCONNECT_RECV_EXCEPTION data)
        {
            // Simulator-reported errors are logged with their send id only when TrackControls is
            // on; nothing else reacts to them.
            if (Definitions.TrackControls)
                Console.WriteLine("simconnect_OnRecvException " + data.dwException.ToString() + " from " + data.dwSendID.ToString());
        }

        /// <summary>
        /// Handles both data replies on the form's thread, and drops them once stopping. A polling
        /// reply clears the request lock, publishes the snapshot to SimulatorDataStore, then lets
        /// aircraft-specific local variables replace chosen values. A title reply looks up the
        /// configuration and binds its overrides.
        /// </summary>
        private void simconnect_OnRecvSimobjectData(SimConnect sender, SIMCONNECT_RECV_SIMOBJECT_DATA data)
        {
            if (AppIsStopping) 
                return;
            try
            {
                switch ((DATA_REQUESTS)data.dwRequestID)
                {
                    case DATA_REQUESTS.USER_DATA_LOOP:

                        this.sclock = false; // Set here since chosen aircraft may not be the only process querying the connection.

                        // dwData[0] holds the struct registered for USER_DATA, and the cast relies
                        // on that registration.
                        userDataStruct u = (userDataStruct)data.dwData[0];
                        this.currentAircraftData = u;

                        // Integer switch states become booleans by a greater-than-zero test: 1
                        // gives true and 0 gives false.
                        dataStore.electricalMaster = u.electricalMaster > 0 ? true : false;
                        dataStore.avionicsMaster = u.avionicsMaster > 0 ? true : false;

                        dataStore.kohlsmannHg = u.kohlsmannHg;
                        dataStore.kohlsmannMb = u.kohlsmannMb;

                        // Normalizes a frequency with 8.33 ad spacing.

                        dataStore.com1ActiveFrequency = NormalizeSimFreq(u.com1ActiveFrequency);
                        // Like the line above, each radio frequency goes through NormalizeSimFreq
                        // before it is published; the overrides below may replace these with raw
                        // local-variable values.
                        dataStore.com1StandbyFrequency = NormalizeSimFreq(u.com1StandbyFrequency);

                        dataStore.com2ActiveFrequency  = NormalizeSimFreq(u.com2ActiveFrequency);
                        dataStore.com2StandbyFrequency = NormalizeSimFreq(u.com2StandbyFrequency);

                        dataStore.nav1ActiveFrequency = NormalizeSimFreq(u.nav1ActiveFrequency);
                        dataStore.nav1StandbyFrequency = NormalizeSimFreq(u.nav1StandbyFrequency);

                        dataStore.nav2ActiveFrequency = NormalizeSimFreq(u.nav2ActiveFrequency);
                        dataStore.nav2StandbyFrequency = NormalizeSimFreq(u.nav2StandbyFrequency);

                        dataStore.adf1ActiveFrequency = NormalizeSimFreq(u.adf1ActiveFrequency);
                        dataStore.adf1StandbyFrequency = NormalizeSimFreq(u.adf1StandbyFrequency);

                        dataStore.adf2ActiveFrequency = NormalizeSimFreq(u.adf2ActiveFrequency);
                        dataStore.adf2StandbyFrequency = NormalizeSimFreq(u.adf2StandbyFrequency);

                        // DME values are copied as received, without normalization.
                        dataStore.dme1Dist = u.nav1DmeDist;
                        dataStore.dme1Speed = u.nav1DmeSpeed;

                        dataStore.dme2Dist = u.nav2DmeDist;
                        dataStore.dme2Speed = u.nav2DmeSpeed;
                        dataStore.selectedDme = u.selectedDme;

                        dataStore.transponder = u.transponderCode;

                        dataStore.autopilotOn = u.autopilotMaster > 0 ? true : false;
                        dataStore.altHold = u.altitudeLock > 0 ? true : false;
                        dataStore.vsHold = u.verticalHold > 0 ? true : false;
                        dataStore.iasHold = u.iasHold > 0 ? true : false;
                        dataStore.hdgHold = u.hdgHold > 0 ? true : false;
                        dataStore.navHold = u.nav1Hold > 0 ? true : false;
                        dataStore.aprHold = u.appHold > 0 ? true : false;
                        dataStore.revHold = u.revHold > 0 ? true : false;
                        dataStore.atArmed = u.atArmed > 0 ? true : false;

                        // Selected altitude, speed, heading and course are copied as doubles;
                        // altsel becoming non-negative here is what stops the display tick from
                        // queuing MP_ALTSEL_SET.
                        dataStore.altsel = u.altSel;
                        dataStore.vssel = u.vsSel;
                        dataStore.iassel = u.iasSel;
                        dataStore.hdgsel = u.hdgSel;
                        dataStore.crssel = u.nav1Sel;

                        dataStore.gearDamage = u.gearDamage > 0 ? true : false;
                        dataStore.gearRetractable = u.gearRetractable > 0 ? true : false;
                        dataStore.gearCenterPercent = u.gearCenterPercent;
                        dataStore.gearLeftPercent = u.gearLeftPercent;
                        dataStore.gearRightPercent = u.gearRightPercent;

                        // Convert.ToInt32 throws OverflowException if the mask exceeds int range;
                        // the catch below then drops the rest of this reply.
                        dataStore.selectedEngineMask = Convert.ToInt32(u.engineControlSelect);

                        dataStore.leftMagnetoOn_1 = u.leftMagOn_1 > 0;
                        dataStore.rightMagnetoOn_1 = u.rightMagOn_1 > 0;
                        dataStore.leftMagnetoOn_2 = u.leftMagOn_2 > 0;
                        dataStore.rightMagnetoOn_2 = u.rightMagOn_2 > 0;
                        dataStore.leftMagnetoOn_3 = u.leftMagOn_3 > 0;
                        dataStore.rightMagnetoOn_3 = u.rightMagOn_3 > 0;
                        dataStore.leftMagnetoOn_4 = u.leftMagOn_4 > 0;
                        dataStore.rightMagnetoOn_4 = u.rightMagOn_4 > 0;
                        dataStore.electricalMaster = u.electricalMaster > 0;
                        dataStore.masterAlternator_1 = u.masterAlternator_1 > 0;
                        dataStore.masterAlternator_2 = u.masterAlternator_2 > 0;
                        dataStore.masterAlternator_3 = u.masterAlternator_3 > 0;
                        dataStore.masterAlternator_4 = u.masterAlternator_4 > 0;
                        dataStore.masterAvionics = u.masterAvionics > 0;
                        dataStore.fuelPump_1 = u.fuelPump_1 > 0;
                        dataStore.fuelPump_2 = u.fuelPump_2 > 0;
                        dataStore.fuelPump_3 = u.fuelPump_3 > 0;
                        dataStore.fuelPump_4 = u.fuelPump_4 > 0;
                        dataStore.structDeice = u.structuralDeice > 0;
                        dataStore.prop1Deice = u.propDeice_1 > 0;
                        dataStore.prop2Deice = u.propDeice_2 > 0;
                        dataStore.prop3Deice = u.propDeice_3 > 0;
                        dataStore.prop4Deice = u.propDeice_4 > 0;
                        dataStore.engine1Deice = u.engineDeice_1 > 0;
                        dataStore.engine2Deice = u.engineDeice_2 > 0;
                        dataStore.engine3Deice = u.engineDeice_3 > 0;
                        dataStore.engine4Deice = u.engineDeice_4 > 0;
                        dataStore.cowlFlap1Open = u.cowlFlapOpen_1 > 0 ? true : false;
                        dataStore.cowlFlap2Open = u.cowlFlapOpen_2 > 0 ? true : false;
                        dataStore.cowlFlap3Open = u.cowlFlapOpen_3 > 0 ? true : false;
                        dataStore.cowlFlap4Open = u.cowlFlapOpen_4 > 0 ? true : false;
                        dataStore.pitotHeat = u.pitotHeat > 0;
                        dataStore.panelLights = u.panelLights > 0;
                        dataStore.beaconLights = u.beaconLights > 0;
                        dataStore.navLights = u.navLights > 0;
                        dataStore.strobes = u.strobes > 0;
                        dataStore.taxiLights = u.taxiLights > 0;
                        dataStore.landingLights = u.landingLights > 0;

                        // Inject current override values from lvars into data store.
                        if (currentConfig != null)
                        {
                            // Each override names a local variable and a target slot. When
                            // MainWindow.LocalVariables holds that variable, its dVal overwrites
                            // the simulator value; a missing variable leaves the simulator value
                            // in place.
                            foreach (SaitekVariable v in currentConfig.overrideSaitekVariables)
                            {
                                LVarValue val;
                                if (MainWindow.LocalVariables.TryGetValue(v.lVar, out val))
                                {
                                    switch (v.varId)
                                    {
                                        case SAITEK_VARIABLES.RP_COM1_ACTIVE:
                                            dataStore.com1ActiveFrequency = val.dVal;
                                            break;
                                        case SAITEK_VARIABLES.RP_COM1_STANDBY:
                                            dataStore.com1StandbyFrequency = val.dVal;
                                            break;
                                        case SAITEK_VARIABLES.RP_COM2_ACTIVE:
                                            dataStore.com2ActiveFrequency = val.dVal;
                                            break;
                                        case SAITEK_VARIABLES.RP_COM2_STANDBY:
                                            dataStore.com2StandbyFrequency = val.dVal;
                                            break;
                                        case SAITEK_VARIABLES.RP_NAV1_ACTIVE:
                                            dataStore.nav1ActiveFrequency = val.dVal;
                                            break;
                                        case SAITEK_VARIABLES.RP_NAV1_STANDBY:
                                            dataStore.nav1StandbyFrequency = val.dVal;
                                            break;
                                        case SAITEK_VARIABLES.RP_NAV2_ACTIVE:
                                            dataStore.nav2ActiveFrequency = val.dVal;
                                            break;
                                        case SAITEK_VARIABLES.RP_NAV2_STANDBY:
                                            dataStore.nav2StandbyFrequency = val.dVal;
                                            break;
                                        case SAITEK_VARIABLES.RP_ADF_ACTIVE:
                                            dataStore.adf1ActiveFrequency = val.dVal;
                                            break;
                                        case SAITEK_VARIABLES.RP_ADF_STANDBY:
                                            dataStore.adf1StandbyFrequency = val.dVal;
                                            break;
                                        case SAITEK_VARIABLES.RP_DME_1_DIST:
                                            dataStore.dme1Dist = val.dVal;
                                            break;
                                        case SAITEK_VARIABLES.RP_DME_1_SPEED:
                                            dataStore.dme1Speed = val.dVal;
                                            break;
                                        case SAITEK_VARIABLES.RP_DME_2_DIST:
                                            dataStore.dme2Dist = val.dVal;
                                            break;
                                        case SAITEK_VARIABLES.RP_DME_2_SPEED:
                                            dataStore.dme2Speed = val.dVal;
                                            break;
                                        case SAITEK_VARIABLES.RP_XPDR_CODE:
                                            dataStore.transponder = val.dVal;
                                            break;
                                        case SAITEK_VARIABLES.RP_BARO_INHG:
                                            dataStore.kohlsmannHg = val.dVal;
                                            break;
                                        case SAITEK_VARIABLES.RP_BARO_MB:
                                            dataStore.kohlsmannMb = val.dVal;
                                            break;
                                        case SAITEK_VARIABLES.MP_ALT_SEL:
                                            dataStore.altsel = val.dVal;
                                            break;
                                        case SAITEK_VARIABLES.MP_VS_SEL:
                                            dataStore.vssel = val.dVal;
                                            break;
                                        case SAITEK_VARIABLES.MP_IAS_SEL:
                                            dataStore.iassel = val.dVal;
                                            break;
                                        case SAITEK_VARIABLES.MP_HDG_SEL:
                                            dataStore.hdgsel = val.dVal;
                                            break;
                                        case SAITEK_VARIABLES.MP_CRS_SEL:
                                            dataStore.crssel = val.dVal;
                                            break;
                                        case SAITEK_VARIABLES.MP_AP_MASTER_STATE:
                                            // State overrides become booleans by a not-zero test:
                                            // 0.0 gives false, while 1.0 or 0.5 gives true.
                                            dataStore.autopilotOn = val.dVal == 0.0 ? false : true;
                                            break;
                                        case SAITEK_VARIABLES.MP_AP_HDG_STATE:
                                            dataStore.hdgHold = val.dVal == 0.0 ? false : true;
                                            break;
                                        case SAITEK_VARIABLES.MP_AP_NAV_STATE:
                                            dataStore.navHold = val.dVal == 0.0 ? false : true;
                                            break;
                                        case SAITEK_VARIABLES.MP_AP_IAS_STATE:
                                            dataStore.iasHold = val.dVal == 0.0 ? false : true;
                                            break;
                                        case SAITEK_VARIABLES.MP_AP_ALT_STATE:
                                            dataStore.altHold = val.dVal == 0.0 ? false : true;
                                            break;
                                        case SAITEK_VARIABLES.MP_AP_VS_STATE:
                                            dataStore.vsHold = val.dVal == 0.0 ? false : true;
                                            break;
                                        case SAITEK_VARIABLES.MP_AP_APR_STATE:
                                            dataStore.aprHold = val.dVal == 0.0 ? false : true;
                                            break;
                                        case SAITEK_VARIABLES.MP_AP_REV_STATE:
                                            dataStore.revHold = val.dVal == 0.0 ? false : true;
                                            break;
                                        case SAITEK_VARIABLES.SP_GEAR_CENTER_PRECENT:
                                            dataStore.gearCenterPercent = val.dVal;
                                            break;
                                        case SAITEK_VARIABLES.SP_GEAR_LEFT_PRECENT:
                                            dataStore.gearLeftPercent = val.dVal;
                                            break;
                                        case SAITEK_VARIABLES.SP_GEAR_RIGHT_PRECENT:
                                            dataStore.gearRightPercent = val.dVal;
                                            break;
                                    }
                                }
                            }

                            // Make an initial call to set displays based on data.
                            if (initializeSaitek)
                            {
                                // Panel initialization runs once per setting of initializeSaitek,
                                // only when a configuration is loaded, and after the data store
                                // holds this snapshot, so displays start from current values.
                                initializeSaitek = false;
                                foreach (SaitekPanel panel in activeSaitekPanels)
                                {
                                    panel.Initialize();
                                }
                            }
                        }
                        break;

                    case DATA_REQUESTS.REQUEST_AC_DATA:
                        // Title reply: the title picks the aircraft configuration, which may be
                        // null.
                        acStruct s = (acStruct)data.dwData[0];
                        this.currentAircraftTitle = s;
                        this.currentConfig = profile.GetConfig(currentAircraftTitle.title);
                        // Override events and variables are bound here rather than at load, since
                        // they depend on the aircraft; the caches keep ids stable when the same
                        // names are loaded again.
                        if (this.currentConfig != null && this.currentConfig.overrideSaitekEvents != null)
                        {
                            foreach (SaitekEvent saitekEvent in this.currentConfig.overrideSaitekEvents)
                            {
                                if (saitekEvent.downEvent != null)
                                    BindEvent(saitekEvent.downEvent);
                                if (saitekEvent.setVariable != null)
                                    BindDefinition(saitekEvent.setVariable);
                            }
                        }

                        if (this.currentConfig != null && this.currentConfig.overrideSaitekVariables != null)
                        {
                            foreach (SaitekVariable s2 in this.currentConfig.overrideSaitekVariables)
                            {
                                // Each override's lVar string is run through
                                // ExecuteRemoteScriptCode when the aircraft loads; the same string
                                // later serves as the LocalVariables key.
                                ScriptHandler.Instance.ExecuteRemoteScriptCode(s2.lVar);
                            }
                        }
                        if (this.currentConfig != null && this.currentConfig.overrideSaitekPanelInMidiMode != null)
                        {
                            foreach (String override1 in this.currentConfig.overrideSaitekPanelInMidiMode)
                            {
                                // Listed hardware configurations are switched to local MIDI mode;
                                // names with no configuration are skipped.
                                SaitekHardwareConfiguration sha = this.profile.GetSaitekConfiguration(override1);
                                if (sha != null)
                                    sha.localMidiMode = true;
                            }
                        }
                        break;

                }
            }
            catch (Exception ex)
            {
                // Only failures whose stack trace passes through InteropServices.Marshal lead to a
                // stop request; other errors drop the reply silently.
                if (ex.StackTrace.Contains("InteropServices.Marshal"))
                {
                    // Blow out this app and allow restart through the parent process.
                    _stop.Enqueue(true);
                }
            }
        }

        // Normalize a sim frequency value to an even 1KHz. Sim is a bit unpredictable.
        private Double NormalizeSimFreq(Double simFreq)
        {
            // The value is scaled down by 10000 first, so 1200000 becomes 120.0.
            Double freq = simFreq / 10000.0;
            // The remainder modulo 10 picks the case; 120.0 gives 0.0.
            Double cond = freq % 10.0;
            // Only exact remainders of 3.0 or 8.0 are pulled down by 0.5: 1230000 scales to 123.0
            // and becomes 122.5, while a remainder such as 3.01 is left alone.
            if (cond == 3.0 || cond == 8.0)
                freq -= 0.5;
            // The value is scaled back up by 1000, so 122.5 returns 122500 and 120.0 returns
            // 120000.
            return freq * 1000.0;
        }


        /// <summary>
        /// Handshake reply: asks for the AircraftLoaded system state, whose reply starts the title
        /// lookup chain.
        /// </summary>
        private void simconnect_OnRecvOpen(SimConnect sender, SIMCONNECT_RECV_OPEN data)
        {
            // Without a handshake we don't start transferring anything.
            simconnect.RequestSystemState(DATA_REQUESTS.SYSTEM_STATE, "AircraftLoaded");
        }

        // Exit handler.
        private void simconnect_OnRecvQuit(SimConnect sender, SIMCONNECT_RECV data)
        {
            // Dropping the reference makes the timers and send helpers skip SimConnect and stops
            // DefWndProc from calling ReceiveMessage; the object is not disposed here.
            simconnect = null;
        }


        /// <summary>
        /// Sets up a borderless, minimized 1x1 window; the constructor then applies the size and
        /// border settings again.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.ClientSize = new System.Drawing.Size(1, 1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "PanelHandler";
            this.Text = "PanelHandler";

            this.WindowState = System.Windows.Forms.FormWindowState.Minimized;
            this.ResumeLayout(false);
        }

        // Turns on Saitek Panels
        private void StartSaitek()
        {
            // Each panel is connected and initialized in its own try, so one failing panel leaves
            // the others running; a failed Connect skips that panel's Initialize.
            foreach (SaitekPanel panel in activeSaitekPanels)
            {
                try
                {
                    panel.Connect();
                    panel.Initialize();
                }
                catch
                {
                }
            }
        }

        // Releases Saitek panels.
        private void StopSaitek()
        {
            // Disconnects each active panel, ignoring errors per panel; the list itself is kept.
            foreach (SaitekPanel panel in activeSaitekPanels)
            {
                try { 
                    panel.Disconnect();
                } catch
                {
                }
            }
        }

        // Scans installed Saitek panels
        private void ScanSaitek()
        {
            // Panels from a previous scan are disconnected before the list is rebuilt.
            StopSaitek();
            activeSaitekPanels.Clear();
            // The list is rebuilt from MainWindow's panel list, so both hold the same panel
            // entries.
            foreach (SaitekPanel panel in MainWindow.Instance.activeSaitekPanels)
            {
                // FlightInformationPanel instances are left out, so they get no assignments,
                // bindings or Connect calls from this handler.
                if (panel is FlightInformationPanel)
                    continue;

                activeSaitekPanels.Add(panel);
            }
        }
    }
}
