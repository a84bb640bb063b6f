using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using BellaLor;
using LanriNex.CADBase.Tool.ZJDraw.CuttingConf;
using LanveRix;
using LanveRix.Engine.CadDatOp;
using RalvoDor;
using RalvoDor._3输出.导航.MapForm;
using ValneBex.GisBase;

namespace LanriNex.Ribbon
{
    public partial class 宗地图功能
    {
        /// <summary>
        /// 按宗地图设置面板的设置，把选中的宗地逐个切成宗地图：每宗一幅，复制图框模板、写图幅号，
        /// 宗地与裁剪图层上和它相交的邻宗裁到版面区内，再按注记设置注记
        /// </summary>
        [功能(功能名称 = "批量切割", 默认命令 = "LXZJQG", 排序 = 3)]
        public void 批量切割()
        {
            if (设置面板 == null) { CadUtil.Exp.sel.OutMsg("先用宗地图设置选图框模板"); return; }
            if (!设置面板.yz()) return;
            CuttingMainDat conf = 设置面板.UIToObj();
            Dictionary<ObjectId, ObjDat> zds = new Dictionary<ObjectId, ObjDat>();
            foreach (ObjectId id in CadUtil.Exp.sel.SelectObjs("选择宗地"))
            {
                ObjDat d = new ObjDat(CadUtil.GetDB_(id), true, true);
                if (d.type.typeCAD == CadObjType.Polyline && d.Version.isClosed && !图框模板.Contains(id)) zds[id] = d;
            }
            if (zds.Count == 0) { CadUtil.Exp.sel.OutMsg("没有选中宗地"); return; }
            Point3d2 p = CadUtil.Exp.sel.PromptPoint3d("指定图幅输出位置(左上角)");
            if (p == null) return;
            List<ObjDat> frames = 图框(图框模板);

            CurDat cur = new CurDat(conf, new List<List<ObjDat>> { zds.Values.ToList() });
            cur.LayerConverter = new LayerConvert();
            // 参与裁剪的对象：裁剪图层上的线（宗地互为邻宗），缩放图层上的文字、圆
            List<ObjectId> ids = new List<ObjectId>();
            foreach (ObjectId id in CadUtil.CurrentBlockRecord) ids.Add(id);
            foreach (ObjectId id in ids)
            {
                if (图框模板.Contains(id)) continue;
                ObjDat d;
                if (!zds.TryGetValue(id, out d)) d = new ObjDat(CadUtil.GetDB_(id), true, true);
                if (d.Version.ps.Count >= 2 && conf.裁剪图层.isCur(d.en.Layer)) cur.curPolObjs.Add(d);
                else if ((d.type.typeCAD == CadObjType.DBText || d.type.typeCAD == CadObjType.MText) && conf.缩放_文本.isCur(d.en.Layer)) cur.curTxtObjs.Add(d);
                else if (d.Version.ps.Count < 2 && conf.缩放_圆圈.isCur(d.en.Layer)) cur.curCirObjs.Add(d);
            }
            cur.initTK(图框模板, frames[0], frames[1], p);
            cur.DrawTK(new AnchorLayerOp());
            CadUtil.Exp.sel.OutMsg("已切割宗地图 " + zds.Count + " 幅");
        }
    }
}
