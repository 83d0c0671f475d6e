/*
 * Describes a named mapping profile and derives from its name a component id and two L-variable
 * expressions that refer to it. Equality uses the guid while sorting uses the name, so two
 * profiles can be equal yet sort apart, or share a name yet differ. The three derived properties
 * clean the name the same way, so they stay consistent with each other.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace TormeLia.MsfsBvarHook
{
    public class BVarMappingProfile : IEquatable<BVarMappingProfile>, IComparable<BVarMappingProfile>
    {

        public Guid guid;
        public string name;
        public List<LVarBVarMapping> mappings { get; set; }
        public int CompareTo(BVarMappingProfile other)
        {
            return name.CompareTo(other.name);
        }
        public bool Equals(BVarMappingProfile other)
        {
            return guid.Equals(other.guid);
        }

        /// <summary>
        /// Uppercases name, which must not be null, and keeps letters A-Z, digits and '-'. It turns
        /// spaces and underscores into '_' and drops everything else, so "My Prof.2" becomes
        /// "AAO_BP_MY_PROF2".
        /// </summary>
        public String ComponentId
        {
            get
            {
                string ret = "";
                string upper = name.ToUpper();
                for (int idx = 0; idx < name.Length; idx++)
                {
                    if (upper[idx] >= 'A' && upper[idx] <= 'Z')
                        ret += upper[idx];
                    if (upper[idx] >= '0' && upper[idx] <= '9')
                        ret += upper[idx];
                    if (upper[idx] == '-')
                        ret += upper[idx];
                    if (upper[idx] == ' ' || upper[idx] == '_')
                        ret += '_';
                }
                return $"AAO_BP_{ret}";
            }
        }

        /// <summary>
        /// Same cleaning as ComponentId; for "My Prof.2" this gives "(L:AAO_BP_MY_PROF2_INIT,
        /// Bool)".
        /// </summary>
        public String InitializationLVar
        {
            get
            {
                string ret = "";
                string upper = name.ToUpper();
                for (int idx = 0; idx < name.Length; idx++)
                {
                    if (upper[idx] >= 'A' && upper[idx] <= 'Z')
                        ret += upper[idx];
                    if (upper[idx] >= '0' && upper[idx] <= '9')
                        ret += upper[idx];
                    if (upper[idx] == '-')
                        ret += upper[idx];
                    if (upper[idx] == ' ' || upper[idx] == '_')
                        ret += '_';
                }
                return $"(L:AAO_BP_{ret}_INIT, Bool)";
            }
        }

        /// <summary>
        /// Same cleaning again, without the _INIT suffix, giving "(L:AAO_BP_MY_PROF2, Bool)".
        /// </summary>
        public String ActivationLVar
        {
            get
            {
                string ret = "";
                string upper = name.ToUpper();
                for (int idx = 0; idx < name.Length; idx++)
                {
                    if (upper[idx] >= 'A' && upper[idx] <= 'Z')
                        ret += upper[idx];
                    if (upper[idx] >= '0' && upper[idx] <= '9')
                        ret += upper[idx];
                    if (upper[idx] == '-')
                        ret += upper[idx];
                    if (upper[idx] == ' ' || upper[idx] == '_')
                        ret += '_';
                }
                return $"(L:AAO_BP_{ret}, Bool)";
            }
        }

        /// <summary>
        /// Returns only the name, so list controls show the profile by its name.
        /// </summary>
        public override string ToString()
        {
            return name;
        }
    }
}
