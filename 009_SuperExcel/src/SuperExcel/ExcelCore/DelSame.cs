/*
 * Supplies a distinct-by-key extension that lazily yields each source element whose key has not
 * been seen before.
 */
using System;
using System.Collections.Generic;

namespace SuperExcel.ExcelCore
{
    public static class DelSame
    {
        public static IEnumerable<TSource> Distinct_ExcelOp<TSource, TKey>(this IEnumerable<TSource> source, Func<TSource, TKey> keySelector)
        {
            HashSet<TKey> knownKeys = new HashSet<TKey>();
            foreach (TSource element in source)
            {
                TKey key = keySelector(element);
                // Add returns false for repeats, so the first element for each key wins and source
                // order is kept.
                if (knownKeys.Add(key))
                {
                    yield return element;
                }
            }
        }
    }
}
