/*
 * A double-buffered panel that, when IsDrawBK is set, paints only a one-pixel outline from bkColor
 * and repaints itself on every resize.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace CoreUI
{
    public class SkyPanel : Panel
    {
        public Color ColorBK
        {
            get {return  Color.FromArgb(bkColor.a, bkColor.r, bkColor.g, bkColor.b);}
            set { bkColor = new ARGB(value); } 
        }

        private ARGB bkColor;

        public bool IsDrawBK;

        public SkyPanel()
        {
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            this.SizeChanged += new EventHandler(SkyPanel_SizeChanged);
        }

        void SkyPanel_SizeChanged(object sender, EventArgs e)
        {
            this.Refresh();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (!this.IsDrawBK)
            {
                return;
            }
            // A zero-height panel gets a line along its top edge instead of a rectangle.
            if (this.Height == 0)
            {
                e.Graphics.DrawLine(bkColor.GetPen(), 0, 0, this.Width, 0);
            }
            else
            {
                // DrawRectangle covers width+1 pixels, so a 100x20 panel uses 99x19 to keep the
                // outline inside.
                e.Graphics.DrawRectangle(bkColor.GetPen(), new Rectangle(0, 0, this.Width - 1, this.Height - 1));
            }
        }
    }
}
