/*
 * Hosts one child control per tab: a TabConX strip along the top chooses which control in the
 * panel below is visible. AddTab sizes each new control to the panel, hides it and registers a
 * TabPar with the strip. UpTabVis and the tab-change handler then show only the selected page's
 * control. Closing a tab first asks any TabCloseEvent subscribers, and the control is removed only
 * when the answer is true. OnPaint draws the background and a placeholder text, then stretches
 * every page control to the panel's current size.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace CoreUI.TabMenu
{
    /// <summary>
    /// 在tabCon的基础上添加容器功能
    /// 一个页面对应一个控件
    /// </summary>
    public partial class TabConView : UserControl
    {
        #region 自定义关闭事件

        /// <summary>
        /// Handlers return false to keep a tab open; with several subscribers, the result of the
        /// last one invoked decides.
        /// </summary>
        public delegate bool TabCloseFun(int i, TabPar sender);

        private TabCloseFun cv;
        public event TabCloseFun TabCloseEvent
        {
            // Lock-free add: combine the handler into a snapshot of cv, and let CompareExchange
            // store it only if cv still equals that snapshot; if another thread changed cv in
            // between, retry with the fresh value.
            add
            {
                TabCloseFun old1, comp, old2;
                old1 = cv;
                do
                {
                    comp = old1;
                    old2 = old1;
                    TabCloseFun value2 = (TabCloseFun)Delegate.Combine(old2, value);                   
                    old1 = System.Threading.Interlocked.CompareExchange(ref cv, value2, comp);                  
                }
                while (old1 != comp);
            }
            // Same retry loop as add, using Delegate.Remove; removing a handler that was never
            // added leaves the list as it was.
            remove
            {
                TabCloseFun old1, comp, old2;
                old1 = cv;
                do
                {
                    comp = old1;
                    old2 = old1;
                    TabCloseFun value2 = (TabCloseFun)Delegate.Remove(old2, value);                    
                    old1 = System.Threading.Interlocked.CompareExchange(ref cv, value2, comp);
                }
    
                while (old1 != comp);
            }
        }

        #endregion 

        /// <summary>
        ///  可以编辑的页
        /// </summary>
        public int TabPYL = 1;
        /// <summary>
        /// 如果仅有1个，则不出现头部TAB控件
        /// </summary>
        private bool isOne = true;

        /// <summary>
        /// 背景
        /// </summary>
        public ARGB bkColor = new ARGB(59, 99, 171);

        /// <summary>
        /// 字体
        /// </summary>
        public ARGB tcColor = new ARGB(248, 249, 248);

        /// <summary>
        /// 默认字体
        /// </summary>
        private PELVILIAFont fontCon = new PELVILIAFont("华文新魏", 48);
        /// <summary>
        /// 默认字体颜色
        /// </summary>
        private ARGB fontCol = new ARGB(200, 200, 200);

        public int widthPYL = 40;
        public int heightPYL = 85;

        /// <summary>
        /// The strip starts hidden and appears on the first AddTab; SizeChanged only invalidates,
        /// so page resizing happens in OnPaint.
        /// </summary>
        public TabConView()
        {
            InitializeComponent();
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);//双缓冲
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            this.SizeChanged += new EventHandler(TabConView_SizeChanged);
            tabConX1.OnTabChane += new TabConX.TabEventHanel2(tabConX1_OnTabChane);
            tabConX1.OnTabClose += new TabConX.TabEventHanel(tabConX1_OnTabClose);
            tabConX1.Visible = false;
            tabConX1.Height = 25;
        }

        /// <summary>
        /// 显示分类页面
        /// </summary>
        /// <param name="title">标题</param>
        /// <param name="con">用于显示的控件</param>
        /// <param name="isSel">添加新页时是否选择该页</param>
        public void AddTab(string title, Control con,ARGB backColor=null,bool isSel = true)
        {
            // Only for the first page: the panel moves to just under the 25-pixel strip and takes
            // the remaining height, e.g. 451 - 25 = 426.
            if (isOne)
            {
                //第一个页面
                panel1.Location = new Point(0, 25);
                panel1.Height = Height - panel1.Location.Y;
                isOne = false;
            }
            tabConX1.Height = 25;
            tabConX1.Refresh();
            if (backColor == null) con.BackColor = Color.FromArgb(248, 248, 248);
            else con.BackColor = backColor.Color;
            // Hidden before it is added so it does not show until UpTabVis picks the selected
            // page; SetALLCon places it at the origin with the panel's size.
            con.Visible = false;
            SetALLCon(con);
            panel1.Controls.Add(con);
            tabConX1.AddTab(new TabPar(title, con), isSel, -1, true);
            con.BringToFront();
            // Shows only the control of whichever tab the strip now reports as selected, whether
            // or not the new page was selected.
            UpTabVis();
            if (!tabConX1.Visible)
            {
                tabConX1.Visible = true;
            }
            Invalidate();
        }

        /// <summary>
        /// 获取指定标题的TabPar
        /// </summary>
        /// <param name="title">TabPar.text的名称</param>
        /// <returns>TabPar</returns>
        public TabPar GetPar(string title)
        {
            // Linear search by text; with duplicate titles the first match wins, and null means no
            // tab has that title.
            int i = 0;
            while (i < tabConX1.TabList.Count)
            {
                if (tabConX1.TabList[i].text == title)
                {
                    return tabConX1.TabList[i];
                }
                i++;
            }
            return null;
        }

        /// <summary>
        /// 选择指定的Tab页
        /// </summary>
        /// <param name="title">TabPar.text的名称</param>
        public bool SelectTab(string title)
        {
            // Returns false and changes nothing when no tab has the title; otherwise it selects
            // the first match and refreshes visibility.
            int i = 0;
            while (i < tabConX1.TabList.Count)
            {
                if (tabConX1.TabList[i].text == title)
                {
                    tabConX1.SelectTab_ = i;
                    UpTabVis();
                    return true;
                }
                i++;
            }
            return false;
        }

        /// <summary>
        /// Without subscribers the tab always closes; a false answer keeps the page's control in
        /// the panel.
        /// </summary>
        private bool tabConX1_OnTabClose(int i, TabPar sender)
        {
            bool b = true;
            if (cv != null)
            {
                //提示删除
                b = cv(i, sender);
            }
            if (b)
            {
                panel1.Controls.Remove(sender.con);
                // The strip is hidden when TabList holds exactly one entry at the time of this
                // call.
                if (tabConX1.TabList.Count == 1)
                {
                    tabConX1.Visible = false;
                }
                else
                {
                    tabConX1.Visible = true;
                }
            }
            // Runs even when the close is refused, so visibility always follows the strip's
            // current selection.
            UpTabVis();
            return b;
        }

        /// <summary>
        /// z is the index of the newly chosen tab; it uses that index rather than reading the
        /// strip's SelectTab property as UpTabVis does.
        /// </summary>
        private void tabConX1_OnTabChane(int z, TabPar sender)
        {
            for (int i = 0; i < tabConX1.TabList.Count; i++)
            {
                if (z == i)
                {
                    tabConX1.TabList[i].con.Visible = true;
                }
                else
                {
                    tabConX1.TabList[i].con.Visible = false;
                }
            }
        }

        /// <summary>
        /// 根据页在控件内容容器中浮动置顶，并指定指定的控件
        /// </summary>
        private void UpTabVis()
        {
            for (int i = 0; i < tabConX1.TabList.Count; i++)
            {
                // If SelectTab matches no index, for example when it is out of range, every page
                // control stays hidden.
                if (i == tabConX1.SelectTab)
                {
                    tabConX1.TabList[i].con.Visible = true;
                }
                else
                {
                    tabConX1.TabList[i].con.Visible = false;
                }
            }
        }

        private void TabConView_SizeChanged(object sender, EventArgs e)
        {
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Rectangle rect = new Rectangle(0, 0, Width - 1, Height - 1);
            Graphics g = e.Graphics;
            // The background and "暂无数据" text are drawn on this control's own surface, behind the
            // panel.
            Dr.DrawRectangleBKorTC(rect, g, bkColor, tcColor);
            Dr.DrawString("暂无数据", fontCon, fontCol, rect, g,
                                    AliType.中, AliType.中, 0, StringFormatFlags.NoWrap);
            //由于容器在使用滚动条，所以在重置大小时候，需要使子容器也使用该大小
            Size si = panel1.Size;
            // The panel is anchored on all four sides and grows with the view, but the page
            // controls are not, so their size is copied here; the comparison skips pages that
            // already fit.
            for (int i = 0; i < tabConX1.TabList.Count; i++)
            {
                Size s = tabConX1.TabList[i].con.Size;
                if (s.Width != si.Width || s.Height != si.Height)
                {
                    tabConX1.TabList[i].con.Size = si;
                }
            }
        }

        /// <summary>
        /// 本函数用来将添加到此容器的函数，填充到（尺寸容器大小）
        /// </summary>
        /// <param name="con"></param>
        public void SetALLCon(Control con)
        {
            // Layout is suspended while location and size change, then run once by PerformLayout.
            SuspendLayout();
            con.Location = new Point(0, 0);
            con.Size = new Size(panel1.Width, panel1.Height);

            if (!this.Controls.Contains(con))
            {
                panel1.Controls.Add(con);
            }
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
