using NPOI.SS.UserModel;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Sky.Script
{
    /// <summary>
    /// 自动计算文字大小
    /// </summary>
    public class AutoTest:MarshalByRefObject
    {
        /// <summary>
        /// 文本
        /// </summary>
        public string txt;
        /// <summary>
        /// 单个文本宽度
        /// </summary>
        public List<double> ws;
        /// <summary>
        /// 字体大小配置
        /// </summary>
        public List<RichConf> rs;
        /// <summary>
        /// 最大字体大小
        /// </summary>
        public RichConf maxSize;
        /// <summary>
        /// 字体放大系数
        /// </summary>
        public double fontZoom;
        /// <summary>
        /// 必须重写才能不触发重新注册
        /// </summary>
        /// <returns></returns>
        public override object InitializeLifetimeService()
        {
            // Returning null gives this remoting object an infinite lease, so a proxy held across
            // an AppDomain boundary is never disconnected.
            return null;
        }
        /// <summary>
        /// 文本宽度计算总和
        /// </summary>
        public double cout
        {
            //获取宽度
            get {
                // The sum of the widths measured for every character added so far; it is 0 when ws
                // is empty.
                double tp = 0;
                for (int i = 0; i < ws.Count; i++)
                {
                    tp += this.ws[i];
                }
                return tp;
            }
        }
        #region 构建
        /// <summary>
        /// 构建函数
        /// </summary>
        /// <param name="at"></param>
        public  AutoTest(AutoTest at)
        {
            // Copies are made of ws and rs, so later AddChar or DelBack1 calls on the new object
            // leave the source object's lists unchanged.
            txt = "";
            fontZoom = 1;
            ws = new List<double>();
            rs = new List<RichConf>();
            if (at.rs != null)
                rs = at.rs.ToList();
            maxSize = at.maxSize;
            fontZoom=at.fontZoom; 
            if (at.txt != null)
            {              
                this.txt += at.txt;
                // ws is copied only when the source text is non-null, so it stays in step with
                // txt.
                ws = at.ws.ToList();
            }
        }
        public AutoTest(double fontZoom)
        {
            txt = "";
            ws = new List<double>();
            rs = new List<RichConf>();
            this.fontZoom = fontZoom;
        }
        public AutoTest(char t, RichConf rc) 
        {
            txt = "";
            ws = new List<double>();
            rs = new List<RichConf>();
            fontZoom = 1;
            AddChar(t, rc);
        }
        #endregion
        /// <summary>
        /// 删除末尾
        /// </summary>
        /// <param name="t"></param>
        /// <param name="rc"></param>
        public void DelBack1(out char t, out RichConf rc)
        {
            // Needs at least one character; on an empty object the index -1 throws.
            rc = rs[rs.Count - 1];
            t = txt[txt.Length - 1];
            txt = txt.Substring(0, txt.Length - 1);

            ws.RemoveAt(ws.Count - 1);
            rs.RemoveAt(rs.Count - 1);

            // The largest font is searched again because the removed character may have been the
            // largest; if this removal empties rs, maxSize is cleared.
            maxSize = rs.Count > 0 ? rs[0] : null;
            for (int i = 1; i < rs.Count; i++)
                if (maxSize.font.FontHeightInPoints < rs[i].font.FontHeightInPoints)
                    maxSize = rs[i];
        }
        /// <summary>
        /// 获取字体宽度
        /// </summary>
        /// <param name="t"></param>
        /// <param name="rc"></param>
        /// <returns></returns>
        public double GetCharWdith(char t, RichConf rc)
        {
            // The width is scaled by fontZoom, so set fontZoom before adding characters or earlier
            // widths will not match.
            return CellObj.ReadTextWidth(t.ToString(), rc.font, fontZoom);
        }
        /// <summary>
        /// 添加字符
        /// </summary>
        /// <param name="t"></param>
        /// <param name="rc"></param>
        public void AddChar(char t, RichConf rc)
        {
            txt += t;
            ws.Add(GetCharWdith(t, rc));
            rs.Add(rc);
            // The first character added sets the maximum; after that, only a strictly larger point
            // height replaces it, so on a tie the earlier font is kept.
            if (maxSize == null)
                maxSize = rc;
            if (maxSize.font.FontHeightInPoints < rc.font.FontHeightInPoints) maxSize = rc;
        }
    }
}
