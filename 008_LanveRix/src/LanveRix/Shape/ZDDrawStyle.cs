/*
 * Serializable text-display style that bundles a font colour, a font, a ZDDat value, a list of
 * ZDHelp entries and an isDraw flag.
 */
using global::System;
using global::System.Collections.Generic;
using global::System.Linq;
using global::System.Text;
using global::System.Drawing;
using global::System.Windows.Forms;
using LanveRix.Shape;

namespace LanveRix.Shape
{
    [Serializable]
    public class ZDDrawStyle
    {
        public CoreUI.ARGB Color_Font;//颜色
        public CoreUI.PELVILIAFont ZDFont;//显示字体类型
        public WelleZa.Exp.ZDDat ZDStr;//数据转显示
        /// <summary>
        /// 帮助图层
        /// 公式测算
        /// </summary>
        public List<ZDHelp> HelpLayer;
        public bool isDraw;

        /// <summary>
        /// Builds the default style with colour ARGB(255,255,255) and a size 10 font named by
        /// string-table entry 886. HelpLayer stays null and isDraw stays false.
        /// </summary>
        public static ZDDrawStyle GetDef(WelleZa.Exp.ZDDat ZDStr)
        {
            return new ZDDrawStyle() { Color_Font = new CoreUI.ARGB(255, 255, 255), ZDFont = new CoreUI.PELVILIAFont(PartStrings.LanveRixStrings.Get(886), 10), ZDStr = ZDStr };
        }
    }
}
