/*
 * Gives script code two static helper classes: 文本 extracts, slices, rounds and replaces text, and
 * 类型 tests a value's string form for character class, integer, decimal or time, or compares it as
 * a number against a threshold. Most of 文本 forwards to CoreSYS helpers (TextReOp, RoundOp,
 * BoxSelector) and to ValueConversion.TextConverter to turn results into 列表. Only the left, right
 * and middle slicers and the four part extractors do their own work here. The extractors share one
 * pattern: they keep characters of one class and put a single string-table entry in place of each
 * run of the other class, including a leading run. Neither class holds state, so calls can come in
 * any order.
 */
using CoreSYS;
using System;
using System.Windows.Forms;
namespace Sky.Script
{
    /// <summary>
    /// 文本方面的操作库
    /// </summary>
    public static class 文本
    {
        /// <summary>
        /// 切割文本
        /// <para>欲切割的文本 被切割的原文本</para>
        /// <para>用于切割的文本 切割用的文本</para>
        /// </summary>
        public static 列表<string> 分割(string 欲切割的文本, string 用于切割的文本)
        {
            // Every occurrence of the separator is first swapped for string-table entry 3144, and
            // the text is then split on the backtick character, so the pieces depend on that
            // entry, and a backtick already in the input also splits. A null input text throws,
            // and a null or empty separator makes String.Replace throw.
            return ValueConversion.TextConverter.ArrayToSkyList<string>(欲切割的文本.Replace(用于切割的文本, Resources2.StringTable.GetString(3144)).Split('`'));
        }

        /// <summary>
        /// 获取数字部分
        /// </summary>
        public static string 取数字部分(string txt)
        {
            string rTxt = "";
            // OneNum is true while the previous character was a digit, and it starts true so that
            // a leading run of non-digits also gets one marker.
            bool OneNum = true;
            for (int i = 0; i < txt.Length; i++)
            {
                if (CoreSYS.BoxSelector.isNum(txt[i]) == true)
                {
                    OneNum = true;
                    rTxt = rTxt + txt[i].ToString();
                }
                else
                {
                    // Only the first non-digit after a digit, or at the start, adds the
                    // string-table entry, so each run collapses to one marker. Example: "ab12c3"
                    // gives marker+"12"+marker+"3". An empty string returns "", and null throws on
                    // txt.Length.
                    if (OneNum == true)
                        rTxt = rTxt + Resources2.StringTable.GetString(25442);
                    OneNum = false;
                }
            }
            return rTxt;
        }

        /// <summary>
        /// 获取非数字部分
        /// </summary>
        public static string 取非数字部分(string txt)
        {
            string rTxt = "";
            // Here OneNum means the previous character was not a digit, and starting true makes a
            // leading digit run produce a marker.
            bool OneNum = true;
            for (int i = 0; i < txt.Length; i++)
            {
                if (CoreSYS.BoxSelector.isNum(txt[i]) == true)
                {
                    // Only the first digit of a run adds the marker, because the reset after the
                    // else clears the flag for the rest of the run. Example: "a12b" gives
                    // "a"+marker+"b", and "12a" gives marker+"a".
                    if (OneNum == true)
                        rTxt = rTxt + Resources2.StringTable.GetString(25442);
                }
                else
                {
                    OneNum = true;
                    rTxt = rTxt + txt[i].ToString();
                    // The continue skips the flag reset below, so the next digit is treated as the
                    // start of a new run.
                    continue;
                }
                OneNum = false;
            }
            return rTxt;
        }

        /// <summary>
        /// 获取字母部分
        /// </summary>
        public static string 取字母部分(string txt)
        {
            string rTxt = "";
            bool OneNum = true;
            for (int i = 0; i < txt.Length; i++)
            {
                // Uses the same run-collapsing as 取数字部分 but keeps letters as BoxSelector.isABC
                // judges them. Example: "ab1-2c" gives "ab"+marker+"c".
                if (CoreSYS.BoxSelector.isABC(txt[i]) == true)
                {
                    OneNum = true;
                    rTxt = rTxt + txt[i].ToString();
                }
                else
                {
                    if (OneNum == true)
                        rTxt = rTxt + Resources2.StringTable.GetString(25442);
                    OneNum = false;
                }
            }
            return rTxt;
        }

        /// <summary>
        /// 获取汉字部分
        /// </summary>
        public static string 取汉字部分(string txt)
        {
            string rTxt = "";
            bool OneNum = true;
            for (int i = 0; i < txt.Length; i++)
            {
                // Uses the same pattern and keeps the characters BoxSelector.isHZ accepts. Every
                // run of other characters, including one at the start, becomes a single marker.
                if (CoreSYS.BoxSelector.isHZ(txt[i]) == true)
                {
                    OneNum = true;
                    rTxt = rTxt + txt[i].ToString();
                }
                else
                {
                    if (OneNum == true)
                        rTxt = rTxt + Resources2.StringTable.GetString(25442);
                    OneNum = false;
                }
            }
            return rTxt;
        }

        /// <summary>
        /// 区间截取
        /// </summary>
        /// <param name="欲截取的文本">欲截取的文本</param>
        /// <param name="开始文本">在欲截取的文本中开始文字的位置</param>
        /// <param name="结束文本">在欲截取的文本中结束文字的位置</param>
        public static string 区间截取(string 欲截取的文本, string 开始文本, string 结束文本)
        {
            // Both ends are marker strings, and the flag passed is true. A single string comes
            // back, whereas 全区间截取 returns a list.
            return CoreSYS.Text.TextReOp.GetA__B_One(欲截取的文本, 开始文本, 结束文本, true);
        }

        /// <summary>
        /// 全区间截取
        /// </summary>
        /// <param name="欲截取的文本">欲截取的文本</param>
        /// <param name="开始文本">在欲截取的文本中开始文字的位置</param>
        /// <param name="结束文本">在欲截取的文本中结束文字的位置</param>
        public static 列表<string> 全区间截取(string 欲截取的文本, string 开始文本, string 结束文本)
        {
            // GetA__B's result goes through ConvertToSkyList, while 分割 uses ArrayToSkyList, so in
            // both cases the script receives a 列表.
            return ValueConversion.TextConverter.ConvertToSkyList<string>(CoreSYS.Text.TextReOp.GetA__B(欲截取的文本, 开始文本, 结束文本, true));
        }

        /// <summary>
        /// 区间截取
        /// </summary>
        /// <param name="欲截取的文本">欲截取的文本</param>
        /// <param name="开始位置">欲截取的文本中开始文字的位置</param>
        /// <param name="结束文本">欲截取的文本中结束文字的位置</param>
		public static string 区间截取(string 欲截取的文本, int 开始位置, string 结束文本)
        {
            // The start is a character index and the end is a marker string, and true is passed as
            // in the other marker-based overloads.
            return CoreSYS.Text.TextReOp.GetNum_B(欲截取的文本, 开始位置, 结束文本, true);
        }

        /// <summary>
        /// 区间截取
        /// </summary>
        /// <param name="欲截取的文本">欲截取的文本</param>
        /// <param name="开始文本">欲截取的文本中开始文字的位置</param>
        /// <param name="结束位置">欲截取的文本中结束文字的位置</param>
        public static string 区间截取(string 欲截取的文本, string 开始文本, int 结束位置)
        {
            // The start is a marker string and the end is a character index, again with the flag
            // set to true.
            return CoreSYS.Text.TextReOp.GetA_Num(欲截取的文本, 开始文本, 结束位置, true);
        }

        /// <summary>
        /// 区间截取
        /// </summary>
        /// <param name="欲截取的文本">欲截取的文本</param>
        /// <param name="开始位置">在欲截取的文本中开始文字的位置</param>
        /// <param name="结束位置">在欲截取的文本中结束文字的位置</param>
        public static string 区间截取(string 欲截取的文本, int 开始位置, int 结束位置)
        {
            // Both ends are indices, and unlike the other 区间截取 overloads no flag is passed.
            return CoreSYS.Text.TextReOp.GetA___B(欲截取的文本, 开始位置, 结束位置);
        }

        /// <summary>
        /// 截取文本左边
        /// </summary>
        /// <param name="欲截取的文本">欲截取的文本</param>
        /// <param name="截取字符数">从左至右计数</param>
        public static string 取文本左边(string 欲截取的文本, int 截取字符数)
        {
            // The guards run in order, so null or a non-positive count returns "", and an oversize
            // count returns the whole text instead of letting Substring throw. Example: ("abcdef",
            // 3) gives "abc", and ("abcdef", 10) gives "abcdef".
            if (欲截取的文本 == null)
                return "";
            if (截取字符数 <= 0)
                return "";
            if (截取字符数 >= 欲截取的文本.Length)
                return 欲截取的文本;
            return 欲截取的文本.Substring(0, 截取字符数);
        }

        /// <summary>
        /// 截取文本右边
        /// </summary>
        /// <param name="欲截取的文本">欲截取的文本</param>
        /// <param name="截取字符数">从右至左计数</param>
        public static string 取文本右边(string 欲截取的文本, int 截取字符数)
        {
            if (欲截取的文本 == null)
                return "";
            if (截取字符数 <= 0)
                return "";
            if (截取字符数 >= 欲截取的文本.Length)
                return 欲截取的文本;
            // The start index is the length minus the count: ("abcdef", 2) takes Substring(4, 2),
            // which is "ef".
            return 欲截取的文本.Substring(欲截取的文本.Length - 截取字符数, 截取字符数);
        }

        /// <summary>
        /// 截取文本中间
        /// </summary>
        /// <param name="欲截取的文本">欲截取的文本</param>
        /// <param name="开始位置">开始截取的位置</param>
        /// <param name="截取字符数">截取字符数</param>
        public static string 取文本中间(string 欲截取的文本, int 开始位置, int 截取字符数)
        {
            if (欲截取的文本 == null)
                return "";
            // A start at or past the end, a negative start, or a non-positive count all return ""
            // rather than throwing.
            if (开始位置 >= 欲截取的文本.Length)
                return "";
            if (开始位置 < 0)
                return "";
            if (截取字符数 <= 0)
                return "";
            // The count is clipped to what remains. Example: ("abcdef", 4, 5) has 4+5 > 6, so the
            // count becomes 2 and the result is "ef".
            if (开始位置 + 截取字符数 > 欲截取的文本.Length)
                截取字符数 = 欲截取的文本.Length - 开始位置;
            return 欲截取的文本.Substring(开始位置, 截取字符数);
        }

        /// <summary>
        /// 四舍五入得到的指定位数的数字
        /// </summary>
        /// <param name="数字">欲四舍五入的数字</param>
        /// <param name="小数位">拟保留的小数点后的位数</param>
        public static double 四舍五入(double 数字, int 小数位 = 2)
        {
            // The rounding rule is chosen by the RoundType passed to RoundOp, and the default
            // keeps 2 decimals.
            return CoreSYS.RoundOp.Round(数字, 小数位, CoreSYS.RoundType.四舍五入);
        }

        /// <summary>
        /// 四舍五入得到的指定位数的数字
        /// </summary>
        /// <param name="文本">欲四舍五入的文本</param>
        /// <param name="小数位">拟保留的小数点后的位数</param>
        public static string 四舍五入(string 文本, int 小数位 = 2)
        {
            return CoreSYS.RoundOp.RoundText(ValueConversion.TextConverter.ToDouble(文本), 小数位, CoreSYS.RoundType.四舍五入);
        }

        /// <summary>
        /// 四舍六入得到的指定位数的数字
        /// </summary>
        /// <param name="数字">欲四舍六入的数字</param>
        /// <param name="小数位">拟保留的小数点后的位数</param>
        public static double 四舍六入(double 数字, int 小数位 = 2)
        {
            // Same as 四舍五入 except that RoundType.四舍六入 is passed to RoundOp.
            return CoreSYS.RoundOp.Round(数字, 小数位, CoreSYS.RoundType.四舍六入);
        }

        /// <summary>
        /// 四舍六入得到的指定位数的数字
        /// </summary>
        /// <param name="文本">欲四舍六入的文本</param>
        /// <param name="小数位">拟保留的小数点后的位数</param>
        public static string 四舍六入(string 文本, int 小数位 = 2)
        {
            return CoreSYS.RoundOp.RoundText(ValueConversion.TextConverter.ToDouble(文本), 小数位, CoreSYS.RoundType.四舍六入);
        }

        /// <summary>
        /// 简单替换
        /// </summary>
        /// <param name="欲替换的文本">欲替换的文本</param>
        /// <param name="替换前的文本">替换前的文本</param>
        /// <param name="替换后的文本">替换后的文本</param>
        public static string 简单替换(string 欲替换的文本, string 替换前的文本, string 替换后的文本)
        {
            // Only a null source is guarded. A null or empty 替换前的文本 still makes String.Replace
            // throw, and a null 替换后的文本 removes every match.
            if (欲替换的文本 == null)
                return "";
            return 欲替换的文本.Replace(替换前的文本, 替换后的文本);
        }

        /// <summary>
        /// 区间替换
        /// </summary>
        /// <param name="欲替换的文本">欲替换的文本</param>
        /// <param name="开始文本">开始文本</param>
        /// <param name="结束文本">结束文本</param>
        /// <param name="替换后的文本">替换后的文本</param>
        public static string 区间替换(string 欲替换的文本, string 开始文本, string 结束文本, string 替换后的文本)
        {
            // All four 区间替换 overloads pass false for both trailing flags. They differ only in
            // whether each end is a marker string or an index.
            return CoreSYS.Text.TextReOp.ReplaceBetween(欲替换的文本, 开始文本, 结束文本, 替换后的文本, false, false);
        }

        /// <summary>
        /// 区间替换
        /// </summary>
        /// <param name="欲替换的文本">欲替换的文本</param>
        /// <param name="开始位置">开始位置</param>
        /// <param name="结束文本">结束文本</param>
        /// <param name="替换后的文本">替换后的文本</param>
        public static string 区间替换(string 欲替换的文本, int 开始位置, string 结束文本, string 替换后的文本)
        {
            return CoreSYS.Text.TextReOp.Num___B(欲替换的文本, 开始位置, 结束文本, 替换后的文本, false, false);
        }

        /// <summary>
        /// 区间替换
        /// </summary>
        /// <param name="欲替换的文本">欲替换的文本</param>
        /// <param name="开始文本">开始文本</param>
        /// <param name="结束位置">结束位置</param>
        /// <param name="替换后的文本">替换后的文本</param>
        public static string 区间替换(string 欲替换的文本, string 开始文本, int 结束位置, string 替换后的文本)
        {
            return CoreSYS.Text.TextReOp.A___Num(欲替换的文本, 开始文本, 结束位置, 替换后的文本, false, false);
        }

        /// <summary>
        /// 区间替换
        /// </summary>
        /// <param name="欲替换的文本">欲替换的文本</param>
        /// <param name="开始位置">开始位置</param>
        /// <param name="结束位置">结束位置</param>
        /// <param name="替换后的文本">替换后的文本</param>
        public static string 区间替换(string 欲替换的文本, int 开始位置, int 结束位置, string 替换后的文本)
        {
            return CoreSYS.Text.TextReOp.ReplaceRange(欲替换的文本, 开始位置, 结束位置, 替换后的文本, false, false);
        }
    }
    /// <summary>
    /// Every test runs on obj.ToString(), so a null obj throws NullReferenceException in each
    /// method here rather than returning false.
    /// </summary>
    public static class 类型
    {
        /// <summary>
        /// 是否是汉字
        /// </summary>
        /// <param name="obj">被判断的数据</param>
        /// <returns>布尔值类型</returns>
        public static bool 是否汉字(object obj)
        {
            // isHZ is called here with the whole string, whereas the extractors in 文本 call it per
            // character.
            return CoreSYS.BoxSelector.isHZ(obj.ToString());
        }

        /// <summary>
        /// 是否是数字
        /// </summary>
        /// <param name="obj">被判断的数据</param>
        /// <returns>布尔值类型</returns>
        public static bool 是否数字(object obj)
        {
            return CoreSYS.BoxSelector.isNum(obj.ToString());
        }

        /// <summary>
        /// 是否是字母
        /// </summary>
        /// <param name="obj">被判断的数据</param>
        /// <returns>布尔值类型</returns>
        public static bool 是否字母(object obj)
        {
            return CoreSYS.BoxSelector.isABC(obj.ToString());
        }

        /// <summary>
        /// 是否是整数
        /// </summary>
        /// <param name="obj">被判断的数据</param>
        /// <returns>布尔值类型</returns>
        public static bool 是否整数(object obj)
        {
            int Num;
            // int.TryParse uses the current culture and fails on overflow or a decimal point, so
            // "42" is true, while "3000000000" and "4.2" are false.
            if (int.TryParse(obj.ToString(), out Num))
                return true; //这是整数！
            else
                return false; //这不是整数 ！
        }

        /// <summary>
        /// 是否是小数
        /// </summary>
        /// <param name="obj">被判断的数据</param>
        /// <returns>布尔值类型</returns>
        public static bool 是否小数(object obj)
        {
            double Num;
            // Any text that double.TryParse accepts counts, including whole numbers, so "5" passes
            // here as well as in 是否整数.
            if (double.TryParse(obj.ToString(), out Num))
                return true;
            else
                return false;
        }

        /// <summary>
        /// 是否是时间
        /// </summary>
        /// <param name="obj">被判断的数据</param>
        /// <returns>布尔值类型</returns>
        public static bool 是否时间(object obj)
        {
            DateTime Num;
            // DateTime.TryParse follows the current culture, so the same text can pass under one
            // machine's settings and fail under another's.
            if (DateTime.TryParse(obj.ToString(), out Num))
                return true;
            else
                return false;
        }

        /// <summary>
        /// 是否大于
        /// </summary>
        /// <param name="obj">被判断的数据</param>
        /// <param name="指定的值">指定的值</param>
        /// <returns>布尔值类型</returns>
        public static bool 是否大于(object obj, double 指定的值 = 0)
        {
            double Num;
            // Text that does not parse returns false, so 是否大于 and 是否小于等于 can both be false for the
            // same value, such as "abc". With the default threshold 0, "3" is greater and "-1" is
            // not.
            if (double.TryParse(obj.ToString(), out Num))
            {
                if (Num > 指定的值)
                    return true;
                else
                    return false;
            }
            else
                return false;
        }

        /// <summary>
        /// 是否小于
        /// </summary>
        /// <param name="obj">被判断的数据</param>
        /// <param name="指定的值">指定的值</param>
        /// <returns>布尔值类型</returns>
        public static bool 是否小于(object obj, double 指定的值 = 0)
        {
            double Num;
            // Unparsable text is false here too, not the opposite of 是否大于. With the default 0,
            // "-1" is less.
            if (double.TryParse(obj.ToString(), out Num))
            {
                if (Num < 指定的值)
                    return true;
                else
                    return false;
            }
            else
                return false;
        }

        /// <summary>
        /// 是否大于等于
        /// </summary>
        /// <param name="obj">被判断的数据</param>
        /// <param name="指定的值">指定的值</param>
        /// <returns>布尔值类型</returns>
        public static bool 是否大于等于(object obj, double 指定的值 = 0)
        {
            double Num;
            // Equal values count, so "0" is true against the default threshold.
            if (double.TryParse(obj.ToString(), out Num))
            {
                if (Num >= 指定的值)
                    return true;
                else
                    return false;
            }
            else
                return false;
        }

        /// <summary>
        /// 是否小于等于
        /// </summary>
        /// <param name="obj">被判断的数据</param>
        /// <param name="指定的值">指定的值</param>
        /// <returns>布尔值类型</returns>
        public static bool 是否小于等于(object obj, double 指定的值 = 0)
        {
            double Num;
            // Equal values count, and unparsable text still returns false.
            if (double.TryParse(obj.ToString(), out Num))
            {
                if (Num <= 指定的值)
                    return true;
                else
                    return false;
            }
            else
                return false;
        }

    }
}
