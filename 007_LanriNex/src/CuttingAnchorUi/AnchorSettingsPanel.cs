/*
 * Hosts the label overlap settings panel. Callers first pass a zdCachOp and some target combo
 * boxes through RefreshLayers, RefreshWithJzx or RefreshWithJzd, which fill the layer list and
 * hook its selection. Each layer change pulls label names from zdCachOp, falling back to fixed
 * field lists when a layer has none. It then pushes the same list into the target boxes, the
 * invalid-text box and, while it is open, the label browser window. Validate checks the inputs,
 * BuildConfig copies them into an AnchorConfig, and ApplyConfig writes one back and reruns the
 * layer handler, so a Refresh call must come before it.
 */
using CoreSYS;
using CoreUI;
using CoreUI.Cons.baseCon;
using RalvoDor._3输出.导航.MapForm;
using LanriNex.CADBase.Tool.ZJDraw.CuttingConf;
using LanriNex.CADBase.Tool.ZJDraw.MapForm;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace CuttingAnchorUi
{
    internal class AnchorSettingsPanel : UserControl
    {
        public AnchorSettingsPanel()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Records the cache and target boxes, then appends each dat's layer name to layerCombo in
        /// cache order. Items are added to whatever layerCombo already holds, and the handler is
        /// subscribed again on every call.
        /// </summary>
        public void RefreshLayers(zdCachOp a, params ComboBox[] zdBoxs)
        {
            this.zdCachOp = a;
            this.zdBoxes = zdBoxs;

            List<string> temp坐标配置 = new List<string>();
            foreach (var item in a.dats)
            {
                temp坐标配置.Add(item.layer);
            }

            foreach (var item in temp坐标配置)
            {
                this.layerCombo.Items.Add(item);
            }

            this.layerCombo.SelectedIndexChanged += this.layerCombo_SelectedIndexChanged;
        }

        public void RefreshWithJzx(zdCachOp a, params ComboBox[] zdBoxs)
        {
            this.RefreshLayers(a, zdBoxs);
            // Set after RefreshLayers and never cleared, so it stays in force for every later
            // layer change.
            this.is界址线 = true;
        }

        public void RefreshWithJzd(zdCachOp a, params ComboBox[] zdBoxs)
        {
            this.RefreshLayers(a, zdBoxs);
            // is行政区划 is the flag whose branch lists the 界址点 (JZD) fields.
            this.is行政区划 = true;
        }

        /// <summary>
        /// Chooses the label source by flag, testing is行政区划 before is界址线, so the JZD list wins if
        /// both are set. With no flag set, it uses the general list and marks the result as 是关联对象
        /// for the browser.
        /// </summary>
        private void layerCombo_SelectedIndexChanged(object sender, EventArgs e)
        {
            List<object> labelItems = null;
            bool 是关联对象 = false;

            if (this.is行政区划)
            {
                labelItems = this.zdCachOp.GetLayerLabsForObjListForJZD(this.layerCombo.Text);
            }
            else if (this.is界址线)
            {
                labelItems = this.zdCachOp.GetLayerLabsForObjListForJZX(this.layerCombo.Text);
            }
            else
            {
                labelItems = this.zdCachOp.GetLayerLabsForObjList(this.layerCombo.Text);
                是关联对象 = true;
            }

            List<string> 标志详细参数 = new List<string>();

            // When the layer has no labels, a fixed field list for the active mode goes in front
            // of the general list and also becomes 标志详细参数. With neither flag set, the fixed list
            // is empty, so only the general list is used. If both flags are set, the 行政区划 list,
            // assigned second, replaces the 界址线 one.
            if (labelItems.Count == 0)
            {
                List<string> 字段列表 = new List<string>();

                if (this.is界址线)
                {
                    字段列表 = new List<string> { "标注类型", Resources2.StringTable.GetString2(56190), Resources2.StringTable.GetString2(56206),
                        Resources2.StringTable.GetString2(56222), Resources2.StringTable.GetString2(56238), Resources2.StringTable.GetString2(56254),
                        Resources2.StringTable.GetString2(56272), Resources2.StringTable.GetString2(56290), Resources2.StringTable.GetString2(56408),
                        "", Resources2.StringTable.GetString2(56326), Resources2.StringTable.GetString2(56344),
                        Resources2.StringTable.GetString2(56358), Resources2.StringTable.GetString2(56376), "“法”" };
                }

                if (this.is行政区划)
                {
                    字段列表 = new List<string> { "标注类型", "生成方式", "备注（一般情况下，均可靠）", "备注", "“法”" };
                }

                labelItems = new List<object>();
                foreach (var item in 字段列表)
                {
                    labelItems.Add(item);
                }

                labelItems.AddRange(this.zdCachOp.GetLayerLabsForObjList(this.layerCombo.Text));
                标志详细参数 = System.Linq.Enumerable.ToList(字段列表);
            }
            else if (this.is界址线)
            {
                labelItems.Add("");
                标志详细参数.Add("");
            }

            // Every target box and invalidTextCombo receive the same items, and each is cleared
            // first so repeated layer changes don't stack entries.
            foreach (var item in this.zdBoxes)
            {
                item.Items.Clear();
                item.Items.AddRange(labelItems.ToArray());
            }

            this.invalidTextCombo.Items.Clear();
            this.invalidTextCombo.Items.AddRange(labelItems.ToArray());

            // labelBrowser is null before the first open and after close, so only an open browser
            // is reloaded.
            if (this.labelBrowser != null)
            {
                zdCachDat zd = this.zdCachOp.GetLayerDatLabOpObject(this.layerCombo.Text);
                this.labelBrowser.labView1.LoadLab(zd, 是关联对象, is界址线, is行政区划, 标志详细参数);
            }
        }

        /// <summary>
        /// Creates a new browser window on each click, owned by the parent form and placed against
        /// its right edge at the same top and height. It reads ParentForm, so the panel must
        /// already sit on a form.
        /// </summary>
        public void 显示标注选择窗口(object a, EventArgs b)
        {
            this.labelBrowser = new LabBrowseForm();
            this.labelBrowser.Show(this.ParentForm);
            this.labelBrowser.Location = new Point(this.ParentForm.Location.X + this.ParentForm.Width, this.ParentForm.Location.Y);
            this.labelBrowser.Size = new Size(this.labelBrowser.Size.Width, this.ParentForm.Height);
            this.labelBrowser.Shown += labelBrowser_Shown;
        }

        /// <summary>
        /// Runs the layer handler with null arguments so the new window loads the current layer's
        /// labels at once.
        /// </summary>
        private void labelBrowser_Shown(object sender, EventArgs e)
        {
            this.labelBrowser.Closed += labelBrowser_Closed;
            this.layerCombo_SelectedIndexChanged(null, null);
        }

        private void labelBrowser_Closed(object sender, EventArgs e)
        {
            this.labelBrowser = null;
        }

        /// <summary>
        /// Hides Control.Validate rather than overriding it, so it runs only when called through
        /// this type. Checks stop at the first failure, in this order: reference, align, position,
        /// offsets, distance, layer, condition, level. Distance is checked only when the position
        /// text contains 左 or 右.
        /// </summary>
        public new bool Validate()
        {
            if (BoxSelector.isBoxSel(this.referenceCombo, true) == false)
            {
                return false;
            }

            if (BoxSelector.isBoxSel(this.alignCombo, true) == false)
            {
                return false;
            }

            if (BoxSelector.isBoxSel(this.positionCombo, true) == false)
            {
                return false;
            }

            if (BoxSelector.con是否为小数(this.xOffsetBox) == false)
            {
                return false;
            }

            if (BoxSelector.con是否为小数(this.yOffsetBox) == false)
            {
                return false;
            }

            if (this.positionCombo.SelectedItem != null)
            {
                string position = this.positionCombo.SelectedItem.ToString();
                if (position.Contains("左") || position.Contains("右"))
                {
                    if (BoxSelector.con是否为小数(this.distanceBox) == false)
                    {
                        return false;
                    }
                }
            }

            if (BoxSelector.isBoxSel(this.layerCombo, true) == false)
            {
                return false;
            }

            if (BoxSelector.isBoxSel(this.conditionCombo, true) == false)
            {
                return false;
            }

            if (BoxSelector.con是否为小数(this.levelCombo) == false)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Copies each control's text into a new AnchorConfig. double.TryParse leaves 0 on failure,
        /// so a box holding "abc" yields 0 rather than an error. The distance is read even while
        /// its row is hidden.
        /// </summary>
        public AnchorConfig BuildConfig()
        {
            AnchorConfig config = new AnchorConfig();

            config.绘制位置 = this.positionCombo.Text;
            config.定位参考 = this.referenceCombo.Text;
            config.对齐方式 = this.alignCombo.Text;

            double.TryParse(this.xOffsetBox.Text, out config.X偏移);
            double.TryParse(this.yOffsetBox.Text, out config.Y偏移);

            config.作用图层 = this.layerCombo.Text;

            config.生效条件 = this.conditionCombo.Text;
            double.TryParse(this.levelCombo.Text, out config.压盖级别);
            config.启用标签为空失效 = this.emptyInvalidCheck.Checked;
            config.标签失效文本 = this.invalidTextCombo.Text;

            double.TryParse(this.distanceBox.Text, out config.偏移距离);
            config.旋转防压盖 = this.rotateCheck.Checked;

            return config;
        }

        /// <summary>
        /// Writes a stored config back into the controls. Numbers are rendered with ToString in the
        /// current culture, the same culture TryParse uses in BuildConfig, so 1.5 round-trips.
        /// </summary>
        public void ApplyConfig(AnchorConfig c)
        {
            this.conditionCombo.Text = c.生效条件;
            this.levelCombo.Text = c.压盖级别.ToString();
            this.emptyInvalidCheck.Checked = c.启用标签为空失效;
            this.invalidTextCombo.Text = c.标签失效文本;

            this.referenceCombo.Text = c.定位参考;
            this.rotateCheck.Checked = c.旋转防压盖;

            this.alignCombo.Text = c.对齐方式;
            this.positionCombo.Text = c.绘制位置;
            this.xOffsetBox.Text = c.X偏移.ToString();
            this.yOffsetBox.Text = c.Y偏移.ToString();
            this.distanceBox.Text = c.偏移距离.ToString();
            this.layerCombo.Text = c.作用图层;

            // Calls the handler directly so the label boxes refill for the restored layer. The
            // handler reads zdCachOp and zdBoxes, so a Refresh call must have run first.
            this.layerCombo_SelectedIndexChanged(null, null);
        }

        /// <summary>
        /// Shows the distance row for any position text containing 左, 右 or 环绕 and hides it for all
        /// other text.
        /// </summary>
        private void positionCombo_SelectedIndexChanged(object sender, EventArgs e)
        {
            // 对齐文本框可编辑
            if (this.positionCombo.Text.Contains("左"))
            {
                this.distancePanel.Visible = true;
            }
            else if (this.positionCombo.Text.Contains("右"))
            {
                this.distancePanel.Visible = true;
            }
            else if (this.positionCombo.Text.Contains("环绕"))
            {
                this.distancePanel.Visible = true;
            }
            else
            {
                this.distancePanel.Visible = false;
            }
        }

        #region 压盖设置界面配置
        /// <summary>
        /// 清理资源
        /// </summary>
        /// <param name="disposing">true，释放托管资源和非托管资源；false，只释放非托管资源</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// 设计器属性
        /// </summary>
        private void InitializeComponent()
        {
            this.offsetPanel = new CoreUI.SkyPanel();
            this.yOffsetLabel = new System.Windows.Forms.Label();
            this.xOffsetHelp = new CoreUI.Cons.baseCon.HelpButtion();
            this.xOffsetBox = new System.Windows.Forms.TextBox();
            this.alignLabel = new System.Windows.Forms.Label();
            this.positionLabel = new System.Windows.Forms.Label();
            this.alignHelp = new CoreUI.Cons.baseCon.HelpButtion();
            this.xOffsetLabel = new System.Windows.Forms.Label();
            this.alignCombo = new System.Windows.Forms.ComboBox();
            this.positionCombo = new System.Windows.Forms.ComboBox();
            this.titlePanel = new CoreUI.SkyTitlePanel();
            this.yOffsetBox = new System.Windows.Forms.TextBox();
            this.layerLabel = new System.Windows.Forms.Label();
            this.conditionCombo = new System.Windows.Forms.ComboBox();
            this.conditionLabel = new System.Windows.Forms.Label();
            this.levelCombo = new System.Windows.Forms.ComboBox();
            this.levelLabel = new System.Windows.Forms.Label();
            this.referenceLabel = new System.Windows.Forms.Label();
            this.levelHelp = new CoreUI.Cons.baseCon.HelpButtion();
            this.layerHelp = new CoreUI.Cons.baseCon.HelpButtion();
            this.conditionHelp = new CoreUI.Cons.baseCon.HelpButtion();
            this.positionHelp = new CoreUI.Cons.baseCon.HelpButtion();
            this.referenceHelp = new CoreUI.Cons.baseCon.HelpButtion();
            this.emptyInvalidCheck = new System.Windows.Forms.CheckBox();
            this.invalidTextLabel = new System.Windows.Forms.Label();
            this.invalidTextCombo = new System.Windows.Forms.ComboBox();
            this.invalidTextHelp = new CoreUI.Cons.baseCon.HelpButtion();
            this.yOffsetHelp = new CoreUI.Cons.baseCon.HelpButtion();
            this.distancePanel = new System.Windows.Forms.Panel();
            this.distanceBox = new System.Windows.Forms.TextBox();
            this.distanceHelp = new CoreUI.Cons.baseCon.HelpButtion();
            this.distanceLabel = new System.Windows.Forms.Label();
            this.positionPanel = new CoreUI.SkyPanel();
            this.referenceCombo = new System.Windows.Forms.ComboBox();
            this.conditionPanel = new CoreUI.SkyPanel();
            this.layerCombo = new System.Windows.Forms.ComboBox();
            this.confirmButton = new System.Windows.Forms.Button();
            this.rotateCheck = new System.Windows.Forms.CheckBox();
            this.offsetPanel.SuspendLayout();
            this.titlePanel.SuspendLayout();
            this.positionPanel.SuspendLayout();
            this.conditionPanel.SuspendLayout();
            this.distancePanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // offsetPanel
            // 
            this.offsetPanel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.offsetPanel.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
            this.offsetPanel.ColorBK = System.Drawing.Color.FromArgb(180, 180, 180);
            this.offsetPanel.Controls.Add(this.xOffsetHelp);
            this.offsetPanel.Controls.Add(this.yOffsetHelp);
            this.offsetPanel.Controls.Add(this.xOffsetBox);
            this.offsetPanel.Controls.Add(this.yOffsetBox);
            this.offsetPanel.Controls.Add(this.distancePanel);
            this.offsetPanel.Controls.Add(this.xOffsetLabel);
            this.offsetPanel.Controls.Add(this.yOffsetLabel);
            this.offsetPanel.Location = new System.Drawing.Point(230, 112);
            this.offsetPanel.Name = "offsetPanel";
            this.offsetPanel.Size = new System.Drawing.Size(164, 85);
            this.offsetPanel.TabIndex = 90;
            // 
            // yOffsetLabel
            // 
            this.yOffsetLabel.AutoSize = true;
            this.yOffsetLabel.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
            this.yOffsetLabel.Location = new System.Drawing.Point(8, 36);
            this.yOffsetLabel.Name = "yOffsetLabel";
            this.yOffsetLabel.Size = new System.Drawing.Size(41, 12);
            this.yOffsetLabel.TabIndex = 70;
            this.yOffsetLabel.Text = "Y 偏移:";
            // 
            // xOffsetHelp
            // 
            this.xOffsetHelp.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.xOffsetHelp.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
            this.xOffsetHelp.Cursor = System.Windows.Forms.Cursors.Hand;
            this.xOffsetHelp.HelpCon = this.xOffsetBox;
            this.xOffsetHelp.HelpText = "上下切换";
            this.xOffsetHelp.Location = new System.Drawing.Point(137, 5);
            this.xOffsetHelp.Name = "xOffsetHelp";
            this.xOffsetHelp.Size = new System.Drawing.Size(24, 24);
            this.xOffsetHelp.TabIndex = 82;
            this.xOffsetHelp.Text = "xOffsetHelp";
            this.xOffsetHelp.Visible = false;
            // 
            // xOffsetBox
            // 
            this.xOffsetBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.xOffsetBox.Location = new System.Drawing.Point(49, 5);
            this.xOffsetBox.Name = "xOffsetBox";
            this.xOffsetBox.Size = new System.Drawing.Size(87, 21);
            this.xOffsetBox.TabIndex = 71;
            // 
            // alignLabel
            // 
            this.alignLabel.AutoSize = true;
            this.alignLabel.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
            this.alignLabel.Location = new System.Drawing.Point(4, 64);
            this.alignLabel.Name = "alignLabel";
            this.alignLabel.Size = new System.Drawing.Size(65, 12);
            this.alignLabel.TabIndex = 66;
            this.alignLabel.Text = "对齐方式：";
            // 
            // positionLabel
            // 
            this.positionLabel.AutoSize = true;
            this.positionLabel.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
            this.positionLabel.Location = new System.Drawing.Point(4, 8);
            this.positionLabel.Name = "positionLabel";
            this.positionLabel.Size = new System.Drawing.Size(65, 12);
            this.positionLabel.TabIndex = 0;
            this.positionLabel.Text = "绘制位置：";
            // 
            // alignHelp
            // 
            this.alignHelp.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.alignHelp.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
            this.alignHelp.Cursor = System.Windows.Forms.Cursors.Hand;
            this.alignHelp.HelpCon = this.alignCombo;
            this.alignHelp.HelpText = "对齐方式";
            this.alignHelp.Location = new System.Drawing.Point(202, 57);
            this.alignHelp.Name = "alignHelp";
            this.alignHelp.Size = new System.Drawing.Size(24, 24);
            this.alignHelp.TabIndex = 84;
            this.alignHelp.Text = "alignHelp";
            // 
            // xOffsetLabel
            // 
            this.xOffsetLabel.AutoSize = true;
            this.xOffsetLabel.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
            this.xOffsetLabel.Location = new System.Drawing.Point(8, 9);
            this.xOffsetLabel.Name = "xOffsetLabel";
            this.xOffsetLabel.Size = new System.Drawing.Size(41, 12);
            this.xOffsetLabel.TabIndex = 68;
            this.xOffsetLabel.Text = "X 偏移:";
            // 
            // alignCombo
            // 
            this.alignCombo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.alignCombo.BackColor = System.Drawing.Color.White;
            this.alignCombo.FormattingEnabled = true;
            this.alignCombo.Items.AddRange(new object[] {
            "左上",
            "左中",
            "左下",
            "上中",
            "居中",
            "下中",
            "右上",
            "右中",
            "右下"});
            this.alignCombo.Location = new System.Drawing.Point(68, 60);
            this.alignCombo.Name = "alignCombo";
            this.alignCombo.Size = new System.Drawing.Size(134, 20);
            this.alignCombo.TabIndex = 67;
            this.alignCombo.Text = "居中";
            // 
            // positionCombo
            // 
            this.positionCombo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.positionCombo.BackColor = System.Drawing.Color.White;
            this.positionCombo.FormattingEnabled = true;
            this.positionCombo.Items.AddRange(new object[] {
            Resources2.StringTable.GetString2(15754),
            Resources2.StringTable.GetString2(57576),
            Resources2.StringTable.GetString2(57616),
            Resources2.StringTable.GetString2(57632),
            Resources2.StringTable.GetString2(57648),
            Resources2.StringTable.GetString2(57664),
            Resources2.StringTable.GetString2(57680),
            Resources2.StringTable.GetString2(57696),
            Resources2.StringTable.GetString2(57712),
            Resources2.StringTable.GetString2(57728),
            Resources2.StringTable.GetString2(57584),
            Resources2.StringTable.GetString2(57592),
            Resources2.StringTable.GetString2(57600),
            Resources2.StringTable.GetString2(57608),
            Resources2.StringTable.GetString2(56892),
            Resources2.StringTable.GetString2(57744),
            Resources2.StringTable.GetString2(57750),
            Resources2.StringTable.GetString2(57756),
            Resources2.StringTable.GetString2(57762),
            Resources2.StringTable.GetString2(57768),
            Resources2.StringTable.GetString2(57780),
            Resources2.StringTable.GetString2(57792),
            Resources2.StringTable.GetString2(57804),
            Resources2.StringTable.GetString2(57816),
            Resources2.StringTable.GetString2(57834),
            Resources2.StringTable.GetString2(57852),
            Resources2.StringTable.GetString2(57870)});
            this.positionCombo.Location = new System.Drawing.Point(68, 32);
            this.positionCombo.Name = "positionCombo";
            this.positionCombo.Size = new System.Drawing.Size(134, 20);
            this.positionCombo.TabIndex = 20;
            this.positionCombo.Text = Resources2.StringTable.GetString2(56892);
            this.positionCombo.SelectedIndexChanged += new System.EventHandler(this.positionCombo_SelectedIndexChanged);
            // 
            // titlePanel
            // 
            this.titlePanel.aliType = CoreUI.AliType.中;
            this.titlePanel.AllCon = null;
            this.titlePanel.BodyNoBackColor = false;
            this.titlePanel.Controls.Add(this.rotateCheck);
            this.titlePanel.Controls.Add(this.positionPanel);
            this.titlePanel.Controls.Add(this.conditionPanel);
            this.titlePanel.Controls.Add(this.offsetPanel);
            this.titlePanel.Controls.Add(this.confirmButton);
            this.titlePanel.Controls.Add(this.layerHelp);
            this.titlePanel.Controls.Add(this.levelHelp);
            this.titlePanel.Controls.Add(this.levelCombo);
            this.titlePanel.Controls.Add(this.layerCombo);
            this.titlePanel.Controls.Add(this.levelLabel);
            this.titlePanel.Controls.Add(this.layerLabel);
            this.titlePanel.direction = CoreUI.Direction.纵向;
            this.titlePanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.titlePanel.Location = new System.Drawing.Point(0, 0);
            this.titlePanel.Name = "titlePanel";
            this.titlePanel.Size = new System.Drawing.Size(394, 382);
            this.titlePanel.TabIndex = 70;
            this.titlePanel.TitleHeight = 25;
            this.titlePanel.TitleText = "标注压盖设置";
            this.titlePanel.内容填充颜色 = System.Drawing.Color.FromArgb(250, 250, 250);
            this.titlePanel.字体颜色 = System.Drawing.Color.FromArgb(0, 0, 0);
            this.titlePanel.是否自动颜色 = false;
            this.titlePanel.标题填充颜色 = System.Drawing.Color.FromArgb(230, 230, 230);
            this.titlePanel.边框颜色 = System.Drawing.Color.FromArgb(180, 180, 180);
            // 
            // yOffsetBox
            // 
            this.yOffsetBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.yOffsetBox.Location = new System.Drawing.Point(49, 31);
            this.yOffsetBox.Name = "yOffsetBox";
            this.yOffsetBox.Size = new System.Drawing.Size(87, 21);
            this.yOffsetBox.TabIndex = 72;
            // 
            // layerLabel
            // 
            this.layerLabel.AutoSize = true;
            this.layerLabel.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
            this.layerLabel.Location = new System.Drawing.Point(15, 35);
            this.layerLabel.Name = "layerLabel";
            this.layerLabel.Size = new System.Drawing.Size(65, 12);
            this.layerLabel.TabIndex = 73;
            this.layerLabel.Text = "标签类型：";
            // 
            // conditionCombo
            // 
            this.conditionCombo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.conditionCombo.BackColor = System.Drawing.Color.White;
            this.conditionCombo.FormattingEnabled = true;
            this.conditionCombo.Items.AddRange(new object[] {
            Resources2.StringTable.GetString2(24946),
            Resources2.StringTable.GetString2(56522),
            Resources2.StringTable.GetString2(56536),
            Resources2.StringTable.GetString2(57912),
            Resources2.StringTable.GetString2(24930),
            Resources2.StringTable.GetString2(24958),
            Resources2.StringTable.GetString2(57928),
            Resources2.StringTable.GetString2(57958)});
            this.conditionCombo.Location = new System.Drawing.Point(79, 4);
            this.conditionCombo.Name = "conditionCombo";
            this.conditionCombo.Size = new System.Drawing.Size(285, 20);
            this.conditionCombo.TabIndex = 76;
            this.conditionCombo.Text = Resources2.StringTable.GetString2(24946);
            // 
            // conditionLabel
            // 
            this.conditionLabel.AutoSize = true;
            this.conditionLabel.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
            this.conditionLabel.Location = new System.Drawing.Point(15, 8);
            this.conditionLabel.Name = "conditionLabel";
            this.conditionLabel.Size = new System.Drawing.Size(65, 12);
            this.conditionLabel.TabIndex = 75;
            this.conditionLabel.Text = "生效条件：";
            // 
            // levelCombo
            // 
            this.levelCombo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.levelCombo.BackColor = System.Drawing.Color.White;
            this.levelCombo.FormattingEnabled = true;
            this.levelCombo.Items.AddRange(new object[] {
            "999",
            "10000",
            "标记001",
            "自定义",
            "标记021",
            "标记024",
            "标记048",
            "标记031",
            "标记033",
            "标记049"});
            this.levelCombo.Location = new System.Drawing.Point(125, 286);
            this.levelCombo.Name = "levelCombo";
            this.levelCombo.Size = new System.Drawing.Size(238, 20);
            this.levelCombo.TabIndex = 78;
            this.levelCombo.Text = Resources2.StringTable.GetString2(56700);
            this.levelCombo.Visible = false;
            // 
            // levelLabel
            // 
            this.levelLabel.AutoSize = true;
            this.levelLabel.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
            this.levelLabel.Location = new System.Drawing.Point(4, 289);
            this.levelLabel.Name = "levelLabel";
            this.levelLabel.Size = new System.Drawing.Size(125, 12);
            this.levelLabel.TabIndex = 77;
            this.levelLabel.Text = "标注显示级别 ：";
            this.levelLabel.Visible = false;
            // 
            // referenceLabel
            // 
            this.referenceLabel.AutoSize = true;
            this.referenceLabel.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
            this.referenceLabel.Location = new System.Drawing.Point(4, 35);
            this.referenceLabel.Name = "referenceLabel";
            this.referenceLabel.Size = new System.Drawing.Size(65, 12);
            this.referenceLabel.TabIndex = 2;
            this.referenceLabel.Text = "位移参考：";
            // 
            // levelHelp
            // 
            this.levelHelp.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.levelHelp.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
            this.levelHelp.Cursor = System.Windows.Forms.Cursors.Hand;
            this.levelHelp.HelpCon = this.levelCombo;
            this.levelHelp.HelpText = "标注显示级别";
            this.levelHelp.Location = new System.Drawing.Point(366, 285);
            this.levelHelp.Name = "levelHelp";
            this.levelHelp.Size = new System.Drawing.Size(24, 24);
            this.levelHelp.TabIndex = 79;
            this.levelHelp.Text = "levelHelp";
            this.levelHelp.Visible = false;
            // 
            // layerHelp
            // 
            this.layerHelp.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.layerHelp.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
            this.layerHelp.Cursor = System.Windows.Forms.Cursors.Hand;
            this.layerHelp.HelpCon = this.layerCombo;
            this.layerHelp.HelpText = "标注类型";
            this.layerHelp.Location = new System.Drawing.Point(367, 32);
            this.layerHelp.Name = "layerHelp";
            this.layerHelp.Size = new System.Drawing.Size(24, 24);
            this.layerHelp.TabIndex = 80;
            this.layerHelp.Text = "layerHelp";
            // 
            // conditionHelp
            // 
            this.conditionHelp.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.conditionHelp.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
            this.conditionHelp.Cursor = System.Windows.Forms.Cursors.Hand;
            this.conditionHelp.HelpCon = this.conditionCombo;
            this.conditionHelp.HelpText = "标志类型";
            this.conditionHelp.Location = new System.Drawing.Point(367, 1);
            this.conditionHelp.Name = "conditionHelp";
            this.conditionHelp.Size = new System.Drawing.Size(24, 24);
            this.conditionHelp.TabIndex = 81;
            this.conditionHelp.Text = "conditionHelp";
            // 
            // positionHelp
            // 
            this.positionHelp.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.positionHelp.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
            this.positionHelp.Cursor = System.Windows.Forms.Cursors.Hand;
            this.positionHelp.HelpCon = this.positionCombo;
            this.positionHelp.HelpText = "和三态";
            this.positionHelp.Location = new System.Drawing.Point(202, 32);
            this.positionHelp.Name = "positionHelp";
            this.positionHelp.Size = new System.Drawing.Size(24, 24);
            this.positionHelp.TabIndex = 83;
            this.positionHelp.Text = "positionHelp";
            // 
            // referenceHelp
            // 
            this.referenceHelp.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.referenceHelp.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
            this.referenceHelp.Cursor = System.Windows.Forms.Cursors.Hand;
            this.referenceHelp.HelpCon = this.referenceCombo;
            this.referenceHelp.HelpText = "设置偏移位置";
            this.referenceHelp.Location = new System.Drawing.Point(202, 2);
            this.referenceHelp.Name = "referenceHelp";
            this.referenceHelp.Size = new System.Drawing.Size(24, 24);
            this.referenceHelp.TabIndex = 82;
            this.referenceHelp.Text = "referenceHelp";
            // 
            // emptyInvalidCheck
            // 
            this.emptyInvalidCheck.AutoSize = true;
            this.emptyInvalidCheck.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
            this.emptyInvalidCheck.Location = new System.Drawing.Point(79, 33);
            this.emptyInvalidCheck.Name = "emptyInvalidCheck";
            this.emptyInvalidCheck.Size = new System.Drawing.Size(60, 16);
            this.emptyInvalidCheck.TabIndex = 85;
            this.emptyInvalidCheck.Text = "或为空";
            this.emptyInvalidCheck.UseVisualStyleBackColor = false;
            // 
            // invalidTextLabel
            // 
            this.invalidTextLabel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.invalidTextLabel.AutoSize = true;
            this.invalidTextLabel.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
            this.invalidTextLabel.Location = new System.Drawing.Point(284, 35);
            this.invalidTextLabel.Name = "invalidTextLabel";
            this.invalidTextLabel.Size = new System.Drawing.Size(77, 12);
            this.invalidTextLabel.TabIndex = 87;
            this.invalidTextLabel.Text = "产生条件：";
            // 
            // invalidTextCombo
            // 
            this.invalidTextCombo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.invalidTextCombo.BackColor = System.Drawing.Color.White;
            this.invalidTextCombo.FormattingEnabled = true;
            this.invalidTextCombo.Location = new System.Drawing.Point(139, 31);
            this.invalidTextCombo.Name = "invalidTextCombo";
            this.invalidTextCombo.Size = new System.Drawing.Size(144, 20);
            this.invalidTextCombo.TabIndex = 86;
            // 
            // invalidTextHelp
            // 
            this.invalidTextHelp.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.invalidTextHelp.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
            this.invalidTextHelp.Cursor = System.Windows.Forms.Cursors.Hand;
            this.invalidTextHelp.HelpCon = this.invalidTextCombo;
            this.invalidTextHelp.HelpText = "标注失效文本";
            this.invalidTextHelp.Location = new System.Drawing.Point(367, 29);
            this.invalidTextHelp.Name = "invalidTextHelp";
            this.invalidTextHelp.Size = new System.Drawing.Size(24, 21);
            this.invalidTextHelp.TabIndex = 88;
            this.invalidTextHelp.Text = "invalidTextHelp";
            // 
            // yOffsetHelp
            // 
            this.yOffsetHelp.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.yOffsetHelp.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
            this.yOffsetHelp.Cursor = System.Windows.Forms.Cursors.Hand;
            this.yOffsetHelp.HelpCon = this.yOffsetBox;
            this.yOffsetHelp.HelpText = "上下切换";
            this.yOffsetHelp.Location = new System.Drawing.Point(137, 28);
            this.yOffsetHelp.Name = "yOffsetHelp";
            this.yOffsetHelp.Size = new System.Drawing.Size(24, 24);
            this.yOffsetHelp.TabIndex = 81;
            this.yOffsetHelp.Text = "yOffsetHelp";
            this.yOffsetHelp.Visible = false;
            // 
            // distancePanel
            // 
            this.distancePanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.distancePanel.Controls.Add(this.distanceBox);
            this.distancePanel.Controls.Add(this.distanceHelp);
            this.distancePanel.Controls.Add(this.distanceLabel);
            this.distancePanel.Location = new System.Drawing.Point(4, 56);
            this.distancePanel.Name = "distancePanel";
            this.distancePanel.Size = new System.Drawing.Size(157, 24);
            this.distancePanel.TabIndex = 75;
            // 
            // distanceBox
            // 
            this.distanceBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.distanceBox.Location = new System.Drawing.Point(45, 2);
            this.distanceBox.Name = "distanceBox";
            this.distanceBox.Size = new System.Drawing.Size(87, 21);
            this.distanceBox.TabIndex = 74;
            // 
            // distanceHelp
            // 
            this.distanceHelp.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.distanceHelp.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
            this.distanceHelp.Cursor = System.Windows.Forms.Cursors.Hand;
            this.distanceHelp.HelpCon = this.distanceBox;
            this.distanceHelp.HelpText = "偏移位置";
            this.distanceHelp.Location = new System.Drawing.Point(131, 0);
            this.distanceHelp.Name = "distanceHelp";
            this.distanceHelp.Size = new System.Drawing.Size(24, 24);
            this.distanceHelp.TabIndex = 80;
            this.distanceHelp.Text = "distanceHelp";
            this.distanceHelp.Visible = false;
            // 
            // distanceLabel
            // 
            this.distanceLabel.AutoSize = true;
            this.distanceLabel.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
            this.distanceLabel.Location = new System.Drawing.Point(6, 6);
            this.distanceLabel.Name = "distanceLabel";
            this.distanceLabel.Size = new System.Drawing.Size(35, 12);
            this.distanceLabel.TabIndex = 73;
            this.distanceLabel.Text = "偏移:";
            // 
            // positionPanel
            // 
            this.positionPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.positionPanel.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
            this.positionPanel.ColorBK = System.Drawing.Color.FromArgb(180, 180, 180);
            this.positionPanel.Controls.Add(this.referenceCombo);
            this.positionPanel.Controls.Add(this.referenceLabel);
            this.positionPanel.Controls.Add(this.positionLabel);
            this.positionPanel.Controls.Add(this.alignLabel);
            this.positionPanel.Controls.Add(this.alignHelp);
            this.positionPanel.Controls.Add(this.alignCombo);
            this.positionPanel.Controls.Add(this.positionHelp);
            this.positionPanel.Controls.Add(this.positionCombo);
            this.positionPanel.Controls.Add(this.referenceHelp);
            this.positionPanel.Location = new System.Drawing.Point(0, 112);
            this.positionPanel.Name = "positionPanel";
            this.positionPanel.Size = new System.Drawing.Size(231, 85);
            this.positionPanel.TabIndex = 92;
            // 
            // referenceCombo
            // 
            this.referenceCombo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.referenceCombo.BackColor = System.Drawing.Color.White;
            this.referenceCombo.FormattingEnabled = true;
            this.referenceCombo.Items.AddRange(new object[] {
            "外图框",
            "版面区留白",
            "版面区",
            "图形",
            "边框"});
            this.referenceCombo.Location = new System.Drawing.Point(68, 4);
            this.referenceCombo.Name = "referenceCombo";
            this.referenceCombo.Size = new System.Drawing.Size(134, 20);
            this.referenceCombo.TabIndex = 1;
            this.referenceCombo.Text = "图形";
            // 
            // conditionPanel
            // 
            this.conditionPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.conditionPanel.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
            this.conditionPanel.ColorBK = System.Drawing.Color.FromArgb(180, 180, 180);
            this.conditionPanel.Controls.Add(this.invalidTextCombo);
            this.conditionPanel.Controls.Add(this.conditionCombo);
            this.conditionPanel.Controls.Add(this.conditionLabel);
            this.conditionPanel.Controls.Add(this.conditionHelp);
            this.conditionPanel.Controls.Add(this.invalidTextHelp);
            this.conditionPanel.Controls.Add(this.emptyInvalidCheck);
            this.conditionPanel.Controls.Add(this.invalidTextLabel);
            this.conditionPanel.Location = new System.Drawing.Point(0, 57);
            this.conditionPanel.Name = "conditionPanel";
            this.conditionPanel.Size = new System.Drawing.Size(394, 56);
            this.conditionPanel.TabIndex = 91;
            // 
            // layerCombo
            // 
            this.layerCombo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.layerCombo.BackColor = System.Drawing.Color.White;
            this.layerCombo.FormattingEnabled = true;
            this.layerCombo.Location = new System.Drawing.Point(79, 32);
            this.layerCombo.Name = "layerCombo";
            this.layerCombo.Size = new System.Drawing.Size(204, 20);
            this.layerCombo.TabIndex = 74;
            // 
            // confirmButton
            // 
            this.confirmButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.confirmButton.Location = new System.Drawing.Point(290, 32);
            this.confirmButton.Name = "confirmButton";
            this.confirmButton.Size = new System.Drawing.Size(74, 23);
            this.confirmButton.TabIndex = 89;
            this.confirmButton.Text = "标注配置";
            this.confirmButton.UseVisualStyleBackColor = true;
            this.confirmButton.Click += new System.EventHandler(this.显示标注选择窗口);
            // 
            // rotateCheck
            // 
            this.rotateCheck.AutoSize = true;
            this.rotateCheck.BackColor = System.Drawing.Color.FromArgb(230, 230, 230);
            this.rotateCheck.Location = new System.Drawing.Point(6, 5);
            this.rotateCheck.Name = "rotateCheck";
            this.rotateCheck.Size = new System.Drawing.Size(72, 16);
            this.rotateCheck.TabIndex = 93;
            this.rotateCheck.Text = "旋转防压盖";
            this.rotateCheck.UseVisualStyleBackColor = false;
            // 
            // _标注压盖设置窗口
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.titlePanel);
            this.Name = "_标注压盖设置窗口";
            this.Size = new System.Drawing.Size(394, 382);
            this.titlePanel.ResumeLayout(false);
            this.titlePanel.PerformLayout();
            this.positionPanel.ResumeLayout(false);
            this.positionPanel.PerformLayout();
            this.conditionPanel.ResumeLayout(false);
            this.conditionPanel.PerformLayout();
            this.offsetPanel.ResumeLayout(false);
            this.offsetPanel.PerformLayout();
            this.distancePanel.ResumeLayout(false);
            this.distancePanel.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// Null until RefreshLayers stores it; the layer handler takes every label list from here.
        /// </summary>
        private RalvoDor._3输出.导航.MapForm.zdCachOp zdCachOp;
        /// <summary>
        /// External combo boxes that receive the same label list as invalidTextCombo on each layer
        /// change.
        /// </summary>
        private ComboBox[] zdBoxes;

        /// <summary>
        /// Open label browser window, or null when none is shown.
        /// </summary>
        private LabBrowseForm labelBrowser;
        /// <summary>
        /// Both start false, which selects the general label list.
        /// </summary>
        private bool is界址线 = false, is行政区划 = false;
        private System.ComponentModel.IContainer components;


        private SkyTitlePanel titlePanel;
        private ComboBox alignCombo;
        private ComboBox referenceCombo;
        private ComboBox positionCombo;
        /// <summary>
        /// Its Click opens the label browser through 显示标注选择窗口.
        /// </summary>
        public Button confirmButton;
        private Label alignLabel;
        private Label positionLabel;
        private Label referenceLabel;
        /// <summary>
        /// Holds the layer name passed to every zdCachOp lookup.
        /// </summary>
        public ComboBox layerCombo;
        private Label yOffsetLabel;
        private Label xOffsetLabel;
        private TextBox yOffsetBox;
        private TextBox xOffsetBox;
        private Label layerLabel;
        private ComboBox conditionCombo;
        private Label conditionLabel;
        /// <summary>
        /// Hidden in the designer, yet Validate still requires a decimal here, and BuildConfig
        /// stores it as 压盖级别.
        /// </summary>
        private ComboBox levelCombo;
        private Label levelLabel;
        private HelpButtion levelHelp;
        private HelpButtion layerHelp;
        private HelpButtion conditionHelp;
        private HelpButtion positionHelp;
        private HelpButtion referenceHelp;
        private HelpButtion alignHelp;
        private CheckBox emptyInvalidCheck;
        private Label invalidTextLabel;
        private ComboBox invalidTextCombo;
        private HelpButtion invalidTextHelp;
        private SkyPanel offsetPanel;
        private HelpButtion xOffsetHelp;
        private HelpButtion yOffsetHelp;
        /// <summary>
        /// Shown or hidden by positionCombo_SelectedIndexChanged.
        /// </summary>
        private Panel distancePanel;
        private TextBox distanceBox;
        private HelpButtion distanceHelp;
        private Label distanceLabel;
        private SkyPanel positionPanel;
        private SkyPanel conditionPanel;
        /// <summary>
        /// Its Checked state becomes 旋转防压盖 in BuildConfig.
        /// </summary>
        private CheckBox rotateCheck;
    }
}
