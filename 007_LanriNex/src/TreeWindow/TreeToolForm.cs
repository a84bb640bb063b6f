/*
 * Builds a fixed, centered tool window, hidden from the taskbar, with a tree inside a gray panel;
 * both are anchored on all sides to stretch with the form.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CoreUI;

namespace TreeWindow
{
    internal class TreeToolForm : Form
    {
        private IContainer components;
        private SkyPanel panel;
        private SkyTree tree;

        public TreeToolForm()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout stays suspended until every size is set, so anchoring is resolved once.
        /// </summary>
        private void InitializeComponent() {
            this.panel = new SkyPanel();
            this.tree = new SkyTree();
            this.panel.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel
            // 
            this.panel.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) 
            | AnchorStyles.Left) 
            | AnchorStyles.Right)));
            this.panel.ColorBK = Color.FromArgb(180, 180, 180);
            this.panel.Controls.Add(this.tree);
            this.panel.Location = new Point(12, 12);
            this.panel.Name = "panel1";
            this.panel.Size = new Size(466, 303);
            this.panel.TabIndex = 1;
            // 
            // tree
            // 
            this.tree.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) 
            | AnchorStyles.Left) 
            | AnchorStyles.Right)));
            this.tree.BackColor = SystemColors.Control;
            this.tree.BorderStyle = BorderStyle.None;
            this.tree.BseSelectedNode = null;
            this.tree.Location = new Point(3, 3);
            this.tree.Name = "treeView1";
            this.tree.Size = new Size(460, 297);
            this.tree.TabIndex = 0;
            // 
            // TreeToolForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(490, 327);
            this.Controls.Add(this.panel);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FOTao5nVSXwoc";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Экспорт выбранных объектов";
            this.panel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
