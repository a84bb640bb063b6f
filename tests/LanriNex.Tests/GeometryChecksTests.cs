using System.Collections.Generic;
using System.Linq;
using LanveRix;
using ValneBex.GisBase;
using Xunit;

namespace LanriNex.Tests
{
    /// <summary>
    /// The geometry checks' rules (LXJC's spike test, the overlapping-point test of LXGM's repair pass), apportioning with
    /// a zero share (LXFTBL) and unticking a point in the vertex merge's tree (LXFX), run through the host.
    /// </summary>
    public class GeometryChecksTests
    {
        [Fact]
        public void SpikesTurningEitherWayAreFoundAndRepaired()
        {
            var output = HostRun.Script("@close", "PLINE", "0,0", "10,0", "10.02,12", "10,10", "0,10", "C",
                "PLINE", "100,0", "110,0", "109.98,12", "110,10", "100,10", "C", "LXJC", "ALL", "", "Y", "@list ALL").Replace("\r", "");
            Assert.Contains("回头线：2处", output);
            Assert.Equal(new[] { 100.0, 100.0 }, GeometryJobsTests.Areas(output));
        }

        [Fact]
        public void AZeroShareLeavesTheLastShareItsPiece()
        {
            var output = GeometryJobsTests.Run("LXFTBL", "15,0", "5.5,5.5", "", "A:1,B:0,C:1");
            Assert.Contains("地块[P1]已分摊为2块", output);
            Assert.Equal(new[] { 300.0, 150.0, 150.0 }, GeometryJobsTests.Areas(output));
            Assert.Contains("Text = \"C\"", output);
        }

        [Fact]
        public void AQuestionMarkShareSortsAsZeroWhenTheLargerSharesAreCutFirst()
        {
            // LXFT's 优先切割面积大的 orders the shares by value before the cut; "?" is a share the sheet may hold
            bool largerFirst = CadUtil.Config.ft优先切割面积大的;
            CadUtil.Config.ft优先切割面积大的 = true;
            try
            {
                var parcel = new LanveRix.Engine.CadDatOp.ObjDat(new List<V3d> { new V3d(0, 0), new V3d(30, 0), new V3d(30, 10), new V3d(0, 10), new V3d(0, 0) });
                var group = new Tool.ParamGroup("P1", new List<string> { "A", "B", "C" }, new List<string> { "1", "?", "2" });
                var thrown = Record.Exception(() => Tool.FenDiForm.ApportionPolygon(parcel, group, new Autodesk.AutoCAD.DatabaseServices.DBText(), false));
                Assert.Null(thrown);
                Assert.Equal(new[] { "C", "A", "B" }, group.Params.Select(p => p.Key));
            }
            finally { CadUtil.Config.ft优先切割面积大的 = largerFirst; }
        }

        [Fact]
        public void OnlyAnOutlineThatGoesRoundItsFirstLoopAgainCountsAsRepairable()
        {
            string msg;
            bool repairable;
            // A,B,C,A,B,C goes round twice: the second round is the repeat that the repair drops
            LanveRix.Engine.CadDatOp.ObjVer.计算多边形自相交(Points(0, 0, 10, 0, 10, 10, 0, 0, 10, 0, 10, 10), 0.001, out msg, out repairable);
            Assert.True(repairable);
            // an open outline that comes back to B but never to A has no loop to keep
            LanveRix.Engine.CadDatOp.ObjVer.计算多边形自相交(Points(0, 0, 10, 0, 10, 10, 10, 0, 0, 10), 0.001, out msg, out repairable);
            Assert.False(repairable);
        }

        static List<V3d> Points(params double[] xy)
        {
            return Enumerable.Range(0, xy.Length / 2).Select(i => new V3d(xy[2 * i], xy[2 * i + 1])).ToList();
        }

        [Fact]
        public void APointIsComparedWithTheLastPointKept()
        {
            // LXGM repairs the ring first (ContourRepair.重构): with rc 0.01, 0.006 goes and 0.012, beyond rc from 0, stays
            var output = HostRun.Script("@close", "PLINE", "0,0", "0.006,0", "0.012,0", "10,0", "10,10", "0,10", "C",
                "LXGM", "@set grid 0,0", "@set comboBox2 0", "@set txtCoor 1", "@click btnCoor", "@list ALL");
            Assert.Contains("Vertices = (0.012,0) (0,0) (0,10) (10,10) (10,0) (0.012,0)", output);
            // the same rule in the polygon builder's own copy, which no command calls
            List<V3d> dropped;
            var kept = AutoPolForm.Get重叠点(new[] { 0, 0.006, 0.012 }.Select(x => new V3d(x, 0)).ToList(), 0.01, out dropped);
            Assert.Equal(new[] { 0, 0.012 }, kept.Select(p => p.x));
        }

        [Fact]
        public void AnUntickedPointWhereThreeShapesMeetStaysWhereItWas()
        {
            // the drawn squares 17, 18, 19 meet near 10,10; the tree lists 19 first, its corner at 10.01,10.03 with the points of
            // 18 and 17 that moved onto it: open 19 and that corner, untick the second point (17's 10,10), apply (@close first:
            // the start's tip "LanriNex 正在加载", when a busy machine leaves it open, would be the window acted on)
            var output = HostRun.Script("@close", "PLINE", "0,0", "10,0", "10,10", "0,10", "C", "PLINE", "10.02,0", "20,0", "20,10", "10.02,10.01", "C",
                "PLINE", "0,10", "10.01,10.03", "10,20", "0,20", "C", "LXFX", "ALL", "", "0.1",
                "@mouse treeView1 28,36", "@mouse treeView1 47,84", "@mouse treeView1 86,132", "@close", "@click bt1heb", "@list ALL").Replace("\r", "");
            Assert.Contains("勾选点数: 9, 已更新图形: 3 个", output);
            Assert.Contains("Vertices = (0,0) (10.02,0) (10,10) (0,10)\n", output);
            Assert.Contains("Vertices = (10.02,0) (20,0) (20,10) (10.01,10.03)\n", output);
        }
    }
}
