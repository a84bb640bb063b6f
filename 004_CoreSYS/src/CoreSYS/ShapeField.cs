using System.Collections.Generic;

namespace CoreSYS
{
    public class ShapeField
    {
        public string 中文名称;
        public string 字段名称;
        public int 长度;
        public ShapeFieldType 类型;
    }

    public partial class shpTable
    {
        public string 表中文名称;
        public string 表名;
        public List<ShapeField> 字段列表;
        public static shpTable 发包方;

        /// <summary>
        /// 表名 is derived from the pinyin initials of the Chinese table name, so renaming the table
        /// also changes its short name.
        /// </summary>
        public shpTable(string 表中文名称, List<ShapeField> 字段列表)
        {
            this.表中文名称 = 表中文名称;
            this.表名 = NPinyin.Pinyin.GetInitials(this.表中文名称);
            this.字段列表 = 字段列表;
        }

        public shpTable(string 表中文名称, string script)
        {
            InitFromScript(this);
        }

        static shpTable()
        {
            发包方 = new shpTable("DB_发包方表",
"{<中文名称\uE103发包方名称>		<字段名称\uE103FBFMC>		<长度\uE103200>		<类型\uE103TEXT>}" +
"{<中文名称\uE103地域代码>		<字段名称\uE103DYDM>		<长度\uE103200>		<类型\uE103TEXT>}");
        }
    }
}
