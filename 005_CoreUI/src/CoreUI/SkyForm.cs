/*
 * Draws a skinned window and handles its own resizing, dragging and shaping. WndProc turns size
 * messages into WindowStateChanged events carrying the old and new state. It answers hit tests
 * near the edges with border and corner codes so the system resizes the window. Resizing reapplies
 * a cut-corner clipping region unless the window is maximized, and moves keep MaximizedBounds
 * sized to the current screen's working area. Painting is handed to the skinConfig styles,
 * left-button drags call SetMessage, and double-clicks toggle maximize.
 */
using System;
using System.Windows.Forms;
using CoreSYS;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;


namespace CoreUI
{
	public class SkyForm : Form
	{
		public event EventHandler<WindowStateChangedEventArgs> WindowStateChanged;
		/// <summary>
		/// Last state reported through WindowStateChanged; each size message is compared against it
		/// so the event fires only on a real change.
		/// </summary>
		FormWindowState wWinState = FormWindowState.Normal;
		protected virtual void OnWindowStateChanged(WindowStateChangedEventArgs arg)
		{
			WindowStateChanged?.Invoke(this, arg);
		}

		Bitmap bitmap;
			

		public bool VisibleTile = true;
		public SkinConfig skinConfig = SkinConfig.FormDefConf();

		#region  INITIALIZE RESIZING
		public void InitForm()
		{
			UpdateMaximizedBounds();
			TaskMenu.InitSYSMENU(this);
			TaskMenu.ShowSYSMENU(this);
			// Centers the form on first show, but only when the working area is wider than the
			// form; an area of 1920x1040 and a form of 800x600 give a location of (560, 220). The
			// area's own origin is not added.
			Shown += (o, s) => {
				if (!OSEnvironment.IsInDesignMode()) {
					Rectangle rectangle = System.Windows.Forms.Screen.GetWorkingArea(this);
					if (rectangle.Width > this.Width) {
						this.Location = new Point(((int)(rectangle.Width * 0.5 - this.Width * 0.5)), ((int)(rectangle.Height * 0.5 - this.Height * 0.5)));
					}
				}
			};
		}

		bool mouseDown;



		
		protected override void WndProc(ref Message m)
		{
			Point point;
			int thinkness;
			FormWindowState state;

			switch (m.Msg) {
				case 0x05:
					state = FormWindowState.Normal;
					// WParam values 0, 1 and 2 map to normal, minimized and maximized; any other
					// value is reported as normal.
					switch (m.WParam.ToInt32()) {
						case 0:
							state = FormWindowState.Normal;
							break;
						case 1:
							state = FormWindowState.Minimized;
							break;
						case 2:
							state = FormWindowState.Maximized;
							break;
					}
					if (state != wWinState) {
						OnWindowStateChanged(new WindowStateChangedEventArgs(wWinState, state));
						wWinState = state;
					}
					return;
				case 131:
				case 133:
					return;
				case 0x84:
					point = this.PointToClient(Control.MousePosition);
					thinkness = 5;
					// The hit zone is 5 px wide; left and right are checked before top and bottom,
					// so corners take priority over plain edges.
					if (point.X <= thinkness && point.X >= 0) { //Left border
						if (point.Y <= thinkness) //Top-Left corner
						{
							m.Result = new IntPtr(13);
						} else if (point.Y >= Height - thinkness) {//Bottom-Left corner
							m.Result = new IntPtr(16);
						} else //Left border
						{
							m.Result = new IntPtr(10);
						}
					} else if (point.X >= Width - thinkness) {
						if (point.Y <= thinkness) { //Top-Right corner
							m.Result = new IntPtr(14);
						} else if (point.Y >= Height - thinkness) { //Bottom-Right corner
							m.Result = new IntPtr(17);
						} else { //Right border
							m.Result = new IntPtr(11);
						}
					} else if (point.Y <= thinkness && point.Y >= 0) { //Middle-Top
						m.Result = new IntPtr(12);
					} else if (point.Y >= Height - thinkness) { //Middle-Bottom
						m.Result = new IntPtr(15);
					}

					// Within 3 px of the left, right or bottom edge, or 2 px of the top, the
					// computed code is returned as is; farther in, base handling runs and decides
					// the result.
					if (point.Y >= this.Height - 3 || point.Y <= 2 || point.X <= 3 || point.X >= Width - 3) {
						return;
					}

					base.WndProc(ref m);
					return;
				case 0x86:
					if (m.WParam == IntPtr.Zero) {
						m.Result = new IntPtr(1);
					}
					if (m.WParam == new IntPtr(0x200000)) {
						m.Result = new IntPtr(1);
					}
					return;
				// This message toggles between maximized and normal through WinMaxNor instead of
				// going to base handling.
				case 0xA3:
					WinMaxNor();
					return;
				default:
					base.WndProc(ref m);
					return;
			}
		}
		#endregion

		private bool SetMaximizedBounds(bool force)
		{
			// Unless forced, the bounds stay untouched while maximized. The current X and Y are
			// kept and only the size follows the working area; the method returns true only if the
			// value changed.
			if (!force && WindowState == FormWindowState.Maximized) {
				return false;
			}
			Rectangle workingArea = System.Windows.Forms.Screen.GetWorkingArea(this);
			Rectangle bounds = new Rectangle(base.MaximizedBounds.X, base.MaximizedBounds.Y, workingArea.Width, workingArea.Height);
			if (bounds == base.MaximizedBounds) {
				return false;
			}
			base.MaximizedBounds = bounds;
			return true;
		}

		private void UpdateMaximizedBounds()
		{
			SetMaximizedBounds(false);
		}

		protected override void OnMove(EventArgs e)
		{
			UpdateMaximizedBounds();
			base.OnMove(e);
		}

		#region  WINDOW FULL SCREEN
		public void SetWindowRegion()
		{
			// A maximized window gets no region, because OnResize clears the region before calling
			// this.
			if (WindowState != FormWindowState.Maximized) {
				Rectangle rectangle = new Rectangle(0, 0, this.Width, this.Height);
				GraphicsPath graphicsPath = GetRoundedRectPath(rectangle);
				this.Region = new Region(graphicsPath);
			}
		}

		GraphicsPath GetRoundedRectPath(Rectangle rect)
		{
			GraphicsPath graphicPath = new GraphicsPath();
			// Cuts each corner diagonally, 3 px at the top and 4 px at the bottom, using Width and
			// Height as right and bottom, so rect is expected at the origin. For a 400x300 form,
			// the top edge runs from (3,0) to (397,0).
			Point[] points = new Point[] {
				new Point(rect.X, rect.Y + 3),
				new Point(rect.X + 3, rect.Y),
				new Point(rect.Width - 3, rect.Y),
				new Point(rect.Width, rect.Y + 3),
				new Point(rect.Width, rect.Height - 4),
				new Point(rect.Width - 4, rect.Height),
				new Point(rect.X + 3, rect.Height),
				new Point(rect.X, rect.Height - 4)
			};
			graphicPath.AddPolygon(points);
			graphicPath.CloseFigure();//圖形閉合
			return graphicPath;
		}

		#endregion
		public void SetTileText(string text) {
			this.Text = text;
			Invalidate();
		}

		private void DrawSkin(PaintEventArgs e)
		{
			Graphics graphics = e.Graphics;

			skinConfig.FormStylt.Draw(graphics, this);
			skinConfig.TileStylt.Draw(graphics, this, skinConfig.FormStylt.FrameColor3, skinConfig.FormStylt.FrameColor4, VisibleTile);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			DrawSkin(e);
		}

		protected override void OnResize(EventArgs e)
		{
			// Cleared before reshaping so the old region never clips the new size, and it stays
			// cleared when maximized.
			Region = null;
			SetWindowRegion();
			Invalidate();
			base.OnResize(e);
		}

		protected override void OnLocationChanged(EventArgs e)
		{
			base.OnLocationChanged(e);
			if (WindowState == FormWindowState.Maximized) {
				Point location = this.Location;
				// When maximized at a location whose X and Y both differ from the stored bounds,
				// the bounds are forced to this screen's working area and the window is hidden and
				// shown again.
				if (location.X != base.MaximizedBounds.X && location.Y != base.MaximizedBounds.Y) {
					SetMaximizedBounds(true);
					Visible = false;
					Visible = true;
				}
			}
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			mouseDown = true;
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			mouseDown = false;
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			// Only drags that began with a mouse-down on the form itself start a window move.
			if (e.Button == MouseButtons.Left && mouseDown) {
				SetMessage();
			}
		}
		protected override void OnMouseDoubleClick(MouseEventArgs e)
		{
			base.OnMouseDoubleClick(e);
			WinMaxNor();
		}
		public void WinMaxNor()
		{
			if (this.WindowState == FormWindowState.Maximized) {
				WindowState = FormWindowState.Normal;
				return;
			}
			this.WindowState = FormWindowState.Maximized;
			return;
		}

		public void SetMessage()
		{
			// Releasing capture first lets the system move command, sent as a caption press, take
			// over the mouse and move the window.
			ReleaseCapture();
			SendMessage(this.Handle, WM_SYSCOMMAND, SC_MOVE + HTCAPTION, 0);
		}

		public const int WM_SYSCOMMAND = 0x0112;//系統命令
		public const int SC_MOVE = 0xF010;//窗體移動
		public const int HTCAPTION = 0x0002;//表示在窗體標題欄上按下了鼠標
		[DllImport("user32.dll")] //窗體移動相關屬
		public static extern bool ReleaseCapture();
		[DllImport("user32.dll")] //窗體移動相關屬
		public static extern bool SendMessage(IntPtr hwnd, int wMsg, int wParam, int lParam);
	}
}
