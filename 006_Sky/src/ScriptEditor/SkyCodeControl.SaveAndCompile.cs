/*
 * Ranks IntelliPrompt member list items against typed text, counts newlines when the document
 * changes, and passes save and compile requests to whoever subscribes to SaveEvent and
 * CompileEvent. A compile handler returns a CompileDat list. ShowCompile shows that list in
 * errorsListView, and double-clicking an entry moves the editor caret to its row and column. The
 * file also holds path helpers and the menu actions that swap the editor text for the framework
 * code and put back the text they replaced.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Sky.Script;
using ActiproSoftware.SyntaxEditor;
using System.IO;

namespace ScriptEditor
{
    public partial class SkyCodeControl : UserControl
    {
        /// <summary>
        /// Scores how well code matches key. The best key prefix of two or more characters scores
        /// its length once if found case-sensitively and again if found ignoring case, then is
        /// doubled. A whole-key prefix match adds 3×(100 minus extra length) for an exact match, or
        /// 3×(50 minus extra length) when only case differs. Example: code "Print", key "pr": the
        /// prefix "pr" is found only ignoring case, giving 2, doubled to 4. The prefix differs by
        /// case, giving (50−3)×3=141. The total is 145.
        /// </summary>
        private int 字符串评估(string code, string key)
        {
            int a = 0, c;
            string e;
            int m;
            // A one-character key skips this loop, so only the prefix test below adds to the
            // score.
            for (int b = 2; b <= key.Length; b++)
            {
                c = 0;
                e = key.Substring(0, b);
                if (code.Contains(e))
                {
                    c += e.Length;
                }
                if (code.ToUpper().Contains(e.ToUpper()))
                {
                    c += e.Length;
                }
                if (a < c)
                {
                    a = c;
                }
            }
            a *= 2;
            m = 0;
            if (code.Length >= key.Length)
            {
                if (code.Substring(0, key.Length) == key)
                {
                    m = 100;
                    // The more code outruns key, the lower the score, and it drops below zero once
                    // the extra length passes 100.
                    m -= code.Length - key.Length;
                }
                else if (code.Substring(0, key.Length).ToUpper() == key.ToUpper())
                {
                    m = 50;
                    m -= code.Length - key.Length;
                }
            }
            m *= 3;
            return a + m;
        }
        /// <summary>
        /// With an empty key, items containing a CJK ideograph rank 100 and others 50. Otherwise
        /// the result is the best of the direct score, the pinyin-initials score and the
        /// full-pinyin score.
        /// </summary>
        private int 取代码提示评估(IntelliPromptMemberListItem m, string key)
        {
            if (key == "")
            {
                if (!isHZ(m.Text))
                {
                    return 50;
                }
                return 100;
            }
            int b = 0, c;
            c = 字符串评估(m.Text, key);
            if (b < c)
            {
                b = c;
            }
            // The pinyin scores are computed only for text containing an ideograph, and they
            // compare uppercased strings.
            if (isHZ(m.Text))
            {
                string e = NPinyin.Pinyin.GetInitials(m.Text).ToUpper();
                c = 字符串评估(e, key.ToUpper());
                if (b < c)
                {
                    b = c;
                }
                string o = NPinyin.Pinyin.GetPinyin(m.Text).ToUpper();
                c = 字符串评估(o, key.ToUpper());
                if (b < c)
                {
                    b = c;
                }
            }
            // Items with ImageIndex 51 get a +1 bonus and items with ImageIndex 11 get +10, but
            // only when some match already scored, so non-matching items stay at 0.
            if (m.ImageIndex == 51)
            {
                if (b != 0)
                {
                    b++;
                }
            }
            if (m.ImageIndex == 11)
            {
                if (b != 0)
                {
                    b += 10;
                }
            }
            return b;
        }
        /// <summary>
        /// 代码行数改变的时候
        /// </summary>
        public event LineFunctionEvent CodeLineNumberChange
        {
            // Handlers are kept in lineFunctionEvent, which Document_TextChanged invokes.
            add { lineFunctionEvent += value; }
            remove { lineFunctionEvent -= value; }
        }
        void Document_TextChanged(object sender, DocumentModificationEventArgs e)
        {
            if (lineFunctionEvent != null)
            {
                String code = editor.Text;
                // This counts '\n' characters rather than lines, so "a\nb" reports 1 and text with
                // no newline reports 0.
                int 行 = 0, h = 0;
                while (h < code.Length)
                {
                    if (code[h] == '\n')
                    {
                        行 += 1;
                    }
                    h += 1;
                }
                lineFunctionEvent(行);
            }
        }
        /// <summary>
        /// Only the block U+4E00–U+9FFF is tested. The other ranges listed below are not checked.
        /// </summary>
        private static bool isHZ(Char c)
        {
            // 中日韩统一表意文字(CJK Unified Ideographs) 范围
            //  U+4E00至U+9FA5 / U+F900至U+FAD9 / U+3400至U+4DBF
            //  U+20000至U+2A6DF / U+2A700至U+2B73F / U+2B740至U+2B81F
            //  U+20000至U+2A6DF / U+2A700至U+2B73F / U+2B740至U+2B81F
            //  U+2B820至U+2CEAF
            // 日朝汉字扩展A(U+3400~U+4DBF)
            if (c >= 0x4E00 && c <= 0x9FFF)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Returns true as soon as any single character is an ideograph, and false for an empty
        /// string.
        /// </summary>
        private static bool isHZ(String c)
        {
            Char s;
            String x = c;
            Int32 i = 0;
            while (i < x.Length)
            {
                s = x[i];
                if (isHZ(s))
                {
                    return true;
                }
                i += 1;
            }
            return false;
        }
        public delegate void LineFunctionEvent(int line);
        /// <summary>
        /// Cuts the path at its last backslash, then trims any trailing backslashes. "C:\a\\b.exe"
        /// becomes "C:\a", and a path with no backslash comes back unchanged.
        /// </summary>
        public static string GetDir(string Path)
        {
            int n;
            int i;
            string sn;
            n = Path.Length;
            i = Path.Length - 1;
            while (i >= 0)
            {
                if (Path[i] == '\\')
                {
                    n = i;
                    break;
                }
                i -= 1;
            }
            sn = Path.Substring(0, n);
            i = sn.Length - 1;
            while (i >= 0)
            {
                if (sn[i] != '\\')
                {
                    return sn.Substring(0, i + 1);
                }
                i -= 1;
            }
            return "";
        }
        public static string RunPath_Dir()
        {
            // Gives the directory of the module file of the assembly that defines testClass.
            return GetDir(new testClass().GetType().Assembly.ManifestModule.FullyQualifiedName);
        }
        public static string RunPath_File(object obj)
        {
            return obj.GetType().Assembly.ManifestModule.FullyQualifiedName;
        }
        /// <summary>
        ///  检测文件夹存在
        /// </summary>
        /// <param name="directory">传入要检测的目录如"E:\\Root\\FromAAA\\TXT"</param>
        /// <returns></returns>
        public static bool CreateDirectory(string directory)
        {
            if (!Directory.Exists(directory))
            {
                try
                {
                    Directory.CreateDirectory(directory);
                    return true;
                }
                catch (Exception ex)
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// 保存委托申明
        /// </summary>
        public delegate void SaveFunctionEvent(string codetxt, bool isShow);
        public event SaveFunctionEvent SaveEvent
        {
            add { saveFunctionEvent += value; }
            remove { saveFunctionEvent -= value; }
        }
        /// <summary>
        /// Moving over the strip or its buttons gives the strip keyboard focus.
        /// </summary>
        private void toolStrip1_MouseMove(object sender, MouseEventArgs e)
        {
            (toolStrip1 as Control).Focus();
        }

        private void toolStripDropDownButton1_MouseMove(object sender, MouseEventArgs e)
        {
            toolStrip1.Focus();
        }

        private void toolStripButton1_MouseMove(object sender, MouseEventArgs e)
        {
            (toolStrip1 as Control).Focus();
        }

        private void toolStripButton2_MouseMove(object sender, MouseEventArgs e)
        {
            (toolStrip1 as Control).Focus();
        }

        private void toolStripButton3_MouseMove(object sender, MouseEventArgs e)
        {
            (toolStrip1 as Control).Focus();
        }
        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            Save();
        }
        /// <summary>
        /// Passes the current editor text to SaveEvent handlers. It does nothing when no handler is
        /// attached.
        /// </summary>
        public void Save(bool isShow = true)
        {
            if (saveFunctionEvent != null)
            {
                saveFunctionEvent(editor.Text, isShow);
            }
        }
        private void 重新加载代码ToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }
        private void 欢迎为框架代码ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The current text is stored before it is replaced, so the undo menu item can restore
            // it.
            upcode = editor.Document.Text;
            if (z框架代码 == null)
            {
                SetDefCode();
                return;
            }

            editor.Document.Text = z框架代码;
        }
        /// <summary>
        /// 撤销还原
        /// </summary>
        private void 撤销还原为框架代码ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Restores only when an earlier replacement stored non-empty text.
            if (upcode != "")
            {
                editor.Document.Text = upcode;
            }
        }
        /// <summary>
        /// Receives the editor text. A null result leaves the error list as it is, and an empty
        /// list means the script passed.
        /// </summary>
        public delegate List<CompileDat> CompileFunction(string h);
        public event CompileFunction CompileEvent
        {
            add { compileFunction1 += value; }
            remove { compileFunction1 -= value; }
        }
        private void toolStripButton2_Click(object sender, EventArgs e)
        {
            // The button stays disabled during the save and compile so it cannot be re-entered,
            // and it is re-enabled on every exit path.
            toolStripButton2.Enabled = false;
            Save(false);
            if (compileFunction1 != null)
            {
                Save(false);
                // With several subscribers, only the last handler's return value is used.
                List<CompileDat> vr = compileFunction1(editor.Text);
                if (vr == null)
                {
                    toolStripButton2.Enabled = true;
                    return;
                }
                ShowCompile(vr);
            }
            toolStripButton2.Enabled = true;
        }
        /// <summary>
        /// 判断最新代码是不是为空
        /// </summary>
        public Boolean z是否为空代码
        {
            get
            {
                // True when the editor holds exactly the text from GetDefCode.
                return GetDefCode == editor.Text;
            }
        }
        /// <summary>
        /// 显示编译结果.
        /// </summary>
        /// <param name="ok"></param>
        /// <param name="isShow">有异常自动弹出来.</param>
        private void ShowCompile(List<CompileDat> ok, bool isShow = true)
        {
            // An empty result hides the error pane and shows a success message, or a prompt to
            // enter code if the editor still holds the default text.
            if (ok.Count == 0)
            {
               
                splitContainer2.Panel2Collapsed = true;
                if (z是否为空代码)
                {
                    CoreSYS.Steep.SteepShow("请输入相应的脚本代码");
                    return;
                }
                CoreSYS.Steep.SteepShow($"脚本通过!");
                return;
            }
            errorsListView.Items.Clear();
            // The message column is made very wide so long compiler messages are not clipped.
            errorsListView.Columns[2].Width = 5000;
            for (int i = 0; i < ok.Count; i++)
            {
                CompileDat a = ok[i];
                ListViewItem lvi = new ListViewItem(a.row.ToString());
                // Each item's Tag keeps its CompileDat, which the double-click handler reads back.
                lvi.Tag = a;
                ListViewItem.ListViewSubItem lvsi =
                    new ListViewItem.ListViewSubItem(lvi, a.column.ToString());
                ListViewItem.ListViewSubItem lvsi2 =
                    new ListViewItem.ListViewSubItem(lvi, a.msg.ToString());
                lvi.SubItems.Add(lvsi);
                lvi.SubItems.Add(lvsi2);

                errorsListView.Items.Add(lvi);

            }
            CoreSYS.Steep.SteepShowhd(errorsListView, $"异常({ok.Count})");
            splitContainer2.Panel2Collapsed = false;

        }
        private void errorsListView_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            editor.Focus();
            if (errorsListView.SelectedItems[0].Tag is CompileDat c)
            {
                // CompileDat rows and columns are 1-based and EditPosition is 0-based, hence the
                // −1. A row of 0 or less leaves the caret where it is.
                if (c.row > 0)
                {
                    (editor.ActiveView as EditorView).Selection.StartPosition = new EditPosition(c.row - 1, c.column - 1);
                }
            }
        }

       
    }
}
