using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using CoreSYS;
using Xunit;

namespace LanriNex.Tests
{
    /// <summary>
    /// The host stand-in as a user meets it: pictures of its windows (@shot), an exception in a clicked button's
    /// handler, picking by a point, INSERT for skyzbz, and sky2's update check against the folder that the sign-in
    /// stand-in serves under /up/.
    /// </summary>
    public class HostStandInTests
    {
        static string Temp(string name) { return Path.Combine(Path.GetTempPath(), "lanrinex-" + Guid.NewGuid().ToString("N") + "-" + name); }

        /// <summary>How many colours a picture has (every fourth pixel each way): a blank picture has one.</summary>
        static int Colours(string png)
        {
            var seen = new HashSet<int>();
            using (var b = new Bitmap(png))
                for (int x = 0; x < b.Width; x += 4)
                    for (int y = 0; y < b.Height; y += 4) seen.Add(b.GetPixel(x, y).ToArgb());
            return seen.Count;
        }

        [Fact]
        public void ShotsShowTheMainWindowWithItsPaletteAndADialog()
        {
            string main = Temp("main.png"), dialog = Temp("dialog.png");
            try
            {
                var output = HostRun.Script("@close", "@shot " + main, "sky4", "@shot " + dialog, "@close");
                Assert.Contains("[shot] " + dialog, output);
                Assert.True(Colours(main) > 8);
                Assert.True(Colours(dialog) > 8);
            }
            finally { File.Delete(main); File.Delete(dialog); }
        }

        [Fact]
        public void AnExceptionInAClickedButtonsHandlerIsShownAndTheHostGoesOn()
        {
            var xls = Temp("ft.xls");
            File.WriteAllText(xls, "x");
            try
            {
                var output = HostRun.Script("@close", "LXFT", "@set LayerNameComboBox 0", "@set LayerNameComboBox1 0", "@set LayerNameComboBox2 0",
                    "@set LayerNameComboBox3_2 0", "@set txtText " + xls, "@click buttonOk", "@close", "yyy", "5,2", "8,9");
                Assert.Contains("System.Exception: 版本非法：未找到有效的注册授权", output);
                Assert.DoesNotContain("FATAL UNHANDLED EXCEPTION", output);
                Assert.Contains("Start point:(5,2,0)    End point(8,9,0)", output);
            }
            finally { File.Delete(xls); }
        }

        [Fact]
        public void APickTakesOnlyWhatThePickBoxTouches()
        {
            var output = HostRun.Script("@close", "LINE", "0,0", "100,0", "", "skyid", "50,40", "50,0.1", "@xdlist ALL").Replace("\r", "");
            Assert.Contains("50,40\nNothing selected.", output);
            Assert.Matches(@"LINE  Layer: ""0""  Handle = \w+\n  Xdata: \.GUID", output);
        }

        [Fact]
        public void SkyzbzMirrorsTheTaggedOneOfTwoInsertedBlocks()
        {
            var output = HostRun.Script("@close", "INSERT", "坐标", "10,10", "30", "@xdata L .ID 坐标注记", "INSERT", "坐标", "50,10", "30",
                "skyzbz", "ALL", "", "@list ALL");
            Assert.Contains("已镜像 1 个坐标注记图块", output);
            Assert.Contains("Block = \"坐标\"  Position = (10,10)  Rotation = 330", output);
            Assert.Contains("Block = \"坐标\"  Position = (50,10)  Rotation = 30", output);
        }

        [Fact]
        public void Sky2DownloadsAChangedFileFromTheFolderTheSignInStandInServes()
        {
            var up = Temp("up");
            Directory.CreateDirectory(Path.Combine(up, "UpList"));
            File.WriteAllText(Path.Combine(up, "UpList", "a.txt"), "new");
            File.WriteAllText(Path.Combine(up, "uplog.rtf"), @"{\rtf1\ansi 1.2.3 fixes}");
            var list = new UpServer.UpXML { upList = new List<UpServer.UpStruct> { new UpServer.UpStruct(Path.Combine(up, "UpList", "a.txt"), Path.Combine(up, "UpList") + "/") } };
            XmlIO<UpServer.UpXML>.ObjToXml(list, Path.Combine(up, "UpList.xml"));
            // the host's OSEnvironment.RunPath_Dir() (this process runs a shadow copy of the plug-in), where the update
            // check keeps its record and puts what it downloads (as SoftUpdate names them)
            var run = Path.GetDirectoryName(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "LanriNex.dll"));
            Action clean = () =>
            {
                foreach (var d in new[] { run + "freeway", run + "/UP_SYS" }) if (Directory.Exists(d)) Directory.Delete(d, true);
                File.Delete(run + "/UpTime.txt");
            };
            clean();
            try
            {
                AccountTests.WithServer((server, log) =>
                {
                    server.UpFolder = up;
                    // the check at start is not due until tomorrow: sky2's check is the one that downloads
                    var record = UpTimeLog.Read(run + "/UpTime.txt");
                    record.time = new Time(DateTime.Now.AddDays(1));
                    record.logUrl = server.Address + "up/uplog.rtf";
                    record.Save();
                    var output = HostRun.Script("@close", "sky2", "@wait 5000");
                    Assert.Contains("Up更新下载中...", output);
                    // the update window waits for its answer in the check's thread (SoftUpdate shows it with ShowDialog)
                    Assert.Contains("[dialog] Sollerex De Update", output);
                    Assert.Equal("new", File.ReadAllText(run + "freeway/a.txt"));
                    Assert.Contains("[up] /up/uplog.rtf", AccountTests.Log(log));
                });
            }
            finally { clean(); Directory.Delete(up, true); }
        }
    }
}
