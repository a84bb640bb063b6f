using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Linq;

using Sky;

namespace Sky.Script
{
    /// <summary>
    /// 工作表
    /// </summary>
    public class 工作表
    {
        private NxOp xls;
        /// <summary>
        /// 用已有的Excel操作对象创建
        /// </summary>
        public 工作表(NxOp xls) { this.xls = xls; }
        /// <summary>
        /// 工作表名称序列
        /// </summary>
        private List<string> 全部名称 { get { return xls.sheet.SheetNames; } }
        /// <summary>
        /// 依工作表名称获取工作表序号
        /// </summary>
        /// <param name="欲转换为序号的工作表名称">要转换为序号的工作表名称。</param>
        /// <returns>工作表 序号。</returns>
        public int 名称转序号(string 欲转换为序号的工作表名称) { return xls.sheet.NameToNum(欲转换为序号的工作表名称); }
        /// <summary>
        /// 依工作表序号获取工作表名称。
        /// </summary>
        /// <param name="欲转换为名称的工作表序号">要转换为工作表名称的序号。</param>
        /// <returns>工作表名称。</returns>
        public string 序号转名称(int 欲转换为名称的工作表序号) { return xls.sheet.NumToName(欲转换为名称的工作表序号); }
        /// <summary>
        /// 检查指定的工作表是否存在。
        /// </summary>
        /// <param name="欲判断的工作表名称">要判断是否存在的 工作表 名称。</param>
        /// <returns>如果存在则为true，否则为false。</returns>
        public bool 是否存在(string 欲判断的工作表名称)
        {
            // A sheet number of 0 from the name lookup is read as "no such sheet". The other
            // members here rely on the same rule.
            if (名称转序号(欲判断的工作表名称) == 0) { return false; }
            return true;
        }
        /// <summary>
        /// 检查指定的工作表是否存在。
        /// </summary>
        /// <param name="欲判断的工作表序号">要判断是否存在的 工作表 序号。</param>
        /// <returns>如果存在则为true，否则为false。</returns>
        public bool 是否存在(int 欲判断的工作表序号)
        {
            // An empty name from the number lookup is read as "no such sheet".
            if (序号转名称(欲判断的工作表序号) == "") { return false; }
            return true;
        }
        /// <summary>
        /// 返回当前工作簿的工作表总数。
        /// </summary>
        public int 数量 { get { return 全部名称.Count; } }
        /// <summary>
        /// 复制工作表。
        /// </summary>
        /// <param name="原始工作表名称">需要复制的原始 工作表 名称。</param>
        /// <param name="复制后的工作表名称">复制后的 工作表 名称。</param>
        /// <returns>成功返回true，失败返回false。</returns>
        public bool 复制(string 原始工作表名称, string 复制后的工作表名称) { return xls.sheet.CopySheet2(原始工作表名称, 复制后的工作表名称); }
        /// <summary>
        /// 依名称删除工作表。
        /// </summary>
        /// <param name="欲删除工作表的名称">要删除的工作表名称。</param>
        /// <returns>成功返回true，失败返回false。</returns>
        public bool 删除(string 欲删除工作表的名称) { return xls.sheet.DelSheet(欲删除工作表的名称); }
        /// <summary>
        /// 重命名工作表。
        /// </summary>
        /// <param name="欲重命名的工作表名称">需要重命名的 工作表 名称。</param>
        /// <param name="重命名后的新名称">重命名后的 工作表 新名称。</param>
        /// <returns>成功返回true，失败返回false。</returns>
        public bool 重命名(string 欲重命名的工作表名称, string 重命名后的新名称)
        {
            // The names are read once and reused, so both checks look at the same list.
            List<string> 全部工作表名称 = 全部名称;
            // The old name must occur exactly once in the current name list, so a missing name
            // gives false before anything is changed.
            if (全部工作表名称.Where(t => t == 欲重命名的工作表名称).Count() == 1)
            {
                // A new name already in the list gives false, and that includes renaming a sheet
                // to its own name. For example, with sheets "A" and "B", renaming "A" to "B" or
                // "A" to "A" both return false.
                if (全部工作表名称.Where(t => t == 重命名后的新名称).Count() != 0)
                {
                    return false;
                }
                // The result is true once both checks pass. The value from RenName is not read.
                xls.sheet.RenName(欲重命名的工作表名称, 重命名后的新名称);
                return true;
            }
            return false;
        }
        /// <summary>
        /// 向工作表中指定行之前插入新行。
        /// </summary>
        /// <param name="工作表名称">需要插入数据的 工作表 名称。</param>
        /// <param name="模板行">需要复制的模板行。</param>
        /// <param name="复制模板行并插入到那行">复制的模板行插入到指定行。</param>
        /// <param name="继续向下插入的次数">是否需要继续向下重复插入行。</param>
        /// <returns>成功返回true，失败返回false。</returns>
        public bool 插入行(string 工作表名称, int 模板行, int 复制模板行并插入到那行, int 继续向下插入的次数 = 1)
        {
            int sheet = 名称转序号(工作表名称);
            // Row numbers and the repeat count must be 1 or more. Any failed check returns false
            // before the workbook is touched.
            if (sheet == 0) { return false; }
            if (模板行 <= 0) { return false; }
            if (复制模板行并插入到那行 <= 0) { return false; }
            if (继续向下插入的次数 <= 0) { return false; }
            // The template row is copied and inserted before the target row. This repeats the
            // given number of times, once by default.
            xls.sheet.InsertAndCopyNew(sheet, 模板行,复制模板行并插入到那行, 继续向下插入的次数);
            return true;
        }
        /// <summary>
        /// 向工作表中指定行之前插入新行。
        /// </summary>
        /// <param name="工作表序号">需要插入数据的 工作表 序号。</param>
        /// <param name="模板行">需要复制的模板行。</param>
        /// <param name="复制模板行并插入到那行">复制的模板行插入到指定行。</param>
        /// <param name="继续向下插入的次数">是否需要继续向下重复插入行。</param>
        /// <returns>成功返回true，失败返回false。</returns>
        public bool 插入行(int 工作表序号, int 模板行, int 复制模板行并插入到那行, int 继续向下插入的次数 = 1)
        {
            int sheet = 工作表序号;
            // Here only 0 is rejected as a sheet number, matching the value the name lookup uses
            // for a missing sheet.
            if (sheet == 0) { return false; }
            if (模板行 <= 0) { return false; }
            if (复制模板行并插入到那行 <= 0) { return false; }
            if (继续向下插入的次数 <= 0) { return false; }
            xls.sheet.InsertAndCopyNew(sheet, 模板行, 复制模板行并插入到那行, 继续向下插入的次数);
            return true;
        }
        /// <summary>
        /// 删除指定行。
        /// </summary>
        /// <param name="工作表名称">需要删除行的 工作表 名称。</param>
        /// <param name="要删除哪一行">要删除工作表 行 的起始值。</param>
        /// <returns>成功返回true，失败返回false。</returns>
        public bool 删除行(string 工作表名称, int 要删除哪一行)
        {
            int sheet = 名称转序号(工作表名称);
            // A missing sheet or a row number below 1 gives false, and then nothing is deleted.
            if (sheet == 0) { return false; }
            if (要删除哪一行 <= 0) { return false; }
            xls.sheet.DeleteRowX(sheet, 要删除哪一行);
            return true;
        }
        /// <summary>
        /// 删除指定行。
        /// </summary>
        /// <param name="工作表序号">需要删除行的 工作表 序号。</param>
        /// <param name="要删除哪一行">要删除工作表 行 的起始值。</param>
        /// <returns>成功返回true，失败返回false。</returns>
        public bool 删除行(int 工作表序号, int 要删除哪一行)
        {
            int sheet = 工作表序号;
            // Only sheet number 0 is rejected here. The row number must be 1 or more.
            if (sheet == 0) { return false; }
            if (要删除哪一行 <= 0) { return false; }
            xls.sheet.DeleteRowX(sheet, 要删除哪一行);
            return true;
        }
    }
}
