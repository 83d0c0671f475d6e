/*
 * Serializable record of a disabled device, shown in the same "name [id]" format that
 * AvailableJoystick uses.
 */
using System;
using System.Xml.Serialization;

namespace TormeLia
{
    public class DisabledJoystick
    {
        public Guid InstanceGuid { get; set; }
        public int MidiDeviceId { get; set; }
        public string InstanceName { get; set; }

        /// <summary>
        /// Computed and kept out of the XML; an empty InstanceGuid switches to the MIDI device id,
        /// e.g. "Keys IN [2]".
        /// </summary>
        [XmlIgnore]
        public string DisplayText
        {
            get
            {
                if (InstanceGuid != Guid.Empty)
                {
                    return InstanceName + " [" + InstanceGuid.ToString() + "]";
                }
                else
                {
                    return InstanceName + " [" + MidiDeviceId.ToString() + "]";
                }
            }
        }
    }
}
