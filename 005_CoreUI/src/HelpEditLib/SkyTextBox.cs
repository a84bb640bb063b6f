/*
 * A TextBox subclass whose constructor only sets Enabled to true.
 */
using System.Windows.Forms;

namespace HelpEditLib
{
    public class SkyTextBox : TextBox
    {
        public SkyTextBox()
        {
            this.Enabled = true;
        }
    }
}
