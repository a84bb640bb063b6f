namespace LanriNex
{
    /// <summary>
    /// 注记设置的默认值: 图层 (同 TextConf 的 "图形数据") 和颜色
    /// </summary>
    public static class String置
    {
        public const string str1 = "图形数据";
        public const string 颜色 = "红";
    }
}
