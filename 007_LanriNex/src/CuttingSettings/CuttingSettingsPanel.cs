/*
 * A user control that edits one style configuration: a nested anchor panel supplies its own
 * sub-configuration, and check boxes switch hatch fill, colour, line width, line type and deletion
 * on or off, each with its own inputs. A caller fills the drop-down lists with FillOptionLists,
 * loads an existing configuration with ApplyStyleConfig, and on confirm calls ValidateInput and
 * then BuildStyleConfig to read the controls back. Every check-box change runs UpdateVisibility,
 * so which inputs are shown depends only on the current check states.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CuttingSettings
{
    internal class CuttingSettingsPanel : System.Windows.Forms.UserControl
    {
        private IContainer components;
        private CuttingAnchorUi.AnchorSettingsPanel anchorPanel;
        private CoreUI.SkyTitlePanel headerPanel;
        private CoreUI.SkyPanel colorPanel;
        private ComboBox colorComboBox;
        private CoreUI.SkyPanel lineWidthPanel;
        private CoreUI.SkyPanel lineTypePanel;
        private ComboBox lineTypeComboBox;
        /// <summary>
        /// Gates colorComboBox, both in UpdateVisibility and in ValidateInput; LwCB and LineTypeCB
        /// do the same for their own inputs.
        /// </summary>
        private CheckBox ColorCB;
        private CoreUI.SkyTitlePanel hatchPanel;
        private CheckBox HatchCB;
        private Button hatchDefaultButton;
        private ComboBox hatchColorComboBox;
        private Label hatchColorLabel;
        private TextBox hatchScaleTextBox;
        private Label hatchScaleLabel;
        private TextBox hatchAngleTextBox;
        private Label hatchAngleLabel;
        private ComboBox hatchTypeComboBox;
        private Label hatchTypeLabel;
        private Label hatchNameLabel;
        private ComboBox hatchNameComboBox;
        private CheckBox LwCB;
        private CheckBox LineTypeCB;
        private TextBox lineWidthTextBox;
        private CoreUI.SkyPanel deletePanel;
        /// <summary>
        /// When checked, hides the hatch, colour, line width and line type panels as a group.
        /// </summary>
        private CheckBox DeleteCB;
        /// <summary>
        /// No change handler; it sits inside hatchPanel, so it is hidden whenever that panel is.
        /// </summary>
        private CheckBox NoCloseBox;

        /// <summary>
        /// Lists start empty; FillOptionLists must run before a user can pick from the colour, type
        /// and line type boxes.
        /// </summary>
        public CuttingSettingsPanel( )
        {
            InitializeComponent( );
        }

        /// <summary>
        /// 填充各下拉框的可选项
        /// </summary>
        /// <param name="cache"></param>
        public void FillOptionLists(RalvoDor._3输出.导航.MapForm.zdCachOp cache)
        {
            // Items.AddRange below appends rather than replaces, so a second call lists every
            // entry twice.
            this.anchorPanel.RefreshLayers(cache, new ComboBox[0]);
            this.hatchColorComboBox.Items.AddRange(CoreSYS.enumOp.EnumToListForString<LanriNex.CADColor>(LanriNex.CADColor.绿).ToArray());
            this.hatchTypeComboBox.Items.AddRange(CoreSYS.enumOp.EnumToListForString<LanriNex.Engine.CadDatOp.HatchType>(LanriNex.Engine.CadDatOp.HatchType.预定义).ToArray());
            this.lineTypeComboBox.Items.AddRange(LanveRix.CadUtil.TabOps.line.Names);
            this.colorComboBox.Items.AddRange(CoreSYS.enumOp.EnumToListForString<LanriNex.CADColor>(LanriNex.CADColor.绿).ToArray());
        }

        /// <summary>
        /// Panel visibility depends on DeleteCB alone, while each input's own visibility depends on
        /// its check box; a hidden panel hides its children regardless, so with DeleteCB checked
        /// nothing under it shows.
        /// </summary>
        private void UpdateVisibility( )
        {
            this.hatchPanel.Visible = !this.DeleteCB.Checked;
            this.colorPanel.Visible = !this.DeleteCB.Checked;
            this.lineWidthPanel.Visible = !this.DeleteCB.Checked;
            this.lineTypePanel.Visible = !this.DeleteCB.Checked;
            // hatchDefaultButton and NoCloseBox are not toggled here and follow hatchPanel only.
            this.hatchColorLabel.Visible = this.HatchCB.Checked;
            this.hatchTypeLabel.Visible = this.HatchCB.Checked;
            this.hatchNameLabel.Visible = this.HatchCB.Checked;
            this.hatchAngleLabel.Visible = this.HatchCB.Checked;
            this.hatchScaleLabel.Visible = this.HatchCB.Checked;
            this.hatchColorComboBox.Visible = this.HatchCB.Checked;
            this.hatchTypeComboBox.Visible = this.HatchCB.Checked;
            this.hatchNameComboBox.Visible = this.HatchCB.Checked;
            this.hatchAngleTextBox.Visible = this.HatchCB.Checked;
            this.hatchScaleTextBox.Visible = this.HatchCB.Checked;
            this.colorComboBox.Visible = this.ColorCB.Checked;
            this.lineWidthTextBox.Visible = this.LwCB.Checked;
            this.lineTypeComboBox.Visible = this.LineTypeCB.Checked;
        }

        /// <summary>
        /// 检查界面输入是否有效
        /// </summary>
        /// <returns></returns>
        public bool ValidateInput( )
        {
            // Checks run in order and stop at the first failure, so later inputs are not examined
            // once one fails.
            if (!this.anchorPanel.Validate())
            {
                return false;
            }
            // Only the hatch colour and hatch type boxes are checked; hatch name, angle, scale and
            // line width are not, and bad numbers are handled later by TryParse.
            if (this.HatchCB.Checked)
            {
                if (!CoreSYS.BoxSelector.isBoxSel(this.hatchColorComboBox, true))
                {
                    return false;
                }
                if (!CoreSYS.BoxSelector.isBoxSel(this.hatchTypeComboBox, true))
                {
                    return false;
                }
            }
            if (this.ColorCB.Checked && !CoreSYS.BoxSelector.isBoxSel(this.colorComboBox, true))
            {
                return false;
            }
            if (this.LineTypeCB.Checked && !CoreSYS.BoxSelector.isBoxSel(this.lineTypeComboBox, true))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 从界面取得切边样式
        /// </summary>
        /// <returns></returns>
        public LanriNex.CADBase.Tool.ZJDraw.CuttingMoveConf.CurStyleConfig BuildStyleConfig( )
        {
            // Every control is read whatever its check state, so unchecked options still carry
            // their last shown values.
            LanriNex.CADBase.Tool.ZJDraw.CuttingMoveConf.CurStyleConfig zjZhiling = new LanriNex.CADBase.Tool.ZJDraw.CuttingMoveConf.CurStyleConfig();
            zjZhiling.定位 = this.anchorPanel.BuildConfig();
            zjZhiling.cur.isTC = this.HatchCB.Checked;
            zjZhiling.cur.tc_col = this.hatchColorComboBox.Text;
            zjZhiling.cur.tc_htype = this.hatchTypeComboBox.Text;
            zjZhiling.cur.tc_name = this.hatchNameComboBox.Text;
            // TryParse writes 0 on failure and uses the current culture, so "abc" or an empty box
            // gives an angle of 0, and "1,5" parses differently by locale.
            double.TryParse(this.hatchAngleTextBox.Text, out zjZhiling.cur.tc_angle);
            double.TryParse(this.hatchScaleTextBox.Text, out zjZhiling.cur.tc_zoom);
            zjZhiling.cur.isColor = this.ColorCB.Checked;
            zjZhiling.cur.ColorName = this.colorComboBox.Text;
            zjZhiling.cur.isLineWidth = this.LwCB.Checked;
            double.TryParse(this.lineWidthTextBox.Text, out zjZhiling.cur.LineWidth);
            zjZhiling.cur.isLineType = this.LineTypeCB.Checked;
            zjZhiling.cur.LineType = this.lineTypeComboBox.Text;
            zjZhiling.cur.isDelete = this.DeleteCB.Checked;
            zjZhiling.cur.isDelete_NoClose = this.NoCloseBox.Checked;
            return zjZhiling;
        }

        /// <summary>
        /// 将现有的切边样式设置到界面
        /// </summary>
        /// <param name="config"></param>
        public void ApplyStyleConfig(LanriNex.CADBase.Tool.ZJDraw.CuttingMoveConf.CurStyleConfig config)
        {
            // Setting Checked below fires CheckedChanged only when the value changes, so
            // visibility may not yet match the loaded state.
            this.anchorPanel.ApplyConfig(config.定位);
            this.HatchCB.Checked = config.cur.isTC;
            this.hatchColorComboBox.Text = config.cur.tc_col;
            this.hatchTypeComboBox.Text = config.cur.tc_htype;
            this.hatchNameComboBox.Text = config.cur.tc_name;
            // ToString uses the current culture, matching the TryParse calls in BuildStyleConfig
            // so a value round-trips on the same machine.
            this.hatchAngleTextBox.Text = config.cur.tc_angle.ToString();
            this.hatchScaleTextBox.Text = config.cur.tc_zoom.ToString();
            this.ColorCB.Checked = config.cur.isColor;
            this.colorComboBox.Text = config.cur.ColorName;
            this.LwCB.Checked = config.cur.isLineWidth;
            this.lineWidthTextBox.Text = config.cur.LineWidth.ToString();
            this.LineTypeCB.Checked = config.cur.isLineType;
            this.lineTypeComboBox.Text = config.cur.LineType;
            this.DeleteCB.Checked = config.cur.isDelete;
            this.NoCloseBox.Checked = config.cur.isDelete_NoClose;
            // Needed because the check-box handlers do not fire when a loaded flag equals the
            // current one; this makes the shown inputs match the configuration.
            this.UpdateVisibility();
        }

        /// <summary>
        /// 恢复填充的默认参数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void hatchDefaultButton_Click(object sender, EventArgs e)
        {
            // Restores the five hatch inputs only; HatchCB is left as it is, so the defaults may
            // stay hidden. The name default uses the same string as the second preset item in
            // hatchNameComboBox.
            this.hatchColorComboBox.Text = Resources2.StringTable.GetString2(54090);
            this.hatchTypeComboBox.Text = Resources2.StringTable.GetString2(54096);
            this.hatchNameComboBox.Text = Resources2.StringTable.GetString2(54106);
            this.hatchAngleTextBox.Text = Resources2.StringTable.GetString2(9912);
            this.hatchScaleTextBox.Text = Resources2.StringTable.GetString2(54122);
        }

        /// <summary>
        /// All five check-box handlers only recompute visibility; none changes values.
        /// </summary>
        private void DeleteCB_CheckedChanged(object sender, EventArgs e)
        {
            this.UpdateVisibility();
        }

        private void HatchCB_CheckedChanged(object sender, EventArgs e)
        {
            this.UpdateVisibility();
        }

        private void ColorCB_CheckedChanged(object sender, EventArgs e)
        {
            this.UpdateVisibility();
        }

        private void LwCB_CheckedChanged(object sender, EventArgs e)
        {
            this.UpdateVisibility();
        }

        private void LineTypeCB_CheckedChanged(object sender, EventArgs e)
        {
            this.UpdateVisibility();
        }

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // components is disposed only on explicit disposal; base.Dispose then releases the
            // child controls added in InitializeComponent.
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent( )
        {
            this.headerPanel = new CoreUI.SkyTitlePanel();
            this.colorPanel = new CoreUI.SkyPanel();
            this.ColorCB = new System.Windows.Forms.CheckBox();
            this.colorComboBox = new System.Windows.Forms.ComboBox();
            this.lineWidthPanel = new CoreUI.SkyPanel();
            this.lineWidthTextBox = new System.Windows.Forms.TextBox();
            this.LwCB = new System.Windows.Forms.CheckBox();
            this.lineTypePanel = new CoreUI.SkyPanel();
            this.LineTypeCB = new System.Windows.Forms.CheckBox();
            this.lineTypeComboBox = new System.Windows.Forms.ComboBox();
            this.hatchPanel = new CoreUI.SkyTitlePanel();
            this.NoCloseBox = new System.Windows.Forms.CheckBox();
            this.HatchCB = new System.Windows.Forms.CheckBox();
            this.hatchDefaultButton = new System.Windows.Forms.Button();
            this.hatchColorComboBox = new System.Windows.Forms.ComboBox();
            this.hatchColorLabel = new System.Windows.Forms.Label();
            this.hatchScaleTextBox = new System.Windows.Forms.TextBox();
            this.hatchScaleLabel = new System.Windows.Forms.Label();
            this.hatchAngleTextBox = new System.Windows.Forms.TextBox();
            this.hatchAngleLabel = new System.Windows.Forms.Label();
            this.hatchTypeComboBox = new System.Windows.Forms.ComboBox();
            this.hatchTypeLabel = new System.Windows.Forms.Label();
            this.hatchNameLabel = new System.Windows.Forms.Label();
            this.hatchNameComboBox = new System.Windows.Forms.ComboBox();
            this.deletePanel = new CoreUI.SkyPanel();
            this.DeleteCB = new System.Windows.Forms.CheckBox();
            this.anchorPanel = new CuttingAnchorUi.AnchorSettingsPanel();
            this.colorPanel.SuspendLayout();
            this.lineWidthPanel.SuspendLayout();
            this.lineTypePanel.SuspendLayout();
            this.hatchPanel.SuspendLayout();
            this.deletePanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // headerPanel
            // 
            this.headerPanel.aliType = CoreUI.AliType.下或右;
            this.headerPanel.AllCon = null;
            this.headerPanel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.headerPanel.BodyNoBackColor = false;
            this.headerPanel.direction = CoreUI.Direction.横向;
            this.headerPanel.Location = new Point(0, 0);
            this.headerPanel.Name = Resources2.StringTable.GetString2(5264);
            this.headerPanel.Size = new Size(571, 24);
            this.headerPanel.TabIndex = 93;
            this.headerPanel.TitleHeight = 25;
            this.headerPanel.TitleText = Resources2.StringTable.GetString2(54132);
            this.headerPanel.内容填充颜色 = Color.FromArgb(250, 250, 250);
            this.headerPanel.字体颜色 = Color.FromArgb(0, 0, 0);
            this.headerPanel.是否自动颜色 = false;
            this.headerPanel.标题填充颜色 = Color.FromArgb(230, 230, 230);
            this.headerPanel.边框颜色 = Color.FromArgb(180, 180, 180);
            // 
            // colorPanel
            // 
            this.colorPanel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.colorPanel.BackColor = Color.FromArgb(250, 250, 250);
            this.colorPanel.ColorBK = Color.FromArgb(180, 180, 180);
            this.colorPanel.Controls.Add(this.ColorCB);
            this.colorPanel.Controls.Add(this.colorComboBox);
            this.colorPanel.Location = new Point(0, 344);
            this.colorPanel.Name = Resources2.StringTable.GetString2(5356);
            this.colorPanel.Size = new Size(571, 42);
            this.colorPanel.TabIndex = 94;
            // 
            // ColorCB
            // 
            this.ColorCB.AutoSize = true;
            this.ColorCB.BackColor = Color.FromArgb(250, 250, 250);
            this.ColorCB.Location = new Point(17, 14);
            this.ColorCB.Name = Resources2.StringTable.GetString2(5508);
            this.ColorCB.Size = new Size(96, 16);
            this.ColorCB.TabIndex = 11;
            this.ColorCB.Text = Resources2.StringTable.GetString2(54144);
            this.ColorCB.UseVisualStyleBackColor = false;
            this.ColorCB.CheckedChanged += new EventHandler(this.ColorCB_CheckedChanged);
            // 
            // colorComboBox
            // 
            this.colorComboBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.colorComboBox.BackColor = Color.FromArgb(250, 250, 250);
            this.colorComboBox.FormattingEnabled = true;
            this.colorComboBox.Location = new Point(115, 10);
            this.colorComboBox.Name = Resources2.StringTable.GetString2(23076);
            this.colorComboBox.Size = new Size(441, 20);
            this.colorComboBox.TabIndex = 12;
            // 
            // lineWidthPanel
            // 
            this.lineWidthPanel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.lineWidthPanel.BackColor = Color.FromArgb(250, 250, 250);
            this.lineWidthPanel.ColorBK = Color.FromArgb(180, 180, 180);
            this.lineWidthPanel.Controls.Add(this.lineWidthTextBox);
            this.lineWidthPanel.Controls.Add(this.LwCB);
            this.lineWidthPanel.Location = new Point(0, 385);
            this.lineWidthPanel.Name = Resources2.StringTable.GetString2(5486);
            this.lineWidthPanel.Size = new Size(571, 42);
            this.lineWidthPanel.TabIndex = 95;
            // 
            // lineWidthTextBox
            // 
            this.lineWidthTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.lineWidthTextBox.BackColor = Color.FromArgb(250, 250, 250);
            this.lineWidthTextBox.Location = new Point(115, 12);
            this.lineWidthTextBox.Name = Resources2.StringTable.GetString2(3660);
            this.lineWidthTextBox.Size = new Size(442, 21);
            this.lineWidthTextBox.TabIndex = 14;
            // 
            // LwCB
            // 
            this.LwCB.AutoSize = true;
            this.LwCB.BackColor = Color.FromArgb(250, 250, 250);
            this.LwCB.Location = new Point(17, 14);
            this.LwCB.Name = Resources2.StringTable.GetString2(49670);
            this.LwCB.Size = new Size(96, 16);
            this.LwCB.TabIndex = 13;
            this.LwCB.Text = Resources2.StringTable.GetString2(54160);
            this.LwCB.UseVisualStyleBackColor = false;
            this.LwCB.CheckedChanged += new EventHandler(this.LwCB_CheckedChanged);
            // 
            // lineTypePanel
            // 
            this.lineTypePanel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.lineTypePanel.BackColor = Color.FromArgb(250, 250, 250);
            this.lineTypePanel.ColorBK = Color.FromArgb(180, 180, 180);
            this.lineTypePanel.Controls.Add(this.LineTypeCB);
            this.lineTypePanel.Controls.Add(this.lineTypeComboBox);
            this.lineTypePanel.Location = new Point(0, 426);
            this.lineTypePanel.Name = Resources2.StringTable.GetString2(5628);
            this.lineTypePanel.Size = new Size(571, 42);
            this.lineTypePanel.TabIndex = 96;
            // 
            // LineTypeCB
            // 
            this.LineTypeCB.AutoSize = true;
            this.LineTypeCB.BackColor = Color.FromArgb(250, 250, 250);
            this.LineTypeCB.Location = new Point(14, 13);
            this.LineTypeCB.Name = Resources2.StringTable.GetString2(49718);
            this.LineTypeCB.Size = new Size(96, 16);
            this.LineTypeCB.TabIndex = 15;
            this.LineTypeCB.Text = Resources2.StringTable.GetString2(54176);
            this.LineTypeCB.UseVisualStyleBackColor = false;
            this.LineTypeCB.CheckedChanged += new EventHandler(this.LineTypeCB_CheckedChanged);
            // 
            // lineTypeComboBox
            // 
            this.lineTypeComboBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.lineTypeComboBox.BackColor = Color.FromArgb(250, 250, 250);
            this.lineTypeComboBox.FormattingEnabled = true;
            this.lineTypeComboBox.Location = new Point(115, 12);
            this.lineTypeComboBox.Name = Resources2.StringTable.GetString2(8806);
            this.lineTypeComboBox.Size = new Size(442, 20);
            this.lineTypeComboBox.TabIndex = 16;
            // 
            // hatchPanel
            // 
            this.hatchPanel.aliType = CoreUI.AliType.下或右;
            this.hatchPanel.AllCon = null;
            this.hatchPanel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.hatchPanel.BodyNoBackColor = false;
            this.hatchPanel.Controls.Add(this.NoCloseBox);
            this.hatchPanel.Controls.Add(this.HatchCB);
            this.hatchPanel.Controls.Add(this.hatchDefaultButton);
            this.hatchPanel.Controls.Add(this.hatchColorComboBox);
            this.hatchPanel.Controls.Add(this.hatchColorLabel);
            this.hatchPanel.Controls.Add(this.hatchScaleTextBox);
            this.hatchPanel.Controls.Add(this.hatchScaleLabel);
            this.hatchPanel.Controls.Add(this.hatchAngleTextBox);
            this.hatchPanel.Controls.Add(this.hatchAngleLabel);
            this.hatchPanel.Controls.Add(this.hatchTypeComboBox);
            this.hatchPanel.Controls.Add(this.hatchTypeLabel);
            this.hatchPanel.Controls.Add(this.hatchNameLabel);
            this.hatchPanel.Controls.Add(this.hatchNameComboBox);
            this.hatchPanel.direction = CoreUI.Direction.横向;
            this.hatchPanel.Location = new Point(0, 158);
            this.hatchPanel.Name = Resources2.StringTable.GetString2(8672);
            this.hatchPanel.Size = new Size(571, 187);
            this.hatchPanel.TabIndex = 98;
            this.hatchPanel.TitleHeight = 25;
            this.hatchPanel.TitleText = "";
            this.hatchPanel.内容填充颜色 = Color.FromArgb(250, 250, 250);
            this.hatchPanel.字体颜色 = Color.FromArgb(0, 0, 0);
            this.hatchPanel.是否自动颜色 = false;
            this.hatchPanel.标题填充颜色 = Color.FromArgb(230, 230, 230);
            this.hatchPanel.边框颜色 = Color.FromArgb(180, 180, 180);
            // 
            // NoCloseBox
            // 
            this.NoCloseBox.AutoSize = true;
            this.NoCloseBox.BackColor = Color.FromArgb(230, 230, 230);
            this.NoCloseBox.Location = new Point(91, 5);
            this.NoCloseBox.Name = Resources2.StringTable.GetString2(54192);
            this.NoCloseBox.Size = new Size(108, 16);
            this.NoCloseBox.TabIndex = 66;
            this.NoCloseBox.Text = "不闭合条件删除";
            this.NoCloseBox.UseVisualStyleBackColor = false;
            // 
            // HatchCB
            // 
            this.HatchCB.AutoSize = true;
            this.HatchCB.BackColor = Color.FromArgb(230, 230, 230);
            this.HatchCB.Location = new Point(8, 5);
            this.HatchCB.Name = Resources2.StringTable.GetString2(5400);
            this.HatchCB.Size = new Size(72, 16);
            this.HatchCB.TabIndex = 65;
            this.HatchCB.Text = Resources2.StringTable.GetString2(54232);
            this.HatchCB.UseVisualStyleBackColor = false;
            this.HatchCB.CheckedChanged += new EventHandler(this.HatchCB_CheckedChanged);
            // 
            // hatchDefaultButton
            // 
            this.hatchDefaultButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.hatchDefaultButton.BackColor = Color.FromArgb(250, 250, 250);
            this.hatchDefaultButton.FlatStyle = FlatStyle.Flat;
            this.hatchDefaultButton.ForeColor = Color.DimGray;
            this.hatchDefaultButton.Location = new Point(530, 0);
            this.hatchDefaultButton.Name = Resources2.StringTable.GetString2(5754);
            this.hatchDefaultButton.Size = new Size(41, 26);
            this.hatchDefaultButton.TabIndex = 64;
            this.hatchDefaultButton.Text = Resources2.StringTable.GetString2(54244);
            this.hatchDefaultButton.UseVisualStyleBackColor = false;
            this.hatchDefaultButton.Click += new EventHandler(this.hatchDefaultButton_Click);
            // 
            // hatchColorComboBox
            // 
            this.hatchColorComboBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.hatchColorComboBox.BackColor = Color.FromArgb(250, 250, 250);
            this.hatchColorComboBox.FormattingEnabled = true;
            this.hatchColorComboBox.Location = new Point(80, 38);
            this.hatchColorComboBox.Name = Resources2.StringTable.GetString2(22660);
            this.hatchColorComboBox.Size = new Size(477, 20);
            this.hatchColorComboBox.TabIndex = 6;
            // 
            // hatchColorLabel
            // 
            this.hatchColorLabel.AutoSize = true;
            this.hatchColorLabel.BackColor = Color.FromArgb(250, 250, 250);
            this.hatchColorLabel.Location = new Point(15, 41);
            this.hatchColorLabel.Name = Resources2.StringTable.GetString2(17780);
            this.hatchColorLabel.Size = new Size(59, 12);
            this.hatchColorLabel.TabIndex = 10;
            this.hatchColorLabel.Text = Resources2.StringTable.GetString2(54254);
            // 
            // hatchScaleTextBox
            // 
            this.hatchScaleTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.hatchScaleTextBox.BackColor = Color.FromArgb(250, 250, 250);
            this.hatchScaleTextBox.Location = new Point(80, 154);
            this.hatchScaleTextBox.Name = Resources2.StringTable.GetString2(11342);
            this.hatchScaleTextBox.Size = new Size(477, 21);
            this.hatchScaleTextBox.TabIndex = 10;
            // 
            // hatchScaleLabel
            // 
            this.hatchScaleLabel.AutoSize = true;
            this.hatchScaleLabel.BackColor = Color.FromArgb(250, 250, 250);
            this.hatchScaleLabel.Location = new Point(39, 157);
            this.hatchScaleLabel.Name = Resources2.StringTable.GetString2(3624);
            this.hatchScaleLabel.Size = new Size(35, 12);
            this.hatchScaleLabel.TabIndex = 8;
            this.hatchScaleLabel.Text = Resources2.StringTable.GetString2(54268);
            // 
            // hatchAngleTextBox
            // 
            this.hatchAngleTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.hatchAngleTextBox.BackColor = Color.FromArgb(250, 250, 250);
            this.hatchAngleTextBox.Location = new Point(80, 127);
            this.hatchAngleTextBox.Name = Resources2.StringTable.GetString2(3604);
            this.hatchAngleTextBox.Size = new Size(477, 21);
            this.hatchAngleTextBox.TabIndex = 9;
            // 
            // hatchAngleLabel
            // 
            this.hatchAngleLabel.AutoSize = true;
            this.hatchAngleLabel.BackColor = Color.FromArgb(250, 250, 250);
            this.hatchAngleLabel.Location = new Point(39, 130);
            this.hatchAngleLabel.Name = Resources2.StringTable.GetString2(17220);
            this.hatchAngleLabel.Size = new Size(35, 12);
            this.hatchAngleLabel.TabIndex = 6;
            this.hatchAngleLabel.Text = Resources2.StringTable.GetString2(54278);
            // 
            // hatchTypeComboBox
            // 
            this.hatchTypeComboBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.hatchTypeComboBox.BackColor = Color.FromArgb(250, 250, 250);
            this.hatchTypeComboBox.FormattingEnabled = true;
            this.hatchTypeComboBox.Location = new Point(80, 69);
            this.hatchTypeComboBox.Name = Resources2.StringTable.GetString2(49088);
            this.hatchTypeComboBox.Size = new Size(477, 20);
            this.hatchTypeComboBox.TabIndex = 7;
            // 
            // hatchTypeLabel
            // 
            this.hatchTypeLabel.AutoSize = true;
            this.hatchTypeLabel.BackColor = Color.FromArgb(250, 250, 250);
            this.hatchTypeLabel.Location = new Point(15, 72);
            this.hatchTypeLabel.Name = Resources2.StringTable.GetString2(17872);
            this.hatchTypeLabel.Size = new Size(59, 12);
            this.hatchTypeLabel.TabIndex = 0;
            this.hatchTypeLabel.Text = Resources2.StringTable.GetString2(54288);
            // 
            // hatchNameLabel
            // 
            this.hatchNameLabel.AutoSize = true;
            this.hatchNameLabel.BackColor = Color.FromArgb(250, 250, 250);
            this.hatchNameLabel.Location = new Point(15, 101);
            this.hatchNameLabel.Name = Resources2.StringTable.GetString2(17158);
            this.hatchNameLabel.Size = new Size(59, 12);
            this.hatchNameLabel.TabIndex = 2;
            this.hatchNameLabel.Text = Resources2.StringTable.GetString2(54302);
            // 
            // hatchNameComboBox
            // 
            this.hatchNameComboBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.hatchNameComboBox.BackColor = Color.FromArgb(250, 250, 250);
            this.hatchNameComboBox.FormattingEnabled = true;
            this.hatchNameComboBox.Items.AddRange(new object[] {
                Resources2.StringTable.GetString2(51878),
                Resources2.StringTable.GetString2(54106)});
            this.hatchNameComboBox.Location = new Point(80, 98);
            this.hatchNameComboBox.Name = Resources2.StringTable.GetString2(54316);
            this.hatchNameComboBox.Size = new Size(477, 20);
            this.hatchNameComboBox.TabIndex = 8;
            // 
            // deletePanel
            // 
            this.deletePanel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.deletePanel.BackColor = Color.FromArgb(250, 250, 250);
            this.deletePanel.ColorBK = Color.FromArgb(180, 180, 180);
            this.deletePanel.Controls.Add(this.DeleteCB);
            this.deletePanel.Location = new Point(0, 112);
            this.deletePanel.Name = Resources2.StringTable.GetString2(43740);
            this.deletePanel.Size = new Size(571, 38);
            this.deletePanel.TabIndex = 99;
            // 
            // DeleteCB
            // 
            this.DeleteCB.AutoSize = true;
            this.DeleteCB.BackColor = Color.FromArgb(250, 250, 250);
            this.DeleteCB.Location = new Point(77, 12);
            this.DeleteCB.Name = Resources2.StringTable.GetString2(49760);
            this.DeleteCB.Size = new Size(72, 16);
            this.DeleteCB.TabIndex = 15;
            this.DeleteCB.Text = "条件删除";
            this.DeleteCB.UseVisualStyleBackColor = false;
            this.DeleteCB.CheckedChanged += new EventHandler(this.DeleteCB_CheckedChanged);
            // 
            // anchorPanel
            // 
            this.anchorPanel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.anchorPanel.Location = new Point(0, 0);
            this.anchorPanel.Name = Resources2.StringTable.GetString2(54338);
            this.anchorPanel.Size = new Size(571, 113);
            this.anchorPanel.TabIndex = 92;
            // 
            // CuttingSettingsPanel
            // 
            this.AutoScaleDimensions = new SizeF(6f, 12f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.deletePanel);
            this.Controls.Add(this.hatchPanel);
            this.Controls.Add(this.lineTypePanel);
            this.Controls.Add(this.lineWidthPanel);
            this.Controls.Add(this.colorPanel);
            this.Controls.Add(this.headerPanel);
            this.Controls.Add(this.anchorPanel);
            this.Name = Resources2.StringTable.GetString2(54382);
            this.Size = new Size(571, 480);
            this.colorPanel.ResumeLayout(false);
            this.colorPanel.PerformLayout();
            this.lineWidthPanel.ResumeLayout(false);
            this.lineWidthPanel.PerformLayout();
            this.lineTypePanel.ResumeLayout(false);
            this.lineTypePanel.PerformLayout();
            this.hatchPanel.ResumeLayout(false);
            this.hatchPanel.PerformLayout();
            this.deletePanel.ResumeLayout(false);
            this.deletePanel.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
