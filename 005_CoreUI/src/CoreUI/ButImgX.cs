/*
 * Draws an image button. Each paint builds the picture in an off-screen buffer and then copies the
 * buffer to the screen. The buffer gets the slice of a shared background image that lies under
 * this control, then a rounded rectangle while the mouse hovers, then the image. init sets the
 * image, the background and the size, so it must run before the first paint. A press recorded on
 * mouse down raises OnClick on the next mouse up.
 */
using System.Drawing;
using System.Windows.Forms;
using CoreSYS;

namespace CoreUI
{
	public partial class ButImgX : SkyCon
	{
		private Img image;

		private AlphaBitmap buffer;

		private AlphaBitmap backImage;

		private ToolTip toolTip;

		public int BK;

		public int TC;

		private bool isPressed;

		public event OnClickHan OnClick;

		public string HelpText
		{
			get
			{
				return toolTip.GetToolTip(this);
			}
			set
			{
				toolTip.SetToolTip(this, value);
			}
		}

		/// <summary>
		/// With isAlpha, SetImgAlpha is called on img before the control takes its size from the
		/// image pixels.
		/// </summary>
		public void init(Img img, bool isAlpha, AlphaBitmap backImg, string helpText = "")
		{
			image = img;
			backImage = backImg;
			toolTip.AutoPopDelay = 3000;
			toolTip.InitialDelay = 500;
			toolTip.ReshowDelay = 500;
			toolTip.ShowAlways = true;
			HelpText = helpText;
			if (isAlpha)
			{
				img.SetImgAlpha();
			}
			// A 24x24 image gives a 24x24 button.
			Size = new Size(img.img.Width, img.img.Height);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics graphics = e.Graphics;
			Dr.SetRender(graphics);
			if (OSEnvironment.IsInDesignMode())
			{
				SX.DrawMode(graphics, Name, this);
				return;
			}
			e.Graphics.Clear(Color.White);
			buffer.UpImg(Width, Height);
			buffer.g.Clear(Color.Transparent);
			// Without a background image, only the transparent clear sits under the image.
			if (backImage != null)
			{
				// Takes the part of backImage at this control's Location. A 24x24 button at
				// (40,10) copies the source rectangle (40,10,24,24).
				Dr.DrawImage(buffer.g, new Rectangle(0, 0, Width, Height), backImage.img, new Rectangle(Location.X, Location.Y, Width, Height));
			}
			if (MouseInCon)
			{
				// BK and TC are the first arguments of the two ARGB colours of the hover
				// rectangle.
				Dr.DrawRoundedRectangle(new Rectangle(0, 0, Width - 1, Height - 1), 3, buffer.g, new ARGB(BK, 0, 0, 0), new ARGB(TC, 255, 255, 255));
				if (isMouseLeftDown)
				{
					Dr.DrawImage(buffer.g, new Rectangle(0, 0, Width, Height), image.img);
				}
			}
			Dr.DrawImage(buffer.g, new Rectangle(0, 0, Width, Height), image.img);
			graphics.DrawImage(buffer.img, 0, 0);
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			isPressed = true;
			base.OnMouseDown(e);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			// Click fires only after a mouse down on this control. isPressed is reset, so a later
			// mouse up without a new press raises nothing.
			if (isPressed)
			{
				if (OnClick != null)
				{
					OnClick();
				}
				isPressed = false;
			}
			base.OnMouseUp(e);
		}
	}
}
