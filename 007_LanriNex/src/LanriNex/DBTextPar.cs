/*
 * Holds the settings for one single-line text entity and creates it. CreateDBtext builds the
 * DBText from the stored layer, text, height, style and colour, adds it to the drawing and records
 * its bounding box. That box drives Gap, which layouts such as the fraction line use to space
 * texts. Before CreateDBtext runs, box is null and Gap is 0.
 */
using System;
using LanveRix.Engine.CadDatOp;
using Autodesk.AutoCAD.Geometry;
using ValneBex.GisBase;
using Autodesk.AutoCAD.DatabaseServices;

namespace LanriNex
{
    public class DBTextPar
    {
        public string text;
        public string font;
        public double height;
        public bool isDraw = false;
        public double JianGe;
        /// <summary>
        /// 实际间隔大小
        /// </summary>
        public double Gap
        {
            get
            {
                if (this.box == null) return 0;
                // Spacing scales with the text's own box height; for example, height 2.5 with
                // JianGe 0.4 gives 1.0.
                return this.box.Height * this.JianGe;
            }
        }
        public ResultBuffer xdat;
        public DBText DBtext;
        public int ColorIndex;
        public string layer;
        public SortBox box = null;

        public void CreateDBtext(Point3d2 cen)
        {
            this.DBtext = new DBText();
            this.DBtext.Layer = this.layer;
            // Blank or whitespace-only text is replaced by a string-table entry, so the entity is
            // not left with empty text.
            if (this.text.Trim() != "")
            {
                this.DBtext.TextString = this.text;
            }
            else
            {
                this.DBtext.TextString = Resources2.StringTable.GetString2(7616);
            }
            this.DBtext.Height = this.height;
            this.DBtext.Position = new Point3d(cen.x, cen.y, 0);
            this.DBtext.TextStyle = LanveRix.CadUtil.TabOps.font.GetObj(this.font).font.ObjectId;
            this.DBtext.ColorIndex = this.ColorIndex;
            if (this.xdat != null)
            {
                this.DBtext.XData = this.xdat;
            }
            LanveRix.CadUtil.AddEn_(this.DBtext);
            // The box reflects the entity's position at this moment, so callers that move the text
            // must rebuild it.
            this.box = new SortBox(this.DBtext);
        }




        public DBTextPar(string lay,string text, string font, double height, double JianGe,int ColorIndex)
        {
            this.layer = lay;
            this.text = text;
            this.font = font;
            this.height = height;
            this.JianGe = JianGe;
            this.ColorIndex = ColorIndex;
            this.isDraw = true;
        }
        
    }
}
