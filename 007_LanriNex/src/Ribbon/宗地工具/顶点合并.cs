using System.Collections.Generic;
using LanveRix;
using LanveRix.Engine.CadDatOp;
using RalvoDor;

namespace LanriNex.Ribbon
{
    public partial class 图形功能
    {
        /// <summary>
        /// 把选中多段线在容差内相近的顶点合并到一处
        /// </summary>
        [功能(功能名称 = "顶点合并", 默认命令 = "LXFX", 排序 = 3)]
        public void 顶点合并()
        {
            List<ObjDat> objs = CadUtil.Exp.sel.SelectObjsPolAll("选择多段线");
            if (objs.Count == 0) return;
            double rc = CadUtil.Exp.sel.CinDouble("输入合并容差", 0.05);
            if (rc == double.MinValue) return;
            LanriNex.Tool.FX.FxOp.run(objs, rc, false);
        }
    }
}
