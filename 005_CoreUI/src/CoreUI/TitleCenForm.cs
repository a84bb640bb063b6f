/*
 * A CenForm with a blue title strip docked at the top, whose label text is exposed as Title, and a
 * handler that chooses which top-level button gets focus.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace CoreUI
{
    public class TitleCenForm : CenForm
    {
        public bool isOK;
        private IContainer components = (IContainer)null;
        private Panel panTitle;
        private Label labTitle;

        public string Title
        {
            get
            {
                return this.labTitle.Text;
            }
            set
            {
                this.labTitle.Text = value;
            }
        }

        public TitleCenForm()
        {
            this.InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (this.components != null && disposing)
                this.components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.panTitle = new Panel();
            this.labTitle = new Label();
            this.panTitle.SuspendLayout();
            this.SuspendLayout();
            this.panTitle.BackColor = Color.DodgerBlue;
            this.panTitle.Controls.Add(this.labTitle);
            this.panTitle.Dock = DockStyle.Top;
            this.panTitle.Location = new Point(0, 0);
            this.panTitle.Name = PartStrings.CoreUiStrings.Get(3132);
            this.panTitle.Size = new Size(709, 56);
            this.panTitle.TabIndex = 17;
            this.labTitle.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.labTitle.BackColor = Color.DodgerBlue;
            this.labTitle.Font = new Font(PartStrings.CoreUiStrings.Get(3148), 18f, FontStyle.Regular, GraphicsUnit.Point, (byte)134);
            this.labTitle.ForeColor = Color.White;
            this.labTitle.Location = new Point(3, 12);
            this.labTitle.Name = PartStrings.CoreUiStrings.Get(3160);
            this.labTitle.Size = new Size(703, 31);
            this.labTitle.TabIndex = 11;
            this.labTitle.Text = PartStrings.CoreUiStrings.Get(3186);
            this.labTitle.TextAlign = ContentAlignment.MiddleCenter;
            this.AutoScaleDimensions = new SizeF(6f, 12f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.FromArgb(250, 250, 250);
            this.ClientSize = new Size(709, 544);
            this.Controls.Add(this.panTitle);
            this.Name = PartStrings.CoreUiStrings.Get(3194);
            this.Text = PartStrings.CoreUiStrings.Get(3194);
            this.panTitle.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private void TitleCenForm_Shown(object sender, EventArgs e)
        {
            List<Button> buttons = new List<Button>();
            // Only direct children of the form are scanned, so buttons inside panTitle or any
            // other container are skipped.
            foreach (Control control in this.Controls)
            {
                if (control is Button)
                    buttons.Add(control as Button);
            }
            List<Button> defaults = buttons.Where(b => b.Tag != null && b.Tag.ToString() == PartStrings.CoreUiStrings.Get(29246)).ToList();
            // If exactly one button's Tag text matches the looked-up string, that button gets
            // focus. If none or several match, the first button in Controls order gets focus, and
            // if there are no buttons, nothing does.
            if (defaults.Count == 1)
            {
                defaults[0].Focus();
                return;
            }
            if (buttons.Count != 0)
                buttons[0].Focus();
        }
    }
}
