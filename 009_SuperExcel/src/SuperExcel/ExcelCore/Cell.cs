/*
 * Represents a spreadsheet cell as a 1-based column number and a row number, and converts between
 * column numbers and letter names such as "AB". The ABC property and the letter-based constructor
 * both go through ABCToNum and NumToABC, so the column is stored only as x_. ForText parses text
 * such as "AB12" by splitting the leading letters from the row digits.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace SuperExcel.ExcelCore
{
    /// <summary>
    /// 单元格
    /// </summary>
    [Serializable]
    public partial class Cell
    {
        public int x
        {
            get { return x_; }
            set { x_ = value; }
        }
        public string ABC
        {
            get { return NumToABC(x_); }
            set { x_ = ABCToNum(value); }
        }
        public int y
        {
            get { return y_; }
            set { y_ = value; }
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        public Cell()
        {

        }
        public Cell(int x, int y)
        {
            x_ = x; this.y = y;
        }
        public Cell(string ABC, int y)
        {
            this.ABC = ABC; this.y = y;
        }
        /// <summary>
        /// Two nulls count as the same. Otherwise cells match by column and row.
        /// </summary>
        public static bool IsSame(Cell a, Cell b)
        { 

            if (a == null && b == null)
                return true;
            if (a == null || b == null)
                return false;
            if (a.x == b.x && a.y == b.y)
                return true;
            else
                return false;

        }

        /// <summary>
        /// 转换为Excel中的单元格命名方法（如"A1","B2"等）
        /// </summary>
        /// <param name="columnName"></param>
        /// <returns></returns>
        public static int ABCToNum(string columnName)
        {
            // The pattern matches if any A–Z letter appears anywhere in the uppercased text. Text
            // with no such letter throws.
            if (!System.Text.RegularExpressions.Regex.IsMatch(columnName.ToUpper(), "[A-Z]"))
                throw new Exception("Row name invalid!");

            int rtn = 0;
            char[] chars = columnName.ToUpper().ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                // Each letter counts from A=1 to Z=26 and is weighted by 26 to the power of its
                // distance from the right end, so "AB" is 1*26 + 2 = 28.
                rtn += ((int)chars[i] - (int)'A' + 1) * (int)(Math.Pow(26, chars.Length - i - 1));
            }

            return rtn;
        }
        public static string NumToABC(int index)
        {
            if (index < 1)
                throw new Exception("Column index invalid!");

            List<string> chars = new List<string>();
            do
            {
                // Decrementing before each digit gives a base-26 system with no zero digit. For
                // 28: 27 % 26 gives B, then (27-1)/26 = 1 is decremented to 0 and gives A, so the
                // result is "AB".
                if (index > 0) index--;
                chars.Insert(0, ((char)(index % 26 + (int)'A')).ToString());
                index = (index - index % 26) / 26;
            } while (index > 0);

            return string.Join(string.Empty, chars.ToArray());
        }
        public static Cell ForText(string text)
        {
            if (string.IsNullOrEmpty(text))
                return null;

            // Index of the first non-letter, which ends the column part. It stays 0 if the text
            // has no non-letter.
            int lastLength = 0;

            for (int i = 0; i < text.Length; i++)
            {

                if (isABC(text[i]))

                    continue;

                else

                {

                    lastLength = i;

                    break;

                }

            }

            // The first character is always taken as the column, even when lastLength is 0.
            string strchar = text[0].ToString();

            for (int i = 1; i < lastLength; i++)
            {
                strchar += text[i].ToString();

            }

            string yvalue = text.Remove(0, lastLength);

            Cell cell;

            // A row below 1, or any parse or column-conversion exception, gives null. For "AB12"
            // the result is column 28, row 12.
            try
            {
                if (int.Parse(yvalue) < 1)
                {
                    return null;
                }
                cell = new Cell(strchar.ToString(), int.Parse(yvalue));

            }
            catch
            {
                return null;
            }

            return cell;
        }
        public static bool isABC(char c)
        {

            if ('a' <= c && c <= 'z') return true;

            if ('A' <= c && c <= 'Z') return true;

            return false;

        }
        public override string ToString()
        {
            // Formats the cell as "(AB,12)". Reading ABC throws when the column is below 1.
            return string.Format("({0},{1})", ABC,y.ToString());
        }
        int x_;
        int y_;
    }
}
