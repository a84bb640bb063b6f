/*
 * Places image files onto worksheets of the workbook held through the ExcelExpBase base, either at
 * a cell's top-left corner or at explicit coordinates, and reports where a cell sits. The
 * sheet-name and SheetCell overloads resolve a sheet number and delegate to the numeric versions.
 * The insert methods return false on any exception instead of throwing.
 */
using CoreSYS;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Excel;
using System;
using System.Data.OleDb;
using System.Drawing;
using System.Windows.Forms;

namespace SuperExcel.ExcelCore
{
	public class Picture : ExcelExpBase
	{
		public Picture(ExcelOpNav exb)
			: base(exb)
		{
		}

		public bool InsertPicture(int sheetNum, Cell cell, string picFile, float width, float height)
		{
			bool result;
			try
			{
				Worksheet worksheet = (Worksheet)wb.Worksheets[sheetNum];
				// Cells takes the row first, so cell.y is the row and cell.x the column.
				Range range = (Range)worksheet.Cells[cell.y, cell.x];
				float left = Convert.ToSingle(range.Left);
				float top = Convert.ToSingle(range.Top);
				// The picture is embedded rather than linked (LinkToFile false, SaveWithDocument
				// true), so the workbook keeps it if picFile is later removed.
				worksheet.Shapes.AddPicture(picFile, MsoTriState.msoFalse, MsoTriState.msoTrue, left, top, width, height);
				result = true;
			}
			catch
			{
				result = false;
			}
			return result;
		}

		public bool InsertPicture(string sheetName, Cell cell, string picFile, float width, float height)
		{
			return InsertPicture(exb.Sheet.GetSheetNum(sheetName), cell, picFile, width, height);
		}

		public bool InsertPicture(SheetCell sheetCell, string picFile, float width, float height)
		{
			// A null SheetCell yields false without touching Excel.
			return (sheetCell != null) ? InsertPicture(sheetCell.sheetNum, sheetCell.cell, picFile, width, height) : false;
		}

		public bool InsertPicture(int sheetNum, string picFile, float x, float y, float width, float height)
		{
			bool result;
			try
			{
				((_Worksheet)(Worksheet)wb.Worksheets[sheetNum]).Shapes.AddPicture(picFile, MsoTriState.msoFalse, MsoTriState.msoTrue, x, y, width, height);
				result = true;
			}
			catch
			{
				result = false;
			}
			return result;
		}

		public bool InsertPicture(string sheetName, string picFile, float x, float y, float width, float height)
		{
			return InsertPicture(exb.Sheet.GetSheetNum(sheetName), picFile, x, y, width, height);
		}

		public PointF GetCellXY(int sheetNum, Cell cell)
		{
			Range range = (Range)((Worksheet)wb.Worksheets[sheetNum]).Cells[cell.y, cell.x];
			// Left and Top are the cell's offsets in the sheet, the same coordinates AddPicture
			// takes, so this result can feed the x/y insert overload.
			return new PointF(Convert.ToSingle(range.Left), Convert.ToSingle(range.Top));
		}

		public PointF GetCellXY(string sheetName, Cell cell)
		{
			return GetCellXY(exb.Sheet.GetSheetNum(sheetName), cell);
		}

		public PointF GetCellXY(SheetCell sheetCell)
		{
			return GetCellXY(sheetCell.sheetNum, sheetCell.cell);
		}
	}
}
