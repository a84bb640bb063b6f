/*
 * Builds a menu page from a group's MenuCommand list and handles clicks on that page.
 * BuildItemPage sorts the commands by their 排序 value and inserts a separator line where one is
 * flagged. It gives each named command a registered default command, a favorites check and, for
 * toggle items, an on/off check, then subscribes OnListViewEvent. Left clicks on back or forward
 * re-show the form passed to BuildItemPage. Any other left click goes to HandleItemAction, which
 * shows help, adds or removes the command in the shared favorites list and saves it, or runs the
 * command.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RalvoDor;
using ScriptMenus;

namespace FavoritesMenu
{
    internal class FavoritesPageBuilder
    {
        public string FunctionPath;
        public RalvoDor.功能组Attribute GroupInfo;
        public object Tag;
        public string Hint;
        public string Label;
        public CoreSYS.Product Product;
        public List<MenuCommand> Functions;
        public List<MenuCommand> ToggleFunctions;
        private PageEditing.MainForm MenuItem = null;

        /// <summary>
        /// Prefers the group's own name when it is not blank; otherwise takes the last
        /// dot-separated segment of FunctionPath, so "A.B.Tools" gives "Tools" and a path without
        /// dots is returned whole.
        /// </summary>
        public string GetDisplayName()
        {
            if (GroupInfo.功能名称 != null && GroupInfo.功能名称.Trim() != "")
                return GroupInfo.功能名称;
            string[] ss = FunctionPath.Split('.');
            return ss[ss.Length - 1];
        }

        /// <summary>
        /// Both command lists start empty and are filled by the caller before BuildItemPage is
        /// called.
        /// </summary>
        public FavoritesPageBuilder(string 模块地址, RalvoDor.功能组Attribute 模块特性, object 主程序模块)
        {
            Functions = new List<MenuCommand>();
            ToggleFunctions = new List<MenuCommand>();
            this.FunctionPath = 模块地址;
            this.GroupInfo = 模块特性;
        }

        public ItemPage BuildItemPage(string a菜单图标目录, PageEditing.MainForm targetitem = null)
        {
            // Kept so OnListViewEvent can make this form visible again when the user goes back or
            // forward.
            MenuItem = targetitem;
            ItemPage 菜单 = new ItemPage(GetDisplayName());
            菜单.Items = new List<ItemBase>();
            List<MenuCommand> 列表 = Functions;
            // 列表 is the same list object as Functions, so any reordering SortSky does to it is
            // seen by the loop below.
            CoreSYS.LinqExp.SortPredicate<MenuCommand>
              fn = delegate (MenuCommand x, MenuCommand y)
              {
                  return x.Feature.排序 > y.Feature.排序;
              };
            CoreSYS.LinqExp.SortSky(列表, fn);
            int xw = 1;

            string 命令字符 = LanriNex2.SkyCmdOp.RegCmdChar();

            foreach (MenuCommand a功能 in Functions)       //增加了监测是否收藏
            {
                // The separator is added before the command's own item; a flagged command with an
                // empty name adds only the line.
                if (a功能.Feature.分隔符)
                {
                    RalvoDor.ItemBase sep = new RalvoDor.ItemBase("", RalvoDor.ItemType.line, 0, "");
                    sep.Height = 1;
                    菜单.Items.Add(sep);
                }
                // Commands with an empty name get no item and no command registration.
                if (a功能.Feature.功能名称 != "")
                {
                    RalvoDor.ItemBase 功能 = new RalvoDor.ItemBase(a功能.Feature.功能名称, RalvoDor.ItemType.Null, 0, "");


                    // This button text is one of those HandleItemAction compares against to open
                    // the link or show the usage text.
                    if (a功能.Feature.相关网址.Trim() != "" ||
                        a功能.Feature.使用说明.Trim() != "")
                    {
                        功能.MenuButtionText = Resources2.StringTable.GetString2(20164);
                    }

                    // A generated command is written back into Feature, so the favorites check,
                    // favorites toggling and execution all use the same string.
                    if (a功能.Feature.默认命令 == "")
                    {
                        a功能.Feature.默认命令 = LanriNex2.SkyCmdOp.RegCmd(命令字符);
                    }
                    else
                    {
                        LanriNex2.SkyCmdOp.AddCmd(a功能.Feature.默认命令);
                    }
                    功能.Text = 功能.Text +
                        Resources2.StringTable.GetString2(2626) + a功能.Feature.默认命令 + Resources2.StringTable.GetString2(16932);
                    // Evaluated on each call against the current favorites list; it returns true
                    // only when the command appears exactly once, so a duplicated entry reads as
                    // false.
                    功能.IsDrawFavoritesFunction = delegate ()
                        {
                            List<string> a =
                                LanriNex.AppState.Favorites.Commands;
                            Func<string, bool> fn1 = delegate (string t)
                            {
                                return t == a功能.Feature.默认命令;
                            };
                            if (Enumerable.Count(Enumerable.Where(a, fn1)) == 1)
                            {
                                return true;
                            }
                            return false;
                        };
                    功能.Text = 功能.Text;
                    if (a功能.Feature.图标 != "")
                    {
                        功能.icoFile = a功能.Feature.图标;
                        功能.icoDir = a菜单图标目录;
                    }
                    // HandleItemAction casts this back to MenuCommand and ignores items without
                    // one, such as separators.
                    功能.tag = a功能;
                    xw++;

                    // The companion command is found by MethodName equal to a fixed string-table
                    // prefix plus this MethodName; the first match makes the item a menu type
                    // whose on/off state comes from invoking the companion and casting its result
                    // to bool. With no match the item stays ItemType.Null.
                    if (a功能.Feature.开关项)
                    {
                        foreach (MenuCommand fun in ToggleFunctions)
                        {
                            if (fun.MethodName ==
                                Resources2.StringTable.GetString2(20172) + a功能.MethodName)
                            {
                                功能.type = RalvoDor.ItemType.menu;
                                功能.isONfun = delegate ()
                                {
                                    return (bool)fun.ScriptHelper.InvokeInst(fun.Target, fun.MethodName, new object[0]);
                                };
                                break;
                            }
                        }
                    }

                    菜单.Items.Add(功能);
                }
            }
            菜单.EventListView += OnListViewEvent;
            return 菜单;
        }

        public void OnListViewEvent(CoreUI.SkyListView.EventDat a)
        {
            if (a.MouseButtion != System.Windows.Forms.MouseButtons.Left)
            {
                return;
            }
            // Back and forward only restore the stored form; it is cleared so the restore happens
            // once per built page.
            if (a.type == CoreUI.SkyListView.EventType.返回按钮 ||
                a.type == CoreUI.SkyListView.EventType.前进按钮)
            {
                if (MenuItem != null)
                {
                    MenuItem.Visible = true;
                    MenuItem = null;
                }
                return;
            }
            HandleItemAction(a);
        }

        /// <summary>
        /// Static, so it works from the event data alone and needs no builder instance.
        /// </summary>
        public static void HandleItemAction(CoreUI.SkyListView.EventDat a)
        {
            MenuCommand fun = a.item.tag as MenuCommand;
            if (fun == null) return;
            if (a.text == Resources2.StringTable.GetString2(20184) ||
                a.text == Resources2.StringTable.GetString2(20196) ||
                a.text == Resources2.StringTable.GetString2(20208) ||
                a.text == Resources2.StringTable.GetString2(20164))
            {
                // A non-blank link takes precedence over the usage text; if opening it throws, the
                // link is passed to SetCopyDat and shown in a bubble message instead.
                if (fun.Feature.相关网址.Trim() != "")
                {
                    try
                    {
                        CoreSYS.OSEnvironment.OpenUrl(fun.Feature.相关网址);
                    }
                    catch (Exception)
                    {
                        CoreSYS.OsHelper.
                            SetCopyDat(fun.Feature.相关网址);
                        RalvoDor.UiHelper.
                            qpk气泡框(Resources2.StringTable.GetString2(3214), Resources2.StringTable.GetString2(20216) + fun.Feature.相关网址);
                    }
                }
                else
                RalvoDor.UiHelper.qpk气泡框(Resources2.StringTable.GetString2(3214), fun.Feature.使用说明);
                return;
            }
            if (a.text == Resources2.StringTable.GetString2(10992))
            {
                // If the command is already present the click removes it, otherwise it adds it.
                // List.Remove drops only the first matching entry, so a duplicated command stays
                // in the list after one click.
                if (Enumerable.Count(Enumerable.Where(LanriNex.AppState.Favorites.Commands, delegate (string t) { return t == fun.Feature.默认命令; })) != 0)
                {
                    LanriNex.AppState.Favorites.Commands.Remove(
                        fun.Feature.默认命令);

                    String removeStr =
                        Resources2.StringTable.GetString2(20262) + a.item.Text +
                        Resources2.StringTable.GetString2(20302);
                    LanveRix.CadUtil.Exp.
                        sel.OutMsg(removeStr);
                    CoreSYS.Steep.SteepShow(Resources2.StringTable.GetString2(20326));
                    ((CoreSYS.XmlBase)LanriNex.AppState.Favorites).Save();
                    ItemBrowser.ItemBrowserControl.CadMenuBuilder.list();
                    return;
                }
                LanriNex.AppState.Favorites.Commands.Add(fun.Feature.默认命令);
                String cmdstr =
                    Resources2.StringTable.GetString2(20262) + a.item.Text +
                    Resources2.StringTable.GetString2(20268);
                CoreSYS.Steep.SteepShow(Resources2.StringTable.GetString2(20292));
                LanveRix.CadUtil.Exp.
                        sel.OutMsg(cmdstr);
                ((CoreSYS.XmlBase)LanriNex.AppState.Favorites).Save();
                ItemBrowser.ItemBrowserControl.CadMenuBuilder.list();
                return;
            }
            // Any other clicked text runs the command itself.
            fun.ExecuteDefaultCommand();
        }

    }
}
