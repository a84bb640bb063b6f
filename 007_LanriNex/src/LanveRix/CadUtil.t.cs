/*
 * Times a delegate and reports the result through Exp.sel, and shows exceptions in a notice dialog
 * unless IsShowError is turned off.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;

namespace LanveRix
{
	public static partial class CadUtil
	{
		public static double ForTime(LoadFun fun, string starText = "", string endText = "")
		{
			// An empty label suppresses that message; the timing runs either way.
			if (starText != "")
			{
				Exp.sel.OutMsg(starText + "用时:");
			}

			Stopwatch myTime = new Stopwatch();
			myTime.Start();
			if (fun != null) fun();
			myTime.Stop();

			// Whole milliseconds are converted to seconds, so 1234 ms gives 1.234.
			double ootime = myTime.ElapsedMilliseconds / 1000.0;
			if (endText != "")
			{
				Exp.sel.OutMsg(endText + "用时" + ootime.ToString() + "秒");
			}

			myTime.Stop();
			return ootime;
		}
		public static bool ShowErrorBox(Exception ex)
		{
			// When dialogs are off, this returns true without showing anything.
			if (IsShowError)
			{
				Dialogs.Notice.NoticeForm a = new Dialogs.Notice.NoticeForm(ex.Message);

				a.ShowDialog(); return a.Confirmed;
			}
			return true;
		}
	}
}
