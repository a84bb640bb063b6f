/*
 * A code-to-name dictionary. BaseDir is one entry: a code, a display name and optional extra
 * fields. BaseList keeps these entries in order, plus a list of alternate dictionary names. Its
 * constructors build entries from parallel arrays or from delimited text lines. A name containing
 * '、' is split into one entry per synonym, followed by one entry holding the whole string. Most
 * lookups scan Entries in order and return the first match, so insertion order decides which code
 * wins when names overlap.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace CoreSYS
{
    /// <summary>
    /// Only the text constructor fills BMname, 字段类型 and 字段长度; the array constructor sets just Code
    /// and Name.
    /// </summary>
    [Serializable]
    public class BaseDir
    {
        public string Code;
        public string Name;
        public string BMname;
        public string defValue;
        public string IsBt;
        public string 字段类型;
        public string 字段长度;

        public override string ToString()
        {
            // For example, Code "102" and Name "是" give "102-是".
            return $"{Code}-{Name}";
        }
    }

    /// <summary>
    ///     通用词典类，例如 是/否
    /// </summary>
    [Serializable]
    public class BaseList
    {
        /// <summary>
        ///     词典名
        /// </summary>
        public string name;

        /// <summary>
        ///     词典的集合 （代码，名称）
        /// </summary>
        public List<BaseDir> Entries;

        /// <summary>
        /// 帮助字典-易忘词典名称，比如厂家名称等。如果字典包含名称，则返回TRUE
        /// </summary>
        public List<string> helpZDnames;

        /// <summary>
        /// Builds a new list on each get, in entry order. A code repeats once per entry, so a
        /// synonym line contributes it several times.
        /// </summary>
        public List<string> Codes
        {
            get
            {
                var a = new List<string>();
                foreach (var c in Entries) a.Add(c.Code);
                return a;
            }
        }

        /// <summary>
        /// Like Codes, a fresh list on each get; editing it does not change Entries.
        /// </summary>
        public List<string> Names
        {
            get
            {
                var a = new List<string>();
                foreach (var c in Entries) a.Add(c.Name);
                return a;
            }
        }

        /// <summary>
        /// Exact, case-sensitive comparison against every alternate name; false when none have been
        /// added.
        /// </summary>
        public bool MatchesAlternateName(string name)
        {
            foreach (var b in helpZDnames)
            {
                if (name == b) return true;
            }

            return false;
        }

        /// <summary>
        /// 增加易忘词典名称
        /// </summary>
        /// <param name="name">easy forget name</param>
        public void AddZD(params string[] name)
        {
            // Appends as given, without removing duplicates.
            helpZDnames.AddRange(name);
        }


        /// <summary>
        /// 构造一个名为""的BaseList
        /// </summary>
        public BaseList()
        {
            name = "";

            Entries = new List<BaseDir>();
            helpZDnames = new List<string>();
        }

        /// <summary>
        /// name辞典构造器
        /// </summary>
        /// <param name="name">辞典名称</param>
        /// <param name="names">名称名称集合</param>
        /// <param name="values">含代码集合</param>
        public BaseList(string name, string[] names, string[] values)
        {
            this.name = name;
            Entries = new List<BaseDir>();
            helpZDnames = new List<string>();
            // Pairs names[i] with values[i]. Extra names beyond values.Length are skipped, and
            // extra values are never read.
            for (var i = 0; i < names.Length; i++)
            {
                if (i >= values.Length) continue;
                // For example, names ["1"] and values ["是、对"] give (1,是), (1,对) and then (1,是、对).
                var r = values[i].Split('、').ToList();
                foreach (var s in r)
                {
                    var add = new BaseDir { Code = names[i], Name = s };
                    Entries.Add(add);
                }

                // The full string is added after the synonyms so an exact lookup on the whole
                // value also finds the code.
                if (r.Count > 1)
                    Entries.Add(new BaseDir { Code = names[i], Name = values[i] });
            }
        }

        /// <summary>
        /// 构造一个以此名称和字符串值的辞典
        /// </summary>
        /// <param name="name">辞典名</param>
        /// <param name="str">辞典字符串集合，推荐\n结束</param>
        /// <param name="fgf">分隔符，默认是\t</param>
        public BaseList(string name, string str, string fgf = "\t")
        {
            this.name = name;
            Entries = new List<BaseDir>();
            helpZDnames = new List<string>();
            // Blank lines that survive this replacement still split into fewer than two fields and
            // are skipped below.
            str = str.Replace("\n\n", "\n");
            string[] strs = str.Split('\n');
            for (var i = 0; i < strs.Length; i++)
            {
                // The separator is turned into a backtick before splitting, so a literal backtick
                // in a line also splits fields.
                var s = strs[i].Trim(' ').Replace(fgf, "`").Split('`');

                // A line needs at least a code and a name, and the code must not be empty.
                if (s.Length < 2) continue;
                if (s[0] == "") continue;

                var vv = s[1].Split('、');
                foreach (var v in vv)
                {
                    var add = new BaseDir { Code = s[0], Name = v };
                    // With exactly three fields the third is BMname. With more, the order is type,
                    // length, then BMname. For example, "A\t名\tint\t10\tX" sets 字段类型 int, 字段长度 10
                    // and BMname X.
                    if (s.Length == 3)
                    {
                        add.BMname = s[2];
                        Entries.Add(add);
                        continue;
                    }

                    if (s.Length > 2) add.字段类型 = s[2];
                    if (s.Length > 3) add.字段长度 = s[3];
                    if (s.Length > 4) add.BMname = s[4];
                    Entries.Add(add);
                }

                // This combined entry gets no extra fields, unlike the per-synonym entries.
                if (vv.Length > 1)
                {
                    var b = new BaseDir { Code = s[0], Name = s[1] };
                    Entries.Add(b);
                }
            }
        }

        /// <summary>
        ///     返回代码匹配的中文名称
        /// </summary>
        /// <param name="Code"></param>
        /// <returns>中文名称，如102返回是，103返回否，如没有则返回空</returns>
        public string CodeToName(string Code)
        {
            // Exact string match first. Only the part before the first '、' is returned, so the
            // combined entry "是、对" yields "是".
            foreach (var b in Entries)
                if (b.Code == Code)
                {
                    return b.Name.Split('、')[0];
                }

            // Numeric fallback when no exact match exists: both sides are parsed as integers, so
            // "0102" finds code "102".
            foreach (var b in Entries)
            {
                var intCode = 0;

                if (!int.TryParse(b.Code, out intCode))
                    continue;
                var intCode2 = 0;
                if (!int.TryParse(Code, out intCode2))
                    continue;
                if (intCode != intCode2)
                    continue;
                return b.Name.Split('、')[0];
            }

            return "";
        }

        /// <summary>
        /// 返回代码匹配的名称，并去除指定字符；没有则返回原代码
        /// </summary>
        /// <param name="Code">如果没有则返回原Code</param>
        /// <param name="res">需要替换的字符</param>
        /// <returns></returns>
        public string CodeToNameAndRe(string Code, params string[] res)
        {
            // Exact code match only. Each string in res is removed in turn from the full, unsplit
            // name.
            foreach (var b in Entries)
                if (b.Code == Code)
                {
                    var n = b.Name;
                    foreach (var re in res) n = n.Replace(re, "");

                    return n;
                }

            // An unmatched code is echoed back unchanged rather than mapped to "".
            return Code;
        }

        /// <summary>
        /// 返回中文名称匹配的代码，如是，返回102；否，返回103；没有则默认
        /// 默认情况是第1个
        /// </summary>
        /// <param name="name">名称</param>
        /// <param name="isDef">false,则=""</param>
        /// <returns></returns>
        public string NameToCode(string name, bool isDef = true)
        {
            //第一次精确匹配
            foreach (var b in Entries)
                if (b.Name == name)
                    return b.Code;

            //第二次模糊匹配
            foreach (var b in Entries)
                if (b.Name.Contains(name))
                    return b.Code;

            //没有就默认第一个
            if (isDef && Entries.Count > 0) return Entries[0].Code;

            // Reached only when neither pass matched and either isDef is false or Entries is
            // empty. The substring pass returns the code of the first name containing the
            // argument, so an empty argument matches the first entry.
            return "";
        }

        /// <summary>
        /// 返回中文名称匹配的代码，如是，返回102；否，返回103；没有则默认
        /// 默认情况是第1个
        /// </summary>
        /// <param name="name">名称</param>
        /// <param name="DefCode">默认代码</param>
        /// <returns></returns>
        public string NameToCode(string name, string DefCode)
        {
            //第一次精确匹配
            foreach (var b in Entries)
                if (b.Name == name)
                    return b.Code;

            //第二次模糊匹配
            foreach (var b in Entries)
                if (b.Name.Contains(name))
                    return b.Code;

            // Same two passes as the overload above, but an unmatched name gives the caller's
            // default instead of the first entry.
            return DefCode;
        }

        /// <summary>
        /// 返回连接名称匹配的代码，如是，返回102；没有则返回""
        /// </summary>
        /// <param name="name">模糊搜索名称ID</param>
        /// <returns>匹配代码</returns>
        public string NameFindCode(string name)
        {
            //第一次查找
            foreach (var b in Entries)
                if (b.Name.IndexOf(name) != -1)
                    return b.Code;

            //第二次模糊匹配
            foreach (var b in Entries)
                if (b.Name.Contains(name))
                    return b.Code;

            // The first pass uses culture-sensitive IndexOf and the second ordinal Contains, so
            // the second only finds what the first comparison missed.
            return "";
        }

        /// <summary>
        /// Collects the code of every entry whose name contains the argument. For entries (1,是),
        /// (1,对), (1,是、对), searching "是" gives ["1","1"].
        /// </summary>
        public List<string> NameFindCodes(string name)
        {
            var Codes = new List<string>();
            foreach (var b in Entries)
                if (b.Name.IndexOf(name) != -1) Codes.Add(b.Code);
            return Codes;
        }
    }
}
