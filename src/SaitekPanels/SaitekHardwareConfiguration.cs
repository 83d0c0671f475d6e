/*
 * Holds one device's XML-serialized settings and its lists of events and variables, along with
 * runtime-only flags excluded from serialization by XmlIgnore.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace TormeLia.SaitekPanels
{
    public class SaitekHardwareConfiguration : IEquatable<SaitekHardwareConfiguration>, IComparable<SaitekHardwareConfiguration>
    {
        public string DevicePath;
        public string DeviceType;
        public string DeviceVersion;
        public bool SingleClickEncoderOne;
        public bool SingleClickEncoderTwo;
      

        public bool midiMode;
        public int channel;

        // variables with the actual stored status
        public List<SaitekEvent> saitekEvents;
        public List<SaitekVariable> saitekVariables;

        [XmlIgnore]
        public bool deviceIsConnected = false;

        [XmlIgnore]
        public bool remapped = false;

        [XmlIgnore]
        public bool localMidiMode = false;

        [XmlIgnore]
        public bool ControllerMode
        {
            // Controller mode is on when the saved midiMode or the session-only localMidiMode is
            // set.
            get { return midiMode || localMidiMode; }
        }

        public int CompareTo(SaitekHardwareConfiguration other)
        {
            // Sorting orders devices by DeviceType string only.
            return DeviceType.CompareTo(other.DeviceType);
        }

        public bool Equals(SaitekHardwareConfiguration other)
        {
            // Equality depends on DevicePath alone, so two entries with the same path are equal
            // even if their other fields differ.
            if (DevicePath.Equals(other.DevicePath))
                return true;
            else
                return false;
        }
    }
}
