namespace Ui.Styles
{
    /// <summary>
    /// 文字对齐方式（数值与 StringAlignment 相同：Line=Near 靠行首，Center 居中）
    /// </summary>
    internal enum DrawStyle
    {
        Line,
        Center,
    }
}

namespace Ui.Captions
{
    /// <summary>
    /// CaptionPanel 的标题位置：标题在上；否则标题在左，only_line 时只画边框
    /// </summary>
    internal enum PanelState
    {
        HeadingOnTop,
        only_line,
    }
}
