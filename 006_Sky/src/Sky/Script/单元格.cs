/*
 * Wraps one workbook cell (a CellObj plus the NxOp workbook it belongs to) so script code can read
 * and write it, style it, copy and merge it, and place images or drawn text on it. Nearly every
 * member forwards to cellObj. Row height, column width and merging go through xls, using the sheet
 * name, row and column held in 位置, which the constructor builds once. Conversion and arithmetic
 * operators let a script use a cell as a string, number or date: numeric paths parse the text of 值
 * and fall back to 0, while text paths and cell-to-cell equality use 内容.
 */
using SuperExcel.NOPI.Excel;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using 单元格类型 = NPOI.SS.UserModel.CellType;
namespace Sky.Script
{
    public partial class 单元格 : MarshalByRefObject
    {
        /// <summary>
        /// Underlying cell that most members forward to; never reassigned after construction.
        /// </summary>
        private CellObj cellObj;
        /// <summary>
        /// Workbook operator that owns the cell; row/column sizing and merging call through it, and
        /// every copy made by 复制 is wrapped with this same instance.
        /// </summary>
        private NxOp xls;
        /// <summary>
        /// Position of the cell (sheet name, row, column, merge state) that 行高, 列宽, 复制 and 合并 read
        /// instead of querying cellObj.
        /// </summary>
        public 单元格位置 位置;
        /// <summary>
        /// 用工作簿和其中的一个单元格创建
        /// </summary>
        public 单元格(NxOp xls, CellObj cellObj)
        {
            this.xls = xls;
            this.cellObj = cellObj;
            // Built from the same workbook and cell pair, so a wrapper created by 复制 gets a
            // position for its own new CellObj.
            this.位置 = new 单元格位置(xls, cellObj);
        }
        public override string ToString() 
        {
            // Returns 内容 (cellObj.Value_Formula), not 值, so string formatting of a cell can differ
            // from the implicit string conversion below.
            return 内容; 
        }
        public override object InitializeLifetimeService()
        {
            // A null lease from a MarshalByRefObject keeps the remoted object alive for the life
            // of its application domain instead of expiring after the default lease time.
            return null;
        }
        /// <summary>
        /// 单元格的值
        /// </summary>
        public object 值
        {
            // Reads and writes the typed value through GetValue/SetValue; 写 makes the same
            // SetValue call.
            get { return cellObj.GetValue(); }
            set { cellObj.SetValue(value); }
        }
        /// <summary>
        /// 单元格的内容
        /// </summary>
        public string 内容
        {
            get { return cellObj.Value_Formula; }
            set {

                // A null assignment is stored as an empty string, so the value handed to cellObj
                // is never null.
                if (value == null)
                {
                    cellObj.Value = "";
                    return;
                }
                cellObj.Value = value;
            }
        }
        /// <summary>
        /// 显示内容
        /// </summary>
        public string 内容_公示
        {
            // The getter reads cellObj.Value while 内容 reads cellObj.Value_Formula; the setter goes
            // through 内容, so the null-to-empty rule applies here too.
            get { return cellObj.Value; }
            set { this.内容 = value; }
        }
        /// <summary>
        /// 替换文本
        /// </summary>
        /// <param name="要替换的文本"></param>
        /// <param name="替换后的文本"></param>
        public void 替换(string 要替换的文本, string 替换后的文本)
        {
            // Passes both strings through to ReplaceRich with an empty third argument; no matching
            // happens in this class.
            cellObj.ReplaceRich(要替换的文本, 替换后的文本, "");
        }

        /// <summary>
        /// 写值到单元格
        /// </summary>
        /// <param name="obj"></param>
        public void 写(object obj)
        {
            // Identical to assigning 值.
            cellObj.SetValue(obj);
        }
        /// <summary>
        /// 单元格的批注
        /// </summary>
        public string 批注
        {
            get { return cellObj.GetComment(); }
            set
            {
                // Null is turned into an empty string before SetComment, matching the 内容 setter.
                if (value == null)
                    value = "";
                cellObj.SetComment(value);

            }
        }
        /// <summary>
        /// 获取或设置行高
        /// </summary>
        public double 行高
        {
            // Height is looked up by sheet name and row number from 位置, so it applies to the whole
            // row, not just this cell.
            get { return xls.sheet.GetRowHeight(位置.工作表_名称, 位置.行号); }
            set { xls.sheet.SetRowHeight(位置.工作表_名称, 位置.行号, value); }
        }
        /// <summary>
        /// 获取或设置列宽
        /// </summary>
        public double 列宽
        {
            // Width is keyed by sheet name and column number, so setting it changes every cell in
            // the column.
            get { return xls.sheet.GetColumnWidth(位置.工作表_名称, 位置.列号); }
            set { xls.sheet.SetColumnWidth(位置.工作表_名称, 位置.列号, value); }
        }
        /// <summary>
        /// 设置字体
        /// </summary>
        /// <param name="字体名称"></param>
        /// <param name="字体大小"></param>
        /// <param name="字体颜色"></param>
        /// <param name="是否有下划线"></param>
        public void 字体(string 字体名称, double 字体大小, 颜色 字体颜色 = 颜色.黑色, bool 是否有下划线 = false)
        {
            // The 颜色 enum is cast to short for SetFont; note SetFont takes the underline flag
            // before the colour, the reverse of this method's parameter order.
            cellObj.SetFont(字体名称, 字体大小, 是否有下划线, (short)字体颜色);
        }
        /// <summary>
        /// 设置富文本信息
        /// </summary>
        /// <param name="文本"></param>
        /// <param name="字体名称"></param>
        /// <param name="字体大小"></param>
        /// <param name="字体颜色"></param>
        /// <param name="是否有下划线"></param>
        public void 字体(string 文本, string 字体名称, double 字体大小, 颜色 字体颜色 = 颜色.黑色, bool 是否有下划线 = false)
        {
            // Passes the given text as the first argument to SetKeyRich; the colour is cast to
            // short and comes before the underline flag here.
            cellObj.SetKeyRich(文本, 字体名称, 字体大小, (short)字体颜色, 是否有下划线);
        }
        /// <summary>
        /// 设置富文本
        /// </summary>
        /// <param name="起始位置"></param>
        /// <param name="结束位置"></param>
        /// <param name="字体名称"></param>
        /// <param name="字体大小"></param>
        /// <param name="字体颜色"></param>
        /// <param name="是否有下划线"></param>
        public void 字体(int 起始位置,int 结束位置, string 字体名称, double 字体大小, 颜色 字体颜色 = 颜色.黑色, bool 是否有下划线 = false)
        {
            // Start and end positions reach SetPointRich unchanged; nothing here checks them
            // against the length of the cell text.
            cellObj.SetPointRich(起始位置, 结束位置,字体名称, 字体大小, (short)字体颜色, 是否有下划线);
        }

        
        /// <summary>
        /// 设置背景颜色
        /// </summary>
        /// <param name="颜色"></param>
        public void 背景(颜色 颜色)
        {
            // Colour goes to SetBackColor as the enum's short value.
            cellObj.SetBackColor((short)颜色);
        }
        /// <summary>
        /// 设置背景颜色
        /// </summary>
        /// <param name="color"></param>
        public void 背景(string color)
        {
            // The colour name is converted to a 颜色 member with TextToEnum before the same short
            // cast as the overload above.
            cellObj.SetBackColor((short)CoreSYS.enumOp.TextToEnum<颜色>(color));
        }


        /// <summary>
        /// 设置单元格边框
        /// </summary>
        /// <param name="粗细"></param>
        /// <param name="颜色"></param>
        /// <param name="上"></param>
        /// <param name="下"></param>
        /// <param name="左"></param>
        /// <param name="右"></param>
        public void 边框(样式 粗细, 颜色 颜色, bool 上 = true, bool 下 = true, bool 左 = true, bool 右 = true)
        {
            // Line style and colour are both cast to short; all four sides default to true, so
            // 边框(样式, 颜色) borders every edge.
            cellObj.SetBK((short)粗细, (short)颜色, 上, 下, 左, 右);
        }
        /// <summary>
        /// 对齐
        /// </summary>
        /// <param name="垂直"></param>
        /// <param name="水平"></param>
        public void 对齐(水平 水平, 垂直 垂直)
        {
            // Horizontal and vertical alignment reach SetDQFS in that order, each cast to short.
            cellObj.SetDQFS((short)水平, (short)垂直);
        }
        /// <summary>
        /// 单元格数据格式类型
        /// </summary>
        public 单元格类型 类型
        {
            // 类型 maps to cellObj.格式 and uses NPOI's CellType, separate from 格式 below, which is the
            // data-format string.
            get { return cellObj.格式; }
            set { cellObj.格式 = value; }
        }
        /// <summary>
        /// 单元格数据格式
        /// </summary>
        public string 格式
        {
            // Reads and writes the data-format string through cellObj.DataFormat.
            get { return cellObj.DataFormat; }
            set { cellObj.DataFormat = value; }
        }
        /// <summary>
        /// 拷贝到指定位置
        /// </summary>
        /// <param name="列名">目标列</param>
        /// <param name="行号">目标行</param>
        /// <param name="是否复制行高列宽"></param>
        public 单元格 复制(string 列名, int 行号, bool 是否复制行高列宽 = true)
        {
            // The target stays on this cell's sheet, with a 1 by 1 span, so exactly one
            // destination cell is addressed.
            SheetCellPar par = new SheetCellPar(位置.工作表_名称, 列名, 行号, 1, 1);
            // The flag passed to Copy controls whether row height and column width go with it; the
            // returned CellObj is wrapped with the same workbook.
            CellObj nobj = cellObj.Copy(par, false, 是否复制行高列宽, true);
            return new 单元格(xls, nobj);
        }
        /// <summary>
        /// 拷贝到指定位置
        /// </summary>
        /// <param name="列号">目标列</param>
        /// <param name="行号">目标行</param>
        /// <param name="是否复制行高列宽"></param>
        public 单元格 复制(int 列号, int 行号, bool 是否复制行高列宽 = true)
        {
            SheetCellPar par = new SheetCellPar(位置.工作表_名称, 列号, 行号, 1, 1);
            // Same as the overload above, with the target column given by number instead of name.
            CellObj nobj = cellObj.Copy(par, false, 是否复制行高列宽, true);
            return new 单元格(xls, nobj);
        }
        /// <summary>
        /// 拷贝到指定位置
        /// </summary>
        /// <param name="工作表名称"></param>
        /// <param name="列名">目标列</param>
        /// <param name="行号">目标行</param>
        /// <param name="是否复制行高列宽"></param>
        public 单元格 复制(string 工作表名称, string 列名, int 行号, bool 是否复制行高列宽 = true)
        {
            // Copies across sheets: the destination sheet is named explicitly instead of taken
            // from 位置.
            SheetCellPar par = new SheetCellPar(工作表名称, 列名, 行号, 1, 1);
            CellObj nobj = cellObj.Copy(par, false, 是否复制行高列宽, true);
            return new 单元格(xls, nobj);
        }
        /// <summary>
        /// 拷贝到指定位置
        /// </summary>
        /// <param name="工作表名称"></param>
        /// <param name="列号">目标列</param>
        /// <param name="行号">目标行</param>
        /// <param name="是否复制行高列宽"></param>
        public 单元格 复制(string 工作表名称, int 列号, int 行号, bool 是否复制行高列宽 = true)
        {
            SheetCellPar par = new SheetCellPar(工作表名称, 列号, 行号, 1, 1);
            // Destination sheet by name and column by number; otherwise identical to the other 复制
            // overloads.
            CellObj nobj = cellObj.Copy(par, false, 是否复制行高列宽, true);
            return new 单元格(xls, nobj);
        }
        /// <summary>
        /// 拷贝到指定位置
        /// </summary>
        /// <param name="工作表序号"></param>
        /// <param name="列名">目标列</param>
        /// <param name="行号">目标行</param>
        /// <param name="是否复制行高列宽"></param>
        public 单元格 复制(int 工作表序号, string 列名, int 行号, bool 是否复制行高列宽 = true)
        {
            // Destination sheet is chosen by its index rather than by name.
            SheetCellPar par = new SheetCellPar(工作表序号, 列名, 行号, 1, 1);
            CellObj nobj = cellObj.Copy(par, false, 是否复制行高列宽, true);
            return new 单元格(xls, nobj);
        }
       /// <summary>
       /// 拷贝到指定位置
       /// </summary>
       /// <param name="工作表序号"></param>
       /// <param name="列号">目标列</param>
       /// <param name="行号">目标行</param>
       /// <param name="是否复制行高列宽"></param>
        public 单元格 复制(int 工作表序号, int 列号, int 行号, bool 是否复制行高列宽 = true)
        {
            SheetCellPar par = new SheetCellPar(工作表序号, 列号, 行号, 1, 1);
            // Sheet index and column number variant; the source cell is unaffected apart from what
            // Copy does.
            CellObj nobj = cellObj.Copy(par, false, 是否复制行高列宽, true);
            return new 单元格(xls, nobj);
        }
        /// <summary>
        /// 合并单元格  合并成功时 返回合并的数量
        /// </summary>
        /// <param name="合并列数"></param>
        /// <param name="合并行数"></param>
        public int 合并(int 合并列数, int 合并行数)
        {
            SheetCellPar par;
            // If the cell already belongs to a merged area, that area is first passed to
            // CanMergerCell, the same call 取消合并 makes, before the new area is merged.
            if (位置.是否合并)
                xls.cell.CanMergerCell(cellObj.par);
            // The area starts at this cell and spans the given column and row counts, the same
            // shape 复制 uses with 1,1; e.g. 合并(3, 2) covers three columns and two rows from here.
            par = new SheetCellPar(位置.工作表_名称, 位置.列号, 位置.行号, 合并列数, 合并行数);
            // The count returned by MergerCell is passed back unchanged.
            return xls.cell.MergerCell(par);
        }
        /// <summary>
        /// 取消合并
        /// </summary>
        public void 取消合并()
        {
            // Only acts when 位置 reports a merge, so calling it on an unmerged cell does nothing.
            if (位置.是否合并)
                xls.cell.CanMergerCell( cellObj.par);
        }
        /// <summary>
        /// 设置自动行高
        /// </summary>
        /// <param name="偏移量"></param>
        public double 自动行高(double 偏移量 = 0,bool 是否强制 = false)
        {
            // Returns whatever SetAutoHeight reports; the offset and force flag are passed through
            // unchanged.
            return cellObj.SetAutoHeight (偏移量, 是否强制);
        }
        /// <summary>
        /// 设置自动列宽
        /// </summary>
        /// <param name="偏移量"></param>
        public double 自动列宽(double 偏移量 = 0, bool 是否强制 = false)
        {
            // Same pattern as 自动行高, through SetAutoWidth.
            return cellObj.SetAutoWidth(偏移量, 是否强制);
        }
        /// <summary>
        /// 设置自动字体大小
        /// </summary>
        /// <param name="偏移量"></param>
        /// <param name="是否强制"></param>
        /// <returns></returns>
        public double 自动字体大小(double 偏移量 = 0, bool 是否强制 = false)
        {
            // Same pattern again, through SetAutoFont.
            return cellObj.SetAutoFont(偏移量, 是否强制);
        }
        /// <summary>
        /// 存储图片
        /// </summary>
        /// <param name="图片路径"></param>
        /// <param name="左上角X偏移"></param>
        /// <param name="左上角Y偏移"></param>
        /// <param name="右下角X偏移"></param>
        /// <param name="右下角Y偏移"></param>
        public void 图片(string 图片路径, int 左上角X偏移 = 0, int 左上角Y偏移 = 0, int 右下角X偏移 = 0, int 右下角Y偏移 = 0)
        {
            // File path and four corner offsets go straight to SetValueImage.
            cellObj.SetValueImage(图片路径, 左上角X偏移, 左上角Y偏移, 右下角X偏移, 右下角Y偏移);
        }
        /// <summary>
        /// 存储图片
        /// </summary>
        /// <param name="位图"></param>
        /// <param name="左上角X偏移"></param>
        /// <param name="左上角Y偏移"></param>
        /// <param name="右下角X偏移"></param>
        /// <param name="右下角Y偏移"></param>
        public void 图片(Bitmap 位图, int 左上角X偏移 = 0, int 左上角Y偏移 = 0, int 右下角X偏移 = 0, int 右下角Y偏移 = 0)
        {
            // Bitmap overload; 二维码 and 条形码 both end here.
            cellObj.SetValueImage(位图, 左上角X偏移, 左上角Y偏移, 右下角X偏移, 右下角Y偏移);
        }
        /// <summary>
        /// 插入二维码
        /// </summary>
        /// <param name="二维码内容"></param>
        /// <param name="左上角X偏移"></param>
        /// <param name="左上角Y偏移"></param>
        /// <param name="右下角X偏移"></param>
        /// <param name="右下角Y偏移"></param>
        public void 二维码(string 二维码内容, int 左上角X偏移 = 0, int 左上角Y偏移 = 0, int 右下角X偏移 = 0, int 右下角Y偏移 = 0,int 清晰度 = 512)
        {
            // cellObj generates the QR bitmap at the given 清晰度 (512 by default), which is then
            // placed with the Bitmap overload of 图片.
            this.图片(cellObj .CreateQuickMark (二维码内容, 清晰度), 左上角X偏移, 左上角Y偏移, 右下角X偏移, 右下角Y偏移);
        }
        /// <summary>
        /// 插入条形码
        /// </summary>
        /// <param name="条形码内容"></param>
        /// <param name="左上角X偏移"></param>
        /// <param name="左上角Y偏移"></param>
        /// <param name="右下角X偏移"></param>
        /// <param name="右下角Y偏移"></param>
        public void 条形码(string 条形码内容, int 左上角X偏移 = 0, int 左上角Y偏移 = 0, int 右下角X偏移 = 0, int 右下角Y偏移 = 0,int 清晰度 = 512)
        {
            // Same path as 二维码, using CreateBarCode for the bitmap.
            this.图片(cellObj .CreateBarCode (条形码内容, 清晰度), 左上角X偏移, 左上角Y偏移, 右下角X偏移, 右下角Y偏移);
        }
        /// <summary>
        /// 绘制 文本
        /// </summary>
        /// <param name="文本"></param>
        /// <param name="左上角X偏移"></param>
        /// <param name="左上角Y偏移"></param>
        /// <param name="右下角X偏移"></param>
        /// <param name="右下角Y偏移"></param>
        public void 绘制文本(string 文本,double 字体大小 = 12, string 字体名称 = "宋体", 颜色 字体颜色 = 颜色.黑色, int 左上角X偏移 = 0, int 左上角Y偏移 = 0, int 右下角X偏移 = 0, int 右下角Y偏移 = 0)
        {
            // DrawTextBox takes the font name before the size, the reverse of this method's
            // parameters; this call passes false and 0 where 绘制文本框 passes true and a border
            // colour.
            cellObj.DrawTextBox(文本, 字体名称, 字体大小, (short)字体颜色, 左上角X偏移, 左上角Y偏移, 右下角X偏移, 右下角Y偏移, false, 0);
        }
        /// <summary>
        /// 绘制 文本框
        /// </summary>
        /// <param name="文本"></param>
        /// <param name="左上角X偏移"></param>
        /// <param name="左上角Y偏移"></param>
        /// <param name="右下角X偏移"></param>
        /// <param name="右下角Y偏移"></param>
        public void 绘制文本框(string 文本, double 字体大小 = 12, string 字体名称 = "宋体", 颜色 字体颜色 = 颜色.黑色, int 左上角X偏移 = 0, int 左上角Y偏移 = 0, int 右下角X偏移 = 0, int 右下角Y偏移 = 0, 颜色 边框颜色 = 颜色.黑色)
        {
            // Same call as 绘制文本 except the flag is true and 边框颜色 is passed as a short.
            cellObj.DrawTextBox(文本, 字体名称, 字体大小, (short)字体颜色, 左上角X偏移, 左上角Y偏移, 右下角X偏移, 右下角Y偏移, true,(short)边框颜色);
        }
        /// <summary>
        /// 转换为字符串
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static implicit operator string(单元格 value)
        {
            // Converts from 值, not 内容, unlike ToString.
            object val = value.值;
            double dVal = 0;
            // Only string values that parse as numbers are reformatted, e.g. the string "1.50"
            // becomes "1.5"; any other value is returned via its own ToString.
            if (val is string && double.TryParse(val.ToString(), out dVal))
            {
                return dVal.ToString();
            }
            return val.ToString();
        }
        /// <summary>
        /// 转换为double
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static implicit operator double(单元格 value)
        { 
            // Non-numeric cells convert to 0, since GetDouble returns 0 when parsing fails.
            return GetDouble(value);
        }
        /// <summary>
        /// 转换为int
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static implicit operator int(单元格 value)
        {
            // Casting truncates toward zero, so a cell holding 3.9 gives 3 and -3.9 gives -3.
            return (int)GetDouble(value);
        }
        /// <summary>
        /// 转换为DateTime
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static implicit operator DateTime(单元格 value)
        {
            // Parses 内容, not 值; if parsing fails TryParse leaves DateTime.MinValue, which is also
            // what new DateTime() holds.
            DateTime TIME = new DateTime();
            DateTime.TryParse(value.内容, out TIME);
            return TIME;
        }
        /// <summary>
        /// 单元格转double
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static double GetDouble(单元格 value)
        {
            // Parses the text of 值 using the current culture; on failure TryParse sets Ret to 0,
            // so "abc" yields 0 and cannot be told apart from a real 0 without IsDouble.
            double Ret = 0;
            double.TryParse(value.值.ToString(), out Ret);
            return Ret;
        }
        /// <summary>
        /// 判断转换是否成功
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static bool IsDouble(单元格 value)
        {
            double Ret = 0;
            // Uses the same parse as GetDouble, so both agree on which cells count as numeric.
            if (double.TryParse(value.值.ToString(), out Ret))
                return true;
            return false;
        }
        /// <summary>
        /// 字符串转换为double
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static double GetDouble(string value)
        {
            // String form of the parse above; null or unparsable text yields 0.
            double Ret = 0;
            double.TryParse(value,out Ret);
            return Ret;
        }
        /// <summary>
        /// 判断是否能转换为double类型
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static bool IsDouble(string value)
        {
            double Ret = 0;
            // True exactly when GetDouble(string) would return a parsed value rather than the
            // fallback 0.
            if (double.TryParse(value, out Ret))
                return true;
            return false;
        }
        #region 运算符重载
        /// <summary>
        /// 取向右取值内容
        /// </summary>
        /// <param name="取值次数"></param>
        /// <returns></returns>
        public List<string> 向右取值(int 取值次数 = 0)
        {
           // The count argument, 0 by default, goes straight to Get向右取值; the list comes back
           // unchanged.
           return cellObj.Get向右取值(取值次数);
        }
        /// <summary>
        /// 取向下取值内容
        /// </summary>
        /// <param name="取值次数"></param>
        /// <returns></returns>
        public List<string> 向下取值(int 取值次数 = 0)
        {
            // Downward counterpart of 向右取值, through Get向下取值.
            return cellObj.Get向下取值(取值次数);
        }
        /// <summary>
        /// 加法运算
        /// </summary>
        /// <param name="cell"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public static string operator +(单元格 cell, string value) { return cell.内容 + value; }
        /// <summary>
        /// With a string on either side the result is plain concatenation of 内容, even when both
        /// look like numbers: cell "2" + "3" gives "23".
        /// </summary>
        public static string operator +(string value, 单元格 cell) { return value + cell.内容; }
        public static object operator +(单元格 cell1, 单元格 cell) 
        {
            // Two cells add numerically only if both values parse, e.g. "2" + "3" gives the boxed
            // double 5; otherwise their 内容 strings are joined, so "a" + "3" gives "a3".
            if (单元格.IsDouble(cell1) && 单元格.IsDouble(cell))
                return 单元格.GetDouble(cell1) + 单元格.GetDouble(cell);
            return cell1.内容 + cell.内容; 
        }
        /// <summary>
        /// Mixed number and cell forms always add numerically, with a non-numeric cell counting as
        /// 0.
        /// </summary>
        public static double operator +(double cell1, 单元格 cell2) { return cell1 + (double)cell2; }
        public static double operator +(单元格 cell2, double cell1) { return (double)cell2 + cell1; }
        public static double operator +(int cell1, 单元格 cell2) { return cell1 + 单元格.GetDouble(cell2); }
        public static double operator +(单元格 cell2, int cell1) { return 单元格.GetDouble(cell2) + cell1; }
        /// <summary>
        /// 减法运算
        /// </summary>
        /// <param name="cell"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public static double operator -(double cell1, 单元格 cell2) { return cell1 - 单元格.GetDouble(cell2); }
        public static double operator -(单元格 cell2, double cell1) { return 单元格.GetDouble(cell2) - cell1; }
        /// <summary>
        /// Subtraction, multiplication and division have no string fallback; each cell goes through
        /// GetDouble, directly or through the double conversion.
        /// </summary>
        public static double operator -(单元格 cell2, 单元格 cell1) { return (double)cell2 - 单元格.GetDouble(cell1); }
        /// <summary>
        /// 乘法运算
        /// </summary>
        /// <param name="cell"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public static double operator *(double cell1, 单元格 cell2) { return cell1 * 单元格.GetDouble(cell2); }
        public static double operator *(单元格 cell1, 单元格 cell2) { return (double)cell1 * (double)cell2; }
        public static double operator *(单元格 cell2, double cell1) { return 单元格.GetDouble(cell2) * cell1; }
        /// <summary>
        /// 除法运算
        /// </summary>
        /// <param name="cell"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public static double operator /(double cell1, 单元格 cell2) { return cell1 / (double)cell2; }
        /// <summary>
        /// A divisor cell that does not parse counts as 0, so the result follows IEEE rules: 5 /
        /// "abc" gives positive infinity and 0 / "abc" gives NaN.
        /// </summary>
        public static double operator /(单元格 cell1, 单元格 cell2) { return 单元格.GetDouble(cell1) / (double)cell2; }
        public static double operator /(单元格 cell2, double cell1) { return (double)cell2 / cell1; }
        /// <summary>
        /// ++运算
        /// </summary>
        /// <param name="cell"></param>
        /// <returns></returns>
        public static 单元格 operator ++(单元格 cell) 
        {
            // Non-numeric cells are left untouched; numeric ones get the new value written back as
            // text through 内容, so "4" becomes "5".
            if (单元格.IsDouble(cell))
            {
                double Val = 单元格.GetDouble(cell) + 1;
                cell.内容 = Val.ToString();
            }
            // Returns the same instance it changed, so any other reference to this cell sees the
            // new content.
            return cell; 
        }
        /// <summary>
        /// --运算
        /// </summary>
        /// <param name="cell"></param>
        /// <returns></returns>
        public static 单元格 operator --(单元格 cell) 
        {
            // Mirror of ++: only numeric cells change, with 1 subtracted and the result written as
            // text.
            if (单元格.IsDouble(cell))
            {
                double Val = 单元格.GetDouble(cell) - 1;
                cell.内容 = Val.ToString();
            }
            return cell; 
        }
        /// <summary>
        /// ==运算
        /// </summary>
        /// <param name="lhs"></param>
        /// <param name="rhs"></param>
        /// <returns></returns>
        public static bool operator ==(单元格 lhs, 单元格 rhs) 
        {
            // Two null operands are equal and one null is not; otherwise cells compare by their 内容
            // strings, not by parsed numbers, so "1.0" and "1" are unequal.
            if (object.ReferenceEquals(lhs, null) || object.ReferenceEquals(rhs, null))
                return object.ReferenceEquals(lhs, rhs);
            bool Ret = false;
            if ((lhs.内容 == rhs.内容))
                Ret = true;
            return Ret;
        }
        public static bool operator !=(单元格 lhs, 单元格 rhs)
        {
            // Exact negation of the cell-to-cell == above, including the null handling.
            if (object.ReferenceEquals(lhs, null) || object.ReferenceEquals(rhs, null))
                return !object.ReferenceEquals(lhs, rhs);
            bool Ret = false;
            if ((lhs.内容 != rhs.内容))
                Ret = true;
            return Ret;
        }

        /// <summary>
        /// Comparing with a number parses the cell, so a non-numeric cell such as "abc" is equal to
        /// 0.
        /// </summary>
        public static bool operator ==(单元格 lhs, double rhs) 
        {
            if (((double)lhs) == rhs)
                return true;
            return false;
        }

        public static bool operator !=(单元格 lhs, double rhs) 
        {
            if (((double)lhs) != rhs)
                return true;
            return false;
        }

        /// <summary>
        /// Same rule with the number on the left.
        /// </summary>
        public static bool operator ==(double rhs, 单元格 lhs) 
        {
            if (单元格.GetDouble(lhs) == rhs)
                return true;
            return false;
        }

        public static bool operator !=(double lhs, 单元格 rhs)
        {
            if (lhs != ((double)rhs))
                return true;
            return false;
        }
        /// <summary>
        /// Ordering always compares parsed numbers, so any non-numeric cell sorts as 0.
        /// </summary>
        public static bool operator <(单元格 lhs, 单元格 rhs)
        {
            bool Ret = false;
            if (((double)lhs) < (double)rhs)
                Ret = true;
            return Ret;
        }
        public static bool operator >(单元格 lhs, 单元格 rhs)
        {
            bool Ret = false;
            if (((double)lhs) > (double)rhs)
                Ret = true;
            return Ret;
        }
        public static bool operator <(double lhs, 单元格 rhs)
        {
            bool Ret = false;
            if (lhs < 单元格.GetDouble(rhs))
                Ret = true;
            return Ret;
        }
        public static bool operator >(double lhs, 单元格 rhs)
        {
            bool Ret = false;
            if (lhs > (double)rhs)
                Ret = true;
            return Ret;
        }
        public static bool operator <(单元格 rhs, double lhs)
        {
            bool Ret = false;
            if (((double)rhs) < lhs)
                Ret = true;
            return Ret;
        }
        public static bool operator >(单元格 rhs, double lhs)
        {
            bool Ret = false;
            if (((double)rhs) > lhs)
                Ret = true;
            return Ret;
        }
        /// <summary>
        /// Same numeric rule as &lt; and &gt;; two non-numeric cells are both 0, so &lt;= and &gt;=
        /// are true for them.
        /// </summary>
        public static bool operator <=(单元格 lhs, 单元格 rhs)
        {
            bool Ret = false;
            if (单元格.GetDouble(lhs) <= 单元格.GetDouble(rhs))
                Ret = true;
            return Ret;
        }
        public static bool operator >=(单元格 lhs, 单元格 rhs)
        {
            bool Ret = false;
            if (((double)lhs) >= (double)rhs)
                Ret = true;
            return Ret;
        }
        public static bool operator <=(double lhs, 单元格 rhs)
        {
            bool Ret = false;
            if (lhs <= (double)rhs)
                Ret = true;
            return Ret;
        }
        public static bool operator >=(double lhs, 单元格 rhs)
        {
            bool Ret = false;
            if (lhs >= (double)rhs)
                Ret = true;
            return Ret;
        }
        public static bool operator <=(单元格 rhs, double lhs)
        {
            bool Ret = false;
            if (((double)rhs) <= lhs)
                Ret = true;
            return Ret;
        }
        /// <summary>
        /// Last of the mixed forms; like the rest, it compares the cell's parsed value with
        /// fallback 0.
        /// </summary>
        public static bool operator >=(单元格 rhs, double lhs)
        {
            bool Ret = false;
            if (((double)rhs) >= lhs)
                Ret = true;
            return Ret;
        }
        #endregion

    }
}
