/*
 * Annotations built from an x3Config are drawn for every curOKDat of a curOp, with each curDat's
 * codeObjDat passed as the code and null results dropped. For one item, 定位.isDraw and a level-2
 * check gate drawing, 注记.Draw supplies the entities, their boxes are merged into one SortBox, and
 * 定位.Move places the group. The text, anchor and disabled overrides combine 分子, 右侧, 分母 and 分数线
 * from 注记 with 定位.对齐方式.
 */
using System;
using System.Collections.Generic;
using LanriNex;
using LanriNex.CADBase;
using LanriNex.CADBase.Tool.ZJDraw.CuttingConf;
using CoreSYS;
using LanveRix.Engine.CadDatOp;
using Autodesk.AutoCAD.DatabaseServices;

namespace TDQQ.s9.ZDTConfig
{
    public class MoveZJTableConfig : MoveBase
    {
        public AnchorConfig 定位 = new AnchorConfig();
        public x3Config 注记 = new x3Config();

        public List<CurDrawDat> Draw(CurDatConf conf, curOp curs, double zoom)
        {
            List<CurDrawDat> res = new List<CurDrawDat>();

            foreach (curDat cur in curs.curs)
            {
                foreach (curOKDat dat in cur.curs2)
                {
                    CurDrawDat oo = Draw(conf, dat, cur.codeObjDat, zoom);
                    if (oo != null)
                        res.Add(oo);
                }
            }

            return res;
        }

        public CurDrawDat Draw(CurDatConf conf, curOKDat dat, ObjDat code, double zoom)
        {
            if (!定位.isDraw(dat, code))
            {
                return null;
            }

            if (code.PolDat_Level == 2)
            {
                return null;
            }

            // A null list from 注记.Draw means there is nothing to draw, and the method ends here
            // before any CurDrawDat is built.
            List<ObjDat> ens = 注记.Draw(code, zoom);
            if (ens == null)
            {
                return null;
            }

            CurDrawDat res = new CurDrawDat();
            {
                // The merged box is set before Move, so Move receives the extent of the whole
                // group.
                List<SortBox> boxs = new List<SortBox>();
                foreach (ObjDat en in ens)
                {
                    res.objs.Add(en.en);
                    boxs.Add(en.Version.box);
                }

                res.box = new SortBox(boxs);
            }

            定位.Move(res, conf, dat, this, zoom, true);

            // Only the first "&" text matters: it is deleted, removed from res.objs, and null is
            // returned.
            foreach (ObjDat f in ens)
            {
                if(f.DBTextString == "&")
                {
                    f.Del();
                    res.objs.Remove(f.en);
                    return null;
                }
            }

            return res;
        }

        public MoveZJ3Config Copy()
        {
            MoveZJ3Config oo = new MoveZJ3Config();
            oo.定位 = this.定位.Copy();
            oo.注记 = this.注记.Copy();
            return oo;
        }

        public override string 注记内容
        {
            get
            {
                // Parts join as 分子/右侧@分母, e.g. "1/2@3".
                return 注记.分子.注记内容 + "/" + 注记.右侧.注记内容 + "@" + 注记.分母.注记内容;
            }
        }

        public override AnchorDat anchor
        {
            get
            {
                return enumOp.TextToEnum<AnchorDat>(定位.对齐方式);
            }
        }

        public override bool is禁用
        {
            get
            {
                // All four parts must be disabled for the item to count as disabled.
                if (注记.分子.是否禁用 && 注记.分数线.是否禁用 && 注记.分母.是否禁用)
                    return 注记.右侧.是否禁用;


                return false;
            }
        }
    }
}
