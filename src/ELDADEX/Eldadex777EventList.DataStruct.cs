using System.Runtime.InteropServices;
using Microsoft.FlightSimulator.SimConnect;

namespace TormeLia.ELDADEX
{
    public partial class Eldadex777EventList
    {        
        /// <summary>
        /// Name of the add-on's shared data block; lookups must match it exactly.
        /// </summary>
        public static string ELDADEX_DATA_NAME = "ELDADEX_777X_Data";

        /// <summary>
        /// The layout of this add-on's shared data block is not in this code base, so the struct
        /// has no fields: it marshals as one byte, and its (ELDADEX:...) variables find no field
        /// and read nothing.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct ELDADEX_Datastruct
        {
        }
    }
}
