/*
 * Holds one SimConnect instance, given to the constructor and exposed as Connect, and passes each
 * call straight on to it, so callers that go through these methods can be served by a subclass
 * instead. Where the library's call takes more parameters than the wrapper, the extra ones are
 * filled with zeros. Generic struct registrations are forwarded with the same type argument.
 * Dispose disposes the wrapped instance, so later calls reach a disposed connection.
 */
using Microsoft.FlightSimulator.SimConnect;
using System;

namespace TormeLia
{
    /// <summary>
    /// Forwards each call to the wrapped SimConnect instance. The calls are virtual so that
    /// SimConnectWrapperOffline can turn them into no-ops.
    /// </summary>
    public class SimConnectWrapper
    {
        /// <summary>
        /// Set only in the constructor; code that calls Connect directly bypasses the virtual
        /// methods and any override.
        /// </summary>
        public SimConnect Connect { get; }

        public SimConnectWrapper(SimConnect simconnect)
        {
            Connect = simconnect;
        }

        public virtual void Dispose()
        {
            Connect.Dispose();
        }

        public virtual void RequestClientData(Enum area, Enum req, Enum def,
            SIMCONNECT_CLIENT_DATA_PERIOD period, SIMCONNECT_CLIENT_DATA_REQUEST_FLAG flag)
        {
            // The three zeros are origin, interval and limit: data from the first period on, every
            // period, with no limit.
            Connect.RequestClientData(area, req, def, period, flag, 0, 0, 0);
        }

        public virtual void ClearDataDefinition(Enum area)
        {
            Connect.ClearDataDefinition(area);
        }

        public virtual void SetClientData(Enum area, Enum def,
            SIMCONNECT_CLIENT_DATA_SET_FLAG flag, object obj)
        {
            // The 0 fills the reserved parameter of SetClientData.
            Connect.SetClientData(area, def, flag, 0, obj);
        }

        public virtual void RequestSystemState(Enum req, string act)
        {
            Connect.RequestSystemState(req, act);
        }

        public virtual void RequestDataOnSimObject(Enum req, Enum def, uint objId,
            SIMCONNECT_PERIOD period, SIMCONNECT_DATA_REQUEST_FLAG flag)
        {
            // As with client data, the zeros mean start at once, send every period and never stop.
            Connect.RequestDataOnSimObject(req, def, objId, period, flag, 0, 0, 0);
        }

        /// <summary>
        /// Goes through the five-argument call, so the offline override covers it too.
        /// </summary>
        public void RequestDataOnSimObject(Enum req, Enum def, uint objId, SIMCONNECT_PERIOD period)
        {
            RequestDataOnSimObject(req, def, objId, period, SIMCONNECT_DATA_REQUEST_FLAG.DEFAULT);
        }

        public virtual void SetDataOnSimObject(Enum def, uint objId,
            SIMCONNECT_DATA_SET_FLAG flag, object obj)
        {
            Connect.SetDataOnSimObject(def, objId, flag, obj);
        }

        /// <summary>
        /// objId 0 is SimConnect's id for the user's aircraft.
        /// </summary>
        public virtual void TransmitClientEvent(uint objId, Enum evt, uint val, Enum group,
            SIMCONNECT_EVENT_FLAG flag)
        {
            Connect.TransmitClientEvent(objId, evt, val, group, flag);
        }

        public virtual void FlightSave(string szFileName, string szTitle, string szDescription, uint Flags)
        {
            Connect.FlightSave(szFileName, szTitle, szDescription, Flags);
        }

        public virtual void ClearNotificationGroup(Enum noteGroup)
        {
            Connect.ClearNotificationGroup(noteGroup);
        }

        public virtual void AddToDataDefinition(Enum DefineID, string DatumName,
            string UnitsName, SIMCONNECT_DATATYPE DatumType, float fEpsilon, uint DatumID)
        {
            Connect.AddToDataDefinition(DefineID, DatumName, UnitsName, DatumType, fEpsilon, DatumID);
        }

        public virtual void MapClientEventToSimEvent(Enum EventID, string EventName)
        {
            Connect.MapClientEventToSimEvent(EventID, EventName);
        }

        public virtual void AddClientEventToNotificationGroup(Enum GroupID,
            Enum EventID, bool bMaskable)
        {
            Connect.AddClientEventToNotificationGroup(GroupID, EventID, bMaskable);
        }

        public virtual void RegisterDataDefineStruct<T>(Enum currentDef)
        {
            // Tells the managed library to marshal data received for this definition into T; it is
            // needed before such data can be read as T.
            Connect.RegisterDataDefineStruct<T>(currentDef);
        }

        public virtual void RegisterClientDataDefineStruct<T>(Enum currentDef)
        {
            // Registers T for SIMCONNECT_RECV_CLIENT_DATA messages, so client data of this
            // definition arrives as T.
            Connect.RegisterStruct<SIMCONNECT_RECV_CLIENT_DATA, T>(currentDef);
        }

        public virtual void ClearClientDataDefinition(Enum DefineID)
        {
            Connect.ClearClientDataDefinition(DefineID);
        }

        public virtual void MapClientDataNameToID(string szClientDataName, Enum ClientDataID)
        {
            Connect.MapClientDataNameToID(szClientDataName, ClientDataID);
        }

        public virtual void AddToClientDataDefinition(Enum DefineID, uint dwOffset,
            uint dwSizeOrType, float fEpsilon, uint DatumID)
        {
            // dwOffset is the byte offset of the datum within the client data area.
            Connect.AddToClientDataDefinition(DefineID, dwOffset, dwSizeOrType, fEpsilon, DatumID);
        }

        public virtual void FlightPlanLoad(string szFileName)
        {
            Connect.FlightPlanLoad(szFileName);
        }
    }
}
