/*
 * Provides a SimConnectWrapper whose overridden operations all return without doing anything, and
 * which passes null to the base constructor. It can be used wherever a wrapper is expected.
 * Requests, data writes, event transmits, flight save and load, and data or event definitions are
 * all accepted and dropped. Because nothing is ever sent, none of these calls leads to reply data
 * or events coming back.
 */
using Microsoft.FlightSimulator.SimConnect;
using System;

namespace TormeLia
{
	public class SimConnectWrapperOffline : SimConnectWrapper
	{
		/// <summary>
		/// Passes null to the base constructor, so a caller can create this wrapper without
		/// supplying any argument.
		/// </summary>
		public SimConnectWrapperOffline() : base(null)
		{
		}

		/// <summary>
		/// Nothing is acquired here, so there is nothing to release.
		/// </summary>
		public override void Dispose()
		{
        }

        /// <summary>
        /// Returns without sending anything, so no client data reply will follow this request.
        /// </summary>
        public override void RequestClientData(Enum area, Enum req, Enum def,
            SIMCONNECT_CLIENT_DATA_PERIOD period, SIMCONNECT_CLIENT_DATA_REQUEST_FLAG flag)
        {
        }

        public override void ClearDataDefinition(Enum area)
        {
        }

        public override void SetClientData(Enum area, Enum def,
            SIMCONNECT_CLIENT_DATA_SET_FLAG flag, object obj)
        {
        }

        public override void RequestSystemState(Enum req, string act)
        {
        }

        public override void RequestDataOnSimObject(Enum req, Enum def, uint objId,
            SIMCONNECT_PERIOD period, SIMCONNECT_DATA_REQUEST_FLAG flag)
        {
        }

        public override void SetDataOnSimObject(Enum def, uint objId,
            SIMCONNECT_DATA_SET_FLAG flag, object obj)
        {
        }

        public override void TransmitClientEvent(uint objId, Enum evt, uint val, Enum group,
            SIMCONNECT_EVENT_FLAG flag)
        {
        }

        public override void FlightSave(string szFileName, string szTitle, string szDescription, uint Flags)
        {
        }

        public override void ClearNotificationGroup(Enum noteGroup)
        {
        }

        public override void AddToDataDefinition(Enum DefineID, string DatumName,
            string UnitsName, SIMCONNECT_DATATYPE DatumType, float fEpsilon, uint DatumID)
        {
        }

        public override void MapClientEventToSimEvent(Enum EventID, string EventName)
        {
        }

        public override void AddClientEventToNotificationGroup(Enum GroupID,
            Enum EventID, bool bMaskable)
        {
        }

        /// <summary>
        /// The generic registration is also empty, so it accepts any T.
        /// </summary>
        public override void RegisterDataDefineStruct<T>(Enum currentDef)
        {
        }

        public override void RegisterClientDataDefineStruct<T>(Enum currentDef)
        {
        }

        public override void ClearClientDataDefinition(Enum DefineID)
        {
        }

        public override void MapClientDataNameToID(string szClientDataName, Enum ClientDataID)
        {
        }

        public override void AddToClientDataDefinition(Enum DefineID, uint dwOffset,
            uint dwSizeOrType, float fEpsilon, uint DatumID)
        {
        }

        public override void FlightPlanLoad(string szFileName)
        {
        }
    }

}
