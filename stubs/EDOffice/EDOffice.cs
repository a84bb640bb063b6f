// Stand-in for the EDOffice ActiveX control (an Office document viewer; not its code): the control
// holds one workbook read and written with NPOI and shows its active sheet in a read-only
// DataGridView. Printing goes to the default printer through System.Drawing.Printing (the cell
// texts of the sheet, row by row); with no printer installed PrintOut answers false.
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Windows.Forms;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;

namespace EDOfficeLib
{
    public enum WdPrintOutRange { wdPrintAllDocument = 0, wdPrintSelection = 1, wdPrintCurrentPage = 2, wdPrintFromTo = 3, wdPrintRangeOfPages = 4 }
}

namespace AxEDOfficeLib
{
    public class AxEDOffice : Control
    {
        IWorkbook wb;
        string file = "";
        bool dirty;
        readonly DataGridView view = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, RowHeadersWidth = 50 };

        public AxEDOffice() { Controls.Add(view); }

        public void ShowMenubar(bool show) { }

        public bool NewExcel()
        {
            wb = new HSSFWorkbook();
            wb.CreateSheet("Sheet1");
            file = "";
            dirty = true;
            ShowSheet();
            return true;
        }

        public bool OpenExcel(string path)
        {
            try
            {
                using (var fs = new FileStream(path, FileMode.Open, FileAccess.Read)) wb = WorkbookFactory.Create(fs);
            }
            catch (Exception) { return false; }
            file = path;
            dirty = false;
            ShowSheet();
            return true;
        }

        public bool Save() { return file != "" && SaveAs(file); }

        public bool SaveAs(string path)
        {
            if (wb == null) return false;
            IWorkbook outWb = wb;
            bool x = path.EndsWith(".xlsx", StringComparison.OrdinalIgnoreCase);
            if (x != (wb is XSSFWorkbook)) return false;        // the format follows the workbook held
            using (var fs = new FileStream(path, FileMode.Create, FileAccess.Write)) outWb.Write(fs);
            file = path;
            dirty = false;
            return true;
        }

        public void CloseDoc() { wb = null; file = ""; dirty = false; view.Rows.Clear(); view.Columns.Clear(); }
        public void ExitOfficeApp() { CloseDoc(); }
        public bool IsDirty() { return dirty; }
        public string GetDocumentFullName() { return file; }

        /// <summary>Text of a cell of the active sheet, column and row from 1.</summary>
        public string ExcelGetCellValue(int column, int row)
        {
            ICell c = wb?.GetSheetAt(wb.ActiveSheetIndex).GetRow(row - 1)?.GetCell(column - 1);
            return c == null ? "" : new DataFormatter().FormatCellValue(c);
        }

        public int ExcelGetWorkSheetCount() { return wb == null ? 0 : wb.NumberOfSheets; }

        /// <summary>Makes the sheet active (the index counts from 0, as the callers pass it).</summary>
        public void ExcelActivateWorkSheet(int index)
        {
            if (wb == null || index < 0 || index >= wb.NumberOfSheets) return;
            wb.SetActiveSheet(index);
            ShowSheet();
        }

        /// <summary>Copies the active sheet as tab-separated text.</summary>
        public bool ExcelCopyToClipboard()
        {
            if (wb == null) return false;
            string text = SheetText(wb.GetSheetAt(wb.ActiveSheetIndex));
            if (text == "") return false;
            Clipboard.SetText(text);
            return true;
        }

        static string SheetText(ISheet sh)
        {
            var sb = new System.Text.StringBuilder();
            var f = new DataFormatter();
            for (int r = 0; r <= sh.LastRowNum; r++)
            {
                IRow row = sh.GetRow(r);
                if (row != null) for (int c = 0; c < row.LastCellNum; c++) { if (c > 0) sb.Append('\t'); ICell cell = row.GetCell(c); if (cell != null) sb.Append(f.FormatCellValue(cell)); }
                sb.Append("\r\n");
            }
            return sb.ToString().TrimEnd('\r', '\n');
        }

        /// <summary>Prints the active sheet (wdPrintSelection) or every sheet; fromPage/toPage/pages are not used, copies is the number of copies.</summary>
        public bool PrintOut(EDOfficeLib.WdPrintOutRange range, object fromPage, object toPage, object pages, object copies)
        {
            if (wb == null || PrinterSettings.InstalledPrinters.Count == 0) return false;
            var lines = new System.Collections.Generic.List<string>();
            for (int i = 0; i < wb.NumberOfSheets; i++)
                if (range != EDOfficeLib.WdPrintOutRange.wdPrintSelection || i == wb.ActiveSheetIndex)
                    lines.AddRange(SheetText(wb.GetSheetAt(i)).Split(new[] { "\r\n" }, StringSplitOptions.None));
            using (var doc = new PrintDocument())
            using (var font = new Font("SimSun", 10))
            {
                if (copies is int n && n > 0) doc.PrinterSettings.Copies = (short)n;
                int next = 0;
                doc.PrintPage += (s, e) =>
                {
                    float y = e.MarginBounds.Top;
                    while (next < lines.Count && y + font.Height <= e.MarginBounds.Bottom)
                    {
                        e.Graphics.DrawString(lines[next++].Replace('\t', ' '), font, Brushes.Black, e.MarginBounds.Left, y);
                        y += font.Height;
                    }
                    e.HasMorePages = next < lines.Count;
                };
                doc.Print();
            }
            return true;
        }

        void ShowSheet()
        {
            view.Rows.Clear();
            view.Columns.Clear();
            if (wb == null) return;
            ISheet sh = wb.GetSheetAt(wb.ActiveSheetIndex);
            int cols = 0;
            for (int r = 0; r <= sh.LastRowNum; r++) cols = Math.Max(cols, sh.GetRow(r)?.LastCellNum ?? 0);
            for (int c = 0; c < Math.Max(cols, 1); c++) view.Columns.Add("c" + c, CellReferenceName(c));
            var f = new DataFormatter();
            for (int r = 0; r <= sh.LastRowNum; r++)
            {
                var vals = new object[view.Columns.Count];
                IRow row = sh.GetRow(r);
                for (int c = 0; row != null && c < row.LastCellNum; c++) { ICell cell = row.GetCell(c); vals[c] = cell == null ? "" : f.FormatCellValue(cell); }
                view.Rows[view.Rows.Add(vals)].HeaderCell.Value = (r + 1).ToString();
            }
        }

        static string CellReferenceName(int c) { return NPOI.SS.Util.CellReference.ConvertNumToColString(c); }
    }
}
