/*
 * Holds the fields of a package manifest, including its dependencies and release notes, and turns
 * the neutral release note into one line of text. A numeric last-update value is read as a tick
 * count added to Definitions.dt1970 and shown as a date; any other value is shown as written,
 * followed by the older history.
 */
using System;
using System.Collections.Generic;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Drawing.Text;
using System.Linq.Expressions;
using System.Collections.Concurrent;
using System.Windows.Threading;
using Microsoft.FlightSimulator.SimConnect;
using TormeLia.Hotkeys;
using Newtonsoft.Json;
using System.Xml.Serialization;
using System.Net.Sockets;
using SharpDX.DirectInput;

namespace TormeLia.MsfsBvarHook
{
	public class Manifest
	{
        public string name;
        public List<Dependency> dependencies { get; set; }
        public string content_type { get; set; }
        public string title { get; set; }
        public string manufacturer { get; set; }
        public string creator { get; set; }
        public string package_version { get; set; }
        public string minimum_game_version { get; set; }
        public ReleaseNote release_notes { get; set; }
        public string total_package_size { get; set; }

        public string GetReleaseNotesAsString()
        {
            // The result stays empty when there are no release notes, no neutral entry or no
            // last-update value; in those cases the older history is left out as well.
            string ret = "";
            if (release_notes != null)
            {
                ReleaseNoteContent content = release_notes.neutral;
                if (content != null)
                {
                    if (content.LastUpdate != null && content.LastUpdate.Length > 0)
                    {
                        try
                        {
                            Int64 xvd;
                            if (Int64.TryParse(content.LastUpdate, out xvd))
                            {
                                // Ticks are 100-nanosecond units, so a value of 10000000 gives
                                // dt1970 plus one second. A sum outside DateTime's range throws
                                // and is caught below, which falls back to the raw text.
                                DateTime dateTime = new DateTime(Definitions.dt1970.Ticks + xvd);
                                ret += "Last Update: " + dateTime.ToString();
                            }
                            else
                            {
                                ret += content.LastUpdate + ", ";
                            }
                        }
                        catch
                        {
                            ret += content.LastUpdate + ", ";
                        }
                        ret += content.OlderHistory;

                    }
                }
            }            
            return ret;
        }
	}

}
