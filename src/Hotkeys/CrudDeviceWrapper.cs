/*
 * Pairs a device's display name with its GUID string; when the object is shown as text, such as in
 * a list, only the name appears.
 */
using System.Xml.Serialization;

namespace TormeLia.Hotkeys
{
    public class CrudDeviceWrapper
    {
        public string deviceName;
        public string deviceGuid;

        public CrudDeviceWrapper(string deviceName, string deviceGuid)
        {
            this.deviceName = deviceName;
            this.deviceGuid = deviceGuid;
        }

        public override string ToString()
        {
            return this.deviceName;
        }
    }
}
