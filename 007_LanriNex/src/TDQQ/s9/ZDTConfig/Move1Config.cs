/*
 * Turns matched code objects into positioned annotation labels. Move1Config draws one text entity
 * per match and MoveMuilConfig a multi-line label, through the same flow. The list overload walks
 * each curDat and its curOKDat matches, calls the single overload and keeps the non-null results.
 * The single overload asks 定位 whether to draw and skips objects whose PolDat_Level is 2. It then
 * draws the text through the style config, wraps the entities and their box in a CurDrawDat, and
 * passes it to 定位.Move with the frame config and zoom. The overridden properties give MoveBase the
 * text content, anchor and disabled flag.
 */
using System;
using System.Collections.Generic;
using LanriNex.CADBase.Tool.ZJDraw.CuttingConf;
using LanriNex;
using LanveRix.Engine.CadDatOp;
using ValneBex.GisBase;

namespace TDQQ.s9.ZDTConfig
{
    public class Move1Config : MoveBase
    {
        /// <summary>
        /// Placement settings; the anchor property parses its 对齐方式 text into AnchorDat.
        /// </summary>
        public AnchorConfig 定位 = new AnchorConfig();
        public TextStyleConfig 注记 = new TextStyleConfig();

        public List<CurDrawDat> Draw(CurDatConf conf, curOp curs, double zoom)
        {
            List<CurDrawDat> res = new List<CurDrawDat>();
            foreach (curDat c in curs.curs)
            {
                foreach (curOKDat d in c.curs2)
                {
                    CurDrawDat t = this.Draw(conf, d, c.codeObjDat, zoom);
                    if (t != null)
                    {
                        res.Add(t);
                    }
                }
            }
            return res;
        }
        /// <summary>
        /// Returns null when 定位.isDraw rejects the match, when PolDat_Level is 2, or when the text
        /// style draws nothing.
        /// </summary>
        public CurDrawDat Draw(CurDatConf conf, curOKDat dat, ObjDat code, double zoom)
        {
            if (定位.isDraw(dat, code))
            {
                if (code.PolDat_Level != 2)
                {
                    var objT = 注记.Draw(code, zoom, false);
                    if (objT != null)
                    {
                        CurDrawDat res1 = new CurDrawDat();
                        res1.objs.Add(objT.en);
                        // The box is set before Move, so Move has the label's extent to work with.
                        res1.box = objT.Version.box;
                        定位.Move(res1, conf, dat, this, zoom, true);
                        return res1;
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// The new instance gets its own 定位 and 注记 objects from their Copy methods, not the same
        /// references.
        /// </summary>
        public Move1Config Copy()
        {
            Move1Config res = new Move1Config();
            res.定位 = this.定位.Copy();
            res.注记 = this.注记.Copy();
            return res;
        }


        public override string 注记内容 { get { return 注记.注记内容; } }
        /// <summary>
        /// Parses the 对齐方式 text on every read rather than storing the result.
        /// </summary>
        public override LanriNex.AnchorDat anchor { get { return CoreSYS.enumOp.TextToEnum<LanriNex.AnchorDat>(this.定位.对齐方式); } }
        public override bool is禁用 { get { return this.注记.是否禁用; } }
    }

    public class MoveMuilConfig:MoveBase
    {
        public AnchorConfig 定位 = new AnchorConfig();
        public TextStyleMuilConfig 注记 = new TextStyleMuilConfig();

        public MoveMuilConfig Copy()
        {
            MoveMuilConfig res = new MoveMuilConfig();
            res.定位 = this.定位.Copy();
            res.注记 = this.注记.Copy();
            return res;
        }
        /// <summary>
        /// 聚合
        /// </summary>
        /// <param name="curs"></param>
        /// <param name="zoom"></param>
        /// <returns></returns>
        public List<CurDrawDat> Draw(CurDatConf conf,curOp curs, double zoom)
        {
            // Same walk as Move1Config's list overload; only the single overload differs.
            List<CurDrawDat> res = new List<CurDrawDat>();
            foreach (curDat c in curs.curs)
            {
                foreach (curOKDat d in c.curs2)
                {
                    CurDrawDat t = this.Draw(conf, d, c.codeObjDat, zoom);
                    if (t != null)
                    {
                        res.Add(t);
                    }
                }
            }
            return res;
        }

        /// <summary>
        /// 单独
        /// </summary>
        /// <param name="dat"></param>
        /// <param name="code"></param>
        /// <param name="zoom"></param>
        /// <returns></returns>
        public CurDrawDat Draw(CurDatConf conf, curOKDat dat, ObjDat code, double zoom)
        {
            if (定位.isDraw(dat, code))
            {
                if (code.PolDat_Level != 2)
                {
                    // Draws one ObjDat per text line; null means there is nothing to place.
                    var objs = 注记.Draw(code, zoom);
                    if (objs != null)
                    {
                        CurDrawDat res = new CurDrawDat();
                        List<SortBox> boxs = new List<SortBox>();
                        // Each line's entity goes into res.objs and its box into boxs. The label
                        // box is built from all of them, so placement moves the lines as one
                        // block.
                        foreach(ObjDat o in objs)
                        {
                            boxs.Add(o.Version.box); 
                            res.objs.Add(o.en);
                        }
                        res.box = new SortBox(boxs);
                        // The move runs before the text check below, so a label that is later
                        // discarded has already been moved.
                        定位.Move(res, conf, dat, this, zoom, true);
                        // After the move, a line whose text equals string table entry 7616 causes
                        // the whole label to be discarded. Every line's entity is deleted and
                        // taken out of res.objs.
                        foreach (ObjDat o in objs)
                        {
                            if (o.DBTextString == Resources2.StringTable.GetString2(7616))
                            {
                                foreach (ObjDat d in objs)
                                {
                                    d.Del();
                                    res.objs.Remove(d.en);
                                }
                                // Returning null makes the list overload leave this match out of
                                // its result.
                                return null;
                            }
                        }
                        return res;
                    }
                }
            }
            return null;
        }


        public override string 注记内容
        {
            get { return 注记.注记内容; }
        }

        public override AnchorDat anchor
        {
            // Parses the 对齐方式 text on every read, as in Move1Config.
            get { return CoreSYS.enumOp.TextToEnum<AnchorDat>(定位.对齐方式); }
        }

        public override bool is禁用
        {
            get { return 注记.是否禁用; }
        }
    }
}
