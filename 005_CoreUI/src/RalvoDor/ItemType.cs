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
        无效
    }
}
