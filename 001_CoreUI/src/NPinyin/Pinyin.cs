using System.Collections.Generic;
using System.IO;
using System.Text;

namespace NPinyin
{
    /// <summary>
    /// 汉字转拼音。读音表 Pinyin.txt（每行：拼音 TAB 汉字们，取每字的常用读音）随程序集一同发布。
    /// </summary>
    public static class Pinyin
    {
        /// <summary>
        /// Built once on first use and then shared by every lookup. If the resource is missing, the
        /// stream is null and the reader constructor throws, so codes stays null and the next
        /// lookup tries again.
        /// </summary>
        static Dictionary<char, string> codes;

        static Dictionary<char, string> Codes
        {
            get
            {
                if (codes == null)
                {
                    Dictionary<char, string> d = new Dictionary<char, string>();
                    using (Stream s = typeof(Pinyin).Assembly.GetManifestResourceStream("Pinyin.txt"))
                    using (StreamReader r = new StreamReader(s, Encoding.UTF8))
                    {
                        string line;
                        while ((line = r.ReadLine()) != null)
                        {
                            int t = line.IndexOf('\t');
                            // Lines with no tab, or with the tab first (an empty reading), are
                            // skipped.
                            if (t <= 0) continue;
                            string py = line.Substring(0, t);
                            // A character listed under several readings keeps the one from the
                            // last line that lists it.
                            for (int i = t + 1; i < line.Length; i++)
                                d[line[i]] = py;
                        }
                    }
                    codes = d;
                }
                return codes;
            }
        }

        /// <summary>
        /// 取汉字的全拼（小写，不带声调，相连）；非汉字原样保留。如 "中国1" 得 "zhongguo1"
        /// </summary>
        public static string GetPinyin(string text)
        {
            if (string.IsNullOrEmpty(text)) return "";
            StringBuilder sb = new StringBuilder();
            foreach (char c in text)
            {
                string py;
                if (Codes.TryGetValue(c, out py)) sb.Append(py);
                else sb.Append(c);
            }
            return sb.ToString();
        }

        /// <summary>
        /// 取汉字的首字母（大写）；非汉字原样保留。如 "中国1" 得 "ZG1"
        /// </summary>
        public static string GetInitials(string text)
        {
            if (string.IsNullOrEmpty(text)) return "";
            StringBuilder sb = new StringBuilder();
            foreach (char c in text)
            {
                string py;
                // Only the first letter of the reading is upper-cased, so "zhong" gives 'Z'.
                if (Codes.TryGetValue(c, out py)) sb.Append(char.ToUpper(py[0]));
                else sb.Append(c);
            }
            return sb.ToString();
        }
    }
}
