using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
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
