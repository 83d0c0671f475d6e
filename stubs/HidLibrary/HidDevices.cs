// Stand-in for the HidLibrary USB HID access library, through which the program drives the Saitek
// panels attached to the machine (the devices). It holds only the types and members the program
// uses. It finds the devices attached to this machine, which is none: HidDevices.Enumerate returns
// no device, so the members of HidDevice are never reached.
using System.Collections.Generic;

namespace HidLibrary
{
    public static class HidDevices
    {
        public static IEnumerable<HidDevice> Enumerate(int vendorId)
        {
            return new List<HidDevice>();
        }
    }

    public delegate void InsertedEventHandler();
    public delegate void RemovedEventHandler();
    public delegate void ReadReportCallback(HidReport report);

    public class HidDevice
    {
        public event InsertedEventHandler Inserted;
        public event RemovedEventHandler Removed;

        public HidDeviceAttributes Attributes { get; }
        public HidDeviceCapabilities Capabilities { get; }
        public string Description { get; }
        public string DevicePath { get; }
        public bool MonitorDeviceEvents { get; set; }

        public void OpenDevice()
        {
        }

        public void ReadFeatureData(out byte[] data, byte reportId)
        {
            data = null;
        }

        public void ReadReport(ReadReportCallback callback)
        {
        }

        public void WriteFeatureData(byte[] data)
        {
        }
    }

    public class HidDeviceAttributes
    {
        public int ProductId { get; }
        public int Version { get; }
    }

    public class HidDeviceCapabilities
    {
        public short FeatureReportByteLength { get; }
    }

    public class HidReport
    {
        public byte[] Data { get; }
    }
}
