using Microsoft.FlightSimulator.SimConnect;
using System;
using System.Collections.Generic;

namespace TormeLia {
    // Singleton class to manage simulator variable definition assignments with caching
    public class VariableAssignmentCache {
        private static VariableAssignmentCache _instance;
        /// <summary>
        /// Keyed by variable name alone, so the unit is not part of the key.
        /// </summary>
        private Dictionary<string, MainWindow.DEFINITIONS> definitionCache;
        
        private VariableAssignmentCache() {
            definitionCache = new Dictionary<string, MainWindow.DEFINITIONS>();
        }
        
        public static VariableAssignmentCache Instance {
            get {
                if (_instance == null) {
                    _instance = new VariableAssignmentCache();
                }
                return _instance;
            }
        }
        
        /// <summary>
        /// Registers a simulator variable to the definition cache and returns the corresponding DEFINITIONS enum value.
        /// </summary>
        /// <param name="simconnect">The current SimConnect instance</param>
        /// <param name="SimulatorVariableName">Name of the SimVar variable, e.g. "FUSELAGE POSITION"</param>
        /// <param name="SimulatorVariableUnit">Measurement unit, e.g. "percent over 100"</param>
        /// <param name="definitionId">The DEFINITIONS enum value to bind to</param>
        /// <returns>The corresponding DEFINITIONS enum value</returns>
        public MainWindow.DEFINITIONS BindVariable(SimConnect simconnect, string SimulatorVariableName, string SimulatorVariableUnit, MainWindow.DEFINITIONS definitionId) {
            // Check if already registered
            if (definitionCache.TryGetValue(SimulatorVariableName, out MainWindow.DEFINITIONS cachedDefinition)) {
                // A repeated name returns the first bound id, even when definitionId or the unit
                // differ, and nothing is sent to SimConnect.
                return cachedDefinition;
            } else {
                // Register new variable
                simconnect.AddToDataDefinition(definitionId, SimulatorVariableName, SimulatorVariableUnit, SIMCONNECT_DATATYPE.FLOAT64, 0, SimConnect.SIMCONNECT_UNUSED);
                // Each definition holds one FLOAT64 and is read back as axisValueStruct. The name
                // is cached only after both calls return, so if either throws, the next call tries
                // the registration again.
                simconnect.RegisterDataDefineStruct<MainWindow.axisValueStruct>(definitionId);
                definitionCache.Add(SimulatorVariableName, definitionId);
                return definitionId;
            }
        }
        
        /// <summary>
        /// Clears only the local map; registrations already made in SimConnect stay. The next
        /// BindVariable for a name registers it again.
        /// </summary>
        public void ClearCache() {
            definitionCache.Clear();
        }
    }

    // Singleton class to manage simulator event assignments with caching
    public class EventAssignmentCache {
        private static EventAssignmentCache _instance;
        private Dictionary<string, MainWindow.EVENTS> eventCache;
        
        private EventAssignmentCache() {
            eventCache = new Dictionary<string, MainWindow.EVENTS>();
        }
        
        public static EventAssignmentCache Instance {
            get {
                if (_instance == null) {
                    _instance = new EventAssignmentCache();
                }
                return _instance;
            }
        }

        /// <summary>
        /// Registers a simulator event to the event cache and returns the corresponding EVENTS enum value.
        /// Note that we need to map tiller to rudder to get DMM on the rudder for NICE planes.
        /// </summary>
        /// <param name="simconnect">The current SimConnect instance</param>
        /// <param name="eventKey">Name of the SimVar event</param>
        /// <param name="eventId">The EVENTS enum value to bind to</param>
        /// <returns>The corresponding EVENTS enum value</returns>
        public MainWindow.EVENTS BindEvent(SimConnect simconnect, string eventKey, MainWindow.EVENTS eventId) {
            string bindEventKey = eventKey;
            // The match is case-sensitive. Tiller and rudder then share one cache entry, so
            // whichever id is bound first is returned for both.
            if (bindEventKey.Equals("AXIS_TILLER_SET")) {
                // Note that we need to switch the event key to rudder binding to gain DMM on some modifies aircraft.
                bindEventKey = "AXIS_RUDDER_SET";
            }

            // Check if already registered
            if (eventCache.TryGetValue(bindEventKey, out MainWindow.EVENTS cachedDefinition)) {
                return cachedDefinition;
            } else {
                // Register new event
                if (simconnect != null) {
                    // The key is cached even when simconnect is null, so later calls return the id
                    // without mapping it until ClearCache runs.
                    simconnect.MapClientEventToSimEvent(eventId, bindEventKey);
                }
                eventCache.Add(bindEventKey, eventId);

                return eventId;
            }
        }

        /// <summary>
        /// Gets a registered event by key without registering a new one
        /// </summary>
        /// <param name="eventKey">Name of the SimVar event</param>
        /// <returns>The corresponding EVENTS enum value or MainWindow.EVENTS.NO_EVENT if not found</returns>
        public MainWindow.EVENTS GetEvent(string eventKey) {
            // No tiller remapping happens here: "AXIS_TILLER_SET" is stored under the rudder key,
            // so looking it up returns NO_EVENT.
            if (eventCache.TryGetValue(eventKey, out MainWindow.EVENTS cachedDefinition)) {
                return cachedDefinition;
            }
            return MainWindow.EVENTS.NO_EVENT;
        }

        public void ClearCache() {
            // Clears only the local map; event mappings already made in SimConnect stay.
            eventCache.Clear();
        }
    }
}
