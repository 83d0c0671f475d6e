/*
 * Checks that the autostart entry in the simulator's exe.xml can be added, detected and removed
 * without disturbing the rest of the file. The test points the shared Definitions singleton at a
 * temp folder holding an exe.xml with one other addon, and restores the original path afterwards.
 */
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

namespace TormeLia.Tests
{
    public class HelpersTests
    {
        [Fact]
        public void AutostartEntryIsWrittenFoundAndRemoved()
        {
            Definitions profile = Definitions.Instance;
            string roaming = profile.SimRoamingConfigPath;
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            string exeXml = Path.Combine(dir, "exe.xml");
            Directory.CreateDirectory(dir);
            File.WriteAllText(exeXml, "<SimBase.Document Type=\"Launch\" version=\"1,0\"><Descr>Launch</Descr><Filename>exe.xml</Filename>"
                + "<Disabled>False</Disabled><Launch.ManualLoad>False</Launch.ManualLoad>"
                + "<Launch.Addon><Name>Other</Name><Path>other.exe</Path></Launch.Addon></SimBase.Document>");
            profile.SimRoamingConfigPath = dir;
            try
            {
                Assert.False(profile.IsAutostartEnabled());
                profile.EnableAutostart();
                // Enabling a second time must still leave exactly one TormeLia entry, and the
                // document header and ManualLoad setting must survive the rewrite.
                profile.EnableAutostart();
                Assert.True(profile.IsAutostartEnabled());
                string xml = File.ReadAllText(exeXml);
                Assert.Single(Regex.Matches(xml, "<Name>TormeLia</Name>"));
                Assert.Contains("<SimBase.Document Type=\"Launch\" version=\"1,0\">", xml);
                Assert.Contains("<Launch.ManualLoad>False</Launch.ManualLoad>", xml);

                profile.DisableAutostart();
                Assert.False(profile.IsAutostartEnabled());
                // Disabling removes only its own entry, so the other addon stays.
                Assert.Contains("<Name>Other</Name>", File.ReadAllText(exeXml));
            }
            finally
            {
                // Restoring the path matters because Definitions.Instance is shared by every test
                // that uses it.
                profile.SimRoamingConfigPath = roaming;
                Directory.Delete(dir, true);
            }
        }
    }
}
