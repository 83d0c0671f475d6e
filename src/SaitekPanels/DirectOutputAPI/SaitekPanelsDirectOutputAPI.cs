/*
 * Plain data holders for a button press, with its LED number, and for a registered device's GUID
 * and pointer.
 */
using TormeLia.SaitekPanels;
using System;

namespace TormeLia.SaitekPanels.DirectOutputAPI
{

public class ButtonPress
{
	public uint buttonCode;
	public string evtStr;
	public bool wasActive;

	/// <summary>
	/// Maps the single-bit codes 32 through 0x400 to LEDs 1 to 6; any other code gives -1.
	/// </summary>
	public int LedNum {
		get {
			switch(buttonCode)
			{
				case 32:
					return 1;
				case 64:
					return 2;
				case 128:
					return 3;
				case 256:
					return 4;
				case 0x00000200:
					return 5;
				case 0x00000400:
					return 6;
				default:
					return -1;
			}
		}
	}
}

public class DeviceRegistration
{
	public Guid assignedGuid;
	public IntPtr assignedPtr;
}


}
