/*
 * Turns a PrintConf into PrintOut calls on the editor shared with OfficeOp. A numeric workName
 * activates that sheet and prints the selection; a name containing "整个Excel" prints the whole
 * document. "当前选定工作本" prints every sheet in turn. It first saves a copy per sheet into a buffer
 * folder, then reopens the original file and deletes the copies. An optional start page and end
 * page are passed to every print call, and the pages argument is always null.
 */
using SuperExcel.ExcelCore;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using EDOfficeLib;
using CoreSYS;

namespace TalraTo
{
    public class Print
    {
        AxEDOfficeLib.AxEDOffice MZ;
        OfficeOp officeOp = null; 
        #region 构造函数

        public Print(AxEDOfficeLib.AxEDOffice excelCtl, OfficeOp _officeOp)
        {
            MZ = excelCtl;
            officeOp = _officeOp;
        }

        #endregion END

        #region 公有方法

        /// <summary>
        /// 打印
        /// </summary>
        /// <param name="printRange">[必选参数]
        ///         要打印哪个部分
        /// </param>
        /// <param name="fromPage">相当于在选中打印中指定第一页</param>
        /// <param name="toPage">相当于在选中打印中指定最后一页</param>
        /// <param name="pages">是个字符串，相当于在打印范围内指定一组使用逗号分隔开的要打印的页，且可以写成连续页码如2-23</param>
        /// <param name="copies">打印份数</param>
        /// <returns></returns>
        public bool PrintOut(WdPrintOutRange printRange, object fromPage, object toPage, object pages, object copies)
        {
            return MZ.PrintOut(printRange, fromPage, toPage, pages, copies);
        }

        /// <summary>
        /// 按打印配置完成打印
        /// </summary>
        /// <param name="pc">打印配置</param>
        public void ShowPrintConfig(PrintConf pc)
        {
            object fp;       //开始页
            object tp;       //结束页
            string sheet = "";    //打印表
            bool printAll = false;
            int activeSheet = 0;          //工作本号   
            bool eachSheet = false;   //是否逐个工作表打印

            //如果是整个Excel打印
            if (pc.workName.Contains("整个Excel") || pc.workName == "当前选定工作本")
            {
                printAll = true;
                sheet = pc.workName;
                if (pc.workName == "当前选定工作本")
                {
                    eachSheet = true;
                }
            }
            else
            {
                sheet = pc.workName;
                //获取要打印的工作本号
                activeSheet = int.Parse(pc.workName);
                // Sheet numbers start at 1; for "2" with three sheets, index 1 is activated, while
                // a number above the count activates nothing and the current selection is printed.
                // A name that is not numeric makes int.Parse throw.
                if (activeSheet <= MZ.ExcelGetWorkSheetCount())
                {
                    MZ.ExcelActivateWorkSheet(activeSheet - 1);
                }
            }

            if (sheet == "")
            {
                return;
            }

            fp = Type.Missing;
            tp = Type.Missing;
            // Outside a page range both bounds stay Type.Missing; with sPage "3" and ePage "全部"
            // printing starts at page 3 with no end page.
            if (pc.pageType == PageType.页码范围)
            {
                fp = int.Parse(pc.sPage); //开始页
                if (pc.ePage != "全部")
                {
                    tp = int.Parse(pc.ePage); //结束页
                }
            }

            if (!printAll)
            {
                PrintOut(WdPrintOutRange.wdPrintSelection, fp, tp, null, pc.fenNum);
                return;
            }

            if (!eachSheet)
            {
                // The whole-document print also passes the page range and number of copies.
                PrintOut(WdPrintOutRange.wdPrintAllDocument, fp, tp, null, pc.fenNum);
                return;
            }

            //记录Excel名称
            string filename = MZ.GetDocumentFullName();
            //文件名
            string FillName = OSEnvironment.GetDirNameNoKZM(filename);
            //生成的缓冲文件名
            List<string> Burfilename = new List<string>();

            // The sheet count is read again on every pass.
            for (int i = 1; i <= MZ.ExcelGetWorkSheetCount(); i++)  //循环遍历各个表
            {
                // For sheet 2 this gives RunPath\缓冲文件\<FillName>_2 followed by the original file's
                // GetKZM value.
                string downLocal = OSEnvironment.RunPath + "\\缓冲文件\\" + FillName + "_" + i + OSEnvironment.GetKZM(filename);

                OSEnvironment.CreateDirectory(OSEnvironment.GetDir(downLocal));
                MZ.SaveAs(downLocal);

                // Sheet numbers here start at 1, and the activate call counts from 0.
                MZ.ExcelActivateWorkSheet(i - 1);

                PrintOut(WdPrintOutRange.wdPrintSelection, fp, tp, null, pc.fenNum);

                Burfilename.Add(downLocal);
            }

            // The last buffer copy is closed and the original reopened before the copies are
            // deleted.
            MZ.CloseDoc();
            //打开原文件
            MZ.OpenExcel(filename);
            foreach (string bufFile in Burfilename)
            {
                File.Delete(bufFile);
            }
        }
        #endregion
    }
}
