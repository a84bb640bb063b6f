/*
 * Holds every style a skinned window needs in one serializable object: the form, title bar, window
 * buttons, tab strip, toolbar, navigation buttons and status bar. FormDefConf builds the default
 * set. It first sets SkinsPath from the application's run path, then builds each style's image
 * paths by concatenating onto SkinsPath. So SkinsPath must be assigned before any style is
 * created. Each call returns a new, independent instance that callers can edit or serialize.
 */
using System;
using CoreUI.TabMenu;

namespace CoreUI
{
    /// <summary>
    /// 皮肤配置
    /// </summary>
    [Serializable]
    public class SkinConfig
    {
        public string SkinName;
        /// <summary>
        /// Base directory that every image path in FormDefConf is built on; other fields read it
        /// while they are being built, so it is set before them.
        /// </summary>
        public string SkinsPath;
        public FormStylt FormStylt;
        public TileStylt TileStylt;
        public ButtionStylt ButtionMin;
        public ButtionStylt ButtionMax;
        public ButtionStylt ButtionMaxReset;
        public ButtionStylt ButtionClose;
        public ButtionStylt ButtionCloseLabel;
        public HighPanelStyle ToolStylt;
        public ButtionStylt ButtionTabAdd;
        public ButtionStylt ButtionBack;
        public ButtionStylt ButtionAdvance;
        public ButtionStylt ButtionRefresh;
        public ButtionStylt ButtionStop;
        public ButtionStylt ButtionHome;
        public ButtionStylt ButtionConfig;
        public TabXStyle TabXStyle;
        public TabConf tabConf;
        public StatusStyle statusStyle;

        /// <summary>
        /// Leaves every field null; only FormDefConf fills them, so a bare instance cannot be
        /// rendered until each style is assigned.
        /// </summary>
        public SkinConfig()
        {
        }

        /// <summary>
        /// 默认皮肤配置
        /// </summary>
        public static SkinConfig FormDefConf()
        {
            SkinConfig conf = new SkinConfig();
            conf.SkinName = "";
            // Must stay ahead of every style below, because each later string.Concat reads
            // conf.SkinsPath; moving it down would build those paths before the run-path prefix
            // exists.
            conf.SkinsPath = string.Concat(CoreSYS.OSEnvironment.RunPath, "");

            // Form colours use the three-argument ARGB overload, wrapped once in a BackStylt for
            // the background and passed plainly for the other four.
            conf.FormStylt = new FormStylt(new BackStylt(new ARGB(246, 246, 247)), new ARGB(73, 73, 73), new ARGB(97, 136, 210), new ARGB(59, 101, 181), new ARGB(46, 79, 140));
            BackStylt titleBack = new BackStylt(new ARGB(82, 129, 210), string.Concat(conf.SkinsPath, ""), ImgStylt.Tile);
            // The second colour is the only four-argument ARGB in the defaults; the font is built
            // with three arguments here but with two in the tab and status styles.
            FontStylt titleFont = new FontStylt(new ARGB(0, 0, 0), new ARGB(100, 100, 100, 100), new PELVILIAFont("", 10, 0));
            conf.TileStylt = new TileStylt(36, 20, titleBack, 4, 5, titleFont);

            // The five window-frame buttons share one shape: three icon states, ClickType.BoxC and
            // a trailing string.
            conf.ButtionMin = new ButtionStylt(new IcoStylt(string.Concat(conf.SkinsPath, "")), new IcoStylt(string.Concat(conf.SkinsPath, "")), new IcoStylt(string.Concat(conf.SkinsPath, "")), ClickType.BoxC, "");
            conf.ButtionMax = new ButtionStylt(new IcoStylt(string.Concat(conf.SkinsPath, "")), new IcoStylt(string.Concat(conf.SkinsPath, "")), new IcoStylt(string.Concat(conf.SkinsPath, "")), ClickType.BoxC, "");
            conf.ButtionMaxReset = new ButtionStylt(new IcoStylt(string.Concat(conf.SkinsPath, "")), new IcoStylt(string.Concat(conf.SkinsPath, "")), new IcoStylt(string.Concat(conf.SkinsPath, "")), ClickType.BoxC, "");
            conf.ButtionClose = new ButtionStylt(new IcoStylt(string.Concat(conf.SkinsPath, "")), new IcoStylt(string.Concat(conf.SkinsPath, "")), new IcoStylt(string.Concat(conf.SkinsPath, "")), ClickType.BoxC, "");
            conf.ButtionCloseLabel = new ButtionStylt(new IcoStylt(string.Concat(conf.SkinsPath, "")), new IcoStylt(string.Concat(conf.SkinsPath, "")), new IcoStylt(string.Concat(conf.SkinsPath, "")), ClickType.BoxC, "");

            // Tab strip style: two panel styles, several icons and a close button whose click type
            // is PixeYes; its second icon passes an extra true flag.
            conf.TabXStyle = new TabXStyle(
                new HighPanelStyle(string.Concat(conf.SkinsPath, ""), string.Concat(conf.SkinsPath, ""), string.Concat(conf.SkinsPath, ""), ImgStylt.Tile),
                new HighPanelStyle(string.Concat(conf.SkinsPath, ""), string.Concat(conf.SkinsPath, ""), string.Concat(conf.SkinsPath, ""), ImgStylt.Tile),
                new IcoStylt(string.Concat(conf.SkinsPath, "")),
                new ButtionStylt(new IcoStylt(string.Concat(conf.SkinsPath, "")), new IcoStylt(string.Concat(conf.SkinsPath, ""), true), new IcoStylt(string.Concat(conf.SkinsPath, "")), ClickType.PixeYes, ""),
                new IcoStylt(string.Concat(conf.SkinsPath, "")),
                new IcoStylt(string.Concat(conf.SkinsPath, "")),
                new ARGB(0, 0, 0),
                new PELVILIAFont("", 10));
            // Fixed tab settings, including two negative values that are passed through unchanged.
            conf.tabConf = new TabConf(205, -12, -4);

            // The toolbar reuses HighPanelStyle with three paths and tiling, the same construction
            // as the tab panels.
            conf.ToolStylt = new HighPanelStyle(string.Concat(conf.SkinsPath, ""), string.Concat(conf.SkinsPath, ""), string.Concat(conf.SkinsPath, ""), ImgStylt.Tile);

            conf.ButtionTabAdd = new ButtionStylt(new IcoStylt(string.Concat(conf.SkinsPath, "")), new IcoStylt(string.Concat(conf.SkinsPath, "")), new IcoStylt(string.Concat(conf.SkinsPath, "")), ClickType.PixeYes, "");
            // Advance and Back use the four-icon ButtionStylt overload, while the other navigation
            // buttons use three.
            conf.ButtionAdvance = new ButtionStylt(new IcoStylt(string.Concat(conf.SkinsPath, "")), new IcoStylt(string.Concat(conf.SkinsPath, "")), new IcoStylt(string.Concat(conf.SkinsPath, "")), new IcoStylt(string.Concat(conf.SkinsPath, "")), ClickType.BoxC, "");
            conf.ButtionBack = new ButtionStylt(new IcoStylt(string.Concat(conf.SkinsPath, "")), new IcoStylt(string.Concat(conf.SkinsPath, "")), new IcoStylt(string.Concat(conf.SkinsPath, "")), new IcoStylt(string.Concat(conf.SkinsPath, "")), ClickType.BoxC, "");
            conf.ButtionRefresh = new ButtionStylt(new IcoStylt(string.Concat(conf.SkinsPath, "")), new IcoStylt(string.Concat(conf.SkinsPath, "")), new IcoStylt(string.Concat(conf.SkinsPath, "")), ClickType.BoxC, "");
            conf.ButtionStop = new ButtionStylt(new IcoStylt(string.Concat(conf.SkinsPath, "")), new IcoStylt(string.Concat(conf.SkinsPath, "")), new IcoStylt(string.Concat(conf.SkinsPath, "")), ClickType.BoxC, "");
            conf.ButtionHome = new ButtionStylt(new IcoStylt(string.Concat(conf.SkinsPath, "")), new IcoStylt(string.Concat(conf.SkinsPath, "")), new IcoStylt(string.Concat(conf.SkinsPath, "")), ClickType.BoxC, "");
            conf.ButtionConfig = new ButtionStylt(new IcoStylt(string.Concat(conf.SkinsPath, "")), new IcoStylt(string.Concat(conf.SkinsPath, "")), new IcoStylt(string.Concat(conf.SkinsPath, "")), ClickType.BoxC, "");

            // Status bar style takes a fractional 0.7 first argument, a size-9 font and two
            // colours.
            conf.statusStyle = new StatusStyle(0.7, new PELVILIAFont("", 9), new ARGB(188, 188, 188), new ARGB(0, 0, 0));
            return conf;
        }
    }
}
