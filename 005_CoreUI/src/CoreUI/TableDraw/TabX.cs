/*
 * Represents one table row: its cells plus a per-instance Guid, drawn by pairing each cell with
 * the column rectangle of the same index.
 */
using System;
using System.Drawing;
using System.Collections.Generic;

namespace CoreUI.TableDraw
{
    public class TabX
    {
        
        public List<Cell>     cells;
        public Guid guid;
        public bool isNode;
        public bool isExp;

        public TabX(List<Cell> cells)
        {
            this.cells = new List<Cell>();
            this.cells = cells;
            guid = System.Guid.NewGuid();
        }
        public Cell this [int a]
        {
            get
            {
                if (a >= cells.Count) return null;
                return cells[a];
            }
        }
        /// <summary>
        /// Draws min(rects.Count, cells.Count) cells, so cells beyond the last column are not drawn
        /// and a row with a null cell list draws nothing.
        /// </summary>
        public void draw(Graphics g, List<Rectangle> rects)
        {
            for (int i = 0; i < rects.Count; i++)
            {
                if(cells==null)continue;
                if (i >= cells.Count) break;
                cells[i].draw(g, rects[i]);
            }

        }
    }


}
