namespace ValneBex.GisVer
{
    /// <summary>
    /// SHP拼接窗口的提示文字
    /// </summary>
    public static class Application_Win32_Busines
    {
        public static string Language_CN053 = "选择要拼接的SHP文件";
        public static string Language_CN058 = "选择输出目录";
        public static string Language_CN059 = "拼接完成";
        public static string Language_CN060 = "请输入关键字";
        /// <summary>
        /// Takes two format arguments; string.Format throws if fewer are given.
        /// </summary>
        public static string Language_CN061 = "正在读取 {0}/{1}";
    }

    /// <summary>
    /// 文件对话框的过滤条件
    /// </summary>
    public static class LanguageStrings
    {
        /// <summary>
        /// Caption|pattern pairs, in the form a file dialog's Filter expects.
        /// </summary>
        public static string GetFileShp2 = "SHP文件(*.shp)|*.shp";
    }
}
