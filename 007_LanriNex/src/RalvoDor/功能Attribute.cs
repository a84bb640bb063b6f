using System;

namespace RalvoDor
{
    /// <summary>
    /// 功能组特性类，用于标识功能组。
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false, AllowMultiple = true)]
    public class 功能组Attribute : Attribute
    {
        /// <summary> 功能集图标。 </summary>
        public string 图标;

        /// <summary> 功能集排序。 </summary>
        public double 排序;

        /// <summary> 功能集说明。 </summary>
        public string 说明;

        /// <summary> 功能集名称。 </summary>
        public string 功能名称;

        /// <summary> 功能集是否隐藏。 </summary>
        public bool 是否隐藏;
    }

    /// <summary>
    /// 功能特性类，用于标识子功能。
    /// </summary>
    [AttributeUsage(AttributeTargets.All, Inherited = false, AllowMultiple = true)]
    public class 功能Attribute : Attribute
    {
        /// <summary> 子功能图标。 </summary>
        public string 图标;

        /// <summary> 相关网址。 </summary>
        public string 相关网址;

        /// <summary> 子功能名称。 </summary>
        public string 功能名称;

        /// <summary> 子功能排序。 </summary>
        public double 排序;

        /// <summary> 菜单项是否含有分割符。 </summary>
        public bool 分隔符;

        /// <summary> 子功能使用说明。 </summary>
        public string 使用说明;

        /// <summary> 子功能开关项标识。 </summary>
        public bool 开关项;

        /// <summary> 默认执行命令。 </summary>
        public string 默认命令;

        /// <summary> 构造函数 初始化子功能类的新实例。 </summary>
        public 功能Attribute()
        {
            // Text fields start as empty strings rather than null, so unset values on the
            // attribute can be read and compared without null checks. 排序 defaults to zero, and the
            // flags default to false.
            图标 = "";
            相关网址 = "";
            功能名称 = "";
            使用说明 = "";
            默认命令 = "";
        }
    }
}
