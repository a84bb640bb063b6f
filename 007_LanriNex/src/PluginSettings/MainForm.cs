using System;
using System.Windows.Forms;
using LanriNex;

namespace PluginSettings
{
    /// <summary>
    /// 插件设置（命令 sky1）：显示面板、CAD 菜单、应用开发目录，确定后保存到 DevEP.xml 并刷新面板
    /// </summary>
    public class MainForm : Form
    {
        readonly CmdMain cmd;
        readonly CheckBox showUI = new CheckBox { Name = "showUI", Text = "显示工具面板", AutoSize = true, Left = 12, Top = 12 };
        readonly CheckBox cadMenu = new CheckBox { Name = "cadMenu", Text = "在CAD菜单中显示应用", AutoSize = true, Left = 12, Top = 40 };
        readonly TextBox devDir = new TextBox { Name = "devDir", Left = 12, Top = 90, Width = 300 };
        /// <summary>
        /// Because DialogResult is OK, the dialog closes after the Click handler returns.
        /// </summary>
        readonly Button ok = new Button { Name = "ok", Text = "确定", Left = 156, Top = 124, DialogResult = DialogResult.OK };
        readonly Button cancel = new Button { Name = "cancel", Text = "取消", Left = 237, Top = 124, DialogResult = DialogResult.Cancel };

        public MainForm(CmdMain cmd)
        {
            this.cmd = cmd;
            Text = "插件设置";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(326, 160);
            Controls.AddRange(new Control[] { showUI, cadMenu, new Label { Text = "应用开发目录", AutoSize = true, Left = 12, Top = 70 }, devDir, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
            // The form starts from the current settings. Only Ok_Click writes them back, so Cancel
            // leaves them unchanged.
            showUI.Checked = AppState.Engine.isShowUI;
            cadMenu.Checked = AppState.Engine.isCADMenu;
            devDir.Text = AppState.Engine.DevAppDir;
            ok.Click += Ok_Click;
        }

        void Ok_Click(object sender, EventArgs e)
        {
            AppState.Engine.isShowUI = showUI.Checked;
            AppState.Engine.isCADMenu = cadMenu.Checked;
            // Surrounding spaces are removed; an empty directory is accepted.
            AppState.Engine.DevAppDir = devDir.Text.Trim();
            // Settings are saved first, then the panel is shown or refreshed.
            AppState.Engine.Save();
            cmd.ShowUI();
        }
    }
}
