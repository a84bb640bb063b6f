/*
 * Builds a script context over an NxOp spreadsheet: a 表格 wrapper, the 数据 the caller passes in, a
 * 系统 that takes the spreadsheet's 公共变量, and nine 表 objects numbered 1 through 9.
 */
namespace Sky.Script
{
    public class 脚本
    {


        public 表格 表格;
        public 数据 数据;
        private NxOp xls;
        public 系统 系统;
        public object 表1, 表2, 表3, 表4, 表5, 表6, 表7, 表8, 表9;
        private void init表()
        {

            表1 = new 表(表格, 1);
            表2 = new 表(表格,  2);
            表3 = new 表(表格, 3);
            表4 = new 表(表格, 4);
            表5 = new 表(表格, 5);
            表6 = new 表(表格, 6);
            表7 = new 表(表格, 7);
            表8 = new 表(表格, 8);
            表9 = new 表(表格, 9);
        }
        public 脚本(NxOp xls, 数据 dat)
        {
            this.表格 = new 表格(xls);
            this.数据 = dat;
            this.系统 = new 系统();
            this.系统.公共变量 = xls.公共变量;
            // Runs after 表格 is set, because every 表 is built over it.
            init表();
            this.xls = xls;
        }


    }
}
