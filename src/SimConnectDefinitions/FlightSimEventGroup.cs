/*
 * A named bucket of FlightSimEvent entries whose equality, hash and ordering depend only on Label.
 * Two groups with the same label therefore count as the same even when their event lists differ.
 */
namespace TormeLia.SimConnectDefinitions
{
    using System;
    using System.Collections.Generic;

    public class FlightSimEventGroup : IEquatable<FlightSimEventGroup>, IComparable<FlightSimEventGroup>
    {
        public String Label;
        public List<FlightSimEvent> events;
        public FlightSimEventGroup(string label)
        {
            this.Label = label;
            this.events = new List<FlightSimEvent>();
        }

        public override bool Equals(object obj)
        {
            if (!(obj is FlightSimEventGroup))
                return false;
                
            return Label.Equals(((FlightSimEventGroup) obj).Label);
        }

        public override int GetHashCode()
        {
            // A null label hashes to 0; otherwise the hash follows the label, consistent with
            // label-based Equals.
            return Label == null ? 0 : Label.GetHashCode();
        }

	    int IComparable<FlightSimEventGroup>.CompareTo(FlightSimEventGroup other) 
	    {
		    return this.Label.CompareTo(other.Label);
	    }

	    bool IEquatable<FlightSimEventGroup>.Equals(FlightSimEventGroup other)
	    {
            return Label.Equals(other.Label);
        }
    }
}
