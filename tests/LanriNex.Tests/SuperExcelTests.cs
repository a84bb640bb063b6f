using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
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
    public class SuperExcelTests : IDisposable
    {
        readonly string dir = Path.Combine(Path.GetTempPath(), "superexcel-" + Guid.NewGuid().ToString("N"));

        public SuperExcelTests() { Directory.CreateDirectory(dir); }
        public void Dispose() { try { Directory.Delete(dir, true); } catch { } }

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
                Assert.Equal("宗地号", op.CellText.GetCellText("表1", 1, 1));
                Assert.True(x.CellText.SetCellText("表2", new Cell("B", 3), "面积"));
                Assert.True(x.Merger.MergerCell(2, new Cell(2, 3), new Cell(3, 3)));
                Assert.Equal("面积", x.CellText.GetCellText(2, 3, 3));
                Assert.Equal(3, x.Merger.GetMergerRange(2, new Cell(3, 3)).endCell.x);
                Assert.True(x.TextFormat.SetCellFont(2, new Cell(2, 3), new FontX { Name = "宋体", Size = 14, Bold = true, ColorIndex = ColorIndex.红色 }));
                Assert.True(x.TextFormat.GetCellFont(2, new Cell(3, 3)).Bold);
                Assert.True(x.CellFormat.SetBorderAround(2, new Cell(2, 3), BorderAround.实线));
                Assert.True(x.CellFormat.SetCellColor(2, new Cell(2, 3), ColorIndex.info));
                Assert.Equal(ColorIndex.info, x.CellFormat.GetCellColor(2, new Cell(2, 3)));
                Assert.True(x.Picture.InsertPicture(2, new Cell(1, 5), png, 30, 30));
                Assert.True(x.RowColumn.InsertRow(2, 1));
                List<SheetNameCell> picked = null;
                op.OnSelectCellEvent += (cells, names) => picked = names;
                Assert.True(x.CellText.ShowCell("表1", 2, 3));
                Assert.Equal("表1-(B,3)", picked.Single().ToString());
                op.SaveAs(saved);
                Assert.False(op.Saved);
                op.CloseExcel();
            }
            IWorkbook wb;
            using (var fs = File.OpenRead(saved)) wb = new HSSFWorkbook(fs);
            ISheet sh = wb.GetSheet("表2");
            ICell cell = sh.GetRow(3).GetCell(1);
            Assert.Equal("面积", cell.StringCellValue);
            Assert.Equal("B4:C4", sh.GetMergedRegion(0).FormatAsString());
            IFont font = wb.GetFontAt(cell.CellStyle.FontIndex);
            Assert.True(font.FontHeightInPoints == 14 && font.IsBold && font.FontName == "宋体");
            Assert.Equal(BorderStyle.Thin, cell.CellStyle.BorderTop);
            Assert.Equal(FillPattern.SolidForeground, cell.CellStyle.FillPattern);
            Assert.Single(wb.GetAllPictures());
        }

        [Fact]
        public void NxOpIsRefusedWithoutARegistration()
        {
            Exception e = Assert.ThrowsAny<Exception>(() => new NxOp());
            Assert.Contains("版本非法", e.Message);
        }

        [Fact]
        public void NxOpTurnsSheetsIntoImagesAndPdf()
        {
            NewXls("图.xls");
            string file = dir + "\\图.xls";
            Assert.True(NxOp.ToImage(file, dir, 1, 96));
            string img = Directory.GetFiles(dir, "*.jpg", SearchOption.AllDirectories).Single();
            using (var bmp = new System.Drawing.Bitmap(img)) Assert.True(bmp.Width > 10);

            string pdf = dir + "\\图.pdf";
            Assert.True(NxOp.ToPDF(file, pdf));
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
            Assert.True(mdb.OpenMdb(file), mdb.error);
            Assert.True(mdb.tab.CreatTable("ZD"));
            Assert.True(mdb.zd.CreatZD("ZD", "BH", ZDType.文本, 20));
            Assert.True(mdb.zd.CreatZD("ZD", "MJ", ZDType.双精度));
            Assert.Equal(new List<string> { "BH", "MJ" }, mdb.zd.AllZdName("ZD"));
            Assert.Equal(ZDType.双精度, mdb.zd.GetZdType("ZD", "MJ"));
            mdb.up刷新表结构();
            Assert.True(mdb.add.Add("ZD", "BH", "001", "MJ", 12.5));
            Assert.True(mdb.add.Add("ZD", "BH", "002", "MJ", 3));
            Assert.Equal(1, mdb.up.Run("ZD", "BH='002'", "MJ", 4));
            Assert.Equal(1, mdb.del.Run("ZD", "where BH='001'"));
            DataTable dt = mdb.sel.GetTable("ZD");
            Assert.Equal("002", dt.Rows.Cast<DataRow>().Single()["BH"]);
            Assert.Equal(new List<string> { "ZD" }, mdb.tab.GetTbName());
            mdb.OutTableForText(dir + "\\宗地.txt", "ZD");
            Assert.Equal(new[] { "\"002\",4" }, File.ReadAllLines(Path.Combine(dir, "宗地.txt")));
            Assert.True(mdb.CloseMdb());
        }

        [Fact]
        public void SqliteOpCreatesQueriesAndNamesTables()
        {
            string file = Path.Combine(dir, "a.sqlite");
            SqliteOp.CreateDB(file);
            var db = new SqliteOp(file);
            Assert.True(db.isOpen);
            db.ExecuteNonQuery("insert into tab (bh) values ('J1')", null);
            Assert.Equal(new List<string> { "tab", "历史" }, db.GetTableNames());
            Assert.True(db.IsWorkNameCon("tab"));
            Assert.Equal("J1", db.GetTable("tab").Rows[0]["bh"]);
            Assert.Equal(new List<string> { "bh" }, db.GetTableZD("tab"));
        }

        [Fact]
        public void LaySelsViewPicksTheCheckedLayers()
        {
            using (var view = new SuperExcel.LaySelsView())
            {
                view.namesText = new List<string> { "宗地", "界址线", "房屋", "道路" };
                view.SelCheck(true, "界址线", "道路");
                Assert.Equal(new List<string> { "界址线", "道路" }, view.GetSelNamesText());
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
    }
}
