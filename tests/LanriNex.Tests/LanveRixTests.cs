/*
 * Tests the LanveRix raster, tile, coordinate, geometry and shapefile code on files they write
 * into the folder held in dir. GeoTiff builds small GeoTIFFs whose band values come from functions
 * of column and row, so every expected pixel can be worked out by hand. ParcelShp writes square
 * polygon parcels through GisVerOp. The tests read these files back through DatasetOperate,
 * TilePyramid, TileCutting, ShpMerge and ShapeOP, then check pixel mapping, tile output, merged
 * fields and scan points. The coordinate-system test answers a modal picker from the Windows Forms
 * Idle event while ShowSelectCoor blocks.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using LanveRix;
using LanveRix.Raster;
using OSGeo.GDAL;
using ValneBex;
using ValneBex.GisBase;
using ValneBex.GisVer;
using LanveRix.Shape;
using OSGeo.OGR;
using Xunit;

namespace LanriNex.Tests
{
    /// <summary>The jobs of LanveRix (008): rasters and tiles, coordinates, shapefiles.</summary>
    public class LanveRixTests : TempFolderTests
    {
        public LanveRixTests() : base("lanverix") { }

        // A GeoTIFF of size×size pixels from (114 E, 31 N) with the given pixel size; band values
        // from f(column, row), one band per function.
        internal static string GeoTiff(string dir, string name, int size, double pixel, DataType type, params Func<int, int, float>[] bands)
        {
            string file = Path.Combine(dir, name);
            Gdal.AllRegister();
            // The dataset gets one band per function in bands, all of the given data type;
            // disposing it at the end of the using block writes the file before the path is
            // returned.
            using (Dataset ds = Gdal.GetDriverByName("GTiff").Create(file, size, size, bands.Length, type, null))
            {
                // Top-left corner at 114 E, 31 N with a negative row step, so rows run south; with
                // 20 pixels of 0.05 the raster spans 114–115 E and 31–30 N.
                ds.SetGeoTransform(new[] { 114.0, pixel, 0, 31.0, 0, -pixel });
                for (int b = 0; b < bands.Length; b++)
                {
                    // One row-major buffer per band: cell (c, r) sits at r × size + c, the same
                    // index the read tests use.
                    float[] v = new float[size * size];
                    for (int r = 0; r < size; r++)
                        for (int c = 0; c < size; c++)
                            v[r * size + c] = bands[b](c, r);
                    // GDAL converts the float buffer to the band's type, so byte bands get the
                    // function values as bytes; the Dom values stay within 0–200.
                    ds.GetRasterBand(b + 1).WriteRaster(0, 0, size, size, v, size, size, 0, 0);
                }
            }
            return file;
        }

        /// <summary>
        /// Elevation 100 + 10 × column + row, so every cell is distinct; for example column 3, row
        /// 2 is 132.
        /// </summary>
        string Dem(double pixel) { return GeoTiff(dir, "dem.tif", 20, pixel, DataType.GDT_Float32, (c, r) => 100 + c * 10 + r); }
        string Dom(double pixel)
        {
            // Three byte bands: red is always 200, green is 10 × column and blue is 10 × row, so
            // pixel (3, 5) is (200, 30, 50).
            return GeoTiff(dir, "dom.tif", 20, pixel, DataType.GDT_Byte, (c, r) => 200, (c, r) => 10 * c, (c, r) => 10 * r);
        }

        [Fact]
        public void RasterIsReadWithItsPixelMappingAndHillShading()
        {
            var dop = new DatasetOperate(Dem(0.05), 0, 0);
            Assert.Equal("", dop.Error);
            Assert.Equal(20, dop.dataConf.xSize);
            // lat2 is checked against the east edge, 114 + 20 × 0.05 = 115, and lon2 against the
            // south edge, 31 − 20 × 0.05 = 30.
            Assert.Equal(115.0, dop.dataConf.lat2, 6);
            Assert.Equal(30.0, dop.dataConf.lon2, 6);

            int x, y;
            // The column is (114.52 − 114) / 0.05 = 10.4 and the row is (31 − 30.73) / 0.05 = 5.4,
            // and both are expected to truncate to 10 and 5.
            RasterOperate.CoorToPixe(114.52, 30.73, out x, out y, dop.dataConf);
            Assert.Equal(new[] { 10, 5 }, new[] { x, y });
            double lat, lon;
            // The reverse mapping gives the pixel's top-left corner: 114 + 10 × 0.05 = 114.5 and
            // 31 − 5 × 0.05 = 30.75.
            RasterOperate.PixeToCoor(10, 5, out lat, out lon, dop.dataConf);
            Assert.Equal(114.5, lat, 6);
            Assert.Equal(30.75, lon, 6);

            RasterStruct<float> r = dop.RasterList[0].ReadRasterFloat(0, 0, 20, 20, 20, 20);
            // Index 2 × 20 + 3 is row 2, column 3, so the value is 100 + 30 + 2.
            Assert.Equal(100 + 3 * 10 + 2, r.dat[2 * 20 + 3]);
            Assert.NotEqual(dop.RasterList[0].GetHillShadingColor(100), dop.RasterList[0].GetHillShadingColor(300));
            // Reads the whole extent resampled to 16×16, giving both the elevations (Dem) and the
            // shaded bitmap compared pixel by pixel below.
            TileDat shade = dop.ReadRasterDEM(114.0, 31.0, 115.0, 30.0, 16, 16);
            Assert.Equal(16, shade.bitMap.Width);
            // each pixel has its elevation's colour, red and blue in their places
            Assert.All(Enumerable.Range(0, 16 * 16), i => Assert.Equal(dop.RasterList[0].GetHillShadingColor(shade.Dem.dat[i]).ToArgb(), shade.bitMap.GetPixel(i % 16, i / 16).ToArgb()));
            dop.Dispose();

            // an image with an alpha band is drawn from its first three bands
            var rgba = new DatasetOperate(GeoTiff(dir, "rgba.tif", 20, 0.05, DataType.GDT_Byte, (c, r) => 200, (c, r) => 10 * c, (c, r) => 10 * r, (c, r) => 255), 0, 0);
            TileDat image = rgba.ReadRasterBitmap(0, 0, 20, 20, 20, 20, false);
            // Pixel (3, 5) carries the first three band values, 200, 10 × 3 and 10 × 5, at full
            // alpha.
            Assert.Equal(System.Drawing.Color.FromArgb(255, 200, 30, 50).ToArgb(), image.bitMap.GetPixel(3, 5).ToArgb());
            rgba.Dispose();
        }

        [Fact]
        public void PyramidCutsImageAndTerrainTilesNamedByTheirRowAndColumn()
        {
            var rd = new RasterDat { Name = "t", DomFilePath = Dom(0.05), DemFilePath = Dem(0.05), Pyramid = Path.Combine(dir, "pyr") };
            var pyramid = new TilePyramid(rd);
            // InitPyramid hands the work to WorkerThread, so the test waits up to two minutes for
            // it; Join returns false on timeout and the assert fails.
            pyramid.InitPyramid();
            Assert.Null(pyramid.error);
            Assert.True(pyramid.WorkerThread.Join(120000));
            Assert.True(rd.isPyramid);

            string name = new TileNameOper(3, 8).topLeftName;
            Assert.Equal(8, name.Length);
            // the tile's quarter images and models
            var files = Directory.GetFiles(dir, "*", SearchOption.AllDirectories);
            // The suffix is matched literally, braces included.
            Assert.Contains(files, f => f.EndsWith(name + ".tdf{0}.png"));
            Assert.Contains(files, f => f.EndsWith(name + ".3ds"));
            Assert.Contains(files, f => f.EndsWith("imgthumb.png"));
            // schedule.level counts from zero, so the assertion expects two levels.
            Assert.Equal(2, pyramid.schedule.level + 1);
        }

        [Fact]
        public void TileCuttingWritesTilesAndTerrainModelsLevelByLevel()
        {
            var messages = new List<string>();
            var cut = new TileCutting(Dom(0.00001), Dem(0.00001), Path.Combine(dir, "cut"), ImageFormat.Png, ".png");
            // Messages are collected in the order they are raised, which lets the test check the
            // first three and the last.
            cut.EventMessage += (t, m) => messages.Add(m);
            cut.StartCutting();
            Assert.True(cut.WorkerThread.Join(120000));
            Assert.Equal(new[] { "IMAGE_OPEN", "TERRAIN_OPEN", "CUT_START" }, messages.Take(3));
            Assert.Equal("THE END", messages.Last());
            Assert.True(messages.Count > 4);
            // First throws if no .3ds model was written anywhere under the output folder.
            var model = Directory.GetFiles(Path.Combine(dir, "cut"), "*.3ds", SearchOption.AllDirectories).First();
            // its quarter image lies beside it in the tile's folder
            Assert.True(File.Exists(Path.ChangeExtension(model, ".tdf.png")));
            // a 3DS file: main chunk 0x4D4D, and 21×21 grid points of x, y, z
            byte[] b = File.ReadAllBytes(model);
            // A 3DS chunk starts with a little-endian 2-byte id and a 4-byte length, and the main
            // chunk's length must equal the whole file's size.
            Assert.Equal(0x4D4D, BitConverter.ToUInt16(b, 0));
            Assert.Equal(b.Length, (int)BitConverter.ToUInt32(b, 2));
        }

        [Fact]
        public void CoordinatesConvertBetweenWgs84Cgcs2000MercatorAndDms()
        {
            double x, y, lat, lon;
            Wgs84To2000Op.Wgs84To2000(30.5, 114.3, out x, out y);
            Assert.InRange(y, 528000, 530000);
            // The round trip back to WGS84 must agree to three decimal places.
            Wgs84To2000Op.c2000ToWgs84(x, y, out lat, out lon);
            Assert.Equal(30.5, lat, 3);
            Assert.Equal(114.3, lon, 3);
            // 114 + 30/60 + 36/3600 = 114 + 0.5 + 0.01 = 114.51.
            Assert.Equal(114.51, Wgs84To2000Op.dms2dec(new double[] { 114, 30, 36 }), 9);

            CoordinateTransformation.LonlatToMercator(0, 0, out x, out y);
            Assert.Equal(-11390000, x, 3);
            CoordinateTransformation.LonlatToMercator(114.3, 30.5, out x, out y);
            // As the asserts show, MercatorToLonLat's lat output carries the longitude 114.3 and
            // lon carries 30.5.
            CoordinateTransformation.MercatorToLonLat(x, y, out lat, out lon);
            Assert.Equal(114.3, lat, 6);
            Assert.Equal(30.5, lon, 6);

            CoordinateTransformation.WGS84ToXiAn80(114.3, 30.5, out x, out y);
            Assert.InRange(x, 520000, 540000);
        }

        [Fact]
        public void MapSheetNumberComesFromTheTruncatedCoordinates()
        {
            // x 3456789 and y 512345 without their last three digits, floored to tens: 345-0 and 51-0
            Assert.Equal("51-0-345-0", TFHOp.GetTFH(new V3d(3456789.7, 512345.2), 3, 10));
        }

        [Fact]
        public void GeometryHelpersFindHullsBoxesAndCrossings()
        {
            var pts = new List<V3d> { new V3d(0, 0), new V3d(4, 0), new V3d(4, 4), new V3d(0, 4), new V3d(2, 2), new V3d(1, 3) };
            // Of the six points, the four corners span the hull; (2, 2) and (1, 3) lie inside the
            // square.
            var hull = MathTuBao.Com(pts);
            // each hull edge gives both its end points
            Assert.Equal(8, hull.Count);
            Assert.Equal(4, hull.Select(v => v.x + "," + v.y).Distinct().Count());
            Assert.DoesNotContain(hull, v => v.x == 2 && v.y == 2);
            Assert.True(global::GisMath.GisBool.LineCross(new[] { new V3d(0, 0), new V3d(4, 4) }, new[] { new V3d(0, 4), new V3d(4, 0) }));
            Assert.False(global::GisMath.GisBool.LineCross(new[] { new V3d(0, 0), new V3d(1, 1) }, new[] { new V3d(3, 0), new V3d(4, 1) }));
            // The modulo keeps the angle in [0, 360), so a full turn would compare as 0 rather
            // than 360.
            Assert.Equal(45.0, Cal.angle(new V3d(0, 0), new V3d(1, 0), new V3d(1, 1)).Degrees360 % 360, 6);
        }

        [Fact]
        public void SegmentsThatCrossAreNoDistanceApartAndARepeatedVertexGivesItsDistance()
        {
            // The segments are the square's diagonals, which meet, so the shortest distance is
            // zero.
            var d = LanveRix.GisMath.LineMath.线与线之间的最短路径(new V3d(0, 0), new V3d(4, 4), new V3d(0, 4), new V3d(4, 0));
            Assert.Equal(0.0, d.dis, 9);
            V3d foot;
            // The first two points are the same, so the distance is from (1, 1) to (4, 5): √(3² +
            // 4²) = 5.
            Assert.Equal(5.0, LanveRix.GisMath.LineMath.GetPointXJ(new V3d(1, 1), new V3d(1, 1), new V3d(4, 5), out foot), 9);
        }

        /// <summary>
        /// Geographic CGCS2000 WKT given to each parcel layer; the read test checks that the
        /// layer's coordinate name still contains "2000".
        /// </summary>
        const string Cgcs2000 = "GEOGCS[\"China Geodetic Coordinate System 2000\",DATUM[\"China_2000\",SPHEROID[\"CGCS2000\",6378137,298.257222101]],PRIMEM[\"Greenwich\",0],UNIT[\"degree\",0.0174532925199433]]";

        // A polygon shapefile written through GisVerOp/VerOp: one square parcel per (field values, x) pair.
        internal static string ParcelShp(string dir, string name, string[] fields, params (string[] vals, double x)[] parcels)
        {
            string shp = Path.Combine(dir, name + ".shp");
            GisVerOp op = GisVerOp.CreateVerFile(shp);
            Lay lay = op.ls.CreateLayer(name, GisType.面, Cgcs2000);
            foreach (var f in fields) Assert.True(lay.zdOp.CreateZD(f));
            foreach (var p in parcels)
            {
                // A 10×10 square whose ring repeats its first point to close; each parcel's area
                // is 100, and distinct x offsets keep parcels apart.
                var ring = new List<V3d> { new V3d(p.x, 0), new V3d(p.x + 10, 0), new V3d(p.x + 10, 10), new V3d(p.x, 10), new V3d(p.x, 0) };
                // Values are given in the order the fields were created.
                lay.verOp.AddVerObj(new VerObj(lay, ring, p.vals));
            }
            lay.Save();
            // The layer is saved first, then the file with Save(true), which must report success.
            Assert.True(op.Save(true));
            return shp;
        }

        [Fact]
        public void ShapefileIsWrittenWithItsFieldsAndReadBack()
        {
            string shp = ParcelShp(dir, "zd", new[] { "BH", "QLR" }, (new[] { "J1", "张三" }, 0), (new[] { "J2", "李四" }, 20));
            GisVerOp op = GisVerOp.OpenVerFile(shp);
            Lay lay = op.ls.lays.Single();
            Assert.Equal(GisType.面, lay.Type);
            Assert.Equal(new List<string> { "BH", "QLR" }, lay.zdOp.GetZDnames());
            Assert.Contains("2000", lay.coor.CoorName);
            int error;
            VerObj[] objs = lay.verOp.GetObjs(out error, null);
            Assert.Equal(0, error);
            Assert.Equal(new[] { "李四" }, objs.Where(o => o.zd.GetZDValue("BH") == "J2").Select(o => o.zd.GetZDValue("QLR")));
            // ReadAll must succeed before the geometry's area can be checked.
            Assert.True(objs[1].ReadAll());
            Assert.Equal(100, objs[1].Ge.ge.GetArea(), 6);
            op.Close();
        }

        [Fact]
        public void ShapefilesMergeByGeometryTypeWithTheUnionOfTheirFields()
        {
            string a = ParcelShp(dir, "a", new[] { "BH" }, (new[] { "J1" }, 0));
            string b = ParcelShp(dir, "b", new[] { "BH", "MJ" }, (new[] { "J2", "100" }, 20), (new[] { "J3", "100" }, 40));
            var merge = new ShpMerge();
            var progress = new List<int>();
            // File a is passed twice; progress reports only two files and the merged layer holds
            // J1 once, so the repeat is not added again.
            Assert.Equal(0, merge.AddShp((cur, all) => progress.Add(cur), a, b, a));
            Assert.Equal(new[] { 0, 1 }, progress);
            // Check gives one entry, named after the shared polygon type.
            Assert.Equal("面.shp", merge.Check().Single().Text);
            string outDir = Path.Combine(dir, "out");
            Assert.True(merge.Save(outDir, new CoreUI.JinDuCon()));

            GisVerOp op = GisVerOp.OpenVerFile(Path.Combine(outDir, "面.shp"));
            Lay lay = op.ls.lays.Single();
            // The merged layer carries the union of the fields: BH from both files and MJ from b.
            Assert.Equal(new List<string> { "BH", "MJ" }, lay.zdOp.GetZDnames());
            int error;
            Assert.Equal(new[] { "J1", "J2", "J3" }, lay.verOp.GetObjs(out error, null).Select(o => o.zd.GetZDValue("BH")));
            op.Close();
        }

        [Fact]
        public void CoordinateSystemIsPickedFromTheShippedList()
        {
            // The picker is modal: once it shows, choose CGCS2000 in the list of all systems and confirm.
            EventHandler pick = null;
            // pick is declared first so the lambda can remove itself; it does nothing on Idle
            // events until the form is open, then unsubscribes before acting so it acts once.
            pick = (s, e) =>
            {
                var form = System.Windows.Forms.Application.OpenForms.OfType<ValneBex.CoorExp.SelectCoorForm>().FirstOrDefault();
                if (form == null) return;
                System.Windows.Forms.Application.Idle -= pick;
                var tree = Descendants(form).OfType<CoreUI.SkyTree>().First();
                tree.SelectedNode = Nodes(tree.Nodes).First(n => (n.Tag as ValneBex.CoorExp.CoorDat)?.fileName == "CGCS2000");
                Descendants(form).OfType<System.Windows.Forms.Button>().Single(b => b.Text == "确定").PerformClick();
            };
            System.Windows.Forms.Application.Idle += pick;
            // xunit loads a shadow copy of LanriNex.dll: its data file goes beside it, as it is beside the built one
            string run = Path.GetDirectoryName(typeof(ValneBex.CoorExp.CoorOp).Assembly.Location), built = AppDomain.CurrentDomain.BaseDirectory;
            // The trailing "/" and GetFullPath normalise both paths so that the same folder
            // compares equal.
            if (Path.GetFullPath(run + "/") != Path.GetFullPath(built + "/"))
            {
                Directory.CreateDirectory(Path.Combine(run, "Dat"));
                File.Copy(Path.Combine(built, "Dat", "CoorSys.xml"), Path.Combine(run, "Dat", "CoorSys.xml"), true);
            }
            // ShowSelectCoor blocks in the modal loop, and the Idle handler above picks and
            // confirms inside that loop.
            ValneBex.CoorExp.CoorDat coor = ValneBex.CoorExp.CoorOp.ShowSelectCoor();
            Assert.Equal("China Geodetic Coordinate System 2000", coor.name);
            Assert.Contains("EPSG\",\"4490", coor.WKT);
        }

        static IEnumerable<System.Windows.Forms.Control> Descendants(System.Windows.Forms.Control c)
        {
            // Depth-first, parent before children, so controls nested in panels are found too.
            return c.Controls.Cast<System.Windows.Forms.Control>().SelectMany(x => new[] { x }.Concat(Descendants(x)));
        }

        static IEnumerable<System.Windows.Forms.TreeNode> Nodes(System.Windows.Forms.TreeNodeCollection ns)
        {
            // Flattens the tree the same way, so a node at any depth can be selected.
            return ns.Cast<System.Windows.Forms.TreeNode>().SelectMany(n => new[] { n }.Concat(Nodes(n.Nodes)));
        }

        [Fact]
        public void ShapePointsInTheViewBecomeScanPointsAndSqlSelectsByField()
        {
            string shp = Path.Combine(dir, "pts.shp");
            Ogr.RegisterAll();
            // Disposing the DataSource flushes the three points, (5, 5), (15, 5) and (25, 5), to
            // disk before ShapeOP opens the file.
            using (DataSource ds = Ogr.GetDriverByName("ESRI Shapefile").CreateDataSource(shp, null))
            {
                Layer lay = ds.CreateLayer("pts", null, wkbGeometryType.wkbPoint, null);
                lay.CreateField(new FieldDefn("BH", FieldType.OFTString), 0);
                for (int i = 0; i < 3; i++)
                {
                    var f = new Feature(lay.GetLayerDefn());
                    f.SetField("BH", "J" + i);
                    var g = new Geometry(wkbGeometryType.wkbPoint);
                    g.AddPoint_2D(10 * i + 5, 5);
                    f.SetGeometry(g);
                    lay.CreateFeature(f);
                }
            }
            var op = new ShapeOP(shp, "ESRI Shapefile");
            Assert.Equal("", op.error);
            Assert.Equal(skyGeometryType.wkbPoint, op.SHPType);
            // The view maps a 20×10 area onto 200×100 pixels, 10 pixels per unit.
            var view = new DrawDat(new Range(0, 0, 20, 10), 200, 100);
            var scan = new ShapeToBmp(op).GetScanPointList(view);
            // (25, 5) lies outside the view, so only J0 and J1 become scan points.
            Assert.Equal(new[] { "J0", "J1" }, scan.Select(p => p.ZD[0]));
            // (15, 5) maps to x = 15 × 10 = 150 and, counting down from the top edge at 10, y =
            // (10 − 5) × 10 = 50.
            Assert.Equal(new System.Drawing.Point(150, 50), view.GetCoorToPixe(scan[1].P));

            var sql = new OgrSQL { ds = op.poDS };
            // J2 is the point outside the view, so this query works on the whole layer, not just
            // the scan list.
            Layer res = sql.ds.ExecuteSQL("SELECT * FROM pts WHERE BH = 'J2'", null, "");
            Assert.Equal(1, res.GetFeatureCount(1));
            // A layer from ExecuteSQL belongs to the data source and must be released through it.
            sql.ds.ReleaseResultSet(res);
            op.CloseSHP();
        }
    }
}
