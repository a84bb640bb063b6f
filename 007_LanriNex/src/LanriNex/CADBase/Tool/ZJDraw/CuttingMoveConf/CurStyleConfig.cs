/*
 * Applies style changes to curve items during a drawing pass. For each item the anchor filter
 * accepts, it either queues the boundary entity for deletion or edits the curve entity in place
 * with fill, color, linetype and width. The outer Draw walks every group and sub-item, calls the
 * per-item Draw, and appends its result to that group's dels list, so actual deletion is left to
 * whoever reads dels. Copy clones the options together with the anchor, and 注记内容 turns the enabled
 * switches into a label.
 */
using System;
using System.Collections.Generic;
using TDQQ.s9.ZDTConfig;
using BellaLor;
using ValneBex.GisBase;
using Autodesk.AutoCAD.DatabaseServices;
using LanriNex.CADBase.Tool.ZJDraw.CuttingConf;
using CoreSYS;
using LanveRix.Engine.CadDatOp;
namespace LanriNex.CADBase.Tool.ZJDraw.CuttingMoveConf
{
    /// <summary>
    /// Option holder: each is* flag switches on one action, and the value fields next to it are
    /// only read when that flag is set.
    /// </summary>
    public class CurStyleDat
    {
        /// <summary>
        /// Takes precedence over every other option: when set, nothing is styled and only the
        /// boundary entity is queued for deletion.
        /// </summary>
        public bool isDelete = false;//删除图形
        /// <summary>
        /// Only acts on open curves; closed curves with this flag still go on to the styling
        /// branch.
        /// </summary>
        public bool isDelete_NoClose = false;//删除不闭合图形

        public bool isTC = false;//填充
        /// <summary>
        /// Colors and the hatch type are kept as enum names in text and parsed back with TextToEnum
        /// when drawing, so the text must match an enum member name.
        /// </summary>
        public string tc_col = CADColor.红.ToString();//填充颜色
        public string tc_htype = LanriNex.Engine.CadDatOp.HatchType.预定义.ToString();//填充类型
        public string tc_name = "ANSI31";//填充图案
        public double tc_angle = 0;//填充角度
        public double tc_zoom = 1;//填充 比例

        public bool isColor = false;//颜色
        public string ColorName = CADColor.白.ToString();
        public bool isLineWidth = false;//线宽
        public double LineWidth = 0;//线宽
        public bool isLineType = false;//线型
        public string LineType = "ByLayer";//线型

    }
    public class CurStyleConfig : TDQQ.s9.ZDTConfig.MoveBase
    {
        /// <summary>
        /// Decides which curve items this config acts on; its 作用图层 also appears in the label.
        /// </summary>
        public LanriNex.CADBase.Tool.ZJDraw.CuttingConf.AnchorConfig 定位 = new AnchorConfig();//定位
        public CurStyleDat cur = new CurStyleDat();
        #region 复制
        /// <summary>
        /// Builds a new config with a copied anchor and every CurStyleDat field copied one by one,
        /// so a field added to CurStyleDat needs a matching line here or the copy keeps its
        /// default.
        /// </summary>
        public CurStyleConfig Copy()
        {
            CurStyleConfig ret = new CurStyleConfig();
            ret.定位 = 定位.Copy();

            ret.cur.isTC = cur.isTC;//填充
            ret.cur.tc_col = cur.tc_col;
            ret.cur.tc_htype = cur.tc_htype;
            ret.cur.tc_name = cur.tc_name;
            ret.cur.tc_angle = cur.tc_angle;
            ret.cur.tc_zoom = cur.tc_zoom;

            ret.cur.isColor = cur.isColor;//颜色
            ret.cur.ColorName = cur.ColorName;
            ret.cur.isLineWidth = cur.isLineWidth;//线宽
            ret.cur.LineWidth = cur.LineWidth;
            ret.cur.isLineType = cur.isLineType;//线型
            ret.cur.LineType = cur.LineType;
            ret.cur.isDelete = cur.isDelete;//删除图形
            ret.cur.isDelete_NoClose = cur.isDelete_NoClose;//删除不闭合图形
            return ret;
        }
        #endregion
        #region 绘图
        /// <summary>
        /// Only curs is read here; each group's codeObjDat is passed as the code for all its
        /// sub-items, and the entities they return are collected in that group's own dels list.
        /// </summary>
        public void Draw(CurDatConf conf, curOp curs, double zoom, CurPar par ,Point3d2 rotCen, LanveRix.Engine.CadDatOp.boxPar boxRotation)
        {
            foreach (var cur in curs.curs)
            {
                foreach (var cur2 in cur.curs2)
                {
                    List<Entity> styleEns = Draw(conf, cur2, cur.codeObjDat, zoom);
                    cur.dels.AddRange(styleEns);
                }
            }
        }
        /// <summary>
        /// 设置图形样式
        /// </summary>
        public List<Entity> Draw(CurDatConf conf, curOKDat dat, LanveRix.Engine.CadDatOp.ObjDat code, double zoom)
        {
            List<Entity> ens = new List<Entity>();

            // Items the anchor rejects return an empty list and are left untouched.
            if (定位.isDraw(dat, code) == true)
            {
                if (cur.isDelete == true)
                {
                    //加入删除列表
                    ens.Add(dat.BoundEntity);
                }
                else if (cur.isDelete_NoClose == true && dat.curObj.Version.IsPsClosed == false)
                {
                    // Example: with isDelete off and isDelete_NoClose on, an open polyline is
                    // queued here, while a closed one goes on to be filled and styled.
                    ens.Add(dat.BoundEntity);
                }
                else
                {
                    // Filling needs a closed boundary, so open curves skip it even when filling is
                    // on; the color, linetype and width steps below still apply.
                    if (cur.isTC == true && dat.curObj.Version.IsPsClosed == true)
                    {
                        //填充   
                        CADColor col = CoreSYS.enumOp.TextToEnum<CADColor>(cur.tc_col);
                        LanriNex.Engine.CadDatOp.HatchType htype = CoreSYS.enumOp.TextToEnum<LanriNex.Engine.CadDatOp.HatchType>(cur.tc_htype);

                        // The hatch goes onto a layer named after the curve's layer plus a suffix,
                        // and that layer is created first; curves on layer "ZD" are filled on
                        // "ZD_填充".
                        string tclayer = dat.curObj.layerName + "_填充";
                        LanveRix.CadUtil.TabOps.layer.CreateLayer_(tclayer);
                        try
                        {
                            LanveRix.CadUtil.TabOps.hatch.CreateHatch(dat.curObj.en.ObjectId, cur.tc_name, htype, cur.tc_angle, cur.tc_zoom, dat.curObj.layerName + "_填充", (int)col);             
                        }
                        catch (Exception)
                        {

                            // Any failure from CreateHatch is reported on the console as a missing
                            // pattern, and the remaining style steps still run.
                            RalvoDor.CadConsole.Print("填充图案不存在" + cur.tc_name);
                        }
                    }
                    if(cur.isColor==true)
                    {
                        //颜色
                        CADColor col = CoreSYS.enumOp.TextToEnum<CADColor>(cur.ColorName);
                        // The color enum's numeric value is used directly as the AutoCAD color
                        // index.
                        dat.curObj.en.ColorIndex = (int)col;
                    }
                    if (cur.isLineType == true)
                    {
                        //线型
                        dat.curObj.en.Linetype = cur.LineType;
                    }
                  
                    // Width is applied only to Polyline, Polyline2d and Line; other entity types
                    // keep their width. A Polyline gets one constant width, and a Polyline2d gets
                    // equal default start and end widths.
                    if (cur.isLineWidth == true)
                    {
                        //线宽
                        if (dat.curObj.type.typeCAD == LanveRix.Engine.CadDatOp.CadObjType.Polyline)
                        {
                            ((dat.curObj.en) as Autodesk.AutoCAD.DatabaseServices.Polyline).ConstantWidth = cur.LineWidth;
                        }
                        if (dat.curObj.type.typeCAD == LanveRix.Engine.CadDatOp.CadObjType.Polyline2d)
                        {
                            Autodesk.AutoCAD.DatabaseServices.Polyline2d pl = (dat.curObj.en) as Autodesk.AutoCAD.DatabaseServices.Polyline2d;
                            pl.DefaultStartWidth = cur.LineWidth;
                            pl.DefaultEndWidth = cur.LineWidth;
                        }
                        // For a Line the value is written to Thickness.
                        if (dat.curObj.type.typeCAD == LanveRix.Engine.CadDatOp.CadObjType.Line)
                        {
                            ((dat.curObj.en) as Autodesk.AutoCAD.DatabaseServices.Line).Thickness  = cur.LineWidth;
                        }
                    }
                }

            }

            return ens;
        }
        #endregion


        /// <summary>
        /// Lists the enabled options in a fixed order, each followed by a comma, then the anchor's
        /// layer in brackets. With fill and color on and layer "A" this gives "设置填充,颜色,【A】"; with
        /// no options on it gives "设置【A】".
        /// </summary>
        public override string 注记内容
        {
            get
            {
                string desStr = "设置";

                if (cur.isTC == true)
                {
                    desStr += "填充,";
                }
                if (cur.isColor == true)
                {
                    desStr += "颜色,";
                }
                if (cur.isLineWidth == true)
                {
                    desStr += "线宽,";
                }
                if (cur.isLineType == true)
                {
                    desStr += "线型,";
                }
                if (cur.isDelete == true)
                {
                    desStr += "删除图形,";
                }
                if (cur.isDelete_NoClose == true)
                {
                    desStr += "删除未闭合图形,";
                }

                desStr += "【" + 定位.作用图层 + "】";

                return desStr;
            }
        }
    }

}
