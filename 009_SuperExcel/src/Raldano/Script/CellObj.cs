/*
 * Wraps one NPOI HSSF cell, or a block of cells that starts at it, and offers reads, writes,
 * styling, pictures, comments and rich-text font runs over it. The position comes from par, which
 * holds a 1-based column x and row y plus Xrange/Yrange extents. The workbook, sheets, data
 * formats and font cache are reached through np. Rich-text edits follow one path: GetFontPars
 * splits the text into per-font runs, a method rebuilds those runs, and SetRich writes the text
 * and applies each run's font by index. Font edits go through CopyFont, which reuses a matching
 * font from np.FontCach before creating one, and most style setters clone the cell's style before
 * changing it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using System.Text.RegularExpressions;
using NPOI.SS.Util;
using ZXing;
using ZXing.Common;
using ZXing.QrCode;
using CoreSYS;
using SuperExcel.NOPI.Excel;
using 类型 = NPOI.SS.UserModel.CellType;

namespace Raldano.Script
{
    

    [Serializable()]
    public partial class CellObj : NpBase
    {
        /// <summary>
        /// Characters in this string end the lookahead in GetAutoHeight that measures following
        /// single-byte characters; being static, it is shared by every instance.
        /// </summary>
        public static string jz = "";
        public List<string> codes;
        /// <summary>
        /// Position of this cell: sheet name or number, 1-based column x and row y, and
        /// Xrange/Yrange for blocks; most methods subtract 1 before calling NPOI, which counts rows
        /// and columns from 0.
        /// </summary>
        public SheetCellPar par;
        /// <summary>
        /// The NPOI cell that every read and write goes through; the Cell property exposes it
        /// read-only.
        /// </summary>
        private HSSFCell cell;
        /// <summary>
        /// Created on first use by GetPYL and kept for later calls on this instance.
        /// </summary>
        private pyOp dats;


        /// <summary>
        /// 写入批注
        /// </summary>
        /// <param name="txt"></param>
        public void SetComment(string txt)
        {
            // Comments are drawn on the sheet's drawing container, so an existing one is reused
            // and one is created only when the sheet has none.
            HSSFPatriarch p = (HSSFPatriarch)Sheet.DrawingPatriarch;
            if (p == null)
            {
                p = (HSSFPatriarch)Sheet.CreateDrawingPatriarch();
            }
            // The anchor is fixed at columns 2 to 5 and rows 3 to 8 (0-based) with no offsets, so
            // the comment box is placed there whichever cell it belongs to.
            IComment com = p.CreateCellComment(new HSSFClientAnchor(0, 0, 0, 0, 2, 3, 5, 8));
            com.String = new HSSFRichTextString(txt);
            cell.CellComment = com;
        }

        /// <summary>
        /// 读取批注
        /// </summary>
        /// <returns></returns>
        public string GetComment()
        {
            // Returns "" rather than null when there is no comment or the comment has no text, so
            // callers can compare against "" directly.
            if (cell.CellComment != null && cell.CellComment.String != null)
            {
                return cell.CellComment.String.String;
            }
            return "";
        }


        /// <summary>
        /// 右边取值
        /// <list type="number">
        /// <item>
        /// 取一行的数据
        /// </item>
        /// </list>
        /// </summary>
        /// <param name="num">0为不限制</param>
        /// <returns></returns>
        public List<string> Get向右取值(int num = 0)
        {
            // The row is looked up at par.y - 1 because par.y is 1-based and NPOI rows are
            // 0-based.
            HSSFSheet sh = np.sheet.GetSheet(par.sheetName);
            IRow irow = sh.GetRow(par.y - 1);
            List<string> vs = new List<string>();
            int inum = 0;
            // par.x is 1-based and LastCellNum is one past the last 0-based cell index, so the
            // loop reaches the last used column and one column beyond it.
            for (int i = par.x; i <= irow.LastCellNum + 1; i++)
            {
                // Each step asks np.cell for a single 1×1 cell at column i of the same row; a null
                // result is recorded as "" so positions stay aligned with columns.
                SheetCellPar scp = new SheetCellPar(par.sheetName, i, par.y, 1, 1);
                CellObj co = np.cell.GetCell(scp, true, false);
                if (co == null)
                {
                    vs.Add("");
                }
                else
                {
                    // Value_Formula is used so formula cells come back as their evaluated result
                    // rather than their formula text.
                    vs.Add( co.Value_Formula);
                }
                inum++;
                // With num > 0 the loop stops after num cells: num = 3 reads columns x, x+1 and
                // x+2 only.
                if (num > 0 && inum > num - 1) { break; }
            }
            // With no limit, trailing empties are trimmed while gaps inside stay:
            // ["a","","b","",""] becomes ["a","","b"]. With a limit, the list is padded with "" to
            // exactly num entries when the row ends early.
            if (num <= 0)
            {
                while (vs.Count > 0 && vs[vs.Count - 1] == "")
                {
                    vs.RemoveAt(vs.Count - 1);
                }
            }
            else
            {
                while (vs.Count < num)
                {
                    vs.Add("");
                }
            }
            return vs;
        }


        /// <summary>
        /// 向下取值
        /// <list type="number">
        /// <item>
        /// 取一列的数据
        /// </item>
        /// </list>
        /// </summary>
        /// <param name="num"></param>
        /// <returns></returns>
        public List<string> Get向下取值(int num = 0) {
            HSSFSheet sh = np.sheet.GetSheet(par.sheetName);
            List<string> vs = new List<string>();
            int inum = 0;
            // Rows are counted from 1 and LastRowNum is the 0-based index of the last row, so the
            // loop ends at the sheet's last row.
            for (int i = par.y; i <= sh.LastRowNum + 1; i++)
            {
                // Same column, one row further each step; a null cell again becomes "".
                SheetCellPar scp = new SheetCellPar(par.sheetName, par.x, i, 1, 1);
                CellObj co = np.cell.GetCell(scp, true, false);
                if (co == null)
                {
                    vs.Add("");
                }
                else
                {
                    vs.Add(co.Value_Formula);
                }
                inum++;
                // num limits the count as in Get向右取值: num = 2 reads rows y and y+1.
                if (num>0 && inum > num-1) { break; }
            }
            // Trailing empties are trimmed when there is no limit, and the list is padded to num
            // entries when there is one, exactly as in Get向右取值.
            if (num <= 0)
            {
                while (vs.Count > 0 && vs[vs.Count - 1] == "")
                {
                    vs.RemoveAt(vs.Count - 1);
                }
            }
            else
            {
                while (vs.Count < num) {
                    vs.Add("");
                }
            }
            return vs;
        }


        /// <summary>
        /// 粘贴到当前单元格
        /// </summary>
        /// <param name="toCell"></param>
        /// <param name="isCls"></param>
        /// <param name="isWidth"></param>
        /// <param name="isHeight"></param>
        /// <returns></returns>
        public CellObj Copy(SheetCellPar toCell, bool isCls = false, bool isWidth = true, bool isHeight = true)
        {
            // The target takes this cell's extent, so copying a merged block keeps its width and
            // height.
            toCell.Xrange = par.Xrange;
            toCell.Yrange = par.Yrange;
            // The target cell object is obtained only after its extent is set, so it describes the
            // whole block.
            CellObj ocl = np.cell.GetCell(toCell, true, true);
            // Arguments map onto SetCellStyle(CellObj, isCopyValue, isRowHeight, isColWidth);
            // isCls = true means the value is not copied, only type, style and sizes.
            ocl.SetCellStyle(this, !isCls, isHeight, isWidth);
            // Only a block larger than one cell is merged at the target.
            if (toCell.Xrange > 1 || toCell.Yrange > 1)
            {
                np.cell.MergerCell(toCell);
            }
            return ocl;
        }

        public override string ToString()
        {
            // Joins the sheet name, "!", the column letters from par.xABC and the 1-based row:
            // sheet "Sheet1" with y = 3 gives "Sheet1!" plus the letters plus "3".
            string txt = (par.sheetName + "!" + par.xABC + par.y);
            if (par.Xrange > 1 || par.Yrange > 1)
            {
                // For a block the bottom-right corner is appended: x = 2, Xrange = 3, y = 3,
                // Yrange = 2 adds "_", the letters CellPar.NumToABC gives for column 4, and row 4.
                txt = txt + "_" + CellPar.NumToABC(par.x + par.Xrange - 1) + (par.y + par.Yrange - 1);
            }
            // The value comes from Value, so formula cells show their formula text, not their
            // result.
            return (txt + " : " + Value);
        }




        /// <summary>
        /// 单元值
        /// </summary>
        public HSSFCell Cell
        {

            get { return this.cell; }


        }

        /// <summary>
        /// 值（自动转换合适的类型）
        /// </summary>
        public string Value_Formula
        {
            // Returns display text. Dates are written as year 年 month 月 day 日, and
            // hour:minute:second is appended unpadded only when the time part is not zero, so
            // 9:05:00 adds "9:5:0".
            get {
                if (cell.CellType == CellType.Blank) { return ""; }
                if (cell.CellType == CellType.String)
                {
                    return cell.StringCellValue;
                }
                else if (cell.CellType == CellType.Numeric)
                {
                    // Numeric cells whose number format is a date format return date text instead
                    // of the serial number.
                    if (NPOI.SS.UserModel.DateUtil.IsCellDateFormatted(cell))
                    {
                        DateTime dt = cell.DateCellValue;
                        string txt = dt.Year + "年" + dt.Month + "月" + dt.Day + "日";
                        if (dt.Hour != 0 || dt.Minute != 0 || dt.Second != 0)
                        {
                            txt = String.Format("{0}{1}:{2}:{3}", txt, dt.Hour, dt.Minute, dt.Second);
                        }
                        return txt;
                    }
                    return cell.NumericCellValue.ToString();
                }
                else if (cell.CellType == CellType.Boolean) { return cell.BooleanCellValue.ToString(); }
                else if (cell.CellType == CellType.Formula) {
                    // A new evaluator is built over the whole workbook on each read.
                    // EvaluateInCell writes the result into the cell in place of its formula, so
                    // the reads below take the cell's new value, and later reads no longer see a
                    // formula.
                    HSSFFormulaEvaluator evaluator = new HSSFFormulaEvaluator(np.excel);
                    ICell vale = evaluator.EvaluateInCell(cell);
                    if (vale.CellType == CellType.Blank)
                    {
                        return "";
                    }
                    else if (vale.CellType == CellType.Boolean) {
                        return cell.BooleanCellValue.ToString();
                    }
                    else if (vale.CellType == CellType.Error)
                    {
                        // Error results read as "", the same as errors in non-formula cells.
                        return "";
                    }
                    else if (vale.CellType == CellType.Numeric)
                    {
                        if (NPOI.SS.UserModel.DateUtil.IsCellDateFormatted(cell))
                        {
                            DateTime dt = cell.DateCellValue;
                            string txt = dt.Year + "年" + dt.Month + "月" + dt.Day + "日";
                            if (dt.Hour != 0 || dt.Minute != 0 || dt.Second != 0)
                            {
                                txt = String.Format("{0}{1}:{2}:{3}", txt, dt.Hour, dt.Minute, dt.Second);
                            }
                            return txt;
                        }
                        return cell.NumericCellValue.ToString();
                    }
                    else if (vale.CellType == CellType.String)
                    {
                        return cell.StringCellValue;
                    }
                    if (vale.CellType == CellType.Unknown) { return ""; }
                    return cell.StringCellValue; 
                }
                // Error and Unknown cells read as ""; any other type falls through to the string
                // value.
                if (cell.CellType == CellType.Error)
                {
                    return "";
                }
                if (cell.CellType == CellType.Unknown)
                {
                    return "";
                }
                else
                {
                    return (string)cell.StringCellValue;
                }
            }
            set {
                // The setter always stores a string value, even for text that looks like a number.
                cell.SetCellValue((string)value);
                // Marks the sheet for recalculation when the file is opened, so formulas that
                // depend on this cell show current results.
                Sheet.ForceFormulaRecalculation = true;
            }
        }


        /// <summary>
        /// 值（自动转换合适的类型）
        /// </summary>
        public string Value
        {
            get
            {
                // Same conversions as Value_Formula, except that formula cells return their
                // formula text unevaluated and the cell is left unchanged.
                if (cell.CellType == CellType.Blank) { return ""; }
                if (cell.CellType == CellType.String)
                {
                    return cell.StringCellValue;
                }
                else if (cell.CellType == CellType.Numeric)
                {
                    if (NPOI.SS.UserModel.DateUtil.IsCellDateFormatted(cell))
                    {
                        DateTime dt = cell.DateCellValue;
                        string txt = dt.Year + "年" + dt.Month + "月" + dt.Day + "日";
                        if (dt.Hour != 0 || dt.Minute != 0 || dt.Second != 0)
                        { 
                            txt = String.Format("{0}{1}:{2}:{3}", txt, dt.Hour, dt.Minute, dt.Second);
                        }
                       return txt;
                    }
                    return cell.NumericCellValue.ToString();
                }
                else if (cell.CellType == CellType.Boolean) { return cell.BooleanCellValue.ToString(); }
                else if (cell.CellType == CellType.Formula) {return  (string)cell.CellFormula; }
                if (cell.CellType == CellType.Error)
                {
                    return "";
                }
                if (cell.CellType == CellType.Unknown)
                {
                    return "";
                }
                else
                {
                    return cell.StringCellValue;
                }
            }
            set
            {
                // Stores the text as a string cell value and flags recalculation, like the
                // Value_Formula setter.
                cell.SetCellValue(value);
                Sheet.ForceFormulaRecalculation = true;
            }
        }

        /// <summary>
        /// 值，转换合适的类型
        /// </summary>
        /// <param name="v"></param>
        public void SetValueType(object v) {
            // Formula cells keep their type here, so the formula is not dropped by a type change.
            if (cell.CellType == CellType.Formula)
            {
                return;
            }
            // The type is chosen by runtime type name: Boolean gives Boolean; Int16, Int32, Int64
            // and Double give Numeric; anything else, including DateTime, Single and Decimal,
            // gives String.
            string tname = v.GetType().Name;
            if (tname == "Boolean")
            {
                cell.SetCellType(CellType.Boolean);
                return;
            }
            if (tname == "Int32" || tname == "Int16" || tname == "Int64" || tname == "Double")
            {
                cell.SetCellType(CellType.Numeric);
                return;
            }
            cell.SetCellType(CellType.String);
        }

        /// <summary>
        /// 取值，自动
        /// </summary>
        /// <returns></returns>
        public object GetValue() {
            // Numeric cells return a boxed double unless they are date-formatted, in which case
            // they return the same date text as Value.
            if (cell.CellType == CellType.Numeric)
            {
                if (!NPOI.SS.UserModel.DateUtil.IsCellDateFormatted(cell))
                {
                    return (object)cell.NumericCellValue;
                }
                DateTime dt = cell.DateCellValue;
                string txt = dt.Year + "年" + dt.Month + "月" + dt.Day + "日";
                if (dt.Hour != 0 || dt.Minute != 0 || dt.Second != 0)
                {
                    txt = String.Format("{0}{1}:{2}:{3}", txt, dt.Hour, dt.Minute, dt.Second);
                }
                return txt;
            }
            // Non-formula, non-numeric cells fall back to Value, so they come back as strings.
            if (cell.CellType != CellType.Formula)
            {
                return Value;
            }
            // As in Value_Formula, EvaluateInCell replaces the formula with its result before that
            // result is read back from the cell.
            HSSFFormulaEvaluator evaluator = new HSSFFormulaEvaluator(np.excel);
            ICell vale = evaluator.EvaluateInCell(cell);
            if (vale.CellType == CellType.Blank)
            {
                return "";
            }
            if (vale.CellType == CellType.Boolean)
            {
                // Boolean results come back as the strings "True" or "False", not as a bool.
                return cell.BooleanCellValue.ToString();
            }
            if (vale.CellType == CellType.Error)
            {
                return "";
            }
            // A numeric result is returned as a boxed double, or as date text when the cell has a
            // date format.
            if (vale.CellType == CellType.Numeric)
            {
                if (!NPOI.SS.UserModel.DateUtil.IsCellDateFormatted(cell))
                {
                    return (object)cell.NumericCellValue;
                }
                DateTime dt2 = cell.DateCellValue;
                string txt2 = dt2.Year + "年" + dt2.Month + "月" + dt2.Day + "日";
                if (dt2.Hour != 0 || dt2.Minute != 0 || dt2.Second != 0)
                {
                    txt2 = String.Format("{0}{1}:{2}:{3}", txt2, dt2.Hour, dt2.Minute, dt2.Second);
                }
                return txt2;
            }
            if (vale.CellType == CellType.String)
            {
                return cell.StringCellValue;
            }
            if (vale.CellType == CellType.Unknown)
            {
                return "";
            }
            return cell.StringCellValue;
        }

        /// <summary>
        /// 写入值，按类型写入
        /// </summary>
        /// <param name="v"></param>
        public void SetValue(object v)
        {
            // The type name is read before any change to the cell and drives every branch below.
            string tname = v.GetType().Name;
            // A formula cell is given an empty formula instead of having its type set; every other
            // cell first gets a type matching v through SetValueType.
            if (cell.CellType == CellType.Formula)
            {
                cell.SetCellFormula("");
            }
            else
            {
                SetValueType(v);
            }
            if (tname == "Boolean")
            {
                cell.SetCellValue((bool)v);
                return;
            }
            // Integers and doubles are written as numbers by parsing their text: (int)42 is stored
            // as 42.0.
            if (tname == "Int32" || tname == "Int16" || tname == "Int64" || tname == "Double")
            {
                cell.SetCellValue(double.Parse(v.ToString()));
                return;
            }
            // Strings are matched with is, DateTime by type name and rich text by interface;
            // anything else is written as its ToString text.
            if (v is string)
            {
                cell.SetCellValue((string)v);
                return;
            }
            if (tname == "DateTime")
            {
                cell.SetCellValue((DateTime)v);
                return;
            }
            if (v is IRichTextString)
            {
                cell.SetCellValue((IRichTextString)v);
                return;
            }
            cell.SetCellValue(v.ToString());
        }

        public void SetValueFormula(string formula)
        {
            cell.SetCellFormula(formula);
        }

        /// <summary>
        /// These SetType_ helpers change only the cell type through NPOI's SetCellType; any change
        /// to the stored value is left to NPOI.
        /// </summary>
        public void SetType_Unknown()
        {
            cell.SetCellType(CellType.Unknown);
        }

        public void SetType_Numeric()
        {
            cell.SetCellType(CellType.Numeric);
        }

        public void SetType_String()
        {
            cell.SetCellType(CellType.String);
        }

        public void SetType_Formula()
        {
            cell.SetCellType(CellType.Formula);
        }

        /// <summary>
        /// 单元格类型
        /// </summary>
        public 类型 格式
        {
            // Exposes the raw NPOI cell type for reading and writing.
            get { return cell.CellType; }
            set { cell.SetCellType(value); }
        }

        /// <summary>
        /// 数据格式
        /// </summary>
        public string DataFormat
        {
            get
            {
                // Reads the format index from the cell's style and maps it to its format string
                // through np.dataformat.
                short idx = cell.CellStyle.DataFormat;
                return np.dataformat.GetFormat(idx);
            }
            set
            {
                // The setter looks up the index for the format string and writes it into the
                // cell's current style object, so every cell that shares that style gets the same
                // format.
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

        /// <summary>
        /// 插入图片
        /// </summary>
        public void SetValueImage(byte[] imgBtyes, int type, int xpy1 = 0, int ypy1 = 0, int xpy2 = 0, int ypy2 = 0)
        {
            // Adds the bytes to the workbook's picture list; type is cast straight to PictureType,
            // so callers pass PictureType values as int.
            int pictureIdx = np.excel.AddPicture(imgBtyes, (PictureType)type);
            IClientAnchor anchor = cell.Sheet.Workbook.GetCreationHelper().CreateClientAnchor();
            // The anchor spans the block: a block 2 columns wide at column index 4 and row index
            // 0, with Yrange 1, runs from column 4 to 6 and from row 0 to 1. The Dx/Dy values
            // shift the two corners inside those cells.
            anchor.Col1 = cell.ColumnIndex;
            anchor.Col2 = cell.ColumnIndex + par.Xrange;
            anchor.Row1 = cell.RowIndex;
            anchor.Row2 = cell.RowIndex + par.Yrange;
            anchor.AnchorType = 3;
            anchor.Dx1 = xpy1;
            anchor.Dy1 = ypy1;
            anchor.Dx2 = xpy2;
            anchor.Dy2 = ypy2;
            IDrawing patriarch = cell.Sheet.CreateDrawingPatriarch();
            patriarch.CreatePicture(anchor, pictureIdx);
        }

        public void SetValueImage(Bitmap img, int xpy1 = 0, int ypy1 = 0, int xpy2 = 0, int ypy2 = 0)
        {
            if (img == null)
            {
                return;
            }
            // The bitmap is encoded as PNG in memory and passed on with PictureType.PNG, whatever
            // format it was loaded from.
            MemoryStream ms = new MemoryStream();
            img.Save(ms, ImageFormat.Png);
            byte[] bytes = ms.GetBuffer();
            ms.Close();
            SetValueImage(bytes, (int)PictureType.PNG, xpy1, ypy1, xpy2, ypy2);
        }

        public bool SetValueImage(string imgPath, int xpy1 = 0, int ypy1 = 0, int xpy2 = 0, int ypy2 = 0)
        {
            // Two fixed substrings are removed from the path before it is used.
            imgPath = imgPath.Replace("<unreadable>", "").Replace("<unreadable>", "");
            // A missing file returns false and adds nothing; true means the picture was added.
            if (!File.Exists(imgPath))
            {
                return false;
            }
            byte[] bytes = null;
            // The whole file is read into one byte array sized to the file length.
            using (FileStream fs = new FileStream(imgPath, FileMode.Open, FileAccess.Read))
            {
                bytes = new byte[fs.Length];
                fs.Read(bytes, 0, (int)fs.Length);
                fs.Close();
                fs.Dispose();
            }
            // The extension from OSEnvironment.GetKZM is upper-cased and matched against fixed
            // names; one that matches none leaves type at the enum's zero value.
            string ext = OSEnvironment.GetKZM(imgPath).ToUpper();
            PictureType type = 0;
            if (ext == "<unreadable>" || ext == "<unreadable>")
            {
                type = PictureType.JPEG;
            }
            if (ext == "<unreadable>")
            {
                type = PictureType.PNG;
            }
            if (ext == "<unreadable>")
            {
                type = PictureType.EMF;
            }
            if (ext == "<unreadable>")
            {
                type = PictureType.WMF;
            }
            if (ext == "<unreadable>")
            {
                type = PictureType.PICT;
            }
            if (ext == "<unreadable>")
            {
                type = PictureType.DIB;
            }
            SetValueImage(bytes, (int)type, xpy1, ypy1, xpy2, ypy2);
            return true;
        }

        /// <summary>
        /// 生成条形码
        /// </summary>
        public Bitmap CreateBarCode(string Contents, int size = 512)
        {
            int len = Contents.Length;
            while (len < 12)
            {
                Contents = "INPUT" + Contents;
                len++;
            }
            // Only contents made up entirely of digits produce a bitmap; any other character makes
            // the method return null.
            Regex rex = new Regex(@"^[0-9]*$");
            if (!rex.IsMatch(Contents))
            {
                return null;
            }
            // Width and height are both size, so the ITF barcode is rendered into a size×size
            // bitmap, 512×512 by default.
            EncodingOptions options = new EncodingOptions();
            options.Width = size;
            options.Height = size;
            BarcodeWriter writer = new BarcodeWriter();
            writer.Format = BarcodeFormat.ITF;
            writer.Options = options;
            Bitmap bmp = writer.Write(Contents);
            return bmp;
        }

        /// <summary>
        /// 生成二维码
        /// </summary>
        public Bitmap CreateQuickMark(string Contents, int size = 512)
        {
            // Empty text returns null without encoding anything.
            if (Contents == string.Empty)
            {
                return null;
            }
            EncodingOptions options = null;
            BarcodeWriter writer = null;
            // The QR options turn ECI off and set a fixed character set; width and height are then
            // set on the same object through its base type.
            QrCodeEncodingOptions qrOptions = new QrCodeEncodingOptions();
            qrOptions.DisableECI = true;
            qrOptions.CharacterSet = "<unreadable>";
            options = qrOptions;
            options.Width = size;
            options.Height = size;
            writer = new BarcodeWriter();
            writer.Format = BarcodeFormat.QR_CODE;
            writer.Options = options;
            Bitmap bmp = writer.Write(Contents);
            return bmp;
        }

        public void ReplaceRich(string txt, string newtxt, string script)
        {
            // Identical old and new text means nothing changes, so the cell is not rewritten.
            if (txt == newtxt)
            {
                return;
            }
            List<RePar> pars = new List<RePar>();
            // Wraps the pair as the only replacement and uses the list overload, which also
            // converts numbers and acts on script markers.
            pars.Add(new RePar(txt, newtxt));
            ReplaceRich(pars, script);
        }

        /// <summary>
        /// Acts on markers left in the cell text after a replacement: two fixed substrings are
        /// stripped, then one marker deletes this cell's sheet and another removes this cell's row.
        /// </summary>
        private void RunScript()
        {
            string txt = Value;
            txt = txt.Replace("<unreadable>", "");
            txt = txt.Replace("<unreadable>", "");
            // The sheet is deleted only when the workbook has at least two sheets, so the last
            // sheet is never removed; SheetNum gives a 1-based number that is checked against the
            // count.
            if (txt.Contains("<unreadable>") && np.sheet.SheetCout >= 2)
            {
                int num = par.SheetNum(np);
                if (np.sheet.SheetCout >= num)
                {
                    np.sheet.DelSheet(np.sheet.NumToName(num));
                }
            }
            if (txt.Contains("<unreadable>"))
            {
                int num = par.SheetNum(np);
                if (np.sheet.SheetCout >= num)
                {
                    // Sheets is 0-based, hence num - 1; the row is looked up at par.y - 1 and then
                    // removed from that sheet.
                    HSSFSheet sh = np.sheet.Sheets[num - 1];
                    IRow row = sh.GetRow(par.y - 1);
                    sh.RemoveRow(row);
                }
            }
        }

        public void ReplaceRich(List<RePar> pars, string script)
        {
            // An empty replacement list leaves the cell untouched, markers included.
            if (pars.Count == 0)
            {
                return;
            }
            if (script == null)
            {
                script = "";
            }
            // After one substitution the script is split on the 'б' character, and the piece
            // before the first separator is dropped: "xбaбb" gives ["a","b"].
            script = script.Replace("<unreadable>", "<unreadable>");
            List<string> scripts = script.Split(new char[] { 'б' }).ToList();
            scripts.RemoveAt(0);
            bool isText = false;
            // When any piece equals the text marker, a result that looks numeric stays as text.
            if (scripts.Where(t => t == "<unreadable>").Count() != 0)
            {
                isText = true;
            }
            // Recalculation is flagged so formulas that depend on this cell refresh when the file
            // is opened.
            if (!Sheet.ForceFormulaRecalculation)
            {
                Sheet.ForceFormulaRecalculation = true;
            }
            // The current runs and their joined text feed ReOp, which splits the text around the
            // matches; GetNewRich turns those pieces into new runs with fonts.
            List<RichConf> rcs = GetFontPars();
            string oldTxt = RichConf.ListToTxT(rcs);
            ReOp rop = new ReOp(oldTxt, pars);
            List<RichConf> newRcs = GetNewRich(rop, rcs, oldTxt);
            // An empty result keeps the existing rich text.
            if (newRcs.Count != 0)
            {
                SetRich(newRcs);
            }
            // An empty cell has nothing to convert and no markers to run.
            if (Value == "")
            {
                return;
            }
            double d;
            // Text that parses as a finite double, such as "12.5", is stored as the number 12.5:
            // the cell is blanked, given the double, and then typed Numeric. Text that parses to
            // infinity stays as text.
            if (double.TryParse(Value, out d) && !isText && !double.IsInfinity(d))
            {
                cell.SetCellType(CellType.Blank);
                cell.SetCellValue(d);
                cell.SetCellType(CellType.Numeric);
            }
            // Runs after the numeric conversion, so the markers are read from the final value.
            RunScript();
        }

        /// <summary>
        /// 自动换行
        /// </summary>
        public bool isAutoWrap
        {
            // Reads and writes WrapText on the cell's current style object, so the setter changes
            // every cell that shares that style.
            get { return cell.CellStyle.WrapText; }
            set { cell.CellStyle.WrapText = value; }
        }

        /// <summary>
        /// Measures text in bytes under Encoding.Default: characters that encode to one byte count
        /// 1, wider characters count their byte length.
        /// </summary>
        public static int GetBJLeng(string text)
        {
            return Encoding.Default.GetByteCount(text);
        }

        /// <summary>
        /// True for a character that takes a single byte under Encoding.Default; GetAutoHeight uses
        /// this to tell narrow characters from wide ones.
        /// </summary>
        public static bool IsBJ(char c)
        {
            if (Encoding.Default.GetByteCount(c.ToString()) == 1)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Finds the run that holds the p-th character, counting from 1: with runs "ab" and "cde",
        /// p = 3 returns the "cde" run. A p of 0 or past the total length returns null.
        /// </summary>
        public RichConf GetRichConf(List<RichConf> rcf, int p)
        {
            int n = 0;
            for (int i = 0; i < rcf.Count; i++)
            {
                RichConf rc = rcf[i];
                for (int j = 0; j < rc.txt.Length; j++)
                {
                    n++;
                    if (n == p)
                    {
                        return rc;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Blank, String and Formula cells are read as rich text by GetFontPars; other types get a
        /// single run in the style font.
        /// </summary>
        public bool IsRichString
        {
            get
            {
                return cell.CellType == CellType.Blank || cell.CellType == CellType.String || cell.CellType == CellType.Formula;
            }
        }

        /// <summary>
        /// Estimated width is point size over 12, times byte length, times zoom: 12pt "abc" gives
        /// 3, and 24pt with two characters of two bytes each gives 8.
        /// </summary>
        public static double ReadTextWidth(string txt, IFont font, double fontZoom = 1d)
        {
            return font.FontHeightInPoints / 12d * GetBJLeng(txt) * fontZoom;
        }

        public double width
        {
            // The width is summed over the Xrange columns starting at x, in the units
            // np.sheet.GetColumnWidth returns.
            get
            {
                double w = 0d;
                for (int i = 0; i < par.Xrange; i++)
                {
                    w += np.sheet.GetColumnWidth(par.sheetName, par.x + i);
                }
                return w;
            }
            set
            {
                // The setter spreads the value evenly: 30 over an Xrange of 3 sets each of the
                // three columns to 10.
                double w = value / par.Xrange;
                for (int i = 0; i < par.Xrange; i++)
                {
                    np.sheet.SetColumnWidth(par.sheetName, par.x + i, w, 256);
                }
            }
        }

        public double height
        {
            get
            {
                // The height is summed over the Yrange rows starting at y, in the units
                // np.sheet.GetRowHeight returns.
                double h = 0d;
                for (int i = 0; i < par.Yrange; i++)
                {
                    h += np.sheet.GetRowHeight(par.sheetName, par.y + i);
                }
                return h;
            }
            set
            {
                // The setter spreads the value evenly: 40 over a Yrange of 2 sets each row to 20.
                double h = value / par.Yrange;
                for (int i = 0; i < par.Yrange; i++)
                {
                    np.sheet.SetRowHeight(par.sheetName, par.y + i, h);
                }
            }
        }

        /// <summary>
        /// dats is created on the first call; GetPy returns a third of the run font's point size,
        /// so 12pt gives about 4.
        /// </summary>
        public double GetPYL(RichConf rc)
        {
            if (dats == null)
            {
                dats = new pyOp();
            }
            return dats.GetPy(rc);
        }

        /// <summary>
        /// Simulates wrapping the runs into lines no wider than width, then sums the line heights.
        /// fontZoom scales each character's measured width and each line's height, so SetAutoFont
        /// can test a font scale without changing any fonts.
        /// </summary>
        public double GetAutoHeight(double fontZoom = 1d)
        {
            List<RichConf> rcs = GetFontPars();
            List<AutoTest> lines = new List<AutoTest>();
            AutoTest line = new AutoTest(fontZoom);
            bool lastIsNewLine = false;
            int pos = 0;
            bool wrapNext = false;
            for (int k = 0; k < rcs.Count; k++)
            {
                RichConf rc = rcs[k];
                for (int o = 0; o < rc.txt.Length; o++, pos++)
                {
                    char ch = rc.txt[o];
                    // A newline ends the current line. After a second newline in a row the newline
                    // itself is added first, and each line started by a newline takes the run as
                    // maxSize, so even an empty line counts toward the height.
                    if (ch == '\n')
                    {
                        if (lastIsNewLine)
                        {
                            line.AddChar(ch, rc);
                        }
                        lines.Add(line);
                        line = new AutoTest(fontZoom);
                        line.maxSize = rc;
                        lastIsNewLine = true;
                        continue;
                    }
                    // A new line starts when the character would reach the cell width, or when the
                    // previous step's lookahead asked for a wrap.
                    if (line.cout + line.GetCharWdith(ch, rc) >= width || wrapNext)
                    {
                        lines.Add(line);
                        line = new AutoTest(fontZoom);
                    }
                    line.AddChar(ch, rc);
                    lastIsNewLine = false;
                    // text is the whole cell text read through Value and indexed by pos, the
                    // character's position across all runs.
                    string text = Value;
                    wrapNext = false;
                    // Single-byte characters skip the lookahead and are simply placed.
                    if (IsBJ(ch))
                    {
                        continue;
                    }
                    // After a wider character, the following single-byte characters, up to one
                    // listed in jz, are added to a copy of the current line; if that copy reaches
                    // the width, wrapNext moves the next character onto a new line.
                    AutoTest word = new AutoTest(line);
                    for (int s = pos + 1; s < text.Length; s++)
                    {
                        if (!IsBJ(text[s]) || jz.IndexOf(text[s]) != -1)
                        {
                            break;
                        }
                        word.AddChar(text[s], GetRichConf(rcs, s));
                        if (word.cout >= width)
                        {
                            wrapNext = true;
                        }
                    }
                }
            }
            // The last unfinished line is added only when it holds text.
            if (line.txt != "")
            {
                lines.Add(line);
            }
            // Each line adds its largest font's point size times fontZoom times 1.33333333, so a
            // 12pt line at zoom 1 adds 16. Lines with no maxSize add nothing.
            double h = 0d;
            for (int v = 0; v < lines.Count; v++)
            {
                if (lines[v].maxSize != null)
                {
                    h += lines[v].maxSize.font.FontHeightInPoints * fontZoom * 1.33333333;
                }
            }
            // Fractional totals round up: two 11pt lines give 29.33 and return 30. A fraction of
            // 0.001 or less is kept unrounded.
            if (h - (int)h > 0.001)
            {
                h = (int)h + 1;
            }
            return h;
        }

        /// <summary>
        /// Splits the text at newlines into the lines returned in sts, skipping empty lines, and
        /// measures each line at zoom 1.
        /// </summary>
        public double GetAutoWidth(out List<AutoTest> sts)
        {
            List<RichConf> rcs = GetFontPars();
            sts = new List<AutoTest>();
            AutoTest line = new AutoTest(1d);
            for (int c = 0; c < rcs.Count; c++)
            {
                RichConf rc = rcs[c];
                for (int f = 0; f < rc.txt.Length; f++)
                {
                    if (rc.txt[f] == '\n')
                    {
                        if (line.txt != "")
                        {
                            sts.Add(line);
                            line = new AutoTest(1d);
                        }
                    }
                    else
                    {
                        line.AddChar(rc.txt[f], rc);
                    }
                }
            }
            if (line.txt != "")
            {
                sts.Add(line);
            }
            // Returns the widest line plus 1: lines measuring 10 and 14 give 15, and a cell with
            // no text gives 1.
            double max = 0d;
            for (int k = 0; k < sts.Count; k++)
            {
                if (sts[k].txt != "" && max < sts[k].cout)
                {
                    max = sts[k].cout;
                }
            }
            return max + 1d;
        }

        /// <summary>
        /// Finds a font scale okb that fits the text into the cell, multiplies it by pyl, and
        /// rewrites every run's font at that scale. A scale of 0.001 or less leaves the fonts
        /// alone; 0 is returned when unwrapped text already fits and isForcibly is false.
        /// </summary>
        public double SetAutoFont(double pyl = 1d, bool isForcibly = false)
        {
            double okb = 0d;
            // With wrapping on, okb starts at 1 and moves in steps, down by 0.001 when the text is
            // taller than the cell and up by 0.01 when there is room, with GetAutoHeight measured
            // at each step.
            if (isAutoWrap)
            {
                okb = 1d;
                double h = height;
                double firstH = GetAutoHeight(okb);
                double step = -0.001;
                if (firstH < h)
                {
                    step = 0.01;
                }
                // The search runs only when the text overflows or isForcibly is set, and only for
                // text that has height (firstH > 0).
                if ((firstH > h || isForcibly) && firstH > 0)
                {
                    while (okb > 0.001)
                    {
                        okb += step;
                        double newH = GetAutoHeight(okb);
                        // Shrinking stops at the first scale whose height fits. Growing stops when
                        // the height first overflows and steps back once, so the last fitting
                        // scale is kept.
                        if (newH < h && firstH > h)
                        {
                            break;
                        }
                        if (newH > h && firstH < h)
                        {
                            okb -= step;
                            break;
                        }
                    }
                }
            }
            else
            {
                List<AutoTest> sts = null;
                double w = GetAutoWidth(out sts);
                double cw = width;
                // Unwrapped text that is too wide is scaled by cell width over text width: a width
                // of 20 and text of 25 give 0.8. When it fits and isn't forced, okb stays 0 and
                // nothing changes.
                if (w > cw || isForcibly)
                {
                    okb = cw / w;
                }
            }
            // pyl adjusts the found scale: 0.8 with pyl 0.9 gives 0.72.
            okb = okb * pyl;
            if (okb > 0.001)
            {
                // The runs are read again, so each font is copied from the cell's current fonts.
                List<RichConf> rcs = GetFontPars();
                for (int o = 0; o < rcs.Count; o++)
                {
                    RichConf rc = rcs[o];
                    // The point size is scaled by okb on the copy, in whole points. For example
                    // 11pt times 0.8 gives 8pt.
                    rc.font = CopyFont(rc.font, t => t.FontHeightInPoints = (short)(rc.font.FontHeightInPoints * okb));
                    // The new font's index is stored so SetRich applies it directly instead of
                    // looking one up.
                    rc.fontID = rc.font.Index;
                }
                SetRich(rcs);
            }
            return okb;
        }

        /// <summary>
        /// Turns wrapping on, then sizes the rows to the measured height plus pyl, with a floor of
        /// 1. The height only grows unless isForcibly is set: a cell 40 high whose text measures 30
        /// stays 40. Returns the height after the change.
        /// </summary>
        public double SetAutoHeight(double pyl = 0d, bool isForcibly = false)
        {
            if (!isAutoWrap)
            {
                isAutoWrap = true;
            }
            double h = GetAutoHeight(1d) + pyl;
            if (h < 1d)
            {
                h = 1d;
            }
            if (height < h || isForcibly)
            {
                height = h;
            }
            return height;
        }

        public double SetAutoWidth(double pyl = 0d, bool isForcibly = false)
        {
            // With wrapping on, the width is left alone and the current width is returned.
            if (isAutoWrap)
            {
                return width;
            }
            List<AutoTest> sts = null;
            // The widest line plus pyl becomes the target width, with a floor of 1.
            double w = GetAutoWidth(out sts) + pyl;
            if (w < 1d)
            {
                w = 1d;
            }
            // The width only grows unless isForcibly is set; the new width is spread over the
            // block's columns by the width setter.
            if (width < w || isForcibly)
            {
                width = w;
            }
            // Text that spans several lines gets wrapping turned on after sizing.
            if (!isAutoWrap && sts.Count > 1)
            {
                isAutoWrap = true;
            }
            return width;
        }

        public void SetRich(List<RichConf> rcs)
        {
            foreach (RichConf rc in rcs)
            {
                // Runs with fontID 0 take their font's index, or the cell style's font when they
                // have no font object.
                if (rc.fontID == 0)
                {
                    if (rc.font != null)
                    {
                        rc.fontID = rc.font.Index;
                    }
                    else
                    {
                        rc.font = cell.CellStyle.GetFont(np.excel);
                        rc.fontID = rc.font.Index;
                    }
                }
            }
            // The whole text is written first as a plain string, then the fonts are applied over
            // character ranges of the resulting rich string.
            string txt = RichConf.ListToTxT(rcs);
            cell.SetCellValue(txt);
            if (rcs.Count > 1)
            {
                // Each run covers [start, end) right after the previous one: runs "ab" and "cde"
                // are applied to 0–2 and 2–5.
                int start = 0;
                for (int i = 0; i < rcs.Count; i++)
                {
                    RichConf rc = rcs[i];
                    int end = start + rc.txt.Length;
                    cell.RichStringCellValue.ApplyFont(start, end, rc.fontID);
                    start = end;
                }
                return;
            }
            // A single run covers its whole text.
            cell.RichStringCellValue.ApplyFont(0, rcs[0].txt.Length, rcs[0].fontID);
        }

        /// <summary>
        /// Gives every occurrence of key in the cell text a font built from fontName, fontSize,
        /// color and underline, and keeps the fonts of all other characters.
        /// </summary>
        public void SetKeyRich(string key, string fontName, double fontSize, short 字体颜色, bool 是否有下划线 = false)
        {
            string txt = Value;
            List<int> starts = new List<int>();
            List<int> ends = new List<int>();
            int from = 0;
            // Occurrences are found left to right without overlap, as inclusive index ranges:
            // "abcabc" with key "bc" gives 1–2 and 4–5. An empty key finds nothing.
            while (from < txt.Length)
            {
                int idx = txt.IndexOf(key, from);
                if (idx == -1 || key.Length == 0)
                {
                    break;
                }
                from = idx + key.Length;
                starts.Add(idx);
                ends.Add(idx + key.Length - 1);
            }
            FontObj fo = new FontObj(fontName, fontSize, 是否有下划线, 字体颜色, np);
            List<RichConf> rcs = GetFontPars();
            List<fdat> fds = new List<fdat>();
            // Each character is paired with its current font through GetIFont, then switched to
            // the new font when it falls inside any range.
            for (int o = 0; o < txt.Length; o++)
            {
                fdat fd = new fdat(txt[o], GetIFont(rcs, o));
                fds.Add(fd);
                for (int s = 0; s < starts.Count; s++)
                {
                    if (o >= starts[s] && o <= ends[s])
                    {
                        fd.font = fo.font;
                    }
                }
            }
            List<RichConf> newRcs = new List<RichConf>();
            RichConf cur = null;
            // Adjacent characters whose font is the same object are merged into one run, and a
            // font change closes the run. Runs are created with fontID 0 so SetRich takes the
            // font's index, and SetRich measures runs by txt, not by 长度.
            for (int x = 0; x < fds.Count; x++)
            {
                if (cur == null)
                {
                    cur = new RichConf(fds[x].c.ToString(), fds[x].font, 0, -1, 0);
                }
                else if (fds[x].font == cur.font)
                {
                    cur.txt = cur.txt + fds[x].c.ToString();
                }
                else
                {
                    cur.长度 = x - cur.开始 - 1;
                    newRcs.Add(cur);
                    cur = new RichConf(fds[x].c.ToString(), fds[x].font, 0, -1, 0);
                }
            }
            // Empty text yields no runs and the cell is left untouched.
            if (cur == null)
            {
                return;
            }
            cur.长度 = cur.txt.Length;
            newRcs.Add(cur);
            SetRich(newRcs);
        }

        /// <summary>
        /// Applies the new font to characters sp through ep, counting from 1 with both ends
        /// included.
        /// </summary>
        public void SetPointRich(int sp, int ep, string fontName, double fontSize, short 字体颜色, bool 是否有下划线 = false)
        {
            // Bounds are clamped: sp below 1 becomes 1, ep below sp becomes sp, and ep past the
            // end becomes the text length. With length 5, sp = 2 and ep = 10 restyle indexes 1 to
            // 4.
            if (sp <= 0)
            {
                sp = 1;
            }
            if (ep < sp)
            {
                ep = sp;
            }
            string txt = Value;
            if (ep > txt.Length || ep == -1)
            {
                ep = txt.Length;
            }
            List<int> starts = new List<int>();
            List<int> ends = new List<int>();
            starts.Add(sp - 1);
            ends.Add(ep - 1);
            FontObj fo = new FontObj(fontName, fontSize, 是否有下划线, 字体颜色, np);
            List<RichConf> rcs = GetFontPars();
            List<fdat> fds = new List<fdat>();
            // Per-character fonts and run merging work as in SetKeyRich, with one inclusive range.
            for (int k = 0; k < txt.Length; k++)
            {
                IFont font = GetIFont(rcs, k);
                fdat fd = new fdat(txt[k], font);
                fds.Add(fd);
                for (int p = 0; p < starts.Count; p++)
                {
                    if (k >= starts[p] && k <= ends[p])
                    {
                        fd.font = fo.font;
                    }
                }
            }
            List<RichConf> newRcs = new List<RichConf>();
            RichConf cur = null;
            for (int t = 0; t < fds.Count; t++)
            {
                if (cur == null)
                {
                    cur = new RichConf(fds[t].c.ToString(), fds[t].font, 0, -1, 0);
                }
                else if (fds[t].font == cur.font)
                {
                    cur.txt = cur.txt + fds[t].c.ToString();
                }
                else
                {
                    cur.长度 = t - cur.开始 - 1;
                    newRcs.Add(cur);
                    cur = new RichConf(fds[t].c.ToString(), fds[t].font, 0, -1, 0);
                }
            }
            cur.长度 = cur.txt.Length;
            newRcs.Add(cur);
            SetRich(newRcs);
        }

        /// <summary>
        /// Returns the font of the run whose 开始..结束 range holds the 0-based index i, or null when
        /// no run does.
        /// </summary>
        private IFont GetIFont(List<RichConf> conf, int i)
        {
            for (int n = 0; n < conf.Count; n++)
            {
                RichConf rc = conf[n];
                if (i >= rc.开始 && i <= rc.结束)
                {
                    return rc.font;
                }
            }
            return null;
        }

        public List<RichConf> GetFontPars()
        {
            // Types that are not rich (Numeric, Boolean, Error and others) yield one run of the
            // display text in the style font.
            if (!IsRichString)
            {
                return new List<RichConf>() { new RichConf(Value, np.excel.GetFontAt(cell.CellStyle.FontIndex), cell.CellStyle.FontIndex, 0, 0) };
            }
            RichTextOp rto = new RichTextOp(cell.RichStringCellValue);
            List<RichConf> rcs = new List<RichConf>();
            // For Formula cells Value is the formula text, so the runs cover that text.
            string txt = Value;
            // Empty text still returns one run, so callers always get at least one entry.
            if (txt.Length == 0)
            {
                rcs.Add(new RichConf(txt, np.excel.GetFontAt(cell.CellStyle.FontIndex), cell.CellStyle.FontIndex, 0, 0));
                return rcs;
            }
            short fid = cell.CellStyle.FontIndex;
            int start = 0;
            int len = 0;
            for (int i = 0; i < txt.Length; i++)
            {
                // A font index of 0 read before the first run closes is taken as the cell style's
                // font.
                short f = rto.取字符字体(i);
                if (f == 0 && rcs.Count == 0)
                {
                    f = fid;
                }
                // Consecutive characters with the same font extend the run, and a change closes it
                // with its start and length. For "abcd" reading fonts 0,0,5,5 with style font 3,
                // the runs are "ab" (font 3, start 0, length 2) and "cd" (font 5, start 2, length
                // 2).
                if (f == fid)
                {
                    len++;
                }
                else
                {
                    rcs.Add(new RichConf(txt.Substring(start, len), np.excel.GetFontAt(fid), fid, start, len));
                    start = i;
                    len = 1;
                    fid = f;
                }
            }
            rcs.Add(new RichConf(txt.Substring(start, len), np.excel.GetFontAt(fid), fid, start, len));
            return rcs;
        }

        public HSSFSheet Sheet
        {
            get
            {
                // A sheet number other than -1 selects the sheet by number; -1 falls back to the
                // sheet name.
                if (par.SheetNum_ != -1)
                {
                    return (HSSFSheet)np.sheet.GetSheet(par.SheetNum_);
                }
                return np.sheet.GetSheet(par.sheetName);
            }
        }

        public List<RichConf> GetNewRich(ReOp rop, List<RichConf> rcs, string txt)
        {
            List<RichConf> list = new List<RichConf>();
            short fontHeight = 0;
            // The last non-zero fontSize among the pieces becomes the size for every output run:
            // sizes 0, 14, 0 give 14 everywhere.
            for (int b = 0; b < rop.rds.Count; b++)
            {
                ReDat rd = rop.rds[b];
                if (rd.fontSize != 0)
                {
                    fontHeight = rd.fontSize;
                }
            }
            for (int e = 0; e < rop.rds.Count; e++)
            {
                ReDat rd = rop.rds[e];
                // A replaced piece takes the font found at its old start rd.sp, renamed when
                // fontName is set and resized when a size was found.
                if (rd.newTxt != rd.txt)
                {
                    if (rd.fontName != "")
                    {
                        HSSFFont font = (HSSFFont)np.excel.GetFontAt(RichConf.GetFontIndex(rcs, rd.sp));
                        IFont newFont = CopyFont(font, t =>
                        {
                            t.FontName = rd.fontName;
                            if (fontHeight != 0)
                            {
                                t.FontHeightInPoints = fontHeight;
                            }
                        });
                        // Runs carry a font index and no font object; SetRich uses that index as
                        // given unless it is 0.
                        list.Add(new RichConf(rd.newTxt, null, newFont.Index, 0, 0));
                    }
                    else
                    {
                        short fid = UpFontHeight(RichConf.GetFontIndex(rcs, rd.sp), fontHeight);
                        list.Add(new RichConf(rd.newTxt, null, fid, 0, 0));
                    }
                }
                else
                {
                    // An unchanged piece is split wherever the font index changes inside it, so
                    // existing mixed fonts are kept, and each part is resized when a size was
                    // found.
                    short fid = RichConf.GetFontIndex(rcs, rd.sp);
                    string part = "";
                    for (int p = 0; p < rd.txt.Length; p++)
                    {
                        short curFid = RichConf.GetFontIndex(rcs, rd.sp + p);
                        if (fid == curFid)
                        {
                            part += rd.txt[p].ToString();
                        }
                        else
                        {
                            if (fontHeight != 0)
                            {
                                HSSFFont font = (HSSFFont)np.excel.GetFontAt(fid);
                                IFont newFont = CopyFont(font, t => t.FontHeightInPoints = fontHeight);
                                fid = newFont.Index;
                            }
                            list.Add(new RichConf(part, null, fid, 0, 0));
                            part = rd.txt[p].ToString();
                            fid = curFid;
                        }
                    }
                    if (part != "")
                    {
                        fid = UpFontHeight(fid, fontHeight);
                        list.Add(new RichConf(part, null, fid, 0, 0));
                    }
                }
            }
            return list;
        }

        private short UpFontHeight(short fid, short fontSize)
        {
            // A size of 0 returns the same index; any other size returns the index of a copy with
            // that size, shared through CopyFont.
            if (fontSize == 0)
            {
                return fid;
            }
            HSSFFont font = (HSSFFont)np.excel.GetFontAt(fid);
            IFont newFont = CopyFont(font, t => t.FontHeightInPoints = fontSize);
            if (newFont == null)
            {
                CopyFont(font, t => t.FontHeightInPoints = fontSize);
            }
            fid = newFont.Index;
            return fid;
        }

        public void SetCellStyle(ICellStyle style, float RowHeight = -1f, int ColWidth = -1)
        {
            // A negative RowHeight or ColWidth leaves that size unchanged. RowHeight is in points;
            // ColWidth goes straight to NPOI's SetColumnWidth, in 1/256ths of a character width.
            cell.CellStyle = style;
            if (RowHeight >= 0f)
            {
                np.sheet.GetSheet(par.sheetName).GetRow(par.y - 1).HeightInPoints = RowHeight;
            }
            if (ColWidth >= 0)
            {
                np.sheet.GetSheet(par.sheetName).SetColumnWidth(par.x - 1, ColWidth);
            }
        }

        public void SetFont(string fontName, double fontSize, bool Underline, short color)
        {
            // The style is cloned before editing, so other cells that share the original style are
            // not affected; each call adds a new style to the workbook.
            ICellStyle style = np.excel.CreateCellStyle();
            style.CloneStyleFrom(cell.CellStyle);
            FontObj fo = new FontObj(fontName, fontSize, Underline, color, np);
            style.SetFont(fo.font);
            cell.CellStyle = style;
        }

        public void SetBackColor(short color)
        {
            // Solid fill, with color as the foreground palette index.
            ICellStyle style = np.excel.CreateCellStyle();
            style.CloneStyleFrom(cell.CellStyle);
            style.FillPattern = FillPattern.SolidForeground;
            style.FillForegroundColor = color;
            cell.CellStyle = style;
        }

        public void SetBK(short 粗细, short 颜色, bool 上, bool 下, bool 左, bool 右)
        {
            // 粗细 is cast to BorderStyle and 颜色 is a palette index; only the sides whose flags are
            // true change.
            ICellStyle style = np.excel.CreateCellStyle();
            style.CloneStyleFrom(cell.CellStyle);
            if (上)
            {
                style.TopBorderColor = 颜色;
                style.BorderTop = (BorderStyle)粗细;
            }
            if (下)
            {
                style.BottomBorderColor = 颜色;
                style.BorderBottom = (BorderStyle)粗细;
            }
            if (左)
            {
                style.LeftBorderColor = 颜色;
                style.BorderLeft = (BorderStyle)粗细;
            }
            if (右)
            {
                style.RightBorderColor = 颜色;
                style.BorderRight = (BorderStyle)粗细;
            }
            // A single cell gets the edited clone.
            if (!par.isRange)
            {
                cell.CellStyle = style;
                return;
            }
            // A block is merged and its outer edges are bordered through the region helpers, and
            // the clone is not assigned. The region rows run from y-1 to y+Yrange-2, so y = 3 with
            // Yrange = 2 covers 0-based rows 2 and 3.
            CellRangeAddress rc = new CellRangeAddress(par.y - 1, par.y + par.Yrange - 2, par.x - 1, par.x + par.Xrange - 2);
            Sheet.AddMergedRegion(rc);
            if (上)
            {
                Sheet.SetBorderTopOfRegion(rc, (BorderStyle)粗细, 颜色);
            }
            if (下)
            {
                Sheet.SetBorderBottomOfRegion(rc, (BorderStyle)粗细, 颜色);
            }
            if (左)
            {
                Sheet.SetBorderLeftOfRegion(rc, (BorderStyle)粗细, 颜色);
            }
            if (右)
            {
                Sheet.SetBorderRightOfRegion(rc, (BorderStyle)粗细, 颜色);
            }
        }

        public void SetDQFS(short sp, short cz)
        {
            // sp and cz are cast to the horizontal and vertical alignment enums and set on a clone
            // of the style.
            ICellStyle style = np.excel.CreateCellStyle();
            style.CloneStyleFrom(cell.CellStyle);
            style.Alignment = (HorizontalAlignment)sp;
            style.VerticalAlignment = (VerticalAlignment)cz;
            cell.CellStyle = style;
        }

        public void SetCellStyle(CellObj cell, bool isCopyValue = true, bool isRowHeight = true, bool isColWidth = true)
        {
            // Copies the type, style and value from another CellObj, plus, when requested, its row
            // height and column width; the type is reset to Blank before the source's type is set.
            this.cell.SetCellType(CellType.Blank);
            this.cell.SetCellType(cell.cell.CellType);
            // The style is shared by reference, not cloned, so later in-place edits through
            // DataFormat or isAutoWrap on either cell affect both.
            this.cell.CellStyle = cell.cell.CellStyle;
            if (isCopyValue)
            {
                CopyValue(cell);
            }
            float rowHeight = -1f;
            if (isRowHeight)
            {
                // Sizes are read from the source's sheet at 0-based positions; -1 means the size
                // was not requested, and the overload then skips it.
                rowHeight = np.sheet.GetSheet(cell.par.sheetName).GetRow(cell.par.y - 1).HeightInPoints;
            }
            int colWidth = -1;
            if (isColWidth)
            {
                colWidth = np.sheet.GetSheet(cell.par.sheetName).GetColumnWidth(cell.par.x - 1);
            }
            // The overload assigns the same style again and applies the sizes to this cell's row
            // and column.
            SetCellStyle(cell.cell.CellStyle, rowHeight, colWidth);
        }

        public void CopyValue(CellObj cell)
        {
            // String cells copy their rich text so per-character fonts carry over. Other cells
            // copy Value's text as a string, so numbers and dates arrive as text and formulas as
            // their formula text.
            if (cell.cell.CellType == CellType.String)
            {
                this.cell.SetCellValue(cell.cell.RichStringCellValue);
                return;
            }
            this.cell.SetCellValue(cell.Value);
        }

        private FontDat GetFont(FontDat font)
        {
            // Linear search through np.FontCach for a FontDat whose isEar matches; returns null
            // when none does.
            foreach (FontDat fd in np.FontCach)
            {
                if (fd.isEar(font))
                {
                    return fd;
                }
            }
            return null;
        }

        private IFont CopyFont(IFont f, SetFontFunction setFont)
        {
            // Takes the font's attributes as a FontDat and applies the edit. The reference to the
            // source font is then cleared, so the result is matched by attributes alone.
            FontDat fd = FontDat.ForIFont(f);
            if (setFont != null)
            {
                setFont(fd);
                fd.font = null;
            }
            // A cached font with the same attributes is reused, so repeated edits, such as scaling
            // many runs to one size, share one workbook font instead of adding new ones.
            FontDat cached = GetFont(fd);
            if (cached != null)
            {
                return cached.font;
            }
            // Otherwise the font is created in the workbook and cached for later calls.
            fd.CreateFont(np);
            np.FontCach.Add(fd);
            return fd.font;
        }

        public void DrawTextBox(string text, string fontName, double fontSize, short fontColor, int xpy1, int ypy1, int xpy2, int ypy2, bool isBK, short bkColor)
        {
            // Draws a text box over the cell's block, from 0-based column x-1 and row y-1 to the
            // column and row just past the block, with corners shifted by the dx/dy offsets. The
            // whole text gets one font; isBK gives a solid outline in bkColor, and otherwise the
            // box has no outline.
            FontObj fo = new FontObj(fontName, fontSize, false, fontColor, np);
            HSSFPatriarch patriarch = (HSSFPatriarch)Sheet.CreateDrawingPatriarch();
            HSSFSimpleShape box = (HSSFSimpleShape)patriarch.CreateTextbox(new HSSFClientAnchor(xpy1, ypy1, xpy2, ypy2, par.x - 1, par.y - 1, par.x + par.Xrange - 1, par.y + par.Yrange - 1));
            box.String = new HSSFRichTextString(text);
            box.String.ApplyFont(0, text.Length, fo.font.Index);
            if (isBK)
            {
                box.LineStyle = LineStyle.Solid;
                box.LineStyleColor = bkColor;
            }
            else
            {
                box.LineStyle = LineStyle.None;
            }
        }

        /// <summary>
        /// Pairs a font height with an offset value.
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

        public class pyOp
        {
            public List<PyDat> pds;

            public void Add(double fontH, double pyl)
            {
                pds.Add(new PyDat(fontH, pyl));
            }

            /// <summary>
            /// The list is seeded with three height/offset pairs at construction; GetPy works out
            /// its result from the run font's size.
            /// </summary>
            public pyOp()
            {
                pds = new List<PyDat>();
                Add(8d, 1d);
                Add(10d, 2d);
                Add(12d, 3d);
            }

            public double GetPy(RichConf rc)
            {
                return rc.font.FontHeightInPoints * 0.3333;
            }
        }

        private partial class fdat
        {
            /// <summary>
            /// One character and its font, used by SetKeyRich and SetPointRich to rebuild the runs.
            /// </summary>
            public char c;
            public IFont font;
        }

    }
}
