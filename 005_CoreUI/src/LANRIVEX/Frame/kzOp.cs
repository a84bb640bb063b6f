/*
 * Keeps named groups of name/code pairs and loads a chosen group into a help text box. The shared
 * instance k holds the groups in sxs, GetObj picks one by name, and SetHelpCon rebuilds the box's
 * help list from that group's entries, attaching codes only when every entry has one.
 */
using System.Collections.Generic;

namespace LANRIVEX.Frame
{
    public class kzOp
    {
        public List<KZSX> sxs;
        public static kzOp k = new kzOp();
        /// <summary>
        /// Linear search that returns the first group whose name matches exactly, or null if none
        /// does; sxs starts null and must be assigned first.
        /// </summary>
        public KZSX GetObj(string name)
        {
            KZSX kk = null;
            foreach (KZSX s in sxs)
            {
                if (s.name == name)
                {
                    kk = s;
                    break;
                }
            }
            return kk;
        }
    }
    public  class kzdat
    {
        public string name;
        public string code;

        public kzdat(string name, string code = "")
        {
            this.name = name;
            this.code = code;
        }
    }
    public class KZSX
    {
        public List<kzdat> names;
        public string name;
        
        public override string ToString()
        {
            return name;
        }
        public KZSX()
        {
            this.names = new List<kzdat>();
            this.name = "";
        }
        /// <summary>
        /// True when every entry has a non-empty code, and also when names is empty.
        /// </summary>
        private bool AllCodesSet()
        {
            bool kk = true;
            foreach (kzdat s in names)
            {
                if (s.code == "")
                {
                    kk = false;
                    break;
                }
            }
            return kk;
        }
        public void  SetHelpCon(HelpEditLib.HelpTextBox hb)
        {
            hb.hdd.hop.list = new List<PublicLib.HelpTextDat>();
            hb.hdd.tagText = this.name;
            // Decided once for the whole group, so one missing code drops the codes of all
            // entries.
            bool b = AllCodesSet();
            for (int i = 0; i < names.Count; i++)
            {
                if (b)
                {
                    hb.hdd.hop.list.Add(new PublicLib.HelpTextDat(names[i].name, names[i].code));
                }
                else
                {
                    hb.hdd.hop.list.Add(new PublicLib.HelpTextDat(names[i].name));
                }
            }
        }
    }
}
