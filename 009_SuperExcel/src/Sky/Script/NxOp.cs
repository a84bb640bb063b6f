/*
 * Converts Excel files with Aspose.Cells, either into one PDF or into one image file per rendered
 * page, and holds an NPOI HSSF workbook that callers open, work on through the public sheet, cell
 * and font-cache fields, and save back. Open must succeed before Save or dataformat is used,
 * because both read the excel field that Open fills. Open also clears the font cache and the
 * cached data format, so both belong to the newly loaded workbook. NxOp and 公共变量 derive from
 * MarshalByRefObject and return a null lease, so remoting's lifetime service does not expire
 * instances used across application domains.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.IO;
using Aspose.Cells;
using Aspose.Cells.Rendering;
using CoreSYS;
using NPOI.HSSF.UserModel;
using NPOI.SS.Util;
using NPOI.SS.UserModel;
using NPOI.Util;
using NPOI.HSSF.Util;
using NPOI.HSSF.Record;
using NPOI;
using NPOI.XSSF.UserModel;
using SuperExcel.NOPI.Excel;
using ImageOrPrintOptions = Aspose.Cells.Rendering.ImageOrPrintOptions;

namespace Sky.Script
{
    public class NxOp : MarshalByRefObject
    {
        /// <summary>
        /// Excel文件转换到PDF，需要Aspose.Cells.dll
        /// </summary>
        /// <param name="excelFile">Excel文件名</param>
        /// <param name="outFile">输出文件PDF名</param>
        /// <returns></returns>
        public static bool ToPDF(string excelFile, string outFile)
        {
            // The output folder is created first so the PDF save does not fail on a missing
            // directory. An existing output file is removed beforehand; if that removal throws,
            // only a message box is shown and the save is still attempted.
            CoreSYS.OSEnvironment.CreateDirectory(CoreSYS.OSEnvironment.GetDir(outFile));
            if (File.Exists(outFile))
            {
                try
                {
                    OSEnvironment.DeleteFileToTrash(outFile);
                }
                catch (Exception)
                {
                    System.Windows.Forms.MessageBox.Show(string.Format("特殊处理失败:[{0}]", outFile));
                }
            }
            // Errors from loading or saving are not caught and reach the caller, so a true result
            // means the PDF was written.
            var wb = new Workbook(excelFile);
            wb.Save(outFile, SaveFormat.Pdf);
            return true;
        }

        /// <summary>
        /// 保存EXCEL 为图片,每张EXCEL中的SHEET 存放在一个文件夹中
        /// </summary>
        /// <param name="excelFile">EXCEL文件</param>
        /// <param name="outDir">输出目录名(不带文件名)</param>
        /// <param name="sheetIndex">页的索引，设为-1则打印全部，否则只打印指定的sheet页(从1开始)</param>
        /// <param name="ppi">分辨率，一般使用300</param>
        /// <param name="kzm">要保存的扩展名，即格式</param>
        /// <returns></returns>
        public static bool ToImage(string excelFile, string outDir, int sheetIndex = -1, int ppi = 300, string kzm = "jpg")
        {

            var wb = new Workbook(excelFile);
            var ior = new ImageOrPrintOptions();
            // Only a value equal to KZM.JPEG selects JPEG encoding. Any other kzm produces PNG
            // data, while the file still gets the kzm extension.
            if (kzm == KZM.JPEG)
            {
                ior.ImageFormat = ImageFormat.Jpeg;
            }
            else
            {
                ior.ImageFormat = ImageFormat.Png;
            }
            ior.HorizontalResolution = ppi;
            ior.VerticalResolution = ppi;
            // IgnoreBlank skips empty pages, and OnePagePerSheet makes Aspose lay out each sheet
            // as a single page, so PageCount is normally one per sheet.
            ior.PrintingPage = PrintingPageType.IgnoreBlank;
            ior.OnePagePerSheet = true;
            var bcgwjm = CoreSYS.OSEnvironment.GetDirNameNoKZM(excelFile);
            if (sheetIndex == -1)
            {
                //所有的sheet都图片化
                int indexfile = 1;
                for (int i = 0; i < wb.Worksheets.Count; i++)
                {
                    var sheet = wb.Worksheets[i];
                    var render = new SheetRender(sheet, ior);
                    for (int j = 0; j < render.PageCount; j++)
                    {
                        // The path pattern is outDir\bcgwjm\bcgwjm_n.kzm; for example, outDir
                        // D:\out, bcgwjm A, n 3 and kzm jpg give D:\out\A\A_3.jpg.
                        string ml = string.Format("{0}\\{1}\\{1}_{2}." + kzm, outDir, bcgwjm, indexfile);
                        if (System.IO.File.Exists(ml))
                        {
                            OSEnvironment.DeleteFileToTrash(ml);
                        }
                        OSEnvironment.CreateDirectory(OSEnvironment.GetDir(ml));
                        render.ToImage(j, ml);
                        indexfile++;
                    }
                }
                return true;
            }
            else if (sheetIndex > 0)
            {
                // sheetIndex is 1-based, so it is shifted by one for the zero-based Worksheets
                // collection. An index above the count, zero, or any negative value other than -1
                // falls through to false.
                if (sheetIndex <= wb.Worksheets.Count)
                {
                    var worksheet = wb.Worksheets[sheetIndex - 1];
                    var render = new SheetRender(worksheet, ior);
                    for (int page = 0; page < render.PageCount; page++)
                    {
                        // Numbering restarts at 1 here, so a single-sheet run writes the same
                        // names that an all-sheets run uses for its first pages.
                        string ml = string.Format("{0}\\{1}\\{1}_{2}." + kzm, outDir, bcgwjm, 1 + page);
                        if (System.IO.File.Exists(ml))
                        {
                            OSEnvironment.DeleteFileToTrash(ml);
                        }
                        OSEnvironment.CreateDirectory(OSEnvironment.GetDir(ml));
                        render.ToImage(page, ml);
                    }
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// A null lease keeps the remoted instance alive for as long as its application domain
        /// runs, instead of letting it expire.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }
        #region Public NPOI 表格操作

        #region 构建
        /// <summary>
        /// This becomes true only after Open_ has read a file into excel. A failed open sets it
        /// false but leaves the previous excel and file values in place.
        /// </summary>
        public bool isOen = false;
        #endregion

        #region  文件操作

        /// <summary>
        /// 打开EXCEL文件
        /// </summary>
        /// <param name="file">文件名</param>
        /// <returns></returns>
        private bool Open_(string file)
        {
            // The font cache is replaced before the read, so it is emptied even when opening
            // fails.
            FontCach = new List<FontDat>();

            try
            {
                using (var stream = new FileStream(file, FileMode.Open, FileAccess.Read))
                {
                    // HSSFWorkbook reads only the binary .xls format, so an .xlsx or unreadable
                    // file throws here and the method returns false.
                    this.excel = new HSSFWorkbook(stream);
                    stream.Close();
                }
                this.file = file;
                dataformat_ = null;
                isOen = true;
            }
            catch (Exception)
            {
                isOen = false;
                return false;
            }
            return true;
        }

        /// <summary>
        /// 打开EXCEL文件
        /// </summary>
        /// <param name="file">文件名</param>
        /// <returns></returns>
        public bool Open(string file)
        {
            // On failure it retries once, and only when CoreSYS.OS.z杀死占用文件进程 returns true. The
            // retry follows a 100 ms pause and a DoEvents pass that lets pending window messages
            // run; a second failure returns false.
            bool T = Open_(file);
            if (T == false)
            {
                if (CoreSYS.OS.z杀死占用文件进程(file, false) == true)
                {
                    System.Threading.Thread.Sleep(100);
                    System.Windows.Forms.Application.DoEvents();
                    return Open_(file);
                }
            }
            return T;
        }

        public string savePath;
        public bool Save(string saveFile = "")
        {
            try
            {
                // An empty name saves over the file that was last opened.
                if (saveFile == "")
                {
                    saveFile = this.file;
                }
                // The workbook is written to memory first, so if Write throws the old file is
                // still in place and false is returned.
                byte[] data;
                using (MemoryStream buffer = new MemoryStream())
                {
                    this.excel.Write(buffer);
                    data = buffer.ToArray();
                }
                if (File.Exists(saveFile))
                {
                    File.Delete(saveFile);
                }
                // The target folder is created so that saving to a new path works.
                OSEnvironment.CreateDirectory(OSEnvironment.GetDir(saveFile));
                using (FileStream fs = new FileStream(saveFile, FileMode.Create, FileAccess.Write))
                {
                    fs.Write(data, 0, data.Length);
                    fs.Close();
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
        public HSSFWorkbook excel;
        public string file = null;

        #endregion


        public SuperExcel.NOPI.Excel.Sheet sheet;
        public CellOp cell;

        public List<FontDat> FontCach;
        public 公共变量 公共变量;


        #region 内部变量
        /// <summary>
        /// The format is created lazily from the current workbook and reset by Open_, so formats
        /// never come from an earlier workbook. Reading it requires excel to be set.
        /// </summary>
        private IDataFormat dataformat_ = null;
        public IDataFormat dataformat
        {
            get
            {
                if (dataformat_ == null)
                {
                    dataformat_ = excel.CreateDataFormat();
                }
                return dataformat_;
            }
        }
        #endregion 
        #endregion
    }

    /// <summary>
    /// Holds nine public slots each for strings, integers, doubles, dates and objects. As a
    /// MarshalByRefObject with a null lease, a remote caller reaches these fields through a proxy
    /// that does not expire.
    /// </summary>
    public class 公共变量 : MarshalByRefObject
    {
        public string 文本1;
        public string 文本2;
        public string 文本3;
        public string 文本4;
        public string 文本5;
        public string 文本6;
        public string 文本7;
        public string 文本8;
        public string 文本9;

        public int 整数1;
        public int 整数2;
        public int 整数3;
        public int 整数4;
        public int 整数5;
        public int 整数6;
        public int 整数7;
        public int 整数8;
        public int 整数9;

        public double 小数1;
        public double 小数2;
        public double 小数3;
        public double 小数4;
        public double 小数5;
        public double 小数6;
        public double 小数7;
        public double 小数8;
        public double 小数9;

        public DateTime 日期1;
        public DateTime 日期2;
        public DateTime 日期3;
        public DateTime 日期4;
        public DateTime 日期5;
        public DateTime 日期6;
        public DateTime 日期7;
        public DateTime 日期8;
        public DateTime 日期9;


        public object 通用1;
        public object 通用2;
        public object 通用3;
        public object 通用4;
        public object 通用5;
        public object 通用6;
        public object 通用7;
        public object 通用8;
        public object 通用9;

        public override object InitializeLifetimeService()
        {
            return null;
        }
    }
}
