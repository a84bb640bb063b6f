/*
 * Implements a self-drawn button whose background colour follows its state (normal, selected,
 * hovered or pressed) and which paints an optional icon, centred text and a border. One init
 * overload sets up an image button and the other a text button. Both record the control's current
 * size, which OnPaint then uses to hold the height fixed. Mouse-up events are passed on to
 * butMouseUp subscribers. The style classes bundle per-state icons, each loaded from a path when
 * it is constructed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using CoreSYS;
using CoreUI.Cons;
using CoreUI.Cons.toolCon;

namespace CoreUI.Cons.baseCon
{
	public class ButSelX : SkyCon
	{
		private bool IsSel_;

		public ARGB backColor;

		public ARGB fireColor;

		public ARGB dowColor;

		public Bitmap img;

		public Bitmap selImg;

		public ARGB selColor;

		public ARGB bkColor;

		private int w;

		private int h;

		public bool isDrawColor;

		public int pyl = 0;

		public delegate void butMouseUpFun(object sender, MouseEventArgs e);

		public event butMouseUpFun butMouseUp;

		/// <summary>
		/// Setting this repaints at once, so the selected colour and selected image show without
		/// waiting for another invalidation.
		/// </summary>
		public bool IsSel
		{
			get
			{
				return IsSel_;
			}
			set
			{
				IsSel_ = value;
				Refresh();
			}
		}

		private void ButSelX_MouseUp(object sender, MouseEventArgs e)
		{
			if (butMouseUp != null)
			{
				butMouseUp(sender, e);
			}
		}

		/// <summary>
		/// Any colour passed as null leaves the current field value in place. Width and Height are
		/// captured here, so the control should already have its final size.
		/// </summary>
		public void init(string HelpText, Bitmap img, Bitmap selImg = null, ARGB dowColor = null, ARGB backColor = null, ARGB fireColor = null, bool IsSel = false)
		{
			if (HelpText != "")
			{
				SetHelpText(HelpText);
			}
			this.img = img;
			this.selImg = selImg;
			if (backColor != null)
			{
				this.backColor = backColor;
			}
			if (fireColor != null)
			{
				this.fireColor = fireColor;
			}
			if (dowColor != null)
			{
				this.dowColor = dowColor;
			}
			this.IsSel = IsSel;
			w = Width;
			h = Height;
		}

		/// <summary>
		/// Unlike the image overload, this one overwrites all five colours with a fixed grey scheme
		/// and a yellow selection colour.
		/// </summary>
		public void init(string Text, string HelpText, bool isDrawColor = true)
		{
			this.Text = Text;
			if (HelpText != "")
			{
				SetHelpText(HelpText);
			}
			bkColor = new ARGB(204, 204, 204);
			backColor = new ARGB(239, 239, 239);
			fireColor = new ARGB(220, 220, 220);
			selColor = new ARGB(255, 205, 69);
			dowColor = new ARGB(255, 255, 255);
			w = Width;
			h = Height;
			this.isDrawColor = isDrawColor;
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			if (OSEnvironment.IsInDesignMode())
			{
				e.Graphics.Clear(Color.YellowGreen);
				Dr.DrawString(Name, defFont, defColor, new RectangleF(0f, 0f, Width, Height), e.Graphics, AliType.中, AliType.中);
				return;
			}
			// Each paint restores the height recorded by init, so outside resizing cannot change
			// it.
			if (Height != h)
			{
				Height = h;
			}
			Graphics graphics = e.Graphics;
			bool mouseInCon = MouseInCon;
			// The colour is picked in rising priority: back, then selected, then hover, then
			// pressed. All state colours apply only when isDrawColor is set.
			ARGB colour = backColor;
			if (isDrawColor)
			{
				if (IsSel)
				{
					colour = selColor;
				}
				if (mouseInCon)
				{
					if (isMouseLeftDown && dowColor != null)
					{
						colour = dowColor;
					}
					else if (fireColor != null)
					{
						colour = fireColor;
					}
				}
			}
			graphics.Clear(colour.Color);
			// With isDrawColor off, the parent's back colour replaces the fill so the button
			// blends into its container.
			if (Parent != null && !isDrawColor)
			{
				graphics.Clear(Parent.BackColor);
			}
			Bitmap bitmap = img;
			if (IsSel && selImg != null)
			{
				bitmap = selImg;
			}
			Rectangle drawRect = new Rectangle(0, 0, Width, Height);
			if (bitmap != null)
			{
				// The image gets equal left and top margins of half the height minus half the
				// bitmap height. For example, a 30-high control with a 16-pixel bitmap places it
				// at (7,7).
				drawRect = new Rectangle((int)(Height * 0.5 - bitmap.Height * 0.5), (int)(Height * 0.5 - bitmap.Height * 0.5), bitmap.Width, bitmap.Height);
				if (isMouseLeftDown)
				{
					drawRect.Offset(1, 1);
				}
				Dr.DrawImage(graphics, drawRect, bitmap);
			}
			if (Text != "")
			{
				Rectangle textRect = drawRect;
				if (bitmap != null)
				{
					// Text takes the strip to the right of the image plus a pyl gap. For example,
					// width 100, image at x 7 and 16 wide, pyl 0 gives x 23 and width 77.
					textRect = new Rectangle(drawRect.X + drawRect.Width + pyl, 0, Width - drawRect.X - drawRect.Width - pyl, Height);
				}
				if (isMouseLeftDown)
				{
					textRect.Offset(1, 1);
				}
				Dr.DrawString(Text, defFont, defColor, textRect, graphics, AliType.中, AliType.中, 1, StringFormatFlags.NoWrap);
			}
			if (bkColor != null)
			{
				// Width-1 and Height-1 keep the one-pixel border inside the client area.
				Dr.DrawRectangle(new Rectangle(0, 0, Width - 1, Height - 1), graphics, bkColor);
			}
		}
	}
}
namespace CoreUI
{
	[Serializable]
	public partial class IcoStylt
	{
		public string IcoPath;

		private Bitmap _Img;

		public Bitmap Img
		{
			get
			{
				return _Img;
			}
		}

		public bool isClick;

		public IcoStylt()
		{
		}

		/// <summary>
		/// The image is loaded once here. Img has no setter, so an instance made with the empty
		/// constructor keeps it null.
		/// </summary>
		public IcoStylt(string IcoPath, bool isClick)
		{
			this.IcoPath = IcoPath;
			_Img = SX.openImg(IcoPath);
			this.isClick = isClick;
		}
	}
	[Serializable]
	public class ButtionStylt
	{
		public IcoStylt dowFile;

		public IcoStylt fireFile;

		public IcoStylt norFile;

		public IcoStylt ProhibitFile;

		public string toolText;

		public ClickType isClickType;

		public Bitmap ImgNor
		{
			get
			{
				return norFile.Img;
			}
		}

		public Bitmap ImgDow
		{
			get
			{
				return dowFile.Img;
			}
		}

		public Bitmap ImgFire
		{
			get
			{
				return fireFile.Img;
			}
		}

		public Bitmap ImgProhibit
		{
			get
			{
				return ProhibitFile.Img;
			}
		}

		/// <summary>
		/// Returns the image of the first state flagged isClick, checked in the order normal,
		/// hover, pressed, and falls back to the normal image.
		/// </summary>
		public Bitmap ClickImg
		{
			get
			{
				if (norFile.isClick)
				{
					return norFile.Img;
				}
				if (fireFile.isClick)
				{
					return fireFile.Img;
				}
				if (dowFile.isClick)
				{
					return dowFile.Img;
				}
				return norFile.Img;
			}
		}

		public ButtionStylt()
		{
		}

		public ButtionStylt(IcoStylt dowFile, IcoStylt fireFile, IcoStylt norFile, ClickType isClickType, string toolText)
		{
			this.dowFile = dowFile;
			this.fireFile = fireFile;
			this.norFile = norFile;
			ProhibitFile = new IcoStylt("");
			this.isClickType = isClickType;
			this.toolText = toolText;
		}
	}
}
