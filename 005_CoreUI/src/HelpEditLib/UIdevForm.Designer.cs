using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CoreSYS;
using CoreUI;

namespace HelpEditLib
{
    public partial class UIdevForm : Form
    {
        public delegate void funPB(List<object> cs);

        public List<object> cons;
        private funPB callback;
        public bool isok;
        private IContainer components;
        private SkyTree treeItems;
        private Button btnUp;
        private Button btnDown;
        private Button btnOk;
        private ContextMenuStrip menuTree;
        private ToolStripMenuItem menuSpace05;
        private ToolStripMenuItem menuSpace10;
        private ToolStripMenuItem menuSpace15;
        private ToolStripSeparator menuSeparator;
        private ToolStripMenuItem menuDelete;
        private Button btnColumns;
        private Label lblColumns;
        private TextBox txtColumns;
        private Button btnClearSpacing;
        private ToolStripMenuItem menuSpace02;
        private Button btnTop;
        private Button btnBottom;

        public UIdevForm()
        {
            cons = new List<object>();
            InitializeComponent();
        }

        public UIdevForm(List<Control> cs, funPB fun)
        {
            cons = new List<object>();
            InitializeComponent();

            callback = fun;
            CoreSYS.LinqExp.SortSky(cs, (ooa, oob) => ooa.TabIndex > oob.TabIndex);
            for (int i = 0; i < cs.Count; i++)
            {
                if (i > 0)
                {
                    int j = cs[i].Location.Y - cs[i - 1].Location.Y;
                    if (j > 0)
                        if (j < cs[i].Size.Height)
                            cons.Add(1.0);
                        else
                            cons.Add(1.2);
                }
                cons.Add(cs[i]);
            }
            ShowList();
            treeItems.MouseDown += (a, b) =>
            {
                if (b.Button == MouseButtons.Right)
                {
                    if (treeItems.SelectedNode != null)
                        menuTree.Show(
                            Cursor.Position.X, Cursor.Position.Y + 12);
                }
            };
        }

        public void UpList()
        {
            cons.Clear();
            for (int i = 0; i < treeItems.Nodes.Count; i++)
                cons.Add(treeItems.Nodes[i].Tag);
        }

        private void ShowList()
        {
            treeItems.Nodes.Clear();
            for (int i = 0; i < cons.Count; i++)
                if (cons[i] is Control)
                {
                    Control c = cons[i] as Control;
                    TreeNode d = new System.Windows.Forms.TreeNode(c.Name);
                    d.Tag = c;
                    treeItems.Nodes.Add(d);
                }
                else
                {
                    double s = (double)cons[i];
                    TreeNode a = new TreeNode(s.ToString());
                    a.Tag = s;
                    treeItems.Nodes.Add(a);
                }
        }

        private void btnUp_Click(object a, EventArgs b)
        {
            TreeNode c = treeItems.SelectedNode;
            if (c == null) return; int n = c.Index;
            if (n == 0) return;

            object nn = treeItems.Nodes[n - 1].Tag;
            string t = treeItems.Nodes[n - 1].Text;
            treeItems.Nodes[n - 1].Tag =
                treeItems.Nodes[n].Tag;
            treeItems.Nodes[n - 1].Text =
                treeItems.Nodes[n].Text;
            treeItems.Nodes[n].Tag = nn;
            treeItems.Nodes[n].Text = t;
            treeItems.SelectedNode = treeItems.Nodes[n - 1];
        }

        private void btnDown_Click(object a, EventArgs b)
        {
            TreeNode c = treeItems.SelectedNode;
            if (c == null) return; int n = c.Index;
            if (n == treeItems.Nodes.Count - 1) return;

            object nn = treeItems.Nodes[n + 1].Tag;
            string t = treeItems.Nodes[n + 1].Text;
            treeItems.Nodes[n + 1].Tag =
                treeItems.Nodes[n].Tag;
            treeItems.Nodes[n + 1].Text =
                treeItems.Nodes[n].Text;
            treeItems.Nodes[n].Tag = nn;
            treeItems.Nodes[n].Text = t;
            treeItems.SelectedNode = treeItems.Nodes[n + 1];
        }

        private void btnOk_Click(object a, EventArgs b)
        {
            isok = true;
            UpList();
            callback(cons);
        }

        private void menuDelete_Click(object a, EventArgs b)
        {
            treeItems.Nodes.Remove(
                treeItems.SelectedNode);
        }

        private void InsertSpacing(int a, double b)
        {
            TreeNode c = new TreeNode(b.ToString());
            c.Tag = b;
            treeItems.Nodes.Insert(a + 1, c);
            treeItems.SelectedNode = c;
        }

        private void menuSpace05_Click(object a, EventArgs b)
        {
            InsertSpacing(treeItems.SelectedNode.Index, 0.5);
        }

        private void menuSpace02_Click(object a, EventArgs b)
        {
            InsertSpacing(treeItems.SelectedNode.Index, 0.2);
        }

        private void menuSpace10_Click(object a, EventArgs b)
        {
            InsertSpacing(treeItems.SelectedNode.Index, 1.0);
        }

        private void menuSpace15_Click(object a, EventArgs b)
        {
            InsertSpacing(treeItems.SelectedNode.Index, 1.5);
        }

        private void btnColumns_Click(object a, EventArgs b)
        {
            UpList(); int j = 2;
            if (!int.TryParse(txtColumns.Text, out j) || j == 0) j = 2;
            List<object> ols = new List<object>();

            int cc = 0;
            foreach (object o in cons)
            {
                if (o is Control)
                {
                    ols.Add(o);
                    cc++;
                    if (cc % j == 0 && cons.Count > 0)
                    {
                        ols.Add(1.0);
                    }
                }
            }

            cons = ols;
            ShowList();
        }

        private void btnClearSpacing_Click(object a, EventArgs b)
        {
            UpList();
            for (int i = 0; i < cons.Count; i++)
                if (cons[i] is double)
                {
                    cons.RemoveAt(i);
                    i--;
                }
            ShowList();
        }

        private void btnTop_Click(object a, EventArgs b)
        {
            TreeNode c = treeItems.SelectedNode;
            if (c == null) return; int n = c.Index;
            UpList();

            cons.RemoveAt(n);
            cons.Insert(
                0, c.Tag);
            ShowList();
            treeItems.SelectedNode = treeItems.Nodes[0];
        }

        private void btnBottom_Click(object a, EventArgs b)
        {
            TreeNode c;
            c = treeItems.SelectedNode;
            if (c != null)
            {
                int n = c.Index;
                UpList();
                cons.RemoveAt(n);
                cons.Insert(
                    cons.Count, c.Tag);
                ShowList();
                treeItems.SelectedNode = treeItems.Nodes[
                    treeItems.Nodes.Count - 1];
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
            treeItems = new SkyTree();
            btnUp = new Button();
            btnDown = new Button();
            btnOk = new Button();
            menuTree = new ContextMenuStrip(components);
            menuDelete = new ToolStripMenuItem();
            menuSeparator = new ToolStripSeparator();
            menuSpace02 = new ToolStripMenuItem();
            menuSpace05 = new ToolStripMenuItem();
            menuSpace10 = new ToolStripMenuItem();
            menuSpace15 = new ToolStripMenuItem();
            btnColumns = new Button();
            lblColumns = new Label();
            txtColumns = new TextBox();
            btnClearSpacing = new Button();
            btnTop = new Button();
            btnBottom = new Button();
            menuTree.SuspendLayout();
            this.SuspendLayout();

            treeItems.Anchor = AnchorStyles.Left | AnchorStyles.Bottom
                 | AnchorStyles.Top;
            treeItems.BseSelectedNode = null;
            treeItems.Location = new Point(12, 38);
            treeItems.Name = PartStrings.CoreUiStrings.Get(1360);
            treeItems.Size = new Size(300, 532);
            treeItems.TabIndex = 0;

            btnUp.Anchor = AnchorStyles.Left;
            btnUp.Location = new Point(317, 236);
            btnUp.Name = PartStrings.CoreUiStrings.Get(370);
            btnUp.Size = new Size(35, 54);
            btnUp.TabIndex = 1;
            btnUp.Text =
                PartStrings.CoreUiStrings.Get(1380);
            btnUp.UseVisualStyleBackColor = true;
            btnUp.Click += new EventHandler(btnUp_Click);

            btnDown.Anchor = AnchorStyles.Left;
            btnDown.Location = new Point(317, 289);
            btnDown.Name = PartStrings.CoreUiStrings.Get(906);
            btnDown.Size = new Size(35, 54);
            btnDown.TabIndex = 2;
            btnDown.Text = PartStrings.CoreUiStrings.Get(1386);
            btnDown.UseVisualStyleBackColor = true;
            btnDown.Click += new EventHandler(btnDown_Click);

            btnOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            btnOk.Location = new Point(237, 576);
            btnOk.Name = PartStrings.CoreUiStrings.Get(992);
            btnOk.Size = new Size(75, 31);
            btnOk.TabIndex = 3;
            btnOk.Text = PartStrings.CoreUiStrings.Get(388);
            btnOk.UseVisualStyleBackColor = true;
            btnOk.Click += new EventHandler(btnOk_Click);

            menuTree.Items.AddRange(new ToolStripItem[] { menuDelete, menuSeparator, menuSpace02, menuSpace05, menuSpace10, menuSpace15 });
            menuTree.Name =
                PartStrings.CoreUiStrings.Get(1392);
            menuTree.Size = new Size(101, 120);

            menuDelete.Name = PartStrings.CoreUiStrings.Get(1406);
            menuDelete.Size = new Size(100, 22);
            menuDelete.Text = PartStrings.CoreUiStrings.Get(1448);
            menuDelete.Click += new EventHandler(menuDelete_Click);

            menuSeparator.Name =
                PartStrings.CoreUiStrings.Get(1456);
            menuSeparator.Size = new Size(97, 6);

            menuSpace02.Name =
                PartStrings.CoreUiStrings.Get(1496);
            menuSpace02.Size = new Size(100, 22);
            menuSpace02.Text = PartStrings.CoreUiStrings.Get(1536);
            menuSpace02.Click += new EventHandler(menuSpace02_Click);

            menuSpace05.Name =
                PartStrings.CoreUiStrings.Get(1546);
            menuSpace05.Size = new Size(100, 22);
            menuSpace05.Text = PartStrings.CoreUiStrings.Get(1588);
            menuSpace05.Click += new EventHandler(menuSpace05_Click);

            menuSpace10.Name =
                PartStrings.CoreUiStrings.Get(1598);
            menuSpace10.Size = new Size(100, 22);
            menuSpace10.Text = PartStrings.CoreUiStrings.Get(1638);
            menuSpace10.Click += new EventHandler(menuSpace10_Click);

            menuSpace15.Name =
                PartStrings.CoreUiStrings.Get(1644);
            menuSpace15.Size = new Size(100, 22);
            menuSpace15.Text = PartStrings.CoreUiStrings.Get(1684);
            menuSpace15.Click += new EventHandler(menuSpace15_Click);

            btnColumns.Anchor =
                AnchorStyles.Left;
            btnColumns.Location =
                new Point(118, 10);
            btnColumns.Name =
                PartStrings.CoreUiStrings.Get(938);
            btnColumns.Size = new Size(51, 22);
            btnColumns.TabIndex = 4;
            btnColumns.Text = PartStrings.CoreUiStrings.Get(1694);
            btnColumns.UseVisualStyleBackColor = true;
            btnColumns.Click += new EventHandler(btnColumns_Click);

            lblColumns.AutoSize = true;
            lblColumns.Location = new Point(12, 15);
            lblColumns.Name =
                PartStrings.CoreUiStrings.Get(788);
            lblColumns.Size = new Size(35, 12);
            lblColumns.TabIndex = 5;
            lblColumns.Text = PartStrings.CoreUiStrings.Get(1702);

            txtColumns.Location =
                new Point(54, 10);
            txtColumns.Name =
                PartStrings.CoreUiStrings.Get(1304);
            txtColumns.Size = new Size(58, 21);
            txtColumns.TabIndex = 6;
            txtColumns.Text = PartStrings.CoreUiStrings.Get(1712);

            btnClearSpacing.Anchor = AnchorStyles.Left;
            btnClearSpacing.Location = new Point(175, 9);
            btnClearSpacing.Name = PartStrings.CoreUiStrings.Get(1718);
            btnClearSpacing.Size = new Size(81, 22);
            btnClearSpacing.TabIndex = 7;
            btnClearSpacing.Text = PartStrings.CoreUiStrings.Get(1736);
            btnClearSpacing.UseVisualStyleBackColor = true;
            btnClearSpacing.Click += new EventHandler(btnClearSpacing_Click);

            btnTop.Anchor = AnchorStyles.Left;
            btnTop.Location = new Point(317, 191);
            btnTop.Name = PartStrings.CoreUiStrings.Get(1750);
            btnTop.Size = new Size(35, 44);
            btnTop.TabIndex = 8;
            btnTop.Text = PartStrings.CoreUiStrings.Get(1768);
            btnTop.UseVisualStyleBackColor = true;
            btnTop.Click += new EventHandler(btnTop_Click);

            btnBottom.Anchor = AnchorStyles.Left;
            btnBottom.Location = new Point(317, 344);
            btnBottom.Name = PartStrings.CoreUiStrings.Get(1776);
            btnBottom.Size = new Size(35, 44);
            btnBottom.TabIndex = 9;
            btnBottom.Text = PartStrings.CoreUiStrings.Get(1794);
            btnBottom.UseVisualStyleBackColor = true;
            btnBottom.Click += new EventHandler(btnBottom_Click);

            AutoScaleDimensions = new SizeF(6F, 12F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(370, 619);
            this.Controls.Add(btnBottom);
            this.Controls.Add(btnTop);
            this.Controls.Add(btnClearSpacing);
            this.Controls.Add(txtColumns); this.Controls.Add(lblColumns);
            this.Controls.Add(btnColumns); this.Controls.Add(btnOk);
            this.Controls.Add(btnDown); this.Controls.Add(btnUp);
            this.Controls.Add(treeItems);
            this.Name = PartStrings.CoreUiStrings.Get(1802);
            this.Text = PartStrings.CoreUiStrings.Get(1824);
            menuTree.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
