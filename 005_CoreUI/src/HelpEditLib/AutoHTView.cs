/*
 * A WinForms panel that hosts HelpTextBox children and arranges them: first into a two-column
 * grid, then at positions, sizes and settings read from a UIConfig keyed by the panel's Name. It
 * also has a hidden edit mode, switched on and off by two panel clicks that are far apart, the
 * second to the right of the first. In edit mode the child controls can be dragged, resized,
 * nudged with WASD, re-rowed through UIdevForm, or have their rule edited. Leaving edit mode
 * writes every child's geometry and the form size back to the same config. The cons field is
 * shared: FC rebuilds it in reading order and sets TabIndex, and YZ and SetFoceBox walk it, so
 * init must have run before either is called.
 */
using CoreSYS;
using LANRIVEX.Frame;
using PublicLib;
using System;
using System.CodeDom;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;
using UIlib2;

namespace HelpEditLib
{
    public class AutoHTView : Panel
    {

        /// <summary>
        /// Set by init; MainCenter_MouseDown calls init with no boxes if this is still false, so
        /// UIconfig is loaded before SwitchMode saves it.
        /// </summary>
        bool isInited;
        /// <summary>
        /// Read in init from the panel's Name and rewritten and saved by SwitchMode when edit mode
        /// ends.
        /// </summary>
        UIConfig UIconfig;
        /// <summary>
        /// Named children in reading order, top to bottom then left to right, where each list index
        /// equals the control's TabIndex; it stays null until FC first runs.
        /// </summary>
        public List<Control> cons;
        /// <summary>
        /// 当前输入焦点文本框
        /// </summary>
        public HelpTextBox foceBox;
        /// <summary>
        /// 当前布局控件集合
        /// </summary>
        List<HelpTextBox> HelpTBS = new List<HelpTextBox>();
        /// <summary>
        /// Edit-mode flag; every mouse and key handler below does nothing while it is false.
        /// </summary>
        bool Running = false;

        public AutoHTView()
        {
            InitializeComponent();
            // A newly built panel has no parent yet, so this call returns without touching any
            // form.
            setForm(false);
            this.MouseDown += MainCenter_MouseDown;
            this.MouseDoubleClick += new MouseEventHandler(this_dbclick);
        }

        /// <summary>
        /// 验证所有文本框
        /// </summary>
        /// <returns></returns>
        public bool YZ()
        {
            // Stops at the first HelpTextBox that is editable and not yet valid, so only one
            // message is shown per call and false means at least one box failed.
            foreach (Control item in cons)
            {
                if (item is HelpTextBox)
                {
                    HelpTextBox tb = item as HelpTextBox;
                    if (tb.IsReadOnly) continue;
                    if (tb.IsYzOk) continue;
                    string s = "";
                    if (tb.hdd.isTextList)
                    {
                        // List-type boxes also open their help list so the user can pick a valid
                        // value.
                        tb.showHelp(true);
                    }
                    else
                    {
                        s = "";
                    }
                    Steep.SteepShowhd(tb.textBox1, "控件名称:" + tb.hdd.YZText + s);


                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 重绘控件
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        void this_dbclick(object a, MouseEventArgs b)
        {
            // Only a double-click inside the top-left 5x5 pixel corner in edit mode rebuilds the
            // default grid, discarding any manual placement.
            if (b.X < 5 && b.Y < 5 && Running)
                ResetLayout();
        }

        /// <summary>
        /// 实际重绘
        /// </summary>
        void ResetLayout()
        {
            // A local list that hides the field; only controls with a non-empty Name take part in
            // the layout.
            List<Control> cons = new List<Control>();
            int mh;
            foreach (Control c in this.Controls)
            {
                if (c.Name != "")
                {
                    cons.Add(c);
                }
            };
            // Row height is the panel height over the number of rows, ceil(n/2): with 5 controls
            // and height 90 there are 3 rows of 30.
            mh = this.Height / (cons.Count / 2 + cons.Count % 2);
            int yi = 0;
            for (int i = 0; i < cons.Count; yi++, i += 2)
            {
                // A 5-pixel margin on each side; the left column gets half and the right gets the
                // remainder, so Width 155 gives w 145, nm 72, ntl 73.
                int w = this.Width - 10;
                int nm = w / 2;
                int ntl = w - nm;

                cons[i].Location = new Point(5, yi * mh);
                cons[i].Size = new Size(nm, mh + 1);
                if (i + 1 < cons.Count)
                {
                    // The right cell starts 1 pixel inside the left cell and every height is mh+1,
                    // so neighbouring cells overlap by one pixel and leave no gaps.
                    cons[i + 1].Location = new Point(cons[i].Location.X + nm - 1, yi * mh);
                    cons[i + 1].Size = new Size(ntl, mh + 1);
                }
                else
                {
                    // With an odd count, the last control has no partner and spans the full row.
                    cons[i].Size = new Size(w - 1, mh + 1);
                }
            }
            // Rebuilds the field list in the new order so tab order follows the new positions.
            FC();
        }

        /// <summary>
        /// 遍历所有组件
        /// </summary>
        void FC()
        {
            cons = new List<Control>();
            foreach (Control c in this.Controls)
            {
                if (c.Name != "")
                {
                    cons.Add(c);
                }
            }
            // The predicate is true when a lies lower than b, or on the same Y and further right,
            // which gives reading order.
            LinqExp.SortSky<Control>(cons, (a, b) =>
            {
                if (a.Location.Y > b.Location.Y) return true;
                if (a.Location.Y == b.Location.Y && a.Location.X > b.Location.X) return true;
                return false;
            });
            for (int i = 0; i < cons.Count; i++)
            {
                cons[i].TabIndex = i;
            }
        }

        /// <summary>
        /// 设置输入焦点
        /// </summary>
        public void SetFoceBox()
        {
            // Also re-applies TabIndex to each entry it passes, then focuses the inner text box of
            // the first editable HelpTextBox and stops.
            for (int i = 0; i < cons.Count; i++)
            {
                cons[i].TabIndex = i;
                if (cons[i] is HelpTextBox)
                {
                    HelpTextBox htb = (cons[i] as HelpTextBox);
                    if (!htb.IsReadOnly)
                    {
                        htb.textBox1.Focus();
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// 重组基础组件
        /// </summary>
        /// <param name="tbs"></param>
        public void init(params HelpTextBox[] tbs)
        {
            // Replaces the box list with the arguments; when called with none, as from
            // MainCenter_MouseDown, nothing is added and only the existing children are handled.
            HelpTBS = tbs.ToList();
            foreach (HelpTextBox item in tbs)
            {
                this.Controls.Add(item);
            }
            isInited = true;

            #region 备用
            List<Control> cons = new List<Control>();
            foreach (Control c in this.Controls)
            {
                if (c.Name != "")
                {
                    cons.Add(c);
                }
                // Edit handlers go on every child, named or not, while only named ones are
                // collected for config lookup.
                c.MouseDown += new MouseEventHandler(Control_MouseDown);
                c.MouseMove += new MouseEventHandler(Control_MouseMove);
                c.DoubleClick += new EventHandler(Control_DoubleClick);
                c.KeyDown += new KeyEventHandler(Control_KeyDown);
            }
            #endregion
            // The default grid comes first so that controls without saved data still get a
            // position; saved entries override it below.
            ResetLayout();
            UIconfig = UIConfig.Read(this.Name);
            foreach (Control item in cons)
            {
                // Lookup is by control name, so renaming a control loses its saved geometry.
                UIDat ud = UIconfig.GetObj(item.Name) as UIDat;
                if (ud != null)
                {
                    item.Location = new Point(ud.x, ud.y);
                    item.Size = new Size(ud.width, ud.height);
                    if (item is HelpTextBox)
                    {
                        HelpTextBox htb = item as HelpTextBox;
                        htb.textBox1.Multiline = ud.isWrap;
                        htb.hdd.YZText = ud.YZText;
                        if (htb.hdd.YZText != null)
                        {
                            // For editable boxes whose rule text contains "日期", today's date is
                            // offered as a help item in year-month-day form without zero padding.
                            if (htb.hdd.YZText.Contains("日期") && !htb.IsReadOnly)
                            {
                                string today = string.Format("{0}-{1}-{2}", DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
                                htb.hdd.hop.list.Add(new HelpTextDat(today));
                            }
                            // isTextList is applied whenever a help name is stored, even if no
                            // KZSX is found under that name.
                            if (ud.HelpTextName != null && ud.HelpTextName != "")
                            {
                                KZSX kz = kzOp.k.GetObj(ud.HelpTextName) as KZSX;
                                if (kz != null)
                                {
                                    kz.SetHelpCon(htb);
                                }
                                htb.hdd.isTextList = ud.isList;
                            }
                        }
                    }
                }
                item.Refresh();
            }
            // The host form is resized only when both saved dimensions are positive and the parent
            // is a Form.
            if (UIconfig.formHeight > 0 && UIconfig.formWidth > 0)
            {
                if (this.Parent is Form)
                    (this.Parent as Form).Size = new Size(UIconfig.formWidth, UIconfig.formHeight);
            }
            FC();
        }

        /// <summary>
        /// 键盘操作
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        void Control_KeyDown(object a, KeyEventArgs b)
        {
            // The local functions capture c and b; each checks its own key, so at most one of the
            // moves or the layout window acts per key press.
            Control c = null;
            void editRule()
            {
                HelpTextBox xf = c as HelpTextBox;
                // Opened modally, and the rule, help name and list flag are copied back only when
                // the dialog reports isOK.
                CheckGZForm form = new CheckGZForm(xf.hdd.YZText, xf.hdd.tagText, xf.hdd.isTextList);
                form.ShowDialog(this);
                if (form.isOK)
                {
                    xf.hdd.YZText = form.helpYZ;
                    xf.hdd.tagText = form.helpText;
                    xf.hdd.isTextList = form.IsListItem;
                }
            }

            //上移
            void moveUp() {
                if (b.KeyCode == Keys.W)
                {
                    // W, S, A and D shift the focused control by one pixel in screen-up, down,
                    // left and right directions.
                    c.Location = new Point(c.Location.X, c.Location.Y - 1);
                }
            }
            //布局编辑
            void showDevForm() {
                if (b.KeyCode == Keys.T)
                {
                    List<Control> cons = new List<Control>();
                    foreach (Control item in this.Controls)
                    {
                        if (item.Visible) cons.Add(item);
                    }
                    // Only visible children are passed, together with ApplyLayout as a callback,
                    // and the window is shown without blocking.
                    UIdevForm FORM = new UIdevForm(cons, ApplyLayout);
                    FORM.Show(this);
                }
            }

            //下移
            void moveDown()
            {
                if (b.KeyCode == Keys.S)
                {
                    c.Location = new Point(c.Location.X, c.Location.Y + 1);
                }
            }
            //右移
            void moveRight()
            {
                if (b.KeyCode == Keys.D)
                {
                    c.Location = new Point(c.Location.X + 1, c.Location.Y);
                }
            }
            //左移
            void moveLeft()
            {
                if (b.KeyCode == Keys.A)
                {
                    c.Location = new Point(c.Location.X - 1, c.Location.Y);
                }
            }

            c = a as Control;

            if (Running)
            {
                moveUp();
                moveRight();
                moveLeft();
                moveDown();
                showDevForm();
                if (b.KeyCode == Keys.E)
                {
                    if (c is HelpTextBox)
                    {
                        editRule();
                    }
                }
            }
        }

        /// <summary>
        /// Items are controls separated by double values: each double ends a row and scales that
        /// row's height, and a trailing run with no double uses the unit height.
        /// </summary>
        void ApplyLayout(List<object> items)
        {
            // For items [A, B, 0.5, C, 1.0] on a panel of height 100, the fractions sum with 1 to
            // 2.5, so h is 41.
            int h = GetRowHeight(items);
            int top = 0;
            List<Control> odd = new List<Control>();
            for (int i = 0; i < items.Count; i++)
            {
                if (items[i] is Control) odd.Add(items[i] as Control);
                //判断分割线为小数
                if (i == items.Count - 1 || items[i] is double)
                {
                    // Two doubles in a row give an empty row that only moves top down.
                    if (odd.Count != 0)
                    {
                        int left = 5;
                        // Each control gets an equal share of the width; with Width 155 and two
                        // controls w is 72, A goes at x 5 and B at x 77.
                        int w = ((this.Width - 10) / odd.Count);
                        // The A, B row in the example is (int)(41*0.5) = 20 pixels high.
                        int rh = items[i] is double ? (int)(h * (double)items[i]) : h;
                        foreach (Control item in odd)
                        {
                            item.Location = new Point(left, top);
                            item.Size = new Size(w + 1, rh);
                            // The last control in a row is stretched to 5 pixels from the right
                            // edge to take up the integer-division remainder; B becomes 155-77-5 =
                            // 73 wide.
                            if (item == odd[odd.Count - 1]) item.Size = new Size(this.Width - item.Location.X - 5, rh);
                            left += w;
                        }
                    }
                    // The next row starts one pixel higher so rows overlap rather than leave a
                    // gap; the example's second row starts at 19.
                    if (items[i] is double) top += (int)(h * (double)items[i]) - 1;
                    odd.Clear();
                }
            }
            this.Refresh();
        }

        int GetRowHeight(List<object> items)
        {
            double count = 1;
            foreach (object item in items)
            {
                if (item is double) count += (double)item;
            }
            // The +1 rounds the truncated unit height up.
            return (int)(this.Height / count) + 1;
        }

        #region 编辑功能，释放后可独立成一个组件

        /// <summary>
        /// Both move and resize start from the press point in the control's own coordinates.
        /// </summary>
        void Control_MouseDown(object a,MouseEventArgs b)
        {
            if (Running)
            {
                sizeStartX = b.X;
                sizeStartY = b.Y;
                moveStartX = b.X;
                moveStartY = b.Y;
            }
        }

        int sizeStartY, sizeStartX, moveStartX, moveStartY;
        List<Point> clickPoints = new List<Point>();

        void MainCenter_MouseDown(object a, MouseEventArgs b)
        {
            // Keeps only the last two panel clicks, so each new click is compared with the one
            // before it.
            clickPoints.Add(new Point(b.X, b.Y));
            if (clickPoints.Count > 2)
            {
                clickPoints.RemoveRange(0, clickPoints.Count - 2);
            }
            if (clickPoints.Count != 2)
            {
                return;
            }
            Point p = clickPoints[1];
            // The two clicks must be more than Width-20 apart horizontally: on a 154-pixel panel
            // that is over 134, so in practice one click near the left edge and one near the
            // right.
            if (Math.Abs(p.X - clickPoints[0].X) <= this.Width - 20)
            {
                return;
            }
            if (p.X <= clickPoints[0].X)
            {
                return;
            }
            // The list is not cleared after a toggle, so the next click is paired with this
            // right-edge click and cannot toggle again by itself.
            Running = !Running;
            if (!isInited)
                init();
            SwitchMode();
        }

        /// <summary>
        /// 切换编辑模式，退出时保存布局
        /// </summary>
        void SwitchMode()
        {
            //重绘Running模式
            if (Running)
            {
                setForm(true);
                this.BackColor = Color.Coral;
            }
            else
            {
                setForm(false);
                this.BackColor=SystemColors.Control;
                // The saved list is rebuilt from scratch out of every child, named or not, so
                // controls removed since the last save are dropped from the config.
                UIconfig.uis = new List<UIDat>();
                if (this.Parent is Form)
                {
                    Form fm = this.Parent as Form;
                    UIconfig.formWidth = fm.Width;
                    UIconfig.formHeight = fm.Height;
                }
                foreach (Control item in this.Controls)
                {
                    UIDat ui = new UIDat(item.Name, item.Location.X, item.Location.Y, item.Size.Width, item.Size.Height, false);
                    if (item is HelpTextBox)
                    {
                        HelpTextBox hpTB = item as HelpTextBox;
                        ui.YZText = hpTB.hdd.YZText;
                        ui.HelpTextName = hpTB.hdd.tagText;
                        ui.isList = hpTB.hdd.isTextList;
                        hpTB.textBox1.Visible = true;
                        ui.isWrap = hpTB.textBox1.Multiline;
                    }
                    UIconfig.uis.Add(ui);
                }
                UIconfig.Save();
            }

            // Runs after either switch.
            foreach (Control c in this.Controls)
            {
                if (c is HelpTextBox)
                {
                    (c as HelpTextBox).textBox1.Visible = false;
                }
                c.Refresh();
            }
        }

        /// <summary>
        /// 设置窗体可否拉伸
        /// </summary>
        /// <param name="a"></param>
        void setForm(bool a)
        {
            // Does nothing unless the panel sits directly on a Form: edit mode lets the form be
            // resized, normal mode fixes its border.
            Form fm;
            if (this.Parent is Form) fm = this.Parent as Form;
            else return;
            if (a)
            {
                fm.FormBorderStyle = FormBorderStyle.Sizable;
            }
            else
            {
                fm.FormBorderStyle = FormBorderStyle.FixedDialog;
            }
        }

        void Control_MouseMove(object a, MouseEventArgs b)
        {
            if (Running)
            {
                Control c = a as Control;
                // Because b is in the control's own coordinates and the control moves with the
                // cursor, the offset from the press point keeps the grabbed spot under the
                // pointer.
                int dix = b.X - moveStartX;
                int diy = b.Y - moveStartY;
                int w = b.X - sizeStartX;
                int h = b.Y - sizeStartY;
                if (b.Button == MouseButtons.Left)
                {
                    c.Location = new Point(c.Location.X + dix, c.Location.Y + diy);
                }
                if (b.Button == MouseButtons.Right)
                {
                    // The resize start is updated on every move, so size grows by the delta since
                    // the last event: width 80 with the mouse going from x 50 to 56 becomes 86,
                    // and a size never drops below 1.
                    w = c.Width + w;
                    h = c.Height + h;
                    if (w <= 0)
                    {
                        w = 1;
                    }
                    if (h <= 0) h = 1;
                    c.Size = new Size(w, h);
                    c.Refresh();
                }
                // Updated even for moves with no button held, so a later right-drag starts from
                // the last cursor position.
                sizeStartX = b.X;
                sizeStartY = b.Y;
            }
        }


        #endregion


        /// <summary>
        /// In edit mode, double-clicking a HelpTextBox toggles line wrapping, which is saved as
        /// isWrap when edit mode ends.
        /// </summary>
        void Control_DoubleClick(object a,EventArgs b)
        {
            if (Running)
            {
               if(a is HelpTextBox)
                {
                    HelpTextBox asd = a as HelpTextBox;
                    asd.textBox1.Multiline = !asd.textBox1.Multiline;
                    asd.Refresh();
                }

            }
        }

        private IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer defaults; SwitchMode later changes the back colour to coral or the system
        /// control colour.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.BackColor = Color.White;
            this.Name = "AutoHTView";
            this.Size = new Size(154, 83);
            this.ResumeLayout(false);
        }

    }
}
