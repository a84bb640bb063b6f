/*
 * A borderless rich text box with optimized double buffering turned on to reduce flicker when it
 * repaints.
 */
using System.Windows.Forms;

namespace CoreUI.Cons.baseCon
{
    public class SkyRichTextBox : RichTextBox
    {
        public SkyRichTextBox()
            : base()
        {
            this.BorderStyle = BorderStyle.None;
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
        }
    }
}
