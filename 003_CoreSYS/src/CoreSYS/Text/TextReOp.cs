/*
 * Cuts, extracts and replaces parts of a string, using either marker substrings or character
 * positions. The public extractors and replacers check their inputs first and, on null, missing or
 * out-of-range input, return the text unchanged or an empty string instead of throwing. The
 * marker-based extractor and replacer are recursive private methods that handle the first match
 * and then recurse into the rest of the text, so every match is processed. The private helpers
 * DelA and DelB trim one character from a prefix or a tail, and several position-based methods use
 * them so that a boundary character can be kept or dropped.
 */
using System;
using System.Collections.Generic;

namespace CoreSYS.Text
{
    /// <summary>
    /// Helper class that cuts and replaces parts of a string.
    /// </summary>
    public class TextReOp
    {
        private static bool IsNullOrEmpty(string s)
        {
            if (s == null || s == "")
            {
                return true;
            }
            return false;
        }
        private static bool IsNull(string s)
        {
            if (s == null)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Drops the last character of a non-empty prefix when isDel is set; the position-based
        /// replacers use it to remove the character just before the replaced span.
        /// </summary>
        private static string DelA(string A, bool isDel)
        {
            if (isDel && A.Length > 0)
            {
                return A.Substring(0, A.Length - 1);
            }
            else
            {
                return A;
            }
        }
        /// <summary>
        /// Drops the first character of a non-empty tail when isDel is set, which removes the
        /// boundary character at the start of the kept suffix.
        /// </summary>
        private static string DelB(string B, bool isDel)
        {
            if (isDel && B.Length > 0)
            {
                return B.Substring(1, B.Length - 1);
            }
            else
            {
                return B;
            }
        }
        private static string NullToEmpaty(string text)
        {
            if (text == null)
            {
                return "";
            }
            else
            {
                return text;
            }
        }
        /// <summary>
        /// A替换B
        /// </summary>
        /// <param name="A">查找的文本</param>
        /// <param name="B">替换为</param>
        public static string AToB(string text, string A, string B)
        {
            // A null A or B, or a null or empty text, returns text as is; otherwise every
            // occurrence of A is replaced by B.
            if (IsNull(A) || IsNull(B) || IsNullOrEmpty(text))
            {
                return text;
            }
            return text.Replace(A, B);
        }
        /// <param name="A">在A中截取</param>
        /// <param name="B">截取""或直接截取</param>
        /// <param name="C">截取后替换成C</param>
        /// <param name="isDelA">删除字符串A</param>
        /// <param name="isDelB">删除字符串B</param>
        public static string A___B(string text, string A, string B, string C, bool isDelA, bool isDelB)
        {
            // Chooses the method from the markers: an empty A starts the cut at a fixed position,
            // an empty B ends it at a fixed position, and two non-empty markers replace every A…B
            // span.
            if (IsNull(A) || IsNull(B) || IsNull(C) || IsNullOrEmpty(text))
            {
                return text;
            }
            else if (A == "")
            {
                // With num 1, Num___B keeps text[0] as the prefix unless isDelA is set, so the
                // first character survives the replacement.
                return Num___B(text, 1, B, C, isDelA, isDelB);
            }
            else if (B == "")
            {
                // Passing text.Length as the 1-based end makes A___Num keep only the last
                // character of text as the tail, unless isDelB removes it.
                return A___Num(text, A, text.Length, C, isDelA, isDelB);
            }
            else
            {
                return A___B_(text, A, B, C, isDelA, isDelB);
            }
        }
        /// <summary>
        /// 返回所有A与B之间截取的文本
        /// </summary>
        /// <param name="text">欲截取的文本</param>
        /// <param name="A">A文本</param>
        /// <param name="B">B文本</param>
        /// <param name="DelAB">是否删除AB再返回</param>
        public static List<string> GetA__B(string text, string A, string B, bool DelAB = false)
        {
            // The recursive helper fills the list in order of appearance; if a marker is missing,
            // the list is empty.
            List<string> ok = new List<string>();
            GetA___B(ref ok, text, A, B, DelAB);
            return ok;
        }
        /// <summary>
        /// AB 
        /// 返回截取的第一个
        /// </summary>
        public static string GetA__B_One(string text, string A, string B, bool DelAB = false)
        {
            List<string> ok = new List<string>();
            GetA___B(ref ok, text, A, B, DelAB);
            // No match yields an empty string rather than null.
            if (ok.Count == 0)
            {
                return "";
            }
            else
            {
                return ok[0];
            }
        }
        /// <summary>
        /// 返回B在Num之后剪辑的值 num包含B是字符串的位置
        /// </summary>
        public static string GetNum_B(string text, int num, string b, bool DelB = false)
        {
            string ok = "";
            // num is a 0-based start index; num equal to text.Length is allowed, and IndexOf then
            // finds only an empty b.
            if (IsNullOrEmpty(text) || num < 0 || num > text.Length)
            {
                return "";
            }
            if (IsNull(b))
            {
                return "";
            }
            int x = text.IndexOf(b, num);
            if (x == -1)
            {
                return "";
            }

            // For "abc;def", num 1 and b ";", x is 3, so the result is "bc" and becomes "bc;" when
            // DelB is false; an empty b makes x equal num and returns "".
            ok = text.Substring(num, x - num);

            if (!DelB)
                ok += b;
            return ok;
        }
        /// <summary>
        /// 返回A开始  B_Num指定参数 A和B之间剪辑的值 需要在前面写入一个空格
        /// </summary>
        public static string GetA_Num(string text, string A, int B_Num, bool DelA = false)
        {
            int A_num;
            string ok;
            if (B_Num < 0)
            {
                // A negative count is measured from the end: for length 10, -1 becomes 10 and -3
                // becomes 8.
                B_Num = text.Length + B_Num + 1;
            }
            if (IsNullOrEmpty(text) || IsNull(A) || B_Num < 0)
            {
                return "";
            }
            // An empty A falls back to the first character of text, so that character becomes the
            // marker.
            if (A == "")
            {
                char htn = text[0];
                A = htn.ToString();
            }
            A_num = text.IndexOf(A);
            if (A_num == -1)
            {
                return "";
            }
            A_num += A.Length;
            // Clamps the count so that Substring stays inside text; for "key=value", A "=" and
            // count 3 the result is "=val".
            if (A_num + B_Num > text.Length)
            {
                B_Num = text.Length - A_num;
            }
            ok = text.Substring(A_num, B_Num);
            if (DelA)
            {
                return ok;
            }
            else
            {
                ok = A + ok;
            }

            return ok;
        }
        public static string GetA___B(String 欲截取的文本, int 开始位置, int 结束位置)
        {
            String 截取的内容 = "";
            int i = 1;
            // Positions are 1-based and inclusive: "abcdef" with 2 and 4 gives "bcd". A start
            // below 1 is raised to 1, and an end past the text simply stops at the last character.
            if (开始位置 < 1)
            {
                开始位置 = 1;
            }
            if (结束位置 < 开始位置)
            {
                return "";
            }
            截取的内容 = "";
            i = 1;
            if (欲截取的文本 == null)
            {
                return "";
            }
            if (欲截取的文本 == "")
            {
                return "";
            }
            while (i <= 欲截取的文本.Length)
            {
                if (开始位置 <= i)
                {
                    if (结束位置 >= i)
                    {
                        截取的内容 = 截取的内容 + 欲截取的文本[i - 1];
                    }
                }
                i++;
            }
            return (截取的内容);
        }
        private static void GetA___B(ref List<string> ok, string text, string A, string B, bool DelAB = false)
        {
            if (IsNullOrEmpty(text))
            {
                return;
            }
            if (IsNull(A) || IsNull(B))
            {
                return;
            }
            int LocationA = text.IndexOf(A);
            if (LocationA == -1)
            {
                return;
            }
            // B is searched only after the end of A, so a B that overlaps or precedes A is not
            // matched.
            int LocationB = text.IndexOf(B, LocationA + A.Length);
            if (LocationB == -1)
            {
                return;
            }

            LocationA += A.Length;

            // The suffix starts at B, not after it, so the same characters can open the next
            // match; with A and B both a quote, the text "a"b" yields the quoted a and then the
            // quoted b.
            string suffix = text.Substring(LocationB, text.Length - LocationB);
            // Recursing before inserting at index 0 keeps the list in order: for "[x][y]" the
            // inner call adds "[y]", then "[x]" goes in front of it.
            GetA___B(ref ok, suffix, A, B, DelAB);

            if (DelAB)
            {
                ok.Insert(0, text.Substring(LocationA, LocationB - LocationA));
            }
            else
            {
                ok.Insert(0, A + text.Substring(LocationA, LocationB - LocationA) + B);
            }
        }
        private static string A___B_(string text, string A, string B, string C, bool isDelA, bool isDelB)
        {
            string A_B = "";
            string D;
            int A_num;
            int B_num;
            if (IsNullOrEmpty(text) || IsNull(A) || IsNull(B) || IsNull(C))
            {
                return text;
            }
            // Identical markers return text unchanged, so no replacement is done.
            if (A == B)
            {
                return text;
            }
            A_num = text.IndexOf(A);
            if (A_num == -1)
            {
                return text;
            }
            B_num = text.IndexOf(B, A_num + A.Length);
            if (B_num == -1)
            {
                return text;
            }
            // When isDelA is false, A_num moves past A so the prefix keeps the A marker; otherwise
            // A is cut away with the span.
            if (!isDelA)
            {
                A_num += A.Length;
            }
            A_B = text.Substring(0, A_num);
            D = B;
            if (isDelB)
            {
                D = "";
            }

            B_num += B.Length;
            string suffix = text.Substring(B_num, text.Length - B_num);

            string ok;
            // The rest after the first B is processed the same way, so for "x[1]y[2]z" with "[",
            // "]" and "#" the result is "x[#]y[#]z".
            ok = A___B_(suffix, A, B, C, isDelA, isDelB);
            return string.Format("{0}{1}{2}", A_B, C, D) + ok;
        }
        public static string A___B(string text, int a, int b, string c, bool isDelA, bool isDelB)
        {
            string ok = "";
            // A negative b counts from the end: length + b + 1, so -1 means the position just past
            // the last character.
            if (b < 0)
            {
                b = text.Length + b + 1;
            }
            if (IsNullOrEmpty(text))
            {
                return text;
            }
            if (a == b)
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
            if (b < a)
            {
                return text;
            }
            if (Math.Abs(b) > text.Length + 1)
            {
                return text;
            }
            if (IsNull(c))
            {
                return text;
            }
            // a and b act as 1-based boundaries: characters 1..a and b..end are kept, and the span
            // between them becomes c.
            ok = NullToEmpaty(text.Substring(0, a));
            ok = DelA(ok, isDelA);
            string d;
            // For "abcdef", a 2, b 5 and c "X", the prefix is "ab" and d is "ef", giving "abXef";
            // isDelA gives "aXef" and isDelB gives "abXf".
            d = text.Substring(b - 1, text.Length - b + 1);
            d = NullToEmpaty(d);
            d = DelB(d, isDelB);
            return string.Format("{0}{1}{2}", ok, c, d);
        }
        public static string A___Num(string text, string A, int B_Num, string c, bool isDelA, bool isDelB)
        {
            int A2;
            string ok, B;
            if (B_Num < 0)
            {
                B_Num = text.Length + B_Num + 1;
            }
            // An A that is not found gives IndexOf+1 = 0, so a B_Num of 0 returns text here.
            if (IsNullOrEmpty(text) || IsNull(A) || text.IndexOf(A) + 1 == B_Num)
            {
                return text;
            }
            if (Math.Abs(B_Num) > text.Length)
            {
                return text;
            }
            if (IsNull(c))
            {
                return text;
            }
            // The end position may not come before the first character of A.
            if (B_Num < text.IndexOf(A) + 1)
            {
                return text;
            }
            if (A == "")
            {
                char htn = text[0];
                A = htn.ToString();
            }

            A2 = text.IndexOf(A);
            if (A2 == -1)
            {
                return text;
            }
            // Keeping A moves the cut past A, so the prefix ends with the marker.
            if (!isDelA)
            {
                A2 += A.Length;
            }

            ok = text.Substring(0, A2);

            // B_Num is 1-based. For "name=old;rest" with A "=", B_Num 9 and c "new", the prefix is
            // "name=" and the tail is ";rest", giving "name=new;rest".
            int a = B_Num - 1;
            B = text.Substring(a, text.Length - a);

            B = DelB(B, isDelB);

            return string.Format("{0}{1}{2}", ok, c, B);
        }
        public static string Num___B(string text, int num, string b, string c, bool isDelA, bool isDelB)
        {
            string A_B = "", yu;
            int B_num;
            if (IsNullOrEmpty(text))
            {
                return text;
            }
            if (num < 0)
            {
                return text;
            }
            if (num > text.Length)
            {
                return text;
            }
            if (IsNull(b))
            {
                return text;
            }
            if (IsNull(c))
            {
                return text;
            }
            // num is a 0-based index here; the search for b starts at num, so the characters from
            // num up to b are replaced.
            B_num = text.IndexOf(b, num);
            if (B_num == -1)
            {
                return text;
            }
            // An empty b makes IndexOf return num, so the tail is reset to the last character of
            // text.
            if (b == "")
            {
                B_num = text.Length - 1;
                b = (text[text.Length - 1]).ToString();
            }
            A_B = text.Substring(0, num);
            A_B = DelA(A_B, isDelA);

            // Without isDelB the tail starts at b, so b is kept: "abc;def", num 2, b ";" and c "X"
            // give "abX;def", and isDelB gives "abXdef".
            if (isDelB)
            {
                B_num = B_num + b.Length;
            }
            yu = text.Substring(B_num, text.Length - B_num);

            return string.Format("{0}{1}{2}", A_B, c, yu);
        }
    
        /// <summary>
        /// 将A标志到B标志之间的文本替换为C（同 A___B）
        /// </summary>
        public static string ReplaceBetween(string text, string A, string B, string C, bool isDelA, bool isDelB)
        {
            // Same arguments and results as the marker-based A___B.
            return A___B(text, A, B, C, isDelA, isDelB);
        }

        /// <summary>
        /// 将指定位置a到指定位置b之间的文本替换为c（同 A___B）
        /// </summary>
        public static string ReplaceRange(string text, int a, int b, string c, bool isDelA, bool isDelB)
        {
            // Same arguments and results as the position-based A___B, including negative b
            // counting from the end.
            return A___B(text, a, b, c, isDelA, isDelB);
        }
}
}
