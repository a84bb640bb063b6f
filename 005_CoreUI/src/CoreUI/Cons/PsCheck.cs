/*
 * Builds a list row that works in two modes chosen by IsMenu: a row with a check box and label, or
 * a menu row that hides the check box and shows the image toggle button butSelX1. A mouse-down on
 * the panel or label raises ClickControlEvent, and a change in the check box raises
 * CheckContrlEvent. A mouse-down on butSelX1 flips its selection and raises MenuCheckClickEvent
 * with the new state. IsMenu, IsSelect and isFire each repaint the panel directly, so the last one
 * set decides the colors; isFire reads the mode and selection flags, so set those first.
 */
using CoreUI.Properties;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CoreUI.Cons
{
    public partial class PsCheck : UserControl
    {
        /// <summary>
        /// Subscribers to MenuCheckClickEvent; each is called with this control and butSelX1's
        /// selection state after it has been flipped.
        /// </summary>
        private ClickFunction2 eventclick2;

        public PsCheck()
        {
            InitializeComponent();
            // Passes the CheckOff and CheckOn resources to butSelX1, which stays hidden until
            // IsMenu is set to true.
            this.butSelX1.init("", Resources.CheckOff, Resources.CheckOn, null, null, null, true);
            this.butSelX1.Visible = false;
            // The toggle happens on mouse-down, not on a completed click.
            this.butSelX1.MouseDown += new MouseEventHandler(this.butSelX1_MouseDown);
            // This handler raises CheckContrlEvent without checking visibility;
            // checkBox1_CheckedChanged, wired in the designer code, also listens to
            // CheckedChanged.
            this.checkBox1.CheckedChanged += new EventHandler(this.OnCheckStateChanged);
        }

        /// <summary>
        /// Reads and writes butSelX1's selection directly; setting it raises no event, unlike a
        /// mouse-down on butSelX1.
        /// </summary>
        public bool MenChecked
        {
            get
            {
                return butSelX1.IsSel;
            }
            set
            {
                butSelX1.IsSel = value;
            }
        }
        /// <summary>
        /// Adds or removes handlers without a lock. Each pass reads the current delegate, builds
        /// the combined or reduced one, and swaps it in with CompareExchange only if the field
        /// still holds what was read. If another thread changed the field meanwhile, the loop
        /// retries with the newer value. The other events below use the same loop.
        /// </summary>
        public event ClickFunction2 MenuCheckClickEvent
        {
            add
            {
                ClickFunction2 eventdele1, eventdele2;
                eventdele1 = this.eventclick2;
                do
                {
                    eventdele2 = eventdele1;
                    ClickFunction2 eventdele3 = (ClickFunction2)(Delegate.Combine(eventdele2, value));
                    eventdele1 = System.Threading.Interlocked.CompareExchange<ClickFunction2>(ref this.eventclick2, eventdele3, eventdele2);
                } while (eventdele1 != eventdele2);
            }
            remove
            {
                ClickFunction2 eventdele1, eventdele2;
                eventdele1 = this.eventclick2;
                do
                {
                    eventdele2 = eventdele1;
                    ClickFunction2 eventdele3 = eventdele2;
                    eventdele3 = (ClickFunction2)(Delegate.Remove(eventdele3, value));
                    eventdele1 = System.Threading.Interlocked.CompareExchange<ClickFunction2>(ref this.eventclick2, eventdele3, eventdele2);
                } while (eventdele1 != eventdele2);
            }
        }

        /// <summary>
        /// Toggles first, then notifies, so handlers receive the new state: a button showing false
        /// becomes true, and true is passed.
        /// </summary>
        private void butSelX1_MouseDown(object sender, MouseEventArgs e)
        {
            this.butSelX1.IsSel = !this.butSelX1.IsSel;
            if (this.eventclick2 != null)
            {
                this.eventclick2(this, this.butSelX1.IsSel);
            }
        }

        /// <summary>
        /// Public, so other code can trigger a row click; it raises ClickControlEvent just as a
        /// mouse-down on the label does.
        /// </summary>
        public void skyPanel1_MouseDown(object sender, MouseEventArgs e)
        {
            this.CheckControlEvent();
        }


        private void label1_MouseDown(object sender, MouseEventArgs e)
        {
            this.CheckControlEvent();
        }

        private void checkBox1_MouseDown(object sender, MouseEventArgs e)
        {

        }

        /// <summary>
        /// Raises CheckContrlEvent only while the check box is shown, which is when IsMenu is
        /// false.
        /// </summary>
        private void checkBox1_CheckedChanged(object sender, EventArgs e)
        {
            if (this.eventcheckclick != null)
            {
                if (this.checkBox1.Visible == true)
                {
                    this.eventcheckclick(this);
                }
            }
        }

        /// <summary>
        /// Subscribers to ClickControlEvent, called with this control only.
        /// </summary>
        private ClickFunction eventclic;

        /// <summary>
        /// Backing flag for isFire.
        /// </summary>
        private bool ischeck;

        /// <summary>
        /// Backing flag for IsSelect; isFire also reads it to pick colors.
        /// </summary>
        private bool isselect;

        /// <summary>
        /// Backing flag for IsMenu; isFire reads it through IsMenu.
        /// </summary>
        private bool ismenu;
        /// <summary>
        /// Setting stores the flag and repaints by priority: menu mode first, then selection, then
        /// the plain row. True gives menu gray 210, selected blue (0,128,255) or light blue
        /// (170,220,252). Each branch returns at once, so only one style applies.
        /// </summary>
        public bool isFire
        {
            get
            {
                return this.ischeck;
            }
            set
            {
                this.ischeck = value;
                if (this.ischeck)
                {
                    // In menu mode the whole control is recolored, not only the panel, and
                    // ForeColor is left as is.
                    if (this.IsMenu)
                    {
                        this.BackColor = Color.FromArgb(210, 210, 210);
                        this.skyPanel1.BackColor = this.BackColor;
                        return;
                    }
                    if (this.isselect)
                    {
                        this.skyPanel1.BackColor = Color.FromArgb(0, 128, 255);
                        this.skyPanel1.ForeColor = Color.White;
                        return;
                    }
                    // The plain highlighted row changes only the background; ForeColor keeps its
                    // last value.
                    this.skyPanel1.BackColor = Color.White;
                    this.skyPanel1.BackColor = Color.FromArgb(170, 220, 252);
                    return;
                }
                // With false, each branch restores the colors that IsMenu or IsSelect would set
                // for that state. For example, a selected row goes back to (51,153,255) with white
                // text.
                if (this.IsMenu)
                {
                    this.BackColor = Color.FromArgb(230, 230, 230);
                    this.skyPanel1.BackColor = this.BackColor;
                    return;
                }
                if (this.isselect)
                {
                    this.skyPanel1.BackColor = Color.FromArgb(51, 153, 255);
                    this.skyPanel1.ForeColor = Color.White;
                    return;
                }
                this.skyPanel1.BackColor = Color.FromArgb(245, 245, 245);
                this.skyPanel1.ForeColor = Color.Black;
                return;
            }
        }


        /// <summary>
        /// An unchanged value returns early, so no repaint occurs. Only the panel is recolored and
        /// IsMenu is not consulted. Deselecting gives (230,230,230), the menu gray, rather than the
        /// 245 plain-row gray that IsMenu false sets.
        /// </summary>
        public bool IsSelect
        {
            get
            {
                return this.isselect;
            }
            set
            {
                if (value == this.isselect)
                {
                    return;
                }
                this.isselect = value;
                if (this.isselect)
                {
                    this.skyPanel1.BackColor = Color.FromArgb(51, 153, 255);
                    this.skyPanel1.ForeColor = Color.White;
                    return;
                }
                this.skyPanel1.BackColor = Color.FromArgb(230, 230, 230);
                this.skyPanel1.ForeColor = Color.Black;
            }
        }

        /// <summary>
        /// Switches layout as well as colors. Menu mode hides the check box, shifts the label to
        /// x=5 keeping its Y, and shows butSelX1. Leaving menu mode shows the check box, puts the
        /// label at (46,4) and hides butSelX1. The control and panel share one background so the
        /// row reads as one surface.
        /// </summary>
        public bool IsMenu
        {
            get
            {
                return this.ismenu;
            }
            set
            {
                this.ismenu = value;
                if (this.ismenu)
                {
                    this.checkBox1.Visible = false;
                    this.label1.Location = new Point(5, this.label1.Location.Y);
                    this.BackColor = Color.FromArgb(230, 230, 230);
                    this.skyPanel1.BackColor = this.BackColor;
                    this.butSelX1.Visible = true;
                }
                else
                {
                    this.checkBox1.Visible = true;
                    this.label1.Location = new Point(46, 4);
                    this.BackColor = Color.FromArgb(245, 245, 245);
                    this.skyPanel1.BackColor = this.BackColor;
                    this.butSelX1.Visible = false;
                }
            }
        }
        public event ClickFunction ClickControlEvent
        {
            add
            {
                ClickFunction eventdele1, eventdele2;
                eventdele1 = this.eventclic;
                do
                {
                    eventdele2 = eventdele1;
                    ClickFunction eventdele3 = (ClickFunction)(Delegate.Combine(eventdele2, value));
                    eventdele1 = System.Threading.Interlocked.CompareExchange<ClickFunction>(ref this.eventclic, eventdele3, eventdele2);
                } while (eventdele1 != eventdele2);
            }
            remove
            {
                ClickFunction eventdele1, eventdele2;
                eventdele1 = this.eventclic;
                do
                {
                    eventdele2 = eventdele1;
                    ClickFunction eventdele3 = eventdele2;
                    eventdele3 = (ClickFunction)(Delegate.Remove(eventdele3, value));
                    eventdele1 = System.Threading.Interlocked.CompareExchange<ClickFunction>(ref this.eventclic, eventdele3, eventdele2);
                } while (eventdele1 != eventdele2);
            }
        }

        // Events
        private ClickFunction eventcheckclick;

        // 事件
        private ClickFunction eventexpall;

        public bool isExp;
        public event ClickFunction CheckContrlEvent
        {
            add
            {
                ClickFunction eventdele1, eventdele3;
                eventdele1 = this.eventcheckclick;
                do
                {
                    eventdele3 = eventdele1;
                    ClickFunction eventdele2 = (ClickFunction)(Delegate.Combine(eventdele3, value));
                    eventdele1 = System.Threading.Interlocked.CompareExchange<ClickFunction>(ref this.eventcheckclick, eventdele2, eventdele3);
                } while (eventdele1 != eventdele3);
            }
            remove
            {
                ClickFunction eventdele1, eventdele2;
                eventdele1 = this.eventcheckclick;
                do
                {
                    eventdele2 = eventdele1;
                    ClickFunction eventdele3 = eventdele2;
                    eventdele3 = (ClickFunction)(Delegate.Remove(eventdele3, value));
                    eventdele1 = System.Threading.Interlocked.CompareExchange<ClickFunction>(ref this.eventcheckclick, eventdele3, eventdele2);
                } while (eventdele1 != eventdele2);
            }
        }

        public event ClickFunction ExpallControlEvent
        {
            add
            {
                ClickFunction eventdele1, eventdele2;
                eventdele1 = this.eventexpall;
                do
                {
                    eventdele2 = eventdele1;
                    ClickFunction eventdele3 = (ClickFunction)(Delegate.Combine(eventdele2, value));
                    eventdele1 = System.Threading.Interlocked.CompareExchange<ClickFunction>(ref this.eventexpall, eventdele3, eventdele2);
                } while (eventdele1 != eventdele2);
            }
            remove
            {
                ClickFunction eventdele1, eventdele2;
                eventdele1 = this.eventexpall;
                do
                {
                    eventdele2 = eventdele1;
                    ClickFunction eventdele3 = eventdele2;
                    eventdele3 = (ClickFunction)(Delegate.Remove(eventdele3, value));
                    eventdele1 = System.Threading.Interlocked.CompareExchange<ClickFunction>(ref this.eventexpall, eventdele3, eventdele2);
                } while (eventdele1 != eventdele2);
            }
        }
        /// <summary>
        /// Raises ClickControlEvent for mouse-downs on the panel and label; the null check skips
        /// the call when nobody has subscribed.
        /// </summary>
        private void CheckControlEvent()
        {
            if (this.eventclic != null)
            {
                this.eventclic(this);
            }
        }

        /// <summary>
        /// Runs on every CheckedChanged, whatever the check box's visibility. It passes only the
        /// control, so handlers read the public checkBox1.Checked themselves.
        /// </summary>
        private void OnCheckStateChanged(object sender, EventArgs e)
        {
            this.eventcheckclick?.Invoke(this);
        }
    }
}
