using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace LanriNex.Tests
{
    /// <summary>
    /// Apportioning (LXFTBL typed ratios, LXFT's Excel sheet), polygon building (LXGM), vertex merge (LXFX),
    /// geometry checks (LXJC) and the error list (LXERR), run through the host on drawings the script makes.
    /// LIST prints each entity; the tests read the polylines' areas and vertices from it.
    /// </summary>
    public class GeometryJobsTests
    {
        static readonly string[] Parcel = { "@close", "PLINE", "0,0", "30,0", "30,10", "0,10", "C", "TEXT", "5,5", "1", "0", "P1", "" };

        internal static string Run(params string[] lines) { return HostRun.Script(Parcel.Concat(lines).Concat(new[] { "@list ALL" }).ToArray()).Replace("\r", ""); }

        /// <summary>The areas of the closed polylines that LIST printed, in drawing order.</summary>
        internal static double[] Areas(string output)
        {
            return Regex.Matches(output, @"POLYLINE .* Closed .* Area = ([\d.]+)").Cast<Match>().Select(m => double.Parse(m.Groups[1].Value, System.Globalization.CultureInfo.InvariantCulture)).ToArray();
        }

        [Fact]
        public void TypedSharesSplitTheParcelInTheirRatioWhateverTheySumTo()
        {
            var output = Run("LXFTBL", "15,0", "5.5,5.5", "", "A:100,B:50");
            Assert.Contains("地块[P1]已分摊为2块", output);
            var a = Areas(output);
            Assert.Equal(3, a.Length);                  // the parcel stays (删除原始 is off) beside its two pieces
            Assert.Equal(200, a[1], 1);
            Assert.Equal(100, a[2], 1);
            Assert.Equal(300, a[1] + a[2], 1);
            Assert.Contains("Text = \"A\"", output);
            Assert.Contains("Text = \"B\"", output);
        }

        [Fact]
        public void QuestionMarkShareTakesTheRestAndAGuideOutsideTheParcelIsNotUsed()
        {
            var output = Run("PLINE", "50,20", "60,20", "", "LXFTBL", "15,0", "5.5,5.5", "55,20", "", "A:100,B:??");
            Assert.Contains("引导线不在地块内，不使用", output);
            var a = Areas(output);
            Assert.Equal(100, a[1], 1);
            Assert.Equal(200, a[2], 1);
        }

        [Fact]
        public void ExcelSheetIsRefusedWithoutALicence()
        {
            var xls = Path.Combine(Path.GetTempPath(), "lanrinex-ft-" + Guid.NewGuid().ToString("N") + ".xls");
            File.WriteAllText(xls, "x");
            try
            {
                var output = Run("LXFT", "@set LayerNameComboBox 0", "@set LayerNameComboBox1 0", "@set LayerNameComboBox2 0",
                    "@set LayerNameComboBox3_2 0", "@set txtText " + xls, "@click buttonOk");
                Assert.Contains("版本非法：未找到有效的注册授权", output);
            }
            finally { File.Delete(xls); }
        }

        [Fact]
        public void LinesEnclosingTwoRoomsGiveTwoPolygons()
        {
            var output = HostRun.Script("@close", "PLINE", "0,0", "20,0", "20,10", "0,10", "0,0", "", "PLINE", "10,-2", "10,12", "",
                "LXGM", "@set grid 0,0", "@set comboBox2 0", "@set txtCoor 1", "@click btnCoor", "@list ALL");
            Assert.Equal(new[] { 100.0, 100.0 }, Regex.Matches(output, @"POLYLINE .* Area = ([\d.]+)").Cast<Match>().Select(m => double.Parse(m.Groups[1].Value)));
            Assert.Contains("Vertices = (10,0) (0,0) (0,10) (10,10) (10,0)", output);
        }

        [Fact]
        public void AnOpenLineSetGivesNoPolygonAndIsReported()
        {
            var output = HostRun.Script("@close", "PLINE", "0,0", "20,0", "20,10", "0,10", "", "LXGM", "@set grid 0,0", "@set comboBox2 0",
                "@click btnCoor", "@list ALL");
            Assert.Contains("仍存在面异常", output);
            Assert.DoesNotMatch(@"POLYLINE .* Area = [1-9]", output);
        }

        [Fact]
        public void VertexMergeShowsTheTreeAndMovesTheTickedPointsTogether()
        {
            var output = HostRun.Script("@close", "PLINE", "0,0", "10,0", "10,10", "0,10", "C", "PLINE", "10.02,0.01", "20,0", "20,10", "10.01,10.03", "C",
                "LXFX", "ALL", "", "0.1", "@dump", "@click bt1heb", "@list ALL").Replace("\r", "");
            Assert.Contains("DatTreeControl VewDat", output);
            Assert.Contains("勾选点数: 4, 已更新图形: 2 个", output);
            Assert.Contains("Vertices = (0,0) (10.02,0.01) (10.01,10.03) (0,10)", output);
            Assert.Contains("Vertices = (10.02,0.01) (20,0) (20,10) (10.01,10.03)", output);
        }

        [Fact]
        public void GeometryCheckListsEachFaultAndRepairsTheRing()
        {
            var output = HostRun.Script("@close", "PLINE", "0,0", "5,0", "10,0", "10,0", "10,12", "10,10", "0,10", "C",
                "LXJC", "ALL", "", "Y", "@list ALL").Replace("\r", "");
            Assert.Contains("回头线：1处\n直线点：1处\n相切点：0处\n逆时针：1处", output);
            Assert.Contains("Area = 100  Vertices = (0,0) (0,10) (10,10) (10,0)\n", output);
        }

        [Fact]
        public void ErrorListShowsTheLastCheckAgainThenStartsEmpty()
        {
            var output = HostRun.Script("@close", "PLINE", "0,0", "5,0", "10,0", "10,10", "0,10", "C",
                "LXJC", "ALL", "", "N", "LXERR", "@click 关闭", "LXERR").Replace("\r", "");
            var sums = Regex.Matches(output, @"合计：(\d+)处").Cast<Match>().Select(m => m.Groups[1].Value).ToArray();
            Assert.Equal(new[] { "2", "2", "0" }, sums);
            // its 关闭 button closes the panel
            Assert.DoesNotContain("NullReferenceException", output);
        }
    }
}
