/*
 * Declares program-wide enumerations for input sources, trigger direction and repeat, mouse yoke
 * options, MIDI event kinds, simulator versions and module numbers.
 */
namespace TormeLia {
    public enum IMAGE_REQUESTER {
        DESKTOP_FIP,
        WEB_FIP,
        HARDWARE_FIP
    }

    /// <summary>
    /// NONE is the last member, with value 4, not the default 0; a zeroed BUTTON_TYPE reads as
    /// KEYBOARD.
    /// </summary>
    public enum BUTTON_TYPE {
        KEYBOARD,
        JOYSTICK,
        MIDI,
        VOICE,
        NONE
    };
    public enum BUTTON_ACTION {
        DOWN,
        UP
    }

    /// <summary>
    /// The explicit values 0 to 2 keep these module numbers fixed even if the members are
    /// reordered.
    /// </summary>
    public enum AAO_MODULES {
        SCRIPT_HANDLER = 0,
        WEB_API = 1,
        SAITEK_PANEL_HANDLER = 2
    }

    public enum COOP_MODE {
        DEFAULT,
        EXCLUSIVE,
        BACKGROUND
    }

    public enum WINDOW_STATE_ACTION {
        MINIMIZE_HANDLER,
        MINIMIZE_FIPS,
        MAXIMIZE_FIPS,
        TOGGLE_FIPS
    }

    public enum TRIGGER_DIRECTION {
        NONE,
        BOTH,
        UP,
        DOWN
    }
    public enum TRIGGER_REPEAT {
        NONE,
        SLOW,
        MEDIUM,
        FAST,
        PROGRESSIVE
    }

    public enum AXIS_TYPE {
        JOYSTICK,
        MIDI
    }

    public enum MOUSE_YOKE_TRIM {
        EVENT,
        BUTTON
    }

    public enum MOUSE_YOKE_CURSOR {
        DEFAULT,
        HIDDEN,
        CROSS
    }

    public enum MidiEncoderType {
        NONE,
        CLICK,
        TURN_LEFT,
        TURN_RIGHT,
        WEBAPI_DO_NOT_USE,
        MOUSE_CLICK,
        MOUSE_WHEEL_UP,
        MOUSE_WHEEL_DOWN,
    }
    
    /// <summary>
    /// Members take implicit values in declaration order, so FSX is 0 and MSFS is 7; inserting a
    /// member shifts every later value.
    /// </summary>
    public enum SIMULATOR {
        FSX,
        FSX_SE,
        P3D_V1,
        P3D_V2,
        P3D_V3,
        P3D_V4,
        P3D_V5,
        MSFS
    }

    public enum MidiEventType {
        SYSEX,
        NOTE_CC,
        MOUSE
    }
}
