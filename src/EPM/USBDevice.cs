/*
 * Holds one device's open registry key, its display label and its EPM state as first read.
 */
using Microsoft.Win32;

namespace TormeLia.EPM
{
    public class USBDevice
    {
        public RegistryKey rk;
        public string DisplayString;
        public bool EPMEnabled;

        public USBDevice(RegistryKey rk, string dispStr)
        {
            this.rk = rk;
            this.DisplayString = dispStr;
        }
    }
}
