using System.Collections.Generic;
using System.Windows.Forms;
using System;

namespace RalvoDor
{
    /// <summary>
    /// 表示配置文件中的一个参数
    /// </summary>
    [Serializable()]
    public class 配置项
    {
        /// <summary>
        /// 名称
        /// </summary>
        public string 名称 = "";
        /// <summary>
        /// 值
        /// </summary>
        public string 值 = "";
        /// <summary>
        /// 字典
        /// </summary>
        public string 字典 = "";

        /// <summary>
        /// 说明
        /// </summary>
        public string 说明 = "";

        /// <summary>
        /// 字典项提示
        /// </summary>
        public List<string> 提示项 = new List<string>();

        /// <summary>
        /// 获取界面显示使用的树节点
        /// </summary>
        /// <returns></returns>
        public TreeNode GetNode()
        {
            // The display text comes from a format string resource with the name as argument 0 and
            // the value as argument 1.
            string text = string.Format(Resources2.StringTable.GetString2(21740), 名称, 值);
            // The dictionary part is appended only when the dictionary holds more than whitespace,
            // so an empty or blank dictionary shows only name and value.
            if (字典.Trim() != "")
                text = text + Resources2.StringTable.GetString2(2626) + 字典 + Resources2.StringTable.GetString2(16932);
            // Image index and selected image index are both 1, so the icon stays the same when the
            // node is selected.
            var node = new TreeNode(text, 1, 1);
            // Tag carries this instance, so a caller holding the selected node can reach the entry
            // it was built from.
            node.Tag = this;
            return node;
        }

        /// <summary>
        /// 创建一个新的实例
        /// </summary>
        /// <param name="名称"></param>
        public 配置项(string 名称)
        {
            this.名称 = 名称;
        }

        /// <summary>
        /// 创建一个新的实例
        /// </summary>
        /// <param name="名称"></param>
        /// <param name="值"></param>
        public 配置项(string 名称, string 值)
        {
            this.名称 = 名称;
            this.值 = 值;
        }
    }
}
