/*
 * Keeps the device blacklist editor's two lists. One holds devices that are present now: each
 * joystick, gamepad and MIDI input is turned into a DisabledJoystick record. The other holds a
 * working copy of the profile's stored blacklist. The Blacklist and Clear buttons move the
 * selected record from one list to the other. Save replaces the profile's blacklist with the
 * working copy and writes the profile XML. Close asks for confirmation while moves are unsaved.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using SharpDX.DirectInput;
using Microsoft.FlightSimulator.SimConnect;
using SharpDX;
using Imp.PortMidiDotNet;

namespace TormeLia.Settings
{
    public partial class ManageDeviceBlacklist : Window
    {
        /// <summary>
        /// Working copy of the stored blacklist. The profile's own list is left untouched until
        /// BSave_Click copies this back.
        /// </summary>
        List<DisabledJoystick> disabledJoysticks = new List<DisabledJoystick>();
        List<DisabledJoystick> activeJoysticks = new List<DisabledJoystick>();
        Definitions profile = Definitions.Instance;

        /// <summary>
        /// Set by every move between the lists and cleared by save. It decides whether closing
        /// shows the unsaved-changes prompt.
        /// </summary>
        bool doneSomething;

        public ManageDeviceBlacklist(List<ActiveJoystick> allJoysticks, List<MidiDeviceInfo> midiInputDevices)
        {
            InitializeComponent();

            foreach (ActiveJoystick d in allJoysticks)
            {
                DisabledJoystick disJoy = new DisabledJoystick();
                // An entry with neither a joystick nor a gamepad is skipped, so it appears in
                // neither list.
                if (d.joystick != null)
                {
                    disJoy.InstanceGuid = d.joystick.Information.InstanceGuid;
                    disJoy.InstanceName = d.joystick.Information.InstanceName;
                    activeJoysticks.Add(disJoy);
                }
                else if (d.gamepad != null)
                {
                    disJoy.InstanceGuid = d.gamePadGuid;
                    disJoy.InstanceName = d.DisplayText;
                    activeJoysticks.Add(disJoy);
                }
            }

            foreach (MidiDeviceInfo deviceInfo in midiInputDevices)
            {
                var devInfo = new DisabledJoystick();
                // MIDI inputs carry Guid.Empty as their instance GUID and record their MIDI device
                // id instead.
                devInfo.InstanceGuid = Guid.Empty;
                devInfo.MidiDeviceId = deviceInfo.DeviceId;
                devInfo.InstanceName = deviceInfo.Name;
                activeJoysticks.Add(devInfo);
            }

            // Copies the stored entries into this separate list, so moves change only the working
            // copy until save.
            disabledJoysticks.AddRange(profile.deviceBlacklistDB.devices);

            lbActiveJoysticks.ItemsSource = activeJoysticks;
            lbIgnoredJoysticks.ItemsSource = disabledJoysticks;
        }

        private void BClose_Click(object sender, RoutedEventArgs e)
        {
            if (doneSomething)
            {
                if (MessageBox.Show("There are unsaved changes!\nDo you really want to exit?", "Pending changes detected", MessageBoxButton.YesNo) == MessageBoxResult.No)
                {
                    return;
                }
            }
            Close();
        }

        private void BSave_Click(object sender, RoutedEventArgs e)
        {
            // Clearing and then refilling the profile's list makes the stored blacklist exactly
            // the working copy, including removals; WriteXML then persists it.
            profile.deviceBlacklistDB.devices.Clear();
            profile.deviceBlacklistDB.devices.AddRange(disabledJoysticks);
            profile.WriteXML();
            doneSomething = false;
            Close();
        }

        private void BBlacklist_Click(object sender, RoutedEventArgs e)
        {
            if (lbActiveJoysticks.SelectedItem != null &&
                lbActiveJoysticks.SelectedItem != null)
            {
                // The same record object moves across, so it keeps its GUID, MIDI id and name.
                disabledJoysticks.Add((DisabledJoystick)lbActiveJoysticks.SelectedItem);
                activeJoysticks.Remove((DisabledJoystick)lbActiveJoysticks.SelectedItem);
                doneSomething = true;
                // The lists are plain List objects that raise no change notifications. Setting
                // ItemsSource to null and back forces both ListBoxes to re-read them.
                lbActiveJoysticks.ItemsSource = null;
                lbIgnoredJoysticks.ItemsSource = null;
                lbActiveJoysticks.ItemsSource = activeJoysticks;
                lbIgnoredJoysticks.ItemsSource = disabledJoysticks;
            }
            else
            {
                MessageBox.Show("You must select a device in the list to the left!");
            }
        }

        private void BClear_Click(object sender, RoutedEventArgs e)
        {
            if (lbIgnoredJoysticks.SelectedItem != null &&
                lbIgnoredJoysticks.SelectedItem != null)
            {
                // Mirror of BBlacklist_Click: the selected blacklisted record moves back to the
                // active list.
                activeJoysticks.Add((DisabledJoystick)lbIgnoredJoysticks.SelectedItem);
                disabledJoysticks.Remove((DisabledJoystick)lbIgnoredJoysticks.SelectedItem);
                doneSomething = true;
                lbActiveJoysticks.ItemsSource = null;
                lbIgnoredJoysticks.ItemsSource = null;
                lbActiveJoysticks.ItemsSource = activeJoysticks;
                lbIgnoredJoysticks.ItemsSource = disabledJoysticks;
            }
            else
            {
                MessageBox.Show("You must select a device in the list to the right!");
            }
        }
    }
}
