/*
 * Splits a string in two at the first character that TextYZ.Character accepts.
 */
namespace CoreSYS
{
    public class TextFG
    {
        /// <summary>
        /// 分离汉字与字母
        /// </summary>
        public static void 汉字与字母(string code, out string 汉字, out string 字母)
        {

            汉字 = "";
            for (int i = 0; i < code.Length; i++)
            {
                string ch = code[i].ToString();
                if (TextYZ.Character(ch))
                {
                    // If index 2 is the first match, "abcd" yields "ab" and "cd".
                    汉字 = code.Substring(0, i);
                    字母 = code.Substring(i, code.Length - i);
                    return;
                }

            }
            // With no match, both outputs end up empty.
            字母 = "";
        }

    }
}
