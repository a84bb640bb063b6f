/*
 * The panel edits a DesignConfig for sub-frame layout. Typing in the column-count or
 * horizontal-gap box calls OnSettingChanged, which checks the inputs with ValidateInputs and, if
 * they pass and someone is subscribed, sends a config built by ReadDesignConfig. WriteDesignConfig
 * loads a config back into the controls. Subscribers live in one multicast delegate field that the
 * custom event accessors update.
 */
using System;
using System.Windows.Forms;
using RalvoDor._3输出.导航.MapForm.Conf;

namespace MapLayoutSettings
{
    /// <summary>
    /// 导航制图的子图框排版设置控件。
    /// </summary>
    internal partial class MapLayoutPanel : UserControl
    {
        /// <summary>
        /// Holds the combined subscribers and is null when there are none, which OnSettingChanged
        /// takes as nothing to notify.
        /// </summary>
        private LayoutAppliedHandler layoutApplied = null;
        public delegate void LayoutAppliedHandler(DesignConfig config);

        public MapLayoutPanel()
        {
            InitializeComponent();
        }

        #region 配置界面
        private void txtColumnCount_TextChanged(object sender, EventArgs e)
        {
            OnSettingChanged();
        }

        private void txtHorizontalGap_TextChanged(object sender, EventArgs e)
        {
            OnSettingChanged();
        }
        private void OnSettingChanged()
        {
            // Returning early also skips validation, so no bubble warnings show while nobody
            // listens.
            if (layoutApplied == null)
                return;
            if (!ValidateInputs())
                return;
            layoutApplied(ReadDesignConfig());
        }

        private void txtHorizontalGap_Paint(object sender, PaintEventArgs e)
        {
        }

        public void ResetLayoutState()
        {
        }
        #endregion

        #region 事件函数的注册
        public event LayoutAppliedHandler LayoutApplied
        {
            add { layoutApplied = (LayoutAppliedHandler)Delegate.Combine(layoutApplied, value); }
            remove { layoutApplied = (LayoutAppliedHandler)Delegate.Remove(layoutApplied, value); }
        }
        #endregion

        #region 验证设置值
        public bool ValidateInputs()
        {
            // The row and column combo boxes are checked only in template mode.
            if (rbTemplate.Checked)
            {
                if (!CoreSYS.BoxSelector.con是否为大于0的整数(cbRow))
                    return false;
                if (!CoreSYS.BoxSelector.con是否为大于0的整数(cbCol))
                    return false;
            }

            int 值;
            // Empty or non-numeric text fails TryParse and is rejected just like zero or a
            // negative value; for example, both "0" and "" show the bubble and return false.
            if (int.TryParse(txtColumnCount.Text, out 值))
            {
                if (值 <= 0)
                {
                    RalvoDor.UiHelper.qpk气泡框(txtColumnCount, "x8eJWCBFI");
                    return false;
                }
            }
            else
            {
                RalvoDor.UiHelper.qpk气泡框(txtColumnCount, "x8eJWCBFI");
                return false;
            }
            return true;
        }
        #endregion

        #region 参数转义
        /// <summary>
        /// The TryParse results are ignored, so any field that fails to parse leaves 0 in the
        /// config; for example, an empty gap box gives 横向间隔 = 0.
        /// </summary>
        public DesignConfig ReadDesignConfig()
        {
            DesignConfig s = new DesignConfig();
            int.TryParse(cbRow.Text, out s.行数);
            int.TryParse(cbCol.Text, out s.列数);
            // WriteDesignConfig uses the same pairing and checks rbVertical when this flag is
            // true, so a round trip keeps the radio selection.
            s.使用模板子图框排版 = rbVertical.Checked;
            s.启用自适应排版 = chkAdaptive.Checked;

            int.TryParse(txtColumnCount.Text, out s.排版列数);

            double.TryParse(txtHorizontalGap.Text, out s.横向间隔);
            double.TryParse(txtVerticalGap.Text, out s.纵向间隔);


            return s;
        }

        public void WriteDesignConfig(DesignConfig s)
        {
            // Setting the column-count and horizontal-gap text fires their TextChanged handlers,
            // so subscribers can be notified partway through, before the remaining fields are
            // written.
            cbRow.Text = s.行数.ToString();
            cbCol.Text = s.列数.ToString();
            chkAdaptive.Checked = s.启用自适应排版;

            txtColumnCount.Text = s.排版列数.ToString();

            txtHorizontalGap.Text = s.横向间隔.ToString();
            txtVerticalGap.Text = s.纵向间隔.ToString();

            if (s.使用模板子图框排版)
                rbVertical.Checked = true;
            else
                rbTemplate.Checked = true;
        }
        #endregion
    }
}
