/*
 * Hosts a SyntaxEditor-based script editor as a WinForms user control. The Code property reads and
 * writes the editor text, SetDefCode loads a starter template, and the static ClsScript and
 * isCodeRun inspect script text without needing an instance. The static InitCode creates one
 * project resolver, shared by every instance, and starts a background thread. Each instance's init
 * attaches that resolver as the editor's language data; init runs lazily on the first mouse move
 * or keystroke in the editor. init also hooks the hosting Form's KeyDown so that Ctrl+S, F6 and F5
 * reach this control's save and toolbar handlers.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Threading;
using System.Linq;
using ActiproSoftware.SyntaxEditor.Addons.DotNet.Dom;
using ActiproSoftware.SyntaxEditor;
using System.Runtime.InteropServices;
using ActiproSoftware.Windows.ProductSamples.SyntaxEditorSamples.Demo.SdiEditor;
using CoreSYS;
using CSScriptLibrary;



namespace ScriptEditor
{
    public partial class SkyCodeControl : UserControl
    {
        TimeFun time = new TimeFun();
        Thread work;

        /// <summary>
        /// Static fields are shared by every SkyCodeControl in the process, so the resolver,
        /// snippet folder and init thread exist at most once however many editors are open.
        /// </summary>
        static bool isCodeInit = false;
        static DotNetProjectResolver dpr;
        static CodeSnippetFolder csharp;
        static Thread t;
        bool isinit = false;
        /// <summary>
        /// Outermost non-Form ancestor found by init while walking up the parent chain; its Visible
        /// state decides whether form-level shortcuts apply to this control.
        /// </summary>
        Control upCon;
        /// <summary>
        /// Win32 keybd_event, which synthesizes a key press or release with the given virtual key
        /// and flags.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "keybd_event", SetLastError = true)]
        public static extern void keybd_event(Keys bVk, byte bScan, uint dwFlags, uint dwExtraInfo);

        /// <summary>
        /// Direct pass-through to the editor text, with no template substitution or ClsScript
        /// stripping on either side.
        /// </summary>
        public string Code
        {
            get
            {
                return this.editor.Text;
            }
            set
            {
                this.editor.Text = value;
            }
        }

        /// <summary>
        /// Runs once per process. After dpr has been created, later calls return immediately, so a
        /// second InitCode never starts a second thread. The ThreadStart delegate is also cached
        /// statically and reused.
        /// </summary>
        public static void InitCode()
        {
            if (dpr == null)
            {
                dpr = new DotNetProjectResolver();

                if (initThreadStart == null)
                {
                    initThreadStart = new ThreadStart(InitCodeThread);
                }
                t = new Thread(initThreadStart);
                t.Start();
            }
        }

        /// <summary>
        /// Lazy initialisation: the first mouse move over the editor runs init, and isinit keeps
        /// later moves from repeating it.
        /// </summary>
        void editor_MouseMove(object sender, MouseEventArgs e)
        {
            if (!isinit)
            {
                init();

            }
        }
        Form form;
        /// <summary>
        /// Handles shortcuts only while upCon is visible, so a hidden editor on the same form
        /// ignores keys that a visible one would act on. The while(true) with a break in every
        /// branch runs exactly once and acts as an if/else chain.
        /// </summary>
        void form_KeyDown(object sender, KeyEventArgs e)
        {
            if (!upCon.Visible) return;

            while (true)
            {
                if (e.KeyCode == Keys.S && e.Control)
                {
                    Save(true); break;
                }
                else if (e.KeyCode == Keys.F6)
                {
                    toolStripButton2_Click(null, null);
                    break;
                }
                else if (e.KeyCode == Keys.F5)
                {
                    toolStripButton3_Click(null, null);
                    break;
                }



                break;
            }
        }

        /// <summary>
        /// Starter template. ClsScript strips its namespace, class and Main declarations, and
        /// isCodeRun compares the stripped, trimmed text against this string to detect an unedited
        /// script.
        /// </summary>
        public static string defCode = @"
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Core.类;
using Core.SYS;
using Core.SYS.xls表格;
using Core.SYS.屏幕对象;
using Core.SYS.系统交互;
using Core.SYS.游戏数据模型;
using Core.SYS.游戏数据模型.内存文件;





namespace Core.SYS.代码块.脚本
{
    public class 主脚本入口 : IMyScriptMain
    {

        public static void Main()
        {
            //生成日期:2018-11-27 15:35:18
           Core.SYS.信息.显示消息($DATE创建脚本文件时自动写入);
//这是一份默认代码.清除此文本,并在这里自已编写你想执行的语句
//#region 引用服务器插件类 //配置:\服务器插件类.cs
//	// All Right Reserved
//	// 保留所有权利
//	using System;
//	using System.Collections.Generic;
//	using System.IO;
//	using GameServer;
//	using Server.功能;
//	using Server.ClassLib;
//	using Server.Environment;
//	using System.Reflection;
//	using System.Text;

//	namespace Server.Console
//	{
//	    [MyAttribute("""")]
//	    public class 服务器插件 : MyPlugin
//	    {

//	    }
//	}
//#endregion
";
        /// <summary>
        /// When non-null, GetDefCode uses this text instead of defCode, so SetDefCode loads it.
        /// </summary>
        public string z框架代码;

        /// <summary>
        /// The ancestor walk and KeyDown hookup run only while form is null, so repeated calls do
        /// not subscribe the handler twice. If no Form ancestor exists, form stays null and the
        /// walk is repeated on the next call. The resolver is reassigned on every call, and
        /// InitCode must have run first for dpr to exist.
        /// </summary>
        public void init()
        {
            isinit = true;
            if (form == null)
            {
                Control c = this;
                while (c != null)
                {
                    if (c is Form) break;
                    upCon = c;
                    c = c.Parent;
                }

                if (c != null)
                {
                    form = (Form)c;
                    form.KeyDown += new KeyEventHandler(form_KeyDown);
                }
            }
            this.editor.Document.LanguageData = dpr;
        }

        /// <summary>
        /// 配对字符1
        /// </summary>
        static string pd配对1 = "{(#\"<”“'‘,.";
        /// <summary>
        /// 配对字符2
        /// </summary>
        static string pd配对2 = "}）|\">”“’‘，。";


        /// <summary>
        /// 根据输入的脚本文本进行解析，返回其实际执行所需要运行的脚本文本
        /// </summary>
        /// <param name="txt"></param>
        public static string ClsScript(string txt)
        {

            // Literal, case-sensitive removals of the wrapper declarations. Only the exact text
            // goes, so "public static void Main()" leaves "()" behind. Text with different spacing
            // is left unchanged.
            txt = txt.Replace("命名空间 Core.SYS.代码块.脚本", "");
            txt = txt.Replace("文件 : IMyScriptMain", "");
            txt = txt.Replace("namespace Core.SYS.代码块.脚本", "");
            txt = txt.Replace("public class 主脚本入口", "");
            txt = txt.Replace("public static void Main", "");







            return txt;

        }



        /// <summary>
        /// 判断代码是否已经编辑完成
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        public static bool isCodeRun(string code)
        {
            // Checks run in order: null, blank, unedited template, then two required substrings.
            // The first failing check decides the result.
            if (code == null) return false;

            if (code.Trim() == "") return false;

            // An unedited template counts as not runnable. The stripped, trimmed script is compared
            // with the stripped, trimmed template, so the template text and ClsScript must change
            // together for this check to keep matching.
            if (ClsScript(code).Trim() == ClsScript(defCode).Trim()) return false;//没有修改过

            // Both substrings are plain Contains checks, so they also match inside comments or
            // strings. A script with "class MyClass" but no "MyFun" returns false.
            if (!code.Contains("class MyClass")) return false;

            if (code.Contains("MyFun")) return true;

            return false;

        }


        public void SetDefCode()
        {
            this.editor.Text = GetDefCode;

        }

        /// <summary>
        /// A non-null override wins even when it is an empty string.
        /// </summary>
        string GetDefCode
        {
            get
            {
                if (z框架代码 != null) return z框架代码;
                return defCode;
            }
        }

        #region 代码框体框架事件


        /// <summary>
        /// 光标处左边的文本
        /// </summary>
        string gb光标左边文本
        {
            get
            {
                try
                {
                    // Gives the line text from column 0 up to the caret. For the line "abc(x" with
                    // the caret at column 4, the result is "abc(".
                    DocumentLineCollection dlc = editor.Document.Lines;
                    EditPosition ep = editor.Selection.StartEditPosition;
                    string strLine = dlc[ep.Line].Text;

                    EditPosition Position = editor.SelectedView.Selection.StartEditPosition;
                    // A caret past the end of the line text, such as in virtual space, yields an
                    // empty string instead of a failed Substring. Any other exception also yields
                    // "".
                    if (Position.Character > strLine.Length) strLine = "";
                    else
                        strLine = strLine.Substring(0, editor.SelectedView.Selection.StartEditPosition.Character);

                    return strLine;
                }
                catch (Exception)
                {
                    return "";

                }
            }
        }


        /// <summary>
        /// 光标处右边的文本
        /// </summary>
        string gb光标右边文本
        {
            get
            {
                try
                {
                    // Text from the caret column rightward on the caret line; any exception
                    // returns "".
                    string s = this.editor.Document.Lines[this.editor.Selection.StartEditPosition.Line].Text;
                    s = s.Substring(editor.Selection.StartEditPosition.Character,
                        s.Length - editor.SelectedView.Selection.EndEditPosition.Character);
                    return s;
                }
                catch (Exception)
                {
                    return "";
                }
            }
        }

        /// <summary>
        /// 光标处左边第1个字符
        /// </summary>
        string gb光标左边字符1
        {
            get
            {
                // Each access re-reads gb光标左边文本, so the caret line is fetched and cut up again
                // every time. An empty left text gives "".
                if (gb光标左边文本.Length >= 1)
                    return gb光标左边文本[gb光标左边文本.Length - 1].ToString();
                return "";
            }
        }


        /// <summary>
        /// 光标处右边第1个字符
        /// </summary>
        string gb光标右边字符1
        {
            get
            {
                // First character right of the caret, or "" at end of line.
                if (gb光标右边文本.Length >= 1)
                    return gb光标右边文本[0].ToString();
                return "";
            }
        }


        /// <summary>
        /// 光标处左边第2个字符
        /// </summary>
        string gb光标左边字符2
        {
            get
            {
                // Second character left of the caret: for left text "abc(" this is "c".
                if (gb光标左边文本.Length >= 2)
                    return gb光标左边文本[gb光标左边文本.Length - 2].ToString();

                return "";
            }
        }


        /// <summary>
        /// 光标处右边第2个字符
        /// </summary>
        string gb光标右边字符2
        {
            get
            {
                // Second character right of the caret: for right text ")x;" this is "x".
                if (gb光标右边文本.Length >= 2)
                    return gb光标右边文本.Substring(1, 1).ToString();

                return "";
            }
        }

        /// <summary>
        /// 光标行的完整文本
        /// </summary>
        string gb光标行全部文本
        {
            get
            {
                // No bounds guard here, unlike the left and right text helpers, so a failure on
                // the Lines lookup propagates to the caller.
                return this.editor.Document.Lines[this.editor.SelectedView.Selection.StartEditPosition.Line].Text;
            }

        }

        /// <summary>
        /// 光标位置
        /// </summary>
        int gb光标位置
        {
            get
            {
                // Zero-based column of the selection start in the active view.
                return this.editor.SelectedView.Selection.StartEditPosition.Character;
            }
        }


        /// <summary>
        /// 光标所在行左边的空白文本
        /// </summary>
        string gb左边空白文本
        {
            get
            {
                // An empty char array makes TrimStart remove whitespace. For "    int x;" the
                // trimmed part is "int x;", and removing it leaves "    ". A line of only
                // whitespace returns the whole line.
                string s = gb光标行全部文本;
                string s2 = s.TrimStart(new char[] { });
                if (s2 == "") return s;
                return s.Replace(s2, "");
            }
        }
        #endregion





        /// <summary>
        /// 判断这个文本是不是配对字符
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        bool pd是否是配对字符1(string str)
        {
            // Compares str with each single character of pd配对1, so a multi-character or empty str
            // never matches. The outer loop runs once.
            bool isok = false;

            while (true)
            {
                for (int i = 0; i < pd配对1.Length; i++)
                {
                    string cc = pd配对1[i].ToString();
                    if (cc == str)
                    {
                        isok = true;
                        break;

                    }
                }
                break;
            }



            return isok;

        }


        /// <summary>
        /// 判断这个文本是不是配对字符
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        bool pd是否是配对字符2(string str)
        {
            // Same single-character membership test as pd是否是配对字符1, against pd配对2.
            bool isok = false;
            while (true)
            {
                for (int i = 0; i < pd配对2.Length; i++)
                {
                    string cc = pd配对2[i].ToString();
                    if (cc == str)
                    {
                        isok = true;
                        break;

                    }

                }
                break;
            }


            return isok;

        }



        /// <summary>
        /// pd配对1转换到pd配对2=格式
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        string pd_1取2(string str)
        {
            // The two tables are index-aligned, so the match at index i in pd配对1 maps to pd配对2[i].
            // For example, "(" maps to the full-width "）", "<" maps to ">" and "#" maps to "|". No
            // match returns "".
            char cc, cc2;
            while (true)
            {
                for (int i = 0; i < pd配对1.Length; i++)
                {
                    cc = pd配对1[i];
                    if (cc.ToString() == str.ToString())
                    {
                        cc2 = pd配对2[i];
                        return cc2.ToString();
                    }

                }
                break;
            }
            return "";
        }


        string pd_2取1(string str)
        {
            // Reverse lookup: the first index matching in pd配对2 picks the character at the same
            // index in pd配对1, so ">" gives "<". No match returns "".
            char cc = ' ', cc2;
            while (true)
            {
                for (int i = 0; i < pd配对2.Length; i++)
                {
                    cc2 = pd配对2[i];
                    if (cc2.ToString() == str.ToString())
                    {
                        cc = pd配对1[i];
                        return cc.ToString();
                    }

                }
                break;
            }


            return "";

        }




        /// <summary>
        /// Character left of the caret captured when Backspace is typed, read before the editor
        /// applies the deletion.
        /// </summary>
        private string back刚刚删除的字符;

        /// <summary>
        /// Calls init on every keystroke. After the first call that finds the Form, init only
        /// reassigns the language data.
        /// </summary>
        void editor_KeyTyping(object sender, KeyTypingEventArgs e)
        {
            //创建智能提示对象
            init();

            //操作智能提示对象.不断更新
            IntelliPromptMemberList prompt = null;

            //记录刚刚删除的字符
            if (e.KeyData == Keys.Back)
            {
                back刚刚删除的字符 = gb光标左边字符1;
            }

            // Same opening characters as pd配对1; typing one of them fetches the editor's
            // IntelliPrompt member list.
            string chs = "{(#\"<”“'‘,.";
            if (chs.Contains(e.KeyChar))
            {
                prompt = this.editor.IntelliPrompt.MemberList;
            }
        }

     

        bool isShowCodeList;
        private string key;
        private string nokey;
        private string newHelp;


        /// <summary>
        /// True only when a '"' lies at or before p and another lies after p. For "a\"bc\"d" with
        /// p=3, the left scan finds index 1 and the right scan finds index 4. A quote at p itself
        /// counts as the left one. p must be below str.Length or the first read throws; a negative
        /// p skips the left scan and returns false.
        /// </summary>
        private bool is是否有引号(string str, int p)
        {
            bool b = false;
            bool b2 = false;
            while (true)
            {
                //判断左边是否有引号
                for (int i = p; i >= 0; i--)
                {
                    char cx = str[i];
                    if (cx == '"')
                    {
                        //左边有引号

                        b = true;
                        break;
                    }
                }
                if (b == false) return false;


                //判断右边是否有引号
                for (int i = p + 1; i < str.Length; i++)
                {
                    char cx = str[i];
                    if (cx == '"')
                    {
                        //右边有引号
                        b2 = true;

                        break;
                    }
                }

                if (b2 == false) return false;

                return true;

            }

        }



        SkyCodeControl.LineFunctionEvent lineFunctionEvent;

        /// <summary>
        /// 此行代码位置
        /// </summary>
        int uplineNum;
        /// <summary>
        /// Cached delegate for InitCodeThread, reused by InitCode.
        /// </summary>
        static ThreadStart initThreadStart;

        SkyCodeControl.SaveFunctionEvent saveFunctionEvent;

        CompileFunction compileFunction1;
        CompileFunction compileFunction2;
        static CoreSYS.LinqExp.SortPredicate<string> stringSorter;
        static CoreSYS.LinqExp.SortPredicate<IntelliPromptMemberListItem> memberItemSorter;

        private string upcode;

        CompileFunction compileFunction3;
        CompileFunction compileFunction4;


        private ActiproSoftware.Windows.ProductSamples.SyntaxEditorSamples.Demo.SdiEditor.FindReplaceForm2 findReplaceForm;

        /// <summary>
        /// 查找替换选项
        /// </summary>
        private ActiproSoftware.SyntaxEditor.FindReplaceOptions findReplaceOptions;

        /// <summary>
        /// Child controls and toolbar items of the control. editor is the SyntaxEditor that Code,
        /// SetDefCode, init and the caret helpers all read and write.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.TreeView documentOutlineTreeView;
        private System.Windows.Forms.SplitContainer splitContainer2;
        private ActiproSoftware.SyntaxEditor.SyntaxEditor editor;
        private System.Windows.Forms.ListView errorsListView;
        private System.Windows.Forms.ColumnHeader lineColumnHeader;
        private System.Windows.Forms.ColumnHeader columnColumnHeader;
        private System.Windows.Forms.ColumnHeader messageColumnHeader;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton toolStripButton1;
        private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownButton1;
        private System.Windows.Forms.ToolStripMenuItem 重新加载代码ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 欢迎为框架代码ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 撤销还原为框架代码ToolStripMenuItem;
        private System.Windows.Forms.ToolStripButton toolStripButton2;
        private System.Windows.Forms.ToolStripButton toolStripButton3;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripButton toolStripButton4;
        private System.Windows.Forms.ToolStripButton toolStripButton5;
        private System.Windows.Forms.ToolStripButton toolStripButton6;
        private System.Windows.Forms.ToolStripMenuItem 导入脚本ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 导出脚本ToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
        private System.Windows.Forms.ToolStripButton toolStripButton7;
        private System.Windows.Forms.ToolStripButton toolStripButton8;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ContextMenuStrip menu1;
        private System.Windows.Forms.ToolStripMenuItem 复制ToolStripMenuItem;
        private System.Windows.Forms.Label label2;


    }
}
