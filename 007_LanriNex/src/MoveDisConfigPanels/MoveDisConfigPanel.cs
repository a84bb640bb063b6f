using System.Windows.Forms;
using RalvoDor._3输出.导航.MapForm;
using TDQQ.s9.ZDTConfig;

namespace MoveDisConfigPanels
{
    /// <summary>
    /// 沿线（距离）注记设置面板：上为作用图层与定位（界址线字段），下为距离注记样式
    /// </summary>
    internal class MoveDisConfigPanel : UserControl
    {
        private App.MapLabels.LayerLabelControl layerLabelControl;
        private CuttingLabelForms.CuttingLabelSettingsPanel labelSettingsPanel;

        public MoveDisConfigPanel()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The settings panel is bound first. Its annotation combo is then handed to the layer
        /// control.
        /// </summary>
        public void BindCache(zdCachOp a)
        {
            labelSettingsPanel.BindSource(a, layerLabelControl);
            layerLabelControl.BindLayersLabelMode(a, labelSettingsPanel.annotationPicker.annotationCombo);
        }

        /// <summary>
        /// Checks the layer part first and stops there on failure, so only one error is reported at
        /// a time.
        /// </summary>
        public bool IsValid()
        {
            if (!layerLabelControl.ValidateInput())
            {
                return false;
            }
            return labelSettingsPanel.ValidateInputs();
        }

        public MoveDisConfig GetConfig()
        {
            // Builds a new config on each call from the current control values.
            MoveDisConfig config = new MoveDisConfig();
            config.定位 = layerLabelControl.BuildAnchorConfig();
            config.注记 = labelSettingsPanel.CollectSettings();
            return config;
        }

        public void SetConfig(MoveDisConfig a)
        {
            layerLabelControl.LoadAnchorConfig(a.定位);
            labelSettingsPanel.setConfig(a.注记);
        }

        private void InitializeComponent()
        {
            layerLabelControl = new App.MapLabels.LayerLabelControl();
            labelSettingsPanel = new CuttingLabelForms.CuttingLabelSettingsPanel();
            SuspendLayout();
            layerLabelControl.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            layerLabelControl.Location = new System.Drawing.Point(0, 0);
            layerLabelControl.Name = "layerLabelControl";
            layerLabelControl.Size = new System.Drawing.Size(464, 203);
            layerLabelControl.TabIndex = 0;
            labelSettingsPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            labelSettingsPanel.AutoScroll = true;
            labelSettingsPanel.Location = new System.Drawing.Point(0, 206);
            labelSettingsPanel.Name = "labelSettingsPanel";
            labelSettingsPanel.Size = new System.Drawing.Size(464, 356);
            labelSettingsPanel.TabIndex = 1;
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            AutoScaleMode = AutoScaleMode.Font;
            AutoScroll = true;
            Controls.Add(layerLabelControl);
            Controls.Add(labelSettingsPanel);
            Name = "MoveDisConfigPanel";
            Size = new System.Drawing.Size(464, 562);
            ResumeLayout(false);
        }
    }
}
