/*
 * A custom-drawn window whose frame and title are painted by the skin styles in skinConfig and
 * whose outline is clipped to an octagon with cut corners. WndProc takes over several Win32
 * messages: WM_SIZE raises WindowStateChanged only when the state differs from preWindowState,
 * non-client sizing and painting are swallowed, and hit tests near the edges return resize codes.
 * InitForm should run before the form is shown, because it caps the maximized size and hooks the
 * centering handler. A left-button drag anywhere on the client area hands the move to Windows, and
 * a double click toggles maximize.
 */
namespace CoreUI
{
	using System;
	using System.Drawing;
	using System.Drawing.Drawing2D;
	using System.Runtime.InteropServices;
	using System.Windows.Forms;

	using CoreSYS;

	public class SkyForm : Form
	{
		public const int WM_SYSCOMMAND = 0x0112;
		public const int SC_MOVE = 0xF010;
		public const int HTCAPTION = 0x0002;

		public SkyForm()
		{
			if (OSEnvironment.IsInDesignMode())
			{
				return;
			}
			// Skipped in the designer so the designer keeps its normal painting.
			SetStyle(ControlStyles.UserPaint, true);// 自行绘制
		}

		public event EventHandler<WindowStateChangedEventArgs> WindowStateChanged;

		protected virtual void OnWindowStateChanged(WindowStateChangedEventArgs arg)
		{
			if (WindowStateChanged != null)
			{
				WindowStateChanged(this, arg);
			}
		}

		public void InitForm()
		{
			SetFormMaxSize();

			// Sets up the system menu for this window and then shows it.
			TaskMenu.InitSYSMENU(this);
			TaskMenu.ShowSYSMENU(this);

			this.Shown += new System.EventHandler(this.SkyForm_Shown);
		}

		private void SkyForm_Shown(object sender, EventArgs e)
		{
			if (OSEnvironment.IsInDesignMode())
			{
				return;
			}
			// The position is computed from the working-area size alone, offset from (0,0). For
			// example, a 1920x1040 area and an 800x600 form give (560,220).
			Rectangle rect = Screen.GetWorkingArea(this);
			if (rect.Width > this.Width)
			{
				//显示在屏幕的正中央
				this.Location = new Point((int)(rect.Width * 0.5 - this.Width * 0.5), (int)(rect.Height * 0.5 - this.Height * 0.5));
			}
		}

		protected override void WndProc(ref Message m)
		{
			if (this.IsDisposed)
			{
				return;
			}

			try
			{
				int msg = m.Msg;
				switch (msg)
				{
					case 0x0005:// WM_SIZE
						{
							FormWindowState winState = FormWindowState.Normal;
							// In WM_SIZE, a wParam of 1 means minimized and 2 means maximized. Any
							// other value counts as Normal, which is also the field's default, so
							// the first restore raises no event.
							switch (m.WParam.ToInt32())
							{
								case 1:
									winState = FormWindowState.Minimized;
									break;
								case 2:
									winState = FormWindowState.Maximized;
									break;
							}
							if (winState != preWindowState)
							{
								OnWindowStateChanged(new WindowStateChangedEventArgs(preWindowState, winState));
								preWindowState = winState;
							}
							break;
						}
					// Not passing this message on leaves the result at zero, so the client area
					// covers the whole window.
					case (int)Win32.WindowsMessages.WM_NCCALCSIZE:// client 区
						{
							break;
						}
					case (int)Win32.WindowsMessages.WM_NCPAINT:
						{
							break;
						}
					case (int)Win32.WindowsMessages.WM_NCACTIVATE:
						{
							// When deactivating (wParam zero), the message returns 1 without
							// reaching the default handler, so Windows draws no inactive frame.
							if (m.WParam == (IntPtr)0)
							{
								m.Result = (IntPtr)1;
							}
							if (m.WParam == (IntPtr)0x200000)
							{
								m.Result = (IntPtr)1;
							}
							break;
						}
					case 0x00A3:// WM_NCLBUTTONDBLCLK
						{
							WinMaxNor();
							break;
						}
					case 0x0084:// WM_NCHITTEST
						{
							Point point2 = Control.MousePosition;
							point2 = base.PointToClient(point2);
							// The edge code only survives where base.WndProc is skipped below. For
							// example, X=4, Y=100 first gets 10 (left), but the interior test then
							// lets the default handler overwrite it.
							int num = 5;
							if (point2.X <= num && point2.X >= 0)
							{
								if (point2.Y <= num)
								{
									m.Result = (IntPtr)13;
								}
								else if (point2.Y >= (Height - num))
								{
									m.Result = (IntPtr)16;
								}
								else
								{
									m.Result = (IntPtr)10;
								}
							}
							else if (point2.X >= (Width - num))
							{
								if (point2.Y <= num)
								{
									m.Result = (IntPtr)14;
								}
								else if (point2.Y >= (Height - num))
								{
									m.Result = (IntPtr)17;
								}
								else
								{
									m.Result = (IntPtr)11;
								}
							}
							else if (point2.Y <= num && point2.Y >= 0)
							{
								m.Result = (IntPtr)12;
							}
							else if (point2.Y >= (Height - num))
							{
								m.Result = (IntPtr)15;
							}
							if ((point2.Y > 2) && (point2.Y < (this.Height - 3)) && (point2.X > 3) && (point2.X < (this.Width - 3)))
							{
								base.WndProc(ref m);
							}
							break;
						}
					default:
						{
							base.WndProc(ref m);
							break;
						}
				}
			}
			catch (Exception e)
			{
				//windows71下有可能会出现异常
			}
		}

		/// <summary>
		/// The origin of MaximizedBounds is kept and its size is set to the working area of this
		/// form's screen, returning true only on change. isCpu forces the update while maximized.
		/// For example, a 1920x1040 working area turns (0,0,0,0) into (0,0,1920,1040).
		/// </summary>
		private bool SetFormMaxSize(bool isCpu)
		{
			if (isCpu || this.WindowState != FormWindowState.Maximized)
			{
				Rectangle rect1 = Screen.GetWorkingArea(this);
				Rectangle rect = new Rectangle(this.MaximizedBounds.X, this.MaximizedBounds.Y, rect1.Width, rect1.Height);

				if (rect == this.MaximizedBounds)
				{
					return false;
				}
				this.MaximizedBounds = rect;
				return true;
			}
			return false;
		}

		private void SetFormMaxSize()
		{
			SetFormMaxSize(false);
		}

		protected override void OnMove(EventArgs e)
		{
			// Recomputed on every move, so that moving to a screen of another size takes effect at
			// the next maximize.
			this.SetFormMaxSize();
			base.OnMove(e);
		}

		public void SetWindowRegion()
		{
			GraphicsPath path;
			// A maximized window keeps no region, because OnResize has already cleared it.
			if (this.WindowState == FormWindowState.Maximized)// 最大化窗口
			{
				return;
			}
			Rectangle region = new Rectangle(0, 0, this.Width, this.Height);
			path = GetRoundedRectPath(region);
			this.Region = new Region(path);
		}

		private GraphicsPath GetRoundedRectPath(Rectangle rect)
		{
			// The right and bottom points use Width and Height as coordinates, which is correct
			// only because rect starts at (0,0). For example, 200x100 gives
			// (0,3),(3,0),(197,0),(200,3),(200,96),(196,100),(3,100),(0,96).
			int radius = 3;
			int bottomRadius = 4;
			GraphicsPath path = new GraphicsPath();
			Point[] curve = new Point[8];
			curve[0] = new Point(rect.X, rect.Y + radius);
			curve[1] = new Point(rect.X + radius, rect.Y);
			curve[2] = new Point(rect.Width - radius, rect.Y);
			curve[3] = new Point(rect.Width, rect.Y + radius);
			curve[4] = new Point(rect.Width, rect.Height - bottomRadius);
			curve[5] = new Point(rect.Width - bottomRadius, rect.Height);
			curve[6] = new Point(rect.X + radius, rect.Height);
			curve[7] = new Point(rect.X, rect.Height - bottomRadius);
			path.AddPolygon(curve);
			path.CloseFigure();
			return path;
		}

		/// <summary>
		/// 设置标题栏显示文字
		/// </summary>
		/// <param name="text">显示文本</param>
		public void SetTileText(string text)
		{
			this.Text = text;
			// The title is painted by DrawForm, so the form must be redrawn to show the new text.
			this.Invalidate();
		}

		private void DrawForm(PaintEventArgs e)
		{
			Graphics g = e.Graphics;

			// skinConfig and its two styles must be assigned before the first paint, or this line
			// throws a NullReferenceException.
			skinConfig.FormStylt.Draw(g, this);
			skinConfig.TileStylt.Draw(g, this, this.skinConfig.FormStylt.FrameColor3, this.skinConfig.FormStylt.FrameColor4, this.VisibleTile);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			// base.OnPaint is not called, so handlers attached to Paint are not raised.
			DrawForm(e);
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			this.Region = null;
			this.SetWindowRegion();
			this.Invalidate();
		}

		protected override void OnLocationChanged(EventArgs e)
		{
			base.OnLocationChanged(e);

			if (this.WindowState != FormWindowState.Maximized)
			{
				return;
			}

			// Only when the maximized window sits away from the bounds origin on both axes are the
			// bounds recomputed and the window hidden and shown again.
			if (this.Location.X == MaximizedBounds.X
				|| this.Location.Y == MaximizedBounds.Y)
			{
				return;
			}

			this.SetFormMaxSize(true);
			this.Visible = false;
			this.Visible = true;
		}

		/// <summary>
		/// Set on mouse down and cleared on mouse up, so OnMouseMove only starts a drag while a
		/// button is held.
		/// </summary>
		bool isDow = false;
		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			isDow = true;
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			isDow = false;
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			if (isDow)
			{
				if (e.Button == MouseButtons.Left)
				{
					SetMessage();
				}
			}
		}

		protected override void OnMouseDoubleClick(MouseEventArgs e)
		{
			base.OnMouseDoubleClick(e);
			WinMaxNor();
		}

		public void WinMaxNor()
		{
			if (this.WindowState == FormWindowState.Maximized)//最大
			{
				this.WindowState = FormWindowState.Normal;
			}
			else
			{
				this.WindowState = FormWindowState.Maximized;
			}
		}

		private FormWindowState preWindowState;
		/// <summary>
		/// 拖动窗体移动
		/// </summary>
		public void SetMessage()
		{
			// Capture is released first so that the system command sent next can start Windows'
			// own move loop. The wParam SC_MOVE + HTCAPTION moves the window as if its caption
			// were dragged.
			ReleaseCapture();
			SendMessage(this.Handle, WM_SYSCOMMAND, SC_MOVE + HTCAPTION, 0);
		}

		[DllImport("user32.dll")]
		public static extern bool ReleaseCapture();
		[DllImport("user32.dll", EntryPoint = "SendMessage")]
		public static extern bool SendMessage(IntPtr hwnd, int wMsg, int wParam, int lParam);

		/// <summary>
		/// 窗体关联的图片文件
		/// </summary>
		private Bitmap backImg;
		public bool VisibleTile;
		public SkinConfig skinConfig;
	}
}
