/*
 * Turns curve data into positioned two-part annotations. The outer Draw walks each curDat of a
 * curOp and each entry in its curs2, calls the inner Draw with that curDat's codeObjDat, and keeps
 * only non-null results. The inner Draw asks 定位 whether to draw, has 注记 build the entities, bounds
 * them with one SortBox, and then lets 定位.Move place the group.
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
    public class MoveZJ2Config:MoveBase
    {
        public AnchorConfig 定位 = new AnchorConfig();
        public x2Config 注记 = new x2Config();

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
            if (定位.isDraw(dat, code) == false)
                return null;

            // Codes at PolDat_Level 2 get no annotation, even when 定位 accepts them.
            if (code.PolDat_Level == 2)
                return null;


            List<ObjDat> ens = 注记.Draw(code, zoom);
            if (ens == null)
                return null;


            CurDrawDat res = new CurDrawDat();

            List<SortBox> boxs = new List<SortBox>();
            foreach (ObjDat en in ens)
            {
                res.objs.Add(en.en);
                boxs.Add(en.Version.box);
            }

            // One box covers all entity boxes, so Move handles the group as a unit.
            res.box = new SortBox(boxs);


            定位.Move(res, conf, dat, this, zoom, true);

            // After placement, any text reading "&" deletes that entity and drops the whole
            // result, so that curve yields nothing.
            foreach (ObjDat f in ens)
            {
                if (f.DBTextString == "&")
                {
                    f.Del();
                    res.objs.Remove(f.en);
                    return null;
                }
            }

            return res;
        }

        public MoveZJ2Config Copy()
        {
            MoveZJ2Config oo = new MoveZJ2Config();
            oo.定位 = this.定位.Copy();
            oo.注记 = this.注记.Copy();
            return oo;
        }

        public override string 注记内容
        {
            get
            {
                // For 分子 "A" and 分母 "B" this gives "A@B".
                return 注记.分子.注记内容 + "@" + 注记.分母.注记内容;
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
                // True only when 分子, 分母 and 分数线 are all disabled; if any one is enabled, the item
                // stays active.
                if (注记.分子.是否禁用 && 注记.分母.是否禁用)
                {
                    if (注记.分数线.是否禁用)
                        return true;
                }


                return false;
            }
        }
    }
}
