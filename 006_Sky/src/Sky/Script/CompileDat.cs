namespace Sky.Script
{
    /// <summary>
    /// 一条编译错误：行、列从1开始，行号不大于0时没有位置
    /// </summary>
    public class CompileDat
    {
        /// <summary>
        /// A new instance has row 0, which counts as having no position.
        /// </summary>
        public int row;
        public int column;
        public string msg;
    }
}
