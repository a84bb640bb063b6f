using RalvoDor;
using CoreSYS;


namespace LanriNex
{
    /// <summary>
    /// 脚本的基本信息
    /// </summary>
    public class 脚本
    {
        /// <summary>
        /// 功能名称
        /// </summary>
        public string 功能名称;

        /// <summary>
        /// 使用说明
        /// </summary>
        public string 使用说明;

        /// <summary>
        /// 执行该脚本的命令,，在cad命令区输入该命令将会自动执行脚本
        /// </summary>
        public string 启动命令;

        public 脚本()
        { 
            // All fields start empty rather than null so the script details can be shown and
            // edited directly.
            功能名称 = "";
            使用说明 = "";
            启动命令 = "";
        }//--
    
    
    }//class
}//namespace
