namespace TormeLia.ELDADEX
{
    public partial class Eldadex747EventList
    {   
        /// <summary>
        /// Name the simulator must match exactly to map this add-on's shared cockpit data.
        /// </summary>
        public static string ELDADEX_DATA_NAME = "ELDADEX_747QOTSII_Data";
    }
}
