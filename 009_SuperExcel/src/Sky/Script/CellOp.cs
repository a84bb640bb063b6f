/*
 * Reads, creates and merges cells of HSSF sheets through NPOI, using 1-based sheet, column and row
 * numbers that are turned into NPOI's 0-based indexes just before each lookup. GetCell resolves a
 * position, moving it to the top-left cell of any merged region that covers it. It then rebuilds
 * the position from the cell found and widens the ranges to that region's size. Region lookups
 * scan the sheet's merged-region list in order and take the first region that contains the point.
 * While walks every row and cell of every sheet and filters the results through Distinct_ExcelOp
 * keyed on the underlying cell before running the callback, and GetAllCell collects what While
 * yields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SuperExcel.NOPI.Excel;
using SuperExcel.NOPI.Excel.Cell;
using NPOI.HSSF.Util;
using NPOI.HSSF.UserModel;
using NPOI.SS.Util;
using SuperExcel.ExcelCore;
using NPOI.SS.UserModel;

namespace Sky.Script
{
	/// <summary>
	/// Cell读写操作
	/// </summary>
	public partial class CellOp : NpBase
	{
		/// <summary>
		/// 构造函数
		/// </summary>
		/// <param name="np"></param>
		public CellOp(NxOp np)
			: base(np)
		{
		}
		/// <summary>
		/// 获取单元格
		/// </summary>
		/// <param name="par">SheetName,StrX, StrY, Xrange, Yrange </param>
		/// <param name="MergerTop">当获取的为合并单元格，如若设置为true，则会正确返回单元格，并设置正确的范围，反之，置为false时Merger则会返回当前左上角的单元格。</param>
		/// <returns>CellObj</returns>
		public CellObj GetCell(SheetCellPar par, bool MergerTop = true, bool isCreate = true)
		{
			// Any exception thrown during the lookup is swallowed and reported as a null result.
			try
			{
				HSSFCell cell = null;
				// True moves a position inside a merged region to the region's top-left cell;
				// false reads exactly the requested position.
				if (MergerTop)
				{
					cell = GetICell(par.SheetNum(np), par.x, par.y, isCreate);
				}
				else
				{
					cell = GetICell_(par.SheetNum(np), par.x, par.y, isCreate);
				}
				if (cell == null)
					return null;
				// Converts the found cell's 0-based indexes back to 1-based, e.g. ColumnIndex 2
				// and RowIndex 4 give x=3, y=5, with both ranges reset to 1 until the merge check
				// below.
				par = new SheetCellPar( cell.Sheet.SheetName , cell.ColumnIndex + 1, cell.RowIndex + 1, 1, 1 );
				CellRangeAddress Mer = this.CellToMergers(np.sheet.NameToNum(cell.Sheet.SheetName), par.x, par.y);
				if (Mer != null)
				{
					// Region bounds are inclusive, so a region over columns 1 to 3 gives Xrange 3.
					par.Xrange = Mer.LastColumn - Mer.FirstColumn + 1;
					par.Yrange = Mer.LastRow - Mer.FirstRow + 1;
				}
				CellObj o = new CellObj(par, cell, np);
				return o;
			}
			catch (Exception)
			{
				return null;
			}
		}
		/// <summary>
		/// 判断能否合并单元格（开始坐标为左上角）
		/// </summary>
		/// <param name="par"></param>
		/// <returns></returns>
		public bool CanMergerCell(SheetCellPar par)
		{
			// Delegates to MergerCellCancel, which removes the merged region covering the cell and
			// returns true, or returns false when the cell is not merged or no region is found.
			return MergerCellCancel(par.SheetNum(np), par.x, par.y);
		}
		/// <summary>
		/// 合并单元格（开始坐标为左上角）
		/// </summary>
		/// <param name="par"></param>
		/// <returns></returns>
		public int MergerCell(SheetCellPar par)
		{
			// End coordinates are inclusive: x=2 with Xrange=3 gives EndX=4, covering columns 2, 3
			// and 4.
			return this.MergerCell(par.SheetNum(np), par.x, par.y, par.x + par.Xrange - 1, par.y + par.Yrange - 1);
		}
		/// <summary>
		/// 在每个单元格执行指定方法
		/// </summary>
		/// <param name="cpu">回调</param>
		public void While(WhileCPU cpu)
		{
			List<CellObj> ol = new List<CellObj>();
			// Sheets are numbered from 1 to SheetCout inclusive.
			for(int i = 1; i <= np.sheet.SheetCout; i++)
			{
				var table = np.sheet.GetSheet(i);
				for (int m = table.FirstRowNum; m <= table.LastRowNum; m++)
				{
					IRow row = table.GetRow(m);
					if (row != null)
					{
						// With isCreate false, positions that hold no cell make GetCell return
						// null and are skipped, so the loop's bounds may safely reach past the
						// row's last cell.
						for (int n = row.FirstCellNum; n <= row.LastCellNum; n++)
						{
							SheetCellPar par = new SheetCellPar(np.sheet.NumToName(i), n + 1, m + 1, 1, 1);
							// Every position inside one merged region resolves to the same
							// top-left cell, so a single region adds several entries here.
							CellObj o = this.GetCell(par, true, false);
							if( o == null )
								continue;
							ol.Add(o);
						}
					}
				}
			}
			// The callback runs only after the whole scan, on entries filtered by Distinct_ExcelOp
			// keyed on the underlying cell.
			foreach (var o in ol.Distinct_ExcelOp(p => p.Cell).ToList())
			{
				cpu(o);
			}
		}
		/// <summary>
		/// 获取所有单元格
		/// </summary>
		/// <returns></returns>
		public List<CellObj> GetAllCell()
		{
			var ol = new List<CellObj>();
			While(delegate(CellObj t)
			{
				ol.Add(t);
			});
			return ol;
		}
		/// <summary>
		/// 获取单元格，可能为组合单元格的顶部
		/// </summary>
		/// <param name="table"></param>
		/// <param name="x"></param>
		/// <param name="y"></param>
		/// <param name="isCreate"></param>
		/// <returns></returns>
		private HSSFCell GetICell(int table, int x, int y, bool isCreate = true)
		{
			// The merged-region check comes first; only an unmerged position falls back to the
			// exact lookup.
			HSSFCell res = this.CellIsMergers(table, x, y, isCreate);
			if (res != null)
			{
				return res;
			}
			return GetICell_(table, x, y, isCreate);
		}
		/// <summary>
		/// 获取单元格
		/// </summary>
		/// <param name="table"></param>
		/// <param name="x"></param>
		/// <param name="y"></param>
		/// <param name="isCreate"></param>
		/// <returns></returns>
		private HSSFCell GetICell_(int table, int x, int y, bool isCreate = true)
		{
			// Coordinates are 1-based; zero or a negative value gives null.
			if (table < 1)
				return null;
			if (x < 1)
				return null;
			if (y < 1)
				return null;
			ISheet sheet = np.sheet.GetSheet(table);
			x--;
			y--;
			IRow r = sheet.GetRow(y);
			// A missing row is created even when isCreate is false, so a plain read can add an
			// empty row to the sheet.
			if (r == null)
				r = sheet.CreateRow(y);
			ICell cell = r.GetCell(x);
			if (cell == null)
			{
				if (isCreate)
				{
					cell = r.CreateCell(x);
				}
				else
				{
					return null;
				}
			}
			return (HSSFCell)cell;
		}
		/// <summary>
		/// 合并单元格
		/// </summary>
		/// <param name="Table"></param>
		/// <param name="StrX">开始坐标</param>
		/// <param name="StrY"></param>
		/// <param name="EndX">结束坐标</param>
		/// <param name="EndY"></param>
		/// <returns></returns>
		private int MergerCell(int Table, int StrX, int StrY, int EndX, int EndY)
		{
			// Any coordinate below 1 returns 0 without merging.
			if (EndY < 1)
				return 0;
			if (EndX < 1)
				return 0;
			if (StrX < 1)
				return 0;
			if (StrY < 1)
				return 0;
			if (Table < 1)
				return 0;
			// Creates each cell of the range beforehand, so every position in the region exists in
			// the sheet.
			for (int i = StrX; i <= EndX; i++)
			{
				for (int j = StrY; j <= EndY; j++)
				{
					this.GetICell(Table, i, j, true);
				}
			}
			StrX--;
			StrY--;
			EndX--;
			EndY--;
			// CellRangeAddress takes first row, last row, first column and last column, which is
			// why the y values come before the x values.
			CellRangeAddress cellRangeAddress =
					new CellRangeAddress(StrY, EndY, StrX, EndX);
			// The top-left cell's style is the template for the region's outer borders and for
			// every cell inside it.
			CellObj cell = np.cell.GetCell(new SheetCellPar(Table,StrX + 1,StrY + 1,1,1) );
			HSSFSheet sheet = np.sheet.GetSheet(Table);
			int res = sheet.AddMergedRegion(cellRangeAddress);

			sheet.SetBorderTopOfRegion(cellRangeAddress, cell.Cell.CellStyle.BorderTop, cell.Cell.CellStyle.TopBorderColor);
			sheet.SetBorderBottomOfRegion(cellRangeAddress, cell.Cell.CellStyle.BorderBottom, cell.Cell.CellStyle.BottomBorderColor);
			sheet.SetBorderLeftOfRegion(cellRangeAddress, cell.Cell.CellStyle.BorderLeft, cell.Cell.CellStyle.LeftBorderColor);
			sheet.SetBorderRightOfRegion(cellRangeAddress, cell.Cell.CellStyle.BorderRight, cell.Cell.CellStyle.RightBorderColor);

			// Copies the top-left style onto each cell of the region, creating rows and cells
			// through HSSFCellUtil as needed.
			for (int rowNum = cellRangeAddress.FirstRow; rowNum <= cellRangeAddress.LastRow; rowNum++)
			{
				IRow row = NPOI.HSSF.Util.HSSFCellUtil
						.GetRow(rowNum, sheet);
				for (int i = cellRangeAddress.FirstColumn; i <= cellRangeAddress.LastColumn; i++)
				{
					NPOI.SS.UserModel.ICell currentCell =
						NPOI.HSSF.Util.HSSFCellUtil.GetCell(row, (short)i);
					currentCell.CellStyle = cell.Cell.CellStyle;
				}
			}
			return res;
		}

		/// <summary>
		/// 返回被合并前的边框内容备份
		/// </summary>
		public class BorDat
		{
			/// <summary>
			/// Pairs one border style with its color.
			/// </summary>
			public BorderStyle bs;
			public short color;
		}
		/// <summary>
		/// 取消合并单元格
		/// </summary>
		/// <param name="Table"></param>
		/// <param name="x"></param>
		/// <param name="y"></param>
		/// <returns></returns>
		private bool MergerCellCancel(int Table, int x, int y)
		{
			ICell cell = this.GetICell(Table, x, y, true);
			// An unmerged cell returns false before the region list is searched.
			if (cell.IsMergedCell == false)
			{
				return false;
			}
			ISheet sheet = np.sheet.GetSheet(Table);
			if (sheet == null)
				return false;
			// RemoveMergedRegion works by position in the sheet's region list, so the index of the
			// first matching region is needed.
			int index = CellToMergersIndex(Table, x, y);
			if (index == -1)
				return false;
			sheet.RemoveMergedRegion(index);
			return true;
		}

		/// <summary>
		/// 获取页的合并单元格
		/// </summary>
		/// <param name="table"></param>
		/// <returns></returns>
		private CellRangeAddress[] GetMergers(int table)
		{
			ISheet sheet =null;
			CellRangeAddress[] res = null;
			sheet = np.sheet.GetSheet(table);
			if (sheet == null)
				return null;
			// Copies the regions in sheet order; the array is empty when the sheet has none.
			res = new CellRangeAddress[sheet.NumMergedRegions];
			for (int i = 0; i < sheet.NumMergedRegions; i++)
			{
				res[i] = sheet.GetMergedRegion(i);
			}
			return res;
		}
		/// <summary>
		/// 判断当前单元格是否为组合单元格的一部分
		/// </summary>
		/// <param name="table"></param>
		/// <param name="x"></param>
		/// <param name="y"></param>
		/// <returns></returns>
		private CellRangeAddress CellToMergers(int table, int x, int y)
		{
			CellRangeAddress[] cms = null;
			if (x < 1)
				return null;
			if (y < 1)
				return null;
			x--;
			y--;
			np.sheet.GetSheet(table);
			cms = this.GetMergers(table);
			if (cms == null)
				return null;
			for (int i = 0; i < cms.Length; i++)
			{
				CellRangeAddress item = cms[i];
				// Bounds are inclusive and 0-based here: position x=3, y=2 becomes (2,1), which
				// matches a region over rows 0 to 1 and columns 1 to 4.
				if (y >= item.FirstRow && y <= item.LastRow)
					if (x >= item.FirstColumn)
						if (x <= item.LastColumn)
							return item;
			}
			return null;
		}

		/// <summary>
		/// 获取当前合并单元格，当前范围在合并单元格的定义数组的序号
		/// </summary>
		/// <param name="table"></param>
		/// <param name="x"></param>
		/// <param name="y"></param>
		/// <returns></returns>
		private int CellToMergersIndex(int table, int x, int y)
		{
			if (x < 1)
				return -1;
			if (y < 1)
				return -1;
			x--;
			y--;
			np.sheet.GetSheet(table);
			CellRangeAddress[] cms = this.GetMergers(table);
			for (int i = 0; i < cms.Length; i++)
			{
				CellRangeAddress item = cms[i];
				if (y >= item.FirstRow && y <= item.LastRow)
					if (x >= item.FirstColumn)
						if (x <= item.LastColumn)
							return i;
			}
			return -1;
		}
		/// <summary>
		/// 获取当前单元格是否为组合单元格，如果是：则获取组合单元格最左上角的单元格
		/// </summary>
		/// <param name="table"></param>
		/// <param name="x"></param>
		/// <param name="y"></param>
		/// <returns></returns>
		private HSSFCell CellIsMergers(int table, int x, int y, bool isCreate = true)
		{
			CellRangeAddress it = this.CellToMergers(table, x, y);
			if (it != null)
			{
				// The region's 0-based first column and row get 1 added because GetICell_ takes
				// 1-based coordinates.
				return GetICell_(table, it.FirstColumn + 1, it.FirstRow + 1, isCreate);
			}
			return null;
		}

	}
}
