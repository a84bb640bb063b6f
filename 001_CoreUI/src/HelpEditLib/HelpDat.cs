/*
 * Builds the data behind a help text box: a list of HelpTextDat entries held in a HelpTextOp, a
 * title, and a flag for list mode. The static factories return objects whose list already exists,
 * so callers can add entries without a null check.
 */
using PublicLib;
using System;
using System.Collections.Generic;


namespace HelpEditLib
{
    public class HelpDat
    {
        public PublicLib.HelpTextOp hop;
        public string YZText; // 要约文字
        public string TileText;
        public string tagText;
        public string DefValue;
        public bool isTextList;

        public HelpDat()
        {
        }

        /// <summary>
        /// Leaves tagText and DefValue null, so callers that need them must set them afterwards.
        /// </summary>
        public HelpDat(PublicLib.HelpTextOp hop,string YZText, string TileText, bool isTextList)
        {
            this.YZText = YZText;
            this.TileText = TileText;

            this.hop = hop;
            this.isTextList = isTextList;
        }

        public static HelpDat ForTextList(string title, bool isTextList, params string[] texts)
        {

            HelpDat hd = new HelpDat();

            hd.hop = new HelpTextOp();
            hd.hop.list = new List<HelpTextDat>();

            foreach (var item in texts)
            {

                // An entry like "a|b" becomes a two-part HelpTextDat. Any parts after the second
                // are dropped, and text without '|' becomes a one-part entry.
                string[] strs = item.Split(new char[]{'|'});

                if (strs.Length == 1)
                {
                    hd.hop.list.Add(new HelpTextDat(item));
                }
                else
                {
                    hd.hop.list.Add(new HelpTextDat(strs[0],strs[1]));
                }

            }

            hd.TileText = title;

            hd.isTextList = isTextList;

            hd.YZText = "";

            return hd;

        }

        public static HelpDat FormDef()
        {
            HelpDat def = new HelpDat();

            def.hop = new HelpTextOp();

            def.TileText = "";
            def.YZText = "";

            def.isTextList = false;
            def.hop.list = new List<HelpTextDat>();

            return def;

        }

    }
}
