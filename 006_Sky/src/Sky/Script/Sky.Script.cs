using System;
using System.Drawing;
using SuperExcel.ExcelCore;

namespace Sky.Script
{
    /// <summary>
    /// This class is a script-facing wrapper. Each operation has four overloads, pairing a sheet
    /// index or sheet name with a column number or column letters. All of them build a cell
    /// parameter and call the library.
    /// </summary>
    public class CellCn
    {
        /// <summary>
        /// Every method goes through this workbook handle's cell accessor. It is never assigned in
        /// this class, so it must be set before any script calls a method here.
        /// </summary>
        private NxOp xls;
        #region 填充

        /// <summary>
        /// 【写内容】单元格填充。
        /// 向 sheet工作表 Column列标 Row行号 处 写 value 。
        /// 注意：你可以将工作表名称用作 sheet 参数。
        /// 示例： excel.写(0,"B",10,258);
        /// excel.写("页面",2,30,123);
        /// 
        /// </summary>
        public bool 写(int sheet, string Column, int Row, Object value)
        {
            // A null value is written as an empty string rather than passed to SetValue. Writing
            // null therefore clears the cell's text instead of failing.
            if (value == null)
            {
                value = "";
            }

            // The span is 1 by 1, so a write always targets exactly one cell, even if that cell is
            // part of a merged range.
            SheetCellPar cell = new SheetCellPar(sheet, Column, Row, 1, 1);
            CellObj codeCell = xls.cell.GetCell(cell);
            if (codeCell == null)
            {
                // False means the library found no cell for this sheet and position, and nothing
                // was written.
                return false;
            }
            codeCell.SetValue(value);
            return true;
        }/// <summary>
        /// 【写内容】单元格填充。
        /// 向 sheet工作表 Column列 Row行 处 写 value 。
        /// 注意：你可以将工作表名称用作 sheet 参数。
        /// 示例： excel.写(0,2,10,258);
        /// excel.写("页面",2,30,123);
        /// 
        /// </summary>
        public bool 写(int sheet, int Column, int Row, Object value)
        {

            if (value == null)
            {
                value = "";
            }
            SheetCellPar cell = new SheetCellPar(sheet, Column, Row, 1, 1);
            CellObj codeCell = xls.cell.GetCell(cell);
            if (codeCell == null)
            {
                return false;
            }
            codeCell.SetValue(value);
            return true;
        }
        /// <summary>
        /// 写内容 单元格填充。
        /// 向 sheet工作表 Column列标 Row行号 处 写 value 。
        /// 注意：你可以将工作表名称用作 sheet 参数。
        /// 示例： excel.写(0,"B",10,258);
        /// excel.写("页面",2,30,123);
        /// 
        /// </summary>
        public bool 写(string sheet, string Column, int Row, Object value)
        {

            if (value == null)
            {
                value = "";
            }
            SheetCellPar cell = new SheetCellPar(sheet, Column, Row, 1, 1);
            CellObj codeCell = xls.cell.GetCell(cell);
            if (codeCell == null)
            {
                return false;
            }
            codeCell.SetValue(value);
            return true;
        }
        /// <summary>
        /// 写内容  单元格填充。
        /// 向 sheet工作表 Column列 Row行 处 写 value 。
        /// 注意：你可以将工作表名称用作 sheet 参数。
        /// 示例： excel.写(0,2,10,258);
        /// excel.写("页面",2,30,123);
        /// 
        /// </summary>
        public bool 写(string sheet, int Column, int Row, Object value)
        {



            if (value == null)
            {
                value = "";
            }
            SheetCellPar cell = new SheetCellPar(sheet, Column, Row, 1, 1);
            CellObj codeCell = xls.cell.GetCell(cell);
            if (codeCell == null)
            {
                return false;
            }
            codeCell.SetValue(value);
            return true;
        }

        /// <summary>
        /// 【取内容】读出 sheet工作表 Column列标 Row行号处 的值。
        /// 注意：你可以将工作表名称用作 sheet 参数。
        /// 示例：object str = excel.读(0,"B",10);
        /// string str = excel.读("页面","B",10);  字符串输出
        /// 
        /// </summary>
        public string 读(string sheet, string Column, int Row)
        {
            SheetCellPar cell = new SheetCellPar(sheet, Column, Row, 1, 1);
            CellObj codeCell = xls.cell.GetCell(cell);
            if (codeCell == null)
            {
                return null;
            }
            // The stored value is cast straight to string. A missing cell gives null instead, so
            // callers must check for null before using the text.
            return codeCell.Value;
        }

        /// <summary>
        /// 【取内容】读出 sheet工作表 Column列标 Row行号 处 的值。
        /// 注意：你可以将工作表名称用作 sheet 参数。
        /// 示例：object str = excel.读(0,"B",10);
        /// string str = excel.读("页面","B",10);  字符串输出
        /// </summary>
        public string 读(string sheet, int Column, int Row)
        {
            SheetCellPar cell = new SheetCellPar(sheet, Column, Row, 1, 1);
            CellObj codeCell = xls.cell.GetCell(cell);
            if (codeCell == null)
            {
                return null;
            }
            return codeCell.Value;
        }
        /// <summary>
        /// 【取内容】读出 sheet工作表 Column列标 Row行号处 的值。
        /// 注意：你可以将工作表名称用作 sheet 参数。
        /// 示例：object str = excel.读(0,"B",10);
        /// string str = excel.读("页面","B",10);  字符串输出
        /// 
        /// </summary>
        public string 读(int sheet, string Column, int Row)
        {
            SheetCellPar cell = new SheetCellPar(sheet, Column, Row, 1, 1);
            CellObj codeCell = xls.cell.GetCell(cell);
            if (codeCell == null)
            {
                return null;
            }
            return codeCell.Value;
        }
        /// <summary>
        /// 【取内容】读出 sheet工作表 Column列 Row行号 处 的值。
        /// 注意：你可以将工作表名称用作 sheet 参数。
        /// 示例：object str = excel.读(0,"B",10);
        /// string str = excel.读("页面","B",10);  字符串输出
        /// </summary>
        public string 读(int sheet, int Column, int Row)
        {
            SheetCellPar cell = new SheetCellPar(sheet, Column, Row, 1, 1);
            CellObj codeCell = xls.cell.GetCell(cell);
            if (codeCell == null)
            {
                return null;
            }
            // Unlike the other read overloads, this one returns Value without an explicit cast.
            // The same null-on-missing rule applies.
            return codeCell.Value;
        }
        #endregion

        #region 替换属性
        /// <summary>
        /// 替换 工作表 Column列标 Row行号处 的codeValue 为 newValue
        /// </summary>
        public bool 替换(int sheet, string Column, int Row, Object codeValue, Object newValue)
        {

            // Nulls become empty strings here so that the ToString calls below cannot throw. A
            // null search value then searches for the empty string.
            if (codeValue == null)
            {
                codeValue = "";
            }
            if (newValue == null)
            {
                newValue = "";
            }
            SheetCellPar cell = new SheetCellPar(sheet, Column, Row, 1, 1);
            CellObj codeCell = xls.cell.GetCell(cell);
            if (codeCell == null)
            {
                return false;
            }
            // Both values are passed as strings, and null has already been turned into an empty
            // string. The third argument is always an empty string in every replace overload. A
            // missing cell returns false, and nothing is replaced.
            codeCell.ReplaceRich(codeValue.ToString(), newValue.ToString(), "");
            return true;
        }
        /// <summary>
        /// 替换 工作表 Column列 Row行 处的codeValue 为 newValue
        /// </summary>
        public bool 替换(int sheet, int Column, int Row, Object codeValue, Object newValue)
        {

            if (codeValue == null)
            {
                codeValue = "";
            }
            if (newValue == null)
            {
                newValue = "";
            }
            SheetCellPar cell = new SheetCellPar(sheet, Column, Row, 1, 1);
            CellObj codeCell = xls.cell.GetCell(cell);
            if (codeCell == null)
            {
                return false;
            }
            codeCell.ReplaceRich(codeValue.ToString(), newValue.ToString(), "");
            return true;
        }

        /// <summary>
        /// 替换 工作表 Column列标 Row行号处 的codeValue 为 newValue
        /// </summary>
        public bool 替换(string sheet, string Column, int Row, Object codeValue, Object newValue)
        {

            if (codeValue == null)
            {
                codeValue = "";
            }
            if (newValue == null)
            {
                newValue = "";
            }
            SheetCellPar cell = new SheetCellPar(sheet, Column, Row, 1, 1);
            CellObj codeCell = xls.cell.GetCell(cell);
            if (codeCell == null)
            {
                return false;
            }
            codeCell.ReplaceRich(codeValue.ToString(), newValue.ToString(), "");
            return true;
        }
        /// <summary>
        /// 替换 工作表 Column列 Row行 处的codeValue 为 newValue
        /// </summary>
        public bool 替换(string sheet, int Column, int Row, Object codeValue, Object newValue)
        {


            if (codeValue == null)
            {
                codeValue = "";
            }
            if (newValue == null)
            {
                newValue = "";
            }

            SheetCellPar cell = new SheetCellPar(sheet, Column, Row, 1, 1);
            CellObj codeCell = xls.cell.GetCell(cell);
            if (codeCell == null)
            {
                return false;
            }
            codeCell.ReplaceRich(codeValue.ToString(), newValue.ToString(), "");
            return true;
        }
        #endregion

        #region 合并取消合并
        /// <summary>
        /// 【合并单元格】工作表 Column列标 Row行号 处 合并 ColumnMergerNumber项 RowMergerNumber列
        /// 注意：
        /// 你可以将工作表名称用作 sheet 参数。
        /// 返回值：  
        /// 0为合并成功，        不为0为失败  
        /// 其他返回值请参考 状态头文件。
        /// 示例： excel.合并(0,"B",10,1,1);
        /// excel.合并("页面","B",10,2,1);
        /// 
        /// </summary>
        public int 合并(int sheet, string Column, int Row, int ColumnMergerNumber, int RowMergerNumber)
        {
            // The last two arguments are the merge span in columns and rows, counted from the
            // given cell. For example, ("B", 10, 2, 1) starts the span at B10. The int from the
            // library is returned unchanged, and 0 means success.
            SheetCellPar cell = new SheetCellPar(sheet, Column, Row, ColumnMergerNumber, RowMergerNumber);
            return xls.cell.MergerCell(cell);
        }
        /// <summary>
        /// 【合并单元格】工作表 Column列 Row行 处 合并 ColumnMergerNumber项 RowMergerNumber列
        /// 注意：
        /// 你可以将工作表名称用作 sheet 参数。
        /// 返回值：  
        /// 0为合并成功，        不为0为失败  
        /// 其他返回值请参考 状态头文件。
        /// 示例： excel.合并(0,2,10,1,1);
        /// excel.合并("页面",2,10,2,1);
        /// 
        /// </summary>
        public int 合并(int sheet, int Column, int Row, int ColumnMergerNumber, int RowMergerNumber)
        {
            SheetCellPar cell = new SheetCellPar(sheet, Column, Row, ColumnMergerNumber, RowMergerNumber);
            return xls.cell.MergerCell(cell);
        }
        /// <summary>
        /// 【合并单元格-名称工作表】工作表 Column列标 Row行号 处 合并 ColumnMergerNumber项 RowMergerNumber列
        /// 注意：
        /// 你可以将工作表名称用作 sheet 参数。
        /// 返回值：  
        /// 0为合并成功，        不为0为失败  
        /// 其他返回值请参考 状态头文件。
        /// 示例： excel.合并(0,"B",10,1,1);
        /// excel.合并("页面","B",10,2,1);
        /// 
        /// </summary>
        public int 合并(string sheet, string Column, int Row, int ColumnMergerNumber, int RowMergerNumber)
        {
            SheetCellPar cell = new SheetCellPar(sheet, Column, Row, ColumnMergerNumber, RowMergerNumber);
            return xls.cell.MergerCell(cell);
        }
        /// <summary>
        /// 【合并单元格-名称工作表】工作表 Column列 Row行 处 合并 ColumnMergerNumber项 RowMergerNumber列
        /// 注意：
        /// 你可以将工作表名称用作 sheet 参数。
        /// 返回值：  
        /// 0为合并成功，        不为0为失败  
        /// 其他返回值请参考 状态头文件。
        /// 示例： excel.合并(0,2,10,1,1);
        /// excel.合并("页面",2,10,2,1);
        /// 
        /// </summary>
        public int 合并(string sheet, int Column, int Row, int ColumnMergerNumber, int RowMergerNumber)
        {
            SheetCellPar cell = new SheetCellPar(sheet, Column, Row, ColumnMergerNumber, RowMergerNumber);
            return xls.cell.MergerCell(cell);
        }
        /// <summary>
        /// 【取消合并单元格】工作表 Column列标 Row行号 处 是否能取消合并 
        /// 注意：
        /// 你可以将工作表名称用作 sheet 参数。
        /// 返回值：  
        /// true为能取消合并，        false为不能取消合并  
        /// 示例： excel.取消合并(0,"B",10);
        /// excel.取消合并("页面","B",10);
        /// 
        /// </summary>
        public bool 取消合并(int sheet, string Column, int Row)
        {
            SheetCellPar cell = new SheetCellPar(sheet, Column, Row, 1, 1);
            // This overload only asks the library whether the single cell can be merged and
            // returns that answer. Nothing in the sheet is changed, so calling it never splits an
            // existing merge.
            return xls.cell.CanMergerCell(cell);
        }
        /// <summary>
        /// 【取消合并单元格】工作表 Column列 Row行 处 是否能取消合并 
        /// 注意：
        /// 你可以将工作表名称用作 sheet 参数。
        /// 返回值：  
        /// true为能取消合并，        false为不能取消合并  
        /// 示例： excel.取消合并(0,2,10);
        /// excel.取消合并("页面",2,10);
        /// 
        /// </summary>
        public bool 取消合并(int sheet, int Column, int Row)
        {
            SheetCellPar cell = new SheetCellPar(sheet, Column, Row, 1, 1);
            return xls.cell.CanMergerCell(cell);
        }
        /// <summary>
        /// 【取消合并单元格-名称工作表】工作表 Column列标 Row行号 处 是否能取消合并 
        /// 注意：
        /// 你可以将工作表名称用作 sheet 参数。
        /// 返回值：  
        /// true为能取消合并，        false为不能取消合并  
        /// 示例： excel.取消合并(0,"B",10);
        /// excel.取消合并("页面","B",10);
        /// 
        /// </summary>
        public bool 取消合并(string sheet, string Column, int Row)
        {
            SheetCellPar cell = new SheetCellPar(sheet, Column, Row, 1, 1);
            return xls.cell.CanMergerCell(cell);
        }
        /// <summary>
        /// 【取消合并单元格-名称工作表】工作表 Column列 Row行 处 是否能取消合并 
        /// 注意：
        /// 你可以将工作表名称用作 sheet 参数。
        /// 返回值：  
        /// true为能取消合并，        false为不能取消合并  
        /// 示例： excel.取消合并(0,2,10);
        /// excel.取消合并("页面",2,10);
        /// 
        /// </summary>
        public bool 取消合并(string sheet, int Column, int Row)
        {
            SheetCellPar cell = new SheetCellPar(sheet, Column, Row, 1, 1);
            return xls.cell.CanMergerCell(cell);
        }
        #endregion

        #region 复制单元格
        /// <summary>
        /// 将codeSheet工作表 Column列标 Row行号 处的数据 复制到 newSheet工作表 Column列标 Row行号
        /// 注意：
        /// 你可以将工作表名称用作 sheet 参数。
        /// 返回值：  
        /// true为能复制，        false为不能复制  
        /// 示例： excel.复制(0,"B",10,2,"K",20);
        /// excel.复制("页面","B",10,"页面","C",3);
        /// 
        /// </summary>
        public bool 复制(int codeSheet, string codeColumn, int codeRow, int newSheet, string newColumn, int newRow)
        {
            // Only the source cell is looked up. The target position is passed to Copy without a
            // lookup here, so the true result only confirms that the source was found.
            SheetCellPar cell = new SheetCellPar(codeSheet, codeColumn, codeRow, 1, 1);
            CellObj codeCell = xls.cell.GetCell(cell);
            if (codeCell == null)
            {
                return false;
            }
            SheetCellPar newCell = new SheetCellPar(newSheet, newColumn, newRow, 1, 1);
            // The copy goes from the source cell to the target position, which may be on another
            // sheet. Any failure on the target side is left to the library.
            codeCell.Copy(newCell);
            return true;
        }
        /// <summary>
        /// 将codeSheet工作表 Column列 Row行号 处的数据 复制到 newSheet工作表 Column列 Row行号
        /// 注意：
        /// 你可以将工作表名称用作 sheet 参数。
        /// 返回值：  
        /// true为能复制，        false为不能复制  
        /// 示例： excel.复制(0,2,10,2,2,20);
        /// excel.复制("页面",5,10,"页面",2,3);
        /// 
        /// </summary>
        public bool 复制(int codeSheet, int codeColumn, int codeRow, int newSheet, int newColumn, int newRow)
        {

            SheetCellPar cell = new SheetCellPar(codeSheet, codeColumn, codeRow, 1, 1);
            CellObj codeCell = xls.cell.GetCell(cell);
            if (codeCell == null)
            {
                return false;
            }
            SheetCellPar newCell = new SheetCellPar(newSheet, newColumn, newRow, 1, 1);
            codeCell.Copy(newCell);
            return true;
        }
        /// <summary>
        /// 将codeSheet工作表 Column列标 Row行号 处的数据 复制到 newSheet工作表 Column列标 Row行号
        /// 注意：
        /// 你可以将工作表名称用作 sheet 参数。
        /// 返回值：  
        /// true为能复制，        false为不能复制  
        /// 示例： excel.复制(0,"B",10,2,"K",20);
        /// excel.复制("页面","B",10,"页面","C",3);
        /// 
        /// </summary>
        public bool 复制(string codeSheet, string codeColumn, int codeRow, string newSheet, string newColumn, int newRow)
        {
            SheetCellPar cell = new SheetCellPar(codeSheet, codeColumn, codeRow, 1, 1);
            CellObj codeCell = xls.cell.GetCell(cell);
            if (codeCell == null)
            {
                return false;
            }
            SheetCellPar newCell = new SheetCellPar(newSheet, newColumn, newRow, 1, 1);
            codeCell.Copy(newCell);
            return true;
        }
        /// <summary>
        /// 将codeSheet工作表 Column列 Row行号 处的数据 复制到 newSheet工作表 Column列 Row行号
        /// 注意：
        /// 你可以将工作表名称用作 sheet 参数。
        /// 返回值：  
        /// true为能复制，        false为不能复制  
        /// 示例： excel.复制(0,2,10,2,2,20);
        /// excel.复制("页面",5,10,"页面",2,3);
        /// 
        /// </summary>
        public bool 复制(string codeSheet, int codeColumn, int codeRow, string newSheet, int newColumn, int newRow)
        {
            SheetCellPar cell = new SheetCellPar(codeSheet, codeColumn, codeRow, 1, 1);
            CellObj codeCell = xls.cell.GetCell(cell);
            if (codeCell == null)
            {
                return false;
            }
            SheetCellPar newCell = new SheetCellPar(newSheet, newColumn, newRow, 1, 1);
            codeCell.Copy(newCell);
            return true;
        }
        #endregion

        #region 自动行高列宽
        /// <summary>
        /// 自适应调整高度
        /// 注意：你可以将工作表名称用作 sheet 参数。
        /// 示例： excel.自动行高(1,"A",5,5,true);
        /// excel.自动行高("页面","B",6);
        /// 
        /// </summary>
        public bool 自动行高(int sheet, int Column, int Row, double Offset = 0.0, bool isForcibly = false)
        {

            // The cell lookup must succeed before auto-sizing. When it does not, the method
            // returns false and the row height is left as it is.
            SheetCellPar codeCell = new SheetCellPar(sheet, Column, Row, 1, 1);
            CellObj codePars = xls.cell.GetCell(codeCell);
            if (codePars == null)
            {
                return false;
            }
            // Offset and isForcibly are passed to the library unchanged. Their defaults of 0.0 and
            // false let scripts call with only the sheet, column and row.
            codePars.SetAutoHeight(Offset, isForcibly);
            return true;
        }

        /// <summary>
        /// 自适应调整高度
        /// 注意：你可以将工作表名称用作 sheet 参数。
        /// 示例： excel.自动行高(1,"A",5,5,true);
        /// excel.自动行高("页面","B",6);
        /// 
        /// </summary>
        public bool 自动行高(int sheet, string Column, int Row, double Offset = 0.0, bool isForcibly = false)
        {
            SheetCellPar codeCell = new SheetCellPar(sheet, Column, Row, 1, 1);
            CellObj codePars = xls.cell.GetCell(codeCell);
            if (codePars == null)
            {
                return false;
            }
            codePars.SetAutoHeight(Offset, isForcibly);
            return true;
        }
        /// <summary>
        /// 自适应调整高度
        /// 注意：你可以将工作表名称用作 sheet 参数。
        /// 示例： excel.自动行高(1,"A",5,5,true);
        /// excel.自动行高("页面","B",6);
        /// 
        /// </summary>
        public bool 自动行高(string sheet, int Column, int Row, double Offset = 0.0, bool isForcibly = false)
        {
            SheetCellPar codeCell = new SheetCellPar(sheet, Column, Row, 1, 1);
            CellObj codePars = xls.cell.GetCell(codeCell);
            if (codePars == null)
            {
                return false;
            }
            codePars.SetAutoHeight(Offset, isForcibly);
            return true;
        }
        /// <summary>
        /// 自适应调整高度
        /// 注意：你可以将工作表名称用作 sheet 参数。
        /// 示例： excel.自动行高(1,"A",5,5,true);
        /// excel.自动行高("页面","B",6);
        /// 
        /// </summary>
        public bool 自动行高(string sheet, string Column, int Row, double Offset = 0.0, bool isForcibly = false)
        {
            SheetCellPar codeCell = new SheetCellPar(sheet, Column, Row, 1, 1);
            CellObj codePars = xls.cell.GetCell(codeCell);
            if (codePars == null)
            {
                return false;
            }
            codePars.SetAutoHeight(Offset, isForcibly);
            return true;
        }

        /// <summary>
        /// 自适应调整宽度
        /// 注意：你可以将工作表名称用作 sheet 参数。
        /// 示例： excel.自动列宽(1,"A",5);
        /// excel.自动列宽("页面","B",6);
        /// 
        /// </summary>
        public bool 自动列宽(int sheet, int Column, int Row, double Offset = 0.0, bool isForcibly = false)
        {
            SheetCellPar codeCell = new SheetCellPar(sheet, Column, Row, 1, 1);
            CellObj codePars = xls.cell.GetCell(codeCell);
            if (codePars == null)
            {
                return false;
            }
            // Auto width follows the same lookup-then-adjust order as auto height. The row
            // argument only selects which cell is measured.
            codePars.SetAutoWidth(Offset, isForcibly);
            return true;
        }
        /// <summary>
        /// 自适应调整宽度
        /// 注意：你可以将工作表名称用作 sheet 参数。
        /// 示例： excel.自动列宽(1,"A",5);
        /// excel.自动列宽("页面","B",6);
        /// 
        /// </summary>
        public bool 自动列宽(int sheet, string Column, int Row, double Offset = 0.0, bool isForcibly = false)
        {
            SheetCellPar codeCell = new SheetCellPar(sheet, Column, Row, 1, 1);
            CellObj codePars = xls.cell.GetCell(codeCell);
            if (codePars == null)
            {
                return false;
            }
            codePars.SetAutoWidth(Offset, isForcibly);
            return true;
        }
        /// <summary>
        /// 自适应调整宽度
        /// 注意：你可以将工作表名称用作 sheet 参数。
        /// 示例： excel.自动列宽(1,"A",5);
        /// excel.自动列宽("页面","B",6);
        /// 
        /// </summary>
        public bool 自动列宽(string sheet, int Column, int Row, double Offset = 0.0, bool isForcibly = false)
        {
            SheetCellPar codeCell = new SheetCellPar(sheet, Column, Row, 1, 1);
            CellObj codePars = xls.cell.GetCell(codeCell);
            if (codePars == null)
            {
                return false;
            }
            codePars.SetAutoWidth(Offset, isForcibly);
            return true;
        }
        /// <summary>
        /// 自适应调整宽度
        /// 注意：你可以将工作表名称用作 sheet 参数。
        /// 示例： excel.自动列宽(1,"A",5);
        /// excel.自动列宽("页面","B",6);
        /// 
        /// </summary>
        public bool 自动列宽(string sheet, string Column, int Row, double Offset = 0.0, bool isForcibly = false)
        {
            SheetCellPar codeCell = new SheetCellPar(sheet, Column, Row, 1, 1);
            CellObj codePars = xls.cell.GetCell(codeCell);
            if (codePars == null)
            {
                return false;
            }
            codePars.SetAutoWidth(Offset, isForcibly);
            return true;
        }
        #endregion

        #region 图片


        /// <summary>
        /// 写入图片 图片插入单元格，图片大于单元格则自动调整为单元格宽高
        /// Column列标 Row行号 file 图片地址
        /// 注意：你可以将工作表名称用作 sheet 参数。 
        /// 示例： excel.图片(0,"B",1,"C:/1.png");
        /// excel.图片("页面",2,3,"C:/1.png");
        /// 
        /// </summary>
        public bool 图片(int sheet, int Column, int Row, string file)
        {
            SheetCellPar cell = new SheetCellPar(sheet, Column, Row, 1, 1);
            CellObj codeCell = xls.cell.GetCell(cell);
            if (codeCell == null)
            {
                return false;
            }
            // The file path is handed to the library as given, with no check that the file exists.
            // Only a missing cell returns false.
            codeCell.SetValueImage(file);
            return true;
        }
        /// <summary>
        /// 写入图片 图片插入单元格，图片大于单元格则自动调整为单元格宽高
        /// Column列 Row行 file图片地址
        /// 注意：你可以将工作表名称用作 sheet 参数。 
        /// 示例： excel.图片(0,2,1,"C:/1.png");
        /// excel.图片("页面",2,3,"C:/1.png");
        /// 
        /// </summary>
        public bool 图片(int sheet, string Column, int Row, string file)
        {
            SheetCellPar cell = new SheetCellPar(sheet, Column, Row, 1, 1);
            CellObj codeCell = xls.cell.GetCell(cell);
            if (codeCell == null)
            {
                return false;
            }
            codeCell.SetValueImage(file);
            return true;
        }
        /// <summary>
        /// 写入图片 图片插入单元格，图片大于单元格则自动调整为单元格宽高
        /// Column列标 Row行号 file图片地址
        /// 注意：你可以将工作表名称用作 sheet 参数。 
        /// 示例： excel.图片(0,"B",1,"C:/1.png");
        /// excel.图片("页面",2,3,"C:/1.png");
        /// 
        /// </summary>
        public bool 图片(string sheet, string Column, int Row, string file)
        {
            SheetCellPar cell = new SheetCellPar(sheet, Column, Row, 1, 1);
            CellObj codeCell = xls.cell.GetCell(cell);
            if (codeCell == null)
            {
                return false;
            }
            codeCell.SetValueImage(file);
            return true;
        }
        /// <summary>
        /// 写入图片 图片插入单元格，图片大于单元格则自动调整为单元格宽高
        /// Column列 Row行 file图片地址
        /// 注意：你可以将工作表名称用作 sheet 参数。 
        /// 示例： excel.图片(0,2,1,"C:/1.png");
        /// excel.图片("页面",2,3,"C:/1.png");
        /// 
        /// </summary>
        public bool 图片(string sheet, int Column, int Row, string file)
        {
            SheetCellPar cell = new SheetCellPar(sheet, Column, Row, 1, 1);
            CellObj codeCell = xls.cell.GetCell(cell);
            if (codeCell == null)
            {
                return false;
            }
            codeCell.SetValueImage(file);
            return true;
        }
        /// <summary>
        /// 写入图片 图片插入单元格，图片大于单元格则自动调整为单元格宽高。
        /// Column列标 Row行号 file图片地址
        /// 注意：你可以将工作表名称用作 sheet 参数。 
        /// 示例： excel.图片(0,"B",1,"C:/1.png");
        /// excel.图片("页面",2,3,"C:/1.png");
        /// 
        /// </summary>
        public bool 图片(int sheet, int Column, int Row, Bitmap bitmap)
        {
            SheetCellPar cell = new SheetCellPar(sheet, Column, Row, 1, 1);
            CellObj codeCell = xls.cell.GetCell(cell);
            if (codeCell == null)
            {
                return false;
            }
            // The bitmap is passed through to the library. This class does not dispose it, so the
            // caller keeps ownership of it.
            codeCell.SetValueImage(bitmap);
            return true;
        }
        /// <summary>
        /// 写入图片 图片插入单元格，图片大于单元格则自动调整为单元格宽高。
        /// Column列标 Row行号 file图片地址
        /// 注意：你可以将工作表名称用作 sheet 参数。 
        /// 示例： excel.图片(0,"B",1,"C:/1.png");
        /// excel.图片("页面",2,3,"C:/1.png");
        /// 
        /// </summary>
        public bool 图片(int sheet, string Column, int Row, Bitmap bitmap)
        {
            SheetCellPar cell = new SheetCellPar(sheet, Column, Row, 1, 1);
            CellObj codeCell = xls.cell.GetCell(cell);
            if (codeCell == null)
            {
                return false;
            }
            codeCell.SetValueImage(bitmap);
            return true;
        }
        /// <summary>
        /// 写入图片 图片插入单元格，图片大于单元格则自动调整为单元格宽高。
        /// Column列标 Row行号 file图片地址
        /// 注意：你可以将工作表名称用作 sheet 参数。 
        /// 示例： excel.图片(0,"B",1,"C:/1.png");
        /// excel.图片("页面",2,3,"C:/1.png");
        /// 
        /// </summary>
        public bool 图片(string sheet, string Column, int Row, Bitmap bitmap)
        {
            SheetCellPar cell = new SheetCellPar(sheet, Column, Row, 1, 1);
            CellObj codeCell = xls.cell.GetCell(cell);
            if (codeCell == null)
            {
                return false;
            }
            codeCell.SetValueImage(bitmap);
            return true;
        }
        /// <summary>
        /// 写入图片 图片插入单元格，图片大于单元格则自动调整为单元格宽高
        /// Column列 Row行 file图片地址
        /// 注意：你可以将工作表名称用作 sheet 参数。 
        /// 示例： excel.图片(0,2,1,"C:/1.png");
        /// excel.图片("页面",2,3,"C:/1.png");
        /// 
        /// </summary>
        public bool 图片(string sheet, int Column, int Row, Bitmap bitmap)
        {
            SheetCellPar cell = new SheetCellPar(sheet, Column, Row, 1, 1);
            CellObj codeCell = xls.cell.GetCell(cell);
            if (codeCell == null)
            {
                return false;
            }
            codeCell.SetValueImage(bitmap);
            return true;
        }
        #endregion

        #region 二维码
        /// <summary>
        /// 将文本生成二维码并且插入到Excel文件内。
        /// 注意：你可以将工作表名称用作 sheet 参数。 
        /// 示例： excel.二维码(0,"B",1,"258");
        /// excel.二维码("页面",2,3,"258");
        /// 
        /// </summary>
        public bool 二维码(int sheet, string Column, int Row, string txt)
        {
            SheetCellPar cell = new SheetCellPar(sheet, Column, Row, 1, 1);
            CellObj codeCell = xls.cell.GetCell(cell);
            if (codeCell == null)
            {
                return false;
            }
            // The QR image is built by the same cell object that receives it, so the lookup must
            // succeed first. An empty text still reaches CreateQuickMark.
            codeCell.SetValueImage(codeCell.CreateQuickMark(txt));
            return true;
        }

        /// <summary>
        /// 将文本生成二维码并且插入到Excel文件内。
        /// 注意：你可以将工作表名称用作 sheet 参数。 
        /// 示例： excel.二维码(0,"B",1,"258");
        /// excel.二维码("页面",2,3,"258");
        /// 
        /// </summary>
        public bool 二维码(int sheet, int Column, int Row, string txt)
        {
            SheetCellPar cell = new SheetCellPar(sheet, Column, Row, 1, 1);
            CellObj codeCell = xls.cell.GetCell(cell);
            if (codeCell == null)
            {
                return false;
            }
            codeCell.SetValueImage(codeCell.CreateQuickMark(txt));
            return true;
        }
        /// <summary>
        /// 将文本生成二维码并且插入到Excel文件内。
        /// 注意：你可以将工作表名称用作 sheet 参数。 
        /// 示例： excel.二维码(0,"B",1,"258");
        /// excel.二维码("页面",2,3,"258");
        /// 
        /// </summary>
        public bool 二维码(string sheet, string Column, int Row, string txt)
        {
            SheetCellPar cell = new SheetCellPar(sheet, Column, Row, 1, 1);
            CellObj codeCell = xls.cell.GetCell(cell);
            if (codeCell == null)
            {
                return false;
            }
            codeCell.SetValueImage(codeCell.CreateQuickMark(txt));
            return true;
        }
        /// <summary>
        /// 将文本生成二维码并且插入到Excel文件内。
        /// 注意：你可以将工作表名称用作 sheet 参数。  
        /// 示例： excel.二维码(0,"B",1,"258");
        /// excel.二维码("页面",2,3,"258");
        /// 
        /// </summary>
        public bool 二维码(string sheet, int Column, int Row, string txt)
        {
            SheetCellPar cell = new SheetCellPar(sheet, Column, Row, 1, 1);
            CellObj codeCell = xls.cell.GetCell(cell);
            if (codeCell == null)
            {
                return false;
            }
            codeCell.SetValueImage(codeCell.CreateQuickMark(txt));
            return true;
        }
        #endregion

        #region 条形码
        /// <summary>
        /// 将文本生成条形码并且插入到Excel文件内。
        /// 注意：你可以将工作表名称用作 sheet 参数。 
        /// 示例： excel.条形码(0,"B",1,"258");
        /// excel.条形码("页面",2,3,"258");
        /// 
        /// </summary>
        public bool 条形码(int sheet, int Column, int Row, string txt)
        {
            SheetCellPar cell = new SheetCellPar(sheet, Column, Row, 1, 1);
            CellObj codeCell = xls.cell.GetCell(cell);
            if (codeCell == null)
            {
                return false;
            }
            // The barcode image is built from the text by the cell object and then placed into
            // that same cell.
            codeCell.SetValueImage(codeCell.CreateBarCode(txt));
            return true;
        }
        /// <summary>
        /// 将文本生成条形码并且插入到Excel文件内。
        /// 注意：你可以将工作表名称用作 sheet 参数。 
        /// 示例： excel.条形码(0,"B",1,"258");
        /// excel.条形码("页面",2,3,"258");
        /// 
        /// </summary>
        public bool 条形码(int sheet, string Column, int Row, string txt)
        {
            SheetCellPar cell = new SheetCellPar(sheet, Column, Row, 1, 1);
            CellObj codeCell = xls.cell.GetCell(cell);
            if (codeCell == null)
            {
                return false;
            }
            codeCell.SetValueImage(codeCell.CreateBarCode(txt));
            return true;
        }

        /// <summary>
        /// 将文本生成条形码并且插入到Excel文件内。
        /// 注意：你可以将工作表名称用作 sheet 参数。 
        /// 示例： excel.条形码(0,"B",1,"258");
        /// excel.条形码("页面",2,3,"258");
        /// 
        /// </summary>
        public bool 条形码(string sheet, string Column, int Row, string txt)
        {
            SheetCellPar cell = new SheetCellPar(sheet, Column, Row, 1, 1);
            CellObj codeCell = xls.cell.GetCell(cell);
            if (codeCell == null)
            {
                return false;
            }
            codeCell.SetValueImage(codeCell.CreateBarCode(txt));
            return true;
        }
        /// <summary>
        /// 将文本生成条形码并且插入到Excel文件内。
        /// 注意：你可以将工作表名称用作 sheet 参数。  
        /// 示例： excel.条形码(0,"B",1,"258");
        /// excel.条形码("页面",2,3,"258");
        /// 
        /// </summary>
        public bool 条形码(string sheet, int Column, int Row, string txt)
        {
            SheetCellPar cell = new SheetCellPar(sheet, Column, Row, 1, 1);
            CellObj codeCell = xls.cell.GetCell(cell);
            if (codeCell == null)
            {
                return false;
            }
            codeCell.SetValueImage(codeCell.CreateBarCode(txt));
            return true;
        }
        #endregion

        #region 函数
        /// <summary>
        /// 将列号转换为字母。
        /// 如：      1列为：       A列。
        /// 如：      26列为：       Z列。
        /// 
        /// </summary>
        public string 列号转字母(int 列号)
        {
            // This only delegates to the library's column converter. For example, 1 gives A and 26
            // gives Z.
            return Cell.NumToABC(列号);
        }
        /// <summary>
        /// 将字母转换为列号。
        /// 如：      A列为：       1列。
        /// 如：      Z列为：       26列。
        /// </summary>
        public int 字母转列号(string 字母)
        {
            // This is the reverse of the column-to-letter conversion. For example, A gives 1 and Z
            // gives 26.
            return Cell.ABCToNum(字母);
        }
        #endregion
    }

}
