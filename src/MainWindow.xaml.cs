/*
 * Turns saved hotkey configurations into live bindings and on-screen button controls, and handles
 * selecting and editing those controls. InitButton files each GlobalHotkey by its type, creates
 * its ButtonEventControl, groups joystick buttons under their active device, records combined
 * keys, and puts each hotkey in either the fast or the slow list. Every control it creates sends
 * select, deselect and double-click back to the handlers here. A double-click pauses the timers
 * and the mouse hook handling, then opens the modal ChangeButton dialog, whose change callback
 * merges the edited hotkey into changingButton.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using TormeLia.Helpers;
using TormeLia.Scripting;
using Microsoft.Win32;
using Newtonsoft.Json;
using SharpDX.DirectInput;
using FileDialog = Microsoft.Win32.FileDialog;
using Imp.PortMidiDotNet;
// ReSharper disable AssignNullToNotNullAttribute

namespace TormeLia
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow
    {
        /// <summary>
        /// Any exception is caught and logged with the hotkey's Assigned value instead of being
        /// thrown, so one bad configuration does not stop the others from loading.
        /// </summary>
        private void InitButton(GlobalHotkey ghk)
        {
            try
            {
                // The hotkey is added here before any type handling, so it stays in
                // activeButtonCfgs even if a later step throws.
                activeButtonCfgs.Add(ghk);

                // Switch off voice recognition initialization message
                if (ghk.downEvent != null && ghk.downEvent.IsAaoVirtualEvent &&
                    ghk.downEvent.SimulatorEventName.Equals("AAO_VOICEREC_ON"))
                    voiceRecognitionOn = false;

                // Keyboard is the only type that calls Register in this method, and the only one
                // added to keyboardAssignments.
                if (ghk.ButtonType == BUTTON_TYPE.KEYBOARD)
                {
                    keyboardAssignments.Add(ghk);
                    ghk.deviceAttached = true;
                    ghk.Register();
                    ghk.myControl = new ButtonEventControl(ghk, true);

                    ghk.myControl.OnSelect += ButtonControl_OnSelect;
                    ghk.myControl.OnDeSelect += ButtonControl_OnDeSelect;
                    ghk.myControl.MouseDoubleClick += ButtonControl_MouseDoubleClick;
                    buttonPanel.Children.Add(ghk.myControl);
                }

                // MIDI hotkeys are marked attached and shown without checking for any device, and
                // they are added to no list other than activeButtonCfgs.
                if (ghk.ButtonType == BUTTON_TYPE.MIDI)
                {
                    ghk.deviceAttached = true;

                    ghk.myControl = new ButtonEventControl(ghk, true);
                    ghk.myControl.OnSelect += ButtonControl_OnSelect;
                    ghk.myControl.OnDeSelect += ButtonControl_OnDeSelect;
                    ghk.myControl.MouseDoubleClick += ButtonControl_MouseDoubleClick;
                    buttonPanel.Children.Add(ghk.myControl);
                }

                // Voice hotkeys also go into voiceControls.
                if (ghk.ButtonType == BUTTON_TYPE.VOICE)
                {
                    voiceControls.Add(ghk);
                    ghk.deviceAttached = true;
                    ghk.myControl = new ButtonEventControl(ghk, true);
                    ghk.myControl.OnSelect += ButtonControl_OnSelect;
                    ghk.myControl.OnDeSelect += ButtonControl_OnDeSelect;
                    ghk.myControl.MouseDoubleClick += ButtonControl_MouseDoubleClick;
                    buttonPanel.Children.Add(ghk.myControl);
                }

                // A joystick hotkey is marked attached and shown only when a device in
                // allJoysticks has the same instance GUID; if none matches, deviceAttached is left
                // as it was and no control is added.
                if (ghk.ButtonType == BUTTON_TYPE.JOYSTICK)
                {
                    // Look if joystick is active
                    foreach (var joystick in allJoysticks)
                        // ReSharper disable once InconsistentlySynchronizedField
                        if (joystick.joystick != null &&
                            joystick.joystick.Information.InstanceGuid.Equals(ghk.GetJoystickGuid()))
                        {
                            ghk.deviceAttached = true;

                            // Always show the button even if it is not assigned
                            ghk.myControl = new ButtonEventControl(ghk, true);

                            ghk.myControl.OnSelect += ButtonControl_OnSelect;
                            ghk.myControl.OnDeSelect += ButtonControl_OnDeSelect;
                            ghk.myControl.MouseDoubleClick += ButtonControl_MouseDoubleClick;

                            buttonPanel.Children.Add(ghk.myControl);
                            // Despite its name, foundIt stays true while no active joystick with
                            // this GUID exists, and that case creates a new ActiveJoystick.
                            bool foundIt = true;
                            // Initialize new active joystick with button config
                            foreach (var addJs in activeJoysticks)
                                if (addJs.joystick != null && joystick.joystick != null && addJs.joystick.Information.InstanceGuid.Equals(joystick.joystick.Information.InstanceGuid))
                                {
                                    // The button is added to the existing active joystick, and the
                                    // buttons are then sorted again.
                                    addJs.AddButtonConfig(ghk);
                                    addJs.SortButtons();
                                    foundIt = false;
                                    break;
                                }
                            if (foundIt) activeJoysticks.Add(new ActiveJoystick(joystick.joystick, ghk));
                            // Stops after the first device that matches.
                            break;
                        }
                }

                if (ghk.combinedKey != null)
                {
                    // Sets a back-reference so the combined key can reach the hotkey that owns it.
                    ghk.combinedKey.masterHotkey = ghk;
                    bool foundIt = false;
                    // comboButtonCfgs is kept unique by AssignmentId, so a combined key shared by
                    // several hotkeys is stored once.
                    foreach (var combo in comboButtonCfgs)
                        if (combo.AssignmentId == ghk.combinedKey.AssignmentId)
                        {
                            foundIt = true;
                            break;
                        }

                    if (!foundIt) comboButtonCfgs.Add(ghk.combinedKey);
                }

                // Fast turns are keyed by AssignmentId. If two hotkeys share an id, the first one
                // stays and the second is only logged. slowTurns is a plain list with no duplicate
                // check.
                if (ghk.fastTurn)
                {
                    if (fastTurns.ContainsKey(ghk.AssignmentId))
                    {
                        profile.logIt("Duplicate fast turn assignment: " + ghk.Action);
                        
                    }
                    else
                    {
                        fastTurns.Add(ghk.AssignmentId, ghk);
                    }
                }
                else
                {
                    slowTurns.Add(ghk);
                }
            }
            catch (Exception exz)
            {
                profile.logIt("Exception when assigning button <" + ghk.Assigned + "> " + exz.Message);
            }
        }


        private void ButtonControl_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Editing is blocked when the configuration is loaded from a master.
            if (currentConfig.loadFromMaster)
                return;

            // The current bindings are released, and the mouse hook handler is detached, so input
            // does not fire actions while the dialog is open.
            Unbind();

            changingButton = ((ButtonEventControl)sender).myDefinition;
            MouseHook.OnMouseAction -= MouseHook_OnMouseAction;

            var changeWindow = new ChangeButton(allJoysticks, midiInputDevices, changingButton);
            changeWindow.Closed += ChangeWindow_Closed;
            changeWindow.OnButtonChange += ButtonWindow_OnButtonChange;

            changeWindow.Owner = this;
            joystickTimer.Stop();
            processingTimer.Stop();
            // ShowDialog blocks until the window closes; both timers stay stopped until then.
            changeWindow.ShowDialog();
        }

        /// <summary>
        /// Both the down event and the up event are checked on their own, so a script on either
        /// edge gets initialized.
        /// </summary>
        private void ButtonWindow_OnButtonChange(GlobalHotkey _args)
        {
            changingButton.MergeHotkey(_args);

            // if scripting event init it
            if (_args.downEvent != null && profile.IsScript(_args.downEvent.SimulatorEventName))
                ScriptHandler.Instance.InitRemoteScript(_args.downEvent.SimulatorEventName);
            if (_args.upEvent != null && profile.IsScript(_args.upEvent.SimulatorEventName))
                ScriptHandler.Instance.InitRemoteScript(_args.upEvent.SimulatorEventName);

            // changingButton is cleared and configChanged is set, so the edit is saved as a
            // change.
            changingButton = null;
            profile.configChanged = true;
        }

        /// <summary>
        /// The copy button is hidden only when the last selected button is deselected.
        /// </summary>
        private void ButtonControl_OnDeSelect(GlobalHotkey _args)
        {
            selectedButtons.Remove(_args);
            if (selectedButtons.Count == 0) bCopyButton.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Selection order is kept in selectedButtons, and the copy button appears as soon as any
        /// button is selected.
        /// </summary>
        private void ButtonControl_OnSelect(GlobalHotkey _args)
        {
            selectedButtons.Add(_args);
            bCopyButton.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Works like the button deselect handler, but for axes and the axis copy button.
        /// </summary>
        private void MyAxisControl_OnDeSelect(GlobalAxis _args)
        {
            selectedAxis.Remove(_args);
            if (selectedAxis.Count == 0) bCopyAxis.Visibility = Visibility.Hidden;
        }

        private void MyAxisControl_OnSelect(GlobalAxis _args)
        {
            selectedAxis.Add(_args);
            bCopyAxis.Visibility = Visibility.Visible;
        }
    }
}
