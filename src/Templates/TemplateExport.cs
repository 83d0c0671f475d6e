/*
 * Holds what a template export writes to XML: the template, the scripts it references, and the
 * MIDI input, MIDI output and joystick devices it uses; device lists stay null when none are
 * found.
 */
using System.Collections.Generic;
using System.Windows;

using SharpDX.DirectInput;
using TormeLia.SaitekPanels;
using Imp.PortMidiDotNet;
using Microsoft.Win32;
using TormeLia.Scripting;

namespace TormeLia.Templates
{
    public class TemplateExport
    {
        public List<TemplateDevice> midiInDevicesUsed { get; set; }
        public List<TemplateDevice> midiOutDevicesUsed { get; set; }
        public List<TemplateDevice> JoysticksUsed { get; set; }
        public AircraftConfiguration template { get; set; }
        public List<Script> scripts { get; set; }
    }
}
