/*
 * Gives static helpers for message boxes, a yes/no dialog, balloon tips and reading the working
 * area of the screen under the mouse. The balloon overloads that take a title merge it with the
 * text through FormatTitleAndText, then pass one string to CoreSYS.Steep, by handle, control or
 * screen point. The delayed variant stores its strings in a TipData and hands its ShowTip to
 * Timing.
 */
using System;
using System.Media;
using System.Windows.Forms;

namespace RalvoDor
{
	public static class UiHelper
	{
		public static void xxk消息框(string 文本)
		{
			System.Windows.Forms.MessageBox.Show(文本);
		}

		public static void xxk消息框(string 标题, string 文本)
		{
			System.Windows.Forms.MessageBox.Show(文本, 标题);
		}

		public static void qpk气泡框(this System.Windows.Forms.Control con, string title, string text)
		{
			UiHelper.qpk气泡框(title, text, con.Handle);
		}

		public static void qpk气泡框(this System.Windows.Forms.Control con, string text)
		{
			UiHelper.qpk气泡框(text, con.Handle);
		}

		public static void qpk气泡框(string 消息文本)
		{
			CoreSYS.Steep.SteepShow(消息文本);
		}

		public static void qpk气泡框(string 标题, string 信息)
		{
			UiHelper.qpk气泡框(UiHelper.FormatTitleAndText(标题, 信息));
		}

		public static void qpk气泡框(string 信息, System.Windows.Forms.Control 控件)
		{
			CoreSYS.Steep.SteepShowhd(控件, 信息);
		}

		public static void qpk气泡框(string 信息, IntPtr 句柄)
		{
			CoreSYS.Steep.SteepShowhd(句柄, 信息);
		}

		public static void qpk气泡框(string 信息, int x, int y)
		{
			CoreSYS.Steep.SteepShowXY(信息, x, y);
		}

		public static void qpk气泡框(string 标题, string 信息, System.Windows.Forms.Control 控件)
		{
			CoreSYS.Steep.SteepShowhd(控件, UiHelper.FormatTitleAndText(标题, 信息));
		}

		public static void qpk气泡框(string 标题, string 信息, IntPtr 句柄)
		{
			UiHelper.qpk气泡框(UiHelper.FormatTitleAndText(标题, 信息), 句柄);
		}

		public static void qpk气泡框(string 标题, string 信息, int x, int y)
		{
			UiHelper.qpk气泡框(UiHelper.FormatTitleAndText(标题, 信息), x, y);
		}

		public static void ysqpk延时气泡框(string 标题, string 信息)
		{
			UiHelper.TipData a = new UiHelper.TipData();
			a.标题 = 标题;
			a.信息 = 信息;
			// The screen centre is read when ShowTip runs, 800 later, so the tip follows wherever
			// the mouse is at that moment.
			Timing.延时执行(800, new Timing.延迟执行委托(a.ShowTip));
		}

		private static string FormatTitleAndText(string a, string b)
		{
			// A blank line separates the title from the body, and each part is wrapped on its own.
			return string.Format("{0}\r\n\r\n{1}", UiHelper.WrapText(a, 26), UiHelper.WrapText(b, 26));
		}

		/// <summary>
		/// Width is counted in units: a character that isHZ accepts adds 1, any other adds 0.5. For
		/// example, 52 characters that isHZ rejects reach 26 at the 52nd, and a break goes after
		/// it.
		/// </summary>
		private static string WrapText(string a, int b = 26)
		{
			string text = "";
			double lineWidth = 0.0;
			for (int i = 0; i < a.Length; i++)
			{
				if (CoreSYS.BoxSelector.isHZ(a[i]))
				{
					lineWidth += 1.0;
				}
				else
				{
					lineWidth += 0.5;
				}
				text += a[i].ToString();
				// The break is added after the character that reaches the limit, so a line never
				// ends mid-character.
				if (lineWidth >= 26.0)
				{
					text += "\r\n";
					lineWidth = 0.0;
				}
				// An existing newline starts a new line, so the count starts again from zero.
				if (a[i] == '\n')
				{
					lineWidth = 0.0;
				}
			}
			return text;
		}

		public static bool sfk是否框(string 文本)
		{
			// With no title given, the title comes from the string table.
			return UiHelper.sfk是否框(Resources2.StringTable.GetString(25852), 文本);
		}

		public static bool sfk是否框(string 标题, string 文本)
		{
			return System.Windows.Forms.MessageBox.Show(文本, 标题, MessageBoxButtons.YesNo) == DialogResult.Yes;
		}

		public static int pmkd屏幕宽度
		{
			get
			{
				return System.Windows.Forms.Screen.FromPoint(System.Windows.Forms.Control.MousePosition).WorkingArea.Width;
			}
		}

		public static int pmgd屏幕高度
		{
			get
			{
				return System.Windows.Forms.Screen.FromPoint(System.Windows.Forms.Control.MousePosition).WorkingArea.Height;
			}
		}

		public static int pmzb屏幕左边
		{
			get
			{
				return System.Windows.Forms.Screen.FromPoint(System.Windows.Forms.Control.MousePosition).WorkingArea.Left;
			}
		}

		public static int pmsb屏幕上边
		{
			get
			{
				return System.Windows.Forms.Screen.FromPoint(Control.MousePosition).WorkingArea.Top;
			}
		}

		/// <summary>
		/// Each read takes the mouse position again. For example, a working area with Left 1920 and
		/// Width 1280 gives 1920 + 640 = 2560.
		/// </summary>
		public static int pmzj屏幕中间X
		{
			get
			{
				Screen screen = System.Windows.Forms.Screen.FromPoint(System.Windows.Forms.Control.MousePosition);
				return screen.WorkingArea.Left + screen.WorkingArea.Width / 2;
			}
		}

		public static int pmzj屏幕中间Y
		{
			get
			{
				Screen screen = System.Windows.Forms.Screen.FromPoint(Control.MousePosition);
				return screen.WorkingArea.Top + screen.WorkingArea.Height / 2;
			}
		}

		public static int sb鼠标位置X
		{
			get
			{
				return System.Windows.Forms.Control.MousePosition.X;
			}
		}

		public static int sb鼠标位置Y
		{
			get
			{
				return System.Windows.Forms.Control.MousePosition.Y;
			}
		}

		/// <summary>
		/// Holds the title and text until the delayed call runs.
		/// </summary>
		private sealed class TipData
		{
			public string 标题;

			public string 信息;

			internal void ShowTip()
			{
				UiHelper.qpk气泡框(this.标题, this.信息, UiHelper.pmzj屏幕中间X, UiHelper.pmzj屏幕中间Y);
			}
		}
	}
}
