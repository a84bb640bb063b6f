/*
 * Builds the images, font, colours and layout numbers for a tab strip skin. The parameterless
 * constructor gives the Blue skin: at run time it reads image files from Skins/Blue/ under the
 * run-file directory, and in design mode it uses compiled Resources. The int constructor gives the
 * White skin from Skins/White/. Both constructors fill the same four public fields. TabConf only
 * carries three layout integers.
 */
using System;
using CoreSYS;
using CoreUI.Properties;
namespace CoreUI.TabMenu
{
    public class TabSkin
    {
        public TabXStyle TabXStyle;
         public TabConf tabConf;
         public ARGB TabColorBack;
         public ButtionStylt ButtionTabAdd;
        public TabSkin()
        {
            // The skin PNG files are looked up under Skins/Blue/, joined to the directory derived
            // from the run file path.
            String dir = OSEnvironment.GetDir(OSEnvironment.RunPath_File())+"Skins/Blue/";
            // Outside design mode the tab images come from files. The else branch takes them from
            // Resources instead, though the add button below still reads from dir in both modes.
            if (!OSEnvironment.IsInDesignMode())
            {
                #region C# 皮肤模式
                {
                    // Argument order: normal panel, selected panel, ta_err icon, close button
                    // (pressed, hover, normal), ta_load icon, ta_def icon, colour, font. Each
                    // panel takes left, right and middle images, with the middle tiled.
                    TabXStyle = new TabXStyle(

                        new HighPanelStyle(dir + "ta_left.png", dir + "ta_right.png", dir + "ta_mid.png", ImgStylt.Tile),
                        new HighPanelStyle(dir + "ta_left_cur.png", dir + "ta_right_cur.png", dir + "ta_mid_cur.png", ImgStylt.Tile),
                        new IcoStylt(dir + "ta_err.png"),
                        new ButtionStylt(
                        new IcoStylt(dir + "ta_x_pres.png"),
                        new IcoStylt(dir + "ta_x_hover.png", true),
                        new IcoStylt(dir + "ta_x.png"),
                        ClickType.PixeYes,
                        "HV mouse"
                        ),
                        new IcoStylt(dir + "ta_load.png"),
                        new IcoStylt(dir + "ta_def.png"),
                        new ARGB(0, 0, 0),
                        new PELVILIAFont("\u5B8B\u4F53", 10)
                        );

                    // 205 goes to defWidth, -12 to py and -4 to AddButPy. The design-mode branch
                    // passes the same values.
                    tabConf = new TabConf(205, -12, -4);
                }
                #endregion
            }
            else {
                #region C# 设计用模式
                  
     
                      // Mirrors the run-time style argument for argument, taking each image from
                      // Resources rather than from a path under dir.
                      TabXStyle = new TabXStyle(
         
                     new HighPanelStyle(Resources.TabLeft, Resources.TabRight, Resources.TabCen, ImgStylt.Tile),
                     new HighPanelStyle(Resources.TabLeftSel, Resources.TabRightSel, Resources.TabCenSel, ImgStylt.Tile),
                     
                  
                     new IcoStylt(Resources.TabFire),
                     new ButtionStylt(
                     new IcoStylt(Resources.TabClose_Dow),
                     new IcoStylt(Resources.TabClose_Fire, true),
                     new IcoStylt(Resources.TabClose),
                     ClickType.PixeYes,
                     "HV mouse"
                     ),
                     new IcoStylt(Resources.TabLoadIco),
                     new IcoStylt(Resources.TabDefIco),
                     new ARGB(0, 0, 0),
                     new PELVILIAFont("\u5B8B\u4F53", 10)
                     );
                
                  tabConf = new TabConf(205, -12, -4);
               #endregion
            }
            // This is set after the branch, so both modes share the same background colour.
            TabColorBack = new ARGB(82, 129, 210);
            #region 控制区
            // The icons are built from files under dir even in design mode. The hover icon omits
            // the true flag that the close button's hover icon passes.
            ButtionTabAdd = new ButtionStylt(
                   new IcoStylt(dir + "ta_add_pres.png"),
                   new IcoStylt(dir + "ta_add_hover.png"),
                   new IcoStylt(dir + "ta_add.png"),
                   ClickType.PixeYes,
                   "HV mouse"
                   );

            #endregion

        }
        /// <summary>
        /// Any int selects the White skin, because the value of p does not change what is built.
        /// </summary>
        public TabSkin(int p)
        {
            String dir = OSEnvironment.GetDir(OSEnvironment.RunPath_File())+ "Skins/White/";

            // This follows the same argument layout as the Blue style, but passes null in the
            // close-button slot and uses a different font name.
            TabXStyle = new TabXStyle(

                new HighPanelStyle(dir + "ta_left.png", dir + "ta_right.png", dir + "ta_mid.png", ImgStylt.Tile),
                new HighPanelStyle(dir + "ta_left_cur.png", dir + "ta_right_cur.png", dir + "ta_mid_cur.png", ImgStylt.Tile),
                new IcoStylt(dir + "ta_err.png"),
                null,
                new IcoStylt(dir + "ta_load.png"),
                new IcoStylt(dir + "ta_def.png"),
                new ARGB(0, 0, 0),
                new PELVILIAFont("微软雅黑", 10)
                );

            tabConf = new TabConf(205, -12, -4);
            TabColorBack = new ARGB(214, 237, 237);
            #region 控制区
            // Unlike the White tab images, the add button takes its icons from Resources.
            ButtionTabAdd = new ButtionStylt(
                   new IcoStylt(Resources.TabAdd_Dow),
                   new IcoStylt(Resources.TabAdd_Fire),
                   new IcoStylt(Resources.TabAdd),
                   ClickType.PixeYes,
                   "HV mouse"
                   );

            #endregion

        }
    }
    /// <summary>
    /// 指标集
    /// </summary>
    [Serializable]
    public class TabConf
    {
        public int defWidth;

        public int py;
        public int AddButPy;
        public TabConf() { }
        /// <summary>
        /// Stores the three integers as given, with no range check. Negative values are accepted,
        /// as both skins pass them for py and AddButPy.
        /// </summary>
        public TabConf(int defWidth,int py, int AddButPy)
        {
            this.defWidth = defWidth;
            this.py = py;
            this.AddButPy = AddButPy;
        }
    }
}
