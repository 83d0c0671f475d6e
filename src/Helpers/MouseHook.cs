using System;
using System.Runtime.InteropServices;

namespace TormeLia.Helpers
{
    /// <summary>
    /// One mouse message seen by the mouse hook. mCode is the message id (the same value as type),
    /// x and y the pointer in screen coordinates. mAction is the signed high word of the mouse
    /// data: the wheel delta for wheel messages (a multiple of 120), the X button number for X
    /// button messages, 0 otherwise.
    /// </summary>
    public class MouseArgs
    {
        public MouseMessages type;
        public int x;
        public int y;
        public int mCode;
        public int mAction;
    }

    /// <summary>
    /// Global low-level mouse hook (WH_MOUSE_LL). Button presses, wheel turns and the right
    /// button's release are reported: the release is read by the mouse yoke's handler and skipped
    /// by the input handlers, which take every other message as a click or a wheel step. Moves and
    /// the other releases are left out (the mouse yoke polls the cursor in the joystick timer).
    /// The hook runs on the thread that calls Start, which must pump messages (the UI thread).
    /// Mouse input is only watched, never swallowed.
    /// </summary>
    public static class MouseHook
    {
        public const int WM_MOUSEWHEEL = (int)MouseMessages.WM_MOUSEWHEEL;
        public const int WM_MOUSEHWHEEL = (int)MouseMessages.WM_MOUSEHWHEEL;
        public const int WM_RBUTTONUP = (int)MouseMessages.WM_RBUTTONUP;

        public delegate void MouseAction(MouseArgs _args);
        public static event MouseAction OnMouseAction;

        private delegate IntPtr LowLevelMouseProc(int nCode, IntPtr wParam, IntPtr lParam);

        [StructLayout(LayoutKind.Sequential)]
        private struct MSLLHOOKSTRUCT
        {
            public int x;
            public int y;
            public uint mouseData;
            public uint flags;
            public uint time;
            public IntPtr dwExtraInfo;
        }

        private const int WH_MOUSE_LL = 14;
        private const int WM_XBUTTONDOWN = 0x020B;

        [DllImport("user32.dll")]
        private static extern IntPtr SetWindowsHookEx(int idHook, LowLevelMouseProc lpfn, IntPtr hMod, uint dwThreadId);

        [DllImport("user32.dll")]
        private static extern bool UnhookWindowsHookEx(IntPtr hhk);

        [DllImport("user32.dll")]
        private static extern IntPtr CallNextHookEx(IntPtr hhk, int nCode, IntPtr wParam, IntPtr lParam);

        [DllImport("kernel32.dll")]
        private static extern IntPtr GetModuleHandle(string lpModuleName);

        /// <summary>
        /// Held in a static field so the garbage collector never frees the delegate Windows calls.
        /// </summary>
        private static LowLevelMouseProc proc = HookCallback;
        private static IntPtr hookId = IntPtr.Zero;

        /// <summary>
        /// Starting twice keeps the one hook, so every message is reported once.
        /// </summary>
        public static void Start()
        {
            if (hookId == IntPtr.Zero)
            {
                hookId = SetWindowsHookEx(WH_MOUSE_LL, proc, GetModuleHandle(null), 0);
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
            MouseMessages msg = (MouseMessages)(int)wParam;
            bool reported = msg == MouseMessages.WM_LBUTTONDOWN || msg == MouseMessages.WM_RBUTTONDOWN || msg == MouseMessages.WM_RBUTTONUP || msg == MouseMessages.WM_MBUTTONDOWN
                || msg == MouseMessages.WM_MOUSEWHEEL || msg == MouseMessages.WM_MOUSEHWHEEL || (int)msg == WM_XBUTTONDOWN;
            if (nCode >= 0 && reported && OnMouseAction != null)
            {
                MSLLHOOKSTRUCT hookStruct = (MSLLHOOKSTRUCT)Marshal.PtrToStructure(lParam, typeof(MSLLHOOKSTRUCT));
                MouseArgs args = new MouseArgs();
                args.mCode = (int)wParam;
                args.type = (MouseMessages)args.mCode;
                args.x = hookStruct.x;
                args.y = hookStruct.y;
                args.mAction = (short)(hookStruct.mouseData >> 16);
                OnMouseAction(args);
            }
            return CallNextHookEx(hookId, nCode, wParam, lParam);
        }
    }
}
