using Microsoft.FlightSimulator.SimConnect;

namespace TormeLia.ELDADEX
{
    public partial class Eldadex777EventList
    {        
        /// <summary>
        /// Name of the add-on's shared data block; lookups must match it exactly.
        /// </summary>
        public static string ELDADEX_DATA_NAME = "ELDADEX_777X_Data";
    }
}
