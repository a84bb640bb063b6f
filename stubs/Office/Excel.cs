// Stand-in for Microsoft Excel's COM interop (Microsoft.Office.Interop.Excel): there is no Excel here.
// The workbooks live in NPOI (HSSF for .xls, XSSF for .xlsx), with only the members LanriNex calls.
// There is no Excel window: Hwnd is 0, Visible stays false, and printing and previews do nothing
// (no printer or screen to hand them to). Indexes are 1-based as in Excel; NPOI's are 0-based.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using Microsoft.Office.Core;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.SS.Util;
using NPOI.XSSF.UserModel;

namespace Microsoft.Office.Interop.Excel
{
    public enum XlWindowState { xlMaximized = -4137, xlMinimized = -4140, xlNormal = -4143 }
    public enum XlReferenceStyle { xlA1 = 1, xlR1C1 = -4150 }
    public enum XlCorruptLoad { xlNormalLoad = 0, xlRepairFile = 1, xlExtractData = 2 }
    public enum XlSaveAsAccessMode { xlNoChange = 1, xlShared = 2, xlExclusive = 3 }
    public enum XlUnderlineStyle { xlUnderlineStyleNone = -4142, xlUnderlineStyleSingle = 2, xlUnderlineStyleDouble = -4119 }

    public delegate void AppEvents_SheetSelectionChangeEventHandler(object Sh, Range Target);
    public delegate void AppEvents_SheetChangeEventHandler(object Sh, Range Target);
    public delegate void AppEvents_SheetActivateEventHandler(object Sh);

    public class Application
    {
        public Application() { Workbooks = new Workbooks(this); }
        public Workbooks Workbooks { get; private set; }
        public XlWindowState WindowState { get; set; } = XlWindowState.xlNormal;
        public bool Visible { get; set; }
        public bool DisplayAlerts { get; set; } = true;
        public int Hwnd { get { return 0; } }
        public Workbook ActiveWorkbook { get { return Workbooks.list.LastOrDefault(); } }
        public event AppEvents_SheetSelectionChangeEventHandler SheetSelectionChange;
        public event AppEvents_SheetChangeEventHandler SheetChange;
        public event AppEvents_SheetActivateEventHandler SheetActivate;
        internal void Changed(Worksheet sh, Range r) { SheetChange?.Invoke(sh, r); }
        internal void Activated(Worksheet sh) { SheetActivate?.Invoke(sh); }
        internal void Selected(Worksheet sh, Range r) { SheetSelectionChange?.Invoke(sh, r); }
        public void Quit() { foreach (var wb in Workbooks.list.ToList()) wb.Close(false); }
    }

    public class Workbooks : IEnumerable
    {
        internal readonly List<Workbook> list = new List<Workbook>();
        readonly Application app;
        internal Workbooks(Application app) { this.app = app; }
        public int Count { get { return list.Count; } }
        /// <summary>
        /// A name that no open workbook has throws InvalidOperationException here, not the
        /// COMException Excel raises.
        /// </summary>
        public Workbook this[object index] { get { return index is string s ? list.First(w => w.Name == s) : list[Convert.ToInt32(index) - 1]; } }
        public IEnumerator GetEnumerator() { return list.GetEnumerator(); }

        /// <summary>
        /// Only Filename is read, so ReadOnly, Password, CorruptLoad and the rest change nothing
        /// here, unlike Excel.
        /// </summary>
        public Workbook Open(string Filename, object UpdateLinks = null, object ReadOnly = null, object Format = null, object Password = null,
            object WriteResPassword = null, object IgnoreReadOnlyRecommended = null, object Origin = null, object Delimiter = null, object Editable = null,
            object Notify = null, object Converter = null, object AddToMru = null, object Local = null, object CorruptLoad = null)
        {
            if (!File.Exists(Filename)) throw new COMException("找不到文件: " + Filename);
            IWorkbook book;
            using (var fs = File.OpenRead(Filename)) book = WorkbookFactory.Create(fs);
            var wb = new Workbook(app, book, Path.GetFullPath(Filename));
            list.Add(wb);
            return wb;
        }

        /// <summary>
        /// Template is ignored. The new workbook is always an .xls (HSSF) book holding a single
        /// "Sheet1".
        /// </summary>
        public Workbook Add(object Template = null)
        {
            var book = new HSSFWorkbook();
            book.CreateSheet("Sheet1");
            var wb = new Workbook(app, book, null);
            list.Add(wb);
            return wb;
        }
    }

    public interface _Workbook { Sheets Worksheets { get; } }

    public class Workbook : _Workbook
    {
        internal readonly IWorkbook book;
        internal string path;
        public Application Application { get; private set; }
        internal Workbook(Application app, IWorkbook book, string path) { Application = app; this.book = book; this.path = path; Saved = true; Worksheets = new Sheets(this); }
        public Sheets Worksheets { get; private set; }
        public Sheets Sheets { get { return Worksheets; } }
        public string FullName { get { return path ?? Name; } }
        /// <summary>
        /// Every unsaved workbook is named "Book1", whereas Excel counts on to Book2, Book3 and so
        /// on.
        /// </summary>
        public string Name { get { return path == null ? "Book1" : Path.GetFileName(path); } }
        public bool Saved { get; set; }
        public object ActiveSheet { get { return new Worksheet(this, book.GetSheetAt(book.ActiveSheetIndex)); } }

        void Write(string file)
        {
            using (var fs = File.Create(file)) book.Write(fs);
        }
        public void Save() { if (path == null) throw new COMException("工作簿没有文件名"); Write(path); Saved = true; }
        /// <summary>
        /// FileFormat and the extension of Filename are ignored. The book is written in its own
        /// format (.xls or .xlsx), where Excel would convert it.
        /// </summary>
        public void SaveAs(object Filename, object FileFormat = null, object Password = null, object WriteResPassword = null, object ReadOnlyRecommended = null,
            object CreateBackup = null, XlSaveAsAccessMode AccessMode = XlSaveAsAccessMode.xlNoChange, object ConflictResolution = null,
            object AddToMru = null, object TextCodepage = null, object TextVisualLayout = null, object Local = null)
        {
            string file = Path.GetFullPath((string)Filename);
            Write(file);
            path = file;
            Saved = true;
        }
        public void SaveCopyAs(object Filename) { Write((string)Filename); }
        /// <summary>
        /// When SaveChanges is omitted, the workbook closes unsaved without asking, where Excel
        /// would prompt about unsaved changes.
        /// </summary>
        public void Close(object SaveChanges = null, object Filename = null, object RouteWorkbook = null)
        {
            if (SaveChanges is bool save && save)
            {
                if (Filename is string f) SaveAs(f); else Save();
            }
            Application.Workbooks.list.Remove(this);
        }
        /// <summary>No printer: nothing is printed.</summary>
        public void PrintOut(object From = null, object To = null, object Copies = null, object Preview = null, object ActivePrinter = null,
            object PrintToFile = null, object Collate = null, object PrToFileName = null) { }
        /// <summary>No screen to preview on.</summary>
        public void WebPagePreview() { }
    }

    public class Sheets : IEnumerable
    {
        readonly Workbook wb;
        internal Sheets(Workbook wb) { this.wb = wb; }
        public int Count { get { return wb.book.NumberOfSheets; } }
        public object this[object Index]
        {
            get
            {
                int i = Index is string name ? wb.book.GetSheetIndex(name) : Convert.ToInt32(Index) - 1;
                if (i < 0 || i >= Count) throw new COMException("无效的工作表索引: " + Index);
                return new Worksheet(wb, wb.book.GetSheetAt(i));
            }
        }
        public IEnumerator GetEnumerator() { for (int i = 1; i <= Count; i++) yield return this[i]; }

        /// <summary>A new worksheet before Before, after After, or else before the active sheet; it becomes the active sheet.</summary>
        public object Add(object Before = null, object After = null, object Count = null, object Type = null)
        {
            IWorkbook book = wb.book;
            int pos = Before is Worksheet b ? b.Index - 1 : After is Worksheet a ? a.Index : book.ActiveSheetIndex;
            int n = book.NumberOfSheets + 1;
            while (book.GetSheetIndex("Sheet" + n) >= 0) n++;
            ISheet sh = book.CreateSheet("Sheet" + n);
            book.SetSheetOrder(sh.SheetName, pos);
            var ws = new Worksheet(wb, sh);
            ws.Activate();
            wb.Saved = false;
            return ws;
        }
    }

    public interface _Worksheet
    {
        Range Cells { get; }
        Shapes Shapes { get; }
        Range get_Range(object Cell1, object Cell2 = null);
    }

    public class Worksheet : _Worksheet
    {
        internal readonly Workbook wb;
        internal readonly ISheet sheet;
        internal Worksheet(Workbook wb, ISheet sheet) { this.wb = wb; this.sheet = sheet; }
        internal IWorkbook Book { get { return wb.book; } }
        internal int MaxRow { get { return Book is HSSFWorkbook ? 65536 : 1048576; } }
        internal int MaxCol { get { return Book is HSSFWorkbook ? 256 : 16384; } }

        public string Name
        {
            get { return sheet.SheetName; }
            set { Book.SetSheetName(Index - 1, value); wb.Saved = false; }
        }
        public int Index { get { return Book.GetSheetIndex(sheet) + 1; } }
        public Application Application { get { return wb.Application; } }
        public Range Cells { get { return new Range(this, 1, 1, MaxRow, MaxCol, RangeKind.Cells); } }
        public Range Rows { get { return new Range(this, 1, 1, MaxRow, MaxCol, RangeKind.Rows); } }
        public Range Columns { get { return new Range(this, 1, 1, MaxRow, MaxCol, RangeKind.Columns); } }
        public Shapes Shapes { get { return new Shapes(this); } }
        public HPageBreaks HPageBreaks { get { return new HPageBreaks(sheet); } }

        /// <summary>Cell1 and Cell2 are corner ranges, or Cell1 is an address such as "A1" or "A1:C3".</summary>
        public Range get_Range(object Cell1, object Cell2 = null)
        {
            Range a = Cell1 as Range ?? FromAddress((string)Cell1);
            Range b = Cell2 as Range ?? (Cell2 is string s ? FromAddress(s) : a);
            return new Range(this, Math.Min(a.r1, b.r1), Math.Min(a.c1, b.c1), Math.Max(a.r2, b.r2), Math.Max(a.c2, b.c2), RangeKind.Cells);
        }
        Range FromAddress(string address)
        {
            var parts = address.Replace("$", "").Split(':');
            var p = new CellReference(parts[0]);
            var q = parts.Length > 1 ? new CellReference(parts[1]) : p;
            return new Range(this, p.Row + 1, p.Col + 1, q.Row + 1, q.Col + 1, RangeKind.Cells);
        }

        public void Activate()
        {
            int i = Index - 1;
            Book.SetActiveSheet(i);
            for (int k = 0; k < Book.NumberOfSheets; k++) Book.GetSheetAt(k).IsSelected = k == i;
            Application.Activated(this);
        }

        /// <summary>A copy named "名称 (2)" before Before or after After (after this sheet when both are missing).</summary>
        public void Copy(object Before = null, object After = null)
        {
            ISheet copy = Book.CloneSheet(Index - 1);
            int pos = Before is Worksheet b ? b.Index - 1 : After is Worksheet a ? a.Index : Index;
            Book.SetSheetOrder(copy.SheetName, pos);
            wb.Saved = false;
        }

        /// <summary>
        /// With neither Before nor After, the sheet moves to the end of this workbook, whereas
        /// Excel moves it into a new workbook.
        /// </summary>
        public void Move(object Before = null, object After = null)
        {
            int from = Index - 1;
            int pos = Before is Worksheet b ? b.Index - 1 : After is Worksheet a ? a.Index : Book.NumberOfSheets;
            if (pos > from) pos--;
            Book.SetSheetOrder(sheet.SheetName, pos);
            wb.Saved = false;
        }

        /// <summary>
        /// The sheet goes without a confirmation prompt, even while DisplayAlerts is true, unlike
        /// Excel.
        /// </summary>
        public void Delete()
        {
            if (Book.NumberOfSheets == 1) throw new COMException("工作簿至少要含有一张可视工作表");
            int i = Index - 1;
            Book.RemoveSheetAt(i);
            Book.SetActiveSheet(Math.Min(i, Book.NumberOfSheets - 1));
            wb.Saved = false;
        }

        /// <summary>No printer: nothing is printed.</summary>
        public void PrintOut(object From = null, object To = null, object Copies = null, object Preview = null, object ActivePrinter = null,
            object PrintToFile = null, object Collate = null, object PrToFileName = null) { }
        /// <summary>No screen to preview on.</summary>
        public void PrintPreview(object EnableChanges = null) { }

        internal ICell GetCell(int r, int c, bool create)
        {
            IRow row = sheet.GetRow(r - 1) ?? (create ? sheet.CreateRow(r - 1) : null);
            if (row == null) return null;
            return row.GetCell(c - 1) ?? (create ? row.CreateCell(c - 1) : null);
        }
        internal double ColumnPoints(int c) { return sheet.GetColumnWidthInPixels(c - 1) * 0.75; }
        internal double RowPoints(int r) { IRow row = sheet.GetRow(r - 1); return row != null ? row.HeightInPoints : sheet.DefaultRowHeightInPoints; }
    }

    public class HPageBreaks
    {
        readonly ISheet sheet;
        internal HPageBreaks(ISheet sheet) { this.sheet = sheet; }
        public int Count { get { return sheet.RowBreaks.Length; } }
    }

    public class Shapes
    {
        readonly Worksheet ws;
        internal Shapes(Worksheet ws) { this.ws = ws; }

        /// <summary>The picture goes into the sheet's drawing, anchored at the cells under Left/Top and Left+Width/Top+Height (points).</summary>
        public object AddPicture(string Filename, MsoTriState LinkToFile, MsoTriState SaveWithDocument, float Left, float Top, float Width, float Height)
        {
            string ext = Path.GetExtension(Filename).ToLowerInvariant();
            PictureType type = ext == ".jpg" || ext == ".jpeg" ? PictureType.JPEG : ext == ".bmp" ? PictureType.DIB : ext == ".gif" ? PictureType.GIF : PictureType.PNG;
            int pic = ws.Book.AddPicture(File.ReadAllBytes(Filename), type);
            IDrawing drawing = ws.sheet.DrawingPatriarch ?? ws.sheet.CreateDrawingPatriarch();
            int c1, r1, c2, r2;
            int dx1 = Locate(Left, ws.ColumnPoints, true, out c1), dy1 = Locate(Top, ws.RowPoints, false, out r1);
            int dx2 = Locate(Left + Width, ws.ColumnPoints, true, out c2), dy2 = Locate(Top + Height, ws.RowPoints, false, out r2);
            IClientAnchor anchor = drawing.CreateAnchor(dx1, dy1, dx2, dy2, c1, r1, c2, r2);
            return drawing.CreatePicture(anchor, pic);
        }

        /// <summary>0-based cell under the position and the offset into it, in the units of the file format.</summary>
        int Locate(double pt, Func<int, double> size, bool column, out int index)
        {
            index = 1;
            while (pt >= size(index) && size(index) > 0) { pt -= size(index); index++; }
            double frac = pt / Math.Max(size(index), 1);
            index--;
            if (ws.Book is HSSFWorkbook) return (int)(frac * (column ? 1023 : 255));
            return (int)(pt * 12700);
        }
    }

    public enum RangeKind { Cells, Rows, Columns }

    /// <summary>Rows r1..r2 and columns c1..c2 of a worksheet (1-based, inclusive).</summary>
    public class Range : IEnumerable
    {
        internal readonly Worksheet ws;
        internal readonly int r1, c1, r2, c2;
        readonly RangeKind kind;
        internal Range(Worksheet ws, int r1, int c1, int r2, int c2, RangeKind kind) { this.ws = ws; this.r1 = r1; this.c1 = c1; this.r2 = r2; this.c2 = c2; this.kind = kind; }

        public Worksheet Worksheet { get { return ws; } }
        public int Row { get { return r1; } }
        public int Column { get { return c1; } }
        public int Count { get { return kind == RangeKind.Rows ? r2 - r1 + 1 : kind == RangeKind.Columns ? c2 - c1 + 1 : (r2 - r1 + 1) * (c2 - c1 + 1); } }
        public Range Rows { get { return new Range(ws, r1, c1, r2, c2, RangeKind.Rows); } }
        public Range Columns { get { return new Range(ws, r1, c1, r2, c2, RangeKind.Columns); } }
        public Range EntireRow { get { return new Range(ws, r1, 1, r2, ws.MaxCol, RangeKind.Rows); } }
        public Range EntireColumn { get { return new Range(ws, 1, c1, ws.MaxRow, c2, RangeKind.Columns); } }

        /// <summary>Rows[i] / Columns[i] is the i-th row / column; Cells[row, column] a cell counted from the top-left corner.</summary>
        public dynamic this[object RowIndex, object ColumnIndex = null]
        {
            get { return At(RowIndex, ColumnIndex); }
            set { At(RowIndex, ColumnIndex).SetValue(value); }
        }
        Range At(object rowIndex, object columnIndex)
        {
            int i = Convert.ToInt32(rowIndex);
            if (kind == RangeKind.Rows) return new Range(ws, r1 + i - 1, c1, r1 + i - 1, c2, RangeKind.Rows);
            if (kind == RangeKind.Columns) return new Range(ws, r1, c1 + i - 1, r2, c1 + i - 1, RangeKind.Columns);
            int j = columnIndex == null || columnIndex is System.Reflection.Missing ? 1 : Convert.ToInt32(columnIndex);
            return new Range(ws, r1 + i - 1, c1 + j - 1, r1 + i - 1, c1 + j - 1, RangeKind.Cells);
        }

        /// <summary>The cells of the range that hold something (a whole sheet is not walked cell by cell).</summary>
        public IEnumerator GetEnumerator()
        {
            int last = Math.Min(r2, ws.sheet.LastRowNum + 1);
            for (int r = r1; r <= last; r++)
            {
                IRow row = ws.sheet.GetRow(r - 1);
                if (row == null) continue;
                for (int c = c1; c <= Math.Min(c2, (int)row.LastCellNum); c++)
                    if (row.GetCell(c - 1) != null) yield return new Range(ws, r, c, r, c, RangeKind.Cells);
            }
        }

        /// <summary>
        /// Values and styles reach at most 10001 rows by 1001 columns from the top-left corner.
        /// Excel writes the whole range, so for example Cells.Value or a full-column style stops
        /// short here.
        /// </summary>
        IEnumerable<ICell> CellsToWrite()
        {
            for (int r = r1; r <= Math.Min(r2, r1 + 10000); r++)
                for (int c = c1; c <= Math.Min(c2, c1 + 1000); c++)
                    yield return ws.GetCell(r, c, true);
        }
        ICell First { get { return ws.GetCell(r1, c1, false); } }
        internal ICellStyle FirstStyle { get { return First?.CellStyle ?? ws.Book.GetCellStyleAt(0); } }
        void Changed() { ws.wb.Saved = false; }
        internal void Restyle(Action<ICellStyle> change)
        {
            foreach (ICell cell in CellsToWrite())
            {
                ICellStyle st = ws.Book.CreateCellStyle();
                st.CloneStyleFrom(cell.CellStyle);
                change(st);
                cell.CellStyle = st;
            }
            Changed();
        }

        internal void SetValue(object value)
        {
            foreach (ICell cell in CellsToWrite())
            {
                if (value == null || value is System.Reflection.Missing) cell.SetCellType(CellType.Blank);
                else if (value is bool b) cell.SetCellValue(b);
                else if (value is DateTime d) cell.SetCellValue(d);
                else if (value is string s) { if (s.StartsWith("=") && s.Length > 1) cell.SetCellFormula(s.Substring(1)); else cell.SetCellValue(s); }
                else if (value is IConvertible) cell.SetCellValue(Convert.ToDouble(value));
                else cell.SetCellValue(value.ToString());
            }
            Changed();
            ws.Application.Changed(ws, this);
        }

        /// <summary>The text shown in the top-left cell.</summary>
        public object Text
        {
            get
            {
                ICell cell = First;
                if (cell == null) return "";
                return new DataFormatter().FormatCellValue(cell, ws.Book.GetCreationHelper().CreateFormulaEvaluator());
            }
        }

        public Range MergeArea
        {
            get
            {
                for (int i = 0; i < ws.sheet.NumMergedRegions; i++)
                {
                    CellRangeAddress m = ws.sheet.GetMergedRegion(i);
                    if (m.IsInRange(r1 - 1, c1 - 1)) return new Range(ws, m.FirstRow + 1, m.FirstColumn + 1, m.LastRow + 1, m.LastColumn + 1, RangeKind.Cells);
                }
                return new Range(ws, r1, c1, r1, c1, RangeKind.Cells);
            }
        }
        public void Merge(object Across = null)
        {
            if (Across is bool across && across)
                for (int r = r1; r <= r2; r++) ws.sheet.AddMergedRegion(new CellRangeAddress(r - 1, r - 1, c1 - 1, c2 - 1));
            else ws.sheet.AddMergedRegion(new CellRangeAddress(r1 - 1, r2 - 1, c1 - 1, c2 - 1));
            Changed();
        }
        public void UnMerge()
        {
            for (int i = ws.sheet.NumMergedRegions - 1; i >= 0; i--)
            {
                CellRangeAddress m = ws.sheet.GetMergedRegion(i);
                if (m.FirstRow < r2 && m.LastRow >= r1 - 1 && m.FirstColumn < c2 && m.LastColumn >= c1 - 1) ws.sheet.RemoveMergedRegion(i);
            }
            Changed();
        }

        public object ColumnWidth
        {
            get { return ws.sheet.GetColumnWidth(c1 - 1) / 256.0; }
            set { for (int c = c1; c <= c2; c++) ws.sheet.SetColumnWidth(c - 1, (int)(Convert.ToDouble(value) * 256)); Changed(); }
        }
        public object RowHeight
        {
            get { return ws.RowPoints(r1); }
            set { for (int r = r1; r <= r2; r++) (ws.sheet.GetRow(r - 1) ?? ws.sheet.CreateRow(r - 1)).HeightInPoints = (float)Convert.ToDouble(value); Changed(); }
        }
        /// <summary>Distance in points from the left edge of the sheet.</summary>
        public object Left { get { double x = 0; for (int c = 1; c < c1; c++) x += ws.ColumnPoints(c); return x; } }
        /// <summary>Distance in points from the top edge of the sheet.</summary>
        public object Top { get { double y = 0; for (int r = 1; r < r1; r++) y += ws.RowPoints(r); return y; } }

        static readonly int[] xlH = { 1, -4131, -4108, -4152, 5, -4130, 7, -4117 };
        static readonly HorizontalAlignment[] npH = { NPOI.SS.UserModel.HorizontalAlignment.General, NPOI.SS.UserModel.HorizontalAlignment.Left, NPOI.SS.UserModel.HorizontalAlignment.Center, NPOI.SS.UserModel.HorizontalAlignment.Right, NPOI.SS.UserModel.HorizontalAlignment.Fill, NPOI.SS.UserModel.HorizontalAlignment.Justify, NPOI.SS.UserModel.HorizontalAlignment.CenterSelection, NPOI.SS.UserModel.HorizontalAlignment.Distributed };
        static readonly int[] xlV = { -4160, -4108, -4107, -4130, -4117 };
        static readonly VerticalAlignment[] npV = { NPOI.SS.UserModel.VerticalAlignment.Top, NPOI.SS.UserModel.VerticalAlignment.Center, NPOI.SS.UserModel.VerticalAlignment.Bottom, NPOI.SS.UserModel.VerticalAlignment.Justify, NPOI.SS.UserModel.VerticalAlignment.Distributed };
        /// <summary>XlHAlign values (xlHAlignLeft = -4131, xlHAlignCenter = -4108, ...).</summary>
        public object HorizontalAlignment
        {
            get { return xlH[Array.IndexOf(npH, FirstStyle.Alignment)]; }
            set { var a = npH[Array.IndexOf(xlH, Convert.ToInt32(value))]; Restyle(st => st.Alignment = a); }
        }
        /// <summary>XlVAlign values (xlVAlignTop = -4160, xlVAlignCenter = -4108, xlVAlignBottom = -4107, ...).</summary>
        public object VerticalAlignment
        {
            get { return xlV[Array.IndexOf(npV, FirstStyle.VerticalAlignment)]; }
            set { var a = npV[Array.IndexOf(xlV, Convert.ToInt32(value))]; Restyle(st => st.VerticalAlignment = a); }
        }
        public object WrapText
        {
            get { return FirstStyle.WrapText; }
            set { bool w = Convert.ToBoolean(value); Restyle(st => st.WrapText = w); }
        }
        public Borders Borders { get { return new Borders(this); } }
        public Interior Interior { get { return new Interior(this); } }
        public Font Font { get { return new Font(this, 0, 0); } }
        public Characters get_Characters(object Start = null, object Length = null)
        {
            return new Characters(this, Start == null ? 1 : Convert.ToInt32(Start), Length == null ? -1 : Convert.ToInt32(Length));
        }

        /// <summary>
        /// ReferenceStyle, External and RelativeTo are ignored, so xlR1C1 still gives an A1-style
        /// address.
        /// </summary>
        public string get_Address(object RowAbsolute = null, object ColumnAbsolute = null, XlReferenceStyle ReferenceStyle = XlReferenceStyle.xlA1, object External = null, object RelativeTo = null)
        {
            bool ra = !(RowAbsolute is bool r && !r), ca = !(ColumnAbsolute is bool c && !c);
            string A(int row, int col) { return new CellReference(row - 1, col - 1, ra, ca).FormatAsString(); }
            return r1 == r2 && c1 == c2 ? A(r1, c1) : A(r1, c1) + ":" + A(r2, c2);
        }

        /// <summary>Rows (of a row range) or columns (of a column range) move down / right to make room.</summary>
        public object Insert(object Shift = null, object CopyOrigin = null)
        {
            if (kind == RangeKind.Columns) ShiftColumns(c1, c2 - c1 + 1);
            else if (r1 - 1 <= ws.sheet.LastRowNum) ws.sheet.ShiftRows(r1 - 1, ws.sheet.LastRowNum, r2 - r1 + 1, true, false);
            Changed();
            return true;
        }
        /// <summary>The rows (or columns) go and the ones after them move up (left).</summary>
        public object Delete(object Shift = null)
        {
            if (kind == RangeKind.Columns)
            {
                foreach (IRow row in ws.sheet) for (int c = c1; c <= c2; c++) { ICell cell = row.GetCell(c - 1); if (cell != null) row.RemoveCell(cell); }
                ShiftColumns(c2 + 1, c1 - c2 - 1);
            }
            else
            {
                int n = r2 - r1 + 1, last = ws.sheet.LastRowNum;
                for (int r = r1; r <= Math.Min(r2, last + 1); r++) { IRow row = ws.sheet.GetRow(r - 1); if (row != null) ws.sheet.RemoveRow(row); }
                if (r2 <= last) ws.sheet.ShiftRows(r2, last, -n, true, false);
            }
            Changed();
            return true;
        }
        /// <summary>Moves every cell from column 'from' on by n columns (negative: to the left), with the widths.</summary>
        void ShiftColumns(int from, int n)
        {
            int lastCol = 0;
            foreach (IRow row in ws.sheet) lastCol = Math.Max(lastCol, row.LastCellNum);
            var order = Enumerable.Range(from, Math.Max(0, lastCol - from + 1));
            foreach (int c in n > 0 ? order.Reverse() : order)
            {
                foreach (IRow row in ws.sheet)
                {
                    ICell src = row.GetCell(c - 1);
                    if (src == null) continue;
                    ICell dst = row.GetCell(c - 1 + n) ?? row.CreateCell(c - 1 + n);
                    dst.CellStyle = src.CellStyle;
                    switch (src.CellType)
                    {
                        case CellType.Numeric: dst.SetCellValue(src.NumericCellValue); break;
                        case CellType.Boolean: dst.SetCellValue(src.BooleanCellValue); break;
                        case CellType.Formula: dst.SetCellFormula(src.CellFormula); break;
                        case CellType.String: dst.SetCellValue(src.RichStringCellValue); break;
                        default: dst.SetCellType(CellType.Blank); break;
                    }
                    row.RemoveCell(src);
                }
                ws.sheet.SetColumnWidth(c - 1 + n, ws.sheet.GetColumnWidth(c - 1));
            }
        }

        /// <summary>Scrolling to a cell: there is no window, so it is only selected.</summary>
        public object Show() { ws.Application.Selected(ws, this); return true; }
        /// <summary>
        /// Nothing records the selection, so there is no Selection to read back. The call only
        /// raises SheetSelectionChange.
        /// </summary>
        public object Select() { ws.Application.Selected(ws, this); return true; }
    }

    public class Borders
    {
        readonly Range range;
        internal Borders(Range range) { this.range = range; }
        static readonly int[] xl = { -4142, 1, -4115, -4118, 4, 5, -4119, 13 };
        static readonly BorderStyle[] np = { BorderStyle.None, BorderStyle.Thin, BorderStyle.Dashed, BorderStyle.Dotted, BorderStyle.DashDot, BorderStyle.DashDotDot, BorderStyle.Double, BorderStyle.SlantedDashDot };
        /// <summary>XlLineStyle of every edge of every cell (xlContinuous = 1, xlLineStyleNone = -4142, ...).</summary>
        public object LineStyle
        {
            get { int i = Array.IndexOf(np, range.FirstStyle.BorderTop); return i < 0 ? 1 : xl[i]; }
            set
            {
                int i = Array.IndexOf(xl, Convert.ToInt32(value));
                BorderStyle b = i < 0 ? BorderStyle.Thin : np[i];
                range.Restyle(st => { st.BorderTop = b; st.BorderBottom = b; st.BorderLeft = b; st.BorderRight = b; });
            }
        }
    }

    public class Interior
    {
        readonly Range range;
        internal Interior(Range range) { this.range = range; }
        /// <summary>Excel's palette number (1 black, 2 white, 3 red, ...; -4142 no fill); NPOI's palette has the same colours 7 further on.</summary>
        public object ColorIndex
        {
            get { ICellStyle st = range.FirstStyle; return st.FillPattern == FillPattern.NoFill ? -4142 : st.FillForegroundColor - 7; }
            set
            {
                int i = Convert.ToInt32(value);
                range.Restyle(st =>
                {
                    if (i < 1) { st.FillPattern = FillPattern.NoFill; return; }
                    st.FillForegroundColor = (short)(i + 7);
                    st.FillPattern = FillPattern.SolidForeground;
                });
            }
        }
    }

    public class Characters
    {
        readonly Range range;
        readonly int start, length;
        internal Characters(Range range, int start, int length) { this.range = range; this.start = start; this.length = length; }
        public Font Font { get { return new Font(range, start, length); } }
    }

    /// <summary>The font of a range's cells, or of characters start..start+length-1 of its first cell (length 0: the whole cells).</summary>
    public class Font
    {
        readonly Range range;
        readonly int start, length;
        internal Font(Range range, int start, int length) { this.range = range; this.start = start; this.length = length; }
        IWorkbook Book { get { return range.ws.Book; } }

        IFont Current
        {
            get
            {
                IFont cellFont = range.FirstStyle.GetFont(Book);
                ICell cell = range.ws.GetCell(range.r1, range.c1, false);
                if (start > 0 && cell != null && cell.CellType == CellType.String && cell.RichStringCellValue.Length >= start)
                {
                    if (cell.RichStringCellValue is HSSFRichTextString rich && rich.GetFontAtIndex(start - 1) != HSSFRichTextString.NO_FONT)
                        return Book.GetFontAt(rich.GetFontAtIndex(start - 1));
                    if (cell.RichStringCellValue is XSSFRichTextString xrich && xrich.GetFontAtIndex(start - 1) != null)
                        return xrich.GetFontAtIndex(start - 1);
                }
                return cellFont;
            }
        }

        /// <summary>A new font like src (XSSF's CloneStyleFrom would share src's record).</summary>
        IFont Copy(IFont src)
        {
            IFont f = Book.CreateFont();
            f.FontName = src.FontName; f.FontHeightInPoints = src.FontHeightInPoints; f.IsBold = src.IsBold; f.IsItalic = src.IsItalic;
            f.IsStrikeout = src.IsStrikeout; f.Underline = src.Underline; f.Color = src.Color; f.TypeOffset = src.TypeOffset;
            return f;
        }

        void Change(Action<IFont> change)
        {
            if (start > 0)
            {
                ICell cell = range.ws.GetCell(range.r1, range.c1, true);
                IRichTextString rich = cell.RichStringCellValue;
                int end = length < 0 ? rich.Length : Math.Min(rich.Length, start - 1 + length);
                IFont f = Copy(Current);
                change(f);
                rich.ApplyFont(start - 1, end, f);
                cell.SetCellValue(rich);
                range.ws.wb.Saved = false;
                return;
            }
            range.Restyle(st =>
            {
                IFont f = Copy(st.GetFont(Book));
                change(f);
                st.SetFont(f);
            });
        }

        public object Name { get { return Current.FontName; } set { string s = (string)value; Change(f => f.FontName = s); } }
        public object Bold { get { return Current.IsBold; } set { bool b = Convert.ToBoolean(value); Change(f => f.IsBold = b); } }
        public object Italic { get { return Current.IsItalic; } set { bool b = Convert.ToBoolean(value); Change(f => f.IsItalic = b); } }
        public object Strikethrough { get { return Current.IsStrikeout; } set { bool b = Convert.ToBoolean(value); Change(f => f.IsStrikeout = b); } }
        public object Size { get { return Current.FontHeightInPoints; } set { double d = Convert.ToDouble(value); Change(f => f.FontHeightInPoints = d); } }
        /// <summary>Excel's palette number (see Interior.ColorIndex); -4105 is automatic.</summary>
        public object ColorIndex
        {
            get { short c = Current.Color; return c >= 8 && c <= 63 ? c - 7 : -4105; }
            set { int i = Convert.ToInt32(value); Change(f => f.Color = i > 0 ? (short)(i + 7) : NPOI.HSSF.Util.HSSFColor.Automatic.Index); }
        }
        /// <summary>An XlUnderlineStyle; true / false stand for single / none, as in Excel.</summary>
        public object Underline
        {
            get
            {
                switch (Current.Underline)
                {
                    case FontUnderlineType.None: return (int)XlUnderlineStyle.xlUnderlineStyleNone;
                    case FontUnderlineType.Double: return (int)XlUnderlineStyle.xlUnderlineStyleDouble;
                    default: return (int)XlUnderlineStyle.xlUnderlineStyleSingle;
                }
            }
            set
            {
                int u = value is bool b ? (b ? 2 : -4142) : Convert.ToInt32(value);
                Change(f => f.Underline = u == -4142 || u == 0 ? FontUnderlineType.None : u == -4119 ? FontUnderlineType.Double : FontUnderlineType.Single);
            }
        }
    }
}

namespace Microsoft.Office.Core
{
    public enum MsoTriState { msoTrue = -1, msoFalse = 0, msoCTrue = 1, msoTriStateMixed = -2, msoTriStateToggle = -3 }
}
