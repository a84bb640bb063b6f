/*
 * Builds a MoveMuilConfig from an anchor settings panel stacked above a TextStyleForm, and loads
 * one back into them. 定位 goes to and from the anchor panel, and 注记 goes to and from the form.
 * ApplyCache loads the form's combo boxes from the cache before passing its PresetComboBox to the
 * anchor panel's layer refresh.
 */
using System.Drawing;
using System.Windows.Forms;

using RalvoDor._3输出.导航.MapForm;
using LanriNex.CADBase.Tool.ZJDraw.CuttingConf;

namespace MultiMoveConfigPanels;
internal class MultiMovePanel: UserControl
{
    private System.ComponentModel.IContainer components;

    public void ApplyCache(zdCachOp _zd)
    {
        textStyleForm.LoadComboBoxes(_zd);
        anchorSettingsPanel.RefreshLayers(_zd, [textStyleForm.PresetComboBox]);
    }

    public bool ValidateInput()
    {
        // A checked DisabledCheckBox skips validation of both children.
        if (textStyleForm.DisabledCheckBox.Checked)
        {
            return true;
        }
        if (!anchorSettingsPanel.Validate())
        {
            return false;
        }
        // This line is reached only once the anchor panel has passed, and it returns the form's
        // own result.
        return !textStyleForm.ValidateInput()? false:true;
    }

    public TDQQ.s9.ZDTConfig.MoveMuilConfig GetConfig()
    {
        TDQQ.s9.ZDTConfig.MoveMuilConfig _config = new();
        _config.定位 = anchorSettingsPanel.BuildConfig();
        _config.注记 = textStyleForm.CollectConfig();
        return _config;
    }

    public void SetConfig(TDQQ.s9.ZDTConfig.MoveMuilConfig _config)
    {
        anchorSettingsPanel.ApplyConfig(_config.定位);
        textStyleForm.ApplyConfig(_config.注记);
    }

    private CuttingAnchorUi.AnchorSettingsPanel anchorSettingsPanel;
    private CadTextStyle.TextStyleForm textStyleForm;

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    public MultiMovePanel()
    {
        InitializeComponent();
    }

    /// <summary>
    /// The form starts at y 207, just under the 197-high anchor panel, and ends at 207+308=515, the
    /// panel's full height.
    /// </summary>
    private void InitializeComponent()
    {
        textStyleForm = new CadTextStyle.TextStyleForm();
        anchorSettingsPanel = new CuttingAnchorUi.AnchorSettingsPanel();
        this.SuspendLayout();

        textStyleForm.Anchor = (AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right;
        textStyleForm.Location = new System.Drawing.Point(0, 207);
        textStyleForm.Name = Resources2.StringTable.GetString2(58778);
        textStyleForm.Size = new System.Drawing.Size(422, 308);
        textStyleForm.TabIndex = 5;
        textStyleForm.SetStyleGroupTitle(Resources2.StringTable.GetString2(58730));

        anchorSettingsPanel.Anchor = (AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right;
        anchorSettingsPanel.Location = new System.Drawing.Point(0, 0);
        anchorSettingsPanel.Name = Resources2.StringTable.GetString2(54338);
        anchorSettingsPanel.Size = new System.Drawing.Size(422, 197);
        anchorSettingsPanel.TabIndex = 4;

        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(textStyleForm);
        this.Controls.Add(anchorSettingsPanel);
        this.Name = Resources2.StringTable.GetString2(58824);
        this.Size = new System.Drawing.Size(422, 515);
        this.ResumeLayout(false);
    }
}
