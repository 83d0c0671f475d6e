/*
 * Provide the list entries for observer windows: one tracks a variable's latest value and the
 * other counts repeated events. Both compare by key alone, so list lookups treat entries with the
 * same key as one entry. Every update raises PropertyChanged with the name "all" so that bound
 * views refresh.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using System.Collections.Concurrent;
using System.Windows.Threading;
using Microsoft.FlightSimulator.SimConnect;

namespace TormeLia.Scripting
{
    public class VariableCounter : IEquatable<VariableCounter>, INotifyPropertyChanged
    {
        public string variableKey;
        string variableValue;

        public VariableCounter(string variableKey)
        {
            this.variableKey = variableKey;
        }

        /// <summary>
        /// Compares keys exactly, including case; other must not be null.
        /// </summary>
        public bool Equals(VariableCounter other)
        {
            return (this.variableKey.Equals(other.variableKey));
        }

        public void UpdateValue(string newVal)
        {
            variableValue = newVal;
            NotifyPropertyChanged("all");
        }
        public void UpdateValue(double newVal)
        {
            // Formats as fixed-point with six decimals, so 1.5 shows as 1.500000, using the
            // current culture's decimal separator.
            variableValue = newVal.ToString("F6");
            NotifyPropertyChanged("all");
        }
        public override string ToString()
        {
            return variableKey + ": [" + variableValue + "]";
        }
        // Declare the event 
        public event PropertyChangedEventHandler PropertyChanged;

        private void NotifyPropertyChanged(String propertyName = "")
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
    public class EventCounter : IEquatable<EventCounter>, INotifyPropertyChanged
    {
        string eventId;
        public string eventKey;
        string eventValue;
        /// <summary>
        /// Starts at 1 because construction records the first occurrence; each Count call adds one,
        /// so a single call shows 2.
        /// </summary>
        int eventCount = 1;

        public EventCounter(string eventId, string eventKey, string eventValue)
        {
            this.eventId = eventId;
            this.eventKey = eventKey;
            this.eventValue = eventValue;
        }

        public bool Equals(EventCounter other)
        {
            // The id and value take no part in equality; only the event key does.
            return (this.eventKey.Equals(other.eventKey));
        }

        public void Count(string newVal)
        {
            eventCount++;
            eventValue = newVal;
            NotifyPropertyChanged("all");
        }
        public override string ToString()
        {
            // Renders as count, id, value and key, for example "3: [#7]: 1 (>K:KEY)".
            return eventCount.ToString() + ": [#" + eventId + "]: " + eventValue + " (>K:" + eventKey + ")";
        }
        // Declare the event 
        public event PropertyChangedEventHandler PropertyChanged;

        private void NotifyPropertyChanged(String propertyName = "")
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

}
