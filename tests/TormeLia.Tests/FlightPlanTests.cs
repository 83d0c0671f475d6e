/*
 * Checks the two flight plan readers against small files written to the temp folder: FlightPlan
 * parses an XML .PLN document, and SavedSimText parses the waypoint lines of a saved .FLT flight.
 * Each test writes its file, builds the reader from the path and asserts on the parsed waypoints.
 * It then deletes the file in a finally block, so a failed assertion leaves nothing behind.
 */
using System.IO;
using Xunit;

namespace TormeLia.Tests
{
    public class FlightPlanTests
    {
        [Fact]
        public void ReadsWaypointsAndCruiseAltitude()
        {
            string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".PLN");
            File.WriteAllText(file, @"<?xml version=""1.0"" encoding=""UTF-8""?>
<SimBase.Document Type=""AceXML"" version=""1,0"">
  <FlightPlan.FlightPlan>
    <CruisingAlt>11000</CruisingAlt>
    <ATCWaypoint id=""LOWW""><WorldPosition>N48° 6' 36.00"",E16° 34' 12.00"",+000600.00</WorldPosition></ATCWaypoint>
    <ATCWaypoint id=""EDDM""><WorldPosition>N48° 21' 14.00"",E11° 47' 9.00"",+001487.00</WorldPosition></ATCWaypoint>
  </FlightPlan.FlightPlan>
</SimBase.Document>");
            try
            {
                var plan = new FlightPlan(file);

                // The cruise altitude is kept as text, so it is compared as a string.
                Assert.Equal("11000", plan.cruiseAlt);
                Assert.Equal(2, plan.waypoints.Count);
                Assert.Equal("EDDM", plan.waypoints[1].Icao);
                // Degrees, minutes and seconds become decimal degrees: 48 + 6/60 + 36/3600 = 48.11
                // and 16 + 34/60 + 12/3600 = 16.57, checked to six decimals.
                Assert.Equal(48.11, plan.waypoints[0].Latitude, 6);
                Assert.Equal(16.57, plan.waypoints[0].Longitude, 6);
                Assert.Equal(1487, plan.waypoints[1].Altitude);
            }
            finally
            {
                File.Delete(file);
            }
        }

        // B18: the flight reload takes the waypoints of the first plan section of the saved flight.
        [Fact]
        public void SavedFlightGivesTheActivePlansWaypoints()
        {
            string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".FLT");
            string plan = "waypoint.0=, LOWW, , LOWW, A, N48° 6' 36.00\", E16° 34' 12.00\", +000600.00, \n"
                + "waypoint.1=, SCEL, , SCEL, A, S33° 23' 35.00\", W70° 47' 8.00\", +001555.00, \n";
            File.WriteAllText(file, "[Main]\nTitle=Test\n\n[ATC_ActiveFlightPlan.0]\ntitle=LOWW to SCEL\ncruising_altitude=35000\n" + plan
                + "\n[ATC_RequestedFlightPlan.0]\n" + plan);
            try
            {
                var saved = new SavedSimText(file);

                // Both sections hold the same two waypoints, so a count of two shows the requested
                // plan is not appended to the active one.
                Assert.Equal(2, saved.waypoints.Count);
                Assert.Equal(48.11, saved.waypoints[0].Latitude, 6);
                Assert.Equal(16.57, saved.waypoints[0].Longitude, 6);
                Assert.Equal(600, saved.waypoints[0].Altitude);
                // S and W give negative values, so SCEL gets a negative latitude and longitude.
                Assert.Equal(-(33 + 23 / 60.0 + 35 / 3600.0), saved.waypoints[1].Latitude, 6);
                Assert.Equal(-(70 + 47 / 60.0 + 8 / 3600.0), saved.waypoints[1].Longitude, 6);
                Assert.Equal(1555, saved.waypoints[1].Altitude);
            }
            finally
            {
                File.Delete(file);
            }
        }
    }
}
