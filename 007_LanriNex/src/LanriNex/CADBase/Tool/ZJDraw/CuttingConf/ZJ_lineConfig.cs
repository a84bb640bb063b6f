/*
 * Holds settings for one drawn line and draws it as a horizontal polyline at height y, starting at
 * x zero and as long as the wider of two objects' bounding boxes, scaled by a length factor.
 * Layer, color and width come from the fields, and the new entity is returned wrapped in an
 * ObjDat.
 */
using System;
using System.Collections.Generic;
using LanveRix;
using LanveRix.Engine.CadDatOp;
using ValneBex.GisBase;
using Autodesk.AutoCAD.DatabaseServices;

namespace LanriNex.CADBase.Tool.ZJDraw.CuttingConf
{
    public class ZJ_lineConfig
    {
        //长度倍增
        public  double 长度倍增;
        //宽度
        public  double 线宽;
        //图层
        public string 图层;
        //颜色
        public string 颜色;
        //是否禁用
        public bool 是否禁用;
        
        public ObjDat Draw(ObjDat zj1, ObjDat zj2, double y)
        {
            Polyline shapline;

            double xis;

            shapline = new Polyline();
            CadUtil.TabOps.layer.CreateLayer_(图层);
            shapline.Layer = 图层;
            // The color text is parsed into a CADColor enum member, whose integer value becomes
            // the color index.
            shapline.ColorIndex = (int)CoreSYS.enumOp.TextToEnum<CADColor>(颜色);

            // The longer width wins: with widths 10 and 12 and a factor of 1.5, the line runs from
            // 0 to 18.
            xis = zj1.Version.box.Width;
            if (zj2.Version.box.Width > xis)
            {
                xis = zj2.Version.box.Width;
            }
            // A factor of zero or less leaves the unscaled width.
            if (长度倍增 > 0.0)
            {
                xis *= 长度倍增;
            }
            ObjVer.SetPolyline(shapline, new List<Point3d2>
            {
                new Point3d2(0.0, y),
                new Point3d2(xis, y)
            }, false);
            CadUtil.AddEn_(shapline);
            // A width of zero or less keeps the polyline's default width.
            if (线宽 > 0.0)
            {
                shapline.ConstantWidth = 线宽;
            }
            return new ObjDat(shapline, true, true);
        }
        
        /// <summary>
        /// Produces an independent settings object with all five fields copied.
        /// </summary>
        public ZJ_lineConfig Copy()
        {
            return new ZJ_lineConfig
            {
                长度倍增 = 长度倍增,
                线宽 = 线宽,
                图层 = 图层,
                颜色 = 颜色,
                是否禁用 = 是否禁用
            };
        }
        
        public ZJ_lineConfig()
        {
            // A factor of 1.0 draws the line exactly as long as the wider box.
            长度倍增 = 1.0;
            线宽 = 0.01;
            图层 = LanriNex.String置.str1;
            颜色 = LanriNex.String置.颜色;
        }
    }
}
