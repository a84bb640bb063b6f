using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using LanveRix;
using LanveRix.Engine.CadDatOp;
using LanriNex.CADBase.Engine.CadDatOp;
using ValneBex.GisBase;
using Xunit;
using AcApp = Autodesk.AutoCAD.ApplicationServices.Application;

namespace LanriNex.Tests
{
    /// <summary>The CAD data engine of 007 as the jobs call it, on the stand-in's open drawing, in-process.</summary>
    public class EngineTests : IClassFixture<EngineTests.Start>
    {
        /// <summary>
        /// RunInTrans runs its body through the palette (CmdMain.mainTool), which the plug-in's start makes; one made
        /// here is put away after these tests, so that a later start (PlatformTests) makes its own.
        /// </summary>
        public class Start : System.IDisposable
        {
            readonly bool made = CmdMain.mainTool == null;
            public Start() { if (made) new CmdMain().Initialize(); }
            public void Dispose() { if (made) CmdMain.mainTool = null; }
        }

        // Draws closed polylines (one per array of x,y pairs) in one transaction and reads them back as ObjDat in the next.
        static List<ObjDat> Parcels(params double[][] rings)
        {
            var ids = new List<ObjectId>();
            var dats = new List<ObjDat>();
            CadUtil.RunInTrans(t =>
            {
                foreach (var xy in rings)
                {
                    var ps = new List<V3d>();
                    for (int i = 0; i < xy.Length; i += 2) ps.Add(new V3d(xy[i], xy[i + 1]));
                    ids.Add(ObjDat.CreatePolyline_(ps, 1, "0", true).en.ObjectId);
                }
            });
            CadUtil.RunInTrans(t => dats.AddRange(ids.Select(id => new ObjDat(CadUtil.GetDB_(id, OpenMode.ForRead), true))));
            return dats;
        }

        static double[] Square(double x, double y, double size) { return new[] { x, y, x + size, y, x + size, y + size, x, y + size }; }

        [Fact]
        public void ClosedPolylineIsReadIntoObjDatWithItsVerticesAndArea()
        {
            ObjDat dat = Parcels(new double[] { 0, 0, 20, 0, 20, 10, 0, 10 }).Single();
            Assert.True(dat.Version.isClosed);
            Assert.Equal(new[] { "0,0", "20,0", "20,10", "0,10", "0,0" }, dat.Version.ps.Select(p => p.x + "," + p.y));
            Assert.Equal(200, dat.Version.Arem, 6);
            Assert.Equal(20, dat.Version.box.Width, 6);
        }

        [Fact]
        public void ZdFieldsAreWrittenToXdataAndReadBack()
        {
            ObjDat dat = Parcels(Square(0, 0, 10)).Single();
            CadUtil.RunInTrans(t =>
            {
                Assert.True(dat.ExtendedData.SetZDvalue("ZDH", "001", true));
                // a numbered name adds the next value of the same application's group
                Assert.True(dat.ExtendedData.SetZDvalue("ZDH.1", "甲", true));
                Assert.True(dat.ExtendedData.SetZDvalue("QLR", "张三", true));
                Assert.True(dat.ExtendedData.SaveObjZD_());
            });
            TypedValue[] xd = dat.en.ObjectId.GetObject(OpenMode.ForRead).XData.AsArray();
            Assert.Equal(new object[] { "ZDH", "001", "甲", "QLR", "张三" }, xd.Select(v => v.Value));
            ObjDat read = null;
            CadUtil.RunInTrans(t => read = new ObjDat(CadUtil.GetDB_(dat.en.ObjectId, OpenMode.ForRead), true));
            Assert.Equal("张三", read.ExtendedData.GetZDvalue("QLR"));
            Assert.Equal("", read.ExtendedData.GetZDvalue("BZ"));
            // the second value of ZDH is the label ZDH_1, and is found again under that name
            Assert.Contains("ZDH_1", read.Lab.names);
            Assert.Equal("甲", read.ExtendedData.GetZDvalue("ZDH_1"));
        }

        [Fact]
        public void ParcelsSortInRowsFromTheTopAndByCentreXWithinARow()
        {
            List<ObjDat> ps = Parcels(Square(0, 0, 10), Square(20, 20, 10), Square(20, 0, 10), Square(0, 20, 10));
            List<ObjDat> sorted = ObjDat.Sort(ps, 15);
            Assert.Equal(new[] { 1, 3, 2, 0 }, sorted.Select(o => ps.IndexOf(o)));
        }

        [Fact]
        public void ALayerRefreshThatComesDueWhileParcelsAreReadWaitsAndEveryParcelIsRead()
        {
            // going to another drawing and back queues a layer refresh; one tick takes it up, and a second later it is due
            var doc = AcApp.DocumentManager.MdiActiveDocument;
            AcApp.DocumentManager.Add("");
            AcApp.DocumentManager.MdiActiveDocument = doc;
            System.Threading.Thread.Sleep(150);
            System.Windows.Forms.Application.DoEvents();
            System.Threading.Thread.Sleep(1100);
            // reading the first parcel's groups pumps messages inside the transaction
            List<ObjDat> ps = Parcels(Square(0, 0, 10), Square(20, 0, 10), Square(0, 20, 10));
            Assert.Equal(new[] { 100d, 100d, 100d }, ps.Select(p => System.Math.Round(p.Version.Arem, 6)));
        }

        [Fact]
        public void BoundaryOfAParcelIsCutIntoSegmentsAtItsCornersAndWhereANeighbourMeetsIt()
        {
            // the top side of the parcel runs straight through (15,10) and (5,10), where the neighbour above starts and ends
            List<ObjDat> ps = Parcels(new double[] { 0, 0, 20, 0, 20, 10, 15, 10, 5, 10, 0, 10 }, new double[] { 5, 10, 15, 10, 15, 20, 5, 20 });
            ps.jlbwh建立包围盒(ps, "邻接对象");
            ObjDat a = ps[0];
            a.Version.四至 = a.Version.Get四至方位2(35);
            a.ReadVerJ(false, new BoundaryPointConfig(), ps);
            Assert.Equal(new[] { "0,0", "20,0", "20,10", "15,10", "5,10", "0,10" }, a.Boundary.Chains.Select(c => c.StartPoint.x + "," + c.StartPoint.y));
        }

        [Fact]
        public void AnOverlapThatIsAWholeShapeSaysWhichShapeHoldsTheOther()
        {
            // the inner square runs the way the overlay hands its pieces back, so the overlap is exactly that square
            List<ObjDat> ps = Parcels(Square(0, 0, 10), new double[] { 2, 2, 2, 5, 5, 5, 5, 2 });
            Assert.Equal(InterType.被包含, ps[0].Version.qjj交集检查(ps[1].Version).Single().type);
            Assert.Equal(InterType.包含, ps[1].Version.qjj交集检查(ps[0].Version).Single().type);
        }

        [Fact]
        public void SiZhiPutsTheOwnerFirstOnEveryRead()
        {
            var sz = new LanriNex.Engine.SZLine();
            sz.东.Add(new V3dLine(new V3d(0, 0), new V3d(10, 0)) { 线外地物 = new List<string> { "邻甲" } });
            sz.东.Add(new V3dLine(new V3d(10, 0), new V3d(10, 5)) { 线外地物 = new List<string> { "权利人乙" } });
            bool owner = CadUtil.Config.zsz优先采用权利人作为四至;
            CadUtil.Config.zsz优先采用权利人作为四至 = true;
            try
            {
                Assert.Equal("乙_邻甲", sz.东至);
                Assert.Equal("乙_邻甲", sz.东至);
            }
            finally { CadUtil.Config.zsz优先采用权利人作为四至 = owner; }
        }

        [Fact]
        public void FlyingToAnEmptyListOfPointsDoesNothing()
        {
            CadUtil.Exp.fly.FlyFire(new List<V3d>());
        }

        [Fact]
        public void AFlatBoxIsFittedByItsWidth()
        {
            // a horizontal line 40 long is shown as wide as the screen, as a box of the screen's shape would be
            double ratio = CadUtil.Exp.sv.屏幕纵横比;
            Assert.Equal(40 * ratio, CadUtil.Exp.fly.BoxToFlyPoint(new SortBox(new V3d(0, 0), new V3d(40, 0))).point.z, 6);
            Assert.Equal(40 * ratio, CadUtil.Exp.fly.BoxToFlyPoint(new SortBox(new V3d(0, 0), new V3d(40, 40 * ratio))).point.z, 6);
        }

        [Fact]
        public void LayersAreCreatedFrozenAndLockedThroughLayerOpAndRunInTransUnlocksThemForItsBody()
        {
            bool lockedInBody = true;
            CadUtil.RunInTrans(t =>
            {
                var op = CadUtil.TabOps.layer;
                Assert.True(op.CreateLayer1_("宗地", "宗地图层", 3));
                Assert.False(op.CreateLayer1_("宗地", "宗地图层", 3));
                op.GetLayer("宗地").IsFrozen = true;
                Assert.True(op.SetLayerIsLock("宗地", true));
                Assert.False(op.SetLayerIsLock("无此图层", true));
                // showing the named layers hides the others, and showing all shows every layer
                op.SetLayerVis(true, "宗地");
                Assert.False(op.GetLayer("宗地").IsOff);
                Assert.True(op.GetLayer("0").IsOff);
                op.SetAllLaysVis(true);
                Assert.False(op.GetLayer("0").IsOff || op.GetLayer("宗地").IsOff);
                // a deleted layer is no longer listed
                Assert.True(op.CreateLayer1_("废弃", "", 1));
                op.DelLayer_("废弃");
                Assert.False(op.isLayer("废弃"));
            });
            CadUtil.RunInTrans(t => { lockedInBody = CadUtil.TabOps.layer.GetLayer("宗地").IsLocked; });
            Assert.False(lockedInBody);
            var ltr = (LayerTableRecord)((LayerTable)CadUtil.db.LayerTableId.GetObject(OpenMode.ForRead))["宗地"].GetObject(OpenMode.ForRead);
            Assert.True(ltr.IsLocked && ltr.IsFrozen);
            Assert.Equal(3, ltr.Color.ColorIndex);
        }
    }
}
