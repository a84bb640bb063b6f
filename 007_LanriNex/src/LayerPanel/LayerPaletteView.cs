/*
 * Shows the drawing's layer table as a docked palette of LaysBut rows and turns clicks on rows,
 * header buttons and three context menus into changes to the drawing's layers. The constructor
 * wires host events and starts a 300 ms timer that keeps calling ReloadLayers until at least one
 * row exists. Row clicks enter through OnLayerChange: left clicks go to HandleLayerButton, and
 * right clicks either open a menu or fall back to HandleLayerButton. Work that changes the drawing
 * runs in callbacks passed to LanveRix.CadUtil.LockCAD_t and ends with RefreshLayers, which
 * rebuilds every row from TabOps.layer.layers and lays the rows out again. The focus layer lives
 * in Exp.sv.焦点图层, and selectedLaysButs, menuLayerName, menuLaysBut and menuLayBut carry the
 * selection and the clicked row from the mouse handlers to the menu handlers.
 */
namespace LayerPanel
{
    using SkyUI.LayView;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;

    /// <summary>
    /// Palette control. The layer list itself is drawn by the LayerManager child, and this class
    /// only feeds it rows and reacts to its events.
    /// </summary>
    internal class LayerPaletteView : CoreUI.CadUI.ViewBase
    {
        public Autodesk.AutoCAD.Windows.PaletteSet Palette;
        /// <summary>
        /// Row and cell that were right-clicked when blockLayerMenu opened. ApplyToThisLayerOnly
        /// and ApplyToOtherLayers read only the row's layer name text and the cell's type.
        /// </summary>
        private LaysBut menuLaysBut;
        private LayerButton menuLayBut;
        /// <summary>
        /// Snapshot of the rows whose 当前 cell is selected. RefreshLayers recreates every LaysBut,
        /// so it uses this list, matched by layer name, to carry the multi-selection into the new
        /// rows.
        /// </summary>
        private List<LaysBut> selectedLaysButs = new List<LaysBut>();
        /// <summary>
        /// Layer that the layerMenu commands act on. It is set when a name cell is clicked and
        /// reset to empty by a right click or by SelectFocusLayer.
        /// </summary>
        private string menuLayerName = "";
        /// <summary>
        /// Set for the whole of RefreshLayers, so a nested call made while it is running returns at
        /// once.
        /// </summary>
        private bool isRefreshing;
        private IContainer components;
        private ContextMenuStrip layerMenu;
        private ToolStripMenuItem selectCommand2MenuItem;
        private ToolStripSeparator separator1;
        private ToolStripMenuItem hiddenMenuItem1;
        private ToolStripSeparator separator2;
        private ToolStripMenuItem subMenu1;
        private ToolStripMenuItem layerCommandMenuItem;
        private ToolStripMenuItem mdbImportMenuItem;
        private ToolStripMenuItem hiddenMenuItem2;
        private ToolStripMenuItem hiddenMenuItem3;
        private ToolStripMenuItem subMenu2;
        private ToolStripMenuItem selectCommand3MenuItem;
        private ToolStripMenuItem hiddenMenuItem4;
        private ToolStripSeparator separator3;
        private ToolStripMenuItem hiddenMenuItem5;
        private ToolStripMenuItem hiddenMenuItem6;
        private ToolStripSeparator separator4;
        private ToolStripMenuItem propertiesMenuItem;
        private ContextMenuStrip newLayerMenu;
        private ToolStripMenuItem newLayerMenuItem;
        private ToolStripMenuItem newLayerCommandMenuItem;
        private ToolStripMenuItem hiddenMenuItem7;
        private ToolStripMenuItem hiddenMenuItem8;
        private ToolStripMenuItem hiddenMenuItem9;
        private ContextMenuStrip blockLayerMenu;
        private ToolStripMenuItem onlyThisLayerMenuItem;
        private ToolStripMenuItem exceptThisLayerMenuItem;
        /// <summary>
        /// Child control created in InitializeComponent that fills this view. It owns the row
        /// container layerCon1, panel2 and the header buttons that the constructor subscribes to.
        /// </summary>
        public SkyUI.LayerMang LayerManager;
        private System.Windows.Forms.ToolStripMenuItem selectCommandMenuItem;


        /// <summary>
        /// Returns this object, so skyBar1.LayerManager and LayerManager are the same control.
        /// </summary>
        public LayerPaletteView skyBar1
        {
            get { return this; }
        }
        /// <summary>
        /// InitializeComponent must run first because LayerManager, which every subscription below
        /// uses, is created there.
        /// </summary>
        public LayerPaletteView()
        {
            InitializeComponent();


            // Retry loop for the first load. While the view is hidden, a tick does nothing and the
            // timer keeps running. While it is visible and has no rows, ReloadLayers runs under
            // LockCAD_t. The timer stops only on a tick that finds rows already present.
            Timer time = new Timer();
            time.Interval = 300;
            time.Tick += (a,b) =>
            {

                if (!this.Visible)
                {
                    return;
                }
                if (skyBar1.LayerManager.layerCon1.laysBut.Count == 0)
                {
                    LanveRix.CadUtil.LockCAD_t(ReloadLayers, true, true);
                }
                else
                {
                    time.Stop();
                }
            };
            time.Start();
            {
                // Static predicate shared by every LayerButton instance: a button matches when its
                // text equals the current focus layer name.
                SkyUI.LayView.LayerButton.layerFun = (t) => { return t == LanveRix.CadUtil.Exp.sv.焦点图层; };

                LanveRix.CadUtil.Exp.eve.图层更新 += RefreshLayers;
                this.LayerManager.SizeChanged += OnLayerManagerSizeChanged;
                LanveRix.CadUtil.Exp.eve.FileClose += OnFileClose;
                LanveRix.CadUtil.Exp.eve.FileCurrent += OnFileCurrent;
                this.skyBar1.LayerManager.layerCon1.EventLayerChange += this.OnLayerChange;
                this.skyBar1.LayerManager.layerCon1.EventMouseDoubleLayer += this.OnLayerDoubleClick;
                this.skyBar1.LayerManager.butNewLayer.butMouseUp += this.OnNewLayerButtonMouseUp;
                this.skyBar1.LayerManager.butRefLayer.butMouseUp += this.OnRefreshButtonMouseUp;
                this.skyBar1.LayerManager.but冻结.butMouseUp += this.OnFreezeAllMouseUp;
                this.skyBar1.LayerManager.but隐藏.butMouseUp += this.OnHideAllMouseUp;
                this.skyBar1.LayerManager.but锁定.butMouseUp += this.OnLockAllMouseUp;
            }


        }

        /// <summary>
        /// Disposes the designer container, which owns the three context menus, and then the base
        /// control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. It builds layerMenu for name cells, newLayerMenu for the new-layer
        /// button and blockLayerMenu for right clicks on state cells. Names and captions come from
        /// Resources2.StringTable entries. Items set to Visible = false are built but not shown.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.LayerManager = new SkyUI.LayerMang();
            this.layerMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.selectCommandMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.selectCommand2MenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.separator1 = new System.Windows.Forms.ToolStripSeparator();
            this.hiddenMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.separator2 = new System.Windows.Forms.ToolStripSeparator();
            this.subMenu1 = new System.Windows.Forms.ToolStripMenuItem();
            this.layerCommandMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mdbImportMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.hiddenMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.hiddenMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            this.subMenu2 = new System.Windows.Forms.ToolStripMenuItem();
            this.selectCommand3MenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.hiddenMenuItem4 = new System.Windows.Forms.ToolStripMenuItem();
            this.separator3 = new System.Windows.Forms.ToolStripSeparator();
            this.hiddenMenuItem5 = new System.Windows.Forms.ToolStripMenuItem();
            this.hiddenMenuItem6 = new System.Windows.Forms.ToolStripMenuItem();
            this.separator4 = new System.Windows.Forms.ToolStripSeparator();
            this.propertiesMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.newLayerMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.newLayerMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.newLayerCommandMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.hiddenMenuItem7 = new System.Windows.Forms.ToolStripMenuItem();
            this.hiddenMenuItem8 = new System.Windows.Forms.ToolStripMenuItem();
            this.hiddenMenuItem9 = new System.Windows.Forms.ToolStripMenuItem();
            this.blockLayerMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.onlyThisLayerMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exceptThisLayerMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.layerMenu.SuspendLayout();
            this.newLayerMenu.SuspendLayout();
            this.blockLayerMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // LayerManager
            // 
            this.LayerManager.BackColor = System.Drawing.Color.White;
            this.LayerManager.ColorBK = System.Drawing.Color.FromArgb(186, 214, 247);
            this.LayerManager.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LayerManager.Location = new System.Drawing.Point(0, 0);
            this.LayerManager.Name = Resources2.StringTable.GetString2(40512);
            this.LayerManager.scrollBar = 0d;
            this.LayerManager.Size = new System.Drawing.Size(260, 408);
            this.LayerManager.TabIndex = 0;
            this.LayerManager.Load += new System.EventHandler(this.OnLayerManagerLoad);
            // 
            // layerMenu
            // 
            this.layerMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.selectCommandMenuItem,
            this.selectCommand2MenuItem,
            this.separator1,
            this.hiddenMenuItem1,
            this.separator2,
            this.subMenu1,
            this.subMenu2,
            this.separator4,
            this.propertiesMenuItem});
            this.layerMenu.Name = Resources2.StringTable.GetString2(40528);
            this.layerMenu.Size = new System.Drawing.Size(229, 176);
            // 
            // selectCommandMenuItem
            // 
            this.selectCommandMenuItem.Name = Resources2.StringTable.GetString2(40550);
            this.selectCommandMenuItem.Size = new System.Drawing.Size(228, 22);
            this.selectCommandMenuItem.Text = Resources2.StringTable.GetString2(40592);
            this.selectCommandMenuItem.Click += new System.EventHandler(this.OnSelectCommandClick);
            // 
            // selectCommand2MenuItem
            // 
            this.selectCommand2MenuItem.Name = Resources2.StringTable.GetString2(10488);
            this.selectCommand2MenuItem.Size = new System.Drawing.Size(228, 22);
            this.selectCommand2MenuItem.Text = Resources2.StringTable.GetString2(40610);
            this.selectCommand2MenuItem.Visible = false;
            this.selectCommand2MenuItem.Click += new System.EventHandler(this.OnSelectCommand2Click);
            // 
            // separator1
            // 
            this.separator1.Name = Resources2.StringTable.GetString2(10756);
            this.separator1.Size = new System.Drawing.Size(225, 6);
            this.separator1.Visible = false;
            // 
            // hiddenMenuItem1
            // 
            this.hiddenMenuItem1.Name = Resources2.StringTable.GetString2(10536);
            this.hiddenMenuItem1.Size = new System.Drawing.Size(228, 22);
            this.hiddenMenuItem1.Text = Resources2.StringTable.GetString2(40642);
            this.hiddenMenuItem1.Visible = false;
            this.hiddenMenuItem1.Click += new System.EventHandler(this.OnHiddenMenuItem1Click);
            // 
            // separator2
            // 
            this.separator2.Name = Resources2.StringTable.GetString2(10670);
            this.separator2.Size = new System.Drawing.Size(225, 6);
            this.separator2.Visible = false;
            // 
            // subMenu1
            // 
            this.subMenu1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.layerCommandMenuItem,
            this.mdbImportMenuItem,
            this.hiddenMenuItem2,
            this.hiddenMenuItem3});
            this.subMenu1.Name = Resources2.StringTable.GetString2(40654);
            this.subMenu1.Size = new System.Drawing.Size(228, 22);
            this.subMenu1.Text = Resources2.StringTable.GetString2(13308);
            // 
            // layerCommandMenuItem
            // 
            this.layerCommandMenuItem.Name = Resources2.StringTable.GetString2(40696);
            this.layerCommandMenuItem.Size = new System.Drawing.Size(234, 22);
            this.layerCommandMenuItem.Text = Resources2.StringTable.GetString2(40738);
            this.layerCommandMenuItem.Click += new System.EventHandler(this.OnLayerCommandClick);
            // 
            // mdbImportMenuItem
            // 
            this.mdbImportMenuItem.Name = Resources2.StringTable.GetString2(40774);
            this.mdbImportMenuItem.Size = new System.Drawing.Size(234, 22);
            this.mdbImportMenuItem.Text = Resources2.StringTable.GetString2(40840);
            this.mdbImportMenuItem.Visible = false;
            this.mdbImportMenuItem.Click += new System.EventHandler(this.OnMdbImportClick);
            // 
            // hiddenMenuItem2
            // 
            this.hiddenMenuItem2.Name = Resources2.StringTable.GetString2(40876);
            this.hiddenMenuItem2.Size = new System.Drawing.Size(234, 22);
            this.hiddenMenuItem2.Text = Resources2.StringTable.GetString2(40942);
            this.hiddenMenuItem2.Visible = false;
            this.hiddenMenuItem2.Click += new System.EventHandler(this.OnHiddenMenuItem2Click);
            // 
            // hiddenMenuItem3
            // 
            this.hiddenMenuItem3.Name = Resources2.StringTable.GetString2(40978);
            this.hiddenMenuItem3.Size = new System.Drawing.Size(234, 22);
            this.hiddenMenuItem3.Text = Resources2.StringTable.GetString2(41040);
            this.hiddenMenuItem3.Visible = false;
            this.hiddenMenuItem3.Click += new System.EventHandler(this.OnHiddenMenuItem3Click);
            // 
            // subMenu2
            // 
            this.subMenu2.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.selectCommand3MenuItem,
            this.hiddenMenuItem4,
            this.separator3,
            this.hiddenMenuItem5,
            this.hiddenMenuItem6});
            this.subMenu2.Name = Resources2.StringTable.GetString2(41072);
            this.subMenu2.Size = new System.Drawing.Size(228, 22);
            this.subMenu2.Text = Resources2.StringTable.GetString2(4956);
            // 
            // selectCommand3MenuItem
            // 
            this.selectCommand3MenuItem.Name = Resources2.StringTable.GetString2(41116);
            this.selectCommand3MenuItem.Size = new System.Drawing.Size(265, 22);
            this.selectCommand3MenuItem.Text = Resources2.StringTable.GetString2(41180);
            this.selectCommand3MenuItem.Click += new System.EventHandler(this.OnSelectCommand3Click);
            // 
            // hiddenMenuItem4
            // 
            this.hiddenMenuItem4.Name = Resources2.StringTable.GetString2(41216);
            this.hiddenMenuItem4.Size = new System.Drawing.Size(265, 22);
            this.hiddenMenuItem4.Text = Resources2.StringTable.GetString2(41282);
            this.hiddenMenuItem4.Visible = false;
            this.hiddenMenuItem4.Click += new System.EventHandler(this.OnHiddenMenuItem4Click);
            // 
            // separator3
            // 
            this.separator3.Name = Resources2.StringTable.GetString2(39650);
            this.separator3.Size = new System.Drawing.Size(262, 6);
            this.separator3.Visible = false;
            // 
            // hiddenMenuItem5
            // 
            this.hiddenMenuItem5.Name = Resources2.StringTable.GetString2(41318);
            this.hiddenMenuItem5.Size = new System.Drawing.Size(265, 22);
            this.hiddenMenuItem5.Text = Resources2.StringTable.GetString2(41384);
            this.hiddenMenuItem5.Visible = false;
            this.hiddenMenuItem5.Click += new System.EventHandler(this.OnHiddenMenuItem5Click);
            // 
            // hiddenMenuItem6
            // 
            this.hiddenMenuItem6.Name = Resources2.StringTable.GetString2(41428);
            this.hiddenMenuItem6.Size = new System.Drawing.Size(265, 22);
            this.hiddenMenuItem6.Text = Resources2.StringTable.GetString2(41494);
            this.hiddenMenuItem6.Visible = false;
            this.hiddenMenuItem6.Click += new System.EventHandler(this.OnHiddenMenuItem6Click);
            // 
            // separator4
            // 
            this.separator4.Name = Resources2.StringTable.GetString2(10710);
            this.separator4.Size = new System.Drawing.Size(225, 6);
            // 
            // propertiesMenuItem
            // 
            this.propertiesMenuItem.Name = Resources2.StringTable.GetString2(10576);
            this.propertiesMenuItem.Size = new System.Drawing.Size(228, 22);
            this.propertiesMenuItem.Text = Resources2.StringTable.GetString2(41538);
            this.propertiesMenuItem.Click += new System.EventHandler(this.OnPropertiesClick);
            // 
            // newLayerMenu
            // 
            this.newLayerMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newLayerMenuItem,
            this.newLayerCommandMenuItem,
            this.hiddenMenuItem7,
            this.hiddenMenuItem8,
            this.hiddenMenuItem9});
            this.newLayerMenu.Name = Resources2.StringTable.GetString2(40528);
            this.newLayerMenu.Size = new System.Drawing.Size(235, 114);
            // 
            // newLayerMenuItem
            // 
            this.newLayerMenuItem.Name = Resources2.StringTable.GetString2(12764);
            this.newLayerMenuItem.Size = new System.Drawing.Size(234, 22);
            this.newLayerMenuItem.Text = Resources2.StringTable.GetString2(41554);
            this.newLayerMenuItem.Click += new System.EventHandler(this.OnNewLayerClick);
            // 
            // newLayerCommandMenuItem
            // 
            this.newLayerCommandMenuItem.Name = Resources2.StringTable.GetString2(10322);
            this.newLayerCommandMenuItem.Size = new System.Drawing.Size(234, 22);
            this.newLayerCommandMenuItem.Text = Resources2.StringTable.GetString2(40738);
            this.newLayerCommandMenuItem.Click += new System.EventHandler(this.OnNewLayerCommandClick);
            // 
            // hiddenMenuItem7
            // 
            this.hiddenMenuItem7.Name = Resources2.StringTable.GetString2(41564);
            this.hiddenMenuItem7.Size = new System.Drawing.Size(234, 22);
            this.hiddenMenuItem7.Text = Resources2.StringTable.GetString2(40840);
            this.hiddenMenuItem7.Visible = false;
            this.hiddenMenuItem7.Click += new System.EventHandler(this.OnHiddenMenuItem7Click);
            // 
            // hiddenMenuItem8
            // 
            this.hiddenMenuItem8.Name = Resources2.StringTable.GetString2(41664);
            this.hiddenMenuItem8.Size = new System.Drawing.Size(234, 22);
            this.hiddenMenuItem8.Text = Resources2.StringTable.GetString2(40942);
            this.hiddenMenuItem8.Visible = false;
            this.hiddenMenuItem8.Click += new System.EventHandler(this.OnHiddenMenuItem8Click);
            // 
            // hiddenMenuItem9
            // 
            this.hiddenMenuItem9.Name = Resources2.StringTable.GetString2(41704);
            this.hiddenMenuItem9.Size = new System.Drawing.Size(234, 22);
            this.hiddenMenuItem9.Text = Resources2.StringTable.GetString2(41040);
            this.hiddenMenuItem9.Visible = false;
            this.hiddenMenuItem9.Click += new System.EventHandler(this.OnHiddenMenuItem9Click);
            // 
            // blockLayerMenu
            // 
            this.blockLayerMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.onlyThisLayerMenuItem,
            this.exceptThisLayerMenuItem});
            this.blockLayerMenu.Name = Resources2.StringTable.GetString2(40528);
            this.blockLayerMenu.Size = new System.Drawing.Size(233, 48);
            // 
            // onlyThisLayerMenuItem
            // 
            this.onlyThisLayerMenuItem.Name = Resources2.StringTable.GetString2(41762);
            this.onlyThisLayerMenuItem.Size = new System.Drawing.Size(232, 22);
            this.onlyThisLayerMenuItem.Text = Resources2.StringTable.GetString2(41806);
            this.onlyThisLayerMenuItem.Click += new System.EventHandler(this.OnOnlyThisLayerClick);
            // 
            // exceptThisLayerMenuItem
            // 
            this.exceptThisLayerMenuItem.Name = Resources2.StringTable.GetString2(41828);
            this.exceptThisLayerMenuItem.Size = new System.Drawing.Size(232, 22);
            this.exceptThisLayerMenuItem.Text = Resources2.StringTable.GetString2(41876);
            this.exceptThisLayerMenuItem.Click += new System.EventHandler(this.OnExceptThisLayerClick);
            // 
            // LayerPaletteView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.LayerManager);
            this.Name = Resources2.StringTable.GetString2(41906);
            this.Size = new System.Drawing.Size(260, 408);
            this.layerMenu.ResumeLayout(false);
            this.newLayerMenu.ResumeLayout(false);
            this.blockLayerMenu.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// A double click on the layer whose name equals string entry 9912 only shows message
        /// 40404. Entry 9912 is the same name the delete branch of HandleLayerButton makes the
        /// focus layer and never deletes. Any other layer opens a modal LayerEditForm 15 px below
        /// the cursor, and the form receives RefreshLayers as its callback.
        /// </summary>
        private void OnLayerDoubleClick(MouseEventArgs a, LaysBut b, LayerButton c)
        {
            if(c.Text==Resources2.StringTable.GetString2(9912))
            {
                CoreSYS.Steep.SteepShow(Resources2.StringTable.GetString2(40404));
                return;
            }

            new LayerEditorUi.LayerEditForm()
            {

                OriginalName = c.Text,
                InitialDescription = c.Remarks,

                Callback = this.RefreshLayers,

                InitialLocation = new Point(Control.MousePosition.X, Control.MousePosition.Y + 15)
            }.ShowDialog();

        }
        /// <summary>
        /// Acts on cell b of row a according to b.type. The selection snapshot is taken before any
        /// selection flags change, so the later branches start from what the user had selected
        /// before this click.
        /// </summary>
        private void HandleLayerButton(LaysBut a, LayerButton b)
        {
            selectedLaysButs = skyBar1.LayerManager.layerCon1.laysBut.Where(x => x.当前.IsSel).ToList();
            string name = a.图层名.Text;

            // The 当前 and 表 cells manage selection and the focus layer. A Shift click selects the
            // inclusive range between the focus-layer row and the clicked row. For example, with
            // the focus row at index 2, a click on row 5 selects rows 2 to 5, and a click on row 1
            // gives iS=2 and iE=1, which are swapped to select rows 1 and 2. If no row has the
            // focus name, iS stays 0 and the range starts at the first row.
            if (b.type == LayButType.当前 || b.type == LayButType.表)
            {
                var laysBut = skyBar1.LayerManager.layerCon1.laysBut;

                if ((Control.ModifierKeys & Keys.Shift) == Keys.Shift)
                {
                    int iS = 0, iE = 0;

                    for (int i = 0; i < laysBut.Count; i++)
                    {
                        if (laysBut[i].图层名.Text == LanveRix.CadUtil.Exp.sv.焦点图层)
                        {
                            iS = i;
                        }
                        if (laysBut[i] == a)
                        {
                            iE = i;
                        }
                    }

                    if (iS > iE)
                    {
                        CoreSYS.ListCounter.Swap(ref iS, ref iE);
                    }

                    for (int i = iS; i <= iE; i++)
                    {
                        laysBut[i].当前.IsSel = true;
                    }
                }
                else if ((Control.ModifierKeys & Keys.Control) == Keys.Control)
                {
                    for (int i = 0; i < laysBut.Count; i++)
                    {
                        if (laysBut[i] == a)
                        {
                            laysBut[i].当前.IsSel = !laysBut[i].当前.IsSel;
                        }
                    }
                }

                // A plain click, with neither modifier held, collapses the selection to the
                // clicked row and empties the snapshot.
                if ((Control.ModifierKeys & Keys.Shift) != Keys.Shift && (Control.ModifierKeys & Keys.Control) != Keys.Control)
                {
                    selectedLaysButs.Clear();
                    foreach (var t in laysBut)
                    {
                        if (t == a)
                        {
                            t.当前.IsSel = true;
                        }
                        else
                        {
                            t.当前.IsSel = false;
                        }
                    }
                }

                // An unfrozen layer becomes the focus layer at once. A frozen layer is first
                // thawed inside LockCAD_t and command 65648 is run, and only then is it made the
                // focus layer.
                var l = LanveRix.CadUtil.TabOps.layer.GetLayer(a.图层名.Text);
                if (!l.IsFrozen)
                {
                    LanveRix.CadUtil.Exp.sv.焦点图层 = name;
                    return;
                }
                LanveRix.CadUtil.LockCAD_t((t) =>
                {
                    l.IsFrozen = false;
                    LanveRix.CadUtil.Exp.cmd.RunCmd(Resources2.StringTable.GetString2(65648));
                    LanveRix.CadUtil.Exp.sv.焦点图层 = name;
                }, true, true);
                return;
            }

            // The 颜色, 显示, 冻结 and 锁定 cells act on the clicked row alone if that row is not
            // selected, or on every selected row if it is. The snapshot is taken again inside the
            // callback so that it reflects the selection at run time.
            if (b.type == LayButType.颜色 || b.type == LayButType.显示 || b.type == LayButType.冻结 || b.type == LayButType.锁定)
            {
                LanveRix.CadUtil.LockCAD_t((z) =>
                {
                    List<LaysBut> laysButs = new List<LaysBut>();
                    selectedLaysButs = skyBar1.LayerManager.layerCon1.laysBut.Where(x => x.当前.IsSel).ToList();
                    if (!a.当前.IsSel)
                    {
                        laysButs.Add(a);
                    }
                    else
                    {
                        laysButs = selectedLaysButs;
                    }

                    bool needRegen = false;
                    bool frozenFailed = false;
                    var color = default(Autodesk.AutoCAD.Colors.Color);

                    // Cancelling the colour dialog returns from the callback, so nothing is
                    // changed and nothing is refreshed. An exception from the dialog is swallowed,
                    // color keeps its default value, and the color != null check below then skips
                    // every layer.
                    if (b.type == LayButType.颜色)
                    {
                        Autodesk.AutoCAD.Windows.ColorDialog colorChooser = new Autodesk.AutoCAD.Windows.ColorDialog();
                        try
                        {
                            if (colorChooser.ShowDialog() == DialogResult.OK)
                            {
                                color = colorChooser.Color;
                            }
                            else
                            {
                                return;

                            }
                        }
                        catch (System.Exception)
                        {

                        }
                    }

                    foreach (LaysBut but in laysButs)
                    {
                        var l = LanveRix.CadUtil.TabOps.layer.GetLayer(but.图层名.Text);
                        if (l == null)
                        {
                            continue;
                        }

                        // b.IsSel drives IsOff. When it is false the layer is switched on and also
                        // thawed, so a layer that was frozen does not stay hidden.
                        if (b.type == LayButType.显示)
                        {
                            if (b.IsSel == false)
                            {
                                l.IsFrozen = false;
                            }

                            l.IsOff = b.IsSel;
                        }
                        if (b.type == LayButType.冻结)
                        {
                            // IsFrozen is read back after it is set. If freezing was requested and
                            // the value did not take, frozenFailed is set. If the layer ends up
                            // thawed, needRegen is set.
                            l.IsFrozen = b.IsSel;
                            if (l.IsFrozen != b.IsSel && b.IsSel)
                            {
                                frozenFailed = true;
                            }
                            else if (!l.IsFrozen)
                            {
                                needRegen = true;
                            }
                        }
                        if (b.type == LayButType.锁定)
                        {
                            l.IsLocked = b.IsSel;
                        }

                        if (b.type == LayButType.颜色 && color != null)
                        {
                            l.layObj.Color = color;
                        }
                    }

                    // Only one follow-up is queued. A thaw takes precedence and queues command
                    // 65648 after 300 ms. Otherwise, a refused freeze queues message 65662 after
                    // 100 ms.
                    if (needRegen)
                    {
                        LanveRix.CadUtil.Exp.eve.sRun.AddFunOne(() => {

                            LanveRix.CadUtil.Exp.cmd.RunCmd(Resources2.StringTable.GetString2(65648));

                        }, 300);
                    }
                    else if (frozenFailed)
                    {
                        LanveRix.CadUtil.Exp.eve.sRun.AddFunOne(() => {

                            CoreSYS.Steep.SteepShow(Resources2.StringTable.GetString2(65662));

                        }, 100);
                    }

                    RefreshLayers();
                }, true, true);
                return;
            }

            // The focus moves to layer 9912 before anything is deleted. The rest runs only when
            // SetLayerIsLock(name, false) returns true, but RefreshLayers runs either way.
            if (b.type == LayButType.删除)
            {
                LanveRix.CadUtil.LockCAD_t((z) =>
                {
                    LanveRix.CadUtil.Exp.sv.焦点图层 = Resources2.StringTable.GetString2(9912);

                    if (LanveRix.CadUtil.TabOps.layer.SetLayerIsLock(name, false))
                    {
                        List<LaysBut> laysButs = new List<LaysBut>();
                        selectedLaysButs = skyBar1.LayerManager.layerCon1.laysBut.Where(x => x.当前.IsSel).ToList();
                        if (a.当前.IsSel)
                        {
                            laysButs = selectedLaysButs;
                        }
                        else
                        {
                            selectedLaysButs.Clear();
                            laysButs.Add(a);
                        }

                        // Layer 9912 is filtered out, so it is never emptied or erased.
                        var lstLayerNames = new List<string>();

                        foreach (var layBut in laysButs)
                        {
                            if (layBut.图层名.Text != Resources2.StringTable.GetString2(9912))
                            {
                                lstLayerNames.Add(layBut.图层名.Text);
                            }
                        }


                        // Objects on the target layers are deleted first, and the layer records
                        // are erased afterwards.
                        var laysAllCad = LanveRix.CadUtil.GetAllObjs_(lstLayerNames.ToArray());

                        foreach (var obj in laysAllCad)
                        {
                            obj.Del();

                        }


                        foreach (var lname in lstLayerNames)
                        {
                            var l = LanveRix.CadUtil.TabOps.layer.GetLayer(lname);

                            // If one layer fails to erase, its name and the exception message are
                            // printed to the console and the loop moves on to the next layer.
                            try
                            {
                                l.layObj.Erase(true);
                            }
                            catch (System.Exception bb)
                            {
                                RalvoDor.CadConsole.Print(string.Format(Resources2.StringTable.GetString2(65674), lname, bb.Message.ToString()), new object[0]);
                                continue;
                            }


                        }
                    }

                    RefreshLayers();
                }, true, true);
            }

            // A name cell stores its layer for the layerMenu commands and opens that menu 15 px
            // below the cursor.
            if (b.type == LayButType.图层名)
            {
                menuLayerName = a.图层名.Text;
                layerMenu.Show(Control.MousePosition.X, Control.MousePosition.Y + 15);
            }
        }
        /// <summary>
        /// Row mouse handler. A right click first resets the selection to the clicked row only and
        /// lays the rows out again.
        /// </summary>
        private void OnLayerChange(MouseEventArgs a, LaysBut b, LayerButton c)
        {
            if (a.Button == MouseButtons.Left)
            {
                HandleLayerButton(b, c);
                return;
            }

            if (a.Button != MouseButtons.Right)
            {
                return;
            }

            selectedLaysButs.Clear();
            menuLayerName = "";

            foreach (var t in skyBar1.LayerManager.layerCon1.laysBut)
            {
                t.当前.IsSel = false;
            }
            b.当前.IsSel = true;

            this.LayoutLayerRows();

            {
                // For the 显示, 冻结, 锁定 and 删除 cells, the two blockLayerMenu captions are rebuilt by
                // TextReOp.A___B from their current text, entries 40436 and 40442, and the column
                // text. For 删除 the column text is entry 40428 instead of the enum name.
                if (c.type == LayButType.显示 || c.type == LayButType.冻结 || c.type == LayButType.锁定 || c.type == LayButType.删除)
                {
                    string typeText = c.type.ToString();
                    if (c.type == LayButType.删除)
                    {
                        typeText = Resources2.StringTable.GetString2(40428);
                    }

                    onlyThisLayerMenuItem.Text = CoreSYS.Text.TextReOp.A___B(onlyThisLayerMenuItem.Text, Resources2.StringTable.GetString2(40436), Resources2.StringTable.GetString2(40442), typeText, false, false);
                    exceptThisLayerMenuItem.Text = CoreSYS.Text.TextReOp.A___B(exceptThisLayerMenuItem.Text, Resources2.StringTable.GetString2(40436), Resources2.StringTable.GetString2(40442), typeText, false, false);

                    menuLaysBut = b;
                    menuLayBut = c;
                    // Show returns at once, so the RefreshLayers below rebuilds the rows before an
                    // item is picked. The menu handlers read only the name text and cell type
                    // stored here, and both survive the rebuild.
                    blockLayerMenu.Show(Control.MousePosition.X, Control.MousePosition.Y + 15);
                }
                else
                {
                    if (c.type == LayButType.图层名)
                    {
                        menuLayerName = b.图层名.Text;
                        layerMenu.Show(Control.MousePosition.X, Control.MousePosition.Y + 15);
                    }
                    else
                    {
                        // The remaining cells (当前, 表, 颜色) treat a right click like a left click.
                        HandleLayerButton(b, c);

                    }
                }

                RefreshLayers();
            }
        }

        private void OnLayerManagerLoad(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Clears the snapshot and menuLayerName, then marks only the rows whose name equals the
        /// focus layer.
        /// </summary>
        private void SelectFocusLayer()
        {
            selectedLaysButs.Clear();
            menuLayerName = "";

            foreach (var t in skyBar1.LayerManager.layerCon1.laysBut)
            {
                if (t.图层名.Text == LanveRix.CadUtil.Exp.sv.焦点图层)
                {
                    t.当前.IsSel = true;
                }
                else
                {
                    t.当前.IsSel = false;
                }
            }
        }

        /// <summary>
        /// Pins panel2 3 px from the right edge and 4 px from the top, then stacks the rows 22 px
        /// apart. The container height becomes the row count times 22; for example, 10 layers give
        /// 220.
        /// </summary>
        private void LayoutLayerRows()
        {
            skyBar1.LayerManager.panel2.Location = new Point(skyBar1.Width - skyBar1.LayerManager.panel2.Width - 3, 4);
            int Basey = 0;
            int high = 22;
            for (var i = 0; i < skyBar1.LayerManager.layerCon1.laysBut.Count; i++)
            {
                skyBar1.LayerManager.layerCon1.laysBut[i].UpRect(Basey, skyBar1.Width, high);
                Basey = Basey + high;

            }

            skyBar1.LayerManager.layerCon1.Height = Basey;
            skyBar1.LayerManager.layerCon1.Invalidate();

        }

        private void OnLayerManagerSizeChanged(object a, EventArgs b)
        {
            LayoutLayerRows();
        }

        /// <summary>
        /// Rebuilds all rows from the layer table. When there is no document, the rows are cleared
        /// instead. LayoutLayerRows always runs afterwards.
        /// </summary>
        public void RefreshLayers()
        {
            if (isRefreshing)
            {
                return;
            }
            isRefreshing = true;

            if (LanveRix.CadUtil.doc != null)
            {
                // An empty callback runs through LockCAD_t before the layer table is read.
                LanveRix.CadUtil.LockCAD_t((t) => { }, true, true);

                List<LaysBut> laysbuts = new List<LaysBut>();

                // Exp.eve.isOneRun is cleared as soon as the table has any layers.
                if (LanveRix.CadUtil.TabOps.layer.layers.Count > 0)
                {
                    LanveRix.CadUtil.Exp.eve.isOneRun = false;
                }

                foreach (var l in LanveRix.CadUtil.TabOps.layer.layers)
                {

                    var laysbut = new LaysBut(l.Name);

                    // Layers flagged isVoid show the imgBack image in their 表 cell.
                    if (l.isVoid)
                    {
                        laysbut.表.conf.img = laysbut.表.conf.imgBack;
                    }

                    if (l.Description != null && l.Description.Trim() != "")
                    {
                        laysbut.图层名.Remarks = l.Description;
                    }

                    if (LanveRix.CadUtil.Exp.sv.焦点图层 == l.Name)
                    {
                        laysbut.当前.IsSel = true;

                    }

                    // A row is selected if it is the focus layer or if exactly one snapshot row
                    // has its name. A name that appears twice in the snapshot does not match.
                    if (selectedLaysButs.Count(x => x.图层名.Text == laysbut.图层名.Text) == 1)
                    {
                        laysbut.当前.IsSel = true;
                    }

                    laysbut.颜色.conf.TCColor = new CoreUI.ARGB(l.Color);

                    // The 显示, 冻结 and 锁定 cells mirror IsOff, IsFrozen and IsLocked, the same
                    // mapping that HandleLayerButton writes back.
                    laysbut.显示.IsSel = l.IsOff;
                    laysbut.冻结.IsSel = l.IsFrozen;
                    laysbut.锁定.IsSel = l.IsLocked;

                    laysbuts.Add(laysbut);
                }
                // The list is replaced as a whole, so any LaysBut held from before this call no
                // longer belongs to the container.
                skyBar1.LayerManager.layerCon1.laysBut = laysbuts;
            }
            else
            {
                skyBar1.LayerManager.layerCon1.laysBut.Clear();

            }

            LayoutLayerRows();

            isRefreshing = false;
        }



        /// <summary>
        /// Hiding the view on file close also makes the constructor's timer skip its ticks.
        /// </summary>
        private void OnFileClose()
        {
            this.skyBar1.Visible = false;
        }

        private void OnFileCurrent()
        {
            this.skyBar1.Visible = true;
        }

        private void OnNewLayerButtonMouseUp(object a, MouseEventArgs b)
        {
            this.newLayerMenu.Show(Control.MousePosition.X, Control.MousePosition.Y + 15);
        }

        /// <summary>
        /// Discards any multi-selection, leaves only the focus layer selected, and rebuilds the
        /// rows under LockCAD_t.
        /// </summary>
        private void OnRefreshButtonMouseUp(object a, MouseEventArgs b)
        {
            LanveRix.CadUtil.LockCAD_t((t) =>
                        {

                            {
                                this.selectedLaysButs.Clear();

                            }
                            {
                                foreach (var t2 in skyBar1.LayerManager.layerCon1.laysBut)
                                {
                                    if (t2.图层名.Text == LanveRix.CadUtil.Exp.sv.焦点图层)
                                    {
                                        t2.当前.IsSel = true;
                                    }
                                    else
                                    {
                                        t2.当前.IsSel = false;
                                    }
                                }
                            }
                            SelectFocusLayer();
                            RefreshLayers();
                        }, true, true);
        }
        /// <summary>
        /// The header button is toggled before the callback runs, and FreezeAllLayers reads the new
        /// state.
        /// </summary>
        private void OnFreezeAllMouseUp(object a, MouseEventArgs b)
        {

            this.skyBar1.LayerManager.but冻结.IsSel = !this.skyBar1.LayerManager.but冻结.IsSel;

            LanveRix.CadUtil.LockCAD_t(FreezeAllLayers, true, true);
        }

        /// <summary>
        /// The toggle works inversely. A selected button thaws every layer in LayerArray and queues
        /// command 65648 after 100 ms. An unselected button freezes them all.
        /// </summary>
        private void FreezeAllLayers(object a)
        {
            {
                foreach (var t in LanveRix.CadUtil.TabOps.layer.LayerArray)
                {
                    t.IsFrozen = !this.skyBar1.LayerManager.but冻结.IsSel;
                }

                if (this.skyBar1.LayerManager.but冻结.IsSel)
                {
                    LanveRix.CadUtil.Exp.eve.sRun.AddFunOne(() => { LanveRix.CadUtil.Exp.cmd.RunCmd(Resources2.StringTable.GetString2(65648)); }, 100);
                }
            }

            SelectFocusLayer();
            this.RefreshLayers();
        }




        #region 上列


        /// <summary>
        /// Toggles the header button, then runs HideAllLayers under LockCAD_t.
        /// </summary>
        private void OnHideAllMouseUp(object a, MouseEventArgs b)
        {

            this.skyBar1.LayerManager.but隐藏.IsSel = !this.skyBar1.LayerManager.but隐藏.IsSel;

            LanveRix.CadUtil.LockCAD_t(HideAllLayers, true, true);
        }

        /// <summary>
        /// A selected button switches every layer in LayerArray on (IsOff false). An unselected
        /// button switches them all off.
        /// </summary>
        private void HideAllLayers(object a)
        {
            {
                foreach (var t in LanveRix.CadUtil.TabOps.layer.LayerArray)
                {
                    t.IsOff = !this.skyBar1.LayerManager.but隐藏.IsSel;
                }
            }

            SelectFocusLayer();

            this.RefreshLayers();
        }



        /// <summary>
        /// Toggles the header button, then runs LockAllLayers under LockCAD_t.
        /// </summary>
        private void OnLockAllMouseUp(object a, MouseEventArgs b)
        {

            this.skyBar1.LayerManager.but锁定.IsSel = !this.skyBar1.LayerManager.but锁定.IsSel;

            LanveRix.CadUtil.LockCAD_t(LockAllLayers, true, true);
        }

        /// <summary>
        /// A selected button unlocks every layer in LayerArray. An unselected button locks them
        /// all.
        /// </summary>
        private void LockAllLayers(object a)
        {
            {
                foreach (var t in LanveRix.CadUtil.TabOps.layer.LayerArray)
                {
                    t.IsLocked = !this.skyBar1.LayerManager.but锁定.IsSel;
                }
            }


            SelectFocusLayer();

            this.RefreshLayers();
        }



        #endregion
        /// <summary>
        /// Timer callback, with an argument it ignores. It resets the selection to the focus layer
        /// and rebuilds the rows.
        /// </summary>
        private void ReloadLayers(object a)
        {
            {
                {
                    selectedLaysButs.Clear();
                }

                {
                    foreach (var tt in skyBar1.LayerManager.layerCon1.laysBut)
                    {
                        if (tt.图层名.Text != LanveRix.CadUtil.Exp.sv.焦点图层)
                        {
                            tt.当前.IsSel = false;

                        }
                        else
                        {
                            tt.当前.IsSel = true;

                        }
                    }
                }

                SelectFocusLayer();

                RefreshLayers();
            }
        }
        #region 菜单相关


        /// <summary>
        /// The clicked layer, matched by name, gets the effect of its column: 显示 switches it on, 冻结
        /// freezes it, 锁定 locks it and 删除 calls Clear_. For 显示, 冻结 and 锁定, every other layer gets
        /// the opposite state, while 删除 touches no other layer. If no name matches, the other
        /// layers are still changed.
        /// </summary>
        private void ApplyToThisLayerOnly(object a)
        {


            foreach (var t in LanveRix.CadUtil.TabOps.layer.layers)
            {
                if (t.Name == this.menuLaysBut.图层名.Text)
                {
                    if (this.menuLayBut.type == LayButType.显示)
                    {
                        t.IsOff = false;
                    }

                    if (this.menuLayBut.type == LayButType.冻结)
                    {
                        t.IsFrozen = true;
                    }

                    if (this.menuLayBut.type == LayButType.锁定)
                    {
                        t.IsLocked = true;
                    }

                    if (this.menuLayBut.type == LayButType.删除)
                    {
                        t.Clear_();
                    }
                    continue;
                }
                if (this.menuLayBut.type == LayButType.显示)
                {
                    {
                        t.IsOff = true;
                    }
                }

                if (this.menuLayBut.type == LayButType.冻结)
                {
                    t.IsFrozen = false;
                }

                if (this.menuLayBut.type == LayButType.锁定)
                {
                    t.IsLocked = false;
                }


            }
            RefreshLayers();

        }

        /// <summary>
        /// Mirror of ApplyToThisLayerOnly. The clicked layer is switched off, thawed or unlocked,
        /// and every other layer is switched on, frozen or locked. For 删除, Clear_ runs on every
        /// layer except the clicked one.
        /// </summary>
        private void ApplyToOtherLayers(object a)
        {


            foreach (var t in LanveRix.CadUtil.TabOps.layer.layers)
            {
                if (t.Name == this.menuLaysBut.图层名.Text)
                {
                    if (this.menuLayBut.type == LayButType.显示)
                    {
                        t.IsOff = true;
                    }

                    if (this.menuLayBut.type == LayButType.冻结)
                    {
                        t.IsFrozen = false;
                    }

                    if (this.menuLayBut.type == LayButType.锁定)
                    {
                        t.IsLocked = false;
                    }
                    continue;
                }
                if (this.menuLayBut.type == LayButType.显示)
                {
                    {
                        t.IsOff = false;
                    }
                }

                if (this.menuLayBut.type == LayButType.冻结)
                {
                    t.IsFrozen = true;
                }

                if (this.menuLayBut.type == LayButType.锁定)
                {
                    t.IsLocked = true;
                }

                if (this.menuLayBut.type == LayButType.删除)
                {
                    t.Clear_();

                }


            }
            RefreshLayers();

        }
        /// <summary>
        /// Opens a modal LayerTreeForm for the layer named in menuLayerName. It is reached only
        /// through propertiesMenuItem in layerMenu, and opening that menu sets the name.
        /// </summary>
        private void ShowLayerTree(object a)
        {
            var l = new LayerTree.LayerTreeForm(LanveRix.CadUtil.TabOps.layer.GetLayer(this.menuLayerName), "");
            l.ShowDialog();

        }
        /// <summary>
        /// Runs console command 40462 without storing a layer name first.
        /// </summary>
        private void OnNewLayerCommandClick(object a, EventArgs b)
        {
            RalvoDor.CadConsole.执行(Resources2.StringTable.GetString2(40462));

        }

        /// <summary>
        /// Runs the same command 40462, but first stores menuLayerName in
        /// SelectLayForm.SelLayerForm for that command to read.
        /// </summary>
        private void OnLayerCommandClick(object a, EventArgs b)
        {
            LanriNex.SystemPlugin.LayerMangager.SelectLayForm.SelLayerForm = this.menuLayerName;
            RalvoDor.CadConsole.执行(Resources2.StringTable.GetString2(40462));
        }

        /// <summary>
        /// GIS import flow. OpenShowDialog returning null ends the flow, and so does leaving
        /// ObjectSelectForm without accepting it. Reset runs after the field choice and before the
        /// layer is fetched again for the import.
        /// </summary>
        public static void ShowGisVerDialog(ValneBex.gisDialog dialog, bool dialogOption = false, string cadLayerName = "")
        {
            string filePath = null;
            var gisVerOp = ValneBex.GisVerOp.OpenShowDialog(dialog, out filePath, dialogOption);

            if (gisVerOp == null)
            {
                return;

            }

            var selectForm = new GalvaLia.ObjectSelectForm(gisVerOp.ls.GetLay(filePath));
            selectForm.ShowDialog();
            if (!selectForm.IsAccepted)
            {
                return;
            }

            gisVerOp.Reset();
            ImportGisLayer(gisVerOp.ls.GetLay(filePath), selectForm.SelectedFieldNames.ToArray(), selectForm.SelectedObjType, selectForm.SelectedFieldName, cadLayerName);


        }
        /// <summary>
        /// Runs entirely inside one LockCAD_t callback. It creates the objects, shows a message box
        /// with their count, and then flies to a point computed from their bounding box.
        /// </summary>
        private static void ImportGisLayer(ValneBex.GisVer.Lay lay, string[] nameFilter, LanveRix.Engine.CadDatOp.CadObjType cadObj, string zdName, string CadlayerName = "")
        {
            LanriNex.Engine.Exp.ZoomPoint boxZer = null;

            LanveRix.CadUtil.LockCAD_t((t) =>
            {
                string layerName = CadlayerName;
                // With no target name given, the GIS layer name is used, with a number appended
                // until it is free. For example, if "roads" and "roads1" exist, "roads2" is used.
                // That layer is then created with the source coordinate name and a random colour.
                // A name that is passed in is not created here.
                if (layerName == "")
                {
                    layerName = lay.name;
                    int no = 0;
                    while (LanveRix.CadUtil.TabOps.layer.isLayer(layerName))
                    {
                        no++;
                        layerName = lay.name + no.ToString();
                    }
                    LanveRix.CadUtil.TabOps.layer.CreateLayer1_(layerName, lay.coor.CoorName, CoreSYS.ListCounter.GetRandomColor(200));
                }

                int total;
                var objs = LanveRix.Engine.CadDatOp.ObjDat.LayToObjDat(lay, out total, nameFilter);
                int done = 0;
                foreach (var obj in objs)
                {
                    done++;
                    // A progress message is written every 100 objects; for example, 250 objects
                    // give messages at 100 and 200.
                    if (done % 100 == 0)
                    {
                        LanveRix.CadUtil.Exp.sel.OutMsg(string.Format(Resources2.StringTable.GetString2(65704), done, objs.Length));
                    }
                    obj.CreateObj(layerName, cadObj, zdName);
                }

                var sortBox = new LanveRix.Engine.CadDatOp.SortBox(objs.ToList());
                // The fly point is derived from a SortBox over all imported objects, with 100 as
                // the second argument. The message box blocks before the view moves.
                boxZer = LanveRix.CadUtil.Exp.fly.BoxToFlyPoint(sortBox, 100d);
                System.Windows.Forms.MessageBox.Show(string.Format(Resources2.StringTable.GetString2(27278), objs.Length));
                LanveRix.CadUtil.Exp.fly.GotoPoint(boxZer.point.x, boxZer.point.y, boxZer.point.z, false);
            }, true, true);
        }

        /// <summary>
        /// Starts the import with ValneBex.GisExp.mdb, no dialog option and an empty layer name, so
        /// a new layer is created.
        /// </summary>
        private void OnMdbImportClick(object a, EventArgs b)
        {
            ShowGisVerDialog(ValneBex.GisExp.mdb, false, "");
        }



        private void OnHiddenMenuItem2Click(object a, EventArgs b)
        {
        }



        /// <summary>
        /// Like the other select commands, stores menuLayerName first and then runs its own console
        /// command, here 40476.
        /// </summary>
        private void OnSelectCommandClick(object sender, EventArgs e)
        {
            LanriNex.SystemPlugin.LayerMangager.SelectLayForm.SelLayerForm = this.menuLayerName;
            RalvoDor.CadConsole.执行(Resources2.StringTable.GetString2(40476));

        }

        /// <summary>
        /// Stores menuLayerName first, then runs console command 40486.
        /// </summary>
        private void OnSelectCommand2Click(object sender, EventArgs e)
        {
            LanriNex.SystemPlugin.LayerMangager.SelectLayForm.SelLayerForm = this.menuLayerName;
            RalvoDor.CadConsole.执行(Resources2.StringTable.GetString2(40486));
        }

        /// <summary>
        /// Stores menuLayerName first, then runs console command 40498.
        /// </summary>
        private void OnSelectCommand3Click(object sender, EventArgs e)
        {
            LanriNex.SystemPlugin.LayerMangager.SelectLayForm.SelLayerForm = this.menuLayerName;
            RalvoDor.CadConsole.执行(Resources2.StringTable.GetString2(40498));
        }

        private void OnHiddenMenuItem3Click(object sender, EventArgs e)
        {

        }

        private void OnHiddenMenuItem5Click(object sender, EventArgs e)
        {

        }

        private void OnHiddenMenuItem4Click(object sender, EventArgs e)
        {

        }

        private void OnHiddenMenuItem1Click(object sender, EventArgs e)
        {

        }

        private void OnHiddenMenuItem6Click(object sender, EventArgs e)
        {

        }

        private void OnHiddenMenuItem7Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// The tree form opens inside a LockCAD_t callback.
        /// </summary>
        private void OnPropertiesClick(object sender, EventArgs e)
        {
            LanveRix.CadUtil.LockCAD_t(ShowLayerTree, true, true);
        }

        private void OnHiddenMenuItem8Click(object sender, EventArgs e)
        {

        }

        private void OnHiddenMenuItem9Click(object sender, EventArgs e)
        {

        }

        #endregion

        /// <summary>
        /// Probes names formatted from entry 40448 with 1, 2, 3 and so on until GetLayer returns
        /// null. For example, if the names for 1 and 2 exist, 3 is used. The probe runs outside the
        /// lock, and creation and refresh run inside it.
        /// </summary>
        private void OnNewLayerClick(object a, EventArgs b)
        {
            string name = "";
            {

                int no = 1;

                while (true)
                {
                    name = string.Format(Resources2.StringTable.GetString2(40448), no);

                    if (LanveRix.CadUtil.TabOps.layer.GetLayer(name) == null)
                    {
                        break;
                    }
                    no++;
                }
                LanveRix.CadUtil.LockCAD_t((t) =>
                {
                    LanveRix.CadUtil.TabOps.layer.CreateLayer_(new string[] { name });
                    RefreshLayers();
                }, true, true);

            }
        }

        /// <summary>
        /// Runs ApplyToOtherLayers under LockCAD_t, using the row and cell stored by the last right
        /// click.
        /// </summary>
        private void OnExceptThisLayerClick(object sender, EventArgs e)
        {
            LanveRix.CadUtil.LockCAD_t(ApplyToOtherLayers, true, true);
        }

        /// <summary>
        /// Runs ApplyToThisLayerOnly under LockCAD_t, using the row and cell stored by the last
        /// right click.
        /// </summary>
        private void OnOnlyThisLayerClick(object a, EventArgs b)
        {
            LanveRix.CadUtil.LockCAD_t(ApplyToThisLayerOnly, true, true);
        }
    }
}
