/*
 * Inserts and deletes entire rows and columns on a worksheet chosen by 1-based number or by name,
 * and returns a bool for success. Name overloads get the number from exb.Sheet.GetSheetNum and
 * forward the call. Overloads that take a string column convert it with Cell.ABCToNum before the
 * same Range call.
 */
using System;
using Microsoft.Office.Interop.Excel;

namespace SuperExcel.ExcelCore
{
	public class RowColumn : ExcelExpBase
	{
		public RowColumn(ExcelOpNav exb) : base(exb)
		{
		}

		/// <summary>
		/// A blank row is inserted at RowIndex, and that row and every row below it move down by
		/// one. Any exception, including one from a bad sheet number, returns false.
		/// </summary>
		public bool InsertRow(int sheetNum, int RowIndex)
		{
			try
			{
				((Range)((Worksheet)wb.Worksheets[sheetNum]).Rows[RowIndex, Type.Missing]).EntireRow.Insert(Type.Missing, Type.Missing);
				return true;
			}
			catch
			{
				return false;
			}
		}

		public bool InsertRow(string sheetName, int RowIndex)
		{
			return InsertRow(exb.Sheet.GetSheetNum(sheetName), RowIndex);
		}

		public bool InsertColumn(int sheetNum, int ColumnIndex)
		{
			// The sheet lookup is outside the try, so a bad sheetNum throws instead of returning
			// false. Only the insert itself is guarded.
			Worksheet worksheet = (Worksheet)wb.Worksheets[sheetNum];
			try
			{
				((Range)((Range)worksheet.Columns)[ColumnIndex, Type.Missing]).EntireColumn.Insert(Type.Missing, Type.Missing);
				return true;
			}
			catch
			{
				return false;
			}
		}

		public bool InsertColumn(string sheetName, int ColumnIndex)
		{
			return InsertColumn(exb.Sheet.GetSheetNum(sheetName), ColumnIndex);
		}

		/// <summary>
		/// Cell.ABCToNum turns the text ColumnIndex into a column number inside the try, so a
		/// conversion failure returns false.
		/// </summary>
		public bool InsertColumn(int sheetNum, string ColumnIndex)
		{
			Worksheet worksheet = (Worksheet)wb.Worksheets[sheetNum];
			try
			{
				((Range)((Range)((Range)worksheet.Columns)[Cell.ABCToNum(ColumnIndex), Type.Missing]).EntireColumn).Insert(Type.Missing, Type.Missing);
				return true;
			}
			catch
			{
				return false;
			}
		}

		public bool InsertColumn(string sheetName, string ColumnIndex)
		{
			return InsertColumn(exb.Sheet.GetSheetNum(sheetName), ColumnIndex);
		}

		/// <summary>
		/// Deleting the row at RowIndex moves the rows below it up. Because the whole chain is
		/// inside the try, a bad sheet number or row index returns false.
		/// </summary>
		public bool DeleteRow(int sheetNum, int RowIndex)
		{
			try
			{
				((Range)((Range)((Worksheet)((Sheets)wb.Worksheets)[sheetNum]).Rows)[RowIndex, Type.Missing]).EntireRow.Delete(Type.Missing);
				return true;
			}
			catch
			{
				return false;
			}
		}

		public bool DeleteRow(string sheetName, int RowIndex)
		{
			return DeleteRow(exb.Sheet.GetSheetNum(sheetName), RowIndex);
		}

		public bool DeleteColumn(int sheetNum, int ColumnIndex)
		{
			// As in InsertColumn, a bad sheetNum throws here before the guarded delete, and
			// columns to the right move left after the delete.
			Worksheet worksheet = (Worksheet)wb.Worksheets[sheetNum];
			try
			{
				((Range)((Range)worksheet.Columns)[ColumnIndex, Type.Missing]).EntireColumn.Delete(Type.Missing);
				return true;
			}
			catch
			{
				return false;
			}
		}

		public bool DeleteColumn(string sheetName, int ColumnIndex)
		{
			return DeleteColumn(exb.Sheet.GetSheetNum(sheetName), ColumnIndex);
		}

		/// <summary>
		/// A failure in ABCToNum or in the delete returns false, but the sheet lookup above the try
		/// can still throw.
		/// </summary>
		public bool DeleteColumn(int sheetNum, string ColumnIndex)
		{
			Worksheet worksheet = (Worksheet)wb.Worksheets[sheetNum];
			try
			{
				((Range)((Range)((Range)worksheet.Columns)[Cell.ABCToNum(ColumnIndex), Type.Missing]).EntireColumn).Delete(Type.Missing);
				return true;
			}
			catch
			{
				return false;
			}
		}

		public bool DeleteColumn(string sheetName, string ColumnIndex)
		{
			return DeleteColumn(exb.Sheet.GetSheetNum(sheetName), ColumnIndex);
		}
	}
}
