/*
 * Enlarges the tab control's page area beyond the base bounds.
 */
using System.Windows.Forms;
using System.Drawing;

namespace LanriNex.MainUI.MainUI
{
    public class SkyTabControl :
    TabControl
    {
        public override Rectangle DisplayRectangle
        {
            get
            {
                var rect = base.DisplayRectangle;
                // Shifts the left edge 3 pixels left, the right edge 2 right and the bottom 1
                // down; for example, base (4, 20, 100, 50) becomes (1, 20, 105, 51).
                return new Rectangle(rect.Left - 3, rect.Top,
                    rect.Width + 5, rect.Height + 1);
            }
        }
    }
}
