/*
 * Prints worksheets of the workbook held by the embedded office control according to a PrintConf.
 * A numeric workName picks one 1-based sheet and prints the selection. A workName containing the
 * worksheet marker prints the whole document, or, for the exact full-name marker, saves one copy
 * per sheet, prints each sheet, then reopens the original and deletes the copies.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SuperExcel.ExcelCore;
using CoreSYS;
using System.IO;
using EDOfficeLib;
using AxEDOfficeLib;

namespace TalraTo
{
    public class Print
    {
        /// <summary>
        /// Embedded control through which every print, save and sheet call goes.
        /// </summary>
        private AxEDOffice office;
        private OfficeOp eop;

        /// <summary>
        /// Passes the arguments straight through; Type.Missing leaves a page bound unset.
        /// </summary>
        public bool PrintOut(WdPrintOutRange printRange, object fromPage, object toPage, object pages, object copies)
        {
            return office.PrintOut(printRange, fromPage, toPage, pages, copies);
        }

        public void ShowPrintConfig(PrintConf pc)
        {
            string path = "";
            bool isSpecialArea = false;
            int sheetIndex = 0;
            bool isExist = false;
            object fromPage, toPage;
            string docName, dirName;
            List<string> ls;
            int fileCount;
            string str;
            string[] format;
            if (pc.workName.Contains("工作表"))
            {
                isSpecialArea = true;
                path = pc.workName;
                if (pc.workName == "工作表全名")
                {
                    isExist = true;
                }
            }
            else
            {
                // int.Parse throws on non-numeric text; "3" activates index 2, while a number
                // above the sheet count activates nothing and the current sheet is printed.
                sheetIndex = int.Parse(pc.workName);
                path = pc.workName;
                if (sheetIndex <= office.ExcelGetWorkSheetCount())
                {
                    office.ExcelActivateWorkSheet(sheetIndex - 1);
                }
            }

            if (path == "")
                return;
            fromPage = Type.Missing;
            toPage = Type.Missing;
            // Only page-range mode sets bounds; if ePage still holds the placeholder text,
            // printing runs from sPage to the end.
            if (pc.pageType == PageType.页码范围)
            {
                fromPage = (object)int.Parse(pc.sPage);
                if (pc.ePage != "页码范围")
                {
                    toPage = (object)int.Parse(pc.ePage);
                }
            }
            if (!isSpecialArea)
            {
                PrintOut(WdPrintOutRange.wdPrintSelection, fromPage, toPage, null, (object)pc.fenNum);   //根据页码打印
                return;
            }
            if (!isExist)
            {
                PrintOut(WdPrintOutRange.wdPrintAllDocument, fromPage, toPage, null, (object)pc.fenNum);     //打印全部
                return;
            }
            // Kept so the original workbook can be reopened after the per-sheet saves.
            docName = (string)office.GetDocumentFullName();
            dirName = (string)OSEnvironment.GetDirNameNoKZM(docName);

            ls = new List<string>();
            fileCount = 1;
            // Counts 1 to the sheet count; for sheet 2 the path is RunPath, \tempSuperExcel,
            // dirName, \, "2", the folder suffix and GetKZM(docName) joined.
            while (fileCount <= office.ExcelGetWorkSheetCount())
            {
                format = new string[7];
                format[0] = OSEnvironment.RunPath;
                format[1] = @"\tempSuperExcel";
                format[2] = dirName;
                format[3] = @"\";
                format[4] = fileCount.ToString();
                format[5] = "转PDF临时专用文件夹";
                format[6] = (string)OSEnvironment.GetKZM(docName);
                str = string.Concat(format);
                OSEnvironment.CreateDirectory((string)OSEnvironment.GetDir(str));
                office.SaveAs(str);
                office.ExcelActivateWorkSheet(fileCount - 1);
                PrintOut(WdPrintOutRange.wdPrintSelection, fromPage, toPage, null, (object)pc.fenNum);   //根据页码打印
                ls.Add(str);
                fileCount++;
            }

            // Reopens the original by its saved name before deleting the copies; created
            // directories remain.
            office.CloseDoc();
            office.OpenExcel(docName);
            foreach (string fileToDelete in ls)
            {
                File.Delete(fileToDelete);
            }
        }
    }
}
