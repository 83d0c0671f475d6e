/*
 * Serializable container for the database version, the template configurations and the
 * per-aircraft configurations; the lists start null.
 */
using System.Collections.Generic;

namespace TormeLia
{
    public class ConfigurationDatabase
    {
        public int DatabaseVersion;
        public List<AircraftConfiguration> templates;
        public List<AircraftConfiguration> acConfigs;
        
        public ConfigurationDatabase()
        {
        }
    }
}
