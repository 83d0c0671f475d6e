/*
 * Pairs an AAO_MODULES value with an integer state in public fields.
 */
namespace TormeLia
{
	public class ModuleState
	{
		public AAO_MODULES module;
		public int state;
		public ModuleState(AAO_MODULES mod, int stat)
		{
			module = mod;
			state = stat;
		}
	}
}
