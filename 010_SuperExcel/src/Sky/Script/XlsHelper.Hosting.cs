/*
 * Converts between 1-based column numbers and spreadsheet letter names (1 = A, 26 = Z, 27 = AA)
 * for a cell position object shared across remoting boundaries; the xABC property reads and writes
 * x through these converters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Data.SqlClient;
using Sky.Script;

namespace Sky.Script
{
    [Serializable()]
    public class CellPar:MarshalByRefObject
    {
        public int x, y;

        public override object InitializeLifetimeService()
        {
            // A null lease keeps the remoted object alive indefinitely.
            return null;
        }

        public string xABC
        {
            get { return NumToABC(x); }
            set { x = ABCToNum(value); }
        }

        public static int ABCToNum(string columnName)
        {
            int result = 0;
            char[] chars;
            columnName = columnName.ToUpper();
            // An empty name or one with non-letters throws.
            if (!Regex.IsMatch(columnName, "^[A-Z]+$"))
            {
                throw new Exception();
            }
            chars = columnName.ToCharArray();
            for (int i = 0; i < chars.Length; i++) {
                // Each letter counts 1 to 26 by place, so "AB" gives 1*26 + 2 = 28.
                result += (chars[i] - 65 + 1) * (int)Math.Pow(26, chars.Length - i - 1);
            }
            return result;
        }

        public static string NumToABC(int index)
        {
            if (index < 1)
            {
                throw new Exception();
            }
            index--;
            List<string> s = new List<string>();
            do
            {
                if (s.Count > 0)
                    index--;
                s.Insert(0, ((char)((index % 26) + 65)).ToString());
                index = (index - (index % 26)) / 26;
            }
            while (index > 0);
            return String.Join(string.Empty, s.ToArray());
        }
    }
}
