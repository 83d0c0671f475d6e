/*
 * Finds and starts the window's input hardware and connects it to the rest of the window:
 * DirectInput joysticks and XInput gamepads, PortMidi inputs and outputs, and HID panels on vendor
 * 0x06A3, along with the click handlers that toggle, configure or rescan them. ScanJoysticks fills
 * allJoysticks and vidpid. StartMidi fills activeMidiInputs and activeMidiOutputs. ScanSaitek
 * fills activeSaitekPanels and biplist and sets the presence flags that later enable or disable
 * the panel buttons. MIDI callbacks only turn each message into a MidiEvent on _InputEventQueue,
 * and the panel and FIP handlers run on their own threads and are reached only through their
 * queues. A rescan or a config swap calls Unbind first and InitActiveJoysticks afterwards.
 */
using HidLibrary;
using Imp.PortMidiDotNet;
using TormeLia.EPM;
using TormeLia.SaitekPanels;
using TormeLia.Templates;
using TormeLia.VirtualGauges;
using Microsoft.FlightSimulator.SimConnect;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SharpDX.DirectInput;
using SharpDX.XInput;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Xml.Serialization;
using System.Windows.Documents;
using static TormeLia.SaitekPanels.SaitekHardwareConfiguration;
using static TormeLia.SaitekPanels.PanelHandler;
using static TormeLia.Definitions;
using Application = System.Windows.Application;
using BitmapEncoder = System.Windows.Media.Imaging.BitmapEncoder;
using BitmapFrame = System.Windows.Media.Imaging.BitmapFrame;
using Button = System.Windows.Controls.Button;
using CheckBox = System.Windows.Controls.CheckBox;
using ComboBox = System.Windows.Controls.ComboBox;
using Control = System.Windows.Controls.Control;
using DataFormats = System.Windows.DataFormats;
using DeviceType = SharpDX.DirectInput.DeviceType;
using DragEventArgs = System.Windows.DragEventArgs;
using FontFamily = System.Windows.Media.FontFamily;
using Grid = System.Windows.Controls.Grid;
using Label = System.Windows.Controls.Label;
using ListBox = System.Windows.Controls.ListBox;
using MessageBox = System.Windows.MessageBox;
using MouseEventArgs = System.Windows.Input.MouseEventArgs;
using Path = System.IO.Path;
using RadioButton = System.Windows.Controls.RadioButton;
using RTextBox = System.Windows.Controls.TextBox;
using Slider = System.Windows.Controls.Slider;
using SystemFonts = System.Windows.SystemFonts;
using Timer = System.Windows.Forms.Timer;

namespace TormeLia
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        private void BSaveTemplate_Click(object sender, RoutedEventArgs e)
        {
            // Without a loaded aircraft config there is nothing to save as a template, so the
            // click is ignored.
            if (currentConfig == null)
                return;

            NewTemplate nt = new NewTemplate(currentConfig);
            nt.Owner = this;
            nt.ShowDialog();
        }

        private void BApplyConfig_Click(object sender, RoutedEventArgs e)
        {
            // The apply dialog needs the current aircraft id, so it cannot open without a loaded
            // config.
            if (currentConfig == null)
                return;

            // The chosen config name comes back through OnApplyAcConfig rather than through the
            // dialog's result.
            ApplyConfig cfgDlg = new ApplyConfig(currentConfig.aircraftId);
            cfgDlg.OnApplyAcConfig += CfgDlg_OnApplyAcConfig;
            cfgDlg.Owner = this;
            cfgDlg.ShowDialog();
        }

        /// <summary>
        /// Replaces the current aircraft config with a clone of a named config while keeping this
        /// aircraft's identity. Bindings are released first so no control stays bound to the config
        /// being removed, and they are rebuilt from the new config at the end.
        /// </summary>
        private void CfgDlg_OnApplyAcConfig(string configName)
        {
            Unbind();
            // aircraftId and airFileId are saved before removal because the clone takes its id
            // from CloneTo and would otherwise lose the air file link.
            string id = currentConfig.aircraftId;
            string afid = currentConfig.airFileId;
            profile.configDb.acConfigs.Remove(currentConfig);
            // Example: applying config "A" to aircraft "X" yields a copy of "A" whose id is "X",
            // which then takes the place of the old "X" entry in acConfigs.
            currentConfig = profile.GetConfig(configName).CloneTo(id);
            currentConfig.airFileId = afid;
            profile.configDb.acConfigs.Add(currentConfig);
            // Flags the profile so the swapped config counts as changed.
            profile.configChanged = true;
            InitActiveJoysticks();
        }

        /// <summary>
        /// Rebuilds allJoysticks from the attached DirectInput devices and, for gamepads, from
        /// connected XInput controllers. It then acquires each one and drops any that fail.
        /// currentDeviceErrorFile holds the guid and name of the device being touched. If a scan
        /// stops before deleting it, the next call to this method blacklists that device, so one
        /// device that breaks initialization is skipped from then on.
        /// </summary>
        private void ScanJoysticks()
        {
            // Passing "blacklistall" as the first command-line argument blacklists every attached
            // non-mouse, non-keyboard device except the two name patterns below, which are skipped
            // here just as they are in the main loop.
            string[] args = Environment.GetCommandLineArgs();

            //Blacklist all devices
            if (args.Length >= 2 && args[1] != null && args[1].Equals("blacklistall"))
            {
                foreach (DeviceType dt in Enum.GetValues(typeof(DeviceType)).Cast<DeviceType>())
                {
                    if (dt == DeviceType.Mouse || dt == DeviceType.Keyboard)
                        continue;
                    foreach (var device in directInput.GetDevices(dt, DeviceEnumerationFlags.AttachedOnly))
                    {
                        try
                        {
                            if (profile.IsOnBlacklist(device.InstanceGuid))
                                continue;
                            if (device.InstanceName.Contains("USB-HID Keyboard"))
                                continue;
                            if (device.InstanceName.Contains("USB Receiver"))
                                continue;
                            profile.BlacklistDevice(device.InstanceGuid, device.InstanceName);
                        }
                        catch { continue; }
                    }
                }
            }

            // A leftover file means an earlier scan stopped while touching this device. Its
            // "guid|name" content is split and blacklisted before enumeration begins, so that
            // device is never opened again.
            if (File.Exists(profile.currentDeviceErrorFile))
            {
                string[] log = File.ReadAllText(profile.currentDeviceErrorFile).Split('|');
                Guid id = Guid.Parse(log[0]);
                profile.BlacklistDevice(id, log[1]);
                File.Delete(profile.currentDeviceErrorFile);
                profile.StartupLog("Blacklisted device " + log[1] + " " + log[0]);
            }

            // These are the four XInput slots. Each slot is handed out at most once per scan and
            // is removed from the list once it is used.
            allJoysticks.Clear();
            List<UserIndex> controllerIndices = new List<UserIndex>();
            controllerIndices.Add(UserIndex.One);
            controllerIndices.Add(UserIndex.Two);
            controllerIndices.Add(UserIndex.Three);
            controllerIndices.Add(UserIndex.Four);

            foreach (DeviceType dt in Enum.GetValues(typeof(DeviceType)).Cast<DeviceType>())
            {
                if (dt == DeviceType.Mouse || dt == DeviceType.Keyboard)
                    continue;

                try
                {
                    foreach (var device in directInput.GetDevices(dt, DeviceEnumerationFlags.AttachedOnly))
                    {
                        try
                        {
                            if (profile.IsOnBlacklist(device.InstanceGuid))
                                continue;
                            // The breadcrumb is written before anything is done with the device
                            // and is overwritten on every iteration. Devices skipped by the name
                            // checks below leave it in place until the delete after their device
                            // type finishes.
                            File.WriteAllText(profile.currentDeviceErrorFile, device.InstanceGuid.ToString() + "|" + device.InstanceName);
                            if (device.InstanceName.Contains("USB-HID Keyboard"))
                                continue;

                            if (device.InstanceName.Contains("USB Receiver"))
                                continue;

                            profile.StartupLog("Found " + dt.ToString() + " " + device.InstanceName + " " + device.InstanceGuid.ToString());
                            Joystick j = new Joystick(directInput, device.InstanceGuid);

                            // A DirectInput gamepad is swapped for the first still-free connected
                            // XInput controller and keeps its DirectInput guid in gamePadGuid. If
                            // no free controller is connected, it falls through and is treated as
                            // an ordinary DirectInput joystick.
                            if (j.Information.Type == DeviceType.Gamepad)
                            {
                                bool foundGamepad = false;
                                foreach (var idx in controllerIndices)
                                {
                                    ActiveJoystick gp = GetGamepad(idx);
                                    if (gp != null)
                                    {
                                        gp.gamePadGuid = j.Information.InstanceGuid;
                                        allJoysticks.Add(gp);
                                        foundGamepad = true;
                                        // Removing from the list being enumerated is allowed here
                                        // only because the loop breaks at once.
                                        controllerIndices.Remove(idx);
                                        break;
                                    }
                                }
                                if (foundGamepad)
                                {
                                    continue;
                                }
                            }

                            int totalControls = j.Capabilities.PovCount + j.Capabilities.AxeCount + j.Capabilities.ButtonCount;
                            // Devices that report no POVs, axes or buttons are left out of
                            // allJoysticks.
                            if (totalControls > 0)
                            {
                                bool keepit = true;
                                string pid = j.Information.ProductGuid.ToString();
                                // The first eight hex digits of ProductGuid carry the product id
                                // first and the vendor id second. Example: "0d0506a3-..." becomes
                                // "VID_06A3&PID_0D05" after ToUpper. This key is compared with
                                // SaitekPanelVIDs and stored in vidpid.
                                string display_id = "VID_" + pid.Substring(4, 4) + "&PID_" + pid.Substring(0, 4);
                                display_id = display_id.ToUpper();

                                //Don't register the Saitek panels so they do not create an exception later on
                                if (SaitekPanelVIDs.Contains(display_id))
                                    keepit = false;
                                else if (!vidpid.ContainsKey(display_id) && j.Information.InstanceName != null)
                                    vidpid.Add(display_id, j.Information.InstanceName);

                                if (keepit)
                                {
                                    allJoysticks.Add(new ActiveJoystick(j));
                                    if (j.Information != null)
                                        profile.StartupLog("Added " + dt.ToString() + " " + j.Information.InstanceName + " " + j.Information.InstanceGuid);
                                }
                            }                            
                            // Reaching this point means the device initialized without crashing,
                            // so its breadcrumb is cleared.
                            File.Delete(profile.currentDeviceErrorFile);
                        }
                        catch
                        {
                            profile.StartupLog("Error initializing device " + device.InstanceGuid.ToString());
                            // A device that throws during setup is blacklisted at once, so later
                            // scans skip it.
                            profile.BlacklistDevice(device.InstanceGuid, device.InstanceName);
                        }
                    }
                }
                catch
                {
                    profile.StartupLog("Error accessing device type " + dt.ToString());
                }
                // Clears any breadcrumb left by a skipped or failed device of this type before the
                // next type is enumerated.
                File.Delete(profile.currentDeviceErrorFile);
            }

            profile.StartupLog("Acquiring devices now");

            // Failed devices are gathered first and removed afterwards because allJoysticks cannot
            // be changed while it is being enumerated.
            List<ActiveJoystick> itemsToRemove = new List<ActiveJoystick>();
            foreach (ActiveJoystick joy in allJoysticks)
            {
                try
                {
                    if (joy.joystick != null)
                    {
                        // DirectInput accepts the buffer size only before Acquire, so this must
                        // come first. The GetCurrentState call then serves as a probe: any
                        // exception marks the device inoperable.
                        joy.joystick.Properties.BufferSize = 128;
                        joy.joystick.Acquire();
                        joy.joystick.GetCurrentState();
                        profile.StartupLog("Initialized " + joy.joystick.Information.InstanceName + ";" + joy.joystick.Information.InstanceGuid.ToString());
                    }
                    else if (joy.gamepad != null)
                    {
                        // Gamepads have no DirectInput joystick, so a state read on the XInput
                        // controller is their only probe.
                        joy.gamepad.GetState();
                        profile.StartupLog("Initialized gamepad " + joy.gamepad.UserIndex.ToString() + ";" + joy.gamePadGuid.ToString());
                    }
                }
                catch
                {
                    itemsToRemove.Add(joy);
                }
            }
            foreach (var joy in itemsToRemove)
            {
                allJoysticks.Remove(joy);
                try
                {
                    // For a gamepad entry joy.joystick is null, so this throws and the catch skips
                    // the logging, blacklisting and disposal. The entry has still been removed
                    // from allJoysticks.
                    profile.StartupLog("Device inoperable " + joy.joystick.Information.InstanceName + ";" + joy.joystick.Information.InstanceGuid.ToString());
                    profile.BlacklistDevice(joy.joystick.Information.InstanceGuid, joy.joystick.Information.InstanceName);
                    joy.joystick.Dispose();
                }
                catch { continue; }
            }

            profile.StartupLog("Device acquisition completed");
        }

        /// <summary>
        /// Returns an ActiveJoystick wrapping the XInput controller in slot idx, or null when that
        /// slot has nothing connected.
        /// </summary>
        private ActiveJoystick GetGamepad(UserIndex idx)
        {
            var gamepad = new Controller(idx);
            if (gamepad.IsConnected)
            {
                return new ActiveJoystick(gamepad);
            }
            return null;
        }

        private void BScanJoysticks_Click(object sender, RoutedEventArgs e)
        {
            // Bindings are dropped before allJoysticks is rebuilt and are restored from the config
            // afterwards.
            Unbind();
            ScanJoysticks();
            InitActiveJoysticks();
        }

        /// <summary>
        /// Finds which open input raised the SysEx data by reference comparison and queues the raw
        /// bytes under that device's id. Senders not found in activeMidiInputs are ignored.
        /// </summary>
        private void MidiInput_SysExDataReceived(object sender, MidiInput.SysExEventArgs e)
        {
            foreach (KeyValuePair<int, MidiInput> entry in activeMidiInputs)
            {
                if (entry.Value == sender)
                {
                    MidiEvent mev = new MidiEvent(entry.Key, e.Data);
                    _InputEventQueue.Enqueue(mev);
                    return;
                }
            }
        }

        /// <summary>
        /// All three message events of every input share this handler. It tags the message with the
        /// sending device's id, normalizes it and queues it for processing elsewhere.
        /// </summary>
        private void MidiInput_MessageReceived(object sender, MidiInput.MidiMessageEventArgs e)
        {
            foreach (var entry in activeMidiInputs)
            {
                if (entry.Value == sender)
                {
                    // Missing channel or data bytes become 0 through GetValueOrDefault.
                    MidiEvent mev = new MidiEvent(entry.Key, e.Message.Channel.GetValueOrDefault(), e.Message.Data1.GetValueOrDefault(), e.Message.Data2.GetValueOrDefault());
                    // The high nibble of the MIDI status byte gives the message kind, whatever the
                    // channel. Example: 0x93 and 0x90 both give 0x90.
                    var status = ((int)e.Message.MessageType) & 0xF0;

                    // 0x80 is note off, so its value is forced to 0 and a release reads like a
                    // zero-velocity note.
                    if (status == 0x80)
                        mev.eventData = 0;
                    // 0xB0 is control change. Adding 3000 to its id keeps a controller number
                    // apart from a note with the same number.
                    if (status == 0xB0)
                        mev.eventId += 3000;

                    _InputEventQueue.Enqueue(mev);
                    return;
                }
            }
        }

        private void BEnableMidi_Click(object sender, RoutedEventArgs e)
        {
            // The current profile flag decides whether to stop or start, and the checkbox state is
            // stored afterwards.
            if (profile.EnableMidi)
                StopMidi();
            else StartMidi();
            profile.EnableMidi = (bool)bEnableMidi.IsChecked;
        }

        /// <summary>
        /// Startup MIDI devices
        /// </summary>
        private void StartMidi()
        {
            // Any failure outside the per-device opens aborts the whole start-up and leaves only a
            // log line. Devices opened before the failure stay in the active dictionaries.
            try
            {
                PortMidi.Initialize();
                var allDevices = PortMidi.GetDevices();
                if (allDevices != null)
                {
                    // Only input devices are checked against the blacklist. Output devices are all
                    // taken.
                    foreach (MidiDeviceInfo midiDevice in allDevices.Where(d => d.SupportsInput))
                    {
                        if (!profile.IsOnBlacklist((int)midiDevice.DeviceId, midiDevice.Name))
                            midiInputDevices.Add(midiDevice);
                    }
                    midiOutputDevices.AddRange(allDevices.Where(d => d.SupportsOutput));

                    foreach (var mDev in midiInputDevices)
                    {
                        // Every input routes its channel, system and real-time messages to one
                        // handler. SysEx gets its own handler because it carries a byte payload.
                        MidiInput mi = new MidiInput(mDev);
                        mi.ChannelMessageReceived += MidiInput_MessageReceived;
                        mi.SystemMessageReceived += MidiInput_MessageReceived;
                        mi.RealTimeMessageReceived += MidiInput_MessageReceived;
                        mi.SysExDataReceived += MidiInput_SysExDataReceived;
                        try
                        {
                            mi.Open();
                            // The dictionary is keyed by DeviceId, which the handlers above use as
                            // the event's device id. An input whose Open throws is skipped and
                            // never added.
                            activeMidiInputs.Add(mDev.DeviceId, mi);
                            profile.StartupLog("MIDI IN device initialized " + mDev.DeviceId.ToString() + " " + mDev.Name + " " + mDev.InterfaceName);
                        }
                        catch
                        {
                            continue;
                        }
                    }
                    foreach (var mDev in midiOutputDevices)
                    {
                        MidiOutput mo = new MidiOutput(mDev);
                        try
                        {
                            mo.Open();
                            // A failed Open leaves the output out of activeMidiOutputs and is not
                            // logged.
                            activeMidiOutputs.Add(mDev.DeviceId, mo);
                            profile.StartupLog("MIDI OUT device initialized " + mDev.DeviceId.ToString() + " " + mDev.Name + " " + mDev.InterfaceName);
                        }
                        catch
                        {
                            continue;
                        }
                    }
                }
            }
            catch
            {
                profile.StartupLog("MIDI initialization failed");
                return;
            }
        }

        /// <summary>
        /// Stopping any active MIDI devices
        /// </summary>
        private void StopMidi()
        {
            // Handlers are detached before each input is disposed so no message arrives after
            // disposal. A failure on one device does not stop the rest.
            foreach (var input in activeMidiInputs.Values)
            {
                try
                {
                    input.ChannelMessageReceived -= MidiInput_MessageReceived;
                    input.SystemMessageReceived -= MidiInput_MessageReceived;
                    input.RealTimeMessageReceived -= MidiInput_MessageReceived;
                    input.SysExDataReceived -= MidiInput_SysExDataReceived;
                    input.Dispose();
                }
                catch { continue; }
            }
            foreach (var output in activeMidiOutputs.Values)
            {
                try
                {
                    output.Dispose();
                }
                catch { continue; }
            }
            try
            {
                // PortMidi is terminated only after every stream is disposed, and errors here are
                // ignored.
                PortMidi.Terminate();
            }
            catch { }
            // The dictionaries and device lists are cleared so a later StartMidi does not add
            // duplicate keys or repeat devices.
            activeMidiInputs.Clear();
            activeMidiOutputs.Clear();
            midiInputDevices.Clear();
            midiOutputDevices.Clear();
        }

        /// <summary>
        /// Startup Saitek hardware
        /// </summary>
        private void ScanSaitek()
        {
            // FIP output is stopped and all panel state is reset before the rescan, so flags left
            // from an earlier scan cannot keep buttons enabled.
            StopSaitekFips();
            activeSaitekPanels.Clear();
            biplist.Clear();
            fipsPresent = false;
            panelsPresent = false;
            profile.saitekGearPresent = false;

            List<HidDevice> deviceList = new List<HidDevice>();
            // All HID devices with vendor id 0x06A3 are enumerated, and each one is matched to a
            // panel type below by its product id.
            deviceList.AddRange(HidDevices.Enumerate(0x06A3));
            if (deviceList.Count > 0)
                profile.saitekGearPresent = true;

            // Without administrator rights the web FIP option is switched off and locked in both
            // the profile and the UI.
            if (!IsAdministrator())
            {
                profile.EnableWebFIPs = false;
                bWebFips.IsChecked = false;
                bWebFips.IsEnabled = false;
            }
            else
                profile.StartupLog("Running As Administrator, Web FIPs enabled");

            // nextid hands out channels 1, 2, and so on during this scan, but only to configs
            // whose channel is still 0. Example: two new panels get channels 1 and 2, while a
            // stored config keeps the channel it already had.
            profile.PrepSaitekConfigurations();
            int nextid = 1;
            foreach (var device in deviceList)
            {
                // An exception while building one device is logged, and the loop moves on to the
                // next device.
                try
                {
                    profile.StartupLog("Found Saitek device " + device.Attributes.ProductId.ToString() + " " + device.Description + " " + device.DevicePath);
                    //Radio
                    if (device.Attributes.ProductId == 0xD05)
                    {
                        panelsPresent = true;
                        profile.StartupLog("Saitek RadioPanel version " + device.Attributes.Version.ToString());
                        RadioPanel newPanel = new RadioPanel(device, hasDisplay: true, true);
                        activeSaitekPanels.Add(newPanel);
                        if (!vidpid.ContainsKey("VID_06A3&PID_0D05"))
                            vidpid.Add("VID_06A3&PID_0D05", "Saitek Radio Panel");

                        SaitekHardwareConfiguration cfg = profile.GetSaitekConfiguration(device.DevicePath);
                        if (cfg != null)
                        {
                            cfg.deviceIsConnected = true;
                            newPanel.SingleClickEncoders[0] = cfg.SingleClickEncoderOne;
                            newPanel.SingleClickEncoders[1] = cfg.SingleClickEncoderTwo;
                        }
                        else
                        {
                            cfg = new SaitekHardwareConfiguration();
                            cfg.deviceIsConnected = true;
                            cfg.DeviceType = "Radio Panel";
                            cfg.DevicePath = device.DevicePath;
                            profile.AddOrUpdateSaitekConfiguration(cfg);
                        }

                        if (cfg.saitekEvents == null)
                        {
                            cfg.saitekEvents = new List<SaitekEvent>();
                            cfg.saitekEvents.AddRange(newPanel.GetDefaultAssignments());
                        }

                        // An empty variable list is refilled just like a null one. An empty event
                        // list is kept as it is.
                        if (cfg.saitekVariables == null || cfg.saitekVariables.Count == 0)
                        {
                            cfg.saitekVariables = new List<SaitekVariable>();
                            cfg.saitekVariables.AddRange(newPanel.GetAvailableVariables());
                        }

                        if (cfg.channel == 0)
                            cfg.channel = nextid++;

                        cfg.DeviceVersion = device.Attributes.Version.ToString() ?? "";
                        newPanel.myConfig = cfg;
                    }

                    //Switch
                    if (device.Attributes.ProductId == 0xD67)
                    {
                        panelsPresent = true;
                        profile.StartupLog("Saitek SwitchPanel version " + device.Attributes.Version.ToString());
                        SwitchPanel newPanel = new SwitchPanel(device, hasDisplay: true, true);
                        activeSaitekPanels.Add(newPanel);
                        if (!vidpid.ContainsKey("VID_06A3&PID_0D67"))
                            vidpid.Add("VID_06A3&PID_0D67", "Saitek Switch Panel");

                        SaitekHardwareConfiguration cfg = profile.GetSaitekConfiguration(device.DevicePath);
                        if (cfg != null)
                        {
                            cfg.deviceIsConnected = true;
                            newPanel.SingleClickEncoders[0] = cfg.SingleClickEncoderOne;
                            newPanel.SingleClickEncoders[1] = cfg.SingleClickEncoderTwo;
                        }
                        else
                        {
                            cfg = new SaitekHardwareConfiguration();
                            cfg.deviceIsConnected = true;
                            cfg.DeviceType = "Switch Panel";
                            cfg.DevicePath = device.DevicePath;
                            profile.AddOrUpdateSaitekConfiguration(cfg);
                        }

                        if (cfg.saitekEvents == null)
                        {
                            cfg.saitekEvents = new List<SaitekEvent>();
                            cfg.saitekEvents.AddRange(newPanel.GetDefaultAssignments());
                        }

                        if (cfg.saitekVariables == null || cfg.saitekVariables.Count == 0)
                        {
                            cfg.saitekVariables = new List<SaitekVariable>();
                            cfg.saitekVariables.AddRange(newPanel.GetAvailableVariables());
                        }

                        if (cfg.channel == 0)
                            cfg.channel = nextid++;

                        cfg.DeviceVersion = device.Attributes.Version.ToString() ?? "";
                        newPanel.myConfig = cfg;
                    }

                    //FIPs
                    if (device.Attributes.ProductId == 0xA2AE)
                    {
                        fipsPresent = true;
                        profile.StartupLog("Saitek FlightInformationPanel version " + device.Attributes.Version.ToString());
                        FlightInformationPanel newPanel = new FlightInformationPanel(device, profile.saitekConfigPath);
                        activeSaitekPanels.Add(newPanel);
                        if (!vidpid.ContainsKey("VID_06A3&PID_A2AE"))
                            vidpid.Add("VID_06A3&PID_A2AE", "Saitek Flight Information Panel");
                    }

                    //BIP
                    if (device.Attributes.ProductId == 0xB4E)
                    {
                        panelsPresent = true;
                        profile.StartupLog("Saitek Backlit Information Panel version " + device.Attributes.Version.ToString());
                        BacklitPanel newPanel = new BacklitPanel(device, hasDisplay: true, hasInput: false);
                        activeSaitekPanels.Add(newPanel);
                        if (!vidpid.ContainsKey("VID_06A3&PID_0B4E"))
                            vidpid.Add("VID_06A3&PID_0B4E", "Saitek Backlit Information Panel");
                        biplist.Add(newPanel);
                    }

                    //Multi
                    if (device.Attributes.ProductId == 0xD06)
                    {
                        panelsPresent = true;
                        profile.StartupLog("Saitek MultiPanel version " + device.Attributes.Version.ToString());
                        MultiPanel newPanel = new MultiPanel(device, hasDisplay: true, true);
                        activeSaitekPanels.Add(newPanel);
                        if (!vidpid.ContainsKey("VID_06A3&PID_0D06"))
                            vidpid.Add("VID_06A3&PID_0D06", "Saitek Multi Panel");

                        SaitekHardwareConfiguration cfg = profile.GetSaitekConfiguration(device.DevicePath);
                        if (cfg != null)
                        {
                            cfg.deviceIsConnected = true;
                            newPanel.SingleClickEncoders[0] = cfg.SingleClickEncoderOne;
                            newPanel.SingleClickEncoders[1] = cfg.SingleClickEncoderTwo;
                        }
                        else
                        {
                            cfg = new SaitekHardwareConfiguration();
                            cfg.deviceIsConnected = true;
                            cfg.DevicePath = device.DevicePath;
                            cfg.DeviceType = "Multi Panel";
                            profile.AddOrUpdateSaitekConfiguration(cfg);
                        }

                        if (cfg.saitekEvents == null)
                        {
                            cfg.saitekEvents = new List<SaitekEvent>();
                            cfg.saitekEvents.AddRange(newPanel.GetDefaultAssignments());
                        }

                        if (cfg.saitekVariables == null || cfg.saitekVariables.Count == 0)
                        {
                            cfg.saitekVariables = new List<SaitekVariable>();
                            cfg.saitekVariables.AddRange(newPanel.GetAvailableVariables());
                        }
                        if (cfg.channel == 0)
                            cfg.channel = nextid++;

                        cfg.DeviceVersion = device.Attributes.Version.ToString() ?? "";
                        newPanel.myConfig = cfg;
                    }
                }
                catch (Exception e)
                {
                    profile.StartupLog("Error initializing: " + e.Message);
                }
            }

            // Runs after every device has had a chance to mark its configuration as connected.
            profile.CleanSaitekConfigurations();
            
            //Postprocessing
            if (!panelsPresent)
            {
                bEnableSaitek.IsEnabled = false;
                bElectricalSaitek.IsEnabled = false;
                bSaitekHardware.IsEnabled = false;
                profile.EnableSaitekPanels = false;
            }
            if (!fipsPresent)
            {
                bEnableSaitekFips.IsEnabled = false;
                bEnableSaitekFips.IsChecked = false;
                bSaitekFipSetup.IsEnabled = false;
                profile.EnableSaitekFips = false;
            }
        }

        /// <summary>
        /// Turning panels on first stops any running handler through its _stop queue, then wakes
        /// waiting work with _signal. A new handler thread is started only when panels exist, a sim
        /// connection exists and no thread is already running. The two settings buttons stay locked
        /// while panels are enabled.
        /// </summary>
        private void BEnableSaitek_Click(object sender, RoutedEventArgs e)
        {
            profile.EnableSaitekPanels = (bool)bEnableSaitek.IsChecked;

            if (profile.EnableSaitekPanels)
            {
                bElectricalSaitek.IsEnabled = false;
                bSaitekHardware.IsEnabled = false;
                if (panelHandler != null)
                {
                    // The handler lives on another thread, so it is told to stop through its queue
                    // rather than closed directly, and the reference is dropped right away.
                    panelHandler._stop.Enqueue(true);
                    panelHandler = null;
                }

                if (panelsPresent && Sim != null)
                {
                    _signal.Set();
                    if (panelHandlerThread == null)
                    {
                        panelHandlerThread = new Thread(new ThreadStart(ThreadProcPanels));
                        panelHandlerThread.Start();
                    }
                }
            }
            else
            {
                if (panelHandler != null)
                {
                    panelHandler._stop.Enqueue(true);
                    panelHandler = null;
                }
                bElectricalSaitek.IsEnabled = true;
                bSaitekHardware.IsEnabled = true;
            }            
        }

        /// <summary>
        /// Runs the panel handler as a modal WinForms dialog on its own thread. ShowDialog blocks
        /// this thread until the form closes.
        /// </summary>
        private void ThreadProcPanels()
        {
            panelHandler = PanelHandler.Instance;
            panelHandler.FormClosed += PanelHandler_FormClosed;
            panelHandler.ShowDialog();
        }

        /// <summary>
        /// Clearing both references lets the next enable start a fresh thread and handler.
        /// </summary>
        private void PanelHandler_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
        {
            panelHandler = null;
            panelHandlerThread = null;
        }

        /// <summary>
        /// Same pattern as ThreadProcPanels, but for the FIP handler, which is created fresh each
        /// time rather than taken from a shared instance.
        /// </summary>
        private void ThreadProcFips()
        {
            fipHandler = new FIPHandler();
            fipHandler.FormClosed += FipHandler_FormClosed;
            fipHandler.ShowDialog();
        }

        private void FipHandler_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
        {
            fipHandler = null;
            fipHandlerThread = null;
        }

        /// <summary>
        /// Display EPM manager dialog
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BEpm_Click(object sender, RoutedEventArgs e)
        {
            // The EPM manager receives the vid/pid names gathered by ScanJoysticks and ScanSaitek.
            EPMManager mngDlg = new EPMManager(vidpid);
            mngDlg.SettingsChanged += MngDlg_SettingsChanged;
            mngDlg.Owner = this;
            mngDlg.ShowDialog();
        }

        private void MngDlg_SettingsChanged(object sender, EventArgs e)
        {
            // Any open sim connection is closed before the user is told the changes need a
            // computer restart.
            if (Sim != null)
                ButtonDisconnect_Click(null, null);
            MessageBox.Show("EPM changes will only have an effect after your computer has been restarted!","Axis and Ohs",MessageBoxButton.OK);
        }

        private void BElectricalSaitek_Click(object sender, RoutedEventArgs e)
        {
            profile.SaitekIgnorePower = (bool)bElectricalSaitek.IsChecked;
        }

        /// <summary>
        /// Show advanced options dialog
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BSaitekHardware_Click(object sender, RoutedEventArgs e)
        {
            // The current aircraft config is passed only while a sim connection exists. Otherwise
            // the dialog gets null.
            ManageConfigurations saitekCfgDlg = new ManageConfigurations(Sim != null ? currentConfig : null);
            saitekCfgDlg.Closed += SaitekCfgDlg_Closed;
            saitekCfgDlg.Owner = this;
            saitekCfgDlg.ShowDialog();
        }

        /// <summary>
        /// Evaluation of settings changes made during the advanced options dialog
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SaitekCfgDlg_Closed(object sender, EventArgs e)
        {
            // Encoder settings may have changed in the dialog, so each panel re-reads them from
            // its stored configuration, matched by DevicePath.
            foreach (var panel in activeSaitekPanels)
            {
                SaitekHardwareConfiguration cfg = profile.GetSaitekConfiguration(panel.device.DevicePath);
                if (cfg != null)
                {
                    panel.SingleClickEncoders[0] = cfg.SingleClickEncoderOne;
                    panel.SingleClickEncoders[1] = cfg.SingleClickEncoderTwo;
                }
            }
            // The new refresh rate goes to each running handler through its queue, since those
            // handlers live on their own threads.
            if (panelHandler != null)
                panelHandler._refreshRateRequest.Enqueue(profile.SimConnectRefreshRateHz);
            if (fipHandler != null)
                fipHandler._refreshRateRequest.Enqueue(profile.SimConnectRefreshRateHz);
            if (desktopFipHandler != null)
                desktopFipHandler._refreshRateRequest.Enqueue(profile.SimConnectRefreshRateHz);
            if (webFipHandler != null)
                webFipHandler._refreshRateRequest.Enqueue(profile.SimConnectRefreshRateHz);
        }

        private void ButtonSave_Click(object sender, RoutedEventArgs e)
        {
            // The profile is marked changed before it is written, the same flag that applying a
            // config sets.
            profile.configChanged = true;
            profile.WriteXML();
        }
    }
}
