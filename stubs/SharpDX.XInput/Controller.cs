// Stand-in for the SharpDX.XInput managed wrapper of XInput, through which the program reads the
// Xbox-style gamepads attached to the machine (the devices). It holds only the types and members
// the program uses. No gamepad is connected to this machine: every Controller reports
// IsConnected false, and GetState fails as the real one does for a controller that is not
// connected.
using System;
using System.Runtime.InteropServices;

namespace SharpDX.XInput
{
    public class Controller
    {
        public Controller(UserIndex userIndex)
        {
            UserIndex = userIndex;
        }

        public UserIndex UserIndex { get; }

        public bool IsConnected
        {
            get { return false; }
        }

        /// <summary>
        /// Throws ERROR_DEVICE_NOT_CONNECTED.
        /// </summary>
        public State GetState()
        {
            throw new COMException("The gamepad is not connected.", unchecked((int)0x8007048F));
        }
    }

    public struct State
    {
        public Gamepad Gamepad;
    }

    public struct Gamepad
    {
        public GamepadButtonFlags Buttons;
        public byte LeftTrigger;
        public byte RightTrigger;
        public short LeftThumbX;
        public short LeftThumbY;
        public short RightThumbX;
        public short RightThumbY;
    }

    [Flags]
    public enum GamepadButtonFlags
    {
        DPadUp = 0x0001,
        DPadDown = 0x0002,
        DPadLeft = 0x0004,
        DPadRight = 0x0008,
        Start = 0x0010,
        Back = 0x0020,
        LeftThumb = 0x0040,
        RightThumb = 0x0080,
        LeftShoulder = 0x0100,
        RightShoulder = 0x0200,
        A = 0x1000,
        B = 0x2000,
        X = 0x4000,
        Y = 0x8000
    }

    public enum UserIndex
    {
        One,
        Two,
        Three,
        Four
    }
}
