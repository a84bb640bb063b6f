/*
 * Paints a column of identical text labels, one per entry in the public error list, stacked in
 * rows down the control's left edge.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

using CoreUI;
using ValneBex.GisBase;

namespace LanriNex.Tool.ZBEdit
{
    public class ErrorView : SkyCon
    {
        private PELVILIAFont font = new PELVILIAFont();
        private ARGB color = new ARGB(0, 0, 0);

        public List<Point3d2> errlist;

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics gr = e.Graphics;

            for (int i = 0; i < errlist.Count; i++)
            {
                // Row i gets a 24-by-12 cell at y = i*12, so the third entry (i = 2) starts at y =
                // 24.
                Rectangle rt=new Rectangle(0, i*12, 24, 12);

                Dr.DrawString("1", font, color, rt, gr, AliType.Right, AliType.Mid, 0, StringFormatFlags.NoWrap);
            }
        }
    }
}
