/*
 * Edits one ZJ_lineConfig through a titled panel holding a length multiplier box, a line width
 * box, layer and color combo boxes and a disable check box. Callers fill the combo lists with
 * PopulateLists, show a stored config with ApplyConfig, and read it back with GetConfig after
 * IsInputValid passes.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Resources;

using LanriNex.CADBase.Tool.ZJDraw.CuttingConf;
using CoreUI;
namespace CuttingConfigUI2
{
    internal partial class CuttingLinePanel : System.Windows.Forms.UserControl
    {
        private System.ComponentModel.IContainer components;
        private CoreUI.SkyTitlePanel titlePanel;
        private CoreUI.Cons.baseCon.HelpButtion helpButton;
        private System.Windows.Forms.TextBox lengthMultiplierTextBox;
        private System.Windows.Forms.Label colorLabel;
        private System.Windows.Forms.ComboBox colorComboBox;
        private System.Windows.Forms.TextBox lineWidthTextBox;
        private System.Windows.Forms.Label lineWidthLabel;
        private System.Windows.Forms.Label layerLabel;
        private System.Windows.Forms.Label lengthMultiplierLabel;
        private System.Windows.Forms.ComboBox layerComboBox;
        /// <summary>
        /// Public, unlike the other controls, so outside code can read or set the disabled state
        /// directly.
        /// </summary>
        public System.Windows.Forms.CheckBox isDisabledCheckBox;

        public CuttingLinePanel()
        {
            this.InitializeComponent();
        }
        #region PopulateLists 加载图层和颜色列表
        public void PopulateLists()
        {
            // Clearing first means repeated calls replace the lists rather than append duplicates.
            this.layerComboBox.Items.Clear();
            this.colorComboBox.Items.Clear();
            this.layerComboBox.Items.AddRange(LanveRix.CadUtil.TabOps.layer.layerNames.ToArray());
            // Color choices are the CADColor enum members turned into strings, so GetConfig
            // returns a color name.
            this.colorComboBox.Items.AddRange(CoreSYS.enumOp.EnumToListForString<LanriNex.CADColor>(LanriNex.CADColor.绿).ToArray());
        }
        #endregion



        #region IsInputValid 检查配置
        public bool IsInputValid()
        {
            // A disabled config skips every check, so its text boxes may hold anything and
            // GetConfig then stores 0 for them.
            if (this.isDisabledCheckBox.Checked)
            {
                return true;
            }
            // The multiplier may be zero, but the width must be above zero: "0" passes here and
            // fails at the next check.
            if (!CoreSYS.BoxSelector.con是否为大于等于0的小数(this.lengthMultiplierTextBox))
            {
                return false;
            }
            if (!CoreSYS.BoxSelector.con是否为大于0的小数(this.lineWidthTextBox))
            {
                return false;
            }
            // Only the color combo is checked; the layer text is never validated.
            return CoreSYS.BoxSelector.isBoxSel(this.colorComboBox, true);
        }
        #endregion
        #region GetConfig 获得控件值
        public ZJ_lineConfig GetConfig()
        {
            ZJ_lineConfig zj_lineConfig = new ZJ_lineConfig();
            // TryParse writes 0 on failure, so calling this without IsInputValid turns "abc" into
            // 0 silently.
            double.TryParse(this.lengthMultiplierTextBox.Text, out zj_lineConfig.长度倍增);
            double.TryParse(this.lineWidthTextBox.Text, out zj_lineConfig.线宽);
            // Text is read, not SelectedItem, so a typed layer name missing from the list is kept
            // as typed.
            zj_lineConfig.图层 = this.layerComboBox.Text;
            zj_lineConfig.颜色 = this.colorComboBox.Text;
            zj_lineConfig.是否禁用 = this.isDisabledCheckBox.Checked;
            return zj_lineConfig;
        }
        #endregion
        #region ApplyConfig 为控件赋值
        public void ApplyConfig(ZJ_lineConfig p_zj)
        {
            this.layerComboBox.Text = p_zj.图层;
            // ToString and the TryParse in GetConfig both use the current culture, so the value
            // reads back the same.
            this.lineWidthTextBox.Text = p_zj.线宽.ToString();
            this.colorComboBox.Text = p_zj.颜色;
            this.isDisabledCheckBox.Checked = p_zj.是否禁用;
            this.lengthMultiplierTextBox.Text = p_zj.长度倍增.ToString();
        }
        #endregion
        #region Dispose 释放资源
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.components != null)
                {
                    this.components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion
        #region InitializeComponent 在此处初始化控件
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new CoreUI.Properties.BlankResourceManager(typeof(CuttingLinePanel).FullName, typeof(CuttingLinePanel).Assembly);
            this.titlePanel = new CoreUI.SkyTitlePanel();
            this.helpButton = new CoreUI.Cons.baseCon.HelpButtion();
            this.lengthMultiplierTextBox = new System.Windows.Forms.TextBox();
            this.colorLabel = new System.Windows.Forms.Label();
            this.isDisabledCheckBox = new System.Windows.Forms.CheckBox();
            this.colorComboBox = new System.Windows.Forms.ComboBox();
            this.lineWidthTextBox = new System.Windows.Forms.TextBox();
            this.lineWidthLabel = new System.Windows.Forms.Label();
            this.layerLabel = new System.Windows.Forms.Label();
            this.lengthMultiplierLabel = new System.Windows.Forms.Label();
            this.layerComboBox = new System.Windows.Forms.ComboBox();
            this.titlePanel.SuspendLayout();
            base.SuspendLayout();
            this.titlePanel.aliType = AliType.中;
            this.titlePanel.AllCon = null;
            this.titlePanel.BodyNoBackColor = false;
            this.titlePanel.Controls.Add(this.helpButton);
            this.titlePanel.Controls.Add(this.lengthMultiplierTextBox);
            this.titlePanel.Controls.Add(this.colorLabel);
            this.titlePanel.Controls.Add(this.isDisabledCheckBox);
            this.titlePanel.Controls.Add(this.colorComboBox);
            this.titlePanel.Controls.Add(this.lineWidthTextBox);
            this.titlePanel.Controls.Add(this.lineWidthLabel);
            this.titlePanel.Controls.Add(this.layerLabel);
            this.titlePanel.Controls.Add(this.lengthMultiplierLabel);
            this.titlePanel.Controls.Add(this.layerComboBox);
            this.titlePanel.direction = Direction.横向;
            this.titlePanel.Dock = DockStyle.Fill;
            this.titlePanel.Location = new System.Drawing.Point(0, 0);
            this.titlePanel.Name = Resources2.StringTable.GetString2(5264);
            this.titlePanel.Size = new System.Drawing.Size(393, 132);
            this.titlePanel.TabIndex = 73;
            this.titlePanel.TitleHeight = 25;
            this.titlePanel.TitleText = Resources2.StringTable.GetString2(49824);
            this.titlePanel.内容填充颜色 = Color.FromArgb(250, 250, 250);
            this.titlePanel.字体颜色 = Color.FromArgb(0, 0, 0);
            this.titlePanel.是否自动颜色 = false;
            this.titlePanel.标题填充颜色 = Color.FromArgb(230, 230, 230);
            this.titlePanel.边框颜色 = Color.FromArgb(180, 180, 180);
            this.lengthMultiplierTextBox.Anchor = ((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right);
            this.lengthMultiplierTextBox.BackColor = Color.White;
            this.lengthMultiplierTextBox.Location = new System.Drawing.Point(83, 30);
            this.lengthMultiplierTextBox.Name = "hhaaruRp2Ozu8";
            this.lengthMultiplierTextBox.Size = new System.Drawing.Size(280, 21);
            this.lengthMultiplierTextBox.TabIndex = 38;
            this.helpButton.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
            this.helpButton.BackColor = Color.FromArgb(250, 250, 250);
            this.helpButton.Cursor = Cursors.Hand;
            this.helpButton.HelpCon = this.lengthMultiplierTextBox;
            this.helpButton.HelpText = "";
            this.helpButton.Location = new System.Drawing.Point(365, 29);
            this.helpButton.Name = "btnHelp";
            this.helpButton.Size = new System.Drawing.Size(24, 24);
            this.helpButton.TabIndex = 41;
            this.helpButton.Text = "btnHelp";
            this.colorLabel.AutoSize = true;
            this.colorLabel.BackColor = Color.FromArgb(250, 250, 250);
            this.colorLabel.Location = new System.Drawing.Point(36, 109);
            this.colorLabel.Name = "Label4";
            this.colorLabel.Size = new System.Drawing.Size(41, 12);
            this.colorLabel.TabIndex = 31;
            this.colorLabel.Text = "线宽：";
            this.isDisabledCheckBox.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.isDisabledCheckBox.AutoSize = true;
            this.isDisabledCheckBox.BackColor = Color.FromArgb(230, 230, 230);
            this.isDisabledCheckBox.Location = new System.Drawing.Point(328, 5);
            this.isDisabledCheckBox.Name = "Check1";
            this.isDisabledCheckBox.Size = new System.Drawing.Size(60, 16);
            this.isDisabledCheckBox.TabIndex = 40;
            this.isDisabledCheckBox.Text = "停止修改";
            this.isDisabledCheckBox.UseVisualStyleBackColor = false;
            this.colorComboBox.Anchor = ((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right);
            this.colorComboBox.BackColor = Color.White;
            this.colorComboBox.FormattingEnabled = true;
            this.colorComboBox.Location = new System.Drawing.Point(83, 106);
            this.colorComboBox.Name = "cbColor";
            this.colorComboBox.Size = new System.Drawing.Size(279, 20);
            this.colorComboBox.TabIndex = 32;
            this.lineWidthTextBox.Anchor = ((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right);
            this.lineWidthTextBox.BackColor = Color.White;
            this.lineWidthTextBox.Location = new System.Drawing.Point(83, 56);
            this.lineWidthTextBox.Name = "tboWidth";
            this.lineWidthTextBox.Size = new System.Drawing.Size(280, 21);
            this.lineWidthTextBox.TabIndex = 39;
            this.lineWidthLabel.AutoSize = true;
            this.lineWidthLabel.BackColor = Color.FromArgb(250, 250, 250);
            this.lineWidthLabel.Location = new System.Drawing.Point(36, 60);
            this.lineWidthLabel.Name = "Label2";
            this.lineWidthLabel.Size = new System.Drawing.Size(41, 12);
            this.lineWidthLabel.TabIndex = 33;
            this.lineWidthLabel.Text = "线宽：";
            this.layerLabel.AutoSize = true;
            this.layerLabel.BackColor = Color.FromArgb(250, 250, 250);
            this.layerLabel.Location = new System.Drawing.Point(36, 84);
            this.layerLabel.Name = "DJTip9XoSM";
            this.layerLabel.Size = new System.Drawing.Size(41, 12);
            this.layerLabel.TabIndex = 35;
            this.layerLabel.Text = "图层：";
            this.lengthMultiplierLabel.AutoSize = true;
            this.lengthMultiplierLabel.BackColor = Color.FromArgb(250, 250, 250);
            this.lengthMultiplierLabel.Location = new System.Drawing.Point(12, 33);
            this.lengthMultiplierLabel.Name = "Label1";
            this.lengthMultiplierLabel.Size = new System.Drawing.Size(65, 12);
            this.lengthMultiplierLabel.TabIndex = 37;
            this.lengthMultiplierLabel.Text = "倍增长度：";
            this.layerComboBox.Anchor = ((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right);
            this.layerComboBox.BackColor = Color.White;
            this.layerComboBox.FormattingEnabled = true;
            this.layerComboBox.Location = new System.Drawing.Point(83, 81);
            this.layerComboBox.Name = "cbLayer";
            this.layerComboBox.Size = new System.Drawing.Size(280, 20);
            this.layerComboBox.TabIndex = 36;
            this.AutoScaleDimensions = new SizeF(6f, 12f);
            this.AutoScaleMode = AutoScaleMode.Font;
            base.Controls.Add(this.titlePanel);
            this.Name = "CutZDCon";
            base.Size = new System.Drawing.Size(393, 132);
            this.titlePanel.ResumeLayout(false);
            this.titlePanel.PerformLayout();
            base.ResumeLayout(false);
        }
        #endregion
    }
}
