using System;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace CoreUI
{
	/// <summary>
	/// Progress bar that paints its caption centred over the bar after the default drawing, in
	/// TextColor below the midpoint and color2 from it on.
	/// </summary>
	public class JinDuCon:ProgressBar
	{
		public PELVILIAFont font;
		public ARGB color;
		public ARGB color2;
		private Color _TextColor;
		
		// Fields------------------
		private Font _TextFont;
		
		// Imports------------------
		[DllImport("user32.dll ", EntryPoint = "GetWindowDC")]
		private static extern IntPtr GetWindowDC(IntPtr hWnd);
		
		[DllImport("user32.dll ", EntryPoint = "ReleaseDC")]
		private static extern int ReleaseDC(IntPtr hWnd, IntPtr hDC);
		
		// Properties------------------
		public Color TextColor {
			get {return _TextColor;}
			set {_TextColor = value; Invalidate();}
		}
		
		public Font TextFont {
			get {return _TextFont;}
			set {_TextFont = value; Invalidate();}
		}
		
		
		// Methods------------------
		public JinDuCon()
		{
			font = new PELVILIAFont("FONT_NAME_6",10);

			color = new ARGB(0,0,0);
			color2 = new ARGB(255,255,255);

			_TextColor = Color.FromArgb(0, 0, 0);
			_TextFont = new Font("FONT_NAME_14", 9);

			SetStyle(ControlStyles.AllPaintingInWmPaint, true);

			SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
		}
		protected override void WndProc(ref Message m)
		{
			IntPtr ptr = IntPtr.Zero;
			Graphics graphics = null;
			SizeF ef = new SizeF();

			base.WndProc(ref m);

			// Repaints only after paint (0x0F) and the 0x0133 message, so the caption is redrawn
			// each time the bar itself is redrawn.
			if (m.Msg != 0x0F && m.Msg != 0x0133)
				return;

			// The window DC covers the whole control, so the caption draws over what base.WndProc
			// just painted.
			// Under Mono there is no user32: the control's own window is drawn on.
			if (Type.GetType("Mono.Runtime") != null)
				graphics = Graphics.FromHwnd(m.HWnd);
			else
			{
				ptr = GetWindowDC(m.HWnd);
				if (ptr.ToInt32() == 0)
					return;

				graphics = Graphics.FromHdc(ptr);
			}
			try
			{
				SolidBrush brush = new SolidBrush(_TextColor);
				// Position is measured with _TextFont but drawn with font, so centring matches
				// only when the two fonts render alike.
				ef = graphics.MeasureString(this.Text, _TextFont);
				float x = (Width - ef.Width) / 2f;
				float y = (Height - ef.Height) / 2f;
				// Integer division: with Maximum 100, values 0 to 49 use TextColor and 50 upward use
				// color2.
				if(Value < Maximum / 2)
				{
					graphics.DrawString(this.Text,this.font.Font,brush, x, y);
				}
				else
				{
					graphics.DrawString(Text, this.font.Font, color2.GetBrush(), x, y);
				}
			}
			finally
			{
				if(graphics != null)
					graphics.Dispose();
			}
			m.Result = IntPtr.Zero;
			if (ptr != IntPtr.Zero)
				ReleaseDC(m.HWnd, ptr);
		}
	}
}
