namespace LanriNex.SystemPlugin.LayerMangager
{
    /// <summary>
    /// 图层面板右键菜单执行图层命令前，把菜单所在的图层名交给命令
    /// </summary>
    public static class SelectLayForm
    {
        /// <summary>
        /// Shared static state that starts empty and holds only the most recently set layer name.
        /// </summary>
        public static string SelLayerForm = "";
    }
}
