/*
 * Holds mapping profiles and single L-variable to B-variable mappings that produce script
 * snippets. Two mappings are equal when their three variable strings join into the same text.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace TormeLia.MsfsBvarHook
{
    public class BVarMappings
    {
        public List<BVarMappingProfile> mappingProfiles { get; set; }
    }

    public class LVarBVarMapping : IEquatable<LVarBVarMapping>
    {
        public string LVarGetVariable;
        public string BVarGetVariable;
        public string BVarSetVariable;
        public bool initializeVar;
        public bool synchronizeVar;

        public string ID {  get { return LVarGetVariable + BVarGetVariable + BVarSetVariable; } }

        public override string ToString()
        {
            string ret = LVarGetVariable + " " + BVarGetVariable + " != if{ " + BVarSetVariable + " } ";
            // Spaces become '·' for display; VariableObserver's text box turns '·' back into
            // spaces.
            ret = ret.Replace(" ", "·");

            return ret;
        }
        public string ToInit()
        {
            // Drops the first character of the L-variable, so L "(L:X)" and B "(B:Y)" give "(B:Y)
            // (>L:X) ".
            return BVarGetVariable + " (>" + LVarGetVariable.Substring(1) + " ";
        }
        public string ToScript()
        {
            return LVarGetVariable + " " + BVarGetVariable + " != if{ " + BVarSetVariable + " } ";
        }
        public bool Equals(LVarBVarMapping other)
        {
            return this.ID.Equals(other.ID);
        }
    }
}
