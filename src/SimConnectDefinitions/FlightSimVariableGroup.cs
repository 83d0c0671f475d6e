/*
 * Groups flight-sim variables under a text label. Equality, hash code and ordering all use only
 * that label, so List.Sort and List.Remove on groups compare labels.
 */
using System;


namespace TormeLia.SimConnectDefinitions
{
    public class FlightSimVariableGroup : IEquatable<FlightSimVariableGroup>, IComparable<FlightSimVariableGroup>
    {
        public String Label;
        public System.Collections.Generic.List<FlightSimVariable> variables;

        public FlightSimVariableGroup(string label)
        {
            Label = label;
            variables = new System.Collections.Generic.List<FlightSimVariable>();
        }

        public override bool Equals(object obj)
        {
            var item = obj as FlightSimVariableGroup;

            if (item == null)
            {
                return false;
            }

            return this.Label.Equals(item.Label);
        }

        public override int GetHashCode()
        {
            // A null label hashes to 0 instead of throwing.
            return Label == null ? 0 : Label.GetHashCode();
        }

        /// <summary>
        /// Explicit implementation; List.Sort still finds it through the default comparer, and uses
        /// culture-sensitive string comparison.
        /// </summary>
        int IComparable<FlightSimVariableGroup>.CompareTo(FlightSimVariableGroup other)
        {
            return this.Label.CompareTo(other.Label);
        }

        bool IEquatable<FlightSimVariableGroup>.Equals(FlightSimVariableGroup other)
        {
            return this.Label.Equals(other.Label);
        }
    }
}
