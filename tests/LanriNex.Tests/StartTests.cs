using Xunit;

namespace LanriNex.Tests
{
    public class StartTests
    {
        [Fact]
        public void LineJigCommandTakesItsPointsFromTheScript()
        {
            // The command yyy takes its two points from the script lines. The output shows them
            // with z as 0.
            var output = HostRun.Script("yyy", "5,2", "8,9");
            Assert.Contains("Pick up start point", output);
            Assert.Contains("Start point:(5,2,0)    End point(8,9,0)", output);
        }
    }
}
