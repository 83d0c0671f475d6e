/*
 * Group and event ID pair selected in an event tree; EqualsEvent matches both against a
 * FlightSimEvent using ordinal, case-sensitive string equality.
 */
using System;

namespace TormeLia
{
    public class EventTreeSelection
    {
        public String group;
        public String eventId;

        public EventTreeSelection(String grp, String evt) 
        {
            this.group = grp;
            this.eventId = evt;
        }

        public bool EqualsEvent(SimConnectDefinitions.FlightSimEvent fse)
        {
            return group.Equals(fse.Group) && eventId.Equals(fse.SimulatorEventName);
        }
    }
}
