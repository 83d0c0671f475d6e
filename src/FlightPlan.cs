/*
 * Loads a flight plan XML file in its constructor, reading the optional CruisingAlt text and one
 * GeoLocation per ATCWaypoint under /SimBase.Document/FlightPlan.FlightPlan. Each waypoint's
 * WorldPosition holds comma-separated latitude, longitude and altitude. Latitude and longitude are
 * read as degrees, minutes and seconds and turned into signed decimal degrees. The waypoint's id
 * attribute becomes Icao. Decimals are parsed with en-US formatting, so a dot is the separator
 * whatever the machine culture.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Globalization;

namespace TormeLia
{
    public class FlightPlan
    {
        public CultureInfo culture;
        public NumberFormatInfo numberFormat;

        public string flightPlanFile;
        public List<GeoLocation> waypoints = new List<GeoLocation>();
	    public int MapZoom = 80;
        public string cruiseAlt = null;

        public FlightPlan(string flightPlanFile)
        {
            culture = new CultureInfo("en-US");
            numberFormat = culture.NumberFormat;
            this.flightPlanFile = flightPlanFile;
            ReadFlightPlan();
        }

        private void ReadFlightPlan()
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(flightPlanFile);
            // An absent node leaves cruiseAlt null; the text is stored unparsed.
            XmlNode altNode = doc.DocumentElement.SelectSingleNode("/SimBase.Document/FlightPlan.FlightPlan/CruisingAlt");
            if (altNode != null)
            {
                try
                {
                    cruiseAlt = altNode.InnerText;
                }
                catch
                {
                }
            }

            XmlNodeList nodeList = doc.DocumentElement.SelectNodes("/SimBase.Document/FlightPlan.FlightPlan/ATCWaypoint");

            foreach (XmlNode node in nodeList)
            {
                XmlNode posNode = node.SelectSingleNode("WorldPosition");
                GeoLocation gl = getLocationFromLLAString(posNode.InnerText);

                foreach (XmlAttribute xatt in node.Attributes)
                {
                    // The attribute name is matched case-insensitively.
                    if(xatt.Name.ToLower().Equals("id"))
                    {
                        gl.Icao = xatt.Value;
                    }
                }
                waypoints.Add(gl);
            }
        }

        /// <summary>
        /// Returns null unless the string splits into exactly three comma-separated fields.
        /// </summary>
        private GeoLocation getLocationFromLLAString(String lla)
        {
            GeoLocation location = null;

            String[] llaParts = lla.Split(',');
            if (llaParts.Length == 3)
            {
                location = new GeoLocation(
                    parseLlStr(llaParts[0]), parseLlStr(llaParts[1]), parseAltStr(llaParts[2]));
            }

            return location;
        }

        /// <summary>
        /// Expects three space-separated parts: degrees, then minutes and seconds, each followed by
        /// one unit character that is cut off. For example, "N47° 25' 30.00\"" gives 47 + 25/60 +
        /// 30/3600 = 47.425, and a leading S or W negates the result.
        /// </summary>
        private double parseLlStr(String lastr)
        {
            double rez = 0;
            String[] parts = lastr.Split(' ');
            double iPart = ParseNumerics(parts[0]);
            rez += iPart;
            rez += System.Convert.ToDouble(decimal.Parse(parts[1].Substring(0, parts[1].Length - 1), numberFormat)) / 60;
            rez += System.Convert.ToDouble(decimal.Parse(parts[2].Substring(0, parts[2].Length - 1), numberFormat)) / 3600;
            if (parts[0].StartsWith("S") || parts[0].StartsWith("W"))
            {
                rez *= -1d;
            }

            return rez;
        }

        /// <summary>
        /// Drops the first character and parses the rest, e.g. "+001500.00" gives 1500.
        /// </summary>
        private double parseAltStr(String altstr)
        {
            return System.Convert.ToDouble(decimal.Parse(altstr.Substring(1), numberFormat));
        }

        /// <summary>
        /// Keeps digits and inserts a dot where a non-digit separates two digit runs, so "N47°"
        /// gives 47; a string with no digits makes Double.Parse throw.
        /// </summary>
        private double ParseNumerics(string anyString)
        {
            string retString = "";
            for (int i = 0; i < anyString.Length; i++)
            {
                if (isNumeric(anyString[i]))
                    retString += anyString[i].ToString();
                else
                {
                    if ((i + 1 < anyString.Length) && (retString.Length > 0))
                    {
                        if (isNumeric(anyString[i+1]))
                            retString += ".";
                    }
                }
            }
            return Double.Parse(retString);
        }

        private bool isNumeric(char checkChr)
        {
            // Accepts ASCII digits '0' to '9' only.
            if ((checkChr >= 0x30) && (checkChr <= 0x39))
                return true;
            else
                return false;
        }
    }
}
