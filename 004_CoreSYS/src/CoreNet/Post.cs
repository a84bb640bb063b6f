/*
 * Collects name/value pairs, renders them as '&'-joined name=value text with no escaping, and
 * MD5-hashes that text, optionally omitting one name and appending a suffix; output follows list
 * order, so Sort first makes equal sets hash alike.
 */
using System;
using System.Collections.Generic;

namespace CoreNet
{
    public class PostOp
    {
        public List<PostDat> Items;
        public void Add(string name, string value)
        {
            Items.Add(new PostDat{ name = name, value = value });
        }
        public bool Add(string text)
        {
            // Only text with exactly one '=' is accepted: "a=" adds ("a",""), while "a=b=c" or "a"
            // returns false.
            var ss = text.Split('=');
            if (ss.Length == 2)
            {
                Add(ss[0], ss[1]);        
                return true;
            }
            return false;
        }

        public void Sort()
        {
            // Culture-sensitive name comparison; List.Sort is unstable, so pairs sharing a name
            // may swap.
            Items.Sort((a,b)=>a.name.CompareTo(b.name));
        }
        public override string ToString()
        {
            String body = "";
            if (true)
            {
                for (int i = 0; i < Items.Count; i++)
                {
                    var v = Items[i];
                    body += v.name + "=" + v.value;
                    if (i < Items.Count -1)
                        body += "&";
                }
            }

            return body;
        }
        public string ToString(string onName)
        {
            String body = "";
            if (true)
            {
                for (int i = 0; i < Items.Count; i++)
                {
                    var v = Items[i];
                    // Every pair named onName is skipped; a '&' follows each kept pair and the
                    // last is trimmed below.
                    if (onName != v.name)
                    {
                        body += v.name + "=" + v.value;
                        body += "&";
                    }
                }
            }
            if (body.Length > 0)
                if (body[body.Length-1] == '&')
                    body = body.Substring(0, body.Length - 1);
            return body;
        }

        public string ToMD5(string Append = "", string onName = "")
        {
            // Append follows with no separator: pairs "a=1&b=2" plus "k" hash "a=1&b=2k".
            return CoreSYS.MD5Op.MD5Encoding(ToString(onName) + Append);
        }
    }

    public class PostDat
    {
        public String name;
        public String value;
        public override string ToString()
        {
            return String.Format("({0}, {1})",name,value);
        }
    }
}
