/*
 * Lists mouse actions from NONE at 0 through yoke, rudder, throttle and spoilers.
 */
using Microsoft.FlightSimulator.SimConnect;

namespace TormeLia.SimConnectDefinitions {
    public enum MOUSE_ACTION {
        NONE,
        YOKE,
        RUDDER,
        THROTTLE,
        SPOILERS,
    }
}
