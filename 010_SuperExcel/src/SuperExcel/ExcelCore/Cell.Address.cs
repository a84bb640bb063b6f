/*
 * Maps spreadsheet column letters to 1-based column numbers and back, and parses address text such
 * as "AB12" into a Cell. A Cell keeps the column in _x and the row in _y. The ABC property is a
 * letter view over the same _x, so setting x or ABC changes both views. ForText reads letters up
 * to the first non-letter with isABC, then hands the letters and row to a Cell constructor. The
 * file also has a first-per-key Distinct extension and serializable font and range format holders.
 */
namespace SuperExcel.ExcelCore
{
    using Microsoft.Office.Interop.Excel;
    using NPOI.HSSF.Util;
    using NPOI.SS.UserModel;
    using NPOI.SS.Util;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Text.RegularExpressions;
    using System.Windows.Forms;
    using System.Windows.Forms.VisualStyles;

    public static class DelSame
    {
        /// <summary>
        /// Lazily yields only the first element seen for each key, in source order. Later
        /// duplicates are dropped using the key type's default equality.
        /// </summary>
        public static IEnumerable<TSource> Distinct_ExcelOp<TSource, TKey>(this IEnumerable<TSource> source, Func<TSource, TKey> keySelector)
        {
            HashSet<TKey> set = new HashSet<TKey>();
            foreach (TSource set2 in source)
            {
                if (set.Add(keySelector(set2)))
                {
                    yield return set2;
                }
            }
        }
    }

    [Serializable]
    public class FontX
    {
        public ColorIndex ColorIndex;
        public bool Bold;
        public string Name;
        public bool Underline;
        public bool Italic;
        public bool Strikethrough;
        public int Size;
    }

    [Serializable]
    public class RangeX
    {
        public double width;
        public double height;
        public BorderAround BorderAround;
        public System.Windows.Forms.HorizontalAlignment HorizontalAlignment;
        public System.Windows.Forms.VisualStyles.VerticalAlignment VerticalAlignment;
        public bool WrapText;
        public ColorIndex ColorIndex;

        /// <summary>
        /// `new RangeX()` binds here rather than to the all-optional overload, because C# prefers
        /// the overload that needs no defaulted arguments. The defaults must therefore be kept in
        /// step with that overload by hand.
        /// </summary>
        public RangeX()
        {
            this.width = 8.38;
            this.height = 14.25;
            this.BorderAround = BorderAround.无样式;
            this.VerticalAlignment = System.Windows.Forms.VisualStyles.VerticalAlignment.Bottom;
            this.ColorIndex = ColorIndex.白色;
        }

        public RangeX(double width = 8.38, double height = 14.25, BorderAround BorderAround = BorderAround.无样式, System.Windows.Forms.HorizontalAlignment HorizontalAlignment = System.Windows.Forms.HorizontalAlignment.Left, System.Windows.Forms.VisualStyles.VerticalAlignment VerticalAlignment = System.Windows.Forms.VisualStyles.VerticalAlignment.Bottom, bool WrapText = false, ColorIndex ColorIndex = ColorIndex.白色)
        {
            this.height = height;
            this.width = width;
            this.BorderAround = BorderAround;
            this.VerticalAlignment = VerticalAlignment;
            this.HorizontalAlignment = HorizontalAlignment;
            this.WrapText = WrapText;
            this.ColorIndex = ColorIndex;
        }
    }

    [Serializable]
    public partial class Cell
    {
        private int _x;
        private int _y;

        public Cell()
        {
        }

        /// <summary>
        /// Reads the letters as bijective base 26 with A=1. For example "AB" gives 1*26 + 2 = 28.
        /// Lowercase is accepted because of the ToUpper call. Any character outside A-Z throws,
        /// while an empty string returns 0.
        /// </summary>
        public static int ABCToNum(string columnName)
        {
            int num = 0;
            if (!Regex.IsMatch(columnName.ToUpper(), "[^A-Z]+"))
            {
                num = 0;
                char[] chArray = columnName.ToUpper().ToCharArray();
                for (int i = 0; i < chArray.Length; i++)
                {
                    // Each letter is weighted by 26 raised to the number of letters after it.
                    num += ((chArray[i] - 'A') + 1) * ((int) Math.Pow(26.0, (double) ((chArray.Length - i) - 1)));
                }
                return num;
            }
            throw new Exception("地址有问题");
        }

        /// <summary>
        /// This is the inverse of ABCToNum. Decrementing before each modulo makes Z end a digit
        /// instead of starting a new one. For example, 28 becomes 27, and 27 % 26 = 1 gives 'B',
        /// leaving (27-1)/26 = 1. Then 1 becomes 0, giving 'A', so the result is "AB".
        /// </summary>
        public static string NumToABC(int index)
        {
            if (index < 1)
            {
                throw new Exception("输入序列要大于0");
            }
            List<string> list = new List<string>();
            while (index > 0)
            {
                index--;
                list.Insert(0, ((char) ((index % 0x1a) + 0x41)).ToString());
                index = (index - (index % 0x1a)) / 0x1a;
            }
            return string.Join(string.Empty, list.ToArray());
        }

        public int x
        {
            get
            {
                return this._x;
            }
            set
            {
                this._x = value;
            }
        }

        /// <summary>
        /// _x must be at least 1 before this getter is read, because NumToABC throws for lower
        /// values. ToString depends on this getter too.
        /// </summary>
        public string ABC
        {
            get
            {
                return NumToABC(this._x);
            }
            set
            {
                this._x = ABCToNum(value);
            }
        }

        public int y
        {
            get
            {
                return this._y;
            }
            set
            {
                this._y = value;
            }
        }

        /// <summary>
        /// Compares only coordinates. Two nulls count as equal, and null against a non-null cell
        /// counts as different.
        /// </summary>
        public static bool IsSame(Cell a, Cell b)
        {
            if (a == null)
            {
                return (b == null);
            }
            return ((b != null) && ((a.x == b.x) && (a.y == b.y)));
        }

        /// <summary>
        /// Returns null when the row is missing, not a number or below 1. Text after a colon is
        /// ignored, so "B3:C5" gives column B, row 3, and "ab12" gives letters "ab" with row 12.
        /// </summary>
        public static Cell ForText(string text)
        {
            int letterCount = 0;
            for (int i = 0; i < text.Length; i++)
            {
                if (!isABC(text[i]))
                {
                    // letterCount stays 0 when every character is a letter or when the first
                    // character is not a letter.
                    letterCount = i;
                    break;
                }
            }
            // The first character is always taken, even when letterCount is 0.
            string letters = text[0].ToString();
            for (int j = 1; j < letterCount; j++)
            {
                letters = string.Concat(letters, text[j].ToString());
            }
            string number = text.Remove(0, letterCount);
            Cell result;
            try
            {
                number = number.Split(new char[]
                {
                    ':'
                })[0];
                int num2 = 0;
                if (!int.TryParse(number, out num2))
                {
                    result = null;
                }
                else if (int.Parse(number) < 1)
                {
                    result = null;
                }
                else
                {
                    result = new Cell(letters, int.Parse(number));
                }
            }
            catch
            {
                result = null;
            }
            return result;
        }

        /// <summary>
        /// Accepts only ASCII letters, so other alphabetic Unicode characters end the column part.
        /// </summary>
        public static bool isABC(char a)
        {
            if (((a < 'A') || (a > 'Z')) && ((a < 'a') || (a > 'z')))
            {
                return false;
            }
            return true;
        }

        public override string ToString()
        {
            // Column and row are joined by a space, so this output is not in the "AB12" form that
            // ForText parses.
            return string.Format("{0} {1}", this.ABC, this.y.ToString());
        }
    }
}
