/*
 * Sorts FileInfo items by last write time, oldest first, with nulls before all files.
 */
using System;
using System.Collections;
using System.IO;

namespace CoreSYS
{
    public class MyDateSorterTime : IComparer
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
            FileInfo fileInfo = (FileInfo)x;
            FileInfo fileInfo2 = (FileInfo)y;
            DateTime lastWriteTime = fileInfo.LastWriteTime;
            // DateTime.CompareTo returns 0 for identical times, so such files keep no set order in
            // an unstable sort.
            return lastWriteTime.CompareTo(MyDateSorterTime.GetLastWriteTime(fileInfo2));
        }
        internal static DateTime GetLastWriteTime(object a)
        {
            return((FileSystemInfo)a).LastWriteTime;
        }
    }
}
