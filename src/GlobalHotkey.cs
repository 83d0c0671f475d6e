/*
 * Binds one input source (a keyboard key set, a joystick button or hat direction, a MIDI event, or
 * a voice command) to sim events, with repeat, long-click and combo options. The Set methods make
 * one source active by resetting the other sources' fields to -1, empty or NONE, and ButtonType
 * works out which source is active from those fields. Clear saves the assignment into the old
 * fields before wiping it, so Reset can put it back. For sim keys, Register maps the key set,
 * rendered by getSzInputDefinition, onto two newly numbered SimConnect client events, and
 * Unregister removes the mapping by building the same string again. Clicked, Released,
 * PrepareClick and RepeatNow share repeatCounter, adaptiveMult and the tick fields as runtime
 * state for each press, and XmlIgnore keeps that state out of the saved XML.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Microsoft.FlightSimulator.SimConnect;
using Microsoft.Win32;
using System.Windows.Input;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Windows.Threading;

namespace TormeLia {
    /// <summary>
    /// Equality goes through the hashcode field set by SetHashcode, not through the assigned
    /// inputs; AssignmentEquals compares the inputs themselves.
    /// </summary>
    public class GlobalHotkey : IEquatable<GlobalHotkey> {
        // common properties
        public String Action { get; set; }
        public String Label { get; set; }
        public SimConnectDefinitions.FlightSimEvent downEvent;
        public SimConnectDefinitions.FlightSimEvent upEvent;
        /// <summary>
        /// RepeatNow can only report a repeat while this is 0; the constructor for new bindings
        /// sets 16384, which turns repeating off.
        /// </summary>
        public int repeat;
        /// <summary>
        /// Divisor for the modulo in RepeatNow: 1 repeats on every poll, 2 on every second poll.
        /// </summary>
        public int repeatFrequency = 1;
        /// <summary>
        /// The joystick fields use Guid.Empty and -1 to mean unassigned, and ButtonType and the
        /// display properties depend on those values.
        /// </summary>
        public Guid joystickGuid;
        public String joystickName;
        public int joystickButton;
        public int joystickPovControl;
        public int joystickPovDirection;
        /// <summary>
        /// Key order matters: KeyHashCode weights each key by its position, and
        /// getSzInputDefinition keeps only the last non-modifier key.
        /// </summary>
        public List<System.Windows.Forms.Keys> assignedKeys;
        public int midiDeviceId;
        public int midiChannel;
        public int midiEvent;
        public bool endless;
        public MidiEncoderType midiEncoder;
        /// <summary>
        /// When true, Register and Unregister map and unmap the key set through SimConnect;
        /// otherwise they do nothing.
        /// </summary>
        public bool isSimKey;

        public String voiceCommand;

        // sim event related properties
        [XmlIgnore]
        public MainWindow.INPUT_EVENTS downEv = MainWindow.INPUT_EVENTS.NOOP;
        [XmlIgnore]
        public MainWindow.INPUT_EVENTS upEv = MainWindow.INPUT_EVENTS.NOOP;

        // converter
        [XmlIgnore]
        private System.Windows.Forms.KeysConverter converter = new System.Windows.Forms.KeysConverter();

        /// <summary>
        /// Separate virtual key set, kept free of duplicates by the Add methods and shown by
        /// AssignedVirtualKey; the parameterless constructor leaves both lists null.
        /// </summary>
        public List<VirtualKey> vkModifiers;
        public List<VirtualKey> vkKeys;

        /// <summary>
        /// Identity value compared by Equals; set only through SetHashcode and not saved to XML.
        /// </summary>
        [XmlIgnore]
        public int hashcode;
        /// <summary>
        /// Snapshot of the assignment written by Clear and read by Reset; oldAssignedKeys stays
        /// null until the first Clear.
        /// </summary>
        [XmlIgnore]
        private List<System.Windows.Forms.Keys> oldAssignedKeys;
        [XmlIgnore]
        private Guid oldjoystickGuid;
        [XmlIgnore]
        private String oldjoystickName;
        [XmlIgnore]
        private int oldjoystickButton;
        [XmlIgnore]
        private int oldjoystickPovControl;
        [XmlIgnore]
        private int oldjoystickPovDirection;
        [XmlIgnore]
        public MidiEncoderType oldMidiEncoder;
        [XmlIgnore]
        public int oldMidiChannel;
        [XmlIgnore]
        public int oldMidiDeviceId;
        [XmlIgnore]
        public int oldMidiEvent;
        [XmlIgnore]
        public String oldVoiceCommand;
        [XmlIgnore]
        public bool oldEndless;
        /// <summary>
        /// Poll counter for RepeatNow: set to 1 on press and 0 on release, and wrapped back to 1
        /// above 32767.
        /// </summary>
        [XmlIgnore]
        public int repeatCounter;
        /// <summary>
        /// Compared with DateTime.Now.Ticks in Expired, so the timestamps passed to PrepareClick
        /// and Released must be DateTime ticks of 100 ns.
        /// </summary>
        [XmlIgnore]
        public long lastTriggerTicks;
        [XmlIgnore]
        public bool deviceAttached;
        [XmlIgnore]
        public ButtonEventControl myControl;
        [XmlIgnore] public bool longClickFired;
        /// <summary>
        /// Step counter for adaptive repeat; Clicked resets it to 1 and RepeatNow raises it as the
        /// press lasts longer.
        /// </summary>
        [XmlIgnore] public int adaptiveMult;
        /// <summary>
        /// Press start time set by Clicked, used as the base for the adaptive repeat thresholds.
        /// </summary>
        [XmlIgnore] public long firstDownTicks;
        [XmlIgnore] public GlobalHotkey masterHotkey;

        // ---------- Combo / trigger modifiers ----------
        public GlobalHotkey combinedKey;
        /// <summary>
        /// Clone makes a deep copy of combinedKey, while MergeHotkey copies only the reference;
        /// MergeHotkey also leaves the two combo flags unchanged.
        /// </summary>
        public bool comboSuppressesEvent;
        public bool comboIsToggle;
        public bool longClick;
        public long longClickTimeoutMs;

        public bool fastTurn;
        public long timeoutMs;

        /// <summary>
        /// When set, RepeatNow reports a repeat on every poll and skips the repeatFrequency modulo.
        /// </summary>
        public bool adaptiveRepeat;

        // init from XML
        public GlobalHotkey() { }

        // init not from XML
        public GlobalHotkey(bool init) {
            // The parameterless constructor leaves the lists null for XmlSerializer to fill; this
            // one creates empty lists and sets repeat to 16384, so RepeatNow stays false until
            // repeat is set to 0.
            repeat = 16384;
            assignedKeys = new List<System.Windows.Forms.Keys>();
            vkModifiers = new List<VirtualKey>();
            vkKeys = new List<VirtualKey>();
        }

        /// <summary>
        /// Label, the sim events, repeatFrequency and the combo and timing options keep their
        /// defaults here; Clone relies on this constructor and copies those separately.
        /// </summary>
        public GlobalHotkey(String action, int repeat, Guid joyGuid, String joyName, int joyButton, int joyPovControl, int joyPovDirection, int midiDevice, int midiChannel, int midiEvent, MidiEncoderType midiEncoder, String voiceCommand, bool endless, bool isSimKey) {
            Action = action;
            this.repeat = repeat;
            joystickGuid = joyGuid;
            joystickName = joyName;
            joystickButton = joyButton;
            joystickPovControl = joyPovControl;
            joystickPovDirection = joyPovDirection;
            midiDeviceId = midiDevice;
            this.midiChannel = midiChannel;
            this.midiEvent = midiEvent;
            this.midiEncoder = midiEncoder;
            this.voiceCommand = voiceCommand;
            this.endless = endless;
            this.isSimKey = isSimKey;
            assignedKeys = new List<System.Windows.Forms.Keys>();
            vkModifiers = new List<VirtualKey>();
            vkKeys = new List<VirtualKey>();
        }

        /// <summary>
        /// Creates any missing list first, which matters for objects loaded from XML that had no
        /// virtual key entries, so later Get and Add calls find a list.
        /// </summary>
        public Boolean HasVirtualKey() {
            if (vkModifiers == null) vkModifiers = new List<VirtualKey>();
            if (vkKeys == null) vkKeys = new List<VirtualKey>();
            return vkModifiers.Count > 0 || vkKeys.Count > 0;
        }
        public List<VirtualKey> GetVirtualKeys() { return vkKeys; }
        public List<VirtualKey> GetVirtualModifiers() { return vkModifiers; }

        /// <summary>
        /// Reads vkModifiers without creating it, so it needs a constructor or HasVirtualKey to
        /// have set the list.
        /// </summary>
        public Boolean HasModifiers {
            get {
                if (vkModifiers.Count > 0) return true;
                return false;
            }
        }

        /// <summary>
        /// A new VirtualKey is built from the event and added only if no equal entry is present,
        /// using VirtualKey's equality.
        /// </summary>
        public void AddVirtualModifier(Helpers.KeyArgs modifier) {
            VirtualKey vk = new VirtualKey(modifier);
            if (!vkModifiers.Contains(vk)) vkModifiers.Add(vk);
        }

        public void AddVirtualKey(Helpers.KeyArgs key) {
            VirtualKey k = new VirtualKey(key);
            if (!vkKeys.Contains(k)) vkKeys.Add(k);
        }

        public void ClearVirtualKey() {
            if (vkModifiers != null) vkModifiers.Clear();
            if (vkKeys != null) vkKeys.Clear();
        }

        /// <summary>
        /// Copies the assignment and options from other into this instance. New lists are made so
        /// later edits to other's key lists do not show up here. The hashcode, the combo flags, the
        /// saved old fields and the runtime press state are not copied.
        /// </summary>
        public void MergeHotkey(GlobalHotkey other) {
            Action = other.Action;
            joystickGuid = other.joystickGuid;
            joystickButton = other.joystickButton;
            joystickPovControl = other.joystickPovControl;
            joystickPovDirection = other.joystickPovDirection;
            joystickName = other.joystickName;
            midiDeviceId = other.midiDeviceId;
            midiChannel = other.midiChannel;
            midiEvent = other.midiEvent;
            midiEncoder = other.midiEncoder;
            endless = other.endless;
            downEvent = other.downEvent;
            upEvent = other.upEvent;
            repeat = other.repeat;
            adaptiveRepeat = other.adaptiveRepeat;
            repeatFrequency = other.repeatFrequency;
            isSimKey = other.isSimKey;
            combinedKey = other.combinedKey;
            longClick = other.longClick;
            longClickTimeoutMs = other.longClickTimeoutMs;
            fastTurn = other.fastTurn;
            timeoutMs = other.timeoutMs;
            assignedKeys = new List<System.Windows.Forms.Keys>();

            assignedKeys.AddRange(other.assignedKeys);
            vkKeys = new List<VirtualKey>();
            vkKeys.AddRange(other.vkKeys);
            vkModifiers = new List<VirtualKey>();
            vkModifiers.AddRange(other.vkModifiers);
            voiceCommand = other.voiceCommand;
            Label = other.Label;
        }

        /// <summary>
        /// Two instances whose hashcode was never set both hold 0 and compare equal.
        /// </summary>
        public bool Equals(GlobalHotkey other) {
            return this.hashcode == other.hashcode;
        }

        /// <summary>
        /// Adds one key to the keyboard set, so a combination is built by calling this once per
        /// key. Any joystick, MIDI or voice assignment is cleared first, making the binding a
        /// keyboard one.
        /// </summary>
        public void SetKey(System.Windows.Forms.Keys key) {
            // if we already have a joystick button or hat assigned, remove it
            if (joystickButton >= 0 || !joystickGuid.Equals(Guid.Empty)) {
                joystickGuid = Guid.Empty;
                joystickButton = -1;
                joystickPovControl = -1;
                joystickPovDirection = -1;
            }
            // cleanup midi
            if (midiEncoder > 0) {
                midiDeviceId = -1;
                midiChannel = -1;
                midiEvent = -1;
                midiEncoder = MidiEncoderType.NONE;
                endless = false;
            }
            if (voiceCommand != null) voiceCommand = null;
            // and add the key
            // in theory this should be limited to 4 keys but no need to check for now
            if (assignedKeys == null) assignedKeys = new List<System.Windows.Forms.Keys>();
            // Duplicates are skipped, so pressing the same key twice during capture leaves one
            // entry.
            if (!assignedKeys.Contains(key))
                assignedKeys.Add(key);
        }

        /// <summary>
        /// Saves every source field into the old fields before wiping, so Reset can restore them
        /// after a cancelled reassignment. isSimKey is cleared and is not part of the snapshot.
        /// </summary>
        public void Clear() {
            isSimKey = false;
            // save settings
            if (assignedKeys == null) assignedKeys = new List<System.Windows.Forms.Keys>();
            oldAssignedKeys = new List<System.Windows.Forms.Keys>();
            oldAssignedKeys.AddRange(assignedKeys);
            oldjoystickGuid = joystickGuid;
            oldjoystickName = joystickName;
            oldjoystickButton = joystickButton;
            oldjoystickPovControl = joystickPovControl;
            oldjoystickPovDirection = joystickPovDirection;
            oldMidiDeviceId = midiDeviceId;
            oldMidiChannel = midiChannel;
            oldMidiEvent = midiEvent;
            oldMidiEncoder = midiEncoder;
            oldEndless = endless;
            oldVoiceCommand = voiceCommand;

            // Must run before assignedKeys is cleared: Unregister builds the SimConnect input
            // string from the current keys, and with empty keys it would try to remove a
            // different, empty mapping.
            Unregister();

            assignedKeys.Clear();
            joystickGuid = Guid.Empty;
            joystickName = "";
            joystickButton = -1;
            joystickPovControl = -1;
            joystickPovDirection = -1;
            midiDeviceId = -1;
            midiChannel = -1;
            midiEvent = -1;
            midiEncoder = MidiEncoderType.NONE;
            endless = false;
            voiceCommand = null;

        }
        /// <summary>
        /// Makes the binding a joystick button: clears keys, MIDI and voice, and sets the hat
        /// fields to -1 so ButtonType and AssignmentId see a button.
        /// </summary>
        public void SetJoystick(Guid guid, String joyName, int buttonIndex) {
            // cleanup the keyboard
            assignedKeys.Clear();
            joystickGuid = guid;
            joystickName = joyName;
            joystickButton = buttonIndex;
            joystickPovControl = -1;
            joystickPovDirection = -1;
            // cleanup midi
            midiDeviceId = -1;
            midiChannel = -1;
            midiEvent = -1;
            midiEncoder = MidiEncoderType.NONE;
            voiceCommand = null;
            // cleanup knobs HATs etc
            endless = false;
        }

        /// <summary>
        /// Hat variant: the button is set to -1 and both hat fields are stored, which ButtonType
        /// requires to be non-negative for a joystick binding.
        /// </summary>
        public void SetJoystick(Guid guid, String joyName, int povIndex, int povDirection) {
            // cleanup the keyboard
            assignedKeys.Clear();
            joystickGuid = guid;
            joystickName = joyName;
            joystickButton = -1;
            joystickPovControl = povIndex;
            joystickPovDirection = povDirection;
            // cleanup midi
            midiDeviceId = -1;
            midiChannel = -1;
            midiEvent = -1;
            voiceCommand = null;
            // cleanup knobs
            endless = false;
            midiEncoder = MidiEncoderType.NONE;
        }

        /// <summary>
        /// Makes the binding MIDI: keys, joystick and voice are cleared, and the encoder type and
        /// endless flag come from the caller.
        /// </summary>
        public void SetMidiEvent(int midiDevice, int midiChannel, int midiEvent, MidiEncoderType midiEncoder, bool endless) {
            // cleanup the keyboard
            assignedKeys.Clear();
            // cleanup joystick buttons
            joystickGuid = Guid.Empty;
            joystickName = "";
            joystickButton = -1;
            joystickPovControl = -1;
            joystickPovDirection = -1;
            midiDeviceId = midiDevice;
            this.midiChannel = midiChannel;
            this.midiEvent = midiEvent;
            this.midiEncoder = midiEncoder;
            voiceCommand = null;
            // endless
            this.endless = endless;
        }

        /// <summary>
        /// Voice binding: keys, joystick and MIDI numbers are reset; ButtonType checks voiceCommand
        /// first, so this wins whatever midiEncoder holds.
        /// </summary>
        public void SetVoiceCommand(String voiceCommand) {
            // cleanup the keyboard and joystick & Midi
            assignedKeys.Clear();
            joystickGuid = Guid.Empty;
            joystickName = "";
            joystickButton = -1;
            joystickPovControl = -1;
            joystickPovDirection = -1;
            midiDeviceId = -1;
            midiChannel = -1;
            midiEvent = -1;
            endless = false;

            // assign voice command
            this.voiceCommand = voiceCommand;
        }

        /// <summary>
        /// Checks run in a fixed order. A voice command always wins. With no joystick GUID, a zero
        /// midiEncoder means keyboard and anything else means MIDI. With a GUID, a button or a full
        /// hat pair means joystick, then any keys mean keyboard, else MIDI; so a GUID with button
        /// -1, hat -1 and no keys gives MIDI.
        /// </summary>
        public BUTTON_TYPE ButtonType {
            get {
                if (voiceCommand != null) return BUTTON_TYPE.VOICE;
                if (joystickGuid.Equals(Guid.Empty)) {
                    if (midiEncoder == 0) return BUTTON_TYPE.KEYBOARD;
                    return BUTTON_TYPE.MIDI;
                }
                if (joystickButton >= 0 || (joystickPovDirection >= 0 && joystickPovControl >= 0)) return BUTTON_TYPE.JOYSTICK;
                if (assignedKeys.Count > 0) return BUTTON_TYPE.KEYBOARD;
                return BUTTON_TYPE.MIDI;
            }
        }

        /// <summary>
        /// Restores the snapshot taken by Clear. If Clear never ran, the old fields still hold
        /// defaults (empty GUID, 0, null), so this would set button, channel and event to 0 rather
        /// than -1.
        /// </summary>
        public void Reset() {
            // restore the saved settings
            assignedKeys.Clear();
            if (oldAssignedKeys != null) assignedKeys.AddRange(oldAssignedKeys);
            joystickGuid = oldjoystickGuid;
            joystickName = oldjoystickName;
            joystickButton = oldjoystickButton;
            joystickPovControl = oldjoystickPovControl;
            joystickPovDirection = oldjoystickPovDirection;
            midiDeviceId = oldMidiDeviceId;
            midiChannel = oldMidiChannel;
            midiEvent = oldMidiEvent;
            midiEncoder = oldMidiEncoder;
            endless = oldEndless;
            voiceCommand = oldVoiceCommand;
        }

        /// <summary>
        /// Display text. A joystick assignment returns at once; otherwise keys are joined with
        /// spaces, with comma and period spelled out, and the trailing space is cut off. A voice
        /// command or a non-zero encoder then replaces the key text entirely, so " (Sim)" survives
        /// only for keyboard text.
        /// </summary>
        [XmlIgnore]
        public string Assigned {
            get {
                if (!joystickGuid.Equals(Guid.Empty)) {
                    if (joystickButton >= 0) {
                        return joystickName + " Button <" + joystickButton + ">";
                    } else if (joystickPovControl >= 0 && joystickPovDirection >= 0) {
                        return joystickName + " POV <" + joystickPovControl + "> DIR <" + joystickPovDirection + ">";
                    }

                }
                string keys = "";
                if (assignedKeys.Count > 0) {
                    foreach (System.Windows.Forms.Keys k in assignedKeys) {
                        switch (k) {
                            case System.Windows.Forms.Keys.Oemcomma:
                                keys += "Comma";
                                break;
                            case System.Windows.Forms.Keys.OemPeriod:
                                keys += "Period";
                                break;
                            default:
                                keys += new System.Windows.Forms.KeysConverter().ConvertToString(k);
                                break;
                        }
                        keys += " ";
                    }
                    keys = keys.Substring(0, keys.Length - 1);
                }
                if (isSimKey) {
                    keys += " (Sim)";
                }
                if (voiceCommand != null) {
                    keys = voiceCommand;
                } else if (midiEncoder > 0) {
                    // Reads MainWindow.Instance, so this property needs the main window to exist
                    // when MIDI is assigned.
                    keys = MainWindow.Instance.GetMidiDeviceName(midiDeviceId) + " " + midiDeviceId + " CHN: " + midiChannel + " EVT: " + midiEvent + " " + midiEncoder;
                }

                return keys;
            }
        }

        /// <summary>
        /// Same rules as Assigned but without device names, for views that show the device
        /// separately.
        /// </summary>
        [XmlIgnore]
        public string AssignedButton {
            get {
                if (!joystickGuid.Equals(Guid.Empty)) {
                    if (joystickButton >= 0) {
                        return "Button <" + joystickButton + ">";
                    } else if (joystickPovControl >= 0 && joystickPovDirection >= 0) {
                        return "POV <" + joystickPovControl + "> DIR <" + joystickPovDirection + ">";
                    }

                }
                string keys = "";
                if (assignedKeys.Count > 0) {
                    foreach (System.Windows.Forms.Keys k in assignedKeys) {
                        switch (k) {
                            case System.Windows.Forms.Keys.Oemcomma:
                                keys += "Comma";
                                break;
                            case System.Windows.Forms.Keys.OemPeriod:
                                keys += "Period";
                                break;
                            default:
                                keys += new System.Windows.Forms.KeysConverter().ConvertToString(k);
                                break;
                        }
                        keys += " ";
                    }
                    keys = keys.Substring(0, keys.Length - 1);
                }
                if (isSimKey) {
                    keys += " (Sim)";
                }
                if (voiceCommand != null) {
                    keys = voiceCommand;
                } else if (midiEncoder > 0) {
                    keys = "CHN: " + midiChannel + " EVT: " + midiEvent + " " + midiEncoder;
                }
                return keys;
            }
        }

        /// <summary>
        /// Names the source device: joystick name with GUID, "Keyboard", "Voice", or the MIDI
        /// device name with id; empty when nothing is assigned.
        /// </summary>
        [XmlIgnore]
        public string AssignedDevice {
            get {
                if (!joystickGuid.Equals(Guid.Empty)) {
                    if (joystickButton >= 0) {
                        return joystickName + " [" + joystickGuid + "]";
                    } else if (joystickPovControl >= 0 && joystickPovDirection >= 0) {
                        return joystickName + " [" + joystickGuid + "]";
                    }

                }
                string keys = "";
                if (assignedKeys.Count > 0) {
                    keys = "Keyboard";
                }
                if (voiceCommand != null) {
                    keys = "Voice";
                } else if (midiEncoder > 0) {
                    keys = MainWindow.Instance.GetMidiDeviceName(midiDeviceId) + " # [" + midiDeviceId + "]";
                }
                return keys;
            }
        }

        /// <summary>
        /// Sets the identity value that Equals compares.
        /// </summary>
        public void SetHashcode(int hashCode) {
            this.hashcode = hashCode;
        }
        /// <summary>
        /// Unregisters first so a repeated call does not leave the old mapping behind. Each call
        /// takes new IDs from MainWindow's counter, one or two depending on whether downEvent is
        /// set. Both IDs are mapped to client events with an empty sim event name, then tied to the
        /// key string so a press fires downEv and a release fires upEv, each with data 1, in the
        /// shared hotkey group, which is turned on at the highest maskable priority.
        /// </summary>
        public bool Register() {
            Unregister(); // always unregister before registering a new one to avoid duplicates
            if (isSimKey) {
                SimConnect sim = MainWindow.Instance.Sim.Connect;
                if (sim != null) {
                    this.downEv = MainWindow.INPUT_EVENTS.NOOP;
                    if (this.downEvent != null) {
                        this.downEv = MainWindow.Instance.currentHotKeyEvent++;
                    }
                    this.upEv = MainWindow.Instance.currentHotKeyEvent++;
                    sim.MapClientEventToSimEvent(this.downEv, "");
                    sim.MapClientEventToSimEvent(this.upEv, "");
                    sim.MapInputEventToClientEvent(MainWindow.INPUT_GROUPS.HOTKEY_GROUP, getSzInputDefinition(), this.downEv, 1, this.upEv, 1, true);
                    sim.AddClientEventToNotificationGroup(MainWindow.INPUT_GROUPS.HOTKEY_GROUP, this.downEv, true);
                    sim.AddClientEventToNotificationGroup(MainWindow.INPUT_GROUPS.HOTKEY_GROUP, this.upEv, true);
                    sim.SetInputGroupState(MainWindow.INPUT_GROUPS.HOTKEY_GROUP, 1);
                    sim.SetInputGroupPriority(MainWindow.INPUT_GROUPS.HOTKEY_GROUP, SimConnect.SIMCONNECT_GROUP_PRIORITY_HIGHEST_MASKABLE);
                }
            }
            return false;
        }

        /// <summary>
        /// Removes the mapping by rebuilding the input string from the current keys, so it only
        /// matches if assignedKeys has not changed since Register; nothing happens without a
        /// SimConnect connection.
        /// </summary>
        public void Unregister() {
            if (isSimKey) {
                SimConnect sim = MainWindow.Instance.Sim.Connect;
                if (sim != null) { // we need a connection!
                    sim.RemoveInputEvent(MainWindow.INPUT_GROUPS.HOTKEY_GROUP, getSzInputDefinition());
                }
            }
        }

        /// <summary>
        /// Builds the SimConnect key string in two passes over assignedKeys. The first pass joins
        /// modifiers with '+' in list order; the second picks the non-modifier key, and a later one
        /// replaces an earlier one. For example [A, ControlKey, ShiftKey] gives "Ctrl+Shift+A",
        /// while [A, B] gives just "B". An empty list gives an empty string.
        /// </summary>
        public string getSzInputDefinition() {
            string def = "";
            string szNonModifier = "";

            // handle modifiers
            foreach (System.Windows.Forms.Keys k in assignedKeys) {
                switch (k) {
                    case System.Windows.Forms.Keys.Alt:
                    case System.Windows.Forms.Keys.Menu:
                    case System.Windows.Forms.Keys.LMenu:
                    case System.Windows.Forms.Keys.RMenu:
                        if (def.Length == 0) {
                            def = "Alt";
                        } else {
                            def += "+Alt";
                        }
                        continue;
                    case System.Windows.Forms.Keys.LControlKey:
                    case System.Windows.Forms.Keys.ControlKey:
                    case System.Windows.Forms.Keys.RControlKey:
                        if (def.Length == 0) {
                            def = "Ctrl";
                        } else {
                            def += "+Ctrl";
                        }
                        continue;
                    case System.Windows.Forms.Keys.LShiftKey:
                    case System.Windows.Forms.Keys.ShiftKey:
                    case System.Windows.Forms.Keys.RShiftKey:
                        if (def.Length == 0) {
                            def = "Shift";
                        } else {
                            def += "+Shift";
                        }
                        continue;
                    case System.Windows.Forms.Keys.LWin:
                        if (def.Length == 0) {
                            def = "VK_LWIN";
                        } else {
                            def += "+VK_LWIN";
                        }
                        continue;
                    case System.Windows.Forms.Keys.RWin:
                        if (def.Length == 0) {
                            def = "VK_RWIN";
                        } else {
                            def += "+VK_RWIN";
                        }
                        continue;
                    default:
                        continue;
                }
            }

            // handle the rest
            foreach (System.Windows.Forms.Keys k in assignedKeys) {
                // Modifiers were handled in the first pass and are skipped here; listed keys get
                // fixed names and all others fall back to KeysConverter text.
                switch (k) {
                    case System.Windows.Forms.Keys.Alt:
                    case System.Windows.Forms.Keys.Menu:
                    case System.Windows.Forms.Keys.LMenu:
                    case System.Windows.Forms.Keys.RMenu:
                    case System.Windows.Forms.Keys.ControlKey:
                    case System.Windows.Forms.Keys.LControlKey:
                    case System.Windows.Forms.Keys.RControlKey:
                    case System.Windows.Forms.Keys.ShiftKey:
                    case System.Windows.Forms.Keys.LShiftKey:
                    case System.Windows.Forms.Keys.RShiftKey:
                    case System.Windows.Forms.Keys.LWin:
                    case System.Windows.Forms.Keys.RWin:
                        continue;
                    case System.Windows.Forms.Keys.Return:
                        szNonModifier = "Enter";
                        break;
                    case System.Windows.Forms.Keys.Back:
                        szNonModifier = "Backspace";
                        break;
                    case System.Windows.Forms.Keys.Tab:
                        szNonModifier = "Tab";
                        break;
                    case System.Windows.Forms.Keys.Space:
                        szNonModifier = "Space";
                        break;
                    case System.Windows.Forms.Keys.NumPad0:
                        szNonModifier = "VK_NUMPAD0"; // doesn't work as documented so map it to VK_NUMPAD0
                        break;
                    case System.Windows.Forms.Keys.NumPad1:
                        szNonModifier = "VK_NUMPAD1";
                        break;
                    case System.Windows.Forms.Keys.NumPad2:
                        szNonModifier = "VK_NUMPAD2";
                        break;
                    case System.Windows.Forms.Keys.NumPad3:
                        szNonModifier = "VK_NUMPAD3";
                        break;
                    case System.Windows.Forms.Keys.NumPad4:
                        szNonModifier = "VK_NUMPAD4";
                        break;
                    case System.Windows.Forms.Keys.NumPad5:
                        szNonModifier = "VK_NUMPAD5";
                        break;
                    case System.Windows.Forms.Keys.NumPad6:
                        szNonModifier = "VK_NUMPAD6";
                        break;
                    case System.Windows.Forms.Keys.NumPad7:
                        szNonModifier = "VK_NUMPAD7";
                        break;
                    case System.Windows.Forms.Keys.NumPad8:
                        szNonModifier = "VK_NUMPAD8";
                        break;
                    case System.Windows.Forms.Keys.NumPad9:
                        szNonModifier = "VK_NUMPAD9";
                        break;
                    case System.Windows.Forms.Keys.Oemcomma:
                        szNonModifier = "VK_COMMA";
                        break;
                    case System.Windows.Forms.Keys.OemPeriod:
                        szNonModifier = "VK_PERIOD";
                        break;
                    case System.Windows.Forms.Keys.OemMinus:
                        szNonModifier = "VK_MINUS";
                        break;
                    case System.Windows.Forms.Keys.Oemplus:
                        szNonModifier = "VK_PLUS";
                        break;
                    case System.Windows.Forms.Keys.OemBackslash:
                        szNonModifier = "VK_BACKSLASH";
                        break;
                    case System.Windows.Forms.Keys.Add:
                        szNonModifier = "VK_ADD";
                        break;
                    case System.Windows.Forms.Keys.Subtract:
                        szNonModifier = "VK_SUBTRACT";
                        break;
                    case System.Windows.Forms.Keys.Divide:
                        szNonModifier = "VK_DIVIDE";
                        break;
                    case System.Windows.Forms.Keys.Multiply:
                        szNonModifier = "VK_MULTIPLY";
                        break;
                    case System.Windows.Forms.Keys.Separator:
                        szNonModifier = "VK_SEPARATOR";
                        break;
                    default:
                        szNonModifier = converter.ConvertToString(k);
                        break;
                }
            }
            // The '+' is added only when modifiers came first, so a lone key gives just its name.
            def += (def.Length > 0 ? "+" : "") + szNonModifier;
            return def;
        }

        /// <summary>
        /// Matches a live set of pressed key codes against the assignment, ignoring order:
        /// [ControlKey, A] matches active [A, ControlKey]. The counts must be equal, so an extra
        /// pressed key means no match, and an empty assignment never matches.
        /// </summary>
        public bool IsAssignedKeys(List<uint> activeKeys) {
            if (assignedKeys.Count == 0) return false;
            if (activeKeys.Count != assignedKeys.Count) return false;

            if (assignedKeys.Count >= 1 && !activeKeys.Contains((uint) assignedKeys[0])) return false;
            if (assignedKeys.Count >= 2 && !activeKeys.Contains((uint) assignedKeys[1])) return false;
            if (assignedKeys.Count >= 3 && !activeKeys.Contains((uint) assignedKeys[2])) return false;
            if (assignedKeys.Count >= 4 && !activeKeys.Contains((uint) assignedKeys[3])) return false;
            return true;
        }

        public int GetJoystickButton() { return joystickButton; }

        public int GetJoystickPovControl() { return joystickPovControl; }

        public int GetJoystickPovDirection() { return joystickPovDirection; }

        public Guid GetJoystickGuid() { return joystickGuid; }

        /// <summary>
        /// Deep copy: the sim events are cloned, the key lists get new instances, and combinedKey
        /// is cloned recursively. The hashcode, myControl and the runtime press state are not
        /// copied, so the clone starts idle with hashcode 0.
        /// </summary>
        public GlobalHotkey Clone() {
            GlobalHotkey clone = new GlobalHotkey(Action, repeat, joystickGuid, joystickName, joystickButton,  joystickPovControl, joystickPovDirection, midiDeviceId, midiChannel, midiEvent, midiEncoder, voiceCommand, endless, isSimKey);
            clone.Label = Label;
            clone.downEvent = (downEvent == null) ? null : downEvent.clone();
            clone.upEvent = (upEvent == null) ? null : upEvent.clone();
            clone.repeatFrequency = repeatFrequency;
            if (assignedKeys != null) {
                clone.assignedKeys.AddRange(assignedKeys);
            }
            if (vkKeys != null) clone.vkKeys.AddRange(vkKeys);
            if (vkModifiers != null) clone.vkModifiers.AddRange(vkModifiers);

            if (combinedKey != null) clone.combinedKey = combinedKey.Clone();
            clone.comboIsToggle = comboIsToggle;
            clone.comboSuppressesEvent = comboSuppressesEvent;
            clone.longClick = longClick;
            clone.longClickTimeoutMs = longClickTimeoutMs;
            clone.fastTurn = fastTurn;
            clone.timeoutMs = timeoutMs;
            clone.adaptiveRepeat = adaptiveRepeat;


            return clone;
        }

        /// <summary>
        /// Compares only what triggers the binding, not what it does. The ButtonType values must
        /// match, then each type compares its own fields: joystick button or hat plus GUID,
        /// keyboard keys as a set of equal size, voice text, or the four MIDI fields. Any case that
        /// does not match falls through to false.
        /// </summary>
        public bool AssignmentEquals(GlobalHotkey other) {
            if (ButtonType != other.ButtonType) return false;
            if (ButtonType == BUTTON_TYPE.JOYSTICK) {
                if (joystickButton >= 0) {
                    if (joystickButton == other.joystickButton && joystickGuid.Equals(other.joystickGuid)) {
                        return true;
                    }
                } else if (joystickPovControl >= 0) {
                    if (joystickPovControl == other.joystickPovControl && joystickPovDirection == other.joystickPovDirection && joystickGuid.Equals(other.joystickGuid)) {
                        return true;
                    }
                }
            }
            if (ButtonType == BUTTON_TYPE.KEYBOARD) {
                if (assignedKeys.Count == other.assignedKeys.Count) {
                    foreach (System.Windows.Forms.Keys key in assignedKeys) {
                        if (!other.assignedKeys.Contains(key)) return false;
                    }
                    return true;
                }
            }
            if (ButtonType == BUTTON_TYPE.VOICE) {
                if (voiceCommand != null && other.voiceCommand != null && voiceCommand.Equals(other.voiceCommand)) return true;

            }
            if (ButtonType == BUTTON_TYPE.MIDI) {
                if (midiDeviceId == other.midiDeviceId && midiChannel == other.midiChannel && midiEvent == other.midiEvent && midiEncoder == other.midiEncoder) {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Starts a press timing without touching adaptiveMult, firstDownTicks or the UI, unlike
        /// Clicked.
        /// </summary>
        public void PrepareClick(long timestamp) {
            lastTriggerTicks = timestamp;
            repeatCounter = 1;
            longClickFired = false;
        }
        /// <summary>
        /// Resets the press state so RepeatNow and the adaptive timer start fresh. The button
        /// control is updated only when the window is not minimised and a control is attached.
        /// </summary>
        public void Clicked(WindowState state, bool findButton) {
            repeatCounter = 1;
            adaptiveMult = 1;
            firstDownTicks = DateTime.Now.Ticks;
            longClickFired = false;
            if (state != WindowState.Minimized && myControl != null) myControl.HandleButtonClick(true, findButton);
        }

        /// <summary>
        /// A counter of 0 together with the release timestamp marks the binding idle; Expired
        /// measures from that timestamp.
        /// </summary>
        public void Released(WindowState state, long timestamp, bool findButton) {
            longClickFired = false;
            lastTriggerTicks = timestamp;
            repeatCounter = 0;
            if (state != WindowState.Minimized && myControl != null) myControl.HandleButtonClick(false, findButton);
        }

        /// <summary>
        /// Polled while the input is held. With repeatFrequency 2 and a counter starting at 1, 1 %
        /// 2 gives false and 2 % 2 gives true, so it fires every second poll. In adaptive mode it
        /// fires on every poll, and adaptiveMult rises by one each time the hold time passes
        /// adaptiveMult × 2,500,000 ticks (250 ms) × divideby. For example, frequency 4 gives
        /// divideby 2, so thresholds fall at 0.5 s, 1 s and so on.
        /// </summary>
        [XmlIgnore]
        public bool RepeatNow {
            get {
                if (repeatCounter > 32767) repeatCounter = 1;
                if (repeat == 0) {
                    int divideby = (repeatFrequency == 1) ? 1 : repeatFrequency / 2;
                    if (adaptiveRepeat) {
                        if (DateTime.Now.Ticks - firstDownTicks > adaptiveMult * 2500000 * divideby) {
                            adaptiveMult++;
                        }
                    }

                    // every second repeat should be enough
                    if (adaptiveRepeat || (repeatCounter++ % repeatFrequency) == 0) { // do this by modulo division
                        return true;
                    }
                }
                return false;
            }
        }
        /// <summary>
        /// Property wrapper kept out of the XML, so the isSimKey field is the only saved copy.
        /// </summary>
        [XmlIgnore]
        public bool IsSimKey {
            get => isSimKey;
            set => isSimKey = value;
        }

        /// <summary>
        /// Modifier names end in a space, and the other keys are appended with no separator. For
        /// example, modifiers [LControlKey] and keys [Oemcomma] give "LCTRL Comma". Modifier codes
        /// not listed add nothing, and an empty result becomes "None".
        /// </summary>
        [XmlIgnore] public string AssignedVirtualKey {
            get {
                string keys = "";
                if (vkModifiers != null) {
                    foreach (VirtualKey k in vkModifiers) // fist the modifiers
                    {
                        switch ((System.Windows.Forms.Keys) k.vkCode) {
                            case System.Windows.Forms.Keys.ControlKey:
                                keys += "CTRL ";
                                break;
                            case System.Windows.Forms.Keys.Menu:
                                keys += "ALT ";
                                break;
                            case System.Windows.Forms.Keys.ShiftKey:
                                keys += "SHIFT ";
                                break;
                            case System.Windows.Forms.Keys.LControlKey:
                                keys += "LCTRL ";
                                break;
                            case System.Windows.Forms.Keys.LMenu:
                                keys += "LALT ";
                                break;
                            case System.Windows.Forms.Keys.LShiftKey:
                                keys += "LSHIFT ";
                                break;
                            case System.Windows.Forms.Keys.LWin:
                                keys += "LWIN ";
                                break;
                            case System.Windows.Forms.Keys.RControlKey:
                                keys += "RCTRL ";
                                break;
                            case System.Windows.Forms.Keys.RMenu:
                                keys += "RALT ";
                                break;
                            case System.Windows.Forms.Keys.RShiftKey:
                                keys += "RSHIFT ";
                                break;
                            case System.Windows.Forms.Keys.RWin:
                                keys += "RWIN ";
                                break;
                        }
                    }
                }

                if (vkKeys != null) {
                    foreach (VirtualKey k in vkKeys) // now all the rest
                    {
                        switch ((System.Windows.Forms.Keys) k.vkCode) {
                            case System.Windows.Forms.Keys.Oemcomma:
                                keys += "Comma";
                                break;
                            case System.Windows.Forms.Keys.OemPeriod:
                                keys += "Period";
                                break;
                            default:
                                keys += new System.Windows.Forms.KeysConverter().ConvertToString((int) k.vkCode);
                                break;
                        }
                    }
                }
                if (keys.Length == 0) return "None";
                return keys;
            }
            // no set property since the data is readonly
        }

        /// <summary>
        /// Only MIDI bindings can expire, and only encoder turns, mouse click and wheel types, or a
        /// negative device id with midiEvent 1. These fire one-shot messages with no release, so a
        /// binding last triggered 150 ms ago counts as released, while one triggered 50 ms ago does
        /// not.
        /// </summary>
        [XmlIgnore]
        public bool Expired {
            get {
                if (ButtonType == BUTTON_TYPE.MIDI) {
                    if ((midiDeviceId < 0 && midiEvent == 1) || midiEncoder == MidiEncoderType.TURN_RIGHT || midiEncoder == MidiEncoderType.TURN_LEFT || midiEncoder == MidiEncoderType.MOUSE_CLICK
                        || midiEncoder == MidiEncoderType.MOUSE_WHEEL_UP || midiEncoder == MidiEncoderType.MOUSE_WHEEL_DOWN) {
                        if (DateTime.Now.Ticks - lastTriggerTicks > (1000000)) {
                            // 100 ms => if no NOTE ON or NOTE OFF event arrives within 100 ms this event has expired
                            return true;
                        }
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Lookup key for matching incoming input to bindings. Joystick ids join GUID, button and
        /// both hat fields; keyboard ids use KeyHashCode, so key order matters. When
        /// MidiChannelPriority is on and the device id is valid, the device id is left out, so the
        /// same channel and event from any device map to one id. Voice ids are built from the MIDI
        /// fields, not the command text.
        /// </summary>
        [XmlIgnore]
        public String AssignmentId {
            get {
                if (ButtonType == BUTTON_TYPE.JOYSTICK) {
                    return ButtonType + joystickGuid.ToString() + joystickButton + joystickPovControl + joystickPovDirection;
                }
                if (ButtonType == BUTTON_TYPE.KEYBOARD) {
                    return ButtonType + "" + KeyHashCode;
                }
                if (ButtonType == BUTTON_TYPE.MIDI) {
                    if(midiDeviceId >= 0 && Definitions.Instance.MidiChannelPriority) return ButtonType + "" + midiChannel + ":" + midiEvent + midiEncoder;
                    return ButtonType + "" + midiDeviceId + ":" + midiChannel + ":" + midiEvent + midiEncoder;
                }
                if (ButtonType == BUTTON_TYPE.VOICE) {
                    return ButtonType + "" + midiDeviceId + midiChannel + midiEvent + midiEncoder;
                }
                return null;
            }
        }

        /// <summary>
        /// For a hat binding the direction is replaced by -1, so a release, which carries no
        /// direction, matches whatever direction was pressed. Button bindings already hold -1 there
        /// and get the same id as AssignmentId.
        /// </summary>
        [XmlIgnore]
        public String AssignmentIdUp {
            get {
                if (ButtonType == BUTTON_TYPE.JOYSTICK) {
                    return ButtonType + joystickGuid.ToString() + joystickButton + joystickPovControl + (-1);
                }
                return AssignmentId;
            }
        }

        /// <summary>
        /// Sums each key's enum hash, which is its underlying value, times 1, 10, 100 and so on by
        /// position. For example [ControlKey (17), A (65)] gives 17 + 650 = 667, while [A,
        /// ControlKey] gives 65 + 170 = 235, so the same keys in another order give another id.
        /// </summary>
        public int KeyHashCode {
            get {
                int combinedHash = 0;
                int mul = 1;
                foreach (System.Windows.Forms.Keys k in assignedKeys) {
                    combinedHash += (k.GetHashCode()) * (mul);
                    mul *= 10;
                }
                return combinedHash;
            }
        }
    }


}
