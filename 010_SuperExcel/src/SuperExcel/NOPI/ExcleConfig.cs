using CoreSYS;
using System;

namespace SuperExcel.NOPI
{
    /// <summary>
    /// 表格配置参数
    /// </summary>
    [Serializable]
    public   class ExcleConfig: XmlBase
    {
        /// <summary>
        /// 表格保存路径
        /// </summary>
        public  string  路径;
        /// <summary>
        /// 表格工作薄
        /// </summary>
        public  string 工作薄;
        /// <summary>
        /// 列名位置
        /// </summary>
        public  int  列名;
        /// <summary>
        /// 围绕-表单的挂接字段
        /// </summary>
        public  string 挂接字段;

        /// <summary>
        /// 读取表格配置
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public  static  ExcleConfig Read(string name)
        {
            // Builds the path as the run folder plus "\XmlFile\" plus the name plus ".XML", so the
            // name must be a bare file name. For example, "Orders" gives "<run
            // dir>\XmlFile\Orders.XML".
            return XmlBase.Read(OSEnvironment.RunPath_Dir() + @"\XmlFile\" + name + ".XML", XmlIO<ExcleConfig>.GetType(), () =>
            {
                // Factory used when no file is read; the new instance keeps default field values,
                // so 列名 is 0 and the string fields are null.
                return new ExcleConfig();
            }) as ExcleConfig;
        }


    }
}
