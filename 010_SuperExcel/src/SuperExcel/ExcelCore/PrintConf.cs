/*
 * Holds print settings that round-trip through XML via CoreSYS.XmlIO; Read remembers the source
 * path so that Save writes back to the same file.
 */
using System;

namespace SuperExcel.ExcelCore
{
	/// <summary>
	/// 打印范围
	/// </summary>
	public enum PageType
	{
		活动单元格,
		页码范围,
	}

	[Serializable]
	public class PrintConf
	{
		public string defPrintName;

		public bool isWorkName;

		public string workName;

		public string WorkNameInf;

		public PageType pageType;

		public string sPage;

		public string ePage;

		public int fenNum;

		public bool 逐份打印;

		private string XmlPath;

		public PrintConf()
		{
			this.defPrintName = "";
			this.isWorkName = false;
			this.workName = "";
			this.WorkNameInf = "";
			this.pageType = PageType.活动单元格;
			this.sPage = "1";
			this.ePage = "1";
			this.fenNum = 1;
			this.逐份打印 = true;
		}

		public static PrintConf Read(string path)
		{
			PrintConf printConf = CoreSYS.XmlIO<PrintConf>.XmlToObj(path);
			// Save writes to the path stored here, so an instance made with the constructor has no
			// path set.
			printConf.XmlPath = path;
			return printConf;
		}

		public void Save()
		{
			CoreSYS.XmlIO<PrintConf>.ObjToXml(this, XmlPath);
		}
	}
}
