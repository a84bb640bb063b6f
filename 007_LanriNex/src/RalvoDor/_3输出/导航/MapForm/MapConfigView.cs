/*
 * Edits one CuttingMainDat through two areas: a left SkyBar holding six settings panels, and a
 * ZJDraw canvas whose Items list holds the annotation items (MoveBase objects). init stores the
 * zdCachOp and focus layers, builds the panels through initUI, fills the combo and wires the
 * canvas and layout events. It must run before ObjToUI, UIToObj or yz, because the panels are only
 * created there. ObjToUI and UIToObj move the data in and out of panels, combo and canvas, and yz
 * validates the panels before saving. Toolbar buttons add items through modal dialogs, and the
 * context menu or a double-click edits, deletes or copies the selected one.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using LanveRix.Engine;
using LanveRix.Engine.CadDatOp;
using TDQQ.s9.ZDTConfig;
using LanriNex.CADBase.Tool.ZJDraw.CuttingMoveConf;
using RalvoDor._3输出.导航.MapForm.Conf;
using MapLayoutSettings;
using CuttingPanels;
using App.Dialogs.Move1;
using App.Dialogs.Muil;
using App.Dialogs.Jzd;
using App.Dialogs.Distance;
using App.Dialogs.Zj2;
using App.Dialogs.Zj3;
using App.Dialogs.Cutting;
using StyleConfigForms;
using Resources2;
using LanveRix.UI;

namespace RalvoDor._3输出.导航.MapForm
{
    public class MapConfigView : UserControl
    {
        /// <summary>
        /// Rows for skyBarLeft, in the order initUI adds them; yz restores expansion states by
        /// position in skyBarLeft.bars.
        /// </summary>
        List<LanveRix.UI.BarDat> dats;

        PageSetupPanel MapPageset;

        LayerSelectForm MapGeSceneDis;

        LayerSelectForm MapGeSceneCircle;

        MapLayoutPanel MapLayout;

        CuttingConfigPanel MapConifg;

        LayerSelectForm MapCutLayer;

        /// <summary>
        /// Layer cache from init; every add or edit dialog receives it so it can list layers.
        /// </summary>
        zdCachOp cadop;

        /// <summary>
        /// Focus layer names from init; kept here but not read again in this class.
        /// </summary>
        List<string> focusNames;

        private IContainer components;
        private SplitContainer splitMain;
        private LanveRix.UI.SkyBar skyBarLeft;
        private CoreUI.SkyTitlePanel titlePanel;
        private Panel panelDraw;
        /// <summary>
        /// Canvas owning the annotation items; SelectedItem is the item that the edit, delete and
        /// copy handlers act on.
        /// </summary>
        private ZJDraw con;
        private Label labelTip;
        private CoreUI.SkyPanel panelFile;
        /// <summary>
        /// Its text becomes CuttingMainDat.图框文件名 in UIToObj and is set from it in ObjToUI, so free
        /// text typed here is kept as well as picked entries.
        /// </summary>
        private ComboBox layerbox;
        private Label labelFile;
        private Button btnMuil;
        private Button btnMove1;
        private ContextMenuStrip menu1;
        private ToolStripMenuItem menuEdit;
        private ToolStripMenuItem menuDelete;
        private ToolStripSeparator menuSeparator;
        private ToolStripMenuItem menuCopy;
        private SplitContainer splitRight;
        private CoreUI.SkyTitlePanel titlePanelRight;
        private LanveRix.UI.SkyBar skyBarRight;
        private Button btnZj3;
        private Button btnZj2;
        private Button btnJzd;
        private Button btnDis;
        private Button btnTable;
        private Button btnCurStyle;

        public MapConfigView()
        {
            InitializeComponent();
        }

        #region 初始化对象
        /// <summary>
        /// 初始化UI界面
        /// </summary>
        public void initUI()
        {
            // Creates a new instance of each panel on every call, so references taken earlier
            // point to panels no longer shown; the names set below are used by the SkyBar rows.
            MapPageset = new PageSetupPanel();
            MapGeSceneDis = new LayerSelectForm();
            MapGeSceneCircle = new LayerSelectForm();
            MapLayout = new MapLayoutPanel();
            MapConifg = new CuttingConfigPanel();
            MapCutLayer = new LayerSelectForm();
            MapCutLayer.Name = "MapCutLayer";
            MapGeSceneDis.Name = "MapGeSceneDis";
            MapGeSceneCircle.Name = "MapGeSceneCircle";

            dats = new List<BarDat>();

            #region 裁剪图层
            MapCutLayer.Text = StringTable.GetString2(22526);
            dats.Add(new BarDat(MapCutLayer));
            #endregion

            #region 缩放设置
            MapGeSceneDis.Text = "分布文件缩放设置";
            dats.Add(new BarDat(MapGeSceneDis));

            MapGeSceneCircle.Text = "缩放面积比例";
            dats.Add(new BarDat(MapGeSceneCircle));
            #endregion

            #region 页面设置
            MapPageset.Text = "数据设置";
            dats.Add(new BarDat(MapPageset));
            #endregion

            #region 裁剪框设置
            MapConifg.Text = "裁剪框设置";
            dats.Add(new BarDat(MapConifg));
            #endregion

            #region 排版设置
            MapLayout.Text = StringTable.GetString2(22588);
            dats.Add(new BarDat(MapLayout));
            #endregion

            // The bar is built only after all six rows are in dats, so the row order is cutting
            // layer, two zoom rows, page, cutting box, layout.
            skyBarLeft.init(dats);
        }
        #endregion

        #region 初始化程序
        /// <summary>
        /// 初始化软件
        /// </summary>
        public void init(zdCachOp zdop, List<string> 焦点图层, SortBox wtk, SortBox ntk)
        {
            // zdop and 焦点图层 must be non-null, since both are used directly below.
            cadop = zdop;
            focusNames = 焦点图层;
            layerbox.Items.Clear();
            // The combo gets labels for all focus layers first; when the list is not empty, labels
            // from the first focus layer are appended below.
            foreach (string lab in zdop.GetLayerLabs(焦点图层))
            {
                layerbox.Items.Add(lab);
            }
            // Must come before the handler hookup and LoadLayers calls, which use the panel fields
            // that initUI assigns.
            initUI();
            con.InitializeBoxes(wtk, ntk, null);
            // OnUpZJ opens the edit/delete/copy menu, and a double-click opens the edit dialog for
            // the selected item.
            con.OnUpZJEvent += new ZJDraw.UpZJEvent(OnUpZJ);
            con.OnDoubleClickEvent += new ZJDraw.UpZJEvent(OnZjDoubleClick);
            // Applying a layout passes its row and column counts to the canvas through
            // MapLayout_Applied.
            MapLayout.LayoutApplied += new MapLayoutPanel.LayoutAppliedHandler(MapLayout_Applied);
            MapCutLayer.LoadLayers(zdop);
            MapGeSceneDis.LoadLayers(zdop);
            MapGeSceneCircle.LoadLayers(zdop);
            MapPageset.Noop();
            MapLayout.ResetLayoutState();
            MapConifg.LoadLayers(zdop, 焦点图层);
            // Guards the index below; with no focus layers only the first pass fills the combo.
            if (焦点图层.Count != 0)
            {
                layerbox.Items.AddRange(zdop.GetLayerLabsForObjList(焦点图层[0]).ToArray());
            }
        }
        #endregion

        #region 获取与保存设置
        /// <summary>
        /// 校验UI输入
        /// </summary>
        /// <returns></returns>
        public bool yz()
        {
            // Records which bar rows are expanded, so they can be restored once every check has
            // passed.
            List<bool> expl = new List<bool>();
            foreach (BarDat b in skyBarLeft.bars)
            {
                expl.Add(b.bar.isExp);
            }
            // Each panel is passed to SetExpControl right before its own check. If a check fails
            // the method returns false at once and the saved expansion states are not put back.
            skyBarLeft.SetExpControl(MapCutLayer);
            if (!MapCutLayer.CanClose())
                return false;
            // Checks run in a fixed order (cutting layer, page, text zoom, circle zoom, layout,
            // cutting box), which differs from the bar order; the first failure stops the rest.
            skyBarLeft.SetExpControl(MapPageset);
            if (!MapPageset.ValidateInputs())
                return false;
            skyBarLeft.SetExpControl(MapGeSceneDis);
            if (!MapGeSceneDis.CanClose())
                return false;
            skyBarLeft.SetExpControl(MapGeSceneCircle);
            if (!MapGeSceneCircle.CanClose())
                return false;
            skyBarLeft.SetExpControl(MapLayout);
            if (!MapLayout.ValidateInputs())
                return false;
            skyBarLeft.SetExpControl(MapConifg);
            if (!MapConifg.ValidateInput())
                return false;
            // Restores by index, which relies on skyBarLeft.bars still having as many rows as were
            // recorded above.
            for (int i = 0; i < expl.Count; i++)
            {
                skyBarLeft.bars[i].bar.isExp = expl[i];
            }
            return true;
        }

        /// <summary>
        /// 对象注入UI
        /// </summary>
        public void ObjToUI(CuttingMainDat dat)
        {
            // Each panel has a matching getter in UIToObj, so a round trip through ObjToUI then
            // UIToObj should rebuild the same fields.
            MapCutLayer.ApplyZoomConfig(dat.裁剪图层);
            MapPageset.SetPageConfig(dat.纸张);
            MapGeSceneDis.ApplyZoomConfig(dat.缩放_文本);
            MapGeSceneCircle.ApplyZoomConfig(dat.缩放_圆圈);
            MapLayout.WriteDesignConfig(dat.排版);
            MapConifg.ApplyCuttingConfig(dat.不满幅);
            layerbox.Text = dat.图框文件名;
            // Replaces the canvas list with the items from dat; Refresh redraws it.
            con.Items = dat.ZJToUI();
            con.Refresh();
        }

        /// <summary>
        /// UI转对象
        /// </summary>
        public CuttingMainDat UIToObj()
        {
            // Builds a new object from scratch, so fields of CuttingMainDat not set here keep
            // their constructor defaults.
            CuttingMainDat dat = new CuttingMainDat();
            dat.裁剪图层 = MapCutLayer.BuildZoomConfig();
            dat.纸张 = MapPageset.GetPageConfig();
            dat.缩放_文本 = MapGeSceneDis.BuildZoomConfig();
            dat.缩放_圆圈 = MapGeSceneCircle.BuildZoomConfig();
            dat.排版 = MapLayout.ReadDesignConfig();
            dat.不满幅 = MapConifg.GetCuttingConfig();
            dat.图框文件名 = layerbox.Text;
            // Hands the canvas items back to dat, the reverse of ZJDraw.Items = ZJToUI in ObjToUI.
            dat.UItoZJ(con.Items);

            return dat;
        }
        #endregion

        #region 添加注记
        /// <summary>
        /// Wired to btnMove1. Like the other add handlers below, it opens a dialog on a fresh
        /// default config and adds the result to the canvas only when the dialog reports
        /// confirmation; cancelling adds nothing.
        /// </summary>
        private void UIbuju_Click(object sender, EventArgs e)
        {
            Move1ConfigForm dd = new Move1ConfigForm();
            dd.SetMapSource(cadop);
            dd.SetMove1Config(new Move1Config());
            dd.ShowDialog(this);
            if (dd.ConfirmedClose)
            {
                con.Items.Add(dd.GetMove1Config());
                con.Refresh();
            }
        }

        /// <summary>
        /// Wired to btnMuil; adds a MoveMuilConfig item.
        /// </summary>
        private void XiFenPi_Click(object sender, EventArgs e)
        {
            MultiMoveForm tjsl = new MultiMoveForm();
            tjsl.ApplyOperation(cadop);
            tjsl.SetConfig(new MoveMuilConfig());
            tjsl.ShowDialog(this);
            if (tjsl.Confirmed)
            {
                con.Items.Add(tjsl.GetConfig());
                con.Refresh();
            }
        }

        /// <summary>
        /// Wired to btnJzd; adds a MoveJZDConfig item.
        /// </summary>
        private void nebuju_Click(object sender, EventArgs e)
        {
            MoveForm finwx = new MoveForm();
            finwx.ApplyOperation(cadop);
            finwx.SetConfig(new MoveJZDConfig());
            finwx.ShowDialog(this);
            if (finwx.Confirmed)
            {
                con.Items.Add(finwx.GetConfig());
                con.Refresh();
            }
        }

        /// <summary>
        /// Wired to btnDis; the confirmation flag on this dialog is DisConfigConfirmed.
        /// </summary>
        private void btnDis_Click(object sender, EventArgs e)
        {
            MoveDisConfigForm dis = new MoveDisConfigForm();
            dis.SetMapSource(cadop);
            dis.SetMoveDisConfig(new MoveDisConfig());
            dis.ShowDialog(this);
            if (dis.DisConfigConfirmed)
            {
                con.Items.Add(dis.GetMoveDisConfig());
                con.Refresh();
            }
        }

        /// <summary>
        /// Wired to btnZj2; the result is cast to MoveBase before it goes into the canvas list.
        /// </summary>
        private void btnZj2_Click(object sender, EventArgs e)
        {
            MoveConfigForm zj2 = new MoveConfigForm();
            zj2.ApplyOperation(cadop);
            zj2.SetConfig(new MoveZJ2Config());
            zj2.ShowDialog(this);
            if (zj2.Confirmed)
            {
                con.Items.Add((MoveBase)zj2.GetConfig());
                con.Refresh();
            }
        }

        /// <summary>
        /// Wired to btnZj3; this dialog reports confirmation through Accepted.
        /// </summary>
        private void btnZj3_Click(object sender, EventArgs e)
        {
            MoveMapForm zj3 = new MoveMapForm();
            zj3.ApplyOperation(cadop);
            zj3.SetConfig(new MoveZJ3Config());
            zj3.ShowDialog(this);
            if (zj3.Accepted)
            {
                con.Items.Add(zj3.GetConfig());
                con.Refresh();
            }
        }

        /// <summary>
        /// Wired to btnTable; adds a TableConfig item.
        /// </summary>
        private void btnwjm_Click(object sender, EventArgs e)
        {
            TableConfigDialog cd = new TableConfigDialog();
            cd.LoadMapCache(cadop);
            cd.SetTableConfig(new TableConfig());
            cd.ShowDialog(this);
            if (cd.ConfirmedClose)
            {
                con.Items.Add(cd.GetTableConfig());
                con.Refresh();
            }
        }

        /// <summary>
        /// Wired to btnCurStyle; adds a CurStyleConfig item.
        /// </summary>
        private void ndsdMapConfig_Click(object sender, EventArgs e)
        {
            #region 当前比例注记样式
            StyleConfigDialog FileNameNotation = new StyleConfigDialog();
            FileNameNotation.ApplyMapCache(cadop);
            FileNameNotation.SetStyleConfig(new CurStyleConfig());
            FileNameNotation.ShowDialog(this);
            if (FileNameNotation.ConfirmedClose)
            {
                con.Items.Add((MoveBase)FileNameNotation.GetStyleConfig());
                con.Refresh();
            }
            #endregion
        }
        #endregion

        #region 编辑注记
        private void OnUpZJ(MoveBase a)
        {
            // Shows the item menu 15 pixels below the cursor in screen coordinates.
            menu1.Show(Control.MousePosition.X, Control.MousePosition.Y + 15);
        }

        private void OnZjDoubleClick(MoveBase a)
        {
            // Reuses the menu's edit handler; the sender and event arguments are ignored.
            ZjDoubleClick(null, null);
        }

        /// <summary>
        /// Picks the dialog from the runtime type of the selected item and opens it on that same
        /// instance. On confirm, fields are copied back onto the selected object, so the entry in
        /// con.Items is changed in place rather than replaced. A null selection or an unlisted type
        /// matches no branch and does nothing.
        /// </summary>
        private void ZjDoubleClick(object sende, EventArgs e)
        {
            if (con.SelectedItem is Move1Config)
            {
                Move1Config param = con.SelectedItem as Move1Config;
                Move1ConfigForm UpBinding1 = new Move1ConfigForm();
                UpBinding1.SetMapSource(cadop);
                UpBinding1.SetMove1Config(param);
                UpBinding1.ShowDialog(this);
                if (UpBinding1.ConfirmedClose)
                {
                    Move1Config ed = UpBinding1.GetMove1Config();
                    // Only 注记 and 定位 are copied back for the Move types; other fields of the
                    // returned object are not copied.
                    param.注记 = ed.注记;
                    param.定位 = ed.定位;
                    con.Refresh();
                }
            }
            else if (con.SelectedItem is MoveMuilConfig)
            {
                var param = con.SelectedItem as MoveMuilConfig;
                MultiMoveForm UpBinding1 = new MultiMoveForm();
                UpBinding1.ApplyOperation(cadop);
                UpBinding1.SetConfig(param);
                UpBinding1.ShowDialog(this);
                if (UpBinding1.Confirmed)
                {
                    MoveMuilConfig ed = UpBinding1.GetConfig();
                    param.注记 = ed.注记;
                    param.定位 = ed.定位;
                    con.Refresh();
                }
            }
            else if (con.SelectedItem is MoveJZDConfig)
            {
                var param = con.SelectedItem as MoveJZDConfig;
                MoveForm UpBinding1 = new MoveForm();
                UpBinding1.ApplyOperation(cadop);
                UpBinding1.SetConfig(param);
                UpBinding1.ShowDialog(this);
                if (UpBinding1.Confirmed)
                {
                    MoveJZDConfig ed = UpBinding1.GetConfig();
                    param.注记 = ed.注记;
                    param.定位 = ed.定位;
                    con.Refresh();
                }
            }
            else if (con.SelectedItem is MoveDisConfig)
            {
                var param = con.SelectedItem as MoveDisConfig;
                MoveDisConfigForm UpBinding1 = new MoveDisConfigForm();
                UpBinding1.SetMapSource(cadop);
                UpBinding1.SetMoveDisConfig(param);
                UpBinding1.ShowDialog(this);
                if (UpBinding1.DisConfigConfirmed)
                {
                    MoveDisConfig ed = UpBinding1.GetMoveDisConfig();
                    param.注记 = ed.注记;
                    param.定位 = ed.定位;
                    con.Refresh();
                }
            }
            else if (con.SelectedItem is MoveZJ2Config)
            {
                var param = con.SelectedItem as MoveZJ2Config;
                MoveConfigForm UpBinding1 = new MoveConfigForm();
                UpBinding1.ApplyOperation(cadop);
                UpBinding1.SetConfig(param);
                UpBinding1.ShowDialog(this);
                if (UpBinding1.Confirmed)
                {
                    MoveZJ2Config ed = UpBinding1.GetConfig();
                    param.注记 = ed.注记;
                    param.定位 = ed.定位;
                    con.Refresh();
                }
            }
            else if (con.SelectedItem is MoveZJ3Config)
            {
                var param = con.SelectedItem as MoveZJ3Config;
                MoveMapForm ffsd = new MoveMapForm();
                ffsd.ApplyOperation(cadop);
                ffsd.SetConfig(param);
                ffsd.ShowDialog(this);
                if (ffsd.Accepted)
                {
                    MoveZJ3Config ed = ffsd.GetConfig();
                    param.注记 = ed.注记;
                    param.定位 = ed.定位;
                    con.Refresh();
                }
            }
            else if (con.SelectedItem is LanriNex.CADBase.Tool.ZJDraw.CuttingMoveConf.TableConfig)
            {
                var param = con.SelectedItem as LanriNex.CADBase.Tool.ZJDraw.CuttingMoveConf.TableConfig;
                TableConfigDialog FileNameNotation = new TableConfigDialog();
                FileNameNotation.LoadMapCache(cadop);
                FileNameNotation.SetTableConfig(param);
                FileNameNotation.ShowDialog(this);
                if (FileNameNotation.ConfirmedClose)
                {
                    LanriNex.CADBase.Tool.ZJDraw.CuttingMoveConf.TableConfig s = FileNameNotation.GetTableConfig();
                    // Table items copy the nine columns plus border, title, font, the 不绘制 flag and
                    // position, instead of 注记.
                    param.Column1 = s.Column1;
                    param.Column2 = s.Column2;
                    param.Column3 = s.Column3;
                    param.Column4 = s.Column4;
                    param.Column5 = s.Column5;
                    param.Column6 = s.Column6;
                    param.Column7 = s.Column7;
                    param.Column8 = s.Column8;
                    param.Column9 = s.Column9;
                    param.绘制边框 = s.绘制边框;
                    param.标题 = s.标题;
                    param.字体 = s.字体;
                    param.不绘制 = s.不绘制;
                    param.定位 = s.定位;
                    con.Refresh();
                }
            }
            else if (con.SelectedItem is LanriNex.CADBase.Tool.ZJDraw.CuttingMoveConf.CurStyleConfig)
            {
                var param = con.SelectedItem as LanriNex.CADBase.Tool.ZJDraw.CuttingMoveConf.CurStyleConfig;
                StyleConfigDialog FileNameNotation = new StyleConfigDialog();
                FileNameNotation.ApplyMapCache(cadop);
                FileNameNotation.SetStyleConfig(param);
                FileNameNotation.ShowDialog(this);
                if (FileNameNotation.ConfirmedClose)
                {
                    CurStyleConfig s = FileNameNotation.GetStyleConfig();
                    // Style items copy back only 定位 and cur.
                    param.定位 = s.定位;
                    param.cur = s.cur;
                    con.Refresh();
                }
            }
        }

        /// <summary>
        /// Wired to the menu's delete item. The selection is cleared after removal so later menu
        /// actions do not act on the removed item.
        /// </summary>
        private void btViewToAE_Click(object sender, EventArgs e)
        {
            con.Items.Remove(con.SelectedItem);
            con.SelectedItem = null;
            con.Refresh();
        }

        /// <summary>
        /// Dispatches on runtime type to that type's own Copy and returns the result as MoveBase; a
        /// type not listed here gives null.
        /// </summary>
        private MoveBase Copy(MoveBase s)
        {
            if (s is Move1Config)
            {
                return (MoveBase)(s as Move1Config).Copy();
            }
            else if (s is MoveMuilConfig)
            {
                return (s as MoveMuilConfig).Copy();
            }
            else if (s is MoveDisConfig)
            {
                return (s as MoveDisConfig).Copy();
            }
            else if (s is MoveJZDConfig)
            {
                return (s as MoveJZDConfig).Copy();
            }
            else if (s is MoveZJ2Config)
            {
                return (s as MoveZJ2Config).Copy();
            }
            else if (s is MoveZJ3Config)
            {
                return (MoveBase)(s as MoveZJ3Config).Copy();
            }
            else if (s is TableConfig)
            {
                return (s as TableConfig).Copy();
            }
            else if (s is CurStyleConfig)
            {
                return (MoveBase)(s as CurStyleConfig).Copy();
            }
            return null;
        }

        /// <summary>
        /// Places the duplicate 0.02 further along each axis so it does not sit exactly on the
        /// original; for example, a base of (1.00, 2.00) gives (1.02, 2.02).
        /// </summary>
        private void menuCopy_Click(object sender, EventArgs e)
        {
            MoveBase ef = Copy(con.SelectedItem);
            ef.BaseX = con.SelectedItem.BaseX + 0.02;
            ef.BaseY = con.SelectedItem.BaseY + 0.02;
            con.Items.Add(ef);
            con.Refresh();
        }

        /// <summary>
        /// Sets the canvas grid from the applied layout; for example, 列数 = 3 and 行数 = 2 give three
        /// columns and two rows on the next redraw.
        /// </summary>
        private void MapLayout_Applied(DesignConfig a)
        {
            con.columnCount = a.列数;
            con.rowCount = a.行数;
            con.Refresh();
        }
        #endregion

        /// <summary>
        /// Disposes the component container, which owns menu1; child controls are then released
        /// through the base UserControl.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout: splitMain keeps the left bar 271 pixels wide on resize, splitRight
        /// starts with its right pane collapsed, and the title panel holds the eight add buttons,
        /// the frame-file combo and the canvas. Click handlers connect each button and menu item to
        /// the methods above.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            System.Resources.ResourceManager resources = new CoreUI.Properties.BlankResourceManager(typeof(MapConfigView).FullName, typeof(MapConfigView).Assembly);
            splitMain = new SplitContainer();
            skyBarLeft = new LanveRix.UI.SkyBar();
            splitRight = new SplitContainer();
            titlePanel = new CoreUI.SkyTitlePanel();
            panelDraw = new Panel();
            labelTip = new Label();
            con = new ZJDraw();
            btnCurStyle = new Button();
            btnTable = new Button();
            btnZj3 = new Button();
            btnZj2 = new Button();
            btnJzd = new Button();
            btnDis = new Button();
            panelFile = new CoreUI.SkyPanel();
            layerbox = new ComboBox();
            labelFile = new Label();
            btnMuil = new Button();
            btnMove1 = new Button();
            titlePanelRight = new CoreUI.SkyTitlePanel();
            skyBarRight = new LanveRix.UI.SkyBar();
            menu1 = new ContextMenuStrip(components);
            menuEdit = new ToolStripMenuItem();
            menuDelete = new ToolStripMenuItem();
            menuSeparator = new ToolStripSeparator();
            menuCopy = new ToolStripMenuItem();
            splitMain.Panel1.SuspendLayout();
            splitMain.Panel2.SuspendLayout();
            splitMain.SuspendLayout();
            splitRight.Panel1.SuspendLayout();
            splitRight.Panel2.SuspendLayout();
            splitRight.SuspendLayout();
            titlePanel.SuspendLayout();
            panelDraw.SuspendLayout();
            panelFile.SuspendLayout();
            titlePanelRight.SuspendLayout();
            menu1.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitMain
            // 
            splitMain.Dock = DockStyle.Fill;
            splitMain.FixedPanel = FixedPanel.Panel1;
            splitMain.Location = new Point(0, 0);
            splitMain.Name = StringTable.GetString2(13572);
            splitMain.Panel1.Controls.Add(skyBarLeft);
            splitMain.Panel2.Controls.Add(splitRight);
            splitMain.Size = new Size(1181, 777);
            splitMain.SplitterDistance = 271;
            splitMain.TabIndex = 0;
            // 
            // skyBarLeft
            // 
            skyBarLeft.Dock = DockStyle.Fill;
            skyBarLeft.Location = new Point(0, 0);
            skyBarLeft.Name = StringTable.GetString2(22596);
            skyBarLeft.Size = new Size(271, 777);
            skyBarLeft.TabIndex = 0;
            skyBarLeft.Text = StringTable.GetString2(22596);
            skyBarLeft.TimeLeft = -1L;
            // 
            // splitRight
            // 
            splitRight.Dock = DockStyle.Fill;
            splitRight.FixedPanel = FixedPanel.Panel2;
            splitRight.Location = new Point(0, 0);
            splitRight.Name = StringTable.GetString2(22614);
            splitRight.Panel1.Controls.Add(titlePanel);
            splitRight.Panel2.Controls.Add(titlePanelRight);
            splitRight.Panel2Collapsed = true;
            splitRight.Size = new Size(906, 777);
            splitRight.SplitterDistance = 614;
            splitRight.TabIndex = 2;
            // 
            // titlePanel
            // 
            titlePanel.aliType = CoreUI.AliType.Center;
            titlePanel.AllCon = panelDraw;
            titlePanel.BodyNoBackColor = false;
            titlePanel.Controls.Add(btnCurStyle);
            titlePanel.Controls.Add(btnTable);
            titlePanel.Controls.Add(btnZj3);
            titlePanel.Controls.Add(btnZj2);
            titlePanel.Controls.Add(btnJzd);
            titlePanel.Controls.Add(btnDis);
            titlePanel.Controls.Add(panelFile);
            titlePanel.Controls.Add(btnMuil);
            titlePanel.Controls.Add(btnMove1);
            titlePanel.Controls.Add(panelDraw);
            titlePanel.direction = default(CoreUI.Direction);
            titlePanel.Dock = DockStyle.Fill;
            titlePanel.Location = new Point(0, 0);
            titlePanel.Name = StringTable.GetString2(8672);
            titlePanel.Size = new Size(906, 777);
            titlePanel.TabIndex = 1;
            titlePanel.TitleHeight = 37;
            titlePanel.TitleText = "";
            titlePanel.内容填充颜色 = Color.FromArgb(250, 250, 250);
            titlePanel.字体颜色 = Color.FromArgb(0, 0, 0);
            titlePanel.是否自动颜色 = false;
            titlePanel.标题填充颜色 = Color.FromArgb(230, 230, 230);
            titlePanel.边框颜色 = Color.FromArgb(180, 180, 180);
            // 
            // panelDraw
            // 
            panelDraw.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            panelDraw.BackColor = Color.FromArgb(255, 255, 255);
            panelDraw.BackgroundImage = (Image)resources.GetObject(StringTable.GetString2(21984));
            panelDraw.BorderStyle = BorderStyle.Fixed3D;
            panelDraw.Controls.Add(labelTip);
            panelDraw.Controls.Add(con);
            panelDraw.Location = new Point(1, 38);
            panelDraw.Name = StringTable.GetString2(3408);
            panelDraw.Size = new Size(904, 738);
            panelDraw.TabIndex = 15;
            // 
            // labelTip
            // 
            labelTip.Anchor = AnchorStyles.Top;
            labelTip.AutoSize = true;
            labelTip.BackColor = Color.FromArgb(136, 136, 136);
            labelTip.ForeColor = Color.FromArgb(224, 224, 224);
            labelTip.Location = new Point(161, 6);
            labelTip.Name = StringTable.GetString2(17220);
            labelTip.Size = new Size(569, 12);
            labelTip.TabIndex = 60;
            labelTip.Text = StringTable.GetString2(22032);
            // 
            // con
            // 
            con.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            con.Location = new Point(3, 27);
            con.Name = StringTable.GetString2(22468);
            con.Size = new Size(894, 705);
            con.TabIndex = 0;
            con.TimeLeft = -1L;
            // 
            // btnCurStyle
            // 
            btnCurStyle.BackColor = Color.FromArgb(255, 255, 255);
            btnCurStyle.ForeColor = Color.Black;
            btnCurStyle.Location = new Point(479, 4);
            btnCurStyle.Name = StringTable.GetString2(22286);
            btnCurStyle.Size = new Size(62, 31);
            btnCurStyle.TabIndex = 89;
            btnCurStyle.Text = StringTable.GetString2(22648);
            btnCurStyle.UseVisualStyleBackColor = false;
            btnCurStyle.Click += new EventHandler(ndsdMapConfig_Click);
            // 
            // btnTable
            // 
            btnTable.BackColor = Color.FromArgb(255, 255, 255);
            btnTable.ForeColor = Color.Black;
            btnTable.Location = new Point(414, 4);
            btnTable.Name = StringTable.GetString2(22256);
            btnTable.Size = new Size(62, 31);
            btnTable.TabIndex = 88;
            btnTable.Text = StringTable.GetString2(22150);
            btnTable.UseVisualStyleBackColor = false;
            btnTable.Click += new EventHandler(btnwjm_Click);
            // 
            // btnZj3
            // 
            btnZj3.BackColor = Color.FromArgb(255, 255, 255);
            btnZj3.ForeColor = Color.Brown;
            btnZj3.Location = new Point(324, 4);
            btnZj3.Name = StringTable.GetString2(22162);
            btnZj3.Size = new Size(88, 31);
            btnZj3.TabIndex = 87;
            btnZj3.Text = StringTable.GetString2(22180);
            btnZj3.UseVisualStyleBackColor = false;
            btnZj3.Click += new EventHandler(btnZj3_Click);
            // 
            // btnZj2
            // 
            btnZj2.BackColor = Color.FromArgb(255, 255, 255);
            btnZj2.ForeColor = Color.Fuchsia;
            btnZj2.Location = new Point(260, 4);
            btnZj2.Name = StringTable.GetString2(5936);
            btnZj2.Size = new Size(62, 31);
            btnZj2.TabIndex = 86;
            btnZj2.Text = StringTable.GetString2(22196);
            btnZj2.UseVisualStyleBackColor = false;
            btnZj2.Click += new EventHandler(btnZj2_Click);
            // 
            // btnJzd
            // 
            btnJzd.BackColor = Color.FromArgb(255, 255, 255);
            btnJzd.ForeColor = Color.RoyalBlue;
            btnJzd.Location = new Point(132, 4);
            btnJzd.Name = StringTable.GetString2(5910);
            btnJzd.Size = new Size(62, 31);
            btnJzd.TabIndex = 85;
            btnJzd.Text = StringTable.GetString2(22208);
            btnJzd.UseVisualStyleBackColor = false;
            btnJzd.Click += new EventHandler(nebuju_Click);
            // 
            // btnDis
            // 
            btnDis.BackColor = Color.FromArgb(255, 255, 255);
            btnDis.ForeColor = Color.DarkOrange;
            btnDis.Location = new Point(196, 4);
            btnDis.Name = StringTable.GetString2(3574);
            btnDis.Size = new Size(62, 31);
            btnDis.TabIndex = 84;
            btnDis.Text = StringTable.GetString2(22220);
            btnDis.UseVisualStyleBackColor = false;
            btnDis.Click += new EventHandler(btnDis_Click);
            // 
            // panelFile
            // 
            panelFile.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            panelFile.BackColor = Color.FromArgb(255, 255, 255);
            panelFile.ColorBK = Color.FromArgb(180, 180, 180);
            panelFile.Controls.Add(layerbox);
            panelFile.Controls.Add(labelFile);
            panelFile.Location = new Point(622, 5);
            panelFile.Name = StringTable.GetString2(5356);
            panelFile.Size = new Size(281, 28);
            panelFile.TabIndex = 83;
            // 
            // layerbox
            // 
            layerbox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            layerbox.BackColor = Color.FromArgb(250, 250, 250);
            layerbox.FormattingEnabled = true;
            layerbox.Location = new Point(83, 4);
            layerbox.Name = StringTable.GetString2(22660);
            layerbox.Size = new Size(190, 20);
            layerbox.TabIndex = 63;
            // 
            // labelFile
            // 
            labelFile.AutoSize = true;
            labelFile.Location = new Point(7, 7);
            labelFile.Name = StringTable.GetString2(22682);
            labelFile.Size = new Size(71, 12);
            labelFile.TabIndex = 62;
            labelFile.Text = StringTable.GetString2(22700);
            // 
            // btnMuil
            // 
            btnMuil.BackColor = Color.FromArgb(255, 255, 255);
            btnMuil.ForeColor = Color.ForestGreen;
            btnMuil.Location = new Point(68, 4);
            btnMuil.Name = StringTable.GetString2(5754);
            btnMuil.Size = new Size(62, 31);
            btnMuil.TabIndex = 79;
            btnMuil.Text = StringTable.GetString2(22232);
            btnMuil.UseVisualStyleBackColor = false;
            btnMuil.Click += new EventHandler(XiFenPi_Click);
            // 
            // btnMove1
            // 
            btnMove1.BackColor = Color.FromArgb(255, 255, 255);
            btnMove1.ForeColor = Color.Black;
            btnMove1.Location = new Point(4, 4);
            btnMove1.Name = StringTable.GetString2(4964);
            btnMove1.Size = new Size(62, 31);
            btnMove1.TabIndex = 78;
            btnMove1.Text = StringTable.GetString2(22244);
            btnMove1.UseVisualStyleBackColor = false;
            btnMove1.Click += new EventHandler(UIbuju_Click);
            // 
            // titlePanelRight
            // 
            titlePanelRight.aliType = CoreUI.AliType.Center;
            titlePanelRight.AllCon = skyBarRight;
            titlePanelRight.BodyNoBackColor = false;
            titlePanelRight.Controls.Add(skyBarRight);
            titlePanelRight.direction = default(CoreUI.Direction);
            titlePanelRight.Dock = DockStyle.Fill;
            titlePanelRight.Location = new Point(0, 0);
            titlePanelRight.Name = StringTable.GetString2(22716);
            titlePanelRight.Size = new Size(96, 100);
            titlePanelRight.TabIndex = 1;
            titlePanelRight.TitleHeight = 37;
            titlePanelRight.TitleText = StringTable.GetString2(22748);
            titlePanelRight.内容填充颜色 = Color.FromArgb(250, 250, 250);
            titlePanelRight.字体颜色 = Color.FromArgb(0, 0, 0);
            titlePanelRight.是否自动颜色 = false;
            titlePanelRight.标题填充颜色 = Color.FromArgb(230, 230, 230);
            titlePanelRight.边框颜色 = Color.FromArgb(180, 180, 180);
            // 
            // skyBarRight
            // 
            skyBarRight.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            skyBarRight.Location = new Point(1, 38);
            skyBarRight.Name = StringTable.GetString2(22758);
            skyBarRight.Size = new Size(94, 61);
            skyBarRight.TabIndex = 0;
            skyBarRight.Text = StringTable.GetString2(22758);
            skyBarRight.TimeLeft = -1L;
            // 
            // menu1
            // 
            menu1.Items.AddRange(new ToolStripItem[] { menuEdit, menuDelete, menuSeparator, menuCopy });
            menu1.Name = StringTable.GetString2(10804);
            menu1.Size = new Size(101, 76);
            // 
            // menuEdit
            // 
            menuEdit.Name = StringTable.GetString2(22322);
            menuEdit.Size = new Size(100, 22);
            menuEdit.Text = StringTable.GetString2(8098);
            menuEdit.Click += new EventHandler(ZjDoubleClick);
            // 
            // menuDelete
            // 
            menuDelete.Name = StringTable.GetString2(22364);
            menuDelete.Size = new Size(100, 22);
            menuDelete.Text = StringTable.GetString2(8114);
            menuDelete.Click += new EventHandler(btViewToAE_Click);
            // 
            // menuSeparator
            // 
            menuSeparator.Name = StringTable.GetString2(12764);
            menuSeparator.Size = new Size(97, 6);
            // 
            // menuCopy
            // 
            menuCopy.Name = StringTable.GetString2(22406);
            menuCopy.Size = new Size(100, 22);
            menuCopy.Text = StringTable.GetString2(8106);
            menuCopy.Click += new EventHandler(menuCopy_Click);
            // 
            // MapConfigView
            // 
            this.AutoScaleDimensions = new SizeF(6f, 12f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(splitMain);
            this.Name = StringTable.GetString2(22776);
            this.Size = new Size(1181, 777);
            splitMain.Panel1.ResumeLayout(false);
            splitMain.Panel2.ResumeLayout(false);
            splitMain.ResumeLayout(false);
            splitRight.Panel1.ResumeLayout(false);
            splitRight.Panel2.ResumeLayout(false);
            splitRight.ResumeLayout(false);
            titlePanel.ResumeLayout(false);
            panelDraw.ResumeLayout(false);
            panelDraw.PerformLayout();
            panelFile.ResumeLayout(false);
            panelFile.PerformLayout();
            titlePanelRight.ResumeLayout(false);
            menu1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
