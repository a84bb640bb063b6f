using System;
using NPOI.SS.Util;
using NPOI.SS.UserModel;
using System.Security.Cryptography;
using Excel = Microsoft.Office.Interop.Excel;

namespace Sky.Script
{
    /// <summary>
    /// 段落配置
    /// </summary>
    public class RePar :MarshalByRefObject
    {
        /// <summary>
        /// Returning null keeps this remote object alive indefinitely.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }
        /// <summary>
        /// 物品参数
        /// </summary>
        public string txt;
        /// <summary>
        /// 需要转换的Txt
        /// </summary>
        public string newTxt;
        /// <summary>
        /// 字体名称
        /// </summary>
        public string fontName;
        /// <summary>
        /// 字体大小
        /// </summary>
        public short fontSize;       

        public RePar()
        {
            // The font name starts empty rather than null. fontSize defaults to 0.
            fontName = "";
        }
    }
}
