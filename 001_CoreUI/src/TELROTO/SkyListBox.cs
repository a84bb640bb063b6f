/*
 * Owner-drawn list box that draws a border in LineColor around each row and centres the item text
 * vertically. Every row gets the ItemsHeight height. The constructor's OwnerDrawVariable mode
 * makes WinForms call OnMeasureItem for row heights and OnDrawItem to paint each row.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Text;
using CoreUI;

namespace TELROTO
{
	/// <summary>
	/// 自绘ListBox
	/// </summary>
	public class SkyListBox : ListBox
	{
		/// <summary>
		/// 构造函数
		/// </summary>
		public SkyListBox()
		{
			this.DrawMode = DrawMode.OwnerDrawVariable;
		}

		/// <summary>
		/// 线条颜色
		/// </summary>
		public ARGB LineColor;

		/// <summary>
		/// Item高度
		/// </summary>
		public int ItemsHeight;

		/// <summary>
		/// OnDrawItem
		/// </summary>
		/// <param name="e"></param>
		protected override void OnDrawItem(System.Windows.Forms.DrawItemEventArgs e)
		{
			int Y = 0;
			System.Drawing.RectangleF RF;

			Rectangle R = e.Bounds;

			// The offset centres the font's line within the row. For example, a 20-pixel row and a
			// 13-pixel font give (20-13)/2+1 = 4.
			Y = (R.Height - e.Font.Height) / 2 + 1;

			e.DrawBackground();
			e.Graphics.DrawRectangle(this.LineColor.GetPen(), e.Bounds);
			RF = new RectangleF(e.Bounds.X, e.Bounds.Y + Y, e.Bounds.Width, e.Font.Height);

			// The index is -1 when there are no items, so text is only drawn for a real item. The
			// background, border and focus rectangle are drawn either way.
			if (e.Index >= 0 && e.Index < this.Items.Count)
			{
				e.Graphics.DrawString(this.Items[e.Index].ToString(), e.Font, new SolidBrush(e.ForeColor), RF);
			}
			e.DrawFocusRectangle();
		}
		/// <summary>
		/// OnMeasureItem
		/// </summary>
		/// <param name="e"></param>
		protected override void OnMeasureItem(System.Windows.Forms.MeasureItemEventArgs e)
		{
			e.ItemHeight = ItemsHeight;
		}
	}
}
