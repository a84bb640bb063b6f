/*
 * Draws a browser-style tab strip by hand and handles its mouse input. TabList holds each tab's
 * rectangle, close button and hover point, and SelectTab indexes the selected tab. SetTabRect
 * derives the rectangles from the control width through GetTabWidth, then places the close buttons
 * (SetTabCloseBuxL) and the add button (SetTabAddButL). draw() composes the background, a cached
 * tab layer (TabBit, rebuilt only when isUpTab is set or the size changes) and the close buttons
 * into one bitmap and copies it to the screen. Mouse handlers hit-test through IsInImg, select
 * tabs, and raise OnTabChane or the vetoable OnTabClose. After a close, full re-layout waits for a
 * one-second timer started when the mouse leaves.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using CoreSYS;
using Point = System.Drawing.Point;

namespace CoreUI.TabMenu
{
    /// <summary>
    /// TabConX专用
    /// </summary>
    public class TabConX : SkyCon
    {
        /// <summary>
        /// Used by OnTabClose: a handler returning false cancels the close.
        /// </summary>
        public delegate bool TabEventHanel(int sel, TabPar tab);
        /// <summary>
        /// Used by OnTabChane; after the last tab closes it is raised with sel -1 and a null tab.
        /// </summary>
        public delegate void TabEventHanel2(int sel, TabPar tab);
        public delegate void OnEventTabMouseUp(MouseEventArgs e);

        public TabSkin tabSkin;
        public ButX ButX_Add;
        /// <summary>
        /// Set only through init; the double-click handler does nothing while it is null.
        /// </summary>
        TabForm tabForm;
        /// <summary>
        /// SetTabRect widens any unselected tab narrower than this and then sets isChaoChu.
        /// </summary>
        int TabMinWidth;//标签最小宽度
        /// <summary>
        /// The selected tab is widened to at least this width, and close buttons on narrower
        /// unselected tabs are hidden.
        /// </summary>
        int TabSelMinWidth;//选中标签最小宽度        
        public List<TabPar> TabList = new List<TabPar>();
        /// <summary>
        /// Dirty flag for the cached tab layer: set by AddTab and every draw() call, cleared by
        /// isDrawTab when it redraws.
        /// </summary>
        bool isUpTab;
        /// <summary>
        /// Public field; writing it directly skips the width swap that the SelectTab_ setter
        /// performs.
        /// </summary>
        public int SelectTab = 0;
        /// <summary>
        /// Cleared when a mouse press changes the selection, so the following mouse up is
        /// swallowed.
        /// </summary>
        bool isUpOk;
        /// <summary>
        /// True between mouse down and mouse up; OnMouseMove uses it to detect a left-button drag
        /// on empty strip space.
        /// </summary>
        bool isDow;
        /// <summary>
        /// Guard for draw(): only while it is true does a call draw anything.
        /// </summary>
        bool drawBZ;
        Bitmap BackBit;
        Graphics BackG;
        Bitmap TabBit;
        Graphics TabG;
        /// <summary>
        /// Set by SetTabRect when tabs had to be widened to TabMinWidth, so the row may run under
        /// the add button; DrawTab then fades the right edge.
        /// </summary>
        bool isChaoChu;
        /// <summary>
        /// Marks a close whose re-layout is still pending; it keeps the add button right after the
        /// last tab and makes OnMouseLeave start the release timer.
        /// </summary>
        bool isTabCloseRelease;
        /// <summary>
        /// Reusable text surface, created on first use as defWidth wide and one measured line high.
        /// </summary>
        Graphics tabTextGS;
        Bitmap ttBit;
        int TextHeight;
        Size upState;

        #region 事件
        /// <summary>
        /// 双击时调用
        /// </summary>        
        private void TabConX_DoubleClick(object sender, EventArgs e)
        {
            if (tabForm == null) return;
            int tabIndex = -1;
            // Uses the position stored by the last OnMouseMove, because the double-click EventArgs
            // carries no coordinates.
            tabIndex = IsInImg(mx, my);
            if (tabIndex != -1) return;
            // Only a double-click on empty strip space toggles the window between maximized and
            // normal.
            tabForm.WinMaxNor();
        }
        #endregion


        #region 初始化
        /// <summary>
        /// 默认皮肤与默认的新增按钮；TabForm 用 init 换上自己的新增按钮
        /// </summary>
        public TabConX()
        {
            tabSkin = new TabSkin();
            ButX_Add = new ButX();
            ButX_Add.Init(tabSkin.ButtionTabAdd);
            // Enables draw(); without it every draw() call would return at once.
            drawBZ = true;
            DoubleClick += TabConX_DoubleClick;
        }

        /// <summary>
        /// 初始化
        /// </summary>
        public void init(ButX add, TabForm tabForm)
        {
            this.tabForm = tabForm;
            add.Init(tabSkin.ButtionTabAdd);
            // The replacement button starts where the default one was placed; later layout moves
            // ButX_Add from there.
            add.Location = ButX_Add.Location;
            ButX_Add = add;
        }
        #endregion

        #region 取标签索引
        /// <summary>
        /// 按guid取标签索引，没有返回-1
        /// </summary>
        public int getTabListP(string guid)
        {
            for (int i = 0; i < TabList.Count; i++)
            {
                // Compares the guid's string form and returns the first match.
                if (TabList[i].guid.ToString() == guid) return i;
            }
            return -1;
        }
        #endregion

        #region 增加标签
        /// <summary>
        /// 增加标签
        /// </summary>        
        public void AddTab(TabPar tab, bool isSelect = true, int newTabIndex = -1, bool isCloseButtion = true)
        {
            // Each tab gets its own close button created with this control as its parent.
            ButConX btn = new ButConX(tabSkin.TabXStyle.TabClose, this, new Point(0, 0));
            tab.ButX_TabClose = btn;
            // When false, clicks on this close button are ignored (see
            // ButX_TabClose_OnMouseClick).
            tab.ButX_TabClose.isCloseVislble = isCloseButtion;
            #region
            // newTabIndex -1, or any index at or past the end, appends the tab.
            if (newTabIndex == -1)
            {
                TabList.Add(tab);
                if (isSelect) SelectTab = TabList.Count - 1;
            }
            else
            {
                if (newTabIndex >= TabList.Count)
                {
                    TabList.Add(tab);
                    if (isSelect) SelectTab = TabList.Count - 1;
                }
                else
                {                 
                    // A valid index inserts after that tab. Example: 3 tabs, SelectTab 2,
                    // AddTab(t, false, 0) inserts at 1, and since 1 <= 2 SelectTab becomes 3, so
                    // the same tab stays selected.
                    TabList.Insert(newTabIndex + 1, tab);
                    if (isSelect) SelectTab = newTabIndex + 1;
                    else if (newTabIndex + 1 <= SelectTab) SelectTab++;
                }
            }
            btn.OnMouseClick += ButX_TabClose_OnMouseClick;
            // Forces the tab layer to be redrawn, since SetTabRect re-lays every rectangle.
            isUpTab = true;
            SetTabRect();
            draw();
            #endregion
        }
        #endregion

        #region 以Selsct方式关闭标签
        public void CloseTabSelect()
        {
            // Closes the selected tab, which still passes through the OnTabClose veto.
            CloseTab(SelectTab_);
        }
        #endregion

        #region 关闭标签

        /// <summary>
        /// 得到或设置当前选中的Tab即SelectTab
        /// </summary>
        public int SelectTab_ {
            get {return SelectTab; }
            set
            {
                int selTmp = value;
                // Out-of-range values are ignored and leave the selection unchanged.
                if (selTmp < 0) return;
                if (selTmp >= TabList.Count) return;
                Rectangle old = TabList[selTmp].rect;
                // Reads the current selection, so SelectTab must already index a tab.
                Rectangle newR = TabList[SelectTab].rect;
                // Rather than a full re-layout, the old and new selected tabs swap widths (the
                // selected one may be wider through TabSelMinWidth), and the tabs between them
                // shift by the difference.
                int dx = newR.Width - old.Width;
                // Example: all tabs 50 wide, selected tab 3 is 80; selecting 1 gives dx 30, tab 1
                // becomes 80, tabs 2 and 3 move right 30, and tab 3 becomes 50, ending where it
                // ended before.
                if (SelectTab >= selTmp)
                {
                    for (int i = selTmp; i <= SelectTab; i++)
                    {
                        if (i == selTmp)
                        {
                            TabList[i].rect.Width = newR.Width;
                        }
                        if (i == SelectTab)
                        {
                            TabList[i].rect.Width = old.Width;
                        }
                        if (i != selTmp)
                        {
                            TabList[i].rect.X += dx;
                        }
                    }
                }
                else
                {
                    // Mirror case: the old selected tab lies left of the new one. Example: tab 1
                    // is 80 and tab 3 is 50; tab 1 shrinks to 50, and tabs 2 and 3 move left 30,
                    // with tab 3 becoming 80.
                    for (int i = SelectTab; i <= selTmp; i++)
                    {
                        if (i == SelectTab)
                        {
                            TabList[i].rect.Width = old.Width;
                        }
                        if (i == selTmp)
                        {
                            TabList[i].rect.Width = newR.Width;
                        }
                        if (i != SelectTab)
                        {
                            TabList[i].rect.X -= dx;
                        }
                    }
                }
                SelectTab = selTmp;
                // Does not raise OnTabChane; callers that need it raise it themselves.
                SetTabCloseBuxL();
                draw();
            }
        }

        /// <summary>
        /// 触发标签改变事件    
        /// </summary>
        public void RunOnTabChaneEvent(int sel, TabPar tab)
        {
            // Passes TabList[sel] to the handlers, not the tab argument.
            if (OnTabChane != null) OnTabChane(sel, TabList[sel]);
        }

        /// <summary>
        /// 标签关闭事件
        /// </summary>
        public event TabEventHanel OnTabClose;

        /// <summary>
        /// 关闭标签窗口
        /// </summary>
        public bool CloseTab(int i)
        {
            // Out-of-range indexes return false without raising OnTabClose.
            if (i <= -1 || i >= TabList.Count) return false;
            TabPar tabx = TabList[i];
            if (OnTabClose != null)//如果事件不为空
            {
                // A handler returning false keeps the tab.
                if (!OnTabClose(i, tabx)) return false;//如果要关闭
            }
            // The neighbour is selected through SelectTab_ while the closing tab is still in the
            // list, so the width swap uses valid rectangles.
            if (i == SelectTab)
            {
                //关闭后的选中
                if (i < TabList.Count - 1)
                {
                    SelectTab_ = i + 1;
                }
                else
                {
                    // With a single tab this is -1, which the setter ignores; SelectTab stays 0
                    // until the list empties.
                    SelectTab_ = i - 1;
                }
            }
            // Tabs right of the closed one shift left by the closed tab's step (its width plus
            // gap), keeping their widths; a full re-layout waits for the CloseTabRelease tick
            // after the mouse leaves.
            if (TabList.Count != i + 1)
            {
                //修正标签位置
                int px = TabList[i + 1].rect.X - TabList[i].rect.X;
                for (int z = i + 1; z < TabList.Count; z++)
                {
                    TabList[z].rect.X -= px;
                    TabList[z].ButX_TabClose.Location.X -= px;
                }
                // Keeps SelectTab pointing at the same tab once RemoveAt shifts the indexes.
                // Example: 4 tabs, closing selected 1 selects 2, which becomes 1 here.
                if (SelectTab > i) SelectTab--;
            }
            TabList.RemoveAt(i);
            draw();
            if (OnTabChane != null)
            {
                if (TabList.Count == 0)
                {
                    OnTabChane(-1, null);
                }
                else
                {
                    OnTabChane(SelectTab_, TabList[SelectTab_]);
                }
            }
            // Marks the re-layout as pending; SetTabAddButL then keeps the add button next to the
            // last tab.
            isTabCloseRelease = true;
            SetTabAddButL();
            return false;
        }
        #endregion
        #region 标签关闭按钮x事件
        private void ButX_TabClose_OnMouseClick(ButConX sender, MouseEventArgs e)
        {
            for (int i = 0; i < TabList.Count; i++)
            {
                // Finds which tab owns the clicked close button.
                if (TabList[i].ButX_TabClose == sender) //按键X
                {
                    if (!sender.isCloseVislble) break;
                    if(CloseTab(i)) return; //如果关闭
                    break;
                }
            }
        }
        #endregion
        #region 鼠标移动
        protected override void OnMouseMove(MouseEventArgs e)
        {
            // Stored for the double-click handler.
            mx = e.X;
            my = e.Y;
            base.OnMouseMove(e);
            // X -10 marks the synthetic move sent by OnMouseLeave; a real move cancels a pending
            // release timer and re-arms isTabCloseRelease so the next leave restarts it.
            if (e.X != -10)
            {
                if (CloseTabRelease != null && CloseTabRelease.Enabled == true)
                {
                    CloseTabRelease.Enabled = false;
                    isTabCloseRelease = true;
                }
            }
            // Besides returning the index, IsInImg records the hover point on an unselected tab it
            // hits.
            int indesSel = IsInImg(e.X, e.Y);
            // Hovering an unselected tab clears every other hover point and always redraws.
            if (indesSel != -1 && indesSel != SelectTab) //鼠标在未选中的标签上
            {
                for (int i = 0; i < TabList.Count; i++)
                {
                    if (TabList[i].MouseFire != null && i != indesSel)
                    {
                        TabList[i].MouseFire = null;
                    }
                }
                draw();
            }
            else
            {
                // Otherwise all hover points are cleared, and the strip redraws only if one was
                // set.
                bool isDraw = false;
                for (int i = 0; i < TabList.Count; i++)
                {
                    if (TabList[i].MouseFire != null)
                    {
                        TabList[i].MouseFire = null;
                        isDraw = true;
                    }
                }
                if (isDraw) draw();
            }
            // Only a left-button drag that starts on empty strip space gets past here; while
            // maximized it also needs more than one screen.
            if (indesSel != -1) return;
            if (e.Button != MouseButtons.Left) return;
            if (tabForm.WindowState == FormWindowState.Maximized)
            {
                if (Screen.AllScreens.Length <= 1) return;
            }
            if (isDow)
            {
                tabForm.SetMessage();
            }
        }
        #endregion

        #region 标签选项卡改变事件
        /// <summary>
        /// 标签选项卡改变事件
        /// </summary>
        public event TabEventHanel2 OnTabChane;
        #endregion

        #region 按下鼠标
        protected override void OnMouseDown(MouseEventArgs e)
        {
            isDow = true;
            base.OnMouseDown(e);
            // A press on empty space or on the already selected tab changes nothing.
            int ty = IsInImg(e.X, e.Y);
            if (ty == -1) return;
            if (ty == SelectTab) return;
            try
            {
                // A press on an unselected tab's visible close button leaves the selection to the
                // close-button click.
                if (TabList[ty].ButX_TabClose.bitmap != null && TabList[ty].ButX_TabClose.isInImg(e.X, e.Y))
                {
                    if (TabList[ty].ButX_TabClose.Vislble) return;
                }
                SelectTab_ = ty;
                // The mouse up that ends this press will only re-arm isUpOk.
                isUpOk = false;                    
                draw();
                if (OnTabChane != null)
                {
                    OnTabChane(ty, TabList[ty]);
                }
            }
            catch (Exception)
            {
            }
        }
        #endregion

        #region 弹起鼠标
        public event OnEventTabMouseUp OnTabMouseUp;
        protected override void OnMouseUp(MouseEventArgs e)
        {
            isDow = false;
            base.OnMouseUp(e);
            // Swallows the mouse up after a selection change.
            if (!isUpOk)
            {
                isUpOk = true;
                return;
            }
            for (int i = 0; i < TabList.Count; i++)
            {
                if (TabList[i].ButX_TabClose.bitmap != null)
                {
                    // Each close button is offered the event, and the first that handles it ends
                    // processing; otherwise OnTabMouseUp is raised.
                    if (TabList[i].ButX_TabClose.ParCon_MouseUp(e))
                    {
                        return;
                    }
                }
            }
            if (OnTabMouseUp != null) OnTabMouseUp(e);
        }
        #endregion

        #region 鼠标离开控件
        protected override void OnMouseLeave(EventArgs e)
        {
            // Only the first leave after a close starts the one-second timer; OnMouseMove re-arms
            // the flag if the pointer comes back first.
            if (isTabCloseRelease)
            {
                isTabCloseRelease = false;
                if (CloseTabRelease == null)
                {
                    CloseTabRelease = new Timer();
                    CloseTabRelease.Interval = 1000;
                    CloseTabRelease.Tick += new EventHandler(CloseTabRelease_Tick);
                }
                CloseTabRelease.Enabled = true;
                CloseTabRelease.Start();
            }
            // Synthetic move at (-10, -10) with no button: it lies above every tab rectangle (tabs
            // start at Y 0), so all hover highlights clear and the drag branch is skipped.
            MouseEventArgs xy = new MouseEventArgs(MouseButtons.None, 0, -10, -10, -10);
            this.OnMouseMove(xy);
            draw();
            base.OnMouseLeave(e);
        }
        #endregion     

        System.Windows.Forms.Timer CloseTabRelease;
        #region
        /// <summary>
        /// One-shot: runs the deferred full layout after a close, then stops itself.
        /// </summary>
        private void CloseTabRelease_Tick(object sender, EventArgs e)
        {
            SetTabRect();
            draw();
            CloseTabRelease.Stop();
        }
        #endregion

        int mx, my;
        #region 取选项卡
        /// <summary>
        /// 取选项卡
        /// 返回值: -1 没有标签
        /// </summary>
        /// <param name="x">鼠标X</param>
        /// <param name="y">鼠标Y</param>
        /// <returns></returns>
        public int IsInImg(int x, int y)
        {
            for (int i = 0; i < TabList.Count; i++)
            {
                TabPar tabData = TabList[i];
                // First a bounding-box test, then a per-pixel test against the skin bitmap at
                // tab-local coordinates, so transparent parts of the tab shape do not count and
                // the loop moves on to the next tab.
                if (x >= tabData.rect.X && y >= tabData.rect.Y && x < tabData.rect.X + tabData.rect.Width && y < tabData.rect.Y + tabData.rect.Height)
                {
                    Bitmap bit;
                    if (SelectTab == i)
                    {
                        bit = tabSkin.TabXStyle.TabStyleSel.GetBitMap();
                    }
                    else
                    {
                        bit = tabSkin.TabXStyle.TabStyle.GetBitMap();
                    }
                    MousePoint mp = new MousePoint(x - tabData.rect.X, y - tabData.rect.Y);
                    if (SX.isInImg(mp.x, mp.y, bit, ClickType.PixeYes))
                    {
                        // Side effect: records the hover point, used by DrawTab to draw the hover
                        // style.
                        if (SelectTab != i) TabList[i].MouseFire = mp;
                        return i;
                    }
                    else
                    {
                        continue;
                    }
                }
            }
            return -1;
        }
        #endregion

        /// <summary>
        /// 是否绘制了
        /// </summary>
        bool isDraw(Graphics gs)
        {
            return true;
        }
        public void draw()
        {
            // Marks the tab layer dirty, so every draw() call rebuilds it; the OnPaint path does
            // not.
            isUpTab = true;
            if (!drawBZ) return;
            try
            {
                // drawBZ is cleared while drawing, so a nested draw() call returns at once. If
                // drawing throws, it is set again, so later draw() calls still draw.
                drawBZ = false;
                using (Graphics gs = this.CreateGraphics())
                {
                    draw(gs);
                }
                drawBZ = true;
            }
            catch (Exception)
            {
                drawBZ = true;
            }
        }

        Graphics CacheG;
        Bitmap CacheBitmap;

        /// <summary>
        /// 绘制
        /// </summary>
        private void draw(Graphics gs)
        {
            // Nothing is drawn in the designer.
            if (OSEnvironment.IsInDesignMode()) return;
            if (!isDraw(gs)) return;
            // The full-size cache is built once, and again when the control size differs from the
            // background bitmap.
            if (CacheG == null || BackBit.Width != Width || BackBit.Height != Height)
            {
                if (CacheG != null)
                {
                    CacheG.Dispose();
                    CacheG.Dispose();
                }
                CacheBitmap = new Bitmap(Width, Height);
                CacheG = Graphics.FromImage(CacheBitmap);
            }
            Dr.DrawRectangleFill(new Rectangle(0, 0, Width, Height), CacheG, tabSkin.TabColorBack);
            // Layer order: fill colour, background, tabs, then close buttons on top, all composed
            // off-screen and copied to the screen in one DrawImage call.
            DrawBack(CacheG);
            DrawTab(CacheG);
            DrawTabCloseButX(CacheG);
            gs.DrawImage(CacheBitmap, 0, 0);
        }
        /// <summary>
        /// 绘制背景
        /// </summary>
        private void DrawBack(Graphics gs)
        {
            // Repositions the add button on every draw.
            SetTabAddButL();
            if (BackG == null || BackBit.Width != Width || BackBit.Height != Height)
            {
                if (BackG != null)
                {
                    BackBit.Dispose();
                    BackG.Dispose();
                }
                BackBit = new Bitmap(Width, Height);
                BackG = Graphics.FromImage(BackBit);
                // A size change rebuilds the background bitmap and re-lays the tabs for the new
                // width.
                SetTabRect();
            }
            gs.DrawImage(BackBit, 0, 0);
        }
        #region 
        /// <summary>
        /// 是否绘制标签，true绘制
        /// </summary>
        private bool isDrawTab()
        {
            // Returns true when TabBit is missing or has the wrong size (recreating it) or when
            // isUpTab is set; otherwise the cached layer is reused.
            if (TabBit != null)
            {
                if (TabBit.Width == Width)
                {
                    if (TabBit.Height == Height)
                    {
                        if (isUpTab)
                        {
                            isUpTab = false;
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        if (TabBit != null) TabBit.Dispose();
                        if (TabG != null) TabG.Dispose();
                        TabBit = new Bitmap(Width, Height);
                        TabG = Graphics.FromImage(TabBit);
                        return true;
                    }
                }
                else
                {
                    if (TabBit != null) TabBit.Dispose();
                    if (TabG != null) TabG.Dispose();
                    TabBit = new Bitmap(Width, Height);
                    TabG = Graphics.FromImage(TabBit);
                    return true;
                }
            }
            else
            {
                TabBit = new Bitmap(Width, Height);
                TabG = Graphics.FromImage(TabBit);
            }
            return true;
        }
        #endregion
        #region 绘制"标签新增按钮"
        public void SetTabAddButL()
        {
            int ListCount = TabList.Count;
            // With no tabs the add button sits 10 px from the left, vertically centred on the tab
            // height.
            if (ListCount == 0)
            {
                TabXStyle tabXSkin = tabSkin.TabXStyle;
                int addX = 10;
                ButX_Add.Location = new Point(addX, Location.Y + (int)(tabXSkin.TabStyle.GetHeight() * 0.5f - ButX_Add.Height * 0.5f));
                return;
            }
            TabConf tabConf = tabSkin.tabConf;
            int last = ListCount - 1;
            float tabw = GetTabWidth();
            int butX;
            // At default width (tabs not squeezed), or while a close re-layout is pending, the
            // button follows the last tab by AddButPy, clamped to the right edge; otherwise it is
            // pinned to the right edge.
            if (tabw == tabConf.defWidth || isTabCloseRelease)
            {
                // Coordinates are offset by this control's Location, so the button shares the
                // coordinate space of Location.
                butX = Location.X + TabList[last].rect.X + TabList[last].rect.Width + tabConf.AddButPy;
                if (butX > Width - ButX_Add.Width + Location.X)
                {
                    butX = Width - ButX_Add.Width + Location.X;
                }
            }
            else
            {
                butX = Width - ButX_Add.Width + Location.X;
            }
            int butY = Location.Y + (int)(TabList[last].rect.Height * 0.5f - ButX_Add.Height * 0.5f);
            // Skips the assignment when the position is unchanged.
            if (ButX_Add.Location.X == butX && ButX_Add.Location.Y == butY) return;
            ButX_Add.Location = new Point(butX, butY);
        }
        #endregion

        /// <summary>
        /// 得到单位标签宽度
        /// </summary>
        /// <returns></returns>
        public float GetTabWidth()
        {
            float tabw;
            TabConf tabConf = tabSkin.tabConf;
            // Starts from the default width and takes the even share of the free space if that is
            // smaller. Example: Width 800, add button 30, py 2, 5 tabs: (762 - 9) / 5 = 150.6,
            // which replaces a defWidth of 200.
            tabw = tabConf.defWidth;
            float tabw2 = Width - ButX_Add.Width - 8;
            tabw2 = (tabw2 - (tabConf.py * TabList.Count - 1)) / TabList.Count;
            if (tabw2 < tabw) tabw = tabw2;
            // When the share falls below TabSelMinWidth, that width is reserved for the selected
            // tab and the rest is split over the other Count - 1 tabs.
            if (tabw < TabSelMinWidth)
            {
                tabw2 = Width - ButX_Add.Width - 8 - TabSelMinWidth;
                tabw = (tabw2 - tabConf.py * TabList.Count) / (TabList.Count - 1);
            }
            return tabw;
        }

        /// <summary>
        /// 设置标签矩形区域
        /// </summary>
        public void SetTabRect()
        {
            // Reset here; set again below only if some tab has to be widened.
            isChaoChu = false;
            if (TabList.Count == 0) return;
            TabXStyle tabXSkin = tabSkin.TabXStyle;
            int i;
            TabConf tabConf = tabSkin.tabConf;
            float tabWidth = GetTabWidth();            
            for (i = 0; i < TabList.Count; i++)
            {
                // Tab i starts at i * (width + py), truncated to int, with its height taken from
                // the skin.
                TabList[i].rect = new Rectangle((int)((tabWidth * i) + tabConf.py * i), 0, (int)tabWidth, tabXSkin.TabStyle.GetHeight());
            }
            SetTabAddButL();
            // If even the unit width is below TabMinWidth, every tab uses TabMinWidth and the row
            // overflows.
            if (tabWidth < TabMinWidth)
            {
                isChaoChu = true;
                for (i = 0; i < TabList.Count; i++)
                {
                    TabList[i].rect = new Rectangle(TabMinWidth * i + tabConf.py * i, 0, TabMinWidth, tabXSkin.TabStyle.GetHeight());
                }
            }
            // Widens the selected tab to TabSelMinWidth or any other tab to TabMinWidth, pushing
            // each later tab right by the added pixels.
            for (int x = 0; x < TabList.Count; x++)
            {
                if (x == SelectTab && TabList[x].rect.Width < TabSelMinWidth)
                {
                    int py = TabSelMinWidth - TabList[x].rect.Width;
                    TabList[x].rect.Width = TabSelMinWidth;
                    for (int z = x + 1; z < TabList.Count; z++)
                    {
                        TabList[z].rect.X += py;
                    }
                }
                else if (TabList[x].rect.Width < TabMinWidth)
                {
                    int py = TabMinWidth - TabList[x].rect.Width;
                    TabList[x].rect.Width = TabMinWidth;
                    isChaoChu = true;
                    for (int z = x + 1; z < TabList.Count; z++)
                    {
                        TabList[z].rect.X += py;
                    }
                }
            }
            // Runs only when tabs were squeezed below default width and none were widened. py is
            // the gap from the last tab's right edge to Width minus the add button; the code
            // returns early when py is at least Count - 1.
            if (tabWidth != tabConf.defWidth && !isChaoChu)
            {
                int last = TabList.Count - 1;
                if (TabList[last].rect.X + TabList[last].rect.Width != Width - ButX_Add.Width - 8)
                {
                    int py = Width - ButX_Add.Width - TabList[last].rect.X - TabList[last].rect.Width;
                    if ((TabList.Count - 1 - py) <= 0) { SetTabCloseBuxL(); return; }
                    int r = py;
                    // For each r from py down to 1, tab Count - r - 2 loses one pixel and tabs
                    // from Count - r onward move left one pixel; afterwards the last tab moves
                    // right by py.
                    while (r > 0)
                    {
                        TabList[TabList.Count - r - 1 - 1].rect.Width -= 1;
                        int x = TabList.Count - r;
                        for (; x < TabList.Count; x++)
                        {
                            TabList[x].rect.X -= 1;
                        }
                        r--;
                    }
                    TabList[last].rect.X += py;
                }
            }
            SetTabCloseBuxL();
        }
        /// <summary>
        /// 设置关闭按钮
        /// </summary>
        public void SetTabCloseBuxL()
        {
            TabXStyle tabXStyle = tabSkin.TabXStyle;
            for (int i = 0; i < TabList.Count; i++)
            {
                Rectangle xx = TabList[i].rect;
                // Skins without a close image leave the buttons where they are.
                if (tabXStyle.TabClose == null)
                    continue;
                // Right-aligned inside the tab, inset by the style's right border width, and
                // vertically centred on the tab height.
                TabList[i].ButX_TabClose.Location = new Point(xx.X + xx.Width - tabXStyle.TabClose.ImgNor.Width - tabXStyle.TabStyle.GetRightWidth(), (int)(tabXStyle.TabStyle.GetHeight() * 0.5f - tabXStyle.TabClose.ImgNor.Height * 0.5f));
            }
            for (int i = 0; i < TabList.Count; i++)
            {
                // Close buttons are hidden on tabs narrower than TabSelMinWidth, but the selected
                // tab's button is always shown, which needs a valid SelectTab.
                if (TabList[i].rect.Width < TabSelMinWidth)
                {
                    TabList[i].ButX_TabClose.Vislble = false;
                    continue;
                }
                TabList[i].ButX_TabClose.Vislble = true;
            }
            TabList[SelectTab].ButX_TabClose.Vislble = true;
        }
        #region 绘制标签文字
        private void DrawTabText(TabPar tp)
        {
            // Tabs narrower than 44 px show no text.
            if (tp.rect.Width < 44) return;
            Size Tsize;
            int width = 12;
            if (tabTextGS == null)
            {
                // Line height is measured once with a single tall glyph and reused for every tab.
                Tsize = TextRenderer.MeasureText(TabG, "龘", tabSkin.TabXStyle.FontPELVILIA.GetFont(), new Size(0, 0), TextFormatFlags.NoPadding);
                ttBit = new Bitmap(tabSkin.tabConf.defWidth, Tsize.Height);
                tabTextGS = Graphics.FromImage(ttBit);
                TextHeight = Tsize.Height;
                SX.SetTextRender(tabTextGS);
            }
            // Cleared to transparent, so the text from the previous tab does not show through.
            tabTextGS.Clear(Color.FromArgb(0, 0, 0, 0));
            tabTextGS.DrawString(tp.text, tabSkin.TabXStyle.FontPELVILIA.GetFont(), tabSkin.TabXStyle.FontColor.GetBrush(), 0, 0);
            // Text starts 12 px inside the tab and may run until 12 px before the close button.
            int maxWidth = tp.ButX_TabClose.Location.X - tp.rect.X - width;
            int x = tp.rect.X + width;
            int y = (int)(tp.rect.Height * 0.5f - TextHeight * 0.5f) + 2;
            if (tp.ButX_TabClose.bitmap != null)
            {
                //文字超出部分渐隐
                int right = maxWidth;
                // Fade over 20 columns ending at maxWidth. Example: maxWidth 100 fades columns 80
                // to 100 from full alpha (h 20) to zero (h 0), and every later column is cleared.
                int xPx = 20;
                if (xPx > ttBit.Width)
                {
                    xPx = ttBit.Width - 1;
                }
                int lx1 = right - xPx;
                float alp = 1f / xPx;
                // When clamped to 0, the fade still starts at full alpha from column 0.
                if (lx1 < 0) lx1 = 0;
                int h = xPx;
                for (int p = lx1; p < ttBit.Width; p++)
                {
                    for (int i = 0; i < ttBit.Height; i++)
                    {
                        if (h >= 0)
                        {
                            Color cor = ttBit.GetPixel(p, i);
                            float alp2 = alp * h;
                            ttBit.SetPixel(p, i, Color.FromArgb((int)(cor.A * alp2), cor.R, cor.G, cor.B));
                        }
                        else
                        {
                            ttBit.SetPixel(p, i, Color.FromArgb(0, 0, 0, 0));
                        }
                    }
                    h--;
                }
            }
            // Drawn onto the tab layer, vertically centred and 2 px lower.
            TabG.DrawImage(ttBit, x, y);
        }
        #endregion
#region 绘制标签

        /// <summary>
        /// 绘制标签
        /// </summary>
        private void DrawTab(Graphics gs)
        {
            // Reuses the cached layer when nothing changed.
            if (!isDrawTab())
            {
                gs.DrawImage(TabBit, 0, 0);
                return;
            }
            int i;
            TabXStyle tabXskin = tabSkin.TabXStyle;
            TabG.Clear(Color.FromArgb(0, 0, 0, 0));
            if (TabList.Count == 0)
            {
                return;
            }
            // Unselected tabs are drawn from right to left, so each tab overlaps its right
            // neighbour; hovered ones use the hover image at the recorded point.
            for (i = TabList.Count - 1; i >= 0; i--)   //从最后那个开始画
            {
                if (i != SelectTab)
                {
                    if (TabList[i].MouseFire != null)
                    {
                        tabXskin.TabStyle.Draw(TabG, TabList[i].rect, tabXskin.TabFireStyle.Img, TabList[i].MouseFire);
                    }
                    else
                    {
                        tabXskin.TabStyle.Draw(TabG, TabList[i].rect);
                    }
                    DrawTabText(TabList[i]);
                }
            }
            // The selected tab is drawn last, so it sits above both neighbours.
            tabXskin.TabStyleSel.Draw(TabG, TabList[SelectTab].rect);
            DrawTabText(TabList[SelectTab]);
            ////
            Point p;
            if (isChaoChu)
            {
                p = Location;
                // Only when the overflowing row actually reaches past the add button's left edge.
                int tabX = p.X + TabList[TabList.Count - 1].rect.X + TabList[TabList.Count - 1].rect.Width + tabSkin.tabConf.AddButPy;
                if (tabX > ButX_Add.Location.X)
                {
                    #region
                    // Fades the columns from Width - add width - 3 to the right edge: alpha 1,
                    // 2/3, 1/3, 0, then fully transparent. The fade is baked into TabBit until the
                    // next rebuild.
                    int big = 3;
                    int h1 = Width - ButX_Add.Width - big;
                    float zoom = 1f / big;//比例   
                    int k = big;
                    for (int lx = h1; lx < Width; lx++) //在新增按钮前增加透明度
                    {
                        for (int o = 0; o < Height; o++)
                        {
                            if (lx < 0) continue;
                            if (k < 0)
                            {
                                TabBit.SetPixel(lx, o, Color.FromArgb(0, 0, 0, 0));
                                continue;
                            }
                            Color cor = TabBit.GetPixel(lx, o);
                            float alp = zoom * k;
                            TabBit.SetPixel(lx, o, Color.FromArgb((int)(cor.A * alp), cor.R, cor.G, cor.B));
                        }
                        k--;
                    }
                    #endregion            
                }
            }
            gs.DrawImage(TabBit, 0, 0);
        }
#endregion


        #region 标签关闭按钮
        /// <summary>
        /// 绘制标签关闭按钮X
        /// </summary>
        private void DrawTabCloseButX(Graphics gs)
        {
            // Close buttons draw after the tabs, so they stay on top.
            for (int i = 0; ; i++)
            {
                if (i >= TabList.Count)
                    break;
                TabList[i].ButX_TabClose.Draw(gs);
            }
        }
#endregion

        protected override void OnPaint(PaintEventArgs e)
        {
            // Paints with the event's Graphics and does not set isUpTab, so the cached tab layer
            // is reused unless the size changed.
            draw(e.Graphics);
        }
    }
}
