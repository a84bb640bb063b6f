/*
 * Paints a 26 by 26 arrow image chosen by IsSel, with Text drawn beside it at (32, 4) in the
 * caller's font and color.
 */
using System.Drawing;
using System.Windows.Forms;
using CoreSYS;
using CoreUI.Properties;

namespace CoreUI
{
    public class SkyWaitImg : SkyCon
    {
        private bool isSel;

        public ARGB FontColor;
        public PELVILIAFont font;

        public bool IsSel
        {
            get { return isSel; }
            set
            {
                // Setting IsSel repaints at once so the other arrow shows.
                isSel = value;
                Refresh();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (IsSel)
                Dr.DrawImage(e.Graphics, new Rectangle(0, 0, 26, 26), Resources.ArrowB26);
            else
                Dr.DrawImage(e.Graphics, new Rectangle(0, 0, 26, 26), Resources.Arrow26);
            // FontColor is taken from ForeColor only on the first paint, so later ForeColor
            // changes are not seen.
            if (FontColor == null)
                FontColor = new ARGB(ForeColor);
            // font has no default, so it must be set before the first paint.
            e.Graphics.DrawString(Text, font.Font, FontColor.Brush, 32, 4);
        }

        public SkyWaitImg()
        {
            SetStyle(ControlStyles.UserPaint, true);
        }
    }
}
