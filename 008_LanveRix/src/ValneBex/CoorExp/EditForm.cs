using System;
using System.Drawing;
using System.Windows.Forms;

namespace ValneBex.CoorExp
{
    /// <summary>
    /// 收藏坐标系统
    /// </summary>
    public delegate void ShouCangFun(CoorDat cd);

    public partial class CoorDat
    {
        public CoorDat()
        {
        }
        /// <summary>
        /// 文件名和坐标系统WKT，名称取自WKT
        /// </summary>
        public CoorDat(string fileName, string WKT)
        {
            this.fileName = fileName;
            this.WKT = WKT;
            // WKT is set before SetName, which takes the name from it.
            SetName();
        }
    }

    /// <summary>
    /// 坐标系统编辑窗：文件名、WKT、中文名称
    /// </summary>
    public class EditForm : Form
    {
        public bool isOk;
        public TextBox textBox1, textBox2, textBox3;
        public Button button1;

        public EditForm()
        {
            Text = "坐标系统";
            ClientSize = new Size(420, 320);
            StartPosition = FormStartPosition.CenterParent;
            // textBox1 holds the file name, textBox3 the Chinese name and textBox2 the WKT; the
            // numbers do not follow the layout.
            textBox1 = new TextBox { Name = "textBox1", Location = new Point(80, 12), Width = 328 };
            textBox3 = new TextBox { Name = "textBox3", Location = new Point(80, 40), Width = 328 };
            textBox2 = new TextBox { Name = "textBox2", Location = new Point(80, 68), Size = new Size(328, 206), Multiline = true, ScrollBars = ScrollBars.Vertical };
            button1 = new Button { Name = "button1", Text = "确定", Location = new Point(333, 284) };
            // isOk is set only here, so closing the window any other way leaves it false.
            // DialogResult is never set, so ShowDialog returns Cancel in both cases and callers
            // must read isOk.
            button1.Click += (s, e) => { isOk = true; Close(); };
            Controls.Add(new Label { Text = "文件名", Location = new Point(12, 15), AutoSize = true });
            Controls.Add(new Label { Text = "中文名称", Location = new Point(12, 43), AutoSize = true });
            Controls.Add(new Label { Text = "WKT", Location = new Point(12, 71), AutoSize = true });
            Controls.AddRange(new Control[] { textBox1, textBox3, textBox2, button1 });
            // Pressing Enter in the multi-line WKT box also presses OK, because that box does not
            // accept Return.
            AcceptButton = button1;
        }
    }

    /// <summary>
    /// 坐标系统目录编辑窗：目录名、显示名称
    /// </summary>
    public class EditDirForm : Form
    {
        public bool isOk;
        public TextBox textBox1, textBox2;
        public Button button1;

        public EditDirForm()
        {
            Text = "目录";
            ClientSize = new Size(320, 110);
            StartPosition = FormStartPosition.CenterParent;
            // textBox1 is the directory name and textBox2 the display name.
            textBox1 = new TextBox { Location = new Point(80, 12), Width = 228 };
            textBox2 = new TextBox { Location = new Point(80, 40), Width = 228 };
            button1 = new Button { Text = "确定", Location = new Point(233, 74) };
            button1.Click += (s, e) => { isOk = true; Close(); };
            Controls.Add(new Label { Text = "目录名", Location = new Point(12, 15), AutoSize = true });
            Controls.Add(new Label { Text = "名称", Location = new Point(12, 43), AutoSize = true });
            Controls.AddRange(new Control[] { textBox1, textBox2, button1 });
            AcceptButton = button1;
        }
    }
}
