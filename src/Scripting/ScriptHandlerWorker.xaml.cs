/*
 * Runs an off-screen WPF window that connects to SimConnect, registers the variables and events
 * that loaded scripts mention, and runs those scripts. ParseVariables turns script text into data
 * definitions, event ids and LocalVariables entries. AutoscriptTimer_Tick requests a tagged
 * snapshot on each tick, and when it arrives simconnect_OnRecvSimobjectData drains the script
 * queue through ProcessScript. Local variables travel as ASCII JSON in fixed-size client data
 * areas: WriteLVarsGet publishes the watch list, WriteLVarsSet sends writes, key events and
 * scripts, and Simconnect_OnRecvClientData reads values and acknowledgements back. Disconnecting
 * or InitScripts resets the shared maps, so ids restart from their bases.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Threading;
using System.Speech.Synthesis;
using System.Diagnostics;
using Microsoft.FlightSimulator.SimConnect;
using Microsoft.Win32;
using System.IO;
using System.Runtime.InteropServices;
using TormeLia.WebAPI;
using Imp.PortMidiDotNet;
using System.Runtime.ExceptionServices;
using Newtonsoft.Json;
using TormeLia.WebAPI.JSON;
using TormeLia.Helpers;
using TormeLia.SimConnectDefinitions;
using TormeLia.ELDADEX;

namespace TormeLia.Scripting
{
    /// <summary>
    /// Interaction logic for ScriptHandlerWorker.xaml
    /// </summary>
    public partial class ScriptHandlerWorker : Window
    {
        /// <summary>
        /// Ids for the client data areas: one area for writes, one for the ELDADEX block, and ten
        /// get areas, 10 through 19, for watched variables. The get ids must stay contiguous
        /// because InitDataRequest, WriteLVarsGet and ClearWriteStructures step through them with
        /// cda++ from BASE to END.
        /// </summary>
        public enum CLIENT_DATA_AREAS
        {
            JSON_SET_CLIENT_AREA = 1, 
            ELDADEX_DATA_ID = 2,
            /// <summary>
            /// Ten get areas, each CLIENT_AREA_SIZE bytes, bound how many watched variables fit. A
            /// watch list whose JSON needs more than ten areas is cut off in WriteLVarsGet.
            /// </summary>
            JSON_GET_CLIENT_AREA_BASE = 10,
            JSON_GET_CLIENT_AREA_END = 19
        };
        /// <summary>
        /// Request ids for replies that come back. The JSON get requests 10 to 19 have the same
        /// numbers as the get areas 10 to 19. Simconnect_OnRecvClientData relies on that when it
        /// casts a request id straight to an area id to look up cdaCounter.
        /// </summary>
        public enum DATA_REQUESTS
        {
            SYSTEM_STATE = 0,
            INIT_DATA_STRUCTURE,
            TEST_SCRIPT,
            PROCESS_SCRIPTS,
            READ_STRING_VARIABLES,
            READ_JSON_DATA_SET,
            READ_ELDADEX_DATA,
            READ_JSON_DATA_GET_BASE = 10,
            READ_JSON_DATA_GET_END = 19
        };
        /// <summary>
        /// Definition ids. The fixed ones are registered once per connection. AddSetVariable hands
        /// out one id per settable simulator variable, starting at ASSIGNED_VARIABLE_BASE and
        /// counting up through currentDef.
        /// </summary>
        public enum DEFINITIONS
        {
            NO_DEFINITION = 0,
            VARIABLE_GET_DATA,
            VARIABLE_GET_STRING_DATA,
            CAUSE_ERROR,
            JSON_STRING,
            ELDADEX_DATA_DEFINITION,
            ASSIGNED_VARIABLE_BASE = 1000,
            ASSIGNED_VARIABLE_END = 4999,
        };
        /// <summary>
        /// Event ids fall into three bands: fixed system events below 1000, ids bound for key
        /// events that scripts transmit (from 1000), and ids for key events that scripts listen to
        /// (from 5000). simconnect_OnRecvEvent routes an incoming event by its band.
        /// </summary>
        public enum EVENTS
        {
            NO_EVENT = 0,
            PAUSE,
            CRASHED,
            SIMSTART,
            SIMSTOP,
            SLEW_TOGGLE,
            MESSAGE,
            ASSIGNED_EVENT_BASE = 1000,
            ASSIGNED_EVENT_END = 4999,
            LISTEN_TO_EVENT_BASE = 5000,
            LISTEN_TO_EVENT_END = 7499
        }
        /// <summary>
        /// EVENT_GROUP holds events that scripts send. LISTEN_TO_GROUP holds events that scripts
        /// listen for. InitScripts clears only the listener group, so bound send events survive a
        /// script reload.
        /// </summary>
        public enum NOTIFICATION_GROUPS
        {
            EVENT_GROUP,
            LISTEN_TO_GROUP
        };
        /// <summary>
        /// Chooses which ELDADEX structure type incoming ELDADEX client data is cast to. NONE means
        /// no block is mapped and ProcessAutoScript does not request one.
        /// </summary>
        public enum ELDADEX_TYPE
        {
            NONE = 0,
            B737NGX = 1,
            B737NG3 = 2,
            B777X = 3,
            B747QOTS = 4
        }
        /// <summary>
        /// Window message id passed to the SimConnect constructor. SimConnect posts it to this
        /// window's handle, and HandleSimConnectEvents calls ReceiveMessage when it sees it.
        /// </summary>
        const int WM_USER_SIMCONNECT = 0x34AD;


        #region members
        /// <summary>
        /// Shared configuration object used throughout for logging, script lookups, the sound,
        /// script and flight file folders, and autoscript lists.
        /// </summary>
        private Definitions profile = Definitions.Instance;

        /// <summary>
        /// Handle of this window and its source. WindowLoaded fills both, and the SimConnect
        /// constructor needs the handle, so no connection can be made before the window has loaded.
        /// </summary>
        private IntPtr handle = new IntPtr();
        private HwndSource handleSource = null;

        /// <summary>
        /// Used by FocusProcess to bring another process's main window to the front.
        /// </summary>
        [DllImport("user32.dll")]
        static extern bool SetForegroundWindow(IntPtr hWnd);

        /// <summary>
        /// Size in bytes of every JSON client data area and of the marshalled caJsonStruct.
        /// Serialized JSON is padded with zeros to this length. WriteLVarsSet keeps 100 bytes of it
        /// spare as a margin over its size estimate.
        /// </summary>
        private const int CLIENT_AREA_SIZE = 7504;
        /// <summary>
        /// Fixed-length byte buffer with Pack = 1, so one instance maps byte for byte onto a client
        /// data area. The text is ASCII JSON followed by zero bytes, which readers trim before
        /// parsing.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct caJsonStruct
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = CLIENT_AREA_SIZE)]
            public byte[] json;
        };

        public Simulator mySim;

        /// <summary>
        /// Null whenever there is no connection. Processing, the timers and most methods test it
        /// before use, and disconnect and quit set it back to null.
        /// </summary>
        public SimConnectWrapper Sim = null;
        /// <summary>
        /// When set, the next window message disposes the connection instead of being processed,
        /// and the flag clears itself.
        /// </summary>
        private bool shutdownSimConnect = false;

        /// <summary>
        /// connectionTimer retries the connection every 250 ms. errorTimeout counts failed
        /// constructor calls, and connectionTimer_Tick stops retrying once it passes 600.
        /// </summary>
        DispatcherTimer connectionTimer;
        int errorTimeout;

        /// <summary>
        /// Volatile so that reads from other threads see the latest value. It is set from pause
        /// events and set to true when shutdown begins.
        /// </summary>
        public volatile bool simpaused = false;

        /// <summary>
        /// lVarGetComm is the list of local variables to watch, which WriteLVarsGet spreads over
        /// the get areas. lVarSetComm collects pending writes, key events and scripts, which
        /// WriteLVarsSet sends in batches through the set area.
        /// </summary>
        public LVarGetCommObject lVarGetComm = new LVarGetCommObject();
        public LVarCommObject lVarSetComm = new LVarCommObject();

        /// <summary>
        /// Zero-filled buffers written to areas to blank them. lvarGetJson blanks get areas that
        /// are no longer used. lvarSetJson gives the set area its starting content.
        /// </summary>
        public caJsonStruct lvarGetJson = new caJsonStruct();
        public caJsonStruct lvarSetJson = new caJsonStruct();

        /// <summary>
        /// Number of variables WriteLVarsGet put in each get area. A readback with a different
        /// count sets cdaImbalance, and the next timer tick then rewrites all get areas.
        /// </summary>
        Dictionary<CLIENT_DATA_AREAS, int> cdaCounter = new Dictionary<CLIENT_DATA_AREAS, int>();
        bool cdaImbalance = false;

        /// <summary>
        /// Next ids to hand out for set definitions, sent key events and listened key events.
        /// Disconnect resets all three to their bases.
        /// </summary>
        DEFINITIONS currentDef = DEFINITIONS.ASSIGNED_VARIABLE_BASE;
        EVENTS currentEvent = EVENTS.ASSIGNED_EVENT_BASE;
        EVENTS currentEventListener = EVENTS.LISTEN_TO_EVENT_BASE;

        /// <summary>
        /// Registered script texts mapped to their tags (numeric and string get lists), to their
        /// set definitions, and to bound key event ids. Keys are the exact bracketed text found in
        /// scripts, which ProcessScript later replaces.
        /// </summary>
        Dictionary<string, uint> scriptVariableGetList = new Dictionary<string, uint>();
        Dictionary<string, uint> scriptVariableStringGetList = new Dictionary<string, uint>();
        Dictionary<string, DEFINITIONS> scriptVariableSetList = new Dictionary<string, DEFINITIONS>();
        Dictionary<string, EVENTS> scriptKeyEventsList = new Dictionary<string, EVENTS>();
        /// <summary>
        /// A token in _stop asks both timers to stop. The autoscript timer puts the token back, so
        /// the shutdown timer also sees it and closes the window.
        /// </summary>
        public readonly ConcurrentQueue<bool> _stop = new ConcurrentQueue<bool>();
        /// <summary>
        /// Scripts waiting to run on the next PROCESS_SCRIPTS snapshot, whether from remote calls,
        /// listeners, autoscripts or other scripts.
        /// </summary>
        public readonly ConcurrentQueue<ScriptCall> _scriptFiFo = new ConcurrentQueue<ScriptCall>();
        /// <summary>
        /// Raw code that still needs ParseVariables. The timer parses each entry and then moves it
        /// to _scriptFiFo, so its variables are registered before it runs.
        /// </summary>
        public readonly ConcurrentQueue<string> _prepareScriptFiFo = new ConcurrentQueue<string>();
        SortedDictionary<string, string> scriptMacros = new SortedDictionary<string, string>(new StringLengthComparer());

        /// <summary>
        /// Script texts already passed to ParseVariables. ProcessScript and the remote entry points
        /// use it to scan each distinct text only once.
        /// </summary>
        List <string> checkedScripts = new List<string>();
        /// <summary>
        /// Test scripts waiting for the TEST_SCRIPT snapshot, which runs them with the debug
        /// display.
        /// </summary>
        List<string> testScripts = new List<string>();
        /// <summary>
        /// Copy of the LocalVariables keys. The timer keeps it in step by comparing counts, and the
        /// substitution loops walk it.
        /// </summary>
        List<string> lVarKeys = new List<string>();
        /// <summary>
        /// Code cut off by SLEEP, SPLIT or WAIT, each entry with an absolute due time in ticks. The
        /// timer queues each entry once that time has passed.
        /// </summary>
        List<PausedScript> pausedScripts = new List<PausedScript>();
        /// <summary>
        /// Full texts of ONESHOT scripts that have already run. A text listed here is skipped until
        /// InitScripts or ClearScripts empties the list.
        /// </summary>
        List<string> oneShotScripts = new List<string>();
        Random rnd = new Random();

        // Event Handling
        Dictionary<string, EVENTS> mapEvtToListener = new Dictionary<string, EVENTS>();
        Dictionary<EVENTS, List<string>> mapListenerToCode = new Dictionary<EVENTS, List<string>>();

        /// <summary>
        /// Watched RPN expression to the code lines that run when its result changes, and each
        /// expression's last result. Both are filled from LISTEN_FOR_RPN lines and checked on every
        /// tick.
        /// </summary>
        Dictionary<string, List<string>> mapScriptToCode = new Dictionary<string, List<string>>();
        Dictionary<string, double> mapScriptToResult = new Dictionary<string, double>();

        // Exception handling
        Dictionary<uint, int> exCounter = new Dictionary<uint, int>();

        /// <summary>
        /// ELDADEX type chosen by ProcessAutoScript, and the last structure received for it.
        /// ELDADEX values are read from that structure by reflection.
        /// </summary>
        private ELDADEX_TYPE currentEldadexType = ELDADEX_TYPE.NONE;
        private Object eldadexStruct;
        #endregion
        #region init and exit

        /// <summary>
        /// Sets up only what needs no window handle: the 250 ms connect timer and the fixed trigger
        /// write. Everything that needs the handle waits for WindowLoaded.
        /// </summary>
        public ScriptHandlerWorker(bool offlineMode)
        {
            InitializeComponent();
            Loaded += WindowLoaded;
            this.Closing += new System.ComponentModel.CancelEventHandler(WindowClosing);

            connectionTimer = new DispatcherTimer();
            connectionTimer.Interval = new TimeSpan(0, 0, 0, 0, 250);
            connectionTimer.Tick += new EventHandler(connectionTimer_Tick);
            this.offlineMode = offlineMode;

            // Fixed write of 1 to the input-action local variable. WriteLVarsSet adds it to the
            // next batch when addBvarTrigger has been set by a write to a mapped local variable.
            bvarMapTrigger = new SimVar();
            bvarMapTrigger.var = "(>L:AAO_INPUT_ACTION, Bool)";
            bvarMapTrigger.value = 1d;
        }

        /// <summary>
        /// Hooks the window procedure so SimConnect messages reach HandleSimConnectEvents, then
        /// creates the parser and the timers.
        /// </summary>
        void WindowLoaded(object sender, RoutedEventArgs e)
        {
            handle = new WindowInteropHelper(this).Handle;
            handleSource = HwndSource.FromHwnd(handle);
            handleSource.AddHook(HandleSimConnectEvents);
            rPars = new RPNParser();
            // The shutdown timer checks _stop once per second, independent of whether the script
            // timer runs.
            shutdownTimer = new System.Windows.Threading.DispatcherTimer();
            shutdownTimer.Interval = new TimeSpan(0, 0, 0, 1, 0);
            shutdownTimer.Tick += new EventHandler(ShutdownTimer_Tick);
            shutdownTimer.Start();

            // First interval 35 ms. AutoscriptTimer_Tick switches to 75 ms on its first tick, and
            // InitScripts sets 35 ms again on every reload.
            autoscriptTimer = new DispatcherTimer();
            autoscriptTimer.Interval = new TimeSpan(0, 0, 0, 0, 35);
            autoscriptTimer.Tick += new EventHandler(AutoscriptTimer_Tick);
            // Keeps the window off screen, since it exists only to receive window messages.
            this.Top = -10000;
            this.Left = -10000;
            // Offline mode uses the offline wrapper instead of a real connection. It reports the
            // module alive at once and loads scripts straight away. Online mode starts retrying
            // and makes the first attempt immediately instead of waiting 250 ms.
            if (offlineMode)
            {
                Sim = new SimConnectWrapperOffline();
                // Offline no snapshot arrives, so this array gives GetValueFromSus and
                // Offline_PROCESS_SCRIPTS 200 zeroed entries to read.
                sus.vars = new SingleVar[200];
                exCounter.Clear();
                errorState = false;
                aliveCounter = 0;
                exCounter.Clear();
                connectionTimer.Stop();
                // State 0 reports the module as healthy. The error paths report 1 and 2 through
                // the same queue.
                MainWindow.Instance._ModuleAlive.Enqueue(new ModuleState(AAO_MODULES.SCRIPT_HANDLER, 0));

                if (currentConfig != null)
                {
                    InitScripts(currentConfig);
                }

            }
            else
            {
                connectionTimer.Start();
                this.connectionTimer_Tick(null, null);
            }
        }

        /// <summary>
        /// Check for events to trigger shutdown
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ShutdownTimer_Tick(object sender, EventArgs e)
        {
            // Runs once per second. A token in _stop sets simpaused, stops both timers and closes
            // the window. Closing leads through WindowClosing to ButtonClose_Click.
            if(_stop.TryDequeue(out bool stop))
            {
                simpaused = true;
                shutdownTimer.Stop();
                autoscriptTimer.Stop();
                this.Close();
                return;
            }
        }

        /// <summary>
        /// Passes a null sender, so ButtonClose_Click does not call Close again while the window is
        /// already closing.
        /// </summary>
        private void WindowClosing(object sender, System.EventArgs e)
        {
            ButtonClose_Click(null, null);
        }

        //Simconnect messages via windows procedure
        [HandleProcessCorruptedStateExceptions]
        IntPtr HandleSimConnectEvents(IntPtr hWnd, int message, IntPtr wParam, IntPtr lParam, ref bool isHandled)
        {
            // A requested shutdown is handled on the UI thread at the next message. If disposing
            // fails, Sim is still cleared, so every later check sees no connection.
            if (shutdownSimConnect)
            {
                shutdownSimConnect = false;
                try
                {
                    if (Sim != null)
                    {
                        Sim.Connect.Dispose();
                        Sim = null;
                    }
                }
                catch
                {
                    Sim = null;
                }
                return System.IntPtr.Zero;
            }

            // Only SimConnect's own message id is marked handled. ReceiveMessage then raises the
            // OnRecv handlers registered in InitDataRequest on this thread, so they share the UI
            // thread with the timers.
            isHandled = false;
            try
            {
                if (message == WM_USER_SIMCONNECT)
                {
                    isHandled = true;
                    if (Sim != null)
                    {
                        Sim.Connect.ReceiveMessage();
                    }
                }
            }
            catch
            {
                // Errors while receiving are counted. On the tenth the connection is torn down and
                // the counter reset. Disconnecting stops the script timer, so it is started again
                // here; with Sim null it counts missed ticks and reconnects after 50.
                AccessViolationExceptionCounter++;
                if(AccessViolationExceptionCounter >= 10)
                {
                    AccessViolationExceptionCounter = 0;
                    ButtonDisconnect_Click(null, null);
                    autoscriptTimer.Start();
                }
            }

            return System.IntPtr.Zero;
        }

        /// <summary>
        /// Makes a connection attempt only while Sim is null. On success it resets the error
        /// bookkeeping, stops retrying, reports state 0, runs InitDataRequest and then reloads the
        /// current aircraft's scripts if a configuration is set.
        /// </summary>
        private void connectionTimer_Tick(object sender, System.EventArgs e)
        {
            if (Sim == null)
            {
                try
                {
                    // Throws when no simulator accepts the connection. The catch counts the
                    // failure and the timer tries again in 250 ms.
                    Microsoft.FlightSimulator.SimConnect.SimConnect simconnect = new Microsoft.FlightSimulator.SimConnect.SimConnect("ScriptHandler", handle, WM_USER_SIMCONNECT, null, 0);
                    
                    Sim = new SimConnectWrapper(simconnect);

                    exCounter.Clear();
                    errorState = false;
                    aliveCounter = 0;
                    exCounter.Clear();
                    connectionTimer.Stop();
                    MainWindow.Instance._ModuleAlive.Enqueue(new ModuleState(AAO_MODULES.SCRIPT_HANDLER, 0));
                    InitDataRequest();
                    if (currentConfig != null)
                    {
                        InitScripts(currentConfig);
                    }



                }
                catch
                {
                    errorTimeout++;
                }
            }
            // Checked on every tick: more than 600 failed attempts, about 150 seconds at 250 ms,
            // stops the timer. ButtonConnect_Click starts it again.
            if (errorTimeout > 600)
            {
                connectionTimer.Stop();
            }
        }

        /// <summary>
        /// Must run once right after the wrapper is created and before InitScripts. It wires the
        /// receive handlers, subscribes system events, registers the two tagged snapshot structures
        /// and creates the eleven JSON areas. ClearToWriteLvars is set only at the end, so
        /// WriteLVarsSet waits until the set area exists.
        /// </summary>
        private void InitDataRequest()
        {
            this.simpaused = false;
            try
            {
                // listen to connect and quit msgs
                Sim.Connect.OnRecvException += new Microsoft.FlightSimulator.SimConnect.SimConnect.RecvExceptionEventHandler(simconnect_OnRecvException);

                Sim.Connect.OnRecvOpen += new SimConnect.RecvOpenEventHandler(simconnect_OnRecvOpen);
                Sim.Connect.OnRecvQuit += new SimConnect.RecvQuitEventHandler(simconnect_OnRecvQuit);

                // listen to data event
                Sim.Connect.OnRecvSimobjectData += new SimConnect.RecvSimobjectDataEventHandler(simconnect_OnRecvSimobjectData);
                Sim.Connect.OnRecvClientData += new SimConnect.RecvClientDataEventHandler(Simconnect_OnRecvClientData);

                Sim.Connect.OnRecvEvent += new SimConnect.RecvEventEventHandler(simconnect_OnRecvEvent);

                // System events keep their fixed ids below 1000. Only PAUSE changes state, in
                // simconnect_OnRecvEvent.
                Sim.Connect.SubscribeToSystemEvent(EVENTS.PAUSE, "Pause");
                Sim.Connect.SubscribeToSystemEvent(EVENTS.CRASHED, "Crashed");
                Sim.Connect.SubscribeToSystemEvent(EVENTS.SIMSTART, "SimStart");
                Sim.Connect.SubscribeToSystemEvent(EVENTS.SIMSTOP, "SimStop");

                // Tagged replies pair each value with the tag given in AddGetVariable, which lands
                // in SingleVar.id or SingleStrVar.id. That is why lookups search by id rather than
                // by position.
                Sim.Connect.RegisterDataDefineStruct<variableDataStruct>(DEFINITIONS.VARIABLE_GET_DATA);
                Sim.Connect.RegisterDataDefineStruct<variableStrDataStruct>(DEFINITIONS.VARIABLE_GET_STRING_DATA);


                // toggle slew without causing onPause msg
                Sim.Connect.MapClientEventToSimEvent(EVENTS.SLEW_TOGGLE, "SLEW_TOGGLE");
                Sim.Connect.AddClientEventToNotificationGroup(NOTIFICATION_GROUPS.EVENT_GROUP, EVENTS.SLEW_TOGGLE, false);
                Sim.Connect.SetNotificationGroupPriority(NOTIFICATION_GROUPS.EVENT_GROUP, SimConnect.SIMCONNECT_GROUP_PRIORITY_HIGHEST);

                // Each get area gets a name made from a fixed prefix and its numeric id, 10 to 19,
                // so another client can map the same area by name. Each area is CLIENT_AREA_SIZE
                // bytes.
                for (CLIENT_DATA_AREAS cda = CLIENT_DATA_AREAS.JSON_GET_CLIENT_AREA_BASE; cda <= CLIENT_DATA_AREAS.JSON_GET_CLIENT_AREA_END; cda++)
                {
                    var cname = "MelbetraJsonGetContainer_" + ((uint)cda).ToString();
                    Sim.Connect.MapClientDataNameToID(cname, cda);
                    Sim.Connect.CreateClientData(cda, CLIENT_AREA_SIZE, SIMCONNECT_CREATE_CLIENT_DATA_FLAG.DEFAULT);
                }

                Sim.Connect.MapClientDataNameToID("MelbetraJsonSetContainer", CLIENT_DATA_AREAS.JSON_SET_CLIENT_AREA);
                Sim.Connect.CreateClientData(CLIENT_DATA_AREAS.JSON_SET_CLIENT_AREA, CLIENT_AREA_SIZE, SIMCONNECT_CREATE_CLIENT_DATA_FLAG.DEFAULT);

                // One definition covering the whole area from offset 0. It is reused for all
                // eleven areas, since they have the same size.
                Sim.Connect.AddToClientDataDefinition(DEFINITIONS.JSON_STRING, 0, CLIENT_AREA_SIZE, 0, 0);
                // Makes replies for JSON_STRING arrive as caJsonStruct, which
                // Simconnect_OnRecvClientData casts dwData[0] to.
                this.RegisterClientDataDefineStruct<caJsonStruct>(DEFINITIONS.JSON_STRING);

                // All-zero buffer used below to blank every get area before it is first requested.
                lvarGetJson.json = new byte[CLIENT_AREA_SIZE];
                for (int i = 0; i < CLIENT_AREA_SIZE; i++)
                {
                    lvarGetJson.json[i] = 0;
                }
                DATA_REQUESTS count = DATA_REQUESTS.READ_JSON_DATA_GET_BASE;
                for (CLIENT_DATA_AREAS cda = CLIENT_DATA_AREAS.JSON_GET_CLIENT_AREA_BASE; cda <= CLIENT_DATA_AREAS.JSON_GET_CLIENT_AREA_END; cda++)
                {
                    // Each get area is blanked and then requested every visual frame, but only
                    // when it changes. Request ids run in step with area ids, so area 10 answers
                    // as request 10 and area 19 as request 19.
                    Sim.SetClientData(cda, DEFINITIONS.JSON_STRING, SIMCONNECT_CLIENT_DATA_SET_FLAG.DEFAULT, lvarGetJson);
                    Sim.RequestClientData(cda, count, DEFINITIONS.JSON_STRING, SIMCONNECT_CLIENT_DATA_PERIOD.VISUAL_FRAME, SIMCONNECT_CLIENT_DATA_REQUEST_FLAG.CHANGED);
                    count++;

                }

                lvarSetJson.json = new byte[CLIENT_AREA_SIZE];
                for (int i = 0; i < CLIENT_AREA_SIZE; i++)
                {
                    lvarSetJson.json[i] = 0;
                }
                Sim.SetClientData(CLIENT_DATA_AREAS.JSON_SET_CLIENT_AREA, DEFINITIONS.JSON_STRING, SIMCONNECT_CLIENT_DATA_SET_FLAG.DEFAULT, lvarSetJson);
                // The set area is watched the same way. The changes it reports are how
                // WriteLVarsSet learns when it may write the next batch.
                Sim.RequestClientData(CLIENT_DATA_AREAS.JSON_SET_CLIENT_AREA, DATA_REQUESTS.READ_JSON_DATA_SET, DEFINITIONS.JSON_STRING, SIMCONNECT_CLIENT_DATA_PERIOD.VISUAL_FRAME, SIMCONNECT_CLIENT_DATA_REQUEST_FLAG.CHANGED);

                ClearToWriteLvars = true;
            }
            catch (Exception ex)
            {
                // Could not go into simulation mode
                profile.logIt("Exception in initDataRequest" + ex.Message);
                profile.logIt(ex.StackTrace);
            }
        }

        /// <summary>
        /// Registers T as the type that client data for dwID is unmarshalled into. It is skipped
        /// when the wrapper holds no connection object.
        /// </summary>
        public void RegisterClientDataDefineStruct<T>(Enum dwID)
        {
            if (Sim.Connect != null)
            {
                Sim.Connect.RegisterStruct<SIMCONNECT_RECV_CLIENT_DATA, T>(dwID);
            }
        }

        /// <summary>
        /// Repacks the whole watch list whenever it has changed. Variables are added one by one to
        /// a batch whose ASCII JSON must fit in CLIENT_AREA_SIZE; when it no longer fits, the last
        /// variable starts a new batch in the next area. If five variables fit but the sixth does
        /// not, area 10 gets five and area 11 starts with the sixth.
        /// </summary>
        private void WriteLVarsGet()
        {
            try
            {
                if (lVarGetComm.HasChanged())
                {
                    // Counts are rebuilt from scratch, and the imbalance flag is cleared because
                    // every area is about to be rewritten.
                    cdaCounter.Clear();
                    cdaImbalance = false;
                    CLIENT_DATA_AREAS cda = CLIENT_DATA_AREAS.JSON_GET_CLIENT_AREA_BASE;
                    LVarGetCommObject localGetVarComm = new LVarGetCommObject();
                    foreach (SimVar var in lVarGetComm.lvars)
                    {
                        // Init the LAAO Variables with the current value so that there is no blinking of the displays
                        if (MainWindow.LocalVariables.ContainsKey(var.var))
                        {
                            var.value = MainWindow.LocalVariables[var.var].dVal;
                        }
                        else
                        {
                            MainWindow.LocalVariables.Add(var.var, new LVarValue(var.value));
                        }
                        localGetVarComm.AddVar(var);
                        // The batch is serialized again after each addition, so the check uses the
                        // exact byte length that WriteGetStructure will write.
                        if (Encoding.ASCII.GetBytes(JsonConvert.SerializeObject(localGetVarComm, new DoubleJsonConverter())).Length > CLIENT_AREA_SIZE)
                        {
                            localGetVarComm.RemoveLastVar();
                            WriteGetStructure(localGetVarComm, cda);
                            cdaCounter.Add(cda, localGetVarComm.lvars.Count);
                            localGetVarComm = new LVarGetCommObject();
                            localGetVarComm.AddVar(var);
                            cda++;
                        }
                        // Only areas 10 to 19 exist. Running past the last one is logged and the
                        // loop stops, so later variables are not packed.
                        if (cda > CLIENT_DATA_AREAS.JSON_GET_CLIENT_AREA_END)
                        {
                            profile.logIt("Lvar read overflow");
                            break;
                        }
                    }
                    // Writes the final, partly filled batch and records its count.
                    if (localGetVarComm.HasLvars())
                    {
                        cdaCounter.Add(cda, localGetVarComm.lvars.Count);
                        WriteGetStructure(localGetVarComm, cda);
                    }

                    lvarGetJson.json = new byte[CLIENT_AREA_SIZE];
                    for (int i = 0; i < CLIENT_AREA_SIZE; i++)
                    {
                        lvarGetJson.json[i] = 0;
                    }
                    // Steps past the last area written and blanks every area after it, so a
                    // shorter list leaves no old variables in areas it no longer uses.
                    cda++;
                    for (; cda <= CLIENT_DATA_AREAS.JSON_GET_CLIENT_AREA_END; cda++)
                    {
                        Sim.SetClientData(cda, DEFINITIONS.JSON_STRING, SIMCONNECT_CLIENT_DATA_SET_FLAG.DEFAULT, lvarGetJson);

                    }
                }
            }
            catch (Exception ex)
            {
                profile.logIt("SH getLvars " + ex.Message);
                profile.logIt(ex.StackTrace);
            }
        }

        /// <summary>
        /// Writes one batch as ASCII JSON padded with zeros to the full area size. The JSON must
        /// already fit, because CopyTo throws when the source is longer than the buffer.
        /// </summary>
        private void WriteGetStructure(LVarGetCommObject localGetVarComm, CLIENT_DATA_AREAS cda)
        {
            string s = JsonConvert.SerializeObject(localGetVarComm, new DoubleJsonConverter());
            byte[] b = Encoding.ASCII.GetBytes(s);
            caJsonStruct struct1 = new caJsonStruct();
            struct1.json = new byte[CLIENT_AREA_SIZE];
            for (int i = 0; i < CLIENT_AREA_SIZE; i++)
            {
                struct1.json[i] = 0;
            }
            b.CopyTo(struct1.json, 0);
            Sim.SetClientData(cda, DEFINITIONS.JSON_STRING, SIMCONNECT_CLIENT_DATA_SET_FLAG.DEFAULT, struct1);
        }

        /// <summary>
        /// Blanks all ten get areas. ButtonDisconnect_Click calls it before disposing, so the areas
        /// no longer list any variables.
        /// </summary>
        private void ClearWriteStructures()
        {
            lvarGetJson.json = new byte[CLIENT_AREA_SIZE];
            for (int i = 0; i < CLIENT_AREA_SIZE; i++)
            {
                lvarGetJson.json[i] = 0;
            }
            for (CLIENT_DATA_AREAS cda = CLIENT_DATA_AREAS.JSON_GET_CLIENT_AREA_BASE; cda <= CLIENT_DATA_AREAS.JSON_GET_CLIENT_AREA_END; cda++)
            {
                Sim.SetClientData(cda, DEFINITIONS.JSON_STRING, SIMCONNECT_CLIENT_DATA_SET_FLAG.DEFAULT, lvarGetJson);
            }
        }

        /// <summary>
        /// Sends one batch through the set area and keeps the rest queued. ClearToWriteLvars is
        /// cleared first and set again only when the area reads back empty, so batches go one at a
        /// time. Variables, then key events, then scripts are taken in order while an estimated
        /// length stays within CLIENT_AREA_SIZE minus 100.
        /// </summary>
        private void WriteLVarsSet()
        {
            try
            {
                ClearToWriteLvars = false;
                LVarCommObject localSetVarComm = new LVarCommObject();
                int length = 0;
                int sentVars = 0;
                int sentKeys = 0;
                int sentScripts = 0;
                if (lVarSetComm.HasLvars())
                {
                    // A write to a mapped local variable since the last batch adds the trigger
                    // write to the queue before the batch is built.
                    if (addBvarTrigger)
                    {
                        addBvarTrigger = false;
                        lVarSetComm.ForceAddVar(bvarMapTrigger);
                    }
                    foreach (SimVar var in lVarSetComm.lvars)
                    {
                        // Stops at the first variable that would pass the limit, which keeps the
                        // order: with 7300 estimated bytes used, a 120-byte item does not fit
                        // because 7420 is over 7404, so it and all later variables wait for the
                        // next batch.
                        if (length + var.length() > (CLIENT_AREA_SIZE-100))
                        {
                            break;
                        }
                        localSetVarComm.ForceAddVar(var);
                        length += var.length();
                        sentVars++;
                    }
                }
                if (lVarSetComm.keyevents != null)
                {
                    foreach (KeyEvent kv in lVarSetComm.keyevents)
                    {
                        // Size estimate as for a SimVar: both numbers as text plus 24 characters.
                        int kvLength = kv.evt.ToString().Length + kv.toset.ToString().Length + 24;
                        if (length + kvLength > (CLIENT_AREA_SIZE-100))
                        {
                            break;
                        }
                        localSetVarComm.AddKeyEvent(kv);
                        length += kvLength;
                        sentKeys++;
                    }
                }
                if (lVarSetComm.HasScripts())
                {
                    foreach (WebAPI.JSON.Script script in lVarSetComm.scripts)
                    {
                        if (length + script.length() > (CLIENT_AREA_SIZE-100))
                        {
                            // A script that can never fit is dropped, so it does not hold back
                            // every later script.
                            if (script.length() > (CLIENT_AREA_SIZE-100))
                            {
                                // Counting the oversized script as sent makes the RemoveRange
                                // below drop it from the queue, although it never goes into a
                                // batch.
                                sentScripts++;
                            }
                            break;
                        }
                        localSetVarComm.AddScript(script);
                        length += script.length();
                        sentScripts++;
                    }
                }

                // With nothing in the batch no write happens and ClearToWriteLvars stays false.
                // The timer sets it again after six ticks that find queued data.
                if (length > 0)
                {
                    // Serialized with default settings, not DoubleJsonConverter as in the get
                    // areas, then padded with zeros like every other area.
                    String s = JsonConvert.SerializeObject(localSetVarComm);
                    byte[] b = Encoding.ASCII.GetBytes(s);
                    caJsonStruct struct1 = new caJsonStruct();
                    struct1.json = new byte[CLIENT_AREA_SIZE];
                    for(int i = 0; i < CLIENT_AREA_SIZE; i++)
                    {
                        struct1.json[i] = 0;
                    }
                    b.CopyTo(struct1.json, 0);
                    Sim.SetClientData(CLIENT_DATA_AREAS.JSON_SET_CLIENT_AREA, DEFINITIONS.JSON_STRING, SIMCONNECT_CLIENT_DATA_SET_FLAG.DEFAULT, struct1);
                    // Only what was sent leaves the queue; the rest goes with the next write.
                    if (lVarSetComm.HasLvars())
                        lVarSetComm.lvars.RemoveRange(0, sentVars);
                    if (lVarSetComm.keyevents != null)
                        lVarSetComm.keyevents.RemoveRange(0, sentKeys);
                    if (lVarSetComm.HasScripts())
                        lVarSetComm.scripts.RemoveRange(0, sentScripts);
                }
            }
            catch (Exception ex)
            {
                // On failure the flag is set back, so the next tick tries to write again.
                this.ClearToWriteLvars = true;
                profile.logIt("SH setLvars " + ex.Message);
                profile.logIt(ex.StackTrace);
            }
        }

        // Receive client data
        private void Simconnect_OnRecvClientData(Microsoft.FlightSimulator.SimConnect.SimConnect sender, SIMCONNECT_RECV_CLIENT_DATA data)
        {
            // Handles readbacks of the JSON areas and of the ELDADEX block. A get-area reply
            // counts only if its request id is in the range 10 to 19 and the area has an entry in
            // cdaCounter. Replies for areas not filled in the current round are ignored.
            try
            {
                if (data.dwRequestID >= (uint)DATA_REQUESTS.READ_JSON_DATA_GET_BASE
                && data.dwRequestID <= (uint)DATA_REQUESTS.READ_JSON_DATA_GET_END
                && cdaCounter.ContainsKey((CLIENT_DATA_AREAS)data.dwRequestID))
                {
                    try
                    {

                        // The reply arrives as caJsonStruct because of the registration in
                        // InitDataRequest. The zero padding is trimmed before parsing, because the
                        // JSON parser cannot take trailing zero bytes.
                        caJsonStruct struct1 = (caJsonStruct)data.dwData[0];
                        LVarCommObject lvarComm = JsonConvert.DeserializeObject<LVarCommObject>(System.Text.Encoding.ASCII.GetString(struct1.json).Trim('\0'));
                        if (lvarComm != null)
                        {
                            if (lvarComm.HasLvars())
                            {
                                foreach (SimVar var in lvarComm.GetLVars())
                                {
                                    if (MainWindow.LocalVariables.ContainsKey(var.var))
                                    {
                                        // Only changed values are written, so entries whose value
                                        // is unchanged are not written.
                                        if (MainWindow.LocalVariables[var.var].dVal != var.value)
                                        {
                                            MainWindow.LocalVariables[var.var].dVal = var.value;
                                        }
                                    }
                                    else
                                    {
                                        MainWindow.LocalVariables.Add(var.var, new LVarValue(var.value));
                                    }
                                }
                                // A count different from what WriteLVarsGet put in this area sets
                                // cdaImbalance. The timer's next tick then rewrites all get areas.
                                if (lvarComm.lvars.Count != cdaCounter[(CLIENT_DATA_AREAS)data.dwRequestID])
                                {
                                    cdaImbalance = true;
                                }
                            }
                        }
                    }
                    catch
                    {
                    }
                    return;
                }

                DATA_REQUESTS rq = (DATA_REQUESTS)data.dwRequestID;
                switch (rq)
                {
                    // The set area reports every change. Only a readback that parses and holds no
                    // data reopens writing. The echo of this client's own batch still holds data
                    // and leaves the flag cleared.
                    case DATA_REQUESTS.READ_JSON_DATA_SET:
                        try
                        {
                            caJsonStruct knockback1 = (caJsonStruct)data.dwData[0];
                            LVarCommObject knockback =  JsonConvert.DeserializeObject<LVarCommObject>(Encoding.ASCII.GetString(knockback1.json).Trim('\0'));
                            if (knockback != null)
                            {
                                if (!knockback.HasData())
                                {
                                    ClearToWriteLvars = true;
                                }
                            }
                        }
                        catch
                        {

                        }
                        break;
                    // Casts to the structure type chosen in ProcessAutoScript. With NONE no case
                    // matches and eldadexStruct keeps its previous value.
                    case DATA_REQUESTS.READ_ELDADEX_DATA:
                        switch (currentEldadexType)
                        {
                            case ELDADEX_TYPE.B737NGX:
                                eldadexStruct = (Eldadex737NGXEventList.ELDADEX_Datastruct)data.dwData[0];
                                break;
                            case ELDADEX_TYPE.B737NG3:
                                eldadexStruct = (Eldadex737NG3EventList.ELDADEX_Datastruct)data.dwData[0];
                                break;
                            case ELDADEX_TYPE.B777X:
                                eldadexStruct = (Eldadex777EventList.ELDADEX_Datastruct)data.dwData[0];
                                break;
                            case ELDADEX_TYPE.B747QOTS:
                                eldadexStruct = (Eldadex747EventList.ELDADEX_Datastruct)data.dwData[0];
                                break;
                        }

                        // Keys that start with (ELDADEX: and do not contain reserved are matched
                        // by reflection to public fields of the structure. A bracketed number
                        // selects an element of an array field.
                        foreach (string var in this.lVarKeys)
                        {
                            if (var.StartsWith("(ELDADEX:") && !var.Contains("reserved"))
                            {
                                try
                                {
                                    string varname = var.Substring(6, var.Length - 7); // (ELDADEX: varbasename)
                                    int index = -1;
                                    if (varname.Contains("["))
                                    {
                                        index = Int32.Parse(varname.Substring(varname.IndexOf("[") + 1, varname.IndexOf("]") - varname.IndexOf("[") - 1)); // (ELDADEX: varbasename[index])
                                        varname = varname.Substring(0, varname.IndexOf("["));
                                    }
                                    // Finds field by name       
                                    System.Reflection.FieldInfo info = eldadexStruct.GetType().GetField(varname);
                                    if (info != null)
                                    {
                                        if (info.FieldType.IsArray)
                                        {
                                            System.Array arrVal = (System.Array)info.GetValue(eldadexStruct);
                                            if (arrVal != null) 
                                            {
                                                // The indexer expects the key to exist. Keys come
                                                // from lVarKeys, which mirrors LocalVariables, and
                                                // any failure is caught per variable, so one bad
                                                // entry does not stop the others.
                                                MainWindow.LocalVariables[var].dVal = Convert.ToDouble(arrVal.GetValue(index));                                             
                                            }
                                        }
                                        else
                                        {
                                            object temp = info.GetValue(eldadexStruct);
                                            if (temp != null)
                                            {
                                                MainWindow.LocalVariables[var].dVal = Convert.ToDouble(temp);
                                            }
                                        }
                                    }
                                }
                                catch
                                { }
                            }
                        }
                        break;
                }
            }
            catch
            {

            }
        }

        // Receive Data (Float)
        private void simconnect_OnRecvSimobjectData(Microsoft.FlightSimulator.SimConnect.SimConnect sender, SIMCONNECT_RECV_SIMOBJECT_DATA data)
        {
            // Receives tagged snapshots. INIT_DATA_STRUCTURE and TEST_SCRIPT replace sus, and
            // READ_STRING_VARIABLES replaces strSus. PROCESS_SCRIPTS replaces sus, publishes
            // values to the web API and observer, then runs every queued script against the new
            // values. dataType only labels the log line.
            string dataType = "root";
            try
            {
                DATA_REQUESTS rq = (DATA_REQUESTS)data.dwRequestID;
                switch (rq)
                {
                    case DATA_REQUESTS.INIT_DATA_STRUCTURE:
                        sus = (variableDataStruct)data.dwData[0];
                        break;
                    case DATA_REQUESTS.READ_STRING_VARIABLES:
                        strSus = (variableStrDataStruct)data.dwData[0];
                        break;
                    case DATA_REQUESTS.TEST_SCRIPT:
                        sus = (variableDataStruct)data.dwData[0];
                        // Test scripts run in the order they were added, with the debug display,
                        // on the values that just arrived.
                        while (testScripts.Count > 0)
                        {
                            ProcessScript(new ScriptCall(testScripts[0]), true);
                            testScripts.RemoveAt(0);
                        }
                        break;
                    case DATA_REQUESTS.PROCESS_SCRIPTS:
                        sus = (variableDataStruct)data.dwData[0];
                        if (MainWindow.Instance.webApiHandler != null)
                        {
                            webDataStruct wds = new webDataStruct();
                            // Copies the first N snapshot entries with their tag ids, N being the
                            // number of registered numeric get variables. Receivers match values
                            // by id rather than by position.
                            int count = scriptVariableGetList.Count;
                            wds.dVars = new SingleVar[count];
                            for (int i = 0; i < count; i++)
                            {
                                wds.dVars[i].id = sus.vars[i].id;
                                wds.dVars[i].value = sus.vars[i].value;
                            }
                            // String values are added only once a string variable is registered
                            // and a string snapshot has arrived.
                            if (strSus.vars != null && currentStringVarTag > 0)
                            {
                                count = scriptVariableStringGetList.Count;
                                wds.sVars = new SingleStrVar[count];
                                for (int i = 0; i < count; i++)
                                {
                                    wds.sVars[i].id = strSus.vars[i].id;
                                    wds.sVars[i].value = strSus.vars[i].value;
                                }
                            }
                            if (MainWindow.Instance.webApiHandler != null)
                            {
                                // Setting the reset event wakes whoever waits for this queue, so
                                // the consumer need not poll.
                                MainWindow.Instance.webApiHandler._SusQueue.Enqueue(wds);
                                WebAPIAjaxServer.autoResetEvent.Set();
                            }
                        }

                        if (MainWindow.Instance.variableObserver != null)
                        {
                            webDataStruct wdsObs = new webDataStruct();
                            int count = scriptVariableGetList.Count;
                            wdsObs.dVars = new SingleVar[count];
                            for (int i = 0; i < count; i++)
                            {
                                wdsObs.dVars[i].id = sus.vars[i].id;
                                wdsObs.dVars[i].value = sus.vars[i].value;
                            }
                            if (strSus.vars != null && currentStringVarTag > 0)
                            {
                                count = scriptVariableStringGetList.Count;
                                wdsObs.sVars = new SingleStrVar[count];
                                for (int i = 0; i < count; i++)
                                {
                                    wdsObs.sVars[i].id = strSus.vars[i].id;
                                    wdsObs.sVars[i].value = strSus.vars[i].value;
                                }
                            }
                            MainWindow.Instance.variableObserver._SusQueue.Enqueue(wdsObs);
                            VariableObserver.autoResetEvent.Set();
                        }
                        // Runs after sus is replaced, so each substitution in ProcessScript uses
                        // the values just received. Direct calls carry their own code, which is
                        // scanned first. Calls by id fetch their code from the profile, except
                        // AAO_CL_ ids, which only steer the running checklist.
                        while (_scriptFiFo.TryDequeue(out var script))
                        {
                            if (script.direct)
                            {
                                InitRemoteScriptCode(script.scriptCode);
                                ProcessScript(script, false);
                            }
                            else
                            {
                                if (script.scriptId.StartsWith("AAO_CL_"))
                                {
                                    // CHECKED ends the wait for confirmation so the next checklist
                                    // step can run. STOP also empties the checklist.
                                    if (script.scriptId.Equals("AAO_CL_CHECKED"))
                                    {
                                        waitingForConfirmation = false;
                                        waitingRepeatCounter = 0;
                                        lastChecklistCommand = null;
                                    }
                                    else if (script.scriptId.Equals("AAO_CL_STOP"))
                                    {
                                        checkListStack.Clear();
                                        waitingForConfirmation = false;
                                        waitingRepeatCounter = 0;
                                        lastChecklistCommand = null;
                                        }
                                }
                                else
                                {
                                    script.scriptCode = profile.GetScriptCode(script.scriptId);
                                    ProcessScript(script, false);
                                }
                            }
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                profile.logIt("simconnect_OnRecvSimobjectData " + dataType + " EXCEPTION!");
                profile.logIt(ex.GetType().ToString());
                profile.logIt(ex.Message);
                profile.logIt(ex.StackTrace);
            }
        }

        // Simconnect client will send a win event when the simulation start
        private void simconnect_OnRecvOpen(Microsoft.FlightSimulator.SimConnect.SimConnect sender, SIMCONNECT_RECV_OPEN data)
        {
        }

        // The case where the user closes the client
        private void simconnect_OnRecvQuit(Microsoft.FlightSimulator.SimConnect.SimConnect sender, SIMCONNECT_RECV data)
        {
            // Sim is cleared before Close, so Processing turns false and the closing path skips
            // disconnecting a connection the simulator already ended.
            Sim = null;
            Close();
        }

        private void simconnect_OnRecvEvent(SimConnect sender, SIMCONNECT_RECV_EVENT recEvent)
        {
            // Events in the listener band, 5000 up to but not including 7499, queue every code
            // line registered for them through LISTEN_FOR_K. The code runs with the next
            // PROCESS_SCRIPTS snapshot. Of the other events only PAUSE is acted on.
            if (recEvent.uEventID >= (uint)EVENTS.LISTEN_TO_EVENT_BASE && recEvent.uEventID < (uint)EVENTS.LISTEN_TO_EVENT_END)
            {
                EVENTS eid = (EVENTS)recEvent.uEventID;
                if (mapListenerToCode.TryGetValue(eid, out List<string> codes))
                {
                    foreach (string code in codes)
                    {
                        _scriptFiFo.Enqueue(new ScriptCall(code));
                    }
                }
                return;
            }


            switch ((EVENTS)recEvent.uEventID)
            {
                case EVENTS.PAUSE:
                    // dwData 1 means paused. Any other value clears the flag.
                    if (recEvent.dwData == 1)
                    {
                        simpaused = true;
                    }
                    else
                    {
                        simpaused = false;
                    }
                    break;
                default: break;
            }
        }

        // SimConnect exception handler
        private void simconnect_OnRecvException(Microsoft.FlightSimulator.SimConnect.SimConnect sender, SIMCONNECT_RECV_EXCEPTION data)
        {
            // The first exception after PrepareErrorBaseline is taken as the baseline. Its send id
            // is stored so later logs print errloc, each error's send id relative to it.
            if (forceError)
            {
                forceError = false;
                forceErrorSendId = data.dwSendID;
                return;
            }

            // Code 32 is dropped without logging or counting.
            if (data.dwException == 32)
            {
                return;
            }
            // Code 25 while an ELDADEX type is active turns ELDADEX reading off, so
            // ProcessAutoScript no longer requests the block. The code is then counted like any
            // other.
            if(data.dwException == 25 && currentEldadexType != ELDADEX_TYPE.NONE)
            {
                currentEldadexType = ELDADEX_TYPE.NONE;
            }
            // Repeats of a code already seen: every 20th is logged, state 1 is reported at 50 and
            // state 2 at 250. From the 301st occurrence on, each one disconnects and connects
            // again.
            if (exCounter.TryGetValue(data.dwException, out int counter))
            {
                counter++;
                if (counter % 20 == 0)
                {
                    profile.logIt("SH: Exception received: " + data.dwException.ToString() + " counting " + counter.ToString());
                }
                if (counter == 50)
                {
                    this.errorState = true;
                    MainWindow.Instance._ModuleAlive.Enqueue(new ModuleState(AAO_MODULES.SCRIPT_HANDLER, 1));
                }
                if (counter == 250)
                {
                    this.errorState = true;
                    MainWindow.Instance._ModuleAlive.Enqueue(new ModuleState(AAO_MODULES.SCRIPT_HANDLER, 2));
                }
                if (counter > 300)
                {
                    ButtonDisconnect_Click(null, null);
                    ButtonConnect_Click(null, null);
                }
                exCounter[data.dwException] = counter;
                return;
            }


            // First occurrence only. Code 19 dumps every registered get key with its tag and every
            // set key with its definition id. Other codes log their send id and errloc.
            if (data.dwException == 19)
            {
                profile.logIt("SH: Exception received: Invalid Simulator Variable - from send id " + data.dwSendID.ToString() + " errloc " + (data.dwSendID - forceErrorSendId).ToString());
                foreach (string s in scriptVariableGetList.Keys)
                {
                    profile.logIt(s + " " + scriptVariableGetList[s].ToString());
                }
                foreach (string s in scriptVariableSetList.Keys)
                {
                    profile.logIt(s + " " + scriptVariableSetList[s].ToString());
                }
            }
            else
            {
                profile.logIt("SH: Exception received: " + data.dwException.ToString() + " from send id " + data.dwSendID.ToString() + " errloc " + (data.dwSendID - forceErrorSendId).ToString());
            }
            // Repeats take the counting path above, so Add sees each code only once.
            exCounter.Add(data.dwException, 1);

        }

        ///<summary>
        /// Shuts down this app
        ///</summary>
        private void ButtonClose_Click(object sender, RoutedEventArgs e)
        {
            // Stops the script timer, cancels sounds and disconnects, then deletes every user
            // environment variable that CreateWinVar created; setting one to null removes it.
            // Close is called only when there is a sender, because WindowClosing passes null.
            autoscriptTimer.Stop();
            ClearMediaPlayers();

            if (Sim != null)
            {
                this.ButtonDisconnect_Click(null, null);
            }
            if(sender != null)
            {
                Close();
            }
            foreach (string v in this.environmentVariables)
            {
                try
                {
                    Environment.SetEnvironmentVariable(v, null, EnvironmentVariableTarget.User);
                }
                catch
                {
                }
            }
        }

        private void ClearMediaPlayers()
        {
            // Cancelling a token ends the awaited delay in PlayAudioAsync or PlayAudioLoopAsync,
            // whose finally blocks stop and close the players.
            foreach (var player in mediaPlayers.Values)
            {
                try
                {
                    player.Cancel();
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message + ex.StackTrace);
                }
            }
            mediaPlayers.Clear();
        }
        ///<summary>
        /// Connect/Disconnect with SimConnect
        ///</summary>
        private void ButtonConnect_Click(object sender, RoutedEventArgs e)
        {
            // Toggles: with no connection it starts the retry timer and tries once at once,
            // otherwise it disconnects.
            if (Sim == null)
            {
                connectionTimer.Start();
                this.connectionTimer_Tick(null, null);
            }
            else
            {
                connectionTimer.Stop();
                this.ButtonDisconnect_Click(null, null);
            }
        }

        ///<summary>
        /// Disconnects from FSX/Prepar3D
        ///</summary>
        private void ButtonDisconnect_Click(object sender, RoutedEventArgs e)
        {
            // Stops both loops, blanks the get areas and disposes the wrapper. It then empties the
            // pending script queue and every id map and counter, so the next connection hands out
            // definition, event and listener ids from their bases again. Bindings held in
            // EventAssignmentCache are cleared with them.
            connectionTimer.Stop();
            autoscriptTimer.Stop();
            if (Sim != null)
            {
                try
                {
                    ClearWriteStructures();
                    Sim.Dispose();
                }
                catch
                {
                }
                Sim = null;
            }
            EventAssignmentCache.Instance.ClearCache();
            // Empties the queue. Scripts queued for the old connection are dropped rather than run
            // later.
            while(_scriptFiFo.TryDequeue(out ScriptCall sc))
            {

            }
            scriptVariableGetList.Clear();
            scriptVariableSetList.Clear();
            scriptKeyEventsList.Clear();
            checkedScripts.Clear();
            mapEvtToListener.Clear();
            mapListenerToCode.Clear();
            mapScriptToCode.Clear();
            mapScriptToResult.Clear();
            currentDef = DEFINITIONS.ASSIGNED_VARIABLE_BASE;
            currentEvent = EVENTS.ASSIGNED_EVENT_BASE;
            currentEventListener = EVENTS.LISTEN_TO_EVENT_BASE;
            currentVarTag = 0;
            CloseTTS();
        }

        #endregion

        #region Message Processing

        private void ProcessScript(ScriptCall script, bool debugWindow)
        {
            // Set only on the SIMPROC path.
            bool cleared = false;
            try
            {

                // Intercept Event Handler Registration
                if (script.scriptCode.StartsWith("(LISTEN_FOR") || script.scriptCode.Contains("<Macro"))
                {
                    return;
                }
                if (script.scriptCode.StartsWith("["))
                {
                    // A line starting with [ runs as a one-line conversation, keyed by the number
                    // of conversations open, and counted in (L:IMMEDIATECONV). The timer evaluates
                    // its condition like any conversation step.
                    Conversation conv = new Conversation();
                    conv.stack.Add(script.scriptCode);
                    conv.varKey = "(L:IMMEDIATECONV)";
                    if(!MainWindow.LocalVariables.ContainsKey(conv.varKey))
                    {
                        MainWindow.LocalVariables.Add(conv.varKey, new LVarValue(1));
                    }
                    conversationStack.Add("immediate.conv." + conversationStack.Count.ToString(), conv);
                    return;
                }
                string rpnCode = script.scriptCode;


                // The full text including the marker is remembered, so the same one-shot text runs
                // once until InitScripts or ClearScripts empties oneShotScripts. Different texts
                // are separate one-shots.
                if (rpnCode.EndsWith("(ONESHOT)"))
                {
                    // Abort if script is triggered for oneshot event
                    if (oneShotScripts.Contains(rpnCode))
                    {
                        return;
                    }
                    oneShotScripts.Add(rpnCode);
                    rpnCode = (script.scriptCode.Replace("(ONESHOT)", ""));
                }

                // MIDI lines are handed whole to MainWindow's MIDI queue and get no substitution.
                if (rpnCode.StartsWith("(MIDI:"))
                {
                    MidiEvent ev = new MidiEvent(rpnCode);
                    MainWindow.Instance.EnqueueMIDIEvent(ev);
                    return;
                }
                if (rpnCode.StartsWith("EXEC:"))
                {
                    // The text up to the first comma is the program and the text after it the
                    // arguments. With more than one comma nothing is started.
                    string[] parts = rpnCode.Substring(5, rpnCode.Length - 5).Split(',');
                    if (parts.Length == 1)
                    {
                        System.Diagnostics.Process.Start(parts[0]);
                    }
                    else if (parts.Length == 2)
                    {
                        System.Diagnostics.Process.Start(parts[0], parts[1]);
                    }
                    return;
                }

                // Test for Local Variables (placeholder is @variablename)
                foreach (string key in lVarKeys)
                {
                    // Keys without a comma are plain names such as (L:Gear). Substring(3, Length -
                    // 4) strips the three-character prefix and the closing bracket, so (L:Gear)
                    // matches @Gear, which is replaced by the value, strings unquoted.
                    if (!key.Contains(","))
                    {
                        string markupKey = "@" + key.Substring(3, key.Length - 4);
                        if (rpnCode.Contains(markupKey))
                        {
                            LVarValue val = MainWindow.LocalVariables[key];
                            if (val.strVal != null)
                            {
                                rpnCode = rpnCode.Replace(markupKey, val.strVal);
                            }
                            else
                            {
                                rpnCode = rpnCode.Replace(markupKey, val.dVal.ToString(CultureInfo.InvariantCulture));
                            }
                        }
                    }
                }

                // the max replcements is set to 256
                for (int i=0; rpnCode.Contains("@") && i < 256; i++)
                {
                    foreach(string macro in scriptMacros.Keys)
                    {
                        rpnCode = rpnCode.Replace("@" + macro, scriptMacros[macro]);
                    }
                }


                // Test if there is a WINVAR
                int winvarpos = rpnCode.IndexOf("(WINVAR:");
                // Each (WINVAR:name) becomes the user environment value in single quotes. A
                // missing name is created with INIT in the background and reads as empty for now.
                // The search restarts at the same position, because the quote now stands there.
                while (winvarpos >= 0)
                {
                    int pos2 = rpnCode.IndexOf(")", winvarpos);
                    string winVar = rpnCode.Substring(winvarpos, pos2 - winvarpos + 1);
                    string winVarName = rpnCode.Substring(winvarpos + 8, pos2 - winvarpos - 8);
                    string vwinVarName = Environment.GetEnvironmentVariable(winVarName, EnvironmentVariableTarget.User);
                    if (vwinVarName == null)
                    {
                        CreateWinVar(winVarName);
                        vwinVarName = "";
                    }
                    rpnCode = rpnCode.Replace(winVar, "'" + vwinVarName + "'");
                    winvarpos = rpnCode.IndexOf("(WINVAR:", winvarpos);
                }

                // Test for Waiting or splitting commands
                int waitpos = rpnCode.IndexOf("(SLEEP:");
                if (waitpos < 0)
                {
                    waitpos = rpnCode.IndexOf("(SPLIT:");
                }
                if (waitpos >= 0)
                {
                    int pos2 = rpnCode.IndexOf(")", waitpos);
                    // The argument is in milliseconds, default 100. With low|high the wait is
                    // random, low inclusive and high exclusive, so (SLEEP:200|400) waits 200 to
                    // 399 ms. If the argument fails to parse, the rest is not queued, but the part
                    // before the marker still runs.
                    int waitsteps = 100;
                    try
                    {
                        string waitStr = rpnCode.Substring(waitpos + 7, pos2 - waitpos - 7);
                        if (waitStr.IndexOf("|") > 0)
                        {
                            string[] waitparts = waitStr.Split('|');

                            int low = int.Parse(waitparts[0]);
                            int high = int.Parse(waitparts[1]);

                            waitsteps = rnd.Next(low, high);
                        }
                        else
                        {
                            waitsteps = int.Parse(waitStr);
                        }

                        PausedScript wscr = new PausedScript();
                        // Stores an absolute due time in ticks, which the timer compares with
                        // DateTime.Now.Ticks.
                        wscr.triggerAtTicks = DateTime.Now.AddMilliseconds(waitsteps).Ticks;
                        wscr.code = rpnCode.Substring(pos2 + 1).Trim();
                        if (wscr.code.Length > 0)
                        {
                            pausedScripts.Add(wscr);
                        }
                    }
                    catch
                    {
                    }

                    // Only the part before the marker runs now. If nothing precedes the marker the
                    // script ends here.
                    rpnCode = rpnCode.Substring(0, waitpos).Trim();
                    if (rpnCode.Length == 0)
                    {
                        return;
                    }

                }

                // SIMPROC code has its prefix removed and is queued as a script for the set area.
                // It goes out with the next WriteLVarsSet without the variable substitution below.
                if (rpnCode.StartsWith("SIMPROC:") || (rpnCode.StartsWith("(SIMPROC)")))
                {
                    WebAPI.JSON.Script simScript = new WebAPI.JSON.Script();
                    if (rpnCode.StartsWith("SIMPROC:"))
                    {
                        simScript.code = rpnCode.Substring(8);
                    }
                    else if (rpnCode.StartsWith("(SIMPROC)"))
                    {
                        simScript.code = rpnCode.Substring(9);
                    }
                    else
                    {
                        simScript.code = rpnCode;
                    }
                    lVarSetComm.AddScript(simScript);
                    cleared = true;
                    return;
                }
                // The first time this exact text is seen, its variables are registered, which also
                // requests a new snapshot. The substitutions below use the values already held.
                if (!checkedScripts.Contains(rpnCode))
                {
                    checkedScripts.Add(rpnCode);
                    try
                    {
                        ParseVariables(rpnCode);
                    }
                    catch
                    {

                    }
                }

                bool hasVariable = false;
                string source = "";

                // Each registered key is replaced as literal text with its snapshot value, using
                // the invariant culture so decimals use a dot for the RPN parser.
                foreach (string key in scriptVariableGetList.Keys)
                {
                    if (rpnCode.Contains(key))
                    {
                        hasVariable = true;
                        uint varIndex = scriptVariableGetList[key];
                        double val = GetValueFromSus(varIndex);
                        rpnCode = rpnCode.Replace(key, val.ToString(CultureInfo.InvariantCulture));
                    }
                }

                foreach (string key in scriptVariableStringGetList.Keys)
                {
                    if (rpnCode.Contains(key))
                    {
                        hasVariable = true;
                        uint varIndex = scriptVariableStringGetList[key];
                        // String values are quoted so the parser takes them as one string.
                        string val = "'" + GetStringValueFromSus(varIndex) + "'";
                        rpnCode = rpnCode.Replace(key, val);
                    }
                }

                // add patch / adjustment value for machinesettings
                if (script.scriptId != null)
                {
                    string relvar = "(L:" + script.scriptId + ")";
                    rpnCode = rpnCode.Replace(relvar, script.scriptVarValue.ToString(CultureInfo.InvariantCulture));

                }

                foreach (string key in lVarKeys)
                {
                    if (rpnCode.Contains(key))
                    {
                        try
                        {
                            // Local variables replace their keys, strings quoted. Numeric keys
                            // with a unit, other than FPL_WP keys, are also put on the watch list,
                            // so their values keep being read.
                            hasVariable = true;
                            LVarValue val = MainWindow.LocalVariables[key];
                            if (val.strVal != null)
                            {
                                rpnCode = rpnCode.Replace(key, "'" + val.strVal + "'");
                            }
                            else
                            {
                                rpnCode = rpnCode.Replace(key, val.dVal.ToString(CultureInfo.InvariantCulture));
                            }

                            if (key.Contains(",") && !key.Contains(", String") && !key.Contains("FPL_WP")) // (L:A320_Neo_MCDU_1_LeftInput, string) (B:TOR_TO_Set_BBoxAngle_184") (A:LIGHT POTENTIOMETER:92, percent"
                            {
                                var svar = new SimVar();
                                svar.var = key;
                                lVarGetComm.AddVar(svar);
                            }
                        }
                        catch
                        {

                        }
                    }
                }

                // A remaining variable reference is a name not yet registered. It is registered
                // now, and this run ends rather than evaluating raw names.
                if (rpnCode.Contains("(L:") || rpnCode.Contains("(A:") || rpnCode.Contains("(E:") || rpnCode.Contains("(P:"))
                {
                    // this should not happen but we prepare to be sure
                    ParseVariables(rpnCode);
                    return;
                }

                // In debug runs with substitutions, the substituted code goes to the clipboard and
                // is shown for 5 seconds at the main window's position.
                if (debugWindow && hasVariable)
                {
                    source = rpnCode ?? "";
                    Clipboard.SetText(source);

                    TimedMessageBox tmb = new TimedMessageBox(source, 5, Colors.White, Colors.Black);
                    {
                        tmb.WindowStartupLocation = WindowStartupLocation.Manual; tmb.Top = profile.MainWindowTop; tmb.Left = profile.MainWindowLeft; tmb.Topmost = true;
                    }
                    tmb.Show();
                    if (cleared) return;
                }


                // Hack for nested InTogether Stuff
                int varcounter = 0;
                Dictionary<string, string> rpnVariableSubstitution = new Dictionary<string, string>();
                int pos = rpnCode.IndexOf("(>");
                int pos3 = -1;
                while (pos >= 0)
                {
                    pos3 = rpnCode.IndexOf(")", pos);
                    if (pos3 > pos)
                    {
                        string ting = rpnCode.Substring(pos, pos3 - pos + 1);
                        if (ting.Contains(", String") || ting.Contains("WINVAR"))
                        {
                            rpnVariableSubstitution.Add("(>R:assiStrvar" + (varcounter++).ToString() + ")", ting);
                        }
                        else if (ting.Contains("K:2:"))
                        {
                            rpnVariableSubstitution.Add("(>R:assiDualvar" + (varcounter++).ToString() + ")", ting);
                        }
                        else
                        {
                            rpnVariableSubstitution.Add("(>R:assivar" + (varcounter++).ToString() + ")", ting);
                        }
                    }
                    // The search continues after the closing bracket just found.
                    pos = rpnCode.IndexOf("(>", pos3);
                }
                foreach (string key in rpnVariableSubstitution.Keys)
                {
                    rpnCode = rpnCode.Replace(rpnVariableSubstitution[key], key);
                }

                // this is done after replacements
                try
                {

                    // ParseScript runs on the tokenized code. Its assignments are applied in list
                    // order below, and the entry named result is skipped.
                    List<RPNAssignment> assi = rPars.ParseScript(rpnCode);
                    double doubleresult = 0;

                    // In debug runs, rebuilds the assignments as readable value-target pairs and
                    // shows them under the first message when they differ from the substituted
                    // source.
                    if (debugWindow && assi.Count > 0)
                    {
                        string og = "";
                        foreach (RPNAssignment ra in assi)
                        {
                            if (!ra.varEvtId.Equals("result"))
                            {
                                if (ra.isAaoCommand)
                                {
                                    og = og + ra.varEvtId + " ";
                                }
                                else if (ra.varEvtId.Contains("assiStrvar"))
                                {
                                    og = og + ra.strValue + " " + rpnVariableSubstitution[ra.varEvtId] + " ";
                                }
                                else if (ra.varEvtId.Contains("assiDualvar"))
                                {
                                    og = og + ra.value.ToString(CultureInfo.InvariantCulture) + " " + ra.dualvalue.ToString(CultureInfo.InvariantCulture) + " " + rpnVariableSubstitution[ra.varEvtId] + " ";
                                }
                                else
                                {
                                    og = og + ra.value.ToString(CultureInfo.InvariantCulture) + " " + rpnVariableSubstitution[ra.varEvtId] + " ";
                                }

                            }
                        }
                        if (!og.Trim().Equals(source.Trim()) && og.Trim().Length > 0)
                        {
                            Clipboard.SetText(source + "\n\r" + og);
                            TimedMessageBox tmb = new TimedMessageBox(og ?? "", 5, Colors.White, Colors.Black);
                            {
                                tmb.WindowStartupLocation = WindowStartupLocation.Manual; tmb.Top = profile.MainWindowTop + tmb.Height; tmb.Left = profile.MainWindowLeft;
                            }
                            tmb.Show();
                        }
                    }



                    // An index loop, because a WAIT command takes over the remaining assignments
                    // and moves the index itself.
                    for (int i = 0; i < assi.Count; i++)
                    {

                        RPNAssignment a = assi[i];

                        if (!a.varEvtId.Equals("result"))
                        {
                            if (a.isAaoCommand)
                            {
                                //(WAIT:x): Wait variable amount of time (std rate = 100ms)
                                if (a.varEvtId.StartsWith("(WAIT:"))
                                {
                                    // Everything after WAIT is rebuilt as code, value followed by
                                    // the original target, and stored as a paused script. Then the
                                    // script returns. The values are not computed again later, so
                                    // the ones computed now are written when the wait ends.
                                    int waitsteps = 100;
                                    try
                                    {
                                        string waitStr = a.varEvtId.Substring(6, a.varEvtId.Length - 7);
                                        if (waitStr.IndexOf("|") > 0)
                                        {
                                            string[] waitparts = waitStr.Split('|');

                                            int low = int.Parse(waitparts[0]);
                                            int high = int.Parse(waitparts[1]);

                                            waitsteps = rnd.Next(low, high);
                                        }
                                        else
                                        {
                                            waitsteps = int.Parse(waitStr);
                                        }
                                        PausedScript wscr = new PausedScript();
                                        wscr.triggerAtTicks = DateTime.Now.AddMilliseconds(waitsteps).Ticks;
                                        wscr.code = "";
                                        i++;
                                        while (i < assi.Count)
                                        {
                                            a = assi[i++];
                                            if (a.isAaoCommand)
                                            {
                                                wscr.code = wscr.code + a.varEvtId + " ";
                                            }
                                            else
                                            {
                                                wscr.code += a.value.ToString() + " " + rpnVariableSubstitution[a.varEvtId] + " ";
                                            }
                                        }
                                        if (wscr.code.Length > 0)
                                        {
                                            wscr.code = wscr.code.Trim();
                                            pausedScripts.Add(wscr);
                                        }
                                    }
                                    catch
                                    {
                                    }
                                    return;
                                }

                                // Other commands run through ProcessCommand, by their prefix.
                                this.ProcessCommand(a.varEvtId);
                            }
                            else
                            {
                                // Values closer to zero than 1e-11 become exactly 0. Only an
                                // infinite value has an absolute value above double.MaxValue, so
                                // an infinite result is replaced with MaxValue.
                                doubleresult = a.value;

                                if (Math.Abs(doubleresult) < (double)0.00000000001)
                                {
                                    doubleresult = 0;
                                }
                                if (Math.Abs(doubleresult) > double.MaxValue)
                                {
                                    doubleresult = double.MaxValue;
                                }


                                string var = rpnVariableSubstitution[a.varEvtId];
                                // Index 3 being a colon separates targets with a one-letter
                                // prefix, such as (>L:, from longer ones such as (>MIDI:, (>BIP:
                                // and (>WINVAR:.
                                if (var[3] == ':')
                                {
                                    // L targets without a unit, or with a String unit, are written
                                    // only to the local cache. The key loses its >, so (>L:X)
                                    // updates (L:X). L targets with another unit fall through to
                                    // the set-area branch at the end.
                                    if (var.StartsWith("(>L:") && (!var.Contains(",") || var.Contains(", String")))
                                    {
                                        var revvar = var.Replace(">", "");
                                        // do not use assignment to make this work with local cached variables
                                        MainWindow.LocalVariables[revvar].dVal = doubleresult;
                                        if (var.Contains(", String"))
                                        {
                                            MainWindow.LocalVariables[revvar].strVal = a.strValue;
                                        }
                                    }
                                    else if (var.StartsWith("(>K:"))
                                    {
                                        // Check for LVar Commands
                                        int comma = var.IndexOf(",");
                                        // (>K:NAME, unit) names a key event looked up in
                                        // KeyEventList. A valid id, 0 or above, is queued for the
                                        // set area with the value rounded to the nearest int, ties
                                        // to even.
                                        if (comma > 0)
                                        {
                                            string kvar = var.Substring(4, comma - 4).Trim().ToUpper();
                                            KeyEvent kv = new KeyEvent();
                                            kv.evt = SimConnectDefinitions.KeyEventList.Instance.GetKeyEventId(kvar);
                                            if (kv.evt >= 0)
                                            {
                                                kv.toset = Convert.ToInt32(doubleresult);
                                                lVarSetComm.AddKeyEvent(kv);
                                            }
                                        }
                                        else
                                        {
                                            // Without a comma, |n repeats the event n times, so
                                            // (>K:FOO|3) sends FOO three times. A count that fails
                                            // to parse becomes 0, and nothing is sent.
                                            int count = 1;
                                            int intensifier = var.IndexOf("|");
                                            if (intensifier > 0)
                                            {
                                                string counterS = var.Substring(intensifier + 1).Replace(")", "");
                                                var = var.Substring(0, intensifier) + ")";
                                                int.TryParse(counterS, out count);
                                            }
                                            for (int repeat = 0; repeat < count; repeat++)
                                            {
                                                // K:2: events take two values. They are forwarded as
                                                // script text, first value, second value and target,
                                                // through the set area.
                                                if (var.StartsWith("(>K:2:"))
                                                {
                                                    WebAPI.JSON.Script ss = new WebAPI.JSON.Script();
                                                    ss.code = Convert.ToInt32(a.value).ToString() + " " + Convert.ToInt32(a.dualvalue).ToString() + " " + var;
                                                    lVarSetComm.AddScript(ss);

                                                }
                                                else
                                                {
                                                    // Strips (>K: and the closing bracket to get the
                                                    // event name.
                                                    string key2Event = var.Substring(4, var.Length - 5).Trim();

                                                    if (key2Event.StartsWith("AAO_"))
                                                    {
                                                        MainWindow.Instance.ProcessAaoVirtualEvent(key2Event);

                                                    }
                                                    else
                                                    {
                                                        // Events bound during scanning are sent with the
                                                        // value encoded as an unsigned 32-bit number. A name
                                                        // that is a script in the profile is queued as a
                                                        // script call with the value as its parameter.
                                                        EVENTS eid = EventAssignmentCache.Instance.GetEvent(key2Event);

                                                        if (eid != EVENTS.NO_EVENT)
                                                        {
                                                            uint encoded = EncodeDouble(doubleresult, 0);
                                                            Sim.TransmitClientEvent(SimConnect.SIMCONNECT_OBJECT_ID_USER, eid, encoded, NOTIFICATION_GROUPS.EVENT_GROUP, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
                                                        }
                                                        else if (profile.IsScript(key2Event))
                                                        {
                                                            _scriptFiFo.Enqueue(new ScriptCall(doubleresult, key2Event));
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    else if (var.StartsWith("(>A:") || var.StartsWith("(>P:") || var.StartsWith("(>E:"))
                                    {
                                        // The key includes (> as AddSetVariable stored it. A
                                        // target rejected there has no entry, so the lookup throws
                                        // and the catch below skips the rest of this script's
                                        // assignments.
                                        DEFINITIONS myDef = scriptVariableSetList[var];
                                        Sim.SetDataOnSimObject(myDef, SimConnect.SIMCONNECT_OBJECT_ID_USER, SIMCONNECT_DATA_SET_FLAG.DEFAULT, doubleresult);
                                    }
                                    else if (var.StartsWith("(>C:"))
                                    {
                                        // C targets are forwarded as script text, value rounded to
                                        // int followed by the target, through the set area.
                                        WebAPI.JSON.Script ss = new WebAPI.JSON.Script();
                                        ss.code = Convert.ToInt32(a.value).ToString() + " " + var;
                                        lVarSetComm.AddScript(ss);
                                    }
                                    else
                                    {
                                        // LVar via JsonRPC
                                        string revvar = var.Replace(">", "");

                                        if (MainWindow.LocalVariables.ContainsKey(revvar))
                                        {
                                            MainWindow.LocalVariables[revvar].dVal = doubleresult;
                                        }

                                        if(bvarLvarMaps.Contains(revvar))
                                        {
                                            addBvarTrigger = true;
                                        }
                                        SimVar svar = new SimVar();
                                        svar.var = var;
                                        svar.value = doubleresult;
                                        lVarSetComm.ForceAddVar(svar);

                                    }
                                }
                                else if (var.StartsWith("(>MIDI:"))
                                {
                                    if (profile.EnableMidi)
                                    {
                                        // Four parts: (>MIDI:port:Sysex:hex) or
                                        // (>MIDI:port:PrgChng:bank). Five parts: (>MIDI:port:CC,
                                        // NoteOn or NoteOff:channel:number). The last part still
                                        // ends in the closing bracket, which is cut off. An
                                        // unknown port does nothing.
                                        string[] cmdparts = var.Split(':');
                                        if (cmdparts.Length == 4 || cmdparts.Length == 5)
                                        {
                                            try
                                            {
                                                MidiOutput mo;
                                                if (MainWindow.Instance.activeMidiOutputs.TryGetValue(int.Parse(cmdparts[1]), out mo))
                                                {
                                                    if (cmdparts.Length == 4)
                                                    {
                                                        if (cmdparts[2].Equals("Sysex"))
                                                        {
                                                            byte[] data = Definitions.StringToByteArrayFastest(cmdparts[3].Substring(0, cmdparts[3].Length - 1));
                                                            mo.SendSysEx(data);
                                                        }
                                                        if (cmdparts[2].Equals("PrgChng"))
                                                        {
                                                            int bank = Int32.Parse(cmdparts[3].Substring(0, cmdparts[3].Length - 1));
                                                            int value = Convert.ToInt32(doubleresult);
                                                            mo.SendProgramChange(bank, value);
                                                        }
                                                    }
                                                    if (cmdparts.Length == 5)
                                                    {
                                                        int channel = Int32.Parse(cmdparts[3]);
                                                        int controller = Int32.Parse(cmdparts[4].Substring(0, cmdparts[4].Length - 1));
                                                        int value = Convert.ToInt32(doubleresult);
                                                        if (cmdparts[2].Equals("CC"))
                                                        {
                                                            mo.SendControllerChange(channel, controller, value);
                                                        }
                                                        if (cmdparts[2].Equals("NoteOn"))
                                                        {
                                                            mo.SendNoteOn(channel, controller, value);
                                                        }
                                                        if (cmdparts[2].Equals("NoteOff"))
                                                        {
                                                            mo.SendNoteOff(channel, controller, value);
                                                        }
                                                    }
                                                }
                                            }
                                            catch
                                            {
                                            }
                                        }

                                    }
                                }
                                else if (var.StartsWith("(>BIP:"))
                                {
                                    if (MainWindow.Instance.biplist.Count > 0)
                                    {
                                        // (>BIP:device:tile) sets that tile of that device to the
                                        // rounded result. A device index past the list does
                                        // nothing.
                                        string[] cmdparts = var.Split(':');
                                        if (cmdparts.Length == 3)
                                        {
                                            try
                                            {
                                                int bipIndex = Int32.Parse(cmdparts[1]);
                                                int tileIndex = Int32.Parse(cmdparts[2].Substring(0, cmdparts[2].Length - 1));
                                                int controller = Convert.ToInt32(doubleresult);
                                                if (bipIndex < MainWindow.Instance.biplist.Count)
                                                {
                                                    MainWindow.Instance.biplist[bipIndex].SetTile(tileIndex, controller);
                                                }
                                            }
                                            catch
                                            {
                                            }
                                        }

                                    }
                                }
                                else if (var.StartsWith("(>WINVAR:"))
                                {
                                    // Strips (>WINVAR: and the closing bracket. Only a string
                                    // result is written to the user environment.
                                    string winVarName = var.Substring(9, var.Length - 10);
                                    if (a.strValue != null)
                                    {
                                        Environment.SetEnvironmentVariable(winVarName, a.strValue, EnvironmentVariableTarget.User);
                                    }
                                }
                            }
                        }
                    }
                }
                catch
                {
                }
            }
            catch (Exception ex)
            {
                // The catch around the assignments ends the script quietly. Errors before it, in
                // routing and substitution, are logged here with the script.
                profile.logIt("Error in script <" + script + ">: " + ex.Message);
                profile.logIt(ex.StackTrace ?? "");
            }
        }

        bool ProcessCommand(string cmd)
        {
            try
            {

                // Runs one command token, chosen by its prefix. Its argument runs to the bracket
                // that closes the first opening one, so arguments may contain bracketed text.
                // Every known prefix returns true, including when an exception occurs; false means
                // no prefix matched.
                int close = GetClosingBracketPos(cmd);
                if (cmd.StartsWith("(EXEC:"))
                {
                    string[] parts = cmd.Substring(6, close - 6).Split(',');
                    if (parts.Length == 1)
                    {
                        System.Diagnostics.Process.Start(parts[0]);
                    }
                    else if (parts.Length == 2)
                    {
                        System.Diagnostics.Process.Start(parts[0], parts[1]);
                    }
                    return true;
                }
                // Kills every process with that name. Failures for single processes are skipped.
                if (cmd.StartsWith("(KILL:"))
                {
                    var killprocess = Process.GetProcessesByName(cmd.Substring(6, close - 6));
                    for (int i = 0; i < killprocess.Length; i++)
                    {
                        try
                        {
                            killprocess[i].Kill();
                        }
                        catch
                        {

                        }
                    }
                    return true;
                }
                if (cmd.StartsWith("(FOCUS:"))
                {
                    string procBringToFront = cmd.Substring(7, close - 7);
                    FocusProcess(procBringToFront);
                    return true;
                }
                if (cmd.StartsWith("(VKD:"))
                {
                    // Three numbers joined by '-': make code, break code and virtual key code,
                    // sent as key down (VKD) or key up (VKU). Any other number of parts does
                    // nothing.
                    string[] parts = cmd.Substring(5, close - 5).Split('-');
                    if (parts.Length == 3)
                    {
                        VirtualKey vk = new VirtualKey();
                        vk.makeCode = uint.Parse(parts[0]);
                        vk.breakCode = uint.Parse(parts[1]);
                        vk.vkCode = uint.Parse(parts[2]);
                        KeyboardHook.SendKeyEvent(vk, KeyboardMessages.WM_KEYDOWN);
                    }
                    return true;
                }
                if (cmd.StartsWith("(VKU:"))
                {
                    string[] parts = cmd.Substring(5, close - 5).Split('-');
                    if (parts.Length == 3)
                    {
                        VirtualKey vk = new VirtualKey();
                        vk.makeCode = uint.Parse(parts[0]);
                        vk.breakCode = uint.Parse(parts[1]);
                        vk.vkCode = uint.Parse(parts[2]);
                        KeyboardHook.SendKeyEvent(vk, KeyboardMessages.WM_KEYUP);
                    }
                    return true;
                }

                if (cmd.StartsWith("(SIMTEXT:"))
                {
                    // text|seconds shows text for that long, 2 seconds by default and 0 when
                    // negative. A number that fails to parse leaves the whole text, bar included,
                    // shown for 2 seconds.
                    string msg = cmd.Substring(9, close - 9);
                    float seconds = 2;
                    int index = msg.IndexOf("|");
                    if (index >= 0)
                    {
                        try
                        {
                            seconds = float.Parse(msg.Substring(index + 1));
                            msg = msg.Substring(0, index);
                            if (seconds < 0)
                            {
                                seconds = 0;
                            }
                        }
                        catch
                        {
                        }
                    }
                    if (Sim != null)
                    {
                        Sim.Connect.Text(SIMCONNECT_TEXT_TYPE.PRINT_YELLOW, seconds, (Enum)EVENTS.MESSAGE, msg);
                    }
                    return true;
                }

                if (cmd.StartsWith("(SOUND:"))
                {
                    // file|volume plays a file under soundPath. The volume is clamped to 0–100 and
                    // defaults to the SOUNDVOLUME setting. If the volume fails to parse, the bar
                    // stays in the file name.
                    string filepath = cmd.Substring(7, close - 7);
                    int vol = mediaPlayerVolume;
                    int index = filepath.IndexOf("|");
                    if (index >= 0)
                    {
                        try
                        {
                            vol = int.Parse(filepath.Substring(index + 1));
                            filepath = filepath.Substring(0, index);
                            if (vol < 0)
                            {
                                vol = 0;
                            }
                            if (vol > 100)
                            {
                                vol = 100;
                            }
                        }
                        catch
                        {
                        }
                    }

                    PlaySound(filepath, vol, false); 
                    return true;
                }

                if (cmd.StartsWith("(RANDOMSOUND:"))
                {
                    // Plays a random file from a folder under soundPath, only if the folder
                    // exists, with the same volume rules as SOUND.
                    string dirName = cmd.Substring(13, close - 13);
                    int vol = mediaPlayerVolume;
                    int index = dirName.IndexOf("|");
                    if (index >= 0)
                    {
                        try
                        {
                            vol = int.Parse(dirName.Substring(index + 1));
                            dirName = dirName.Substring(0, index);
                            if (vol < 0)
                            {
                                vol = 0;
                            }
                            if (vol > 100)
                            {
                                vol = 100;
                            }
                        }
                        catch
                        {
                        }
                    }

                    var dinf = new DirectoryInfo(Path.Combine(Definitions.Instance.soundPath, dirName));
                    if (dinf.Exists)
                    {
                        PlayRandomSound(dinf, vol, false);
                    }

                    return true;
                }
                if (cmd.StartsWith("(SOUNDLOOP:"))
                {
                    // Same as SOUND but loops until STOPSOUND or a reset cancels it.
                    string filepath = cmd.Substring(11, close - 11);

                    int vol = mediaPlayerVolume;
                    int index = filepath.IndexOf("|");
                    if (index >= 0)
                    {
                        try
                        {
                            vol = int.Parse(filepath.Substring(index + 1));
                            filepath = filepath.Substring(0, index);
                            if (vol < 0)
                            {
                                vol = 0;
                            }
                            if (vol > 100)
                            {
                                vol = 100;
                            }
                        }
                        catch
                        {
                        }
                    }

                    PlaySound(filepath, vol, true);
                    return true;
                }
                if (cmd.StartsWith("(STOPSOUND:"))
                {
                    string filepath = cmd.Substring(11, close - 11);
                    StopSound(filepath);
                    return true;
                }


                if (cmd.StartsWith("(STOPRANDOMSOUND:"))
                {
                    // Stops the first playing sound whose URI contains the folder's URI. The loop
                    // breaks right after Remove, because the dictionary's key enumeration cannot
                    // continue after a change.
                    string soundDir = cmd.Substring(17, close - 17);

                    var dinf = new DirectoryInfo(Path.Combine(Definitions.Instance.soundPath, soundDir));
                    if (dinf.Exists)
                    {
                        var dToplay = new Uri(new Uri(dinf.FullName).AbsoluteUri);
                        foreach (var sKey in mediaPlayers.Keys)
                        {
                            if (sKey.ToString().Contains(dToplay.ToString()))
                            {
                                mediaPlayers[sKey].Cancel();
                                mediaPlayers.Remove(sKey);
                                break;
                            }
                        }
                    }
                    return true;
                }
                if (cmd.StartsWith("(SOUNDVOLUME:"))
                {
                    try
                    {
                        // Sets the default volume for later sounds, clamped to 0–100. A bad number
                        // keeps the old value.
                        int vol = int.Parse(cmd.Substring(13, close - 13));
                        if (vol < 0)
                        {
                            vol = 0;
                        }
                        if (vol > 100)
                        {
                            vol = 100;
                        }
                        this.mediaPlayerVolume = vol;
                    }
                    catch
                    {

                    }
                    return true;
                }

                if (cmd.StartsWith("(SPEAK:"))
                {
                    // With no synthesizer, one is created and speaks now. While one is busy, the
                    // text gets its own synthesizer queued in speechStack, which
                    // SpeechSyn_SpeakCompleted starts later, so lines are spoken in order. -99
                    // means no rate or volume was chosen.
                    string scriptToSpeak = cmd.Substring(7, close - 7);

                    if (speechSyn == null)
                    {
                        StartTTS();
                    }
                    else
                    {
                        SpeechSynWrapper spsy = new SpeechSynWrapper(new System.Speech.Synthesis.SpeechSynthesizer(), scriptToSpeak);
                        spsy.speechSyn.SetOutputToDefaultAudioDevice();
                        if (lastSelectedVoice != null)
                        {
                            spsy.speechSyn.SelectVoice(lastSelectedVoice);
                        }
                        if (lastSelectedVoiceRate != -99)
                        {
                            spsy.speechSyn.Rate = lastSelectedVoiceRate;
                        }
                        if (lastSelectedVoiceVolume != -99)
                        {
                            spsy.speechSyn.Volume = lastSelectedVoiceVolume;
                        }
                        speechStack.Add(spsy);
                        return true;
                    }
                    if (lastSelectedVoice != null)
                    {
                        speechSyn.SelectVoice(lastSelectedVoice);
                    }
                    if (lastSelectedVoiceRate != -99)
                    {
                        speechSyn.Rate = lastSelectedVoiceRate;
                    }
                    if (lastSelectedVoiceVolume != -99)
                    {
                        speechSyn.Volume = lastSelectedVoiceVolume;
                    }
                    speechSyn.SpeakAsync(scriptToSpeak);


                    return true;
                }
                if (cmd.StartsWith("(SCRIPTFILE:"))
                {
                    // Queues each line of a file under scriptsPath as code. Lines starting with
                    // ';' are comments. An unreadable file does nothing.
                    string filename = cmd.Substring(12, close - 12);
                    string filepath = Path.Combine(Definitions.Instance.scriptsPath, filename);
                    try
                    {
                        checklistContinueAtTicks = 0;
                        string[] scrs = File.ReadAllLines(filepath);
                        foreach (string scr in scrs)
                        {
                            if (!scr.StartsWith(";"))
                            {
                                this.ExecuteRemoteScriptCode(scr);
                            }
                        }
                    }
                    catch
                    {
                    }
                    return true;
                }
                if (cmd.StartsWith("(CHECKLIST:"))
                {
                    checkListStack.Clear();
                    waitingForConfirmation = false;
                    waitingRepeatCounter = 0;
                    lastChecklistCommand = null;
                    string filename = cmd.Substring(11, close - 11);
                    string filepath = Path.Combine(Definitions.Instance.scriptsPath, filename);
                    try
                    {
                        checklistContinueAtTicks = 0;
                        string[] scrs = File.ReadAllLines(filepath);
                        foreach (string scr in scrs)
                        {
                            if (!scr.StartsWith(";"))
                            {
                                ParseVariables(scr);
                                checkListStack.Add(scr);
                            }
                        }
                    }
                    catch
                    {
                    }
                    checkListVarName = "(L:" + filename + ")";
                    if (!MainWindow.LocalVariables.ContainsKey(checkListVarName))
                    {
                        MainWindow.LocalVariables.Add(checkListVarName, new LVarValue(1));
                    }
                    else
                    {
                        MainWindow.LocalVariables[checkListVarName].dVal = 1;
                    }

                    waitingForConfirmation = false;
                    waitingRepeatCounter = 0;

                    return true;
                }
                if (cmd.StartsWith("(AAO_CL_STOP)"))
                {
                    checkListStack.Clear();
                    waitingForConfirmation = false;
                    waitingRepeatCounter = 0;
                    lastChecklistCommand = null;
                    return true;
                }
                if (cmd.StartsWith("(CONVERSATION:"))
                {
                    string filename = cmd.Substring(14, close - 14);
                    string filepath = Path.Combine(Definitions.Instance.scriptsPath, filename);
                    try
                    {
                        if(conversationStack.ContainsKey(filepath))
                        {
                            conversationStack.Remove(filepath);
                        }

                        Conversation conv = new Conversation();

                        string[] scrs = File.ReadAllLines(filepath);
                        foreach (string scr in scrs)
                        {
                            if (!scr.StartsWith(";"))
                            {
                                ParseVariables(scr);
                                conv.stack.Add(scr);
                            }
                        }
                        conv.varKey = "(L:" + filename + ")";
                        if (!MainWindow.LocalVariables.ContainsKey(conv.varKey))
                        {
                            MainWindow.LocalVariables.Add(conv.varKey, new LVarValue(1));
                        }
                        else
                        {
                            MainWindow.LocalVariables[conv.varKey].dVal = 1;
                        }

                        conversationStack.Add(filepath, conv);

                    }
                    catch
                    {
                    }
                    return true;
                }
                if (cmd.StartsWith("(AAO_CV_STOP:"))
                {
                    // Removes the running conversation for that file, if there is one.
                    string filename = cmd.Substring(13, close - 13);
                    string filepath = Path.Combine(Definitions.Instance.scriptsPath, filename);
                    try
                    {
                        if (conversationStack.ContainsKey(filepath))
                        {
                            conversationStack.Remove(filepath);
                        }
                    }
                    catch
                    {
                    }
                    return true;
                }


                if (cmd.StartsWith("(VOICE:"))
                {
                    try
                    {
                        // Stores the voice name used by every later SPEAK.
                        string voice = cmd.Substring(7, close - 7);
                        lastSelectedVoice = voice;
                    }
                    catch
                    {
                    }
                    return true;
                }
                if (cmd.StartsWith("(VOICERATE:"))
                {
                    try
                    {
                        // Speech rate clamped to -10..10, the range SpeechSynthesizer.Rate
                        // accepts. A bad number keeps the old value.
                        int rate = int.Parse(cmd.Substring(11, close - 11));
                        if (rate < -10)
                        {
                            rate = -10;
                        }
                        if (rate > 10)
                        {
                            rate = 10;
                        }
                        lastSelectedVoiceRate = rate;
                    }
                    catch
                    {
                    }
                    return true;
                }
                if (cmd.StartsWith("(VOICEVOLUME:"))
                {
                    try
                    {
                        // Speech volume clamped to 0–100, the range SpeechSynthesizer.Volume
                        // accepts.
                        int vol = int.Parse(cmd.Substring(13, close - 13));
                        if (vol < 0)
                        {
                            vol = 0;
                        }
                        if (vol > 100)
                        {
                            vol = 100;
                        }
                        lastSelectedVoiceVolume = vol;
                    }
                    catch
                    {
                    }
                    return true;
                }



                if (cmd.StartsWith("(SAVEFLIGHT:"))
                {
                    // Saves the flight under the simulator files folder with a fixed title and
                    // description.
                    string path = cmd.Substring(12, close - 12);
                    string flightcfg = Path.Combine(profile.simFileDir.FullName, path);
                    this.Sim.FlightSave(flightcfg, "AAO_Save", "AAO_Save", 0);
                    return true;
                }
                if (cmd.StartsWith("(READFLIGHTPLAN)"))
                {
                    // Without a path, MainWindow is passed null to read the flight plan.
                    MainWindow.Instance.ReadFlightplanIntoLVars(null);
                    return true;
                }

                if (cmd.StartsWith("(READFLIGHTPLAN:"))
                {
                    // Reads the plan file into local variables and also loads it into the
                    // simulator.
                    string path = cmd.Substring(16, close - 16);
                    string flightplan = Path.Combine(profile.simFileDir.FullName, path);
                    MainWindow.Instance.ReadFlightplanIntoLVars(flightplan);
                    Sim.Connect.FlightPlanLoad(flightplan);
                    return true;
                }
            }
            catch
            {
                return true;
            }
            return false;
        }

        int GetClosingBracketPos(string commandString)
        {
            // Returns the index of the bracket that closes the first opening one, counting depth.
            // For (SPEAK:a (b)) the depth goes 1, 2, 1, 0 and the answer is 12. Without balance it
            // returns -1, and callers' Substring then throws.
            int brc = 0;
            for (int i = 0; i < commandString.Length; i++)
            {
                if (commandString[i] == '(')
                {
                    brc++;
                }
                if (commandString[i] == ')')
                {
                    brc--;
                    if (brc == 0)
                    {
                        return i;
                    }
                }
            }
            return -1;
        }

        private void FocusProcess(String procName)
        {

            // Uses the first process with that name. A process without a main window is left
            // alone.
            System.Diagnostics.Process[] runningProcesses = System.Diagnostics.Process.GetProcessesByName(procName);

            if (runningProcesses.Length == 0)
            {
                return;
            }
            IntPtr hWnd = runningProcesses[0].MainWindowHandle;

            if (hWnd != IntPtr.Zero)
            {
                SetForegroundWindow(hWnd);
            }
        }

        #endregion

        #region Simconnect Variable Handling

        /// <summary>
        /// Next tags for numeric and string get variables. Tags are the ids that tagged snapshots
        /// pair with values.
        /// </summary>
        uint currentVarTag = 0;
        uint currentStringVarTag = 0;

        uint EncodeDouble(double val, int limit)
        {
            // Turns a value into the 32-bit number that SimConnect events carry. A nonzero limit
            // clamps the value to ±limit first. Values of 0 or above round to uint; negative
            // values round to int and keep their two's-complement bits, so -1 becomes 4294967295.
            // Out-of-range values make Convert throw.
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

        double GetValueFromSus(uint varIndex)
        {
            // Linear search by tag. Returns 0 when the tag is absent or no snapshot has arrived.
            if (sus.vars != null)
            {
                foreach (SingleVar sv in sus.vars)
                {
                    if (sv.id == varIndex)
                    {
                        return sv.value;
                    }
                }
            }
            return 0;
        }

        string GetStringValueFromSus(uint varIndex)
        {
            // Same search in the string snapshot. Returns an empty string when the tag is absent.
            if (strSus.vars != null)
            {
                foreach (SingleStrVar sv in strSus.vars)
                {
                    if (sv.id == varIndex)
                    {
                        return sv.value;
                    }
                }
            }
            return "";
        }


        /// <summary>
        /// Tag followed by value with no padding, 12 bytes, matching one entry of a tagged reply.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct SingleVar
        {
            public uint id;
            public double value;
        };

        /// <summary>
        /// Tag followed by a fixed 256-character string field, matching one entry of a tagged
        /// STRING256 reply.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct SingleStrVar
        {
            public uint id;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            public string value;
        };

        // this is how you declare a data structure so that
        // simconnect knows how to fill it/read it.
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct variableDataStruct
        {
            /// <summary>
            /// Room for up to 300 tagged numeric values per snapshot.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 300)]
            public SingleVar[] vars;
        };
        /// <summary>
        /// Latest numeric snapshot. Every substitution reads from it, so values are as fresh as the
        /// last reply.
        /// </summary>
        variableDataStruct sus;
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct variableStrDataStruct
        {
            /// <summary>
            /// Room for up to 20 tagged string values per snapshot.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
            public SingleStrVar[] vars;
        };
        variableStrDataStruct strSus;


        /// <summary>
        /// One double, registered for each set definition so SetDataOnSimObject can send a single
        /// value.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct varValueStruct
        {
            public double dValue;
        };
        /// <summary>
        /// Values handed to the web API and the observer: numeric and string entries with their
        /// tags.
        /// </summary>
        public struct webDataStruct
        {
            public SingleVar[] dVars;
            public SingleStrVar[] sVars;
        };

        /// <summary>
        /// Synthesizers waiting to speak, each with its line. environmentVariables lists user
        /// variables created here, which are removed on close.
        /// </summary>
        List<SpeechSynWrapper> speechStack = new List<SpeechSynWrapper>();
        List<string> environmentVariables = new List<string>();

        // Speech Handling Variables
        int lastSelectedVoiceRate = -99;
        /// <summary>
        /// -99 means no volume was chosen, and the synthesizer keeps its own.
        /// </summary>
        int lastSelectedVoiceVolume = -99;
        /// <summary>
        /// Running conversations by key. The timer steps each one and removes it when its stack is
        /// empty.
        /// </summary>
        Dictionary<string, Conversation> conversationStack = new Dictionary<string, Conversation>();

        /// <summary>
        /// Remaining checklist lines, and the local variable that counts its steps.
        /// </summary>
        List<string> checkListStack = new List<string>();
        String checkListVarName = null;

        /// <summary>
        /// Checklist confirmation state: whether a step waits for AAO_CL_CHECKED, when that wait
        /// started, the repeat interval, the repeat count and the step to repeat.
        /// checklistContinueAtTicks holds the next step back.
        /// </summary>
        bool waitingForConfirmation = false;
        long waitingStartedAtTicks = 0;
        int waitingRepeatMillis = 10000;
        int waitingRepeatCounter = 0;
        string lastChecklistCommand = null;
        long checklistContinueAtTicks = 0;

        /// <summary>
        /// Default sound volume 0–100. mediaPlayers maps each playing file's absolute URI to the
        /// token that stops it.
        /// </summary>
        int mediaPlayerVolume = 100;
        Dictionary<Uri, System.Threading.CancellationTokenSource> mediaPlayers = new Dictionary<Uri, System.Threading.CancellationTokenSource>();

        /// <summary>
        /// Get variables of the active mapping profile. A write to one of them sets addBvarTrigger.
        /// </summary>
        List<string> bvarLvarMaps = new List<string>();

        SimVar bvarMapTrigger = null;
        bool addBvarTrigger = false;

        #endregion


        #region Variable Processing

        /// <summary>
        /// Intiailize the dictionaries that contain the DEF-IDs used in the SimConnect communication
        /// The DEF-ID we hand over must be used the next time we query a variable
        /// </summary>
        public void InitScripts(AircraftConfiguration currentConfig)
        {
            // Needs a connection. Resets every per-aircraft structure, clears the get definitions
            // and listener group, and takes the error baseline. It then registers the two check
            // variables, scans each script in use, resets autoscripts, sets the activation
            // variables and restarts the timer at 35 ms.
            if (Sim != null && currentConfig != null)
            {
                profile.StartupLog("SH InitScripts for : " + currentConfig.aircraftId);
                profile.ResetScriptCache();
                CloseTTS();
                MainWindow.Instance.ClearSimulatorLocalVariables();
                autoscriptTimer.Stop();
                exCounter.Clear();
                Sim.ClearDataDefinition(DEFINITIONS.VARIABLE_GET_DATA);
                Sim.ClearDataDefinition(DEFINITIONS.VARIABLE_GET_STRING_DATA);
                // Listener ids restart at 5000 below, so the old group members must go first.
                Sim.ClearNotificationGroup(NOTIFICATION_GROUPS.LISTEN_TO_GROUP); // Remove the registered KeyEvent Listeners
                currentDef = DEFINITIONS.ASSIGNED_VARIABLE_BASE;
                currentEventListener = EVENTS.LISTEN_TO_EVENT_BASE;
                mapEvtToListener.Clear();
                mapListenerToCode.Clear();
                mapScriptToResult.Clear();
                mapScriptToCode.Clear();
                currentVarTag = 0;
                currentStringVarTag = 0;
                scriptVariableGetList.Clear();
                scriptVariableStringGetList.Clear();
                scriptVariableSetList.Clear();
                scriptMacros.Clear();
                checkedScripts.Clear();
                pausedScripts.Clear();
                oneShotScripts.Clear();
                this.checkListStack.Clear();
                this.conversationStack.Clear();
                ClearMediaPlayers();


                lVarGetComm = new LVarGetCommObject();
                lVarSetComm = new LVarCommObject();
                lVarKeys.Clear();

                PrepareErrorBaseline();
                AddGetVariable("(A:PLANE LATITUDE, Radians)", "(A:"); // Do not remove! This is a dummy read variable to test if the SimConnect connection is still up!
                AddGetVariable("(L:AaoInitVar, Number)", "(L:"); // Do not remove! This is a dummy read variable to test if the SimConnect connection is still up!
                // The configuration is stored before scanning, so later calls such as
                // InitializeBVarHooks can read it.
                this.currentConfig = currentConfig;
                if (currentConfig != null)
                {
                    currentConfig.CleanRemoteScripts();
                    foreach (Script scr in this.currentConfig.GetScriptsInUse())
                    {
                        profile.StartupLog("SH Checking Script : " + scr.scriptId);
                       
                            if (scr != null)
                            {
                                // Each distinct script text is scanned once, even when several
                                // scripts share it.
                                if (!checkedScripts.Contains(scr.script))
                                {
                                    checkedScripts.Add(scr.script);
                            try
                            {
                                ParseVariables(scr.script);
                            }
                            catch
                            {
                            }
                        }
                            }
                        
                    }
                    foreach (AutoScript asc in this.currentConfig.autoScripts)
                    {
                        // Reset lets autoscripts of both lists load again and run once more.
                        asc.Reset();
                    }
                    foreach (AutoScript asc in profile.GlobalScripts)
                    {
                        asc.Reset();
                    }
                }

                this.InitializeBVarHooks();


                autoscriptTimer.Interval = new TimeSpan(0, 0, 0, 0, 35);
                autoscriptTimerFirst = true;
                autoscriptTimer.Start();

            }
        }

        void PrepareErrorBaseline()
        {
            // Adds a CAUSE_ERROR definition with forceError set. The next exception received is
            // recorded as the baseline send id, and sendIdCounter restarts at 0 for the StartupLog
            // numbering.
            sendIdCounter = 0;
            forceError = true;
            Sim.AddToDataDefinition(DEFINITIONS.CAUSE_ERROR, "Blurb", "Feet", SIMCONNECT_DATATYPE.FLOAT64, 0.0f, SimConnect.SIMCONNECT_UNUSED);
        }


        /// <summary>
        /// Main function to process script code to identify and register variables
        /// </summary>
        /// <param name="scriptStr">Script code to analyze</param>
        private void ParseVariables(String scriptStr)
        {
            // Scans script text and registers what it needs. Macro blocks go into scriptMacros,
            // WINVAR names are created if missing, LISTEN_FOR lines register their code and stop
            // there. Other code has its get and set headers registered, then one tagged snapshot
            // is requested, plus a string snapshot when string variables exist.
            if (Sim != null)
            {
                if (scriptStr != null)
                {
                    int macroPos = scriptStr.IndexOf("<Macro");
                    while (macroPos >= 0)
                    {
                        // Adding 8, the length of </Macro>, moves to the end of the block. A
                        // missing end tag gives -1 + 8 = 7, which fails the check and ends the
                        // loop.
                        int endMacroPos = scriptStr.IndexOf("</Macro>", macroPos) + 8;
                        if (endMacroPos >= 8) // not equal to -1 (found)
                        {
                            // A later block with the same name replaces the earlier text.
                            SaitekPanels.XmlConfiguration.Macro m = SaitekPanels.XmlConfiguration.XmlTools.XmlDeserialize<SaitekPanels.XmlConfiguration.Macro>(scriptStr.Substring(macroPos, endMacroPos - macroPos));
                            if (scriptMacros.ContainsKey(m.Name))
                            {
                                scriptMacros[m.Name] = m.Text;
                            }
                            else
                            {
                                scriptMacros.Add(m.Name, m.Text);
                            }
                            macroPos = scriptStr.IndexOf("<Macro", macroPos + 1);
                        }
                        else
                        {
                            macroPos = -1;
                        }
                    }
                    // Check for Get
                    int wavarpos = scriptStr.IndexOf("(WINVAR:");
                    // Each name read or written is created with INIT in the background if missing,
                    // and CreateWinVar records it, so closing removes it.
                    while (wavarpos >= 0)
                    {
                        int pos2 = scriptStr.IndexOf(")", wavarpos);
                        string dwar = scriptStr.Substring(wavarpos + 8, pos2 - wavarpos - 8);
                        string vwinVarName = Environment.GetEnvironmentVariable(dwar, EnvironmentVariableTarget.User);
                        if (vwinVarName == null)
                        {
                            CreateWinVar(dwar);
                        }
                        wavarpos = scriptStr.IndexOf("(WINVAR:", wavarpos + 1);
                    }
                    // Check for Set
                    wavarpos = scriptStr.IndexOf("(>WINVAR:");
                    while (wavarpos >= 0)
                    {
                        int pos2 = scriptStr.IndexOf(")", wavarpos);
                        string dwar = scriptStr.Substring(wavarpos + 9, pos2 - wavarpos - 9);
                        string vwinVarName = Environment.GetEnvironmentVariable(dwar, EnvironmentVariableTarget.User);
                        if (vwinVarName == null)
                        {
                            CreateWinVar(dwar);
                        }
                        wavarpos = scriptStr.IndexOf("(>WINVAR:", wavarpos + 1);
                    }

                    // (LISTEN_FOR_K:EVENT)code registers the code after the bracket. The first
                    // listener for an event name takes the next id from 5000 and joins
                    // LISTEN_TO_GROUP. Later listeners for that name add their code to the same
                    // id. Each code line is stored once.
                    if (scriptStr.StartsWith("(LISTEN_FOR_K:"))
                    {
                        int bracketPos = scriptStr.IndexOf(")");
                        string evt = scriptStr.Substring(14, bracketPos - 14);
                        string rest = scriptStr.Substring(bracketPos + 1).Trim();
                        ParseVariables(rest);
                        EVENTS eid;
                        if (mapEvtToListener.TryGetValue(evt, out eid))
                        {
                            ParseVariables(rest);
                            if (!mapListenerToCode[eid].Contains(rest))
                            {
                                mapListenerToCode[eid].Add(rest);
                            }
                        }
                        else
                        {
                            eid = currentEventListener++;
                            Sim.MapClientEventToSimEvent(eid, evt);
                            Sim.AddClientEventToNotificationGroup(NOTIFICATION_GROUPS.LISTEN_TO_GROUP, eid, false);
                            mapEvtToListener.Add(evt, eid);
                            mapListenerToCode.Add(eid, new List<string>());
                            mapListenerToCode[eid].Add(rest);

                        }
                        return;
                    }

                    // (LISTEN_FOR_RPN:expr)code runs code whenever the result of expr changes,
                    // which the timer checks on every tick. expr may contain brackets, because its
                    // end is found by depth.
                    if (scriptStr.StartsWith("(LISTEN_FOR_RPN:"))
                    {
                        int bracketPos = GetClosingBracketPos(scriptStr);
                        string script = scriptStr.Substring(16, bracketPos - 16);
                        string rest = scriptStr.Substring(bracketPos + 1).Trim();
                        ParseVariables(rest);
                        if (mapScriptToCode.TryGetValue(script, out List<string> codes))
                        {
                            if (!codes.Contains(rest))
                            {
                                codes.Add(rest);
                            }
                        }
                        else
                        {
                            mapScriptToCode.Add(script, new List<string>());
                            mapScriptToCode[script].Add(rest);

                        }
                        return;
                    }
                    // SIMPROC, EXEC and MIDI text is not scanned for variables.
                    if (!scriptStr.StartsWith("SIMPROC:") && !scriptStr.StartsWith("EXEC:") && !scriptStr.StartsWith("(MIDI:"))
                    {
                        // Initially add variables that are read for form-fillers and for setting defaults for ProcVariables
                        // It does not matter if we add to much but we must avoud blinking
                        
                        foreach (string varHeader in Definitions.varGetHeaders)
                        {
                            AddGetVariable(scriptStr, varHeader);
                        }
                        foreach (string varHeader in Definitions.varSetHeaders)
                        {
                            AddSetVariable(scriptStr, varHeader);
                        }

                        // Then request all data and wait for it to complete
                        Sim.RequestDataOnSimObject(DATA_REQUESTS.INIT_DATA_STRUCTURE, DEFINITIONS.VARIABLE_GET_DATA, SimConnect.SIMCONNECT_OBJECT_ID_USER, SIMCONNECT_PERIOD.ONCE, SIMCONNECT_DATA_REQUEST_FLAG.TAGGED);
                        if (this.scriptVariableStringGetList.Count > 0)
                        {
                            Sim.RequestDataOnSimObject(DATA_REQUESTS.READ_STRING_VARIABLES, DEFINITIONS.VARIABLE_GET_STRING_DATA, SimConnect.SIMCONNECT_OBJECT_ID_USER, SIMCONNECT_PERIOD.ONCE, SIMCONNECT_DATA_REQUEST_FLAG.TAGGED);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Registers every occurrence of one read header. An (A:, (P: or (E: key with exactly one
        /// comma whose name is in the variable lists goes into the numeric or string get definition
        /// under the next tag; a unit containing 'string' selects string. Other keys, except (C:,
        /// become LocalVariables entries, and those with a unit join the watch list.
        /// </summary>
        void AddGetVariable(String scriptStr, String varHeader)
        {
            try
            {
                if (scriptStr != null)
                {
                    int readPos = scriptStr.IndexOf(varHeader);
                    while (readPos >= 0)
                    {
                        int readEndPos = scriptStr.IndexOf(")", readPos);
                        // The key is the text from the header to the next ')', such as (A:GROUND
                        // ALTITUDE, feet). The same variable written with different spacing is a
                        // different key and is registered again.
                        String readVarKey = scriptStr.Substring(readPos, readEndPos - readPos + 1);
                        bool done = false;

                        // (A:GROUND ALTITUDE, feet) (E:A32NXCORE_TURBINE_N1:2, Number)
                        if (varHeader.Equals("(A:") || varHeader.Equals("(P:") || varHeader.Equals("(E:"))
                        {
                            string[] varparts = readVarKey.Split(',');
                            if (varparts.Length == 2)
                            {

                                // Substring(3) removes the three-character header, and the last
                                // character of the unit part, the bracket, is dropped.
                                string varindex = varparts[0].Substring(3).Trim();
                                string varunit = varparts[1].Substring(0, varparts[1].Length - 1).Trim();
                                if (!varunit.ToLower().Contains("string"))
                                {
                                    if (!scriptVariableGetList.ContainsKey(readVarKey))
                                    {
                                        if (TormeLia.SimConnectDefinitions.FlightSimVariableList.Instance.IsSimVariable(varindex) ||
                                            TormeLia.SimConnectDefinitions.MsfsHTMLEvents.Instance.IsVariable(varindex))
                                        {

                                            profile.StartupLog("SH GetVar: " + varindex + ", " + varunit + " - " + (sendIdCounter++).ToString());
                                            Sim.AddToDataDefinition(
                                                DEFINITIONS.VARIABLE_GET_DATA,
                                                varindex,
                                                varunit,
                                                SIMCONNECT_DATATYPE.FLOAT64,
                                                0.0f,
                                                currentVarTag);
                                            scriptVariableGetList.Add(readVarKey, currentVarTag);
                                            currentVarTag++;
                                            done = true;
                                        }
                                        else
                                        {
                                            profile.StartupLog("SH GetVar: " + varindex + ", " + varunit + " - rejected");
                                        }
                                    }
                                    else
                                    {
                                        done = true;
                                    }
                                }
                                else
                                {
                                    if (!scriptVariableStringGetList.ContainsKey(readVarKey))
                                    {
                                        if (TormeLia.SimConnectDefinitions.FlightSimVariableList.Instance.IsSimVariable(varindex) ||
                                            TormeLia.SimConnectDefinitions.MsfsHTMLEvents.Instance.IsVariable(varindex))
                                        {

                                            profile.StartupLog("SH GetStrVar: " + varindex + ", " + varunit + " - " + (sendIdCounter++).ToString());
                                            Sim.AddToDataDefinition(
                                                DEFINITIONS.VARIABLE_GET_STRING_DATA,
                                                varindex,
                                                null,
                                                SIMCONNECT_DATATYPE.STRING256,
                                                0.0f,
                                                currentStringVarTag);
                                            scriptVariableStringGetList.Add(readVarKey, currentStringVarTag);
                                            currentStringVarTag++;
                                            done = true;
                                        }
                                        else
                                        {
                                            profile.StartupLog("SH GetVar: " + varindex + ", " + varunit + " - rejected");
                                        }
                                    }
                                    else
                                    {
                                        done = true;
                                    }
                                }
                            }
                        }
                        if (!done)
                        {
                            if (!varHeader.Equals("(C:")) // Spad Setters are not LVároptions
                            {
                                if (!MainWindow.LocalVariables.ContainsKey(readVarKey))
                                {
                                    profile.StartupLog("SH GetLVar: " + readVarKey);
                                    if (readVarKey.Contains(", String"))
                                    {
                                        MainWindow.LocalVariables.Add(readVarKey, new LVarValue(""));
                                    }
                                    else
                                    {
                                        MainWindow.LocalVariables.Add(readVarKey, new LVarValue(0.0));
                                        if (readVarKey.Contains(",") && !readVarKey.Contains("FPL_WP")) // (L:A320_Neo_MCDU_1_LeftInput, string) (B:TOR_TO_Set_BBoxAngle_184") (A:LIGHT POTENTIOMETER:92, percent"
                                        {
                                            var svar = new SimVar();
                                            svar.var = readVarKey;
                                            lVarGetComm.AddVar(svar);
                                        }
                                    }
                                }
                            }
                        }
                        // The search continues after the closing bracket, so every occurrence is
                        // visited once.
                        readPos = scriptStr.IndexOf(varHeader, readEndPos);
                    }
                }
            }
            catch
            {
            }

        }


        /// <summary>
        /// Registers every occurrence of one write header. (&gt;L: and (&gt;C: targets create a
        /// LocalVariables entry under the key without '&gt;'. Key events are bound to ids once.
        /// (&gt;A:, (&gt;P: and (&gt;E: targets with a known numeric variable get their own
        /// definition, keyed by the text including '&gt;'.
        /// </summary>
        void AddSetVariable(String scriptStr, String varHeader)
        {
            try
            {
                if (scriptStr != null)
                {
                    int readPos = scriptStr.IndexOf(varHeader);
                    while (readPos >= 0)
                    {
                        int readEndPos = scriptStr.IndexOf(")", readPos);
                        String readVarKey = scriptStr.Substring(readPos, readEndPos - readPos + 1);

                        if (varHeader.Equals("(>L:") || varHeader.Equals("(>C:")) // >C: is script only though!
                        {
                            readVarKey = (readVarKey.Replace(">", "")).Trim();
                            if (!MainWindow.LocalVariables.ContainsKey(readVarKey))
                            {
                                if (readVarKey.Contains(", String"))
                                {
                                    MainWindow.LocalVariables.Add(readVarKey, new LVarValue(""));
                                }
                                else
                                {
                                    MainWindow.LocalVariables.Add(readVarKey, new LVarValue(0.0));
                                }
                            }
                        }
                        else
                        {
                            if (varHeader.Equals("(>K:") && !readVarKey.Contains(",") && !readVarKey.Contains(">K:2:"))
                            {
                                // A |n repeat count is stripped before binding, so (>K:FOO|3)
                                // binds FOO.
                                int pos2 = readVarKey.IndexOf("|");
                                if (pos2 > 0)
                                {
                                    readVarKey = readVarKey.Substring(0, pos2) + ")";
                                }
                                string evt = readVarKey.Substring(4, readVarKey.Length - 5).Trim();
                                // Names that are profile scripts, or that contain '-', are not
                                // bound. Scripts run as script calls instead of events.
                                if (!profile.IsScript(evt))
                                {
                                    if (!scriptKeyEventsList.ContainsKey(evt))
                                    {
                                        // map an event id
                                        if (!evt.Contains("-"))
                                        {
                                            profile.StartupLog("SH SetEvt: " + evt + " - " + (sendIdCounter++).ToString());

                                            EVENTS eid = EventAssignmentCache.Instance.BindEvent(Sim.Connect, evt, currentEvent);
                                            if (eid == currentEvent)
                                            {
                                                // if the event was not in the cache add it to the notification group
                                                // this improves performance for custom events
                                                Sim.AddClientEventToNotificationGroup(NOTIFICATION_GROUPS.EVENT_GROUP, eid, false);
                                            }
                                            currentEvent++;
                                            scriptKeyEventsList.Add(evt, eid);

                                        }
                                    }
                                }


                            }
                            if (varHeader.Equals("(>A:") || varHeader.Equals("(>P:") || varHeader.Equals("(>E:"))
                            {
                                string[] varparts = readVarKey.Split(',');
                                if (varparts.Length == 2 && !this.scriptVariableSetList.ContainsKey(readVarKey))
                                {

                                    string varindex = varparts[0].Substring(4).Trim();

                                    if (TormeLia.SimConnectDefinitions.FlightSimVariableList.Instance.IsSimVariable(varindex) ||
                                        TormeLia.SimConnectDefinitions.MsfsHTMLEvents.Instance.IsVariable(varindex))
                                    {

                                        string varunit = varparts[1].Substring(0, varparts[1].Length - 1).Trim();

                                        if (!varunit.ToLower().Contains("string"))
                                        {
                                            profile.StartupLog("SH SetVar: " + varindex + ", " + varunit + " - " + (sendIdCounter++).ToString());
                                            Sim.AddToDataDefinition(
                                                currentDef,
                                                varindex,
                                                varunit,
                                                SIMCONNECT_DATATYPE.FLOAT64,
                                                0.0f,
                                                SimConnect.SIMCONNECT_UNUSED);

                                            // Each definition gets its own single-double struct
                                            // registration, so ProcessScript can send one value
                                            // per definition.
                                            Sim.RegisterDataDefineStruct<varValueStruct>(currentDef);
                                            scriptVariableSetList.Add(readVarKey, currentDef++);
                                        }

                                    }

                                }
                            }
                        }
                        readPos = scriptStr.IndexOf(varHeader, readEndPos);
                    }
                }
            }
            catch
            {
            }

        }

        public void TestScript(string rpnCode)
        {
            // Registers the code's variables. Online the code waits for a TEST_SCRIPT snapshot,
            // which runs it with the debug display, and a PROCESS_SCRIPTS request follows so
            // queued calls run too. The string request goes first. Offline the code runs at once
            // on current values.
            if (Sim != null)
            {
                if (rpnCode != null)
                {
                    try
                    {
                        ParseVariables(rpnCode);
                        if (offlineMode)
                        {
                            ProcessScript(new ScriptCall(rpnCode), true);
                        }
                        else
                        {
                            if (this.currentStringVarTag > 0)
                            {
                                Sim.RequestDataOnSimObject(DATA_REQUESTS.READ_STRING_VARIABLES, DEFINITIONS.VARIABLE_GET_STRING_DATA, SimConnect.SIMCONNECT_OBJECT_ID_USER, SIMCONNECT_PERIOD.ONCE, SIMCONNECT_DATA_REQUEST_FLAG.TAGGED);
                            }
                            this.testScripts.Add(rpnCode);
                            Sim.RequestDataOnSimObject(ScriptHandlerWorker.DATA_REQUESTS.TEST_SCRIPT, ScriptHandlerWorker.DEFINITIONS.VARIABLE_GET_DATA, SimConnect.SIMCONNECT_OBJECT_ID_USER, SIMCONNECT_PERIOD.ONCE, SIMCONNECT_DATA_REQUEST_FLAG.TAGGED);
                            Sim.RequestDataOnSimObject(DATA_REQUESTS.PROCESS_SCRIPTS, ScriptHandlerWorker.DEFINITIONS.VARIABLE_GET_DATA, SimConnect.SIMCONNECT_OBJECT_ID_USER, SIMCONNECT_PERIOD.ONCE, SIMCONNECT_DATA_REQUEST_FLAG.TAGGED);
                        }

                    }
                    catch
                    {
                    }
                }
            }
        }

        DispatcherTimer autoscriptTimer;
        DispatcherTimer shutdownTimer;

        /// <summary>
        /// forceError marks the pending baseline exception, and forceErrorSendId stores its send
        /// id. sendIdCounter numbers the definitions in StartupLog lines for comparison with
        /// errloc.
        /// </summary>
        bool forceError = false;
        private uint forceErrorSendId = 0;
        private int sendIdCounter = 0;

        RPNParser rPars;
        AircraftConfiguration currentConfig = null;
        /// <summary>
        /// aliveCounter counts script timer ticks without a connection. errorState records that an
        /// error state was reported.
        /// </summary>
        int aliveCounter = 0;
        bool errorState = false;
        /// <summary>
        /// True when the set area may take a new batch. WriteLVarsSet clears it, and an empty
        /// readback or the timer's counter sets it again.
        /// </summary>
        bool ClearToWriteLvars = false;

        /// <summary>
        /// ClearToWriteCounter counts ticks spent waiting for the set area. The other counter
        /// counts errors in the window hook.
        /// </summary>
        int ClearToWriteCounter = 0;
        int AccessViolationExceptionCounter = 0;

        /// <summary>
        /// Marks the first tick after a start, which switches to the regular interval.
        /// forcedLvarReadCtr counts ticks with work. stringVarsUpdate spaces out string snapshot
        /// requests.
        /// </summary>
        bool autoscriptTimerFirst = true;
        int forcedLvarReadCtr = 0;
        int stringVarsUpdate = 0;

        /// <summary>
        /// Timer event that handles all script execution
        /// </summary>
        /// <param name="sender">not used</param>
        /// <param name="e">not used</param>
        private void AutoscriptTimer_Tick(object sender, EventArgs e)
        {
            // The main loop: every 75 ms after a 35 ms first tick. In order it syncs lVarKeys,
            // queues autoscripts, paused scripts and listener reactions, steps conversations and
            // the checklist, moves prepared code into the queue, writes pending data, and requests
            // the PROCESS_SCRIPTS snapshot whose arrival runs the queue. Without a connection it
            // counts ticks instead.
            if (autoscriptTimerFirst)
            {
                autoscriptTimerFirst = false;
                autoscriptTimer.Interval = new TimeSpan(0, 0, 0, 0, 75);
            }
            // The token is put back, so the shutdown timer still finds it and closes the window.
            if(_stop.TryDequeue(out bool stop))
            {
                autoscriptTimer.Stop();
                _stop.Enqueue(true);
                return;
            }
            try
            {
                // Variable sync, autoscripts, paused scripts and listeners need a configuration
                // and a connection. Conversations and the checklist below run in any case.
                if (this.currentConfig != null && this.Processing)
                {
                    this.forcedLvarReadCtr++;
                    // Only counts are compared. More keys in LocalVariables than in lVarKeys means
                    // additions and fewer means removals. Either difference leads to one full
                    // rewrite of the get areas.
                    if (lVarKeys.Count < MainWindow.LocalVariables.Count)
                    {
                        foreach (string s in MainWindow.LocalVariables.Keys)
                        {
                            if (s != null)
                            {
                                if (!lVarKeys.Contains(s))
                                {
                                    lVarKeys.Add(s);
                                    if (s.Contains(",")
                                        && !s.Contains(", String")
                                        && !s.Contains("FPL_WP")) // (L:A320_Neo_MCDU_1_LeftInput, string) (B:TOR_TO_Set_BBoxAngle_184") (A:LIGHT POTENTIOMETER:92, percent"
                                    {
                                        // Added with the cached value, so the get area starts from
                                        // what the display already shows.
                                        var svar = new SimVar();
                                        svar.var = s;
                                        svar.value = MainWindow.LocalVariables[s].dVal;
                                        lVarGetComm.AddVar(svar);
                                    }

                                }
                            }
                        }
                        this.WriteLVarsGet();
                    }
                    else if (lVarKeys.Count > MainWindow.LocalVariables.Count)
                    {
                        // Keys to remove are collected first, because lVarKeys is being
                        // enumerated. Only keys with a unit were on the watch list.
                        List<string> removeLVars = new List<string>();
                        foreach (string s in lVarKeys)
                        {
                            if (!MainWindow.LocalVariables.ContainsKey(s))
                            {
                                removeLVars.Add(s);
                            }
                        }
                        foreach (string s in removeLVars)
                        {
                            lVarKeys.Remove(s);
                            if (s.Contains(","))
                            {
                                var svar = new SimVar();
                                svar.var = s;
                                lVarGetComm.RemoveVar(svar);
                            }
                        }
                        this.WriteLVarsGet();
                    }
                    else if (this.cdaImbalance)
                    {
                        this.WriteLVarsGet();
                    }

                    // Process Script not tied to aircraft config (like aircraft change)
                    foreach (AutoScript ascr in profile.GlobalScripts)
                    {
                        ProcessAutoScript(ascr);
                    }

                    // Process Script tied to aircraft config (like aircraft change)
                    if (currentConfig.autoScripts != null)
                    {
                        foreach (AutoScript ascr in currentConfig.autoScripts)
                        {
                            // Configuration autoscripts that are also global are skipped, so each
                            // runs only once per tick.
                            if (!profile.GlobalScripts.Contains(ascr))
                            {
                                ProcessAutoScript(ascr);
                            }
                        }
                    }

                    // Run the paused script queue
                    long now = DateTime.Now.Ticks;
                    // Due entries are removed before their code is queued. i advances only past
                    // entries that stay, so a removal does not skip the next entry.
                    for (int i = 0; i < pausedScripts.Count; )
                    {
                        PausedScript pscr = pausedScripts[i];
                        if (pscr.triggerAtTicks < now)
                        {
                            pausedScripts.RemoveAt(i);
                            this.ExecuteRemoteScriptCode(pscr.code);
                        }
                        else
                        {
                            i++;
                        }
                    }

                    // React to changes of results of registered scripts
                    foreach (string k in mapScriptToCode.Keys)
                    {
                        // Each watched expression is evaluated on current values. The first result
                        // is recorded and fires; later results fire only when they differ. Firing
                        // queues each code line with the new result, rounded to int, in front:
                        // result 2 with code (>L:X) gives 2 (>L:X).
                        double newres = this.GetRpnDoubleResult(k);
                        if (mapScriptToResult.TryGetValue(k, out double oldres))
                        {
                            if (oldres == newres)
                            {
                                continue;
                            }
                        }
                        else
                        {
                            mapScriptToResult.Add(k, newres);
                        }
                        mapScriptToResult[k] = newres;
                        if (mapScriptToCode.TryGetValue(k, out List<string> codes))
                        {
                            foreach (string c in codes)
                            {
                                if (c.StartsWith(" "))
                                {
                                    _scriptFiFo.Enqueue(new ScriptCall(Convert.ToInt32(newres).ToString() + c));
                                }
                                else
                                {
                                    _scriptFiFo.Enqueue(new ScriptCall(Convert.ToInt32(newres).ToString() + " " + c));
                                }
                            }
                        }
                    }
                }

                // Process Conversations
                foreach (string ck in conversationStack.Keys)
                {
                    // Plain lines run straight away one after another, and their SLEEP, SPLIT and
                    // WAIT times add to a wait that starts at 250 ticks. A [condition] line then
                    // waits until that time has passed and speech is idle, and runs only if the
                    // condition evaluates nonzero.
                    Conversation conv = conversationStack[ck];
                    if (conv.stack.Count > 0)
                    {
                        if (DateTime.Now.Ticks > conv.waitToContinue)
                        {
                            string s = conv.stack[0];
                            if (s != null && !s.StartsWith("["))
                            {
                                long wait = 250;
                                while (s != null && !s.StartsWith("["))
                                {
                                    // A *text* line is not run. It becomes the reminder that
                                    // repeats while a later condition fails.
                                    if (s.StartsWith("*") && s.EndsWith("*"))
                                    {
                                        conv.reminderScript = s.Substring(1, s.Length - 2);
                                        conv.stack.RemoveAt(0);
                                        conv.lastAction = DateTime.Now.Ticks;
                                        s = conv.stack[0];
                                    }
                                    else
                                    {
                                        wait = wait + GetWaitingTicks(s, "(SLEEP:");
                                        wait = wait + GetWaitingTicks(s, "(SPLIT:");
                                        wait = wait + GetWaitingTicks(s, "(WAIT:");
                                        conv.lastAction = DateTime.Now.Ticks;
                                        this.ExecuteRemoteScriptCode(s);
                                        conv.stack.RemoveAt(0);
                                        // The counter variable counts the lines taken, so others
                                        // can follow progress.
                                        MainWindow.LocalVariables[conv.varKey].dVal++;
                                        if (conv.stack.Count > 0)
                                        {
                                            s = conv.stack[0];
                                        }
                                        else
                                        {
                                            s = null;
                                        }
                                    }
                                }
                                if (wait > 0)
                                {
                                    conv.waitToContinue = DateTime.Now.Ticks + wait;
                                }
                            }
                            if (s == null)
                            {
                                continue;
                            }
                            if (DateTime.Now.Ticks <= conv.waitToContinue || (this.speechSyn != null && this.speechSyn.State != SynthesizerState.Ready))
                            {
                                continue;
                            }
                            conv.stack.RemoveAt(0);
                            MainWindow.LocalVariables[conv.varKey].dVal++;
                            if (s.Length > 2)
                            {
                                int pos = s.IndexOf("]");
                                if (pos > 0)
                                {
                                    string oc = s.Substring(1, pos - 1);
                                    // A numeric bracket such as [5000] is not a condition, so the
                                    // step just runs.
                                    if (oc != null && oc.Length > 0 && !isNumeric(oc))
                                    {
                                        bool skip = false;
                                        // |SKIP drops the step when the condition is false instead
                                        // of waiting for it.
                                        int skippos = oc.IndexOf("|SKIP");
                                        if (skippos > 0)
                                        {
                                            oc = oc.Substring(0, skippos);
                                            skip = true;
                                        }
                                        if (this.GetRpnDoubleResult(oc) == 0)
                                        {
                                            if (skip)
                                            {
                                                continue;
                                            }
                                            else
                                            {
                                                // Without SKIP the line goes back on the stack and
                                                // the counter is undone, so it is tried again next
                                                // tick. While it waits, the reminder runs at most
                                                // once every 20 seconds (200,000,000 ticks).
                                                conv.stack.Insert(0, s);
                                                MainWindow.LocalVariables[conv.varKey].dVal--;

                                                if (conv.reminderScript == null)
                                                {
                                                    continue;
                                                }
                                                if (DateTime.Now.Ticks - conv.lastAction <= 200000000)
                                                {
                                                    continue;
                                                }
                                                conv.lastAction = DateTime.Now.Ticks;
                                                this.ExecuteRemoteScriptCode(conv.reminderScript);
                                            }
                                            continue;
                                        }
                                    }
                                    // remove conditional part
                                    s = s.Substring(pos + 1).Trim();
                                    // A conditional step's own waits count without the 250-tick
                                    // start.
                                    long wait = GetWaitingTicks(s, "(SLEEP:");
                                    wait = wait + GetWaitingTicks(s, "(SPLIT:");
                                    wait = wait + GetWaitingTicks(s, "(WAIT:");
                                    if (wait > 0)
                                    {
                                        conv.waitToContinue = DateTime.Now.Ticks + wait;
                                    }
                                    conv.lastAction = DateTime.Now.Ticks;
                                    conv.reminderScript = null;
                                    ExecuteRemoteScriptCode(s);
                                    continue;
                                }
                            }
                        }
                    }
                    // A finished conversation resets its counter to 0 and is removed. The loop
                    // breaks right after Remove, because the dictionary cannot be enumerated
                    // further after a change, so at most one conversation finishes per tick.
                    if (conv.stack.Count == 0)
                    {
                        MainWindow.LocalVariables[conv.varKey].dVal = 0;
                        conversationStack.Remove(ck);
                        break;
                    }
                }

                // Process Checklist
                if (!this.waitingForConfirmation && checkListStack.Count > 0)
                {
                    // Steps through the checklist like a conversation, with one shared stack. A
                    // conditional step can also wait for a confirmation.
                    if (DateTime.Now.Ticks > checklistContinueAtTicks)
                    {
                        string s = checkListStack[0];
                        if (s != null && !s.StartsWith("["))
                        {
                            long wait = 250;
                            while (s != null && !s.StartsWith("["))
                            {
                                wait = wait + GetWaitingTicks(s, "(SLEEP:");
                                wait = wait + GetWaitingTicks(s, "(SPLIT:");
                                wait = wait + GetWaitingTicks(s, "(WAIT:");
                                this.ExecuteRemoteScriptCode(s);
                                checkListStack.RemoveAt(0);
                                MainWindow.LocalVariables[checkListVarName].dVal++;
                                if (checkListStack.Count > 0)
                                {
                                    s = checkListStack[0];
                                }
                                else
                                {
                                    MainWindow.LocalVariables[checkListVarName].dVal = 0;
                                    s = null;
                                }
                            }
                            if (wait > 0)
                            {
                                this.checklistContinueAtTicks = DateTime.Now.Ticks + wait;
                            }
                        }
                        if (s != null)
                        {
                            if (DateTime.Now.Ticks > checklistContinueAtTicks && (this.speechSyn == null || this.speechSyn.State == SynthesizerState.Ready))
                            {
                                checkListStack.RemoveAt(0);
                                MainWindow.LocalVariables[checkListVarName].dVal++;
                                if (s.Length > 2)
                                {
                                    int pos = s.IndexOf("]");
                                    if (pos > 0)
                                    {
                                        // For a bracketed step waitingRepeatMillis becomes 10000
                                        // by default, a number given in the brackets, 0 for a true
                                        // condition or -1 for a false one. -1 does not run the
                                        // step; without SKIP the step goes back on the stack for
                                        // the next tick.
                                        this.waitingRepeatMillis = 10000;
                                        string oc = s.Substring(1, pos - 1);
                                        if (oc != null && oc.Length > 0)
                                        {
                                            if (!isNumeric(oc))
                                            {
                                                bool skip = false;
                                                int skippos = oc.IndexOf("|SKIP");
                                                if (skippos > 0)
                                                {
                                                    oc = oc.Substring(0, skippos);
                                                    skip = true;
                                                }
                                                if (this.GetRpnDoubleResult(oc) == 0)
                                                {
                                                    if (!skip)
                                                    {
                                                        checkListStack.Insert(0, s);
                                                        MainWindow.LocalVariables[checkListVarName].dVal--;
                                                    }
                                                    waitingForConfirmation = false;
                                                    this.waitingRepeatMillis = -1;

                                                }
                                                else
                                                {
                                                    this.waitingRepeatMillis = 0;
                                                }
                                            }
                                            else
                                            {
                                                try
                                                {
                                                    this.waitingRepeatMillis = Int32.Parse(oc);
                                                }
                                                catch
                                                {
                                                }
                                            }
                                        }

                                        if (waitingRepeatMillis >= 0)
                                        {
                                            s = s.Substring(pos + 1).Trim();
                                            if (s.Length > 0)
                                            {
                                                long wait = GetWaitingTicks(s, "(SLEEP:");
                                                wait = wait + GetWaitingTicks(s, "(SPLIT:");
                                                wait = wait + GetWaitingTicks(s, "(WAIT:");
                                                this.ExecuteRemoteScriptCode(s);
                                                // 0 means the step is done. A positive value waits
                                                // for AAO_CL_CHECKED and repeats the step at least
                                                // every 5000 ms, so [3000] repeats every 5000.
                                                if (waitingRepeatMillis == 0)
                                                {
                                                    waitingForConfirmation = false;
                                                }
                                                else
                                                {
                                                    if (waitingRepeatMillis < 5000)
                                                    {
                                                        waitingRepeatMillis = 5000;
                                                    }
                                                    waitingForConfirmation = true;
                                                }
                                                // Both times move ahead by the step's own waits, so
                                                // the repeat clock starts after the step has
                                                // finished its waits.
                                                waitingStartedAtTicks = DateTime.Now.Ticks + wait;
                                                this.checklistContinueAtTicks = DateTime.Now.Ticks + wait;
                                                this.lastChecklistCommand = s;
                                            }
                                            else
                                            {
                                                // An empty remainder records an empty command, which
                                                // the repeat block below skips.
                                                waitingStartedAtTicks = DateTime.Now.Ticks;
                                                this.lastChecklistCommand = s;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    // The checklist is done: its counter variable goes to 0 once and the name is
                    // released.
                    if (this.checkListStack.Count == 0)
                    {
                        if (this.checkListVarName != null)
                        {
                            MainWindow.LocalVariables[checkListVarName].dVal = 0;
                            checkListVarName = null;
                        }
                    }
                }
                // While a step waits, after waitingRepeatMillis the user is asked again and the
                // step repeats as long as the counter stays below 5 after counting. When it
                // reaches 5 the checklist ends and is cleared.
                if (this.waitingForConfirmation && this.lastChecklistCommand != null && this.lastChecklistCommand.Length > 0)
                {

                    TimeSpan span = new TimeSpan(DateTime.Now.Ticks - waitingStartedAtTicks);
                    if (span.TotalMilliseconds > this.waitingRepeatMillis)
                    {
                        this.waitingRepeatCounter++;
                        if (this.waitingRepeatCounter < 5)
                        {
                            // The prompt is queued before the step, so it comes first in the
                            // script queue.
                            this.ExecuteRemoteScriptCode("(SPEAK:Please confirm)");
                            var wait = GetWaitingTicks(lastChecklistCommand, "(SLEEP:");
                            wait = wait + GetWaitingTicks(lastChecklistCommand, "(SPLIT:");
                            wait = wait + GetWaitingTicks(lastChecklistCommand, "(WAIT:");
                            this.ExecuteRemoteScriptCode(lastChecklistCommand);

                            this.waitingForConfirmation = true;
                            this.waitingStartedAtTicks = DateTime.Now.Ticks + wait;
                        }
                        else
                        {
                            this.ExecuteRemoteScriptCode("(SPEAK:Checklist End)");
                            this.waitingForConfirmation = false;
                            this.lastChecklistCommand = null;
                            MainWindow.LocalVariables[checkListVarName].dVal = 0;
                            checkListStack.Clear();
                        }
                    }
                }

                // Prepared code is scanned here before it is queued, so its variables are
                // registered before this tick's snapshot request below.
                while (_prepareScriptFiFo.TryDequeue(out var scr))
                {
                    this.InitRemoteScriptCode(scr);
                    _scriptFiFo.Enqueue(new ScriptCall(scr));
                }

                if (Sim != null)
                {
                    // A write needs the set area to be free. After six ticks that find queued data
                    // while it is not free, the flag is set again and writing goes on.
                    if (this.lVarSetComm.HasData())
                    {
                        if (this.ClearToWriteLvars)
                        {
                            this.WriteLVarsSet();
                        }
                        else
                        {
                            ClearToWriteCounter++;
                            if (ClearToWriteCounter > 5)
                            {
                                ClearToWriteCounter = 0;
                                this.ClearToWriteLvars = true;
                            }
                        }
                    }
                    // More than 100 entries on the watch list force a rewrite, even when the key
                    // counts did not change.
                    if (this.lVarGetComm.HasData() && this.lVarGetComm.lvars != null && this.lVarGetComm.lvars.Count > 100)
                    {
                        this.WriteLVarsGet();
                    }


                    if (currentConfig != null)
                    {
                        // If aliveCounter is above 0 with no error state, or an error state is set
                        // with aliveCounter 0, state 0 is reported and both are reset.
                        if ((aliveCounter > 0 && !errorState) || (aliveCounter == 0 && errorState))
                        {
                            errorState = false;
                            aliveCounter = 0;
                            MainWindow.Instance._ModuleAlive.Enqueue(new ModuleState(AAO_MODULES.SCRIPT_HANDLER, 0));
                        }
                        // String values are requested on every eleventh tick, about every 825 ms
                        // at 75 ms, rather than on each tick.
                        stringVarsUpdate++;
                        if (stringVarsUpdate > 10)
                        {
                            stringVarsUpdate = 0;
                            if (this.currentStringVarTag > 0)
                            {
                                Sim.RequestDataOnSimObject(DATA_REQUESTS.READ_STRING_VARIABLES, DEFINITIONS.VARIABLE_GET_STRING_DATA, SimConnect.SIMCONNECT_OBJECT_ID_USER, SIMCONNECT_PERIOD.ONCE, SIMCONNECT_DATA_REQUEST_FLAG.TAGGED);
                            }
                        }

                        // Offline no reply will come, so the queued scripts run at once.
                        if (offlineMode)
                        {
                            // Run in Offline Mode
                            Offline_PROCESS_SCRIPTS();

                        }
                        else
                        {
                            // The reply arrives in simconnect_OnRecvSimobjectData, which runs the
                            // queued scripts on the fresh values.
                            Sim.RequestDataOnSimObject(DATA_REQUESTS.PROCESS_SCRIPTS, ScriptHandlerWorker.DEFINITIONS.VARIABLE_GET_DATA, SimConnect.SIMCONNECT_OBJECT_ID_USER, SIMCONNECT_PERIOD.ONCE, SIMCONNECT_DATA_REQUEST_FLAG.TAGGED);
                        }
                    }
                }
                else
                {
                    // Ticks without a connection: state 1 at 5 and state 2 at 50, about 3.75
                    // seconds at 75 ms. At 50 the connection is rebuilt and the counter restarts.
                    aliveCounter++;
                    if (aliveCounter == 5)
                    {
                        profile.logIt("SH: SimConnect connection interrupted");
                        MainWindow.Instance._ModuleAlive.Enqueue(new ModuleState(AAO_MODULES.SCRIPT_HANDLER, 1));
                    }
                    if (aliveCounter == 50)
                    {
                        profile.logIt("SH: SimConnect connection unstable");
                        MainWindow.Instance._ModuleAlive.Enqueue(new ModuleState(AAO_MODULES.SCRIPT_HANDLER, 2));
                    }
                    if (aliveCounter >= 50)
                    {

                        aliveCounter = 0;
                        profile.logIt("SH: SimConnect connection lost - reconnecting");
                        this.ButtonDisconnect_Click(null, null);
                        this.ButtonConnect_Click(null, null);
                    }
                }

            }
            catch (Exception ex)
            {
                profile.logIt("SH: Timer: " + ex.StackTrace);
            }
        }

        private long GetWaitingTicks(string nextLine, string header)
        {
            // Adds up the arguments of every header in the line, in milliseconds, and returns
            // ticks at 10,000 per millisecond. A low|high range counts as high, the longest it may
            // wait. (SLEEP:500) and (SLEEP:200|300) in one line give 800 ms, or 8,000,000 ticks.
            // Bad arguments are skipped.
            int nextWaiting = 0;
            for (int wpos = nextLine.IndexOf(header); wpos >= 0; wpos = nextLine.IndexOf(header, wpos + 1))
            {
                int pos3 = nextLine.IndexOf(")", wpos);
                try
                {
                    string waitStr = nextLine.Substring(wpos + header.Length, pos3 - wpos - header.Length);
                    if (waitStr.IndexOf("|") > 0)
                    {
                        string[] waitparts = waitStr.Split('|');

                        int low = int.Parse(waitparts[0]);
                        int high = int.Parse(waitparts[1]);

                        nextWaiting = nextWaiting + high;
                    }
                    else
                    {
                        nextWaiting = nextWaiting + int.Parse(waitStr);
                    }
                }
                catch
                {
                }
            }
            return nextWaiting * 10000L;
        }

        private void ProcessAutoScript(AutoScript ascr)
        {
            // On the first call after a load, records the start time. If the id names an ELDADEX
            // data block, it maps that block's client data and registers its structure type. Each
            // matching check overwrites the previous one.
            if (!ascr.loaded)
            {
                ascr.startedAt = DateTime.Now;
                ascr.loaded = true;
                if (ascr.scriptId.Contains(Eldadex737NGXEventList.ELDADEX_DATA_NAME))
                {
                    currentEldadexType = ELDADEX_TYPE.B737NGX;
                    Sim.ClearClientDataDefinition(DEFINITIONS.ELDADEX_DATA_DEFINITION);
                    Sim.MapClientDataNameToID(Eldadex737NGXEventList.ELDADEX_DATA_NAME, CLIENT_DATA_AREAS.ELDADEX_DATA_ID);
                    this.eldadexStruct = new Eldadex737NGXEventList.ELDADEX_Datastruct();
                    // The size comes from the marshalled structure, so the definition spans
                    // exactly one structure.
                    uint objSize = Convert.ToUInt32(Marshal.SizeOf(typeof(Eldadex737NGXEventList.ELDADEX_Datastruct)));
                    Sim.AddToClientDataDefinition(DEFINITIONS.ELDADEX_DATA_DEFINITION, 0, objSize, 0, 0);
                    this.RegisterClientDataDefineStruct<Eldadex737NGXEventList.ELDADEX_Datastruct>(DEFINITIONS.ELDADEX_DATA_DEFINITION);
                }
                if (ascr.scriptId.Contains(Eldadex737NG3EventList.ELDADEX_DATA_NAME))
                {
                    currentEldadexType = ELDADEX_TYPE.B737NG3;
                    Sim.ClearClientDataDefinition(DEFINITIONS.ELDADEX_DATA_DEFINITION);
                    Sim.MapClientDataNameToID(Eldadex737NG3EventList.ELDADEX_DATA_NAME, CLIENT_DATA_AREAS.ELDADEX_DATA_ID);
                    this.eldadexStruct = new Eldadex737NG3EventList.ELDADEX_Datastruct();
                    uint objSize = Convert.ToUInt32(Marshal.SizeOf(typeof(Eldadex737NG3EventList.ELDADEX_Datastruct)));
                    Sim.AddToClientDataDefinition(DEFINITIONS.ELDADEX_DATA_DEFINITION, 0, objSize, 0, 0);
                    this.RegisterClientDataDefineStruct<Eldadex737NG3EventList.ELDADEX_Datastruct>(DEFINITIONS.ELDADEX_DATA_DEFINITION);
                }
                if (ascr.scriptId.Contains(Eldadex777EventList.ELDADEX_DATA_NAME))
                {
                    currentEldadexType = ELDADEX_TYPE.B777X;
                    Sim.ClearClientDataDefinition(DEFINITIONS.ELDADEX_DATA_DEFINITION);
                    Sim.MapClientDataNameToID(Eldadex777EventList.ELDADEX_DATA_NAME, CLIENT_DATA_AREAS.ELDADEX_DATA_ID);
                    this.eldadexStruct = new Eldadex777EventList.ELDADEX_Datastruct();
                    uint objSize = Convert.ToUInt32(Marshal.SizeOf(typeof(Eldadex777EventList.ELDADEX_Datastruct)));
                    Sim.AddToClientDataDefinition(DEFINITIONS.ELDADEX_DATA_DEFINITION, 0, objSize, 0, 0);
                    this.RegisterClientDataDefineStruct<Eldadex777EventList.ELDADEX_Datastruct>(DEFINITIONS.ELDADEX_DATA_DEFINITION);
                }
                if (ascr.scriptId.Contains(Eldadex747EventList.ELDADEX_DATA_NAME))
                {
                    currentEldadexType = ELDADEX_TYPE.B747QOTS;
                    Sim.ClearClientDataDefinition(DEFINITIONS.ELDADEX_DATA_DEFINITION);
                    Sim.MapClientDataNameToID(Eldadex747EventList.ELDADEX_DATA_NAME, CLIENT_DATA_AREAS.ELDADEX_DATA_ID);
                    this.eldadexStruct = new Eldadex747EventList.ELDADEX_Datastruct();
                    uint objSize = Convert.ToUInt32(Marshal.SizeOf(typeof(Eldadex747EventList.ELDADEX_Datastruct)));
                    Sim.AddToClientDataDefinition(DEFINITIONS.ELDADEX_DATA_DEFINITION, 0, objSize, 0, 0);
                    this.RegisterClientDataDefineStruct<Eldadex747EventList.ELDADEX_Datastruct>(DEFINITIONS.ELDADEX_DATA_DEFINITION);
                }

            }
            // LOOP scripts run every delayMilliseconds. Ids containing ELDADEX_ and ending in
            // _Data first request the block. Other types run once after the delay. Running means
            // queueing a call with value 1.
            if (ascr.type == AUTOSCRIPT_TYPE.LOOP)
            {
                TimeSpan t = new TimeSpan(DateTime.Now.Ticks - ascr.startedAt.Ticks);
                if (t.TotalMilliseconds >= ascr.delayMilliseconds)
                {
                    ascr.startedAt = DateTime.Now;
                    if(ascr.scriptId.Contains("ELDADEX_") && currentEldadexType != ELDADEX_TYPE.NONE && ascr.scriptId.EndsWith("_Data"))
                    {
                        this.Sim.RequestClientData(CLIENT_DATA_AREAS.ELDADEX_DATA_ID, DATA_REQUESTS.READ_ELDADEX_DATA, DEFINITIONS.ELDADEX_DATA_DEFINITION, SIMCONNECT_CLIENT_DATA_PERIOD.ONCE, SIMCONNECT_CLIENT_DATA_REQUEST_FLAG.DEFAULT);
                    }
                    this._scriptFiFo.Enqueue(new ScriptCall(1, ascr.scriptId));

                }
            }
            else
            {
                if (!ascr.executed)
                {
                    TimeSpan t = new TimeSpan(DateTime.Now.Ticks - ascr.startedAt.Ticks);
                    if (t.TotalMilliseconds >= ascr.delayMilliseconds)
                    {
                        ascr.executed = true;
                        this._scriptFiFo.Enqueue(new ScriptCall(1, ascr.scriptId));

                    }
                }

            }
        }

        #endregion
        #region remote functions
        public bool Processing
        {
            // True while a wrapper exists, online or offline. The remote entry points do nothing
            // when it is false.
            get { return Sim != null; }
        }

        /// <summary>
        /// Scans code once. The text goes into checkedScripts only after ParseVariables returns.
        /// </summary>
        public void InitRemoteScriptCode(string scriptString)
        {
            if (Sim != null)
            {
                if (!checkedScripts.Contains(scriptString))
                {
                    try
                    {
                        ParseVariables(scriptString);
                        checkedScripts.Add(scriptString);
                    }
                    catch
                    {

                    }
                }
            }
        }
        /// <summary>
        /// Looks the script up by id, scans its code once and marks it as in use by the current
        /// configuration.
        /// </summary>
        public void InitRemoteScript(string scriptid)
        {
            Script scr = profile.GetScript(scriptid);
            if (Sim != null && scr != null)
            {

                if (!checkedScripts.Contains(scr.script))
                {
                    try
                    {
                        ParseVariables(scr.script);
                        checkedScripts.Add(scr.script);

                    }
                    catch
                    {

                    }
                }
                if (this.currentConfig != null)
                {
                    this.currentConfig.AddRemoteScript(scriptid);
                }
            }

        }

        /// <summary>
        /// Code is scanned and queued by the timer, so it runs with the snapshot after the next
        /// tick. Calls while not connected are dropped.
        /// </summary>
        public void ExecuteRemoteScriptCode(string scriptString)
        {
            if (this.Processing)
            {
                _prepareScriptFiFo.Enqueue(scriptString);
            }
        }

        /// <summary>
        /// Queues the call and requests a snapshot at once, so it runs without waiting for the
        /// timer. Offline it runs at once.
        /// </summary>
        public void ExecuteRemoteScript(string scriptId, double scriptVarValue)
        {
            if (this.Processing)
            {
                InitRemoteScript(scriptId);
                _scriptFiFo.Enqueue(new ScriptCall(scriptVarValue, scriptId));
                if (offlineMode)
                {
                    Offline_PROCESS_SCRIPTS();
                    return;
                }
                Sim.RequestDataOnSimObject(DATA_REQUESTS.PROCESS_SCRIPTS, ScriptHandlerWorker.DEFINITIONS.VARIABLE_GET_DATA, SimConnect.SIMCONNECT_OBJECT_ID_USER, SIMCONNECT_PERIOD.ONCE, SIMCONNECT_DATA_REQUEST_FLAG.TAGGED);
            }
        }


        /// <summary>
        /// Code not yet scanned returns 0 now and is queued to be scanned and run, so a later call
        /// with the same text gets a value. Scanned code is evaluated on current values without
        /// applying its assignments.
        /// </summary>
        public double GetRemoteScriptDoubleValue(string scriptString)
        {
            if (this.Processing)
            {
                if (!checkedScripts.Contains(scriptString))
                {
                    _prepareScriptFiFo.Enqueue(scriptString);
                    return 0;
                }
                return GetRpnDoubleResult(scriptString);
            }
            return 0;
        }

        /// <summary>
        /// Same as the numeric version, returning an empty string when the code is unknown or not
        /// connected.
        /// </summary>
        public string GetRemoteScriptStringValue(string scriptString)
        {
            if (this.Processing)
            {
                if (!checkedScripts.Contains(scriptString))
                {
                    _prepareScriptFiFo.Enqueue(scriptString);
                    return "";
                }
                return GetRpnStringResult(scriptString);
            }
            return "";
        }

        /// <summary>
        /// Queues a write for the set area, bypassing script parsing.
        /// </summary>
        public void AddSetVar(SimVar var)
        {
            this.lVarSetComm.ForceAddVar(var);
        }

        /// <summary>
        /// Returns a variable's tag: the numeric list first, then the string list, and -1 if it is
        /// in neither.
        /// </summary>
        public int GetVariableSusIndex(string varName)
        {
            if (scriptVariableGetList.ContainsKey(varName))
            {
                return Convert.ToInt32(this.scriptVariableGetList[varName]);
            }
            if (scriptVariableStringGetList.ContainsKey(varName))
            {
                return Convert.ToInt32(this.scriptVariableStringGetList[varName]);
            }
            return -1;
        }
        public void ClearScripts()
        {
            // A lighter reset than InitScripts. It clears numeric get definitions, lists and
            // queues, closes speech and drops currentConfig, so the timer's script work stops. The
            // timer is stopped as well.
            profile.StartupLog("SH ClearScripts for");
            if (Sim != null)
            {
                profile.ResetScriptCache();
                MainWindow.Instance.ClearLocalVariables();
                autoscriptTimer.Stop();
                exCounter.Clear();
                Sim.ClearDataDefinition(DEFINITIONS.VARIABLE_GET_DATA);
                currentDef = DEFINITIONS.ASSIGNED_VARIABLE_BASE;
                currentVarTag = 0;
                scriptVariableGetList.Clear();
                scriptVariableSetList.Clear();
                checkedScripts.Clear();
                oneShotScripts.Clear();
                pausedScripts.Clear();
                lVarGetComm = new LVarGetCommObject();
                lVarSetComm = new LVarCommObject();
                lVarKeys.Clear();
                currentConfig = null;
                CloseTTS();
            }
        }

        #endregion
        #region Microsoft SAPI stuff

        /// <summary>
        /// speechSyn is the synthesizer currently speaking and is null when none is.
        /// SpeechSyn_SpeakCompleted passes the role to the next queued one.
        /// </summary>
        SpeechSynthesizer speechSyn = null;
        bool offlineMode = false;
        string lastSelectedVoice = null;

        //speechsyn stuff
        private void StartTTS()
        {
            // If creation fails speechSyn stays null, so the next SPEAK tries again.
            try
            {

                speechSyn = new SpeechSynthesizer();
                speechSyn.SpeakCompleted += SpeechSyn_SpeakCompleted;
                speechSyn.SetOutputToDefaultAudioDevice();
            }
            catch
            {
                speechSyn = null;
            }
        }

        private void SpeechSyn_SpeakCompleted(object sender, SpeakCompletedEventArgs e)
        {
            // Each synthesizer speaks one line. The finished one is disposed, and the next queued
            // one, if any, takes over and starts speaking.
            speechSyn.SpeakCompleted -= SpeechSyn_SpeakCompleted;
            speechSyn.Dispose();
            speechSyn = null;
            if (speechStack.Count > 0)
            {
                speechSyn = speechStack[0].speechSyn;
                speechSyn.SpeakCompleted += SpeechSyn_SpeakCompleted;
                speechSyn.SpeakAsync(speechStack[0].lineToSpeak);
                speechStack.RemoveAt(0);

            }

        }

        private void CloseTTS()
        {
            // Queued lines are dropped along with the current synthesizer.
            if (speechSyn != null)
            {
                try
                {
                    this.speechStack.Clear();
                    speechSyn.Dispose();
                }
                catch
                {

                }
            }
            speechSyn = null;
        }


        private void PlaySound(string soundFile, int soundvol, bool loop)
        {
            // Stops an earlier playback of the same file first, so each URI has at most one entry.
            // The path is made absolute under soundPath and keyed by its URI. The play task is not
            // awaited; its token is stored so StopSound and ClearMediaPlayers can end it.
            try
            {
                StopSound(soundFile);
                System.Threading.CancellationTokenSource cancToken = new System.Threading.CancellationTokenSource();
                var sToPlay = new Uri(new Uri(Path.Combine(Definitions.Instance.soundPath, soundFile)).AbsoluteUri);
                if (loop)
                {
                    PlayAudioLoopAsync(sToPlay, soundvol, cancToken.Token);
                }
                else
                {
                    PlayAudioAsync(sToPlay, soundvol, cancToken.Token);

                }
                mediaPlayers.Add(sToPlay, cancToken);

            }
            catch
            {
            }
        }
        private void PlayRandomSound(DirectoryInfo dinf, int soundvol, bool loop)
        {
            // Does nothing while any file from the folder is still playing, checked by URI prefix.
            // Otherwise it picks one file at random. For an empty folder, rnd.Next(0) returns 0
            // and the index throws, which the catch absorbs.
            try
            {
                var dirName = new Uri(new Uri(dinf.FullName).AbsoluteUri);
                foreach (var sKey in mediaPlayers.Keys)
                {
                    if (sKey.ToString().Contains(dirName.ToString()))
                    {
                        return;
                    }
                }

                var patterns = dinf.GetFiles();
                int r = rnd.Next(patterns.Length);

                System.Threading.CancellationTokenSource cancToken = new System.Threading.CancellationTokenSource();
                var sToPlay = new Uri(new Uri(patterns[r].FullName).AbsoluteUri);
                if (loop)
                {
                    PlayAudioLoopAsync(sToPlay, soundvol, cancToken.Token);
                }
                else
                {
                    PlayAudioAsync(sToPlay, soundvol, cancToken.Token);

                }
                mediaPlayers.Add(sToPlay, cancToken);

            }
            catch
            {
            }
        }

        public async Task PlayAudioLoopAsync(Uri sFile, int volume, System.Threading.CancellationToken cancellationToken)
        {
            // Loops the file endlessly through a MediaTimeline. The 100-hour delay keeps the
            // method waiting until the token is cancelled, and then finally stops and closes the
            // player. Volume 0–100 maps to 0.0–1.0.
            MediaTimeline timeline = new MediaTimeline(sFile);
            timeline.RepeatBehavior = System.Windows.Media.Animation.RepeatBehavior.Forever;
            var mediaPlayer = new MediaPlayer();
            mediaPlayer.Volume = ((double)volume) / (100.0);
            mediaPlayer.Clock = timeline.CreateClock();
            mediaPlayer.Clock.Controller.Begin();

            try
            {
                await Task.Delay(new TimeSpan(100, 0, 0), cancellationToken);
            }
            finally
            {
                mediaPlayer.Clock.Controller.Stop();
                mediaPlayer.Close();
            }
        }

        public async Task PlayAudioAsync(Uri sFile, int volume, System.Threading.CancellationToken cancellationToken)
        {
            // Plays the file once. When it ends, the player closes and its entry is removed.
            // Cancelling does the same through finally.
            var mediaPlayer = new MediaPlayer();
            mediaPlayer.MediaEnded += (sender, e) => {
                mediaPlayer.Close();
                mediaPlayers.Remove(sFile);
            };
            mediaPlayer.Volume = ((double)volume) / (100.0);
            mediaPlayer.Open(sFile);
            mediaPlayer.Play();
            try
            {
                await Task.Delay(new TimeSpan(100, 0, 0), cancellationToken);
            }
            finally
            {
                mediaPlayer.Close();
                mediaPlayers.Remove(sFile);
            }
        }

        private void StopSound(string soundFile)
        {
            // Builds the URI the same way PlaySound does, so the key matches.
            var sToPlay = new Uri(new Uri(Path.Combine(Definitions.Instance.soundPath, soundFile)).AbsoluteUri);
            System.Threading.CancellationTokenSource cancToken;
            if (mediaPlayers.TryGetValue(sToPlay, out cancToken))
            {
                cancToken.Cancel();
                mediaPlayers.Remove(sToPlay);
            }
        }
        #endregion

        #region Miscellaneous
        private void CreateWinVar(string varname)
        {
            // Records the name for removal on close, then sets it to INIT for the user on a
            // background thread, so the caller does not wait on the write. Until that finishes,
            // readers see the name as missing.
            if (!environmentVariables.Contains(varname))
            {
                environmentVariables.Add(varname);
            }
            var thread = new Thread(() =>
            {
                Thread.CurrentThread.IsBackground = true;
                Environment.SetEnvironmentVariable(varname, "INIT", EnvironmentVariableTarget.User);
            });
            thread.Start();
        }

        //Offline Mode!
        private void Offline_PROCESS_SCRIPTS()
        {
            // Offline version of the PROCESS_SCRIPTS handler. It publishes sus to the web API, not
            // to the observer, and drains the script queue the same way.
            if (MainWindow.Instance.webApiHandler != null)
            {

                webDataStruct wds = new webDataStruct();
                int count = scriptVariableGetList.Count;
                wds.dVars = new SingleVar[count];
                for (int i = 0; i < count; i++)
                {
                    wds.dVars[i].id = sus.vars[i].id;
                    wds.dVars[i].value = sus.vars[i].value;
                }
                if (strSus.vars != null && currentStringVarTag > 0)
                    {
                    count = scriptVariableStringGetList.Count;
                    wds.sVars = new SingleStrVar[count];
                    for (int i = 0; i < count; i++)
                    {
                        wds.sVars[i].id = strSus.vars[i].id;
                        wds.sVars[i].value = strSus.vars[i].value;
                    }
                }
                if (MainWindow.Instance.webApiHandler != null)
                {
                    MainWindow.Instance.webApiHandler._SusQueue.Enqueue(wds);
                    WebAPIAjaxServer.autoResetEvent.Set();
                }
            }

            while (_scriptFiFo.TryDequeue(out var script))
            {
                if (script.direct)
                {
                    InitRemoteScriptCode(script.scriptCode);
                    ProcessScript(script, false);
                }
                else
                {
                    if (script.scriptId.StartsWith("AAO_CL_"))
                    {
                        if (script.scriptId.Equals("AAO_CL_CHECKED"))
                        {
                            waitingForConfirmation = false;
                            waitingRepeatCounter = 0;
                            lastChecklistCommand = null;
                        }
                        else if (script.scriptId.Equals("AAO_CL_STOP"))
                        {
                            checkListStack.Clear();
                            waitingForConfirmation = false;
                            waitingRepeatCounter = 0;
                            lastChecklistCommand = null;
                        }
                    }
                    else
                    {
                        script.scriptCode = profile.GetScriptCode(script.scriptId);
                        ProcessScript(script, false);
                    }
                }
            }
        }
        //Debug
        void PrintDataStructure(object structure, SIMCONNECT_RECV_CLIENT_DATA data)
        {
            // Debug dump: copies the received structure's raw bytes, then prints each field's
            // value followed by as many hex bytes as the field's marshalled size, walking the
            // bytes in field order.
            int j = 0;
            int size = Marshal.SizeOf(data.dwData[0]);
            byte[] barr = new byte[size];
            IntPtr ptrObj = Marshal.AllocHGlobal(size);
            Marshal.StructureToPtr(data.dwData[0], ptrObj, false);
            Marshal.Copy(ptrObj, barr, 0, size);
            Marshal.FreeHGlobal(ptrObj);
            foreach (System.Reflection.FieldInfo info in structure.GetType().GetFields())
            {
                if (info.FieldType.IsArray)
                {
                    System.Array arrVal = (System.Array)info.GetValue(structure);
                    for (int i = 0; i < arrVal.Length; i++)
                    {
                        object val = arrVal.GetValue(i);
                        string s = info.Name + "[" + i.ToString() + "] = " + val?.ToString() + "|";
                        for (int l = 0; l < Marshal.SizeOf(val.GetType()); l++)
                        {
                            if (j < barr.Length)
                            {
                                s = s + "[" + barr[j++].ToString("X") + "]";
                            }
                        }
                        Console.WriteLine(s);
                    }
                }
                else
                {
                    object val = info.GetValue(structure);
                    string s = info.Name + " = " + val?.ToString() + "|";
                    for (int l = 0; l < Marshal.SizeOf(val.GetType()); l++)
                    {
                        if (j < barr.Length)
                        {
                            s = s + "[" + barr[j++].ToString("X") + "]";
                        }
                    }
                    Console.WriteLine(s);
                }
            }
        }

        double GetRpnDoubleResult(string script)
        {
            // Evaluates an expression and returns its result value. Targets are not written and
            // commands are not run. Unregistered names trigger registration and give 0, and so
            // does any failure. String local values go in without quotes.
            try
            {
                string rpnCode = script;
                foreach (string key in scriptVariableGetList.Keys)
                {
                    if (script.Contains(key))
                    {
                        uint varIndex = scriptVariableGetList[key];
                        double val = GetValueFromSus(varIndex);
                        rpnCode = rpnCode.Replace(key, val.ToString(CultureInfo.InvariantCulture));
                    }
                }
                foreach (string key in lVarKeys)
                {
                    if (rpnCode.Contains(key))
                    {
                        try
                        {
                            if (key.Contains(", String"))
                            {
                                rpnCode = rpnCode.Replace(key, MainWindow.LocalVariables[key].strVal);
                            }
                            else
                            {
                                rpnCode = rpnCode.Replace(key, MainWindow.LocalVariables[key].dVal.ToString(CultureInfo.InvariantCulture));

                                // Evaluating also puts numeric local variables with a unit on the
                                // watch list, so later evaluations see read values.
                                if (key.Contains(",") && !key.Contains("FPL_WP")) // (L:A320_Neo_MCDU_1_LeftInput, string) (B:TOR_TO_Set_BBoxAngle_184") (A:LIGHT POTENTIOMETER:92, percent"
                                {
                                    var svar = new SimVar();
                                    svar.var = key;
                                    lVarGetComm.AddVar(svar);
                                }

                            }
                        }
                        catch
                        {

                        }
                    }
                }

                if (rpnCode.Contains("(L:") || rpnCode.Contains("(A:") || rpnCode.Contains("(E:") || rpnCode.Contains("(P:"))
                {
                    // this should not happen but we prepare to be sure
                    ParseVariables(rpnCode);
                    return 0;
                }


                List<RPNAssignment> assi = rPars.ParseScript(rpnCode);

                if (assi.Count > 0)
                {
                    foreach (RPNAssignment ra in assi)
                    {
                        if (ra.varEvtId.Equals("result"))
                        {
                            return ra.value;
                        }
                    }
                }
            }
            catch { }
            return 0;
        }
        string GetRpnStringResult(string script)
        {
            // Same as GetRpnDoubleResult but returns the result's string value, or an empty
            // string.
            try
            {

                string rpnCode = script;
                foreach (string key in scriptVariableGetList.Keys)
                {
                    if (script.Contains(key))
                    {
                        uint varIndex = scriptVariableGetList[key];
                        double val = GetValueFromSus(varIndex);
                        rpnCode = rpnCode.Replace(key, val.ToString(CultureInfo.InvariantCulture));
                    }
                }
                foreach (string key in lVarKeys)
                {
                    if (rpnCode.Contains(key))
                    {
                        try
                        {
                            if (key.Contains(", String"))
                            {
                                rpnCode = rpnCode.Replace(key, MainWindow.LocalVariables[key].strVal);
                            }
                            else
                            {
                                rpnCode = rpnCode.Replace(key, MainWindow.LocalVariables[key].dVal.ToString(CultureInfo.InvariantCulture));

                                if (key.Contains(",") && !key.Contains("FPL_WP")) // (L:A320_Neo_MCDU_1_LeftInput, string) (B:TOR_TO_Set_BBoxAngle_184") (A:LIGHT POTENTIOMETER:92, percent"
                                {
                                    var svar = new SimVar();
                                    svar.var = key;
                                    lVarGetComm.AddVar(svar);
                                }

                            }
                        }
                        catch
                        {

                        }
                    }
                }

                if (rpnCode.Contains("(L:") || rpnCode.Contains("(A:") || rpnCode.Contains("(E:") || rpnCode.Contains("(P:"))
                {
                    // this should not happen but we prepare to be sure
                    ParseVariables(rpnCode);
                    return "";
                }
                List<RPNAssignment> assi = rPars.ParseScript(rpnCode);
                if (assi.Count > 0)
                {
                    foreach (RPNAssignment ra in assi)
                    {
                        if (ra.varEvtId.Equals("result"))
                        {
                            return ra.strValue;
                        }
                    }
                }
            }
            catch { }
            return "";
        }

        /// <summary>
        /// Writes of the assigned profile's LVars raise the mapping trigger. Only the assigned
        /// profile's activation LVar is 1, so only its behaviour code runs.
        /// </summary>
        void InitializeBVarHooks()
        {
            // Rebuilt on every InitScripts: bvarLvarMaps holds the active profile's mapped get
            // variables. Every known profile's activation variable is queued for writing, 1 for
            // the active one and 0 for the rest.
            bvarLvarMaps.Clear();
            TormeLia.MsfsBvarHook.BVarMappingProfile active = profile.GetProfile(currentConfig.bVarProfileGuid);
            if (active != null)
            {
                foreach (TormeLia.MsfsBvarHook.LVarBVarMapping m in active.mappings)
                {
                    bvarLvarMaps.Add(m.LVarGetVariable);
                }
            }
            foreach (TormeLia.MsfsBvarHook.BVarMappingProfile p in profile.bvarMappingsDB.mappingProfiles)
            {
                SimVar svar = new SimVar();
                // Swaps the first character for (>, which turns (L:X) into the write target
                // (>L:X).
                svar.var = "(>" + p.ActivationLVar.Substring(1);
                svar.value = p == active ? 1d : 0d;
                lVarSetComm.ForceAddVar(svar);
            }
        }

        bool isNumeric(string checkStr)
        {
            // True only for the digits 0 to 9, and true for an empty string. A sign or decimal
            // point makes it false, so [-5] is treated as a condition.
            for(int i=0;i<checkStr.Length; i++)
            {
                if (checkStr[i] < '0' || checkStr[i] > '9')
                {
                    return false;
                }
            }
            return true;
        }

        #endregion
    }
}
