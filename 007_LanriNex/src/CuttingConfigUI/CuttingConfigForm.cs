using System;
using System.Drawing;
using System.Windows.Forms;
using LanriNex.CADBase.Tool.ZJDraw.CuttingConf;

namespace CuttingConfigUI
{
    /// <summary>
    /// 沿线注记的距离表格设置：表格定位、标题、五列表头与取值、表格字体；CloseRequested 为确定关闭
    /// </summary>
    internal class CuttingConfigForm : CoreUI.CenForm
    {
        /// <summary>
        /// True only after OK with a valid font. Closing any other way leaves it false, so callers
        /// can tell confirm from cancel.
        /// </summary>
        public bool CloseRequested;
        public App.MapLabels.LayerLabelControl PositionEditor;
        public TextStyles.TextStyleEditor FontStylePicker;
        public ComboBox Value1Combo;
        public ComboBox Value2Combo;
        public ComboBox Value3Combo;
        private ComboBox value4Combo;
        private ComboBox value5Combo;
        private TextBox[] colBoxes;
        private TextBox titleTextBox;
        private Button okButton;

        public CuttingConfigForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// A new array is built on every access. Its order pairs with colBoxes and val1..val5, and
        /// its entries are null before InitializeComponent.
        /// </summary>
        private ComboBox[] ValueBoxes => new ComboBox[] { Value1Combo, Value2Combo, Value3Combo, value4Combo, value5Combo };

        public void ApplyTableConfig(ZJ_DisTableConfig a)
        {
            PositionEditor.LoadAnchorConfig(a.定位);
            FontStylePicker.ApplyStyle(a.字体样式);
            titleTextBox.Text = a.title;
            string[] cols = { a.col1, a.col2, a.col3, a.col4, a.col5 };
            string[] vals = { a.val1, a.val2, a.val3, a.val4, a.val5 };
            // Assumes exactly five columns. Index i pairs col(i+1) with val(i+1).
            for (int i = 0; i < 5; i++)
            {
                colBoxes[i].Text = cols[i];
                ValueBoxes[i].Text = vals[i];
            }
        }

        public ZJ_DisTableConfig BuildTableConfig()
        {
            ZJ_DisTableConfig a = new ZJ_DisTableConfig();
            a.定位 = PositionEditor.BuildAnchorConfig();
            a.字体样式 = FontStylePicker.ReadStyle();
            a.title = titleTextBox.Text;
            a.col1 = colBoxes[0].Text; a.val1 = Value1Combo.Text;
            a.col2 = colBoxes[1].Text; a.val2 = Value2Combo.Text;
            a.col3 = colBoxes[2].Text; a.val3 = Value3Combo.Text;
            a.col4 = colBoxes[3].Text; a.val4 = value4Combo.Text;
            a.col5 = colBoxes[4].Text; a.val5 = value5Combo.Text;
            return a;
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            // 定位的图层由外部写定，只校验字体
            if (!FontStylePicker.IsInputValid())
            {
                return;
            }
            // Set before Close so the caller sees it once the dialog returns.
            CloseRequested = true;
            Close();
        }

        /// <summary>
        /// Value rows start at y 264 and are 27 apart: 264, 291, 318, 345, 372. The last ends above
        /// FontStylePicker at 402.
        /// </summary>
        private void InitializeComponent()
        {
            PositionEditor = new App.MapLabels.LayerLabelControl();
            FontStylePicker = new TextStyles.TextStyleEditor();
            Value1Combo = new ComboBox();
            Value2Combo = new ComboBox();
            Value3Combo = new ComboBox();
            value4Combo = new ComboBox();
            value5Combo = new ComboBox();
            titleTextBox = new TextBox();
            okButton = new Button();
            colBoxes = new TextBox[5];
            SuspendLayout();
            PositionEditor.Location = new Point(8, 8);
            PositionEditor.Name = "PositionEditor";
            PositionEditor.Size = new Size(394, 203);
            Controls.Add(new Label { AutoSize = true, Location = new Point(12, 222), Text = "表格标题" });
            titleTextBox.Location = new Point(90, 218);
            titleTextBox.Size = new Size(300, 21);
            titleTextBox.Name = "titleTextBox";
            Controls.Add(titleTextBox);
            Controls.Add(new Label { AutoSize = true, Location = new Point(90, 246), Text = "列名" });
            Controls.Add(new Label { AutoSize = true, Location = new Point(210, 246), Text = "取值" });
            for (int i = 0; i < 5; i++)
            {
                int y = 264 + i * 27;
                Controls.Add(new Label { AutoSize = true, Location = new Point(12, y + 4), Text = "第" + (i + 1) + "列" });
                colBoxes[i] = new TextBox { Location = new Point(90, y), Size = new Size(110, 21), Name = "col" + (i + 1) };
                ValueBoxes[i].Location = new Point(210, y);
                ValueBoxes[i].Size = new Size(180, 21);
                ValueBoxes[i].Name = "val" + (i + 1);
                Controls.Add(colBoxes[i]);
                Controls.Add(ValueBoxes[i]);
            }
            FontStylePicker.Location = new Point(8, 402);
            FontStylePicker.Name = "FontStylePicker";
            FontStylePicker.Size = new Size(394, 150);
            okButton.Location = new Point(335, 560);
            okButton.Size = new Size(67, 45);
            okButton.Name = "okButton";
            okButton.Text = "确定";
            okButton.Click += okButton_Click;
            AutoScaleDimensions = new SizeF(6F, 12F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(410, 612);
            Controls.Add(PositionEditor);
            Controls.Add(FontStylePicker);
            Controls.Add(okButton);
            Name = "CuttingConfigForm";
            Text = "距离表格设置";
            ResumeLayout(false);
        }
    }
}
