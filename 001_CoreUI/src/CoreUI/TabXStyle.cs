using System;
namespace CoreUI
{
    /// <summary>
    /// 控件的 皮肤背景
    /// 定义图片源即可
    /// 且仅提供 控件皮肤的构造 不提供其他功能
    /// 比如 尺寸控制
    /// 内容绘制等
    /// </summary>
    [Serializable]

    public class TabXStyle
    {
        #region 成员  
        /// <summary>
        /// 非选定的 Tab背景
        /// </summary>
        public HighPanelStyle TabStyle;
        /// <summary>
        /// 选定的 Tab背景
        /// </summary>
        public HighPanelStyle TabStyleSel;
        /// <summary>
        /// Tab 图标
        /// </summary>
        public IcoStylt TabFireStyle;
        /// <summary>
        /// 关闭按钮
        /// </summary>
        public ButtionStylt TabClose;
        /// <summary>
        /// 正在加载的 动态图
        /// </summary>
        public IcoStylt TabLoad;
        /// <summary>
        /// 默认文件图标
        /// </summary>
        public IcoStylt TabDef;
        /// <summary>
        /// 选项卡名称 的字体的 颜色
        /// </summary>
        public ARGB FontColor;
        /// <summary>
        /// 选项卡名称 的字体
        /// </summary>
        public PELVILIAFont FontPELVILIA;
        #endregion
        #region 构造
        /// <summary>
        /// Every member starts null and must be set by the caller; the images of the panel styles
        /// load when those styles are built or first measured.
        /// </summary>
        public TabXStyle()
        { }
        /// <summary>
        /// 依次给出各成员
        /// </summary>
        public TabXStyle(HighPanelStyle TabStyle, HighPanelStyle TabStyleSel, IcoStylt TabFireStyle, ButtionStylt TabClose, IcoStylt TabLoad, IcoStylt TabDef, ARGB FontColor, PELVILIAFont FontPELVILIA)
        {
            this.TabStyle = TabStyle;
            this.TabStyleSel = TabStyleSel;
            this.TabFireStyle = TabFireStyle;
            this.TabClose = TabClose;
            this.TabLoad = TabLoad;
            this.TabDef = TabDef;
            this.FontColor = FontColor;
            this.FontPELVILIA = FontPELVILIA;
        }
        #endregion
    }
}
