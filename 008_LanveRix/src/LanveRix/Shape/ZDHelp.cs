/*
 * Serializable plain data record holding two strings and two flags, with no behaviour of its own;
 * ZDDrawStyle keeps a list of these in its HelpLayer field.
 */
using global::System;
using global::System.Collections.Generic;
using global::System.Linq;
using global::System.Text;
using global::System.Drawing;
using global::System.Windows.Forms;
using LanveRix.Shape;

namespace LanveRix.Shape
{
    [Serializable]
    public class ZDHelp
    {
        /// <summary>
        /// 方安定法
        /// </summary>
        public string HelpLayer;
        /// <summary>
        /// 字符
        /// </summary>
        public string HelpName;
        /// <summary>
        /// 是否自动计算结果
        /// </summary>
        public bool IsAutoValue;

        /// <summary>
        /// 是否每一次都计算
        /// </summary>
        public bool IsAIHelp;
    }
}
