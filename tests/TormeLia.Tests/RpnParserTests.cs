using System.Threading.Tasks;
using Xunit;

namespace TormeLia.Tests
{
    public class RpnParserTests
    {
        // The script handler replaces each "(>L:X)" target with an "(>R:assivarN)" register
        // before it parses, and maps the register back to the variable afterwards.
        [Fact]
        public void ParseScriptAssignsTheComputedValue()
        {
            var assignments = new RPNParser().ParseScript("1 2 + (>R:assivar0)");

            var x = Assert.Single(assignments);
            Assert.Equal("(>R:assivar0)", x.varEvtId);
            Assert.Equal(3, x.value);
        }

        [Fact]
        public void ParseReturnsTheNumericResult()
        {
            Assert.Equal(7.5, new RPNParser().Parse("3 4.5 +"));
            // log takes the value, then the base.
            Assert.Equal(2, new RPNParser().Parse("100 10 log"), 6);
        }

        [Fact]
        public void PlainTextAfterADisplaySectionIsKept()
        {
            var parse = Task.Run(() => new RPNParser().ParseScript("%1 2 +%ft"));

            Assert.True(parse.Wait(5000), "the display text scan did not end");
            Assert.EndsWith("ft", Assert.Single(parse.Result).strValue);
        }

        [Fact]
        public void AnUnsubstitutedTargetIsReportedAndLeftAsTheResult()
        {
            var parser = new RPNParser();
            var assignments = parser.ParseScript("1 2 + (>L:X)");

            Assert.Contains("(>L:X)", parser.errorOps);
            var result = Assert.Single(assignments);
            Assert.Equal("result", result.varEvtId);
            Assert.Equal(3, result.value);
        }
    }
}
