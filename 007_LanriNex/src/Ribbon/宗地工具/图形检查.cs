using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using LanriNex.CADBase.Engine.CadDatOp;
using LanriNex.Engine.DatError;
using LanveRix;
using LanveRix.Engine.CadDatOp;
using RalvoDor;
using ValneBex.GisBase;

namespace LanriNex.Ribbon
{
    public partial class 图形功能
    {
        /// <summary>
        /// 检查选中多段线的回头线、直线点、相切点、重叠点和走向 (容差取设置 cg*), 结果列在错误列表中,
        /// 选“是”时按检查结果修复顶点 (删去重叠点、回头线、直线点, 加入相切点, 转为顺时针)
        /// </summary>
        [功能(功能名称 = "图形检查", 默认命令 = "LXJC", 排序 = 5)]
        public void 图形检查()
        {
            List<ObjDat> objs = CadUtil.Exp.sel.SelectObjsPolAll("选择多段线");
            if (objs.Count == 0) return;
            bool isRepair = CadUtil.Exp.sel.CinString("是否修复[是(Y)/否(N)]").Trim().ToUpper() == "Y";
            var conf = CadUtil.Config;
            NodeItem 重叠 = new NodeItem("重叠点", true, false, false);
            NodeItem 回头 = new NodeItem("回头线", true, false, false);
            NodeItem 直线 = new NodeItem("直线点", true, false, false);
            NodeItem 相切 = new NodeItem("相切点", true, false, false);
            NodeItem 走向 = new NodeItem("逆时针", true, false, false);
            CadUtil.RunInTrans(a =>
            {
                foreach (ObjDat o in objs)
                {
                    List<Point3d2> errors;
                    List<List<Point3d2>> backs;
                    bool isCCW;
                    // 顺序同 ContourRepair.重构: 回头线、直线点、相切点, 最后删去重叠点
                    List<Point3d2> ps = ContourRepair.Get回头线(o.Version.ps, conf.cg距离容差, conf.cg回头线容差, out backs);
                    foreach (List<Point3d2> b in backs) new NodeItem(b, 回头, "", true);
                    ps = ContourRepair.Get直线删点(ps, conf.cg距离容差, conf.cg直线点容差, out errors);
                    foreach (Point3d2 p in errors) new NodeItem(new List<Point3d2> { p }, 直线, "", true);
                    ps = ContourRepair.相切加点(ps, objs.Where(t => t != o).ToList(), conf.cg距离容差, out errors);
                    foreach (Point3d2 p in errors) new NodeItem(new List<Point3d2> { p }, 相切, "", true);
                    ps = ContourRepair.Get重叠点(ps, conf.cg距离容差, out errors);
                    foreach (Point3d2 p in errors) new NodeItem(new List<Point3d2> { p }, 重叠, "", true);
                    if (o.Version.isClosed)
                    {
                        ps = ContourRepair.Get顺时针(ps, o.Version.z质心最佳点, out isCCW);
                        if (isCCW) new NodeItem(o, 走向, true);
                    }
                    if (!isRepair) continue;
                    ObjDat w = new ObjDat(CadUtil.GetDB_(o.en.ObjectId, Autodesk.AutoCAD.DatabaseServices.OpenMode.ForWrite), false, true);
                    w.ReadVer_();
                    w.Version.ps = ps;
                    w.Version.SaveVer_();
                }
            });
            ViewCon.errorList.Clear();
            ViewCon.errorList.AddRange(new[] { 重叠, 回头, 直线, 相切, 走向 });
            ViewCon.Show(isRepair ? "图形检查(已修复)" : "图形检查", new Control[0]);
        }
    }
}
