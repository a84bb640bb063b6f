/*
 * Shows a list of arbitrary objects as a grid of check boxes, Xnum per row, filled row by row in
 * list order. Setting names or namesText, or calling AddNames, rebuilds the grid through
 * resetView; each cell shows its object's ToString text and keeps the object itself in Tag. A 200
 * ms timer repaints backgrounds, checked cells yellow and others white. SetAllCheck and SelCheck
 * change check states, and GetSelNames and GetSelNamesText read back the checked objects.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Linq;
using SourceGrid.Cells;
using SourceGrid;
using SourceGrid.Cells.Views;
using SourceGrid.Cells.Controllers;
using CheckBox = SourceGrid.Cells.CheckBox;

namespace SuperExcel
{
   public class LaySelsView : UserControl
   {
      /// <summary>
      /// Columns per row, read only by resetView; the setter does not rebuild, so set it before the
      /// data.
      /// </summary>
      private int _Xnum = 3;
      private Timer Tm = new Timer();
      private List<object> _names = new List<object>();
      private System.ComponentModel.IContainer components = null;
      private SourceGrid.Grid grid1;

      public LaySelsView()
      {
         // Must run before the timer starts, because Tm_Tick reads grid1.
         InitializeComponent();
         // 选中的格子由定时器涂成黄色
         Tm.Interval = 200;
         Tm.Tick += Tm_Tick;
         Tm.Start();
         // Stops ticks once the control is disposed, so they no longer touch its grid.
         Disposed += (s, e) => Tm.Stop();
      }
      public int Xnum
      {
         get
         {
            return _Xnum;
         }
         set
         {
            _Xnum = value;
         }
      }
      /// <summary>
      /// Scans every cell and sets the flag only when a color actually changed, so the grid is
      /// refreshed only on ticks that altered something.
      /// </summary>
      private void Tm_Tick(object obj, EventArgs e)
      {
         bool isallgreenColor = false;
         for (int k = 0; k < grid1.Rows.Count; k++)
         {
            for (int d = 0; d < grid1.Columns.Count; d++)
            {
               if (grid1[k, d] != null)
               {
                  CheckBox cb = grid1[k, d] as CheckBox;
                  if (cb.Checked == true)
                  {
                     if (cb.View.BackColor != Color.Yellow)
                     {
                        cb.View.BackColor = Color.Yellow;
                        isallgreenColor = true;
                     }
                     continue;
                  }
                  if (cb.View.BackColor != Color.White)
                  {
                     cb.View.BackColor = Color.White;
                     isallgreenColor = true;
                     continue;
                  }
               }
            }
         }
         if (isallgreenColor)
            grid1.Refresh();
      }
      /// <summary>
      /// 设置数据
      /// </summary>
      public void AddNames(bool iscls = true, params Object[] ts)
      {
         if (iscls)
            names.Clear();
         foreach (var t in ts)
         {
            names.Add(t);
         }
         resetView();
      }
      /// <summary>
      /// 设置数据
      /// </summary>
      public void AddNames(bool iscls = true, params string[] ts)
      {
         if (iscls)
            names.Clear();
         foreach (var t in ts)
         {
            names.Add(t);
         }
         resetView();
      }

      /// <summary>
      /// The setter swaps the list and rebuilds, but adding to the returned list directly leaves
      /// the grid unchanged until another rebuild.
      /// </summary>
      public List<object> names
      {
         get { return _names; }
         set
         {
            _names = value;
            resetView();
         }
      }
      public List<string> namesText
      {
         // Builds a new list on every read, so editing the returned list does not affect the
         // control.
         get
         {
            List<string> _namesT = new List<string>();
            foreach (var t in names)
            {
               _namesT.Add(t.ToString());
            }
            return _namesT;
         }
         set
         {
            _names = new List<object>();
            foreach (var t in value)
            {
               _names.Add(t);
            }
            resetView();
         }
      }

      private void resetView()
      {
         int w = Xnum;
         // Rows are rounded up: 7 names with Xnum 3 gives 7 / 3 = 2, remainder 1, so h = 3, and
         // cells (2,1) and (2,2) are set to null below. Xnum must be above zero or this division
         // throws.
         int h = names.Count / w;
         //加一行
         if (names.Count % w != 0)
         {
            h += 1;
         }

         grid1.Redim(h, w);

         int i = 0;
         for (int row = 0; row < h; row++)
         {
            for (int col = 0; col < w; col++)
            {
               if (i < names.Count)
               {
                  CheckBox cb1 = new CheckBox(names[i].ToString(), false);
                  // Each cell gets its own copy of the view, so the timer's BackColor change on
                  // one cell does not recolor others sharing the view.
                  cb1.View = cb1.View.Clone() as IView;
                  // The original object is kept here and is what GetSelNames returns.
                  cb1.Tag = names[i];
                  grid1[row, col] = cb1;
                  i++;
               }
               else
               {
                  // Redim keeps the cells of a longer list that stood here before.
                  grid1[row, col] = null;
               }
            }
         }

         grid1.AutoSizeCells();
      }


      private void LaySelsView6_Layout()
      {

      }

      /// <summary>
      /// 设置是否选择
      /// </summary>
      public void SetAllCheck(bool isCheck)
      {
         for (int k = 0; k < grid1.Rows.Count; k++)
         {
            for (int d = 0; d < grid1.Columns.Count; d++)
            {
               if (grid1[k, d] == null)
               {
                  continue;
               }
               CheckBox cb = grid1[k, d] as CheckBox;
               cb.Checked = isCheck;
               LaySelsView6_Layout();
            }
         }
      }

      /// <summary>
      /// 符合selLayerName的对象设为isSel,
      /// 不是selLayerName的对象设为相反
      /// </summary>
      public void SelCheck(bool isSel, params string[] selLayerName)
      {

         for (int k = 0; k < grid1.Rows.Count; k++)
         {
            for (int d = 0; d < grid1.Columns.Count; d++)
            {
               if (grid1[k, d] == null)
               {
                  continue;
               }
               CheckBox cb = grid1[k, d] as CheckBox;
               if (selLayerName.Where(t => t == cb.Caption).Count() > 0)
               {
                  if (cb.Checked == isSel)
                  {
                     cb.Checked = isSel;
                     continue;
                  }
                  cb.Checked = isSel;
                  LaySelsView6_Layout();
                  continue;
               }
               cb.Checked = !isSel;
               LaySelsView6_Layout();
            }
         }
      }
      /// <summary>
      /// 得到选择的数据
      /// </summary>
      public List<object> GetSelNames()
      {
         List<object> selnames = new List<object>();
         for (int k = 0; k < grid1.Rows.Count; k++)
         {
            for (int d = 0; d < grid1.Columns.Count; d++)
            {
               if (grid1[k, d] != null)
               {
                  CheckBox cb = grid1[k, d] as CheckBox;
                  if (cb.Checked == true)
                  {
                     selnames.Add(cb.Tag);

                  }
               }
            }
         }
         return selnames;
      }
      /// <summary>
      /// 得到选择的数据Text
      /// </summary>
      public List<string> GetSelNamesText()
      {
         List<object> selnames = GetSelNames();
         List<string> selnamesText = new List<string>();
         foreach (var t in selnames)
         {
            selnamesText.Add(t.ToString());
         }
         return selnamesText;
      }
      /// <summary>
      /// components is never assigned here, so only the base disposal runs; the timer is stopped by
      /// the Disposed handler.
      /// </summary>
      protected override void Dispose(bool disposing)
      {
         if (disposing && (components != null))
         {
            components.Dispose();
         }
         base.Dispose(disposing);
      }

      private void InitializeComponent()
      {
         this.grid1 = new SourceGrid.Grid();
         this.SuspendLayout();
         this.grid1.Dock = System.Windows.Forms.DockStyle.Fill;
         this.grid1.EnableSort = true;
         this.grid1.Location = new System.Drawing.Point(0, 0);
         this.grid1.OptimizeMode = SourceGrid.CellOptimizeMode.ForRows;
         this.grid1.SelectionMode = SourceGrid.GridSelectionMode.Row;
         this.grid1.Size = new System.Drawing.Size(498, 274);
         this.grid1.TabIndex = 1;
         this.grid1.TabStop = true;
         this.grid1.ToolTipText = "";
         this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         this.Controls.Add(this.grid1);
         this.Size = new System.Drawing.Size(498, 274);
         this.ResumeLayout(false);
      }

   }
}
