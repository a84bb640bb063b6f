/*
 * Flat-styled button with placeholder text and user painting turned on, sized 40 by 26 pixels.
 */
namespace CoreUI
{
    using System.Drawing;
    using System.Windows.Forms;

    public class SkyTitleButtion : Button
    {
        public SkyTitleButtion()
        {
            this.Text = "Default";
            this.SetStyle(ControlStyles.UserPaint, true);
            base.Size = new Size(40, 0x1a);
            base.FlatStyle = FlatStyle.Flat;
        }
    }
}
