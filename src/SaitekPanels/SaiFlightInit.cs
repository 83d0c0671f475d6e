namespace TormeLia.SaitekPanels
{
    public static class SaiFlightInit
    {
        /// <summary>
        /// Stored as int in FipState.LedState and FipDevice.ledState. FIPHandler lights the soft
        /// button LEDs at 0 and turns them off at 1, so On must stay 0 and Off 1.
        /// </summary>
        public enum FlightSim_LedState
        {
            FlightSim_LedState_On,
            FlightSim_LedState_Off
        }
    }
}
