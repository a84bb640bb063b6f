namespace CoreSYS2
{
    /// <summary>
    /// 数据库保存数据的类型
    /// </summary>
    public class ZDdatBase
    {
        /// <summary>
        /// 下游指标值
        /// </summary>
        public string name;
        /// <summary>
        /// 上游原始数据
        /// </summary>
        public string value;

        public ZDdatBase()
        {
        }

        public ZDdatBase(string name, string value)
        {
            this.name = name;
            this.value = value;
        }
    }
}
