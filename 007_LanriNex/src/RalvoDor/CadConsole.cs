/*
 * Writes text to the AutoCAD command line and runs command strings, and exposes a file manager and
 * a layer manager that the static constructor creates. Each English-named method only forwards to
 * its Chinese-named counterpart, so the behaviour lives in one place. All output passes through
 * OtherBase.GetHelpMsg before Editor.WriteMessage. Commands go either to CadUtil.Exp.cmd.RunCmd
 * or, one string at a time, to SendStringToExecute on the active document.
 */
using System.ComponentModel;
using System.Windows.Forms;
using System.Web;
using Microsoft.Win32;
using System.Drawing.Imaging;
using System.IO.Ports;


//-------------------------CAD引用命名空间---------------------------------
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.Interop;
using Autodesk.AutoCAD.Interop.Common;

using acApp = Autodesk.AutoCAD.ApplicationServices.Application;
using LanveRix;
namespace RalvoDor
{
    /// <summary>
    /// CAD 命令行输出与命令执行
    /// </summary>
    public static class CadConsole
    {
        /// <summary>
        /// 文件操作类
        /// </summary>
        public static 文件管理器 文件;
        /// <summary>
        /// Read-only alias for the public field 文件, which callers can still reassign directly.
        /// </summary>
        public static 文件管理器 FileManager
        {
            get { return 文件; }
        }
        /// <summary>
        /// 图层操作类
        /// </summary>
        public static 图层管理器 图层;
        public static 图层管理器 LayerManager
        {
            get { return 图层; }
        }
        /// <summary>
        /// 静态构造函数
        /// </summary>
        static CadConsole()
        {
            // Both managers exist before any member is first used, so the aliases return them
            // unless a caller overwrites the fields.
            文件 = new 文件管理器();
            图层 = new 图层管理器();
        }

        /// <summary>
        /// CAD命令行的输出相关内容
        /// </summary>
        /// <param name="任意变量"></param>
        public static void Print(object 任意变量)
        {
            输出(任意变量);
        }
        /// <summary>
        /// CAD命令行的输出相关内容
        /// </summary>
        /// <param name="任意变量"></param>
        public static void 输出(object 任意变量)
        {
            // A null argument is replaced with a resource string, so the ToString call below
            // cannot throw.
            if (任意变量 == null)
                任意变量 = Resources2.StringTable.GetString2(21058);
            CadContext.Editor.WriteMessage(OtherBase.GetHelpMsg(任意变量.ToString()));
        }

        /// <summary>
        /// CAD命令行的输出相关内容
        /// </summary>
        /// <param name="格式化文本"></param>
        /// <param name="格式化变量"></param>
        public static void Print(string 格式化文本, params object[] 格式化变量)
        {
            输出(格式化文本, 格式化变量);
        }
        /// <summary>
        /// CAD命令行的输出相关内容
        /// </summary>
        /// <param name="格式化文本"></param>
        /// <param name="格式化变量"></param>
        public static void 输出(string 格式化文本, params object[] 格式化变量)
        {
            // Without an editor, the call silently does nothing.
            if (CadContext.Editor == null)
                return;
            if (格式化文本 == null)
                格式化文本 = "";
            // With arguments, the text is formatted once and passed back with an empty array, so
            // the second pass takes the plain branch; for example ("{0} items", 3) prints "3
            // items".
            if (格式化变量.Length != 0)
            {
                输出(string.Format(格式化文本, 格式化变量), new object[0]);
                return;
            }
            // Without arguments, the text is written as given, so literal braces need no escaping.
            CadContext.Editor.WriteMessage(OtherBase.GetHelpMsg(格式化文本.ToString()));
        }

        /// <summary>
        /// CAD命令行直
        /// </summary>
        /// <param name="欲执行的CAD命令"></param>
        public static void ExecuteCommand(string 欲执行的CAD命令)
        {
            执行(欲执行的CAD命令);
        }
        /// <summary>
        /// CAD命令行直
        /// </summary>
        /// <param name="欲执行的CAD命令"></param>
        public static void 执行(string 欲执行的CAD命令)
        {
            // Uses CadUtil.Exp.cmd.RunCmd rather than the document send queue that 执行Lisp uses.
            CadUtil.Exp.cmd.RunCmd(欲执行的CAD命令);
        }


        /// <summary>
        /// 依次向当前文档发送命令字符串执行
        /// </summary>
        /// <param name="命令"></param>
        public static void zxLisp(params string[] 命令)
        {
            执行Lisp(命令);
        }

        /// <summary>
        /// 依次向当前文档发送命令字符串执行
        /// </summary>
        /// <param name="命令"></param>
        public static void 执行Lisp(params string[] 命令)
        {
            // Strings are queued in array order, and an empty array sends nothing.
            foreach (var text in 命令)
            {
                // The flags activate the document, do not wrap an inactive document and do not
                // echo the command.
                CadContext.ActiveDocument.SendStringToExecute(text, true, false, false);
            }
        }
    }
}
