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
        下或右 = 2
    }

    /// <summary>
    /// SkyTitlePanel 标题栏的方向：横向在上方，纵向在左侧
    /// </summary>
    public enum Direction
    {
        横向, 纵向
    }

    /// <summary>
    /// 背景图片的绘制方式
    /// </summary>
    public enum ImgStylt
    {
        None, Tile, Zoom
    }
}
