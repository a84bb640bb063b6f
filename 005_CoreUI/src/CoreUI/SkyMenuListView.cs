/*
 * Scrolls a menu list of three groups: u pinned at the top, d pinned below the scrolling band, and
 * c moving inside it. Position is a fraction, 0 with the first c entry at the band top and 1 with
 * the last at its bottom; a left-button drag shifts it by the pixel offset over the overflow
 * height. 回弹定时器, handed to ConMove.m, eases it back toward 0..1, and each paint lays entries out
 * from it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Linq;
using CoreSYS;

namespace CoreUI
{
    public class SkyMenuListView : SkyCon
    {
        public List<SkyMenuControl> u = new List<SkyMenuControl>();
        public List<SkyMenuControl> c = new List<SkyMenuControl>();
        public List<SkyMenuControl> d = new List<SkyMenuControl>();

        public int uH=> u.Sum(t => t.Height);
        public int cH => c.Sum(t => t.Height);
        public int dH => d.Sum(t => t.Height);

        /// <summary>
        /// E.g. Height 300 with one 36 px entry each in u and d gives a band at Y 36, 228 high.
        /// </summary>
        public Rectangle drawRect => new Rectangle(0,uH,this.Width, Height-uH-dH);

        /// <summary>
        /// Scrollable overflow in pixels, negative when c fits inside the band, e.g. cH 180 in a
        /// 228 band gives -48.
        /// </summary>
        public double 移动区域高度 => cH- drawRect.Height;

        double 车速 = 0;
        double 阻止减速 = 0;
        double 阻尼减速 = 0;

        /// <summary>
        /// Reads 0 in the designer; setting a new value restarts 阻止减速 at 1, and every set requests
        /// a repaint.
        /// </summary>
        public double scrollBar {
            get {
                if (OSEnvironment.IsInDesignMode())
                    {
                    return 0;
                }
                return 阻尼减速;
            }
            set {
                if (value != 阻尼减速)
                    阻止减速 = 1;
                阻尼减速 = value;
                Invalidate();
            }
        }

        void 回弹定时器()
        {
            if (车速 != 0)
            {
                double a = 0.85;
                scrollBar -= 车速;
                if (scrollBar < 0 && 车速 > 0)
                {
                    a = 0.6;
                }
                else if (scrollBar > 1 && 车速 < 0)
                {
                    a = 0.6;
                }
                车速 *= a;
                if (Math.Abs(车速) * 移动区域高度 < 0.8 || double.IsInfinity(车速) || double.IsNaN(车速) || 车速 == double.NaN)
                {
                    车速 = 0;
                }
            }
            else if (移动区域高度 < 0)
            {
                // While c fits, any position eases toward 0 by 20% per call.
                if (scrollBar < -0.001)
                {
                    scrollBar += Math.Abs(scrollBar) * 0.2;
                }
                else if (scrollBar > 0.001)
                {
                    scrollBar -= Math.Abs(scrollBar) * 0.2;
                }
            }
            else if (Math.Abs(scrollBar) > 0.0001)
            {
                // Otherwise a position outside 0..1 moves 20% of the way back to the nearer bound
                // per call, e.g. 1.5 becomes 1.4 and -0.5 becomes -0.4.
                if (scrollBar < -0.0001)
                {
                    scrollBar += Math.Abs(scrollBar) * 0.2;
                }
                else if (scrollBar > 1.0001)
                {
                    scrollBar += (1 - scrollBar) * 0.2;
                }
            }

            // 阻止减速 shrinks 5% per call and keeps requesting repaints until it falls to 0.01, about
            // 90 calls after a change.
            if (阻止减速 > 0.01)
            {
                阻止减速 *= 0.95;
                Invalidate();
            }
        }

        void SkyMenuListView_MouseMove(object a, MouseEventArgs b)
        {
            Focus();
            if (isMouseLeftDown)
            {
                int y = MouseMoveOffsetY;

                if((MouseMoveUpX != -1 && MouseMoveUpY != -1) && 移动区域高度 != 0)
                {
                    // E.g. a 40 px offset over a 400 px overflow moves the position by 0.1.
                    double s = (double)y / 移动区域高度;

                    scrollBar -= s;
                }
            }
            
        }

        public SkyMenuListView():base()
        {
            ConMove.m.AddCon(this, this.回弹定时器);

            this.MouseMove += SkyMenuListView_MouseMove;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.Clear(RalvoDor.ItemPage.backColor.Color);
            Dr.SetRender(e.Graphics);
            Draw(e.Graphics);
        }

        void Draw(Graphics g)
        {
            Rectangle rectTop = Rectangle.Empty;
            // scrollBar 0.5 with a 400 px overflow starts the first entry 200 px above the band
            // top; later entries stack under the previous one.
            double run = (0 - scrollBar) * 移动区域高度;
            foreach (var menut in c)
            {
                double drawY = run;
                Rectangle rect;
                if (rectTop.IsEmpty)
                {
                    rect = new Rectangle(drawRect.X - 1, (int)(drawRect.Y + drawY), drawRect.Width + 1, menut.Height);
                }
                else
                {
                    rect = new Rectangle(drawRect.X - 1, rectTop.Y + rectTop.Height, drawRect.Width + 1, menut.Height);
                }
                rectTop = rect;
                menut.rect = rect;
                menut.isFire = Dr.RectInP(rect, MouseX, MouseY);


                // Entries outside the band keep their rect and isFire but are not painted; u and d
                // are drawn afterwards, over the band edges.
                if (rect.Bottom <= drawRect.Y)
                {
                    continue;
                }

                if (rect.Y < drawRect.Bottom)
                    menut.Draw(g);
            }

            // The pinned items: u from the top, d from the bottom of the scrolling band.
            foreach (var pinned in new[] { u, d })
            {
                int fixedY = pinned == u ? 0 : drawRect.Bottom;
                foreach (var menut in pinned)
                {
                    Rectangle rect = new Rectangle(drawRect.X - 1, fixedY, drawRect.Width + 1, menut.Height);
                    menut.rect = rect;
                    menut.isFire = Dr.RectInP(rect, MouseX, MouseY);
                    menut.Draw(g);
                    fixedY += menut.Height;
                }
            }
        }
    }
}
