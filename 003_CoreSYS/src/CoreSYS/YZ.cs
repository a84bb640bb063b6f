/*
 * Static input checks and string measurements for WinForms fields and text. Validators read a
 * control's Text; on success they write the parsed value through the ref argument and return true,
 * and on failure they pass the control and a message to Steep.SteepShowhd and leave the ref value
 * unchanged. Width helpers count a CJK ideograph as 1.0 and any other char as 0.5. Digit helpers
 * pull integers out of mixed text.
 */
using System;
using System.Text;
using System.Windows.Forms;
using CoreSYS;
using CoreSYS.IO;
namespace CoreSYS
{
    public static class YZ
    {
        /// <summary>
        /// Compares by each item's ToString against the typed text, so typed text that is not one
        /// of the list entries fails.
        /// </summary>
        public static bool isBoxSel(ComboBox box, ref string text)
        {
            foreach (object obj in box.Items)
            {
                if (obj.ToString() == box.Text)
                {
                    text = box.Text;
                    return true;
                }
            }
            Steep.SteepShowhd(box, "输入非法!");
            return false;
        }
        /// <summary>
        /// Only strictly positive numbers pass, so "0" and negative values fail. This differs from
        /// IsIntEdit, which accepts zero.
        /// </summary>
        public static bool IsDoubleEdit(Control box, ref double ok, double maxValue = 0.0)
        {
            double value = 0.0;
            if (double.TryParse(box.Text, out value) && value > 0.0)
            {
                ok = value;
                return true;
            }
            Steep.SteepShowhd(box, "输入浮点非法!");
            return false;
        }
        public static bool IsIntEdit(Control box, ref int ok)
        {
            int value = 0;
            if (!int.TryParse(box.Text, out value) || value < 0)
            {
                Steep.SteepShowhd(box, "输入整数非法!");
                return false;
            }
            ok = value;
            return true;
        }
        /// <summary>
        /// For example, "ab中" gives 0.5 + 0.5 + 1.0 = 2.0.
        /// </summary>
        public static double GetDrawLeng(string text)
        {
            double width = 0.0;
            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                if (isHZ(c))
                {
                    width += 1.0;
                }
                else
                {
                    width += 0.5;
                }
            }
            return width;
        }
        /// <summary>
        /// Returns the longest tail of text whose width is at most max. For example, with "abc中"
        /// and max 1.5, 中 brings the width to 1.0 and is kept, c brings it to 1.5 and is kept, and
        /// b would bring it to 2.0, so the result is "c中".
        /// </summary>
        public static string GetDrawMax(string text, double max)
        {
            double width = 0.0;
            string kept = "";
            for (int i = text.Length - 1; i >= 0; i--)
            {
                if (isHZ(text[i]))
                {
                    width += 1.0;
                }
                else
                {
                    width += 0.5;
                }
                if (width > max)
                {
                    return kept;
                }
                kept = text[i] + kept;
            }
            // Reached only when the whole string fits.
            return text;
        }
        /// <summary>
        /// Trial division by every i from 2 up to the square root. For example, with 15, 2 leaves a
        /// remainder but 3 divides it, so the result is false.
        /// </summary>
        public static bool PrimeNum(int number)
        {
            for (int i = 2; i <= Math.Sqrt(number); i++)
            {
                if (number % i == 0)
                {
                    return false;
                }
            }
            return true;
        }
        public static bool isHZ(char c)
        {
            // The range is U+4E00 to U+9FFF, the CJK Unified Ideographs block.
            if (c >= '一' && c <= '\u9fff')
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// An empty string returns true.
        /// </summary>
        public static bool isHZ(string c)
        {
            for (int i = 0; i < c.Length; i++)
            {
                if (!isHZ(c[i]))
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// True when every char encodes to one byte under Encoding.Default. An empty string also
        /// returns true.
        /// </summary>
        public static bool isBJ(string text)
        {
            if (text.Length == Encoding.Default.GetByteCount(text))
            {
                return true;
            }
            return false;
        }
        public static int GetBJLeng(string text)
        {
            return Encoding.Default.GetByteCount(text);
        }
        public static bool isNum(char c)
        {
            if (c >= '0' && c <= '9')
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// An empty string returns true. This also applies to isNumOrAbc and isInt.
        /// </summary>
        public static bool isNum(string c)
        {
            for (int i = 0; i < c.Length; i++)
            {
                if (!isNum(c[i]))
                {
                    return false;
                }
            }
            return true;
        }
        public static bool isNumOrAbc(string val)
        {
            for (int i = 0; i < val.Length; i++)
            {
                if (!isABC(val[i]) && !isNum(val[i]))
                {
                    return false;
                }
            }
            return true;
        }
        public static bool isABC(char c)
        {
            if ((c < 'a' || c > 'z') && (c < 'A' || c > 'Z'))
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Unlike the other string checks, null or empty returns false.
        /// </summary>
        public static bool isABC(string c)
        {
            if (c == null || c == "")
            {
                return false;
            }
            for (int i = 0; i < c.Length; i++)
            {
                if (!isABC(c[i]))
                {
                    return false;
                }
            }
            return true;
        }
        public static bool isInt(string str)
        {
            for (int i = 0; i < str.Length; i++)
            {
                char c = str[i];
                if (c < '0' || c > '9')
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// num collects every digit in str, in order. text is the first str.Length − num.Length
        /// chars. For example, "ab12" gives text "ab" and num "12". If str is all digits, text
        /// stays "".
        /// </summary>
        public static void TextToTextOrNum(string str, out string text, out string num)
        {
            num = "";
            text = "";
            for (int i = str.Length - 1; i >= 0; i--)
            {
                if (str[i] >= '0' && str[i] <= '9')
                {
                    num = str[i] + num;
                }
            }
            if (num.Length != str.Length)
            {
                text = str.Substring(0, str.Length - num.Length);
            }
        }
        public static bool CharIsNum(char c)
        {
            if (isNum(c))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Reads only the first run of digits. For example, "ab12c3" gives 12. Returns -1 when
        /// there is no digit. int.Parse throws on a run too large for int.
        /// </summary>
        public static int TextToNum(string str)
        {
            string text = "";
            for (int i = 0; i < str.Length; i++)
            {
                if (CharIsNum(str[i]))
                {
                    text += str[i];
                }
                else if (text != "")
                {
                    break;
                }
            }
            if (text == "")
            {
                text = "-1";
            }
            return int.Parse(text);
        }
        /// <summary>
        /// Joins all digits anywhere in str. For example, "a1b2" gives 12.
        /// </summary>
        public static int GetNum(string str)
        {
            string text = "";
            for (int i = str.Length - 1; i >= 0; i--)
            {
                if (str[i] >= '0' && str[i] <= '9')
                {
                    text = str[i] + text;
                }
            }
            if (text == "")
            {
                return -1;
            }
            // Conversion failures, such as overflow from a long digit string, give -1 instead of
            // throwing.
            try
            {
                return Convert.ToInt32(text);
            }
            catch (Exception)
            {
                return -1;
            }
        }
    }
}
