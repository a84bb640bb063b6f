// Stand-in for Aspose.Cells (paid, never used here): the workbook is read and written with NPOI;
// a sheet is drawn with System.Drawing (column widths, row heights, merges, fills, borders, text)
// and saved as an image, or as a PDF whose pages are those images.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using NPOI.SS.UserModel;
using NPOI.SS.Util;
using NPOI.XSSF.UserModel;

namespace Aspose.Cells
{
    public enum SaveFormat { Xlsx, Pdf }

    public enum PrintingPageType { Default, IgnoreBlank, IgnoreStyle }

    public class Worksheet
    {
        internal Worksheet(ISheet sheet) { Sheet = sheet; }
        internal ISheet Sheet { get; }
        public string Name { get { return Sheet.SheetName; } }
    }

    public class WorksheetCollection
    {
        readonly List<Worksheet> list = new List<Worksheet>();
        internal WorksheetCollection(IWorkbook wb) { for (int i = 0; i < wb.NumberOfSheets; i++) list.Add(new Worksheet(wb.GetSheetAt(i))); }
        public int Count { get { return list.Count; } }
        public Worksheet this[int index] { get { return list[index]; } }
    }

    public class Workbook
    {
        readonly IWorkbook wb;
        public Workbook(string file)
        {
            using (var fs = new FileStream(file, FileMode.Open, FileAccess.Read)) wb = WorkbookFactory.Create(fs);
            Worksheets = new WorksheetCollection(wb);
        }
        public WorksheetCollection Worksheets { get; }

        public void Save(string file, SaveFormat format)
        {
            if (format == SaveFormat.Pdf)
            {
                // Every sheet becomes exactly one PDF page at 150 dpi, however large. Aspose
                // instead paginates each sheet by its page setup unless it is told to put one
                // sheet on each page.
                var op = new Rendering.ImageOrPrintOptions { OnePagePerSheet = true, HorizontalResolution = 150, VerticalResolution = 150 };
                var pages = new List<Bitmap>();
                foreach (var ws in Worksheets.list()) pages.Add(Rendering.SheetRender.Draw(ws.Sheet, op));
                Rendering.Pdf.Write(file, pages, 150);
                foreach (var p in pages) p.Dispose();
                return;
            }
            // A workbook not read as xlsx is rebuilt through Copy. That keeps values, formulas,
            // fonts, alignment, border presence, number formats, merges, widths and heights, and
            // drops fills, colors and everything else, while Aspose keeps the whole workbook.
            IWorkbook outWb = wb is XSSFWorkbook ? wb : Copy(wb, new XSSFWorkbook());
            using (var fs = new FileStream(file, FileMode.Create, FileAccess.Write)) outWb.Write(fs);
        }

        /// <summary>Copies values, formulas, styles, merges, widths and heights into another workbook format.</summary>
        static IWorkbook Copy(IWorkbook from, IWorkbook to)
        {
            var styles = new Dictionary<short, ICellStyle>();
            var fonts = new Dictionary<short, IFont>();
            for (int s = 0; s < from.NumberOfSheets; s++)
            {
                ISheet a = from.GetSheetAt(s), b = to.CreateSheet(a.SheetName);
                for (int r = a.FirstRowNum; r <= a.LastRowNum; r++)
                {
                    IRow ra = a.GetRow(r);
                    if (ra == null) continue;
                    IRow rb = b.CreateRow(r);
                    rb.Height = ra.Height;
                    for (int c = Math.Max(0, (int)ra.FirstCellNum); c < ra.LastCellNum; c++)
                    {
                        ICell ca = ra.GetCell(c);
                        if (ca == null) continue;
                        ICell cb = rb.CreateCell(c);
                        switch (ca.CellType)
                        {
                            case CellType.Numeric: cb.SetCellValue(ca.NumericCellValue); break;
                            case CellType.Boolean: cb.SetCellValue(ca.BooleanCellValue); break;
                            case CellType.Formula: cb.SetCellFormula(ca.CellFormula); break;
                            case CellType.String: cb.SetCellValue(ca.StringCellValue); break;
                        }
                        short si = ca.CellStyle.Index;
                        if (!styles.TryGetValue(si, out ICellStyle st))
                        {
                            st = to.CreateCellStyle();
                            ICellStyle sa = ca.CellStyle;
                            st.Alignment = sa.Alignment; st.VerticalAlignment = sa.VerticalAlignment; st.WrapText = sa.WrapText;
                            st.BorderLeft = sa.BorderLeft; st.BorderRight = sa.BorderRight; st.BorderTop = sa.BorderTop; st.BorderBottom = sa.BorderBottom;
                            st.DataFormat = to.CreateDataFormat().GetFormat(sa.GetDataFormatString() ?? "General");
                            short fi = sa.FontIndex;
                            if (!fonts.TryGetValue(fi, out IFont f))
                            {
                                IFont fa = from.GetFontAt(fi);
                                f = to.CreateFont();
                                f.FontName = fa.FontName; f.FontHeight = fa.FontHeight; f.IsBold = fa.IsBold; f.IsItalic = fa.IsItalic; f.Underline = fa.Underline;
                                fonts[fi] = f;
                            }
                            st.SetFont(f);
                            styles[si] = st;
                        }
                        cb.CellStyle = st;
                    }
                }
                for (int c = 0; c < 256; c++) if (a.GetColumnWidth(c) != a.DefaultColumnWidth * 256) b.SetColumnWidth(c, a.GetColumnWidth(c));
                for (int m = 0; m < a.NumMergedRegions; m++) b.AddMergedRegion(a.GetMergedRegion(m));
            }
            return to;
        }
    }

    static class Ext
    {
        public static IEnumerable<Worksheet> list(this WorksheetCollection c) { for (int i = 0; i < c.Count; i++) yield return c[i]; }
    }
}

namespace Aspose.Cells.Rendering
{
    public class ImageOrPrintOptions
    {
        public ImageFormat ImageFormat = ImageFormat.Png;
        public bool OnePagePerSheet;
        public int HorizontalResolution = 96;
        public int VerticalResolution = 96;
        public PrintingPageType PrintingPage;
    }

    public class SheetRender
    {
        readonly Worksheet sheet;
        readonly ImageOrPrintOptions op;
        public SheetRender(Worksheet sheet, ImageOrPrintOptions op) { this.sheet = sheet; this.op = op; }

        /// <summary>One page per sheet: 1, or 0 for an empty sheet when blank pages are ignored.</summary>
        public int PageCount
        {
            // Aspose counts pages from the page setup; this stub reports one page, or none for a
            // sheet without rows when blank pages are ignored.
            get { return op.PrintingPage == PrintingPageType.IgnoreBlank && sheet.Sheet.PhysicalNumberOfRows == 0 ? 0 : 1; }
        }

        /// <summary>
        /// The page number is ignored and the whole sheet is written as one image, unlike Aspose,
        /// which renders only the given page.
        /// </summary>
        public void ToImage(int page, string file)
        {
            using (Bitmap bmp = Draw(sheet.Sheet, op))
            using (var fs = new FileStream(file, FileMode.Create, FileAccess.Write)) bmp.Save(fs, op.ImageFormat);
        }

        /// <summary>Draws the used range of the sheet at the resolution of the options.</summary>
        internal static Bitmap Draw(ISheet sh, ImageOrPrintOptions op)
        {
            double k = op.HorizontalResolution / 72.0;      // points to pixels
            int lastRow = Math.Max(0, sh.LastRowNum), lastCol = 0;
            for (int r = 0; r <= lastRow; r++) { IRow row = sh.GetRow(r); if (row != null) lastCol = Math.Max(lastCol, row.LastCellNum - 1); }
            for (int m = 0; m < sh.NumMergedRegions; m++) lastCol = Math.Max(lastCol, sh.GetMergedRegion(m).LastColumn);
            var xs = new float[lastCol + 2];
            var ys = new float[lastRow + 2];
            for (int c = 0; c <= lastCol; c++) xs[c + 1] = xs[c] + (float)(sh.GetColumnWidth(c) / 256.0 * 5.25 * k);
            for (int r = 0; r <= lastRow; r++) { IRow row = sh.GetRow(r); ys[r + 1] = ys[r] + (float)((row != null ? row.HeightInPoints : sh.DefaultRowHeightInPoints) * k); }
            var bmp = new Bitmap(Math.Max(1, (int)Math.Ceiling(xs[lastCol + 1])) + 1, Math.Max(1, (int)Math.Ceiling(ys[lastRow + 1])) + 1);
            bmp.SetResolution(op.HorizontalResolution, op.VerticalResolution);
            IWorkbook wb = sh.Workbook;
            using (Graphics g = Graphics.FromImage(bmp))
            {
                g.Clear(Color.White);
                g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
                var covered = new HashSet<long>();
                for (int r = 0; r <= lastRow; r++)
                {
                    IRow row = sh.GetRow(r);
                    if (row == null) continue;
                    for (int c = 0; c <= lastCol; c++)
                    {
                        if (covered.Contains(((long)r << 16) | (uint)c)) continue;
                        ICell cell = row.GetCell(c);
                        if (cell == null) continue;
                        int r2 = r, c2 = c;
                        for (int m = 0; m < sh.NumMergedRegions; m++)
                        {
                            CellRangeAddress a = sh.GetMergedRegion(m);
                            if (a.FirstRow == r && a.FirstColumn == c)
                            {
                                r2 = a.LastRow; c2 = a.LastColumn;
                                for (int i = r; i <= r2; i++) for (int j = c; j <= c2; j++) covered.Add(((long)i << 16) | (uint)j);
                            }
                        }
                        var rect = new RectangleF(xs[c], ys[r], xs[Math.Min(c2, lastCol) + 1] - xs[c], ys[Math.Min(r2, lastRow) + 1] - ys[r]);
                        DrawCell(g, wb, cell, rect, k);
                    }
                }
            }
            return bmp;
        }

        static void DrawCell(Graphics g, IWorkbook wb, ICell cell, RectangleF rect, double k)
        {
            ICellStyle st = cell.CellStyle;
            if (st.FillPattern == FillPattern.SolidForeground && st.FillForegroundColorColor != null)
            {
                byte[] rgb = st.FillForegroundColorColor.RGB;
                if (rgb != null) using (var br = new SolidBrush(Color.FromArgb(rgb[0], rgb[1], rgb[2]))) g.FillRectangle(br, rect);
            }
            // Every border is one black line whatever its style or color, and only solid fills are
            // drawn, unlike Aspose.
            using (var pen = new Pen(Color.Black, (float)Math.Max(1, k / 1.5)))
            {
                if (st.BorderTop != BorderStyle.None) g.DrawLine(pen, rect.Left, rect.Top, rect.Right, rect.Top);
                if (st.BorderBottom != BorderStyle.None) g.DrawLine(pen, rect.Left, rect.Bottom, rect.Right, rect.Bottom);
                if (st.BorderLeft != BorderStyle.None) g.DrawLine(pen, rect.Left, rect.Top, rect.Left, rect.Bottom);
                if (st.BorderRight != BorderStyle.None) g.DrawLine(pen, rect.Right, rect.Top, rect.Right, rect.Bottom);
            }
            string text = new DataFormatter().FormatCellValue(cell, wb.GetCreationHelper().CreateFormulaEvaluator());
            if (string.IsNullOrEmpty(text)) return;
            IFont f = wb.GetFontAt(st.FontIndex);
            var fs = (f.IsBold ? FontStyle.Bold : 0) | (f.IsItalic ? FontStyle.Italic : 0) | (f.Underline != FontUnderlineType.None ? FontStyle.Underline : 0);
            using (var font = new Font(f.FontName ?? "SimSun", (float)(f.FontHeightInPoints * k), fs, GraphicsUnit.Pixel))
            using (var sf = new StringFormat())
            {
                sf.Alignment = st.Alignment == HorizontalAlignment.Center || st.Alignment == HorizontalAlignment.CenterSelection ? StringAlignment.Center
                    : st.Alignment == HorizontalAlignment.Right || (st.Alignment == HorizontalAlignment.General && cell.CellType == CellType.Numeric) ? StringAlignment.Far : StringAlignment.Near;
                sf.LineAlignment = st.VerticalAlignment == VerticalAlignment.Top ? StringAlignment.Near : st.VerticalAlignment == VerticalAlignment.Center ? StringAlignment.Center : StringAlignment.Far;
                if (!st.WrapText) sf.FormatFlags |= StringFormatFlags.NoWrap;
                g.DrawString(text, font, Brushes.Black, rect, sf);
            }
        }
    }

    /// <summary>A PDF writer for pages that are pictures: one JPEG per page, page size from the picture.</summary>
    static class Pdf
    {
        public static void Write(string file, List<Bitmap> pages, int dpi)
        {
            using (var fs = new FileStream(file, FileMode.Create, FileAccess.Write))
            {
                var offsets = new List<long>();
                Action<string> w = s => { byte[] b = System.Text.Encoding.ASCII.GetBytes(s); fs.Write(b, 0, b.Length); };
                Action<int> obj = n => { while (offsets.Count < n) offsets.Add(0); offsets[n - 1] = fs.Position; w(n + " 0 obj\n"); };
                w("%PDF-1.4\n");
                int n = pages.Count;
                obj(1); w("<< /Type /Catalog /Pages 2 0 R >>\nendobj\n");
                var kids = new System.Text.StringBuilder();
                for (int i = 0; i < n; i++) kids.Append(3 + i * 3).Append(" 0 R ");
                obj(2); w("<< /Type /Pages /Kids [" + kids + "] /Count " + n + " >>\nendobj\n");
                for (int i = 0; i < n; i++)
                {
                    int p = 3 + i * 3;
                    double wPt = pages[i].Width * 72.0 / dpi, hPt = pages[i].Height * 72.0 / dpi;
                    string size = string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0:0.##} {1:0.##}", wPt, hPt);
                    obj(p); w("<< /Type /Page /Parent 2 0 R /MediaBox [0 0 " + size + "] /Resources << /XObject << /Im0 " + (p + 1) + " 0 R >> >> /Contents " + (p + 2) + " 0 R >>\nendobj\n");
                    byte[] jpg;
                    using (var ms = new MemoryStream()) { pages[i].Save(ms, ImageFormat.Jpeg); jpg = ms.ToArray(); }
                    obj(p + 1); w("<< /Type /XObject /Subtype /Image /Width " + pages[i].Width + " /Height " + pages[i].Height + " /ColorSpace /DeviceRGB /BitsPerComponent 8 /Filter /DCTDecode /Length " + jpg.Length + " >>\nstream\n");
                    fs.Write(jpg, 0, jpg.Length); w("\nendstream\nendobj\n");
                    string content = "q " + size.Replace(" ", " 0 0 ") + " 0 0 cm /Im0 Do Q";
                    obj(p + 2); w("<< /Length " + content.Length + " >>\nstream\n" + content + "\nendstream\nendobj\n");
                }
                long xref = fs.Position;
                w("xref\n0 " + (offsets.Count + 1) + "\n0000000000 65535 f \n");
                foreach (long o in offsets) w(o.ToString("0000000000") + " 00000 n \n");
                w("trailer\n<< /Size " + (offsets.Count + 1) + " /Root 1 0 R >>\nstartxref\n" + xref + "\n%%EOF\n");
            }
        }
    }
}
