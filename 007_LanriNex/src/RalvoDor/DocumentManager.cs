/*
 * Manages the open AutoCAD drawings as 文档 wrappers. The base 管理器 gets ff, which wraps every open
 * drawing. 当前 builds a new wrapper around MdiActiveDocument on each read. So 关闭, 保存 and 另存 read it
 * twice, once for the null check and once for the call, and both wrap the same active drawing. 打开
 * first looks through CadConsole.文件.成员集 for a drawing with the same 名称 and activates that one
 * rather than opening the file a second time.
 */
using System;
using System.Collections.Generic;

namespace RalvoDor
{
    /// <summary>
    /// CAD文档管理
    /// </summary>
    public class 文件管理器 : 管理器<文档>
    {
        #region 属性

        /// <summary>
        /// 当前文档
        /// </summary>
        public 文档 当前
        {
            get
            {
                // If no document manager exists, the result is null. That null is what the file
                // actions below test for.
                if (Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager == null) return null;
                return new 文档(Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument);
            }
            set
            {
                // A null value is ignored. Otherwise activation goes through the 激活 setter, which
                // does nothing if the drawing is already active.
                if (value == null) return;
                value.激活 = true;
            }

        }
        #endregion

        #region 文件方法
        /// <summary>
        /// 新建文件
        /// </summary>
        /// <param name="templateFile"></param>
        public void 新建(String templateFile = "")
        {
            Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.Add(templateFile);
        }
        /// <summary>
        /// 打开文件
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="passWord"></param>
        public void 打开(String fileName, String passWord = "")
        {
            foreach (文档 t in CadConsole.文件.成员集)
            {
                // A match stops the loop and returns without opening the file again. A name that
                // differs in any way from fileName is not a match.
                if (t.名称 == fileName)//文件已存在已打开
                {
                    t.激活 = true;
                    return;
                }
            }
            // The false argument opens the file writable rather than read-only. The password
            // string is passed through, and the default is empty.
            new 文档(Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.Open(fileName, false, passWord));
            刷新();
        }
        /// <summary>
        /// 关闭文档
        /// </summary>
        public void 关闭()
        {
            if (当前 == null) return;
            当前.关闭();
        }
        /// <summary>
        /// 保存文档
        /// </summary>
        public void 保存()
        {
            if (当前 == null) return;
            当前.保存();
        }
        /// <summary>
        /// 另存文档
        /// </summary>
        /// <param name="fileName"></param>
        public void 另存(String fileName)
        {
            if (当前 == null) return;
            当前.另存(fileName); 
        }


        #endregion

        #region 初始化
        public 文件管理器() : base(ff)
        {
        }

        /// <summary>
        /// Builds one wrapper per drawing in the manager's enumeration order. If no drawings are
        /// open, the list is empty.
        /// </summary>
        static List<文档> ff()
        {
                    var list = new List<文档>();
                    foreach (Autodesk.AutoCAD.ApplicationServices.Document doc in Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager)
                    {
                        list.Add(new 文档(doc));
                    }
                    return list;
        }
        #endregion
    }
}
