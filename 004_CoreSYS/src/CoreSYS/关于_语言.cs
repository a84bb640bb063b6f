namespace CoreSYS
{
    /// <summary>
    /// 提示文字（按编号取自产品的文字表）
    /// </summary>
    public static class 关于_语言
    {
        /// <summary>
        /// The id goes to the shared string table unchanged.
        /// </summary>
        public static string configGet(int id) { return Resources2.StringTable.GetString2(id); }
    }
}
