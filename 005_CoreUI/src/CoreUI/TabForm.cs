/*
 * A borderless tabbed window. Its caption buttons sit right to left from the top-right corner, a
 * tab strip fills the space to their left, and each tab's content control fills the area under the
 * title bar. SetLocation runs on every size change and redoes the whole layout: it places the
 * buttons, records the minimize button's X, sizes the strip from that value, then resizes all tab
 * contents. Adding, closing or switching tabs ends in UpVis, which shows only the selected tab's
 * control. Closing asks OnTabClose first and only detaches the control when allowed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CoreUI
{
    public class TabForm : SkyForm
    {
        /// <summary>
        /// X of the minimize button, written by SetLocation before GetSteplbls reads it to size the
        /// tab strip.
        /// </summary>
        private int TableWidth = 0;


        public delegate void NewTabFun();

        /// <summary>
        /// 窗口按钮换上皮肤的样式，标签栏用窗体的新增按钮
        /// </summary>
        public TabForm()
        {
            // Applies the skin to the four caption buttons and hands butAdd to the tab strip.
            // Restore starts hidden because the form starts out not maximized. It then runs the
            // layout once for the initial size.
            InitializeComponent();
            butMin.Init(skinConfig.ButtionMin);
            butMax.Init(skinConfig.ButtionMax);
            butRestore.Init(skinConfig.ButtionMaxReset);
            butRestore.Visible = false;
            butClose.Init(skinConfig.ButtionClose);
            tabConX1.init(butAdd, this);
            tabConX1.OnTabClose += TabConX_TabClose;
            tabConX1.OnTabChane += TabConX_TabChange;
            tabConX1.OnTabMouseUp += TabConX_MouseUp;
            WindowStateChanged += TTableT_WindowStateChanged;
            SetLocation();
        }
        /// <summary>
        /// Area shared by every tab's content control, refreshed by SetTaBrowLoca.
        /// </summary>
        public Rectangle BrowSerRect;
        public void SetLocation()
        {
            // Guards against OnSizeChanged running before the buttons have been created.
            if (butClose == null)
            {
                return;
            }
            Point Point = new Point();
            int CloseX, CloseY;
            // Normal windows keep a small inset from the edge; a maximized window puts the buttons
            // flush with the corner.
            if (WindowState == FormWindowState.Maximized)
            {
                CloseX = 0;
                CloseY = 0;
            }
            else
            {
                CloseX = 3;
                CloseY = 2;
            }
            // Each button is placed left of the previous one. For example, a form 704 wide in
            // normal state with widths 83, 83 and 61 gives close at 618, max at 535 and min at
            // 474.
            Point= new Point(this.Width - CloseX, CloseY);
            Point = new Point(Point.X - butClose.Width, Point.Y);
            butClose.Location = Point;
            Point = new Point(Point.X - butMax.Width, Point.Y);
            butMax.Location = Point;
            // Max and restore share one slot, and the block below shows only the one that fits the
            // current state.
            butRestore.Location = Point;

            Point = new Point(Point.X - butMin.Width, Point.Y);
            butMin.Location = Point;
            TableWidth = butMin.Location.X;
            if (WindowState == FormWindowState.Maximized)
            {
                if (butRestore.Visible == false)
                {
                    butRestore.Visible = true;
                    butMax.Visible = false;
                }
            }
            else
            {
                if (butMax.Visible == false)
                {
                    butMax.Visible = true;
                    butRestore.Visible = false;
                }
            }
            // Must follow the TableWidth assignment, since the strip width is derived from it.
            Rectangle Rectangle = GetSteplbls();
            tabConX1.Location = new Point(Rectangle.X, Rectangle.Y);
            tabConX1.Size = new System.Drawing.Size(Rectangle.Width, Rectangle.Height);
            SetTaBrowLoca();
        }
        public Rectangle GetTaBrowRect()
        {
            Point P = new Point();
            Size  size=new Size();
            if (WindowState == FormWindowState.Maximized)
            {
                // Maximized: content spans the full width from just below the title area. For
                // example, with a title height of 30 it starts at y 34.
                size = new Size(this.Width,this.Height - skinConfig.TileStylt.GetTileHeight(this));
                P = new Point(0, skinConfig.TileStylt.GetTileHeight(this)+4);
            }
            else
            {
                // Normal: content leaves a 4px margin at each side. With a title height of 30 on a
                // 704x553 form this gives (4, 36, 696, 513).
                P = new Point(4, skinConfig.TileStylt.GetTileHeight(this)+6);
                size = new Size(this.Width - 8, this.Height - skinConfig.TileStylt.GetTileHeight(this)- 6-4);
            }
            return new Rectangle(P.X,P.Y,size.Width,size.Height);
        }
        private void SetTaBrowLoca()
        {
            BrowSerRect = GetTaBrowRect();
            for (int i = 0; i < tabConX1.TabList.Count; i++)
            {
                TabMenu.TabPar P = tabConX1.TabList[i];
                P.con.Location = BrowSerRect.Location;
                P.con.Size = BrowSerRect.Size;
            }
        }
        private Rectangle GetSteplbls()
        {
            int x, y, width, height;
            x = 2;
            y = 0;
            // The strip's y is chosen so its bottom edge lands where GetTaBrowRect starts the
            // content: title+6 when normal, title+4 when maximized.
            height = skinConfig.TabXStyle.TabStyle.GetHeight();
            width = TableWidth + skinConfig.tabConf.AddButPy;
            if (WindowState != FormWindowState.Maximized)
            {
                x += 4;
                y = skinConfig.TileStylt.GetTileHeight(this) + 6 - height;
                // Takes back the left offset, so the strip ends at the same X in both states.
                width -= x;
            }
            else
            {
                y = skinConfig.TileStylt.GetTileHeight(this) + 4 - height;
            }
            return new Rectangle(x, y, width, height);
        }
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            SetLocation();
        }
        private void TTableT_WindowStateChanged(object sender, WindowStateChangedEventArgs e)
        {

        }
        public void AddTab(Control con)
        {
            // The content starts hidden, joins the form's controls and is resized; UpVis then
            // reveals it only if it is the selected tab.
            con.BackColor = skinConfig.FormStylt.BackStylt.BackColor.GetColor();
            tabConX1.AddTab(new TabMenu.TabPar(con));
            con.Visible = false;
            this.Controls.Add(con);
            SetTaBrowLoca();
            UpVis();
        }
        public void AddTabNoCloseButtion(Control con, bool isSelect = true)
        {
            con.BackColor = skinConfig.FormStylt.BackStylt.BackColor.GetColor();
            TabMenu.TabPar Par = new TabMenu.TabPar(con);
            // Same as AddTab, but the caller chooses whether the new tab is selected, and the
            // tab's close button is hidden.
            tabConX1.AddTab(Par, isSelect);
            Par.ButX_TabClose.isCloseVislble = false;
            con.Visible = false;
            this.Controls.Add(con);
            SetTaBrowLoca();
            UpVis();
        }
        public event TabMenu.TabConX.TabEventHanel OnTabClose;
        public event TabMenu.TabConX.TabEventHanel2 OnTabChane;
        public event NewTabFun NewTabEvent;
        private void TabConX_MouseUp(MouseEventArgs e)
        {

        }
        /// <summary>
        /// With no subscriber a close is always allowed; otherwise the subscriber's answer decides.
        /// The result goes back to the tab strip, and on success the content control is removed
        /// from the form.
        /// </summary>
        private bool TabConX_TabClose(int index, TabMenu.TabPar par)
        {
            bool IsClose = false;
            if (OnTabClose == null)
            {
                IsClose = true;
            }
            else
            {
                IsClose = OnTabClose(index, par);
            }
            if (IsClose)
            {
                this.Controls.Remove(par.con);
                UpVis();

            }
            return IsClose;
        }

        public void UpVis()
        {
            // Shows only the control at SelectTab. An index outside the list leaves every tab's
            // control hidden.
            for (int i = 0; i < tabConX1.TabList.Count; i++)
            {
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
        private void TabConX_TabChange(int index, TabMenu.TabPar par)
        {
            // Visibility is updated before subscribers are notified, so they already see the new
            // tab shown.
            UpVis();
            if (OnTabChane != null)
            {
                OnTabChane(index, par);
            }
        }
        private void butAdd_Click(ButX sender)
        {
            // Raises NewTabEvent when the add button is clicked; it does nothing if no handler is
            // attached.
            if (NewTabEvent != null)
                NewTabEvent();
        }
        private void butClose_Click(ButX sender)
        {
            Close();
        }
        private void butMax_Click(ButX sender)
        {
            WindowState = FormWindowState.Maximized;
        }
        private void butRestore_Click(ButX sender)
        {
            WindowState = FormWindowState.Normal;
        }
        private void butMin_Click(ButX sender)
        {
            WindowState = FormWindowState.Minimized;
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region ´°Ìå Çå³öÉèÊ©´úÂë
        private System.ComponentModel.IContainer components = null;
        public ButX butAdd;
        public TabMenu.TabConX tabConX1;
        private ButX butMin;
        private ButX butRestore;
        private ButX butMax;
        private ButX butClose;

        /// <summary>
        /// The positions and sizes set here are overwritten by SetLocation as soon as the
        /// constructor runs.
        /// </summary>
        private void InitializeComponent()
        {
            this.butAdd = new CoreUI.ButX();
            this.tabConX1 = new CoreUI.TabMenu.TabConX();
            this.butMin = new CoreUI.ButX();
            this.butRestore = new CoreUI.ButX();
            this.butMax = new CoreUI.ButX();
            this.butClose = new CoreUI.ButX();
            this.SuspendLayout();
            // 
            // butAdd
            // 
            this.butAdd.Location = new System.Drawing.Point(297, 12);
            this.butAdd.Name = "butAdd";
            this.butAdd.Size = new System.Drawing.Size(61, 23);
            this.butAdd.TabIndex = 2;
            this.butAdd.OnClick += new CoreUI.ButX.OnClickHan(this.butAdd_Click);
            // 
            // tabConX1
            // 
            this.tabConX1.Location = new System.Drawing.Point(12, 12);
            this.tabConX1.Name = "tabConX1";
            this.tabConX1.SelectTab_ = 0;
            this.tabConX1.Size = new System.Drawing.Size(105, 23);
            this.tabConX1.TabIndex = 3;
            this.tabConX1.Text = "tabConX1";
            // 
            // butMin
            // 
            this.butMin.Location = new System.Drawing.Point(364, 12);
            this.butMin.Name = "IO7D89TsPi";
            this.butMin.Size = new System.Drawing.Size(61, 23);
            this.butMin.TabIndex = 4;
            this.butMin.OnClick += new CoreUI.ButX.OnClickHan(this.butMin_Click);
            // 
            // butRestore
            // 
            this.butRestore.Location = new System.Drawing.Point(431, 12);
            this.butRestore.Name = "ERdDBdmRwL";
            this.butRestore.Size = new System.Drawing.Size(83, 23);
            this.butRestore.TabIndex = 5;
            this.butRestore.OnClick += new CoreUI.ButX.OnClickHan(this.butRestore_Click);
            // 
            // butMax
            // 
            this.butMax.Location = new System.Drawing.Point(520, 12);
            this.butMax.Name = "Gu2D9phdh2";
            this.butMax.Size = new System.Drawing.Size(83, 23);
            this.butMax.TabIndex = 6;
            this.butMax.OnClick += new CoreUI.ButX.OnClickHan(this.butMax_Click);
            // 
            // butClose
            // 
            this.butClose.Location = new System.Drawing.Point(609, 12);
            this.butClose.Name = "rCUDM6GmNv";
            this.butClose.Size = new System.Drawing.Size(83, 23);
            this.butClose.TabIndex = 7;
            this.butClose.OnClick += new CoreUI.ButX.OnClickHan(this.butClose_Click);
            // 
            // TabForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(704, 553);
            this.Controls.Add(this.butAdd);
            this.Controls.Add(this.tabConX1);
            this.Controls.Add(this.butClose);
            this.Controls.Add(this.butMax);
            this.Controls.Add(this.butRestore);
            this.Controls.Add(this.butMin);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "TabForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "TabForm";
            this.ResumeLayout(false);

        }
        #endregion
    }
}
