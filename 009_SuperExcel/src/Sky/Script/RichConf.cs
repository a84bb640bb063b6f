using NPOI.SS.UserModel;
using System;
using System.Collections.Generic;

namespace Sky.Script
{
    /// <summary>
    /// 富文本字体配置
    /// </summary>
    public class RichConf:MarshalByRefObject
    {
        /// <summary>
        /// 字体配置索引
        /// </summary>
        public short fontID;
        /// <summary>
        /// 字体对象
        /// </summary>
        public IFont font;
        /// <summary>
        /// 开始
        /// </summary>
        public int 开始;
        /// <summary>
        /// 长度
        /// </summary>
        public int 长度;
        /// <summary>
        /// 文本
        /// </summary>
        public string txt;
        /// <summary>
        /// 结束
        /// </summary>
        public int 结束 { get { return 开始 + 长度 - 1; } }
        /// <summary>
        /// 必须重写才能不触发重新注册
        /// </summary>
        /// <returns></returns>
        public override object InitializeLifetimeService()
        {
            return null;
        }
        /// <summary>
        /// 是否文本
        /// </summary>
        public bool isNo;
        /// <summary>
        /// 打印数据
        /// </summary>
        /// <returns>数据</returns>
        public override string ToString()
        {

            if (font != null)
                return string.Format("字体编号={0}\r\n开始={1}\r\n结束={2}\r\n长度={3}\r\n文本={4}\r\n代码={5}", fontID, 开始, 结束, 长度, txt, font.FontName);
            else
                return string.Format("字体编号={0}\r\n开始={1}\r\n结束={2}\r\n长度={3}\r\n文本={4}", fontID, 开始, 结束, 长度, txt);
        }
        /// <summary>
        /// 获取字体索引
        /// </summary>
        /// <param name="rfs">配置</param>
        /// <param name="p">当前位置</param>
        /// <returns></returns>
        public static short GetFontIndex(List<RichConf> rfs, int p)
        {
            // The first run that contains p wins, so overlapping runs resolve in list order.
            foreach (RichConf rf in rfs)
            if (p >= rf.开始 && p <= rf.结束)
                    return rf.fontID;
            // -1 means no run covers p.
            return - 1;
        }
        /// <summary>
        /// 打印对象集合
        /// </summary>
        /// <param name="rfs">配置</param>
        /// <returns></returns>
        public static string ListToString(List<RichConf> rfs)
        {
            string txt = "";
            for (int i = 0; i < rfs.Count; i++)
            {
                txt += rfs[i].ToString() + "\r\n";
            }
            return txt;
        }
        /// <summary>
        /// 集合转文本\t
        /// </summary>
        /// <param name="rfs"></param>
        /// <returns></returns>
        public static string ListToTxT(List<RichConf> rfs)
        {
            string txt = "";
            for (int i = 0; i < rfs.Count; i++)
            {
                txt += rfs[i].txt;
            }
            return txt;
        }
        /// <summary>
        /// 设置字体
        /// </summary>
        /// <param name="rfs"></param>
        /// <param name="rop"></param>
        public static void SetFont(List<RichConf> rfs, ref RichTextOp rop)
        {
            // Runs are laid end to end from position 0 by the length of their txt, and their 开始
            // fields are ignored; the end passed is exclusive. For example, texts "ab" and "c" are
            // applied to 0–2 and 2–3.
            int p = 0;
            for (int i = 0; i < rfs.Count; i++)
            {
                var q = rfs[i];
                int j = p + q.txt.Length;
                rop.应用字体(p, j, q.font);
                p = j;
            }
        }
    }
}
