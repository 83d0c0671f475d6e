/*
 * Lets the user bind one hotkey to a physical control and to simulator events, working on the
 * result of buttonToChange.Clone() rather than the passed object. A 10 ms timer polls the
 * DirectInput and XInput devices, then drains MainWindow._InputEventQueue for MidiEvent entries.
 * The keyboard hook handler binds keys directly, and the mouse hook handler wraps clicks as
 * MidiEvents for that queue. activeInput chooses what a captured control lands on: the main
 * binding, its combinedKey, or the virtual-key chord. Lock, ignore-device and ignore-button
 * filters run before every capture. bKeyAdd_Click copies the form back into the clone and passes
 * it to OnButtonChange.
 */
using HidLibrary;
using Imp.PortMidiDotNet;
using TormeLia.Helpers;
using TormeLia.SimConnectDefinitions;
using SharpDX;
using SharpDX.DirectInput;
using SharpDX.XInput;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using Brushes = System.Windows.Media.Brushes;
using Button = System.Windows.Controls.Button;
using ComboBox = System.Windows.Controls.ComboBox;
using Color = System.Windows.Media.Color;
using Image = System.Windows.Controls.Image;
using Keys = System.Windows.Forms.Keys;
using TextBox = System.Windows.Controls.TextBox;

namespace TormeLia {
    public partial class ChangeButton : Window {
        /// <summary>
        /// Signature for OnButtonChange; the argument is the edited clone held in currentHotkey,
        /// not the object handed to the constructor.
        /// </summary>
        public delegate void ChangeButtonDelegate(GlobalHotkey _args);
        /// <summary>
        /// In this code it is raised only from bKeyAdd_Click, only when currentHotkey has a
        /// non-empty Assigned, and the window closes right after.
        /// </summary>
        public event ChangeButtonDelegate OnButtonChange;
        /// <summary>
        /// In this code it is raised only by bCancelKeyMod_Click; closing the window any other way
        /// raises neither event.
        /// </summary>
        public event EventHandler Cancelled;

        /// <summary>
        /// This dialog's own device list; the constructor removes devices whose first state read
        /// throws.
        /// </summary>
        private List<ActiveJoystick> allJoysticks = new List<ActiveJoystick>();

        /// <summary>
        /// A WinForms timer raises Tick on the thread that created it, so the handler can update
        /// WPF controls directly.
        /// </summary>
        private System.Windows.Forms.Timer joystickDefTimer;

        /// <summary>
        /// Working value and roll multiplier for the down event (the next two fields are the same
        /// for the up event). Wheel and text handlers change them and mirror them into the text
        /// boxes, which bKeyAdd_Click parses back.
        /// </summary>
        private long downValue = 1;
        private int downRoll = 1;
        private long upValue = 1;
        private int upRoll = 1;

        /// <summary>
        /// The clone being edited; every handler writes here, and bKeyAdd_Click publishes it.
        /// </summary>
        private GlobalHotkey currentHotkey;
        /// <summary>
        /// Capture target, set on each tick: currentHotkey in MAIN_BUTTON mode or its combinedKey
        /// in COMBO_BUTTON mode. Other modes leave it as the last tick set it, and it is null until
        /// the first tick.
        /// </summary>
        private GlobalHotkey toProcess;
        /// <summary>
        /// Scratch hotkey used to build a candidate's Assigned text, so it can be checked against
        /// ignoredButtons without touching toProcess.
        /// </summary>
        private GlobalHotkey dummyHotkey;
        /// <summary>
        /// True while the event-tree picker is open, which blocks keyboard capture; the selection
        /// handlers and DropDownClosed reset it.
        /// </summary>
        private bool comboboxOpen = false;
        /// <summary>
        /// The combo box whose drop-down opened the event tree; EventTree_OnItemSelected adds and
        /// selects its result there.
        /// </summary>
        private ComboBox selectedBox;
        private INPUT_TYPE activeInput = INPUT_TYPE.MAIN_BUTTON;
        /// <summary>
        /// DisplayText of the locked device, or null when every device is listened to.
        /// IsMidiEventFromDevice also understands "Mouse", "WebAPI" and labels containing "# [id]".
        /// </summary>
        private string isolatedJoystick = null;
        /// <summary>
        /// While true, every capture path returns early. It is set on load when ProtectChangeDlgs
        /// is on and cleared only by bControlLock_Click.
        /// </summary>
        private bool controlLock = false;
        private List<MidiDeviceInfo> midiInputDevices = new List<MidiDeviceInfo>();

        /// <summary>
        /// Every distinct MidiEvent seen since the dialog opened. A repeat of a known event is
        /// merged into the stored instance with Update, and that stored instance is what gets
        /// bound.
        /// </summary>
        public List<MidiEvent> midiEventList = new List<MidiEvent>();
        /// <summary>
        /// Matches any run of characters other than digits and '-'. Typing "7" gives no match and
        /// is allowed; typing "x" matches and is blocked.
        /// </summary>
        static readonly System.Text.RegularExpressions.Regex _regex = new System.Text.RegularExpressions.Regex("[^0-9-]+");
        /// <summary>
        /// Assigned strings of controls to skip during capture; a candidate whose dummy Assigned is
        /// listed is passed over.
        /// </summary>
        private List<String> ignoredButtons = new List<String>();
        /// <summary>
        /// DisplayText values of skipped devices; for MIDI events, entries are matched through
        /// IsMidiEventFromDevice.
        /// </summary>
        private List<String> ignoredDevices = new List<String>();

        //contstructor when assigning a new button
        public ChangeButton(List<ActiveJoystick> allJoysticks, List<MidiDeviceInfo> midiInputDevices, GlobalHotkey buttonToChange) {
            InitializeComponent();
            // Hooks and polling start in Loaded and stop in Closing, so capture runs only while
            // the window is shown.
            this.Loaded += new RoutedEventHandler(AddAxisButton_Loaded);
            this.Closing += AddAxisButton_Closing;
            this.allJoysticks.AddRange(allJoysticks);
            this.midiInputDevices.AddRange(midiInputDevices);

            // Probe every DirectInput device once, so that any device whose state read throws is
            // dropped before the polling timer starts. Only this dialog's copy of the list is
            // changed; the caller's list keeps the device, so it is not disposed here.
            List<ActiveJoystick> remove = new List<ActiveJoystick>();
            foreach (ActiveJoystick ajstick in this.allJoysticks) {
                if (ajstick.joystick != null) {
                    try {
                        JoystickState js_test = new JoystickState();
                        ajstick.joystick.GetCurrentState(ref js_test);
                        // The result is discarded; only whether the state read or
                        // GetChangedButtons throws matters here.
                        int[] buttons = ajstick.GetChangedButtons(js_test).ToArray();
                    }
                    catch {
                        remove.Add(ajstick);
                    }
                }
            }
            // Removal runs in a second loop because a List cannot be changed while foreach is
            // enumerating it.
            foreach (ActiveJoystick ajstick in remove) {
                this.allJoysticks.Remove(ajstick);
            }
            joystickDefTimer = new System.Windows.Forms.Timer();
            // Every 10 ms, each tick reads each device once and returns at the first control it
            // binds.
            joystickDefTimer.Interval = 10;
            joystickDefTimer.Tick += JoystickDefTimer_Tick;

            currentHotkey = buttonToChange.Clone();

            if (currentHotkey.downEvent != null) {
                downValue = currentHotkey.downEvent.ValueToSet;
                // A stored multiplier of 0 becomes 1 on the clone, so the roll box starts inside
                // the 1 to 9 range that the wheel handlers keep.
                if (currentHotkey.downEvent.RollMultiplier == 0) {
                    currentHotkey.downEvent.RollMultiplier = 1;
                }
                downRoll = currentHotkey.downEvent.RollMultiplier;
            }
            if (currentHotkey.upEvent != null) {
                upValue = currentHotkey.upEvent.ValueToSet;
                if (currentHotkey.upEvent.RollMultiplier == 0) {
                    currentHotkey.upEvent.RollMultiplier = 1;
                }
                upRoll = currentHotkey.upEvent.RollMultiplier;
            }
            tbDownValue.Text = downValue + "";
            tbUpValue.Text = upValue + "";
            tbDownRoll.Text = downRoll + "";
            tbUpRoll.Text = upRoll + "";

            tbVirtualKey.Text = currentHotkey.AssignedVirtualKey + "";

            cbEndless.IsChecked = currentHotkey.endless;
            cbSimKey.IsChecked = currentHotkey.IsSimKey;
            // The box is checked when repeat is 0; bKeyAdd_Click maps checked back to 0 and
            // unchecked to 1 << 14.
            cbRepeat.IsChecked = currentHotkey.repeat == 0;
            cbAdaptive.IsChecked = currentHotkey.adaptiveRepeat;

            cbLongClick.IsChecked = currentHotkey.longClick;

            // A timeout of 0 or less leaves the box's current text, which the long-click handlers
            // later parse.
            if (currentHotkey.longClickTimeoutMs > 0)
                tbLongClickTimeout.Text = currentHotkey.longClickTimeoutMs + "";

            // Only the values 1, 4 and 8 select a radio button. Any other frequency selects none
            // of them, and bKeyAdd_Click then leaves repeatFrequency unchanged.
            if (currentHotkey.repeatFrequency == 1) rbHigh.IsChecked = true;
            if (currentHotkey.repeatFrequency == 4) rbMedium.IsChecked = true;
            if (currentHotkey.repeatFrequency == 8) rbLow.IsChecked = true;
            
            if (currentHotkey.combinedKey != null) {
                tbShiftJoyControl.Text = currentHotkey.combinedKey.Assigned;
                cbShiftToggle.IsChecked = currentHotkey.combinedKey.comboIsToggle;
                cbShiftSuppress.IsChecked = currentHotkey.combinedKey.comboSuppressesEvent;
            }

            if (currentHotkey.Label != null) { 
                tbLabel.Text = currentHotkey.Label;            
            }
            if (currentHotkey.timeoutMs > 0)
                tbFastTurnTimeout.Text = currentHotkey.timeoutMs + "";

            cbFastTurn.IsChecked = currentHotkey.fastTurn;

            dummyHotkey = new GlobalHotkey(); 
        }

        /// <summary>
        /// Restores the saved position, seeds the device and event boxes, shows the current binding
        /// and applies the protection lock. It then attaches the hooks and starts the timer last,
        /// so the first tick sees a filled form.
        /// </summary>
        private void AddAxisButton_Loaded(object sender, RoutedEventArgs e) {
            try {
                this.WindowStartupLocation = WindowStartupLocation.Manual;
                // If reading or applying the stored coordinates throws, the dialog centres on its
                // owner instead.
                this.Left = Properties.Settings.Default.ChangeButtonWindowLocationLeft;
                this.Top = Properties.Settings.Default.ChangeButtonWindowLocationTop;
            }
            catch { this.WindowStartupLocation = WindowStartupLocation.CenterOwner; }

            SetUDLabels();

            // Index 0, "-", means no device. bLockDevice_Click locks only when SelectedIndex > 0,
            // and SetAssignedBoxes treats index <= 0 as nothing chosen.
            cbJoysticks.Items.Clear();
            cbJoysticks.Items.Add("-");
            cbJoysticks.Items.Add("Keyboard");
            cbJoysticks.Items.Add("Mouse");
            cbJoysticks.Items.Add("Voice");

            // Index 0 of each event box is the NONE placeholder. Selecting it, including by
            // right-click or by unchecking cbSimKey, removes the matching event in the selection
            // handlers.
            cbKeyDown.Items.Add(new FlightSimEvent("NONE", "NONE", "None"));
            cbKeyUp.Items.Add(new FlightSimEvent("NONE", "NONE", "None"));
            int Down = 0;
            bool Up = false;

            // Ensure that the selected items... are selected
            // This fixes an issue when using Add Event trees and the item doesn't get noted as "selected" in the initializeComponent()
            if (Down == 0 && currentHotkey.downEvent != null) {
                cbKeyDown.Items.Add(currentHotkey.downEvent);
                cbKeyDown.SelectedItem = currentHotkey.downEvent;
            }
            if (Up == false && currentHotkey.upEvent != null) {
                cbKeyUp.Items.Add(currentHotkey.upEvent);
                cbKeyUp.SelectedItem = currentHotkey.upEvent;
            }

            SetAssignedBoxes(currentHotkey);
            // With protection on, capture stays off until bControlLock is clicked; otherwise the
            // unlock button is hidden.
            if (Definitions.Instance.ProtectChangeDlgs) { controlLock = true; }
            else { controlLock = false; bControlLock.Visibility = Visibility.Collapsed; }

            // Both handlers are detached in AddAxisButton_Closing, so hook input after closing no
            // longer reaches this window.
            MouseHook.OnMouseAction += MouseHook_OnMouseAction;
            KeyboardHook.OnKeyAction += KeyboardHook_OnKeyAction;
            HandleLeds();
            joystickDefTimer.Start();
        }
        /// <summary>
        /// Saves the window position and ignores any error from the save, then detaches the hooks
        /// and stops polling. MouseHook and KeyboardHook themselves are not stopped here.
        /// </summary>
        private void AddAxisButton_Closing(object sender, System.ComponentModel.CancelEventArgs e) {
            try {
                Properties.Settings.Default.ChangeButtonWindowLocationLeft = this.Left;
                Properties.Settings.Default.ChangeButtonWindowLocationTop = this.Top;
                Properties.Settings.Default.Save();
            }
            catch { }
            MouseHook.OnMouseAction -= MouseHook_OnMouseAction;
            KeyboardHook.OnKeyAction -= KeyboardHook_OnKeyAction;
            joystickDefTimer.Stop();
        }

        /// <summary>
        /// Polls each usable device. On the first pressed button, POV direction or gamepad button,
        /// it binds that control to toProcess and returns, leaving the queue for the next tick.
        /// Only when no device binds does it drain the queue. There, each MidiEvent that passes the
        /// filters is bound in turn, so the last one dequeued is the one that stays.
        /// </summary>
        private void JoystickDefTimer_Tick(object sender, EventArgs e) {
            if (activeInput == INPUT_TYPE.COMBO_BUTTON) {
                // The combo target is created on first use, so entering COMBO_BUTTON mode alone
                // gives the hotkey a combinedKey. bKeyAdd_Click drops it if its Assigned reads
                // "None".
                if (currentHotkey.combinedKey == null) {
                    currentHotkey.combinedKey = new GlobalHotkey(true);
                }
                toProcess = currentHotkey.combinedKey;
            }
            if (activeInput == INPUT_TYPE.MAIN_BUTTON) {
                toProcess = currentHotkey;
            }
            foreach (ActiveJoystick ajstick in allJoysticks) {
                try {
                    // Filters run in this order: the control lock, then isolation to one
                    // DisplayText, then the ignored-device list.
                    if (controlLock) { continue; }
                    if (isolatedJoystick != null && !ajstick.DisplayText.Equals(isolatedJoystick)) { continue; }
                    if (ignoredDevices.Contains(ajstick.DisplayText)) { continue; }

                    if (ajstick.joystick != null) { // First we look for a joystick
                        JoystickState js_test = new JoystickState();
                        ajstick.joystick.GetCurrentState(ref js_test);
                        // Of the indices GetChangedButtons returns, only those whose button reads
                        // as pressed in js_test are bound.
                        int[] buttons = ajstick.GetChangedButtons(js_test).ToArray();

                        foreach (int button in buttons) {
                            if (js_test.Buttons[button]) {
                                if (ignoredButtons.Count > 0) {
                                    // The candidate is first built on dummyHotkey, so its Assigned
                                    // text can be compared with the ignore list without disturbing
                                    // toProcess.
                                    dummyHotkey.Clear();
                                    dummyHotkey.SetJoystick(ajstick.joystick.Information.InstanceGuid, ajstick.joystick.Information.InstanceName, button);
                                    if (ignoredButtons.Contains(dummyHotkey.Assigned)) { continue; }
                                }
                                // Unregister before Clear so the old binding is released before
                                // the new button overwrites it.
                                if (toProcess.ButtonType != BUTTON_TYPE.NONE) {
                                    toProcess.Unregister();
                                    toProcess.Clear();
                                }

                                toProcess.SetJoystick(ajstick.joystick.Information.InstanceGuid, ajstick.joystick.Information.InstanceName, button);

                                if (activeInput == INPUT_TYPE.COMBO_BUTTON) {
                                    tbShiftJoyControl.Text = toProcess.Assigned;
                                }
                                if (activeInput == INPUT_TYPE.MAIN_BUTTON) {
                                    this.SetAssignedBoxes(toProcess);
                                    // cbEndless is hidden for joystick and keyboard captures and
                                    // shown again only when a MIDI event is bound.
                                    cbEndless.Visibility = Visibility.Hidden;
                                }
                                // Returning ends the tick: the remaining devices and the MIDI
                                // queue wait for the next tick.
                                return;
                            }
                        }
                        //Check the PoV Controllers
                        for (Int32 p = 0; p < ajstick.joystick.Capabilities.PovCount; p++) {
                            // In DirectInput a negative POV value means the hat is centred. POV
                            // values are read directly rather than diffed like buttons, so a held
                            // hat is bound again on each tick.
                            var pval = js_test.PointOfViewControllers[p];
                            if (pval >= 0) {
                                if (ignoredButtons.Count > 0) {
                                    dummyHotkey.Clear();
                                    dummyHotkey.SetJoystick(ajstick.joystick.Information.InstanceGuid, ajstick.joystick.Information.InstanceName, p, pval);
                                    if (ignoredButtons.Contains(dummyHotkey.Assigned)) { continue; }
                                }
                                if (toProcess.ButtonType == BUTTON_TYPE.JOYSTICK) { //In case we previously clicked it as a button
                                    toProcess.Unregister();
                                }

                                // A target that is already a joystick binding is overwritten in
                                // place by SetJoystick; a target of any other type is cleared
                                // first.
                                if (toProcess.ButtonType != BUTTON_TYPE.JOYSTICK) {
                                    toProcess.Clear();
                                }

                                toProcess.SetJoystick(ajstick.joystick.Information.InstanceGuid, ajstick.joystick.Information.InstanceName, p, pval);

                                if (activeInput == INPUT_TYPE.COMBO_BUTTON) {
                                    tbShiftJoyControl.Text = toProcess.Assigned;
                                }
                                if (activeInput == INPUT_TYPE.MAIN_BUTTON) {
                                    SetAssignedBoxes(toProcess);
                                    cbEndless.Visibility = Visibility.Hidden;
                                }
				                return;
                            }                            
                        }
                    }
                    else if (ajstick.gamepad != null) { // XINPUT Stuff
                        // Every index GetPressedButtons returns is treated as a press, without the
                        // pressed-state check used in the DirectInput branch.
                        State s = ajstick.gamepad.GetState();
                        int[] buttons = ajstick.GetPressedButtons(s.Gamepad).ToArray();
                        foreach (int button in buttons) {
                            if (ignoredButtons.Count > 0) {
                                dummyHotkey.Clear();
                                // Gamepads are identified by gamePadGuid and DisplayText instead
                                // of DirectInput instance data.
                                dummyHotkey.SetJoystick(ajstick.gamePadGuid, ajstick.DisplayText, button);
                                if (ignoredButtons.Contains(dummyHotkey.Assigned)) { continue; }
                            }
                            if (toProcess.ButtonType == BUTTON_TYPE.JOYSTICK) {
                                toProcess.Unregister();
                            }

                            if (toProcess.ButtonType != BUTTON_TYPE.JOYSTICK) {
                                toProcess.Clear();
                            }

                            toProcess.SetJoystick(ajstick.gamePadGuid, ajstick.DisplayText, button);

                            if (activeInput == INPUT_TYPE.COMBO_BUTTON) {
                                tbShiftJoyControl.Text = toProcess.Assigned;
                            }
                            if (activeInput == INPUT_TYPE.MAIN_BUTTON) {
                                this.SetAssignedBoxes(toProcess);
                                this.cbEndless.Visibility = Visibility.Hidden;
                            }
                            return;
                        }
                    }
                }
                catch { }
            }
            // The queue is drained on every tick, even under controlLock, so entries that arrive
            // while locked are discarded rather than bound later. Entries that are not MidiEvent
            // are dropped as well.
            InputEvent outVal = null;
            while (MainWindow._InputEventQueue.TryDequeue(out outVal)) {
                if (!controlLock) { // Since we have 2 places that entries into the queue happen... in mainWindow, and here... 
                    if (outVal is MidiEvent) {
                        MidiEvent me = (MidiEvent)outVal;

                        // With a device locked, only events that IsMidiEventFromDevice matches to
                        // it pass. Ignored devices are matched the same way.
                        if (isolatedJoystick == null || IsMidiEventFromDevice(isolatedJoystick, me.deviceId)) {
                            bool isIgnored = false;
                            foreach (String s in ignoredDevices) {
                                if (IsMidiEventFromDevice(s, me.deviceId)) { isIgnored = true; break; }
                            }
                            if (!isIgnored) {
                                //Check for fast-turn
                                bool updateDetected = false;
                                // When MidiEvent.Equals finds a stored match, the stored instance
                                // replaces me, so its accumulated state is what gets bound.
                                foreach (MidiEvent evt in midiEventList) {
                                    if (evt.Equals(me)) {
                                        updateDetected = true;
                                        // Compare & Set values
                                        evt.Update(me);
                                        me = evt;
                                        break;
                                    }
                                }
                                if (!updateDetected) {
                                    midiEventList.Add(me);
                                }
                                if (ignoredButtons.Count > 0) {
                                    dummyHotkey.Clear();
                                    // cbEndless's current state is part of a MIDI binding, so it
                                    // goes into both the dummy and the real SetMidiEvent.
                                    dummyHotkey.SetMidiEvent(me.deviceId, me.midiChannel, me.eventId, me.encoderType, cbEndless.IsChecked.Value);
                                    if (ignoredButtons.Contains(dummyHotkey.Assigned)) { continue; }
                                }
                                if (toProcess.ButtonType == BUTTON_TYPE.JOYSTICK) {
                                    toProcess.Unregister();
                                }

                                // Unregister applies only to joystick-type targets. A target that
                                // is already MIDI is not cleared before SetMidiEvent overwrites
                                // it.
                                if (toProcess.ButtonType != BUTTON_TYPE.MIDI) {
                                    toProcess.Clear();
                                }

                                toProcess.SetMidiEvent(me.deviceId, me.midiChannel, me.eventId, me.encoderType, cbEndless.IsChecked.Value);

                                if (activeInput == INPUT_TYPE.COMBO_BUTTON) {
                                    tbShiftJoyControl.Text = toProcess.Assigned;
                                }
                                if (activeInput == INPUT_TYPE.MAIN_BUTTON) {
                                    this.cbEndless.Visibility = Visibility.Visible;
                                    SetAssignedBoxes(toProcess);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Maps a device label to a MIDI deviceId. A label containing "# [" carries the id between
        /// that marker and its last character: for "Pad # [3]", start points just after the marker
        /// and end at the closing bracket, so Substring gives "3" and matches deviceId 3. "Mouse"
        /// matches the -9999 id that MouseHook_OnMouseAction stamps on its events, and "WebAPI"
        /// matches any id of 0 or more. Null or any other label matches nothing.
        /// </summary>
        bool IsMidiEventFromDevice(String deviceString, int deviceId) {
            if (deviceString != null) {
                if (deviceString.Contains("# [")) {
                    int start = deviceString.IndexOf("# [") + 3;
                    int end = deviceString.Length - 1;
                    int devId = Int32.Parse(deviceString.Substring(start, end - start));
                    if (deviceId == devId) return true;
                }
                else if (deviceString.Equals("Mouse")) {
                    if (deviceId == -9999) return true;
                }
                else if (deviceString.Equals("WebAPI")) {
                    if (deviceId >= 0) return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Acts only in VIRTUAL_KEY mode, or when the keyboard is the locked device. It never acts
        /// while the event picker is open or in CUSTOM_LABEL mode. In VIRTUAL_KEY mode keys build
        /// the virtual-key chord; otherwise the key replaces the main or combo binding.
        /// </summary>
        private void KeyboardHook_OnKeyAction(KeyArgs _args) {
            if (controlLock) { return; }
            if (comboboxOpen == false && activeInput != INPUT_TYPE.CUSTOM_LABEL && (activeInput == INPUT_TYPE.VIRTUAL_KEY || (isolatedJoystick != null && isolatedJoystick.Equals("Keyboard")))) {

                if (activeInput == INPUT_TYPE.VIRTUAL_KEY) {
                    if (currentHotkey == null)
                        currentHotkey = new GlobalHotkey(true);

                    currentHotkey.Action = "Virtual Key";
                    // The listed codes go to AddVirtualModifier, and every other code goes to
                    // AddVirtualKey.
                    switch (_args.key) {
                        case 16:
                        case 17:
                        case 160:
                        case 161:
                        case 162:
                        case 163:
                        case 164:
                        case 165:
                        case 262144:
                            currentHotkey.AddVirtualModifier(_args);
                            break;
                        default:
                            currentHotkey.AddVirtualKey(_args);
                            break;
                    }
                    tbVirtualKey.Text = currentHotkey.AssignedVirtualKey;
                    return;
                }

                // refObj is always set below. The outer condition excludes CUSTOM_LABEL and
                // VIRTUAL_KEY has already returned, so the mode is MAIN_BUTTON or COMBO_BUTTON.
                GlobalHotkey refObj = null;
                if (currentHotkey == null)
                    currentHotkey = new GlobalHotkey(true);

                if (activeInput == INPUT_TYPE.MAIN_BUTTON) {
                    refObj = currentHotkey;
                }

                if (activeInput == INPUT_TYPE.COMBO_BUTTON) {
                    if (currentHotkey.combinedKey == null)
                        currentHotkey.combinedKey = new GlobalHotkey(true);
                    refObj = currentHotkey.combinedKey;
                }

                if (refObj.ButtonType != BUTTON_TYPE.NONE) {
                    refObj.Clear();
                }
                // Hook key codes are cast to the WinForms Keys enum for SetKey.
                refObj.SetKey((Keys)(int)_args.key);
                cbEndless.Visibility = Visibility.Hidden;

                if (activeInput == INPUT_TYPE.COMBO_BUTTON) {
                    tbShiftJoyControl.Text = refObj.Assigned;
                }
                if (activeInput == INPUT_TYPE.MAIN_BUTTON) {
                    this.SetAssignedBoxes(refObj);
                }
            }
        }
        /// <summary>
        /// Cancelled is raised before Close, so listeners run while the window still exists.
        /// </summary>
        private void bCancelKeyMod_Click(object sender, RoutedEventArgs e) {
            if (Cancelled != null) {
                Cancelled(this, e);
            }
            this.Close();
        }

        /// <summary>
        /// Copies the form into the clone and publishes it. Nothing happens when there is no hotkey
        /// or its Assigned is empty.
        /// </summary>
        private void bKeyAdd_Click(object sender, RoutedEventArgs e) {
            if (currentHotkey != null && currentHotkey.Assigned != String.Empty) {
                if (currentHotkey.downEvent != null) {
                    try {
                        // When both events exist, the up block below runs later and overwrites
                        // Action, so the up event's text is the one kept.
                        this.currentHotkey.Action = (currentHotkey.downEvent.DisplayString != String.Empty ? currentHotkey.downEvent.DisplayString : currentHotkey.downEvent.Description);
                        // A parse failure skips the rest of this block, leaving the stored value
                        // or multiplier unchanged; Action has already been set by then.
                        currentHotkey.downEvent.ValueToSet = Int64.Parse(tbDownValue.Text);
                        currentHotkey.downEvent.RollMultiplier = Int32.Parse(tbDownRoll.Text);
                    }
                    catch { }
                }
                if (currentHotkey.upEvent != null) {
                    try {
                        currentHotkey.Action = (currentHotkey.upEvent.DisplayString != String.Empty ? currentHotkey.upEvent.DisplayString : currentHotkey.upEvent.Description);
                        currentHotkey.upEvent.ValueToSet = Int64.Parse(tbUpValue.Text);
                        currentHotkey.upEvent.RollMultiplier = Int32.Parse(tbUpRoll.Text);
                    }
                    catch { }
                }

                if (currentHotkey.longClick) {
                    currentHotkey.longClickTimeoutMs = Int64.Parse(tbLongClickTimeout.Text);
                }


                currentHotkey.IsSimKey = cbSimKey.IsChecked.Value;
                // Checked stores 0; unchecked stores 1 << 14, which is 16384.
                currentHotkey.repeat = cbRepeat.IsChecked.Value ? 0 : 1 << 14;
                currentHotkey.adaptiveRepeat = cbAdaptive.IsChecked.Value;
                // If no radio button is checked, repeatFrequency keeps its previous value.
                if (rbHigh.IsChecked.Value) currentHotkey.repeatFrequency = 1;
                if (rbMedium.IsChecked.Value) currentHotkey.repeatFrequency = 4;
                if (rbLow.IsChecked.Value) currentHotkey.repeatFrequency = 8;

                // A combinedKey whose Assigned reads "None" is dropped, so the saved hotkey
                // carries no combo.
                if (currentHotkey.combinedKey != null && currentHotkey.combinedKey.Assigned.Equals("None")) {
                    currentHotkey.combinedKey = null;
                }

                // A voice binding is cleared of any device control first, and the text of
                // tbJoyControl becomes the voice command.
                if (cbJoysticks.SelectedItem != null && cbJoysticks.SelectedItem.ToString().Equals("Voice")) {
                    currentHotkey.Clear();
                    currentHotkey.voiceCommand = tbJoyControl.Text;
                }
                if (OnButtonChange != null) {
                    OnButtonChange(currentHotkey);
                }
                this.Close();
            }
        }

        /// <summary>
        /// Choosing the NONE placeholder removes the down event. Any other choice stores
        /// fsimEvent.clone() rather than the list item itself and updates Action and the tooltip.
        /// Resetting comboboxOpen lets keyboard capture resume.
        /// </summary>
        private void CbKeyDown_SelectionChanged(object sender, SelectionChangedEventArgs e) {
            FlightSimEvent fsimEvent = ((ComboBox)sender).SelectedItem as FlightSimEvent;
            if (fsimEvent.SimulatorEventName.Equals("NONE")) {
                currentHotkey.downEvent = null;
            }
            else {
                currentHotkey.downEvent = fsimEvent.clone();
                this.currentHotkey.Action = (fsimEvent.DisplayString != String.Empty ? fsimEvent.DisplayString : fsimEvent.Description);
                cbKeyDown.ToolTip = fsimEvent.Description;
            }
            comboboxOpen = false;
        }
        /// <summary>
        /// Same rules as CbKeyDown_SelectionChanged, applied to the up event.
        /// </summary>
        private void CbKeyUp_SelectionChanged(object sender, SelectionChangedEventArgs e) {
            FlightSimEvent fsimEvent = ((ComboBox)sender).SelectedItem as FlightSimEvent;
            if (fsimEvent.SimulatorEventName.Equals("NONE")) {
                currentHotkey.upEvent = null;
            }
            else {
                currentHotkey.upEvent = fsimEvent.clone();
                this.currentHotkey.Action = (fsimEvent.DisplayString != String.Empty ? fsimEvent.DisplayString : fsimEvent.Description);
                cbKeyUp.ToolTip = fsimEvent.Description;
            }
            comboboxOpen = false;
        }

        /// <summary>
        /// A wheel step over the right half of the box changes the value by 1, and over the left
        /// half by 100. For example, 250 with one notch down on the left half gives 150. Nothing
        /// changes while the down box has no selected item, though the NONE entry counts as a
        /// selection.
        /// </summary>
        private void TbDownValue_MouseWheel(object sender, MouseWheelEventArgs e) {
            TextBox t = (TextBox)sender;
            System.Windows.Point p = Mouse.GetPosition(t);
            if ((FlightSimEvent)cbKeyDown.SelectedItem != null) {
                if (e.Delta > 0) {
                    if (p.X > (t.Width / 2)) { downValue++; }
                    else { downValue += 100; }
                }
                else {
                    if (p.X > (t.Width / 2)) { downValue--; }
                    else { downValue -= 100; }
                }
                tbDownValue.Text = downValue + "";
            }
        }
        /// <summary>
        /// Same stepping as the down value, applied to the up value.
        /// </summary>
        private void TbUpValue_MouseWheel(object sender, MouseWheelEventArgs e) {
            TextBox t = (TextBox)sender;
            System.Windows.Point p = Mouse.GetPosition(t);
            if ((FlightSimEvent)cbKeyUp.SelectedItem != null) {
                if (e.Delta > 0) {
                    if (p.X > (t.Width / 2)) { upValue++; }
                    else { upValue += 100; }
                }
                else {
                    if (p.X > (t.Width / 2)) { upValue--; }
                    else { upValue -= 100; }
                }
                tbUpValue.Text = upValue + "";
            }
        }

        /// <summary>
        /// Unchecking disables the up-event box and resets it to NONE, which makes
        /// CbKeyUp_SelectionChanged remove the up event.
        /// </summary>
        private void CbSimKey_Click(object sender, RoutedEventArgs e) {
            if (cbSimKey.IsChecked.Value) {
                cbKeyUp.IsEnabled = true;
            }
            else {
                cbKeyUp.IsEnabled = false;
                cbKeyUp.SelectedIndex = 0;
            }
        }

        private void CbKeyDown_DropDownClosed(object sender, EventArgs e) {
            comboboxOpen = false;
        }

        /// <summary>
        /// Opening the drop-down opens the EventTree dialog instead: the native list is closed at
        /// once, comboboxOpen blocks key capture, and the pick reaches selectedBox through
        /// EventTree_OnItemSelected. ShowDialog blocks here until the tree closes.
        /// </summary>
        private void CbKeyDown_DropDownOpened(object sender, EventArgs e) {
            comboboxOpen = true;
            cbKeyDown.IsDropDownOpen = false;
            selectedBox = sender as ComboBox;
            EventTree form = new EventTree((selectedBox.SelectedItem != null ? (FlightSimEvent)selectedBox.SelectedItem : null), false, true, true, false, false);
            form.OnItemSelected += new EventTree.ItemSelected(EventTree_OnItemSelected);
            form.Closed += EventTree_Closed;
            form.Owner = this;
            form.ShowDialog();
        }
        
        /// <summary>
        /// Clears the chord on the hotkey; the box shows "None" even when there is no hotkey.
        /// </summary>
        private void BClearVirtual_Click(object sender, RoutedEventArgs e) {
            if (currentHotkey != null) {
                currentHotkey.ClearVirtualKey();                
            }
            tbVirtualKey.Text = "None";
        }
        private void CbEndless_Click(object sender, RoutedEventArgs e) {
            if (currentHotkey != null) {
                currentHotkey.endless = cbEndless.IsChecked.Value;
            }
        }

        /// <summary>
        /// Drops the combo binding; in COMBO_BUTTON mode the next tick creates a new, empty one.
        /// </summary>
        private void BClearCombo_Click(object sender, RoutedEventArgs e) {
            currentHotkey.combinedKey = null;
            tbShiftJoyControl.Text = "None";
        }

        private void EventTree_Closed(object sender, EventArgs e) {
        }
        /// <summary>
        /// Looks the pick up in the catalogue first and reuses that object, adding it to the box
        /// only once. Only when nothing matches does it build a free-form LVAR or HTML event named
        /// by eventId. A pick from any other group with no catalogue match changes nothing.
        /// </summary>
        private void EventTree_OnItemSelected(EventTreeSelection _args) {
            foreach (FlightSimEvent fse in FlightSimEventList.Instance.simEvents) {
                if (_args.EqualsEvent(fse)) {
                    if (!selectedBox.Items.Contains(fse)) {
                        selectedBox.Items.Add(fse);
                    }
                    selectedBox.SelectedItem = fse;
                    return;
                }
            }
            if (_args.group.Equals(Definitions.LVAR_GROUP)) {
                FlightSimEvent fs_event = new FlightSimEvent();
                fs_event.attachedEvent = MainWindow.EVENTS.NO_EVENT;
                fs_event.type = FS_EVENT_TYPE.LVAR;
                fs_event.Description = _args.eventId;
                fs_event.SimulatorEventName = _args.eventId;
                selectedBox.Items.Add(fs_event);
                selectedBox.SelectedItem = fs_event;
            }
            if (_args.group.Equals(Definitions.HVAR_GROUP)) {
                FlightSimEvent fs_event = new FlightSimEvent();
                fs_event.attachedEvent = MainWindow.EVENTS.NO_EVENT;
                fs_event.type = FS_EVENT_TYPE.HTML;
                fs_event.Description = _args.eventId;
                fs_event.SimulatorEventName = _args.eventId;
                selectedBox.Items.Add(fs_event);
                selectedBox.SelectedItem = fs_event;
            }
        }

        /// <summary>
        /// Toggle, like suppress below, applies only to an existing combo; without one the checkbox
        /// goes back to unchecked.
        /// </summary>
        private void CbShiftToggle_Click(object sender, RoutedEventArgs e) {
            if (currentHotkey != null && currentHotkey.combinedKey != null) {
                currentHotkey.combinedKey.comboIsToggle = cbShiftToggle.IsChecked.Value;
            }
            else {
                cbShiftToggle.IsChecked = false;
            }
        }

        private void CbShiftSuppress_Click(object sender, RoutedEventArgs e) {
            if (currentHotkey != null && currentHotkey.combinedKey != null) {
                currentHotkey.combinedKey.comboSuppressesEvent = cbShiftSuppress.IsChecked.Value;
            }
            else {
                cbShiftSuppress.IsChecked = false;
            }
        }

        /// <summary>
        /// An empty label is stored as null, not as an empty string.
        /// </summary>
        private void TbLabel_TextChanged(object sender, TextChangedEventArgs e) {
            if (tbLabel.Text != null && tbLabel.Text.Length > 0) {
                currentHotkey.Label = tbLabel.Text;
            } else { currentHotkey.Label = null; }            
        }

        private void BClearLabel_Click(object sender, RoutedEventArgs e) {
            tbLabel.Text = "";
            currentHotkey.Label = null;
        }

        //enum used to determine which input type to set values to...
        private enum INPUT_TYPE { MAIN_BUTTON, COMBO_BUTTON, VIRTUAL_KEY, CUSTOM_LABEL };
        /// <summary>
        /// Lights exactly one of the four indicator images, the one that matches activeInput.
        /// </summary>
        private void HandleLeds() {
            HandleLed(iJoyControl, activeInput == INPUT_TYPE.MAIN_BUTTON);
            HandleLed(iCombo, activeInput == INPUT_TYPE.COMBO_BUTTON);
            HandleLed(iVirtualKey, activeInput == INPUT_TYPE.VIRTUAL_KEY);
            HandleLed(iCustomLabel, activeInput == INPUT_TYPE.CUSTOM_LABEL);
        }

        /// <summary>
        /// CacheOption OnLoad decodes the bitmap during EndInit, so the file is not held open
        /// afterwards.
        /// </summary>
        private void HandleLed(Image img, bool val) {
            if (val) {
                BitmapImage image = new BitmapImage();
                image.BeginInit();
                image.UriSource = new Uri(Definitions.iconLedOn);
                image.CacheOption = BitmapCacheOption.OnLoad;
                image.EndInit();
                img.Source = image;
            }
            else {
                BitmapImage image = new BitmapImage();
                image.BeginInit();
                image.UriSource = new Uri(Definitions.iconDisConnected);
                image.CacheOption = BitmapCacheOption.OnLoad;
                image.EndInit();
                img.Source = image;
            }
        }

        private void ICustomLabel_MouseDown(object sender, MouseButtonEventArgs e) {
            activeInput = INPUT_TYPE.CUSTOM_LABEL;
            HandleLeds();
            tbLabel.Focus();
        }

        /// <summary>
        /// bLockDevice_Click is a toggle. The first call releases any existing lock and resets the
        /// box to "-". After "Keyboard" is selected, the second call locks the keyboard, which
        /// starts KeyboardHook and stops MouseHook.
        /// </summary>
        private void IVirtualKey_MouseDown(object sender, MouseButtonEventArgs e) {
            if (isolatedJoystick != null) {
                this.bLockDevice_Click(null, null);
            }
            activeInput = INPUT_TYPE.VIRTUAL_KEY;
            cbJoysticks.SelectedItem = "Keyboard";
            bLockDevice_Click(null, null);
            HandleLeds();
            tbVirtualKey.Focus();
        }

        /// <summary>
        /// Leaving VIRTUAL_KEY mode releases the lock that IVirtualKey_MouseDown set; a lock set in
        /// other modes is kept.
        /// </summary>
        private void IJoyControl_MouseDown(object sender, MouseButtonEventArgs e) {
            if (isolatedJoystick != null) {
                if (activeInput == INPUT_TYPE.VIRTUAL_KEY) {
                    this.bLockDevice_Click(null, null);
                }
            }
            activeInput = INPUT_TYPE.MAIN_BUTTON;
            HandleLeds();
            tbJoyControl.Focus();
        }
        /// <summary>
        /// Same lock handling as IJoyControl_MouseDown, then switches to combo capture.
        /// </summary>
        private void ICombo_MouseDown(object sender, MouseButtonEventArgs e) {
            if (isolatedJoystick != null) {
                if (activeInput == INPUT_TYPE.VIRTUAL_KEY) {
                    this.bLockDevice_Click(null, null);
                }
            }
            activeInput = INPUT_TYPE.COMBO_BUTTON;
            HandleLeds();
            tbShiftJoyControl.Focus();
        }

        private void BClearJoyControl_Click(object sender, RoutedEventArgs e) {
            this.currentHotkey.Clear();
            this.tbJoyControl.Text = "";
        }

        /// <summary>
        /// In MAIN_BUTTON mode, choosing an entry that differs from the target's AssignedDevice
        /// clears the target and its text. Only "Voice" makes tbJoyControl editable, so the command
        /// can be typed.
        /// </summary>
        private void CbJoysticks_SelectionChanged(object sender, SelectionChangedEventArgs e) {
            if (sender is ComboBox) {
                if (cbJoysticks.SelectedItem != null) {
                    if (toProcess != null) {
                        if (activeInput == INPUT_TYPE.MAIN_BUTTON && !toProcess.AssignedDevice.Equals(cbJoysticks.SelectedItem.ToString())) {
                            toProcess.Clear();
                            tbJoyControl.Text = "";
                        }
                    }

                    if (cbJoysticks.SelectedItem.ToString().Equals("Voice")) {
                        tbJoyControl.IsReadOnly = false;
                    }
                    else {
                        tbJoyControl.IsReadOnly = true;
                    }
                }
            }
        }

        /// <summary>
        /// Non-empty text other than "none" (in any case) becomes the tooltip. In Voice mode the
        /// text is also copied into voiceCommand as it is typed.
        /// </summary>
        private void TbKey_TextChanged(object sender, TextChangedEventArgs e) {
            TextBox t = (TextBox)sender;
            if (t.Text != String.Empty && !(t.Text.ToLower().Equals("none"))) {
                t.ToolTip = t.Text;
            } else {
                t.ToolTip = "";
            }
            if (cbJoysticks != null && currentHotkey != null && (cbJoysticks.SelectedItem != null && cbJoysticks.SelectedItem.ToString().Equals("Voice"))) {
                currentHotkey.voiceCommand = tbJoyControl.Text;
            }
        }

        private void MouseHook_OnMouseAction(MouseArgs _args) {
            // The right button's release is the mouse yoke's; only presses are learned.
            if (controlLock || _args.mCode == MouseHook.WM_RBUTTONUP) { return; }
            // Mouse input is learned only while the mouse is locked. It is wrapped as a MidiEvent
            // with device id -9999, which IsMidiEventFromDevice maps back to "Mouse", and queued
            // so the tick binds it like a MIDI control.
            if (isolatedJoystick != null && isolatedJoystick.Equals("Mouse")) {
                MidiEvent me = new MidiEvent(-9999, _args.mCode, _args.mAction, 1);
                me.eventType = MidiEventType.MOUSE;
                // For the two codes treated as wheel messages, a negative mAction means wheel up
                // and any other value wheel down; every other code counts as a click.
                if (_args.mCode == 0x020A || _args.mCode == 0x020E) {
                    if (_args.mAction < 0) {
                        me.encoderType = MidiEncoderType.MOUSE_WHEEL_UP;
                    }
                    else {
                        me.encoderType = MidiEncoderType.MOUSE_WHEEL_DOWN;
                    }
                }
                else {
                    me.encoderType = MidiEncoderType.MOUSE_CLICK;
                }
                //Now enqueue the action
                MainWindow.Instance.EnqueueMIDIEvent(me);
            }
        }

        /// <summary>
        /// Wheel up adds 10; wheel down subtracts 10 only while the value is above 50. For example,
        /// 60 steps to 50 and stops, while 55 steps to 45 and stops. The result goes straight into
        /// timeoutMs.
        /// </summary>
        private void tbFastTurnTimeout_MouseWheel(object sender, MouseWheelEventArgs e) {
            long val = Int64.Parse(tbFastTurnTimeout.Text);
            if (e.Delta > 0) {
                val += 10;
            }
            else {
                if (val > 50) val -= 10;
            }
            currentHotkey.timeoutMs = val;
            tbFastTurnTimeout.Text = currentHotkey.timeoutMs + "";
        }

        /// <summary>
        /// Turning fast-turn on re-reads the timeout from the box; turning it off leaves timeoutMs
        /// as it is.
        /// </summary>
        private void cbFastTurn_Click(object sender, RoutedEventArgs e) {
            currentHotkey.fastTurn = cbFastTurn.IsChecked == true;
            if (currentHotkey.fastTurn) {
                currentHotkey.timeoutMs = Int64.Parse(tbFastTurnTimeout.Text);
            }
        }

        /// <summary>
        /// Right-click resets the box to the NONE placeholder, which removes the event through the
        /// selection handler.
        /// </summary>
        private void cbKeyDown_MouseRightButtonUp(object sender, MouseButtonEventArgs e) {
            cbKeyDown.SelectedIndex = 0;
        }

        private void cbKeyUp_MouseRightButtonUp(object sender, MouseButtonEventArgs e) {
            cbKeyUp.SelectedIndex = 0;
        }

        /// <summary>
        /// Toggling long click also re-reads the timeout and relabels the down and up boxes as long
        /// and short click.
        /// </summary>
        private void cbLongClick_Click(object sender, RoutedEventArgs e) {
            if (currentHotkey != null) {
                currentHotkey.longClick = cbLongClick.IsChecked == true;
                currentHotkey.longClickTimeoutMs = Int64.Parse(tbLongClickTimeout.Text);
                SetUDLabels();
            }
        }

        private void SetUDLabels() {
            if (currentHotkey.longClick) {
                lbDownEvent.Content = "Long Click:";
                lbUpEvent.Content = "Short Click:";
            }
            else {
                lbDownEvent.Content = "Key Down Event:";
                lbUpEvent.Content = "Key Up Event:";
            }
        }

        /// <summary>
        /// Same stepping as the fast-turn timeout, stored into longClickTimeoutMs.
        /// </summary>
        private void tbLongClickTimeout_MouseWheel(object sender, MouseWheelEventArgs e) {
            long val = Int64.Parse(tbLongClickTimeout.Text);
            if (e.Delta > 0) {
                val += 10;
            }
            else {
                if (val > 50) val -= 10;
            }
            currentHotkey.longClickTimeoutMs = val;
            tbLongClickTimeout.Text = currentHotkey.longClickTimeoutMs + "";
        }

        /// <summary>
        /// A toggle. Locking takes the selected entry, never index 0 ("-"), as isolatedJoystick. It
        /// starts MouseHook only for "Mouse" and KeyboardHook only for "Keyboard", and stops
        /// whichever hook does not apply. Unlocking clears the isolation and selects "-", which
        /// runs CbJoysticks_SelectionChanged, and leaves both hooks as they were. Red text means
        /// locked, green means unlocked.
        /// </summary>
        private void bLockDevice_Click(object sender, RoutedEventArgs e) {
            if (isolatedJoystick == null) {
                if (cbJoysticks.SelectedIndex > 0) {
                    isolatedJoystick = cbJoysticks.SelectedItem.ToString();
                    bLockDevice.Foreground = new SolidColorBrush(Colors.Red);
                    if (isolatedJoystick.Equals("Mouse")) {
                        MouseHook.Start();
                    }
                    else {
                        MouseHook.Stop();
                    }
                    if (isolatedJoystick.Equals("Keyboard")) {
                        KeyboardHook.Start();
                    }
                    else {
                        KeyboardHook.Stop();
                    }
                }
            }
            else {
                isolatedJoystick = null;
                bLockDevice.Foreground = new SolidColorBrush(Colors.Green);
                cbJoysticks.SelectedIndex =0;
            }
        }

        /// <summary>
        /// Left click adds the selected entry to ignoredDevices and turns the button red. Right
        /// click empties the list and turns it orange.
        /// </summary>
        private void bIgnoreDevice_MouseDown(object sender, MouseButtonEventArgs e) {
            if (e.ChangedButton == MouseButton.Left) {
                String ph = cbJoysticks.SelectedItem.ToString();
                if (!ignoredDevices.Contains(ph)) {
                    ignoredDevices.Add(ph);
                    bIgnoreDevice.Foreground = new SolidColorBrush(Colors.Red);
                }
            }
            if (e.ChangedButton == MouseButton.Right) {
                ignoredDevices.Clear();
                bIgnoreDevice.Foreground = new SolidColorBrush(Colors.Orange);
            }
        }

        /// <summary>
        /// Left click records the target's Assigned text as ignored and clears the target and its
        /// text box. Right click forgets all ignored controls.
        /// </summary>
        private void bIgnoreJoyControl_MouseDown(object sender, MouseButtonEventArgs e) {
            if (e.ChangedButton == MouseButton.Left && tbJoyControl.Text != null && toProcess != null && tbJoyControl.Text.Length > 0) {
                if (!ignoredButtons.Contains(toProcess.Assigned)) {
                    ignoredButtons.Add(toProcess.Assigned);
                    bIgnoreJoyControl.Foreground = new SolidColorBrush(Colors.Red);
                }
                if (toProcess != null) { toProcess.Clear(); }
                tbJoyControl.Text = "";
            }
            if (e.ChangedButton == MouseButton.Right) {
                ignoredButtons.Clear();
                bIgnoreJoyControl.Foreground = new SolidColorBrush(Colors.Orange);
            }
        }

        /// <summary>
        /// Devices other than mouse or keyboard are added to the device box once and then selected.
        /// For mouse or keyboard, the box changes only when it shows "-" or nothing. Selecting the
        /// binding's own device passes the equality check in CbJoysticks_SelectionChanged, so that
        /// handler does not clear it.
        /// </summary>
        private void SetAssignedBoxes(GlobalHotkey refObj) {
            if (!(refObj.AssignedDevice.Contains("Mouse") || refObj.AssignedDevice.Contains("Keyboard"))) {
                if (!cbJoysticks.Items.Contains(refObj.AssignedDevice)) {
                    cbJoysticks.Items.Add(refObj.AssignedDevice);
                }
                cbJoysticks.SelectedItem = refObj.AssignedDevice;
            }
            else {
                if(cbJoysticks.SelectedIndex <= 0) { 
                    if (refObj.AssignedDevice.Contains("Mouse")) { 
                        cbJoysticks.SelectedItem = "Mouse"; 
                    }
                    if (refObj.AssignedDevice.Contains("Keyboard")) { 
                        cbJoysticks.SelectedItem = "Keyboard"; 
                    }
                }
            }
            
            tbJoyControl.Text = refObj.AssignedButton;
        }

        private void bControlLock_Click(object sender, RoutedEventArgs e) {
            bControlLock.Visibility = Visibility.Collapsed;
            controlLock = false;
        }

        /// <summary>
        /// Each wheel step changes the roll multiplier by one, kept within 1 to 9
        /// (TbUpoll_MouseWheel does the same for the up roll).
        /// </summary>
        private void TbDownRoll_MouseWheel(object sender, MouseWheelEventArgs e) {
            if (e.Delta > 0) {
                if (downRoll < 9) { downRoll++; }
            }
            else if (downRoll > 1) { downRoll--; }
            tbDownRoll.Text = downRoll + "";
        }

        private void TbUpoll_MouseWheel(object sender, MouseWheelEventArgs e) {
            if (e.Delta > 0) {
                if (upRoll < 9) { upRoll++; }
            }
            else if (upRoll > 1) { upRoll--; }
            tbUpRoll.Text = upRoll + "";
        }

        /// <summary>
        /// Isolation is cleared first, so the toggle call then locks the newly chosen entry unless
        /// it is "-".
        /// </summary>
        private void cbJoysticks_DropDownClosed(object sender, EventArgs e) {
            this.isolatedJoystick = null;
            this.bLockDevice_Click(null, null);
        }

        /// <summary>
        /// Value boxes stay read-only until double-clicked; pressing Enter or losing focus makes
        /// them read-only again.
        /// </summary>
        private void tbValue_MouseDoubleClick(object sender, MouseButtonEventArgs e) {
            ((TextBox)sender).IsReadOnly = false;
        }

        private void tbValue_PreviewKeyDown(object sender, KeyEventArgs e) {
            if (e.Key == Key.Return) {
                ((TextBox)sender).IsReadOnly = true;
                cbKeyDown.Focus();
            }
        }

        private void tbValue_LostFocus(object sender, RoutedEventArgs e) {
            ((TextBox)sender).IsReadOnly = true;
        }

        /// <summary>
        /// Per-keystroke filter: input containing anything other than digits and '-' is rejected.
        /// </summary>
        private void tbValue_PreviewTextInput(object sender, TextCompositionEventArgs e) {
            e.Handled = _regex.IsMatch(e.Text);
        }

        /// <summary>
        /// A lone "-" is allowed so a negative number can be typed. Text that fails to parse, such
        /// as "5-", empties the box. That change re-enters this handler, whose parse of "" fails
        /// and sets "" again without raising a further change, so downValue keeps its previous
        /// value.
        /// </summary>
        private void tbDownValue_TextChanged(object sender, TextChangedEventArgs e) {
            try {
                if (((TextBox)sender).Text.Equals("-")) {
                    return;
                }
                downValue = Int64.Parse(((TextBox)sender).Text);
            }
            catch {
                ((TextBox)sender).Text = "";
            }
        }

        /// <summary>
        /// Same rules as tbDownValue_TextChanged, applied to upValue.
        /// </summary>
        private void tbUpValue_TextChanged(object sender, TextChangedEventArgs e) {
            try {
                if (((TextBox)sender).Text.Equals("-")) {
                    return;
                }
                upValue = Int64.Parse(((TextBox)sender).Text);
            }
            catch {
                ((TextBox)sender).Text = "";
            }
        }
    }
}
