namespace LanriNex
{
    /// <summary>
    /// 固定文本: SVGException 是空白注记的替换文字 (与 TextStyleConfig 的空白替换相同, 字符串 7616),
    /// 这样的文字在绘制后删除
    /// </summary>
    public enum EnumText
    {
        SVGException
    }

    public static class EnumTextOp
    {
        public static string GetText(this EnumText t)
        {
            return Resources2.StringTable.GetString2(7616);
        }
    }
}
