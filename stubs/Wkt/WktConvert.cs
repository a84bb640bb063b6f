// Stand-in for Wkt.NET (namespaces Wkt.NET and Wkt.NET.Linq; not its code): reads well-known text
// such as PROJCS["name",GEOGCS[...],PARAMETER["k",1.0]] into a tree of nodes and values.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using Wkt.NET.Linq;

namespace Wkt.NET
{
    public static class WktConvert
    {
        public static object Deserialize(string wkt)
        {
            if (string.IsNullOrWhiteSpace(wkt)) return null;
            int i = 0;
            return Read(wkt, ref i);
        }

        static WktToken Read(string s, ref int i)
        {
            Skip(s, ref i);
            if (i >= s.Length) throw new FormatException("WKT ends too early");
            if (s[i] == '"')
            {
                var sb = new StringBuilder();
                for (i++; i < s.Length; i++)
                {
                    if (s[i] == '"') { if (i + 1 < s.Length && s[i + 1] == '"') { sb.Append('"'); i++; continue; } i++; break; }
                    sb.Append(s[i]);
                }
                return new WktValue(sb.ToString());
            }
            int st = i;
            while (i < s.Length && s[i] != '[' && s[i] != '(' && s[i] != ',' && s[i] != ']' && s[i] != ')') i++;
            string word = s.Substring(st, i - st).Trim();
            Skip(s, ref i);
            if (i < s.Length && (s[i] == '[' || s[i] == '('))
            {
                var node = new WktNode(word);
                i++;
                while (true)
                {
                    Skip(s, ref i);
                    if (i >= s.Length) throw new FormatException("WKT: missing ]");
                    if (s[i] == ']' || s[i] == ')') { i++; break; }
                    node.Add(Read(s, ref i));
                    Skip(s, ref i);
                    if (i < s.Length && s[i] == ',') i++;
                }
                return node;
            }
            double d;
            if (double.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out d)) return new WktValue(d);
            return new WktValue(word);
        }

        static void Skip(string s, ref int i) { while (i < s.Length && char.IsWhiteSpace(s[i])) i++; }
    }
}

namespace Wkt.NET.Linq
{
    public abstract class WktToken
    {
        public abstract object Value { get; }
    }

    public class WktValue : WktToken
    {
        readonly object value;
        public WktValue(object value) { this.value = value; }
        public override object Value { get { return value; } }
        public override string ToString() { return Convert.ToString(value, CultureInfo.InvariantCulture); }
    }

    // a keyword with its bracketed list: KEY[item, item, ...]
    public class WktNode : WktToken
    {
        readonly List<WktToken> items = new List<WktToken>();
        public WktNode(string key) { Key = key; }
        public string Key { get; }
        public override object Value { get { return Key; } }
        public int Count { get { return items.Count; } }
        public WktToken this[int index] { get { return items[index]; } }
        public void Add(WktToken item) { items.Add(item); }
    }
}
