/*
 * Turns a borderless skinned form into a tabbed window: min, max, restore and close buttons are
 * pinned to the top-right corner, a tab strip fills the title row to their left, and every tab's
 * control shares one content rectangle below it. Each size change runs SetLocation, which sizes
 * the buttons from their images, places them, then uses the minimize button's X to size the tab
 * strip before stretching all tab controls. Tab controls are overlaid, and UpVis shows only the
 * one whose index matches tabConX1.SelectTab. Tab close and change events from tabConX1 are
 * forwarded to this form's own events.
 */
using System;
using System.Collections.Generic;
using CoreUI.TabMenu;
using System.Drawing;
using System.Windows.Forms;
using CoreUI;

namespace CoreUI
{
    public class TabForm : SkyForm.SkyForm
    {
        public TabForm()
        {
            InitializeComponent();
           
        }

        /// <summary>
        /// Left edge of the minimize button, the leftmost window button; SetLocation stores it
        /// before getTabRect reads it to size the tab strip.
        /// </summary>
        int TileButionStratX;

        /// <summary>
        /// Content area shared by every tab control, refreshed by SetBrowRect.
        /// </summary>
        public Rectangle BrowSerRect;

        #region 设置按钮布局
        /// <summary>
        /// 设置按钮布局
        /// </summary>
        public void SetLocation()
        {
            // Leaves layout untouched when a size change arrives before the buttons have been
            // created.
            if (ButX_Colse == null)
                return;
            SetButXSize(ButX_Min);
            SetButXSize(ButX_Max);
            SetButXSize(ButX_MaxRest);
            SetButXSize(ButX_Colse);
            Point P = new Point();
            int Y = 2, X = 3;
            if ((WindowState == System.Windows.Forms.FormWindowState.Maximized))//最大化时
            { Y = 0; X = 0; }
            // Buttons are placed right to left from the right edge. With a 704-pixel-wide form and
            // 30-pixel buttons, close lands at X 671, max and restore at 641, and minimize at 611.
            P = new Point(this.Width - X, Y);
            #region 设置按钮位置
            P = new Point(P.X - ButX_Colse.Width, P.Y);
            ButX_Colse.Location = P;

            P = new Point(P.X - ButX_Max.Width, P.Y);
            ButX_Max.Location = P;
            // Max and restore share one spot, and only one of the two is shown at a time.
            ButX_MaxRest.Location = P;
            P = new Point(P.X - ButX_Min.Width, P.Y);
            ButX_Min.Location = P;
            TileButionStratX = ButX_Min.Location.X;
            if (this.WindowState == System.Windows.Forms.FormWindowState.Maximized)//最大化时，根据按下按钮来切换位置图标显示
            {
                if (!ButX_MaxRest.Visible)
                {
                    ButX_MaxRest.Visible = true;
                    ButX_Max.Visible = false;
                }
            }
            else//非最大化兼容
            {
                if (!ButX_Max.Visible)
                {
                    ButX_Max.Visible = true;
                    ButX_MaxRest.Visible = false;
                }
            }
            #endregion
            // Must follow the button layout, because getTabRect reads TileButionStratX.
            var TextRect = getTabRect();//设置标签位置
            tabConX1.Location = new Point(TextRect.X, TextRect.Y);
            tabConX1.Size = new System.Drawing.Size(TextRect.Width, TextRect.Height);
            SetBrowRect();
        }


        /// <summary>
        /// Resizes a button to the size of its normal-state image, and does nothing if any link in
        /// the chain to that image is null.
        /// </summary>
        private void SetButXSize(ButX butx)//按图片设置按钮大小
        {
            if (butx != null)
            {
                if (butx.butStylt != null)
                {
                    if (butx.butStylt.norFile != null)
                    {
                        if (butx.butStylt.norFile.Img != null)
                        {
                            if (butx.Width != butx.butStylt.norFile.Img.Width || butx.Height != butx.butStylt.norFile.Img.Height)
                                butx.Size = new Size(butx.butStylt.norFile.Img.Width, butx.butStylt.norFile.Img.Height);
                        }
                    }
                }
            }
        }



        #endregion
        /// <summary>
        /// 获取TabConX标签的位置
        /// </summary>
        /// <returns></returns>
        public Rectangle GetTaBrowRect()//（获取标签初始位置）
        {

            Point P;
            Size S;

            // Content starts just under the title bar, 6 pixels down and 4 pixels in when not
            // maximized, and 4 pixels down with no inset when maximized. A 704x553 form with a
            // 30-pixel title gives a rectangle at (4,36) sized 696x513.
            P = new Point(4,skinConfig.TileStylt.GetTileHeight(this) + 6 );
            if (WindowState == System.Windows.Forms.FormWindowState.Maximized)
            {
                P = new Point(0, skinConfig.TileStylt.GetTileHeight(this) + 4);
                S = new Size(this.Width, this.Height - skinConfig.TileStylt.GetTileHeight(this));
            }
            else
            {
                S = new Size(this.Width - 8 , this.Height - skinConfig.TileStylt.GetTileHeight(this) - 6 -4 );
            }
            return new Rectangle(P.X, P.Y, S.Width, S.Height);
        }
        private void SetBrowRect()
        {

            BrowSerRect = GetTaBrowRect();
            // Every tab control gets the same bounds, so they overlap, and UpVis decides which one
            // shows.
            for (int i = 0; i < tabConX1.TabList.Count; i++)//在这里执行了宽高匀设置
            {
                TabPar TP = tabConX1.TabList[i];

                TP.con.Size = BrowSerRect.Size;
                TP.con.Location = BrowSerRect.Location;
            }
        }

        #region 设置标签位置
        /// <summary>
        /// 获取标签位置
        /// </summary>
        /// <returns></returns>
        private Rectangle getTabRect()
        {
            int X = 0, Y, Width, Height;
            X = 2;
            // Y is chosen so the strip's bottom edge lies exactly on the content rectangle's top
            // (title height +6, or +4 when maximized).
            Height = skinConfig.TabXStyle.TabStyle.GetHeight();
            // The strip reaches the minimize button, adjusted by the skin's AddButPy offset. When
            // not maximized it is shifted 6 pixels right and narrowed by the same amount.
            Width = TileButionStratX + skinConfig.tabConf.AddButPy;
            if (WindowState == System.Windows.Forms.FormWindowState.Maximized)
            {
                Y = skinConfig.TileStylt.GetTileHeight(this) + 4 - skinConfig.TabXStyle.TabStyle.GetHeight();
            }
            else
            {
                X += 4;
                Y = skinConfig.TileStylt.GetTileHeight(this) + 6 - skinConfig.TabXStyle.TabStyle.GetHeight();
                Width -= X;
            }
            return new Rectangle(X, Y, Width, Height);
        }

        #endregion

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            SetLocation();
        }

        private void TabForm_WindowStateChanged(object sender, WindowStateChangedEventArgs e)
        {
        }

        public void AddTab(Control con, bool isCloseButtion = true)//添加标签
        {
            con.BackColor = skinConfig.FormStylt.BackStylt.BackColor.GetColor();
            TabPar TP = new TabPar(con);
            tabConX1.AddTab(TP, true, -1, isCloseButtion);//把外壳加入到标签协助器中
            // Hidden before it is added so it never flashes in. UpVis then shows only the selected
            // tab.
            con.Visible = false;
            this.Controls.Add(con);
            SetBrowRect();
            UpVis();
        }

        public event CoreUI.TabMenu.TabConX.TabEventHanel OnTabClose;
        public event CoreUI.TabMenu.TabConX.TabEventHanel2 OnTabChane;


        public delegate void NewTabFun();
        public event NewTabFun NewTabEvent;
        /// <summary>
        /// 封装标签的鼠标按起现在没啥用
        /// </summary>
        /// <param name="e"></param>
        private void tabConX1_OnTabMouseUp(MouseEventArgs e)
        {

        }
        /// <summary>
        /// 封装标签关闭
        /// </summary>
        /// <param name="i"></param>
        /// <param name="sender"></param>
        /// <returns></returns>
        private bool tabConX1_OnTabClose(int i, TabPar sender)
        {
            // Closing proceeds unless a subscriber returns false. The result goes back to
            // tabConX1, and the control is taken off the form only when the close is allowed.
            bool rst = true;
            if (OnTabClose != null)
                rst = OnTabClose(i, sender);
            if (rst)
            {
                this.Controls.Remove(sender.con);
                UpVis();
            }
            return rst;
        }

        /// <summary>
        /// Shows exactly the control whose index equals SelectTab. An index outside the list hides
        /// them all.
        /// </summary>
        private void UpVis()
        {
            for (int i = 0; i < tabConX1.TabList.Count; i++)
            {
                if (i == tabConX1.SelectTab)
                {
                    tabConX1.TabList[i].con.Visible = true;
                }
                else
                    tabConX1.TabList[i].con.Visible = false;
            }
        }


        private void tabConX1_OnTabChane(int i, TabPar sender)//封装标签改变
        {
            // Visibility is switched before forwarding, so subscribers see the new tab already
            // shown.
            UpVis();

            if (OnTabChane != null)
                OnTabChane(i, sender);
        }

        /// <summary>
        /// Raises NewTabEvent only and creates no tab itself.
        /// </summary>
        private void butAdd_OnClick(ButX butX)//添加按钮事件
        {
            if (NewTabEvent != null)
                NewTabEvent();

        }

        private void ButX_Colse_OnClick(ButX butX)
        {
            Close();
        }

        private void ButX_Max_OnClick(ButX butX)
        {
            // The resulting size change runs OnSizeChanged, which swaps the max and restore
            // buttons.
            WindowState = System.Windows.Forms.FormWindowState.Maximized;
        }

        private void ButX_MaxRest_OnClick(ButX butX)
        {
            WindowState = System.Windows.Forms.FormWindowState.Normal;

        }

        private void ButX_Min_OnClick(ButX butX)
        {
            WindowState = System.Windows.Forms.FormWindowState.Minimized;
        }

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer positions and sizes are replaced by SetLocation at the first size change. With
        /// no border, these buttons act as the window controls.
        /// </summary>
        private void InitializeComponent()
        {
            this.butAdd = new ButX();
            this.tabConX1 = new CoreUI.TabMenu.TabConX();
            this.ButX_Min = new ButX();
            this.ButX_MaxRest = new ButX();
            this.ButX_Max = new ButX();
            this.ButX_Colse = new ButX();
            this.SuspendLayout();
            // 
            // butAdd
            // 
            this.butAdd.Location = new System.Drawing.Point(297, 12);
            this.butAdd.Name = "butAdd";
            this.butAdd.Size = new System.Drawing.Size(61, 23);
            this.butAdd.TabIndex = 2;
            this.butAdd.OnClick += new ButX.OnClickHan(this.butAdd_OnClick);
            // 
            // tabConX1
            // 
            this.tabConX1.Location = new System.Drawing.Point(12, 12);
            this.tabConX1.Name = "tabConX1";
            this.tabConX1.SelectTab_ = 0;
            this.tabConX1.Size = new System.Drawing.Size(105, 23);
            this.tabConX1.TabIndex = 3;
            this.tabConX1.Text = "tabConX1";
            this.tabConX1.OnTabClose += new CoreUI.TabMenu.TabConX.TabEventHanel(this.tabConX1_OnTabClose);
            this.tabConX1.OnTabChane += new CoreUI.TabMenu.TabConX.TabEventHanel2(this.tabConX1_OnTabChane);
            // 
            // ButX_Min
            // 
            this.ButX_Min.Location = new System.Drawing.Point(364, 12);
            this.ButX_Min.Name = "ButX_Min";
            this.ButX_Min.Size = new System.Drawing.Size(61, 23);
            this.ButX_Min.TabIndex = 4;
            this.ButX_Min.OnClick += new ButX.OnClickHan(this.ButX_Min_OnClick);
            // 
            // ButX_MaxRest
            // 
            this.ButX_MaxRest.Location = new System.Drawing.Point(431, 12);
            this.ButX_MaxRest.Name = "ButX_MaxRest";
            this.ButX_MaxRest.Size = new System.Drawing.Size(83, 23);
            this.ButX_MaxRest.TabIndex = 5;
            this.ButX_MaxRest.OnClick += new ButX.OnClickHan(this.ButX_MaxRest_OnClick);
            // 
            // ButX_Max
            // 
            this.ButX_Max.Location = new System.Drawing.Point(520, 12);
            this.ButX_Max.Name = "ButX_Max";
            this.ButX_Max.Size = new System.Drawing.Size(83, 23);
            this.ButX_Max.TabIndex = 6;
            this.ButX_Max.OnClick += new ButX.OnClickHan(this.ButX_Max_OnClick);
            // 
            // ButX_Colse
            // 
            this.ButX_Colse.Location = new System.Drawing.Point(609, 12);
            this.ButX_Colse.Name = "ButX_Colse";
            this.ButX_Colse.Size = new System.Drawing.Size(83, 23);
            this.ButX_Colse.TabIndex = 7;
            this.ButX_Colse.OnClick += new ButX.OnClickHan(this.ButX_Colse_OnClick);
            // 
            // TabForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(704, 553);
            this.Controls.Add(this.butAdd);
            this.Controls.Add(this.tabConX1);
            this.Controls.Add(this.ButX_Colse);
            this.Controls.Add(this.ButX_Max);
            this.Controls.Add(this.ButX_MaxRest);
            this.Controls.Add(this.ButX_Min);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "TabForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "TabForm";
            this.ResumeLayout(false);
        }

        public ButX butAdd;
        public CoreUI.TabMenu.TabConX tabConX1;
        private ButX ButX_Min;
        private ButX ButX_MaxRest;
        private ButX ButX_Max;
        private ButX ButX_Colse;
    }
}
