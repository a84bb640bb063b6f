/*
 * Caches the database schema as table and field definitions, so callers can look up a column by
 * table and name without querying again. MdbDat is built once from an MdbOp. It asks mop.tab for
 * every table name and treats a null list as empty. Each MdbTabDat then asks mop.zd for that
 * table's field names. Lookups walk these lists in order with exact, case-sensitive string
 * comparison and return the first match, so GetZD, GetZDType and GetZDIsNum all resolve through
 * GetTab and then MdbTabDat.GetZD.
 */
using System.Collections.Generic;
using System.Data.OleDb.Mdb;

namespace SuperExcel.MdbCore
{
    public class MdbDat
    {
        /// <summary>
        /// One entry per table name, in the order GetTbName returned them; the constructor is the
        /// only code here that fills it.
        /// </summary>
        public List<MdbTabDat> tabs;

        public MdbDat(MdbOp mop)
        {
            tabs = new List<MdbTabDat>();
            foreach (string name in mop.tab.GetTbName() ?? new List<string>())
            {
                tabs.Add(new MdbTabDat(mop, name));
            }
        }

        /// <summary>
        /// 获取表结构
        /// </summary>
        /// <param name="tabName"></param>
        /// <returns></returns>
        public MdbTabDat GetTab(string tabName)
        {
            foreach (MdbTabDat td in tabs)
            {
                if (td.name == tabName)
                {
                    return td;
                }
            }
            // No table has that exact name; the callers below turn this into null, ZDType.失败 or
            // false.
            return null;
        }
        /// <summary>
        /// 获取指定表的字段定义
        /// </summary>
        /// <param name="tabName">表名</param>
        /// <param name="zdName">字段.名称</param>
        /// <returns></returns>
        public MdbZDDat GetZD(string tabName, string zdName)
        {
            MdbTabDat tab = GetTab(tabName);
            if (tab != null)
            {
                return tab.GetZD(zdName);
            }
            return null;
        }
        /// <summary>
        /// 获取指定表的指定字段的类型
        /// </summary>
        /// <param name="tabName">表名</param>
        /// <param name="zdName">字段名称</param>
        /// <returns></returns>
        public ZDType GetZDType(string tabName, string zdName)
        {
            MdbZDDat zddat = GetZD(tabName, zdName);
            if (zddat != null)
            {
                return zddat.type;
            }
            // Reached when either the table or the field is missing.
            return ZDType.失败;
        }

        /// <summary>
        /// 获取指定表的指定字段是否为数字类型
        /// </summary>
        /// <param name="tabName">表名</param>
        /// <param name="zdName">字段名称</param>
        /// <returns></returns>
        public bool GetZDIsNum(string tabName, string zdName)
        {
            MdbZDDat zddat = GetZD(tabName, zdName);
            // A missing table or field counts as non-numeric, so CpuPar will wrap its value in
            // quotes.
            return zddat != null && zddat.isNum;
        }
    }
    /// <summary>
    /// 表格定义
    /// </summary>
    public class MdbTabDat
    {
        public string name;
        /// <summary>
        /// 表下的字段集合
        /// </summary>
        public List<MdbZDDat> zds = new List<MdbZDDat>();

        /// <summary>
        /// 获取指定表下指定字段的定义
        /// </summary>
        /// <param name="zdName"></param>
        /// <returns></returns>
        public MdbZDDat GetZD(string zdName)
        {
            foreach (MdbZDDat zd in zds)
            {
                if (zd.name == zdName)
                {
                    return zd;
                }
            }
            return null;
        }

        public MdbTabDat(MdbOp mop, string name)
        {
            foreach (string itm in mop.zd.AllZdName(name))
            {
                 // Each field starts typed as 文本, which isNum treats as non-numeric.
                 zds.Add(new MdbZDDat { name = itm, type = ZDType.文本 });
            }
            this.name = name;
        }
    }

    /// <summary>
    /// 字段定义
    /// </summary>
    public class MdbZDDat
    {
        public string name;
        public ZDType type;

        public override string ToString()
        {
            return string.Format("字段名称:{0},类型{1}", name, type.ToString());
        }
        public bool isNum
        { 
            
            get {
                // Seven types count as numeric; any other value, 文本 and 失败 included, yields false.
                if (type == ZDType.长整型 || type == ZDType.双精度 || type == ZDType.自动编号 || type == ZDType.整型 || type == ZDType.单精度 || type == ZDType.货币 || type == ZDType.小数型可设置小数位数)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
    }
}
