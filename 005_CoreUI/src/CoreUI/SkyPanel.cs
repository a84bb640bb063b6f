/*
 * A double-buffered panel that repaints fully on every resize and draws only a thin outline in
 * ColorBK, which defaults to RGB 180,180,180 and is stored as an ARGB. With IsDrawBK set it draws
 * a single line along the top edge; otherwise it draws a border rectangle around the whole client
 * area.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CoreUI
{
    public class SkyPanel:Panel
    {
        ARGB ColorBK_ARGB;

        public Color ColorBK
        {
            get {
                return Color.FromArgb(ColorBK_ARGB.a, ColorBK_ARGB.r, ColorBK_ARGB.g, ColorBK_ARGB.b);
            }
            set
            {
                ColorBK_ARGB = new ARGB(value);
            }
        }
        public bool IsDrawBK = true;

        public SkyPanel() : base()
        {
            this.ColorBK = Color.FromArgb(180, 180, 180);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            this.SizeChanged += SkyPanel_SizeChanged;
            this.SetStyle(System.Windows.Forms.ControlStyles.AllPaintingInWmPaint, true);
        }

        private void SkyPanel_SizeChanged(object sender, EventArgs e)
        {
            this.Refresh();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (IsDrawBK)
            {
                // Only the top-line mode skips drawing for a zero-height panel.
                if (this.Height == 0)
                    return;
                e.Graphics.DrawLine(ColorBK_ARGB.GetPen(), 0, 0, this.Width, 0);
            }
            else
            {
                e.Graphics.DrawRectangle(ColorBK_ARGB.GetPen(), new Rectangle(0, 0, this.Width - 1, this.Height - 1));
            }
        }
    }
}
