using System.Collections.Generic;
using Autodesk.AutoCAD.Windows;
using LanveRix;
using RalvoDor;

namespace LanriNex.Ribbon
{
    public partial class 宗地图功能
    {
        /// <summary>
        /// 宗地图的裁剪、缩放、页面、排版与注记设置面板，图层字段读自当前图
        /// </summary>
        [功能(功能名称 = "宗地图设置", 默认命令 = "LXZJSET", 排序 = 2)]
        public void 宗地图设置()
        {
            RalvoDor._3输出.导航.MapForm.zdCachOp zdop = new RalvoDor._3输出.导航.MapForm.zdCachOp { dats = new List<RalvoDor._3输出.导航.MapForm.zdCachDat>() };
            zdop.ReadToCAD();
            RalvoDor._3输出.导航.MapForm.MapConfigView view = new RalvoDor._3输出.导航.MapForm.MapConfigView();
            view.init(zdop, new List<string>(), null, null);
            CadUtil.Exp.ui.CreatePalette("宗地图设置", "宗地图设置", view, DockSides.Left, PaletteSetStyles.NameEditable);
        }
    }
}
