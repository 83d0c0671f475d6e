/*
 * Pairs a simulator event name with the value to send, which is 1 unless changed.
 */
namespace TormeLia.VirtualGauges
{
    public class MouseEvent
    {
        public string SimulatorEvent;
        public double ValueToSet;

        public MouseEvent(string eventId)
        {
            SimulatorEvent = eventId;
            ValueToSet = 1;
        }
    }
}
