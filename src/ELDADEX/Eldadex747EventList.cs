using System.Collections.Generic;
using TormeLia.SimConnectDefinitions;

namespace TormeLia.ELDADEX
{
    public partial class Eldadex747EventList
    {   
        /// <summary>
        /// Name the simulator must match exactly to map this add-on's shared cockpit data.
        /// </summary>
        public static string ELDADEX_DATA_NAME = "ELDADEX_747QOTSII_Data";

        /// <summary>
        /// The 747's event ids are not in this code base, so the list stays empty and the
        /// catalogue has no 747 events.
        /// </summary>
        public List<FlightSimEvent> simEvents = new List<FlightSimEvent>();
    }
}
