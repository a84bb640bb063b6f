/*
 * Splits a string at the first character TextYZ.Character accepts, giving the text before it and
 * the rest through out parameters.
 */
namespace CoreSYS
{
    public class TextFG
    {
        /// <summary>
        /// 拆分汉字与字母
        /// </summary>
        /// <param name="code">汉字+字母 混合的字符串</param>
        public static void 汉字与字母(string code, out string 汉字, out string 字母)
        {
            汉字 = string.Empty;
            字母 = string.Empty;
            for (int i = 0; i < code.Length; i++)
            {
                if (TextYZ.Character(code[i].ToString()))
                {
                    // Match at index 2 of a 5-character string: 汉字 gets characters 0–1, 字母 gets
                    // 2–4.
                    汉字 = code.Substring(0, i);
                    字母 = code.Substring(i, code.Length - i);
                    return;
                }
            }
            // No match leaves both outputs empty.
            return;
        }
    }
}
