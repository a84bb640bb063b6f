/*
 * Static helpers that splice a replacement string into text between two markers, where each marker
 * is either a substring or a 1-based character position. The string overload of A___B checks its
 * arguments and routes to ReplaceBetween when both markers are non-empty, to Num___B when the
 * start marker is empty, and to A___Num when the end marker is empty. Each splicing method cuts a
 * head and a tail with Substring, may trim one character from either with RemoveLeft or
 * RemoveRight, and joins head, replacement and tail through ResultFormat. Most invalid or
 * unmatched input returns the text unchanged. No state is kept between calls.
 */
using System;

namespace SuperExcel
{
    public class SuperTextReOp
    {
        /// <summary>
        /// Joins head, inserted string and tail in that order; every splicing method builds its
        /// result with it.
        /// </summary>
        private const string ResultFormat = "{0}{1}{2}";

        //text，需要判断的原字符串
        public static string AToB(string text, string A, string B)
        {
            // String.Replace throws on an empty search string, so an empty A returns the text as
            // it is, as does any null argument.
            if (text == null || A == null || A == "" || B == null)
            {
                return text;
            }

            return text.Replace(A, B);
        }


        /// <summary>
        /// 将文本中A与B之间的字符串替换为C
        /// </summary>
        /// <param name="text">text字符串或单元格</param>
        /// <param name="A">A指定字符串，为""时从第1个字符之后开始</param>
        /// <param name="B">B指定字符串，为""时截取到文本结尾</param>
        /// <param name="C">C替换字符串，为null时返回原文本</param>
        /// <param name="isDelA">isDelA删除指定字符，（true为删除，false为显示）</param>
        /// <param name="isDelB">isDelB删除指定字符，true为删除，false为显示）</param>
        /// <returns>string</returns>
        public static string A___B(string text, string A, string B, string C, bool isDelA, bool isDelB)
        {
            if (IsNullOrEmpty(text) || IsNull(A) || IsNull(B) || IsNull(C))
            {
                return text;
            }

            // An empty A means Num___B with num 1, so exactly one leading character is kept, or
            // none if isDelA trims it.
            if (A == "")
            {
                return Num___B(text, 1, B, C, isDelA, isDelB);
            }

            if (B == "")
            {
                // An empty B passes text.Length as the 1-based tail position, so the tail is only
                // the last character, and isDelB removes that too.
                return A___Num(text, A, text.Length, C, isDelA, isDelB);
            }

            return ReplaceBetween(text, A, B, C, isDelA, isDelB);
        }


        #region 替换A与B之间的字符串

        /// <summary>
        /// 将text中所有A与B之间的字符串替换为c
        /// </summary>
        /// <param name="text">字符串</param>
        /// <param name="a">起始字符串</param>
        /// <param name="b">结束字符串</param>
        /// <param name="c">替换字符串</param>
        /// <param name="isDelA">是否删除起始字符串</param>
        /// <param name="isDelB">是否删除结束字符串</param>
        /// <returns>string</returns>
        private static string ReplaceBetween(string text, string a, string b, string c, bool isDelA, bool isDelB)
        {
            int a1,   //a在text中的位置
                a2;   //b在text中的位置
            string s1,   //b之前保留的字符串
                   s2,   //保留的b
                   s3;   //b之后递归处理的字符串

            if (IsNullOrEmpty(text) || IsNull(a) || IsNull(b) || IsNull(c))
            {
                return text;
            }

            // Equal markers return the text untouched, so "|x|" with "|" and "|" is left as it is.
            if (a == b)
            {
                return text;
            }

            a1 = text.IndexOf(a);

            if (a1 == -1)
            {
                return text;
            }

            // The search for b starts after the whole of a, so the two markers cannot overlap.
            a2 = text.IndexOf(b, a1 + a.Length);

            if (a2 == -1)
            {
                return text;
            }

            // isDelA 是否删除a
            if (!isDelA)
            {
                // A kept a moves the head's end past it; a deleted a makes the head stop just
                // before it.
                a1 += a.Length;
            }

            s1 = text.Substring(0, a1);
            s2 = b;

            if (isDelB)
            {
                s2 = "";
            }

            a2 += b.Length;

            // 递归：处理b之后的字符串
            s3 = ReplaceBetween(text.Substring(a2, (text.Length - a2)), a, b, c, isDelA, isDelB);

            // 连接字符串
            return string.Format(ResultFormat, s1, c, s2) + s3;
        }
        #endregion


        /// <summary>
        /// 截取指定位数字符串_前a个字符与从第b个字符开始的字符串之间插入c
        /// </summary>
        /// <param name="text">text表示需要截取文本</param>
        /// <param name="a">a表示保留前面的字符个数</param>
        /// <param name="b">b表示后段从第几个字符开始，小于0时从末尾倒数</param>
        /// <param name="c">c表示插入的字符</param>
        /// <param name="isDelA">isDelA表示是否删除前段的最后一个字符</param>
        /// <param name="isDelB">isDelB表示是否删除后段的第一个字符</param>
        /// <returns>string</returns>
        public static string A___B(string text, int a, int b, string c, bool isDelA, bool isDelB)
        {
            string a2,   //获取A字符串
                     b2;   //获取B字符串

            // 调节B小于0的数字位置
            if (b < 0 && text != null)
            {
                // A negative b counts from the end: -1 becomes text.Length, the last character in
                // 1-based terms, and -2 the one before it.
                b = text.Length + (b) + 1;
            }

            // a is the number of leading characters kept; a equal to b returns the text unchanged.
            if (string.IsNullOrEmpty(text) || (a == b) || (a < 0))
            {
                return text;
            }

            if (a > text.Length)
            {
                return text;
            }

            if (b < a)
            {
                if (b <= (-text.Length) - 1 + a)
                    return text;
            }

            // After the adjustment b must lie in 1..text.Length, or the text is returned.
            if (b < 1 || Math.Abs(b) > text.Length)
                return text;

            if (IsNull(c))
            {
                return text;
            }

            // 截取前
            a2 = Move(text.Substring(0, a));
            a2 = RemoveLeft(a2, isDelA);
            // 截取后
            b2 = Move(text.Substring(b - 1, text.Length - (b) + 1));
            b2 = RemoveRight(b2, isDelB);

            return string.Format(ResultFormat, a2, c, b2);
        }

        public static string A___Num(string text, string A, int B_Num, string c, bool isDelA, bool isDelB)
        {
            int a,      //获取text中第一个A字符的位置
                             b;     //截取的字符个数或索引
            string a2,   //text
                     b2;   //text

            //判断数字是否小于0
            if (B_Num < 0 && text != null)
            {
                // The same negative-position conversion as in the integer A___B.
                B_Num = text.Length + (B_Num) + 1;
            }

            if (IsNullOrEmpty(text))
                return text;

            if (IsNull(A))
                return text;

            // A B_Num equal to the 1-based position of A's first occurrence returns the text
            // unchanged.
            if (text.IndexOf(A) + 1 == B_Num || Math.Abs(B_Num) > text.Length || IsNull(c))
            {
                return text;
            }

            if (B_Num < text.IndexOf(A) + 1 && B_Num <= -text.Length + text.IndexOf(A))
            {
                return text;
            }

            if (A == "")
            {
                // An empty A is replaced by the first character, so the head holds at least that
                // character when A is kept.
                A = text[0].ToString();
            }

            a = text.IndexOf(A);

            if (a == -1)
                return text;

            b = a;

            // Here isDelA leaves A out of the head instead of trimming its last character as the
            // integer A___B does.
            if (!isDelA)
            {
                b += A.Length;
            }

            //获取A字符串
            a2 = text.Substring(0, b);

            //获取B字符串第1个字符所在的索引
            b = B_Num - 1;

            // 截取B字符串并获取一个从当前所在字符到文本最后长度的位置
            b2 = text.Substring(b, (text.Length - b)); //获取B字符串

            // 判断传进来的isDelB，true则删除B字符串的第一个字符
            b2 = RemoveRight(b2, isDelB);

            // 连接
            return string.Format(ResultFormat, a2, c, b2);
        }

        /// <summary>
        /// 截取指定位数字符串_前num个字符与b字符串之间插入c
        /// </summary>
        /// <param name="text">字符串</param>
        /// <param name="num">保留前面的字符个数</param>
        /// <param name="b">从第num个字符起查找的结束字符串，为""时取最后一个字符</param>
        /// <param name="c">c表示插入的字符</param>
        /// <param name="isDelA">isDelA表示是否删除前段的最后一个字符</param>
        /// <param name="isDelB">isDelB表示是否删除结束字符串b</param>
        /// <returns>string</returns>
        public static string Num___B(string text, int num, string b, string c, bool isDelA, bool isDelB)
        {
            int a1;

            if (IsNullOrEmpty(text) || num < 0 || num > text.Length || IsNull(b) || IsNull(c))
            {
                return text;
            }

            string a, c2;

            // The search begins at index num, so a b inside the kept head is not matched. With an
            // empty b, IndexOf returns num, so the -1 check below lets it through.
            a1 = text.IndexOf(b, num);

            if (a1 == -1)
            {
                return text;
            }

            if(b=="")
            {
                // An empty b takes the last character as the end marker.
                a1 = text.Length - 1;
                b = text[text.Length - 1].ToString();
            }

            a = text.Substring(0, num);

            a = RemoveLeft(a, isDelA);

            if (isDelB)
            {
                // With isDelB the tail begins after b; otherwise it begins at b and keeps it.
                // Example "abc:def", num=1, b=":", c="_" gives "a_:def", or "a_def" with isDelB.
                a1 = a1 + b.Length;
            }

            c2 = text.Substring(a1, (text.Length - a1)); //获取最后B以后字符串

            return string.Format(ResultFormat, a, c, c2);
        }

        private static bool IsNullOrEmpty(string text)
        {
            if (IsNull(text) || text == "")
            {
                return true;
            }

            return false;
        }
        private static bool IsNull(string text)
        {
            if (text == null)
            {
                return true;
            }

            return false;
        }


        /// <summary>
        /// 字符串为null时返回空字符串
        /// </summary>
        /// <param name="text">text字符串</param>
        /// <returns>字符串</returns>
        private static string Move(string text)
        {
            // Turns null into "" so the trimming helpers can read Length.
            if (text == null)
                return "";

            return text;
        }

        /// <summary>
        /// 删除字符串的最后一个字符
        /// </summary>
        /// <param name="text">text字符串</param>
        /// <param name="isDel">bool类型：true删除，false原样返回</param>
        /// <returns>字符串</returns>
        private static string RemoveLeft(string text, bool isDel)
        {
            // Drops the last character of the head; an empty string passes through.
            if (isDel && text.Length > 0)
            {
                return text.Substring(0, text.Length - 1);
            }
            return text;
        }

        /// <summary>
        /// 删除字符串的第一个字符
        /// </summary>
        /// <param name="text">text字符串</param>
        /// <param name="isDel">bool类型：true删除，false原样返回</param>
        /// <returns>字符串</returns>
        private static string RemoveRight(string text, bool isDel)
        {
            // Drops the first character of the tail; an empty string passes through.
            if (isDel && text.Length > 0)
            {
                return text.Substring(1, text.Length - 1);
            }

            return text;
        }
    }
}
