/*
 * Declares the function names a label can chain after "->", matched by exact enum text. Also
 * declares the delegate types for dictionary lookups, custom value hooks and post-processing of a
 * whole result, plus three static dictionary hooks shared by every SkyScript.
 */
using CoreSYS;
using ICSharpCode.SharpZipLib.Zip;

namespace CoreSYS2
{
    /// <summary>
    /// 标签脚本的函数名：标签里 "->" 之后的函数名（如 [面积->四舍五入`2]），按枚举名原样匹配
    /// </summary>
    public enum FunName
    {
        方向, 末尾跳行, 合并, 范围, 求和, 闭环, 计算, 四舍五入, 四舍五入进位, 四舍六入, 四舍六入进位,
        高级替换, 直接舍入, 替换, 编码转名称, 名称转编码, 编码转备注, 取年, 取月, 取日, 截取, 高级截取,
        前补位, 后补位, 前剔除补位, 后剔除补位, 条件, 字体大小, 取随机数, 取随机误差, 置换, 取身份证性别, 校验码
    }

    /// <summary>字典转换函数：字典名、值 -> 转换后的文本</summary>
    public delegate string zdFun(string 字典名, string value);

    /// <summary>自定义函数：在脚本函数之前处理值</summary>
    public delegate object CustomFunction(string value);

    public partial class LabNode
    {
        /// <summary>脚本运行完后对整段结果再处理</summary>
        public delegate string RunScriptBackFunction(string text);
    }

    public partial class SkyScript
    {
        //内置函数定义
        public static zdFun 编码转名称;
        public static zdFun 名称转编码;
        public static zdFun 编码转备注;
    }
}
