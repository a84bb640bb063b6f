/*
 * Holds the header row's cells and computes one column rectangle per header cell. Table.draw
 * reuses these rectangles, shifted down, as the layout for every data row. Column widths come from
 * the fractions in conf.heade, scaled to the space between conf.exp.width and the widths reserved
 * on the right. Drawing the header itself is skipped when the header is hidden.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace CoreUI.TableDraw
{
    public class TabHeader
    {
        public  System.Collections.Generic.List<Cell>     header; 
        public Cell this [int a]
        {
            get
            {
                if (a >= header.Count) return null;
                return header[a];
            }
        }

        /// <summary>
        /// Every column except the last gets (int)(fraction × rWidth), and the last takes what is
        /// left minus one pixel, which absorbs the truncation. Example: with rWidth 300 and
        /// fractions 0.25/0.25/0.5, the widths are 75, 75 and 300−150−1 = 149.
        /// </summary>
        public List<Rectangle> GetRect(TableConfig conf,TableDrw td) 
        {
            int StartX = conf.exp.width;
            int rWidth = td.Width-conf.bar.width-conf.exp.ShriWidth-StartX;
            // With the header hidden, the rectangles start one row above the top, so after
            // Table.draw shifts them down by a row height the first data row lands at Y 0.
            int StartY = 0-conf.CellHeight;
            if(conf.headeIsVis)
            {
                StartY = 0;
            } 
            System.Collections.Generic.List<Rectangle> r=new List<Rectangle>();
            int lastx = StartX;
            int i;
            for (i = 0; i < header.Count-1; i++)
            {
                int width = (int)(conf.heade[i] * rWidth);
                Rectangle rect = new Rectangle(lastx, StartY, width, conf.CellHeight);
                r.Add(rect);
                lastx = lastx + width;
            }
            Rectangle lastRect = new Rectangle(lastx, StartY,rWidth-(lastx-StartX)-1, conf.CellHeight);
             r.Add(lastRect);

                return r;
            
        }

       
        
        public void draw(Graphics g, TableConfig conf, TableDrw td) 
        {
            if (!conf.headeIsVis) return;
            // Rectangles are recomputed on each call, so changes to td's width are picked up on
            // every paint.
            List<Rectangle> R= GetRect(conf,td);
            for (int i = 0; i < header.Count; i++)
            {

                header[i].draw(g,R[i]);
               
            }


        }
        
    }
}
