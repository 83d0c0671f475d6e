using Imp.PortMidiDotNet;
using TormeLia.MidiToSim;
using TormeLia.SaitekPanels;
using TormeLia.Scripting;
using TormeLia.SimConnectDefinitions;
using TormeLia.VirtualGauges;
using TormeLia.VoiceControl;
using TormeLia.WebAPI;
using Microsoft.FlightSimulator.SimConnect;
using Newtonsoft.Json;
using SharpDX.DirectInput;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media.Imaging;
using System.Windows.Threading;

namespace TormeLia
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        #region members
        public static MainWindow Instance;
        public static bool ProcessingActive = false;

        /// <summary>
        /// WM_USER (0x0400) + 2. The same id is given to SimConnect and checked in
        /// HandleSimConnectEvents, so both must change together.
        /// </summary>
        const int WM_USER_SIMCONNECT = 0x0402;
        /// <summary>
        /// The client data area and its single definition both use this size, so a JSON answer is
        /// read as one block.
        /// </summary>
        const int CLIENT_AREA_SIZE = 7504;

        private IntPtr handle = new IntPtr();
        private HwndSource handleSource = null;

        private Definitions profile;
        public SimConnectWrapper Sim = null;
        private Simulator mySim;
        private Process SimProc;
        private IntPtr simulatorhWnd;

        public AircraftConfiguration currentConfig = null;
        public FlightPlan currentPlan = null;
        private string airFile;
        private acStruct currentAircraftTitle;
        private userDataStruct currentAircraftData;
        private axisValueStruct axval;
        private DEFINITIONS currentDef = DEFINITIONS.ASSIGNED_VARIABLE_BASE;
        private EVENTS currentEvent = EVENTS.ASSIGNED_EVENT_BASE;
        public INPUT_EVENTS currentHotKeyEvent = INPUT_EVENTS.HOTKEY_EVENT_BASE;
        private int controlsHashCode;

        private bool forceError = false;
        private uint forceErrorSendId;
        private bool simpaused = false;
        private bool ViewReady = false;
        private bool SimulationRunning = false;
        private bool SimSystemState = false;
        private bool reloadPlan = false;
        private int reloadCount;

        // devices
        private DirectInput directInput;
        private List<ActiveJoystick> allJoysticks = new List<ActiveJoystick>();
        private List<ActiveJoystick> activeJoysticks = new List<ActiveJoystick>();
        private List<MidiDeviceInfo> midiInputDevices = new List<MidiDeviceInfo>();
        private List<MidiDeviceInfo> midiOutputDevices = new List<MidiDeviceInfo>();
        private Dictionary<int, MidiInput> activeMidiInputs = new Dictionary<int, MidiInput>();
        public Dictionary<int, MidiOutput> activeMidiOutputs = new Dictionary<int, MidiOutput>();
        private Dictionary<string, string> vidpid = new Dictionary<string, string>();
        public List<SaitekPanel> activeSaitekPanels = new List<SaitekPanel>();
        public List<BacklitPanel> biplist = new List<BacklitPanel>();
        private bool panelsPresent = false;
        private bool fipsPresent = false;

        // assignments of the loaded profile
        private List<GlobalHotkey> activeButtonCfgs = new List<GlobalHotkey>();
        private List<GlobalHotkey> keyboardAssignments = new List<GlobalHotkey>();
        private List<GlobalHotkey> comboButtonCfgs = new List<GlobalHotkey>();
        private List<GlobalHotkey> slowTurns = new List<GlobalHotkey>();
        private Dictionary<string, GlobalHotkey> fastTurns = new Dictionary<string, GlobalHotkey>();
        private List<GlobalHotkey> voiceControls = new List<GlobalHotkey>();
        private List<GlobalHotkey> selectedButtons = new List<GlobalHotkey>();
        private List<GlobalAxis> selectedAxis = new List<GlobalAxis>();
        private List<GlobalAxis> midiAxisCfgs = new List<GlobalAxis>();
        private List<string> pressedComboHotkeys = new List<string>();
        private List<uint> activeKeys = new List<uint>();
        private List<uint> activeDownEvents = new List<uint>();
        private List<uint> pendingUpEvents = new List<uint>();
        private GlobalHotkey changingButton;
        private GlobalAxis changingAxis;
        private bool chbcancelled;
        private bool chacancelled;

        // mouse yoke
        private MOUSE_ACTION mouseYokeActive = MOUSE_ACTION.NONE;
        private MouseAxis currentMouseAxis;
        private bool disableMouseYoke = false;
        private bool tillerActive = false;
        private double lastMouseX;
        private double lastMouseY;

        // timers, worker threads and their windows
        private DispatcherTimer joystickTimer;
        private DispatcherTimer processingTimer;
        private DispatcherTimer connectionTimer;
        private DispatcherTimer moduleWDTimer;
        private DispatcherTimer disconnectTimer;
        private AutoResetEvent _signal = new AutoResetEvent(false);
        /// <summary>
        /// Drained by moduleWDTimer_Tick, which shows the last state it takes out; states queued
        /// between ticks are only logged.
        /// </summary>
        public readonly ConcurrentQueue<ModuleState> _ModuleAlive = new ConcurrentQueue<ModuleState>();
        private Thread scriptHandlerThread;
        private Thread panelHandlerThread;
        private Thread fipHandlerThread;
        private Thread desktopFipHandlerThread;
        private Thread webFipHandlerThread;
        private Thread webApiHandlerThread;
        private Thread voiceRecognizerThread;
        private PanelHandler panelHandler;
        private FIPHandler fipHandler;
        private DesktopFIPHandler desktopFipHandler;
        private WebFIPHandler webFipHandler;
        public WebAPIAjaxServer webApiHandler;
        private VoiceRecognizer voiceRecog;
        private bool voiceRecognitionOn;

        // dialogs
        private EditScripts editDialog;
        private MIDIDevices midiDlg;
        private EventObserver eventObserver;
        public VariableObserver variableObserver;

        // LVar names and events read from the WASM module
        private TimedMessageBox lvarDefMsg;
        private int lvarDefCounter;
        private WebAPI.JSON.LvarDefCommObj lVarDefComm = new WebAPI.JSON.LvarDefCommObj();
        private caJsonStruct lvarDefJson;

        [DllImport("user32.dll")]
        static extern bool SetCursorPos(int X, int Y);

        [DllImport("user32.dll")]
        static extern bool GetCursorPos(ref Win32Point pt);

        [DllImport("user32.dll")]
        static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

        [DllImport("user32.dll")]
        static extern bool GetWindowRect(IntPtr hWnd, out System.Drawing.Rectangle lpRect);

        /// <summary>
        /// Subscribed system events and the sim events this window answers itself. Each takes the
        /// id of its EVENTS counterpart, so none collides with the file name events.
        /// </summary>
        public enum eEvents
        {
            SIMCONNECT_STARTUPEVENT_PAUSE = (int)EVENTS.PAUSE,
            SIMCONNECT_STARTUPEVENT_SIMSTART = (int)EVENTS.SIMSTART,
            SIMCONNECT_STARTUPEVENT_SIMSTOP = (int)EVENTS.SIMSTOP,
            SIMCONNECT_STARTUPEVENT_SIM = (int)EVENTS.SIM,
            SIMCONNECT_STARTUPEVENT_VIEW = (int)EVENTS.VIEW,
            SIMCONNECT_ZOOMOUT_PLAN = (int)EVENTS.MFD_ZOOM_OUT,
            SIMCONNECT_ZOOMIN_PLAN = (int)EVENTS.MFD_ZOOM_IN,
            SIMCONNECT_MFDPAGE_UP = (int)EVENTS.MFD_PAGE_UP,
            SIMCONNECT_MFDPAGE_DOWN = (int)EVENTS.MFD_PAGE_DOWN,
            SIMCONNECT_RELOAD = (int)EVENTS.GPS_FLIGHTPLAN_BUTTON,
            SIMCONNECT_SCREENSHOT = (int)EVENTS.SCREENSHOT,
            SIMCONNECT_SHOWPLAN = (int)EVENTS.DISPLAY_FLIGHTPLAN
        }
        #endregion

        #region init and exit
        public MainWindow()
        {
            Instance = this;
            profile = Definitions.Instance;
            // Settings, scripts and custom events first, then the aircraft database.
            profile.ReadConfigXML();
            profile.ReadDatabaseXML();
            InitializeComponent();
            Loaded += MainWindow_Loaded;
            Closing += MainWindow_Closing;

            // The exe.xml entry is what counts for autostart, not the stored flag.
            profile.AutoStart = profile.IsAutostartEnabled();
            ButtonAutoStart.IsChecked = profile.AutoStart;
            ButtonAutoConnect.IsChecked = profile.AutoConnect;
            ButtonAutoMinimize.IsChecked = profile.AutoMinimize;
            ButtonForceConnect.IsChecked = profile.ForceConnect;
            bDesktopFips.IsChecked = profile.EnableDektopFIPs;
            bWebFips.IsChecked = profile.EnableWebFIPs;
            bLockChangeDlgs.IsChecked = profile.ProtectChangeDlgs;
            bEnableSaitek.IsChecked = profile.EnableSaitekPanels;
            bElectricalSaitek.IsChecked = profile.SaitekIgnorePower;
            bEnableSaitekFips.IsChecked = profile.EnableSaitekFips;
            bEnableMidi.IsChecked = profile.EnableMidi;
            bMidiChannelPriority.IsChecked = profile.MidiChannelPriority;
            bWebAPI.IsChecked = profile.EnableWebAPI;
            bWebAPI.Header = "Enable Web API on port " + profile.WebAPIPort.ToString();
            cbFindButton.IsChecked = profile.FindButton;
            cbCaptureDesktop.IsChecked = profile.DesktopCapture;
            topLabel.Content = "Connect to simulator";
            HandleLed(iConnect, false);
            HandleRedLed(iOfflineMode, false);

            ActivateSim(SIMULATOR.FSX);

            // ScanSaitek may switch web gauges off again, so it runs after the menu is set.
            directInput = new DirectInput();
            ScanJoysticks();
            if (profile.EnableMidi)
            {
                StartMidi();
            }
            ScanSaitek();

            // Devices are polled and queued input handled at the SimConnect refresh rate.
            joystickTimer = new DispatcherTimer();
            // Integer division, so 30 Hz gives 33 ms. A rate of 0 throws DivideByZeroException,
            // and a rate above 1000 gives a zero interval.
            joystickTimer.Interval = new TimeSpan(0, 0, 0, 0, 1000 / profile.SimConnectRefreshRateHz);
            joystickTimer.Tick += new EventHandler(JoystickTimer_Tick);

            processingTimer = new DispatcherTimer();
            processingTimer.Interval = new TimeSpan(0, 0, 0, 0, 1000 / profile.SimConnectRefreshRateHz);
            processingTimer.Tick += new EventHandler(ProcessingTimer_Tick);

            connectionTimer = new DispatcherTimer();
            // While not connected, a connection is tried once a second.
            connectionTimer.Interval = new TimeSpan(0, 0, 0, 1, 0);
            connectionTimer.Tick += new EventHandler(connectionTimer_Tick);

            moduleWDTimer = new DispatcherTimer();
            moduleWDTimer.Interval = new TimeSpan(0, 0, 0, 1, 0);
            moduleWDTimer.Tick += new EventHandler(moduleWDTimer_Tick);

            disconnectTimer = new DispatcherTimer();
            // One second lets the quit handler return before the connection is closed.
            disconnectTimer.Interval = new TimeSpan(0, 0, 0, 1, 0);
            disconnectTimer.Tick += new EventHandler(disconnectTimer_Tick);
        }

        /// <summary>
        /// SimConnect posts its messages to this window, so connecting waits for its handle.
        /// </summary>
        private void MainWindow_Loaded(object sender, RoutedEventArgs e)
        {
            handle = new WindowInteropHelper(this).Handle;
            handleSource = HwndSource.FromHwnd(handle);
            // Routes WM_USER_SIMCONNECT to ReceiveMessage; no message can reach the hook before
            // this point.
            handleSource.AddHook(HandleSimConnectEvents);

            if (profile.AutoMinimize)
            {
                WindowState = WindowState.Minimized;
            }
            if (profile.AutoConnect || profile.ForceConnect)
            {
                // Connects through the same path as the button, with no sender.
                ButtonConnect_Click(null, null);
            }
        }

        /// <summary>
        /// Disconnects as Exit does and saves as Save does, except that the aircraft database is
        /// only written when it changed. The web API and MIDI are closed too, so no thread or
        /// device outlives the window.
        /// </summary>
        private void MainWindow_Closing(object sender, CancelEventArgs e)
        {
            ButtonClose_Click(null, null);
            // Gauges switched on while not connected are not stopped by a disconnect.
            StopSaitekFips();
            if (webApiHandler != null)
            {
                // Only the flag is set; the window does not wait for the web API thread to end.
                webApiHandler._stop = true;
            }
            StopVoiceRecognition();
            StopMidi();
            // Written last, so the settings changed during shutdown are included.
            profile.WriteXML();
        }
        #endregion

        #region connection
        /// <summary>
        /// Unless connecting is forced, a connection is only tried while the simulator process
        /// runs. A failed try is repeated on the next tick.
        /// </summary>
        private void connectionTimer_Tick(object sender, EventArgs e)
        {
            // Already connected; the tick has nothing to do.
            if (Sim != null)
            {
                return;
            }
            if (!profile.ForceConnect && !IsSimulatorRunning())
            {
                return;
            }
            try
            {
                // The constructor throws when no simulator is reachable. The catch below turns
                // that into another try on the next tick.
                SimConnect simconnect = new SimConnect("TormeLia", handle, WM_USER_SIMCONNECT, null, 0);
                // Sim must be set before InitDataRequest, which registers everything through it.
                Sim = new SimConnectWrapper(simconnect);
                // Stopped only after the connection is made, so a failed try leaves the timer
                // running.
                connectionTimer.Stop();
                InitDataRequest();
                // The module watchdog runs only while connected.
                moduleWDTimer.Start();
                topLabel.Content = "Waiting for aircraft data";
            }
            catch
            {
                // no simulator to connect to yet
            }
        }

        private void InitDataRequest()
        {
            // A new connection starts with no view, simulation or system state known.
            ViewReady = false;
            SimulationRunning = false;
            SimSystemState = false;
            simpaused = false;
            try
            {
                // Each connection is a new SimConnect object, so the handlers are attached to it
                // anew and are never attached twice to the same one.
                Sim.Connect.OnRecvOpen += new SimConnect.RecvOpenEventHandler(simconnect_OnRecvOpen);
                Sim.Connect.OnRecvQuit += new SimConnect.RecvQuitEventHandler(simconnect_OnRecvQuit);
                Sim.Connect.OnRecvException += new SimConnect.RecvExceptionEventHandler(simconnect_OnRecvException);
                Sim.Connect.OnRecvEvent += new SimConnect.RecvEventEventHandler(simconnect_OnRecvEvent);
                Sim.Connect.OnRecvEventFilename += new SimConnect.RecvEventFilenameEventHandler(simconnect_OnRecvEventFilename);
                Sim.Connect.OnRecvSystemState += new SimConnect.RecvSystemStateEventHandler(simconnect_OnRecvSystemState);
                Sim.Connect.OnRecvSimobjectData += new SimConnect.RecvSimobjectDataEventHandler(simconnect_OnRecvSimobjectData);
                Sim.Connect.OnRecvClientData += new SimConnect.RecvClientDataEventHandler(simconnect_OnRecvClientData);

                // The first exception is provoked on purpose; its send id is the base of the
                // "errloc" offsets that simconnect_OnRecvException logs.
                forceError = true;
                Sim.AddToDataDefinition(DEFINITIONS.CAUSE_ERROR, "Blurb", "Blurb", SIMCONNECT_DATATYPE.FLOAT64, 0.0f, SimConnect.SIMCONNECT_UNUSED);

                Sim.Connect.SubscribeToSystemEvent(eEvents.SIMCONNECT_STARTUPEVENT_PAUSE, "Pause");
                Sim.Connect.SubscribeToSystemEvent(eEvents.SIMCONNECT_STARTUPEVENT_SIMSTART, "SimStart");
                Sim.Connect.SubscribeToSystemEvent(eEvents.SIMCONNECT_STARTUPEVENT_SIMSTOP, "SimStop");
                Sim.Connect.SubscribeToSystemEvent(eEvents.SIMCONNECT_STARTUPEVENT_SIM, "Sim");
                Sim.Connect.SubscribeToSystemEvent(eEvents.SIMCONNECT_STARTUPEVENT_VIEW, "View");
                Sim.Connect.SubscribeToSystemEvent(EVENTS.FLIGHTLOAD, "FlightLoaded");
                Sim.Connect.SubscribeToSystemEvent(EVENTS.AIRCRAFTLOAD, "AircraftLoaded");
                Sim.Connect.SubscribeToSystemEvent(EVENTS.FLIGHTPLANLOAD, "FlightPlanActivated");

                // The sim keeps handling these buttons; the window only listens to them.
                Dictionary<eEvents, string> listened = new Dictionary<eEvents, string>
                {
                    { eEvents.SIMCONNECT_ZOOMOUT_PLAN, "G1000_MFD_ZOOMOUT_BUTTON" },
                    { eEvents.SIMCONNECT_ZOOMIN_PLAN, "G1000_MFD_ZOOMIN_BUTTON" },
                    { eEvents.SIMCONNECT_MFDPAGE_UP, "G1000_MFD_PAGE_KNOB_INC" },
                    { eEvents.SIMCONNECT_MFDPAGE_DOWN, "G1000_MFD_PAGE_KNOB_DEC" },
                    { eEvents.SIMCONNECT_RELOAD, "GPS_FLIGHTPLAN_BUTTON" },
                    { eEvents.SIMCONNECT_SCREENSHOT, "CAPTURE_SCREENSHOT" },
                    { eEvents.SIMCONNECT_SHOWPLAN, "G1000_MFD_FLIGHTPLAN_BUTTON" }
                };
                foreach (KeyValuePair<eEvents, string> ev in listened)
                {
                    Sim.MapClientEventToSimEvent(ev.Key, ev.Value);
                    // Not maskable, so the simulator still gets the event after this window has
                    // seen it.
                    Sim.AddClientEventToNotificationGroup(NOTIFICATION_GROUPS.GPS_GROUP, ev.Key, false);
                }
                // Highest priority lets this window see the events before groups of lower
                // priority.
                Sim.Connect.SetNotificationGroupPriority(NOTIFICATION_GROUPS.GPS_GROUP, SimConnect.SIMCONNECT_GROUP_PRIORITY_HIGHEST);
                Sim.Connect.SetNotificationGroupPriority(NOTIFICATION_GROUPS.EVENT_GROUP, SimConnect.SIMCONNECT_GROUP_PRIORITY_HIGHEST);

                // SimConnect fills the struct in definition order, so these two entries must keep
                // the field order of acStruct.
                Sim.AddToDataDefinition(DEFINITIONS.AC_DATA, "TITLE", null, SIMCONNECT_DATATYPE.STRING256, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                Sim.AddToDataDefinition(DEFINITIONS.AC_DATA, "CATEGORY", null, SIMCONNECT_DATATYPE.STRING256, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                Sim.RegisterDataDefineStruct<acStruct>(DEFINITIONS.AC_DATA);

                // Four FLOAT64 then two INT64; userDataStruct must have the same types in the same
                // order.
                Sim.AddToDataDefinition(DEFINITIONS.USER_DATA, "PLANE LATITUDE", "degrees", SIMCONNECT_DATATYPE.FLOAT64, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                Sim.AddToDataDefinition(DEFINITIONS.USER_DATA, "PLANE LONGITUDE", "degrees", SIMCONNECT_DATATYPE.FLOAT64, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                Sim.AddToDataDefinition(DEFINITIONS.USER_DATA, "PLANE ALTITUDE", "feet", SIMCONNECT_DATATYPE.FLOAT64, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                Sim.AddToDataDefinition(DEFINITIONS.USER_DATA, "STATIC CG TO GROUND", "feet", SIMCONNECT_DATATYPE.FLOAT64, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                Sim.AddToDataDefinition(DEFINITIONS.USER_DATA, "GROUND VELOCITY", "knots", SIMCONNECT_DATATYPE.INT64, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                Sim.AddToDataDefinition(DEFINITIONS.USER_DATA, "SIM ON GROUND", "Bool", SIMCONNECT_DATATYPE.INT64, 0.0f, SimConnect.SIMCONNECT_UNUSED);
                Sim.RegisterDataDefineStruct<userDataStruct>(DEFINITIONS.USER_DATA);

                // Commands to the WASM module and its answers share one client data area.
                Sim.MapClientDataNameToID("MelbetraJsonLvarDefContainer", CLIENT_DATA_AREAS.JSON_LVAR_DEF_CLIENT_AREA);
                Sim.Connect.CreateClientData(CLIENT_DATA_AREAS.JSON_LVAR_DEF_CLIENT_AREA, CLIENT_AREA_SIZE, SIMCONNECT_CREATE_CLIENT_DATA_FLAG.DEFAULT);
                // One entry from offset 0 over the whole area, so the JSON string is never split.
                Sim.AddToClientDataDefinition(DEFINITIONS.JSON_STRING, 0, CLIENT_AREA_SIZE, 0, 0);
                Sim.RegisterClientDataDefineStruct<caJsonStruct>(DEFINITIONS.JSON_STRING);
            }
            catch (Exception ex)
            {
                // Only logged; whatever was registered before the exception stays in place.
                profile.logIt("Exception in InitDataRequest " + ex.Message);
                profile.logIt(ex.StackTrace);
            }
        }

        //Simconnect messages via windows procedure
        IntPtr HandleSimConnectEvents(IntPtr hWnd, int message, IntPtr wParam, IntPtr lParam, ref bool isHandled)
        {
            // Other messages go on to WPF unhandled.
            isHandled = false;
            if (message == WM_USER_SIMCONNECT)
            {
                isHandled = true;
                // The offline wrapper has no connection to read from.
                if (Sim != null && Sim.Connect != null)
                {
                    try
                    {
                        // ReceiveMessage calls the OnRecv handlers on this thread, so they may
                        // touch the window directly.
                        Sim.Connect.ReceiveMessage();
                    }
                    catch (Exception ex)
                    {
                        profile.logIt("Exception in SimConnect message " + ex.Message);
                    }
                }
            }
            return IntPtr.Zero;
        }

        private void simconnect_OnRecvOpen(SimConnect sender, SIMCONNECT_RECV_OPEN data)
        {
            if (Definitions.TrackStartup)
                profile.StartupLog("SimConnect open");
            HandleLed(iConnect, true);
            // The answer arrives in simconnect_OnRecvSystemState with the air file of the loaded
            // aircraft.
            Sim.RequestSystemState(DATA_REQUESTS.SYSTEM_STATE, "AircraftLoaded");
        }

        /// <summary>
        /// The connection must not be disposed inside its own ReceiveMessage, so the disconnect
        /// waits for the disconnect timer.
        /// </summary>
        private void simconnect_OnRecvQuit(SimConnect sender, SIMCONNECT_RECV data)
        {
            if (Definitions.TrackStartup)
                profile.StartupLog("SimConnect quit");
            disconnectTimer.Start();
        }

        /// <summary>
        /// After the simulator has quit, waiting for it starts again when auto-connect is on.
        /// </summary>
        private void disconnectTimer_Tick(object sender, EventArgs e)
        {
            // Stopped first, so the disconnect runs only once per quit.
            disconnectTimer.Stop();
            ButtonDisconnect_Click(null, null);
            if (profile.AutoConnect)
            {
                ButtonConnect_Click(null, null);
            }
        }

        /// <summary>
        /// The answer to "AircraftLoaded" names the air file. The aircraft data are read when the
        /// simulation already runs, otherwise the SIM event asks for them.
        /// </summary>
        private void simconnect_OnRecvSystemState(SimConnect sender, SIMCONNECT_RECV_SYSTEM_STATE data)
        {
            if (Definitions.TrackStartup)
                profile.StartupLog("System state " + data.szString);
            airFile = data.szString;
            SimSystemState = true;
            // When a profile is already loaded, it is not replaced here.
            if (currentConfig == null && SimulationRunning)
            {
                Sim.RequestDataOnSimObject(DATA_REQUESTS.REQUEST_AC_DATA, DEFINITIONS.AC_DATA, SimConnect.SIMCONNECT_OBJECT_ID_USER, SIMCONNECT_PERIOD.ONCE, SIMCONNECT_DATA_REQUEST_FLAG.DEFAULT);
            }
        }

        private void simconnect_OnRecvEventFilename(SimConnect sender, SIMCONNECT_RECV_EVENT_FILENAME data)
        {
            if (Definitions.TrackStartup)
                profile.StartupLog("File event " + data.uEventID.ToString() + " " + data.szFileName);
            switch ((EVENTS)data.uEventID)
            {
                case EVENTS.AIRCRAFTLOAD:
                    // The new air file is stored before the data request, so LoadAircraftConfig
                    // uses it.
                    airFile = data.szFileName;
                    Sim.RequestDataOnSimObject(DATA_REQUESTS.REQUEST_AC_DATA, DEFINITIONS.AC_DATA, SimConnect.SIMCONNECT_OBJECT_ID_USER, SIMCONNECT_PERIOD.ONCE, SIMCONNECT_DATA_REQUEST_FLAG.DEFAULT);
                    break;
                case EVENTS.FLIGHTLOAD:
                    // Until an air file is known, a flight load requests nothing.
                    if (airFile != null && airFile.Length > 0)
                    {
                        Sim.RequestDataOnSimObject(DATA_REQUESTS.REQUEST_AC_DATA, DEFINITIONS.AC_DATA, SimConnect.SIMCONNECT_OBJECT_ID_USER, SIMCONNECT_PERIOD.ONCE, SIMCONNECT_DATA_REQUEST_FLAG.DEFAULT);
                    }
                    break;
                case EVENTS.FLIGHTPLANLOAD:
                    try
                    {
                        // If the constructor throws, the previous plan stays current.
                        currentPlan = new FlightPlan(data.szFileName);
                        ReadFlightplanIntoLVars(null);
                        bFlightPlan.IsEnabled = true;
                    }
                    catch (Exception ex)
                    {
                        profile.logIt("Flight plan not read: " + data.szFileName + " " + ex.Message);
                    }
                    break;
            }
        }

        private void simconnect_OnRecvSimobjectData(SimConnect sender, SIMCONNECT_RECV_SIMOBJECT_DATA data)
        {
            switch ((DATA_REQUESTS)data.dwRequestID)
            {
                case DATA_REQUESTS.REQUEST_AC_DATA:
                    // dwData[0] holds the struct registered for the requested definition.
                    currentAircraftTitle = (acStruct)data.dwData[0];
                    LoadAircraftConfig();
                    break;
                case DATA_REQUESTS.USER_DATA_LOOP:
                    currentAircraftData = (userDataStruct)data.dwData[0];
                    break;
                case DATA_REQUESTS.RELOAD_FLIGHTPLAN_LOOP:
                    // This reply carries no data that is used; it only paces the next look for the
                    // saved flight file.
                    ReloadFlightPlan();
                    break;
            }
        }

        /// <summary>
        /// Looks the aircraft title up in the database, or adds an empty profile for it. A profile
        /// that loads from its master takes the controls of the first other profile of the same air
        /// file and is locked. Then the profile is bound and the workers start, as in offline mode.
        /// </summary>
        private void LoadAircraftConfig()
        {
            if (Definitions.TrackStartup)
                profile.StartupLog("AC data " + currentAircraftTitle.title + " " + airFile);

            // Cleared first, so nothing of the previous aircraft stays bound.
            ClearConfig();
            spLoadedFromMaster.Visibility = Visibility.Hidden;
            rectLock.Visibility = Visibility.Hidden;
            cbLoadedFromMaster.IsChecked = false;
            lbLoadedFromMaster.Content = "";

            // An unknown title gets a new profile, marked changed so the database is written on
            // close.
            currentConfig = profile.GetConfig(currentAircraftTitle.title);
            if (currentConfig == null)
            {
                currentConfig = new AircraftConfiguration(currentAircraftTitle.title, airFile);
                profile.configDb.acConfigs.Add(currentConfig);
                profile.configChanged = true;
            }
            else if (currentConfig.airFileId == null)
            {
                // A profile stored without an air file id takes the current one.
                currentConfig.airFileId = airFile;
                profile.configChanged = true;
            }

            AircraftConfiguration master = profile.GetConfigByAirfileId(currentConfig.airFileId);
            if (master != null && master != currentConfig)
            {
                spLoadedFromMaster.Visibility = Visibility.Visible;
                if (currentConfig.loadFromMaster)
                {
                    // Cleared before the merge, so the controls come only from the master.
                    currentConfig.Clear();
                    currentConfig.CloneMergeControls(master);
                    cbLoadedFromMaster.IsChecked = true;
                    rectLock.Visibility = Visibility.Visible;
                    lbLoadedFromMaster.Content = "Loaded from " + master.aircraftId;
                }
                else
                {
                    lbLoadedFromMaster.Content = "Load from " + master.aircraftId;
                }
            }
            topLabel.Content = currentAircraftTitle.title;

            ProcessingActive = true;
            StartHandlers();
            ClearLocalVariables();
            InitActiveJoysticks();
            InitUserScripts();
        }

        /// <summary>
        /// Starts every worker that is switched on and not running yet. The pauses give a worker
        /// stopped just before time to let go of its port.
        /// </summary>
        private void StartHandlers()
        {
            if (scriptHandlerThread == null)
            {
                StartScriptHandler();
            }

            if (profile.DesktopFips.FipsList.Count > 0 && desktopFipHandler == null && profile.EnableDektopFIPs)
            {
                Thread.Sleep(500);
                _signal.Set();
                // A thread that still exists is not started again; only the signal is set.
                if (desktopFipHandlerThread == null)
                {
                    desktopFipHandlerThread = new Thread(new ThreadStart(ThreadProcDesktopFips));
                    desktopFipHandlerThread.SetApartmentState(ApartmentState.STA);
                    desktopFipHandlerThread.Start();
                }
                profile.StartupLog("Gauge handler established");
            }

            if (profile.WebFips.FipsList.Count > 0 && webFipHandler == null && profile.EnableWebFIPs)
            {
                Thread.Sleep(500);
                _signal.Set();
                if (webFipHandlerThread == null)
                {
                    webFipHandlerThread = new Thread(new ThreadStart(ThreadProcWebFips));
                    webFipHandlerThread.SetApartmentState(ApartmentState.STA);
                    webFipHandlerThread.Start();
                }
                profile.StartupLog("Web gauge handler established");
            }

            if (webApiHandler == null && profile.EnableWebAPI)
            {
                Thread.Sleep(500);
                StartWebApi();
                profile.StartupLog("Web API established");
            }

            if (profile.EnableSaitekPanels && panelsPresent && panelHandlerThread == null)
            {
                // These settings stay locked while the panel thread runs.
                bElectricalSaitek.IsEnabled = false;
                bSaitekHardware.IsEnabled = false;
                _signal.Set();
                panelHandlerThread = new Thread(new ThreadStart(ThreadProcPanels));
                panelHandlerThread.Start();
            }

            if (profile.EnableSaitekFips && fipsPresent && fipHandlerThread == null)
            {
                bRestoreFipGauges.IsEnabled = false;
                bSaitekFipSetup.IsEnabled = false;
                _signal.Set();
                fipHandlerThread = new Thread(ThreadProcFips);
                fipHandlerThread.Start();
            }
        }

        /// <summary>
        /// FlightSave writes the temporary flight in the background, so the file is read on one of
        /// the following replies. It is deleted after reading, so a later reload never finds an old
        /// one.
        /// </summary>
        private void ReloadFlightPlan()
        {
            // Each reply is one try. Tries 1 to 49 request another reply, so the loop gives up
            // after the 50th reply without a file.
            reloadCount++;
            if (File.Exists(profile.tempFlightFile))
            {
                try
                {
                    SavedSimText savedFlight = new SavedSimText(profile.tempFlightFile);
                    // A saved flight without waypoints leaves the current plan as it is, but the
                    // file is still deleted.
                    if (currentPlan != null && savedFlight.waypoints.Count > 0)
                    {
                        currentPlan.waypoints = savedFlight.waypoints;
                        ReadFlightplanIntoLVars(null);
                    }
                    File.Delete(profile.tempFlightFile);
                    reloadPlan = false;
                    return;
                }
                catch (Exception ex)
                {
                    // A failed read falls through to another request, as if the file were missing.
                    profile.logIt("Saved flight not read: " + ex.Message);
                }
            }
            if (reloadCount < 50)
            {
                // Object id 0 is the user aircraft. The reply serves only as a delay before the
                // next try.
                Sim.RequestDataOnSimObject(DATA_REQUESTS.RELOAD_FLIGHTPLAN_LOOP, DEFINITIONS.USER_DATA, 0, SIMCONNECT_PERIOD.ONCE, SIMCONNECT_DATA_REQUEST_FLAG.DEFAULT);
                return;
            }
            reloadPlan = false;
        }

        /// <summary>
        /// Answers of the WASM module: LVar names after "GetVars" and fired events after
        /// "StartCollectEvents". Until the module answers, the area still holds the command.
        /// </summary>
        private void simconnect_OnRecvClientData(SimConnect sender, SIMCONNECT_RECV_CLIENT_DATA data)
        {
            WebAPI.JSON.LvarDefCommObj answer = null;
            try
            {
                // Trailing NULs are trimmed. Text that does not start with "{", such as a command
                // still in the area, leaves answer null, and so does a parse error.
                string json = Encoding.ASCII.GetString(((caJsonStruct)data.dwData[0]).json).Trim('\0');
                if (json.StartsWith("{"))
                {
                    answer = JsonConvert.DeserializeObject<WebAPI.JSON.LvarDefCommObj>(json);
                }
            }
            catch (Exception ex)
            {
                profile.logIt("Exception in client data " + ex.Message);
            }

            switch ((DATA_REQUESTS)data.dwRequestID)
            {
                case DATA_REQUESTS.GET_LVAR_DEFS:
                    // The area is read once a second. The names are taken once a reply brings no
                    // new one; without any answer the collection ends after 30 replies. A reply
                    // still underway when the request stopped finds the message closed.
                    if (lvarDefMsg == null)
                    {
                        return;
                    }
                    // Counts every reply, including those with no answer.
                    lvarDefCounter++;
                    bool newNames = false;
                    if (answer != null && answer.lvars != null)
                    {
                        foreach (string lvar in answer.lvars)
                        {
                            // Skips duplicates. lVarDefComm is not cleared here, so names from an
                            // earlier collection stay in it.
                            if (!lVarDefComm.lvars.Contains(lvar))
                            {
                                lVarDefComm.lvars.Add(lvar);
                                newNames = true;
                            }
                        }
                    }
                    if (newNames || (lVarDefComm.lvars.Count == 0 && lvarDefCounter < 30))
                    {
                        return;
                    }
                    // Period NEVER ends the periodic reading of the area.
                    Sim.RequestClientData(CLIENT_DATA_AREAS.JSON_LVAR_DEF_CLIENT_AREA, DATA_REQUESTS.GET_LVAR_DEFS, DEFINITIONS.JSON_STRING, SIMCONNECT_CLIENT_DATA_PERIOD.NEVER,
                        SIMCONNECT_CLIENT_DATA_REQUEST_FLAG.DEFAULT);
                    foreach (string lvar in lVarDefComm.lvars)
                    {
                        FlightSimVariableList.Instance.AddLocalSimvar(lvar);
                    }
                    FlightSimVariableList.Instance.SortLists();
                    // Setting the box to null makes late replies return above.
                    lvarDefMsg.Close();
                    lvarDefMsg = null;
                    TimedMessageBox se = new TimedMessageBox(lVarDefComm.lvars.Count > 0 ? lVarDefComm.lvars.Count.ToString() + " LVars collected!" : "No LVars received", 3);
                    se.Owner = this;
                    // Show returns at once, whereas ShowDialog would hold this handler until the
                    // box closes.
                    se.Show();
                    break;
                case DATA_REQUESTS.GET_EVENTS:
                    // Events are kept only while the observer is open; others are dropped.
                    if (eventObserver != null && answer != null && answer.events != null)
                    {
                        foreach (string evt in answer.events)
                        {
                            eventObserver.AddEventString(evt);
                        }
                    }
                    break;
            }
        }
        #endregion

        /// <summary>
        /// The script handler reports 0 while it runs, 1 when its connection was interrupted or
        /// exceptions pile up, and 2 when it is unstable. The connection LED shows the last state.
        /// A handler that reports 0 is connected and gets the loaded profile's scripts.
        /// </summary>
        private void moduleWDTimer_Tick(object sender, EventArgs e)
        {
            ModuleState ms;
            // Drains everything queued since the last tick, so the LED ends on the last state.
            while (_ModuleAlive.TryDequeue(out ms))
            {
                if (ms.state > 0)
                    profile.logIt(ms.module.ToString() + " state " + ms.state.ToString());
                BitmapImage image = new BitmapImage();
                image.BeginInit();
                image.UriSource = new Uri(ms.state == 0 ? Definitions.iconConnected : (ms.state == 1 ? Definitions.iconLedYellow : Definitions.iconLedRed));
                // OnLoad reads the image during EndInit, so the icon file is not kept open.
                image.CacheOption = BitmapCacheOption.OnLoad;
                image.EndInit();
                iConnect.Source = image;
                // Runs on every state 0, so scripts are sent again each time the handler reports.
                if (ms.module == AAO_MODULES.SCRIPT_HANDLER && ms.state == 0 && currentConfig != null)
                    InitUserScripts();
            }
        }
    }
}
