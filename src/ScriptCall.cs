/*
 * Describes one script invocation: either a variable value with a script id, or direct script
 * code, as marked by direct.
 */
namespace TormeLia
{
	public class ScriptCall
	{
		public bool direct;
		public double scriptVarValue;
		public string scriptId;
		public string scriptCode;
		public ScriptCall(double varVal, string scriptId)
		{
			this.direct = false;
			this.scriptVarValue = varVal;
			this.scriptId = scriptId;
		}
		public ScriptCall(string scriptCode)
		{
			this.direct = true;
			this.scriptCode = scriptCode;
		}
	}
}
