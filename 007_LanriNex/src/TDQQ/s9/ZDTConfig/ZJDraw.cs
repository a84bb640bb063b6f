/*
 * A WinForms control that previews a page layout and lets the user place text labels on it.
 * Painting maps the inner box nBox and the optional box sBox into control pixels relative to the
 * outer box wBox. It then draws a dashed grid of columnCount by rowCount cells and draws each item
 * in Items at its fractional BaseX/BaseY position. Each paint stores an item's pixel rectangle in
 * item.rect, and mouse-down hit testing reads it, so an item can be selected only after it has
 * been drawn. InitializeBoxes or InitializeDefaults must run before the first paint, because
 * painting reads nBox and wBox.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using CoreSYS;
using CoreUI;
using LanriNex;
using ValneBex.GisBase;
using LanveRix.Engine.CadDatOp;

namespace TDQQ.s9.ZDTConfig
{
    public partial class ZJDraw : SkyCon
    {
        SortBox wBox;
        SortBox nBox;
        SortBox sBox;
        public delegate void UpZJEvent(MoveBase zj);
        public event UpZJEvent OnUpZJEvent;
        public event UpZJEvent OnDoubleClickEvent;

        /// <summary>
        /// Replaced on every mouse press by the item under the cursor, or null when the press
        /// misses every item.
        /// </summary>
        public MoveBase SelectedItem;

        ARGB 黑色 = new ARGB(0, 0, 0);
        ARGB 红色 = new ARGB(100, 255, 0, 0);
        ARGB 启用背景 = new ARGB(100, 0, 0, 0);
        ARGB 启用边框 = new ARGB(50, 0, 0, 0);
        ARGB 禁用边框红色 = new ARGB(50, 255, 91, 173);
        ARGB 禁用背景 = new ARGB(0, 255, 91, 173);


        PELVILIAFont 字体 = new PELVILIAFont("宋体", 10);

        //范围边框
        double left;
        double right;
        double top;
        double bottom;

        /// <summary>
        /// Only the dashed grid uses these. A value of 1 or less draws no lines in that direction.
        /// </summary>
        public int columnCount = 4;
        public int rowCount = 2;
        public List<MoveBase> Items = new List<MoveBase>();

        ARGB 标签背景_黑 = new ARGB(System.Drawing.Color.Black);
        ARGB 标签背景_绿 = new ARGB(System.Drawing.Color.ForestGreen);
        ARGB 标签背景_蓝 = new ARGB(System.Drawing.Color.RoyalBlue);
        ARGB 标签背景_橙色 = new ARGB(System.Drawing.Color.DarkOrange);


        ARGB ZJ2背景 = new ARGB(System.Drawing.Color.Fuchsia);
        ARGB ZJ3背景 = new ARGB(System.Drawing.Color.Brown);
        /// <summary>
        /// Dash pattern in pen-width units: a 1-unit dash, then a 5-unit gap, repeated.
        /// </summary>
        float[] dv = new float[] { 1, 5, 1, 5 };
        /// <summary>
        /// Created on the first paint and reused on later paints.
        /// </summary>
        Pen 打印范围虚线;

        public ZJDraw()
        {
        }

        /// <summary>
        /// 绘制入口，分拆图片到各个部分进行构建
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaint(PaintEventArgs e)
        {
            绘制主图(e.Graphics);
        }

        /// <summary>
        /// Handlers are added, not replaced. This method and InitializeDefaults both subscribe
        /// them, so each extra call makes every handler run one more time per event.
        /// </summary>
        public void InitializeBoxes(SortBox wbox, SortBox nBox, SortBox sBox = null)
        {
            this.MouseDoubleClick += onMouseDoubleClick;//双击


            this.MouseDown += onMouseDown;//拖动|选择
            this.MouseMove += onMouseMove;//拖动
            this.MouseUp += onMouseUp;//拖动|选择
            this.MouseLeave += onMouseLeave;//拖动
            this.KeyDown += onKeyDown; //快捷键

            this.wBox = wbox;
            this.nBox = nBox;
            // A null sBox becomes a zero-size box at the origin, so painting never meets a null
            // sBox.
            if (sBox == null)
            {
                List<Point3d2> ps = new List<Point3d2>();
                ps.Add(new Point3d2(0, 0));
                ps.Add(new Point3d2(0, 0));
                sBox = new SortBox(ps);
            }
            this.sBox = sBox;
        }


        public void InitializeDefaults()
        {


            List<Point3d2> ps = new List<Point3d2>();
            ps.Add(new Point3d2(10, 10));
            ps.Add(new Point3d2(90, 90));
            nBox = new SortBox(ps);

            List<Point3d2> ps2 = new List<Point3d2>();
            ps2.Add(new Point3d2(0, 0));
            ps2.Add(new Point3d2(100, 100));
            wBox = new SortBox(ps2);



            this.MouseDoubleClick += this.onMouseDoubleClick;//双击


            this.MouseDown += this.onMouseDown;//拖动|选择
            this.MouseMove += this.onMouseMove;//拖动
            this.MouseUp += this.onMouseUp;//拖动|选择
            this.MouseLeave += this.onMouseLeave;//拖动
            this.KeyDown += this.onKeyDown; //快捷键


            List<Point3d2> ps3 = new List<Point3d2>();
            ps3.Add(new Point3d2(0, 0));
            ps3.Add(new Point3d2(0, 0));
            sBox = new SortBox(ps3);
        }
        /// <summary>
        /// MoveSelZJ divides by the control size, so each arrow press moves the selected item by
        /// one pixel. Refresh repaints at once.
        /// </summary>
        void onKeyDown(object sender, KeyEventArgs e)
        {
            if (SelectedItem == null) return;

            if (e.KeyCode == Keys.Left) MoveSelZJ(-1, 0);
            if (e.KeyCode == Keys.Right) MoveSelZJ(1, 0);
            if (e.KeyCode == Keys.Up) MoveSelZJ(0, -1);
            if (e.KeyCode == Keys.Down) MoveSelZJ(0, 1);

            Refresh();
        }
        void onMouseLeave(object sender, EventArgs e)
        {
        }


        void onMouseUp(object sender, MouseEventArgs e)
        {
            // Only a right-button release raises OnUpZJEvent. A left release does nothing here.
            if (e.Button != MouseButtons.Right)
            {
                return;
            }
            if (OnUpZJEvent != null && SelectedItem != null)
            {
                OnUpZJEvent(SelectedItem);
            }
        }

        void onMouseDown(object sender, MouseEventArgs e)
        {
            // Every mouse button re-selects, so a right click reports the item under the cursor,
            // not the one chosen before.
            SelectedItem = FindZJ(e.X, e.Y);
        }


        /// <summary>
        /// Snaps only ratios at or past an edge to 5 pixels inside it. For example, with Width 200,
        /// xRatio 1.2 becomes 195/200 = 0.975. Ratios strictly between 0 and 1, even 0.999, stay
        /// unchanged.
        /// </summary>
        void ClampPosition(ref double xRatio, ref double yRatio)
        {
            double margin = 5;
            if (xRatio <= 0)
            {
                xRatio = margin / Width;
            }
            if (xRatio >= 1)
            {
                xRatio = (Width - margin) / Width;
            }
            if (yRatio <= 0)
            {
                yRatio = margin / Height;
            }
            if (yRatio >= 1)
            {
                yRatio = (Height - margin) / Height;
            }
        }

        void onMouseMove(object sender, MouseEventArgs e)
        {
            // Takes focus so that KeyDown reaches this control for arrow-key moves.
            Focus();
            if (base.isMouseLeftDown)
            {
                MoveBase zj = SelectedItem;
                if (zj != null)
                {
                    // The pixel offset is turned into a fraction of the control size. For example,
                    // 10 px on a 400 px wide control adds 0.025 to BaseX.
                    double dx = base.MouseMoveOffsetX;
                    double dy = base.MouseMoveOffsetY;

                    zj.BaseX += dx / Width;
                    zj.BaseY = zj.BaseY + dy / Height;
                    // Passing these members by ref requires BaseX and BaseY to be fields, not
                    // properties.
                    ClampPosition(ref zj.BaseX, ref zj.BaseY);
                }
            }
        }

        /// <summary>
        /// x and y are pixel steps, which become fractions of the current control size.
        /// </summary>
        public void MoveSelZJ(int x, int y)
        {
            MoveBase zj = SelectedItem;
            if (zj != null)
            {
                double dx = x;
                double dy = y;
                zj.BaseX += dx / Width;
                zj.BaseY = zj.BaseY + dy / Height;
                ClampPosition(ref zj.BaseX, ref zj.BaseY);
            }
        }

        MoveBase FindZJ(int x, int y)
        {
            // Items are checked in list order and the first match is returned. Each rect comes
            // from the most recent paint.
            foreach (MoveBase item in Items)
            {
                if (Dr.RectInP(item.rect, x, y))
                {
                    return item;
                }
            }
            return null;
        }
        void onMouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (SelectedItem != null && OnDoubleClickEvent != null)
            {
                OnDoubleClickEvent(SelectedItem);
            }
        }

        /// <summary>
        /// 绘制显示范围
        /// </summary>
        void 绘制主图(Graphics g)
        {


            if (!OSEnvironment.IsInDesignMode())
            {
                g.Clear(Color.White);
                绘制范围背景(g);

                绘制列表(g);
                return;
            }
            // In the designer, drawing goes to SX.DrawMode instead of the layout preview.
            SX.DrawMode(g, Name, this);
        }

        private void 绘制范围背景(Graphics g)
        {
            Dr.DrawRectangle(new Rectangle(0, 0, Width - 1, Height - 1), g, 黑色);
            Dr.DrawRectangle(new Rectangle(0, 0, Width - 2, Height - 2), g, 黑色);
            Dr.DrawRectangle(new Rectangle(0, 0, Width - 3, Height - 3), g, 启用背景);

            // X is measured from wBox's left edge. Y is measured downward from wBox's top, hence
            // TopLeft.Y minus the box's Y. For example, with wBox at X 0 and width 100, nBox at X
            // 10, and a 400 px control, left = 400 × 0.1 = 40.
            this.left = this.Width * ((this.nBox.TopLeft.X - this.wBox.TopLeft.X) / this.wBox.Width);
            this.right = this.Width * ((this.nBox.TopRight.X - this.wBox.TopLeft.X) / this.wBox.Width);
            this.top = this.Height * ((this.wBox.TopLeft.Y - this.nBox.TopLeft.Y) / this.wBox.Height);
            this.bottom = this.Height * ((this.wBox.TopLeft.Y - this.nBox.BotLeft.Y) / this.wBox.Height);

            Dr.DrawRectangle(left, top, right, bottom, g, 黑色);

            // The thumbnail box is skipped when the app config disables it. The second rectangle
            // fills the space from sBox's bottom to the inner frame's bottom.
            if (!AppState.AppConfig.zdt禁用缩略图 && this.sBox != null)
            {
                double sLeft = this.Width * ((this.sBox.TopLeft.X - this.wBox.TopLeft.X) / this.wBox.Width);
                double sRight = this.Width * ((this.sBox.TopRight.X - this.wBox.TopLeft.X) / this.wBox.Width);
                double sTop = this.Height * ((this.wBox.TopLeft.Y - this.sBox.TopLeft.Y) / this.wBox.Height);
                double sBottom = this.Height * ((this.wBox.TopLeft.Y - this.sBox.BotLeft.Y) / this.wBox.Height);
                Dr.DrawRectangle(sLeft, sTop, sRight, sBottom, g, 黑色);
                Dr.DrawRectangle(sLeft, sBottom, sRight, bottom, g, 黑色);
            }

            if (打印范围虚线 == null)
            {
                ARGB penColor = new ARGB(50, 50, 50);
                打印范围虚线 = penColor.GetPen();
                打印范围虚线.DashStyle = DashStyle.Custom;
                打印范围虚线.DashPattern = dv;
            }

            // Cell width and height inside the inner frame. For a frame from 40 to 360 with 4
            // columns, dw is 80 and vertical lines fall at 120, 200 and 280.
            double dw = (this.right - this.left) / columnCount;
            double ub = (this.bottom - this.top) / rowCount;

            for (int i = 1; i < columnCount; i++)
            {
                g.DrawLine(打印范围虚线, new Point((int)(left + dw * i), (int)top), new Point((int)(left + dw * i), (int)bottom));
            }

            for (int k = 1; k < rowCount; k++)
            {
                // Horizontal lines stop 1 px and 2 px short of the frame sides so they stay inside
                // the border.
                g.DrawLine(打印范围虚线, (int)(left + 1), (int)(top + ub * k), (int)(right - 2), (int)(top + ub * k));
            }
        }

        private void 绘制列表(Graphics g)
        {

            foreach (MoveBase item in this.Items)
            {
                Rectangle tf = new Rectangle();
                int x;
                int y;
                int w;
                int h;
                int dw;
                int dh;


                // Positions are also clamped while painting, so values set from outside are pulled
                // inside the control before drawing.
                ClampPosition(ref item.BaseX, ref item.BaseY);

                x = (int)(this.Width * item.BaseX);
                y = (int)(this.Height * item.BaseY);

                // The label box is sized to the measured text of item.ToString() in the shared
                // font.
                SizeF sizef = g.MeasureString(item.ToString(), 字体.Font);
                w = (int)sizef.Width;
                h = (int)sizef.Height;

                dw = w / 2;
                dh = h / 2;



                tf = new Rectangle(x, y, w, h);

                // The point (x, y) is the anchor, and each offset moves the box so that this point
                // lands on the named corner or edge. For example, a centred 60×20 box anchored at
                // (100, 50) starts at (70, 40). Any anchor not listed keeps (x, y) as the box's
                // top-left corner.
                if (item.anchor == AnchorDat.左下)
                {
                    tf.Offset(0, -h);
                }
                else if (item.anchor == AnchorDat.左中)
                {
                    tf.Offset(0, -dh);
                }
                else if (item.anchor == AnchorDat.下中)
                {
                    tf.Offset(-dw, -h);
                }
                else if (item.anchor == AnchorDat.上中)
                {
                    tf.Offset(-dw, 0);
                }
                else if (item.anchor == AnchorDat.居中)
                {
                    tf.Offset(-dw, -dh);
                }
                else if (item.anchor == AnchorDat.右中)
                {
                    tf.Offset(-w, -dh);
                }
                else if (item.anchor == AnchorDat.右上)
                {
                    tf.Offset(-w, 0);
                }
                else if (item.anchor == AnchorDat.右下)
                {
                    tf.Offset(-w, -h);
                }

                // Enabled items get the grey fill. The selected item is then drawn over it in the
                // pink style, whether enabled or not.
                if (!item.is禁用)
                {
                    Dr.DrawRectangleBKorTC(tf, g, 启用背景, 启用边框);
                }

                if (item == SelectedItem)
                {
                    Dr.DrawRectangleBKorTC(tf, g, 禁用背景, 禁用边框红色);
                }

                // Type checks run in order and later matches override earlier ones, so an item
                // matching several types takes the colour of the last match.
                ARGB bg = 标签背景_黑;
                if (item is MoveMuilConfig)
                {
                    bg = 标签背景_绿;
                }
                if (item is MoveJZDConfig)
                {
                    bg = 标签背景_蓝;
                }
                if (item is MoveDisConfig)
                {
                    bg = 标签背景_橙色;
                }

                if (item is MoveZJ2Config)
                {
                    bg = ZJ2背景;
                }
                if (item is MoveZJ3Config)
                {
                    bg = ZJ3背景;
                }


                // Text is inset 2 px from the box's top-left corner.
                g.DrawString(item.ToString(), 字体.Font, bg.Brush, tf.X + 2, tf.Y + 2);

                // A red cross marks the anchor point itself, separate from the label box.
                Dr.DrawCros(x, y, 5, g, 红色);
                // The stored rectangle is what FindZJ tests against on the next mouse press.
                item.rect = tf;
            }
        }
    }

}
