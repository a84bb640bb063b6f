using System;
using System.Collections.Generic;
using SuperExcel.NOPI.Excel;

namespace Sky.Script
{
    /// <summary>
    /// 底层的一个单元格对象
    /// </summary>
    public partial class 单元格 : MarshalByRefObject
    {
        /// <summary>
        /// Every member delegates to this cell and sheet handle, so both must be set before any
        /// script call.
        /// </summary>
        CellObj cell;
        SheetHandle sheet;

        /// <summary>
        /// 这个单元格所处的位置
        /// </summary>
        public 单元格位置 位置;

        /// <summary>
        /// 下面两个方法一定要有的..尤其是这个方法
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // String conversion yields 内容, which reads Value_Formula rather than the display
            // value. Concatenating a cell in a script therefore gives what that getter returns.
            return this.内容;
        }

        /// <summary>
        /// Returning null gives this remote object an infinite lease. Script proxies reaching it
        /// across an application domain stay valid for as long as the domain lives, instead of
        /// failing once the default lease runs out.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }

        /// <summary>
        /// 向右取值
        /// </summary>
        /// <param name="取值次数"></param>
        /// <returns></returns>
        public List<string> 向右取值(int 取值次数 = 0)
        {
            return cell.Get向右取值(取值次数);
        }
        /// <summary>
        /// 向下取值
        /// </summary>
        /// <param name="取值次数"></param>
        /// <returns></returns>
        public List<string> 向下取值(int 取值次数 = 0)
        {
            return cell.Get向下取值(取值次数);
        }

        /// <summary>
        /// 这个属性返回或者设置值
        /// </summary>
        public object 值
        {
            get
            {
                return cell.GetValue();
            }
            set
            {
                cell.SetValue(value);
            }
        }
        /// <summary>
        /// 这个属性返回或者设置内容
        /// </summary>
        public string 内容
        {
            get
            {
                return cell.Value_Formula;
            }
            set
            {
                // A null from a script is stored as an empty string, so the underlying cell never
                // receives a null text value.
                if (value == null)
                    cell.Value = "";
                else
                    cell.Value = value;
            }
        }

        /// <summary>
        /// 这个属性返回或者设置内容 时间是2015年7月13日 07:57:30 以前一直使用内容 但这次发现和 内容公示这个属性不一样 补一个新的属性出来
        /// </summary>
        public string 内容_公示
        {
            // This getter reads cell.Value, while 内容 reads cell.Value_Formula, so the two can
            // return different text for the same cell. The setter goes through 内容, so writing
            // either property behaves the same.
            get
            {
                return cell.Value;
            }
            set
            {
                // Delegating keeps the null-to-empty rule in one place.
                内容 = value;
            }
        }

        /// <summary>
        /// 作用于为单元格创建一个替换的长介质
        /// </summary>
        /// <param name="要替换的文本"></param>
        /// <param name="替换后的文本"></param>
        public void 替换(string 要替换的文本, string 替换后的文本)
        {
            cell.ReplaceRich(要替换的文本, 替换后的文本, "");
        }

        /// <summary>
        /// 写内容到当前单元格
        /// </summary>
        /// <param name="obj"></param>
        public void 写(object obj)
        {
            cell.SetValue(obj);
        }

        /// <summary>
        /// 这个属性返回或者设置批注
        /// </summary>
        public string 批注
        {
            get
            {
                return cell.GetComment();
            }
            set
            {
                // As with 内容, null becomes an empty string before it reaches SetComment.
                if (value == null)
                    value = "";
                cell.SetComment(value);
            }
        }

        /// <summary>
        /// 这个属性返回或者设置行高
        /// </summary>
        public double 行高
        {
            get
            {
                // Row and column sizing are addressed by the sheet name and indexes in 位置, not by
                // cell. 位置 must describe the same cell for these to act on it.
                return sheet.sheet.GetRowHeight(位置.工作表_名称, 位置.行号);
            }
            set
            {
                sheet.sheet.SetRowHeight(位置.工作表_名称, 位置.行号, value);
            }
        }
        /// <summary>
        /// 这个属性返回或者设置列宽
        /// </summary>
        public double 列宽
        {
            get
            {
                return sheet.sheet.GetColumnWidth(位置.工作表_名称, 位置.列号);
            }
            set
            {
                sheet.sheet.SetColumnWidth(位置.工作表_名称, 位置.列号, value);
            }
        }

        /// <summary>
        /// 创建一个通用的对当前单元格的富文本-字体
        /// </summary>
        /// <param name="字体名称"></param>
        /// <param name="字体大小"></param>
        /// <param name="字体颜色"></param>
        /// <param name="是否有下划线"></param>
        public void 字体(string 字体名称, double 字体大小, 颜色 字体颜色 = 颜色.黑色, bool 是否有下划线 = false)
        {
            // Only the numeric value of the 颜色 member reaches SetFont. Renumbering the enum
            // changes the colour written, and the same holds for every (short) cast in this class.
            cell.SetFont(字体名称, 字体大小, 是否有下划线, (short)字体颜色);
        }
        /// <summary>
        /// 创建一个通用的对当前单元格的富文本-字体
        /// </summary>
        /// <param name="字体名称"></param>
        /// <param name="字体大小"></param>
        /// <param name="字体颜色"></param>
        /// <param name="是否有下划线"></param>
        public void 字体(string 文本, string 字体名称, double 字体大小, 颜色 字体颜色 = 颜色.黑色, bool 是否有下划线 = false)
        {
            // This overload styles the given text within the cell, while the one below styles a
            // character range by start and end position.
            cell.SetKeyRich(文本, 字体名称, 字体大小, (short)字体颜色, 是否有下划线);
        }
        /// <summary>
        /// 创建一个通用的对当前单元格的富文本-字体-指定一定范围的字符
        /// </summary>
        /// <param name="字体名称"></param>
        /// <param name="字体大小"></param>
        /// <param name="字体颜色"></param>
        /// <param name="是否有下划线"></param>
        public void 字体(int 起始位置, int 结束位置, string 字体名称, double 字体大小, 颜色 字体颜色 = 颜色.黑色, bool 是否有下划线 = false)
        {
            cell.SetPointRich(起始位置, 结束位置, 字体名称, 字体大小, (short)字体颜色, 是否有下划线);
        }


        /// <summary>
        /// 研制一款专用于背影色的分式
        /// </summary>
        /// <param name="颜色"></param>
        public void 背景(颜色 颜色)
        {
            cell.SetBackColor((short)颜色);
        }
        /// <summary>
        /// 研制一款专用于背影色的分式
        /// </summary>
        /// <param name="color"></param>
        public void 背景(string color)
        {
            // The text is turned into a 颜色 member by name, and its numeric value is then passed as
            // a short, exactly as in the enum overload above.
            颜色 value = (颜色)CoreSYS.enumOp.TextToEnum<颜色>(color);
            cell.SetBackColor((short)value);
        }


        /// <summary>
        /// 研制一款专用于边框的软件
        /// </summary>
        /// <param name="粗细"></param>
        public void 边框(样式 粗细, 颜色 颜色, bool 上 = true, bool 下 = true, bool 左 = true, bool 右 = true)
        {
            // The four side flags default to true, so a call with only thickness and colour draws
            // all four edges.
            cell.SetBK((short)粗细, (short)颜色, 上, 下, 左, 右);
        }

        /// <summary>
        /// 这个属性返回或者设置单元格对齐方式
        /// </summary>
        public void 对齐(水平 水平, 垂直 垂直)
        {
            // The alignment enums are passed by numeric value, horizontal first, then vertical.
            cell.SetDQFS((short)水平, (short)垂直);
        }

        /// <summary>
        /// 这个属性返回或者设置
        /// </summary>
        public 单元格类型 类型
        {
            get
            {
                // The property named 类型 maps to the underlying 格式 member, while 格式 below maps to
                // DataFormat. The names cross over between the two layers.
                return cell.格式;
            }
            set
            {
                cell.格式 = value;
            }
        }
        /// <summary>
        /// 这个属性返回或者设置单元格的输出格式
        /// </summary>
        public string 格式
        {
            get
            {
                return cell.DataFormat;
            }
            set
            {
                cell.DataFormat = value;
            }
        }






        /// <summary>
        /// 复制单元格值
        /// </summary>
        /// <param name="列名"></param>
        /// <param name="行号"></param>
        public 单元格 复制(string 列名, int 行号, bool 是否复制行高列宽 = true)
        {
            // A size of 1 by 1 makes the target a single cell at the given column and row. This
            // overload keeps the current sheet name from 位置.
            SheetCellPar par = new SheetCellPar(this.位置.工作表_名称, 列名, 行号, 1, 1);
            CellObj temp = cell.Copy(par, false, 是否复制行高列宽, true);
            // The returned object wraps the copied cell but reuses this object's sheet handle,
            // even in overloads that name another sheet.
            return new 单元格(sheet, temp);
        }


        /// <summary>
        /// 复制单元格值
        /// </summary>
        /// <param name="列号"></param>
        /// <param name="行号"></param>
        public 单元格 复制(int 列号, int 行号, bool 是否复制行高列宽 = true)
        {
            SheetCellPar par = new SheetCellPar(this.位置.工作表_名称, 列号, 行号, 1, 1);
            CellObj temp = cell.Copy(par, false, 是否复制行高列宽, true);
            return new 单元格(sheet, temp);
        }
        /// <summary>
        /// 复制单元格值
        /// </summary>
        /// <param name="工作表名称"></param>
        /// <param name="列名"></param>
        /// <param name="行号"></param>
        public 单元格 复制(string 工作表名称, string 列名, int 行号, bool 是否复制行高列宽 = true)
        {
            // The target sheet is given by name here rather than taken from 位置.
            SheetCellPar par = new SheetCellPar(工作表名称, 列名, 行号, 1, 1);
            CellObj temp = cell.Copy(par, false, 是否复制行高列宽, true);
            return new 单元格(sheet, temp);
        }
        /// <summary>
        /// 复制单元格值
        /// </summary>
        /// <param name="工作表名称"></param>
        /// <param name="列号"></param>
        /// <param name="行号"></param>
        public 单元格 复制(string 工作表名称, int 列号, int 行号, bool 是否复制行高列宽 = true)
        {
            SheetCellPar par = new SheetCellPar(工作表名称, 列号, 行号, 1, 1);
            CellObj temp = cell.Copy(par, false, 是否复制行高列宽, true);
            return new 单元格(sheet, temp);
        }
        /// <summary>
        /// 复制单元格值
        /// </summary>
        /// <param name="工作表序号"></param>
        /// <param name="列名"></param>
        /// <param name="行号"></param>
        public 单元格 复制(int 工作表序号, string 列名, int 行号, bool 是否复制行高列宽 = true)
        {
            // The target sheet is given by index here, so SheetCellPar is built from a sheet
            // number instead of a name.
            SheetCellPar par = new SheetCellPar(工作表序号, 列名, 行号, 1, 1);
            CellObj temp = cell.Copy(par, false, 是否复制行高列宽, true);
            return new 单元格(sheet, temp);
        }
        /// <summary>
        /// 复制单元格值
        /// </summary>
        /// <param name="工作表序号"></param>
        /// <param name="列号"></param>
        /// <param name="行号"></param>
        public 单元格 复制(int 工作表序号, int 列号, int 行号, bool 是否复制行高列宽 = true)
        {
            SheetCellPar par = new SheetCellPar(工作表序号, 列号, 行号, 1, 1);
            CellObj temp = cell.Copy(par, false, 是否复制行高列宽, true);
            return new 单元格(sheet, temp);
        }



        /// <summary>
        /// 以当前单元格向下和向右合并
        /// </summary>
        /// <param name="合并列数"></param>
        /// <param name="合并行数"></param>
        /// <returns>返回值为-1表示不能合并要合并的区域 否则返回合并后的行数</returns>
        public int 合并(int 合并列数, int 合并行数)
        {
            SheetCellPar par;
            if (位置.是否合并)
            {
                sheet.cell.CanMergerCell(cell.par);
            }
            // The merge area is anchored at this cell and spans the given column and row counts to
            // the right and downward.
            par = new SheetCellPar(位置.工作表_名称, 位置.列号, 位置.行号, 合并列数, 合并行数);
            // The result of MergerCell is passed straight back. Per the summary, -1 means the area
            // could not be merged; otherwise it is the merged row count.
            return sheet.cell.MergerCell(par);
        }
        /// <summary>
        /// 取消合并单元格
        /// </summary>
        public void 取消合并()
        {
            // Nothing is done unless 位置 marks this cell as merged.
            if (位置.是否合并)
                sheet.cell.CanMergerCell(cell.par);
        }





        /// <summary>
        /// 指定偏移量使得当前单元格宽度自适应高度可以自动换行 这个只有有文本时才会作用 且最高不会超过409
        /// </summary>
        /// <param name="偏移量"></param>
        /// <param name="是否强制"></param>
        public double 自动行高(double 偏移量 = 0, bool 是否强制 = false)
        {
            // The height actually applied is returned, so scripts can read back the adjusted
            // value.
            return cell.SetAutoHeight(偏移量, 是否强制);
        }


        /// <summary>
        /// 指定偏移量使得当前单元格宽度自适应 这个不管有没有文本都会做调整 如果长时间不重算可以指定为强制重算行高
        /// </summary>
        /// <param name="偏移量"></param>
        /// <param name="是否强制"></param>
        public double 自动列宽(double 偏移量 = 0, bool 是否强制 = false)
        {
            // The width actually applied is returned. Forcing recalculates even when nothing seems
            // to have changed.
            return cell.SetAutoWidth(偏移量, 是否强制);
        }

        /// <summary>
        /// 指定偏移量使得当前单元格 字体大小自适应 这个不管有没有文本都会做调整 如果长时间不重算可以指定为强制重算
        /// </summary>
        /// <param name="偏移量"></param>
        /// <param name="是否强制"></param>
        public double 自动字体大小(double 偏移量 = 0, bool 是否强制 = false)
        {
            // The font size actually applied is returned.
            return cell.SetAutoFont(偏移量, 是否强制);
        }




        /// <summary>
        /// 创建图片
        /// </summary>
        /// <param name="图片路径"></param>
        /// <param name="左上角X偏移"></param>
        /// <param name="左上角Y偏移"></param>
        /// <param name="右下角X偏移"></param>
        /// <param name="右下角Y偏移"></param>
        public void 图片(string 图片路径, int 左上角X偏移 = 0, int 左上角Y偏移 = 0, int 右下角X偏移 = 0, int 右下角Y偏移 = 0)
        {
            // The offsets are passed unchanged to SetValueImage. With all four at 0 the picture is
            // placed with no extra offset at either corner.
            cell.SetValueImage(图片路径, 左上角X偏移, 左上角Y偏移, 右下角X偏移, 右下角Y偏移);
        }
        /// <summary>
        /// 创建图片
        /// </summary>
        /// <param name="位图"></param>
        /// <param name="左上角X偏移"></param>
        /// <param name="左上角Y偏移"></param>
        /// <param name="右下角X偏移"></param>
        /// <param name="右下角Y偏移"></param>
        public void 图片(System.Drawing.Bitmap 位图, int 左上角X偏移 = 0, int 左上角Y偏移 = 0, int 右下角X偏移 = 0, int 右下角Y偏移 = 0)
        {
            cell.SetValueImage(位图, 左上角X偏移, 左上角Y偏移, 右下角X偏移, 右下角Y偏移);
        }
        /// <summary>
        /// 生成一个二维码
        /// </summary>
        /// <param name="二维码内容"></param>
        /// <param name="清晰度"></param>
        /// <param name="左上角X偏移"></param>
        /// <param name="左上角Y偏移"></param>
        /// <param name="右下角X偏移"></param>
        /// <param name="右下角Y偏移"></param>
        public void 二维码(string 二维码内容, int 左上角X偏移 = 0, int 左上角Y偏移 = 0, int 右下角X偏移 = 0, int 右下角Y偏移 = 0, int 清晰度 = 512)
        {
            // The QR code is first rendered as a bitmap at the 清晰度 resolution, 512 by default. It
            // then goes through the bitmap overload of 图片, so the offsets mean exactly what they
            // mean for pictures.
            System.Drawing.Bitmap 位图 = cell.CreateQuickMark(二维码内容, 清晰度);
            图片(位图, 左上角X偏移, 左上角Y偏移, 右下角X偏移, 右下角Y偏移);
        }
        /// <summary>
        /// 生成一个条形码
        /// </summary>
        /// <param name="条形码内容"></param>
        /// <param name="清晰度"></param>
        /// <param name="左上角X偏移"></param>
        /// <param name="左上角Y偏移"></param>
        /// <param name="右下角X偏移"></param>
        /// <param name="右下角Y偏移"></param>
        public void 条形码(string 条形码内容, int 左上角X偏移 = 0, int 左上角Y偏移 = 0, int 右下角X偏移 = 0, int 右下角Y偏移 = 0, int 清晰度 = 512)
        {
            // Barcodes follow the same path as QR codes: a bitmap at 清晰度, then placement through
            // 图片.
            System.Drawing.Bitmap 位图 = cell.CreateBarCode(条形码内容, 清晰度);
            图片(位图, 左上角X偏移, 左上角Y偏移, 右下角X偏移, 右下角Y偏移);
        }





        /// <summary>
        /// 绘制文本
        /// </summary>
        /// <param name="文本"></param>
        /// <param name="字体大小"></param>
        /// <param name="字体名称"></param>
        /// <param name="字体颜色"></param>
        /// <param name="左上角X偏移"></param>
        /// <param name="左上角Y偏移"></param>
        /// <param name="右下角X偏移"></param>
        /// <param name="右下角Y偏移"></param>
        public void 绘制文本(string 文本, double 字体大小 = 12, string 字体名称 = "宋体", 颜色 字体颜色 = 颜色.黑色, int 左上角X偏移 = 0, int 左上角Y偏移 = 0, int 右下角X偏移 = 0, int 右下角Y偏移 = 0)
        {
            // Passing false with colour 0 draws the text box without a border, which is the only
            // difference from 绘制文本框.
            cell.DrawTextBox(文本, 字体名称, 字体大小, (short)字体颜色, 左上角X偏移, 左上角Y偏移, 右下角X偏移, 右下角Y偏移, false, (short)0);
        }

        /// <summary>
        /// 绘制文本
        /// </summary>
        /// <param name="文本"></param>
        /// <param name="字体大小"></param>
        /// <param name="字体名称"></param>
        /// <param name="字体颜色"></param>
        /// <param name="左上角X偏移"></param>
        /// <param name="左上角Y偏移"></param>
        /// <param name="右下角X偏移"></param>
        /// <param name="右下角Y偏移"></param>
        public void 绘制文本框(string 文本, double 字体大小 = 12, string 字体名称 = "宋体", 颜色 字体颜色 = 颜色.黑色, int 左上角X偏移 = 0, int 左上角Y偏移 = 0, int 右下角X偏移 = 0, int 右下角Y偏移 = 0,颜色 边框颜色=颜色.黑色)
        {
            // Passing true draws the box with a border in 边框颜色, which defaults to black.
            cell.DrawTextBox(文本, 字体名称, 字体大小, (short)字体颜色, 左上角X偏移, 左上角Y偏移, 右下角X偏移, 右下角Y偏移, true, (short)边框颜色);
        }
    }




}
