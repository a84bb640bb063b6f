using System;
using System.Windows.Forms;

namespace RalvoDor
{
    /// <summary>
    /// 应用Attribute 是一个自定义特性类，用于标识应用程序类。
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false, AllowMultiple = true)]
    public class 应用Attribute : Attribute
    {
    }

    /// <summary>
    /// 应用类表示一个包含产品和环境信息的应用程序。
    /// </summary>
    [应用Attribute]
    public class 应用
    {
        /// <summary> 获取或设置产品信息。 </summary>
        public 产品 产品_;

        /// <summary> 获取或设置环境信息。 </summary>
        public 环境 环境_;
    }

    /// <summary>
    /// 环境类用于封装主程序和相关模块对环境的理解和封装。
    /// </summary>
    public class 环境
    {
        private string 平台目录_;
        private string 插件目录_;

        /// 获取平台目录。
        public string 平台目录
        {
            get { return 平台目录_; }
        }

        /// 获取平台目录（别名）。
        public string PlatformPath
        {
            get { return 平台目录; }
        }

        /// 获取插件目录。
        public string 插件目录
        {
            get { return 插件目录_; }
        }

        /// 获取插件目录（别名）。
        public string PluginPath
        {
            get { return 插件目录; }
        }

        /// 初始化环境类的新实例。
        public 环境(string 平台目录, string 插件目录)
        {
            // Both folders are stored as given, with no check that they exist and no normalising.
            // The English-named properties return the same values.
            平台目录_ = 平台目录;
            插件目录_ = 插件目录;
        }
    }

    /// <summary>
    /// 产品类 用于描述产品的信息，如产品名称、介绍、官网、图标和版本号等。
    /// </summary>
    public class 产品
    {
        /// <summary> 产品名称。 </summary>
        public string 产品名称;

        /// <summary> 产品介绍。 </summary>
        public string 产品介绍;

        /// <summary> 产品官网。 </summary>
        public string 产品官网;

        /// <summary> 产品图标。 </summary>
        public string 图标;

        /// <summary> 产品版本号。 </summary>
        public string 版本号;

        /// <summary> 产品菜单分组。 </summary>
        public bool 菜单分组;

        /// <summary> 产品命令分组。 </summary>
        public bool 命令分组;

        /// <summary> 构造函数 初始化 产品 类的新实例。 </summary>
        public 产品()
        {
            产品名称 = "";
            产品介绍 = "";
            产品官网 = "";
            图标 = "";
            // Defaults keep the text fields non-null and give the version a four-part form, so a
            // product built without details still has printable values.
            版本号 = "0.0.0.0";
        }
    }
}
