using System;
using System.Collections.Generic;

using SuperExcel;
using SuperExcel.ExcelCore;
using System.Data;
using System.Drawing;
using System.Linq;

namespace Sky.Script
{
    /// <summary>
    /// Script-facing wrapper over the cell API of one NxOp. Each operation has four overloads: the
    /// sheet is given by number or by name, and the column by 1-based number or by letter.
    /// Single-cell methods return false, or null for Read, when the library gives back no cell, and
    /// they do not throw for that case themselves.
    /// </summary>
    public class CellEn
    {
        NxOp xls;
        /// <summary>
        /// The NxOp is kept as passed in and never replaced, so every call on this wrapper works on
        /// that same workbook.
        /// </summary>
        public CellEn(NxOp xls) { this.xls = xls; }

        /// <summary>
        /// 写入指定单元格
        /// </summary>
        /// <param name="sheet">工作簿序号</param>
        /// <param name="Column">列名称</param>
        /// <param name="Row">行序号</param>
        /// <param name="value">指定单元格值</param>
        /// <returns></returns>
        public bool Write(int sheet, string Column, int Row, object value)
        {
            // A null value is stored as an empty string, so writing null clears the cell text
            // instead of being passed to SetValue as null.
            if (value == null) { value = ""; }
            SheetCellPar par = new SheetCellPar(sheet, Column, Row, 1, 1);
            // The same two true flags are passed on every GetCell in this class, so reads and
            // writes reach a cell in the same way.
            CellObj cell = xls.cell.GetCell(par, true, true);
            // A null cell means the coordinates could not be resolved; the caller gets false and
            // nothing is written.
            if (cell == null) { return false; }
            cell.SetValue(value);
            return true;
        }
        /// <summary>
        /// 写入指定单元格
        /// </summary>
        /// <param name="sheet">工作簿序号</param>
        /// <param name="Column">列序号, 从1开始</param>
        /// <param name="Row">行序号, 从1开始</param>
        /// <param name="value">指定单元格值</param>
        /// <returns></returns>
        public bool Write(int sheet, int Column, int Row, object value)
        {
            // The cell is declared outside the inner block so it can still be used after the
            // lookup scope closes.
            CellObj cell;
            // Null becomes an empty string, the same as the other Write overloads.
            if (value == null) { value = ""; }
            {
                SheetCellPar par = new SheetCellPar(sheet, Column, Row, 1, 1);
                cell = xls.cell.GetCell(par, true, true);
                if (cell == null) { return false; }
            }
            cell.SetValue(value);
            return true;
        }

        /// <summary>
        /// 写入指定单元格
        /// </summary>
        /// <param name="sheet">工作簿名称</param>
        /// <param name="Column">列名称</param>
        /// <param name="Row">行序号</param>
        /// <param name="value">指定单元格值</param>
        /// <returns></returns>
        public bool Write(string sheet, string Column, int Row, object value)
        {
            if (value == null) { value = ""; }
            {
                SheetCellPar par = new SheetCellPar(sheet, Column, Row, 1, 1);
                CellObj cell = xls.cell.GetCell(par, true, true);
                if (cell == null) { return false; }
                cell.SetValue(value);
            }
            return true;
        }
        /// <summary>
        /// 写入指定单元格
        /// </summary>
        /// <param name="sheet">工作簿名称</param>
        /// <param name="Column">列序号, 从1开始</param>
        /// <param name="Row">行序号, 从1开始</param>
        /// <param name="value">指定单元格值</param>
        /// <returns></returns>
        public bool Write(string sheet, int Column, int Row, object value)
        {
            CellObj cell;
            if (value == null) { value = ""; }
            {
                SheetCellPar par = new SheetCellPar(sheet, Column, Row, 1, 1);
                cell = xls.cell.GetCell(par, true, true);
                if (cell == null) { return false; }
            }
            cell.SetValue(value);
            return true;
        }

        /// <summary>
        /// 读取指定单元格
        /// </summary>
        /// <param name="sheet">工作簿序号</param>
        /// <param name="Column">列名称</param>
        /// <param name="Row">行序号</param>
        /// <returns></returns>
        public string Read(int sheet, string Column, int Row)
        {
            {
                SheetCellPar par = new SheetCellPar(sheet, Column, Row, 1, 1);
                CellObj cell = xls.cell.GetCell(par, true, true);
                if (cell == null) { return null; }
                // Returns the cell text as the library holds it. A null return from this method
                // means no cell was found, which a caller can tell apart from an empty string.
                return cell.Value;
            }
        }
        /// <summary>
        /// 读取指定单元格
        /// </summary>
        /// <param name="sheet">工作簿序号</param>
        /// <param name="Column">列序号, 从1开始</param>
        /// <param name="Row">行序号, 从1开始</param>
        /// <returns></returns>
        public string Read(int sheet, int Column, int Row)
        {
            CellObj cell;
            {
                SheetCellPar par = new SheetCellPar(sheet, Column, Row, 1, 1);
                cell = xls.cell.GetCell(par, true, true);
            }
            // Null here means no cell was found; an existing empty cell returns its own value.
            if (cell == null) { return null; }
            return cell.Value;
        }
        /// <summary>
        /// 读取指定单元格
        /// </summary>
        /// <param name="sheet">工作簿名称</param>
        /// <param name="Column">列名称</param>
        /// <param name="Row">行序号</param>
        /// <returns></returns>
        public string Read(string sheet, string Column, int Row)
        {
            {
                SheetCellPar par = new SheetCellPar(sheet, Column, Row, 1, 1);
                CellObj cell = xls.cell.GetCell(par, true, true);
                if (cell == null) { return null; }
                return cell.Value;
            }
        }
        /// <summary>
        /// 读取指定单元格
        /// </summary>
        /// <param name="sheet">工作簿名称</param>
        /// <param name="Column">列序号, 从1开始</param>
        /// <param name="Row">行序号, 从1开始</param>
        /// <returns></returns>
        public string Read(string sheet, int Column, int Row)
        {
            {
                SheetCellPar par = new SheetCellPar(sheet, Column, Row, 1, 1);
                CellObj cell = xls.cell.GetCell(par, true, true);
                if (cell == null) { return null; }
                return cell.Value;
            }
        }


        /// <summary>
        /// 替换指定单元格中内容
        /// </summary>
        /// <param name="sheet">工作簿序号</param>
        /// <param name="Column">列名称</param>
        /// <param name="Row">行序号</param>
        /// <param name="codeValue">搜索文本</param>
        /// <param name="newValue">替换文本</param>
        /// <returns></returns>
        public bool Replace(int sheet, string Column, int Row, object codeValue, object newValue)
        {
            // Both texts are made non-null before ToString below, which would otherwise throw on a
            // null argument.
            if (newValue == null) { newValue = ""; }
            if (codeValue == null) { codeValue = ""; }
            {
                SheetCellPar par = new SheetCellPar(sheet, Column, Row, 1, 1);
                CellObj cell = xls.cell.GetCell(par, true, true);
                if (cell == null) { return false; }
                // The search and replacement go through ToString, so numbers and other objects are
                // matched by their string form. The third argument is always an empty string in
                // this class.
                cell.ReplaceRich(codeValue.ToString(), newValue.ToString(), "");
            }
            return true;
        }
        /// <summary>
        /// 替换指定单元格中内容
        /// </summary>
        /// <param name="sheet">工作簿序号</param>
        /// <param name="Column">列序号, 从1开始</param>
        /// <param name="Row">行序号, 从1开始</param>
        /// <param name="codeValue">搜索文本</param>
        /// <param name="newValue">替换文本</param>
        /// <returns></returns>
        public bool Replace(int sheet, int Column, int Row, object codeValue, object newValue)
        {
            if (newValue == null) { newValue = ""; }
            if (codeValue == null) { codeValue = ""; }
            CellObj cell;
            {
                SheetCellPar par = new SheetCellPar(sheet, Column, Row, 1, 1);
                cell = xls.cell.GetCell(par, true, true);
                if (cell == null) { return false; }
            }
            // Same replacement call as the other overloads, again with an empty third argument.
            cell.ReplaceRich(codeValue.ToString(), newValue.ToString(), "");
            return true;
        }
        /// <summary>
        /// 替换指定单元格中内容
        /// </summary>
        /// <param name="sheet">工作簿名称</param>
        /// <param name="Column">列名称</param>
        /// <param name="Row">行序号</param>
        /// <param name="codeValue">搜索文本</param>
        /// <param name="newValue">替换文本</param>
        /// <returns></returns>
        public bool Replace(string sheet, string Column, int Row, object codeValue, object newValue)
        {
            if (newValue == null) { newValue = ""; }
            if (codeValue == null) { codeValue = ""; }
            {
                SheetCellPar par = new SheetCellPar(sheet, Column, Row, 1, 1);
                CellObj cell = xls.cell.GetCell(par, true, true);
                if (cell == null) { return false; }
                cell.ReplaceRich(codeValue.ToString(), newValue.ToString(), "");
            }
            return true;
        }
        /// <summary>
        /// 替换指定单元格中内容
        /// </summary>
        /// <param name="sheet">工作簿名称</param>
        /// <param name="Column">列序号, 从1开始</param>
        /// <param name="Row">行序号, 从1开始</param>
        /// <param name="codeValue">搜索文本</param>
        /// <param name="newValue">替换文本</param>
        /// <returns></returns>
        public bool Replace(string sheet, int Column, int Row, object codeValue, object newValue)
        {
            if (newValue == null) { newValue = ""; }
            if (codeValue == null) { codeValue = ""; }
            CellObj cell;
            {
                SheetCellPar par = new SheetCellPar(sheet, Column, Row, 1, 1);
                cell = xls.cell.GetCell(par, true, true);
                if (cell == null) { return false; }
            }
            cell.ReplaceRich(codeValue.ToString(), newValue.ToString(), "");
            return true;
        }



        /// <summary>
        /// 单元格合并
        /// </summary>
        /// <param name="sheet">工作簿序号</param>
        /// <param name="Column">列名称</param>
        /// <param name="Row">行序号</param>
        /// <param name="ColumnMergerNumber">列合并数</param>
        /// <param name="RowMergerNumber">行合并数</param>
        /// <returns></returns>
        public int Merger(int sheet, string Column, int Row, int ColumnMergerNumber, int RowMergerNumber)
        {
            // Unlike the single-cell methods, this passes the column and row merge counts as the
            // span, so the merged area starts at the given cell. For example, Column 2, Row 3 with
            // counts 3 and 2 covers columns 2 to 4 and rows 3 to 4.
            SheetCellPar par = new SheetCellPar(sheet, Column, Row, ColumnMergerNumber, RowMergerNumber);
            // The int comes straight from the library and is not checked here, so callers must
            // read its meaning from MergerCell.
            return xls.cell.MergerCell(par);
        }
        /// <summary>
        /// 单元格合并
        /// </summary>
        /// <param name="sheet">工作簿序号</param>
        /// <param name="Column">列序号, 从1开始</param>
        /// <param name="Row">行序号, 从1开始</param>
        /// <param name="ColumnMergerNumber">列合并数</param>
        /// <param name="RowMergerNumber">行合并数</param>
        /// <returns></returns>
        public int Merger(int sheet, int Column, int Row, int ColumnMergerNumber, int RowMergerNumber)
        {
            SheetCellPar par = new SheetCellPar(sheet, Column, Row, ColumnMergerNumber, RowMergerNumber);
            return xls.cell.MergerCell(par);
        }
        /// <summary>
        /// 单元格合并
        /// </summary>
        /// <param name="sheet">工作簿名称</param>
        /// <param name="Column">列名称</param>
        /// <param name="Row">行序号</param>
        /// <param name="ColumnMergerNumber">列合并数</param>
        /// <param name="RowMergerNumber">行合并数</param>
        /// <returns></returns>
        public int Merger(string sheet, string Column, int Row, int ColumnMergerNumber, int RowMergerNumber)
        {
            SheetCellPar par = new SheetCellPar(sheet, Column, Row, ColumnMergerNumber, RowMergerNumber);
            return xls.cell.MergerCell(par);
        }
        /// <summary>
        /// 单元格合并
        /// </summary>
        /// <param name="sheet">工作簿名称</param>
        /// <param name="Column">列序号, 从1开始</param>
        /// <param name="Row">行序号, 从1开始</param>
        /// <param name="ColumnMergerNumber">列合并数</param>
        /// <param name="RowMergerNumber">行合并数</param>
        /// <returns></returns>
        public int Merger(string sheet, int Column, int Row, int ColumnMergerNumber, int RowMergerNumber)
        {
            SheetCellPar par = new SheetCellPar(sheet, Column, Row, ColumnMergerNumber, RowMergerNumber);
            return xls.cell.MergerCell(par);
        }

        /// <summary>
        /// 取消单元格合并
        /// </summary>
        /// <param name="sheet">工作簿序号</param>
        /// <param name="Column">列名称</param>
        /// <param name="Row">行序号</param>
        /// <returns></returns>
        public bool CancelMerger(int sheet, string Column, int Row)
        {
            // A 1x1 span is enough here because only the starting cell is named; the boolean
            // result is passed through from CanMergerCell unchanged.
            SheetCellPar par = new SheetCellPar(sheet, Column, Row, 1, 1);
            return xls.cell.CanMergerCell(par);
        }
        /// <summary>
        /// 取消单元格合并
        /// </summary>
        /// <param name="sheet">工作簿序号</param>
        /// <param name="Column">列序号, 从1开始</param>
        /// <param name="Row">行序号, 从1开始</param>
        /// <returns></returns>
        public bool CancelMerger(int sheet, int Column, int Row)
        {
            SheetCellPar par = new SheetCellPar(sheet, Column, Row, 1, 1);
            return xls.cell.CanMergerCell(par);
        }
        /// <summary>
        /// 取消单元格合并
        /// </summary>
        /// <param name="sheet">工作簿名称</param>
        /// <param name="Column">列名称</param>
        /// <param name="Row">行序号</param>
        /// <returns></returns>
        public bool CancelMerger(string sheet, string Column, int Row)
        {
            SheetCellPar par = new SheetCellPar(sheet, Column, Row, 1, 1);
            return xls.cell.CanMergerCell(par);
        }
        /// <summary>
        /// 取消单元格合并
        /// </summary>
        /// <param name="sheet">工作簿名称</param>
        /// <param name="Column">列序号, 从1开始</param>
        /// <param name="Row">行序号, 从1开始</param>
        /// <returns></returns>
        public bool CancelMerger(string sheet, int Column, int Row)
        {
            SheetCellPar par = new SheetCellPar(sheet, Column, Row, 1, 1);
            return xls.cell.CanMergerCell(par);
        }


        /// <summary>
        /// 复制指定单元格区域
        /// </summary>
        /// <param name="codeSheet">被复制工作簿序号</param>
        /// <param name="codeColumn">被复制列序号, 从1开始</param>
        /// <param name="codeRow">被复制行序号, 从1开始</param>
        /// <param name="newSheet">目标工作簿序号</param>
        /// <param name="newColumn">目标列序号, 从1开始</param>
        /// <param name="newRow">目标行序号, 从1开始</param>
        /// <returns></returns>
        public bool Copy(int codeSheet, int codeColumn, int codeRow, int newSheet, int newColumn, int newRow)
        {
            SheetCellPar code, cell;
            CellObj cellObj;
            {
                // Only a 1x1 span is described for the source and the target; a single Copy call
                // here moves one cell.
                code = new SheetCellPar(codeSheet, codeColumn, codeRow, 1, 1);
                cell = new SheetCellPar(newSheet, newColumn, newRow, 1, 1);
                // Only the source is resolved; the target exists only as coordinates, which are
                // handed to Copy.
                cellObj = xls.cell.GetCell(code, true, true);
                if (cellObj == null) { return false; }
            }
            // The Copy result is not checked in the single-cell overloads, so true means only that
            // the source cell was found, unlike Copys, which checks it.
            cellObj.Copy(cell, false, true, true);
            return true;
        }
        /// <summary>
        /// 复制指定单元格区域
        /// </summary>
        /// <param name="codeSheet">被复制工作簿序号</param>
        /// <param name="codeColumn">被复制列名称</param>
        /// <param name="codeRow">被复制行序号</param>
        /// <param name="newSheet">目标工作簿序号</param>
        /// <param name="newColumn">目标列名称</param>
        /// <param name="newRow">目标行序号</param>
        /// <returns></returns>
        public bool Copy(int codeSheet, string codeColumn, int codeRow, int newSheet, string newColumn, int newRow)
        {
            SheetCellPar code, cell;
            CellObj cellObj;
            {
                code = new SheetCellPar(codeSheet, codeColumn, codeRow, 1, 1);
                cell = new SheetCellPar(newSheet, newColumn, newRow, 1, 1);
                cellObj = xls.cell.GetCell(code, true, true);
                if (cellObj == null) { return false; }
            }
            cellObj.Copy(cell, false, true, true);
            return true;
        }
        /// <summary>
        /// 复制指定单元格区域
        /// </summary>
        /// <param name="codeSheet">被复制工作簿名称</param>
        /// <param name="codeColumn">被复制列序号, 从1开始</param>
        /// <param name="codeRow">被复制行序号, 从1开始</param>
        /// <param name="newSheet">目标工作簿名称</param>
        /// <param name="newColumn">目标列序号, 从1开始</param>
        /// <param name="newRow">目标行序号, 从1开始</param>
        /// <returns></returns>
        public bool Copy(string codeSheet, int codeColumn, int codeRow, string newSheet, int newColumn, int newRow)
        {
            SheetCellPar code, cell;
            CellObj cellObj;
            {
                code = new SheetCellPar(codeSheet, codeColumn, codeRow, 1, 1);
                cell = new SheetCellPar(newSheet, newColumn, newRow, 1, 1);
                cellObj = xls.cell.GetCell(code, true, true);
                if (cellObj == null) { return false; }
            }
            cellObj.Copy(cell, false, true, true);
            return true;
        }
        /// <summary>
        /// 复制指定单元格区域
        /// </summary>
        /// <param name="codeSheet">被复制工作簿名称</param>
        /// <param name="codeColumn">被复制列名称</param>
        /// <param name="codeRow">被复制行序号</param>
        /// <param name="newSheet">目标工作簿名称</param>
        /// <param name="newColumn">目标列名称</param>
        /// <param name="newRow">目标行序号</param>
        /// <returns></returns>
        public bool Copy(string codeSheet, string codeColumn, int codeRow, string newSheet, string newColumn, int newRow)
        {
            SheetCellPar code, cell;
            CellObj cellObj;
            {
                code = new SheetCellPar(codeSheet, codeColumn, codeRow, 1, 1);
                cell = new SheetCellPar(newSheet, newColumn, newRow, 1, 1);
                cellObj = xls.cell.GetCell(code, true, true);
                if (cellObj == null) { return false; }
            }
            cellObj.Copy(cell, false, true, true);
            return true;
        }

        /// <summary>
        /// 复制指定单元格区域
        /// </summary>
        /// <param name="codeSheet">被复制工作簿序号</param>
        /// <param name="codeColumn">被复制列序号, 从1开始</param>
        /// <param name="codeRow">被复制行序号, 从1开始</param>
        /// <param name="newSheet">目标工作簿序号</param>
        /// <param name="newColumn">目标列序号, 从1开始</param>
        /// <param name="newRow">目标行序号, 从1开始</param>
        /// <param name="ColumnNumber">水平复制的个数</param>
        /// <param name="RowNumber">垂直复制的个数</param>
        /// <returns></returns>
        public bool Copys(int codeSheet, int codeColumn, int codeRow, int newSheet, int newColumn, int newRow, int ColumnNumber, int RowNumber)
        {
            // RemoveP lives only for this call, so cells are never de-duplicated across separate
            // calls.
            List<string> RemoveP = new List<string>();

            bool blRint = true;
            // Columns form the outer loop and rows the inner, so with duplicate keys it is the
            // first column-then-row occurrence that gets copied. A zero or negative ColumnNumber
            // or RowNumber runs no iteration and returns true with nothing copied.
            for (int c = 0; c < ColumnNumber; c++)
            {
                for (int r = 0; r < RowNumber; r++)
                {
                    SheetCellPar code, cell;
                    CellObj cellObj;
                    {
                        // Source and target move by the same offsets c and r, so the block keeps
                        // its shape. For example, source (2,3) and target (5,1) with c=1, r=2 send
                        // cell (3,5) to (6,3).
                        code = new SheetCellPar(codeSheet, codeColumn + c, codeRow + r, 1, 1);
                        cell = new SheetCellPar(newSheet, newColumn + c, newRow + r, 1, 1);
                        cellObj = xls.cell.GetCell(code, true, true);
                        // A missing source cell clears the result but does not stop the loop;
                        // every other cell in the block is still tried, so the method can return
                        // false after copying part of the range.
                        if (cellObj == null) { blRint = false; continue; }
                    }
                    // The key is built from the sheet number and x, y that the library reports on
                    // the resolved cell, not from the loop coordinates, so two source coordinates
                    // that resolve to the same cell produce the same key and that cell is copied
                    // only once.
                    string cellName = string.Format("{0},{1},{2}", cellObj.par.SheetNum_, cellObj.par.x, cellObj.par.y);
                    // A repeated key is skipped without clearing blRint, so a duplicate never
                    // counts as a failure. The lookup scans the whole list, so the cost grows with
                    // the square of the cell count on large ranges.
                    if (RemoveP.Where(t => t == cellName).Count() != 0) { continue; }
                    // Only a null result from Copy clears blRint. The key is still recorded below,
                    // so a failed cell is not retried if it comes up again.
                    CellObj w = cellObj.Copy(cell, false, true, true);
                    if (w == null) { blRint = false; }
                    RemoveP.Add(cellName);
                }
            }
            return blRint;
        }
        /// <summary>
        /// 复制指定单元格区域
        /// </summary>
        /// <param name="codeSheet">被复制工作簿序号</param>
        /// <param name="codeColumn">被复制列名称</param>
        /// <param name="codeRow">被复制行序号</param>
        /// <param name="newSheet">目标工作簿序号</param>
        /// <param name="newColumn">目标列名称</param>
        /// <param name="newRow">目标行序号</param>
        /// <param name="ColumnNumber">水平复制的个数</param>
        /// <param name="RowNumber">垂直复制的个数</param>
        /// <returns></returns>
        public bool Copys(int codeSheet, string codeColumn, int codeRow, int newSheet, string newColumn, int newRow, int ColumnNumber, int RowNumber)
        {
            // Same de-duplication list as the numeric-column overload; it is cleared on every
            // call.
            List<string> RemoveP = new List<string>();

            bool blRint = true;
            for (int c = 0; c < ColumnNumber; c++)
            {
                for (int r = 0; r < RowNumber; r++)
                {
                    SheetCellPar code, cell;
                    CellObj cellObj;
                    {
                        // The letter column is turned into a number once per cell before adding
                        // the offset, because a letter cannot be stepped directly. For example,
                        // "C" is 3, so c=2 reads column 5.
                        code = new SheetCellPar(codeSheet, CellPar.ABCToNum(codeColumn) + c, codeRow + r, 1, 1);
                        // The target column gets the same conversion and offset as the source, so
                        // both blocks stay aligned column by column.
                        cell = new SheetCellPar(newSheet, CellPar.ABCToNum(newColumn) + c, newRow + r, 1, 1);
                        cellObj = xls.cell.GetCell(code, true, true);
                        if (cellObj == null) { blRint = false; continue; }
                    }
                    // Keyed by sheet number, the same as the numeric-column overload above.
                    string cellName = string.Format("{0},{1},{2}", cellObj.par.SheetNum_, cellObj.par.x, cellObj.par.y);
                    if (RemoveP.Where(t => t == cellName).Count() != 0) { continue; }
                    CellObj w = cellObj.Copy(cell, false, true, true);
                    if (w == null) { blRint = false; }
                    RemoveP.Add(cellName);
                }
            }
            return blRint;
        }
        /// <summary>
        /// 复制指定单元格区域
        /// </summary>
        /// <param name="codeSheet">被复制工作簿名称</param>
        /// <param name="codeColumn">被复制列序号, 从1开始</param>
        /// <param name="codeRow">被复制行序号, 从1开始</param>
        /// <param name="newSheet">目标工作簿名称</param>
        /// <param name="newColumn">目标列序号, 从1开始</param>
        /// <param name="newRow">目标行序号, 从1开始</param>
        /// <param name="ColumnNumber">水平复制的个数</param>
        /// <param name="RowNumber">垂直复制的个数</param>
        /// <returns></returns>
        public bool Copys(string codeSheet, int codeColumn, int codeRow, string newSheet, int newColumn, int newRow, int ColumnNumber, int RowNumber)
        {
            // Same de-duplication list, holding sheet-name based keys.
            List<string> RemoveP = new List<string>();

            bool blRint = true;
            for (int c = 0; c < ColumnNumber; c++)
            {
                for (int r = 0; r < RowNumber; r++)
                {
                    SheetCellPar code, cell;
                    CellObj cellObj;
                    {
                        code = new SheetCellPar(codeSheet, codeColumn + c, codeRow + r, 1, 1);
                        cell = new SheetCellPar(newSheet, newColumn + c, newRow + r, 1, 1);
                        cellObj = xls.cell.GetCell(code, true, true);
                        if (cellObj == null) { blRint = false; continue; }
                    }
                    // In the sheet-name overloads the key uses sheetName instead of SheetNum_, so
                    // keys are compared only against other keys from this same call and always in
                    // the same form.
                    string cellName = string.Format("{0},{1},{2}", cellObj.par.sheetName, cellObj.par.x, cellObj.par.y);
                    if (RemoveP.Where(t => t == cellName).Count() != 0) { continue; }
                    CellObj w = cellObj.Copy(cell, false, true, true);
                    if (w == null) { blRint = false; }
                    RemoveP.Add(cellName);
                }
            }
            return blRint;
        }
        /// <summary>
        /// 复制指定单元格区域
        /// </summary>
        /// <param name="codeSheet">被复制工作簿名称</param>
        /// <param name="codeColumn">被复制列名称</param>
        /// <param name="codeRow">被复制行序号</param>
        /// <param name="newSheet">目标工作簿名称</param>
        /// <param name="newColumn">目标列名称</param>
        /// <param name="newRow">目标行序号</param>
        /// <param name="ColumnNumber">水平复制的个数</param>
        /// <param name="RowNumber">垂直复制的个数</param>
        /// <returns></returns>
        public bool Copys(string codeSheet, string codeColumn, int codeRow, string newSheet, string newColumn, int newRow, int ColumnNumber, int RowNumber)
        {
            // Same de-duplication list, holding sheet-name based keys.
            List<string> RemoveP = new List<string>();

            bool blRint = true;
            for (int c = 0; c < ColumnNumber; c++)
            {
                for (int r = 0; r < RowNumber; r++)
                {
                    SheetCellPar code, cell;
                    CellObj cellObj;
                    {
                        code = new SheetCellPar(codeSheet, CellPar.ABCToNum(codeColumn) + c, codeRow + r, 1, 1);
                        cell = new SheetCellPar(newSheet, CellPar.ABCToNum(newColumn) + c, newRow + r, 1, 1);
                        cellObj = xls.cell.GetCell(code, true, true);
                        if (cellObj == null) { blRint = false; continue; }
                    }
                    // Keyed by sheet name, the same as the other name-based overload, so duplicate
                    // detection works the same way whether columns come as numbers or letters.
                    string cellName = string.Format("{0},{1},{2}", cellObj.par.sheetName, cellObj.par.x, cellObj.par.y);
                    if (RemoveP.Where(t => t == cellName).Count() != 0) { continue; }
                    CellObj w = cellObj.Copy(cell, false, true, true);
                    if (w == null) { blRint = false; }
                    RemoveP.Add(cellName);
                }
            }
            return blRint;
        }

        /// <summary>
        /// 自动设置高度
        /// </summary>
        /// <param name="sheet">工作簿序号</param>
        /// <param name="Column">列序号, 从1开始</param>
        /// <param name="Row">行序号, 从1开始</param>
        /// <param name="Offset">偏移</param>
        /// <param name="isForcibly">强制处理</param>
        /// <returns></returns>
        public bool AutoHeight(int sheet, int Column, int Row, double Offset = 0, bool isForcibly = false)
        {
            // Offset and isForcibly go unchanged to the library. Their defaults, 0 and false, let
            // scripts call with only the coordinates.
            SheetCellPar par = new SheetCellPar(sheet, Column, Row, 1, 1);
            CellObj cell = xls.cell.GetCell(par, true, true);
            // No row is changed when the cell cannot be resolved.
            if (cell == null) { return false; }
            cell.SetAutoHeight(Offset, isForcibly);
            return true;
        }
        /// <summary>
        /// 自动设置高度
        /// </summary>
        /// <param name="sheet">工作簿序号</param>
        /// <param name="Column">列名称</param>
        /// <param name="Row">行序号</param>
        /// <param name="Offset">偏移</param>
        /// <param name="isForcibly">强制处理</param>
        /// <returns></returns>
        public bool AutoHeight(int sheet, string Column, int Row, double Offset = 0, bool isForcibly = false)
        {
            SheetCellPar par = new SheetCellPar(sheet, Column, Row, 1, 1);
            CellObj cell = xls.cell.GetCell(par, true, true);
            if (cell == null) { return false; }
            cell.SetAutoHeight(Offset, isForcibly);
            return true;
        }
        /// <summary>
        /// 自动设置高度
        /// </summary>
        /// <param name="sheet">工作簿名称</param>
        /// <param name="Column">列序号, 从1开始</param>
        /// <param name="Row">行序号, 从1开始</param>
        /// <param name="Offset">偏移</param>
        /// <param name="isForcibly">强制处理</param>
        /// <returns></returns>
        public bool AutoHeight(string sheet, int Column, int Row, double Offset = 0, bool isForcibly = false)
        {
            SheetCellPar par = new SheetCellPar(sheet, Column, Row, 1, 1);
            CellObj cell = xls.cell.GetCell(par, true, true);
            if (cell == null) { return false; }
            cell.SetAutoHeight(Offset, isForcibly);
            return true;
        }
        /// <summary>
        /// 自动设置高度
        /// </summary>
        /// <param name="sheet">工作簿名称</param>
        /// <param name="Column">列名称</param>
        /// <param name="Row">行序号</param>
        /// <param name="Offset">偏移</param>
        /// <param name="isForcibly">强制处理</param>
        /// <returns></returns>
        public bool AutoHeight(string sheet, string Column, int Row, double Offset = 0, bool isForcibly = false)
        {
            SheetCellPar par = new SheetCellPar(sheet, Column, Row, 1, 1);
            CellObj cell = xls.cell.GetCell(par, true, true);
            if (cell == null) { return false; }
            cell.SetAutoHeight(Offset, isForcibly);
            return true;
        }

        /// <summary>
        /// 自动设置宽度
        /// </summary>
        /// <param name="sheet">工作簿序号</param>
        /// <param name="Column">列序号, 从1开始</param>
        /// <param name="Row">行序号, 从1开始</param>
        /// <param name="Offset">偏移</param>
        /// <param name="isForcibly">强制处理</param>
        /// <returns></returns>
        public bool AutoWidth(int sheet, int Column, int Row, double Offset = 0, bool isForcibly = false)
        {
            SheetCellPar par = new SheetCellPar(sheet, Column, Row, 1, 1);
            CellObj cell = xls.cell.GetCell(par, true, true);
            if (cell == null) { return false; }
            // Uses the same defaults and failure rule as AutoHeight, but applied to the width.
            cell.SetAutoWidth(Offset, isForcibly);
            return true;
        }
        /// <summary>
        /// 自动设置宽度
        /// </summary>
        /// <param name="sheet">工作簿序号</param>
        /// <param name="Column">列名称</param>
        /// <param name="Row">行序号</param>
        /// <param name="Offset">偏移</param>
        /// <param name="isForcibly">强制处理</param>
        /// <returns></returns>
        public bool AutoWidth(int sheet, string Column, int Row, double Offset = 0, bool isForcibly = false)
        {
            SheetCellPar par = new SheetCellPar(sheet, Column, Row, 1, 1);
            CellObj cell = xls.cell.GetCell(par, true, true);
            if (cell == null) { return false; }
            cell.SetAutoWidth(Offset, isForcibly);
            return true;
        }
        /// <summary>
        /// 自动设置宽度
        /// </summary>
        /// <param name="sheet">工作簿名称</param>
        /// <param name="Column">列序号, 从1开始</param>
        /// <param name="Row">行序号, 从1开始</param>
        /// <param name="Offset">偏移</param>
        /// <param name="isForcibly">强制处理</param>
        /// <returns></returns>
        public bool AutoWidth(string sheet, int Column, int Row, double Offset = 0, bool isForcibly = false)
        {
            SheetCellPar par = new SheetCellPar(sheet, Column, Row, 1, 1);
            CellObj cell = xls.cell.GetCell(par, true, true);
            if (cell == null) { return false; }
            cell.SetAutoWidth(Offset, isForcibly);
            return true;
        }
        /// <summary>
        /// 自动设置宽度
        /// </summary>
        /// <param name="sheet">工作簿名称</param>
        /// <param name="Column">列名称</param>
        /// <param name="Row">行序号</param>
        /// <param name="Offset">偏移</param>
        /// <param name="isForcibly">强制处理</param>
        /// <returns></returns>
        public bool AutoWidth(string sheet, string Column, int Row, double Offset = 0, bool isForcibly = false)
        {
            SheetCellPar par = new SheetCellPar(sheet, Column, Row, 1, 1);
            CellObj cell = xls.cell.GetCell(par, true, true);
            if (cell == null) { return false; }
            cell.SetAutoWidth(Offset, isForcibly);
            return true;
        }




        /// <summary>
        /// 图片资源
        /// </summary>
        /// <param name="sheet">工作簿序号</param>
        /// <param name="Column">列序号, 从1开始</param>
        /// <param name="Row">行序号, 从1开始</param>
        /// <param name="file">图片地址或Base64</param>
        /// <returns></returns>
        public bool Image(int sheet, int Column, int Row, string file)
        {
            SheetCellPar par = new SheetCellPar(sheet, Column, Row, 1, 1);
            CellObj cell = xls.cell.GetCell(par, true, true);
            if (cell == null) { return false; }
            // file can be a path or Base64 text according to the parameter comment; this class
            // does not check it and leaves that to SetValueImage. The four zeros are passed the
            // same way in every image overload.
            cell.SetValueImage(file, 0, 0, 0, 0);
            return true;
        }
        /// <summary>
        /// 图片资源
        /// </summary>
        /// <param name="sheet">工作簿序号</param>
        /// <param name="Column">列名称</param>
        /// <param name="Row">行序号</param>
        /// <param name="file">图片地址或Base64</param>
        /// <returns></returns>
        public bool Image(int sheet, string Column, int Row, string file)
        {
            SheetCellPar par = new SheetCellPar(sheet, Column, Row, 1, 1);
            CellObj cell = xls.cell.GetCell(par, true, true);
            if (cell == null) { return false; }
            cell.SetValueImage(file, 0, 0, 0, 0);
            return true;
        }
        /// <summary>
        /// 图片资源
        /// </summary>
        /// <param name="sheet">工作簿名称</param>
        /// <param name="Column">列序号, 从1开始</param>
        /// <param name="Row">行序号, 从1开始</param>
        /// <param name="file">图片地址或Base64</param>
        /// <returns></returns>
        public bool Image(string sheet, int Column, int Row, string file)
        {
            SheetCellPar par = new SheetCellPar(sheet, Column, Row, 1, 1);
            CellObj cell = xls.cell.GetCell(par, true, true);
            if (cell == null) { return false; }
            cell.SetValueImage(file, 0, 0, 0, 0);
            return true;
        }
        /// <summary>
        /// 图片资源
        /// </summary>
        /// <param name="sheet">工作簿名称</param>
        /// <param name="Column">列名称</param>
        /// <param name="Row">行序号</param>
        /// <param name="file">图片地址或Base64</param>
        /// <returns></returns>
        public bool Image(string sheet, string Column, int Row, string file)
        {
            SheetCellPar par = new SheetCellPar(sheet, Column, Row, 1, 1);
            CellObj cell = xls.cell.GetCell(par, true, true);
            if (cell == null) { return false; }
            cell.SetValueImage(file, 0, 0, 0, 0);
            return true;
        }


        /// <summary>
        /// 图片资源
        /// </summary>
        /// <param name="sheet">工作簿序号</param>
        /// <param name="Column">列序号, 从1开始</param>
        /// <param name="Row">行序号, 从1开始</param>
        /// <param name="bitmap">图片</param>
        /// <returns></returns>
        public bool Image(int sheet, int Column, int Row, System.Drawing.Bitmap bitmap)
        {
            SheetCellPar par = new SheetCellPar(sheet, Column, Row, 1, 1);
            CellObj cell = xls.cell.GetCell(par, true, true);
            if (cell == null) { return false; }
            // The bitmap is handed over as it is; this method neither disposes nor copies it, so
            // the caller keeps managing its lifetime.
            cell.SetValueImage(bitmap, 0, 0, 0, 0);
            return true;
        }
        /// <summary>
        /// 图片资源
        /// </summary>
        /// <param name="sheet">工作簿序号</param>
        /// <param name="Column">列名称</param>
        /// <param name="Row">行序号</param>
        /// <param name="bitmap">图片</param>
        /// <returns></returns>
        public bool Image(int sheet, string Column, int Row, System.Drawing.Bitmap bitmap)
        {
            SheetCellPar par = new SheetCellPar(sheet, Column, Row, 1, 1);
            CellObj cell = xls.cell.GetCell(par, true, true);
            if (cell == null) { return false; }
            cell.SetValueImage(bitmap, 0, 0, 0, 0);
            return true;
        }
        /// <summary>
        /// 图片资源
        /// </summary>
        /// <param name="sheet">工作簿名称</param>
        /// <param name="Column">列序号, 从1开始</param>
        /// <param name="Row">行序号, 从1开始</param>
        /// <param name="bitmap">图片</param>
        /// <returns></returns>
        public bool Image(string sheet, int Column, int Row, System.Drawing.Bitmap bitmap)
        {
            SheetCellPar par = new SheetCellPar(sheet, Column, Row, 1, 1);
            CellObj cell = xls.cell.GetCell(par, true, true);
            if (cell == null) { return false; }
            cell.SetValueImage(bitmap, 0, 0, 0, 0);
            return true;
        }
        /// <summary>
        /// 图片资源
        /// </summary>
        /// <param name="sheet">工作簿名称</param>
        /// <param name="Column">列名称</param>
        /// <param name="Row">行序号</param>
        /// <param name="bitmap">图片</param>
        /// <returns></returns>
        public bool Image(string sheet, string Column, int Row, System.Drawing.Bitmap bitmap)
        {
            SheetCellPar par = new SheetCellPar(sheet, Column, Row, 1, 1);
            CellObj cell = xls.cell.GetCell(par, true, true);
            if (cell == null) { return false; }
            cell.SetValueImage(bitmap, 0, 0, 0, 0);
            return true;
        }


        /// <summary>
        /// 创建QRcode二维码
        /// </summary>
        /// <param name="sheet">工作簿序号</param>
        /// <param name="Column">列序号, 从1开始</param>
        /// <param name="Row">行序号, 从1开始</param>
        /// <param name="txt">二维码内容</param>
        /// <returns></returns>
        public bool QRcode(int sheet, int Column, int Row, string txt)
        {
            SheetCellPar par = new SheetCellPar(sheet, Column, Row, 1, 1);
            CellObj cell = xls.cell.GetCell(par, true, true);
            if (cell == null) { return false; }
            // The QR image is built by the cell itself with a fixed 512 argument, and then placed
            // like any other image with four zero arguments. Empty or null text is passed through
            // without a check.
            cell.SetValueImage(cell.CreateQuickMark(txt, 512), 0, 0, 0, 0);
            return true;
        }
        /// <summary>
        /// 创建QRcode二维码
        /// </summary>
        /// <param name="sheet">工作簿序号</param>
        /// <param name="Column">列名称</param>
        /// <param name="Row">行序号</param>
        /// <param name="txt">二维码内容</param>
        /// <returns></returns>
        public bool QRcode(int sheet, string Column, int Row, string txt)
        {
            SheetCellPar par = new SheetCellPar(sheet, Column, Row, 1, 1);
            CellObj cell = xls.cell.GetCell(par, true, true);
            if (cell == null) { return false; }
            cell.SetValueImage(cell.CreateQuickMark(txt, 512), 0, 0, 0, 0);
            return true;
        }
        /// <summary>
        /// 创建QRcode二维码
        /// </summary>
        /// <param name="sheet">工作簿名称</param>
        /// <param name="Column">列序号, 从1开始</param>
        /// <param name="Row">行序号, 从1开始</param>
        /// <param name="txt">二维码内容</param>
        /// <returns></returns>
        public bool QRcode(string sheet, int Column, int Row, string txt)
        {
            SheetCellPar par = new SheetCellPar(sheet, Column, Row, 1, 1);
            CellObj cell = xls.cell.GetCell(par, true, true);
            if (cell == null) { return false; }
            cell.SetValueImage(cell.CreateQuickMark(txt, 512), 0, 0, 0, 0);
            return true;
        }
        /// <summary>
        /// 创建QRcode二维码
        /// </summary>
        /// <param name="sheet">工作簿名称</param>
        /// <param name="Column">列名称</param>
        /// <param name="Row">行序号</param>
        /// <param name="txt">二维码内容</param>
        /// <returns></returns>
        public bool QRcode(string sheet, string Column, int Row, string txt)
        {
            SheetCellPar par = new SheetCellPar(sheet, Column, Row, 1, 1);
            CellObj cell = xls.cell.GetCell(par, true, true);
            if (cell == null) { return false; }
            cell.SetValueImage(cell.CreateQuickMark(txt, 512), 0, 0, 0, 0);
            return true;
        }

        /// <summary>
        /// 创建BarCode条形码码
        /// </summary>
        /// <param name="sheet">工作簿序号</param>
        /// <param name="Column">列序号, 从1开始</param>
        /// <param name="Row">行序号, 从1开始</param>
        /// <param name="txt">条形码内容</param>
        /// <returns></returns>
        public bool BarCode(int sheet, int Column, int Row, string txt)
        {
            SheetCellPar par = new SheetCellPar(sheet, Column, Row, 1, 1);
            CellObj cell = xls.cell.GetCell(par, true, true);
            if (cell == null) { return false; }
            // The barcode follows the same steps as QRcode, with the same fixed 512 argument and
            // zero placement arguments; the text is not checked here.
            cell.SetValueImage(cell.CreateBarCode(txt, 512), 0, 0, 0, 0);
            return true;
        }
        /// <summary>
        /// 创建BarCode条形码码
        /// </summary>
        /// <param name="sheet">工作簿序号</param>
        /// <param name="Column">列名称</param>
        /// <param name="Row">行序号</param>
        /// <param name="txt">条形码内容</param>
        /// <returns></returns>
        public bool BarCode(int sheet, string Column, int Row, string txt)
        {
            SheetCellPar par = new SheetCellPar(sheet, Column, Row, 1, 1);
            CellObj cell = xls.cell.GetCell(par, true, true);
            if (cell == null) { return false; }
            cell.SetValueImage(cell.CreateBarCode(txt, 512), 0, 0, 0, 0);
            return true;
        }
        /// <summary>
        /// 创建BarCode条形码码
        /// </summary>
        /// <param name="sheet">工作簿名称</param>
        /// <param name="Column">列序号, 从1开始</param>
        /// <param name="Row">行序号, 从1开始</param>
        /// <param name="txt">条形码内容</param>
        /// <returns></returns>
        public bool BarCode(string sheet, int Column, int Row, string txt)
        {
            SheetCellPar par = new SheetCellPar(sheet, Column, Row, 1, 1);
            CellObj cell = xls.cell.GetCell(par, true, true);
            if (cell == null) { return false; }
            cell.SetValueImage(cell.CreateBarCode(txt, 512), 0, 0, 0, 0);
            return true;
        }
        /// <summary>
        /// 创建BarCode条形码码
        /// </summary>
        /// <param name="sheet">工作簿名称</param>
        /// <param name="Column">列名称</param>
        /// <param name="Row">行序号</param>
        /// <param name="txt">条形码内容</param>
        /// <returns></returns>
        public bool BarCode(string sheet, string Column, int Row, string txt)
        {
            SheetCellPar par = new SheetCellPar(sheet, Column, Row, 1, 1);
            CellObj cell = xls.cell.GetCell(par, true, true);
            if (cell == null) { return false; }
            cell.SetValueImage(cell.CreateBarCode(txt, 512), 0, 0, 0, 0);
            return true;
        }



        /// <summary>
        /// 数字转A, B, C, ...
        /// </summary>
        /// <param name="number">将转为ABCD样式</param>
        /// <returns></returns>
        public string NumberToABC(int number) { return SuperExcel.ExcelCore.Cell.NumToABC(number); }
        /// <summary>
        /// A, B, C, ... 转数字
        /// </summary>
        /// <param name="ABC">A, B, C, ...</param>
        /// <returns></returns>
        public int ABCToNumber(string ABC) { return SuperExcel.ExcelCore.Cell.ABCToNum(ABC); }
    }
}
