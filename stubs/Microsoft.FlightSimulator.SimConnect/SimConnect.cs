// Stand-in for the simulator's managed SimConnect client SDK, which no package registry serves;
// the simulator is the host program. It holds only the types and members the program uses.
// No simulator runs here, so the constructor fails the way the real client does when it cannot
// open a connection (a COMException), and the program takes its "no simulator" and offline paths.
// As no SimConnect object can exist, the instance members below are never reached.
using System;
using System.Runtime.InteropServices;
using System.Threading;

namespace Microsoft.FlightSimulator.SimConnect
{
    public class SimConnect : IDisposable
    {
        public const uint SIMCONNECT_OBJECT_ID_USER = 0;
        public const uint SIMCONNECT_UNUSED = 0xFFFFFFFF;
        public const uint SIMCONNECT_GROUP_PRIORITY_HIGHEST = 1;
        public const uint SIMCONNECT_GROUP_PRIORITY_HIGHEST_MASKABLE = 10000000;

        public delegate void RecvOpenEventHandler(SimConnect sender, SIMCONNECT_RECV_OPEN data);
        public delegate void RecvQuitEventHandler(SimConnect sender, SIMCONNECT_RECV data);
        public delegate void RecvExceptionEventHandler(SimConnect sender, SIMCONNECT_RECV_EXCEPTION data);
        public delegate void RecvEventEventHandler(SimConnect sender, SIMCONNECT_RECV_EVENT data);
        public delegate void RecvEventFilenameEventHandler(SimConnect sender, SIMCONNECT_RECV_EVENT_FILENAME data);
        public delegate void RecvSystemStateEventHandler(SimConnect sender, SIMCONNECT_RECV_SYSTEM_STATE data);
        public delegate void RecvSimobjectDataEventHandler(SimConnect sender, SIMCONNECT_RECV_SIMOBJECT_DATA data);
        public delegate void RecvClientDataEventHandler(SimConnect sender, SIMCONNECT_RECV_CLIENT_DATA data);

        public event RecvOpenEventHandler OnRecvOpen;
        public event RecvQuitEventHandler OnRecvQuit;
        public event RecvExceptionEventHandler OnRecvException;
        public event RecvEventEventHandler OnRecvEvent;
        public event RecvEventFilenameEventHandler OnRecvEventFilename;
        public event RecvSystemStateEventHandler OnRecvSystemState;
        public event RecvSimobjectDataEventHandler OnRecvSimobjectData;
        public event RecvClientDataEventHandler OnRecvClientData;

        /// <summary>
        /// Throws E_FAIL as the real client does when no simulator accepts the connection.
        /// </summary>
        public SimConnect(string szName, IntPtr hWnd, uint UserEventWin32, WaitHandle hEventHandle, uint ConfigIndex)
        {
            throw new COMException("SimConnect could not open a connection: no simulator is running.", unchecked((int)0x80004005));
        }

        public void Dispose()
        {
        }

        /// <summary>
        /// This method reads nothing and raises no event, unlike the real client, which takes the
        /// queued messages from the simulator here and raises the matching OnRecv event for each.
        /// </summary>
        public void ReceiveMessage()
        {
        }

        public void MapClientEventToSimEvent(Enum EventID, string EventName)
        {
        }

        public void MapInputEventToClientEvent(Enum GroupID, string szInputDefinition, Enum DownEventID, uint DownValue, Enum UpEventID, uint UpValue, bool bMaskable)
        {
        }

        public void AddClientEventToNotificationGroup(Enum GroupID, Enum EventID, bool bMaskable)
        {
        }

        public void SetNotificationGroupPriority(Enum GroupID, uint uPriority)
        {
        }

        public void ClearNotificationGroup(Enum GroupID)
        {
        }

        public void SetInputGroupState(Enum GroupID, uint dwState)
        {
        }

        public void SetInputGroupPriority(Enum GroupID, uint uPriority)
        {
        }

        public void RemoveInputEvent(Enum GroupID, string szInputDefinition)
        {
        }

        public void SubscribeToSystemEvent(Enum EventID, string SystemEventName)
        {
        }

        public void RequestSystemState(Enum RequestID, string szState)
        {
        }

        public void TransmitClientEvent(uint ObjectID, Enum EventID, uint dwData, Enum GroupID, SIMCONNECT_EVENT_FLAG Flags)
        {
        }

        public void AddToDataDefinition(Enum DefineID, string DatumName, string UnitsName, SIMCONNECT_DATATYPE DatumType, float fEpsilon, uint DatumID)
        {
        }

        public void ClearDataDefinition(Enum DefineID)
        {
        }

        public void RegisterDataDefineStruct<T>(Enum dwID)
        {
        }

        public void RequestDataOnSimObject(Enum RequestID, Enum DefineID, uint ObjectID, SIMCONNECT_PERIOD Period, SIMCONNECT_DATA_REQUEST_FLAG Flags, uint origin, uint interval, uint limit)
        {
        }

        public void SetDataOnSimObject(Enum DefineID, uint ObjectID, SIMCONNECT_DATA_SET_FLAG Flags, object pDataSet)
        {
        }

        public void MapClientDataNameToID(string szClientDataName, Enum ClientDataID)
        {
        }

        public void CreateClientData(Enum ClientDataID, uint dwSize, SIMCONNECT_CREATE_CLIENT_DATA_FLAG Flags)
        {
        }

        public void AddToClientDataDefinition(Enum DefineID, uint dwOffset, uint dwSizeOrType, float fEpsilon, uint DatumID)
        {
        }

        public void ClearClientDataDefinition(Enum DefineID)
        {
        }

        public void RegisterStruct<RECV, T>(Enum dwID) where RECV : SIMCONNECT_RECV
        {
        }

        public void RequestClientData(Enum ClientDataID, Enum RequestID, Enum DefineID, SIMCONNECT_CLIENT_DATA_PERIOD Period, SIMCONNECT_CLIENT_DATA_REQUEST_FLAG Flags, uint origin, uint interval, uint limit)
        {
        }

        public void SetClientData(Enum ClientDataID, Enum DefineID, SIMCONNECT_CLIENT_DATA_SET_FLAG Flags, uint dwReserved, object pDataSet)
        {
        }

        public void FlightSave(string szFileName, string szTitle, string szDescription, uint Flags)
        {
        }

        public void FlightPlanLoad(string szFileName)
        {
        }

        public void Text(SIMCONNECT_TEXT_TYPE type, float fTimeSeconds, Enum EventID, object pDataSet)
        {
        }
    }

    public class SIMCONNECT_RECV
    {
    }

    public class SIMCONNECT_RECV_OPEN : SIMCONNECT_RECV
    {
    }

    public class SIMCONNECT_RECV_EXCEPTION : SIMCONNECT_RECV
    {
        public uint dwException;
        public uint dwSendID;
    }

    public class SIMCONNECT_RECV_EVENT : SIMCONNECT_RECV
    {
        public uint uEventID;
        public uint dwData;
    }

    public class SIMCONNECT_RECV_EVENT_FILENAME : SIMCONNECT_RECV_EVENT
    {
        public string szFileName;
    }

    public class SIMCONNECT_RECV_SYSTEM_STATE : SIMCONNECT_RECV
    {
        public string szString;
    }

    public class SIMCONNECT_RECV_SIMOBJECT_DATA : SIMCONNECT_RECV
    {
        public uint dwRequestID;
        public object[] dwData;
    }

    public class SIMCONNECT_RECV_CLIENT_DATA : SIMCONNECT_RECV_SIMOBJECT_DATA
    {
    }

    public enum SIMCONNECT_PERIOD
    {
        NEVER,
        ONCE,
        VISUAL_FRAME
    }

    public enum SIMCONNECT_EVENT_FLAG
    {
        DEFAULT,
        /// <summary>
        /// In the real SDK this flag is 0x10, so only the name matches, not the value 1 given here.
        /// </summary>
        GROUPID_IS_PRIORITY
    }

    public enum SIMCONNECT_DATA_SET_FLAG
    {
        DEFAULT
    }

    public enum SIMCONNECT_DATA_REQUEST_FLAG
    {
        DEFAULT,
        /// <summary>
        /// In the real SDK, CHANGED is 1 and TAGGED is 2, so this value of 1 differs from it.
        /// </summary>
        TAGGED
    }

    /// <summary>
    /// The members here are numbered 0 to 4, unlike the real SDK, where INVALID is 0 and INT64 is
    /// 2, so only the names match.
    /// </summary>
    public enum SIMCONNECT_DATATYPE
    {
        INT64,
        FLOAT64,
        STRING32,
        STRING64,
        STRING256
    }

    public enum SIMCONNECT_CLIENT_DATA_SET_FLAG
    {
        DEFAULT
    }

    public enum SIMCONNECT_CLIENT_DATA_REQUEST_FLAG
    {
        DEFAULT,
        CHANGED
    }

    public enum SIMCONNECT_CLIENT_DATA_PERIOD
    {
        NEVER,
        ONCE,
        VISUAL_FRAME,
        /// <summary>
        /// The value here is 3, but in the real SDK ON_SET is 3 and SECOND is 4.
        /// </summary>
        SECOND
    }

    public enum SIMCONNECT_CREATE_CLIENT_DATA_FLAG
    {
        DEFAULT
    }

    public enum SIMCONNECT_TEXT_TYPE
    {
        PRINT_YELLOW
    }
}
