/*
 * Shows a form that lists CAD print areas (ObjDat items) in a tree and sends them to a printer.
 * The constructor loads devices and the saved printer, paper and mode from
 * LanveRix.CadUtil.Config, then calls UpNode. UpNode labels, sorts and groups the items and
 * rebuilds the tree for the chosen mode, counting pages into allpages. The print click saves the
 * settings, turns each top-level node into one Printf.Print batch inside LockCAD_t, and drives the
 * progress bar from the page callback. FilterRect is a static helper that does not touch form
 * state.
 */
using CoreUI;
using CoreUI.Cons.baseCon;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using LanriNex.Engine.Exp;
using ValneBex.GisBase;
using LanveRix;
using LanveRix.Engine;
using LanveRix.Engine.CadDatOp;

namespace LanriNex.Tool.Print
{
    public class PrintfForm : Form
    {
        #region "变量"
        
        /// <summary>
        /// Items passed to the constructor; UpNode overwrites each item's tagText and reorders this
        /// list in place.
        /// </summary>
        List<ObjDat> tagdats;
        /// <summary>
        /// Number of leaf entries (single ObjDat items) UpNode put in the tree; the print click
        /// uses it as the progress maximum and in the remaining-time estimate.
        /// </summary>
        int allpages = 0;
        /// <summary>
        /// Number of tagText groups UpNode walked; compared with allpages only to pick the area
        /// panel title.
        /// </summary>
        int curpages = 0;
        /// <summary>
        /// areaTree_AfterSelect does nothing while this is false.
        /// </summary>
        bool isOver = true;

        private IContainer components;
        private SkyTitlePanel settingsPanel;
        private ComboBox paperComboBox;
        private Label paperLabel;
        private ComboBox printerComboBox;
        private Label printerLabel;
        private Button printButton;
        private SkyTitlePanel areaPanel;
        private SkyPanel hiddenPanel;
        private RichTextBox hiddenTextBox;
        private SkyTree areaTree;
        private ImageList treeImages;
        private HelpButtion helpButton;
        private Label errorLabel;
        private JinDuCon progressBar;
        private RadioButton tileRadio;
        private RadioButton groupRadio;
        private RadioButton orderRadio;
        private Label infoLabel;
        private SkyPanel noticePanel;
        private RichTextBox noticeTextBox;
        #endregion

        /// <summary>
        /// Keeps closed shapes whose geometry area matches their bounding-box area within 0.001, so
        /// axis-aligned rectangles pass. For example, a 10 by 5 rectangle (area 50) is kept, while
        /// a triangle in the same box (area 25) is dropped. It then returns only rectangles that no
        /// other rectangle contains, marking each returned one with tagBool.
        /// </summary>
        public static List<ObjDat> FilterRect(List<ObjDat> dats)
        {
            List<ObjDat> rects = new List<ObjDat>();
            foreach (ObjDat dat in dats)
            {
                if (Math.Abs(dat.Version.Geometry.Area - dat.Version.box.Width * dat.Version.box.Height) < 0.001 && dat.Version.isClosed)
                {
                    // The area is stored as the sort key read by the comparer below.
                    dat.tagDouble = dat.Version.Geometry.Area;
                    rects.Add(dat);
                }
            }
            CoreSYS.LinqExp.SortSky(dats, (a, b) => { return a.tagDouble < b.tagDouble; });
            List<ObjDat> result = new List<ObjDat>();
            int index = 1;
            foreach (ObjDat dat in rects)
            {
                // index starts at 1, so a console progress line and a DoEvents call happen at the
                // 50th, 100th and later rectangles.
                if (index % 50 == 0)
                {
                    RalvoDor.CadConsole.Print(string.Format(Resources2.StringTable.GetString2(50790), index, rects.Count));
                    LanveRix.CadUtil.DoEvents(0);
                }
                index++;
                bool isOuter = true;
                // An item whose tagBool is already true skips the containment search and is
                // returned as outer. tagBool persists on the item between calls.
                if (!dat.tagBool)
                {
                    foreach (ObjDat other in rects)
                    {
                        // Each other rectangle is tested with 点是否在多边形内 against the corner points
                        // of this item's box. The first hit ends the search, and the whole pass is
                        // quadratic in the rectangle count.
                        if (!ReferenceEquals(dat, other) && other.Version.点是否在多边形内(dat.Version.box.GetPs()))
                        {
                            isOuter = false;
                            break;
                        }
                    }
                }
                if (isOuter)
                {
                    dat.tagBool = true;
                    result.Add(dat);
                }
            }
            return result;
        }

        #region "构造函数"

        
        public PrintfForm(List<ObjDat> tks)
        {
            // Controls must exist before the lists and radios below are filled.
            InitializeComponent();
            isOver = true;
          
            this.TopMost = true;
            this.tagdats = tks;
            this.printerComboBox.Items.AddRange(LanveRix.CadUtil.Printf.ChooseDeviceAndMedia().ToArray());
            // Selecting index 0 raises printerComboBox_SelectedIndexChanged, which fills the paper
            // list for that device before the saved names are written into the boxes.
            this.printerComboBox.SelectedIndex = 0;
            this.printerComboBox.Text = LanveRix.CadUtil.Config.dy打印机名称;
            this.paperComboBox.Text = LanveRix.CadUtil.Config.dy纸张;
            // Stored mode 0, 1 or 2 checks the order, group or tile radio. Checking one raises its
            // CheckedChanged handler, which runs UpNode before the explicit call below.
            if (LanveRix.CadUtil.Config.dy任务分配方式 == 0)
            {
                this.orderRadio.Checked = true;
            }
            if (LanveRix.CadUtil.Config.dy任务分配方式 == 1)
            {
                this.groupRadio.Checked = true;
            }
            if (LanveRix.CadUtil.Config.dy任务分配方式 == 2)
            {
                this.tileRadio.Checked = true;
            }
            UpNode();
        }
        #endregion

        #region "事件"

        /// <summary>
        /// Rebuilds the tree from tagdats and resets both page counters, so each call starts
        /// counting from zero.
        /// </summary>
        public void UpNode()
        {
            allpages = 0;
            curpages = 0;
            for (int i = 0; i < tagdats.Count; i++)
            {
                ObjDat def = tagdats[i];
                // The label comes from the item's PIND field. If that is empty, the item's 1-based
                // position is used instead.
                def.tagText = def.ExtendedData.GetZDvalue("PIND", "", CADCode.字符串);
                if (def.tagText == "")
                {
                    def.tagText = (i + 1).ToString();
                }
            }
            // Orders the items by their tagText values passed through CoreSYS.ListCounter.ToLong
            // with 16 as the base argument.
            CoreSYS.LinqExp.SortSky(tagdats, (a, b) => { return CoreSYS.ListCounter.ToLong(a.tagText, 16) > CoreSYS.ListCounter.ToLong(b.tagText, 16); });
            // Items with equal tagText fall into one group, so items sharing a PIND value are
            // printed together.
            var fz = RalvoDor.SkyExtensions.fz分组(tagdats, (a, b) => { return a.tagText == b.tagText; });
            for (int l = 0; l < fz.Count; l++)
            {
                var items = fz[l];
                // Within each group, items are ordered by the numeric value of a second
                // extended-data field.
                CoreSYS.LinqExp.SortSky(items, (a, b) =>
                {
                    return RalvoDor.SkyExtensions.toDouble(a.ExtendedData.GetZDvalue(Resources2.StringTable.GetString2(8054), "", CADCode.字符串))
                        > RalvoDor.SkyExtensions.toDouble(b.ExtendedData.GetZDvalue(Resources2.StringTable.GetString2(8054), "", CADCode.字符串));
                }); //第1轮排序
            }
            this.areaTree.Nodes.Clear();

            List<TreeNode> lst = new List<TreeNode>();
            // This root node is used only in tile mode, where every item becomes its child.
            TreeNode pnode = new TreeNode(string.Format("视口打印{0}{1}{2}_{3}_{4}_{5}", fz.Count, DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second));
            if (this.tileRadio.Checked)
            {
                lst.Add(pnode);
            }
            foreach (List<ObjDat> dats in fz)
            {
                // In order mode (else branch), each item becomes a top-level leaf numbered by its
                // position inside its group. In group mode, a one-item group is a leaf with image
                // 0, and a larger group is a parent with image 2 whose Tag is the whole list.
                if (!this.orderRadio.Checked)
                {
                    if (this.groupRadio.Checked)
                    {
                        if (dats.Count == 1)
                        {
                            TreeNode dat = new TreeNode(dats[0].tagText, 0, 0);
                            dat.Tag = dats[0];
                            lst.Add(dat);
                            allpages++;
                        }
                        else
                        {
                            TreeNode dat = new TreeNode(dats[0].tagText, 2, 2);
                            dat.Tag = dats;
                            for (int k = 0; k < dats.Count; k++)
                            {
                                TreeNode cnode = new TreeNode((k + 1).ToString(), 0, 0);
                                cnode.Tag = dats[k];
                                dat.Nodes.Add(cnode);
                                allpages++;
                            }
                            lst.Add(dat);
                        }
                    }
                    if (this.tileRadio.Checked)
                    {
                        // Tile numbering uses pnode's running child count, so numbers continue
                        // across groups instead of restarting.
                        foreach (ObjDat dat in dats)
                        {
                            TreeNode cnode = new TreeNode(string.Format("平铺_{0}_{1}", dat.tagText, pnode.Nodes.Count + 1), 0, 0);
                            cnode.Tag = dat;
                            pnode.Nodes.Add(cnode);
                            allpages++;
                        }
                    }
                }
                else
                {
                    for (int L = 0; L < dats.Count; L++)
                    {
                        var cnode = new TreeNode(string.Format("平铺_{0}_{1}", dats[L].tagText, (L + 1)), 0, 0);
                        cnode.Tag = dats[L];
                        lst.Add(cnode);
                        allpages++;
                    }
                }
                // Example: groups of sizes 1 and 3 give allpages 4 and curpages 2. The title then
                // shows the page count; when every group has one item, the two counts match and
                // the other title is used.
                curpages++;
            }
            areaTree.Nodes.AddRange(lst.ToArray());

            this.areaTree.ExpandAll();
            if (this.areaTree.Nodes.Count > 0)
            {
                // Selecting the first node raises AfterSelect, which moves the view to that item.
                areaTree.SelectedNode = areaTree.Nodes[0];
                areaTree.SelectedNode.EnsureVisible();
            }
            if (curpages != allpages)
            {
                areaPanel.TitleText = string.Format("准备打印{0}张", allpages, curpages);
            }
            else
            {
                areaPanel.TitleText = string.Format("匹配了{0}个视口打印范围", allpages);
            }
        }
        /// <summary>
        /// Only nodes whose Tag is a single ObjDat react. Group parents carry a list and are
        /// ignored, and nothing happens while printButton is disabled during printing.
        /// </summary>
        private void areaTree_AfterSelect(object sender, TreeViewEventArgs e)
        {

            if (isOver == false)
            {
                return;
            }
            if (this.areaTree.SelectedNode == null)
                return;
            TreeNode cnode = this.areaTree.SelectedNode;
            if (cnode.Tag is ObjDat && printButton.Enabled)
            {
                ObjDat dat = cnode.Tag as ObjDat;
                RalvoDor.CadConsole.Print(dat.Version.box.CenV3d.ToString2D());
                // The CAD view is moved to the item with GotoPoint, using the arguments 100 and
                // false.
                LanveRix.CadUtil.Exp.fly.GotoPoint(dat, 100, false);
            }
        }
        private void printerComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            string printerName = "";
            // The paper list is cleared before the check, so an invalid device leaves it empty
            // rather than showing the previous device's paper sizes.
            this.paperComboBox.Items.Clear();
            if (!CoreSYS.BoxSelector.isBoxSel(this.printerComboBox, ref printerName, false))
            {
                return;
            }
            this.paperComboBox.Items.AddRange(LanveRix.CadUtil.Printf.GetPageList(this.printerComboBox.Text).ToArray());
        }
        private void printButton_Click(object sender, EventArgs e)
        {
            // The selected printer and paper are handed to isBoxSel by ref against the Config
            // fields; a false result ends the click before anything is saved or printed.
            if (!CoreSYS.BoxSelector.isBoxSel(this.printerComboBox, ref LanveRix.CadUtil.Config.dy打印机名称, true))
            {
                return;
            }
            if (!CoreSYS.BoxSelector.isBoxSel(this.paperComboBox, ref LanveRix.CadUtil.Config.dy纸张, true))
            {
                return;
            }
            int dy任务分配方式 = 0;
            if (this.groupRadio.Checked)
            {
                dy任务分配方式 = 1;
            }
            if (this.tileRadio.Checked)
            {
                dy任务分配方式 = 2;
            }

            dy任务分配方式 = 0;
            LanveRix.CadUtil.Config.dy任务分配方式 = dy任务分配方式;

            LanveRix.CadUtil.Config.Save();
            // While the button shows this text, a click closes the form instead of printing.
            if (printButton.Text == "强制停止")
            {
                this.Close();
                return;
            }
            if (!CoreSYS.BoxSelector.isBoxSel(this.printerComboBox, ref LanveRix.CadUtil.Config.dy打印机名称, true))
            {
                return;
            }
            if (!CoreSYS.BoxSelector.isBoxSel(this.paperComboBox, ref LanveRix.CadUtil.Config.dy纸张, true))
            {
                return;
            }
            LanveRix.CadUtil.Config.Save();

            // Disabling the button blocks a second click and makes AfterSelect skip view moves
            // while printing.
            printButton.Enabled = false;
            printButton.Text = "正在打印";
            int curPage = 0;
            progressBar.Minimum = 0;
            progressBar.Maximum = allpages;
            progressBar.Value = 1;

            var totals = DateTime.Now;
            List<ObjDat> sorts = new List<ObjDat>();
            // Each top-level node is one print batch: a leaf node alone, or the children of a
            // parent node. The node text becomes the batch title.
            for (int i = 0; i < areaTree.Nodes.Count; i++)
            {
                TreeNode cnold = areaTree.Nodes[i];

                cnold.EnsureVisible();
                string title = cnold.Text;
                List<TreeNode> vnode = new List<TreeNode>();
                if (cnold.Nodes.Count ==0)
                {
                    vnode.Add(cnold);
                }
                else
                {
                    for (int j = 0; j < cnold.Nodes.Count; j++)
                    {
                        vnode.Add(cnold.Nodes[j]);
                    }
                }
                     
                List<SortBox> boxs = new List<SortBox>();
                sorts = new List<ObjDat>();
                for (int f = 0; f < vnode.Count; f++)
                {
                    ObjDat dat = vnode[f].Tag as ObjDat;
                    sorts.Add(dat);
                    boxs.Add(dat.Version.box);
                }

                string msg = "";
                LanveRix.CadUtil.LockCAD_t((tf) =>
                {
                    // Print is called inside LockCAD_t. The selected paper item must be a
                    // PrintfOp.prDat, because its navName is read through a direct cast.
                    msg = LanveRix.CadUtil.Printf.Print(boxs, LanveRix.CadUtil.Config.dy打印机名称, ((LanriNex.Engine.Exp.PrintfOp.prDat)paperComboBox.SelectedItem).navName, title, vnode, 1, areaTree, printButton, () =>
                    {
                        curPage++;
                        TimeSpan day = DateTime.Now - totals;
                        // The remaining time is the average seconds per finished page times the
                        // pages left. For example, 30 seconds after 3 of 10 pages gives 30 / 3 × 7
                        // = 70, and FormatTime(71) gives "1分11秒".
                        int ll = (int)(day.TotalSeconds / curPage * (allpages - curPage));

                        progressBar.Text = string.Format("打印进度:{0}%,第{1}张;共{2}张;剩余时间{3}", (curPage * 1.0 / allpages) * 100, curPage, allpages, FormatTime(ll + 1));
                        progressBar.Value = curPage;
                        LanveRix.CadUtil.DoEvents(1);
                    });
                }, true, true);
                if (cnold.Nodes.Count != 0)
                {
                    // Parent nodes switch to image 3 once their batch has been handed to Print.
                    cnold.ImageIndex = 3;
                    cnold.SelectedImageIndex = 3;
                    LanveRix.CadUtil.DoEvents(1);
                }
            }

            //打印完成调用
            isOver = true;
            // The elapsed time goes to FormatTime, which reads it as seconds.
            int useTime = new CoreSYS.Time(DateTime.Now) - new CoreSYS.Time(totals);
            CoreSYS.Steep.SteepShowhd(this.areaTree, Resources2.StringTable.GetString2(50952));
            progressBar.Text = string.Concat(Resources2.StringTable.GetString2(50966), FormatTime(useTime), Resources2.StringTable.GetString2(50984));
            printButton.Text = "打印";
            printButton.Enabled = true;
            this.Opacity = 1;
        }
        #endregion

        /// <summary>
        /// Formats a count of seconds in one of three forms. For example, 59 gives "59秒", 125 gives
        /// "2分5秒", and 3725 splits into b = 125 and a = 3600 to give "1时2分5秒". Zero and negative
        /// inputs take the first branch.
        /// </summary>
        string FormatTime(int a)
        {
            if (a < 60)
            {
                return string.Format("{0}秒", a);
            }
            else if (a < 3600)
            {
                return string.Format("{0}分{1}秒", a / 60, a % 60);
            }
            else
            {
                int b = a % 3600;
                a = a - b;
                return string.Format("{0}时{1}分{2}秒", a / 3600, b / 60, b % 60);
            }

        }

        /// <summary>
        /// Switching between radios raises CheckedChanged on both the cleared and the newly checked
        /// button, so UpNode runs twice for each switch.
        /// </summary>
        void tileRadio_CheckedChanged(object a, EventArgs b)
        {
            UpNode();
        }
        void groupRadio_CheckedChanged(object a, EventArgs b)
        {
            UpNode();
        }
        void orderRadio_CheckedChanged(object a, EventArgs b)
        {
            UpNode();
        }
        #region "窗口自动的方法"
        /// <summary>
        /// components owns treeImages, which was created with it, so the image list is released
        /// here before the base form disposes its controls.
        /// </summary>
        protected override void Dispose(bool disposing) //重写对象销毁过程
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        //打开窗体时定始的程序
        private void InitializeComponent()
        {
            this.components = new Container();
            System.Resources.ResourceManager resources = new CoreUI.Properties.BlankResourceManager(typeof(PrintfForm).FullName, typeof(PrintfForm).Assembly);
            this.printButton = new Button();
            this.hiddenPanel = new SkyPanel();
            this.hiddenTextBox = new RichTextBox();
            this.areaPanel = new SkyTitlePanel();
            this.tileRadio = new RadioButton();
            this.areaTree = new SkyTree();
            this.treeImages = new ImageList(this.components);
            this.groupRadio = new RadioButton();
            this.orderRadio = new RadioButton();
            this.settingsPanel = new SkyTitlePanel();
            this.infoLabel = new Label();
            this.helpButton = new HelpButtion();
            this.paperComboBox = new ComboBox();
            this.printerComboBox = new ComboBox();
            this.paperLabel = new Label();
            this.printerLabel = new Label();
            this.errorLabel = new Label();
            this.progressBar = new JinDuCon();
            this.noticePanel = new SkyPanel();
            this.noticeTextBox = new RichTextBox();
            this.hiddenPanel.SuspendLayout();
            this.areaPanel.SuspendLayout();
            this.settingsPanel.SuspendLayout();
            this.noticePanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // printButton
            // 
            this.printButton.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
            this.printButton.Location = new Point(692, 536);
            this.printButton.Name = Resources2.StringTable.GetString2(3574);
            this.printButton.Size = new Size(56, 34);
            this.printButton.TabIndex = 2;
            this.printButton.Text = "打印";
            this.printButton.UseVisualStyleBackColor = true;
            this.printButton.Click += new EventHandler(printButton_Click);
            // 
            // hiddenPanel
            // 
            this.hiddenPanel.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
            this.hiddenPanel.BackColor = Color.FromArgb(250, 250, 250);
            this.hiddenPanel.ColorBK = Color.FromArgb(180, 180, 180);
            this.hiddenPanel.Controls.Add(this.hiddenTextBox);
            this.hiddenPanel.Location = new Point(756, 12);
            this.hiddenPanel.Name = "zPymw9x98p";
            this.hiddenPanel.Size = new Size(34, 28);
            this.hiddenPanel.TabIndex = 35;
            this.hiddenPanel.Visible = false;
            // 
            // hiddenTextBox
            // 
            this.hiddenTextBox.Anchor = ((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right));
            this.hiddenTextBox.BackColor = Color.FromArgb(250, 250, 250);
            this.hiddenTextBox.BorderStyle = BorderStyle.None;
            this.hiddenTextBox.ForeColor = Color.Green;
            this.hiddenTextBox.Location = new Point(3, 3);
            this.hiddenTextBox.Name = "FCecb6Y02a";
            this.hiddenTextBox.ScrollBars = RichTextBoxScrollBars.ForcedBoth;
            this.hiddenTextBox.Size = new Size(28, 22);
            this.hiddenTextBox.TabIndex = 27;
            this.hiddenTextBox.Text = resources.GetString("YC8JIWmLeR.Text");
            // 
            // areaPanel
            // 
            this.areaPanel.aliType = AliType.中;
            this.areaPanel.AllCon = null;
            this.areaPanel.Anchor = ((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right));
            this.areaPanel.BodyNoBackColor = false;
            this.areaPanel.Controls.Add(this.tileRadio);
            this.areaPanel.Controls.Add(this.areaTree);
            this.areaPanel.Controls.Add(this.groupRadio);
            this.areaPanel.Controls.Add(this.orderRadio);
            this.areaPanel.direction = Direction.NONE;
            this.areaPanel.Location = new Point(22, 171);
            this.areaPanel.Name = "IDAvedhMW8";
            this.areaPanel.Size = new Size(726, 357);
            this.areaPanel.TabIndex = 3;
            this.areaPanel.TitleHeight = 25;
            this.areaPanel.TitleText = "需要打印的区域";
            this.areaPanel.内容填充颜色 = Color.FromArgb(250, 250, 250);
            this.areaPanel.字体颜色 = Color.FromArgb(0, 0, 0);
            this.areaPanel.是否自动颜色 = false;
            this.areaPanel.标题填充颜色 = Color.FromArgb(230, 230, 230);
            this.areaPanel.边框颜色 = Color.FromArgb(180, 180, 180);
            // 
            // tileRadio
            // 
            this.tileRadio.AutoSize = true;
            this.tileRadio.BackColor = Color.FromArgb(250, 250, 250);
            this.tileRadio.Location = new Point(501, 4);
            this.tileRadio.Name = "XUzu3K2HDR";
            this.tileRadio.Size = new Size(173, 16);
            this.tileRadio.TabIndex = 14;
            this.tileRadio.TabStop = true;
            this.tileRadio.Text = "平铺需要打印的对象";
            this.tileRadio.UseVisualStyleBackColor = false;
            this.tileRadio.Visible = false;
            this.tileRadio.CheckedChanged += new EventHandler(tileRadio_CheckedChanged);
            // 
            // areaTree
            // 
            this.areaTree.Anchor = ((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right));
            this.areaTree.BackColor = Color.FromArgb(250, 250, 250);
            this.areaTree.BseSelectedNode = null;
            this.areaTree.ImageIndex = 0;
            this.areaTree.ImageList = this.treeImages;
            this.areaTree.ItemHeight = 19;
            this.areaTree.Location = new Point(0, 26);
            this.areaTree.Name = "Za7cp8261F";
            this.areaTree.SelectedImageIndex = 0;
            this.areaTree.Size = new Size(726, 331);
            this.areaTree.TabIndex = 0;
            this.areaTree.AfterSelect += new TreeViewEventHandler(areaTree_AfterSelect);
            // 
            // treeImages
            // 
            this.treeImages.ImageStream = ((ImageListStreamer)(resources.GetObject(Resources2.StringTable.GetString2(4982))));
            this.treeImages.TransparentColor = Color.Black;
            this.treeImages.Images.SetKeyName(0, "zbI6dNi7X1");
            this.treeImages.Images.SetKeyName(1, "j6gCb17PAO");
            this.treeImages.Images.SetKeyName(2, "PxsyLyfd6D");
            this.treeImages.Images.SetKeyName(3, "AwN9kaTQ8l");
            // 
            // groupRadio
            // 
            this.groupRadio.AutoSize = true;
            this.groupRadio.BackColor = Color.FromArgb(250, 250, 250);
            this.groupRadio.Location = new Point(189, 4);
            this.groupRadio.Name = "tYdgB6HZst";
            this.groupRadio.Size = new Size(101, 16);
            this.groupRadio.TabIndex = 13;
            this.groupRadio.TabStop = true;
            this.groupRadio.Text = Resources2.StringTable.GetString2(51212);
            this.groupRadio.UseVisualStyleBackColor = false;
            this.groupRadio.Visible = false;
            this.groupRadio.CheckedChanged += new EventHandler(groupRadio_CheckedChanged);
            // 
            // orderRadio
            // 
            this.orderRadio.AutoSize = true;
            this.orderRadio.BackColor = Color.FromArgb(250, 250, 250);
            this.orderRadio.Location = new Point(41, 4);
            this.orderRadio.Name = "lhoArJAJT2";
            this.orderRadio.Size = new Size(131, 16);
            this.orderRadio.TabIndex = 12;
            this.orderRadio.TabStop = true;
            this.orderRadio.Text = "完成顺序";
            this.orderRadio.UseVisualStyleBackColor = false;
            this.orderRadio.Visible = false;
            this.orderRadio.CheckedChanged += new EventHandler(orderRadio_CheckedChanged);
            // 
            // settingsPanel
            // 
            this.settingsPanel.aliType = AliType.中;
            this.settingsPanel.AllCon = null;
            this.settingsPanel.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
            this.settingsPanel.BodyNoBackColor = false;
            this.settingsPanel.Controls.Add(this.infoLabel);
            this.settingsPanel.Controls.Add(this.helpButton);
            this.settingsPanel.Controls.Add(this.paperComboBox);
            this.settingsPanel.Controls.Add(this.printerComboBox);
            this.settingsPanel.Controls.Add(this.paperLabel);
            this.settingsPanel.Controls.Add(this.printerLabel);
            this.settingsPanel.direction = Direction.NONE;
            this.settingsPanel.Location = new Point(22, 49);
            this.settingsPanel.Name = Resources2.StringTable.GetString2(5264);
            this.settingsPanel.Size = new Size(726, 116);
            this.settingsPanel.TabIndex = 0;
            this.settingsPanel.TitleHeight = 25;
            this.settingsPanel.TitleText = Resources2.StringTable.GetString2(51252);
            this.settingsPanel.内容填充颜色 = Color.FromArgb(250, 250, 250);
            this.settingsPanel.字体颜色 = Color.FromArgb(0, 0, 0);
            this.settingsPanel.是否自动颜色 = false;
            this.settingsPanel.标题填充颜色 = Color.FromArgb(230, 230, 230);
            this.settingsPanel.边框颜色 = Color.FromArgb(180, 180, 180);
            // 
            // infoLabel
            // 
            this.infoLabel.AutoSize = true;
            this.infoLabel.BackColor = Color.FromArgb(250, 250, 250);
            this.infoLabel.Location = new Point(71, 93);
            this.infoLabel.Name = "0FsA04KfXc";
            this.infoLabel.Size = new Size(377, 12);
            this.infoLabel.TabIndex = 9;
            this.infoLabel.Text = Resources2.StringTable.GetString2(51264);
            // 
            // helpButton
            // 
            this.helpButton.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
            this.helpButton.BackColor = Color.FromArgb(250, 250, 250);
            this.helpButton.BackgroundImage = ((Image)(resources.GetObject("YgphpR5nYl.BackgroundImage")));
            this.helpButton.Cursor = Cursors.Hand;
            this.helpButton.HelpCon = this.paperComboBox;
            this.helpButton.HelpText = "打印帮助";
            this.helpButton.Location = new Point(697, 64);
            this.helpButton.Name = "aEffwU7JWm";
            this.helpButton.Size = new Size(24, 24);
            this.helpButton.TabIndex = 8;
            this.helpButton.Text = "aEffwU7JWm";
            // 
            // paperComboBox
            // 
            this.paperComboBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.paperComboBox.BackColor = Color.FromArgb(250, 250, 250);
            this.paperComboBox.FormattingEnabled = true;
            this.paperComboBox.Location = new Point(71, 65);
            this.paperComboBox.Name = "yHrThgk9RY";
            this.paperComboBox.Size = new Size(621, 20);
            this.paperComboBox.TabIndex = 7;
            // 
            // printerComboBox
            // 
            this.printerComboBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.printerComboBox.BackColor = Color.FromArgb(250, 250, 250);
            this.printerComboBox.FormattingEnabled = true;
            this.printerComboBox.Location = new Point(71, 35);
            this.printerComboBox.Name = Resources2.StringTable.GetString2(8842);
            this.printerComboBox.Size = new Size(621, 20);
            this.printerComboBox.TabIndex = 5;
            this.printerComboBox.SelectedIndexChanged += new EventHandler(printerComboBox_SelectedIndexChanged);
            // 
            // paperLabel
            // 
            this.paperLabel.AutoSize = true;
            this.paperLabel.BackColor = Color.FromArgb(250, 250, 250);
            this.paperLabel.Location = new Point(32, 68);
            this.paperLabel.Name = "iK6nuNRQWC";
            this.paperLabel.Size = new Size(41, 12);
            this.paperLabel.TabIndex = 6;
            this.paperLabel.Text = "网络打印";
            // 
            // printerLabel
            // 
            this.printerLabel.AutoSize = true;
            this.printerLabel.BackColor = Color.FromArgb(250, 250, 250);
            this.printerLabel.Location = new Point(20, 37);
            this.printerLabel.Name = "cIdAyXF0we";
            this.printerLabel.Size = new Size(53, 12);
            this.printerLabel.TabIndex = 4;
            this.printerLabel.Text = "网络设备：";
            // 
            // errorLabel
            // 
            this.errorLabel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.errorLabel.AutoSize = true;
            this.errorLabel.ForeColor = Color.FromArgb(192, 0, 0);
            this.errorLabel.Location = new Point(754, 71);
            this.errorLabel.Name = "cOQAJEOowO";
            this.errorLabel.Size = new Size(11, 12);
            this.errorLabel.TabIndex = 36;
            this.errorLabel.Text = "";
            this.errorLabel.Visible = false;
            // 
            // progressBar
            // 
            this.progressBar.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
            this.progressBar.Location = new Point(22, 536);
            this.progressBar.Name = "DYRn8rxUPP";
            this.progressBar.Size = new Size(661, 34);
            this.progressBar.TabIndex = 37;
            this.progressBar.TextColor = Color.Black;
            this.progressBar.TextFont = new Font("微软雅黑", 9f);
            // 
            // noticePanel
            // 
            this.noticePanel.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
            this.noticePanel.BackColor = Color.FromArgb(192, 255, 192);
            this.noticePanel.ColorBK = Color.FromArgb(180, 180, 180);
            this.noticePanel.Controls.Add(this.noticeTextBox);
            this.noticePanel.Location = new Point(-4, 0);
            this.noticePanel.Name = "FerohyCcrn";
            this.noticePanel.Size = new Size(769, 33);
            this.noticePanel.TabIndex = 38;
            // 
            // noticeTextBox
            // 
            this.noticeTextBox.Anchor = AnchorStyles.Top;
            this.noticeTextBox.BackColor = Color.FromArgb(192, 255, 192);
            this.noticeTextBox.BorderStyle = BorderStyle.None;
            this.noticeTextBox.ForeColor = Color.Green;
            this.noticeTextBox.Location = new Point(32, 8);
            this.noticeTextBox.Name = "sTLLYc8dyO";
            this.noticeTextBox.ReadOnly = true;
            this.noticeTextBox.ScrollBars = RichTextBoxScrollBars.None;
            this.noticeTextBox.Size = new Size(721, 20);
            this.noticeTextBox.TabIndex = 27;
            this.noticeTextBox.Text = "该打印功能，不适用企业版和专业版的CAD，仅适用CAD2010以上的低版本，必须禁用CAD自带的打印功能，否则，纸张命名和设备选择可能会出错";
            // 
            // PrintfForm
            // 
            this.AutoScaleDimensions = new SizeF(6f, 12f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(763, 580);
            this.Controls.Add(this.noticePanel);
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.errorLabel);
            this.Controls.Add(this.areaPanel);
            this.Controls.Add(this.hiddenPanel);
            this.Controls.Add(this.printButton);
            this.Controls.Add(this.settingsPanel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Fmplotset";
            this.ShowIcon = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "视口打印";
            this.hiddenPanel.ResumeLayout(false);
            this.areaPanel.ResumeLayout(false);
            this.areaPanel.PerformLayout();
            this.settingsPanel.ResumeLayout(false);
            this.settingsPanel.PerformLayout();
            this.noticePanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion 
    }
}
