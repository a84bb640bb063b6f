/*
 * Builds a stacked annotation for a source object: 分子 is drawn above a 分数线 and 分母 below it, with
 * 右侧 text placed to the right of the line. The three gaps are scaled by zoom. Every part is drawn
 * and positioned before any disabled part is deleted, because each placement reads the others'
 * boxes. The parts left over are grouped, and the group records the source entity's id.
 */
using Autodesk.AutoCAD.DatabaseServices;
using LanriNex.CurMap;
using LanriNex.Engine.Exp.SysTab;
using ValneBex.GisBase;
using LanveRix.Engine.CadDatOp;
using System.Collections.Generic;

namespace LanriNex.CADBase.Tool.ZJDraw.CuttingConf
{
    public class x3Config
    {
        public TextStyleConfig 分子 = new TextStyleConfig();

        public TextStyleConfig 分母 = new TextStyleConfig();

        public TextStyleConfig 右侧 = new TextStyleConfig();

        public ZJ_lineConfig 分数线 = new ZJ_lineConfig();

        /// <summary>
        /// Vertical gap, before zoom, from the 分子 bottom down to the 分数线.
        /// </summary>
        public double 分子间隔;

        /// <summary>
        /// Vertical gap, before zoom, from the 分数线 down to the 分母 top.
        /// </summary>
        public double 分母间隔;

        /// <summary>
        /// Horizontal gap, before zoom, from the line's right end to the left edge of 右侧.
        /// </summary>
        public double 右侧间隔;

        public List<ObjDat> Draw(ObjDat obj, double zoom)
        {
            // If 分子, 分母 and 分数线 are all disabled, nothing is drawn and null is returned, whatever
            // 右侧 is set to.
            bool allDisabled = this.分子.是否禁用 && this.分母.是否禁用 && this.分数线.是否禁用;
            List<ObjDat> result;
            if (allDisabled)
            {
                result = null;
            }
            else
            {
                ObjDat molrut = this.分子.Draw(obj, zoom, true);
                ObjDat objDat = this.分母.Draw(obj, zoom, true);
                // The 分母 top is placed both gaps below the 分子 bottom. With a 分子 bottom of 10, gaps
                // of 1 and 0.5, zoom 2 and height 3, its bottom goes to 10-2-1-3=4, so its top is
                // at 7.
                MatrixOp.MoveToPoint(objDat.en, objDat.Version.box.BotLeftV3D, new Point3d2(objDat.Version.box.BotLeftV3D.x, molrut.Version.box.BotLeft.Y - this.分子间隔 * zoom - this.分母间隔 * zoom - objDat.Version.box.Height), false);
                // Rebuilt from the moved entity before its box is read again.
                objDat = new ObjDat(objDat.en, true, true);
                // In the example above, the line sits at 8: 2 below the 分子 and 1 above the 分母.
                double y2 = molrut.Version.box.BotLeft.Y - this.分子间隔 * zoom;
                ObjDat lin = this.分数线.Draw(molrut, objDat, y2);
                double cenX = lin.Version.box.CenX;
                // Both texts are centred on the line's centre X and keep their Y.
                MatrixOp.MoveToPoint(molrut.en, new Point3d2(molrut.Version.box.CenX, molrut.Version.box.CenY), new Point3d2(cenX, molrut.Version.box.CenY), false);
                MatrixOp.MoveToPoint(objDat.en, new Point3d2(objDat.Version.box.CenX, objDat.Version.box.CenY), new Point3d2(cenX, objDat.Version.box.CenY), false);
                molrut = new ObjDat(molrut.en, true, true);
                objDat = new ObjDat(objDat.en, true, true);
                ObjDat YouCeDoj = this.右侧.Draw(obj, zoom, true);
                // The midpoint of the left edge of 右侧 goes to the line's right end plus the gap,
                // at the line's centre Y.
                MatrixOp.MoveToPoint(YouCeDoj.en, new Point3d2(YouCeDoj.Version.box.TopLeft.X, YouCeDoj.Version.box.CenY), new Point3d2(lin.Version.box.TopRightV3D.x + this.右侧间隔 * zoom, lin.Version.box.CenY), false);
                YouCeDoj = new ObjDat(YouCeDoj.en, true, true);

                List<ObjDat> list = new List<ObjDat>
                {
                    molrut,
                    objDat,
                    lin,
                    YouCeDoj
                };
                bool lineDisabled = this.分数线.是否禁用;
                if (lineDisabled)
                {
                    lin.Del();
                    list.Remove(lin);
                }

                bool numeratorDisabled = this.分子.是否禁用;
                if (numeratorDisabled)
                {
                    molrut.Del();
                    list.Remove(molrut);
                }

                bool denominatorDisabled = this.分母.是否禁用;
                if (denominatorDisabled)
                {
                    objDat.Del();
                    list.Remove(objDat);
                }

                bool rightDisabled = this.右侧.是否禁用;
                if (rightDisabled)
                {
                    YouCeDoj.Del();
                    list.Remove(YouCeDoj);
                }

                List<Entity> ens = new List<Entity>();
                foreach (ObjDat objDat2 in list)
                {
                    ens.Add(objDat2.en);
                }

                CurMap.LandParcel zjens = new CurMap.LandParcel(ens, null);
                // The group takes only the entities that are left after the deletions.
                zjens.groupDat = LanveRix.CadUtil.TabOps.SharedGroupOp.CreateGroup("工艺_符号化常碎石", GroupOp.ensToids(ens).ToArray());
                zjens.groupDat.group.Description = "夹信岩层处理引导成组";
                ObjZD zd = new ObjZD(zjens.groupDat.group);
                zd.SetZDvalue("是由哪个物体生成来的", obj.en.Id.OldId.ToString(), true, false, CADCode.字符串);
                zd.SaveObjZD_();

                result = list;
            }
            return result;
        }

        /// <summary>
        /// The spacing values are carried over, so a copy keeps the same gaps.
        /// </summary>
        public x3Config Copy()
        {
            return new x3Config
            {
                分子 = this.分子.Copy(),
                分母 = this.分母.Copy(),
                右侧 = this.右侧.Copy(),
                分数线 = this.分数线.Copy(),
                分子间隔 = this.分子间隔,
                分母间隔 = this.分母间隔,
                右侧间隔 = this.右侧间隔
            };
        }
    }
}
