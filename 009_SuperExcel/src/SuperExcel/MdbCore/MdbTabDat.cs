using System.Collections.Generic;

namespace SuperExcel.MdbCore
{
    /// <summary>
    /// 数据库 整个表 的 概述(每张表的设置)
    /// </summary>
    public class MdbTabDat
    {
        public string name;
        public List<MdbZDDat> zds;



        /// <summary>
        /// 获得 表中 某 字段
        /// </summary>
        /// <param name="zdName"></param>
        /// <returns></returns>
        public MdbZDDat GetZD(string zdName)
        {

            // Exact, case-sensitive match on the field name, first hit wins; gives null when none
            // match and throws if zds is null.
            foreach (MdbZDDat z in this.zds)
                if (z.name == zdName)
                {
                    return z;
                }
            return null;
        }
    }
}
