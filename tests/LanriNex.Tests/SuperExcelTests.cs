/*
 * Exercises the spreadsheet, database and GIS table helpers on real files in the per-test temp
 * folder from TempFolderTests. Each test writes its input with NPOI, OGR or the helper itself,
 * drives the helper, then reopens the output with NPOI or OGR to see what reached disk. ExcelOp is
 * reached through its xls1 navigator, whose CellText, Merger, TextFormat, CellFormat, Picture and
 * RowColumn parts all act on the one open workbook; init comes before OpenFile and SaveAs before
 * CloseExcel. The table-browser test shows a grid in a form and answers CheckGZForm from an
 * Application.Idle handler that waits until that form is open.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using Sky.Script;
using SuperExcel.ExcelCore;
using SuperExcel.MdbCore;
using SuperExcel.SqliteCore;
using Xunit;

namespace LanriNex.Tests
{
    /// <summary>The jobs of SuperExcel (009/010): workbooks through NxOp, MDB through MdbOp, SQLite through SqliteOp.</summary>
    public class SuperExcelTests : TempFolderTests
    {
        /// <summary>
        /// Each instance gets its own superexcel-&lt;guid&gt; folder in dir, removed on Dispose.
        /// </summary>
        public SuperExcelTests() : base("superexcel") { }

        /// <summary>
        /// Builds a two-sheet .xls in dir, with 宗地号 in 表1's top-left cell and an empty 表2, and
        /// returns its full path.
        /// </summary>
        string NewXls(string name)
        {
            var wb = new HSSFWorkbook();
            ISheet sh = wb.CreateSheet("表1");
            sh.CreateRow(0).CreateCell(0).SetCellValue("宗地号");
            wb.CreateSheet("表2");
            string file = Path.Combine(dir, name);
            using (var fs = File.Create(file)) wb.Write(fs);
            return file;
        }

        [Fact]
        public void ExcelOpEditsCellsFontsMergesBordersColoursPicturesAndSaves()
        {
            string file = NewXls("e.xls"), saved = Path.Combine(dir, "f.xls"), png = Path.Combine(dir, "p.png");
            using (var bmp = new System.Drawing.Bitmap(20, 20)) bmp.Save(png, System.Drawing.Imaging.ImageFormat.Png);
            using (var op = new ExcelOp())
            {
                Assert.True(op.init(null, false));
                Assert.True(op.OpenFile(file));
                ExcelOpNav x = op.xls1;
                Assert.Equal(new List<string> { "表1", "表2" }, x.Sheet.GetAllSheetNames());
                // Cells are 1-based here: (1,1) reads the cell NPOI wrote at row 0, column 0.
                Assert.Equal("宗地号", op.CellText.GetCellText("表1", 1, 1));
                Assert.True(x.CellText.SetCellText("表2", new Cell("B", 3), "面积"));
                // Cell takes column then row, so this merges B3:C3 on sheet 2, the same cell that
                // Cell("B",3) named.
                Assert.True(x.Merger.MergerCell(2, new Cell(2, 3), new Cell(3, 3)));
                // Reading C3, inside the merge, gives the text stored in B3; the merge range read
                // from C3 ends at column 3.
                Assert.Equal("面积", x.CellText.GetCellText(2, 3, 3));
                Assert.Equal(3, x.Merger.GetMergerRange(2, new Cell(3, 3)).endCell.x);
                Assert.True(x.TextFormat.SetCellFont(2, new Cell(2, 3), new FontX { Name = "宋体", Size = 14, Bold = true, ColorIndex = ColorIndex.红色 }));
                // The font set on B3 is read back from C3 as well.
                Assert.True(x.TextFormat.GetCellFont(2, new Cell(3, 3)).Bold);
                Assert.True(x.CellFormat.SetBorderAround(2, new Cell(2, 3), BorderAround.实线));
                Assert.True(x.CellFormat.SetCellColor(2, new Cell(2, 3), ColorIndex.info));
                Assert.Equal(ColorIndex.info, x.CellFormat.GetCellColor(2, new Cell(2, 3)));
                Assert.True(x.Picture.InsertPicture(2, new Cell(1, 5), png, 30, 30));
                // Inserting a row on 表2 pushes the edited row down one, which is why the saved
                // file is checked at NPOI row 3 and the merge as B4:C4.
                Assert.True(x.RowColumn.InsertRow(2, 1));
                List<SheetNameCell> picked = null;
                // ShowCell raises OnSelectCellEvent before it returns, with one entry naming sheet
                // and cell as 表1-(B,3).
                op.OnSelectCellEvent += (cells, names) => picked = names;
                Assert.True(x.CellText.ShowCell("表1", 2, 3));
                Assert.Equal("表1-(B,3)", picked.Single().ToString());
                op.SaveAs(saved);
                Assert.False(op.Saved);
                op.CloseExcel();
            }
            IWorkbook wb;
            // The saved copy is reopened with plain NPOI so the checks see what was written, not
            // the helper's in-memory workbook.
            using (var fs = File.OpenRead(saved)) wb = new HSSFWorkbook(fs);
            ISheet sh = wb.GetSheet("表2");
            ICell cell = sh.GetRow(3).GetCell(1);
            Assert.Equal("面积", cell.StringCellValue);
            Assert.Equal("B4:C4", sh.GetMergedRegion(0).FormatAsString());
            IFont font = wb.GetFontAt(cell.CellStyle.FontIndex);
            Assert.True(font.FontHeightInPoints == 14 && font.IsBold && font.FontName == "宋体");
            // SetBorderAround with 实线 lands as a thin border, and SetCellColor lands as a solid
            // foreground fill.
            Assert.Equal(BorderStyle.Thin, cell.CellStyle.BorderTop);
            Assert.Equal(FillPattern.SolidForeground, cell.CellStyle.FillPattern);
            // Exactly one picture: the 20×20 PNG inserted at Cell(1,5).
            Assert.Single(wb.GetAllPictures());
        }

        [Fact]
        public void ExcelOpMergeKeepsANumberAndClosesWithUnsavedEdits()
        {
            string file = Path.Combine(dir, "m.xls"), saved = Path.Combine(dir, "n.xls");
            var book = new HSSFWorkbook();
            // A1 holds the number 12.5, not text; merging A1:B1 must keep it numeric in the saved
            // copy.
            book.CreateSheet("表1").CreateRow(0).CreateCell(0).SetCellValue(12.5);
            using (var fs = File.Create(file)) book.Write(fs);
            using (var op = new ExcelOp())
            {
                Assert.True(op.init(null, false));
                Assert.True(op.OpenFile(file));
                Assert.True(op.xls1.Merger.MergerCell(1, new Cell(1, 1), new Cell(2, 1)));
                op.SaveAs(saved);
                // This edit comes after SaveAs, so CloseExcel runs with unsaved changes and the
                // earlier copy is what gets checked.
                Assert.True(op.xls1.CellText.SetCellText(1, new Cell(1, 3), "面积"));
                op.CloseExcel();
            }
            using (var fs = File.OpenRead(saved))
                Assert.Equal(12.5, new HSSFWorkbook(fs).GetSheetAt(0).GetRow(0).GetCell(0).NumericCellValue);
        }

        [Fact]
        public void NxOpIsRefusedWithoutARegistration()
        {
            // Only the message text 版本非法 is relied on, not the exception type.
            Exception e = Assert.ThrowsAny<Exception>(() => new NxOp());
            Assert.Contains("版本非法", e.Message);
        }

        [Fact]
        public void NxOpTurnsSheetsIntoImagesAndPdf()
        {
            NewXls("图.xls");
            string file = dir + "\\图.xls";
            // Exactly one .jpg is expected somewhere under dir, found by a recursive search.
            Assert.True(NxOp.ToImage(file, dir, 1, 96));
            string img = Directory.GetFiles(dir, "*.jpg", SearchOption.AllDirectories).Single();
            using (var bmp = new System.Drawing.Bitmap(img)) Assert.True(bmp.Width > 10);

            string pdf = dir + "\\图.pdf";
            Assert.True(NxOp.ToPDF(file, pdf));
            // The PDF is read as ASCII only to find its %PDF header and a /Count of 2, matching
            // the workbook's two sheets.
            string text = System.Text.Encoding.ASCII.GetString(File.ReadAllBytes(pdf));
            Assert.StartsWith("%PDF", text);
            Assert.Contains("/Count 2", text);
        }

        [Fact]
        public void MdbOpCreatesTablesFieldsRunsSqlAndExportsText()
        {
            string file = Path.Combine(dir, "宗地.mdb");
            Assert.True(MdbOp.CreateMDB(file));
            var mdb = new MdbOp();
            // OpenMdb reports failure as false with the reason in error, which is used as the
            // assertion message.
            Assert.True(mdb.OpenMdb(file), mdb.error);
            Assert.True(mdb.tab.CreatTable("ZD"));
            Assert.True(mdb.zd.CreatZD("ZD", "BH", ZDType.文本, 20));
            Assert.True(mdb.zd.CreatZD("ZD", "MJ", ZDType.双精度));
            Assert.Equal(new List<string> { "BH", "MJ" }, mdb.zd.AllZdName("ZD"));
            Assert.Equal(ZDType.双精度, mdb.zd.GetZdType("ZD", "MJ"));
            // The table structure is refreshed after the fields are made and before any rows are
            // added.
            mdb.up刷新表结构();
            Assert.True(mdb.add.Add("ZD", "BH", "001", "MJ", 12.5));
            Assert.True(mdb.add.Add("ZD", "BH", "002", "MJ", 3));
            // Update and delete return affected row counts. The delete condition includes the
            // where keyword, but the update condition does not.
            Assert.Equal(1, mdb.up.Run("ZD", "BH='002'", "MJ", 4));
            Assert.Equal(1, mdb.del.Run("ZD", "where BH='001'"));
            DataTable dt = mdb.sel.GetTable("ZD");
            Assert.Equal("002", dt.Rows.Cast<DataRow>().Single()["BH"]);
            Assert.Equal(new List<string> { "ZD" }, mdb.tab.GetTbName());
            mdb.OutTableForText(dir + "\\宗地.txt", "ZD");
            // The export writes one line per row, with text quoted and numbers bare: 002 and 4
            // become "002",4.
            Assert.Equal(new[] { "\"002\",4" }, File.ReadAllLines(Path.Combine(dir, "宗地.txt")));
            // lines of text go in as rows
            Assert.Equal(2, mdb.AddTextToTable(new List<string> { "\"宗3\",5", "\"004\",6.5" }, "ZD"));
            // The two imported lines follow 002 in order, and 6.5 stays 6.5 in the double column.
            Assert.Equal(new[] { "002 4", "宗3 5", "004 6.5" }, mdb.sel.GetTable("ZD").Rows.Cast<DataRow>().Select(r => r["BH"] + " " + r["MJ"]));
            // whole-number fields read back as the kind they were made as
            Assert.True(mdb.tab.CreatTable("JS"));
            // 长整型 and 整型 must each read back as themselves, not as one common integer kind.
            Assert.True(mdb.zd.CreatZD("JS", "CS", ZDType.长整型));
            Assert.True(mdb.zd.CreatZD("JS", "DS", ZDType.整型));
            Assert.Equal(ZDType.长整型, mdb.zd.GetZdType("JS", "CS"));
            Assert.Equal(ZDType.整型, mdb.zd.GetZdType("JS", "DS"));
            Assert.True(mdb.CloseMdb());
        }

        [Fact]
        public void SqliteOpCreatesQueriesAndNamesTables()
        {
            string file = Path.Combine(dir, "a.sqlite");
            // The created file already holds table tab with column bh and a table 历史, so the
            // insert runs straight into tab.
            SqliteOp.CreateDB(file);
            var db = new SqliteOp(file);
            Assert.True(db.isOpen);
            db.ExecuteNonQuery("insert into tab (bh) values ('J1')", null);
            Assert.Equal(new List<string> { "tab", "历史" }, db.GetTableNames());
            Assert.True(db.IsWorkNameCon("tab"));
            Assert.Equal("J1", db.GetTable("tab").Rows[0]["bh"]);
            Assert.Equal(new List<string> { "bh" }, db.GetTableZD("tab"));
            // count(*) comes back boxed as long, so the comparison uses 1L.
            Assert.Equal(1L, db.ExecuteScalar("select count(*) from tab", null));
        }

        [Fact]
        public void LaySelsViewPicksTheCheckedLayers()
        {
            using (var view = new SuperExcel.LaySelsView())
            {
                // SelCheck ticks only the named boxes, and GetSelNamesText returns them in list
                // order.
                view.namesText = new List<string> { "宗地", "界址线", "房屋", "道路" };
                view.SelCheck(true, "界址线", "道路");
                Assert.Equal(new List<string> { "界址线", "道路" }, view.GetSelNamesText());
                // a shorter list leaves no box of the longer one behind
                view.namesText = new List<string> { "宗地", "房屋" };
                view.SetAllCheck(true);
                Assert.Equal(new List<string> { "宗地", "房屋" }, view.GetSelNamesText());
            }
        }

        [Fact]
        public void OfficeOpOpensReadsAndSavesAWorkbook()
        {
            string file = NewXls("c.xls"), saved = Path.Combine(dir, "d.xls");
            using (var op = new TalraTo.OfficeOp())
            {
                Assert.True(op.init());
                Assert.True(op.OpenFile(file));
                Assert.Equal(file, op.file);
                Assert.Equal("宗地号", op.GetCellValue(1, 1));
                Assert.True(op.SaveAs(saved));
                op.Close();
            }
            using (var fs = File.OpenRead(saved)) Assert.Equal("宗地号", new HSSFWorkbook(fs).GetSheetAt(0).GetRow(0).GetCell(0).StringCellValue);
        }

        [Fact]
        public void ShapefileAttributeTableIsReadWithItsGeometryColumnsAndItsFieldsAndPrjAreWritten()
        {
            // one parcel in a polygon layer, written through the OGR calls (the shapefile keeps its ring clockwise)
            string shp = Path.Combine(dir, "zd.shp");
            // RegisterAll must run before a driver is looked up by name.
            OSGeo.OGR.Ogr.RegisterAll();
            using (var ds = OSGeo.OGR.Ogr.GetDriverByName("ESRI Shapefile").CreateDataSource(shp, null))
            {
                // The layer uses the WGS 84 text defined at the bottom; disposing the data source
                // writes the feature out to zd.shp.
                var lay = ds.CreateLayer("zd", new OSGeo.OSR.SpatialReference(Wgs84), OSGeo.OGR.wkbGeometryType.wkbPolygon, null);
                lay.CreateField(new OSGeo.OGR.FieldDefn("BH", OSGeo.OGR.FieldType.OFTString), 0);
                var f = new OSGeo.OGR.Feature(lay.GetLayerDefn());
                f.SetField("BH", "J1");
                string wkt = "POLYGON ((0 0,10 0,10 10,0 10,0 0))";
                f.SetGeometry(OSGeo.OGR.Ogr.CreateGeometryFromWkt(ref wkt, null));
                lay.CreateFeature(f);
            }

            var db = new SuperExcel.SHP.ShpDB();
            Assert.True(db.Open(shp));
            // ShpDB shows the layer as two named tables, both starting with zd.
            Assert.Equal(new List<string> { "zdlayers.tcsv", "zdzd.ldic" }, db.TableNames);
            Assert.True(db.IsWorkNameCon("zdzd.ldic"));
            DataTable coor;
            // GetTable also hands back a coordinate table whose rows link to each parcel row by
            // ID.
            DataRow row = db.GetTable("zdzd.ldic", out coor).Rows.Cast<DataRow>().Single();
            // For the 10×10 square, Point is 5 because the closing point is repeated; Vector is 1,
            // Length is 4×10=40 and Area is 100. Every value comes back as a string.
            Assert.Equal(new object[] { "J1", "0,0,10,10,0", "面", "5", "1", "40", "100" }, new[] { "BH", "X", "ZDType", "Point", "Vector", "Length", "Area" }.Select(c => row[c]));
            Assert.Equal(5, coor.Rows.Cast<DataRow>().Count(r => (string)r["ID"] == (string)row["ID"]));
            db.Close();

            // a field added and filled, and the layer's coordinate system taken from a .prj file
            var op = ValneBex.GisVerOp.OpenVerFile(shp);
            var l = op.ls.lays[0];
            Assert.True(l.zdOp.CreateZD("QLR"));
            var obj = l.verOp.GetObj(0);
            // QLR is added after BH, so OGR reads it back at field index 1.
            Assert.True(obj.zd.SetZD(obj, "QLR", "张三"));
            string prj = Path.Combine(dir, "2000.prj");
            File.WriteAllText(prj, Cgcs2000);
            // The .prj holds the CGCS2000 text, and CoorWKT then carries that system's name.
            Assert.True(l.coor.SetCoorForFile(prj));
            Assert.Contains("China Geodetic Coordinate System 2000", l.coor.CoorWKT);
            op.Close();
            using (var ds = OSGeo.OGR.Ogr.Open(shp, 0))
                Assert.Equal("张三", ds.GetLayerByIndex(0).GetFeature(0).GetFieldAsString(1));
        }


        [Fact]
        public void TableBrowShowsAndEditsATableAndChecksAColumnAgainstTheRuleSetInCheckGZForm()
        {
            // 12 passes the rule, abc is not a number, and the empty value is a third case.
            var tab = new DataTable();
            tab.Columns.Add("宗地号");
            tab.Columns.Add("面积");
            tab.Rows.Add("J1", "12");
            tab.Rows.Add("J2", "abc");
            tab.Rows.Add("J3", "");
            using (var form = new System.Windows.Forms.Form())
            {
                var brow = new SuperExcel.NOPI.TableBrow { Dock = System.Windows.Forms.DockStyle.Fill };
                form.Controls.Add(brow);
                form.Show();
                brow.init(tab);
                var view = brow.grid.Controls.OfType<System.Windows.Forms.DataGridView>().Single();
                // The view's row 0 and column 0 are not data: table row r, column c sits at view
                // row r+1, cell c+1, so abc is at [2][2].
                Assert.Equal("abc", view.Rows[2].Cells[2].FormattedValue);
                // an edit in the grid goes back to the table
                view.Rows[1].Cells[1].Value = "J01";
                Assert.Equal("J01", tab.Rows[0]["宗地号"]);

                // right click on the 面积 header, its menu item opens CheckGZForm: the rule is "a number above 0"
                System.EventHandler rule = null;
                // This runs on each idle tick until CheckGZForm is open. It then unhooks itself,
                // types the rule into the form's only TextBox and presses 确定.
                rule = (o, e) =>
                {
                    var gz = System.Windows.Forms.Application.OpenForms.OfType<SuperExcel.NOPI.CheckGZForm>().FirstOrDefault();
                    if (gz == null) return;
                    System.Windows.Forms.Application.Idle -= rule;
                    Controls(gz).OfType<System.Windows.Forms.TextBox>().Single().Text = "%`0";
                    Controls(gz).OfType<System.Windows.Forms.Button>().Single(b => b.Text == "确定").PerformClick();
                };
                System.Windows.Forms.Application.Idle += rule;
                // OnCellMouseDown is not public, so reflection raises a right click at column 2,
                // row 0 (the 面积 heading), which sets the column the menu item acts on.
                typeof(System.Windows.Forms.DataGridView).GetMethod("OnCellMouseDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(view,
                    new object[] { new System.Windows.Forms.DataGridViewCellMouseEventArgs(2, 0, 5, 5, new System.Windows.Forms.MouseEventArgs(System.Windows.Forms.MouseButtons.Right, 1, 5, 5, 0)) });
                ((System.Windows.Forms.ToolStripMenuItem)typeof(SuperExcel.NOPI.TableBrow).GetField("checkFileToolStripMenuItem", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(brow)).PerformClick();
                // The grid indexer takes row then column, and the heading cell's Tag keeps the
                // rule prefixed with 否?.
                Assert.Equal("否?%`0", brow.grid[0, 2].Tag);
                var marks = Enumerable.Range(1, 3).Select(y => (SuperExcel.NOPI.ColorConfig)brow.grid[y, 2].Tag).ToList();
                // Only abc is marked red; the empty cell is not red but gets 浅黄背景.
                Assert.Equal(new[] { false, true, false }, marks.Select(m => m.isRed));
                Assert.Equal(SuperExcel.NOPI.TableBrow.backType.浅黄背景, marks[2].backType);

                // a rule tagged 重 also marks a value that stands twice in the column
                var column = new List<string> { "12", "12", "5" };
                // UpCheckCell checks one cell against a rule and the column values passed in. 12
                // stands twice in that list, so row 1 gets 浅红背景 while row 3 stays 无.
                brow.UpCheckCell(1, 2, "重?%`0", column);
                brow.UpCheckCell(3, 2, "重?%`0", column);
                Assert.Equal(SuperExcel.NOPI.TableBrow.backType.浅红背景, ((SuperExcel.NOPI.ColorConfig)brow.grid[1, 2].Tag).backType);
                Assert.Equal(SuperExcel.NOPI.TableBrow.backType.无, ((SuperExcel.NOPI.ColorConfig)brow.grid[3, 2].Tag).backType);
            }
        }

        /// <summary>
        /// Yields every control under c, depth first with each parent before its children, so
        /// controls nested inside CheckGZForm's containers are found.
        /// </summary>
        static IEnumerable<System.Windows.Forms.Control> Controls(System.Windows.Forms.Control c)
        {
            return c.Controls.Cast<System.Windows.Forms.Control>().SelectMany(x => new[] { x }.Concat(Controls(x)));
        }

        /// <summary>
        /// These are GEOGCS texts for the test layer's system and for the .prj written later; only
        /// the CGCS2000 name is checked.
        /// </summary>
        const string Wgs84 = "GEOGCS[\"WGS 84\",DATUM[\"WGS_1984\",SPHEROID[\"WGS 84\",6378137,298.257223563]],PRIMEM[\"Greenwich\",0],UNIT[\"degree\",0.0174532925199433]]";
        const string Cgcs2000 = "GEOGCS[\"China Geodetic Coordinate System 2000\",DATUM[\"China_2000\",SPHEROID[\"CGCS2000\",6378137,298.257222101]],PRIMEM[\"Greenwich\",0],UNIT[\"degree\",0.0174532925199433]]";
    }
}
