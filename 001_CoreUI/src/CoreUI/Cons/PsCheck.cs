/*
 * Presents one row of a list or tree: a panel holding a checkbox and a text label, plus a hidden
 * select button that appears only in menu mode. Pressing the panel or the label raises
 * ClickControlEvent, and toggling the checkbox raises CheckContrlEvent. The IsMenu, IsSelect and
 * isFire setters repaint the panel, and isFire also reads the stored menu and selection flags, so
 * the colour shown depends on which setter ran last. Handler lists sit in delegate fields that the
 * custom event accessors update without locks.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace CoreUI.Cons
{
    public partial class PsCheck : UserControl
    {
        /// <summary>
        /// Passes the row that raised the event, so one handler can serve many rows.
        /// </summary>
        public delegate void ClickFunction(PsCheck sender);
        /// <summary>
        /// Also carries the select button's state after it has been toggled.
        /// </summary>
        public delegate void ClickFunction2(PsCheck sender, bool isSel);

        /// <summary>
        /// Handler list for MenuCheckClickEvent; it is null while no handler is attached.
        /// </summary>
        ClickFunction2 menuCheckClick; //菜单按钮选择事件（树形菜单）
        /// <summary>
        /// isSelect_ and IsMenu_ are read by the isFire setter to choose between the menu, selected
        /// and plain colours.
        /// </summary>
        private bool isSelect_, isFire_, IsMenu_;

        public PsCheck()
        {
            InitializeComponent();
            skyPanel1.Anchor = (AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right);
            label1.Anchor = (AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right);
            checkBox1.Visible = true;
            // Replaces the designer's right-only anchor with top and right, so the button also
            // keeps its distance from the top edge when the control is resized.
            butSelX1.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
            butSelX1.IsSel = false;
            skyPanel1.ColorBK = Color.FromArgb(180, 180, 180);
            skyPanel1.BackColor = Color.White;
        }
        /// <summary>
        /// Reads and writes the select button's state directly; setting it raises no event.
        /// </summary>
        public bool MenChecked
        {
            set
            {
                butSelX1.IsSel = value;
            }
            get
            {
                return butSelX1.IsSel;
            }
        }
        /// <summary>
        /// 树形菜单自定义按钮事件（点击按钮）
        /// </summary>
        public event ClickFunction2 MenuCheckClickEvent
        {
            add
            {
                // Delegates are immutable, so each add builds a new combined list and publishes it
                // with a compare-and-swap instead of a lock.
                ClickFunction2 snapshot;
                ClickFunction2 handler = this.menuCheckClick;
                do
                {
                    snapshot = handler;
                    ClickFunction2 combined = (ClickFunction2)Delegate.Combine(snapshot, value);
                    // The swap succeeds only if the field still holds the snapshot. Otherwise it
                    // returns the list another thread stored, and the loop retries with that list.
                    handler = System.Threading.Interlocked.CompareExchange<ClickFunction2>(ref this.menuCheckClick, combined, snapshot);
                }
                while (handler != snapshot);
            }
            remove
            {
                ClickFunction2 snapshot;
                ClickFunction2 handler = this.menuCheckClick;
                do
                {
                    snapshot = handler;
                    // Removing a handler that is not in the list leaves the list unchanged.
                    // Removing the last one yields null, so the null checks in the raising code
                    // skip the call.
                    ClickFunction2 remaining = (ClickFunction2)Delegate.Remove(snapshot, value);
                    handler = System.Threading.Interlocked.CompareExchange<ClickFunction2>(ref this.menuCheckClick, remaining, snapshot);
                }
                while (handler != snapshot);
            }
        }
        /// <summary>
        /// 树形菜单自定义按钮事件（点击按钮）
        /// </summary>
        private void butSelX1_MouseDown(object sender, MouseEventArgs e)
        {
            // Toggles the state before raising, so handlers receive the new state. For example,
            // false becomes true and the handler gets true.
            butSelX1.IsSel = !(butSelX1.IsSel);
            if (this.menuCheckClick != null)
            {
                menuCheckClick(this, butSelX1.IsSel);
            }
        }
        /// <summary>
        /// 是否获得焦点
        /// </summary>
        public bool isFire
        {
            // The checks run in a fixed order: menu mode first, then selection, then the plain
            // style. Each branch returns at once, and the setter repaints even when the value has
            // not changed.
            set
            {
                isFire_ = value;
                if (isFire_)
                {
                    if (IsMenu)//菜单样式
                    {
                        this.BackColor = Color.FromArgb(210, 210, 210);
                        skyPanel1.BackColor = this.BackColor;
                        return;
                    }
                    if (isSelect_)
                    {
                        skyPanel1.BackColor = Color.FromArgb(0, 128, 255);
                        skyPanel1.ForeColor = Color.White;
                        return;
                    }
                    skyPanel1.BackColor = Color.White;
                    // This is the light blue hover colour; ForeColor is left as it was.
                    skyPanel1.BackColor = Color.FromArgb(170, 220, 252);
                    return;
                }
                // Unfocused branch: it uses the same order as above but with lighter greys and
                // blues.
                if (IsMenu)
                {
                    this.BackColor = Color.FromArgb(230, 230, 230);
                    skyPanel1.BackColor = this.BackColor;
                    return;
                }
                if (isSelect_)
                {
                    skyPanel1.BackColor = Color.FromArgb(51, 153, 255);
                    skyPanel1.ForeColor = Color.White;
                    return;
                }
                skyPanel1.BackColor = Color.FromArgb(245, 245, 245);
                skyPanel1.ForeColor = Color.Black;
                return;
            }
            get
            {
                return isFire_;
            }
        }
        /// <summary>
        /// 是否选中
        /// </summary>
        public bool IsSelect
        {
            set
            {
                // An unchanged value skips the repaint, so colours set meanwhile by isFire or
                // IsMenu stay as they are.
                if (value == isSelect_)
                {
                    return;
                }
                isSelect_ = value;
                // Ignores menu mode and focus. When unselected it paints 230 grey, while
                // isFire(false) paints 245 grey in the same case.
                if (isSelect_)
                {
                    skyPanel1.BackColor = Color.FromArgb(51, 153, 255);
                    skyPanel1.ForeColor = Color.White;
                }
                else
                {
                    skyPanel1.BackColor = Color.FromArgb(230, 230, 230);
                    skyPanel1.ForeColor = Color.Black;
                }
            }
            get
            {
                return isSelect_;
            }
        }
        /// <summary>
        /// 是否菜单
        /// </summary>
        public bool IsMenu
        {
            set
            {
                IsMenu_ = value;
                // Menu mode swaps the checkbox for the select button and moves the label to the
                // left edge.
                if (value)
                {
                    checkBox1.Visible = false;
                    // Keeps the label's current Y and changes only X.
                    label1.Location = new Point(5, label1.Location.Y);
                    this.BackColor = Color.FromArgb(230, 230, 230);
                    skyPanel1.BackColor = this.BackColor;
                    butSelX1.Visible = true;
                }
                else
                {
                    checkBox1.Visible = true;
                    // Uses a fixed position of (46,4), not the designer's (84,7), so the label's Y
                    // also resets here.
                    label1.Location = new Point(46, 4);
                    this.BackColor = Color.FromArgb(245, 245, 245);
                    skyPanel1.BackColor = this.BackColor;
                    butSelX1.Visible = false;
                }
            }
            get
            {
                return IsMenu_;
            }
        }
        /// <summary>
        /// 自定义控件功能
        /// </summary>
        public event ClickFunction ClickControlEvent
        {
            // Uses the same lock-free add and remove pattern as MenuCheckClickEvent, here for the
            // clickControl list.
            add
            {
                ClickFunction snapshot;
                ClickFunction handler = this.clickControl;
                do
                {
                    snapshot = handler;
                    ClickFunction combined = (ClickFunction)Delegate.Combine(snapshot, value);
                    handler = System.Threading.Interlocked.CompareExchange<ClickFunction>(ref this.clickControl, combined, snapshot);
                }
                while (handler != snapshot);
            }
            remove
            {
                ClickFunction snapshot;
                ClickFunction handler = this.clickControl;
                do
                {
                    snapshot = handler;
                    ClickFunction remaining = (ClickFunction)Delegate.Remove(snapshot, value);
                    handler = System.Threading.Interlocked.CompareExchange<ClickFunction>(ref this.clickControl, remaining, snapshot);
                }
                while (handler != snapshot);
            }
        }
        /// <summary>
        /// 选中控件功能
        /// </summary>
        public event ClickFunction CheckContrlEvent
        {
            add
            {
                ClickFunction snapshot;
                ClickFunction handler = this.checkControl;
                do
                {
                    snapshot = handler;
                    ClickFunction combined = (ClickFunction)Delegate.Combine(snapshot, value);
                    handler = System.Threading.Interlocked.CompareExchange<ClickFunction>(ref this.checkControl, combined, snapshot);
                }
                while (handler != snapshot);
            }
            remove
            {
                ClickFunction snapshot;
                ClickFunction handler = this.checkControl;
                do
                {
                    snapshot = handler;
                    ClickFunction remaining = (ClickFunction)Delegate.Remove(snapshot, value);
                    handler = System.Threading.Interlocked.CompareExchange<ClickFunction>(ref this.checkControl, remaining, snapshot);
                }
                while (handler != snapshot);
            }
        }
        public bool isExp = false;
        public event ClickFunction ExpallControlEvent
        {
            add
            {
                ClickFunction snapshot;
                ClickFunction handler = this.expallControl;
                do
                {
                    snapshot = handler;
                    ClickFunction combined = (ClickFunction)Delegate.Combine(snapshot, value);
                    handler = System.Threading.Interlocked.CompareExchange<ClickFunction>(ref this.expallControl, combined, snapshot);
                }
                while (handler != snapshot);
            }
            remove
            {
                ClickFunction snapshot;
                ClickFunction handler = this.expallControl;
                do
                {
                    snapshot = handler;
                    ClickFunction remaining = (ClickFunction)Delegate.Remove(snapshot, value);
                    handler = System.Threading.Interlocked.CompareExchange<ClickFunction>(ref this.expallControl, remaining, snapshot);
                }
                while (handler != snapshot);
            }
        }
        /// <summary>
        /// 树形菜单选中
        /// </summary>
        private void checkBox1_CheckedChanged(object sender, EventArgs e)
        {
            // Raises CheckContrlEvent on every change, with no check on the checkbox's visibility.
            if (this.checkControl != null)
            {
                checkControl(this);
            }
        }

        /// <summary>
        /// Backing lists for ClickControlEvent, CheckContrlEvent and ExpallControlEvent, in that
        /// order; each is null until a handler is added.
        /// </summary>
        ClickFunction clickControl; //自定义按钮选择事件（树形菜单）
        ClickFunction checkControl; //选择按钮事件（树形菜单）
        ClickFunction expallControl; //全选事件（树形菜单）

        /// <summary>
        /// Both the panel and the label route their mouse-down here, so pressing the row's
        /// background or text raises ClickControlEvent.
        /// </summary>
        private void eventcpu()
        {
            if (this.clickControl != null)
            {
                clickControl(this);
            }
        }

        public void skyPanel1_MouseDown(object sender, MouseEventArgs e)
        {
            eventcpu();
        }

        /// <summary>
        /// Mouse events do not pass from a child control to its parent, so pressing the checkbox
        /// itself raises no ClickControlEvent; only its CheckedChanged handler runs.
        /// </summary>
        private void checkBox1_MouseDown(object sender, MouseEventArgs e)
        {

        }

        private void label1_MouseDown(object sender, MouseEventArgs e)
        {
            eventcpu();
        }

        private void checkBox1_CheckedChanged_1(object sender, EventArgs e)
        {
            if (this.checkControl != null)
            {
                // Menu mode hides the checkbox, so state changes made while it is hidden raise
                // nothing. Visible also reads false while any parent is not shown, so changes made
                // before the row is displayed are silent as well.
                if (checkBox1.Visible)
                {
                    checkControl(this);
                }
            }
        }
    }
}
