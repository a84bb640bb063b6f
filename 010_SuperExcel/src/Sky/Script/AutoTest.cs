using System;
using System.Collections.Generic;
using System.Linq;
using NPOI.SS.Util;
using NPOI.SS.UserModel;
using System.Security.Cryptography;
using Excel = Microsoft.Office.Interop.Excel;
using NPOI.HSSF.UserModel;

namespace Sky.Script
{
    /// <summary>
    /// 自动换行实现，用于处理自动换行问题
    /// </summary>
    public class AutoTest:MarshalByRefObject
    {
        /// <summary>
        /// Returning null gives this remote object an infinite lease, so it stays alive across app
        /// domains for as long as its proxy is referenced.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }    
        /// <summary>
        /// 自动换行的部分文本数据
        /// </summary>
        public string txt = "";
        /// <summary>
        /// 每个字符的宽度
        /// </summary>
        public List<double> ws = new List<double>();
        /// <summary>
        /// 每个字符的富文本
        /// </summary>
        public List<RichConf> rs = new List<RichConf>();
        /// <summary>
        /// 最大高度  文本，字体高度
        /// </summary>
        public RichConf maxSize;
        /// <summary>
        /// 总宽度
        /// </summary>
        public double cout
        {
            get
            {
                // An empty line has no widths, so the total width is 0.
                double f = 0;
                for (int i = 0; i < ws.Count; i++)
                {
                    f += ws[i];
                }
                return f;
            }
        }
        /// <summary>
        /// 最后一个字符的字体大小，放大倍数
        /// </summary>        
        public double fontZoom = 1;


        /// <summary>
        /// 拷贝自动换行信息
        /// </summary>
        /// <param name="at"></param>
        public AutoTest(AutoTest at)
        {
            this.txt = at.txt;
            // ToList copies the lists, so later adds and removals on the copy never change the
            // source line.
            this.ws = at.ws.ToList();
            this.rs = at.rs.ToList();
            this.maxSize = at.maxSize;
            this.fontZoom = at.fontZoom;
        }

        /// <summary>
        /// 回删一个字符
        /// </summary>
        /// <param name="t"></param>
        /// <param name="rc"></param>
        public void DelBack1(out char t, out RichConf rc)
        {
            // The line must hold at least one character; an empty line throws here.
            rc = rs[rs.Count - 1];
            t = txt[txt.Length - 1];
            txt=txt.Substring(0, txt.Length - 1);
            ws.RemoveAt(ws.Count - 1);
            rs.RemoveAt(rs.Count - 1);
            // The largest font is searched again over the remaining characters, because the
            // removed one may have been the largest. Deleting the last character leaves rs empty
            // and clears maxSize.
            maxSize = rs.Count > 0 ? rs[0] : null;

            for (int i = 1; i < rs.Count; i++)
            {
                // A strict less-than keeps the first character of the largest height when heights
                // tie.
                if (this.maxSize.font.FontHeightInPoints < rs[i].font.FontHeightInPoints)
                {
                    this.maxSize = rs[i];
                }
            }

        }

        /// <summary>
        /// 读取字符的真实宽度
        /// </summary>
        /// <param name="t"></param>
        /// <returns></returns>
        public double GetCharWdith(char t, RichConf rc)
        {
            return CellObj.ReadTextWidth(t.ToString(), rc.font, this.fontZoom);
        }

        /// <summary>
        /// 添加一个字符
        /// </summary>
        /// <param name="t"></param>
        /// <param name="rc"></param>
        public void AddChar(char t, RichConf rc)
        {
            // txt, ws and rs grow together, so index i of each always refers to the same
            // character.
            this.txt += t;
            this.ws.Add(GetCharWdith(t, rc));
            this.rs.Add(rc);
            // The first character added sets the largest font directly, because it starts as null.
            if (this.maxSize == null)
            {
                this.maxSize = rc;
            }
            else
            {
                if (this.maxSize.font.FontHeightInPoints < rc.font.FontHeightInPoints)
                {
                    this.maxSize = rc;
                }
            }
        }
    }
}
