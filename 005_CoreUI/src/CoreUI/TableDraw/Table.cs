/*
 * Holds the rows (TabY), the header and a default cell format, and paints the visible window of
 * rows according to a scroll fraction, move, kept in [0,1]. draw renders into an off-screen
 * bitmap. It takes the header's column rectangles, shifts them to the first visible row, and draws
 * rows downward until it passes the control's bottom. It then draws the header and conf.bar over
 * the rows and copies the bitmap to the target Graphics in one call.
 */
using System.Collections.Generic;
using System.Drawing;

namespace CoreUI.TableDraw
{
    public partial class Table
    {
        /// <summary>
        /// Scroll position as a fraction of the scrollable height; the move setter keeps it within
        /// [0,1].
        /// </summary>
        double moveValue;
        public System.Collections.Generic.List<TabX>   TabY;
        public TabHeader header;
        public cellFormat format;
        public bool IsScrollBar;
        public double move
        {
            // Out-of-range values are clamped rather than rejected, so callers can add scroll
            // steps without checking bounds.
            set 
            {
                if (value > 1)
                {
                    moveValue = 1;
                    return;
                }
                if(value <0)
                {
                     moveValue = 0;
                }else
                {
                    moveValue = value;
                }
            }
            get
            {
                return moveValue;
            }
        }
        public int Count
        {
            get
            {
                return TabY.Count;
            }
        }
        public TabX this[int y]
        {
            get
            {
                
                // Out-of-range rows yield null instead of throwing.
                if (y >= TabY.Count||y<0) return null;
                return TabY[y];
            }
            
        }


        public Cell this[int x, int y]
        {
            get
            {
                if(y>=TabY.Count)return null;
                TabX X = TabY[y];
                if(X.cells.Count<=x)return null;
                return X.cells[x];
            }
        }
        public void draw(Graphics gc,TableConfig conf,TableDrw td)
        {
            using (Bitmap b = new Bitmap(td.Width,td.Height))
            using (Graphics g = Graphics.FromImage(b))
            {
                List<Rectangle> rects = header.GetRect(conf,td);

                int startX = 0;
                double spanX = 0;

                if (Count > 0)
                {

                    // spanX is the hidden content height in pixels (plus one row for the header
                    // when it is shown), scaled by move into the scroll offset. startX is the
                    // first visible row and y is how many of its pixels are scrolled off. Example:
                    // CellHeight 20, 100 rows, height 400, header shown, move 0.5 give span 1620,
                    // offset 810, startX 40 and y 10.
                    spanX = Count * conf.CellHeight- td.Height;

                    if(td.conf.headeIsVis){
                        spanX = spanX + conf.CellHeight;
                    }

                    if (spanX < 0) spanX = 0;

                    spanX = spanX * move;

                    startX = (int)(spanX / conf.CellHeight);
                    int y = (int)(conf.CellHeight*(spanX / conf.CellHeight-startX));

                    // Moves the header-row rectangles to the first data row, pulled up by y so the
                    // partly scrolled row is clipped at the top.
                    ShiftRects(rects,0,conf.CellHeight-y);

                    for (int i = startX; i < Count; i++)
                    {
                        if (i < 0) continue;

                        this[i].draw(g, rects);
                        Dr.DrawLine(rects[0].X, rects[0].Y+rects[0].Height-1, rects[rects.Count-1].X+rects[0].Width, rects[0].Y+rects[0].Height-1, conf.lineColor, g);
                        ShiftRects(rects, 0, conf.CellHeight);
                        // Stops once the next row would start below the visible area.
                        if (rects[0].Y >= td.Height) break;
                    }

                }

                // The header and bar are drawn after the rows so they cover any row painted
                // beneath them.
                header.draw(g, conf, td);
                conf.bar.draw(g, conf, td);

                gc.DrawImage(b, 0, 0);
            }
        }

        /// <summary>
        /// Rectangle is a value type, so each entry is replaced with a new shifted rectangle rather
        /// than modified in place.
        /// </summary>
        void ShiftRects(List<Rectangle> rects, int dx, int dy)
        {
            for (int i = 0; i < rects.Count; i++) 
            {
                rects[i] = new Rectangle(rects[i].X+dx,rects[i].Y+dy, rects[i].Width,rects[i].Height);
            }
        }

        public Table(TabHeader header,cellFormat format)
        {
            TabY = new List<TabX>();
            this.header = header;
            this.format = format;
        }
    }
}
