/*
 * Static Win32 helpers that change a WinForms window's style bits and system menu through its
 * handle; the private constructor prevents instances.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using CoreSYS;


namespace CoreUI
{
	public class TaskMenu
	{
		private TaskMenu()
		{
		}

		[DllImport("user32.dll", CharSet = CharSet.Auto)]
		private static extern int GetWindowLong(HandleRef hWnd, int nIndex);


		[DllImport("user32.dll", CharSet = CharSet.Auto)]
		private static extern IntPtr SetWindowLong(HandleRef hWnd, int nIndex, int dwNewLong);

		public static void ShowSYSMENU(Form form)
		{
			// Reads the current value at index -16 first, so the OR below keeps every existing bit
			// and only adds the three flags.
			var windowLong = GetWindowLong(new HandleRef(form, form.Handle), -16);
			// This adds WS_SYSMENU (0x80000), WS_MINIMIZEBOX (0x20000) and WS_MAXIMIZEBOX
			// (0x10000), so the taskbar menu offers these commands even on a borderless form.
			SetWindowLong(new HandleRef(form, form.Handle), -16, windowLong | 0x80000 | 0x20000 | 0x10000);
		}

		public static void InitSYSMENU(Form form)
		{
			int systemMenu = Win32.GetSystemMenu(form.Handle.ToInt32(), 0);
			// With ControlBox on, only the entries for a disabled minimize or maximize box are
			// removed before returning; with it off, all three entries are deleted.
			if (form.ControlBox)
			{
				if (!form.MinimizeBox)
				{
					Win32.DeleteMenu(systemMenu, 61472, 0);
				}
				if (!form.MaximizeBox)
				{
					Win32.DeleteMenu(systemMenu, 61488, 0);
				}
				return;
			}
			Win32.DeleteMenu(systemMenu, 61536, 0);
			Win32.DeleteMenu(systemMenu, 61472, 0);
			Win32.DeleteMenu(systemMenu, 61488, 0);
		}
	}
}
