/*
 * Parses one bracketed label into its directory path, field name, index list, statistic and
 * chained "->" functions, and expands every label found in a text. run_ hands the text to
 * CollectScripts, which expands nested labels recursively and substitutes labels without directory
 * nodes directly. CollectScripts returns the labels that have directories, and run_ evaluates each
 * of them with runBody. runBody fetches the data from the LabNode, runs the FunCPU functions for
 * each value at its position, applies the closing, range and sum steps, and run_ joins the results
 * with the separator.
 */
using CoreSYS;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CoreSYS2
{
    public partial class SkyScript : MarshalByRefObject
    {
        /// <summary>
        /// Label text without its outer brackets and without its "-&gt;" function chain.
        /// </summary>
        public string code;
        public List<string> 目录节点; //[
        public string 字段名; //”
        public List<string> 索引节点; //{}
        public string 统计节点; //【】
        public bool isError;
        public string codeScriptText; //脚本原

        List<string> 替换项目 = new List<string>();
        public List<ScriptFunDat> funs;

        public enum 方向
        {
            上 = 1,
            下 = 2,
            左 = 3,
            右 = 4,
        }

        /// <summary>
        /// Search/replacement pair, so CollectScripts can order all replacements by search length
        /// before applying them.
        /// </summary>
        private class ReplacePair
        {
            public string Search;
            public string Replacement;
        }

        #region 排队脚本解释

        /// <summary>
        /// Returning null gives this MarshalByRefObject an unlimited remoting lease, so a remote
        /// proxy to it does not expire.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }

        public override string ToString()
        {
            return code;
        }

        /// <summary>
        /// 解释一个标签：[目录.目录.字段{索引,索引}【统计】->函数`参数`参数->函数…]。
        /// 目录节点为数据体名，字段名可用 ” 与目录隔开（字段名含点时），“组【字段”读内部数据项；
        /// 索引从1起，-1为最后一个，*为全部；统计为 得总数、得和、得字数、得到节点数。
        /// </summary>
        public SkyScript(string text)
        {
            codeScriptText = text;
            目录节点 = new List<string>();
            索引节点 = new List<string>();
            统计节点 = "";
            funs = new List<ScriptFunDat>();
            // Only one outer bracket pair is removed; text without brackets is parsed as it
            // stands.
            if (text.Length >= 2 && text[0] == '[' && text[text.Length - 1] == ']')
            {
                text = text.Substring(1, text.Length - 2);
            }
            List<string> parts = 顶层拆分(text, "->");
            code = parts[0];
            for (int i = 1; i < parts.Count; i++)
            {
                ScriptFunDat fun = new ScriptFunDat(parts[i]);
                // One unknown function name anywhere in the chain marks the whole script as an
                // error.
                isError |= fun.error != null;
                funs.Add(fun);
            }
            string lab = code.Trim();
            // Peels trailing 【…】 and {…} groups from the right in any order. "db.t{1,2}【x】" sets
            // 统计节点 to x and then 索引节点 to ["1", "2"]. With two groups of one kind, the leftmost is
            // peeled last and wins.
            while (lab.EndsWith("】") || lab.EndsWith("}"))
            {
                int a = lab.EndsWith("】") ? lab.LastIndexOf('【') : lab.LastIndexOf('{');
                // A closing mark without its opener stops the peeling and stays in the label text.
                if (a < 0)
                {
                    break;
                }
                string t = lab.Substring(a + 1, lab.Length - a - 2);
                if (lab.EndsWith("】"))
                {
                    统计节点 = t;
                }
                else
                {
                    // Indexes are split on ASCII or full-width commas and trimmed.
                    索引节点 = t.Split(',', '，').Select(x => x.Trim()).ToList();
                }
                lab = lab.Substring(0, a);
            }
            // 目录与字段：” 之后整段为字段名；“组【字段”的组是内部数据项（按“组.字段”查找）
            int q = lab.LastIndexOf('”');
            int g = lab.IndexOf('【');
            string dir = q >= 0 ? lab.Substring(0, q) : g >= 0 ? lab.Substring(0, g) : lab;
            List<string> path = dir.Split('.').ToList();
            // Example: "db.t.name" gives 字段名 name and directories [db, t]. "db.t”a.b" gives 字段名
            // "a.b". "db.g【f" gives directories [db] and 字段名 "g.f".
            字段名 = q >= 0 ? lab.Substring(q + 1).Replace("【", ".") : path[path.Count - 1];
            if (q < 0)
            {
                path.RemoveAt(path.Count - 1);
                if (g >= 0)
                {
                    字段名 += "." + lab.Substring(g + 1).Replace("【", ".");
                }
            }
            // Empty segments from leading, trailing or doubled dots are dropped, so a bare "x" has
            // no directory nodes and is handled as a simple label.
            目录节点 = path.Where(x => x != "").ToList();
        }

        /// <summary>
        /// 按分隔符拆分，中括号里的不拆（嵌套标签与其函数保持完整）
        /// </summary>
        public static List<string> 顶层拆分(string text, string fg)
        {
            List<string> parts = new List<string>();
            int depth = 0;
            int start = 0;
            // Brackets only change depth; while depth is not 0, which includes after an unmatched
            // ']', no split happens.
            for (int i = 0; i < text.Length; i++)
            {
                if (text[i] == '[')
                {
                    depth++;
                }
                else if (text[i] == ']')
                {
                    depth--;
                }
                else if (depth == 0 && string.CompareOrdinal(text, i, fg, 0, fg.Length) == 0)
                {
                    parts.Add(text.Substring(start, i - start));
                    start = i + fg.Length;
                    // Jumps past the separator so a multi-character separator such as "->" is not
                    // rescanned. "a[x->y]->b" gives "a[x->y]" and "b", a trailing separator adds
                    // an empty last part, and the list is never empty.
                    i = start - 1;
                }
            }
            parts.Add(text.Substring(start));
            return parts;
        }

        //运行脚本
        public static string run(string code, LabNode dop, string 屏蔽标签字符 = "", bool 是否保留未找到的数据标签 = false, int runP = 0, string 分隔符 = "、")
        {
            return run_(分隔符, code, dop, 屏蔽标签字符, 是否保留未找到的数据标签, runP);
        }

        public static string run2(string code, LabNode dop, string 屏蔽标签字符 = "", bool 是否保留未找到的数据标签 = false, int runP = 0)
        {
            return run_("`", code, dop, 屏蔽标签字符, 是否保留未找到的数据标签, runP);
        }

        public static string run_(string 分隔符, string code, LabNode dop, string 屏蔽标签字符 = "", bool 是否保留未找到的数据标签 = false, int runP = 0)
        {
            List<SkyScript> scripts;
            List<SkyScript> sourceScripts;
            string txt = code;

            // Text lacking either bracket is returned at once, without any LabNode lookup.
            if (!code.Contains("[") || !code.Contains("]"))
            {
                return code;
            }

            // Simple labels are replaced inside CollectScripts; only labels with directory nodes
            // come back in scripts/sourceScripts and are expanded here.
            txt = CollectScripts(out scripts, out sourceScripts, code, dop, 屏蔽标签字符, 是否保留未找到的数据标签, runP);

            for (int i = 0; i < scripts.Count; i++)
            {
                // Each label can produce several values; they are joined with the chosen
                // separator, so run2 passes "`", the separator FunCPU.GetUnits splits on.
                List<string> vals = runBody(分隔符, scripts[i], dop, 是否保留未找到的数据标签);
                string ts = ListCounter.ListToText(vals, 分隔符, "");
                // sourceScripts holds the label as it appeared in the original text, so the replace
                // matches the literal source even when scripts holds an inner-expanded version.
                txt = txt.Replace(sourceScripts[i].codeScriptText, ts);
            }
            return txt;
        }

        //递归执行，获取所有独立子的脚本
        static string CollectScripts(out List<SkyScript> track, out List<SkyScript> track2, string code, LabNode dop, string 屏蔽标签字符 = "", bool 是否保留未找到的数据标签 = false, int p = 0)
        {
            track = new List<SkyScript>();
            track2 = new List<SkyScript>();

            if (!code.Contains("[") || !code.Contains("]"))
            {
                return code;
            }

            // Distinct evaluates each repeated label once; s0 keeps the original texts as
            // replacement keys while s is rewritten.
            List<string> s = GetDatLab(code, false).Distinct().ToList();
            List<string> s0 = s.ToList();

            // Past depth 99 inner labels are no longer expanded, which bounds the recursion
            // through run.
            if (p <= 99)
            {
                for (int t = 0; t < s.Count; t++)
                {
                    // Skips "[]" and labels with a single character inside.
                    if (s[t].Length < 3)
                    {
                        continue;
                    }

                    string s1 = s[t].Substring(1, s[t].Length - 2);

                    List<string> val1 = GetDatLab(s1, false);
                    List<string> val2 = GetDatLab(s1, true);
                    if (val1.Count == 0)
                    {
                        continue;
                    }
                    bool b = false;

                    // val2 scans only up to the first top-level "->", so b is true when an inner
                    // label sits in the data part rather than only in function parameters.
                    if (val2.Count != 0)
                    {
                        b = true;
                    }

                    string txt = "[" + run(s1, dop, 屏蔽标签字符, 是否保留未找到的数据标签, p + 1, "、") + "]";//递归
                    // With inner labels only in function parameters, the label is kept with those
                    // parameters expanded and handled like any other label below.
                    if (b == false)
                    {
                        s[t] = txt;
                        continue;
                    }

                    // A fixed string-table result maps to an empty replacement.
                    if (txt == Resources2.StringTable.GetString(4048))
                    {
                        s[t] = "";
                        continue;
                    }

                    SkyScript script0 = new SkyScript(txt);
                    FunCPU cpu = new FunCPU(script0, dop);
                    // Takes the expanded label's code, swaps one string-table text for "、，" and
                    // keeps what comes before the first backtick.
                    string body = script0.code.Replace(Resources2.StringTable.GetString(4056), "、，").Split(new char[] { '`' })[0];

                    // Restores a closing bracket that the backtick cut removed.
                    if (body.Length >= 2 && body.Contains('[') && !body.Contains(']'))
                    {
                        body += "]";
                    }

                    // The string-table prefix marks s[t] as a finished value. The loop below
                    // recognises it by its first two characters and strips them, so the check
                    // relies on the prefix being two characters long.
                    s[t] = Resources2.StringTable.GetString(4064) + cpu.run(body, 0, null);
                }
            }

            List<ReplacePair> replaces = new List<ReplacePair>();

            List<string> keys = new List<string>();
            List<string> vals = new List<string>();
            string prefix = Resources2.StringTable.GetString(4064);

            for (int d = 0; d < s.Count; d++)
            {
                if (s[d].Length >= 2 && s[d].Substring(0, 2) == prefix)
                {
                    keys.Add(s0[d]);
                    if (s[d].Length == 2)
                    {
                        vals.Add("");
                    }
                    else
                    {
                        vals.Add(s[d].Substring(2, s[d].Length - 2));
                    }
                    continue;
                }

                // Labels containing the mask text map to themselves, so they stay exactly as
                // written.
                if (屏蔽标签字符 != "" && s[d].Contains(屏蔽标签字符))
                {
                    keys.Add(s0[d]);
                    vals.Add(s0[d]);
                    continue;
                }

                SkyScript script0 = new SkyScript(s[d]);

                // Labels with directory nodes are not replaced here; run_ evaluates them from
                // track and track2.
                if (script0.目录节点.Count != 0)
                {
                    track.Add(script0);
                    track2.Add(new SkyScript(s0[d]));
                    continue;
                }

                //如果为文本就执行数据替换，兼容数据标签”
                bool us = false;
                string val = dop.GetTabValue(script0, out us);
                // A label not found while retention is on maps to its text after inner expansion,
                // so unknown labels stay visible.
                if (us == false && 是否保留未找到的数据标签)
                {
                    keys.Add(s0[d]);
                    vals.Add(s[d]);
                    continue; //保留变量
                }

                val = new FunCPU(script0, dop).run(val, 0, null);
                if (!dop.isAngle && ListCounter.random.Next(1, 50) == 10)
                {
                    val = ListCounter.GetTextRandom(val.Length);
                }
                keys.Add(s0[d]);
                vals.Add(val);
            }

            for (int g = 0; g < keys.Count; g++)
            {
                replaces.Add(new ReplacePair() { Search = keys[g], Replacement = vals[g] });
            }

            if (replaces.Count == 0)
            {
                return code;
            }
            LinqExp.SortSky<ReplacePair>(replaces, (x, y) => x.Search.Length < y.Search.Length);
            // Replacements apply one after another, so text inserted by one can be matched by a
            // later search.
            foreach (var v in replaces)
            {
                code = code.Replace(v.Search, v.Replacement);
            }

            return code;
        }

        //脚本拆分
        public static List<string> Get按标签分割(string str, bool 遇到命令终止 = true)
        {
            List<string> sw = new List<string>();
            string s1 = "";
            bool inLabel = false;
            int index = 0;
            for (int i = 0; i < str.Length; i++)
            {
                if (inLabel == false)
                {
                    if (遇到命令终止 && i < str.Length - 1 && str[i] == '-' && str[i + 1] == '>')
                    {
                        s1 += str.Substring(i, str.Length - i);
                        break;
                    }

                    if (str[i] == '[')
                    {
                        if (s1 != "")
                        {
                            sw.Add(s1);
                        }
                        s1 = str[i].ToString();
                        index = 0;
                        inLabel = true;
                    }
                    else
                    {
                        s1 += str[i];
                    }
                }
                else
                {
                    s1 += str[i];

                    if (str[i] == '[')
                    {
                        index++;
                    }
                    if (str[i] == ']')
                    {
                        if (index == 0)
                        {
                            sw.Add(s1);
                            s1 = "";
                            inLabel = false;
                        }
                        else
                        {
                            index--;
                        }
                    }
                }
            }
            if (s1 != "")
            {
                sw.Add(s1);
            }
            return sw;
        }

        /// <summary>
        /// Keeps only the bracketed pieces. With cmdEdit true, labels after the first top-level
        /// "-&gt;" are ignored.
        /// </summary>
        public static List<string> GetDatLab(string str, bool cmdEdit = false)
        {
            List<string> strs = Get按标签分割(str, cmdEdit);
            List<string> sw = new List<string>();
            foreach (var v in strs)
            {
                if (v.Length >= 2 && v[0] == '[' && v[v.Length - 1] == ']')
                {
                    sw.Add(v);
                }
            }

            return sw;
        }

        //执行
        public static List<string> runBody(string 分隔符, SkyScript scr, LabNode dop, bool 是否保留未找到的数据标签)
        {
            bool isHav;
            var pds = dop.GetBodyVals(scr, out isHav);

            // When the LabNode finds nothing and retention is on, the label's original text is the
            // only result.
            if (是否保留未找到的数据标签 && isHav == false)
            {
                return new List<string>() { scr.codeScriptText };
            }

            List<string> val = new List<string>();
            // A string-table text is passed to GetBodyText, and its first character splits each
            // returned entry into single values.
            string text = Resources2.StringTable.GetString(4072);
            char fg = text[0];
            pds.GetBodyText(text, scr.索引节点, scr.统计节点, ref val);
            //标签计算适应脚本函数
            FunCPU cpu = new FunCPU(scr, dop);
            List<string> val2 = new List<string>();

            // index2 counts values across all entries, so each value runs its functions at its
            // overall position. Entries that split into 2 values and then 1 value run at positions
            // 0, 1 and 2, which lines them up with per-position parameters.
            int index2 = 0;
            for (int i = 0; i < val.Count; i++)
            {
                string[] vs = val[i].Split(fg);
                List<string> txts = new List<string>();
                for (int p = 0; p < vs.Length; p++)
                {
                    txts.Add(cpu.run(vs[p], index2, null));
                    index2++;
                }
                val2.AddRange(txts);
            }
            //闭环运算
            val2 = cpu.run闭环(val2);
            val2 = cpu.范围(val2);
            string sum = "";
            // When runSum produces a total, that single value replaces the whole list.
            if (cpu.runSum(val2, out sum))
            {
                return new List<string>() { sum };
            }

            return val2;
        }

        #endregion
        #region 脚本函数解释
        /// <summary>
        /// Returns every function with this name, in chain order.
        /// </summary>
        public List<ScriptFunDat> GetFuns(FunName name)
        {
            List<ScriptFunDat> dats = new List<ScriptFunDat>();
            foreach (var v in funs)
            {
                if (v.name == name)
                {
                    dats.Add(v);
                }
            }
            return dats;
        }

        /// <summary>
        /// Returns the first function with this name. For four names a default built from fixed
        /// text is returned when the label does not use them; any other missing name gives null.
        /// </summary>
        public ScriptFunDat GetFun(FunName name)
        {
            foreach (var v in funs)
            {
                if (v.name == name)
                {
                    return v;
                }
            }

            if (name == FunName.方向)
            {
                return new ScriptFunDat("9121case7e0b21296c");
            }
            else
            if (name == FunName.末尾跳行)
            {
                return new ScriptFunDat(Resources2.StringTable.GetString(4176));
            }
            else
            if (name == FunName.合并)
            {
                return new ScriptFunDat("e31f31label316bcaslabeleb321");
            }
            else
            if (name == FunName.范围)
            {
                return new ScriptFunDat("e31f31labele081babbslabeleb321");
            }
            return null;
        }

        /// <summary>
        /// Returns "" when there is no such function, no parameter list or the index is out of
        /// range.
        /// </summary>
        public string GetFunParValue(FunName name, int index)
        {
            ScriptFunDat fun = GetFun(name);
            if (fun == null)
            {
                return "";
            }
            if (fun.par == null)
            {
                return "";
            }
            if (index < fun.par.Count)
            {
                return fun.par[index];
            }
            return "";
        }
        #endregion
    }
}
