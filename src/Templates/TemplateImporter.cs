/*
 * Imports a template from an XML .tmpl file. On load a file dialog picks the file, XmlSerializer
 * reads it into a TemplateExport, and its template becomes the single list entry. On import the
 * template id is made unique and each button and axis is moved from the exporting machine's
 * joysticks and MIDI devices to the local ones passed to the constructor, matched first by GUID
 * and then by device name. A binding with no match is re-assigned in a modal ChangeButton or
 * ChangeAxis dialog, or dropped if that dialog is cancelled. Linked gauge template ids are
 * cleared, scripts with unknown labels are added with their MIDI output ids rewritten, and the
 * template is appended to the profile's templates.
 */
using Imp.PortMidiDotNet;
using TormeLia.Scripting;
using Microsoft.Win32;
using SharpDX.DirectInput;
using System;
using System.Collections.Generic;
using System.IO;
using System.Speech.Synthesis;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Serialization;

namespace TormeLia.Templates {
    /// <summary>
    /// Interaction logic for TemplateImporter.xaml
    /// </summary>
    public partial class TemplateImporter : Window {
        private Definitions profile = Definitions.Instance;
        /// <summary>
        /// Null until a file has been read; while it is null, BImport_Click only shows "Nothing to
        /// import".
        /// </summary>
        private TemplateExport toImport;
        List<ActiveJoystick> allJoysticks = new List<ActiveJoystick>();
        List<MidiDeviceInfo> midiInputDevices = new List<MidiDeviceInfo>();
        List<MidiDeviceInfo> midiOutputDevices = new List<MidiDeviceInfo>();
        public TemplateImporter(List<MidiDeviceInfo> midiInputDevices, List<MidiDeviceInfo> midiOutputDevices, List<ActiveJoystick> allJoysticks) {
            InitializeComponent();
            Loaded += TemplateImporter_Loaded;
            // The device lists are copied into this window's own lists, which the remapping below
            // searches.
            this.allJoysticks.AddRange(allJoysticks);
            this.midiInputDevices.AddRange(midiInputDevices);
            this.midiOutputDevices.AddRange(midiOutputDevices);
        }

        /// <summary>
        /// Runs the file pick as soon as the window appears; after a cancelled dialog, a failed
        /// read or a file with no template, a timed message is shown and the list stays empty.
        /// </summary>
        private void TemplateImporter_Loaded(object sender, RoutedEventArgs e) {
            OpenFileDialog dlg = new OpenFileDialog {
                FileName = "*.tmpl",
                DefaultExt = ".tmpl",
                InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal),
                Filter = "AAO templates (.tmpl)|*.tmpl"
            };


            if (dlg.ShowDialog() == true) {
                try {
                    XmlSerializer xs = new XmlSerializer(typeof(TemplateExport));
                    using (StreamReader rd = new StreamReader(dlg.FileName))
                        toImport = (TemplateExport)xs.Deserialize(rd);
                    if (toImport != null && toImport.template != null) {
                        lbTemplates.Items.Add(toImport.template);
                        lbTemplates.SelectedIndex = 0;
                        // Returning here skips the "Nothing to import" message; after a failed
                        // read the user sees the error box and then that message.
                        return;
                    }
                } catch (System.Exception ex) {
                    TimedMessageBox tmb = new TimedMessageBox("Import failed: " + ex.Message, 3) { Owner = this };
                    tmb.ShowDialog();
                }
            }
            TimedMessageBox tmbFin = new TimedMessageBox("Nothing to import", 3) { Owner = this };
            tmbFin.ShowDialog();
        }

        private void BImport_Click(object sender, RoutedEventArgs e) {
            if (toImport != null) {
                try {
                    // Suffix counter. Example: if "A320" exists, the id becomes "A320_1"; if that
                    // is also taken, the suffix is added to the changed id, giving "A320_1_2".
                    int n = 1;
                    AircraftConfiguration existingTempl = profile.GetTemplate(toImport.template.aircraftId);
                    while (existingTempl != null) {
                        toImport.template.aircraftId = toImport.template.aircraftId + "_" + (n++);
                        existingTempl = profile.GetTemplate(toImport.template.aircraftId);
                    }

                    //List of attached devices
                    List<Guid> devices = new List<Guid>();
                    foreach (ActiveJoystick aj in allJoysticks) {
                        if (aj.joystick != null) {
                            // GUIDs of every locally attached joystick and gamepad; a binding
                            // whose saved GUID is in this list is kept as it is.
                            devices.Add(aj.joystick.Information.InstanceGuid);
                        }
                        if (aj.gamepad != null) {
                            devices.Add(aj.gamePadGuid);
                        }
                    }
                    //Map of used devices
                    Dictionary<string, Guid> devMatch = new Dictionary<string, Guid>();
                    // Maps exported joystick name to local InstanceGuid; the first local joystick
                    // with that name wins, and gamepads are never matched by name.
                    if (toImport.JoysticksUsed != null) { //for previous versions
                        foreach (var dev in toImport.JoysticksUsed) {
                            foreach (ActiveJoystick aj in allJoysticks) {
                                if (aj.joystick != null && aj.joystick.Information.InstanceName.Equals(dev.name) && !devMatch.ContainsKey(dev.name)) {
                                    devMatch.Add(dev.name, aj.joystick.Information.InstanceGuid);

                                }
                            }
                        }
                    }


                    // Maps exported MIDI input id to the DeviceId of the first local input whose
                    // Name equals the exported name.
                    Dictionary<int, int> midiDevMatch = new Dictionary<int, int>();
                    if (toImport.midiInDevicesUsed != null) {
                        foreach (var dev in toImport.midiInDevicesUsed) {
                            foreach (MidiDeviceInfo m in midiInputDevices) {
                                if (m.Name.Equals(dev.name) && !midiDevMatch.ContainsKey(dev.id)) {
                                    midiDevMatch.Add(dev.id, m.DeviceId);
                                }
                            }
                        }
                    }


                    List<GlobalHotkey> buttonToBeRemoved = new List<GlobalHotkey>();
                    //fix devices
                    foreach (var b in toImport.template.buttons) {
                        // A MIDI button whose exported id has no local match falls through to the
                        // re-assign dialog below.
                        if (b.ButtonType == BUTTON_TYPE.MIDI) {
                            if (b.midiDeviceId < 0) { //no device id needed with internal template
                                continue;
                            } else {
                                if (midiDevMatch.ContainsKey(b.midiDeviceId)) {
                                    b.midiDeviceId = midiDevMatch[b.midiDeviceId];
                                    continue;
                                }
                            }
                        }
                        if (b.ButtonType == BUTTON_TYPE.JOYSTICK) {

                            // A joystick button is kept when its GUID is attached locally, and its
                            // GUID is replaced when only the name matches.
                            if (devices.Contains(b.joystickGuid)) { //id is correct
                                continue;
                            } else if (devMatch.ContainsKey(b.joystickName)) { //id's differ, but name is the same
                                b.joystickGuid = devMatch[b.joystickName];
                                continue;
                            }
                        }
                        //if we reached here, neither device identification was succesfull, so ask user to set the button again
                        chbcancelled = false;
                        // chbcancelled is reset before each dialog and set only by Chb_Cancelled;
                        // changingButton tells Chb_OnButtonChange which binding to merge into.
                        changingButton = b;
                        ChangeButton chb = new ChangeButton(allJoysticks, midiInputDevices, b);
                        chb.Cancelled += Chb_Cancelled;
                        chb.OnButtonChange += Chb_OnButtonChange;
                        chb.Owner = this;
                        chb.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                        // Modal, so the loop waits here and the dialog's events have already run
                        // when chbcancelled is checked.
                        chb.ShowDialog();
                        if (chbcancelled) {
                            // Removal is deferred to a separate list so the buttons collection is
                            // not changed while the foreach walks it.
                            buttonToBeRemoved.Add(b);
                        }
                    }
                    foreach (GlobalHotkey gh in buttonToBeRemoved) {
                        toImport.template.buttons.Remove(gh);
                    }

                    List<GlobalAxis> axisToBeRemoved = new List<GlobalAxis>();
                    //fix devices
                    foreach (var a in toImport.template.axis) {
                        // An axis counts as MIDI when midiChannel is 0 or more; such an axis with
                        // no id match goes to the dialog.
                        if (a.midiChannel >= 0) { //midi
                            if (midiDevMatch.ContainsKey(a.midiDeviceId)) {
                                a.midiDeviceId = midiDevMatch[a.midiDeviceId];
                                continue;
                            }
                        } else { //joystick
                            if (a.midiDeviceId < -1 || devices.Contains(a.joystickGuid)) { //else midi - <-1 means internal, in which case no id check is needed
                                continue;
                            } else if (devMatch.ContainsKey(a.joystickName)) { //id's differ, but name is the same
                                a.joystickGuid = devMatch[a.joystickName];
                                continue;
                            }
                        }
                        //if we reached here, neither device identification was succesfull, so ask user to set the button again
                        chacancelled = false;
                        // Same handshake as for buttons, using changingAxis and chacancelled.
                        changingAxis = a;
                        ChangeAxis cha = new ChangeAxis(allJoysticks, midiInputDevices, a);
                        cha.Cancelled += Cha_Cancelled;
                        cha.OnAxisChange += Cha_OnAxisChange;
                        cha.Owner = this;
                        cha.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                        cha.ShowDialog();
                        if (chacancelled) {
                            axisToBeRemoved.Add(a);
                        }
                    }
                    foreach (GlobalAxis ga in axisToBeRemoved) {
                        toImport.template.axis.Remove(ga);
                    }
                    //remove any associated desktops
                    toImport.template.desktopGaugesTemplateGuid = Guid.Empty;
                    toImport.template.virtualGaugesTemplateGuid = Guid.Empty;
                    toImport.template.webGaugesTemplateGuid = Guid.Empty;

                    //now fix the scripts
                    if (toImport.scripts != null) {
                        // The map is reused for MIDI outputs: input entries are cleared, then
                        // exported output ids are matched to local outputs by Name.
                        midiDevMatch.Clear();
                        foreach (var dev in toImport.midiOutDevicesUsed) {
                            foreach (MidiDeviceInfo m in midiOutputDevices) {
                                if (m.Name.Equals(dev.name) && !midiDevMatch.ContainsKey(dev.id)) {
                                    midiDevMatch.Add(dev.id, m.DeviceId);
                                }
                            }
                        }
                        // A script whose label already exists locally, compared case-insensitively
                        // through GetScript, is skipped and the local one is kept.
                        foreach (Script s in toImport.scripts) {
                            if (GetScript(s.label) == null) { //add only unknown scripts, new scripts supersede existing ones
                                // Script text names MIDI outputs as ">MIDI:<id>:", so each
                                // exported id is swapped for the matching local id in a single
                                // pass; the colons keep id 1 from matching inside 12.
                                s.script = Regex.Replace(s.script, @">MIDI:(-?\d+):", mt => {
                                    int id;
                                    // Example: with 3 mapped to 5, ">MIDI:3:" becomes ">MIDI:5:".
                                    // The round-trip check leaves forms such as "03" or "-0", and
                                    // numbers too large for int, unchanged.
                                    if (int.TryParse(mt.Groups[1].Value, out id) && id.ToString() == mt.Groups[1].Value && midiDevMatch.ContainsKey(id)) {//change the script to new id's
                                        return ">MIDI:" + midiDevMatch[id] + ":";
                                    }
                                    return mt.Value;
                                });
                                profile.AddNewScript(s);
                            }
                        }
                    }

                    // The template is added only after all remapping; a failure earlier shows
                    // "Import failed" and it is not added, though scripts added before the failure
                    // stay.
                    profile.configDb.templates.Add(toImport.template);
                    TimedMessageBox tmb = new TimedMessageBox("Import finished", 3) { Owner = this };
                    // The importer also closes when the timed "Import finished" box closes.
                    tmb.Closed += Tmb_Closed;
                    tmb.ShowDialog();
                    this.Close();
                    return;
                } catch (System.Exception ex) {
                    TimedMessageBox tmb = new TimedMessageBox("Import failed: " + ex.Message, 3) { Owner = this };
                    tmb.ShowDialog();
                }
            }
            // Reached when no file was loaded, or after an import failure has been reported.
            TimedMessageBox tmbFin = new TimedMessageBox("Nothing to import", 3) { Owner = this };
            tmbFin.ShowDialog();
        }

        /// <summary>
        /// Compares both labels lowercased; a null label returns null, so such a script counts as
        /// unknown.
        /// </summary>
        public Script GetScript(string label) {
            if (label != null) {
                foreach (Script s in profile.UserScripts) {
                    if (s.label.ToLower().Equals(label.ToLower())) {
                        return s;
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// The axis being re-assigned; set before each ChangeAxis dialog and cleared once its
        /// result is merged.
        /// </summary>
        GlobalAxis changingAxis = null;
        private void Cha_OnAxisChange(GlobalAxis _args) {
            // The dialog result is merged into the imported axis in place, so the template keeps
            // the same object.
            changingAxis.MergeAxis(_args);
            changingAxis = null;
            profile.configChanged = true;
        }

        /// <summary>
        /// Set only by Cha_Cancelled and reset before each ChangeAxis dialog.
        /// </summary>
        bool chacancelled;
        private void Cha_Cancelled(object sender, EventArgs e) {
            chacancelled = true;
        }

        GlobalHotkey changingButton = null;
        private void Chb_OnButtonChange(GlobalHotkey _args) {
            // The dialog result is merged into the imported button in place, and
            // profile.configChanged is set.
            changingButton.MergeHotkey(_args);
            changingButton = null;
            profile.configChanged = true;
        }

        bool chbcancelled;
        private void Chb_Cancelled(object sender, EventArgs e) {
            chbcancelled = true;
        }

        private void Tmb_Closed(object sender, EventArgs e) {
            this.Close();
        }

        private void BClose_Click(object sender, RoutedEventArgs e) {
            this.Close();
        }
    }
}
