// Stand-in for the AutoCAD .NET API, namespace Autodesk.AutoCAD.Geometry (not Autodesk code): points,
// vectors, matrices and tolerances with their real math, the members the plug-in calls.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Autodesk.AutoCAD.Geometry
{
    [Serializable]
    public partial struct Tolerance
    {
        public Tolerance(double equalVector, double equalPoint) { EqualVector = equalVector; EqualPoint = equalPoint; }
        public double EqualVector { get; }
        public double EqualPoint { get; }
        public static Tolerance Global { get; set; } = new Tolerance(1e-12, 1e-10);
    }

    static class Fmt
    {
        internal static string N(double v) { return v.ToString("0.##########", CultureInfo.InvariantCulture); }
    }

    [Serializable]
    public partial struct Point2d
    {
        public Point2d(double x, double y) { X = x; Y = y; }
        public Point2d(double[] xy) { X = xy[0]; Y = xy[1]; }
        public double X { get; }
        public double Y { get; }
        public static Point2d Origin { get { return new Point2d(0, 0); } }
        public double GetDistanceTo(Point2d p) { return Math.Sqrt((X - p.X) * (X - p.X) + (Y - p.Y) * (Y - p.Y)); }
        public Vector2d GetVectorTo(Point2d p) { return new Vector2d(p.X - X, p.Y - Y); }
        public Point3d Convert3d() { return new Point3d(X, Y, 0); }
        public bool IsEqualTo(Point2d p) { return IsEqualTo(p, Tolerance.Global); }
        public bool IsEqualTo(Point2d p, Tolerance t) { return GetDistanceTo(p) <= t.EqualPoint; }
        public Point2d Add(Vector2d v) { return new Point2d(X + v.X, Y + v.Y); }
        public Point2d TransformBy(Matrix2d m) { return m.Apply(this); }
        public double[] ToArray() { return new[] { X, Y }; }
        public static Point2d operator +(Point2d p, Vector2d v) { return new Point2d(p.X + v.X, p.Y + v.Y); }
        public static Point2d operator -(Point2d p, Vector2d v) { return new Point2d(p.X - v.X, p.Y - v.Y); }
        public static Vector2d operator -(Point2d a, Point2d b) { return new Vector2d(a.X - b.X, a.Y - b.Y); }
        public static bool operator ==(Point2d a, Point2d b) { return a.IsEqualTo(b); }
        public static bool operator !=(Point2d a, Point2d b) { return !a.IsEqualTo(b); }
        public override bool Equals(object o) { return o is Point2d p && p.X == X && p.Y == Y; }
        public override int GetHashCode() { return X.GetHashCode() ^ (Y.GetHashCode() * 31); }
        public override string ToString() { return "(" + Fmt.N(X) + "," + Fmt.N(Y) + ")"; }
    }

    [Serializable]
    public partial struct Vector2d
    {
        public Vector2d(double x, double y) { X = x; Y = y; }
        public double X { get; }
        public double Y { get; }
        public static Vector2d XAxis { get { return new Vector2d(1, 0); } }
        public static Vector2d YAxis { get { return new Vector2d(0, 1); } }
        public double Length { get { return Math.Sqrt(X * X + Y * Y); } }
        public double Angle { get { double a = Math.Atan2(Y, X); return a < 0 ? a + 2 * Math.PI : a; } }
        public Vector2d GetNormal() { double l = Length; return l == 0 ? this : new Vector2d(X / l, Y / l); }
        public Vector2d GetPerpendicularVector() { return new Vector2d(-Y, X); }
        public double DotProduct(Vector2d v) { return X * v.X + Y * v.Y; }
        public double GetAngleTo(Vector2d v) { double c = DotProduct(v) / (Length * v.Length); return Math.Acos(Math.Max(-1, Math.Min(1, c))); }
        public Vector2d RotateBy(double angle) { double c = Math.Cos(angle), s = Math.Sin(angle); return new Vector2d(X * c - Y * s, X * s + Y * c); }
        public Vector3d Convert3d() { return new Vector3d(X, Y, 0); }
        public static Vector2d operator +(Vector2d a, Vector2d b) { return new Vector2d(a.X + b.X, a.Y + b.Y); }
        public static Vector2d operator -(Vector2d a, Vector2d b) { return new Vector2d(a.X - b.X, a.Y - b.Y); }
        public static Vector2d operator -(Vector2d a) { return new Vector2d(-a.X, -a.Y); }
        public static Vector2d operator *(Vector2d a, double d) { return new Vector2d(a.X * d, a.Y * d); }
        public static Vector2d operator *(double d, Vector2d a) { return new Vector2d(a.X * d, a.Y * d); }
        public static Vector2d operator /(Vector2d a, double d) { return new Vector2d(a.X / d, a.Y / d); }
        public override string ToString() { return "(" + Fmt.N(X) + "," + Fmt.N(Y) + ")"; }
    }

    [Serializable]
    public partial struct Point3d
    {
        public Point3d(double x, double y, double z) { X = x; Y = y; Z = z; }
        public Point3d(double[] xyz) { X = xyz[0]; Y = xyz[1]; Z = xyz.Length > 2 ? xyz[2] : 0; }
        public double X { get; }
        public double Y { get; }
        public double Z { get; }
        public static Point3d Origin { get { return new Point3d(0, 0, 0); } }
        public double this[int i] { get { return i == 0 ? X : i == 1 ? Y : Z; } }
        public double GetDistanceTo(Point3d p) { return Math.Sqrt((X - p.X) * (X - p.X) + (Y - p.Y) * (Y - p.Y) + (Z - p.Z) * (Z - p.Z)); }
        public Vector3d GetVectorTo(Point3d p) { return new Vector3d(p.X - X, p.Y - Y, p.Z - Z); }
        public Vector3d GetAsVector() { return new Vector3d(X, Y, Z); }
        public Point2d Convert2d() { return new Point2d(X, Y); }
        /// <summary>
        /// The plane is ignored in this stub, so this only drops Z; AutoCAD gives the point's
        /// coordinates in the plane's own system.
        /// </summary>
        public Point2d Convert2d(Plane plane) { return new Point2d(X, Y); }
        public bool IsEqualTo(Point3d p) { return IsEqualTo(p, Tolerance.Global); }
        public bool IsEqualTo(Point3d p, Tolerance t) { return GetDistanceTo(p) <= t.EqualPoint; }
        public Point3d Add(Vector3d v) { return this + v; }
        public Point3d Subtract(Vector3d v) { return this - v; }
        public Point3d TransformBy(Matrix3d m) { return m.Apply(this); }
        public Point3d MultiplyBy(double d) { return new Point3d(X * d, Y * d, Z * d); }
        public double[] ToArray() { return new[] { X, Y, Z }; }
        public static Point3d operator +(Point3d p, Vector3d v) { return new Point3d(p.X + v.X, p.Y + v.Y, p.Z + v.Z); }
        public static Point3d operator -(Point3d p, Vector3d v) { return new Point3d(p.X - v.X, p.Y - v.Y, p.Z - v.Z); }
        public static Vector3d operator -(Point3d a, Point3d b) { return new Vector3d(a.X - b.X, a.Y - b.Y, a.Z - b.Z); }
        public static Point3d operator *(Matrix3d m, Point3d p) { return m.Apply(p); }
        public static bool operator ==(Point3d a, Point3d b) { return a.IsEqualTo(b); }
        public static bool operator !=(Point3d a, Point3d b) { return !a.IsEqualTo(b); }
        public override bool Equals(object o) { return o is Point3d p && p.X == X && p.Y == Y && p.Z == Z; }
        public override int GetHashCode() { return X.GetHashCode() ^ (Y.GetHashCode() * 31) ^ (Z.GetHashCode() * 17); }
        public override string ToString() { return "(" + Fmt.N(X) + "," + Fmt.N(Y) + "," + Fmt.N(Z) + ")"; }
    }

    [Serializable]
    public partial struct Vector3d
    {
        public Vector3d(double x, double y, double z) { X = x; Y = y; Z = z; }
        public double X { get; }
        public double Y { get; }
        public double Z { get; }
        public static Vector3d XAxis { get { return new Vector3d(1, 0, 0); } }
        public static Vector3d YAxis { get { return new Vector3d(0, 1, 0); } }
        public static Vector3d ZAxis { get { return new Vector3d(0, 0, 1); } }
        public double Length { get { return Math.Sqrt(X * X + Y * Y + Z * Z); } }
        public Vector3d GetNormal() { double l = Length; return l == 0 ? this : this / l; }
        public double DotProduct(Vector3d v) { return X * v.X + Y * v.Y + Z * v.Z; }
        public Vector3d CrossProduct(Vector3d v) { return new Vector3d(Y * v.Z - Z * v.Y, Z * v.X - X * v.Z, X * v.Y - Y * v.X); }
        public double GetAngleTo(Vector3d v) { double c = DotProduct(v) / (Length * v.Length); return Math.Acos(Math.Max(-1, Math.Min(1, c))); }
        /// <summary>Angle from this vector to v, counter-clockwise seen from reference (0..2π).</summary>
        public double GetAngleTo(Vector3d v, Vector3d reference)
        {
            double a = GetAngleTo(v);
            return CrossProduct(v).DotProduct(reference) < 0 ? 2 * Math.PI - a : a;
        }
        public Vector3d GetPerpendicularVector() { return Math.Abs(Z) < 1e-12 ? new Vector3d(-Y, X, 0) : CrossProduct(XAxis); }
        public Vector3d RotateBy(double angle, Vector3d axis) { return Matrix3d.Rotation(angle, axis, Point3d.Origin).Apply(this); }
        public Vector3d TransformBy(Matrix3d m) { return m.Apply(this); }
        public Vector3d MultiplyBy(double d) { return this * d; }
        public Vector2d Convert2d() { return new Vector2d(X, Y); }
        public bool IsParallelTo(Vector3d v) { return CrossProduct(v).Length <= Tolerance.Global.EqualVector * Length * v.Length + 1e-12; }
        public bool IsPerpendicularTo(Vector3d v) { return Math.Abs(DotProduct(v)) <= 1e-12 * Length * v.Length; }
        public bool IsZeroLength() { return Length <= Tolerance.Global.EqualVector; }
        public bool IsEqualTo(Vector3d v) { return (this - v).Length <= Tolerance.Global.EqualVector; }
        public double[] ToArray() { return new[] { X, Y, Z }; }
        public static Vector3d operator +(Vector3d a, Vector3d b) { return new Vector3d(a.X + b.X, a.Y + b.Y, a.Z + b.Z); }
        public static Vector3d operator -(Vector3d a, Vector3d b) { return new Vector3d(a.X - b.X, a.Y - b.Y, a.Z - b.Z); }
        public static Vector3d operator -(Vector3d a) { return new Vector3d(-a.X, -a.Y, -a.Z); }
        public static Vector3d operator *(Vector3d a, double d) { return new Vector3d(a.X * d, a.Y * d, a.Z * d); }
        public static Vector3d operator *(double d, Vector3d a) { return a * d; }
        public static Vector3d operator /(Vector3d a, double d) { return new Vector3d(a.X / d, a.Y / d, a.Z / d); }
        public override string ToString() { return "(" + Fmt.N(X) + "," + Fmt.N(Y) + "," + Fmt.N(Z) + ")"; }
    }

    /// <summary>A 4x4 affine transform (row-major).</summary>
    [Serializable]
    public partial struct Matrix3d
    {
        readonly double[] m;
        public Matrix3d(double[] data) { m = (double[])data.Clone(); }
        double[] M { get { return m ?? new double[] { 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1 }; } }
        public static Matrix3d Identity { get { return new Matrix3d(new double[] { 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1 }); } }
        public double this[int row, int col] { get { return M[row * 4 + col]; } }
        public static Matrix3d Displacement(Vector3d v) { return new Matrix3d(new double[] { 1, 0, 0, v.X, 0, 1, 0, v.Y, 0, 0, 1, v.Z, 0, 0, 0, 1 }); }
        public static Matrix3d Scaling(double s, Point3d c)
        {
            return new Matrix3d(new double[] { s, 0, 0, c.X * (1 - s), 0, s, 0, c.Y * (1 - s), 0, 0, s, c.Z * (1 - s), 0, 0, 0, 1 });
        }
        public static Matrix3d Rotation(double angle, Vector3d axis, Point3d center)
        {
            var u = axis.GetNormal();
            double c = Math.Cos(angle), s = Math.Sin(angle), t = 1 - c;
            double x = u.X, y = u.Y, z = u.Z;
            var r = new double[] {
                t*x*x + c,   t*x*y - s*z, t*x*z + s*y, 0,
                t*x*y + s*z, t*y*y + c,   t*y*z - s*x, 0,
                t*x*z - s*y, t*y*z + s*x, t*z*z + c,   0,
                0, 0, 0, 1 };
            return Displacement(center.GetAsVector()) * new Matrix3d(r) * Displacement(-center.GetAsVector());
        }
        public static Matrix3d Mirroring(Line3d line)
        {
            var d = (line.EndPoint - line.StartPoint).GetNormal();
            double a = Math.Atan2(d.Y, d.X);
            double c = Math.Cos(2 * a), s = Math.Sin(2 * a);
            var p = line.StartPoint.GetAsVector();
            return Displacement(p) * new Matrix3d(new double[] { c, s, 0, 0, s, -c, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1 }) * Displacement(-p);
        }
        public static Matrix3d operator *(Matrix3d a, Matrix3d b)
        {
            var r = new double[16];
            for (int i = 0; i < 4; i++)
                for (int j = 0; j < 4; j++)
                    for (int k = 0; k < 4; k++) r[i * 4 + j] += a[i, k] * b[k, j];
            return new Matrix3d(r);
        }
        public Matrix3d PreMultiplyBy(Matrix3d left) { return left * this; }
        public Matrix3d PostMultiplyBy(Matrix3d right) { return this * right; }
        public Matrix3d Inverse()
        {
            // Gauss-Jordan on the 4x4.
            var a = (double[])M.Clone();
            var inv = Identity.M;
            for (int c = 0; c < 4; c++)
            {
                int piv = c;
                for (int r = c + 1; r < 4; r++) if (Math.Abs(a[r * 4 + c]) > Math.Abs(a[piv * 4 + c])) piv = r;
                for (int k = 0; k < 4; k++) { double t = a[c * 4 + k]; a[c * 4 + k] = a[piv * 4 + k]; a[piv * 4 + k] = t; t = inv[c * 4 + k]; inv[c * 4 + k] = inv[piv * 4 + k]; inv[piv * 4 + k] = t; }
                double d = a[c * 4 + c];
                for (int k = 0; k < 4; k++) { a[c * 4 + k] /= d; inv[c * 4 + k] /= d; }
                for (int r = 0; r < 4; r++)
                    if (r != c)
                    {
                        double f = a[r * 4 + c];
                        for (int k = 0; k < 4; k++) { a[r * 4 + k] -= f * a[c * 4 + k]; inv[r * 4 + k] -= f * inv[c * 4 + k]; }
                    }
            }
            return new Matrix3d(inv);
        }
        public double[] ToArray() { return (double[])M.Clone(); }
        internal Point3d Apply(Point3d p)
        {
            var a = M;
            return new Point3d(a[0] * p.X + a[1] * p.Y + a[2] * p.Z + a[3], a[4] * p.X + a[5] * p.Y + a[6] * p.Z + a[7], a[8] * p.X + a[9] * p.Y + a[10] * p.Z + a[11]);
        }
        internal Vector3d Apply(Vector3d v)
        {
            var a = M;
            return new Vector3d(a[0] * v.X + a[1] * v.Y + a[2] * v.Z, a[4] * v.X + a[5] * v.Y + a[6] * v.Z, a[8] * v.X + a[9] * v.Y + a[10] * v.Z);
        }
        /// <summary>True when the transform turns the plan over (a mirror), so arcs change direction.</summary>
        internal bool IsMirror { get { return Apply(Vector3d.XAxis).CrossProduct(Apply(Vector3d.YAxis)).Z < 0; } }
        /// <summary>Uniform scale factor of the transform (length of the transformed X axis).</summary>
        internal double Scale { get { return Apply(Vector3d.XAxis).Length; } }
    }

    [Serializable]
    public partial struct Matrix2d
    {
        readonly double a, b, c, d, tx, ty;
        Matrix2d(double a, double b, double c, double d, double tx, double ty) { this.a = a; this.b = b; this.c = c; this.d = d; this.tx = tx; this.ty = ty; }
        public static Matrix2d Identity { get { return new Matrix2d(1, 0, 0, 1, 0, 0); } }
        public static Matrix2d Displacement(Vector2d v) { return new Matrix2d(1, 0, 0, 1, v.X, v.Y); }
        public static Matrix2d Rotation(double angle, Point2d center)
        {
            double cs = Math.Cos(angle), sn = Math.Sin(angle);
            return new Matrix2d(cs, -sn, sn, cs, center.X - cs * center.X + sn * center.Y, center.Y - sn * center.X - cs * center.Y);
        }
        public static Matrix2d Scaling(double s, Point2d center) { return new Matrix2d(s, 0, 0, s, center.X * (1 - s), center.Y * (1 - s)); }
        internal Point2d Apply(Point2d p) { return new Point2d(a * p.X + b * p.Y + tx, c * p.X + d * p.Y + ty); }
    }

    public partial class Point3dCollection : List<Point3d>
    {
        public Point3dCollection() { }
        public Point3dCollection(Point3d[] points) : base(points) { }
        public new void Add(Point3d p) { base.Add(p); }
    }

    public partial class Point2dCollection : List<Point2d>
    {
        public Point2dCollection() { }
        public Point2dCollection(Point2d[] points) : base(points) { }
    }

    public partial class DoubleCollection : List<double>
    {
        public DoubleCollection() { }
        public DoubleCollection(double[] values) : base(values) { }
    }

    public partial class IntegerCollection : List<int> { }

    [Serializable]
    public partial struct CoordinateSystem3d
    {
        public CoordinateSystem3d(Point3d origin, Vector3d xAxis, Vector3d yAxis) { Origin = origin; Xaxis = xAxis; Yaxis = yAxis; }
        public Point3d Origin { get; }
        public Vector3d Xaxis { get; }
        public Vector3d Yaxis { get; }
        public Vector3d Zaxis { get { return Xaxis.CrossProduct(Yaxis).GetNormal(); } }
    }

    public partial class Plane
    {
        public Plane() : this(Point3d.Origin, Vector3d.ZAxis) { }
        public Plane(Point3d origin, Vector3d normal) { PointOnPlane = origin; Normal = normal; }
        public Point3d PointOnPlane { get; }
        public Vector3d Normal { get; }
    }

    public partial class Entity3d { }

    public partial class Line3d : Entity3d
    {
        public Line3d(Point3d start, Point3d end) { StartPoint = start; EndPoint = end; }
        public Point3d StartPoint { get; }
        public Point3d EndPoint { get; }
    }

    public partial class LineSegment3d : Line3d
    {
        public LineSegment3d(Point3d start, Point3d end) : base(start, end) { }
        public double Length { get { return StartPoint.GetDistanceTo(EndPoint); } }
        public Point3d MidPoint { get { return new Point3d((StartPoint.X + EndPoint.X) / 2, (StartPoint.Y + EndPoint.Y) / 2, (StartPoint.Z + EndPoint.Z) / 2); } }
    }

    public partial class LineSegment2d : Entity3d
    {
        public LineSegment2d(Point2d start, Point2d end) { StartPoint = start; EndPoint = end; }
        public Point2d StartPoint { get; }
        public Point2d EndPoint { get; }
        public double Length { get { return StartPoint.GetDistanceTo(EndPoint); } }
        public Point2d MidPoint { get { return new Point2d((StartPoint.X + EndPoint.X) / 2, (StartPoint.Y + EndPoint.Y) / 2); } }
    }
}
