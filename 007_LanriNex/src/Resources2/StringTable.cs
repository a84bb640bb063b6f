using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Resources2
{
    /// <summary>
    /// The product's texts by number. They are kept in one data file, Strings.txt (shipped inside
    /// LanriNex.dll), one "key TAB text" a line, with \n, \r, \t and \\ escaped; a plain number is a key of
    /// this table, other keys belong to the classes that read the same file (dll.sNNNN, and the part string classes: m4b.N, X16.N, I3E.N, QCA.N).
    /// </summary>
    public static class StringTable
    {
        static Dictionary<string, string> texts;

        internal static string Text(string key)
        {
            if (texts == null)
            {
                var t = new Dictionary<string, string>();
                using (var s = typeof(StringTable).Assembly.GetManifestResourceStream("Strings.txt"))
                using (var r = new StreamReader(s, Encoding.UTF8))
                {
                    string line;
                    while ((line = r.ReadLine()) != null)
                    {
                        int tab = line.IndexOf('\t');
                        if (tab <= 0 || line.StartsWith("#")) continue;
                        t[line.Substring(0, tab)] = line.Substring(tab + 1).Replace("\\n", "\n").Replace("\\r", "\r").Replace("\\t", "\t").Replace("\\\\", "\\");
                    }
                }
                texts = t;
            }
            string text;
            return texts.TryGetValue(key, out text) ? text : "";
        }

        public static string GetString2(int id) { return Text(id.ToString()); }
        public static string GetString(int id) { return Text(id.ToString()); }
        public static string Get(int id) { return Text(id.ToString()); }
    }
}
