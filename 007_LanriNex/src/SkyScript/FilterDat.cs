/*
 * Evaluates a list of filter conditions against a data source and answers whether it is selected.
 * FilterOp.isSel splits the FilterDat entries into AND-groups separated by OR links, runs each
 * entry's left and right scripts through DatLabelOperations.RunScript, and hands the two resulting
 * strings to FilterDat.comput. comput applies the chosen operator through Compare and then the
 * optional negation. Compare reads both strings as numbers and as dates once, up front, and each
 * operator uses the text, number or date view it needs.
 */
using System;
using System.Collections.Generic;
using CoreSYS;
using CoreSYS2;

namespace SkyScript
{
    /// <summary>
    /// 不同的筛选队列
    /// </summary>
    [Serializable]
    public class FilterOp
    {
        /// <summary>
        /// Order matters: each entry's oplink joins it to the entry after it. The list must be
        /// non-null before isSel runs, since the loop reads Filters.Count.
        /// </summary>
        public List<FilterDat> Filters;

        public bool isSel(DatLabelOperations rx)
        {
            //首先将筛选对象拆分为多个连续的OR的集合
            List<FilterDat> t = new List<FilterDat>();
            //结果列表
            List<List<FilterDat>> res = new List<List<FilterDat>>();
            // An entry whose oplink is 或者 closes the current group. For example, A(并且), B(或者),
            // C(并且) gives the groups [A,B] and [C], meaning (A and B) or C.
            for (int i = 0; i < Filters.Count; i++)
            {
                t.Add(Filters[i]);
                //如果是或者
                if (Filters[i].oplink == boolType.或者)
                {
                    res.Add(t);
                    t = new List<FilterDat>();
                }
            }
            //最后一个
            if (t.Count > 0)
            {
                res.Add(t);
            }
            // The result is true as soon as one group passes in full. An empty Filters list yields
            // no groups and so returns false.
            foreach (List<FilterDat> li in res)
            {
                bool allPass = true;
                // Every entry in a group is evaluated, even after one fails, so RunScript runs for
                // each of them.
                foreach (FilterDat fd in li)
                {
                    string left;
                    string right;
                    left = rx.RunScript(fd.left);
                    right = rx.RunScript(fd.right);

                    if (fd.comput(left, right) == false)
                    {
                        allPass = false;
                    }
                }
                if (allPass == true)
                {
                    return true;
                }
            }

            return false;
        }
    }

    /// <summary>
    /// 表示单个的筛选
    /// </summary>
    [Serializable]
    public class FilterDat
    {
        /// <summary>
        /// When set, comput flips the comparison result, except for the 无效 operator.
        /// </summary>
        public bool 是否取反;

        /// <summary>
        /// Script text, not a final value: isSel passes it through RunScript before comparing.
        /// </summary>
        public string left;

        public opChar opchar;

        public string right;

        /// <summary>
        /// Links this entry to the next one in FilterOp.Filters. With 或者, a new AND-group starts
        /// after this entry.
        /// </summary>
        public boolType oplink;

        /// <summary>
        /// Defaults give an un-negated equality test of two empty strings, joined by 并且.
        /// </summary>
        public FilterDat()
        {
            是否取反 = false;
            left = "";
            opchar = opChar.等于;
            right = "";
            oplink = boolType.并且;
        }

        /// <summary>
        /// 去除了前后中括号的数值
        /// </summary>
        public string leftName
        {
            get
            {
                if (leftIsZD)
                {
                    // Drops the first and last characters, so "[x]" becomes "x".
                    return left.Substring(1, left.Length - 2);
                }
                return left;
            }
        }

        /// <summary>
        /// 去除了前后中括号的数值
        /// </summary>
        public string rightName
        {
            get
            {
                if (IsBracketed(right) == true)
                {
                    return right.Substring(1, right.Length - 2);
                }
                return right;
            }
        }

        /// <summary>
        /// 判断的方法是，长度大于2并且左右为中括号
        /// </summary>
        public static bool IsBracketed(string z)
        {
            if (z == null || z == "")
            {
                return false;
            }
            //  如果长度大于2而且是以[开头，以]结尾
            if (z.Length > 2 && z[0] == '[' && z[z.Length - 1] == ']')
            {
                return true;
            }
            return false;
        }

        public bool leftIsZD
        {
            get
            {
                return IsBracketed(left);
            }
        }

        public bool rightIsZD
        {
            get
            {
                return IsBracketed(right);
            }
        }

        /// <summary>
        /// The arguments are the evaluated strings, not the raw left and right fields, which they
        /// shadow.
        /// </summary>
        public bool comput(string left = "", string right = "")
        {
            bool result;
            result = Compare(left, right);
            // 无效 is excluded so that it stays true whether or not negation is set.
            if (是否取反 && opchar != opChar.无效)
            {
                result = !result;
            }
            return result;
        }

        private bool Compare(string a = "", string b = "")
        {
            // 无效 means no condition: it always passes.
            if (opchar == opChar.无效)
            {
                return true;
            }
            double c;
            double d;
            // Both parses happen before the switch, so every operator shares the same c, d and
            // flags. DateTime.TryParse and double.TryParse follow the current culture.
            bool leftIsNumber = double.TryParse(a, out c);
            bool rightIsNumber = double.TryParse(b, out d);
            bool bothNumbers = leftIsNumber & rightIsNumber;
            DateTime aa;
            DateTime bb;
            bool leftIsDate = DateTime.TryParse(a, out aa);
            bool rightIsDate = DateTime.TryParse(b, out bb);
            bool bothDates = leftIsDate & rightIsDate;
            Time t1 = null;
            Time t2 = null;
            // t1 and t2 remain null unless both sides parse as dates. Every later use is guarded
            // by bothDates.
            if (bothDates == true)
            {
                t1 = new Time(aa);
                t2 = new Time(bb);
            }
            switch (opchar)
            {
                case opChar.等于:
                    {
                        return 相等();
                    }

                case opChar.不等于:
                    {
                        // The opposite of 等于: the text, the number and the time all differ.
                        return !相等();
                    }

                case opChar.大于:
                    {
                        // Numbers are tried first and dates second. If both sides are plain text,
                        // the result is false rather than a string ordering.
                        if (bothNumbers == true && c > d)
                        {
                            return true;
                        }
                        if (bothDates == true && t1 > t2)
                        {
                            return true;
                        }
                        return false;
                    }

                case opChar.小于:
                    {
                        if (bothNumbers == true && c < d)
                        {
                            return true;
                        }
                        if (bothDates == true && t1 < t2)
                        {
                            return true;
                        }
                        return false;
                    }

                case opChar.包含:
                    {
                        if (a.IndexOf(b) != -1)
                        {
                            return true;
                        }
                        return false;
                    }

                case opChar.不包含:
                    {
                        if (a.IndexOf(b) == -1)
                        {
                            return true;
                        }
                        return false;
                    }

                case opChar.开头包含:
                    {
                        // The length check keeps Substring from throwing. For example, a="abcd"
                        // and b="ab" compares "ab" with "ab", so the result is true.
                        if (a.Length >= b.Length && a.Substring(0, b.Length) == b)
                        {
                            return true;
                        }
                        return false;
                    }

                case opChar.结尾包含:
                    {
                        // Takes the last b.Length characters of a. For example, a="file.txt" and
                        // b=".txt" gives Substring(4,4)=".txt".
                        if (b.Length <= a.Length && a.Substring(a.Length - b.Length, b.Length) == b)
                        {
                            return true;
                        }
                        return false;
                    }

                case opChar.是小数:
                    {
                        // Any double-parsable text passes, including integers such as "3".
                        return leftIsNumber;
                    }

                case opChar.是整数:
                    {
                        // Only whole numbers within int range pass, so "3.0" fails here even
                        // though 是小数 accepts it.
                        if (int.TryParse(a, out int i))
                        {
                            return true;
                        }
                        return false;
                    }

                case opChar.是质数:
                    {
                        // Negative and non-integer text fails uint.TryParse and so returns false.
                        if (uint.TryParse(a, out uint num))
                        {
                            return BoxSelector.PrimeNum((int)num);
                        }
                        return false;
                    }

                case opChar.是字母:
                    {
                        return BoxSelector.isABC(a);
                    }

                case opChar.是汉字:
                    {
                        return BoxSelector.isHZ(a);
                    }

                case opChar.是二代身份证:
                    {
                        return CoreSYS.TextYZ.IdentityCard18(a);
                    }

                case opChar.是一代身份证:
                    {
                        return CoreSYS.TextYZ.IdentityCard15(a);
                    }

                case opChar.字符长度小于:
                    {
                        // b serves only for its character count, not as a number. For example,
                        // a="abc" and b="12345" gives 3 < 5, which is true, while b="5" has length
                        // 1.
                        if (a.Length < b.Length)
                        {
                            return true;
                        }
                        return false;
                    }

                case opChar.字符长度大于:
                    {
                        if (a.Length > b.Length)
                        {
                            return true;
                        }
                        return false;
                    }

                case opChar.字符长度等于:
                    {
                        if (a.Length == b.Length)
                        {
                            return true;
                        }
                        return false;
                    }

                case opChar.是偶数:
                    {
                        if (leftIsNumber == false)
                        {
                            return false;
                        }
                        // Uses the double value, so "4.0" counts as even, while "2.5" is neither
                        // even nor odd.
                        if (c % 2 == 0)
                        {
                            return true;
                        }
                        return false;
                    }

                case opChar.是奇数:
                    {
                        if (leftIsNumber == false)
                        {
                            return false;
                        }
                        // Math.Abs handles negative values: -3 % 2 is -1, whose absolute value is
                        // 1, so -3 counts as odd.
                        if (Math.Abs(c % 2) == 1)
                        {
                            return true;
                        }
                        return false;
                    }
            }
            // Any operator without a case above fails.
            return false;

            // A local function, so it sees a, b, c, d, t1 and t2 from the enclosing Compare. 等于
            // and 不等于 both rely on it.
            bool 相等()
            {
                if (a == b)
                {
                    return true;
                }
                // A tolerance of 1e-12 lets differently written numbers match. For example, "1"
                // and "1.0" differ as text but both parse to 1.
                if (bothNumbers == true && Math.Abs(c - d) < 1e-12)
                {
                    return true;
                }
                if (bothDates == true && t1 == t2)
                {
                    return true;
                }
                return false;
            }
        }
    }
}
