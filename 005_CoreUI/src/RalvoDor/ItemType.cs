namespace RalvoDor
{
    /// <summary>
    /// SkyListView 中一项的类型
    /// </summary>
    public enum ItemType
    {
        菜单项,
        菜单开关项,
        菜单按钮项,
        菜单录入项,
        文件浏览,
        目录浏览,
        标题项,
        标题项可单击,
        自定义控件,
        无效,
        // The same values under the names the app list, the favourites and the menus use.
        menu = 菜单项, 导航 = 菜单项, 文本框 = 菜单录入项, OnlyText = 标题项, WithExtension = 标题项可单击, 文本 = 菜单按钮项, line = 无效, Null = 菜单按钮项
    }
}
