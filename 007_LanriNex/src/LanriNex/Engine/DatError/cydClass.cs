namespace cyd
{
    /// <summary>
    /// 错误节点定位时插入的标记 (线、圆、填充) 所用的图层
    /// </summary>
    public static class cydClass
    {
        /// <summary>
        /// 新插入的标记放在当前图层 (CLAYER)
        /// </summary>
        public static string 新插入图层
        {
            get { return LanveRix.CadUtil.Exp.sv.焦点图层; }
        }
    }
}
