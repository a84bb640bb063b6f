using System.Windows.Forms;
using RalvoDor._3输出.导航.MapForm;
using TDQQ.s9.ZDTConfig;

namespace MoveJzdConfigPanels
{
    /// <summary>
    /// 界址点注记设置面板：上为作用图层与定位（界址点字段），下为点号注记、圆圈与填充
    /// </summary>
    internal class MoveJzdConfigPanel : UserControl
    {
        private CuttingAnchorUi.AnchorSettingsPanel anchorPanel;
        private CuttingConfig.CuttingConfigPanel jzdPanel;

        public MoveJzdConfigPanel()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Map options are bound before the anchor panel is refreshed with the note editor's
        /// annotation combo.
        /// </summary>
        public void BindCache(zdCachOp a)
        {
            jzdPanel.BindMapOptions(a);
            anchorPanel.RefreshWithJzd(a, jzdPanel.noteEditor.annotationCombo);
        }

        /// <summary>
        /// The anchor part is checked first. The annotation part is checked only if the anchor part
        /// passes.
        /// </summary>
        public bool IsValid()
        {
            if (!anchorPanel.Validate())
            {
                return false;
            }
            return jzdPanel.ValidateInput();
        }

        public MoveBase GetConfig()
        {
            // Each call returns a new config holding both parts.
            MoveJZDConfig config = new MoveJZDConfig();
            config.定位 = anchorPanel.BuildConfig();
            config.注记 = jzdPanel.GetConfig();
            return config;
        }

        public void SetConfig(MoveJZDConfig a)
        {
            anchorPanel.ApplyConfig(a.定位);
            jzdPanel.ApplyConfig(a.注记);
        }

        private void InitializeComponent()
        {
            anchorPanel = new CuttingAnchorUi.AnchorSettingsPanel();
            jzdPanel = new CuttingConfig.CuttingConfigPanel();
            SuspendLayout();
            anchorPanel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            anchorPanel.Location = new System.Drawing.Point(0, 0);
            anchorPanel.Name = "anchorPanel";
            anchorPanel.Size = new System.Drawing.Size(379, 197);
            anchorPanel.TabIndex = 0;
            jzdPanel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            jzdPanel.Location = new System.Drawing.Point(0, 198);
            jzdPanel.Name = "jzdPanel";
            jzdPanel.Size = new System.Drawing.Size(379, 392);
            jzdPanel.TabIndex = 1;
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(anchorPanel);
            Controls.Add(jzdPanel);
            Name = "MoveJzdConfigPanel";
            Size = new System.Drawing.Size(379, 590);
            ResumeLayout(false);
        }
    }
}
