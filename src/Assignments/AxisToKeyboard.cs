/*
 * Binds a joystick state property and a threshold to a keyboard combination, kept as separate
 * modifier and key lists. Clear and Reset work as an undo pair around editing: Clear saves the
 * current lists before emptying them, and Reset puts the saved lists back. Assigned turns the
 * lists into a readable label.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using KeysConverter = System.Windows.Forms.KeysConverter;

namespace TormeLia.Assignments {
    public class AxisToKeyboard {
        public string joystickStateProperty;
        public int threshold;
        public bool buttonSent;
        
        /// <summary>
        /// These lists hold the current binding; the old lists hold the binding as it was before
        /// the last Clear, so that Reset can restore it.
        /// </summary>
        private List<VirtualKey> modifiers = new List<VirtualKey>();
        private List<VirtualKey> keys = new List<VirtualKey>();
        private List<VirtualKey> oldmodifiers = new List<VirtualKey>();
        private List<VirtualKey> oldkeys = new List<VirtualKey>();

        private KeysConverter converter = new KeysConverter();

        public AxisToKeyboard() {}

        public AxisToKeyboard(string joystickStateProperty, VirtualKey assignedKey, int threshold) {
            this.joystickStateProperty = joystickStateProperty;
            keys.Add(assignedKey);
            this.threshold = threshold;
        }

        public string JoystickAxis {
            get {
                // A threshold of exactly 20000 reads as Low, and any other value, such as 45000,
                // reads as High; the word is added after the property name and a space.
                return joystickStateProperty + " " + (threshold==20000?"Low":"High");
            }
        }

        public void AddModifier(System.Windows.Input.Key modifier) {
        }

        public void AddKey(System.Windows.Input.Key key) {
        }

        /// <summary>
        /// A second Clear before any Reset saves the lists that are already empty, so the earlier
        /// binding is lost.
        /// </summary>
        public void Clear() {
            oldmodifiers.Clear();
            oldkeys.Clear();
            oldmodifiers.AddRange(modifiers);
            oldkeys.AddRange(keys);
            modifiers.Clear();
            keys.Clear();
        }

        public string Assigned {
            get {
                string rep = "";
                // LMenu and Alt both print ALT; the right Shift and Control codes and any modifier
                // not listed add nothing.
                foreach(VirtualKey k in modifiers) {
                    switch((Keys)(int)k.vkCode) {
                        case Keys.LControlKey:
                            rep += "CTRL ";
                            break;
                        case Keys.LMenu:
                        case Keys.Alt:
                            rep += "ALT ";
                            break;
                        case Keys.LShiftKey:
                            rep += "SHIFT ";
                            break;
                        case Keys.LWin:
                            rep += "WIN ";
                            break;
                        case Keys.RShiftKey:
                            break;
                        case Keys.RControlKey:
                            break;
                    }
                }
                foreach(VirtualKey k in keys) {
                    // Keys follow with no separator. Comma and period get spelled-out names, and
                    // other keys use KeysConverter, so LControlKey plus Oemcomma gives "CTRL
                    // Comma".
                    switch((Keys)(int)k.vkCode) {
                        case Keys.Oemcomma:
                            rep += "Comma";
                            break;
                        case Keys.OemPeriod:
                            rep += "Period";
                            break;
                        default:
                            rep += converter.ConvertToString((int)k.vkCode);
                            break;
                    }
                }
                return rep;
            }
        }

        /// <summary>
        /// Returns the live list, not a copy, so changes made by the caller alter this binding.
        /// </summary>
        public List<VirtualKey> GetKeys() {
            return keys;
        }

        public List<VirtualKey> GetModifiers() {
            return modifiers;
        }

        /// <summary>
        /// Empties the saved copies after restoring them, so a second Reset leaves both lists
        /// empty.
        /// </summary>
        internal void Reset() {
            modifiers.Clear();
            keys.Clear();
            modifiers.AddRange(oldmodifiers);
            keys.AddRange(oldkeys);
            oldmodifiers.Clear();
            oldkeys.Clear();
        }
    }
}
