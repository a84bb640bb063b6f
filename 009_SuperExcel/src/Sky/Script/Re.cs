using System;
using System.Collections.Generic;

namespace Sky.Script
{
    /// <summary>
    /// 替换数据
    /// </summary>
    public class ReOp : MarshalByRefObject
    {
        /// <summary>
        /// 替换数据
        /// </summary>
        public List<ReDat> rds;
        /// <summary>
        /// 替换参数
        /// </summary>
        public List<RePar> pars;
        /// <summary>
        /// 代码
        /// </summary>
        public string codeTxt;
        /// <summary>
        /// 获取生命周期
        /// </summary>
        /// <returns></returns>
        public override object InitializeLifetimeService()
        {
            return null; 
        }
        /// <summary>
        /// 表达式替换
        /// </summary>
        /// <param name="codeTxt"></param>
        public ReOp(string codeTxt, List<RePar> pars)
        {
            rds = new List<ReDat>();
            if (codeTxt == null)
                codeTxt = "";
            if (pars == null)
                pars = new List<RePar>();
            this.codeTxt = codeTxt;
            this.pars = pars;
            run();
        }
        /// <summary>
        /// 核心代码
        /// </summary>
        private void run()
        {
            // With no text or no parameters, the whole text becomes a single segment starting at 0
            // that keeps its text unchanged.
            if (codeTxt == "" || pars.Count == 0)    //没有代码或没有参数时，整段代码作为一条数据
            {
                rds.Add(new ReDat(0, codeTxt, codeTxt));
                return;
            }
            //开始
            int i = 0;
            // The loop grows a window codeTxt[i..j]; a match is found when the window ends with a
            // parameter's txt. For example, with "ab" in "xxab", at j=3 the window "xxab" matches,
            // "xx" is kept unchanged at 0, and "ab" is recorded at 2.
            for (int j = 0; j < codeTxt.Length; j++)    //结束
            {
                for (int n = 0; n < pars.Count; n++)      //匹配表达式
                {
                    string noTxt = "";     //没有被匹配的文本
                    // The window is cut again for each parameter because i may have moved forward
                    // after an earlier parameter matched at the same j.
                    var txt = codeTxt.Substring(i, j - i + 1);  //截取的文本
                    if (!IsRe(txt, pars[n].txt, ref noTxt))
                        continue;
                    if (noTxt != "")
                        rds.Add(new ReDat(i, noTxt, noTxt));
                    // The start first moves past the unmatched prefix so the match segment's
                    // position points at the matched text.
                    i += noTxt.Length;
                    // Only matched segments carry a font name and size; the unmatched segments
                    // keep the defaults set by RePar().
                    var rd = new ReDat(i, pars[n].txt, pars[n].newTxt);       //添加数据
                    rd.fontName = pars[n].fontName;
                    rd.fontSize = pars[n].fontSize;
                    rds.Add(rd);                               //添加数据到集合中
                    i += pars[n].txt.Length;   //开始位置后移动
                }
            }
            // Any text after the last match is added as a final segment that keeps its text
            // unchanged.
            if (i == codeTxt.Length)    //所有代码都已匹配
                return;
            string rest = codeTxt.Substring(i, codeTxt.Length - i);    //剩余未匹配的代码
            rds.Add(new ReDat(i, rest, rest));
        }
        /// <summary>
        /// 正则匹配
        /// </summary>
        /// <param name="txt"></param>
        /// <param name="reTxt"></param>
        /// <param name="noTxt"></param>
        /// <returns></returns>
        private bool IsRe(string txt, string reTxt, ref string noTxt)
        {
            //截取数据
            string re2 = "";
            // A window shorter than the pattern cannot end with it.
            if (txt.Length >= reTxt.Length)
                re2 = txt.Substring(txt.Length - reTxt.Length, reTxt.Length);
            else
                return false;
            // noTxt is set even when the suffix does not match, and the caller ignores it in that
            // case.
            if (txt.Length == reTxt.Length)
                noTxt = "";
            else noTxt = txt.Substring(0, txt.Length - reTxt.Length);
            if (reTxt == re2)
                return true;
            return false;
        }
    }
    /// <summary>
    /// 模拟替换参数
    /// </summary>
    public class RePar : MarshalByRefObject
    {
        /// <summary>
        /// 文本
        /// </summary>
        public string txt;
        /// <summary>
        /// 替换文本
        /// </summary>
        public string newTxt;
        /// <summary>
        /// 字体名称
        /// </summary>
        public string fontName;
        /// <summary>
        /// 字号
        /// </summary>
        public short fontSize;
        /// <summary>
        /// 获取生命周期
        /// </summary>
        /// <returns></returns>
        public override object InitializeLifetimeService()
        {
            return null;
        }
        /// <summary>
        /// 转化数据
        /// </summary>
        /// <param name="txt"></param>
        /// <param name="newTxt"></param>
        public RePar(string txt, string newTxt)
        {
                this.txt = txt;
                // The replacement string takes the form "text↔font name↔size", with later parts
                // optional; a size that is not a short makes short.Parse throw.
                string[] arr = newTxt.Split('↔');
                this.newTxt ="";
            if (arr.Length >= 1)
                this.newTxt = arr[0];
                fontName = "";
                if(arr.Length>=2)
                fontName = arr[1];
                if(arr.Length>=3)
                fontSize =short.Parse( arr[2]);
        }
        /// <summary>
        /// 参数配置
        /// </summary>
        public RePar()
        {
            // fontSize is left at 0 and newTxt at null when this constructor is used.
            fontName="";
        }
    }
    /// <summary>
    /// 替换数据组配置
    /// </summary>
    public partial class ReDat : RePar
    {
        /// <summary>
        /// 替换位置
        /// </summary>
        public int sp;
        public ReDat(int sp, string txt, string newTxt) : base(txt, newTxt)
        {
            this.sp = sp;
        }
        /// <summary>
        /// 重写数据
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Uses sp, which ReOp passes through ReDat's constructor.
            return string.Format("[位置：{0}]{1}-替换成->{2}", sp, txt, newTxt);
        }
    }
}
