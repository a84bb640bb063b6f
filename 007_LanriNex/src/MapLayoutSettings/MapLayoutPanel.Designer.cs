namespace MapLayoutSettings
{
    partial class MapLayoutPanel
    {
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private CoreUI.SkyTitlePanel titlePanel;
        private CoreUI.Cons.baseCon.HelpButtion btnTemplateHelp;
        private System.Windows.Forms.RadioButton rbTemplate;
        private System.Windows.Forms.RadioButton rbVertical;
        private System.Windows.Forms.ComboBox cbCol;
        private System.Windows.Forms.ComboBox cbRow;
        private System.Windows.Forms.CheckBox chkAdaptive;
        private CoreUI.Cons.baseCon.HelpButtion btnAdaptiveHelp;
        private CoreUI.Cons.baseCon.HelpButtion btnColumnCountHelp;
        private System.Windows.Forms.TextBox txtColumnCount;
        private System.Windows.Forms.Label lblColumnCount;
        private CoreUI.Cons.baseCon.HelpButtion btnVerticalGapHelp;
        private System.Windows.Forms.TextBox txtVerticalGap;
        private CoreUI.Cons.baseCon.HelpButtion btnHorizontalGapHelp;
        private System.Windows.Forms.TextBox txtHorizontalGap;
        private System.Windows.Forms.Label lblVerticalGap;
        private System.Windows.Forms.Label lblHorizontalGap;

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.titlePanel = new CoreUI.SkyTitlePanel();
            this.btnVerticalGapHelp = new CoreUI.Cons.baseCon.HelpButtion();
            this.txtVerticalGap = new System.Windows.Forms.TextBox();
            this.btnHorizontalGapHelp = new CoreUI.Cons.baseCon.HelpButtion();
            this.txtHorizontalGap = new System.Windows.Forms.TextBox();
            this.lblVerticalGap = new System.Windows.Forms.Label();
            this.lblHorizontalGap = new System.Windows.Forms.Label();
            this.btnColumnCountHelp = new CoreUI.Cons.baseCon.HelpButtion();
            this.txtColumnCount = new System.Windows.Forms.TextBox();
            this.lblColumnCount = new System.Windows.Forms.Label();
            this.btnAdaptiveHelp = new CoreUI.Cons.baseCon.HelpButtion();
            this.chkAdaptive = new System.Windows.Forms.CheckBox();
            this.rbVertical = new System.Windows.Forms.RadioButton();
            this.btnTemplateHelp = new CoreUI.Cons.baseCon.HelpButtion();
            this.cbRow = new System.Windows.Forms.ComboBox();
            this.cbCol = new System.Windows.Forms.ComboBox();
            this.rbTemplate = new System.Windows.Forms.RadioButton();
            this.titlePanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // titlePanel
            // 
            this.titlePanel.aliType = CoreUI.AliType.中;
            this.titlePanel.AllCon = null;
            this.titlePanel.BodyNoBackColor = false;
            this.titlePanel.Controls.Add(this.btnVerticalGapHelp);
            this.titlePanel.Controls.Add(this.btnHorizontalGapHelp);
            this.titlePanel.Controls.Add(this.txtVerticalGap);
            this.titlePanel.Controls.Add(this.lblVerticalGap);
            this.titlePanel.Controls.Add(this.txtHorizontalGap);
            this.titlePanel.Controls.Add(this.lblHorizontalGap);
            this.titlePanel.Controls.Add(this.btnColumnCountHelp);
            this.titlePanel.Controls.Add(this.txtColumnCount);
            this.titlePanel.Controls.Add(this.lblColumnCount);
            this.titlePanel.Controls.Add(this.btnAdaptiveHelp);
            this.titlePanel.Controls.Add(this.rbVertical);
            this.titlePanel.Controls.Add(this.btnTemplateHelp);
            this.titlePanel.Controls.Add(this.chkAdaptive);
            this.titlePanel.Controls.Add(this.cbRow);
            this.titlePanel.Controls.Add(this.cbCol);
            this.titlePanel.Controls.Add(this.rbTemplate);
            this.titlePanel.direction = default(CoreUI.Direction);
            this.titlePanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.titlePanel.Location = new System.Drawing.Point(0, 0);
            this.titlePanel.Name = "titlePanel";
            this.titlePanel.Size = new System.Drawing.Size(485, 429);
            this.titlePanel.TabIndex = 87;
            this.titlePanel.TitleHeight = 1;
            this.titlePanel.TitleText = "";
            this.titlePanel.内容填充颜色 = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
            this.titlePanel.字体颜色 = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.titlePanel.是否自动颜色 = false;
            this.titlePanel.标题填充颜色 = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(230)))), ((int)(((byte)(230)))));
            this.titlePanel.边框颜色 = System.Drawing.Color.FromArgb(((int)(((byte)(180)))), ((int)(((byte)(180)))), ((int)(((byte)(180)))));
            // 
            // btnVerticalGapHelp
            // 
            this.btnVerticalGapHelp.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnVerticalGapHelp.HelpCon = this.txtVerticalGap;
            this.btnVerticalGapHelp.HelpText = "留空则使用默认值——横向间隔为1.2倍的子图框短边长度";
            this.btnVerticalGapHelp.Location = new System.Drawing.Point(202, 123);
            this.btnVerticalGapHelp.Name = "btnVerticalGapHelp";
            this.btnVerticalGapHelp.Size = new System.Drawing.Size(24, 24);
            this.btnVerticalGapHelp.TabIndex = 100;
            this.btnVerticalGapHelp.Text = "btnVerticalGapHelp";
            // 
            // txtVerticalGap
            // 
            this.txtVerticalGap.Location = new System.Drawing.Point(114, 124);
            this.txtVerticalGap.Name = "txtVerticalGap";
            this.txtVerticalGap.Size = new System.Drawing.Size(81, 21);
            this.txtVerticalGap.TabIndex = 98;
            // 
            // btnHorizontalGapHelp
            // 
            this.btnHorizontalGapHelp.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnHorizontalGapHelp.HelpCon = this.txtHorizontalGap;
            this.btnHorizontalGapHelp.HelpText = "横向间隔指的是在需要排版多列时列之间的距离。留空则使用默认值——横向间隔为1.2倍的子图框短边长度";
            this.btnHorizontalGapHelp.Location = new System.Drawing.Point(201, 93);
            this.btnHorizontalGapHelp.Name = "btnHorizontalGapHelp";
            this.btnHorizontalGapHelp.Size = new System.Drawing.Size(24, 24);
            this.btnHorizontalGapHelp.TabIndex = 99;
            this.btnHorizontalGapHelp.Text = "btnHorizontalGapHelp";
            // 
            // txtHorizontalGap
            // 
            this.txtHorizontalGap.Location = new System.Drawing.Point(114, 94);
            this.txtHorizontalGap.Name = "txtHorizontalGap";
            this.txtHorizontalGap.Size = new System.Drawing.Size(81, 21);
            this.txtHorizontalGap.TabIndex = 96;
            this.txtHorizontalGap.Paint += new System.Windows.Forms.PaintEventHandler(this.txtHorizontalGap_Paint);
            this.txtHorizontalGap.TextChanged += new System.EventHandler(this.txtHorizontalGap_TextChanged);
            // 
            // lblVerticalGap
            // 
            this.lblVerticalGap.AutoSize = true;
            this.lblVerticalGap.Location = new System.Drawing.Point(15, 127);
            this.lblVerticalGap.Name = "lblVerticalGap";
            this.lblVerticalGap.Size = new System.Drawing.Size(95, 12);
            this.lblVerticalGap.TabIndex = 97;
            this.lblVerticalGap.Text = "纵向间隔（米）：";
            // 
            // lblHorizontalGap
            // 
            this.lblHorizontalGap.AutoSize = true;
            this.lblHorizontalGap.Location = new System.Drawing.Point(15, 97);
            this.lblHorizontalGap.Name = "lblHorizontalGap";
            this.lblHorizontalGap.Size = new System.Drawing.Size(95, 12);
            this.lblHorizontalGap.TabIndex = 95;
            this.lblHorizontalGap.Text = "横向间隔（米）：";
            // 
            // btnColumnCountHelp
            // 
            this.btnColumnCountHelp.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnColumnCountHelp.HelpCon = this.txtColumnCount;
            this.btnColumnCountHelp.HelpText = "当设置排版为 垂直列排版 或 垂直行排版 时此项目可自定义";
            this.btnColumnCountHelp.Location = new System.Drawing.Point(202, 157);
            this.btnColumnCountHelp.Name = "btnColumnCountHelp";
            this.btnColumnCountHelp.Size = new System.Drawing.Size(24, 24);
            this.btnColumnCountHelp.TabIndex = 94;
            this.btnColumnCountHelp.Text = "btnColumnCountHelp";
            // 
            // txtColumnCount
            // 
            this.txtColumnCount.Location = new System.Drawing.Point(114, 158);
            this.txtColumnCount.Name = "txtColumnCount";
            this.txtColumnCount.Size = new System.Drawing.Size(81, 21);
            this.txtColumnCount.TabIndex = 93;
            this.txtColumnCount.TextChanged += new System.EventHandler(this.txtColumnCount_TextChanged);
            // 
            // lblColumnCount
            // 
            this.lblColumnCount.AutoSize = true;
            this.lblColumnCount.Location = new System.Drawing.Point(15, 162);
            this.lblColumnCount.Name = "lblColumnCount";
            this.lblColumnCount.Size = new System.Drawing.Size(95, 12);
            this.lblColumnCount.TabIndex = 92;
            this.lblColumnCount.Text = "排版列数(1-10)：";
            // 
            // btnAdaptiveHelp
            // 
            this.btnAdaptiveHelp.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnAdaptiveHelp.HelpCon = this.chkAdaptive;
            this.btnAdaptiveHelp.HelpText = "启用自适应排版可以使用自定义的排版列数试图获取较为精美的视觉效果，但是排版列数仍然需要根据子图框的数量进行调节如10张子图框如果需要获取1:3的长宽比例就需要将排版列数设置为3，子图框的排版效果会根据横向间隔，纵向间隔以及子图框本身的形状进行最佳排版";
            this.btnAdaptiveHelp.Location = new System.Drawing.Point(124, 63);
            this.btnAdaptiveHelp.Name = "btnAdaptiveHelp";
            this.btnAdaptiveHelp.Size = new System.Drawing.Size(24, 24);
            this.btnAdaptiveHelp.TabIndex = 89;
            this.btnAdaptiveHelp.Text = "btnAdaptiveHelp";
            // 
            // chkAdaptive
            // 
            this.chkAdaptive.AutoSize = true;
            this.chkAdaptive.Location = new System.Drawing.Point(14, 69);
            this.chkAdaptive.Name = "chkAdaptive";
            this.chkAdaptive.Size = new System.Drawing.Size(108, 16);
            this.chkAdaptive.TabIndex = 86;
            this.chkAdaptive.Text = "启用自适应排版";
            this.chkAdaptive.UseVisualStyleBackColor = true;
            // 
            // rbVertical
            // 
            this.rbVertical.AutoSize = true;
            this.rbVertical.Location = new System.Drawing.Point(13, 40);
            this.rbVertical.Name = "rbVertical";
            this.rbVertical.Size = new System.Drawing.Size(191, 16);
            this.rbVertical.TabIndex = 91;
            this.rbVertical.TabStop = true;
            this.rbVertical.Text = "垂直列排布子图框";
            this.rbVertical.UseVisualStyleBackColor = true;
            // 
            // btnTemplateHelp
            // 
            this.btnTemplateHelp.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnTemplateHelp.HelpCon = null;
            this.btnTemplateHelp.HelpText = "使用模板子图框——>模板也需要当前相同的排列方式以自动匹配生成合适的排版。";
            this.btnTemplateHelp.Location = new System.Drawing.Point(204, 35);
            this.btnTemplateHelp.Name = "btnTemplateHelp";
            this.btnTemplateHelp.Size = new System.Drawing.Size(24, 24);
            this.btnTemplateHelp.TabIndex = 88;
            this.btnTemplateHelp.Text = "btnTemplateHelp";
            // 
            // cbRow
            // 
            this.cbRow.BackColor = System.Drawing.Color.White;
            this.cbRow.FormattingEnabled = true;
            this.cbRow.Items.AddRange(new object[] {
            "1",
            "2",
            "3",
            "4",
            "5",
            "6",
            "7",
            "8",
            "9"});
            this.cbRow.Location = new System.Drawing.Point(85, 12);
            this.cbRow.Name = "cbRow";
            this.cbRow.Size = new System.Drawing.Size(36, 20);
            this.cbRow.TabIndex = 1;
            // 
            // cbCol
            // 
            this.cbCol.BackColor = System.Drawing.Color.White;
            this.cbCol.FormattingEnabled = true;
            this.cbCol.Items.AddRange(new object[] {
            "1",
            "2",
            "3",
            "4",
            "5",
            "6",
            "7",
            "8",
            "9"});
            this.cbCol.Location = new System.Drawing.Point(144, 11);
            this.cbCol.Name = "cbCol";
            this.cbCol.Size = new System.Drawing.Size(36, 20);
            this.cbCol.TabIndex = 2;
            this.cbCol.UseWaitCursor = true;
            // 
            // rbTemplate
            // 
            this.rbTemplate.AutoSize = true;
            this.rbTemplate.Location = new System.Drawing.Point(13, 12);
            this.rbTemplate.Name = "rbTemplate";
            this.rbTemplate.Size = new System.Drawing.Size(251, 16);
            this.rbTemplate.TabIndex = 90;
            this.rbTemplate.TabStop = true;
            this.rbTemplate.Text = "按照模板子图框排版";
            this.rbTemplate.UseVisualStyleBackColor = true;
            // 
            // MapLayoutPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
            this.Controls.Add(this.titlePanel);
            this.Name = "MapLayoutPanel";
            this.Size = new System.Drawing.Size(485, 429);
            this.titlePanel.ResumeLayout(false);
            this.titlePanel.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
