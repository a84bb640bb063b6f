namespace CuttingLabelForms {
    
    
    internal partial class CuttingLabelSettingsPanel {
        
        private void InitializeComponent() {
            this.panel0 = new CoreUI.SkyPanel();
            this.chk_共线不注记 = new System.Windows.Forms.CheckBox();
            this.radioButton1 = new System.Windows.Forms.RadioButton();
            this.radioControl_InCutting = new System.Windows.Forms.RadioButton();
            this.skyPanel4 = new CoreUI.SkyPanel();
            this.chk_isUseTable = new System.Windows.Forms.CheckBox();
            this.Btn_edit = new System.Windows.Forms.Button();
            this.DuanJuJuLi_txt = new System.Windows.Forms.TextBox();
            this.helpButtion2 = new CoreUI.Cons.baseCon.HelpButtion();
            this.label3qw = new System.Windows.Forms.Label();
            this.skyPanel3 = new CoreUI.SkyPanel();
            this.chk_智能调整字头方向 = new System.Windows.Forms.CheckBox();
            this.chk_isRotate = new System.Windows.Forms.CheckBox();
            this.ShuXian_Distance_txt = new System.Windows.Forms.TextBox();
            this.label4ww = new System.Windows.Forms.Label();
            this.skyPanel0 = new CoreUI.SkyPanel();
            this.skyPanel1 = new CoreUI.SkyPanel();
            this.helpButtion1 = new CoreUI.Cons.baseCon.HelpButtion();
            this.MaxVal_txt = new System.Windows.Forms.TextBox();
            this.label3qww = new System.Windows.Forms.Label();
            this.Min_txt = new System.Windows.Forms.TextBox();
            this.label34 = new System.Windows.Forms.Label();
            this.skyPanel5 = new CoreUI.SkyPanel();
            this.HeCheJiaoDu_txt = new System.Windows.Forms.TextBox();
            this.chk_IsCombineText = new System.Windows.Forms.CheckBox();
            this.annotationPicker = new AnnotationControls.TextStyleSettingsControl();
            this.panel0.SuspendLayout();
            this.skyPanel4.SuspendLayout();
            this.skyPanel3.SuspendLayout();
            this.skyPanel0.SuspendLayout();
            this.skyPanel1.SuspendLayout();
            this.skyPanel5.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel0
            // 
            this.panel0.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel0.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
            this.panel0.ColorBK = System.Drawing.Color.FromArgb(180, 180, 180);
            this.panel0.Controls.Add(this.chk_共线不注记);
            this.panel0.Controls.Add(this.radioButton1);
            this.panel0.Controls.Add(this.radioControl_InCutting);
            this.panel0.Location = new System.Drawing.Point(0, 277);
            this.panel0.Name = "panel0";
            this.panel0.Size = new System.Drawing.Size(444, 39);
            this.panel0.TabIndex = 72;
            // 
            // chk_共线不注记
            // 
            this.chk_共线不注记.AutoSize = true;
            this.chk_共线不注记.Location = new System.Drawing.Point(266, 12);
            this.chk_共线不注记.Name = "chk_共线不注记";
            this.chk_共线不注记.Size = new System.Drawing.Size(156, 16);
            this.chk_共线不注记.TabIndex = 2;
            this.chk_共线不注记.Text = "共线不注记";
            this.chk_共线不注记.UseVisualStyleBackColor = true;
            // 
            // radioButton1
            // 
            this.radioButton1.AutoSize = true;
            this.radioButton1.Location = new System.Drawing.Point(135, 11);
            this.radioButton1.Name = "radioButton1";
            this.radioButton1.Size = new System.Drawing.Size(107, 16);
            this.radioButton1.TabIndex = 1;
            this.radioButton1.TabStop = true;
            this.radioButton1.Text = "注记在图廓外";
            this.radioButton1.UseVisualStyleBackColor = true;
            // 
            // radioControl_InCutting
            // 
            this.radioControl_InCutting.AutoSize = true;
            this.radioControl_InCutting.Location = new System.Drawing.Point(14, 11);
            this.radioControl_InCutting.Name = "radioControl_InCutting";
            this.radioControl_InCutting.Size = new System.Drawing.Size(107, 16);
            this.radioControl_InCutting.TabIndex = 0;
            this.radioControl_InCutting.TabStop = true;
            this.radioControl_InCutting.Text = "注记在图廓内";
            this.radioControl_InCutting.UseVisualStyleBackColor = true;
            // 
            // skyPanel4
            // 
            this.skyPanel4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.skyPanel4.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
            this.skyPanel4.ColorBK = System.Drawing.Color.FromArgb(180, 180, 180);
            this.skyPanel4.Controls.Add(this.chk_isUseTable);
            this.skyPanel4.Controls.Add(this.Btn_edit);
            this.skyPanel4.Controls.Add(this.DuanJuJuLi_txt);
            this.skyPanel4.Controls.Add(this.helpButtion2);
            this.skyPanel4.Controls.Add(this.label3qw);
            this.skyPanel4.Location = new System.Drawing.Point(0, 205);
            this.skyPanel4.Name = "skyPanel4";
            this.skyPanel4.Size = new System.Drawing.Size(444, 37);
            this.skyPanel4.TabIndex = 70;
            // 
            // chk_isUseTable
            // 
            this.chk_isUseTable.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.chk_isUseTable.AutoSize = true;
            this.chk_isUseTable.Location = new System.Drawing.Point(223, 12);
            this.chk_isUseTable.Name = "chk_isUseTable";
            this.chk_isUseTable.Size = new System.Drawing.Size(132, 16);
            this.chk_isUseTable.TabIndex = 66;
            this.chk_isUseTable.Text = "启用表格";
            this.chk_isUseTable.UseVisualStyleBackColor = true;
            this.chk_isUseTable.CheckedChanged += new System.EventHandler(this.chk_isUseTable_CheckedChanged);
            // 
            // Btn_edit
            // 
            this.Btn_edit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.Btn_edit.Location = new System.Drawing.Point(362, 5);
            this.Btn_edit.Name = "Btn_edit";
            this.Btn_edit.Size = new System.Drawing.Size(74, 28);
            this.Btn_edit.TabIndex = 65;
            this.Btn_edit.Text = "表格设置";
            this.Btn_edit.UseVisualStyleBackColor = true;
            this.Btn_edit.Click += new System.EventHandler(this.Btn_edit_Click);
            // 
            // DuanJuJuLi_txt
            // 
            this.DuanJuJuLi_txt.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.DuanJuJuLi_txt.Location = new System.Drawing.Point(98, 8);
            this.DuanJuJuLi_txt.Name = "DuanJuJuLi_txt";
            this.DuanJuJuLi_txt.Size = new System.Drawing.Size(81, 21);
            this.DuanJuJuLi_txt.TabIndex = 59;
            // 
            // helpButtion2
            // 
            this.helpButtion2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.helpButtion2.Cursor = System.Windows.Forms.Cursors.Hand;
            this.helpButtion2.HelpCon = this.DuanJuJuLi_txt;
            this.helpButtion2.HelpText = "将不显示大于该注记值的点";
            this.helpButtion2.Location = new System.Drawing.Point(183, 6);
            this.helpButtion2.Name = "helpButtion2";
            this.helpButtion2.Size = new System.Drawing.Size(24, 24);
            this.helpButtion2.TabIndex = 64;
            this.helpButtion2.Text = "helpButtion2";
            // 
            // label3qw
            // 
            this.label3qw.AutoSize = true;
            this.label3qw.Location = new System.Drawing.Point(11, 12);
            this.label3qw.Name = "label3qw";
            this.label3qw.Size = new System.Drawing.Size(89, 12);
            this.label3qw.TabIndex = 58;
            this.label3qw.Text = "注记值最小值";
            // 
            // skyPanel3
            // 
            this.skyPanel3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.skyPanel3.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
            this.skyPanel3.ColorBK = System.Drawing.Color.FromArgb(180, 180, 180);
            this.skyPanel3.Controls.Add(this.chk_智能调整字头方向);
            this.skyPanel3.Controls.Add(this.chk_isRotate);
            this.skyPanel3.Controls.Add(this.ShuXian_Distance_txt);
            this.skyPanel3.Controls.Add(this.label4ww);
            this.skyPanel3.Location = new System.Drawing.Point(0, 167);
            this.skyPanel3.Name = "skyPanel3";
            this.skyPanel3.Size = new System.Drawing.Size(444, 39);
            this.skyPanel3.TabIndex = 69;
            // 
            // chk_智能调整字头方向
            // 
            this.chk_智能调整字头方向.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.chk_智能调整字头方向.AutoSize = true;
            this.chk_智能调整字头方向.Location = new System.Drawing.Point(313, 12);
            this.chk_智能调整字头方向.Name = "chk_智能调整字头方向";
            this.chk_智能调整字头方向.Size = new System.Drawing.Size(120, 16);
            this.chk_智能调整字头方向.TabIndex = 61;
            this.chk_智能调整字头方向.Text = "智能调整字头方向";
            this.chk_智能调整字头方向.UseVisualStyleBackColor = true;
            this.chk_智能调整字头方向.Visible = false;
            // 
            // chk_isRotate
            // 
            this.chk_isRotate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.chk_isRotate.AutoSize = true;
            this.chk_isRotate.Location = new System.Drawing.Point(229, 12);
            this.chk_isRotate.Name = "chk_isRotate";
            this.chk_isRotate.Size = new System.Drawing.Size(72, 16);
            this.chk_isRotate.TabIndex = 60;
            this.chk_isRotate.Text = "启用旋转时的合并逻辑";
            this.chk_isRotate.UseVisualStyleBackColor = true;
            this.chk_isRotate.CheckedChanged += new System.EventHandler(this.chk_isRotate_CheckedChanged);
            // 
            // ShuXian_Distance_txt
            // 
            this.ShuXian_Distance_txt.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ShuXian_Distance_txt.Location = new System.Drawing.Point(141, 9);
            this.ShuXian_Distance_txt.Name = "ShuXian_Distance_txt";
            this.ShuXian_Distance_txt.Size = new System.Drawing.Size(66, 21);
            this.ShuXian_Distance_txt.TabIndex = 59;
            // 
            // label4ww
            // 
            this.label4ww.AutoSize = true;
            this.label4ww.Location = new System.Drawing.Point(6, 13);
            this.label4ww.Name = "label4ww";
            this.label4ww.Size = new System.Drawing.Size(137, 12);
            this.label4ww.TabIndex = 58;
            this.label4ww.Text = "注记与线段间隔距离";
            // 
            // skyPanel0
            // 
            this.skyPanel0.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.skyPanel0.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
            this.skyPanel0.ColorBK = System.Drawing.Color.FromArgb(180, 180, 180);
            this.skyPanel0.Controls.Add(this.skyPanel1);
            this.skyPanel0.Location = new System.Drawing.Point(0, 315);
            this.skyPanel0.Name = "skyPanel0";
            this.skyPanel0.Size = new System.Drawing.Size(444, 39);
            this.skyPanel0.TabIndex = 73;
            // 
            // skyPanel1
            // 
            this.skyPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.skyPanel1.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
            this.skyPanel1.ColorBK = System.Drawing.Color.FromArgb(180, 180, 180);
            this.skyPanel1.Controls.Add(this.helpButtion1);
            this.skyPanel1.Controls.Add(this.MaxVal_txt);
            this.skyPanel1.Controls.Add(this.label3qww);
            this.skyPanel1.Controls.Add(this.Min_txt);
            this.skyPanel1.Controls.Add(this.label34);
            this.skyPanel1.Location = new System.Drawing.Point(0, 0);
            this.skyPanel1.Name = "skyPanel1";
            this.skyPanel1.Size = new System.Drawing.Size(444, 39);
            this.skyPanel1.TabIndex = 74;
            // 
            // helpButtion1
            // 
            this.helpButtion1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.helpButtion1.Cursor = System.Windows.Forms.Cursors.Hand;
            this.helpButtion1.HelpCon = null;
            this.helpButtion1.HelpText = "字头在图廓线内侧的点不注记";
            this.helpButtion1.Location = new System.Drawing.Point(413, 7);
            this.helpButtion1.Name = "helpButtion1";
            this.helpButtion1.Size = new System.Drawing.Size(24, 24);
            this.helpButtion1.TabIndex = 63;
            this.helpButtion1.Text = "helpButtion1";
            // 
            // MaxVal_txt
            // 
            this.MaxVal_txt.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.MaxVal_txt.Location = new System.Drawing.Point(328, 10);
            this.MaxVal_txt.Name = "MaxVal_txt";
            this.MaxVal_txt.Size = new System.Drawing.Size(80, 21);
            this.MaxVal_txt.TabIndex = 62;
            // 
            // label3qww
            // 
            this.label3qww.AutoSize = true;
            this.label3qww.Location = new System.Drawing.Point(210, 14);
            this.label3qww.Name = "label3qww";
            this.label3qww.Size = new System.Drawing.Size(119, 12);
            this.label3qww.TabIndex = 61;
            this.label3qww.Text = "注记值最大显示值";
            // 
            // Min_txt
            // 
            this.Min_txt.Location = new System.Drawing.Point(128, 10);
            this.Min_txt.Name = "Min_txt";
            this.Min_txt.Size = new System.Drawing.Size(71, 21);
            this.Min_txt.TabIndex = 60;
            // 
            // label34
            // 
            this.label34.AutoSize = true;
            this.label34.Location = new System.Drawing.Point(10, 13);
            this.label34.Name = "label34";
            this.label34.Size = new System.Drawing.Size(119, 12);
            this.label34.TabIndex = 0;
            this.label34.Text = "同段虚线间距(毫米)";
            // 
            // skyPanel5
            // 
            this.skyPanel5.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.skyPanel5.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
            this.skyPanel5.ColorBK = System.Drawing.Color.FromArgb(180, 180, 180);
            this.skyPanel5.Controls.Add(this.HeCheJiaoDu_txt);
            this.skyPanel5.Controls.Add(this.chk_IsCombineText);
            this.skyPanel5.Location = new System.Drawing.Point(0, 241);
            this.skyPanel5.Name = "skyPanel5";
            this.skyPanel5.Size = new System.Drawing.Size(444, 37);
            this.skyPanel5.TabIndex = 74;
            // 
            // HeCheJiaoDu_txt
            // 
            this.HeCheJiaoDu_txt.Location = new System.Drawing.Point(175, 8);
            this.HeCheJiaoDu_txt.Name = "HeCheJiaoDu_txt";
            this.HeCheJiaoDu_txt.Size = new System.Drawing.Size(62, 21);
            this.HeCheJiaoDu_txt.TabIndex = 61;
            // 
            // chk_IsCombineText
            // 
            this.chk_IsCombineText.AutoSize = true;
            this.chk_IsCombineText.Location = new System.Drawing.Point(15, 11);
            this.chk_IsCombineText.Name = "chk_IsCombineText";
            this.chk_IsCombineText.Size = new System.Drawing.Size(420, 16);
            this.chk_IsCombineText.TabIndex = 0;
            this.chk_IsCombineText.Text = "合并距离小于 平图量距最小距离 且角度小于";
            this.chk_IsCombineText.UseVisualStyleBackColor = true;
            // 
            // annotationPicker
            // 
            this.annotationPicker.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.annotationPicker.Location = new System.Drawing.Point(0, 0);
            this.annotationPicker.Name = "StyleConfigObj";
            this.annotationPicker.Size = new System.Drawing.Size(444, 168);
            this.annotationPicker.TabIndex = 0;
            this.annotationPicker.SetTitleText("注记");
            // 
            // CuttingLabelSettingsPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.skyPanel5);
            this.Controls.Add(this.skyPanel0);
            this.Controls.Add(this.panel0);
            this.Controls.Add(this.skyPanel4);
            this.Controls.Add(this.skyPanel3);
            this.Controls.Add(this.annotationPicker);
            this.Name = "PanelDistanceTable";
            this.Size = new System.Drawing.Size(444, 356);
            this.panel0.ResumeLayout(false);
            this.panel0.PerformLayout();
            this.skyPanel4.ResumeLayout(false);
            this.skyPanel4.PerformLayout();
            this.skyPanel3.ResumeLayout(false);
            this.skyPanel3.PerformLayout();
            this.skyPanel0.ResumeLayout(false);
            this.skyPanel1.ResumeLayout(false);
            this.skyPanel1.PerformLayout();
            this.skyPanel5.ResumeLayout(false);
            this.skyPanel5.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
