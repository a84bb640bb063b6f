/*
 * A WinForms user control for editing a fraction-style annotation setup: text styles for the upper
 * (分子) and lower (分母) parts, a dividing-line panel, an anchor panel, and one spacing text box for
 * each part. ApplyOperation fills the child controls' option lists from an operation object,
 * LoadConfig copies an existing MoveZJ2Config into the controls, IsInputValid checks them, and
 * BuildConfig reads them back into a new MoveZJ2Config. BuildConfig does not validate, so
 * IsInputValid is the check that guards it. The static helpers further down each cast their object
 * arguments to a concrete type and forward one call or property assignment. InitializeComponent
 * builds the layout: a split container with the style editors and spacing boxes on the left and
 * the anchor and dividing-line panels on the right.
 */
namespace FractionEditor{internal partial class CuttingConfigEditor2:System.Windows.Forms.UserControl{private System.ComponentModel.IContainer components;public System.Windows.Forms.TextBox DenominatorSpacingBox;public System.Windows.Forms.Label DenominatorLabel;public System.Windows.Forms.TextBox NumeratorSpacingBox;public System.Windows.Forms.Label NumeratorLabel;private CuttingConfigUI2.CuttingLinePanel cuttingLinePanel;private AnnotationControls.TextStyleSettingsControl denominatorStyleControl;private AnnotationControls.TextStyleSettingsControl numeratorStyleControl;private System.Windows.Forms.SplitContainer splitContainer;private CuttingAnchorUi.AnchorSettingsPanel anchorPanel;public CuttingConfigEditor2(){InitializeComponent();}
/// <summary>
/// Both style editors are bound before the anchor panel is refreshed, so their annotation combo
/// boxes have already gone through PopulateOptionLists when they are handed to RefreshLayers. The
/// dividing-line panel fills its lists without the operation.
/// </summary>
public void ApplyOperation(RalvoDor._3输出.导航.MapForm.zdCachOp operation){BindOperation(numeratorStyleControl,operation);BindOperation(denominatorStyleControl,operation);cuttingLinePanel.PopulateLists();anchorPanel.RefreshLayers(operation,new System.Windows.Forms.ComboBox[]{numeratorStyleControl.annotationCombo,denominatorStyleControl.annotationCombo});}
/// <summary>
/// Checks run in a fixed order and stop at the first failure: upper style, lower style, dividing
/// line, anchor, then the two spacing boxes. A later check is never reached once an earlier one
/// fails, so any feedback it would give does not appear. The result is true only when all six
/// checks pass.
/// </summary>
public bool IsInputValid(){if(!numeratorStyleControl.ValidateInput())return false;if(!IsEditorValid(denominatorStyleControl))return false;if(!cuttingLinePanel.IsInputValid())return false;if(!anchorPanel.Validate())return false;if(!CoreSYS.BoxSelector.con是否为小数(NumeratorSpacingBox))return false;if(!CoreSYS.BoxSelector.con是否为小数(DenominatorSpacingBox))return false;return true;}
/// <summary>
/// A new config is built on every call, and every field it sets is read from the current control
/// state. The results of double.TryParse are ignored, so text that does not parse leaves the
/// spacing at 0. For example, "1.5" gives 1.5 and "abc" gives 0. Parsing uses the current culture.
/// The panel results come back as object and are cast here, so a panel that returns another type
/// throws InvalidCastException.
/// </summary>
public TDQQ.s9.ZDTConfig.MoveZJ2Config BuildConfig(){TDQQ.s9.ZDTConfig.MoveZJ2Config config=new TDQQ.s9.ZDTConfig.MoveZJ2Config();config.注记.分子=numeratorStyleControl.GetStyleConfig();config.注记.分母=denominatorStyleControl.GetStyleConfig();config.注记.分数线=(LanriNex.CADBase.Tool.ZJDraw.CuttingConf.ZJ_lineConfig)GetFractionLineConfig(cuttingLinePanel);config.定位=(LanriNex.CADBase.Tool.ZJDraw.CuttingConf.AnchorConfig)GetAnchorConfig(anchorPanel);double.TryParse((string)GetControlText(NumeratorSpacingBox),out config.注记.分子间隔);double.TryParse((string)GetControlText(DenominatorSpacingBox),out config.注记.分母间隔);return config;}
/// <summary>
/// This mirrors BuildConfig field by field. The spacings are written with ToString() in the current
/// culture, so a value such as 2.5 becomes "2.5" and reads back through BuildConfig's TryParse as
/// 2.5 when the culture is the same. A null config throws NullReferenceException on the first
/// member access.
/// </summary>
public void LoadConfig(TDQQ.s9.ZDTConfig.MoveZJ2Config config){numeratorStyleControl.ApplyStyleConfig(config.注记.分子);SetDenominatorStyle(denominatorStyleControl,config.注记.分母);cuttingLinePanel.ApplyConfig(config.注记.分数线);anchorPanel.ApplyConfig(config.定位);SetControlText(NumeratorSpacingBox,config.注记.分子间隔.ToString());DenominatorSpacingBox.Text=config.注记.分母间隔.ToString();}
/// <summary>
/// The components container is disposed only on an explicit Dispose (disposing true) and only when
/// it is non-null. The child controls are disposed by the base Control.Dispose through the Controls
/// collection.
/// </summary>
protected override void Dispose(bool disposing){if(disposing&&components!=null){DisposeObject(components);}base.Dispose(disposing);}
/// <summary>
/// Layout is suspended on both split panels, the container and this control before any properties
/// are set, and resumed in reverse at the end, so one layout pass replaces many. Control names and
/// label texts are looked up by number in Resources2.StringTable, and both spacing labels use the
/// same entry. cuttingLinePanel and denominatorStyleControl share the point (0,214) but sit in
/// different panels, Panel2 and Panel1. The Top|Left|Right anchors make the boxes and panels
/// stretch with their panel's width. SplitterDistance 356 makes the left panel 356 of the 749
/// pixels wide.
/// </summary>
private void InitializeComponent(){DenominatorSpacingBox=(new System.Windows.Forms.TextBox());DenominatorLabel=(new System.Windows.Forms.Label());NumeratorSpacingBox=(new System.Windows.Forms.TextBox());NumeratorLabel=(new System.Windows.Forms.Label());cuttingLinePanel=(new CuttingConfigUI2.CuttingLinePanel());denominatorStyleControl=(new AnnotationControls.TextStyleSettingsControl());numeratorStyleControl=(new AnnotationControls.TextStyleSettingsControl());splitContainer=(new System.Windows.Forms.SplitContainer());anchorPanel=(new CuttingAnchorUi.AnchorSettingsPanel());splitContainer.Panel1.SuspendLayout();splitContainer.Panel2.SuspendLayout();splitContainer.SuspendLayout();SuspendControlLayout(this);DenominatorSpacingBox.Anchor=System.Windows.Forms.AnchorStyles.Top|System.Windows.Forms.AnchorStyles.Left|System.Windows.Forms.AnchorStyles.Right;DenominatorSpacingBox.BackColor=GetWhiteColor();SetControlLocation(DenominatorSpacingBox,new System.Drawing.Point(79,374));SetControlName(DenominatorSpacingBox,Resources2.StringTable.GetString2(3604));SetControlSize(DenominatorSpacingBox,new System.Drawing.Size(261,21));DenominatorSpacingBox.TabIndex=85;DenominatorLabel.AutoSize=true;DenominatorLabel.BackColor=(System.Drawing.Color.FromArgb(250,250,250));SetControlLocation(DenominatorLabel,new System.Drawing.Point(2,377));DenominatorLabel.Name=Resources2.StringTable.GetString2(3962);DenominatorLabel.Size=(new System.Drawing.Size(77,12));DenominatorLabel.TabIndex=84;DenominatorLabel.Text=Resources2.StringTable.GetString2(58516);NumeratorSpacingBox.Anchor=System.Windows.Forms.AnchorStyles.Top|System.Windows.Forms.AnchorStyles.Left|System.Windows.Forms.AnchorStyles.Right;SetControlBackColor(NumeratorSpacingBox,GetWhiteColor());NumeratorSpacingBox.Location=(new System.Drawing.Point(79,161));NumeratorSpacingBox.Name=Resources2.StringTable.GetString2(11342);NumeratorSpacingBox.Size=new System.Drawing.Size(261,21);NumeratorSpacingBox.TabIndex=83;SetControlAutoSize(NumeratorLabel,true);NumeratorLabel.BackColor=(System.Drawing.Color.FromArgb(250,250,250));NumeratorLabel.Location=(new System.Drawing.Point(7,165));SetControlName(NumeratorLabel,Resources2.StringTable.GetString2(17220));SetControlSize(NumeratorLabel,new System.Drawing.Size(77,12));SetControlTabIndex(NumeratorLabel,82);NumeratorLabel.Text=Resources2.StringTable.GetString2(58516);SetControlAnchor(cuttingLinePanel,System.Windows.Forms.AnchorStyles.Top|System.Windows.Forms.AnchorStyles.Left|System.Windows.Forms.AnchorStyles.Right);cuttingLinePanel.Location=(new System.Drawing.Point(0,214));SetControlName(cuttingLinePanel,Resources2.StringTable.GetString2(58532));cuttingLinePanel.Size=new System.Drawing.Size(389,187);cuttingLinePanel.TabIndex=81;SetControlAnchor(denominatorStyleControl,System.Windows.Forms.AnchorStyles.Top|System.Windows.Forms.AnchorStyles.Left|System.Windows.Forms.AnchorStyles.Right);SetControlLocation(denominatorStyleControl,new System.Drawing.Point(0,214));denominatorStyleControl.Name=Resources2.StringTable.GetString2(58572);denominatorStyleControl.Size=new System.Drawing.Size(349,187);SetControlTabIndex(denominatorStyleControl,80);SetEditorLabel(denominatorStyleControl,Resources2.StringTable.GetString2(49834));numeratorStyleControl.Anchor=System.Windows.Forms.AnchorStyles.Top|System.Windows.Forms.AnchorStyles.Left|System.Windows.Forms.AnchorStyles.Right;SetControlLocation(numeratorStyleControl,new System.Drawing.Point(0,0));numeratorStyleControl.Name=Resources2.StringTable.GetString2(57360);SetControlSize(numeratorStyleControl,new System.Drawing.Size(349,203));numeratorStyleControl.TabIndex=79;SetEditorLabel(numeratorStyleControl,Resources2.StringTable.GetString2(49816));splitContainer.Dock=System.Windows.Forms.DockStyle.Fill;splitContainer.Location=(new System.Drawing.Point(0,0));splitContainer.Name=Resources2.StringTable.GetString2(13572);splitContainer.Panel1.Controls.Add(DenominatorSpacingBox);((System.Windows.Forms.Control.ControlCollection)GetControlCollection(splitContainer.Panel1)).Add(DenominatorLabel);splitContainer.Panel1.Controls.Add(NumeratorSpacingBox);splitContainer.Panel1.Controls.Add(NumeratorLabel);AddControl(GetControlCollection(splitContainer.Panel1),numeratorStyleControl);((System.Windows.Forms.Control.ControlCollection)GetControlCollection(splitContainer.Panel1)).Add(denominatorStyleControl);((System.Windows.Forms.Control)GetPanel2(splitContainer)).Controls.Add(anchorPanel);((System.Windows.Forms.Control.ControlCollection)GetControlCollection(splitContainer.Panel2)).Add(cuttingLinePanel);SetControlSize(splitContainer,new System.Drawing.Size(749,529));SetSplitterDistance(splitContainer,356);splitContainer.TabIndex=90;anchorPanel.Anchor=System.Windows.Forms.AnchorStyles.Top|System.Windows.Forms.AnchorStyles.Left|System.Windows.Forms.AnchorStyles.Right;anchorPanel.Location=(new System.Drawing.Point(0,0));anchorPanel.Name=Resources2.StringTable.GetString2(54338);SetControlSize(anchorPanel,new System.Drawing.Size(389,203));SetControlTabIndex(anchorPanel,90);this.AutoScaleDimensions=new System.Drawing.SizeF(6f,12f);SetAutoScaleMode(this,System.Windows.Forms.AutoScaleMode.Font);this.AutoScroll=true;((System.Windows.Forms.Control.ControlCollection)GetFormControls(this)).Add(splitContainer);SetFormName(this,Resources2.StringTable.GetString2(58682));this.Size=new System.Drawing.Size(749,529);((System.Windows.Forms.Control)GetPanel1(splitContainer)).ResumeLayout(false);((System.Windows.Forms.Control)GetPanel1(splitContainer)).PerformLayout();splitContainer.Panel2.ResumeLayout(false);ResumeControlLayout(splitContainer,false);this.ResumeLayout(false);}
/// <summary>
/// This runs once for the type before its first use; InitializeStatics has an empty body, so no
/// static state is set here.
/// </summary>
static CuttingConfigEditor2(){InitializeStatics();}
/// <summary>
/// Both arguments are cast, so an editor that is not a TextStyleSettingsControl, or an operation of
/// another type, throws InvalidCastException.
/// </summary>
internal static void BindOperation(object editor,object operation){((AnnotationControls.TextStyleSettingsControl)editor).PopulateOptionLists((RalvoDor._3输出.导航.MapForm.zdCachOp)operation);}
/// <summary>
/// Forwards to the editor's own validation; IsInputValid uses this for the lower style and calls
/// ValidateInput directly for the upper one.
/// </summary>
internal static bool IsEditorValid(object editor){return((AnnotationControls.TextStyleSettingsControl)editor).ValidateInput();}
/// <summary>
/// Returns object, so BuildConfig casts the result to ZJ_lineConfig.
/// </summary>
internal static object GetFractionLineConfig(object panel){return((CuttingConfigUI2.CuttingLinePanel)panel).GetConfig();}
/// <summary>
/// Returns object, so BuildConfig casts the result to AnchorConfig before storing it in 定位.
/// </summary>
internal static object GetAnchorConfig(object panel){return((CuttingAnchorUi.AnchorSettingsPanel)panel).BuildConfig();}
/// <summary>
/// Text comes back boxed as object, and BuildConfig casts it back to string before parsing.
/// </summary>
internal static object GetControlText(object control){return((System.Windows.Forms.Control)control).Text;}
/// <summary>
/// The style is cast to LanriNex.TextStyleConfig, so LoadConfig's 分母 value must be of that type.
/// </summary>
internal static void SetDenominatorStyle(object editor,object style){((AnnotationControls.TextStyleSettingsControl)editor).ApplyStyleConfig((LanriNex.TextStyleConfig)style);}
/// <summary>
/// The text is cast to string, so passing any other non-null type throws InvalidCastException.
/// </summary>
internal static void SetControlText(object control,object text){((System.Windows.Forms.Control)control).Text=(string)text;}
/// <summary>
/// The target must implement IDisposable, or the cast throws.
/// </summary>
internal static void DisposeObject(object target){((System.IDisposable)target).Dispose();}
internal static void SuspendControlLayout(object control){((System.Windows.Forms.Control)control).SuspendLayout();}
/// <summary>
/// InitializeComponent uses this for the spacing boxes, while the labels get an explicit near-white
/// ARGB color of 250,250,250.
/// </summary>
internal static System.Drawing.Color GetWhiteColor(){return System.Drawing.Color.White;}
internal static void SetControlLocation(object control,System.Drawing.Point location){((System.Windows.Forms.Control)control).Location=location;}
/// <summary>
/// Same body as SetFormName; both set Control.Name from a string.
/// </summary>
internal static void SetControlName(object control,object name){((System.Windows.Forms.Control)control).Name=(string)name;}
internal static void SetControlSize(object control,System.Drawing.Size size){((System.Windows.Forms.Control)control).Size=size;}
internal static void SetControlBackColor(object control,System.Drawing.Color color){((System.Windows.Forms.Control)control).BackColor=color;}
internal static void SetControlAutoSize(object control,bool autoSize){((System.Windows.Forms.Control)control).AutoSize=autoSize;}
internal static void SetControlTabIndex(object control,int tabIndex){((System.Windows.Forms.Control)control).TabIndex=tabIndex;}
internal static void SetControlAnchor(object control,System.Windows.Forms.AnchorStyles anchor){((System.Windows.Forms.Control)control).Anchor=anchor;}
/// <summary>
/// Sets the heading text shown by a style editor; InitializeComponent gives each part its own
/// string table entry.
/// </summary>
internal static void SetEditorLabel(object editor,object title){((AnnotationControls.TextStyleSettingsControl)editor).SetTitleText((string)title);}
/// <summary>
/// Returns the live ControlCollection, so adding to the result changes the control's children.
/// </summary>
internal static object GetControlCollection(object control){return((System.Windows.Forms.Control)control).Controls;}
/// <summary>
/// Both arguments are cast, so the collection must be a ControlCollection and the item a Control.
/// </summary>
internal static void AddControl(object collection,object control){((System.Windows.Forms.Control.ControlCollection)collection).Add((System.Windows.Forms.Control)control);}
/// <summary>
/// Together with GetPanel1, this gives InitializeComponent access to the two SplitterPanels as
/// plain objects.
/// </summary>
internal static object GetPanel2(object container){return((System.Windows.Forms.SplitContainer)container).Panel2;}
/// <summary>
/// The distance is measured in pixels from the left edge, because the split container uses the
/// default vertical orientation.
/// </summary>
internal static void SetSplitterDistance(object container,int distance){((System.Windows.Forms.SplitContainer)container).SplitterDistance=distance;}
/// <summary>
/// The cast to ContainerControl works for this UserControl because UserControl derives from
/// ContainerControl.
/// </summary>
internal static void SetAutoScaleMode(object control,System.Windows.Forms.AutoScaleMode mode){((System.Windows.Forms.ContainerControl)control).AutoScaleMode=mode;}
/// <summary>
/// Identical to GetControlCollection; InitializeComponent uses it for this control's own children.
/// </summary>
internal static object GetFormControls(object control){return((System.Windows.Forms.Control)control).Controls;}
internal static void SetFormName(object control,object name){((System.Windows.Forms.Control)control).Name=(string)name;}
internal static object GetPanel1(object container){return((System.Windows.Forms.SplitContainer)container).Panel1;}
/// <summary>
/// Passing false resumes layout without forcing an immediate pass; InitializeComponent calls
/// PerformLayout separately only for Panel1.
/// </summary>
internal static void ResumeControlLayout(object control,bool performLayout){((System.Windows.Forms.Control)control).ResumeLayout(performLayout);}
/// <summary>
/// The body is empty, so the static constructor sets no state.
/// </summary>
internal static void InitializeStatics(){}}}
