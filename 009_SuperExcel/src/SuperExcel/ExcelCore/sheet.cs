/*
 * Wraps sheet handling for one Excel workbook through Office interop: listing, looking up,
 * creating, renaming, copying, deleting, moving and activating worksheets. It uses the workbook wb
 * and application app inherited from ExcelExpBase, and addresses sheets by Excel's 1-based index
 * in the Worksheets collection. Most methods catch any exception and report failure as false,
 * null, an empty string or -1 instead of throwing. Each name-based overload turns the name into an
 * index through exb.Sheet.GetSheetNum and passes that on. An unknown name becomes -1, so the
 * index-based call fails and returns false.
 */
using System;
using System.Collections.Generic;
using Microsoft.Office.Interop.Excel;
using System.Linq;

namespace SuperExcel.ExcelCore
{
    /// <summary>
    /// 工作表操作类
    /// </summary>
    public class Sheet : ExcelExpBase
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="exb"></param>
        public Sheet(ExcelOpNav exb) : base(exb) { }

        /////////////////////////////
        //公共方法
        /////////////////////////////

        #region 获取工作表相关信息
        /// <summary>
        /// 获取工作簿中工作表的数目
        /// </summary>
        /// <returns></returns>
        public int GetSheetCount()
        {
            // Worksheets counts only worksheets, so this is also the highest valid index for the
            // index-based methods below.
            return wb.Worksheets.Count;
        }

        /// <summary>
        /// 获取所有的工作表名称，按顺序排列
        /// </summary>
        /// <returns></returns>
        public List<string> GetAllSheetNames()
        {
            List<string> ls = new List<string>();
            // The loop is 0-based but GetSheetName expects Excel's 1-based index, hence i + 1;
            // with 3 sheets it asks for 1, 2 and 3. A failed lookup adds "" rather than stopping
            // the list.
            for (int i = 0; i < this.GetSheetCount(); i++)
            {
                ls.Add(GetSheetName(i + 1));
            }

            return ls;
        }

        /// <summary>
        /// 根据工作表索引获取工作表对象，若p小于1或大于工作表总数，则返回null
        /// </summary>
        /// <param name="p">工作表索引</param>
        /// <returns></returns>
        public Worksheet GetSheetObj(int p)
        {
            Worksheet sheet = null;
            // The index is shifted to 0-based only for the range check and shifted back for the
            // lookup: p = 1 checks 0 and fetches Worksheets[1], while p = 0 becomes -1 and returns
            // null.
            p--;
            if (p < 0 || p >= wb.Worksheets.Count) return null;
            sheet = (Worksheet)wb.Worksheets[p + 1];
            return sheet;
        }

        /// <summary>
        /// 根据工作表名称获取工作表对象，若不存在返回null
        /// </summary>
        /// <param name="name">工作表名称</param>
        /// <returns></returns>
        public Worksheet GetSheetObj(string name)
        {
            try
            {
                // Indexing with a string looks the sheet up by name; an unknown name makes the
                // indexer throw, and that is turned into null.
                Worksheet sheet = (Worksheet)wb.Worksheets[name];
                return sheet;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// 获取当前活动的工作表名称
        /// </summary>
        public string ActivationSheetName
        {
            get
            {
                // ActiveSheet is returned as object and is cast here, so this getter throws rather
                // than returning a value if the cast fails.
                return ((Worksheet)wb.ActiveSheet).Name;
            }
        }

        /// <summary>
        /// 根据工作表索引获取工作表名称
        /// </summary>
        /// <param name="sheetNum"></param>
        /// <returns></returns>
        public string GetSheetName(int sheetNum)
        {
            try
            {
                // An index outside 1..count makes the indexer throw, and the caller gets ""
                // instead of an exception.
                Worksheet sheet = (Worksheet)wb.Worksheets[sheetNum];
                return sheet.Name;
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// 获取当前活动工作表的索引
        /// </summary>
        public int ActivationSheetNum
        {
            get
            {
                return ((Worksheet)wb.ActiveSheet).Index;
            }
        }

        /// <summary>
        /// 根据工作表名称获取工作表索引，若没有查找到指定名称的工作表，则返回-1
        /// </summary>
        /// <param name="sheetName"></param>
        /// <returns></returns>
        public int GetSheetNum(string sheetName)
        {
            try
            {
                Worksheet sheet = (Worksheet)(wb.Worksheets[sheetName]);
                // -1 is the not-found result that the name-based overloads below pass straight
                // into their index-based versions.
                return sheet.Index;
            }
            catch
            {
                return -1;
            }
        }
        #endregion

        #region 新建工作表
        /// <summary>
        /// 新建缺省样式的工作表
        /// </summary>
        /// <returns></returns>
        public bool NewSheet()
        {
            try
            {
                // With all four arguments missing, Add uses Excel's defaults and inserts one new
                // sheet before the active sheet.
                Worksheet sheet = (Worksheet)(wb.Worksheets.Add(System.Type.Missing, System.Type.Missing, System.Type.Missing,
                    System.Type.Missing));
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 新建指定名称的工作表
        /// </summary>
        /// <param name="sheetName">要新建的工作表名称</param>
        /// <returns></returns>
        public bool NewSheet(string sheetName)
        {
            try
            {
                Worksheet sheet = (Worksheet)(wb.Worksheets.Add(System.Type.Missing, System.Type.Missing, System.Type.Missing,
                    System.Type.Missing));
                // If the name is rejected, for example as a duplicate, this assignment throws and
                // false is returned, but the sheet created above stays in the workbook under its
                // default name.
                sheet.Name = sheetName;
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 按指定工作表名称和放置位置新建工作表
        /// </summary>
        /// <param name="sheetName">要新建的工作表名称</param>
        /// <param name="Location">>要新建的工作表放置位置</param>
        /// <returns></returns>
        public bool NewSheet(string sheetName, int Location)
        {
            // The new sheet is found again by name to learn where Add put it. The result of
            // MoveSheet is not checked, so true only means the sheet was created and named.
            if (!NewSheet(sheetName)) return false;
            Worksheet sheet = (Worksheet)wb.Worksheets[sheetName];
            this.MoveSheet(sheet.Index, Location);
            return true;
        }
        #endregion

        #region 工作表的基本操作
        /// <summary>
        /// 按给定的工作表索引修改给定工作表的名称
        /// </summary>
        /// <param name="sheetNum"></param>
        /// <param name="newSheetName"></param>
        /// <returns></returns>
        public bool ChangeSheetName(int sheetNum, string newSheetName)
        {
            try
            {
                // An out-of-range index or a rejected name both end in the catch and return false.
                Worksheet sheet = (Worksheet)wb.Worksheets[sheetNum];
                sheet.Name = newSheetName;
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 按给定的工作表名称修改给定工作表的名称
        /// </summary>
        /// <param name="sheetName"></param>
        /// <param name="newSheetName"></param>
        /// <returns></returns>
        public bool ChangeSheetName(string sheetName, string newSheetName)
        {
            // An unknown name yields -1, which the index overload cannot resolve, so the result is
            // false.
            return ChangeSheetName(exb.Sheet.GetSheetNum(sheetName), newSheetName);
        }

        /// <summary>
        /// 复制工作表
        /// </summary>
        /// <param name="sheetNum">要复制的工作表的索引</param>
        /// <param name="newNum">复制到的目标索引</param>
        /// <returns></returns>
        public bool CopySheet(int sheetNum, int newNum)
        {
            // A copy placed with Before takes the target's index, so copying sheet 3 to 2 leaves
            // the copy at index 2. When newNum is greater than sheetNum, the copy is placed before
            // the sheet at newNum, or after the last worksheet when newNum is the last or beyond.
            try
            {
                Worksheet sheet = (Worksheet)wb.Worksheets[sheetNum];
                // A negative target is refused before anything is copied.
                if (newNum < 0)
                {
                    return false;
                }
                else if (newNum == 0)
                {
                    sheet.Copy(wb.Worksheets[newNum], System.Type.Missing);
                }
                else
                {
                    if (newNum > sheetNum && newNum < wb.Worksheets.Count)
                    {
                        sheet.Copy(wb.Worksheets[newNum], System.Type.Missing);
                    }
                    else if (newNum > sheetNum)
                    {
                        // Example: with 4 worksheets, copying sheet 1 to 4 places the copy after
                        // sheet 4, so it becomes sheet 5.
                        sheet.Copy(System.Type.Missing, wb.Worksheets[wb.Worksheets.Count]);
                    }
                    else if (newNum <= sheetNum)
                    {
                        // A target at or before the source puts the copy in front of the sheet at
                        // newNum; copying sheet 2 to 2 leaves the copy at 2 and the original at 3.
                        sheet.Copy(wb.Worksheets[newNum], System.Type.Missing);
                    }
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 复制工作表
        /// </summary>
        /// <param name="sheetName">要复制的工作表的名称</param>
        /// <param name="newNum">复制到的目标索引</param>
        /// <returns></returns>
        public bool CopySheet(string sheetName, int newNum)
        {
            // An unknown name gives -1, and Worksheets[-1] throws inside the index overload, so
            // false is returned.
            return CopySheet(exb.Sheet.GetSheetNum(sheetName), newNum);
        }

        /// <summary>
        /// 按工作表索引删掉工作表
        /// </summary>
        /// <param name="sheetNum">工作表索引</param>
        /// <returns></returns>
        public bool DelSheet(int sheetNum)
        {
            try
            {
                // Alerts are switched off so that Excel's delete confirmation does not stop
                // Delete. The setting is not restored here, so it stays off for the application
                // afterwards.
                this.app.DisplayAlerts = false;
                Worksheet sheet = (Worksheet)wb.Worksheets[sheetNum];
                sheet.Delete();
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 按工作表名称删掉工作表
        /// </summary>
        /// <param name="sheetName">工作表名称</param>
        /// <returns></returns>
        public bool DelSheet(string sheetName)
        {
            // An unknown name gives -1, which makes the index overload fail with false.
            return DelSheet(this.exb.Sheet.GetSheetNum(sheetName));
        }
        #endregion

        #region 工作表位置处理相关
        /// <summary>
        /// 移动工作表到指定位置
        /// </summary>
        /// <param name="sheetNum">要移动的工作表索引</param>
        /// <param name="newNum">移动到的目标位置</param>
        /// <returns></returns>
        public bool MoveSheet(int sheetNum, int newNum)
        {
            try
            {
                Worksheet sheet = (Worksheet)wb.Worksheets[sheetNum];
                // Moving forward places the sheet after the one at newNum, so it ends at newNum
                // once the sheets between shift left. With sheets A, B, C, D, moving 1 to 3 puts A
                // after C, giving B, C, A, D.
                if (newNum > sheetNum && newNum >= wb.Worksheets.Count)
                {

                    sheet.Move(System.Type.Missing, wb.Worksheets[newNum]);

                }
                else if (newNum > sheetNum)
                {
                    sheet.Move(System.Type.Missing, wb.Worksheets[newNum]);

                }
                else if (newNum <= sheetNum && newNum > 0)
                {
                    // Moving backward places the sheet before the one at newNum, so moving sheet 4
                    // to 2 leaves it at 2. When newNum equals sheetNum, the sheet is placed before
                    // itself.
                    sheet.Move(wb.Worksheets[newNum], System.Type.Missing);

                }
                else if (newNum <= 0)
                {
                    // A target of zero or below is refused. The false comes after the source sheet
                    // has been looked up, so a bad sheetNum has already thrown and been caught.
                    return false;
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 移动工作表到指定位置
        /// </summary>
        /// <param name="sheetName">要移动的工作表名称</param>
        /// <param name="newNum">移动到的目标位置</param>
        /// <returns></returns>
        public bool MoveSheet(string sheetName, int newNum)
        {
            // An unknown name gives -1, which fails the lookup in the index overload and yields
            // false.
            return MoveSheet(this.exb.Sheet.GetSheetNum(sheetName), newNum);
        }
        #endregion

        #region 切换工作表
        /// <summary>
        /// 选择和激活指定的工作表
        /// </summary>
        /// <param name="sheetNum">指定的工作表索引</param>
        /// <returns></returns>
        public bool SetActivationSheet(int sheetNum)
        {
            try
            {
                Worksheet sheet = (Worksheet)wb.Worksheets[sheetNum];
                // After activation, ActivationSheetName and ActivationSheetNum report this sheet.
                sheet.Activate();
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 选择和激活指定的工作表
        /// </summary>
        /// <param name="sheetName">指定的工作表名称</param>
        /// <returns></returns>
        public bool SetActivationSheet(string sheetName)
        {
            // An unknown name gives -1, so no sheet is activated and false is returned.
            return SetActivationSheet(this.exb.Sheet.GetSheetNum(sheetName));
        }
        #endregion

    }
}
