/*
 * Groups a script version string with the global auto scripts, user scripts and user script group
 * names.
 */
using TormeLia.Scripting;
using System.Collections.Generic;

namespace TormeLia
{
	public class UserScripts
	{
		public string scriptVersion { get; set; }
		public List<AutoScript> globalScripts { get; set; }
		public List<Script> userScripts { get; set; }
		public List<string> userScriptGroups { get; set; }
	}
}
