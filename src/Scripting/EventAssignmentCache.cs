/*
 * Remembers, through one shared instance, which SimConnect client event id each simulator event
 * name was mapped to. BindEvent maps a name the first time it is seen and returns the cached id on
 * later calls; GetEvent only looks a name up; ClearCache forgets every mapping, so later binds map
 * again.
 */
using Microsoft.FlightSimulator.SimConnect;
using System;
using System.Collections.Generic;

namespace TormeLia.Scripting
{
    public class EventAssignmentCache
    {
        private static EventAssignmentCache _instance;
        private Dictionary<String, ScriptHandlerWorker.EVENTS> eventCache;

        private EventAssignmentCache()
        {
            eventCache = new Dictionary<string, ScriptHandlerWorker.EVENTS>();
        }

        /// <summary>
        /// Returns the cached id for a known key and ignores eventId, so binding "A" with id 1 and
        /// then with id 2 returns 1 both times. With a null simconnect the name is still cached and
        /// is not mapped later.
        /// </summary>
        public ScriptHandlerWorker.EVENTS BindEvent(SimConnect simconnect, string eventKey, ScriptHandlerWorker.EVENTS eventId)
        {
            ScriptHandlerWorker.EVENTS evtEnum;

            if (this.eventCache.TryGetValue(eventKey, out evtEnum))
            {
                // Already mapped so do not bother mapping again
                return evtEnum;
            }

            // Use SimConnect directly to bind the event
            if (simconnect != null)
            {
                simconnect.MapClientEventToSimEvent(eventId, eventKey);
            }

            // The event is in MSFS now so add the key/value to the cache
            this.eventCache.Add(eventKey, eventId);

            return eventId;
        }

        public ScriptHandlerWorker.EVENTS GetEvent(string eventKey)
        {
            ScriptHandlerWorker.EVENTS evtEnum;

            if (this.eventCache.TryGetValue(eventKey, out evtEnum))
            {
                return evtEnum;
            }

            return ScriptHandlerWorker.EVENTS.NO_EVENT;
        }

        public static EventAssignmentCache Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new EventAssignmentCache();
                }

                return _instance;
            }
        }

        public void ClearCache()
        {
            this.eventCache.Clear();
        }
    }
}
