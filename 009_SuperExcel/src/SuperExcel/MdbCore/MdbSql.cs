namespace SuperExcel.MdbCore
{
    /// <summary>
    /// 字段类型
    /// </summary>
    public enum ZDType
    {
        /// <summary>
        /// There are no explicit numbers, so the order sets the values. 失败 is 0, which is also
        /// default(ZDType).
        /// </summary>
        失败,
        字节,
        二进制,
        是否,
        整型,
        长整型,
        单精度,
        双精度,
        日期,
        自动编号,
        货币,
        OLE对象,
        文本,
        备注,
        小数型可设置小数位数,
    }

    /// <summary>
    /// MDB的SQL语句模板({0}表名,{1}字段名,{2}长度或小数位数)
    /// </summary>
    public static class MdbSql
    {
        /// <summary>
        /// {0} and {1} are inserted as given; a name with spaces or a reserved word needs brackets
        /// from the caller.
        /// </summary>
        public const string SelectAll = "SELECT * FROM {0}";
        public const string DelLie = "ALTER TABLE {0} DROP COLUMN {1}";
        public const string AddZD_Byte = "ALTER TABLE {0} ADD COLUMN {1} BYTE";
        public const string AddZD_Binary = "ALTER TABLE {0} ADD COLUMN {1} BINARY";
        /// <summary>
        /// In Jet SQL, SHORT is a 16-bit integer and INTEGER a 32-bit one, matching 整型 and 长整型.
        /// </summary>
        public const string AddZD_Int = "ALTER TABLE {0} ADD COLUMN {1} SHORT";
        public const string AddZD_LongInt = "ALTER TABLE {0} ADD COLUMN {1} INTEGER";
        public const string AddZD_Float = "ALTER TABLE {0} ADD COLUMN {1} SINGLE";
        public const string AddZD_Double = "ALTER TABLE {0} ADD COLUMN {1} DOUBLE";
        public const string AddZD_DataTime = "ALTER TABLE {0} ADD COLUMN {1} DATETIME";
        public const string AddZD_Counter = "ALTER TABLE {0} ADD COLUMN {1} COUNTER";
        public const string AddZD_Money = "ALTER TABLE {0} ADD COLUMN {1} MONEY";
        public const string AddZD_Ole = "ALTER TABLE {0} ADD COLUMN {1} OLEOBJECT";
        /// <summary>
        /// The width is fixed at 50; AddZD_TextSize takes the width as {2}.
        /// </summary>
        public const string AddZD_Text = "ALTER TABLE {0} ADD COLUMN {1} CHAR(50)";
        public const string AddZD_TextSize = "ALTER TABLE {0} ADD COLUMN {1} CHAR({2})";
        public const string AddZD_Numeric = "ALTER TABLE {0} ADD COLUMN {1} DECIMAL";
        /// <summary>
        /// Precision is fixed at 18, so {2}, the scale, can be 0 to 18.
        /// </summary>
        public const string AddZD_NumericWeiShu = "ALTER TABLE {0} ADD COLUMN {1} DECIMAL(18,{2})";
        public const string AddZD_Memo = "ALTER TABLE {0} ADD COLUMN {1} MEMO";
    }
}
