/*
 * Describes one simulator event that can be assigned to an input: a named SimConnect client event,
 * an AAO virtual event, or a script. The constructors fill in the name, group and description.
 * They default ValueToSet to 0, RollMultiplier to 1 and the type to SINGLE, except the script
 * form, which sets SCRIPT. Bind maps the event name to an event id through the shared
 * EventAssignmentCache and adds that id to the notification group. ToString and DisplayString
 * render the event for lists, while CompareTo and Equals order and match entries by name.
 */
namespace TormeLia.SimConnectDefinitions
{
    using TormeLia;
    using TormeLia.Scripting;
    using Microsoft.FlightSimulator.SimConnect;
    using System;
    using System.Xml.Serialization;

    public class FlightSimEvent : IComparable<FlightSimEvent>  
    {
        public string Group;
        public string Description;
        public string SimulatorEventName;
        public long MinValue;
        public long MaxValue;
        public long ValueToSet;
        public int RollMultiplier;
        public bool IsAaoVirtualEvent;
        public FS_EVENT_TYPE type;
        /// <summary>
        /// Set by Bind and skipped when serializing to XML, so it only holds for the current
        /// connection.
        /// </summary>
        [XmlIgnore]
        public MainWindow.EVENTS attachedEvent;

        public FlightSimEvent()
        {
        }

        public FlightSimEvent(string group, string simulatorEventName, string description, int minValue, int maxValue)
        {
            this.Description = description;
            this.Group = group;
            this.SimulatorEventName = simulatorEventName;
            this.MinValue = minValue;
            this.MaxValue = maxValue;
            this.ValueToSet = 0;
            this.RollMultiplier = 1;
            this.type = FS_EVENT_TYPE.SINGLE;
        }

        public FlightSimEvent(string group, string simulatorEventName, string description, bool isAaoVirtualEvent)
        {
            this.Description = description;
            this.Group = group;
            this.SimulatorEventName = simulatorEventName;
            this.IsAaoVirtualEvent = isAaoVirtualEvent;
            this.ValueToSet = 0;
            this.RollMultiplier = 1;
            this.type = FS_EVENT_TYPE.SINGLE;
        }

        public FlightSimEvent(string group, string simulatorEventName, string description)
        {
            this.Description = description;
            this.Group = group;
            this.SimulatorEventName = simulatorEventName;
            this.ValueToSet = 0;
            this.RollMultiplier = 1;
            this.type = FS_EVENT_TYPE.SINGLE;
        }

        /// <summary>
        /// A numeric id becomes a "#"-prefixed five-digit name, e.g. 42 gives "#00042".
        /// </summary>
        public FlightSimEvent(string group, int simulatorEventId, string description)
        {
            this.Description = description;
            this.Group = group;
            this.SimulatorEventName = "#" + simulatorEventId.ToString("D5");
            this.ValueToSet = 0;
            this.RollMultiplier = 1;
            this.type = FS_EVENT_TYPE.SINGLE;
        }

        /// <summary>
        /// Writes "Scripts" back into the passed script when its group is null or empty, so the
        /// caller's script object changes too.
        /// </summary>
        public FlightSimEvent(Script scr)
        {
            if (scr.group == null || scr.group.Length == 0)
                scr.group = "Scripts";

            this.Group = scr.group;
            this.SimulatorEventName = scr.scriptId;
            this.Description = "RPN";
            this.RollMultiplier = 1;
            this.type = FS_EVENT_TYPE.SCRIPT;
        }

	    /// <summary>
	    /// For virtual events or a null connection, attachedEvent is left unchanged.
	    /// </summary>
	    public void Bind(SimConnect simconnect, MainWindow.EVENTS eventToBind)
	    {
		    if (this.IsAaoVirtualEvent || simconnect == null)
			    return;

		    attachedEvent = TormeLia.EventAssignmentCache.Instance.BindEvent(simconnect, this.SimulatorEventName, eventToBind);
		    // The cache may return an id other than the one offered; only when it returns
		    // eventToBind is that id added to EVENT_GROUP.
		    if (attachedEvent == eventToBind)
			    simconnect.AddClientEventToNotificationGroup(MainWindow.NOTIFICATION_GROUPS.EVENT_GROUP, attachedEvent, false);
	    }

	    public void Unbind(SimConnect simconnect)
	    {
		    if (this.IsAaoVirtualEvent) return;
	    }

	    public void UnHook(SimConnect simconnect)
	    {
		    if (this.IsAaoVirtualEvent) return;
	    }

	    public override String ToString() 
	    {
		    return this.SimulatorEventName + " (" + this.Description + ")";
	    }

        [XmlIgnore]
        public string DisplayString 
	    {
		    get {
			    // Values 0 and 1 are left off the display; e.g. ValueToSet 5 shows "NAME 5", and
			    // -1 shows "NAME -1".
			    return this.SimulatorEventName + ((this.ValueToSet > 1 || this.ValueToSet < 0) ? " " + this.ValueToSet : "");
		    }
	    }

        public FlightSimEvent clone() 
	    {
		    return new FlightSimEvent() {
				    Group = this.Group,
				    Description = this.Description, 
				    SimulatorEventName = this.SimulatorEventName, 
				    ValueToSet = this.ValueToSet, 
				    IsAaoVirtualEvent = this.IsAaoVirtualEvent,
				    type = this.type,
				    RollMultiplier = this.RollMultiplier
			    };
	    }

	    public int CompareTo(FlightSimEvent other) 
	    {
		    // When both names are numeric "#" names, entries sort by description rather than by
		    // the padded number.
		    if (SimulatorEventName.StartsWith("#") && other.SimulatorEventName.StartsWith("#"))
			    return this.Description.CompareTo(other.Description);

		    return this.SimulatorEventName.CompareTo(other.SimulatorEventName);
	    }

	    public bool Equals(FlightSimEvent other) 
	    {
		    // Matching is by name; the group only decides when both groups are non-null, so a null
		    // group matches any group.
		    var rc = SimulatorEventName.Equals(other.SimulatorEventName);
		    if (rc && this.Group != null && other.Group != null)
			    rc = this.Group.Equals(other.Group);
		    return rc;
	    }
    }
}
