using System.Data.OleDb;

namespace SuperExcel.MdbCore
{
    //用于适应各种数据库的接口
    //这是一个纯虚类,不允许实例，只允许继承。
    public abstract class Dbase
    {
        //获取表名
        abstract public string[] GetTableNames();

        //获取字段字集
        abstract public string[] GetTableZD(string table);
    }
}
