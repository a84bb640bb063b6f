using System.Collections.Generic;
using LanveRix;
using RalvoDor;

namespace LanriNex.Ribbon
{
    public partial class 宗地图功能
    {
        /// <summary>
        /// 读图上各图层的字段，在超级裁剪器里排好注记，确定后对选中的宗地逐个注记
        /// </summary>
        [功能(功能名称 = "宗地图切割", 默认命令 = "LXZJ", 排序 = 1)]
        public void 宗地图切割()
        {
            RalvoDor._3输出.导航.MapForm.zdCachOp zdop = new RalvoDor._3输出.导航.MapForm.zdCachOp { dats = new List<RalvoDor._3输出.导航.MapForm.zdCachDat>() };
            zdop.ReadToCAD();
            BellaLor.ZJConf conf = new BellaLor.ZJConf();
            conf.FromMoveBaseList(new List<TDQQ.s9.ZDTConfig.MoveBase>());
            RalvoDor.SuperZJ.SuperZJForm form = new RalvoDor.SuperZJ.SuperZJForm(zdop, conf);
            form.ShowDialog(Autodesk.AutoCAD.ApplicationServices.Application.MainWindow);
            if (form.okconf == null) return;
            List<LanveRix.Engine.CadDatOp.ObjDat> objs = CadUtil.Exp.sel.SelectObjsPolAll("选择宗地");
            CadUtil.RunInTrans(t => BellaLor.SuperZJ.RunZJ(objs, form.okconf));
        }
    }
}
