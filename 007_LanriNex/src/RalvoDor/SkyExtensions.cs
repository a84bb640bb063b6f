/*
 * Collects extension helpers for a WinForms layer: tolerant conversion of any object's text to
 * numbers and dates, fixed-format date strings, delegate-driven filtering, de-duplication,
 * grouping and sorting of lists, character-class and range extraction from strings, rounding, and
 * validation of text input that raises a bubble on a control when a check fails. Each method that
 * returns a list builds a new one and leaves its input list unchanged. Overloads choose how items
 * are matched: by a caller delegate's result through object.Equals, by a two-item predicate, or by
 * ToString text. The sort overloads share one ranking cascade of whole numbers, then decimals,
 * then dates rewritten by NormalizeDateText, then invariant string order. Range cutting, rounding,
 * character tests and bubbles are handed to TextReOp, RoundOp, BoxSelector and UiHelper.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using CoreSYS;
using CoreSYS.Text;

namespace RalvoDor
{
    /// <summary>
    /// SKYUI的常用方法
    /// </summary>
    public static partial class SkyExtensions
    {
        /// <summary>
        /// Predicate used by sx筛选; returning true keeps the item.
        /// </summary>
        public delegate bool 删选条件<T>(T 对象);
        /// <summary>
        /// Key selector returning object. sc删除重复, fz分组, the keyed sort overloads and ToText all use
        /// it. Keys of value types come back boxed, which is why matching goes through
        /// object.Equals rather than ==.
        /// </summary>
        public delegate object 一参数<T>(T 对象);
        /// <summary>
        /// Two-item predicate whose meaning depends on the caller. fz分组 treats true as "same
        /// group", with the group's first item as the first argument. px排序 treats true as "the
        /// first argument must come after the second".
        /// </summary>
        public delegate bool 二参数<T>(T 对象1, T 对象2);
        /// <summary>
        /// Test applied by sfcl是否成立_double to the parsed value; false rejects the input and raises
        /// the bubble.
        /// </summary>
        public delegate bool doubleFun(double 值);
        /// <summary>
        /// Same role as doubleFun, for sfcl是否成立_int.
        /// </summary>
        public delegate bool intFun(int 值);

        #region 数据转换等
        /// <summary>
        /// 将指定的OBJ转换为INT型数据，如无法处理，则返回0
        /// </summary>
        public static int toInt(this object 文本, out bool 是否成功)
        {
            // Parses as double first so that decimal text such as "3.9" is accepted; the cast at
            // the return then truncates toward zero, giving 3, and "-3.9" gives -3. 文本 must not be
            // null, because ToString is called on it.
            double output = 0;
            if (!double.TryParse(文本.ToString(), out output))
            {
                是否成功 = false;
            }
            else
            {
                是否成功 = true;
            }
            // A failed TryParse leaves output at 0, so unparsable text returns 0 with 是否成功 false.
            return (int)output;
        }
        public static int toInt(this object 文本)
        {
            // Discards the success flag, so a returned 0 cannot tell "0" from unparsable text; use
            // the out overload when that matters.
            bool 是否成功 = false;
            return 文本.toInt(out 是否成功);
        }
        /// <summary>
        /// 将指定的OBJ转换为DOUBLE型数据，如无法处理，则返回0
        /// </summary>
        public static double toDouble(this object 文本, out bool 是否成功)
        {
            // Same parse as toInt but without truncation; double.TryParse follows the current
            // culture, so the accepted decimal separator depends on the machine's settings.
            double output = 0;
            if (!double.TryParse(文本.ToString(), out output))
            {
                是否成功 = false;
            }
            else
            {
                是否成功 = true;
            }
            return output;
        }
        public static double toDouble(this object 文本)
        {
            bool 是否成功 = false;
            return 文本.toDouble(out 是否成功);
        }
        /// <summary>
        /// 将指定的OBJ转换为时间型数据，如无法处理，则返回最小时间
        /// </summary>
        public static DateTime toTime(this object 文本, out bool 是否成功)
        {
            DateTime output;
            // TryParse sets output to DateTime.MinValue on failure, and that is the value returned
            // then.
            是否成功 = DateTime.TryParse(文本.ToString(), out output);
            return output;
        }
        public static DateTime toTime(this object 文本)
        {
            bool 是否成功;
            return 文本.toTime(out 是否成功);
        }
        /// <summary>
        /// 过滤汉字
        /// </summary>
        private static string NormalizeDateText(string a)
        {
            // Trims trailing characters until the last one passes ListCounter.isInt or a single
            // character remains, so trailing unit marks such as 日 or 秒 are dropped before the
            // replacements below; text ending in "3日" is cut back to "3" if isInt accepts "3".
            while (a.Length > 1)
            {
                char last = a[a.Length - 1];
                if (ListCounter.isInt(last.ToString()))
                {
                    break;
                }
                a = a.Substring(0, a.Length - 1);
            }
            // Turns Chinese date and time units into separators DateTime.TryParse can read: Y年M月D日
            // becomes Y-M-D and H时M分S秒 becomes H:M:S, and any 日 or 秒 left inside the text is
            // removed.
            a = a.Replace("年", "-");
            a = a.Replace("月", "-");
            a = a.Replace("日", "");
            a = a.Replace("时", ":");
            a = a.Replace("分", ":");
            a = a.Replace("秒", "");
            // Dots become hyphens so Y.M.D also parses as a date; this would alter decimal text
            // too, but the sort comparers try both numeric parses before calling this method.
            a = a.Replace(".", "-");
            return a;
        }
        #endregion
        #region 日期操作等
        /// <summary>
        /// #取日期时分秒
        /// </summary>
        public static string get时分秒(this DateTime time)
        {
            // D2 pads each field to two digits, so 9 hours 5 minutes 7 seconds gives 09:05:07 in
            // 24-hour form.
            return string.Format("{0}:{1}:{2}"
                , time.Hour.ToString("D2")
                , time.Minute.ToString("D2")
                , time.Second.ToString("D2"));
        }
        /// <summary>
        /// 取日期年月日
        /// </summary>
        public static string get年月日(this DateTime time)
        {
            // D4 pads the year to four digits and D2 pads month and day, so the text always has
            // the yyyy-MM-dd shape regardless of culture.
            return string.Format("{0}-{1}-{2}"
                , time.Year.ToString("D4")
                , time.Month.ToString("D2")
                , time.Day.ToString("D2"));
        }
        /// <summary>
        /// 取日期年月日
        /// </summary>
        public static string get年月日2(this DateTime time)
        {
            return string.Format("{0}/{1}/{2}"
                , time.Year.ToString("D4")
                , time.Month.ToString("D2")
                , time.Day.ToString("D2"));
        }
        /// <summary>
        /// 取日期年月日时分秒
        /// </summary>
        public static string get年月日时分秒(this DateTime time)
        {
            return time.get年月日() + " " + time.get时分秒();
        }
        /// <summary>
        /// 取日期年月日时分秒
        /// </summary>
        public static string get年月日时分秒文件名(this DateTime time)
        {
            // Colons are swapped for hyphens because Windows file names cannot contain ':'; the
            // result looks like yyyy-MM-dd HH-mm-ss.
            return time.get年月日() + " " + time.get时分秒().Replace(":" , "-");
        }
        /// <summary>
        /// 取日期年月日时分秒
        /// </summary>
        public static string get年月日时分秒2(this DateTime time)
        {
            return time.get年月日2() + " " + time.get时分秒();
        }
        /// <summary>
        /// 取日期中的星期部分
        /// </summary>
        public static int get星期几(this DateTime time)
        {
            int week = (int)time.DayOfWeek;
            // DayOfWeek numbers Sunday as 0; mapping it to 7 gives Monday 1 through Sunday 7.
            if (week == 0)
            {
                week = 7;
            }
            return week;
        }
        /// <summary>
        /// 取日期中的所在月份的天数
        /// </summary>
        public static int get本月天数(this DateTime time)
        {
            // DaysInMonth accounts for leap years, so February gives 28 or 29.
            return DateTime.DaysInMonth(time.Year, time.Month);
        }
        /// <summary>
        /// 取指定日期月份的第一天
        /// </summary>
        public static DateTime get取月初(this DateTime time)
        {
            return new DateTime(time.Year, time.Month, 1);
        }
        /// <summary>
        /// 取指定日期月份的最后一天
        /// </summary>
        public static DateTime get取月末(this DateTime time)
        {
            // Combines the last day from get本月天数 with 23:59:59 and zero milliseconds, so a time
            // later within that final second still compares greater than this value; the input's
            // Kind is not carried into the new DateTime.
            return new DateTime(time.Year, time.Month, time.get本月天数(), 23, 59, 59); ;
        }
        #endregion
        #region 筛选、排序等
        /// <summary>
        /// 筛选，用条件筛选出LIST中的，符合条件的项，返回一个LIST
        /// </summary>
        public static List<T> sx筛选<T>(this List<T> dats, 删选条件<T> 筛选条件)
        {
            // Accepted items keep their original order; an empty input returns an empty list.
            List<T> dats2 = new List<T>();
            foreach (var item in dats)
            {
                if (筛选条件(item))
                {
                    dats2.Add(item);
                }
            }
            return dats2;
        }
        /// <summary>
        /// 函数型返回结果，不改变原有LIST
        /// </summary>
        public static List<T> sc删除重复<T>(this List<T> dats, 一参数<T> 重复内容)
        {
            // Keeps the first item seen for each key; objs holds the keys already kept, in step
            // with dats2.
            List<T> dats2 = new List<T>();
            List<object> objs = new List<object>();
            for (int i = 0; i < dats.Count; i++)
            {
                var item = dats[i];
                // The key delegate runs once per item, and each key is checked linearly against
                // every kept key, so the cost grows with items times distinct keys.
                var a = 重复内容(item);
                bool aaa = true;
                foreach (var item2 in objs)
                {
                    // A null key from the key delegate matches only another null key.
                    if (object.Equals(a, item2))
                    {
                        aaa = false;
                        break;
                    }
                }
                // Only a key not yet seen adds both the item and its key, so later duplicates are
                // skipped; keys 1, 2, 1 keep the first and second items.
                if (aaa)
                {
                    dats2.Add(dats[i]);
                    objs.Add(a);
                }
            }
            return dats2;
        }
        /// <summary>
        /// 函数型返回结果，不改变原有LIST
        /// </summary>
        public static List<T> sc删除重复<T>(this T[] dats)
        {
            // ToList copies the array, and the List<T> overload that matches by ToString text does
            // the work.
            return sc删除重复(dats.ToList());
        }
        /// <summary>
        /// 函数型返回结果，不改变原有LIST
        /// </summary>
        public static List<T> sc删除重复<T>(this T[] dats, 一参数<T> 重复内容)
        {
            // Copies the array and hands it to the keyed List<T> overload, so the array itself is
            // untouched.
            return sc删除重复(dats.ToList(), 重复内容);
        }

        /// <summary>
        /// 函数型返回结果，不改变原有LIST
        /// </summary>
        public static List<T> sc删除重复<T>(this List<T> dats)
        {
            // Matches items by their ToString text instead of Equals, so in a List<object> holding
            // the number 1 and the string "1" the second is dropped; a null item throws when
            // ToString is called on it.
            List<T> dats2 = new List<T>();
            for (int i = 0; i < dats.Count; i++)
            {
                T obj = dats[i];
                // Scans every item kept so far for each input item, so the work grows with the
                // square of the list length.
                var aaa = dats2.Where((t) => t.ToString() == obj.ToString()).ToList();
                if (aaa.Count() == 0)
                {
                    dats2.Add(obj);
                }
            }
            return dats2;
        }
        /// <summary>
        /// 分组函数
        /// </summary>
        public static List<List<T>> fz分组<T>(this List<T> list, 二参数<T> fun)
        {
            // Each group is a list whose first element is the item that opened it. Groups appear
            // in the order their first items appear in the input, and an empty input gives no
            // groups.
            List<List<T>> kk = new List<List<T>>();
            for (int i = 0; i < list.Count; i++)
            {
                bool has = true;
                for (int j = 0; j < kk.Count; j++)
                {
                    // A new item is tested only against each group's first item, and the first
                    // group that matches takes it; with fun testing for the same last digit,
                    // inputs 1, 2, 11 give groups [1, 11] and [2].
                    if (fun(kk[j][0], list[i]))
                    {
                        has = false;
                        kk[j].Add(list[i]);
                        break;
                    }
                }
                if (has)
                {
                    kk.Add(new List<T>() { list[i] });
                }
            }
            return kk;
        }
        /// <summary>
        /// 分组函数
        /// </summary>
        public static List<List<T>> fz分组<T>(this List<T> list, 一参数<T> fun)
        {
            List<List<T>> kk = new List<List<T>>();
            for (int i = 0; i < list.Count; i++)
            {
                bool has = true;
                for (int j = 0; j < kk.Count; j++)
                {
                    // The key of the group's first item is recomputed on every comparison, so fun
                    // may run many times per item and should have no side effects; keys are
                    // compared by object.Equals.
                    if (object.Equals(fun(kk[j][0]), fun(list[i])))
                    {
                        has = false;
                        kk[j].Add(list[i]);
                        break;
                    }
                }
                if (has)
                {
                    kk.Add(new List<T>() { list[i] });
                }
            }
            return kk;
        }
        /// <summary>
        /// 分组函数
        /// </summary>
        public static List<List<T>> fz分组<T>(this List<T> list)
        {
            List<List<T>> kk = new List<List<T>>();
            for (int i = 0; i < list.Count; i++)
            {
                bool has = true;
                for (int j = 0; j < kk.Count; j++)
                {
                    // Groups by ToString text, so the integer 5 and the string "5" in a
                    // List<object> land in one group, and a null item throws.
                    if (kk[j][0].ToString() == list[i].ToString())
                    {
                        has = false;
                        kk[j].Add(list[i]);
                        break;
                    }
                }
                if (has)
                {
                    kk.Add(new List<T>() { list[i] });
                }
            }
            return kk;
        }

        /// <summary>
        /// 希尔排序法
        /// </summary>
        public static List<T> px排序<T>(this List<T> ok, 二参数<T> function)
        {
            // Works on a copy, so the caller's list keeps its order; lists of zero or one item
            // come back as an unchanged copy.
            List<T> sor = ok.ToList();
            if (sor.Count <= 1)
            {
                return sor;
            }
            // Gaps halve from Count/2 down to 1; Count 5 gives gaps 2 then 1. The final gap-1 pass
            // is a plain insertion sort over every element, so the result is fully ordered as long
            // as function is a consistent ordering.
            for (int i = sor.Count / 2; i > 0; i /= 2)
            {
                // j moves in steps of i, so every j and every k below are multiples of i; that
                // guarantees k reaches exactly 0 when the held element has to travel all the way
                // to the front.
                for (int j = i; j < sor.Count; j += i)
                {
                    T ss = sor[j];
                    int k;
                    for (k = j - i; k >= 0; k = k - i)
                    {
                        // True means sor[k] must come after the held element ss, so sor[k] is
                        // shifted up one gap. For ascending numbers, pass (x, y) => x > y.
                        if (function(sor[k], ss))
                        {
                            sor[k + i] = sor[k];
                            // At index 0 nothing is left to compare, so ss is written into the
                            // front slot; without this the held element would be lost after the
                            // last shift.
                            if (k == 0)
                            {
                                sor[k] = ss;
                                break;
                            }
                        }
                        else
                        {
                            // The first element that need not move after ss marks the spot, and ss
                            // is placed one gap above it; when function returns false for equal
                            // items, ties stop the shift here.
                            sor[k + i] = ss;
                            break;
                        }
                    }
                }
            }
            return sor;
        }
        /// <summary>
        /// 函数型返回结果，不改变原有LIST
        /// </summary>
        public static List<T> sx升序<T>(this List<T> ok, 一参数<T> 排序内容)
        {
            List<T> sor = ok.ToList();
            // Each comparison turns both keys to text and tries, in order, whole numbers,
            // decimals, dates and finally invariant string order, and a stage decides only when
            // both keys pass it. The delegate handed to SortSky returns true when a's key ranks
            // above b's.
            sor.SortSky((a, b) =>
            {
                //如果都为数字 比较
                object aaa = 排序内容(a);
                object aaa2 = 排序内容(b);
                string a数字 = aaa.ToString();
                string b数字 = aaa2.ToString();
                long a的整数, b的整数;
                // Integer text compares by value, so "10" ranks above "9" even though text order
                // would put "10" first. A null key throws at the ToString calls above.
                if (long.TryParse(a数字, out a的整数) && long.TryParse(b数字, out b的整数))
                {
                    return a的整数 > b的整数;
                }
                //非纯数字
                double a的小数, b的小数;
                // Reached when either side is not a whole number: "1.5" against "1.25" gives 1.5 >
                // 1.25, true. "10" against "abc" falls through because both sides must parse.
                if (double.TryParse(a数字, out a的小数) && double.TryParse(b数字, out b的小数))
                {
                    return a的小数 > b的小数;
                }
                //时间
                DateTime a的时间, b的时间;
                // Both keys go through NormalizeDateText first, so dates written with Chinese
                // units compare by time value.
                if (DateTime.TryParse(NormalizeDateText(a数字), out a的时间) && DateTime.TryParse(NormalizeDateText(b数字), out b的时间))
                {
                    // Unlike the numeric stages, equal times return true here.
                    return DateTime.Compare(a的时间, b的时间) >= 0;
                }
                //汉字比较:
                int a拼音 = string.Compare(a数字, b数字, StringComparison.InvariantCulture);
                int b拼音 = string.Compare(b数字, a数字, StringComparison.InvariantCulture);

                return a拼音 > b拼音;
            });
            return sor;
        }
        /// <summary>
        /// 函数型返回结果，不改变原有LIST
        /// </summary>
        public static List<T> jx降序<T>(this List<T> ok, 一参数<T> 排序内容)
        {
            List<T> sor = ok.ToList();
            // Unlike the keyed sx升序, lists of zero or one item return before SortSky is called.
            if (sor.Count <= 1)
            {
                return sor;
            }
            // The lambda names its parameters (b, a), so the body, identical to sx升序's, compares
            // the second argument's key against the first's; the result is the mirror of the
            // ascending comparer.
            sor.SortSky((b, a) =>
            {
                //如果都为数字 比较
                object aaa = 排序内容(a);
                object aaa2 = 排序内容(b);
                string a数字 = aaa.ToString();
                string b数字 = aaa2.ToString();
                long a的整数, b的整数;
                if (long.TryParse(a数字, out a的整数) && long.TryParse(b数字, out b的整数))
                {
                    return a的整数 > b的整数;
                }
                //非纯数字
                double a的小数, b的小数;
                if (double.TryParse(a数字, out a的小数) && double.TryParse(b数字, out b的小数))
                {
                    return a的小数 > b的小数;
                }
                //时间
                DateTime a的时间, b的时间;
                if (DateTime.TryParse(NormalizeDateText(a数字), out a的时间) && DateTime.TryParse(NormalizeDateText(b数字), out b的时间))
                {
                    return DateTime.Compare(a的时间, b的时间) >= 0;
                }
                //汉字比较:
                int a拼音 = string.Compare(a数字, b数字, StringComparison.InvariantCulture);
                int b拼音 = string.Compare(b数字, a数字, StringComparison.InvariantCulture);

                return a拼音 > b拼音;
            });
            return sor;
        }

        /// <summary>
        /// 函数型返回结果，不改变原有LIST
        /// </summary>
        public static List<T> sx升序<T>(this List<T> ok)
        {
            List<T> sor = ok.ToList();
            // Same cascade as the keyed sx升序, with each item's own ToString as the key, so null
            // items throw.
            sor.SortSky((a, b) =>
            {
                //如果都为数字 比较
                string a数字 = a.ToString();
                string b数字 = b.ToString();
                long a的整数, b的整数;
                if (long.TryParse(a数字, out a的整数) && long.TryParse(b数字, out b的整数))
                {
                    return a的整数 > b的整数;
                }
                //非纯数字
                double a的小数, b的小数;
                if (double.TryParse(a数字, out a的小数) && double.TryParse(b数字, out b的小数))
                {
                    return a的小数 > b的小数;
                }
                //时间
                DateTime a的时间, b的时间;
                if (DateTime.TryParse(NormalizeDateText(a数字), out a的时间) && DateTime.TryParse(NormalizeDateText(b数字), out b的时间))
                {
                    return DateTime.Compare(a的时间, b的时间) >= 0;
                }
                //汉字比较:
                int a拼音 = string.Compare(a数字, b数字, StringComparison.InvariantCulture);
                int b拼音 = string.Compare(b数字, a数字, StringComparison.InvariantCulture);
                return a拼音 > b拼音;
            });
            return sor;
        }
        /// <summary>
        /// 函数型返回结果，不改变原有LIST
        /// </summary>
        public static List<T> jx降序<T>(this List<T> ok)
        {
            List<T> sor = ok.ToList();
            if (sor.Count <= 1)
            {
                return sor;
            }
            // Parameters are again swapped to (b, a), mirroring the unkeyed ascending comparer.
            sor.SortSky((b, a) =>
            {
                //如果都为数字 比较
                string a数字 = a.ToString();
                string b数字 = b.ToString();
                long a的整数, b的整数;
                if (long.TryParse(a数字, out a的整数) && long.TryParse(b数字, out b的整数))
                {
                    return a的整数 > b的整数;
                }
                //非纯数字
                double a的小数, b的小数;
                if (double.TryParse(a数字, out a的小数) && double.TryParse(b数字, out b的小数))
                {
                    return a的小数 > b的小数;
                }
                //时间
                DateTime a的时间, b的时间;
                if (DateTime.TryParse(NormalizeDateText(a数字), out a的时间) && DateTime.TryParse(NormalizeDateText(b数字), out b的时间))
                {
                    return DateTime.Compare(a的时间, b的时间) >= 0;
                }
                //汉字比较:
                int a拼音 = string.Compare(a数字, b数字, StringComparison.InvariantCulture);
                int b拼音 = string.Compare(b数字, a数字, StringComparison.InvariantCulture);
                return a拼音 > b拼音;
            });
            return sor;
        }
        /// <summary>
        /// 根据已有的名称，取一个新的名称
        /// </summary>
        public static string qwy取唯一名称<T>(string 名称, List<T> objs)
        {
            // Matching uses each object's ToString, so any item whose text equals the name counts
            // as taken.
            if (objs.Where(t => t.ToString() == 名称).Count() == 0)
            {
                return 名称;
            }
            // Appends 1, 2, 3 and so on until a free name turns up; with items "A" and "A1"
            // present, "A" yields "A2". The suffix starts at 1, so "A0" is never produced.
            for (int i = 1; ; i++)
            {
                string aaa = 名称 + i.ToString();
                if (objs.Where(t => t.ToString() == aaa).Count() == 0)
                {
                    return aaa;
                }
            }
        }
        #endregion
        #region 集合与LIST，类型转换等
        /// <summary>
        /// 将指定的LIST用分隔符连接成一个文本
        /// </summary>
        public static string ToText<T>(this List<T> ok, string 分隔符)
        {
            // The separator goes between items only, so [1, 2, 3] with "," gives "1,2,3" and an
            // empty list gives "". Each step builds a new string, so the cost grows with the
            // square of the total length.
            string text = "";
            for (int i = 0; i < ok.Count; i++)
            {
                text = text + ok[i].ToString();
                if (i != ok.Count - 1)
                {
                    text = text + 分隔符;
                }
            }
            return text;
        }
        /// <summary>
        /// 将指定的LIST用分隔符连接成一个文本
        /// </summary>
        public static string ToText<T>(this List<T> ok, 一参数<T> 如何转换为文本, string 分隔符)
        {
            string text = "";
            for (int i = 0; i < ok.Count; i++)
            {
                // ToString is called on the converter's result, so a converter returning null
                // throws.
                text = text + 如何转换为文本(ok[i]).ToString();
                if (i != ok.Count - 1)
                {
                    text = text + 分隔符;
                }
            }
            return text;
        }
        /// <summary>
        /// LIST类型互相转换
        /// </summary>
        public static List<object> ToObjectList<T>(this List<T> dats)
        {
            List<object> dats2 = new List<object>();
            foreach (var item in dats)
            {
                // Value types are boxed as they are added.
                dats2.Add(item);
            }
            return dats2;
        }
        /// <summary>
        /// LIST类型互相转换
        /// </summary>
        public static List<T> ToTypeList<T>(this List<object> dats)
        {
            List<T> dats2 = new List<T>();
            foreach (var item in dats)
            {
                // Items that are not T are skipped without error, and null items fail the is test,
                // so the result can be shorter than the input.
                if (item is T)
                {
                    dats2.Add((T)item);
                }
            }
            return dats2;
        }
        #endregion
        #region 常用文本操作
        /// <summary>
        /// 分割函数 
        /// </summary>
        public static List<string> fg分割(this string 欲切割的文本, string 用于切割的文本)
        {
            // The separator is first replaced with a backtick, and the text is then split on
            // backticks, so a backtick already in the text also splits it. An empty separator
            // makes Replace throw ArgumentException.
            string newText = 欲切割的文本.Replace(用于切割的文本, "`");
            // Empty pieces are kept: "a,,b" split on "," gives "a", "", "b", and text without the
            // separator gives a one-item list.
            return newText.Split('`').ToList();
        }

        /// <summary>
        /// fg取数字部分，按顺序取出文本中的数字字符，如：TAB001，返回001
        /// </summary>
        public static string fg取数字部分(this string txt)
        {
            string aaa = "";
            bool begin = true;
            for (int i = 0; i < txt.Length; i++)
            {
                // Characters accepted by BoxSelector.isNum are appended in order and all others
                // are dropped, so separate runs join with nothing between them; if isNum accepts
                // only digits, "a1b23" gives "123".
                if (BoxSelector.isNum(txt[i]))
                {
                    begin = true;
                    aaa = aaa + txt[i];
                }
                else
                {
                    if (begin)
                    {
                        aaa = aaa + "";
                    }
                    begin = false;
                }
            }
            return aaa;
        }
        /// <summary>
        /// fg取非数字部分，按顺序取出文本中的非数字字符，如：TAB001，返回TAB
        /// </summary>
        public static string fg取非数字部分(this string txt)
        {
            string aaa = "";
            bool has = true;
            for (int i = 0; i < txt.Length; i++)
            {
                // The inverse of fg取数字部分: characters rejected by isNum are kept in order, so under
                // the same assumption "a1b23c" gives "abc".
                if (BoxSelector.isNum(txt[i]))
                {
                    if (has)
                    {
                        aaa = aaa + "";
                    }
                    has = false;
                }
                else
                {
                    aaa = aaa + txt[i];
                    has = true;
                }
            }
            return aaa;
        }
        /// <summary>
        /// fg前字后数分割，将文本中第一个数字开始与非数字部分分割开，返回包括数字的部分
        /// </summary>
        public static void fg前字后数分割(this string txt, out string 文字, out string 数字)
        {
            文字 = "";
            数字 = "";
            for (int i = 0; i < txt.Length; i++)
            {
                // Every numeric character goes to 数字. Once 数字 is non-empty, later non-numeric
                // characters go there too, so "AB12C3" splits into "AB" and "12C3".
                if (BoxSelector.isNum(txt[i]))
                {
                    数字 = 数字 + txt[i];
                    continue;
                }
                // Only characters before the first numeric one reach 文字; text with no numeric
                // character leaves 数字 empty and 文字 equal to the whole text.
                if (数字 == "")
                {
                    文字 = 文字 + txt[i];
                    continue;
                }
                数字 = 数字 + txt[i];
            }
        }
        /// <summary>
        /// fg取字母部分，如：001a1b2c3d，返回abcd
        /// </summary>
        public static string fg取字母部分(this string txt)
        {
            string aaa = "";
            bool begin = true;
            for (int i = 0; i < txt.Length; i++)
            {
                // Keeps characters accepted by BoxSelector.isABC, in order, and drops the rest.
                if (BoxSelector.isABC(txt[i]))
                {
                    begin = true;
                    aaa = aaa + txt[i];
                }
                else
                {
                    if (begin)
                    {
                        aaa = aaa + "";
                    }
                    begin = false;
                }
            }
            return aaa;
        }
        /// <summary>
        /// fg取汉字部分，如：0121aa中国人678，返回中国人
        /// </summary>
        public static string fg取汉字部分(this string txt)
        {
            string aaa = "";
            bool begin = true;
            for (int i = 0; i < txt.Length; i++)
            {
                // Keeps characters accepted by BoxSelector.isHZ, in order; text with none gives
                // "".
                if (BoxSelector.isHZ(txt[i]))
                {
                    begin = true;
                    aaa = aaa + txt[i];
                }
                else
                {
                    if (begin)
                    {
                        aaa = aaa + "";
                    }
                    begin = false;
                }
            }
            return aaa;
        }
        /// <summary>
        /// 在一段文本中，截取开始文本与结束文本之间的字符区间，返回区间内的字符
        /// </summary>
        public static string jq区间截取(this string 欲截取的文本, string 开始文本, string 结束文本)
        {
            // The jq区间截取 overloads differ only in whether start and end are text markers or int
            // positions, so the argument types choose which TextReOp method runs: (s, 3, "x") goes
            // to GetNum_B and (s, "x", 3) to GetA_Num.
            return CoreSYS.Text.TextReOp.GetA__B_One(欲截取的文本, 开始文本, 结束文本, true);

        }
        /// <summary>
        /// 在一段文本中，截取开始文本与结束文本之间的字符区间，返回区间内的字符
        /// </summary>
        public static List<string> jq全区间截取(this string 欲截取的文本, string 开始文本, string 结束文本)
        {
            return CoreSYS.Text.TextReOp.GetA__B(欲截取的文本, 开始文本, 结束文本, true);
        }
        /// <summary>
        /// 在一段文本中，截取开始位置起直到结束文本的字符区间，返回区间内的字符
        /// </summary>
        public static string jq区间截取(this string 欲截取的文本, int 开始位置, string 结束文本)
        {
            return CoreSYS.Text.TextReOp.GetNum_B(欲截取的文本, 开始位置, 结束文本, true);
        }
        /// <summary>
        /// 在一段文本中，截取开始文本直到结束位置的字符区间，返回区间内的字符
        /// </summary>
        public static string jq区间截取(this string 欲截取的文本, string 开始文本, int 结束位置)
        {
            return CoreSYS.Text.TextReOp.GetA_Num(欲截取的文本, 开始文本, 结束位置, true);
        }
        /// <summary>
        /// 在一段文本中，截取开始位置与结束位置之间的字符区间，返回区间内的字符
        /// </summary>
        public static string jq区间截取(this string 欲截取的文本, int 开始位置, int 结束位置)
        {
            // The position-only overload passes no flag to TextReOp, unlike the other three.
            return CoreSYS.Text.TextReOp.GetA___B(欲截取的文本, 开始位置, 结束位置);
        }
        /// <summary>
        /// 在一段文本中，从左边截取指定数量的字符，返回截取后的字符
        /// </summary>
        public static string jq取文本左边(this string 欲截取的文本, int 截取字符数)
        {
            // Out-of-range requests clamp instead of throwing. Null text or a count of zero or
            // less gives "", and a count at or past the length gives the whole text, so "abcdef"
            // with 3 gives "abc".
            if (欲截取的文本 == null)
                return "";
            if (截取字符数 <= 0)
                return "";
            if (截取字符数 >= 欲截取的文本.Length)
                return 欲截取的文本;
            return 欲截取的文本.Substring(0, 截取字符数);
        }
        /// <summary>
        /// 在一段文本中，从右边截取指定数量的字符，返回截取后的字符
        /// </summary>
        public static string jq取文本右边(this string 欲截取的文本, int 截取字符数)
        {
            if (欲截取的文本 == null)
                return "";
            if (截取字符数 <= 0)
                return "";
            if (截取字符数 >= 欲截取的文本.Length)
                return 欲截取的文本;
            // Starts Length minus count from the front, so "abcdef" with 2 starts at index 4 and
            // gives "ef".
            return 欲截取的文本.Substring(欲截取的文本.Length - 截取字符数, 截取字符数);
        }
        /// <summary>
        /// 在一段文本中，从指定位置截取指定数量的字符，返回截取后的字符
        /// </summary>
        public static string jq取文本中间(this string 欲截取的文本, int 开始位置, int 截取字符数)
        {
            if (欲截取的文本 == null)
                return "";
            if (开始位置 < 0)
                return "";
            if (开始位置 >= 欲截取的文本.Length)
                return "";
            if (截取字符数 <= 0)
                return "";
            // A count running past the end is shortened to what remains, so "abcdef" from 4 for 5
            // becomes a count of 2 and gives "ef". A start at or beyond the length has already
            // returned "".
            if (开始位置 + 截取字符数 > 欲截取的文本.Length)
                截取字符数 = 欲截取的文本.Length - 开始位置;
            return 欲截取的文本.Substring(开始位置, 截取字符数);
        }

        /// <summary>
        /// 对数字进行四舍五入计算
        /// </summary>
        public static double sswr(this double 数字, int 小数位 = 2)
        {
            // The rounding itself is RoundOp's 四舍五入 mode; 小数位 defaults to 2.
            return RoundOp.Round(数字, 小数位, RoundType.四舍五入);
        }
        /// <summary>
        /// 对数字文本进行四舍五入计算
        /// </summary>
        public static string sswr四舍五入(this string 文本, int 小数位 = 2)
        {
            return RoundOp.RoundText(文本.toDouble(), 小数位, RoundType.四舍五入);
        }
        /// <summary>
        /// 对数字进行四舍六入计算
        /// </summary>
        public static double sswr四舍六入(this double 数字, int 小数位 = 2)
        {
            // Same as sswr, but with RoundOp's 四舍六入 mode.
            return RoundOp.Round(数字, 小数位, RoundType.四舍六入);
        }
        /// <summary>
        /// 对数字文本进行四舍六入计算
        /// </summary>
        public static string sswr四舍六入(this string 文本, int 小数位 = 2)
        {
            // As in sswr四舍五入, unparsable text becomes 0 before rounding.
            return RoundOp.RoundText(文本.toDouble(), 小数位, RoundType.四舍六入);
        }




        /// <summary>
        /// th替换函数，将指定文本中的指定文本替换后输出成新文本
        /// </summary>
        public static string th简单替换(this string 欲替换的文本, string 替换前的文本, string 替换后的文本)
        {
            // A null source gives "" instead of throwing. A null or empty 替换前的文本 still makes
            // Replace throw, and a null 替换后的文本 removes each match.
            if (欲替换的文本 == null)
                return "";
            return 欲替换的文本.Replace(替换前的文本, 替换后的文本);
        }
        /// <summary>
        /// th替换函数，将指定文本中的指定位置替换后输出成新文本
        /// </summary>
        public static string th区间替换(this string 欲替换的文本, string 开始文本, string 结束文本, string 替换后的文本)
        {
            // All four th区间替换 overloads pass false for both trailing TextReOp flags; as with
            // jq区间截取, the argument types choose between text markers and int positions.
            return CoreSYS.Text.TextReOp.A___B(欲替换的文本, 开始文本, 结束文本, 替换后的文本, false, false);
        }
        /// <summary>
        /// th区间替换(指定位置替换) , true: 不替换开始文本; false: 替换开始文本 
        /// </summary>
        public static string th区间替换(this string 欲替换的文本, int 开始位置, string 结束文本, string 替换后的文本)
        {
            return CoreSYS.Text.TextReOp.Num___B(欲替换的文本, 开始位置, 结束文本, 替换后的文本, false, false);
        }
        /// <summary>
        /// th区间替换(指定位置替换) , true: 不替换结束文本; false: 替换结束文本 
        /// </summary>
        public static string th区间替换(this string 欲替换的文本, string 开始文本, int 结束位置, string 替换后的文本)
        {
            return CoreSYS.Text.TextReOp.A___Num(欲替换的文本, 开始文本, 结束位置, 替换后的文本, false, false);
        }
        /// <summary>
        /// th区间替换(指定位置替换) , true: 不替换结束文本; false: 替换结束文本 
        /// </summary>
        public static string th区间替换(this string 欲替换的文本, int 开始位置, int 结束位置, string 替换后的文本)
        {
            return CoreSYS.Text.TextReOp.A___B(欲替换的文本, 开始位置, 结束位置, 替换后的文本, false, false);
        }
        #endregion
        #region 
        /// <summary>
        /// 判断是否是汉字
        /// </summary>
        public static bool sf是否汉字(this string obj)
        {
            // ToString on a string returns the same string, so this is BoxSelector.isHZ on the
            // whole text; a null obj throws.
            return BoxSelector.isHZ(obj.ToString());
        }
        /// <summary>
        /// 判断是否是数字
        /// </summary>
        public static bool sf是否数字(this string obj)
        {
            return BoxSelector.isNum(obj.ToString());
        }
        /// <summary>
        /// 判断是否是字母
        /// </summary>
        public static bool sf是否字母(this string obj)
        {
            return BoxSelector.isABC(obj.ToString());
        }
        /// <summary>
        /// 判断是否是整数
        /// </summary>
        public static bool sf是否整数(this string obj)
        {
            int a;
            // int.TryParse accepts only whole numbers in int range under the current culture: "12"
            // is true, while "1.0" and "3000000000" are false.
            return int.TryParse(obj.ToString(), out a);
        }
        /// <summary>
        /// 判断是否是小数
        /// </summary>
        public static bool sf是否小数(this string obj)
        {
            double a;
            // Any text double.TryParse accepts counts, so whole numbers such as "5" are true here
            // too.
            return double.TryParse(obj.ToString(), out a);
        }
        /// <summary>
        /// 判断是否是时间
        /// </summary>
        public static bool sf是否时间(this string obj)
        {
            DateTime a;
            // Plain DateTime.TryParse with the current culture; no NormalizeDateText rewrite is
            // applied here, unlike in the sort comparers.
            return DateTime.TryParse(obj.ToString(), out a);
        }

        /// <summary>
        /// 判断是否是大于指定的数，默认是0
        /// </summary>
        public static bool sf是否大于(this string obj, double 指定的值 = 0)
        {
            double a;
            // Unparsable text returns false, so false does not separate bad text from a value that
            // is too small; with the default 0, "-1" and "abc" both give false.
            if (!double.TryParse(obj.ToString(), out a))
            {
                return false;
            }
            if (a > 指定的值)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 判断是否成立
        /// </summary>
        public static bool sfcl是否成立_double(this string txt, doubleFun fun, ref double okValue, string showText = "", Control showControl = null)
        {
            // The bubble shows showText on showControl both for a parse failure and for a failed
            // fun test, so the message should cover both cases.
            double tem;
            if (!double.TryParse(txt, out tem))
            {
                UiHelper.qpk气泡框(showControl, showText);
                return false;
            }
            if (!fun(tem))
            {
                UiHelper.qpk气泡框(showControl, showText);
                return false;
            }
            // okValue is written only on success, so on failure the caller's variable keeps its
            // old value; because it is ref, it must be assigned before the call. "12" with v => v
            // > 10 sets 12 and returns true.
            okValue = tem;
            return true;
        }
        /// <summary>
        /// 判断是否成立
        /// </summary>
        public static bool sfcl是否成立_int(this string txt, intFun fun, ref int okValue, string showText = "", Control showControl = null)
        {
            // Same flow as the double version, but int.TryParse rejects decimal text such as "2.5"
            // before fun runs.
            int tem;
            if (!int.TryParse(txt, out tem))
            {
                UiHelper.qpk气泡框(showControl, showText);
                return false;
            }
            if (!fun(tem))
            {
                UiHelper.qpk气泡框(showControl, showText);
                return false;
            }
            okValue = tem;
            return true;
        }
        /// <summary>
        /// 判断是否大于指定的数
        /// </summary>
        public static bool sf是否大于(this string obj, double 指定的值, ref double okValue, Control showControl)
        {
            double a;
            if (!double.TryParse(obj.ToString(), out a))
            {
                // The same message appears for unparsable text and for a value at or below the
                // limit.
                UiHelper.qpk气泡框(showControl, string.Format("数值需大于{0}!", 指定的值));
                return false;
            }
            if (a > 指定的值)
            {
                okValue = a;
                return true;
            }
            else
            {
                UiHelper.qpk气泡框(showControl, string.Format("数值需大于{0}!", 指定的值));
                return false;
            }
        }
        /// <summary>
        /// 判断是否大于指定的数
        /// </summary>
        public static bool sf是否大于(this string obj, double 指定的值, ref int okValue, Control showControl)
        {
            // The text must be a whole int, but the limit is a double, so a is widened for the
            // comparison: with limit 2.5, "3" passes and "2" fails. "3.0" fails parsing and gets
            // the same bubble.
            int a;
            if (!int.TryParse(obj.ToString(), out a))
            {
                UiHelper.qpk气泡框(showControl, string.Format("个数需大于{0}!", 指定的值));
                return false;
            }
            if (a > 指定的值)
            {
                okValue = a;
                return true;
            }
            else
            {
                UiHelper.qpk气泡框(showControl, string.Format("个数需大于{0}!", 指定的值));
                return false;
            }
        }
        /// <summary>
        /// 判断是否是小于指定的数，默认是0
        /// </summary>
        public static bool sf是否小于(this string obj, double 指定的值 = 0)
        {
            // Mirror of the plain sf是否大于: unparsable text is false, and with the default 0 only
            // negative values pass.
            double a;
            if (!double.TryParse(obj.ToString(), out a))
            {
                return false;
            }
            if (a < 指定的值)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// 判断是否小于指定的数
        /// </summary>
        public static bool sf是否小于(this string obj, double 指定的值, ref double okValue, Control showControl)
        {
            double a;
            if (!double.TryParse(obj.ToString(), out a))
            {
                UiHelper.qpk气泡框(showControl, string.Format("数值需小于{0}!", 指定的值));
                return false;
            }
            if (a < 指定的值)
            {
                okValue = a;
                return true;
            }
            else
            {
                UiHelper.qpk气泡框(showControl, string.Format("数值需小于{0}!", 指定的值));
                return false;
            }
        }
        /// <summary>
        /// 判断是否小于指定的数
        /// </summary>
        public static bool sf是否小于(this string obj, double 指定的值, ref int okValue, Control showControl)
        {
            // Whole-number text only; a is widened to double for the < test, as in the int sf是否大于.
            int a;
            if (!int.TryParse(obj.ToString(), out a))
            {
                UiHelper.qpk气泡框(showControl, string.Format("个数需小于{0}!", 指定的值));
                return false;
            }
            if (a < 指定的值)
            {
                okValue = a;
                return true;
            }
            else
            {
                UiHelper.qpk气泡框(showControl, string.Format("个数需小于{0}!", 指定的值));
                return false;
            }
        }
        /// <summary>
        /// 判断是否是大于等于指定的数，默认是0
        /// </summary>
        public static bool sf是否大于等于(this string obj, double 指定的值 = 0)
        {
            // Equality passes here, so with the default 0 "0" returns true, unlike sf是否大于.
            double a;
            if (!double.TryParse(obj.ToString(), out a))
            {
                return false;
            }
            if (a >= 指定的值)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 判断是否大于等于指定的数
        /// </summary>
        public static bool sf是否大于等于(this string obj, double 指定的值, ref double okValue, Control showControl)
        {
            // okValue changes only when a is at least the limit.
            double a;
            if (!double.TryParse(obj.ToString(), out a))
            {
                UiHelper.qpk气泡框(showControl, string.Format("数值需大于等于{0}!", 指定的值));
                return false;
            }
            if (a >= 指定的值)
            {
                okValue = a;
                return true;
            }
            else
            {
                UiHelper.qpk气泡框(showControl, string.Format("数值需大于等于{0}!", 指定的值));
                return false;
            }
        }
        /// <summary>
        /// 判断是否大于等于指定的数
        /// </summary>
        public static bool sf是否大于等于(this string obj, double 指定的值, ref int okValue, Control showControl)
        {
            int a;
            // The nested branch returns for any parsed value; only text that int.TryParse rejects
            // reaches the bubble after the if, and it carries the same message as the out-of-range
            // case.
            if (int.TryParse(obj.ToString(), out a))
            {
                if (a >= 指定的值)
                {
                    okValue = a;
                    return true;
                }
                else
                {
                    UiHelper.qpk气泡框(showControl, string.Format("个数需大于等于{0}!", 指定的值));
                    return false;
                }
            }
            UiHelper.qpk气泡框(showControl, string.Format("个数需大于等于{0}!", 指定的值));
            return false;
        }
        /// <summary>
        /// 判断是否是小于等于指定的数，默认是0
        /// </summary>
        public static bool sf是否小于等于(this string obj, double 指定的值 = 0)
        {
            // With the default 0, "0" and negative values return true; unparsable text is false.
            double a;
            if (!double.TryParse(obj.ToString(), out a))
            {
                return false;
            }
            if (a <= 指定的值)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 判断是否小于等于指定的数
        /// </summary>
        public static bool sf是否小于等于(this string obj, double 指定的值, ref double okValue, Control showControl)
        {
            double a;
            if (!double.TryParse(obj.ToString(), out a))
            {
                UiHelper.qpk气泡框(showControl, string.Format("数值需小于等于{0}!", 指定的值));
                return false;
            }
            if (a <= 指定的值)
            {
                okValue = a;
                return true;
            }
            else
            {
                UiHelper.qpk气泡框(showControl, string.Format("数值需小于等于{0}!", 指定的值));
                return false;
            }
        }
        /// <summary>
        /// 判断是否小于等于指定的数
        /// </summary>
        public static bool sf是否小于等于(this string obj, double 指定的值, ref int okValue, Control showControl)
        {
            int a;
            // Same layout as the int sf是否大于等于: parse failures fall through to the bubble below,
            // and the int is widened to double for the <= test.
            if (int.TryParse(obj.ToString(), out a))
            {
                if (a <= 指定的值)
                {
                    okValue = a;
                    return true;
                }
                else
                {
                    UiHelper.qpk气泡框(showControl, string.Format("个数需小于等于{0}!", 指定的值));
                    return false;
                }
            }
            UiHelper.qpk气泡框(showControl, string.Format("个数需小于等于{0}!", 指定的值));
            return false;
        }
        #endregion
    }
}
