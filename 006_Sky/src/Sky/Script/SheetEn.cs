using SuperExcel.NOPI.Excel;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Linq;

using Sky;


namespace Sky.Script
{
    /// <summary>
    /// 表示 Excel 文档上的工作簿和命名对象。
    /// </summary>
    public class SheetEn
    {
        private NxOp xls;

        /// <summary>
        /// 使用指定的 Excel 操作对象初始化。
        /// </summary>
        /// <param name="xls">Excel 操作对象。</param>
        public SheetEn(NxOp xls)
        {
            // All members pass through this object. The class keeps no state of its own apart from
            // it.
            this.xls = xls;
        }

        /// <summary>
        /// 工作簿名称序列
        /// </summary>
        private List<string> SheetNames
        {
            get { return xls.sheet.SheetNames; }
        }

        /// <summary>
        /// 依工作簿名称获取工作簿序号
        /// </summary>
        /// <param name="name">要转换为序号的工作簿名称。</param>
        /// <returns>工作簿序号。</returns>
        public int NameToIndex(string name)
        {
            return xls.sheet.NameToNum(name);
        }
        /// <summary>
        /// 依工作簿序号获取工作簿名称
        /// </summary>
        /// <param name="index">要转换为工作簿名称的序号。</param>
        /// <returns>工作簿名称。</returns>
        public string IndexToName(int index)
        {
            return xls.sheet.NumToName(index);
        }
        /// <summary>
        /// 检查指定的工作簿是否存在。
        /// </summary>
        /// <param name="name">要判断是否存在的工作簿名称。</param>
        /// <returns>如果存在则为 true，否则为 false。</returns>
        public bool IsSheet(string name)
        {
            // Index 0 from NameToIndex means the name was not found.
            if (NameToIndex(name) == 0) { return false; }
            return true;
        }
        /// <summary>
        /// 检查指定的工作簿是否存在。
        /// </summary>
        /// <param name="Index">要判断是否存在的工作簿序号。</param>
        /// <returns>如果存在则为 true，否则为 false。</returns>
        public bool IsSheet(int Index)
        {
            // An empty name from IndexToName means there is no sheet at that index.
            if (IndexToName(Index) == "") { return false; }
            return true;
        }

        /// <summary>
        /// 返回当前Excel的工作簿总数
        /// </summary>
        public int Count
        {
            // The count is the length of the name list, read again on each access.
            get { return SheetNames.Count; }//当前工作簿数量
        }
        /// <summary>
        /// 复制工作簿
        /// </summary>
        /// <param name="codeSheet">需要复制的原始工作簿名称。</param>
        /// <param name="newSheet">复制后的工作簿名称。</param>
        /// <returns>成功返回true，失败返回false。</returns>
        public bool Copy(string codeSheet, string newSheet)
        {
            // The result of CopySheet2 is passed on unchanged, so its false is the only failure
            // signal here.
            return xls.sheet.CopySheet2(codeSheet, newSheet);
        }
        /// <summary>
        /// 依名称删除工作簿
        /// </summary>
        /// <param name="name">要删除的工作簿名称。</param>
        /// <returns>成功返回true，失败返回false。</returns>
        public bool Delete(string name)
        {
            return xls.sheet.DelSheet(name);
        }
        /// <summary>
        /// 重命名工作簿
        /// </summary>
        /// <param name="codeName">需要重命名的工作簿名称。</param>
        /// <param name="newName">重命名后的工作簿新名称。</param>
        /// <returns>成功返回true，失败返回false。</returns>
        public bool Rename(string codeName, string newName)
        {
            // The name list is read once, so both checks see the same names.
            List<string> str = SheetNames;//全部工作表

            // codeName must occur exactly once among the sheet names. If it is missing, the result
            // is false and nothing changes.
            if (str.Where(t => t == codeName).Count() == 1)
            {
                // Any sheet already named newName gives false, even when newName equals codeName.
                // For example, with sheets "A" and "B", Rename("A", "B") and Rename("A", "A") both
                // return false.
                if (str.Where(t => t == newName).Count() != 0)
                {
                    return false;
                }
                // Once both checks pass, true is returned without looking at what RenName does.
                xls.sheet.RenName(codeName, newName);
                return true;
            }
            return false;
        }
        /// <summary>
        /// 向工作表中指定行之前插入新行
        /// </summary>
        /// <param name="sheetName">需要插入数据的工作簿名称</param>
        /// <param name="codeRow">需要复制的模板行</param>
        /// <param name="newRow">复制的模板行插入到指定行</param>
        /// <param name="InsertNumber">继续向下插入的次数</param>
        /// <returns>成功返回true，失败返回false。</returns>
        public bool InsertRow(string sheetName, int codeRow, int newRow, int InsertNumber = 1)
        {
            int sheet = NameToIndex(sheetName);
            // A sheet lookup of 0, a row number below 1, or a repeat count below 1 gives false,
            // and nothing is inserted.
            if (sheet == 0) { return false; }
            if (codeRow <= 0) { return false; }
            if (newRow <= 0) { return false; }
            if (InsertNumber <= 0) { return false; }
            // The template row codeRow is copied before newRow InsertNumber times. The default of
            // 1 inserts a single copy.
            xls.sheet.InsertAndCopyNew(sheet, codeRow, newRow, InsertNumber);
            return true;
        }
        /// <summary>
        /// 向工作表中指定行之前插入新行
        /// </summary>
        /// <param name="sheetIndex">需要插入数据的工作簿索引</param>
        /// <param name="codeRow">需要复制的模板行</param>
        /// <param name="newRow">复制的模板行插入到指定行</param>
        /// <param name="InsertNumber">继续向下插入的次数</param>
        /// <returns>成功返回true，失败返回false。</returns>
        public bool InsertRow(int sheetIndex, int codeRow, int newRow, int InsertNumber = 1)
        {
            int sheet = sheetIndex;
            // Only index 0 is refused here, the same value NameToIndex gives for an unknown name.
            if (sheet == 0) { return false; }
            if (codeRow <= 0) { return false; }
            if (newRow <= 0) { return false; }
            if (InsertNumber <= 0) { return false; }
            xls.sheet.InsertAndCopyNew(sheet, codeRow, newRow, InsertNumber);
            return true;
        }
        /// <summary>
        /// 删除指定行
        /// </summary>
        /// <param name="sheetName">需要删除行的工作簿名称</param>
        /// <param name="row">要删除工作簿行的起始值</param>
        /// <returns>成功返回true，失败返回false。</returns>
        public bool DeleteRow(string sheetName, int row)
        {
            int sheet = NameToIndex(sheetName);
            // An unknown sheet or a row below 1 returns false before any row is deleted.
            if (sheet == 0) { return false; }
            if (row <= 0) { return false; }
            xls.sheet.DeleteRowX(sheet, row);
            return true;
        }
        /// <summary>
        /// 删除指定行
        /// </summary>
        /// <param name="sheetIndex">需要删除行的工作簿索引</param>
        /// <param name="row">要删除工作簿行的起始值</param>
        /// <returns>成功返回true，失败返回false。</returns>
        public bool DeleteRow(int sheetIndex, int row)
        {
            int sheet = sheetIndex;
            // Only index 0 is refused. Rows are numbered from 1, so 0 and below are rejected.
            if (sheet == 0) { return false; }
            if (row <= 0) { return false; }
            xls.sheet.DeleteRowX(sheet, row);
            return true;
        }
    }
}
