/*
 * Extension and helper methods over sequences and lists: lazy de-duplication by key, grouping by a
 * pairwise predicate, in-place null removal and an in-place gap sort driven by a caller's
 * comparison delegate. The list methods change the caller's List<T> directly, and FenZu forwards
 * to GroupByPredicate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
namespace CoreSYS {
    public static class LinqExp
    {
        /// <summary>
        /// Lazily yields each element whose key has not been seen before, keeping the first
        /// occurrence in source order; keys are compared by the HashSet default comparer, and
        /// nothing runs until the result is enumerated.
        /// </summary>
        public static IEnumerable<TSource> Distinct<TSource, TKey>(this IEnumerable<TSource> source, Func<TSource, TKey> keySelector)
        {
            HashSet<TKey> hashSet = new HashSet<TKey>();
            foreach (TSource element in source)
            {
                TKey item = keySelector(element);
                if (hashSet.Add(item))
                {
                    yield return element;
                }
            }
        }

        /// <summary>
        /// Each item is tested only against the first element of each existing group, in group
        /// order, and joins the first group where fun(head, item) is true, otherwise it starts a
        /// new group; with 1, 2, 11 and fun comparing last digits the result is [1, 11], [2], and
        /// an empty list gives an empty result.
        /// </summary>
        public static List<List<T>> GroupByPredicate<T>(List<T> list, GroupPredicate<T> fun)
        {
            List<List<T>> newData = new List<List<T>>();
            for (int i = 0; i < list.Count; i++)
            {
                bool isNew = true;
                for (int j = 0; j < newData.Count; j++)
                {
                    if (fun(newData[j][0], list[i]))
                    {
                        isNew = false;
                        newData[j].Add(list[i]);
                        break;
                    }
                }
                if (isNew)
                {
                    newData.Add(new List<T>()
                    {
                        list[i]
                    });
                }
            }
            return newData;
        }

        public delegate bool GroupPredicate<T>(T a,T b);

        /// <summary>分组（同 GroupByPredicate）</summary>
        public static List<List<T>> FenZu<T>(this List<T> list, GroupPredicate<T> fun)
        {
            return GroupByPredicate(list, fun);
        }
        public static void DelNull<T>(this List<T> data) {
            // The index steps back after each removal so the element shifted into slot i is
            // checked too; for [null, null, x] both nulls go.
            for (int i = 0; i < data.Count; i++) {
                if (data[i] == null)
                {
                    data.RemoveAt(i);
                    i--;
                }
            }
        }

        public delegate bool SortPredicate<T>(T o1, T o2);
        public static void SortSky<T>(this List<T> data, SortPredicate<T> fun)
        {
            if (data.Count <= 1)
            {
                return;
            }
            T current;
            // Gaps start at Count/2 and halve down to 1 (Count 10 gives 5, 2, 1), and fun(earlier,
            // current) returning true moves the earlier element one gap forward.
            for (int loop = data.Count / 2; loop > 0; loop /= 2)
            {
                for (int p = loop; p < data.Count;p += loop ) {
                    current = data[p];
                    for (int j = p - loop; j >= 0; j -= loop)
                    {
                        if (fun(data[j], current))
                        {
                            data[j + loop] = data[j];
                            if (j != 0)
                            {
                                continue;
                            } else
                            {
                                data[j] = current;
                            }
                            
                        }
                        else
                        {
                            data[j + loop] = current;
                        }
                        break;
                    }
                }
            }
        }
    }

}
