/*
 * Appends each name in keydefs that is not yet in the given list as a new event under the group
 * "Undocumented", skipping names that are already present.
 */
using System;
using System.Windows;

namespace TormeLia.SimConnectDefinitions
{
    public static class GaugesH
    {

		static string[] keydefs =
		{
		};

		public static void MergeEvents(System.Collections.Generic.List<FlightSimEvent> simEvents)
		{
			foreach (String s in keydefs)
			{
				bool bFound = false;

				foreach (FlightSimEvent fse in simEvents)
				{
					if (fse.SimulatorEventName.Equals(s))
					{
						bFound = true;
						break;
					}
				}

				if (bFound == false)
				{
					var fse = new FlightSimEvent("Undocumented", s, "",-16383,16383);
					simEvents.Add(fse);
				}
			}
		}

	}
}
