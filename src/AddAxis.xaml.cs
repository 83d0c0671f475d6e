/*
 * A WPF dialog that captures one physical control (a DirectInput joystick axis, button or POV, an
 * XInput gamepad axis or button, a MIDI control message, or a keyboard key) and binds it to a
 * simulator action or event by building a GlobalAxis in currentAxis. A 10 ms WinForms timer polls
 * every listed device, and the first device reporting a change fills currentAxis and ends that
 * tick; only a tick with no joystick change goes on to drain MidiEvents from
 * MainWindow._InputEventQueue. Keys arrive separately through the static KeyboardHook.
 * activeInput, switched by the LED images, decides whether input feeds the main binding, the combo
 * (shift) key, the virtual key or nothing. The device lock, ignored devices and ignored controls
 * filter what polling sees, and the Add button hands the finished axis to OnAxisAdd and closes the
 * window.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using SharpDX.DirectInput;
using SharpDX.XInput;
using System.Windows.Forms;
using System.Threading;
using TormeLia.SimConnectDefinitions;
using TormeLia.Helpers;
using Imp.PortMidiDotNet;
using ComboBox = System.Windows.Controls.ComboBox;
using TextBox = System.Windows.Controls.TextBox;

namespace TormeLia
{
    public partial class AddAxis : Window
    {
        /// <summary>
        /// Signature of OnAxisAdd; the argument is the binding built in this dialog.
        /// </summary>
        public delegate void AddAxisDelegate(GlobalAxis _args);
        /// <summary>
        /// Raised only from bKeyAdd_Click, just before the window closes, and only when the binding
        /// has a target and either a joystick GUID or a MIDI channel.
        /// </summary>
        public event AddAxisDelegate OnAxisAdd;

        /// <summary>
        /// Which part of the dialog captured input is routed to; set by the LED image click
        /// handlers and shown by HandleLeds, which lights exactly one LED per value.
        /// </summary>
        private enum INPUT_TYPE
        {
            MAIN_AXIS = 0,
            EVENT_AXIS = 1,
            CUSTOM_LABEL = 2,
            COMBO_BUTTON = 3,
            VIRTUAL_KEY = 4,
        }

        /// <summary>
        /// Drives JoystickDefTimer_Tick every 10 ms from the constructor until Closing stops it.
        /// </summary>
        private System.Windows.Forms.Timer joystickDefTimer = null;
        /// <summary>
        /// The binding being built; stays null until the first captured input, event selection or
        /// label text creates it, so most handlers check for null first.
        /// </summary>
        private GlobalAxis currentAxis = null;
        /// <summary>
        /// Scratch axis used only to format a control's Assigned string for comparison with
        /// ignoredAxis, so the check never touches currentAxis.
        /// </summary>
        private GlobalAxis dummyAxis;
        /// <summary>
        /// Only created when Definitions.TrackDevices is set, which is why Closing checks it for
        /// null.
        /// </summary>
        private System.Windows.Forms.Timer logTimer = null;
        /// <summary>
        /// The combo box that a right click resets or that an EventTree selection is written into.
        /// </summary>
        private ComboBox selectedBox;
        /// <summary>
        /// Starts at MAIN_AXIS when the window loads.
        /// </summary>
        private INPUT_TYPE activeInput;
        /// <summary>
        /// Display text of the locked device, or null when all devices are polled; "Keyboard" locks
        /// to keys, and MIDI devices are matched by IsMidiEventFromDevice.
        /// </summary>
        private string isolatedJoystick;
        /// <summary>
        /// Filled with AddRange, so this list is separate from the caller's: adding or removing
        /// entries there does not change which devices are polled here.
        /// </summary>
        private List<ActiveJoystick> allJoysticks = new List<ActiveJoystick>();
        private List<MidiDeviceInfo> midiInputDevices = new List<MidiDeviceInfo>();
        /// <summary>
        /// Every distinct MIDI control seen while the dialog is open, matched with
        /// MidiEvent.Equals; a repeat message updates the stored entry instead of adding another.
        /// </summary>
        private List<MidiEvent> midiEventList = new List<MidiEvent>();
        /// <summary>
        /// Assigned strings of controls the user chose to skip; compared against dummyAxis.Assigned
        /// on every change.
        /// </summary>
        private List<String> ignoredAxis = new List<string>();
        /// <summary>
        /// Device display strings to skip; joysticks are matched on DisplayText and MIDI through
        /// IsMidiEventFromDevice.
        /// </summary>
        private List<String> ignoredDevices = new List<string>();

        /// <summary>
        /// Polling starts here rather than in Loaded, so device capture runs as soon as the
        /// window's message loop does.
        /// </summary>
        public AddAxis(List<ActiveJoystick> allJoysticks, List<MidiDeviceInfo> midiInputDevices)
        {
            InitializeComponent();

            // Loaded fills the combo boxes and starts the keyboard hook; Closing saves the
            // position and tears down the handler and timers.
            Loaded += AddAxis_Loaded;
            Closing += AddAxis_Closing;

            this.allJoysticks.AddRange(allJoysticks);
            this.midiInputDevices.AddRange(midiInputDevices);

            joystickDefTimer = new System.Windows.Forms.Timer();
            joystickDefTimer.Interval = 10;
            joystickDefTimer.Tick += JoystickDefTimer_Tick;
            joystickDefTimer.Start();

            // With device tracking on, each device's state string is written to the log once a
            // second.
            if (Definitions.TrackDevices)
            {
                logTimer = new System.Windows.Forms.Timer();
                logTimer.Interval = 1000;
                logTimer.Tick += LogTimer_Tick;
                logTimer.Start();
            }

            // Created once and reused by every ignore check, each of which calls Clear before
            // filling it.
            dummyAxis = new GlobalAxis();

        }

        /// <summary>
        /// Restores the saved window position, centring on the owner if reading the settings fails,
        /// then fills the action list with a "None" entry followed by all axis definitions, the
        /// event list with a NONE placeholder and the device list with "-" and "Keyboard".
        /// </summary>
        private void AddAxis_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                WindowStartupLocation = WindowStartupLocation.Manual;
                Left = Properties.Settings.Default.AddAxisWindowLocationLeft;
                Top = Properties.Settings.Default.AddAxisWindowLocationTop;
            }
            catch
            {
                WindowStartupLocation = WindowStartupLocation.CenterOwner;
            }
            // 530 with the trigger row collapsed is the main-axis layout; the event and
            // virtual-key modes switch to 620 with a 90-high trigger row.
            mainGrid.Height = 530;
            rowTrigger.Height = new GridLength(0);
            // The "None" entry has a null assignedAxis, so choosing it in
            // CbActions_SelectionChanged removes the target from currentAxis.
            GlobalAxis gen = new GlobalAxis(null, "", Guid.Empty, "", -1, -1, -1, null, 1, null);
            gen.Action = "None";
            this.cbActions.Items.Add(gen);
            foreach (GlobalAxis globalAxis in Definitions.Instance.axisDefinitions)
            {
                this.cbActions.Items.Add(globalAxis);
            }
            cbEvents.Items.Add(new FlightSimEvent("NONE", "NONE", "None"));
            this.cbJoysticks.Items.Clear();
            // Index 0 is "-", which bLockDevice_Click treats as no device because it only locks
            // when SelectedIndex is greater than 0.
            this.cbJoysticks.Items.Add("-");
            this.cbJoysticks.Items.Add("Keyboard");

            // KeyboardHook is used statically, so the handler added here stays attached until
            // Closing removes it.
            KeyboardHook.Start();
            KeyboardHook.OnKeyAction += KeyboardHook_OnKeyAction;

            // This raises CbJoysticks_SelectionChanged, which does nothing yet because currentAxis
            // is still null.
            this.cbJoysticks.SelectedIndex = 0;
            this.activeInput = INPUT_TYPE.MAIN_AXIS;
            this.HandleLeds();

        }

        /// <summary>
        /// The settings save is wrapped so a failure there cannot skip the unhooking and timer
        /// stops that follow.
        /// </summary>
        private void AddAxis_Closing(object sender, CancelEventArgs e)
        {
            try
            {
                Properties.Settings.Default.AddAxisWindowLocationLeft = Left;
                Properties.Settings.Default.AddAxisWindowLocationTop = Top;
                Properties.Settings.Default.Save();
            }
            catch
            {
                //whatever happens, be sure any other code executes
            }

            // Without this, the static hook would keep a reference to the closed window and keep
            // calling its key handler.
            KeyboardHook.OnKeyAction -= KeyboardHook_OnKeyAction;
            if (this.logTimer != null)
                this.logTimer.Stop();
            this.joystickDefTimer.Stop();
        }

        /// <summary>
        /// Runs every 10 ms. Devices are visited in list order, and the first one that yields a
        /// pressed combo button, a held POV or a changed, non-ignored axis writes into currentAxis
        /// and returns, so one control is captured per tick. A device whose read throws is skipped.
        /// Only when no joystick or gamepad captured anything are queued MIDI events drained and
        /// applied.
        /// </summary>
        private void JoystickDefTimer_Tick(object sender, EventArgs e)
        {

            // The combo branches below dereference combinedKey without a null check, so it is
            // created here whenever combo mode has a binding to attach it to.
            if (this.activeInput == INPUT_TYPE.COMBO_BUTTON && currentAxis != null && currentAxis.combinedKey == null)
                currentAxis.combinedKey = new GlobalHotkey(true);

            foreach (ActiveJoystick activeJoystick in this.allJoysticks)
            {
                // When a device is locked only the entry whose DisplayText matches is polled; an
                // ignored device is skipped even when it is the locked one.
                if (this.isolatedJoystick == null || activeJoystick.DisplayText.Equals(this.isolatedJoystick))
                {
                    if (this.ignoredDevices.Contains(activeJoystick.DisplayText))
                        continue;

                    if (activeJoystick.joystick != null)
                    {
                        try
                        {
                            // Exceptions from reading or interpreting this device land in the
                            // catch below, which moves on to the next device.
                            JoystickState state = new JoystickState();
                            activeJoystick.joystick.GetCurrentState(ref state);

                            if (this.activeInput == INPUT_TYPE.COMBO_BUTTON && currentAxis != null)
                            {
                                // Only buttons whose state changed since the previous read are
                                // considered, and of those only ones now down, so releasing a
                                // button never assigns it.
                                int[] buttons = activeJoystick.GetChangedButtons(state).ToArray();
                                foreach (int i in buttons)
                                {
                                    if (state.Buttons[i])
                                    {
                                        // A key still NONE is unregistered before being reused. A
                                        // key of another type (keyboard, MIDI) is cleared so its
                                        // old binding doesn't mix with the joystick one.
                                        if (currentAxis.combinedKey.ButtonType == BUTTON_TYPE.NONE)
                                            currentAxis.combinedKey.Unregister();

                                        // Clearing a key of another type first keeps an earlier
                                        // keyboard or MIDI combo from mixing with the joystick
                                        // button.
                                        if (currentAxis.combinedKey.ButtonType != BUTTON_TYPE.JOYSTICK)
                                            currentAxis.combinedKey.Clear();

                                        currentAxis.combinedKey.SetJoystick(activeJoystick.joystick.Information.InstanceGuid,
                                            activeJoystick.joystick.Information.InstanceName, i);
                                        this.tbShiftJoyControl.Text = currentAxis.combinedKey.Assigned;
                                        return;
                                    }
                                }
                                // Unlike buttons, any POV that is not centred is taken, even one
                                // held since before combo mode began.
                                for (int i = 0; i < activeJoystick.joystick.Capabilities.PovCount; i++)
                                {
                                    int val = state.PointOfViewControllers[i];
                                    // DirectInput reports a centred hat as -1 and a direction in
                                    // hundredths of a degree, so holding right gives 9000, which
                                    // is stored with the POV index.
                                    if (val >= 0)
                                    {
                                        if (currentAxis.combinedKey.ButtonType == BUTTON_TYPE.NONE)
                                            currentAxis.combinedKey.Unregister();

                                        if (currentAxis.combinedKey.ButtonType != BUTTON_TYPE.JOYSTICK)
                                            currentAxis.combinedKey.Clear();

                                        currentAxis.combinedKey.SetJoystick(activeJoystick.joystick.Information.InstanceGuid,
                                            activeJoystick.joystick.Information.InstanceName, i, val);
                                        this.tbShiftJoyControl.Text = currentAxis.combinedKey.Assigned;
                                        return;
                                    }

                                }
                            }

                            // Returns null when no axis changed; the second argument tells it
                            // whether a device is locked.
                            AxisValue dix = activeJoystick.GetChangedAxis(state, (this.isolatedJoystick != null));
                            if (dix != null)
                            {

                                // The ignore check only runs when something is ignored; a match
                                // uses continue, so the next device still gets polled this tick.
                                if (this.ignoredAxis.Count > 0)
                                {
                                    this.dummyAxis.Clear();
                                    this.dummyAxis.SetJoystick(activeJoystick.joystick.Information.InstanceGuid, activeJoystick.joystick.Information.InstanceName, dix.property);
                                    if (this.ignoredAxis.Contains(this.dummyAxis.Assigned))
                                        continue;
                                }

                                // The first capture clones the selected action with CloneToEmpty;
                                // later captures re-clone only its axis with a 0/32767/65535
                                // min/centre/max device range and copy that axis's label into
                                // Action.
                                if (this.cbActions.SelectedItem != null)
                                {
                                    GlobalAxis del = (GlobalAxis)this.cbActions.SelectedItem;
                                    if (this.currentAxis == null)
                                        this.currentAxis = del.CloneToEmpty();

                                    else if (del.assignedAxis != null)
                                    {

                                        this.currentAxis.assignedAxis = del.assignedAxis.CloneTo(0, 32767, 65535);
                                        this.currentAxis.Action = this.currentAxis.assignedAxis.Label;
                                    }
                                }
                                // A selected event replaces whatever target the action step set;
                                // the two selection handlers normally clear each other, so usually
                                // only one of these blocks applies.
                                if (this.cbEvents.SelectedItem != null)
                                {
                                    FlightSimEvent evt = (FlightSimEvent)this.cbEvents.SelectedItem;
                                    FlightSimAxis evtx = new FlightSimAxis(evt.SimulatorEventName, evt.SimulatorEventName, evt.MinValue, evt.MaxValue);
                                    if (this.currentAxis == null)
                                        this.currentAxis = new GlobalAxis(evtx, "", Guid.Empty, "", -1, -1, -1, null, 1, null);

                                    else
                                    {

                                        this.currentAxis.assignedAxis = evtx;
                                        this.currentAxis.Action = evtx.Label;
                                    }
                                }
                                // With neither an action nor an event, the binding still records
                                // the device and control, but bKeyAdd_Click will not accept it
                                // until it has a target.
                                if (this.currentAxis == null)
                                {
                                    this.currentAxis = new GlobalAxis(null, "", Guid.Empty, "", -1, -1, -1, null, 1, null);
                                }

                                if (this.currentAxis != null)
                                {
                                    // The device is applied after the target, since the steps
                                    // above may have just created currentAxis.
                                    this.currentAxis.SetJoystick(activeJoystick.joystick.Information.InstanceGuid,
                                        activeJoystick.joystick.Information.InstanceName, dix.property);
                                    this.SetAssignedBoxes(this.currentAxis);

                                }
                                // Ending the tick here means queued MIDI events wait until a tick
                                // in which no joystick axis moved.
                                return;
                            }
                        }
                        catch
                        {
                            //It's a widdle bitty device hissy fit of some kind. Forget about that one
                            continue;
                        }
                    }
                    else if (activeJoystick.gamepad != null)
                    {
                        // XInput gamepad branch; a failed state read skips this device for the
                        // tick.
                        State state;
                        try
                        {
                            state = activeJoystick.gamepad.GetState();
                        }
                        catch
                        {
                            continue;
                        }
                        if (this.activeInput == INPUT_TYPE.COMBO_BUTTON && currentAxis != null)
                        {
                            // GetPressedButtons returns every button held now, not only changed
                            // ones, and the first is taken. The gamepad is identified by
                            // gamePadGuid and DisplayText instead of DirectInput instance
                            // information.
                            int[] buttons = activeJoystick.GetPressedButtons(state.Gamepad).ToArray();
                            foreach (int i in buttons)
                            {
                                if (currentAxis.combinedKey.ButtonType == BUTTON_TYPE.NONE)
                                    currentAxis.combinedKey.Unregister();

                                if (currentAxis.combinedKey.ButtonType != BUTTON_TYPE.JOYSTICK)
                                    currentAxis.combinedKey.Clear();

                                currentAxis.combinedKey.SetJoystick(activeJoystick.gamePadGuid, activeJoystick.DisplayText, i);
                                this.tbShiftJoyControl.Text = currentAxis.combinedKey.Assigned;
                                return;
                            }
                        }
                        // Same flow as the DirectInput branch: ignore check, target from the
                        // action or event, then the device and axis are written.
                        AxisValue jix = activeJoystick.GetChangedAxis(state.Gamepad);
                        if (jix != null)
                        {
                            if (this.ignoredAxis.Count > 0)
                            {
                                this.dummyAxis.Clear();
                                this.dummyAxis.SetJoystick(activeJoystick.gamePadGuid, activeJoystick.DisplayText, jix.property);
                                if (this.ignoredAxis.Contains(this.dummyAxis.Assigned))
                                    continue;
                            }
                            if (this.cbActions.SelectedItem != null)
                            {
                                GlobalAxis del = (GlobalAxis)this.cbActions.SelectedItem;
                                if (this.currentAxis == null)
                                    this.currentAxis = del.CloneToEmpty();

                                else if (del.assignedAxis != null)
                                {
                                    
                                    // Same 0/32767/65535 device range as for DirectInput axes.
                                    this.currentAxis.assignedAxis = del.assignedAxis.CloneTo(0, 32767, 65535);
                                    this.currentAxis.Action = this.currentAxis.assignedAxis.Label;

                                }
                            }
                            if (this.cbEvents.SelectedItem != null)
                            {
                                FlightSimEvent evt = (FlightSimEvent)this.cbEvents.SelectedItem;
                                FlightSimAxis evtx = new FlightSimAxis(evt.SimulatorEventName, evt.SimulatorEventName, evt.MinValue, evt.MaxValue);
                                if (this.currentAxis == null)
                                    this.currentAxis = new GlobalAxis(evtx, "", Guid.Empty, "", -1, -1, -1, null, 1, null);

                                else
                                {
                                    currentAxis.assignedAxis = evtx;
                                    this.currentAxis.Action = evtx.Label;

                                }
                            }
                            if (this.currentAxis == null)
                            {
                                this.currentAxis = new GlobalAxis(null, "", Guid.Empty, "", -1, -1, -1, null, 1, null);
                            }

                            if (this.currentAxis != null)
                            {
                                this.currentAxis.SetJoystick(activeJoystick.gamePadGuid, activeJoystick.DisplayText, jix.property);
                                this.SetAssignedBoxes(this.currentAxis);

                            }
                            return;
                        }
                    }
                }
            }
            // Empties the whole shared queue each time it is reached; non-MIDI entries are
            // dequeued and dropped, and only NOTE_CC events are used.
            InputEvent thingy = null;
            while (MainWindow._InputEventQueue.TryDequeue(out thingy))
            {
                if (thingy is MidiEvent)
                {
                    MidiEvent evt = (MidiEvent)thingy;
                    // While locked, only events whose device id matches the locked device string
                    // are used.
                    if (this.isolatedJoystick == null || this.IsMidiEventFromDevice(this.isolatedJoystick, evt.deviceId))
                    {
                        if (evt.eventType == MidiEventType.NOTE_CC)
                        {
                            bool doIgnore = false;
                            foreach (string str in ignoredDevices)
                            {
                                if (this.IsMidiEventFromDevice(str, evt.deviceId))
                                {
                                    doIgnore = true;
                                    break;
                                }
                            }
                            if (doIgnore == false)
                            {
                                // After a match, evt refers to the stored entry, so the ignore
                                // check and binding below use the updated shared object.
                                bool foundInCurrentList = false;
                                foreach (MidiEvent device in midiEventList)
                                {
                                    if (device.Equals(evt))
                                    {
                                        foundInCurrentList = true;
                                        device.Update(evt);
                                        evt = device;
                                        break;
                                    }

                                }
                                if (!foundInCurrentList)
                                {
                                    midiEventList.Add(evt);
                                }

                                // Unlike the joystick branches, continue here moves on to the next
                                // queued event.
                                if (this.ignoredAxis.Count > 0)
                                {
                                    this.dummyAxis.Clear();
                                    this.dummyAxis.SetMidiEvent(evt.deviceId, evt.midiChannel, evt.eventId);
                                    if (this.ignoredAxis.Contains(this.dummyAxis.Assigned))
                                        continue;
                                }

                                // In combo mode the MIDI control becomes the combined key with its
                                // encoder type; combinedKey exists because the start of the tick
                                // created it whenever currentAxis is set.
                                if (this.activeInput == INPUT_TYPE.COMBO_BUTTON)
                                {
                                    if (this.currentAxis != null)
                                    {
                                        this.currentAxis.combinedKey.SetMidiEvent(evt.deviceId, evt.midiChannel, evt.eventId, evt.encoderType, false);
                                        this.tbShiftJoyControl.Text = currentAxis.combinedKey.Assigned;
                                    }
                                }
                                else if (this.cbActions.SelectedItem != null)
                                {
                                    GlobalAxis del = (GlobalAxis)this.cbActions.SelectedItem;
                                    if (this.currentAxis == null)
                                        this.currentAxis = del.CloneToEmpty();

                                    else
                                    {
                                        if (del.assignedAxis != null)
                                        {
                                            this.currentAxis.assignedAxis = del.assignedAxis.CloneTo(0, 63, 127);
                                            this.currentAxis.Action = this.currentAxis.assignedAxis.Label;
                                        }
                                        this.currentAxis.SetMidiEvent(evt.deviceId, evt.midiChannel, evt.eventId);
                                    }
                                    this.SetAssignedBoxes(currentAxis);
                                }
                                else if (this.cbEvents.SelectedItem != null)
                                {
                                    FlightSimEvent evt_ = (FlightSimEvent)this.cbEvents.SelectedItem;
                                    FlightSimAxis evtx = new FlightSimAxis(evt_.SimulatorEventName, evt_.SimulatorEventName, evt_.MinValue, evt_.MaxValue);
                                    if (this.currentAxis == null)
                                        this.currentAxis = new GlobalAxis(evtx, "", Guid.Empty, "", -1, -1, -1, null, 1, null);

                                    else
                                    {
                                        this.currentAxis.assignedAxis = evtx.CloneTo(0, 63, 127);
                                        this.currentAxis.Action = evtx.Label;
                                        this.currentAxis.SetMidiEvent(evt.deviceId, evt.midiChannel, evt.eventId);
                                    }
                                    this.SetAssignedBoxes(currentAxis);

                                }
                                else
                                {

                                    // With no target chosen the control is bound to a "Dummy" axis
                                    // with a 0/63/127 range and no deadzone; that axis is
                                    // non-null, so the binding can be added as it is.
                                    if (this.currentAxis == null)
                                        this.currentAxis = new GlobalAxis(null, "", Guid.Empty, "", -1, -1, -1, null, 1, null);

                                    this.currentAxis.SetMidiEvent(evt.deviceId, evt.midiChannel, evt.eventId);
                                    if (this.currentAxis.assignedAxis == null)
                                        this.currentAxis.assignedAxis = new FlightSimAxis("Dummy", null, 0, 1d);
                                    this.currentAxis.assignedAxis.deadzone = 0;
                                    this.currentAxis.assignedAxis.deviceMin = 0;
                                    this.currentAxis.assignedAxis.deviceCenter = 63;
                                    this.currentAxis.assignedAxis.deviceMax = 127;

                                    this.SetAssignedBoxes(currentAxis);
                                }
                            }

                        }
                    }
                }
            }
        }

        /// <summary>
        /// Cancel only closes, so OnAxisAdd is not raised; Closing still performs the cleanup.
        /// </summary>
        private void bCancelKeyMod_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// The binding is accepted only with a target and with either a non-empty joystick GUID or
        /// a MIDI channel of 0 or more; otherwise the click does nothing and the window stays open.
        /// </summary>
        private void bKeyAdd_Click(object sender, RoutedEventArgs e)
        {
            if (this.currentAxis != null && this.currentAxis.assignedAxis != null &&
                (!this.currentAxis.joystickGuid.Equals(Guid.Empty) || this.currentAxis.midiChannel >= 0))
            {
                // Copied before raising the event so subscribers receive the trigger settings
                // chosen in the dialog.
                this.SetRadioButtonsToAxis();
                if (this.OnAxisAdd != null)
                    this.OnAxisAdd(this.currentAxis);

                this.Close();
            }
        }

        /// <summary>
        /// Expects currentAxis.assignedAxis to be non-null, which bKeyAdd_Click checks. Within each
        /// group the last checked button in this order wins, and a group with nothing checked
        /// leaves its field unchanged; rbNone also resets the repeat mode, which a checked repeat
        /// button then overrides.
        /// </summary>
        private void SetRadioButtonsToAxis()
        {
            if (this.rbNone.IsChecked.Value)
            {
                this.currentAxis.assignedAxis.triggerDir = TRIGGER_DIRECTION.NONE;
                this.currentAxis.assignedAxis.triggerRepeat = TRIGGER_REPEAT.NONE;
            }
            if (this.rbBoth.IsChecked.Value)
                this.currentAxis.assignedAxis.triggerDir = TRIGGER_DIRECTION.BOTH;
            if (this.rbUp.IsChecked.Value)
                this.currentAxis.assignedAxis.triggerDir = TRIGGER_DIRECTION.UP;
            if (this.rbDown.IsChecked.Value)
                this.currentAxis.assignedAxis.triggerDir = TRIGGER_DIRECTION.DOWN;

            if (this.rbRepeatOff.IsChecked.Value)
                this.currentAxis.assignedAxis.triggerRepeat = TRIGGER_REPEAT.NONE;
            if (this.rbRepeatSlow.IsChecked.Value)
                this.currentAxis.assignedAxis.triggerRepeat = TRIGGER_REPEAT.SLOW;
            if (this.rbRepeatMedium.IsChecked.Value)
                this.currentAxis.assignedAxis.triggerRepeat = TRIGGER_REPEAT.MEDIUM;
            if (this.rbRepeatFast.IsChecked.Value)
                this.currentAxis.assignedAxis.triggerRepeat = TRIGGER_REPEAT.FAST;
            if (this.rbRepeatProgressive.IsChecked.Value)
                this.currentAxis.assignedAxis.triggerRepeat = TRIGGER_REPEAT.PROGRESSIVE;

            if (this.rbMomentary.IsChecked.Value)
                this.currentAxis.assignedAxis.momentary = true;
            if (this.rbToggle.IsChecked.Value)
                this.currentAxis.assignedAxis.momentary = false;

            if (this.rbContinuously.IsChecked.Value)
                this.currentAxis.assignedAxis.onChangeOnly = false;
            if (this.rbOnChange.IsChecked.Value)
                this.currentAxis.assignedAxis.onChangeOnly = true;
        }
        /// <summary>
        /// Picking an action rebuilds the target: null for the "None" entry, a 0/63/127 clone when
        /// a MIDI channel is bound, otherwise a plain Clone. It then collapses the trigger row and
        /// clears the event and virtual-key boxes so only one kind of target is shown.
        /// </summary>
        private void CbActions_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (this.currentAxis != null && this.cbActions.SelectedItem != null)
            {
                GlobalAxis gen = (GlobalAxis)this.cbActions.SelectedItem;
                if (gen.assignedAxis == null) 
                    this.currentAxis.assignedAxis = null;

                else
                {
                    if (currentAxis.midiChannel >= 0)
                    {
                        this.currentAxis.assignedAxis = gen.assignedAxis.CloneTo(0, 63, 127);
                    }
                    else
                    {
                        this.currentAxis.assignedAxis = gen.assignedAxis.Clone();
                    }

                    this.currentAxis.Action = this.currentAxis.assignedAxis.Label;


                }
                this.mainGrid.Height = 530;
                this.rowTrigger.Height = new GridLength(0);

            }
            this.cbEvents.SelectedItem = null;
            this.cbEvents.ToolTip = null;
            this.cbEvents.Text = "";
            this.tbVirtualKey.Text = "";
        }
        /// <summary>
        /// Picking an event creates currentAxis if needed and gives it a 0/63/127 target when a
        /// MIDI device is bound, otherwise the event axis itself. It opens the trigger row, then
        /// clears the action box and virtual-key text.
        /// </summary>
        private void CbEvents_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (this.cbEvents.SelectedItem != null)
            {
                FlightSimEvent fse = (FlightSimEvent)this.cbEvents.SelectedItem;
                FlightSimAxis evtx = new FlightSimAxis(fse.SimulatorEventName, fse.SimulatorEventName, fse.MinValue, fse.MaxValue);
                if (this.currentAxis == null)
                    this.currentAxis = new GlobalAxis(evtx, "", Guid.Empty, "", -1, -1, -1, null, 1, null);

                if (currentAxis.midiDeviceId >= 0)
                {
                    this.currentAxis.assignedAxis = evtx.CloneTo(0, 63, 127);
                }
                else
                {
                    this.currentAxis.assignedAxis = evtx;
                }
                
                this.currentAxis.Action = evtx.Label;
                this.cbEvents.ToolTip = evtx.Label;

                this.mainGrid.Height = 620;
                this.rowTrigger.Height = new GridLength(90);

            }
            this.cbActions.SelectedItem = null;
            this.cbActions.Text = "";
            this.tbVirtualKey.Text = "";
        }
        /// <summary>
        /// Dropping the combined key is enough to clear it; the next combo-mode timer tick
        /// recreates an empty one.
        /// </summary>
        private void BClearCombo_Click(object sender, RoutedEventArgs e)
        {
            if (currentAxis != null)
                currentAxis.combinedKey = null;
            this.tbShiftJoyControl.Text = "None";
        }
        /// <summary>
        /// Entries without a DirectInput joystick throw on the state read and are logged with the
        /// exception message instead of a state string.
        /// </summary>
        private void LogTimer_Tick(object sender, EventArgs e)
        {
            foreach (ActiveJoystick activeJoystick in this.allJoysticks)
            {
                try
                {
                    JoystickState state = new JoystickState();
                    activeJoystick.joystick.GetCurrentState(ref state);
                    Definitions.Instance.logIt(activeJoystick.StateString);
                }
                catch (Exception ex)
                {
                    Definitions.Instance.logIt(activeJoystick.DisplayText + " Ex: " + ex.Message);
                }
            }
        }
        /// <summary>
        /// Right click resets the box to index 0, the "None" placeholder, which also runs that
        /// box's selection handler.
        /// </summary>
        private void CbKeyEvt_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            this.selectedBox = (ComboBox)sender;
            this.selectedBox.SelectedIndex = 0;
        }

        /// <summary>
        /// Left empty; the tree dialog is modal, so nothing has to happen when it closes.
        /// </summary>
        private void EventTree_Closed(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Finds the event in the shared list that matches the tree selection. Scripts get a -16384
        /// to 16384 range, written onto the shared list object so it stays for later uses. The
        /// event is added to selectedBox if missing and then selected, which runs that box's
        /// selection handler.
        /// </summary>
        private void EventTree_OnItemSelected(EventTreeSelection _args)
        {

            foreach (FlightSimEvent evt in FlightSimEventList.Instance.simEvents)
            {

                if (_args.EqualsEvent(evt))
                {
                    if (Definitions.Instance.IsScript(evt.SimulatorEventName))
                    {
                        evt.MinValue = -16384;
                        evt.MaxValue = 16384;
                    }

                    if (!this.selectedBox.Items.Contains(evt))
                    {
                        this.selectedBox.Items.Add(evt);
                    }
                    this.selectedBox.SelectedItem = evt;
                    return;
                }
            }
        }
        /// <summary>
        /// The checkbox only takes effect when a combined key exists; otherwise it is reset so it
        /// never shows a setting that was not stored.
        /// </summary>
        private void CbShiftToggle_Click(object sender, RoutedEventArgs e)
        {
            if (currentAxis != null && currentAxis.combinedKey != null)
            {
                currentAxis.combinedKey.comboIsToggle = this.cbShiftToggle.IsChecked.Value;
            }
            else
            {
                this.cbShiftToggle.IsChecked = false;
            }
        }
        /// <summary>
        /// Same rule as the toggle checkbox: without a combined key the check is undone.
        /// </summary>
        private void CbShiftSuppress_Click(object sender, RoutedEventArgs e)
        {
            if (currentAxis != null && currentAxis.combinedKey != null)
            {
                currentAxis.combinedKey.comboSuppressesEvent = this.cbShiftSuppress.IsChecked.Value;
            }
            else
            {
                this.cbShiftSuppress.IsChecked = false;
            }
        }


        /// <summary>
        /// The normal drop-down is closed at once and the modal EventTree dialog is used to choose
        /// instead, with its result written into selectedBox.
        /// </summary>
        private void CbEvents_DropDownOpened(object sender, EventArgs e)
        {
            this.cbEvents.IsDropDownOpen = false;
            this.selectedBox = (ComboBox)sender;
            EventTree tree = new EventTree(null, false, false, false, false, true);
            tree.OnItemSelected += EventTree_OnItemSelected;
            tree.Closed += EventTree_Closed;
            tree.Owner = this;
            tree.ShowDialog();
        }

        /// <summary>
        /// Switches capture to the combo key; the next timer tick creates combinedKey if a binding
        /// exists.
        /// </summary>
        private void ICombo_MouseDown(object sender, MouseButtonEventArgs e)
        {
            activeInput = INPUT_TYPE.COMBO_BUTTON;
            this.HandleLeds();
            this.tbShiftJoyControl.Focus();
        }
        /// <summary>
        /// Builds a new bitmap on every call; OnLoad reads the whole file during EndInit instead of
        /// when it is first drawn.
        /// </summary>
        private void HandleLed(Image img, bool val)
        {
            if (val == true)
            {
                BitmapImage img1 = new BitmapImage();
                img1.BeginInit();
                img1.UriSource = new Uri(Definitions.iconLedOn);
                img1.CacheOption = BitmapCacheOption.OnLoad;
                img1.EndInit();
                img.Source = img1;
            }
            else
            {
                BitmapImage img2 = new BitmapImage();
                img2.BeginInit();
                img2.UriSource = new Uri(Definitions.iconDisConnected);
                img2.CacheOption = BitmapCacheOption.OnLoad;
                img2.EndInit();
                img.Source = img2;
            }
        }
        /// <summary>
        /// Keys are ignored in custom-label mode, so typing a label never binds keys, and while any
        /// device other than "Keyboard" is locked.
        /// </summary>
        private void KeyboardHook_OnKeyAction(KeyArgs _args)
        {
            if (this.activeInput == INPUT_TYPE.CUSTOM_LABEL)
                return;

            if (this.isolatedJoystick != null && !this.isolatedJoystick.Equals("Keyboard"))
                return;

            if (activeInput == INPUT_TYPE.VIRTUAL_KEY)
            {
                // Virtual-key mode creates the binding and a momentary "Virtual Key" target with
                // no deadzone the first time a key arrives.
                if (this.currentAxis == null)
                    this.currentAxis = new GlobalAxis(null, "", Guid.Empty, "", -1, -1, -1, null, 1, null);

                if (currentAxis.assignedAxis == null)
                {
                    currentAxis.assignedAxis = new FlightSimAxis("Virtual Key", null, 0, 1d);
                    currentAxis.assignedAxis.momentary = true;
                    currentAxis.assignedAxis.deadzone = 0;
                }
                // Only the listed keys are added as modifiers; every other key, including the
                // right Shift and right Control keys, is added as a regular key.
                switch ((Keys)_args.key)
                {
                    case Keys.LShiftKey:
                    case Keys.LControlKey:
                    case Keys.LMenu:
                    case Keys.RMenu:
                    case Keys.Alt:
                        currentAxis.assignedAxis.AddVirtualModifier(_args);
                        break;
                    default:
                        currentAxis.assignedAxis.AddVirtualKey(_args);
                        break;
                }
                this.currentAxis.Action = this.currentAxis.assignedAxis.AssignedVirtualKey;
                this.tbVirtualKey.Text = this.currentAxis.assignedAxis.AssignedVirtualKey;
            }
            else if (activeInput == INPUT_TYPE.COMBO_BUTTON && currentAxis != null)
            {
                // In combo mode any earlier binding is cleared before the key is stored, so a key
                // always replaces a button or MIDI combo.
                if (currentAxis.combinedKey == null)
                    currentAxis.combinedKey = new GlobalHotkey(true);

                GlobalHotkey hk = currentAxis.combinedKey;
                if (hk.ButtonType != BUTTON_TYPE.NONE)
                    hk.Clear();
                hk.SetKey((Keys)_args.key);
                this.tbShiftJoyControl.Text = hk.Assigned;
            }
        }
        /// <summary>
        /// In the two axis modes, picking a device other than the one already bound discards the
        /// captured control. SetAssignedBoxes selects the bound device itself, so the names match
        /// and nothing is cleared.
        /// </summary>
        private void CbJoysticks_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (cbJoysticks.SelectedItem != null && this.currentAxis != null)
            {
                if ((activeInput == INPUT_TYPE.MAIN_AXIS) || (activeInput == INPUT_TYPE.EVENT_AXIS))
                {
                    if (!this.currentAxis.AssignedDevice.Equals(cbJoysticks.SelectedItem.ToString()))
                    {
                        this.currentAxis.Clear();
                        this.tbJoyControl.Text = "";
                    }
                }
            }
        }

        /// <summary>
        /// Closing the list resets the lock and then runs the lock button logic, so choosing a
        /// device locks onto it, while choosing "-" at index 0 leaves everything unlocked.
        /// </summary>
        private void cbJoysticks_DropDownClosed(object sender, EventArgs e)
        {
            this.isolatedJoystick = null;
            KeyboardHook.Start();
            bLockDevice_Click(null, null);
        }

        /// <summary>
        /// The tooltip mirrors the text so long assignments stay readable, but a "none" placeholder
        /// never replaces the previous tooltip.
        /// </summary>
        private void TbKey_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox tbKey = (TextBox)sender;
            if (!string.IsNullOrEmpty(tbKey.Text) && !tbKey.Text.ToLower().Equals("none"))
                tbKey.ToolTip = tbKey.Text;
        }
        /// <summary>
        /// Virtual keys come only from the keyboard, so "Keyboard" is selected in the device list.
        /// The trigger row opens and the action and event selections are cleared, since the virtual
        /// key becomes the target.
        /// </summary>
        private void IVirtualKey_MouseDown(object sender, MouseButtonEventArgs e)
        {
            this.activeInput = INPUT_TYPE.VIRTUAL_KEY;
            this.cbJoysticks.SelectedItem = "Keyboard";
            this.HandleLeds();
            this.tbVirtualKey.Focus();
            this.mainGrid.Height = 620;
            this.rowTrigger.Height = new GridLength(90);
            this.cbEvents.SelectedItem = null;
            this.cbEvents.Text = "";
            this.cbActions.SelectedItem = null;
            this.cbActions.Text = "";
        }
        /// <summary>
        /// Exactly one LED is lit, the one whose mode equals activeInput.
        /// </summary>
        private void HandleLeds()
        {
            
            this.HandleLed(this.iSimVariable, this.activeInput == INPUT_TYPE.MAIN_AXIS);
            this.HandleLed(this.iSimEvent, this.activeInput == INPUT_TYPE.EVENT_AXIS);
            this.HandleLed(this.iCombo, this.activeInput == INPUT_TYPE.COMBO_BUTTON);
            this.HandleLed(this.iVirtualKey, this.activeInput == INPUT_TYPE.VIRTUAL_KEY);
            this.HandleLed(this.iCustomLabel, this.activeInput == INPUT_TYPE.CUSTOM_LABEL);
        }
        /// <summary>
        /// Only the virtual key on the target is cleared; the target and bound device stay.
        /// </summary>
        private void BClearVirtual_Click(object sender, RoutedEventArgs e)
        {
            if (this.currentAxis != null && this.currentAxis.assignedAxis != null)
            {

                this.currentAxis.assignedAxis.ClearVirtualKey();
            }
            this.tbVirtualKey.Text = "None";
        }
        /// <summary>
        /// Event mode shows the trigger row, which is only hidden again in main-axis mode or when
        /// an action is picked.
        /// </summary>
        private void iSimEvent_MouseDown(object sender, MouseButtonEventArgs e)
        {
            this.activeInput = INPUT_TYPE.EVENT_AXIS;
            this.mainGrid.Height = 620;
            this.rowTrigger.Height = new GridLength(90);
            this.HandleLeds();
            this.cbEvents.Focus();
        }
        /// <summary>
        /// Main-axis mode uses the compact 530 layout with the trigger row hidden.
        /// </summary>
        private void iSimVariable_MouseDown(object sender, MouseButtonEventArgs e)
        {
            this.activeInput = INPUT_TYPE.MAIN_AXIS;
            this.mainGrid.Height = 530;
            this.rowTrigger.Height = new GridLength(0);
            this.HandleLeds();
            this.cbActions.Focus();
        }

        /// <summary>
        /// Same reset to the placeholder at index 0 as CbKeyEvt_MouseRightButtonUp.
        /// </summary>
        private void cbActions_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            this.selectedBox = (ComboBox)sender;
            this.selectedBox.SelectedIndex = 0;
        }

        /// <summary>
        /// Toggles the lock. Locking needs a real device (index above 0) and stops the keyboard
        /// hook unless the device is "Keyboard"; unlocking restarts the hook and returns the list
        /// to "-".
        /// </summary>
        private void bLockDevice_Click(object sender, RoutedEventArgs e)
        {
            if (this.isolatedJoystick == null)
            {
                if (this.cbJoysticks.SelectedIndex > 0)
                {
                    this.isolatedJoystick = this.cbJoysticks.SelectedItem.ToString();
                    this.bLockDevice.Foreground = new SolidColorBrush(Colors.Red);
                    if(this.isolatedJoystick.Equals("Keyboard"))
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
                this.bLockDevice.Foreground = new SolidColorBrush(Colors.Green);
                this.cbJoysticks.SelectedIndex = 0;
                KeyboardHook.Start();
            }
        }

        /// <summary>
        /// Left click adds the selected device to the ignore list, and right click empties the
        /// whole list.
        /// </summary>
        private void bIgnoreDevice_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ChangedButton == MouseButton.Left)
            {
                string dev = this.cbJoysticks.SelectedItem.ToString();
                if (!this.ignoredDevices.Contains(dev))
                {
                    this.ignoredDevices.Add(dev);
                    this.bIgnoreDevice.Foreground = new SolidColorBrush(Colors.Red);
                }
            }
            else if (e.ChangedButton == MouseButton.Right)
            {
                this.ignoredDevices.Clear();
                this.bIgnoreDevice.Foreground = new SolidColorBrush(Colors.Orange);
            }
        }

        /// <summary>
        /// Left click ignores the currently bound control by its Assigned string and then clears
        /// it, so the next movement of another control can be captured; right click empties the
        /// ignore list.
        /// </summary>
        private void bIgnoreJoyControl_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ChangedButton == MouseButton.Left)
            {
                if (this.tbJoyControl.Text != null && currentAxis != null && this.tbJoyControl.Text.Length > 0)
                {
                    if (!this.ignoredAxis.Contains(currentAxis.Assigned))
                    {
                        this.ignoredAxis.Add(currentAxis.Assigned);
                        this.bIgnoreJoyControl.Foreground = new SolidColorBrush(Colors.Red);
                    }
                    if (this.currentAxis != null)
                        this.currentAxis.Clear();
                    this.tbJoyControl.Text = "";
                }
            }
            else if (e.ChangedButton == MouseButton.Right)
            {
                this.ignoredAxis.Clear();
                this.bIgnoreJoyControl.Foreground = new SolidColorBrush(Colors.Orange);
            }

        }

        /// <summary>
        /// Adds the bound device name to the list if it is new, then selects it and shows the
        /// control name.
        /// </summary>
        private void SetAssignedBoxes(GlobalAxis refObj)
        {
            if (!this.cbJoysticks.Items.Contains(refObj.AssignedDevice))
            {
                this.cbJoysticks.Items.Add(refObj.AssignedDevice);
            }
            this.cbJoysticks.SelectedItem = refObj.AssignedDevice;
            this.tbJoyControl.Text = refObj.AssignedAxis;

        }
        /// <summary>
        /// Maps a device display string to a MIDI device id. For "Dev # [3]" the id starts three
        /// characters after "# [" (index 7) and runs for 9 - 7 - 1 = 1 character, which drops the
        /// closing bracket and gives 3. "Mouse" matches only id -9999, "WebAPI" matches any id of 0
        /// or more, and null or any other string gives false.
        /// </summary>
        private bool IsMidiEventFromDevice(string deviceString, int deviceId)
        {
            if (deviceString != null)
            {
                if (deviceString.Contains("# ["))
                {
                    int startidx = deviceString.IndexOf("# [") + 3;
                    int len = deviceString.Length - startidx - 1;
                    int dev = int.Parse(deviceString.Substring(startidx, len));
                    if (deviceId == dev)
                        return true;
                }
                else if (deviceString.Equals("Mouse"))
                {
                    if (deviceId == -9999)
                        return true;
                }
                else if (deviceString.Equals("WebAPI"))
                {
                    if (deviceId >= 0)
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Clears the captured control and its text; Clear is called on the binding itself.
        /// </summary>
        private void BClearJoyControl_Click(object sender, RoutedEventArgs e)
        {
            if (this.currentAxis != null)
                this.currentAxis.Clear();
            this.tbJoyControl.Text = "";
        }

        /// <summary>
        /// Label mode also makes KeyboardHook_OnKeyAction ignore keys while the label is typed.
        /// </summary>
        private void ICustomLabel_MouseDown(object sender, MouseButtonEventArgs e)
        {
            this.activeInput = INPUT_TYPE.CUSTOM_LABEL;
            this.HandleLeds();
            this.tbLabel.Focus();
        }

        /// <summary>
        /// Typing a label creates the binding if needed; an empty box stores null instead of an
        /// empty string.
        /// </summary>
        private void TbLabel_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (this.currentAxis == null)
                this.currentAxis = new GlobalAxis(null, "", Guid.Empty, "", -1, -1, -1, null, 1, null);
            if (this.tbLabel.Text != null && this.tbLabel.Text.Length > 0)
            {
                this.currentAxis.Label = this.tbLabel.Text;
            }
            else
            {
                this.currentAxis.Label = null;
            }
        }

        /// <summary>
        /// Clearing the text also raises TbLabel_TextChanged, which sets the label to null as well.
        /// </summary>
        private void BClearLabel_Click(object sender, RoutedEventArgs e)
        {
            this.tbLabel.Text = "";
            if (this.currentAxis != null)
                this.currentAxis.Label = null;
        }
    }
}
