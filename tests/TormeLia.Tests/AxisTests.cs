using TormeLia.SimConnectDefinitions;
using Xunit;

namespace TormeLia.Tests
{
    public class AxisTests
    {
        // Definitions builds its axis list through the one-argument constructor (the mouse yoke
        // builds its axes through the ten-argument one, in MouseAxis.cs); the value then goes
        // through the simulator axis' translation.
        [Fact]
        public void AnAxisForASimulatorAxisTranslatesTheDeviceRange()
        {
            var axis = new GlobalAxis(new FlightSimAxis("Aileron", "AXIS_AILERONS_SET", -16383, 16383));

            Assert.Equal(-16383, axis.assignedAxis.Translate(0), 0);
            Assert.Equal(0, axis.assignedAxis.Translate(32767), 0);
            Assert.Equal(16383, axis.assignedAxis.Translate(65535), 0);
        }

        // A relative input (mouse, encoder) adds differences; the averaged value stays in the
        // device range.
        [Fact]
        public void AddedDifferencesStopAtTheEndOfTheRange()
        {
            var axis = new GlobalAxis(new FlightSimAxis("Aileron", "AXIS_AILERONS_SET", -16383, 16383), "", System.Guid.Empty, "", -1, -1, -1, null, 3, null);
            axis.InitializeValueStack();

            axis.AddDiffValue(-1000);

            Assert.Equal(0, axis.CurrentValue);
        }

        [Fact]
        public void AReversedAxisMirrorsTheReading()
        {
            var simAxis = new FlightSimAxis("Throttle", "AXIS_THROTTLE_SET", 0, 16383);
            simAxis.reversed = true;

            Assert.Equal(16383, new GlobalAxis(simAxis, "Z").assignedAxis.Translate(0), 0);
        }
    }
}
