using System.Linq;
using Xunit;

namespace TormeLia.Tests
{
    public class RpnParserTests
    {
        [Fact]
        public void ParseScriptAssignsTheComputedValue()
        {
            var assignments = new RPNParser().ParseScript("1 2 + (>L:X)");

            var x = Assert.Single(assignments);
            Assert.Equal("L:X", x.varEvtId);
            Assert.Equal(3, x.value);
        }

        [Fact]
        public void ParseReturnsTheNumericResult()
        {
            Assert.Equal(7.5, new RPNParser().Parse("3 4.5 +"));
        }
    }
}
