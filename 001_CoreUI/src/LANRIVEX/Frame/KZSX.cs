/*
 * Holds card-group attribute definitions, each a name with a list of name/code pairs, and loads
 * one of them into a help text box. kzOp.k is a shared instance whose sxs list must be assigned
 * before GetObj is used. GetObj returns the first attribute whose name matches exactly, or null if
 * none does.
 */
using System.Collections.Generic;

namespace LANRIVEX.Frame
{
    /// <summary>
    /// 卡组属性
    /// </summary>
    public class kzOp
    {
        public static kzOp k = new kzOp();
        public List<KZSX> sxs;

        public KZSX GetObj(string name)
        {

            foreach (KZSX sx in sxs)
            {
                if (sx.name == name)
                {
                    return sx;
                }
            }
            return null;
        }
    }


    public class kzdat
    {
        public string name;
        public string code;
    }

    /// <summary>
    /// 卡组属性
    /// </summary>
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
            names = new List<kzdat>();
            name = "";
        }

        /// <summary>
        /// True when no entry has an empty code, so an empty list also counts as coded. A null code
        /// is not equal to "" and does not fail the check.
        /// </summary>
        private bool isCode()
        {
            bool b = true;

            foreach (kzdat nm in names)
            {
                if (nm.code == "")
                {
                    b = false;
                    break;
                }
            }
            return b;
        }

        /// <summary>
        /// 设置模式h
        /// </summary>
        public void SetHelpCon(HelpEditLib.HelpTextBox hb)
        {

            // Codes are used all-or-nothing: one missing code makes every entry name-only, and the
            // box's previous list is replaced rather than extended.
            bool isCode = this.isCode();

            hb.hdd.hop.list = new List<PublicLib.HelpTextDat>();
            hb.hdd.tagText = name;
            for (int i = 0; i < names.Count; i++)
            {
                if (!isCode)
                {
                    hb.hdd.hop.list.Add(new PublicLib.HelpTextDat(names[i].name));
                }
                else
                {
                    hb.hdd.hop.list.Add(new PublicLib.HelpTextDat(names[i].name,names[i].code));
                }

            }
        }

    }
}
