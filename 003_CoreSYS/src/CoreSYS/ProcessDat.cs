using System.Xml.Serialization;

namespace CoreSYS
{
    /// <summary>
    /// 计划参数配置
    /// </summary>
    public  class ProcessDat
    {
        /// <summary>
        /// 站点名称
        /// </summary>
        public string name;
        /// <summary>
        /// 站点序号
        /// </summary>
        public int id;
        /// <summary>
        /// 站点类型.分站/EQ站点
        /// </summary>
        public string type;

        /// <summary>
        /// 计划参数.文件名
        /// </summary>
        public string file;

        /// <summary>
        /// XmlSerializer needs a public parameterless constructor to create this type when reading
        /// it from XML.
        /// </summary>
        public ProcessDat()
        {
            
        }
    }
}
