/*
 * Paints one of two 26x26 wait images chosen by IsSel, then Text at x 32, y 4. Setting IsSel
 * repaints at once.
 */
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;


namespace CoreUI
{
	public class SkyWaitImg : SkyCon
	{
		bool IsSel_ = false;
		public bool IsSel
		{
			get { return IsSel_; }
			set
			{
				IsSel_ = value;
				this.Refresh();
			}
		}
		public ARGB FontColor;
		public PELVILIAFont font;
		protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
		{
			if (this.IsSel)
			{
				Dr.DrawImage(e.Graphics, new Rectangle(0, 0, 26, 26), global::CoreUI.Properties.Resources.wait1);
			}
			else
			{
				Dr.DrawImage(e.Graphics, new Rectangle(0, 0, 26, 26), global::CoreUI.Properties.Resources.wait2);
			}
			// Taken from ForeColor at first paint and kept, so later ForeColor changes are not
			// used.
			if (FontColor == null)
			{
				FontColor = new ARGB(ForeColor);
			}
			// font has no default here and must be assigned before the first paint.
			e.Graphics.DrawString(this.Text, font.Font, FontColor.Brush, 32f, 4);
		}
	}
}
