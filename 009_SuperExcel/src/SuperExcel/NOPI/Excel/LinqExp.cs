/*
 * Adds a key-based distinct filter that streams items lazily and passes an item only when its
 * selected key has not been seen, so the first item per key wins and order is kept.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NPOI.HSSF.UserModel;

namespace SuperExcel.NOPI.Excel
{
    /// <summary>      - 通过源码发现
    /// LINQ中的SELECT方法其实就是IEnumerable接口中Select扩展方法
    /// LINQ中的WHERE方法其实就是IEnumerable接口中Where扩展方法
    /// LINQ中的ORDERBY方法其实就是IEnumerable接口中OrderBy扩展方法
    /// LINQ中的DISTINCT方法其实就是IEnumerable接口中Distinct扩展方法
    /// </summary>
    public static class LinqExp
    {
        /// <summary>
        /// var query1 = from item in col.SysDis(m=>m.ID）
        /// select item;-------C#自带的是Distinct
        /// </summary>
        public static IEnumerable<TSource> SysDis<TSource, TKey>(this IEnumerable<TSource> source, Func<TSource, TKey> keySelector)
        {
            var hash = new HashSet<TKey>();
            foreach (TSource item in source)
            {
                // For keys 1, 2, 1, Add returns false on the repeat, so only the first two items
                // are yielded.
                if (hash.Add(keySelector(item)))
                {
                    yield return item;
                }
            }
        }
    }
}
