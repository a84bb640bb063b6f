/*
 * A horizontal tab strip control that keeps an ordered list of TabPar entries, each with a layout
 * rectangle and its own close button, and handles selection, closing, hover and an optional text
 * button at the right edge. Layout runs SetTabRect, which takes a width from GetTabWidth, then
 * places the add button with SetTabAddButL and the close buttons with SetTabCloseBuxL. Painting
 * goes from draw or OnPaint into drawAll. drawAll builds a frame from cached bitmap layers and
 * copies it to the screen in one step. The SelectTab index, the changSl dirty flag and the
 * holdLayout flag, together with leaveTimer, link the mouse handlers to layout and drawing.
 * tabSkin and ButX_Add must be set before any layout or drawing happens.
 */
using CoreUI;
using CoreUI.TabMenu;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace CoreUI.TabMenu
{

    public partial class TabConX : SkyCon
    {
        /// <summary>
        /// Supplies every style, bitmap, color and size the control uses: tab images, close-button
        /// style, font and the tabConf widths and spacing.
        /// </summary>
        public TabSkin tabSkin;
        /// <summary>
        /// Add button that lives in the parent's coordinate space; SetTabAddButL adds this
        /// control's Location to every position it computes.
        /// </summary>
        public ButX ButX_Add;
        /// <summary>
        /// Window whose maximize/restore state is toggled; while it is null, addbutToolEventMaxWin
        /// does nothing.
        /// </summary>
        TabForm form;
        /// <summary>
        /// Narrowest width any unselected tab is given in SetTabRect.
        /// </summary>
        int minTabWidth;
        /// <summary>
        /// Narrowest width the selected tab is given; it is also the width below which
        /// SetTabCloseBuxL hides a tab's close button.
        /// </summary>
        int selTabMinWidth;
        /// <summary>
        /// Tabs in left-to-right order; SelectTab and all event indices are positions in this list.
        /// </summary>
        public List<TabPar> TabList;
        /// <summary>
        /// Dirty flag for the tab layer. draw and AddTab set it, and checkTabBitmap clears it when
        /// it reports that the layer must be repainted.
        /// </summary>
        bool changSl = false; 

        /// <summary>
        /// Raised only by the SelectTab_ setter, after the rectangles have been swapped and the
        /// strip redrawn.
        /// </summary>
        public event SelectTabFunction SelectTabEvent;
        /// <summary>
        /// Raw selected index. Assigning it directly skips the width swap, the close-button update
        /// and SelectTabEvent that SelectTab_ performs.
        /// </summary>
        public int SelectTab;

        /// <summary>
        /// Last pointer position seen by OnMouseMove, read by addbutToolEventMaxWin to tell whether
        /// the pointer was over a tab.
        /// </summary>
        int lastMoveX;
        int lastMoveY;
        /// <summary>
        /// Set to false when a press selects a tab; the next OnMouseUp sets it back to true and
        /// returns at once, so the release that completes a selection is not handled further.
        /// </summary>
        bool formMoveStart;
        bool isTabMouseDown;
        /// <summary>
        /// Created on the first OnMouseLeave that finds holdLayout set, then reused; each tick
        /// re-lays the tabs once.
        /// </summary>
        Timer leaveTimer;
        /// <summary>
        /// Guard for draw: a frame is painted only while this is true, and it is false while a
        /// frame is being painted.
        /// </summary>
        bool drawIdle;
        /// <summary>
        /// Full-size back buffer. Background, tabs and close buttons are composed here and copied
        /// to the screen with a single DrawImage.
        /// </summary>
        Graphics bufGraphics;
        Bitmap bufBitmap;
        /// <summary>
        /// Hit area of the right-edge text button, recomputed by each drawAll when RightButtionText
        /// is non-empty and tested in OnMouseUp.
        /// </summary>
        RectangleF rightButRect;

        /// <summary>
        /// RGB components and ARGB colors for the right button's two looks; drawRightButtion picks
        /// the hover set when the pointer is inside the button and the normal set otherwise.
        /// </summary>
        private static int rightButHoverR = 200;
        private static int rightButHoverG = 240;
        private static int rightButHoverB = 250;
        private static PELVILIAFont rightButFont = FontAwesome.Font9;
        ARGB rightButHoverLine;
        ARGB rightButHoverFill;
        ARGB rightButHoverText;
        private static int rightButR = 200;
        private static int rightButG = 250;
        private static int rightButB = 240;
        ARGB rightButLine;
        ARGB rightButFill;
        ARGB rightButText;
        /// <summary>
        /// Label of the right-edge button; an empty string turns off both its drawing and its
        /// click.
        /// </summary>
        public string RightButtionText;

        /// <summary>
        /// Cached layer sized to the control; rebuilding it after a size change also triggers
        /// SetTabRect, because tab widths depend on the control width.
        /// </summary>
        Bitmap backBitmap;
        Graphics backGraphics;
        /// <summary>
        /// Cached image of all tabs and their text, repainted only when checkTabBitmap reports a
        /// size change or changSl.
        /// </summary>
        Bitmap tabBitmap;
        Graphics tabGraphics;
        /// <summary>
        /// Set by SetTabRect when tabs have been forced up to minTabWidth and may run past the add
        /// button; drawTabs then fades the right edge.
        /// </summary>
        bool tabsAtMinWidth;
        /// <summary>
        /// While true, SetTabAddButL keeps the add button just after the last tab. OnMouseLeave
        /// turns it into a delayed SetTabRect run through leaveTimer.
        /// </summary>
        bool holdLayout;
        /// <summary>
        /// One scratch bitmap reused for every tab's caption. It is defWidth wide and as tall as
        /// one measured glyph, and is created on first use.
        /// </summary>
        Graphics textGraphics;
        Bitmap textBitmap;
        int textHeight;
        Size cacheSize;


        #region

        /// <summary>
        /// Toggles the form between maximized and normal via WinMaxNor, except when the last
        /// pointer position was on a tab. Note that IsInImg may also set that tab's MouseFire as a
        /// side effect.
        /// </summary>
        void addbutToolEventMaxWin(object a, EventArgs b)
        {
            if (form == null)
            {
                return;
            }
            if (IsInImg(lastMoveX, lastMoveY) != -1)
            {
                return;
            }
            form.WinMaxNor();
        }
        #endregion

        #region

        /// <summary>
        /// Copies the position of the current ButX_Add to the new button before replacing it, so
        /// ButX_Add must already be non-null here.
        /// </summary>
        public void init(ButX add,TabForm tabForm)
        {
            form = tabForm;
            add.Init(tabSkin.ButtionTabAdd);
            add.Location = ButX_Add.Location;
            ButX_Add = add;
        }
        #endregion

        #region

        /// <summary>
        /// Compares the string form of each tab's guid with the argument and returns the first
        /// matching index, or -1 when none matches.
        /// </summary>
        public int getTabListP(string guid)
        {
            for (int i = 0; i < TabList.Count; i++)
            {
                if (TabList[i].guid.ToString() == guid)
                {
                    return i;
                }
            }
            return -1;
        }
        #endregion

        #region

        /// <summary>
        /// With newTabIndex -1 or past the end the tab is appended; otherwise it is inserted just
        /// after newTabIndex. When the new tab is not selected and the current selection lies
        /// beyond newTabIndex, SelectTab is bumped so it keeps pointing at the same tab. For
        /// example, with four tabs, SelectTab 3 and newTabIndex 1, the new tab lands at 2 and the
        /// old selection moves to 4. Selection is written through SelectTab directly, so no
        /// selection event is raised here.
        /// </summary>
        public void AddTab(TabPar tab, bool isSelect ,int newTabIndex)
        {
            // The close button is created at the origin; SetTabRect then places it through
            // SetTabCloseBuxL.
            tab.ButX_TabClose = new ButConX(tabSkin.TabXStyle.TabClose, this, new Point(0, 0));
            if (newTabIndex == -1 || newTabIndex >= TabList.Count)
            {
                TabList.Add(tab);
                if (isSelect)
                {
                    SelectTab = TabList.Count - 1;
                }
            }
            else
            {
                if (!isSelect && SelectTab > newTabIndex)
                {
                    SelectTab++;
                }
                TabList.Insert(newTabIndex+1, tab);
                if (isSelect)
                {
                    SelectTab = newTabIndex + 1;
                }               
            }
            tab.ButX_TabClose.OnMouseClick += new ButConX.MouseClickHandler(CloseBut);    
            changSl = true;

            SetTabRect();
            draw();
        }


        #endregion

        #region

        public void CloseTabSelect()
        {
            CloseTab(SelectTab_);
        }
        #endregion

        #region

        /// <summary>
        /// Out-of-range indices do nothing. An OnTabClose handler that returns false vetoes the
        /// close before any state changes.
        /// </summary>
        public bool CloseTab(int i)
        {
            bool isIfCloseTabThenSelectIndex = false;
            if (i > -1 && i < TabList.Count)
            {
                isIfCloseTabThenSelectIndex = true;

                if (TabList.Count > 0)
                {
                    TabPar p = TabList[i];
                    if (OnTabClose != null)
                    {
                        if (OnTabClose(i, p) == false)
                        {
                            return false;
                        }
                    }


                    // Closing the selected tab first moves the selection to its right neighbour,
                    // or to its left one when it is the last tab. This goes through SelectTab_, so
                    // widths are swapped and SelectTabEvent fires while the closed tab is still in
                    // the list.
                    if (i == SelectTab)
                    {
                        if (i < TabList.Count-1)
                        {
                            SelectTab_ = i + 1;
                        }
                        else
                        {
                            SelectTab_ = i - 1;
                        }
                    }



                    // The gap from this tab to the next, its width plus spacing, is removed from
                    // every later tab. SelectTab is then lowered if it points past i, because
                    // RemoveAt shifts those indices down by one. For example, closing selected tab
                    // 1 of four first selects 2, then shifts tabs 2 and 3 left, and SelectTab
                    // becomes 1, which is the same tab after removal.
                    if (TabList.Count > i + 1)
                    {
                        int w = TabList[i + 1].rect.X - TabList[i].rect.X;
                        int start = i + 1;
                        while (start < TabList.Count)
                        {
                            TabList[start].rect.X -= w;
                            TabList[start].ButX_TabClose.Location.X -= w;
                            start++;
                        }

                        if (isIfCloseTabThenSelectIndex)
                        {
                            if (SelectTab > i)
                            {
                                SelectTab -= 1;
                            }
                        }
                    }

                    TabList.RemoveAt(i);

                    draw();
                    if (OnTabChane != null)
                    {
                        if (TabList.Count > 0)
                        {
                            OnTabChane(SelectTab_, TabList[SelectTab_]);
                        }
                        else
                        {
                            OnTabChane(-1, null);
                        }
                    }
                }
                // Tabs keep their shifted positions and the add button stays just after the last
                // tab; a full SetTabRect runs only from the leave timer after the pointer exits.
                holdLayout = true;
                SetTabAddButL();
            }
            return false;
        }



        /// <summary>
        /// Closes only the first tab whose text equals name.
        /// </summary>
        public bool CloseTab(string name)
        {
            for (int i = 0; i < TabList.Count; i++)
            {
                if (TabList[i].text == name)
                {
                    return CloseTab(i);
                }
            }
            return false;
        }
        #endregion

        #region  - SelectTab

        /// <summary>
        /// Changing the selection swaps the widths of the old and new selected tabs and slides the
        /// tabs in between. For example, with old tab 1 at width 150 and new tab 3 at width 100, w
        /// is 50: tab 1 becomes 100 wide, tabs 2 and 3 move left by 50, and tab 3 becomes 150 wide.
        /// Moving left is the mirror case, with tabs shifted right by w. Values equal to the
        /// current index or out of range are ignored. OnTabChane is not raised here; callers raise
        /// it themselves.
        /// </summary>
        public int SelectTab_
        {
            get { return SelectTab; }
            set
            {
                 
                if (SelectTab != value)
                {
                    int sel = value;
                    if (sel >= 0 && sel < TabList.Count)
                    {
                        Rectangle rec1;
                        Rectangle rec2;
                        int w;
                        rec1 = TabList[sel].rect;
                        rec2 = TabList[SelectTab].rect;
                        w = rec2.Width - rec1.Width;

                        if (SelectTab < sel)
                        {
                            for (int i = SelectTab; i <= sel; i++)
                            {
                                if (i == SelectTab)
                                {
                                    TabList[i].rect.Width = rec1.Width;
                                }
                                if (i == sel)
                                {
                                    TabList[i].rect.Width = rec2.Width;
                                }
                                if (i != SelectTab)
                                {
                                    TabList[i].rect.X -= w;
                                }
                            }
                        }
                        else
                        {
                            for (int i = sel; i <= SelectTab; i++)
                            {
                                if (i == sel)
                                {
                                    TabList[i].rect.Width = rec2.Width;
                                }
                                if (i == SelectTab)
                                {
                                    TabList[i].rect.Width = rec1.Width;
                                }
                                if (i != sel)
                                {
                                    TabList[i].rect.X += w;
                                }
                            }
                        }
                        SelectTab = sel;

                        SetTabCloseBuxL();
                        draw();

                        if (SelectTabEvent != null)
                        {
                            SelectTabEvent(sel, TabList[sel]);
                        }
                    }
                }
            }
        }
        #endregion




        // 定义一个TabEventHanel委托，每当TabClose被关闭时，发生TabEvent事件，委托对象可以处理该事件
        public event TabEventHanel OnTabClose;

        /// <summary>
        /// Finds the tab that owns the clicked close button and closes it only when isCloseVislble
        /// is true.
        /// </summary>
        void CloseBut(ButConX a, MouseEventArgs b)
        {
            for (int i = 0; i < TabList.Count; i++)
            {
                if (TabList[i].ButX_TabClose == a)
                {
                    if (a.isCloseVislble)
                    {
                        CloseTab(i);
                        return;
                    }
                }
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            try
            {
                lastMoveX = e.X;
                lastMoveY = e.Y;

                base.OnMouseMove(e);
                // X equal to -10 marks the synthetic move sent by OnMouseLeave. Any real move
                // cancels a pending leave timer and sets holdLayout again, so the next leave
                // restarts the delay.
                if (e.X != -10)
                {
                    if (leaveTimer != null && leaveTimer.Enabled)
                    {
                        leaveTimer.Enabled = false;
                        holdLayout = true;
                    }
                }
                // Besides returning the hit index, IsInImg stores the hover point on a hovered
                // unselected tab.
                int isInImg_ = IsInImg(e.X, e.Y);
                // Over empty space or the selected tab, every hover point is cleared, and a redraw
                // happens only if one was actually set.
                if (isInImg_ == -1 || isInImg_ == SelectTab)
                {

                    bool isFire = false;


                    for (int i = 0; i < TabList.Count; i++)
                    {
                        if (TabList[i].MouseFire != null)
                        {
                            isFire = true;
                            TabList[i].MouseFire = null;
                        }
                    }
                    if (isFire)
                    {
                        draw();
                    }


                    return;
                }
                // Over an unselected tab, hover points on all other tabs are cleared and the strip
                // is redrawn on each move so the hover image follows the pointer.
                for (int i = 0; i < TabList.Count; i++)
                {

                    if (TabList[i].MouseFire != null && i != isInImg_)
                    {
                        TabList[i].MouseFire = null;
                    }


                }
                draw();
            }
            catch (Exception)
            {
                throw;
            }
        }

        public event TabEventHanel2 OnTabChane;

        /// <summary>
        /// Raises OnTabChane for index sel with the tab taken from TabList, so sel must be a valid
        /// index.
        /// </summary>
        public void RunOnTabChaneEvent(int sel, TabPar tab)
        {
            if (OnTabChane != null)
            {
                OnTabChane(sel, TabList[sel]);
            }
        }

        /// <summary>
        /// Pressing an unselected tab selects it and raises OnTabChane, unless the press lands on
        /// that tab's visible close button, which is left to the mouse-up path. Pressing the
        /// selected tab changes nothing here. Exceptions in this path are swallowed.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            isTabMouseDown = true;
            base.OnMouseDown(e);
            {
                int isInimg_ = IsInImg(e.X, e.Y);
                if (-1 != isInimg_ && SelectTab != isInimg_)
                {
                    try
                    {
                        ButConX closeBut = TabList[isInimg_].ButX_TabClose;
                        if (closeBut.bitmap != null)
                        {
                            if (closeBut.isInImg(e.X, e.Y) && closeBut.Vislble)
                            {
                                return;
                            }
                        }
                        {
                            SelectTab_ = isInimg_;
                            formMoveStart = false;
                            draw();
                            if (OnTabChane != null)
                            {
                                OnTabChane(isInimg_, TabList[isInimg_]);
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }

        public event OnEventTabMouseUp OnTabMouseUp;


        /// <summary>
        /// After a press that selected a tab, the release only resets formMoveStart. Otherwise the
        /// release is offered to each close button, and the first one whose ParCon_MouseUp returns
        /// true ends handling. After that OnTabMouseUp fires, and the right button fires when the
        /// base class reports a completed left click inside rightButRect.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            try
            {
                isTabMouseDown = false;

                base.OnMouseUp(e);

                if (!formMoveStart)
                {
                    formMoveStart = true;
                    return;
                }

                for (int i = 0; i < TabList.Count; i++)
                {
                    if (TabList[i].ButX_TabClose.bitmap != null)
                    {
                        if (TabList[i].ButX_TabClose.ParCon_MouseUp(e))
                        {
                            return;
                        }
                    }
                }
                if (OnTabMouseUp != null)
                {
                    OnTabMouseUp(e);
                }

                if (MouseLeftUPisDOW)
                {
                    if (RightButtionText != "")
                    {
                        if (Dr.RectInP(rightButRect, MouseX, MouseY) && RightButtionEvent != null)
                        {
                            RightButtionEvent(RightButtionText);
                        }
                    }
                }


            }
            catch (Exception)
            {


            }
        }

        public event ButtionFunction RightButtionEvent;

        /// <summary>
        /// If holdLayout is set, a one-second timer is started to re-lay the tabs. A synthetic move
        /// at (-10, -10) then clears every hover state without cancelling that timer.
        /// </summary>
        protected override void OnMouseLeave(EventArgs e)
        {
            try
            {

                if (holdLayout)
                {
                    holdLayout = false;
                    if (leaveTimer == null)
                    {
                        leaveTimer = new Timer();
                        leaveTimer.Interval = 1000;

 
                        leaveTimer.Tick += new EventHandler(Fn_Oss);//添加事件
                    }
                    leaveTimer.Enabled = true;//制动定时
                    leaveTimer.Start();
                }
                OnMouseMove(new MouseEventArgs(MouseButtons.None, 0, -10, -10, -10));
                draw();
                base.OnMouseLeave(e);
            }
            catch (Exception)
            {

                throw;
            }
        }

        /// <summary>
        /// Timer tick: recomputes the layout, redraws and stops the timer, so each start produces
        /// one re-layout.
        /// </summary>
        private void Fn_Oss(object a, EventArgs b)
        {
            SetTabRect();
            draw();
            leaveTimer.Stop();
        }

        /// <summary>
        /// A point counts as on a tab only when it is inside the tab's rectangle and also on a hit
        /// pixel of the skin image (the selected or unselected bitmap), tested in tab-local
        /// coordinates. The first match in list order is returned. Lower indices are drawn over
        /// higher ones in drawTabs, so overlapping unselected tabs resolve to the one on top. A hit
        /// on an unselected tab also records the local point as its MouseFire.
        /// </summary>
        public int IsInImg(int x, int y)
        {
            for (int i = 0; i < TabList.Count; i++)
            {
                TabPar tabT = TabList[i];
                if (x < tabT.rect.X || y < tabT.rect.Y || x >= tabT.rect.X + tabT.rect.Width)
                {
                    continue;
                }
                if (y >= tabT.rect.Y + tabT.rect.Height)
                {
                    continue;
                }
                System.Drawing.Bitmap bp;
                if (SelectTab == i)
                {
                    bp = tabSkin.TabXStyle.TabStyleSel.GetBitMap();
                }
                else
                {
                    bp = tabSkin.TabXStyle.TabStyle.GetBitMap();
                }
                MousePoint point = new MousePoint(x - tabT.rect.X, y - tabT.rect.Y);
                if (!SX.isInImg(point.x, point.y, bp, ClickType.PixeYes))
                {
                    continue;
                }
                if (i != SelectTab)
                {
                    TabList[i].MouseFire = point;
                }
                return i;
            }
            return -1;
        }

        #region


        bool canDraw(Graphics g)
        {
 
            return true;
        }




        /// <summary>
        /// Marks the tab layer dirty and paints right away through CreateGraphics instead of
        /// waiting for a paint message. Exceptions are swallowed, and drawIdle is restored in
        /// finally so one failed frame does not block later ones.
        /// </summary>
        public void draw()
        {
            changSl = true;
            if (!drawIdle)
            {
                return;
            }
            try
            {
                drawIdle = false;
                using (Graphics g = CreateGraphics())
                {
                    drawAll(g);
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                drawIdle = true;
            }
        }


        /// <summary>
        /// Nothing is drawn at design time. The frame is built in layers: background color, back
        /// layer, tabs, then close buttons. It is copied to the screen, and the right button is
        /// drawn straight onto g on top.
        /// </summary>
        private void drawAll(Graphics g)
        {
            if (CoreSYS.OSEnvironment.IsInDesignMode())
            {
                return;
            }
            if (!canDraw(g))
            {
                return;
            }


            // The back buffer is created on first use, and the old bitmap and graphics are
            // disposed before a replacement is made.
            if (bufGraphics == null || backBitmap.Width != Width || backBitmap.Height != Height)
            {
                if (bufGraphics != null)
                {
                    bufGraphics.Dispose();
                    bufBitmap.Dispose();
                }
                bufBitmap = new Bitmap(Width, this.Height);
                bufGraphics = Graphics.FromImage(bufBitmap);
            }
            Dr.DrawRectangleFill(new Rectangle(0, 0, Width, Height), bufGraphics, tabSkin.TabColorBack);

            drawBack(bufGraphics);
            drawTabs(bufGraphics);
            this.drawCloseButs(bufGraphics);
            g.DrawImage(bufBitmap, 0, 0);

            // The right button is sized from the measured text: Height minus 3 tall, text width
            // plus 2 wide, and 4 pixels from the right edge. For example, with Width 800 and text
            // 60 wide it is 62 wide at X 734.
            if (RightButtionText != "")
            {
                SizeF letter = g.MeasureString(RightButtionText, rightButFont.Font);
                int dr8 = Height - 3;
                int dr9 = (int)letter.Width + 2;
                rightButRect = new RectangleF(this.Width - dr9 - 4, 1, dr9, dr8);

                drawRightButtion(g, rightButRect, RightButtionText);
            }
        }



        /// <summary>
        /// The frame is always drawn at the original rectangle. While the button is hovered and
        /// pressed only the text rectangle is offset by one pixel, which gives a pressed look.
        /// </summary>
        void drawRightButtion(Graphics g, RectangleF rect, string text)
        {
            RectangleF withd = rect;
            bool isIn = Dr.RectInP(rect, MouseX, MouseY);
            if (isIn && this.isMouseLeftDown)
            {
                rect.Offset(1, 1);
            }

            if (isIn)
            {
                Dr.DrawRoundedRectangle(withd, 1, g, this.rightButHoverLine, this.rightButHoverFill);
                Dr.DrawString(text, rightButFont, rightButHoverText, rect, g, AliType.中, AliType.中);
            }
            else
            {
                Dr.DrawRoundedRectangle(withd, 1, g, this.rightButLine, this.rightButFill);
                Dr.DrawString(text, rightButFont, rightButText, rect, g, AliType.中, AliType.中);
            }
        }



        /// <summary>
        /// Only visible close buttons are painted; visibility is decided in SetTabCloseBuxL.
        /// </summary>
        void drawCloseButs(Graphics g)
        {

            for (int i = 0; i < TabList.Count; i++)
            {
                if (TabList[i].ButX_TabClose.Vislble)
                {
                    TabList[i].ButX_TabClose.Draw(g);

                }

            }
        }

        /// <summary>
        /// Places the add button on every frame. The back layer is rebuilt and the tabs re-laid
        /// only when the control size differs from the cached bitmap.
        /// </summary>
        void drawBack(Graphics g1)
        {
            SetTabAddButL();
            if (backGraphics == null || backBitmap.Width != Width || backBitmap.Height != Height)
            {
                if (backGraphics != null)
                {
                    backBitmap.Dispose();
                    backGraphics.Dispose();
                }

                backBitmap = new Bitmap(Width, Height);
                backGraphics = Graphics.FromImage(backBitmap);
                SetTabRect();
            }
            g1.DrawImage(backBitmap, 0, 0);
        }






        /// <summary>
        /// Returns true when the tab layer must be repainted: either it was just recreated for a
        /// new size, or changSl was set. Reading changSl also clears it.
        /// </summary>
        private bool checkTabBitmap()
        {
            if (tabBitmap == null || tabBitmap.Width != Width || tabBitmap.Height != this.Height)
            {
                if (tabBitmap != null)
                {
                    tabBitmap.Dispose();
                    tabGraphics.Dispose();
                }

                tabBitmap = new Bitmap(Width, Height);

                tabGraphics = Graphics.FromImage(tabBitmap);

                return true;
            }
            else if (changSl)
            {

                changSl = false;
                return true;


            }

            return false;
        }




        /// <summary>
        /// With no tabs, the add button sits at x 10, centered on the tab height. Otherwise it is
        /// centered on the last tab's height. When tabs are at default width or holdLayout is set,
        /// it follows the last tab by AddButPy, clamped to the right edge. Otherwise it is pinned
        /// to the right edge. For example, with Location 0, Width 800, a button 30 wide and a last
        /// tab at 300 with width 150 and AddButPy 5, it goes to 455; the clamp limit is 770.
        /// </summary>
        public void SetTabAddButL()
        {
            if (this.TabList.Count == 0)
            {
                TabXStyle tabX = this.tabSkin.TabXStyle;
                int y0 = this.Location.Y + (int)(tabX.TabStyle.GetHeight() * 0.5f - (float)this.ButX_Add.Height * 0.5f);
                ButX_Add.Location = new Point(10, y0);
                return;
            }
            TabConf tabConf = this.tabSkin.tabConf;
            int num = this.TabList.Count - 1;
            int num3 = this.Location.Y + (int)(this.TabList[num].rect.Height * 0.5f - (float)this.ButX_Add.Height * 0.5f);
            int num4;
            if (this.GetTabWidth() == tabConf.defWidth || this.holdLayout)
            {
                num4 = this.Location.X + this.TabList[num].rect.X + this.TabList[num].rect.Width + tabConf.AddButPy;
                int num6 = this.Width - this.ButX_Add.Width;
                if (num4 > num6 + this.Location.X)
                {
                    num4 = this.Width - this.ButX_Add.Width + this.Location.X;
                }
            }
            else
            {
                num4 = this.Width - this.ButX_Add.Width + this.Location.X;
            }

            if (this.ButX_Add.Location.X != num4 || this.ButX_Add.Location.Y != num3)
            {
                ButX_Add.Location = new Point(num4, num3);
            }
        }



        /// <summary>
        /// Space for tabs is Width minus the add button and 8 pixels, shared equally after spacing
        /// and capped at defWidth. For example, Width 800, add button 30, py 2 and four tabs give
        /// (762 - 7) / 4 = 188.75. When the share falls below selTabMinWidth, the selected tab is
        /// given selTabMinWidth and the rest is split among the other Count - 1 tabs.
        /// </summary>
        public float GetTabWidth()
        {
            TabConf tabConf = this.tabSkin.tabConf;

            float num = tabConf.defWidth;
            float y;
            {
                float x = this.Width - this.ButX_Add.Width - 8f;
                y = x;
                y = (y - (tabConf.py * this.TabList.Count - 1)) / this.TabList.Count;
                if (y < num)
                {
                    num = y;
                }
            }
            if (num < selTabMinWidth)
            {
                float x = this.Width - this.ButX_Add.Width - 8 - selTabMinWidth;
                num = (x - tabConf.py * this.TabList.Count) / (this.TabList.Count - 1);
            }
            return num;
        }

        #endregion

        /// <summary>
        /// Tabs are first laid out at the shared width, each at i * (w + py). If that width is
        /// below minTabWidth, every tab is set to minTabWidth even if the strip then overflows. The
        /// selected tab, and any other tab still too narrow, are then widened, with all later tabs
        /// pushed right by the amount added. The pass ends by placing close buttons.
        /// </summary>
        public void SetTabRect()
        {
            this.tabsAtMinWidth = false;
            if (this.TabList.Count == 0)
            {
                return;
            }
            TabXStyle tabX = this.tabSkin.TabXStyle;
            TabConf tabConf = this.tabSkin.tabConf;
            float w = GetTabWidth();
            int i;


            for (i = 0; i < this.TabList.Count; i++)
            {
                this.TabList[i].rect = new Rectangle((int)(w * i + tabConf.py * i), 0, (int)w, tabX.TabStyle.GetHeight());
            }
            this.SetTabAddButL();

            if (w < minTabWidth)
            {
                this.tabsAtMinWidth = true;
                for (int i2 = 0; i2 < this.TabList.Count; i2++)
                {
                    this.TabList[i2].rect = new Rectangle(minTabWidth * i2 + tabConf.py * i2, 0, minTabWidth, tabX.TabStyle.GetHeight());
                }
            }

            for (int g = 0; g < this.TabList.Count; g++)
            {
                if (g == SelectTab && this.TabList[g].rect.Width < selTabMinWidth)
                {
                    int add = selTabMinWidth - this.TabList[g].rect.Width;
                    this.TabList[g].rect.Width = selTabMinWidth;
                    for (int k = g + 1; k < this.TabList.Count; k++)
                    {
                        this.TabList[k].rect.X += add;
                    }
                }
                else if (this.TabList[g].rect.Width < minTabWidth)
                {
                    int add = minTabWidth - this.TabList[g].rect.Width;
                    this.TabList[g].rect.Width = minTabWidth;
                    this.tabsAtMinWidth = true;
                    for (int o = g + 1; o < this.TabList.Count; o++)
                    {
                        this.TabList[o].rect.X += add;
                    }
                }
            }

            // When the width is neither the default nor the minimum and the last tab's right edge
            // misses the available end, the gap num7 is measured. If num7 exceeds Count - 2 the
            // adjustment is skipped. Otherwise each of num7 one-pixel steps narrows one tab before
            // the last and shifts the tabs after it left by one, and the final line moves the last
            // tab back right by num7.
            if (w != tabConf.defWidth && tabsAtMinWidth == false)
            {
                if (this.TabList[this.TabList.Count - 1].rect.X + this.TabList[this.TabList.Count - 1].rect.Width != this.Width - this.ButX_Add.Width - 8)
                {
                    int num6 = 0;
                    int num7 = this.Width - this.ButX_Add.Width - this.TabList[this.TabList.Count - 1].rect.X - this.TabList[this.TabList.Count - 1].rect.Width;

                    if (this.TabList.Count - 2 - num7 < 0)
                    {
                        this.SetTabCloseBuxL();
                        return;
                    }
                    num6 = num7;
                    while (num6 > 0)
                    {


                        this.TabList[TabList.Count - num6 - 1 - 1].rect.Width--;
                        int num5 = TabList.Count - num6;
                        while (num5 < TabList.Count)
                        {
                            TabList[num5].rect.X--;
                            num5++;
                        }
                        num6--;
                    }
                    this.TabList[this.TabList.Count - 1].rect.X += num7;
                }
            }
            this.SetTabCloseBuxL();
        }




        /// <summary>
        /// Each close button is right-aligned inside its tab, inset by the skin's right border
        /// width, and centered vertically. Buttons on tabs narrower than selTabMinWidth are hidden,
        /// but the selected tab's button is always shown.
        /// </summary>
        public void SetTabCloseBuxL()
        {

            TabXStyle style = this.tabSkin.TabXStyle;
            for (int i = 0; i < this.TabList.Count; i++)
            {
                Rectangle rectangle = this.TabList[i].rect;
                if (!(style.TabClose == null))
                {
                    this.TabList[i].ButX_TabClose.Location = new Point(rectangle.X + rectangle.Width - style.TabClose.ImgNor.Width - style.TabStyle.GetRightWidth(), (int)(style.TabStyle.GetHeight() * 0.5f - style.TabClose.ImgNor.Height * 0.5f));
                }
            }
            for (int j = 0; j < this.TabList.Count; j++)
            {
                if (this.TabList[j].rect.Width < selTabMinWidth)
                {
                    this.TabList[j].ButX_TabClose.Vislble = false;
                }
                else
                {
                    this.TabList[j].ButX_TabClose.Vislble = true;
                }
            }
            int sel = this.SelectTab;
            this.TabList[sel].ButX_TabClose.Vislble = true;
        }




        /// <summary>
        /// Tabs narrower than 44 pixels get no caption. The caption is drawn 12 pixels in from the
        /// tab's left edge and vertically centered, plus 2. When the close button has a bitmap, the
        /// caption fades out before it. For example, if the button is 112 pixels from the tab's
        /// left edge, the usable width is 100: alpha falls from full at column 80 to zero at column
        /// 100, and all columns past that are cleared.
        /// </summary>
        private void drawTabText(TabPar tabPar)
        {
            if (tabPar.rect.Width < 44)
            {
                return;
            }
            if (textGraphics == null)
            {
                // A single glyph is measured once to fix the caption bitmap height, which is
                // reused for every tab.
                Size textSize = TextRenderer.MeasureText(tabGraphics, "龘", tabSkin.TabXStyle.FontPELVILIA.GetFont(), new Size(0, 0), TextFormatFlags.NoPadding);
                textBitmap = new Bitmap(tabSkin.tabConf.defWidth, textSize.Height);
                textGraphics = Graphics.FromImage(textBitmap);
                textHeight = textSize.Height;
                SX.SetTextRender(textGraphics);
            }
            textGraphics.Clear(Color.FromArgb(0, 0, 0, 0));

            textGraphics.DrawString(tabPar.text, tabSkin.TabXStyle.FontPELVILIA.GetFont(), tabSkin.TabXStyle.FontColor.GetBrush(), 0f, 0f);

            int num = 12;
            int sDriwidth = tabPar.ButX_TabClose.Location.X - tabPar.rect.X - num;
            int X = tabPar.rect.X + num;
            int Y = (int)(tabPar.rect.Height * 0.5f - textHeight * 0.5f) + 2;
            if (tabPar.ButX_TabClose.bitmap != null)
            {
                int width = sDriwidth;
                int m22 = 20;
                if (m22 > textBitmap.Width)
                {
                    m22 = textBitmap.Width - 1;
                }
                int start = width - m22;
                float step = 1f / m22;
                if (start < 0)
                {
                    start = 0;
                }
                int n = m22;
                for (int x = start; x < textBitmap.Width; x++)
                {
                    for (int j = 0; j < textBitmap.Height; j++)
                    {
                        if (n < 0)
                        {
                            textBitmap.SetPixel(x, j, Color.FromArgb(0, 0, 0, 0));
                        }
                        else
                        {
                            Color color = textBitmap.GetPixel(x, j);
                            float t = step * n;
                            textBitmap.SetPixel(x, j, Color.FromArgb((int)(color.A * t), color.R, color.G, color.B));
                        }
                    }
                    n--;
                }
            }
            tabGraphics.DrawImage(textBitmap, X, Y);
        }



        /// <summary>
        /// The layer is repainted only when checkTabBitmap asks for it. Unselected tabs are drawn
        /// from last to first, so lower indices overlap higher ones. A hovered tab uses the fire
        /// image at its MouseFire point. The selected tab and its caption are drawn last, on top.
        /// </summary>
        private void drawTabs(Graphics g)
        {
            if (checkTabBitmap())
            {
                TabXStyle style = this.tabSkin.TabXStyle;
                tabGraphics.Clear(Color.FromArgb(0, 0, 0, 0));
                if (TabList.Count == 0)
                {
                    return;
                }
                for (int i = TabList.Count - 1; i >= 0; i--)
                {
                    if (i != SelectTab)
                    {
                        if (TabList[i].MouseFire != null)
                        {
                            style.TabStyle.Draw(tabGraphics, TabList[i].rect, (Bitmap)tabSkin.TabXStyle.TabFireStyle.Img, TabList[i].MouseFire);
                        }
                        else
                        {
                            style.TabStyle.Draw(tabGraphics, TabList[i].rect);
                        }
                        drawTabText(TabList[i]);
                    }
                }
                style.TabStyleSel.Draw(tabGraphics, TabList[SelectTab].rect);
                drawTabText(TabList[SelectTab]);

                // When minimum-width tabs run past the add button, the right edge of the layer is
                // faded so tabs do not show under the button. For example, with Width 800 and a
                // button 30 wide, columns 767 to 770 step alpha from full down to zero and columns
                // 771 onward are cleared.
                if (tabsAtMinWidth)
                {
                    TabPar last = TabList[TabList.Count - 1];
                    int right = Location.X + last.rect.X + last.rect.Width + tabSkin.tabConf.AddButPy;
                    if (right > ButX_Add.Location.X)
                    {
                        int fade = 3;
                        float step = 1f / fade;
                        int n = fade;
                        for (int x = Width - ButX_Add.Width - fade; x < Width; x++)
                        {
                            for (int j = 0; j < Height; j++)
                            {
                                if (x < 0 || j < 0)
                                {
                                    continue;
                                }
                                if (n < 0)
                                {
                                    tabBitmap.SetPixel(x, j, Color.FromArgb(0, 0, 0, 0));
                                }
                                else
                                {
                                    Color color = tabBitmap.GetPixel(x, j);
                                    float t = step * n;
                                    tabBitmap.SetPixel(x, j, Color.FromArgb((int)(color.A * t), color.R, color.G, color.B));
                                }
                            }
                            n--;
                        }
                    }
                }
            }
            g.DrawImage(tabBitmap, 0, 0);
        }

        #region

        /// <summary>
        /// Repaints from the cached layers. OnPaint does not set changSl, so the tab layer is
        /// reused unless the size changed or a draw call marked it dirty.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            drawAll(e.Graphics);
        }
        #endregion

    }
}
