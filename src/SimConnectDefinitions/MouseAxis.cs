/*
 * Creates five mouse-driven axes, for ailerons, elevator, rudder, throttle and spoilers, each
 * ranging over -16383 to 16383. Each axis is bound to SimConnect under its own consecutive event
 * id. BindAllAxis takes the first free id and returns the next free one, so the caller can keep
 * assigning ids after it; e.g. a starting id N uses N through N+4 and returns N+5. Ailerons,
 * elevator and rudder start at CurrentValue 32767, while throttle and spoilers start at 0.
 */
namespace TormeLia.SimConnectDefinitions
{
    using TormeLia;
    using Microsoft.FlightSimulator.SimConnect;

    public class MouseAxis
    {
        public GlobalAxis ailerons;
        public GlobalAxis elevator;
        public GlobalAxis rudder;
        public GlobalAxis throttle;
        public GlobalAxis spoilers;

        public MainWindow.EVENTS BindAllAxis(SimConnect simconnect, MainWindow.EVENTS currentEventId)
        {
            var retId = currentEventId;

            ailerons = new GlobalAxis(new FlightSimAxis("Aileron", "AXIS_AILERONS_SET", -16383, 16383), "", System.Guid.Empty, "", -1, -1, -1, null, 1, null);
            ailerons.InitializeValueStack();
            // retId++ passes the current id and then advances it, so each axis gets its own id.
            ailerons.assignedAxis.Bind(simconnect, retId++);
            ailerons.CurrentValue = 32767;

            elevator = new GlobalAxis(new FlightSimAxis("Elevator", "AXIS_ELEVATOR_SET", -16383, 16383), "", System.Guid.Empty, "", -1, -1, -1, null, 1, null);
            elevator.InitializeValueStack();
            elevator.assignedAxis.Bind(simconnect, retId++);
            elevator.CurrentValue = 32767;

            rudder = new GlobalAxis(new FlightSimAxis("Rudder", "AXIS_RUDDER_SET", -16383, 16383), "", System.Guid.Empty, "", -1, -1, -1, null, 1, null);
            rudder.InitializeValueStack();
            rudder.assignedAxis.Bind(simconnect, retId++);
            rudder.CurrentValue = 32767;

            throttle = new GlobalAxis(new FlightSimAxis("Throttle", "AXIS_THROTTLE_SET", -16383, 16383), "", System.Guid.Empty, "", -1, -1, -1, null, 1, null);
            throttle.InitializeValueStack();
            throttle.assignedAxis.Bind(simconnect, retId++);
            throttle.CurrentValue = 0;

            spoilers = new GlobalAxis(new FlightSimAxis("Spoilers", "AXIS_SPOILER_SET", -16383, 16383), "", System.Guid.Empty, "", -1, -1, -1, null, 1, null);
            spoilers.InitializeValueStack();
            spoilers.assignedAxis.Bind(simconnect, retId++);
            spoilers.CurrentValue = 0;

            return retId;
        }
    }
}
