/*
 * Lays out and paints a table's header row. GetRect splits the space between the ShrinkBar width
 * and the scroll bar into one rectangle per column, using the fractions in TableConfig.heade. draw
 * paints each header Cell into its matching rectangle, but only when headeIsVis is set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;

namespace CoreUI.TableDraw
{
    public class TabHeader
    {
        public List<Cell> header;

        /// <summary>
        /// An index at or past the end returns null instead of throwing; a negative index still
        /// goes to the list.
        /// </summary>
        public Cell this[int a]
        {
            get
            {
                if (a >= header.Count)
                    return null;
                else return header[a];
            }
        }

        public List<Rectangle> GetRect(TableConfig conf, TableDrw td)
        {
            int i;
            Rectangle rect;

            //begin width
            int begin2 = conf.exp.width;
            //end width
            int end = td.Width - conf.bar.width - conf.exp.ShriWidth;

            //fit width
            int width = end - begin2;

            // When the header is hidden, the row sits one cell height above the top, at y =
            // -CellHeight.
            int CellHeight = -conf.CellHeight;
            if (conf.headeIsVis)
                CellHeight = 0;

            List<Rectangle> res = new List<Rectangle>();
            int beginx = begin2;
            for (i = 0; i < header.Count - 1; i++)
            {
                // Each column but the last takes its fraction of width, truncated; for example,
                // 0.3 of 583 gives 174.
                int size = (int)(conf.heade[i] * width);
                rect = new Rectangle(beginx, CellHeight,
                    size, conf.CellHeight);
                res.Add(rect);
                beginx += size;
            }
            // The last rectangle is always added, even for an empty header. Its width is what the
            // earlier columns leave of width, less 1, which takes up their rounding loss.
            rect = new Rectangle(beginx, CellHeight,
                     width - (beginx - begin2) - 1,
                     conf.CellHeight
                     );
            res.Add(rect);
            return res;
        }
        public void draw(System.Drawing.Graphics g, TableConfig conf, TableDrw td)
        {
            int i;
            if (!conf.headeIsVis)
                return;
            List<Rectangle> res = GetRect(conf, td);
            i = 0;
            while (i < header.Count)
            {
                header[i].draw(g, res[i]);
                i++;
            }
        }
    }
}
