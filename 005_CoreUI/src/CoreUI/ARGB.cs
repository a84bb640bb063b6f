/*
 * Holds a colour as four int channels and builds GDI+ Color, Pen and Brush objects from them,
 * caching the Pen and Brush. The add methods change channels only when every result stays within 0
 * to 255, then call UpObj to rebuild the cached objects. Writing the public fields directly does
 * not refresh a cached Pen or Brush. Static members supply preset colours, a round-robin palette
 * and alpha fade sequences.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace CoreUI
{
	[Serializable]
	public partial class ARGB
	{
		public int a;
		public int r;
		public int g;
		public int b;
		private Color color;
		/// <summary>
		/// Reused by GetPen once set, so it keeps the old colour after direct field writes until
		/// UpObj runs.
		/// </summary>
		private Pen pen;
		private Brush brush;
		public static ARGB 黑;
		public static ARGB 白;
		public static ARGB 红;
		public static ARGB 绿;
		public static ARGB 蓝;
		public static ARGB[] cols;
		/// <summary>
		/// Next slot in cols handed out by GetARGB; shared by every caller.
		/// </summary>
		private static int index;

		public ARGB()
		{
		}

		public ARGB SetApple(int apple)
		{
			return new ARGB(apple, this.Color);
		}

		/// <summary>
		/// Negative channels become 0, but values above 255 are kept as given; GetColor later caps
		/// only alpha.
		/// </summary>
		public ARGB(int a, int r, int g, int b)
		{
			if (a < 0)
			{
				a = 0;
			}
			if (r < 0)
			{
				r = 0;
			}
			if (g < 0)
			{
				g = 0;
			}
			if (b < 0)
			{
				b = 0;
			}
			this.a = a;
			this.r = r;
			this.g = g;
			this.b = b;
		}

		public ARGB(string col)
		{
			Color color = ColorTranslator.FromHtml(col);
			this.a = 255;
			this.r = (int)color.R;
			this.g = (int)color.G;
			this.b = (int)color.B;
		}

		public ARGB(int a, string col)
		{
			Color color = ColorTranslator.FromHtml(col);
			this.a = a;
			this.r = (int)color.R;
			this.g = (int)color.G;
			this.b = (int)color.B;
		}

		/// <summary>
		/// No clamping here; alpha is fixed at 255.
		/// </summary>
		public ARGB(int r, int g, int b)
		{
			this.a = 255;
			this.r = r;
			this.g = g;
			this.b = b;
		}

		private bool IsInRange(int value)
		{
			return value >= 0 && value <= 255;
		}

		public void UpObj()
		{
			this.color = Color.FromArgb(this.a, this.r, this.g, this.b);
			this.pen = new Pen(this.color);
			this.brush = this.pen.Brush;
		}

		/// <summary>
		/// Example: with a=250, addA(10) gives 260, fails the range check and returns false,
		/// leaving a unchanged.
		/// </summary>
		public bool addA(int s)
		{
			if (!this.IsInRange(s + this.a))
			{
				return false;
			}
			this.a += s;
			this.UpObj();
			return true;
		}

		public bool addR(int s)
		{
			if (!this.IsInRange(s + this.r))
			{
				return false;
			}
			this.r += s;
			this.UpObj();
			return true;
		}

		public bool addG(int s)
		{
			if (!this.IsInRange(s + this.g))
			{
				return false;
			}
			this.g += s;
			this.UpObj();
			return true;
		}

		public bool addB(int s)
		{
			if (!this.IsInRange(s + this.b))
			{
				return false;
			}
			this.b += s;
			this.UpObj();
			return true;
		}

		public bool addARGB(int s)
		{
			// All four sums are checked before any channel changes, so a failure leaves the colour
			// untouched.
			if (!this.IsInRange(s + this.a) || !this.IsInRange(s + this.r) || !this.IsInRange(s + this.g) || !this.IsInRange(s + this.b))
			{
				return false;
			}
			this.a += s;
			this.r += s;
			this.g += s;
			this.b += s;
			this.UpObj();
			return true;
		}

		public Pen Pen
		{
			get
			{
				return this.GetPen();
			}
		}

		public Pen GetPen()
		{
			if (this.pen == null)
			{
				this.pen = new Pen(this.GetColor());
			}
			return this.pen;
		}

		public Brush Brush
		{
			get
			{
				return this.GetBrush();
			}
		}

		public Brush GetBrush()
		{
			bool flag = this.brush == null;
			Brush result;
			if (flag)
			{
				this.brush = new SolidBrush(this.GetColor());
				result = this.brush;
			}
			else
			{
				result = this.brush;
			}
			return result;
		}

		public Color Color
		{
			get
			{
				return this.GetColor();
			}
		}

		/// <summary>
		/// Rebuilt on every call, so it reflects the current fields; r, g or b outside 0..255 make
		/// Color.FromArgb throw ArgumentException.
		/// </summary>
		public Color GetColor()
		{
			if (this.a > 255)
			{
				this.a = 255;
			}
			this.color = Color.FromArgb(this.a, this.r, this.g, this.b);
			return this.color;
		}

		public static ARGB GetARGB()
		{
			// Returns the shared instances from cols, so changing one through the add methods
			// affects later callers; with five entries the sixth call wraps to index 0.
			ARGB result = ARGB.cols[ARGB.index];
			ARGB.index++;
			if (ARGB.index == ARGB.cols.Length)
			{
				ARGB.index = 0;
			}
			return result;
		}

		static ARGB()
		{
			ARGB.黑 = new ARGB(0, 0, 0);
			ARGB.白 = new ARGB(255, 255, 255);
			ARGB.红 = new ARGB(255, 0, 0);
			ARGB.绿 = new ARGB(0, 255, 0);
			ARGB.蓝 = new ARGB(0, 0, 255);
			ARGB.cols = new ARGB[]
			{
				new ARGB(0, 0, 0),
				new ARGB(255, 255, 255),
				new ARGB(255, 0, 0),
				new ARGB(0, 255, 0),
				new ARGB(0, 0, 255)
			};
			ARGB.index = 0;
		}

		public static List<ARGB> GetMove(Color col, int p = 3)
		{
			List<ARGB> list = new List<ARGB>();
			// Example: p=3 gives step 85 and alphas 255, 170 and 85, then a last entry built with
			// 0, four in all; p=0 skips the loop and leaves only the opaque entry.
			double num = 255.0 / (double)p;
			list.Add(new ARGB(255, (int)col.R, (int)col.G, (int)col.B));
			for (int i = 1; i <= p; i++)
			{
				if (i != p)
				{
					double num2 = (double)(p - i) * num;
					list.Add(new ARGB((int)num2, (int)col.R, (int)col.G, (int)col.B));
				}
				else
				{
					list.Add(new ARGB(0, col));
				}
			}
			return list;
		}

		public override string ToString()
		{
			return "ARGB(" + this.a.ToString() + "," + this.r.ToString() + "," + this.g.ToString() + "," + this.b.ToString() + ")";
		}
	}
}
