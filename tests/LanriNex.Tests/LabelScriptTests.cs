using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using CoreSYS;
using CoreSYS2;
using LanriNex.CADBase.Tool.ZJDraw.CuttingMoveConf;
using Xunit;

namespace LanriNex.Tests
{
    /// <summary>
    /// The label script's formulas and rounding (LXTEXT through the host), a formula over a field of a parcel's
    /// bodies and a cutting table's column (in-process: no parcel the host draws has bodies), and the update
    /// check's download of a file its server does not have (sky2 and sky3 through the host, against a folder
    /// served at the update address the plug-in reads, http://127.0.0.1:8720/up/).
    /// </summary>
    public class LabelScriptTests
    {
        static readonly string Dir = AppDomain.CurrentDomain.BaseDirectory;

        [Fact]
        public void LabelFormulasMultiplyBeforeAddingRaiseToAPowerAndRoundToWholeNumbers()
        {
            // 100 × 60 = 6000 m² and 100.4 × 60 = 6024 m²
            var parcels = new[] { "PLINE", "0,0", "100,0", "100,60", "0,60", "C", "PLINE", "200,0", "300.4,0", "300.4,60", "200,60", "C" };
            var list = LabelsTests.Run(parcels, "LXTEXT", "W -1,-1 400,100", "",
                "@set src文本 A=[面积m^2-2->计算`1+[面积m^2-2]*2*3] B=[面积m^2-2->计算`[面积m^2-2]^2] C=[面积m^2-2->四舍五入`0] " +
                "D=[面积m^2-2->直接舍入`0] E=[面积m^2-2->计算`10-2*3*2] F=[面积m^2-2->计算`1+2*(3+4)*2]",
                "@set 文本图层 0", "@click Cancel");
            Assert.Contains("Text = \"A=36001 B=36000000 C=6000 D=6000 E=-2 F=29\"", list);
            Assert.Contains("Text = \"A=36145 B=36288576 C=6024 D=6024 E=-2 F=29\"", list);
        }

        /// <summary>A parcel's record, 权利人 张三 and 面积 100, with two bodies 房屋 of 面积 20 and 30.</summary>
        static LabNode ParcelWithTwoHouses()
        {
            var parcel = new LabNode(new List<DatLab> { new DatLab("权利人", "张三", false), new DatLab("面积", "100", false) });
            foreach (var area in new[] { "20", "30" })
                parcel.bodys.Add(new LabNode(new List<DatLab> { new DatLab("面积", area, false) }) { name = "房屋" });
            return parcel;
        }

        [Fact]
        public void AFormulaOverABodyFieldGivesOneValuePerBody()
        {
            Assert.Equal(new[] { "140", "160" }, new CoreSYS2.SkyScript.expDat("[房屋.面积]*2+[面积]", ParcelWithTwoHouses()).vals);
        }

        /// <summary>Always draws the number on which the label script swaps a value for random characters when it runs with isAngle false.</summary>
        class AlwaysTen : Random
        {
            public override int Next(int minValue, int maxValue) { return 10; }
        }

        [Fact]
        public void ACuttingTableColumnHoldsEachValueOnARowOfItsOwnAsTheParcelHasIt()
        {
            var cellType = typeof(TableConfig).GetNestedType("ColumnCell", BindingFlags.NonPublic);
            var random = ListCounter.random;
            ListCounter.random = new AlwaysTen();
            try
            {
                var cell = Activator.CreateInstance(cellType, new TableColum { 表头文本 = "房屋", 内容文本 = "[权利人]`[房屋.面积]" }, ParcelWithTwoHouses());
                Assert.Equal(new[] { "张三", "20", "30" }, (List<string>)cellType.GetField("Lines").GetValue(cell));
            }
            finally { ListCounter.random = random; }
            // a copied table has fonts of its own
            var table = new TableConfig();
            table.Copy().字体.字体大小 = 5;
            Assert.Equal(1, table.字体.字体大小);
        }

        [Fact]
        public void ABatchCutTableShowsEachSheetsParcelOnItsRows()
        {
            var list = HostRun.Script(CuttingTests.Sheets.Concat(new[]
            {
                "@xdata 0,30 权利人 张三", "@xdata 140,0 权利人 李四",
                "@click 表格", "@set layerCombo 0", "@set conditionCombo 仅对主图形有效", "@set referenceCombo 图形", "@set positionCombo 定位点",
                "@set alignCombo 居中", "@set comboBox1 Standard", "@set txtCoor 2", "@set colorComboBox 白",
                "@set hatchNameComboBox 宗地", "@set comboBox2 [宗地代码]`[权利人]", "@click btnCoor",
                "LXZJQG", "W -10,-10 185,70", "", "0,-100", "@list ALL",
            }).ToArray()).Replace("\r", "");
            // the column under its header on the centre of each sheet's parcel, one row per value
            Assert.Contains("Text = \"宗地\"  Position = (103,-245.5)", list);
            Assert.Contains("Text = \"A001\"  Position = (102.2,-249.5)", list);
            Assert.Contains("Text = \"张三\"  Position = (103,-253.5)", list);
            Assert.Contains("Text = \"A002\"  Position = (102.2,-546.5)", list);
            Assert.Contains("Text = \"李四\"  Position = (103,-550.5)", list);
        }

        [Fact]
        public void AnUpdateFileTheServerDoesNotHaveLeavesTheLocalFileAndTheLogAsTheyWere()
        {
            // The update list names b.txt, which the server does not have; the log the update log window downloads is missing too.
            var up = Path.Combine(Path.GetTempPath(), "updates-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(up);
            File.WriteAllText(Path.Combine(up, "UpList.xml"),
                "<UpXML><upList><UpStruct><FilePath>b.txt</FilePath><FileMd5>3E6CCDF94150D22DD4B2C94BFBA165BF</FileMd5></UpStruct></upList></UpXML>");
            // beside the plug-in: the file an earlier download left (the plug-in's folder name and "freeway"), the log shown last time
            var downloaded = Dir.TrimEnd('/', '\\') + "freeway";
            Directory.CreateDirectory(downloaded);
            File.WriteAllText(Path.Combine(downloaded, "b.txt"), "old b");
            Directory.CreateDirectory(Path.Combine(Dir, "UP_SYS"));
            File.WriteAllText(Path.Combine(Dir, "UP_SYS", "uplog.rtf"), @"{\rtf1\ansi 1.2.2 notes}");
            try
            {
                // the sign-in stand-in serves the update folder; its 404 answers carry an error page
                AccountTests.WithServer((server, serverLog) =>
                {
                    server.UpFolder = up;
                    var log = UpTimeLog.Read(Path.Combine(Dir, "UpTime.txt"));
                    log.logUrl = server.Address + "up/uplog.rtf";
                    // No check is due at load, so sky3's window and sky2's check run alone: the load's own check, which
                    // writes this file and downloads beside them, raced them on a busy machine.
                    log.time = new Time(DateTime.Now.AddDays(1));
                    log.Save();
                    var output = HostRun.Script("sky3", "@dump", "@close", "sky2", "@wait 3000").Replace("\r", "");
                    Assert.Contains("RichTextBox rTpLKyLH9g \"1.2.2 notes\"", output);
                    Assert.Contains("Up更新下载中...", output);
                    var asked = AccountTests.Log(serverLog);
                    Assert.Contains("[up] /up/uplog.rtf", asked);
                    Assert.Contains("[up] /up/UpList/b.txt", asked);
                    Assert.Equal("old b", File.ReadAllText(Path.Combine(downloaded, "b.txt")));
                    // the error page is no content either
                    Assert.Empty(new CoreNet.HttpClient().Get_Byte(server.Address + "up/UpList/b.txt"));
                });
            }
            finally
            {
                Directory.Delete(up, true);
                Directory.Delete(downloaded, true);
                Directory.Delete(Path.Combine(Dir, "UP_SYS"), true);
                File.Delete(Path.Combine(Dir, "UpTime.txt"));
            }
        }
    }
}
