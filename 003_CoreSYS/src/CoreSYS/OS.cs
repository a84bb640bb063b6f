/*
 * Provides static OS helpers for cleaning file names, detecting a locked file and ending the
 * processes that hold it, clipboard text, starting an update and running a C# expression, plus
 * comparers for sorting file and directory objects. z杀死占用文件进程 first calls z文件是否被占用, then z取占用文件进程,
 * whose ProcessOp list decides which processes to kill. Commands, prompts and code templates come
 * from the numbered PartStrings.CoreSysStrings table.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.CodeDom.Compiler;
using Microsoft.CSharp;

namespace CoreSYS
{
    public class OS : OsHelper
    {
        /// <summary>
        /// The static constructor sets this to false.
        /// </summary>
        public static bool isUpdate;

        public static string UpdateMsg;

        /// <summary>
        /// Every character of the table string is removed wherever it occurs, one Replace per
        /// character. A name made only of those characters comes back empty.
        /// </summary>
        public static string SetFile清除无法创建文件名的特殊字符(string file)
        {
            string list = PartStrings.CoreSysStrings.Get(2632);
            for (int i = 0; i < list.Length; i++)
            {
                file = file.Replace(list[i].ToString(), "");
            }
            return file;
        }

        /// <summary>
        /// Runs a hidden external command, without the shell, on the quoted name plus a table
        /// suffix. It reads all output before WaitForExit, so a full output buffer cannot block
        /// both sides. ProcessOp parses the text.
        /// </summary>
        public static ProcessOp z取占用文件进程(string fileName)
        {
            Process process = new Process();
            process.StartInfo.FileName = PartStrings.CoreSysStrings.Get(2654);
            process.StartInfo.Arguments = "\"" + fileName + "\"" + PartStrings.CoreSysStrings.Get(2678);
            process.StartInfo.UseShellExecute = false;
            process.StartInfo.RedirectStandardOutput = true;
            process.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
            process.StartInfo.CreateNoWindow = true;
            process.Start();
            string output = process.StandardOutput.ReadToEnd();
            process.WaitForExit();
            return new CoreSYS.ProcessOp(output, fileName);
        }

        /// <summary>
        /// Returns false only when isShowBox is set and the user declines the prompt. Otherwise it
        /// kills each listed process except id 0 and ignores any kill that fails, so true does not
        /// prove the file was freed.
        /// </summary>
        public static bool z杀死占用文件进程(string fileName, bool isShowBox = false)
        {
            if (!z文件是否被占用(fileName))
            {
                return true;
            }

            CoreSYS.ProcessOp op = z取占用文件进程(fileName);
            if (op.Processes.Count == 0)
            {
                return true;
            }

            if (isShowBox && !OSEnvironment.ShowBox(string.Format(PartStrings.CoreSysStrings.Get(2706), fileName, op.GetMsg())))
            {
                return false;
            }

            foreach (CoreSYS.ProcessDat dat in op.Processes)
            {
                if (dat.id == 0)
                {
                    continue;
                }
                try
                {
                    Process.GetProcessById(dat.id).Kill();
                }
                catch (Exception)
                {
                }
            }
            return true;
        }

        /// <summary>
        /// A missing file counts as free. Opening with FileShare.None fails while any other handle
        /// is open, and any exception from the open is reported as in use.
        /// </summary>
        public static bool z文件是否被占用(string fileName)
        {
            if (!File.Exists(fileName))
            {
                return false;
            }
            try
            {
                FileStream fs = new System.IO.FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.None);
                fs.Close();
                return false;
            }
            catch
            {
                return true;
            }
        }

        /// <summary>
        /// Clear runs first so that only text stays on the clipboard. Windows Forms clipboard calls
        /// need an STA thread.
        /// </summary>
        public static void SetCopyDat(string txt)
        {
            Clipboard.Clear();
            Clipboard.SetData(DataFormats.Text, txt);
        }

        public static string GetCopyDat()
        {
            return Clipboard.GetText(TextDataFormat.Text);
        }

        /// <summary>
        /// 更新程序
        /// </summary>
        /// <param name="url">更新文件主地址</param>
        /// <param name="pro">旧版程序对象</param>
        /// <param name="dirName">网站更新文件存放目录名</param>
        /// <param name="fun">回调</param>
        public static void Update(string url, Product pro, string dirName, OS.voidFun fun = null, bool isQZ = false)
        {
            // Nothing happens when RunOne.IsRun() is true; the SoftUpdate instance is not kept.
            if (CoreSYS.IO.RunOne.IsRun())
            {
                return;
            }

            new SoftUpdate(url, pro, dirName, fun, null, isQZ);
        }

        /// <summary>
        /// 执行表达式是c#语言
        /// </summary>
        public static string CShapExp(string exp)
        {
            // Puts exp in place of a placeholder in a template and compiles it in memory. It then
            // invokes a member on a named type with no target and no arguments, so the member must
            // be static. On a compile error it prints only the first error and returns an empty
            // string.
            CSharpCodeProvider provider = new CSharpCodeProvider();
            CompilerParameters options = new CompilerParameters();
            string source = PartStrings.CoreSysStrings.Get(2788);
            source = source.Replace(PartStrings.CoreSysStrings.Get(3406), exp);
            options.CompilerOptions = PartStrings.CoreSysStrings.Get(3422);
            options.GenerateInMemory = true;
            CompilerResults results = provider.CompileAssemblyFromSource(options, new string[] { source });
            if (results.Errors.Count > 0)
            {
                Console.WriteLine(results.Errors[0].ToString());
                return "";
            }
            Assembly asm = results.CompiledAssembly;
            Type type1 = asm.GetType(PartStrings.CoreSysStrings.Get(3446));
            object result = type1.InvokeMember(PartStrings.CoreSysStrings.Get(3468), BindingFlags.InvokeMethod, null, null, null);
            return result.ToString();
        }

        static OS()
        {
            isUpdate = false;
            UpdateMsg = PartStrings.CoreSysStrings.Get(3480);
        }
    }

    public partial class MyDateSorterName : System.Collections.IComparer
    {
        /// <summary>
        /// Null sorts first, and two nulls are equal. Non-FileInfo items make the cast throw. Full
        /// paths are compared with culture-sensitive CompareTo.
        /// </summary>
        public int Compare(object x, object y)
        {
            if (x == null && y == null)
            {
                return 0;
            }
            if (x == null)
            {
                return -1;
            }
            if (y == null)
            {
                return 1;
            }
            FileInfo a2 = (FileInfo)x;
            FileInfo b2 = (FileInfo)y;
            return a2.FullName.CompareTo(b2.FullName);
        }

        public MyDateSorterName()
        {
        }
    }

    public partial class MyDateSorterTime : System.Collections.IComparer
    {
        /// <summary>
        /// Uses the same null rules and orders files by LastWriteTime, oldest first.
        /// </summary>
        public int Compare(object x, object y)
        {
            if (x == null && y == null)
            {
                return 0;
            }
            if (x == null)
            {
                return -1;
            }
            if (y == null)
            {
                return 1;
            }
            FileInfo a2 = (FileInfo)x;
            FileInfo b2 = (FileInfo)y;
            System.DateTime dt1 = a2.LastWriteTime;
            return dt1.CompareTo(b2.LastWriteTime);
        }

        public MyDateSorterTime()
        {
        }
    }

    public class MyDateSorterNamemm : System.Collections.IComparer
    {
        /// <summary>
        /// Works like MyDateSorterName but for DirectoryInfo; any other type makes the cast throw.
        /// </summary>
        public int Compare(object x, object y)
        {
            if (x == null && y == null)
            {
                return 0;
            }
            if (x == null)
            {
                return -1;
            }
            if (y == null)
            {
                return 1;
            }
            DirectoryInfo a2 = (DirectoryInfo)x;
            DirectoryInfo b2 = (DirectoryInfo)y;
            return a2.FullName.CompareTo(b2.FullName);
        }
    }
}
