/*
 * Pairs a font colour with a grey background, applies the pair to a grid text cell's style and
 * tests whether a cell's style already holds exactly that pair.
 */
namespace CoreUI
{
    using System.Drawing;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;

    public class CellColor
    {
        public Color fontColor;
        public Color backColor;
        public CellColor(int a, int r, int g, int bh)
        {
            // The three values map to FromArgb red, green and blue in turn, fully opaque.
            this.fontColor = Color.FromArgb(a, r, g);
            this.backColor = Color.FromArgb(bh, bh, bh);
        }

        public CellColor(Color col, int bh)
        {
            this.fontColor = col;
            this.backColor = Color.FromArgb(bh, bh, bh);
        }

        /// <summary>
        /// Both colours stay default, equal to Color.Empty.
        /// </summary>
        public CellColor()
        {
        }

        public void SetCell(DataGridViewTextBoxCell celll)
        {
            celll.Style.BackColor = this.backColor;
            celll.Style.ForeColor = this.fontColor;
        }

        public bool isEarCell(DataGridViewTextBoxCell celll)
        {
            if ((celll.Style.BackColor == this.backColor) && (celll.Style.ForeColor == this.fontColor))
            {
                return true;
            }
            return false;
        }
    }
}
