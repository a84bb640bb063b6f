/*
 * Describes table-style fields and keeps them in a collection built on 管理器2<字段>. A 字段 carries a
 * name, a 字段类型 and a 精度 width, and its static factories fix the width for each kind. The manager's
 * 新建_ methods pass each name through one of those factories into the inherited 新建 call. The
 * manager can be filled from the ZDpros of a ZDOp, lists names and derived label strings in index
 * order, and deletes fields by name. The 新建_ methods and 删除_按字段名 report how many names did not go
 * through instead of throwing.
 */
using System.Collections.Generic;
using ValneBex.GisVer;

namespace RalvoDor
{
    /// <summary>
    ///  修改日志：2020年4月29日新建
    /// </summary>
    public class 字段管理 : 管理器2<字段>
    {
        /// <summary>
        /// 从字段信息初始化
        /// </summary>
        /// <param name="zd">Ver字段</param>
        public 字段管理(ZDOp zd)
        {
            // Each ZDPro goes through the ZDPro constructor of 字段 and is passed to 添加 in the order
            // ZDpros yields them.
            foreach (var item in zd.ZDpros)
            {
                添加(new 字段(item));
            }
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        public 字段管理()
        {
        }

        /// <summary>
        ///  获取所有附有数据xx格子命名的字符集
        /// </summary>
        /// <returns></returns>
        public List<string> 数据标签s
        {
            get
            {
                // A new list is built on every read, so callers may change it without touching the
                // fields; a field named 高程 yields 数据标签_高程0.
                var sss = new List<string>();
                for (int i = 0; i < 总数; i++)
                {
                    sss.Add("数据标签_" + this[i].名称 + "0");
                }
                return sss;
            }
        }

        /// <summary>
        /// 获取所有字段名称
        /// </summary>
        /// <returns></returns>
        public List<string> 字段名s
        {
            get
            {
                // A new list of the 名称 values in index order on every read; a duplicated name
                // appears as often as it occurs.
                var sss = new List<string>();
                for (int i = 0; i < 总数; i++)
                {
                    sss.Add(this[i].名称);
                }
                return sss;
            }
        }

        /// <summary>
        /// 新建整型字段
        /// </summary>
        /// <param name="名称s"></param>
        public int 新建_整型(params string[] 名称s)
        {
            // Counts down from the number of names once for each 新建 that returns true, so the
            // result is how many names were not added: three names with two accepted gives 1, and
            // an empty call gives 0.
            int tmp = 名称s.Length;
            for (int i = 0; i < 名称s.Length; i++)
            {
                if (新建(字段.取短整型(名称s[i])))
                {
                    tmp--;
                }
            }
            return tmp;
        }

        /// <summary>
        /// 新建长整型字段
        /// </summary>
        /// <param name="名称s"></param>
        public int 新建_长整型(params string[] 名称s)
        {
            // Counts the same way as 新建_整型; the 整型 field gets width 9 instead of 4, and that width
            // is the only difference.
            int tmp = 名称s.Length;
            for (int i = 0; i < 名称s.Length; i++)
            {
                if (新建(字段.取长整型(名称s[i])))
                {
                    tmp--;
                }
            }
            return tmp;
        }

        /// <summary>
        /// 新建浮点型字段
        /// </summary>
        /// <param name="名称s"></param>
        public int 新建_浮点型(params string[] 名称s)
        {
            // Each name becomes a 小数型 field of width 13.
            int tmp = 名称s.Length;
            for (int i = 0; i < 名称s.Length; i++)
            {
                if (新建(字段.取小数型(名称s[i])))
                {
                    tmp--;
                }
            }
            return tmp;
        }

        /// <summary>
        /// 新建双精度型字段
        /// </summary>
        /// <param name="名称s"></param>
        public int 新建_双精度型(params string[] 名称s)
        {
            // Also 小数型, told apart from 新建_浮点型 only by its width of 19.
            int tmp = 名称s.Length;
            for (int i = 0; i < 名称s.Length; i++)
            {
                if (新建(字段.取双精度小数型(名称s[i])))
                {
                    tmp--;
                }
            }
            return tmp;
        }

        /// <summary>
        /// 新建文本型字段
        /// </summary>
        /// <param name="名称s"></param>
        public int 新建_文本型(int 长度, params string[] 名称s)
        {
            // One 长度 applies to every name and is clamped by 取文本型, so a 长度 of 0 or 300 becomes
            // 254.
            int tmp = 名称s.Length;
            for (int i = 0; i < 名称s.Length; i++)
            {
                if (新建(字段.取文本型(名称s[i], 长度)))
                {
                    tmp--;
                }
            }
            return tmp;
        }

        /// <summary>
        /// 新建日期型字段
        /// </summary>
        /// <param name="名称s"></param>
        public int 新建_日期型(params string[] 名称s)
        {
            // Each name becomes a date-time field of width 10, counted like the other 新建_ methods.
            int i = 0;
            int tmp = 名称s.Length;
            for (; i < 名称s.Length; i++)
            {
                if (新建(字段.取日期时间型(名称s[i])))
                {
                    tmp--;
                }
            }
            return tmp;
        }

        /// <summary>
        /// 按名称删除字段
        /// </summary>
        /// <param name="字段名称"></param>
        /// <returns>返回未找到的字段名个数</returns>
        public int 删除_按字段名(params string[] 字段名称)
        {
            // n counts the names that match no field. Every field with the name is removed, and
            // after each 删除(j) the j-- makes the loop test index j again, where the next field
            // sits once removal closes the gap. A name repeated in the arguments finds nothing the
            // second time: deleting a, c, a from fields a, b, a removes both a fields and returns
            // 2.
            int n = 0;
            for (int i = 0; i < 字段名称.Length; i++)
            {
                string 字段名 = 字段名称[i];
                bool found = false;
                for (int j = 0; j < 总数; j++)
                {
                    if (this[j].名称 == 字段名)
                    {
                        found = true;
                        删除(j);
                        j--;
                    }
                }
                if (!found)
                {
                    n++;
                }
            }
            return n;
        }

    }

    /// <summary>
    /// 版本: 1.0.0
    /// 功    能: 字段类型，类比数据库字段
    /// 说明支持： 取日期时间型，取短整型，取长整型，取小数型，取双精度小数型，取文本型
    /// 修改日志:2017-4-29
    /// </summary>
    public partial class 字段 : 管理基类2
    {
        /// <summary>
        /// 字段类型
        /// </summary>
        public 字段类型 类型;

        /// <summary>
        /// 小数的精度
        /// </summary>
        public int 精度;

        /// <summary>
        /// 构造函数
        /// </summary>
        public 字段()
        {
        }

        /// <summary>
        /// The values are stored as given; 精度 is the width that every factory below sets, and for
        /// 文本型 it holds the length.
        /// </summary>
        public 字段(string 名称, 字段类型 类型, int 精度)
        {
            this.名称 = 名称;
            this.类型 = 类型;
            this.精度 = 精度;
        }

        /// <summary>字段类型 的数值与 OGR 的字段类型相同</summary>
        public 字段(ZDPro zd) : this(zd.name, (字段类型)(int)zd.fieldType, zd.Leng)
        {
        }

        public override string ToString()
        {
            return string.Format("名称：{0},类型：{1},精度：{2}", 名称, 类型.ToString(), 精度.ToString());
        }

        /// <summary>
        /// 获取日期时间型
        /// </summary>
        /// <param name="名称"></param>
        /// <returns></returns>
        public static 字段 取日期时间型(string 名称)
        {
            return new 字段(名称, 字段类型.时间型, 10);
        }

        /// <summary>
        /// 获取短整型
        /// </summary>
        /// <param name="名称"></param>
        /// <returns></returns>
        public static 字段 取短整型(string 名称)
        {
            return new 字段(名称, 字段类型.整型, 4);
        }

        /// <summary>
        /// 获取长整型
        /// </summary>
        /// <param name="名称"></param>
        /// <returns></returns>
        public static 字段 取长整型(string 名称)
        {
            return new 字段(名称, 字段类型.整型, 9);
        }

        /// <summary>
        /// 获取小数
        /// </summary>
        /// <param name="名称"></param>
        /// <returns></returns>
        public static 字段 取小数型(string 名称)
        {
            // 取小数型 and 取双精度小数型 share the 小数型 type, so only the width of 13 versus 19 marks double
            // precision; the same holds for 整型 at 4 and 9.
            return new 字段(名称, 字段类型.小数型, 13);
        }

        /// <summary>
        /// 获取双精度小数
        /// </summary>
        /// <param name="名称"></param>
        /// <returns></returns>
        public static 字段 取双精度小数型(string 名称)
        {
            return new 字段(名称, 字段类型.小数型, 19);
        }

        /// <summary>
        /// 获取文本型
        /// </summary>
        /// <param name="名称"></param>
        /// <param name="长度"></param>
        /// <returns></returns>
        public static 字段 取文本型(string 名称, int 长度)
        {
            // Out-of-range lengths are not rejected: 0, -5 and 300 all give 254, while 50 stays
            // 50.
            if (长度 < 1)
                长度 = 254;
            if (长度 > 254)
                长度 = 254;
            return new 字段(名称, 字段类型.文本型, 长度);
        }
    }
}
