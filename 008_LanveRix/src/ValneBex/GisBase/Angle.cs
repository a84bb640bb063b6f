using System;

namespace ValneBex.GisBase
{
    /// <summary>
    /// 角度：弧度保存，可按度（-180~180）或 0~360 度读取
    /// </summary>
    [Serializable]
    public struct Angle
    {
        readonly double radians;
        Angle(double radians) { this.radians = radians; }

        public static readonly Angle NaN = new Angle(double.NaN);
        /// <summary>
        /// Converting this to degrees overflows to infinity, so Degrees360 and ToString give NaN.
        /// </summary>
        public static readonly Angle MaxValue = new Angle(double.MaxValue);

        public static Angle FromRadians(double radians) { return new Angle(radians); }
        public static Angle FromDegrees(double degrees) { return new Angle(degrees * Math.PI / 180.0); }
        /// <summary>
        /// 0~360 度的角度
        /// </summary>
        public static Angle FromDegrees360(double degrees) { return FromDegrees(degrees); }

        public double Radians { get { return radians; } }
        public double Degrees { get { return radians * 180.0 / Math.PI; } }
        /// <summary>
        /// 换算到 0~360 度
        /// </summary>
        public double Degrees360
        {
            get
            {
                // % keeps the sign of the left side, so -90 stays -90 here and then becomes 270.
                double d = Degrees % 360.0;
                if (d < 0) d += 360.0;
                return d;
            }
        }

        public static Angle operator +(Angle a, Angle b) { return new Angle(a.radians + b.radians); }
        public static Angle operator -(Angle a, Angle b) { return new Angle(a.radians - b.radians); }
        /// <summary>
        /// Prints 0~360 degrees in the current culture, not radians.
        /// </summary>
        public override string ToString() { return Degrees360.ToString(); }
    }
}
