/*
 * Holds an ARGB color as four public int channels and lazily builds a cached GDI+ pen and brush
 * from them. The TryAdjust and TryOffset methods change one channel only when the result stays
 * within 0 to 255, then call Refresh to rebuild the cached color, pen and brush. MakeShades builds
 * alpha-fading copies of one color. A static constructor fills named colors and a Presets array
 * that NextPreset cycles through with a shared index.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.CompilerServices;

namespace ColorPalette
{
	[Serializable]
	internal partial class ColorSwatch
	{
		public static List<ColorSwatch> MakeShades(System.Drawing.Color color, int num_steps = 3)
		{
			List<ColorSwatch> list = new List<ColorSwatch>();
			// Alpha falls by step each iteration, so num_steps 3 gives step 85 and alphas 255,
			// 170, 85, 0 in num_steps+1 entries; num_steps 0 divides to infinity but the loop
			// never runs, leaving only the opaque entry.
			double step = 255.0 / num_steps;
			list.Add(new ColorSwatch(255, (int)color.R, (int)color.G, (int)color.B));
			for (int i = 1; i <= num_steps; i++)
			{
				if (i != num_steps)
				{
					double alpha = (num_steps - i) * step;
					list.Add(new ColorSwatch((int)alpha, (int)color.R, (int)color.G, (int)color.B));
				}
				else
				{
					// The last shade is set to exactly 0 instead of being derived from step.
					list.Add(new ColorSwatch(0, color));
				}
			}
			return list;
		}

		public override string ToString()
		{
			// Fills a resource format string with the channels in alpha, red, green, blue order.
			return string.Format(Resources2.StringTable.GetString(39590), this.Alpha, this.Red, this.Green2, this.Blue2);
		}

		private bool IsInRange(int mod)
		{
			return mod >= 0 && mod <= 255;
		}

		public void Refresh()
		{
			// Rebuilds the color, the pen and the brush together so all three match the channels
			// after an adjustment.
			this.color = System.Drawing.Color.FromArgb(this.Alpha, this.Red, this.Green2, this.Blue2);
			this.pen = new System.Drawing.Pen(this.color);
			// The brush comes from the new pen rather than being created on its own.
			this.brush = this.pen.Brush;
		}

		public bool TryAdjustAlpha(int mod)
		{
			bool result;
			// The sum is checked before assigning, so a rejected change leaves the swatch
			// untouched; Alpha 250 with mod 10 gives 260 and returns false.
			if (this.IsInRange(mod + this.Alpha))
			{
				this.Alpha += mod;
				this.Refresh();
				result = true;
			}
			else
			{
				result = false;
			}
			return result;
		}

		public bool TryAdjustRed(int mod)
		{
			bool result;
			if (this.IsInRange(mod + this.Red))
			{
				this.Red += mod;
				this.Refresh();
				result = true;
			}
			else
			{
				result = false;
			}
			return result;
		}

		public bool TryAdjustGreen(int mod)
		{
			bool result;
			if (this.IsInRange(mod + this.Green2))
			{
				this.Green2 += mod;
				this.Refresh();
				result = true;
			}
			else
			{
				result = false;
			}
			return result;
		}

		public bool TryAdjustBlue(int mod)
		{
			bool result;
			if (this.IsInRange(mod + this.Blue2))
			{
				this.Blue2 += mod;
				this.Refresh();
				result = true;
			}
			else
			{
				result = false;
			}
			return result;
		}

		public bool TryOffsetBlue(int mod)
		{
			if (!this.IsInRange(mod + this.Blue2))
			{
				return false;
			}
			this.Blue2 += mod;
			this.Refresh();
			return true;
		}

		[SpecialName]
		public System.Drawing.Pen Pen()
		{
			return this.EnsurePen();
		}

		public System.Drawing.Pen EnsurePen()
		{
			// The pen is built once and reused; writing channel fields directly does not rebuild
			// it, only Refresh does.
			bool noPen = this.pen == null;
			if (noPen)
			{
				this.pen = new System.Drawing.Pen(this.ComputeColor());
			}
			return this.pen;
		}

		[SpecialName]
		public System.Drawing.Brush Brush()
		{
			return this.EnsureBrush();
		}

		public System.Drawing.Brush EnsureBrush()
		{
			bool noBrush = this.brush == null;
			if (noBrush)
			{
				this.brush = new System.Drawing.SolidBrush(this.ComputeColor());
			}
			return this.brush;
		}

		[SpecialName]
		public System.Drawing.Color Color()
		{
			return this.ComputeColor();
		}

		public System.Drawing.Color ComputeColor()
		{
			// Only Alpha above 255 is clamped, and the clamp is written back to the field; other
			// out-of-range values go to FromArgb as they are, which throws ArgumentException for
			// them.
			bool overMax = this.Alpha > 255;
			if (overMax)
			{
				this.Alpha = 255;
			}
			this.color = System.Drawing.Color.FromArgb(this.Alpha, this.Red, this.Green2, this.Blue2);
			return this.color;
		}

		public ColorSwatch()
		{
		}

		public ColorSwatch WithAlpha(int a)
		{
			// Copies red, green and blue through Color(), so this swatch's Alpha may be clamped as
			// a side effect.
			return new ColorSwatch(a, this.Color());
		}

		public ColorSwatch(int a, System.Drawing.Color c)
		{
			this.Alpha = a;
			this.Red = c.R;
			this.Green2 = c.G;
			this.Blue2 = c.B;
		}

		public ColorSwatch(int a, int r, int g, int b)
		{
			this.Alpha = a;
			this.Red = r;
			this.Green2 = g;
			this.Blue2 = b;
		}

		/// <summary>
		/// Keeps the source color's own alpha.
		/// </summary>
		public ColorSwatch(System.Drawing.Color c) : this(c.A, c)
		{
		}

		public ColorSwatch(string hex)
		{
			System.Drawing.Color color = System.Drawing.ColorTranslator.FromHtml(hex);
			// Any alpha parsed from the string is ignored; the swatch is always opaque.
			this.Alpha = 255;
			this.Red = color.R;
			this.Green2 = color.G;
			this.Blue2 = color.B;
		}

		public ColorSwatch(int r, int g, int b)
		{
			this.Alpha = 255;
			this.Red = r;
			this.Green2 = g;
			this.Blue2 = b;
		}

		public static ColorSwatch NextPreset()
		{
			// Post-increment returns the current preset and then advances; with five presets the
			// fifth call returns index 4 and resets the shared index to 0.
			ColorSwatch result = ColorSwatch.Presets[ColorSwatch.presetIndex++];
			bool pastLast = ColorSwatch.presetIndex == ColorSwatch.Presets.Length;
			if (pastLast)
			{
				ColorSwatch.presetIndex = 0;
			}
			return result;
		}

		static ColorSwatch()
		{
			ColorSwatch.Black = new ColorSwatch(0, 0, 0);
			ColorSwatch.White = new ColorSwatch(255, 255, 255);
			ColorSwatch.PureRed = new ColorSwatch(255, 0, 0);
			ColorSwatch.Green = new ColorSwatch(0, 255, 0);
			ColorSwatch.Blue = new ColorSwatch(0, 0, 255);
			// These are separate instances from the named statics, so adjusting a preset does not
			// change Black or White.
			ColorSwatch.Presets = new ColorSwatch[]
			{
				new ColorSwatch(0, 0, 0),
				new ColorSwatch(255, 255, 255),
				new ColorSwatch(255, 0, 0),
				new ColorSwatch(0, 255, 0),
				new ColorSwatch(0, 0, 255)
			};
			ColorSwatch.presetIndex = 0;
		}

		public int Alpha;

		public int Red;

		public int Green2;

		public int Blue2;

		private System.Drawing.Color color;

		private System.Drawing.Pen pen;

		private System.Drawing.Brush brush;

		public static ColorSwatch Black;

		public static ColorSwatch White;

		public static ColorSwatch PureRed;

		public static ColorSwatch Green;

		public static ColorSwatch Blue;

		public static ColorSwatch[] Presets;

		private static int presetIndex;
	}
}
