namespace LanriNex.Engine
{
    /// <summary>
    /// 项目内部的固定设置
    /// </summary>
    public static class ProjectInfo
    {
        /// <summary>
        /// 四至文本内部的间隔符: 输出前把设置的间隔符换成它, 再按它拆开去重 (SZLine)
        /// </summary>
        public static string xpg_sz四至间隔符 = "♂";
    }
}
