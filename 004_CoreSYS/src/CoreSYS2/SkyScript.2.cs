using CoreSYS;
using ICSharpCode.SharpZipLib.Zip;

namespace CoreSYS2
{
    public partial class SkyScript
    {
        //内置函数定义
        public static zdFun 编码转名称;
        public static zdFun 名称转编码;
        public static zdFun 编码转备注;
    }
}
