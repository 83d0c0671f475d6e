/*
 * Edits a working copy of one axis binding: which joystick axis, gamepad axis or MIDI control
 * drives it, and which simulator variable, event or virtual key it feeds. It also edits an
 * optional combo key, the value range, response curve and filter. The constructor clones the given
 * axis, and the Loaded handler fills the selection boxes, starts the keyboard hook and starts a 10
 * ms timer. Each tick polls the devices and drains the shared input queue, binding moving controls
 * to currentAxis unless the control lock, an isolated device or the ignore lists filter them out.
 * The add button passes the copy to OnAxisChange, Cancel raises Cancelled, and closing saves the
 * window position, unhooks the keyboard handler and stops the timer.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Imp.PortMidiDotNet;
using TormeLia.Helpers;
using TormeLia.SimConnectDefinitions;
using SharpDX.DirectInput;
using SharpDX.XInput;

namespace TormeLia
{
    /// <summary>
    /// Interaction logic for ChangeAxis.xaml
    /// </summary>
    public partial class ChangeAxis : Window
    {
        /// <summary>
        /// Signature of OnAxisChange; the handler receives the edited clone held in currentAxis,
        /// not the object that was passed to the constructor.
        /// </summary>
        public delegate void ChangeAxisDelegate(GlobalAxis _args);
        /// <summary>
        /// Raised from bKeyAdd_Click just before the window closes, and only when a target and a
        /// device control are both assigned.
        /// </summary>
        public event ChangeAxisDelegate OnAxisChange;
        /// <summary>
        /// Raised from the cancel button before Close, so listeners can tell an abandoned edit from
        /// an accepted one.
        /// </summary>
        public event EventHandler Cancelled;

        /// <summary>
        /// Filled by AddRange in the constructor, so the list itself is separate from the caller's
        /// list, while the device objects inside are the same references.
        /// </summary>
        private List<ActiveJoystick> allJoysticks = new List<ActiveJoystick>();
        /// <summary>
        /// MIDI device list copied the same way as the joysticks.
        /// </summary>
        private List<MidiDeviceInfo> midiInputDevices = new List<MidiDeviceInfo>();
        /// <summary>
        /// One entry per distinct MIDI event seen while polling: an incoming event that Equals a
        /// stored one updates that stored instance, and the stored instance is then used for
        /// binding.
        /// </summary>
        public List<MidiEvent> midiEventList = new List<MidiEvent>();
        /// <summary>
        /// Matches any run of characters other than digits and the minus sign.
        /// tbValue_PreviewTextInput marks such input as handled, so a typed "a" or "." never
        /// reaches the box, while "7" or "-" does.
        /// </summary>
        static readonly Regex _regex = new Regex("[^0-9-]+"); //regex that matches disallowed text

        /// <summary>
        /// A Windows Forms timer raises Tick on the thread that created it, so the tick handler can
        /// read and write WPF controls directly.
        /// </summary>
        private System.Windows.Forms.Timer joystickDefTimer;
        /// <summary>
        /// Working copy that every handler edits; it only leaves the dialog through OnAxisChange.
        /// </summary>
        private GlobalAxis currentAxis;

        /// <summary>
        /// Assigned strings of controls the user chose to skip. The tick builds the same string for
        /// a moving control through dummyAxis and skips the control on a match.
        /// </summary>
        private List<string> ignoredAxis = new List<string>();
        /// <summary>
        /// Display texts taken from cbJoysticks. DirectInput and XInput devices are compared by
        /// DisplayText; MIDI events are matched through IsMidiEventFromDevice.
        /// </summary>
        private List<string> ignoredDevices = new List<string>();
        /// <summary>
        /// When set, only the device whose text matches is polled. "Keyboard" keeps the keyboard
        /// hook running; any other device stops it.
        /// </summary>
        private string isolatedJoystick;

        /// <summary>
        /// Which target the user is editing. It lights the LEDs, decides whether key presses build
        /// a virtual key or a combo key, and whether button presses go to combinedKey.
        /// </summary>
        private INPUT_TYPE activeInput = INPUT_TYPE.NONE;
        /// <summary>
        /// The combo box last opened or right-clicked; EventTree_OnItemSelected writes its result
        /// into this box.
        /// </summary>
        private ComboBox selectedBox;
        /// <summary>
        /// Scratch axis used to compute the Assigned string of a candidate control without touching
        /// currentAxis.
        /// </summary>
        private GlobalAxis dummyAxis;

        /// <summary>
        /// Clones axisToChange so that Cancel leaves the caller's axis unchanged. Flaps axes show a
        /// detent count instead of a min/max range.
        /// </summary>
        public ChangeAxis(List<ActiveJoystick> allJoysticks, List<MidiDeviceInfo> midiInputDevices, GlobalAxis axisToChange)
        {
            InitializeComponent();

            this.Loaded += AddAxis_Loaded;
            base.Closing += AddAxis_Closing;

            this.allJoysticks.AddRange(allJoysticks);
            this.midiInputDevices.AddRange(midiInputDevices);

            // Created here but started only at the end of AddAxis_Loaded, after the boxes are
            // filled and the hook is running.
            joystickDefTimer = new System.Windows.Forms.Timer();
            joystickDefTimer.Interval = 10;
            joystickDefTimer.Tick += JoystickDefTimer_Tick;

            currentAxis = axisToChange.Clone();

            // For labels starting with "Flaps", MaxValue is treated as a detent count; the wheel
            // handler keeps it between 0 and 10.
            if (currentAxis.assignedAxis != null && currentAxis.assignedAxis.Label.StartsWith("Flaps"))
            {
                this.tbMaxDetents.Text = currentAxis.assignedAxis.MaxValue.ToString();
                this.tbMaxDetents.Visibility = Visibility.Visible;
                this.lbMaxDetents.Visibility = Visibility.Visible;
            }
            else
            {
                // A default of zero counts as not recorded, so the current range becomes the
                // reference that UpdateMinMax uses for colouring. For example, MinValue -16383
                // with DefMinValue 0 sets DefMinValue to -16383.
                if (currentAxis.assignedAxis.DefMinValue == 0)
                {
                    currentAxis.assignedAxis.DefMinValue = currentAxis.assignedAxis.MinValue;
                }

                if(currentAxis.assignedAxis.DefMaxValue == 0)
                {
                    currentAxis.assignedAxis.DefMaxValue = currentAxis.assignedAxis.MaxValue;
                }

                // Range boxes show the clone's current values; any later edit of these boxes
                // writes back through the TextChanged handlers.
                this.tbAxisMax.Text = currentAxis.assignedAxis.MaxValue.ToString();
                this.tbAxisMin.Text = currentAxis.assignedAxis.MinValue.ToString();
            }

            // Restores the combo key text and its toggle and suppress flags when the axis already
            // has a combo key.
            if (currentAxis.combinedKey != null)
            {
                tbShiftJoyControl.Text = currentAxis.combinedKey.Assigned;
                cbShiftToggle.IsChecked = currentAxis.combinedKey.comboIsToggle;
                cbShiftSuppress.IsChecked = currentAxis.combinedKey.comboSuppressesEvent;
            }

            // Scratch axis for the ignore checks; it is cleared before each use, so it carries no
            // state between checks.
            this.dummyAxis = new GlobalAxis();
        }

        /// <summary>
        /// Restores the saved window position, lists the actions and events, derives activeInput
        /// from what the axis already drives, then sets up the hook, radio buttons, label, filter
        /// and LEDs, and starts polling last.
        /// </summary>
        private void AddAxis_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // If reading the saved position throws, the catch falls back to centring the
                // window over its owner.
                this.WindowStartupLocation = WindowStartupLocation.Manual;
                this.Left = Properties.Settings.Default.ChangeAxisWindowLocationLeft;
                this.Top = Properties.Settings.Default.ChangeAxisWindowLocationTop;
            }
            catch
            {
                WindowStartupLocation = WindowStartupLocation.CenterOwner;
            }

            // A "None" entry with a null assignedAxis comes first, so selecting index 0, as a
            // right-click does, makes CbActions_SelectionChanged clear the assigned axis.
            GlobalAxis emptyAxis = new GlobalAxis(null, "");
            emptyAxis.Action = "None";
            cbActions.Items.Add(emptyAxis);

            // List all available actions.
            foreach (GlobalAxis _action in Definitions.Instance.axisDefinitions)
            {
                cbActions.Items.Add(_action);

                // A matching label marks the axis as a simulator variable. Setting SelectedItem
                // raises CbActions_SelectionChanged while currentAxis is already set.
                if(currentAxis.assignedAxis.Label != null && currentAxis.assignedAxis.Label.Equals(_action.assignedAxis.Label))
                {
                    activeInput = INPUT_TYPE.AXIS_VARIABLE;
                    cbActions.SelectedItem = _action;
                }
            }

            // Placeholder at index 0 of the events box, so the right-click reset has an item to
            // select.
            FlightSimEvent emptyEvent = new FlightSimEvent("NONE", "NONE", "None");

            cbEvents.Items.Add(emptyEvent);

            // Default compact layout with the trigger row hidden; the row is grown to 90 and the
            // grid to 680 whenever an event or virtual key is in use.
            mainGrid.Height = 590;
            rowTrigger.Height = new GridLength(0);

            // Only add the current event if it exists.
            if (activeInput == INPUT_TYPE.NONE)
            {
                foreach (FlightSimEvent _event in FlightSimEventList.Instance.simEvents)
                {
                    if (currentAxis.assignedAxis.SimulatorEventName != null && currentAxis.assignedAxis.SimulatorEventName.Equals(_event.SimulatorEventName))
                    {
                        activeInput = INPUT_TYPE.EVENT;
                        cbEvents.Items.Add(_event);
                        cbEvents.SelectedItem = _event;

                        // Trigger settings apply only to trigger-mode events, so the row is shown
                        // and the radio buttons loaded only in that case.
                        if (currentAxis.assignedAxis.TriggerMode == true)
                        {
                            mainGrid.Height = 680;
                            rowTrigger.Height = new GridLength(90);

                            SetRadioButtonsFromAxis();
                        }
                        break;
                    }
                }
            }

            // Checked last, so an assigned virtual key overrides any activeInput set above.
            if(currentAxis.assignedAxis.HasVirtualKey())
            {
                activeInput = INPUT_TYPE.VIRTUAL_KEY;
                tbVirtualKey.Text = currentAxis.assignedAxis.AssignedVirtualKey;
                SetRadioButtonsFromAxis();
                mainGrid.Height = 680;
                rowTrigger.Height = new GridLength(90);
            }

            // Index 0 "-" stands for no isolation (bLockDevice_Click needs an index above 0), and
            // index 1 is "Keyboard". SetAssignedBoxes adds real device names as they get bound.
            cbJoysticks.Items.Clear();
            cbJoysticks.Items.Add("-");
            cbJoysticks.Items.Add("Keyboard");

            // Start Keyboard Hook
            KeyboardHook.Start();

            // Subscribe to KeyboardHook events
            KeyboardHook.OnKeyAction += KeyboardHook_OnKeyAction;

            // The response value only matters for curve axes, so the field is hidden otherwise;
            // the wheel handler also ignores it then.
            if (currentAxis.assignedAxis.curve)
            {
                this.tbResponse.Text = currentAxis.assignedAxis.Response.ToString();
                lbSmooth.Visibility = Visibility.Visible;
                tbResponse.Visibility = Visibility.Visible;
            }
            else
            {
                lbSmooth.Visibility = Visibility.Hidden;
                tbResponse.Visibility = Visibility.Hidden;
            }

            // Loads the send mode radio pair; SetRadioButtonsToAxis writes it back when the user
            // confirms.
            if(currentAxis.assignedAxis.onChangeOnly)
            {
                rbOnChange.IsChecked = true;
            }
            else
            {
                rbContinuously.IsChecked = true;
            }

            // Shows the device and control that the axis is currently bound to.
            SetAssignedBoxes(currentAxis);

            // With protection on, polling drops all device and MIDI input until bControlLock is
            // clicked; with it off, the button is hidden and input is live at once.
            if (Definitions.Instance.ProtectChangeDlgs)
            {
                this.controlLock = true;
            }
            else
            {
                this.controlLock = false;
                bControlLock.Visibility = Visibility.Collapsed;
            }

            // A null label leaves the box empty, and TbLabel_TextChanged keeps the label null
            // while the box stays empty.
            if (currentAxis.Label != null)
            {
                tbLabel.Text = currentAxis.Label;
            }

            // Filter value, which the wheel handler keeps between 1 and 30.
            tbFilter.Text = currentAxis.filterValue.ToString();

            // Lights the LED that matches the activeInput worked out above.
            HandleLeds();

            // Started last so the first tick sees the filled boxes and the final activeInput.
            joystickDefTimer.Start();
        }

        /// <summary>
        /// Saves the position, swallowing any settings error so it cannot block closing, then
        /// detaches from the static keyboard hook so it stops calling this window.
        /// </summary>
        private void AddAxis_Closing(object sender, CancelEventArgs e)
        {
            try
            {
                Properties.Settings.Default.ChangeAxisWindowLocationLeft = this.Left;
                Properties.Settings.Default.ChangeAxisWindowLocationTop = this.Top;

                Properties.Settings.Default.Save();
            }
            catch
            {
                // ignored
            }

            // Unsubscribe to KeyboardHook events
            KeyboardHook.OnKeyAction -= KeyboardHook_OnKeyAction;

            // Stops polling so no later tick touches a closed window.
            joystickDefTimer.Stop();
        }


        /// <summary>
        /// Runs every 10 ms. It ends at the first joystick or gamepad control it binds, and
        /// otherwise goes on to drain the MIDI queue.
        /// </summary>
        private void JoystickDefTimer_Tick(object sender, EventArgs e)
        {
            // In combo mode, makes sure a combo key exists before any button, key or MIDI event is
            // written into it below.
            if(activeInput == INPUT_TYPE.COMBO_BUTTON)
            {
                if(currentAxis != null)
                {
                    if(currentAxis.combinedKey == null)
                    {
                        currentAxis.combinedKey = new GlobalHotkey(true);
                    }
                }
            }

            // all device changes
            foreach (ActiveJoystick aj in allJoysticks)
            {
                // observe !controlLock right before polling
                if (!controlLock)
                {
                    // skip if isolated for another device
                    if (isolatedJoystick == null || aj.DisplayText.Equals(isolatedJoystick))
                    {
                        // skip if ignored
                        if (!this.ignoredDevices.Contains(aj.DisplayText))
                        {
                            // poll regular joysticks
                            if (aj.joystick != null)
                            {
                                // check for changes
                                try
                                {
                                    // get change states
                                    JoystickState joyState = new JoystickState();
                                    // Reads the DirectInput state. Any exception here, such as
                                    // from a lost device, is caught below and skips this device
                                    // for this tick.
                                    aj.joystick.GetCurrentState(ref joyState);

                                    // In combo mode, a newly pressed button or an active hat takes
                                    // priority over axis movement and ends the tick.
                                    if (activeInput == ChangeAxis.INPUT_TYPE.COMBO_BUTTON)
                                    {
                                        if (currentAxis != null)
                                        {
                                            // Only buttons whose state changed are returned; the
                                            // check below keeps the ones now down, so releases are
                                            // ignored.
                                            List<int> pressedButtons = aj.GetChangedButtons(joyState);

                                            foreach (int btnId in pressedButtons)
                                            {
                                                if (joyState.Buttons[btnId])
                                                {
                                                    // An empty combo key is unregistered first. A
                                                    // non-joystick assignment is cleared, while an
                                                    // existing joystick assignment is kept so
                                                    // SetJoystick can add another button to it.
                                                    if (currentAxis.combinedKey.ButtonType == BUTTON_TYPE.NONE)
                                                    {
                                                        currentAxis.combinedKey.Unregister();
                                                    }
                                                    if (currentAxis.combinedKey.ButtonType != BUTTON_TYPE.JOYSTICK)
                                                    {
                                                        // Clear only if it isn't already Joystick, since there might be more than 1 button assigned.
                                                        currentAxis.combinedKey.Clear();
                                                    }
                                                    // Records the device GUID, its name and the button
                                                    // index into the combo key, then shows the result.
                                                    currentAxis.combinedKey.SetJoystick(aj.joystick.Information.InstanceGuid, aj.joystick.Information.InstanceName, btnId);
                                                    tbShiftJoyControl.Text = currentAxis.combinedKey.Assigned;

                                                    // Returning ends the whole tick, so the remaining
                                                    // devices and the MIDI queue wait for the next tick.
                                                    return;
                                                }
                                            }

                                            // A hat reports a negative value when centred and an
                                            // angle of zero or more when pushed, so any value of
                                            // zero or more counts as a press. The angle is stored
                                            // with it.
                                            for (int pov = 0; pov < aj.joystick.Capabilities.PovCount; pov++)
                                            {
                                                int ptrPov = joyState.PointOfViewControllers[pov];
                                                if (ptrPov >= 0)
                                                {
                                                    if (currentAxis.combinedKey.ButtonType == BUTTON_TYPE.NONE)
                                                    {
                                                        currentAxis.combinedKey.Unregister();
                                                    }
                                                    if (currentAxis.combinedKey.ButtonType != BUTTON_TYPE.JOYSTICK)
                                                    {
                                                        // Clear only if it isn't already Joystick, since there might be more than 1 button assigned.
                                                        currentAxis.combinedKey.Clear();
                                                    }
                                                    currentAxis.combinedKey.SetJoystick(aj.joystick.Information.InstanceGuid, aj.joystick.Information.InstanceName, pov, ptrPov);
                                                    tbShiftJoyControl.Text = currentAxis.combinedKey.Assigned;

                                                    return;
                                                }
                                            }
                                        }
                                    }

                                    // The second argument tells GetChangedAxis whether a device is
                                    // currently isolated.
                                    AxisValue av = aj.GetChangedAxis(joyState, isolatedJoystick != null);

                                    // A null result means no axis on this device moved enough to
                                    // report.
                                    if (av != null)
                                    {
                                        // Continue if Axis is ignored
                                        if (ignoredAxis.Count > 0)
                                        {
                                            // Builds the candidate's Assigned string in the
                                            // scratch axis, because the ignore list is keyed by
                                            // that string.
                                            dummyAxis.Clear();
                                            dummyAxis.SetJoystick(aj.joystick.Information.InstanceGuid, aj.joystick.Information.InstanceName, av.property);

                                            if (ignoredAxis.Contains(dummyAxis.Assigned))
                                            {
                                                // Skips the rest of this device and moves on to the
                                                // next one.
                                                continue;
                                            }
                                        }

                                        // Only the device and control change here; the chosen
                                        // action and its range stay as they are.
                                        currentAxis.SetJoystick(aj.joystick.Information.InstanceGuid, aj.joystick.Information.InstanceName, av.property);
                                        SetAssignedBoxes(currentAxis);

                                        // DirectInput axes are read in the unsigned 16-bit range 0
                                        // to 65535, with 32767 as the centre.
                                        currentAxis.assignedAxis.deviceMin = 0;
                                        currentAxis.assignedAxis.deviceCenter = 32767;
                                        currentAxis.assignedAxis.deviceMax = 65535;

                                        return;
                                    }
                                }
                                catch
                                {
                                    // Any polling error skips this device for this tick instead of
                                    // stopping the loop.
                                    continue;
                                }
                            }
                            // poll gamepads
                            else if (aj.gamepad != null)
                            {
                                // XInput gamepad path; a failed GetState skips the pad for this
                                // tick.
                                State state;
                                try
                                {
                                    state = aj.gamepad.GetState();
                                }
                                catch
                                {
                                    continue;
                                }

                                if (activeInput == ChangeAxis.INPUT_TYPE.COMBO_BUTTON)
                                {
                                    if (currentAxis != null)
                                    {
                                        // Unlike the DirectInput path, every pressed button is
                                        // returned, not only changed ones, and the first one is
                                        // taken.
                                        List<int> pressedButtons = aj.GetPressedButtons(state.Gamepad);

                                        foreach (int btnId in pressedButtons)
                                        {
                                            if (currentAxis.combinedKey.ButtonType == BUTTON_TYPE.NONE)
                                            {
                                                currentAxis.combinedKey.Unregister();
                                            }
                                            if (currentAxis.combinedKey.ButtonType != BUTTON_TYPE.JOYSTICK)
                                            {
                                                // Clear only if it isn't already Joystick, since there might be more than 1 button assigned.
                                                currentAxis.combinedKey.Clear();
                                            }
                                            // Gamepads are identified by gamePadGuid and
                                            // DisplayText because they have no DirectInput
                                            // instance information.
                                            currentAxis.combinedKey.SetJoystick(aj.gamePadGuid, aj.DisplayText, btnId);
                                            tbShiftJoyControl.Text = currentAxis.combinedKey.Assigned;
                                            return;
                                        }
                                    }
                                }

                                // Gamepad axes go through their own GetChangedAxis overload, with
                                // no isolation flag.
                                AxisValue av = aj.GetChangedAxis(state.Gamepad);

                                if (av != null)
                                {
                                    // Continue if Axis is ignored
                                    if (ignoredAxis.Count > 0)
                                    {
                                        // Same ignore check as for joysticks, keyed by the
                                        // gamepad's GUID and display text.
                                        dummyAxis.Clear();
                                        dummyAxis.SetJoystick(aj.gamePadGuid, aj.DisplayText, av.property);

                                        if (ignoredAxis.Contains(dummyAxis.Assigned))
                                        {
                                            continue;
                                        }
                                    }

                                    // Reload existing axis
                                    if (cbActions.SelectedItem != null)
                                    {
                                        // Re-clones the selected action with the gamepad device
                                        // range 0/32767/65535, so the range settings come from the
                                        // action definition again.
                                        GlobalAxis selectedAction = (GlobalAxis)cbActions.SelectedItem;
                                        if (currentAxis == null)
                                        {
                                            currentAxis = selectedAction.CloneToEmpty();
                                        }
                                        else if (selectedAction.assignedAxis != null)
                                        {
                                            currentAxis.assignedAxis = selectedAction.assignedAxis.CloneTo(0, 32767, 65535);
                                            currentAxis.Action = currentAxis.assignedAxis.Label;
                                        }
                                    }

                                    // Reload existing event
                                    if (cbEvents.SelectedItem != null)
                                    {
                                        // The selected event becomes a new FlightSimAxis using the
                                        // event's own min and max. It is applied after the action,
                                        // so when both are selected the event wins.
                                        FlightSimEvent selectedEvent = (FlightSimEvent)cbEvents.SelectedItem;
                                        FlightSimAxis _axis = new FlightSimAxis(selectedEvent.SimulatorEventName, selectedEvent.SimulatorEventName, selectedEvent.MinValue, selectedEvent.MaxValue);

                                        if (currentAxis == null)
                                        {
                                            currentAxis = new GlobalAxis(_axis, "");
                                        }
                                        else
                                        {
                                            currentAxis.assignedAxis = _axis;
                                            currentAxis.Action = _axis.Label;
                                        }
                                    }

                                    // Makes sure there is an axis to bind even when nothing is
                                    // selected.
                                    if (currentAxis == null)
                                    {
                                        currentAxis = new GlobalAxis(null, "");
                                    }

                                    if (currentAxis != null)
                                    {
                                        // Binds the gamepad control and shows it in the device and
                                        // control boxes.
                                        currentAxis.SetJoystick(aj.gamePadGuid, aj.DisplayText, av.property);
                                        SetAssignedBoxes(currentAxis);
                                    }

                                    return;
                                }
                            }
                        }
                    }
                }
            }

            // all midi changes
            InputEvent dequeuedEvent = null;

            // Drains the shared static queue completely. Non-MIDI events, and all events while
            // controlLock is set, are removed here without being used.
            while (MainWindow._InputEventQueue.TryDequeue(out dequeuedEvent))
            {
                // observe !controlLock right before polling
                if (!controlLock && dequeuedEvent is MidiEvent)
                {
                    MidiEvent me = (MidiEvent)dequeuedEvent;

                    // When a device is isolated, only events whose device id matches that
                    // selection pass on.
                    if (isolatedJoystick == null || this.IsMidiEventFromDevice(isolatedJoystick, me.deviceId))
                    {
                        // Only note and control change events can be bound.
                        if (me.eventType == MidiEventType.NOTE_CC)
                        {
                            // Check if device is ignored
                            bool ignoreDevice = false;
                            // Drops the event if it comes from any device on the ignore list.
                            foreach (string ignoredDevice in ignoredDevices)
                            {
                                if (this.IsMidiEventFromDevice(ignoredDevice, me.deviceId))
                                {
                                    ignoreDevice = true;
                                    break;
                                }
                            }

                            if (!ignoreDevice)
                            {
                                bool isKnown = false;

                                // Find already existing MIDI event and update.
                                foreach (MidiEvent existingEvent in this.midiEventList)
                                {
                                    // A stored event that Equals the new one takes its values
                                    // through Update and replaces it for the rest of this pass.
                                    if (existingEvent.Equals(me))
                                    {
                                        isKnown = true;
                                        existingEvent.Update(me);
                                        me = existingEvent;
                                        break;
                                    }
                                }

                                // Add new MIDI event to List
                                if (!isKnown)
                                {
                                    this.midiEventList.Add(me);
                                }

                                // Continue if Axis is ignored
                                if (ignoredAxis.Count > 0)
                                {
                                    // Builds the MIDI control's Assigned string for the ignore
                                    // check; a match skips to the next queued event.
                                    dummyAxis.Clear();
                                    dummyAxis.SetMidiEvent(me.deviceId, me.midiChannel, me.eventId);

                                    if (ignoredAxis.Contains(dummyAxis.Assigned))
                                    {
                                        continue;
                                    }
                                }

                                // In combo mode, the MIDI control becomes the combo key; the start
                                // of the tick already created combinedKey in this mode.
                                if (activeInput == ChangeAxis.INPUT_TYPE.COMBO_BUTTON)
                                {
                                    currentAxis.combinedKey.SetMidiEvent(me.deviceId, me.midiChannel, me.eventId, me.encoderType, false);
                                    tbShiftJoyControl.Text = currentAxis.combinedKey.Assigned;
                                }
                                else if (cbActions.SelectedItem != null && ((GlobalAxis)cbActions.SelectedItem).assignedAxis != null)
                                {
                                    // With an action selected, the action is re-cloned to the MIDI
                                    // range 0/63/127, matching 7-bit controller values, and bound
                                    // to this control.
                                    GlobalAxis selectedAction = (GlobalAxis)cbActions.SelectedItem;
                                    if (currentAxis == null)
                                    {
                                        currentAxis = selectedAction.CloneToEmpty();
                                    }
                                    else
                                    {
                                        currentAxis.assignedAxis = selectedAction.assignedAxis.CloneTo(0, 63, 127);
                                        currentAxis.Action = currentAxis.assignedAxis.Label;
                                        currentAxis.SetMidiEvent(me.deviceId, me.midiChannel, me.eventId);
                                    }

                                    SetAssignedBoxes(currentAxis);
                                }
                                else if (cbEvents.SelectedItem != null)
                                {
                                    // With an event selected, a fresh axis is built from the event
                                    // and cloned to the MIDI range before binding.
                                    FlightSimEvent selectedEvent = (FlightSimEvent)cbEvents.SelectedItem;
                                    FlightSimAxis _axis = new FlightSimAxis(selectedEvent.SimulatorEventName, selectedEvent.SimulatorEventName, selectedEvent.MinValue, selectedEvent.MaxValue);

                                    if (currentAxis == null)
                                    {
                                        currentAxis = new GlobalAxis(_axis, "");
                                    }
                                    else
                                    {
                                        currentAxis.assignedAxis = _axis.CloneTo(0, 63, 127);
                                        currentAxis.Action = _axis.Label;
                                        currentAxis.SetMidiEvent(me.deviceId, me.midiChannel, me.eventId);
                                    }

                                    SetAssignedBoxes(currentAxis);
                                }
                                else
                                {
                                    // With no action or event selected, the control is bound to
                                    // the existing target and its deadzone and device range are
                                    // reset for 7-bit MIDI values.
                                    currentAxis.SetMidiEvent(me.deviceId, me.midiChannel, me.eventId);
                                    if (currentAxis.assignedAxis != null)
                                    {
                                        currentAxis.assignedAxis.deadzone = 0;
                                        currentAxis.assignedAxis.deviceMin = 0;
                                        currentAxis.assignedAxis.deviceCenter = 63;
                                        currentAxis.assignedAxis.deviceMax = 127;
                                    }
                                    SetAssignedBoxes(currentAxis);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Notifies listeners first, then closes; closing runs AddAxis_Closing, which saves the
        /// position and stops polling.
        /// </summary>
        private void bCancelKeyMod_Click(object sender, RoutedEventArgs e)
        {
            this.Cancelled?.Invoke(this, e);

            Close();
        }

        /// <summary>
        /// Accepts only when a target exists and a device is bound, meaning a non-empty joystick
        /// GUID or a MIDI channel of 0 or more. Otherwise the click does nothing.
        /// </summary>
        private void bKeyAdd_Click(object sender, RoutedEventArgs e)
        {
            if (currentAxis != null && currentAxis.assignedAxis != null)
            {
                if (!currentAxis.joystickGuid.Equals(Guid.Empty) || currentAxis.midiChannel >= 0)
                {
                    // Copies the radio buttons into the axis first, so the handler receives the
                    // trigger and send mode settings.
                    SetRadioButtonsToAxis();

                    if (OnAxisChange != null)
                    {
                        OnAxisChange(this.currentAxis);
                    }
                    Close();
                }
            }
        }

        /// <summary>
        /// Independent checks in which the later one wins. rbNone comes last and resets both
        /// direction and repeat, whatever the repeat buttons say.
        /// </summary>
        private void SetRadioButtonsToAxis()
        {
            if ((bool)rbBoth.IsChecked)
            {
                currentAxis.assignedAxis.triggerDir = TRIGGER_DIRECTION.BOTH;
            }

            if((bool)rbUp.IsChecked)
            {
                currentAxis.assignedAxis.triggerDir = TRIGGER_DIRECTION.UP;
            }

            if ((bool)rbDown.IsChecked)
            {
                currentAxis.assignedAxis.triggerDir = TRIGGER_DIRECTION.DOWN;
            }

            if ((bool)rbRepeatOff.IsChecked)
            {
                currentAxis.assignedAxis.triggerRepeat = TRIGGER_REPEAT.NONE;
            }

            if ((bool)rbRepeatSlow.IsChecked)
            {
                currentAxis.assignedAxis.triggerRepeat = TRIGGER_REPEAT.SLOW;
            }

            if ((bool)rbRepeatMedium.IsChecked)
            {
                currentAxis.assignedAxis.triggerRepeat = TRIGGER_REPEAT.MEDIUM;
            }

            if ((bool)rbRepeatFast.IsChecked)
            {
                currentAxis.assignedAxis.triggerRepeat = TRIGGER_REPEAT.FAST;
            }

            if ((bool)rbRepeatProgressive.IsChecked)
            {
                currentAxis.assignedAxis.triggerRepeat = TRIGGER_REPEAT.PROGRESSIVE;
            }

            if((bool)rbMomentary.IsChecked)
            {
                currentAxis.assignedAxis.momentary = true;
            }

            if((bool)rbToggle.IsChecked)
            {
                currentAxis.assignedAxis.momentary = false;
            }

            if ((bool)rbContinuously.IsChecked)
            {
                currentAxis.assignedAxis.onChangeOnly = false;
            }

            if ((bool)rbOnChange.IsChecked)
            {
                currentAxis.assignedAxis.onChangeOnly = true;
            }

            if ((bool)rbNone.IsChecked)
            {
                currentAxis.assignedAxis.triggerDir = TRIGGER_DIRECTION.NONE;
                currentAxis.assignedAxis.triggerRepeat = TRIGGER_REPEAT.NONE;
            }
        }

        /// <summary>
        /// Each button is checked only when its enum value matches, so a value with no button
        /// leaves the whole group unchecked.
        /// </summary>
        private void SetRadioButtonsFromAxis()
        {
            rbNone.IsChecked = currentAxis.assignedAxis.triggerDir == TRIGGER_DIRECTION.NONE;
            rbBoth.IsChecked = currentAxis.assignedAxis.triggerDir == TRIGGER_DIRECTION.BOTH;
            rbUp.IsChecked = currentAxis.assignedAxis.triggerDir == TRIGGER_DIRECTION.UP;
            rbDown.IsChecked = currentAxis.assignedAxis.triggerDir == TRIGGER_DIRECTION.DOWN;

            rbRepeatOff.IsChecked = currentAxis.assignedAxis.triggerRepeat == TRIGGER_REPEAT.NONE;
            rbRepeatSlow.IsChecked = currentAxis.assignedAxis.triggerRepeat == TRIGGER_REPEAT.SLOW;
            rbRepeatMedium.IsChecked = currentAxis.assignedAxis.triggerRepeat == TRIGGER_REPEAT.MEDIUM;
            rbRepeatFast.IsChecked = currentAxis.assignedAxis.triggerRepeat == TRIGGER_REPEAT.FAST;
            rbRepeatProgressive.IsChecked = currentAxis.assignedAxis.triggerRepeat == TRIGGER_REPEAT.PROGRESSIVE;

            rbMomentary.IsChecked = currentAxis.assignedAxis.momentary;
            rbToggle.IsChecked = !currentAxis.assignedAxis.momentary;
        }

        /// <summary>
        /// One detent per wheel notch, kept between 0 and 10. For example, at 10 a wheel up leaves
        /// it at 10, and a wheel down gives 9.
        /// </summary>
        private void TbMaxDetents_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            if(e.Delta > 0)
            {
                if(currentAxis.assignedAxis.MaxValue < 10)
                {
                    currentAxis.assignedAxis.MaxValue++;
                }
            }
            else
            {
                if(currentAxis.assignedAxis.MaxValue > 0)
                {
                    currentAxis.assignedAxis.MaxValue--;
                }
            }

            tbMaxDetents.Text = currentAxis.assignedAxis.MaxValue.ToString();
        }

        /// <summary>
        /// Changes the response by 0.1 per notch, but only for curve axes. A wheel down at 1.15
        /// gives 1.05, and the next one stops because 1.05 is not above 1.1.
        /// </summary>
        private void TbResponse_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            if (currentAxis.assignedAxis.curve)
            {
                if (e.Delta < 0)
                {
                    if(currentAxis.assignedAxis.Response > 1.1)
                    {
                        currentAxis.assignedAxis.Response-=0.1;
                    }
                }
                else
                {
                    if (currentAxis.assignedAxis.Response < 5)
                    {
                        currentAxis.assignedAxis.Response+=0.1;
                    }
                }

                tbResponse.Text = currentAxis.assignedAxis.Response.ToString();
            }
        }
        
        /// <summary>
        /// Drops the combo key entirely; the tick creates a new one only when combo mode is active
        /// again.
        /// </summary>
        private void BClearCombo_Click(object sender, RoutedEventArgs e)
        {
            currentAxis.combinedKey = null;
            tbShiftJoyControl.Text = "None";
        }

        /// <summary>
        /// Filter steps by 1 and stays between 1 and 30.
        /// </summary>
        private void TbFilter_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            if (e.Delta < 0)
            {
                if (currentAxis.filterValue > 1)
                {
                    currentAxis.filterValue--;
                }
            }
            else
            {
                if (currentAxis.filterValue < 30)
                {
                    currentAxis.filterValue++;
                }
            }

            tbFilter.Text = currentAxis.filterValue.ToString();
        }

        /// <summary>
        /// Without a combo key the box is unticked again, so the flag cannot be set on nothing.
        /// </summary>
        private void CbShiftToggle_Click(object sender, RoutedEventArgs e)
        {
            if(currentAxis != null && currentAxis.combinedKey != null)
            {
                currentAxis.combinedKey.comboIsToggle = (bool)this.cbShiftToggle.IsChecked;
            }
            else
            {
                cbShiftToggle.IsChecked = false;
            }
        }

        /// <summary>
        /// Same rule as the toggle box, applied to the suppress flag.
        /// </summary>
        private void CbShiftSuppress_Click(object sender, RoutedEventArgs e)
        {
            if (currentAxis != null && currentAxis.combinedKey != null)
            {
                currentAxis.combinedKey.comboSuppressesEvent = (bool)this.cbShiftSuppress.IsChecked;
            }
            else
            {
                cbShiftSuppress.IsChecked = false;
            }
        }

        /// <summary>
        /// Step size depends on the kind of range and the mouse position. Normalized axes, with a
        /// default max of 1 or min of -1, step by 0.1 on the left half of the box and 0.01 on the
        /// right; other axes step by 100 on the left half and 1 on the right. For example, a min of
        /// 0.3 scrolled down on the left half becomes 0.2.
        /// </summary>
        private void TbAxisMin_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            Point ms = System.Windows.Input.Mouse.GetPosition((TextBox)sender);
            double increment = 1;

            if(currentAxis.assignedAxis.DefMaxValue == 1 || currentAxis.assignedAxis.DefMinValue == -1)
            {
                increment = 0.01;

                if (ms.X < (((TextBox)sender).Width / 2))
                {
                    increment = 0.1;
                }
            }
            else
            {
                if (ms.X < (((TextBox)sender).Width / 2))
                {
                    increment = 100;
                }
            }

            if (e.Delta < 0)
            {
                // Rounds to two decimals so repeated 0.01 steps do not build up floating-point
                // noise in the shown text.
                currentAxis.assignedAxis.MinValue = Math.Round(currentAxis.assignedAxis.MinValue - increment, 2);
            }
            else
            {
                currentAxis.assignedAxis.MinValue = Math.Round(currentAxis.assignedAxis.MinValue + increment, 2);
            }

            UpdateMinMax();
        }

        /// <summary>
        /// Rewrites both boxes, which re-enters tbAxisMin_TextChanged and tbAxisMax_TextChanged
        /// with the same values. A value outside its recorded default turns dark red, for example a
        /// max of 1.2 when DefMaxValue is 1.
        /// </summary>
        private void UpdateMinMax()
        {
            tbAxisMax.Text = currentAxis.assignedAxis.MaxValue.ToString();
            tbAxisMin.Text = currentAxis.assignedAxis.MinValue.ToString();

            if (currentAxis.assignedAxis.MaxValue > currentAxis.assignedAxis.DefMaxValue)
            {
                tbAxisMax.Foreground = new SolidColorBrush(Colors.DarkRed);
            }
            else
            {
                tbAxisMax.Foreground = new SolidColorBrush(Colors.Black);
            }

            if (currentAxis.assignedAxis.MinValue < currentAxis.assignedAxis.DefMinValue)
            {
                tbAxisMin.Foreground = new SolidColorBrush(Colors.DarkRed);
            }
            else
            {
                tbAxisMin.Foreground = new SolidColorBrush(Colors.Black);
            }
        }

        /// <summary>
        /// Mirror of the min handler, applied to MaxValue with the same step rules.
        /// </summary>
        private void TbAxisMax_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            Point ms = System.Windows.Input.Mouse.GetPosition((TextBox)sender);
            double increment = 1;

            if (currentAxis.assignedAxis.DefMaxValue == 1 || currentAxis.assignedAxis.DefMinValue == -1)
            {
                increment = 0.01;

                if (ms.X < (((TextBox)sender).Width / 2))
                {
                    increment = 0.1;
                }
            }
            else
            {
                if (ms.X < (((TextBox)sender).Width / 2))
                {
                    increment = 100;
                }
            }

            if (e.Delta < 0)
            {
                currentAxis.assignedAxis.MaxValue = Math.Round(currentAxis.assignedAxis.MaxValue - increment, 2);
            }
            else
            {
                currentAxis.assignedAxis.MaxValue = Math.Round(currentAxis.assignedAxis.MaxValue + increment, 2);
            }
            
            UpdateMinMax();

        }

        /// <summary>
        /// Switches to combo capture. From now on the tick sends button presses, and the keyboard
        /// hook sends key presses, into combinedKey.
        /// </summary>
        private void ICombo_MouseDown(object sender, MouseButtonEventArgs e)
        {
            this.activeInput = INPUT_TYPE.COMBO_BUTTON;
            this.HandleLeds();

            tbShiftJoyControl.Focus();
        }

        /// <summary>
        /// Loads the LED image with BitmapCacheOption.OnLoad, so the file is read completely during
        /// EndInit and not kept open afterwards.
        /// </summary>
        private void HandleLed(Image img, bool val)
        {
            if(val)
            {
                BitmapImage bmi = new BitmapImage();
                bmi.BeginInit();
                bmi.UriSource = new Uri(Definitions.iconLedOn);
                bmi.CacheOption = BitmapCacheOption.OnLoad;
                bmi.EndInit();
                img.Source = bmi;
            }
            else
            {
                BitmapImage bmi = new BitmapImage();
                bmi.BeginInit();
                bmi.UriSource = new Uri(Definitions.iconDisConnected);
                bmi.CacheOption = BitmapCacheOption.OnLoad;
                bmi.EndInit();
                img.Source = bmi;
            }
        }

        /// <summary>
        /// Key presses are ignored while a custom label is being typed, and also while a device
        /// other than the keyboard is isolated.
        /// </summary>
        private void KeyboardHook_OnKeyAction(KeyArgs _args)
        {
            if(this.activeInput == INPUT_TYPE.CUSTOM_LABEL ||
                (isolatedJoystick != null && !isolatedJoystick.Equals("Keyboard")))
            {
                return;
            }

            // imp: little help to create Virtual Key; backspace
            if (activeInput == INPUT_TYPE.VIRTUAL_KEY)
            {
                // Creates an axis on demand so a key can be recorded even when there is no target
                // yet.
                if (currentAxis == null)
                {
                    currentAxis = new GlobalAxis(null, "");
                }
                
                // A new virtual key target uses the range 0 to 1, is momentary, and has a deadzone
                // of 6000.
                if(currentAxis.assignedAxis == null)
                {
                    currentAxis.assignedAxis = new FlightSimAxis("Virtual Key", null, 0, 1);
                    currentAxis.assignedAxis.momentary = true;
                    currentAxis.assignedAxis.deadzone = 6000;
                }
                
                // Left shift, left control and either Alt key are added as modifiers; every other
                // key is added as the key itself.
                switch (_args.key)
                {
                    case (uint)System.Windows.Forms.Keys.LShiftKey:
                    case (uint)System.Windows.Forms.Keys.LControlKey:
                    case (uint)System.Windows.Forms.Keys.LMenu:
                    case (uint)System.Windows.Forms.Keys.RMenu:
                    case (uint)System.Windows.Forms.Keys.Alt:
                        currentAxis.assignedAxis.AddVirtualModifier(_args);
                        break;

                    default:
                        currentAxis.assignedAxis.AddVirtualKey(_args);
                        break;
                }

                // The virtual key text also serves as the action name shown for this binding.
                currentAxis.Action = currentAxis.assignedAxis.AssignedVirtualKey;
                tbVirtualKey.Text = currentAxis.assignedAxis.AssignedVirtualKey;
            }
            // imp: ready for watching combos
            else if(activeInput == INPUT_TYPE.COMBO_BUTTON)
            {
                // Any earlier combo assignment is cleared, so a key press replaces a joystick or
                // MIDI combo instead of adding to it.
                if(currentAxis != null)
                {
                    if (currentAxis.combinedKey == null)
                    {
                        currentAxis.combinedKey = new GlobalHotkey(true);
                    }
                    GlobalHotkey gk = currentAxis.combinedKey;

                    if(gk.ButtonType != BUTTON_TYPE.NONE)
                    {
                        gk.Clear();
                    }

                    // The hook reports a uint key code, which is converted to the Windows Forms
                    // Keys value that SetKey expects.
                    gk.SetKey((System.Windows.Forms.Keys)(int)_args.key);
                    tbShiftJoyControl.Text = gk.Assigned;
                }
            }
        }

        /// <summary>
        /// Clear events if device changes.
        /// Events are global.
        /// </summary>
        private void CbJoysticks_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // In event or variable mode, choosing a different device drops the current binding, so
            // the control box never shows a control from another device.
            if(cbJoysticks.SelectedItem != null && currentAxis != null)
            {
                if(activeInput == INPUT_TYPE.EVENT || activeInput == INPUT_TYPE.AXIS_VARIABLE)
                {
                    if (!currentAxis.AssignedDevice.Equals(cbJoysticks.SelectedItem.ToString()))
                    {
                        currentAxis.Clear();
                        tbJoyControl.Text = "";
                    }
                }
            }
        }

        /// <summary>
        /// Clears any isolation and then runs the lock handler, which isolates the device just
        /// picked when its index is above 0. Picking a real device therefore locks polling to it.
        /// </summary>
        private void cbJoysticks_DropDownClosed(object sender, EventArgs e)
        {
            this.isolatedJoystick = null;
            KeyboardHook.Start();
            bLockDevice_Click(null, null);
        }

        /// <summary>
        /// The tooltip shows the full text, which may be too long for the box; an empty value or
        /// "none" leaves the previous tooltip in place.
        /// </summary>
        private void TbKey_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox tbx = (TextBox)sender;
            // Set Tooltip to Text in all cases. Should be the assigned key or assigned controller + axis
            if (!tbx.Text.Equals(string.Empty) && !tbx.Text.ToLower().Equals("none"))
            {
                tbx.ToolTip = tbx.Text;
            }
        }

        /// <summary>
        /// Replaces the normal drop-down with the modal EventTree. The result comes back through
        /// EventTree_OnItemSelected, which fills the box that was opened.
        /// </summary>
        private void CbEvents_DropDownOpened(object sender, EventArgs e)
        {
            cbEvents.IsDropDownOpen = false;

            this.selectedBox = (ComboBox)sender;

            EventTree _pal = new EventTree((FlightSimEvent)this.selectedBox.SelectedItem, false, false, false, false, true);
            _pal.Owner = this;
            _pal.OnItemSelected += EventTree_OnItemSelected;
            _pal.Closed += EventTree_Closed;
            _pal.ShowDialog();
        }

        /// <summary>
        /// Right-click selects the placeholder at index 0, which clears the choice through the
        /// selection handler.
        /// </summary>
        private void CbKeyEvt_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            this.selectedBox = (ComboBox)sender;
            this.selectedBox.SelectedIndex = 0;
        }


        private void EventTree_Closed(object sender, EventArgs e)
        {
            
        }

        /// <summary>
        /// Finds the simEvents entry that matches the selection and puts it into selectedBox;
        /// setting SelectedItem raises that box's selection handler.
        /// </summary>
        private void EventTree_OnItemSelected(EventTreeSelection _args)
        {
            // Search in events list.
            foreach (FlightSimEvent _event in FlightSimEventList.Instance.simEvents)
            {
                if(_args.EqualsEvent(_event))
                {
                    // Reflect values from axis if event is a SCRIPT by copying values to be
                    // able to compare
                    if(Definitions.Instance.IsScript(_event.SimulatorEventName))
                    {
                        // For script events, the axis range is copied into the shared event
                        // object. Convert.ToInt32 rounds to the nearest even integer, so 1.5 gives
                        // 2 and 0.5 gives 0.
                        if (currentAxis.assignedAxis != null)
                        {
                            _event.MinValue = Convert.ToInt32(currentAxis.assignedAxis.MinValue);
                            _event.MaxValue = Convert.ToInt32(currentAxis.assignedAxis.MaxValue);
                        }
                    }

                    // Add FlightSimEvent to List
                    if (!this.selectedBox.Items.Contains(_event))
                    {
                        // Each event is added to the box only once, because the box starts with
                        // just the current event.
                        this.selectedBox.Items.Add(_event);
                    }
                    this.selectedBox.SelectedItem = _event;
                    break;
                }
            }
        }

        /// <summary>
        /// Get the event list from our definitions file and list all FSAction for selections.
        /// </summary>
        private void CbActions_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // An action and an event are exclusive choices: choosing an action clears the event
            // box.
            if (currentAxis != null && cbActions.SelectedItem != null)
            {
                GlobalAxis selectedAction = (GlobalAxis)cbActions.SelectedItem;
                // The "None" entry has no axis, so picking it removes the target.
                if (selectedAction.assignedAxis == null)
                {
                    currentAxis.assignedAxis = null;
                }
                else {
                    // Reselecting the same axis keeps any range that was already tuned.
                    if (currentAxis.assignedAxis != null && currentAxis.assignedAxis.CompareTo(selectedAction.assignedAxis) == 0)
                    {
                        return;
                    }

                    // Axes bound to MIDI get the device range 0/63/127; any other axis gets a
                    // plain clone of the action.
                    if (currentAxis.midiChannel >= 0)
                    {
                        currentAxis.assignedAxis = selectedAction.assignedAxis.CloneTo(0, 63, 127);
                    }
                    else
                    {
                        currentAxis.assignedAxis = selectedAction.assignedAxis.Clone();
                    }
                    currentAxis.Action = currentAxis.assignedAxis.Label;
                }

                // Clearing the event selection raises CbEvents_SelectionChanged with no item,
                // which does nothing.
                cbEvents.ToolTip = null;
                cbEvents.SelectedItem = null;
                cbEvents.Text = "";

                if (currentAxis.assignedAxis != null)
                {
                    this.tbAxisMax.Text = currentAxis.assignedAxis.MaxValue.ToString();
                    this.tbAxisMin.Text = currentAxis.assignedAxis.MinValue.ToString();
                }
            }
        }

        /// <summary>
        /// Grows the layout for trigger settings and builds a new axis from the chosen event, then
        /// clears the action box.
        /// </summary>
        private void CbEvents_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (currentAxis != null && cbEvents.SelectedItem != null)
            {
                mainGrid.Height = 680;
                rowTrigger.Height = new GridLength(90);

                FlightSimEvent selectedEvent = (FlightSimEvent)cbEvents.SelectedItem;
                // Do not intervene while existing (most common case!)
                if (currentAxis.assignedAxis != null && currentAxis.assignedAxis.SimulatorEventName != null && currentAxis.assignedAxis.SimulatorEventName.Equals(selectedEvent.SimulatorEventName))
                {
                    // Reselecting the event the axis already uses keeps its tuned settings.
                    return;
                }

                FlightSimAxis _axis = new FlightSimAxis(selectedEvent.SimulatorEventName, selectedEvent.SimulatorEventName, selectedEvent.MinValue, selectedEvent.MaxValue);
                // MIDI-bound axes get the range 0/63/127; other devices keep the event's own axis
                // object.
                if (currentAxis.midiChannel >= 0)
                {
                    currentAxis.assignedAxis = _axis.CloneTo(0, 63, 127);
                }
                else
                {
                    currentAxis.assignedAxis = _axis;
                }
                currentAxis.Action = _axis.Label;

                // The event label goes into the tooltip, since the box text alone may be cut off.
                cbEvents.ToolTip = _axis.Label;
                cbActions.SelectedItem = null;
                cbActions.Text = "";

                if (currentAxis.assignedAxis != null)
                {
                    this.tbAxisMax.Text = currentAxis.assignedAxis.MaxValue.ToString();
                    this.tbAxisMin.Text = currentAxis.assignedAxis.MinValue.ToString();
                }
            }
        }

        /// <summary>
        /// Virtual key mode selects the "Keyboard" device, shows the trigger row and clears both
        /// the event and the action boxes.
        /// </summary>
        private void IVirtualKey_MouseDown(object sender, MouseButtonEventArgs e)
        {
            this.activeInput = INPUT_TYPE.VIRTUAL_KEY;

            // Select special current virtual_key joystick in select box.
            cbJoysticks.SelectedItem = "Keyboard";

            this.HandleLeds();

            tbVirtualKey.Focus();

            mainGrid.Height = 680;
            rowTrigger.Height = new GridLength(90);

            // Reset the variable-box Selections, currently these are not ment to work together.
            cbEvents.SelectedItem = null;
            cbEvents.Text = "";

            cbActions.SelectedItem = null;
            cbActions.Text = "";
        }

        /// <summary>
        /// Lights the one LED that matches activeInput; when activeInput is NONE, all of them show
        /// as off.
        /// </summary>
        private void HandleLeds()
        {
            HandleLed(this.iSimVariable, this.activeInput == INPUT_TYPE.VIRTUAL_KEY ? false : activeInput == INPUT_TYPE.AXIS_VARIABLE);
            HandleLed(this.iSimEvent, activeInput == INPUT_TYPE.EVENT);
            HandleLed(this.iCombo, activeInput == INPUT_TYPE.COMBO_BUTTON);
            HandleLed(this.iVirtualKey, activeInput == INPUT_TYPE.VIRTUAL_KEY);
            HandleLed(this.iCustomLabel, activeInput == INPUT_TYPE.CUSTOM_LABEL);
        }
        
        /// <summary>
        /// Clears only the recorded keys and leaves the target axis in place.
        /// </summary>
        private void BClearVirtual_Click(object sender, RoutedEventArgs e)
        {
            if (currentAxis != null && currentAxis.assignedAxis != null)
            {
                currentAxis.assignedAxis.ClearVirtualKey();
            }
            tbVirtualKey.Text = "None";
        }

        /// <summary>
        /// Event mode shows the trigger row and moves focus to the event box.
        /// </summary>
        private void iSimEvent_MouseDown(object sender, MouseButtonEventArgs e)
        {
            this.activeInput = INPUT_TYPE.EVENT;

            mainGrid.Height = 680;
            rowTrigger.Height = new GridLength(90);

            this.HandleLeds();

            cbEvents.Focus();
        }

        /// <summary>
        /// Variable mode hides the trigger row, because it has no meaning for axis variables.
        /// </summary>
        private void iSimVariable_MouseDown(object sender, MouseButtonEventArgs e)
        {
            this.activeInput = INPUT_TYPE.AXIS_VARIABLE;

            mainGrid.Height = 590;
            rowTrigger.Height = new GridLength(0);

            this.HandleLeds();

            cbActions.Focus();
        }

        /// <summary>
        /// Right-click resets the actions box to its "None" entry at index 0.
        /// </summary>
        private void cbActions_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            this.selectedBox = (ComboBox)sender;
            this.selectedBox.SelectedIndex = 0;
        }

        /// <summary>
        /// Opening the action list also switches the dialog into variable mode.
        /// </summary>
        private void cbActions_DropDownOpened(object sender, EventArgs e)
        {
            iSimVariable_MouseDown(null, null);
        }

        /// <summary>
        /// The first click isolates the selected device, ignoring index 0 "-", and turns red. The
        /// second click ends isolation, restarts the keyboard hook, turns green and resets the box
        /// to "-".
        /// </summary>
        private void bLockDevice_Click(object sender, RoutedEventArgs e)
        {
            if(this.isolatedJoystick == null)
            {
                if(cbJoysticks.SelectedIndex > 0)
                {
                    this.isolatedJoystick = cbJoysticks.SelectedItem.ToString();
                    this.bLockDevice.Foreground = new SolidColorBrush(Colors.Red);

                    if (this.isolatedJoystick.Equals("Keyboard"))
                    {
                        KeyboardHook.Start();
                    }
                    else
                    {
                        KeyboardHook.Stop();
                    }
                }
            }
            else
            {
                this.isolatedJoystick = null;
                KeyboardHook.Start();
                this.bLockDevice.Foreground = new SolidColorBrush(Colors.Green);
                this.cbJoysticks.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// A left click adds the selected device to the ignore list; a right click clears the whole
        /// list and turns the button orange.
        /// </summary>
        private void bIgnoreDevice_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if(e.ChangedButton == MouseButton.Left)
            {
                string currentDevice = this.cbJoysticks.SelectedItem.ToString();
                if (!this.ignoredDevices.Contains(currentDevice))
                {
                    this.ignoredDevices.Add(currentDevice);
                    this.bIgnoreDevice.Foreground = new SolidColorBrush(Colors.Red);
                }
            }

            if(e.ChangedButton == MouseButton.Right)
            {
                this.ignoredDevices.Clear();
                bIgnoreDevice.Foreground = new SolidColorBrush(Colors.Orange);
            }
        }

        /// <summary>
        /// Remembers the bound control in the ignore list and then unbinds it, so the next control
        /// that moves can bind instead. A right click empties the list.
        /// </summary>
        private void bIgnoreJoyControl_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ChangedButton == MouseButton.Left && tbJoyControl.Text != null && this.currentAxis != null)
            {
                if (tbJoyControl.Text.Length > 0)
                {
                    if (!this.ignoredAxis.Contains(this.currentAxis.Assigned))
                    {
                        this.ignoredAxis.Add(this.currentAxis.Assigned);
                        this.bIgnoreJoyControl.Foreground = new SolidColorBrush(Colors.Red);
                    }
                    this.currentAxis.Clear();
                    tbJoyControl.Text = "";
                }
            }

            if (e.ChangedButton == MouseButton.Right)
            {
                this.ignoredAxis.Clear();
                bIgnoreJoyControl.Foreground = new SolidColorBrush(Colors.Orange);
            }
        }

        /// <summary>
        /// Adds the device name on first use, then selects it and shows the bound control. The
        /// selection can raise CbJoysticks_SelectionChanged.
        /// </summary>
        private void SetAssignedBoxes(GlobalAxis refObj)
        {
            if(!cbJoysticks.Items.Contains(refObj.AssignedDevice))
            {
                cbJoysticks.Items.Add(refObj.AssignedDevice);
            }
            cbJoysticks.SelectedItem = refObj.AssignedDevice;

            tbJoyControl.Text = refObj.AssignedAxis;
        }

        /// <summary>
        /// Matches a device string to a MIDI device id. For a "# [n]" suffix, "Pad # [12]" gives a
        /// start of 4 + 3 = 7 and a length of 10 - 7 - 1 = 2, which is "12". "Mouse" matches only
        /// id -9999, and "WebAPI" matches any id of 0 or more.
        /// </summary>
        private bool IsMidiEventFromDevice(string deviceString, int deviceId)
        {
            if (deviceString != null)
            {
                if (deviceString.Contains("# [")) // regular
                {
                    int ptrStart = deviceString.IndexOf("# [") + 3;
                    int devId = int.Parse(deviceString.Substring(ptrStart, deviceString.Length - ptrStart - 1));
                    if (deviceId == devId)
                    {
                        return true;
                    }
                }
                else if (deviceString.Equals("Mouse")) // mouse
                {
                    if (deviceId == -9999)
                    {
                        return true;
                    }
                }
                else if (deviceString.Equals("WebAPI")) // webapi
                {
                    if (deviceId >= 0)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Unbinds the device control, while the target action or event stays selected.
        /// </summary>
        private void BClearJoyControl_Click(object sender, RoutedEventArgs e)
        {
            this.currentAxis.Clear();
            tbJoyControl.Text = "";
        }

        /// <summary>
        /// Starts locked; AddAxis_Loaded then sets the real value from the protection setting.
        /// </summary>
        private bool controlLock = true;

        /// <summary>
        /// Unlocks polling for the rest of this dialog's life; the button is hidden, so there is no
        /// way to lock again.
        /// </summary>
        private void bControlLock_Click(object sender, RoutedEventArgs e)
        {
            this.bControlLock.Visibility = Visibility.Collapsed;
            this.controlLock = false;
        }

        // implementation of custom labels
        private void ICustomLabel_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Custom label mode also makes the keyboard hook handler ignore keys, so typing the
            // label binds nothing.
            activeInput = INPUT_TYPE.CUSTOM_LABEL;
            this.HandleLeds();

            tbLabel.Focus();
        }

        /// <summary>
        /// Creates an axis if needed; a non-empty text becomes the label, and an empty text stores
        /// null.
        /// </summary>
        private void TbLabel_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (currentAxis == null)
            {
                currentAxis = new GlobalAxis(null, "");
            }

            if (tbLabel.Text != null && tbLabel.Text.Length > 0)
            {
                currentAxis.Label = tbLabel.Text;
            }
            else
            {
                if (tbLabel.Text != null && tbLabel.Text.Length > 0)
                {
                    currentAxis.Label = tbLabel.Text;
                }
                else
                {
                    currentAxis.Label = null;
                }
            }
        }

        /// <summary>
        /// Clearing the text already sets the label to null through TbLabel_TextChanged; this line
        /// sets it again directly.
        /// </summary>
        private void BClearLabel_Click(object sender, RoutedEventArgs e)
        {
            this.tbLabel.Text = "";
            currentAxis.Label = null;
        }

        /// <summary>
        /// Range boxes are read-only until double-clicked, so a stray keystroke cannot change them.
        /// </summary>
        private void tbValue_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            ((TextBox)sender).IsReadOnly = 
                false;
        }

        /// <summary>
        /// Return locks the box again and moves focus to the actions box; losing focus also locks
        /// it.
        /// </summary>
        private void tbValue_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Return)
            {
                ((TextBox)sender).IsReadOnly = true;
                this.cbActions.Focus();
            }
        }

        private void tbValue_LostFocus(object sender, RoutedEventArgs e)
        {
            ((TextBox)sender).IsReadOnly = true;
        }

        // Forbid useless entries
        private void tbValue_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Marking the event as handled stops the disallowed characters from reaching the box.
            e.Handled = _regex.IsMatch(e.Text); //prevent the input bad char   
        }

        /// <summary>
        /// Parses the min box straight into the axis. A lone "-" waits for more digits, and text
        /// that cannot be parsed clears the box.
        /// </summary>
        private void tbAxisMin_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                if (currentAxis == null || currentAxis.assignedAxis == null)
                {
                    return;
                }

                // A lone minus sign is the start of a negative number
                if (((TextBox)sender).Text.Equals("-"))
                {
                    return;
                }

                currentAxis.assignedAxis.MinValue = Double.Parse(((TextBox)sender).Text);

                UpdateMinMax();
            }
            catch
            {
                ((TextBox)sender).Text = "";
            }
        }

        /// <summary>
        /// Same handling as the min box, applied to MaxValue.
        /// </summary>
        private void tbAxisMax_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                if (currentAxis == null || currentAxis.assignedAxis == null)
                {
                    return;
                }

                // A lone minus sign is the start of a negative number
                if (((TextBox)sender).Text.Equals("-"))
                {
                    return;
                }

                currentAxis.assignedAxis.MaxValue = Double.Parse(((TextBox)sender).Text);

                UpdateMinMax();
            }
            catch
            {
                ((TextBox)sender).Text = "";
            }
        }

        /// <summary>
        /// Editing modes; only one is active at a time, and NONE means no mode has been chosen yet.
        /// </summary>
        private enum INPUT_TYPE
        {
            NONE, AXIS_VARIABLE, EVENT, COMBO_BUTTON, VIRTUAL_KEY, CUSTOM_LABEL
        };
    }
}
