namespace SuperExcel.ExcelCore
{
    /// <summary>
    /// Wraps the worksheets of the workbook held in wb. Positions are 1-based, as in Worksheets.
    /// Lookups return null, "" or -1 and actions return false rather than throwing.
    /// </summary>
    public class Sheet : ExcelExpBase
    {
        public Sheet(ExcelOpNav exb) : base(exb) { }

        /// <summary>
        /// 获取工作簿中的工作表个数
        /// </summary>
        /// <returns></returns>
        public int GetSheetCount()
        {
            return wb.Worksheets.Count;
        }
        /// <summary>
        /// 获取所有工作表名
        /// </summary>
        /// <returns></returns>
        public System.Collections.Generic.List<string> GetAllSheetNames()
        {
            System.Collections.Generic.List<string> names = new System.Collections.Generic.List<string>();
            // GetSheetCount is read again on every pass. Worksheets is 1-based, so position i + 1
            // is read; for three sheets the positions are 1, 2 and 3.
            for (int i = 0; i < GetSheetCount(); i++)
            {
                names.Add(GetSheetName(i + 1));
            }
            return names;
        }

        /// <summary>
        /// 获取工作表对象
        /// </summary>
        /// <param name="p">工作表列表位置，第一工作表位置为1</param>
        /// <returns></returns>
        public Microsoft.Office.Interop.Excel.Worksheet GetSheetObj(int p)
        {
            // Shifted to 0-based only for the range check. Any p outside 1..Count gives null, so
            // the Worksheets indexer is never asked for a missing sheet.
            p--;
            if (p < 0)
            {
                return null;
            }
            if (p >= wb.Worksheets.Count)
            {
                return null;
            }
            return (Microsoft.Office.Interop.Excel.Worksheet)wb.Worksheets[p + 1];
        }

        /// <summary>
        /// 获取工作表对象
        /// </summary>
        /// <param name="name">工作表名称</param>
        /// <returns></returns>
        public Microsoft.Office.Interop.Excel.Worksheet GetSheetObj(string name)
        {
            try
            {
                // The indexer throws when no sheet has this name, and that becomes null.
                return (Microsoft.Office.Interop.Excel.Worksheet)wb.Worksheets[name];
            }
            catch (System.Exception)
            {

                return null;
            }


        }
        /// <summary>
        /// 获取工作表名称
        /// </summary>
        /// <param name="sheetNum"></param>
        /// <returns></returns>
        public string GetSheetName(int sheetNum)
        {
            try
            {
                return ((Microsoft.Office.Interop.Excel.Worksheet)wb.Worksheets[sheetNum]).Name;
            }
            catch
            {
                // An out-of-range position gives "" rather than an exception.
                return "";
            }
        }
        /// <summary>
        /// 获取工作表编号
        /// </summary>
        /// <param name="sheetName">工作表名称</param>
        /// <returns></returns>
        public int GetSheetNum(string sheetName)
        {

            try
            {
                // -1 means no sheet has this name. The name-based overloads pass it on unchecked,
                // so the int overload's indexer fails and they return false.
                return ((Microsoft.Office.Interop.Excel.Worksheet)wb.Worksheets[sheetName]).Index;
            }
            catch
            {
                return -1;
            }
        }

        /// <summary>
        /// 新建工作表
        /// </summary>
        /// <param name="sheetName">所要新建的工作表的名称</param>
        /// <returns></returns>
        public bool NewSheet(string sheetName)
        {
            try
            {
                Microsoft.Office.Interop.Excel.Worksheet worksheet;
                // With all four arguments missing, one worksheet is inserted before the active
                // sheet.
                worksheet = (Microsoft.Office.Interop.Excel.Worksheet)wb.Worksheets.Add(System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing);
                // If the name is rejected, the new sheet is already in the workbook under its
                // default name, but false is returned.
                worksheet.Name = sheetName; //sheetName:为新建工作薄的名称
                return true;
            }
            catch
            {
                return false;
            }


        }
        public bool NewSheet()
        {
            try
            {

                // The sheet keeps the default name the application gives it.
                wb.Worksheets.Add(System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing);
                return true;
            }
            catch
            {
                return false;
            }
        }
        /* *
          * Parameters:
        * [in] Count
        * The number of sheets to be added. The default value is the number of sheets selected.
        * [in] Type
        * The type of sheet to be added. Can be one of the constants in XlSheetType. If you omit this argument, Microsoft Excel inserts a worksheet.
        * [in] Before
        * An object that specifies the sheet before which the new sheet is added.
        * [in] After
        * An object that specifies the sheet after which the new sheet is added. If both Before and After are omitted, the new sheet is inserted before the active sheet.
          * */
        /// <summary>
        /// 新建
        /// </summary>
        /// <param name="sheetName">工作表名称</param>
        /// <param name="Location">放置位置</param>
        /// <returns></returns>
        public bool NewSheet(string sheetName, int Location)
        {
            // The sheet is added next to the active sheet first and then moved by its current
            // Index. Because the lookup is by name, the rename must have succeeded for it to be
            // found.
            if (!NewSheet(sheetName))
                return false;
            Microsoft.Office.Interop.Excel.Worksheet sheet;
            sheet = (Microsoft.Office.Interop.Excel.Worksheet)wb.Worksheets[sheetName];

            return MoveSheet(sheet.Index, Location);
        }


        /// <summary>
        /// 修改工作表名称
        /// </summary>
        /// <param name="sheetNum"></param>
        /// <param name="newSheetName"></param>
        /// <returns></returns>
        public bool ChangeSheetName(int sheetNum, string newSheetName)
        {
            try
            {
                ((Microsoft.Office.Interop.Excel.Worksheet)wb.Worksheets[sheetNum]).Name = newSheetName;
                return true;
            }
            catch { return false; }
        }
        /// <summary>
        /// 修改工作表名称
        /// </summary>
        /// <param name="sheetName"></param>
        /// <param name="newSheetName"></param>
        /// <returns></returns>
        public bool ChangeSheetName(string sheetName, string newSheetName)
        {
            return ChangeSheetName(exb.Sheet.GetSheetNum(sheetName), newSheetName);
        }


        /// <summary>
        /// 复制工作表
        /// </summary>
        /// <param name="sheetNum">工作表序数</param>
        /// <param name="newNum">给定新工作表序数</param>
        /// <returns></returns>
        public bool CopySheet(int sheetNum, int newNum)
        {
            try
            {

                Microsoft.Office.Interop.Excel.Worksheet sheet;
                sheet = (Microsoft.Office.Interop.Excel.Worksheet)wb.Worksheets[sheetNum];

                // Copying to a lower or equal position places the copy before the sheet now at
                // newNum. For example, copying sheet 3 to position 1 puts the copy first.
                if (newNum <= sheetNum)
                    sheet.Copy(wb.Worksheets[newNum], System.Type.Missing);

                // Copying to a higher position places the copy before the sheet now at newNum,
                // or after the last sheet when newNum is the last position or beyond.
                if (newNum > sheetNum)
                {
                    if (newNum >= wb.Worksheets.Count)
                    {
                        sheet.Copy(System.Type.Missing, wb.Worksheets[wb.Worksheets.Count]);
                        return true;
                    }

                    sheet.Copy(wb.Worksheets[newNum], System.Type.Missing);
                }

                // True is reported only for a positive newNum.
                if (0 < newNum)
                    return true;

                return false;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 复制工作表
        /// </summary>
        /// <param name="sheetName">工作表名称</param>
        /// <param name="newNum">给定新工作表序数</param>
        /// <returns></returns>
        public bool CopySheet(string sheetName, int newNum)
        {
            return CopySheet(exb.Sheet.GetSheetNum(sheetName), newNum);
        }

        /// <summary>
        /// 删除工作表
        /// </summary>
        /// <param name="sheetNum">Excel文件中的工作表的序数</param>
        /// <returns></returns>
        public bool DelSheet(int sheetNum)
        {
            try
            {
                // This stops the confirmation prompt that Delete would raise, which would block
                // automation. The setting stays off on app after this call.
                app.DisplayAlerts = false;
                ((Microsoft.Office.Interop.Excel.Worksheet)wb.Worksheets[sheetNum]).Delete();
                return true;
            }
            catch
            {
                return false;
            }

        }
        /// <summary>
        /// 删除工作表
        /// </summary>
        /// <param name="sheetName"></param>
        /// <returns></returns>
        public bool DelSheet(string sheetName)
        {
            return DelSheet(exb.Sheet.GetSheetNum(sheetName));
        }

        /// <summary>
        /// 移动工作表
        /// </summary>
        /// <param name="sheetNum"></param>
        /// <param name="newNum"></param>
        /// <returns></returns>
        public bool MoveSheet(int sheetNum, int newNum)
        {
            try
            {
                ////移动工作簿内的工作表
                Microsoft.Office.Interop.Excel.Worksheet sheet = (Microsoft.Office.Interop.Excel.Worksheet)wb.Worksheets[sheetNum];
                // When moving forward, the sheet is placed after the sheet at newNum. Taking the
                // sheet out shifts the later ones down, so it lands at newNum. For example, moving
                // 2 to 4 in five sheets puts it after the old fourth sheet, and it ends at
                // position 4.
                if (newNum > sheetNum)
                {
                    // When newNum is the last position or beyond, the indexer handles the call. A
                    // newNum past Count throws and returns false.
                    if (newNum >= wb.Worksheets.Count)
                    {
                        sheet.Move(System.Type.Missing, wb.Worksheets[newNum]);
                        return true;
                    }

                    sheet.Move(System.Type.Missing, wb.Worksheets[newNum]);
                }
                else
                {
                    // When moving backward or staying in place, the sheet goes before the sheet at
                    // newNum and takes its position. For example, moving 4 to 1 makes it first.
                    sheet.Move(wb.Worksheets[newNum], System.Type.Missing);
                }

                // True is reported only for a positive newNum.
                if (newNum > 0)
                    return true;

                return false;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// 移动工作表
        /// </summary>
        /// <param name="sheetName"></param>
        /// <param name="newNum"></param>
        /// <returns></returns>
        public bool MoveSheet(string sheetName, int newNum)
        {
            return MoveSheet(exb.Sheet.GetSheetNum(sheetName), newNum);
        }

        /// <summary>
        /// 设置活动工作表
        /// </summary>
        /// <param name="sheetNum"></param>
        /// <returns></returns>
        public bool SetActivationSheet(int sheetNum)
        {
            try
            {
                ((Microsoft.Office.Interop.Excel.Worksheet)wb.Worksheets[sheetNum]).Activate();
                return true;
            }
            catch
            {
                return false;
            }

        }

        /// <summary>
        /// 设置活动工作表
        /// </summary>
        /// <param name="sheetName"></param>
        /// <returns></returns>
        public bool SetActivationSheet(string sheetName)
        {
            return SetActivationSheet(exb.Sheet.GetSheetNum(sheetName));
        }

        /// <summary>
        /// 返回当前活动工作表编号
        /// </summary>
        public int ActivationSheetNum
        {
            // The cast throws if the active sheet is not a Worksheet, such as a chart sheet. This
            // property has no catch.
            get { return ((Microsoft.Office.Interop.Excel.Worksheet)wb.ActiveSheet).Index; }
        }
        /// <summary>
        /// 返回当前活动工作表名称
        /// </summary>
        public string ActivationSheetName
        {
            // The same cast is used here, so the same rule applies as for ActivationSheetNum.
            get { return ((Microsoft.Office.Interop.Excel.Worksheet)wb.ActiveSheet).Name; }
        }
    }
}
