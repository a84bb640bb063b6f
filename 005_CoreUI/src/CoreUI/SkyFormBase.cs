/*
 * A TabForm subclass that disposes its components container along with the form, and that has a
 * routine setting its size, scaling, name and caption.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CoreUI
{
    public class SkyFormBase : TabForm
    {
        private IContainer components = (IContainer)null;
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            SuspendLayout();
            tabConX1.Size = new Size(243, 0);
            AutoScaleDimensions = new SizeF(6, 12);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(483, 338);
            Name = PartStrings.CoreUiStrings.Get(3106);
            Text = PartStrings.CoreUiStrings.Get(3106);
            ResumeLayout(false);
        }
    }
}
