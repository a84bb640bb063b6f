/*
 * Gathers CAD drawing objects from the layers picked in a layer-selection dialog and writes the
 * checked ones to a GIS vector layer as points, lines or polygons, with attribute fields taken
 * from each object's data. The constructor runs the dialog, then LoadObjects sends drawing objects
 * through CollectObject, which filters them by layer and geometry kind and groups them by CAD type
 * in a TypeOp; one checked tree node is shown per group. On export, btnExport_Click rebuilds objs
 * from the checked nodes, builds the field list zdDist, shortens the field names, and calls one of
 * the Export* methods. That method hands SaveShp a builder delegate, and SaveShp creates the file,
 * layer and fields before calling the builder. Each builder calls BuildFieldValues for every
 * object, which fills errs with field conversion failures that SaveShp then offers to show.
 * ExportPnt writes a delimited text file from the same objects instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using ValneBex;
using ValneBex.GisBase;
using LanveRix;
using LanveRix.Engine.CadDatOp;
using ValneBex.CoorExp;
using Autodesk.AutoCAD.DatabaseServices;
using System.IO;
using CoreSYS;
using LanriNex.MainUI.outShp;
using LanriNex;
using LanriNex.Engine.DatError;
using ValneBex.GisVer;
namespace TDQQ.outShp {
    public partial class OutShpForm : System.Windows.Forms.Form {

        /// <summary>
        /// Set when the dialog is cancelled or nothing can be exported; OutShpForm_Load reads it
        /// and closes the form.
        /// </summary>
        public bool isExit;
        /// <summary>
        /// Layer names from the dialog; CollectObject drops any object whose layer is not in this
        /// list.
        /// </summary>
        List<string> typeNames;
        /// <summary>
        /// Chosen output geometry; it decides which CAD types CollectObject accepts and which
        /// builder SaveShp receives.
        /// </summary>
        ValneBex.GisVer.GisType shpType;
        /// <summary>
        /// Collected objects grouped by CAD type; it is the source of the tree nodes and, at export
        /// time, of objs.
        /// </summary>
        TypeOp typeobj;
        /// <summary>
        /// Header names built by ExportPnt; the Export* methods also pass this list through to
        /// SaveShp.
        /// </summary>
        private List<string> zdNames;
        /// <summary>
        /// Label names plus extra address/coordinate entries; their position in the list matters to
        /// both ExportPnt and btnExport_Click.
        /// </summary>
        private List<string> cassZd;
        /// <summary>
        /// 转换所有obj对象
        /// </summary>
        List<ObjDat> objs;
        public string CadText;
        /// <summary>
        /// 错误集合
        /// </summary>
        public List<errDat> errs;
        /// <summary>
        /// Output field definitions in file order. Each item's value is a script template that
        /// BuildFieldValues evaluates per object, so the value at index i always belongs to field
        /// i.
        /// </summary>
        List<ShpConvert> zdDist;
        string shpfileName;
        /// <summary>
        /// Coordinate system text copied from txtCoor at export time and passed to layer creation.
        /// </summary>
        public string Wkt;
        private System.ComponentModel.IContainer components;
        private Button btnExport;
        private CoreUI.SkyTitlePanel titlePanel;
        private CoreUI.SkyTree typeTree;
        private ImageList imageList;
        private CoreUI.SkyPanel coorPanel;
        private Button btnCoor;
        private TextBox txtCoor;
        private Label lblCoor;
        private CheckBox chkKeepZ;
        private CoreUI.SkyPanel keepZPanel;
        private CheckBox chkCenter;
        private CoreUI.SkyPanel centerPanel;
        /// <summary>
        /// 导出对象的数据生成函数 (按图层建 shp 对象)
        /// </summary>
        public delegate List<ValneBex.GisVer.VerObj> AddDatFun(ValneBex.GisVer.Lay lay);
        /// <summary>
        /// Passing null makes the main constructor show a new layer-selection dialog itself.
        /// </summary>
        public OutShpForm()
            : this(null) {
        }
        /// <summary>
        /// 图层和导出类型 (点、线、面, 是否带高程) 取自图层选择对话框; dialog 为 null 时先弹出它.
        /// 取消选择或没有可导出的对象时, 窗体在加载时关闭.
        /// </summary>
        internal OutShpForm(MapLayerTools.LayerSelectDialog dialog) {
            // Must run first, because the lines below write into txtCoor, chkCenter, chkKeepZ and
            // typeTree.
            InitializeComponent();
            this.errs = new List<errDat>();
            this.typeobj = new TypeOp();
            // A dialog passed in by the caller is not shown again; only its results are read.
            if (dialog == null) {
                dialog = new MapLayerTools.LayerSelectDialog();
                dialog.ShowDialog();
            }
            // Returning here leaves typeobj empty and the tree unfilled; isExit makes the Load
            // handler close the form.
            if (!dialog.IsConfirmed) {
                this.isExit = true;
                return;
            }
            this.typeNames = dialog.SelectedLayerNames;
            this.shpType = dialog.SelectedExportKind;
            // Restores the last coordinate system, centre-point and keep-Z choices; SaveConfig
            // writes the same three values back.
            this.txtCoor.Text = LanriNex.AppState.AppConfig.outshp坐标系;
            this.chkCenter.Checked = LanriNex.AppState.AppConfig.outshp使用中心点;
            this.chkKeepZ.Checked = LanriNex.AppState.AppConfig.outshp保留Z;
            // Has to run before the loop below, since the tree nodes come from the groups that
            // loading fills.
            this.LoadObjects();
            foreach (TypeTJ item in this.typeobj.objType) {
                // The node text is TypeTJ.ToString(), which includes the object count.
                // GetCheckedTypes returns these texts and TypeOp.GetDatObjs matches groups by the
                // same string, so the two must stay identical.
                this.typeTree.Nodes.Add(item.ToString()).Checked = true;
            }
            // Count adds up the objects in every group, so zero means no object passed the layer
            // and geometry filters.
            if (this.typeobj.Count == 0) {
                MessageBox.Show("所选图层中没有可导出的对象");
                this.isExit = true;
            }
        }
        /// <summary>
        /// Resets objs; the objects themselves go into typeobj through CollectObject, and objs is
        /// refilled from typeobj when an export starts.
        /// </summary>
        private void LoadObjects() {
            objs = new List<ObjDat>();
            LanveRix.CadUtil.ForEachObjTimed(OpenMode.ForWrite, new LanveRix.CadUtil.ObjMangFunctionObj(this.CollectObject));
        }
        /// <summary>
        /// Point export accepts many geometric types, including lines, polylines, circles, hatches
        /// and raster images. BuildPointObjs reduces each of these to a single point.
        /// </summary>
        private bool IsPointType(CadObjType a) {
            switch (a) {
                case CadObjType.DBPoint:
                case CadObjType.DBText:
                case CadObjType.BlockReference:
                case CadObjType.Line:
                case CadObjType.Polyline:
                case CadObjType.Polyline2d:
                case CadObjType.Polyline3d:
                case CadObjType.Circle:
                case CadObjType.Arc:
                case CadObjType.MText:
                case CadObjType.Spline:
                case CadObjType.Ellipse:
                case CadObjType.Hatch:
                case CadObjType.RasterImage:
                    return true;
            }
            return false;
        }
        /// <summary>
        /// Accepts Line and the three polyline kinds; their vertex lists are written unchanged by
        /// BuildLineObjs.
        /// </summary>
        private bool IsLineType(CadObjType a) {
            if (a != CadObjType.Line && a != CadObjType.Polyline2d && a != CadObjType.Polyline && a != CadObjType.Polyline3d) {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Accepts only the three polyline kinds; CollectObject also requires the outline to be
        /// closed.
        /// </summary>
        private bool IsPolygonType(CadObjType a) {
            if (a != CadObjType.Polyline && a != CadObjType.Polyline2d) {
                return a == CadObjType.Polyline3d;
            }
            return true;
        }
        /// <summary>
        /// The constructor only sets isExit; the form is actually closed here, once it starts
        /// loading.
        /// </summary>
        private void OutShpForm_Load(object a, EventArgs b) {
            if (this.isExit) {
                Close();
            }
        }
        /// <summary>
        /// Returns false only when the vector file cannot be created. Fields must exist before
        /// addFun runs, because each built record carries values in zdDist order.
        /// </summary>
        public bool SaveShp(string path, string wtk, ValneBex.GisVer.GisType type, List<string> names, AddDatFun addFun) {
            // Cleared first because BuildFieldValues, which runs inside addFun, appends to this
            // list, so the count shown below covers this export only.
            errs.Clear();
            ValneBex.GisVerOp shp = ValneBex.GisVerOp.CreateVerFile(path, Resources2.StringTable.GetString2(4168));
            if (shp == null) {
                MessageBox.Show(ValneBex.GisVerOp.error);
                return false;
            }
            // The layer name is derived from the target path; the geometry type and the WKT text
            // come from the caller.
            ValneBex.GisVer.Lay lay = shp.ls.CreateLayer(CoreSYS.OSEnvironment.GetDirNameNoKZM(path), type, wtk);
            // 添加属性
            for (int i = 0; i < this.zdDist.Count; i++) {
                // Fields are created in zdDist order, the same order BuildFieldValues uses for its
                // values.
                lay.lay.CreateField(this.zdDist[i].GetField(), 0);
            }
            // Runs after all fields exist and before any record is built.
            lay.zdOp.UpZD();
            // 添加数据
            List<ValneBex.GisVer.VerObj> vers = addFun(lay);
            // The layer is saved before the file is saved and closed.
            lay.verOp.AddVerObjs(vers, false);
            lay.Save();
            shp.Save(false);
            shp.Close();
            // The prompt appears only when at least one object had a conversion error. Accepting
            // it replaces ViewCon.errorList with one node per failing object.
            if (this.errs.Count != 0 && CoreSYS.OSEnvironment.ShowBox(string.Format("此次导出出现了{0}个错误，是否立即查看？", this.errs.Count), "数据询问")) {
                ViewCon.errorList.Clear();
                for (int i = 0; i < this.errs.Count; i++) {
                    ViewCon.errorList.Add(this.errs[i].GetNode());
                }
                ViewCon.Show("属性提取错误", new Control[0]);
            }
            // Still returns true when conversion errors were recorded.
            return true;
        }
        /// <summary>
        /// Trims trailing characters until the last one is a digit, keeping at least one character;
        /// for example "2020年5月3日" becomes "2020年5月3". A fixed sequence of string-table
        /// substitutions then follows, and the order matters because several substitutions share
        /// the same replacement text.
        /// </summary>
        private static string CleanDateText(string a) {
            while (a.Length > 1 && !ListCounter.isInt(a[a.Length - 1].ToString())) {
                a = a.Substring(0, a.Length - 1);
            }
            a = a.Replace(Resources2.StringTable.GetString2(4478), Resources2.StringTable.GetString2(4484));
            a = a.Replace(Resources2.StringTable.GetString2(4490), Resources2.StringTable.GetString2(4484));
            a = a.Replace(Resources2.StringTable.GetString2(4496), "");
            a = a.Replace(Resources2.StringTable.GetString2(4502), Resources2.StringTable.GetString2(4508));
            a = a.Replace(Resources2.StringTable.GetString2(4514), Resources2.StringTable.GetString2(4508));
            a = a.Replace(Resources2.StringTable.GetString2(4520), "");
            a = a.Replace(Resources2.StringTable.GetString2(4526), Resources2.StringTable.GetString2(4484));
            return a;
        }
        /// <summary>
        /// Writes a text file made of separator-joined lines, each ending in "&lt;EndPoint&gt;":
        /// one header line and one line per object.
        /// </summary>
        private void ExportPnt(object sender, EventArgs e) {
            this.SaveConfig();
            this.objs = this.typeobj.GetDatObjs(this.GetCheckedTypes());
            if (this.objs.Count == 0) {
                Steep.SteepShowhd(this.typeTree, "未选择文件！");
                return;
            }
            this.shpfileName = CoreSYS.OSEnvironment.SaveFileDialog("另存为PNT", "点层(pnt)|*.pnt", "", "");
            btnCoor.Text = "正在导出";
            // An empty name means the save dialog was cancelled.
            if (this.shpfileName.Trim() == "") {
                return;
            }
            // An existing file is deleted after confirmation; if the delete fails, the export
            // stops with an "in use" message.
            if (System.IO.File.Exists(this.shpfileName)) {
                if (!CoreSYS.OSEnvironment.ShowBox("文件存在是否覆盖?", "数据询问")) {
                    return;
                }
                try {
                    System.IO.File.Delete(this.shpfileName);
                } catch (Exception) {
                    MessageBox.Show("文件被占用请先关闭文件所占程序！");
                    return;
                }
            }
            List<string> lines = new List<string>();
            this.zdNames = this.GetCassZdNames();
            this.cassZd = this.GetLabelNames();
            // The three extra names are appended last to both zdNames and cassZd, so that the
            // Count-3, Count-2 and Count-1 slots below address them.
            this.zdNames.Add("地址");
            this.zdNames.Add("坐标");
            this.zdNames.Add(Resources2.StringTable.GetString2(4924));
            this.cassZd.Add("地址");
            this.cassZd.Add("坐标");
            this.cassZd.Add(Resources2.StringTable.GetString2(4924));
            string separator = Resources2.StringTable.GetString2(4932);
            lines.Add(ListCounter.ListToText<string>(this.zdNames, separator, "") + "<EndPoint>");
            foreach (ObjDat objDat in this.objs) {
                List<string> values = objDat.ExtendedData.GetZDNamesForValues(this.cassZd);
                // The last three slots hold the object's text, its object id and its vertex list,
                // overwriting whatever the name lookup returned for them.
                values[values.Count - 3] = objDat.ExtendedData.Text;
                values[values.Count - 2] = objDat.en.ObjectId.OldId.ToString();
                List<string> vertices = new List<string>();
                foreach (Point3d2 v3d in objDat.Version.ps) {
                    // With keep-Z checked, vertices are written in 3D form; otherwise in 2D form.
                    if (this.chkKeepZ.Checked) {
                        vertices.Add(v3d.ToString());
                    } else {
                        vertices.Add(v3d.ToString2D());
                    }
                }
                values[values.Count - 1] = ListCounter.ListToText<string>(vertices, separator, "");
                lines.Add(ListCounter.ListToText<string>(values, separator, "") + "<EndPoint>");
            }
            TextFileOp textFileOp = new TextFileOp(this.shpfileName, true);
            textFileOp.AddText(lines, false, false);
            textFileOp.Close();
            this.btnCoor.Text = Resources2.StringTable.GetString2(4938);
            Steep.SteepShowhd(this.btnCoor, "导出完成");
            OsHelper.DoEvents(30);
            // The form closes before the output folder is opened.
            Close();
            CoreSYS.OSEnvironment.OpenFileBrow(CoreSYS.OSEnvironment.GetDir(this.shpfileName));
        }
        private void btnExport_Click(object a, EventArgs b) {
            string caption = this.btnExport.Text;
            this.SaveConfig();
            // objs is rebuilt from the checked type nodes only; if nothing is checked, the user
            // gets a hint and nothing is written.
            this.objs = this.typeobj.GetDatObjs(this.GetCheckedTypes());
            if (this.objs.Count == 0) {
                Steep.SteepShowhd(this.typeTree, "未选择文件！");
                return;
            }
            // After the two Insert(0) calls, cassZd starts ["坐标", "地址", ...]. GetZdNames gives
            // zdTexts the same two leading entries.
            this.cassZd = this.GetLabelNames();
            List<string> zdTexts = this.GetZdNames();
            this.cassZd.Insert(0, "地址");
            this.cassZd.Insert(0, "坐标");
            this.zdDist = new List<ShpConvert>();
            // With keep-Z checked, the fields come from ShpFieldForm, which is built from cassZd
            // and zdTexts; cancelling it re-enables the button and stops the export.
            if (this.chkKeepZ.Checked) {
                ShpFieldForm form = new ShpFieldForm(this.cassZd, zdTexts);
                form.ShowDialog();
                if (!form.isOK) {
                    this.btnExport.Enabled = true;
                    return;
                }
                this.zdDist = form.shapes;
            } else {
                // Otherwise there is one 254-wide string field per extended-data name. Each
                // field's script template is formatted from the name, with ";" replaced by the
                // full-width "；".
                List<string> names = ConvetShpZDnames(zdTexts);
                for (int i = 0; i < zdTexts.Count; i++) {
                    ShpConvert item = new ShpConvert(names[i], ValneBex.GisVer.ZDType.字符串, 254, 0);
                    item.value = string.Format(Resources2.StringTable.GetString2(4622), zdTexts[i].Replace(@";", @"；"));
                    this.zdDist.Add(item);
                }
            }
            // Applies to both branches: no field name keeps an ASCII semicolon.
            foreach (var item in this.zdDist) {
                item.name = item.name.Replace(@";", @"；");
            }
            this.Wkt = this.txtCoor.Text;
            // For polygon export, the objects are passed through PolsOp.ToPols_ before the records
            // are built.
            if (this.shpType == ValneBex.GisVer.GisType.面) {
                this.objs = LanriNex.Engine.CadDatOp.PolsOp.ToPols_(this.objs, false);
            }
            this.objs[0].ReadDatLab(false);
            this.shpfileName = CoreSYS.OSEnvironment.SaveFileDialog(Resources2.StringTable.GetString2(4636), Resources2.StringTable.GetString2(4682), "", "");
            // Cancelling the save dialog returns before the button is disabled.
            if (this.shpfileName == "") {
                return;
            }
            this.btnExport.Enabled = false;
            this.btnExport.Text = "正在导出";
            if (System.IO.File.Exists(this.shpfileName)) {
                if (!CoreSYS.OSEnvironment.ShowBox("文件存在是否覆盖?", "数据询问")) {
                    this.btnExport.Text = caption;
                    this.btnExport.Enabled = true;
                    return;
                }
                // An existing output is removed through DelShp only after the user confirms.
                ValneBex.GisVerOp.DelShp(this.shpfileName);
            }
            // Field names are cut to a width of 10 by GetBJLeng and made unique. The returned list
            // has one entry per input, so every field is renamed.
            List<string> shpNames = ConvetShpZDnames(this.zdDist.Select(t => t.name).ToList());
            for (int i = 0; i < this.zdDist.Count; i++) {
                if (i < shpNames.Count) {
                    this.zdDist[i].name = shpNames[i];
                }
            }
            // The 2.5D kinds go down the same path as their 2D counterparts.
            if (this.shpType == ValneBex.GisVer.GisType.点 || this.shpType == ValneBex.GisVer.GisType.点25D) {
                this.ExportPoints();
            } else if (this.shpType == ValneBex.GisVer.GisType.线 || this.shpType == ValneBex.GisVer.GisType.线25D) {
                this.ExportLines();
            } else if (this.shpType == ValneBex.GisVer.GisType.面 || this.shpType == ValneBex.GisVer.GisType.面25D) {
                this.ExportPolygons();
            }
            this.btnExport.Text = caption;
            // The button is left disabled because the form closes immediately after.
            this.btnExport.Enabled = false;
            Steep.SteepShowhd(this.btnExport, "导出完成");
            OsHelper.DoEvents(30);
            Close();
            CoreSYS.OSEnvironment.OpenFileBrow(CoreSYS.OSEnvironment.GetDir(this.shpfileName));
        }
        /// <summary>
        /// 点层导出类型
        /// </summary>
        private void ExportPoints() {
            // zdNames is passed through here, while the field layout itself comes from zdDist.
            this.SaveShp(this.shpfileName, this.Wkt, this.shpType, this.zdNames, new AddDatFun(this.BuildPointObjs));
            LanveRix.CadUtil.Exp.sel.OutMsg(string.Format(Resources2.StringTable.GetString2(4770), this.objs.Count, this.objs.Count));
        }
        /// <summary>
        /// 面层导出类型
        /// </summary>
        private void ExportPolygons() {
            this.SaveShp(this.shpfileName, this.Wkt, this.shpType, this.zdNames, new AddDatFun(this.BuildPolygonObjs));
            LanveRix.CadUtil.Exp.sel.OutMsg(string.Format(Resources2.StringTable.GetString2(4770), this.objs.Count, this.objs.Count));
        }
        /// <summary>
        /// 线层导出类型
        /// </summary>
        private void ExportLines() {
            this.SaveShp(this.shpfileName, this.Wkt, this.shpType, this.zdNames, new AddDatFun(this.BuildLineObjs));
            LanveRix.CadUtil.Exp.sel.OutMsg(string.Format(Resources2.StringTable.GetString2(4770), this.objs.Count, this.objs.Count));
        }
        /// <summary>
        /// 保存配置信息文档中
        /// </summary>
        private void SaveConfig() {
            // Called at the start of both export paths, so the settings persist even if the save
            // dialog is later cancelled.
            LanriNex.AppState.AppConfig.outshp坐标系 = this.txtCoor.Text;
            LanriNex.AppState.AppConfig.outshp使用中心点 = this.chkCenter.Checked;
            LanriNex.AppState.AppConfig.outshp保留Z = this.chkKeepZ.Checked;
            LanriNex.AppState.AppConfig.Save();
        }
        private void btnCoor_Click(object a, EventArgs b) {
            // A null result means the selection was cancelled, and the current text is kept.
            // txtCoor is read-only, so this button is how its value changes here.
            ValneBex.CoorExp.CoorDat optionCoor = ValneBex.CoorExp.CoorOp.ShowSelectCoor();
            if (optionCoor == null) {
                return;
            }
            this.txtCoor.Text = optionCoor.WKT;
        }
        private void chkKeepZ_CheckedChanged(object a, EventArgs b) {
            // The caption reflects the keep-Z choice, which btnExport_Click also uses to decide
            // whether ShpFieldForm is shown.
            if (this.chkKeepZ.Checked) {
                this.btnExport.Text = Resources2.StringTable.GetString2(4946);
                return;
            }
            this.btnExport.Text = Resources2.StringTable.GetString2(4956);
        }
        private void OnViewClick(object a, EventArgs b) {
        }
        private void OnSettingClick(object a, EventArgs b) {
        }
        protected override void Dispose(bool disposing) {
            if (disposing && this.components != null) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new CoreUI.Properties.BlankResourceManager(typeof(OutShpForm).FullName, typeof(OutShpForm).Assembly);
            this.btnExport = new Button();
            this.imageList = new ImageList(this.components);
            this.titlePanel = new CoreUI.SkyTitlePanel();
            this.typeTree = new CoreUI.SkyTree();
            this.coorPanel = new CoreUI.SkyPanel();
            this.btnCoor = new Button();
            this.txtCoor = new TextBox();
            this.lblCoor = new Label();
            this.chkKeepZ = new CheckBox();
            this.keepZPanel = new CoreUI.SkyPanel();
            this.chkCenter = new CheckBox();
            this.centerPanel = new CoreUI.SkyPanel();
            this.titlePanel.SuspendLayout();
            this.coorPanel.SuspendLayout();
            this.keepZPanel.SuspendLayout();
            this.centerPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnExport
            // 
            this.btnExport.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnExport.BackColor = Color.FromArgb(250, 250, 250);
            this.btnExport.Location = new Point(468, 283);
            this.btnExport.Name = Resources2.StringTable.GetString2(4964);
            this.btnExport.Size = new Size(72, 42);
            this.btnExport.TabIndex = 2;
            this.btnExport.Text = Resources2.StringTable.GetString2(4946);
            this.btnExport.UseVisualStyleBackColor = false;
            this.btnExport.Click += new EventHandler(this.btnExport_Click);
            // 
            // imageList
            // 
            this.imageList.ImageStream = (ImageListStreamer)resources.GetObject(Resources2.StringTable.GetString2(4982));
            this.imageList.TransparentColor = Color.Transparent;
            this.imageList.Images.SetKeyName(0, Resources2.StringTable.GetString2(5030));
            this.imageList.Images.SetKeyName(1, Resources2.StringTable.GetString2(5050));
            this.imageList.Images.SetKeyName(2, Resources2.StringTable.GetString2(5064));
            this.imageList.Images.SetKeyName(3, Resources2.StringTable.GetString2(5082));
            this.imageList.Images.SetKeyName(4, Resources2.StringTable.GetString2(5096));
            this.imageList.Images.SetKeyName(5, Resources2.StringTable.GetString2(5114));
            this.imageList.Images.SetKeyName(6, Resources2.StringTable.GetString2(5132));
            this.imageList.Images.SetKeyName(7, Resources2.StringTable.GetString2(5146));
            this.imageList.Images.SetKeyName(8, Resources2.StringTable.GetString2(5162));
            this.imageList.Images.SetKeyName(9, Resources2.StringTable.GetString2(5182));
            this.imageList.Images.SetKeyName(10, Resources2.StringTable.GetString2(5198));
            this.imageList.Images.SetKeyName(11, Resources2.StringTable.GetString2(5214));
            this.imageList.Images.SetKeyName(12, Resources2.StringTable.GetString2(5228));
            this.imageList.Images.SetKeyName(13, Resources2.StringTable.GetString2(5244));
            // 
            // titlePanel
            // 
            this.titlePanel.aliType = CoreUI.AliType.Center;
            this.titlePanel.AllCon = null;
            this.titlePanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.titlePanel.BodyNoBackColor = false;
            this.titlePanel.Controls.Add(this.typeTree);
            this.titlePanel.direction = CoreUI.Direction.Top;
            this.titlePanel.Location = new Point(12, 14);
            this.titlePanel.Name = Resources2.StringTable.GetString2(5264);
            this.titlePanel.Size = new Size(528, 157);
            this.titlePanel.TabIndex = 4;
            this.titlePanel.TitleHeight = 25;
            this.titlePanel.TitleText = Resources2.StringTable.GetString2(5296);
            this.titlePanel.内容填充颜色 = Color.FromArgb(250, 250, 250);
            this.titlePanel.字体颜色 = Color.FromArgb(0, 0, 0);
            this.titlePanel.是否自动颜色 = false;
            this.titlePanel.标题填充颜色 = Color.FromArgb(230, 230, 230);
            this.titlePanel.边框颜色 = Color.FromArgb(180, 180, 180);
            // 
            // typeTree
            // 
            this.typeTree.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.typeTree.BackColor = Color.FromArgb(250, 250, 250);
            this.typeTree.BseSelectedNode = null;
            this.typeTree.CheckBoxes = true;
            this.typeTree.ImageIndex = 0;
            this.typeTree.ImageList = this.imageList;
            this.typeTree.Indent = 12;
            this.typeTree.ItemHeight = 22;
            this.typeTree.Location = new Point(0, 25);
            this.typeTree.Name = Resources2.StringTable.GetString2(5336);
            this.typeTree.SelectedImageIndex = 0;
            this.typeTree.ShowLines = false;
            this.typeTree.ShowPlusMinus = false;
            this.typeTree.ShowRootLines = false;
            this.typeTree.Size = new Size(528, 132);
            this.typeTree.TabIndex = 3;
            // 
            // coorPanel
            // 
            this.coorPanel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.coorPanel.BackColor = Color.FromArgb(250, 250, 250);
            this.coorPanel.ColorBK = Color.FromArgb(180, 180, 180);
            this.coorPanel.Controls.Add(this.btnCoor);
            this.coorPanel.Controls.Add(this.txtCoor);
            this.coorPanel.Controls.Add(this.lblCoor);
            this.coorPanel.Location = new Point(12, 169);
            this.coorPanel.Name = Resources2.StringTable.GetString2(5356);
            this.coorPanel.Size = new Size(528, 40);
            this.coorPanel.TabIndex = 5;
            // 
            // btnCoor
            // 
            this.btnCoor.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnCoor.Location = new Point(488, 8);
            this.btnCoor.Name = Resources2.StringTable.GetString2(3574);
            this.btnCoor.Size = new Size(35, 23);
            this.btnCoor.TabIndex = 2;
            this.btnCoor.Text = Resources2.StringTable.GetString2(5378);
            this.btnCoor.UseVisualStyleBackColor = true;
            this.btnCoor.Click += new EventHandler(this.btnCoor_Click);
            // 
            // txtCoor
            // 
            this.txtCoor.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtCoor.BackColor = Color.FromArgb(250, 250, 250);
            this.txtCoor.Location = new Point(61, 9);
            this.txtCoor.Name = Resources2.StringTable.GetString2(3604);
            this.txtCoor.ReadOnly = true;
            this.txtCoor.Size = new Size(422, 21);
            this.txtCoor.TabIndex = 1;
            // 
            // lblCoor
            // 
            this.lblCoor.AutoSize = true;
            this.lblCoor.Location = new Point(8, 13);
            this.lblCoor.Name = Resources2.StringTable.GetString2(3962);
            this.lblCoor.Size = new Size(47, 12);
            this.lblCoor.TabIndex = 0;
            this.lblCoor.Text = Resources2.StringTable.GetString2(5388);
            // 
            // chkKeepZ
            // 
            this.chkKeepZ.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.chkKeepZ.AutoSize = true;
            this.chkKeepZ.ForeColor = Color.Navy;
            this.chkKeepZ.Location = new Point(10, 8);
            this.chkKeepZ.Name = Resources2.StringTable.GetString2(5400);
            this.chkKeepZ.Size = new Size(372, 16);
            this.chkKeepZ.TabIndex = 6;
            this.chkKeepZ.Text = Resources2.StringTable.GetString2(5422);
            this.chkKeepZ.UseVisualStyleBackColor = true;
            this.chkKeepZ.CheckedChanged += new EventHandler(this.chkKeepZ_CheckedChanged);
            // 
            // keepZPanel
            // 
            this.keepZPanel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.keepZPanel.BackColor = Color.FromArgb(250, 250, 250);
            this.keepZPanel.ColorBK = Color.FromArgb(180, 180, 180);
            this.keepZPanel.Controls.Add(this.chkKeepZ);
            this.keepZPanel.Location = new Point(12, 208);
            this.keepZPanel.Name = Resources2.StringTable.GetString2(5486);
            this.keepZPanel.Size = new Size(528, 32);
            this.keepZPanel.TabIndex = 6;
            // 
            // chkCenter
            // 
            this.chkCenter.AutoSize = true;
            this.chkCenter.ForeColor = Color.Navy;
            this.chkCenter.Location = new Point(10, 8);
            this.chkCenter.Name = Resources2.StringTable.GetString2(5508);
            this.chkCenter.Size = new Size(504, 16);
            this.chkCenter.TabIndex = 7;
            this.chkCenter.Text = Resources2.StringTable.GetString2(5530);
            this.chkCenter.UseVisualStyleBackColor = true;
            // 
            // centerPanel
            // 
            this.centerPanel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.centerPanel.BackColor = Color.FromArgb(250, 250, 250);
            this.centerPanel.ColorBK = Color.FromArgb(180, 180, 180);
            this.centerPanel.Controls.Add(this.chkCenter);
            this.centerPanel.Location = new Point(12, 239);
            this.centerPanel.Name = Resources2.StringTable.GetString2(5628);
            this.centerPanel.Size = new Size(528, 32);
            this.centerPanel.TabIndex = 8;
            // 
            // OutShpForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(552, 336);
            this.Controls.Add(this.centerPanel);
            this.Controls.Add(this.keepZPanel);
            this.Controls.Add(this.coorPanel);
            this.Controls.Add(this.btnExport);
            this.Controls.Add(this.titlePanel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = Resources2.StringTable.GetString2(5650);
            this.ShowIcon = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = Resources2.StringTable.GetString2(5674);
            this.Load += new EventHandler(this.OutShpForm_Load);
            this.titlePanel.ResumeLayout(false);
            this.coorPanel.ResumeLayout(false);
            this.coorPanel.PerformLayout();
            this.keepZPanel.ResumeLayout(false);
            this.keepZPanel.PerformLayout();
            this.centerPanel.ResumeLayout(false);
            this.centerPanel.PerformLayout();
            this.ResumeLayout(false);
        }
        /// <summary>
        /// 转换提取查找的对象
        /// </summary>
        private void CollectObject(ObjDat a) {
            // Objects on layers that were not selected are ignored.
            if (this.typeNames.Where(t => t == a.en.Layer).Count() == 0) {
                return;
            }
            // Only one of the three branches can match, because each one tests a different
            // shpType; a match reads the object's vertices and fields and adds it to its type
            // group.
            if ((this.shpType == ValneBex.GisVer.GisType.点 || this.shpType == ValneBex.GisVer.GisType.点25D) && this.IsPointType(a.type.typeCAD)) {
                a.ReadVer_(false);
                a.ReadZD_(false);
                this.typeobj.Add(a);
            }
            if ((this.shpType == ValneBex.GisVer.GisType.线 || this.shpType == ValneBex.GisVer.GisType.线25D) && this.IsLineType(a.type.typeCAD)) {
                a.ReadVer_(false);
                a.ReadZD_(false);
                this.typeobj.Add(a);
            }
            if ((this.shpType == ValneBex.GisVer.GisType.面 || this.shpType == ValneBex.GisVer.GisType.面25D) && this.IsPolygonType(a.type.typeCAD)) {
                // Vertices are read first because closedness decides acceptance; open outlines are
                // skipped without their fields being read.
                a.ReadVer_(false);
                if (a.Version.isClosed) {
                    a.ReadZD_(false);
                    this.typeobj.Add(a);
                }
            }
        }
        private List<ValneBex.GisVer.VerObj> BuildPointObjs(ValneBex.GisVer.Lay l) {
            List<ValneBex.GisVer.VerObj> list = new List<ValneBex.GisVer.VerObj>();
            // Row numbers start at 1 and are passed before the increment, so the first object gets
            // row 1 for the %行自动排序% placeholder.
            int row = 1;
            foreach (ObjDat dat in this.objs) {
                List<string> outvequip = this.BuildFieldValues(dat, row);
                row++;
                // Because row is tested after the increment, the first progress message appears
                // after 99 objects and reads 100/N.
                if (row % 100 == 0) {
                    LanveRix.CadUtil.Exp.sel.OutMsg(string.Format("正在解析坐标{0}/{1}", row, this.objs.Count));
                }
                // With several vertices, a closed shape uses z质心最佳点 and an open one keeps its
                // first vertex. With a single vertex, the bounding-box centre is used when
                // chkCenter is checked, and the vertex itself otherwise.
                Point3d2 outvers = dat.Version.ps[0];
                if (dat.Version.ps.Count != 1) {
                    if (dat.Version.isClosed) {
                        outvers = dat.Version.z质心最佳点;
                    }
                } else if (this.chkCenter.Checked) {
                    outvers = dat.Version.box.CenV3d;
                } else {
                    outvers = dat.Version.ps[0];
                }
                ValneBex.GisVer.VerObj des = new ValneBex.GisVer.VerObj(l, outvers, outvequip.ToArray());
                list.Add(des);
            }
            return list;
        }
        private List<ValneBex.GisVer.VerObj> BuildPolygonObjs(ValneBex.GisVer.Lay l) {
            List<ValneBex.GisVer.VerObj> list = new List<ValneBex.GisVer.VerObj>();
            int row = 1;
            foreach (ObjDat dat in this.objs) {
                List<string> outvequip = this.BuildFieldValues(dat, row);
                row++;
                if (row % 100 == 0) {
                    LanveRix.CadUtil.Exp.sel.OutMsg(string.Format("正在解析坐标{0}/{1}", row, this.objs.Count));
                }
                // GetShpVers supplies the vertex lists as a list of lists, one inner list per
                // ring, for the polygon record.
                List<List<Point3d2>> outvers = dat.Version.GetShpVers();
                ValneBex.GisVer.VerObj des = new ValneBex.GisVer.VerObj(l, outvers, outvequip.ToArray());
                list.Add(des);
            }
            return list;
        }
        private List<ValneBex.GisVer.VerObj> BuildLineObjs(ValneBex.GisVer.Lay l) {
            List<ValneBex.GisVer.VerObj> list = new List<ValneBex.GisVer.VerObj>();
            int row = 1;
            foreach (ObjDat dat in this.objs) {
                List<string> outvequip = this.BuildFieldValues(dat, row);
                row++;
                if (row % 100 == 0) {
                    LanveRix.CadUtil.Exp.sel.OutMsg(string.Format("正在解析坐标{0}/{1}", row, this.objs.Count));
                }
                // The object's vertex list is passed to the record as-is.
                ValneBex.GisVer.VerObj des = new ValneBex.GisVer.VerObj(l, dat.Version.ps, outvequip.ToArray());
                list.Add(des);
            }
            return list;
        }
        /// <summary>
        /// Returns one string per zdDist entry, in the same order. At most one errDat per object is
        /// added to errs, and only when at least one field failed.
        /// </summary>
        private List<string> BuildFieldValues(ObjDat dat, int row) {
            List<string> outvs = new List<string>();
            errDat err = new errDat(dat);
            for (int i = 0; i < this.zdDist.Count; i++) {
                var item = this.zdDist[i];
                string aiType = item.value;
                // The row placeholder is substituted before the script runs. If the result is
                // empty, the raw template, without the row number, is run again.
                aiType = aiType.Replace("%行自动排序%", row.ToString());
                aiType = dat.Lab.RunScript(aiType, "", true, "属性提取错误");
                if (aiType == "") {
                    aiType = dat.Lab.RunScript(item.value, "", true, "属性提取错误");
                }
                double value = 0;
                bool isDouble = double.TryParse(aiType, out value);
                int c = 0;
                bool isInt = int.TryParse(aiType, out c);
                // A non-integer number is truncated, so "12.7" becomes 12 and counts as an
                // integer. Text such as "abc" leaves both c and value at 0.
                if (!isInt && isDouble) {
                    c = (int)value;
                    isInt = true;
                }
                string code = aiType;
                // An integer field writes c. For "abc" the field gets "0", and the error records
                // "abc", "0" and the field definition.
                if (item.type == ValneBex.GisVer.ZDType.整数) {
                    aiType = c.ToString();
                    if (!isInt) {
                        err.codeValues.Add(code);
                        err.outValues.Add(aiType);
                        err.zdNames.Add(item);
                    }
                } else if (item.type == ValneBex.GisVer.ZDType.浮点数) {
                    aiType = value.ToString();
                    if (!isDouble) {
                        err.codeValues.Add(code);
                        err.outValues.Add(aiType);
                        err.zdNames.Add(item);
                    }
                } else if (item.type == ValneBex.GisVer.ZDType.DoubleTime) {
                    aiType = CleanDateText(aiType);
                    DateTime outc;
                    if (DateTime.TryParse(aiType, out outc)) {
                        aiType = RalvoDor.SkyExtensions.get年月日(outc);
                    } else {
                        err.codeValues.Add(code);
                        err.outValues.Add(aiType);
                        err.zdNames.Add(item);
                    }
                }
                // Field types other than integer, float and date pass the script result through
                // unchanged.
                outvs.Add(aiType);
            }
            if (err.codeValues.Count != 0) {
                this.errs.Add(err);
            }
            return outvs;
        }
        /// <summary>
        /// Returns the text of each checked top-level node; these texts are what TypeOp.GetDatObjs
        /// matches against.
        /// </summary>
        private List<string> GetCheckedTypes() {
            List<string> names = new List<string>();
            for (int i = 0; i < this.typeTree.Nodes.Count; i++) {
                if (((TreeView)this.typeTree).Nodes[i].Checked) {
                    names.Add(this.typeTree.Nodes[i].Text);
                }
            }
            return names;
        }
        /// <summary>
        /// Collects the CASS field names of all objs without duplicates and swaps ";" for "；".
        /// </summary>
        private List<string> GetCassZdNames() {
            List<string> zdnames = new List<string>();
            foreach (var item in this.objs) {
                zdnames.AddRange(item.ExtendedData.GetZDnames_Cass());
            }
            zdnames = CoreSYS.LinqExp.Distinct<string, string>(zdnames, t => t).ToList();
            for (int i = 0; i < zdnames.Count; i++) {
                zdnames[i] = zdnames[i].Replace(@";", @"；");
            }
            return zdnames;
        }
        /// <summary>
        /// Collects the label names of all objs, removing duplicates after each object.
        /// </summary>
        private List<string> GetLabelNames() {
            List<string> zdnames = new List<string>();
            foreach (var item in this.objs) {
                foreach (var item1 in item.Lab.dats) {
                    zdnames.Add(item1.name);
                }
                zdnames = CoreSYS.LinqExp.Distinct<string, string>(zdnames, t => t).ToList();
            }
            return zdnames;
        }
        /// <summary>
        /// Collects the extended-data field names of all objs without duplicates, then prepends
        /// "坐标" and "地址", so the list starts with those two.
        /// </summary>
        private List<string> GetZdNames() {
            List<string> zdnames = new List<string>();
            foreach (var item in this.objs) {
                foreach (var item1 in item.ExtendedData.xdat) {
                    zdnames.Add(item1.ToZDNameString());
                }
                zdnames = CoreSYS.LinqExp.Distinct<string, string>(zdnames, t => t).ToList();
            }
            zdnames.Insert(0, "地址");
            zdnames.Insert(0, "坐标");
            return zdnames;
        }
        /// <summary>
        /// For each name, keeps the longest prefix whose GetBJLeng width is at most 10. A repeated
        /// prefix loses its last character and gets the first free counter. For example, two names
        /// both cut to "ABCDEFGHIJ" become "ABCDEFGHIJ" and "ABCDEFGHI1".
        /// </summary>
        public static List<string> ConvetShpZDnames(List<string> zds) {
            List<string> names = new List<string>();
            foreach (var item in zds) {
                string s = "";
                for (int i = 0; i < item.Length; i++) {
                    string ds = s + item[i];
                    if (CoreSYS.BoxSelector.GetBJLeng(ds) > 10) {
                        break;
                    }
                    s = ds;
                }
                if (names.Where(t => t == s).Count() == 0) {
                    names.Add(s);
                } else {
                    s = s.Substring(0, s.Length - 1);
                    int c = 1;
                    while (true) {
                        string tt = s + c;
                        if (names.Where(t => t == tt).Count() == 0) {
                            names.Add(tt);
                            break;
                        }
                        c++;
                    }
                }
            }
            return names;
        }
        /// <summary>
        /// Groups objects by CAD type: Add appends to the matching group or starts a new one. A
        /// group is returned by GetDatObjs only when its ToString text appears exactly once in the
        /// given list.
        /// </summary>
        public class TypeOp {
            public List<TypeTJ> objType;
            public int Count {
                get {
                    int count = 0;
                    foreach (TypeTJ item in objType) {
                        count += item.objs.Count;
                    }
                    return count;
                }
            }
            public TypeOp() {
                objType = new List<TypeTJ>();
            }
            public List<ObjDat> GetDatObjs(List<string> name) {
                List<ObjDat> list = new List<ObjDat>();
                foreach (TypeTJ item in objType) {
                    if (name.Where(t => t == item.ToString()).Count() == 1) {
                        list.AddRange(item.objs);
                    }
                }
                return list;
            }
            public void Add(ObjDat obj) {
                foreach (TypeTJ item in objType) {
                    if (item.cadType == obj.type.typeCAD) {
                        item.objs.Add(obj);
                        return;
                    }
                }
                objType.Add(new TypeTJ(obj));
            }
        }
        /// <summary>
        /// One group of objects sharing a CAD type, always seeded with the object that created it.
        /// ToString combines the type's display name with the current object count.
        /// </summary>
        public class TypeTJ {
            public CadObjType cadType;
            public List<ObjDat> objs;
            public override string ToString() {
                return ObjType.TypeForCn(cadType) + Resources2.StringTable.GetString2(2626) + objs.Count.ToString() + Resources2.StringTable.GetString2(64950);
            }
            public TypeTJ(ObjDat obj) {
                objs = new List<ObjDat>();
                cadType = obj.type.typeCAD;
                objs.Add(obj);
            }
        }
        public partial class errDat {
            /// <summary>
            /// zdNames, codeValues and outValues are parallel lists: index i describes one failed
            /// field, giving its definition, the script result and the value actually written.
            /// GetNode turns each entry into a child node with three detail nodes beneath it.
            /// </summary>
            public ObjDat obj;
            public List<ShpConvert> zdNames;
            public List<string> codeValues;
            public List<string> outValues;
            public errDat(ObjDat obj) {
                this.obj = obj;
                this.zdNames = new List<ShpConvert>();
                this.codeValues = new List<string>();
                this.outValues = new List<string>();
            }
            public NodeItem GetNode() {
                NodeItem root = new NodeItem(obj, null, true);
                for (int i = 0; i < zdNames.Count; i++) {
                    object[] args = new object[] { zdNames[i].name, zdNames[i].type.ToString(), codeValues[i], outValues[i], zdNames[i].value };
                    NodeItem node = new NodeItem(obj, root, string.Format(Resources2.StringTable.GetString2(64958), args), true);
                    new NodeItem(obj, node, string.Format(Resources2.StringTable.GetString2(64992), args), true);
                    new NodeItem(obj, node, string.Format(Resources2.StringTable.GetString2(65016), args), true);
                    new NodeItem(obj, node, string.Format(Resources2.StringTable.GetString2(65044), args), true);
                }
                return root;
            }
        }
    }
}
