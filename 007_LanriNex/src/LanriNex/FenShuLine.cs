/*
 * Lays out a stacked fraction: one text above a horizontal line, one below it, and optionally one
 * to the right, then draws the line as a polyline. CreateLine expects both stacked texts to have
 * been created through DBTextPar.CreateDBtext so their boxes exist. It moves the texts, rebuilds
 * their boxes and places the line midway between them.
 */
using System.Collections.Generic;
using Autodesk.AutoCAD.DatabaseServices;
using ValneBex.GisBase;
using LanveRix.Engine.CadDatOp;

namespace LanriNex
{
    public class FenShuLine
    {
        public double ScaleFactor = 2.3;
        public string layer = null;
        public int ColorIndex;
        public ResultBuffer xdat;
        public bool isDraw;

        public double lineWidth = 0;
        public Polyline Outline = null;
        
        /// <summary>
        /// 绘制分数线
        /// </summary>
        public void CreateLine(Point3d2 cen,DBTextPar upText,DBTextPar dowText,DBTextPar rigText)
        {
            // Line length is the wider of the two stacked texts times ScaleFactor; for example,
            // widths 10 and 12 with a factor of 2.3 give 27.6.
            double len_Wid = upText.box.Width;
            if (len_Wid < dowText.box.Width)
            {
                len_Wid = dowText.box.Width;
            }

            len_Wid = len_Wid * this.ScaleFactor;
            if (rigText != null)
            {
                // With a right text, the centre shifts left by half of that text's gap plus width,
                // so the whole group stays centred on the given point.
                cen.x = cen.x - (rigText.Gap + rigText.box.Width) * 0.5;
            }

            Point3d2 up_p = new Point3d2(cen.x, cen.y + upText.Gap + upText.box.Height * .5);
            MatrixOp.MoveToPoint(upText.DBtext, up_p, false);

            Point3d2 mo_do_D = new Point3d2(cen.x, cen.y - dowText.Gap - dowText.box.Height * 0.5);
            MatrixOp.MoveToPoint(dowText.DBtext, mo_do_D, false);

            // The boxes are rebuilt because the moves leave the old boxes at the positions the
            // texts had before moving.
            upText.box = new LanveRix.Engine.CadDatOp.SortBox(upText.DBtext);
            dowText.box = new LanveRix.Engine.CadDatOp.SortBox(dowText.DBtext);

            //开始计算
            double we;
            // This is half the vertical gap between the lower text's top and the upper text's
            // bottom; for example, a top at 5 and a bottom at 9 give 2, so the line sits at 7.
            double uploginf = (dowText.box.TopLeft.Y - upText.box.BotLeft.Y) * 0.5;
            if (uploginf > 0)
            {
                we = dowText.box.TopLeft.Y + uploginf;
            }
            else
            {
                // If the texts touch or overlap, the line falls back to the centre height.
                we = cen.y;
            }
            Point3d2 cen_line_ls = new Point3d2(cen.x - len_Wid * 0.5, we);
            Point3d2 cen_line_le = new Point3d2(cen.x + len_Wid * 0.5, we);
            if (rigText != null)
            {
                // The right text is centred one gap past the line's right end, at the line's
                // height.
                Point3d2 cen_rig_L = new Point3d2(cen_line_le.x + rigText.Gap + rigText.box.Width * 0.5, we);
                MatrixOp.MoveToPoint(rigText.DBtext, cen_rig_L, false);
            }

            if (this.isDraw)
            {
                this.Outline = new Polyline();
                this.Outline.Layer = this.layer;
                this.Outline.ColorIndex = this.ColorIndex;
                List<Point3d2> linePoints = new List<Point3d2>();
                linePoints.Add(cen_line_ls);
                linePoints.Add(cen_line_le);
                LanveRix.Engine.CadDatOp.ObjVer.SetPolyline(this.Outline, linePoints, false);
                if (this.xdat != null)
                {
                    this.Outline.XData = this.xdat;
                }
                LanveRix.CadUtil.AddEn_(this.Outline);
                // A zero or negative lineWidth leaves the polyline at its default width.
                if (this.lineWidth > 0)
                {
                    this.Outline.ConstantWidth = this.lineWidth;
                }
            }
        }

        public void CreateLine(Point3d2 cen, DBTextPar upText, DBTextPar dowText) { CreateLine(cen, upText, dowText, null); }


        public FenShuLine()
        {
        }

        /// <summary>
        /// 图层, 颜色索引, 线长倍数 (相对较宽的文字), 线宽
        /// </summary>
        public FenShuLine(string layer, int colorIndex, double scaleFactor, double lineWidth)
        {
            this.layer = layer;
            this.ColorIndex = colorIndex;
            this.ScaleFactor = scaleFactor;
            this.lineWidth = lineWidth;
        }
        
    }
}
