/*
 * Wraps one input device (a DirectInput joystick, a gamepad or a MIDI device) for display and
 * comparison, along with the aircraft configurations attached to it. DisplayText is its identity:
 * Equals, GetHashCode and CompareTo all use it, and NotifyOnly raises its change event for data
 * bindings.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using SharpDX.DirectInput;
using Imp.PortMidiDotNet;
using System.Windows.Media;

namespace TormeLia
{
    public class AvailableJoystick : IComparable<AvailableJoystick>, INotifyPropertyChanged
    {
        public string InstanceName;

        public string InstanceGuid;

        public int midiDeviceId;

        public List<AircraftConfiguration> acfg = new List<AircraftConfiguration>();

        public Brush TextColor { get; set; }

        /// <summary>
        /// Takes the GUID and name from the DirectInput joystick if there is one, else from the
        /// gamepad; if neither is set, both fields stay null.
        /// </summary>
        public AvailableJoystick(ActiveJoystick aj)
        {
            if(aj.joystick != null)
            {
                InstanceGuid = aj.joystick.Information.InstanceGuid.ToString();
                InstanceName = aj.joystick.Information.InstanceName;
            }
            else if(aj.gamepad != null)
            {
                InstanceGuid = aj.gamePadGuid.ToString();
                InstanceName = aj.DisplayText;
            }
        }

        /// <summary>
        /// A null InstanceGuid makes DisplayText use midiDeviceId instead. For example, name
        /// "Keys", prefix "IN" and id 2 give "Keys IN [2]".
        /// </summary>
        public AvailableJoystick(MidiDeviceInfo midi, string prefix)
        {
            InstanceGuid = null;
            InstanceName = midi.Name + " " + prefix;
            midiDeviceId = midi.DeviceId;
        }

        public string DisplayText
        {
            get {
                if(InstanceGuid != null)
                {
                    return InstanceName + " [" + InstanceGuid + "]";
                }
                else
                {
                    return InstanceName + " [" + midiDeviceId.ToString() + "]";
                }
            }
        }

        public override bool Equals(object obj)
        {
            return (obj is AvailableJoystick) && this.DisplayText.Equals(((AvailableJoystick)obj).DisplayText);
        }

        public override int GetHashCode()
        {
            return DisplayText.GetHashCode();
        }

        public int CompareTo(AvailableJoystick other)
        {
            return this.DisplayText.CompareTo(other.DisplayText);
        }

        public event PropertyChangedEventHandler PropertyChanged;
        private void NotifyPropertyChanged(String propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Raises PropertyChanged for DisplayText without changing any value, since TextColor has
        /// no change notification of its own.
        /// </summary>
        public void NotifyOnly()
        {
            NotifyPropertyChanged("DisplayText");
        }
    }
}
