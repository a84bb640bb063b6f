/*
 * Sorts DirectoryInfo items by last write time, oldest first, with nulls before all directories.
 */
using System;
using System.Collections;
using System.IO;

namespace CoreSYS
{
    public class MyDateSorterTimemm : IComparer
    {
        public int Compare(object x, object y)
        {
            if (x == null)
            {
                return y == null ? 0 : -1;
            }
            if (y == null)
            {
                return 1;
            }
            DirectoryInfo fileInfo = (DirectoryInfo)x;
            DirectoryInfo directoryInfo = (DirectoryInfo)y;
            DateTime lastWriteTime = fileInfo.LastWriteTime;
            // Both times come from LastWriteTime in local time, so for directories equal times
            // compare as 0.
            return lastWriteTime.CompareTo(MyDateSorterTimemm.GetDirectoryLastWriteTime(directoryInfo));
        }
        internal static DateTime GetDirectoryLastWriteTime(object a)
        {
            return ((FileSystemInfo)a).LastWriteTime;
        }
    }
}
