/*
 * Lazily builds a floating AutoCAD palette set that holds a tab view, adds tabs to it, and relays
 * tab-close requests to outside subscribers. AddTab creates the palette on first use, docks it at
 * DS while it has no tabs, and then shows it. Close requests from the tab view go through
 * TabView_TabClose, which asks the subscribers and can veto the close. When the last tab closes,
 * the palette is hidden.
 */
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.Windows;
using CoreUI;
using CoreUI.TabMenu;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace LanveRix.MainUI
{
    public static partial class TabOpBottom
    {
      
       // 委托事件参数类
       public delegate bool TabCloseDel(int closeType, TabPar tabPar);

       public static TabConView tabView;
       public static PaletteSet ps;

       /// <summary>建底部面板：浮动的面板集，内含一个标签页视图</summary>
       static void CreateTabView()
       {
           tabView = new TabConView();
           tabView.TabCloseEvent += TabView_TabClose;
           ps = new PaletteSet("LanriNex 底部面板", new Guid("6B1F3C52-8E0A-4C7B-9D2E-0A1B2C3D4E01"));
           ps.DockEnabled = DockSides.Left | DockSides.Right | DockSides.Top | DockSides.Bottom;
           // Starts floating; AddTab docks it at DS when the first tab is added.
           ps.Dock = DockSides.None;
           ps.Add("LanriNex 底部面板", tabView);
       }

       public static bool AddTab(string title, Control con)
       {
           if (ps == null)
               CreateTabView();
           // Docks only when there are no tabs and the set is floating, so a position the user
           // picks while tabs are open is kept.
           if (tabView.tabConX1.TabList.Count == 0 && ps.Dock == DockSides.None)
               ps.Dock = DS;
           bool re = tabView.AddTab(title, con, null, true);
           ps.Visible = true;
           return re;
       }

       private static TabCloseDel mTabCloseEvent;
       public static event TabCloseDel TabCloseEvent
       {
           add
           {
               TabCloseDel oldHandler, curHandler;
               oldHandler = mTabCloseEvent;
               do
               {
                   curHandler = oldHandler;
                   TabCloseDel newHandler = (TabCloseDel)System.Delegate.Combine(curHandler, value);
                   // Stores newHandler only if the field still holds curHandler; otherwise another
                   // thread changed it, and the loop retries with the newer value.
                   oldHandler = System.Threading.Interlocked.CompareExchange(ref (mTabCloseEvent), newHandler, curHandler);
               } while (oldHandler != curHandler);
           }
           remove
           {
               TabCloseDel oldHandler, curHandler;
               oldHandler = mTabCloseEvent;
               do
               {
                   curHandler = oldHandler;
                   TabCloseDel newHandler = (TabCloseDel)System.Delegate.Remove(curHandler, value);
                   oldHandler = System.Threading.Interlocked.CompareExchange(ref (mTabCloseEvent), newHandler, curHandler);
               } while (oldHandler != curHandler);
           }
       }

       static DockSides DS;
       /// <summary>
       /// Sets Bottom as the default side AddTab docks to.
       /// </summary>
       static TabOpBottom()
       {
           DS = DockSides.Bottom;
       }

       /// <summary>
       /// Returning false keeps the tab open.
       /// </summary>
       static bool TabView_TabClose(int index, TabPar tab)
       {
           bool re = true;
           if (mTabCloseEvent != null)
           {
               // Subscribers are asked only when the closing tab's control is in the list; with
               // several handlers, only the last handler's return value counts.
               foreach (TabPar t in tabView.tabConX1.TabList)
               {
                   if (tab.con == t.con)
                   {
                       re = mTabCloseEvent(index, tab);
                       if (!re)
                           return false;
                       break;
                   }
               }
           }
           // A count of 1 here means the tab being closed is the last one, so the palette is
           // hidden.
           if (tabView.tabConX1.TabList.Count == 1)
               ps.Visible = false;
           return re;
       }
    }
}
