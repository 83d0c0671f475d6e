using System;
using System.Runtime.InteropServices;

namespace TormeLia.Helpers
{
    /// <summary>
    /// One key press or release seen by the keyboard hook. key is the virtual-key code. makeCode
    /// and breakCode are the key's scan codes for press and release (scan code set 1: the release
    /// code has bit 0x80 set, and extended keys such as the arrows carry the 0xE0 prefix in the
    /// high byte).
    /// </summary>
    public class KeyArgs
    {
        public uint key;
        public KeyboardMessages type;
        public uint makeCode;
        public uint breakCode;
    }

    /// <summary>
    /// Global low-level keyboard hook (WH_KEYBOARD_LL). The hook runs on the thread that calls
    /// Start, which must pump messages (the UI thread). Keys are only watched, never swallowed.
    /// </summary>
    public static class KeyboardHook
    {
        public delegate void KeyAction(KeyArgs _args);
        public static event KeyAction OnKeyAction;

        private delegate IntPtr LowLevelKeyboardProc(int nCode, IntPtr wParam, IntPtr lParam);

        [StructLayout(LayoutKind.Sequential)]
        private struct KBDLLHOOKSTRUCT
        {
            public uint vkCode;
            public uint scanCode;
            public uint flags;
            public uint time;
            public IntPtr dwExtraInfo;
        }

        private const int WH_KEYBOARD_LL = 13;
        private const uint LLKHF_EXTENDED = 0x01;
        private const uint LLKHF_UP = 0x80;
        private const uint KEYEVENTF_EXTENDEDKEY = 0x01;
        private const uint KEYEVENTF_KEYUP = 0x02;

        [DllImport("user32.dll")]
        private static extern IntPtr SetWindowsHookEx(int idHook, LowLevelKeyboardProc lpfn, IntPtr hMod, uint dwThreadId);

        [DllImport("user32.dll")]
        private static extern bool UnhookWindowsHookEx(IntPtr hhk);

        [DllImport("user32.dll")]
        private static extern IntPtr CallNextHookEx(IntPtr hhk, int nCode, IntPtr wParam, IntPtr lParam);

        [DllImport("kernel32.dll")]
        private static extern IntPtr GetModuleHandle(string lpModuleName);

        [DllImport("user32.dll")]
        private static extern void keybd_event(byte bVk, byte bScan, uint dwFlags, UIntPtr dwExtraInfo);

        /// <summary>
        /// Held in a static field so the garbage collector never frees the delegate Windows calls.
        /// </summary>
        private static LowLevelKeyboardProc proc = HookCallback;
        private static IntPtr hookId = IntPtr.Zero;

        /// <summary>
        /// Starting twice keeps the one hook, so every key is reported once.
        /// </summary>
        public static void Start()
        {
            if (hookId == IntPtr.Zero)
            {
                hookId = SetWindowsHookEx(WH_KEYBOARD_LL, proc, GetModuleHandle(null), 0);
            }
        }

        public static void Stop()
        {
            if (hookId != IntPtr.Zero)
            {
                UnhookWindowsHookEx(hookId);
                hookId = IntPtr.Zero;
            }
        }

        private static IntPtr HookCallback(int nCode, IntPtr wParam, IntPtr lParam)
        {
            if (nCode >= 0 && OnKeyAction != null)
            {
                KBDLLHOOKSTRUCT hookStruct = (KBDLLHOOKSTRUCT)Marshal.PtrToStructure(lParam, typeof(KBDLLHOOKSTRUCT));
                KeyArgs args = new KeyArgs();
                args.key = hookStruct.vkCode;
                // Taken from the up flag, so keys held with Alt (WM_SYSKEYDOWN/UP) count as
                // WM_KEYDOWN/UP too.
                args.type = (hookStruct.flags & LLKHF_UP) != 0 ? KeyboardMessages.WM_KEYUP : KeyboardMessages.WM_KEYDOWN;
                args.makeCode = hookStruct.scanCode | ((hookStruct.flags & LLKHF_EXTENDED) != 0 ? 0xE000u : 0u);
                args.breakCode = args.makeCode | 0x80;
                OnKeyAction(args);
            }
            return CallNextHookEx(hookId, nCode, wParam, lParam);
        }

        /// <summary>
        /// Sends the key to the window in front: its make code on WM_KEYDOWN, its break code on
        /// WM_KEYUP, with the extended flag when the code has the 0xE0 prefix.
        /// </summary>
        public static void SendKeyEvent(VirtualKey vk, KeyboardMessages type)
        {
            uint code = type == KeyboardMessages.WM_KEYUP ? vk.breakCode : vk.makeCode;
            uint flags = type == KeyboardMessages.WM_KEYUP ? KEYEVENTF_KEYUP : 0;
            if ((code & 0xFF00) == 0xE000)
            {
                flags |= KEYEVENTF_EXTENDEDKEY;
            }
            keybd_event((byte)vk.vkCode, (byte)(code & 0x7F), flags, UIntPtr.Zero);
        }
    }
}
