/*
 * A WinForms user control hosted in an AutoCAD palette that shows the results held in the static
 * errorList as a tree, and lets the user fly to, repair or export those results. Callers fill
 * errorList (and optionally text and MsgText) and then call a Show overload. The constructor
 * builds the tree from each entry's GetNode, can pop a summary message box, lines up any extra
 * controls beside the close button and wires the tree events. The Show overload then creates the
 * palette into Winx. Close and btn_Close_Click both rely on Winx, and the report, counts and
 * summary all read the same shared static list.
 */
using Autodesk.AutoCAD.Geometry;
using CoreSYS;
using CoreUI;
using LanriNex.Engine.Exp;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Resources;
using System.Windows.Forms;


namespace LanriNex.Engine.DatError
{
    //创建一个自定义控件类
    public class ViewCon : UserControl
    {
        /// <summary>
        /// Palette name and title passed to CreatePalette by every Show overload, so it must be set
        /// before Show is called.
        /// </summary>
        public static string text = "";
        /// <summary>
        /// Shared by every instance and read by the constructor, the counters and the report;
        /// BuildTree, BuildSummary and the report skip null entries.
        /// </summary>
        public static List<NodeItem> errorList = new List<NodeItem>();
        ///为了防止内存泄漏，做的动态代理类，上层需要释放
        public delegate void voidPar0();
        /// <summary>
        /// 为了防止内存泄漏，做的动态代理类，上层需要释放
        /// </summary>
        public event voidPar0 ColorEvent;

        /// <summary>
        /// Caller-supplied controls placed in a row after btn_Close; null means there are none.
        /// </summary>
        private List<Control> extraControls;

        /// <summary>
        /// 构建函数
        /// </summary>
        /// <param name="con"></param>
        public ViewCon(List<Control> con = null)
        {
            ///初始化
            bg_名称 = Resources2.StringTable.GetString2(46198);
            // An empty value makes btn_Report_Click pick the second template and blank one more
            // placeholder; the parText Show overload sets it afterwards.
            bg_检查参数 = "";

            extraControls = con;
            //// 此调用是设计器所必需的。
            this.InitializeComponent();

            // LayoutExtraControls positions relative to btn_Close, so it can only run after
            // InitializeComponent has created that button.
            if (con != null)
                LayoutExtraControls();

            // 在 InitializeComponent 调用后添加任何初始化

            BuildTree();

            // Runs while the control is still being constructed, so the modal summary box appears
            // before the palette is created.
            BuildSummary();

            skyTree1.isSels = true;

            this.skyTree1.MouseMove += TreeView1_MouseMove;
            // With a single top-level group, expand it so its items are visible at once.
            if (this.skyTree1.Nodes.Count == 1)
            {
                this.skyTree1.Nodes[0].Expand();
            }
            // Both handlers end in TreeView1_AfterSelect, whose first call only sets
            // selectionReady.
            this.skyTree1.AfterSelect += TreeView1_AfterSelect;
            this.skyTree1.Click += TreeView1_Click;
        }

        /// <summary>
        /// 构建函数
        /// </summary>
        /// <param name="title"></param>
        /// <param name="con"></param>
        public ViewCon(string title, List<Control> con = null)
        {
            ///初始化
            bg_名称 = Resources2.StringTable.GetString2(46198);
            bg_检查参数 = "";

            extraControls = con;
            //// 此调用是设计器所必需的。
            InitializeComponent();

            if (con != null)
                LayoutExtraControls();

            // 在 InitializeComponent 调用后添加任何初始化

            BuildTree();

            BuildSummary();


            skyTree1.isSels = true;

            this.skyTree1.MouseMove += TreeView1_MouseMove;
            if (this.skyTree1.Nodes.Count == 1)
            {
                this.skyTree1.Nodes[0].Expand();
            }
            // An empty title keeps the designer's default title text, which btn_Report_Click can
            // later copy into bg_名称.
            if (title != "")
                this.titlePanel.TitleText = title;
            this.skyTree1.AfterSelect += TreeView1_AfterSelect;
            this.skyTree1.Click += TreeView1_Click;
        }

        //基础下，一行代码实现加载数据
        public static ViewCon Show(List<Control> con = null)
        {
            // The constructor builds the tree and summary from errorList here, before the palette
            // exists.
            var a = new ViewCon(con);
            a.Winx = LanveRix.CadUtil.Exp.ui.CreatePalette(text, text, a, Autodesk.AutoCAD.Windows.DockSides.Left, Autodesk.AutoCAD.Windows.PaletteSetStyles.NameEditable);
            // Clearing after construction leaves the tree nodes in place, but it empties the list
            // that GetErrorCout, GetErrorCout2 and btn_Report_Click read for this palette.
            ViewCon.errorList.Clear();
            return a;
        }

        private void TreeView1_Click(object a, EventArgs b)
        {
            // The event arguments are unused, so a click is handled exactly like a selection
            // change.
            TreeView1_AfterSelect(null, null);
        }

        private void TreeView1_AfterSelect(object a, TreeViewEventArgs b)
        {
            // The first call after construction only sets the flag, so the first selection or
            // click does not fly anywhere; every later call navigates to the selected node.
            if (!selectionReady)
            {
                selectionReady = true;
                return;
            }
            NavigateToSelected();

        }
        bool selectionReady;
        private void SkyTree1_KeyDown(object a, KeyEventArgs b)
        {

        }

        public Autodesk.AutoCAD.Windows.PaletteSet Winx;

        private void TreeView1_MouseMove(object a, MouseEventArgs b)
        {
            ((Control)a).Focus();
        }

        private static int hotKey = 0;

        /// <summary>
        /// 获取异常总数
        /// </summary>
        /// <returns></returns>
        public static int GetErrorCout()
        {
            // Each GetNode call writes its count into item.ErrorNum through the out argument, so
            // summing also refreshes those fields; for example, entries reporting 3 and 5 give 8.
            int r = 0;
            foreach (var item in errorList)
            {
                item.GetNode(out item.ErrorNum);

                r += item.ErrorNum;
            }

            return r;
        }

        public int GetErrorCout2()
        {
            int r = 0;
            foreach (var item in errorList)
            {
                // Same computation as the static GetErrorCout, over the same static list.
                item.GetNode(out item.ErrorNum);

                r += item.ErrorNum;
            }

            return r;
        }

        private void LayoutExtraControls()
        {
            // The first control starts padx to the right of btn_Close, sharing its top and height.
            // With btn_Close at x 2 and width 39, it lands at 44; if it is 60 wide, the next one
            // starts at 107.
            int padx = 3;
            int x, y;
            if (extraControls != null)
            {
                Point point = btn_Close.Location;
                x = point.X + btn_Close.Width + padx;
                y = point.Y;
                // SuspendLayout batches the additions; ResumeLayout(false) resumes without forcing
                // an immediate layout pass.
                this.SuspendLayout();
                foreach (Control c in extraControls)
                {
                    // Bottom-left anchoring keeps the controls level with btn_Close, which is
                    // anchored the same way.
                    c.Anchor = AnchorStyles.Left | AnchorStyles.Bottom;
                    c.Location = new Point(x, y);
                    c.Height = btn_Close.Height;
                    this.Controls.Add(c);
                    x += (c.Width + padx);
                }
                this.ResumeLayout(false);
            }
        }

        /// <summary>
        /// 关闭窗体
        /// </summary>
        public void Close()
        {
            // Guards against closing the palette twice.
            if (isClosed) return;
            // The flag is set before the palette calls so that a second Close returns at once;
            // Winx must already have been assigned by a Show overload.
            isClosed = true;
            this.Winx.Dock = Autodesk.AutoCAD.Windows.DockSides.None;
            Winx.Visible = false;
            Winx.Close();
        }
        bool isClosed = false;

        public static string MsgText = "";
        public static bool isShowMsg = true;
        public static string errorText = "";

        /// <summary>
        /// 显示消息
        /// </summary>
        /// <param name="title"></param>
        /// <param name="parText"></param>
        /// <param name="nums"></param>
        /// <returns></returns>
        public static ViewCon Show(string title, string parText, params Control[] nums)
        {
            // The title shown in the panel has one string removed, while the console receives the
            // unmodified title.
            ViewCon a = new ViewCon(title.Replace(Resources2.StringTable.GetString2(62946), ""), nums.ToList());
            // Assigned after construction, so a non-empty parText selects the first report
            // template.
            a.bg_检查参数 = parText;
            a.Winx = LanveRix.CadUtil.Exp.ui.CreatePalette(text, text, a, Autodesk.AutoCAD.Windows.DockSides.Left, Autodesk.AutoCAD.Windows.PaletteSetStyles.NameEditable);
            RalvoDor.CadConsole.输出(title);
            return a;
        }

        /// <summary>
        /// 显示消息
        /// </summary>
        /// <param name="title"></param>
        /// <param name="nums"></param>
        /// <returns></returns>
        public static ViewCon Show(string title, params Control[] nums)
        {
            // Like the overload above but without parText, so bg_检查参数 stays empty and the second
            // report template is used.
            ViewCon a = new ViewCon(title.Replace(Resources2.StringTable.GetString2(62946), ""), nums.ToList());
            a.Winx = LanveRix.CadUtil.Exp.ui.CreatePalette(text, text, a, Autodesk.AutoCAD.Windows.DockSides.Left, Autodesk.AutoCAD.Windows.PaletteSetStyles.NameEditable);
            RalvoDor.CadConsole.输出(title);
            return a;
        }

        /// <summary>
        /// 构建提示界面
        /// </summary>
        private void BuildSummary()
        {
            //是否显示数量
            if (isShowMsg)
            {
                // Totals ErrorNum as already stored on each entry, with no GetNode call; for
                // example, entries with 2 and 3 give a count of 5.
                int count = 0;
                string msg = "";
                List<string> te = new List<string>();
                foreach (var item in errorList)
                {
                    if (item == null)
                        continue;
                    msg += String.Format(Resources2.StringTable.GetString2(62960), item.text, item.ErrorNum);
                    te.Add(item.text + Resources2.StringTable.GetString2(16134) + item.ErrorNum);
                    count += item.ErrorNum;
                }
                // errorText is rebuilt on every summary from the per-entry name and count pairs.
                errorText = ListCounter.TextLink(te.ToArray());
                msg = MsgText + Resources2.StringTable.GetString2(2706) + msg + Resources2.StringTable.GetString2(62990) + count.ToString() + Resources2.StringTable.GetString2(62998);

                MessageBox.Show(msg, Resources2.StringTable.GetString2(42980));
            }
        }

        /// <summary>
        /// 构建树
        /// </summary>
        private void BuildTree()
        {
            // Existing nodes are always removed first, so a null or empty list leaves the tree
            // blank.
            this.skyTree1.Nodes.Clear();
            if (errorList == null)
                return;
            if (errorList.Count == 0)
                return;
            // BeginUpdate and EndUpdate suppress repainting while nodes are added.
            this.skyTree1.BeginUpdate();
            int i;
            for (i = 0; i < errorList.Count; i++)
            {
                // Progress uses a 1-based index, so the third of ten entries reports 3 and 10.
                LanveRix.CadUtil.Exp.sel.OutMsg(string.Format(Resources2.StringTable.GetString2(46206), i + 1, errorList.Count));

                if (errorList[i] == null)
                {
                    continue;
                }
                int j;
                // Only the returned node is used; the out count is discarded, and entries yielding
                // no node are skipped.
                var tn = errorList[i].GetNode(out j);
                if (tn == null)
                    continue;

                this.skyTree1.Nodes.Add(tn);
            }
            this.skyTree1.EndUpdate();
        }

        /// <summary>
        /// 节点导航
        /// </summary>
        /// <param name="a"></param>
        private void NavigateToSelected(double a = 80.0)
        {
            var n = this.skyTree1.SelectedNode;
            var Nu = this.skyTree1.SelectedNodes;
            if (n == null) return;

            // Only nodes tagged with a NodeItem are flown to, so nodes whose Tag was cleared after
            // a repair do nothing; the argument is passed to FlyTo as 80 from the menu and 35 from
            // mouse clicks.
            if (n.Tag != null)
            {

                //#该类型下数据可直接查找
                if (n.Tag is NodeItem)
                {
                    (n.Tag as NodeItem).FlyTo(a, true, false);
                }
            }
        }

        private void ViewCon_Load(object a, EventArgs b)
        {
        }

        /// <summary>
        /// 关闭回调
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        private void btn_Close_Click(object a, EventArgs b)
        {
            // The palette is the one the Show overloads created.
            var ps = this.Winx;
            // Subscribers run before the palette closes. Closing goes through Clsoe, not Close, so
            // isClosed is left unchanged.
            if (ColorEvent != null)
                ColorEvent();
            Clsoe(ps);
        }

        /// <summary>
        /// 关闭面板
        /// </summary>
        /// <param name="ps"></param>
        public static void Clsoe(Autodesk.AutoCAD.Windows.PaletteSet ps)
        {
            // Works on any palette passed in; ps must not be null.
            ps.Visible = false;
            ps.Dock = Autodesk.AutoCAD.Windows.DockSides.None;
            ps.Close();
        }
        #region  菜单
        private void SkyTree1_MouseDown(object a, MouseEventArgs b)
        {
            // Navigation below acts on SelectedNode, while n is only used for comparison and type
            // checks.
            var n = this.skyTree1.GetNodeAt(b.X, b.Y);
            if (n == null) return;

            // A right-click on a node other than the last clicked one flies to the selection. A
            // right-click on the same NodeItem node again opens the menu 15 pixels below the
            // cursor. For example, right-clicking X flies there, and right-clicking X again shows
            // the menu.
            if (n != lastClickedNode)
            {
                if (b.Button == MouseButtons.Right)
                {
                    NavigateToSelected(35.0);
                }
            }
            else if (n.Tag is NodeItem)
            {
                if (b.Button == MouseButtons.Right)
                {
                    contextMenu.Show(Control.MousePosition.X, Control.MousePosition.Y + 15);
                }
            }
            // A middle click navigates regardless of which node was clicked before.
            if (b.Button == MouseButtons.Middle)
            {
                NavigateToSelected(35.0);
            }

            // Recorded on every button press so that the next right-click can tell a repeat from a
            // new node.
            lastClickedNode = n;
        }

        private void tsm_Locate_Click(object a, EventArgs b)
        {
            NavigateToSelected(80.0);
        }

        /// <summary>
        /// 对指定的节点和指定的节点的后代节点执行指定的操作
        /// </summary>
        /// <param name="tn"></param>
        /// <param name="fun"></param>
        public static void FormTreeNode(TreeNode tn, ForTreeFun fun)
        {
            // Pre-order and recursive: fun sees a node before any of its descendants, and the
            // recursion depth follows the tree depth.
            fun(tn);
            foreach (TreeNode item in tn.Nodes)
            {
                FormTreeNode(item, fun);
            }
        }

        private TreeNode currentNode;
        private Color nodeBackColor;
        private Color nodeForeColor;
        /// <summary>
        /// Only SkyTree1_MouseDown reads and writes this node.
        /// </summary>
        private TreeNode lastClickedNode;
        /// <summary>
        /// 检测文件保存名称
        /// </summary>
        public string bg_名称;
        /// <summary>
        /// 检测文件保存的检测参数
        /// </summary>
        public string bg_检查参数;

        /// <summary>
        /// 代理类，返回处理节点的结果
        /// </summary>
        /// <param name="tn"></param>
        public delegate void ForTreeFun(TreeNode tn);

        private void tsm_Fix_Click(object a, EventArgs b)
        {
            TreeNode tns = skyTree1.SelectedNode;
            // Without a selected, tagged node, the message is shown both as a popup and on the
            // command line, and nothing runs.
            if (tns == null || tns.Tag == null)
            {
                CoreSYS.Steep.SteepShow(Resources2.StringTable.GetString2(63006));
                LanveRix.CadUtil.Exp.sel.OutMsg(Resources2.StringTable.GetString2(63006));
                return;
            }
            if (tns.Tag is NodeItem)
            {
                var par = tns.Tag as NodeItem;
                // The repair call is made inside the delegate handed to RunCmdT; the callback
                // passed to xf修复选中项目 is what updates the tree afterwards.
                LanveRix.CadUtil.RunCmdT(delegate (object t)
                {
                    ErrorStatic.xf修复选中项目(par, delegate (NodeItem node)
                    {
                        // The repair callback clears the group's data, then walks its subtree;
                        // every node still holding objects is marked fixed in its own text and its
                        // Tag dropped, so it can no longer be located or repaired again.
                        node.DelAll();
                        FormTreeNode(node.treeNode,
                        (TreeNode n) =>
                        {
                            if (n.Tag == null)
                                return;
                            if (!(n.Tag is NodeItem))
                                return;
                            var p = n.Tag as NodeItem;
                            if (p.objs == null)
                                return;
                            if (p.objs.Count == 0)
                                return;
                            n.Text = Resources2.StringTable.GetString2(68036) + n.Text;
                            n.Tag = null;
                        });
                    }, true);
                }, "", true, true);
            }
        }

        private void btn_Help_Click(object a, EventArgs b)
        {
            CoreSYS.Steep.SteepShowhd(btn_Help, lbl_Hint.Text);
        }

        private void btn_Report_Click(object a, EventArgs b)
        {
            CoreSYS.Base64.DocXmlOp ce;
            string dir;
            // Captured once so that every placeholder in this report gets the same time text.
            string date = new CoreSYS.Time(DateTime.Now).timeTextL();
            // The panel title replaces the name only while it still holds the constructor's
            // default and the title is not blank.
            if (bg_名称 == Resources2.StringTable.GetString2(46198))
            {
                if (titlePanel.TitleText.Trim() != "")
                {
                    bg_名称 = titlePanel.TitleText;
                }
            }
            // Both template paths are built from the run directory; an empty bg_检查参数 switches to
            // the second one.
            ce = new CoreSYS.Base64.DocXmlOp(); dir = CoreSYS.OSEnvironment.RunPath_Dir() + Resources2.StringTable.GetString2(63026);
            if (bg_检查参数 == "")
            {
                dir = CoreSYS.OSEnvironment.RunPath_Dir() + Resources2.StringTable.GetString2(63048);
            }
            // If the template cannot be opened, the path is shown and no report is produced.
            if (!ce.OpenFile(dir, null))
            {
                MessageBox.Show(string.Format(Resources2.StringTable.GetString2(63072), dir));
                return;
            }

            ce.替换(Resources2.StringTable.GetString2(63132), bg_名称);
            ce.替换(Resources2.StringTable.GetString2(63144), LanveRix.CadUtil.Exp.sv.File);
            ce.替换(Resources2.StringTable.GetString2(63160), date);

            // The field itself is rewritten, so each later report click applies the replacement
            // again to the already modified value.
            bg_检查参数 = bg_检查参数.Replace(Resources2.StringTable.GetString2(2714), Resources2.StringTable.GetString2(63176));
            ce.替换(Resources2.StringTable.GetString2(63194), bg_检查参数);
            if (bg_检查参数 == "")
            {
                ce.替换(Resources2.StringTable.GetString2(63210), "");
            }

            #region 详细错误信息
            // Each entry contributes its name, with delimited spans removed by two A___B passes,
            // plus its ErrorNum. Sub-entry lines are appended only when the first body entry's
            // tree node has children.
            string maintab2 = "";
            foreach (var item in errorList)
            {
                if (item == null)
                    continue;

                string ns = item.text;
                ns = CoreSYS.Text.TextReOp.A___B(ns, Resources2.StringTable.GetString2(2626), Resources2.StringTable.GetString2(16932), "", true, true);
                ns = CoreSYS.Text.TextReOp.A___B(ns, Resources2.StringTable.GetString2(63222), Resources2.StringTable.GetString2(63228), "", true, true);

                maintab2 += string.Format(Resources2.StringTable.GetString2(6160), ns, item.ErrorNum);
                if (item.body.Count != 0)
                    if (item.body[0].treeNode.Nodes.Count != 0)
                    {
                        string err = "";
                        foreach (var par in item.body)
                        {
                            string text = par.text;
                            text = CoreSYS.Text.TextReOp.A___B(text, Resources2.StringTable.GetString2(2626), Resources2.StringTable.GetString2(16932), "", true, true);
                            text = CoreSYS.Text.TextReOp.A___B(text, Resources2.StringTable.GetString2(63222), Resources2.StringTable.GetString2(63228), "", true, true);

                            err += string.Format(Resources2.StringTable.GetString2(63234), text, par.ErrorNum);
                        }
                        maintab2 += Resources2.StringTable.GetString2(63258) + err.Trim() + Resources2.StringTable.GetString2(16932);
                    }
                // The separator is skipped by reference comparison with the last entry, so every
                // other entry gets one.
                if (item != errorList[errorList.Count - 1])
                    maintab2 += Resources2.StringTable.GetString2(63176);
            }
            ce.替换(Resources2.StringTable.GetString2(63270), maintab2);
            #endregion

            var filePath = "";
            var fileSelectionFilter = Resources2.StringTable.GetString2(63286);
            var title = Resources2.StringTable.GetString2(63304);
            // The suggested file name is the report name followed by the current Unix-time value;
            // an empty result from the dialog means nothing is saved or opened.
            filePath = bg_名称 + new CoreSYS.Time(DateTime.Now).ToUnixM().ToString();
            var rtn = CoreSYS.OSEnvironment.SaveFileDialog(fileSelectionFilter, title, filePath, "");
            if (rtn != "")
            {
                ce.SaveFile(rtn);
                CoreSYS.OSEnvironment.OpenFileBrow(rtn);
            }
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: titlePanel holds the tree and the help and report buttons, while
        /// btn_Close and the hidden lbl_Hint sit directly on the control. btn_Help shows lbl_Hint's
        /// text through SteepShowhd.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ResourceManager resources = new CoreUI.Properties.BlankResourceManager(typeof(ViewCon).FullName, typeof(ViewCon).Assembly);
            this.skyTree1 = new CoreUI.SkyTree();
            this.imageList1 = new ImageList(this.components);
            this.btn_Close = new Button();
            this.lbl_Hint = new Label();
            this.tsm_Fix = new ToolStripMenuItem();
            this.contextMenu = new ContextMenuStrip(this.components);
            this.tsm_Locate = new ToolStripMenuItem();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.btn_Help = new Button();
            this.titlePanel = new CoreUI.SkyTitlePanel();
            this.btn_Report = new Button();
            this.contextMenu.SuspendLayout();
            this.titlePanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // skyTree1
            // 
            this.skyTree1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.skyTree1.BorderStyle = BorderStyle.None;
            this.skyTree1.BseSelectedNode = null;
            this.skyTree1.ImageIndex = 0;
            this.skyTree1.ImageList = this.imageList1;
            this.skyTree1.Location = new Point(1, 29);
            this.skyTree1.Name = Resources2.StringTable.GetString2(5336);
            this.skyTree1.SelectedImageIndex = 0;
            this.skyTree1.Size = new Size(209, 410);
            this.skyTree1.TabIndex = 0;
            this.skyTree1.MouseDown += new MouseEventHandler(this.SkyTree1_MouseDown);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = (ImageListStreamer)resources.GetObject(Resources2.StringTable.GetString2(4982));
            this.imageList1.TransparentColor = Color.Black;
            this.imageList1.Images.SetKeyName(0, Resources2.StringTable.GetString2(63354));
            this.imageList1.Images.SetKeyName(1, Resources2.StringTable.GetString2(63370));
            this.imageList1.Images.SetKeyName(2, Resources2.StringTable.GetString2(63386));
            this.imageList1.Images.SetKeyName(3, Resources2.StringTable.GetString2(6260));
            this.imageList1.Images.SetKeyName(4, Resources2.StringTable.GetString2(63402));
            this.imageList1.Images.SetKeyName(5, Resources2.StringTable.GetString2(63418));
            this.imageList1.Images.SetKeyName(6, Resources2.StringTable.GetString2(46950));
            this.imageList1.Images.SetKeyName(7, Resources2.StringTable.GetString2(63438));
            this.imageList1.Images.SetKeyName(8, Resources2.StringTable.GetString2(5114));
            this.imageList1.Images.SetKeyName(9, Resources2.StringTable.GetString2(5096));
            this.imageList1.Images.SetKeyName(10, Resources2.StringTable.GetString2(63454));
            this.imageList1.Images.SetKeyName(11, Resources2.StringTable.GetString2(63470));
            this.imageList1.Images.SetKeyName(12, Resources2.StringTable.GetString2(63486));
            // 
            // btn_Close
            // 
            this.btn_Close.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.btn_Close.Location = new Point(2, 444);
            this.btn_Close.Name = Resources2.StringTable.GetString2(3574);
            this.btn_Close.Size = new Size(39, 31);
            this.btn_Close.TabIndex = 1;
            this.btn_Close.Text = Resources2.StringTable.GetString2(34604);
            this.btn_Close.UseVisualStyleBackColor = true;
            this.btn_Close.Click += new EventHandler(this.btn_Close_Click);
            // 
            // lbl_Hint
            // 
            this.lbl_Hint.AutoSize = true;
            this.lbl_Hint.ForeColor = Color.Green;
            this.lbl_Hint.Location = new Point(123, 450);
            this.lbl_Hint.Name = Resources2.StringTable.GetString2(3962);
            this.lbl_Hint.Size = new Size(263, 36);
            this.lbl_Hint.TabIndex = 36;
            this.lbl_Hint.Text = Resources2.StringTable.GetString2(63562);
            this.lbl_Hint.Visible = false;
            // 
            // tsm_Fix
            // 
            this.tsm_Fix.Name = Resources2.StringTable.GetString2(63704);
            this.tsm_Fix.Size = new Size(136, 22);
            this.tsm_Fix.Text = Resources2.StringTable.GetString2(63750);
            this.tsm_Fix.Click += new EventHandler(this.tsm_Fix_Click);
            // 
            // contextMenu
            // 
            this.contextMenu.Items.AddRange(new ToolStripItem[] {
            this.tsm_Locate,
            this.toolStripSeparator1,
            this.tsm_Fix});
            this.contextMenu.Name = Resources2.StringTable.GetString2(10804);
            this.contextMenu.Size = new Size(137, 54);
            // 
            // tsm_Locate
            // 
            this.tsm_Locate.Name = Resources2.StringTable.GetString2(63762);
            this.tsm_Locate.Size = new Size(136, 22);
            this.tsm_Locate.Text = Resources2.StringTable.GetString2(63812);
            this.tsm_Locate.Click += new EventHandler(this.tsm_Locate_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = Resources2.StringTable.GetString2(12764);
            this.toolStripSeparator1.Size = new Size(133, 6);
            // 
            // btn_Help
            // 
            this.btn_Help.BackColor = Color.FromArgb(255, 255, 192);
            this.btn_Help.FlatStyle = FlatStyle.Flat;
            this.btn_Help.ForeColor = Color.Black;
            this.btn_Help.Location = new Point(0, 0);
            this.btn_Help.Name = Resources2.StringTable.GetString2(5754);
            this.btn_Help.Size = new Size(39, 20);
            this.btn_Help.TabIndex = 37;
            this.btn_Help.Text = Resources2.StringTable.GetString2(63826);
            this.btn_Help.UseVisualStyleBackColor = false;
            this.btn_Help.Click += new EventHandler(this.btn_Help_Click);
            // 
            // titlePanel
            // 
            this.titlePanel.aliType = CoreUI.AliType.Center;
            this.titlePanel.AllCon = this.skyTree1;
            this.titlePanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.titlePanel.BodyNoBackColor = false;
            this.titlePanel.Controls.Add(this.btn_Report);
            this.titlePanel.Controls.Add(this.btn_Help);
            this.titlePanel.Controls.Add(this.skyTree1);
            this.titlePanel.direction = CoreUI.Direction.Top;
            this.titlePanel.Location = new Point(0, 0);
            this.titlePanel.Name = Resources2.StringTable.GetString2(5264);
            this.titlePanel.Size = new Size(211, 440);
            this.titlePanel.TabIndex = 38;
            this.titlePanel.TitleHeight = 28;
            this.titlePanel.TitleText = Resources2.StringTable.GetString2(63834);
            this.titlePanel.内容填充颜色 = Color.FromArgb(250, 250, 250);
            this.titlePanel.字体颜色 = Color.FromArgb(0, 0, 0);
            this.titlePanel.是否自动颜色 = false;
            this.titlePanel.标题填充颜色 = Color.FromArgb(224, 224, 224);
            this.titlePanel.边框颜色 = Color.FromArgb(180, 180, 180);
            // 
            // btn_Report
            // 
            this.btn_Report.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btn_Report.BackColor = Color.FromArgb(255, 255, 192);
            this.btn_Report.FlatStyle = FlatStyle.Flat;
            this.btn_Report.ForeColor = Color.Black;
            this.btn_Report.Location = new Point(172, 0);
            this.btn_Report.Name = Resources2.StringTable.GetString2(4964);
            this.btn_Report.Size = new Size(39, 20);
            this.btn_Report.TabIndex = 38;
            this.btn_Report.Text = Resources2.StringTable.GetString2(4956);
            this.btn_Report.UseVisualStyleBackColor = false;
            this.btn_Report.Click += new EventHandler(this.btn_Report_Click);
            // 
            // ViewCon
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.titlePanel);
            this.Controls.Add(this.lbl_Hint);
            this.Controls.Add(this.btn_Close);
            this.Name = Resources2.StringTable.GetString2(63846);
            this.Size = new Size(211, 479);
            this.Load += new EventHandler(this.ViewCon_Load);
            this.contextMenu.ResumeLayout(false);
            this.titlePanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private IContainer components;
        private ImageList imageList1;
        private Button btn_Close;
        /// <summary>
        /// Public, unlike the other designer fields, so code outside the control can reach the
        /// tree.
        /// </summary>
        public CoreUI.SkyTree skyTree1;
        private Label lbl_Hint;
        private ToolStripMenuItem tsm_Fix;
        private ContextMenuStrip contextMenu;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem tsm_Locate;
        private Button btn_Help;
        private CoreUI.SkyTitlePanel titlePanel;
        private Button btn_Report;
    }
}
