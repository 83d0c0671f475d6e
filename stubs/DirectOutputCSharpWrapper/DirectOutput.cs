// Stand-in for the C# wrapper of the Saitek DirectOutput SDK, which drives the Flight Information
// Panel (FIP) displays and which no package registry serves; the FIPs are the hardware. It holds
// only the members the program uses (src/DirectOutputCSharpWrapper/SRequestStatus.cs is the part
// of this namespace that ships with the program). No FIP is attached to this machine: Initialize
// succeeds and Enumerate calls back for no device, so the per-device members are never reached.
using System;

namespace DirectOutputCSharpWrapper
{
    public class DirectOutput
    {
        public delegate void EnumerateCallback(IntPtr device, IntPtr target);
        public delegate void PageCallback(IntPtr device, int page, bool activated, IntPtr target);
        public delegate void SoftButtonCallback(IntPtr device, uint buttons, IntPtr target);

        public DirectOutput(string libPath)
        {
        }

        public void Initialize(string appName)
        {
        }

        public void Deinitialize()
        {
        }

        public void Enumerate(EnumerateCallback callback)
        {
        }

        public Guid GetDeviceType(IntPtr device)
        {
            return Guid.Empty;
        }

        public string GetDeviceSerial(IntPtr device)
        {
            return null;
        }

        public void RegisterPageCallback(IntPtr device, PageCallback callback)
        {
        }

        public void RegisterSoftButtonCallback(IntPtr device, SoftButtonCallback callback)
        {
        }

        public void AddPage(IntPtr device, int page, int flags)
        {
        }

        public void SetImage(IntPtr device, int page, int index, byte[] buffer)
        {
        }

        public void SetLed(IntPtr device, int page, int index, int value)
        {
        }
    }
}
