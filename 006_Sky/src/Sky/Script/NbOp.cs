/*
 * Keeps a list of named integer entries whose names are matched after upper-casing; the setters
 * update a matching entry or append a new one, and GetValue returns the stored entry, adding it
 * with 0 when absent.
 */
using System;
using SuperExcel.ExcelCore;
namespace Sky.Script
{
    public class NbOp
    {
        private 列表<NBabc> list;
        public NbOp()
        {
            list = new 列表<NBabc>();
        }
        public void SetValue(string name, int value)
        {
            NBabc a;
            // Upper-casing here and in GetValue makes "ab" and "AB" the same entry, so each name
            // is stored at most once.
            name = name.ToUpper();
            foreach (NBabc aa in list)
            {
                if (aa.name == name)
                {
                    aa.内容 = value;
                    return;
                }
            }
            a = new NBabc();
            a.name = name;
            a.内容 = value;
            list.Add(a);
        }
        public void SetValue(string name, string value)
        {
            double a;
            name = name.ToUpper();
            // Strings accepted by CoreSYS.YZ.isABC are converted by Cell.ABCToNum instead of being
            // parsed as numbers.
            if (CoreSYS.YZ.isABC(value))
            {
                this.SetValue(name, Cell.ABCToNum(value));
                return;
            }
            a = 0d;
            if (!double.TryParse(value, out a))
            {
                // An unparseable string leaves the list unchanged, without error.
                return;
            }
            // The cast truncates toward zero: "3.9" stores 3, "-2.7" stores -2.
            this.SetValue(name, (int)a);
        }
        /// <summary>
        /// The stored object itself is returned, so changes to its 内容 persist; merely looking up a
        /// missing name adds it to the list.
        /// </summary>
        public NBabc GetValue(string name)
        {
            NBabc item;
            name = name.ToUpper();
            foreach (NBabc current in list)
            {
                if (current.name == name)
                {
                    return current;
                }
            }
            item = new NBabc();
            item.name = name;
            item.内容 = 0;
            list.Add(item);
            return item;
        }
    }
}
