/*
 * Builds a docked list of extension apps. On construction it scans the development folder and the
 * Ribbon folder under the run path, wraps each app found in a ScriptHost, feeds their commands
 * into a static menu tree for the host menus, and hands a root page to ItemListView. List-view
 * events then lead to context menus, an error bubble, creating a new app from template files, or a
 * login-then-buy dialog. Page switches store the open app's name in AppState.Engine, and the
 * constructor reopens that page on the next start. A background thread fetches subscription text
 * and writes it onto the items on the UI thread.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Runtime.InteropServices;
using System.IO;
using System.Windows.Forms;
using CoreSYS;
using SkyLoader;

namespace AppLauncher
{
    /// <summary>
    /// 扩展应用列表用户控件
    /// </summary> 
    internal class AppLauncherControl : UserControl
    {
        //构造函数
        public AppLauncherControl()
        {
            // ItemListView is created inside InitializeComponent, so this call must come before
            // init and the event hookups below.
            InitializeComponent();
            Instance = this;
            // The handlers are attached only after init, so anything init raises synchronously
            // does not reach 页面切换 or OnListViewEvent.
            this.ItemListView.init(才设置ObjectMainArrayDataBase并且初始化界面());
            this.ItemListView.EventPageChange += 页面切换;
            this.ItemListView.EventListView += OnListViewEvent;
            // 页面切换 stores "" when the root page is shown, so an empty name means nothing needs
            // reopening.
            if (LanriNex.AppState.Engine.expMainAppName == "")
                return;
            // Reopens the first app page whose title equals the saved name. Items without a body
            // page, such as apps that failed to load, are skipped.
            foreach (RalvoDor.ItemBase kk in this.ItemListView.mainPage.Items)
            {
                if (kk.bodyPage == null)
                    continue;
                if (kk.bodyPage.Text == LanriNex.AppState.Engine.expMainAppName)
                {
                    this.ItemListView.GotoPage(kk.bodyPage);
                    return;
                }
            }
        }
        /// <summary>
        /// Set by each constructor run, so it refers to the most recently built control.
        /// </summary>
        public static AppLauncherControl Instance;
        /// <summary>
        /// Development-settings page built by 刷新; 更改开发路径 closes it after the new path is saved.
        /// </summary>
        public static RalvoDor.ItemPage NewAppPage;
        /// <summary>
        /// Root page, rebuilt on each reload. Item 0 may be the Ctrl-only text entry that
        /// OnListViewEvent detects by position.
        /// </summary>
        private RalvoDor.ItemPage 总菜单;
        /// <summary>
        /// One item per loaded app, with its ScriptHost in tag. OnCommercialInfo reads it on the UI
        /// thread.
        /// </summary>
        public List<RalvoDor.ItemBase> itemList;
        private ThreadOp updateThread;
        /// <summary>
        /// Static and filled only once by BuildMenuTree. Nothing in this class clears it, so once
        /// it holds anything, later rebuilds are skipped.
        /// </summary>
        private static List<LanriNex.Engine.Exp.MenuDat> cadMenus;
        /// <summary>
        /// Last list event that was not aimed at the root text entry. The app context-menu handlers
        /// read its item.
        /// </summary>
        private CoreUI.SkyListView.EventDat lastEvent;
        /// <summary>
        /// Command item right-clicked last; read by the add and remove favorite handlers.
        /// </summary>
        private ScriptMenus.MenuCommand selectedCommand;
        private System.ComponentModel.IContainer components;
        public CoreUI.SkyListView ItemListView;
        private ContextMenuStrip appContextMenu;
        private ToolStripMenuItem showFormMenuItem;
        private ToolStripMenuItem openConfigMenuItem;
        private ToolStripMenuItem deleteAppMenuItem;
        private ToolStripSeparator separator2;
        private ToolStripMenuItem hiddenMenuItem;
        private ToolStripSeparator separator1;
        private ContextMenuStrip extraContextMenu;
        private ToolStripMenuItem extraMenuItem;
        private ContextMenuStrip commandContextMenu;
        private ToolStripMenuItem addFavoriteMenuItem;
        private ToolStripMenuItem removeFavoriteMenuItem;

        /// <summary>
        /// Flattens the commands of every app into one list, ordered by app, then page, then
        /// function. Apps whose host has HasError set are left out. Each item's tag is cast to
        /// ScriptHost, so itemList must hold app items only.
        /// </summary>
        public List<ScriptMenus.MenuCommand> CollectExpItems()
        {
            List<ScriptMenus.MenuCommand> temCmds = new List<ScriptMenus.MenuCommand>();
            List<RalvoDor.ItemBase> itembases = itemList;
            for(int i=0;i< itembases.Count; i++)
            {
                ScriptHost menu = itembases[i].tag as ScriptHost;
                if (menu.HasError)
                    continue;
                for(int k=0; k< menu.LoadContext.Items.Count; k++)
                {
                    FavoritesMenu.FavoritesPageBuilder serMenu = menu.LoadContext.Items[k];
                    for(int j=0; j< serMenu.Functions.Count; j++)
                    {
                        ScriptMenus.MenuCommand ps = serMenu.Functions[j];
                        temCmds.Add(ps);
                    }
                }
            }
            return temCmds;
        }
        /// <summary>
        /// 加载扩展应用并生成主页面
        /// </summary>
        private RalvoDor.ItemPage 才设置ObjectMainArrayDataBase并且初始化界面()
        {
            // Each call builds a fresh root page. The loader runs again after a dev-path change,
            // app creation and app deletion.
            总菜单 = new RalvoDor.ItemPage("");
            itemList = LoadApps();
            // This is called on every reload, but BuildMenuTree fills the static menu only on its
            // first call. Apps added later therefore show in the list but not in the menu tree.
            RefreshAppMenu(itemList);
            // Holding Ctrl while the page is built puts a text entry at index 0 with the buttons
            // "设置|高级". OnListViewEvent recognises it by index and item type.
            if ((Control.ModifierKeys & (Keys.Control)) == (Keys.Control))
            {
                RalvoDor.ItemBase p1 = new RalvoDor.ItemBase(IconText(61543) + "HTML页面设计工具" + IconText(61459) + "开放HTML接口，调用扩展内部功能", "", RalvoDor.ItemType.文本);
                p1.MenuButtionText = "设置|高级";
                总菜单.Items.Add(p1);
            }
            // Without Ctrl, the first app sits at index 0, and its navigation type fails the
            // text-type check in OnListViewEvent.
            总菜单.Items.AddRange(itemList);
            // Every reload starts another update thread and overwrites the reference held in
            // updateThread.
            StartUpdateThread();
            return 总菜单;
        }
        /// <summary>
        /// Casts the code to a char, so only codes below 65536 fit; the result is a one-character
        /// string.
        /// </summary>
        private string IconText(int code)
        {
            char ch = (char)code;
            return ch.ToString();
        }
        /// <summary>
        /// 页面切换事件
        /// </summary>
        /// <param name="page">原页面</param>
        /// <param name="page1">目标页面</param>
        private void 页面切换(RalvoDor.ItemPage page, RalvoDor.ItemPage page1)
        {
            // Saves at once which page is open: "" for the root, otherwise the target page's Text.
            // The constructor later uses this to restore the page.
            if (page1 == this.ItemListView.mainPage)
                LanriNex.AppState.Engine.expMainAppName = "";
            else
                LanriNex.AppState.Engine.expMainAppName = page1.Text;
            LanriNex.AppState.Engine.Save();
            // Leaving the root hides every app's form, and returning to it shows them again. Items
            // without a tag are skipped. If both pages are the root, the forms are hidden and then
            // shown.
            if (page == this.ItemListView.mainPage)
            {
                foreach (RalvoDor.ItemBase kk in page.Items)
                {
                    if (kk.tag == null)
                        continue;
                    (kk.tag as ScriptHost).SetFormVisible(false);
                }
            }
            if (page1 == this.ItemListView.mainPage)
            {
                foreach (RalvoDor.ItemBase kk in page1.Items)
                {
                    if (kk.tag == null)
                        continue;
                    (kk.tag as ScriptHost).SetFormVisible(true);
                }
            }
        }
        /// <summary>
        /// 加载插件开发环境设置页面
        /// </summary>
        /// <param name="isRef">是否以该页面重新初始化列表</param>
        private void 刷新(bool isRef=true)
        {
            // The working folder defaults to a string-table path and is replaced by the saved
            // DevAppDir only when that folder exists on disk.
            LanriNex.设置插件开发环境 kkk = new LanriNex.设置插件开发环境();
            kkk.工作目录 = Resources2.StringTable.GetString2(32450);
            if (Directory.Exists(LanriNex.AppState.Engine.DevAppDir))
                kkk.工作目录 = LanriNex.AppState.Engine.DevAppDir; 
            NewAppPage =RalvoDor.AttributeOp.GetPage(kkk);
            // When true, init makes the settings page the new root. When false, NextPage pushes it
            // on top, which is how OnListViewEvent opens it.
            if (isRef)
                this.ItemListView.init(NewAppPage);
            else
                this.ItemListView.NextPage(NewAppPage);
            // Saving the page runs 更改开发路径, which replaces the root list.
            NewAppPage.PageSaveEvent += 更改开发路径;
        }
        private bool 更改开发路径(RalvoDor.ItemPage a, object b)
        {

            // The path is stored without checking it. A folder that does not exist simply gives no
            // dev apps, because GetDevAppDirs returns an empty list for it.
            LanriNex.设置插件开发环境 dat = b as LanriNex.设置插件开发环境;
            LanriNex.AppState.Engine.DevAppDir = dat.工作目录;
            LanriNex.AppState.Engine.Save();
            NewAppPage.CloseCon();
            this.ItemListView.init(才设置ObjectMainArrayDataBase并且初始化界面());
            return true;
        }
        /// <summary>
        /// The rank is the index of the first of four string-table keys that the path contains, or
        /// 4 if it contains none. Example: a path containing the second and third keys gets rank 1.
        /// </summary>
        private int GetSortRank(string path)
        {
            List<string> keys = new List<string>();
            keys.Add(Resources2.StringTable.GetString2(32488));
            keys.Add(Resources2.StringTable.GetString2(32502));
            keys.Add(Resources2.StringTable.GetString2(32516));
            keys.Add(Resources2.StringTable.GetString2(32528));
            for (int i = 0; i < keys.Count; i++)
            {
                if (path.Contains(keys[i]))
                    return i;
            }
            return keys.Count;
        }
        /// <summary>
        /// True when a has a larger rank number than b. It is passed to SortSky as the predicate
        /// that orders the Ribbon config files.
        /// </summary>
        private bool CompareByRank(string a, string b)
        {
            return GetSortRank(a) > GetSortRank(b);
        }
        /// <summary>
        /// Dev apps come first, in folder-name order, followed by Ribbon apps ordered by rank. Any
        /// app whose name is in noApps is skipped, and every loaded name is printed to the console.
        /// </summary>
        private List<RalvoDor.ItemBase> LoadApps()
        {
            List<RalvoDor.ItemBase> items = new List<RalvoDor.ItemBase>();
            List<string> devDirs = GetDevAppDirs();
            for (int i = 0; i < devDirs.Count; i++)
            {
                // A dev app's name is its folder's name; a Ribbon app's name is the name of the
                // folder holding its config xml. noApps is matched by exact string comparison.
                string appName = OSEnvironment.GetDirName(devDirs[i]);
                if (LanriNex.AppState.Engine.noApps.Count(t => t == appName) == 0)
                {
                    RalvoDor.CadConsole.Print(Resources2.StringTable.GetString2(32546) + appName, new object[0]);
                    items.Add(CreateAppItem(devDirs[i], true));
                }
            }
            List<string> ribbonFiles = GetRibbonConfigFiles();
            LinqExp.SortSky<string>(ribbonFiles, new LinqExp.SortPredicate<string>(CompareByRank));
            for (int i = 0; i < ribbonFiles.Count; i++)
            {
                string appName = OSEnvironment.GetDirName(OSEnvironment.GetDir(ribbonFiles[i]));
                if (LanriNex.AppState.Engine.noApps.Count(t => t == appName) == 0)
                {
                    RalvoDor.CadConsole.Print(Resources2.StringTable.GetString2(32546) + appName, new object[0]);
                    items.Add(CreateAppItem(ribbonFiles[i], false));
                }
            }
            return items;
        }
        private string GetConfigPath()
        {
            // The config file in the folder of the app from the last list event; only development
            // apps, whose SourcePath is their folder, get the menu that asks for it.
            return (lastEvent.item.tag as ScriptHost).SourcePath + "\\插件配置.xml";
        }
        /// <summary>
        /// Reacts only to left clicks: the forward button on any page buys the page's title, and a
        /// menu button on the root buys the item's text. It returns true once ShowBuyForm is
        /// called, even if the login is then cancelled.
        /// </summary>
        private bool HandleBuyClick(CoreUI.SkyListView.EventDat a)
        {
            if (a.MouseButtion != MouseButtons.Left)
                return false;
            if (a.type == CoreUI.SkyListView.EventType.前进按钮)
            {
                ShowBuyForm(a.page.Text);
                return true;
            }
            if (a.type == CoreUI.SkyListView.EventType.菜单按钮项 && a.page == this.ItemListView.mainPage)
            {
                ShowBuyForm(a.item.Text);
                return true;
            }
            return false;
        }
        public void ShowBuyForm(string name)//未登录时先登录，再打开购买窗口
        {
            // After the login dialog closes, the login state is checked again, and the buy form
            // opens only if the login succeeded.
            if (!LanriNex.AppState.login.是否登录成功)
            {
                new LoginForms.LoginForm().ShowDialog();
                if (!LanriNex.AppState.login.是否登录成功)
                    return;
            }
            new Shop.BuyForm(name).ShowDialog(this);
        }

        private void OnListViewEvent(CoreUI.SkyListView.EventDat a)
        {
            // Handles the root's Ctrl text entry. 设置 opens the new-app form, 高级 pushes the dev
            // settings page, and anything else goes to buy handling. lastEvent is not updated for
            // this entry.
            if (总菜单.Items.Count >= 1 && a.item == 总菜单.Items[0] && a.item.type == RalvoDor.ItemType.文本)
            {
                if (a.text.Contains("设置"))
                {
                    RalvoDor.ItemPage itemPage = RalvoDor.AttributeOp.GetPage(new LanriNex.应用基本信息());
                    itemPage.PageSaveEvent += CreateNewApp;
                    this.ItemListView.NextPage(itemPage);
                    return;
                }
                if (a.text.Contains("高级"))
                {
                    刷新(false);
                    return;
                }
                HandleBuyClick(a);
                return;
            }
            // Stored before any menu is shown, because the menu click handlers fire later and read
            // the app from lastEvent.
            lastEvent = a;
            if (lastEvent.item != null && lastEvent.item.tag is ScriptHost)
            {
                ScriptHost host = lastEvent.item.tag as ScriptHost;
                // A right click on a CompileOnLoad app opens the app menu 5 px below the cursor.
                // Otherwise, if the app failed to load, its Remarks from CreateAppItem are shown
                // in a bubble. A left click only matters for apps that failed to load.
                if (a.type == CoreUI.SkyListView.EventType.右键菜单项)
                {
                    if (host.CompileOnLoad)
                        appContextMenu.Show(Control.MousePosition.X, Control.MousePosition.Y + 5);
                    else if (host.HasError)
                        RalvoDor.UiHelper.qpk气泡框(Resources2.StringTable.GetString2(32774), lastEvent.item.Remarks);
                }
                else if (a.type == CoreUI.SkyListView.EventType.左键菜单项 && host.HasError)
                {
                    if (host.CompileOnLoad)
                        appContextMenu.Show(Control.MousePosition.X, Control.MousePosition.Y + 5);
                    else
                        RalvoDor.UiHelper.qpk气泡框(Resources2.StringTable.GetString2(32774), lastEvent.item.Remarks);
                }
            }
            // A right click on a command item remembers that command and opens the favorites menu.
            if (lastEvent != null && lastEvent.item != null && lastEvent.item.tag is ScriptMenus.MenuCommand && a.type == CoreUI.SkyListView.EventType.右键菜单项)
            {
                selectedCommand = lastEvent.item.tag as ScriptMenus.MenuCommand;
                commandContextMenu.Show(Control.MousePosition.X, Control.MousePosition.Y + 5);
            }
            // Every event outside the Ctrl entry also goes here, but only left-click
            // forward-button and root menu-button events open the buy form.
            HandleBuyClick(a);
        }
        private void AddFavorite_Click(object a, EventArgs b)
        {
            if (selectedCommand == null)
                return;
            // Favorites are stored by default command string. A command already present is not
            // added again, and nothing is saved in that case.
            string cmd = selectedCommand.Feature.默认命令;
            if (LanriNex.AppState.Favorites.Commands.Count(t => t == cmd) != 0)
                return;
            LanriNex.AppState.Favorites.Commands.Add(cmd);
            LanriNex.AppState.Favorites.Save();
            ItemBrowser.ItemBrowserControl.CadMenuBuilder.list();
        }
        private void RemoveFavorite_Click(object a, EventArgs b)
        {
            if (selectedCommand == null)
                return;
            string cmd = selectedCommand.Feature.默认命令;
            // Removal is saved and the browser menu rebuilt, even when the command was not in the
            // list.
            LanriNex.AppState.Favorites.Commands.Remove(cmd);
            LanriNex.AppState.Favorites.Save();
            ItemBrowser.ItemBrowserControl.CadMenuBuilder.list();
        }
        /// <summary>
        /// 按模板创建新的扩展应用
        /// </summary>
        private bool CreateNewApp(RalvoDor.ItemPage a, object b)
        {
            // A name equal to an existing dev folder name without its extension is rejected. A tip
            // is shown at the first field, and returning false keeps the form open.
            LanriNex.应用基本信息 dat = b as LanriNex.应用基本信息;
            if (GetDevAppDirs().Count(t => OSEnvironment.GetDirNameNoKZM(t) == dat.应用名称) != 0)
            {
                Steep.SteepShowhd(a.Items[0].textBox.textBox1, Resources2.StringTable.GetString2(32784));
                return false;
            }
            // The fallback path is assigned but not saved here.
            if (!Directory.Exists(LanriNex.AppState.Engine.DevAppDir))
                LanriNex.AppState.Engine.DevAppDir = Resources2.StringTable.GetString2(32450);
            // The new folder is the dev folder plus a string-table separator plus the app name. If
            // CreateDirectory fails, a tip is shown and false keeps the form open.
            string appDir = LanriNex.AppState.Engine.DevAppDir + Resources2.StringTable.GetString2(32760) + dat.应用名称;
            if (!OSEnvironment.CreateDirectory(appDir))
            {
                Steep.SteepShowhd(a.Items[0].textBox.textBox1, Resources2.StringTable.GetString2(32814));
                return false;
            }
            // Three template files from the run folder are copied into the new app. The first gets
            // the app name, the second gets six form fields, and the third is copied unchanged.
            // Each reader is closed before its text is written.
            TextFileOp reader = new TextFileOp(OSEnvironment.RunPath_Dir() + Resources2.StringTable.GetString2(32864), false);
            string text = (string)reader.ReadAll();
            reader.Close();
            TextFileOp writer = new TextFileOp(appDir + Resources2.StringTable.GetString2(32958), true);
            text = text.Replace(Resources2.StringTable.GetString2(32978), dat.应用名称);
            writer.Write(text, false);
            writer.Close();
            reader = new TextFileOp(OSEnvironment.RunPath_Dir() + Resources2.StringTable.GetString2(32992), false);
            text = (string)reader.ReadAll();
            reader.Close();
            text = text.Replace(Resources2.StringTable.GetString2(33062), dat.应用名称);
            text = text.Replace(Resources2.StringTable.GetString2(33080), dat.关键字);
            text = text.Replace(Resources2.StringTable.GetString2(33096), dat.应用介绍);
            text = text.Replace(Resources2.StringTable.GetString2(33114), dat.官网);
            text = text.Replace(Resources2.StringTable.GetString2(33128), dat.开发商);
            text = text.Replace(Resources2.StringTable.GetString2(33144), dat.联系方式);
            writer = new TextFileOp(appDir + Resources2.StringTable.GetString2(33162), true);
            writer.Write(text, false);
            writer.Close();
            reader = new TextFileOp(OSEnvironment.RunPath_Dir() + Resources2.StringTable.GetString2(33188), false);
            text = (string)reader.ReadAll();
            reader.Close();
            writer = new TextFileOp(appDir + Resources2.StringTable.GetString2(33284), true);
            writer.Write(text, false);
            writer.Close();
            // The form is closed and marked for deletion, then the root is rebuilt and shown.
            // GetDevAppDirs lists the new folder only if one of the written files has an xml
            // extension.
            a.CloseCon();
            a.isDelCon = true;
            this.ItemListView.mainPage = 才设置ObjectMainArrayDataBase并且初始化界面();
            this.ItemListView.BackPage(this.ItemListView.mainPage);
            return true;
        }
        private void ShowForm_Click(object a, EventArgs b)
        {
            (lastEvent.item.tag as ScriptHost).ShowForm();
        }
        private void OpenConfig_Click(object a, EventArgs b)
        {
            OSEnvironment.OpenFileBrow(GetConfigPath());
        }
        private void DeleteApp_Click(object a, EventArgs b)
        {
            // Asks for confirmation with text built from the config path. If confirmed, the app's
            // whole folder goes to the trash and the list is rebuilt.
            if (!OSEnvironment.ShowBox(string.Format(Resources2.StringTable.GetString2(33312), OSEnvironment.GetDirNameNoKZM(GetConfigPath()), OSEnvironment.GetDir(GetConfigPath())), Resources2.StringTable.GetString2(3214)))
                return;
            OSEnvironment.DeleteFileToTrash(OSEnvironment.GetDir(GetConfigPath()));
            this.ItemListView.init(才设置ObjectMainArrayDataBase并且初始化界面());
            this.ItemListView.Refresh();
        }
        private void Hidden_Click(object a, EventArgs b)
        {
        }
        /// <summary>
        /// 释放对象
        /// </summary>
        /// <param name="a"></param>
        protected override void Dispose(bool a)
        {
            // components is disposed only when disposing is true; base disposal always runs.
            if (a)
            {
                if (components != null) components.Dispose();
            }
            base.Dispose(a);
        }
        /// <summary>
        /// Builds one navigation item per app. The item's title starts as the folder name and its
        /// tag holds the ScriptHost.
        /// </summary>
        private RalvoDor.ItemBase CreateAppItem(string sourceFile, bool isExef)
        {
            string fileName = OSEnvironment.GetDirName(sourceFile);
            if(!isExef)
                fileName = OSEnvironment.GetDirName(OSEnvironment.GetDir(sourceFile));
            RalvoDor.ItemBase NewKey = new RalvoDor.ItemBase(fileName, RalvoDor.ItemType.导航, 0, "");
            // The expanded state is stored in expNames as Text plus "1", for example "Foo1" for
            // "Foo". Expanding adds the entry, collapsing removes it, and each change is saved.
            // Text is read when the delegate runs, after the rename at 427.
            NewKey.ExpFun = delegate (bool isExp)
              {
                  if (isExp)
                  {
                      LanriNex.AppState.Engine.expNames.Add(NewKey.Text + 1.ToString());
                  }
                  else
                  {
                      LanriNex.AppState.Engine.expNames.Remove(NewKey.Text + 1.ToString());
                  }
                  LanriNex.AppState.Engine.Save();
              };
            NewKey.ico = CoreUI.FontAwesome.CtoT(61966);
            #region 读取文件
            ScriptHost exec = ScriptHost.FindByPath(sourceFile);
            List<ItemModel.ItemRecord> temCmds = new List<ItemModel.ItemRecord>();
            int index = 0;
            // A cached host is reused only when it has no error. The error branch below therefore
            // only ever sees a freshly loaded host, whose record count becomes index.
            if (exec == null || exec.HasError)
            {
                exec = new ScriptHost(sourceFile, isExef);
                temCmds = exec.LoadAssemblies();
                index = temCmds.Count;
            }
            NewKey.tag = exec;
            #endregion
            if (exec.HasError)
            {
                // A failed app gets a red icon and a remark listing the count and the labels of
                // the loaded records. It gets no body page, so page restore skips it.
                NewKey.icoColor = new CoreUI.ARGB(200, 0, 0);
                NewKey.Remarks = string.Format(Resources2.StringTable.GetString2(32682), index, RalvoDor.SkyExtensions.ToText<ItemModel.ItemRecord>(temCmds, t => t.Label, Resources2.StringTable.GetString2(2714)));
            }
            else
            {
                // A loaded app gets its body page, product name, icon folder and icon file from
                // the host's LoadContext.
                NewKey.bodyPage = exec.LoadContext.BuildPage(exec.LoadContext.App.环境_.插件目录, null);
                NewKey.Text = exec.LoadContext.App.产品_.产品名称;
                NewKey.icoDir = exec.LoadContext.App.环境_.插件目录;
                NewKey.icoFile = exec.LoadContext.App.产品_.图标;
            }
            string nameText = NewKey.Text + 1.ToString();
            // The item starts expanded only when exactly one matching entry exists. Two copies of
            // "Foo1" leave it collapsed.
            if (LanriNex.AppState.Engine.expNames.Count(t => t == nameText) == 1)
            {
                NewKey.isExp = true;
            }
            return NewKey;
        }
        private List<string> GetRibbonConfigFiles()
        {
            List<string> names = new List<string>();
            // Takes subfolders of Ribbon under the run path, sorted by name, and keeps those
            // containing 插件配置.xml.
            FileDat[] fileNames = OSEnvironment.GetDirectorys(CoreSYS.OSEnvironment.RunPath_Dir() + "\\Ribbon", SortType.名称以大小写排序);
            for (int i = 0; i < fileNames.Length; i++)
            {
                string temName = fileNames[i].PathName + "\\" + "插件配置.xml";
                if (System.IO.File.Exists(temName))
                    names.Add(temName);
            }
            return names;
        }
        private List<string> GetDevAppDirs()
        {
            List<string> names = new List<string>();
            // A missing dev folder yields an empty list.
            if (Directory.Exists(LanriNex.AppState.Engine.DevAppDir) == false)
                return names;
            // A subfolder counts as an app if any file listed for it has an extension matching
            // "xml" in any letter case.
            FileDat[] fileNames = OSEnvironment.GetDirectorys(LanriNex.AppState.Engine.DevAppDir, SortType.名称以大小写排序);
            for (int i = 0; i < fileNames.Length; i++)
            {
                FileDat dir = fileNames[i];
                SkyDirectory fileName = new SkyDirectory(dir.PathName, true, "xml", SortType.名称以大小写排序);
                List<FileDat> XMLNames = fileName.GetFileList().Where(t => t.GetExtension().ToUpper() == "XML").ToList();
                if (XMLNames.Count != 0)
                {
                    names.Add(dir.PathName);
                }
            }
            return names;
        }
        public void StartUpdateThread()
        {
            // QueryCommercialInfo runs on this thread; the reply arrives later through
            // OnCommercialInfo.
            updateThread = new ThreadOp("订阅服务连接处理", QueryCommercialInfo, 0, 0, ThreadPriority.Normal);
            updateThread.Start();
        }
        public static void DisableRedraw(IntPtr Key)
        {
            // Sends message 11 with wParam 0. It is paired with EnableRedraw, which sends wParam
            // 1, around BuildMenuTree.
            SendMessage(Key, 11, 0, IntPtr.Zero);
        }
        public static void EnableRedraw(IntPtr Key)
        {
            SendMessage(Key, 11, 1, IntPtr.Zero);
        }
        [DllImport("user32", EntryPoint = "SendMessage")]
        static extern int SendMessage(IntPtr hWnd, int Msg, int wParam, IntPtr lParam);
        public static void RefreshAppMenu(List<RalvoDor.ItemBase> apps)
        {
            RalvoDor.CadConsole.Print("正在加载功能", new object[0]);
            // The menu tree is built between the two messages sent to the AutoCAD main window
            // handle.
            DisableRedraw(Autodesk.AutoCAD.ApplicationServices.Application.MainWindow.Handle);
            BuildMenuTree(apps);
            EnableRedraw(Autodesk.AutoCAD.ApplicationServices.Application.MainWindow.Handle);
        }
        public static void BuildMenuTree(List<RalvoDor.ItemBase> apps)
        {
            // Returns early once anything has been added, so the menus are built only once.
            if(cadMenus.Count!=0)
            {
                return;
            }
            for (int i=0;i< apps.Count;i++)
            {
                ScriptHost item = apps[i].tag as ScriptHost;
                if(item.HasError)
                    continue;

                string verHide = "";
                // A one-page app gets a single menu named after the product, and it is dropped if
                // its page is hidden. verHide is always empty here.
                if (item.LoadContext.Items.Count == 1)
                {
                    LanriNex.Engine.Exp.MenuDat item2 = BuildMenu(item.LoadContext.Items[0], item.LoadContext.App.产品_.产品名称 + verHide);
                    if (item.LoadContext.Items[0].GroupInfo.是否隐藏 == false)
                        cadMenus.Add(item2);
                }
                if (item.LoadContext.Items.Count > 1)
                {
                    // With 命令分组 set, each visible page becomes a submenu under the product menu.
                    if (item.LoadContext.App.产品_.命令分组)
                    {
                        LanriNex.Engine.Exp.MenuDat menuDat = new LanriNex.Engine.Exp.MenuDat(item.LoadContext.App.产品_.产品名称 + verHide, "", null, false);
                        for (int j = 0; j < item.LoadContext.Items.Count; j++)
                        {
                            LanriNex.Engine.Exp.MenuDat itemsSub = BuildMenu(item.LoadContext.Items[j], "");
                            if (item.LoadContext.Items[j].GroupInfo.是否隐藏 == false)
                                menuDat.body.Add(itemsSub);
                        }
                        cadMenus.Add(menuDat);
                    }
                    else
                    {
                        // Without 命令分组, all commands go into one flat product menu. A "-" entry
                        // follows each visible page, and one also precedes any feature flagged
                        // 分隔符.
                        LanriNex.Engine.Exp.MenuDat menuDat = new LanriNex.Engine.Exp.MenuDat(item.LoadContext.App.产品_.产品名称 + verHide, "", null, false);
                        for (int j = 0; j < item.LoadContext.Items.Count; j++)
                        {
                            FavoritesMenu.FavoritesPageBuilder serMenu = item.LoadContext.Items[j];
                            if (serMenu.GroupInfo.是否隐藏)
                                continue;
                            for (int k = 0; k < serMenu.Functions.Count; k++)
                            {
                                ScriptMenus.MenuCommand ps = serMenu.Functions[k];
                                if (ps.Feature.分隔符)
                                    new LanriNex.Engine.Exp.MenuDat("-", "", menuDat, false);
                                new LanriNex.Engine.Exp.MenuDat(ps.GetFeatureName(), ps.Feature.默认命令, menuDat, false);
                            }

                            new LanriNex.Engine.Exp.MenuDat("-", "", menuDat, false);
                        }
                        cadMenus.Add(menuDat);
                    }
                }
            }
            // The product menu with its fixed entries is always sent through AddCad, while app
            // menus are sent only when isCADMenu is set. Because of the early return, both happen
            // on the first build only.
            bool isCADMenu = LanriNex.AppState.Engine.isCADMenu;
            LanriNex.Engine.Exp.MenuDat menuMain22 = new LanriNex.Engine.Exp.MenuDat(SystemInfo.SystemProbe.ProductInfo.name + SystemInfo.SystemProbe.ProductInfo.ProVer_Short, "", null, false);
            new LanriNex.Engine.Exp.MenuDat("启动", "LXCAD", menuMain22, false);
            new LanriNex.Engine.Exp.MenuDat(Resources2.StringTable.GetString2(29972), Resources2.StringTable.GetString2(32610), menuMain22, false);
            new LanriNex.Engine.Exp.MenuDat(Resources2.StringTable.GetString2(32622), Resources2.StringTable.GetString2(32634), menuMain22, false);
            new LanriNex.Engine.Exp.MenuDat(Resources2.StringTable.GetString2(32646), Resources2.StringTable.GetString2(32658), menuMain22, false);
            new LanriNex.Engine.Exp.MenuDat(Resources2.StringTable.GetString2(27212), Resources2.StringTable.GetString2(32670), menuMain22, false);
            menuMain22.AddCad();
            if (isCADMenu)
            {
                foreach (LanriNex.Engine.Exp.MenuDat kk in cadMenus)
                    kk.AddCad();
            }
        }
        static AppLauncherControl()
        {
            // Ensures cadMenus exists before BuildMenuTree first reads its Count.
            cadMenus = new List<LanriNex.Engine.Exp.MenuDat>();
        }
        /// <summary>
        /// An empty text falls back to the page's display name. Grouped pages pass "", and
        /// single-page apps pass the product name.
        /// </summary>
        private static LanriNex.Engine.Exp.MenuDat BuildMenu(FavoritesMenu.FavoritesPageBuilder serMenu, string text="")
        {
            if (text == "")
                text = serMenu.GetDisplayName();
            LanriNex.Engine.Exp.MenuDat item = new LanriNex.Engine.Exp.MenuDat(text, "", null, false);
            for (int k = 0; k < serMenu.Functions.Count; k++)
            {
                ScriptMenus.MenuCommand ps = serMenu.Functions[k];
                if (ps.Feature.分隔符)
                    new LanriNex.Engine.Exp.MenuDat("-", "", item, false);
                new LanriNex.Engine.Exp.MenuDat(ps.GetFeatureName(),ps.Feature.默认命令,item,false);
            }
            return item;
        }
        private bool QueryCommercialInfo(string a)
        {
            // Sends an empty request and returns true; the reply is handled by OnCommercialInfo.
            GalvaLia.SkyZmq.ClientHost.msg.SendObject("", SkyNet.RequestType.查询商用信息, OnCommercialInfo);
            return true;
        }
        private void OnCommercialInfo(SkyNet.MsgDat a)
        {
            // A null parse result leaves the items untouched. Invoke moves the update onto the UI
            // thread, which owns itemList.
            List<SkyNet.zmq商用> s22 = CoreNet.JsonOp.ToObj<List<SkyNet.zmq商用>>(a.dat);
            if (s22 != null)
            {
                this.Invoke(new LanveRix.MainTool.VoidFunction(delegate ()
                {
                    if (this.itemList == null)
                        return;
                    for (int index = 0; index < this.itemList.Count; index++)
                    {
                        var item = this.itemList[index];
                        // Items are matched by exact name, and the first match's description is
                        // used. Example: if the reply lists only A, item A gets A's text and item
                        // B gets the fixed expired message.
                        List<SkyNet.zmq商用> yuye = s22.Where(x => x.软件名称 == item.Text).ToList();
                        if(yuye.Count != 0)
                        {
                            SkyNet.zmq商用 v22 = yuye[0];
                            item.订阅提示 = v22.商用描述;
                        }
                        else
                        {
                            item.订阅提示 = "商用订阅时间：已失效";
                        }
                    }
                    this.Refresh();
                }));
            }

        }
        /// <summary>
        /// Creates the list view and three context menus with their click handlers, taking names
        /// and texts from the string table. separator2 and hiddenMenuItem start hidden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new CoreUI.Properties.BlankResourceManager(typeof(AppLauncherControl).FullName, typeof(AppLauncherControl).Assembly);
            this.appContextMenu = new ContextMenuStrip(this.components);
            this.showFormMenuItem = new ToolStripMenuItem();
            this.separator1 = new ToolStripSeparator();
            this.openConfigMenuItem = new ToolStripMenuItem();
            this.deleteAppMenuItem = new ToolStripMenuItem();
            this.separator2 = new ToolStripSeparator();
            this.hiddenMenuItem = new ToolStripMenuItem();
            this.extraContextMenu = new ContextMenuStrip(this.components);
            this.extraMenuItem = new ToolStripMenuItem();
            this.commandContextMenu = new ContextMenuStrip(this.components);
            this.addFavoriteMenuItem = new ToolStripMenuItem();
            this.removeFavoriteMenuItem = new ToolStripMenuItem();
            this.ItemListView = new CoreUI.SkyListView();
            this.appContextMenu.SuspendLayout();
            this.extraContextMenu.SuspendLayout();
            this.commandContextMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // appContextMenu
            // 
            this.appContextMenu.Items.AddRange(new ToolStripItem[] {
            this.showFormMenuItem,
            this.separator1,
            this.openConfigMenuItem,
            this.deleteAppMenuItem,
            this.separator2,
            this.hiddenMenuItem});
            this.appContextMenu.Name = Resources2.StringTable.GetString2(13642);
            this.appContextMenu.Size = new System.Drawing.Size(173, 104);
            // 
            // showFormMenuItem
            // 
            this.showFormMenuItem.Image = MenuIcons.ActionKind.ShowFormIcon();
            this.showFormMenuItem.Name = Resources2.StringTable.GetString2(33372);
            this.showFormMenuItem.Size = new System.Drawing.Size(172, 22);
            this.showFormMenuItem.Text = Resources2.StringTable.GetString2(33418);
            this.showFormMenuItem.Click += new EventHandler(this.ShowForm_Click);
            // 
            // separator1
            // 
            this.separator1.Name = Resources2.StringTable.GetString2(10322);
            this.separator1.Size = new System.Drawing.Size(169, 6);
            // 
            // openConfigMenuItem
            // 
            this.openConfigMenuItem.Image = MenuIcons.ActionKind.OpenConfigIcon();
            this.openConfigMenuItem.Name = Resources2.StringTable.GetString2(33438);
            this.openConfigMenuItem.Size = new System.Drawing.Size(172, 22);
            this.openConfigMenuItem.Text = Resources2.StringTable.GetString2(33486);
            this.openConfigMenuItem.Click += new EventHandler(this.OpenConfig_Click);
            // 
            // deleteAppMenuItem
            // 
            this.deleteAppMenuItem.Image = (System.Drawing.Image)resources.GetObject(Resources2.StringTable.GetString2(33504));
            this.deleteAppMenuItem.Name = Resources2.StringTable.GetString2(22364);
            this.deleteAppMenuItem.Size = new System.Drawing.Size(172, 22);
            this.deleteAppMenuItem.Text = Resources2.StringTable.GetString2(33558);
            this.deleteAppMenuItem.Click += new EventHandler(this.DeleteApp_Click);
            // 
            // separator2
            // 
            this.separator2.Name = Resources2.StringTable.GetString2(12764);
            this.separator2.Size = new System.Drawing.Size(169, 6);
            this.separator2.Visible = false;
            // 
            // hiddenMenuItem
            // 
            this.hiddenMenuItem.Image = MenuIcons.ActionKind.HiddenIcon();
            this.hiddenMenuItem.Name = Resources2.StringTable.GetString2(33570);
            this.hiddenMenuItem.Size = new System.Drawing.Size(172, 22);
            this.hiddenMenuItem.Text = Resources2.StringTable.GetString2(33618);
            this.hiddenMenuItem.Visible = false;
            this.hiddenMenuItem.Click += new EventHandler(this.Hidden_Click);
            // 
            // extraContextMenu
            // 
            this.extraContextMenu.Items.AddRange(new ToolStripItem[] {
            this.extraMenuItem});
            this.extraContextMenu.Name = Resources2.StringTable.GetString2(13642);
            this.extraContextMenu.Size = new System.Drawing.Size(161, 26);
            // 
            // extraMenuItem
            // 
            this.extraMenuItem.Image = MenuIcons.ActionKind.HiddenIcon();
            this.extraMenuItem.Name = Resources2.StringTable.GetString2(10670);
            this.extraMenuItem.Size = new System.Drawing.Size(160, 22);
            this.extraMenuItem.Text = Resources2.StringTable.GetString2(33618);
            // 
            // commandContextMenu
            // 
            this.commandContextMenu.Items.AddRange(new ToolStripItem[] {
            this.addFavoriteMenuItem,
            this.removeFavoriteMenuItem});
            this.commandContextMenu.Name = Resources2.StringTable.GetString2(13642);
            this.commandContextMenu.Size = new System.Drawing.Size(125, 48);
            // 
            // addFavoriteMenuItem
            // 
            this.addFavoriteMenuItem.Image = (System.Drawing.Image)resources.GetObject(Resources2.StringTable.GetString2(33636));
            this.addFavoriteMenuItem.Name = Resources2.StringTable.GetString2(10488);
            this.addFavoriteMenuItem.Size = new System.Drawing.Size(124, 22);
            this.addFavoriteMenuItem.Text = Resources2.StringTable.GetString2(10992);
            this.addFavoriteMenuItem.Click += new EventHandler(this.AddFavorite_Click);
            // 
            // removeFavoriteMenuItem
            // 
            this.removeFavoriteMenuItem.Image = (System.Drawing.Image)resources.GetObject(Resources2.StringTable.GetString2(33688));
            this.removeFavoriteMenuItem.Name = Resources2.StringTable.GetString2(33748);
            this.removeFavoriteMenuItem.Size = new System.Drawing.Size(124, 22);
            this.removeFavoriteMenuItem.Text = Resources2.StringTable.GetString2(33796);
            this.removeFavoriteMenuItem.Click += new EventHandler(this.RemoveFavorite_Click);
            // 
            // ItemListView
            // 
            this.ItemListView.Dock = DockStyle.Fill;
            this.ItemListView.Location = new System.Drawing.Point(0, 0);
            this.ItemListView.Name = Resources2.StringTable.GetString2(33808);
            this.ItemListView.scrollBar = 0D;
            this.ItemListView.Size = new System.Drawing.Size(244, 394);
            this.ItemListView.TabIndex = 0;
            this.ItemListView.Text = Resources2.StringTable.GetString2(33808);
            this.ItemListView.TimeLeft = -1L;
            // 
            // AppLauncherControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.ItemListView);
            this.Name = Resources2.StringTable.GetString2(33836);
            this.Size = new System.Drawing.Size(244, 394);
            this.appContextMenu.ResumeLayout(false);
            this.extraContextMenu.ResumeLayout(false);
            this.commandContextMenu.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
