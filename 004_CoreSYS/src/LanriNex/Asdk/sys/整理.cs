/*
 * Provides static list utilities: filtering by a predicate, dropping duplicates, grouping, a Shell
 * sort driven by a caller predicate, and ascending or descending sorts that compare values as
 * numbers, dates or text. Each operation comes in two forms, one for 列表<T> and one for List<T> in
 * the 老式列表函数 region, and the two forms repeat the same loops. Every method builds and returns a
 * new list and keeps the input order wherever the algorithm allows it. The ascending and
 * descending sorts share one comparison rule, which uses 日期格式修复 to clean text before trying to
 * read it as a date.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Data;
using Sky.Script;
using CoreSYS;
using ValueConversion;

namespace LanriNex.Asdk.sys
{
    /// <summary>
    /// 链表 整理列表中的内容、按照条件筛选数据 以及以后需要的算法全都存妥此处！
    /// </summary>
    public class 整理
    {
        /// <summary>
        /// 按照条件筛选
        /// </summary>
        /// <typeparam name="TModel"></typeparam>
        /// <param name="dats">列表</param>
        /// <param name="筛选条件">筛选条件</param>
        /// <returns></returns>
        public static 列表<TModel> 筛选<TModel>(列表<TModel> dats,删选条件<TModel> 筛选条件)
        {
            // Items are added in input order, so the result keeps the order of the items that
            // match; an empty input gives an empty list.
            列表<TModel> result = new 列表<TModel>();
            foreach (TModel i in dats)
            {
                if (筛选条件(i))
                {
                    result.Add(i);
                }
            }
            return result;
        }
        /// <summary>
        /// 删除重复内容（去除重复的data）可以指定函数
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="dats"></param>
        /// 
        public static 列表<T> 删除重复<T>(列表<T> dats, 一参数<T> 重复内容)
        {
            // The first item with each key is kept and later items with an equal key are dropped,
            // so {1, 2, 2, 3} gives {1, 2, 3}; each item is checked against all kept items, so the
            // cost grows with the square of the count.
            列表<T> result = new 列表<T>();
            for (int i = 0; i < dats.Count; i++)
            {
                T obj = dats[i];
                bool xx(T t)
                {
                    // The two-argument static Equals returns true when both keys are null and
                    // otherwise uses the key's own Equals, so boxed value keys compare by value.
                    return Equals(重复内容(t), 重复内容(obj));
                }
                // A count of zero means no kept item shares this item's key.
                if (result.Where(xx).Count() == 0)
                {
                    result.Add(obj);
                }
            }

            return result;
        }
        /// <summary>
        /// 删除重复内容（去除重复的data）
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="dats"></param>
        /// 
        public static 列表<T> 删除重复<T>(列表<T> dats)
        {
            // Items are the same when their ToString text matches, so 1 and "1" count as
            // duplicates; every item must be non-null because ToString is called on it.
            列表<T> result = new 列表<T>();
            for (int i = 0; i < dats.Count; i++)
            {
                T obj = dats[i];
                bool xx(T t)
                {
                    return t.ToString() == obj.ToString();
                }
                if (result.Where(xx).Count() == 0)
                {
                    result.Add(obj);
                }
            }
            return result;
        }
        /// <summary>
        /// 分组
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="list">需要分组的列表</param>
        public static 列表<列表<T>> 分组<T>(列表<T> list, 二参数<T> fun)
        {
            // Each group is identified by its first item, and groups appear in the order their
            // first items occur in the input.
            列表<列表<T>> result = new 列表<列表<T>>();

            for (int i = 0; i < list.Count; i++)
            {
                bool isOk = true;

                for (int j = 0; j < result.Count; j++)
                {
                    // An item joins the first group whose leader fun accepts, and only that group;
                    // it is never tested against the other members of the group.
                    if (fun(result[j][0], list[i]))
                    {
                        isOk = false;
                        result[j].Add(list[i]);
                        break;
                    }
                }

                if (isOk)
                {
                    // No existing group accepted the item, so it starts a new group with itself as
                    // leader.
                    result.Add(new 列表<T> { list[i] });
                }
            }

            return result;
        }
        /// <summary>
        /// 分组
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="list">需要分组的列表</param>
        public static 列表<列表<T>> 分组<T>(列表<T> list)
        {
            // Works like the overload above but matches an item to a group when its ToString text
            // equals the leader's, so {"a", "b", "a"} gives {{"a", "a"}, {"b"}}.
            列表<列表<T>> result = new 列表<列表<T>>();

            for (int i = 0; i < list.Count; i++)
            {
                bool isOk = true;
                for (int j = 0; j < result.Count; j++)
                {
                    if (result[j][0].ToString() == list[i].ToString())
                    {
                        isOk = false;
                        result[j].Add(list[i]);
                        break;
                    }
                }

                if (isOk)
                {
                    result.Add(new 列表<T> { list[i] });
                }
            }

            return result;
        }
        /// <summary>
        /// 希尔排序算法
        /// </summary>
        /// <param name="ok"></param>
        /// <param name="function">排序条件</param>
        public static 列表<T> 排序<T>(列表<T> ok, 二参数<T> function)
        {
            // The sort works on the list returned by TextConverter.CopyList, and that list is what
            // gets returned.
            列表<T> 小白 = TextConverter.CopyList<T>(ok);
            if (小白.Count <= 1) return 小白;

            // The gap starts at half the count and is halved after each pass, ending with a gap of
            // 1 pass, which is a plain insertion sort; for 5 items the gaps are 2 and then 1.
            int n = 小白.Count / 2;

            while (n > 0)
            {
                // Each element from index n onward is inserted into its chain of elements that lie
                // n positions apart.
                for (int j = n; j < 小白.Count; j++)
                {
                    var key = 小白[j];
                    //key表示需要插入的数据
                    for (int i = j - n; i >= 0; i -= n)
                    {
                        // When function returns true, the earlier element moves forward by n, so a
                        // predicate of a > b sorts ascending; for {3, 1}, n = 1 and key = 1, 3 > 1
                        // moves 3 to index 1, and i = 0 < n puts 1 at index 0.
                        if (function(小白[i], key))
                        {
                            小白[i + n] = 小白[i];//升序两个索引顺序不能反，
                            // When i is below n there is no earlier element in this chain, so key
                            // goes to the slot just freed.
                            if (i < n)
                            {
                                小白[i] = key;
                                break;
                            }

                        }
                        else
                        {
                            // The earlier element stays where it is, so key goes into the gap
                            // right after it and the chain stays in order.
                            小白[i + n] = key;
                            break;
                        }
                    }
                }
                n = n / 2;
            }

            return 小白;
        }
        public static 列表<T> 升序<T>(列表<T> ok)
        {
            // The sort works on the list returned by TextConverter.CopyList; the result of SortSky
            // is not used and res itself is returned.
            var res = TextConverter.CopyList(ok); 
            res.SortSky((a, b) =>
            {
                string sa = a.ToString();
                string sb = b.ToString();
                // The predicate returns true when a is greater than b, trying in turn whole
                // numbers, decimals, dates and finally text, and both values must parse for a rule
                // to apply; "10" and "9" compare as 10 > 9, whereas as text "10" would come first.
                if (long.TryParse(sa, out long q1) && long.TryParse(sb, out long q2))
                {
                    return q1 > q2;
                }
                if (double.TryParse(sa, out double z1) && double.TryParse(sb, out double z2))
                {
                    return z1 > z2;
                }
                // Both strings are first cleaned by 日期格式修复 so that trailing non-digit characters
                // and the separators - _ | do not stop the parse.
                if (DateTime.TryParse(日期格式修复(sa), out DateTime date1) && DateTime.TryParse(日期格式修复(sb), out DateTime date2))
                {
                    // Compare >= 0 makes this return true for equal dates as well.
                    return DateTime.Compare(date1, date2) >= 0;
                }
                // The two opposite comparisons have opposite signs, so sa1 > sb1 holds when sa
                // sorts after sb in the invariant culture.
                int sa1= string.Compare(sa, sb, StringComparison.InvariantCulture);
                int sb1= string.Compare(sb, sa, StringComparison.InvariantCulture);
                return sa1>sb1;   
            });
            return res;
        }
        private static string 日期格式修复(string data)
        {
            while (true)
            {
                // Trailing characters are removed one at a time, but at least one character always
                // remains.
                if (data.Length <= 1)
                {
                    break;
                }
                // Drops the last character while isInt() is false for it; for "12-3x" the loop
                // removes "x" if isInt rejects it and stops at "3".
                if (!data[data.Length - 1].ToString().isInt())
                {
                    data = data.Substring(0, data.Length - 1);
                    continue;
                }
                break;
            }
            // Turns -, _ and | into /, so "12-3" becomes "12/3" before DateTime.TryParse reads it.
            data = data.Replace("-", "/");
            data = data.Replace("_", "/");
            data = data.Replace("|", "/");
            return data;
        }
        public static 列表<T> 降序<T>(列表<T> ok)
        {
           // LINQ ToList gives a new List<T>; it is converted back to 列表<T> on both return paths.
           var res= ok.ToList();
            if (res.Count <= 1) return TextConverter.ConvertToSkyList(res);

            // The lambda names its parameters (b, a), so the rule shared with 升序 runs with its
            // arguments swapped and returns true when the first value is the smaller one, which
            // reverses the order.
            res.SortSky((b, a) =>
            {
                string sa = a.ToString();
                string sb = b.ToString();
                if (long.TryParse(sa, out long q1) && long.TryParse(sb, out long q2))
                {
                    return q1 > q2;
                }
                if (double.TryParse(sa, out double z1) && double.TryParse(sb, out double z2))
                {
                    return z1 > z2;
                }
                if (DateTime.TryParse(日期格式修复(sa), out DateTime date1) && DateTime.TryParse(日期格式修复(sb), out DateTime date2))
                {
                    return DateTime.Compare(date1, date2) >= 0;
                }
                int sa1 = string.Compare(sa, sb, StringComparison.InvariantCulture);
                int sb1 = string.Compare(sb, sa, StringComparison.InvariantCulture);
                return sa1 > sb1;
            });

            return res.ConvertToSkyList();
        }

        #region 老式列表函数

        /// <summary>
        /// 按照条件筛选 has<T>(T t)
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="dats"></param>
        /// <param name="筛选条件"></param>
        /// <returns></returns>
        public static List<TModel> 筛选<TModel>(List<TModel> dats, 删选条件<TModel> 筛选条件)
        {
            // A 列表<TModel> is built and returned where the signature asks for List<TModel>;
            // otherwise this matches the 列表 overload.
            列表<TModel> result = new 列表<TModel>();
            foreach (TModel i in dats)
            {
                if (筛选条件(i))
                {
                    result.Add(i);
                }
            }
            return result;
        }

        /// <summary>
        /// 删除重复内容（去除重复的data）可以指定函数 （建议用匿名函数，函数参数是你要删除重复的种类 示例：int[] ints = { 1, 2, 3, 4, 100, 100, 99, 3, 2, 13, 45, 45, 45, 45, 99 }; var v = hg.删除重复(ints, new 一参数<int>(t => t));）
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="dats">要删除的列表</param>
        /// <param name="重复内容">返回的</param> 
        public static List<T> 删除重复<T>(List<T> dats, 一参数<T> 重复内容) 
        {
            // Unlike the 列表 overload, keys are compared by text or by reference, depending on the
            // first non-null key.
            列表<T> result = new 列表<T>(); //用来放结果
            // The comparison mode is fixed by the first non-null key and is then kept for the
            // whole list.
            int type = 0;  //0表示未判断 1 表示是一般的字符串 2 表示是引用类型
            for (int i = 0; i < dats.Count; i++)
            {
                T obj = dats[i];
                // The key of each kept item is computed again for every comparison, so 重复内容 runs
                // many times per item and should have no side effects.
                object getObj = 重复内容(obj);
                if (type == 0 && getObj != null)
                {
                    // Value types and strings compare by ToString text, because a boxed key is a
                    // new object each time, so == on object would never match two equal ints; {1,
                    // 2, 2} keeps {1, 2}.
                    if (getObj.GetType().IsValueType)
                    {
                        type = 1;
                    }
                    else if (getObj is string)
                    {
                        type = 1;
                    }
                    else
                    {
                        type = 2;
                    }
                } 
                bool isOk = true;
                foreach (var e in result)
                {
                    var v = 重复内容(e);
                    // In text mode two null keys match, and a null key never matches a non-null
                    // one.
                    if (type == 1 && ((v == null || getObj == null) ? v == getObj : v.ToString() == getObj.ToString()))
                    {
                        isOk = false;
                        break;
                    }
                    // In reference mode, and while no non-null key has been seen, keys match only
                    // when they are the same object or both null, so two separate objects with
                    // equal contents are both kept.
                    if ((type != 1) && v == getObj)
                    {
                        isOk = false;
                        break;
                    }
                }
                if (isOk) result.Add(obj);
            }
            return result; 
        }

        /// <summary>
        /// 删除重复内容（去除重复的data）
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="dats"></param>
        /// 
        public static List<T> 删除重复<T>(List<T> dats)
        {
            // Same rule as the 列表 overload: duplicates are items with equal ToString text, the
            // first one is kept, and items must be non-null.
            列表<T> result = new 列表<T>();
            for (int i = 0; i < dats.Count; i++)
            {
                T obj = dats[i];
                bool xx(T t)
                {
                    return t.ToString() == obj.ToString();
                }
                if (result.Where(xx).Count() == 0)
                {
                    result.Add(obj);
                }
            }

            return result;
        }
        /// <summary>
        /// 分组
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="list">需要分组的列表</param>
        public static List<List<T>> 分组<T>(List<T> list, 二参数<T> fun)
        {
            // Groups are built as 列表 with the same leader rule as the 列表 overload.
            列表<列表<T>> result = new 列表<列表<T>>();

            for (int i = 0; i < list.Count; i++)
            {
                bool isOk = true;

                for (int j = 0; j < result.Count; j++)
                {
                    if (fun(result[j][0], list[i]))
                    {
                        isOk = false;
                        result[j].Add(list[i]);
                        break;
                    }
                }

                if (isOk)
                {
                    result.Add(new 列表<T> { list[i] });
                }
            }

            // ToList<List<T>> relies on each inner 列表<T> being usable as a List<T>.
            return result.ToList<List<T>>();
        }
        /// <summary>
        /// 分组
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="list">需要分组的列表</param>
        public static List<List<T>> 分组<T>(List<T> list)
        {
            // Matches items to a group by the ToString text of the group leader, as in the 列表
            // overload.
            列表<列表<T>> result = new 列表<列表<T>>();

            for (int i = 0; i < list.Count; i++)
            {
                bool isOk = true;
                for (int j = 0; j < result.Count; j++)
                {
                    if (result[j][0].ToString() == list[i].ToString())
                    {
                        isOk = false;
                        result[j].Add(list[i]);
                        break;
                    }
                }

                if (isOk)
                {
                    result.Add(new 列表<T> { list[i] });
                }
            }

            return result.ToList<List<T>>();
        }

        /// <summary>
        /// 希尔排序算法
        /// </summary>
        /// <param name="ok"></param>
        /// <param name="function">排序条件</param>
        public static List<T> 排序<T>(List<T> ok, 二参数<T> function)
        {
            // Starts from ok.ConvertToSkyList(), then runs the same Shell sort as the 列表 overload;
            // true from function moves the earlier element forward.
            列表<T> 小白 = ok.ConvertToSkyList();
            if (小白.Count <= 1) return 小白;

            int n = 小白.Count / 2;

            while (n > 0)
            {
                for (int j = n; j < 小白.Count; j++)
                {
                    var key = 小白[j];
                    //key表示需要插入的数据
                    for (int i = j - n; i >= 0; i -= n)
                    {
                        if (function(小白[i], key))
                        {
                            小白[i + n] = 小白[i];//升序两个索引顺序不能反，
                            if (i < n)
                            {
                                小白[i] = key;
                                break;
                            }

                        }
                        else
                        {
                            小白[i + n] = key;
                            break;
                        }
                    }
                }
                n = n / 2;
            }
            return 小白;
        }
        /// <summary>
        /// 使用sky排序
        /// </summary>
        /// <param name="ok"></param>
        /// <returns></returns>
        public static List<T> 升序<T>(List<T> ok)
        {
            // Uses the same number, date and text rule as the 列表 升序 and returns the 列表<T> it
            // sorted as a List<T>.
            var res = ok.ConvertToSkyList();
            res.SortSky((a, b) =>
            {
                string sa = a.ToString();
                string sb = b.ToString();
                if (long.TryParse(sa, out long q1) && long.TryParse(sb, out long q2))
                {
                    return q1 > q2;
                }
                if (double.TryParse(sa, out double z1) && double.TryParse(sb, out double z2))
                {
                    return z1 > z2;
                }
                if (DateTime.TryParse(日期格式修复(sa), out DateTime date1) && DateTime.TryParse(日期格式修复(sb), out DateTime date2))
                {
                    return DateTime.Compare(date1, date2) >= 0;
                }
                int sa1 = string.Compare(sa, sb, StringComparison.InvariantCulture);
                int sb1 = string.Compare(sb, sa, StringComparison.InvariantCulture);
                return sa1 > sb1;
            });
            return res;
        }
        /// <summary>
        /// 使用sky算法
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="ok"></param>
        /// <returns></returns>
        public static List<T> 降序<T>(List<T> ok)
        {
            // LINQ ToList gives a new list, so even the early return for zero or one items hands
            // back a separate List<T>.
            var res = ok.ToList();
            if (res.Count <= 1) return res;

            // Parameters are swapped as in the 列表 降序, so larger values come first; for {"2", "10",
            // "a"} the last pair falls back to comparing as text.
            res.SortSky((b, a) =>
            {
                string sa = a.ToString();
                string sb = b.ToString();
                if (long.TryParse(sa, out long q1) && long.TryParse(sb, out long q2))
                {
                    return q1 > q2;
                }
                if (double.TryParse(sa, out double z1) && double.TryParse(sb, out double z2))
                {
                    return z1 > z2;
                } 
                if (DateTime.TryParse(日期格式修复(sa), out DateTime date1) && DateTime.TryParse(日期格式修复(sb), out DateTime date2))
                {
                    return DateTime.Compare(date1, date2) >= 0;
                }
                int sa1 = string.Compare(sa, sb, StringComparison.InvariantCulture);
                int sb1 = string.Compare(sb, sa, StringComparison.InvariantCulture);
                return sa1 > sb1;
            });

            return res;
        }
        #endregion
    }
}
