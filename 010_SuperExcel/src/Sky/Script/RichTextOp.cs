/*
 * Wraps an NPOI rich text string so scripts can read its length, formatting-run count and plain
 * text, and can apply or clear fonts on the wrapped HSSF string. Instances are passed by reference
 * across application domains and their lease never expires.
 */
using System;
using NPOI.SS.UserModel;
using NPOI.HSSF.UserModel;
using NPOI.HPSF;

namespace Sky.Script
{
    public class RichTextOp : MarshalByRefObject
    {
        public HSSFRichTextString irs;

        /// <summary>
        /// Returning null gives the remote object an unlimited lifetime.
        /// </summary>
        public override object InitializeLifetimeService(){return (null);} 

        public RichTextOp(IRichTextString irs)
        {
            
            // Only HSSF rich strings are kept; any other implementation leaves the field null.
            this.irs = irs as HSSFRichTextString;
        }

        public int 长度
        {
            get { return irs.Length; }
        }

        public int 字体数量
        {
            get { return irs.NumFormattingRuns; }
        }

        public string 纯文本
        {
            get { return irs.String; }
        }

        public void 应用字体(NPOI.SS.UserModel.IFont font)
        {
            irs.ApplyFont(font);
        }
        public void 应用字体(short fontIndex)
        {
            irs.ApplyFont(fontIndex);
        }

        public void 应用字体(int startIndex, int endIndex, NPOI.SS.UserModel.IFont font)
        {
            irs.ApplyFont(startIndex, endIndex, font);
        }
        public void 应用字体(int startIndex, int endIndex, short fontIndex)
        {
            irs.ApplyFont(startIndex,endIndex,fontIndex);
        }

        public void 清除格式()
        {
            irs.ClearFormatting();
        }

        /// <summary>
        /// Gives the font index applied at character position i.
        /// </summary>
        public short 取字符字体(int i)
        {
           return irs.GetFontAtIndex(i);
        }

        /// <summary>
        /// Gives the font index of the formatting run at the given run position.
        /// </summary>
        public short 取字体使用次数(int index)
        {
            return irs.GetFontOfFormattingRun(index);
        }

        public NPOI.HSSF.Record.UnicodeString 字符串
        {
            get { return irs.UnicodeString; }
            set { irs.UnicodeString = value; }
        }


    }
}
