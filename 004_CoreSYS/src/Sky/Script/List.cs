/*
 * 列表<T> is a List<T> that converts implicitly into string, double, int or DateTime lists, so
 * script code can pass one list type where another is expected. Each conversion builds a new list
 * of the same length, converting elements one by one in order and leaving the source unchanged.
 */
using System;
using System.Collections.Generic;
using ValueConversion;

namespace Sky.Script
{
    /// <summary>
    /// 列表，支持隐式类型转换。
    /// </summary>
    public class 列表<T> : List<T>
    {
        /// <summary>
        /// 转为字符串列表。
        /// </summary>
        public static implicit operator 列表<string>(列表<T> val)
        {
            列表<string> list = new 列表<string>();

            for (int i = 0; i < val.Count; i++)
            {
                // A null element makes ToString throw; for example, [1, 2] becomes ["1", "2"].
                list.Add(val[i].ToString());
            }

            return list;
        }

        /// <summary>
        /// 转为浮点类型列表。
        /// </summary>
        public static implicit operator 列表<double>(列表<T> val)
        {
            列表<double> list = new 列表<double>();

            for (int i = 0; i < val.Count; i++)
            {
                // Converting each element is left to TextConverter, so how unparsable elements are
                // handled depends on it.
                list.Add(TextConverter.ToDouble(val[i]));
            }

            return list;
        }

        /// <summary>
        /// 转为int列表
        /// </summary>
        public static implicit operator 列表<int>(列表<T> val)
        {
            列表<int> list = new 列表<int>();

            for (int i = 0; i < val.Count; i++)
            {
                list.Add(TextConverter.ToInt(val[i]));
            }

            return list;
        }

        /// <summary>
        /// 转为日期列表
        /// </summary>
        public static implicit operator 列表<DateTime>(列表<T> val)
        {
            列表<DateTime> list = new 列表<DateTime>();

            for (int i = 0; i < val.Count; i++)
            {
                list.Add(TextConverter.ToDate(val[i]));
            }

            return list;
        }
    }
}
