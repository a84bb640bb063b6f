/*
 * Collects extracted text as rows and writes it out as an Excel file. The text goes into 提取对象
 * instances, each with finished rows and one row still being built. GetExcel opens a template
 * workbook and writes each object's rows at a position set by the object's index, then saves to
 * the given path. 提取 exposes eight such objects to scripts as 提取槽1 to 提取槽8, next to the 表格, 系统 and
 * 表 objects built from the spreadsheet.
 */
using System;
using System.Collections.Generic;

namespace Sky.Script
{
    public class 提取对象 : MarshalByRefObject
    {
        /// <summary>
        /// A null lease keeps a remoted instance alive instead of letting it expire.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }
        /// <summary>
        /// ok holds finished rows and tem holds the row still being built; 换行 moves tem into ok.
        /// </summary>
        List<List<string>> ok = new List<List<string>>();
        List<string> tem = new List<string>();
        /// <summary>
        /// Appends to the current row without finishing it, so calls can build one row piece by
        /// piece.
        /// </summary>
        public void 添加(params string[] 内容)
        {
            for (int i = 0; i < 内容.Length; i++)
            {

                tem.Add(内容[i]);
            }

        }
        public void 添加(params 单元格[] 单元格)
        {
            for (int i = 0; i < 单元格.Length; i++)
            {

                tem.Add(单元格[i].内容);
            }

        }
        /// <summary>
        /// Adds the items after any pending ones, then finishes the row.
        /// </summary>
        public void 添加(List<string> 内容)
        {
            tem.AddRange(内容);
            换行();

        }
        /// <summary>
        /// Each inner list becomes its own row, but any pending items join the first one: with tem
        /// ["a"], input [["b"],["c"]] gives rows ["a","b"] and ["c"].
        /// </summary>
        public void 添加(List<List<string>> 内容)
        {
            for (int i = 0; i < 内容.Count; i++)
            {
                tem.AddRange(内容[i]);
                换行();
            }


        }
        /// <summary>
        /// ok stores the list itself, then tem gets a fresh list so the stored row is not changed
        /// later; calling this with nothing pending adds an empty row.
        /// </summary>
        public void 换行()
        {
            ok.Add(tem);
            tem = new List<string>();
        }

        /// <summary>
        /// Each object in oks gets index k+1 as the first SheetCellPar argument; the item index i
        /// and row index j give the other two positions, all 1-based.
        /// </summary>
        public static void GetExcel(List<提取对象> oks, string savePath)
        {

            NxOp xls = new NxOp();
            xls.Open(CoreSYS.OSEnvironment.RunPath_Dir() + @"表格\Excel表4格式.xls");
            for (int k = 0; k < oks.Count; k++)
            {
                提取对象 op = oks[k];
                // aaa ends as the last row index written, or -1 when there are no finished rows.
                int aaa = -1;
                for (int j = 0; j < op.ok.Count; j++)
                {
                    List<string> okW = op.ok[j];
                    aaa = j;
                    for (int i = 0; i < okW.Count; i++)
                    {

                        CellObj c = xls.cell.GetCell(new SheetCellPar(k + 1, i + 1, j + 1, 1, 1), true, true);
                        c.Value = okW[i];

                    }
                }
                // Pending items that were never finished go in the row after the last one: with 3
                // finished rows aaa becomes 3, so position 4; with none, -1 becomes 0, so position
                // 1.
                if (op.tem.Count != 0)
                {
                    aaa++;
                    for (int i = 0; i < op.tem.Count; i++)
                    {

                        CellObj c = xls.cell.GetCell(new SheetCellPar(k + 1, i + 1, aaa + 1, 1, 1), true, true);
                        c.Value = op.tem[i];

                    }

                }

            }
            xls.Save(savePath);
        }


    }
    public class 提取
    {
        public 表格 表格;

        private NxOp xls;

        public 系统 系统;

        private 提取对象 提取1_, 提取2_, 提取3_, 提取4_, 提取5_, 提取6_, 提取7_, 提取8_;
        public 提取对象 提取槽1 { get { return 提取1_; } }
        public 提取对象 提取槽2 { get { return 提取2_; } }
        public 提取对象 提取槽3 { get { return 提取3_; } }
        public 提取对象 提取槽4 { get { return 提取4_; } }
        public 提取对象 提取槽5 { get { return 提取5_; } }
        public 提取对象 提取槽6 { get { return 提取6_; } }
        public 提取对象 提取槽7 { get { return 提取7_; } }
        public 提取对象 提取槽8 { get { return 提取8_; } }
        public object 表1, 表2, 表3, 表4, 表5, 表6, 表7, 表8, 表9;

        private void init表()
        {
            表1 = new 表(表格, 1);
            表2 = new 表(表格, 2);
            表3 = new 表(表格, 3);
            表4 = new 表(表格, 4);
            表5 = new 表(表格, 5);
            表6 = new 表(表格, 6);
            表7 = new 表(表格, 7);
            表8 = new 表(表格, 8);
            表9 = new 表(表格, 9);

        }
        /// <summary>
        /// oks needs at least eight entries, or the indexing throws; extra entries are ignored.
        /// </summary>
        public 提取(NxOp xls, List<提取对象> oks)
        {
            this.xls = xls;
            this.表格 = new 表格(xls);
            this.系统 = new 系统();
            this.系统.公共变量 = xls.公共变量;
            提取1_ = oks[0];
            提取2_ = oks[1];
            提取3_ = oks[2];
            提取4_ = oks[3];
            提取5_ = oks[4];
            提取6_ = oks[5];
            提取7_ = oks[6];
            提取8_ = oks[7];
            init表();
        }


    }
}
