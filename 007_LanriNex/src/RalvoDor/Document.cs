/*
 * Wraps one open AutoCAD drawing so it can be saved, closed, saved under a new name or brought to
 * the front. Saving goes through the command line: TlConvert turns a tlEnum value into command
 * text for LanveRix.CadUtil.Exp.cmd.RunCmd. The other actions call the wrapped Document directly.
 */
using System;

namespace RalvoDor
{
    /// <summary>
    /// 文件文件
    /// </summary>
    public partial class 文档 : 管理基类
    {
        private Autodesk.AutoCAD.ApplicationServices.Document _document;

        public 文档()
        {
        }

        public 文档(Autodesk.AutoCAD.ApplicationServices.Document document)
        {
            _document = document;
            // The drawing's Name becomes the value getIDFunction_ returns.
            getIDFunction_ = () => _document.Name;
        }

        #region 属性
        [System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint = "SetFocus")]
        public static extern IntPtr SetFocus(IntPtr hWnd);
        #endregion



        #region 方法
        /// <summary>
        /// 保存
        /// </summary>
        public void 保存()
        {
            LanveRix.CadUtil.Exp.cmd.RunCmd(TlConvert.ToSTr(tlEnum.save));
        }
       
        /// <summary>
        /// 关闭文件
        /// </summary>
        public void 关闭()
        {
            // Closes the drawing and drops unsaved changes.
            _document.CloseAndDiscard();
        }
        /// <summary>
        /// 另存
        /// </summary>
        /// <param name="fileName">另存文件名</param>
        public void 另存(string fileName) 
        {
            // Writes the drawing to fileName, then closes it.
            _document.CloseAndSave(fileName);
        }
        public bool 激活 
        {
            get
            {
                return _document.IsActive;
            }
            set
            {
                // Any assigned value, true or false, makes this drawing the MDI active document
                // unless it already is.
                if (_document.IsActive) return;
                Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument = _document;
            }
        }

        #endregion
    }

    /// <summary>文档 发出的命令</summary>
    public enum tlEnum { save }

    public static class TlConvert
    {
        /// <summary>命令行文字：save 为快速保存当前图</summary>
        public static string ToSTr(tlEnum 命令)
        {
            // The underscore prefix picks AutoCAD's English command name. The trailing space acts
            // like Enter and ends the command. Any other enum value would become its name plus a
            // space.
            return 命令 == tlEnum.save ? "_qsave " : 命令.ToString() + " ";
        }
    }
}
