/*
 * A CenForm is a form with a light grey background and a fixed client size. Its constructor sets
 * these up and then passes the form to CoreSYS.OsHelper.SetCenForm.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CoreUI
{
    public class CenForm : Form
    {
        private IContainer components;
        public CenForm()
        {
            // Init runs first, so the form passed on below already has its size, colour and text.
            Init();
            CoreSYS.OsHelper.SetCenForm(this);
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void Init()
        {
            SuspendLayout();
            // Font scaling is measured against a 6x12 baseline.
            AutoScaleDimensions = new SizeF(6, 12);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.FromArgb(250, 250, 250);
            ClientSize = new Size(284, 262);
            Name = PartStrings.CoreUiStrings.Get(3088);
            Text = PartStrings.CoreUiStrings.Get(3088);
            ResumeLayout(false);
        }
    }
}
