/*
 * Hosts desktop gauge windows and keeps them fed with flight simulator data through SimConnect, or
 * through an offline wrapper when offlineMode is set. On load it collects gauge entries from two
 * profile collections, deserializes each gauge XML definition and registers its images, then
 * connects; SimConnect replies are pumped through a window-procedure hook on this window's handle.
 * PrepareGauges walks every gauge's buttons, mouse areas and element values, mapping event names
 * to client event ids and adding numeric and string variables to tagged data definitions. A data
 * timer sends one-shot requests whose replies fill the shared sus struct, and a display timer
 * pushes sus and the variable lookup tables into each open DesktopFIP. The public concurrent
 * queues let outside code request a refresh-rate change, a window-state change or a stop, and both
 * timers drain them on the UI thread.
 */
using Microsoft.FlightSimulator.SimConnect;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Threading;
using System.Xml.Serialization;
using TormeLia.SaitekPanels;
using TormeLia.SaitekPanels.XmlConfiguration;
using TormeLia.Properties;
using TormeLia.Scripting;

namespace TormeLia.VirtualGauges
{
    public partial class DesktopFIPHandler : Window
    {
        /// <summary>
        /// Message id passed to the SimConnect constructor; HandleSimConnectEvents pumps SimConnect
        /// only when this message arrives.
        /// </summary>
        private const int WM_USER_SIMCONNECT = 0x0477;

        /// <summary>
        /// Maps a simulator event name to the client event id PrepareGauges assigned; keys are
        /// unique, so a name used by several gauges shares one id, and DeskFip_OnMouseAction looks
        /// names up here to transmit them.
        /// </summary>
        private readonly Dictionary<string, EVENTS> eventList = new Dictionary<string, EVENTS>();
        /// <summary>
        /// Maps a whole variable token, from its header through the closing parenthesis, to its
        /// VAL_DATA tag; handed to every DesktopFIP on each display tick.
        /// </summary>
        private readonly Dictionary<string, uint> variableList = new Dictionary<string, uint>();
        /// <summary>
        /// Maps a string variable token to its STR_DATA tag; filled only by AddStringVariable.
        /// </summary>
        private readonly Dictionary<string, uint> stringList = new Dictionary<string, uint>();
        /// <summary>
        /// Gauges from melbetraGauges first, then userGauges; index 0 is the default gauge for
        /// BAddFip_Click.
        /// </summary>
        private readonly List<FlightSimGauge> gaugeList = new List<FlightSimGauge>();

        /// <summary>
        /// FIP windows currently open; ActivateFIPs fills it and CloseFIPs closes them and empties
        /// it.
        /// </summary>
        private readonly List<DesktopFIP> activeFips = new List<DesktopFIP>();

        // local members
        private readonly Definitions profile = Definitions.Instance;

        /// <summary>
        /// Drained one item per data tick; a nonzero item only triggers a reload of the interval
        /// from the profile, its own value is not used.
        /// </summary>
        public readonly ConcurrentQueue<int> _refreshRateRequest = new ConcurrentQueue<int>();
        /// <summary>
        /// Drained one item per data tick, so several queued actions take effect one tick apart.
        /// </summary>
        public readonly ConcurrentQueue<WINDOW_STATE_ACTION> _windowStateRequest = new ConcurrentQueue<WINDOW_STATE_ACTION>();
        /// <summary>
        /// Any item here makes the next data or display tick stop both timers and close the window;
        /// the bool value is ignored.
        /// </summary>
        public readonly ConcurrentQueue<bool> _stop = new ConcurrentQueue<bool>();
        private nint handle;
        private HwndSource handleSource;
        // interop and simconnect
        private SimConnectWrapper Sim;
        /// <summary>
        /// Latest snapshot of simulator data; each reply type in simconnect_OnRecvSimobjectData
        /// overwrites one of its three parts, and DisplayTimer_Tick reads the whole struct.
        /// </summary>
        private variableDataStruct sus;
        /// <summary>
        /// Next free VAL_DATA tag, which is also the number of numeric variables registered; zero
        /// means no VAL_DATA request is sent.
        /// </summary>
        private uint varValTag;
        /// <summary>
        /// Next free STR_DATA tag and count of string variables; zero means no STR_DATA request is
        /// sent.
        /// </summary>
        private uint varStrTag;

        /// <summary>
        /// Last FIP window state applied, kept so TOGGLE_FIPS can flip it; starts as maximized.
        /// </summary>
        private WINDOW_STATE_ACTION lastAction = WINDOW_STATE_ACTION.MAXIMIZE_FIPS;

        // timers
        private readonly DispatcherTimer dataTimer, displayTimer;

        // misc variables
        private bool AppIsStopping;
        /// <summary>
        /// Set by the PAUSE system event; while true the data timer sends no requests.
        /// </summary>
        private bool simpaused;
        /// <summary>
        /// Set during closing; the next message of any kind through the hook disposes Sim instead
        /// of pumping it.
        /// </summary>
        private bool shutdownSimConnect;
        private DesktopFipDef selectedDef;
        private acStruct currentAircraftTitle;
        private AircraftConfiguration currentConfig;
        private Guid currentTemplate;
        /// <summary>
        /// True while a batch of data requests awaits its last reply; scblock counts data ticks
        /// spent waiting and frees the lock when it passes 3.
        /// </summary>
        private bool sclock;
        private int scblock;
        /// <summary>
        /// While true, the next SimConnect exception is absorbed as a baseline instead of being
        /// logged.
        /// </summary>
        private bool forceError;
        /// <summary>
        /// Send id of the baseline exception; later exceptions log their send id minus this value
        /// as errloc.
        /// </summary>
        private uint forceErrorSendId;
        /// <summary>
        /// Counter printed in the SetEvt and GetVar log lines; reset to zero by
        /// PrepareErrorBaseline.
        /// </summary>
        private int sendIdCounter;
        /// <summary>
        /// Value of MainWindow.ProcessingActive seen on the last display tick; a change opens or
        /// closes all FIP windows.
        /// </summary>
        private bool processingActive;
        private readonly bool offlineMode;


        // event definitions
        public enum EVENTS
        {
            PAUSE,
            FLIGHTLOAD,
            AIRCRAFTLOAD,
            /// <summary>
            /// Ids from 100 upward are handed out one by one in PrepareGauges to button, click and
            /// wheel events; FIP_BUTTON_EVENTS_END equals 199.
            /// </summary>
            FIP_BUTTON_EVENTS_BASE = 100,
            FIP_BUTTON_EVENTS_END = FIP_BUTTON_EVENTS_BASE + 99,
        }

        // group Ids
        public enum NOTIFICATION_GROUPS
        {
            /// <summary>
            /// Every mapped client event is added to this one group, which initDataRequest sets to
            /// the highest priority.
            /// </summary>
            EVENTS_GROUP,
        }

        // data requests
        public enum DATA_REQUESTS
        {
            /// <summary>
            /// Request ids; simconnect_OnRecvSimobjectData switches on the reply's dwRequestID to
            /// decide which part of the data a reply carries.
            /// </summary>
            NO_REQUEST,
            USER_DATA_LOOP_MAIN,
            USER_DATA_LOOP_VAL,
            USER_DATA_LOOP_STR,
            REQUEST_AC_DATA,
            SYSTEM_STATE,
        }

        // defintion types
        public enum DEFINITIONS
        {
            /// <summary>
            /// Definition ids; MAIN_DATA and AC_DATA are built in initDataRequest, VAL_DATA and
            /// STR_DATA in PrepareGauges, CAUSE_ERROR in PrepareErrorBaseline.
            /// </summary>
            MAIN_DATA,
            VAL_DATA,
            STR_DATA,
            AC_DATA,
            CAUSE_ERROR,
        }

        private enum FIPButtons
        {
            /// <summary>
            /// Each value is a separate bit (rotaries 2 to 16, buttons 32 to 1024), so several can
            /// be combined in one mask.
            /// </summary>
            NO_BUTTON = 0,
            BUTTON_1 = 32,
            BUTTON_2 = 64,
            BUTTON_3 = 128,
            BUTTON_4 = 256,
            BUTTON_5 = 512,
            BUTTON_6 = 1024,
            ROT_1_LEFT = 16,
            ROT_1_RIGHT = 8,
            ROT_2_LEFT = 4,
            ROT_2_RIGHT = 2,
        }

        // sim connect struct for main data
#pragma warning disable CS0649
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct mainDataStruct
        {
            /// <summary>
            /// Field order must match the MAIN_DATA definition order in initDataRequest: latitude,
            /// longitude, true heading, next waypoint id; Pack = 1 keeps the fields tightly packed,
            /// with no padding.
            /// </summary>
            public double latitude;
            public double longitude;
            public double heading;
            /// <summary>
            /// 32 characters to match the STRING32 type used for GPS WP NEXT ID.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            public string currWp;
        }
#pragma warning restore CS0649

        // sim connect struct for variables
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct SingleValVar
        {
            /// <summary>
            /// One tagged datum: the tag given in AddToDataDefinition followed by its FLOAT64
            /// value, 12 bytes with Pack = 1.
            /// </summary>
            public uint id;
            public double value;
        }

        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct varValDataStruct
        {
            /// <summary>
            /// Fixed capacity of 200 tag/value pairs for a VAL_DATA reply.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 200)]
            public SingleValVar[] vals;
        }

        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct SingleStrVar
        {
            /// <summary>
            /// Tag followed by a 64-character string, matching the STRING64 type used in
            /// AddStringVariable.
            /// </summary>
            public uint id;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
            public string str;
        }

        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct varStrDataStruct
        {
            /// <summary>
            /// Fixed capacity of 10 tagged strings for an STR_DATA reply.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
            public SingleStrVar[] strs;
        }

        // aircraft struct
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct acStruct
        {
            // this is how you declare a fixed size string
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            public string title;

            /// <summary>
            /// 256 characters each, matching the STRING256 type of TITLE and CATEGORY in AC_DATA.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            public string category;
        }
        /// <summary>
        /// In this code the three parts are filled field by field from separate replies; the struct
        /// is never registered as a whole.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct variableDataStruct
        {
            public mainDataStruct maSus;
            public varValDataStruct vals;
            public varStrDataStruct strs;
        }

        /// <summary>
        /// Builds both timers without starting them; offline mode starts them in Loaded, otherwise
        /// the first aircraft data reply does. The data interval is 1000 / SimConnectRefreshRateHz
        /// in whole milliseconds, e.g. 20 Hz gives 50 ms and 30 Hz gives 33 ms; a rate of 0 throws
        /// DivideByZeroException.
        /// </summary>
        public DesktopFIPHandler(bool offlineMode)
        {
            InitializeComponent();
            // Loading gauges and connecting happen in the Loaded handler, once the window has a
            // handle the hook can attach to.
            Loaded += DesktopFIPHandler_Loaded;
            Closing += DesktopFIPHandler_Closing;

            // Timer to update the gauge displays
            displayTimer = new DispatcherTimer
            {
                Interval = new TimeSpan(0, 0, 0, 0, 75)
            };
            displayTimer.Tick += DisplayTimer_Tick;

            // Timer for SimConnect data request
            dataTimer = new DispatcherTimer
            {
                Interval = new TimeSpan(0, 0, 0, 0, 1000 / profile.SimConnectRefreshRateHz)
            };
            dataTimer.Tick += DataTimer_Tick;

            this.offlineMode = offlineMode;
        }

        /// <summary>
        /// SimConnect message pump, near instant msg callbacks, better than DispatcherTimer
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        private nint HandleSimConnectEvents(nint hWnd, int message,
            nint wParam, nint lParam, ref bool isHandled)
        {
            // Checked before the message filter, so the first message of any kind after closing
            // disposes the connection; a failing Dispose still drops the reference, and the
            // message is left for WPF since isHandled is not touched on this path.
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
                catch { Sim = null; }
                return IntPtr.Zero;
            }

            // Left false for every other message so WPF processes it normally.
            isHandled = false;

            try {
                // ReceiveMessage dispatches queued SimConnect replies to the OnRecv handlers
                // synchronously on this UI thread, so handlers, timers and buttons share fields
                // without locking; any exception it throws is swallowed.
                if (message == WM_USER_SIMCONNECT && Sim != null)
                {
                    Sim.Connect.ReceiveMessage();
                    isHandled = true;
                }
            } catch {
            }

            return IntPtr.Zero;
        }

        /// <summary>
        /// Runs on the dispatcher thread each data interval: handles a stop request, sends one
        /// batch of one-shot data requests when no batch is outstanding, then applies at most one
        /// queued refresh-rate and one queued window-state request.
        /// </summary>
        private void DataTimer_Tick(object sender, EventArgs e)
        {
            try
            {
                // immediatly stop
                if (AppIsStopping || _stop.TryDequeue(out bool _))
                {
                    // Close raises the Closing handler, which disposes Sim and closes every FIP
                    // window.
                    AppIsStopping = true;
                    displayTimer.Stop();
                    dataTimer.Stop();
                    Close();
                    return;
                }

                // nothing to do in this cycle
                if (Sim == null)
                {
                    // While Sim is null, queued refresh-rate and window-state requests stay in
                    // their queues until a later tick.
                    return;
                }

                if (!simpaused)
                {
                    // request all sim data
                    if (!sclock)
                    {
                        // One batch is MAIN_DATA plus VAL_DATA and STR_DATA when variables exist;
                        // the reply handler clears sclock on the last reply it expects: STR if
                        // strings exist, else VAL if values exist, else MAIN.
                        Sim.RequestDataOnSimObject(
                            DATA_REQUESTS.USER_DATA_LOOP_MAIN,
                            DEFINITIONS.MAIN_DATA,
                            Microsoft.FlightSimulator.SimConnect.SimConnect.SIMCONNECT_OBJECT_ID_USER,
                            SIMCONNECT_PERIOD.ONCE);

                        if (varValTag > 0)
                        {
                            // The TAGGED flag makes the reply a list of tag/value pairs, matching
                            // SingleValVar.
                            Sim.RequestDataOnSimObject(
                                DATA_REQUESTS.USER_DATA_LOOP_VAL,
                                DEFINITIONS.VAL_DATA,
                                Microsoft.FlightSimulator.SimConnect.SimConnect.SIMCONNECT_OBJECT_ID_USER,
                                SIMCONNECT_PERIOD.ONCE,
                                SIMCONNECT_DATA_REQUEST_FLAG.TAGGED);
                        }
                        if (varStrTag > 0)
                        {
                            Sim.RequestDataOnSimObject(
                                DATA_REQUESTS.USER_DATA_LOOP_STR,
                                DEFINITIONS.STR_DATA,
                                Microsoft.FlightSimulator.SimConnect.SimConnect.SIMCONNECT_OBJECT_ID_USER,
                                SIMCONNECT_PERIOD.ONCE,
                                SIMCONNECT_DATA_REQUEST_FLAG.TAGGED);
                        }
                        // Blocks further requests until the batch's last reply arrives or the wait
                        // counter releases the lock.
                        sclock = true;
                    }
                    else
                    {
                        // Fallback if replies never clear sclock: scblock is reset only here, so
                        // waiting ticks add up across batches and the lock frees when they total
                        // 4.
                        scblock++;
                        if (scblock > 3)
                        {
                            scblock = 0;
                            sclock = false;
                        }
                    }
                }

                // check if a new refresh rate has been requested, then change
                if (_refreshRateRequest.TryDequeue(out int refreshRate))
                {
                    // Zero is ignored; any other value reloads the interval from
                    // profile.SimConnectRefreshRateHz, so the profile must already hold the new
                    // rate when the request is queued.
                    if (refreshRate != 0)
                    {
                        dataTimer.Stop();
                        dataTimer.Interval = new TimeSpan(0, 0, 0, 0, 1000 / profile.SimConnectRefreshRateHz);
                        dataTimer.Start();
                    }

                }
                if (_windowStateRequest.TryDequeue(out WINDOW_STATE_ACTION action))
                {
                    // Minimizes only this handler window and leaves lastAction and the FIP windows
                    // unchanged.
                    if (action == WINDOW_STATE_ACTION.MINIMIZE_HANDLER)
                    {
                        WindowState = WindowState.Minimized;
                    }
                    else
                    {
                        if (action == WINDOW_STATE_ACTION.TOGGLE_FIPS)
                        {
                            // TOGGLE_FIPS flips between the two FIP states; any other action is
                            // stored as given.
                            lastAction = lastAction == WINDOW_STATE_ACTION.MAXIMIZE_FIPS ? lastAction = WINDOW_STATE_ACTION.MINIMIZE_FIPS : WINDOW_STATE_ACTION.MAXIMIZE_FIPS;
                        }
                        else
                        {
                            lastAction = action;
                        }

                        // Only the two FIP states change windows; Normal restores each FIP to its
                        // previous size and position.
                        switch (lastAction)
                        {
                            case WINDOW_STATE_ACTION.MINIMIZE_FIPS:
                                foreach (DesktopFIP df in activeFips)
                                {
                                    df.WindowState = WindowState.Minimized;
                                }
                                break;

                            case WINDOW_STATE_ACTION.MAXIMIZE_FIPS:
                                foreach (DesktopFIP df in activeFips)
                                {
                                    df.WindowState = WindowState.Normal;
                                }
                                break;
                        }
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Opens or closes the FIP windows when MainWindow.ProcessingActive changes, then pushes
        /// the latest sus and variable tables to every open FIP and adjusts its own interval to the
        /// time that update took.
        /// </summary>
        private void DisplayTimer_Tick(object sender, EventArgs e)
        {
            try
            {
                // check if processing was activated / disabled and open / close the FIPs
                if (MainWindow.ProcessingActive != processingActive)
                {
                    // A switch off closes every FIP window; a switch on rebuilds them from
                    // profile.DesktopFips.FipsList.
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
                // While processing is off, nothing else runs on this tick, including the stop
                // check below, so stop requests then wait for the data timer.
                if (!processingActive) { return; }

                // Get current time in ticks
                long startTickTime = DateTime.Now.Ticks;

                // immediatly stop
                if (_stop.TryDequeue(out bool _))
                {
                    AppIsStopping = true;
                    displayTimer.Stop();
                    dataTimer.Stop();
                    Close();
                    return;
                }

                // Each FIP has its own try, so one FIP that throws does not stop the others from
                // updating.
                foreach (DesktopFIP df in activeFips)
                {
                    try
                    {
                        df.UpdateWPF(sus, variableList, stringList);
                        // The control in the handler panel refreshes its labels only when its FIP
                        // reports PositionChanged.
                        if (df.PositionChanged) df.myControl.UpdateLabels();
                    }
                    catch { }
                }

                // Calculate round trip time
                TimeSpan roundtrip = new TimeSpan(DateTime.Now.Ticks - startTickTime);
                // Keeps the interval at no less than 100 ms and near the update time. From the
                // initial 75 ms, a 20 ms update sets 100 ms; with 100 ms set, a 250 ms update
                // fails this test and the else branch sets 250 ms; a 95 ms update keeps 100 ms.
                if (roundtrip.TotalMilliseconds < 100 | (roundtrip.TotalMilliseconds < displayTimer.Interval.Milliseconds & Math.Abs(roundtrip.TotalMilliseconds - displayTimer.Interval.Milliseconds) > 10))
                {
                    int value = roundtrip.TotalMilliseconds < 100 ? 100 : Convert.ToInt32(roundtrip.TotalMilliseconds);
                    // Restarting the timer only when the value differs avoids resetting it on
                    // every tick.
                    if (value != displayTimer.Interval.Milliseconds) // only set if it changed
                    {
                        displayTimer.Stop();
                        displayTimer.Interval = new TimeSpan(0, 0, 0, 0, value);
                        displayTimer.Start();
                    }
                }
                else if (roundtrip.TotalMilliseconds > 100 & Math.Abs(roundtrip.TotalMilliseconds - displayTimer.Interval.Milliseconds) > 10)
                {
                    displayTimer.Stop();
                    displayTimer.Interval = new TimeSpan(0, 0, 0, 0, Convert.ToInt32(roundtrip.TotalMilliseconds));
                    displayTimer.Start();
                }
            }
            catch { }
        }

        /// <summary>
        /// Stops both timers first so no tick touches Sim or the FIPs during teardown, then saves
        /// the window position, disposes Sim, closes each FIP and releases the images Loaded
        /// registered.
        /// </summary>
        private void DesktopFIPHandler_Closing(object sender, CancelEventArgs e)
        {
            // immediatly stop the timer
            dataTimer.Stop();
            displayTimer.Stop();

            // store window position
            try
            {
                Properties.Settings.Default.DesktopFipWindowLocationLeft = Left;
                Properties.Settings.Default.DesktopFipWindowLocationTop = Top;
                Properties.Settings.Default.Save();
            }
            catch { }

            // Also covers a message reaching the hook after this point; the hook disposes Sim only
            // while it is still non-null.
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

            // close all fips
            foreach (DesktopFIP df in activeFips)
            {
                try
                {
                    // Each FIP is detached and closed in its own try, so one failure does not
                    // leave the remaining FIP windows open.
                    df.OnMouseAction -= DeskFip_OnMouseAction;
                    df.shutdown = true;
                    df.Close();
                }
                catch { }
            }
            // Releases every image registered under DESKTOP_FIP during Loaded.
            ImageManager.Instance.ClearImages(IMAGE_REQUESTER.DESKTOP_FIP);
        }


        /// <summary>
        /// Restores the window, loads the gauge definitions, then opens SimConnect (or the offline
        /// wrapper) and prepares the data definitions; any exception is logged and closes the
        /// window.
        /// </summary>
        private void DesktopFIPHandler_Loaded(object sender, RoutedEventArgs e)
        {
            sclock = false;
            processingActive = false;

            // Minimizing happens before the saved position is applied, so the restored window
            // opens at the saved place.
            if (profile.AutoMinimize)
            {
                WindowState = WindowState.Minimized;
            }

            // load default window position and size
            try
            {
                // Manual placement is required for Left and Top to take effect; if reading the
                // settings throws, the window is centered on its owner instead.
                WindowStartupLocation = WindowStartupLocation.Manual;
                Left = Properties.Settings.Default.DesktopFipWindowLocationLeft;
                Top = Properties.Settings.Default.DesktopFipWindowLocationTop;
            }
            catch
            {
                WindowStartupLocation = WindowStartupLocation.CenterOwner;
            }

            try
            {
                bool loaded = false;

                // Each gauge takes its collection's baseFolder, which later resolves its File when
                // RootFolder is "Relative".
                if (profile.melbetraGauges != null && profile.melbetraGauges != null && profile.melbetraGauges.config != null && profile.melbetraGauges.config.GaugeList != null)
                {
                    foreach (FlightSimGauge gauge in profile.melbetraGauges.config.GaugeList)
                    {
                        gauge.baseFolder = profile.melbetraGauges.baseFolder;
                        gaugeList.Add(gauge);
                    }
                }
                if (profile.userGauges != null && profile.userGauges != null && profile.userGauges.config != null && profile.userGauges.config.GaugeList != null)
                {
                    foreach (FlightSimGauge gauge in profile.userGauges.config.GaugeList)
                    {
                        gauge.baseFolder = profile.userGauges.baseFolder;
                        gaugeList.Add(gauge);
                    }
                }

                //read in gauge definitions
                foreach (FlightSimGauge gauge in gaugeList)
                {
                    // A relative File is combined with baseFolder, any other File is used as is; a
                    // missing file is skipped and leaves that gauge's gaugeDef null, which later
                    // lookups test for.
                    XmlSerializer serializer = new XmlSerializer(typeof(GaugeDefinition));
                    FileInfo fi = null;
                    if (gauge.RootFolder.Equals("Relative"))
                    {
                        fi = new FileInfo(Path.Combine(gauge.baseFolder, gauge.File));
                    }
                    else
                    {
                        fi = new FileInfo(gauge.File);
                    }
                    if (fi != null && fi.Exists)
                    {
                        using (StreamReader reader = new StreamReader(fi.FullName))
                        {
                            try
                            {
                                // Images are resolved as <gauge XML folder>\1024\<image name> and
                                // registered under DESKTOP_FIP, so Closing can release them all at
                                // once.
                                gauge.gaugeDef = (GaugeDefinition)serializer.Deserialize(reader);
                                if (gauge.gaugeDef.background != null)
                                {
                                    string imageSub1024 = Path.Combine(fi.Directory.FullName, "1024");
                                    imageSub1024 = Path.Combine(imageSub1024, gauge.gaugeDef.background.Name);

                                    ImageManager.Instance.RegisterImage(IMAGE_REQUESTER.DESKTOP_FIP, imageSub1024, gauge.gaugeDef.background);
                                }
                                foreach (Element element in gauge.gaugeDef.elements)
                                {
                                    if (element.Image != null)
                                    {
                                        string imageSub1024 = Path.Combine(fi.Directory.FullName, "1024");
                                        imageSub1024 = Path.Combine(imageSub1024, element.Image.Name);

                                        ImageManager.Instance.RegisterImage(IMAGE_REQUESTER.DESKTOP_FIP, imageSub1024, element);
                                    }
                                    if (element.MaskImage != null)
                                    {
                                        string imageSub1024 = Path.Combine(fi.Directory.FullName, "1024");
                                        imageSub1024 = Path.Combine(imageSub1024, element.MaskImage.Name);

                                        ImageManager.Instance.RegisterImage(IMAGE_REQUESTER.DESKTOP_FIP, imageSub1024, element.MaskImage);
                                    }
                                }
                                // Set once any single gauge deserializes and registers its images;
                                // a gauge that throws is skipped silently.
                                loaded = true;
                            }
                            catch { }
                        }
                    }
                }
                if (loaded)
                {
                    // FIP definitions that store a gauge's display name are rewritten to that
                    // gauge's File path, which CreateDesktopFip and ActivateFIPs match on.
                    foreach (DesktopFipDef fip in profile.DesktopFips.FipsList)
                    {
                        // update legacy fip definitions
                        foreach (FlightSimGauge gauge in gaugeList)
                        {
                            if (gauge.gaugeDef != null && fip.gaugeName.Equals(gauge.gaugeDef.Name))
                            {
                                fip.gaugeName = gauge.File;
                            }
                        }
                    }
                    simpaused = false;

                    // Offline mode needs no hook or connection events, so gauges are prepared and
                    // both timers start at once; online, the timers wait for the first aircraft
                    // data reply.
                    if (offlineMode)
                    {
                        Sim = new SimConnectWrapperOffline();
                        PrepareGauges();
                        dataTimer.Start();
                        displayTimer.Start();
                    }
                    else
                    {
                        // The hook is attached before the SimConnect object exists, so messages
                        // SimConnect posts to this handle reach HandleSimConnectEvents.
                        handle = new WindowInteropHelper(this).Handle;
                        handleSource = HwndSource.FromHwnd(handle);
                        handleSource.AddHook(HandleSimConnectEvents);

                        // The SimConnect constructor throws a COMException when it cannot connect;
                        // that lands in the catch below, which logs it and closes the window.
                        Microsoft.FlightSimulator.SimConnect.SimConnect simconnect = new Microsoft.FlightSimulator.SimConnect.SimConnect("DesktopFipHandler", handle, WM_USER_SIMCONNECT, null, 0);
                        Sim = new SimConnectWrapper(simconnect);

                        // initialize data requests
                        initDataRequest();
                    }
                }
                else
                {
                    profile.StartupLog("DesktopFipHander Gauges not OK");
                    // The list is emptied so the ActivateFIPs call below finds nothing to open.
                    profile.DesktopFips.FipsList = new List<DesktopFipDef>();
                    Close();
                }
            }
            catch (Exception ex)
            {
                profile.StartupLog("Error in DesktopFipHander Load: " + ex.Message);
                Close();
                return;
            }
            // Runs even when no gauge loaded and Close was requested.
            ActivateFIPs();
        }

        /// <summary>
        /// Clears the selection so BRemoveFip_Click does nothing until another control is selected.
        /// </summary>
        private void MyFipControl_OnDeSelect(DesktopFipDef _args)
        {
            selectedDef = null;
        }

        private void MyFipControl_OnSelect(DesktopFipDef _args)
        {
            // Stores the definition behind the selected control for BRemoveFip_Click.
            selectedDef = _args;
        }

        /// <summary>
        /// Depth-first copy that creates each subdirectory under target before copying into it;
        /// FileInfo.CopyTo does not overwrite, so an existing target file throws IOException.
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
            Close();
        }

        /// <summary>
        /// Opens a new 240 by 240 FIP at this window's position showing the first gauge; with an
        /// empty gaugeList the index throws, and if that gauge has no parsed definition no window
        /// or list entry is added.
        /// </summary>
        private void BAddFip_Click(object sender, RoutedEventArgs e)
        {
            DesktopFipDef desk = new DesktopFipDef();
            desk.gaugeName = gaugeList[0].File;
            desk.xPos = Left;
            desk.yPos = Top;
            desk.xSize = 240;
            desk.ySize = 240;
            CreateDesktopFip(desk);
            if (desk.myFip != null)
            {
                desk.myFip.myControl = new DesktopFIPControl(desk, gaugeList);
                desk.myFip.myControl.OnSelect += MyFipControl_OnSelect;
                desk.myFip.myControl.OnDeSelect += MyFipControl_OnDeSelect;
                desk.myFip.myControl.OnResetPosAndSize += MyControl_OnResetPosAndSize;
                fipsPanel.Children.Add(desk.myFip.myControl);
                activeFips.Add(desk.myFip);
                profile.DesktopFips.FipsList.Add(desk);
            }
        }
        /// <summary>
        /// Moves the FIP to this window's top-left corner and restores its refWidth and refHeight
        /// size.
        /// </summary>
        private void MyControl_OnResetPosAndSize(DesktopFipDef _args)
        {
            if (_args.myFip != null)
            { 
                _args.myFip.Top = Top;
                _args.myFip.Left = Left;
                _args.myFip.Width = _args.myFip.refWidth;
                _args.myFip.Height = _args.myFip.refHeight;
            }
        }
        /// <summary>
        /// Creates Desktop Fip Gauge
        /// </summary>
        private void CreateDesktopFip(DesktopFipDef def)
        {
            FlightSimGauge g = null;
            foreach (FlightSimGauge gauge in gaugeList)
            {
                // Takes the first gauge with a parsed definition whose File equals gaugeName; with
                // no match no window is created and def.myFip is not assigned.
                if (gauge.gaugeDef != null && gauge.File.Equals(def.gaugeName))
                {
                    g = gauge;
                    break;
                }
            }
            if (g != null)
            {
                DesktopFIP fip = new DesktopFIP(def, g);
                fip.Left = def.xPos;
                fip.Top = def.yPos;
                fip.Width = def.xSize;
                fip.Height = def.ySize;
                fip.OnMouseAction += DeskFip_OnMouseAction;
                fip.Show();
                def.myFip = fip;
            }
        }
        /// <summary>
        /// Tries three routes in order, each returning once taken: inline script code (the text
        /// contains "(&gt;"), then a named script, then a mapped SimConnect event; an unmatched
        /// event or a null argument does nothing.
        /// </summary>
        private void DeskFip_OnMouseAction(MouseEvent _args)
        {
            // direct script call
            if (_args != null && _args.SimulatorEvent.Contains("(>"))
            {
                ScriptHandler.Instance.ExecuteRemoteScriptCode(_args.SimulatorEvent);
                return;
            }
            // script call
            if (_args != null && profile.IsScript(_args.SimulatorEvent))
            {
                ScriptHandler.Instance.ExecuteRemoteScript(_args.SimulatorEvent, _args.ValueToSet);
                return;
            }
            // sim connect call
            if (_args != null && eventList.TryGetValue(_args.SimulatorEvent, out EVENTS e))
            {
                // The value goes through EncodeDouble with limit 0, so it is only rounded and, if
                // negative, wrapped, e.g. -5 becomes 0xFFFFFFFB.
                Sim.TransmitClientEvent(Microsoft.FlightSimulator.SimConnect.SimConnect.SIMCONNECT_OBJECT_ID_USER, e, EncodeDouble(_args.ValueToSet, 0), NOTIFICATION_GROUPS.EVENTS_GROUP, SIMCONNECT_EVENT_FLAG.DEFAULT);
                return;
            }
        }

        /// <summary>
        /// Rounds and clamps to ±limit when limit is nonzero, then maps negatives to their unsigned
        /// 32-bit two's complement form; e.g. -1 gives 0xFFFFFFFF.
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
                // Convert.ToUInt32 rounds to the nearest integer with ties to even, e.g. 2.5 gives
                // 2 and 3.5 gives 4; with no limit, values above uint.MaxValue throw
                // OverflowException.
                return Convert.ToUInt32(val);
            }
            else
            {
                // unchecked reinterprets the int's bits as a uint; Convert.ToInt32 throws for
                // values below int.MinValue.
                return unchecked((uint)Convert.ToInt32(val));
            }

        }
        /// <summary>
        /// Clamps to ±16384, then adds 0xFFFFFFFF to negatives; e.g. 20000 becomes 16384 and -20000
        /// becomes 0xFFFFFFFF - 16384.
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
            else
            {
                // 0xffffffff is a uint, so the sum is computed as long: -1 gives 0xFFFFFFFE and
                // -16384 gives 0xFFFFBFFF, one below the pattern EncodeDouble returns for the same
                // input.
                return Convert.ToUInt32(0xffffffff + Convert.ToInt32(val));
            }
        }

        /// <summary>
        /// Detaches the selected FIP's handlers, closes its window and removes its control and
        /// definition; selectedDef itself stays set afterwards.
        /// </summary>
        private void BRemoveFip_Click(object sender, RoutedEventArgs e)
        {
            if (selectedDef != null)
            {
                if (selectedDef.myFip != null)
                {
                    if (activeFips.Contains(selectedDef.myFip))
                    {
                        activeFips.Remove(selectedDef.myFip);
                    }
                    fipsPanel.Children.Remove(selectedDef.myFip.myControl);
                    selectedDef.myFip.OnMouseAction -= DeskFip_OnMouseAction;
                    selectedDef.myFip.myControl.OnSelect -= MyFipControl_OnSelect;
                    selectedDef.myFip.myControl.OnDeSelect -= MyFipControl_OnDeSelect;
                    selectedDef.myFip.myControl.OnResetPosAndSize -= MyControl_OnResetPosAndSize;
                    selectedDef.myFip.shutdown = true;
                    selectedDef.myFip.Close();
                    selectedDef.myFip = null;
                }
                // Removing the definition from the profile list keeps ActivateFIPs from reopening
                // this FIP.
                profile.DesktopFips.FipsList.Remove(selectedDef);
            }
        }
        /// <summary>
        /// set up all sim connects
        /// </summary>
        private void initDataRequest()
        {
            // Registers connection handlers, system event subscriptions and the AC_DATA and
            // MAIN_DATA definitions, then gauge definitions, before the first data tick can
            // request them. Only COMException is caught here; others reach the catch in Loaded and
            // close the window.
            try
            {
                // listen to connect and quit msgs
                Sim.Connect.OnRecvOpen +=
                    new Microsoft.FlightSimulator.SimConnect.SimConnect.RecvOpenEventHandler(
                    simconnect_OnRecvOpen);
                Sim.Connect.OnRecvQuit +=
                    new Microsoft.FlightSimulator.SimConnect.SimConnect.RecvQuitEventHandler(
                    simconnect_OnRecvQuit);
                Sim.Connect.OnRecvException +=
                    new Microsoft.FlightSimulator.SimConnect.SimConnect.RecvExceptionEventHandler(
                    simconnect_OnRecvException);

                // listen to events
                Sim.Connect.SubscribeToSystemEvent(EVENTS.PAUSE, "Pause");
                Sim.Connect.OnRecvSystemState +=
                    new Microsoft.FlightSimulator.SimConnect.SimConnect.RecvSystemStateEventHandler(
                    simconnect_OnRecvSystemState);


                // FlightLoaded and AircraftLoaded arrive as filename events and are handled in
                // simconnect_OnRecvEventFilename.
                Sim.Connect.OnRecvEventFilename +=
                    new Microsoft.FlightSimulator.SimConnect.SimConnect.RecvEventFilenameEventHandler(
                    simconnect_OnRecvEventFilename);

                Sim.Connect.SubscribeToSystemEvent(EVENTS.FLIGHTLOAD, "FlightLoaded");
                Sim.Connect.SubscribeToSystemEvent(EVENTS.AIRCRAFTLOAD, "AircraftLoaded");

                // define a data structure
                Sim.Connect.AddToDataDefinition(DEFINITIONS.AC_DATA, "TITLE", null, SIMCONNECT_DATATYPE.STRING256, 0.0f, Microsoft.FlightSimulator.SimConnect.SimConnect.SIMCONNECT_UNUSED);
                Sim.Connect.AddToDataDefinition(DEFINITIONS.AC_DATA, "CATEGORY", null, SIMCONNECT_DATATYPE.STRING256, 0.0f, Microsoft.FlightSimulator.SimConnect.SimConnect.SIMCONNECT_UNUSED);
                Sim.Connect.RegisterDataDefineStruct<acStruct>(DEFINITIONS.AC_DATA);

                // Added in the field order of mainDataStruct; a mismatch would shift every
                // marshalled field.
                Sim.Connect.AddToDataDefinition(DEFINITIONS.MAIN_DATA, "PLANE LATITUDE", "Degrees", SIMCONNECT_DATATYPE.FLOAT64, 0.0f, Microsoft.FlightSimulator.SimConnect.SimConnect.SIMCONNECT_UNUSED);
                Sim.Connect.AddToDataDefinition(DEFINITIONS.MAIN_DATA, "PLANE LONGITUDE", "Degrees", SIMCONNECT_DATATYPE.FLOAT64, 0.0f, Microsoft.FlightSimulator.SimConnect.SimConnect.SIMCONNECT_UNUSED);
                Sim.Connect.AddToDataDefinition(DEFINITIONS.MAIN_DATA, "PLANE HEADING DEGREES TRUE", "Degrees", SIMCONNECT_DATATYPE.FLOAT64, 0.0f, Microsoft.FlightSimulator.SimConnect.SimConnect.SIMCONNECT_UNUSED);
                Sim.Connect.AddToDataDefinition(DEFINITIONS.MAIN_DATA, "GPS WP NEXT ID", null, SIMCONNECT_DATATYPE.STRING32, 0.0f, Microsoft.FlightSimulator.SimConnect.SimConnect.SIMCONNECT_UNUSED);

                Sim.Connect.RegisterDataDefineStruct<mainDataStruct>(DEFINITIONS.MAIN_DATA);

                // The baseline runs first so sendIdCounter and the errloc offset both count from
                // the same point as the gauge registrations that follow.
                PrepareErrorBaseline();
                PrepareGauges();

                // Puts the group with every mapped client event at the highest priority.
                Sim.Connect.SetNotificationGroupPriority(NOTIFICATION_GROUPS.EVENTS_GROUP, Microsoft.FlightSimulator.SimConnect.SimConnect.SIMCONNECT_GROUP_PRIORITY_HIGHEST);
                Sim.Connect.OnRecvEvent += new Microsoft.FlightSimulator.SimConnect.SimConnect.RecvEventEventHandler(simconnect_OnRecvEvent);

                Sim.Connect.OnRecvSimobjectData += new Microsoft.FlightSimulator.SimConnect.SimConnect.RecvSimobjectDataEventHandler(simconnect_OnRecvSimobjectData);
            }
            catch (COMException ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Runs once after Sim exists. The first pass over all gauges maps button, click and wheel
        /// events to sequential ids from 100 and collects numeric variables into VAL_DATA; a second
        /// pass collects string variables from GaugeText values into STR_DATA. Each struct is
        /// registered after its definitions are complete.
        /// </summary>
        private void PrepareGauges()
        {
            varValTag = 0;
            EVENTS ev = EVENTS.FIP_BUTTON_EVENTS_BASE;
            foreach (FlightSimGauge gauge in gaugeList)
            {
                foreach (FlightSimGaugeButton button in gauge.buttons)
                {
                    try
                    {
                        // Blank names and names already in eventList are skipped, so ev advances
                        // only for new names.
                        if (button.Event != null && button.Event.Trim().Length > 0 && !eventList.ContainsKey(button.Event))
                        {
                            profile.StartupLog("SetEvt: " + button.Event + " - " + sendIdCounter++.ToString());
                            eventList.Add(button.Event, ev);
                            Sim.MapClientEventToSimEvent(ev, button.Event);
                            Sim.AddClientEventToNotificationGroup(NOTIFICATION_GROUPS.EVENTS_GROUP, ev, false);
                            ev++;
                        }
                    }
                    catch { }
                }

                if (gauge.gaugeDef != null)
                {
                    // Macros are expanded by serializing the definition to XML, replacing each
                    // "@Name" with the macro text, then deserializing a new definition. Macros run
                    // in list order, so if macro A's text contains "@B", a later macro B expands
                    // it too.
                    if (gauge.gaugeDef.macros != null && gauge.gaugeDef.macros.Count > 0)
                    {
                        string xmlStr = XmlTools.XmlSerialize(gauge.gaugeDef);
                        foreach (Macro m in gauge.gaugeDef.macros)
                        {
                            if (xmlStr.Contains("@" + m.Name))
                            {
                                xmlStr = xmlStr.Replace("@" + m.Name, m.Text);
                            }
                        }
                        gauge.gaugeDef = XmlTools.XmlDeserialize<GaugeDefinition>(xmlStr);
                    }

                    // Each update script is wrapped in a temporary Value only to register its
                    // variables; the Value is not kept.
                    if (gauge.gaugeDef.updates != null)
                    {
                        foreach (Update update in gauge.gaugeDef.updates)
                        {
                            Value val = new Value();
                            val.RPN = update.Script;
                            ParseNumVariables(val);
                        }
                    }

                    // Only areas nested inside each top-level area are scanned; clicks and wheels
                    // on top-level areas register nothing here.
                    foreach (Mouse mouse in gauge.gaugeDef.mouses)
                    {
                        if (mouse.areas != null)
                        {
                            foreach (Area area0 in mouse.areas)
                            {
                                if (area0.areas != null)
                                {
                                    foreach (Area area in area0.areas)
                                    {
                                        // Each area has its own try, so one bad area is skipped
                                        // and the rest are still registered.
                                        try
                                        {
                                            if (area.Click != null && area.Click.Event != null && area.Click.Event.Trim().Length > 0)
                                            {
                                                if (!eventList.ContainsKey(area.Click.Event))
                                                {
                                                    eventList.Add(area.Click.Event, ev);
                                                    Sim.MapClientEventToSimEvent(ev, area.Click.Event);
                                                    Sim.AddClientEventToNotificationGroup(NOTIFICATION_GROUPS.EVENTS_GROUP, ev, false);
                                                    ev++;
                                                }
                                                if (area.Click.Value != null)
                                                {
                                                    ParseNumVariables(area.Click.Value);
                                                }
                                            }
                                            if (area.Wheel != null && area.Wheel.UpEvent != null && area.Wheel.UpEvent.Trim().Length > 0)
                                            {
                                                if (!eventList.ContainsKey(area.Wheel.UpEvent))
                                                {
                                                    profile.StartupLog("SetEvt: " + area.Wheel.UpEvent + " - " + sendIdCounter++.ToString());
                                                    eventList.Add(area.Wheel.UpEvent, ev);
                                                    Sim.MapClientEventToSimEvent(ev, area.Wheel.UpEvent);
                                                    Sim.AddClientEventToNotificationGroup(NOTIFICATION_GROUPS.EVENTS_GROUP, ev, false);
                                                    ev++;

                                                }
                                                if (area.Wheel.ValueUp != null)
                                                {
                                                    ParseNumVariables(area.Wheel.ValueUp);
                                                }

                                            }
                                            if (area.Wheel != null && area.Wheel.DownEvent != null && area.Wheel.DownEvent.Trim().Length > 0)
                                            {
                                                if (!eventList.ContainsKey(area.Wheel.DownEvent))
                                                {
                                                    profile.StartupLog("SetEvt: " + area.Wheel.DownEvent + " - " + sendIdCounter++.ToString());
                                                    eventList.Add(area.Wheel.DownEvent, ev);
                                                    Sim.MapClientEventToSimEvent(ev, area.Wheel.DownEvent);
                                                    Sim.AddClientEventToNotificationGroup(NOTIFICATION_GROUPS.EVENTS_GROUP, ev, false);
                                                    ev++;

                                                }
                                                if (area.Wheel.ValueDown != null)
                                                {
                                                    ParseNumVariables(area.Wheel.ValueDown);
                                                }

                                            }
                                        }
                                        catch { }
                                    }
                                }
                            }
                        }
                    }

                    // Collects numeric variables from every animated value of each element; the
                    // string pass below repeats only GaugeText.
                    foreach (Element e in gauge.gaugeDef.elements)
                    {
                        if (e.Shift != null)
                        {
                            ParseNumVariables(e.Shift.Value);
                        }
                        if (e.ShiftB != null)
                        {
                            ParseNumVariables(e.ShiftB.Value);
                        }
                        if (e.Roll != null)
                        {
                            ParseNumVariables(e.Roll.Value);
                        }
                        if (e.Rotate != null)
                        {
                            ParseNumVariables(e.Rotate.Value);
                        }
                        if (e.GaugeText != null)
                        {
                            ParseNumVariables(e.GaugeText.Value);
                        }
                        if (e.Visible != null)
                        {
                            // Visible stores its expression as RPN directly, so a new Value is
                            // built around it each run to hold variablesInRPN.
                            e.Visible.Value = new Value();
                            e.Visible.Value.RPN = e.Visible.RPN;
                            ParseNumVariables(e.Visible.Value);
                        }
                    }
                }
            }
            // Registered after every numeric AddToDataDefinition, with the fixed 200-entry layout.
            Sim.RegisterDataDefineStruct<varValDataStruct>(DEFINITIONS.VAL_DATA);

            varStrTag = 0;
            foreach (FlightSimGauge gauge in gaugeList)
            {
                if (gauge.gaugeDef == null) { continue; }
                foreach (Element e in gauge.gaugeDef.elements)
                {
                    if (e.GaugeText != null)
                    {
                        ParseStringVariables(e.GaugeText.Value);
                    }
                }
            }
            // Registered after every string definition, with the fixed 10-entry layout.
            Sim.RegisterDataDefineStruct<varStrDataStruct>(DEFINITIONS.STR_DATA);
        }

        private void ParseNumVariables(Value val)
        {
            if (val != null)
            {
                // Scans the RPN once for each header in Definitions.varGetHeaders.
                foreach (string varHeader in Definitions.varGetHeaders)
                {
                    AddNumVariable(val, varHeader);
                }
            }
        }

        /// <summary>
        /// Registers every token starting with varHeader in val.RPN and records it in
        /// val.variablesInRPN. For "(A:AIRSPEED INDICATED, knots) 10 /" the token is "(A:AIRSPEED
        /// INDICATED, knots)", the name "AIRSPEED INDICATED", the type "knots", and the next
        /// varValTag becomes its FLOAT64 tag.
        /// </summary>
        private void AddNumVariable(Value val, string varHeader)
        {
            if (val != null)
            {
                if (val.variablesInRPN == null) { val.variablesInRPN = new List<string>(); }
                // parse header
                int index1 = val.RPN.IndexOf(varHeader);

                while (index1 >= 0)
                {
                    // A token without a closing parenthesis gives IndexOf -1 and a negative
                    // length, so Substring throws ArgumentOutOfRangeException out of this method.
                    int index2 = val.RPN.IndexOf(")", index1);
                    string subString = val.RPN.Substring(index1, index2 - index1 + 1);
                    if (varHeader.Equals("(A:") || varHeader.Equals("(P:") || varHeader.Equals("(E:"))
                    {
                        string[] varStr = subString.Split(',');
                        // A/P/E tokens with no comma or with more than one comma are skipped
                        // entirely, not even recorded in variablesInRPN.
                        if (varStr.Length == 2)
                        {
                            // do we already know this variable?
                            if (!variableList.ContainsKey(subString))
                            {
                                // split name and type
                                string varName = varStr[0].Substring(3).Trim();
                                string varType = varStr[1].Substring(0, varStr[1].Length - 1).Trim();

                                // String-typed tokens skip VAL_DATA here but are still recorded in
                                // variablesInRPN; AddStringVariable registers them.
                                if (!varType.ToLower().Contains("string"))
                                {
                                    profile.StartupLog("GetVar: " + varName + ", " + varType + " - " + sendIdCounter++.ToString());

                                    Sim.AddToDataDefinition(DEFINITIONS.VAL_DATA, varName, varType, SIMCONNECT_DATATYPE.FLOAT64, 0.0f, varValTag);
                                    variableList.Add(subString, varValTag);
                                    varValTag++;

                                }
                            }
                            if (!val.variablesInRPN.Contains(subString))
                            {
                                val.variablesInRPN.Add(subString);
                            }
                        }
                    }
                    else
                    {
                        if (!variableList.ContainsKey(subString))
                        {
                            // Other headers run the token once as script code and map it to the
                            // current varValTag without advancing it.
                            ScriptHandler.Instance.ExecuteRemoteScriptCode(subString);
                            variableList.Add(subString, varValTag);
                        }
                        if (!val.variablesInRPN.Contains(subString))
                        {
                            val.variablesInRPN.Add(subString);
                        }
                    }

                    // Searching on from the closing parenthesis visits each occurrence once and
                    // ends when no header follows.
                    index1 = val.RPN.IndexOf(varHeader, index2);
                }
            }
        }


        private void ParseStringVariables(Value val)
        {
            if (val != null)
            {
                // Runs AddStringVariable once for each header in Definitions.varGetHeaders.
                foreach (string varHeader in Definitions.varGetHeaders)
                {
                    AddStringVariable(val, varHeader);
                }
            }
        }

        /// <summary>
        /// A/P/E tokens whose type contains "string" are added to STR_DATA as STRING64 with the
        /// next varStrTag; L: tokens containing ", String" are seeded into
        /// MainWindow.LocalVariables; tokens with any other header are not recorded here.
        /// </summary>
        private void AddStringVariable(Value val, string varHeader)
        {
            if (val != null)
            {
                if (val.variablesInRPN == null) { val.variablesInRPN = new List<string>(); }
                // parse header
                int index1 = val.RPN.IndexOf(varHeader);

                while (index1 >= 0)
                {
                    int index2 = val.RPN.IndexOf(")", index1);
                    string subString = val.RPN.Substring(index1, index2 - index1 + 1);
                    if (varHeader.Equals("(A:") || varHeader.Equals("(P:") || varHeader.Equals("(E:"))
                    {
                        string[] varStr = subString.Split(',');
                        if (varStr.Length == 2)
                        {
                            // do we already know this variable?
                            if (!variableList.ContainsKey(subString))
                            {
                                // split name and type
                                string varName = varStr[0].Substring(3).Trim();
                                string varType = varStr[1].Substring(0, varStr[1].Length - 1).Trim();

                                // String tokens never enter variableList, so the stringList check
                                // is the one that prevents a duplicate registration.
                                if (varType.ToLower().Contains("string") && !stringList.ContainsKey(subString))
                                {
                                    profile.StartupLog("GetVar: " + varName + ", " + varType + " - " + sendIdCounter++.ToString());

                                    Sim.AddToDataDefinition(DEFINITIONS.STR_DATA, varName, null, SIMCONNECT_DATATYPE.STRING64, 0.0f, varStrTag);
                                    stringList.Add(subString, varStrTag);
                                    varStrTag++;
                                }
                            }
                            if (!val.variablesInRPN.Contains(subString))
                            {
                                val.variablesInRPN.Add(subString);
                            }
                        }
                    }
                    else if (varHeader.Equals("(L:") && subString.Contains(", String"))
                    {

                        if (!MainWindow.LocalVariables.ContainsKey(subString))
                        {
                            // Seeded with an empty string value the first time the token is seen.
                            MainWindow.LocalVariables.Add(subString, new LVarValue(""));
                        }

                        if (!val.variablesInRPN.Contains(subString))
                        {
                            val.variablesInRPN.Add(subString);
                        }
                    }
                    index1 = val.RPN.IndexOf(varHeader, index2);
                }
            }
        }

        private void simconnect_OnRecvEvent(Microsoft.FlightSimulator.SimConnect.SimConnect sender, Microsoft.FlightSimulator.SimConnect.SIMCONNECT_RECV_EVENT recEvent)
        {
            // Only PAUSE changes state; mapped client events also arrive here and fall through to
            // default.
            switch ((EVENTS)recEvent.uEventID)
            {
                case EVENTS.PAUSE:
                    // dwData 1 means paused; any other value resumes the data requests.
                    if (recEvent.dwData == 1) { simpaused = true; } else { simpaused = false; }
                    break;

                default:
                    break;
            }
        }

        // received system state
        private void simconnect_OnRecvSystemState(Microsoft.FlightSimulator.SimConnect.SimConnect sender, Microsoft.FlightSimulator.SimConnect.SIMCONNECT_RECV_SYSTEM_STATE recEvent)
        {
            // Reply to the AircraftLoaded state request sent in simconnect_OnRecvOpen; it asks for
            // the aircraft title and category.
            Sim.RequestDataOnSimObject(DATA_REQUESTS.REQUEST_AC_DATA,
            DEFINITIONS.AC_DATA,
            Microsoft.FlightSimulator.SimConnect.SimConnect.SIMCONNECT_OBJECT_ID_USER,
            SIMCONNECT_PERIOD.ONCE);
        }

        private void simconnect_OnRecvEventFilename(Microsoft.FlightSimulator.SimConnect.SimConnect sender, Microsoft.FlightSimulator.SimConnect.SIMCONNECT_RECV_EVENT_FILENAME recEvent)
        {
            // The cast to the base event type exposes uEventID; both load events lead to the same
            // aircraft data request.
            switch ((EVENTS)((Microsoft.FlightSimulator.SimConnect.SIMCONNECT_RECV_EVENT)recEvent).uEventID)
            {
                // change of aircraft
                case EVENTS.FLIGHTLOAD:
                case EVENTS.AIRCRAFTLOAD:
                    Sim.RequestDataOnSimObject(DATA_REQUESTS.REQUEST_AC_DATA,
                    DEFINITIONS.AC_DATA,
                    Microsoft.FlightSimulator.SimConnect.SimConnect.SIMCONNECT_OBJECT_ID_USER,
                    SIMCONNECT_PERIOD.ONCE);
                    break;
            }
        }

        private void simconnect_OnRecvException(Microsoft.FlightSimulator.SimConnect.SimConnect sender, Microsoft.FlightSimulator.SimConnect.SIMCONNECT_RECV_EXCEPTION data)
        {
            // The first exception after PrepareErrorBaseline is stored as the baseline; later ones
            // are logged with their send id offset from it.
            if (forceError)
            {
                forceError = false;
                forceErrorSendId = data.dwSendID;
            }
            else
            {
                profile.logIt("Exception received: " + data.dwException.ToString() +
                    " from send id " + data.dwSendID.ToString() + " errloc " + (data.dwSendID - forceErrorSendId).ToString());
            }
        }

        // received sim object data
        private void simconnect_OnRecvSimobjectData(Microsoft.FlightSimulator.SimConnect.SimConnect sender, Microsoft.FlightSimulator.SimConnect.SIMCONNECT_RECV_SIMOBJECT_DATA data)
        {
            // Once stopping, replies are dropped so they cannot overwrite sus or reapply a
            // template during teardown.
            if (AppIsStopping) { return; }
            try
            {
                switch ((DATA_REQUESTS)data.dwRequestID)
                {
                    case DATA_REQUESTS.USER_DATA_LOOP_MAIN:
                        // dwData[0] holds the struct registered for that definition, so each cast
                        // must match the request id's definition.
                        sus.maSus = (mainDataStruct)data.dwData[0];
                        // account for the possibillity to receive no new data
                        if (varValTag == 0 && varStrTag == 0)
                        {
                            sclock = false;
                        }
                        break;
                    case DATA_REQUESTS.USER_DATA_LOOP_VAL:
                        sus.vals = (varValDataStruct)data.dwData[0];
                        // account for the possibillity to receive no new data
                        if (varStrTag == 0)
                        {
                            sclock = false;
                        }
                        break;
                    case DATA_REQUESTS.USER_DATA_LOOP_STR:
                        sus.strs = (varStrDataStruct)data.dwData[0];
                        sclock = false;
                        break;
                    case DATA_REQUESTS.REQUEST_AC_DATA:
                        currentAircraftTitle = (acStruct)data.dwData[0];
                        // A template is applied when the aircraft's configuration names one that
                        // differs from currentTemplate, so repeated aircraft replies do not
                        // rebuild the FIPs each time.
                        currentConfig = profile.GetConfig(currentAircraftTitle.title);
                        if (currentConfig != null)
                        {
                            if (currentConfig.desktopGaugesTemplateGuid != Guid.Empty)
                            {
                                if (currentTemplate == Guid.Empty || !currentTemplate.Equals(currentConfig.desktopGaugesTemplateGuid))
                                {
                                    foreach (DesktopFipTemplate template in profile.DesktopFipTemplates)
                                    {
                                        if (template.guid.Equals(currentConfig.desktopGaugesTemplateGuid))
                                        {
                                            Cw_OnApplyLayout(template);
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                        // The first aircraft data reply after connecting starts both timers; later
                        // replies find them running.
                        if (!dataTimer.IsEnabled)
                        {
                            dataTimer.Start();
                        }
                        if (!displayTimer.IsEnabled)
                        {
                            displayTimer.Start();
                        }
                        break;
                    default: break;
                }

            }
            catch (System.Exception ex)
            {
                // Only failures whose stack trace mentions Marshal queue a stop; every other
                // exception is ignored.
                if (ex.StackTrace.Contains("InteropServices.Marshal"))
                {
                    _stop.Enqueue(true);
                }
            }
        }

        // successfully Connected to Sim
        private void simconnect_OnRecvOpen(Microsoft.FlightSimulator.SimConnect.SimConnect sender, Microsoft.FlightSimulator.SimConnect.SIMCONNECT_RECV_OPEN data)
        {
            // Starts the chain: system state reply, then aircraft data request, then the reply
            // that starts the timers.
            Sim.RequestSystemState(DATA_REQUESTS.SYSTEM_STATE, "AircraftLoaded");
        }

        private void simconnect_OnRecvQuit(Microsoft.FlightSimulator.SimConnect.SimConnect sender, Microsoft.FlightSimulator.SimConnect.SIMCONNECT_RECV data)
        {
            // Sim is dropped before the stop is processed, so the Closing handler finds nothing to
            // dispose.
            Sim = null;
            _stop.Enqueue(true);
        }

        private void BSaveTempl_Click(object sender, RoutedEventArgs e)
        {
            // The manager is modal and gets the open FIPs; a layout it applies comes back through
            // Cw_OnApplyLayout.
            DesktopFIPTemplateManager win = new DesktopFIPTemplateManager(activeFips);
            win.OnApplyLayout += Cw_OnApplyLayout;
            win.Owner = this;
            win.ShowDialog();
        }

        private void Cw_OnApplyLayout(DesktopFipTemplate template)
        {
            // Replaces the profile's FIP list with the template's definitions, reopens every
            // window and stores the template's guid on the current aircraft configuration,
            // flagging the configuration as changed.
            if (template != null && template.FipsList != null)
            {
                currentTemplate = template.guid;
                profile.DesktopFips.FipsList.Clear();
                profile.DesktopFips.FipsList.AddRange(template.FipsList);
                ActivateFIPs();

                // also change the aircraft configuration
                if (currentConfig != null)
                {
                    currentConfig.desktopGaugesTemplateGuid = template.guid;
                    profile.configChanged = true;
                }
            }
        }

        /// <summary>
        /// Closes all open FIP windows, then opens one per profile definition whose gauge is found;
        /// definitions without a matching gauge stay in the list but get no window.
        /// </summary>
        private void ActivateFIPs()
        {
            CloseFIPs();
            foreach (DesktopFipDef desk in profile.DesktopFips.FipsList)
            {
                foreach (FlightSimGauge gauge in gaugeList)
                {
                    if (gauge.gaugeDef != null && gauge.File.Equals(desk.gaugeName))
                    {
                        break;
                    }
                }
                CreateDesktopFip(desk);
                if (desk.myFip != null)
                {
                    desk.myFip.myControl = new DesktopFIPControl(desk, gaugeList);
                    desk.myFip.myControl.OnSelect += MyFipControl_OnSelect;
                    desk.myFip.myControl.OnDeSelect += MyFipControl_OnDeSelect;
                    desk.myFip.myControl.OnResetPosAndSize += MyControl_OnResetPosAndSize;
                    fipsPanel.Children.Add(desk.myFip.myControl);
                    activeFips.Add(desk.myFip);
                }
            }

        }

        private void PrepareErrorBaseline()
        {
            // Set before adding the definition; SimConnect reports the resulting exception
            // asynchronously through simconnect_OnRecvException, which stores it as the baseline.
            forceError = true;
            Sim.AddToDataDefinition(DEFINITIONS.CAUSE_ERROR, "Blurb", "Blurb", SIMCONNECT_DATATYPE.FLOAT64, 0.0f, Microsoft.FlightSimulator.SimConnect.SimConnect.SIMCONNECT_UNUSED);
            sendIdCounter = 0;
        }

        private void CloseFIPs()
        {
            // Each FIP is detached through its definition's current window and closed in its own
            // try; the list is cleared even if some closes fail.
            foreach (DesktopFIP fip in activeFips)
            {
                if (fip != null && fip.myDefinition != null && fip.myDefinition.myFip != null)
                {
                    try
                    {
                        fip.myDefinition.myFip.OnMouseAction -= DeskFip_OnMouseAction;
                        if (fip.myDefinition.myFip.myControl != null)
                        {
                            fip.myDefinition.myFip.myControl.OnSelect -= MyFipControl_OnSelect;
                            fip.myDefinition.myFip.myControl.OnDeSelect -= MyFipControl_OnDeSelect;
                            fip.myDefinition.myFip.myControl.OnResetPosAndSize -= MyControl_OnResetPosAndSize;
                            fipsPanel.Children.Remove(fip.myDefinition.myFip.myControl);
                        }
                        fip.myDefinition.myFip.shutdown = true;
                        fip.myDefinition.myFip.Close();
                    }
                    catch { }
                }
            }
            activeFips.Clear();

        }
    }
}
