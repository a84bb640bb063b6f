/*
 * Static extension methods that copy between List<T>, 列表<T>, jagged arrays and rectangular arrays,
 * and render those shapes as text. To render, each item becomes its ToString text, one row goes to
 * Z.ListToText with a backtick, and several rows are joined with CRLF. That text is then given to
 * the shared xt instance by the 提示框 and 气泡框 overloads. Other groups read any object through its
 * ToString text as an int, a double or a DateTime, format DateTime values, and cut, extract or
 * replace parts of strings. The list methods filter, deduplicate, group and sort by building a new
 * list, so the caller's list keeps its items and order. Sorting without a rule relies on 比较大小,
 * which tries long, double, date and then culture-invariant text comparison.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Sky.Script
{
   public static partial class 数据整理
    {
        /// <summary>
        /// One 系统 instance, created when the class is first used and shared by every 提示框 and 气泡框
        /// overload. Each of those overloads passes it the text built by the matching ToString or
        /// 到文本 call.
        /// </summary>
        private static 系统 xt = new 系统();

        #region 转换为列表

        /// <summary>
        /// Adds each item of the List&lt;T&gt; to a new 列表&lt;T&gt; in the same order. Items are
        /// not cloned, so reference-type items are shared with the source, but adding or removing
        /// items in the result leaves the source unchanged.
        /// </summary>
        public static 列表<T> ToList<T>(this List<T> val)
        {
            var 列表 = new 列表<T>();
            for (var i = 0; i < val.Count; i++)
            {
                列表.Add(val[i]);
            }
            return 列表;
        }

        /// <summary>
        /// Copies row by row. Each inner list goes through 到列表 into its own new 列表&lt;T&gt;, so
        /// changing a row of the result does not touch the source rows.
        /// </summary>
        public static 列表<列表<T>> ToList<T>(this List<List<T>> val)
        {
            var 列表 = new 列表<列表<T>>();
            for (var i = 0; i < val.Count; i++)
            {
                列表.Add(val[i].到列表<T>());
            }
            return 列表;
        }

        /// <summary>
        /// Shallow copy of a 列表&lt;T&gt;. The ToList and 到列表 overloads for the same input type
        /// build the same result, so either can be used when a separate list is needed.
        /// </summary>
        public static 列表<T> ToList<T>(this 列表<T> val)
        {
            var 列表 = new 列表<T>();
            for (var i = 0; i < val.Count; i++)
            {
                列表.Add(val[i]);
            }
            return 列表;
        }

        public static 列表<列表<T>> ToList<T>(this 列表<列表<T>> val)
        {
            var 列表 = new 列表<列表<T>>();
            for (var i = 0; i < val.Count; i++)
            {
                列表.Add(val[i].到列表<T>());
            }
            return 列表;
        }

        public static 列表<T> 到列表<T>(this 列表<T> val)
        {
            var 列表 = new 列表<T>();
            for (var i = 0; i < val.Count; i++)
            {
                列表.Add(val[i]);
            }
            return 列表;
        }

        public static 列表<列表<T>> 到列表<T>(this 列表<列表<T>> val)
        {
            var 列表 = new 列表<列表<T>>();
            for (var i = 0; i < val.Count; i++)
            {
                列表.Add(val[i].到列表<T>());
            }
            return 列表;
        }

        public static 列表<T> 到列表<T>(this List<T> val)
        {
            var 列表 = new 列表<T>();
            for (var i = 0; i < val.Count; i++)
            {
                列表.Add(val[i]);
            }
            return 列表;
        }

        public static 列表<列表<T>> 到列表<T>(this List<List<T>> val)
        {
            var 列表 = new 列表<列表<T>>();
            for (var i = 0; i < val.Count; i++)
            {
                列表.Add(val[i].到列表<T>());
            }
            return 列表;
        }

        /// <summary>
        /// Each row array becomes its own 列表&lt;T&gt;, and rows keep their own lengths, so a ragged
        /// array stays ragged. A null row makes the inner 到列表 throw when it reads Length.
        /// </summary>
        public static 列表<列表<T>> 到列表<T>(this T[][] t)
        {
            var 列表 = new 列表<列表<T>>();
            foreach (var t1 in t)
            {
                列表.Add(t1.到列表<T>());
            }

            return 列表;
        }

        /// <summary>
        /// GetLength(0) is the row count and GetLength(1) the column count. A 2×3 array gives two
        /// lists of three items, read in the order t[0,0], t[0,1], t[0,2], then t[1,0] and so on.
        /// An array with zero rows gives an empty outer list.
        /// </summary>
        public static 列表<列表<T>> 到列表<T>(this T[,] t)
        {
            var 列表 = new 列表<列表<T>>();
            var m = t.GetLength(0);
            var n = t.GetLength(1);
            for (var i = 0; i < m; i++)
            {
                var list = new 列表<T>();
                for (var j = 0; j < n; j++)
                {
                    list.Add(t[i, j]);
                }
                列表.Add(list);
            }
            return 列表;
        }

        public static 列表<T> 到列表<T>(this T[] dats)
        {
            var 列表 = new 列表<T>();
            for (var i = 0; i < dats.Length; i++)
            {
                列表.Add(dats[i]);
            }
            return 列表;
        }

        public static T[] 到数组<T>(this 列表<T> dats)
        {
            return dats.ToArray();
        }



        #endregion

        #region 转文本类

        /// <summary>
        /// Calls ToString on each item in order, so the result has the same count as the input. A
        /// null item throws NullReferenceException.
        /// </summary>
        public static 列表<string> 到文本列<T>(this 列表<T> objs)
        {
            var list = new 列表<string>();
            for (var i = 0; i < objs.Count; i++)
            {
                list.Add(objs[i].ToString());
            }
            return list;
        }

        public static 列表<string> 到文本列<T>(this T[] objs)
        {
            var list = new 列表<string>();
            for (var i = 0; i < objs.Length; i++)
            {
                list.Add(objs[i].ToString());
            }
            return list;
        }

        /// <summary>
        /// Converts the jagged array to nested 列表 first and then turns each row into text items, so
        /// row lengths are kept.
        /// </summary>
        public static 列表<列表<string>> 到文本列<T>(this T[][] objs)
        {
            var 列表 = objs.到列表<T>();
            var list = new 列表<列表<string>>();
            for (var i = 0; i < 列表.Count; i++)
            {
                list.Add(列表[i].到文本列<T>());
            }
            return list;
        }

        /// <summary>
        /// Same as the jagged overload but for a rectangular array, so every row of the result has
        /// GetLength(1) items.
        /// </summary>
        public static 列表<列表<string>> 到文本列<T>(this T[,] objs)
        {
            var 列表 = objs.到列表<T>();
            var list = new 列表<列表<string>>();
            for (var i = 0; i < 列表.Count; i++)
            {
                list.Add(列表[i].到文本列<T>());
            }
            return list;
        }

        /// <summary>
        /// Plain ToString on any value. Extension methods can be called on a null receiver, so a
        /// null argument reaches this line and throws.
        /// </summary>
        public static string 到文本(this object 文本) 
        {
            return 文本.ToString();
        }

        /// <summary>
        /// Items become text through 到文本列, and the list goes to Z.ListToText with a backtick as the
        /// second argument. The List&lt;T&gt; and T[] overloads make the same call, so one row
        /// renders alike whatever container it came from.
        /// </summary>
        public static string 到文本<T>(this 列表<T> 文本)
        {
            var 列表 = 到文本列<T>(文本);
            return CoreSYS.Z.ListToText(列表, "`");
        }

        /// <summary>
        /// Renders each row with the single-row overload and puts \r\n between rows but not after
        /// the last one. For rows [1,2] and [3] the result is the text for 1 and 2, then CRLF, then
        /// the text for 3. An empty outer list gives an empty string.
        /// </summary>
        public static string 到文本<T>(this 列表<列表<T>> 文本)
        {
            var builder = new System.Text.StringBuilder();
            for (var i = 0; i < 文本.Count; i++)
            {
                builder.Append(到文本<T>(文本[i]));
                if (i != 文本.Count - 1)
                {
                    builder.Append("\r\n");
                }
            }
            return builder.ToString();
        }

        /// <summary>
        /// Copies to a 列表 first so the same 到文本列 and Z.ListToText path is used as for 列表&lt;T&gt;.
        /// </summary>
        public static string 到文本<T>(this List<T> 文本)
        {
            var 列表 = 到文本列<T>(到列表<T>(文本));
            return CoreSYS.Z.ListToText(列表, "`");
        }

        /// <summary>
        /// Same CRLF joining as the 列表&lt;列表&lt;T&gt;&gt; overload, here applied to plain List
        /// rows.
        /// </summary>
        public static string 到文本<T>(this List<List<T>> 文本)
        {
            var builder = new System.Text.StringBuilder();
            for (var i = 0; i < 文本.Count; i++)
            {
                builder.Append(到文本<T>(文本[i]));
                if (i != 文本.Count - 1)
                {
                    builder.Append("\r\n");
                }
            }
            return builder.ToString();
        }

        public static string 到文本<T>(this T[] 文本)
        {
            var 列表 = 到文本列<T>(文本);
            return CoreSYS.Z.ListToText(列表, "`");
        }

        /// <summary>
        /// Rectangular and jagged arrays are converted to nested 列表 and rendered by the nested-list
        /// overload, so each array row becomes one CRLF-separated line.
        /// </summary>
        public static string 到文本<T>(this T[,] 文本)
        {
            var 列表 = 到列表<T>(文本);
            return 到文本<T>(列表);
        }

        public static string 到文本<T>(this T[][] 文本)
        {
            var 列表 = 到列表<T>(文本);
            return 到文本<T>(列表);
        }

        #endregion

       #region 提示框

        /// <summary>
        /// Fallback for any value: it shows the value's ToString text. Overload resolution prefers
        /// the more specific generic overloads below for lists and arrays, so those show the joined
        /// text from 到文本 and not the type name that a collection's ToString usually gives.
        /// </summary>
        public static void 提示框(this object dats)
        {
            xt.提示框(dats.ToString());
        }

        /// <summary>
        /// Renders with 到文本 and passes the text to xt. The nested-list and array overloads below
        /// follow the same pattern, showing one line per row.
        /// </summary>
        public static void 提示框<T>(this List<T> dats)
        {
            xt.提示框(到文本(dats));
        }

        public static void 提示框<T>(this List<List<T>> dats)
        {
            xt.提示框(到文本(dats));
        }

        public static void 提示框<T>(this 列表<T> dats)
        {
            xt.提示框(到文本(dats));
        }

        public static void 提示框<T>(this 列表<列表<T>> dats)
        {
            xt.提示框(到文本(dats));
        }

        public static void 提示框<T>(this T[] dats)
        {
            xt.提示框(到文本(dats));
        }

        public static void 提示框<T>(this T[,] dats)
        {
            xt.提示框(到文本(dats));
        }

        public static void 提示框<T>(this T[][] dats)
        {
            xt.提示框(到文本(dats));
        }

        #endregion

        #region 气泡框

        /// <summary>
        /// Same routing as the 提示框 group, except that every overload here ends in xt.气泡框.
        /// </summary>
        public static void 气泡框(this object dats)
        {
            xt.气泡框(dats.ToString());
        }

        public static void 气泡框<T>(this List<T> dats)
        {
            xt.气泡框(到文本(dats));
        }

        public static void 气泡框<T>(this List<List<T>> dats)
        {
            xt.气泡框(到文本(dats));
        }

        public static void 气泡框<T>(this 列表<T> dats)
        {
            xt.气泡框(到文本(dats));
        }

        public static void 气泡框<T>(this 列表<列表<T>> dats)
        {
            xt.气泡框(到文本(dats));
        }

        public static void 气泡框<T>(this T[] dats)
        {
            xt.气泡框(到文本(dats));
        }

        public static void 气泡框<T>(this T[,] dats)
        {
            xt.气泡框(到文本(dats));
        }

        public static void 气泡框<T>(this T[][] dats)
        {
            xt.气泡框(到文本(dats));
        }
        #endregion

        #region 转换为常用格式

        /// <summary>
        /// 转换为整数类型,三参数可选。如果传入错误文本,则以0输出
        /// <para>参数说明：文本:进行转换的文本[,是否成功:判断转换是否成功]</para>
        /// </summary>
        public static int 到整数(this object 文本,out bool 是否成功)
        {
            double parsed;
            // The text is parsed as a double and then cast, so fractions are truncated toward
            // zero: "3.9" gives 3 and "-3.9" gives -3. Parsing follows the current culture, so the
            // accepted decimal separator depends on it.
            if (!double.TryParse(文本.ToString(), out parsed))
            {
                是否成功 = false;
                // On failure parsed is set to 0, so the cast returns 0 and 是否成功 is false. Only the
                // out flag tells bad text apart from a real "0".
                parsed = 0;
            }
            else
            {
                是否成功 = true;
            }
            return (int)parsed;
        }

        /// <summary>
        /// 转换为整数类型,两参数可选。如果传入错误文本,则以0输出
        /// <para>参数说明：文本:进行转换的文本</para>
        /// </summary>
        public static int 到整数(this object 文本)
        {
            // Drops the success flag, so bad text and "0" both return 0.
            bool t;
            return 文本.到整数(out t);
        }


        /// <summary>
        /// 转换为小数类型,三参数可选。如果传入错误文本,则以0输出
        /// <para>参数说明：文本:进行转换的文本[,是否成功:判断转换是否成功]</para>
        /// </summary>
        public static double 到小数(this object 文本, out bool 是否成功)
        {
            double parsed;
            // Uses the current culture, as 到整数 does, so whether "1.5" or "1,5" parses depends on
            // that culture.
            if (double.TryParse(文本.ToString(), out parsed))
            {
                是否成功 = true;
            }
            else
            {
                是否成功 = false;
                parsed = 0;
            }
            return parsed;
        }

        /// <summary>
        /// 转换为小数类型,两参数可选。如果传入错误文本,则以0输出
        /// <para>参数说明：文本:进行转换的文本</para>
        /// </summary>
        public static double 到小数(this object 文本)
        {
            bool t;
            // Drops the success flag, so text that fails to parse and "0" both give 0.
            return 文本.到小数(out t);
        }

        /// <summary>
        /// 转换为时间类型，两参数可选。如果传入错误文本,则以0001-01-01 00:00:00输出
        /// <para>参数说明：文本:进行转换的文本[,是否成功:判断转换是否成功]</para>
        /// </summary>
        public static DateTime 到时间(this object 文本, out bool 是否成功)
        {
            DateTime time;
            // The flag comes straight from DateTime.TryParse, which reads the text using the
            // current culture's date and time formats.
            是否成功 = DateTime.TryParse(文本.ToString(), out time);
            return time;
        }

        /// <summary>
        /// 转换为时间类型，是否成功参数可选。如果传入错误文本,则以0001-01-01 00:00:00输出
        /// <para>参数说明：文本:进行转换的文本</para>
        /// </summary>
        public static DateTime 到时间(this object 文本)
        {
            bool t;
            // Drops the success flag. Callers that must reject bad text should use the overload
            // with 是否成功.
            return 文本.到时间(out t);
        }

        ///<summary>
        ///时间转换为时分秒（时:分:秒）
        /// </summary>
        /// <param name="time">时间</param>
        public static string 时分秒(this DateTime time)
        {
            // Each part is padded to two digits on a 24-hour clock, so 9:05:03 in the morning
            // gives "09:05:03" and 21:05:03 gives "21:05:03".
            return string.Format("{0}:{1}:{2}", time.Hour.ToString("00"), time.Minute.ToString("00"), time.Second.ToString("00"));
        }

        ///<summary>
        ///时间转换为年月日（年-月-日）
        /// </summary>
        /// <param name="time">时间</param>
        public static string 年月日(this DateTime time)
        {
            // The "0000" and "00" formats pad the year to four digits and the month and day to
            // two, so month 3 and day 5 print as "03" and "05".
            return string.Format("{0}-{1}-{2}", time.Year.ToString("0000"), time.Month.ToString("00"), time.Day.ToString("00"));
        }

        ///<summary>
        ///时间转换为年月日（年月日）
        /// </summary>
        /// <param name="time">时间</param>
        public static string 年月日2(this DateTime time)
        {
            return string.Format("{0}年{1}月{2}日", time.Year.ToString("0000"), time.Month.ToString("00"), time.Day.ToString("00"));
        }

        ///<summary>
        ///时间转换为年月日 时分秒（年-月-日 时:分:秒）
        /// </summary>
        /// <param name="time">时间</param>
        public static string 年月日时分秒(this DateTime time)
        {
            // Joins 年月日 and 时分秒 with one space, giving the fixed-width form yyyy-MM-dd HH:mm:ss,
            // 19 characters long.
            return string.Format("{0}{1}{2}", time.年月日(), " ", time.时分秒());
        }

        ///<summary>
        ///时间转换为年月日 时分秒（年月日 时:分:秒）
        /// </summary>
        /// <param name="time">时间</param>
        public static string 年月日时分秒2(this DateTime time)
        {
            // Same as 年月日时分秒 but with the 年月日2 form for the date part.
            return string.Format("{0}{1}{2}", time.年月日2(), " ", time.时分秒());
        }

        ///<summary>
        ///将日期时间对象转为该日为星期几的数字
        /// </summary>
        /// <param name="time">时间</param>
        public static int 星期几(this DateTime time)
        {
            // DayOfWeek counts Sunday as 0 and Saturday as 6. Sunday is moved to 7, so the result
            // runs from Monday 1 to Sunday 7.
            int weekday = (int)time.DayOfWeek;
            if (weekday == 0)
            {
                weekday = 7;
            }
               
            return weekday;
        }

        ///<summary>
        ///将日期时间对象转为该年该月的天数
        /// </summary>
        /// <param name="time">时间</param>
        public static int 本月天数(this DateTime time)
        {
            // February gives 29 in a leap year and 28 otherwise. The time of day in time plays no
            // part.
            return DateTime.DaysInMonth(time.Year, time.Month);
        }

        ///<summary>
        ///将日期时间对象转为该月的1号
        /// </summary>
        /// <param name="time">时间</param>
        public static DateTime 取月初(this DateTime time)
        {
            // Drops the time of day. The constructor used here gives DateTimeKind.Unspecified
            // whatever the Kind of time.
            return new DateTime(time.Year, time.Month, 1);
        }

        ///<summary>
        ///将日期时间对象转为该月的最后一天
        /// </summary>
        /// <param name="time">时间</param>
        public static DateTime 取月末(this DateTime time)
        {
          // Last day of the month at 23:59:59 with zero milliseconds, so a moment such as
          // 23:59:59.5 on that day compares greater than this value. As with 取月初, the Kind is
          // Unspecified.
          return new DateTime(time.Year, time.Month, time.本月天数(), 23, 59, 59);
        }

        #endregion

        #region 类列表方法

        /// <summary>
        /// 对类列表进行删选操作
        /// <para>参数说明：列表名.筛选(条件) {条件 :对本列表内容进行筛选}</para>
        /// </summary>
        public static 列表<T> 筛选<T>(this 列表<T> dats, 删选条件<T> 筛选条件)
        {
            // Keeps the items for which 筛选条件 returns true, in their input order, in a new list.
            // The source is not changed, and an empty input gives an empty list.
            var list = new 列表<T>();
            foreach (T t in dats)
            {
                if (筛选条件(t))
                {
                    list.Add(t);
                }
            }
            return list;
        }

        /// <summary>
        /// 对类列表进行删除重复操作
        /// <para>参数说明：列表名.删除重复(条件) {条件 :对本列表内容进行筛选}</para>
        /// </summary>
        public static 列表<T> 删除重复<T>(this 列表<T> dats, 一参数<T> 重复内容)
        {
            var list = new 列表<T>();
            for (var i = 0; i < dats.Count; i++)
            {
                var t = dats[i];
                // An item is kept only if no item kept so far has the same key, so the first
                // occurrence of each key wins and input order is kept. The key delegate runs for
                // both items on every comparison, and keys are compared with ==, so equality
                // follows that operator for the delegate's return type. Keys A, B, A keep only the
                // first two items.
                if (list.Where(a => 重复内容(a) == 重复内容(t)).Count() == 0)
                {
                    list.Add(t);
                }
            }
            return list;
        }
        /// <summary>
        /// 对类列表进行删除重复操作
        /// <para>参数说明：列表名.删除重复()</para>
        /// </summary>
        public static 列表<T> 删除重复<T>(this 列表<T> dats)
        {
            var list = new 列表<T>();
            for (var i = 0; i < dats.Count; i++)
            {
                var t = dats[i];
                // Duplicates are judged by their ToString text, so distinct objects that print
                // alike count as one. The doubles 1.0 and 1 both print "1", so only the first is
                // kept. A null item throws.
                if (list.Where(a => a.ToString() == t.ToString()).Count() == 0)
                {
                    list.Add(t);
                }
            }
            return list;
        }


        /// <summary>
        /// 对类列表进行分组操作。
        /// <para>参数说明：1.列表中的项目按照指定的属性或函数进行分组,参数1:类列表名;参数2:分组类型,多个相同的分类属性和函数需要合并时调用。</para>
        /// </summary>
        public static 列表<列表<T>> 分组<T>(this 列表<T> list, 二参数<T> fun)
        {
            // Each item is tested against the first item of every existing group, in creation
            // order, as fun(head, item). It joins the first group that matches, or else starts a
            // new group. With [1,2,3,4] and a rule that is true for equal parity, the result is
            // [[1,3],[2,4]]. A group is created only with an item in it, so groups[j][0] always
            // exists.
            var groups = new 列表<列表<T>>();
            for (var i = 0; i < list.Count; i++)
            {
                var canAdd = true;
                for (var j = 0; j < groups.Count; j++)
                {
                    if (fun(groups[j][0], list[i]))
                    {
                        canAdd = false;
                        groups[j].Add(list[i]);
                        break;
                    }
                }
                if (canAdd)
                {
                    groups.Add(new 列表<T> { list[i] });
                }
            }

            return groups;
        }
        /// <summary>
        /// 对类列表进行分组操作
        /// <para>参数说明：列表中的项目按照指定的属性或函数进行分组,参数1:类列表名</para>
        /// </summary>
        public static 列表<列表<T>> 分组<T>(this 列表<T> list)
        {
            // Same grouping as above, but two items match when their ToString texts are equal. A
            // null item throws when ToString is called.
            var groups = new 列表<列表<T>>();
            for (var i = 0; i < list.Count; i++)
            {
                var canAdd = true;
                for (var j = 0; j < groups.Count; j++)
                {
                    var val = groups[j][0];
                    if (val.ToString() == list[i].ToString())
                    {
                        canAdd = false;
                        groups[j].Add(list[i]);
                        break;
                    }
                }
                if (canAdd)
                {
                    groups.Add(new 列表<T> { list[i] });
                }
            }

            return groups;
        }

        /// <summary>
        /// 对类列表进行排序操作。
        /// <para>参数说明：1.根据方法指定的规则对类列表进行排序(根据元素自身比较);参数1:类列表名;参数2:比较规则。方法会根据规则排序类列表</para>
        /// </summary>
        public static 列表<T> 排序<T>(this 列表<T> ok, 二参数<T> function)
        {
            // Works on a copy, so the caller's list keeps its order. function(a, b) returning true
            // means a must come after b, so a rule such as a > b sorts ascending.
            var list = ok.到列表<T>();
            if (list.Count <= 1)
            {
                return list;
            }
            // The gaps run Count/2, Count/4 and so on down to 1; for Count 5 that is 2, then 1. A
            // pass with gap g only moves items at positions 0, g, 2g and so on. The last pass,
            // with gap 1, is a full insertion sort over every position, and that pass leaves the
            // whole list ordered by function.
            for (var i = list.Count / 2; i > 0; i /= 2)
            {
                for (var j = i; j < list.Count; j += i)
                {
                    var t = list[j];
                    // Moves earlier items that must come after t up by one gap. If the moves reach
                    // position 0, t goes there; otherwise t lands just above the first item that
                    // does not move. For [3,1,2] with a > b: j=1 moves 3 up and puts 1 at position
                    // 0, giving [1,3,2]; j=2 moves 3 up, stops at 1 and gives [1,2,3].
                    for (var x = j - i; x >= 0; x -= i)
                    {
                        if (function(list[x], t))
                        {
                            list[x + i] = list[x];
                            if (x != 0)
                            {
                                continue;
                            }
                            list[x] = t;
                            break;
                        }
                        // function returned false, so list[x] may stay before t, and t takes the
                        // slot just above it.
                        list[x + i] = t;
                        break;
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// Only 比较大小 calls this, on both texts, before the date stage. It removes 年 and trims
        /// trailing characters. It then turns 月 into '-', 日 into a space, and 號, 時 and 分 into ':',
        /// and removes 小, 钟 and 秒, so DateTime.TryParse can read the result.
        /// </summary>
        private static string ToTime(string time)
        {
            while (time.Contains("年"))
            {
                time = time.Replace("年", "");
            }
            // Runs after 年 is removed and before the other marks are replaced, so a trailing mark
            // is dropped here when Z.isInt rejects it. The loop stops at length 1, so a
            // one-character text is never emptied.
            while (time.Length > 1)
            {
                char c = time[time.Length - 1];
                if (CoreSYS.Z.isInt(c.ToString()))
                {
                    break;
                }
                time = time.Substring(0, time.Length - 1);
            }
            while (time.Contains("月"))
            {
                time = time.Replace("月", "-");
            }
            while (time.Contains("日"))
            {
                time = time.Replace("日", " ");
            }
            time = time.Replace("號", ":");
            time = time.Replace("時", ":");
            while (time.Contains("小"))
            {
                time = time.Replace("小", "");
            }
            time = time.Replace("分", ":");
            while (time.Contains("钟"))
            {
                time = time.Replace("钟", "");
            }
            time = time.Replace("秒", "");
            return time;
        }

        /// <summary>
        /// Returns true when a should be placed after b. Both texts must succeed at the same stage:
        /// long, then double, then DateTime after ToTime, then text comparison. "10" against "9" is
        /// settled as longs (true), though a text comparison would put "10" first. "10" against
        /// "9.5" fails the long stage and is settled as doubles.
        /// </summary>
        private static bool 比较大小<T>(T a, T b)
        {
            string text = a.ToString();
            string value = b.ToString();
            long longA;
            long longB;
            if (long.TryParse(text, out longA) && long.TryParse(value, out longB))
            {
                return longA > longB;
            }
            double doubleA;
            double doubleB;
            if (double.TryParse(text, out doubleA) && double.TryParse(value, out doubleB))
            {
                return doubleA > doubleB;
            }
            DateTime t;
            DateTime t2;
            if (DateTime.TryParse(ToTime(text), out t) && DateTime.TryParse(ToTime(value), out t2))
            {
                // Equal times return true at this stage, while the number stages return false for
                // equal values.
                return DateTime.Compare(t, t2) >= 0;
            }
            // Compares both ways and checks which result is larger, which is true when text sorts
            // after value under the invariant culture. "b" against "a" gives 1 > -1, true. Equal
            // texts give 0 > 0, false.
            return string.Compare(text, value, StringComparison.InvariantCulture) > string.Compare(value, text, StringComparison.InvariantCulture);
        }

       /// <summary>
       /// 对类列表进行升序操作
       /// </summary>
        public static 列表<T>升序<T>(this 列表<T> ok)
        {
            // Copies the list and gives the copy to LinqExp.SortSky with 比较大小(a, b) as the rule,
            // then returns that copy. The caller's list is never passed to SortSky.
            var list = ok.到列表<T>();
            CoreSYS.LinqExp.SortSky(list, delegate (T a, T b)
            {
                return 比较大小(a, b);
            });
            return list;
        }

        /// <summary>
        /// 对类列表进行排序操作
        /// <para>参数说明：1.根据方法指定的规则对类列表进行降序排序(当满足条件时【例如同时满足数字、时间、文本1参数排序】其中符合数字的排首然后时间后文本);参数1:类列表名。方法会根据规则排序类列表</para>
        /// </summary>
        public static 列表<T> 降序<T>(this 列表<T> ok)
        {
            // Same as 升序, but the arguments to 比较大小 are swapped, so the rule is true when b would
            // come after a. A list of zero or one item returns its copy without calling SortSky.
            列表<T> list = ok.ToList<T>();
            if (list.Count <= 1)
            {
                return list;
            }
            CoreSYS.LinqExp.SortSky<T>(list, delegate (T a, T b)
            {
                return 比较大小(b, a);
            });
            return list;
        }

        /// <summary>
        /// 对类列表进行筛选操作
        /// <para>参数说明：列表名.筛选(条件) {条件 :对本列表内容进行筛选}</para>
        /// </summary>
        public static List<T> 筛选<T>(this List<T> dats, 删选条件<T> 筛选条件)
        {
            // Builds a new 列表<T> and returns it as the declared List<T>. Items keep input order,
            // and the source list is unchanged.
            var list = new 列表<T>();
            foreach (T t in dats)
            {
                if (筛选条件(t))
                {
                    list.Add(t);
                }
            }
            return list;
        }

        /// <summary>
        /// 对类列表进行删除重复操作
        /// <para>参数说明：列表名.删除重复(条件) {条件 :对本列表内容进行筛选}</para>
        /// </summary>
        public static List<T> 删除重复<T>(this List<T> dats, 一参数<T> 重复内容)
        {
            // Same first-occurrence rule as the 列表 overload: a key is compared with == against
            // each kept item's key, and the earliest item for a key stays.
            var list = new 列表<T>();
            for (var i = 0; i < dats.Count; i++)
            {
                var t = dats[i];
                if (list.Where(a => 重复内容(a) == 重复内容(t)).Count() == 0)
                {
                    list.Add(t);
                }
            }
            return list;
        }

        /// <summary>
        /// 对类列表进行删除重复操作
        /// <para>参数说明：列表名.删除重复()</para>
        /// </summary>
        public static List<T> 删除重复<T>(this List<T> dats)
        {
            // Same as the 列表 overload: items are compared by ToString text, and the first
            // occurrence of each text stays.
            var list = new 列表<T>();
            for (var i = 0; i < dats.Count; i++)
            {
                var t = dats[i];
                if (list.Where(a => a.ToString() == t.ToString()).Count() == 0)
                {
                    list.Add(t);
                }
            }
            return list;
        }


        /// <summary>
        /// 对类列表进行分组操作。
        /// <para>参数说明：1.列表中的项目按照指定的属性或函数进行分组,参数1:类列表名;参数2:分组类型,多个相同的分类属性和函数需要合并时调用。</para>
        /// </summary>
        public static List<List<T>> 分组<T>(this List<T> list, 二参数<T> fun)
        {
            // Same grouping rule as the 列表 overload, but the result holds plain List<T> groups.
            var groups = new List<List<T>>();
            for (var i = 0; i < list.Count; i++)
            {
                var canAdd = true;
                for (var j = 0; j < groups.Count; j++)
                {
                    if (fun(groups[j][0], list[i]))
                    {
                        canAdd = false;
                        groups[j].Add(list[i]);
                        break;
                    }
                }
                if (canAdd)
                {
                    groups.Add(new List<T> { list[i] });
                }
            }

            return groups;
        }

        /// <summary>
        /// 对类列表进行分组操作
        /// <para>参数说明：列表中的项目按照指定的属性或函数进行分组,参数1:类列表名</para>
        /// </summary>
        public static List<List<T>> 分组<T>(this List<T> list)
        {
            // Groups by ToString text. New groups are created as 列表<T> and stored in the
            // List<List<T>> result.
            var groups = new List<List<T>>();
            for (var i = 0; i < list.Count; i++)
            {
                var canAdd = true;
                for (var j = 0; j < groups.Count; j++)
                {
                    var val = groups[j][0];
                    if (val.ToString() == list[i].ToString())
                    {
                        canAdd = false;
                        groups[j].Add(list[i]);
                        break;
                    }
                }
                if (canAdd)
                {
                    groups.Add(new 列表<T> { list[i] });
                }
            }

            return groups;
        }

      /// <summary>
      /// 对类列表进行排序操作。
      /// <para>参数说明：1.根据方法指定的规则对类列表进行排序(根据元素自身比较);参数1:类列表名;参数2:比较规则。方法会根据规则排序类列表</para>
      /// </summary>
        public static List<T> 排序<T>(this List<T> ok, 二参数<T> function)
        {
            // Same gap-halving insertion procedure as the 列表 overload, applied to a 列表 copy that
            // is returned as List<T>.
            var list = ok.到列表<T>();
            if (list.Count <= 1)
            {
                return list;
            }
            for (var i = list.Count / 2; i > 0; i /= 2)
            {
                for (var j = i; j < list.Count; j += i)
                {
                    var t = list[j];
                    for (var x = j - i; x >= 0; x -= i)
                    {
                        if (function(list[x], t))
                        {
                            list[x + i] = list[x];
                            if (x != 0)
                            {
                                continue;
                            }
                            list[x] = t;
                            break;
                        }
                        list[x + i] = t;
                        break;
                    }
                }
            }
            return list;
        }

       /// <summary>
       /// 对类列表进行升序操作
       /// <para>参数说明：1.根据方法指定的规则对类列表进行升序排序(当满足条件时【例如同时满足数字、时间、文本1参数排序】其中符合数字的排首然后时间后文本);参数1:类列表名。方法会根据规则排序类列表</para>
       /// </summary>
        public static List<T> 升序<T>(this List<T> ok)
        {
            // Copies into a 列表 before sorting, so SortSky gets the same type as in the 列表 overload
            // and the caller's List keeps its order.
            var list = ok.到列表<T>();
            CoreSYS.LinqExp.SortSky(list, delegate (T a, T b)
            {
                return 比较大小(a, b);
            });
            return list;
        }

        /// <summary>
        /// 对类列表进行降序操作
        /// <para>参数说明：1.根据方法指定的规则对类列表进行降序排序(当满足条件时【例如同时满足数字、时间、文本1参数排序】其中符合数字的排首然后时间后文本);参数1:类列表名。方法会根据规则排序类列表</para>
        /// </summary>
        public static List<T> 降序<T>(this List<T> ok)
        {
            // ToList here makes a 列表<T> copy. Zero or one item returns that copy directly, as in
            // the 列表 overload.
            列表<T> list = ok.ToList<T>();
            if (list.Count <= 1)
            {
                return list;
            }
            CoreSYS.LinqExp.SortSky<T>(list, delegate (T a, T b)
            {
                return 比较大小(b, a);
            });
            return list;
        }

        #endregion

        #region 文本处理

        /// <summary>
        /// 对文本进行分割操作（每切割一次会创建一个列表项目）
        /// <para>参数说明：列表名.分割(要分割的文本) {要分割的文本 : 进行切割的文字/符号}</para>
        /// </summary>
        public static 列表<string> 分割(this string 欲切割的文本,string 用于切割的文本)
        {
            // Swaps every separator for a backtick and then splits on backticks, so backticks
            // already in the text split too: "a,b`c" split on "," gives a, b and c. Adjacent
            // separators give empty items: "a,,b" gives a, an empty text and b. string.Replace
            // throws for a null or empty separator.
            var 文本 = 欲切割的文本.Replace(用于切割的文本, "`");
            return 文本.Split('`').到列表<string>();
        }

        /// <summary>
        /// 对文本进行获取数字操作，可获取此文本内所有数字内容
        /// <para>参数说明：欲获取的文本.取数字部分()</para>
        /// </summary>
        public static string 取数字部分(this string txt)
        {
            // Runs of digits are kept, and each run of other characters is reduced to a single
            // backtick. For example, "a12b3" gives "`12`3". A leading non-digit also yields a
            // backtick, because needMark starts as true.
            var text = "";
            var needMark = true;
            for (var i = 0; i < txt.Length; i++)
            {
                // Each character is tested as a one-character string through 是否数字, while 取非数字部分
                // passes the char itself to YZ.isNum.
                if (txt[i].ToString().是否数字())
                {
                    needMark = true;
                    text += txt[i];
                }
                else
                {
                    if (needMark)
                    {
                        text += "`";
                    }
                    needMark = false;
                }
            }
            return text;
        }

        /// <summary>
        /// 对文本进行获取非数字操作，可获取此文本内所有非数字
        /// <para>参数说明：欲获取的文本.取非数字部分()</para>
        /// </summary>
        public static string 取非数字部分(this string txt)
        {
            // Mirror of 取数字部分. Characters that YZ.isNum rejects are kept, and each run of
            // characters it accepts, including a leading run, becomes one backtick.
            var text = "";
            var needMark = true;
            for (var i = 0; i < txt.Length; i++)
            {
                if (CoreSYS.YZ.isNum(txt[i]))
                {
                    if (needMark)
                    {
                        text += "`";
                    }
                    needMark = false;
                }
                else
                {
                    text += txt[i];
                    needMark = true;
                }
            }
            return text;
        }

        /// <summary>
        /// 对文本进行获取字母操作，可获取此文本内所有字母文本
        /// <para>参数说明：欲获取的文本.取字母部分()</para>
        /// </summary>
        public static string 取字母部分(this string txt)
        {
            // Same run-collapsing pattern as 取数字部分, with YZ.isABC as the test. Accepted characters
            // are kept, and each run of other characters, including a leading one, becomes one
            // backtick.
            var text = "";
            var needMark = true;
            for (var i = 0; i < txt.Length; i++)
            {
                if (CoreSYS.YZ.isABC(txt[i]))
                {
                    needMark = true;
                    text += txt[i];
                }
                else
                {
                    if (needMark)
                    {
                        text += "`";
                    }
                    needMark = false;
                }
            }
            return text;
        }

        /// <summary>
        /// 对文本进行获取汉字操作，可获取此文本内所有汉字文本
        /// <para>参数说明：欲获取的文本.取汉字部分()</para>
        /// </summary>
        public static string 取汉字部分(this string txt)
        {
            // Same pattern with YZ.isHZ as the test, so the backticks mark where runs of other
            // characters were.
            var text = "";
            var needMark = true;
            for (var i = 0; i < txt.Length; i++)
            {
                if (CoreSYS.YZ.isHZ(txt[i]))
                {
                    needMark = true;
                    text += txt[i];
                }
                else
                {
                    if (needMark)
                    {
                        text += "`";
                    }
                    needMark = false;
                }
            }
            return text;
        }


        /// <summary>
        /// 对文本进行区间截取操作,获取开始文本与结束文本之间的内容，不含自身内容
        /// <para>参数说明：欲要截取的文本.区间截取("开始文本","结束文本")</para>
        /// </summary>
        public static string 区间截取(this string 欲截取的文本, string 开始文本, string 结束文本)
        {
            // Passes true as the last argument. The three other 区间截取 overloads choose the TextReOp
            // method by whether each bound is a text or a position.
            return CoreSYS.Text.TextReOp.GetA__B_One(欲截取的文本, 开始文本, 结束文本, true);
        }

        /// <summary>
        /// 对文本进行区间截取操作,获取开始文本与结束文本之间的内容，不含自身内容
        /// <para>参数说明：欲要截取的文本.全区间截取("开始文本","结束文本")需要与列表命令配合使用</para>
        /// </summary>
        public static 列表<string> 全区间截取(this string 欲截取的文本, string 开始文本, string 结束文本)
        {
            // The TextReOp.GetA__B result is copied into a new 列表<string>, so this class's list
            // methods can be chained on it.
            return CoreSYS.Text.TextReOp.GetA__B(欲截取的文本, 开始文本, 结束文本, true).到列表<string>();
        }
        /// <summary>
        /// 对文本进行区间截取操作,获取指定位置与结束文本之间的内容，不含自身内容
        /// <para>参数说明：欲要截取的文本.区间截取(开始位置,"结束文本")</para>
        /// </summary>
        public static string 区间截取(this string 欲截取的文本, int 开始位置, string 结束文本)
        {
            return CoreSYS.Text.TextReOp.GetNum_B(欲截取的文本, 开始位置, 结束文本, true);
        }

        /// <summary>
        /// 对文本进行区间截取操作,获取开始文本与指定位置之间的内容，不含自身内容
        /// <para>参数说明：欲要截取的文本.区间截取("开始文本",指定位置)</para>
        /// </summary>
        public static string 区间截取(this string 欲截取的文本, string 开始文本, int 结束位置)
        {
            return CoreSYS.Text.TextReOp.GetA_Num(欲截取的文本, 开始文本, 结束位置, true);
        }

        /// <summary>
        /// 对文本进行区间截取操作 获取开始指定位置与结束指定位置之间的内容
        /// <para>参数说明：欲要截取的文本.区间截取(开始位置,结束位置)</para>
        /// </summary>
        public static string 区间截取(this string 欲截取的文本, int 开始位置, int 结束位置)
        {
            // This is the only position-only form, and unlike the other three overloads it passes
            // no trailing flag.
            return CoreSYS.Text.TextReOp.GetA___B(欲截取的文本, 开始位置, 结束位置);
        }

        /// <summary>
        /// 对文本进行获取文本左边操作,获取文本左边指定字数为一个新文本(若获取的字数大于总字数则返回原内容)
        /// <para>参数说明：欲要截取的文本.取文本左边(要获取字数)</para>
        /// </summary>
        public static string 取文本左边(this string 欲截取的文本, int 截取字符数)
        {
            // A null text or a count of zero or less returns an empty text instead of throwing,
            // and a count at or above Length returns the whole text. Otherwise "abcdef" with 2
            // gives "ab".
            if (欲截取的文本 == null)
            {
                return "";
            }
            if (截取字符数 <= 0)
            {
                return "";
            }
            if (截取字符数 >= 欲截取的文本.Length)
            {
                return 欲截取的文本;
            }
            return 欲截取的文本.Substring(0, 截取字符数);
        }

        /// <summary>
        /// 对文本进行获取文本右边操作,获取文本右边指定字数为一个新文本(若获取的字数大于总字数则返回原内容)
        /// <para>参数说明：欲要截取的文本.取文本右边(要获取字数)</para>
        /// </summary>
        public static string 取文本右边(this string 欲截取的文本, int 截取字符数)
        {
            // Same guards as 取文本左边. "abcdef" with 2 takes Substring(4, 2) and gives "ef".
            if (欲截取的文本 == null)
            {
                return "";
            }
            if (截取字符数 <= 0)
            {
                return "";
            }
            if (截取字符数 >= 欲截取的文本.Length)
            {
                return 欲截取的文本;
            }
            return 欲截取的文本.Substring(欲截取的文本.Length - 截取字符数, 截取字符数);
        }

        /// <summary>
        /// 对文本进行获取文本中间操作,获取文本中间指定位置与指定字数为一个新文本(若指定开始位置和指定字数不符合逻辑则返回空内容)
        /// <para>参数说明：欲要截取的文本.取文本中间(开始位置，要获取字数)</para>
        /// </summary>
        public static string 取文本中间(this string 欲截取的文本, int 开始位置, int 截取字符数)
        {
            // The start must lie between 0 and Length-1 and the count must be positive, or the
            // result is empty. A count that runs past the end is cut down: "abcdef" from 4 with 5
            // becomes Substring(4, 2), which is "ef".
            if (欲截取的文本 == null)
            {
                return "";
            }
            if (开始位置 < 0)
            {
                return "";
            }
            if (开始位置 >= 欲截取的文本.Length)
            {
                return "";
            }
            if (截取字符数 <= 0)
            {
                return "";
            }
            if (开始位置 + 截取字符数 > 欲截取的文本.Length)
            {
                截取字符数 = 欲截取的文本.Length - 开始位置;
            }
            return 欲截取的文本.Substring(开始位置, 截取字符数);
        }




        #endregion

        #region 文本处理

        /// <summary>
        /// 对小数进行四舍五入操作 【忽略n位小数部分，然后进位处理。
        /// <para>参数说明：要处理的小数.四舍五入() 【附加参数】指定保留小数位。省略2位小数</para>
        /// </summary>
        public static double 四舍五入(this double 数字,int 小数位=2)
        {
            // Delegates to RoundOp.Round in the 四舍五入 mode. 小数位 defaults to 2.
            return CoreSYS.RoundOp.Round(数字, 小数位, CoreSYS.RoundType.四舍五入);
        }
        /// <summary>
        /// 对文本中的小数进行四舍五入操作 【忽略n位小数部分，然后进位处理。
        /// <para>参数说明：要处理的文本.四舍五入() 【附加参数】指定保留小数位。省略2位小数</para>
        /// </summary>
        public static string 四舍五入(this string 文本,int 小数位=2)
        {
            // The text is parsed with 到小数, so text that does not parse is rounded as 0 instead of
            // throwing. The result is the text returned by RoundOp.RoundText.
            double 数字 = 到小数(文本);
            return CoreSYS.RoundOp.RoundText(数字, 小数位, CoreSYS.RoundType.四舍五入);
        }

        /// <summary>
        /// 对小数进行四舍六入操作 【忽略n位小数部分，然后进位处理。
        /// <para>参数说明：要截取的小数.四舍六入() 【附加参数】指定保留小数位。省略2位小数</para>
        /// </summary>
        public static double 四舍六入(this double 数字, int 小数位=2)
        {
            return CoreSYS.RoundOp.Round(数字, 小数位, CoreSYS.RoundType.四舍六入);
        }

        /// <summary>
        /// 对文本中的小数进行四舍六入操作 【忽略n位小数部分，然后进位处理。
        /// <para>参数说明：要截取的小数.四舍六入() 【附加参数】指定保留小数位。省略2位小数</para>
        /// </summary>
        public static string 四舍六入(this string 文本,int 小数位=2)
        {
            // As in the text form of 四舍五入, text that does not parse is treated as 0 before
            // RoundOp.RoundText is called in the 四舍六入 mode.
            double 数字 = 到小数(文本);
            return CoreSYS.RoundOp.RoundText(数字, 小数位, CoreSYS.RoundType.四舍六入);
        }
        /// <summary>
        /// 对文本进行简单替换处理，将欲替换的文本之中指定的内容替换为指定的内容,
        /// <para>参数说明：欲替换文本.简单替换(要替换的内容,替换后的内容)</para>
        /// </summary>
        public static string 简单替换(this string 欲替换的文本, string 替换前的文本,string 替换后的文本)
        {
            // A null text gives an empty text. Otherwise string.Replace changes every occurrence,
            // and it throws for a null or empty 替换前的文本.
            if (欲替换的文本 == null)
            {
                return "";
            }
            return 欲替换的文本.Replace(替换前的文本,替换后的文本);
        }

        /// <summary>
        /// 对文本进行区间替换处理，将欲替换的文本之中指定的区间内容替换为指定的内容
        /// <para>参数说明：欲要进行替换的文本.区间替换("开始文本","结束文本,"替换后的文本")</para>
        /// </summary>
        public static string 区间替换(this string 欲替换的文本, string 开始文本, string 结束文本,string 替换后的文本)
        {
            // The four 区间替换 overloads differ only in whether each bound is a text or a position,
            // and all pass false for the two trailing flags.
            return CoreSYS.Text.TextReOp.A___B(欲替换的文本, 开始文本, 结束文本,替换后的文本, false, false);
        }
        /// <summary>
        /// 对文本进行区间替换处理，将欲替换的文本之中指定的区间内容替换为指定的内容
        /// <para>参数说明：欲要进行替换的文本.区间替换(开始位置,"结束文本,"替换后的文本")</para>
        /// </summary>
        public static string 区间替换(this string 欲替换的文本, int 开始位置, string 结束文本, string 替换后的文本)
        {
            return CoreSYS.Text.TextReOp.Num___B(欲替换的文本, 开始位置, 结束文本, 替换后的文本, false, false);
        }
        /// <summary>
        /// 对文本进行区间替换处理，将欲替换的文本之中指定的区间内容替换为指定的内容
        /// <para>参数说明：欲要进行替换的文本.区间替换("开始文本",结束位置,"替换后的文本")</para>
        /// </summary>
        public static string 区间替换(this string 欲替换的文本, string 开始文本, int 结束位置, string 替换后的文本)
        {
            return CoreSYS.Text.TextReOp.A___Num(欲替换的文本, 开始文本, 结束位置, 替换后的文本, false, false);
        }
        /// <summary>
        /// 对文本进行区间替换处理，将欲替换的文本之中指定的区间内容替换为指定的内容
        /// <para>参数说明：欲要进行替换的文本.区间替换(开始位置,结束位置,"替换后的文本")</para>
        /// </summary>
        public static string 区间替换(this string 欲替换的文本, int 开始位置, int 结束位置, string 替换后的文本)
        {
            return CoreSYS.Text.TextReOp.A___B(欲替换的文本, 开始位置,结束位置,替换后的文本, false, false);
        }
        #endregion


        #region 判断数据类型
        /// <summary>
        /// 查看obj中是否为汉字
        /// </summary>
        public static bool 是否汉字(this object obj)
        {
            // Passes the whole ToString text to YZ.isHZ, not single characters. 是否数字 and 是否字母 do
            // the same with YZ.isNum and YZ.isABC.
            return CoreSYS.YZ.isHZ(obj.ToString());
        }

        /// <summary>
        /// 查看obj中是否为数字
        /// </summary>
        public static bool 是否数字(this object obj)
        {
            return CoreSYS.YZ.isNum(obj.ToString());
        }

        /// <summary>
        /// 查看obj中是否为英文字母
        /// </summary>
        public static bool 是否字母(this object obj)
        {
            return CoreSYS.YZ.isABC(obj.ToString());
        }

        /// <summary>
        /// 查看obj中是否为整数
        /// </summary>
        public static bool 是否整数(this object obj)
        {
            // int.TryParse uses the current culture. "3.0" and texts outside the int range return
            // false, although 是否小数 accepts them.
            int parsed;
            string s = obj.ToString();
            return int.TryParse(s, out parsed);
        }

        /// <summary>
        /// 查看obj中是否为小数
        /// </summary>
        public static bool 是否小数(this object obj)
        {
            // Any text that double.TryParse accepts counts, so whole numbers such as "3" return
            // true as well.
            double parsed;
            string s = obj.ToString();
            return double.TryParse(s, out parsed);
        }

        /// <summary>
        /// 查看obj中是否为时间
        /// </summary>
        public static bool 是否时间(this object obj)
        {
            // Uses the same DateTime.TryParse call as 到时间, so this is true exactly when 到时间
            // reports success.
            DateTime time;
            string s = obj.ToString();
            return DateTime.TryParse(s, out time);
        }

        /// <summary>
        /// 查看obj中是否比指定值大[默认不指定为比0大]
        /// </summary>
        /// <param name="obj">用于进行查看的文本数据</param>
        public static bool 是否大于(this object obj, double 指定的值 = 0)
        {
            // Text that does not parse as a double returns false, so for "abc" both 是否大于 and
            // 是否小于等于 are false. The four comparison checks are therefore not opposites of each
            // other for such input. "5".是否大于() is true because 5 > 0.
            double parsed;
            string s = obj.ToString();
            return double.TryParse(s, out parsed) && parsed > 指定的值;
        }

        /// <summary>
        /// 查看obj中是否比指定值小[默认不指定为比0小]
        /// </summary>
        /// <param name="obj">用于进行查看的文本数据</param>
        public static bool 是否小于(this object obj, double 指定的值 = 0)
        {
            double parsed;
            string s = obj.ToString();
            // "0" gives false here with the default limit, but true for 是否小于等于 and 是否大于等于.
            return double.TryParse(s, out parsed) && parsed < 指定的值;
        }

        /// <summary>
        /// 查看obj中是否比指定值大或等于[默认不指定为比0大或等于]
        /// </summary>
        /// <param name="obj">用于进行查看的文本数据</param>
        public static bool 是否大于等于(this object obj, double 指定的值 = 0)
        {
            double parsed;
            string s = obj.ToString();
            // With the default limit, "0" is true here and false for 是否大于.
            return double.TryParse(s, out parsed) && parsed >= 指定的值;
        }

        /// <summary>
        /// 查看obj中是否比指定值小或等于[默认不指定为比0小或等于]
        /// </summary>
        /// <param name="obj">用于进行查看的文本数据</param>
        public static bool 是否小于等于(this object obj, double 指定的值 = 0)
        {
            double parsed;
            string s = obj.ToString();
            return double.TryParse(s, out parsed) && parsed <= 指定的值;
        }
        #endregion
    }
}
