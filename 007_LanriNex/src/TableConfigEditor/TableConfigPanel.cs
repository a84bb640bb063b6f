/*
 * A WinForms control for editing one TableConfig: an anchor panel, a text style editor, a "生成方式"
 * group (no-draw, title and border options) and nine column editors. BuildTableConfig copies every
 * control's state into a new TableConfig, and ApplyTableConfig writes one back field by field, so
 * the two must change together. ValidateInput is separate and is not called by BuildTableConfig.
 */
namespace TableConfigEditor
{
    using CoreUI;
    using TextStyles;
    using CuttingAnchorUi;
    using CuttingMoveConfigUI;
    using Resources2;
    using RalvoDor._3输出.导航;
    using LanriNex.CADBase.Tool.ZJDraw.CuttingConf;
    using LanriNex.CADBase.Tool.ZJDraw.CuttingMoveConf;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    internal class TableConfigPanel : UserControl
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private IContainer components;
        private AnchorSettingsPanel anchorPanel;
        private SkyTitlePanel titlePanel;
        /// <summary>
        /// Editor N maps only to ColumnN in both BuildTableConfig and ApplyTableConfig, and its
        /// content combo box is in slot N-1 of the array in ApplyCacheOperation.
        /// </summary>
        private TableColumnEditor column1Editor;
        private TableColumnEditor column2Editor;
        private TableColumnEditor column3Editor;
        private TableColumnEditor column4Editor;
        private TableColumnEditor column5Editor;
        private TableColumnEditor column6Editor;
        private TableColumnEditor column7Editor;
        private TableColumnEditor column8Editor;
        private TableColumnEditor column9Editor;
        public TextStyleEditor FontPanel;
        private TextBox titleTextBox;
        private Label titleLabel;
        private CheckBox noDrawCheckBox;
        private CheckBox drawBorderCheckBox;

        public void ApplyCacheOperation(RalvoDor._3输出.导航.MapForm.zdCachOp a)
        {
            this.FontPanel.PopulateComboBoxes(a);
            // Both panels get the same cache argument. The anchor panel also receives the nine
            // column content combo boxes, ordered 1 to 9, so it can refresh their items.
            this.anchorPanel.RefreshLayers(a, new ComboBox[] { this.column1Editor.contentComboBox, this.column2Editor.contentComboBox, this.column3Editor.contentComboBox, this.column4Editor.contentComboBox, this.column5Editor.contentComboBox, this.column6Editor.contentComboBox, this.column7Editor.contentComboBox, this.column8Editor.contentComboBox, this.column9Editor.contentComboBox });
        }

        /// <summary>
        /// 检查输入合法性
        /// </summary>
        /// <returns></returns>
        public bool ValidateInput()
        {
            // When no-draw is ticked, nothing else is checked and the result is true, even if the
            // anchor or font input is invalid.
            if (this.noDrawCheckBox.Checked)
            {
                return true;
            }

            // The font editor is checked only after the anchor panel passes. The title and the
            // column editors are never validated.
            if (!this.anchorPanel.Validate())
            {
                return false;
            }

            return this.FontPanel.IsInputValid();
        }

        /// <summary>
        /// 返回对象
        /// </summary>
        /// <returns></returns>
        public TableConfig BuildTableConfig()
        {
            // Each call makes a new object, so no TableConfig returned earlier is changed by later
            // edits.
            TableConfig result = new TableConfig();
            result.不绘制 = this.noDrawCheckBox.Checked;
            result.标题 = this.titleTextBox.Text;
            result.绘制边框 = this.drawBorderCheckBox.Checked;
            result.定位 = this.anchorPanel.BuildConfig();
            result.Column1 = this.column1Editor.GetColumn();
            result.Column2 = this.column2Editor.GetColumn();
            result.Column3 = this.column3Editor.GetColumn();
            result.Column4 = this.column4Editor.GetColumn();
            result.Column5 = this.column5Editor.GetColumn();
            result.Column6 = this.column6Editor.GetColumn();
            result.Column7 = this.column7Editor.GetColumn();
            result.Column8 = this.column8Editor.GetColumn();
            result.Column9 = this.column9Editor.GetColumn();
            result.字体 = this.FontPanel.ReadStyle();
            return result;
        }

        /// <summary>
        /// A null argument throws NullReferenceException at the first property read, before any
        /// control is changed.
        /// </summary>
        public void ApplyTableConfig(TableConfig result)
        {
            this.noDrawCheckBox.Checked = result.不绘制;
            this.titleTextBox.Text = result.标题;
            this.drawBorderCheckBox.Checked = result.绘制边框;
            this.anchorPanel.ApplyConfig(result.定位);
            this.column1Editor.SetColumn(result.Column1);
            this.column2Editor.SetColumn(result.Column2);
            this.column3Editor.SetColumn(result.Column3);
            this.column4Editor.SetColumn(result.Column4);
            this.column5Editor.SetColumn(result.Column5);
            this.column6Editor.SetColumn(result.Column6);
            this.column7Editor.SetColumn(result.Column7);
            this.column8Editor.SetColumn(result.Column8);
            this.column9Editor.SetColumn(result.Column9);
            this.FontPanel.ApplyStyle(result.字体);
        }

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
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

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        public TableConfigPanel()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The control is laid out in two columns. On the left, 370 wide, are the anchor panel (y
        /// 0), the font panel (y 195) and the title group (y 332). On the right, at x 369, each
        /// column editor is 66 tall and starts 65 below the one before it, so the editors overlap
        /// by one pixel. Editor 9 starts at 8 × 65 = 520 and ends at 586, inside the control's
        /// height of 588.
        /// </summary>
        private void InitializeComponent()
        {
            this.titleTextBox = new TextBox();
            this.titleLabel = new Label();
            this.noDrawCheckBox = new CheckBox();
            this.titlePanel = new SkyTitlePanel();
            this.column9Editor = new TableColumnEditor();
            this.drawBorderCheckBox = new CheckBox();
            this.column8Editor = new TableColumnEditor();
            this.column5Editor = new TableColumnEditor();
            this.column7Editor = new TableColumnEditor();
            this.column6Editor = new TableColumnEditor();
            this.column4Editor = new TableColumnEditor();
            this.column3Editor = new TableColumnEditor();
            this.column2Editor = new TableColumnEditor();
            this.column1Editor = new TableColumnEditor();
            this.anchorPanel = new AnchorSettingsPanel();
            this.FontPanel = new TextStyleEditor();
            this.titlePanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // titleTextBox
            // 
            this.titleTextBox.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.titleTextBox.Location = new Point(61, 57);
            this.titleTextBox.Name = "titleTextBox";
            this.titleTextBox.Size = new Size(287, 21);
            this.titleTextBox.TabIndex = 36;
            // 
            // titleLabel
            // 
            this.titleLabel.AutoSize = true;
            this.titleLabel.BackColor = Color.FromArgb(250, 250, 250);
            this.titleLabel.Location = new Point(21, 60);
            this.titleLabel.Name = "titleLabel";
            this.titleLabel.Size = new Size(35, 12);
            this.titleLabel.TabIndex = 35;
            this.titleLabel.Text = "标题:";
            // 
            // noDrawCheckBox
            // 
            this.noDrawCheckBox.AutoSize = true;
            this.noDrawCheckBox.BackColor = Color.FromArgb(230, 230, 230);
            this.noDrawCheckBox.Location = new Point(4, 5);
            this.noDrawCheckBox.Name = "noDrawCheckBox";
            this.noDrawCheckBox.Size = new Size(60, 16);
            this.noDrawCheckBox.TabIndex = 37;
            this.noDrawCheckBox.Text = "不生成";
            this.noDrawCheckBox.UseVisualStyleBackColor = false;
            // 
            // titlePanel
            // 
            this.titlePanel.aliType = AliType.上或左;
            this.titlePanel.AllCon = null;
            this.titlePanel.BodyNoBackColor = false;
            this.titlePanel.Controls.Add(this.drawBorderCheckBox);
            this.titlePanel.Controls.Add(this.noDrawCheckBox);
            this.titlePanel.Controls.Add(this.titleTextBox);
            this.titlePanel.Controls.Add(this.titleLabel);
            this.titlePanel.direction = Direction.纵向;
            this.titlePanel.Location = new Point(0, 332);
            this.titlePanel.Name = "select";
            this.titlePanel.Size = new Size(370, 254);
            this.titlePanel.TabIndex = 92;
            this.titlePanel.TitleHeight = 25;
            this.titlePanel.TitleText = "生成方式";
            this.titlePanel.内容填充颜色 = Color.FromArgb(250, 250, 250);
            this.titlePanel.字体颜色 = Color.FromArgb(0, 0, 0);
            this.titlePanel.是否自动颜色 = false;
            this.titlePanel.标题填充颜色 = Color.FromArgb(230, 230, 230);
            this.titlePanel.边框颜色 = Color.FromArgb(180, 180, 180);
            // 
            // column9Editor
            // 
            this.column9Editor.Location = new Point(369, 520);
            this.column9Editor.Name = "column9Editor";
            this.column9Editor.Size = new Size(406, 66);
            this.column9Editor.TabIndex = 101;
            this.column9Editor.Title = "定位[9号点]";
            // 
            // drawBorderCheckBox
            // 
            this.drawBorderCheckBox.AutoSize = true;
            this.drawBorderCheckBox.BackColor = Color.FromArgb(250, 250, 250);
            this.drawBorderCheckBox.Location = new Point(60, 86);
            this.drawBorderCheckBox.Name = "addLine";
            this.drawBorderCheckBox.Size = new Size(72, 16);
            this.drawBorderCheckBox.TabIndex = 38;
            this.drawBorderCheckBox.Text = "绘制边框";
            this.drawBorderCheckBox.UseVisualStyleBackColor = false;
            // 
            // column8Editor
            // 
            this.column8Editor.Location = new Point(369, 455);
            this.column8Editor.Name = "column8Editor";
            this.column8Editor.Size = new Size(406, 66);
            this.column8Editor.TabIndex = 100;
            this.column8Editor.Title = "模版[8号点]";
            // 
            // column5Editor
            // 
            this.column5Editor.Location = new Point(369, 260);
            this.column5Editor.Name = "column5Editor";
            this.column5Editor.Size = new Size(406, 66);
            this.column5Editor.TabIndex = 97;
            this.column5Editor.Title = "序号[5号点]";
            // 
            // column7Editor
            // 
            this.column7Editor.Location = new Point(369, 390);
            this.column7Editor.Name = "column7Editor";
            this.column7Editor.Size = new Size(406, 66);
            this.column7Editor.TabIndex = 99;
            this.column7Editor.Title = "备注[7号点]";
            // 
            // column6Editor
            // 
            this.column6Editor.Location = new Point(369, 325);
            this.column6Editor.Name = "column6Editor";
            this.column6Editor.Size = new Size(406, 66);
            this.column6Editor.TabIndex = 98;
            this.column6Editor.Title = "挡料距离[6号点]";
            // 
            // column4Editor
            // 
            this.column4Editor.Location = new Point(369, 195);
            this.column4Editor.Name = "column4Editor";
            this.column4Editor.Size = new Size(406, 66);
            this.column4Editor.TabIndex = 96;
            this.column4Editor.Title = "首件开始[4号点]";
            // 
            // column3Editor
            // 
            this.column3Editor.Location = new Point(369, 130);
            this.column3Editor.Name = "column3Editor";
            this.column3Editor.Size = new Size(406, 66);
            this.column3Editor.TabIndex = 95;
            this.column3Editor.Title = "数量[3号点]";
            // 
            // column2Editor
            // 
            this.column2Editor.Location = new Point(369, 65);
            this.column2Editor.Name = "column2Editor";
            this.column2Editor.Size = new Size(406, 66);
            this.column2Editor.TabIndex = 94;
            this.column2Editor.Title = "排料长度[2号点]";
            // 
            // column1Editor
            // 
            this.column1Editor.Location = new Point(369, 0);
            this.column1Editor.Name = "column1Editor";
            this.column1Editor.Size = new Size(406, 66);
            this.column1Editor.TabIndex = 93;
            this.column1Editor.Title = "排料宽度[1号点]";
            // 
            // anchorPanel
            // 
            this.anchorPanel.Location = new Point(0, 0);
            this.anchorPanel.Name = "anchorPanel";
            this.anchorPanel.Size = new Size(370, 197);
            this.anchorPanel.TabIndex = 91;
            // 
            // FontPanel
            // 
            this.FontPanel.Location = new Point(0, 195);
            this.FontPanel.Name = "fontconfig";
            this.FontPanel.Size = new Size(370, 138);
            this.FontPanel.TabIndex = 76;
            this.FontPanel.SetTitle(StringTable.GetString2(27416));
            // 
            // TableConfigPanel
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.FontPanel);
            this.Controls.Add(this.column9Editor);
            this.Controls.Add(this.column8Editor);
            this.Controls.Add(this.column7Editor);
            this.Controls.Add(this.column6Editor);
            this.Controls.Add(this.column5Editor);
            this.Controls.Add(this.column4Editor);
            this.Controls.Add(this.column3Editor);
            this.Controls.Add(this.column2Editor);
            this.Controls.Add(this.column1Editor);
            this.Controls.Add(this.titlePanel);
            this.Controls.Add(this.anchorPanel);
            this.Name = "CuttingMoveConf";
            this.Size = new Size(775, 588);
            this.titlePanel.ResumeLayout(false);
            this.titlePanel.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
