/*
 * Holds a font and back colour pair for text grid cells, writes it into a cell's style and checks
 * whether a cell's style matches it.
 */
using System.Drawing;
using System.Windows.Forms;

namespace CoreUI
{
    public class CellColor
    {
        public Color fontColor;
        public Color backColor;

        /// <summary>
        /// a, r and g fill the red, green and blue channels, fully opaque; bh sets an equal gray
        /// back colour.
        /// </summary>
        public CellColor(int a, int r, int g, int bh)
        {
            fontColor = Color.FromArgb(a, r, g);
            backColor = Color.FromArgb(bh, bh, bh);
        }

        public CellColor(Color col,int bh)
        {
            fontColor = col;
            backColor = Color.FromArgb(bh, bh, bh);
        }

        public CellColor()
        { 
        }

        public void SetCell(DataGridViewTextBoxCell celll)
        {
            celll.Style.BackColor = backColor;
            celll.Style.ForeColor = fontColor;
        }

        public bool isEarCell(DataGridViewTextBoxCell celll)
        {
            if (celll.Style.BackColor == backColor && celll.Style.ForeColor == fontColor)
            {
                return true;
            }
            return false;
        }
    }
}
