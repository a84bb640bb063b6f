namespace LanriNex
{
    /// <summary>
    /// 固定文本: SVGException 是空白注记的替换文字 (尺寸线的替换符 "&lt;&gt;"), 这样的文字在绘制后删除
    /// </summary>
    public enum EnumText
    {
        SVGException
    }

    public static class EnumTextOp
    {
        public static string GetText(this EnumText t)
        {
            return "<>";
        }
    }
}
