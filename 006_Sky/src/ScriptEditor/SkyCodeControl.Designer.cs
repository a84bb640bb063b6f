using System.Windows.Forms;

namespace ScriptEditor
{
    public partial class SkyCodeControl
    {
        public SkyCodeControl()
        {
            key = nokey = newHelp = upcode = "";
            InitializeComponent();
        }

        /// <summary>
        /// 工具栏在上，代码框在中，错误列表在下（无错误时收起）
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            findReplaceOptions = new ActiproSoftware.SyntaxEditor.FindReplaceOptions();
            editor = new ActiproSoftware.SyntaxEditor.SyntaxEditor { Name = "editor", Dock = DockStyle.Fill, LineNumberMarginVisible = true, BracketHighlightingVisible = true };
            editor.MouseMove += editor_MouseMove;
            editor.MouseDown += editor_MouseDown;
            editor.KeyTyping += editor_KeyTyping;
            editor.KeyTyped += editor_KeyTyped;
            editor.DocumentTextChanged += Document_TextChanged;
            editor.IntelliPromptMemberListClosing += editor_IntelliPromptMemberListClosing;
            editor.IntelliPromptMemberListSelectedItemChanged += editor_IntelliPromptMemberListSelectedItemChanged;

            lineColumnHeader = new ColumnHeader { Text = "行", Width = 50 };
            columnColumnHeader = new ColumnHeader { Text = "列", Width = 50 };
            messageColumnHeader = new ColumnHeader { Text = "错误", Width = 400 };
            errorsListView = new ListView { Name = "errorsListView", Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true };
            errorsListView.Columns.AddRange(new[] { lineColumnHeader, columnColumnHeader, messageColumnHeader });
            errorsListView.MouseDoubleClick += errorsListView_MouseDoubleClick;

            splitContainer2 = new SplitContainer { Name = "splitContainer2", Dock = DockStyle.Fill, Orientation = Orientation.Horizontal };
            splitContainer2.Panel1.Controls.Add(editor);
            splitContainer2.Panel2.Controls.Add(errorsListView);
            splitContainer2.Panel2Collapsed = true;

            复制ToolStripMenuItem = new ToolStripMenuItem("复制", null, 复制ToolStripMenuItem_Click);
            menu1 = new ContextMenuStrip(components);
            menu1.Items.Add(复制ToolStripMenuItem);

            重新加载代码ToolStripMenuItem = new ToolStripMenuItem("重新加载代码", null, 重新加载代码ToolStripMenuItem_Click);
            欢迎为框架代码ToolStripMenuItem = new ToolStripMenuItem("还原为框架代码", null, 欢迎为框架代码ToolStripMenuItem_Click);
            撤销还原为框架代码ToolStripMenuItem = new ToolStripMenuItem("撤销还原", null, 撤销还原为框架代码ToolStripMenuItem_Click);
            toolStripDropDownButton1 = new ToolStripDropDownButton("代码");
            toolStripDropDownButton1.DropDownItems.AddRange(new ToolStripItem[] { 重新加载代码ToolStripMenuItem, 欢迎为框架代码ToolStripMenuItem, 撤销还原为框架代码ToolStripMenuItem });
            toolStripDropDownButton1.MouseMove += toolStripDropDownButton1_MouseMove;
            toolStripButton1 = new ToolStripButton("保存", null, toolStripButton1_Click);
            toolStripButton1.MouseMove += toolStripButton1_MouseMove;
            toolStripButton2 = new ToolStripButton("编译(F6)", null, toolStripButton2_Click);
            toolStripButton2.MouseMove += toolStripButton2_MouseMove;
            toolStripButton3 = new ToolStripButton("运行(F5)", null, toolStripButton3_Click);
            toolStripButton3.MouseMove += toolStripButton3_MouseMove;
            toolStripMenuItem1 = new ToolStripSeparator();
            toolStripButton4 = new ToolStripButton("注释", null, toolStripButton4_Click);
            toolStripButton5 = new ToolStripButton("取消注释", null, toolStripButton5_Click);
            toolStripButton6 = new ToolStripButton("查找", null, toolStripButton6_Click);
            toolStripButton7 = new ToolStripButton("批量执行", null, toolStripButton7_Click);
            toolStripButton8 = new ToolStripButton("发布批量执行", null, toolStripButton8_Click);
            toolStrip1 = new ToolStrip();
            toolStrip1.Items.AddRange(new ToolStripItem[] { toolStripButton1, toolStripDropDownButton1, toolStripButton2, toolStripButton3, toolStripMenuItem1, toolStripButton4, toolStripButton5, toolStripButton6, toolStripButton7, toolStripButton8 });
            toolStrip1.MouseMove += toolStrip1_MouseMove;

            label2 = new Label { Name = "label2", Dock = DockStyle.Bottom, Height = 16 };

            SuspendLayout();
            Controls.Add(splitContainer2);
            Controls.Add(label2);
            Controls.Add(toolStrip1);
            Name = "SkyCodeControl";
            Size = new System.Drawing.Size(740, 480);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
