/*
 * Constants for global hotkeys: modifier flags are separate bits, so ALT|SHIFT gives 5; TRUE and
 * FALSE are display markers.
 */
namespace TormeLia
{
    public static class HotkeyConstants
    {
        public const int NOMOD = 0;

        public const int ALT = 1;
        public const int CTRL = 2;
        public const int SHIFT = 4;
        public const int WIN = 8;
        public const int REPEAT = 0;
        public const int NOREPEAT = 0x4000;


        public const int WM_HOTKEY_MSG_ID = 0x0312;

        public static string TRUE = "X", FALSE = "-";
    }
}
