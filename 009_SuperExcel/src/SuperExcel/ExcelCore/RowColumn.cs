/*
 * Inserts and deletes whole rows and columns in the worksheets of the workbook held by the base
 * class. Each method returns true on success and false when the guarded Excel calls throw. Every
 * operation has an overload taking the sheet position and one taking a sheet name. The name
 * overloads resolve the position through exb.Sheet.GetSheetNum and forward to the numbered
 * overload, so all Excel work happens in the numbered versions. Column operations also accept
 * letter names, which pass through Cell.ABCToNum before the Columns lookup.
 */
using System;
using Microsoft.Office.Interop.Excel;
using System.Reflection;
namespace SuperExcel.ExcelCore
{
    /// <summary>
    /// 行列操作类
    /// </summary>
    public class RowColumn : ExcelExpBase
    {
        /// <summary>
        /// 创建一个行列操作对象
        /// </summary>
        /// <param name="exb">excel操作导航</param>
        public RowColumn(ExcelOpNav exb)
            : base(exb)
        {
             
        }
        /// <summary>
        /// 插入行
        /// </summary>
        /// <param name="sheetNum">sheet序号</param>
        /// <param name="RowIndex">插入哪一行</param>
        /// <returns>是否成功</returns>
        public bool InsertRow(int sheetNum, int RowIndex)
        {
            Range range = null;
            try
            {
                //获取sheet页
                Worksheet workSheet =(Worksheet)  wb.Worksheets[sheetNum];
                // Selects row RowIndex as a Range; Type.Missing fills the unused second index
                // argument.
                range = (Range)workSheet.Rows[RowIndex,Type.Missing];
                // Missing.Value for both optional arguments lets Excel choose the shift and the
                // formatting source; for an entire row the new blank row takes position RowIndex
                // and the rows below move down, e.g. InsertRow(1, 3) leaves the former row 3 at
                // row 4.
                range.EntireRow.Insert(Missing.Value,Missing.Value);

                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// 插入行
        /// </summary>
        /// <param name="sheetName">sheet名称</param> 
        /// <param name="RowIndex">插入哪一行</param>
        /// <returns>是否成功</returns>
        public bool InsertRow(string sheetName, int RowIndex)
        {
            // The sheet name is turned into a position, and the numbered overload does the insert,
            // so that overload's failure handling applies to the insert itself.
            return InsertRow(exb.Sheet.GetSheetNum(sheetName), RowIndex);
        }
        /// <summary>
        /// 根据索引插入列
        /// </summary>
        /// <param name="sheetNum">sheet序号</param>
        /// <param name="ColumnIndex">插入哪一列，索引从1开始</param>
        /// <returns>是否成功</returns>
        public bool InsertColumn(int sheetNum, int ColumnIndex)
        {
             
            // This sheet lookup sits outside the try, so an exception from it reaches the caller
            // instead of becoming false; only the column fetch and the insert are guarded.
            Worksheet workSheet = (Worksheet) wb.Worksheets[sheetNum];
            try
            {
                Range range = (Range)workSheet.Columns[ColumnIndex,Type.Missing];
                // Existing columns from ColumnIndex rightward move one place right, e.g. inserting
                // at 2 moves the old column B to C.
                range.EntireColumn.Insert(Missing.Value, Missing.Value);

                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// 根据索引插入列
        /// </summary>
        /// <param name="sheetName">sheet名称</param>
        /// <param name="ColumnIndex">插入哪一列，索引从1开始</param>
        /// <returns>是否成功</returns>
        public bool InsertColumn(string sheetName, int ColumnIndex)
        {
            return InsertColumn(exb.Sheet.GetSheetNum(sheetName), ColumnIndex);
        }
        /// <summary>
        /// 根据列名插入列
        /// </summary>
        /// <param name="sheetNum">sheet序号</param>
        /// <param name="ColumnIndex">插入哪一列，列名如"A"</param>
        /// <returns>是否成功</returns>
        public bool InsertColumn(int sheetNum, string ColumnIndex)
        {

            Worksheet workSheet = (Worksheet)wb.Worksheets[sheetNum];
            
            try
            {
                // The letter name passes through Cell.ABCToNum before indexing Columns; an
                // exception from that conversion is also inside the try and returns false.
                Range range = (Range)workSheet.Columns[Cell.ABCToNum(ColumnIndex), Type.Missing];
                range.EntireColumn.Insert(Missing.Value, Missing.Value);

                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// 根据列名插入列
        /// </summary>
        /// <param name="sheetName">sheet名称</param>
        /// <param name="ColumnIndex">插入哪一列，列名如"A"</param>
        /// <returns>是否成功</returns>
        public bool InsertColumn(string sheetName, string ColumnIndex)
        {
            return InsertColumn(exb.Sheet.GetSheetNum(sheetName), ColumnIndex);
        }
        // ***********************************************************以下是行、列删除方法*************************************************
        /// <summary>
        /// 删除行
        /// </summary>
        /// <param name="sheetNum">sheet序号</param>
        /// <param name="RowIndex">删除哪一行</param>
        /// <returns>是否成功</returns>
        public bool DeleteRow(int sheetNum, int RowIndex)
        {
            Range range = null;
            try
            {
                //获取sheet页
                Worksheet workSheet = (Worksheet)wb.Worksheets[sheetNum];

                range = (Range)workSheet.Rows[RowIndex, Type.Missing];
                // Missing.Value lets Excel choose the shift; removing an entire row pulls the rows
                // below up, e.g. DeleteRow(1, 3) makes the old row 4 the new row 3.
                range.EntireRow.Delete(Missing.Value);

                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// 删除行
        /// </summary>
        /// <param name="sheetName">sheet名称</param>
        /// <param name="RowIndex">删除哪一行</param>
        /// <returns>是否成功</returns>
        public bool DeleteRow(string sheetName, int RowIndex)
        {
            return DeleteRow(exb.Sheet.GetSheetNum(sheetName), RowIndex);
        }
        /// <summary>
        /// 根据索引删除 列
        /// </summary>
        /// <param name="sheetNum">sheet序号</param>
        /// <param name="ColumnIndex">删除哪一列，索引从1开始</param>
        /// <returns>是否成功</returns>
        public bool DeleteColumn(int sheetNum, int ColumnIndex)
        {
            // As in InsertColumn, the sheet lookup is outside the try, so an exception from it
            // reaches the caller rather than returning false.
            Worksheet workSheet = (Worksheet)wb.Worksheets[sheetNum];
            try
            {
                Range range =(Range) workSheet.Columns[ColumnIndex, Type.Missing];
                // After the delete, every column to the right of ColumnIndex shifts left by one.
                range.EntireColumn.Delete(Missing.Value);

                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// 根据索引删除 列
        /// </summary>
        /// <param name="sheetName">sheet名称</param>
        /// <param name="ColumnIndex">删除哪一列，索引从1开始</param>
        /// <returns>是否成功</returns>
        public bool DeleteColumn(string sheetName, int ColumnIndex)
        {
            return DeleteColumn(exb.Sheet.GetSheetNum(sheetName), ColumnIndex);
        }
        /// <summary>
        /// 根据列名删除 列
        /// </summary>
        /// <param name="sheetNum">sheet序号</param>
        /// <param name="ColumnIndex">删除哪一列，列名如"A"</param>
        /// <returns>是否成功</returns>
        public bool DeleteColumn(int sheetNum, string ColumnIndex)
        {
            Worksheet workSheet = (Worksheet)wb.Worksheets[sheetNum];
            try
            {
                Range range = (Range)workSheet.Columns[Cell.ABCToNum(ColumnIndex), Type.Missing];
                range.EntireColumn.Delete(Missing.Value);

                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// 根据列名删除 列
        /// </summary>
        /// <param name="sheetName">sheet名称</param>
        /// <param name="ColumnIndex">删除哪一列，列名如"A"</param>
        /// <returns>是否成功</returns>
        public bool DeleteColumn(string sheetName, string ColumnIndex)
        {
            // Resolves the sheet name and forwards, so this overload combines the sheet-name
            // lookup with the column-letter conversion.
            return DeleteColumn(exb.Sheet.GetSheetNum(sheetName), ColumnIndex);
        }

    }
}
