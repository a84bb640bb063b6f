/*
 * Describes a run of rich text: its text, its font, its font index and the character range it
 * covers, from 开始 for 长度 characters. Static helpers find the font index at a position, join runs
 * into debug text or plain text, and apply each run's font to a RichTextOp over consecutive
 * ranges.
 */
using System;
using System.Collections.Generic;
using NPOI.SS.Util;
using NPOI.SS.UserModel;
using System.Security.Cryptography;
using NPOI.HSSF.UserModel;


namespace Sky.Script
{
    /// <summary>
    /// 富文本配置
    /// </summary>
    public class RichConf :MarshalByRefObject
    {
        public override object InitializeLifetimeService()
        {
            return null;
        }
        /// <summary>
        /// 使用的字体比例表编号
        /// </summary>
        public short fontID;
        /// <summary>
        /// 字体类型
        /// </summary>
        public IFont font;
        /// <summary>
        /// 开始索引位置
        /// </summary>
        public int 开始;
        /// <summary>
        /// 结束索引位置
        /// </summary>
        public int 结束 {
            get 
            {
                // Inclusive end index: 开始 2 with 长度 3 gives 4; with 长度 0 the end falls before the
                // start, so GetFontIndex never matches that run.
                return 开始 + 长度 - 1;
            }
        }
        /// <summary>
        /// 字的长度
        /// </summary>
        public int 长度;
        /// <summary>
        /// 每个富文本的文字
        /// </summary>
        public string txt;
        /// <summary>
        /// 是否为空
        /// </summary>
        public bool isNo;
        public RichConf(string txt,IFont font,short id,int 开始=0, int 长度=0)
        {
            fontID = id;
            this.txt = txt;
            this.font = font;
            this.开始 = 开始;
            this.长度 = 长度;
        }

        public override string ToString()
        {
            // The font name is printed only when a font is set.
            if (font != null)
            {
                return string.Format("【指{0},开始:{1},结束:{2},长度:{3}】'{4}'【字体：{5}】", fontID, 开始, 结束, 长度, txt, font.FontName);
            }
            else
            {
                return string.Format("【指{0},开始:{1},结束:{2},长度:{3}】'{4}'", fontID, 开始, 结束, 长度, txt);
            }
        }


        /// <summary>
        /// 获取 字符的字体编号
        /// </summary>
        /// <param name="rfs"></param>
        /// <param name="p">当前坐标</param>
        /// <returns></returns>
        public static short GetFontIndex(List<RichConf> rfs, int p)
        {
            // Runs are checked in list order, and the first whose inclusive range holds p gives
            // the index; -1 means no run covers p.
            foreach (var r in rfs)
            {
                if (p >= r.开始 && p <= r.结束)
                    return r.fontID;
            }
            return -1;
        }

        /// <summary>
        /// 富文本组合  转 文本
        /// </summary>
        /// <param name="rfs"></param>
        /// <returns></returns>
        public static string ListToString(List<RichConf> rfs)
        {
            string rs = "";
            for (int i = 0; i < rfs.Count; i++)
            {
                // Each run ends with a newline, including the last.
                rs += rfs[i].ToString() + "\n";
            }
            return rs;
        }

        /// <summary>
        /// 富文本组合  转 文本
        /// </summary>
        /// <param name="rfs"></param>
        /// <returns></returns>
        public static string ListToTxT(List<RichConf> rfs)
        {
            string rs = "";
            for (int i = 0; i < rfs.Count; i++)
            {
                // Only the txt values are joined; fonts and ranges are dropped.
                rs += rfs[i].txt;
            }
            return rs;
        }


        /// <summary>
        /// 富文本组合  转 格式对应
        /// </summary>
        /// <param name="rfs"></param>
        public static void SetFont(List<RichConf> rfs,ref RichTextOp rop)
        {
            // Ranges come from the running sum of txt lengths, not from 开始 and 长度: runs "ab" and
            // "cde" become 0–2 and 2–5, each end being the next start.
            int isp = 0;
            for (int i = 0; i < rfs.Count; i++)
            {
                var rc = rfs[i];//获取风格
                int lsp = isp + rc.txt.Length;
                rop.应用字体(isp, lsp, rc.font);
                isp = lsp;
            }
        }
    }
}
