// Stand-in for the AutoCAD .NET API, namespace Autodesk.AutoCAD.DatabaseServices (not Autodesk code):
// the drawing entities with their real geometry (lengths, areas, points at parameter, transforms).
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Colors;

namespace Autodesk.AutoCAD.DatabaseServices
{
    [Serializable]
    public partial struct Extents3d
    {
        public Extents3d(Point3d min, Point3d max) { MinPoint = min; MaxPoint = max; }
        public Point3d MinPoint { get; private set; }
        public Point3d MaxPoint { get; private set; }
        public void AddPoint(Point3d p)
        {
            MinPoint = new Point3d(Math.Min(MinPoint.X, p.X), Math.Min(MinPoint.Y, p.Y), Math.Min(MinPoint.Z, p.Z));
            MaxPoint = new Point3d(Math.Max(MaxPoint.X, p.X), Math.Max(MaxPoint.Y, p.Y), Math.Max(MaxPoint.Z, p.Z));
        }
        public void AddExtents(Extents3d e) { AddPoint(e.MinPoint); AddPoint(e.MaxPoint); }
        public void TransformBy(Matrix3d m) { var a = MinPoint.TransformBy(m); var b = MaxPoint.TransformBy(m); MinPoint = a; MaxPoint = a; AddPoint(b); }
        internal static Extents3d Of(IEnumerable<Point3d> pts)
        {
            var l = pts.ToList();
            if (l.Count == 0) throw new Runtime.Exception(ErrorStatus.InvalidInput, "eInvalidExtents");
            var e = new Extents3d(l[0], l[0]);
            foreach (var p in l) e.AddPoint(p);
            return e;
        }
        public override string ToString() { return "(" + MinPoint + "," + MaxPoint + ")"; }
    }

    [Serializable]
    public abstract partial class Entity : DBObject
    {
        // The layer record itself, as in AutoCAD: a renamed layer keeps its entities; a name is looked up in the
        // entity's database (the working one until it has one), and an unknown name is refused with eKeyNotFound.
        ObjectId layer;
        public string Layer
        {
            get { return layer.IsNull ? null : ((LayerTableRecord)layer.obj).Name; }
            set { layer = ((LayerTable)(db ?? HostApplicationServices.WorkingDatabase).LayerTableId.obj)[value]; }
        }
        public ObjectId LayerId { get { return layer; } set { layer = value; } }
        public Color Color { get; set; } = Color.FromColorIndex(ColorMethod.ByLayer, 256);
        public int ColorIndex { get { return Color.ColorIndex; } set { Color = Color.FromColorIndex(ColorMethod.ByAci, (short)value); } }
        public string Linetype { get; set; } = "ByLayer";
        public ObjectId LinetypeId { get; set; }
        public double LinetypeScale { get; set; } = 1;
        public LineWeight LineWeight { get; set; } = LineWeight.ByLayer;
        public bool Visible { get; set; } = true;
        public Transparency Transparency { get; set; }
        public string PlotStyleName { get; set; } = "ByLayer";
        public ObjectId BlockId { get { return OwnerId; } }
        public string BlockName { get { return (OwnerId.obj as BlockTableRecord)?.Name; } }
        public bool Highlighted { get; private set; }
        public void Highlight() { Highlighted = true; }
        public void Unhighlight() { Highlighted = false; }
        public void SetDatabaseDefaults() { if (db != null) layer = db.Clayer; }
        public void SetDatabaseDefaults(Database d) { layer = d.Clayer; }
        public void SetPropertiesFrom(Entity e) { layer = e.layer; Color = e.Color; Linetype = e.Linetype; LinetypeScale = e.LinetypeScale; LineWeight = e.LineWeight; }
        public abstract Extents3d GeometricExtents { get; }
        public abstract void TransformBy(Matrix3d m);
        public Entity GetTransformedCopy(Matrix3d m) { var c = (Entity)Clone(); c.TransformBy(m); return c; }
        public virtual void Explode(DBObjectCollection result) { throw new Runtime.Exception(ErrorStatus.NotApplicable, "eNotApplicable"); }
        public virtual void GetGripPoints(Point3dCollection grips, IntegerCollection snapModes, IntegerCollection geometryIds) { }
        /// <summary>Intersections with another curve, each segment taken as a straight line (arcs by their chords).</summary>
        public void IntersectWith(Entity other, Intersect type, Point3dCollection points, IntPtr thisGsMarker, IntPtr otherGsMarker)
        {
            var a = this as Curve; var b = other as Curve;
            if (a == null || b == null) return;
            foreach (var s in a.Segments()) foreach (var t in b.Segments())
                {
                    Point3d p;
                    if (Curve.SegmentIntersection(s.Item1, s.Item2, t.Item1, t.Item2, type, out p) && !points.Any(q => q.IsEqualTo(p))) points.Add(p);
                }
        }
        public void IntersectWith(Entity other, Intersect type, Point3dCollection points, long thisGsMarker, long otherGsMarker) { IntersectWith(other, type, points, IntPtr.Zero, IntPtr.Zero); }
        /// <summary>
        /// The plane is ignored in this stub and the curves are intersected as they lie, unlike
        /// AutoCAD, which projects both onto the plane first.
        /// </summary>
        public void IntersectWith(Entity other, Intersect type, Plane plane, Point3dCollection points, IntPtr thisGsMarker, IntPtr otherGsMarker) { IntersectWith(other, type, points, IntPtr.Zero, IntPtr.Zero); }
    }

    public enum Intersect { OnBothOperands = 0, ExtendThis = 1, ExtendArgument = 2, ExtendBoth = 3 }

    public partial class DBObjectCollection : List<DBObject>
    {
        public new void Add(DBObject o) { base.Add(o); }
    }

    [Serializable]
    public abstract partial class Curve : Entity
    {
        public abstract Point3d StartPoint { get; set; }
        public abstract Point3d EndPoint { get; set; }
        public virtual bool Closed { get { return false; } set { } }
        public virtual double StartParam { get { return 0; } }
        public abstract double EndParam { get; }
        public virtual bool IsPeriodic { get { return false; } }
        public virtual double Area { get { return 0; } }
        public abstract Point3d GetPointAtParameter(double param);
        public abstract double GetDistanceAtParameter(double param);
        public abstract double GetParameterAtDistance(double dist);
        public abstract double GetParameterAtPoint(Point3d p);
        public Point3d GetPointAtDist(double dist) { return GetPointAtParameter(GetParameterAtDistance(dist)); }
        public double GetDistAtPoint(Point3d p) { return GetDistanceAtParameter(GetParameterAtPoint(p)); }
        public abstract Point3d GetClosestPointTo(Point3d p, bool extend);
        /// <summary>
        /// The direction is ignored in this stub and the nearest point is returned, unlike AutoCAD,
        /// which projects along the given direction.
        /// </summary>
        public Point3d GetClosestPointTo(Point3d p, Vector3d direction, bool extend) { return GetClosestPointTo(p, extend); }
        public virtual Vector3d GetFirstDerivative(double param)
        {
            double h = Math.Max(1e-7, (EndParam - StartParam) * 1e-7);
            double a = Math.Max(StartParam, param - h), b = Math.Min(EndParam, param + h);
            return (GetPointAtParameter(b) - GetPointAtParameter(a)) / (b - a);
        }
        public Vector3d GetFirstDerivative(Point3d p) { return GetFirstDerivative(GetParameterAtPoint(p)); }
        public virtual void ReverseCurve() { throw new Runtime.Exception(ErrorStatus.NotApplicable); }
        public virtual DBObjectCollection GetSplitCurves(DoubleCollection parameters) { throw new Runtime.Exception(ErrorStatus.NotApplicable); }
        public DBObjectCollection GetSplitCurves(Point3dCollection points) { return GetSplitCurves(new DoubleCollection(points.Select(GetParameterAtPoint).OrderBy(x => x).ToArray())); }
        public virtual Curve GetOffsetCurve(double distance) { throw new Runtime.Exception(ErrorStatus.NotApplicable); }
        public DBObjectCollection GetOffsetCurves(double distance) { return new DBObjectCollection { GetOffsetCurve(distance) }; }

        /// <summary>The curve as straight pieces (arcs by short chords) for intersections.</summary>
        internal virtual IEnumerable<Tuple<Point3d, Point3d>> Segments()
        {
            int n = 64; double s = StartParam, e = EndParam;
            var prev = GetPointAtParameter(s);
            for (int i = 1; i <= n; i++) { var p = GetPointAtParameter(s + (e - s) * i / n); yield return Tuple.Create(prev, p); prev = p; }
        }

        internal static bool SegmentIntersection(Point3d a, Point3d b, Point3d c, Point3d d, Intersect type, out Point3d p)
        {
            p = Point3d.Origin;
            // Only X and Y are used here, so curves that cross in plan but not in height still
            // report a point, unlike AutoCAD, which intersects in 3D.
            double r1 = b.X - a.X, r2 = b.Y - a.Y, s1 = d.X - c.X, s2 = d.Y - c.Y;
            double den = r1 * s2 - r2 * s1;
            if (Math.Abs(den) < 1e-14) return false;
            double t = ((c.X - a.X) * s2 - (c.Y - a.Y) * s1) / den;
            double u = ((c.X - a.X) * r2 - (c.Y - a.Y) * r1) / den;
            const double e = 1e-9;
            bool extThis = type == Intersect.ExtendThis || type == Intersect.ExtendBoth;
            bool extArg = type == Intersect.ExtendArgument || type == Intersect.ExtendBoth;
            if (!extThis && (t < -e || t > 1 + e)) return false;
            if (!extArg && (u < -e || u > 1 + e)) return false;
            p = new Point3d(a.X + t * r1, a.Y + t * r2, a.Z + t * (b.Z - a.Z));
            return true;
        }

        internal static Point3d ClosestOnSegment(Point3d a, Point3d b, Point3d p, bool extend, out double t)
        {
            var ab = b - a; double l2 = ab.DotProduct(ab);
            t = l2 == 0 ? 0 : (p - a).DotProduct(ab) / l2;
            if (!extend) t = Math.Max(0, Math.Min(1, t));
            return a + ab * t;
        }
    }

    [Serializable]
    public partial class Line : Curve
    {
        Point3d s, e;
        public Line() { }
        public Line(Point3d start, Point3d end) { s = start; e = end; }
        public override Point3d StartPoint { get { return s; } set { s = value; } }
        public override Point3d EndPoint { get { return e; } set { e = value; } }
        public double Length { get { return s.GetDistanceTo(e); } }
        public Vector3d Delta { get { return e - s; } }
        public double Angle { get { double a = Math.Atan2(e.Y - s.Y, e.X - s.X); return a < 0 ? a + 2 * Math.PI : a; } }
        public Vector3d Normal { get; set; } = Vector3d.ZAxis;
        public double Thickness { get; set; }
        public override double EndParam { get { return Length; } }
        public override Point3d GetPointAtParameter(double p) { double l = Length; return l == 0 ? s : s + (e - s) * (p / l); }
        public override double GetDistanceAtParameter(double p) { return p; }
        public override double GetParameterAtDistance(double d) { return d; }
        public override double GetParameterAtPoint(Point3d p) { double t; ClosestOnSegment(s, e, p, true, out t); return t * Length; }
        public override Point3d GetClosestPointTo(Point3d p, bool extend) { double t; return ClosestOnSegment(s, e, p, extend, out t); }
        public override Extents3d GeometricExtents { get { return Extents3d.Of(new[] { s, e }); } }
        public override void TransformBy(Matrix3d m) { s = s.TransformBy(m); e = e.TransformBy(m); }
        public override void ReverseCurve() { var t = s; s = e; e = t; }
        internal override IEnumerable<Tuple<Point3d, Point3d>> Segments() { yield return Tuple.Create(s, e); }
        public override DBObjectCollection GetSplitCurves(DoubleCollection ps)
        {
            var r = new DBObjectCollection(); var prev = s;
            foreach (var p in ps.Where(x => x > 0 && x < Length)) { var q = GetPointAtParameter(p); var l = new Line(prev, q); l.SetPropertiesFrom(this); r.Add(l); prev = q; }
            var last = new Line(prev, e); last.SetPropertiesFrom(this); r.Add(last); return r;
        }
        public override Curve GetOffsetCurve(double d)
        {
            var n = new Vector3d(-(e - s).Y, (e - s).X, 0).GetNormal() * -d;
            var l = new Line(s + n, e + n); l.SetPropertiesFrom(this); return l;
        }
    }

    [Serializable]
    public partial class Circle : Curve
    {
        public Circle() { }
        public Circle(Point3d center, Vector3d normal, double radius) { Center = center; Normal = normal; Radius = radius; }
        public Point3d Center { get; set; }
        public Vector3d Normal { get; set; } = Vector3d.ZAxis;
        public double Radius { get; set; }
        public double Diameter { get { return 2 * Radius; } set { Radius = value / 2; } }
        public double Thickness { get; set; }
        public double Circumference { get { return 2 * Math.PI * Radius; } }
        public override bool Closed { get { return true; } set { } }
        public override double Area { get { return Math.PI * Radius * Radius; } }
        public override Point3d StartPoint { get { return GetPointAtParameter(0); } set { } }
        public override Point3d EndPoint { get { return StartPoint; } set { } }
        public override double EndParam { get { return 2 * Math.PI; } }
        /// <summary>
        /// The point is always placed in a plane parallel to XY through Center, so a non-default
        /// Normal has no effect in this stub, unlike AutoCAD, which builds the circle in the plane
        /// of its normal.
        /// </summary>
        public override Point3d GetPointAtParameter(double p) { return new Point3d(Center.X + Radius * Math.Cos(p), Center.Y + Radius * Math.Sin(p), Center.Z); }
        public override double GetDistanceAtParameter(double p) { return p * Radius; }
        public override double GetParameterAtDistance(double d) { return d / Radius; }
        public override double GetParameterAtPoint(Point3d p) { double a = Math.Atan2(p.Y - Center.Y, p.X - Center.X); return a < 0 ? a + 2 * Math.PI : a; }
        public override Point3d GetClosestPointTo(Point3d p, bool extend) { return GetPointAtParameter(GetParameterAtPoint(p)); }
        public override Extents3d GeometricExtents { get { return new Extents3d(new Point3d(Center.X - Radius, Center.Y - Radius, Center.Z), new Point3d(Center.X + Radius, Center.Y + Radius, Center.Z)); } }
        /// <summary>
        /// Normal stays unchanged here, unlike AutoCAD, which rotates it along with the circle.
        /// </summary>
        public override void TransformBy(Matrix3d m) { Radius *= m.Scale; Center = Center.TransformBy(m); }
    }

    [Serializable]
    public partial class Arc : Curve
    {
        public Arc() { }
        public Arc(Point3d center, double radius, double startAngle, double endAngle) { Center = center; Radius = radius; StartAngle = startAngle; EndAngle = endAngle; }
        public Arc(Point3d center, Vector3d normal, double radius, double startAngle, double endAngle) : this(center, radius, startAngle, endAngle) { Normal = normal; }
        public Point3d Center { get; set; }
        public Vector3d Normal { get; set; } = Vector3d.ZAxis;
        public double Radius { get; set; }
        public double StartAngle { get; set; }
        public double EndAngle { get; set; }
        public double TotalAngle { get { double a = EndAngle - StartAngle; while (a <= 0) a += 2 * Math.PI; return a; } }
        public double Length { get { return TotalAngle * Radius; } }
        public override Point3d StartPoint { get { return GetPointAtParameter(StartAngle); } set { } }
        public override Point3d EndPoint { get { return GetPointAtParameter(StartAngle + TotalAngle); } set { } }
        public override double StartParam { get { return StartAngle; } }
        public override double EndParam { get { return StartAngle + TotalAngle; } }
        public override double Area { get { double t = TotalAngle; return Radius * Radius * (t - Math.Sin(t)) / 2; } }
        public override Point3d GetPointAtParameter(double p) { return new Point3d(Center.X + Radius * Math.Cos(p), Center.Y + Radius * Math.Sin(p), Center.Z); }
        public override double GetDistanceAtParameter(double p) { return (p - StartAngle) * Radius; }
        public override double GetParameterAtDistance(double d) { return StartAngle + d / Radius; }
        public override double GetParameterAtPoint(Point3d p)
        {
            double a = Math.Atan2(p.Y - Center.Y, p.X - Center.X);
            while (a < StartAngle) a += 2 * Math.PI;
            return a;
        }
        public override Point3d GetClosestPointTo(Point3d p, bool extend)
        {
            double a = GetParameterAtPoint(p);
            if (a <= EndParam || extend) return GetPointAtParameter(a);
            return p.GetDistanceTo(StartPoint) < p.GetDistanceTo(EndPoint) ? StartPoint : EndPoint;
        }
        public override Extents3d GeometricExtents { get { return Extents3d.Of(Enumerable.Range(0, 33).Select(i => GetPointAtParameter(StartParam + TotalAngle * i / 32))); } }
        /// <summary>
        /// As with Circle, Normal is left as it was and the angles are measured in XY, unlike
        /// AutoCAD, which transforms the normal as well.
        /// </summary>
        public override void TransformBy(Matrix3d m)
        {
            var s = StartPoint.TransformBy(m); var c = Center.TransformBy(m);
            double t = TotalAngle; Radius *= m.Scale; Center = c;
            StartAngle = Math.Atan2(s.Y - c.Y, s.X - c.X); EndAngle = StartAngle + t;
        }
    }
}
