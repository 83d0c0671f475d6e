using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows;
using Microsoft.FlightSimulator.SimConnect;

namespace TormeLia
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window, System.Windows.Markup.IComponentConnector
    {
        public static Dictionary<string, LVarValue> LocalVariables = new Dictionary<string, LVarValue>();
        public static readonly ConcurrentQueue<InputEvent> _InputEventQueue = new ConcurrentQueue<InputEvent>();
        public static readonly ConcurrentQueue<bool> _offlineModeOnScripts = new ConcurrentQueue<bool>();
        public static readonly ConcurrentQueue<bool> _offlineModeOnDeskFips = new ConcurrentQueue<bool>();
        public static readonly ConcurrentQueue<bool> _offlineModeOnWebFips = new ConcurrentQueue<bool>();

        private void bGetEvents_Click(object sender, RoutedEventArgs e) {
            if (Sim != null) {
                if (bGetEvents.IsChecked) {
                    eventObserver = new TormeLia.Scripting.EventObserver();
                    eventObserver.Closing += EventObserver_Closing;
                    eventObserver.Show();
                    lVarDefComm.lvars = new List<String>();
                    lvarDefJson.json = new byte[CLIENT_AREA_SIZE];
                    var bytes = Encoding.ASCII.GetBytes("StartCollectEvents");
                    for (var i = 0; i < CLIENT_AREA_SIZE; i++) {
                        lvarDefJson.json[i] = 0;
                    }
                    bytes.CopyTo(lvarDefJson.json, 0);
                    Sim.SetClientData(CLIENT_DATA_AREAS.JSON_LVAR_DEF_CLIENT_AREA, DEFINITIONS.JSON_STRING, SIMCONNECT_CLIENT_DATA_SET_FLAG.DEFAULT, lvarDefJson);
                    Sim.RequestClientData(CLIENT_DATA_AREAS.JSON_LVAR_DEF_CLIENT_AREA, DATA_REQUESTS.GET_EVENTS, DEFINITIONS.JSON_STRING, SIMCONNECT_CLIENT_DATA_PERIOD.VISUAL_FRAME, SIMCONNECT_CLIENT_DATA_REQUEST_FLAG.CHANGED);
                }
                else {
                    if (sender != null && eventObserver != null) {
                        eventObserver.Close();
                        eventObserver = null;
                    }
                    lVarDefComm.lvars = new List<String>();
                    lvarDefJson.json = new byte[CLIENT_AREA_SIZE];
                    var bytes = Encoding.ASCII.GetBytes("StopCollectEvents");
                    for (var i = 0; i < CLIENT_AREA_SIZE; i++) {
                        lvarDefJson.json[i] = 0;
                    }
                    bytes.CopyTo(lvarDefJson.json, 0);
                    Sim.SetClientData(CLIENT_DATA_AREAS.JSON_LVAR_DEF_CLIENT_AREA, DEFINITIONS.JSON_STRING, SIMCONNECT_CLIENT_DATA_SET_FLAG.DEFAULT, lvarDefJson);
                    Sim.RequestClientData(CLIENT_DATA_AREAS.JSON_LVAR_DEF_CLIENT_AREA, DATA_REQUESTS.GET_EVENTS, DEFINITIONS.JSON_STRING, SIMCONNECT_CLIENT_DATA_PERIOD.NEVER, SIMCONNECT_CLIENT_DATA_REQUEST_FLAG.CHANGED);
                }
            }
        }

        private void EventObserver_Closing(object sender, CancelEventArgs e) {
            eventObserver = null;
            bGetEvents.IsChecked = false;
            bGetEvents_Click(null, null);
        }
 
        private void bWatchVars_Click(object sender, RoutedEventArgs e) {
            if (Sim != null && scriptHandlerThread != null) {
                if (bWatchVars.IsChecked) {
                    variableObserver = new TormeLia.Scripting.VariableObserver();
                    variableObserver.Closing += VariableObserver_Closing;
                    variableObserver.Show();
                }
                else {
                    if (sender != null && variableObserver != null) {
                        variableObserver.Close();
                        variableObserver = null;
                    }
                }
            }
        }
        private void VariableObserver_Closing(object sender, CancelEventArgs e)
        {
            variableObserver = null;
            bWatchVars.IsChecked = false;
            bWatchVars_Click(null, null);
            // Clear local variables here
            ClearLocalVariables();
            // Reinit Script System
            InitUserScripts();
            InitActiveJoysticks();
            joystickTimer.Start();
            processingTimer.Start();
            Activate();
            BringIntoView();
        }

        internal struct Win32Point
        {
            public Int32 X;
            public Int32 Y;
        };

        public enum CLIENT_DATA_AREAS {
            JSON_LVAR_DEF_CLIENT_AREA = 3
        };

        public enum DEFINITIONS {
            NO_DEFINITION = 0,
            AC_DATA = 1,
            USER_DATA = 2,
            VARIABLE_GET_DATA,
            CAUSE_ERROR,
            JSON_STRING,
            ASSIGNED_VARIABLE_BASE = 1000,
            ASSIGNED_VARIABLE_END = 4999
        };

        public enum DATA_REQUESTS {
            REQUEST_AC_DATA = 0,
            SYSTEM_STATE = 1,
            USER_DATA_LOOP,
            POSINIT_LOOP,
            FLIGHTPLAN_ACTIVE,
            WEB_API_UPDATE_LOOP,
            RELOAD_FLIGHTPLAN_LOOP,
            GET_LVAR_DEFS,
            GET_EVENTS
        };

        public enum EVENTS
        {
            NO_EVENT = 0,
            PAUSE,
            CRASHED,
            FLIGHTLOAD,
            AIRCRAFTLOAD,
            FLIGHTPLANLOAD,
            SIMSTART,
            SIMSTOP,
            SIM,
            VIEW,
            SLEW_TOGGLE,
            MFD_ZOOM_IN,
            MFD_ZOOM_OUT,
            MFD_PAGE_UP,
            MFD_PAGE_DOWN,
            GPS_FLIGHTPLAN_BUTTON,
            SCREENSHOT,
            DISPLAY_FLIGHTPLAN,
            OFFLINE_MODE_DUMMY_EVENT,
            ASSIGNED_EVENT_BASE = 1000,
            ASSIGNED_EVENT_END = 4999
        };

        public enum INPUT_EVENTS {
            NOOP = 300,
            HOTKEY_EVENT_BASE = 1000,
            HOTKEY_EVENT_END = 4999,
        }

        public enum NOTIFICATION_GROUPS
        {
            EVENT_GROUP = 0,
            MIDI_GROUP = 1,
            GPS_GROUP = 2
        };

        public enum INPUT_GROUPS {
            HOTKEY_GROUP = 0
        }

        [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Ansi)]
        public struct acStruct {
            // this is how you declare a fixed size string
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            public String title;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            public String category;
        };

        [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Ansi)]
        public struct axisValueStruct {
            public double dValue;
        };

        [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Ansi)]
        public struct caJsonStruct {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 7504)]
            public byte[] json;
        }

        [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Ansi)]
        public struct userDataStruct {
            public double latitude;
            public double longitude;
            public double altitude;
            public double staticCG;
            public System.Int64 groundSpeed;
            public System.Int64 simOnGround;
        };

        [System.Diagnostics.DebuggerNonUserCode()]
        [System.CodeDom.Compiler.GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
        public void InitializeComponent()
        {
            if (_contentLoaded)
            {
                return;
            }
            _contentLoaded = true;
            System.Uri resourceLocater = new System.Uri("/TormeLia;component/mainwindow.xaml", System.UriKind.Relative);
            Application.LoadComponent(this, resourceLocater);
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        [System.CodeDom.Compiler.GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target)
        {
            switch (connectionId)
            {
                case 1:
                    this.mainGrid = ((System.Windows.Controls.Grid)(target));
                    return;
                case 2:
                    this.mainRow = ((System.Windows.Controls.RowDefinition)(target));
                    return;
                case 3:
                    this.mainMenu = ((System.Windows.Controls.Menu)(target));
                    return;
                case 4:
                    this.mConnSelect = ((System.Windows.Controls.MenuItem)(target));
                    return;
                case 5:
                    this.ButtonConnect = ((System.Windows.Controls.MenuItem)(target));
                    this.ButtonConnect.Click += new System.Windows.RoutedEventHandler(this.ButtonConnect_Click);
                    return;
                case 6:
                    this.ButtonAutoStart = ((System.Windows.Controls.MenuItem)(target));
                    this.ButtonAutoStart.Click += new System.Windows.RoutedEventHandler(this.ButtonAutoStart_Click);
                    return;
                case 7:
                    this.ButtonAutoConnect = ((System.Windows.Controls.MenuItem)(target));
                    this.ButtonAutoConnect.Click += new System.Windows.RoutedEventHandler(this.ButtonAutoConnect_Click);
                    return;
                case 8:
                    this.ButtonAutoMinimize = ((System.Windows.Controls.MenuItem)(target));
                    this.ButtonAutoMinimize.Click += new System.Windows.RoutedEventHandler(this.ButtonAutoMinimize_Click);
                    return;
                case 9:
                    this.ButtonForceConnect = ((System.Windows.Controls.MenuItem)(target));
                    this.ButtonForceConnect.Click += new System.Windows.RoutedEventHandler(this.ButtonForceConnect_Click);
                    return;
                case 10:
                    this.ButtonLVarHook = ((System.Windows.Controls.MenuItem)(target));
                    return;
                case 11:
                    ((System.Windows.Controls.MenuItem)(target)).Click += new System.Windows.RoutedEventHandler(this.ButtonClose_Click);
                    return;
                case 12:
                    this.bDesktopFips = ((System.Windows.Controls.MenuItem)(target));
                    this.bDesktopFips.Click += new System.Windows.RoutedEventHandler(this.BDesktopFips_Click);
                    return;
                case 13:
                    this.bMinimizeFips = ((System.Windows.Controls.MenuItem)(target));
                    this.bMinimizeFips.Click += new System.Windows.RoutedEventHandler(this.bMinimizeFips_Click);
                    return;
                case 14:
                    this.bMaximizeFips = ((System.Windows.Controls.MenuItem)(target));
                    this.bMaximizeFips.Click += new System.Windows.RoutedEventHandler(this.bMaximizeFips_Click);
                    return;
                case 15:
                    this.bWebFips = ((System.Windows.Controls.MenuItem)(target));
                    this.bWebFips.Click += new System.Windows.RoutedEventHandler(this.BWebFips_Click);
                    return;
                case 16:
                    this.mScripting = ((System.Windows.Controls.MenuItem)(target));
                    return;
                case 17:
                    this.bEditScript = ((System.Windows.Controls.MenuItem)(target));
                    this.bEditScript.Click += new System.Windows.RoutedEventHandler(this.BEditScript_Click);
                    return;
                case 18:
                    this.bExportScript = ((System.Windows.Controls.MenuItem)(target));
                    this.bExportScript.Click += new System.Windows.RoutedEventHandler(this.BExportScript_Click);
                    return;
                case 19:
                    this.bImportScript = ((System.Windows.Controls.MenuItem)(target));
                    this.bImportScript.Click += new System.Windows.RoutedEventHandler(this.BImportScript_Click);
                    return;
                case 20:
                    this.bAutoScripts = ((System.Windows.Controls.MenuItem)(target));
                    this.bAutoScripts.Click += new System.Windows.RoutedEventHandler(this.BAutoScripts_Click);
                    return;
                case 21:
                    this.bGlobalScripts = ((System.Windows.Controls.MenuItem)(target));
                    this.bGlobalScripts.Click += new System.Windows.RoutedEventHandler(this.BGlobalScripts_Click);
                    return;
                case 22:
                    this.bGetLVars = ((System.Windows.Controls.MenuItem)(target));
                    this.bGetLVars.Click += new System.Windows.RoutedEventHandler(this.BGetLVars_Click);
                    return;
                case 23:
                    this.bGetHtmlVars = ((System.Windows.Controls.MenuItem)(target));
                    this.bGetHtmlVars.Click += new System.Windows.RoutedEventHandler(this.bGetHtmlVars_Click);
                    return;
                case 24:
                    this.bGetEvents = ((System.Windows.Controls.MenuItem)(target));
                    this.bGetEvents.Click += new System.Windows.RoutedEventHandler(this.bGetEvents_Click);
                    return;
                case 25:
                    this.bWatchVars = ((System.Windows.Controls.MenuItem)(target));
                    this.bWatchVars.Click += new System.Windows.RoutedEventHandler(this.bWatchVars_Click);
                    return;
                case 26:
                    this.bImportVars = ((System.Windows.Controls.MenuItem)(target));
                    this.bImportVars.Click += new System.Windows.RoutedEventHandler(this.bImportVars_Click);
                    return;
                case 27:
                    this.bInputVars = ((System.Windows.Controls.MenuItem)(target));
                    this.bInputVars.Click += new System.Windows.RoutedEventHandler(this.bInputVars_Click);
                    return;
                case 28:
                    this.bDeleteVars = ((System.Windows.Controls.MenuItem)(target));
                    this.bDeleteVars.Click += new System.Windows.RoutedEventHandler(this.bDeleteVars_Click);
                    return;
                case 29:
                    this.bApplyTemplate = ((System.Windows.Controls.MenuItem)(target));
                    this.bApplyTemplate.Click += new System.Windows.RoutedEventHandler(this.BApplyTemplate_Click);
                    return;
                case 30:
                    this.bEditTemplate = ((System.Windows.Controls.MenuItem)(target));
                    this.bEditTemplate.Click += new System.Windows.RoutedEventHandler(this.bEditTemplate_Click);
                    return;
                case 31:
                    this.bSaveTemplate = ((System.Windows.Controls.MenuItem)(target));
                    this.bSaveTemplate.Click += new System.Windows.RoutedEventHandler(this.BSaveTemplate_Click);
                    return;
                case 32:
                    this.bExportTemplate = ((System.Windows.Controls.MenuItem)(target));
                    this.bExportTemplate.Click += new System.Windows.RoutedEventHandler(this.BExportTemplate_Click);
                    return;
                case 33:
                    this.bImportTemplate = ((System.Windows.Controls.MenuItem)(target));
                    this.bImportTemplate.Click += new System.Windows.RoutedEventHandler(this.BImportTemplate_Click);
                    return;
                case 34:
                    this.bManageConfigs = ((System.Windows.Controls.MenuItem)(target));
                    this.bManageConfigs.Click += new System.Windows.RoutedEventHandler(this.bManageConfigs_Click);
                    return;
                case 35:
                    this.bApplyConfig = ((System.Windows.Controls.MenuItem)(target));
                    this.bApplyConfig.Click += new System.Windows.RoutedEventHandler(this.BApplyConfig_Click);
                    return;
                case 36:
                    this.bDeleteConfig = ((System.Windows.Controls.MenuItem)(target));
                    this.bDeleteConfig.Click += new System.Windows.RoutedEventHandler(this.BDeleteConfig_Click);
                    return;
                case 37:
                    this.bClearConfig = ((System.Windows.Controls.MenuItem)(target));
                    this.bClearConfig.Click += new System.Windows.RoutedEventHandler(this.bClearConfig_Click);
                    return;
                case 38:
                    this.bReassignConfig = ((System.Windows.Controls.MenuItem)(target));
                    this.bReassignConfig.Click += new System.Windows.RoutedEventHandler(this.BReassignConfig_Click);
                    return;
                case 39:
                    this.mHardware = ((System.Windows.Controls.MenuItem)(target));
                    return;
                case 40:
                    this.bRemoveControllers = ((System.Windows.Controls.MenuItem)(target));
                    this.bRemoveControllers.Click += new System.Windows.RoutedEventHandler(this.BRemoveControllers_Click);
                    return;
                case 41:
                    this.bManageDevices = ((System.Windows.Controls.MenuItem)(target));
                    this.bManageDevices.Click += new System.Windows.RoutedEventHandler(this.BManageDevices_Click);
                    return;
                case 42:
                    this.bBlacklistDevices = ((System.Windows.Controls.MenuItem)(target));
                    this.bBlacklistDevices.Click += new System.Windows.RoutedEventHandler(this.bBlacklistDevices_Click);
                    return;
                case 43:
                    this.bLockChangeDlgs = ((System.Windows.Controls.MenuItem)(target));
                    this.bLockChangeDlgs.Click += new System.Windows.RoutedEventHandler(this.bLockChangeDlgs_Click);
                    return;
                case 44:
                    this.bMouseSens = ((System.Windows.Controls.MenuItem)(target));
                    this.bMouseSens.Click += new System.Windows.RoutedEventHandler(this.BMouseSens_Click);
                    return;
                case 45:
                    this.bEnableSaitek = ((System.Windows.Controls.MenuItem)(target));
                    this.bEnableSaitek.Click += new System.Windows.RoutedEventHandler(this.BEnableSaitek_Click);
                    return;
                case 46:
                    this.bElectricalSaitek = ((System.Windows.Controls.MenuItem)(target));
                    this.bElectricalSaitek.Click += new System.Windows.RoutedEventHandler(this.BElectricalSaitek_Click);
                    return;
                case 47:
                    this.bSaitekHardware = ((System.Windows.Controls.MenuItem)(target));
                    this.bSaitekHardware.Click += new System.Windows.RoutedEventHandler(this.BSaitekHardware_Click);
                    return;
                case 48:
                    this.bEnableSaitekFips = ((System.Windows.Controls.MenuItem)(target));
                    this.bEnableSaitekFips.Click += new System.Windows.RoutedEventHandler(this.BEnableSaitekFips_Click);
                    return;
                case 49:
                    this.bSaitekFipSetup = ((System.Windows.Controls.MenuItem)(target));
                    this.bSaitekFipSetup.Click += new System.Windows.RoutedEventHandler(this.BSaitekFipSetup_Click);
                    return;
                case 50:
                    this.bRestoreFipGauges = ((System.Windows.Controls.MenuItem)(target));
                    this.bRestoreFipGauges.Click += new System.Windows.RoutedEventHandler(this.BRestoreFipGauges_Click);
                    return;
                case 51:
                    this.bBipConfig = ((System.Windows.Controls.MenuItem)(target));
                    this.bBipConfig.Click += new System.Windows.RoutedEventHandler(this.BBipConfig_Click);
                    return;
                case 52:
                    this.bEnableMidi = ((System.Windows.Controls.MenuItem)(target));
                    this.bEnableMidi.Click += new System.Windows.RoutedEventHandler(this.BEnableMidi_Click);
                    return;
                case 53:
                    this.bMidiChannelPriority = ((System.Windows.Controls.MenuItem)(target));
                    this.bMidiChannelPriority.Click += new System.Windows.RoutedEventHandler(this.bMidiChannelPriority_Click);
                    return;
                case 54:
                    this.bShowMidiDevices = ((System.Windows.Controls.MenuItem)(target));
                    this.bShowMidiDevices.Click += new System.Windows.RoutedEventHandler(this.BShowMidiDevices_Click);
                    return;
                case 55:
                    this.ButtonSave = ((System.Windows.Controls.MenuItem)(target));
                    this.ButtonSave.Click += new System.Windows.RoutedEventHandler(this.ButtonSave_Click);
                    return;
                case 56:
                    this.bEpm = ((System.Windows.Controls.MenuItem)(target));
                    this.bEpm.Click += new System.Windows.RoutedEventHandler(this.BEpm_Click);
                    return;
                case 57:
                    this.bPorts = ((System.Windows.Controls.MenuItem)(target));
                    this.bPorts.Click += new System.Windows.RoutedEventHandler(this.BWebPorts_Click);
                    return;
                case 58:
                    this.bWebAPI = ((System.Windows.Controls.MenuItem)(target));
                    this.bWebAPI.Click += new System.Windows.RoutedEventHandler(this.BWebAPI_Click);
                    return;
                case 59:
                    this.cbFindButton = ((System.Windows.Controls.MenuItem)(target));
                    this.cbFindButton.Click += new System.Windows.RoutedEventHandler(this.CbFindButton_Click);
                    return;
                case 60:
                    this.mExtras = ((System.Windows.Controls.MenuItem)(target));
                    return;
                case 61:
                    this.bFlightPlan = ((System.Windows.Controls.MenuItem)(target));
                    this.bFlightPlan.Click += new System.Windows.RoutedEventHandler(this.bFlightPlan_Click);
                    return;
                case 62:
                    this.cbCaptureDesktop = ((System.Windows.Controls.MenuItem)(target));
                    this.cbCaptureDesktop.Click += new System.Windows.RoutedEventHandler(this.cbCaptureDesktop_Click);
                    return;
                case 63:
                    this.bShowTTsVoices = ((System.Windows.Controls.MenuItem)(target));
                    this.bShowTTsVoices.Click += new System.Windows.RoutedEventHandler(this.bShowTTsVoices_Click);
                    return;
                case 64:
                    this.bLvarToBVar = ((System.Windows.Controls.MenuItem)(target));
                    this.bLvarToBVar.Click += new System.Windows.RoutedEventHandler(this.bLvarToBVar_Click);
                    return;
                case 65:
                    this.bBvarToAc = ((System.Windows.Controls.MenuItem)(target));
                    this.bBvarToAc.Click += new System.Windows.RoutedEventHandler(this.bBvarToAc_Click);
                    return;
                case 66:
                    ((System.Windows.Controls.MenuItem)(target)).Click += new System.Windows.RoutedEventHandler(this.ButtonConnect_Click);
                    return;
                case 67:
                    this.iConnect = ((System.Windows.Controls.Image)(target));
                    return;
                case 68:
                    ((System.Windows.Controls.MenuItem)(target)).Click += new System.Windows.RoutedEventHandler(this.ButtonOfflineToggle_Click);
                    return;
                case 69:
                    this.iOfflineMode = ((System.Windows.Controls.Image)(target));
                    return;
                case 70:
                    this.topLabel = ((System.Windows.Controls.Label)(target));
                    return;
                case 71:
                    this.spLoadedFromMaster = ((System.Windows.Controls.Border)(target));
                    return;
                case 72:
                    this.cbLoadedFromMaster = ((System.Windows.Controls.CheckBox)(target));
                    this.cbLoadedFromMaster.Click += new System.Windows.RoutedEventHandler(this.cbLoadedFromMaster_Click);
                    return;
                case 73:
                    this.lbLoadedFromMaster = ((System.Windows.Controls.Label)(target));
                    return;
                case 74:
                    this.rectLock = ((System.Windows.Shapes.Rectangle)(target));
                    return;
                case 75:
                    this.panelRow = ((System.Windows.Controls.RowDefinition)(target));
                    return;
                case 76:
                    ((System.Windows.Controls.Border)(target)).PreviewMouseWheel += new System.Windows.Input.MouseWheelEventHandler(this.brdButtonPanel_PreviewMouseWheel);
                    ((System.Windows.Controls.Border)(target)).PreviewMouseRightButtonUp += new System.Windows.Input.MouseButtonEventHandler(this.Border_PreviewMouseRightButtonUp);
                    return;
                case 77:
                    this.buttonPanelControls = ((System.Windows.Controls.StackPanel)(target));
                    return;
                case 78:
                    this.bBigPanels = ((System.Windows.Controls.Button)(target));
                    this.bBigPanels.Click += new System.Windows.RoutedEventHandler(this.bBigPanels_Click);
                    return;
                case 79:
                    this.bSmallPanels = ((System.Windows.Controls.Button)(target));
                    this.bSmallPanels.Click += new System.Windows.RoutedEventHandler(this.bSmallPanels_Click);
                    return;
                case 80:
                    this.bTreePanels = ((System.Windows.Controls.Button)(target));
                    this.bTreePanels.Click += new System.Windows.RoutedEventHandler(this.bTreePanels_Click);
                    return;
                case 81:
                    this.axisPanelControls = ((System.Windows.Controls.StackPanel)(target));
                    return;
                case 82:
                    this.bBigAxisPanels = ((System.Windows.Controls.Button)(target));
                    this.bBigAxisPanels.Click += new System.Windows.RoutedEventHandler(this.bBigAxisPanels_Click);
                    return;
                case 83:
                    this.bSmallAxisPanels = ((System.Windows.Controls.Button)(target));
                    this.bSmallAxisPanels.Click += new System.Windows.RoutedEventHandler(this.bSmallAxisPanels_Click);
                    return;
                case 84:
                    this.bTreeAxisPanels = ((System.Windows.Controls.Button)(target));
                    this.bTreeAxisPanels.Click += new System.Windows.RoutedEventHandler(this.bTreeAxisPanels_Click);
                    return;
                case 85:
                    this.brdButtonPanel = ((System.Windows.Controls.Border)(target));
                    return;
                case 86:
                    this.buttonPanel = ((System.Windows.Controls.StackPanel)(target));
                    return;
                case 87:
                    this.brdButtonTree = ((System.Windows.Controls.Border)(target));
                    return;
                case 88:
                    this.tvButtons = ((System.Windows.Controls.TreeView)(target));
                    this.tvButtons.PreviewMouseDoubleClick += new System.Windows.Input.MouseButtonEventHandler(this.tvButtons_PreviewMouseDoubleClick);
                    return;
                case 89:
                    this.brdAxisPanel = ((System.Windows.Controls.Border)(target));
                    return;
                case 90:
                    this.axisPanel = ((System.Windows.Controls.StackPanel)(target));
                    return;
                case 91:
                    this.brdAxisTree = ((System.Windows.Controls.Border)(target));
                    return;
                case 92:
                    this.tvAxis = ((System.Windows.Controls.TreeView)(target));
                    this.tvAxis.PreviewMouseDoubleClick += new System.Windows.Input.MouseButtonEventHandler(this.tvAxis_PreviewMouseDoubleClick);
                    return;
                case 93:
                    this.bAddButton = ((System.Windows.Controls.Button)(target));

                    this.bAddButton.Click += new System.Windows.RoutedEventHandler(this.BAddButton_Click);

                    return;
                case 94:
                    this.bCopyButton = ((System.Windows.Controls.Button)(target));
                    this.bCopyButton.Click += new System.Windows.RoutedEventHandler(this.BCopyButton_Click);
                    return;
                case 95:
                    this.bRemoveButton = ((System.Windows.Controls.Button)(target));
                    this.bRemoveButton.Click += new System.Windows.RoutedEventHandler(this.BRemoveButton_Click);
                    return;
                case 96:
                    this.bAddAxis = ((System.Windows.Controls.Button)(target));
                    this.bAddAxis.Click += new System.Windows.RoutedEventHandler(this.bAddAxis_Click);
                    return;
                case 97:
                    this.bCopyAxis = ((System.Windows.Controls.Button)(target));
                    this.bCopyAxis.Click += new System.Windows.RoutedEventHandler(this.BCopyAxis_Click);
                    return;
                case 98:
                    this.bRemoveAxis = ((System.Windows.Controls.Button)(target));
                    this.bRemoveAxis.Click += new System.Windows.RoutedEventHandler(this.bRemoveAxis_Click);
                    return;
            }
            this._contentLoaded = true;
        }
    }
}
