using System.Collections.Generic;
using System.Linq;
using LanveRix.Engine.CadDatOp;
using ValneBex.GisBase;
using Xunit;

namespace LanriNex.Tests
{
    /// <summary>
    /// Polygon building (LXGM) snaps neighbours within its tolerance (and reads its settings again at
    /// the next start), apportioning with 自动切割
    /// (LXFTBL, 切割算法 2) keeps every vertex and the piece of the share's area, the error list's fix menu
    /// keeps each fixed node's own text, the repeated vertex of a self-wound ring, and a hidden group on a
    /// flat app page, run through the host where a user reaches them.
    /// </summary>
    public class PolygonBuildingTests
    {
        [Fact]
        public void PolygonBuildingSnapsSquaresASmallGapApartToOneEdge()
        {
            var output = HostRun.Script("@close", "PLINE", "0,0", "10,0", "10,10", "0,10", "C", "PLINE", "10.005,0", "20,0", "20,10", "10.005,10", "C",
                "LXGM", "@set grid 0,0", "@set comboBox2 0", "@click btnCoor", "@list ALL");
            Assert.Contains("Area = 100  Vertices = (10,0) (0,0) (0,10) (10,10) (10,0)", output);
            Assert.Contains("Area = 100  Vertices = (10,0) (10,10) (20,10) (20,0) (10,0)", output);
        }

        [Fact]
        public void TheMinimumAreaSavedInPolygonBuildingIsShownAtTheNextStart()
        {
            var output = HostRun.Starts(new[] { "@close", "PLINE", "0,0", "10,0", "10,10", "0,10", "C", "LXGM", "@set grid 0,0", "@set comboBox2 0", "@set txtCoor 7.5", "@click btnCoor" },
                new[] { "@close", "LXGM", "@dump", "@close" });
            Assert.Contains("TextBox txtCoor \"7.5\"", output[1]);
        }

        /// <summary>LXFTBL on the parcel drawn by PLINE's points (picked at the point on it), labelled P1, after 自动切割 was
        /// chosen in LXFT's window (that window saves engineConfig.xml, which HostRun removes after the run).</summary>
        static string AutoCut(string shares, string pick, params string[] parcel)
        {
            return HostRun.Script(new[] { "@close", "LXFT", "@set LayerNameComboBox7_2 自动切割", "@click buttonOk", "@close", "PLINE" }.Concat(parcel)
                .Concat(new[] { "C", "TEXT", "5,5", "0.5", "0", "P1", "", "LXFTBL", pick, "5.2,5.2", "", shares, "@list ALL" }).ToArray()).Replace("\r", "");
        }

        [Fact]
        public void AutomaticCutTakesSeventyAndLeavesThirtyOfASquare()
        {
            var output = AutoCut("A:70,B:30", "5,0", "0,0", "10,0", "10,10", "0,10");
            Assert.Contains("地块[P1]已分摊为2块", output);
            var a = GeometryJobsTests.Areas(output);
            Assert.Equal(70, a[1], 1);
            Assert.Equal(30, a[2], 1);
            Assert.Contains("Vertices = (0,10) (3.0008,10) (3.0008,0) (0,0)", output);
        }

        [Fact]
        public void AutomaticCutGivesTheShareThePieceOfItsAreaNotTheRest()
        {
            // On this pentagon (146.5) the cut found for 30% leaves that area on its far side.
            var output = AutoCut("A:30,B:70", "10,2", "14,12", "13,19", "2,9", "6,2", "17,2");
            var a = GeometryJobsTests.Areas(output);
            Assert.Equal(44.0, a[1], 1);
            Assert.Equal(102.5, a[2], 1);
        }

        [Fact]
        public void FixingAnErrorGroupMarksEachNodeWithItsOwnText()
        {
            // Two anticlockwise squares; the 逆时针 group (fifth row) is clicked, then fixed from its menu.
            var output = HostRun.Script("@close", "PLINE", "0,0", "10,0", "10,10", "0,10", "C", "PLINE", "20,0", "30,0", "30,10", "20,10", "C",
                "LXJC", "ALL", "", "N", "@mouse typeTree 80,108", "@mouse typeTree 80,108 right", "@item 修复选中项目", "@tree typeTree").Replace("\r", "");
            Assert.Contains("  逆时针   [结果：2]\n    [已修复]({0})-objId:24\n    [已修复]({0})-objId:23\n", output);
        }

        [Fact]
        public void TheRepeatedVertexIsTheOneAfterANearDuplicateWasDropped()
        {
            var ring = new List<V3d> { new V3d(0, 0), new V3d(0.0005, 0), new V3d(10, 0), new V3d(10, 10), new V3d(10, 0), new V3d(5, 5) };
            List<V3d> errors;
            bool fixable;
            ObjVer.自缠绕修复(ring, 0.001, out errors, out fixable);
            Assert.Equal(new[] { "10,0" }, errors.Select(p => p.x + "," + p.y).ToArray());
        }

        [Fact]
        public void AHiddenGroupLeavesNoRowOnAFlatAppPage()
        {
            // Flat layout: under the page's 32 px title the group 组 has its heading row, then 问好 (70 to 108); the hidden
            // group 藏 comes first by 排序.
            var output = PlatformTests.HostWithApp("试用", @"using RalvoDor;
public class 试用 : 应用
{
    public static 试用 实例;
    public static 记忆支持 记忆 { get { return null; } }
    public 试用() { 产品_ = new 产品 { 产品名称 = ""试用"", 菜单分组 = false }; }
    public void 初始化() { 实例 = this; }
}
[功能组(功能名称 = ""藏"", 是否隐藏 = true, 排序 = 0)]
public class 藏
{
    [功能(功能名称 = ""不见"", 默认命令 = ""PLATFORMTESTHIDDEN"")]
    public void 不见() { CadConsole.输出(""看见了""); }
}
[功能组(功能名称 = ""组"", 排序 = 1)]
public class 组
{
    [功能(功能名称 = ""问好"", 默认命令 = ""PLATFORMTESTHI"")]
    public void 问好() { CadConsole.输出(""你好""); }
}", new[] { "@close", "@mouse ItemListView 60,89" });
            Assert.Contains("你好", output);
        }
    }
}
