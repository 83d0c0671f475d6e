using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using TormeLia.Scripting;
using TormeLia.SimConnectDefinitions;
using TormeLia.WebAPI.JSON;
using Xunit;

namespace TormeLia.Tests
{
    public class HelpersTests
    {
        [Fact]
        public void KeyEventsAreFoundByNameAndById()
        {
            // FlightSimEventList reads the custom events, which ReadConfigXML loads at start.
            if (Definitions.Instance.custEvtDb == null)
            {
                Definitions.Instance.custEvtDb = new CustomEventDatabase { customEvents = new List<FlightSimEvent>() };
            }
            // 737NGX list: THIRD_PARTY_EVENT_ID_MIN (0x11000) + 736.
            Assert.Equal(0x11000 + 736, KeyEventList.Instance.GetKeyEventId("EVT_ACP_CAPT_MIC_FLT"));
            Assert.Equal(-1, KeyEventList.Instance.GetKeyEventId("THROTTLE_FULL"));
            Assert.Equal("EVT_ACP_CAPT_MIC_FLT", EventIdList.Instance.GetEventLiteral(0x11000 + 736));
            Assert.Equal("#65537", EventIdList.Instance.GetEventLiteral(65537));
        }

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
                profile.EnableAutostart();
                Assert.True(profile.IsAutostartEnabled());
                string xml = File.ReadAllText(exeXml);
                Assert.Single(Regex.Matches(xml, "<Name>TormeLia</Name>"));
                Assert.Contains("<SimBase.Document Type=\"Launch\" version=\"1,0\">", xml);
                Assert.Contains("<Launch.ManualLoad>False</Launch.ManualLoad>", xml);

                profile.DisableAutostart();
                Assert.False(profile.IsAutostartEnabled());
                Assert.Contains("<Name>Other</Name>", File.ReadAllText(exeXml));
            }
            finally
            {
                profile.SimRoamingConfigPath = roaming;
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void GetListIsWrittenWithoutExponentAndReadBack()
        {
            LVarGetCommObject get = new LVarGetCommObject();
            Assert.True(get.AddVar(new SimVar { var = "(L:A, Number)", value = 0.00001 }));
            Assert.False(get.AddVar(new SimVar { var = "(L:A, Number)", value = 5 }));
            get.AddVar(new SimVar { var = "(L:B, Number)", value = 2 });
            Assert.True(get.HasChanged());
            Assert.False(get.HasChanged());

            string json = JsonConvert.SerializeObject(get, new DoubleJsonConverter());
            Assert.Equal("{\"lvars\":[{\"var\":\"(L:A, Number)\",\"value\":0.00001},{\"var\":\"(L:B, Number)\",\"value\":2}]}", json);
            Assert.Equal(0.00001, JsonConvert.DeserializeObject<LVarGetCommObject>(json).lvars[0].value);
        }
    }
}
