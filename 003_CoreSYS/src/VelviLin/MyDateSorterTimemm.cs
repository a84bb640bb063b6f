/*
 * Sorts DirectoryInfo objects by last write time, oldest first, for non-generic sorts such as
 * Array.Sort; a null comes before any directory and two nulls are equal.
 */
namespace VelviLin
{
    using System;
    using System.Collections;
    using System.IO;

    public class MyDateSorterTimemm : IComparer
    {
        public int Compare(object x, object y)
        {
            if (x != null || y != null)
            {
                if (x == null)
                {
                    return -1;
                }
                if (y != null)
                {
                    // A non-null argument of any other type throws InvalidCastException here.
                    DirectoryInfo info = (DirectoryInfo) x;
                    DirectoryInfo info2 = (DirectoryInfo) y;
                    DateTime lastWriteTime = info.LastWriteTime;
                    return lastWriteTime.CompareTo(info2.LastWriteTime);
                }
                return 1;
            }
            return 0;
        }
    }
}
