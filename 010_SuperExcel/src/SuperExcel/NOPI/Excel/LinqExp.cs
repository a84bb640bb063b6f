/*
 * Lazily yields each element whose key is new, keeping the first per key in source order;
 * HashSet.Add returns false for repeats under default key equality.
 */
using System;
using System.Collections.Generic;

namespace SuperExcel.NOPI.Excel
{
    public static class LinqExp
    {
        public static IEnumerable<TSource> SysDis<TSource, TKey>(this IEnumerable<TSource> source, Func<TSource, TKey> keySelector)
        {
            HashSet<TKey> knownKeys = new HashSet<TKey>();
            foreach (TSource element in source)
            {
                TKey key = keySelector(element);
                if (knownKeys.Add(key))
                {
                    yield return element;
                }
            }
        }
    }
}
