using System;
using System.IO;
using System.Linq;
using LanveRix;
using LanveRix.Raster;
using LanveRix.Shape;
using OSGeo.GDAL;
using ValneBex;
using Xunit;

namespace LanriNex.Tests
{
    /// <summary>The GIS calls of LanveRix (008): Xi'an 80 coordinates, the tile pyramid and its release, sheet numbers, shapefiles.</summary>
    public class LanveRixGisTests : TempFolderTests
    {
        public LanveRixGisTests() : base("lanverixgis") { }

        [Fact]
        public void XiAn80KeepsTheNorthingWholeAndTheEastingWithoutItsZone()
        {
            // PROJ: cs2cs +proj=longlat +a=6378140 +rf=298.257 +to +proj=tmerc +lon_0=117 (121.47 E: 120)
            // +k=1 +x_0=500000 +a=6378140 +rf=298.257
            double x, y;
            CoordinateTransformation.WGS84ToXiAn80(116.39, 39.9, out x, out y);
            Assert.InRange(x - 447833.639657, -0.001, 0.001);
            Assert.InRange(y - 4418605.854912, -0.001, 0.001);
            CoordinateTransformation.WGS84ToXiAn80(121.47, 31.23, out x, out y);
            Assert.InRange(x - 640060.403666, -0.001, 0.001);
            Assert.InRange(y - 3457408.046807, -0.001, 0.001);
        }

        [Fact]
        public void PyramidTilesHaveFourQuartersInTheirFoldersAndTheReleaseMergesThem()
        {
            // 5 by 5 degrees from (114 E, 31 N): the level-1 tile (row 6, column 16, 108..126 E,
            // 18..36 N) has raster in each of its four quarters, split at 117 E and 27 N
            string dom = LanveRixTests.GeoTiff(dir, "dom.tif", 100, 0.05, DataType.GDT_Byte, (c, r) => 200, (c, r) => 2 * c, (c, r) => 2 * r);
            string dem = LanveRixTests.GeoTiff(dir, "dem.tif", 100, 0.05, DataType.GDT_Float32, (c, r) => 100 + c + r);
            var rd = new RasterDat { Name = "t", DomFilePath = dom, DemFilePath = dem, Pyramid = Path.Combine(dir, "pyr") };
            var pyramid = new TilePyramid(rd);
            pyramid.InitPyramid();
            Assert.True(pyramid.WorkerThread.Join(120000));
            Assert.True(rd.isPyramid);

            string tile = Path.Combine(rd.Pyramid, "1", "6");
            var images = Directory.GetFiles(tile, "*.tdf{0}.png");
            Assert.Equal(4, images.Length);
            Assert.Equal(4, images.Select(f => Convert.ToBase64String(File.ReadAllBytes(f))).Distinct().Count());
            Assert.Equal(4, Directory.GetFiles(tile, "*.3ds").Length);
            Assert.DoesNotContain(Directory.GetFiles(dir, "*", SearchOption.AllDirectories), f => f.Contains("\\"));

            var tree = new ReleaseTree { name = "r", OutPath = Path.Combine(dir, "out") + "/", maxLat1 = 114, maxLon1 = 31, maxLat2 = 119, maxLon2 = 26 };
            tree.treePyramidList.Add(rd.Pyramid);
            var release = new ReleasePyramid { datConfig = new ReleaseConfig(tree, null) };
            release.initRelease();
            Assert.True(release.WorkerThread.Join(120000));
            Assert.True(release.isSave);
            // the zero level is the pyramid's level 1: its tile's four quarters merged with the DEM shading
            var merged = Directory.GetFiles(Path.Combine(dir, "out", "0", "R6", "C16")).Where(f => !f.EndsWith(".3ds")).ToArray();
            Assert.Equal(4, merged.Select(f => Convert.ToBase64String(File.ReadAllBytes(f))).Distinct().Count());
            // beside them, the four models under their own name
            Assert.Equal(4, Directory.GetFiles(Path.Combine(dir, "out", "0", "R6", "C16"), "*.3ds").Length);
        }

        [Fact]
        public void SheetNumberKeepsTheGivenCountOfDecimals()
        {
            // 3456789, 512345 in 500 m sheets, two digits dropped: 34565, 5120
            Assert.Equal("34565.0-5120.0", TFHOp.GetTFH(false, 3456789, 512345, 500, 2, 1, 500, 2, 1, 0, 0));
            Assert.Equal("5120.00-34565", TFHOp.GetTFH(true, 3456789, 512345, 500, 2, 0, 500, 2, 2, 0, 0));
        }

        [Fact]
        public void ShapefileOpensThroughItsWorkingCopy()
        {
            string shp = LanveRixTests.ParcelShp(dir, "zd", new[] { "BH" }, (new[] { "J1" }, 0), (new[] { "J2" }, 20));
            var op = new ShapeOP(shp);
            Assert.Equal("", op.error);
            Assert.Equal(2, op.Count);
            op.CloseSHP();
        }
    }
}
