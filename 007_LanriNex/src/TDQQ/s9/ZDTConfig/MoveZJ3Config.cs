/*
 * Produces positioned annotations with a right-hand part from curve data. Draw over a curOp visits
 * every curOKDat in each curDat's curs2, pairs it with that curDat's codeObjDat, and gathers the
 * non-null results. The per-item Draw gates on 定位.isDraw and the code level, builds entities
 * through the x3Config, boxes them together, and hands them to 定位.Move along with this item.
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
    public class MoveZJ3Config : MoveBase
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
            // Checked first, so 注记.Draw is never called for rejected data.
            if (定位.isDraw(dat, code) == false)
                return null;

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

            res.box = new SortBox(boxs);


            // Move gets the combined box and this instance, along with conf, dat and zoom; the
            // final flag is always true here.
            定位.Move(res, conf, dat, this, zoom, true);

            // A text equal to "&" after the move deletes that entity and discards the result.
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
                // E.g. 分子 "A", 右侧 "B" and 分母 "C" give "A/B@C".
                return 注记.分子.注记内容 + "/" + 注记.右侧.注记内容 + "@" + 注记.分母.注记内容;
            }
        }

        public override AnchorDat anchor
        {
            get
            {
                // The 对齐方式 text is parsed into the AnchorDat enum by enumOp.TextToEnum.
                return enumOp.TextToEnum<AnchorDat>(定位.对齐方式);
            }
        }



        public override bool is禁用
        {
            get
            {
                // Disabled only if 分子, 分数线 and 分母 are all off and 右侧 is off too.
                if (注记.分子.是否禁用 && 注记.分数线.是否禁用 && 注记.分母.是否禁用)
                    return 注记.右侧.是否禁用;


                return false;
            }
        }
    }
}
