/*
 * A WinForms user control for editing a cutting configuration: it edits two distances, a unit, an
 * extension mode, two checkboxes, and a layer with two link fields. LoadLayers takes a zdCachOp
 * and fills the layer list, and choosing a layer then refills both field lists. GetCuttingConfig
 * copies the controls into a new CuttingConifg, and ApplyCuttingConfig copies one back.
 * ValidateInput is the check to run before reading, because reading turns unparsable numbers into
 * 0.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using CoreSYS;
using CoreUI;
using CoreUI.Cons.baseCon;
using Resources2;
using RalvoDor._3输出.导航.MapForm;
using RalvoDor._3输出.导航.MapForm.Conf;

namespace CuttingPanels
{
    internal class CuttingConfigPanel : UserControl
    {
        private zdCachOp zon_data;
        private IContainer components;
        private Label 距离单位标签;
        private Label 不满幅距离标签;
        private CheckBox 启用不规则裁剪按钮;
        private TextBox 邻图最大裁剪距离设置;
        private ComboBox 外延单位;
        private TextBox 不满幅距离设置;
        private HelpButtion 距离单位帮助按钮;
        private HelpButtion 不满幅距离帮助按钮;
        private ComboBox 外延方式;
        private Label 外延方式标签;
        private SkyPanel 主面板;
        private Label 邻图距离单位标签;
        private Label 邻图最大裁剪距离标签;
        private SkyTitlePanel 外圈线裁剪面板;
        private ComboBox 外圈线关联字段下拉框;
        private Label 外圈线关联字段标签;
        private ComboBox 外圈多段线图层下拉框;
        private Label 外圈多段线图层标签;
        private CheckBox 不规则外延多段线设置按钮;
        private ComboBox 主图形关联字段下拉框;
        private Label 主图形关联字段标签;
        private HelpButtion 外延方式帮助按钮;
        private HelpButtion 外圈线裁剪帮助按钮;

        public void LoadLayers(zdCachOp zdop, List<string> 焦点图层)
        {
            zon_data = zdop;
            this.外圈多段线图层下拉框.Items.AddRange(zdop.GetLayers().ToArray());
            // Each change of layer clears and refills both field lists. The main-graphic list is
            // always built from 焦点图层, so it comes out the same whichever layer is chosen.
            this.外圈多段线图层下拉框.SelectedIndexChanged += (ss, bb) =>
            {
                this.外圈线关联字段下拉框.Items.Clear();
                this.外圈线关联字段下拉框.Items.AddRange(zdop.GetLayerLabs(this.外圈多段线图层下拉框.Text).ToArray());
                this.主图形关联字段下拉框.Items.Clear();
                this.主图形关联字段下拉框.Items.AddRange(zdop.GetLayerLabs(焦点图层).ToArray());
            };



        }
        public bool ValidateInput()
        {
            // Checks stop at the first failing control and return false. Controls after that one
            // are not checked.
            if (BoxSelector.con是否为大于等于0的小数(this.不满幅距离设置) == false) return false;
            if (BoxSelector.isBoxSel(this.外延单位, true) == false) return false;
            if (BoxSelector.isBoxSel(this.外延方式, true) == false) return false;
            if (BoxSelector.con是否为大于等于0的小数(this.邻图最大裁剪距离设置) == false) return false;
            return true;

        }
        public CuttingConifg GetCuttingConfig()
        {
            CuttingConifg 设置窗体用切图配置 = new CuttingConifg();
            // TryParse writes 0 when parsing fails, so text such as "abc" becomes a distance of 0
            // instead of an error.
            double.TryParse(this.不满幅距离设置.Text, out 设置窗体用切图配置.不满幅距离);
            设置窗体用切图配置.距离单位 = this.外延单位.Text;
            设置窗体用切图配置.外延方式 = this.外延方式.Text;
            设置窗体用切图配置.启用不规则裁剪 = this.启用不规则裁剪按钮.Checked;
            double.TryParse(this.邻图最大裁剪距离设置.Text, out 设置窗体用切图配置.邻图最大裁剪距离);
            设置窗体用切图配置.启用外圈线裁剪 = this.不规则外延多段线设置按钮.Checked;
            设置窗体用切图配置.外圈多段线图层 = this.外圈多段线图层下拉框.Text;
            设置窗体用切图配置.外圈线关联字段 = this.外圈线关联字段下拉框.Text;
            设置窗体用切图配置.主图形关联字段 = this.主图形关联字段下拉框.Text;
            return 设置窗体用切图配置;
        }
        public void ApplyCuttingConfig(CuttingConifg 设置窗体用切图配置)
        {
            this.不满幅距离设置.Text = 设置窗体用切图配置.不满幅距离.ToString();
            this.外延单位.Text = 设置窗体用切图配置.距离单位;//距离单位
            this.外延方式.Text = 设置窗体用切图配置.外延方式;//外延方式
            this.启用不规则裁剪按钮.Checked = 设置窗体用切图配置.启用不规则裁剪;
            this.邻图最大裁剪距离设置.Text = 设置窗体用切图配置.邻图最大裁剪距离.ToString();
            this.不规则外延多段线设置按钮.Checked = 设置窗体用切图配置.启用外圈线裁剪;//外圈线裁剪
            // The layer text is set before its two field boxes. Any field-list refill caused by
            // selecting the layer therefore happens before the saved field names are written.
            this.外圈多段线图层下拉框.Text = 设置窗体用切图配置.外圈多段线图层;//图层下拉框
            this.外圈线关联字段下拉框.Text = 设置窗体用切图配置.外圈线关联字段;
            this.主图形关联字段下拉框.Text = 设置窗体用切图配置.主图形关联字段;
        }
        #region 不该在这的方法
        private void label13_Click(object sender, EventArgs e)
        {

        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            // Only the designer container is disposed here. Child controls are released by
            // base.Dispose.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        public CuttingConfigPanel()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The two panels and the control stay suspended while their children are added and placed,
        /// and are resumed at the end of this method.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new CoreUI.Properties.BlankResourceManager(typeof(CuttingConfigPanel).FullName, typeof(CuttingConfigPanel).Assembly);
            this.距离单位标签 = new Label();
            this.不满幅距离标签 = new Label();
            this.启用不规则裁剪按钮 = new CheckBox();
            this.邻图最大裁剪距离设置 = new TextBox();
            this.外延单位 = new ComboBox();
            this.不满幅距离设置 = new TextBox();
            this.距离单位帮助按钮 = new HelpButtion();
            this.不满幅距离帮助按钮 = new HelpButtion();
            this.外延方式 = new ComboBox();
            this.外延方式标签 = new Label();
            this.主面板 = new SkyPanel();
            this.外延方式帮助按钮 = new HelpButtion();
            this.外圈线裁剪面板 = new SkyTitlePanel();
            this.外圈线裁剪帮助按钮 = new HelpButtion();
            this.不规则外延多段线设置按钮 = new CheckBox();
            this.主图形关联字段下拉框 = new ComboBox();
            this.主图形关联字段标签 = new Label();
            this.外圈线关联字段下拉框 = new ComboBox();
            this.外圈线关联字段标签 = new Label();
            this.外圈多段线图层下拉框 = new ComboBox();
            this.外圈多段线图层标签 = new Label();
            this.邻图距离单位标签 = new Label();
            this.邻图最大裁剪距离标签 = new Label();
            this.主面板.SuspendLayout();
            this.外圈线裁剪面板.SuspendLayout();
            this.SuspendLayout();
            // 距离单位标签
            this.距离单位标签.AutoSize = true;
            this.距离单位标签.BackColor = Color.FromArgb(250, 250, 250);
            this.距离单位标签.Location = new Point(15, 11);
            this.距离单位标签.Name = StringTable.GetString2(17158);
            this.距离单位标签.Size = new Size(65, 12);
            this.距离单位标签.TabIndex = 85;
            this.距离单位标签.Text = StringTable.GetString2(23226);
            // 不满幅距离标签
            this.不满幅距离标签.AutoSize = true;
            this.不满幅距离标签.BackColor = Color.FromArgb(250, 250, 250);
            this.不满幅距离标签.Location = new Point(3, 39);
            this.不满幅距离标签.Name = StringTable.GetString2(8740);
            this.不满幅距离标签.Size = new Size(77, 12);
            this.不满幅距离标签.TabIndex = 81;
            this.不满幅距离标签.Text = StringTable.GetString2(23240);
            // 启用不规则裁剪按钮
            this.启用不规则裁剪按钮.AutoSize = true;
            this.启用不规则裁剪按钮.BackColor = Color.FromArgb(250, 250, 250);
            this.启用不规则裁剪按钮.Location = new Point(8, 96);
            this.启用不规则裁剪按钮.Name = StringTable.GetString2(5508);
            this.启用不规则裁剪按钮.Size = new Size(252, 16);
            this.启用不规则裁剪按钮.TabIndex = 4;
            this.启用不规则裁剪按钮.Text = StringTable.GetString2(23256);
            this.启用不规则裁剪按钮.UseVisualStyleBackColor = false;
            // 邻图最大裁剪距离设置
            this.邻图最大裁剪距离设置.BackColor = Color.White;
            this.邻图最大裁剪距离设置.Location = new Point(133, 121);
            this.邻图最大裁剪距离设置.Name = StringTable.GetString2(23300);
            this.邻图最大裁剪距离设置.Size = new Size(49, 21);
            this.邻图最大裁剪距离设置.TabIndex = 5;
            this.邻图最大裁剪距离设置.Text = StringTable.GetString2(23320);
            // 外延单位
            this.外延单位.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.外延单位.BackColor = Color.White;
            this.外延单位.FormattingEnabled = true;
            this.外延单位.Items.AddRange(new object[] {
                StringTable.GetString2(23330),
                StringTable.GetString2(23348)});
            this.外延单位.Location = new Point(79, 8);
            this.外延单位.Name = StringTable.GetString2(8806);
            this.外延单位.Size = new Size(245, 20);
            this.外延单位.TabIndex = 2;
            // 不满幅距离设置
            this.不满幅距离设置.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.不满幅距离设置.BackColor = Color.White;
            this.不满幅距离设置.Location = new Point(79, 35);
            this.不满幅距离设置.Name = StringTable.GetString2(3660);
            this.不满幅距离设置.Size = new Size(245, 21);
            this.不满幅距离设置.TabIndex = 1;
            // 距离单位帮助按钮
            this.距离单位帮助按钮.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.距离单位帮助按钮.BackColor = Color.FromArgb(250, 250, 250);
            this.距离单位帮助按钮.BackgroundImage = (Image)resources.GetObject(StringTable.GetString2(23368));
            this.距离单位帮助按钮.Cursor = Cursors.Hand;
            this.距离单位帮助按钮.HelpCon = this.外延单位;
            this.距离单位帮助按钮.HelpText = StringTable.GetString2(23428);
            this.距离单位帮助按钮.Location = new Point(327, 8);
            this.距离单位帮助按钮.Name = StringTable.GetString2(23548);
            this.距离单位帮助按钮.Size = new Size(24, 24);
            this.距离单位帮助按钮.TabIndex = 86;
            this.距离单位帮助按钮.Text = StringTable.GetString2(23548);
            // 不满幅距离帮助按钮
            this.不满幅距离帮助按钮.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.不满幅距离帮助按钮.BackColor = Color.FromArgb(250, 250, 250);
            this.不满幅距离帮助按钮.BackgroundImage = (Image)resources.GetObject(StringTable.GetString2(23112));
            this.不满幅距离帮助按钮.Cursor = Cursors.Hand;
            this.不满幅距离帮助按钮.HelpCon = this.不满幅距离设置;
            this.不满幅距离帮助按钮.HelpText = StringTable.GetString2(23576);
            this.不满幅距离帮助按钮.Location = new Point(327, 35);
            this.不满幅距离帮助按钮.Name = StringTable.GetString2(23172);
            this.不满幅距离帮助按钮.Size = new Size(24, 24);
            this.不满幅距离帮助按钮.TabIndex = 83;
            this.不满幅距离帮助按钮.Text = StringTable.GetString2(23172);
            // 外延方式
            this.外延方式.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.外延方式.BackColor = Color.White;
            this.外延方式.FormattingEnabled = true;
            this.外延方式.Items.AddRange(new object[] {
                StringTable.GetString2(23630),
                StringTable.GetString2(23650)});
            this.外延方式.Location = new Point(79, 64);
            this.外延方式.Name = StringTable.GetString2(8842);
            this.外延方式.Size = new Size(245, 20);
            this.外延方式.TabIndex = 3;
            // 外延方式标签
            this.外延方式标签.AutoSize = true;
            this.外延方式标签.BackColor = Color.FromArgb(250, 250, 250);
            this.外延方式标签.Location = new Point(3, 67);
            this.外延方式标签.Name = StringTable.GetString2(3962);
            this.外延方式标签.Size = new Size(77, 12);
            this.外延方式标签.TabIndex = 93;
            this.外延方式标签.Text = StringTable.GetString2(23670);
            // 主面板
            this.主面板.ColorBK = Color.FromArgb(180, 180, 180);
            this.主面板.Controls.Add(this.外延方式帮助按钮);
            this.主面板.Controls.Add(this.外圈线裁剪面板);
            this.主面板.Controls.Add(this.邻图距离单位标签);
            this.主面板.Controls.Add(this.邻图最大裁剪距离设置);
            this.主面板.Controls.Add(this.邻图最大裁剪距离标签);
            this.主面板.Controls.Add(this.外延方式);
            this.主面板.Controls.Add(this.外延单位);
            this.主面板.Controls.Add(this.不满幅距离设置);
            this.主面板.Controls.Add(this.不满幅距离标签);
            this.主面板.Controls.Add(this.距离单位标签);
            this.主面板.Controls.Add(this.外延方式标签);
            this.主面板.Controls.Add(this.启用不规则裁剪按钮);
            this.主面板.Controls.Add(this.不满幅距离帮助按钮);
            this.主面板.Controls.Add(this.距离单位帮助按钮);
            this.主面板.Dock = DockStyle.Fill;
            this.主面板.Location = new Point(0, 0);
            this.主面板.Name = StringTable.GetString2(5356);
            this.主面板.Size = new Size(355, 510);
            this.主面板.TabIndex = 94;
            // 外延方式帮助按钮
            this.外延方式帮助按钮.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.外延方式帮助按钮.BackColor = Color.FromArgb(250, 250, 250);
            this.外延方式帮助按钮.BackgroundImage = (Image)resources.GetObject(StringTable.GetString2(22988));
            this.外延方式帮助按钮.Cursor = Cursors.Hand;
            this.外延方式帮助按钮.HelpCon = this.不满幅距离设置;
            this.外延方式帮助按钮.HelpText = StringTable.GetString2(23576);
            this.外延方式帮助按钮.Location = new Point(327, 62);
            this.外延方式帮助按钮.Name = StringTable.GetString2(23048);
            this.外延方式帮助按钮.Size = new Size(24, 24);
            this.外延方式帮助按钮.TabIndex = 98;
            this.外延方式帮助按钮.Text = StringTable.GetString2(23048);
            // 外圈线裁剪面板
            this.外圈线裁剪面板.aliType = AliType.中;
            this.外圈线裁剪面板.AllCon = null;
            this.外圈线裁剪面板.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.外圈线裁剪面板.BodyNoBackColor = false;
            this.外圈线裁剪面板.Controls.Add(this.外圈线裁剪帮助按钮);
            this.外圈线裁剪面板.Controls.Add(this.主图形关联字段下拉框);
            this.外圈线裁剪面板.Controls.Add(this.主图形关联字段标签);
            this.外圈线裁剪面板.Controls.Add(this.外圈线关联字段下拉框);
            this.外圈线裁剪面板.Controls.Add(this.外圈线关联字段标签);
            this.外圈线裁剪面板.Controls.Add(this.外圈多段线图层下拉框);
            this.外圈线裁剪面板.Controls.Add(this.外圈多段线图层标签);
            this.外圈线裁剪面板.Controls.Add(this.不规则外延多段线设置按钮);
            this.外圈线裁剪面板.direction = Direction.横向;
            this.外圈线裁剪面板.Location = new Point(0, 154);
            this.外圈线裁剪面板.Name = StringTable.GetString2(5264);
            this.外圈线裁剪面板.Size = new Size(355, 128);
            this.外圈线裁剪面板.TabIndex = 97;
            this.外圈线裁剪面板.TitleHeight = 28;
            this.外圈线裁剪面板.TitleText = "";
            this.外圈线裁剪面板.内容填充颜色 = Color.FromArgb(250, 250, 250);
            this.外圈线裁剪面板.字体颜色 = Color.FromArgb(0, 0, 0);
            this.外圈线裁剪面板.是否自动颜色 = false;
            this.外圈线裁剪面板.标题填充颜色 = Color.FromArgb(250, 250, 250);
            this.外圈线裁剪面板.边框颜色 = Color.FromArgb(180, 180, 180);
            // 外圈线裁剪帮助按钮
            this.外圈线裁剪帮助按钮.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.外圈线裁剪帮助按钮.BackColor = Color.FromArgb(250, 250, 250);
            this.外圈线裁剪帮助按钮.BackgroundImage = (Image)resources.GetObject(StringTable.GetString2(22832));
            this.外圈线裁剪帮助按钮.Cursor = Cursors.Hand;
            this.外圈线裁剪帮助按钮.HelpCon = this.不规则外延多段线设置按钮;
            this.外圈线裁剪帮助按钮.HelpText = StringTable.GetString2(23686);
            this.外圈线裁剪帮助按钮.Location = new Point(325, 3);
            this.外圈线裁剪帮助按钮.Name = StringTable.GetString2(22946);
            this.外圈线裁剪帮助按钮.Size = new Size(24, 24);
            this.外圈线裁剪帮助按钮.TabIndex = 99;
            this.外圈线裁剪帮助按钮.Text = StringTable.GetString2(22946);
            // 不规则外延多段线设置按钮
            this.不规则外延多段线设置按钮.AutoSize = true;
            this.不规则外延多段线设置按钮.BackColor = Color.FromArgb(250, 250, 250);
            this.不规则外延多段线设置按钮.Location = new Point(8, 7);
            this.不规则外延多段线设置按钮.Name = StringTable.GetString2(5400);
            this.不规则外延多段线设置按钮.Size = new Size(108, 16);
            this.不规则外延多段线设置按钮.TabIndex = 5;
            this.不规则外延多段线设置按钮.Text = StringTable.GetString2(23734);
            this.不规则外延多段线设置按钮.UseVisualStyleBackColor = false;
            // 主图形关联字段下拉框
            this.主图形关联字段下拉框.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.主图形关联字段下拉框.BackColor = Color.White;
            this.主图形关联字段下拉框.FormattingEnabled = true;
            this.主图形关联字段下拉框.Location = new Point(107, 96);
            this.主图形关联字段下拉框.Name = StringTable.GetString2(23752);
            this.主图形关联字段下拉框.Size = new Size(240, 20);
            this.主图形关联字段下拉框.TabIndex = 90;
            // 主图形关联字段标签
            this.主图形关联字段标签.AutoSize = true;
            this.主图形关联字段标签.BackColor = Color.FromArgb(250, 250, 250);
            this.主图形关联字段标签.Location = new Point(6, 98);
            this.主图形关联字段标签.Name = StringTable.GetString2(17220);
            this.主图形关联字段标签.Size = new Size(101, 12);
            this.主图形关联字段标签.TabIndex = 91;
            this.主图形关联字段标签.Text = StringTable.GetString2(23774);
            this.主图形关联字段标签.Click += new EventHandler(this.label13_Click);
            // 外圈线关联字段下拉框
            this.外圈线关联字段下拉框.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.外圈线关联字段下拉框.BackColor = Color.White;
            this.外圈线关联字段下拉框.FormattingEnabled = true;
            this.外圈线关联字段下拉框.Location = new Point(107, 67);
            this.外圈线关联字段下拉框.Name = StringTable.GetString2(22660);
            this.外圈线关联字段下拉框.Size = new Size(240, 20);
            this.外圈线关联字段下拉框.TabIndex = 88;
            // 外圈线关联字段标签
            this.外圈线关联字段标签.AutoSize = true;
            this.外圈线关联字段标签.BackColor = Color.FromArgb(250, 250, 250);
            this.外圈线关联字段标签.Location = new Point(6, 69);
            this.外圈线关联字段标签.Name = StringTable.GetString2(17780);
            this.外圈线关联字段标签.Size = new Size(101, 12);
            this.外圈线关联字段标签.TabIndex = 89;
            this.外圈线关联字段标签.Text = StringTable.GetString2(23794);
            // 外圈多段线图层下拉框
            this.外圈多段线图层下拉框.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.外圈多段线图层下拉框.BackColor = Color.White;
            this.外圈多段线图层下拉框.FormattingEnabled = true;
            this.外圈多段线图层下拉框.Location = new Point(107, 38);
            this.外圈多段线图层下拉框.Name = StringTable.GetString2(23076);
            this.外圈多段线图层下拉框.Size = new Size(240, 20);
            this.外圈多段线图层下拉框.TabIndex = 86;
            // 外圈多段线图层标签
            this.外圈多段线图层标签.AutoSize = true;
            this.外圈多段线图层标签.BackColor = Color.FromArgb(250, 250, 250);
            this.外圈多段线图层标签.Location = new Point(6, 40);
            this.外圈多段线图层标签.Name = StringTable.GetString2(3624);
            this.外圈多段线图层标签.Size = new Size(101, 12);
            this.外圈多段线图层标签.TabIndex = 87;
            this.外圈多段线图层标签.Text = StringTable.GetString2(23814);
            // 邻图距离单位标签
            this.邻图距离单位标签.AutoSize = true;
            this.邻图距离单位标签.BackColor = Color.FromArgb(250, 250, 250);
            this.邻图距离单位标签.Location = new Point(186, 124);
            this.邻图距离单位标签.Name = StringTable.GetString2(3680);
            this.邻图距离单位标签.Size = new Size(65, 12);
            this.邻图距离单位标签.TabIndex = 95;
            this.邻图距离单位标签.Text = StringTable.GetString2(23834);
            // 邻图最大裁剪距离标签
            this.邻图最大裁剪距离标签.AutoSize = true;
            this.邻图最大裁剪距离标签.BackColor = Color.FromArgb(250, 250, 250);
            this.邻图最大裁剪距离标签.Location = new Point(5, 124);
            this.邻图最大裁剪距离标签.Name = StringTable.GetString2(3526);
            this.邻图最大裁剪距离标签.Size = new Size(125, 12);
            this.邻图最大裁剪距离标签.TabIndex = 94;
            this.邻图最大裁剪距离标签.Text = StringTable.GetString2(23852);
            // CuttingConfigPanel
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.FromArgb(250, 250, 250);
            this.Controls.Add(this.主面板);
            this.Name = StringTable.GetString2(23876);
            this.Size = new Size(355, 510);
            this.主面板.ResumeLayout(false);
            this.主面板.PerformLayout();
            this.外圈线裁剪面板.ResumeLayout(false);
            this.外圈线裁剪面板.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
