namespace CoreUI
{
    public enum ClickType 
    { 
        PixeYes,      // 默认：非全透明像素为命中
        PixeON,       // 仅不透明像素为命中
        PixeOFF,      // 图片范围内都为命中
        IconBarA,     
        ImageBoxB,    
        IconCaptionC, 
        BoxC,         
        NameCaptionD 
    }

    /// <summary>
    /// 文字对齐，数值与 StringAlignment 的 Near、Center、Far 一一对应（Dr.DrawString 直接转换）
    /// </summary>
    public enum AliType
    {
        上或左 = 0,
        中 = 1,
        下或右 = 2,
        // The same values under the names other parts' designers use.
        Left = 上或左, LeftTop = 上或左, Top = 上或左, top_Title_LeftHalfColor = 上或左, NormalLayout = 上或左, TitleSizePanel = 上或左, PopupWindows = 上或左, 左右 = 上或左, 圆角 = 上或左, 滴driftAli = 上或左,
        Center = 中, Middle = 中, Mid = 中, MacOs = 中,
        Right = 下或右, right = 下或右, Bottom = 下或右
    }

    /// <summary>
    /// SkyTitlePanel 标题栏的方向：横向在上方，纵向在左侧
    /// </summary>
    public enum Direction
    {
        横向, 纵向,
        // The same values under the names other parts' designers use.
        Top = 横向, 上 = 横向, 左上 = 横向, Horizontal = 横向, LtoR = 横向, LeftToRight = 横向, Normal = 横向, NONE = 横向, Controls = 横向, down = 横向, bottom = 横向,
        left = 纵向, Vertical = 纵向, Right = 纵向
    }

    /// <summary>
    /// 背景图片的绘制方式
    /// </summary>
    public enum ImgStylt
    {
        None, Tile, Zoom
    }
}
