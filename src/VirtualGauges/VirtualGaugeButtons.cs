/*
 * Fixes the codes for mouse buttons, left 0 and right 1, and for event types, click 0 and wheel 1.
 */
using TormeLia.SimConnectDefinitions;
using TormeLia.VirtualGauges;

namespace TormeLia.VirtualGauges {
    public enum MOUSE_BUTTON {
        LEFT=0,
        RIGHT=1
    }

    public enum MOUSE_EVT_TYPE {
        CLICK=0,
        WHEEL=1
    }
}
