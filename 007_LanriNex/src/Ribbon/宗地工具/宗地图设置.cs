using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Windows;
using LanveRix;
using LanveRix.Engine.CadDatOp;
using RalvoDor;

namespace LanriNex.Ribbon
{
    public partial class 宗地图功能
    {
        /// <summary>宗地图设置面板：批量切割读它的设置</summary>
        public static RalvoDor._3输出.导航.MapForm.MapConfigView 设置面板;
        /// <summary>图框模板的全部对象，外图框为面积最大的闭合多段线，内图框为其次的</summary>
        public static List<ObjectId> 图框模板;

        /// <summary>
        /// 选图框模板，打开宗地图的裁剪、缩放、页面、排版与注记设置面板，图层字段读自当前图
        /// </summary>
        [功能(功能名称 = "宗地图设置", 默认命令 = "LXZJSET", 排序 = 2)]
        public void 宗地图设置()
        {
            List<ObjectId> tk = CadUtil.Exp.sel.SelectObjs("选择图框模板(外图框、内图框与图框文字)");
            List<ObjDat> frames = 图框(tk);
            if (frames.Count < 2) { CadUtil.Exp.sel.OutMsg("图框模板要有外图框和内图框两条闭合多段线"); return; }
            图框模板 = tk;
            RalvoDor._3输出.导航.MapForm.zdCachOp zdop = new RalvoDor._3输出.导航.MapForm.zdCachOp { dats = new List<RalvoDor._3输出.导航.MapForm.zdCachDat>() };
            zdop.ReadToCAD();
            RalvoDor._3输出.导航.MapForm.MapConfigView view = new RalvoDor._3输出.导航.MapForm.MapConfigView();
            view.init(zdop, new List<string>(), frames[0].Version.box, frames[1].Version.box);
            view.ObjToUI(new RalvoDor._3输出.导航.MapForm.CuttingMainDat());
            设置面板 = view;
            CadUtil.Exp.ui.CreatePalette("宗地图设置", "宗地图设置", view, DockSides.Left, PaletteSetStyles.NameEditable);
        }

        /// <summary>模板中的闭合多段线，面积从大到小</summary>
        static List<ObjDat> 图框(List<ObjectId> ids)
        {
            List<ObjDat> frames = new List<ObjDat>();
            foreach (ObjectId id in ids)
            {
                ObjDat d = new ObjDat(CadUtil.GetDB_(id), true, true);
                if (d.type.typeCAD == CadObjType.Polyline && d.Version.isClosed) frames.Add(d);
            }
            return frames.OrderByDescending(t => t.Version.Arem).ToList();
        }
    }
}
