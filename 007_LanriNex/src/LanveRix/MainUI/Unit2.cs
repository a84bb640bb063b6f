/*
 * Two static classes each lazily build one AutoCAD PaletteSet holding a TabConView, one defaulting
 * to the right dock and one to the left, with no state shared between them. AddTab creates the
 * palette on first use, docks it to its default side only when it is empty and floating, adds the
 * control and shows the palette. Tab closes from the view go to OnTabClose, which asks this
 * class's own TabCloseEvent subscribers about the matching control; a false reply is returned at
 * once.
 */
using System.Windows.Forms;
using Autodesk.AutoCAD.Windows;
using CoreUI.TabMenu;

namespace LanveRix.MainUI
{
		public static partial class TabOpRight
		{

			// 委托事件参数类
			public delegate bool TabCloseDel(int closeType, TabPar tabPar);

			/// <summary>
			/// Stays null until the first AddTab call creates it.
			/// </summary>
			public static TabConView tabView;
			public static PaletteSet Palette;
			private static DockSides defaultDock = DockSides.Right;

			/// <summary>建右侧面板：浮动的面板集，内含一个标签页视图</summary>
			static void CreateTabView()
			{
				tabView = new TabConView();
				tabView.TabCloseEvent += OnTabClose;
				Palette = new PaletteSet("LanriNex 右侧面板", new System.Guid("6B1F3C52-8E0A-4C7B-9D2E-0A1B2C3D4E02"));
				Palette.DockEnabled = DockSides.Left | DockSides.Right | DockSides.Top | DockSides.Bottom;
				// Starting as floating lets AddTab use the None state to decide whether to apply
				// the default dock.
				Palette.Dock = DockSides.None;
				Palette.Add("LanriNex 右侧面板", tabView);
			}

			public static void AddTab(string title, Control con)
			{
				if (Palette == null)
				{
					CreateTabView();
				}
				// A side the user has already docked to is kept, because the default applies only
				// while Dock is still None.
				if (tabView.tabConX1.TabList.Count == 0 && Palette.Dock == DockSides.None)
				{
					Palette.Dock = defaultDock;
				}
				tabView.AddTab(title, con, null,true);
				Palette.Visible = true;
			}


			/// <summary>
			/// 声明一个事件。
			/// </summary>
			public static event TabCloseDel TabCloseEvent;

			private static bool OnTabClose(int closeType, TabPar tabPar)
			{
				bool result = true;
				if (TabCloseEvent != null)
				{
					// Subscribers are asked only if the closing control is in the list; if nothing
					// matches, result stays true.
					foreach (TabPar item in tabView.tabConX1.TabList)
					{
						if (tabPar.con != item.con)
						{
							continue;
						}
						// With several subscribers, this call returns only the last handler's
						// result.
						result = TabCloseEvent(closeType, tabPar);
						if (!result)
						{
							// Returning here skips the hiding step below, so the palette stays
							// visible.
							return false;
						}
						break;
					}
				}
				// Hides the palette when the list holds one tab at the time of the close event.
				if (tabView.tabConX1.TabList.Count == 1)
				{
					Palette.Visible = false;
				}
				return result;
			}
		}

		public static partial class TabOpLeft
		{

			// 委托事件参数类
			public delegate bool TabCloseDel(int closeType, TabPar tabPar);

			public static TabConView tabView;
			public static PaletteSet Palette;
			private static DockSides defaultDock = DockSides.Left;

			/// <summary>建左侧面板：浮动的面板集，内含一个标签页视图</summary>
			static void CreateTabView(string name)
			{
				tabView = new TabConView();
				tabView.TabCloseEvent += OnTabClose;
				Palette = new PaletteSet(name, new System.Guid("6B1F3C52-8E0A-4C7B-9D2E-0A1B2C3D4E03"));
				Palette.DockEnabled = DockSides.Left | DockSides.Right | DockSides.Top | DockSides.Bottom;
				Palette.Dock = DockSides.None;
				Palette.Add(name, tabView);
			}

			public static void AddTab(string title, Control con)
			{
				if (Palette == null)
				{
					// The title comes from the string table, not a literal as on the right side.
					CreateTabView(Resources2.StringTable.GetString2(11162));
				}
				if (tabView.tabConX1.TabList.Count == 0 && Palette.Dock == DockSides.None)
				{
					Palette.Dock = defaultDock;
				}
				tabView.AddTab(title, con, null,true);
				Palette.Visible = true;
			}


			/// <summary>
			/// 声明一个事件。
			/// </summary>
			public static event TabCloseDel TabCloseEvent;

			private static bool OnTabClose(int closeType, TabPar tabPar)
			{
				bool result = true;
				if (TabCloseEvent != null)
				{
					// Uses the same matching and veto rules as the right-side class.
					foreach (TabPar item in tabView.tabConX1.TabList)
					{
						if (tabPar.con != item.con)
						{
							continue;
						}
						result = TabCloseEvent(closeType, tabPar);
						if (!result)
						{
							return false;
						}
						break;
					}
				}
				if (tabView.tabConX1.TabList.Count == 1)
				{
					Palette.Visible = false;
				}
				return result;
			}
		}
}
