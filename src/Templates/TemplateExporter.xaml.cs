/*
 * Lists the templates of the configuration database and writes a chosen one to a .tmpl XML file.
 * Export starts either directly from the list or through an ExportDetails dialog, whose callback
 * runs the same ExportToFile. ExportToFile builds a TemplateExport from the template plus the
 * scripts named by its button events, axis events and auto scripts. It also records the MIDI input
 * devices and joysticks the template's buttons and axes are mapped to. MIDI output devices are
 * found by scanning the collected scripts' text. The device lists passed to the constructor are
 * copied and used only for these lookups.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using Imp.PortMidiDotNet;
using TormeLia.Scripting;
using Microsoft.Win32;

namespace TormeLia.Templates
{
    /// <summary>
    /// Interaction logic for TemplateExporter.xaml
    /// </summary>
    public partial class TemplateExporter : Window
    {
        /// <summary>
        /// Snapshot of the database templates taken at construction and bound to the list box;
        /// later changes to the database are not shown.
        /// </summary>
        List<AircraftConfiguration> templateList = new List<AircraftConfiguration>();
        private Definitions profile = Definitions.Instance;
        /// <summary>
        /// Copies of the device lists passed in, used to map device ids and joystick GUIDs to
        /// names.
        /// </summary>
        private List<ActiveJoystick> allJoysticks = new List<ActiveJoystick>();
        private List<MidiDeviceInfo> midiInputDevices = new List<MidiDeviceInfo>();
        private List<MidiDeviceInfo> midiOutputDevices = new List<MidiDeviceInfo>();

        public TemplateExporter(List<MidiDeviceInfo> midiInputDevices, List<MidiDeviceInfo> midiOutputDevices, List<ActiveJoystick> allJoysticks)
        {
            InitializeComponent();
            templateList.AddRange(profile.configDb.templates);
            lbTemplates.ItemsSource = templateList;
            this.allJoysticks.AddRange(allJoysticks);
            this.midiInputDevices.AddRange(midiInputDevices);
            this.midiOutputDevices.AddRange(midiOutputDevices);
        }

        /// <summary>
        /// Does nothing when no template is selected.
        /// </summary>
        private void BExport_Click(object sender, RoutedEventArgs e)
        {
            if (lbTemplates.SelectedItem != null)
            {
                AircraftConfiguration templ = (AircraftConfiguration)lbTemplates.SelectedItem;

                ExportToFile(templ);

              
            }
        }

        // find script for scriptId
        public Script GetScript(string scriptId)
        {
            // Matches case-insensitively by lowering both ids, so "Gear" matches "GEAR". It
            // returns the first match in UserScripts order, or null for a null id or no match.
            if (scriptId != null)
            {
                foreach (Script script in profile.UserScripts)
                {
                    if (script.scriptId.ToLower().Equals(scriptId.ToLower()))
                    {
                        return script;
                    }
                }
            }
            return null;
        }

        private void BClose_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Nothing is written if the save dialog is cancelled. The dialog suggests
        /// "&lt;aircraftId&gt;.tmpl" in the user's Personal folder.
        /// </summary>
        private void ExportToFile(AircraftConfiguration templ)
        {
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.FileName = templ.aircraftId + ".tmpl";
            sfd.DefaultExt = ".tmpl";
            sfd.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            sfd.Filter = "AAO template (.tmpl)|*.tmpl";
            if (sfd.ShowDialog() == true)
            {
                TemplateExport export = new TemplateExport();
                export.template = templ;

                // search for all scripts referenced by buttons, axis and autoscripts of the template
                export.scripts = new List<Script>();
                // Joysticks are renumbered from 1000 in the order they are first added, for
                // example 1000 and 1001 for two sticks. MIDI devices keep their own DeviceId.
                int devIdCnt = 1000;

                // Check buttons
                foreach (GlobalHotkey gh in templ.buttons)
                {
                    // Only MIDI buttons are looked up among the MIDI input devices; the loop stops
                    // at the first device with a matching DeviceId.
                    if (gh.ButtonType == BUTTON_TYPE.MIDI)
                    {
                        // save the device id's of all midi input devices mapped from the template
                        foreach (MidiDeviceInfo midiDevice in midiInputDevices)
                        {
                            if (midiDevice.DeviceId == gh.midiDeviceId)
                            {
                                if (export.midiInDevicesUsed == null)
                                {
                                    export.midiInDevicesUsed = new List<TemplateDevice>();
                                }
                                TemplateDevice td = new TemplateDevice(gh.midiDeviceId, midiDevice.Name);
                                // Duplicates are detected by TemplateDevice equality through
                                // Contains, so a device used by several buttons is listed once.
                                if (export.midiInDevicesUsed.Contains(td))
                                {
                                    break;
                                }
                                export.midiInDevicesUsed.Add(td);
                                break;
                            }
                        }
                    }

                    // Joystick entries with no joystick object are skipped, and the match is by
                    // the instance GUID stored on the hotkey.
                    if (gh.ButtonType == BUTTON_TYPE.JOYSTICK)
                    {
                        foreach (ActiveJoystick activeStick in allJoysticks)
                        {
                            if (activeStick.joystick != null && activeStick.joystick.Information.InstanceGuid.Equals(gh.joystickGuid))
                            {
                                if (export.JoysticksUsed == null)
                                {
                                    export.JoysticksUsed = new List<TemplateDevice>();
                                }
                                TemplateDevice td = new TemplateDevice(0, activeStick.joystick.Information.ProductName, activeStick.joystick.Information.InstanceGuid);
                                // The duplicate check runs before td.id is set, so a counter value
                                // is used only when a joystick is actually added.
                                if (export.JoysticksUsed.Contains(td))
                                {
                                    break;
                                }
                                td.id = devIdCnt++;
                                export.JoysticksUsed.Add(td);
                                break;
                            }
                        }
                    }

                    // save event associated with button
                    if (gh.downEvent != null)
                    {
                        // An event's SimulatorEventName is treated as a script id; events that
                        // name no user script yield null and add nothing.
                        Script script = GetScript(gh.downEvent.SimulatorEventName);
                        if (script != null)
                        {
                            if (!export.scripts.Contains(script))
                            {
                                export.scripts.Add(script);
                            }
                        }
                    }
                    if (gh.upEvent != null)
                    {
                        Script script = GetScript(gh.upEvent.SimulatorEventName);
                        if (script != null)
                        {
                            if (!export.scripts.Contains(script))
                            {
                                export.scripts.Add(script);
                            }
                        }
                    }
                }

                // Check axis
                foreach (GlobalAxis ga in templ.axis)
                {
                    // An axis with a midiChannel of 0 or more counts as a MIDI axis; a negative
                    // channel sends it to the joystick lookup instead.
                    if (ga.midiChannel >= 0)
                    {
                        // save the device id's of all midi input devices mapped from the template
                        foreach (MidiDeviceInfo midiDevice in midiInputDevices)
                        {
                            if (midiDevice.DeviceId == ga.midiDeviceId)
                            {
                                if (export.midiInDevicesUsed == null)
                                {
                                    export.midiInDevicesUsed = new List<TemplateDevice>();
                                }
                                TemplateDevice td = new TemplateDevice(ga.midiDeviceId, midiDevice.Name);
                                if (export.midiInDevicesUsed.Contains(td))
                                {
                                    break;
                                }
                                export.midiInDevicesUsed.Add(td);
                                break;
                            }
                        }
                    }
                    else
                    {
                        foreach (ActiveJoystick activeStick in allJoysticks)
                        {
                            if (activeStick.joystick != null && activeStick.joystick.Information.InstanceGuid.Equals(ga.joystickGuid))
                            {
                                if (export.JoysticksUsed == null)
                                {
                                    export.JoysticksUsed = new List<TemplateDevice>();
                                }
                                TemplateDevice td = new TemplateDevice(0, activeStick.joystick.Information.ProductName, activeStick.joystick.Information.InstanceGuid);
                                if (export.JoysticksUsed.Contains(td))
                                {
                                    break;
                                }
                                td.id = devIdCnt++;
                                export.JoysticksUsed.Add(td);
                                break;
                            }
                        }
                    }

                    // save script associated with axis
                    if (ga.assignedAxis != null && ga.assignedAxis.SimulatorEventName != null)
                    {
                        Script script = GetScript(ga.assignedAxis.SimulatorEventName);
                        if (script != null)
                        {
                            if (!export.scripts.Contains(script))
                            {
                                export.scripts.Add(script);
                            }
                        }
                    }
                }

                // and finally autoscripts
                foreach (AutoScript autoScript in templ.autoScripts)
                {
                    // Auto scripts whose id matches no user script are skipped without notice.
                    Script script = this.GetScript(autoScript.scriptId);
                    if (script != null)
                    {
                        if (!export.scripts.Contains(script))
                        {
                            export.scripts.Add(script);
                        }
                    }
                }

                // now check all scripts for midi output devices and save those devices in the template
                foreach (Script script in export.scripts)
                {
                    // Each occurrence of ">MIDI:" in a script's text is followed by a device
                    // number ending at the next colon. In "...>MIDI:2:...", the text from marker
                    // start + 6 up to that colon is "2". If that text is not an integer,
                    // Int32.Parse throws; if no colon follows, the negative length makes Substring
                    // throw. Either way the export stops before the file is opened.
                    int indexMidiStart = script.script.IndexOf(">MIDI:");
                    while (indexMidiStart >= 0)
                    {
                        int indexMidiEnd = script.script.IndexOf(":", indexMidiStart + 6);
                        int deviceNum = Int32.Parse(script.script.Substring(indexMidiStart + 6, indexMidiEnd - indexMidiStart - 6));

                        // save the device id's of all midi output devices referenced by the script
                        foreach (MidiDeviceInfo midiDevice in midiOutputDevices)
                        {
                            // Numbers that match no known MIDI output device are ignored.
                            if (midiDevice.DeviceId == deviceNum)
                            {
                                if (export.midiOutDevicesUsed == null)
                                {
                                    export.midiOutDevicesUsed = new List<TemplateDevice>();
                                }
                                TemplateDevice td = new TemplateDevice(deviceNum, midiDevice.Name);
                                if (export.midiOutDevicesUsed.Contains(td))
                                {
                                    break;
                                }
                                export.midiOutDevicesUsed.Add(td);
                                break;
                            }
                        }
                        

                        // Searching resumes one character past the last marker, so every marker in
                        // the script is visited once.
                        indexMidiStart = script.script.IndexOf(">MIDI:", indexMidiStart + 1);
                    }
                }


                // write everything to the file
                System.Xml.Serialization.XmlSerializer xs = new System.Xml.Serialization.XmlSerializer(typeof(TemplateExport));
                
                // Creates or overwrites the chosen file; the using block closes the writer even if
                // serialization throws.
                using (StreamWriter sw = new StreamWriter(sfd.FileName))
                {
                    xs.Serialize(sw, export);
                }

                // show message
                TimedMessageBox tm = new TimedMessageBox("Export finished", 2);
                // The confirmation is shown only after the file has been written and closed.
                tm.Owner = this;
                tm.ShowDialog();
            }
        }

        /// <summary>
        /// Opens ExportDetails modally for the selected template; the actual export happens in the
        /// OnActionChosen callback.
        /// </summary>
        private void bSelectExport_Click(object sender, RoutedEventArgs e)
        {
            if (lbTemplates.SelectedItem != null)
            {
                ExportDetails cfgDlg = new ExportDetails((AircraftConfiguration)lbTemplates.SelectedItem);
                cfgDlg.OnActionChosen += new ExportDetails.TemplateActionDelegate(CfgDlg_OnActionChosen);
                cfgDlg.Owner = this;
                cfgDlg.ShowDialog();
            }
        }

        /// <summary>
        /// Exports whichever template the dialog passes back, through the same file dialog and
        /// collection steps as the Export button.
        /// </summary>
        void CfgDlg_OnActionChosen(AircraftConfiguration ttm)
        {
            this.ExportToFile(ttm);
        }
    }
}
