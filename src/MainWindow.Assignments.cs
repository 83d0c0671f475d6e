/*
 * Lets the user edit axis and button assignments in currentConfig and drive flight-control axes
 * from the mouse. A global mouse hook turns cursor movement into yoke, rudder, throttle or spoiler
 * values sent as SimConnect client events. The add, change and remove handlers mostly follow one
 * order: detach assignments from Sim.Connect, stop joystickTimer and processingTimer, and show a
 * modal dialog. When an add or change dialog closes, UnHook and then InitActiveJoysticks run. Each
 * edit writes into currentConfig's axis or buttons list and sets profile.configChanged.
 * ActivateSim chooses the controls file that mySim holds and that the editing dialogs here open.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Speech.Synthesis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Xml.Serialization;
using TormeLia.Helpers;
using TormeLia.Properties;
using TormeLia.SaitekPanels;
using TormeLia.Scripting;
using TormeLia.SimConnectDefinitions;
using Microsoft.FlightSimulator.SimConnect;
using SharpDX.DirectInput;

namespace TormeLia
{
    public partial class MainWindow : Window, System.Windows.Markup.IComponentConnector
    {
        /// <summary>
        /// Global mouse hook callback that does nothing unless a mouse action (yoke, rudder,
        /// throttle or spoilers) is active. Button messages control the disableMouseYoke flag, and
        /// move messages turn the cursor delta into an axis change. The shared
        /// lastMouseX/lastMouseY pair is the reference point for each delta, so it must be updated
        /// on every processed move.
        /// </summary>
        private void MouseHook_MouseAction(MouseArgs _args)
        {
            if (mouseYokeActive != MOUSE_ACTION.NONE)
            {
                // A left click puts the cursor at a point computed from the simulator window
                // rectangle and stores the same point as the reference, so the next move measures
                // its delta from there instead of from a stale position.
                if (_args.type == MouseMessages.WM_LBUTTONDOWN)
                {
                    System.Drawing.Rectangle rect = GetSimulatorWindow();
                    lastMouseX = rect.Location.X + (rect.Width - rect.Left) / 2;
                    lastMouseY = rect.Location.Y + (rect.Height - rect.Top) / 2;
                    SetCursorPos(Convert.ToInt32(lastMouseX), Convert.ToInt32(lastMouseY));
                }
                // While the profile option is on, holding the right button pauses mouse control.
                // The matching WM_RBUTTONUP below clears the pause whether or not the option is
                // set.
                if (_args.type == MouseMessages.WM_RBUTTONDOWN && profile.DisableMouseYokeRB)
                {
                    disableMouseYoke = true;
                }
                // Under the same profile option, the middle button toggles the pause on and off. A
                // later right-button release also clears a pause set this way.
                if (_args.type == MouseMessages.WM_MBUTTONDOWN && profile.DisableMouseYokeRB)
                {
                    if (!disableMouseYoke)
                    {
                        disableMouseYoke = true;
                    }
                    else
                    {
                        disableMouseYoke = false;
                    }
                }
                if (_args.type == MouseMessages.WM_RBUTTONUP)
                {
                    disableMouseYoke = false;
                }
                // Movement is applied only while not paused and while a simulator connection
                // exists. Button messages above are still processed without a connection.
                if (_args.type == MouseMessages.WM_MOUSEMOVE && !disableMouseYoke && Sim != null)
                {
                    // The delta is the previous position minus the new one, so moving right or
                    // down gives a negative value. Example: last X 500, new X 510 gives diffX =
                    // -10, and with sensitivity 2 the axis receives -20.
                    double diffX = lastMouseX - _args.x;
                    double diffY = lastMouseY - _args.y;
                    lastMouseX = _args.x;
                    lastMouseY = _args.y;
                    // Each case scales the delta by its own profile sensitivity and hands it to
                    // AddDiffValue. The axis's CurrentValue then goes through Translate into the
                    // shared axval field, which is encoded and sent on the axis's attached event.
                    // Convert.ToInt32 rounds halves to even, so -2.5 becomes -2.
                    switch (mouseYokeActive)
                    {
                        // Yoke mode moves two axes on one event: horizontal motion drives the
                        // ailerons and vertical motion drives the elevator, each sent as a
                        // separate client event.
                        case MOUSE_ACTION.YOKE:
                            GlobalAxis axis = currentMouseAxis.ailerons;
                            axis.AddDiffValue(Convert.ToInt32(diffX * profile.MouseAileronSensitivity));
                            axval.dValue = axis.assignedAxis.Translate(axis.CurrentValue);
                            Sim.TransmitClientEvent(SimConnect.SIMCONNECT_OBJECT_ID_USER, axis.assignedAxis.attachedEvent, EncodeDouble(axval.dValue), NOTIFICATION_GROUPS.EVENT_GROUP, SIMCONNECT_EVENT_FLAG.DEFAULT);
                            axis = currentMouseAxis.elevator;
                            axis.AddDiffValue(Convert.ToInt32(diffY * profile.MouseElevatorSensitivity));
                            axval.dValue = axis.assignedAxis.Translate(axis.CurrentValue);
                            Sim.TransmitClientEvent(SimConnect.SIMCONNECT_OBJECT_ID_USER, axis.assignedAxis.attachedEvent, EncodeDouble(axval.dValue), NOTIFICATION_GROUPS.EVENT_GROUP, SIMCONNECT_EVENT_FLAG.DEFAULT);
                            break;
                        // Rudder uses horizontal motion only. Throttle and spoilers below use
                        // vertical motion only.
                        case MOUSE_ACTION.RUDDER:
                            axis = currentMouseAxis.rudder;
                            axis.AddDiffValue(Convert.ToInt32(diffX * profile.MouseRudderSensitivity));
                            axval.dValue = axis.assignedAxis.Translate(axis.CurrentValue);
                            Sim.TransmitClientEvent(SimConnect.SIMCONNECT_OBJECT_ID_USER, axis.assignedAxis.attachedEvent, EncodeDouble(axval.dValue), NOTIFICATION_GROUPS.EVENT_GROUP, SIMCONNECT_EVENT_FLAG.DEFAULT);
                            break;
                        case MOUSE_ACTION.THROTTLE:
                            axis = currentMouseAxis.throttle;
                            axis.AddDiffValue(Convert.ToInt32(diffY * profile.MouseThrottleSensitivity));
                            axval.dValue = axis.assignedAxis.Translate(axis.CurrentValue);
                            Sim.TransmitClientEvent(SimConnect.SIMCONNECT_OBJECT_ID_USER, axis.assignedAxis.attachedEvent, EncodeDouble(axval.dValue), NOTIFICATION_GROUPS.EVENT_GROUP, SIMCONNECT_EVENT_FLAG.DEFAULT);
                            break;
                        case MOUSE_ACTION.SPOILERS:
                            axis = currentMouseAxis.spoilers;
                            axis.AddDiffValue(Convert.ToInt32(diffY * profile.MouseSpoilersSensitivity));
                            axval.dValue = axis.assignedAxis.Translate(axis.CurrentValue);
                            Sim.TransmitClientEvent(SimConnect.SIMCONNECT_OBJECT_ID_USER, axis.assignedAxis.attachedEvent, EncodeDouble(axval.dValue), NOTIFICATION_GROUPS.EVENT_GROUP, SIMCONNECT_EVENT_FLAG.DEFAULT);
                            break;
                    }
                }
            }
        }
        /// <summary>
        /// Returns the cursor position in screen pixels as filled in by GetCursorPos, with no
        /// conversion to WPF device-independent units.
        /// </summary>
        private Point GetMousePosition()
        {
            Win32Point w32Mouse = default(Win32Point);
            GetCursorPos(ref w32Mouse);
            return new Point((double)w32Mouse.X, (double)w32Mouse.Y);
        }
        /// <summary>
        /// Sets an indicator image to the connected or disconnected icon. BitmapCacheOption.OnLoad
        /// decodes the whole image at EndInit, so the source file is not kept open once the image
        /// is loaded.
        /// </summary>
        private void HandleLed(Image img, bool val)
        {
            if (val)
            {
                BitmapImage image = new BitmapImage();
                image.BeginInit();
                image.UriSource = new Uri(Definitions.iconConnected);
                image.CacheOption = BitmapCacheOption.OnLoad;
                image.EndInit();
                img.Source = image;
                return;
            }
            BitmapImage image2 = new BitmapImage();
            image2.BeginInit();
            image2.UriSource = new Uri(Definitions.iconDisConnected);
            image2.CacheOption = BitmapCacheOption.OnLoad;
            image2.EndInit();
            img.Source = image2;
        }
        /// <summary>
        /// Same pattern as HandleLed, but switches between the lit and unlit red LED icons.
        /// </summary>
        private void HandleRedLed(Image img, bool val)
        {
            if (val)
            {
                BitmapImage image = new BitmapImage();
                image.BeginInit();
                image.UriSource = new Uri(Definitions.iconLedRed);
                image.CacheOption = BitmapCacheOption.OnLoad;
                image.EndInit();
                img.Source = image;
                return;
            }
            BitmapImage image2 = new BitmapImage();
            image2.BeginInit();
            image2.UriSource = new Uri(Definitions.iconLedRedOff);
            image2.CacheOption = BitmapCacheOption.OnLoad;
            image2.EndInit();
            img.Source = image2;
        }
        /// <summary>
        /// Sets mySim from the selected simulator value. Each file-based value maps to a
        /// Controls\Standard.xml path under the roaming application-data folder. The checks are
        /// independent ifs, but only the branch matching actualSim runs. If the file for that
        /// branch is missing, mySim is left as it was.
        /// </summary>
        private void ActivateSim(SIMULATOR actualSim)
        {
            if (actualSim == SIMULATOR.P3D_V5)
            {
                string folder = System.IO.Path.Combine(System.IO.Path.Combine(System.IO.Path.Combine(System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Lockheed Martin"), "Prepar3D v5"), "Controls"), "Standard.xml");
                if (File.Exists(folder))
                {
                    mySim = new Simulator(SIMULATOR.P3D_V5, folder);
                }
            }
            if (actualSim == SIMULATOR.P3D_V4)
            {
                string folder2 = System.IO.Path.Combine(System.IO.Path.Combine(System.IO.Path.Combine(System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Lockheed Martin"), "Prepar3D v4"), "Controls"), "Standard.xml");
                if (File.Exists(folder2))
                {
                    mySim = new Simulator(SIMULATOR.P3D_V4, folder2);
                }
            }
            if (actualSim == SIMULATOR.P3D_V3)
            {
                string folder3 = System.IO.Path.Combine(System.IO.Path.Combine(System.IO.Path.Combine(System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Lockheed Martin"), "Prepar3D v3"), "Controls"), "Standard.xml");
                if (File.Exists(folder3))
                {
                    mySim = new Simulator(SIMULATOR.P3D_V3, folder3);
                }
            }
            if (actualSim == SIMULATOR.P3D_V2)
            {
                string folder4 = System.IO.Path.Combine(System.IO.Path.Combine(System.IO.Path.Combine(System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Lockheed Martin"), "Prepar3D v2"), "Controls"), "Standard.xml");
                if (File.Exists(folder4))
                {
                    mySim = new Simulator(SIMULATOR.P3D_V2, folder4);
                }
            }
            if (actualSim == SIMULATOR.FSX)
            {
                string folder5 = System.IO.Path.Combine(System.IO.Path.Combine(System.IO.Path.Combine(System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Microsoft"), "FSX"), "Controls"), "Standard.xml");
                if (File.Exists(folder5))
                {
                    mySim = new Simulator(SIMULATOR.FSX, folder5);
                }
            }
            // For this value, a second folder is tried when the first has no Standard.xml. The
            // simulator is still recorded as FSX_SE whichever folder supplied the file.
            if (actualSim == SIMULATOR.FSX_SE)
            {
                string appfolder = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Microsoft");
                string folder6 = System.IO.Path.Combine(System.IO.Path.Combine(System.IO.Path.Combine(appfolder, "FSX-SE"), "Controls"), "Standard.xml");
                if (File.Exists(folder6))
                {
                    mySim = new Simulator(SIMULATOR.FSX_SE, folder6);
                }
                else
                {
                    folder6 = System.IO.Path.Combine(System.IO.Path.Combine(System.IO.Path.Combine(appfolder, "FSX"), "Controls"), "Standard.xml");
                    if (File.Exists(folder6))
                    {
                        mySim = new Simulator(SIMULATOR.FSX_SE, folder6);
                    }
                }
            }
            // This simulator needs no controls file: an empty path is passed and no existence
            // check is made.
            if (actualSim == SIMULATOR.MSFS)
            {
                mySim = new Simulator(SIMULATOR.MSFS, "");
            }
        }
        /// <summary>
        /// Opens the Standard.xml editor on the file held by mySim as a modal dialog owned by this
        /// window.
        /// </summary>
        private void bRemoveFromDef_Click(object sender, RoutedEventArgs e)
        {
            EditStandardXml stdxml = new EditStandardXml(mySim.standardXml)
            {
                Owner = this
            };
            stdxml.ShowDialog();
        }
        /// <summary>
        /// Adding is refused when there is no config or the config is loaded from the master.
        /// Before the dialog opens, every axis is detached from the connection: variable-bound axes
        /// through attachedDefinition, event-bound axes through attachedEvent, and both for an axis
        /// that has both names.
        /// </summary>
        private void bAddAxis_Click(object sender, RoutedEventArgs e)
        {
            if (currentConfig == null || currentConfig.loadFromMaster)
            {
                return;
            }
            foreach (GlobalAxis axis in currentConfig.axis)
            {
                FlightSimAxis fsa = axis.assignedAxis;
                if (fsa != null)
                {
                    if (fsa.SimulatorVariableName != null)
                    {
                        fsa.Unbind(Sim.Connect, fsa.attachedDefinition);
                    }
                    if (fsa.SimulatorEventName != null)
                    {
                        fsa.Unbind(Sim.Connect, fsa.attachedEvent);
                    }
                }
            }
            // Axes are added through the OnAxisAdd callback while the modal dialog runs. Closed
            // then rehooks the joysticks. Both timers are stopped first so joystick polling and
            // processing do not run against the config while it is being edited.
            AddAxis addaxis = new AddAxis(allJoysticks, midiInputDevices);
            addaxis.Closed += new EventHandler(AxisWindow_Closed);
            addaxis.OnAxisAdd += new AddAxis.AddAxisDelegate(AxisWindow_OnAxisAdd);
            addaxis.Owner = this;
            joystickTimer.Stop();
            processingTimer.Stop();
            addaxis.ShowDialog();
        }
        /// <summary>
        /// Appends the new axis to the config. If its event name refers to a script, that script is
        /// initialised so the axis can drive it right away.
        /// </summary>
        private void AxisWindow_OnAxisAdd(GlobalAxis _args)
        {
            currentConfig.axis.Add(_args);
            if (_args.assignedAxis != null && _args.assignedAxis.SimulatorEventName != null && profile.IsScript(_args.assignedAxis.SimulatorEventName))
            {
                ScriptHandler.Instance.InitRemoteScript(_args.assignedAxis.SimulatorEventName);
            }
            profile.configChanged = true;
        }
        /// <summary>
        /// Runs when the add dialog closes, after any OnAxisAdd calls. It unhooks current
        /// assignments and rebuilds the active joystick list from the updated config.
        /// </summary>
        private void AxisWindow_Closed(object sender, EventArgs e)
        {
            UnHook();
            InitActiveJoysticks();
        }
        /// <summary>
        /// Double-clicking an axis control opens the change dialog for that axis. The whole config
        /// is unbound first, and the axis is kept in changingAxis so the callback knows which one
        /// to update.
        /// </summary>
        private void MyAxisControl_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (currentConfig.loadFromMaster)
            {
                return;
            }
            JoystickAxisControl jAxisC = (JoystickAxisControl)sender;
            Unbind();
            changingAxis = jAxisC.myDefinition;
            ChangeAxis changedlg = new ChangeAxis(allJoysticks, midiInputDevices, changingAxis);
            changedlg.Closed += new EventHandler(ChangeWindow_Closed);
            changedlg.OnAxisChange += new ChangeAxis.ChangeAxisDelegate(ChangeAxisWindow_Changed);
            changedlg.Owner = this;
            joystickTimer.Stop();
            processingTimer.Stop();
            changedlg.ShowDialog();
        }
        /// <summary>
        /// Merges the dialog's result into the captured axis, initialises any script it now
        /// targets, and then clears changingAxis. The merge must happen before the reference is
        /// cleared.
        /// </summary>
        private void ChangeAxisWindow_Changed(GlobalAxis _args)
        {
            changingAxis.MergeAxis(_args);
            if (_args.assignedAxis != null && _args.assignedAxis.SimulatorEventName != null && profile.IsScript(_args.assignedAxis.SimulatorEventName))
            {
                ScriptHandler.Instance.InitRemoteScript(_args.assignedAxis.SimulatorEventName);
            }
            changingAxis = null;
            profile.configChanged = true;
        }
        private void ChangeWindow_Closed(object sender, EventArgs e)
        {
            UnHook();
            InitActiveJoysticks();
        }
        /// <summary>
        /// Removes every selected axis. In tree view mode, the axis behind the selected tree item
        /// is added to selectedAxis first, so it is removed together with any panel selections.
        /// </summary>
        private void bRemoveAxis_Click(object sender, RoutedEventArgs e)
        {
            if (currentConfig == null || selectedAxis == null || currentConfig.loadFromMaster)
            {
                return;
            }
            if (profile.AxisPanelTreeViewMode && tvAxis.SelectedItem != null && ((TreeViewItem)tvAxis.SelectedItem).Tag != null)
            {
                selectedAxis.Add(((JoystickAxisControl)((TreeViewItem)tvAxis.SelectedItem).Tag).myDefinition);
            }
            foreach (GlobalAxis item in selectedAxis)
            {
                FlightSimAxis fsa = item.assignedAxis;
                if (fsa != null)
                {
                    if (fsa.SimulatorVariableName != null)
                    {
                        fsa.Unbind(Sim.Connect, fsa.attachedDefinition);
                    }
                    if (fsa.SimulatorEventName != null)
                    {
                        fsa.Unbind(Sim.Connect, fsa.attachedEvent);
                    }
                }
                // These unsubscriptions work even though new delegate objects are created, because
                // delegate equality compares target and method.
                item.myControl.OnSelect -= new JoystickAxisControl.ControlSelected(MyAxisControl_OnSelect);
                item.myControl.OnDeSelect -= new JoystickAxisControl.ControlDeSelected(MyAxisControl_OnDeSelect);
                item.myControl.MouseDoubleClick -= new MouseButtonEventHandler(MyAxisControl_MouseDoubleClick);
                axisPanel.Children.Remove(item.myControl);
                currentConfig.axis.Remove(item);
                // Only the first active joystick whose list holds the axis is updated, so each
                // axis config is expected to belong to at most one active joystick.
                foreach (ActiveJoystick aj in activeJoysticks)
                {
                    if (aj.axisCfgs.Contains(item))
                    {
                        aj.axisCfgs.Remove(item);
                        break;
                    }
                }
            }
            // After removal the selection is emptied, the copy button is hidden because nothing is
            // selected, and the remaining controls are re-sorted.
            profile.configChanged = true;
            selectedAxis.Clear();
            bCopyAxis.Visibility = Visibility.Hidden;
            SortAxisPanel();
        }
        /// <summary>
        /// Stores the auto-connect toggle in the profile and stops connectionTimer whichever way
        /// the toggle was set.
        /// </summary>
        private void ButtonAutoConnect_Click(object sender, RoutedEventArgs e)
        {
            profile.AutoConnect = ButtonAutoConnect.IsChecked;
            connectionTimer.Stop();
        }
        /// <summary>
        /// Tears down the current config: detaches all assignments, unregisters each hotkey and
        /// empties the panels and button tree. currentConfig ends up null even if it already was.
        /// </summary>
        private void ClearConfig()
        {
            if (currentConfig != null)
            {
                Unbind();
                foreach (GlobalHotkey ghk in currentConfig.buttons)
                {
                    ghk.Unregister();
                }
                // Resets the hotkey event counter to its base value, so hotkeys registered for the
                // next config start numbering from the base again.
                currentHotKeyEvent = INPUT_EVENTS.HOTKEY_EVENT_BASE;
                axisPanel.Children.Clear();
                buttonPanel.Children.Clear();
                tvButtons.Items.Clear();
            }
            currentConfig = null;
        }
        /// <summary>
        /// Same guard and timer order as adding an axis. The whole config is unbound, and
        /// MouseHook_OnMouseAction is detached from the mouse hook while the add-button dialog is
        /// open.
        /// </summary>
        private void BAddButton_Click(object sender, RoutedEventArgs e)
        {
            if (currentConfig == null || currentConfig.loadFromMaster)
            {
                return;
            }
            Unbind();
            MouseHook.OnMouseAction -= new MouseHook.MouseAction(MouseHook_OnMouseAction);
            AddButton addButton = new AddButton(allJoysticks, midiInputDevices);
            addButton.Closed += new EventHandler(ButtonWindow_Closed);
            addButton.OnButtonAdd += new AddButton.AddButtonDelegate(ButtonWindow_OnButtonAdd);
            addButton.Owner = this;
            joystickTimer.Stop();
            processingTimer.Stop();
            addButton.ShowDialog();
        }
        /// <summary>
        /// Appends the new hotkey. Its down and up events are each checked separately, and any that
        /// name a script have that script initialised.
        /// </summary>
        private void ButtonWindow_OnButtonAdd(GlobalHotkey _args)
        {
            currentConfig.buttons.Add(_args);
            if (_args.downEvent != null && profile.IsScript(_args.downEvent.SimulatorEventName))
            {
                ScriptHandler.Instance.InitRemoteScript(_args.downEvent.SimulatorEventName);
            }
            if (_args.upEvent != null && profile.IsScript(_args.upEvent.SimulatorEventName))
            {
                ScriptHandler.Instance.InitRemoteScript(_args.upEvent.SimulatorEventName);
            }
            profile.configChanged = true;
        }
        private void ButtonWindow_Closed(object sender, EventArgs e)
        {
            UnHook();
            InitActiveJoysticks();
        }
        /// <summary>
        /// Removes selected buttons, first adding the tree view selection when that mode is on.
        /// Each hotkey's down and up events are unbound and its control is unhooked from the
        /// handlers. The control is then taken out of the panel and the tree, and the hotkey is
        /// removed from the config and from every active joystick.
        /// </summary>
        private void BRemoveButton_Click(object sender, RoutedEventArgs e)
        {
            if (currentConfig == null || currentConfig.loadFromMaster)
            {
                return;
            }
            if (profile.ButtonPanelTreeViewMode && tvButtons.SelectedItem != null && ((TreeViewItem)tvButtons.SelectedItem).Tag != null)
            {
                selectedButtons.Add(((ButtonEventControl)((TreeViewItem)tvButtons.SelectedItem).Tag).myDefinition);
            }
            foreach (GlobalHotkey ghk in selectedButtons)
            {
                if (ghk.downEvent != null)
                {
                    ghk.downEvent.Unbind(Sim.Connect);
                }
                if (ghk.upEvent != null)
                {
                    ghk.upEvent.Unbind(Sim.Connect);
                }
                ghk.myControl.OnSelect -= new ButtonEventControl.ControlSelected(ButtonControl_OnSelect);
                ghk.myControl.OnDeSelect -= new ButtonEventControl.ControlDeSelected(ButtonControl_OnDeSelect);
                ghk.myControl.MouseDoubleClick -= new MouseButtonEventHandler(ButtonControl_MouseDoubleClick);
                buttonPanel.Children.Remove(ghk.myControl);
                // Finds the tree item whose Tag is this control and removes it, stopping at the
                // first match so the collection is not changed while the loop keeps going.
                foreach (TreeViewItem tvi in tvButtons.Items)
                {
                    if (tvi.Tag == ghk.myControl)
                    {
                        tvButtons.Items.Remove(tvi);
                        break;
                    }
                }
                currentConfig.buttons.Remove(ghk);
                foreach (ActiveJoystick aj in activeJoysticks)
                {
                    aj.RemoveButtonConfig(ghk);
                }
            }
            profile.configChanged = true;
            selectedButtons.Clear();
            bCopyButton.Visibility = Visibility.Hidden;
            SortButtonPanel();
        }
        /// <summary>
        /// Keeps the per-frame user data request in line with the config's tiller setting. An
        /// active request is always cancelled first with period NEVER. It is then requested again
        /// every visual frame only if the current config has a tiller, so calling this twice never
        /// leaves a request running for a config without one.
        /// </summary>
        private void CheckForTiller()
        {
            if (Sim == null)
            {
                return;
            }
            if (tillerActive)
            {
                Sim.RequestDataOnSimObject(DATA_REQUESTS.USER_DATA_LOOP, DEFINITIONS.USER_DATA, SimConnect.SIMCONNECT_OBJECT_ID_USER, SIMCONNECT_PERIOD.NEVER, SIMCONNECT_DATA_REQUEST_FLAG.DEFAULT);
            }
            if (currentConfig != null && currentConfig.HasTiller)
            {
                tillerActive = true;
                Sim.RequestDataOnSimObject(DATA_REQUESTS.USER_DATA_LOOP, DEFINITIONS.USER_DATA, SimConnect.SIMCONNECT_OBJECT_ID_USER, SIMCONNECT_PERIOD.VISUAL_FRAME, SIMCONNECT_DATA_REQUEST_FLAG.DEFAULT);
                return;
            }
            tillerActive = false;
        }
        /// <summary>
        /// Calls Unbind on every axis and button event of the current config, in the same way and
        /// with the same variable/event split as the inline loops in the add and remove handlers.
        /// </summary>
        private void Unbind()
        {
            if (currentConfig == null)
            {
                return;
            }
            foreach (GlobalAxis axis in currentConfig.axis)
            {
                FlightSimAxis fsa = axis.assignedAxis;
                if (fsa != null)
                {
                    if (fsa.SimulatorVariableName != null)
                    {
                        fsa.Unbind(Sim.Connect, fsa.attachedDefinition);
                    }
                    if (fsa.SimulatorEventName != null)
                    {
                        fsa.Unbind(Sim.Connect, fsa.attachedEvent);
                    }
                }
            }
            foreach (GlobalHotkey ghk in currentConfig.buttons)
            {
                if (ghk.downEvent != null)
                {
                    ghk.downEvent.Unbind(Sim.Connect);
                }
                if (ghk.upEvent != null)
                {
                    ghk.upEvent.Unbind(Sim.Connect);
                }
            }
        }
        /// <summary>
        /// Mirror of Unbind that calls UnHook on the same axis definitions and button events. The
        /// dialog Closed handlers run it before InitActiveJoysticks.
        /// </summary>
        private void UnHook()
        {
            if (currentConfig == null)
            {
                return;
            }
            foreach (GlobalAxis axis in currentConfig.axis)
            {
                FlightSimAxis fsa = axis.assignedAxis;
                if (fsa != null)
                {
                    if (fsa.SimulatorVariableName != null)
                    {
                        fsa.UnHook(Sim.Connect, fsa.attachedDefinition);
                    }
                    if (fsa.SimulatorEventName != null)
                    {
                        fsa.UnHook(Sim.Connect, fsa.attachedEvent);
                    }
                }
            }
            foreach (GlobalHotkey ghk in currentConfig.buttons)
            {
                if (ghk.downEvent != null)
                {
                    ghk.downEvent.UnHook(Sim.Connect);
                }
                if (ghk.upEvent != null)
                {
                    ghk.upEvent.UnHook(Sim.Connect);
                }
            }
        }
        /// <summary>
        /// Rebuilds the axis panel in ActionString order. Every child must be a
        /// JoystickAxisControl, or the cast throws.
        /// </summary>
        private void SortAxisPanel()
        {
            List<JoystickAxisControl> myControls = new List<JoystickAxisControl>();
            foreach (UIElement uie in axisPanel.Children)
            {
                myControls.Add((JoystickAxisControl)uie);
            }
            // A null ActionString on either side compares as equal. When both are set, the result
            // is string.CompareTo, which uses the current culture. List.Sort is not stable, so
            // equal items may change places.
            myControls.Sort((JoystickAxisControl x, JoystickAxisControl y) => {
                if (x.ActionString == null || y.ActionString == null)
                {
                    return 0;
                }
                if (x.ActionString != null && y.ActionString == null)
                {
                    return -1;
                }
                if (x.ActionString != null || y.ActionString == null)
                {
                    return x.ActionString.CompareTo(y.ActionString);
                }
                return 1;
            });
            // Clearing and re-adding the children is what applies the new order on screen.
            axisPanel.Children.Clear();
            foreach (JoystickAxisControl c in myControls)
            {
                axisPanel.Children.Add(c);
            }
        }
        /// <summary>
        /// Same reordering for the button panel, which must hold only ButtonEventControl children.
        /// </summary>
        private void SortButtonPanel()
        {
            List<ButtonEventControl> myControls = new List<ButtonEventControl>();
            foreach (UIElement uie in buttonPanel.Children)
            {
                myControls.Add((ButtonEventControl)uie);
            }
            myControls.Sort((ButtonEventControl x, ButtonEventControl y) => {
                if (x.ActionString == null || y.ActionString == null)
                {
                    return 0;
                }
                if (x.ActionString != null && y.ActionString == null)
                {
                    return -1;
                }
                if (x.ActionString != null || y.ActionString == null)
                {
                    return x.ActionString.CompareTo(y.ActionString);
                }
                return 1;
            });
            buttonPanel.Children.Clear();
            foreach (ButtonEventControl c in myControls)
            {
                buttonPanel.Children.Add(c);
            }
        }
        /// <summary>
        /// Stores the auto-minimise toggle in the profile.
        /// </summary>
        private void ButtonAutoMinimize_Click(object sender, RoutedEventArgs e)
        {
            profile.AutoMinimize = ButtonAutoMinimize.IsChecked;
        }
        /// <summary>
        /// When the process check reports the simulator running, a message is shown. A box with
        /// only an OK button returns OK, so the method then always returns. Otherwise any live
        /// connection is closed through the disconnect handler, which must accept null arguments,
        /// before the Standard.xml editor opens.
        /// </summary>
        private void BRemoveControllers_Click(object sender, RoutedEventArgs e)
        {
            if (profile.isProcessRunning("fsx") && MessageBox.Show("This feature can only be used if the simulator is not running", "Axis and Ohs", MessageBoxButton.OK) == MessageBoxResult.OK)
            {
                return;
            }
            if (Sim != null)
            {
                ButtonDisconnect_Click(null, null);
            }
            EditStandardXml stdxml = new EditStandardXml(mySim.standardXml)
            {
                Owner = this
            };
            stdxml.ShowDialog();
        }
        /// <summary>
        /// Disconnects first so device changes do not happen during a live session, then opens the
        /// device manager with the current joystick and MIDI lists.
        /// </summary>
        private void BManageDevices_Click(object sender, RoutedEventArgs e)
        {
            if (Sim != null)
            {
                ButtonDisconnect_Click(null, null);
            }
            ManageDevices dlg = new ManageDevices(allJoysticks, midiInputDevices, midiOutputDevices);
            dlg.OnRescan += new ManageDevices.RescanDelegate(MngDlg_OnRescan);
            dlg.Owner = this;
            dlg.ShowDialog();
        }
        /// <summary>
        /// Each rescan refreshes the joystick list and opens a new modal device manager from inside
        /// the handler. The dialogs therefore nest, and each one is wired back to this same
        /// handler.
        /// </summary>
        private void MngDlg_OnRescan()
        {
            ScanJoysticks();
            ManageDevices dlg = new ManageDevices(allJoysticks, midiInputDevices, midiOutputDevices);
            dlg.OnRescan += new ManageDevices.RescanDelegate(MngDlg_OnRescan);
            dlg.Owner = this;
            dlg.ShowDialog();
        }
        /// <summary>
        /// Sends key-down for all modifiers first and then for the main keys, so the keys arrive
        /// with their modifiers already held. No key-up is sent here; ReleaseVirtualKeys does that.
        /// </summary>
        private void SendVirtualKeys(GlobalHotkey ghk)
        {
            foreach (VirtualKey vkey in ghk.GetVirtualModifiers())
            {
                KeyboardHook.SendKeyEvent(vkey, KeyboardMessages.WM_KEYDOWN);
            }
            VirtualKey[] virtualKeys = ghk.GetVirtualKeys().ToArray();
            for (int i = 0; i < virtualKeys.Length; i++)
            {
                VirtualKey virtKey = virtualKeys[i];
                KeyboardHook.SendKeyEvent(virtKey, KeyboardMessages.WM_KEYDOWN);
            }
        }
        /// <summary>
        /// Axis version of the same press sequence: modifiers down, then keys down.
        /// </summary>
        private void SendVirtualKeys(FlightSimAxis fsa)
        {
            foreach (VirtualKey vkey in fsa.GetVirtualModifiers())
            {
                KeyboardHook.SendKeyEvent(vkey, KeyboardMessages.WM_KEYDOWN);
            }
            VirtualKey[] virtualKeys = fsa.GetVirtualKeys().ToArray();
            for (int i = 0; i < virtualKeys.Length; i++)
            {
                VirtualKey virtKey = virtualKeys[i];
                KeyboardHook.SendKeyEvent(virtKey, KeyboardMessages.WM_KEYDOWN);
            }
        }
        /// <summary>
        /// Releases in the reverse of the press order, main keys first and modifiers last, so the
        /// modifiers stay held until the keys are up.
        /// </summary>
        private void ReleaseVirtualKeys(GlobalHotkey ghk)
        {
            foreach (VirtualKey vkey in ghk.GetVirtualKeys())
            {
                KeyboardHook.SendKeyEvent(vkey, KeyboardMessages.WM_KEYUP);
            }
            foreach (VirtualKey vkey in ghk.GetVirtualModifiers())
            {
                KeyboardHook.SendKeyEvent(vkey, KeyboardMessages.WM_KEYUP);
            }
        }
        /// <summary>
        /// Axis version of the same release order.
        /// </summary>
        private void ReleaseVirtualKeys(FlightSimAxis fsa)
        {
            foreach (VirtualKey vkey in fsa.GetVirtualKeys())
            {
                KeyboardHook.SendKeyEvent(vkey, KeyboardMessages.WM_KEYUP);
            }
            foreach (VirtualKey vkey in fsa.GetVirtualModifiers())
            {
                KeyboardHook.SendKeyEvent(vkey, KeyboardMessages.WM_KEYUP);
            }
        }
        /// <summary>
        /// Opens the template dialog for the current config, using the same guard as the other
        /// editing actions.
        /// </summary>
        private void BApplyTemplate_Click(object sender, RoutedEventArgs e)
        {
            if (currentConfig == null || currentConfig.loadFromMaster)
            {
                return;
            }
            Templates.ApplyTemplate atemplate = new Templates.ApplyTemplate(currentConfig);
            atemplate.OnApplyAcTemplate += new Templates.ApplyTemplate.ApplyAcTemplateDelegate(CfgDlg_OnApplyAcTemplate);
            atemplate.Owner = this;
            atemplate.ShowDialog();
        }
        /// <summary>
        /// The aircraft and air-file ids are read before any change because the overwrite path
        /// replaces currentConfig. With overwrite set, the config is unbound and removed from the
        /// database. A clone of the template under the same aircraft id takes its place, gets back
        /// the saved air-file id, and is stored and activated.
        /// </summary>
        private void CfgDlg_OnApplyAcTemplate(Templates.ApplyTemplateCommObj trns)
        {
            string acid = currentConfig.aircraftId;
            string airfile = currentConfig.airFileId;
            if (trns.overwrite)
            {
                Unbind();
                profile.configDb.acConfigs.Remove(currentConfig);
                currentConfig = profile.GetTemplate(trns.templateName).CloneTo(acid);
                currentConfig.airFileId = airfile;
                profile.configDb.acConfigs.Add(currentConfig);
                profile.configChanged = true;
                InitActiveJoysticks();
                return;
            }
            // Without overwrite, a merge selector for the template opens, and the chosen actions
            // are appended by MergeSel_OnActionsChosen. Nothing happens if no template has that
            // name.
            AircraftConfiguration templ = profile.GetTemplate(trns.templateName);
            if (templ != null)
            {
                Templates.MergeSelector mergesel = new Templates.MergeSelector(templ)
                {
                    WindowStartupLocation = WindowStartupLocation.CenterOwner
                };
                mergesel.OnActionsChosen += new Templates.MergeSelector.TemplateActionDelegate(MergeSel_OnActionsChosen);
                mergesel.Owner = this;
                mergesel.ShowDialog();
            }
        }
        /// <summary>
        /// Appends clones of the chosen template's buttons, axes, panel event overrides and auto
        /// scripts to the current config. Cloning keeps later edits to the config from changing the
        /// template.
        /// </summary>
        private void MergeSel_OnActionsChosen(AircraftConfiguration templ)
        {
            Unbind();
            string airfile = currentConfig.airFileId;
            foreach (GlobalHotkey ghk in templ.buttons)
            {
                currentConfig.buttons.Add(ghk.Clone());
            }
            foreach (GlobalAxis ga in templ.axis)
            {
                currentConfig.axis.Add(ga.Clone());
            }
            foreach (SaitekEvent saitekEvent in templ.overrideSaitekEvents)
            {
                currentConfig.overrideSaitekEvents.Add(saitekEvent.Clone());
            }
            foreach (Scripting.AutoScript script in templ.autoScripts)
            {
                currentConfig.autoScripts.Add(script.Clone());
            }
            // A gauge template id is copied only when the template sets one. Guid.Empty means none
            // was chosen, so the config keeps its own id.
            if (!templ.desktopGaugesTemplateGuid.Equals(Guid.Empty))
            {
                currentConfig.desktopGaugesTemplateGuid = templ.desktopGaugesTemplateGuid;
            }
            if (!templ.webGaugesTemplateGuid.Equals(Guid.Empty))
            {
                currentConfig.webGaugesTemplateGuid = templ.webGaugesTemplateGuid;
            }
            // The air-file id read before the merge is written back. The config is then flagged as
            // changed and the joysticks are re-initialised to pick up the new assignments.
            currentConfig.airFileId = airfile;
            profile.configChanged = true;
            InitActiveJoysticks();
        }
    }
}
