using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Windows;
using LanveRix;
using RalvoDor;

namespace LanriNex.Ribbon
{
    public partial class 图层功能
    {
        /// <summary>
        /// 选中对象所在图层的对象表：每种对象一个页签
        /// </summary>
        [功能(功能名称 = "图层对象表", 默认命令 = "LXGRID", 排序 = 2)]
        public void 图层对象表()
        {
            ObjectId id = CadUtil.Exp.sel.SelectObj("选择图层上的对象");
            if (id.IsNull) return;
            LanriNex.Engine.Exp.Layer layer = CadUtil.TabOps.layer.ReadObjs_(true, true, false, CadUtil.GetEn_(id, OpenMode.ForRead).Layer);
            CadUtil.Exp.ui.CreatePalette("图层对象表", "图层对象表", new LayerTabs.LayerObjectTabs(layer), DockSides.Bottom, PaletteSetStyles.NameEditable);
        }
    }
}
