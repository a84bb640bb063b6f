using System.Collections.Generic;
using Autodesk.AutoCAD.DatabaseServices;
using LanriNex.Tool;
using LanveRix;
using LanveRix.Engine.CadDatOp;
using RalvoDor;
using ValneBex.GisBase;

namespace LanriNex.Ribbon
{
    public partial class 图形功能
    {
        /// <summary>
        /// 在命令行输入比例分摊一个地块 (不用 Excel): 选地块、它的标号文字和可选的引导线, 输入“编号:系数”,
        /// 多个用逗号分开 (系数 ?? 分余下的面积)。切割算法取面积分摊窗口的设置, 切出的地块和编号放在原图层
        /// </summary>
        [功能(功能名称 = "输入比例分摊", 默认命令 = "LXFTBL", 排序 = 6)]
        public void 输入比例分摊()
        {
            ObjDat parcel = CadUtil.Exp.sel.SelectObjPol("选择要分摊的地块", null);
            if (parcel == null) return;
            ObjectId textId = CadUtil.Exp.sel.SelectObj("选择地块标号");
            if (textId.OldId == int.MinValue) return;
            List<ObjectId> guideIds = CadUtil.Exp.sel.SelectObjs("选择引导线(可不选)");
            string input = CadUtil.Exp.sel.CinString("输入编号和分摊系数(如 A:3,B:1)");
            List<string> codes = new List<string>();
            List<string> shares = new List<string>();
            foreach (string part in input.Split(',', '，'))
            {
                string[] kv = part.Split(':', '：');
                if (kv.Length != 2) { CadUtil.Exp.sel.OutMsg("格式不正确：" + part); return; }
                codes.Add(kv[0].Trim());
                shares.Add(kv[1].Trim());
            }
            CadUtil.RunInTrans(a =>
            {
                ObjDat poly = new ObjDat(CadUtil.GetDB_(parcel.en.ObjectId, OpenMode.ForWrite), false, true);
                poly.ReadVer_();
                DBText text = CadUtil.GetEn_(textId, OpenMode.ForRead) as DBText;
                ParamGroup group = new ParamGroup(text.TextString, codes, shares);
                if (guideIds != null && guideIds.Count != 0)
                {
                    // 同面积分摊窗口: 引导线的顶点都在地块内才用, 首末点作切割方向
                    ObjDat guide = new ObjDat(CadUtil.GetDB_(guideIds[0], OpenMode.ForRead), false, true);
                    guide.ReadVer_();
                    bool inside = true;
                    foreach (Point3d2 p in guide.Version.ps) inside &= poly.Version.点是否在多边形内(p);
                    if (!inside) CadUtil.Exp.sel.OutMsg("引导线不在地块内，不使用");
                    else
                    {
                        group.PrimaryObject = guide;
                        group.FirstCorner = guide.Version.ps[0];
                        group.SecondCorner = guide.Version.ps[guide.Version.ps.Count - 1];
                    }
                }
                if (FenDiForm.ApportionPolygon(poly, group, text, false))
                {
                    CadUtil.Exp.sel.OutMsg(string.Format("地块[{0}]已分摊为{1}块", group.GroupName, group.Records.Count));
                    // 同面积分摊窗口: 设置了“删除原始”才删去原地块和标号
                    if (CadUtil.Config.ft删除原始) { poly.Del(); CadUtil.DelEn_(CadUtil.GetEn_(textId, OpenMode.ForWrite)); }
                }
                else CadUtil.Exp.sel.OutMsg(string.Format("地块[{0}]分摊失败", group.GroupName));
            });
        }
    }
}
