/*
 * Holds one set of print options as public fields, serialised through XmlIO; Read loads an
 * instance and keeps its path so Save writes back there.
 */
using System;
using CoreSYS;

namespace SuperExcel.ExcelCore
{
    [Serializable]
    public class PrintConf
    {
        public string defPrintName;
        public bool isWorkName;
        public string workName;

        public bool 逐份打印;
        public string WorkNameInf;

        public PageType pageType;
        public string sPage,ePage;
        public int fenNum;

        /// <summary>
        /// Defaults pick all sheets, one copy, collation on, start page "1" and the ePage sentinel
        /// that ShowPrintConfig reads as an open end.
        /// </summary>
        public PrintConf()
        {
            defPrintName = "";
            workName = "[全部工作表]";
            WorkNameInf = "";
            fenNum = 1;
            逐份打印 = true;
            ePage = "前置";
            sPage = "1";
        }
     
        /// <summary>
        /// Set only by Read.
        /// </summary>
        string file;
        public static PrintConf Read(string path)
        {
            PrintConf config = XmlIO<PrintConf>.XmlToObj(path);
            config.file = path;
            return config;
        }

        public void Save()
        {
            XmlIO<PrintConf>.ObjToXml(this, file);
        }
    }
}
