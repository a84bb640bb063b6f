namespace SuperExcel.ExcelCore
{
    /// <summary>
    /// 颜色(Excel调色板序号, Interior.ColorIndex / Font.ColorIndex)
    /// </summary>
    public enum ColorIndex
    {
        /// <summary>
        /// These numbers are Excel's own constants and are passed to Excel as they are.
        /// </summary>
        无色 = -4142,
        自动 = -4105,
        黑色 = 1,
        白色 = 2,
        红色 = 3,
        鲜绿 = 4,
        蓝色 = 5,
        黄色 = 6,
        粉红 = 7,
        青绿 = 8,
        深红 = 9,
        绿色 = 10,
        深蓝 = 11,
        深黄 = 12,
        紫罗兰 = 13,
        青色 = 14,
        灰色25 = 15,
        灰色50 = 16,
        浅黄 = 36,
        /// <summary>提示色(浅黄)</summary>
        info = 36,
    }

    /// <summary>
    /// 边框线型(Excel XlLineStyle, Borders.LineStyle)
    /// </summary>
    public enum BorderAround
    {
        无样式 = -4142,
        实线 = 1,
        虚线 = -4115,
        点线 = -4118,
        点划线 = 4,
        双点划线 = 5,
        双线 = -4119,
        斜划线 = 13,
    }

    /// <summary>
    /// 水平对齐(Excel XlHAlign)
    /// </summary>
    public enum XHAlign
    {
        常规 = 1,
        靠左 = -4131,
        /// <summary>
        /// -4108 is the same constant as 居中 in XVAlign.
        /// </summary>
        居中 = -4108,
        靠右 = -4152,
        填充 = 5,
        两端对齐 = -4130,
        跨列居中 = 7,
        分散对齐 = -4117,
    }

    /// <summary>
    /// 垂直对齐(Excel XlVAlign)
    /// </summary>
    public enum XVAlign
    {
        靠上 = -4160,
        居中 = -4108,
        靠下 = -4107,
        两端对齐 = -4130,
        分散对齐 = -4117,
    }
}
