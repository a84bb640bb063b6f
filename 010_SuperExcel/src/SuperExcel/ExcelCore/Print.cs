/*
 * Prints or previews worksheets and whole workbooks through Excel Interop, using the workbook and
 * application held by the base class. Sheet-name overloads look up the sheet number with
 * exb.Sheet.GetSheetNum and pass it to the number overloads. ShowPrintConfig reads a PrintConf and
 * chooses a target and a page range. It then prints one sheet, prints the workbook, or saves a
 * copy for each sheet and prints that sheet to a file before saving the workbook back to its
 * original path.
 */
using System;
using System.Collections.Generic;
using CoreSYS;
using Microsoft.Office.Interop.Excel;
using CoreSYS.Char串;

namespace SuperExcel.ExcelCore
{
	public class Print : ExcelExpBase
	{
		public Print(ExcelOpNav exb) : base(exb)
		{
		}

		public void Printf(string printName, int sheetNum, int startPage, int endPage, int fenShu, bool isVisable, bool isCollateVariant)
		{
			Worksheet worksheet = (Worksheet)wb.Worksheets[sheetNum];
			worksheet.Activate();
			worksheet.HPageBreaks.Count.ToString();
			// PrintOut takes From, To, Copies, Preview, ActivePrinter, PrintToFile, Collate and
			// PrToFileName in that order, so pages startPage to endPage print fenShu times on
			// printName, and isVisable is passed as Preview.
			worksheet.PrintOut(startPage, endPage, fenShu, isVisable, printName, false, true, Type.Missing);
		}

		public void ShowPrintForm()
		{
		}

		public void Printf(string printName, string sheetName, int startPage, int endPage, int fenShu, bool isVisable, bool isCollateVariant)
		{
			Printf(printName, exb.Sheet.GetSheetNum(sheetName), startPage, endPage, fenShu, isVisable, isCollateVariant);
		}

		/// <summary>
		/// Passing Type.Missing for From and To leaves the page range to Excel, which then prints
		/// every page of the sheet.
		/// </summary>
		public void Printf(string printName, int sheetNum, int fenShu, bool isVisable, bool isCollateVariant)
		{
			((Worksheet)wb.Worksheets[sheetNum]).PrintOut(Type.Missing, Type.Missing, fenShu, isVisable, printName, false, isCollateVariant, Type.Missing);
		}

		public void PrintfMyName(string printName, int sheetNum, int fenShu, bool isVisable, bool isCollateVariant)
		{
			// The output path is exb.file passed through GetDirNameNoKZM, then string-table entry
			// 558, then the sheet number. PrintToFile is true, so PrintOut writes to that file.
			string printTitles = CoreSYS.OSEnvironment.GetDirNameNoKZM(exb.file) + PartStrings.SuperExcelStrings.Get(558) + sheetNum;
			((Worksheet)wb.Worksheets[sheetNum]).PrintOut(Type.Missing, Type.Missing, fenShu, isVisable, printName, true, isCollateVariant, printTitles);
		}

		public void PrintfAllSheets(string printName, int startPage, int endPage, int fenShu, bool isVisable, bool isCollateVariant)
		{
			wb.PrintOut(startPage, endPage, fenShu, isVisable, printName, false, isCollateVariant, Type.Missing);
		}

		/// <summary>
		/// The object page bounds let a caller pass Type.Missing for an open end, as
		/// ShowPrintConfig does.
		/// </summary>
		public void PrintfAllSheets(string printName, object startPage, object endPage, int fenShu, bool isVisable, bool isCollateVariant)
		{
			wb.PrintOut(startPage, endPage, fenShu, isVisable, printName, false, isCollateVariant, Type.Missing);
		}

		public void PrintfAllSheets(string printName, int fenShu, bool isVisable, bool isCollateVariant)
		{
			wb.PrintOut(Type.Missing, Type.Missing, fenShu, isVisable, printName, false, isCollateVariant, Type.Missing);
		}

		public void ShowView(int sheetNum)
		{
			// Any exception from the preview is swallowed, and nothing happens while the
			// application is hidden.
			try
			{
				if (app.Visible)
				{
					((Worksheet)wb.Worksheets[sheetNum]).PrintPreview(Type.Missing);
				}
			}
			catch
			{
			}
		}

		public void ShowView()
		{
			if (app.Visible)
			{
				Worksheet worksheet = (Worksheet)wb.ActiveSheet;
				worksheet.PrintPreview(Type.Missing);
			}
		}

		public void ShowView(string sheetName)
		{
			ShowView(exb.Sheet.GetSheetNum(sheetName));
		}

		public void ShowHtmlView()
		{
			wb.WebPagePreview();
		}

		public void ShowPrintConfig(PrintConf pc)
		{
			string text = "";
			bool flag = false;
			int num = 0;
			bool flag2 = false;
			// workName either contains string-table entry 472, which marks a multi-sheet target
			// kept as text, or holds a sheet number. flag2 is set only for the exact literal that
			// starts per-sheet printing.
			if (pc.workName.Contains(PartStrings.SuperExcelStrings.Get(472)))
			{
				flag = true;
				text = pc.workName;
				if (pc.workName == "整个工作簿")
				{
					flag2 = true;
				}
			}
			else
			{
				// For any other text, int.Parse throws FormatException, and nothing here catches
				// it.
				num = int.Parse(pc.workName);
				text = (string)exb.Sheet.GetSheetName(num);
			}
			// An empty sheet name returns without printing anything.
			if (text == "")
			{
				return;
			}
			object obj = Type.Missing;
			object obj2 = Type.Missing;
			// Both bounds stay Type.Missing unless a page range is chosen. An ePage equal to
			// string-table entry 534 keeps the end open, so sPage "3" prints from page 3 to the
			// last page.
			if (pc.pageType == PageType.页码范围)
			{
				obj = int.Parse(pc.sPage);
				if (pc.ePage != PartStrings.SuperExcelStrings.Get(534))
				{
					obj2 = int.Parse(pc.ePage);
				}
			}
			// The single-sheet path passes false for Preview, so the sheet prints without a
			// preview.
			if (!flag)
			{
				((Worksheet)wb.Worksheets[num]).PrintOut(obj, obj2, pc.fenNum, false, pc.defPrintName, false, pc.逐份打印, Type.Missing);
				return;
			}
			if (!flag2)
			{
				PrintfAllSheets(pc.defPrintName, obj, obj2, pc.fenNum, false, pc.逐份打印);
				return;
			}
			string text2 = CoreSYS.OSEnvironment.GetDirNameNoKZM(exb.file);
			string file = exb.file;
			List<string> list = new List<string>();
			// Sheets are counted from 1. For each index i, the active workbook is saved to a copy
			// path ending in i and the original extension, and then sheet i is printed to a file
			// through PrintfMyName.
			for (int i = 1; i <= exb.Sheet.GetSheetCount(); i++)
			{
				string filePath = CoreSYS.OSEnvironment.RunPath + PartStrings.SuperExcelStrings.Get(542) + text2 + PartStrings.SuperExcelStrings.Get(558) + i + PartStrings.SuperExcelStrings.Get(564) + CoreSYS.OSEnvironment.GetKZM(exb.file);
				CoreSYS.OSEnvironment.CreateDirectory(CoreSYS.OSEnvironment.GetDir(filePath));
				exb.SaveActiveWorkbookAs(filePath);
				PrintfMyName(pc.defPrintName, i, pc.fenNum, false, pc.逐份打印);
				list.Add(filePath);
			}
			// The original file is deleted and the workbook is saved back to that path, and then
			// every copy listed in the loop is deleted.
			System.IO.File.Delete(file);
			exb.SaveActiveWorkbookAs(file);
			foreach (string item in list)
			{
				System.IO.File.Delete(item);
			}
		}
	}
}
