/*
 * Describes shapefile attribute tables as a Chinese table name, a short table name taken from the
 * pinyin initials of that name, and a list of typed fields. A table can be built from a ready
 * field list or parsed from a text script, as the static 发包方 table is.
 */
using System.Collections.Generic;

namespace CoreSYS
{
    /// <summary>
    /// SHP 属性字段类型
    /// </summary>
    public enum ShapeFieldType
    {
        TEXT,
        INT,
        DOUBLE,
        DATE,
    }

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

        public shpTable(string 表中文名称, List<ShapeField> 字段列表)
        {
            this.表中文名称 = 表中文名称;
            this.表名 = NPinyin.Pinyin.GetInitials(this.表中文名称);
            this.字段列表 = 字段列表;
        }

        public shpTable(string 表中文名称, string script)
        {
            InitFromScript(表中文名称, script);
        }

        /// <summary>
        /// 脚本每个 {…} 为一个字段，其中 &lt;名称\uE103值&gt; 给出 中文名称、字段名称、长度、类型
        /// </summary>
        private void InitFromScript(string 表中文名称, string script)
        {
            this.表中文名称 = 表中文名称;
            this.表名 = NPinyin.Pinyin.GetInitials(表中文名称);
            this.字段列表 = new List<ShapeField>();
            foreach (string body in script.Split('{'))
            {
                // Skips pieces with no closing brace, such as the empty text before the first '{'.
                if (body.IndexOf('}') < 0) continue;
                ShapeField field = new ShapeField();
                foreach (string item in body.Substring(0, body.IndexOf('}')).Split('<'))
                {
                    // Text after '>' is dropped, so tabs between items are ignored. Items that do
                    // not split into exactly two parts on the separator are skipped.
                    string[] kv = item.Split('>')[0].Split('\uE103');
                    if (kv.Length != 2) continue;
                    if (kv[0] == "中文名称") field.中文名称 = kv[1];
                    else if (kv[0] == "字段名称") field.字段名称 = kv[1];
                    else if (kv[0] == "长度") int.TryParse(kv[1], out field.长度);
                    else if (kv[0] == "类型") System.Enum.TryParse(kv[1], out field.类型);
                }
                this.字段列表.Add(field);
            }
        }

        static shpTable()
        {
            // Parsing this script gives two TEXT fields of length 200, FBFMC and DYDM.
            发包方 = new shpTable("DB_发包方表",
"{<中文名称\uE103发包方名称>		<字段名称\uE103FBFMC>		<长度\uE103200>		<类型\uE103TEXT>}" +
"{<中文名称\uE103地域代码>		<字段名称\uE103DYDM>		<长度\uE103200>		<类型\uE103TEXT>}");
        }
    }
}
