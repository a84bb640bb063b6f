/*
 * Gives scripts a blocking wait, a message-pump pause and delayed callbacks. Every delayed call
 * goes to one shared queue, which the static constructor creates before any member of the class
 * runs.
 */
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.Security.Cryptography;
using System.Web;
using System.Net.Mail;
using System.IO.Compression;
using System.Security.Permissions;
using ICSharpCode.SharpZipLib.Zip;
namespace RalvoDor
{
	public static class Timing
	{
		#region 自定义成员变量与函数
		//下面是自定义成员变量
		static DelayedActions.DelayedActionQueue delayedActionQueue;

		#endregion
		#region 系统函数
		#region 系统全局函数
		//系统帮助函数类

		//这里是为了支持可以使用一个等待的函数
		public static void 等待(int 等待时间)
		{
			// Blocks the calling thread for the given milliseconds, so on the UI thread no window
			// messages are handled until it returns.
			System.Threading.Thread.Sleep(等待时间);
		}




		public static void 休息()
		{
			Application.DoEvents();
		}



		public delegate void 延迟执行委托();

		/// <summary>
		/// 在指定的延迟时间之后执行给定的函数或代码
		/// </summary>
		/// <param name="延迟时间">毫秒(ms)单位的时间长度</param>
		/// <param name="欲执行的函数或代码">只能是不传参的托名函数[Timing.延迟执行委托]或者无参数IL生成代码[(Timing.延迟执行委托)(()=>{}代码段一)]的调用</param>
		public static void 延时执行(int 延迟时间, 延迟执行委托 欲执行的函数或代码)
		{
			// Only hands the callback and delay to the shared queue; it returns without waiting
			// for the callback to run.
			delayedActionQueue.ScheduleAction(欲执行的函数或代码, 延迟时间);
		}
		#endregion

		static Timing ()
		{
   delayedActionQueue=  new DelayedActions.DelayedActionQueue();
		}
		#endregion


	}
}
