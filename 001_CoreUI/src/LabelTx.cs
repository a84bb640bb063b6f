/*
 * Label that wraps its text by measured pixel width. OnPaint first resizes the control to an
 * estimated line count, then repeatedly finds the longest prefix that fits the width, draws it,
 * and continues with the remainder, spacing lines by LineDistance.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

public class LabelTx : Label
{
	private int lineDistance;

	public int LineDistance
	{
		get { return lineDistance;}
		set { lineDistance = value;}
	}
	public LabelTx()
	{
		lineDistance = 5;
	}
	public LabelTx(System.ComponentModel.IContainer container)
	{
		lineDistance = 5;//间隔距离此属性可自己设置
		container.Add(this);
	}

	protected override void OnPaint(PaintEventArgs e)
	{
		Graphics g = e.Graphics;
		string text = this.Text;
		string showtext;
		Font font = this.Font;
		SolidBrush forecolor = new SolidBrush(this.ForeColor);
		SizeF textSize = g.MeasureString(this.Text, this.Font);
		// Convert.ToInt16 rounds to even, so text 250 wide in a 100-wide label gives 2.5, rounded
		// to 2, plus one: three lines.
		int nExpLength = Convert.ToInt16(textSize.Width / this.Width) + 1;
		this.Height = Convert.ToInt16((textSize.Height + lineDistance) * nExpLength);
		this.AutoSize = false;
		float x = 0;
		StringFormat strFormat = new StringFormat();
		nExpLength = text.Length;
		for (int j = 0; j < nExpLength; j++)
		{
			int nCount;
			for (nCount = 0; nCount < text.Length; nCount++)
			{
				string tmpStr = text.Substring(0, nCount);
				string tmpLastStr = text.Substring(0, nCount + 1);
				if (g.MeasureString(tmpStr, this.Font).Width <= this.Width &&
				    g.MeasureString(tmpLastStr, this.Font).Width > this.Width)
				{
					break;
				}
			}
			// No break point was found, so the remaining text is drawn whole as the last line.
			if (nCount == text.Length)//最后一行
			{
				showtext = text;
				e.Graphics.DrawString(showtext, font, forecolor, x, Convert.ToInt16(textSize.Height * j) + j * LineDistance, strFormat);
				return;
			}
			showtext = text.Substring(0, nCount);
			text = text.Substring(nCount);
			e.Graphics.DrawString(showtext, font, forecolor, x, Convert.ToInt16(textSize.Height * j) + j * LineDistance, strFormat);
		}
	}
}
