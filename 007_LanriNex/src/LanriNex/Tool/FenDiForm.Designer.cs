namespace LanriNex.Tool
{
    using CoreUI;
    using CoreUI.Cons.baseCon;
    using System.ComponentModel;
    using System.Windows.Forms;

    public partial class FenDiForm
    {
        private IContainer components = null;
        private Button buttonOk;
        private SkyPanel panel1;
        private PictureBox pictureBox1;
        private SkyFileDialog dataFileDialog;
        private Label dataFileLabel;
        private ComboBox bsmLayerComboBox;
        private Label bsmLayerLabel;
        private HelpButtion bsmLayerHelp;
        private HelpButtion parcelLayerHelp;
        private ComboBox parcelLayerComboBox;
        private Label parcelLayerLabel;
        private RadioButton radioButton2;
        private RadioButton radioButton1;
        private RadioButton radioNoShare;
        private SkyPanel groupBox1;
        private HelpButtion outputLayerHelp;
        private ComboBox outputLayerComboBox;
        private Label outputLayerLabel;
        private HelpButtion codeLayerHelp;
        private ComboBox codeLayerComboBox;
        private Label codeLayerLabel;
        private CheckBox deleteOriginalCheckBox;
        private ComboBox algorithmComboBox;
        private Label algorithmLabel;
        private ComboBox guideLayerComboBox;
        private Label guideLayerLabel;
        private HelpButtion guideLayerHelp;
        private HelpButtion algorithmHelp;
        private CheckBox largerFirstCheckBox;
        private Button calcButton;
        private Label maxTriesLabel;
        private TextBox maxTriesTextBox;
    }
}
