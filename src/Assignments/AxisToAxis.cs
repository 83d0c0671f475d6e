/*
 * Pairs a named joystick state property with a simulator axis, and persists only those two fields
 * through XML serialization.
 */
using TormeLia.SimConnectDefinitions;
using System.Xml.Serialization;

namespace TormeLia.Assignments {
    public class AxisToAxis {
        public string joystickStateProperty;
        public FlightSimAxis assignedAxis;
        [XmlIgnore]
        public int CurrentValue;
        [XmlIgnore]
        public JoystickAxisControl myControl;

        /// <summary>
        /// XmlSerializer needs a public parameterless constructor to rebuild instances.
        /// </summary>
        public AxisToAxis() {}

        public AxisToAxis(string joystickStateProperty, FlightSimAxis assignAxis) {
            this.joystickStateProperty = joystickStateProperty;
            this.assignedAxis = assignAxis;
        }
    }
}
