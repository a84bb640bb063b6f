/*
 * Classifies single characters as ASCII digits, ASCII letters, or ideographs in the U+4E00–U+9FFF
 * block, and builds filtered strings that keep only the chosen classes. Each Bl method scans its
 * input left to right, tests each char with the predicates, and appends matches to a new string,
 * so the original order is kept and an empty input gives an empty result. A null input throws when
 * its Length is read.
 */
using System;

namespace CoreSYS
{
    /// <summary>
    /// 字符工具类
    /// </summary>
    public static class CharOp
    {
        /// <summary>
        /// 是否是中文 true为是
        /// </summary>
        /// <param name="c"></param>
        /// <returns></returns>
        public static bool isHZ(char c)
        {
            // Covers only the basic CJK Unified Ideographs block; full-width digits, punctuation
            // and characters outside the Basic Multilingual Plane (stored as surrogate pairs) fall
            // outside it and return false.
            if (c >= 0x4e00 && c <= 0x9FFF)
            {
                //隶属于中日韩统一表意文字
                return true;
            }
            return false;
        }
        /// <summary>
        /// 是否是数字
        /// </summary>
        /// <param name="c"></param>
        /// <returns></returns>
        public static bool isNum(char c)
        {
            // Only ASCII 0 to 9 count; other Unicode digits, such as full-width ones, are
            // rejected.
            if (c >= '0' && c <= '9')
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// 是否是字母
        /// </summary>
        /// <returns></returns>
        public static bool isABC(char c)
        {
            if (c >= 'a' && c <= 'z')
                return true;
            if (c >= 'A' && c <= 'Z')
                return true;
            return false;
        }
        /// <summary>
        /// 只保留数字
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static string BlNum(string str)
        {
            String res = "";
            for (int i = 0; i < str.Length; i++)
            {
                char c=str[i];
                if (isNum(c))
                {
                    // Concatenation creates a new string on every match, so the cost grows
                    // quadratically with input length.
                    res =res + c;
                }
            }
            return res;
        }
        public static string BlHZ(string str)
        {
            String res = "";
            for (int i = 0; i < str.Length; i++)
            {
                char c=str[i];
                if (isHZ(c))
                {
                    res =res + c;
                }
            }
            return res;
        }
        public static string BlSFZ(string str)
        {
            String res = "";
            for (int i = 0; i < str.Length; i++)
            {
                char c=str[i];
                if (isNum(c))
                {
                    res += c;
                }
                else if (i == str.Length - 1 && (c == 'X' || c == 'x'))
                {
                    // An X or x counts only as the final character and is normalized to uppercase;
                    // for example "1234x" gives "1234X", while "12x3" gives "123".
                    res += 'X';
                    return res;
                }
            }
            return res;
            //　　1、第1、2位数字表示：所在省份的代码；
            //   第3、4位数字表示：所在城市的代码；
            //   第5、6位数字表示：所在区县的代码；
            //　　2、第7~14位数字表示：出生年、月、日
            //　　3、第15、16位数字表示：所在地的派出所的代码；
            //　　4、第17位数字表示性别：奇数表示男性，偶数表示女性；
            //　　5、第18位数字是校检位，也有的说是个人信息码，一般是随计算机的随机产生，用来检验身份证的正确性。校检位可以是0~9的数字，有时也用x表示。
        }
        public static string BlNumOrABCorHZ(string str)
        {
            String res = "";
            for (int i = 0; i < str.Length; i++)
            {
                char c=str[i];
                // Characters that are neither digits nor letters are kept only if they are
                // ideographs, so "a-1中!" becomes "a1中".
                if (!isNum(c) && !isABC(c))
                {
                    if (isHZ(c))
                    {
                        res += c;
                    }
                    continue;
                }
                res += c;
            }
            return res;
        }
        /**
         * 只保留数字和汉字
         * @param str
         * @return
         */
        public static string BlNumorHZ(String str)
        {
            String res="";
            for (int i = 0; i < str.Length; ++i)
            {
                char c = str[i];
                if (isNum(c))
                {
                    res += c;
                    continue;
                }
                if (isHZ(c))
                {
                    res += c;
                }
            }
            return res;
        }
    }
}
