/*
 * Implements the functions a label can chain after "->". Each funXxx class is built from a
 * ScriptFunDat (a name plus backtick-separated parameters) and a LabNode. It turns each parameter
 * into a valDAT (plain text, or per-position values from a data label) or an expDat (a number, or
 * per-position results of a formula). Its run(value, p) then transforms one label value at
 * position p. When a label produced several values, p picks the matching one, and positions past
 * the end reuse the last. fun方向, fun跳行 and fun合并 instead take the largest of several width rules
 * at a position. ScriptFunDat parses the function text itself.
 */
using CoreSYS;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CoreSYS2
{
    public partial class SkyScript
    {
        #region 函数解释
        public class funExp
        {
        }

        #region 函数：方向
        /// <summary>
        /// Holds a label's direction settings and width rules; exp has one list of expression units
        /// per rule, indexed by value position.
        /// </summary>
        public class fun方向
        {
            public 方向 方向;
            public bool 是否插入;
            public int 下插起始位置;
            public int 下插结束位置;
            public bool 是否跳格;

            List<int> jgs = new List<int>();
            public List<List<Unit>> exp;//表达式

            /// <summary>
            /// Returns the largest step among jgs and each rule's value at position p, never below
            /// 1. A rule with no unit at p, an unparsable result or a value of 0 or less counts as
            /// 1, and fractions truncate (2.7 gives 2). Example: rule results 3 and -1 give
            /// candidates 3 and 1, so the result is 3.
            /// </summary>
            public int Get间隔(int p)
            {
                List<int> zks = new List<int>();

                for (int x = 0; x < jgs.Count; x++)
                {
                    zks.Add(jgs[x]);
                }

                for (int d = 0; d < exp.Count; d++)
                {
                    string val = "";
                    if (p < exp[d].Count)
                    {
                        val = Exp.Comput(exp[d][p]);
                    }

                    double parsed = 0;
                    double.TryParse(val, out parsed);
                    int s = (int)parsed;
                    if (s <= 0)
                    {
                        s = 1;
                    }
                    zks.Add(s);
                }

                // Starting at 1 keeps the result at least 1 even when every candidate is smaller;
                // the empty-list check below yields the same 1.
                int sj = 1;
                for (int x = 0; x < zks.Count; x++)
                {
                    if (sj < zks[x])
                    {
                        sj = zks[x];
                    }
                }

                if (zks.Count == 0)
                {
                    return 1;
                }

                return sj;
            }
        }
        #endregion

        #region 函数：嵌套跳格
        /// <summary>
        /// Computes how many rows to skip at a position from fixed counts in num and per-position
        /// expressions in exp.
        /// </summary>
        public class fun跳行
        {
            public List<List<Unit>> exp;//表达式
            public List<int> num;//短语段

            /// <summary>
            /// Takes the largest of num and each expression's value at p, floored at 0 rather than
            /// 1. It indexes exp[d][p] directly and uses double.Parse, so p must lie within every
            /// expression list and every result must be numeric.
            /// </summary>
            public int GetNum(int p)
            {
                List<int> zks = new List<int>();
                for (int c = 0; c < num.Count; c++)
                {
                    zks.Add(num[c]);
                }

                for (int d = 0; d < exp.Count; d++)
                {
                    int val = (int)double.Parse(Exp.Comput(exp[d][p]));
                    if (val <= 0)
                    {
                        val = 0;
                    }
                    zks.Add(val);
                }

                int sj = 0;
                for (int x = 0; x < zks.Count; x++)
                {
                    if (sj < zks[x])
                    {
                        sj = zks[x];
                    }
                }
                return sj;
            }
        }
        #endregion

        #region 函数：合并
        /// <summary>
        /// Computes a merge width per position from fixed counts in num and per-position
        /// expressions in exp.
        /// </summary>
        public class fun合并
        {
            public List<List<Unit>> exp;//表达式
            public List<int> num;//短语段
            /// <summary>
            /// Takes the largest of num and each expression's value at p, truncated to int and
            /// floored at 1. With no candidates at all it returns 1.
            /// </summary>
            public int GetNum(int p)
            {
                List<int> zks = new List<int>();
                for (int c = 0; c < num.Count; c++)
                {
                    zks.Add(num[c]);
                }

                string val = "";
                for (int i = 0; i < exp.Count; i++)
                {
                    val = "";
                    if (p < exp[i].Count)
                    {
                        val = Exp.Comput(exp[i][p]);
                    }
                    else
                    {
                        val = "--";
                    }

                    var s = (int)(double.Parse(val));
                    if (s <= 0)
                    {
                        s = 1;
                    }
                    zks.Add(s);
                }

                int sj = 1;
                for (int x = 0; x < zks.Count; x++)
                {
                    if (sj < zks[x])
                    {
                        sj = zks[x];
                    }
                }
                if (zks.Count == 0)
                {
                    return 1; //默认宽度
                }
                return sj;
            }
        }
        #endregion

        #region 函数：范围
        /// <summary>
        /// Decides whether position p lies inside a start/end range taken from the first two
        /// parameters; a missing or empty parameter leaves its bound null.
        /// </summary>
        public class fun范围
        {
            public expDat sp;
            public expDat ep;
            /// <summary>
            /// Without a start every position passes; with a start only, p must be at least start;
            /// with both, start &lt;= p &lt;= end inclusive. Example: parameters 2 and 4 accept p =
            /// 2, 3 and 4. Bounds use GetP(0), so a formula bound uses its first computed value,
            /// truncated to int.
            /// </summary>
            public bool run(int p)
            {
                int sp;
                int ep;

                if (this.sp == null)
                {
                    return true;
                }
                else
                {
                    sp = (int)this.sp.GetP(0);
                }

                if (this.ep == null)
                {
                    if (p < sp)
                    {
                        return false;//表示超过范围
                    }
                    return true;
                }
                else
                {
                    ep = (int)this.ep.GetP(0);

                    if (p >= sp && p <= ep)
                    {
                        return true;
                    }
                    return false;
                }
            }
            /// <summary>
            /// Empty strings are skipped, so parameters "" and "5" give no start and an end of 5;
            /// run ignores that end, because a null start accepts everything.
            /// </summary>
            public fun范围(ScriptFunDat fd, LabNode labOp)
            {
                if (fd.par.Count >= 1)
                {
                    if (fd.par[0] != "")
                    {
                        this.sp = new expDat(fd.par[0], labOp);
                    }
                }

                if (fd.par.Count >= 2)
                {
                    if (fd.par[1] != "")
                    {
                        this.ep = new expDat(fd.par[1], labOp);
                    }
                }
            }
        }
        #endregion

        //段落取标签系统
        public class valDAT
        {
            /// <summary>
            /// Raw parameter text, or, for a label without directory nodes, the text produced by
            /// expanding it.
            /// </summary>
            public string val;
            /// <summary>
            /// One value per position when the parameter is a label with directory nodes; null
            /// otherwise.
            /// </summary>
            public List<string> vals;
            /// <summary>
            /// True when val has at least two characters and starts with '[' and ends with ']',
            /// e.g. "[a.b]"; "[]" also qualifies.
            /// </summary>
            public bool 是数据标签
            {
                get
                {
                    if (val.Length < 2)
                    {
                        return false;
                    }
                    if (val[0] != '[')
                    {
                        return false;
                    }
                    if (val[val.Length - 1] != ']')
                    {
                        return false;
                    }
                    return true;

                }
            }

            /// <summary>
            /// Like GetP, but with no vals list it splits val on '、' and returns part p. "x、y"
            /// gives "y" at p=1 and "" at p=5, while text without '、' is returned whole for any p.
            /// </summary>
            public string GetPBody(int p = 0)
            {
                string[] ss;

                if (vals == null)
                {
                    ss = val.Split(new char[] { '、' });

                    if (ss.Length == 1)
                    {
                        return val;
                    }

                    if (p >= ss.Length)
                    {
                        return "";
                    }

                    return ss[p];
                }

                if (p < vals.Count)
                {
                    return vals[p];
                }

                if (vals.Count == 0)
                {
                    return "";
                }

                return vals[vals.Count - 1];
            }

            /// <summary>
            /// Returns val whole when there is no list. Otherwise it returns the p-th value, or the
            /// last value when p runs past the end (three values at p=7 give the third), or "" for
            /// an empty list.
            /// </summary>
            public string GetP(int p = 0)
            {
                if (vals == null)
                {
                    return val;
                }

                if (p < vals.Count)
                {
                    return vals[p];
                }

                if (vals.Count == 0)
                {
                    return "";
                }

                return vals[vals.Count - 1];
            }

            /// <summary>
            /// Text that is not bracketed is kept as is. A label without directory nodes is
            /// expanded in place through labOp.RunScript, with '、' joining several values. A label
            /// with directories goes through runBody to get one value per position.
            /// </summary>
            public valDAT(string val, LabNode labOp)
            {
                this.val = val;
                if (是数据标签)
                {
                    var script0 = new SkyScript(val);

                    // 目录节点 is empty for a bare name such as "[x]", because SkyScript treats the
                    // last dotted segment as the field name.
                    if (script0.目录节点.Count == 0)//如果为文本就执行数据替换，兼容数据标签”
                    {
                        this.val = labOp.RunScript(val, "", true, "、");
                    }
                    else
                    {
                        this.vals = runBody("、", script0, labOp, false);
                    }
                }
            }
        }

        public partial class expDat
        {
            /// <summary>
            /// Original parameter text; GetP parses it when no formula values were computed.
            /// </summary>
            public string exp;
            /// <summary>
            /// Computed formula results, one per unit returned by FunCPU.GetUnits; empty for plain
            /// numbers and blank text.
            /// </summary>
            public List<string> vals;

            /// <summary>
            /// 数字原样留在 exp；公式（可含数据标签）按每组标签值逐个算出放在 vals
            /// </summary>
            public expDat(string exp, LabNode labOp)
            {
                this.exp = exp;
                vals = new List<string>();
                double d;
                // A parsable number or blank text leaves vals empty. Any other text is treated as
                // a formula, and each unit FunCPU.GetUnits returns is computed with Exp.Comput.
                if (!double.TryParse(exp, out d) && exp.Trim() != "")
                {
                    foreach (Unit u in FunCPU.GetUnits(exp, labOp))
                    {
                        vals.Add(Exp.Comput(u));
                    }
                }
            }

            /// <summary>
            /// Parses exp when vals is empty, or else the p-th value clamped to the last.
            /// double.Parse throws on non-numeric text, including a blank exp, so callers need a
            /// number or a formula that computes to numbers.
            /// </summary>
            public double GetP(int p = 0)
            {
                if (vals.Count == 0)
                {
                    return double.Parse(exp);
                }

                if (p < vals.Count)
                {
                    return double.Parse(vals[p]);
                }
                else
                {
                    return double.Parse(vals[vals.Count - 1]);
                }
            }
        }

        public partial class fun替换
        {
            /// <summary>
            /// Text to search for, resolved per position.
            /// </summary>
            public valDAT code;
            /// <summary>
            /// Replacement text, resolved per position; missing means replace with "".
            /// </summary>
            public valDAT newCode;
            public fun替换(ScriptFunDat fd, LabNode labOp)
            {
                if (fd.par.Count >= 1)
                {
                    code = new valDAT(fd.par[0], labOp);
                }
                if (fd.par.Count >= 2)
                {
                    newCode = new valDAT(fd.par[1], labOp);
                }
            }
            /// <summary>
            /// Replaces every occurrence of the search text at p with the new text. A null value is
            /// treated as "".
            /// </summary>
            public string run(string value, int p = 0)
            {
                string c1;
                string v;

                if (value == null)
                {
                    value = "";
                }

                c1 = "";
                if (code != null)
                {
                    c1 = code.GetP(p);
                }

                v = "";

                if (newCode != null)
                {
                    v = newCode.GetP(p);
                }

                // When both the value and the search text are empty, the value becomes the new
                // text; parameters "" and "X" therefore turn blank values into X. When only one of
                // the two is empty, nothing is replaced.
                if (value == "" && c1 == "")
                {
                    value = v;
                }
                else if (value != "" && c1 != "")
                {
                    value = value.Replace(c1, v);
                }

                // After replacing, the ^%br%^ and ^%n%^ markers in a non-empty result become CRLF.
                if (value != "")
                {
                    value = value.Replace("^%br%^", "\r\n");
                    value = value.Replace("^%n%^", "\r\n");
                }

                return value;
            }
            //将脚本函数组装成替换体系
            public static List<fun替换> Get替换(List<ScriptFunDat> fds, LabNode labOp)
            {
                List<fun替换> kds = new List<fun替换>();
                foreach (var v in fds)
                {
                    kds.Add(new fun替换(v, labOp));
                }
                return kds;
            }
        }

        public class fun置换
        {
            /// <summary>
            /// Value compared with the input; set together with newCode.
            /// </summary>
            public valDAT code;
            public valDAT newCode;
            /// <summary>
            /// Text used when the input does not match; "" when the third parameter is absent.
            /// </summary>
            public valDAT NonewCode;
            public string fontname;
            public short fontSize;
            /// <summary>参数：查找值`相等时的文本`不等时的文本`字体`字号</summary>
            public fun置换(ScriptFunDat fd, LabNode labOp)
            {
                // The search and match texts are set only when both are given, so a single
                // parameter leaves the function void and run returns the value unchanged.
                if (fd.par.Count >= 2)
                {
                    code = new valDAT(fd.par[0], labOp);
                    newCode = new valDAT(fd.par[1], labOp);
                }
                // The no-match text, font name and size default to "", "" and 0 when their
                // parameters are absent; TryParse also leaves a non-numeric size at 0.
                NonewCode = new valDAT(fd.par.Count >= 3 ? fd.par[2] : "", labOp);
                fontname = fd.par.Count >= 4 ? fd.par[3] : "";
                short.TryParse(fd.par.Count >= 5 ? fd.par[4] : "", out fontSize);
            }
            public bool isVoid()
            {
                if (code == null || newCode == null)
                {
                    return true;
                }
                return false;
            }

            /// <summary>
            /// Compares the input as an exact string with the search text at p. On a match it
            /// returns the match text, the font name and the size, each joined by the same
            /// string-table separator. On no match it returns the no-match text followed by
            /// "&lt;size=" and the size.
            /// </summary>
            public string run(string value, int p = 0)
            {
                if (isVoid())
                {
                    return value;
                }
                if (value == code.GetP(p))
                {
                    value = newCode.GetP(p) + Resources2.StringTable.GetString(41424) + fontname + Resources2.StringTable.GetString(41424) + fontSize.ToString();
                }
                else
                {
                    value = NonewCode.GetP(p) + "<size=" + fontSize.ToString();
                }

                return value;
            }
        }

        /// <summary>
        /// Evaluates a condition written as left, operator, right in the first parameter. It
        /// returns the no text (second parameter) when the condition is false, and the yes text
        /// (third parameter) when true.
        /// </summary>
        public class fun条件
        {
            public valDAT leftValue;
            public valDAT rightValue;
            public expDat leftValueNum;
            public expDat rightValueNum;
            public string 运算符;
            public valDAT noTxt;
            public valDAT yesTxt;
            /// <summary>
            /// Without a second parameter a false condition produces "".
            /// </summary>
            public string GetNoTxt(int p)
            {
                if (noTxt == null)
                {
                    return "";
                }
                else
                {
                    return noTxt.GetP(p);
                }
            }

            /// <summary>
            /// Without a third parameter a true condition passes the incoming value through
            /// unchanged.
            /// </summary>
            public string GetYesTxt(int p, string value)
            {
                if (yesTxt == null)
                {
                    return value;
                }
                else
                {
                    return yesTxt.GetP(p);
                }
            }

            /// <summary>
            /// Void when no operator was found in the first parameter; run then returns the value
            /// untouched.
            /// </summary>
            public bool isVoid
            {
                get
                {
                    if (运算符 == null || 运算符 == "")
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
            }

            /// <summary>
            /// Each side is kept twice, as valDAT for text comparison and as expDat for numeric
            /// comparison, so both forms are ready whichever operator was found.
            /// </summary>
            public fun条件(ScriptFunDat fd, LabNode labOp)
            {
                string lf, rf, 条;
                if (fd.par.Count >= 1)
                {
                    条 = fd.par[0];

                    运算符 = SplitOperator(条, out lf, out rf);

                    if (运算符 != "")
                    {
                        leftValue = new valDAT(lf, labOp);
                        rightValue = new valDAT(rf, labOp);
                        leftValueNum = new expDat(lf, labOp);
                        rightValueNum = new expDat(rf, labOp);
                    }
                }

                if (fd.par.Count >= 2)
                {
                    noTxt = new valDAT(fd.par[1], labOp); //取假项目
                }

                if (fd.par.Count >= 3)
                {
                    yesTxt = new valDAT(fd.par[2], labOp); //取真项目
                }
            }

            public string run(string value, int p = 0)
            {
                string c1;
                string c2;
                double v1;
                double v2;

                if (isVoid == true)
                {
                    return value;
                }

                // Text comparison uses GetPBody, so a plain side containing '、' compares its p-th
                // part.
                c1 = leftValue.GetPBody(p); c2 = rightValue.GetPBody(p);

                // Both sides are parsed as numbers only for the numeric operators, so a
                // non-numeric side throws only when the operator compares numbers.
                v1 = 0; v2 = 0;
                if (运算符 != Resources2.StringTable.GetString(41462) && 运算符 != Resources2.StringTable.GetString(41470))
                {
                    v1 = leftValueNum.GetP(p); v2 = rightValueNum.GetP(p);
                }

                // One operator tests |v1 - v2| < 0.000001 and another tests |v1 - v2| >=
                // 0.000000001. The four ordering operators compare directly, and the last two
                // compare c1 and c2 as text. Whenever the chosen test fails, control drops through
                // to the no text.
                if (运算符 == Resources2.StringTable.GetString(26820))
                {
                    //利用误差判断是否相等，解决double计算错误问题
                    if (Math.Abs(v1 - v2) < 0.000001)
                    {
                        return GetYesTxt(p, value);
                    }
                }
                else
                if (运算符 == Resources2.StringTable.GetString(36136))
                {
                    if (v1 > v2)
                    {
                        return GetYesTxt(p, value);
                    }
                }
                else
                if (运算符 == Resources2.StringTable.GetString(41438))
                {
                    if (v1 >= v2)
                    {
                        return GetYesTxt(p, value);
                    }
                }
                else
                if (运算符 == Resources2.StringTable.GetString(36130))
                {
                    if (v1 < v2)
                    {
                        return GetYesTxt(p, value);
                    }
                }
                else
                if (运算符 == Resources2.StringTable.GetString(41446))
                {
                    if (v1 <= v2)
                    {
                        return GetYesTxt(p, value);
                    }
                }
                else
                if (运算符 == Resources2.StringTable.GetString(41454))
                {
                    if (Math.Abs(v1 - v2) >= 0.000000001)
                    {
                        return GetYesTxt(p, value);
                    }
                }
                else if (运算符 == Resources2.StringTable.GetString(41462))
                {
                    if (c1 == c2)
                    {
                        return GetYesTxt(p, value);
                    }
                }
                else
                if (运算符 == Resources2.StringTable.GetString(41470) && c1 != c2)
                {
                    return GetYesTxt(p, value);
                }

                return GetNoTxt(p);
            }

            /// <summary>
            /// Tries the operators in the fixed order of f and returns the first that splits the
            /// text into exactly two parts. An operator that is absent, or occurs more than once,
            /// gives another count, and the next one is tried. If none fits, left is the whole
            /// text, right is "" and "" is returned, which makes the condition void.
            /// </summary>
            private string SplitOperator(string a, out string left, out string right)
            {
                string[] f = new string[]
                {
                    Resources2.StringTable.GetString(41470), Resources2.StringTable.GetString(41454), Resources2.StringTable.GetString(41462), Resources2.StringTable.GetString(41446), Resources2.StringTable.GetString(41438), Resources2.StringTable.GetString(36136), Resources2.StringTable.GetString(36130), Resources2.StringTable.GetString(26820)
                };

                for (int i = 0; i < f.Length; i++)
                {
                    string[] sv = (a.Replace(f[i], "↔")).Split(new char[] { '↔' });
                    if (sv.Length == 2)
                    {
                        left = sv[0];
                        right = sv[1];

                        return f[i];
                    }
                }

                left = a;
                right = "";
                return "";
            }
        }

        /// <summary>
        /// 截取项目实现
        /// </summary>
        public class fun截取
        {
            public expDat start;
            public expDat leng;
            /// <summary>
            /// Both start and length are required; with fewer than two parameters the function is
            /// void.
            /// </summary>
            public fun截取(ScriptFunDat fd, LabNode labOp)
            {
                if (fd.par.Count >= 2)
                {
                    start = new expDat(fd.par[0], labOp);
                    leng = new expDat(fd.par[1], labOp);
                }
            }
            public bool isVoid
            {
                get
                {
                    if (start == null || leng == null)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            /// <summary>
            /// Start is zero-based. Both values are truncated to int and clamped at 0, and a length
            /// of 0 returns "". When start plus length passes the end, start is pulled back so the
            /// last length characters are taken. A string shorter than length is returned whole.
            /// </summary>
            public string run(string value, int p = 0)
            {
                int s, l;

                if (isVoid == true)
                {
                    return value;
                }

                s = (int)start.GetP(p);
                l = (int)leng.GetP(p);

                if (s < 0) { s = 0; }

                if (l < 0) { l = 0; }

                if (l == 0)
                {
                    return "";
                }

                // Example: "abcdef" with start 4 and length 3 moves start to 3 and returns "def".
                // "ab" with start 0 and length 5 moves start to -3, clamps it to 0, shrinks length
                // to 2 and returns "ab".
                if (s + l > value.Length)
                {
                    s = value.Length - l;
                }

                if (s < 0) { s = 0; }

                if (l + s > value.Length)
                {
                    l = value.Length - s;
                }

                return value.Substring(s, l);
            }
        }
        /// <summary>
        /// Replaces the value with the result of the formula in the first parameter; the incoming
        /// value is ignored when a formula exists.
        /// </summary>
        public class fun计算
        {
            public expDat cpu;
            public fun计算(ScriptFunDat fd, LabNode labOp)
            {
                if (fd.par.Count >= 1)
                {
                    cpu = new expDat(fd.par[0], labOp);
                }
            }
            public bool isVoid
            {
                get
                {
                    if (cpu == null)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            /// <summary>
            /// A plain number parameter returns that number; a formula returns its p-th computed
            /// value, formatted with double.ToString.
            /// </summary>
            public string run(string value, int p = 0)  //脚本
            {
                if (isVoid == true)
                {
                    return value;
                }
                return cpu.GetP(p).ToString();

            }
        }
        /// <summary>
        /// Appends "&lt;size=" and the evaluated size to the value; "abc" with parameter 12 gives
        /// "abc&lt;size=12".
        /// </summary>
        public class fun字体大小
        {
            public expDat cpu;
            public bool isVoid
            {
                get
                {
                    if (cpu == null)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            public fun字体大小(ScriptFunDat fd, LabNode labOp)
            {

                if (fd.par.Count >= 1)
                {
                    cpu = new expDat(fd.par[0], labOp);
                }
            }
            public string run(string value, int p = 0)
            {
                if (isVoid == true)
                {
                    return value;
                }

                return value + "<size=" + cpu.GetP(p).ToString();

            }
        }
        /// <summary>
        /// Produces a string of random digits whose count is the first parameter, capped at 64,
        /// with a first digit of 1 to 9.
        /// </summary>
        public class fun取随机数
        {
            public expDat cpu;
            public valDAT cpu2;
            /// <summary>
            /// Static, so it is shared by every instance. It is created on the first run and
            /// replaced by a seeded generator whenever a second parameter is present.
            /// </summary>
            static Random random = null;
            public bool isVoid
            {
                get
                {
                    if (cpu == null)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            public fun取随机数(ScriptFunDat fd, LabNode labOp)
            {
                if (fd.par.Count >= 1)
                {
                    cpu = new expDat(fd.par[0], labOp);
                }

                if (fd.par.Count >= 2)
                {
                    cpu2 = new valDAT(fd.par[1], labOp); //随机范围
                }
            }
            public string run(string value, int p = 0)
            {
                int 随机数种子长度;
                string txt;
                string zfc2;
                int 种子;

                if (random == null)
                {
                    random = new Random();
                }

                // With no length parameter, a single digit from 0 to 9 is returned.
                if (isVoid == true)
                {
                    return random.Next(0, 10).ToString();
                }

                // The seed is the sum of the character codes of the second parameter at p, so the
                // same seed text gives the same digits each time; "ab" gives 97 + 98 = 195.
                if (cpu2 != null)
                {
                    zfc2 = cpu2.GetP(p);
                    种子 = 0;

                    for (int zfc = 0; zfc < zfc2.Length; zfc++)
                    {
                        种子 += zfc2[zfc];
                    }

                    random = new Random(种子);
                }

                // The length is truncated to int; 0 or below leaves the loop unrun and returns "".
                随机数种子长度 = (int)cpu.GetP(p);
                txt = "";

                if (随机数种子长度 > 64)
                {
                    随机数种子长度 = 64;
                }

                for (int 赋值 = 0; 赋值 < 随机数种子长度; 赋值++)
                {
                    if (赋值 == 0)
                    {
                        txt += random.Next(1, 10).ToString();
                    }
                    else
                    {
                        txt += random.Next(0, 10).ToString();
                    }
                }

                return txt;
            }
        }
        /// <summary>
        /// Returns a random positive offset no larger than the formula value, with as many decimal
        /// places as that value, and adds a "+" half the time.
        /// </summary>
        public class fun取随机误差
        {
            public expDat cpu;
            public valDAT cpu2;
            /// <summary>
            /// Static and shared by every instance, like the generator in fun取随机数; a seed text
            /// replaces it on each run.
            /// </summary>
            static Random random = null;
            public bool isVoid
            {
                get
                {
                    if (cpu == null)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            public fun取随机误差(ScriptFunDat fd, LabNode labOp)
            {
                if (fd.par.Count >= 1)
                {
                    cpu = new expDat(fd.par[0], labOp);
                }

                if (fd.par.Count >= 2)
                {
                    cpu2 = new valDAT(fd.par[1], labOp); //随机范围
                }
            }
            public string run(string value, int p = 0)
            {
                double 公式值;
                int 倍数;
                int 目标值;
                double 误差值;
                string zfc;
                int 长度;
                string txt;

                if (random == null)
                {
                    random = new Random();
                }

                // Without a formula, the result is a string-table prefix followed by two random
                // digits from 0 to 8 (Next excludes its upper bound), with "+" in front half the
                // time.
                if (isVoid == true)
                {
                    string t1 = random.Next(0, 9).ToString();
                    string t2 = random.Next(0, 9).ToString();
                    txt = Resources2.StringTable.GetString(41480) + t1 + t2;

                    if (random.Next(0, 2) == 0)
                    {
                        txt = "+" + txt;
                    }
                    return txt;
                }

                //计算种子
                if (cpu2 != null)
                {
                    // Seeds the generator with the sum of the character codes of the second
                    // parameter, as fun取随机数 does.
                    zfc = cpu2.GetP(p);
                    长度 = 0;

                    for (int i = 0; i < zfc.Length; i++)
                    {
                        长度 += zfc[i];
                    }

                    random = new Random(长度);
                }

                公式值 = cpu.GetP(p); //公式结果

                // A zero formula value becomes 1, so the range 1..目标值 below is not empty for zero.
                if (公式值 == 0)
                {
                    公式值 = 1;
                }

                倍数 = 1;
                // Multiplies by 10 until the value is a whole number or the scale reaches the int
                // limit, which sets the decimal precision of the result.
                while (true)
                {
                    double n = 倍数 * 公式值;
                    if (Math.Abs(Math.Round(n) - n) < 0.000000001 || 倍数 > int.MaxValue / 10 || Math.Abs(n) > int.MaxValue / 10)
                    {
                        目标值 = (int)Math.Round(n);
                        break;
                    }
                    倍数 = 倍数 * 10;
                }

                // Picks an integer from 1 to 目标值 and scales it back by 倍数. Example: 0.25 becomes
                // whole at 倍数 100 with 目标值 25, so the result is one of 0.01 to 0.25.
                误差值 = (double)random.Next(1, 目标值 + 1) / (double)倍数;

                // The sign is only ever an explicit "+" or nothing; the value itself is always at
                // least 1/倍数.
                if (random.Next(0, 2) == 0)
                {
                    return "+" + 误差值.ToString();
                }

                return 误差值.ToString();
            }
        }
        /// <summary>
        /// Finds the digit that, appended to the value, makes the computation below end at 1. It
        /// returns that digit, or "#" when no digit from 0 to 9 does.
        /// </summary>
        public class fun校验码
        {
            public expDat cpu;
            public bool isVoid
            {
                get
                {
                    return true;
                }
            }
            static Random random = null;
            public fun校验码(ScriptFunDat fd, LabNode labOp)
            {
            }
            public string run(string value, int p = 0)
            {
                string zfc;
                int 校验码;

                for (int y_v2 = 0; y_v2 <= 9; y_v2++)
                {
                    zfc = value + y_v2.ToString();

                    // The computation starts from the candidate's length: len mod 10 (0 becomes
                    // 10), doubled, mod 11, plus len + 1. The same mod 10, 0-to-10, double, mod 11
                    // step then runs again.
                    校验码 = (10 + zfc.Length) % 10;
                    if (校验码 == 0)
                    {
                        校验码 = 10;
                    }
                    校验码 *= 2;
                    校验码 %= 11;
                    校验码 += zfc.Length + 1;
                    校验码 %= 10;
                    if (校验码 == 0)
                    {
                        校验码 = 10;
                    }
                    校验码 *= 2;
                    校验码 %= 11;

                    // Adds every digit of the candidate; characters that are not digits add 0,
                    // since TryParse leaves n at 0.
                    for (int d = 0; d < zfc.Length; d++)
                    {
                        int n = 0;
                        int.TryParse(zfc[d].ToString(), out n);
                        校验码 += n;
                    }

                    校验码 %= 10;
                    if (校验码 == 0)
                    {
                        校验码 = 10;
                    }
                    校验码 *= 2;
                    校验码 %= 11;

                    // After one more mod 10 / mod 11 step the digit sum is added a second time,
                    // and the candidate is accepted when the final mod 10 is 1.
                    for (int i = 0; i < zfc.Length; i++)
                    {
                        int n = 0;
                        int.TryParse(zfc[i].ToString(), out n);
                        校验码 += n;
                    }

                    校验码 %= 10;

                    // Example: for an empty value, every one-character candidate reaches 8 before
                    // the digit sums. Digit 2 gives 8 + 2 = 10, taken as 10, doubled to 20, 20 mod
                    // 11 = 9, 9 + 2 = 11, 11 mod 10 = 1, so "2" is returned.
                    if (校验码 == 1)
                    {
                        return y_v2.ToString();
                    }
                }

                //返回值
                return "#";
            }
        }
        public class fun求和
        {
            public fun求和(ScriptFunDat fd, LabNode labOp)
            {

            }
            /// <summary>
            /// Splits the value on '、' and adds the parts as doubles; parts that do not parse count
            /// as 0, so "1.5、x、2" gives "3.5".
            /// </summary>
            public string run(string value, int p = 0)
            {
                double 求和;
                string[] s;
                int 碎片扫描位置;
                double txt最小值;

                求和 = 0;
                s = value.Split(new char[] { '、' });

                for (碎片扫描位置 = 0; 碎片扫描位置 < s.Length; 碎片扫描位置++)
                {
                    string 变量 = s[碎片扫描位置];
                    txt最小值 = 0;
                    double.TryParse(变量, out txt最小值);

                    求和 += txt最小值;
                }
                return 求和.ToString();
            }
        }

        /// <summary>
        /// Holds a forcing flag and a formula for row height; isVoid is true while cpu is null.
        /// </summary>
        public class fun自动行高
        {
            public bool isForcibly;
            public expDat cpu;
            public bool isVoid
            {
                get
                {
                    if (cpu == null)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
            }

        }

        /// <summary>
        /// Holds a forcing flag and a formula for column width; isVoid is true while cpu is null.
        /// </summary>
        public class fun自动列宽
        {
            public bool isForcibly;
            public expDat cpu;
            public bool isVoid
            {
                get
                {
                    if (cpu == null)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
            }
        }
        /// <summary>
        /// Holds a forcing flag and a formula for scaling; isVoid is true while cpu is null.
        /// </summary>
        public class fun自动缩放
        {
            public bool isForcibly;
            public expDat cpu;
            public bool isVoid
            {
                get
                {
                    if (cpu == null)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
            }

        }
        /// <summary>
        /// Rounds a numeric value to the number of decimals in the first parameter with
        /// RoundType.四舍五入; non-numeric values pass through unchanged.
        /// </summary>
        public class fun四舍五入
        {
            public valDAT code;
            /// <summary>
            /// A missing parameter, or one that is not integer text, falls back to 2 decimals, so a
            /// formula or label here is not used; parameter "x" rounds to 2 places.
            /// </summary>
            public fun四舍五入(ScriptFunDat fd, LabNode labOp)
            {
                if (fd.par.Count < 1)
                {
                    code = new valDAT("2", labOp);
                    return;
                }

                int n1;
                if (int.TryParse(fd.par[0], out n1))
                {
                    code = new valDAT(fd.par[0], labOp);
                }
                else
                {
                    code = new valDAT("2", labOp);
                }
            }

            public string run(string value, int p = 0)
            {
                int c1;
                double bws;

                if (value == null)
                {
                    return "";
                }
                if (code == null)
                {
                    return value;
                }

                if (double.TryParse(value, out bws))
                {
                    // code only ever holds text that int.TryParse accepted in the constructor, so
                    // this parse reads the same integer.
                    c1 = int.Parse(code.GetP(p));
                    return RoundOp.RoundText(bws, c1, RoundType.四舍五入);
                }

                return value;
            }
        }
        /// <summary>
        /// Same as fun四舍五入, but rounds with RoundType.四舍五入进位; the decimal count again defaults to
        /// 2.
        /// </summary>
        public class fun四舍五入进位
        {
            public valDAT code;
            public string run(string value, int p = 0)
            {
                double bws;
                int c1_zjf;

                if (value == null)
                {
                    return "";
                }
                if (code == null)
                {
                    return value;
                }

                if (double.TryParse(value, out bws))
                {
                    c1_zjf = int.Parse(code.GetP(p));
                    return RoundOp.RoundText(bws, c1_zjf, RoundType.四舍五入进位);
                }
                return value;
            }

            public fun四舍五入进位(ScriptFunDat fd, LabNode labOp)
            {
                if (fd.par.Count < 1)
                {
                    code = new valDAT("2", labOp);
                    return;
                }

                int n1;
                if (int.TryParse(fd.par[0], out n1))
                {
                    code = new valDAT(fd.par[0], labOp);
                }
                else
                {
                    code = new valDAT("2", labOp);
                }
            }
        }

        /// <summary>
        /// Same pattern, rounding with RoundType.直接舍入.
        /// </summary>
        public class fun直接舍入
        {
            public valDAT code;
            public fun直接舍入(ScriptFunDat fd, LabNode labOp)
            {
                if (fd.par.Count < 1)
                {
                    code = new valDAT("2", labOp);
                    return;
                }

                int n1;
                if (int.TryParse(fd.par[0], out n1))
                {
                    code = new valDAT(fd.par[0], labOp);
                }
                else
                {
                    code = new valDAT("2", labOp);
                }
            }
            public string run(string value, int p = 0)
            {
                int c1;
                double b_w_s;

                if (value == null)
                {
                    return "";
                }

                if (code == null)
                {
                    return value;
                }

                if (double.TryParse(value, out b_w_s))
                {
                    c1 = int.Parse(code.GetP(p));
                    return RoundOp.RoundText(b_w_s, c1, RoundType.直接舍入);
                }
                return value;
            }
        }
        /// <summary>
        /// Same pattern, rounding with RoundType.四舍六入.
        /// </summary>
        public class fun四舍六入
        {
            public valDAT code;

            public string run(string value, int p = 0)
            {
                int c1;
                double bws;
                if (value == null)
                {
                    return "";
                }
                if (code == null)
                {
                    return value;
                }

                if (double.TryParse(value, out bws))
                {
                    c1 = int.Parse(code.GetP(p));
                    return RoundOp.RoundText(bws, c1, RoundType.四舍六入);
                }
                return value;
            }
            public fun四舍六入(ScriptFunDat fd, LabNode labOp)
            {
                if (fd.par.Count < 1)
                {
                    code = new valDAT("2", labOp);
                    return;
                }

                int n1;
                if (int.TryParse(fd.par[0], out n1))
                {
                    code = new valDAT(fd.par[0], labOp);
                }
                else
                {
                    code = new valDAT("2", labOp);
                }
            }
        }

        /// <summary>
        /// Same pattern, rounding with RoundType.四舍六入进位.
        /// </summary>
        public class fun四舍六入进位
        {
            public valDAT code;
            public string run(string value, int p = 0)
            {
                int c1;
                double b_w_s;
                if (value == null)
                {
                    return "";
                }

                if (code == null)
                {
                    return value;
                }
                if (double.TryParse(value, out b_w_s))
                {
                    c1 = int.Parse(code.GetP(p));
                    return RoundOp.RoundText(b_w_s, c1, RoundType.四舍六入进位);
                }
                return value;
            }
            public fun四舍六入进位(ScriptFunDat fd, LabNode labOp)
            {
                if (fd.par.Count < 1)
                {
                    code = new valDAT("2", labOp);
                    return;
                }

                int n1;
                if (int.TryParse(fd.par[0], out n1))
                {
                    code = new valDAT(fd.par[0], labOp);
                }
                else
                {
                    code = new valDAT("2", labOp);
                }
            }
        }
        public partial class fun高级替换
        {
            public valDAT a1;
            public valDAT a2;
            /// <summary>
            /// Passed on to TextReOp to say whether the start marker itself is replaced too.
            /// </summary>
            public bool isDelA;
            public bool isDelB;
            public valDAT okValue;
            /// <summary>
            /// Set only when start, end and replacement are all given; otherwise run returns the
            /// value unchanged.
            /// </summary>
            public bool isOK;
            /// <summary>参数：起点（位置或文本）`终点`替换成`是否连起点删`是否连终点删</summary>
            public fun高级替换(ScriptFunDat fd, LabNode labOp)
            {
                if (fd.par.Count >= 3)
                {
                    a1 = new valDAT(fd.par[0], labOp);
                    a2 = new valDAT(fd.par[1], labOp);
                    okValue = new valDAT(fd.par[2], labOp);
                    isOK = true;
                }
                // The delete flags accept "1", "是" or "true" in any case; anything else, or a
                // missing parameter, gives false.
                isDelA = fd.par.Count >= 4 && (fd.par[3] == "1" || fd.par[3] == "是" || fd.par[3].ToLower() == "true");
                isDelB = fd.par.Count >= 5 && (fd.par[4] == "1" || fd.par[4] == "是" || fd.par[4].ToLower() == "true");
            }
            public string run(string value, int p = 0)
            {
                string a;
                string b;
                string k;

                int aa = 0;
                int bb = 0;

                bool u = false;
                bool u2 = false;

                if (isOK == false)
                {
                    return value;
                }

                if (value == null)
                {
                    return "";
                }

                a = a1.GetP(p);
                b = a2.GetP(p);
                k = okValue.GetP(p);

                // Swaps one string-table text for another in the replacement before it is used.
                k = k.Replace(Resources2.StringTable.GetString(41404), Resources2.StringTable.GetString(26520));

                // Integer detection runs before quote stripping, so a quoted "3" is matched as the
                // text 3, not as a position.
                u = int.TryParse(a, out aa);
                u2 = int.TryParse(b, out bb);

                if (a.Length >= 2 && a[0] == '"' && a[a.Length - 1] == '"')
                {
                    a = a.Substring(1, a.Length - 2);
                }
                if (b.Length >= 2 && b[0] == '"' && b[b.Length - 1] == '"')
                {
                    b = b.Substring(1, b.Length - 2);
                }

                // Picks one of four TextReOp helpers: two positions, position then text, text then
                // position, or two texts. In the next two tests == binds tighter than &, so u & u2
                // == false means u && !u2.
                if (u & u2)
                {
                    return CoreSYS.Text.TextReOp.ReplaceRange(value, aa, bb, k, isDelA, isDelB);
                }
                else if (u & u2 == false)
                {
                    return CoreSYS.Text.TextReOp.Num___B(value, aa, b, k, isDelA, isDelB);
                }
                else if (u == false & u2 == true)
                {
                    return CoreSYS.Text.TextReOp.A___Num(value, a, bb, k, isDelA, isDelB);
                }

                return CoreSYS.Text.TextReOp.ReplaceBetween(value, a, b, k, isDelA, isDelB);
            }
            public static List<fun高级替换> Get高级替换(List<ScriptFunDat> fds, LabNode labOp)
            {
                List<fun高级替换> kds = new List<fun高级替换>();
                foreach (var v in fds)
                {
                    kds.Add(new fun高级替换(v, labOp));
                }
                return kds;
            }
        }
        /// <summary>
        /// Extracts the part of the value between a start and an end, each given as a position or
        /// as text; a quoted value is always treated as text.
        /// </summary>
        public class fun高级截取
        {
            public valDAT a1;
            public valDAT a2;
            public valDAT okValue;
            public fun高级截取(ScriptFunDat fd, LabNode labOp)
            {
                if (fd.par.Count >= 2)
                {
                    a1 = new valDAT(fd.par[0], labOp);
                    a2 = new valDAT(fd.par[1], labOp);
                }
            }
            public string run(string value, int p = 0)
            {
                string a;
                string b;
                int aa;
                int bb;

                bool u;
                bool u2;
                string txt;

                if (a1 == null || a2 == null)
                {
                    return value;
                }

                if (value == null)
                {
                    return "";
                }

                a = a1.GetP(p);
                b = a2.GetP(p);

                u = int.TryParse(a, out aa);
                u2 = int.TryParse(b, out bb);

                if (a.Length >= 2 && a[0] == '"' && a[a.Length - 1] == '"')
                {
                    a = a.Substring(1, a.Length - 2);
                }

                if (b.Length >= 2 && b[0] == '"' && b[b.Length - 1] == '"')
                {
                    b = b.Substring(1, b.Length - 2);
                }

                // With two positions the result runs from aa up to but not including bb. A
                // negative end means the end of the text and a negative start means 0. "abcdef"
                // with 1 and 3 gives "bc"; with 2 and -1 it gives "cdef"; a start after the end
                // gives "".
                if (u & u2)
                {
                    if (aa < 0) { aa = 0; }
                    if (bb < 0) { bb = value.Length; }
                    if (aa > value.Length) { aa = value.Length; }
                    if (bb > value.Length) { bb = value.Length; }

                    txt = "";
                    for (int i = aa; i < bb && i < value.Length; i++)
                    {
                        txt += value[i].ToString();
                    }
                    return txt;
                }
                else if (u & u2 == false)
                {
                    return CoreSYS.Text.TextReOp.GetNum_B(value, aa, b, true);
                }
                else if (u == false & u2 == true)
                {
                    return CoreSYS.Text.TextReOp.GetA_Num(value, a, bb, true);
                }

                return CoreSYS.Text.TextReOp.GetA__B_One(value, a, b, true);
            }
        }

        public class fun身份证性别
        {
            public valDAT code;

            /// <summary>
            /// Returns "男" when the 17th character (index 16) is an odd digit, "女" when it is even,
            /// and "" otherwise.
            /// </summary>
            public string run(string value, int p = 0)
            {
                string v;
                char cu;
                int dz;
                if (value == null)
                {
                    return "";
                }

                v = "";
                // First uses the number handed back in v when TextYZ.IdentityCard returns true and
                // v has 18 characters.
                if (CoreSYS.TextYZ.IdentityCard(value, ref v) && v.Length == 18)
                {
                    int 整型 = 0;
                    cu = v[16];
                    if (int.TryParse(cu.ToString(), out 整型))
                    {
                        if (整型 % 2 == 1)
                        {
                            return "男";
                        }
                        return "女";
                    }
                }

                // Otherwise it falls back to the raw value: any 18-character text whose 17th
                // character is a digit still gets a gender.
                if (value.Length == 18)
                {
                    cu = value[16];
                    dz = 0;
                    if (int.TryParse(cu.ToString(), out dz))
                    {
                        if (dz % 2 == 1)
                        {
                            return "男";
                        }
                        return "女";
                    }
                }

                return "";
            }

            public fun身份证性别(ScriptFunDat fd, LabNode labOp)
            {
            }
        }

        public class fun前补位
        {
            public valDAT code;
            public valDAT newCode;
            /// <summary>参数：位数`补位字符（省略时补 0）</summary>
            public fun前补位(ScriptFunDat fd, LabNode labOp)
            {
                if (fd.par.Count >= 1)
                {
                    code = new valDAT(fd.par[0], labOp);
                    newCode = new valDAT(fd.par.Count >= 2 ? fd.par[1] : "", labOp);
                }
            }
            /// <summary>
            /// Left-pads with the first character of the pad text until the length reaches the
            /// count; text already that long is unchanged. "7" with count 3 and pad "0" gives
            /// "007".
            /// </summary>
            public string run(string value, int p = 0)
            {
                string pp;
                int max;
                string zfc;
                int i;
                string zfc2;
                string len;

                if (value == null)
                {
                    return "";
                }

                if (code == null || newCode == null)
                {
                    return value;
                }

                len = code.GetP(p);
                pp = newCode.GetP(p);

                max = 0;

                // A count that is not integer text after label expansion leaves the value
                // unchanged; a count of 0 or below never pads.
                if (int.TryParse(len, out max) == false)
                {
                    return value;
                }

                // An empty pad text becomes a string-table default, and only its first character
                // is used.
                if (pp == "")
                {
                    pp = Resources2.StringTable.GetString(554);
                }

                zfc = value;

                for (i = zfc.Length; i < max; i++)
                {
                    zfc2 = pp[0].ToString();
                    zfc = zfc2 + zfc;
                }

                return zfc;
            }
        }

        public class fun后补位
        {
            public valDAT code;
            public valDAT newCode;
            /// <summary>
            /// Right-pads the same way, with the first pad character appended until the count is
            /// reached; "ab" with count 4 and pad "*" gives "ab**".
            /// </summary>
            public string run(string value, int p = 0)
            {
                string pp;
                int max;
                string zfc;
                int i;
                string len;

                if (value == null)
                {
                    return "";
                }

                if (code == null || newCode == null)
                {
                    return value;
                }

                len = code.GetP(p);
                pp = newCode.GetP(p);

                max = 0;
                if (int.TryParse(len, out max) == false)
                {
                    return value;
                }

                if (pp == "")
                {
                    pp = Resources2.StringTable.GetString(554);
                }

                zfc = value;

                for (i = zfc.Length; i < max; i++)
                {
                    zfc += pp[0];
                }

                return zfc;
            }

            public fun后补位(ScriptFunDat fd, LabNode labOp)
            {
                if (fd.par.Count >= 1)
                {
                    code = new valDAT(fd.par[0], labOp);
                    newCode = new valDAT(fd.par.Count >= 2 ? fd.par[1] : "", labOp);
                }
            }
        }

        public class fun前剔除补位
        {
            public valDAT code;

            /// <summary>
            /// Drops leading repeats of the first character of the parameter; with "0", "00120"
            /// becomes "120" and "000" becomes "".
            /// </summary>
            public string run(string value, int p = 0)
            {
                string cc;
                string b_w_s;
                bool os;
                int i;

                if (value == null)
                {
                    return "";
                }

                if (code == null)
                {
                    return value;
                }

                cc = code.GetP(p);
                if (cc == "")
                {
                    cc = Resources2.StringTable.GetString(554);
                }

                b_w_s = "";
                os = false;

                for (i = 0; i < value.Length; i++)
                {
                    if (os == false)
                    {
                        // Matching leading characters are dropped by doing nothing here. os turns
                        // true at the first other character, and everything after it is copied,
                        // including later matches.
                        if (value[i] == cc[0])
                        {

                        }
                        else
                        {
                            b_w_s += value[i];
                            os = true;
                        }
                    }
                    else
                    {
                        b_w_s = b_w_s + value[i];
                    }
                }

                return b_w_s;
            }

            public fun前剔除补位(ScriptFunDat fd, LabNode labOp)
            {
                if (fd.par.Count >= 1)
                {
                    code = new valDAT(fd.par[0], labOp);
                }
            }
        }

        public class fun后剔除补位
        {
            public valDAT code;
            /// <summary>
            /// Mirror of the leading version, scanning from the end: with "0", "12000" becomes "12"
            /// and "1020" becomes "102".
            /// </summary>
            public string run(string value, int p = 0)
            {
                string zfc;
                string os;
                bool over;
                int i;

                if (value == null)
                {
                    return "";
                }
                if (code == null)
                {
                    return value;
                }

                zfc = code.GetP(p);
                if (zfc == "")
                {
                    zfc = Resources2.StringTable.GetString(554);
                }

                os = "";
                over = false;

                for (i = value.Length - 1; i >= 0; i--)
                {
                    if (over)
                    {
                        os = value[i].ToString() + os;
                    }
                    else
                    if (value[i] != zfc[0])
                    {
                        os = value[i].ToString() + os;
                        over = true;
                        continue;
                    }
                    else
                    {
                        continue;
                    }
                }

                return os;
            }

            public fun后剔除补位(ScriptFunDat fd, LabNode labOp)
            {
                if (fd.par.Count >= 1)
                {
                    code = new valDAT(fd.par[0], labOp);
                }
            }
        }

        /// <summary>
        /// Passes the value and the dictionary name at p to the zdFun given to the constructor.
        /// Without a name parameter or a delegate, the value is returned unchanged.
        /// </summary>
        public class fun字典转换
        {
            public valDAT 字典名;
            public zdFun fun;
            public string run(string value, int p = 0)
            {
                string lx;
                if (value == null)
                {
                    return "";
                }

                if (字典名 == null)
                {
                    return value;
                }

                lx = 字典名.GetP(p);

                if (fun == null)
                {
                    return value;
                }

                return fun(lx, value);
            }
            public fun字典转换(ScriptFunDat fd, LabNode labOp, zdFun fun)
            {
                this.fun = fun;
                if (fd.par.Count >= 1)
                {
                    字典名 = new valDAT(fd.par[0], labOp);
                }
            }
        }
        #endregion

        public partial class ScriptFunDat
        {
            public FunName name;
            public List<string> par;
            public int 参数选中位置;
            public string error;
            public string code;
            public string nameText;

            public bool 是否选中;

            /// <summary>
            /// 一个函数：函数名`参数`参数…（如 四舍五入`2）；未知的函数名记在 error 里
            /// </summary>
            public ScriptFunDat(string text)
            {
                code = text;
                // Splits on backticks only at bracket depth 0, so a nested label such as "[a`b]"
                // stays inside one parameter. Only the name is trimmed, not the parameters.
                List<string> ps = 顶层拆分(text, "`");
                nameText = ps[0].Trim();
                par = ps.Skip(1).ToList();
                // An unknown name keeps the default FunName.方向 set by TextToFunName and fills
                // error; SkyScript raises isError from it.
                if (!TextToFunName(nameText, out name))
                {
                    error = "未知函数：" + nameText;
                }
            }

            /// <summary>
            /// Compares the text with each member's enum name exactly, so extra spaces or other
            /// spellings never match.
            /// </summary>
            public static bool TextToFunName(string txt, out FunName nameEnum)
            {
                nameEnum = FunName.方向;
                foreach (var v in enumOp.EnumToList<FunName>(nameEnum))
                {
                    if (v.ToString() == txt)
                    {
                        nameEnum = v;
                        return true;
                    }
                }
                return false;
            }
        }
    }
}
