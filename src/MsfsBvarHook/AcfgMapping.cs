/*
 * Pairs an aircraft configuration with an optional mapping profile, and sorts these pairs by
 * aircraft id.
 */
using System;
using System.Xml.Serialization;

namespace TormeLia.MsfsBvarHook
{
    public class AcfgMapping : IComparable<AcfgMapping>
    {
        public AircraftConfiguration acCfg;
        public BVarMappingProfile prof;

        public int CompareTo(AcfgMapping other)
        {
            return acCfg.aircraftId.CompareTo(other.acCfg.aircraftId);
        }

        /// <summary>
        /// Shows the profile name in brackets when one is set; otherwise indents the id by two
        /// spaces.
        /// </summary>
        public override string ToString()
        {
            if (prof != null)
                return $"[{prof.name}]  {acCfg.aircraftId}";

            return $"  {acCfg.aircraftId}";
        }
    }
}
