// Stand-in for the AutoCAD .NET API, namespace Autodesk.AutoCAD.Colors (not Autodesk code).
using System;

namespace Autodesk.AutoCAD.Colors
{
    public enum ColorMethod : byte { ByLayer = 192, ByBlock = 193, ByColor = 194, ByAci = 195, ByPen = 196, Foreground = 197, LayerOff = 198, LayerFrozen = 199, None = 200 }

    [Serializable]
    public sealed partial class Color
    {
        Color(ColorMethod method, short index, byte r, byte g, byte b) { ColorMethod = method; ColorIndex = index; Red = r; Green = g; Blue = b; }
        public ColorMethod ColorMethod { get; }
        public short ColorIndex { get; }
        public byte Red { get; }
        public byte Green { get; }
        public byte Blue { get; }
        public bool IsByLayer { get { return ColorMethod == ColorMethod.ByLayer || (ColorMethod == ColorMethod.ByAci && ColorIndex == 256); } }
        public bool IsByBlock { get { return ColorMethod == ColorMethod.ByBlock || (ColorMethod == ColorMethod.ByAci && ColorIndex == 0); } }
        public bool IsByAci { get { return ColorMethod == ColorMethod.ByAci; } }
        public string ColorNameForDisplay { get { return IsByLayer ? "ByLayer" : IsByBlock ? "ByBlock" : ColorMethod == ColorMethod.ByColor ? Red + "," + Green + "," + Blue : ColorIndex.ToString(); } }

        public static Color FromColorIndex(ColorMethod method, short index)
        {
            var c = Aci(index);
            return new Color(method == ColorMethod.ByLayer ? ColorMethod.ByLayer : method == ColorMethod.ByBlock ? ColorMethod.ByBlock : ColorMethod.ByAci,
                method == ColorMethod.ByLayer ? (short)256 : method == ColorMethod.ByBlock ? (short)0 : index, c.R, c.G, c.B);
        }
        public static Color FromRgb(byte r, byte g, byte b) { return new Color(ColorMethod.ByColor, -1, r, g, b); }
        public static Color FromColor(System.Drawing.Color c) { return FromRgb(c.R, c.G, c.B); }

        public object Clone() { return MemberwiseClone(); }
        public System.Drawing.Color ColorValue { get { return System.Drawing.Color.FromArgb(Red, Green, Blue); } }

        /// <summary>The first nine AutoCAD colour indexes; the rest are shades of grey here.</summary>
        static System.Drawing.Color Aci(short i)
        {
            switch (i)
            {
                case 1: return System.Drawing.Color.Red;
                case 2: return System.Drawing.Color.Yellow;
                case 3: return System.Drawing.Color.Lime;
                case 4: return System.Drawing.Color.Cyan;
                case 5: return System.Drawing.Color.Blue;
                case 6: return System.Drawing.Color.Magenta;
                case 7: return System.Drawing.Color.White;
                case 8: return System.Drawing.Color.FromArgb(128, 128, 128);
                case 9: return System.Drawing.Color.FromArgb(192, 192, 192);
                default: int g = Math.Max(0, Math.Min(255, (int)i)); return System.Drawing.Color.FromArgb(g, g, g);
            }
        }
        public override bool Equals(object o) { return o is Color c && c.ColorMethod == ColorMethod && c.ColorIndex == ColorIndex && c.Red == Red && c.Green == Green && c.Blue == Blue; }
        public override int GetHashCode() { return ColorIndex ^ (Red << 16) ^ (Green << 8) ^ Blue; }
        public override string ToString() { return ColorNameForDisplay; }
    }
}
