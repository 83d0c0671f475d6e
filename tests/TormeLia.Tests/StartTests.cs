using System.Collections.Generic;
using Xunit;

namespace TormeLia.Tests
{
    public class StartTests
    {
        /// <summary>
        /// The aircraft data reply loads the profile of the title; a profile that loads from its
        /// master looks the master up by the air file, and must never find itself or another clone.
        /// </summary>
        [Fact]
        public void AircraftTitleFindsItsProfileAndACloneFindsItsMaster()
        {
            Definitions profile = Definitions.Instance;
            if (profile.configDb == null)
                profile.configDb = new ConfigurationDatabase();
            if (profile.configDb.acConfigs == null)
                profile.configDb.acConfigs = new List<AircraftConfiguration>();
            string air = "SimObjects\\Airplanes\\StartTests\\aircraft.cfg";
            var clone = new AircraftConfiguration("StartTests livery", air) { loadFromMaster = true };
            var master = new AircraftConfiguration("StartTests", air);
            profile.configDb.acConfigs.AddRange(new[] { clone, master });
            try
            {
                Assert.Same(clone, profile.GetConfig("StartTests livery"));
                Assert.Null(profile.GetConfig("StartTests unknown"));
                Assert.Same(master, profile.GetConfigByAirfileId(air));
                Assert.Null(profile.GetConfigByAirfileId(null));
            }
            finally
            {
                profile.configDb.acConfigs.Remove(clone);
                profile.configDb.acConfigs.Remove(master);
            }
        }
    }
}
