using System.Text.RegularExpressions;
using Xunit;

namespace LanriNex.Tests
{
    /// <summary>
    /// The plug-in's start (CmdMain.Initialize and its palette) and CmdMain's commands, run through the host
    /// as a user would. Each run ends with CmdMain.Terminate, which kills the host: HostRun still reads the
    /// whole output, so every test here also shows that Terminate ends the host after the script.
    /// </summary>
    public class WindowsTests
    {
        // CmdMain is out of the build until the members listed in the skip text land (see the report of the
        // windows part); remove the skip then.
        const string NeedsStart = "CmdMain is out of the build: needs MenuDat(title, cmd, parent, isLine), asmHelpOp(dll, xml, name, text) and the AutoCAD stand-in's Internal.Utils.AddCommand";

        [Fact]
        public void StartPrintsItsLoadLineAndShowsThePaletteTabs()
        {
            var output = HostRun.Script("@close", "@dump");
            Assert.Matches(@"LanriNex 1\.0 加载完成，用时 [\d.]+ 秒", output);
            // Carriage returns are stripped so the "\n" match holds on Windows line endings.
            Assert.Contains("GroupBox  \"LanriNex\"\n", output.Replace("\r", ""));
            foreach (var tab in new[] { "应用", "收藏", "图层", "登录" })
                Assert.Contains("\"" + tab + "\"", output);
        }

        [Fact]
        public void SkyHidesThePaletteAndShowsItAgain()
        {
            // The dump sits between the two sky calls, so it sees the hidden palette.
            var output = HostRun.Script("sky", "@close", "@dump", "sky").Replace("\r", "");
            Assert.Contains("工具面板已关闭，输入命令 sky 可再次打开", output);
            Assert.Contains("GroupBox  \"LanriNex\" (hidden)", output);
        }

        [Fact]
        public void Sky1OpensThePluginSettings()
        {
            var output = HostRun.Script("sky1", "@dump");
            Assert.Contains("[dialog] 插件设置", output);
            Assert.Contains("显示工具面板", output);
        }

        [Fact]
        public void Sky2ReportsThatTheUpdateListCannotBeHadWithoutAServer()
        {
            // The wait gives the update check time to fail and print its message.
            var output = HostRun.Script("sky2", "@wait 3000");
            Assert.Contains("正在检查更新...", output);
            Assert.Contains("获取更新列表失败，请检查网络！", output);
        }

        [Fact]
        public void Sky3ShowsTheUpdateLog()
        {
            Assert.Contains("[closed] Sollerex De Update", HostRun.Script("sky3", "@close"));
        }

        [Fact]
        public void Sky4ShowsTheNoticeFileBesideThePlugin()
        {
            var output = HostRun.Script("sky4", "@dump");
            Assert.Contains("[dialog] 公告与支持", output);
            Assert.Contains("欢迎使用 LanriNex", output);
        }

        [Fact]
        public void SkyzbzCountsOnlyTaggedBlocks()
        {
            var output = HostRun.Script("PLINE", "0,0", "10,0", "10,10", "", "skyzbz", "ALL", "");
            // A plain polyline is no tagged block, so the count stays 0.
            Assert.Contains("已镜像 0 个坐标注记图块", output);
        }

        [Fact]
        public void SkyidKeepsTheIdItGaveTheFirstTime()
        {
            var output = HostRun.Script("PLINE", "0,0", "10,0", "", "skyid", "L", "skyid", "L");
            var ids = Regex.Matches(output, @"对象ID：([0-9a-f-]{36})");
            Assert.Equal(2, ids.Count);
            // Both runs tag the same object, so the second skyid must reuse the first id, not make
            // a new one.
            Assert.Equal(ids[0].Groups[1].Value, ids[1].Groups[1].Value);
        }

        [Fact]
        public void SkycadWithNothingQueuedDoesNothing()
        {
            var output = HostRun.Script("skycad_", "test");
            Assert.DoesNotContain("Exception", output);
            Assert.Contains("Unable to read drawing file", output);
        }

        [Fact]
        public void TsRefreshesTheLoginTab()
        {
            Assert.Contains("PhoneLoginView PhoneLoginView \"登录\"", HostRun.Script("ts", "@close", "@dump"));
        }

        [Fact]
        public void TttDrawsOneClosedPolylineByJig()
        {
            var output = HostRun.Script("ttt", "0,0", "5,5", "skyzbz", "ALL", "");
            Assert.Contains("指定对角点", output);
            // "1 found" shows the jig added exactly one entity.
            Assert.Contains("1 found", output);
        }

        [Fact]
        public void TestSaysWhenItsDrawingCannotBeRead()
        {
            Assert.Contains("Example: Unable to read drawing file.", HostRun.Script("test"));
        }

        [Fact]
        public void HoverOverAParcelShowsItsTypeLayerAreaAndAttributes()
        {
            // The second rectangle is 60 by 40, so its area is 2400; the hover at 230,40 lies on
            // its top edge, and skyid "L" tags that last polyline.
            var output = HostRun.Script("PLINE", "0,0", "100,0", "100,50", "0,50", "C", "PLINE", "200,0", "260,0", "260,40", "200,40", "C",
                "skyid", "L", "@hover 230,40", "@wait 1000", "@dump").Replace("\r", "");
            var id = Regex.Match(output, @"对象ID：([0-9a-f-]{36})").Groups[1].Value;
            // LastIndexOf picks the tooltip's Label from the dump that follows the hover.
            var tip = output.Substring(output.LastIndexOf("Label"));
            Assert.Contains("聚合线（闭合、0）", tip);
            Assert.Contains("2400平方米", tip);
            Assert.Contains("顶点数：4个", tip);
            // The tooltip's GUID must equal the id skyid printed.
            Assert.Contains(".GUID " + id, tip);
        }
    }
}
