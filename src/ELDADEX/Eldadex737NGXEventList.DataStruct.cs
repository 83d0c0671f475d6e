using System;
using System.Runtime.InteropServices;
using Microsoft.FlightSimulator.SimConnect;

namespace TormeLia.ELDADEX
{
    public partial class Eldadex737NGXEventList
    {
        /// <summary>
        /// Client-data area name; must match the add-on's name exactly.
        /// </summary>
        public static String ELDADEX_DATA_NAME = "ELDADEX_NGX_Data";
        /// <summary>
        /// ID and definition values must not collide with other registered IDs.
        /// </summary>
        public static UInt32 ELDADEX_DATA_ID = 0x4E473331;
        public static UInt32 ELDADEX_DATA_DEFINITION = 0x4E473332;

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
