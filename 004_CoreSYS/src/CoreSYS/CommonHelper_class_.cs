/*
 * A static helper class for strings, numbers, lists and random values. It covers gender lookup
 * from an 18-character ID number, timing a delegate, checks on whether text parses as a number or
 * date, joining lists with separators and optional wrapping, zero padding, trimming and formatting
 * decimals, and converting between half-width and full-width characters. The only shared state is
 * the static random field. The static constructor seeds it once, and GetTextRandom,
 * GetRandomHanString and GetRandomColor all draw from it. The other methods work only on their
 * arguments.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Drawing;

using Microsoft.VisualBasic;
using Ookii.Dialogs;
using System.Management;
using System.Diagnostics;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Linq.Expressions;
using Control = System.Windows.Forms.Control;


namespace CoreSYS
{
    public static partial class ListCounter
    {
        /// <summary>
        /// 计时执行的方法
        /// </summary>
        public delegate void TimedAction();
        /// <summary>
        /// 取列表项的文本
        /// </summary>
        public delegate string GetTextFunction<T>(T obj);


        /// <summary>
        /// One shared generator for all the random helpers below, so their results come from a
        /// single sequence seeded once per process.
        /// </summary>
        public static Random random;

        static ListCounter()
        {

            DateTime 时间;
            // The seed is only the millisecond part of the current time, so it is one of 1000
            // values (0–999).
            时间 = DateTime.Now; random = new Random(时间.Millisecond);

        }



        /// <summary>
        /// Gives a default of delText unless the type is the default type and the number has at
        /// least 18 characters. It then reads the character at index 16 (the 17th). A digit there
        /// decides the result, and a non-digit returns delText. Only that digit affects the output.
        /// </summary>
        public static string SFZto性别(string 证件号码, string 证件类型 = "居民身份证", string delText = "男")
        {
            char sex = new char();
            if (证件类型 != "居民身份证")
            {
                return delText;
            }

            // This guard keeps Substring(6, 4) and the index 16 read in range for the steps that
            // follow.
            if (证件号码.Length < 18)
            {
                return delText;
            }

            sex = 证件号码[16];
            string str_sex = sex.ToString();
            string 出生年 = 证件号码.Substring(6, 4);
            int 出生年年龄 = 0;
            int.TryParse(出生年, out 出生年年龄);
            int 当前年 = DateTime.Now.Year;
            if (当前年 < 2015)
            {
                当前年 = 2015;
            }

            出生年年龄 = 当前年 - 出生年年龄;

            int number;
            if (!int.TryParse(str_sex, out number))
            {
                return delText;
            }

            // Odd digits give 男 and even digits, including 0, give 女. For example, '3' at index 16
            // gives 男 and '4' gives 女. Either way the literal is returned, not delText.
            if (number % 2 == 1)
            {
                return "男";
            }
            else
            {
                return "女";
            }
        }


        /// <summary>
        /// Times one call of fun with a Stopwatch and returns seconds. ElapsedMilliseconds is a
        /// whole number, so the result moves in steps of 0.001. A null fun times nothing and
        /// returns about 0.
        /// </summary>
        public static double ForTime(TimedAction fun)
        {
            Stopwatch stopwatch = new Stopwatch();
            stopwatch.Start();
            if (fun != null)
            {
                fun();
            }

            stopwatch.Stop();
            return stopwatch.ElapsedMilliseconds / 1000.0;
        }




        /// <summary>
        /// Keeps only the last maxBit characters before parsing. For example,
        /// "12345678901234567890" with maxBit 16 becomes "5678901234567890". If TryParse fails (a
        /// non-digit or overflow), ret is set to 0, so the result is 0.
        /// </summary>
        public static long ToLong(string s1, int maxBit = 16)
        {
            long ret;
            if (s1.Length > maxBit)
            {
                s1 = s1.Substring(s1.Length - maxBit, maxBit);
            }

            long.TryParse(s1, out ret);
            return ret;
        }




        /// <summary>
        /// Joins the arguments with '%' between them and none after the last. ("a","b","c") gives
        /// "a%b%c", one argument is returned as is, and no arguments give "".
        /// </summary>
        public static string TextLink(params string[] texts)
        {
            string str = "";
            bool keyDEL;
            for (int i = 0; i < texts.Length; i++)
            {
                keyDEL = i != texts.Length - 1;

                str += texts[i];

                if (keyDEL)
                {
                    str += "%";
                }
            }

            return str;
        }



        /// <summary>
        /// Removes one copy of the suffix only if txt ends with it exactly (ordinal comparison).
        /// ("file.txt", ".txt") gives "file", and ("file.txt", ".doc") returns the input unchanged.
        /// </summary>
        public static string Del删除后缀(string txt, string 后缀字符)
        {
            if (txt == null)
            {
                return txt;
            }

            if (txt == "")
            {
                return txt;
            }

            if (txt.Length < 后缀字符.Length)
            {
                return txt;
            }

            if (txt.Substring(txt.Length - 后缀字符.Length, 后缀字符.Length) != 后缀字符)
            {
                return txt;
            }

            return txt.Substring(0, txt.Length - 后缀字符.Length);
        }



        /// <summary>
        /// Builds text for each item through fun, and a null item gives "". Each text is wrapped in
        /// fgf2 on both sides unless its index is in nofg2, and fgf goes between items. For
        /// [a,b,c], fgf ",", fgf2 "'" and nofg2 {1}, the result is "'a',b,'c'".
        /// </summary>
        public static string ListToText<T>(List<T> list, GetTextFunction<T> fun, string fgf = ",", string fgf2 = "", params int[] nofg2)
        {
            StringBuilder str = new StringBuilder("");
            for (int i = 0; i < list.Count; i++)
            {
                string itemText;
                if (list[i] != null)
                {
                    itemText = fun(list[i]);
                }
                else
                {
                    itemText = "";
                }

                // When no nofg2 is passed, C# supplies an empty array and not null. So the else
                // branch runs only when null is passed explicitly.
                if (nofg2 != null)
                {
                    // Scans nofg2 for every item, so the cost grows with list length times nofg2
                    // length.
                    if (nofg2.Where(t => (t == i)).Count() == 0)
                    {
                        str.Append(fgf2 + itemText + fgf2);
                    }
                    else
                    {
                        str.Append(itemText);
                    }
                }
                else
                {
                    str.Append(fgf2 + itemText + fgf2);
                }

                if (i < list.Count - 1)
                {
                    str.Append(fgf);
                }
            }

            return str.ToString();
        }



        /// <summary>
        /// An extension-method form of the overload above that uses ToString for each item in place
        /// of a delegate. The wrapping and separator rules are the same.
        /// </summary>
        public static string ListToText<T>(this List<T> list, string fgf = ",", string fgf2 = "", params int[] nofg2)
        {
            StringBuilder str = new StringBuilder("");
            for (int i = 0; i < list.Count; i++)
            {
                string itemText;
                if (list[i] != null)
                {
                    itemText = list[i].ToString();
                }
                else
                {
                    itemText = "";
                }

                if (nofg2 != null)
                {
                    if (nofg2.Where(t => (t == i)).Count() == 0)
                    {
                        str.Append(fgf2 + itemText + fgf2);
                    }
                    else
                    {
                        str.Append(itemText);
                    }
                }
                else
                {
                    str.Append(fgf2 + itemText + fgf2);
                }

                if (i < list.Count - 1)
                {
                    str.Append(fgf);
                }
            }

            return str.ToString();
        }





        public static string ListToTextDelVoid<T>(List<T> list, string fgf = ",", string fgf2 = "", params int[] nofg2)
        {
            // Blank items are filtered out first, so nofg2 indexes refer to positions after
            // filtering. For ["a", " ", "b"] with nofg2 {1}, "b" is left unwrapped, not " ".
            list = list.Where(t => t.ToString().Trim() != "").ToList(); StringBuilder str = new StringBuilder("");
            for (int i = 0; i < list.Count; i++)
            {
                string itemText;
                if (list[i] != null)
                {
                    itemText = list[i].ToString();
                }
                else
                {
                    itemText = "";
                }

                if (nofg2 != null)
                {
                    if (nofg2.Where(t => (t == i)).Count() == 0)
                    {
                        str.Append(fgf2 + itemText + fgf2);
                    }
                    else
                    {
                        str.Append(itemText);
                    }
                }
                else
                {
                    str.Append(fgf2 + itemText + fgf2);
                }

                if (i < list.Count - 1)
                {
                    str.Append(fgf);
                }
            }

            return str.ToString();
        }




        /// <summary>
        /// Pads on the left with '0' up to bit characters, and longer values are never cut. (5, 3)
        /// gives "005", (1234, 3) gives "1234", and (-5, 3) gives "0-5" because the sign counts as
        /// a character.
        /// </summary>
        public static string AddZer(int p, int bit)
        {
            string pr = p.ToString();
            for (int i = pr.Length; i < bit; i++)
            {
                pr = "0" + pr;
            }

            return pr;
        }



        /// <summary>
        /// Same left padding as the int overload, applied to the text as given.
        /// </summary>
        public static string AddZer(string ok, int bit)
        {
            for (int i = ok.Length; i < bit; i++)
            {
                ok = "0" + ok;
            }

            return ok;
        }



        /// <summary>
        /// Returns the params array itself, which lets a caller build an array inline from separate
        /// arguments.
        /// </summary>
        public static T[] GetAS<T>(params T[] aray)
        {
            return aray;
        }




        public static string fzy(string par)
        {
            return par.Replace("！", "！");
        }



        /// <summary>
        /// Returns false for null, empty, or text that string.Trim reduces to empty, and true
        /// otherwise. TextisVoid is its negation.
        /// </summary>
        public static bool TextisOK(string str)
        {
            if (str == null || str.Trim() == "")
            {
                return false;
            }

            return true;
        }




        public static bool TextisVoid(string str)
        {
            return !TextisOK(str);
        }




        public static string charToText(params char[] cs)
        {
            string str = "";
            for (int i = 0; i < cs.Length; i++)
            {
                str += cs[i];
            }

            return str;
        }




        /// <summary>
        /// Uses double.TryParse with the current culture, so whether "1,5" passes depends on the
        /// machine's number format.
        /// </summary>
        public static bool isDouble(string d)
        {
            double t;
            if (double.TryParse(d, out t))
            {
                return true;
            }

            return false;
        }




        public static string Trim空格(string str)
        {
            string leftTrimmed = "";
            bool seenNonSpace = false;
            for (int i = 0; i < str.Length; i++)
            {
                // Once the first non-space character is seen, seenNonSpace stays true, so every later
                // character is copied.
                if (str[i] != ' ' && str[i] != (char)12288)
                {
                    seenNonSpace = true;
                }

                if (seenNonSpace)
                {
                    leftTrimmed += str[i];
                }
            }

            str = leftTrimmed;

            // The second pass walks backward and prepends characters. Everything before the first
            // non-space seen from the end is kept, so only the trailing run is dropped.
            string end = "";
            seenNonSpace = false;
            for (int j = str.Length - 1; j >= 0; j--)
            {
                if (str[j] != ' ' && str[j] != (char)12288)
                {
                    seenNonSpace = true;
                }

                if (seenNonSpace)
                {
                    end = str[j] + end;
                }
            }

            return end;
        }



        public static bool isEmail(string text)
        {
            string[] strs;
            if (text == null)
            {
                return false;
            }

            if (text == "")
            {
                return false;
            }

            strs = text.Split('@');
            if (strs.Length != 2)
            {
                return false;
            }

            if (strs[0] == "")
            {
                return false;
            }

            if (strs[1] == "")
            {
                return false;
            }

            // Splitting on '.' must give at least two pieces. Empty pieces count, so "a@.com" still
            // passes.
            if (strs[1].Split('.').Length < 2)
            {
                return false;
            }

            return true;
        }



        /// <summary>
        /// Parses with DateTime.TryParse and the current culture, so accepted formats depend on the
        /// machine's settings.
        /// </summary>
        public static bool isTime(string d)
        {
            DateTime t;
            if (DateTime.TryParse(d, out t))
            {
                return true;
            }

            return false;
        }



        /// <summary>
        /// An extension on string. Null or out-of-range text such as "3000000000" returns false
        /// because int.TryParse fails.
        /// </summary>
        public static bool isInt(this string d)
        {
            int t;
            if (int.TryParse(d, out t))
            {
                return true;
            }

            return false;
        }



        public static bool isuint(string d)
        {
            uint t;
            if (uint.TryParse(d, out t))
            {
                return true;
            }

            return false;
        }



        public static bool islong(string d)
        {
            long t;
            if (long.TryParse(d, out t))
            {
                return true;
            }

            return false;
        }



        public static bool isulong(string d)
        {
            ulong t;
            if (ulong.TryParse(d, out t))
            {
                return true;
            }

            return false;
        }



        public static bool isshort(string d)
        {
            short t;
            if (short.TryParse(d, out t))
            {
                return true;
            }

            return false;
        }




        /// <summary>
        /// Builds bit characters, each cast from a code in [34088, 35088), with the upper bound
        /// excluded. If bit is 0 or negative the loop does not run and "" is returned.
        /// </summary>
        public static string GetTextRandom(int bit = 1)
        {
            string str = "";
            for (int i = 0; i < bit; i++)
            {
                char s = (char)random.Next(34088, 35088);
                str += s.ToString();
            }

            return str;
        }




        /// <summary>
        /// Uses the same loop and code range as GetTextRandom, so both methods produce strings from
        /// the same distribution.
        /// </summary>
        public static string GetRandomHanString(int bit = 1)
        {
            string str = "";
            for (int i = 0; i < bit; i++)
            {
                char s = (char)random.Next(34088, 35088);
                str += s.ToString();
            }

            return str;
        }




        /// <summary>
        /// Each channel is drawn from [min, 255]. A min of 255 or more is reset to 0. Then one
        /// randomly chosen channel is raised into 128–255 if it was below 128, so at least one
        /// channel is always 128 or higher. With min ≥ 128 that raise never happens.
        /// </summary>
        public static Color GetRandomColor(int min = 0)
        {
            if (min >= 255)
            {
                min = 0;
            }

            int[] ints = new int[] { random.Next(min, 256), random.Next(min, 256), random.Next(min, 256) };
            int index = random.Next(0, 3);
            if (ints[index] < 128)
            {
                ints[index] = random.Next(128, 256);
            }

            return Color.FromArgb(ints[0], ints[1], ints[2]);
        }



        /// <summary>
        /// Exchanges the two variables through a temporary. Because of ref, the caller's variables
        /// change.
        /// </summary>
        public static void Swap<T>(ref T a, ref T b)
        {
            T c = a;
            a = b;
            b = c;
        }




        /// <summary>
        /// Prepends s (bit − length) times. s can be more than one character, so the result can be
        /// longer than bit. (7, 3) gives "007", (7, 3, "ab") gives "abab7", and (123, 2) gives
        /// "123".
        /// </summary>
        public static string NumToText(int num, int bit = 2, string s = "0")
        {
            string str = num.ToString();
            int 添加0数量 = bit - str.Length;
            for (int i = 0; i < 添加0数量; i++)
            {
                str = s + str;
            }

            return str;
        }




        public static string FormatDecimal(double num, int bit = 8)
        {
            string str = "";
            if (bit == -1)
            {
                str = num.ToString();
            }
            else
            {
                // Builds a format such as "{0:f3}", so the value is rounded to bit decimals before
                // trailing zeros are stripped.
                str = string.Format("{0:f" + bit.ToString() + "}", num);
            }

            int 删除的0个数 = 0;
            // Stripping runs only when the text has a '.' and ends in '0'. "100" keeps its zeros,
            // and so does a culture that writes a comma as the decimal separator.
            if (str.IndexOf('.') != -1 && str[str.Length - 1] == '0')
            {
                for (int i = str.Length - 1; i >= 0; i--)
                {
                    if (str[i] == '0')
                    {
                        删除的0个数++;
                        continue;
                    }

                    if (str[i] == '.')
                    {
                        删除的0个数++;
                    }

                    // Counts trailing zeros, plus the point if the digits run out at it. (2.5, 3)
                    // gives "2.500" and then "2.5", and (3.0, 2) gives "3.00" and then "3".
                    break;
                }
            }

            str = str.Substring(0, str.Length - 删除的0个数);
            return str;
        }



        public static bool isDoubleEqual(double d1, double d2)
        {
            // The tolerance is a fixed 1e-6 whatever the size of the numbers, so 1e12 and 1e12+1
            // count as different while 1e-7 and 2e-7 count as equal.
            if (Math.Abs(d1 - d2) < 0.000001)
            {
                return true;
            }

            return false;
        }




        /// <summary>
        /// Returns a new list in reverse order and leaves the input untouched. An empty list gives
        /// an empty list.
        /// </summary>
        public static List<T> Invertj<T>(this List<T> ts)
        {
            List<T> rs = new List<T>();
            for (int i =
            ts.Count - 1;
            i >= 0;
            i --)
            {

                rs.Add(ts[i]);
            }

            return rs;
        }






        /// <summary>
        /// Totals the counts of all inner lists. Null inner lists are skipped and add 0.
        /// </summary>
        public static int GetListListCount<T>(List<List<T>> list)
        {
            int total =
             0;

            foreach (List<T> ii in list)
            {
                if (ii == null)
                {
                    continue;
                }

                total += ii.Count;
            }

            return total;
        }




        /// <summary>
        /// A shallow copy: a new list object holding the same element values or references in the
        /// same order.
        /// </summary>
        public static List<T> Copy<T>(List<T> ts)
        {
            List<T> rs = new List<T>();
            for (int i = 0; i < ts.Count; i++)
            {
                rs.Add(ts[i]);
            }

            return rs;
        }






        public static string GetPace(string str)
        {
            string pace = "";
            char c;
            for (int r = 0; r < str.Length; r++)
            {
                c = str[r];
                if (TextYZ.ChineseChar(c.ToString()))
                {
                    pace += "１";
                }
                else
                {
                    pace += "１";
                }
            }

            return pace;
        }




        /// <summary>
        /// Counts 2 for each character that TextYZ.ChineseChar accepts and 1 for any other
        /// character. So a three-character string where the check passes once gives 4.
        /// </summary>
        public static int GetPaceLeng(string str)
        {
            int i = 0;
            for (int j = 0; j < str.Length; j++)
            {
                if (TextYZ.ChineseChar(str[j].ToString()))
                {
                    i++;
                }

                i++;
            }

            return i;
        }



        public static string 半角转全角(string input)
        {
            char[] c = input.ToCharArray();
            for (int i = 0; i < c.Length; i++)
            {
                // The ASCII space maps to the full-width space U+3000 (12288), which lies outside
                // the fixed-offset block.
                if (c[i] == 32)
                {
                    c[i] = (char)12288;
                    continue;
                }

                // Every code below 127, control characters included, is shifted by 65248 into the
                // Unicode full-width forms. 'A' (65) becomes 65313 'Ａ', and '!' (33) becomes
                // 65281.
                if (c[i] < 127)
                {
                    c[i] = (char)(c[i] + 65248);
                }
            }

            return new string(c);
        }




        /// <summary>
        /// Replaces each full-width digit ０–９ with its ASCII digit, one Replace pass per digit.
        /// Other characters are left as they are.
        /// </summary>
        public static string 数字全角转半角(string input)
        {
            string arr = "０１２３４５６７８９";
            string brr = "0123456789";
            for (int i = 0; i < arr.Length; i++)
            {
                input = input.Replace(arr[i], brr[i]);
            }

            return input;
        }




        public static string 规范化字段(string input)
        {
            // Removes every full-width '１' and every U+3000 space before converting digits, so a
            // full-width one is dropped rather than becoming '1'.
            input = input.Replace("１", "");
            input = input.Replace("　", "");
            return 数字全角转半角(input);
        }





        public static string 删除标点特殊字符(string input)
        {
            return input;
        }


        /// <summary>
        /// 全角转半角
        /// </summary>
        /// <param name="input">传入参数</param>
        /// <returns></returns>
        public static string 全角转半角(string input)
        {
            char[] c = input.ToCharArray();
            for (int i = 0; i < c.Length; i++)
            {
                // The full-width space U+3000 maps back to an ASCII space.
                if (c[i] == 12288)
                {
                    c[i] = (char)32;
                    continue;
                }

                // Codes 65281–65374 shift down by 65248 to ASCII 33–126, the reverse of 半角转全角 for
                // printable characters. 'Ａ' (65313) becomes 'A' (65), and anything outside that
                // range is left unchanged.
                if (c[i] > 65280 && c[i] < 65375)
                    c[i] = (char)(c[i] - 65248);
            }

            return new string(c);
        }

    }

}
