/*
 * Draws a scrollable grid: a Table holds rows (TabX) of cells plus a header and a default format,
 * and TableDrw is the control that owns a Table and its TableConfig. On paint, Table.draw renders
 * into an off-screen bitmap, starting from the row picked by the scroll fraction move, then lays
 * the header and scroll bar over the rows and copies the result to the screen. The mouse wheel
 * changes move by a per-row share of the scroll extent and repaints. init sets up the config and
 * 100 sample rows, while the other init overloads only replace the table.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System;

namespace CoreUI.TableDraw
{

    /*
     * 绘制表格
     * */


    //表格
    public class Table
    {
        //表格的节点
        public List<TabX> TabY;

        public TabHeader header;

        public cellFormat format;

        /// <summary>
        /// Backing store for move; it is only written through move's setter, which clamps it to
        /// 0..1.
        /// </summary>
        double move_ { get; set; }

        //表格滚动条位置,0-1
        public double move { get { return move_; } set { if (value > 1) move_ = 1; else if (value < 0) move_ = 0; else move_ = value; } }

        //表格行数
        public int Count { get { return TabY.Count; } }

        //获取一行
        public TabX this[int y]
        {
            get
            {
                // Out-of-range rows return null instead of throwing.
                if (y >= TabY.Count || y < 0) return null;
                return TabY[y];
            }
        }

        //获取行中的单元格
        public Cell this[int x, int y]
        {
            get
            {
                TabX tx = null;
                if (true)
                {
                    // Rows past the end and columns outside the row both give null.
                    if (y < TabY.Count)
                        tx = TabY[y];
                    else return null;
                }
                if (tx.cells.Count <= x || x < 0) return null;
                return tx.cells[x];
            }
        }

        //绘制table
        public void draw(Graphics gc, TableConfig conf, TableDrw td)
        {
            // Rows, header and bar are all drawn into this bitmap sized to the control, then
            // copied in one DrawImage call.
            Bitmap finImg = new Bitmap(td.Width, td.Height);
            double height;
            double ofh;
            int ofEle_num;
            int ofy;
            Rectangle rect;
            using (var g = Graphics.FromImage(finImg))
            {
                List<Rectangle> rects = header.GetRect(conf, td);
                if (Count > 0)
                {
                    // Example: 100 rows, CellHeight 20, control height 400, header visible: 2000 -
                    // 400 + 20 = 1620 pixels of scroll; move 0.5 gives ofh 810 and ofEle_num 40.
                    height = Count * conf.CellHeight - td.Height;
                    if (td.conf.headeIsVis == true)
                        height += conf.CellHeight;
                    // If the rows fit, there is nothing to scroll.
                    if (height < 0)
                        height = 0;
                    // move is kept in 0..1 by its setter, so ofh runs from 0 to the full extent.
                    ofh = height * move;
                    ofEle_num = (int)(ofh / conf.CellHeight);
                    // Shifts the rects down by one cell height minus the part of the first row
                    // that is scrolled off: with ofh 810 the fraction is 0.5, so the shift is 20 -
                    // 10 = 10.
                    rectsOffset(rects, 0, conf.CellHeight - (int)(conf.CellHeight * (ofh / conf.CellHeight - ofEle_num)));
                    ofy = ofEle_num;
                    // Draws from the first visible row, moving the rects one CellHeight per row,
                    // until rows run out or the next row starts below the control.
                    for (; ; ofy++)
                    {
                        if (ofy < 0)
                            continue;
                        else if (ofy >= Count)
                            break;
                        this[ofy].draw(g, rects);
                        rect = rects[0];
                        // Coordinates span the bottom pixel row of the current row, from the first
                        // rect's left edge to the last rect's X plus the first rect's width.
                        Dr.DrawLine(rect.X, rect.Y + rect.Height - 1, rects[rects.Count - 1].X + rect.Width, rect.Y + rect.Height - 1, conf.lineColor, g);
                        rectsOffset(rects, 0, conf.CellHeight);
                        if (rects[0].Y >= td.Height)
                            break;
                    }
                }
                // Header and bar are drawn after the rows so they cover any row scrolled beneath
                // them.
                header.draw(g, conf, td);
                conf.bar.draw(g, conf, td);
            }
            gc.DrawImage(finImg, 0, 0);
            finImg.Dispose();
        }
        /// <summary>
        /// 矩阵组偏移
        /// </summary>
        /// <param name="rects"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        void rectsOffset(List<Rectangle> rects, int x, int y)
        {
            for (int i = 0; i < rects.Count; i++)
            {
                // Rectangle is a struct, so each element is replaced with a new value; changing a
                // copy would leave the list as it was.
                rects[i] = new Rectangle(rects[i].X + x, rects[i].Y + y, rects[i].Width, rects[i].Height);
            }
        }

        public Table(TabHeader header, cellFormat format)
        {
            this.header = header;
            TabY = new List<TabX>();
            this.format = format;
        }
        public Table()
        {
            TabY = new List<TabX>();
        }
        //表格是否有滚动条
        public bool IsScrollBar = false;
    }


    /// <summary>
    /// 表格节点，每行的最小单位
    /// </summary>
    public class TabX
    {
        /// <summary>
        /// 表格初始化构造函数
        /// </summary>
        /// <param name="cells">行的单元格</param>
        public TabX(List<Cell> cells)
        {
            this.cells = new List<Cell>();
            // The row keeps the caller's list itself, so later changes to that list show up in the
            // row.
            this.cells = cells;
            guid = Guid.NewGuid();
        }

        /// <summary>
        /// 根据列号返回单元格
        /// </summary>
        /// <param name="a">列号</param>
        /// <returns></returns>
        public Cell this[int a]
        {
            get
            {
                // Columns past the last cell give null.
                if (a >= cells.Count) return null;
                return cells[a];
            }
        }
        //行的所有单元格
        public List<Cell> cells;

        //行的id用guid来表示
        public Guid guid;

        //这行的数据是否是节点
        public bool isNode = false;

        public bool isExp = false;

        //绘制表格
        public void draw(Graphics g, List<Rectangle> rects)
        {
            // Columns without a cell are left blank; cells beyond the rect count are not drawn.
            for (int i = 0; i < rects.Count; i++)
            {
                if (cells == null) continue;
                if (i >= cells.Count) continue;
                cells[i].draw(g, rects[i]);
            }
        }
    }

    public class TableDrw : SkyCon
    {
        public TableConfig conf;

        public Table table;

        /// <summary>
        /// Builds one empty header cell per conf.heade entry and 100 rows whose cells show those
        /// entries, with the first cell set to the row number 1..100. It reads conf, so conf must
        /// be set first.
        /// </summary>
        public void CreateTestDat()
        {
            table = new Table();
            table.header = new TabHeader();
            table.header.header = new List<Cell>();
            table.TabY = new List<TabX>();
            /* 创建头部 */
            cellFormat cellformat = new cellFormat(CC.Text1, CC.Cdow1, CC.font1, AliType.中, AliType.中);
            cellformat.bkColor = CC.Cdow1;
            List<double>.Enumerator t = conf.heade.GetEnumerator();
            while (t.MoveNext())
            {
                table.header.header.Add(new Cell("", cellformat));
            }

            cellformat = new cellFormat(CC.back, CC.Text1, CC.font1, AliType.中, AliType.中);

            /* 创建表格 */
            int row = 1;

            for (; row <= 100;)
            {
                List<Cell> cs = new List<Cell>();
                List<double>.Enumerator xe = conf.heade.GetEnumerator();

                while (xe.MoveNext())
                {
                    double value = xe.Current;
                    cs.Add(new Cell(value.ToString(), cellformat));
                }
                cs[0].text = row.ToString();
                table.TabY.Add(new TabX(cs));
                row++;
            }
        }

        /// <summary>
        /// Focuses the parent panel and then this control; WinForms sends wheel events to the
        /// focused control.
        /// </summary>
        void TableDrw_MouseMove(object sender, MouseEventArgs e)
        {
            if (this.Parent is Panel)
            {
                ((Panel)Parent).Focus();
            }
            Focus();
        }

        void TableDrw_MouseWheel(object sender, MouseEventArgs e)
        {

            if (table == null)
                return;
            // Step for one row, as a share of the scrollable extent. Rows that fit the control
            // have nothing to scroll.
            if (table.Count * conf.CellHeight - this.Height <= 0)
                return;
            // Share of the scroll range that one row takes: 20 / (2000 - 400) = 0.0125 for the
            // example above.
            double time = (double)conf.CellHeight / (double)(table.Count * conf.CellHeight - this.Height);

            // Integer division: one notch of +120 gives -1, so move drops by one row's share and
            // the view scrolls up; deltas under 120 change nothing.
            table.move += time * -(e.Delta / 120);
            Invalidate();
        }

        public void init()
        {
            // conf must exist before CreateTestDat reads conf.heade.
            conf = TableConfig.CreateTrade("默认配色");

            CreateTestDat();
        }
        /// <summary>
        /// These overloads replace only the table; conf is left unchanged.
        /// </summary>
        public void init(TabHeader header)
        {
            table = new Table(header, new cellFormat(CC.Text3, CC.back, CC.font1, AliType.上或左, AliType.中));
        }
        public void init(TabHeader header, cellFormat defFormat)
        {
            table = new Table(header, defFormat);
        }

        protected override void OnPaint(PaintEventArgs e)
        {

            if (table == null)
            {
                // With no table, only a background rectangle is drawn.
                Dr.DrawRectangle(new Rectangle(0, 0, Width - 1, Height - 1), e.Graphics, CC.back);
                return;
            }
            Draw(e.Graphics);
        }

        private void Draw(Graphics g)
        {
            table.draw(g, conf, this);
        }
    }
}
