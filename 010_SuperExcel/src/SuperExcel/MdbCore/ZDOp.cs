/*
 * Adds, deletes and inspects fields (columns) of tables in an Access mdb database by building SQL
 * text and handing it to the operation object passed to the constructor. Creation goes through the
 * public CreatZD overloads, which choose one private builder per field type; each builder issues
 * an ALTER TABLE ... ADD COLUMN statement. The lookup methods run SELECT * on the table and read
 * the resulting DataTable's column collection for names, positions and .NET types. Errors are
 * turned into return values (false, -1, an empty string or ZDType.失败) rather than exceptions,
 * except in AllZdName.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace SuperExcel.MdbCore
{
    /// <summary>
	/// mdb字段操作
	/// </summary>
    public class ZDOp : mdbExpBase
    {
        /// <summary>
        /// The MdbOp is handed to the base class; the methods below run their queries through the
        /// inherited aop member and RunSQL method.
        /// </summary>
        public ZDOp(MdbOp aop) : base(aop) { }

        /// <summary>
        /// 新建字段,根据类型新建(不包含设置大小等功能)
        /// </summary>
        /// <param name="tableName">所在数据表</param>
        /// <param name="zdName">字段名</param>
        /// <param name="zdType">字段类型</param>
        public bool CreatZD(string tableName, string zdName, ZDType zdType)
        {
            try
            {
                // Dispatches on the requested type to the matching builder; the result is whatever
                // that builder reports, which is true when its statement ran without throwing.
                if (zdType == ZDType.是否)
                {
                    return CreatYesNoZD(tableName, zdName);
                }
                else if (zdType == ZDType.长整型)
                {
                    return CreatLongZD(tableName, zdName);
                }
                else if (zdType == ZDType.整型)
                {
                    return CreatShortZD(tableName, zdName);
                }
                else if (zdType == ZDType.单精度)
                {
                    return CreatSingleZD(tableName, zdName);
                }
                else if (zdType == ZDType.双精度)
                {
                    return CreatDoubleZD(tableName, zdName);
                }
                else if (zdType == ZDType.文本)
                {
                    // Without a length argument, text fields are created as CHAR(50) and decimal
                    // fields as plain DECIMAL; use the four-argument overload to set those sizes.
                    return CreatTextZD(tableName, zdName);
                }
                else if (zdType == ZDType.日期)
                {
                    return CreatDateZD(tableName, zdName);
                }
                else if (zdType == ZDType.自动编号)
                {
                    return CreatCounterZD(tableName, zdName);
                }
                else if (zdType == ZDType.二进制)
                {
                    return CreatBinaryZD(tableName, zdName);
                }
                else if (zdType == ZDType.货币)
                {
                    return CreatMoneyZD(tableName, zdName);
                }
                else if (zdType == ZDType.OLE对象)
                {
                    return CreatOleZD(tableName, zdName);
                }
                else if (zdType == ZDType.小数型可设置小数位数)
                {
                    return CreatDecimalZD(tableName, zdName);
                }
                else if (zdType == ZDType.备注)
                {
                    return CreatMemoZD(tableName, zdName);
                }
                // Any type without a branch here, such as 字节 or 失败, creates nothing and gives
                // false.
                return false;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 新建字段(包含设置大小等功能)
        /// </summary>
        /// <param name="tableName">所在数据表</param>
        /// <param name="zdName">字段名</param>
        /// <param name="zdType">字段类型</param>
        /// <param name="weiShu">当字段类型为小数(可设置小数位数)时,小数位数;当字段类型为文本时,文本长度</param>
        public bool CreatZD(string tableName, string zdName, ZDType zdType, int weiShu)
        {
            try
            {
                // Only decimal and text use weiShu: 小数型可设置小数位数 with weiShu 2 becomes
                // DECIMAL(18,2), and 文本 with weiShu 100 becomes CHAR(100).
                if (zdType == ZDType.小数型可设置小数位数)
                {
                    return CreatDecimalZD(tableName, zdName, weiShu);
                }
                else if (zdType == ZDType.文本)
                {
                    return CreatTextZD(tableName, zdName, weiShu);
                }
                // Every other type is rejected with false here, even types the three-argument
                // overload can create.
                return false;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 获取字段类型
        /// </summary>
        /// <param name="tableName">表名</param>
        /// <param name="zdName">字段名</param>
        public ZDType GetZdType(string tableName, string zdName)
        {
            ZDType rReturnValue;

            try
            {
                // The type is read from the schema of a full SELECT over the table, so the whole
                // table's rows are fetched just to learn one column's .NET type.
                String strSQL = String.Format("SELECT * FROM {0}", tableName);
                DataTable ds = aop.sel.Run(strSQL);
                // A null table from the query is treated as failure rather than as an empty
                // result.
                if (ds == null)
                {
                    rReturnValue = ZDType.失败;
                }
                else
                {
                    // If the table has no column named zdName, the collection indexer returns null
                    // and reading DataType throws, which the catch below turns into 失败.
                    String strType = ds.Columns[zdName].DataType.Name;
                    // Both sides are lowercased, so the match on the .NET type name ignores case;
                    // Int32 maps to 长整型 and Int16 to 整型.
                    if (strType.ToLower() == ("Byte").ToLower())
                    {
                        rReturnValue = ZDType.字节;
                    }
                    else if (strType.ToLower() == "int32")
                    {
                        rReturnValue = ZDType.长整型;
                    }
                    else if (strType.ToLower() == ("Int16").ToLower())
                    {
                        rReturnValue = ZDType.整型;
                    }
                    else if (strType.ToLower() == ("Single").ToLower())
                    {
                        rReturnValue = ZDType.单精度;
                    }
                    else if (strType.ToLower() == ("Double").ToLower())
                    {
                        rReturnValue = ZDType.双精度;
                    }
                    else if (strType.ToLower() == "string")
                    {
                        rReturnValue = ZDType.文本;
                    }
                    else if (strType.ToLower() == ("DateTime").ToLower())
                    {
                        rReturnValue = ZDType.日期;
                    }
                    else if (strType.ToLower() == ("Decimal").ToLower())
                    {
                        // Decimal columns are reported as 货币; 小数型可设置小数位数 is never returned by this
                        // method.
                        rReturnValue = ZDType.货币;
                    }
                    else if (strType.ToLower() == ("Byte[]").ToLower())
                    {
                        // A byte array column is reported as OLE对象, not as 二进制.
                        rReturnValue = ZDType.OLE对象;
                    }
                    else
                    {
                        // Any .NET type not listed above, for example Boolean, Int64 or Guid, is
                        // reported as 失败, so callers cannot tell an unmapped type from a query
                        // failure.
                        rReturnValue = ZDType.失败;
                    }
                }
            }
            catch
            {
                rReturnValue = ZDType.失败;
            }
            return rReturnValue;
        }

        /// <summary>
        /// 删除字段
        /// </summary>
        /// <param name="tableName">表名</param>
        /// <param name="zdName">字段名</param>
        public bool DelZD(string tableName, string zdName)
        {
            try
            {
                // Table and field names are placed into the statement exactly as passed, so a name
                // that needs brackets must already carry them.
                String strSQL = String.Format("ALTER TABLE {0} DROP COLUMN {1}", tableName, zdName);
                // This goes through aop.RunSQL directly, while the private builders below call the
                // inherited RunSQL; the result is true whenever no exception is thrown.
                aop.RunSQL(strSQL);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 获取所有字段名
        /// </summary>
        /// <param name="tableName">表名</param>
        public List<string> AllZdName(string tableName)
        {
            // Unlike the other lookups there is no try block, so any exception from the query
            // reaches the caller; only a null table is turned into a null return.
            string strSQL = string.Format("SELECT * FROM {0}", tableName);
            System.Data.DataTable dtNew = aop.sel.Run(strSQL);
            if (dtNew == null)
            {
                return null;
            }

            List<string> aNameList = new List<string>();
            // Names are collected in the column order of the query result, taking each column's
            // ToString as its name.
            for (int i = 0; i < dtNew.Columns.Count; i++)
            {
                aNameList.Add(dtNew.Columns[i].ToString());
            }
            return aNameList;
        }

        /// <summary>
        /// 根据字段名获取字段索引号(最前面的索引为1)
        /// </summary>
        /// <param name="tableName">表名</param>
        /// <param name="zdName">字段名</param>
        public int ZdNameToIndex(string tableName, string zdName)
        {
            try
            {
                // Positions are 1-based: for a table whose columns are ID, Name, asking for Name
                // gives 2.
                String strSQL = string.Format("SELECT * FROM {0}", tableName);
                DataTable ds = (DataTable)aop.sel.Run(strSQL);
                if (ds == null)
                {
                    return -1;
                }

                for (int i = 0; i < ds.Columns.Count; i++)
                {
                    ds.Columns[i].ToString();
                    // The comparison is case-sensitive ordinal string equality, so asking for name
                    // in the example above gives -1.
                    if (ds.Columns[i].ToString() == zdName)
                    {
                        return i + 1;
                    }
                }
                // -1 covers a missing column, a null query result and any exception, so callers
                // cannot tell these cases apart.
                return -1;
            }
            catch
            {
                return -1;
            }
        }

        /// <summary>
        /// 根据字段索引获取字段名(最前面的索引为1)
        /// </summary>
        /// <param name="tableName">表名</param>
        /// <param name="index">字段索引(最前面的索引为1)</param>
        public string IndexToZdName(string tableName, int index)
        {
            try
            {
                String strSQL = string.Format("SELECT * FROM {0}", tableName);
                DataTable ds = aop.sel.Run(strSQL);

                if (ds != null)
                {
                    // Converts the 1-based index to the collection's 0-based index; index 1 gives
                    // the first column, and index 0 or one past the column count throws, which the
                    // catch turns into an empty string.
                    return ds.Columns[index - 1].ToString();
                }
                else
                {
                    // An empty string is returned both when the query yields no table and when the
                    // index is out of range.
                    return "";
                }
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// Each private builder follows the same pattern: format an ALTER TABLE ADD COLUMN
        /// statement with an Access SQL type keyword, run it, and return true unless running it
        /// throws.
        /// </summary>
        private bool CreatYesNoZD(string tableName, string zdName)
        {
            try
            {
                // YESNO creates a Boolean-style field; note that GetZdType has no branch for the
                // .NET type such a column reads back as.
                string strSQL = string.Format("ALTER TABLE {0} ADD COLUMN {1} YESNO", tableName, zdName);
                RunSQL(strSQL);
                return true;
            }
            catch
            {
                return false;
            }
        }

        private bool CreatBinaryZD(string tableName, string zdName)
        {
            try
            {
                string strSQL = string.Format("ALTER TABLE {0} ADD COLUMN {1} BINARY", tableName, zdName);
                RunSQL(strSQL);
                return true;
            }
            catch
            {
                return false;
            }
        }

        private bool CreatShortZD(string tableName, string zdName)
        {
            try
            {
                string strSQL = string.Format("ALTER TABLE {0} ADD COLUMN {1} SHORT", tableName, zdName);
                RunSQL(strSQL);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// INTEGER is the long-integer type, which is why the 长整型 request lands here while 整型 uses
        /// SHORT above.
        /// </summary>
        private bool CreatLongZD(string tableName, string zdName)
        {
            try
            {
                string strSQL = string.Format("ALTER TABLE {0} ADD COLUMN {1} INTEGER", tableName, zdName);
                RunSQL(strSQL);
                return true;
            }
            catch
            {
                return false;
            }
        }

        private bool CreatSingleZD(string tableName, string zdName)
        {
            try
            {
                string strSQL = string.Format("ALTER TABLE {0} ADD COLUMN {1} SINGLE", tableName, zdName);
                RunSQL(strSQL);
                return true;
            }
            catch
            {
                return false;
            }
        }

        private bool CreatDoubleZD(string tableName, string zdName)
        {
            try
            {
                string strSQL = string.Format("ALTER TABLE {0} ADD COLUMN {1} DOUBLE", tableName, zdName);
                RunSQL(strSQL);
                return true;
            }
            catch
            {
                return false;
            }
        }

        private bool CreatDateZD(string tableName, string zdName)
        {
            try
            {
                string strSQL = string.Format("ALTER TABLE {0} ADD COLUMN {1} DATETIME", tableName, zdName);
                RunSQL(strSQL);
                return true;
            }
            catch
            {
                return false;
            }
        }

        private bool CreatCounterZD(string tableName, string zdName)
        {
            try
            {
                // COUNTER adds an auto-numbering field, matching ZDType.自动编号.
                string strSQL = string.Format("ALTER TABLE {0} ADD COLUMN {1} COUNTER", tableName, zdName);
                RunSQL(strSQL);
                return true;
            }
            catch
            {
                return false;
            }
        }

        private bool CreatMoneyZD(string tableName, string zdName)
        {
            try
            {
                string strSQL = string.Format("ALTER TABLE {0} ADD COLUMN {1} MONEY", tableName, zdName);
                RunSQL(strSQL);
                return true;
            }
            catch
            {
                return false;
            }
        }

        private bool CreatOleZD(string tableName, string zdName)
        {
            try
            {
                string strSQL = string.Format("ALTER TABLE {0} ADD COLUMN {1} OLEOBJECT", tableName, zdName);
                RunSQL(strSQL);
                return true;
            }
            catch
            {
                return false;
            }
        }

        private bool CreatTextZD(string tableName, string zdName)
        {
            try
            {
                // The default text length is fixed at 50 characters; the overload below takes the
                // length from the caller.
                string strSQL = string.Format("ALTER TABLE {0} ADD COLUMN {1} CHAR(50)", tableName, zdName);
                RunSQL(strSQL);
                return true;
            }
            catch
            {
                return false;
            }
        }

        private bool CreatTextZD(string tableName, string zdName, int length)
        {
            try
            {
                // The length is inserted as given, so CreatZD with 文本 and weiShu 255 produces
                // CHAR(255); the database decides whether the value is acceptable.
                string strSQL = string.Format("ALTER TABLE {0} ADD COLUMN {1} CHAR({2})", tableName, zdName, length);
                RunSQL(strSQL);
                return true;
            }
            catch
            {
                return false;
            }
        }

        private bool CreatDecimalZD(string tableName, string zdName)
        {
            try
            {
                // DECIMAL is sent without precision or scale, leaving both to the database's
                // defaults.
                string strSQL = string.Format("ALTER TABLE {0} ADD COLUMN {1} DECIMAL", tableName, zdName);
                RunSQL(strSQL);
                return true;
            }
            catch
            {
                return false;
            }
        }

        private bool CreatDecimalZD(string tableName, string zdName, int weiShu)
        {
            try
            {
                // Precision is fixed at 18 and weiShu becomes the scale: weiShu 4 yields
                // DECIMAL(18,4), allowing 14 digits before the decimal point and 4 after.
                string strSQL = string.Format("ALTER TABLE {0} ADD COLUMN {1} DECIMAL(18,{2})", tableName, zdName, weiShu);
                RunSQL(strSQL);
                return true;
            }
            catch
            {
                return false;
            }
        }

        private bool CreatMemoZD(string tableName, string zdName)
        {
            try
            {
                // MEMO creates a long-text field; GetZdType has no separate type for it and
                // reports it by the .NET type of the column that SELECT * returns.
                string strSQL = string.Format("ALTER TABLE {0} ADD COLUMN {1} MEMO", tableName, zdName);
                RunSQL(strSQL);
                return true;
            }
            catch
            {
                return false;
            }
        }
    }
}
