/*
 * Names the Windows message codes for key and mouse input as integer enums, so raw message ids can
 * be cast and compared by name.
 */
namespace TormeLia.Helpers {
    /// <summary>
    /// Key down and key up are the consecutive codes 0x0100 and 0x0101; these values come from the
    /// Windows API and must not change.
    /// </summary>
    public enum KeyboardMessages: int {
        WM_KEYDOWN = 0x0100, // Doc: https://msdn.microsoft.com/en-us/library/windows/desktop/ms646280(v=vs.85).aspx
        WM_KEYUP = 0x0101,
    }

    /// <summary>
    /// Client-area mouse codes run from 0x0200 to 0x020E, with a gap after 0x020A. The non-client
    /// variants sit in 0x00A0 to 0x00A9 and follow the same order: move, then button down, up and
    /// double-click.
    /// </summary>
    public enum MouseMessages : int {
        WM_MOUSEMOVE    = 0x0200, //https://msdn.microsoft.com/en-us/library/windows/desktop/ms645616%28v=vs.85%29.aspx
        WM_LBUTTONDOWN  = 0x0201, //https://msdn.microsoft.com/en-us/library/windows/desktop/ms645607%28v=vs.85%29.aspx
        WM_LBUTTONUP    = 0x0202, //https://msdn.microsoft.com/en-us/library/windows/desktop/ms645608%28v=vs.85%29.aspx
		WM_LBUTTONDBLCLK= 0x0203, //https://msdn.microsoft.com/en-us/library/windows/desktop/ms645604%28v=vs.85%29.aspx
		WM_RBUTTONDOWN  = 0x0204, //https://msdn.microsoft.com/en-us/library/windows/desktop/ms645613%28v=vs.85%29.aspx
		WM_RBUTTONUP    = 0x0205, //https://msdn.microsoft.com/en-us/library/windows/desktop/ms645614%28v=vs.85%29.aspx
		WM_RBUTTONDBLCLK= 0x0206, //https://msdn.microsoft.com/en-us/library/windows/desktop/ms645610%28v=vs.85%29.aspx https://msdn.microsoft.com/en-us/library/windows/desktop/ms645612%28v=vs.85%29.aspx
		WM_MBUTTONDOWN  = 0x0207, //https://msdn.microsoft.com/en-us/library/windows/desktop/ms645603%28v=vs.85%29.aspx
		WM_MBUTTONUP    = 0x0208, //https://msdn.microsoft.com/en-us/library/windows/desktop/ms645606%28v=vs.85%29.aspx
		WM_MBUTTONDBLCLK= 0x0209, //https://msdn.microsoft.com/en-us/library/windows/desktop/ms645602%28v=vs.85%29.aspx
		WM_MOUSEWHEEL   = 0x020A, //https://msdn.microsoft.com/en-us/library/windows/desktop/ms645617%28v=vs.85%29.aspx
		WM_MOUSEHWHEEL  = 0x020E, //https://msdn.microsoft.com/en-us/library/windows/desktop/ms645614%28v=vs.85%29.aspx
        /// <summary>
        /// Each non-client code is its client code minus 0x0160; for example, 0x0201 - 0x0160 =
        /// 0x00A1.
        /// </summary>
        WM_NCMOUSEMOVE = 0x00A0, //WM_MOUSEMOVE non-client
        WM_NCLBUTTONDOWN = 0x00A1, //WM_LBUTTONDOWN non-client
        WM_NCLBUTTONUP = 0x00A2, //WM_LBUTTONUP non-client
        WM_NCLBUTTONDBLCLK = 0x00A3, //WM_LBUTTONDBLCLK non-client
        WM_NCRBUTTONDOWN = 0x00A4, //WM_RBUTTONDOWN non-client
        WM_NCRBUTTONUP = 0x00A5, //WM_RBUTTONUP non-client
        WM_NCRBUTTONDBLCLK = 0x00A6, //WM_RBUTTONDBLCLK non-client
        WM_NCMBUTTONDOWN = 0x00A7, //WM_MBUTTONDOWN non-client
        WM_NCMBUTTONUP = 0x00A8, //WM_MBUTTONUP non-client
        WM_NCMBUTTONDBLCLK = 0x00A9, //WM_MBUTTONDBLCLK non-client
    }
}
