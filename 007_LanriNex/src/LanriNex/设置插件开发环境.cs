using System.Windows.Forms;
using RalvoDor;

namespace LanriNex
{
    /// <summary>
    /// 设置插件开发环境-ok
    /// </summary>
	public class 设置插件开发环境
    {
        /// <summary>
        /// 开发插件的工作目录
        /// </summary>
        [录入(目录=true)] public string 工作目录;

        /// <summary>
        /// 初始化
        /// </summary>
		public 设置插件开发环境()
        {
            // Starts empty rather than null, so the input form attribute marked as a folder field
            // has a string to show before a folder is picked.
            工作目录 = "";
        }//func
    

    }//class

}
