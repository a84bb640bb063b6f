/*
 * Splits a text into an ordered list of ReDat segments wherever a parameter's text occurs. The
 * constructor turns null inputs into empty ones and runs the split at once, so rds is already
 * filled when construction returns. A segment between parameters keeps its own text as its
 * replacement. A parameter segment carries that parameter's replacement, font name and size.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NPOI.SS.Util;
using NPOI.SS.UserModel;
using System.Security.Cryptography;
using Excel = Microsoft.Office.Interop.Excel;
using Microsoft.Office.Interop.Excel;
using NPOI.HSSF.UserModel;
namespace Sky.Script
{
    /// <summary>
    /// 文本分段操作，根据参数分段
    /// </summary>
    public class ReOp :MarshalByRefObject
    {
        public override object InitializeLifetimeService()
        {
            return null;
        }
        /// <summary>
        /// 代码文本
        /// </summary>
        public string codeTxt;
        /// <summary>
        /// 段落参数
        /// </summary>
        public List<RePar> pars;
        /// <summary>
        /// 输出数据段
        /// </summary>
        public List<ReDat> rds = new List<ReDat>();

        /// <summary>
        /// 段落填充
        /// </summary>
        /// <param name="codeTxt"></param>
        /// <param name="pars"></param>
        public ReOp(string codeTxt, List<RePar> pars)
        {
            if (codeTxt == null)
                codeTxt = "";
            if (pars == null)
                pars = new List<RePar>();
            this.codeTxt = codeTxt;
            this.pars = pars;
            R();
        }
        void R()
        {
            // With no text or no parameters, the result is one segment covering the whole text,
            // with an empty replacement rather than a copy.
            if (codeTxt == "" || pars.Count == 0)
            {
                rds.Add(new ReDat { sp = 0, txt = codeTxt, newTxt = "" });
                return;
            }
            int from = 0;
            // Scans by end position: for each character j, the unconsumed window from 'from' to j
            // is tested against every parameter's text as a suffix.
            for (int j = 0; j < codeTxt.Length; j++)
            {
                // When several parameters end at the same j, the earliest in pars wins, because a
                // match moves from past j and leaves an empty window for the rest.
                for (int i = 0; i < pars.Count; i++)
                {
                    string outStr = "";
                    string txt = codeTxt.Substring(from, j - from + 1);
                    if (Cmp(txt, pars[i].txt, ref outStr))
                    {
                        // Example: in "ab{x}c" with parameter "{x}", the match at j=4 gives plain
                        // "ab" at sp 0, then "{x}" at sp 2, and the trailing "c" becomes a final
                        // segment at sp 5.
                        if (outStr != "")
                            rds.Add(new ReDat { sp = from, txt = outStr, newTxt = outStr });
                        from += outStr.Length;
                        var rd = new ReDat { sp = from, txt = pars[i].txt, newTxt = pars[i].newTxt };
                        rd.fontName=pars[i].fontName;
                        rd.fontSize=pars[i].fontSize;
                        rds.Add(rd);
                        from += pars[i].txt.Length;
                    }
                }
            }
            if (from != codeTxt.Length)
            {
                string str = codeTxt.Substring(from, codeTxt.Length - from);
                rds.Add(new ReDat { sp = from, txt = str, newTxt = str });
            }
        }
        /// <summary>
        /// 判断源数据是否以参数结尾，其他数据为参数之前的数据
        /// false 表示源数据不匹配。
        /// </summary>
        /// <param name="txt1"></param>
        /// <param name="txt2"></param>
        /// <param name="txt3"></param>
        /// <returns></returns>
        bool Cmp(string txt1, string txt2, ref string txt3)
        {
            // Reports whether txt1 ends with txt2 and puts the part before it into txt3; "ab{x}"
            // and "{x}" give true and "ab".
            if (txt1.Length < txt2.Length)
                return false;
            string m = txt1.Substring(txt1.Length - txt2.Length, txt2.Length);
            if (txt1.Length == txt2.Length)
                txt3 = "";
            else
                txt3 = txt1.Substring(0, txt1.Length - txt2.Length);
            return txt2 == m;
        }
    }
}
