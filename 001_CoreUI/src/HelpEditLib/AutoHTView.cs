/*
 * A panel that hosts HelpTextBox controls, lays them out, validates them and lets a hidden
 * developer mode rearrange them and save the layout. init adds the boxes, hooks the mouse and key
 * handlers on every child and applies a default two-column layout. It then overrides positions and
 * box settings from the UIConfig read under the panel's Name, and sizes the parent Form. Two quick
 * left-to-right presses across the panel toggle developer mode, where children can be dragged,
 * resized and edited. Leaving developer mode writes every child's geometry back to that UIConfig.
 * The fields upX/upY/rX/rY carry the press point from con_MouseDown into con_MouseMove.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using CoreSYS;
using CoreSYS.IO;
using System.Windows.Forms.Layout;
using SuperExcel.NOPI;

namespace HelpEditLib
{
    public class AutoHTView : Panel
    {
        private bool isInit = false;
        private IContainer components;
        private UIConfig uiconf;
        public List<Control> cons;

        public HelpTextBox foceBox = null;

        private List<HelpTextBox> hbs;
        private bool isDev;
        /// <summary>
        /// Holds the panel's last two mouse-down points, which AutoHTView_MouseDown compares to
        /// detect the developer-mode gesture.
        /// </summary>
        private List<Point> ps = new List<Point>();
        /// <summary>
        /// Pointer position at the previous mouse event inside a child, used as the base for the
        /// right-button resize delta.
        /// </summary>
        private int upX;
        private int upY;
        /// <summary>
        /// Pointer position inside a child at the moment it was pressed, used so a left-button drag
        /// keeps the grabbed point under the cursor.
        /// </summary>
        private int rX;
        private int rY;


        /// <summary>
        /// Walks cons in tab order and returns false at the first editable HelpTextBox whose IsYzOk
        /// is false, showing its format text at that box. For list-type boxes, HelpListYZ is
        /// appended to the message and the help list is opened. Returns true when no editable box
        /// fails. cons is filled by SetTabIndex, so init must have run first.
        /// </summary>
        public bool YZ()
        {
            foreach (Control con in cons)
            {
                if (con is HelpTextBox)
                {
                    HelpTextBox ht = con as HelpTextBox;
                    if (ht.IsReadOnly) continue;
                    if (ht.IsYzOk) continue;
                    string YZText = "";
                    if (ht.hdd.isTextList)
                    {
                        YZText = SteepCtm.HelpListYZ;
                        ht.showHelp(true);
                    }
                    Steep.SteepShowhd(ht.textBox1, $"格式:{ht.hdd.YZText}{YZText}");
                    return false;
                }
            }
            return true;
        }


        public AutoHTView()
        {
            InitializeComponent();
            this.MouseDown += new MouseEventHandler(AutoHTView_MouseDown);
            this.MouseDoubleClick += new MouseEventHandler(AutoHTView_MouseDoubleClick);
        }




        private void AutoHTView_MouseDoubleClick(object sender, MouseEventArgs e)
        {

            // Only a double-click inside the top-left 5x5 pixel corner, and only in developer
            // mode, resets the layout to the default grid.
            if (e.X < 5 && e.Y < 5)
                if (isDev) SetDefUI();

        }

        /// <summary>
        /// Default grid: named children are placed in pairs per row, and rows share the panel
        /// height equally. Example: 5 controls, Height 100, Width 154 gives 3 rows, so cy is 33.
        /// Each half is 72 wide. The fifth control is reached alone at the last index and spans the
        /// full width 143.
        /// </summary>
        private void SetDefUI()
        {
            List<Control> cons = new List<Control>();
            foreach (Control con in Controls)
            {

                if (con.Name != "")
                    cons.Add(con);
            }

            int cy = this.Height / (cons.Count / 2 + cons.Count % 2);
            int cy1 = 0;
            for (int i = 0; i < cons.Count; i++)
            {

                if (i == cons.Count - 1)
                {
                    cons[i].Location = new Point(5, cy1 * cy);
                    // Heights of cy + 1 and the right half starting one pixel left of the midpoint
                    // make neighbouring cells overlap by one pixel, so no gap shows between
                    // borders.
                    cons[i].Size = new Size(Width - 10 - 1, cy + 1);
                }
                else
                {
                    int w = Width - 10;
                    int cx = w / 2;
                    int cx1 = w - cx;
                    cons[i].Location = new Point(5, cy1 * cy);
                    cons[i].Size = new Size(cx, cy + 1);
                    cons[i + 1].Location = new Point(cons[i].Location.X + cx - 1, cy1 * cy);
                    cons[i + 1].Size = new Size(cx1, cy + 1);

                    // Skips the partner that was just placed as the right half of this row.
                    i++;
                }

                cy1++;
            }
            SetTabIndex();
        }



        /// <summary>
        /// Rebuilds the field cons from named children and assigns TabIndex by position, so tab
        /// order follows where the controls now sit. The comparer reports a as later when it is
        /// lower, or on the same row and further right.
        /// </summary>
        private void SetTabIndex()
        {
            cons = new List<Control>();
            foreach (Control con in this.Controls)
            {
                if (con.Name != "")
                    cons.Add(con);
            }
            LinqExp.SortSky<Control>(cons, (a, b) =>
            {
                if (a.Location.Y > b.Location.Y)
                    return true;

                if (a.Location.Y == b.Location.Y)
                {
                    if (a.Location.X > b.Location.X)
                        return true;
                }
                return false;

            });



            for (int i = 0; i < cons.Count; i++)
            {

                cons[i].TabIndex = i;

            }

        }

        /// <summary>
        /// Assigns TabIndex in cons order and focuses the inner text box of the first HelpTextBox
        /// that is not read-only, then stops.
        /// </summary>
        public void SetFoceBox()
        {
            for (int i = 0; i < cons.Count; i++)
            {
                cons[i].TabIndex = i;
                if (cons[i] is HelpTextBox)
                {
                    HelpTextBox tb = cons[i] as HelpTextBox;
                    if (tb.IsReadOnly) continue;
                    tb.textBox1.Focus();
                    break;
                }

            }
        }

        public void init(params HelpTextBox[] tbs)
        {
            HelpTextBox tb;
            // When called with no arguments, as from AutoHTView_MouseDown, hbs becomes an empty
            // list and only the existing children are set up.
            hbs = tbs.ToList<HelpTextBox>();

            foreach (var a in tbs)
            {
                Controls.Add(a);
            }

            isInit = true;
            List<Control> cons = new List<Control>();
            foreach (Control con in this.Controls)
            {
                if (con.Name != "")
                    cons.Add(con);
                // Handlers go on every child, including unnamed ones, while only named children
                // take part in the layout.
                con.MouseDown += new MouseEventHandler(con_MouseDown);
                con.MouseMove += new MouseEventHandler(con_MouseMove);
                con.DoubleClick += new EventHandler(con_DoubleClick);
                con.KeyDown += new KeyEventHandler(con_KeyDown);
            }
            // The default grid is applied first, so any control without a saved entry keeps its
            // grid position.
            SetDefUI();
            uiconf = UIConfig.Read(this.Name);

            UIDat ui;
            foreach (var c in cons)
            {
                ui = uiconf.GetObj(c.Name);
                if (ui is object)
                {
                    c.Location = new Point(ui.x, ui.y);
                    c.Size = new Size(ui.width, ui.height);
                    if (c is HelpTextBox)
                    {
                        tb = c as HelpTextBox;
                        tb.textBox1.Multiline = ui.isWrap;
                        tb.hdd.YZText = ui.YZText;
                        if (tb.hdd.YZText is object)
                        {
                            // A validation text containing this marker adds an item with today's
                            // date to the help list of an editable box.
                            if (tb.hdd.YZText.Contains("增加事件") && !tb.IsReadOnly)
                            {
                                tb.hdd.hop.list.Add(new PublicLib.HelpTextDat($"增加事件:{DateTime.Now.Year}年{DateTime.Now.Month}月{DateTime.Now.Day}日"));
                            }
                            // The help source lookup and the list flag are applied only when the
                            // saved entry also has a help name, and this check sits inside the
                            // non-null YZText check.
                            if (ui.HelpTextName != null && ui.HelpTextName != "")
                            {
                                var kx = LANRIVEX.Frame.kzOp.k.GetObj(ui.HelpTextName);

                                if (kx is object)
                                {
                                    kx.SetHelpCon(tb);
                                }
                                tb.hdd.isTextList = ui.isList;
                            }
                        }
                    }
                }
                c.Refresh();
            }

            // The saved form size is applied only when both dimensions are positive and the panel
            // sits directly on a Form.
            if (uiconf.formHeight > 0 && uiconf.formWidth > 0 && Parent is Form)
            {
                Form f = Parent as Form;
                f.Size = new Size(uiconf.formWidth, uiconf.formHeight);
            }

            // Runs after the saved positions are applied so tab order matches the final layout.
            SetTabIndex();
        }

        private void con_KeyDown(object sender, KeyEventArgs e)
        {
            
            if (isDev)
            {
                Control con = null;
                con = sender as Control;

                // W, S, A and D nudge the focused child by one pixel for fine placement.
                if (e.KeyCode == Keys.W) con.Location = new Point(con.Location.X, con.Location.Y - 1);

                if (e.KeyCode == Keys.S) con.Location = new Point(con.Location.X, con.Location.Y + 1);
                if (e.KeyCode == Keys.A) con.Location = new Point(con.Location.X - 1, con.Location.Y);
                if (e.KeyCode == Keys.D) con.Location = new Point(con.Location.X + 1, con.Location.Y);




                if (e.KeyCode == Keys.E && sender is HelpTextBox)
                {

                    HelpTextBox helpTextBox;
                    helpTextBox = sender as HelpTextBox;

                    // E opens a dialog that edits the box's validation text, help name and list
                    // flag. The edits are kept only when the dialog reports isOK.
                    CheckGZForm f = new CheckGZForm(helpTextBox.hdd.YZText,helpTextBox.hdd.tagText, helpTextBox.hdd.isTextList);

                    f.ShowDialog(this);
                    if (f.isOK)
                    {
                        helpTextBox.hdd.YZText = f.helpYZ;
                        helpTextBox.hdd.tagText = f.helpText;
                        helpTextBox.hdd.isTextList = f.IsListItem;
                    }

                }






                if (e.KeyCode == Keys.T)
                {
                    List<Control> vs = new List<Control>();
                    foreach (Control c in this.Controls)
                    {
                        if (c.Visible) vs.Add(c);
                    }
                    // T opens a non-modal row-layout tool over the visible children. The tool
                    // calls PBFun back with the chosen arrangement.
                    var uc = new UIdevForm(vs, PBFun);
                    uc.Show(this);

                }

            }

        }




        /// <summary>
        /// Lays out rows from a mixed list where controls accumulate into a row and a double closes
        /// the row, giving its height as a fraction of h. Example: Height 200 and [A, B, 0.5, C]
        /// give h = 134. A and B then sit at y 0 with height 67, cy becomes 66, and C fills the
        /// last row at y 66 with height h.
        /// </summary>
        private void PBFun(List<object> cs)
        {
            int h = GetConHeight(cs);
            int cy = 0;


            List<Control> cons = new List<Control>();
            for (int i = 0; i < cs.Count; i++)
            {
                if (cs[i] is Control) cons.Add(cs[i] as Control);

                if (i == cs.Count - 1 || cs[i] is double)
                {
                    //总计开始
                    if (cons.Count != 0)
                    {
                        int cx = 5;
                        int w = (this.Width - 10) / cons.Count;
                        int rh = cs[i] is double ? (int)(h * (double)cs[i]) : h;
                        foreach (Control con in cons)
                        {
                            con.Location = new Point(cx, cy);
                            con.Size = new Size(w + 1, rh);
                            // The last control in a row is stretched to 5 pixels short of the
                            // right edge, which absorbs the rounding left by the integer division
                            // of the width.
                            if (con==cons[cons.Count-1])
                            {
                                con.Size = new Size(this.Width - con.Location.X - 5, rh);
                            }
                            
                            cx += w;
                        }
                    }


                    // Only a double marker advances cy, and the one-pixel overlap matches the
                    // default grid's.
                    if (cs[i] is double) cy += (int)(h * (double)cs[i]) - 1;
                    //总计结束
                    cons.Clear();

                }

            }


            this.Refresh();

        }



        private int GetConHeight(List<object> cs)
        {
            double b = 1; //结尾这个控件
            foreach (object s in cs)
            {
                if (s is double) b += (double)s;
            }
            // The trailing +1 rounds the row unit up so the rows reach the bottom edge.
            return (int)((double)this.Height / b) + 1;
        }



        private void AutoHTView_MouseDown(object sender, MouseEventArgs e)
        {

            ps.Add(new Point(e.X, e.Y));
            // Keeps only the two most recent presses.
            if (ps.Count > 2) ps.RemoveRange(0, ps.Count - 2);
            if (ps.Count != 2) return;
            // The toggle needs the second press to be to the right of the first by more than Width
            // - 20. At Width 154 that is more than 134 pixels.
            if (Math.Abs(ps[1].X - ps[0].X) <= this.Width - 20) return;
            if (ps[1].X <= ps[0].X) return;

            isDev = !isDev;

            // Entering developer mode without a prior init runs init with no boxes, so that uiconf
            // exists before UpIsDev uses it.
            if (!isInit)
            {
                init();
            }

            UpIsDev();

        }


        /// <summary>
        /// Makes the parent Form resizable while in developer mode and fixed otherwise, and does
        /// nothing when the parent is not a Form.
        /// </summary>
        private void SetForm(bool isAutoSize)
        {
            Form f = null;
            if (Parent is Form)
                f = Parent as Form;
            else return;
            if (isAutoSize)
            {
                f.FormBorderStyle = FormBorderStyle.Sizable;
            }
            else f.FormBorderStyle = FormBorderStyle.FixedDialog;

        }


        private void UpIsDev()
        {
            if (isDev)
            {
                SetForm(true);
                BackColor = Color.Coral;
            }
            else
            {
                SetForm(false);
                BackColor = SystemColors.Control;
                // Leaving developer mode replaces the saved entries with the current geometry of
                // every child and the parent Form size, then saves them.
                uiconf.uis = new List<UIDat>();

                Form f = null;
                if (Parent is Form)
                {
                    f = Parent as Form;
                    uiconf.formWidth = f.Width;
                    uiconf.formHeight = f.Height;
                }

                UIDat ui;
                foreach (Control c in Controls)
                {
                    ui = new UIDat(c.Name, c.Location.X, c.Location.Y, c.Size.Width, c.Size.Height, false);
                    if (c is HelpTextBox)
                    {
                        HelpTextBox h = c as HelpTextBox;
                        ui.YZText = h.hdd.YZText;
                        ui.HelpTextName = h.hdd.tagText;
                        ui.isList = h.hdd.isTextList;
                        h.textBox1.Visible = true;
                        ui.isWrap = h.textBox1.Multiline;
                    }
                    uiconf.uis.Add(ui);
                }
                uiconf.Save();
            }

            // In both modes each HelpTextBox's inner text box is hidden afterwards and every child
            // is repainted.
            foreach (Control c in Controls)
            {
                if (c is HelpTextBox)
                {
                    HelpTextBox h = c as HelpTextBox;
                    h.textBox1.Visible = false;
                }

                c.Refresh();
            }

        }






        private void con_MouseMove(object sender, MouseEventArgs e)
        {

            if (!isDev)
            {
                return;
            }

            Control con = null; ;
            con = sender as Control;

            // Subtracting the press offset rX/rY moves the control by however far the pointer has
            // moved away from the point where it was grabbed.
            if (e.Button == MouseButtons.Left)
                con.Location = new Point(con.Location.X + e.X - rX, con.Location.Y + e.Y - rY);



            if (e.Button == MouseButtons.Right)
            {
                // The resize uses the delta since the previous move event, and both sides are
                // clamped to at least one pixel.
                int w = e.X - upX;
                int h = e.Y - upY;
                int cw = con.Width + w;
                int ch = con.Height + h;
                if (cw <= 0) cw = 1;
                if (ch <= 0) ch = 1;
                con.Size = new Size(cw, ch);
                con.Refresh();
            }

            // Stored on every move so the next right-button step is measured from here.
            upX = e.X; upY = e.Y;


        }


        private void con_DoubleClick(object sender, EventArgs e)
        {
            HelpTextBox tb;

            if (!isDev)
            {
                return;
            }

            if (sender is HelpTextBox)
            {
                tb = sender as HelpTextBox;
                // In developer mode a double-click on a box toggles wrapping, and UpIsDev later
                // saves that setting as isWrap.
                tb.textBox1.Multiline = !tb.textBox1.Multiline;
                tb.Refresh();
            }
        }



        private void con_MouseDown(object sender, MouseEventArgs e)
        {
            // Both pairs start at the press point, which is the base for the drag offset and for
            // the first resize delta.
            if (isDev)
            {
                upX = e.X;
                upY = e.Y;
                rX = e.X;
                rY = e.Y;
            }

        }

        protected override void Dispose(bool disposing)
        {
            // components is disposed only on an explicit dispose, not during finalization.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // AutoHTView
            // 
            this.BackColor = Color.White;
            this.Name = "AutoHTView";
            this.Size = new System.Drawing.Size(154, 83);
            this.ResumeLayout(false);
        }

        #endregion

    } // 类结束
} // 名称空间结束
