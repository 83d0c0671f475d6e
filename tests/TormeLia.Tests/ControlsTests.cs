using System;
using Xunit;

namespace TormeLia.Tests
{
    public class ControlsTests
    {
        private static GlobalAxis StickAxis(Guid guid, string property)
        {
            var axis = new GlobalAxis();
            axis.SetJoystick(guid, "Stick", property);
            return axis;
        }

        [Fact]
        public void DeviceManagementListsEachJoystickOnceWithItsConfigurations()
        {
            Guid stick = Guid.NewGuid();
            var a320 = new AircraftConfiguration { aircraftId = "A320" };
            var c172 = new AircraftConfiguration { aircraftId = "C172" };
            var devices = new ItemsChangeObservableCollection<ConfiguredJoystick>();
            // The same steps as ManageDevices takes for every axis of every configuration.
            foreach (var (axis, ac) in new[] { (StickAxis(stick, "X"), a320), (StickAxis(stick, "Y"), a320),
                (StickAxis(stick, "X"), c172), (StickAxis(Guid.NewGuid(), "X"), c172) })
            {
                var cj = new ConfiguredJoystick(axis);
                if (!devices.Contains(cj)) devices.Add(cj);
                devices[devices.IndexOf(cj)].AddAircraftCfg(ac);
            }

            Assert.Equal(2, devices.Count);
            Assert.Equal("Stick [" + stick + "]", devices[0].DisplayText);
            Assert.Equal(new[] { a320, c172 }, devices[0].acfg);
            Assert.Equal(new[] { c172 }, devices[1].acfg);
        }
    }
}
