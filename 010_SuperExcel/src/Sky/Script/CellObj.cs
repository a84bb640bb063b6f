/*
 * Wraps one NPOI HSSF cell together with its SheetCellPar location (1-based column x and row y,
 * plus the Xrange/Yrange span) and offers reading, writing, styling, pictures, comments and
 * rich-text editing on it. Reads go through Value (a formula cell gives its formula text),
 * Value_Formula (evaluates formulas in place) or GetValue (a typed object). Rich text is handled
 * as a list of RichConf runs: GetFontPars splits the current text into runs of one font each, the
 * replace and decorate methods build a new run list, and SetRich writes the text back and
 * reapplies each run's font. Derived fonts go through SetEarFont, which reuses a matching entry in
 * np.FontCach before creating a new font. The auto-fit methods estimate text size from font points
 * and byte counts, then resize the row or column or scale the fonts.
 */
using CoreSYS;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.SS.Util;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using ZXing;
using ZXing.Common;
using ZXing.QrCode;
using 单元格类型 = NPOI.SS.UserModel.CellType;

namespace Sky.Script
{
    [Serializable]
    public partial class CellObj : NpBase
    {
        #region Comment

        /// <summary>
        /// Each call creates a new comment, sets its text and attaches it to the cell, so any
        /// earlier comment on this cell is replaced.
        /// </summary>
        public void SetComment(string txt)
        {
            HSSFPatriarch patr;
            IComment comment;
            // Reuses the sheet's existing patriarch when there is one, because in HSSF creating a
            // patriarch normally removes the drawings already on the sheet.
            patr = (HSSFPatriarch)Sheet.DrawingPatriarch;
            if (patr == null)
                patr = (HSSFPatriarch)Sheet.CreateDrawingPatriarch();
            // The anchor's last four arguments are fixed 0-based columns and rows (2,3 to 5,8), so
            // the comment box is placed by absolute position rather than next to this cell.
            comment = patr.CreateCellComment(new HSSFClientAnchor(0, 0, 0, 0, 2, 3, 5, 8));
            comment.String = new HSSFRichTextString(txt);
            cell.CellComment = comment;
        }

        /// <summary>
        /// Returns "" when there is no comment or its text is null, so callers always get a string.
        /// </summary>
        public string GetComment()
        {
            if (cell.CellComment != null && cell.CellComment.String != null)
                return cell.CellComment.String.String;
            return "";
        }

        #endregion Comment

        public List<string> codes;
        /// <summary>
        /// Location of the cell. The sheet lookups and the row and column indices in this class
        /// come from it, with 1 subtracted from x and y for NPOI's 0-based indices.
        /// </summary>
        public SheetCellPar par;

        /// <summary>
        /// The NPOI cell that every value and style operation in this class acts on. Only the
        /// constructor sets it.
        /// </summary>
        private HSSFCell cell;

        public CellObj(SheetCellPar par, HSSFCell cell, NxOp np) : base(np)
        {
            this.par = par;
            this.cell = cell;
        }

        /// <summary>
        /// Characters in this shared static string end the look-ahead in GetAutoHeight that keeps a
        /// run of single-byte characters together on one line.
        /// </summary>
        public static string jz = "";

        /// <summary>
        /// Created lazily by GetPYL the first time it is needed.
        /// </summary>
        private CellObj.pyOp pyOps;

        #region 的鼻私

        /// <summary>
        /// Collects the Value_Formula text of this cell and of the cells to its right in row par.y,
        /// using "" for cells GetCell does not return. With num &lt;= 0 it reads to the end of the
        /// row and trims trailing empty entries; with num &gt; 0 it stops after num cells and pads
        /// with "" to exactly num entries. Example: only the first cell holds "a", so num = 3 gives
        /// ["a","",""] and num = 0 gives ["a"].
        /// </summary>
        public List<string> Get向右取值(int num = 0)
        {
            // The row must exist, because r.LastCellNum is read with no null check.
            IRow r = np.sheet.GetSheet(par.sheetName).GetRow(par.y - 1);
            List<string> list = new List<string>();
            int s = 0;
            for (int i = par.x; i <= r.LastCellNum + 1; i++)
            {
                // Each position is addressed as a 1×1 SheetCellPar, so one cell is read and this
                // cell's own span is ignored.
                SheetCellPar sp = new SheetCellPar(par.sheetName, i, par.y, 1, 1);
                CellObj cell = np.cell.GetCell(sp, true, false);
                if (cell == null)
                    list.Add("");
                else
                    list.Add(cell.Value_Formula);
                s++;
                // s counts the cells read so far, so the loop ends after exactly num cells when
                // num is positive.
                if ((num > 0) && (s > num - 1)) break;
            }

            // LastCellNum is one more than the last 0-based cell index, which makes it the 1-based
            // number of the last cell. The loop therefore reads one position past it, and the trim
            // here removes that extra empty entry.
            if (num <= 0)
            {
                while (list.Count > 0 && list[list.Count - 1] == "")
                    list.RemoveAt(list.Count - 1);
            }
            else
            {
                // Padding covers rows that are shorter than num, so callers can index up to num -
                // 1 without a range check.
                while (list.Count < num)
                    list.Add("");
            }
            return list;
        }

        /// <summary>
        /// Column counterpart of Get向右取值: reads column par.x downward from row par.y with the same
        /// num rules. Trailing "" entries are trimmed when num &lt;= 0, and the list is padded to
        /// num entries otherwise.
        /// </summary>
        public List<string> Get向下取值(int num = 0)
        {
            HSSFSheet r = np.sheet.GetSheet(par.sheetName);
            List<string> list = new List<string>();
            int s = 0;
            // LastRowNum is a 0-based index and i is 1-based, so the bound LastRowNum + 1 is the
            // 1-based number of the last row.
            for (int i = par.y; i <= r.LastRowNum + 1; i++)
            {
                SheetCellPar sp = new SheetCellPar(par.sheetName, par.x, i, 1, 1);
                CellObj cell = np.cell.GetCell(sp, true, false);
                if (cell == null)
                    list.Add("");
                else
                    list.Add(cell.Value_Formula);
                s++;
                if ((num > 0) && (s > num - 1)) break;
            }
            if (num <= 0)
            {
                while (list.Count > 0 && list[list.Count - 1] == "")
                    list.RemoveAt(list.Count - 1);
            }
            else
            {
                while (list.Count < num)
                    list.Add("");
            }
            return list;
        }

        #endregion 的鼻私

        /// <summary>
        /// Gives the target SheetCellPar this cell's span (the passed object is modified) and gets
        /// the target cell. It copies the style, the value unless isCls, the row height and the
        /// column width, then merges the target area when it covers more than one cell.
        /// SetCellStyle takes its flags in the order value, height, width, which is why isHeight
        /// comes before isWidth here.
        /// </summary>
        public CellObj Copy(SheetCellPar toCell, bool isCls = false, bool isWidth = true, bool isHeight = true)
        {
            // The span has to be set before GetCell and MergerCell, since both read it from
            // toCell.
            toCell.Xrange = par.Xrange;
            toCell.Yrange = par.Yrange;
            CellObj toCell_ = np.cell.GetCell(toCell, true, true);
            toCell_.SetCellStyle(this, !isCls, isHeight, isWidth);
            if (toCell.Xrange > 1 || toCell.Yrange > 1)
                np.cell.MergerCell(toCell);

            return toCell_;
        }

        /// <summary>
        /// Builds text such as "&lt;单元格 表Sheet1的B3= value". A spanning cell also gets its
        /// bottom-right corner: with x=2, y=3, Xrange=3, Yrange=2 it appends ":" plus the letters
        /// for column 2+3-1=4 and row 3+2-1=4.
        /// </summary>
        public override string ToString()
        {
            string h;
            h = $"<单元格 表{this.par.sheetName}的{this.par.xABC}{this.par.y}";
            if (par.Xrange > 1 || par.Yrange > 1)
                h += $":{CellPar.NumToABC(par.x + par.Xrange - 1)}{par.y + par.Yrange - 1}";
            return h + "= " + this.Value;
        }

        //指定方格
        public HSSFCell Cell
        {
            get { return cell; }
        }

        //方格读取
        public string Value_Formula
        {
            // Returns display text and, unlike Value, evaluates formula cells. Dates come out as
            // Year-Month-Day without zero padding, and " H:M:S" is added only when the time part
            // is non-zero. Numbers use double.ToString, so the decimal separator follows the
            // current culture.
            get
            {
                // txt.ToString() returns the same string. An empty string cell reads as "" here.
                if (cell.CellType == CellType.String)
                {
                    string txt = cell.StringCellValue;
                    return txt.ToString();
                }

                if (cell.CellType == CellType.Blank)
                    return "";

                if (cell.CellType == CellType.Boolean)
                {
                    bool bo = cell.BooleanCellValue;
                    return bo.ToString();
                }

                if (cell.CellType == CellType.Error)
                    return "";

                if (cell.CellType == CellType.Formula)
                {
                    // A new evaluator is built against the workbook in np.excel each time a
                    // formula cell is read.
                    HSSFFormulaEvaluator eva = new HSSFFormulaEvaluator(np.excel);

                    // EvaluateInCell writes the result into the cell in place of the formula and
                    // returns that same cell. The branches below can therefore read this.cell
                    // directly, and after the first read the cell no longer holds its formula.
                    ICell cell = eva.EvaluateInCell(this.cell);

                    if (cell.CellType == CellType.Blank)
                    {
                        return "";
                    }
                    if (cell.CellType == CellType.Boolean)
                    {
                        bool bo = this.cell.BooleanCellValue;
                        return bo.ToString();
                    }
                    if (cell.CellType == CellType.Error)
                        return "";
                    if (cell.CellType == CellType.Numeric)
                    {
                        // Whether a number is a date depends only on the cell's data format, not
                        // on its value.
                        if (!DateUtil.IsCellDateFormatted(this.cell))
                        {
                            double z = this.cell.NumericCellValue;
                            return z.ToString();
                        }
                        DateTime date = this.cell.DateCellValue;
                        string date2 = $"{date.Year}-{date.Month}-{date.Day}";
                        if (date.Hour != 0 || date.Minute != 0 || date.Second != 0)
                            date2 += $" {date.Hour}:{date.Minute}:{date.Second}";
                        return date2;
                    }
                    if (cell.CellType == CellType.String)
                    {
                        return this.cell.StringCellValue;
                    }
                    if (cell.CellType == CellType.Unknown)
                        return "";

                    return this.cell.StringCellValue;
                }

                if (cell.CellType == CellType.Numeric)
                {
                    if (DateUtil.IsCellDateFormatted(cell))
                    {
                        DateTime date = cell.DateCellValue;
                        string date2 = $"{date.Year}-{date.Month}-{date.Day}";
                        if (date.Hour != 0 || date.Minute != 0 || date.Second != 0)
                            date2 += $" {date.Hour}:{date.Minute}:{date.Second}";
                        return date2;
                    }
                    double f = cell.NumericCellValue;
                    return f.ToString();
                }

                if (cell.CellType == CellType.Unknown)
                    return "";

                return this.cell.StringCellValue;
            }
            // SetCellValue(string) stores the text as a plain string, even if it looks like a
            // number or a formula. The recalculation flag makes Excel recompute formulas that
            // refer to this cell when the file is opened.
            set
            {
                cell.SetCellValue(value);
                Sheet.ForceFormulaRecalculation = true;
            }
        }

        public string Value
        {
            // Same conversions as Value_Formula except for formula cells: they return the formula
            // text from CellFormula without evaluating it, so reading Value never changes the
            // cell.
            get
            {
                if (cell.CellType == CellType.Numeric)
                {
                    if (DateUtil.IsCellDateFormatted(cell))
                    {
                        DateTime date = cell.DateCellValue;
                        string date2 = $"{date.Year}-{date.Month}-{date.Day}";
                        if (date.Hour != 0 || date.Minute != 0 || date.Second != 0)
                            date2 += $" {date.Hour}:{date.Minute}:{date.Second}";

                        return date2;
                    }

                    double x = cell.NumericCellValue;
                    return x.ToString();
                }

                if (cell.CellType == CellType.String)
                    return cell.StringCellValue;

                if (this.cell.CellType == CellType.Blank)
                    return "";

                if (this.cell.CellType == CellType.Boolean)
                {
                    bool bo = this.cell.BooleanCellValue;
                    return bo.ToString();
                }

                if (this.cell.CellType == CellType.Error)
                    return "";

                // The text comes without a leading "=", as NPOI stores it, so a SUM formula reads
                // as "SUM(A1:A3)".
                if (this.cell.CellType == CellType.Formula)
                {
                    return this.cell.CellFormula;
                }

                if (this.cell.CellType == CellType.Unknown)
                    return "";

                return this.cell.StringCellValue;
            }
            set
            {
                this.cell.SetCellValue(value);
                Sheet.ForceFormulaRecalculation = true;
            }
        }

        //方格格式
        public void SetValueType(object v)
        {
            // Formula cells are left as they are so the formula is not lost. Otherwise the type is
            // picked from the runtime type name, and a null v throws at GetType.
            if (cell.CellType == CellType.Formula)
                return;

            string s = v.GetType().Name;

            if (s == "Boolean")
            {
                cell.SetCellType(CellType.Boolean);
                return;
            }

            // Only Double, Int32 and Int64 count as numeric. Single, Int16 and Decimal fall
            // through to the String branch at the end.
            if (s == "Double" || s == "Int32" || s == "Int64")
            {
                cell.SetCellType(NPOI.SS.UserModel.CellType.Numeric);
                return;
            }

            if (s == "String")
            {
                cell.SetCellType(NPOI.SS.UserModel.CellType.String);
                return;
            }

            // Every other type, DateTime included, makes the cell a string cell.
            cell.SetCellType(NPOI.SS.UserModel.CellType.String);
        }

        /// <summary>
        /// Returns a double for numeric cells and for numeric formula results, unless they are
        /// date-formatted; every other case returns a string. Formula cells are evaluated in place,
        /// as in Value_Formula, so the formula is replaced by its result.
        /// </summary>
        public object GetValue()
        {
            if (cell.CellType == CellType.Numeric)
            {
                if (DateUtil.IsCellDateFormatted(cell))
                {
                    DateTime date = cell.DateCellValue;
                    string date2 = $"{date.Year}-{date.Month}-{date.Day}";
                    if (date.Hour != 0 || date.Minute != 0 || date.Second != 0)
                        date2 += $" {date.Hour}:{date.Minute}:{date.Second}";
                    return date2;
                }
                return cell.NumericCellValue;
            }
            if (cell.CellType == CellType.String)
                return cell.StringCellValue;
            if (cell.CellType == CellType.Blank)
                return "";
            // For a formula cell the Boolean result comes back as "True" or "False", not as a
            // bool, while a numeric result stays a double.
            if (cell.CellType == CellType.Formula)
            {
                HSSFFormulaEvaluator eva = new HSSFFormulaEvaluator(np.excel);
                ICell csh = eva.EvaluateInCell(cell);
                if (csh.CellType == CellType.Blank)
                    return "";
                if (csh.CellType == CellType.Boolean)
                    return cell.BooleanCellValue.ToString();
                if (csh.CellType == CellType.Error)
                    return "";
                if (csh.CellType == CellType.Numeric)
                {
                    if (DateUtil.IsCellDateFormatted(cell))
                    {
                        DateTime date = cell.DateCellValue;
                        string date2 = $"{date.Year}-{date.Month}-{date.Day}";
                        if (date.Hour != 0 || date.Minute != 0 || date.Second != 0)
                            date2 += $" {date.Hour}:{date.Minute}:{date.Second}";
                        return date2;
                    }
                    return cell.NumericCellValue;
                }
                if (csh.CellType == CellType.String)
                    return cell.StringCellValue;
                else if (csh.CellType == CellType.Unknown)
                    return "";
                else
                    return cell.StringCellValue;
            }

            // Reached for Boolean, Error and Unknown cells, which Value turns into "True"/"False"
            // or "".
            return this.Value;
        }

        /// <summary>
        /// Chooses the store call by runtime type name. Booleans, strings and rich strings are
        /// stored as they are; Double, Int32 and Int64 become a double; DateTime is stored through
        /// NPOI's date overload. Any other type is stored as its ToString() text. Formula cells
        /// have their formula cleared first and skip SetValueType, because SetValueType returns
        /// without change for formula cells.
        /// </summary>
        public void SetValue(object v)
        {
            string s = v.GetType().Name;

            if (cell.CellType == CellType.Formula)
                cell.SetCellFormula("");
            else
                SetValueType(v);

            if (s == "Boolean")
            {
                cell.SetCellValue((bool)v);
                return;
            }

            if (s == "Double" || s == "Int32" || s == "Int64")
            {
                // Integers are widened by formatting and parsing: 42 becomes "42" and then 42.0.
                // Both steps use the current culture, so they agree.
                double h = double.Parse(v.ToString());
                cell.SetCellValue(h);
                return;
            }

            if (s == "String")
            {
                cell.SetCellValue((string)v);
                return;
            }

            // NPOI stores a DateTime as a numeric date serial. It shows as a date only if the
            // cell's data format is a date format.
            if (s == "DateTime")
            {
                cell.SetCellValue((DateTime)v);
                return;
            }

            // The name must match the runtime class name exactly. A rich string of another class
            // name falls through to the ToString() branch.
            if (s == "RichTextString")
            {
                cell.SetCellValue((IRichTextString)v);
                return;
            }

            // The value is stored as text, so it is not treated as a number or a formula.
            cell.SetCellValue(v.ToString());
        }

        /// <summary>
        /// NPOI expects the formula without a leading "=", for example "A1+B1". The cell's type
        /// becomes Formula.
        /// </summary>
        public void SetValueFormula(string formula)
        {
            this.cell.SetCellFormula(formula);
        }

        /// <summary>
        /// These setters change only the cell type through SetCellType, and NPOI converts or clears
        /// the current value according to the new type.
        /// </summary>
        public void SetType_Unknown()
        {
            cell.SetCellType(NPOI.SS.UserModel.CellType.Unknown);
        }

        public void SetType_Numeric()
        {
            cell.SetCellType(NPOI.SS.UserModel.CellType.Numeric);
        }

        public void SetType_String()
        {
            cell.SetCellType(NPOI.SS.UserModel.CellType.String);
        }

        public void SetType_Formula()
        {
            cell.SetCellType(CellType.Formula);
        }

        public 单元格类型 格式
        {
            get { return cell.CellType; }
            set { cell.SetCellType(value); }
        }

        /// <summary>
        /// The getter turns the style's format index into its format string. The setter looks up
        /// the index for a format string. It changes the style object in place, so every cell
        /// sharing that style gets the new format.
        /// </summary>
        public string DataFormat
        {
            get
            {
                short format = cell.CellStyle.DataFormat;
                return this.np.dataformat.GetFormat(format);
            }
            set
            {
                cell.CellStyle.DataFormat = np.dataformat.GetFormat(value);
            }
        }

        public void SetType_Blank()
        {
            cell.SetCellType(CellType.Blank);
        }

        public void SetType_Boolean()
        {
            cell.SetCellType(CellType.Boolean);
        }

        public void SetType_Error()
        {
            cell.SetCellType(CellType.Error);
        }

        #region 图片

        /// <summary>
        /// 二进制图片
        /// </summary>
        public void SetValueImage(byte[] imgBtyes, int type, int xpy1 = 0, int ypy1 = 0, int xpy2 = 0, int ypy2 = 0)
        {
            // Adds the picture bytes to the workbook and anchors the picture from this cell's
            // top-left corner to the corner just past its span: Col2 is ColumnIndex + Xrange and
            // Row2 is RowIndex + Yrange. Example: 0-based column 1 with Xrange 2 gives Col1 1 and
            // Col2 3. The xpy/ypy values are passed on as offsets inside the first and last anchor
            // cells.
            IClientAnchor a;
            // AddPicture returns the picture index that CreatePicture below needs. type is cast
            // straight to PictureType.
            int opict = np.excel.AddPicture(imgBtyes, (PictureType)type);
            a = this.cell.Sheet.Workbook.GetCreationHelper().CreateClientAnchor();
            a.Col1 = this.cell.ColumnIndex;
            a.Col2 = this.cell.ColumnIndex + this.par.Xrange;
            a.Row1 = this.cell.RowIndex;
            a.Row2 = this.cell.RowIndex + this.par.Yrange;
            a.AnchorType = (AnchorType)3;
            a.Dx1 = xpy1;
            a.Dy1 = ypy1;
            a.Dx2 = xpy2;
            a.Dy2 = ypy2;

            IDrawing patr = this.cell.Sheet.CreateDrawingPatriarch();
            IPicture pict = patr.CreatePicture(a, opict);
        }

        /// <summary>
        /// A null bitmap does nothing. Otherwise the bitmap is encoded as PNG into memory, and
        /// those bytes go to the byte-array overload with the offsets unchanged.
        /// </summary>
        public void SetValueImage(Bitmap img, int xpy1 = 0, int ypy1 = 0, int xpy2 = 0, int ypy2 = 0)
        {
            if (img == null)
                return;

            MemoryStream ms = new MemoryStream();

            img.Save(ms, ImageFormat.Png);
            byte[] by = ms.GetBuffer();
            ms.Close();

            SetValueImage(by, 6, xpy1, ypy1, xpy2, ypy2);
        }

        /// <summary>
        /// 图片文件
        /// </summary>
        public bool SetValueImage(string imgPath, int xpy1 = 0, int ypy1 = 0, int xpy2 = 0, int ypy2 = 0)
        {
            if (!File.Exists(imgPath))
                return false;

            byte[] bt = null;

            //获取文件流
            using (FileStream fs = new FileStream(imgPath, FileMode.Open, FileAccess.Read))
            {
                bt = new byte[fs.Length];
                fs.Read(bt, 0, (int)fs.Length);
                fs.Close();
                fs.Dispose();
            }

            string bs = OSEnvironment.GetKZM(imgPath).ToUpper();

            // The checks run one after another, so the last matching extension wins. ".BMP" and
            // ".DIB" both map to DIB, and an unrecognised extension leaves pt at its default value
            // 0.
            PictureType pt = 0;
            if (bs == ".JPG" || bs == ".JPEG") pt = PictureType.JPEG;
            if (bs == ".PNG") pt = PictureType.PNG;
            if (bs == ".EMF") pt = PictureType.EMF;
            if (bs == ".BMP") pt = PictureType.DIB;
            if (bs == ".PICT") pt = PictureType.PICT;
            if (bs == ".DIB") pt = PictureType.DIB;

            SetValueImage(bt, (int)pt, xpy1, ypy1, xpy2, ypy2);

            return true;
        }

        /// <summary>
        /// Renders the content as an ITF barcode, size × size pixels. ITF encodes digits in pairs,
        /// which is why the content is padded to an even length before encoding.
        /// </summary>
        public System.Drawing.Bitmap CreateBarCode(string Contents, int size = 512)
        {
            // leng ends up equal to Contents.Length.
            int leng = 0;
            foreach (char a in Contents)
            {
                leng++;
            }
            // Content is left-padded with zeros to at least 12 characters and to an even length,
            // so "345" becomes "000000000345". Anything containing a non-digit then returns null.
            while (leng < 12 || leng % 2 != 0)
            {
                Contents = "0" + Contents;
                leng++;
            }
            System.Text.RegularExpressions.Regex objPattern = new System.Text.RegularExpressions.Regex("^[0-9]*$");
            if (!objPattern.IsMatch(Contents)) return null;
            EncodingOptions options = new EncodingOptions()
            {
                Width = size,
                Height = size
            };
            ZXing.BarcodeWriter writer = new ZXing.BarcodeWriter();
            writer.Format = ZXing.BarcodeFormat.ITF;
            writer.Options = options;
            return writer.Write(Contents);
        }

        /// <summary>
        /// Renders the content as a size × size QR code. An empty string returns null. The QR
        /// encoder uses ISO-8859-1 as its character set and writes no ECI marker.
        /// </summary>
        public System.Drawing.Bitmap CreateQuickMark(string Contents, int size = 512)
        {
            EncodingOptions options;
            if (Contents == string.Empty)
                return null;
            else
            {
                options = new QrCodeEncodingOptions()
                {
                    DisableECI = true,
                    CharacterSet = "ISO-8859-1",
                };
                options.Width = size;
                options.Height = size;
            }
            ZXing.BarcodeWriter writer = new ZXing.BarcodeWriter();
            writer.Format = ZXing.BarcodeFormat.QR_CODE;
            writer.Options = options;
            return writer.Write(Contents);
        }

        #endregion 图片

        //替换富文本单元格
        public void ReplaceRich(string txt, string newtxt, string script)
        {
            // Identical old and new text returns at once, so DeleteByMark in the batch overload
            // does not run. Otherwise the pair becomes a one-item list for the script overload.
            List<RePar> repars;

            if (txt == newtxt)
                return;
            repars = new List<RePar>();
            repars.Add(new RePar(txt, newtxt));
            ReplaceRich(repars, script);
        }

        /// <summary>
        /// After a replacement, looks for marker strings in the cell text. One marker deletes this
        /// cell's sheet, but only when the workbook has at least two sheets, so the last sheet is
        /// never deleted. Another removes this cell's row.
        /// </summary>
        private void DeleteByMark()
        {
            // Two marker strings are removed before the checks, so they do not affect the Contains
            // tests below.
            string s = this.Value.Replace(PartStrings.SuperExcelStrings.Get(1262), "").Replace(PartStrings.SuperExcelStrings.Get(1270), "");
            // SheetNum gives a 1-based sheet number; the row branch uses it as Sheets[sheetNum -
            // 1].
            if (s.Contains(PartStrings.SuperExcelStrings.Get(1278)) && this.np.sheet.SheetCout >= 2)
            {
                int a = this.par.SheetNum(this.np);
                if (this.np.sheet.SheetCout >= a)
                {
                    this.np.sheet.DelSheet(this.np.sheet.NumToName(a));
                }
            }
            if (s.Contains(PartStrings.SuperExcelStrings.Get(1294)))  //行是否删除
            {
                int sheetNum = this.par.SheetNum(this.np);
                if (this.np.sheet.SheetCout >= sheetNum)
                {
                    var h = this.np.sheet.Sheets[sheetNum - 1];
                    // RemoveRow drops the row's cells without shifting the rows below it up.
                    IRow row = h.GetRow(this.par.y - 1);
                    h.RemoveRow(row);
                }
            }
        }

        //替换富文本单元格
        public void ReplaceRich(string txt, string newtxt, bool isText = false)
        {
            // Same as the script overload, except that isText takes the place of the script option
            // and DeleteByMark does not run. Note the default here is isText = false, while the
            // batch overload defaults to true.
            List<RePar> repars;

            if (txt == newtxt)
                return;

            repars = new List<RePar>();
            repars.Add(new RePar(txt, newtxt));

            ReplaceRich(repars, isText);
        }

        //批量富文本替换
        public void ReplaceRich(List<RePar> pars, bool isText = true)
        {
            // GetFontPars splits the current text into font runs, and ListToTxT joins them back
            // into the plain text the replacements are matched against. ReOp produces the
            // segments, and GetNewRich turns them into runs that keep the fonts found at their old
            // positions.
            if (Sheet.ForceFormulaRecalculation == false)
                Sheet.ForceFormulaRecalculation = true;
            List<RichConf> rcs = GetFontPars();
            string txts = RichConf.ListToTxT(rcs);

            ReOp rop = new ReOp(txts, pars);
            List<RichConf> rcs2 = GetNewRich(rop, rcs, txts);

            // When no runs come back, the cell text is left unchanged.
            if (rcs2.Count > 0)
                SetRich(rcs2);

            if (Value == "") return;

            double dv;

            // A result that parses as a finite double becomes a numeric cell unless isText is set.
            // Example: if the rewritten text is "12", the cell ends up holding the number 12.
            // Setting Blank first clears the string value so the number can be stored.
            if (double.TryParse(Value, out dv) && isText == false && !double.IsInfinity(dv))
            {
                cell.SetCellType(CellType.Blank);
                cell.SetCellValue(dv);

                cell.SetCellType(CellType.Numeric);
            }
        }

        /// <summary>
        /// An empty list does nothing and a null script counts as empty. The script only sets
        /// options: one substring of it is replaced by another, it is split on 'б', and if any
        /// segment after the first equals a particular string, the number conversion is skipped as
        /// with isText. DeleteByMark runs last, and only when the new text is not empty.
        /// </summary>
        public void ReplaceRich(List<RePar> pars, string script)
        {
            if (pars.Count == 0) return;
            if (script == null) script = "";

            script = script.Replace(PartStrings.SuperExcelStrings.Get(1310), PartStrings.SuperExcelStrings.Get(1318));
            List<string> ja = script.Split('б').ToList();
            // Split always returns at least one element, so RemoveAt(0) always has an item to
            // remove. Only segments after the first 'б' count as options.
            ja.RemoveAt(0);
            bool isnumber = false;
            if (ja.Where(t => t == PartStrings.SuperExcelStrings.Get(8770)).Count() != 0) isnumber = true;

            if (Sheet.ForceFormulaRecalculation == false)
                Sheet.ForceFormulaRecalculation = true;
            List<RichConf> rcs = GetFontPars();
            string txts = RichConf.ListToTxT(rcs);

            ReOp rop = new ReOp(txts, pars);
            List<RichConf> rcs2 = GetNewRich(rop, rcs, txts);

            if (rcs2.Count > 0)
                SetRich(rcs2);

            if (Value == "") return;

            double dv;

            if (double.TryParse(Value, out dv) && !isnumber && !double.IsInfinity(dv))
            {
                cell.SetCellType(CellType.Blank);
                cell.SetCellValue(dv);

                cell.SetCellType(CellType.Numeric);
            }

            // Runs after the rewrite, so marker strings brought in by the new text also cause
            // deletions.
            DeleteByMark();
        }

        #region 自动

        //是否自动换行
        public bool isAutoWrap
        {
            // Reads and writes WrapText on the cell's current style object, so cells sharing that
            // style change as well.
            get
            {
                return cell.CellStyle.WrapText;
            }
            set
            {
                cell.CellStyle.WrapText = value;
            }
        }

        #region 包含文字长度
        /// <summary>
        /// Counts bytes in Encoding.Default and uses that as a width measure, so the result depends
        /// on the platform's default encoding. Under a double-byte ANSI code page an ASCII letter
        /// counts 1 and a CJK character 2.
        /// </summary>
        public static int GetBJLeng(string text)
        {
            return Encoding.Default.GetByteCount(text);
        }

        /// <summary>
        /// True when the character takes one byte in Encoding.Default. The auto-size code treats
        /// such characters as narrow.
        /// </summary>
        public static bool IsBJ(char c)
        {
            if (Encoding.Default.GetByteCount(c.ToString()) == 1) return true;
            return false;
        }
        #endregion

        /// <summary>
        /// Returns the run containing 1-based character position p by counting through each run's
        /// characters. With runs "ab" and "cde", p = 3 returns the second run. p = 0 or a position
        /// past the end returns null.
        /// </summary>
        public RichConf GetRichConf(List<RichConf> rcf, int p)
        {
            int s = 0;
            for (int i = 0; i < rcf.Count; i++)
            {
                RichConf r = rcf[i];
                for (int c = 0; c < r.txt.Length; c++)
                {
                    s++;
                    if (s == p) return r;
                }
            }
            return null;
        }

        //是否是富文本单元格
        public bool IsRichString
        {
            // Blank, String and Formula cells count as rich text, so GetFontPars reads their
            // RichStringCellValue. Numeric, Boolean and Error cells are handled as a single run in
            // the style font.
            get
            {
                if (cell.CellType == CellType.Blank
                    || cell.CellType == CellType.String
                    || cell.CellType == CellType.Formula)
                {
                    return true;
                }
                return false;
            }
        }

        #region 获取文字的长度
        /// <summary>
        /// Width estimate = font points / 12 × byte count × zoom. An 11 pt font over 4 bytes at
        /// zoom 1 gives 11/12 × 4 ≈ 3.67.
        /// </summary>
        public static double ReadTextWidth(string txt, IFont font, double fontZoom = 1)
        {
            return font.FontHeightInPoints / 12d * GetBJLeng(txt) * fontZoom;
        }

        /// <summary>
        /// 获取此方格的单元格合并的总宽，不含字
        /// </summary>
        public double width
        {
            // Sums the widths of the spanned columns, using 1-based column numbers par.x + i.
            get
            {
                double w = 0;
                for (int i = 0; i < this.par.Xrange; i++)
                {
                    w += np.sheet.GetColumnWidth(this.par.sheetName, this.par.x + i);
                }
                return w;
            }
            set
            {
                // Splits the value evenly over the spanned columns, so 30 over an Xrange of 3 sets
                // each column to 10.
                for (int i = 0; i < this.par.Xrange; i++)
                {
                    np.sheet.SetColumnWidth(this.par.sheetName, this.par.x + i, value / this.par.Xrange, 256);
                }
            }
        }

        /// <summary>
        /// Sums the heights of rows par.y to par.y + Yrange - 1. The setter splits the value
        /// evenly, so 45 over 3 rows sets 15 each.
        /// </summary>
        public double height
        {
            get
            {
                double h = 0;
                for (int i = 0; i < this.par.Yrange; i++)
                {
                    h += np.sheet.GetRowHeight(this.par.sheetName, this.par.y + i);
                }
                return h;
            }
            set
            {
                for (int i = 0; i < this.par.Yrange; i++)
                {
                    np.sheet.SetRowHeight(par.sheetName, par.y + i, value / par.Yrange);
                }
            }
        }
        #endregion

        /// <summary>
        /// Holds a table of (font height, pyl) pairs that the constructor fills with three entries.
        /// GetPy does not read the table; it returns a third of the run's font size, so 12 pt gives
        /// about 4.
        /// </summary>
        public class pyOp
        {
            public List<PyDat> pds;

            public void Add(double fontH, double pyl)
            {
                pds.Add(new PyDat(fontH, pyl));
            }

            public pyOp()
            {
                pds = new List<PyDat>();
                Add(8, 1);
                Add(10, 2);
                Add(12, 3);
            }

            public double GetPy(RichConf rc)
            {
                return rc.font.FontHeightInPoints * 0.3333;
            }
        }

        /// <summary>
        /// A plain pair of a font height and its pyl value, stored in pyOp.pds.
        /// </summary>
        public class PyDat
        {
            public double fontH;
            public double pyl;

            public PyDat(double fontH, double pyl)
            {
                this.fontH = fontH;
                this.pyl = pyl;
            }
        }

        /// <summary>
        /// Creates pyOps on first use and returns about one third of the run font's point size.
        /// </summary>
        public double GetPYL(RichConf rc)
        {
            if (pyOps == null)
                pyOps = new pyOp();
            return pyOps.GetPy(rc);
        }

        /// <summary>
        /// 自动计算此方格当前条件下的实际高度
        /// </summary>
        /// <returns></returns>
        public double GetAutoHeight(double fontZoom = 1)
        {
            //富文本的分析方式
            List<RichConf> rcs = GetFontPars();
            // Splits the text into lines (AutoTest objects) by walking every character of every
            // run, then adds up each line's tallest font height. w is the character's index in
            // Value, which the look-ahead below reads from.
            List<AutoTest> list = new List<AutoTest>();

            AutoTest st = new AutoTest(fontZoom);
            bool isN = false;
            bool isWrap = false;
            int w = 0;
            foreach (RichConf r in rcs)
            {
                for (int c = 0; c < r.txt.Length; c++)
                {
                    // A '\n' closes the current line. The next line gets maxSize at once, so a
                    // blank line still counts its font height. If the previous character was also
                    // '\n', the newline is added to the line before it is closed, so that blank
                    // line has content.
                    if (r.txt[c] == '\n')
                    {
                        if (isN)
                        {
                            st.AddChar(r.txt[c], r);
                        }
                        list.Add(st);
                        st = new AutoTest(fontZoom);
                        st.maxSize = r;
                        isN = true;
                    }
                    else
                    {
                        // A line breaks before a character that would bring its width to or past
                        // the cell width. It also breaks when the previous look-ahead set isWrap.
                        if (st.cout + st.GetCharWdith(r.txt[c], r) >= this.width | isWrap)
                        {
                            list.Add(st);
                            st = new AutoTest(fontZoom);
                        }
                        st.AddChar(r.txt[c], r);
                        isN = false;
                        string txt = Value;
                        isWrap = false;
                        // After a multibyte character, the following single-byte characters of
                        // Value are measured up to a character listed in jz. If that group would
                        // reach the cell width, isWrap forces a break before the next character,
                        // so the group starts on a new line.
                        if (!IsBJ(r.txt[c]))
                        {
                            AutoTest st2 = new AutoTest(st);
                            for (int statw = w + 1; statw < txt.Length; statw++)
                            {
                                if (!IsBJ(txt[statw])) break;
                                if (jz.IndexOf(txt[statw]) != -1) break;
                                st2.AddChar(txt[statw], GetRichConf(rcs, statw));
                                if (st2.cout >= this.width) isWrap = true;
                            }
                        }
                    }
                    w++;
                }
            }
            // A last line with no text is dropped, even if maxSize was set for it after a trailing
            // '\n'.
            if (st.txt != "") list.Add(st);

            // Each line adds its largest font's points × zoom × 1.33333333. Lines without maxSize
            // add nothing.
            double h = 0;
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].maxSize != null)
                {
                    h += list[i].maxSize.font.FontHeightInPoints * fontZoom * 1.33333333;
                }
            }
            // A fractional part above 0.001 rounds up. Three 12 pt lines give 3 × 15.99999996 ≈
            // 47.9999999, which becomes 48.
            if (h - (int)h > 0.001)
                h = (int)h + 1;
            return h;
        }

        /// <summary>
        /// Splits the text on '\n', skipping empty lines, and measures each line at zoom 1. It
        /// returns the widest line plus 1, so lines of 10.2 and 7 give 11.2. sts returns the lines,
        /// and SetAutoWidth uses their count to decide on wrapping.
        /// </summary>
        public double GetAutoWidth(out List<AutoTest> sts)
        {
            List<RichConf> rcs = GetFontPars();
            sts = new List<AutoTest>();
            AutoTest st = new AutoTest(1);

            foreach (RichConf r in rcs)
            {
                for (int c = 0; c < r.txt.Length; c++)
                {
                    if (r.txt[c] == '\n')
                    {
                        if (st.txt != "")
                        {
                            sts.Add(st);
                            st = new AutoTest(1);
                        }
                    }
                    else
                    {
                        st.AddChar(r.txt[c], r);
                    }
                }
            }
            if (st.txt != "")
                sts.Add(st);

            double w = 0;
            for (int i = 0; i < sts.Count; i++)
            {
                if (sts[i].txt != "" && w < sts[i].cout)
                {
                    w = sts[i].cout;
                }
            }

            return w + 1; //安全距离
        }

        /// <summary>
        /// 设置自动拉伸缩放文字
        /// </summary>
        /// <returns></returns>
        public double SetAutoFont(double pyl = 1, bool isForcibly = false)   //pyl 矫正值
        {
            // okb is the scale factor applied to every run's font size. An okb of 0.001 or less at
            // the end means nothing is changed.
            double okb;

            okb = 0;

            // Without wrapping, the text is scaled to the cell width, but only when it is wider
            // than the cell or the call is forced. Otherwise okb stays 0 and the method returns 0
            // without changes. Example: cell width 20 and text width 25 give 0.8.
            if (!isAutoWrap)
            {
                List<AutoTest> lst;
                double w = GetAutoWidth(out lst);
                double cw = width;
                if (w > cw || isForcibly)
                {
                    okb = cw / w;
                }
            }
            else
            {
                // With wrapping, the search starts at 1 and moves the factor in steps, calling
                // GetAutoHeight each time, until the wrapped height crosses the cell height.
                okb = 1;
                double hg = height;
                double jst = GetAutoHeight(okb);

                // The step is -0.001 when the text is too tall and +0.01 when it is shorter than
                // the cell, where growing only happens if forced.
                double okbjg = -0.001;
                if (jst < hg) okbjg = 0.01;

                // Unless forced, text that already fits leaves okb at 1, so the fonts are scaled
                // by pyl alone.
                if ((jst > hg || isForcibly) && jst > 0)
                {
                    while (okb > 0.001)
                    {
                        okb = okb + okbjg;

                        double jst2 = GetAutoHeight(okb);

                        // Shrinking stops at the first factor whose height is below the cell
                        // height.
                        if (jst2 < hg && jst > hg) break;

                        // Growing stops one step before the height would exceed the cell height,
                        // so the step is taken back.
                        if (jst2 > hg && jst < hg)
                        {
                            okb = okb - okbjg;
                            break;
                        }
                    }
                }
            }

            // pyl adjusts the computed factor. For example, 0.8 × 0.95 = 0.76 is the factor
            // actually applied.
            okb = okb * pyl;
            if (okb <= 0.001)
                return okb;

            List<RichConf> rcs = GetFontPars();
            for (int i = 0; i < rcs.Count; i++)
            {
                RichConf r = rcs[i];
                // The new size is truncated to short, so 11 pt × 0.8 = 8.8 becomes 8. SetEarFont
                // reuses an existing font with the same attributes instead of adding one.
                r.font = SetEarFont(r.font, t =>
                {
                    t.FontHeightInPoints = (short)(r.font.FontHeightInPoints * okb);
                });
                // The index has to follow the new font, because SetRich applies runs by fontID.
                r.fontID = r.font.Index;
            }
            SetRich(rcs);
            return okb;
        }

        /// <summary>
        /// 设置自动缩放高度
        /// </summary>
        /// <param name="pyl">指定预留高度</param>
        /// <param name="isForcibly">是否强制</param>
        /// <returns></returns>
        public double SetAutoHeight(double pyl = 0, bool isForcibly = false)
        {
            isAutoWrap = true;
            double a = GetAutoHeight() + pyl;
            if (a < 1) a = 1;
            if (height < a || isForcibly)
                height = a;

            return height;
        }

        public double SetAutoWidth(double pyl = 0, bool isForcibly = false)
        {
            List<AutoTest> lst;

            if (isAutoWrap)
                return width;

            double w = GetAutoWidth(out lst) + pyl;
            if (w < 1) w = 1;

            if (width < w || isForcibly)
            {
                width = w;
            }

            if (!isAutoWrap && lst.Count > 1)
            {
                isAutoWrap = true;
            }

            return width;
        }

        #endregion 自动

        #region 富文本
        //设置富文本
        public void SetRich(List<RichConf> rcs)
        {
            // Writes the runs' concatenated text into the cell, then applies each run's font over
            // its character range. fontID 0 counts as unset: it is filled from the run's font, or
            // from the cell style's font when the run has none.
            string txt;
            foreach (RichConf r in rcs)
            {
                if (r.fontID == 0)
                {
                    if (r.font != null)
                    {
                        r.fontID = r.font.Index;
                    }
                    else
                    {
                        r.font = cell.CellStyle.GetFont(np.excel);
                        r.fontID = r.font.Index;
                    }
                }
            }
            // The text must be written before ApplyFont, because SetCellValue replaces the rich
            // string whose ranges are formatted below.
            txt = RichConf.ListToTxT(rcs);
            cell.SetCellValue(txt);

            if (rcs.Count > 1)
            {
                // Offsets build up from each run's txt length, so runs "ab" and "cde" are applied
                // to [0,2) and [2,5).
                int w = 0;
                for (int i = 0; i < rcs.Count; i++)
                {
                    RichConf r = rcs[i];
                    int ep = w + r.txt.Length;
                    cell.RichStringCellValue.ApplyFont(w, ep, r.fontID);
                    w = ep;
                }
            }
            else
            {
                // A single run covers its whole text. The list must hold at least one run, or
                // rcs[0] throws.
                cell.RichStringCellValue.ApplyFont(0, rcs[0].txt.Length, rcs[0].fontID);
            }
        }
        //设置特征关键字的富文本一次性，与最后
        public void SetKeyRich(string key, string fontName, double fontSize, short 字体颜色, bool 是否有下划线 = false)
        {
            // Finds every non-overlapping occurrence of key in Value and records its inclusive
            // start and end. Matched characters get the decoration font, other characters keep
            // their current fonts, and the characters are then merged back into runs and written
            // with SetRich. A search resumes after each match, so key "aa" matches "aaa" once, at
            // 0.
            string txt = Value;
            List<int> sps = new List<int>();
            List<int> eps = new List<int>();
            int ii = 0;
            while (ii < txt.Length)
            {
                int i = txt.IndexOf(key, ii);
                // An empty key would match at ii every time and never move forward, so it ends the
                // search at once.
                if (i == -1 || key.Length == 0) break;
                ii = i + key.Length;
                sps.Add(i);
                eps.Add(i + key.Length - 1);
            }

            // The font used for every matched character is built from the given name, size,
            // underline and color.
            FontObj 装饰字体 = new FontObj(fontName, fontSize, 是否有下划线, 字体颜色, np);

            List<RichConf> rcs = GetFontPars();
            List<CharFont> codes = new List<CharFont>();
            for (int i = 0; i < txt.Length; i++)
            {
                IFont font = GetCharFont(rcs, i);
                CharFont c = new CharFont(txt[i], font);
                codes.Add(c);
                // A character inside any recorded match gets the decoration font. Characters that
                // GetCharFont places in no run keep a null font.
                for (int t = 0; t < sps.Count; t++)
                {
                    if (sps[t] <= i && eps[t] >= i)
                    {
                        c.font = 装饰字体.font;
                    }
                }
            }

            rcs = new List<RichConf>();
            RichConf rc = null;

            for (int i = 0; i < codes.Count; i++)
            {
                CharFont code = codes[i];
                if (rc == null) //从头开始复制
                {
                    rc = new RichConf(code.kb.ToString(), code.font, 0, -1, 0);
                    continue;
                }

                // Fonts are compared by reference, so adjacent characters join one run only when
                // they hold the same IFont object.
                if (code.font == rc.font) //延续
                {
                    rc.txt += code.kb.ToString();
                    continue;
                }
                else //增加新的
                {
                    // SetRich measures runs by txt.Length, so 长度 does not change the offsets that
                    // get written.
                    rc.长度 = i - rc.开始 - 1;
                    rcs.Add(rc);
                    rc = new RichConf(code.kb.ToString(), code.font, 0, -1, 0);
                }
            }
            // Empty text leaves rc null, so nothing is written and the cell is not touched.
            if (rc != null)
            {
                rc.长度 = txt.Length - rc.开始;
                rcs.Add(rc);
                SetRich(rcs);
            }
        }

        //以插入指定位置的方式设置富文本，其他的不变
        public void SetPointRich(int sp, int ep, string fontName, double fontSize, short 字体颜色, bool 是否有下划线 = false)
        {
            // sp and ep are 1-based, inclusive character positions. sp below 1 becomes 1, ep below
            // sp becomes sp, and ep past the end is cut to the text length. Example: sp=2, ep=4 on
            // "abcdef" gives the new font to "bcd". The character and run rebuild matches
            // SetKeyRich.
            List<int> sps = new List<int>();
            List<int> eps = new List<int>();

            if (sp <= 0)
            {
                sp = 1;
            }
            if (ep < sp)
            {
                ep = sp;
            }
            string txt = Value;
            if (ep > txt.Length || ep == -1) ep = txt.Length;

            // Turned into 0-based inclusive indices for the per-character test below.
            sps.Add(sp - 1);
            eps.Add(ep - 1);

            FontObj 装饰字体 = new FontObj(fontName, fontSize, 是否有下划线, 字体颜色, np);
            List<RichConf> rcs = GetFontPars();   //获取已有的字体布局
            List<CharFont> codes = new List<CharFont>();
            for (int i = 0; i < txt.Length; i++)
            {
                IFont font = GetCharFont(rcs, i);  //读取布局字体
                CharFont c = new CharFont(txt[i], font);
                codes.Add(c);
                for (int t = 0; t < sps.Count; t++)
                {
                    if (sps[t] <= i && eps[t] >= i)
                    {
                        c.font = 装饰字体.font;
                    }
                }
            }

            rcs = new List<RichConf>();
            RichConf rc = null;

            for (int i = 0; i < codes.Count; i++)
            {
                CharFont code = codes[i];
                if (rc == null) //从头开始复制
                {
                    rc = new RichConf(code.kb.ToString(), code.font, 0, -1, 0);
                    continue;
                }

                if (code.font == rc.font) //延续
                {
                    rc.txt += code.kb.ToString();
                    continue;
                }
                else //增加新的
                {
                    rc.长度 = i - rc.开始 - 1;
                    rcs.Add(rc);
                    rc = new RichConf(code.kb.ToString(), code.font, 0, -1, 0);
                }
            }

            if (rc != null)
            {
                rc.长度 = txt.Length - rc.开始;
                rcs.Add(rc);
                SetRich(rcs);
            }
        }

        private partial class CharFont
        {
            /// <summary>
            /// One character and the font it will be written with. SetKeyRich and SetPointRich
            /// build one per character and then merge neighbours with the same font into runs.
            /// </summary>
            public char kb;
            public IFont font;
            public CharFont(char kb, IFont font) { this.kb = kb; this.font = font; }
        }

        /// <summary>
        /// Returns the font of the first run whose 开始..结束 range contains position p, or null when
        /// no run does.
        /// </summary>
        private IFont GetCharFont(List<RichConf> rcs, int p)
        {
            for (int i = 0; i < rcs.Count; i++)
            {
                RichConf r = rcs[i];
                if (p >= r.开始 && p <= r.结束)
                {
                    return r.font;
                }
            }
            return null;
        }

        /// <summary>
        /// 读取富文本信息
        /// </summary>
        /// <returns></returns>
        public List<RichConf> GetFontPars()
        {
            // Non-rich cells come back as one run holding Value in the cell style's font.
            if (!IsRichString)
            {
                return new List<RichConf>()
                {
                    new RichConf(this.Value,np.excel.GetFontAt(this.cell.CellStyle.FontIndex),cell.CellStyle.FontIndex,0,0)
                };
            }

            // RichTextOp gives the font index applied at each character of the cell's rich string.
            RichTextOp rts = new RichTextOp(this.cell.RichStringCellValue);

            List<RichConf> rcs = new List<RichConf>();

            string cellTxt = this.Value;

            if (cellTxt.Length == 0)
            {
                rcs.Add(new RichConf(cellTxt, np.excel.GetFontAt(cell.CellStyle.FontIndex), cell.CellStyle.FontIndex, 0, 0));
                return rcs;
            }

            // Consecutive characters with the same font index join one run. A change closes the
            // run with Substring(lastsp, lastlen).
            short lastfid = cell.CellStyle.FontIndex;

            int lastsp = 0;
            int lastlen = 0;
            for (int i = 0; i < cellTxt.Length; i++)
            {
                short inx = rts.取字符字体(i);

                // Index 0 before the first run is closed takes the cell style's font. Example:
                // "abCD" with indices 0,0,5,5 and style font 2 gives runs "ab"(2) and "CD"(5).
                if (inx == 0 && rcs.Count == 0)
                {
                    inx = lastfid;
                }

                if (inx == lastfid)
                {
                    lastlen += 1;
                    continue;
                }

                rcs.Add(new RichConf(cellTxt.Substring(lastsp, lastlen), np.excel.GetFontAt(lastfid), lastfid, lastsp, lastlen));
                lastsp = i;
                lastlen = 1;
                lastfid = inx;
            }

            // The last open run is added after the loop. Text of at least one character always
            // gives at least one run.
            rcs.Add(new RichConf(cellTxt.Substring(lastsp, lastlen), np.excel.GetFontAt(lastfid), lastfid, lastsp, lastlen));
            return rcs;
        }

        public HSSFSheet Sheet
        {
            // A SheetNum_ other than -1 wins over the sheet name.
            get
            {
                if (this.par.SheetNum_ != -1)
                    return this.np.sheet.GetSheet(this.par.SheetNum_);

                return np.sheet.GetSheet(par.sheetName);
            }
        }

        /// <summary>
        /// Builds the runs for the rewritten text, one ReDat at a time in list order, and SetRich
        /// joins their texts in that order. Changed segments become one run in the font found at
        /// their old start position. Unchanged segments are split again at each font change so
        /// their formatting survives. Runs carry a font index and no font object.
        /// </summary>
        public List<RichConf> GetNewRich(ReOp rop, List<RichConf> rcs, string txt)
        {
            //字体更改的
            short fontHeight = 0;
            // The last non-zero fontSize among all ReDats becomes the size for every output run. 0
            // means the size is kept.
            for (int i = 0; i < rop.rds.Count; i++)
            {
                ReDat re = rop.rds[i];
                if (re.fontSize != 0) fontHeight = re.fontSize;
            }
            List<RichConf> rcs2 = new List<RichConf>();
            for (int i = 0; i < rop.rds.Count; i++)
            {
                ReDat re = rop.rds[i];
                if (re.newTxt != re.txt)
                {
                    if (re.fontName != "")
                    {
                        // A new font name makes a variant of the font at the segment's start with
                        // that name and, when set, the common size.
                        HSSFFont ft = (HSSFFont)np.excel.GetFontAt(RichConf.GetFontIndex(rcs, re.sp));
                        IFont ft2 = SetEarFont(ft, t =>
                        {
                            t.FontName = re.fontName;
                            if (fontHeight != 0) t.FontHeightInPoints = fontHeight;
                        });

                        rcs2.Add(new RichConf(re.newTxt, null, ft2.Index, 0, 0));
                    }
                    else
                    {
                        short ftid = GetSizedFontIndex(RichConf.GetFontIndex(rcs, re.sp), fontHeight);

                        rcs2.Add(new RichConf(re.newTxt, null, ftid, 0, 0));
                    }
                }
                else
                {
                    // An unchanged segment is walked character by character. Each change of font
                    // index closes a run, so "aB" in fonts 3 and 4 becomes two runs.
                    short fd = RichConf.GetFontIndex(rcs, re.sp);

                    string txt2 = "";
                    for (int i2 = 0; i2 < re.txt.Length; i2++)
                    {
                        short fd2 = RichConf.GetFontIndex(rcs, re.sp + i2);
                        if (fd == fd2)
                        {
                            txt2 += re.txt[i2].ToString();
                        }
                        else
                        {
                            // When a common size is set, each closed run's font is resized before
                            // the run is added.
                            if (fontHeight != 0)
                            {
                                HSSFFont ft = (HSSFFont)np.excel.GetFontAt(fd);
                                fd = SetEarFont(ft, t =>
                                {
                                    t.FontHeightInPoints = fontHeight;
                                }).Index;
                            }
                            rcs2.Add(new RichConf(txt2, null, fd, 0, 0));
                            txt2 = re.txt[i2].ToString();
                            fd = fd2;
                        }
                    }
                    // The last part of the segment also gets the common size, through
                    // GetSizedFontIndex.
                    if (txt2 != "")
                    {
                        fd = GetSizedFontIndex(fd, fontHeight);
                        rcs2.Add(new RichConf(txt2, null, fd, 0, 0));
                    }
                }
            }

            return rcs2;
        }

        /// <summary>
        /// Returns the index unchanged for size 0. Otherwise it returns the index of a cached or
        /// new font equal to the given one except for its point size.
        /// </summary>
        private short GetSizedFontIndex(short fontIndex, short fontSize)
        {
            if (fontSize == 0)
                return fontIndex;

            HSSFFont ft = (HSSFFont)np.excel.GetFontAt(fontIndex);
            IFont ft2 = SetEarFont(ft, t =>
            {
                t.FontHeightInPoints = fontSize;
            });
            if (ft2 == null)
            {
                SetEarFont(ft, t =>
                {
                    t.FontHeightInPoints = fontSize;
                });
            }
            return ft2.Index;
        }
        #endregion 富文本

        #region 装饰字体

        /// <summary>
        /// Assigns the style object itself, so this cell shares it with its source. A negative
        /// RowHeight or ColWidth leaves that size unchanged. The row must exist, and ColWidth is
        /// passed to NPOI in its units of 1/256 of a character width.
        /// </summary>
        public void SetCellStyle(ICellStyle style, float RowHeight = -1, int ColWidth = -1)
        {
            cell.CellStyle = style;
            if (RowHeight >= 0)
                np.sheet.GetSheet(par.sheetName).GetRow(par.y - 1).HeightInPoints = RowHeight;
            if (ColWidth >= 0)
                np.sheet.GetSheet(par.sheetName).SetColumnWidth(par.x - 1, ColWidth);
        }

        //字体装饰
        //纯装饰的必须存储共享字体，反复的创建是不允许的
        public void SetFont(string fontName, double fontSize, bool Underline, short color)
        {
            // Clones the current style into a new one so cells sharing the old style are not
            // changed. Each call adds a cell style to the workbook.
            ICellStyle w;
            w = np.excel.CreateCellStyle();
            w.CloneStyleFrom(cell.CellStyle);

            FontObj z = new FontObj(fontName, fontSize, Underline, color, np);
            w.SetFont(z.font);
            cell.CellStyle = w;
        }

        public void SetBackColor(short color)
        {
            ICellStyle w;
            w = np.excel.CreateCellStyle();
            w.CloneStyleFrom(cell.CellStyle);
            // A solid fill shows the foreground color, so FillForegroundColor alone sets the
            // background. color is a palette index.
            w.FillPattern = FillPattern.SolidForeground;
            w.FillForegroundColor = color;
            cell.CellStyle = w;
        }

        //简易边框
        public void SetBK(short 粗细, short 颜色, bool 上, bool 下, bool 左, bool 右)
        {
            // 粗细 is cast to BorderStyle, and 颜色 is a palette index. Only the flagged sides change.
            ICellStyle nco;
            CellRangeAddress a;

            nco = np.excel.CreateCellStyle();
            nco.CloneStyleFrom(this.cell.CellStyle);
            if (上)
            {
                nco.BorderTop = (BorderStyle)粗细;
                nco.TopBorderColor = 颜色;
            }
            if (下)
            {
                nco.BorderBottom = (BorderStyle)粗细;
                nco.BottomBorderColor = 颜色;
            }
            if (左)
            {
                nco.BorderLeft = (BorderStyle)粗细;
                nco.LeftBorderColor = 颜色;
            }
            if (右)
            {
                nco.BorderRight = (BorderStyle)粗细;
                nco.RightBorderColor = 颜色;
            }
            // For a spanning cell the area is merged and the borders are drawn around the whole
            // region, and the method returns without assigning the cloned style nco.
            if (par.isRange)
            {
                // 1-based positions become 0-based inclusive bounds: x=2, y=3, Xrange=3, Yrange=2
                // give rows 2..3 and columns 1..3.
                a = new CellRangeAddress(this.par.y - 1, this.par.y + this.par.Yrange - 2, this.par.x - 1, this.par.x + this.par.Xrange - 2);
                this.Sheet.AddMergedRegion(a);
                if (上) this.Sheet.SetBorderTopOfRegion(a, (BorderStyle)粗细, 颜色);
                if (下) this.Sheet.SetBorderBottomOfRegion(a, (BorderStyle)粗细, 颜色);
                if (左) this.Sheet.SetBorderLeftOfRegion(a, (BorderStyle)粗细, 颜色);
                if (右) this.Sheet.SetBorderRightOfRegion(a, (BorderStyle)粗细, 颜色);
                return;
            }
            this.cell.CellStyle = nco;
        }

        //对齐方式
        public void SetDQFS(short sp, short cz)
        {
            // sp and cz are cast straight to NPOI's horizontal and vertical alignment enums on a
            // cloned style.
            ICellStyle wco;
            wco = np.excel.CreateCellStyle();
            wco.CloneStyleFrom(cell.CellStyle);
            wco.Alignment = (HorizontalAlignment)sp;
            wco.VerticalAlignment = (VerticalAlignment)cz;
            cell.CellStyle = wco;
        }

        /// <summary>
        /// Copies another CellObj's cell type and style object, its value if isCopyValue, and its
        /// row height and column width if flagged, by passing those sizes to the other SetCellStyle
        /// overload. The style object is shared, not cloned.
        /// </summary>
        public void SetCellStyle(CellObj cell, bool isCopyValue = true, bool isRowHeight = true, bool isColWidth = true)
        {
            float h;
            int w;
            // Going through Blank first clears this cell's old value, so the type switch below
            // does not have to convert it.
            this.cell.SetCellType(CellType.Blank);
            this.cell.SetCellType(cell.cell.CellType);
            this.cell.CellStyle = cell.cell.CellStyle;

            if (isCopyValue)
                this.CopyValue(cell);

            // -1 tells the other overload to leave the row height or column width unchanged.
            h = -1;
            if (isRowHeight)
                h = np.sheet.GetSheet(cell.par.sheetName).GetRow(cell.par.y - 1).HeightInPoints;
            w = -1;
            if (isColWidth)
                w = np.sheet.GetSheet(cell.par.sheetName).GetColumnWidth(cell.par.x - 1);
            this.SetCellStyle(cell.cell.CellStyle, h, w);
        }

        //赋值内容
        public void CopyValue(CellObj cell)
        {
            // String cells copy the rich string so the run fonts come along. Every other type is
            // copied as Value text, so a number becomes a string and a formula arrives as its
            // formula text, not as a formula.
            if (cell.cell.CellType == CellType.String)
            {
                this.cell.SetCellValue(cell.cell.RichStringCellValue);
                return;
            }
            this.cell.SetCellValue(cell.Value);
        }

        private FontDat FindFont(FontDat a)
        {
            // Linear search of the font cache. Returns the first entry whose attributes match
            // through isEar, or null.
            foreach (FontDat c in np.FontCach)
            {
                if (c.isEar(a))
                {
                    return c;
                }
            }
            return null;
        }

        /// <summary>
        /// The callback changes attributes on a FontDat copy of a font before a matching font is
        /// looked up or created.
        /// </summary>
        public delegate void SetFontFunction(FontDat e);

        /// <summary>
        /// Copies the font's attributes into a FontDat and applies the callback. It returns a
        /// cached font with the same attributes if there is one, and otherwise creates a font and
        /// caches it. Two runs scaled to the same size and name therefore share one font and one
        /// Index.
        /// </summary>
        private IFont SetEarFont(IFont a, SetFontFunction b)
        {
            FontDat c = FontDat.ForIFont(a);

            // After editing, c.font is cleared because the copy no longer describes the source
            // font.
            if (b != null)
            {
                b(c);
                c.font = null;
            }

            FontDat cfon = FindFont(c);

            if (cfon != null)
                return cfon.font;

            c.CreateFont(np);
            np.FontCach.Add(c);
            return c.font;
        }

        #endregion 装饰字体

        #region 画文本框
        /// <summary>
        /// Draws a textbox over the cell span, with all its text in one font built from the
        /// arguments. isBK draws a solid border in bkColor, otherwise no border.
        /// </summary>
        public void DrawTextBox(string text, string fontName, double fontSize, short fontColor, int xpy1, int ypy1, int xpy2, int ypy2, bool isBK, short bkColor)
        {
            FontObj z;
            HSSFSimpleShape textbox;

            z = new FontObj(fontName, fontSize, false, fontColor, np);

            // The anchor runs from 0-based column x-1, row y-1 to the corner just past the span.
            // Example: x=2, y=3, Xrange=2, Yrange=1 give columns 1 to 3 and rows 2 to 3, with the
            // xpy/ypy offsets inside the end cells.
            textbox = ((HSSFPatriarch)Sheet.CreateDrawingPatriarch()).CreateTextbox(new HSSFClientAnchor(xpy1, ypy1, xpy2, ypy2, par.x - 1, par.y - 1, (par.x) + par.Xrange - 1, (par.y) + par.Yrange - 1));
            textbox.String = new HSSFRichTextString(text);
            textbox.String.ApplyFont(0, text.Length, z.font.Index);
            if (isBK)
            {
                textbox.LineStyle = LineStyle.Solid;
                textbox.LineStyleColor = bkColor;
            }
            else
                textbox.LineStyle = LineStyle.None;
        }
        #endregion 画文本框
    }
}
