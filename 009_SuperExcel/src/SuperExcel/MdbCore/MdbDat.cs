using System.Collections.Generic;

namespace SuperExcel.MdbCore
{
    /// <summary>
    /// 怎么数据库 里面 有　多少张表　的设置
    /// </summary>
    public class MdbDat
    {
        /// <summary>
        /// Must be set before any lookup; a null list throws in GetTab.
        /// </summary>
        public List<MdbTabDat> tabs;

        /// <summary>
        /// 获得 某张表 整张表
        /// </summary>
        /// <param name="tabName"></param>
        /// <returns></returns>
        public MdbTabDat GetTab(string tabName)
        {
            // Exact, case-sensitive match; the first table with that name wins.
            foreach (var t in this.tabs)
                if (t.name == tabName)
                {
                    return t;
                }
            return null;
        }

        /// <summary>
        /// 获得 某张表某字段
        /// </summary>
        /// <param name="tabName"></param>
        /// <param name="zdName"></param>
        /// <returns></returns>
        public MdbZDDat GetZD(string tabName, string zdName)
        {
            MdbTabDat td = this.GetTab(tabName);
            if (td != null)
                return td.GetZD(zdName);
            else
                return null;
        }

        /// <summary>
        /// 获得某表 某字段
        /// </summary>
        /// <param name="tabName">表名</param>
        /// <param name="zdName">字段名字</param>
        /// <returns></returns>
        public ZDType GetZDType(string tabName, string zdName)
        {

            MdbZDDat zd = this.GetZD(tabName, zdName);
            if (zd != null)
                return zd.type;

            // An unknown table or field gives 失败, not an exception.
            return ZDType.失败;

        }

        /// <summary>
        /// 获得 某表 字段名
        /// </summary>
        /// <param name="tabName"></param>
        /// <param name="zdName"></param>
        /// <returns></returns>
        public bool GetZDIsNum(string tabName, string zdName)
        {

            MdbZDDat zd = this.GetZD(tabName, zdName);
            if (zd != null)
                return zd.isNum;


            // An unknown table or field is reported as not numeric, so CpuPar quotes its value.
            return false;

        }
    }
}
