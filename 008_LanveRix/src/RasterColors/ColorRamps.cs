/*
 * Builds 256-entry color ramps, finds the ramp entry for a value, computes a hillshade intensity
 * for each cell of a row-major float grid, and turns shades or elevations into System.Drawing
 * colors. Both ramp builders give entry i the upper bound a + i*(b-a)/256, so bounds ascend when b
 * > a, which is the order the binary search in GetColor relies on. ComputeHillshade reads cells
 * through getValueAt, which turns NaN into 0, and treats any zero in a 3x3 window as missing data.
 * GrayColor and GetElevationColor (through interpolate) map single values to opaque colors.
 */
namespace RasterColors
{
    using System;

    internal partial class ColorRamps
    {
        /// <summary>
        /// Entry i is opaque gray (i,i,i) with Max a + i*step. For a=0, b=256 the step is 1, so
        /// entry 10 is gray 10 with Max 10, and the last Max is 255, one step below b.
        /// </summary>
        public static LanveRix.Raster.ModelColor[] CreateGrayRamp(float a, float b)
        {
            LanveRix.Raster.ModelColor[] colors = new LanveRix.Raster.ModelColor[256];
            float step = (b - a) / (float)colors.Length;
            for (int i = 0; i < colors.Length; i++)
            {
                colors[i] = new LanveRix.Raster.ModelColor(255, i, i, i, a + i * step);
            }

            return colors;
        }

        /// <summary>
        /// Three bands of 85 entries: 0-84 fade red out of magenta (i=0 is (255,0,255), i=84 keeps
        /// R=3), 85-169 fade blue into green, and 170-255 fade green into red, ending at pure red
        /// for i=255. Max values follow the same a + i*step rule as the gray ramp.
        /// </summary>
        public static LanveRix.Raster.ModelColor[] CreateRainbowRamp(float a, float b)
        {
            LanveRix.Raster.ModelColor[] colors = new LanveRix.Raster.ModelColor[256];
            float step = (b - a) / (float)colors.Length;
            for (int i = 0; i < colors.Length; i++)
            {
                colors[i].A = 255;
                colors[i].Max = a + (float)i * step;
                if (i < 85)
                {
                    int r = (int)(255f * (float)(85 - i) / 85f);
                    colors[i].B = 255;
                    colors[i].G = 0;
                    colors[i].R = r;
                }
                else if (i < 170)
                {
                    int g = i - 85;
                    int rising = (int)(255f * (float)g / 85f);
                    int falling = (int)(255f * (float)(85 - g) / 85f);
                    colors[i].R = 0;
                    colors[i].G = rising;
                    colors[i].B = falling;
                }
                else
                {
                    int k = i - 170;
                    int rising = (int)(255f * (float)k / 85f);
                    int falling = (int)(255f * (float)(85 - k) / 85f);
                    colors[i].R = rising;
                    colors[i].G = falling;
                    colors[i].B = 0;
                }
            }

            return colors;
        }

        /// <summary>
        /// Binary search for the entry whose half-open interval (Max[mid-1], Max[mid]] holds value,
        /// so a value equal to Max[k] gets entry k. With the a=0, b=256 gray ramp, value 10.5 lies
        /// in (10, 11] and returns gray 11. An empty array skips the loop and then throws
        /// IndexOutOfRangeException when it reads index -1.
        /// </summary>
        public static System.Drawing.Color GetColor(LanveRix.Raster.ModelColor[] modelColors, double value)
        {
            int l = 0;
            int r = modelColors.Length - 1;
            int mid = 0;
            while (l <= r)
            {
                mid = l + (r - l) / 2;
                // mid reaches 0 only after the search has moved to the start. Entry 0 is returned
                // if Max[0] <= value, otherwise entry 1.
                if (mid == 0)
                {
                    if (modelColors[mid].Max <= value)
                    {
                        return ToColor(modelColors[0].A, modelColors[0].R, modelColors[0].G, modelColors[0].B);
                    }

                    return ToColor(modelColors[1].A, modelColors[1].R, modelColors[1].G, modelColors[1].B);
                }

                if (value > modelColors[mid - 1].Max && value <= modelColors[mid].Max)
                {
                    return System.Drawing.Color.FromArgb(modelColors[mid].A, modelColors[mid].R, modelColors[mid].G, modelColors[mid].B);
                }

                // Values at or below the lower bound search left, and values above Max[mid] search
                // right.
                if (value <= modelColors[mid - 1].Max)
                {
                    r = mid - 1;
                }
                else
                {
                    l = mid + 1;
                }
            }

            // After the loop ends, values at or above the last bound get the last entry and all
            // others get entry 0.
            if (value >= modelColors[modelColors.Length - 1].Max)
            {
                int last = modelColors.Length - 1;
                return System.Drawing.Color.FromArgb(modelColors[last].A, modelColors[last].R, modelColors[last].G, modelColors[last].B);
            }

            return ToColor(modelColors[0].A, modelColors[0].R, modelColors[0].G, modelColors[0].B);
        }

        /// <summary>
        /// Returns an array the same length as the input with one shade per cell. The input must
        /// hold at least width*height values in row-major order.
        /// </summary>
        public static float[] ComputeHillshade(float[] array, int width, int height)
        {
            float[] datas = new float[array.Length];
            int[,] filter = new int[,] { { -1, -2, -1 }, { 0, 0, 0 }, { 1, 2, 1 } };
            for (int y = 0; y < height; y++)
            {
                // Neighbours past the grid edge are clamped to the edge cell, so border windows
                // repeat the edge row or column, and a grid one cell wide still works.
                int top = y - 1 < 0 ? 0 : y - 1;
                int bottom = y + 1 < height ? y + 1 : y;
                for (int x = 0; x < width; x++)
                {
                    int left = x - 1 < 0 ? 0 : x - 1;
                    int right = x + 1 < width ? x + 1 : x;

                    // matrix is indexed [column offset, row offset]: the first index runs left to
                    // right and the second runs top to bottom.
                    float[,] matrix = new float[3, 3];
                    matrix[1, 0] = getValueAt(array, x, top, width);
                    matrix[1, 2] = GetCellValue(array, x, bottom, width);
                    matrix[0, 1] = GetCellValue(array, left, y, width);
                    matrix[2, 1] = GetCellValue(array, right, y, width);
                    matrix[1, 1] = getValueAt(array, x, y, width);
                    matrix[0, 0] = getValueAt(array, left, top, width);
                    matrix[2, 2] = getValueAt(array, right, bottom, width);
                    matrix[2, 0] = getValueAt(array, right, top, width);
                    matrix[0, 2] = GetCellValue(array, left, bottom, width);

                    float gradientX = 0f;
                    float gradientY = 0f;
                    bool hasData = true;
                    // filter[col,row] weights the right column +1,+2,+1 against the left column,
                    // so gradientX is a Sobel x-gradient. The transposed filter[row,col] makes
                    // gradientY bottom row minus top row.
                    for (int row = 0; row < 3; row++)
                    {
                        for (int col = 0; col < 3; col++)
                        {
                            // A zero from any of the nine cells, including a NaN turned into 0,
                            // makes the whole window count as no data, and the cell's shade stays
                            // 0.
                            if (matrix[col, row] == 0f)
                            {
                                hasData = false;
                            }

                            gradientX += matrix[col, row] * filter[col, row];
                            gradientY += matrix[col, row] * filter[row, col];
                        }
                    }

                    float result = 0f;
                    if (hasData)
                    {
                        float scale = 40f;
                        gradientX /= scale;
                        gradientY /= scale;
                        float azimuth = 45f;
                        float altitude = 50f;
                        float radToDeg = 57.295826f;
                        float degToRad = 0.01745328f;
                        // slope is 90 degrees minus the steepness angle, so flat ground gives 90.
                        float slope = (float)(90d - Math.Atan(Math.Sqrt((double)(gradientX * gradientX + gradientY * gradientY))) * radToDeg);
                        float aspect = (float)Math.Atan2((double)gradientX, (double)gradientY);
                        // Shade is sin(altitude)*sin(slope) + cos(altitude)*cos(slope)*cos(light
                        // direction - aspect). For flat ground both gradients are 0 and slope is
                        // 90, so the result is sin(50°) ≈ 0.766. Steep faces turned away from the
                        // light can give negative values.
                        result = (float)(Sine(altitude * degToRad) * Math.Sin((double)(slope * degToRad)) + Math.Cos((double)(altitude * degToRad)) * Math.Cos((double)(slope * degToRad)) * Math.Cos((azimuth - 90d) * degToRad - aspect));
                    }

                    datas[IndexOf(x, y, width)] = result;
                }
            }

            return datas;
        }

        /// <summary>
        /// Positive values scale by 254, so 0.766 gives gray 194. Zero, negative and NaN values
        /// become gray 1. Values above about 1.004 exceed 255, and FromArgb throws
        /// ArgumentException.
        /// </summary>
        public static System.Drawing.Color GrayColor(float value)
        {
            if (value > 0f)
            {
                value = 254f * value;
            }
            else
            {
                value = 1f;
            }

            return ToColor((int)value, (int)value, (int)value);
        }

        /// <summary>
        /// Normalizes value into [mina, maxa], colors it with interpolate, and then darkens each
        /// channel by alpha, which is clamped to [0.01, 1]. alpha does not set the alpha channel,
        /// so the result is always opaque. With the default range, value 0 normalizes to about
        /// 0.553, which interpolate colors (0,255,53), and alpha 0.5 turns that into (0,127,26).
        /// </summary>
        public static System.Drawing.Color GetElevationColor(float alpha, float value, float maxa, float mina)
        {
            float c = maxa;
            float minv = mina;
            float mul = c - minv;
            System.Drawing.Color color = interpolate((value - minv) / mul);
            if (alpha <= 0f)
            {
                alpha = 0.01f;
            }

            if (alpha > 1f)
            {
                alpha = 1f;
            }

            float red = 0f;
            float green = 0f;
            float blue = 0f;
            if (color.R != 0)
            {
                red = color.R * alpha;
            }

            if (color.G != 0)
            {
                green = color.G * alpha;
            }

            if (color.B != 0)
            {
                blue = color.B * alpha;
            }

            return System.Drawing.Color.FromArgb((int)red, (int)green, (int)blue);
        }

        /// <summary>
        /// Fixes the range at -11000 to 8900.
        /// </summary>
        public static System.Drawing.Color GetDefaultElevationColor(float alpha, float value)
        {
            return GetElevationColor(alpha, value, 8900f, -11000f);
        }

        /// <summary>
        /// Clamps value to [0.01, 1] and blends across four quarter bands: red to yellow, yellow to
        /// green, green to cyan, cyan to blue. For example, 0.01 gives (255,10,0) and 1 gives
        /// (0,0,255).
        /// </summary>
        public static System.Drawing.Color interpolate(float value)
        {
            if (value <= 0f)
            {
                value = 0.01f;
            }

            if (value > 1f)
            {
                value = 1f;
            }

            float quarter = 0.25f;
            if (value < quarter)
            {
                float t = value / quarter;
                float h = 255f * t;
                return System.Drawing.Color.FromArgb(255, (int)h, 0);
            }

            if (value < quarter * 2f)
            {
                float h1 = (quarter - (value - quarter)) / quarter;
                return System.Drawing.Color.FromArgb((int)(255f * h1), 255, 0);
            }

            if (value < quarter * 3f)
            {
                float t = (value - quarter * 2f) / quarter;
                float g = 255f * t;
                return System.Drawing.Color.FromArgb(0, 255, (int)g);
            }

            float t2 = (quarter - (value - quarter * 3f)) / quarter;
            float b = 255f * t2;
            return System.Drawing.Color.FromArgb(0, (int)b, 255);
        }

        /// <summary>
        /// Row-major offset, so with width 4 the cell (1,2) is at 9.
        /// </summary>
        public static int index(int x, int y, int width)
        {
            return y * width + x;
        }

        /// <summary>
        /// Treats NaN as 0, so in hillshading NaN cells count as missing data just like real zeros.
        /// </summary>
        public static float getValueAt(float[] datas, int x, int y, int width)
        {
            int i = index(x, y, width);
            if (float.IsNaN(datas[i]))
            {
                return 0f;
            }

            return datas[i];
        }

        internal static System.Drawing.Color ToColor(int alpha, int red, int green, int blue) { return System.Drawing.Color.FromArgb(alpha, red, green, blue); }

        /// <summary>
        /// Casts datas to float[], and any other type throws InvalidCastException.
        /// </summary>
        internal static float GetCellValue(System.Object datas, int x, int y, int width) { return getValueAt((float[])datas, x, y, width); }

        internal static double Sine(double angle) { return Math.Sin(angle); }

        internal static int IndexOf(int x, int y, int width) { return index(x, y, width); }

        /// <summary>
        /// This overload leaves out alpha, so FromArgb returns a fully opaque color.
        /// </summary>
        internal static System.Drawing.Color ToColor(int red, int green, int blue) { return System.Drawing.Color.FromArgb(red, green, blue); }

        internal static bool IsNaN(float value) { return float.IsNaN(value); }
    }
}
