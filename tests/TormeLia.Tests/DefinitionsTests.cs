/*
 * Checks two behaviours of the single program-wide Definitions instance. The first is that a
 * B-variable mapping profile survives a write and a re-read of the configuration files. The second
 * is that renaming a script to another script's id returns false and leaves both scripts as they
 * were. Each test swaps the instance's file paths or databases for temporary ones and restores the
 * saved values in a finally block, so the instance regains its earlier state even when an
 * assertion fails. Because both tests change the same shared object, they rely on the
 * assembly-wide switch that turns off parallel test runs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using TormeLia.MsfsBvarHook;
using TormeLia.Scripting;
using TormeLia.SimConnectDefinitions;
using Xunit;

// Definitions is one instance for the whole program; the tests that use it run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TormeLia.Tests
{
    public class DefinitionsTests
    {
        [Fact]
        public void MappingProfilesAreSavedAndLoadedWithTheConfiguration()
        {
            Definitions profile = Definitions.Instance;
            // A random folder under the temp path keeps test runs from colliding with each other
            // or with real configuration files.
            string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
            // WriteXML writes these files and rotates the backups of the configuration and script
            // databases in configPath; all of them go to a temporary folder.
            string[] saved = { profile.configFile, profile.deviceBlacklistFile, profile.customEvtDatabaseFile, profile.scriptsDatabaseFile, profile.lbVarMappingsFile,
                profile.configDatabaseFile, profile.configPath };
            profile.configFile = Path.Combine(dir, "config.xml");
            profile.deviceBlacklistFile = Path.Combine(dir, "blacklist.xml");
            profile.customEvtDatabaseFile = Path.Combine(dir, "events.xml");
            profile.scriptsDatabaseFile = Path.Combine(dir, "scripts.xml");
            profile.lbVarMappingsFile = Path.Combine(dir, "mappings.xml");
            profile.configDatabaseFile = Path.Combine(dir, "database.xml");
            profile.configPath = dir;
            try
            {
                Guid id = Guid.NewGuid();
                profile.bvarMappingsDB = new BVarMappings { mappingProfiles = new List<BVarMappingProfile> {
                    new BVarMappingProfile { guid = id, name = "Lights", mappings = new List<LVarBVarMapping> {
                        new LVarBVarMapping { LVarGetVariable = "(L:LIGHT)", BVarSetVariable = "(>B:LIGHT_SET)" } } } } };
                profile.WriteXML();
                // With the in-memory database cleared, the assertions below can pass only if
                // ReadConfigXML loads the profile back from the written files.
                profile.bvarMappingsDB = null;

                profile.ReadConfigXML();

                // The profile is looked up by the guid it was saved with, so its name and mapping
                // must have been kept through the round trip.
                BVarMappingProfile loaded = profile.GetProfile(id);
                Assert.Equal("Lights", loaded.name);
                Assert.Equal("(>B:LIGHT_SET)", Assert.Single(loaded.mappings).BVarSetVariable);
            }
            finally
            {
                profile.configFile = saved[0];
                profile.deviceBlacklistFile = saved[1];
                profile.customEvtDatabaseFile = saved[2];
                profile.scriptsDatabaseFile = saved[3];
                profile.lbVarMappingsFile = saved[4];
                profile.configDatabaseFile = saved[5];
                profile.configPath = saved[6];
                // A recursive delete removes the written files and any rotated backups together.
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void RenamingAScriptToAnotherScriptsNameKeepsBoth()
        {
            Definitions profile = Definitions.Instance;
            UserScripts savedScripts = profile.scriptDB;
            ConfigurationDatabase savedConfigs = profile.configDb;
            CustomEventDatabase savedEvents = profile.custEvtDb;
            // Empty databases replace all three the instance holds, so scripts, configurations or
            // custom events loaded earlier cannot affect the result.
            profile.scriptDB = new UserScripts();
            profile.configDb = new ConfigurationDatabase { acConfigs = new List<AircraftConfiguration>(), templates = new List<AircraftConfiguration>() };
            profile.custEvtDb = new CustomEventDatabase { customEvents = new List<FlightSimEvent>(), customVariables = new List<FlightSimVariable>() };
            try
            {
                // The assertions below find these scripts by the ids Lights-Beacon and
                // Lights-Strobe, which are the group and label joined by a hyphen.
                profile.AddNewScript(new Script { group = "Lights", label = "Beacon", script = "1" });
                profile.AddNewScript(new Script { group = "Lights", label = "Strobe", script = "2" });

                // Relabelling Beacon as Strobe would create a second Lights-Strobe, so the call
                // must return false, and the assertions check that neither script changed.
                Assert.False(profile.UpdateScript("Lights-Beacon", new Script { group = "Lights", label = "Strobe", script = "3" }));

                Assert.Equal("1", profile.UserScripts.Single(s => s.scriptId == "Lights-Beacon").script);
                Assert.Equal("2", profile.UserScripts.Single(s => s.scriptId == "Lights-Strobe").script);
            }
            finally
            {
                profile.scriptDB = savedScripts;
                profile.configDb = savedConfigs;
                profile.custEvtDb = savedEvents;
            }
        }
    }
}
