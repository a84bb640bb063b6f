/*
 * Wraps Excel interop printing and preview for the workbook reached through the base class's wb,
 * app and exb members. Printf overloads print one sheet by number or name, PrintfAllSheets
 * overloads print the whole workbook, and ShowView overloads open a print preview. ShowPrintConfig
 * takes a PrintConf and chooses one of three paths: one sheet, the whole workbook, or a loop that
 * prints each sheet to a file. It also turns the config's text page fields into PrintOut
 * arguments, using Type.Missing where no bound is given.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Office.Interop.Excel;
using System.Windows.Forms;
using System.IO;

namespace SuperExcel.ExcelCore
{
    public class Print : ExcelExpBase
    {
        public Print(ExcelOpNav exb)
            : base(exb)
        {

        }

        /// <summary>
        /// Sheet numbers index wb.Worksheets, which Excel counts from 1; the sheet is activated,
        /// then pages startPage to endPage print with fenShu as the copy count and a preview when
        /// isVisable is true.
        /// </summary>
        public void Printf(string printName, int sheetNum
            , int startPage, int endPage, int fenShu, bool isVisable, bool isCollateVariant)
        {
            Worksheet ws;

            ws = (Worksheet)wb.Worksheets[sheetNum];

            ws.Activate();
            int breakCount = ws.HPageBreaks.Count;

            ws.PrintOut(startPage, endPage, fenShu, 
                isVisable, printName, false, true, Type.Missing);

        }

        public void ShowPrintForm()
        {

        }

        public void Printf(string printName, string sheetName
            , int startPage, int endPage, int fenShu, bool isVisable, bool isCollateVariant)
        {
            // Resolves the name through exb.Sheet.GetSheetNum and hands off to the numeric
            // overload, so both share one printing path.
            this.Printf(printName, exb.Sheet.GetSheetNum(sheetName)
            , startPage, endPage, fenShu, isVisable, isCollateVariant);
        }

        public void Printf(string printName, int sheetNum
           , int fenShu, bool isVisable, bool isCollateVariant)
        {
            Worksheet ws = (Worksheet)wb.Worksheets[sheetNum];
            // Type.Missing for both page bounds makes Excel print every page of the sheet.
            ws.PrintOut(Type.Missing, Type.Missing, fenShu,
                isVisable, printName, false, isCollateVariant, Type.Missing);

        }

        public void PrintfMyName(string printName, int sheetNum
          , int fenShu, bool isVisable, bool isCollateVariant)
        {
            string dir;
            // Prints to a file rather than the printer: PrintToFile is true, and the output name
            // is GetDirNameNoKZM of exb.file plus an underscore and the sheet number, so if that
            // call returns "book", sheet 3 prints to "book_3".
            dir =CoreSYS.OSEnvironment
                         .GetDirNameNoKZM(exb.file)
                +"_"
                +sheetNum;

            Worksheet ws = 
                (Worksheet)wb.Worksheets[sheetNum];
            ws.PrintOut(Type.Missing, Type.Missing, fenShu,
                isVisable, printName,true, isCollateVariant, dir);
        }

        public void PrintfAllSheets(string printName,
            int startPage, int endPage, int fenShu, bool isVisable, bool isCollateVariant)
        {
            wb.PrintOut(startPage, endPage, fenShu,
                isVisable, printName, false, isCollateVariant, Type.Missing);

        }

        /// <summary>
        /// Object bounds let a caller pass Type.Missing for an open start or end, which the int
        /// overload cannot; ShowPrintConfig relies on this.
        /// </summary>
        public void PrintfAllSheets(string printName,
            object startPage, object endPage, int fenShu, bool isVisable, bool isCollateVariant)
        {
            wb.PrintOut(startPage, endPage, fenShu,
                isVisable, printName, false, isCollateVariant, Type.Missing);

        }

        public void PrintfAllSheets(string printName,
            int fenShu, bool isVisable, bool isCollateVariant)
        {
            wb.PrintOut(Type.Missing, Type.Missing, fenShu,
                isVisable, printName, false, isCollateVariant, Type.Missing);
        }

        public void ShowView(int sheetNum)
        {
            Worksheet ws ;

            try
            {
                // The preview runs only while Excel's window is visible, and any exception from
                // the lookup or preview is swallowed.
                if (this.app.Visible)
                {
                    ws = (Worksheet)wb.Worksheets[sheetNum];
                    ws.PrintPreview(System.Reflection.Missing.Value);
                }
            }
            catch
            {
            }

        }

        public void ShowView()
        {
            Worksheet ws;

            if (this.app.Visible)
            {
                // Previews whichever sheet is active; unlike the numbered overload, exceptions
                // reach the caller.
                ws = (Worksheet)wb.ActiveSheet;
                ws.PrintPreview(System.Reflection.Missing.Value);
            }
        }

        public void ShowHtmlView()
        {
            this.wb.WebPagePreview();
        }

        public void ShowPrintConfig(PrintConf pc)
        {
            string msg = "";
            bool isManySheets = false;
            int sheetNum = 0;
            bool isSelectedSheets = false;
            object startPage, endPage;
            string dir, file, orgFile;

            // Any name containing the all-sheets marker, or the selected-sheets marker, takes the
            // multi-sheet path. Anything else must parse as a sheet number.
            if (pc.workName.Contains("[全部工作表]") || pc.workName == "[选定工作表]")
            {
                isManySheets = true;
                msg = pc.workName;

                if (pc.workName == "[选定工作表]")
                {
                    isSelectedSheets = true;
                }
            }
            else
            {
                // int.Parse throws if workName is neither marker nor a number.
                sheetNum = int.Parse(pc.workName);
                msg = exb.Sheet.GetSheetName(sheetNum);
            }

            // Only the single-sheet path can reach this, because the marker names are never empty;
            // an empty sheet name stops before anything prints.
            if (msg == "") return;

            startPage = Type.Missing;
            endPage = Type.Missing;

            // For any other page type both bounds stay Missing and all pages print. With sPage "3"
            // and ePage left at the constructor's sentinel, startPage is 3 and endPage stays
            // Missing, so printing runs from page 3 to the end.
            if (pc.pageType == PageType.页码范围)
            {
                startPage = int.Parse(pc.sPage);

                if (pc.ePage != "前置")
                {
                    endPage = int.Parse(pc.ePage);
                }
            }
            
            if (!isManySheets)
            {
                ((Worksheet)wb.Worksheets[sheetNum]).PrintOut(startPage, endPage, pc.fenNum,
                          false, pc.defPrintName, false, pc.逐份打印, Type.Missing);
            }
            else if (!isSelectedSheets)
            {
                PrintfAllSheets(pc.defPrintName, startPage, endPage, pc.fenNum,
                          false, pc.逐份打印);
            }
            else
            {
                // For each sheet index from 1 to GetSheetCount, the workbook is saved as a copy
                // and then that sheet is printed to a file by PrintfMyName; fl collects the copies
                // so they can be deleted afterwards.
                List<string> fl = new List<string>();

                dir = CoreSYS.OSEnvironment.GetDirNameNoKZM(exb.file);
                orgFile = exb.file;

                for (int i = 1; i <= exb.Sheet.GetSheetCount(); i++)
                {
                    // The literal "\\\\" yields two backslash characters; for i = 2 the path is
                    // RunPath, the marker folder, dir, "_2" and the extension from GetKZM.
                    file = 
                        CoreSYS.OSEnvironment.RunPath
                        + "_全部工作表\\\\"
                        + dir
                        + "_"
                        + i.ToString()
                        + CoreSYS.OSEnvironment.GetKZM(exb.file);

                    // The folder has to exist before the save into it.
                    CoreSYS.OSEnvironment.CreateDirectory(CoreSYS.OSEnvironment.GetDir(file));

                    this.exb.SaveActiveWorkbookAs(file);

                    PrintfMyName(pc.defPrintName, i, pc.fenNum,
                        false, pc.逐份打印);

                    fl.Add(file);
                }

                // Deletes the original and saves the workbook under orgFile again, writing it back
                // to its first path after the loop saved it elsewhere.
                File.Delete(orgFile);

                exb.SaveActiveWorkbookAs(orgFile);

                foreach (string x in fl)
                    File.Delete(x);
            }
        }

        public void ShowView(string sheetName)
        {
            this.ShowView(exb.Sheet.GetSheetNum(sheetName));
        }
    }
}
