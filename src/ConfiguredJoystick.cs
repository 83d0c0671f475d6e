using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Media;

namespace TormeLia
{
    /// <summary>
    /// A device as the configuration database uses it: a joystick by name and guid, any other
    /// device by its id, with the aircraft configurations that use it.
    /// </summary>
    public class ConfiguredJoystick : INotifyPropertyChanged
    {
        public string InstanceName;

        public string InstanceGuid;

        public int midiDeviceId;

        public List<AircraftConfiguration> acfg = new List<AircraftConfiguration>();

        public Brush TextColor { get; set; }

        public ConfiguredJoystick(GlobalAxis axis)
        {
            if (axis.AxisType == AXIS_TYPE.JOYSTICK)
            {
                InstanceGuid = axis.GetJoystickGuid().ToString();
                InstanceName = axis.GetJoystickName();
            }
            else
            {
                InstanceName = MidiDeviceName(axis.midiDeviceId);
                midiDeviceId = axis.midiDeviceId;
            }
        }

        /// <summary>
        /// Only buttons that are not joystick buttons come here. Keyboard and voice buttons are
        /// named by their type.
        /// </summary>
        public ConfiguredJoystick(GlobalHotkey button)
        {
            if (button.ButtonType == BUTTON_TYPE.MIDI)
            {
                InstanceName = MidiDeviceName(button.midiDeviceId);
            }
            else
            {
                InstanceName = button.ButtonType.ToString();
            }
            midiDeviceId = button.midiDeviceId;
        }

        /// <summary>
        /// A MIDI output device named in a script.
        /// </summary>
        public ConfiguredJoystick(int midiDeviceId)
        {
            InstanceName = MidiDeviceName(midiDeviceId);
            this.midiDeviceId = midiDeviceId;
        }

        private static string MidiDeviceName(int id)
        {
            return MainWindow.Instance.GetMidiDeviceName(id);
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

        public void AddAircraftCfg(AircraftConfiguration ac)
        {
            if (!acfg.Contains(ac)) acfg.Add(ac);
        }

        /// <summary>
        /// Marks a device that is not available now.
        /// </summary>
        public void SetRed()
        {
            TextColor = Brushes.Red;
            NotifyPropertyChanged("TextColor");
        }

        /// <summary>
        /// Two entries are equal when their DisplayText matches, so all assignments of one device
        /// share one entry.
        /// </summary>
        public override bool Equals(object obj)
        {
            return (obj is ConfiguredJoystick) && this.DisplayText.Equals(((ConfiguredJoystick)obj).DisplayText);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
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
        /// Raises a DisplayText change so bound views refresh without any field changing.
        /// </summary>
        public void NotifyOnly()
        {
            NotifyPropertyChanged("DisplayText");
        }
    }
}
