/*
 * Shows a tree of label fields from a DatLabelOperations source and lets the user build an
 * expression in the upper text box, with its result shown in the lower one. LoadLab fills the tree
 * and sets m_ldos. m_ldos is the shared source that textBox1_TextChanged passes each edit through
 * with RunScript. Context-menu items insert the selected node's Name into the expression, at the
 * caret or at the end, or copy it. The text box Tag holds placeholder text, and evaluation is
 * skipped while the text still equals it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CoreUI;
using CoreSYS2;
using RalvoDor._3输出.导航.MapForm;
using CoreSYS;

namespace LanriNex.CADBase.Tool.ZJDraw.MapForm
{
    public class LabView : UserControl
    {
        /// <summary>
        /// Source whose RunScript evaluates the expression; it stays null until a LoadLab call sets
        /// it, and while it is null nothing is evaluated.
        /// </summary>
        DatLabelOperations m_ldos = null;
       
        public LabView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 设置文本框的提示文本
        /// </summary>
        /// <param name="text"></param>
        public void SetDefText(string text)
        {
            // Tag is set before Text so the TextChanged raised by the next line finds Text equal
            // to the placeholder and skips evaluation.
            textBox1.Tag = text;
            textBox1.Text = text;
            textBox1_TextChanged(null, null);
        }
        /// <summary>
        /// 设置文本框灰色提示
        /// </summary>
        /// <param name="txtbox"></param>
        /// <param name="defText"></param>
        public static void SetTextBoxDefText(TextBox txtbox,
            string defText = "请输入关键字")
        {
            TextBox txtbox1 = txtbox;
            txtbox1.Text = defText;
            txtbox1.Tag = defText;
            // The initial colour is captured so the LostFocus handler can restore it when the
            // placeholder comes back; both handlers rely on Tag staying non-null.
            Color c = txtbox.ForeColor;
            txtbox1.GotFocus += (x, y) =>
            {
                if (txtbox1.Text == txtbox1.Tag.ToString())
                {
                    txtbox1.Text = "";
                    txtbox1.ForeColor = Color.FromArgb(0,0,0);
                }
            };
            txtbox1.LostFocus += (x, y) =>
            {
                if (txtbox1.Text == "")
                {
                    txtbox1.ForeColor = c;
                    txtbox1.Text = txtbox1.Tag.ToString();
                }
            };
        }
        /// <summary>
        /// Replaces the tree with the labels from dop, makes dop the evaluation source, and re-runs
        /// the current expression against it.
        /// </summary>
        public void LoadLab(DatLabelOperations dop)
        {
            skyTree1.Nodes.Clear();
            m_ldos = dop;
            skyTree1.Nodes.Add(dop.GetLabel(1, 2, contextMenuStrip1));
            if (skyTree1.Nodes.Count == 0)
            {
                skyTree1.Nodes.Add(new TreeNode("无"));
            }
            else
            {
                skyTree1.Nodes[0].Expand();
                skyTree1.Nodes[0].EnsureVisible();
            }
            // Called directly so the result box reflects the new source without waiting for an
            // edit.
            textBox1_TextChanged(null, null);

        }
        /// <summary>
        /// 加载树
        /// </summary>
        /// <param name="dat"></param>
        /// <param name="is图形"></param>
        /// <param name="isJZX"></param>
        /// <param name="isJZD"></param>
        /// <param name="addLab">追加自定义标签</param>
        public void LoadLab(zdCachDat dat, bool is图形, bool isJZX, bool isJZD, List<string> addLab)
        {
            skyTree1.Nodes.Clear();
            // With no data the tree stays empty, without the placeholder node, and m_ldos keeps
            // its previous source.
            if(dat==null)
            {
                return;
            }

            // Each flag adds one root node. m_ldos ends as the last one added, so with both isJZX
            // and isJZD set the expression is evaluated against zdNames_JZD.
            if(is图形)
            {
                skyTree1.Nodes.Add(dat.zdNames.GetLabel(1, 2, dat.layer, contextMenuStrip1,
                    addLab));
                m_ldos = dat.zdNames;
            }
            if(isJZX)
            {
                skyTree1.Nodes.Add(dat.zdNames_JZX.GetLabel(1, 2, dat.layer, contextMenuStrip1,
                    addLab));
                m_ldos = dat.zdNames_JZX;
            }
            if(isJZD)
            {
                skyTree1.Nodes.Add(dat.zdNames_JZD.GetLabel(1, 2, dat.layer, contextMenuStrip1,
                    addLab));
                m_ldos = dat.zdNames_JZD;
            }
            // Since | binds tighter than &&, this reads (isJZD or isJZX) and the chosen source has
            // no dats. Its parbodys are then rebuilt as a copy of zdNames named 其他 followed by all
            // of zdNames' parbodys, and the tree shows only that rebuilt source.
            if(isJZD|isJZX&&m_ldos.dats.Count==0)
            {
                skyTree1.Nodes.Clear();
                var v = dat.zdNames.Copy();
                v.name = "其他";
                m_ldos.parbodys.Clear();
                m_ldos.parbodys.Add(v);
                m_ldos.parbodys.AddRange(dat.zdNames.parbodys);
                skyTree1.Nodes.Add(m_ldos.GetLabel(1, 2, dat.layer, contextMenuStrip1,addLab));
            }
            if(skyTree1.Nodes.Count==0)
            {
                skyTree1.Nodes.Add(new TreeNode("无"));
            }
            else
            {
                skyTree1.Nodes[0].Expand();
                skyTree1.Nodes[0].EnsureVisible();
            }
            textBox1_TextChanged(null, null);
        }
        private void 复制ToolStripMenuItem_Click(object a, EventArgs b)
        {
            // The node's Name is the token used in expressions, so that is what is copied.
            var node = this.skyTree1.SelectedNode;
            if (node != null)
            {
                OsHelper.SetCopyDat(node.Name);
            }
        }

        /// <summary>
        /// Also called directly with null arguments after loading; the placeholder check comes
        /// first so hint text is never evaluated.
        /// </summary>
        private void textBox1_TextChanged(object a, EventArgs b)
        {
            if (textBox1.Tag != null && textBox1.Text == textBox1.Tag.ToString())
            {
                return;
            }
            if (m_ldos == null)
            {
                return;
            }
            string txt = m_ldos.RunScript(textBox1.Text, "", true);
            textBox2.Text = txt;
        }

        private void AND标签ToolStripMenuItem_Click(object a, EventArgs b)
        {
            var node = this.skyTree1.SelectedNode;
            if (node != null)
            {
                AddText(node.Name);
            }
        }

        /// <summary>
        /// Replaces the current selection with a and places the caret right after it; e.g. text
        /// abcd with SelectionStart 2, SelectionLength 1 and a = X gives t1 ab, t2 d, text abXd and
        /// caret 3.
        /// </summary>
        private void AddText(string a)
        {
            String t1, t2;
            if (textBox1.Tag != null && textBox1.Tag.ToString() == textBox1.Text)
            {
                // Clearing the placeholder first keeps it out of the built expression.
                textBox1.Text = "";
            }
            t1 = textBox1.Text.Substring(0, textBox1.SelectionStart);
            t2 = textBox1.Text.Substring(textBox1.SelectionStart + textBox1.SelectionLength, textBox1.Text.Length - textBox1.SelectionStart - textBox1.SelectionLength);
            String m = t1 + a + t2;
            // Assigning Text raises TextChanged, so the result box updates at once.
            this.textBox1.Text = m;
            this.textBox1.SelectionStart = (t1 + a).Length;
            this.textBox1.Focus();

        }

        private void 追加文本ToolStripMenuItem_Click(object a, EventArgs b)
        {
            var node = this.skyTree1.SelectedNode;
            if(node!=null)
            {
                // This appends the selected field name to the end of the expression and moves the
                // caret to the end.
                textBox1.Text = (textBox1.Tag != null && textBox1.Text == textBox1.Tag.ToString() ? "" : textBox1.Text) + node.Name;
            }
            // Runs even when no node is selected, so the menu item still moves the caret to the
            // end.
            textBox1.SelectionStart = textBox1.Text.Length;
            this.textBox1.Focus();
            this.textBox1.Refresh();
        }

        private void 重置ToolStripMenuItem_Click(object a, EventArgs b)
        {
            var node = this.skyTree1.SelectedNode;
            if(node!=null)
            {
                textBox1.Text = textBox1.Text + node.Name;
            }
            this.textBox1.Focus();
            this.textBox1.Refresh();
        }

        private void 插入ToolStripMenuItem_Click(object a, EventArgs b)
        {
            var node = this.skyTree1.SelectedNode;
            if (node != null)
            {
                textBox1.Text = node.Name + textBox1.Text;
            }
            this.textBox1.Focus();
            this.textBox1.Refresh();
        }

        private void labelEditor1_TextChanged(object a, EventArgs b)
        {

        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out a horizontal split with the tree on top and a fixed-size lower panel holding
        /// the yellow expression box over the result box. The context menu built here is the one
        /// passed to GetLabel.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            System.Resources.ResourceManager resources = new CoreUI.Properties.BlankResourceManager(typeof(LabView).FullName, typeof(LabView).Assembly);
            this.contextMenuStrip1 = new ContextMenuStrip(this.components);
            this.追加文本ToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.AND标签ToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripSeparator2 = new ToolStripSeparator();
            this.复制ToolStripMenuItem = new ToolStripMenuItem();
            this.imageList1 = new ImageList(this.components);
            this.skyTitlePanel1 = new SkyTitlePanel();
            this.textBox2 = new TextBox();
            this.label1 = new Label();
            this.textBox1 = new TextBox();
            this.skyTree1 = new SkyTree();
            this.splitContainer1 = new SplitContainer();
            this.skyTitlePanel2 = new SkyTitlePanel();
            this.contextMenuStrip1.SuspendLayout();
            this.skyTitlePanel1.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.skyTitlePanel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new ToolStripItem[] {
                this.追加文本ToolStripMenuItem,
                this.toolStripSeparator1,
                this.AND标签ToolStripMenuItem,
                this.toolStripSeparator2,
                this.复制ToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new Size(137, 82);
            // 
            // 追加文本ToolStripMenuItem
            // 
            this.追加文本ToolStripMenuItem.Name = "追加文本ToolStripMenuItem";
            this.追加文本ToolStripMenuItem.Size = new Size(136, 22);
            this.追加文本ToolStripMenuItem.Text = "追加文本";
            this.追加文本ToolStripMenuItem.Click += new EventHandler(this.追加文本ToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new Size(133, 6);
            // 
            // AND标签ToolStripMenuItem
            // 
            this.AND标签ToolStripMenuItem.Name = "AND标签ToolStripMenuItem";
            this.AND标签ToolStripMenuItem.Size = new Size(136, 22);
            this.AND标签ToolStripMenuItem.Text = "AND标签";
            this.AND标签ToolStripMenuItem.Click += new EventHandler(this.AND标签ToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new Size(133, 6);
            // 
            // 复制ToolStripMenuItem
            // 
            this.复制ToolStripMenuItem.Name = "复制ToolStripMenuItem";
            this.复制ToolStripMenuItem.Size = new Size(136, 22);
            this.复制ToolStripMenuItem.Text = "复制";
            this.复制ToolStripMenuItem.Click += new EventHandler(this.复制ToolStripMenuItem_Click);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = (ImageListStreamer)resources.GetObject("imageList1.ImageStream");
            this.imageList1.TransparentColor = Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "image0");
            this.imageList1.Images.SetKeyName(1, "image1");
            this.imageList1.Images.SetKeyName(2, "image2");
            // 
            // skyTitlePanel1
            // 
            this.skyTitlePanel1.aliType = AliType.Center;
            this.skyTitlePanel1.AllCon = null;
            this.skyTitlePanel1.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.skyTitlePanel1.BodyNoBackColor = false;
            this.skyTitlePanel1.Controls.Add(this.textBox2);
            this.skyTitlePanel1.Controls.Add(this.label1);
            this.skyTitlePanel1.direction = Direction.Top;
            this.skyTitlePanel1.Location = new Point(0, 144);
            this.skyTitlePanel1.Name = "skyTitlePanel1";
            this.skyTitlePanel1.Size = new Size(232, 130);
            this.skyTitlePanel1.TabIndex = 2;
            this.skyTitlePanel1.TitleHeight = 0;
            this.skyTitlePanel1.TitleText = "";
            this.skyTitlePanel1.内容填充颜色 = Color.FromArgb(250, 250, 250);
            this.skyTitlePanel1.字体颜色 = Color.FromArgb(0, 0, 0);
            this.skyTitlePanel1.是否自动颜色 = false;
            this.skyTitlePanel1.标题填充颜色 = Color.FromArgb(255, 255, 192);
            this.skyTitlePanel1.边框颜色 = Color.FromArgb(180, 180, 180);
            // 
            // textBox2
            // 
            this.textBox2.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.textBox2.BackColor = Color.White;
            this.textBox2.BorderStyle = BorderStyle.None;
            this.textBox2.Font = new Font("宋体", 9f, FontStyle.Regular, GraphicsUnit.Point, 134);
            this.textBox2.Location = new Point(6, 28);
            this.textBox2.Multiline = true;
            this.textBox2.Name = "textBox2";
            this.textBox2.Size = new Size(221, 97);
            this.textBox2.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = Color.FromArgb(250, 250, 250);
            this.label1.ForeColor = Color.Gray;
            this.label1.Location = new Point(3, 9);
            this.label1.Name = "label1";
            this.label1.Size = new Size(59, 12);
            this.label1.TabIndex = 2;
            this.label1.Text = "结果：";
            // 
            // textBox1
            // 
            this.textBox1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.textBox1.BackColor = Color.FromArgb(255, 255, 192);
            this.textBox1.BorderStyle = BorderStyle.None;
            this.textBox1.Font = new Font("宋体", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 134);
            this.textBox1.ForeColor = Color.Red;
            this.textBox1.Location = new Point(4, 4);
            this.textBox1.Multiline = true;
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new Size(223, 134);
            this.textBox1.TabIndex = 0;
            this.textBox1.TextChanged += new EventHandler(this.textBox1_TextChanged);
            // 
            // skyTree1
            // 
            this.skyTree1.BseSelectedNode = null;
            this.skyTree1.Dock = DockStyle.Fill;
            this.skyTree1.ImageIndex = 0;
            this.skyTree1.ImageList = this.imageList1;
            this.skyTree1.Location = new Point(0, 0);
            this.skyTree1.Name = "skyTree1";
            this.skyTree1.SelectedImageIndex = 0;
            this.skyTree1.Size = new Size(232, 61);
            this.skyTree1.TabIndex = 1;
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = DockStyle.Fill;
            this.splitContainer1.FixedPanel = FixedPanel.Panel2;
            this.splitContainer1.Location = new Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = Orientation.Horizontal;
            this.splitContainer1.Panel1.Controls.Add(this.skyTree1);
            this.splitContainer1.Panel2.Controls.Add(this.skyTitlePanel2);
            this.splitContainer1.Panel2.Controls.Add(this.skyTitlePanel1);
            this.splitContainer1.Size = new Size(232, 339);
            this.splitContainer1.SplitterDistance = 61;
            this.splitContainer1.TabIndex = 3;
            // 
            // skyTitlePanel2
            // 
            this.skyTitlePanel2.aliType = AliType.Center;
            this.skyTitlePanel2.AllCon = null;
            this.skyTitlePanel2.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.skyTitlePanel2.BodyNoBackColor = false;
            this.skyTitlePanel2.Controls.Add(this.textBox1);
            this.skyTitlePanel2.direction = Direction.Top;
            this.skyTitlePanel2.Location = new Point(0, 2);
            this.skyTitlePanel2.Name = "skyTitlePanel2";
            this.skyTitlePanel2.Size = new Size(232, 143);
            this.skyTitlePanel2.TabIndex = 3;
            this.skyTitlePanel2.TitleHeight = 0;
            this.skyTitlePanel2.TitleText = "";
            this.skyTitlePanel2.内容填充颜色 = Color.FromArgb(250, 250, 250);
            this.skyTitlePanel2.字体颜色 = Color.FromArgb(0, 0, 0);
            this.skyTitlePanel2.是否自动颜色 = false;
            this.skyTitlePanel2.标题填充颜色 = Color.FromArgb(255, 255, 192);
            this.skyTitlePanel2.边框颜色 = Color.FromArgb(180, 180, 180);
            // 
            // LabView
            // 
            this.AutoScaleDimensions = new SizeF(6f, 12f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Name = "LabView";
            this.Size = new Size(232, 339);
            this.Load += new EventHandler(this.labelEditor1_TextChanged);
            this.contextMenuStrip1.ResumeLayout(false);
            this.skyTitlePanel1.ResumeLayout(false);
            this.skyTitlePanel1.PerformLayout();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.skyTitlePanel2.ResumeLayout(false);
            this.skyTitlePanel2.PerformLayout();
            this.ResumeLayout(false);
        }

        private IContainer components;
        private SkyTree skyTree1;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem 复制ToolStripMenuItem;
        private ImageList imageList1;
        private SkyTitlePanel skyTitlePanel1;
        private TextBox textBox2;
        private Label label1;
        public TextBox textBox1;
        private ToolStripMenuItem AND标签ToolStripMenuItem;
        private ToolStripMenuItem 追加文本ToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripSeparator toolStripSeparator2;
        private SplitContainer splitContainer1;
        private SkyTitlePanel skyTitlePanel2;
    }
}
