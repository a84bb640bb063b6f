/*
 * Wraps an AutoCAD popup menu held in menu, which the caller must assign first; entries are
 * appended in call order, and ToUI then places the menu last on the menu bar.
 */
using System.Windows.Forms;
using Autodesk.AutoCAD.Interop;

namespace LanriNex.Engine.Exp
{
    public class MenuCAD
    {
        public AcadPopupMenu menu;
        /// <summary>
        /// 增加菜单选项
        /// </summary>
        /// <param name="title">菜单标题</param>
        /// <param name="cmd">要执行的命令</param>
        public void AddMenu(string title, string cmd = "", bool isEn = true)
        {
            // Count + 1 puts the new entry after the last one, and the appended carriage return
            // ends the command string that runs when the item is picked.
            AcadPopupMenu popup = menu;
            (popup.AddMenuItem(popup.Count + 1, title, cmd + "\r") as AcadPopupMenuItem).Enable = isEn;
        }
        public void AddLine(string title = "")
        {
            AcadPopupMenu popup = menu;
            popup.AddSeparator(popup.Count + 1);
        }
        public void ToUI()
        {
            menu.InsertInMenuBar((LanveRix.CadUtil.appCom).MenuBar.Count + 1);
        }
    }
}
