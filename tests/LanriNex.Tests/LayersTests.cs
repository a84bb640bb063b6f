using System;
using System.IO;
using System.Linq;
using OSGeo.OGR;
using Xunit;

namespace LanriNex.Tests
{
    /// <summary>
    /// Layers and attribute data (the layer palette, layer editing, SHP import, the attribute grid, Excel, the
    /// property editor), run through the host as a user would. The palette's rows are drawn by the plug-in
    /// (LayerCon): a row is 22 px high and its cells are 20 px wide in the order 当前, 表, 颜色, 显示, 冻结, 锁定,
    /// 删除, then the name. Each script opens the palette's 图层 tab and goes back to 应用 at its end (the
    /// palette keeps the tab it shows in its settings).
    /// </summary>
    public class LayersTests : TempFolderTests
    {
        public LayersTests() : base("lanrinex-layers") { }

        /// <summary>A shapefile of features given as WKT, with the fields DKBM and QLR (UTF-8).</summary>
        internal static string Shapefile(string dir, string name, wkbGeometryType type, params string[] wktDkbmQlr)
        {
            // GetDriverByName finds only registered drivers, so registration has to come first.
            Ogr.RegisterAll();
            var path = Path.Combine(dir, name + ".shp");
            // Disposing the data source writes the files, so they are complete on disk before the
            // path is returned.
            using (var ds = Ogr.GetDriverByName("ESRI Shapefile").CreateDataSource(path, new string[0]))
            {
                // UTF-8 encoding keeps the Chinese QLR values intact when the import reads them
                // back.
                var l = ds.CreateLayer(name, null, type, new[] { "ENCODING=UTF-8" });
                l.CreateField(new FieldDefn("DKBM", FieldType.OFTString), 1);
                l.CreateField(new FieldDefn("QLR", FieldType.OFTString), 1);
                // The values come in triples of WKT, DKBM and QLR, so six strings give two
                // features. A count that is not a multiple of three overruns the array.
                for (int i = 0; i < wktDkbmQlr.Length; i += 3)
                {
                    var f = new Feature(l.GetLayerDefn());
                    f.SetField("DKBM", wktDkbmQlr[i + 1]);
                    f.SetField("QLR", wktDkbmQlr[i + 2]);
                    var wkt = wktDkbmQlr[i];
                    // The WKT is copied to a local because CreateGeometryFromWkt takes it by ref.
                    f.SetGeometry(Ogr.CreateGeometryFromWkt(ref wkt, null));
                    l.CreateFeature(f);
                }
            }
            return path;
        }

        /// <summary>
        /// A click at x 150 on the tab strip opens the 图层 tab. The wait lets the palette load its
        /// rows before the script goes on.
        /// </summary>
        static readonly string[] Open = { "@close", "@mouse TabConX 150,10", "@wait 800" };
        /// <summary>
        /// This goes back to 应用 so the palette's saved tab is the same for the next test.
        /// </summary>
        static readonly string[] Close = { "@mouse TabConX 20,10" };

        internal static string Run(params string[] lines)
        {
            // Carriage returns are stripped so the assertions can match "\n" line breaks only.
            return HostRun.Script(Open.Concat(lines).Concat(Close).ToArray()).Replace("\r", "");
        }

        internal static string[] Square(int x, int y, int size)
        {
            // A closed polyline through the four corners. Square(0, 0, 100) gives (0,0) (100,0)
            // (100,100) (0,100).
            return new[] { "PLINE", x + "," + y, (x + size) + "," + y, (x + size) + "," + (y + size), x + "," + (y + size), "C" };
        }

        [Fact]
        public void PaletteMakesAFocusLayerAndSetsTheLayersStates()
        {
            // y 33 is the second row (图层1) and y 11 is the first (layer 0). x 10 is the 当前 cell, x
            // 70 is 显示 and x 90 is 冻结.
            var output = Run(new[] { "@mouse 新建 5,5", "@item 新建图层", "@mouse LayerCon 10,33" }
                .Concat(Square(0, 0, 100))
                .Concat(new[] { "@list ALL",
                    "@mouse LayerCon 70,33 right", "@item 除此图层外全部【显示】", "@layers",
                    "@mouse LayerCon 90,11 right", "@item 只【冻结】此图层", "@layers",
                    "@mouse 锁定 5,5", "@mouse 锁定 5,5", "@layers" }).ToArray());
            // The square lands on 图层1, so the click on its 当前 cell took effect before PLINE.
            Assert.Contains("POLYLINE  Layer: \"图层1\"", output);
            Assert.Contains("0  on  color 7\n图层1  off  color 7  current", output);
            Assert.Contains("0  on frozen  color 7\n图层1  off  color 7  current", output);
            // The header button is pressed, then released: released, every layer is locked.
            Assert.Contains("0  on frozen locked  color 7\n图层1  off locked  color 7  current", output);
        }

        [Fact]
        public void LayerEditRenamesTheLayerAndKeepsLayerZero()
        {
            // x 150 falls in the name cell. A double click there opens the property dialog, where
            // txtCoor takes the new name and valueTextBox the description.
            var output = Run("@mouse 新建 5,5", "@item 新建图层", "@mouse LayerCon 150,33 double",
                "@set txtCoor 宗地", "@set valueTextBox 宗地图层", "@click 确定", "@wait 300",
                "@mouse LayerCon 150,11 double", "@dump", "@layers");
            Assert.Contains("[dialog] 图层属性 - 图层1", output);
            Assert.Contains("宗地  on  color 7  \"宗地图层\"", output);
            // Layer 0 answers with a message instead of a dialog.
            Assert.Contains("\"图层 0 是系统图层，不能修改\"", output);
            Assert.DoesNotContain("[dialog] 图层属性 - 0", output);
        }

        static string Polygons(LayersTests t)
        {
            // Two 100 × 100 squares, the second from x 200 to 300. Its centre (250,50) is the view
            // centre the grid test expects.
            return Shapefile(t.dir, "zd", wkbGeometryType.wkbPolygon, "POLYGON((0 0,100 0,100 100,0 100,0 0))", "DK001", "张三",
                "POLYGON((200 0,300 0,300 100,200 100,200 0))", "DK002", "李四");
        }

        [Fact]
        public void ShpImportFromTheLayerMenuPutsTheParcelsWithTheirFieldsOnThatLayer()
        {
            var output = Run("@mouse 新建 5,5", "@item 新建图层", "@mouse LayerCon 150,33 right", "@item 导入SHP",
                "@file " + Polygons(this), "@end", "@click 确定", "@xdlist ALL");
            Assert.Contains("[message] 导入完成，共2个对象", output);
            // In a new drawing the two imported parcels get handles 1A and 1B.
            Assert.Contains("POLYLINE  Layer: \"图层1\"  Handle = 1A\n  Xdata: DKBM DK001 QLR 张三", output);
            Assert.Contains("POLYLINE  Layer: \"图层1\"  Handle = 1B\n  Xdata: DKBM DK002 QLR 李四", output);
        }

        [Fact]
        public void ShpImportAsTextAsksAboutFeaturesWithoutTheLabelFieldAndThePaletteReloadsItsNewLayer()
        {
            // The second point has an empty QLR, which accounts for the count of 1 in the prompt.
            var shp = Shapefile(dir, "jzd", wkbGeometryType.wkbPoint, "POINT(10 10)", "J1", "张三", "POINT(20 10)", "J2", "");
            // After 刷新 the new jzd layer is the second row, so the click at y 33 makes it current.
            var output = Run("LXSHPIN", "@file " + shp, "@end", "@set comboBox1 文本", "@set comboBox2 QLR", "@click 确定", "@list ALL",
                "@mouse 刷新 5,5", "@mouse LayerCon 10,33", "@layers");
            Assert.Contains("[message] 提示: 当前图层中有QLR为空的要素共1个，是否忽略继续查询", output);
            Assert.Contains("DBTEXT  Layer: \"jzd\"  Handle = 1A", output);
            Assert.Contains("Text = \"张三\"", output);
            Assert.Contains("Text = \"\"", output);
            // A pattern is used because the layer's colour is not fixed.
            Assert.Matches(@"\njzd  on  color [\d,]+  current", output);
        }

        [Fact]
        public void ShpImportTakesTheSeparatePartsOfAFeatureAsParcels()
        {
            var shp = Shapefile(dir, "zd", wkbGeometryType.wkbPolygon,
                "MULTIPOLYGON(((0 0,0 100,100 100,100 0,0 0)),((200 0,200 100,300 100,300 0,200 0)))", "DK001", "张三");
            var output = Run("LXSHPIN", "@file " + shp, "@end", "@click 确定", "@list ALL");
            Assert.Contains("[message] 导入完成，共2个对象", output);
            // The first part is 100 × 100, giving length 400 and area 10000. Its vertices keep the
            // ring order of the WKT.
            Assert.Contains("Closed  Length = 400  Area = 10000  Vertices = (0,0) (0,100) (100,100) (100,0)\n", output);
        }

        [Fact]
        public void GridShowsTheLayersFieldsAndARowHeaderFliesToItsParcel()
        {
            var output = Run("LXSHPIN", "@file " + Polygons(this), "@end", "@click 确定", "LXGRID", "1A", "@table Grid",
                "@cell Grid 2,0", "@wait 300", "@sysvar VIEWCTR");
            // The ID column shows handles in decimal: 1A is 26 and 1B is 27.
            Assert.Contains("  ID | DKBM | QLR\n  26 | DK001 | 张三\n  27 | DK002 | 李四\n", output);
            // The header of the second row zooms to the second square, centred at (250,50).
            Assert.Contains("VIEWCTR = (250,50,0)", output);
        }

        [Fact]
        public void ExcelEditingStopsAtTheLicenceCheckWithoutALicence()
        {
            var output = Run("LXSHPIN", "@file " + Polygons(this), "@end", "@click 确定", "LXEXCEL", "1A");
            Assert.Contains("版本非法：未找到有效的注册授权", output);
        }

        [Fact]
        public void PropertyEditorWritesAnEditedFieldAndStepsBetweenObjects()
        {
            var output = Run("LXSHPIN", "@file " + Polygons(this), "@end", "@click 确定", "LXPOL", "ALL", "", "@wait 500",
                "@type QLR 王五", "@click 更新数据", "@wait 400", "@click 应用R", "@wait 400", "@dump", "@click 恢复", "@wait 400", "@dump",
                "@xdlist ALL");
            Assert.Contains("SkyTextBox  \"李四\"", output);
            Assert.Contains("SkyTextBox  \"王五\"", output);
            // Only the object that was edited takes 王五; the other keeps 李四.
            Assert.Contains("Handle = 1A\n  Xdata: DKBM DK001 QLR 王五", output);
            Assert.Contains("Handle = 1B\n  Xdata: DKBM DK002 QLR 李四", output);
        }
    }
}
