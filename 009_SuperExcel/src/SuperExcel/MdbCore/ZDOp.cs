/*
 * Adds, deletes and inspects the columns of a database table by filling MdbSql templates with
 * string.Format and running the resulting SQL. Reads go through aop.sel.Run, deletion through
 * aop.RunSQL, and column creation through the unqualified RunSQL. Schema questions run the
 * SelectAll query on every call and read column names and CLR types from the returned DataTable;
 * nothing is cached between calls. Creation runs CreatZD, then an AddZD switch on ZDType, then one
 * Add helper per type, and each helper turns any exception into false. Column positions exchanged
 * with callers are 1-based.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing.Drawing2D;

namespace SuperExcel.MdbCore
{
    /// <summary>
    /// 操作字段方法
    /// </summary>
    public class ZDOp : mdbExpBase
    {
        /// <summary>
        /// 新建字段的构造方法
        /// </summary>
        /// <param name="aop"></param>
        public ZDOp(MdbOp aop) : base(aop)
        {

        }

        #region 操作字段
        /// <summary>
        /// 为表新建一个字段 不需要设置字段长度的时候不需要过多参数
        /// </summary>
        /// <param name="tableName">表名</param>
        /// <param name="zdName">字段名</param>
        /// <param name="zdType">字段类型</param>
        /// <returns>操作成功或者失败</returns>
        public bool CreatZD(string tableName, string zdName, ZDType zdType)
        {
            // Without a length, every ZDType that has a case in the three-argument AddZD can be
            // created; 文本 and 小数型可设置小数位数 then use their templates that take no size argument. 失败
            // and any other type without a case return false without running SQL.
            return AddZD(tableName, zdName, zdType);
        }

        /// <summary>
        /// 为表新建一个字段
        /// </summary>
        /// <param name="tableName">表名</param>
        /// <param name="zdName">字段名</param>
        /// <param name="zdType">字段类型</param>
        ///<param name="weiShu">如果字段需要长度的可以设置此参数</param>
        /// <returns>操作成功或者失败</returns>
        public bool CreatZD(string tableName, string zdName, ZDType zdType, int weiShu)
        {
            // Only 文本 and 小数型可设置小数位数 accept a length here. Any other type returns false without
            // touching the database, for example 整型 with weiShu 4, so those types must go through
            // the three-argument overload.
            return AddZD(tableName, zdName, zdType, weiShu);
        }

        /// <summary>
        /// 获取指定字段类型
        /// 仅支持:文本、字节、整形、长整形、单精度、双精度、日期、OLE对象、货币
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="zdName"></param>
        /// <returns></returns>
        public ZDType GetZdType(string tableName, string zdName)
        {
            try
            {
                // The table's rows are fetched only to obtain its column schema, so every call
                // pays for a full query of the table.
                string sql = string.Format(MdbSql.SelectAll, tableName);
                DataTable dataTable = aop.sel.Run(sql);
                // A null result from the query layer is reported as 失败 instead of raising an
                // exception.
                if (dataTable == null) return ZDType.失败;
                // Columns[zdName] gives null when the table has no such column, so reading
                // DataType throws and the catch returns 失败. Lowercasing the CLR type name lets the
                // cases below match, for example Int32 becomes "int32" and maps to 长整型, and Byte[]
                // becomes "byte[]" and maps to OLE对象.
                string type = dataTable.Columns[zdName].DataType.Name.ToLower();
                ZDType zDType;
                // Only the CLR types listed here map back to a ZDType. Any other column type falls
                // to 失败, including Int64, Boolean and Guid. 自动编号, 备注 and 二进制 never come back from
                // this method, because they share a CLR type with another case or have none here.
                switch (type)
                {
                    case "byte":
                        zDType = ZDType.字节; break;
                    case "int32":
                        zDType = ZDType.长整型; break;
                    case "int16":
                        zDType = ZDType.整型; break;
                    case "single":
                        zDType = ZDType.单精度; break;
                    case "double":
                        zDType = ZDType.双精度; break;
                    case "string":
                        zDType = ZDType.文本; break;
                    case "datetime":
                        zDType = ZDType.日期; break;
                    case "decimal":
                        zDType = ZDType.货币; break;
                    case "byte[]":
                        zDType = ZDType.OLE对象; break;
                    default:
                        zDType = ZDType.失败; break;
                }
                return zDType;
            }
            catch
            {
                return ZDType.失败;
            }
        }

        /// <summary>
        /// 删除一个字段
        /// </summary>
        /// <param name="tableName">表名</param>
        /// <param name="zdName">字段名</param>
        /// <returns>操作成功或者失败</returns>
        public bool DelZD(string tableName, string zdName)
        {
            try
            {
                // DelLie takes the table as argument 0 and the field as argument 1. A true result
                // only means RunSQL returned without throwing, and a missing table or column comes
                // back as false with the cause discarded.
                string sql = string.Format(MdbSql.DelLie, tableName, zdName);
                aop.RunSQL(sql);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 获取所有的字段的名称
        /// </summary>
        /// <param name="tableName"></param>
        /// <returns></returns>
        public List<string> AllZdName(string tableName)
        {
            // Unlike the sibling lookups, this method has no try/catch, so an exception from the
            // query, such as one raised for a nonexistent table, reaches the caller. A null query
            // result gives null, not an empty list.
            string sql = string.Format(MdbSql.SelectAll, tableName);
            DataTable dataTable = aop.sel.Run(sql);
            if (dataTable == null) return null;
            List<string> znamelist = new List<string>();
            // Names are added in the DataTable's column order, so list position i matches the
            // 1-based value i + 1 that ZdNameToIndex returns for the same name.
            for (int i = 0; i < dataTable.Columns.Count; i++)
            {
                znamelist.Add(dataTable.Columns[i].ToString());
            }
            return znamelist;
        }

        /// <summary>
        /// 通过字段名 获取字段的序列号
        /// </summary>
        /// <param name="tableName">表名</param>
        /// <param name="zdName">字段名</param>
        /// <returns>获取-1表示失败</returns>
        public int ZdNameToIndex(string tableName, string zdName)
        {
            try
            {
                string sql = string.Format(MdbSql.SelectAll, tableName);
                DataTable dataTable = aop.sel.Run(sql);
                if (dataTable == null) return -1;
                // The comparison uses string ==, which is case-sensitive and exact, and the first
                // matching column wins.
                for (int i = 0; i < dataTable.Columns.Count; i++)
                {
                    dataTable.Columns[i].ToString();
                    if (dataTable.Columns[i].ToString() == zdName)
                    {
                        // Positions are 1-based. With columns ID, Name and Age, "Name" is found at
                        // i = 1 and 2 is returned. 0 is never returned, and -1 covers both "not
                        // found" and any exception.
                        return i + 1;
                    }
                }
                return -1;
            }
            catch
            {
                return -1;
            }
        }

        /// <summary>
        /// 通过序列号获取指定的字段名 获取失败返回空字符
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        public string IndexToZdName(string tableName, int index)
        {
            try
            {
                string sql = string.Format(MdbSql.SelectAll, tableName);
                DataTable dataTable = aop.sel.Run(sql);
                if (dataTable == null) return "";
                // Converts the 1-based position back to a collection index, so index 2 reads
                // Columns[1]. Index 0, or a value above the column count, throws inside the
                // indexer, and the catch turns that into an empty string.
                return dataTable.Columns[index - 1].ToString();
            }
            catch { return ""; }
        }

        /// <summary>
        /// 添加一个字段
        /// </summary>
        /// <param name="tableName">表名</param>
        /// <param name="zdName">字段名</param>
        /// <param name="zdType">类型</param>
        /// <returns>操作成功或者失败</returns>
        bool AddZD(string tableName, string zdName, ZDType zdType)
        {
            try
            {
                // Each case hands off to a helper with its own SQL template. The helpers already
                // catch their own exceptions, so in practice false from here means either an
                // unmapped type or a failed statement.
                switch (zdType)
                {
                    case ZDType.字节:
                        return AddByte(tableName, zdName);
                    case ZDType.二进制:
                        return AddBinary(tableName, zdName);
                    case ZDType.整型:
                        return AddInt(tableName, zdName);
                    case ZDType.长整型:
                        return AddLongInt(tableName, zdName);
                    case ZDType.单精度:
                        return AddFloat(tableName, zdName);
                    case ZDType.双精度:
                        return AddDouble(tableName, zdName);
                    case ZDType.日期:
                        return AddDataTime(tableName, zdName);
                    case ZDType.自动编号:
                        return AddCounter(tableName, zdName);
                    case ZDType.货币:
                        return AddMoney(tableName, zdName);
                    case ZDType.OLE对象:
                        return AddOle(tableName, zdName);
                    case ZDType.文本:
                        return AddText(tableName, zdName);
                    case ZDType.备注:
                        return AddBeiZhu(tableName, zdName);
                    case ZDType.小数型可设置小数位数:
                        return AddNumeric(tableName, zdName);
                    default:
                        return false;
                }
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 添加一个字段
        /// </summary>
        /// <param name="tableName">表名</param>
        /// <param name="zdName">字段名</param>
        /// <param name="zdType">类型</param>
        /// <param name="weishu">如果字段为文本字串或者小数型的数值 可设置字段长度</param>
        /// <returns>操作成功或者失败</returns>
        bool AddZD(string tableName, string zdName, ZDType zdType, int weishu)
        {
            try
            {
                // weishu becomes the third format argument of the chosen template. Going by the
                // parameter names, it is a length for 文本 and a digit count for 小数型可设置小数位数.
                switch (zdType)
                {
                    case ZDType.文本:
                        return AddText(tableName, zdName, weishu);
                    case ZDType.小数型可设置小数位数:
                        return AddNumeric(tableName, zdName, weishu);
                    default:
                        return false;
                }
            }
            catch
            {
                return false;
            }
        }
        #endregion

        #region 添加各个字段段
        /// <summary>
        /// 短整型
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="zdName"></param>
        /// <returns></returns>
        bool AddByte(string tableName, string zdName)
        {
            try
            {
                // Every Add helper below follows this pattern: argument 0 is the table, argument 1
                // is the field, and any exception from formatting or execution becomes false.
                string sql = string.Format(MdbSql.AddZD_Byte, tableName, zdName);
                RunSQL(sql);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 二进制
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="zdName"></param>
        /// <returns></returns>
        bool AddBinary(string tableName, string zdName)
        {
            try
            {
                // Reached only through the three-argument AddZD with ZDType.二进制.
                string sql = string.Format(MdbSql.AddZD_Binary, tableName, zdName);
                RunSQL(sql);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 整形
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="zdName"></param>
        /// <returns></returns>
        bool AddInt(string tableName, string zdName)
        {
            try
            {
                // Reached for ZDType.整型. GetZdType maps an Int16 column back to this same type.
                string sql = string.Format(MdbSql.AddZD_Int, tableName, zdName);
                RunSQL(sql);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 长整形
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="zdName"></param>
        /// <returns></returns>
        bool AddLongInt(string tableName, string zdName)
        {
            try
            {
                // Reached for ZDType.长整型. GetZdType maps an Int32 column back to this same type.
                string sql = string.Format(MdbSql.AddZD_LongInt, tableName, zdName);
                RunSQL(sql);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 单精度
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="zdName"></param>
        /// <returns></returns>
        bool AddFloat(string tableName, string zdName)
        {
            try
            {
                // Reached for ZDType.单精度. GetZdType maps a Single column back to this same type.
                string sql = string.Format(MdbSql.AddZD_Float, tableName, zdName);
                RunSQL(sql);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 双精度
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="zdName"></param>
        /// <returns></returns>
        bool AddDouble(string tableName, string zdName)
        {
            try
            {
                // Reached for ZDType.双精度. GetZdType maps a Double column back to this same type.
                string sql = string.Format(MdbSql.AddZD_Double, tableName, zdName);
                RunSQL(sql);
                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// 日期
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="zdName"></param>
        /// <returns></returns>
        bool AddDataTime(string tableName, string zdName)
        {
            try
            {
                // Reached for ZDType.日期 through the AddZD_DataTime template. GetZdType maps a
                // DateTime column back to 日期.
                string sql = string.Format(MdbSql.AddZD_DataTime, tableName, zdName);
                RunSQL(sql);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 自动编号
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="zdName"></param>
        /// <returns></returns>
        bool AddCounter(string tableName, string zdName)
        {
            try
            {
                // Reached only through the three-argument AddZD with ZDType.自动编号. The
                // four-argument overload rejects this type.
                string sql = string.Format(MdbSql.AddZD_Counter, tableName, zdName);
                RunSQL(sql);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 货币 可存储2位精度的小数
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="zdName"></param>
        /// <returns></returns>
        bool AddMoney(string tableName, string zdName)
        {
            try
            {
                // Reached for ZDType.货币. GetZdType reports any Decimal column as 货币.
                string sql = string.Format(MdbSql.AddZD_Money, tableName, zdName);
                RunSQL(sql);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// OLE对象
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="zdName"></param>
        /// <returns></returns>
        bool AddOle(string tableName, string zdName)
        {
            try
            {
                // Reached for ZDType.OLE对象. GetZdType maps a byte[] column back to this same type.
                string sql = string.Format(MdbSql.AddZD_Ole, tableName, zdName);
                RunSQL(sql);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 文本字串字段
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="zdName"></param>
        /// <returns></returns>
        bool AddText(string tableName, string zdName)
        {
            try
            {
                // The AddZD_Text template receives only the table and field arguments, so any
                // length comes from the template itself.
                string sql = string.Format(MdbSql.AddZD_Text, tableName, zdName);
                RunSQL(sql);
                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// 文本字串字段
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="zdName"></param>
        /// <param name="ZDsize"></param>
        /// <returns></returns>
        bool AddText(string tableName, string zdName, int ZDsize)
        {
            try
            {
                // ZDsize is passed to the template as argument 2 without any range check. A zero
                // or negative size is sent as written, and a rejection by the database surfaces
                // only as false.
                string sql = string.Format(MdbSql.AddZD_TextSize, tableName, zdName, ZDsize);
                RunSQL(sql);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 添加小数型的字段
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="zdName"></param>
        /// <returns></returns>
        bool AddNumeric(string tableName, string zdName)
        {
            try
            {
                // Used when 小数型可设置小数位数 is requested without weiShu. The AddZD_Numeric template
                // receives only the table and field arguments.
                string sql = string.Format(MdbSql.AddZD_Numeric, tableName, zdName);
                RunSQL(sql);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 添加小数型的字段
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="zdName"></param>
        /// <param name="weiShu"></param>
        /// <returns></returns>
        bool AddNumeric(string tableName, string zdName, int weiShu)
        {
            try
            {
                // weiShu is passed to the template as argument 2 without validation, so the
                // database alone decides whether the value is acceptable.
                string sql = string.Format(MdbSql.AddZD_NumericWeiShu, tableName, zdName, weiShu);
                RunSQL(sql);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 备注类型
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="zdName"></param>
        /// <returns></returns>
        bool AddBeiZhu(string tableName, string zdName)
        {
            try
            {
                // Reached for ZDType.备注 through the AddZD_Memo template.
                string sql = string.Format(MdbSql.AddZD_Memo, tableName, zdName);
                RunSQL(sql);
                return true;
            }
            catch
            {
                return false;
            }
        }
        #endregion
    }
}
