/*
 * Serializable record for one GUI element, with its name, position, size, wrap flag, help text
 * name, YZText and list flag, which UIConfig sorts by position and finds by name.
 */
using System;

namespace HelpEditLib
{
    /// <summary>
    /// GUI要素
    /// </summary>
    [Serializable]
    public class UIDat
    {
        public string name;
        public int x;
        public int y;
        public int width;
        public int height;

        public bool isWrap;

        public string YZText;
        public string HelpTextName;
        public bool isList;



        public override string ToString()
        {
            // Puts name, HelpTextName and YZText on three lines separated by CRLF.
            return string.Format("{0}\r\n{1}\r\n{2}", name, HelpTextName, YZText);
        }


        #region コンストラクタ
        public UIDat()
        {
        }
        /// <summary>
        /// YZText, HelpTextName and isList are not set here, so they keep their defaults of null,
        /// null and false.
        /// </summary>
        public UIDat(string name, int x, int y, int width, int height, bool iswrap = false)
        {
            this.name = name;
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
            isWrap = iswrap;
        }
        #endregion
    }
}
