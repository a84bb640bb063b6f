/*
 * Builds DELETE statements from a table name and an optional condition, runs them through the
 * inherited aop, and returns what its RunSQL returns.
 */
using System.Linq;
using System.Data.OleDb;
using System.Windows.Forms;

namespace SuperExcel.MdbCore
{
   public class DelOp:mdbExpBase
    {

       public DelOp(MdbOp aop):base(aop) { }

       /// <summary>
       /// 删除数据
       /// </summary>
       /// <param name="tableName">表名</param>
       /// <param name="where">条件</param>
       /// <returns></returns>
       public int Run(string tableName, string where)
       {

           // The where text is appended verbatim after the keyword, so it must be a complete
           // condition without its own WHERE.
           string sql = "delete from " + tableName+" where "+where;

           return aop.RunSQL(sql);
       }
       /// <summary>
       /// 删除表的所有记录
       /// </summary>
       /// <param name="tableName"></param>
       /// <returns></returns>
       public int DelAll(string tableName)
       {

           // With no condition, every row in the table is removed.
           return aop.RunSQL("delete from " + tableName);
       }





    }
}
