/*
 * Extension and static helpers over lists and sequences: a lazy filter that keeps the first
 * element per key, two grouping routines that compare each item with the first member of every
 * existing group, in-place removal of null entries, and an in-place gap-halving insertion sort
 * driven by a caller-supplied comparison. The methods share no state; the grouping methods return
 * new lists, while DelNull and SortSky modify the list they are given.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace CoreSYS
{
    /// <summary>
    /// 表达树帮助类
    /// </summary>
    public static partial class LinqExp
    {
        /// <summary>
        /// 按照指定属性过滤重复字段
        /// </summary>
        /// <typeparam name="TSource">类型</typeparam>
        /// <typeparam name="TKey">属性</typeparam>
        /// <param name="source"></param>
        /// <param name="keySelector">键选择器</param>
        /// <returns></returns>
        public static IEnumerable<TSource> Distinct<TSource, TKey>(this IEnumerable<TSource> source, Func<TSource, TKey> keySelector)
        {
            // Keys are compared with the default equality comparer of TKey, and the set lives for
            // one enumeration only, since the method is an iterator and runs lazily.
            var knownKeys = new HashSet<TKey>();
            foreach (TSource element in source)
            {
                // Add returns false for a key already seen, so only the first element per key is
                // yielded; keys 1, 2, 1 yield the first and second elements.
                if (knownKeys.Add(keySelector(element)))
                {
                    yield return element;
                }
            }
        }

        /// <summary>
        /// 分组方法
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="list"></param>
        /// <param name="fun"></param>
        /// <returns></returns>
        public static List<List<T>> FenZu<T>(List<T> list, FenZuFun<T> fun)
        {
            List<List<T>> res = new List<List<T>>();
            for (int i = 0; i < list.Count; i++)
            {
                bool isNew = true;
                for (int j = 0; j < res.Count; j++)
                {
                    // Each item is tested against the first member of each group in creation order
                    // and joins the first group that matches; an item matching none starts a new
                    // group, so group order follows first appearance.
                    if (fun(res[j][0], list[i]))
                    {
                        isNew = false;
                        res[j].Add(list[i]);
                        break;
                    }
                }
                if (isNew)
                    res.Add(new List<T> { list[i] });
            }
            return res;
        }

        /// <summary>
        /// 分组方法（带索引）
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="list"></param>
        /// <param name="fun"></param>
        /// <returns></returns>
        public static List<List<T>> FenZu2<T>(List<T> list, FenZuFun2<T> fun)
        {
            List<List<T>> res = new List<List<T>>();
            for (int i = 0; i < list.Count; i++)
            {
                bool isNew = true;
                for (int j = 0; j < res.Count; j++)
                {
                    // Same as FenZu, but the delegate also gets the item's index in list (i) and
                    // the candidate group's index in res (j).
                    if (fun(res[j][0], list[i], i, j))
                    {
                        isNew = false;
                        res[j].Add(list[i]);
                        break;
                    }
                }
                if (isNew)
                    res.Add(new List<T> { list[i] });
            }
            return res;
        }

        /// <summary>
        /// 移除集合中的空值
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="data"></param>
        public static void DelNull<T>(this List<T> data)
        {
            for (int i = 0; i < data.Count; i++)
            {
                if (data[i] == null)
                {
                    data.RemoveAt(i);
                    // Removal shifts the next element into slot i, so i is stepped back to test
                    // that slot again; for [a, null, null, b] both nulls are removed.
                    i--;
                }
            }
        }

        /// <summary>
        ///   希尔排序本质
        /// </summary>
        /// <param name="data"></param>
        public static void SortSky<T>(this List<T> data,PXOBJ<T> fun)
        {
            if (data.Count <= 1) return;
            int gap = data.Count / 2;//设置初始分割数量
            while (gap > 0)
            {
                for (int i = gap; i < data.Count; i++)  //从组与组间隔为1的第二组开始，
                {
                    T temp = data[i];//temp储存无序的第一个数

                    // While fun holds for an earlier element and temp, that element moves one gap
                    // forward; when fun fails, temp fills the opened slot.
                    for (int j = i - gap; j >= 0; j -= gap)//遍历之前的比较过的数
                    {
                        if (fun(data[j], temp))//如果有序数小于无序数，则把有序数挪到后面一个，直到开始或者遇到比temp大的数 
                        {
                            data[j + gap] = data[j];
                            // At the first element of this gap chain (j < gap) no earlier slot
                            // exists, so temp is placed at j.
                            if (j < gap)
                            {
                                data[j] = temp;
                                break;
                            }
                        }
                        else
                        {
                            data[j + gap] = temp;
                            break;
                        }
                    }
                }
                // Gaps halve with integer division, so 10 items use gaps 5, 2, 1, and the last
                // pass is a plain insertion sort.
                gap = gap / 2;
            }
        }

    }
}
