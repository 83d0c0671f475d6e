/*
 * Reads waypoints from a text-format saved flight. It scans for the first line naming the
 * ATC_ActiveFlightPlan.0 or ATC_RequestedFlightPlan.0 section, then reads that section up to the
 * next line containing "[". Lines starting with // or ; are skipped, and trailing // comments are
 * cut. Each key=value line whose key contains "waypoint." is split on commas: field 3 becomes
 * Icao, and fields 5, 6 and 7 go through the Parse methods as latitude, longitude and altitude.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;

namespace TormeLia
{
    public class SavedSimText
    {
        public List<GeoLocation> waypoints = new List<GeoLocation>();

        public SavedSimText(string filename)
        {
            // Uses Encoding.Default with byte order mark detection enabled.
            using (StreamReader streamReader = new StreamReader(filename, Encoding.Default, true))
            {
                string line = null;
                bool sectionFound = false;
                // sectionFound ends the outer scan after the first matching section, so any later
                // flight plan section is not read.
                while ( (line = streamReader.ReadLine()) != null && (sectionFound == false) )
                {
                    // Section names are matched case-insensitively anywhere in the line.
                    if (line.ToLower().Contains("ATC_ActiveFlightPlan.0".ToLower()) || line.ToLower().Contains("ATC_RequestedFlightPlan.0".ToLower()))
                    {
                        while ((line = streamReader.ReadLine()) != null)
                        {
                            if (!line.Trim().StartsWith("//") && !line.Trim().StartsWith(";"))
                            {
                                // strip trailing comments
                                if (line.Contains("//")) line = line.Substring(0, line.IndexOf("//"));
                                if (line.Contains("[")) { sectionFound = true; break; }

                                string[] lineParts = line.Split('=');
                                // Lines that do not split into exactly one key and one value are
                                // ignored.
                                if (lineParts.Length == 2)
                                {
                                    if (lineParts[0].ToLower().Contains("waypoint.".ToLower()))
                                    {
                                        string[] vars = lineParts[1].Split(',');
                                        GeoLocation gl = new GeoLocation();
                                        gl.Icao = vars[3];
                                        gl.Latitude = ParseLatitude(vars[5].Trim());
                                        gl.Longitude = ParseLongitude(vars[6].Trim());
                                        gl.Altitude = ParseAltitude(vars[7].Trim());

                                        waypoints.Add(gl);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Entity-encoded degree, apostrophe and quote marks become plain characters first. The
        /// first and last characters of the degrees part are then cut, along with the unit
        /// character after minutes and the optional seconds. For example, "N47° 25.5'" gives 47 +
        /// 25.5/60 = 47.425, and a leading S negates the result.
        /// </summary>
        public double ParseLatitude(String latStr)
        {
            double retVal = 0;
            latStr = latStr.Replace("&#xB0;", "°").Replace("&apos;", "'").Replace("&quot;", "\"");
            String[] parts = latStr.Split(' ');
            retVal = double.Parse(parts[0].Substring(1, parts[0].Length - 2));
            retVal += double.Parse(parts[1].Substring(0, parts[1].Length - 1), Definitions.Instance.numberFormat) / 60.0;

            if (parts.Length > 2)
            {
                retVal += double.Parse(parts[2].Substring(0, parts[2].Length - 1), Definitions.Instance.numberFormat) / 60.0 / 60.0;
            }

            if (parts[0].ToLower().StartsWith("s"))
            {
                retVal *= -1.0;
            }

            return retVal;
        }

        /// <summary>
        /// Same layout as ParseLatitude, with a leading W negating the result, e.g. "W122° 30'"
        /// gives -122.5.
        /// </summary>
        public double ParseLongitude(String lonStr)
        {
            double retVal = 0;
            lonStr = lonStr.Replace("&#xB0;", "°").Replace("&apos;", "'").Replace("&quot;", "\"");
            String[] parts = lonStr.Split(' ');
            retVal = double.Parse(parts[0].Substring(1, parts[0].Length - 2));
            retVal += double.Parse(parts[1].Substring(0, parts[1].Length - 1), Definitions.Instance.numberFormat) / 60.0;

            if (parts.Length > 2)
            {
                retVal += double.Parse(parts[2].Substring(0, parts[2].Length - 1), Definitions.Instance.numberFormat) / 60.0 / 60.0;
            }

            if (parts[0].ToLower().StartsWith("w"))
            {
                retVal *= -1.0;
            }

            return retVal;
        }

        /// <summary>
        /// Parses the text between the first character and the first dot as an integer and negates
        /// it for a leading "-". For example, "+001500.00" gives 1500 and "-000020.00" gives -20; a
        /// parse failure returns 0.
        /// </summary>
        public double ParseAltitude(String altStr)
        {
            double retVal = 0;
            int dotPos = altStr.IndexOf('.');
            String aStr = altStr.Substring(1, dotPos - 1);
            try
            {
                retVal = int.Parse(aStr);
                if (altStr.StartsWith("-"))
                {
                    retVal *= -1.0;
                }
            }
            catch
            {
            }
            return retVal;
        }
    }
}
