/*
 * Builds a Move1Config from an anchor settings panel stacked above a text style control, and loads
 * one back into them. GetConfig fills 定位 from the anchor panel and 注记 from the text style control,
 * and SetConfig hands them back the same way. ApplyCache fills both children from one cache
 * object.
 */
using System.Drawing;
using System.Windows.Forms;

using RalvoDor._3输出.导航.MapForm;
using LanriNex;
using LanriNex.CADBase.Tool.ZJDraw.CuttingConf;

namespace MoveConfigPanels;
internal class SingleMovePanel: UserControl
{
    private System.ComponentModel.IContainer components;

    public void ApplyCache(zdCachOp _zd)
    {
        textStyleSettingsControl.PopulateOptionLists(_zd);
        // The text style lists are populated first, so annotationCombo already holds the cached
        // options when it is passed to the anchor panel's layer refresh.
        anchorSettingsPanel.RefreshLayers(_zd, [textStyleSettingsControl.annotationCombo]);
    }

    public bool ValidateInput()
    {
        // A checked disable box passes the panel without checking either child. Otherwise the
        // anchor panel is checked before the text style, and the first failure returns false.
        if(textStyleSettingsControl.disableCheckBox.Checked)
        {
            return true;
        }
        if (anchorSettingsPanel.Validate() == false)
        {
            return false;
        }
        if (!textStyleSettingsControl.ValidateInput())
        {
            return false;
        }
        return true;
    }

    public TDQQ.s9.ZDTConfig.Move1Config GetConfig()
    {
        TDQQ.s9.ZDTConfig.Move1Config _config = new();
        _config.定位 = anchorSettingsPanel.BuildConfig();
        _config.注记 = textStyleSettingsControl.GetStyleConfig();
        return _config;
    }

    public void SetConfig(TDQQ.s9.ZDTConfig.Move1Config _config)
    {
        anchorSettingsPanel.ApplyConfig(_config.定位);
        textStyleSettingsControl.ApplyStyleConfig(_config.注记);
    }

    private AnnotationControls.TextStyleSettingsControl textStyleSettingsControl;
    private CuttingAnchorUi.AnchorSettingsPanel anchorSettingsPanel;

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    public SingleMovePanel()
    {
        InitializeComponent();
    }

    /// <summary>
    /// The text style control starts at y 208, just under the anchor panel's 197 height, and ends
    /// at 208+161=369, inside the 372-high panel.
    /// </summary>
    private void InitializeComponent()
    {
        anchorSettingsPanel = new CuttingAnchorUi.AnchorSettingsPanel();
        textStyleSettingsControl = new AnnotationControls.TextStyleSettingsControl();
        this.SuspendLayout();

        anchorSettingsPanel.Anchor = (AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right;
        anchorSettingsPanel.Location = new System.Drawing.Point(0, 0);
        anchorSettingsPanel.Name = Resources2.StringTable.GetString2(54338);
        anchorSettingsPanel.Size = new System.Drawing.Size(422, 197);
        anchorSettingsPanel.TabIndex = 2;

        textStyleSettingsControl.Anchor = (AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right;
        textStyleSettingsControl.Location = new System.Drawing.Point(0, 208);
        textStyleSettingsControl.Name = Resources2.StringTable.GetString2(57360);
        textStyleSettingsControl.Size = new System.Drawing.Size(422, 161);
        textStyleSettingsControl.TabIndex = 1;
        textStyleSettingsControl.SetTitleText(Resources2.StringTable.GetString2(58730));

        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(anchorSettingsPanel);
        this.Controls.Add(textStyleSettingsControl);
        this.Name = Resources2.StringTable.GetString2(58738);
        this.Size = new System.Drawing.Size(422, 372);
        this.ResumeLayout(false);
    }
}
