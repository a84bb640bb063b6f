/*
 * Holds one help entry: a title, body text, an optional default value and a list of help items in
 * a HelpTextOp. Both factories give an empty body and a fresh item list, and ForTextList fills
 * that list from '|'-separated strings.
 */
using System;
using System.Collections.Generic;

using PublicLib;

namespace HelpEditLib
{
    public class HelpDat
    {
        public HelpTextOp hop;

        public String YZText;
        public String YZHelpText;

        public String YZToopText
        {
            get
            {
                // Uses YZHelpText when it is non-empty; otherwise builds the text from YZText,
                // turning \れ into "。" and \本 into a CRLF line break.
                if (YZHelpText != null && YZHelpText != "")
                {
                    return YZHelpText;
                }

                return YZText.Replace(@"\れ", "。").Replace(@"\本", "\r\n");
            }
        }

        public String TileText;
        public String tagText;

        public String DefValue;

        public bool isTextList = false;

        public HelpDat()
        {
        }

        public HelpDat(HelpTextOp hop, string YZText, string TileText, bool isTextList)
        {
            this.YZText = YZText;
            this.TileText = TileText;
            this.hop = hop;
            this.isTextList = isTextList;
        }

        public static HelpDat ForTextList(String title, bool isTextList, params String[] texts)
        {
            HelpDat hd = new HelpDat();

            // Body is set empty, not left null, so the Replace fallback in YZToopText has a string
            // to work on.
            hd.YZText = "";


            hd.hop = new HelpTextOp();
            hd.hop.list = new List<HelpTextDat>();

            foreach (String t1 in texts)
            {
                // Text with no '|' becomes a one-argument item; otherwise only the first two parts
                // are used, so "a|b|c" gives ("a","b").
                String[] st = t1.Split('|');

                if (st.Length == 1)
                {
                    hd.hop.list.Add(new HelpTextDat(t1));
                }
                else
                {
                    hd.hop.list.Add(new HelpTextDat(st[0], st[1]));
                }
            }

            hd.isTextList = isTextList;
            hd.TileText = title;

            return hd;
        }

        public static HelpDat FormDef()
        {
            return new HelpDat()
            {
                YZText = "",
                TileText = "",
                isTextList = false,
                hop = new HelpTextOp()
                {
                    list = new List<HelpTextDat>()
                }
            };
        }
    }
}
