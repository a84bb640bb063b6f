/*
 * Describes a menu as a tree of MenuDat nodes and builds it in AutoCAD. The constructor links each
 * node into its parent's body, so the whole tree exists before any AutoCAD call. AddCad, called on
 * the root, creates a popup in the first menu group and walks the children recursively through
 * AddToMenu, where nodes with children become submenus, other nodes items, and line nodes
 * separators. It then inserts the popup last on the menu bar; DeleteMenu removes it again and so
 * needs AddCad to have run first.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Autodesk.AutoCAD.Interop;

namespace LanriNex.Engine.Exp
{
    public class Gtest
    {
    }
    public class MenuDat
    {
        public string title;
        public string cmd;
        public bool isLine;
        public List<MenuDat> body;
        public AcadPopupMenus PopupMenus;
        public AcadPopupMenu menu;
        public int menuIndex;
        private bool alignCommand;

        /// <summary>
        /// 菜单项；标题为"-"时是分隔线，给出父菜单时加在其后
        /// </summary>
        public MenuDat(string title, string cmd, MenuDat parent, bool isLine)
        {
            this.title = title;
            this.cmd = cmd;
            // A title of "-" marks a separator even when isLine is false.
            this.isLine = isLine || title == "-";
            body = new List<MenuDat>();
            // Children are added at construction, so their construction order becomes their menu
            // order.
            if (parent != null) parent.body.Add(this);
        }

        public override string ToString()
        {
            return string.Format(Resources2.StringTable.GetString2(15324), title, cmd);
        }

        public void DeleteMenu()
        {
            menu.RemoveFromMenuBar();
        }

        /// <summary>
        /// 这是比较清爽的那种菜单样式
        /// </summary>
        public void AddCad()
        {
            string title2;
            PopupMenus = (LanveRix.CadUtil.appCom.MenuGroups.Item(0) as AcadMenuGroup).Menus;
            title2 = title.Replace("&", "");
            title2 = title2.Replace("&", "");
            menu = PopupMenus.Add(title2);
            for (int i = 0; i < body.Count; i++)
            {
                body[i].AddToMenu(menu);
            }
            // Count + 1 places the menu after every existing bar entry, and the index is kept in
            // menuIndex.
            menuIndex = LanveRix.CadUtil.appCom.MenuBar.Count + 1;
            menu.InsertInMenuBar(menuIndex);
        }
        /// <summary>
        /// 绘制文字占用的长度，每个汉字占用2个字符
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public static int GetDrawLeng(string text)
        {
            Graphics g = Graphics.FromImage(new Bitmap(1, 1));
            text = text.Replace(" ", "_");//空格的话，这里会出来问题，所以给替换下
            Font font = new Font("宋体", 10);
            SizeF strLength = g.MeasureString(text, font);
            // The width comes back in pixels and is divided by 5 to give a character count; for
            // example, a 60-pixel width gives 12.
            return (int)(strLength.Width / 5);
        }
        public string GetText(string title, string cmd, int maxText)
        {
            int TextLength;
            if (alignCommand)
            {
                TextLength = GetDrawLeng(title);//计算标题长度
                // Spaces are added one at a time, each counted as one unit, until the count passes
                // maxText; for example, a title measuring 60 with maxText 64 gets 5 spaces.
                while (TextLength <= maxText)
                {
                    title += " ";
                    TextLength++;
                }
            }
            else
            {
                return title + Resources2.StringTable.GetString2(2626) + cmd + Resources2.StringTable.GetString2(16932);
            }
            return title + cmd;
        }

        /// <summary>
        /// 增加菜单选项
        /// </summary>
        /// <param name="parent"></param>
        private void AddToMenu(AcadPopupMenu parent)
        {
            AcadPopupMenu newA;
            if (isLine == false)
            {
                // A non-line node with children becomes a submenu; one without children becomes a
                // plain item.
                if (body.Count != 0)
                {
                    newA = parent.AddSubMenu(parent.Count + 1, title + "&\t");
                    foreach (MenuDat dat in body)//循环
                    {
                        dat.AddToMenu(newA);//递归加载菜单
                    };
                }
                else
                {
                    parent.AddMenuItem(parent.Count + 1, GetText(title, cmd, 64), cmd + "\r");
                }
            }
            else
            {
                parent.AddSeparator(parent.Count + 1);
            }
        }
    }
}
