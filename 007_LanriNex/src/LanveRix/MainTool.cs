using System;
using System.Windows.Forms;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Windows;
using CoreUI.TabMenu;

namespace LanveRix
{
    /// <summary>
    /// 主工具面板：CmdMain.ShowMainUI 放进 PaletteSet 的控件，页签有应用、收藏、图层和登录
    /// </summary>
    public class MainTool : TabConView
    {
        public delegate void VoidFunction();

        /// <summary>
        /// 所在的面板
        /// </summary>
        public PaletteSet Palette;

        AppLauncher.AppLauncherControl apps;
        ItemBrowser.ItemBrowserControl favorites;
        LayerPanel.LayerPaletteView layers;
        MobileLogin.PhoneLoginView loginView;

        public MainTool() : base()
        {
            this.Size = new System.Drawing.Size(300, 600);
            // The chosen tab index is saved on every change so AddTab can select it again next
            // time.
            this.tabConX1.OnTabChane += (i, par) =>
            {
                SelectTab(par.con);
                LanriNex.AppState.Engine.TabIndex = i;
                LanriNex.AppState.Engine.Save();
            };
            AddTab();
        }

        /// <summary>
        /// 添加页签（已有的页签不再添加）
        /// </summary>
        public void AddTab()
        {
            // The controls are built only once. Later calls only re-add tabs missing from the
            // list, matched by control reference, so tabs are never doubled.
            if (apps == null)
            {
                apps = new AppLauncher.AppLauncherControl { Text = "应用" };
                favorites = new ItemBrowser.ItemBrowserControl { Text = "收藏" };
                // The favorites page also serves as the shared CadMenuBuilder.
                ItemBrowser.ItemBrowserControl.CadMenuBuilder = favorites;
                layers = new LayerPanel.LayerPaletteView { Text = "图层" };
                loginView = new MobileLogin.PhoneLoginView { Text = "登录" };
                // After login, isRef is true, so the subscription update thread starts.
                loginView.OnLoggedIn = () => RefLoginText(true);
            }
            foreach (Control con in new Control[] { apps, favorites, layers, loginView })
                if (!tabConX1.TabList.Exists(t => t.con == con))
                    AddTab(con.Text, con, null, false);
            RefLoginText(false);
            favorites.list();
            int sel = LanriNex.AppState.Engine.TabIndex;
            // A saved index out of range (below 0, or not below the tab count) falls back to the
            // apps tab.
            SelectTab(sel >= 0 && sel < tabConX1.TabList.Count ? tabConX1.TabList[sel].con : apps);
        }

        /// <summary>
        /// 登录页签的文字：已登录为手机号，未登录为“登录”；isRef 时再查询应用的订阅信息
        /// </summary>
        public void RefLoginText(bool isRef)
        {
            var login = GalvaLia.SkyZmq.ClientHost.login;
            loginView.Text = login.是否登录成功 ? login.手机号 : "登录";
            tabConX1.Refresh();
            if (isRef && login.是否登录成功)
                apps.StartUpdateThread();
        }

        /// <summary>
        /// 在界面线程里执行事务中的函数
        /// </summary>
        public void RunFunction(CadUtil.ObjMangFunction_Base fun, Transaction tr, BlockTable bt, BlockTableRecord btr)
        {
            // Invoke runs fun on the UI thread and waits for it to finish.
            if (InvokeRequired)
                Invoke(fun, tr, bt, btr);
            else
                fun(tr, bt, btr);
        }
    }
}
