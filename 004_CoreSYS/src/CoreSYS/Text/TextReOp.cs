/*
 * Static helpers that extract or replace text found between marker strings or between character
 * positions, with no shared state between calls. ReplaceBetween picks a worker by which marker is
 * empty: Num___B when A is empty, A___Num when B is empty, and ReplaceEachBetween otherwise.
 * GetA__B and GetA__B_One both fill a list through the recursive CollectBetween. The replacing
 * methods build their result by passing a prefix, the replacement and a suffix to a format string
 * read from Resources2.StringTable under id 40858. Bad input mostly returns the input unchanged
 * (replacers) or an empty result (extractors). Positions are 0-based indexes in some methods and
 * 1-based in others, so check each method before changing call sites.
 */
using CoreSYS.Text;
using Microsoft.VisualBasic;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;

namespace CoreSYS.Text
{
    #region 文本搜索和操作类
    /// <summary>
    /// 文本正则操作类
    /// </summary>
    public class TextReOp
    {
        /// <summary>
        /// 文本为null或空文本
        /// </summary>
        private static bool IsNullOrEmptyText(string text)
        {
            // Same result as string.IsNullOrEmpty.
            if ((text is null) || text == "")
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// 删除文本最后一个字符
        /// </summary>
        private static string TrimLastChar(string text, bool isDel)
        {
            // The Length check keeps Substring from getting a length of -1 on an empty string.
            if (isDel && text.Length > 0)
            {
                return text.Substring(0, text.Length - 1);
            }

            return text;
        }

        /// <summary>
        /// 删除文本第一个字符
        /// </summary>
        private static string TrimFirstChar(string text, bool isDel)
        {
            if (isDel && text.Length > 0)
            {
                // The Length check keeps Substring from getting a start beyond an empty string.
                return text.Substring(1, text.Length - 1);
            }

            return text;
        }

        /// <summary>
        /// null转为空文本
        /// </summary>
        private static string EmptyIfNull(string text)
        {
            if (text is null)
            {
                return "";
            }

            return text;
        }

        /// <summary>
        /// 文本替换
        /// </summary>
        /// <param name="text">欲被替换的文本</param>
        /// <param name="A">被替换的文本</param>
        /// <param name="B">替换为的文本</param>
        public static string ReplaceText(string text, string A, string B)
        {
            // string.Replace throws on a null or empty search string, so those cases return the
            // text unchanged. A null B also returns the text unchanged rather than deleting A.
            if (IsNullOrEmptyText(text) || string.IsNullOrEmpty(A) || ((B is null)))
            {
                return text;
            }

            return text.Replace(A, B);
        }

        /// <summary>
        /// 将A标志到B标志之间的文本替换为C
        /// </summary>
        /// <param name="text">文本</param>
        /// <param name="A">起始标志</param>
        /// <param name="B">截止标志</param>
        /// <param name="C">替换为的文本</param>
        /// <param name="isDelA">删除A标志</param>
        /// <param name="isDelB">删除B标志</param>
        public static string ReplaceBetween(string text, string A, string B, string C, bool isDelA, bool isDelB)
        {
            if (IsNullOrEmptyText(text) || (A is null) || (B is null) || (C is null))
            {
                return text;
            }

            // With no start marker, the replaced span starts after the first character. Num___B
            // keeps that character unless isDelA is set.
            if (A == "")
            {
                return Num___B(text, 1, B, C, isDelA, isDelB);
            }

            // With no end marker, the span runs to the last character as a 1-based position.
            // A___Num keeps that character unless isDelB is set.
            if (B == "")
            {
                return A___Num(text, A, text.Length, C, isDelA, isDelB);
            }

            return ReplaceEachBetween(text, A, B, C, isDelA, isDelB);
        }

        /// <summary>
        /// 取A到B之间的文本
        /// </summary>
        /// <param name="text">文本</param>
        /// <param name="A"></param>
        /// <param name="B"></param>
        /// <param name="DelAB">删除AB标记</param>
        public static List<string> GetA__B(string text, string A, string B, bool DelAB = false)
        {
            var ar = new List<string>();
            CollectBetween(ref ar, text, A, B, DelAB);
            return ar;
        }

        /// <summary>
        /// 取A到B之间的文本
        /// </summary>
        /// <param name="text">文本</param>
        /// <param name="A"></param>
        /// <param name="B"></param>
        /// <param name="DelAB">删除AB标记</param>
        public static string GetA__B_One(string text, string A, string B, bool DelAB = false)
        {
            var ar = new List<string>();
            CollectBetween(ref ar, text, A, B, DelAB);
            // No match gives an empty string rather than null.
            if (ar.Count == 0)
            {
                return "";
            }

            return ar[0];
        }

        /// <summary>
        /// 取指定数值依次遇B的文本
        /// </summary>
        /// <param name="text">文本</param>
        /// <param name="num">起始数值</param>
        /// <param name="b">取到指定这个文本截止</param>
        /// <param name="DelB">是否删除取到的B</param>
        public static string GetNum_B(string text, int num, string b, bool DelB = false)
        {
            int end;
            string ret;
            if (text is null || text == "" || num < 0)
            {
                return "";
            }

            if (num > text.Length)
            {
                return "";
            }

            if ((b is null))
            {
                return "";
            }

            // num is a 0-based index here. For "abc:def", num 1 and b ":" gives end 3, then "bc",
            // then "bc:" unless DelB is set.
            end = text.IndexOf(b, num);
            if (end == -1)
            {
                return "";
            }

            ret = text.Substring(num, end - num);
            if (!DelB)
            {
                ret = ret + b;
            }

            return ret;
        }

        /// <summary>
        /// 取指定文本依次遇指定数量的文本
        /// </summary>
        /// <param name="text">欲被取出的文本</param>
        /// <param name="A">从此文本之后取出文本。文本为空则以第一个字符为准</param>
        /// <param name="B_Num">A后的文本数量指定截取，负数从文本尾部计算</param>
        /// <param name="DelA">截取的文本是否删除A文本</param>
        public static string GetA_Num(string text, string A, int B_Num, bool DelA = false)
        {
            int iA;
            string ret;
            if (B_Num < 0)
            {
                // A negative count is counted from the end: -1 on a 9-character text becomes 9.
                // This runs before the null check, so text must not be null when B_Num is
                // negative.
                B_Num = text.Length + B_Num + 1;
            }

            if (IsNullOrEmptyText(text) || (A is null) || B_Num < 0)
            {
                return "";
            }

            // An empty A uses the first character as the marker, so the result starts after that
            // character.
            if (A == "")
                A = text[0].ToString();

            iA = text.IndexOf(A);
            if (iA == -1)
            {
                return "";
            }

            iA = iA + A.Length;
            // An oversized count is clamped to the rest of the text. For "key=value", A "=" and
            // B_Num 3, iA is 4 and the result is "=val". B_Num -1 becomes 9, is clamped to 5, and
            // gives "=value".
            if (iA + B_Num > text.Length)
            {
                B_Num = text.Length - iA;
            }

            ret = text.Substring(iA, B_Num);

            if (!DelA)
                ret = A + ret;

            return ret;
        }

        /// <summary>
        /// 取指定位置到结束指定位置的字符[索引从1开始]
        /// </summary>
        /// <param name="欲截取的文本">欲被截取的文本</param>
        /// <param name="开始位置">从文本这个位置向后截取</param>
        /// <param name="结束位置">截取到这个位置为止</param>
        public static string GetA___B(string 欲截取的文本, int 开始位置, int 结束位置)
        {
            string gu;
            int iu;
            if ((欲截取的文本 is null) || 欲截取的文本 == "")
            {
                return "";
            }

            // Positions are 1-based and inclusive. "abcdef" with 2 and 4 gives "bcd", and an end
            // past the text stops at its last character.
            if ((开始位置 < 1))
            {
                开始位置 = 1;
            }

            if (结束位置 < 开始位置)
            {
                return "";
            }

            gu = "";
            var loopTo = 欲截取的文本.Length;
            for (iu = 1; iu <= loopTo; iu++)
            {
                if (iu >= 开始位置)
                {
                    if (iu > 结束位置)
                    {
                        break;
                    }

                    gu = gu + 欲截取的文本[iu - 1].ToString();
                }
            }

            return gu;
        }

        /// <summary>
        /// 循环取指定文本
        /// </summary>
        /// <param name="ar">结果集合</param>
        private static void CollectBetween(ref List<string> ar, string text, string A, string B, bool DelAB = false)
        {
            // The list is passed by ref and filled by the recursive calls, each working on a
            // shorter remainder of the text.
            if (IsNullOrEmptyText(text) || (A is null) || (B is null))
                return; // 如果无搜索文本
            int start = 0;
            int end;
            // An empty A starts the match at index 0.
            if (A != "")
            {
                start = text.IndexOf(A);
            }

            end = start;

            // With an empty B, end stays equal to start. No text is then collected, because the
            // remainder starts with A and stops at the start == 0 && end == 0 check.
            if (B != "")
            {
                // If A ends at the end of the text, no B can follow, so the search is skipped.
                if (start + A.Count() >= text.Length)
                {
                    end = -1;
                }
                else
                {
                    end = text.IndexOf(B, start + A.Count());
                }
            }

            // This stops the recursion when the remainder begins with its own match, as happens
            // when A is empty and the remainder begins with B. Without it the same text would be
            // searched again forever.
            if (start == 0 && end == 0)
                return;

            if (start == -1 || end == -1)
                return;

            start = start + A.Count();
            // The recursive call runs before this match is added, so this match is inserted at
            // the front to keep the list in text order.
            CollectBetween(ref ar, text.Substring(end, text.Count() - end), A, B, DelAB);

            // Empty content such as "[]" is skipped. For "[x][y]" with "[" and "]", the inner call
            // adds "[y]" first, then this level inserts "[x]" before it.
            if (end <= start)
                return;

            if (DelAB)
            {
                ar.Insert(0, text.Substring(start, end - start));
            }
            else
            {
                ar.Insert(0, A + text.Substring(start, end - start) + B);
            }
        }

        /// <summary>
        /// 将每一处A标记到B标记之间的文本替换为C
        /// </summary>
        /// <param name="text">欲被替换的文本</param>
        /// <param name="A">A标记搜索文本</param>
        /// <param name="B">B标记搜索文本</param>
        /// <param name="C">替换为的文本</param>
        /// <param name="isDelA">删除A标记</param>
        /// <param name="isDelB">删除B标记</param>
        private static string ReplaceEachBetween(string text, string A, string B, string C, bool isDelA, bool isDelB)
        {
            string fu;
            string hu;
            string rest;
            int iA;
            int iB;
            if (IsNullOrEmptyText(text) || (A is null) || (B is null) || (C is null))
                return text;

            // Equal markers are refused, because B would be searched right after A and pair the
            // markers the wrong way.
            if (A == B)
                return text;

            iA = text.IndexOf(A);
            if (iA == -1)
                return text;

            // B is searched only after the end of A. For "a[x]b[y]c" with "[" and "]", this finds
            // the "]" at index 3.
            iB = text.IndexOf(B, iA + A.Length);
            if (iB == -1)
                return text;

            // Unless A is deleted, iA moves past A so the prefix keeps it. In the example the
            // prefix is "a[", and the text before A stays in the result.
            if (isDelA == false)
                iA = iA + A.Length;

            fu = text.Substring(0, iA);
            hu = B;
            if (isDelB == true)
                hu = "";

            iB = iB + B.Length;
            // Each pair after the first is handled on the remainder after B, so "b[y]c" is
            // processed next, then "c", which has no A and comes back unchanged.
            rest = ReplaceEachBetween(text.Substring(iB, text.Length - iB), A, B, C, isDelA, isDelB);
            // The prefix, C and the kept B (or "") go through the string-table format, then the
            // processed remainder is appended.
            return string.Format(Resources2.StringTable.GetString(40858), fu, C, hu) + rest;
        }

        /// <summary>
        /// 将指定位置a到指定位置b之间的文本替换为c
        /// </summary>
        /// <param name="text">欲裁取的文本</param>
        /// <param name="a">起始位置</param>
        /// <param name="b">终止位置[索引从1开始]，负数从文本尾部计算</param>
        /// <param name="c">替换为的文本</param>
        /// <param name="isDelA">是否删除起始的文本</param>
        /// <param name="isDelB">是否删除终止的文本</param>
        public static string ReplaceRange(string text, int a, int b, string c, bool isDelA, bool isDelB)
        {
            string fu, hu;
            // 如果使用负向指定，变成正向指定
            if (b < 0)
            {
                // A negative end counts from the end: -1 on "abcdef" becomes 6.
                b = text.Length + b + 1;
            }

            if (IsNullOrEmptyText(text) || a == b)
            {
                return text;
            }

            if (a < 0)
            {
                return text;
            }

            if (a > text.Length)
            {
                return text;
            }

            // a is a 0-based prefix length and b is a 1-based position, and b may equal Length + 1
            // to keep an empty tail.
            if (!(b >= a && Math.Abs(b) <= text.Length + 1 && !(c is null)))
            {
                return text;
            }

            // For "abcdef" with a 2 and b 5, the prefix is "ab" and the tail from index 4 is "ef",
            // so "cd" is replaced. isDelA drops "b" and isDelB drops "e".
            fu = EmptyIfNull(text.Substring(0, a));
            fu = TrimLastChar(fu, isDelA);
            // 取B位置到文本末尾的文本
            hu = EmptyIfNull(text.Substring(b - 1, text.Length - b + 1));
            hu = TrimFirstChar(hu, isDelB);
            return string.Format(Resources2.StringTable.GetString(40858), fu, c, hu);
        }

        /// <summary>
        /// 将A标识到指定位置之间的文本替换为c
        /// A标识为空则以文本的第一个字符为准
        /// </summary>
        /// <param name="text">欲被替换的文本</param>
        /// <param name="A">被替换文本的起点标识</param>
        /// <param name="B_Num">被替换文本的终点位置[索引从1开始]，负数从文本尾部计算</param>
        /// <param name="c">替换为的文本</param>
        /// <param name="isDelA">是否删除A标识</param>
        /// <param name="isDelB">是否删除终点位置的字符</param>
        public static string A___Num(string text, string A, int B_Num, string c, bool isDelA, bool isDelB)
        {
            int iA;
            string fu;
            string eu;
            // 如果截取文本指向负数则将B转为正数，获取方式为`截取的文本长度加上截取文本的负数+1`得到的正数为截取长度
            if (B_Num < 0)
            {
                B_Num = text.Length + B_Num + 1;
            }

            if (IsNullOrEmptyText(text))
            {
                return text;
            }

            // Checks use IndexOf(A) + 1 as the 1-based position of A. For an empty A this is 1,
            // since IndexOf("") is 0. An end equal to that position returns the text.
            if ((A is null) || text.IndexOf(A) + 1 == B_Num)
            {
                return text;
            }

            if (Math.Abs(B_Num) > text.Length || (c is null))
            {
                return text;
            }

            // An end before A returns the text unchanged. B_Num 0 is refused here as well.
            if (B_Num < text.IndexOf(A) + 1)
            {
                return text;
            }

            // An empty A is replaced by the first character only after the checks above.
            if (A == "")
            {
                A = text[0].ToString();
            }

            // 在text查找A的位置
            iA = text.IndexOf(A);
            if (iA == -1)
            {
                return text;
            }

            // A前面的文本 + 终点位置之后的文本
            fu = text.Substring(0, iA);
            // The tail starts at the 1-based end position. For "key=value", A "=" and B_Num 7, the
            // prefix is "key=" and the tail is "lue", so "va" is replaced.
            eu = text.Substring((B_Num - 1), text.Length - (B_Num - 1));

            if (isDelA == false)
                fu += A;

            eu = TrimFirstChar(eu, isDelB);
            return string.Format(Resources2.StringTable.GetString(40858), fu, c, eu);
        }

        /// <summary>
        /// 指定数值到指定文本替换
        /// </summary>
        /// <param name="text">欲被截取的文本</param>
        /// <param name="num">从那个数值开始</param>
        /// <param name="b">搜索到此文本为止，为空则以文本最后一个字符为准</param>
        /// <param name="c">替换这段文本替换为</param>
        /// <param name="isDelA">是否删除起始位置前的字符</param>
        /// <param name="isDelB">是否删除这个终止标识</param>
        public static string Num___B(string text, int num, string b, string c, bool isDelA, bool isDelB)
        {
            int iB;
            string fu, eu;
            if (IsNullOrEmptyText(text) || num < 0)
            {
                return text;
            }

            if (num > text.Length || (b is null))
            {
                return text;
            }

            if ((c is null))
            {
                return text;
            }

            // 搜索指定文本所在的位置
            iB = text.IndexOf(b, num);
            if (iB == -1)
            {
                return text;
            }

            // 终止标识为空则使用文本最后一个字符
            if (b == "")
            {
                // IndexOf with an empty b returns num rather than -1, so the check above passes
                // and the last character becomes the end marker.
                iB = text.Length - 1;
                char uB = text[text.Length - 1];
                b = uB.ToString();
            }

            // Moving iB past b drops the marker from the tail. Otherwise the tail starts with it,
            // as in ":def".
            if (isDelB)
            {
                iB = iB + b.Length;
            }

            eu = text.Substring(iB, text.Length - iB);
            // 搜索指定数值到指定文本的前面
            fu = text.Substring(0, num);
            // isDelA drops the last character of the prefix, so "ab" becomes "a".
            fu = TrimLastChar(fu, isDelA);

            return string.Format(Resources2.StringTable.GetString(40858), fu, c, eu);
        }

    }

#endregion
}
