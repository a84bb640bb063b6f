/*
 * Models a tree of string values walked by an index path to pull out values or simple statistics,
 * and adds a serializable name/value record. BodyLabs nodes keep their own strings in dats and
 * their children in next. GetBodyText uses one index entry per level and recurses into the chosen
 * children. Results go into a list the caller owns, and a statistic command is applied through
 * 搜索统计 where the walk stops.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Runtime.Serialization.Formatters.Binary;
using CoreSYS;

namespace CoreSYS2
{
    public class BodyLabs
    {
        /// <summary>
        /// Values stored at this node; when null the node adds nothing.
        /// </summary>
        public List<string> dats;
        /// <summary>
        /// Child nodes; null marks a leaf, which changes how GetBodyText reads a numeric index
        /// entry.
        /// </summary>
        public List<BodyLabs> next;
        public string name;

        /// <summary>
        /// Depth-first: a node's own dats come before its children's, in list order, all appended
        /// to the same list.
        /// </summary>
        private void 获取所有值(ref List<string> a)
        {
            if (dats != null)
            {
                a.AddRange(dats);
            }
            if (next != null)
            {
                foreach (var item in next)
                {
                    item.获取所有值(ref a);
                }
            }
        }
        /// <summary>
        /// A fresh list is built on every read, so each access walks the whole subtree again.
        /// </summary>
        public List<string> allValues
        {
            get
            {
                List<string> a = new List<string>(); ;
                获取所有值(ref a);
                return a;
            }
        }
        /// <summary>
        /// Counts 1..n, gives the count, sums (unparsable entries count as 0) or gives each entry's
        /// length. Any other command, empty included, returns b itself. For b = ["2", "x", "3.5"]
        /// with 得和 the result is ["5.5"].
        /// </summary>
        private List<string> 搜索统计(string a, List<string> b)
        {
            List<string> c = new List<string>();
            if (a == "得到节点数")
            {
                for (int val = 0; val < b.Count; val++)
                {
                    c.Add((val + 1) + "");
                }
                return c;
            }
            else if (a == "得总数")
            {
                c.Add(b.Count + "");
                return c;
            }
            else if (a == "得和")
            {
                double X = 0;
                for (int q = 0; q < b.Count; q++)
                {
                    double y = 0;
                    double.TryParse(b[q], out y);
                    X += y;
                }
                c.Add(X + "");
                return c;
            }
            else if (a == "得字数")
            {
                for (int z = 0; z < b.Count; z++)
                {
                    c.Add(b[z].Length + "");
                }
                return c;
            }
            return b;
        }
        /// <summary>
        /// Standalone counterpart of 搜索统计 with its own command strings; 求字符数 yields one total
        /// length rather than one length per entry.
        /// </summary>
        public List<string> 计算总统计(string cmd, List<string> str)
        {
            List<string> b = new List<string>();
            if (cmd == "得节点数")
            {
                for (int val = 0; val < str.Count; val++)
                {
                    b.Add((val + 1) + "");
                }
                return b;
            }
            else if (cmd == "得总数")
            {
                b.Add(str.Count + "");
                return b;
            }
            else if (cmd == "求和")
            {
                double X = 0;
                for (int q = 0; q < str.Count; q++)
                {
                    double y = 0;
                    double.TryParse(str[q], out y);
                    X += y;
                }
                b.Add(X + "");
                return b;
            }
            else if (cmd == "求字符数")
            {
                int X = 0;
                for (int z = 0; z < str.Count; z++)
                {
                    X += str[z].Length;
                }
                b.Add(X + "");
                return b;
            }
            return str;
        }
        /// <summary>
        /// index is never modified; each recursion gets a copy without its first entry.
        /// </summary>
        public void GetBodyText(string 分隔符, List<string> index, string 统计节点, ref List<string> oks)
        {
            if (index.Count == 0)
            {
                // With no command, the subtree's values go through ListCounter.ListToText into one
                // string, which 搜索统计 returns unchanged.
                if (统计节点 != "")
                {
                    oks.AddRange(搜索统计(统计节点, allValues));
                }
                else
                {
                    string aa = ListCounter.ListToText(allValues, 分隔符, "");
                    oks.AddRange(搜索统计(统计节点, new List<string> { aa }));
                }
            }
            else
            {
                string a = index[0];
                // On an inner node, * fans out to every child with the rest of the path and skips
                // this node's own dats; on a leaf it yields all values.
                if (a == "*")
                {
                    if (next == null)
                    {
                        oks.AddRange(搜索统计(统计节点, allValues));
                    }
                    else
                    {
                        List<string> b = index.ToList();
                        b.RemoveAt(0);
                        foreach (var item in next)
                        {
                            item.GetBodyText(分隔符, b, 统计节点, ref oks);
                        }
                    }
                }
                else
                {
                    if (next != null)
                    {
                        int aa = 0;
                        int.TryParse(a, out aa);
                        // A non-numeric entry and 0 both parse to 0 and end the walk with the
                        // whole subtree as one string.
                        if (aa == 0)
                        {
                            string ffff = ListCounter.ListToText(allValues, 分隔符, "");
                            oks.AddRange(搜索统计(统计节点, new List<string> { ffff }));
                            return;
                        }
                        List<string> b = index.ToList();
                        b.RemoveAt(0);
                        // After the last entry picks a child, * is added so that child returns all
                        // its values.
                        if (b.Count == 0)
                        {
                            b.Add("*");
                        }
                        // Positions are 1-based and negative ones count from the end: with 3
                        // children, 2 picks next[1] and -1 picks next[2], while 4 or -4 add
                        // nothing.
                        if (aa < 0)
                        {
                            aa = next.Count + aa;
                        }
                        else
                        {
                            aa -= 1;
                        }

                        if (aa >= 0 && aa < next.Count)
                        {
                            next[aa].GetBodyText(分隔符, b, 统计节点, ref oks);
                        }
                        else
                        {
                            return;
                        }
                    }
                    else
                    {
                        int age = 0;
                        int.TryParse(a, out age);
                        if (age == 0)
                        {
                            string ffff = ListCounter.ListToText(allValues, 分隔符, "");
                            oks.AddRange(搜索统计(统计节点, new List<string> { ffff }));
                            return;
                        }
                        // On a leaf the number picks one item of dats directly, without the
                        // statistic command, and further path entries are ignored.
                        if (dats != null)
                        {
                            if (age < 0)
                            {
                                age = dats.Count + age;
                            }
                            else
                            {
                                age -= 1;
                            }

                            if (age >= 0 && age < dats.Count)
                            {
                                oks.Add(dats[age]);
                            }
                        }
                    }
                }
            }

        }
    }
    /// <summary>
    /// Serializable name/value record; the parameterless constructor leaves every field at its
    /// default.
    /// </summary>
    [Serializable]
    public class DatLab
    {
        public string name;
        public string value;
        public string defValue;
        public bool isVer;

        public DatLab()
        {

        }
        /// <summary>
        /// Name and value separated by a tab.
        /// </summary>
        public override string ToString()
        {
            return this.name + "	" + this.value;
        }
        /// <summary>
        /// isVer takes the optional third argument, false when omitted; defValue is left unset.
        /// </summary>
        public DatLab(string name, string value, bool 是否属于自动生成字段 = false)
        {
            this.name = name;
            this.value = value;
            this.isVer = 是否属于自动生成字段;
        }

    }
}
