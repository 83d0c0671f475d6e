/*
 * Reads waypoints from an XML saved flight. The constructor loads the file, walks
 * /SimBase.Document/Flight.Sections/Section and takes the first section named exactly
 * ATC_RequestedFlightPlan.0 or ATC_ActiveFlightPlan.0. In that section, each Property whose Name
 * contains "waypoint." has its Value split on commas: field 3 is trimmed as Icao, and fields 5, 6
 * and 7 are parsed as latitude, longitude and altitude.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Xml;

namespace TormeLia
{
    public class SavedSimXml
    {
        private XmlDocument fltdoc;
        public List<GeoLocation> waypoints = new List<GeoLocation>();

        public SavedSimXml(string filename)
        {
            int tryCount = 0;

            // Runs the load loop five times. Each pass opens the file with FileShare.ReadWrite, so
            // a file another process holds open for writing can still be read, and a pass that
            // throws sleeps 250 ms before the next.
            while (tryCount < 5)
            {
                tryCount++;
                try
                {
                    using (FileStream fs = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                    {
                        using (StreamReader sr = new StreamReader(fs, Encoding.UTF8, true))
                        {
                            fltdoc = new XmlDocument();
                            fltdoc.Load(sr);
                        }
                    }
                }
                catch 
                {
                    // wait 0.25 seconds then try again up to a total of 5 tries
                    Thread.Sleep(250);
                }
            }

            XmlNodeList nodes = fltdoc.SelectNodes("/SimBase.Document/Flight.Sections/Section");
            foreach (XmlElement section in nodes)
            {
                // Section names here are compared case-sensitively and must match in full.
                if (section.GetAttribute("Name").Equals("ATC_RequestedFlightPlan.0") || section.GetAttribute("Name").Equals("ATC_ActiveFlightPlan.0"))
                {
                    foreach (XmlElement prop in section.SelectNodes("Property"))
                    {
                        if (prop.GetAttribute("Name").Contains("waypoint."))
                        {
                            string text = prop.GetAttribute("Value").Trim();
                            if (text != null)
                            {
                                string[] vars = text.Split(',');
                                GeoLocation gl = new GeoLocation();
                                gl.Icao = vars[3].Trim();
                                gl.Latitude = ParseLatitude(vars[5].Trim());
                                gl.Longitude = ParseLongitude(vars[6].Trim());
                                gl.Altitude = ParseAltitude(vars[7].Trim());

                                waypoints.Add(gl);
                            }
                        }
                    }
                    // Only the first matching section is read.
                    break;
                }
            }
        }

        /// <summary>
        /// Turns entity-encoded marks into plain characters, then cuts the first and last
        /// characters of the degrees part and the unit character after minutes and the optional
        /// seconds. For example, "S33° 52.2'" gives -(33 + 0.87) = -33.87.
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
        /// Same layout as ParseLatitude, with a leading W negating the result, e.g. "E151° 12'"
        /// gives 151.2.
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
        /// Parses the integer between the first character and the first dot and negates it for a
        /// leading "-". For example, "+000150.00" gives 150; a parse failure returns 0.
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
                    retVal *= -1;

                }
            }
            catch
            {
            }
            return retVal;
        }
    }
}
