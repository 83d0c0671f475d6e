/*
 * Serves gauge displays to web clients from a WPF window. On load it reads every gauge definition
 * and registers its images. It maps each named simulator event to a client event ID and each
 * variable in the gauge scripts to a SimConnect data definition, or uses an offline wrapper
 * instead of a connection. A data timer requests one simulator snapshot per tick, and the
 * SimConnect callbacks, delivered through the window message hook, write the replies into a shared
 * struct. A display timer feeds that struct to each active display, queues the resulting images
 * for the web server, sends queued mouse input back to the simulator or the script handler, and
 * retunes its own interval to its run time. Aircraft changes can swap in a saved display layout,
 * and requests from other threads arrive through concurrent queues that the timers drain.
 */
using TormeLia.Properties;
using TormeLia.SaitekPanels;
using TormeLia.SaitekPanels.XmlConfiguration;
using TormeLia.Scripting;
using Microsoft.FlightSimulator.SimConnect;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Threading;
using System.Xml.Serialization;

namespace TormeLia.VirtualGauges
{
    public partial class WebFIPHandler : Window
    {
        /// <summary>
        /// Request IDs passed to SimConnect. Data replies come back to
        /// simconnect_OnRecvSimobjectData with the same ID in dwRequestID, which picks the branch
        /// that stores them; the SYSTEM_STATE reply goes to simconnect_OnRecvSystemState instead.
        /// </summary>
        public enum DATA_REQUESTS
        {
            NO_REQUEST,
            USER_DATA_LOOP_MAIN,
            USER_DATA_LOOP_VAL,
            USER_DATA_LOOP_STR,
            REQUEST_AC_DATA,
            SYSTEM_STATE
        }

        /// <summary>
        /// Data definition IDs. Each one is filled with AddToDataDefinition and then bound by
        /// RegisterDataDefineStruct to the struct with the matching layout, so that struct's field
        /// order must follow the order in which the fields were added.
        /// </summary>
        public enum DEFINITIONS
        {
            MAIN_DATA,
            VAL_DATA,
            STR_DATA,
            AC_DATA
        }

        /// <summary>
        /// Client event IDs. The first three are system event subscriptions. Every gauge event name
        /// found by PrepareGauges gets an ID counted up from FIP_BUTTON_EVENTS_BASE: the first
        /// distinct name gets 100, the second 101, and so on.
        /// </summary>
        public enum EVENTS
        {
            PAUSE,
            FLIGHTLOAD,
            AIRCRAFTLOAD,

            FIP_BUTTON_EVENTS_BASE = 100,
            FIP_BUTTON_EVENTS_END = 199
        }

        public enum NOTIFICATION_GROUPS
        {
            EVENTS_GROUP
        }

        /// <summary>
        /// Each value is a single bit (2 through 1024), so several buttons and knob turns can be
        /// held in one mask and tested with a bitwise AND.
        /// </summary>
        enum FIPButtons
        {
            NO_BUTTON = 0,
            BUTTON_1 = 32,
            BUTTON_2 = 64,
            BUTTON_3 = 128,
            BUTTON_4 = 256,
            BUTTON_5 = 512,
            BUTTON_6 = 1024,
            ROT_1_RIGHT = 8,
            ROT_1_LEFT = 16,
            ROT_2_RIGHT = 2,
            ROT_2_LEFT = 4
        }

        /// <summary>
        /// Maps a simulator event name to the client event ID mapped for it in PrepareGauges; a
        /// name seen again reuses its first ID.
        /// </summary>
        private Dictionary<string, EVENTS> eventList = new Dictionary<string, EVENTS>();
        /// <summary>
        /// Maps full variable text of the form "(A:NAME, unit)" to the datum tag it was registered
        /// with; displays use it to find values in the tagged data received.
        /// </summary>
        private Dictionary<string, uint> variableList = new Dictionary<string, uint>();
        /// <summary>
        /// Same as variableList, but for string-typed simulator variables, which are tagged in the
        /// separate STR_DATA definition.
        /// </summary>
        private Dictionary<string, uint> stringList = new Dictionary<string, uint>();
        /// <summary>
        /// Every gauge from both configured gauge sources, in load order. A gauge whose definition
        /// failed to load stays here with a null gaugeDef and is skipped by the lookups that check
        /// for it.
        /// </summary>
        private List<FlightSimGauge> gaugeList = new List<FlightSimGauge>();
        /// <summary>
        /// Displays currently shown, keyed by the gaugeId handed out from fipsId. ActivateFIPs
        /// rebuilds it from scratch and CloseFIPs empties it.
        /// </summary>
        private Dictionary<int, WebFip> activeFips = new Dictionary<int, WebFip>();

        /// <summary>
        /// Pack = 1 keeps the fields back to back, as SimConnect sends them. The four fields follow
        /// the order of the MAIN_DATA definitions in initDataRequest, and the last is a fixed
        /// 32-character string for the STRING32 datum.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct mainDataStruct
        {
            public double latitude;
            public double longitude;
            public double heading;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            public string currWp;
        }

        /// <summary>
        /// Room for 200 tagged entries. With the TAGGED request flag each numeric value arrives
        /// paired with the datum tag it was defined with, which SingleValVar mirrors.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct varValDataStruct
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 200)]
            public SingleValVar[] vals;
        }

        /// <summary>
        /// Room for 10 tagged string entries of 64 characters each, matching the STRING64 datums
        /// added in AddStringVariable.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct varStrDataStruct
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
            public SingleStrVar[] strs;
        }

        /// <summary>
        /// Title and category of the user aircraft, in the order they are added to AC_DATA; the
        /// title selects the aircraft configuration.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct acStruct
        {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            public string title;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            public string category;
        }

        /// <summary>
        /// One tagged numeric datum: the tag assigned in AddNumVariable followed by its FLOAT64
        /// value.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct SingleValVar
        {
            public uint id;
            public double value;
        }

        /// <summary>
        /// One tagged string datum: its tag from AddStringVariable followed by up to 64 characters.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct SingleStrVar
        {
            public uint id;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
            public string str;
        }

        /// <summary>
        /// Latest snapshot from the simulator. Each part is overwritten by a separate reply, so at
        /// any moment the parts can come from different request rounds.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct variableDataStruct
        {
            public mainDataStruct maSus;
            public varValDataStruct vals;
            public varStrDataStruct strs;
        }

        /// <summary>
        /// Window message ID that SimConnect posts to this window's handle when data is waiting;
        /// HandleSimConnectEvents reacts to it.
        /// </summary>
        const int WM_USER_SIMCONNECT = 0x0477;
        private IntPtr handle;
        private HwndSource handleSource;
        /// <summary>
        /// Null until loading succeeds, and null again after a simulator quit or after closing. The
        /// timers and event paths check it or rely on it.
        /// </summary>
        private SimConnectWrapper Sim;
        private variableDataStruct sus;
        /// <summary>
        /// Next free datum tag in VAL_DATA, and so the count of numeric simulator variables
        /// registered. While it is zero, no VAL_DATA request is sent.
        /// </summary>
        private uint varValTag;
        /// <summary>
        /// Next free datum tag in STR_DATA and the count of string variables registered; zero
        /// suppresses the string request.
        /// </summary>
        private uint varStrTag;

        /// <summary>
        /// Runs at the profile's SimConnect rate and issues the data requests.
        /// </summary>
        private DispatcherTimer dataTimer;
        /// <summary>
        /// Refreshes the displays. It starts at 75 ms and is retuned each tick to the time the work
        /// takes.
        /// </summary>
        private DispatcherTimer displayTimer;

        /// <summary>
        /// Once set, the data timer closes the window on its next tick and incoming simulator data
        /// is ignored.
        /// </summary>
        private bool AppIsStopping;
        private bool simpaused;
        /// <summary>
        /// Makes the next message seen by the hook dispose the SimConnect connection instead of
        /// dispatching it.
        /// </summary>
        private bool shutdownSimConnect;

        /// <summary>
        /// Next gaugeId to hand out. CloseFIPs resets it to 0, so IDs start over each time the
        /// layout is rebuilt.
        /// </summary>
        private int fipsId = 0;
        /// <summary>
        /// Display picked in the UI and the target of the remove button; the control's select
        /// events set and clear it.
        /// </summary>
        private DesktopFipDef selectedDef;

        private Definitions profile = Definitions.Instance;
        private acStruct currentAircraftTitle;
        private AircraftConfiguration currentConfig;
        /// <summary>
        /// Guid of the layout last applied. It is compared when an aircraft loads, so the same
        /// layout is not rebuilt.
        /// </summary>
        private Guid currentTemplate;

        private WebFipAjaxServer ajaxServer;

        // lock flags
        private bool sclock = false;
        /// <summary>
        /// Number of data ticks spent waiting while sclock is set; on the fourth such tick the lock
        /// is dropped.
        /// </summary>
        private int scblock = 0;
        /// <summary>
        /// Last seen value of MainWindow.ProcessingActive. DisplayTimer_Tick compares against it so
        /// it acts only on changes.
        /// </summary>
        private bool processingActive = false;

        /// <summary>
        /// Set at construction. True uses an offline wrapper instead of a SimConnect connection and
        /// skips the message hook.
        /// </summary>
        private bool offlineMode = false;

        /// <summary>
        /// Queues filled from outside the UI thread and drained by the timers; ConcurrentQueue lets
        /// both sides work without a lock. A nonzero entry here makes the data timer restart with
        /// an interval recomputed from the profile's refresh rate.
        /// </summary>
        public readonly ConcurrentQueue<int> _refreshRateRequest = new ConcurrentQueue<int>();
        /// <summary>
        /// Only MINIMIZE_HANDLER is acted on; any other dequeued action is dropped.
        /// </summary>
        public readonly ConcurrentQueue<WINDOW_STATE_ACTION> _windowStateRequest = new ConcurrentQueue<WINDOW_STATE_ACTION>();
        /// <summary>
        /// Any entry closes the window on the next data or display tick.
        /// simconnect_OnRecvSimobjectData enqueues one after a marshalling error.
        /// </summary>
        public readonly ConcurrentQueue<bool> _stop = new ConcurrentQueue<bool>();

        /// <summary>
        /// Only wires the window events and builds the two timers; nothing starts until the Loaded
        /// handler runs.
        /// </summary>
        public WebFIPHandler(bool offlineMode)
        {
            InitializeComponent();

            this.Loaded += WebFIPHandler_Loaded;
            this.Closing += WebFIPHandler_Closing;

            displayTimer = new DispatcherTimer();
            displayTimer.Interval = new TimeSpan(0, 0, 0, 0, 75);
            displayTimer.Tick += DisplayTimer_Tick;
            
            dataTimer = new DispatcherTimer();
            // The interval is 1000 divided by the rate in hertz, using integer division: 20 Hz
            // gives 50 ms and 30 Hz gives 33 ms.
            dataTimer.Interval = new TimeSpan(0, 0, 0, 0, (1000 / profile.SimConnectRefreshRateHz));
            dataTimer.Tick += DataTimer_Tick;

            this.offlineMode = offlineMode;
        }

        /// <summary>
        /// This attribute lets the catch blocks below receive corrupted-state exceptions raised by
        /// the native SimConnect layer instead of those exceptions ending the process. Every window
        /// message passes through this hook. ReceiveMessage dispatches the queued SimConnect
        /// replies to the OnRecv handlers on this UI thread, which is why those handlers can touch
        /// WPF state and the timers directly.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        private IntPtr HandleSimConnectEvents(IntPtr hWnd, int message, IntPtr wParam, IntPtr lParam, ref bool isHandled)
        {
            // After closing, the disposal happens on the next message, whatever that message is,
            // and that message is left unhandled.
            if (shutdownSimConnect)
            {
                shutdownSimConnect = false;
                try
                {
                    if (Sim != null)
                    {
                        Sim.Dispose();
                        Sim = null;
                    }
                }
                catch
                {
                    // A failed dispose still drops the reference so nothing uses the connection
                    // again.
                    Sim = null;
                }
            }
            else
            {
                // Messages not handled here must report unhandled so WPF keeps processing them.
                isHandled = false;
                try
                {
                    if (message == WM_USER_SIMCONNECT)
                    {
                        if (Sim != null)
                        {
                            Sim.Connect.ReceiveMessage();
                            isHandled = true;
                        }
                    }
                }
                catch
                {
                }
            }
            return IntPtr.Zero;
        }

        /// <summary>
        /// Issues one snapshot request per tick and then drains the refresh-rate and window-state
        /// queues. All errors are swallowed so the timer keeps running.
        /// </summary>
        private void DataTimer_Tick(object sender, EventArgs e)
        {
            try
            {
                // Either a flag that is already set or a queued stop shuts down both timers and
                // the window; the stop entry is consumed here.
                if (AppIsStopping || _stop.TryDequeue(out bool _))
                {
                    AppIsStopping = true;
                    displayTimer.Stop();
                    dataTimer.Stop();
                    Close();
                    return;
                }

                // Without a connection, for example after a simulator quit, nothing else runs,
                // including the queue handling below.
                if (Sim == null)
                {
                    return;
                }

                // While the simulator is paused no requests go out, and the lock counter stands
                // still.
                if (!simpaused)
                {
                    // sclock stays set until the last expected reply clears it in
                    // simconnect_OnRecvSimobjectData, so no new round is requested while one is
                    // outstanding.
                    if (!sclock)
                    {
                        Sim.RequestDataOnSimObject
                        (
                            DATA_REQUESTS.USER_DATA_LOOP_MAIN,
                            DEFINITIONS.MAIN_DATA,
                            SimConnect.SIMCONNECT_OBJECT_ID_USER,
                            SIMCONNECT_PERIOD.ONCE,
                            SIMCONNECT_DATA_REQUEST_FLAG.DEFAULT
                        );

                        // Tagged requests are sent only when at least one variable has been
                        // defined for that definition.
                        if (varValTag > 0)
                        {
                            Sim.RequestDataOnSimObject
                            (
                                DATA_REQUESTS.USER_DATA_LOOP_VAL,
                                DEFINITIONS.VAL_DATA,
                                SimConnect.SIMCONNECT_OBJECT_ID_USER,
                                SIMCONNECT_PERIOD.ONCE,
                                SIMCONNECT_DATA_REQUEST_FLAG.TAGGED
                            );
                        }

                        if (varStrTag > 0)
                        {
                            Sim.RequestDataOnSimObject
                            (
                                DATA_REQUESTS.USER_DATA_LOOP_STR,
                                DEFINITIONS.STR_DATA,
                                SimConnect.SIMCONNECT_OBJECT_ID_USER,
                                SIMCONNECT_PERIOD.ONCE,
                                SIMCONNECT_DATA_REQUEST_FLAG.TAGGED
                            );
                        }

                        sclock = true;
                    }
                    else
                    {
                        // A lost reply would otherwise hold the lock for good. Counting locked
                        // ticks frees it: scblock goes 1, 2, 3, 4, resets on the fourth locked
                        // tick, and the tick after that requests again. scblock is reset only
                        // here, so locked ticks from earlier rounds count toward this limit.
                        scblock++;
                        if (scblock > 3)
                        {
                            // unlock after timout
                            scblock = 0;
                            sclock = false;
                        }
                    }
                }

                // process request from web client
                if (_refreshRateRequest.TryDequeue(out int newRate ) && newRate != 0)
                {
                    // Stopping and starting the timer makes the new interval count from now.
                    dataTimer.Stop();
                    dataTimer.Interval = new TimeSpan(0, 0, 0, 0, (1000 / profile.SimConnectRefreshRateHz));
                    dataTimer.Start();
                }

                if (_windowStateRequest.TryDequeue(out WINDOW_STATE_ACTION action) && action == WINDOW_STATE_ACTION.MINIMIZE_HANDLER)
                {
                    this.WindowState = WindowState.Minimized;
                }
            }
            catch { }
        }

        /// <summary>
        /// Does the display work only while the main window reports processing as active, and
        /// closes or rebuilds the displays whenever that flag changes.
        /// </summary>
        private void DisplayTimer_Tick(object sender, EventArgs e)
        {
            try
            {
                if (MainWindow.ProcessingActive != processingActive)
                {
                    // A falling edge closes the displays; a rising edge rebuilds them from the
                    // profile list.
                    if (!MainWindow.ProcessingActive && processingActive)
                    {
                        CloseFIPs();
                    }
                    if (MainWindow.ProcessingActive && !processingActive)
                    {
                        ActivateFIPs();
                    }
                    processingActive = MainWindow.ProcessingActive;
                }

                if (processingActive)
                {
                    // Start time for measuring this tick's work; the end of the tick uses it to
                    // retune the interval.
                    DateTime startProcessTime = DateTime.Now;
                    long startProcessTimeT = startProcessTime.Ticks;

                    // queued shutdown request
                    if (_stop.TryDequeue(out bool _))
                    {
                        AppIsStopping = true;
                        displayTimer.Stop();
                        dataTimer.Stop();
                        Close();
                        return;
                    }

                    // MouseEvents triggered on hosted fips (instance specific, mapping at HTTPListener)
                    // plugins are triggered direct by ScriptHandler
                    // normal mouse events defined in the guages (e.g. by plugin code) are triggered here
                    if (ajaxServer != null)
                    {
                        // Drains every queued mouse event on each tick. Events for a gaugeId that
                        // is no longer in activeFips are dropped.
                        while(ajaxServer._mouseEvents.TryDequeue(out WebMouseEvent evtInst))
                        {
                            if (activeFips.TryGetValue(evtInst.gaugeId, out WebFip webs))
                            {
                                if (evtInst.type == MOUSE_EVT_TYPE.CLICK)
                                {
                                    // The display turns the click position into the MouseEvent of
                                    // the area that was hit, or null if nothing was hit.
                                    MouseEvent evt = webs.GetMouseClickEvent(evtInst.posX, evtInst.posY);

                                    // Precedence: text containing "(>" runs as script code;
                                    // otherwise a name the profile treats as a script runs with
                                    // the value; only after both checks fail is a mapped simulator
                                    // event sent, with its value encoded unclamped.
                                    if (evt != null && evt.SimulatorEvent.Contains("(>"))
                                    {
                                        // execute script/rpn
                                        ScriptHandler.Instance.ExecuteRemoteScriptCode(evt.SimulatorEvent);
                                    }
                                    else if (evt != null && profile.IsScript(evt.SimulatorEvent))
                                    {
                                        // don't use Sim, script execution through MainWindow
                                        ScriptHandler.Instance.ExecuteRemoteScript(evt.SimulatorEvent, evt.ValueToSet);
                                    }
                                    else if (evt != null && eventList.TryGetValue(evt.SimulatorEvent, out EVENTS wFipEvent))
                                    {
                                        Sim.TransmitClientEvent(SimConnect.SIMCONNECT_OBJECT_ID_USER, wFipEvent, EncodeDouble(evt.ValueToSet, 0), NOTIFICATION_GROUPS.EVENTS_GROUP, SIMCONNECT_EVENT_FLAG.DEFAULT);
                                    }
                                }
                                if (evtInst.type == MOUSE_EVT_TYPE.WHEEL)
                                {
                                    // Wheel events follow the same dispatch order as clicks; the
                                    // display resolves position and delta to an event.
                                    MouseEvent evt = webs.GetMouseWheelEvent(evtInst.posX, evtInst.posY, evtInst.delta);

                                    if (evt != null && evt.SimulatorEvent.Contains("(>"))
                                    {
                                        // execute script/rpn
                                        ScriptHandler.Instance.ExecuteRemoteScriptCode(evt.SimulatorEvent);
                                    }
                                    else if (evt != null && profile.IsScript(evt.SimulatorEvent))
                                    {
                                        // don't use Sim, script execution through MainWindow
                                        ScriptHandler.Instance.ExecuteRemoteScript(evt.SimulatorEvent, evt.ValueToSet);
                                    }
                                    else if (evt != null && eventList.TryGetValue(evt.SimulatorEvent, out EVENTS wFipEvent))
                                    {
                                        Sim.TransmitClientEvent(SimConnect.SIMCONNECT_OBJECT_ID_USER, wFipEvent, EncodeDouble(evt.ValueToSet, 0), NOTIFICATION_GROUPS.EVENTS_GROUP, SIMCONNECT_EVENT_FLAG.DEFAULT);
                                    }
                                }
                            }
                        }

                    }

                    // update all hosted fips
                    foreach (int i in activeFips.Keys)
                    {
                        // Each display redraws from the shared snapshot and the lookup tables,
                        // then each of its image items is queued for the web server. A failure in
                        // one display is swallowed so the others still update.
                        if (ajaxServer != null)
                        {
                            try
                            {
                                activeFips[i].UpdateImages(sus, variableList, stringList);
                                foreach(WebImageItem wui in activeFips[i].myImages)
                                {
                                    ajaxServer._imageUpdates.Enqueue(wui.wui);
                                }
                            }
                            catch { }
                        }
                    }

                    DateTime endProcessTime = DateTime.Now;
                    // Difference of the two DateTime.Now readings, which is the wall-clock time of
                    // this tick's work.
                    TimeSpan execTime = new TimeSpan(endProcessTime.Ticks - startProcessTimeT);

                    // Retunes the interval: it never goes below 100 ms, and otherwise it follows
                    // the work time when the two differ by more than 10 ms. With an interval of 75
                    // ms and 20 ms of work it becomes 100 ms. With 200 ms and 140 ms of work it
                    // drops to 140 ms. With 100 ms and 150 ms of work the else branch raises it to
                    // 150 ms. With 100 ms and 105 ms of work it stays. Interval.Milliseconds is
                    // only the millisecond part of the TimeSpan, so it equals the full interval
                    // only below one second.
                    if (execTime.TotalMilliseconds < 100 || (execTime.TotalMilliseconds < displayTimer.Interval.Milliseconds && Math.Abs(execTime.TotalMilliseconds - displayTimer.Interval.Milliseconds) > 10))
                    {
                        // don't use a timing interval below the execution time of this timer
                        int timerTick;
                        if (execTime.TotalMilliseconds < 100)
                        {
                            timerTick = 100;
                        }
                        else
                        {
                            timerTick = Convert.ToInt32(execTime.TotalMilliseconds);
                        }


                        // Restarts only on a real change, so the tick phase is not reset every
                        // time.
                        if (timerTick != displayTimer.Interval.Milliseconds)
                        {
                            displayTimer.Stop();
                            displayTimer.Interval = new TimeSpan(0, 0, 0, 0, timerTick);
                            displayTimer.Start();
                        }
                    }
                    else
                    {
                        if (execTime.TotalMilliseconds > 100 && Math.Abs(execTime.TotalMilliseconds - displayTimer.Interval.Milliseconds) > 10)
                        {
                            // adapt timing tick to execution time
                            displayTimer.Stop();
                            displayTimer.Interval = new TimeSpan(0, 0, 0, 0, Convert.ToInt32(execTime.TotalMilliseconds));
                            displayTimer.Start();
                        }
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Teardown order: the timers stop first so no tick touches the connection or the server
        /// during teardown. Then the window position is saved, the connection disposed, the web
        /// server stopped and this requester's images released.
        /// </summary>
        private void WebFIPHandler_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            dataTimer.Stop();
            displayTimer.Stop();

            try
            {
                Properties.Settings.Default.WebFipWindowLocationLeft = this.Left;
                Properties.Settings.Default.WebFipWindowLocationTop = this.Top;
                Properties.Settings.Default.Save();
            }
            catch { }

            // Also makes the hook skip dispatch on the next message; the hook clears the flag then
            // and finds Sim already null.
            shutdownSimConnect = true;
            if (Sim != null)
            {
                try
                {
                    Sim.Dispose();
                    Sim = null;
                }
                catch { }
            }

            try
            {
                if(ajaxServer != null)
                {   
                    ajaxServer.Stop();
                }
            }catch {  }

            // Releases every image registered under IMAGE_REQUESTER.WEB_FIP during loading.
            ImageManager.Instance.ClearImages(IMAGE_REQUESTER.WEB_FIP);
        }

        /// <summary>
        /// Loads all gauges, registers their images, opens the simulator connection or the offline
        /// wrapper, starts the web server and shows the saved layout. In online mode the timers are
        /// not started here; they start when the first aircraft data reply arrives.
        /// </summary>
        private void WebFIPHandler_Loaded(object sender, RoutedEventArgs e)
        {
            sclock = false;
            processingActive = false;
            
            if (profile.AutoMinimize)
            {
                this.WindowState = WindowState.Minimized;
            }
            if (profile.AutoMinimize)
            {
                this.WindowState = WindowState.Minimized;
            }
            try
            {
                this.WindowStartupLocation = WindowStartupLocation.Manual;
                // Restores the saved position from user settings; any error falls back to
                // centering on the owner.
                this.Left = Properties.Settings.Default.WebFipWindowLocationLeft;
                this.Top = Properties.Settings.Default.WebFipWindowLocationTop;
            }
            catch
            {
                this.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            }

            // Holds the definition file being read so the error log can name it.
            string file = "";
            try
            {
                // load displays
                bool ok = false;
                // Merges both gauge sources into gaugeList. Each gauge remembers its source's base
                // folder so relative paths resolve against the right place.
                if (profile.melbetraGauges != null
                    && profile.melbetraGauges != null
                    && profile.melbetraGauges.config != null
                    && profile.melbetraGauges.config.GaugeList != null)
                {
                    foreach (FlightSimGauge gauge in profile.melbetraGauges.config.GaugeList)
                    {
                        gauge.baseFolder = profile.melbetraGauges.baseFolder;
                        gaugeList.Add(gauge);
                    }
                }

                if (profile.userGauges != null
                    && profile.userGauges != null
                    && profile.userGauges.config != null
                    && profile.userGauges.config.GaugeList != null)
                {
                    foreach (FlightSimGauge gauge in profile.userGauges.config.GaugeList)
                    {
                        gauge.baseFolder = profile.userGauges.baseFolder;
                        gaugeList.Add(gauge);
                    }
                }

                foreach (FlightSimGauge gauge in gaugeList)
                {
                    XmlSerializer myser = new XmlSerializer(typeof(GaugeDefinition));

                    FileInfo fiDefinition = null;
                    // "Relative" roots the file at the gauge's base folder; any other value takes
                    // the file path as given.
                    if (gauge.RootFolder.Equals("Relative"))
                    {
                        fiDefinition = new FileInfo(Path.Combine(gauge.baseFolder, gauge.File));
                    }
                    else
                    {
                        fiDefinition = new FileInfo(gauge.File);
                    }
                    // Missing files are skipped silently and the gauge keeps a null gaugeDef. ok
                    // becomes true once at least one definition deserializes.
                    if (fiDefinition != null && fiDefinition.Exists)
                    {
                        file = fiDefinition.FullName;
                        using (StreamReader mySr = new StreamReader(fiDefinition.FullName))
                        {
                            try
                            {
                                gauge.gaugeDef = (GaugeDefinition)myser.Deserialize(mySr);

                                // registered named images/pages GaugeDefinition.background
                                if (gauge.gaugeDef.background != null)
                                {
                                    // Images are looked up in a "1024" subfolder beside the
                                    // definition file, that is, the definition folder, then 1024,
                                    // then the image name.
                                    string fullpath = Path.Combine(fiDefinition.Directory.FullName, "1024");
                                    fullpath = Path.Combine(fullpath, gauge.gaugeDef.background.Name);
                                    ImageManager.Instance.RegisterImage(IMAGE_REQUESTER.WEB_FIP, fullpath, gauge.gaugeDef.background);
                                }

                                // registered named images/pages in GaugeDefinition.elements
                                foreach (Element elem in gauge.gaugeDef.elements)
                                {
                                    if (elem.Image != null)
                                    {
                                        string fullpath = Path.Combine(fiDefinition.Directory.FullName, "1024");
                                        fullpath = Path.Combine(fullpath, elem.Image.Name);
                                        ImageManager.Instance.RegisterImage(IMAGE_REQUESTER.WEB_FIP, fullpath, elem);
                                    }
                                    if (elem.MaskImage != null)
                                    {
                                        string fullpath = Path.Combine(fiDefinition.Directory.FullName, "1024");
                                        fullpath = Path.Combine(fullpath, elem.MaskImage.Name);
                                        ImageManager.Instance.RegisterImage(IMAGE_REQUESTER.WEB_FIP, fullpath, elem.MaskImage);
                                    }
                                }

                                ok = true;
                            }
                            catch { }
                        }
                    }
                }

                // Stored layouts name gauges by their definition Name; this rewrites them to the
                // gauge file path, which is what CreateDesktopFip and the drop-downs match on. A
                // name that matches no loaded definition is left as it is, and that display will
                // not be created.
                foreach (DesktopFipDef def in profile.WebFips.FipsList)
                {
                    // update filename for drop downs
                    foreach (FlightSimGauge gauge in gaugeList)
                    {
                        if (gauge.gaugeDef != null && def.gaugeName.Equals(gauge.gaugeDef.Name))
                        {
                            def.gaugeName = gauge.File;
                        }
                    }
                }

                // With no usable gauge at all, the stored layout is emptied and the window closes.
                if (ok)
                {
                    simpaused = false;

                    // don't start simconnect instance in offline mode
                    if (offlineMode)
                    {
                        // The offline wrapper needs no message hook. Gauges are prepared so their
                        // tags and event IDs exist, and the timers start right away because no
                        // aircraft reply will arrive.
                        Sim = new SimConnectWrapperOffline();

                        // set tags for compatibility with runtime values for error prevention
                        PrepareGauges();

                        dataTimer.Start();
                        displayTimer.Start();

                    }
                    else
                    {
                        // The window handle exists once Loaded runs. The hook must be in place
                        // before SimConnect is created with that handle, so the messages it posts
                        // are received.
                        handle = new WindowInteropHelper(this).Handle;
                        handleSource = HwndSource.FromHwnd(handle);
                        handleSource.AddHook(new HwndSourceHook(HandleSimConnectEvents));

                        SimConnect simconnectInstance = new SimConnect("WebFipHandler", this.handle, WM_USER_SIMCONNECT, null, 0);
                        Sim = new SimConnectWrapper(simconnectInstance);
                        // Registers the callbacks and definitions; the chain of open, then system
                        // state, then aircraft data then starts the timers.
                        initDataRequest();
                    }
                }
                else
                {
                    profile.StartupLog("WebFipHander Gauges not OK");

                    // clear fip def list
                    profile.WebFips.FipsList = new List<DesktopFipDef>();
                    Close();
                }

                // launch ajax server for web client
                ajaxServer = new WebFipAjaxServer();
                ajaxServer.Start("http://*:" + Definitions.Instance.WebFipPort + "/webfips/");
            }
            catch (Exception ex)
            {
                // Any failure logs the file being read and the stack trace, then closes the
                // window.
                profile.StartupLog("Error in FipHandler Load: " + file + " " + ex.Message);
                profile.StartupLog(ex.StackTrace);
                Close();
                return;
            }

            tbColumns.Text = profile.WebFipColumns.ToString();
            SetIpLabel();

            ActivateFIPs();
        }

        /// <summary>
        /// Clears the remove target when the control is deselected.
        /// </summary>
        private void MyFipControl_OnDeSelect(DesktopFipDef _args)
        {
            selectedDef = null;
        }

        /// <summary>
        /// Remembers the selected definition for BRemoveFip_Click.
        /// </summary>
        private void MyFipControl_OnSelect(DesktopFipDef _args)
        {
            selectedDef = _args;
        }

        /// <summary>
        /// Called when a display's control switches gauge. The client drops the old images for that
        /// ID and receives newly created ones for the same ID.
        /// </summary>
        private void MyFipControl_OnGaugeChange(int _args)
        {
            if (ajaxServer != null)
            {
                // request client side remove
                ajaxServer._toRemove.Enqueue(_args);

                if (ajaxServer != null && activeFips.TryGetValue(_args, out WebFip wFip))
                {
                    // recreate images and update client
                    foreach (WebImageItem wui in wFip.CreateImages())
                    {
                        ajaxServer._images.Enqueue(wui);
                    }
                }
            }
        }

        /// <summary>
        /// Depth first: each subdirectory is created under target and filled before the files at
        /// the current level are copied. CopyTo without overwrite throws if the file already exists
        /// in target.
        /// </summary>
        private void CopyFilesRecursively(DirectoryInfo source, DirectoryInfo target)
        {
            foreach (DirectoryInfo dir in source.GetDirectories())
                CopyFilesRecursively(dir, target.CreateSubdirectory(dir.Name));
            foreach (FileInfo file in source.GetFiles())
                file.CopyTo(Path.Combine(target.FullName, file.Name));
        }

        private void BClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Adds a new 240 by 240 display at the window's position using the first loaded gauge, so
        /// gaugeList must not be empty. The steps mirror ActivateFIPs, and the definition is also
        /// appended to the profile list so it is saved with the configuration.
        /// </summary>
        private void BAddFip_Click(object sender, RoutedEventArgs e)
        {
            DesktopFipDef def = new DesktopFipDef();

            def.gaugeName = gaugeList[0].File;
            def.xPos = this.Left;
            def.yPos = this.Top;
            def.xSize = 240;
            def.ySize = 240;

            CreateDesktopFip(def);

            // CreateDesktopFip leaves myWebFip unset when the first gauge's definition did not
            // load, and then nothing is added.
            if (def.myWebFip != null)
            {
                def.myWebFip.myControl = new WebFIPControl(def, gaugeList);

                def.myWebFip.myControl.OnSelect += MyFipControl_OnSelect;
                def.myWebFip.myControl.OnDeSelect += MyFipControl_OnDeSelect;
                def.myWebFip.myControl.OnGaugeChange += MyFipControl_OnGaugeChange;

                fipsPanel.Children.Add(def.myWebFip.myControl);     // add control to visual wrapper

                if (ajaxServer != null)
                {
                    // create images for client and add them to upload queue
                    foreach (WebImageItem wui in def.myWebFip.CreateImages())
                    {
                        ajaxServer._images.Enqueue(wui);
                    }
                }

                if (ajaxServer != null)
                {
                    // trigger client refresh
                    ajaxServer._forceRefresh.Enqueue(true);
                }

                activeFips.Add(def.myWebFip.gaugeId, def.myWebFip);
                profile.WebFips.FipsList.Add(def);     // add fip definition to definition list for config xml
            }
        }

        /// <summary>
        /// Picks the first gauge whose File equals the definition's gaugeName and whose definition
        /// loaded, and gives it a new WebFip with the next ID. With no match, def.myWebFip is left
        /// as it was.
        /// </summary>
        private void CreateDesktopFip(DesktopFipDef def)
        {
            FlightSimGauge gauge = null;
            foreach (FlightSimGauge g in gaugeList)
            {
                if (g.gaugeDef != null && g.File.Equals(def.gaugeName))
                {
                    gauge = g;
                    break;
                }
            }
            if (gauge != null)
            {
                WebFip webFip = new WebFip(def, gauge, fipsId++);
                def.myWebFip = webFip;
            }
        }

        /// <summary>
        /// The dispatch order here differs from the web mouse path: a mapped simulator event is
        /// tried before the script check, and "(&gt;" code gets no special handling.
        /// </summary>
        private void DeskFip_OnMouseAction(MouseEvent _args)
        {
            if (_args != null && eventList.TryGetValue(_args.SimulatorEvent, out EVENTS wFipEvent))
            {
                Sim.TransmitClientEvent(SimConnect.SIMCONNECT_OBJECT_ID_USER, wFipEvent, EncodeDouble(_args.ValueToSet, 0), NOTIFICATION_GROUPS.EVENTS_GROUP, SIMCONNECT_EVENT_FLAG.DEFAULT);

            }
            else if (_args != null && profile.IsScript(_args.SimulatorEvent))
            {
                ScriptHandler.Instance.ExecuteRemoteScript(_args.SimulatorEvent, _args.ValueToSet);
            }
        }

        /// <summary>
        /// Converts a value to the unsigned DWORD that TransmitClientEvent takes. A nonzero limit
        /// first clamps to ±limit: with limit 100, 250 becomes 100 and -250 becomes -100. A limit
        /// of 0 means no clamping. Non-negative values are rounded by Convert.ToUInt32. Negative
        /// values are rounded by Convert.ToInt32 and sent in two's complement, so -1 gives
        /// 4294967295 and -5 gives 4294967291.
        /// </summary>
        private uint EncodeDouble(double val, int limit)
        {
            if (limit != 0)
            {
                if (val > limit)
                {
                    val = limit;
                }
                if (val < -limit)
                {
                    val = -limit;
                }
            }
            if (val >= 0)
            {
                return Convert.ToUInt32(val);
            }
            return unchecked((uint)Convert.ToInt32(val));
        }

        /// <summary>
        /// Clamps to ±16384, then adds negative values to 4294967295. For example, 20000
        /// becomes 16384 and -3 becomes 4294967292.
        /// </summary>
        private uint EncodeInt(int val)
        {
            if (val > 16384)
            {
                val = 16384;
            }
            if (val < -16384)
            {
                val = -16384;
            }
            if (val >= 0)
            {
                return Convert.ToUInt32(val);
            }
            // Adding the negative value to 4294967295: -16384 gives 4294950911.
            return Convert.ToUInt32(4294967295L + Convert.ToInt32(val));
        }

        /// <summary>
        /// Removes the selected display: it leaves activeFips and the panel, its handlers are
        /// detached, the client is told to drop its ID, and its definition is removed from the
        /// profile list so it is no longer saved.
        /// </summary>
        private void BRemoveFip_Click(object sender, RoutedEventArgs e)
        {
            if (selectedDef != null)
            {
                if (selectedDef.myWebFip != null)
                {
                    if (activeFips.ContainsKey(selectedDef.myWebFip.gaugeId))
                    {
                        activeFips.Remove(selectedDef.myWebFip.gaugeId);
                    }
                    fipsPanel.Children.Remove(selectedDef.myWebFip.myControl);
                    selectedDef.myWebFip.myControl.OnSelect -= MyFipControl_OnSelect;
                    selectedDef.myWebFip.myControl.OnDeSelect -= MyFipControl_OnDeSelect;
                    selectedDef.myWebFip.myControl.OnGaugeChange -= MyFipControl_OnGaugeChange;

                    if (ajaxServer != null)
                    {
                        // request client side remove
                        ajaxServer._toRemove.Enqueue(selectedDef.myWebFip.gaugeId);
                    }
                    selectedDef.myWebFip = null;
                }
                profile.WebFips.FipsList.Remove(selectedDef);
            }
        }

        /// <summary>
        /// Registers handlers, system event subscriptions and data definitions on the live
        /// connection. The AC_DATA and MAIN_DATA fields are added in the same order as acStruct and
        /// mainDataStruct, and PrepareGauges then adds the per-variable definitions. A COMException
        /// stops the sequence at that point and is only written to the console.
        /// </summary>
        private void initDataRequest()
        {
            try
            {
                // listen to connect and quit msgs
                Sim.Connect.OnRecvOpen += new SimConnect.RecvOpenEventHandler(simconnect_OnRecvOpen);
                Sim.Connect.OnRecvQuit += new SimConnect.RecvQuitEventHandler(simconnect_OnRecvQuit);

                // listen to exceptions
                Sim.Connect.OnRecvException += new SimConnect.RecvExceptionEventHandler(simconnect_OnRecvException);

                // Pause notifications arrive in simconnect_OnRecvEvent, which reads dwData 1 as
                // paused.
                Sim.Connect.SubscribeToSystemEvent(EVENTS.PAUSE, "Pause");


                Sim.Connect.OnRecvSystemState += new SimConnect.RecvSystemStateEventHandler(simconnect_OnRecvSystemState);

                Sim.Connect.OnRecvEventFilename += new SimConnect.RecvEventFilenameEventHandler(simconnect_OnRecvEventFilename);
                // Both loads lead to a new aircraft data request in
                // simconnect_OnRecvEventFilename.
                Sim.Connect.SubscribeToSystemEvent(EVENTS.FLIGHTLOAD, "FlightLoaded");
                Sim.Connect.SubscribeToSystemEvent(EVENTS.AIRCRAFTLOAD, "AircraftLoaded");


                Sim.Connect.AddToDataDefinition(DEFINITIONS.AC_DATA, "TITLE", null, SIMCONNECT_DATATYPE.STRING256, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                Sim.Connect.AddToDataDefinition(DEFINITIONS.AC_DATA, "CATEGORY", null, SIMCONNECT_DATATYPE.STRING256, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                Sim.Connect.RegisterDataDefineStruct<acStruct>(DEFINITIONS.AC_DATA);


                Sim.Connect.AddToDataDefinition(DEFINITIONS.MAIN_DATA, "PLANE LATITUDE", "Degrees", SIMCONNECT_DATATYPE.FLOAT64, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                Sim.Connect.AddToDataDefinition(DEFINITIONS.MAIN_DATA, "PLANE LONGITUDE", "Degrees", SIMCONNECT_DATATYPE.FLOAT64, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                Sim.Connect.AddToDataDefinition(DEFINITIONS.MAIN_DATA, "PLANE HEADING DEGREES GYRO", "Degrees", SIMCONNECT_DATATYPE.FLOAT64, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                Sim.Connect.AddToDataDefinition(DEFINITIONS.MAIN_DATA, "GPS WP NEXT ID", null, SIMCONNECT_DATATYPE.STRING32, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                Sim.Connect.RegisterDataDefineStruct<mainDataStruct>(DEFINITIONS.MAIN_DATA);

                // prepare PluginGauges and Variables
                PrepareGauges();

                // Gives the notification group that holds every mapped gauge event the highest
                // priority.
                Sim.Connect.SetNotificationGroupPriority(NOTIFICATION_GROUPS.EVENTS_GROUP, SimConnect.SIMCONNECT_GROUP_PRIORITY_HIGHEST);
                Sim.Connect.OnRecvEvent += new SimConnect.RecvEventEventHandler(simconnect_OnRecvEvent);

                Sim.Connect.OnRecvSimobjectData += new SimConnect.RecvSimobjectDataEventHandler(simconnect_OnRecvSimobjectData);
            }
            catch (COMException ex)
            {
                Console.WriteLine(ex.Message);
            }

        }

        /// <summary>
        /// Walks every gauge twice. The first pass maps each distinct event name from buttons and
        /// mouse areas to a client event ID, expands macros, and registers in VAL_DATA each numeric
        /// variable found in updates, mouse values and element values. The second pass registers
        /// string variables from element text in STR_DATA. Each definition is bound to its struct
        /// only after all its fields are added.
        /// </summary>
        private void PrepareGauges()
        {
            // collect all  buttons with event of all gauges
            varValTag = 0;

            // IDs count up from 100 in the order names are met. For example, buttons with events
            // A, B, A give A=100 and B=101, and a mouse area using B later reuses 101.
            EVENTS evt = EVENTS.FIP_BUTTON_EVENTS_BASE;
            foreach (FlightSimGauge f in gaugeList)
            {
                foreach (FlightSimGaugeButton b in f.buttons)
                {
                    try
                    {
                        // Blank names and names already mapped are skipped, and a throw is
                        // swallowed per button so the rest still get mapped.
                        if (b.Event != null && b.Event.Trim().Length > 0 && !eventList.ContainsKey(b.Event))
                        {
                            eventList.Add(b.Event, evt);
                            Sim.MapClientEventToSimEvent(evt, b.Event);
                            Sim.AddClientEventToNotificationGroup(NOTIFICATION_GROUPS.EVENTS_GROUP, evt, false);
                            evt = evt + 1;
                        }
                    }
                    catch { }
                }
                if (f.gaugeDef != null)
                {
                    //replace macros by text
                    if (f.gaugeDef.macros != null && f.gaugeDef.macros.Count > 0)
                    {
                        // Macros are expanded on the serialized XML text, so a macro can stand in
                        // any attribute or element. Each "@Name" is replaced in list order, so
                        // text inserted by one macro can be expanded by a later one. Replace
                        // matches anywhere, so "@Alt" also matches the start of "@Altitude".
                        string gaugeText = XmlTools.XmlSerialize<GaugeDefinition>(f.gaugeDef);
                        foreach (Macro m in f.gaugeDef.macros)
                        {
                            if (gaugeText.Contains("@" + m.Name))
                            {
                                gaugeText = gaugeText.Replace("@" + m.Name, m.Text);
                            }
                        }
                        // The gauge's definition object is replaced by the expanded copy.
                        f.gaugeDef = XmlTools.XmlDeserialize<GaugeDefinition>(gaugeText);
                    }
                    // search variables in gauge defs and update rpns
                    if (f.gaugeDef.updates != null)
                    {
                        foreach (Update u in f.gaugeDef.updates)
                        {
                            // Update scripts are parsed through a throwaway Value only for the
                            // side effect of registering their variables.
                            Value val = new Value();
                            val.RPN = u.Script;
                            ParseNumVariables(val);
                        }
                    }
                    foreach (Mouse m in f.gaugeDef.mouses)
                    {
                        if (m.areas != null)
                        {
                            foreach (Area a in m.areas)
                            {
                                if (a.areas != null)
                                {
                                    // Click and wheel actions are read from the nested sub-areas
                                    // only. Each event name is mapped like a button event, and
                                    // each value is parsed for variables.
                                    foreach (Area sa in a.areas)
                                    {
                                        try
                                        {
                                            if (sa.Click != null && sa.Click.Event != null && sa.Click.Event.Trim().Length > 0)
                                            {
                                                if (!eventList.ContainsKey(sa.Click.Event))
                                                {
                                                    eventList.Add(sa.Click.Event, evt);
                                                    Sim.MapClientEventToSimEvent(evt, sa.Click.Event);
                                                    Sim.AddClientEventToNotificationGroup(NOTIFICATION_GROUPS.EVENTS_GROUP, evt, false);
                                                    evt = evt + 1;
                                                }
                                                if (sa.Click.Value != null)
                                                {
                                                    ParseNumVariables(sa.Click.Value);
                                                }
                                            }
                                            if (sa.Wheel != null && sa.Wheel.UpEvent != null && sa.Wheel.UpEvent.Trim().Length > 0)
                                            {
                                                if (!eventList.ContainsKey(sa.Wheel.UpEvent))
                                                {
                                                    eventList.Add(sa.Wheel.UpEvent, evt);
                                                    Sim.MapClientEventToSimEvent(evt, sa.Wheel.UpEvent);
                                                    Sim.AddClientEventToNotificationGroup(NOTIFICATION_GROUPS.EVENTS_GROUP, evt, false);
                                                    evt = evt + 1;
                                                }
                                                if (sa.Wheel.ValueUp != null)
                                                {
                                                    ParseNumVariables(sa.Wheel.ValueUp);
                                                }
                                            }
                                            if (sa.Wheel != null && sa.Wheel.DownEvent != null && sa.Wheel.DownEvent.Trim().Length > 0)
                                            {
                                                if (!eventList.ContainsKey(sa.Wheel.DownEvent))
                                                {
                                                    eventList.Add(sa.Wheel.DownEvent, evt);
                                                    Sim.MapClientEventToSimEvent(evt, sa.Wheel.DownEvent);
                                                    Sim.AddClientEventToNotificationGroup(NOTIFICATION_GROUPS.EVENTS_GROUP, evt, false);
                                                    evt = evt + 1;
                                                }
                                                if (sa.Wheel.ValueDown != null)
                                                {
                                                    ParseNumVariables(sa.Wheel.ValueDown);
                                                }
                                            }
                                        }
                                        catch { }
                                    }
                                }
                            }
                        }
                    }
                    foreach (Element e in f.gaugeDef.elements)
                    {
                        if (e.Shift != null) ParseNumVariables(e.Shift.Value);
                        if (e.ShiftB != null) ParseNumVariables(e.ShiftB.Value);
                        if (e.Roll != null) ParseNumVariables(e.Roll.Value);
                        if (e.Rotate != null) ParseNumVariables(e.Rotate.Value);
                        if (e.GaugeText != null) ParseNumVariables(e.GaugeText.Value);
                        // Visibility keeps its script in RPN, so a new Value is built from it each
                        // time before parsing.
                        if (e.Visible != null)
                        {
                            e.Visible.Value = new Value();
                            e.Visible.Value.RPN = e.Visible.RPN;
                            ParseNumVariables(e.Visible.Value);
                        }
                    }
                }
            }
            // Binds VAL_DATA after all numeric datums are added; when none were added,
            // DataTimer_Tick never requests it.
            Sim.RegisterDataDefineStruct<varValDataStruct>(DEFINITIONS.VAL_DATA);

            // collect all string variables of all gauges
            varStrTag = 0;
            // String variables are looked for in element text only.
            foreach (FlightSimGauge f in gaugeList)
            {
                if (f.gaugeDef == null) continue;
                foreach (Element e in f.gaugeDef.elements)
                {

                    if (e.GaugeText != null) ParseStringVariables(e.GaugeText.Value);
                }
            }
            Sim.RegisterDataDefineStruct<varStrDataStruct>(DEFINITIONS.STR_DATA);
        }

        /// <summary>
        /// Scans the RPN once per known variable header; the headers come from
        /// Definitions.varGetHeaders.
        /// </summary>
        private void ParseNumVariables(Value val)
        {
            if (val != null)
            {
                //search all known headers
                foreach (string header in Definitions.varGetHeaders)
                {
                    AddNumVariable(val, header);
                }
            }
        }

        /// <summary>
        /// Finds each occurrence of the header, cuts it up to the next closing parenthesis and
        /// registers it. For header "(A:" and the text "(A:AIRSPEED INDICATED, knots) 2 *", the
        /// variable is "(A:AIRSPEED INDICATED, knots)". It splits into name "AIRSPEED INDICATED"
        /// and unit "knots" and is added to VAL_DATA as FLOAT64 with the current tag, say 0, after
        /// which the tag becomes 1.
        /// </summary>
        private void AddNumVariable(Value val, string varHeader)
        {
            if (val != null)
            {
                if (val.variablesInRPN == null)
                {
                    val.variablesInRPN = new List<string>();
                }
                int pos = val.RPN.IndexOf(varHeader);
                while (pos >= 0)
                {
                    int parPos = val.RPN.IndexOf(")", pos);
                    string variable = val.RPN.Substring(pos, parPos - pos + 1);
                    // The three simulator headers are fetched through SimConnect; variables whose
                    // unit mentions string are left to AddStringVariable.
                    if (varHeader.Equals("(A:") || varHeader.Equals("(P:") || varHeader.Equals("(E:"))
                    {
                        //request simulator data
                        string[] varParts = variable.Split(new char[] { ',' });
                        // Only text with exactly one comma is treated as a name and a unit; other
                        // forms are neither requested nor listed in variablesInRPN.
                        if (varParts.Length == 2)
                        {
                            if (!variableList.ContainsKey(variable))
                            {
                                // Substring(3) drops the three-character header, and the unit
                                // loses its closing parenthesis.
                                string varName = varParts[0].Substring(3).Trim();
                                string varUnit = varParts[1].Substring(0, varParts[1].Length - 1).Trim();
                                if (!varUnit.ToLower().Contains("string"))
                                {
                                    Sim.AddToDataDefinition(DEFINITIONS.VAL_DATA, varName, varUnit, SIMCONNECT_DATATYPE.FLOAT64, 0.0f, varValTag);
                                    variableList.Add(variable, varValTag);
                                    varValTag++;
                                }
                            }
                            if (!val.variablesInRPN.Contains(variable))
                            {
                                val.variablesInRPN.Add(variable);
                            }
                        }
                    }
                    else
                    {
                        // variable should be known
                        if (!variableList.ContainsKey(variable))
                        {   
                            // try to set value of a possible variable 
                            ScriptHandler.Instance.ExecuteRemoteScriptCode(variable);
                            // Other headers get no data definition. The text is executed once as
                            // script code and then recorded with the current varValTag, without
                            // advancing it.
                            variableList.Add(variable, varValTag);
                        }
                        if (!val.variablesInRPN.Contains(variable))
                        {
                            val.variablesInRPN.Add(variable);
                        }

                    }
                    // Searching again from the closing parenthesis moves past this variable to the
                    // next occurrence.
                    pos = val.RPN.IndexOf(varHeader, parPos);
                }
            }
        }

        /// <summary>
        /// Same scan as ParseNumVariables, but for string-valued variables.
        /// </summary>
        private void ParseStringVariables(Value val)
        {
            if (val != null)
            {
                foreach (string header in Definitions.varGetHeaders)
                {
                    AddStringVariable(val, header);
                }
            }
        }

        /// <summary>
        /// Mirrors AddNumVariable. Simulator variables whose unit mentions string become STRING64
        /// datums in STR_DATA with their own tag sequence. String local variables are created in
        /// MainWindow.LocalVariables with an empty value so scripts can find them.
        /// </summary>
        private void AddStringVariable(Value val, string varHeader)
        {
            if (val != null)
            {
                if (val.variablesInRPN == null)
                {
                    val.variablesInRPN = new List<string>();
                }
                int pos = val.RPN.IndexOf(varHeader);
                while (pos >= 0)
                {
                    // there might be more than the first variable
                    int parPos = val.RPN.IndexOf(")", pos);
                    string variable = val.RPN.Substring(pos, parPos - pos + 1);
                    if (varHeader.Equals("(A:") || varHeader.Equals("(P:") || varHeader.Equals("(E:"))
                    {
                        // variable request from sim
                        string[] varParts = variable.Split(new char[] { ',' });
                        if (varParts.Length == 2)
                        {
                            if (!variableList.ContainsKey(variable))
                            {
                                string varName = varParts[0].Substring(3).Trim();
                                string varUnit = varParts[1].Substring(0, varParts[1].Length - 1).Trim();
                                // The unit test here ignores case, while the local-variable test
                                // below looks for ", String" exactly.
                                if (varUnit.ToLower().Contains("string"))
                                {
                                    if (!stringList.ContainsKey(variable))
                                    {
                                        Sim.AddToDataDefinition(DEFINITIONS.STR_DATA, varName, null, SIMCONNECT_DATATYPE.STRING64, 0.0f, varStrTag);
                                        stringList.Add(variable, varStrTag);
                                        varStrTag++;
                                    }
                                }
                            }
                            if (!val.variablesInRPN.Contains(variable))
                            {
                                val.variablesInRPN.Add(variable);
                            }
                        }
                    }
                    else if (varHeader.Equals("(L:"))
                    {
                        // variable must be registered in MainWindow
                        if (variable.Contains(", String") && !MainWindow.LocalVariables.ContainsKey(variable))
                        {
                            MainWindow.LocalVariables.Add(variable, new LVarValue(""));
                        }
                    }
                    pos = val.RPN.IndexOf(varHeader, parPos);
                }
            }
        }

        /// <summary>
        /// Only the pause event is handled: dwData 1 pauses the request loop, and any other value
        /// resumes it.
        /// </summary>
        private void simconnect_OnRecvEvent(SimConnect sender, SIMCONNECT_RECV_EVENT recEvent)
        {
            if (recEvent.uEventID == (uint)EVENTS.PAUSE)
            {
                if (recEvent.dwData == 1)
                {
                    simpaused = true;
                }
                else
                {
                    simpaused = false;
                }
            }
        }

        /// <summary>
        /// Reply to the AircraftLoaded state query sent on open. Its content is not read; it only
        /// triggers one aircraft data request.
        /// </summary>
        private void simconnect_OnRecvSystemState(SimConnect sender, SIMCONNECT_RECV_SYSTEM_STATE recEvent)
        {
            Sim.RequestDataOnSimObject
                (
                DATA_REQUESTS.REQUEST_AC_DATA,
                DEFINITIONS.AC_DATA,
                SimConnect.SIMCONNECT_OBJECT_ID_USER,
                SIMCONNECT_PERIOD.ONCE,
                SIMCONNECT_DATA_REQUEST_FLAG.DEFAULT
                );
        }

        /// <summary>
        /// A new flight or aircraft triggers the same one-shot aircraft data request, so the
        /// matching layout can be applied.
        /// </summary>
        private void simconnect_OnRecvEventFilename(SimConnect sender, SIMCONNECT_RECV_EVENT_FILENAME recEvent)
        {
            switch (((SIMCONNECT_RECV_EVENT)recEvent).uEventID)
            {
                case (uint)EVENTS.FLIGHTLOAD:
                case (uint)EVENTS.AIRCRAFTLOAD:
                    Sim.RequestDataOnSimObject
                        (
                        DATA_REQUESTS.REQUEST_AC_DATA,
                        DEFINITIONS.AC_DATA,
                        SimConnect.SIMCONNECT_OBJECT_ID_USER,
                        SIMCONNECT_PERIOD.ONCE,
                        SIMCONNECT_DATA_REQUEST_FLAG.DEFAULT
                        );
                    break;
            }
        }

        /// <summary>
        /// Exceptions reported by SimConnect are received and ignored.
        /// </summary>
        private void simconnect_OnRecvException(SimConnect sender, SIMCONNECT_RECV_EXCEPTION data)
        {
        }

        /// <summary>
        /// Stores each reply by request ID. The lock follows the request order of main, numeric,
        /// then string, and clears on the last reply expected that round. For example, with numeric
        /// tags but no string tags it clears on the numeric reply.
        /// </summary>
        private void simconnect_OnRecvSimobjectData(SimConnect sender, SIMCONNECT_RECV_SIMOBJECT_DATA data)
        {
            if (AppIsStopping) return;

            try
            {
                switch ((DATA_REQUESTS)data.dwRequestID)
                {
                    case DATA_REQUESTS.USER_DATA_LOOP_MAIN:
                        // dwData[0] holds the marshalled struct registered for that definition.
                        sus.maSus = (mainDataStruct)data.dwData[0];
                        if (varValTag == 0 && varStrTag == 0)
                        {
                            sclock = false;    // unlock after no used var loop
                        }
                        break;

                    case DATA_REQUESTS.USER_DATA_LOOP_VAL:
                        sus.vals = (varValDataStruct)data.dwData[0];
                        if (varStrTag == 0)
                        {
                            sclock = false;    // unlock after no used var loop
                        }
                        break;

                    case DATA_REQUESTS.USER_DATA_LOOP_STR:
                        sus.strs = (varStrDataStruct)data.dwData[0];
                        sclock = false;
                        break;

                    // The aircraft title selects a configuration. Its saved layout is applied only
                    // when it differs from the one already shown, so reloading the same aircraft
                    // does not rebuild the displays.
                    case DATA_REQUESTS.REQUEST_AC_DATA:
                        currentAircraftTitle = (acStruct)data.dwData[0];
                        currentConfig = profile.GetConfig(currentAircraftTitle.title);
                        if (currentConfig != null)
                        {
                            if (currentConfig.webGaugesTemplateGuid != System.Guid.Empty)
                            {
                                if (currentTemplate.Equals(System.Guid.Empty) || !currentTemplate.Equals(currentConfig.webGaugesTemplateGuid))
                                {
                                    foreach (DesktopFipTemplate template in profile.WebFipTemplates)
                                    {
                                        if (template.guid.Equals(currentConfig.webGaugesTemplateGuid))
                                        {
                                            Cw_OnApplyLayout(template);
                                            break;
                                        }
                                    }

                                }
                            }
                        }
                        // In online mode, this first aircraft reply is what starts both timers.
                        if (!dataTimer.IsEnabled) dataTimer.Start();
                        if (!displayTimer.IsEnabled) displayTimer.Start();
                        break;
                }
            }
            catch (Exception ex)
            {
                // A marshalling failure during conversion queues a stop, which closes the window
                // on the next tick; other errors are ignored.
                if (ex.StackTrace.Contains("InteropServices.Marshal"))
                {
                    _stop.Enqueue(true);
                }
            }
        }

        /// <summary>
        /// Opening the connection starts the chain: system state query, then aircraft data, then
        /// the timers.
        /// </summary>
        private void simconnect_OnRecvOpen(SimConnect sender, SIMCONNECT_RECV_OPEN data)
        {
            Sim.RequestSystemState(DATA_REQUESTS.SYSTEM_STATE, "AircraftLoaded");
        }

        /// <summary>
        /// Dropping the wrapper makes DataTimer_Tick return early from then on.
        /// </summary>
        private void simconnect_OnRecvQuit(SimConnect sender, SIMCONNECT_RECV data)
        {
            Sim = null;
        }

        /// <summary>
        /// Opens the template manager modally on a snapshot of the active displays; a layout chosen
        /// there is applied through Cw_OnApplyLayout.
        /// </summary>
        private void BSaveTempl_Click(object sender, RoutedEventArgs e)
        {
            List<WebFip> fips = new List<WebFip>();
            fips.AddRange(activeFips.Values);

            WebFIPTemplateManager wfft = new WebFIPTemplateManager(fips);
            wfft.OnApplyLayout += Cw_OnApplyLayout;

            wfft.Owner = this;
            wfft.ShowDialog();
        }

        /// <summary>
        /// Replaces the profile's display list with the template's definitions and rebuilds the
        /// displays. When an aircraft configuration is known, it stores the template's guid in it
        /// and flags the configuration as changed.
        /// </summary>
        private void Cw_OnApplyLayout(DesktopFipTemplate template)
        {
            if (template != null && template.FipsList != null)
            {
                currentTemplate = template.guid;
                profile.WebFips.FipsList.Clear();
                profile.WebFips.FipsList.AddRange(template.FipsList);
                ActivateFIPs();
                if (currentConfig != null)
                {
                    currentConfig.webGaugesTemplateGuid = template.guid;
                    profile.configChanged = true;
                }
            }
        }

        /// <summary>
        /// Rebuilds all displays from the profile list. It closes the current ones, which resets
        /// IDs to 0, then for each definition whose gauge is found it creates the display, its
        /// control, its client images and its activeFips entry. A refresh is queued per display and
        /// once more at the end, so the client refreshes even for an empty list.
        /// </summary>
        private void ActivateFIPs()
        {
            CloseFIPs();
            foreach (DesktopFipDef def in profile.WebFips.FipsList)
            {
                CreateDesktopFip(def);
                if (def.myWebFip != null)
                {
                    def.myWebFip.myControl = new WebFIPControl(def, gaugeList);

                    def.myWebFip.myControl.OnSelect += MyFipControl_OnSelect;
                    def.myWebFip.myControl.OnDeSelect += MyFipControl_OnDeSelect;
                    def.myWebFip.myControl.OnGaugeChange += MyFipControl_OnGaugeChange;

                    fipsPanel.Children.Add(def.myWebFip.myControl);     // add control to visual wrapper

                    if (ajaxServer != null)
                    {
                        // create images for client and add them to upload queue
                        foreach (WebImageItem wui in def.myWebFip.CreateImages())
                        {
                            ajaxServer._images.Enqueue(wui);
                        }
                    }

                    if (ajaxServer != null)
                    {
                        // trigger client refresh
                        ajaxServer._forceRefresh.Enqueue(true);
                    }

                    activeFips.Add(def.myWebFip.gaugeId, def.myWebFip);
                }
            }
            if (ajaxServer != null)
            {
                // trigger client refresh
                ajaxServer._forceRefresh.Enqueue(true);
            }
        }
        /// <summary>
        /// Finds the local IPv4 address used for outgoing traffic. Connecting a UDP socket sends no
        /// packet but makes the system choose a route and a local endpoint. On failure the label
        /// keeps its text.
        /// </summary>
        private void SetIpLabel()
        {
            string ip = null;
            try
            {
                using (Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, 0))
                {
                    socket.Connect("8.8.8.8", 65530);
                    IPEndPoint endPoint = socket.LocalEndPoint as IPEndPoint;
                    ip = endPoint.Address.ToString();
                }
            }
            catch { }
            if (ip != null)
            {
                tbIpAddr.Text = "http://" + ip + ":" + Definitions.Instance.WebFipPort + "/webfips";
            }
        }

        /// <summary>
        /// Opens the shown address with the shell's default handler.
        /// </summary>
        private void TbIpAddr_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            System.Diagnostics.Process.Start(tbIpAddr.Text);
        }

        /// <summary>
        /// Keeps the column count between 1 and 25, changing it by one per wheel event in the
        /// wheel's direction. The client is asked to refresh even when a limit held the count.
        /// </summary>
        private void TbColumns_MouseWheel(object sender, System.Windows.Input.MouseWheelEventArgs e)
        {
            if (e.Delta > 0 && profile.WebFipColumns < 25)
            {
                profile.WebFipColumns = profile.WebFipColumns + 1;
            }
            if (e.Delta < 0 && profile.WebFipColumns > 1)
            {
                profile.WebFipColumns = profile.WebFipColumns - 1;
            }
            if (ajaxServer != null)
            {
                // trigger client refresh
                ajaxServer._forceRefresh.Enqueue(true);
            }
            tbColumns.Text = profile.WebFipColumns.ToString();
        }

        /// <summary>
        /// Tells the client to drop each display, detaches the handlers and removes the controls,
        /// swallowing errors per display. The list is then cleared and IDs restart at 0, so the
        /// next build numbers from 0 again.
        /// </summary>
        private void CloseFIPs()
        {
            foreach (WebFip fipObject in activeFips.Values)
            {
                if (fipObject != null && fipObject.myDefinition != null && fipObject.myDefinition.myWebFip != null)
                {
                    try
                    {
                        if (ajaxServer != null)
                        {
                            // request client side remove
                            ajaxServer._toRemove.Enqueue(fipObject.myDefinition.myWebFip.gaugeId);
                        }

                        if (fipObject.myDefinition.myWebFip.myControl != null)
                        {
                            fipObject.myDefinition.myWebFip.myControl.OnSelect -= MyFipControl_OnSelect;
                            fipObject.myDefinition.myWebFip.myControl.OnDeSelect -= MyFipControl_OnDeSelect;
                            fipObject.myDefinition.myWebFip.myControl.OnGaugeChange -= MyFipControl_OnGaugeChange;
                            fipsPanel.Children.Remove(fipObject.myDefinition.myWebFip.myControl);
                        }

                    }
                    catch { }
                }
            }
            activeFips.Clear();
            fipsId = 0;
        }

    }
}
