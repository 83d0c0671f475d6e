/*
 * Wraps a settable list of DisabledJoystick entries in one object.
 */
using System.Collections.Generic;

namespace TormeLia
{
	public class DeviceBlacklist
	{
		public List<DisabledJoystick> devices { get; set; }
	}
}
