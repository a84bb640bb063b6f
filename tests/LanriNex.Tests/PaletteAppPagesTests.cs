using System;
using System.IO;
using Xunit;

namespace LanriNex.Tests
{
    /// <summary>
    /// The palette's app pages, through the host over a development folder holding the app 试用
    /// (PlatformTests.HostWithApp; its function 问好 prints 你好). The list draws its own rows: on the main page a
    /// row is 38 px high from the top; an app's page has a 32 px title (its back button at the left) above
    /// the group row and the function row (70 to 108).
    /// </summary>
    public class PaletteAppPagesTests
    {
        [Fact]
        public void AnAppsRowOpensItsFunctionsOneRunsAndTheBackButtonReturnsToTheList()
        {
            // After the back button, the app's own row (right-click: its menu) is on the list again.
            var output = PlatformTests.HostWithApp("", "@close", "@mouse ItemListView 60,20", "@wait 800", "@mouse ItemListView 60,89",
                "@mouse ItemListView 15,15", "@wait 800", "@mouse ItemListView 60,20 right", "@item 打开配置文件");
            Assert.Contains("你好", output.Substring(output.IndexOf("[closed]")));
            Assert.Contains("  > 插件配置.xml", output);
            Assert.DoesNotContain("[no menu item", output);
        }

        [Fact]
        public void CtrlAndTheSettingsItemOpenTheNewAppPageWhoseSaveListsTheNewAppWithItsFunction()
        {
            // Ctrl held while the plug-in loads adds the settings item on top, its 设置 button at the right; the page's
            // first row is the app's name, its last the submit button. The new app (from the template) comes first.
            var output = PlatformTests.HostWithApp("", "@hold ControlKey", "@close", "@hold", "@mouse ItemListView 240,20", "@wait 800",
                "@mouse ItemListView 60,50", "@type HelpTextBox 新应用", "@mouse ItemListView 250,370", "@wait 800",
                "@mouse ItemListView 60,20", "@wait 800", "@mouse ItemListView 60,89");
            var saved = output.IndexOf("加载应用：新应用");
            Assert.True(saved > 0, output);
            Assert.Contains("你好", output.Substring(saved));
        }

        [Fact]
        public void RightClickingAFavouriteOnTheFavouritesTabRemovesIt()
        {
            // The list opens on 试用's page; its function is added from its menu, then removed on the 收藏 tab.
            var file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "系统配置", "FavoritesConfig.xml");
            var saved = File.Exists(file) ? File.ReadAllText(file) : null;
            try
            {
                var output = PlatformTests.HostWithApp("试用", "@close", "@mouse ItemListView 60,89 right", "@item 收藏", "@mouse TabConX 85,10", "@wait 500",
                    "@mouse ItemListView 60,20 right", "@item 取消收藏", "@mouse ItemListView 60,20 right", "@item 取消收藏");
                // The second right-click finds no favourite there, so no menu.
                Assert.Single(output.Split('\n'), l => l.Contains("[no menu item 取消收藏]"));
                Assert.DoesNotContain("PLATFORMTESTHI", File.ReadAllText(file));
            }
            finally
            {
                if (saved == null) File.Delete(file); else File.WriteAllText(file, saved);
            }
        }
    }
}
