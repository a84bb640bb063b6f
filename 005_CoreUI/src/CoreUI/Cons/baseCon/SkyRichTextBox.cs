/*
 * Subclasses RichTextBox with only a parameterless constructor and no behavior of its own.
 */
using System.Windows.Forms;

namespace CoreUI.Cons.baseCon
{
    public class SkyRichTextBox : RichTextBox
    {
        public SkyRichTextBox()
            : base()
        {
        }
    }
}
