/*
 * Draws a tree of RalvoDor item pages as a scrolling list inside a custom control and turns mouse
 * input into list events. Painting runs first: OnPaint calls DrawPage, which lays out the title,
 * the body and the pull-out menus and, through DrawItems and DrawItem, records each row's hit
 * rectangles and the hovered SelectItem that the mouse handlers read later. A press stores the
 * parsed target, and a release counts only if ParseEvent yields the same target again; it may then
 * start a page slide, toggle or expand a row, and it raises EventListView and the page's RunEvent.
 * Check_Timer, called each frame through ConMove, advances the slide, the wheel momentum, the
 * overscroll spring-back and the scrollbar fade.
 */
#pragma warning disable
using CoreSYS;
using HelpEditLib;
using RalvoDor;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using static CoreSYS.OSEnvironment;

namespace CoreUI
{

    public partial class SkyListView : SkyCon
    {

        #region 成员:  字段  ---->

        /// <summary>
        /// The page on show, read by almost every draw and hit test. During a slide OnPaint
        /// switches it between fromPage and toPage, and it keeps whichever was drawn last until
        /// Check_Timer settles it on toPage.
        /// </summary>
        public RalvoDor.ItemPage page;
        /// <summary>
        /// The root page. init sets it, GotoPage makes it the upPage of a page it jumps to, and
        /// both pull-out menus list its items. Showing any other page turns on expanded mode
        /// (isAllExp).
        /// </summary>
        public RalvoDor.ItemPage mainPage;

        /// <summary>
        /// The slide under way. Add brings the new page in from the right, Del brings the target in
        /// from the left, and None draws a single page.
        /// </summary>
        PageMove pageMove;
        RalvoDor.ItemPage fromPage;
        RalvoDor.ItemPage toPage;
        /// <summary>
        /// Slide progress. A new slide sets it to 1, Check_Timer steps it down to 0 through
        /// animSteps, and OnPaint turns it into the x offsets of the two pages.
        /// </summary>
        double animProgress;
        /// <summary>
        /// Momentum in scrollBar units per frame. The wheel adds to it, Check_Timer subtracts it
        /// from scrollBar each frame and decays it, and any press sets it to zero. A positive value
        /// moves toward the top (scrollBar 0).
        /// </summary>
        public double movePyl;
        /// <summary>
        /// Opacity of the scrollbar thumb, from 0 to 1. It goes to 1 whenever scrollBar changes,
        /// fades by 5% a frame and is drawn at alpha 90 at most.
        /// </summary>
        double scrollBarAlpha;
        int frameIndex;
        // A slide's frames: the eased progress from 1 down to 0, one step a frame (20 frames).
        List<double> animSteps = Enumerable.Range(1, 20).Select(i => Math.Pow(1 - i / 20.0, 2)).ToList();
        /// <summary>
        /// Target parsed at press time. A release fires only if it parses to the same target, and a
        /// move of 2 px or more in either axis clears it, which cancels the click.
        /// </summary>
        EventDat downEvent;
        MouseEventArgs downArgs;
        /// <summary>
        /// Set by a left press so that the first move afterwards only records its position, instead
        /// of scrolling by the distance from a stale one.
        /// </summary>
        bool isDragStart;
        int lastMouseX;
        int lastMouseY;
        /// <summary>
        /// Whether the Steep tip for a row's right button is up, so that it is shown once per hover
        /// and hidden when the pointer leaves.
        /// </summary>
        bool isTipShow;
        /// <summary>
        /// When true, mouse movement gives this control keyboard focus unless one of the drawn
        /// rows' text boxes has it.
        /// </summary>
        public bool isMouseFocus;
        /// <summary>
        /// Row area below the title for the DrawPage call in progress. DrawItem narrows it for
        /// indentation and then restores it, and the scroll-height math reads its height.
        /// </summary>
        Rectangle bodyRect;
        /// <summary>
        /// Title strip of the page being drawn, moved down by titleOffset. Its Y and its height
        /// also size the top menu area.
        /// </summary>
        Rectangle titleRect;
        Rectangle topMenuRect;
        Rectangle backButtonRect;
        Rectangle homeButtonRect;
        /// <summary>
        /// Area where clicks are swallowed and row hover is suppressed. DrawTitle makes it 1 px
        /// larger than the title on every side.
        /// </summary>
        Rectangle titleBarRect;
        // The title bar's height: its back and right buttons are 32 px squares.
        int titleHeight = 32;
        /// <summary>
        /// How far the title has been dragged down, in pixels. It opens the top menu and eases back
        /// to 0 once the button is up.
        /// </summary>
        double titleOffset;
        /// <summary>
        /// Whether the current press began on the title. If so, drags move the title instead of
        /// scrolling.
        /// </summary>
        bool isTitleDown;
        ARGB menuBackColor;
        ARGB menuTitleColor;
        ARGB menuDownBackColor;
        ARGB menuDownFontColor;
        ARGB menuFontColor;
        /// <summary>
        /// Root item picked in a pull-out menu while the left button is held. The next release
        /// jumps to its bodyPage with GotoPage instead of handling a click.
        /// </summary>
        public RalvoDor.ItemBase GotoItemBase;
        static ARGB titleBackColor = new ARGB(0, 117, 117, 118);
        ARGB titleFontColor;
        ARGB titleIconColor;
        ARGB titleIconHoverColor;
        ARGB titleIconDownColor;
        List<ARGB> shadowColors;
        /// <summary>
        /// Row under the pointer at the last paint, set by DrawItem. ParseEvent and the mouse
        /// handlers rely on it, so hit testing is only as current as the last paint.
        /// </summary>
        public RalvoDor.ItemBase SelectItem;
        /// <summary>
        /// When set to a row, that row is drawn and selected as hovered wherever the pointer is,
        /// unless the pointer is on the title bar.
        /// </summary>
        public RalvoDor.ItemBase selectItemBase;
        static int colorR1 = 200;
        static int colorG1 = 250;
        static int colorB1 = 0;
        ARGB buttonLineColor;
        ARGB buttonBackColor;
        ARGB buttonFontColor;
        static int colorR2 = 200;
        static int colorG2 = 240;
        static int colorB2 = 0;
        ARGB buttonHoverLineColor;
        ARGB buttonHoverBackColor;
        ARGB buttonHoverFontColor;
        ARGB switchOnColor;
        ARGB hintHoverBackColor;
        ARGB hintHoverFontColor;
        ARGB hintBackColor;
        ARGB hintLineColor;
        ARGB hintFontColor;
        ARGB hintDeleteFontColor;
        ARGB hintNormalFontColor;

        enum PageMove
        {
            None = 0,
            Add = 1,
            Del = 2,
        }

        #endregion

        #region 方法:  是否显示全部  
        /// <summary>
        /// Every page other than the root is shown in expanded mode. There, rows with a body page
        /// open in place instead of sliding, and the pull-out menus are drawn.
        /// </summary>
        public bool isAllExp => page != mainPage;
        #endregion

        #region 方法:  初始化  
        /// <summary>
        /// When no root is given, the page returned by ItemPage.CreateTestDate becomes the root;
        /// either way the root is shown at once.
        /// </summary>
        public void init(ItemPage mainPage = null)
        {
            if (mainPage == null)
                mainPage = ItemPage.CreateTestDate();
            this.mainPage = mainPage;
            page = mainPage;
        }
        #endregion

        #region 方法:  初始化数据  
        /// <summary>
        /// Hooks up the mouse handlers, registers the per-frame callback and sets the palette. It
        /// ends by calling init(), so a caller shows its own pages by calling init again with them.
        /// </summary>
        public SkyListView()
        {
            MouseWheel += ListView_MouseWheel;
            MouseDown += 鼠标按下;
            MouseUp += 鼠标松动;
            MouseMove += 鼠标移动;
            // 滑动、回弹、翻页动画每帧由 ConMove 的帧循环调用
            ConMove.m.AddCon(this, Check_Timer);
            base.Font = new System.Drawing.Font("宋体", 15f);
            // The title bar, menu, buttons, switches and hints draw in the palette's own colours.
            menuBackColor = new ARGB(245, 245, 245);
            menuTitleColor = new ARGB(100, 100, 100);
            menuDownBackColor = new ARGB(223, 236, 255);
            menuDownFontColor = new ARGB(0, 0, 0);
            menuFontColor = new ARGB(80, 80, 80);
            titleFontColor = new ARGB(0, 0, 0);
            titleIconColor = new ARGB(100, 100, 100);
            titleIconHoverColor = new ARGB(0, 90, 255);
            titleIconDownColor = new ARGB(0, 0, 0);
            buttonLineColor = new ARGB(200, 200, 200);
            buttonBackColor = new ARGB(253, 253, 253);
            buttonFontColor = new ARGB(80, 80, 80);
            buttonHoverLineColor = new ARGB(0, 90, 255);
            buttonHoverBackColor = new ARGB(223, 236, 255);
            buttonHoverFontColor = new ARGB(0, 0, 0);
            switchOnColor = new ARGB(0, 182, 4);
            hintHoverBackColor = new ARGB(223, 236, 255);
            hintHoverFontColor = new ARGB(0, 0, 0);
            hintBackColor = new ARGB(253, 253, 253);
            hintLineColor = new ARGB(200, 200, 200);
            hintFontColor = new ARGB(80, 80, 80);
            hintDeleteFontColor = new ARGB(255, 0, 0);
            hintNormalFontColor = new ARGB(80, 80, 80);
            init();
        }
        #endregion

        #region 方法:  滚动条移动事件..  
        /// <summary>
        /// Adds wheel input to movePyl rather than moving the view directly; Check_Timer applies
        /// it. It returns at once when the content fits, because the scrollable height is then zero
        /// or negative.
        /// </summary>
        void ListView_MouseWheel(object a, MouseEventArgs b)
        {
            if (移动区域高度 <= 0)
                return;

            // One notch (delta 120) is worth half a first-row height, as a fraction of the
            // scrollable height. Example: a 40 px row over 400 px of scrollable height gives 0.05.
            // Wheel up is positive, which scrolls toward the top.
            double step = b.Delta / 120d * DrawBaseNodes[0].Height * 0.5 / 移动区域高度;

            // Past the bottom and pushing further down, d works out to scrollBar itself, so the
            // step is scaled by scrollBar * 0.5. Example: at 1.2, d is -0.2 and then 1.2, and the
            // step is multiplied by 0.6.
            if (page.scrollBar > 1 && step < 0)
            {
                double d = 1 - page.scrollBar;
                if (d > 1)
                    d = 0.05;
                else
                    d = 1 - d;
                step *= d * 0.5;
            }

            // Past the top and pushing further up, the step is scaled by (1 - |scrollBar|) * 0.5,
            // and by 0.005 once the view is more than a whole height past. Example: at -0.2 the
            // factor is 0.8 * 0.5 = 0.4.
            if (page.scrollBar < 0 && step > 0)
            {
                double d = Math.Abs(page.scrollBar);
                if (d > 1)
                    d = 0.01;
                else
                    d = 1 - d;
                step *= d * 0.5;
            }

            // A notch against the current momentum only stops that momentum and is otherwise
            // dropped, so a reversal takes one notch to brake and the next one to move.
            if (step > 0 && movePyl < 0)
            {
                movePyl = 0;
                return;
            }
            if (step < 0 && movePyl > 0)
            {
                movePyl = 0;
                return;
            }

            movePyl = movePyl + step;
        }
        #endregion

        #region 方法:  每帧动画  
        /// <summary>
        /// Called every frame by ConMove. Each block advances its own state by one frame, and the
        /// control repaints only if the title, the slide or the fade changed; scroll changes
        /// repaint through the scrollBar setter.
        /// </summary>
        private void Check_Timer()
        {
            bool isInvalidate = false;

            // While the button is up, the dragged title eases back by 15% a frame and snaps to 0
            // below half a pixel. Example: 20 becomes 17, then 14.45. A negative offset snaps at
            // once, since it is already below 0.5.
            if (!isMouseLeftDown && titleOffset != 0)
            {
                titleOffset *= 0.85;
                if (titleOffset < 0.5)
                {
                    titleOffset = 0;
                }
                isInvalidate = true;
            }

            if (pageMove != PageMove.None)
            {
                // The thumb is hidden for the whole slide.
                scrollBarAlpha = 0;
                // animProgress runs from 1 down to 0; it jumps to the first step in animSteps
                // below the current value, so the descending steps advance it one frame at a time.
                foreach (double step in animSteps)
                {
                    if (step < animProgress)
                    {
                        animProgress = step;
                        break;
                    }
                }
                // The last value in animSteps is exactly 0, so a slide ends on its 20th frame. The
                // shown page then becomes toPage, and the text boxes of the page left behind are
                // removed from Controls if its isDelCon is set, or only hidden otherwise.
                if (animProgress < 0.0001)
                {
                    pageMove = PageMove.None;
                    page = toPage;
                    animProgress = 0;
                    foreach (ItemBase item in fromPage.Items)
                    {
                        if (item.textBox == null)
                            continue;
                        if (fromPage.isDelCon)
                            Controls.Remove(item.textBox);
                        else
                            item.textBox.Visible = false;
                    }
                }
                isInvalidate = true;
            }

            // Scroll physics run only while the button is up, because a drag sets scrollBar
            // directly.
            if (!isMouseLeftDown)
            {
                // With no momentum, overscroll springs back by 20% of the gap each frame. When the
                // content is shorter than the body, the view is pulled to 0 from either side.
                // Otherwise values below 0 return to 0 and values above 1 return to 1. Example:
                // 1.5 becomes 1.4, then 1.32.
                if (movePyl == 0)
                {
                    if (移动区域高度 < 0)
                    {
                        if (page.scrollBar < -0.001)
                            scrollBar += Math.Abs(scrollBar) * 0.2;
                        else if (page.scrollBar > 0.001)
                            scrollBar -= Math.Abs(scrollBar) * 0.2;
                    }
                    else if (Math.Abs(page.scrollBar) > 0.0001)
                    {
                        if (page.scrollBar < -0.0001)
                            scrollBar += Math.Abs(scrollBar) * 0.2;
                        else if (page.scrollBar > 1.0001)
                            scrollBar += (1 - scrollBar) * 0.2;
                    }
                }
                else
                {
                    // Momentum moves scrollBar and then decays by 0.85 a frame, or by 0.6 while it
                    // carries the view further past either end.
                    double g = 0.85;
                    scrollBar -= movePyl;
                    if (page.scrollBar < 0 && movePyl > 0)
                        g = 0.6;
                    else if (page.scrollBar > 1 && movePyl < 0)
                        g = 0.6;

                    movePyl *= g;
                    // Stops once a frame's move is under 0.8 px, or when the value is not finite.
                    // Example: 0.05 over 400 px is 20 px a frame, and it drops below 0.8 px after
                    // 20 frames (20 × 0.85^20 ≈ 0.78).
                    if (Math.Abs(movePyl) * 移动区域高度 < 0.8 || double.IsInfinity(movePyl) || double.IsNaN(movePyl))
                    {
                        movePyl = 0;
                        NotifyFastMove(true);
                    }
                    else
                    {
                        NotifyFastMove(false);
                    }
                }
            }

            // Fading the thumb by 0.95 a frame takes it from 1 to 0.01 in about 90 frames.
            // DrawItems stops drawing it earlier, once 90 × alpha is 1 or less.
            if (scrollBarAlpha > 0.01)
            {
                scrollBarAlpha *= 0.95;
                isInvalidate = true;
            }

            if (isInvalidate)
                Invalidate();
        }
        #endregion

        #region 方法:  通知是否允许快速移动  
        void NotifyFastMove(bool a)
        {
        }
        #endregion

        #region 方法:  鼠标按下事件  
        /// <summary>
        /// The press is parsed before the button check, so right clicks also get a downEvent and
        /// can fire on release. Any press stops momentum, but only the left button starts a drag.
        /// </summary>
        void 鼠标按下(object a, MouseEventArgs b)
        {
            isTitleDown = Dr.RectInP(titleRect, MouseX, MouseY);
            downEvent = ParseEvent(b);
            downArgs = b;
            movePyl = 0;

            if (b.Button != System.Windows.Forms.MouseButtons.Left)
                return;

            isDragStart = true;
        }
        #endregion

        #region 方法:  鼠标松开事件  
        /// <summary>
        /// A root item picked from a pull-out menu takes priority over the click: the release jumps
        /// to its page and clears the pick.
        /// </summary>
        void 鼠标松动(object a, MouseEventArgs b)
        {
            if (GotoItemBase != null)
            {
                GotoPage(GotoItemBase.bodyPage);
                GotoItemBase = null;
                return;
            }

            鼠标松开用户事件(a, b);
        }
        #endregion

        #region 方法:  鼠标松开用户事件..  
        void 鼠标松开用户事件(object a, MouseEventArgs b)
        {
            // Parsed at the release position, using the SelectItem from the last paint.
            EventDat data = ParseEvent(b);
            data.MouseButtion = b.Button;

            if (downEvent == null)
                return;
            // The click counts only when release and press hit the same type, page, item and text;
            // nextPage is still null on both at this point.
            if (!data.isEr(downEvent))
                return;
            if (data.type == EventType.无效)
                return;

            // A valid click first hides the input rows' text boxes; hovering shows them again at
            // the next paint.
            HideTextBoxes();

            if (data.MouseButtion == System.Windows.Forms.MouseButtons.Left)
            {
                // Back slides (Del) to page.upPage and records the current page as the target's
                // backPage, so the target's title can draw the mirrored right button.
                // EventPageChange gets the old and new pages before the slide starts.
                if (data.type == EventType.返回按钮)
                {
                    toPage = page.upPage;
                    fromPage = page;
                    if (EventPageChange != null)
                        EventPageChange(fromPage, toPage);
                    data.nextPage = toPage;
                    toPage.backPage = page;
                    pageMove = PageMove.Del;
                    animProgress = 1;
                }

                if (data.type == EventType.下一页)
                {
                    // In expanded mode the row opens or closes in place, and the pixel offset is
                    // kept. Because isExp changes the row list and so the scrollable height,
                    // scrollBar is rescaled. Example: 0.5 of 400 px is 200 px; if the height grows
                    // to 600, scrollBar becomes 0.333. ExpFun is told the new state.
                    if (isAllExp)
                    {
                        double offsetPx = 移动区域高度 * scrollBar;
                        data.item.isExp = !data.item.isExp;

                        if (data.item.ExpFun != null)
                            data.item.ExpFun(data.item.isExp);

                        scrollBar = offsetPx / 移动区域高度;
                        Refresh();
                    }
                    else
                    {
                        // On the root page the row slides (Add) to its bodyPage, which gets the
                        // current page as upPage so that back returns here. A release over the
                        // row's hint does not navigate.
                        bool onHint = data.item.订阅提示 != "" && Dr.RectInP(data.item.订阅提示_rect, MouseX, MouseY);
                        if (EventPageChange != null && !onHint)
                            EventPageChange(page, SelectItem.bodyPage);

                        if (!onHint)
                        {
                            toPage = SelectItem.bodyPage;
                            toPage.upPage = page;
                            fromPage = page;
                            data.nextPage = toPage;
                            pageMove = PageMove.Add;
                            animProgress = 1;
                        }
                    }
                }

                // Flips the stored state of the switch row. A row with isONfun is drawn from that
                // function instead, so the flip may not show.
                if (data.type == EventType.菜单开关项)
                {
                    SelectItem.isON = !SelectItem.isON;
                    Invalidate();
                }

                // A button row with no label whose MenuButtionText is exactly 提交参数得 saves the
                // current page through SavePage.
                if (data.type == EventType.菜单按钮项 && SelectItem.type == ItemType.菜单按钮项 && SelectItem.Text == "")
                {
                    if (SelectItem.MenuButtionText == "提交参数得")
                        page.SavePage();
                }

                // A left click on a directory browse row passes the row's inner text box to
                // OSEnvironment.OpenDirectory.
                if (data.type == EventType.左键菜单项 && data.item.type == ItemType.目录浏览)
                    OSEnvironment.OpenDirectory(data.item.textBox.textBox1);

                // On a file browse row, Remarks is used as the dialog filter (empty when blank),
                // and the first chosen file fills the text box; a cancelled or empty choice leaves
                // it unchanged.
                if (data.type == EventType.左键菜单项 && data.item.type == ItemType.文件浏览)
                {
                    string filter = "";
                    if (data.item.Remarks != "")
                        filter = data.item.Remarks;
                    string[] files = OSEnvironment.OpenFileDialog("", filter);
                    if (files != null && files.Length != 0)
                        data.item.textBox.textBox1.Text = files[0];
                }
            }

            // Listeners and the owning page see every valid event, from either button, after the
            // built-in handling above. For slide events, nextPage already holds the target.
            if (EventListView != null)
                EventListView(data);

            data.page.RunEvent(data);
        }
        #endregion

        #region 方法:  结果事件解析  
        /// <summary>
        /// Turns the pointer position into an event, by priority: title buttons, then the title
        /// bar, then parts of the hovered row. For row events the page is the row's backPage if
        /// set, otherwise the parPage that DrawBaseNodes assigned.
        /// </summary>
        EventDat ParseEvent(MouseEventArgs a)
        {
            ItemPage zTEKJa = page;

            #region 方法:  标题按钮..  
            // Title buttons exist only on titled pages. Back needs an upPage, but the right button
            // reports 前进按钮 on any titled page.
            if (zTEKJa.Text != "")
            {
                if (Dr.RectInP(backButtonRect, MouseX, MouseY) && zTEKJa.upPage != null)
                    return new EventDat(EventType.返回按钮, zTEKJa, null, "");
                if (Dr.RectInP(homeButtonRect, MouseX, MouseY))
                    return new EventDat(EventType.前进按钮, zTEKJa, null, "");
            }

            // Other clicks on the title bar are 无效, so they never reach the rows beneath. On
            // untitled pages DrawPage leaves this as a 1 px strip above the view.
            if (Dr.RectInP(titleBarRect, MouseX, MouseY))
                return new EventDat(EventType.无效, zTEKJa, null, "");
            #endregion

            if (SelectItem == null)
                return new EventDat(EventType.无效, null, null, null);

            zTEKJa = SelectItem.parPage;
            if (SelectItem.backPage != null)
                zTEKJa = SelectItem.backPage;

            #region 方法:  检查子元素事件..  
            // A non-left button on a row is a right-click event, whatever part of the row was hit.
            if (a.Button != System.Windows.Forms.MouseButtons.Left)
                return new EventDat(EventType.右键菜单项, zTEKJa, SelectItem, SelectItem.Text);

            // A row with a body page gives either a hint event (菜单按钮项 carrying the hint text) or a
            // 下一页 event; its buttons are not checked.
            if (SelectItem.bodyPage != null)
            {
                if (SelectItem.订阅提示 != "" && Dr.RectInP(SelectItem.订阅提示_rect, MouseX, MouseY))
                {
                    return new EventDat(EventType.菜单按钮项, zTEKJa, SelectItem, SelectItem.订阅提示);
                }
                return new EventDat(EventType.下一页, zTEKJa, SelectItem, SelectItem.Text);
            }

            switch (SelectItem.type)
            {
                case ItemType.标题项可单击:
                case ItemType.菜单开关项:
                case ItemType.菜单按钮项:
                    // DrawItem stores the buttons in buts and butsRect at matching indexes. The
                    // first button containing the pointer gives the event and supplies its text.
                    for (int index = 0; index < SelectItem.buts.Count; index++)
                    {
                        if (!Dr.RectInP(SelectItem.butsRect[index], MouseX, MouseY))
                            continue;
                        if (SelectItem.type == ItemType.菜单开关项)
                        {
                            return new EventDat(EventType.菜单开关项, zTEKJa, SelectItem, SelectItem.buts[index]);
                        }
                        if (SelectItem.type == ItemType.菜单按钮项 || SelectItem.type == ItemType.标题项可单击)
                        {
                            return new EventDat(EventType.菜单按钮项, zTEKJa, SelectItem, SelectItem.buts[index]);
                        }
                    }
                    break;
            }

            // A switch row toggles when clicked anywhere on it, and reports its single entry in
            // buts.
            if (Dr.RectInP(SelectItem.rectDraw, MouseX, MouseY) && SelectItem.type == ItemType.菜单开关项)
            {
                return new EventDat(EventType.菜单开关项, zTEKJa, SelectItem, SelectItem.buts[0]);
            }

            if (SelectItem.isRightMenuIco && Dr.RectInP(SelectItem.butRect, MouseX, MouseY))
            {
                return new EventDat(EventType.菜单按钮项, zTEKJa, SelectItem, SelectItem.Text);
            }

            // Any remaining row other than 标题项可单击 or 无效 reports a plain left click with its text.
            if (SelectItem.type != ItemType.标题项可单击 && SelectItem.type != ItemType.无效 && a.Button == System.Windows.Forms.MouseButtons.Left)
            {
                return new EventDat(EventType.左键菜单项, zTEKJa, SelectItem, SelectItem.Text);
            }

            if ((SelectItem.type == ItemType.目录浏览 || SelectItem.type == ItemType.文件浏览) && Dr.RectInP(SelectItem.butRect, MouseX, MouseY))
            {
                return new EventDat(EventType.菜单按钮项, zTEKJa, SelectItem, SelectItem.Text);
            }
            #endregion

            return new EventDat(EventType.无效, null, null, null);
        }
        #endregion

        #region 类: 事件结构  
        public partial class EventDat
        {
            public string text;
            public ItemPage page;
            public ItemBase item;
            public EventType type;
            /// <summary>
            /// Set while the event is handled, for back and slide events, so that listeners can see
            /// the target page.
            /// </summary>
            public ItemPage nextPage;
            public System.Windows.Forms.MouseButtons MouseButtion;

            public EventDat(EventType type, ItemPage page, ItemBase item, string text)
            {
                this.type = type;
                this.page = page;
                this.item = item;
                this.text = text;
            }

            #region 方法:  判断是否为同一数据  
            /// <summary>
            /// Compares text and type by value and page, item and nextPage by reference. The
            /// mouse-up handler uses it to match a release to its press.
            /// </summary>
            public bool isEr(EventDat dat)
            {
                if (text != dat.text)
                    return false;
                if (type != dat.type)
                    return false;
                if (page != dat.page)
                    return false;
                if (item != dat.item)
                    return false;
                if (nextPage != dat.nextPage)
                    return false;

                return true;
            }
            #endregion
        }
        #endregion

        /// <summary> 事件方法  </summary>
        public event ListViewEventFunction EventListView;

        public delegate void ListViewEventFunction(EventDat data);

        #region 类:  事件类型  
        public enum EventType
        {
            /// <summary>  未知  </summary>
            无效 = -1,
            /// <summary>
            /// 返回按钮
            /// </summary>
            返回按钮 = 0,
            /// <summary>
            /// 前进按钮
            /// </summary>
            前进按钮 = 1,
            /// <summary>
            /// 菜单子页面，左键
            /// </summary>
            下一页 = 2,
            /// <summary>
            /// 菜单结构
            /// </summary>
            左键菜单项 = 7,
            /// <summary>
            /// 菜单结构
            /// </summary>
            右键菜单项 = 3,
            /// <summary>
            /// 菜单结构
            /// </summary>
            菜单开关项 = 4,
            /// <summary>
            /// 菜单结构
            /// </summary>
            菜单按钮项 = 5,
            /// <summary>
            /// 菜单结构
            /// </summary>
            菜单录入项 = 6,
            // The same values under the names other parts' callers use: the title bar's back and
            // forward buttons are the only events without an item.
            按钮 = 菜单按钮项, 左键按下 = 左键菜单项, 单击 = 左键菜单项, 右键按下 = 右键菜单项, RightClick = 右键菜单项,
            MenuClosed = 返回按钮, MouseDown = 返回按钮, MouseMove = 前进按钮, MouseUp = 前进按钮,
        }

        #endregion

        /// <summary>
        /// 功能: 改变页面事件
        /// </summary>
        public event PageChange EventPageChange;

        /// <summary>
        /// 页面参数指向。
        /// </summary>
        /// <param name="oldPage">当前所在的页面</param>
        /// <param name="newPage">将要切换到的页面</param>
        public delegate void PageChange(RalvoDor.ItemPage oldPage, RalvoDor.ItemPage newPage);

        #region 方法:  通知切换到此页面  
        /// <summary>
        /// Slides newPage in as a forward step and makes the current page its upPage, so back
        /// returns here. Listeners are told after the slide is set up, whereas the click path tells
        /// them first.
        /// </summary>
        public void NextPage(ItemPage newPage)
        {
            newPage.upPage = page;
            toPage = newPage;
            fromPage = page;
            pageMove = PageMove.Add;
            animProgress = 1;
            if (EventPageChange != null)
            {
                EventPageChange(page, newPage);
            }
        }
        #endregion

        #region 方法:  通知返回回到此页面  
        /// <summary>
        /// Uses the Del motion (the new page comes in from the left), but still links
        /// newPage.upPage to the current page and sets no backPage.
        /// </summary>
        public void BackPage(ItemPage newPage)
        {
            newPage.upPage = page;
            toPage = newPage;
            fromPage = page;
            pageMove = PageMove.Del;
            animProgress = 1;
            if (EventPageChange != null)
            {
                EventPageChange(page, newPage);
            }
        }
        #endregion

        #region 方法:  鼠标移动事件  
        void 鼠标移动(object a, MouseEventArgs b)
        {
            if (downEvent != null)
            {
                // Example: a press at (100, 50) followed by a move to (101, 52) differs by 2 in Y,
                // so the pending click is cancelled.
                if (Math.Abs(downArgs.X - b.X) >= 2 || Math.Abs(downArgs.Y - b.Y) >= 2)
                    downEvent = null;
            }

            #region 方法:  默认获取焦点计算位置..  
            if (isMouseFocus)
            {
                bool c = true;
                foreach (ItemBase item in DrawBaseNodes)
                {
                    if (item.isTextBoxShow && item.textBox.textBox1.Focused)
                        c = false;
                }
                if (c)
                {
                    Focus();
                }
            }
            #endregion

            if (SelectItem != null)
            {
                // Shows a tip over the right-side button of a plain or button row that has
                // Remarks, unless the row shows the right-menu icon. The tip is placed at the
                // button's centre, converted to screen coordinates, and shown once until hidden.
                if (SelectItem.Remarks != ""
                    && (SelectItem.type == ItemType.菜单项 || SelectItem.type == ItemType.菜单按钮项)
                    && Dr.RectInP(SelectItem.butRect, b.X, b.Y)
                    && !isTipShow && !SelectItem.isRightMenuIco)
                {
                    Point point = PointToScreen(new Point(
                        (int)(SelectItem.butRect.X + SelectItem.butRect.Width / 2f),
                        (int)(SelectItem.butRect.Y + SelectItem.butRect.Height / 2f)));
                    Steep.SteepShowXY(Steep.GetHtml("", SelectItem.Remarks), point.X, point.Y);
                    isTipShow = true;
                }
                else if (isTipShow)
                {
                    // The tip is hidden by sending empty text to a far off-screen point once the
                    // row has no remarks or no label, or the pointer leaves its button.
                    if (SelectItem.Remarks == "" || SelectItem.Text == "" || !Dr.RectInP(SelectItem.butRect, b.X, b.Y))
                    {
                        isTipShow = false;
                        Steep.SteepShowXY("", -10000, -10000);
                    }
                }
            }

            if (!isMouseLeftDown)
                return;

            // The first move after a left press only records its position, so the scroll starts
            // from the current pointer.
            if (isDragStart)
            {
                isDragStart = false;
                lastMouseX = b.X;
                lastMouseY = b.Y;
                return;
            }

            // A move of exactly one pixel upward is ignored and the last position is left
            // unchanged, so that pixel is added to the next move's distance.
            if (b.Y - lastMouseY == -1)
                return;

            int dy = b.Y - lastMouseY;
            lastMouseX = b.X;
            lastMouseY = b.Y;

            // A title drag uses the total distance from the press point, not the step, so the
            // title follows the pointer. The titleRect set here is temporary: DrawPage rebuilds it
            // from titleOffset at every paint.
            if (isTitleDown)
            {
                titleOffset = MouseY - MouseLeftDown_V.Y;
                int x = (int)(0 - Width * (1 - animProgress));
                titleRect = new Rectangle(x, (int)titleOffset, Width, titleHeight);
                Invalidate();
                return;
            }

            // A drag of dy pixels moves scrollBar by dy over the scrollable height, so content
            // follows the pointer. Example: 20 px over 400 px is 0.05.
            double d = DrawBaseNodes.Sum((ItemBase t) => t.Height) - bodyRect.Height;
            double value = dy / d;
            scrollBar -= value;
            Invalidate();
        }
        #endregion

        /// <summary>  绘制页面  </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            // An exception thrown while drawing ends the frame quietly, keeping whatever was drawn
            // before it.
            try
            {
                e.Graphics.Clear(RalvoDor.ItemPage.backColor.Color);

                if (pageMove == PageMove.None)
                {
                    DrawPage(e, 0);
                }
                else if (pageMove == PageMove.Add)
                {
                    // Add: the old page moves from 0 to -Width while the new one moves from Width
                    // to 0. Example: Width 400 and progress 0.75 put the old page at -100 and the
                    // new one at 300. page is switched before each DrawPage because drawing reads
                    // it.
                    int val = (int)(0.0 - Width * (1.0 - animProgress));
                    int toX = (int)(Width * animProgress);
                    page = fromPage;
                    DrawPage(e, val);
                    page = toPage;
                    DrawPage(e, toX);
                }
                else
                {
                    // Del mirrors this: the target comes from -Width to 0 and the leaving page
                    // goes from 0 to Width, and page is left on the leaving page until the slide
                    // ends.
                    int b = (int)(0.0 - Width * animProgress);
                    int fromX = (int)(Width * (1.0 - animProgress));
                    page = toPage;
                    DrawPage(e, b);
                    page = fromPage;
                    DrawPage(e, fromX);
                }
            }
            catch (Exception)
            {

            }
        }

        #region 方法:  前进回退效果  
        /// <summary>
        /// Jumps with no slide. It clears backPage and makes the root the upPage, so back goes to
        /// the root; listeners get the old and new pages.
        /// </summary>
        public void GotoPage(ItemPage newPage)
        {
            ItemPage a = page;
            page = newPage;
            page.backPage = null;
            page.upPage = mainPage;
            if (EventPageChange != null)
            {
                EventPageChange(a, page);
            }
            Invalidate();
        }
        #endregion

        #region 方法:  画菜单项..  
        /// <summary>
        /// Pulling the title down in expanded mode opens a menu above it that lists the root's
        /// items, except the one whose bodyPage is on show. Rows stack upward from titleOffset (c),
        /// leaving a gap of one row. While the button is held, the row crossing the fixed line y =
        /// 48 is highlighted and becomes GotoItemBase.
        /// </summary>
        void DrawTopMenu(Rectangle a, Graphics b, double c)
        {
            if (!isAllExp)
                return;

            int values = 48;
            if (a.Height > 0)
            {
                Dr.DrawRectangleFill(a, b, menuBackColor);
                Rectangle titleRectangle = new Rectangle(a.X, titleRect.Y - 32 - 4, a.Width, 32);
                Dr.DrawString("", FontAwesome.Font10, menuTitleColor, titleRectangle, b, AliType.中, AliType.中, 0, StringFormatFlags.NoWrap);
            }

            // The menu rows appear only once the title has been dragged down more than its own
            // height.
            if (a.Height <= titleHeight)
                return;

            List<ItemBase> list = new List<ItemBase>();
            for (int i = 0; i < mainPage.Items.Count; i++)
            {
                if (mainPage.Items[i].bodyPage != page)
                    list.Add(mainPage.Items[i]);
            }

            int rowHeight = 36;
            int itemIndex = 0;
            int count = 0;
            ItemBase picked = null;
            double y = c;
            // Example: with titleOffset 130, the first pass only moves y to 94. The first row
            // spans 58–94, and the second spans 22–58, which contains 48, so list[1] is picked.
            while (y >= 0.0)
            {
                if (count >= 1)
                {
                    if (itemIndex >= list.Count)
                        break;

                    Rectangle rect = new Rectangle(a.X, (int)y - rowHeight, a.Width, rowHeight);
                    if (Dr.RectInP(rect, rect.X + 1, values) && isMouseLeftDown)
                    {
                        Dr.DrawRectangleBKorTC(rect, b, menuDownBackColor, menuDownBackColor);
                        Dr.DrawString(list[itemIndex].Text, FontAwesome.Font10, menuDownFontColor, rect, b,
                            AliType.中, AliType.中, 0, StringFormatFlags.NoWrap);
                        picked = list[itemIndex];
                    }
                    else
                    {
                        Dr.DrawString(list[itemIndex].Text, FontAwesome.Font10, menuFontColor, rect, b,
                            AliType.中, AliType.中, 0, StringFormatFlags.NoWrap);
                    }
                    itemIndex++;
                }
                count++;
                y -= rowHeight;
            }

            // Every paint made with the button held replaces the pick, so only the row under the
            // line at the last paint counts.
            if (isMouseLeftDown)
                GotoItemBase = picked;
        }
        #endregion

        #region 方法:  绘制底部菜单项  
        void DrawBottomMenu(Rectangle a, Graphics b, double c)
        {
            if (!isAllExp)
                return;

            int values = a.Y + a.Height - 42 - 16;
            if (a.Height > 0)
            {
                Dr.DrawRectangleFill(a, b, menuBackColor);
                Rectangle titleRectangle = new Rectangle(a.X, a.Y + 5, a.Width, 32);
                Dr.DrawString("", FontAwesome.Font10, menuTitleColor, titleRectangle, b, AliType.中, AliType.中, 0, StringFormatFlags.NoWrap);
            }

            if (a.Height <= titleHeight)
                return;

            List<ItemBase> list = new List<ItemBase>();
            for (int i = 0; i < mainPage.Items.Count; i++)
            {
                ItemBase item = mainPage.Items[i];
                if (item.bodyPage != page)
                    list.Add(item);
            }

            int rowHeight = 36;
            int itemIndex = 0;
            int count = 0;
            ItemBase picked = null;
            double y = c;
            // Example: a 150 px gap spans 32–182 and puts the line at 124. Rows start at 68, 104,
            // 140 and 176, so the second row (104–140) contains the line and list[1] is picked.
            while (y >= -rowHeight)
            {
                if (count >= 2)
                {
                    if (itemIndex >= list.Count)
                        break;

                    int top = (int)(a.Y + a.Height - y - rowHeight);
                    Rectangle rect = new Rectangle(a.X, top, a.Width, rowHeight);
                    if (Dr.RectInP(rect, rect.X + 1, values) && isMouseLeftDown)
                    {
                        Dr.DrawRectangleBKorTC(rect, b, menuDownBackColor, menuDownBackColor);
                        Dr.DrawString(list[itemIndex].Text, FontAwesome.Font10, menuDownFontColor, rect, b,
                            AliType.中, AliType.中, 0, StringFormatFlags.NoWrap);
                        picked = list[itemIndex];
                    }
                    else
                    {
                        Dr.DrawString(list[itemIndex].Text, FontAwesome.Font10, menuFontColor, rect, b,
                            AliType.中, AliType.中, 0, StringFormatFlags.NoWrap);
                    }
                    itemIndex++;
                }
                count++;
                y -= rowHeight;
            }

            // DrawPage calls this before DrawTopMenu, so when the top menu is open as well, its
            // pick replaces this one.
            if (isMouseLeftDown && GotoItemBase != picked)
                GotoItemBase = picked;
        }
        #endregion

        #region 方法:  绘制标题  
        /// <summary>
        /// Lays out a 32 px button square at each end of the title, with the text centred across
        /// the whole bar. The button rectangles are stored for ParseEvent before drawing, and the
        /// icons are drawn 2 px lower.
        /// </summary>
        void DrawTitle(System.Drawing.Graphics a, System.Drawing.Rectangle b)
        {
            Rectangle titleBar = new Rectangle(b.X - 1, b.Y - 1, b.Width + 2, b.Height + 2);
            titleBarRect = titleBar;
            // An untitled page stores only the bar rectangle and draws nothing.
            if (page.Text == "")
                return;

            int buttonWidth = 32;
            Rectangle rectangle = new Rectangle(b.X, b.Y, buttonWidth, b.Height);
            Rectangle layoutRectangle = new Rectangle(b.X + b.Width - buttonWidth, b.Y, buttonWidth, b.Height);
            backButtonRect = rectangle;
            homeButtonRect = layoutRectangle;
            Dr.DrawRectangleFill(titleBar, a, titleBackColor);
            Dr.DrawString(page.Text, FontAwesome.Font10, titleFontColor, titleBar, a, AliType.中, AliType.中, 0, StringFormatFlags.NoWrap);
            rectangle.Offset(0, 2);
            layoutRectangle.Offset(0, 2);

            string text = '\uf122'.ToString();
            string text3 = '\uf290'.ToString();

            // The back icon is drawn only when there is an upPage, in the pressed, hovered or
            // normal colour.
            if (page.upPage != null)
            {
                if (Dr.RectInP(rectangle, MouseX, MouseY))
                {
                    if (isMouseLeftDown)
                        Dr.DrawString(text, FontAwesome.Font14, titleIconDownColor, rectangle, a, AliType.中, AliType.中, 0, StringFormatFlags.NoWrap);
                    else
                        Dr.DrawString(text, FontAwesome.Font14, titleIconHoverColor, rectangle, a, AliType.中, AliType.中, 0, StringFormatFlags.NoWrap);
                }
                else
                {
                    Dr.DrawString(text, FontAwesome.Font14, titleIconColor, rectangle, a, AliType.中, AliType.中, 0, StringFormatFlags.NoWrap);
                }
            }

            // With a backPage, the right button draws the back icon mirrored. Translating by 2X +
            // W and then scaling x by -1 maps x to 2X + W - x, which flips the button's square
            // onto itself, so the unmirrored hit rectangle still matches. Example: X 368 and W 32
            // swap 368 and 400. The transform is reset before returning.
            if (page.backPage != null)
            {
                a.TranslateTransform(layoutRectangle.X + layoutRectangle.X + layoutRectangle.Width, 0f);
                a.ScaleTransform(-1f, 1f);
                if (Dr.RectInP(layoutRectangle, MouseX, MouseY))
                {
                    if (isMouseLeftDown)
                        Dr.DrawString(text, FontAwesome.Font14, titleIconDownColor, layoutRectangle, a, AliType.中, AliType.中, 0, StringFormatFlags.NoWrap);
                    else
                        Dr.DrawString(text, FontAwesome.Font14, titleIconHoverColor, layoutRectangle, a, AliType.中, AliType.中, 0, StringFormatFlags.NoWrap);
                }
                else
                {
                    Dr.DrawString(text, FontAwesome.Font14, titleIconColor, layoutRectangle, a, AliType.中, AliType.中, 0, StringFormatFlags.NoWrap);
                }
                a.ResetTransform();
                return;
            }

            // Otherwise the right button shows a different glyph, except on the root page.
            if (mainPage == page)
                return;

            if (Dr.RectInP(layoutRectangle, MouseX, MouseY))
            {
                if (isMouseLeftDown)
                    Dr.DrawString(text3, FontAwesome.Font14, titleIconDownColor, layoutRectangle, a, AliType.中, AliType.中, 0, StringFormatFlags.NoWrap);
                else
                    Dr.DrawString(text3, FontAwesome.Font14, titleIconHoverColor, layoutRectangle, a, AliType.中, AliType.中, 0, StringFormatFlags.NoWrap);
            }
            else
            {
                Dr.DrawString(text3, FontAwesome.Font14, titleIconColor, layoutRectangle, a, AliType.中, AliType.中, 0, StringFormatFlags.NoWrap);
            }
        }
        #endregion

        #region 方法:  绘制过渡颜色  
        /// <summary>
        /// Builds the colour list once and caches it. Each entry becomes a black line whose alpha
        /// is 255 minus the entry, one line per pixel row going down from b.Y just under the title.
        /// </summary>
        void DrawShadow(System.Drawing.Graphics a, System.Drawing.Rectangle b)
        {
            if (shadowColors == null)
            {
                int[] array = new int[]
                {
                    235,
                    195,
                    212,
                    228,
                    240,
                    248,
                    252
                };
                shadowColors = new List<ARGB>();
                foreach (int num in array)
                {
                    shadowColors.Add(new ARGB(255 - num, 0, 0, 0));
                }
            }
            for (int i = 0; i < shadowColors.Count; i++)
            {
                Dr.DrawLine(
                    b.X,
                    b.Y + i,
                    b.X + b.Width,
                    b.Y + i,
                    shadowColors[i],
                    a);
            }
        }
        #endregion

        #region 描述:  滚动条  

        /// <summary> 获得或设置滚动条  </summary>
        public double scrollBar
        {
            // 0 is the top and 1 the bottom; values outside that range are overscroll. The value
            // is stored on the page, so each page keeps its own position across slides. In the
            // designer it reads 0.
            get
            {
                if (IsInDesignMode())
                    return 0;

                return page.scrollBar;
            }
            set
            {
                // Only a real change reveals the thumb, but every assignment repaints.
                if (value != page.scrollBar)
                {
                    scrollBarAlpha = 1;
                }
                page.scrollBar = value;

                Invalidate();
            }
        }

        /// <summary>  获取移动区域总高度  </summary>
        public int 总高度
        {
            get
            {
                // The rows' total height plus the 32 px title.
                return DrawBaseNodes.Sum((ItemBase t) => t.Height) + titleHeight;
            }
        }
        /// <summary>  获取移动区域高度  </summary>
        public double 移动区域高度
        {
            get
            {
                // Pixels the content can move: the rows' total height minus the body height, from
                // the last DrawPage. It is zero or negative when everything fits. Example: 800 px
                // of rows in a 400 px body gives 400.
                return DrawBaseNodes.Sum((ItemBase t) => t.Height) - bodyRect.Height;
            }
        }

        #endregion

        #region 方法:  隐藏录入框  
        /// <summary>
        /// Hides the text boxes of the input, directory and file rows in the current list; boxes on
        /// other pages are handled by Check_Timer and DrawItem.
        /// </summary>
        void HideTextBoxes()
        {
            foreach (ItemBase item in DrawBaseNodes)
            {
                if (item.type == ItemType.菜单录入项 || item.type == ItemType.目录浏览 || item.type == ItemType.文件浏览)
                    item.textBox.Visible = false;
            }
        }
        #endregion

        #region 方法:  窗口目录构造..  
        /// <summary>
        /// On the root page it returns the page's own Items list, not a copy, after giving each
        /// item the page as parPage and level 0. In expanded mode it builds a new depth-first list
        /// in which the children of open rows follow their parent one level deeper. It is rebuilt
        /// on every access.
        /// </summary>
        public List<ItemBase> DrawBaseNodes
        {
            get
            {
                List<ItemBase> list = new List<ItemBase>();

                if (!isAllExp)
                {
                    list = this.page.Items;
                    foreach (var item in list)
                    {
                        item.parPage = page;
                        item.expLevel = 0;
                    }

                    return list;
                }

                for (int i = 0; i < this.page.Items.Count; i++)
                {
                    ItemBase item = this.page.Items[i];
                    item.expLevel = 0;
                    item.parPage = page;
                    list.Add(item);
                    AddExpNodes(item, ref list, 1);
                }

                return list;
            }
        }
        #endregion

        #region 方法:  窗口所有菜单构造..  
        /// <summary>
        /// Flattens the whole tree from the root depth-first, ignoring isExp. On the way it sets
        /// parPage and expLevel on every item, overwriting the values DrawBaseNodes set.
        /// </summary>
        public List<ItemBase> AllNodes
        {
            get
            {
                List<ItemBase> list = new List<ItemBase>();
                for (int i = 0; i < this.mainPage.Items.Count; i++)
                {
                    ItemBase item = this.mainPage.Items[i];
                    item.expLevel = 0;
                    item.parPage = this.mainPage;
                    list.Add(item);
                    AddAllNodes(item, ref list, 1);
                }
                return list;
            }
        }
        #endregion

        #region 方法:  获取全部平铺的菜单.  
        /// <summary>
        /// Recursive step: each child gets level c and its own page as parPage, and its subtree
        /// follows it directly.
        /// </summary>
        void AddAllNodes(ItemBase a, ref List<ItemBase> b, int c)
        {
            if (a.bodyPage == null)
                return;

            List<ItemBase> Items = a.bodyPage.Items;

            for (int i = 0; i < Items.Count; i++)
            {
                ItemBase child = Items[i];
                child.expLevel = c;
                child.parPage = a.bodyPage;
                b.Add(child);
                AddAllNodes(child, ref b, c + 1);
            }
        }
        #endregion

        #region 方法:  获取自点击点为主的平铺菜单.  
        void AddExpNodes(ItemBase a, ref List<ItemBase> b, int c)
        {
            if (a.bodyPage == null)
                return;

            // Only open rows contribute their children, so a closed row hides its whole subtree.
            if (!a.isExp)
                return;
            List<ItemBase> Items = a.bodyPage.Items;

            for (int i = 0; i < Items.Count; i++)
            {
                ItemBase child = Items[i];
                child.expLevel = c;
                child.parPage = a.bodyPage;
                b.Add(child);
                AddExpNodes(child, ref b, c + 1);
            }
        }
        #endregion

        #region 方法:  绘制快速移动体  
        void DrawPage(System.Windows.Forms.PaintEventArgs a, int b = 0)
        {
            #region 方法:  初始区域..  
            // An untitled page gets a 1 px title off the top so the body starts at 0, and no title
            // bar (a titled page shown before left its own) to swallow clicks on the first row.
            if (page.Text != "")
                titleRect = new Rectangle(b, (int)titleOffset, Width, titleHeight);
            else
                titleBarRect = titleRect = new Rectangle(b, -1, Width, 1);
            #endregion

            #region 方法:  绘制菜单中心  
            bodyRect = new System.Drawing.Rectangle(titleRect.X, titleRect.Y + titleRect.Height,
                titleRect.Width, Height - titleRect.Height - titleRect.Y);
            Dr.SetRender(a.Graphics);
            double d = 0.0 - this.scrollBar * 移动区域高度;
            System.Drawing.Rectangle bottomArea = new System.Drawing.Rectangle(titleRect.X, titleRect.Height,
                titleRect.Width, (int)d);
            DrawBottomMenu(bottomArea, a.Graphics, d);
            DrawItems(a.Graphics, bodyRect);
            #endregion

            #region 方法:  绘制菜单区域  
            topMenuRect = new Rectangle(titleRect.X, -1, titleRect.Width, titleRect.Y + titleRect.Height);

            if (page.Text != "")
            {
                DrawTopMenu(topMenuRect, a.Graphics, titleOffset);
                DrawTitle(a.Graphics, titleRect);
                DrawShadow(a.Graphics, new Rectangle(titleRect.X, titleRect.Y + titleRect.Height - 1, titleRect.Width, 5));
            }
            #endregion
        }
        #endregion

        #region 方法:  绘制所有菜单项  
        /// <summary>
        /// Lays rows out top to bottom. d is a row's top in content pixels and c the scroll offset,
        /// so a row appears d - c below the title. Example: scrollBar 0.25 over 400 px gives c =
        /// 100, so a row at d = 120 is drawn 20 px down. SelectItem is cleared first, so only a row
        /// hovered in this paint counts.
        /// </summary>
        void DrawItems(Graphics a, Rectangle b)
        {
            double c = scrollBar * 移动区域高度;
            SelectItem = null;
            int d = 0;
            List<ItemBase> items;
            if (!isAllExp)
                items = page.Items;
            else
                items = DrawBaseNodes;

            for (int m = 0; m < items.Count; m++)
            {
                ItemBase item = items[m];
                bool isLine = false;
                // The first row, and any row directly after a 无效 or 标题项可单击 row, gets full-width
                // separators. DrawBaseNodes has the same order as items in both modes.
                if (m == 0)
                {
                    isLine = true;
                }
                else
                {
                    ItemType type = DrawBaseNodes[m - 1].type;
                    if (type == ItemType.无效 || type == ItemType.标题项可单击)
                        isLine = true;
                }
                // The row is drawn while top < body height and bottom >= 0, and bottom includes
                // the title height. Example: top -60 with a 40 px row and the 32 px title gives
                // bottom 12, so the row is still drawn.
                double top = d - c;
                double bottom = top + item.Height + titleRect.Height;
                DrawItem(item, a, bottom, top, isLine, isLine, d);
                d += item.Height;
            }

            #region 方法:  绘制滚动条  
            // The thumb is 5 px wide and 15% of the body tall, and its top runs from the title's
            // bottom at 0 down to the body's end at 1. Example: a 400 px body gives a 60 px thumb,
            // and 0.5 puts it at 170 + 32 = 202.
            int width = 5;
            int height = (int)(b.Height * 0.15);
            // A non-finite scrollBar resets the page's position, the fade and the momentum, so the
            // lines below read 0.
            if (double.IsInfinity(scrollBar) || double.IsNaN(scrollBar))
            {
                page.scrollBar = 0;
                scrollBarAlpha = 0;
                movePyl = 0;
            }
            int y = (int)((b.Height - height) * scrollBar) + titleRect.Height;
            // The thumb is skipped when its top would be negative, or when 90 × fade is 1 or less.
            if (y < 0)
                return;
            int alpha = (int)(90.0 * scrollBarAlpha);
            if (alpha <= 1)
                return;
            Dr.DrawRoundedRectangle(new Rectangle(b.X + b.Width - width, y, width, height), 3, a, null, new ARGB(alpha, 0, 0, 0));
            #endregion
        }
        #endregion

        #region 方法:  是否为菜单行  
        /// <summary>
        /// These row types get a background, an icon, separators and controls on the right. 无效 and
        /// 标题项可单击 rows are drawn as text chips, and any other type still gets its row rectangle but
        /// draws nothing.
        /// </summary>
        static bool IsMenuRow(ItemType type)
        {
            switch (type)
            {
                case ItemType.菜单项:
                case ItemType.菜单开关项:
                case ItemType.菜单按钮项:
                case ItemType.菜单录入项:
                case ItemType.目录浏览:
                case ItemType.文件浏览:
                    return true;
                default:
                    return false;
            }
        }
        #endregion

        #region 方法:  绘制子菜单项  
        /// <summary>
        /// c and d are the row's bottom bound and its top offset within the body, and e and g ask
        /// for full-width top and bottom separators. It records the rectangles ParseEvent reads
        /// (rectDraw, butRect, buts, butsRect and the hint rect) only while the row is on screen.
        /// </summary>
        void DrawItem(ItemBase a, Graphics b, double c, double d, bool e, bool g, int i)
        {
            // Indent is half a first-row height per level. Example: rows of 40 px at level 2
            // indent by 40 px. bodyRect is narrowed for the whole method and restored at the end,
            // because the helpers read it.
            double indent = a.expLevel * DrawBaseNodes[0].Height;
            indent *= 0.5;
            Rectangle oldBodyRect = bodyRect;
            bodyRect = new Rectangle((int)(bodyRect.X + indent), bodyRect.Y, (int)(bodyRect.Width - indent), bodyRect.Height);

            if (c >= 0 && d < bodyRect.Height)
            {
                int o = 10;
                Rectangle rowRect = new Rectangle(bodyRect.X - 1, (int)(bodyRect.Y + d), bodyRect.Width + 1, a.Height);
                a.rectDraw = rowRect;
                int r = o + 3;
                RectangleF s = new RectangleF(bodyRect.X + r, (int)(bodyRect.Y + d + 2), bodyRect.Width - r - 15, a.Height);
                // A row is hovered when it contains the pointer, or when selectItemBase forces it;
                // the title bar overrides both.
                bool hovered = Dr.RectInP(rowRect, MouseX, MouseY);
                if (Dr.RectInP(titleBarRect, MouseX, MouseY))
                    hovered = false;
                else if (selectItemBase == a)
                    hovered = true;
                if (hovered)
                    SelectItem = a;

                if (IsMenuRow(a.type))
                {
                    #region 方法:  背景..  
                    // For a hovered row that has a label, or is an input row, only the part right
                    // of the 10 px left strip is filled. Other hovered rows use the pressed
                    // colours only while the pointer hasn't moved since the press and isn't over
                    // the hint or a button.
                    if (hovered)
                    {
                        Rectangle leftRect = new Rectangle(bodyRect.X, (int)(bodyRect.Y + d), o, a.Height);
                        Rectangle rightRect = new Rectangle(bodyRect.X + leftRect.Width, (int)(bodyRect.Y + d), bodyRect.Width - leftRect.Width, a.Height);
                        if (a.type == ItemType.菜单录入项 || a.type == ItemType.目录浏览 || a.type == ItemType.文件浏览 || a.Text != "")
                        {
                            b.FillRectangle(ItemPage.itemBackColor.Brush, rightRect);
                        }
                        else
                        {
                            bool co = a.订阅提示 != "" && Dr.RectInP(a.订阅提示_rect, MouseX, MouseY);
                            foreach (RectangleF hitRect in a.butsRect)
                            {
                                if (Dr.RectInP(hitRect, MouseX, MouseY))
                                    co = true;
                            }
                            if (isMouseLeftDown && MouseLeftDown_V.X == MouseX && MouseLeftDown_V.Y == MouseY && !co)
                            {
                                b.FillRectangle(ItemPage.fireLeftBackColorDow.Brush, leftRect);
                                b.FillRectangle(ItemPage.fireRightBackColorDow.Brush, rightRect);
                            }
                            else
                            {
                                b.FillRectangle(ItemPage.fireLeftBackColor.Brush, leftRect);
                                b.FillRectangle(ItemPage.fireRightBackColor.Brush, rightRect);
                            }
                        }
                    }
                    else
                    {
                        b.FillRectangle(ItemPage.itemBackColor.Brush, rowRect);
                    }
                    #endregion

                    #region 方法:  图标与分隔线..  
                    // The icon takes its measured glyph width, or a square of the row's height for
                    // an image icon. The label area z starts 10 px after the icon.
                    SizeF icoSize = b.MeasureString(a.ico, ItemPage.icoFont.Font);
                    if (a.IcoImage != null)
                        icoSize = new SizeF(a.Height, a.Height);
                    RectangleF icoRect = new RectangleF(bodyRect.X + o, s.Y, icoSize.Width, s.Height);
                    RectangleF z = new RectangleF(bodyRect.X + icoRect.Width + 8f + 2f, icoRect.Y, bodyRect.Width - icoRect.Width - 8f - 2f, s.Height);
                    o += 2;
                    int @as = bodyRect.X + bodyRect.Width;

                    // Separators run the full width when asked for or when page.isAllLine is set;
                    // otherwise they start 10 px in.
                    if (e || page.isAllLine)
                    {
                        b.DrawLine(ItemPage.itemLineColor.Pen, bodyRect.X, (int)(bodyRect.Y + d),
                            @as, (int)(bodyRect.Y + d));
                    }
                    else
                    {
                        b.DrawLine(ItemPage.itemLineColor.Pen, bodyRect.X + o - 2,
                            (int)(bodyRect.Y + d), @as, (int)(bodyRect.Y + d));
                    }
                    if (g || page.isAllLine)
                    {
                        b.DrawLine(ItemPage.itemLineColor.Pen, bodyRect.X, (int)(bodyRect.Y + d + a.Height),
                            @as, (int)(bodyRect.Y + d + a.Height));
                    }
                    else
                    {
                        b.DrawLine(ItemPage.itemLineColor.Pen, bodyRect.X + o - 2,
                            (int)(bodyRect.Y + d + a.Height), @as, (int)(bodyRect.Y + d + a.Height));
                    }

                    int width = 26;
                    RectangleF rightArea = new RectangleF(bodyRect.X + bodyRect.Width - width,
                        (int)(bodyRect.Y + d) + 2, width, a.Height);

                    ARGB fontColor = ItemPage.fontColor;
                    if (hovered)
                    {
                        if (isMouseLeftDown)
                            fontColor = ItemPage.fireFontColorDow;
                        else
                            fontColor = ItemPage.fontVoidColor;
                    }

                    ARGB icoColor = ItemPage.icoColor;
                    if (hovered)
                        icoColor = ItemPage.icoColorFire;
                    if (a.icoColor != null)
                        icoColor = a.icoColor;

                    if (a.IcoImage != null)
                    {
                        Dr.DrawImage(b, Dr.rectFToRect(icoRect), a.IcoImage, new Rectangle(0, 0, a.IcoImage.Width, a.IcoImage.Height));
                    }
                    else
                    {
                        Dr.DrawString(a.ico, ItemPage.icoFont, icoColor, icoRect, b, AliType.上或左, AliType.中);
                    }
                    #endregion

                    #region 方法:  文本..  
                    // Input rows draw their own label further down. Rows with a body page use the
                    // menu font and colour for level 0 or level 1; deeper rows use the plain font
                    // and the state colour.
                    if (a.type != ItemType.菜单录入项 && a.type != ItemType.目录浏览 && a.type != ItemType.文件浏览)
                    {
                        PELVILIAFont textFont = ItemPage.font;
                        ARGB textColor = fontColor;
                        if (a.bodyPage != null)
                        {
                            if (a.expLevel == 0)
                            {
                                textFont = ItemPage.fontMenu1;
                                textColor = ItemPage.fontMenu1Color;
                            }
                            if (a.expLevel == 1)
                            {
                                textFont = ItemPage.fontMenu2;
                                textColor = ItemPage.fontMenu2Color;
                            }
                        }
                        Dr.DrawString(a.Text, textFont, textColor, z, b, AliType.上或左, AliType.中);
                    }
                    #endregion

                    #region 方法:  右边链接图标..  
                    // The right-edge glyph: rows with a body page show one only while hovered,
                    // expText for a closed row in expanded mode, nothing for an open one, and
                    // gotoText on the root page. Rows with Remarks show remarksText, and
                    // isRightMenuIco overrides all of these. A shown glyph makes the 26 px right
                    // area the row's butRect.
                    string linkText = "";
                    ARGB linkColor = ItemPage.fontLinkColor;
                    string remarksText = '\uf059'.ToString();
                    string gotoText = '\uf054'.ToString();
                    string expText = '\uf078'.ToString();
                    if (a.bodyPage != null)
                    {
                        if (hovered)
                        {
                            if (isAllExp)
                                linkText = a.isExp ? "" : expText;
                            else
                                linkText = gotoText;
                        }
                        linkColor = ItemPage.fontLinkGotoColor;
                    }
                    else if (a.Remarks != "")
                    {
                        linkText = remarksText;
                    }
                    if (a.isRightMenuIco)
                        linkText = '\uf03a'.ToString();
                    if (hovered)
                        linkColor = ItemPage.fontLinkColorFire;

                    if (linkText != "")
                    {
                        a.butRect = rightArea;
                        if (linkText == gotoText)
                        {
                            if (Dr.RectInP(rightArea, MouseX, MouseY) && a.bodyPage == null)
                                Dr.DrawString(linkText, ItemPage.fontLink, ItemPage.itemLineColor, rightArea, b, AliType.上或左, AliType.中);
                            else
                                Dr.DrawString(linkText, ItemPage.fontLink, linkColor, rightArea, b, AliType.上或左, AliType.中);
                        }
                        else if (!hovered)
                        {
                            Dr.DrawString(linkText, ItemPage.fontLink, ItemPage.fontLinkColor, rightArea, b, AliType.上或左, AliType.中);
                        }
                        else
                        {
                            Dr.DrawString(linkText, ItemPage.fontLink, ItemPage.fontLinkColorFire, rightArea, b, AliType.上或左, AliType.中);
                        }
                    }
                    #endregion

                    #region 方法:  订阅提示..  
                    // The hint is a 40 × 23 pill whose left edge sits 70 px in from the right
                    // area's right edge, centred vertically. Its rectangle is kept for ParseEvent
                    // and the mouse-up handler.
                    if (a.订阅提示 != "")
                    {
                        int hintHeight = 23;
                        int hintWidth = 40;
                        RectangleF hintRect = new RectangleF(rightArea.X + rightArea.Width - 70f,
                            (float)(rightArea.Y + rightArea.Height * 0.5 - hintHeight * 0.5), hintWidth, hintHeight);
                        DrawHint(b, hintRect, a.订阅提示, rowRect);
                        a.订阅提示_rect = hintRect;
                    }
                    #endregion

                    // buts is rebuilt at every paint, so it holds only the controls drawn in this
                    // paint.
                    a.buts.Clear();
                    a.butsRect.Clear();

                    #region 方法:  菜单按钮..  
                    // A labelled button row shows its buttons only while hovered; an unlabelled
                    // one always shows them.
                    if (a.type == ItemType.菜单按钮项 && (hovered || a.Text == ""))
                    {
                        // Blank names are dropped, and buttons are laid out right to left from 12
                        // px inside the right edge. Each button is its text width plus 6, and the
                        // next one shifts left by that width minus 1, so neighbours share a 1 px
                        // border. butRect ends up as the leftmost button.
                        string[] names = a.MenuButtionText.Split('|').Where(t => t.Trim() != "").ToArray();
                        float rightOffset = 0f;
                        for (int index = names.Length - 1; index >= 0; index--)
                        {
                            string text = names[index];
                            if (names[index] == "" && a.IsDrawFavoritesFunction != null)
                            {
                                if (a.IsDrawFavoritesFunction())
                                    text = '\uf004'.ToString();
                                else
                                    text = '\uf08a'.ToString();
                            }
                            SizeF buttonTextSize = b.MeasureString(text, ItemPage.fontVoid.Font);
                            RectangleF buttonRect = new RectangleF(rightArea.X + rightArea.Width - buttonTextSize.Width - 12f - rightOffset,
                                rightArea.Y + 3f, buttonTextSize.Width + 6f, buttonTextSize.Height + 13f);
                            a.butRect = buttonRect;
                            a.buts.Add(names[index]);
                            a.butsRect.Add(buttonRect);
                            DrawButton(b, buttonRect, text, null);
                            rightOffset += buttonRect.Width - 1f;
                        }
                    }
                    #endregion

                    #region 方法:  开关..  
                    if (a.type == ItemType.菜单开关项)
                    {
                        // The switch is 44 px wide and ends 8 px before the right edge, and its
                        // height comes from the label's text height plus 13. buts records the
                        // stored isON, although the drawn state may come from isONfun.
                        SizeF switchTextSize = b.MeasureString(a.Text, ItemPage.fontVoid.Font);
                        int switchWidth = 32;
                        RectangleF switchRect = new RectangleF(rightArea.X + rightArea.Width - switchWidth - 12f - 8f,
                            rightArea.Y + 3f, switchWidth + 12, switchTextSize.Height + 13f);
                        a.butRect = switchRect;

                        bool isON = a.isON;
                        if (a.isONfun != null)
                        {
                            isON = a.isONfun();
                        }
                        DrawSwitch(b, switchRect, isON);
                        a.buts.Add(a.isON.ToString());
                        a.butsRect.Add(switchRect);
                    }
                    #endregion

                    #region 方法:  录入框..  
                    if (a.type == ItemType.菜单录入项 || a.type == ItemType.文件浏览 || a.type == ItemType.目录浏览)
                    {
                        // initHdd runs at every paint before the text box is used. The box covers
                        // the label area, narrowed by 10 px, or by the browse button plus 15.
                        // Location and Size are assigned only when they differ, so an unchanged
                        // row sets nothing.
                        a.initHdd(this);
                        int di = (int)z.X - 3;
                        int dj = (int)z.Y + 1;
                        int dk = (int)z.Width;
                        int dl = a.Height - 3;
                        RectangleF browseRect = default(RectangleF);
                        string browseText = "╳";
                        if (a.type == ItemType.文件浏览 || a.type == ItemType.目录浏览)
                        {
                            SizeF browseSize = b.MeasureString(browseText, ItemPage.fontVoid.Font);
                            browseRect = new RectangleF(rightArea.X + rightArea.Width - browseSize.Width - 12f,
                                rightArea.Y + 3f, browseSize.Width + 6f, browseSize.Height + 13f);
                            dk -= (int)browseRect.Width + 15;
                        }
                        else
                        {
                            dk -= 10;
                        }

                        if (a.textBox.Location.X != di || a.textBox.Location.Y != dj)
                        {
                            a.textBox.Location = new Point(di, dj);
                        }

                        Size size = a.textBox.Size;
                        if (size.Width != dk || size.Height != dl)
                        {
                            a.textBox.Size = new Size(dk, dl);
                        }
                        // A nonzero TextHeight turns the box multiline once, and it stays
                        // multiline.
                        if (a.TextHeight != 0 && !a.textBox.zMultiline)
                        {
                            a.textBox.zMultiline = true;
                        }

                        // The box appears on a hovered row when there is no momentum. It is hidden
                        // on other rows unless MouseX or MouseY is -1.
                        if (hovered && movePyl == 0)
                        {
                            if (!a.textBox.Visible)
                                a.textBox.Visible = true;
                        }
                        else if (MouseX != -1 && MouseY != -1 && a.textBox.Visible)
                        {
                            a.textBox.Visible = false;
                        }

                        // The label is painted with the row's value after the label's measured
                        // width, so a row whose box is hidden still shows its value.
                        string label = a.Text + "";
                        SizeF labelSize = b.MeasureString(label, a.textBox.textBox1.Font);
                        Dr.DrawString(label, ItemPage.song9, ItemPage.fontColor, z, b, AliType.上或左, AliType.中);
                        float labelWidth = labelSize.Width - 2f;
                        RectangleF valueRect = new RectangleF(z.X + labelWidth, z.Y, z.Width - labelWidth, z.Height);
                        Dr.DrawString(a.textBox.textBox1.Text, ItemPage.song9, new ARGB(a.textBox.textBox1.ForeColor), valueRect, b, AliType.上或左, AliType.中);

                        if (a.type == ItemType.文件浏览 || a.type == ItemType.目录浏览)
                        {
                            a.butRect = browseRect;
                            a.buts.Add(browseText);
                            a.butsRect.Add(browseRect);
                            DrawButton(b, browseRect, browseText, null);
                        }
                    }
                    #endregion
                }
                else if (a.type == ItemType.无效 || a.type == ItemType.标题项可单击)
                {
                    #region 方法:  标题按钮..  
                    // Title rows draw chips from the text split on '|', left to right from 13 px
                    // in, each 8 px wider than its text and 28 px tall. When a clickable chip is
                    // pressed, the rectangle is offset twice, so the background moves 1 px and the
                    // text 2 px; the stored rectangle is the moved one.
                    string[] texts = a.Text.Split('|');
                    a.buts.Clear();
                    a.butsRect.Clear();
                    float left = 0f;
                    for (int index = 0; index < texts.Length; index++)
                    {
                        SizeF textSize = b.MeasureString(texts[index], ItemPage.fontVoid.Font);
                        RectangleF dy = new RectangleF(bodyRect.X + r + left, (float)d + bodyRect.Y + 5f, textSize.Width + 8f, 28f);
                        bool co = Dr.RectInP(dy, MouseX, MouseY);
                        if (a.type == ItemType.标题项可单击 && co)
                        {
                            if (isMouseLeftDown)
                                dy.Offset(1f, 1f);
                            Dr.DrawRoundedRectangle(dy, 3, b, ItemPage.itemLineColor, ItemPage.fireRightBackColor);
                        }
                        a.butRect = dy;
                        if (isMouseLeftDown && co && a.type == ItemType.标题项可单击)
                        {
                            dy.Offset(1f, 1f);
                        }
                        if (a.type == ItemType.标题项可单击)
                            Dr.DrawString(texts[index], ItemPage.fontVoid, ItemPage.fontVoidColor, dy, b, AliType.中, AliType.中);
                        else
                            Dr.DrawString(texts[index], ItemPage.fontVoid, ItemPage.fontVoidColorTitle, dy, b, AliType.中, AliType.中);
                        a.buts.Add(texts[index]);
                        a.butsRect.Add(dy);
                        left += dy.Width;
                    }
                    #endregion
                }
            }
            else if (a.type == ItemType.菜单录入项 || a.type == ItemType.文件浏览 || a.type == ItemType.目录浏览)
            {
                // Input rows that are off screen hide their text box.
                if (a.textBox != null && a.textBox.Visible)
                    a.textBox.Visible = false;
            }

            // Restores the unindented body for the next row and for DrawPage.
            bodyRect = oldBodyRect;
        }
        #endregion

        #region 方法:  绘制开关按钮  
        /// <summary>
        /// Draws a pill: circles at both ends with the height as diameter, two overlapping fills
        /// between them, and lines over the top and bottom edges where the ends meet. The knob sits
        /// at the right when on and at the left when off. When on, both fill and edge use
        /// switchOnColor.
        /// </summary>
        void DrawSwitch(System.Drawing.Graphics a, System.Drawing.RectangleF b, bool c)
        {
            ARGB aRGB = ItemPage.itemBackColor;
            ARGB aRGB2 = buttonHoverLineColor;
            if (c)
            {
                aRGB = switchOnColor;
                aRGB2 = switchOnColor;
            }

            Dr.DrawEllipse(b.X + b.Height / 2f + b.Width - b.Height, b.Y + b.Height / 2f, (int)b.Height, a, aRGB2, aRGB);
            Dr.DrawEllipse(b.X + b.Height / 2f, b.Y + b.Height / 2f, (int)b.Height, a, aRGB2, aRGB);

            System.Drawing.RectangleF rectangleF = new System.Drawing.RectangleF(
                b.X + b.Height - 2f, b.Y, b.Width - b.Height * 2f, b.Height);
            System.Drawing.RectangleF rectangleF2 = new System.Drawing.RectangleF(
                b.X + b.Height + 4f, b.Y, b.Width - b.Height * 2f, b.Height);

            Dr.DrawRectangleFill(rectangleF, a, aRGB);
            Dr.DrawRectangleFill(rectangleF2, a, aRGB);

            Dr.DrawLine((int)rectangleF.X - 10, (int)rectangleF.Y, (int)rectangleF.X + 7, (int)rectangleF.Y, aRGB2, a);
            Dr.DrawLine((int)rectangleF.X - 10, (int)(rectangleF.Y + rectangleF.Height), (int)rectangleF.X + 7, (int)(rectangleF.Y + rectangleF.Height), aRGB2, a);

            ARGB knob = ItemPage.itemBackColor;
            if (Dr.RectInP(b, MouseX, MouseY))
            {
                knob = buttonHoverBackColor;
            }

            if (c)
            {
                Dr.DrawEllipse(b.X + b.Width - b.Height / 2f - 3f, b.Y + b.Height / 2f, (int)b.Height, a, aRGB2, knob);
                return;
            }
            Dr.DrawEllipse(b.X + b.Height / 2f + 1f, b.Y + b.Height / 2f, (int)b.Height, a, aRGB2, knob);
        }
        #endregion

        #region 方法:  绘制按钮区的菜单..  
        /// <summary>
        /// Draws the same pill shape. Its fill takes the hover colour when the pointer is over the
        /// row d, not over the pill. The text colour depends on the text alone: 删除 in the delete
        /// colour, anything else in the normal one. A press moves the whole pill 1 px.
        /// </summary>
        void DrawHint(Graphics a, System.Drawing.RectangleF b, string c, System.Drawing.RectangleF d)
        {
            bool hovered = Dr.RectInP(b, MouseX, MouseY);
            if (hovered && isMouseLeftDown)
            {
                b.Offset(1f, 1f);
            }
            ARGB aRGB = hintHoverBackColor;
            ARGB aRGB3 = hintHoverFontColor;

            if (!Dr.RectInP(d, MouseX, MouseY))
            {
                aRGB = hintBackColor;
                aRGB3 = hintFontColor;
            }

            if (c == "删除")
            {
                aRGB3 = hintDeleteFontColor;
            }
            else
            {
                aRGB3 = hintNormalFontColor;
            }
            ARGB aRGB5 = hintLineColor;

            Dr.DrawEllipse(
                 b.X + b.Height / 2f + b.Width - b.Height,
                 b.Y + b.Height / 2f, (int)b.Height, a, aRGB5, aRGB);
            Dr.DrawEllipse(
                b.X + b.Height / 2f,
                b.Y + b.Height / 2f, (int)b.Height, a, aRGB5, aRGB);

            System.Drawing.RectangleF rectangleF = new System.Drawing.RectangleF(b.X + b.Height - 2f, b.Y, b.Width - b.Height * 2f, b.Height);
            System.Drawing.RectangleF rectangleF2 = new System.Drawing.RectangleF(b.X + b.Height + 4f, b.Y, b.Width - b.Height * 2f, b.Height);
            Dr.DrawRectangleFill(rectangleF, a, aRGB);
            Dr.DrawRectangleFill(rectangleF2, a, aRGB);
            Dr.DrawLine((int)rectangleF.X - 10, (int)rectangleF.Y, (int)rectangleF.X + 7, (int)rectangleF.Y, aRGB5, a);
            Dr.DrawLine((int)rectangleF.X - 10, (int)(rectangleF.Y + rectangleF.Height), (int)rectangleF.X + 7, (int)(rectangleF.Y + rectangleF.Height), aRGB5, a);

            Dr.DrawString(c, FontAwesome.Font9, aRGB3, b, a, AliType.中, AliType.中);
        }
        #endregion

        #region 方法:  绘制普通按钮的菜单..  
        /// <summary>
        /// The frame is drawn at the original rectangle and only the text moves 1 px when pressed.
        /// The colour d is used only while hovered and defaults to buttonHoverFontColor.
        /// </summary>
        void DrawButton(System.Drawing.Graphics a, System.Drawing.RectangleF b, string c, ARGB d = null)
        {
            if (d == null)
            {
                d = buttonHoverFontColor;
            }
            System.Drawing.RectangleF rectDraw = b;

            bool hovered = Dr.RectInP(b, MouseX, MouseY);
            if (hovered && isMouseLeftDown)
            {
                b.Offset(1f, 1f);
            }
            if (hovered)
            {
                Dr.DrawRoundedRectangle(rectDraw, 1, a, buttonHoverLineColor, buttonHoverBackColor);
                Dr.DrawString(c, ItemPage.fontVoid, d, b, a,
                              AliType.中, AliType.中);
            }
            else
            {
                Dr.DrawRoundedRectangle(rectDraw, 1, a,
                    buttonLineColor,
                    buttonBackColor);
                Dr.DrawString(c, ItemPage.fontVoid, buttonFontColor, b, a,
                                            AliType.中, AliType.中);
            }
        }
        #endregion
    }
}
