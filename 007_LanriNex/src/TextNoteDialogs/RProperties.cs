namespace RProperties
{
    /// <summary>
    /// 文字设置窗体的文字资源（原 resx 已不在，按用处写回）
    /// </summary>
    internal static class Resources
    {
        public static string default9554 { get { return "2.5"; } }
        public static string baseStrEmpty50130 { get { return "名称不能为空"; } }
        public static string 注记参数偏移量_ { get { return "注记参数偏移量必须是数字"; } }
        public static string 注记参数偏移不能小于0 { get { return "注记参数偏移量不能小于0"; } }
        public static string November1 { get { return "http://127.0.0.1:8720/"; } }
        public static string November2 { get { return "字体样式："; } }
        public static string November5 { get { return "中心注记"; } }
        public static string 起点_ { get { return "起点注记"; } }
        public static string November6 { get { return "起点外侧注记"; } }
        public static string 终点_ { get { return "终点注记"; } }
        public static string November7 { get { return "终点外侧注记"; } }
        public static string November8 { get { return "使用帮助"; } }
        public static string November9 { get { return "标注参数"; } }
        public static string November10 { get { return "偏移量："; } }
        public static string November11 { get { return "文本标注："; } }
        public static string November12 { get { return "文字样式"; } }
        public static string November13 { get { return "字体颜色："; } }
        public static string November14 { get { return "字体大小："; } }
        public static string November15 { get { return "文本图层："; } }
        public static string November16 { get { return "注记位置："; } }
        public static string November17 { get { return "文本标注可选预设名称，也可直接输入字段表达式"; } }
        public static string November18 { get { return "TextNoteSettingsForm"; } }
        public static string November19 { get { return "文字注记设置"; } }
    }
}
