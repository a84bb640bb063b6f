/*
 * Sorts FileInfo items by a number that BoxSelector.GetNumLeft reads from each file name, falling
 * back to full paths when the numbers tie or either one is missing.
 */
using System;
using System.IO;

namespace CoreSYS
{
    public class MyDateSorterName : System.Collections.IComparer
    {
        public int Compare(object x, object y)
        {
            // Nulls sort before any item, and two nulls are equal; a non-FileInfo item makes the
            // casts below throw.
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
            object o2 = MyDateSorterName.GetFileName(fileInfo);
            string text = fileInfo2.Name;
            double num = BoxSelector.GetNumLeft((string)o2);
            double num2 = BoxSelector.GetNumLeft(text);
            // Either number equal to this value, or a tie, sends the order to culture-sensitive
            // comparison of full paths.
            if (num == 9.2233720368547758E+18 || num2 == 9.2233720368547758E+18 || num == num2)
            {
                return ((string)MyDateSorterName.GetFileFullName(fileInfo)).CompareTo((string)MyDateSorterName.GetFileFullName(fileInfo2));
            }
            // Never 0 here: numbers 3 and 10 give -1, 10 and 3 give 1.
            return num < num2 ? -1 : 1;
        }
        internal static object GetFileName(object a)
        {
            return((FileSystemInfo)a).Name;
        }
        internal static object GetFileFullName(object a)
        {
            return((FileSystemInfo)a).FullName;
        }
    }
}
