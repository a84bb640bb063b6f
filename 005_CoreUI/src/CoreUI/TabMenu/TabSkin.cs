/*
 * Gathers the settings a tab strip is drawn with: a style, a layout record of a default width and
 * two offsets, a back color, and an add button built from two resource bitmaps.
 */
using System;
using System.Drawing;
using CoreSYS;
namespace CoreUI.TabMenu
{
    public class TabSkin
    {
        public TabXStyle TabXStyle;
        public TabConf tabConf;
        public ARGB TabColorBack = new ARGB(1, 1, 1);
        /// <summary>
        /// Each skin builds its own Bitmap copies of both resources.
        /// </summary>
        public ButtionStylt ButtionTabAdd = new ButtionStylt(new Bitmap(Properties.Resources.add_y24), new Bitmap(Properties.Resources.add_x24), 0.75);
     }  
    [Serializable]
    public class TabConf
    {
        public int defWidth;
        public int py;
        public int AddButPy;
        public TabConf()
        {
        }
        public TabConf(int defWidth, int py, int AddButPy)
        {
            this.AddButPy = AddButPy;
            this.py = py;
            this.defWidth = defWidth;
        }
    }
}
