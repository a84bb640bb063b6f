/*
 * Holds a cell's position as public fields in a remotable object, and adds static helpers that
 * cast object arguments to Sheet or CellPar and forward the call.
 */
using SuperExcel.NOPI.Excel; 
using System; 

namespace Sky.Script
{
  public class 单元格位置 : MarshalByRefObject 
  {
    public string 工作表_名称;
    public int 工作表_序号;
    public string 列名;
    public int 列号;
    public int 行号;
    public int 合并列数;
    public int 合并行数;

    /// <summary>
    /// A null lease means remoting never expires this object, so it lives as long as its
    /// application domain.
    /// </summary>
    public override object InitializeLifetimeService()
    {
      return (object) null;
    }

    public bool 是否合并
    {
      get
      {
        // The result is true unless both counts equal 1; for example, 1 and 2 give true, while 1
        // and 1 give false.
        if (this.合并列数 == 1)
          return this.合并行数 != 1;
        return true;
      }
    }

    public override string ToString()
    {
      // The format string comes from the resource table and receives 工作表_名称, 列名 and 行号 as
      // arguments 0 to 2.
      return string.Format(Resources2.StringTable.GetString2(19428), (object) this.工作表_名称, (object) this.列名, (object) this.行号);
    }

    /// <summary>
    /// If _this is not a Sheet, or value is not a string, the cast throws.
    /// </summary>
    internal static int ColumnNameToNumber(object _this, object value)
    {
      return ((Sheet) _this).NameToNum((string) value);
    }

    internal static object NumberToColumnName(object _this, int value)
    {
      return (object) ((Sheet) _this).NumToName(value);
    }

    internal static object GetCellParXValue(object _this)
    {
      return (object) ((CellPar) _this).xABC;
    }

    internal static object FormatString(object format, object arg0, object arg1, object arg2)
    {
      return (object) string.Format((string) format, arg0, arg1, arg2);
    }
  }
}
