/*
 * Lays out a control with a tree pane on the left and a right area split horizontally into top and
 * bottom panels. The constructor runs InitializeComponent, which suspends layout on every
 * container while docking and sizing the children, then resumes it once all are attached.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using CoreSYS;


namespace CoreSYS.Script
{
    public class ScriptView : UserControl
    {
        #region _INIT_

        /// <summary>
        /// Dispose releases this only when it is non-null.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public ScriptView() { InitializeComponent(); }

        private void InitializeComponent()
        {
            splitMain = new SplitContainer();
            panelTree = new CoreUI.SkyPanel();
            treeScripts = new CoreUI.SkyTree();
            splitRight = new SplitContainer();
            panelTop = new CoreUI.SkyPanel();
            panelBottom = new CoreUI.SkyPanel();

            splitMain.Panel1.SuspendLayout();
            splitMain.Panel2.SuspendLayout();
            splitMain.SuspendLayout();
            panelTree.SuspendLayout();
            splitRight.Panel1.SuspendLayout();
            splitRight.Panel2.SuspendLayout();
            splitRight.SuspendLayout();
            SuspendLayout();

            splitMain.Dock = DockStyle.Fill;
            splitMain.Location = new Point(0, 0);
            splitMain.Name = "splitMain";

            splitMain.Panel1.Controls.Add(panelTree);
            splitMain.Panel2.Controls.Add(splitRight);
            splitMain.Size = new Size(598, 413);
            splitMain.SplitterDistance = 199;
            splitMain.TabIndex = 0;

            panelTree.BackColor = Color.FromArgb(250, 250, 250);
            panelTree.ColorBK = Color.FromArgb(180, 180, 180);
            panelTree.Controls.Add(treeScripts);
            panelTree.Dock = DockStyle.Fill;
            panelTree.Location = new Point(0, 0);
            panelTree.Name = "panelTree";
            panelTree.Size = new Size(199, 413);
            panelTree.TabIndex = 0;

            treeScripts.BackColor = Color.FromArgb(250, 250, 250);
            treeScripts.BorderStyle = BorderStyle.None;
            treeScripts.BseSelectedNode = null;
            treeScripts.Location = new Point(3, 3);
            treeScripts.Name = "treeScripts";
            treeScripts.Size = new Size(193, 407);
            treeScripts.TabIndex = 0;

            splitRight.Dock = DockStyle.Fill;
            splitRight.Location = new Point(0, 0);
            splitRight.Name = "splitRight";
            splitRight.Orientation = Orientation.Horizontal;

            splitRight.Panel1.Controls.Add(panelTop);
            splitRight.Panel2.Controls.Add(panelBottom);
            splitRight.Size = new Size(395, 413);
            splitRight.SplitterDistance = 178;
            splitRight.TabIndex = 3;

            panelTop.BackColor = Color.FromArgb(250, 250, 250);
            panelTop.ColorBK = Color.FromArgb(180, 180, 180);
            panelTop.Dock = DockStyle.Fill;
            panelTop.Location = new Point(0, 0);
            panelTop.Name = "panelTop";
            panelTop.Size = new Size(395, 178);
            panelTop.TabIndex = 1;
            panelTop.Paint += new PaintEventHandler(panelTop_Paint);

            panelBottom.BackColor = Color.FromArgb(250, 250, 250);
            panelBottom.ColorBK = Color.FromArgb(180, 180, 180);
            panelBottom.Dock = DockStyle.Fill;
            panelBottom.Location = new Point(0, 0);
            panelBottom.Name = "panelBottom";
            panelBottom.Size = new Size(395, 231);
            panelBottom.TabIndex = 2;

            AutoScaleDimensions = new SizeF(6F, 12F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(splitMain);
            Name = "ScriptView";
            Size = new Size(598, 413);

            splitMain.Panel1.ResumeLayout(false);
            splitMain.Panel2.ResumeLayout(false);
            splitMain.ResumeLayout(false);
            panelTree.ResumeLayout(false);
            splitRight.Panel1.ResumeLayout(false);
            splitRight.Panel2.ResumeLayout(false);
            splitRight.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion _INIT_

        #region _FIELDS_

        private CoreUI.SkyPanel panelTree;
        private CoreUI.SkyTree treeScripts;
        private SplitContainer splitRight;
        private CoreUI.SkyPanel panelTop;
        private CoreUI.SkyPanel panelBottom;
        private SplitContainer splitMain;

        #endregion _FIELDS_

        #region _EVENTS_

        private void Panel_Paint(object sender, PaintEventArgs e) { }

        private void View_Changed(object sender, EventArgs e) { }

        private void panelTop_Paint(object sender, PaintEventArgs e) { }

        #endregion _EVENTS_

        #region _FUNCTIONS_

        /// <summary>
        /// Releases the components container only on explicit disposal, then always passes the call
        /// on to the base class.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }

            base.Dispose(disposing);
        }

        #endregion _FUNCTIONS_
    }
}
