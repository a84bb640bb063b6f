/*
 * A settings panel that loads a ZJ_DisConfig into its controls, checks the entered text and builds
 * a new ZJ_DisConfig from them. A caller fills it with setConfig and reads it back with
 * CollectSettings, calling ValidateInputs first because CollectSettings does not reject bad text.
 * BindSource must run before the table-settings button is clicked, since Btn_edit_Click reads both
 * the map and LayerSource. The tab field holds the table configuration between calls: it is
 * replaced by setConfig or by a confirmed dialog, and CollectSettings passes it out as it stands.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using LanriNex.CADBase.Tool.ZJDraw.CuttingConf;

namespace CuttingLabelForms
{
    internal partial class CuttingLabelSettingsPanel : UserControl
    {
        /// <summary>
        /// Set by BindSource and used to fill the annotation style lists and the dialog's combo
        /// boxes.
        /// </summary>
        RalvoDor._3输出.导航.MapForm.zdCachOp map;
        /// <summary>
        /// Table configuration edited through the table-settings dialog and passed out by
        /// CollectSettings.
        /// </summary>
        ZJ_DisTableConfig tab;
        public App.MapLabels.LayerLabelControl LayerSource;

        public CuttingLabelSettingsPanel()
            : base()
        {
            InitializeComponent();
            // Starts with a fresh table configuration, so the table dialog has something to edit
            // even if setConfig is never called.
            tab = new ZJ_DisTableConfig();
        }
        public void BindSource(RalvoDor._3输出.导航.MapForm.zdCachOp map, App.MapLabels.LayerLabelControl layerSource)
        {
            this.map = map;
            this.LayerSource = layerSource;
            this.annotationPicker.PopulateOptionLists(map);
        }
        /// <summary>
        /// When the annotation style control's disable box is ticked, the panel accepts input
        /// without checking any field. Otherwise the checks run in order and stop at the first
        /// failure. Max equal to min passes, but min 2 with max 1 fails and shows a bubble on the
        /// max box.
        /// </summary>
        public bool ValidateInputs()
        {
            if (this.annotationPicker.disableCheckBox.Checked)
                return true;
            if (!this.annotationPicker.ValidateInput())
                return false;
            if (CoreSYS.BoxSelector.con是否为小数(this.ShuXian_Distance_txt) == false)
            {
                return false;
            }
            if (CoreSYS.BoxSelector.con是否为大于等于0的小数(this.DuanJuJuLi_txt) == false)
            {
                return false;
            }
            if (CoreSYS.BoxSelector.con是否为小数(this.Min_txt) == false)
            {
                return false;
            }
            if (CoreSYS.BoxSelector.con是否为小数(this.MaxVal_txt) == false)
            {
                return false;
            }
            double minVal = RalvoDor.SkyExtensions.toDouble(this.Min_txt.Text);
            if (RalvoDor.SkyExtensions.toDouble(this.MaxVal_txt.Text) < minVal)
            {
                RalvoDor.UiHelper.qpk气泡框(this.MaxVal_txt, "注记数值/小数/必须大于0");
                return false;
            }
            // The angle tolerance is checked only when merging is ticked, so bad text in that box
            // is ignored otherwise.
            if (!this.chk_IsCombineText.Checked)
                return true;
            bool setradio = false;
            double d = RalvoDor.SkyExtensions.toDouble(this.HeCheJiaoDu_txt.Text, out setradio);
            if (setradio == false)
            {
                RalvoDor.UiHelper.qpk气泡框(this.HeCheJiaoDu_txt, "合车角度容差/不能为空");
                return false;
            }
            // The bound is inclusive: 0 and 5 pass, while 5.1 or -1 are rejected.
            if (d > 5 || d < 0)
            {
                RalvoDor.UiHelper.qpk气泡框(this.HeCheJiaoDu_txt, "合车角度容差/输入的值太小，不具有实际意义");
                return false;
            }
            return true;
        }
        /// <summary>
        /// 获取配置
        /// </summary>
        /// <returns></returns>
        public ZJ_DisConfig CollectSettings()
        {
            ZJ_DisConfig res = new ZJ_DisConfig();
            res.注记 = this.annotationPicker.GetStyleConfig();
            // double.TryParse leaves the field at 0 when the text does not parse, so skipping
            // ValidateInputs silently yields zeros here.
            double.TryParse(this.ShuXian_Distance_txt.Text, out res.与线段间隔距离);
            double.TryParse(this.DuanJuJuLi_txt.Text, out res.最短注记距离);
            // A checked radioControl_InCutting stores true. setConfig reverses this mapping, so a
            // save followed by a load keeps the same radio button selected.
            if (this.radioControl_InCutting.Checked == true)
            {
                res.是否注记在外部 = true;
            }
            else
            {
                res.是否注记在外部 = false;
            }

            res.共线不注记 = this.chk_共线不注记.Checked;
            res.minVal = RalvoDor.SkyExtensions.toDouble(this.Min_txt.Text);
            res.maxVal = RalvoDor.SkyExtensions.toDouble(this.MaxVal_txt.Text);
            res.是否合并注记 = this.chk_IsCombineText.Checked;
            double.TryParse(this.HeCheJiaoDu_txt.Text, out res.合并注记角度容差);
            res.启用旋转 = this.chk_isRotate.Checked;
            res.tab = tab;
            res.is启用表格 = this.chk_isUseTable.Checked;

            res.智能调整字头方向 = this.chk_智能调整字头方向.Checked;
            return res;
        }
        /// <summary>
        /// Fills every control from the given config. Setting chk_isRotate.Checked can raise its
        /// CheckedChanged handler, which shows or hides the head-direction box to match.
        /// </summary>
        public void setConfig(ZJ_DisConfig sset)
        {
            this.annotationPicker.ApplyStyleConfig(sset.注记);
            this.ShuXian_Distance_txt.Text = sset.与线段间隔距离.ToString();
            this.DuanJuJuLi_txt.Text = sset.最短注记距离.ToString();

            if (sset.是否注记在外部 == true)
            {
                this.radioControl_InCutting.Checked = true;
            }
            else
            {
                this.radioButton1.Checked = true;
            }

            this.chk_共线不注记.Checked = sset.共线不注记;
            this.Min_txt.Text = sset.minVal.ToString();
            this.MaxVal_txt.Text = sset.maxVal.ToString();
            this.chk_IsCombineText.Checked = sset.是否合并注记;
            this.HeCheJiaoDu_txt.Text = sset.合并注记角度容差.ToString();
            this.chk_isRotate.Checked = sset.启用旋转;
            this.chk_isUseTable.Checked = sset.is启用表格;
            this.chk_智能调整字头方向.Checked = sset.智能调整字头方向;

            // Replaces the table configuration that the table button later edits and that
            // CollectSettings passes out.
            this.tab = sset.tab;
        }

        /// <summary>
        /// Opens the table-settings dialog with its combo boxes filled from the bound map. The
        /// layer box is locked to the layer chosen in LayerSource, and that layer name is written
        /// into tab before the dialog loads it. The edited table is kept only when the dialog
        /// reports CloseRequested; otherwise tab stays as it was, apart from the layer name already
        /// written.
        /// </summary>
        private void Btn_edit_Click(object sender, EventArgs e)
        {
            CuttingConfigUI.CuttingConfigForm form = new CuttingConfigUI.CuttingConfigForm();
            form.PositionEditor.BindLayerBoxes(map, new ComboBox[] { form.Value1Combo, form.Value2Combo, form.Value3Combo });
            form.FontStylePicker.PopulateComboBoxes(map);
            form.PositionEditor.layerBox.Text = this.LayerSource.layerBox.Text;
            form.PositionEditor.layerBox.Enabled = false;
            this.tab.定位.作用图层 = this.LayerSource.layerBox.Text;
            form.ApplyTableConfig(this.tab);
            form.ShowDialog(this);
            if (form.CloseRequested)
            {
                this.tab = form.BuildTableConfig();
            }
        }

        private void chk_isUseTable_CheckedChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// The designer starts the head-direction checkbox hidden, so it becomes visible only while
        /// rotation merging is ticked.
        /// </summary>
        private void chk_isRotate_CheckedChanged(object sender, EventArgs e)
        {
            this.chk_智能调整字头方向.Visible = this.chk_isRotate.Checked;
        }

        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // Standard designer cleanup: the component container is released only on an explicit
            // dispose.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private CoreUI.SkyPanel panel0;
        private System.Windows.Forms.RadioButton radioButton1;
        private System.Windows.Forms.RadioButton radioControl_InCutting;
        private CoreUI.SkyPanel skyPanel4;
        private System.Windows.Forms.TextBox DuanJuJuLi_txt;
        private System.Windows.Forms.Label label3qw;
        private CoreUI.SkyPanel skyPanel3;
        private System.Windows.Forms.TextBox ShuXian_Distance_txt;
        private System.Windows.Forms.Label label4ww;
        public AnnotationControls.TextStyleSettingsControl annotationPicker;
        private System.Windows.Forms.CheckBox chk_共线不注记;
        private CoreUI.SkyPanel skyPanel0;
        private CoreUI.SkyPanel skyPanel1;
        private System.Windows.Forms.Label label34;
        private System.Windows.Forms.TextBox MaxVal_txt;
        private System.Windows.Forms.Label label3qww;
        private System.Windows.Forms.TextBox Min_txt;
        private CoreUI.Cons.baseCon.HelpButtion helpButtion1;
        private CoreUI.SkyPanel skyPanel5;
        private System.Windows.Forms.TextBox HeCheJiaoDu_txt;
        private System.Windows.Forms.CheckBox chk_IsCombineText;
        private System.Windows.Forms.CheckBox chk_isRotate;
        private CoreUI.Cons.baseCon.HelpButtion helpButtion2;
        private System.Windows.Forms.Button Btn_edit;
        private System.Windows.Forms.CheckBox chk_isUseTable;
        private System.Windows.Forms.CheckBox chk_智能调整字头方向;
    }
}
