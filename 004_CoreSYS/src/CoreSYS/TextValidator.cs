/*
 * Validates and parses user input in Windows Forms controls and classifies and measures text; the
 * class keeps no state. Most validators read a control's Text, parse or match it, and on failure
 * pass text from 关于_语言.configGet to the control's SteepShowhd before returning false. Some
 * validators also return the accepted value through a ref parameter. The other helpers build on a
 * few character predicates: ASCII digits, ASCII letters and the CJK Unified Ideographs range. They
 * use these to check whole strings, to measure width with a Han character counting 1 and any other
 * character 0.5, and to pull numbers out of mixed text.
 */
using System;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO.Compression;
using System.Management;
using System.Text;
using System.Web;
using System.Windows.Forms;
using ICSharpCode.SharpZipLib.Zip;
using Ookii.Dialogs;
namespace CoreSYS
{
    public static class BoxSelector
    {        
        /// <summary>
        /// 是否为大于等于0的小数，如果为否，则进行提示
        /// </summary>
        /// <returns></returns>
        public static bool con是否为大于等于0的小数(Control textBox)
        {
            double ok;
            // The same message key is used for text that does not parse and for a negative value.
            // For example, "-0.5" parses but fails the next check, while "0" passes.
            if (!double.TryParse(textBox.Text, out ok))
            {
                textBox.SteepShowhd(关于_语言.configGet(38192));
                ok = 0;
                return false;
            }
            if (ok < 0)
            {
                textBox.SteepShowhd(关于_语言.configGet(38192));
                return false;
            }
            return true;
        }
        /// <summary>
        /// 是否为小数，如果为否，则进行提示
        /// </summary>
        /// <returns></returns>
        public static bool con是否为小数(Control textBox)
        {
            double ok = 0;
            // Any text that parses as a double is accepted, including negative values, so only the
            // parse result decides the outcome.
            if (!double.TryParse(textBox.Text, out ok))
            {
                textBox.SteepShowhd(关于_语言.configGet(38220));
                return false;
            }
            return true;
        }
        /// <summary>
        /// 是否为大于0的小数，如果为否，则进行提示
        /// </summary>
        /// <returns></returns>
        public static bool con是否为大于0的小数(Control textBox)
        {
            double ok;
            if (!double.TryParse(textBox.Text, out ok))
            {
                ok = 0;
                textBox.SteepShowhd(关于_语言.configGet(38234));
                return false;
            }
            // Zero is rejected here, unlike the greater-or-equal variant above: "0" and "-1" both
            // lead to the message.
            if (ok <= 0)
            {
                textBox.SteepShowhd(关于_语言.configGet(38234));
                return false;
            }
            return true;
        }
        /// <summary>
        /// 是否为大于0的整数，如果为否，则进行提示
        /// </summary>
        /// <returns></returns>
        public static bool con是否为大于0的整数(Control con)
        {
            int ok = 0;
            // int.TryParse rejects fractional text such as "1.5" and anything outside the Int32
            // range. "0" parses but is then rejected by the positive check.
            if (!int.TryParse(con.Text, out ok))
            {
                ok = 0;
                con.SteepShowhd(关于_语言.configGet(38256));
                return false;
            }
            if (ok <= 0)
            {
                con.SteepShowhd(关于_语言.configGet(38256));
                return false;
            }

            return true;
        }
        /// <summary>
        /// 是否为大于等于0的整数 ，如果为否，则进行提示
        /// </summary>
        /// <returns></returns>

        public static bool con是否为大于等于0的整数(Control con)
        {
            int ok;
            if (!int.TryParse(con.Text, out ok))
            {
                ok = 0;
                con.SteepShowhd(关于_语言.configGet(38278));
                return false;
            }
            // "0" passes here; only negative integers and text that does not parse show the
            // message.
            if (ok < 0)
            {
                con.SteepShowhd(关于_语言.configGet(38278));
                return false;
            }
            return true;
        }

        /// <summary>
        /// 下拉框是否选中条目
        /// </summary>
        /// <param name="box"></param>
        /// <param name="isShowSteep"></param>
        /// <returns></returns>
        public static bool isBoxSel(ComboBox box,   bool isShowSteep = true)
        {
            // A match on either Text or SelectedText against any item's ToString counts as
            // selected. With no items the loop does nothing and the result is false. Passing
            // isShowSteep as false lets a caller test silently.
            foreach (var item in box.Items)
            {
                if (box.Text==item.ToString())
                {
                    return true;
                }
                if (box.SelectedText == item.ToString())
                {
                    return true;
                }
            }
            if (isShowSteep)
            {
                box.SteepShowhd(关于_语言.configGet(38304));
            }
            return false;
        }

        /// <summary>
        /// 下拉框是否选中条目
        /// </summary>
        /// <param name="box"></param>
        /// <param name="text"></param>
        /// <returns></returns>
        public static bool isBoxSel(ComboBox box, ref string text, bool isShowSteep = true)
        {
            foreach (var item in box.Items)
            {
                if (box.Text == item.ToString())
                {
                    text = box.Text;
                    return true;
                }
                if (box.SelectedText == item.ToString())
                {
                    // text receives box.Text even when the match came through SelectedText.
                    text = box.Text;
                    return true;
                }
            }
            if (isShowSteep)
            {
                box.SteepShowhd(关于_语言.configGet(38304));
            }
            return false;
        }
        /// <summary>
        /// 查询下拉框是否包含需要的条目字符
        /// { 条目}
        /// </summary>
        /// <param name="box"></param>
        /// <param name="text"></param>
        /// <returns></returns>
        public static bool isBoxSelFindText(ComboBox box, ref string text, bool isShowSteep = true)
        {
            foreach (var item in box.Items)
            {
                string findText = item.ToString();
                // The first and last characters of each item are dropped before matching, so an
                // item "{条目}" becomes "条目". Text "选择条目A" then matches, because the inner part only
                // needs to appear somewhere in box.Text.
                findText = findText.Substring(1, findText.Length - 2);
                if (box.Text.IndexOf(findText) != -1)
                {
                    text = box.Text;
                    return true;
                }
            }
            if (isShowSteep)
            {
                box.SteepShowhd(关于_语言.configGet(38326));
            }
            return false;
        }
        /// <summary>
        /// 查询输入框是否为比田
        /// </summary>
        /// <param name="con"></param>
        /// <param name="text"></param>
        /// <returns></returns>
        public static bool isBiTian(Control con, ref string text)
        {
            // Text made only of whitespace trims to "" and counts as empty. On success the trimmed
            // text, not the raw text, goes back through the ref parameter.
            string sen = con.Text.Trim();
            if (sen != "")
            {
                text = sen;
                return true;
            }
            con.SteepShowhd(关于_语言.configGet(28968));
            return false;
        }
        /// <summary>
        /// 查询双浮点数输入框
        /// 如果不大于maxValue，则进行提示
        /// </summary>
        /// <param name="box"></param>
        /// <param name="ok"></param>
        /// <returns></returns>
        public static bool IsDoubleEdit(Control box, ref double ok, double maxValue = 0)
        {
            double okdo ;
            if (double.TryParse(box.Text, out okdo))
            {
                // maxValue acts as an exclusive lower bound: with the default 0, "0" fails and
                // "0.1" passes. On failure ok keeps its previous value. The message is built from
                // two config entries placed around maxValue.
                if (okdo > maxValue)
                {
                    ok = okdo;
                    return true;
                }
            }
            box.SteepShowhd(关于_语言.configGet(38360) + maxValue.ToString() + 关于_语言.configGet(37724));
            return false;
        }
        /// <summary>
        /// 查询双浮点数输入框
        /// 如果小于maxValue，则进行提示
        /// </summary>
        /// <param name="box"></param>
        /// <param name="ok"></param>
        /// <param name="maxValue"></param>
        /// <returns></returns>
        public static bool IsDoubleEditEar(Control box, ref double ok, double maxValue = 0)
        {
            double okdo = 0;
            if (double.TryParse(box.Text, out okdo))
            {
                // The bound is inclusive here, so "0" passes with the default. The message does
                // not include maxValue.
                if (okdo >= maxValue)
                {
                    ok = okdo;
                    return true;
                }
            }
            box.SteepShowhd(关于_语言.configGet(38372));
            return false;
        }
        /// <summary>
        /// 查询整数输入框
        /// 如果为小于minInt的值，则进行提示
        /// </summary>
        /// <param name="box"></param>
        /// <param name="ok"></param>
        /// <returns></returns>
        public static bool IsIntEdit(Control box, ref int ok, int  minInt=0)
        {
            int okdo ;
            // minInt is an inclusive lower bound: with minInt 5, "5" passes and "4" fails. ok
            // changes only when the check succeeds.
            if (int.TryParse(box.Text, out okdo) && okdo>=minInt)
            {
                ok = okdo;
                return true;
            }
            box.SteepShowhd("请输入数值" + minInt.ToString() + 关于_语言.configGet(37724));
            return false;
        }
        #region 获取长度相关
        /// <summary>
        /// 获取字符串长度
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public static double GetDrawLeng(string text)
        {
            double leng = 0;//文字长度
            // A character in the 0x4E00–0x9FFF range adds 1 and any other character adds 0.5. For
            // example, "ab汉" measures 0.5 + 0.5 + 1 = 2.
            for (int i = 0; i < text.Length;i++)
            {
                if (!isHZ(text[i]))
                {
                    leng += 0.5;
                    continue;
                }
                leng++;
            }
            return leng;
        }
        /// <summary>
        /// 从右向左截取不超过指定长度的字符串
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public static string GetDrawMax(string text,double max)
        {
            string backText = "";
            double lengs=0;
            // The walk goes from the end toward the start and stops at the first character that
            // would push the total past max, so the tail of the string is kept. For "abc汉字" with
            // max 2: 字 makes 1, 汉 makes 2, and c would make 2.5, so "汉字" is returned.
            for (int i = text.Length-1; i >= 0; i--)
            {
                if (!isHZ(text[i]))
                {
                    lengs += 0.5;
                }
                else
                {
                    lengs++;
                }
                if (lengs > max)
                {
                    break;
                }
                backText = text[i] + backText;
            }
            return backText;
        }
        #endregion

        #region 质数等

        /// <summary>
        /// 质数判断
        /// </summary>
        /// <param name="number"></param>
        /// <returns></returns>
        public static bool PrimeNum(int number)
        {
            // Trial division runs up to the square root. For 49 the limit is 7 and 49 % 7 == 0, so
            // the result is false. For 13 the limit is about 3.6, only 2 and 3 are tried, and the
            // result is true.
            double n = Math.Sqrt(number);
            for (int i = 2; i <= n; i++)
            {
                if (number % i == 0)
                {
                    return false;//假如被整除，就不是质数
                }
            }

            return true;
        }
        #endregion
        #region 查询汉字 英文数字 数组
        /// <summary>
        /// Only the main CJK Unified Ideographs block counts, so full-width punctuation, full-width
        /// letters and ideographs outside 0x4E00–0x9FFF return false.
        /// </summary>
        public static bool isHZ(char c)
        {
            //汉字的编码从0x4e00到0x9fff
            if ((c >= 0x4e00 && c <= 0x9fff))
                return true;
            //默认返回false
            return false;
        }
        public static bool isHZ(string c)
        {
            string text=c;
            // An empty string has no character to fail, so it returns true.
            for (int i = 0; i < text.Length;i++ )
            {
                if (!isHZ(text[i]))
                {
                    return false;
                }
            }
            return true;
        }
        public static bool isHZorABC(string c)
        {
            string text = c;
            // Each character must be a Han character or an ASCII letter, so "汉ab" passes and "汉1"
            // fails because digits are not allowed. Empty input returns true.
            for (int i = 0; i < text.Length;i++ )
            {
                char s = text[i];
                if (isHZ(s))
                {
                    continue;
                }
                if (!isABC(s))
                {
                   return false;     
                }
            }
            return true;
        }

        public static bool isNumorABC(string c)
        {
            string text = c;
            // Each character must be an ASCII digit or letter, so Han characters make this false.
            // Empty input returns true.
            for (int i = 0; i < text.Length;i++ )
            {
                char s = text[i];
                if (isNum(s)||isABC(s))
                {
                    continue;
                }
                //默认返回false
                return false;
            }
            return true;
        }
        #endregion
        #region 半角全角
        public static bool IsSingleByteText(string text)
        {
            // The result is true only when every character encodes to exactly one byte under
            // Encoding.Default. It therefore depends on which encoding the platform reports as
            // default.
            if (text.Length == System.Text.Encoding.Default.GetByteCount(text))
            {
               return true;
            }
            return false;
        }
        public static int GetBJLeng(string text)
        {
            // Returns the byte count under the same Encoding.Default used by IsSingleByteText, so
            // results vary with that encoding in the same way.
            return System.Text.Encoding.Default.GetByteCount(text);
        }
        #endregion
        /// <summary>
        /// 查询指定字符是否为数字
        /// </summary>
        /// <param name="c"></param>
        /// <returns></returns>
        public static bool isNum(char c)
        {
            // Only ASCII '0' to '9' (48 to 57) count; full-width digits do not.
            if ((c >= 48 && c <= 57))
                return true;
            return false;
        }
        public static bool isNum(string c)
        {
            string text = c;
            // An empty string returns true here, while IsIdentifierText and isABC reject
            // empty input.
            for (int i = 0; i < text.Length; i++)
            {
                if (!isNum(text[i]))
                    return false;
            }
            return true;
        }
        public static bool isABC(char c)
        {
            // ASCII 'A' to 'Z' (65 to 90) and 'a' to 'z' (97 to 122) only.
            if (c >= 65 && c <= 90)
                return true;
            if (c >= 97 && c <= 122)
                return true;
            return false;
        }
        public static bool IsIdentifierChar(char c)
        {
            // A character is accepted if it is an ASCII digit, an ASCII letter or a character in
            // the isHZ range; IsIdentifierText applies this to each character.
            if (isNum(c))
                return true;
            if (isABC(c))
                return true;
            if (isHZ(c))
                return true;
            return false;
        }
        /// <summary>
        /// 是否只由数字、字母或汉字组成，且首字符不为数字
        /// </summary>
        /// <param name="c"></param>
        /// <returns></returns>
        public static bool IsIdentifierText(string c)
        {
            // null and empty are rejected before the character loop. For example, "a1" and "汉1"
            // pass, while "1a" fails the first-character check.
            if (c == null || c == "")
                return false;
            string text = c;
            for (int i = 0; i < text.Length; i++)
            {
                if (!IsIdentifierChar(text[i]))
                    return false;
            }
            //首字母不能为数字
            if (isNum(c[0]))
            {
                return false;
            }
            return true;
        }
        public static bool isABC(string c)
        {
            // Unlike isNum(string), null and "" return false here.
            if (c == null || c == "")
                return false;
            string text = c;
            for (int i = 0; i < text.Length; i++)
            {
                if (!isABC(text[i]))
                    return false;       
            }
            return true;
        }
        /// <summary>
        /// 查询字符串是否全部为数字 如1,11,111
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static bool IsIntegerText(string str)
        {
            string sen = str;
            // Only '0' to '9' are accepted, so a sign such as "-1" or a space fails. An empty
            // string returns true.
            for (int i = 0; i < sen.Length; i++)
            {
                char c = sen[i];
                if (c >= '0')
                {
                    if (c <= '9')
                    {
                        continue;
                    }
                }
                return false;
            }
            return true;
        }
        /// <summary>
        /// 文本转换为文本或者数字
        /// 如: qwe123 将转换为 text=qwe and num=123
        /// </summary>
        /// <param name="str"></param>
        /// <param name="text"></param>
        /// <param name="num"></param>
        public static void TextToTextOrNum(string str, out string text, out string num)
        {
            num = "";
            text = "";
            // Digits are collected from the end until the first non-digit appears. "qwe123" gives
            // num "123"; "12ab" gives num "" because 'b' stops the loop at once; "123" gives num
            // "123".
            for (int i = str.Length - 1; i >= 0; i--)
            {
                if (str[i] < '0')
                {
                    break;
                }
                if (num.Length == str.Length)
                {
                    break;
                }
                if (str[i] > '9')
                {
                    break;
                }
                num = str[i].ToString() + num;
            }
            // Whatever precedes the trailing digits becomes text: "qwe" for "qwe123", "" for
            // "123", and the whole string when there are no trailing digits.
            text = str.Substring(0, str.Length - num.Length);
        }
        /// <summary>
        /// 检查字符是否为数字
        /// </summary>
        /// <param name="c"></param>
        /// <returns></returns>
        public static bool CharIsNum(char c)
        {
            if (c >= '0' && c <= '9')
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// 获取字符串中第一段连续数字的数值
        /// 长城 木头850 金色长城 20K 未纳税
        /// 返回 850
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public static long TextToNum(string str)
        {
            string digits = "";
            // Digits are gathered until the first run ends. For "长城 木头850 金色长城 20K", the
            // characters 8, 5 and 0 are collected and the space after them ends the run, giving
            // 850.
            for (int i = 0; i < str.Length; i++)
            {
                if (CharIsNum(str[i]))
                {
                    digits += str[i].ToString();
                    continue;
                }
                // The result is returned as soon as the first run of digits ends, so later digits
                // such as the 20 above are never read.
                if (digits != "")
                {
                    long weightI = 0;
                    long.TryParse(digits, out weightI);
                    return weightI;
                }
            }
            // When there are no digits the result is 0. A run too long for Int64 makes TryParse
            // fail and also yields 0.
            if (digits == "")
            {
                digits = "0";
            }
            long weightIs = 0;
            long.TryParse(digits, out weightIs);
            return weightIs;
        }
        /// <summary>
        /// 获取字符串中的全部数字字符，组合为整数
        /// 没有数字或无法转换时返回-1
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static long GetNum(string str)
        {
            string digits = "";
            // Every digit in the string is kept, and prepending while walking backwards preserves
            // their order, so "a1b2c3" gives 123.
            for (int i = str.Length - 1; i >= 0; i--)
            {
                if (str[i] > '9')
                {
                    continue;
                }
                if (!(str[i] < '0'))
                {
                    digits = str[i].ToString() + digits;
                }
            }

            // An empty digit string makes Convert.ToInt64 throw FormatException, and a value too
            // long for Int64 throws OverflowException; both end in -1.
            try
            {
                return Convert.ToInt64(digits);
            }
            catch
            { }
            return -1;
        }
        /// <summary>
        /// 通过字符转数字
        /// 从左边读取数字和小数点，直到遇到其他字符
        /// 有多个小数点时，只保留前两段组合为小数
        /// 无法转换时返回double.MaxValue
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static double GetNumLeft(string str)
        {
            string digits = "";
            // Only leading digits and dots are read. "3.14abc" gives "3.14", while "a1" stops at
            // once and leaves "".
            for (int i = 0; i < str.Length; i++)
            {
                if (str[i] >= '0' && str[i] <= '9')
                {
                    digits+=str[i];                  
                }
                else if (str[i] =='.')
                {
                    digits += str[i];
                }
                else
                {
                    break;
                }
            }

            string[] nums = digits.Split('.');
            if (nums.Length >= 3)
            {
                digits = nums[0] + "." + nums[1];
            }
            if (!string.IsNullOrEmpty(digits))
            {
                try
                {
                    double re;
                    // double.TryParse uses the current culture's number format, so how "." is read
                    // depends on that culture.
                    if (double.TryParse(digits, out re))
                    {
                        return re;
                    }
                    return double.MaxValue;
                }
                catch (Exception)
                {                   
                    return double.MaxValue;                    
                }

            }
            else
            {
                // double.MaxValue is the result when no leading digits or dots were found, so
                // callers must treat it as "no number".
                return double.MaxValue;
            }
        }
    }
}
