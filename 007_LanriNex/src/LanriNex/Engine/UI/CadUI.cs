using System;
using System.Windows.Forms;
using Autodesk.AutoCAD.Windows;

namespace LanriNex.Engine.UI
{
    /// <summary>
    /// CAD 的停靠面板: 把控件放进一个 PaletteSet 并显示
    /// </summary>
    public class CadUI
    {
        /// <summary>
        /// 主面板: guid 固定面板在 CAD 里的位置与大小
        /// </summary>
        public PaletteSet CreateLanveRix(string name, string guid, Control con, DockSides dock, PaletteSetStyles style)
        {
            Guid id;
            // A guid that does not parse falls back to a palette set without an id, so CAD cannot
            // remember its position and size.
            PaletteSet ps = Guid.TryParse(guid, out id) ? new PaletteSet(name, id) : new PaletteSet(name);
            return Show(ps, name, con, dock, style);
        }

        /// <summary>
        /// 其他面板 (错误列表, 属性编辑器)
        /// </summary>
        public PaletteSet CreatePalette(string name, string title, Control con, DockSides dock, PaletteSetStyles style)
        {
            // Here title names the tab and name names the set. CreateLanveRix uses name for both.
            return Show(new PaletteSet(name), title, con, dock, style);
        }

        static PaletteSet Show(PaletteSet ps, string title, Control con, DockSides dock, PaletteSetStyles style)
        {
            ps.Style = style;
            ps.Add(title, con);
            ps.Dock = dock;
            // Shown only after style, content and docking are set.
            ps.Visible = true;
            return ps;
        }
    }
}
