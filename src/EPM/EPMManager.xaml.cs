/*
 * Lists USB devices from the 32-bit view of the local machine's USB enumeration registry key and
 * lets the user switch the EnhancedPowerManagementEnabled value of each one. On load, each
 * VID-prefixed device key whose name is in the supplied dictionary is searched, per instance, for
 * a subkey holding that value. Each match becomes a USBDevice shown through a USBdeviceControl in
 * devicesPanel. Apply writes 1 or 0 back through the key stored in each control's device and then
 * closes the window. The Closed handler raises SettingsChanged only after Apply has run, so Cancel
 * or a plain close notifies no one.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Microsoft.Win32;

namespace TormeLia.EPM
{
    /// <summary>
    /// Interaction logic for EPMManager.xaml
    /// </summary>
    public partial class EPMManager : Window
    {
        /// <summary>
        /// Root USB enumeration key, opened read-only in the Loaded handler; the device keys are
        /// opened below it.
        /// </summary>
        private RegistryKey usbDevices;
        private List<USBDevice> allDevices;
        /// <summary>
        /// Display names keyed by the exact registry subkey name of a VID device; a device with no
        /// entry gets no row.
        /// </summary>
        private Dictionary<string, string> deviceNames;
        /// <summary>
        /// Set only by Apply, and read when the window closes to decide whether SettingsChanged
        /// fires.
        /// </summary>
        private bool changed;

        public EPMManager(Dictionary<string, string> dn)
        {
            InitializeComponent();
            this.deviceNames = dn;

            this.Loaded += EPMManager_Loaded;
            this.Closed += EPMManager_Closed;
        }

        private void EPMManager_Closed(object sender, EventArgs e)
        {
            if (changed)
            {
                SettingsChanged?.Invoke(this, e);
            }
        }

        private void EPMManager_Loaded(object sender, RoutedEventArgs e)
        {
            allDevices = new List<USBDevice>();

            RegistryKey localKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32);
            usbDevices = localKey.OpenSubKey(@"SYSTEM\CurrentControlSet\Enum\USB");
            if (usbDevices != null)
            {
                foreach (string s in usbDevices.GetSubKeyNames())
                {
                    // Only subkeys whose names start with "VID" are examined; other entries under
                    // the USB key are skipped.
                    if (s.StartsWith("VID"))
                    {
                        RegistryKey key2 = usbDevices.OpenSubKey(s);
                        foreach (string s2 in key2.GetSubKeyNames())
                        {
                            // The search starts below each instance key, so one device name can
                            // yield several rows, one for each instance that holds the value.
                            RegistryKey device = HandleVIDrecursive(key2.OpenSubKey(s2));

                            if (device != null)
                            {
                                if (deviceNames.TryGetValue(s, out string name))
                                {
                                    USBDevice _device = new USBDevice(device, name);
                                    object enh = device.GetValue("EnhancedPowerManagementEnabled");
                                    if (enh != null)
                                    {
                                        // The value is parsed from its string form, and only
                                        // exactly 1 counts as enabled, so 0 and 2 both show
                                        // unchecked.
                                        int val = int.Parse(enh.ToString());
                                        _device.EPMEnabled = val == 1;

                                        USBdeviceControl dCtrl = new USBdeviceControl(_device);
                                        devicesPanel.Children.Add(dCtrl);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Depth-first search for the first subkey that holds the EPM value, opened writable so
        /// Apply can set it. Later siblings are tried when a subtree holds no match or opening
        /// throws, for example without write access.
        /// </summary>
        private RegistryKey HandleVIDrecursive(RegistryKey masterKey)
        {
            foreach (string s in masterKey.GetSubKeyNames())
            {
                RegistryKey device;
                try
                {
                    device = masterKey.OpenSubKey(s, true);

                    if (device.GetValue("EnhancedPowerManagementEnabled") != null)
                    {
                        return device;
                    }
                    else
                    {
                        RegistryKey found = HandleVIDrecursive(masterKey.OpenSubKey(s));
                        if (found != null)
                        {
                            return found;
                        }
                    }
                }
                catch
                {
                    continue;
                }
            }
            return null;
        }

        private void BCancel_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void BApply_Click(object sender, RoutedEventArgs e)
        {
            foreach (UIElement child in devicesPanel.Children)
            {
                if (child is USBdeviceControl)
                {
                    // The checkbox state becomes 1 or 0 and is written as an integer through the
                    // key that was opened writable during the search.
                    int val = ((USBdeviceControl)child).cbEPMOn.IsChecked.Value ? 1 : 0;
                    try
                    {
                        ((USBdeviceControl)child).device.rk.SetValue("EnhancedPowerManagementEnabled", val);
                    }
                    catch (Exception e2)
                    {
                        // A failed write is only logged; the loop goes on with the remaining
                        // devices.
                        Console.WriteLine("Ex " + e2.Message);
                    }
                }
            }

            // Set even when some writes failed, so SettingsChanged fires on close after any Apply.
            changed = true;
            Close();
        }

        /// <summary>
        /// Raised from the Closed handler, after the window has closed, with the close event's
        /// arguments.
        /// </summary>
        public event EventHandler SettingsChanged;
    }
}
