/*
 * Input events from the keyboard and joysticks, each carrying a button action and stamped with its
 * creation time in ticks. EventId turns the source into a string key: the button type name,
 * followed either by the key hash or by the joystick GUID, button index, POV index and POV
 * direction.
 */
using System;

namespace TormeLia
{
    public abstract class InputEvent
    {
        public BUTTON_ACTION action;
        public long timestamp = DateTime.Now.Ticks;
        public abstract String EventId();
    }

    public class KeyboardEvent : InputEvent
    {
        public int keyHashCode;

        public KeyboardEvent(int keyHashCode, BUTTON_ACTION act)
        {
            this.keyHashCode = keyHashCode;
            this.action = act;
        }

        public override string EventId()
        {
            return BUTTON_TYPE.KEYBOARD.ToString() + keyHashCode.ToString();
        }
    }

    public class JoystickEvent : InputEvent
    {
        /// <summary>
        /// Unused fields keep -1, so the id of button 3 ends in "3-1-1", and a POV event's button
        /// part is "-1".
        /// </summary>
        public Guid joystickGuid = Guid.Empty;
        public int joystickButton = -1;
        public int joystickPovControl = -1;
        public int joystickPovDirection = -1;

        public JoystickEvent(Guid guid, int buttonIndex, BUTTON_ACTION act)
        {
            joystickGuid = guid;
            joystickButton = buttonIndex;
            action = act;
        }

        public JoystickEvent(Guid guid, int povIndex, int povDirection, BUTTON_ACTION act)
        {
            joystickGuid = guid;
            joystickPovControl = povIndex;
            joystickPovDirection = povDirection;
            action = act;
        }

        public override string EventId()
        {
            return BUTTON_TYPE.JOYSTICK.ToString() + joystickGuid.ToString() + joystickButton.ToString() + 
                joystickPovControl.ToString() + joystickPovDirection.ToString();
        }
    }
}
