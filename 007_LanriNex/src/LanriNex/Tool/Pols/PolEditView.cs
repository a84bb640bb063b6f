/*
 * Shows a docked AutoCAD palette that lists the entities picked in the drawing as a tree and lets
 * the user edit their attribute data in tabbed grids. A drawing selection arrives in
 * Editor_SelectionAdded. It is coalesced and replayed by setIsSel into OutShow_, which reads each
 * entity into an ObjDat, merges polylines into closed sets and passes the ordered list to
 * OutShowDats_ to build the tree grouped by type. Selecting tree nodes goes through the throttled
 * treeView1_AfterSelect to dataBinding1, which builds the property tabs through SetRootNode_UI and
 * may fly the view to the entities. Every tab's HelpTextOp is kept in help so that UpdateAndSave
 * can write all open tabs back, and RemButton_UI1 clears the old tabs before new ones are built.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using ComboHelpUi;
using CoreUI;
using LanveRix;
using Autodesk.AutoCAD.Windows;
using RalvoDor;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.EditorInput;
using CoreSYS;
using LanveRix.Engine.CadDatOp;
using LanriNex.Engine.CadDatOp;

namespace LanriNex.Tool.Pols
{
    /// <summary>
    /// A single static instance backs the palette; ShowGeParForm_ creates it on first use and
    /// okbut_Click discards it.
    /// </summary>
    public class PolEditView : UserControl
    {
        /// <summary>
        /// Created lazily by ShowGeParForm_ and set back to null by okbut_Click, so the next
        /// ShowGeParForm_ call builds a fresh palette and control.
        /// </summary>
        static PolEditView paletteSetControl;  //属性编辑器工具条
        /// <summary>
        /// Set from CreatePalette in ShowGeParForm_ and closed in okbut_Click.
        /// </summary>
        public Autodesk.AutoCAD.Windows.PaletteSet PaletteSet;  //面板

        #region 界面控件
        private IContainer components;  //图标组件
        private ContextMenuStrip c2; //tree 右键菜单
        private ToolStripMenuItem taolts4;
        private ToolStripMenuItem 复制数据表ToolStripMenuItem;
        private ToolStripMenuItem 查看属性表ToolStripMenuItem;
        private ImageList imageList1;
        private SplitContainer splitContainer1;//上下分割
        private TabControl tabControl1; //实体属性编辑
        private ToolStripSeparator toolStripSeparator1;
        /// <summary>
        /// Context menu attached to closed-set nodes in OutShowDats_. Its only item deletes the
        /// whole group behind the set.
        /// </summary>
        private ContextMenuStrip c3;
        private ToolStripMenuItem 加载组数据ToolStripMenuItem;
        private CoreUI.SkyTitlePanel approvalTitleControl1;
        public CoreUI.SkyTree skyTree2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button snippetbut;
        private System.Windows.Forms.Button okbut;
        private System.Windows.Forms.Button updatebut;
        private ComboHelpControl tableLayoutPanel1;
        private System.Windows.Forms.Button buttonUpdateCsv_;
        private System.Windows.Forms.Button bckbut;
        private CoreUI.SkyTitlePanel approvalTitleControl2;
        #endregion

        #region 变量
        ComboBox comboBox1;  //标签表达式输入框

        #region 时间防抖动
        static System.Diagnostics.Stopwatch selectSw;  //选中事件防抖动
        static long swlong;  //防抖动数
        #endregion

        List<Document> palCadApps;  //已绑定选择事件的文档集合
        /// <summary>
        /// Label expression in use at the last tree rebuild. csName_TextChanged compares against it
        /// so that a TextChanged event with unchanged text does not rebuild the tree.
        /// </summary>
        string start_text;  //初始化保存的值
        /// <summary>
        /// Ids from the latest SelectionAdded event. It is overwritten even while a refresh is
        /// pending, so setIsSel always reads the newest selection.
        /// </summary>
        List<ObjectId> selids;  //选中的图元编号
        /// <summary>
        /// True from the moment a refresh is scheduled until setIsSel runs; while it is set,
        /// further selection events only update selids.
        /// </summary>
        bool isSel;  //正在处理选择
        /// <summary>
        /// When false, the next dataBinding1(true) skips the fly-to step once and sets this back to
        /// true.
        /// </summary>
        bool isBeginFly;     //是否进行小窗口飞行选择
        public List<ObjectId> SelectObjectIDCode;  //选择的图元
        /// <summary>
        /// selObjs is the list shown at the previous rebuild and is used to spot newly added
        /// entities. selObjs_t is the list currently shown and is reused when the label expression
        /// changes.
        /// </summary>
        List<ObjDat> selObjs, selObjs_t;  //选择的图元 + 链接的图元
        /// <summary>
        /// Node whose pages are on screen; ShowApc skips rebuilding when the same node is selected
        /// again, unless a refresh is forced.
        /// </summary>
        TreeNode selShowNode;  //选中的节点
        /// <summary>
        /// Panels of the current tabs, closed and dropped by RemButton_UI1.
        /// </summary>
        List<GridListPanel> paiCds;  //属性列表面板
        /// <summary>
        /// One loader per current tab; UpdateAndSave calls Save_ on each of them.
        /// </summary>
        List<Estate.AutoCadCommand.Test.HelpTextOp> help;  //助记码
        /// <summary>
        /// Distinct field names seen by every tab load so far, handed to the pinned-field editor in
        /// snippetbut_Click.
        /// </summary>
        List<string> topNames;  //置顶字段名称
        #endregion

        #region 方法

        //Show 属性编辑器
        static public void ShowGeParForm_(params ObjectId[] objs)
        {
            // The palette is built only once; later calls reuse it and only reload the shown
            // entities.
            if (paletteSetControl == null)
            {
                paletteSetControl = new PolEditView();
                paletteSetControl.PaletteSet = LanveRix.CadUtil.Exp.ui.CreatePalette("属性编辑器", "属性编辑器", paletteSetControl, Autodesk.AutoCAD.Windows.DockSides.Right, PaletteSetStyles.Snappable);
                paletteSetControl.PaletteSet.Visible = false;
                paletteSetControl.PaletteSet.Dock = DockSides.Left;
                paletteSetControl.PaletteSet.Visible = true;
                paletteSetControl.PaletteSet.Dock = DockSides.Right;
            }
            // Both calls pass false, so opening from code never flies the view; it only lists the
            // entities and builds their pages.
            paletteSetControl.OutShow_(objs.ToList(), false);
            paletteSetControl.dataBinding1(false);
        }

        //构造 
        public PolEditView()
        {
            // Lists are created before InitializeComponent and the event wiring, because handlers
            // fired during setup read them.
            palCadApps = new List<Document>();  //属性编辑器工具条CAD实例
            start_text = "";
            isBeginFly = true;  //是否进行小窗口飞行选择
            SelectObjectIDCode = new List<ObjectId>();  //选中的图元编号
            selObjs = new List<ObjDat>();
            selObjs_t = new List<ObjDat>();
            paiCds = new List<GridListPanel>();
            help = new List<Estate.AutoCadCommand.Test.HelpTextOp>();
            topNames = new List<string>();
            this.InitializeComponent();  //组件属性
            // ItemComboBox exists only after InitializeComponent has run, so this line must stay
            // after it.
            this.comboBox1 = this.tableLayoutPanel1.ItemComboBox;
            this.SizeChanged += new EventHandler(PolEditView_SizeChanged);
            this.skyTree2.KeyUp += new KeyEventHandler(treeView1_KeyDown);
            this.skyTree2.MouseDown += new MouseEventHandler(skyTree21_MouseDown);
            // Starts with the editing area collapsed until a node with editable data is selected.
            SetUIC(false);
            // The saved label is loaded before AddTreeEvents attaches csName_TextChanged, so this
            // assignment does not trigger a rebuild.
            this.comboBox1.Text = LanriNex.AppState.AppConfig.sx属性编辑器标签;
            SubJ();
            skyTree2.isSels = true;
            AddTreeEvents();
        }

        //刷新属性页，并按需飞行定位选中的图元
        void dataBinding1(bool isGotoFly = true)
        {
            // Page building and the optional fly run inside LockCAD_t with the flags used by the
            // other UI refreshes in this class.
            LanveRix.CadUtil.LockCAD_t((t) =>
            {
                SetRootNode_UI(false);
                if (isGotoFly)
                {
                    if (isBeginFly)
                    {
                        FireNode();
                    }
                    else
                    {
                        // Consumes a one-time suppression set by OutShow_(…, false) or by the
                        // single-child auto-select in OutShowDats_, so later selections fly again.
                        isBeginFly = true;
                    }
                }
            }, true, false);
        }

        //大小改变时调整标签输入框
        void PolEditView_SizeChanged(object sender, EventArgs e)
        {
            // Keeps the label input box covering the title strip of the upper panel, as wide as
            // the panel and TitleHeight tall.
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Size = new System.Drawing.Size(this.approvalTitleControl1.Width, this.approvalTitleControl1.TitleHeight);
        }

        //绑定当前文档的选择事件
        void SubJ()
        {
            // Documents are compared by reference against the active one, so each document gets
            // the SelectionAdded handler once.
            foreach (Document item in palCadApps)
            {
                if (item == LanveRix.CadUtil.doc)
                {
                    return;
                }
            }
            this.palCadApps.Add(LanveRix.CadUtil.doc);
            LanveRix.CadUtil.doc.Editor.SelectionAdded += new SelectionAddedEventHandler(Editor_SelectionAdded);
        }

        //绑定树和输入框事件
        void AddTreeEvents()
        {
            this.skyTree2.AfterSelect += new TreeViewEventHandler(treeView1_AfterSelect); //treeView1选择
            this.comboBox1.TextChanged += new EventHandler(csName_TextChanged);
            this.skyTree2.MouseMove += new MouseEventHandler(approvalTextBox_MouseMove);
            this.skyTree2.MouseEnter += new EventHandler(skyTree21_MouseEnter);
        }

        /// <summary>
        /// Gives the tree focus on hover, so key presses reach treeView1_KeyDown without a click
        /// first.
        /// </summary>
        void skyTree21_MouseEnter(object sender, EventArgs e)
        {
            this.skyTree2.Focus();
        }

        //解除事件集合
        void  remSubJ()
        {
            foreach (Document item in palCadApps)
            {
                // A new delegate over the same target and method is equal to the attached one, so
                // -= detaches it.
                item.Editor.SelectionAdded -= new SelectionAddedEventHandler(Editor_SelectionAdded);
            }
            palCadApps.Clear();
        }

        //鼠标移动
        void approvalTextBox_MouseMove(object sender, MouseEventArgs e)
        {
            // Moves focus to the control only when neither the label box nor the tree has it, so
            // typing in the box is not interrupted.
            if (!this.comboBox1.Focused)
            {
                if (!this.skyTree2.Focused)
                {
                    this.Focus();
                }
            }
        }

        //数据象显示
        public void OutShow_(List<ObjectId> sels, bool isFly = true)
        {
            // Binds the active document, since the user may have switched drawings since the last
            // call.
            SubJ();
            isBeginFly = isFly;
            // An empty selection only swaps the tree for the placeholder label; the previous tree
            // and tabs stay as they were underneath.
            if (sels.Count == 0)
            {
                this.label1.Visible = true;
                this.skyTree2.Visible = false;
                return;
            }

            this.label1.Visible = false;
            this.skyTree2.Visible = true;

            SelectObjectIDCode = sels;
            List<ObjectId> ids1 = sels.ToList();
            List<ObjDat> ds1 = new List<ObjDat>();
            List<ObjDat> ds2 = new List<ObjDat>();
            List<string> abs = new List<string>();
            for (int i = 0; i < ids1.Count; i++)
            {
                // Reports progress every tenth entity; with 25 ids it prints 10/25 and 20/25, and
                // lets the UI process messages between reads.
                if ((i + 1) % 10 == 0)
                {
                    RalvoDor.CadConsole.Print(string.Format("正在读取数据 {0}/{1}", i + 1, ids1.Count));
                    CoreSYS.OsHelper.DoEvents(0);
                }
                // Each entity is opened for write and then has its label data and polygon group
                // read.
                ObjDat d1 = new ObjDat(LanveRix.CadUtil.GetEn_(ids1[i], OpenMode.ForWrite), true, false);
                d1.ReadDatLab(false);
                d1.ReadPolsGroup();
                abs.AddRange(d1.Lab.names_中括号);
                if (d1.type.typeCAD == CadObjType.Polyline)
                {
                    ds1.Add(d1);
                }
                else
                {
                    ds2.Add(d1);
                }
            }
            List<ObjDat> ds6;
            // Polylines go through ToPols_, which may merge them into closed-set ObjDats, and are
            // then appended after the non-polylines.
            ds1 = PolsOp.ToPols_(ds1, out ds6, false);
            ds2.AddRange(ds1);
            List<ObjDat> ds3 = new List<ObjDat>();
            List<ObjDat> ds4 = new List<ObjDat>();
            List<ObjDat> ds5 = new List<ObjDat>();
            // Orders the entities by the numeric value of typeCAD, as SortSky applies the given
            // predicate.
            CoreSYS.LinqExp.SortSky<ObjDat>(ds2, new CoreSYS.LinqExp.SortPredicate<ObjDat>((a1, b1) =>
            {
                return (int)a1.type.typeCAD > (int)b1.type.typeCAD;
            }));
            // Splits the sorted list into polylines and the rest while keeping order, so polylines
            // come first in ds3 and each part stays sorted.
            for (int i = 0; i < ds2.Count; i++)
            {
                if (ds2[i].type.typeCAD == CadObjType.Polyline)
                {
                    ds4.Add(ds2[i]);
                }
                else
                {
                    ds5.Add(ds2[i]);
                }
            }
            ds3.AddRange(ds4);
            ds3.AddRange(ds5);
            OutShowDats_(ds3, true);
        }

        //处理要输出的数据
        void OutShowDats_(List<ObjDat> sels, bool isFly = true)
        {
            if (sels.Count == 0) { return; }  //图元集合为0，则不操作下面的指令
            // Detached while the text is set below so that the rebuild does not re-enter
            // csName_TextChanged; it is attached again at the end.
            this.comboBox1.TextChanged -= new EventHandler(csName_TextChanged);
            if (this.comboBox1.Text.Trim() == "")
            {
                // A blank label expression is replaced with a fixed default before it is saved to
                // the config.
                this.comboBox1.Text = "属性编辑器工具条";
            }
            LanriNex.AppState.AppConfig.sx属性编辑器标签 = this.comboBox1.Text;//保存标签
            start_text = this.comboBox1.Text;
            LanriNex.AppState.AppConfig.Save();
            if (this.skyTree2.Nodes.Count != 0)
            {
                this.skyTree2.Nodes.Clear();  //清除节点
            }
            selObjs_t = sels;
            List<string> abss = new List<string>();
            //按类型分组
            List<List<ObjDat>> ass = RalvoDor.SkyExtensions.fz分组<ObjDat>(sels, new RalvoDor.SkyExtensions.二参数<ObjDat>((t, obj) =>
              {
                  return t.type.typeCAD == obj.type.typeCAD;
              }));
            foreach (List<ObjDat> z in ass)
            {
                TreeNode tn = new TreeNode(z[0].type.typeCADcn + string.Format("[共({0})个]", z.Count), 8, 8);
                tn.Tag = z;
                int pos_f = 0;
                int pl = 0;
                foreach (var item in z)
                {
                    abss.AddRange(item.Lab.names_中括号);
                    string alww = "";
                    // Only the image index is kept from TypeInx_; the text it returns is replaced
                    // by the label script on the next line.
                    int img3 = this.TypeInx_(item, out alww);
                    alww = item.Lab.RunScript(LanriNex.AppState.AppConfig.sx属性编辑器标签, "", true, "");
                    // A label that evaluates to blank falls back to a default script, so every
                    // node still gets readable text.
                    if (alww.Trim() == "")
                    {
                        alww = item.Lab.RunScript("[默认] %图元标识%:000-[图元编号] [助记码]", "", true, "");
                    }
                    // Entities carrying PolygonData get a subtree from GetNodes with the c3 menu
                    // instead of a single leaf.
                    if (item.PolygonData != null)
                    {
                        PolsDat pd = item.PolygonData;
                        TreeNode tn1 = pd.GetNodes(c2, LanriNex.AppState.AppConfig.sx属性编辑器标签);
                        pos_f++;
                        // Adds the set's extra members so the root shows the full count. A group
                        // of 3 entries, one of them a set of 4, gives 3 + 3 = 6 entities in 1 set.
                        pl += pd.dats.Count - 1;
                        tn1.Text = item.Lab.RunScript(LanriNex.AppState.AppConfig.sx属性编辑器标签, "", true, "");
                        if (tn1.Text.Trim() == "")
                        {
                            tn1.Text = item.Lab.RunScript("[默认] %图元标识%:000-[图元编号] [助记码]", "", true, "");
                        }
                        tn1.Text = "[闭合控件集] " + tn1.Text;
                        tn1.ContextMenuStrip = this.c3;
                        tn.Nodes.Add(tn1);
                    }
                    else
                    {
                        TreeNode z1;
                        z1 = new TreeNode(alww, img3, img3);
                        z1.Tag = item;
                        tn.Nodes.Add(z1);
                    }
                }
                if (pos_f != 0)
                {
                    tn.Text = string.Format("共({0})图元 [({1})个闭合控件集构成]", z.Count + pl, pos_f);
                }
               
                this.skyTree2.Nodes.Add(tn);
            }
            this.skyTree2.ExpandAll();  //展开所有 
            // Label field names from all entities are deduplicated and offered as combo items, and
            // the typed text is put back after the items are replaced.
            abss = RalvoDor.SkyExtensions.sc删除重复<string>(abss, new RalvoDor.SkyExtensions.一参数<string>(z => z));
            string str = this.comboBox1.Text;
            this.comboBox1.Items.Clear();
            this.comboBox1.Items.AddRange(abss.ToArray());
            this.comboBox1.Text = str;
            List<TreeNode> selss = new List<TreeNode>();
            TreeNode selns = null;
            // Collects nodes whose entity was not in the previous selObjs, i.e. ones newly added
            // since the last rebuild; the first of them is the fallback selection.
            CoreUI.SkyTree.ForNode(this.skyTree2, (t) =>
            {
                if (t.Tag is ObjDat)
                {
                    ObjDat od = t.Tag as ObjDat;
                    if (selObjs.Count(z => ((DBObject)z.en).ObjectId.OldId == ((DBObject)od.en).ObjectId.OldId) == 0)
                    {
                        selss.Add(t);
                    }
                }
                return true;
            });
            if (selss.Count != 0)
            {
                selns = selss[0];
            }
            if (isFly)
            {
                TreeNode selNode = null;
                // With exactly one picked id and one type group, the node matching
                // SelectObjectIDCode[0] by OldId is preferred over the first new node.
                if (selids != null && selids.Count == 1 &&
                    this.skyTree2.Nodes.Count == 1 &&
                    this.skyTree2.Nodes[0].Nodes.Count != 0)
                {
                    CoreUI.SkyTree.ForNodeBody(this.skyTree2.Nodes[0], (tt) =>
                    {
                        if (tt.Tag is ObjDat)
                        {
                            if (((DBObject)((ObjDat)tt.Tag).en).ObjectId.OldId == SelectObjectIDCode[0].OldId)
                            {
                                selNode = tt;
                            }
                        }
                        return true;
                    });
                }
                if (selNode != null)
                {
                    this.skyTree2.SelectedNode = selNode;
                }
                else if (selns != null)
                {
                    this.skyTree2.SelectedNode = selns;
                }
            }
            if (this.skyTree2.Nodes.Count == 1)  //如果只有一个根节点则展开
            {
                this.skyTree2.Nodes[0].Expand();
                // A lone child is auto-selected, and isBeginFly is cleared so that the selection
                // it causes does not fly the view.
                if (this.skyTree2.Nodes[0].Nodes.Count == 1)
                {
                    isBeginFly = false;
                    this.skyTree2.SelectedNode = this.skyTree2.Nodes[0].Nodes[0];
                }
            }
            if (this.skyTree2.SelectedNode == null &&
                this.skyTree2.Nodes.Count != 0)
            {
                this.skyTree2.Nodes[0].EnsureVisible();
            }
            // Stored only now, so the new-node comparison above used the previous list.
            selObjs = sels;
            this.comboBox1.TextChanged += new EventHandler(csName_TextChanged);
        }

        //获取节点id
        string IDToText(TreeNode tn)
        {
            // Builds a key for finding the same node after a rebuild. An entity node gives its
            // OldId; a group node joins its members' OldIds, so ids 12 and 345 give "12345".
            string p = "";  //id编号
            if (tn.Tag is ObjDat)
            {
                p = ((Autodesk.AutoCAD.DatabaseServices.DBObject)((ObjDat)tn.Tag).en).ObjectId.OldId.ToString();
            }
            else
            {
                foreach (var item in (tn.Tag as List<ObjDat>))
                {
                    p += ((Autodesk.AutoCAD.DatabaseServices.DBObject)(item).en).ObjectId.OldId.ToString();
                }
            }
            return p;
        }

        //类型索引
        int TypeInx_(ObjDat obj, out string str)
        {
            // Image index 4 is the default. A closed polyline starts at 1, text and mtext return 7
            // at once, and a GIS point gives 6.
            int inx = 4;
            str = obj.type.typeCADcn;

            if (obj.type.typeCAD == CadObjType.Polyline)
            {
                if (obj.Version.isClosed)
                {
                    inx = 1;
                    str += Resources2.StringTable.GetString2(51832);
                }
                else
                {
                    str += Resources2.StringTable.GetString2(51846);
                }
            }
            else
            {
                str += "(" + obj.type.typeGisCn + ")";
            }
            if (obj.type.typeCAD == CadObjType.DBText  || obj.type.typeCAD == CadObjType.MText )
            {
                return 7;
            }
            if (obj.type.typeGis == GisType.Point)
            {
                inx = 6;
            }
            // A GIS line or no-GIS type resets the index to 4, so a closed polyline whose typeGis
            // is Line ends at 4, not 1.
            if (obj.type.typeGis == GisType.Line || obj.type.typeGis == GisType.No)
            {
                inx = 4;
            }
            return inx;
        }
        #endregion

        #region
        //标签表达式改变后重建树，并恢复选中节点
        void csName_TextChanged(object sender, EventArgs e)
        {
            // Skips events whose text equals the text used for the last rebuild.
            if (start_text == this.comboBox1.Text)
            {
                return;
            }
            this.comboBox1.TextChanged -= new EventHandler(csName_TextChanged);
            int selStart = this.comboBox1.SelectionStart;
            int selLength = this.comboBox1.SelectionLength;
            // Tree handlers are detached so that the node reselection below neither rebuilds the
            // pages nor refocuses the control.
            this.skyTree2.AfterSelect -= new TreeViewEventHandler(treeView1_AfterSelect);
            this.skyTree2.MouseMove -= new MouseEventHandler(approvalTextBox_MouseMove);
            TreeNode selNode1 = this.skyTree2.SelectedNode;
            string id = "";
            if (selNode1 != null)
            {
                id = IDToText(selNode1);
            }
            System.Drawing.Point offset = this.skyTree2.AutoScrollOffset;
            // Rebuilds from the list currently shown with fly off, then restores the scroll offset
            // taken before the rebuild.
            OutShowDats_(selObjs_t, false);
            this.skyTree2.AutoScrollOffset = offset;
            bool isOK = false;
            // Finds the node with the same IDToText key as before; if none matches, the first root
            // is selected.
            if (id != "")
            {
                CoreUI.SkyTree.ForNode(this.skyTree2, (tt) =>
                {
                    if (IDToText(tt) == id)
                    {
                        this.skyTree2.SelectedNode = tt;
                        isOK = true;
                    }
                    return true;
                });
            }
            if (!isOK && this.skyTree2.Nodes.Count != 0)
            {
                this.skyTree2.SelectedNode = this.skyTree2.Nodes[0];
            }
            this.skyTree2.AfterSelect += new TreeViewEventHandler(treeView1_AfterSelect);
            this.skyTree2.MouseMove += new MouseEventHandler(approvalTextBox_MouseMove);
            // Focus and caret go back to the label box so the user can keep typing across
            // rebuilds.
            this.comboBox1.Focus();
            this.comboBox1.SelectionStart = selStart;
            this.comboBox1.SelectionLength = selLength;
            this.comboBox1.TextChanged += new EventHandler(csName_TextChanged);
        }

        //获取该节点下的实体
        Autodesk.AutoCAD.DatabaseServices.DBObject NselsObj(TreeNode t1)
        {
            // A node with image 0 stands for its members' group: the first group of its first
            // member described "编码分组" is returned, or null if there is none.
            if (t1.ImageIndex == 0)
            {
                List<ObjDat> objs = t1.Tag as List<ObjDat>;
                foreach (LanriNex.Engine.Exp.SysTab.GroupDat item in LanveRix.CadUtil.TabOps.SharedGroupOp.GetGroup(((Autodesk.AutoCAD.DatabaseServices.DBObject)objs[0].en).ObjectId))
                {
                    if (item.Description == "编码分组")
                    {
                        return item.group;
                    }
                }
                return null;
            }
            // Any other node is taken as an entity node and opened for write; a null result from
            // GetEn_ is passed on as null.
            Autodesk.AutoCAD.DatabaseServices.Entity en = LanveRix.CadUtil.GetEn_(((Autodesk.AutoCAD.DatabaseServices.DBObject)(t1.Tag as ObjDat).en).ObjectId, OpenMode.ForWrite);
            if (en != null)
            {
                return en;
            }
            return null;
        }

        //获取子节点的实体集合
        List<Autodesk.AutoCAD.DatabaseServices.DBObject> SetRootNode_UI_YSETS(TreeNode zd)
        {
            List<Autodesk.AutoCAD.DatabaseServices.DBObject> obj = new List<Autodesk.AutoCAD.DatabaseServices.DBObject>();
            foreach (TreeNode item in zd.Nodes)
            {
                // NselsObj may return null for a child, and such results are added to the list as
                // they are.
                obj.Add(NselsObj(item));
            }
            return obj;
        }

        //构建选中节点的属性页
        void SetRootNode_UI(bool isRed = false)
        {
            // A single selection that is not a type root is handled by ShowApc; type roots and
            // multiple selections fall through to one combined tab.
            if (skyTree2.SelectedNodes.Count == 1)
            {
                if (skyTree2.SelectedNodes[0].ImageIndex != 8)
                {
                    ShowApc(isRed);
                    return;
                }
            }
            List<Autodesk.AutoCAD.DatabaseServices.DBObject> oy = new List<Autodesk.AutoCAD.DatabaseServices.DBObject>();
            foreach (TreeNode item in skyTree2.SelectedNodes)
            {
                Autodesk.AutoCAD.DatabaseServices.DBObject obj = null;
                if (item.ImageIndex == 8)
                {
                    // A type root adds all its children. A root of 3 children plus one other leaf
                    // gives a single tab titled "[共4个图元]".
                    oy.AddRange(SetRootNode_UI_YSETS(item));
                    continue;
                }
                else
                {
                    obj = NselsObj(item);
                }
                if (obj == null) { continue; }
                oy.Add(obj);
            }
            // Nothing collected leaves the existing tabs in place.
            if (oy.Count == 0)
            {
                return;
            }
            // The tab control is hidden with layout suspended while tabs are replaced, and made
            // visible and repainted afterwards.
            this.tabControl1.Visible = false;
            this.tabControl1.SuspendLayout();
            RemButton_UI1();
            AddTabPage(oy, string.Format("[共{0}个图元]", oy.Count));
            this.tabControl1.ResumeLayout(false);
            this.tabControl1.Visible = true;
            this.tabControl1.Refresh();
        }

        //显示分组的属性页
        void SetRootNode_UI_YS(List<ObjDat> objs)
        {
            ObjId_Zd(ObjDat.ListToObjectId(objs));
            ((Control)this.skyTree2).Focus();
        }

        //构建单个节点的属性页
        void ShowApc(bool isRed = false)
        {
            TreeNode tn = this.skyTree2.SelectedNode;
            if (tn == null)
            {
                return;
            }
            // Pages are rebuilt only for a newly selected node, or when isRed forces it after the
            // pinned fields change.
            bool isRefresh = true;
            if (selShowNode == tn)
            {
                isRefresh = false;
            }
            if (isRed)
            {
                isRefresh = true;
            }
            selShowNode = tn;
            if (tn.Tag is ObjDat)
            {
                SetUIC(true);
                if (isRefresh)
                {
                    LogP_ToTreeView();
                }
                return;
            }
            List<ObjDat> objs = tn.Tag as List<ObjDat>;
            // A member-list node with image 0 shows its group pages; any other list node collapses
            // the editing area.
            if (tn.ImageIndex == 0)
            {
                SetUIC(true);
                if (isRefresh)
                {
                    SetRootNode_UI_YS(objs);
                }
                return;
            }
            SetUIC(false);
        }

        //显示或隐藏属性编辑区
        void SetUIC(bool isShow)
        {
            if (isShow)
            {
                // Returns early when the area is already in the requested state, so repeated calls
                // do not toggle anything.
                if (!this.splitContainer1.Panel2Collapsed)
                {
                    return;
                }
                this.splitContainer1.Panel2Collapsed = false;
                // The four action buttons are shown and hidden together with the editing area; the
                // close button always stays visible.
                this.updatebut.Visible = true;
                this.bckbut.Visible = true;
                this.buttonUpdateCsv_.Visible = true;
                this.snippetbut.Visible = true;
                if (this.skyTree2.SelectedNode == null)
                {
                    return;
                }
                this.skyTree2.SelectedNode.EnsureVisible();
                return;
            }
            if (this.splitContainer1.Panel2Collapsed)
            {
                return;
            }
            this.splitContainer1.Panel2Collapsed = true;
            this.updatebut.Visible = false;
            this.bckbut.Visible = false;
            this.buttonUpdateCsv_.Visible = false;
            this.snippetbut.Visible = false;
        }

        //显示选中图元的属性页
        void LogP_ToTreeView()
        {
            TreeNode tn = this.skyTree2.SelectedNode;
            if (!(tn.Tag is ObjDat))
            {
                return;
            }
            ObjDat obj = tn.Tag as ObjDat;
            // The entity is reopened from the database by its ObjectId rather than taken from the
            // cached ObjDat.
            NJClickByEn(LanveRix.CadUtil.GetEn_(((Autodesk.AutoCAD.DatabaseServices.DBObject)obj.en).ObjectId, OpenMode.ForWrite));
            this.skyTree2.Focus();
        }

        //添加图元及其分组的属性页
        void NJClickByEn(Autodesk.AutoCAD.DatabaseServices.Entity o)
        {
            this.tabControl1.Visible = false;
            this.tabControl1.SuspendLayout();
            RemButton_UI1();
            if (o != null)
            {
                // The entity's own tab comes first; then one tab is added for each group whose
                // group object has a non-empty Description, titled with the GroupDat's
                // Description.
                AddInfoButton1(o, "[图元编码]");
                foreach (LanriNex.Engine.Exp.SysTab.GroupDat item in LanveRix.CadUtil.TabOps.SharedGroupOp.GetGroup(o.ObjectId))
                {
                    if (item.group.Description != "")
                    {
                        AddInfoButton1(item.group, item.Description);
                    }
                }
            }
            this.tabControl1.ResumeLayout(false);
            this.tabControl1.Visible = true;
            this.tabControl1.Refresh();
        }

        //添加一个选项卡
        void AddTabPage(List<Autodesk.AutoCAD.DatabaseServices.DBObject> objs, string name)
        {
            TabPage ii = new TabPage();
            ii.SuspendLayout();
            GridListPanel p = new GridListPanel();
            // Panel and loader are registered so that RemButton_UI1 can close them and
            // UpdateAndSave can save them.
            paiCds.Add(p);
            p.Dock = System.Windows.Forms.DockStyle.Fill;
            ii.Controls.Add(p);
            Estate.AutoCadCommand.Test.HelpTextOp p1 = new Estate.AutoCadCommand.Test.HelpTextOp(p.listView);
            help.Add(p1);
            p.listView.KeyUp += new System.Windows.Forms.KeyEventHandler(treeView1_KeyDown);
            // The callback runs per loaded field. Pinned fields get SortIndex (q+1)*0.0001 from
            // their place in sx置顶字段: the first gets 0.0001, the third 0.0003.
            int r = p1.Load_(objs, z =>
            {
                topNames.Add(z.name);
                this.topNames = CoreSYS.LinqExp.Distinct<string, string>(topNames, a => a).ToList();
                for (int q = 0; q < LanriNex.AppState.AppConfig.sx置顶字段.Count; q++)
                {
                    if (LanriNex.AppState.AppConfig.sx置顶字段[q] == z.name)
                    {
                        z.SortIndex = (q + 1) * (0.0001);
                    }
                }
            });

            p1.TextBoxUpEvent = new KeyEventHandler(treeView1_KeyDown);
            ii.Text = name;
            ii.ResumeLayout(false);
            ii.Tag = p1;
            this.tabControl1.TabPages.Add(ii);
            // The status label is shown when Load_ returns 0.
            p.statusLabel.Visible = r == 0 ? true : false;

        }

        //构建分组的属性页
        void ObjId_Zd(List<ObjectId> ids)
        {
            this.tabControl1.Visible = false;
            this.tabControl1.SuspendLayout();
            RemButton_UI1();

            #region 获取同类型
            // Only the groups of the first id are shown, so ids must not be empty.
            List<LanriNex.Engine.Exp.SysTab.GroupDat> gds = LanveRix.CadUtil.TabOps.SharedGroupOp.GetGroup(ids[0]);
            List<LanriNex.Engine.Exp.SysTab.GroupDat> gds1 = new List<LanriNex.Engine.Exp.SysTab.GroupDat>();
            foreach (LanriNex.Engine.Exp.SysTab.GroupDat item in gds)
            {
                if (item.Description == "编码分组")
                {
                    // "编码分组" groups are inserted at the front; with several of them, later ones
                    // end up before earlier ones.
                    gds1.Insert(0, item);
                }
                else
                {
                    gds1.Add(item);

                }
            }
            foreach (LanriNex.Engine.Exp.SysTab.GroupDat item in gds1)
            {
                if (item.group.Description == "")
                {
                    continue;
                }
                else
                {
                    AddInfoButton1(item.group, item.Description);
                }
            }
            #endregion
            this.tabControl1.ResumeLayout(false);
            this.tabControl1.Visible = true;
            this.tabControl1.Refresh();
        }

        //清除数据绑定UI
        void RemButton_UI1()
        {
            // With no panels the method returns at once, so the tab pages are not cleared on that
            // path.
            if (paiCds.Count == 0)
            {
                return;
            }
            foreach (var item in paiCds)
            {
                // Each panel's page is flagged with isDelCon before CloseCon is called on it.
                item.listView.mainPage.isDelCon = true;
                item.listView.mainPage.CloseCon();
            }
            paiCds = new List<GridListPanel>();
            help = new List<Estate.AutoCadCommand.Test.HelpTextOp>();
            this.tabControl1.TabPages.Clear();
            // A full garbage collection runs after the old panels are dropped.
            GC.Collect();
        }

        //添加一个图元或分组的属性选项卡
        void AddInfoButton1(Autodesk.AutoCAD.DatabaseServices.DBObject pow, string kes)
        {
            System.Windows.Forms.TabPage Pos_Tab = new System.Windows.Forms.TabPage();
            Pos_Tab.SuspendLayout();
            GridListPanel jl = new GridListPanel();
            paiCds.Add(jl);
            jl.Dock = System.Windows.Forms.DockStyle.Fill;
            Pos_Tab.Controls.Add(jl);
            Estate.AutoCadCommand.Test.HelpTextOp p1 = new Estate.AutoCadCommand.Test.HelpTextOp(jl.listView);
            help.Add(p1);
            jl.listView.KeyUp += new KeyEventHandler(treeView1_KeyDown);
            // Same load, pinning and status rule as AddTabPage, for a single object.
            int notID = p1.Load_(pow, z =>
            {
                topNames.Add(z.name);
                this.topNames = CoreSYS.LinqExp.Distinct<string, string>(topNames, a => a).ToList();
                for (int q = 0; q < LanriNex.AppState.AppConfig.sx置顶字段.Count; q++)
                {
                    if (LanriNex.AppState.AppConfig.sx置顶字段[q] == z.name)
                    {
                        z.SortIndex = (q + 1) * ( 0.0001);
                    }
                }
            });

            p1.TextBoxUpEvent = new KeyEventHandler(treeView1_KeyDown);
            Pos_Tab.Text = kes;
            Pos_Tab.ResumeLayout(false);
            Pos_Tab.Tag = p1;
            this.tabControl1.TabPages.Add(Pos_Tab);
            if (notID == 0)
            {
                jl.statusLabel.Visible = true;
            }
            else
            {
                jl.statusLabel.Visible = false;
            }
        }

        //切换键盘的响应
        void treeView1_KeyDown(object sender, KeyEventArgs e)
        {
            // Shortcuts act only while the editing area is shown. Ctrl+S saves, F7 moves to the
            // previous sibling and F8 to the next one.
            if (this.splitContainer1.Panel2Collapsed)
            {
                return;
            }
            if (e.Control && e.KeyCode == Keys.S)
            {
                UpdateAndSave(null, null);
            }
            if (e.KeyCode == Keys.F7)
            {
                SelectPrevious(null, null);
            }
            if (e.KeyCode == Keys.F8)
            {
                SelectNext(null, null);
            }
        }

        #endregion

        #region 选择事件
        //SelectionAdded
        void Editor_SelectionAdded(object sender, SelectionAddedEventArgs e)
        {
            // Selections made while a CAD command is running are ignored.
            if (LanveRix.CadUtil.Exp.sv.IsCADCommandActive)
            {
                return;
            }
            List<ObjectId> ids1 = e.AddedObjects.GetObjectIds().ToList();
            if (ids1.Count == 0)
            {
                return;
            }
            selids = ids1.ToList();
            // While a refresh is pending, later events only replace selids, which coalesces a
            // burst of selections into one rebuild.
            if (isSel)
            {
                return;
            }
            isSel = true;
            TreeNode selNode1 = skyTree2.SelectedNode;
            if (selNode1 != null && selNode1.Tag is ObjDat)
            {
                ObjDat temp = selNode1.Tag as ObjDat;
                // Picking again the single entity already selected in the tree needs no rebuild.
                if (selids.Count == 1 && selids[0].OldId == ((DBObject)temp.en).ObjectId.OldId)
                {
                    isSel = false;
                    return;
                }
            }
            // The rebuild is deferred through sRun with a delay argument of 50, so setIsSel sees
            // the final selection of the burst.
            LanveRix.CadUtil.Exp.eve.sRun.AddFunOne(new LanriNex.Engine.Exp.SleepRun.RunFun(setIsSel), 50);
        }

        //按CAD选择刷新显示
        void setIsSel()
        {
            // Cleared first so that selections made from here on schedule a new refresh.
            isSel = false;
            if (LanveRix.CadUtil.CurrentBlockTable != null)
            {
                return;
            }
            LanveRix.CadUtil.LockCAD_t((t) =>
            {
                Autodesk.AutoCAD.DatabaseServices.Entity en;
                // Returns without rebuilding if the first selected id cannot be opened.
                if (!LanveRix.CadUtil.GetEn_try(selids[0], out en, OpenMode.ForWrite)) { return; }
                comboBox1.TextChanged -= new EventHandler(csName_TextChanged);
                // Rebuilt with fly off, and focus then goes back to the drawing window so the user
                // can keep picking.
                OutShow_(selids, false);
                comboBox1.TextChanged += new EventHandler(csName_TextChanged);
                CoreSYS.OsHelper.SetFocus(LanveRix.CadUtil.doc.Editor.Document.Window.Handle);
            }, true, false);
        }

        //触发选中事件
        void FireNode()
        {
            List<ObjDat> selOs = new List<ObjDat>();
            // Entity nodes add their ObjDat and list nodes add all their members; nulls are
            // dropped before the fly.
            foreach (TreeNode item in this.skyTree2.SelectedNodes)
            {
                if (item.Tag is ObjDat)
                {

                    selOs.Add(item.Tag as ObjDat);
                }
                else
                {
                    if (item.Tag is List<ObjDat>)
                    {
                        List<ObjDat> ooa = item.Tag as List<ObjDat>;
                        selOs.AddRange(ooa);
                    }
                }
            }
            selOs = selOs.Where(z => z != null).ToList();
            if (selOs.Count == 0)
            {
                return;
            }
            SortBox sa = new SortBox(selOs);
            // The view target comes from the bounding box of all selected entities with the value
            // 60.
            LanriNex.Engine.Exp.ZoomPoint fy = LanveRix.CadUtil.Exp.fly.BoxToFlyPoint(sa, 60d);
            LanveRix.CadUtil.Exp.fly.GotoPoint(fy.point, true);//定位点
            List<ObjDat> ffa = new List<ObjDat>();
            foreach (var item in selOs)
            {
                ObjDat en = null;
                // Closed shapes are highlighted with a solid yellow hatch on the layer JS, made
                // first where the drawing lacks it. If that fails, or for other shapes, a copy of
                // the entity is used instead.
                if (item.Version.isClosed)
                {
                    try
                    {
                        LanveRix.CadUtil.TabOps.layer.CreateLayer_("JS");
                        en = new ObjDat((DBObject)LanveRix.CadUtil.TabOps.hatch.CreateHatch(((DBObject)item.en).ObjectId, "SOLID", HatchType.预定义, 0, 1, "JS", CADColorIndex.黄), false , true);
                    }
                    catch (System.Exception)
                    {
                        en = null;
                    }
                }
                if (en == null)
                {
                    en = new ObjDat((DBObject)LanveRix.CadUtil.CopyEntity_(item.en), false , true);
                }
                ffa.Add(en);
            }
            LanveRix.CadUtil.Exp.fly.Fire(ffa, fy, true, 60d, true, null);
        }

        //点选后刷新
        void skyTree21_MouseDown(object sender, MouseEventArgs e)
        {
            // A mouse press also runs the select handler, so clicking the node that is already
            // selected refreshes too, within the 300 ms throttle.
            treeView1_AfterSelect(null, null);
        }

        //鼠标选择事件
        void treeView1_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (selectSw == null)
            {
                selectSw = new System.Diagnostics.Stopwatch();
                selectSw.Start();
            }
            // Throttles to one accepted event per 300 ms of the shared static stopwatch. Events at
            // 1000 and 1200 ms give one rebuild, and 1400 is accepted again, because swlong moves
            // only on accepted events.
            if (selectSw.ElapsedMilliseconds - swlong < 300)
            {
                return;
            }
            swlong = selectSw.ElapsedMilliseconds;
            dataBinding1(true);
        }
        #endregion

        #region  模块节点点击事件
        //移出闭合控件集或取消组
        void taolts4_Click(object sender, EventArgs e)
        {
            // Needs a selected entity node with PolygonData.
            ObjDat obj = this.skyTree2.SelectedNode.Tag as ObjDat;
            PolsDat pd = obj.PolygonData;
            // A set of more than 2 members loses only this entity, without asking. A set of 2 or
            // fewer is deleted as a whole after confirmation.
            if (pd.dats.Count > 2 || CoreSYS.OSEnvironment.ShowBox("取消组会销毁可视化数文本的图元设置，是否要取消？", "是否取消blv"))
            {
                LanveRix.CadUtil.RunCmdT((t) =>
                {
                    if (pd.dats.Count > 2)
                    {
                        LanveRix.CadUtil.TabOps.SharedGroupOp.GetObj(pd.Group.name).Remove(((Autodesk.AutoCAD.DatabaseServices.DBObject)obj.en).ObjectId);
                    }
                    else
                    {
                        LanveRix.CadUtil.TabOps.SharedGroupOp.GetObj(pd.Group.name).Del();
                    }
                    // Reopens the editor on the entity so that the tree reflects the changed
                    // group.
                    ShowGeParForm_(((Autodesk.AutoCAD.DatabaseServices.DBObject)obj.en).ObjectId);
                }, "", true, true);
            }
        }

        //重写组数据
        void 复制数据表ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            LanveRix.CadUtil.RunCmdT((t) =>
            {
                ObjDat obj = this.skyTree2.SelectedNode.Tag as ObjDat;
                // Returns silently when the entity has no group.
                if (obj.PolsGroup == null)
                {
                    return;
                }
                // The group's fields are read, DelSaveEntityXdat is called on the group's extended
                // data, and SaveObjZD_forDB is then called on a freshly opened ObjDat of the
                // entity with the group object.
                var group = obj.PolsGroup;
                group.ReadZD_(false);
                group.ExtendedData.DelSaveEntityXdat();
                new ObjDat(LanveRix.CadUtil.GetDB_(((Autodesk.AutoCAD.DatabaseServices.DBObject)obj.en).ObjectId, OpenMode.ForWrite), true, true).ExtendedData.SaveObjZD_forDB(group.group);
                LanveRix.CadUtil.Exp.eve.sRun.AddFunOne(() =>
                {
                    CoreSYS.Steep.SteepShow(Resources2.StringTable.GetString2(67550));
                }, 100);
                ShowGeParForm_(((Autodesk.AutoCAD.DatabaseServices.DBObject)obj.en).ObjectId);
            }, "", true, true);
        }

        //加载组数据到图元
        void 查看属性表ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            LanveRix.CadUtil.RunCmdT((t) =>
            {
                // Reads the fields of the group named by the node's PolygonData, clears the
                // entity's saved Xdat and calls the group's SaveObjZD_forDB with the entity.
                ObjDat obj = this.skyTree2.SelectedNode.Tag as ObjDat;
                PolsDat pd = (obj).PolygonData;
                var group = LanveRix.CadUtil.TabOps.SharedGroupOp.GetObj(pd.Group.name);
                group.ReadZD_(false);
                ObjDat o = new ObjDat(LanveRix.CadUtil.GetDB_(((Autodesk.AutoCAD.DatabaseServices.DBObject)obj.en).ObjectId, OpenMode.ForWrite), true, true);
                o.ExtendedData.DelSaveEntityXdat();
                group.ExtendedData.SaveObjZD_forDB((Autodesk.AutoCAD.DatabaseServices.DBObject)o.en);
                LanveRix.CadUtil.Exp.eve.sRun.AddFunOne(() =>
                {
                    CoreSYS.Steep.SteepShow(Resources2.StringTable.GetString2(67550));
                }, 100);
                ShowGeParForm_(((Autodesk.AutoCAD.DatabaseServices.DBObject)obj.en).ObjectId);
            }, "", true, true);
        }

        //取消闭合控件集
        private void 加载组数据ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // After confirmation the whole group of the first member's set is deleted, and the
            // editor is reopened on all members.
            if (CoreSYS.OSEnvironment.ShowBox("取消关联会销毁可视化控件集中的图元设置，是否要取消？", "是否取消blv"))
            {
                var objs = this.skyTree2.SelectedNode.Tag as List<ObjDat>;
                var pd = objs[0].PolygonData;
                LanveRix.CadUtil.RunCmdT((t) =>
                {
                    LanveRix.CadUtil.TabOps.SharedGroupOp.GetObj(pd.Group.name).Del();
                    ShowGeParForm_(ObjDat.ListToObjectId(objs).ToArray());
                }, "", true, true);
            }
        }

        #endregion

        #region window 操作
        protected override void Dispose(bool disposing)
        {
            // Releases the components container with the image list and context menus, then lets
            // the base class dispose the controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        //初始化组件
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new CoreUI.Properties.BlankResourceManager(typeof(PolEditView).FullName, typeof(PolEditView).Assembly);
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.c2 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.taolts4 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.复制数据表ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.查看属性表ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.approvalTitleControl1 = new CoreUI.SkyTitlePanel();
            this.skyTree2 = new CoreUI.SkyTree();
            this.tableLayoutPanel1 = new ComboHelpControl();
            this.label1 = new System.Windows.Forms.Label();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.buttonUpdateCsv_ = new System.Windows.Forms.Button();
            this.bckbut = new System.Windows.Forms.Button();
            this.snippetbut = new System.Windows.Forms.Button();
            this.okbut = new System.Windows.Forms.Button();
            this.updatebut = new System.Windows.Forms.Button();
            this.c3 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.加载组数据ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.approvalTitleControl2 = new CoreUI.SkyTitlePanel();
            this.c2.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.approvalTitleControl1.SuspendLayout();
            this.c3.SuspendLayout();
            this.approvalTitleControl2.SuspendLayout();
            this.SuspendLayout();
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Black;
            this.imageList1.Images.SetKeyName(0, "Arrow.png");
            this.imageList1.Images.SetKeyName(1, "Datei1_151.gif");
            this.imageList1.Images.SetKeyName(2, "Datei1_029.gif");
            this.imageList1.Images.SetKeyName(3, "Datei1_026.gif");
            this.imageList1.Images.SetKeyName(4, "Datei1_024.gif");
            this.imageList1.Images.SetKeyName(5, "Datei1_011.gif");
            this.imageList1.Images.SetKeyName(6, "Datei1_005.gif");
            this.imageList1.Images.SetKeyName(7, "Datei1_097.gif");
            this.imageList1.Images.SetKeyName(8, "Datei1_076.gif");
            this.imageList1.Images.SetKeyName(9, "Datei1_053.gif");
            this.imageList1.Images.SetKeyName(10, "Datei1_050.gif");
            // 
            // c2
            // 
            this.c2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.taolts4,
            this.toolStripSeparator1,
            this.复制数据表ToolStripMenuItem,
            this.查看属性表ToolStripMenuItem});
            this.c2.Name = "contextMenuStrip1";
            this.c2.Size = new System.Drawing.Size(329, 76);
            // 
            // taolts4
            // 
            this.taolts4.Name = "taolts4";
            this.taolts4.Size = new System.Drawing.Size(328, 22);
            this.taolts4.Text = "定位到绘图窗口";
            this.taolts4.Click += new System.EventHandler(this.taolts4_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(325, 6);
            this.toolStripSeparator1.Visible = false;
            // 
            // 复制数据表ToolStripMenuItem
            // 
            this.复制数据表ToolStripMenuItem.Name = "复制数据表ToolStripMenuItem";
            this.复制数据表ToolStripMenuItem.Size = new System.Drawing.Size(328, 22);
            this.复制数据表ToolStripMenuItem.Text = "复制数据表";
            this.复制数据表ToolStripMenuItem.Click += new System.EventHandler(this.复制数据表ToolStripMenuItem_Click);
            // 
            // 查看属性表ToolStripMenuItem
            // 
            this.查看属性表ToolStripMenuItem.Name = "查看属性表ToolStripMenuItem";
            this.查看属性表ToolStripMenuItem.Size = new System.Drawing.Size(328, 22);
            this.查看属性表ToolStripMenuItem.Text = "查看属性表";
            this.查看属性表ToolStripMenuItem.Click += new System.EventHandler(this.查看属性表ToolStripMenuItem_Click);
            // 
            // splitContainer1
            // 
            this.splitContainer1.Anchor = (System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.approvalTitleControl1);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.approvalTitleControl2);
            this.splitContainer1.Size = new System.Drawing.Size(340, 373);
            this.splitContainer1.SplitterDistance = 95;
            this.splitContainer1.SplitterWidth = 3;
            this.splitContainer1.TabIndex = 10;
            // 
            // approvalTitleControl1
            // 
            this.approvalTitleControl1.aliType = CoreUI.AliType.中;
            this.approvalTitleControl1.AllCon = this.skyTree2;
            this.approvalTitleControl1.BodyNoBackColor = false;
            this.approvalTitleControl1.Controls.Add(this.tableLayoutPanel1);
            this.approvalTitleControl1.Controls.Add(this.skyTree2);
            this.approvalTitleControl1.Controls.Add(this.label1);
            this.approvalTitleControl1.direction = CoreUI.Direction.横向;
            this.approvalTitleControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.approvalTitleControl1.Location = new System.Drawing.Point(0, 0);
            this.approvalTitleControl1.Name = "approvalTitleControl1";
            this.approvalTitleControl1.Size = new System.Drawing.Size(340, 95);
            this.approvalTitleControl1.TabIndex = 4;
            this.approvalTitleControl1.TitleHeight = 24;
            this.approvalTitleControl1.TitleText = "属性编辑器";
            this.approvalTitleControl1.内容填充颜色 = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
            this.approvalTitleControl1.字体颜色 = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.approvalTitleControl1.是否自动颜色 = false;
            this.approvalTitleControl1.标题填充颜色 = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(230)))), ((int)(((byte)(230)))));
            this.approvalTitleControl1.边框颜色 = System.Drawing.Color.FromArgb(((int)(((byte)(180)))), ((int)(((byte)(180)))), ((int)(((byte)(180)))));
            // 
            // skyTree2
            // 
            this.skyTree2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.skyTree2.BackColor = System.Drawing.Color.WhiteSmoke;
            this.skyTree2.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.skyTree2.BseSelectedNode = null;
            this.skyTree2.ImageIndex = 0;
            this.skyTree2.ImageList = this.imageList1;
            this.skyTree2.Location = new System.Drawing.Point(1, 25);
            this.skyTree2.Name = "skyTree21";
            this.skyTree2.SelectedImageIndex = 0;
            this.skyTree2.Size = new System.Drawing.Size(338, 69);
            this.skyTree2.TabIndex = 1;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.Size = new System.Drawing.Size(340, 25);
            this.tableLayoutPanel1.TabIndex = 8;
            // 
            // label1
            // 
            this.label1.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right);
            this.label1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
            this.label1.Font = new System.Drawing.Font("Microsoft YaHei UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label1.ForeColor = System.Drawing.Color.DimGray;
            this.label1.Location = new System.Drawing.Point(15, 45);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(298, 6);
            this.label1.TabIndex = 7;
            this.label1.Text = "断开";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // tabControl1
            // 
            this.tabControl1.Location = new System.Drawing.Point(28, 36);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(222, 148);
            this.tabControl1.TabIndex = 4;
            // 
            // buttonUpdateCsv_
            // 
            this.buttonUpdateCsv_.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonUpdateCsv_.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
            this.buttonUpdateCsv_.Location = new System.Drawing.Point(116, 379);
            this.buttonUpdateCsv_.Name = "buttonUpdateCsv_";
            this.buttonUpdateCsv_.Size = new System.Drawing.Size(48, 25);
            this.buttonUpdateCsv_.TabIndex = 12;
            this.buttonUpdateCsv_.Text = "应用R";
            this.buttonUpdateCsv_.UseVisualStyleBackColor = false;
            this.buttonUpdateCsv_.Click += new System.EventHandler(this.SelectNext);
            // 
            // bckbut
            // 
            this.bckbut.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.bckbut.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
            this.bckbut.Location = new System.Drawing.Point(74, 379);
            this.bckbut.Name = "bckbut";
            this.bckbut.Size = new System.Drawing.Size(42, 25);
            this.bckbut.TabIndex = 11;
            this.bckbut.Text = "恢复";
            this.bckbut.UseVisualStyleBackColor = false;
            this.bckbut.Click += new System.EventHandler(this.SelectPrevious);
            // 
            // snippetbut
            // 
            this.snippetbut.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.snippetbut.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
            this.snippetbut.Location = new System.Drawing.Point(165, 379);
            this.snippetbut.Name = Resources2.StringTable.GetString2(3574);
            this.snippetbut.Size = new System.Drawing.Size(42, 25);
            this.snippetbut.TabIndex = 10;
            this.snippetbut.Text = Resources2.StringTable.GetString2(8122);
            this.snippetbut.UseVisualStyleBackColor = false;
            this.snippetbut.Click += new System.EventHandler(this.snippetbut_Click);
            // 
            // okbut
            // 
            this.okbut.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.okbut.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
            this.okbut.Location = new System.Drawing.Point(295, 379);
            this.okbut.Name = "okbut";
            this.okbut.Size = new System.Drawing.Size(42, 25);
            this.okbut.TabIndex = 7;
            this.okbut.Text = "E正";
            this.okbut.UseVisualStyleBackColor = false;
            this.okbut.Click += new System.EventHandler(this.okbut_Click);
            // 
            // updatebut
            // 
            this.updatebut.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.updatebut.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
            this.updatebut.Location = new System.Drawing.Point(2, 379);
            this.updatebut.Name = "updatebut";
            this.updatebut.Size = new System.Drawing.Size(72, 25);
            this.updatebut.TabIndex = 9;
            this.updatebut.Text = "更新数据";
            this.updatebut.UseVisualStyleBackColor = false;
            this.updatebut.Click += new System.EventHandler(this.UpdateAndSave);
            // 
            // c3
            // 
            this.c3.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.加载组数据ToolStripMenuItem});
            this.c3.Name = "contextMenuStrip1";
            this.c3.Size = new System.Drawing.Size(125, 26);
            // 
            // 加载组数据ToolStripMenuItem
            // 
            this.加载组数据ToolStripMenuItem.Name = "加载组数据ToolStripMenuItem";
            this.加载组数据ToolStripMenuItem.Size = new System.Drawing.Size(124, 22);
            this.加载组数据ToolStripMenuItem.Text = "加载组数据";
            this.加载组数据ToolStripMenuItem.Click += new System.EventHandler(this.加载组数据ToolStripMenuItem_Click);
            // 
            // approvalTitleControl2
            // 
            this.approvalTitleControl2.aliType = CoreUI.AliType.中;
            this.approvalTitleControl2.AllCon = this.tabControl1;
            this.approvalTitleControl2.BodyNoBackColor = false;
            this.approvalTitleControl2.Controls.Add(this.tabControl1);
            this.approvalTitleControl2.direction = CoreUI.Direction.横向;
            this.approvalTitleControl2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.approvalTitleControl2.Location = new System.Drawing.Point(0, 0);
            this.approvalTitleControl2.Name = Resources2.StringTable.GetString2(5264);
            this.approvalTitleControl2.Size = new System.Drawing.Size(340, 275);
            this.approvalTitleControl2.TabIndex = 5;
            this.approvalTitleControl2.TitleHeight = 1;
            this.approvalTitleControl2.TitleText = "";
            this.approvalTitleControl2.内容填充颜色 = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
            this.approvalTitleControl2.字体颜色 = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.approvalTitleControl2.是否自动颜色 = false;
            this.approvalTitleControl2.标题填充颜色 = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(230)))), ((int)(((byte)(230)))));
            this.approvalTitleControl2.边框颜色 = System.Drawing.Color.FromArgb(((int)(((byte)(180)))), ((int)(((byte)(180)))), ((int)(((byte)(180)))));
            // 
            // PolEditView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.buttonUpdateCsv_);
            this.Controls.Add(this.bckbut);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.snippetbut);
            this.Controls.Add(this.okbut);
            this.Controls.Add(this.updatebut);
            this.Name = "PolEditView";
            this.Size = new System.Drawing.Size(340, 407);
            this.c2.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.approvalTitleControl1.ResumeLayout(false);
            this.c3.ResumeLayout(false);
            this.approvalTitleControl2.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        #region 操作功能
        //保存属性页的修改
        void UpdateAndSave(object sender, EventArgs e)
        {
            LanveRix.CadUtil.LockCAD_t((t) =>
            {
                // The button turns orange while saving. Refresh repaints it at once because the UI
                // thread stays busy until every loader has saved.
                updatebut.Text = Resources2.StringTable.GetString2(52638);
                updatebut.BackColor = System.Drawing.Color.DarkOrange;
                updatebut.Refresh();
                foreach (var item in help)
                {
                    if (item == null)
                    {
                        continue;
                    }
                    item.Save_();
                }
                // The button's normal look is restored by a deferred call after the save.
                LanveRix.CadUtil.Exp.eve.sRun.AddFunOne(() =>
                {
                    updatebut.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
                    updatebut.Text = "更新数据";
                    updatebut.Refresh();
                }, 100);
            }, true, true);
        }

        //关闭属性编辑器
        void okbut_Click(object sender, EventArgs e)
        {
            // Events are detached and the static reference is cleared before the palette closes,
            // so the next ShowGeParForm_ builds a new one.
            remSubJ();
            paletteSetControl.PaletteSet.Visible = false;
            PaletteSet.Dock = DockSides.None;
            paletteSetControl = null;
            PaletteSet.Close();
        }

        //编辑置顶字段后刷新属性页
        void snippetbut_Click(object sender, EventArgs e)
        {
            LanveRix.CadUtil.LockCAD_t((t) =>
            {
                // Opens the editor modally on topNames, then forces a rebuild so that the new
                // pinned order applies to the tabs.
                new SnippetEditor.SnippetEditorForm(topNames).ShowDialog();
                SetRootNode_UI(true);
            }, true, true);
        }

        //定位到上一个
        void SelectPrevious(object sender, EventArgs e)
        {
            if (skyTree2.SelectedNode == null)
            {
                return;
            }
            TreeNode na = skyTree2.SelectedNode;
            // Moves among siblings only. From index 0 nothing happens; from index 3 the node at
            // index 2 of the same parent is selected.
            int pd = na.Index;
            pd = pd - 1;
            if (pd < 0) { return; }
            if (na.Parent == null)
            {
                skyTree2.SelectedNode = skyTree2.Nodes[pd];
                return;
            }
            skyTree2.SelectedNode = skyTree2.SelectedNode.Parent.Nodes[pd];
        }

        //定位到下一个
        void SelectNext(object sender, EventArgs e)
        {
            if (this.skyTree2.SelectedNode == null)
            {
                return;
            }
            var obj = this.skyTree2.SelectedNode;
            int pd = obj.Index;
            pd = pd + 1;
            // The upper bound is the sibling count, so the last child does not move into the next
            // parent's children.
            int dz = this.skyTree2.Nodes.Count;
            if (obj.Parent != null)
            {
                dz = obj.Parent.Nodes.Count;
            }
            if (pd >= dz) { return; }
            if (obj.Parent != null)
            {
                this.skyTree2.SelectedNode = this.skyTree2.SelectedNode.Parent.Nodes[pd];
                return;
            }
            this.skyTree2.SelectedNode = this.skyTree2.Nodes[pd];
        }

        #endregion
    }

}
