/*
 * Holds one column's name and ZDType, formats them as name:type for display, and reports through
 * isNum whether values of that column may be written unquoted.
 */
namespace SuperExcel.MdbCore
{
    /// <summary>
    /// 数据库 表中 某字段 的 设置
    /// </summary>
    public class MdbZDDat
    {
        public string name;
        public ZDType type;

        public override string ToString()
        {
            return string.Format("{0}:{1}", name, type.ToString());
        }

        /// <summary>
        /// 是否 数字型 字段
        /// </summary>
        public bool isNum
        {
            get
            {
                // Only these seven types count as numeric; any other type, ZDType.失败 included,
                // gives false, so AddOp.CpuPar wraps the value in single quotes.
                return type == ZDType.长整型
                    || type == ZDType.整型
                    || type == ZDType.单精度
                    || type == ZDType.双精度
                    || type == ZDType.自动编号
                    || type == ZDType.货币
                    || type == ZDType.小数型可设置小数位数;
            }
        }
    }
}
