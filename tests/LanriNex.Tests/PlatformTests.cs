using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using CoreUI;
using RalvoDor;
using Xunit;

namespace LanriNex.Tests
{
    /// <summary>
    /// The palette's script-app platform: the app list (AppLauncherControl) loads the apps of the
    /// run folder's Ribbon and of the development folder through ScriptHost, a function runs from its item
    /// through its command, and the favourites tab follows what is added and removed.
    /// </summary>
    public class PlatformTests
    {
        [Fact]
        public void ShippedAppIsLoadedAndAScriptStartsItsFunctionByCommand()
        {
            var output = HostRun.Script("LXEXIT");
            Assert.Contains("加载应用：宗地工具", output);
            Assert.Contains("已退出登录", output);
        }

        /// <summary>The palette made once over a development folder holding a good app and one that does not compile.</summary>
        static class Palette
        {
            public static readonly string Dir = Path.Combine(Path.GetTempPath(), "lanrinex-apps-" + Guid.NewGuid().ToString("N"));
            public static readonly string Written = Path.Combine(Dir, "written.txt");
            static List<ItemBase> apps;

            // Made on first use, not in a type initializer: Mono's WinForms cannot open the display from one.
            public static List<ItemBase> Apps { get { if (apps == null) Make(); return apps; } }

            static void Make()
            {
                App("好应用", @"using RalvoDor;
public class 好应用 : 应用
{
    public static 好应用 实例;
    public static 记忆支持 记忆 { get { return null; } }
    public 好应用() { 产品_ = new 产品 { 产品名称 = ""好应用"" }; }
    public void 初始化() { 实例 = this; }
}
[功能组(功能名称 = ""写"")]
public class 写功能
{
    [功能(功能名称 = ""写文件"", 默认命令 = ""PLATFORMTESTWRITE"")]
    public void 写文件() { System.IO.File.WriteAllText(@""" + Written + @""", ""ok""); }
}");
                App("坏应用", "public class 坏应用 : RalvoDor.应用\n{\n    int n = \"x\";\n}");
                // The test runner copies LanriNex.dll alone to a folder of its own: the shipped app and the new-app templates go
                // beside it, as in the product.
                var bin = AppDomain.CurrentDomain.BaseDirectory;
                foreach (var file in new[] { "Ribbon", "Template" }.SelectMany(d => Directory.GetFiles(Path.Combine(bin, d), "*", SearchOption.AllDirectories)))
                {
                    var to = Path.Combine(Path.GetDirectoryName(typeof(CmdMain).Assembly.Location), file.Substring(bin.Length).TrimStart('/', '\\'));
                    Directory.CreateDirectory(Path.GetDirectoryName(to));
                    File.Copy(file, to, true);
                }
                var old = AppState.Engine.DevAppDir;
                AppState.Engine.DevAppDir = Dir;
                try
                {
                    // The plug-in's start makes the palette once; another palette made here lists the apps found now.
                    if (CmdMain.mainTool == null) new CmdMain().Initialize();
                    new LanveRix.MainTool();
                    apps = (List<ItemBase>)Launcher.GetType().GetField("itemList").GetValue(Launcher);
                }
                finally { AppState.Engine.DevAppDir = old; }
            }

            static void App(string name, string source)
            {
                Directory.CreateDirectory(Path.Combine(Dir, name));
                File.WriteAllText(Path.Combine(Dir, name, "插件配置.xml"), "<插件配置><应用名称>" + name + "</应用名称></插件配置>");
                File.WriteAllText(Path.Combine(Dir, name, "主程序.cs"), source);
            }

            public static object Launcher { get { return Internal("AppLauncher.AppLauncherControl").GetField("Instance").GetValue(null); } }
        }

        static Type Internal(string name) { return typeof(LanveRix.MainTool).Assembly.GetType(name, true); }

        static ItemBase Function(string app, string name)
        {
            return Palette.Apps.Single(a => a.Text == app).bodyPage.Items.Single(i => i.Text.StartsWith(name));
        }

        /// <summary>What the item's own handler does on a click (text "" runs it; the favourite button's text toggles it).</summary>
        static void Click(ItemBase item, string text)
        {
            var e = new SkyListView.EventDat(text == "" ? SkyListView.EventType.左键菜单项 : SkyListView.EventType.菜单按钮项, item.parPage, item, text);
            Internal("FavoritesMenu.FavoritesPageBuilder").GetMethod("HandleItemAction").Invoke(null, new object[] { e });
        }

        [Fact]
        public void DevelopmentAppsAreCompiledAndOneThatDoesNotCompileShowsRedWithItsErrors()
        {
            Assert.Equal(new[] { "坏应用", "好应用", "宗地工具" }, Palette.Apps.Select(a => a.Text).ToArray());
            Assert.Equal("写文件 [PLATFORMTESTWRITE]", Function("好应用", "写文件").Text);
            var shipped = Palette.Apps.Single(a => a.Text == "宗地工具").bodyPage.Items;
            Assert.Equal(new[] { "宗地图", "注记", "图层与属性", "分摊与构面", "坐标与输出", "账户", "网页" }, shipped.Select(g => g.Text).ToArray());
            Assert.Contains(shipped.Single(g => g.Text == "注记").bodyPage.Items, i => i.Text == "四至 [LXSZ]");

            var bad = Palette.Apps.Single(a => a.Text == "坏应用");
            Assert.Null(bad.bodyPage);
            Assert.Equal(200, bad.icoColor.r);
            Assert.Contains("加载失败，1 个错误：", bad.Remarks);
            Assert.Contains("CS0029", bad.Remarks);
        }

        [Fact]
        public void ClickingAFunctionRunsItThroughItsCommand()
        {
            File.Delete(Palette.Written);
            Click(Function("好应用", "写文件"), "");
            Assert.Equal("ok", File.ReadAllText(Palette.Written));
        }

        [Fact]
        public void AFavouriteAddedShowsOnTheFavouritesTabAndGoesWhenRemoved()
        {
            var item = Function("好应用", "写文件");
            var favourites = (SkyListView)Internal("ItemBrowser.ItemBrowserControl").GetField("listView").GetValue(
                Internal("ItemBrowser.ItemBrowserControl").GetField("CadMenuBuilder").GetValue(null));
            Click(item, "收藏");
            Assert.Contains("PLATFORMTESTWRITE", AppState.Favorites.Commands);
            Assert.True(item.IsDrawFavoritesFunction());
            Assert.Contains(favourites.page.Items, i => i.Text == item.Text);
            Click(item, "收藏");
            Assert.DoesNotContain("PLATFORMTESTWRITE", AppState.Favorites.Commands);
            Assert.DoesNotContain(favourites.page.Items, i => i.Text == item.Text);
        }
    

        [Fact]
        public void AChangedDevelopmentFolderIsSavedAndItsAppsListed()
        {
            var launcher = Palette.Launcher;
            var other = Path.Combine(Path.GetTempPath(), "lanrinex-apps-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(other, "别的应用"));
            foreach (var f in Directory.GetFiles(Path.Combine(Palette.Dir, "好应用")))
                File.WriteAllText(Path.Combine(other, "别的应用", Path.GetFileName(f)), File.ReadAllText(f).Replace("好应用", "别的应用").Replace("PLATFORMTESTWRITE", "PLATFORMTESTOTHER"));
            // The settings page of the development folder, saved as the user saves it.
            Action<string> change = dir =>
            {
                launcher.GetType().GetMethod("刷新", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(launcher, new object[] { true });
                var page = (ItemPage)launcher.GetType().GetField("NewAppPage").GetValue(null);
                page.Items.Single(i => i.field != null && i.field.Name == "工作目录").textBox.textBox1.Text = dir;
                Assert.True(page.SavePage());
            };
            Func<string[]> listed = () => ((List<ItemBase>)launcher.GetType().GetField("itemList").GetValue(launcher)).Select(a => a.Text).ToArray();
            var old = AppState.Engine.DevAppDir;
            try
            {
                change(other);
                Assert.Equal(other, AppState.Engine.DevAppDir);
                Assert.Equal(other, EngineConfig.Read().DevAppDir);
                Assert.Equal(new[] { "别的应用", "宗地工具" }, listed());
            }
            finally
            {
                // Back to the palette's own folder (as the other tests list it), then to the setting the run had.
                change(Palette.Dir);
                AppState.Engine.DevAppDir = old;
                AppState.Engine.Save();
                Directory.Delete(other, true);
            }
            Assert.DoesNotContain("别的应用", listed());
        }

        /// <summary>The host run on a development folder of its own (DevEP.xml beside it names the folder, and the page the list opens on).</summary>
        internal static string HostWithApp(string page, params string[] script)
        {
            return HostWithApp(page, TrialApp, script);
        }

        const string TrialApp = @"using RalvoDor;
public class 试用 : 应用
{
    public static 试用 实例;
    public static 记忆支持 记忆 { get { return null; } }
    public 试用() { 产品_ = new 产品 { 产品名称 = ""试用"" }; }
    public void 初始化() { 实例 = this; }
}
[功能组(功能名称 = ""组"")]
public class 组
{
    [功能(功能名称 = ""问好"", 默认命令 = ""PLATFORMTESTHI"", 相关网址 = ""http://127.0.0.1:9/help"")]
    public void 问好() { CadConsole.输出(""你好""); }
}";

        /// <summary>The same with the app 试用's own main source.</summary>
        internal static string HostWithApp(string page, string source, string[] script)
        {
            var dir = Path.Combine(Path.GetTempPath(), "lanrinex-apps-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(dir, "试用"));
            File.WriteAllText(Path.Combine(dir, "试用", "插件配置.xml"), "<插件配置 />");
            File.WriteAllText(Path.Combine(dir, "试用", "主程序.cs"), source);
            var settings = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DevEP.xml");
            var saved = File.Exists(settings) ? File.ReadAllText(settings) : null;
            File.WriteAllText(settings, "<EngineConfig><DevAppDir>" + dir + "</DevAppDir><expMainAppName>" + page + "</expMainAppName></EngineConfig>");
            try { return HostRun.Script(script) + (Directory.Exists(Path.Combine(dir, "试用")) ? "" : "[folder gone]"); }
            finally
            {
                if (saved == null) File.Delete(settings); else File.WriteAllText(settings, saved);
                try { Directory.Delete(dir, true); } catch { }
            }
        }

        [Fact]
        public void AnAppsMenuOpensItsConfigInTheFolderAndDeletesIt()
        {
            // the app's product name is not its folder's name
            var output = HostWithApp("", TrialApp.Replace("产品名称 = \"试用\"", "产品名称 = \"试用版\""),
                new[] { "@mouse ItemListView 60,20 right", "@item 打开配置文件", "@mouse ItemListView 60,20 right", "@item 删除应用" });
            Assert.Contains("  > 插件配置.xml", output);
            Assert.Contains("[message] 提示: 确定删除应用目录", output);
            // The list is made again without the app.
            var after = output.Substring(output.IndexOf("[message]"));
            Assert.Contains("加载应用：宗地工具", after);
            Assert.DoesNotContain("加载应用：试用", after);
            Assert.Contains("[folder gone]", output);
        }

        [Fact]
        public void TheAppEditorSavesAnEditedSourceAndListsItsCompileErrors()
        {
            // The editor opens the app's main source; an edit marks its tab, F5 saves it and compiles the app.
            var output = HostWithApp("", "@mouse ItemListView 60,20 right", "@item 编辑应用", "@dump",
                "@set Editor using RalvoDor;\\npublic class 试用 : 应用\\n{\\n    int n = \"x\";\\n}", "@key F5", "@rows errorList", "@dump");
            Assert.Contains("CodeEditorPanel SourceCodeForm \"主程序.cs\"", output);
            Assert.Contains("  主程序.cs | 4 | 13 | error CS0029:", output);
            Assert.Contains("ListView errorList \"\"\n", output.Substring(output.IndexOf("主程序.cs | 4")));
        }

        [Fact]
        public void AFunctionsHelpButtonOpensItsLink()
        {
            // The list opens on the app's page (the page shown last); the 帮助 button at the right of the function's row. No browser here.
            var output = HostWithApp("试用", "@mouse ItemListView 275,89", "@dump");
            Assert.Contains("无法打开网址，已复制到剪贴板：http://127.0.0.1:9/help", output);
        }

        [Fact]
        public void TheWebPageViewOpensOnTheAddressTyped()
        {
            var output = HostRun.Script("LXWEB", "http://127.0.0.1:9/index.html", "@wait 300", "@dump", "@close");
            Assert.Contains("  LinkLabel  \"http://127.0.0.1:9/index.html\"", output);
            Assert.Contains("[closed] 阜外工业设计平台  --  浏览器组件", output);
        }

        [Fact]
        public void TheCadMenusStartItemRunsItsCommand()
        {
            var output = HostRun.Script("@menu", "LXCAD");
            Assert.Contains("启动 [LXCAD] = LXCAD", output);
            Assert.DoesNotContain("Unknown command", output);
        }
    }
}
