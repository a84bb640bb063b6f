// Stand-in for the AutoCAD .NET API, namespace Autodesk.AutoCAD.DatabaseServices (not Autodesk code):
// the old-style polylines with their vertex objects (Polyline2d, Polyline3d), ellipses, splines (taken
// through their fit points), construction lines, leaders and raster images.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.Geometry;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public enum Vertex2dType { SimpleVertex = 0, CurveFitVertex = 1, SplineFitVertex = 8, SplineControlVertex = 9 }
    public enum Vertex3dType { SimpleVertex = 0, ControlVertex = 1, FitVertex = 2 }
    public enum Poly2dType { SimplePoly = 0, FitCurvePoly = 1, QuadSplinePoly = 2, CubicSplinePoly = 3 }
    public enum Poly3dType { SimplePoly = 0, QuadSplinePoly = 1, CubicSplinePoly = 2 }

    [Serializable]
    public partial class Vertex2d : Entity
    {
        public Vertex2d() { }
        public Vertex2d(Point3d position, double bulge, double startWidth, double endWidth, double tangent) { Position = position; Bulge = bulge; StartWidth = startWidth; EndWidth = endWidth; Tangent = tangent; }
        public Point3d Position { get; set; }
        public double Bulge { get; set; }
        public double StartWidth { get; set; }
        public double EndWidth { get; set; }
        public double Tangent { get; set; }
        public Vertex2dType VertexType { get; set; }
        public override Extents3d GeometricExtents { get { return new Extents3d(Position, Position); } }
        public override void TransformBy(Matrix3d m) { Position = Position.TransformBy(m); if (m.IsMirror) Bulge = -Bulge; }
    }

    [Serializable]
    public partial class PolylineVertex3d : Entity
    {
        public PolylineVertex3d() { }
        public PolylineVertex3d(Point3d position) { Position = position; }
        public Point3d Position { get; set; }
        public Vertex3dType VertexType { get; set; }
        public override Extents3d GeometricExtents { get { return new Extents3d(Position, Position); } }
        public override void TransformBy(Matrix3d m) { Position = Position.TransformBy(m); }
    }

    /// <summary>A curve whose vertices are objects of their own, owned by it; enumerating it gives their ids.</summary>
    [Serializable]
    public abstract partial class VertexCurve<T> : Curve, IEnumerable where T : Entity
    {
        internal List<T> verts = new List<T>();
        bool closed;
        public override bool Closed { get { return closed; } set { closed = value; } }
        internal override void OnAdded() { foreach (var v in verts) Own(v); }
        void Own(T v) { if (db != null && v.Database != db) { db.AddInternal(v); v.OwnerId = ObjectId; } }
        public ObjectId AppendVertex(T vertex) { verts.Add(vertex); Own(vertex); return vertex.ObjectId; }
        public IEnumerator GetEnumerator() { foreach (var v in verts.Where(x => !x.IsErased)) { Own(v); yield return v.ObjectId; } }
        /// <summary>The curve as a lightweight polyline (its maths is done there).</summary>
        internal abstract Polyline Shape();
        public override Point3d StartPoint { get { return Shape().StartPoint; } set { } }
        public override Point3d EndPoint { get { return Shape().EndPoint; } set { } }
        public override double EndParam { get { return Shape().EndParam; } }
        public override double Area { get { return Shape().Area; } }
        public double Length { get { return Shape().Length; } }
        public override Point3d GetPointAtParameter(double p) { return Shape().GetPointAtParameter(p); }
        public override double GetDistanceAtParameter(double p) { return Shape().GetDistanceAtParameter(p); }
        public override double GetParameterAtDistance(double d) { return Shape().GetParameterAtDistance(d); }
        public override double GetParameterAtPoint(Point3d p) { return Shape().GetParameterAtPoint(p); }
        public override Point3d GetClosestPointTo(Point3d p, bool extend) { return Shape().GetClosestPointTo(p, extend); }
        internal override IEnumerable<Tuple<Point3d, Point3d>> Segments() { return Shape().Segments(); }
        public override Extents3d GeometricExtents { get { return Shape().GeometricExtents; } }
        public override void TransformBy(Matrix3d m) { foreach (var v in verts) v.TransformBy(m); }
        public override void Explode(DBObjectCollection result) { var r = new DBObjectCollection(); Shape().Explode(r); foreach (Entity e in r) { e.SetPropertiesFrom(this); result.Add(e); } }
        public override object Clone() { var c = (VertexCurve<T>)base.Clone(); c.verts = verts.Select(v => (T)v.Clone()).ToList(); return c; }
    }

    [Serializable]
    public partial class Polyline2d : VertexCurve<Vertex2d>
    {
        public Polyline2d() { }
        public Polyline2d(Poly2dType type, Point3dCollection vertices, double elevation, bool closed, double startWidth, double endWidth, DoubleCollection bulges)
        {
            PolyType = type; Elevation = elevation; Closed = closed; DefaultStartWidth = startWidth; DefaultEndWidth = endWidth;
            for (int i = 0; i < vertices.Count; i++) verts.Add(new Vertex2d(vertices[i], bulges != null && i < bulges.Count ? bulges[i] : 0, startWidth, endWidth, 0));
        }
        public Poly2dType PolyType { get; set; }
        public double Elevation { get; set; }
        public double Thickness { get; set; }
        public double DefaultStartWidth { get; set; }
        public double DefaultEndWidth { get; set; }
        public double ConstantWidth { get { return DefaultStartWidth; } set { DefaultStartWidth = DefaultEndWidth = value; } }
        public Vector3d Normal { get; set; } = Vector3d.ZAxis;
        internal override Polyline Shape()
        {
            var pl = new Polyline { Elevation = Elevation, Closed = Closed };
            foreach (var v in verts.Where(x => !x.IsErased && x.VertexType != Vertex2dType.SplineControlVertex))
                pl.AddVertexAt(pl.NumberOfVertices, v.Position.Convert2d(), v.Bulge, v.StartWidth, v.EndWidth);
            return pl;
        }
    }

    [Serializable]
    public partial class Polyline3d : VertexCurve<PolylineVertex3d>
    {
        public Polyline3d() { }
        public Polyline3d(Poly3dType type, Point3dCollection vertices, bool closed)
        {
            PolyType = type; Closed = closed;
            foreach (var p in vertices) verts.Add(new PolylineVertex3d(p));
        }
        public Poly3dType PolyType { get; set; }
        /// <summary>The shape in plan (areas, parameters); points along it take their heights from the vertices.</summary>
        internal override Polyline Shape()
        {
            var pl = new Polyline { Closed = Closed };
            foreach (var v in Points()) pl.AddVertexAt(pl.NumberOfVertices, v.Convert2d(), 0, 0, 0);
            return pl;
        }
        List<Point3d> Points() { return verts.Where(x => !x.IsErased && x.VertexType != Vertex3dType.ControlVertex).Select(x => x.Position).ToList(); }
        public new double Length { get { double s = 0; foreach (var t in Segments()) s += t.Item1.GetDistanceTo(t.Item2); return s; } }
        public override Point3d StartPoint { get { var p = Points(); return p.Count == 0 ? Point3d.Origin : p[0]; } set { } }
        public override Point3d EndPoint { get { var p = Points(); return p.Count == 0 ? Point3d.Origin : Closed ? p[0] : p[p.Count - 1]; } set { } }
        public override Point3d GetPointAtParameter(double param)
        {
            var p = Points(); int n = Closed ? p.Count : p.Count - 1;
            if (n <= 0) return StartPoint;
            int i = Math.Max(0, Math.Min((int)Math.Floor(param), n - 1)); double t = param - i;
            return p[i] + (p[(i + 1) % p.Count] - p[i]) * t;
        }
        public override double GetDistanceAtParameter(double param)
        {
            double d = 0; int i = 0;
            foreach (var s in Segments()) { double l = s.Item1.GetDistanceTo(s.Item2); if (i + 1 <= param) d += l; else { d += l * Math.Max(0, param - i); break; } i++; }
            return d;
        }
        public override double GetParameterAtDistance(double dist)
        {
            int i = 0;
            foreach (var s in Segments()) { double l = s.Item1.GetDistanceTo(s.Item2); if (dist <= l + 1e-12) return i + (l == 0 ? 0 : dist / l); dist -= l; i++; }
            throw new Runtime.Exception(ErrorStatus.InvalidInput, "eInvalidInput");
        }
        /// <summary>
        /// extend is ignored in this stub, while AutoCAD uses the extended curve when it is true.
        /// </summary>
        public override Point3d GetClosestPointTo(Point3d p, bool extend) { return GetPointAtParameter(GetParameterAtPoint(p)); }
        public override double GetParameterAtPoint(Point3d p)
        {
            double best = double.MaxValue, param = 0; int i = 0;
            foreach (var s in Segments()) { double t; var q = ClosestOnSegment(s.Item1, s.Item2, p, false, out t); if (q.GetDistanceTo(p) < best) { best = q.GetDistanceTo(p); param = i + t; } i++; }
            return param;
        }
        internal override IEnumerable<Tuple<Point3d, Point3d>> Segments()
        {
            var p = Points(); int n = Closed ? p.Count : p.Count - 1;
            for (int i = 0; i < n; i++) yield return Tuple.Create(p[i], p[(i + 1) % p.Count]);
        }
        public override Extents3d GeometricExtents { get { return Extents3d.Of(Points()); } }
        public override void Explode(DBObjectCollection result) { foreach (var s in Segments()) { var l = new Line(s.Item1, s.Item2); l.SetPropertiesFrom(this); result.Add(l); } }
    }

    [Serializable]
    public partial class Ellipse : Curve
    {
        public Ellipse() { }
        /// <summary>
        /// The normal is taken as given and never checked for unit length here, while AutoCAD
        /// rejects a normal that is not a unit vector.
        /// </summary>
        public Ellipse(Point3d center, Vector3d unitNormal, Vector3d majorAxis, double radiusRatio, double startAngle, double endAngle)
        { Center = center; Normal = unitNormal; MajorAxis = majorAxis; RadiusRatio = radiusRatio; StartAngle = startAngle; EndAngle = endAngle; }
        public Point3d Center { get; set; }
        public Vector3d Normal { get; set; } = Vector3d.ZAxis;
        public Vector3d MajorAxis { get; set; } = Vector3d.XAxis;
        public Vector3d MinorAxis { get { return Normal.CrossProduct(MajorAxis) * RadiusRatio; } }
        public double MajorRadius { get { return MajorAxis.Length; } }
        public double MinorRadius { get { return MajorAxis.Length * RadiusRatio; } }
        public double RadiusRatio { get; set; } = 1;
        public double StartAngle { get; set; }
        public double EndAngle { get; set; } = 2 * Math.PI;
        public override bool Closed { get { return Math.Abs(EndAngle - StartAngle - 2 * Math.PI) < 1e-12; } set { } }
        public override double StartParam { get { return StartAngle; } }
        public override double EndParam { get { double e = EndAngle; while (e <= StartAngle) e += 2 * Math.PI; return e; } }
        public override Point3d StartPoint { get { return GetPointAtParameter(StartParam); } set { } }
        public override Point3d EndPoint { get { return GetPointAtParameter(EndParam); } set { } }
        public override double Area { get { return Math.PI * MajorRadius * MinorRadius * (EndParam - StartParam) / (2 * Math.PI); } }
        public override Point3d GetPointAtParameter(double p) { return Center + MajorAxis * Math.Cos(p) + MinorAxis * Math.Sin(p); }
        public override double GetDistanceAtParameter(double p) { double d = 0; var prev = StartPoint; int n = 256; for (int i = 1; i <= n; i++) { var q = GetPointAtParameter(StartParam + (p - StartParam) * i / n); d += prev.GetDistanceTo(q); prev = q; } return d; }
        public override double GetParameterAtDistance(double dist)
        {
            double lo = StartParam, hi = EndParam;
            for (int i = 0; i < 60; i++) { double mid = (lo + hi) / 2; if (GetDistanceAtParameter(mid) < dist) lo = mid; else hi = mid; }
            return (lo + hi) / 2;
        }
        public override double GetParameterAtPoint(Point3d p)
        {
            var v = p - Center; double a = Math.Atan2(v.DotProduct(MinorAxis.GetNormal()) / RadiusRatio, v.DotProduct(MajorAxis.GetNormal()));
            while (a < StartParam) a += 2 * Math.PI;
            return a;
        }
        /// <summary>
        /// extend is ignored in this stub: the point always lies on the curve as drawn, where
        /// AutoCAD projects onto the extended curve when extend is true.
        /// </summary>
        public override Point3d GetClosestPointTo(Point3d p, bool extend) { return GetPointAtParameter(GetParameterAtPoint(p)); }
        public override Extents3d GeometricExtents { get { return Extents3d.Of(Enumerable.Range(0, 65).Select(i => GetPointAtParameter(StartParam + (EndParam - StartParam) * i / 64))); } }
        /// <summary>
        /// Normal is left unchanged, so a transform that tilts the plane gives a different ellipse
        /// here, unlike AutoCAD, which moves the whole curve.
        /// </summary>
        public override void TransformBy(Matrix3d m) { MajorAxis = MajorAxis.TransformBy(m); Center = Center.TransformBy(m); }
    }

    /// <summary>A spline taken through its fit points (or its control points when it has no fit points) as straight pieces.</summary>
    [Serializable]
    public partial class Spline : Curve
    {
        List<Point3d> fit = new List<Point3d>(), control = new List<Point3d>();
        public Spline() { }
        /// <summary>
        /// fitTolerance is ignored here, so the shape always passes through every fit point, while
        /// AutoCAD lets a nonzero tolerance move the spline off them.
        /// </summary>
        public Spline(Point3dCollection fitPoints, int order, double fitTolerance) { fit.AddRange(fitPoints); Degree = order - 1; }
        /// <summary>
        /// rational, periodic, knots, weights and both tolerances are ignored in this stub; AutoCAD
        /// builds the spline from them.
        /// </summary>
        public Spline(int degree, bool rational, bool closed, bool periodic, Point3dCollection controlPoints, DoubleCollection knots, DoubleCollection weights, double controlPointTolerance, double knotTolerance)
        { Degree = degree; control.AddRange(controlPoints); Closed = closed; }
        public int Degree { get; set; } = 3;
        bool closed;
        public override bool Closed { get { return closed; } set { closed = value; } }
        public int NumFitPoints { get { return fit.Count; } }
        public int NumControlPoints { get { return control.Count; } }
        public Point3d GetFitPointAt(int i) { return fit[i]; }
        public Point3d GetControlPointAt(int i) { return control[i]; }
        /// <summary>
        /// Points are flattened to plan here, so the start point, end point and all points along
        /// the curve lose their Z, unlike an AutoCAD spline, which keeps its 3D points.
        /// </summary>
        Polyline Shape() { var pl = new Polyline { Closed = closed }; foreach (var p in fit.Count > 0 ? fit : control) pl.AddVertexAt(pl.NumberOfVertices, p.Convert2d(), 0, 0, 0); return pl; }
        public override Point3d StartPoint { get { return Shape().StartPoint; } set { } }
        public override Point3d EndPoint { get { return Shape().EndPoint; } set { } }
        public override double EndParam { get { return Shape().EndParam; } }
        public override double Area { get { return Shape().Area; } }
        public override Point3d GetPointAtParameter(double p) { return Shape().GetPointAtParameter(p); }
        public override double GetDistanceAtParameter(double p) { return Shape().GetDistanceAtParameter(p); }
        public override double GetParameterAtDistance(double d) { return Shape().GetParameterAtDistance(d); }
        public override double GetParameterAtPoint(Point3d p) { return Shape().GetParameterAtPoint(p); }
        public override Point3d GetClosestPointTo(Point3d p, bool extend) { return Shape().GetClosestPointTo(p, extend); }
        public override Extents3d GeometricExtents { get { return Shape().GeometricExtents; } }
        public override void TransformBy(Matrix3d m) { fit = fit.Select(p => p.TransformBy(m)).ToList(); control = control.Select(p => p.TransformBy(m)).ToList(); }
        public override object Clone() { var c = (Spline)base.Clone(); c.fit = new List<Point3d>(fit); c.control = new List<Point3d>(control); return c; }
    }

    /// <summary>An endless construction line: it has no extents.</summary>
    [Serializable]
    public partial class Xline : Curve
    {
        public Point3d BasePoint { get; set; }
        public Vector3d UnitDir { get; set; } = Vector3d.XAxis;
        public Point3d SecondPoint { get { return BasePoint + UnitDir; } set { UnitDir = (value - BasePoint).GetNormal(); } }
        public override Point3d StartPoint { get { return BasePoint; } set { BasePoint = value; } }
        public override Point3d EndPoint { get { return BasePoint; } set { } }
        public override double StartParam { get { return -1e100; } }
        public override double EndParam { get { return 1e100; } }
        public override Point3d GetPointAtParameter(double p) { return BasePoint + UnitDir * p; }
        public override double GetDistanceAtParameter(double p) { return p; }
        public override double GetParameterAtDistance(double d) { return d; }
        public override double GetParameterAtPoint(Point3d p) { return (p - BasePoint).DotProduct(UnitDir.GetNormal()); }
        public override Point3d GetClosestPointTo(Point3d p, bool extend) { return GetPointAtParameter(GetParameterAtPoint(p)); }
        internal override IEnumerable<Tuple<Point3d, Point3d>> Segments() { yield return Tuple.Create(BasePoint - UnitDir * 1e9, BasePoint + UnitDir * 1e9); }
        public override Extents3d GeometricExtents { get { throw new Runtime.Exception(ErrorStatus.InvalidInput, "eInvalidExtents"); } }
        public override void TransformBy(Matrix3d m) { var s = SecondPoint.TransformBy(m); BasePoint = BasePoint.TransformBy(m); SecondPoint = s; }
    }

    /// <summary>A leader line through its vertices, optionally tied to an annotation.</summary>
    [Serializable]
    public partial class Leader : Curve
    {
        List<Point3d> pts = new List<Point3d>();
        public int NumVertices { get { return pts.Count; } }
        public bool AppendVertex(Point3d p) { pts.Add(p); return true; }
        public Point3d VertexAt(int i) { return pts[i]; }
        public void SetVertexAt(int i, Point3d p) { pts[i] = p; }
        public void RemoveLastVertex() { pts.RemoveAt(pts.Count - 1); }
        public bool HasArrowHead { get; set; } = true;
        public ObjectId Annotation { get; set; }
        public ObjectId DimensionStyle { get; set; }
        public double Dimasz { get; set; } = 2.5;
        Polyline Shape() { var pl = new Polyline(); foreach (var p in pts) pl.AddVertexAt(pl.NumberOfVertices, p.Convert2d(), 0, 0, 0); return pl; }
        public override Point3d StartPoint { get { return pts.Count == 0 ? Point3d.Origin : pts[0]; } set { if (pts.Count > 0) pts[0] = value; } }
        public override Point3d EndPoint { get { return pts.Count == 0 ? Point3d.Origin : pts[pts.Count - 1]; } set { if (pts.Count > 0) pts[pts.Count - 1] = value; } }
        public override double EndParam { get { return Math.Max(0, pts.Count - 1); } }
        public override Point3d GetPointAtParameter(double p) { return Shape().GetPointAtParameter(p); }
        public override double GetDistanceAtParameter(double p) { return Shape().GetDistanceAtParameter(p); }
        public override double GetParameterAtDistance(double d) { return Shape().GetParameterAtDistance(d); }
        public override double GetParameterAtPoint(Point3d p) { return Shape().GetParameterAtPoint(p); }
        public override Point3d GetClosestPointTo(Point3d p, bool extend) { return Shape().GetClosestPointTo(p, extend); }
        public override Extents3d GeometricExtents { get { return Extents3d.Of(pts); } }
        public override void TransformBy(Matrix3d m) { pts = pts.Select(p => p.TransformBy(m)).ToList(); }
        public override object Clone() { var c = (Leader)base.Clone(); c.pts = new List<Point3d>(pts); return c; }
    }

    [Serializable]
    public abstract partial class Image : Entity { }

    /// <summary>A picture placed in the drawing: its frame is kept, the picture itself is not read.</summary>
    [Serializable]
    public partial class RasterImage : Image
    {
        public ObjectId ImageDefId { get; set; }
        public CoordinateSystem3d Orientation { get; set; } = new CoordinateSystem3d(Point3d.Origin, Vector3d.XAxis, Vector3d.YAxis);
        public bool ShowImage { get; set; } = true;
        public Point3dCollection GetVertices()
        {
            var o = Orientation;
            return new Point3dCollection(new[] { o.Origin, o.Origin + o.Xaxis, o.Origin + o.Xaxis + o.Yaxis, o.Origin + o.Yaxis, o.Origin });
        }
        public override Extents3d GeometricExtents { get { return Extents3d.Of(GetVertices()); } }
        public override void TransformBy(Matrix3d m) { var o = Orientation; Orientation = new CoordinateSystem3d(o.Origin.TransformBy(m), o.Xaxis.TransformBy(m), o.Yaxis.TransformBy(m)); }
    }
}
