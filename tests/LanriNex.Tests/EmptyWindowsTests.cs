using Xunit;

namespace LanriNex.Tests
{
    /// <summary>Windows that the plug-in opens from its own buttons and menus come up with their controls.</summary>
    public class EmptyWindowsTests
    {
        [Fact]
        public void ApportioningsCalcButtonShowsTheUpdateWindowWithItsTwoMessagePanels()
        {
            var output = HostRun.Script("LXFT", "@click button2", "@dump", "@close", "@close").Replace("\r", "");
            var window = output.Substring(output.IndexOf("[dialog] 网址"));
            Assert.Contains("  SkyPanel deletePanel \"\"\n  RichTextBox lblTip \"\"\n  SkyPanel keepZPanel \"\"\n  RichTextBox richTextBox1 \"\"\n", window);
        }

        [Fact]
        public void TheAppEditorsTreeMakesANewFolderAndRenamesIt()
        {
            // Right-click the app's folder (the tree's first row): 新建文件夹 asks for the name; the new folder is the next row.
            // 打开所在文件夹 on the app's folder then shows what it holds (the Explorer stand-in lists it).
            var output = PlatformTests.HostWithApp("", "@mouse ItemListView 60,20 right", "@item 编辑应用", "@wait 300",
                "@mouse typeTree 100,10 right", "@item 新建文件夹", "@set txtRet 新目录", "@click hhh2",
                "@mouse typeTree 100,50 right", "@item 重命名", "@set txtRet 改名", "@click hhh2",
                "@mouse typeTree 100,10 right", "@item 打开所在文件夹", "@wait 500").Replace("\r", "");
            Assert.Contains("[dialog] 输入框", output);
            var listed = output.Substring(output.IndexOf("[explorer] "));
            Assert.Contains("    改名\n", listed);
            Assert.DoesNotContain("新目录", listed);
        }
    }
}
