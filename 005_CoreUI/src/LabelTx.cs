/*
 * Label that wraps its text character by character at the control width and puts LineDistance
 * extra pixels between rows. OnPaint estimates the row count from the full text width, resizes the
 * control to fit, then repeatedly cuts off the longest prefix that fits and draws it on the next
 * row.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
public class LabelTx : Label
{
    private int lineDistance = 5;
    public int LineDistance
    {
        get { return lineDistance; }
        set { lineDistance = value; }
    }
    protected override void OnPaint(PaintEventArgs e)
    {
        Graphics g = e.Graphics;
        string text = this.Text;
        Font f = this.Font;

        SolidBrush forebrush = new SolidBrush(this.ForeColor);
        SizeF layoutsize = g.MeasureString(this.Text, this.Font);

        int rows;
        // Text 250 wide in a 100-wide label gives Convert.ToInt16(2.5) = 2 (rounded to even), plus
        // one makes 3 rows.
        rows = (Convert.ToInt16(layoutsize.Width / this.Width) + 1);

        this.Height = Convert.ToInt16((layoutsize.Height + LineDistance) * rows);
        this.AutoSize = false;

        float left1 = 0;
        StringFormat sf = new StringFormat();
        int stridx = 1;
        int count = text.Length;
        for (int row = 0; row < count; row++)
        {
            int i;
            // Looks for the first i where i characters fit but i+1 do not; stridx becomes that cut
            // point.
            for (i = 0; i < text.Length; i++)
            {
                string tmp2 = text.Substring(0, i);
                string tmp3 = text.Substring(0, i + 1);
                SizeF linesize = g.MeasureString(tmp2, this.Font);
                if (linesize.Width <= this.Width)
                {
                    linesize = g.MeasureString(tmp3, this.Font);
                    if (linesize.Width > this.Width)
                    {
                        stridx = i;
                        break;
                    }
                }
            }
            // No cut point was found, so the rest fits and is drawn as the last row.
            if (i == text.Length)
            {
                // Row y is row times the single-line height plus row times LineDistance.
                e.Graphics.DrawString(text, f, forebrush, left1, Convert.ToInt16(layoutsize.Height * row) + row * LineDistance, sf);
                return;
            }
            string linedat = text.Substring(0, stridx);
            text = text.Substring(stridx);
            e.Graphics.DrawString(linedat, f, forebrush, left1, Convert.ToInt16(layoutsize.Height * row) + row * LineDistance, sf);
        }
    }
}
