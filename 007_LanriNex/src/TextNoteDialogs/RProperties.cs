namespace RProperties
{
    /// <summary>
    /// 文字设置窗体的文字资源（原 resx 已不在，按用处写回）
    /// </summary>
    internal static class Resources
    {
        /// <summary>
        /// Kept as text; parsing it needs a culture whose decimal separator is '.'.
        /// </summary>
        public static string DefaultFontSize { get { return "2.5"; } }
        public static string NameIsEmpty { get { return "名称不能为空"; } }
        /// <summary>
        /// Shown when the offset is not a number; the next message is for a negative offset.
        /// </summary>
        public static string 注记参数偏移量_ { get { return "注记参数偏移量必须是数字"; } }
        public static string 注记参数偏移不能小于0 { get { return "注记参数偏移量不能小于0"; } }
        public static string HelpUrl { get { return "http://127.0.0.1:8720/"; } }
        /// <summary>
        /// The labels already end in a full-width colon, so callers should not add another.
        /// </summary>
        public static string FontStyleLabel { get { return "字体样式："; } }
        public static string CentreNote { get { return "中心注记"; } }
        public static string 起点_ { get { return "起点注记"; } }
        public static string StartOutsideNote { get { return "起点外侧注记"; } }
        public static string 终点_ { get { return "终点注记"; } }
        public static string EndOutsideNote { get { return "终点外侧注记"; } }
        public static string HelpButtonText { get { return "使用帮助"; } }
        public static string NoteParametersTitle { get { return "标注参数"; } }
        public static string OffsetLabel { get { return "偏移量："; } }
        public static string TextNoteLabel { get { return "文本标注："; } }
        public static string TextStyleTitle { get { return "文字样式"; } }
        public static string FontColorLabel { get { return "字体颜色："; } }
        public static string FontSizeLabel { get { return "字体大小："; } }
        public static string TextLayerLabel { get { return "文本图层："; } }
        public static string NotePositionLabel { get { return "注记位置："; } }
        public static string TextNoteHint { get { return "文本标注可选预设名称，也可直接输入字段表达式"; } }
        public static string FormName { get { return "TextNoteSettingsForm"; } }
        public static string FormTitle { get { return "文字注记设置"; } }
    }
}
