// Stand-in for the SharpDX.DirectInput managed wrapper of DirectInput, through which the program
// reads the joysticks and other game controllers attached to the machine (the devices).
// It holds only the types and members the program uses. It reports the devices attached to this
// machine, which is none: GetDevices returns an empty list, and a Joystick cannot be opened (its
// constructor fails as the real one does for a device that is not attached), so the members of
// Joystick are never reached.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace SharpDX.DirectInput
{
    public class DirectInput
    {
        public IList<DeviceInstance> GetDevices(DeviceType deviceType, DeviceEnumerationFlags flags)
        {
            return new List<DeviceInstance>();
        }
    }

    public class DeviceInstance
    {
        public Guid InstanceGuid { get; }
        public Guid ProductGuid { get; }
        public string InstanceName { get; }
        public string ProductName { get; }
        public DeviceType Type { get; }
    }

    public class Capabilities
    {
        public int AxeCount { get; }
        public int ButtonCount { get; }
        public int PovCount { get; }
    }

    public class DeviceProperties
    {
        public int BufferSize { get; set; }
    }

    public class Joystick : IDisposable
    {
        /// <summary>
        /// Throws DIERR_DEVICENOTREG, as DirectInput does for a device that is not attached.
        /// </summary>
        public Joystick(DirectInput directInput, Guid deviceGuid)
        {
            throw new COMException("No device with this instance guid is attached.", unchecked((int)0x80040154));
        }

        public DeviceInstance Information { get; }
        public Capabilities Capabilities { get; }
        public DeviceProperties Properties { get; }

        public void Acquire()
        {
        }

        public void Poll()
        {
        }

        public JoystickUpdate[] GetBufferedData()
        {
            return null;
        }

        public JoystickState GetCurrentState()
        {
            return null;
        }

        public void GetCurrentState(ref JoystickState joystickState)
        {
        }

        public void Dispose()
        {
        }
    }

    /// <summary>
    /// The arrays have the sizes of DirectInput's joystick state: 128 buttons, 4 hats and 2 of each
    /// slider kind.
    /// </summary>
    public class JoystickState
    {
        public int X { get; }
        public int Y { get; }
        public int Z { get; }
        public int RotationX { get; }
        public int RotationY { get; }
        public int RotationZ { get; }
        public int[] Sliders { get; } = new int[2];
        public int[] PointOfViewControllers { get; } = new int[4];
        public bool[] Buttons { get; } = new bool[128];
        public int VelocityX { get; }
        public int VelocityY { get; }
        public int VelocityZ { get; }
        public int AngularVelocityX { get; }
        public int AngularVelocityY { get; }
        public int AngularVelocityZ { get; }
        public int[] VelocitySliders { get; } = new int[2];
        public int AccelerationX { get; }
        public int AccelerationY { get; }
        public int AccelerationZ { get; }
        public int AngularAccelerationX { get; }
        public int AngularAccelerationY { get; }
        public int AngularAccelerationZ { get; }
        public int[] AccelerationSliders { get; } = new int[2];
        public int ForceX { get; }
        public int ForceY { get; }
        public int ForceZ { get; }
        public int TorqueX { get; }
        public int TorqueY { get; }
        public int TorqueZ { get; }
        public int[] ForceSliders { get; } = new int[2];
    }

    public struct JoystickUpdate
    {
        public JoystickOffset Offset;
        public int Value;
    }

    /// <summary>
    /// The byte offsets of the fields in DirectInput's joystick state; the program computes button
    /// and hat offsets from them (button n at 48 + n, hat n at 32 + 4n).
    /// </summary>
    public enum JoystickOffset
    {
        X = 0,
        Sliders0 = 24,
        Sliders1 = 28,
        PointOfViewControllers0 = 32,
        PointOfViewControllers3 = 44,
        Buttons0 = 48,
        Buttons127 = 175,
        ForceSliders1 = 268
    }

    public enum DeviceType
    {
        Mouse,
        Keyboard,
        Gamepad
    }

    public enum DeviceEnumerationFlags
    {
        AttachedOnly
    }
}
