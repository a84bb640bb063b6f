using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CoreUI;
namespace GalvaLia
{
    internal partial class ObjectSelectForm
    {
        /// <summary>
        /// Disposes resources used by this form.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #region Windows窗体设计器生成的代码
        /// <summary>
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        void InitializeComponent()
        {
            this.titlePanel = new CoreUI.SkyTitlePanel();
            this.typeLabel = new System.Windows.Forms.Label();
            this.layMsg = new ValneBex.GisVer.LayMsg();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.typeComboBox = new System.Windows.Forms.ComboBox();
            this.fieldLabel = new System.Windows.Forms.Label();
            this.fieldComboBox = new System.Windows.Forms.ComboBox();
            this.hintLabel = new System.Windows.Forms.Label();
            this.titlePanel.SuspendLayout();
            this.SuspendLayout();
            //
            // titlePanel
            //
            this.titlePanel.aliType = CoreUI.AliType.上或左;
            this.titlePanel.Controls.Add(this.layMsg);
            this.titlePanel.Controls.Add(this.hintLabel);
            this.titlePanel.Controls.Add(this.fieldComboBox);
            this.titlePanel.Controls.Add(this.fieldLabel);
            this.titlePanel.Controls.Add(this.typeComboBox);
            this.titlePanel.Controls.Add(this.typeLabel);
            this.titlePanel.Controls.Add(this.cancelButton);
            this.titlePanel.Controls.Add(this.okButton);
            this.titlePanel.direction = CoreUI.Direction.横向;
            this.titlePanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.titlePanel.Location = new System.Drawing.Point(0, 0);
            this.titlePanel.Name = "标题栏";
            this.titlePanel.Size = new System.Drawing.Size(554, 367);
            this.titlePanel.TabIndex = 4;
            this.titlePanel.TitleHeight = 20;
            this.titlePanel.TitleText = "数据加载";
            this.titlePanel.内容填充颜色 = System.Drawing.Color.FromArgb(245, 245, 245);
            this.titlePanel.字体颜色 = System.Drawing.Color.FromArgb(0, 0, 0);
            this.titlePanel.标题填充颜色 = System.Drawing.Color.FromArgb(211, 211, 211);
            this.titlePanel.边框颜色 = System.Drawing.Color.FromArgb(128, 128, 128);
            //
            // typeLabel
            //
            this.typeLabel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.typeLabel.AutoSize = true;
            this.typeLabel.BackColor = System.Drawing.Color.FromArgb(245, 245, 245);
            this.typeLabel.Location = new System.Drawing.Point(7, 341);
            this.typeLabel.Name = "参数";
            this.typeLabel.Size = new System.Drawing.Size(53, 12);
            this.typeLabel.TabIndex = 7;
            this.typeLabel.Text = "图层类型:";
            //
            // layMsg
            //
            this.layMsg.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.layMsg.BackColor = System.Drawing.Color.FromArgb(245, 245, 245);
            this.layMsg.Location = new System.Drawing.Point(0, 43);
            this.layMsg.Name = "P1MsgList";
            this.layMsg.Size = new System.Drawing.Size(554, 281);
            this.layMsg.TabIndex = 9;
            //
            // okButton
            //
            this.okButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.okButton.BackColor = System.Drawing.Color.FromArgb(245, 245, 245);
            this.okButton.Location = new System.Drawing.Point(463, 330);
            this.okButton.Name = "执行";
            this.okButton.Size = new System.Drawing.Size(85, 32);
            this.okButton.TabIndex = 5;
            this.okButton.Text = "确定";
            this.okButton.UseVisualStyleBackColor = false;
            this.okButton.Click += new System.EventHandler(this.Button1Click);
            this.okButton.MouseEnter += new System.EventHandler(this.P1MsgListMouseEnter);
            //
            // cancelButton
            //
            this.cancelButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.cancelButton.BackColor = System.Drawing.Color.FromArgb(245, 245, 245);
            this.cancelButton.Location = new System.Drawing.Point(399, 330);
            this.cancelButton.Name = "取消";
            this.cancelButton.Size = new System.Drawing.Size(58, 32);
            this.cancelButton.TabIndex = 6;
            this.cancelButton.Text = "取消";
            this.cancelButton.UseVisualStyleBackColor = false;
            this.cancelButton.Click += new System.EventHandler(this.Button2Click);
            //
            // typeComboBox
            //
            this.typeComboBox.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.typeComboBox.BackColor = System.Drawing.Color.FromArgb(245, 245, 245);
            this.typeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.typeComboBox.FormattingEnabled = true;
            this.typeComboBox.Location = new System.Drawing.Point(56, 337);
            this.typeComboBox.Name = "comboBox1";
            this.typeComboBox.Size = new System.Drawing.Size(120, 20);
            this.typeComboBox.TabIndex = 8;
            this.typeComboBox.SelectedIndexChanged += new System.EventHandler(this.ComboBox1SelectedIndexChanged);
            //
            // fieldLabel
            //
            this.fieldLabel.AutoSize = true;
            this.fieldLabel.BackColor = System.Drawing.Color.FromArgb(245, 245, 245);
            this.fieldLabel.Location = new System.Drawing.Point(192, 342);
            this.fieldLabel.Name = "label1";
            this.fieldLabel.Size = new System.Drawing.Size(59, 12);
            this.fieldLabel.TabIndex = 10;
            this.fieldLabel.Text = "关联字段:";
            this.fieldLabel.Visible = false;
            //
            // fieldComboBox
            //
            this.fieldComboBox.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.fieldComboBox.BackColor = System.Drawing.Color.FromArgb(245, 245, 245);
            this.fieldComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.fieldComboBox.FormattingEnabled = true;
            this.fieldComboBox.Location = new System.Drawing.Point(255, 338);
            this.fieldComboBox.Name = "comboBox2";
            this.fieldComboBox.Size = new System.Drawing.Size(120, 20);
            this.fieldComboBox.TabIndex = 11;
            this.fieldComboBox.Visible = false;
            //
            // hintLabel
            //
            this.hintLabel.AutoSize = true;
            this.hintLabel.BackColor = System.Drawing.Color.FromArgb(245, 245, 245);
            this.hintLabel.ForeColor = System.Drawing.Color.DimGray;
            this.hintLabel.Location = new System.Drawing.Point(5, 26);
            this.hintLabel.Name = "组件图说明";
            this.hintLabel.Size = new System.Drawing.Size(275, 12);
            this.hintLabel.TabIndex = 12;
            this.hintLabel.Text = "修改加载数据图层类型后点确定按钮，重新加载数据。";
            //
            // 观察图选择窗口
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(554, 367);
            this.Controls.Add(this.titlePanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "观察图选择窗口";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "观察图选择窗口";
            this.Load += new System.EventHandler(this.ObjectSelectFormLoad);
            this.titlePanel.ResumeLayout(false);
            this.titlePanel.PerformLayout();
            this.ResumeLayout(false);

        }
        private System.ComponentModel.IContainer components;
        CoreUI.SkyTitlePanel titlePanel;
        System.Windows.Forms.Button okButton;
        System.Windows.Forms.Button cancelButton;
        System.Windows.Forms.ComboBox typeComboBox;
        System.Windows.Forms.Label typeLabel;
        System.Windows.Forms.ComboBox fieldComboBox;
        System.Windows.Forms.Label fieldLabel;
        ValneBex.GisVer.LayMsg layMsg;
        System.Windows.Forms.Label hintLabel;
        #endregion
    }
}
