/*
 * Builds a single input binding in a WPF dialog and hands the finished GlobalHotkey to OnButtonAdd
 * subscribers when Add is pressed. A 10 ms timer polls DirectInput joysticks and XInput gamepads
 * and drains MainWindow's input-event queue, writing each detected press into either the main
 * hotkey or its combinedKey, depending on which input section is active. Keyboard and mouse input
 * comes in through static hooks, which run only after bLockDevice_Click locks the dialog onto
 * "Keyboard" or "Mouse". The down and up simulator events are chosen through a modal EventTree
 * opened from the combo boxes, and the numeric boxes are edited with the mouse wheel or by typing.
 * The ignore lists and the device lock filter which inputs may be learned, and bKeyAdd_Click
 * copies the box values into the hotkey before raising the event.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Interop;
using Newtonsoft.Json;
using SharpDX.DirectInput;
using TormeLia.SimConnectDefinitions;
using System.Windows.Threading;
using PortMidiNET = Imp.PortMidiDotNet;
using TormeLia;
using TormeLia.Helpers;

namespace TormeLia
{
    /// <summary>
    /// Interaction logic for AddButton.xaml
    /// </summary>
    public partial class AddButton : Window
    {
        /// <summary>
        /// Matches any run of characters other than digits and '-', so tbValue_PreviewTextInput can
        /// reject typed text containing such characters.
        /// </summary>
        private static readonly Regex _regex = new Regex("[^0-9-]+");


        /// <summary>
        /// A WinForms timer, so its Tick runs on the UI thread and the handler can update WPF
        /// controls directly.
        /// </summary>
        System.Windows.Forms.Timer joystickDefTimer = null;


        /// <summary>
        /// A private copy of the caller's device list, pruned of devices that fail a state read in
        /// the constructor.
        /// </summary>
        private List<ActiveJoystick> allJoysticks = new List<ActiveJoystick>();
        public delegate void AddButtonDelegate(GlobalHotkey _args);
        /// <summary>
        /// Raised once, from bKeyAdd_Click, with the finished hotkey just before the window closes.
        /// </summary>
        public event AddButtonDelegate OnButtonAdd;

        /// <summary>
        /// The hotkey being built. Several handlers create it lazily, because the timer, keyboard
        /// hook, label box and combo boxes can each be the first to need it.
        /// </summary>
        GlobalHotkey currentHotkey;
        /// <summary>
        /// Where the timer writes learned input: currentHotkey in MAIN_BUTTON mode, its combinedKey
        /// in COMBO_BUTTON mode. In the other modes it keeps whatever it last pointed to.
        /// </summary>
        GlobalHotkey toProcess;
        /// <summary>
        /// A scratch hotkey. Its Assigned string is built the same way as toProcess's, so a
        /// candidate input can be checked against ignoredButtons before anything is overwritten.
        /// </summary>
        GlobalHotkey dummyHotkey;
        /// <summary>
        /// True while the event tree opened from a key combo box is showing, so that keystrokes
        /// typed there are not learned as the binding.
        /// </summary>
        bool comboboxOpen;
        /// <summary>
        /// The combo box whose drop-down opened the event tree, so EventTree_OnItemSelected knows
        /// which box to fill.
        /// </summary>
        ComboBox selectedComboBox = null;
        /// <summary>
        /// The values and roll multipliers shown in the down and up boxes. The rolls stay within 1
        /// to 9 and are copied into the events on Add.
        /// </summary>
        long downValue = 1;
        int downRoll = 1;
        long upValue = 1;
        int upRoll = 1;
        List<PortMidiNET.MidiDeviceInfo> midiInputDevices = new List<PortMidiNET.MidiDeviceInfo>();
        /// <summary>
        /// Holds one entry per distinct MIDI event (by MidiEvent.Equals) seen while the dialog is
        /// open. Repeats update the stored entry instead of adding another.
        /// </summary>
        public List<MidiEvent> midiEventList = new List<MidiEvent>();
        /// <summary>
        /// Selects which part of the binding the next input fills. Exactly one section is active,
        /// and HandleLeds reflects it.
        /// </summary>
        enum INPUT_TYPE
        {
            MAIN_BUTTON,
            COMBO_BUTTON,
            VIRTUAL_KEY,
            CUSTOM_LABEL
        }
        INPUT_TYPE activeInput = INPUT_TYPE.MAIN_BUTTON;
        /// <summary>
        /// Holds Assigned strings of controls to skip while learning. They are filled from
        /// toProcess in bIgnoreJoyControl_MouseDown.
        /// </summary>
        private List<string> ignoredButtons = new List<string>();
        /// <summary>
        /// Holds display names taken from cbJoysticks. Matching joysticks, MIDI device ids and
        /// "Keyboard" are skipped.
        /// </summary>
        private List<string> ignoredDevices = new List<string>();

        /// <summary>
        /// Holds the cbJoysticks entry the dialog is locked to, or null when unlocked. When set,
        /// only that device is polled, and it decides which hooks run.
        /// </summary>
        string isolatedJoystick = null;

        /// <summary>
        /// Copies the device lists, drops devices that cannot be read, and starts polling before
        /// the window is shown. Because polling starts here, the first ticks can arrive before
        /// Loaded has filled the combo boxes.
        /// </summary>
        public AddButton(List<ActiveJoystick> allJoysticks,List<PortMidiNET.MidiDeviceInfo> midiInputDevices)
        {
            InitializeComponent();

            this.Loaded += AddAxisButton_Loaded;
            Closing += AddAxisButton_Closing;
            this.allJoysticks.AddRange(allJoysticks);
            this.midiInputDevices.AddRange(midiInputDevices);


            // Each DirectInput device gets one state read here. Any exception marks it broken, so
            // the timer never polls it. Gamepads (null joystick) are not checked.
            List<ActiveJoystick> brokenDevices = new List<ActiveJoystick>();
            foreach (ActiveJoystick aj in this.allJoysticks)
            {
                if(aj.joystick != null)
                {
                    try
                    {
                        JoystickState js = new JoystickState();

                        aj.joystick.GetCurrentState(ref js);
                        int[] currentState = aj.GetChangedButtons(js).ToArray();
                    }
                    catch
                    {
                        brokenDevices.Add(aj);
                    }
                }
            }
            // The caller's list still holds the device, so it is only left out here.
            foreach(ActiveJoystick bd in brokenDevices)
            {
                this.allJoysticks.Remove(bd);
            }

            // Polls every 10 ms until AddAxisButton_Closing stops the timer.
            joystickDefTimer = new System.Windows.Forms.Timer();
            joystickDefTimer.Interval = 10;
            joystickDefTimer.Tick += JoystickDefTimer_Tick;
            joystickDefTimer.Start();

            // Puts the starting value of 1 into each value box so the boxes and fields agree.
            tbDownValue.Text = downValue.ToString();
            tbUpValue.Text = upValue.ToString();

            dummyHotkey = new GlobalHotkey();
        }


        /// <summary>
        /// Turns a hooked mouse click or wheel move into a MidiEvent of type MOUSE, so the timer's
        /// queue loop can learn it like a MIDI control. It only acts while the dialog is locked to
        /// "Mouse".
        /// </summary>
        private void MouseHook_OnMouseAction(MouseArgs _args)
        {
            // The right button's release is the mouse yoke's; only presses are learned.
            if (isolatedJoystick == null || !isolatedJoystick.Equals("Mouse") || _args.mCode == Helpers.MouseHook.WM_RBUTTONUP)
            {
                return;
            }



            // The -9999 here is the id IsMidiEventFromDevice accepts for "Mouse", so lock and
            // ignore checks recognise these events.
            MidiEvent me = new MidiEvent(-9999, _args.mCode, _args.mAction, 1);
            me.eventType = MidiEventType.MOUSE;
            // Both vertical and horizontal wheel messages are split by the sign of mAction: a
            // negative value becomes MOUSE_WHEEL_UP and anything else becomes MOUSE_WHEEL_DOWN.
            if (_args.mCode == Helpers.MouseHook.WM_MOUSEWHEEL || _args.mCode == Helpers.MouseHook.WM_MOUSEHWHEEL)
            {
                if (_args.mAction < 0)
                {
                    me.encoderType = MidiEncoderType.MOUSE_WHEEL_UP;
                }
                else
                {
                    me.encoderType = MidiEncoderType.MOUSE_WHEEL_DOWN;
                    
                }
            }
            else
            {
                me.encoderType = MidiEncoderType.MOUSE_CLICK;
               
            }
            // The event is queued on MainWindow rather than assigned here, so it is filtered and
            // stored by the same path as MIDI input in JoystickDefTimer_Tick.
            MainWindow.Instance.EnqueueMIDIEvent(me);
        }

        /// <summary>
        /// Restores the saved window position (centering on the owner if that fails), seeds the
        /// combo boxes and subscribes to the hooks. Subscribing does not start the hooks;
        /// bLockDevice_Click does.
        /// </summary>
        private void AddAxisButton_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                this.WindowStartupLocation = WindowStartupLocation.Manual;
                this.Left = Properties.Settings.Default.AddButtonWindowLocationLeft;
                this.Top = Properties.Settings.Default.AddButtonWindowLocationTop;
            }
            catch
            {
                this.WindowStartupLocation = WindowStartupLocation.CenterOwner; ;
            }
            // The "NONE" entry sits at index 0 in both key combo boxes. Selecting index 0
            // elsewhere (right-click, unchecking sim key) means "no event".
            cbKeyDown.Items.Add(new FlightSimEvent("NONE", "NONE", "None"));
            cbKeyUp.Items.Add(new FlightSimEvent("NONE", "NONE", "None"));
            cbKeyDown.SelectedIndex = 0;
            cbKeyUp.SelectedIndex = 0;
            cbEndless.IsChecked = false;
            cbEndless.Visibility = Visibility.Hidden;
            cbSimKey.IsChecked = false;

            // Index 0 "-" means no device. bLockDevice_Click refuses to lock onto it because it
            // requires SelectedIndex > 0. Joystick names are appended later by SetAssignedBoxes.
            cbJoysticks.Items.Clear();
            cbJoysticks.Items.Add("-");
            cbJoysticks.Items.Add("Keyboard");
            cbJoysticks.Items.Add("Mouse");
            cbJoysticks.Items.Add("Voice");
            cbJoysticks.SelectedIndex = 0;

            MouseHook.OnMouseAction += MouseHook_OnMouseAction;
            KeyboardHook.OnKeyAction += KeyboardHook_OnKeyAction;


            HandleLeds();
        }

        /// <summary>
        /// Saves the position, ignoring save errors. It then detaches from the static hook events,
        /// which would otherwise keep calling into this closed window, and stops polling.
        /// </summary>
        private void AddAxisButton_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {

            try
            {
                Properties.Settings.Default.AddButtonWindowLocationLeft = this.Left;
                Properties.Settings.Default.AddButtonWindowLocationTop = this.Top;

                Properties.Settings.Default.Save();
            }
            catch
            {
            }
            MouseHook.OnMouseAction -= MouseHook_OnMouseAction;
            KeyboardHook.OnKeyAction -= KeyboardHook_OnKeyAction;

            joystickDefTimer.Stop();
        }

        /// <summary>
        /// Each tick picks the target hotkey, then scans devices in list order. The first newly
        /// pressed joystick button, then POV, then gamepad button is written to the target and the
        /// tick returns. If no device input is found, all queued MIDI/mouse events are drained, and
        /// the last one processed wins.
        /// </summary>
        private void JoystickDefTimer_Tick(object sender, EventArgs e)
        {
            if (currentHotkey == null)
            {
                currentHotkey = new GlobalHotkey(true);
            }

            // In COMBO_BUTTON mode the combined key is created on demand, so learning a combo
            // never needs a separate setup step.
            if (activeInput == INPUT_TYPE.COMBO_BUTTON)
            {
                if (currentHotkey.combinedKey == null)
                {
                    currentHotkey.combinedKey = new GlobalHotkey(true);
                }
                toProcess = currentHotkey.combinedKey;
            }
            if (activeInput == INPUT_TYPE.MAIN_BUTTON)
            {
                toProcess = currentHotkey;
            }
            

            foreach (ActiveJoystick aj in allJoysticks)
            {
                try
                {
                    // When locked, every device whose display text differs from the lock is
                    // skipped, so two devices pressed together cannot race.
                    if(isolatedJoystick != null &&  !aj.DisplayText.Equals(isolatedJoystick))
                    {
                        continue;
                    }
                    if(ignoredDevices.Contains(aj.DisplayText))
                    {
                        continue;
                    }

                    if (aj.joystick != null)
                    {
                        JoystickState js = new JoystickState();

                        aj.joystick.GetCurrentState(ref js);
                        // Only buttons reported as changed are considered, and the js.Buttons
                        // check below keeps just those now pressed, so a release or a held button
                        // does not re-learn.
                        int[] currentState = aj.GetChangedButtons(js).ToArray();
                        foreach (int button in currentState)
                        {
                            if (js.Buttons[button])
                            {

                                // dummyHotkey is given the same identity toProcess would get, and
                                // its Assigned string is compared with the ignore list. An ignored
                                // button is skipped and the next changed button is tried.
                                if (ignoredButtons.Count > 0)
                                {
                                    dummyHotkey.Clear();
                                    dummyHotkey.SetJoystick(aj.joystick.Information.InstanceGuid, aj.joystick.Information.InstanceName, button);
                                    if (ignoredButtons.Contains(dummyHotkey.Assigned))
                                    {
                                        continue;
                                    }
                                }

                                // A target of type NONE is unregistered, and a target of another
                                // kind (key, MIDI) is cleared before the joystick data is written.
                                // Joystick over joystick is overwritten without clearing.
                                if (toProcess.ButtonType == BUTTON_TYPE.NONE)
                                {
                                    toProcess.Unregister();
                                }

                                if (toProcess.ButtonType != BUTTON_TYPE.JOYSTICK)
                                {
                                    toProcess.Clear();
                                }

                                toProcess.SetJoystick(aj.joystick.Information.InstanceGuid, aj.joystick.Information.InstanceName, button);

                                // The combo's text goes to the shift box, while a main assignment
                                // fills the device and control boxes. The endless option is hidden
                                // because it is only shown for MIDI.
                                if (activeInput == INPUT_TYPE.COMBO_BUTTON)
                                {
                                    tbShiftJoyControl.Text = toProcess.Assigned;
                                }

                                if (activeInput == INPUT_TYPE.MAIN_BUTTON)
                                {
                                    SetAssignedBoxes(toProcess);
                                    cbEndless.Visibility = Visibility.Hidden;
                                }
                                // Returning here leaves later devices and the MIDI queue for the
                                // next tick, so queued events wait at most one more tick per
                                // press.
                                return;

                            }
                        }

                        // A POV reports -1 or less when centred. Any value of 0 or more counts as
                        // a press, and that value becomes part of the binding, so each direction
                        // is a separate control.
                        for (int i = 0; i < aj.joystick.Capabilities.PovCount; i++)
                        {
                            int val = js.PointOfViewControllers[i];
                            if (val >= 0)
                            {
                                if (ignoredButtons.Count > 0)
                                {
                                    dummyHotkey.Clear();
                                    dummyHotkey.SetJoystick(aj.joystick.Information.InstanceGuid, aj.joystick.Information.InstanceName, i, val);
                                    if (ignoredButtons.Contains(dummyHotkey.Assigned))
                                    {
                                        continue;
                                    }
                                }
                                if (toProcess.ButtonType == BUTTON_TYPE.NONE)
                                {
                                    toProcess.Unregister();
                                }

                                if (toProcess.ButtonType != BUTTON_TYPE.JOYSTICK)
                                {
                                    toProcess.Clear();
                                }

                                toProcess.SetJoystick(aj.joystick.Information.InstanceGuid, aj.joystick.Information.InstanceName, i, val);

                                if (activeInput == INPUT_TYPE.COMBO_BUTTON)
                                {
                                    tbShiftJoyControl.Text = toProcess.Assigned;
                                }

                                if (activeInput == INPUT_TYPE.MAIN_BUTTON)
                                {
                                    SetAssignedBoxes(toProcess);
                                    cbEndless.Visibility = Visibility.Hidden;
                                }
                                return;
                            }
                        }
                    }
                    else if (aj.gamepad != null)
                    {
                        SharpDX.XInput.State gpState = aj.gamepad.GetState();
                        foreach (int button in aj.GetPressedButtons(gpState.Gamepad))
                        {
                            if (ignoredButtons.Count > 0)
                            {
                                dummyHotkey.Clear();
                                dummyHotkey.SetJoystick(aj.gamePadGuid, aj.DisplayText, button);
                                if (ignoredButtons.Contains(dummyHotkey.Assigned))
                                {
                                    continue;
                                }
                            }
                            if (toProcess.ButtonType == BUTTON_TYPE.NONE)
                            {
                                toProcess.Unregister();
                            }

                            if (toProcess.ButtonType != BUTTON_TYPE.JOYSTICK)
                            {
                                toProcess.Clear();
                            }

                            toProcess.SetJoystick(aj.gamePadGuid, aj.DisplayText, button);

                            if (activeInput == INPUT_TYPE.COMBO_BUTTON)
                            {
                                tbShiftJoyControl.Text = toProcess.Assigned;
                            }

                            if (activeInput == INPUT_TYPE.MAIN_BUTTON)
                            {
                                SetAssignedBoxes(toProcess);
                                cbEndless.Visibility = Visibility.Hidden;
                            }
                            return;
                        }
                    }
                }
                catch
                {

                }
            }

            //Handle MIDI events
            InputEvent nextEvt = null;
            // Non-MIDI items are dequeued and dropped. The queue is drained completely each tick,
            // so nothing builds up while the dialog is open.
            while (MainWindow._InputEventQueue.TryDequeue(out nextEvt))
            {
                if (nextEvt is MidiEvent)
                {
                    MidiEvent midiEvt = (MidiEvent)nextEvt;

                    // When locked, only events whose device id matches the lock are kept. For
                    // example, a lock on "Mouse" keeps only id -9999.
                    if(isolatedJoystick != null)
                    {
                        if (!IsMidiEventFromDevice(isolatedJoystick, midiEvt.deviceId))
                        {
                            continue;
                        }
                    }

                    bool ignoreEvent = false;
                    foreach( string d in ignoredDevices)
                    {
                        if(IsMidiEventFromDevice(d,midiEvt.deviceId))
                        {
                            ignoreEvent = true;
                            break;
                        }
                    }
                    if(ignoreEvent == true)
                    {
                        continue;
                    }

                    


                    // If an equal event is already known, its stored instance is updated and used
                    // from here on. The binding is then built from that accumulated entry, and the
                    // list never holds duplicates.
                    bool foundMidi = false;
                    foreach(MidiEvent me in midiEventList)
                    {
                        if(me.Equals(midiEvt))
                        {
                            foundMidi = true;
                            me.Update(midiEvt);
                            midiEvt = me;
                            break;
                        }
                    }
                    if(foundMidi == false)
                    {
                        midiEventList.Add(midiEvt);
                    }

                    // The endless checkbox is part of the identity, so an ignore entry recorded
                    // with one endless setting does not match the other.
                    if (ignoredButtons.Count > 0)
                    {
                        dummyHotkey.Clear();
                        dummyHotkey.SetMidiEvent(midiEvt.deviceId, midiEvt.midiChannel, midiEvt.eventId, midiEvt.encoderType, cbEndless.IsChecked.Value);

                        if (ignoredButtons.Contains(dummyHotkey.Assigned))
                        {
                            continue;
                        }
                    }

                    if (toProcess.ButtonType == BUTTON_TYPE.NONE)
                    {
                        toProcess.Unregister();
                    }

                    // Unlike the joystick branches, this clears whenever the target is not already
                    // MIDI, so a joystick binding is reset before MIDI data is written.
                    if (toProcess.ButtonType != BUTTON_TYPE.MIDI)
                    {
                        toProcess.Clear();
                    }

                    toProcess.SetMidiEvent(midiEvt.deviceId, midiEvt.midiChannel, midiEvt.eventId, midiEvt.encoderType, cbEndless.IsChecked.Value);

                    if (activeInput == INPUT_TYPE.COMBO_BUTTON)
                    {
                        tbShiftJoyControl.Text = toProcess.Assigned;
                    }

                    if (activeInput == INPUT_TYPE.MAIN_BUTTON)
                    {
                        SetAssignedBoxes(toProcess);
                        // Only main MIDI assignments show the endless option. Joystick and
                        // keyboard assignments hide it again.
                        cbEndless.Visibility = Visibility.Visible;
                    }
                }
            }
        }
        /// <summary>
        /// Checks whether a device id belongs to a cbJoysticks display string. For a string such as
        /// "Pad # [3]", idStart points after "# [", the substring drops the final "]", and "3" is
        /// parsed and compared. "Mouse" matches only -9999, "WebAPI" matches any id of 0 or more,
        /// and null or any other string matches nothing.
        /// </summary>
        bool IsMidiEventFromDevice(string deviceString,int deviceId)
        {
            if (deviceString != null)
            {
                if(deviceString.Contains("# ["))
                {
                    int idStart = deviceString.IndexOf("# [") + 3;
                    int deviceStringId = int.Parse(deviceString.Substring(idStart, deviceString.Length - idStart - 1));
                    if (deviceId == deviceStringId)
                    {
                        return true;
                    }
                }
                else if( deviceString.Equals("Mouse"))
                {
                    if( deviceId == -9999)
                    {
                        return true;
                    }
                }
                else if( deviceString.Equals("WebAPI"))
                {
                    if(deviceId >= 0 )
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Handles hooked keystrokes. In VIRTUAL_KEY mode it builds the virtual key/modifier
        /// sequence on currentHotkey. Otherwise it learns the key as the main or combo binding, but
        /// only while the dialog is locked to "Keyboard".
        /// </summary>
        private void KeyboardHook_OnKeyAction(KeyArgs _args)
        {
            // Keystrokes are ignored while the event tree from a key combo box is open, and in
            // label mode, where typing goes into the label box.
            if (comboboxOpen)
            {
                return;
            }
            if (activeInput == INPUT_TYPE.CUSTOM_LABEL)
            {
                return;
            }
            

            if (activeInput != INPUT_TYPE.VIRTUAL_KEY)
            {
                if (isolatedJoystick == null || !isolatedJoystick.Equals("Keyboard"))
                {
                    return;
                }
            }

            if (ignoredDevices.Contains("Keyboard"))
            {
                return;
            }



            // Setting Action to "Virtual Key" satisfies the Action check in bKeyAdd_Click, so a
            // binding with only a virtual key and no simulator event can still be added.
            if (activeInput == INPUT_TYPE.VIRTUAL_KEY)
            {
                if (currentHotkey == null)
                {
                    currentHotkey = new GlobalHotkey(true);
                }
                currentHotkey.Action = "Virtual Key";

                uint key = _args.key;
                // Key codes in these two ranges, and the single extra value, go to
                // AddVirtualModifier. All other codes are appended with AddVirtualKey, and the
                // text box shows the combined AssignedVirtualKey.
                if ( ( key >= 0x10 && key <= 0x11 ) || ( key >= 0xA0 && key <= 0xA5 ) || key == 0x40000 ) 
                {
                    currentHotkey.AddVirtualModifier(_args);

                }
                else
                {
                    currentHotkey.AddVirtualKey(_args);

                }

                tbVirtualKey.Text = currentHotkey.AssignedVirtualKey;

                
                return;
            }
            else
            {
                GlobalHotkey refObj = null;

                if (currentHotkey == null)
                {
                    currentHotkey = new GlobalHotkey(true);
                }

                // Only MAIN_BUTTON and COMBO_BUTTON can reach this point, because the other two
                // modes returned earlier, so refObj is set.
                if (activeInput == INPUT_TYPE.MAIN_BUTTON)
                {
                    refObj = currentHotkey;
                }
                if(activeInput == INPUT_TYPE.COMBO_BUTTON)
                {
                    if (currentHotkey.combinedKey == null)
                    {
                        currentHotkey.combinedKey = new GlobalHotkey(true);
                    }
                    refObj = currentHotkey.combinedKey;
                }

                // Any existing binding of any kind, including an earlier key, is cleared first, so
                // the new key replaces it.
                if (refObj.ButtonType != BUTTON_TYPE.NONE)
                {
                    refObj.Clear();
                }
                refObj.SetKey((System.Windows.Forms.Keys)_args.key);
                cbEndless.Visibility = Visibility.Hidden;


                if (activeInput == INPUT_TYPE.COMBO_BUTTON)
                {
                    tbShiftJoyControl.Text = refObj.Assigned;
                }
                if (activeInput == INPUT_TYPE.MAIN_BUTTON)
                {
                    SetAssignedBoxes(refObj);
                }
            }
        }

        private void bCancelKeyMod_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Finishes the binding and raises OnButtonAdd. Nothing happens unless a hotkey exists, its
        /// Assigned text is non-empty, and it has either an Action (from a simulator event or
        /// virtual key) or a virtual key.
        /// </summary>
        private void bKeyAdd_Click(object sender, RoutedEventArgs e)
        {
            if (currentHotkey != null)
            {
                if (currentHotkey.Assigned != String.Empty)
                {
                    if (currentHotkey.Action != null || currentHotkey.HasVirtualKey())
                    {

                        // A value or roll that fails to parse leaves the event's earlier
                        // ValueToSet and RollMultiplier unchanged. The dialog still closes.
                        if (currentHotkey.downEvent != null)
                        {
                            try
                            {
                                currentHotkey.downEvent.ValueToSet = long.Parse(tbDownValue.Text);
                                currentHotkey.downEvent.RollMultiplier = int.Parse(tbDownRoll.Text);
                            }
                            catch { }
                        }
                        if (currentHotkey.upEvent != null)
                        {
                            try
                            {
                                currentHotkey.upEvent.ValueToSet = long.Parse(tbUpValue.Text);
                                currentHotkey.upEvent.RollMultiplier = int.Parse(tbUpRoll.Text);
                            }
                            catch { }
                        }

                        currentHotkey.IsSimKey = cbSimKey.IsChecked.Value;

                        // A checked repeat box stores 0, and an unchecked box stores 16384.
                        currentHotkey.repeat = cbRepeat.IsChecked.Value ? 0 : 16384;
      
                        currentHotkey.adaptiveRepeat = cbAdaptive.IsChecked.Value;
                        // The radio buttons map to repeatFrequency 1 (high), 4 (medium) and 8
                        // (low). If none is checked, the hotkey keeps its current value.
                        if (rbHigh.IsChecked.Value)
                        {
                            currentHotkey.repeatFrequency = 1;
                        }
                        if (rbMedium.IsChecked.Value)
                        {
                            currentHotkey.repeatFrequency = 4;
                        }
                        if (rbLow.IsChecked.Value)
                        {
                            currentHotkey.repeatFrequency = 8;
                        }

                        // A combo slot whose Assigned reads "None" is dropped, so opening combo
                        // mode without pressing anything does not add an empty combo.
                        if (currentHotkey.combinedKey != null)
                        {
                            if( currentHotkey.combinedKey.Assigned.Equals("None"))
                            {
                                currentHotkey.combinedKey = null;
                            }
                        }

                        if( currentHotkey.longClick == true)
                        {
                            currentHotkey.longClickTimeoutMs = long.Parse(tbLongClickTimeout.Text);
                        }

                        // For "Voice" the hotkey is cleared first and then given the typed phrase,
                        // so the learned device data is replaced by the voice command.
                        if(cbJoysticks.SelectedItem != null)
                        {
                            if(cbJoysticks.SelectedItem.ToString().Equals("Voice"))
                            {
                                currentHotkey.Clear();
                                currentHotkey.voiceCommand = tbJoyControl.Text;
                            }
                        }

                        if (OnButtonAdd != null)
                        {
                            OnButtonAdd(currentHotkey);
                        }

                        this.Close();
                    }
                }
            }
        }

        /// <summary>
        /// Applies the chosen down event. "NONE" clears downEvent and Action. Any other event is
        /// stored as its clone(), and Action takes its DisplayString, or its Description when
        /// DisplayString is empty.
        /// </summary>
        private void CbKeyDown_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            FlightSimEvent simEvent = (FlightSimEvent)cbKeyDown.SelectedItem;

            if (currentHotkey == null)
            {
                currentHotkey = new GlobalHotkey(true);
            }
            if (simEvent.SimulatorEventName.Equals("NONE"))
            {
                currentHotkey.downEvent = null;

                currentHotkey.Action = null;
            }
            else
            {
                currentHotkey.downEvent = simEvent.clone();
                if (simEvent.DisplayString != String.Empty)
                {
                    currentHotkey.Action = simEvent.DisplayString;
                }
                else
                {
                    currentHotkey.Action = simEvent.Description;
                }

                cbKeyDown.ToolTip = simEvent.Description;
            }

            // Reaching a selection means the event tree has finished, so keyboard learning is
            // allowed again.
            comboboxOpen = false;
        }

        /// <summary>
        /// Applies the chosen up event. With "NONE", Action falls back to the down event's text (or
        /// null if there is none), so the label keeps describing whichever event remains.
        /// </summary>
        private void CbKeyUp_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            FlightSimEvent simEvent = (FlightSimEvent)cbKeyUp.SelectedItem;
            if (currentHotkey == null)
            {
                currentHotkey = new GlobalHotkey(true);
            }
            if (simEvent.SimulatorEventName.Equals("NONE"))
            {

                currentHotkey.upEvent = null;
                if (currentHotkey.downEvent == null)
                {
                    currentHotkey.Action = null;
                }
                else if (currentHotkey.downEvent.DisplayString != String.Empty)
                {
                    currentHotkey.Action = currentHotkey.downEvent.DisplayString;
                }
                else
                {
                    currentHotkey.Action = currentHotkey.downEvent.Description;
                }
            }
            else
            {
                currentHotkey.upEvent = simEvent.clone();
                if (simEvent.DisplayString != String.Empty)
                {
                    currentHotkey.Action = simEvent.DisplayString;
                }
                else
                {
                    currentHotkey.Action = simEvent.Description;
                }

                cbKeyUp.ToolTip = simEvent.Description;
            }
            comboboxOpen = false;
        }

        /// <summary>
        /// Maps an int to uint. Non-negative values pass unchanged. A negative value is added to
        /// 0xFFFFFFFF, so -1 gives 4294967294 and int.MinValue gives 2147483647.
        /// </summary>
        uint EncodeInt(int val)
        {
            if (val >= 0)
            {
                return System.Convert.ToUInt32(val); ;
            }
            else
            {
                return System.Convert.ToUInt32( 0xFFFFFFFF + System.Convert.ToInt32(val)); 
            }
        }
        /// <summary>
        /// Changes downValue with the wheel: +/-1 when the pointer is over the right half of the
        /// box, +/-100 over the left half. For example, two notches down on the left half turn 1
        /// into -199. The box is made read-only first, which ends any typing in progress.
        /// </summary>
        private void TbDownValue_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            TextBox tb = (TextBox)sender;
            System.Windows.Point pos = System.Windows.Input.Mouse.GetPosition(tb);

            if (tb.IsReadOnly == false)
            {
                tb.IsReadOnly = true;
            }

            

            // With no down event selected, the wheel changes nothing.
            FlightSimEvent downEvt = (FlightSimEvent)cbKeyDown.SelectedItem;
            if (downEvt == null)
            {
                return;
            }

            if (e.Delta > 0)
            {
                if(pos.X > tb.Width/2)
                {
                    downValue += 1;
                }
                else
                {
                    downValue += 100;
                }
            }
            else
            {
                if (pos.X > tb.Width / 2)
                {
                    downValue -= 1;
                }
                else
                {
                    downValue -= 100;
                }
             
            }
            tbDownValue.Text = downValue.ToString();
        }
        /// <summary>
        /// Same stepping as the down box: +/-1 on the right half, +/-100 on the left half, applied
        /// to upValue.
        /// </summary>
        private void TbUpValue_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            TextBox tb = (TextBox)sender;
            System.Windows.Point pos = System.Windows.Input.Mouse.GetPosition(tb);

            if (tb.IsReadOnly == false)
            {
                tb.IsReadOnly = true;
            }

            FlightSimEvent upEvt = (FlightSimEvent)cbKeyUp.SelectedItem;
            if (upEvt == null)
            {
                return;
            }

            if (e.Delta > 0)
            {
                if (pos.X > tb.Width / 2)
                {
                    upValue += 1;
                }
                else
                {
                    upValue += 100;
                }
            }
            else
            {
                if (pos.X > tb.Width / 2)
                {
                    upValue -= 1;
                }
                else
                {
                    upValue -= 100;
                }               
            }
            tbUpValue.Text = upValue.ToString();
        }

        /// <summary>
        /// The up event is only available in sim-key mode. Unchecking resets it to the "NONE" entry
        /// at index 0, so a hidden up event cannot stay selected.
        /// </summary>
        private void CbSimKey_Click(object sender, RoutedEventArgs e)
        {
            if (cbSimKey.IsChecked.Value == true)
            {
                cbKeyUp.IsEnabled = true;
            }
            else
            {
                cbKeyUp.IsEnabled = false;
                cbKeyUp.SelectedIndex = 0;
            }
        }

        private void CbKeyDown_DropDownClosed(object sender, EventArgs e)
        {
            comboboxOpen = false;
        }

        /// <summary>
        /// Replaces the normal drop-down with the modal EventTree. The list is closed at once, and
        /// comboboxOpen stops keystrokes typed in the tree from being learned. The tree's selection
        /// is sent back to the box stored in selectedComboBox.
        /// </summary>
        private void CbKeyDown_DropDownOpened(object sender, EventArgs e)
        {
            FlightSimEvent simEvent;
            comboboxOpen = true;
            cbKeyDown.IsDropDownOpen = false;
            selectedComboBox = (ComboBox)sender;
            if ( selectedComboBox.SelectedItem != null)
            {
                simEvent = (FlightSimEvent)selectedComboBox.SelectedItem;
            }
            else simEvent = null;

            // The tree starts at the currently selected event, or at nothing when the box is
            // empty.
            EventTree et = new EventTree(simEvent, false, true, true, false, false);
            et.OnItemSelected += EventTree_OnItemSelected;
            et.Closed += EventTree_Closed;
            et.Owner = this;
            et.ShowDialog();
        }

        private void BClearVirtual_Click(object sender, RoutedEventArgs e)
        {
            if (currentHotkey != null)
            {
                currentHotkey.ClearVirtualKey();
            }
            tbVirtualKey.Text = "None";
        }

        /// <summary>
        /// Copies the endless flag straight away, but the MIDI path in the timer also reads the
        /// checkbox each time it writes a binding.
        /// </summary>
        private void CbEndless_Click(object sender, RoutedEventArgs e)
        {
            if (currentHotkey != null)
            {
                currentHotkey.endless = cbEndless.IsChecked.Value;
            }
        }

        private void BClearCombo_Click(object sender, RoutedEventArgs e)
        {
            currentHotkey.combinedKey = null;
            tbShiftJoyControl.Text = "None";
        }

        private void EventTree_Closed(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Puts the tree's choice into selectedComboBox. A known event from FlightSimEventList is
        /// added once and selected. An unknown event in the LVAR or HVAR group gets a new
        /// FlightSimEvent, whose name and description are both the event id. Any other unknown
        /// choice changes nothing.
        /// </summary>
        private void EventTree_OnItemSelected(EventTreeSelection _args)
        {
            foreach (FlightSimEvent fe in FlightSimEventList.Instance.simEvents)
            {
                if (_args.EqualsEvent(fe))
                {
                    if (!selectedComboBox.Items.Contains(fe))
                    {
                        selectedComboBox.Items.Add(fe);
                    }
                    selectedComboBox.SelectedItem = fe;
                    return;
                }
            }


            if (_args.group.Equals(Definitions.LVAR_GROUP))
            {
                FlightSimEvent simEvt = new FlightSimEvent();
                simEvt.attachedEvent = MainWindow.EVENTS.NO_EVENT;
                simEvt.type = FS_EVENT_TYPE.LVAR;
                simEvt.Description = _args.eventId;
                simEvt.SimulatorEventName = _args.eventId;
                selectedComboBox.Items.Add(simEvt);
                selectedComboBox.SelectedItem = simEvt;
            }
            if (_args.group.Equals(Definitions.HVAR_GROUP))
            {
                FlightSimEvent simEvt = new FlightSimEvent();
                simEvt.attachedEvent = MainWindow.EVENTS.NO_EVENT;
                simEvt.type = FS_EVENT_TYPE.HTML;
                simEvt.Description = _args.eventId;
                simEvt.SimulatorEventName = _args.eventId;
                selectedComboBox.Items.Add(simEvt);
                selectedComboBox.SelectedItem = simEvt;
            }
        }

        /// <summary>
        /// The toggle and suppress options belong to the combined key. Without one, the checkbox is
        /// unticked again so the display matches the hotkey.
        /// </summary>
        private void CbShiftToggle_Click(object sender, RoutedEventArgs e)
        {
            if (currentHotkey != null && currentHotkey.combinedKey != null)
            {
                currentHotkey.combinedKey.comboIsToggle = cbShiftToggle.IsChecked.Value;
            }
            else
            {
                cbShiftToggle.IsChecked = false;
            }
        }

        private void CbShiftSuppress_Click(object sender, RoutedEventArgs e)
        {
            if (currentHotkey != null && currentHotkey.combinedKey != null)
            {
                currentHotkey.combinedKey.comboSuppressesEvent = cbShiftSuppress.IsChecked.Value;
            }
            else
            {
                cbShiftSuppress.IsChecked = false;
            }
        }

        /// <summary>
        /// A non-empty label is stored as typed, and an empty box stores null.
        /// </summary>
        private void TbLabel_TextChanged(object sender, TextChangedEventArgs e)
        {
            if(currentHotkey == null)
            {
                currentHotkey = new GlobalHotkey(true);
            }

            if(tbLabel.Text != null && tbLabel.Text.Length > 0)
            {
                currentHotkey.Label = tbLabel.Text;
            }
            else
            {
                if (tbLabel.Text != null && tbLabel.Text.Length > 0)
                {
                    currentHotkey.Label = tbLabel.Text;
                }
                else
                {
                    currentHotkey.Label = null;
                }
            }
        }

        private void BClearLabel_Click(object sender, RoutedEventArgs e)
        {
            tbLabel.Text = "";
            currentHotkey.Label = null;
        }

        /// <summary>
        /// Exactly one LED is lit, because activeInput holds a single mode.
        /// </summary>
        private void HandleLeds()
        {
            HandleLed(iJoyControl, activeInput == INPUT_TYPE.MAIN_BUTTON);
            HandleLed(iCombo, activeInput == INPUT_TYPE.COMBO_BUTTON);
            HandleLed(iVirtualKey, activeInput == INPUT_TYPE.VIRTUAL_KEY);
            HandleLed(iCustomLabel, activeInput == INPUT_TYPE.CUSTOM_LABEL);                        
        }

        /// <summary>
        /// Shows the on or off icon. OnLoad reads the image completely at EndInit, so it does not
        /// depend on the file later.
        /// </summary>
        private void HandleLed(Image img, bool val)
        {
            if (val)
            {
                BitmapImage bmp = new BitmapImage();
                bmp.BeginInit();
                bmp.UriSource = new Uri(Definitions.iconLedOn);
                bmp.CacheOption = BitmapCacheOption.OnLoad;
                bmp.EndInit();
                img.Source = bmp;
            }
            else
            {
                BitmapImage bmp = new BitmapImage();
                bmp.BeginInit();
                bmp.UriSource = new Uri(Definitions.iconDisConnected);
                bmp.CacheOption = BitmapCacheOption.OnLoad;
                bmp.EndInit();
                img.Source = bmp;
            }
        }


        /// <summary>
        /// Enters label mode. The keyboard hook then ignores keys, so they are typed into tbLabel.
        /// </summary>
        private void ICustomLabel_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            activeInput = INPUT_TYPE.CUSTOM_LABEL;
            HandleLeds();
            tbLabel.Focus();
        }

        /// <summary>
        /// Virtual key mode needs the keyboard hook. Any existing lock is released first, then
        /// "Keyboard" is selected and locked, which starts KeyboardHook and stops MouseHook.
        /// </summary>
        private void IVirtualKey_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (isolatedJoystick != null)
            {
                bLockDevice_Click(null, null);
            }
            activeInput = INPUT_TYPE.VIRTUAL_KEY;

            cbJoysticks.SelectedItem = "Keyboard";
            bLockDevice_Click(null, null);

            HandleLeds();
            tbVirtualKey.Focus();
        }

        /// <summary>
        /// Leaving virtual key mode releases the Keyboard lock it set up. Other locks are kept when
        /// switching to the main binding.
        /// </summary>
        private void IJoyControl_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (isolatedJoystick != null)
            {
                if (activeInput == INPUT_TYPE.VIRTUAL_KEY)
                {
                    bLockDevice_Click(null, null);
                }
            }
            activeInput = INPUT_TYPE.MAIN_BUTTON;
            HandleLeds();
            tbJoyControl.Focus();
        }

        /// <summary>
        /// Enters combo mode. The timer and keyboard hook now write into currentHotkey.combinedKey,
        /// and the shift box shows the result.
        /// </summary>
        private void ICombo_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (isolatedJoystick != null)
            {
                if (activeInput == INPUT_TYPE.VIRTUAL_KEY)
                {
                    bLockDevice_Click(null, null);
                }
            }
            activeInput = INPUT_TYPE.COMBO_BUTTON;
            tbShiftJoyControl.IsEnabled = true;
            HandleLeds();
            tbShiftJoyControl.Focus();
        }

        /// <summary>
        /// Clears the whole hotkey, not just the control text.
        /// </summary>
        private void BClearJoyControl_Click(object sender, RoutedEventArgs e)
        {
            tbJoyControl.Text = "";
            currentHotkey.Clear();
        }

        /// <summary>
        /// In main mode, a device choice that differs from the current binding's device clears that
        /// binding. "Voice" alone makes the control box editable, so a phrase can be typed.
        /// </summary>
        private void CbJoysticks_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if(cbJoysticks.SelectedItem != null)
            {
                if (toProcess != null)
                {
                    if (activeInput == INPUT_TYPE.MAIN_BUTTON)
                    {
                        if (!toProcess.AssignedDevice.Equals(cbJoysticks.SelectedItem.ToString()))
                        {
                            toProcess.Clear();
                            tbJoyControl.Text = "";
                        }
                    }
                }

                if(cbJoysticks.SelectedItem.ToString().Equals("Voice"))
                {
                    tbJoyControl.IsReadOnly = false;
                }
                else
                {
                    tbJoyControl.IsReadOnly = true;
                }
            }
        }

        /// <summary>
        /// Closing the device list always re-locks to whatever is now selected. Choosing "-" (index
        /// 0) leaves the dialog unlocked.
        /// </summary>
        private void cbJoysticks_DropDownClosed(object sender, EventArgs e)
        {
            isolatedJoystick = null;
            bLockDevice_Click(null, null);
        }

        /// <summary>
        /// The tooltip shows the box's text except when it is empty or "none". In Voice mode every
        /// edit is copied into voiceCommand.
        /// </summary>
        private void TbKey_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox tb = (TextBox)sender;
            if (tb.Text != null && tb.Text != String.Empty && !tb.Text.ToLower().Equals("none"))
            {
                tb.ToolTip = tb.Text;
            }
            else
            {
                tb.ToolTip = "";
            }

            if ( cbJoysticks != null)
            {
                if (currentHotkey != null)
                {
                    if (cbJoysticks.SelectedItem != null)
                    {
                        if (cbJoysticks.SelectedItem.ToString().Equals("Voice"))
                        {
                            currentHotkey.voiceCommand = tbJoyControl.Text;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Steps the fast-turn timeout by 10 per notch. It only goes down while above 50, so 60
        /// stops at 50 and 55 stops at 45.
        /// </summary>
        private void tbFastTurnTimeout_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            if (currentHotkey == null)
            {
                currentHotkey = new GlobalHotkey(true);
            }
            long val = long.Parse(tbFastTurnTimeout.Text);
            if (e.Delta > 0)
            {
                val += 10;
            }
            else
            {
                if (val > 50)
                {
                    val -= 10;
                }
            }
            currentHotkey.timeoutMs = val;
            tbFastTurnTimeout.Text = currentHotkey.timeoutMs.ToString();
        }

        /// <summary>
        /// Enabling fast turn takes its timeout from the box. Disabling it leaves timeoutMs as it
        /// was.
        /// </summary>
        private void cbFastTurn_Click(object sender, RoutedEventArgs e)
        {
            if (currentHotkey == null)
            {
                currentHotkey = new GlobalHotkey(true);
            }
            currentHotkey.fastTurn = cbFastTurn.IsChecked.Value;
            if (currentHotkey.fastTurn)
            {
                currentHotkey.timeoutMs = long.Parse(tbFastTurnTimeout.Text);
            }
        }

        /// <summary>
        /// Right-clicking a key combo box selects the "NONE" entry at index 0, which clears that
        /// event.
        /// </summary>
        private void cbKeyDown_MouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            cbKeyDown.SelectedIndex = 0;
        }

        private void cbKeyUp_MouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            cbKeyUp.SelectedIndex = 0;
        }

        /// <summary>
        /// Long-click mode reuses the two event slots: the down event fires on a long click and the
        /// up event on a short click, as the relabelled captions show.
        /// </summary>
        private void cbLongClick_Click(object sender, RoutedEventArgs e)
        {
            if (currentHotkey != null)
            {
                currentHotkey.longClick = cbLongClick.IsChecked.Value;
                currentHotkey.longClickTimeoutMs = long.Parse(tbLongClickTimeout.Text);

                SetUDLabels();
            }
        }

        private void SetUDLabels()
        {
            if (currentHotkey.longClick)
            {
                lbDownEvent.Content = "Long Click:";
                lbUpEvent.Content = "Short Click:";
            }
            else
            {
                lbDownEvent.Content = "Key Down Event:";
                lbUpEvent.Content = "Key Up Event:";
            }
        }

        /// <summary>
        /// Same stepping as the fast-turn timeout: +10 per notch up, -10 per notch down only while
        /// above 50.
        /// </summary>
        private void tbLongClickTimeout_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            long val = long.Parse(tbLongClickTimeout.Text);
            if (e.Delta > 0)
            {
                val += 10;
            }
            else
            {
                if (val > 50)
                {
                    val -= 10;
                }
            }
            currentHotkey.longClickTimeoutMs = val;
            tbLongClickTimeout.Text = currentHotkey.longClickTimeoutMs.ToString();
        }

        /// <summary>
        /// Toggles the device lock. Locking takes the current cbJoysticks entry (never "-") and
        /// turns red. Only the mouse hook runs for "Mouse" and only the keyboard hook for
        /// "Keyboard". Unlocking turns green and reselects "-".
        /// </summary>
        private void bLockDevice_Click(object sender, RoutedEventArgs e)
        {
            if (isolatedJoystick == null)
            {
                if (cbJoysticks.SelectedIndex > 0)
                {
                    isolatedJoystick = cbJoysticks.SelectedItem.ToString();
                    bLockDevice.Foreground = new SolidColorBrush(System.Windows.Media.Colors.Red);

                    if (isolatedJoystick.Equals("Mouse"))
                    {
                        MouseHook.Start();
                    }
                    else
                    {
                        MouseHook.Stop();
                    }

                    if (isolatedJoystick.Equals("Keyboard"))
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
                // The hooks keep running after unlock, but MouseHook_OnMouseAction drops events,
                // and outside virtual key mode KeyboardHook_OnKeyAction does too, once
                // isolatedJoystick is null.
                isolatedJoystick = null;
                bLockDevice.Foreground = new SolidColorBrush(System.Windows.Media.Colors.Green);
                cbJoysticks.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// A left click adds the selected device to the ignore list and turns the button red. A
        /// right click clears the list and turns it orange.
        /// </summary>
        private void bIgnoreDevice_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ChangedButton == MouseButton.Left)
            {
                string assigned = cbJoysticks.SelectedItem.ToString();
                if (!ignoredDevices.Contains(assigned))
                {
                    ignoredDevices.Add(assigned);
                    bIgnoreDevice.Foreground = new SolidColorBrush(System.Windows.Media.Colors.Red);
                }
            }
            if (e.ChangedButton == MouseButton.Right)
            {
                ignoredDevices.Clear();
                bIgnoreDevice.Foreground = new SolidColorBrush(System.Windows.Media.Colors.Orange);
            }
        }

        /// <summary>
        /// A left click adds the current binding's Assigned string to ignoredButtons and clears the
        /// binding, so later ticks skip that control and wait for a different one. A right click
        /// empties the list.
        /// </summary>
        private void bIgnoreJoyControl_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ChangedButton == MouseButton.Left)
            {
                if (tbJoyControl.Text != null && toProcess != null)
                {
                    if (tbJoyControl.Text.Length > 0)
                    {
                        if (!ignoredButtons.Contains(toProcess.Assigned))
                        {
                            ignoredButtons.Add(toProcess.Assigned);
                            bIgnoreJoyControl.Foreground = new SolidColorBrush(System.Windows.Media.Colors.Red);
                        }
                        if (toProcess != null)
                        {
                            toProcess.Clear();
                        }
                        tbJoyControl.Text = "";
                    }
                }
            }
            if (e.ChangedButton == MouseButton.Right)
            {
                ignoredButtons.Clear();
                bIgnoreJoyControl.Foreground = new SolidColorBrush(System.Windows.Media.Colors.Orange);
            }
        }

        /// <summary>
        /// Shows a learned binding. A device other than Mouse or Keyboard is added to cbJoysticks
        /// if missing and then selected. Because it then equals toProcess.AssignedDevice,
        /// CbJoysticks_SelectionChanged does not clear it.
        /// </summary>
        private void SetAssignedBoxes(GlobalHotkey refObj)
        {
            if (!refObj.AssignedDevice.Contains("Mouse") && !refObj.AssignedDevice.Contains("Keyboard"))
            {

                if (!cbJoysticks.Items.Contains(refObj.AssignedDevice))
                {
                    cbJoysticks.Items.Add(refObj.AssignedDevice);
                }
                cbJoysticks.SelectedItem = refObj.AssignedDevice;
            }
            else
            {
                // For mouse or keyboard bindings, the selection is only changed when nothing is
                // chosen yet, so an existing lock selection is not replaced.
                if( cbJoysticks.SelectedIndex <= 0)
                {
                    if (refObj.AssignedDevice.Contains("Mouse"))
                    {
                        cbJoysticks.SelectedItem = "Mouse";
                    }
                    if (refObj.AssignedDevice.Contains("Keyboard"))
                    {
                        cbJoysticks.SelectedItem = "Keyboard";
                    }
                }
            }
            tbJoyControl.Text = refObj.AssignedButton;
        }

        /// <summary>
        /// The roll multiplier steps by 1 per notch and stays between 1 and 9.
        /// </summary>
        private void TbDownRoll_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            if (e.Delta > 0)
            {
                if (downRoll < 9)
                {
                    downRoll++;
                }
            }
            else
            {
                if (downRoll > 1)
                {
                    downRoll--;
                }
            }
            tbDownRoll.Text = downRoll.ToString();
        }

        private void TbUpoll_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            if (e.Delta > 0)
            {
                if (upRoll < 9)
                {
                    upRoll++;
                }
            }
            else
            {
                if (upRoll > 1)
                {
                    upRoll--;
                }
            }
            tbUpRoll.Text = upRoll.ToString();
        }

        /// <summary>
        /// Double-clicking a value box makes it editable. Return, losing focus, or a wheel step
        /// makes it read-only again.
        /// </summary>
        private void tbValue_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            TextBox tb = (TextBox)sender;
            tb.IsReadOnly = false;
        }
        private void tbValue_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Return)
            {
                TextBox tb = (TextBox)sender;
                tb.IsReadOnly = true;
                cbKeyDown.Focus();
            }
        }
        private void tbValue_LostFocus(object sender, RoutedEventArgs e)
        {
            TextBox tb = (TextBox)sender;
            tb.IsReadOnly = true;
        }
        /// <summary>
        /// Setting Handled to true cancels the input, so any typed text containing a character
        /// other than a digit or '-' is not inserted.
        /// </summary>
        private void tbValue_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            e.Handled = _regex.IsMatch(e.Text);
        }
        /// <summary>
        /// Keeps downValue in step with typed text. A lone "-" is accepted while a negative number
        /// is being typed. Text that fails to parse, or overflows a long, empties the box and
        /// leaves downValue unchanged.
        /// </summary>
        private void tbDownValue_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                TextBox tb = (TextBox)sender;
                if (tb.Text.Equals("-"))
                {
                    return;
                }

                downValue = long.Parse(tb.Text);
            }
            catch
            {
                TextBox tb = (TextBox)sender;
                tb.Text = "";
            }
        }

        /// <summary>
        /// Same handling as the down box, for upValue.
        /// </summary>
        private void tbUpValue_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                
                TextBox tb = (TextBox)sender;
                if( tb.Text.Equals("-"))
                {
                    return;
                }

                upValue = long.Parse(tb.Text);
            }
            catch
            {
                TextBox tb = (TextBox)sender;
                tb.Text = "";
            }
        }
    }
}
