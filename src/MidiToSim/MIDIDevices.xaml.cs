/*
 * Shows a window that lists the MIDI input and output devices it is given. Each device is one text
 * line with its ID and name separated by a tab, and the lists are filled once at construction; the
 * close button just closes the window.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Threading;
using System.Collections.Concurrent;
using System.Net.Sockets;
using Microsoft.FlightSimulator.SimConnect;
using Newtonsoft.Json;
using System.Xml; using System.Xml.Serialization;
using System.Windows.Forms;

namespace TormeLia.MidiToSim
{
    /// <summary>
    /// Interaction logic for MIDIDevices.xaml
    /// </summary>
    public partial class MIDIDevices : Window
    {
        public MIDIDevices(List<Imp.PortMidiDotNet.MidiDeviceInfo> midiInputDevices,  List<Imp.PortMidiDotNet.MidiDeviceInfo> midiOutputDevices)
        {
            InitializeComponent();
            this.Loaded += MIDIDevices_Loaded;

            // Items are plain strings, so the lists keep no link back to the device objects, and
            // they follow the caller's order.
            foreach (Imp.PortMidiDotNet.MidiDeviceInfo idev in midiInputDevices)
            {
                lbInDevices.Items.Add("ID: " + idev.DeviceId.ToString() + "\t" + idev.Name);
            }

            foreach (Imp.PortMidiDotNet.MidiDeviceInfo idev in midiOutputDevices)
            {
                lbOutDevices.Items.Add("ID: " + idev.DeviceId.ToString() + "\t" + idev.Name);
            }

        }

        private void MIDIDevices_Loaded(object sender, RoutedEventArgs e)
        {
        }

        private void BClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
