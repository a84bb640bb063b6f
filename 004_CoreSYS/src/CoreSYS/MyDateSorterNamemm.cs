/*
 * Sorts DirectoryInfo items by the number BoxSelector.GetNumLeft reads from each directory name,
 * with the same null handling and full-path fallback as the file-name sorter.
 */
using System;
using System.Collections;
using System.IO;

namespace CoreSYS
{
    public class MyDateSorterNamemm : IComparer
    {
        public int Compare(object x, object y)
        {
            // Null directories come first, and two nulls compare equal.
            if (x == null)
            {
                return y == null ? 0 : -1;
            }
            if (y == null)
            {
                return 1;
            }
            // Casting throws InvalidCastException if a FileInfo or any other type is passed in.
            DirectoryInfo a2 = (DirectoryInfo)x;
            DirectoryInfo fileSystemInfo = (DirectoryInfo)y;
            object o2 = MyDateSorterNamemm.GetDirectoryName(a2);
            string text = (string)MyDateSorterNamemm.GetDirectoryName(fileSystemInfo);
            // GetLeadingNumber just calls GetNumLeft, so both sides are parsed the same way.
            double num = MyDateSorterNamemm.GetLeadingNumber(o2);
            double num2 = BoxSelector.GetNumLeft(text);
            // If either number equals this value or both are equal, culture-sensitive comparison
            // of full paths decides.
            if (num == 9.2233720368547758E+18 || num2 == 9.2233720368547758E+18 || num == num2)
            {
                return ((string)MyDateSorterNamemm.GetDirectoryFullName(a2)).CompareTo((string)MyDateSorterNamemm.GetDirectoryFullName(fileSystemInfo));
            }
            // Strictly smaller numbers sort first, so 2 and 15 give -1.
            return num < num2 ? -1 : 1;
        }
        internal static object GetDirectoryName(object a)
        {
            return((FileSystemInfo)a).Name;
        }
        internal static double GetLeadingNumber(object a)
        {
            return BoxSelector.GetNumLeft((string)a);
        }
        internal static object GetDirectoryFullName(object a)
        {
            return((FileSystemInfo)a).FullName;
        }
    }
}
