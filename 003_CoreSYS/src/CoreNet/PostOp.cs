/*
 * Keeps an ordered list of name/value pairs, parses single name=value strings into it, sorts it by
 * name and renders it as an ampersand-joined string with nothing escaped; ToMD5 hashes the pairs
 * with one chosen name plus a suffix.
 */
using System;
using System.Collections.Generic;

namespace CoreNet
{
    public class PostOp
    {
        public List<PostDat> dat;
        public void Add(string name, string value)
        {
            this.dat.Add(new PostDat(name, value));
        }

        /// <summary>
        /// Takes only text with exactly one '=': a=b=c splits into three parts and a into one, so
        /// both return false, while a= adds name a with an empty value.
        /// </summary>
        public bool Add(string text)
        {
            string[] split;
            split = text.Split('=');
            if (split.Length == 2)
            {

                this.Add(split[0], split[1]);
                
                return true;
            }
            return false;
        }

        public void Sort()
        {
            // Compares names with culture-sensitive ordering; List.Sort is unstable, so pairs
            // sharing a name may swap.
            this.dat.Sort(delegate(PostDat a, PostDat b)
            {
                return a.name.CompareTo(b.name);
            });
        }
        override public string ToString()
        {
            string retVal = "";
            for (int i = 0; i < dat.Count; i++)
            {
                PostDat de = this.dat[i];
                retVal += de.name + "=" + de.value;
                if (i < dat.Count - 1)
                {
                    retVal += "&";
                }

            }
            return retVal;
        }

        public string ToString(string onName)
        {
            string retVal = "";
            for (int i = 0; i < dat.Count; i++)
            {
                PostDat de = this.dat[i];
                if (onName != de.name)
                {
                    continue;
                }
                retVal += de.name + "=" + de.value;
                retVal += "&";
            }
            // Trims the separator left after the last matching pair, and gives an empty string
            // when no pair matches.
            if (retVal.Length > 0 && retVal[retVal.Length - 1] == '&')
            {
                retVal = retVal.Substring(0, retVal.Length - 1);
            }
            return retVal;
        }

        public string ToMD5(string Append="", string onName="")
        {
            // With the default onName, only pairs whose name is empty are hashed, not the whole
            // list.
            return CoreSYS.MD5Op.MD5Encoding(this.ToString(onName) + Append);
        }

        public PostOp()
        {
            this.dat = new List<PostDat>();
        }
    }
}
