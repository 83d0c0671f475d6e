/*
 * Builds one shared, read-on-demand table that pairs a key name with a Windows Forms Keys value
 * and a short description, one VirtualKeyDefinition per entry. The private constructor fills the
 * list once, and every caller reaches that same list through the static Instance property, which
 * creates the object on first access. Entries follow case-insensitive alphabetical order of the
 * name. That order lets "F10" sort before "F2", and it keeps every spelling next to its
 * neighbours. Several names share one Keys value, and some entries are modifier flags or bit masks
 * rather than physical keys. Code that maps a Keys value back to a name therefore gets the first
 * matching entry in list order.
 */
using System.Windows.Forms;
using System.Collections.Generic;
using System;

namespace TormeLia.Helpers
{
    /// <summary>
    /// Holds the key table as a single instance. Outside code cannot call the constructor, so it
    /// gets the table only through Instance.
    /// </summary>
    public class VirtualKeyDefList
    {
        //singleton
        static VirtualKeyDefList instance;
        /// <summary>
        /// Gives the shared table. Every read after the first returns the same object, so changes a
        /// caller makes to virtualKeys are seen by every later caller.
        /// </summary>
        public static VirtualKeyDefList Instance
        {
            get
            {
                // Lazy creation: the 194 definitions are built on the first read of Instance, not
                // at type load, so a program that never reads Instance never builds them.
                if (instance == null)
                    instance = new VirtualKeyDefList();

                // From here on, every caller sees the list as the first call left it, plus any
                // changes made since through the public field.
                return instance;
            }
        }


        /// <summary>
        /// The table itself, as a public mutable List, so callers may enumerate it, index it or
        /// change it directly. Names are distinct across the entries, but Keys values are not. For
        /// example, "Enter" and "Return" both hold Keys.Return (13). A first-match search by value,
        /// such as List.Find, therefore yields whichever of the two comes first in this order, here
        /// "Enter".
        /// </summary>
        public List<VirtualKeyDefinition> virtualKeys = new List<VirtualKeyDefinition>();

        /// <summary>
        /// Fills the list in a fixed order. Each call passes a name string, a Keys value and a
        /// description to VirtualKeyDefinition. Inserting a new entry out of alphabetical position
        /// changes which name a first-match search by value returns, whenever that value already
        /// exists in the list.
        /// </summary>
        private VirtualKeyDefList()
        {
            virtualKeys.Add(new VirtualKeyDefinition("A", Keys.A, "The A key."));
            virtualKeys.Add(new VirtualKeyDefinition("Add", Keys.Add, "The add key."));
            // Keys.Alt is the modifier flag 0x40000 (262144), not the ALT key's own code. It is
            // meant to be OR-ed with a key code, unlike "Menu" and "LMenu"/"RMenu" further down,
            // which are the key codes 18, 164 and 165.
            virtualKeys.Add(new VirtualKeyDefinition("Alt", Keys.Alt, "The ALT modifier key."));
            virtualKeys.Add(new VirtualKeyDefinition("Apps", Keys.Apps, "The application key (Microsoft Natural Keyboard)."));
            virtualKeys.Add(new VirtualKeyDefinition("Attn", Keys.Attn, "The ATTN key."));
            virtualKeys.Add(new VirtualKeyDefinition("B", Keys.B, "The B key."));
            virtualKeys.Add(new VirtualKeyDefinition("Back", Keys.Back, "The BACKSPACE key."));
            virtualKeys.Add(new VirtualKeyDefinition("BrowserBack", Keys.BrowserBack, "The browser back key."));
            virtualKeys.Add(new VirtualKeyDefinition("BrowserFavorites", Keys.BrowserFavorites, "The browser favorites key."));
            virtualKeys.Add(new VirtualKeyDefinition("BrowserForward", Keys.BrowserForward, "The browser forward key."));
            virtualKeys.Add(new VirtualKeyDefinition("BrowserHome", Keys.BrowserHome, "The browser home key."));
            virtualKeys.Add(new VirtualKeyDefinition("BrowserRefresh", Keys.BrowserRefresh, "The browser refresh key."));
            virtualKeys.Add(new VirtualKeyDefinition("BrowserSearch", Keys.BrowserSearch, "The browser search key."));
            virtualKeys.Add(new VirtualKeyDefinition("BrowserStop", Keys.BrowserStop, "The browser stop key."));
            virtualKeys.Add(new VirtualKeyDefinition("C", Keys.C, "The C key."));
            virtualKeys.Add(new VirtualKeyDefinition("Cancel", Keys.Cancel, "The CANCEL key."));
            // Keys.Capital and Keys.CapsLock are the same enum value (20), so this entry and
            // "CapsLock" describe one key under two names.
            virtualKeys.Add(new VirtualKeyDefinition("Capital", Keys.Capital, "The CAPS LOCK key."));
            virtualKeys.Add(new VirtualKeyDefinition("CapsLock", Keys.CapsLock, "The CAPS LOCK key."));
            virtualKeys.Add(new VirtualKeyDefinition("Clear", Keys.Clear, "The CLEAR key."));
            // Keys.Control is the modifier flag 0x20000. For example, Ctrl+S as a Keys value is
            // 0x20000 | 0x53 = 0x20053, whereas "ControlKey" on the next line is the plain key
            // code 17.
            virtualKeys.Add(new VirtualKeyDefinition("Control", Keys.Control, "The CTRL modifier key."));
            virtualKeys.Add(new VirtualKeyDefinition("ControlKey", Keys.ControlKey, "The CTRL key."));
            virtualKeys.Add(new VirtualKeyDefinition("Crsel", Keys.Crsel, "The CRSEL key."));
            virtualKeys.Add(new VirtualKeyDefinition("D", Keys.D, "The D key."));
            // The top-row digit keys are named D0 to D9 because enum member names cannot start
            // with a digit. Their values equal the ASCII codes of '0' to '9' (48 to 57), which
            // makes them distinct from NumPad0 to NumPad9.
            virtualKeys.Add(new VirtualKeyDefinition("D0", Keys.D0, "The 0 key."));
            virtualKeys.Add(new VirtualKeyDefinition("D1", Keys.D1, "The 1 key."));
            virtualKeys.Add(new VirtualKeyDefinition("D2", Keys.D2, "The 2 key."));
            virtualKeys.Add(new VirtualKeyDefinition("D3", Keys.D3, "The 3 key."));
            virtualKeys.Add(new VirtualKeyDefinition("D4", Keys.D4, "The 4 key."));
            virtualKeys.Add(new VirtualKeyDefinition("D5", Keys.D5, "The 5 key."));
            virtualKeys.Add(new VirtualKeyDefinition("D6", Keys.D6, "The 6 key."));
            virtualKeys.Add(new VirtualKeyDefinition("D7", Keys.D7, "The 7 key."));
            virtualKeys.Add(new VirtualKeyDefinition("D8", Keys.D8, "The 8 key."));
            virtualKeys.Add(new VirtualKeyDefinition("D9", Keys.D9, "The 9 key."));
            virtualKeys.Add(new VirtualKeyDefinition("Decimal", Keys.Decimal, "The decimal key."));
            virtualKeys.Add(new VirtualKeyDefinition("Delete", Keys.Delete, "The DEL key."));
            virtualKeys.Add(new VirtualKeyDefinition("Divide", Keys.Divide, "The divide key."));
            virtualKeys.Add(new VirtualKeyDefinition("Down", Keys.Down, "The DOWN ARROW key."));
            virtualKeys.Add(new VirtualKeyDefinition("E", Keys.E, "The E key."));
            virtualKeys.Add(new VirtualKeyDefinition("End", Keys.End, "The END key."));
            // The name "Enter" is mapped to Keys.Return rather than Keys.Enter; both enum names
            // have the value 13, so this entry and "Return" carry the same key.
            virtualKeys.Add(new VirtualKeyDefinition("Enter", Keys.Return, "The ENTER key."));
            virtualKeys.Add(new VirtualKeyDefinition("EraseEof", Keys.EraseEof, "The ERASE EOF key."));
            virtualKeys.Add(new VirtualKeyDefinition("Escape", Keys.Escape, "The ESC key."));
            virtualKeys.Add(new VirtualKeyDefinition("Execute", Keys.Execute, "The EXECUTE key."));
            virtualKeys.Add(new VirtualKeyDefinition("Exsel", Keys.Exsel, "The EXSEL key."));
            virtualKeys.Add(new VirtualKeyDefinition("F", Keys.F, "The F key."));
            // The F-keys are sorted as text, so F1 is followed by F10 to F19 and then F2. Their
            // Keys values still run in numeric order, from F1 (112) to F24 (135).
            virtualKeys.Add(new VirtualKeyDefinition("F1", Keys.F1, "The F1 key."));
            virtualKeys.Add(new VirtualKeyDefinition("F10", Keys.F10, "The F10 key."));
            virtualKeys.Add(new VirtualKeyDefinition("F11", Keys.F11, "The F11 key."));
            virtualKeys.Add(new VirtualKeyDefinition("F12", Keys.F12, "The F12 key."));
            virtualKeys.Add(new VirtualKeyDefinition("F13", Keys.F13, "The F13 key."));
            virtualKeys.Add(new VirtualKeyDefinition("F14", Keys.F14, "The F14 key."));
            virtualKeys.Add(new VirtualKeyDefinition("F15", Keys.F15, "The F15 key."));
            virtualKeys.Add(new VirtualKeyDefinition("F16", Keys.F16, "The F16 key."));
            virtualKeys.Add(new VirtualKeyDefinition("F17", Keys.F17, "The F17 key."));
            virtualKeys.Add(new VirtualKeyDefinition("F18", Keys.F18, "The F18 key."));
            virtualKeys.Add(new VirtualKeyDefinition("F19", Keys.F19, "The F19 key."));
            virtualKeys.Add(new VirtualKeyDefinition("F2", Keys.F2, "The F2 key."));
            virtualKeys.Add(new VirtualKeyDefinition("F20", Keys.F20, "The F20 key."));
            virtualKeys.Add(new VirtualKeyDefinition("F21", Keys.F21, "The F21 key."));
            virtualKeys.Add(new VirtualKeyDefinition("F22", Keys.F22, "The F22 key."));
            virtualKeys.Add(new VirtualKeyDefinition("F23", Keys.F23, "The F23 key."));
            virtualKeys.Add(new VirtualKeyDefinition("F24", Keys.F24, "The F24 key."));
            virtualKeys.Add(new VirtualKeyDefinition("F3", Keys.F3, "The F3 key."));
            virtualKeys.Add(new VirtualKeyDefinition("F4", Keys.F4, "The F4 key."));
            virtualKeys.Add(new VirtualKeyDefinition("F5", Keys.F5, "The F5 key."));
            virtualKeys.Add(new VirtualKeyDefinition("F6", Keys.F6, "The F6 key."));
            virtualKeys.Add(new VirtualKeyDefinition("F7", Keys.F7, "The F7 key."));
            virtualKeys.Add(new VirtualKeyDefinition("F8", Keys.F8, "The F8 key."));
            virtualKeys.Add(new VirtualKeyDefinition("F9", Keys.F9, "The F9 key."));
            virtualKeys.Add(new VirtualKeyDefinition("FinalMode", Keys.FinalMode, "The IME final mode key."));
            virtualKeys.Add(new VirtualKeyDefinition("G", Keys.G, "The G key."));
            virtualKeys.Add(new VirtualKeyDefinition("H", Keys.H, "The H key."));
            // "HanguelMode", "HangulMode" and "KanaMode" are all given Keys.KanaMode, so three
            // names share the value 21. A first-match search by value finds "HanguelMode" because
            // it sorts first.
            virtualKeys.Add(new VirtualKeyDefinition("HanguelMode", Keys.KanaMode, "The IME Hanguel mode key. (maintained for compatibility; use\u00A0HangulMode)"));
            virtualKeys.Add(new VirtualKeyDefinition("HangulMode", Keys.KanaMode, "The IME Hangul mode key."));
            virtualKeys.Add(new VirtualKeyDefinition("HanjaMode", Keys.HanjaMode, "The IME Hanja mode key."));
            virtualKeys.Add(new VirtualKeyDefinition("Help", Keys.Help, "The HELP key."));
            virtualKeys.Add(new VirtualKeyDefinition("Home", Keys.Home, "The HOME key."));
            virtualKeys.Add(new VirtualKeyDefinition("I", Keys.I, "The I key."));
            // Both spellings point at Keys.IMEAccept (30), and the misspelled name "IMEAceept" is
            // kept as its own entry so that lookups by that exact name still succeed.
            virtualKeys.Add(new VirtualKeyDefinition("IMEAccept", Keys.IMEAccept, "The IME accept key, replaces\u00A0IMEAceept."));
            virtualKeys.Add(new VirtualKeyDefinition("IMEAceept", Keys.IMEAccept, "The IME accept key. Obsolete, use\u00A0IMEAccept\u00A0instead."));
            virtualKeys.Add(new VirtualKeyDefinition("IMEConvert", Keys.IMEConvert, "The IME convert key."));
            virtualKeys.Add(new VirtualKeyDefinition("IMEModeChange", Keys.IMEModeChange, "The IME mode change key."));
            virtualKeys.Add(new VirtualKeyDefinition("IMENonconvert", Keys.IMENonconvert, "The IME nonconvert key."));
            virtualKeys.Add(new VirtualKeyDefinition("Insert", Keys.Insert, "The INS key."));
            virtualKeys.Add(new VirtualKeyDefinition("J", Keys.J, "The J key."));
            virtualKeys.Add(new VirtualKeyDefinition("JunjaMode", Keys.JunjaMode, "The IME Junja mode key."));
            virtualKeys.Add(new VirtualKeyDefinition("K", Keys.K, "The K key."));
            virtualKeys.Add(new VirtualKeyDefinition("KanaMode", Keys.KanaMode, "The IME Kana mode key."));
            virtualKeys.Add(new VirtualKeyDefinition("KanjiMode", Keys.KanjiMode, "The IME Kanji mode key."));
            // Keys.KeyCode is the mask 0xFFFF, not a key. Combining it with a Keys value by
            // bitwise AND strips the modifier flags; for example, 0x20053 (Ctrl+S) & 0xFFFF gives
            // 0x53, which is Keys.S.
            virtualKeys.Add(new VirtualKeyDefinition("KeyCode", Keys.KeyCode, "The bitmask to extract a key code from a key value."));
            virtualKeys.Add(new VirtualKeyDefinition("L", Keys.L, "The L key."));
            virtualKeys.Add(new VirtualKeyDefinition("LaunchApplication1", Keys.LaunchApplication1, "The start application one key."));
            virtualKeys.Add(new VirtualKeyDefinition("LaunchApplication2", Keys.LaunchApplication2, "The start application two key."));
            virtualKeys.Add(new VirtualKeyDefinition("LaunchMail", Keys.LaunchMail, "The launch mail key."));
            // The mouse buttons are part of the same Keys enumeration: LButton is 1, RButton 2,
            // MButton 4, XButton1 5 and XButton2 6. That is why they appear in a keyboard table.
            virtualKeys.Add(new VirtualKeyDefinition("LButton", Keys.LButton, "The left mouse button."));
            virtualKeys.Add(new VirtualKeyDefinition("LControlKey", Keys.LControlKey, "The left CTRL key."));
            virtualKeys.Add(new VirtualKeyDefinition("Left", Keys.Left, "The LEFT ARROW key."));
            virtualKeys.Add(new VirtualKeyDefinition("LineFeed", Keys.LineFeed, "The LINEFEED key."));
            virtualKeys.Add(new VirtualKeyDefinition("LMenu", Keys.LMenu, "The left ALT key."));
            virtualKeys.Add(new VirtualKeyDefinition("LShiftKey", Keys.LShiftKey, "The left SHIFT key."));
            virtualKeys.Add(new VirtualKeyDefinition("LWin", Keys.LWin, "The left Windows logo key (Microsoft Natural Keyboard)."));
            virtualKeys.Add(new VirtualKeyDefinition("M", Keys.M, "The M key."));
            virtualKeys.Add(new VirtualKeyDefinition("MButton", Keys.MButton, "The middle mouse button (three-button mouse)."));
            virtualKeys.Add(new VirtualKeyDefinition("MediaNextTrack", Keys.MediaNextTrack, "The media next track key."));
            virtualKeys.Add(new VirtualKeyDefinition("MediaPlayPause", Keys.MediaPlayPause, "The media play pause key."));
            virtualKeys.Add(new VirtualKeyDefinition("MediaPreviousTrack", Keys.MediaPreviousTrack, "The media previous track key."));
            virtualKeys.Add(new VirtualKeyDefinition("MediaStop", Keys.MediaStop, "The media Stop key."));
            // "Menu" is the generic ALT key code (18), with "LMenu" and "RMenu" as the
            // side-specific codes 164 and 165. "Alt" remains the modifier flag.
            virtualKeys.Add(new VirtualKeyDefinition("Menu", Keys.Menu, "The ALT key."));
            // Keys.Modifiers is the mask 0xFFFF0000; a bitwise AND with it keeps only the Shift,
            // Control and Alt flags, so 0x20053 & Modifiers gives 0x20000, which is Keys.Control.
            virtualKeys.Add(new VirtualKeyDefinition("Modifiers", Keys.Modifiers, "The bitmask to extract modifiers from a key value."));
            virtualKeys.Add(new VirtualKeyDefinition("Multiply", Keys.Multiply, "The multiply key."));
            virtualKeys.Add(new VirtualKeyDefinition("N", Keys.N, "The N key."));
            // "Next" and "PageDown" both hold Keys.Next (34), just as "Prior" and "PageUp" both
            // hold Keys.Prior (33); in each pair the name that sorts first wins a first-match
            // search by value.
            virtualKeys.Add(new VirtualKeyDefinition("Next", Keys.Next, "The PAGE DOWN key."));
            virtualKeys.Add(new VirtualKeyDefinition("NoName", Keys.NoName, "A constant reserved for future use."));
            // Keys.None is 0, the value a Keys field holds when no key was assigned. A value
            // search for 0 therefore lands here, and also on any masked result that came out
            // empty, for example Keys.Control & Keys.KeyCode.
            virtualKeys.Add(new VirtualKeyDefinition("None", Keys.None, "No key pressed."));
            virtualKeys.Add(new VirtualKeyDefinition("NumLock", Keys.NumLock, "The NUM LOCK key."));
            virtualKeys.Add(new VirtualKeyDefinition("NumPad0", Keys.NumPad0, "The 0 key on the numeric keypad."));
            virtualKeys.Add(new VirtualKeyDefinition("NumPad1", Keys.NumPad1, "The 1 key on the numeric keypad."));
            virtualKeys.Add(new VirtualKeyDefinition("NumPad2", Keys.NumPad2, "The 2 key on the numeric keypad."));
            virtualKeys.Add(new VirtualKeyDefinition("NumPad3", Keys.NumPad3, "The 3 key on the numeric keypad."));
            virtualKeys.Add(new VirtualKeyDefinition("NumPad4", Keys.NumPad4, "The 4 key on the numeric keypad."));
            virtualKeys.Add(new VirtualKeyDefinition("NumPad5", Keys.NumPad5, "The 5 key on the numeric keypad."));
            virtualKeys.Add(new VirtualKeyDefinition("NumPad6", Keys.NumPad6, "The 6 key on the numeric keypad."));
            virtualKeys.Add(new VirtualKeyDefinition("NumPad7", Keys.NumPad7, "The 7 key on the numeric keypad."));
            virtualKeys.Add(new VirtualKeyDefinition("NumPad8", Keys.NumPad8, "The 8 key on the numeric keypad."));
            virtualKeys.Add(new VirtualKeyDefinition("NumPad9", Keys.NumPad9, "The 9 key on the numeric keypad."));
            virtualKeys.Add(new VirtualKeyDefinition("O", Keys.O, "The O key."));
            // The numbered OEM names are mapped to the descriptive Keys members with the same
            // codes: Oem1 is OemSemicolon (186), Oem2 OemQuestion, Oem3 Oemtilde, Oem4
            // OemOpenBrackets, Oem5 OemPipe, Oem6 OemCloseBrackets and Oem7 OemQuotes. Each value
            // therefore appears twice in the list, once under each name.
            virtualKeys.Add(new VirtualKeyDefinition("Oem1", Keys.OemSemicolon, "The OEM 1 key."));
            // "Oem102" and "OemBackslash" share Keys.OemBackslash (226), so searching by that
            // value finds "Oem102" first.
            virtualKeys.Add(new VirtualKeyDefinition("Oem102", Keys.OemBackslash, "The OEM 102 key."));
            virtualKeys.Add(new VirtualKeyDefinition("Oem2", Keys.OemQuestion, "The OEM 2 key."));
            virtualKeys.Add(new VirtualKeyDefinition("Oem3", Keys.Oemtilde, "The OEM 3 key."));
            virtualKeys.Add(new VirtualKeyDefinition("Oem4", Keys.OemOpenBrackets, "The OEM 4 key."));
            virtualKeys.Add(new VirtualKeyDefinition("Oem5", Keys.OemPipe, "The OEM 5 key."));
            virtualKeys.Add(new VirtualKeyDefinition("Oem6", Keys.OemCloseBrackets, "The OEM 6 key."));
            virtualKeys.Add(new VirtualKeyDefinition("Oem7", Keys.OemQuotes, "The OEM 7 key."));
            virtualKeys.Add(new VirtualKeyDefinition("Oem8", Keys.Oem8, "The OEM 8 key."));
            virtualKeys.Add(new VirtualKeyDefinition("OemBackslash", Keys.OemBackslash, "The OEM angle bracket or backslash key on the RT 102 key keyboard."));
            // Keys.OemClear (254) is a different value from Keys.Clear (12), even though both
            // entries carry the same description text.
            virtualKeys.Add(new VirtualKeyDefinition("OemClear", Keys.OemClear, "The CLEAR key."));
            virtualKeys.Add(new VirtualKeyDefinition("OemCloseBrackets", Keys.OemCloseBrackets, "The OEM close bracket key on a US standard keyboard."));
            virtualKeys.Add(new VirtualKeyDefinition("Oemcomma", Keys.Oemcomma, "The OEM comma key on any country/region keyboard."));
            virtualKeys.Add(new VirtualKeyDefinition("OemMinus", Keys.OemMinus, "The OEM minus key on any country/region keyboard."));
            virtualKeys.Add(new VirtualKeyDefinition("OemOpenBrackets", Keys.OemOpenBrackets, "The OEM open bracket key on a US standard keyboard."));
            virtualKeys.Add(new VirtualKeyDefinition("OemPeriod", Keys.OemPeriod, "The OEM period key on any country/region keyboard."));
            virtualKeys.Add(new VirtualKeyDefinition("OemPipe", Keys.OemPipe, "The OEM pipe key on a US standard keyboard."));
            virtualKeys.Add(new VirtualKeyDefinition("Oemplus", Keys.Oemplus, "The OEM plus key on any country/region keyboard."));
            virtualKeys.Add(new VirtualKeyDefinition("OemQuestion", Keys.OemQuestion, "The OEM question mark key on a US standard keyboard."));
            virtualKeys.Add(new VirtualKeyDefinition("OemQuotes", Keys.OemQuotes, "The OEM singled/double quote key on a US standard keyboard."));
            virtualKeys.Add(new VirtualKeyDefinition("OemSemicolon", Keys.OemSemicolon, "The OEM Semicolon key on a US standard keyboard."));
            virtualKeys.Add(new VirtualKeyDefinition("Oemtilde", Keys.Oemtilde, "The OEM tilde key on a US standard keyboard."));
            virtualKeys.Add(new VirtualKeyDefinition("P", Keys.P, "The P key."));
            virtualKeys.Add(new VirtualKeyDefinition("Pa1", Keys.Pa1, "The PA1 key."));
            // Keys.Packet (231) is included with the ordinary keys. Its description refers to
            // input that is not sent from a keyboard.
            virtualKeys.Add(new VirtualKeyDefinition("Packet", Keys.Packet, "Used to pass Unicode characters as if they were keystrokes. The Packet key value is the low word of a 32-bit virtual-key value used for non-keyboard input methods."));
            virtualKeys.Add(new VirtualKeyDefinition("PageDown", Keys.Next, "The PAGE DOWN key."));
            // "PageUp" maps to Keys.Prior, the enum name for the same code as PageUp, so it shares
            // its value with the "Prior" entry further down.
            virtualKeys.Add(new VirtualKeyDefinition("PageUp", Keys.Prior, "The PAGE UP key."));
            virtualKeys.Add(new VirtualKeyDefinition("Pause", Keys.Pause, "The PAUSE key."));
            virtualKeys.Add(new VirtualKeyDefinition("Play", Keys.Play, "The PLAY key."));
            virtualKeys.Add(new VirtualKeyDefinition("Print", Keys.Print, "The PRINT key."));
            // "PrintScreen" maps to Keys.Snapshot (44), as does the later "Snapshot" entry. A
            // first-match search by value finds "PrintScreen" because it sorts first.
            virtualKeys.Add(new VirtualKeyDefinition("PrintScreen", Keys.Snapshot, "The PRINT SCREEN key."));
            virtualKeys.Add(new VirtualKeyDefinition("Prior", Keys.Prior, "The PAGE UP key."));
            virtualKeys.Add(new VirtualKeyDefinition("ProcessKey", Keys.ProcessKey, "The PROCESS KEY key."));
            virtualKeys.Add(new VirtualKeyDefinition("Q", Keys.Q, "The Q key."));
            virtualKeys.Add(new VirtualKeyDefinition("R", Keys.R, "The R key."));
            virtualKeys.Add(new VirtualKeyDefinition("RButton", Keys.RButton, "The right mouse button."));
            virtualKeys.Add(new VirtualKeyDefinition("RControlKey", Keys.RControlKey, "The right CTRL key."));
            // Second entry for the value 13; "Enter" already carries it, so a first-match search
            // by value never reaches this entry.
            virtualKeys.Add(new VirtualKeyDefinition("Return", Keys.Return, "The RETURN key."));
            virtualKeys.Add(new VirtualKeyDefinition("Right", Keys.Right, "The RIGHT ARROW key."));
            virtualKeys.Add(new VirtualKeyDefinition("RMenu", Keys.RMenu, "The right ALT key."));
            virtualKeys.Add(new VirtualKeyDefinition("RShiftKey", Keys.RShiftKey, "The right SHIFT key."));
            virtualKeys.Add(new VirtualKeyDefinition("RWin", Keys.RWin, "The right Windows logo key (Microsoft Natural Keyboard)."));
            virtualKeys.Add(new VirtualKeyDefinition("S", Keys.S, "The S key."));
            virtualKeys.Add(new VirtualKeyDefinition("Scroll", Keys.Scroll, "The SCROLL LOCK key."));
            virtualKeys.Add(new VirtualKeyDefinition("Select", Keys.Select, "The SELECT key."));
            virtualKeys.Add(new VirtualKeyDefinition("SelectMedia", Keys.SelectMedia, "The select media key."));
            virtualKeys.Add(new VirtualKeyDefinition("Separator", Keys.Separator, "The separator key."));
            // Keys.Shift is the modifier flag 0x10000, while "ShiftKey" on the next line is the
            // key code 16, and "LShiftKey"/"RShiftKey" are 160 and 161. A pressed SHIFT key can
            // arrive as either form depending on whether the value is a key code or a modifier
            // set.
            virtualKeys.Add(new VirtualKeyDefinition("Shift", Keys.Shift, "The SHIFT modifier key."));
            virtualKeys.Add(new VirtualKeyDefinition("ShiftKey", Keys.ShiftKey, "The SHIFT key."));
            virtualKeys.Add(new VirtualKeyDefinition("Sleep", Keys.Sleep, "The computer sleep key."));
            virtualKeys.Add(new VirtualKeyDefinition("Snapshot", Keys.Snapshot, "The PRINT SCREEN key."));
            virtualKeys.Add(new VirtualKeyDefinition("Space", Keys.Space, "The SPACEBAR key."));
            virtualKeys.Add(new VirtualKeyDefinition("Subtract", Keys.Subtract, "The subtract key."));
            virtualKeys.Add(new VirtualKeyDefinition("T", Keys.T, "The T key."));
            virtualKeys.Add(new VirtualKeyDefinition("Tab", Keys.Tab, "The TAB key."));
            virtualKeys.Add(new VirtualKeyDefinition("U", Keys.U, "The U key."));
            virtualKeys.Add(new VirtualKeyDefinition("Up", Keys.Up, "The UP ARROW key."));
            virtualKeys.Add(new VirtualKeyDefinition("V", Keys.V, "The V key."));
            virtualKeys.Add(new VirtualKeyDefinition("VolumeDown", Keys.VolumeDown, "The volume down key."));
            virtualKeys.Add(new VirtualKeyDefinition("VolumeMute", Keys.VolumeMute, "The volume mute key."));
            virtualKeys.Add(new VirtualKeyDefinition("VolumeUp", Keys.VolumeUp, "The volume up key."));
            virtualKeys.Add(new VirtualKeyDefinition("W", Keys.W, "The W key."));
            virtualKeys.Add(new VirtualKeyDefinition("X", Keys.X, "The X key."));
            virtualKeys.Add(new VirtualKeyDefinition("XButton1", Keys.XButton1, "The first x mouse button (five-button mouse)."));
            virtualKeys.Add(new VirtualKeyDefinition("XButton2", Keys.XButton2, "The second x mouse button (five-button mouse)."));
            virtualKeys.Add(new VirtualKeyDefinition("Y", Keys.Y, "The Y key."));
            virtualKeys.Add(new VirtualKeyDefinition("Z", Keys.Z, "The Z key."));
            // Last entry; the list ends with 194 definitions.
            virtualKeys.Add(new VirtualKeyDefinition("Zoom", Keys.Zoom, "The ZOOM key."));
        }
    }
}
