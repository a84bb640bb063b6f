
namespace RalvoDor
{
    /// <summary>
    /// 界面信息，用于窗口信息的存储  == 名称 和 输入值
    /// </summary>
    public class 界面信息
    {
        public string 名称;
        /// <summary>
        /// Holds any field value as object; its type after reloading depends on the settings
        /// serializer.
        /// </summary>
        public object 值;

        /// <summary>
        /// Parameterless constructor allows creation by serializers.
        /// </summary>
        public 界面信息() { }

        public 界面信息(string 名称, object 值)
        {
            this.名称 = 名称;
            this.值 = 值;
        }
    }
}
