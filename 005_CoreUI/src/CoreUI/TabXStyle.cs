/*
 * Groups the look of a tab: three-part backgrounds for the normal and selected states, icons, a
 * close button, a font colour and a font, each given a default instance before the constructor
 * calls Init.
 */
using System;


namespace CoreUI
{
    [Serializable]
    public partial class TabXStyle
    {
        public HighPanelStyle TabStyle = new HighPanelStyle();  //默认背景图      
        public HighPanelStyle TabStyleSel = new HighPanelStyle();   //选中情况下

        public IcoStylt TabFireStyle = new IcoStylt();           //闪动图片

        public ButtionStylt TabClose = new ButtionStylt(); //关闭按钮
        public IcoStylt TabLoad = new IcoStylt();

        public IcoStylt TabDef = new IcoStylt();           //没有图片的默认图片 
        public ARGB FontColor = new ARGB();
        public PELVILIAFont FontPELVILIA = new PELVILIAFont();

        public TabXStyle()
        {
            Init();
        }


    }
}
