namespace TormeLia
{
    /// <summary>
    /// helper class for property AxisState and he new property AxisValues which will suurface all values that are changing
    /// especially on multiple settings.
    /// </summary>
    public class AxisValue
    {
        /// <summary>
        /// Name of the changed property together with its new value.
        /// </summary>
        public string property;
        public int value;

        public AxisValue(string property, int value)
        {
            this.property = property;
            this.value = value;
        }
    }
}
