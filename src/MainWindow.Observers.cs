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
        /// <summary>
        /// Unlike the queues below, this is a plain Dictionary, so any access from more than one
        /// thread needs outside locking.
        /// </summary>
        public static Dictionary<string, LVarValue> LocalVariables = new Dictionary<string, LVarValue>();
        public static readonly ConcurrentQueue<InputEvent> _InputEventQueue = new ConcurrentQueue<InputEvent>();
        public static readonly ConcurrentQueue<bool> _offlineModeOnScripts = new ConcurrentQueue<bool>();
        public static readonly ConcurrentQueue<bool> _offlineModeOnDeskFips = new ConcurrentQueue<bool>();
        public static readonly ConcurrentQueue<bool> _offlineModeOnWebFips = new ConcurrentQueue<bool>();

        /// <summary>
        /// Toggles event collection by writing a command string into the JSON client area. A null
        /// sender means the call came from EventObserver_Closing, where the window is already
        /// closing.
        /// </summary>
        private void bGetEvents_Click(object sender, RoutedEventArgs e) {
            if (Sim != null) {
                if (bGetEvents.IsChecked) {
                    eventObserver = new TormeLia.Scripting.EventObserver();
                    eventObserver.Closing += EventObserver_Closing;
                    eventObserver.Show();
                    lVarDefComm.lvars = new List<String>();
                    lvarDefJson.json = new byte[CLIENT_AREA_SIZE];
                    var bytes = Encoding.ASCII.GetBytes("StartCollectEvents");
                    // The whole area is zeroed before the command is copied in, so the string is
                    // always followed by zero bytes.
                    for (var i = 0; i < CLIENT_AREA_SIZE; i++) {
                        lvarDefJson.json[i] = 0;
                    }
                    // The command must fit in CLIENT_AREA_SIZE bytes; a longer one makes CopyTo
                    // throw.
                    bytes.CopyTo(lvarDefJson.json, 0);
                    Sim.SetClientData(CLIENT_DATA_AREAS.JSON_LVAR_DEF_CLIENT_AREA, DEFINITIONS.JSON_STRING, SIMCONNECT_CLIENT_DATA_SET_FLAG.DEFAULT, lvarDefJson);
                    // With VISUAL_FRAME and CHANGED, the area is sent at most once per visual
                    // frame, and only when its contents changed.
                    Sim.RequestClientData(CLIENT_DATA_AREAS.JSON_LVAR_DEF_CLIENT_AREA, DATA_REQUESTS.GET_EVENTS, DEFINITIONS.JSON_STRING, SIMCONNECT_CLIENT_DATA_PERIOD.VISUAL_FRAME, SIMCONNECT_CLIENT_DATA_REQUEST_FLAG.CHANGED);
                }
                else {
                    // Close is skipped for a null sender because the window is already closing and
                    // has cleared the reference.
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
                    // Period NEVER stops the GET_EVENTS request that the start branch set up.
                    Sim.RequestClientData(CLIENT_DATA_AREAS.JSON_LVAR_DEF_CLIENT_AREA, DATA_REQUESTS.GET_EVENTS, DEFINITIONS.JSON_STRING, SIMCONNECT_CLIENT_DATA_PERIOD.NEVER, SIMCONNECT_CLIENT_DATA_REQUEST_FLAG.CHANGED);
                }
            }
        }

        /// <summary>
        /// Unchecking the button and calling the click handler with a null sender sends the stop
        /// command without closing the window a second time.
        /// </summary>
        private void EventObserver_Closing(object sender, CancelEventArgs e) {
            eventObserver = null;
            bGetEvents.IsChecked = false;
            bGetEvents_Click(null, null);
        }
 
        /// <summary>
        /// The toggle does nothing unless both the sim connection and the script thread exist.
        /// </summary>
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
        /// <summary>
        /// Local variables are cleared before the user scripts are set up again, so the scripts
        /// start from an empty table. The timers are restarted only after scripts and joysticks are
        /// ready.
        /// </summary>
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
            /// <summary>
            /// The client data area ID passed to SimConnect.
            /// </summary>
            JSON_LVAR_DEF_CLIENT_AREA = 3
        };

        public enum DEFINITIONS {
            NO_DEFINITION = 0,
            AC_DATA = 1,
            USER_DATA = 2,
            /// <summary>
            /// Implicit values: VARIABLE_GET_DATA = 3, CAUSE_ERROR = 4, JSON_STRING = 5.
            /// </summary>
            VARIABLE_GET_DATA,
            CAUSE_ERROR,
            JSON_STRING,
            /// <summary>
            /// The range 1000 to 4999 is kept for assigned variables, so the implicit members above
            /// must stay below 1000.
            /// </summary>
            ASSIGNED_VARIABLE_BASE = 1000,
            ASSIGNED_VARIABLE_END = 4999
        };

        public enum DATA_REQUESTS {
            REQUEST_AC_DATA = 0,
            SYSTEM_STATE = 1,
            /// <summary>
            /// Implicit values run on from 2: USER_DATA_LOOP = 2 up to GET_EVENTS = 8.
            /// </summary>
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
            /// <summary>
            /// The fixed events take 0 to 18 (OFFLINE_MODE_DUMMY_EVENT = 18). Assigned events use
            /// 1000 to 4999.
            /// </summary>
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

        /// <summary>
        /// Pack = 1 with two 256-byte ANSI strings gives 512 bytes, with each field holding at most
        /// 255 characters plus the terminator.
        /// </summary>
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
            /// <summary>
            /// Always marshals exactly 7504 bytes, whatever the text length.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 7504)]
            public byte[] json;
        }

        /// <summary>
        /// Four doubles and two Int64 values with Pack = 1 give 48 bytes with no padding. The field
        /// order is the wire order.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Ansi)]
        public struct userDataStruct {
            public double latitude;
            public double longitude;
            public double altitude;
            public double staticCG;
            public System.Int64 groundSpeed;
            public System.Int64 simOnGround;
        };
    }
}
