/*
 * Hosts one tab window for the AutoCAD session, with a TabConView filling the form. OpenTab
 * creates the window the first time, owned by the AutoCAD main window, then adds a tab and shows
 * the window. When a tab closes, the registered select handlers run first, and the window hides
 * once the list is down to one tab. Handlers live in a static delegate that is updated without
 * locks. The object-typed helpers at the bottom cast their arguments and forward to plain WinForms
 * calls.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using CoreUI.TabMenu;
using System.Windows.Forms;

namespace TabWindow
{
	internal partial class MainForm : Form
	{
		/// <summary>
		/// Shared by OpenTab and OnTabClose; each new MainForm replaces it.
		/// </summary>
		public static TabConView TabContainer;

		public static MainForm Instance;

		private static TabSelectHandler tabSelectHandlers;

		public delegate void TabSelectHandler(int index, TabPar tab);

		private IContainer components;

		/// <summary>
		/// 选项卡窗口：一个铺满的 TabConView，关掉最后一个选项卡时窗口隐藏
		/// </summary>
		public MainForm()
		{
			InitializeComponent();
			TabContainer = new TabConView();
			SetDock(TabContainer, DockStyle.Fill);
			AddControl(Controls, TabContainer);
			// The close handler reads the static TabContainer and Instance, so both must be set
			// before any tab can close.
			AddTabCloseHandler(TabContainer, new TabConView.TabCloseFun(OnTabClose));
		}

		/// <summary>
		/// 窗口只建一个，属于 CAD 主窗口
		/// </summary>
		private static void CreateInstance()
		{
			Instance = new MainForm();
			ShowWithOwner(Instance, GetMainWindow());
		}

		public static void OpenTab(string title, Control control)
		{
			// Lazy creation means the first OpenTab call also decides the window's owner.
			if (Instance == null)
			{
				CreateInstance();
			}
			// Reads TabContainer's list, which the constructor has already assigned by this point.
			if (GetTabCount(TabContainer.tabConX1.TabList) == 0 && !IsVisible(Instance))
			{
				SetVisible(Instance, true);
			}
			TabContainer.AddTab(title, control, null, true);
			Instance.Visible = true;
		}

		public static void AddTabSelectHandler(TabSelectHandler handler)
		{
			// Compare-and-swap loop: a new combined delegate is built from the value last read. It
			// is stored only if the field still holds that value; otherwise the loop retries with
			// the newer value, so concurrent adds are not lost.
			TabSelectHandler current = tabSelectHandlers;
			TabSelectHandler expected;
			do
			{
				expected = current;
				TabSelectHandler combined = (TabSelectHandler)CombineDelegates(expected, handler);
				current = Interlocked.CompareExchange(ref tabSelectHandlers, combined, expected);
			}
			while (!ReferenceEquals(current, expected));
		}

		public static void RemoveTabSelectHandler(TabSelectHandler handler)
		{
			TabSelectHandler current = tabSelectHandlers;
			TabSelectHandler expected;
			do
			{
				expected = current;
				// Delegate.Remove returns the list unchanged when the handler is absent, and null
				// when it removes the last one.
				TabSelectHandler remaining = (TabSelectHandler)Delegate.Remove(expected, handler);
				current = Interlocked.CompareExchange(ref tabSelectHandlers, remaining, expected);
			}
			while (!ReferenceEquals(current, expected));
		}

		private static bool OnTabClose(int index, TabPar tab)
		{
			// Checking for null first avoids a call on an empty handler list.
			if (tabSelectHandlers != null)
			{
				tabSelectHandlers(index, tab);
			}
			// A count of one means only the tab now closing is left, so the window hides instead
			// of showing an empty container.
			if (TabContainer.tabConX1.TabList.Count == 1)
			{
				Instance.Visible = false;
			}
			return true;
		}

		protected override void Dispose(bool disposing)
		{
			// components can be null here because InitializeComponent never assigns it.
			if (disposing && components != null)
			{
				DisposeObject(components);
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			SuspendLayout();
			base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 12f);
			base.AutoScaleMode = AutoScaleMode.Font;
			SetClientSize(this, new System.Drawing.Size(711, 455));
			SetName(this, Resources2.StringTable.GetString2(47266));
			Text = Resources2.StringTable.GetString2(47266);
			ResumeLayout(performLayout: false);
		}

		internal static int GetTabCount(object tabList)
		{
			return ((List<TabPar>)tabList).Count;
		}

		internal static bool IsVisible(object control)
		{
			return ((Control)control).Visible;
		}

		internal static void SetVisible(object control, bool visible)
		{
			((Control)control).Visible = visible;
		}

		internal static void SetDock(object control, DockStyle dock)
		{
			((Control)control).Dock = dock;
		}

		internal static void AddControl(object controls, object control)
		{
			((Control.ControlCollection)controls).Add((Control)control);
		}

		internal static object GetMainWindow()
		{
			return Autodesk.AutoCAD.ApplicationServices.Application.MainWindow;
		}

		internal static void ShowWithOwner(object form, object owner)
		{
			((Form)form).Show((IWin32Window)owner);
		}

		internal static void AddTabCloseHandler(object tabView, object handler)
		{
			((TabConView)tabView).TabCloseEvent += (TabConView.TabCloseFun)handler;
		}

		internal static object CombineDelegates(object first, object second)
		{
			return Delegate.Combine((Delegate)first, (Delegate)second);
		}

		internal static void DisposeObject(object target)
		{
			((IDisposable)target).Dispose();
		}

		internal static void SetClientSize(object form, System.Drawing.Size size)
		{
			((Form)form).ClientSize = size;
		}

		internal static void SetName(object control, object name)
		{
			((Control)control).Name = (string)name;
		}
	}
}
