/*
 * List box that draws each item itself at the fixed height ItemsHeight, with a LineColor border
 * and the text vertically centred in the item's bounds.
 */
using System;
using System.Windows.Forms;
using CoreUI;
using System.Drawing;

namespace TELROTO
{
    public class SkyListBox:ListBox
    {
        public ARGB LineColor = new ARGB(200, 200, 200);
        public int ItemsHeight = 20;
        public SkyListBox()
        {
            DrawMode = DrawMode.OwnerDrawVariable;
            BorderStyle = BorderStyle.FixedSingle;
        }
        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            e.DrawBackground();
            e.Graphics.DrawRectangle(this.LineColor.GetPen(), e.Bounds);
            // Centring offset: a 20-pixel item with a 13-pixel font gives (20-13)/2+1 = 4 by
            // integer division.
            float top1 = (e.Bounds.Height - e.Font.Height) / 2 + 1;

            RectangleF r2 = new RectangleF(e.Bounds.X, e.Bounds.Y + top1, e.Bounds.Width, e.Font.Height);
            // The index can be -1 when there are no items, so text is drawn only for valid
            // indices.
            if (e.Index >= 0 && e.Index < this.Items.Count)
            {
                e.Graphics.DrawString(this.Items[e.Index].ToString(), e.Font, new SolidBrush(e.ForeColor), r2);
            }
            e.DrawFocusRectangle();
        }
        protected override void OnMeasureItem(MeasureItemEventArgs e)
        {
            e.ItemHeight = this.ItemsHeight;
        }
    }
}
