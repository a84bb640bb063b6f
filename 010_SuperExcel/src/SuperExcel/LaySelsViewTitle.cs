/*
 * Shows a titled panel holding a grid of check boxes, one per item in a list, laid out Xnum to a
 * row. Setting names or namesText rebuilds the grid through DataBind, and each cell's Tag keeps
 * the original item so selections come back as the same objects. A 300 ms timer polls every cell,
 * paints checked cells yellow and unchecked cells white, and rewrites the panel title to summarize
 * the current selection. SetAllCheck and SelCheck change check states in code, and the next tick
 * shows the change.
 */
using CoreUI;
using SourceGrid;
using SourceGrid.Cells;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using CheckBox = SourceGrid.Cells.CheckBox;

namespace SuperExcel
{
    public class LaySelsViewTitle : UserControl
    {
        /// <summary>
        /// Not part of components, so Dispose frees it separately.
        /// </summary>
        Timer timer;
        private string _title;
        private List<object> _names;
        private IContainer components = null;
        private SourceGrid.Grid grid;
        private CoreUI.SkyTitlePanel panel;

        /// <summary>
        /// 每行几个？
        /// </summary>
        public int Xnum { get; set; }
        /// <summary>
        /// When true and only some items are checked, the timer shows the checked count instead of
        /// listing the checked items.
        /// </summary>
        public bool z是否显示数量;

        public LaySelsViewTitle()
        {
            this.timer = new Timer();
            this._names = new List<object>();
            InitializeComponent();
            this.timer.Interval = 300;
            this.timer.Tick += this.Timer_Tick;
            timer.Enabled = true;
            this.Xnum = 5;
        }

        /// <summary>
        /// Colors and title are polled instead of being driven by check events, and Refresh runs
        /// only when something actually changed, so ticks with nothing new do not redraw.
        /// </summary>
        private void Timer_Tick(object sender, EventArgs e)
        {
            bool iscoltrue = false;
            for (int row = 0; row < this.grid.Rows.Count; row++)
            {
                for (int col = 0; col < this.grid.Columns.Count; col++)
                {
                    if (this.grid[row, col] == null)
                        continue;
                    var cb = (this.grid[row, col] as CheckBox);
                    if (cb.Checked == true)
                    {
                        if (cb.View.BackColor != Color.Yellow)
                        {
                            cb.View.BackColor = Color.Yellow;
                            iscoltrue = true;
                        }
                        continue;
                    }
                    if (cb.View.BackColor != Color.White)
                    {
                        cb.View.BackColor = Color.White;
                        iscoltrue = true;
                    }
                }
            }
            if (iscoltrue)
                this.grid.Refresh();
            // With every item checked the title gets "(*)"; with three of five checked it gets
            // "(*:3)" if the count flag is set, or else the checked items passed with "," to
            // ListToText. With nothing checked the bare title is shown.
            List<object> list = this.GetSelNames();
            // An empty list with nothing checked gives 0 == 0, which lands here and shows the bare
            // title.
            if (list.Count == this.names.Count)
            {
                var starTitle = this._title;
                if (list.Count != 0)
                    starTitle += String.Format("(*)");
                if (starTitle == this.panel.TitleText)
                    return;
                this.panel.TitleText = starTitle;
                this.panel.Refresh();
                return;
            }
            if (this.z是否显示数量)
            {
                string countTitle = this.Title;
                if (list.Count != 0)
                    countTitle = countTitle + string.Format("(*:{0})", list.Count);
                if (countTitle == this.panel.TitleText)
                    return;
                this.panel.TitleText = countTitle;
                this.panel.Refresh();
                return;
            }
            string listTitle = this.Title;
            if (list.Count != 0)
                listTitle += string.Format("({0})", CoreSYS.ListCounter.ListToText<object>(list, ",", ""));
            if (!(listTitle != this.panel.TitleText))
                return;
            this.panel.TitleText = listTitle;
            this.panel.Refresh();
        }

        public string Title
        {
            get { return _title; }
            // Writes the bare text straight to the panel; the next tick may add a selection suffix
            // to it.
            set { _title = value; this.panel.TitleText = _title; }
        }

        /// <summary>
        /// Appends to the existing list in place without calling DataBind, so the grid shows the
        /// new items only after names or namesText is assigned again.
        /// </summary>
        public void AddNames(bool iscls = true, params object[] ts)
        {
            var t = ts;
            for (int m = 0; m < t.Length; m++)
            {
                object item = t[m];
                this.names.Add(item);
            }
        }

        public void AddNames(bool iscls = true, params string[] ts)
        {
            var t = ts;
            for (int m = 0; m < t.Length; m++)
            {
                var t2 = t[m];
                this.names.Add(t2);
            }
        }

        public List<object> names
        {
            get { return _names; }
            set { _names = value; this.DataBind(); }
        }

        /// <summary>
        /// The getter builds a new list from ToString, so changing the returned list does not
        /// change the items.
        /// </summary>
        public List<string> namesText
        {
            get
            {
                List<string> list = new List<string>();
                foreach (var item in this.names)
                {
                    list.Add(item.ToString());
                }

                return list;
            }
            set
            {
                // Items are replaced with their strings, so later Tags and GetSelNames results are
                // strings as well.
                _names = new List<object>();
                foreach (string s in value)
                {
                    _names.Add(s);
                }
                this.DataBind();
            }
        }

        private void DataBind()
        {
            // Rows are rounded up: 12 items with Xnum 5 give 2 full rows plus 1, so 3 rows, and
            // the last row has 2 cells while its other cells stay null. A zero Xnum throws on the
            // division.
            var xint = this.Xnum; var rows = (int)(this.names.Count / this.Xnum);
            if ((this.names.Count % this.Xnum != 0))
                rows += 1;
            this.grid.Redim(rows, xint);
            int k = 0;
            for (int i = 0; i < rows; i++)
            {
                for (int o = 0; o < xint; o++)
                {
                    if (k >= this.names.Count)
                        break;
                    var my = new CheckBox(this.names[k].ToString(), false);
                    // Each cell gets its own copy of the view so that the timer's per-cell
                    // BackColor changes only that cell.
                    my.View = (((ICloneable)my.View).Clone() as SourceGrid.Cells.Views.IView);
                    // The original object is kept here, not just its caption, for GetSelNames to
                    // return.
                    my.Tag = this.names[k];
                    this.grid[i, o] = my;
                    k += 1;
                }
            }
            this.grid.AutoSizeCells();
        }

        public void SetAllCheck(bool isCheck)
        {
            for (int row = 0; row < this.grid.Rows.Count; row++)
            {
                for (int col = 0; col < this.grid.Columns.Count; col++)
                {
                    // Null cells are the unused places in the last row.
                    if (this.grid[row, col] == null)
                        continue;
                    (this.grid[row, col] as CheckBox).Checked = isCheck;
                }
            }
        }

        /// <summary>
        /// Every cell gets a state: with isSel true, cells whose caption is listed are checked and
        /// every other cell is unchecked; with isSel false the result is reversed.
        /// </summary>
        public void SelCheck(bool isSel, params string[] selLayerName)
        {
            for (int row = 0; row < this.grid.Rows.Count; row++)
            {
                for (int col = 0; col < this.grid.Columns.Count; col++)
                {
                    if (this.grid[row, col] == null)
                        continue;
                    var cb = this.grid[row, col] as CheckBox;

                    if (selLayerName.Where(t => t == cb.Caption).Count() == 0)
                    {
                        cb.Checked = !isSel;
                        continue;
                    }
                    cb.Checked = isSel;
                }
            }
        }

        /// <summary>
        /// Walks row by row, so results come back in list order.
        /// </summary>
        public List<object> GetSelNames()
        {
            List<object> list = new List<object>();
            for (int row = 0; row < this.grid.Rows.Count; row++)
            {
                for (int col = 0; col < this.grid.Columns.Count; col++)
                {
                    if (this.grid[row, col] == null)
                        continue;
                    CheckBox checkBox = this.grid[row, col] as CheckBox;
                    var re = checkBox.Checked;
                    if (re == true)
                        list.Add(checkBox.Tag);
                }
            }
            return list;
        }

        public List<string> GetSelNamesText()
        {
            var nms1 = GetSelNames();
            var nms = new List<string>();
            foreach (var item in nms1)
            {
                nms.Add(item.ToString());
            }
            return nms;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
                this.components.Dispose();
            if (disposing && this.timer != null)
                this.timer.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// The grid sits inside the title panel, which fills the control; the title set here is
        /// shown until Title is assigned.
        /// </summary>
        private void InitializeComponent()
        {
            this.grid = new SourceGrid.Grid();
            this.panel = new CoreUI.SkyTitlePanel();
            this.panel.SuspendLayout();
            base.SuspendLayout();
            this.grid.EnableSort = true;
            this.grid.Location = new Point(68, 69);
            this.grid.Name = "grid";
            this.grid.OptimizeMode = CellOptimizeMode.ForRows;
            this.grid.SelectionMode = GridSelectionMode.Row;
            this.grid.Size = new Size(344, 145);
            this.grid.TabIndex = 1;
            this.grid.TabStop = true;
            this.grid.ToolTipText = "";
            this.panel.aliType = AliType.Center;
            this.panel.AllCon = this.grid;
            this.panel.BodyNoBackColor = false;
            this.panel.Controls.Add(this.grid);
            this.panel.direction = Direction.Top;
            this.panel.Dock = DockStyle.Fill;
            this.panel.Location = new Point(0, 0);
            this.panel.Name = "panel";
            this.panel.Size = new Size(498, 274);
            this.panel.TabIndex = 4;
            this.panel.TitleHeight = 25;
            this.panel.TitleText = "图层";
            this.panel.内容填充颜色 = Color.FromArgb(250, 250, 250);
            this.panel.字体颜色 = Color.FromArgb(0, 0, 0);
            this.panel.是否自动颜色 = false;
            this.panel.标题填充颜色 = Color.FromArgb(230, 230, 230);
            this.panel.边框颜色 = Color.FromArgb(180, 180, 180);
            this.AutoScaleDimensions = new SizeF(6f, 12f);
            this.AutoScaleMode = AutoScaleMode.Font;
            base.Controls.Add(this.panel);
            this.Name = "LaySelsViewTitle";
            this.Size = new Size(498, 274);
            this.panel.ResumeLayout(false);
            base.ResumeLayout(false);
        }
    }
}
