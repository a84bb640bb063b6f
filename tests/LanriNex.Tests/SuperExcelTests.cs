using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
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
    }
}
