/*
 * Wraps one NPOI HSSFWorkbook loaded from an .xls file, and adds static helpers that use
 * Aspose.Cells to convert a workbook file to xlsx, PDF or page images. NxOp holds the open
 * workbook, its path and font cache. It also creates a Sheet helper and a CellOp, each given this
 * NxOp so both work on the same instance. Open, or OpenNewVoid, which copies a template first, has
 * to succeed before Save or dataformat is used, because both read the excel field. NpBase gives
 * other helpers a shared NxOp reference, and SheetCellPar carries a cell address with an optional
 * sheet number or name and a range size.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using CoreSYS;
using NPOI.HSSF.UserModel;

namespace Sky.Script {
    public class NxOp : MarshalByRefObject {
        //打开后对象声明
        public bool isOen = false;  //打开是否成功
        /// <summary>
        /// Replaced with an empty list each time Openmy runs, so cached fonts never carry over from
        /// one workbook to the next.
        /// </summary>
        public List<FontDat> FontCach;  //字体缓存
        public string savePath; //另存拷贝位置
        /// <summary>
        /// Null until an open succeeds; Openmy sets it and Save writes it out.
        /// </summary>
        public HSSFWorkbook excel;  //当前工作簿
        /// <summary>
        /// Set only when a read succeeds; Save writes here when it is given no other path.
        /// </summary>
        public string file;         //当前全路径
        public SuperExcel.NOPI.Excel.Sheet sheet;   //Sheet对象
        public CellOp cell;   //单元格对象

        public 公共变量 公共变量; //公共变量

        /// <summary>
        /// Sheet and CellOp receive this instance before any workbook is open, so excel is still
        /// null at this point.
        /// </summary>
        public NxOp() {
            公共变量 = new 公共变量();
            sheet = new SuperExcel.NOPI.Excel.Sheet(this);
            cell = new CellOp(this);
        }
        #region 公共函数 //这里管理一些专用且独立的功能,不涉及到依赖性很强的函数地方

        //保存为Excel2007格式
        public static bool ToExcel2007(string excelFile, string outFile) {
            #region 默认值
            if (true) {
                // Makes sure the target folder exists and moves any old output file to the trash;
                // if that fails, a message is shown and the Aspose save is still attempted.
                OSEnvironment.CreateDirectory(OSEnvironment.GetDir(outFile));
                if (File.Exists(outFile))
                    try {
                        OSEnvironment.DeleteFileToTrash(outFile);
                    } catch (Exception) {
                        MessageBox.Show(string.Format("无法删除文件:{0}", outFile));
                    }
            }
            #endregion

            //保存Excel2007工作簿
            Aspose.Cells.Workbook wb=new Aspose.Cells.Workbook(excelFile);
            // Writes xlsx content whatever extension outFile has; Aspose errors are not caught
            // here, so true only means no exception was thrown.
            wb.Save(outFile, Aspose.Cells.SaveFormat.Xlsx);
            return true;
        }

        //保存为PDF
        public static bool ToPDF(string excelFile, string outFile) {
            #region 默认值
            // Same preparation as ToExcel2007, except the folder is created before the existence
            // check.
            OSEnvironment.CreateDirectory(OSEnvironment.GetDir(outFile));
            if (true) {
                if (File.Exists(outFile))
                    try {
                        OSEnvironment.DeleteFileToTrash(outFile);
                    } catch (Exception) {
                        MessageBox.Show(string.Format("无法删除文件:{0}", outFile));
                    }
            }
            #endregion

            Aspose.Cells.Workbook wb = new Aspose.Cells.Workbook(excelFile);
            wb.Save(outFile, Aspose.Cells.SaveFormat.Pdf);//存为Pdf
            return true;
        }
        //保存为图片
        public static bool ToImage(string excelFile, string outDir,int sheetIndex=-1,int ppi=300,string kzm="jpg") {
            // A sheetIndex of -1 renders every sheet, 1 to Count renders only that one-based
            // sheet, and any other value returns false without writing. A kzm of "jpg" selects
            // JPEG and any other value selects PNG, but kzm is always used as the file extension.
            Aspose.Cells.Workbook wb = new Aspose.Cells.Workbook(excelFile);
            Aspose.Cells.Rendering.ImageOrPrintOptions op = new Aspose.Cells.Rendering.ImageOrPrintOptions();
            if(kzm=="jpg")
                op.ImageFormat = System.Drawing.Imaging.ImageFormat.Jpeg;
            else
                op.ImageFormat = System.Drawing.Imaging.ImageFormat.Png;
            op.OnePagePerSheet = true;                  //每个sheet输出为一页
            op.HorizontalResolution = ppi;              //质量ppi
            op.VerticalResolution = ppi;                //质量ppi
            op.PrintingPage = Aspose.Cells.PrintingPageType.IgnoreBlank;//忽略打印空白页
            // Output names combine outDir, this prefix and a number; with outDir D:\out, prefix
            // Book and number 3 in jpg, the file is D:\out\Book-第3张图片.jpg.
            string out_pre = OSEnvironment.GetDirNameNoKZM(excelFile);//获取excel文件名
            // In the all-sheets branch this counter runs across sheets, so two sheets of one page
            // each give images 1 and 2.
            int index = 1;//文件名序号
            //判断转该excel第几个sheet（sheetIndex = -1全部sheet转；1以上指定sheet）
            if (sheetIndex == -1) {
                int sheetCount;     //Sheet数量
                for (sheetCount = 0; sheetCount < wb.Worksheets.Count; sheetCount++) {   //遍历所有sheet
                    Aspose.Cells.Rendering.SheetRender sr = new Aspose.Cells.Rendering.SheetRender(wb.Worksheets[sheetCount], op);
                    for (int k = 0; k < sr.PageCount; k++) {
                        string outFile = string.Format(@"{0}\{1}-第{2}张图片." + kzm, outDir, out_pre, index);
                        // An image with the same name is trashed before rendering, so running
                        // again replaces the earlier output.
                        if (File.Exists(outFile))
                            OSEnvironment.DeleteFileToTrash(outFile);
                        OSEnvironment.CreateDirectory(OSEnvironment.GetDir(outFile));
                        sr.ToImage(k, outFile);
                        index++;
                    }
                }
            } else if (sheetIndex >= 1 && sheetIndex <= wb.Worksheets.Count) {    //指定Sheet导出图片
                // Turns the one-based sheetIndex into Aspose's zero-based Worksheets index. File
                // numbers here restart at k+1, the page number within this sheet, and do not use
                // index.
                Aspose.Cells.Rendering.SheetRender sr=new Aspose.Cells.Rendering.SheetRender(wb.Worksheets[sheetIndex-1], op); //指定从0开始
                string outFile;
                int k = 0;
                for (k = 0; k < sr.PageCount; k++) {
                    outFile = string.Format(@"{0}\{1}-第{2}张图片." + kzm, outDir, out_pre, (k + 1));
                    if (File.Exists(outFile))
                        OSEnvironment.DeleteFileToTrash(outFile);
                    OSEnvironment.CreateDirectory(OSEnvironment.GetDir(outFile));
                    sr.ToImage(k, outFile);
                }
                return true;
            } else
                return false;
            // Reached only after the all-sheets loop has finished.
            return true;
        }

        //管理Excel相关

        public override object InitializeLifetimeService() {
            // A null lease gives the remoted object an unlimited lifetime, so remote callers never
            // see it expire.
            return null;
        }
        public bool OpenNewVoid(string savePath) {   //打开一个新空文档
            try {
                // The template is in the legacy xls format that Openmy parses with HSSFWorkbook;
                // File.Copy throws if savePath already exists, and that returns false.
                File.Copy(OSEnvironment.GetDir(OSEnvironment.RunPath_File(this)) + @"模板\新文档.xls", savePath);
                // Opens the copy, not the template, so later Save calls without a path write to
                // savePath. This parameter hides the savePath field, which is left unset.
                return Open(savePath);
            } catch (Exception) {
                return false;
            }
        }
        /// <summary>
        /// Resets FontCach and _dataformat first, then reads the file into a new HSSFWorkbook. Only
        /// after the read succeeds does it update file and isOen. On failure isOen becomes false,
        /// while the previous excel and file keep their values.
        /// </summary>
        bool Openmy(string a) {
            FontCach = new List<FontDat>();
            _dataformat = null;
            try {
                //创建一个文件stream，加载一个excel文件
                using (FileStream fileStream = new FileStream(a, FileMode.Open, FileAccess.Read)) {
                    excel = new HSSFWorkbook(fileStream);
                    fileStream.Close();
                }
                file = a;
                isOen = true;
            } catch (Exception) {
                isOen = false;
                return false;
            }
            return true;
        }
        public bool Open(string file) {//打开单文档工程       
            #region 文档已被打开检查
            // If the first read fails and the call to OS.z杀死占用文件进程 returns true, it waits 100 ms,
            // lets pending window messages run and tries once more; otherwise the first result
            // stands.
            bool isopened = Openmy(file);
            if (!isopened && OS.z杀死占用文件进程(file, false)) {
                System.Threading.Thread.Sleep(100);
                Application.DoEvents();
                isopened = Openmy(file);
            }
            #endregion
            return isopened;
        }

        /// <summary>
        /// An empty saveFile overwrites the opened file. Any exception, including one from excel
        /// being null, makes the method return false.
        /// </summary>
        public bool Save(string saveFile = "") { //SavePath为另存为路径
            try {
                if (saveFile == "")
                    saveFile = file;
                // The workbook is written to memory first, so if Write throws the old file is
                // still in place and false is returned.
                byte[] data;
                using (MemoryStream buffer = new MemoryStream()) {
                    excel.Write(buffer);
                    data = buffer.ToArray();
                }
                // Once the bytes are in memory, the old file is deleted outright rather than
                // trashed as in the static converters, and the folder is created if it is missing.
                if (File.Exists(saveFile))
                    File.Delete(saveFile);
                OSEnvironment.CreateDirectory(OSEnvironment.GetDir(saveFile));
                using (FileStream fileStream = new FileStream(saveFile, FileMode.Create, FileAccess.Write)) {
                    fileStream.Write(data, 0, data.Length);
                    fileStream.Close();
                }
                return true;
            } catch (Exception) {
                return false;
            }


        }
        #endregion

        #region 单工作簿的方法
        NPOI.SS.UserModel.IDataFormat _dataformat;
        public NPOI.SS.UserModel.IDataFormat dataformat {
            get {
                // The format object is created on first use and reused after that; opening another
                // file resets it, so it always belongs to the workbook held at that moment.
                if (_dataformat == null) {
                    // Requires an open workbook; with excel still null this line throws.
                    _dataformat = excel.CreateDataFormat();
                }
                return _dataformat;
            }
        }
        #endregion
    }
    //公共变量容器
    public class 公共变量 : MarshalByRefObject {
        //跨线程公共变量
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

        /// <summary>
        /// Gives this shared container the same unlimited lease as NxOp, so values placed in it
        /// stay reachable remotely.
        /// </summary>
        public override object InitializeLifetimeService() {
            return null;
        }
    }
    #region 公共封装
    //热心封装:对write_接口封装本类
    public class NpBase : MarshalByRefObject {
        public NxOp np;
        public override object InitializeLifetimeService() {
            return null;
        }
        /// <summary>
        /// Stores the NxOp the subclass works on, then calls OSEnvironment.VersionIllegalityTest
        /// each time a helper is constructed.
        /// </summary>
        public NpBase(NxOp np) {
            if (true) {
                this.np = np;
                OSEnvironment.VersionIllegalityTest();
            }
        }
    }
    #endregion
    #region 单元格参数

    /// <summary>
    /// Serializable, so instances pass across a remoting boundary by value, unlike the
    /// MarshalByRefObject classes above.
    /// </summary>
    [Serializable]
    //单工作簿下SheetNum_、Yrange等选填参数
    public class SheetCellPar : CellPar {
        public string sheetName;        //工作表名称 
        /// <summary>
        /// -1 means no number was given, so SheetNum looks the sheet up by sheetName instead.
        /// </summary>
        public int SheetNum_ = -1;       //工作表序号
        /// <summary>
        /// Width and height of the area in columns and rows; 1 by 1 is a single cell.
        /// </summary>
        public int Xrange = 1;           // x数量
        public int Yrange = 1;           // y数量
        public SheetCellPar() { }
        public SheetCellPar(string sheetName, int x, int y, int Xrange = 1, int Yrange = 1) {
            this.sheetName = sheetName; this.x = x; this.y = y; this.Xrange = Xrange; this.Yrange = Yrange;
        }
        public SheetCellPar(int SheetNum, int x, int y, int Xrange = 1, int Yrange = 1) {
            this.SheetNum_ = SheetNum; this.x = x; this.y = y; this.Xrange = Xrange; this.Yrange = Yrange;
        }
        /// <summary>
        /// The letter-column forms convert through ABCToNum and then reuse the numeric
        /// constructors.
        /// </summary>
        public SheetCellPar(string sheetName, string xABC, int y, int Xrange = 1, int Yrange = 1) : this(sheetName, ABCToNum(xABC), y, Xrange, Yrange) { }
        public SheetCellPar(int SheetNum, string xABC, int y, int Xrange = 1, int Yrange = 1) : this(SheetNum, ABCToNum(xABC), y, Xrange, Yrange) { }
        //获取工作表序号,未指定序号时按名称查找
        public int SheetNum(NxOp np) {
            // A set number wins even when sheetName is also set; otherwise the lookup goes to
            // np.sheet.NameToNum.
            if (SheetNum_ != -1)
                return SheetNum_;
            else
                return np.sheet.NameToNum(sheetName);
        }
        /// <summary>
        /// True when either size is above 1; for example, Xrange 3 with Yrange 1 gives true, while
        /// 1 and 1 give false.
        /// </summary>
        public bool isRange {
            get {
                if (Xrange > 1 || Yrange > 1)
                    return true;
                else
                    return false;
            }
        }
    }
    #endregion
}
