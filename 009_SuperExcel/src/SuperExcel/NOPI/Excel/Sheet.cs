using System.Linq;
using SuperExcel.ExcelCore;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using SuperExcel;
using Sky.Script;

namespace SuperExcel.NOPI.Excel
{
	/// <summary>
	/// Description of Sheets.
	/// </summary>
	public partial class Sheet : NpBase
	{
		/// <summary>
		/// Every member carries NoInlining; keep the attribute on new members so they stay separate
		/// frames in stack traces and profiling.
		/// </summary>
		public Sheet(NxOp np) : base(np) {}

		#region 表格基础操作

		/// <summary>
		/// 表格对象列表
		/// </summary>
		public System.Collections.Generic.List<HSSFSheet> Sheets {
			// Builds a new list from the workbook on every read, so each access costs one pass
			// over all sheets; callers that index it in a loop rebuild it each time.
			get {
                  System.Collections.Generic.List<HSSFSheet> sheet_list = new System.Collections.Generic.List<HSSFSheet>();
                  for (int i = 0; i < SheetCout; i++) 
                  {
                      sheet_list.Add((HSSFSheet) np.excel.GetSheetAt(i));
                  }
                  return sheet_list;
            }
		}

		/// <summary>
		/// 表格名称列表
		/// </summary>
		public System.Collections.Generic.List<string> SheetNames {
			get {
                 System.Collections.Generic.List<string> list = new System.Collections.Generic.List<string>();
                foreach (HSSFSheet item in Sheets) 
                {
                    list.Add(item.SheetName);
                }
                return list;
            }
		}

		/// <summary>
		/// 表格总数
		/// </summary>
		public int SheetCout {
			get { return np.excel.NumberOfSheets; }
		}

		/// <summary>
		///获得表格对象
		/// </summary>
		/// <param name="table">表格索引(从1开始)</param>
		/// <returns></returns>
		public HSSFSheet GetSheet(int table)
		{
			// Valid range is 1..Count; 0, negatives and anything past the last sheet give null
			// instead of throwing.
			if (table > this.Sheets.Count||table < 1)
			{
				return null;
			}
			else
			{
				// Converts the 1-based position to the 0-based index the list uses, e.g. table 3
				// reads Sheets[2].
				table -= 1;
				
				return Sheets[table];
			}
		}

		/// <summary>
		/// 获得表格对象
		/// </summary>
		/// <param name="name">表格名称</param>
		/// <returns></returns>
		public HSSFSheet GetSheet(string name)
		{
			// Name match is exact and case-sensitive; the first sheet with that name wins.
			foreach (var item in Sheets)
			{
				if (item.SheetName == name)
				{
					return item;
				}
			}
			return null;
		}

		/// <summary>
		/// 表格名转表格序数
		/// </summary>
		/// <param name="name">表格名称</param>
		/// <returns></returns>
		public int NameToNum(string name)
		{
            // Returns the 1-based position, so 0 always means "not found"; callers subtract 1 to
            // get the workbook index.
            for (int i = 0; i < Sheets.Count; i++)
            {
                if (Sheets[i].SheetName == name)
                {
                    return i + 1;
                }
            }
            return 0;
		}

		/// <summary>
		///表格序数转表格名 
		/// </summary>
		/// <param name="num">序数(从1开始)</param>
		/// <returns></returns>
		public string NumToName(int num)
		{
			HSSFSheet sheet = GetSheet(num);
			if (sheet != null)
			{
				return sheet.SheetName;
			}
			// An out-of-range position yields an empty string, not null.
			return "";
		}
		
		/// <summary>
		/// 建表
		/// </summary>
		/// <param name="name">表格名称</param>
		/// <returns></returns>
		public HSSFSheet CreateSheet(string name)
		{
			// A name that already exists returns null and leaves the workbook unchanged, so null
			// means "duplicate", not "failed to create".
			if (SheetNames.Where((t) => t == name).Count() == 0)
			{
				np.excel.CreateSheet(name);
			}
			else
			{
				return null;
			}
            // Looks the sheet up again by name so the caller gets the HSSFSheet that now sits in
            // the workbook.
            return GetSheet(name);
		}

		/// <summary>
		/// 删除表格
		/// </summary>
		/// <param name="name">表格名称</param>
		/// <returns></returns>
		public bool DelSheet(string name)
		{
			HSSFSheet sheet = GetSheet(name);
            if (sheet != null)
            {
                // Removes by index, not by the found object; NameToNum finds the same first match
                // as GetSheet, so the index is at least 1 here.
                np.excel.RemoveSheetAt(NameToNum(name) - 1);
                return true;
            }
            return false;
		}

		/// <summary>
		/// 重命令表格
		/// </summary>
		/// <param name="name">原表格名称</param>
		/// <param name="newName">新表格名称</param>
		public void RenName(string name, string newName)
		{
			// An unknown name gives NameToNum 0, so the index passed here is -1.
			np.excel.SetSheetName(NameToNum(name) - 1, newName);
		}

		/// <summary>
		///复制表格
		/// </summary>
		/// <param name="name">原表格名称</param>
		/// <param name="newName">新表格名称</param>
		public HSSFSheet CopySheet(string name, string newName)
		{
			HSSFSheet sheet=GetSheet(name);
			// GetSheet returns null for an unknown name, and the call on it then throws instead of
			// returning null.
			sheet.CopySheet(newName);
			return GetSheet(newName);
		}

		public bool CopySheet2(string name, string newName)
		{
			// Reports success as true when a sheet named newName can be found after the copy.
			var sheet=CopySheet(name, newName);
			if(sheet==null)
			{
				return false;
			}
            return true;
        }
		#endregion

		#region 行列
		/// <summary>
		/// 设置行高
		/// </summary>
		/// <param name="tabName">表格名</param>
		/// <param name="y">行Y(从1开始)</param>
		/// <param name="height">行高</param>
		public void SetRowHeight(string tabName,int y,double height)
		{
			var sheet = np.sheet.GetSheet(tabName);
			if (sheet != null)
			{
				// Row numbers are 1-based here; y=1 addresses NPOI row 0.
				var row = sheet.GetRow(y-1);
				if (row == null)
				{
					sheet.CreateRow(y-1);
				}
				// Reads the row again because the CreateRow result above is not kept.
				row = sheet.GetRow(y-1);
				if (row != null)
				{
					// Height is in points; the double is narrowed to float.
					row.HeightInPoints = (float)height;
				}
			}
		}

		/// <summary>
		/// 设置行高
		/// </summary>
		/// <param name="sheetIndex">行索引(从1开始)</param>
		/// <param name="y">Y(从1开始)</param>
		/// <param name="height">行高</param>
		public void SetRowHeight(int sheetIndex,int y,double height)
		{
            HSSFSheet sheet = np.sheet.GetSheet(sheetIndex);
            if (sheet != null)
            {
                NPOI.SS.UserModel.IRow row = sheet.GetRow(y - 1);
                if (row == null)
                {
                    row = sheet.CreateRow(y - 1);
                }
                if (row != null)
                {
                    row.HeightInPoints = (float)height;
                }
            }
		}

		/// <summary>
		/// 获得行高
		/// </summary>
		/// <param name="tabName">表格名</param>
		/// <param name="y">行Y(从1开始)</param>
		/// <returns></returns>
		public double GetRowHeight(string tabName,int y)
		{
			var sheet = np.sheet.GetSheet(tabName);
			if (sheet != null)
			{
				// A row that was never created makes GetRow return null; the sheet's default height
				// is returned then, so -1 only signals a missing sheet.
				var row = sheet.GetRow(y-1);
				return row == null ? sheet.DefaultRowHeightInPoints : row.HeightInPoints;
			}
			return -1;
		}

		/// <summary>
		/// 获得行高
		/// </summary>
		/// <param name="sheetIndex">行索引(从1开始)</param>
		/// <param name="y">Y(从1开始)</param>
		/// <returns></returns>
		public double GetRowHeight(int sheetIndex,int y)
		{
			var sheet = np.sheet.GetSheet(sheetIndex);
			if (sheet != null)
			{
				var row = sheet.GetRow(y-1);
				return row == null ? sheet.DefaultRowHeightInPoints : row.HeightInPoints;
			}
			return -1;
		}

		/// <summary>
		/// 设置列宽
		/// </summary>
		/// <param name="tabName">表格名</param>
		/// <param name="x">列X(从1开始)</param>
		/// <param name="width">列宽</param>
		/// <param name="par">参数</param>
		public void SetColumnWidth(string tabName, int x, double width,int par=256)
		{
			var sheet = (HSSFSheet)np.sheet.GetSheet(tabName);
			if (sheet != null)
			{
				// NPOI widths are in 1/256 of a character; with the default par of 256, a width of
				// 10.5 becomes 2688 units. The result is truncated toward zero.
				sheet.SetColumnWidth(x-1, (int)(width * par));
			}
		}

		/// <summary>
		/// 设置列宽
		/// </summary>
		/// <param name="tabName">表格名</param>
		/// <param name="xABC">列X(A1)</param>
		/// <param name="width">列宽</param>
		/// <param name="par">参数</param>
		public void SetColumnWidth(string tabName, string xABC, double width,int par=256)
		{
			// ABCToNum's result is passed as is, and the int overload subtracts 1, so the column
			// index passed to NPOI is one below the ABCToNum value.
			this.SetColumnWidth(tabName,Sky.Script.CellPar.ABCToNum(xABC),width,par);
		}

		/// <summary>
		/// 设置列宽
		/// </summary>
		/// <param name="sheetIndex">行索引(从1开始)</param>
		/// <param name="y">列Y(从1开始)</param>
		/// <param name="width">列宽</param>
		/// <param name="par">参数</param>
		public void SetColumnWidth(int sheetIndex,int y, double width,int par=256)
		{
			HSSFSheet sheet = null;
			if ((sheet = (HSSFSheet)np.sheet.GetSheet(sheetIndex)) != null)
			{
				sheet.SetColumnWidth(y - 1, (int)(width * par));
            }
		}
		/// <summary>
		/// 设置列宽
		/// </summary>
		/// <param name="sheetIndex">行索引(从1开始)</param>
		/// <param name="xABC">列X(A1)</param>
		/// <param name="width">列宽</param>
		/// <param name="par">参数</param>
		public void SetColumnWidth(int sheetIndex,string xABC, int width,int par=256)
		{
			// Same as the name-based overload: ABCToNum's result is passed as is, minus 1 in the
			// overload called.
			this.SetColumnWidth(sheetIndex,Sky.Script.CellPar.ABCToNum(xABC),width,par);
		}

		/// <summary>
		/// 获得列宽
		/// </summary>
		/// <param name="tabName">表格名</param>
		/// <param name="x">列X(从1开始)</param>
		/// <returns></returns>
		public double GetColumnWidth(string tabName, int x)
		{
            HSSFSheet sheet = (HSSFSheet)np.sheet.GetSheet(tabName);
            if (sheet != null)
			{
				// Divides by 256 regardless of the par used when setting, so the round trip
				// matches only for par=256; e.g. 2688 units reads back as 10.5.
				return sheet.GetColumnWidth(x - 1) / 256d;
			}
			return -1;
		}

		/// <summary>
		/// 获得列宽
		/// </summary>
		/// <param name="sheetIndex">行索引(从1开始)</param>
		/// <param name="x">列X(从1开始)</param>
		/// <returns></returns>
		public double GetColumnWidth(int sheetIndex, int x)
		{
			var sheet = np.sheet.GetSheet(sheetIndex);
			if (sheet != null)
			{
				return sheet.GetColumnWidth(x-1)/256d;
			}
			return -1;
		}

		/// <summary>
		/// 获得行全部单元对象
		/// </summary>
		/// <param name="sheet_">表格(从1开始)</param>
		/// <param name="y">行Y(从1开始)</param>
		/// <returns></returns>
		public System.Collections.Generic.List<CellObj> GetRowXCells(int sheet_, int y)
		{
			var list = new System.Collections.Generic.List<CellObj>();
			var sheet = np.sheet.GetSheet(sheet_);
			var row = sheet.GetRow(y - 1);
			if (row != null)
			{
				// Uses <= LastCellNum, and LastCellNum is one past the last cell in NPOI, so one
				// extra position past the end is also requested.
				for (int i = row.FirstCellNum; i <= row.LastCellNum; i++)
				{
					// Sheet, column and row are all passed 1-based, as a single 1x1 cell.
					var par = new Sky.Script.SheetCellPar(np.sheet.NumToName(sheet_), i + 1,y, 1, 1);
					Sky.Script.CellObj cell = np.cell.GetCell(par, true, false);
					if (cell != null)
					{
						list.Add(cell);
					}
				}
			}
			// A merged region can come back once for each column it covers; duplicates keyed by
			// Cell are removed so each one appears once.
			return list.Distinct_ExcelOp((t)=>t.Cell).ToList();
        }
		/// <summary>
		/// 获得列全部单元对象
		/// </summary>
		/// <param name="sheet_">表格(从1开始)</param>
		/// <param name="x">列X(从1开始)</param>
		/// <returns></returns>
		public System.Collections.Generic.List<CellObj> GetColumnXCells(int sheet_, int x)
		{
			var list = new System.Collections.Generic.List<CellObj>();
			var sheet = np.sheet.GetSheet(sheet_);
			// Only rows that exist are visited; gaps between FirstRowNum and LastRowNum are
			// skipped.
			for (int j = sheet.FirstRowNum; j <= sheet.LastRowNum; j++)
			{
				NPOI.SS.UserModel.IRow row = sheet.GetRow(j);
				if (row != null)
				{
					var par = new Sky.Script.SheetCellPar(np.sheet.NumToName(sheet_), x, j + 1, 1, 1);
					Sky.Script.CellObj cell = np.cell.GetCell(par, true, false);
					if (cell != null)
					{
						list.Add(cell);
					}
				}
			}
            // Removes repeats that come from a merged region spanning several rows.
            return list.Distinct_ExcelOp((t)=>t.Cell).ToList();
        }

		/// <summary>
		/// 插入行
		/// </summary>
		/// <param name="sheet">表格(从1开始)</param>
		/// <param name="columnX">行Y(从1开始)</param>
		/// <param name="num">行数量</param>
		public void InsertRowX(int sheet,int columnX,int num = 1) 
		{
            HSSFSheet s = GetSheet(sheet);
            int y = columnX - 1;
            // Inserting past the last used row does nothing, because there are no rows below it to
            // push down.
            if (y <= s.LastRowNum)
            { 
               // Moves everything from the insert row to the end down by num, keeping row heights.
               // This leaves num empty rows starting at columnX.
               s.ShiftRows(y, s.LastRowNum, num, true, true, true);
            }
		}

		/// <summary>
		/// 删除行
		/// </summary>
		/// <param name="sheet">表格</param>
		/// <param name="columnX">行Y</param>
		public void DeleteRowX(int sheet,int columnX) 
		{
			var sheetT = GetSheet(sheet);
			var list = GetRowXCells(sheet, columnX);
			foreach (var item in list)
			{
				// Each cell's par is passed to CanMergerCell before the shift; its effect on
				// merged regions is decided there.
				np.cell.CanMergerCell(item.par);
			}
			// Shifts from index columnX, the 0-based index of the row below the 1-based target, up
			// by one so it writes over the target.
			sheetT.ShiftRows(columnX, sheetT.LastRowNum, -1);
		}

		/// <summary>
		/// 复制行 
		/// </summary>
		/// <param name="sheet">表格</param>
		/// <param name="codeY">被复制行Y(从1开始)</param>
		/// <param name="toY">复制到行Y(从1开始)</param>
		public void CopyRow(int sheet, int codeY, int toY,bool isSetRowHeight=true) 
		{
			var sheetT = GetSheet(sheet);
			// NPOI takes 0-based rows, so both arguments drop by one.
			sheetT.CopyRow(codeY-1, toY-1);
			if (isSetRowHeight)
			{
				// The height is read after the copy and written to the target, so the target ends
				// up with the source row's height. A missing source row gives the default height.
				double h = GetRowHeight(sheetT.SheetName, codeY);
				SetRowHeight(sheetT.SheetName, toY, h);
			}
		}

		/// <summary>
		/// 复制行 
		/// </summary>
		/// <param name="sheet">表格</param>
		/// <param name="codeY">被复制行Y(从1开始)</param>
		/// <param name="toY">复制到行Y(从1开始)</param>
		/// <param name="Num">复制数量</param>
		public void CopyRows(int sheet, int codeY, int toY,int Num,bool isSetRowHeight=true)
		{
			for (int i = 0; i < Num; i++) 
			{
				// Uses the same source row each time, so Num identical copies fill toY..toY+Num-1.
				CopyRow(sheet, codeY, toY+i, isSetRowHeight);
			}
		}

		/// <summary>
		/// 复制行 
		/// </summary>
		/// <param name="sheet">表格</param>
		/// <param name="codeY">被复制行Y(从1开始)</param>
		/// <param name="curY">当前行Y(从1开始)</param>
		public void CopyRowNew(int sheet, int codeY, int curY, int num = 1)
		{
			this.CopyRowNew(sheet,codeY,curY,num,(Sheet.ifClear)null);
        }

		/// <summary>
		/// 复制行 
		/// </summary>
		/// <param name="sheet">表格</param>
		/// <param name="codeY">被复制行Y(从1开始)</param>
		/// <param name="curY">当前行Y(从1开始)</param>
		/// <param name="isClsfun">合并单元判断方法</param>
		public void CopyRowNew(int sheet, int codeY, int curY, int num, ifClear isClsfun)
		{
			HSSFSheet sheetTemp = np.sheet.GetSheet(sheet);
			NPOI.SS.UserModel.IRow row = sheetTemp.GetRow(codeY - 1);
			if (row == null)
			{
				// Creates an empty source row so its cell range can be read. For a new row,
				// FirstCellNum and LastCellNum leave the loop below empty.
				row = sheetTemp.CreateRow(codeY - 1);
			}
			var list = new System.Collections.Generic.List<CellObj>();
			// Uses < here, unlike GetRowXCells, because LastCellNum is already exclusive.
			for (int i = row.FirstCellNum; i < row.LastCellNum; i++)
			{
				Sky.Script.SheetCellPar par = new Sky.Script.SheetCellPar(sheet, i + 1, codeY, 1, 1);
				CellObj cell = np.cell.GetCell(par, true, false);
				if (cell != null)
				{
					list.Add(cell);
				}
			}
			// Removes repeats by their string form so a merged cell is copied once rather than
			// once per column it covers.
			list = LinqExp.SysDis(list, (t) => t.ToString()).ToList();

			foreach (var item in list)
			{
				bool isclear = false;
				for (int i = 0; i < num; i++) 
				{
					Sky.Script.SheetCellPar to_par = new Sky.Script.SheetCellPar(sheet, item.par.x, curY + i, 1, 1);
					if (isClsfun != null)
					{
						// Without a callback, isclear stays false for every target.
						isclear = isClsfun(item, to_par);
                    }
                    // Each distinct source cell is copied into the same column on num target rows,
                    // curY..curY+num-1.
                    item.Copy(to_par, isclear, true, true);
                }
            }
		}

		/// <summary>
		/// 复制行 
		/// </summary>
		/// <param name="sheet">表格</param>
		/// <param name="codeY">被复制行Y(从1开始)</param>
		/// <param name="curY">当前行Y(从1开始)</param>
		/// <param name="isClsfun">合并单元判断方法</param>
		public void CopyRowNew2(int sheet, int codeY, int curY,int num, ifClear isClsfun)
		{
			for (int i = 0; i < num; i++) 
			{
				// Copies a block one to one: source row codeY+i goes to curY+i. This differs from
				// CopyRowNew with num>1, which repeats a single source row.
				CopyRowNew(sheet, codeY+i, curY+i, 1, isClsfun);
			}
		}
		/// <summary>
		/// 插入,复制行
		/// </summary>
		public void InsertRowX(int sheet, int codeY, int toY, int num, bool isClear)
		{
            for (int i = 0; i < num; i++) 
			{
				// isClear is not used; the same source row is copied num times, much like
				// CopyRows.
				CopyRow(sheet, codeY, toY + i, true);
            }
		}
		/// <summary>
		/// 插入,复制行
		/// </summary>
		public void InsertRowX2(int sheet, int codeY, int toY, int num)
		{
            for (int i = 0; i < num; i++)
            {
                CopyRow(sheet, codeY + i, toY + i, true);
            }
        }

		/// <summary>
		/// 插入,复制行
		/// </summary>
		/// <param name="sheet">表格</param>
		/// <param name="codeY">源行Y(从1开始)</param>
		/// <param name="curY">当前行Y(从1开始)</param>
		/// <param name="num">行数量</param>
		public void InsertAndCopyNew(int sheet, int codeY, int curY, int num=1)
		{
			this.InsertAndCopyNew(sheet,codeY,curY,num,(Sheet.ifClear)null);
		}

		/// <summary>
		/// 插入,复制行
		/// </summary>
		/// <param name="sheet">表格</param>
		/// <param name="codeY">源行Y(从1开始)</param>
		/// <param name="curY">当前行Y(从1开始)</param>
		/// <param name="num">行数量</param>
		/// <param name="isClsfun">合并单元判断方法</param>
		public void InsertAndCopyNew(int sheet, int codeY, int curY, int num, ifClear isClsfun)
		{
			// Opens num empty rows first and then fills them, in that order. If codeY is at or
			// below curY, the insert has moved the source down by num, so codeY no longer points
			// at the original row.
			this.InsertRowX(sheet, curY, num);
			this.CopyRowNew(sheet, codeY, curY, num, isClsfun);
		}

		/// <summary>
		/// 插入,复制行
		/// </summary>
		/// <param name="sheet">表格</param>
		/// <param name="codeY">源行Y(从1开始)</param>
		/// <param name="curY">当前行Y(从1开始)</param>
		/// <param name="num">行数量</param>
		/// <param name="isClsfun">合并单元判断方法</param>
		public void InsertAndCopyNew2(int sheet, int codeY, int curY, int num, ifClear isClsfun)
		{
			// Same insert-then-copy order as above. Here every source row codeY..codeY+num-1 is
			// read after the shift as well.
			this.InsertRowX(sheet, curY, num);
			this.CopyRowNew2(sheet, codeY, curY, num, isClsfun);
		}
		#endregion
	}
}
