/*
 * Static WinForms helpers that wrap window lookups, focus checks, form and text-box setup,
 * file-lock detection and killing of the locking processes, message pumping, clipboard text, a
 * self-update launch, runtime compilation of a C# expression, and whole-file byte reads and
 * writes. Most methods stand alone. The kill path chains zFileisProcess, then z取占用文件进程 (which runs
 * handle.exe and parses its output into ProcessOp), then kills each listed process id. DoEvents
 * keeps a static call counter across calls.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.IO;
using System.Drawing;
using System.CodeDom.Compiler;
using CoreSYS.IO;

namespace CoreSYS
{
    public class OsHelper : OSEnvironment
    {
        /// <summary>
        /// 更新完成后的回调（为空时退出程序）
        /// </summary>
        public delegate void voidFun();
        /// <summary>
        /// 更新进度消息回调
        /// </summary>
        public delegate void fileDowFun(string msg);

        /// <summary>
        /// Shared across all DoEvents calls. It only throttles an extra message pump and is reset
        /// to zero each time it passes 32.
        /// </summary>
        private static int loadNum;//加载数 
        /// <summary>
        /// 升级时有更新
        /// </summary>
        public static bool isUpdate;

        /// <summary>
        /// 更新消息
        /// </summary>
        public static string UpdateMsg;

        //########################################窗口操作##########################################
        /// <summary>
        /// 取前台窗口
        /// </summary>
        [DllImport("User32.dll")]
        private static extern IntPtr GetForegroundWindow();

        /// <summary>
        /// 设置焦点
        /// </summary>
        public static IntPtr SetFocus(IntPtr hWnd)
        {
            // User32 is not there under Mono: the window's own control takes the focus.
            Control c = Control.FromHandle(hWnd);
            // Control.FromHandle gives null for a handle that no managed control owns, so such a
            // handle is ignored. IntPtr.Zero is returned in every case.
            if (c != null) c.Focus();
            return IntPtr.Zero;
        }

        /// <summary>
        ///  取鼠标指向坐标下的句柄 
        /// </summary>
        [DllImport("user32")]
        private static extern IntPtr ChildWindowFromPoint(IntPtr p0, int p1, int p2);

        /// <summary>
        /// 取鼠标指下位置的句柄
        /// </summary>
        [DllImport("User32.dll")]
        public static extern IntPtr WindowFromPoint(Point point);

        /// <summary>
        /// 取鼠标指向句柄
        /// </summary>
        public static IntPtr GetMouseControlHwnd()
        {
            // WindowFromPoint finds the window under the screen position of the mouse.
            // ChildWindowFromPoint is then asked for that window's child at the same coordinates.
            return ChildWindowFromPoint(WindowFromPoint(Control.MousePosition), Control.MousePosition.X, Control.MousePosition.Y);
        }

        /// <summary>
        /// 窗口是否有焦点
        /// </summary>
        /// <param name="hWnd">句柄</param>
        public static bool IsFocus(IntPtr hWnd)
        {
            // GetForegroundWindow returns a top-level window, so passing the handle of a child
            // control inside the foreground form gives false.
            if (hWnd == GetForegroundWindow())
                return true;
            else
                return false;
        }


        /// <summary>
        /// 让窗口在屏居中
        /// </summary>
        public static void SetCenForm(Form form)
        {
            // StartPosition is only applied when the form is shown, so call this before Show or
            // ShowDialog.
            form.ShowIcon = false;//不显示图标
            form.ShowInTaskbar = false;
            form.StartPosition = FormStartPosition.CenterScreen;//窗口在屏中间中
        }

        /// <summary>
        /// 配置默认文本输入
        /// </summary>
        /// <param name="defText">默认文本</param>
        public static void z置编辑框默认文本(TextBox txtbox, string defText = "请输入关键字")
        {
            // Tag keeps the placeholder so other code can tell it apart from typed text. The
            // colour read on the next line is the one restored when the placeholder comes back.
            txtbox.Text = defText;
            txtbox.Tag = defText;
            Color foreColor = txtbox.ForeColor;
            txtbox.GotFocus += (a, b) =>
            {
                // Text typed by the user that equals the placeholder exactly is also cleared on
                // focus.
                if (txtbox.Text == defText)
                {
                    txtbox.Text = "";
                    txtbox.ForeColor = Color.FromArgb(0, 0, 0);
                }
            };

            txtbox.LostFocus += (a, b) =>
            {
                // Only a completely empty box gets the placeholder back. Whitespace is kept as
                // typed.
                if (txtbox.Text == "")
                {
                    txtbox.ForeColor = foreColor;
                    txtbox.Text = defText;
                }
            };
        }


        //########################################文件进程操作##########################################

        /// <summary>
        /// 文件是否被占用
        /// </summary>
        public static bool IsFileInUse(string fileName)
        {
            bool inUse = true;
            FileStream stream = null;

            // A missing file counts as not in use.
            if (!File.Exists(fileName))
                return false;

            try
            {
                // Opening with FileShare.None fails while any other handle is open. Every
                // exception, including access denied, is reported as in use.
                stream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.None);
                inUse = false;
            }
            catch { inUse = true; }
            finally
            {
                if (stream != null)
                    stream.Close();
            }

            return inUse;
        }

        /// <summary>
        /// 取占用文件的进程
        /// </summary>
        /// <param name="fileName">文件名</param>
        public static ProcessOp z取占用文件进程(string fileName)
        {
            Process process = new Process();

            // Wrapping the file name in quotes keeps paths with spaces as one argument. Standard
            // output is read to the end before WaitForExit, so a full pipe cannot block the child
            // process.
            process.StartInfo.FileName = RunPath_Dir() + @"OS\System\handle.exe";
            process.StartInfo.Arguments = "\"" + fileName + "\"" + @" /accepteula";
            process.StartInfo.UseShellExecute = false;
            process.StartInfo.RedirectStandardOutput = true;
            process.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;//隐藏进程框
            process.StartInfo.CreateNoWindow = true;
            process.Start(); //启动进程
            string output = process.StandardOutput.ReadToEnd();
            process.WaitForExit();

            // ProcessOp turns the raw tool output for this file into the Processes list and the
            // GetMsg text.
            return new ProcessOp(output, fileName);
        }

        /// <summary>
        /// 结束文件进程
        /// </summary>
        /// <param name="fileName">文件名</param>
        /// <param name="isShowBox">弹出提示框</param>
        public static bool zKillProcess(string fileName, bool isShowBox = false)
        {
            // Returns true straight away when no lock is detected, so nothing runs handle.exe for
            // free files.
            if (!OsHelper.zFileisProcess(fileName))
                return true;

            ProcessOp proop = OsHelper.z取占用文件进程(fileName);

            // A file can test as locked while the tool lists no process. That case is also
            // reported as success.
            if (proop.Processes.Count == 0)
                return true;

            // If the user declines the prompt, false is returned and no process is touched.
            if (isShowBox && !OsHelper.ShowBox(string.Format("【{0}】\t\n\n已被占用.\t\n\n该进程如下:\t\n{1}\t\n\t是否强制关闭进程", fileName, proop.GetMsg()), "确定操作通知"))
                return false;

            try
            {
                // The first Kill that throws stops the loop, so later processes stay alive. The
                // error box then appears even when isShowBox is false.
                foreach (ProcessDat val in proop.Processes)
                    Process.GetProcessById(val.id).Kill();
            }
            catch (Exception)
            {
                MessageBox.Show(string.Format("无法结束被标识为单独使用的进程.亦'{0}'可能是受保护的系统进程({1})", fileName, proop.GetMsg()));
                return false;
            }

            return true;
        }

        /// <summary>
        /// 判断文件是否被占用
        /// </summary>
        public static bool zFileisProcess(string fileName)
        {
            if (!File.Exists(fileName))
                return false;
            try
            {
                // Uses the same exclusive-open test as IsFileInUse, but without keeping the stream
                // in a variable.
                new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.None).Close();
            }
            catch
            {
                return true;
            }
            return false;
        }
        //########################################外壳函数##########################################
        /// <summary>
        /// 处理
        /// </summary>
        public static void DoEventsGo()
        {
            Application.DoEvents();
        }

        public static void DoEvents(int ys = 0)
        {
            // The counter reaches 33 on every 33rd call, which adds one extra DoEvents on top of
            // the normal ones.
            loadNum++;
            if (loadNum > 32)
            {
                loadNum = 0;
                Application.DoEvents();
            }

            // With ys of n, the loop pumps n times and sleeps 0, 1, …, n−1 ms. For ys = 4 that is
            // 4 pumps and 6 ms of sleep in all.
            if (ys == 0)
            {
                Application.DoEvents();
                return;
            }

            for (int i = 0; i < ys; i++)
            {
                OsHelper.DoEventsGo();
                System.Threading.Thread.Sleep(i);
            }
        }

        //################################################################################################
        /// <summary>
        /// 设置剪贴板
        /// </summary>
        public static void SetCopyDat(String txt)
        {
            // Clipboard calls need an STA thread. The clipboard is cleared first, so older data in
            // other formats is dropped.
            Clipboard.Clear();
            Clipboard.SetData(DataFormats.Text, txt);
        }


        /// <summary>
        /// 读取剪贴板
        /// </summary>
        public static String GetCopyDat()
        {
            // Clipboard.GetText returns an empty string, not null, when no text is present.
            return Clipboard.GetText(TextDataFormat.Text);
        }


        /// <summary>
        /// 更新
        /// </summary>
        public static void Update(String url, Product pro, String dirName, voidFun fun = null, fileDowFun fileDow = null, bool isQZ = false)
        {
            // SoftUpdate is only built when RunOne.IsRun() is false. The constructor does the work
            // and the instance is not kept.
            if (!RunOne.IsRun())
                new SoftUpdate(url, pro, dirName, fun, fileDow, isQZ);

        }

        //C#表达式求值为字符串
        public static string CShapExp(string exp)
        {
            //微软C#编译器
            Microsoft.CSharp.CSharpCodeProvider provider = new Microsoft.CSharp.CSharpCodeProvider();
            //编译器的传入参数
            CompilerParameters paras = new CompilerParameters();

            // The expression is pasted into the return statement and its ToString() is returned.
            // For "1+2*3" the result is "7". The namespace and class names must match the string
            // passed to GetType below.
            string sourceCode =
                    "using System;using System.IO;" +
                    "namespace A_B_C_D_E_F_G" +
                    "{" +
                        "public class test" +
                        "{" +
                            "public static string  EXP() {return (return_exp).ToString();}" +
                        "}" +
                    "}";
            sourceCode = sourceCode.Replace("return_exp", exp);

            // The assembly is built as a library in memory, so no file is written to disk.
            paras.CompilerOptions = "/target:library /optimize";//设置编译参数
            paras.GenerateInMemory = true;//是否在内存中生成输出
            //编译代码
            CompilerResults result = provider.CompileAssemblyFromSource(paras, sourceCode);
            // Only the first compiler error is written to the console. An empty result can mean
            // either a failed compile or an expression whose text is empty.
            if (result.Errors.Count > 0)
            {
                Console.WriteLine(result.Errors[0].ToString());
                return "";
            }
            // EXP is static, so InvokeMember is called with a null target and no arguments.
            return result.CompiledAssembly.GetType("A_B_C_D_E_F_G.test").InvokeMember("EXP", System.Reflection.BindingFlags.InvokeMethod, null, null, null).ToString();
        }

        /// <summary>
        /// 读取文件字节
        /// </summary>
        public static byte[] ReadByteForFile(String file)
        {
            try
            {
                // Returns null both for a missing file and for any exception. The buffer is sized
                // from fs.Length and filled with a single Read call.
                if (File.Exists(file))
                {
                    FileStream fs = new FileStream(file, FileMode.Open, FileAccess.Read);

                    byte[] buffur = new byte[fs.Length];
                    fs.Read(buffur, 0, (int)fs.Length);
                    fs.Close();

                    return buffur;
                }
            }
            catch (Exception)
            {
                return null;
            }
            return null;
        }

        /// <summary>
        /// 保存文件字节
        /// </summary>
        public static bool SaveByteForFile(String file, byte[] bytes)
        {
            try
            {
                // FileMode.Create overwrites an existing file. Any failure, including null bytes,
                // ends up as false. Closing the writer also closes the stream, so the second Close
                // does nothing more.
                var fs = new System.IO.FileStream(file, System.IO.FileMode.Create);

                var buffur = new System.IO.BinaryWriter(fs);
                buffur.Write(bytes);
                buffur.Close();

                fs.Close();

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

    }


}
