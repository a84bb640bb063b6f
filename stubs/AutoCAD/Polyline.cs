// Stand-in for the AutoCAD .NET API, namespace Autodesk.AutoCAD.DatabaseServices (not Autodesk code):
// the lightweight polyline, with bulged (arc) segments, its area, length and parameters.
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.Geometry;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public enum SegmentType { Line = 0, Arc = 1, Coincident = 2, Point = 3, Empty = 4 }

    [Serializable]
    public partial class Polyline : Curve
    {
        [Serializable]
        struct Vertex { public double X, Y, Bulge, StartWidth, EndWidth; }
        List<Vertex> v = new List<Vertex>();
        bool closed;

        public Polyline() { }
        public Polyline(int vertices) { }
        public int NumberOfVertices { get { return v.Count; } }
        public override bool Closed { get { return closed; } set { closed = value; } }
        public double Elevation { get; set; }
        public double ConstantWidth { get; set; }
        public double Thickness { get; set; }
        public Vector3d Normal { get; set; } = Vector3d.ZAxis;
        public bool Plinegen { get; set; }
        public bool HasBulges { get { return v.Any(x => x.Bulge != 0); } }
        public bool IsOnlyLines { get { return !HasBulges; } }
        int Segs { get { return v.Count < 2 ? 0 : closed ? v.Count : v.Count - 1; } }

        void Check(int i) { if (i < 0 || i >= v.Count) throw new Runtime.Exception(ErrorStatus.InvalidIndex, "eInvalidIndex"); }
        public void AddVertexAt(int index, Point2d p, double bulge, double startWidth, double endWidth)
        {
            if (index < 0 || index > v.Count) throw new Runtime.Exception(ErrorStatus.InvalidIndex, "eInvalidIndex");
            v.Insert(index, new Vertex { X = p.X, Y = p.Y, Bulge = bulge, StartWidth = startWidth, EndWidth = endWidth });
        }
        public void RemoveVertexAt(int index) { Check(index); v.RemoveAt(index); }
        public Point2d GetPoint2dAt(int i) { Check(i); return new Point2d(v[i].X, v[i].Y); }
        public Point3d GetPoint3dAt(int i) { Check(i); return new Point3d(v[i].X, v[i].Y, Elevation); }
        public void SetPointAt(int i, Point2d p) { Check(i); var x = v[i]; x.X = p.X; x.Y = p.Y; v[i] = x; }
        public double GetBulgeAt(int i) { Check(i); return v[i].Bulge; }
        public void SetBulgeAt(int i, double b) { Check(i); var x = v[i]; x.Bulge = b; v[i] = x; }
        public double GetStartWidthAt(int i) { Check(i); return v[i].StartWidth; }
        public double GetEndWidthAt(int i) { Check(i); return v[i].EndWidth; }
        public void SetStartWidthAt(int i, double w) { Check(i); var x = v[i]; x.StartWidth = w; v[i] = x; }
        public void SetEndWidthAt(int i, double w) { Check(i); var x = v[i]; x.EndWidth = w; v[i] = x; }
        public SegmentType GetSegmentType(int i)
        {
            Check(i);
            if (v.Count == 1) return SegmentType.Point;
            if (i >= Segs) return SegmentType.Empty;
            var a = GetPoint2dAt(i); var b = GetPoint2dAt((i + 1) % v.Count);
            if (a.IsEqualTo(b)) return SegmentType.Coincident;
            return v[i].Bulge == 0 ? SegmentType.Line : SegmentType.Arc;
        }
        public LineSegment3d GetLineSegmentAt(int i) { Check(i); return new LineSegment3d(GetPoint3dAt(i), GetPoint3dAt((i + 1) % v.Count)); }
        public LineSegment2d GetLineSegment2dAt(int i) { Check(i); return new LineSegment2d(GetPoint2dAt(i), GetPoint2dAt((i + 1) % v.Count)); }

        // Segment i as arc: centre, radius, start angle, sweep (signed).
        bool ArcOf(int i, out Point2d c, out double r, out double a0, out double sweep)
        {
            var a = GetPoint2dAt(i); var b = GetPoint2dAt((i + 1) % v.Count); double bu = v[i].Bulge;
            c = a; r = 0; a0 = 0; sweep = 0;
            if (bu == 0 || a.IsEqualTo(b)) return false;
            sweep = 4 * Math.Atan(bu);
            double chord = a.GetDistanceTo(b);
            r = chord / (2 * Math.Abs(Math.Sin(sweep / 2)));
            var mid = new Point2d((a.X + b.X) / 2, (a.Y + b.Y) / 2);
            double sag = r * Math.Cos(sweep / 2);   // centre distance from the chord, signed with the sweep
            var dir = a.GetVectorTo(b).GetNormal();
            var left = new Vector2d(-dir.Y, dir.X);
            // For |sweep| > π the cosine is negative, which puts the centre on the far side.
            c = mid + left * (Math.Sign(bu) * sag);
            a0 = Math.Atan2(a.Y - c.Y, a.X - c.X);
            return true;
        }

        double SegLength(int i)
        {
            Point2d c; double r, a0, sw;
            if (ArcOf(i, out c, out r, out a0, out sw)) return Math.Abs(sw) * r;
            return GetPoint2dAt(i).GetDistanceTo(GetPoint2dAt((i + 1) % v.Count));
        }
        Point3d SegPoint(int i, double t)
        {
            Point2d c; double r, a0, sw;
            if (ArcOf(i, out c, out r, out a0, out sw)) { double a = a0 + sw * t; return new Point3d(c.X + r * Math.Cos(a), c.Y + r * Math.Sin(a), Elevation); }
            var p = GetPoint2dAt(i); var q = GetPoint2dAt((i + 1) % v.Count);
            return new Point3d(p.X + (q.X - p.X) * t, p.Y + (q.Y - p.Y) * t, Elevation);
        }

        public double Length { get { double s = 0; for (int i = 0; i < Segs; i++) s += SegLength(i); return s; } }
        public override double EndParam { get { return Segs; } }
        public override Point3d StartPoint { get { return v.Count == 0 ? Point3d.Origin : GetPoint3dAt(0); } set { SetPointAt(0, value.Convert2d()); } }
        public override Point3d EndPoint { get { return v.Count == 0 ? Point3d.Origin : closed ? GetPoint3dAt(0) : GetPoint3dAt(v.Count - 1); } set { SetPointAt(v.Count - 1, value.Convert2d()); } }

        /// <summary>Area enclosed (the polygon closed back to its start), arcs included; always positive.</summary>
        public override double Area
        {
            get
            {
                if (v.Count < 3 && !HasBulges) return 0;
                double s = 0; int n = v.Count;
                for (int i = 0; i < n; i++)
                {
                    var a = GetPoint2dAt(i); var b = GetPoint2dAt((i + 1) % n);
                    s += a.X * b.Y - b.X * a.Y;
                    if ((closed || i < n - 1) && v[i].Bulge != 0)
                    {
                        Point2d c; double r, a0, sw;
                        ArcOf(i, out c, out r, out a0, out sw);
                        s += r * r * (sw - Math.Sin(sw));   // twice the circular segment, signed by the sweep
                    }
                }
                return Math.Abs(s / 2);
            }
        }

        public override Point3d GetPointAtParameter(double p)
        {
            if (p < -1e-9 || p > Segs + 1e-9) throw new Runtime.Exception(ErrorStatus.InvalidInput, "eInvalidInput");
            int i = Math.Min((int)Math.Floor(p), Math.Max(0, Segs - 1));
            if (Segs == 0) return StartPoint;
            return SegPoint(i, p - i);
        }
        /// <summary>
        /// There is no range check here: a parameter past the end gives the full length, and a
        /// negative one gives a negative distance. AutoCAD throws eInvalidInput for both.
        /// </summary>
        public override double GetDistanceAtParameter(double p)
        {
            double d = 0; int i = 0;
            for (; i < Segs && i + 1 <= p; i++) d += SegLength(i);
            if (i < Segs) d += SegLength(i) * (p - i);
            return d;
        }
        public override double GetParameterAtDistance(double dist)
        {
            double d = dist;
            for (int i = 0; i < Segs; i++) { double l = SegLength(i); if (d <= l + 1e-12) return i + (l == 0 ? 0 : d / l); d -= l; }
            throw new Runtime.Exception(ErrorStatus.InvalidInput, "eInvalidInput");
        }
        /// <summary>
        /// Any point gives the parameter of the nearest place on the curve, with arcs sampled as 64
        /// chords. AutoCAD throws eInvalidInput for a point that is off the curve.
        /// </summary>
        public override double GetParameterAtPoint(Point3d p)
        {
            double best = double.MaxValue, param = 0;
            for (int i = 0; i < Segs; i++)
            {
                int n = v[i].Bulge == 0 ? 1 : 64;
                for (int k = 0; k < n; k++)
                {
                    double t;
                    var q = ClosestOnSegment(SegPoint(i, (double)k / n), SegPoint(i, (double)(k + 1) / n), p, false, out t);
                    double dd = q.GetDistanceTo(p);
                    if (dd < best) { best = dd; param = i + (k + t) / n; }
                }
            }
            return param;
        }
        /// <summary>
        /// The extend flag is ignored here, unlike AutoCAD, where true lets the closest point lie
        /// beyond the ends of an open curve.
        /// </summary>
        public override Point3d GetClosestPointTo(Point3d p, bool extend) { return GetPointAtParameter(GetParameterAtPoint(p)); }
        internal override IEnumerable<Tuple<Point3d, Point3d>> Segments()
        {
            for (int i = 0; i < Segs; i++)
            {
                int n = v[i].Bulge == 0 ? 1 : 32;
                for (int k = 0; k < n; k++) yield return Tuple.Create(SegPoint(i, (double)k / n), SegPoint(i, (double)(k + 1) / n));
            }
        }
        public override Extents3d GeometricExtents
        {
            get
            {
                var pts = new List<Point3d>();
                for (int i = 0; i < v.Count; i++) pts.Add(GetPoint3dAt(i));
                foreach (var s in Segments()) pts.Add(s.Item2);
                return Extents3d.Of(pts);
            }
        }
        /// <summary>
        /// Only the vertex X and Y move here; Normal, Elevation and widths stay as they were,
        /// whereas AutoCAD carries them through the matrix too.
        /// </summary>
        public override void TransformBy(Matrix3d m)
        {
            for (int i = 0; i < v.Count; i++)
            {
                var p = GetPoint3dAt(i).TransformBy(m); var x = v[i]; x.X = p.X; x.Y = p.Y; v[i] = x;
            }
            var z = Vector3d.ZAxis.TransformBy(m);
            if (m.Apply(Vector3d.XAxis).CrossProduct(m.Apply(Vector3d.YAxis)).Z < 0)
                for (int i = 0; i < v.Count; i++) { var x = v[i]; x.Bulge = -x.Bulge; v[i] = x; }
        }
        public override void ReverseCurve()
        {
            int n = v.Count; if (n < 2) return;
            var old = v.ToList(); var r = new List<Vertex>();
            for (int i = n - 1; i >= 0; i--)
            {
                var x = old[i];
                int prevSeg = closed ? (i - 1 + n) % n : i - 1;
                x.Bulge = prevSeg >= 0 ? -old[prevSeg].Bulge : 0;
                r.Add(x);
            }
            if (closed)
            {
                // Keep the same start point: rotate so the old first vertex stays first.
                r.Insert(0, r[n - 1]); r.RemoveAt(n);
                for (int i = 0; i < n; i++) { var x = r[i]; x.Bulge = -old[(n - 1 - i + n) % n].Bulge; r[i] = x; }
                var y = r[0]; y.Bulge = -old[n - 1].Bulge; r[0] = y;
            }
            v = r;
        }
        public override DBObjectCollection GetSplitCurves(DoubleCollection ps)
        {
            var cuts = ps.Where(p => p > 1e-9 && p < Segs - 1e-9).Distinct().OrderBy(p => p).ToList();
            var res = new DBObjectCollection();
            var bounds = new List<double> { 0 }; bounds.AddRange(cuts); bounds.Add(Segs);
            if (closed && cuts.Count > 0) { bounds = new List<double>(cuts); bounds.Add(cuts[0] + Segs); }
            for (int k = 0; k + 1 < bounds.Count; k++)
            {
                var pl = new Polyline(); pl.SetPropertiesFrom(this); pl.Elevation = Elevation;
                double a = bounds[k], b = bounds[k + 1];
                var ts = new List<double> { a };
                for (double t = Math.Floor(a) + 1; t < b - 1e-12; t++) ts.Add(t);
                ts.Add(b);
                for (int j = 0; j < ts.Count; j++)
                {
                    double t = ts[j] % Segs; if (ts[j] >= Segs && t == 0 && j == ts.Count - 1) t = Segs;
                    var pt = GetPointAtParameter(Math.Min(t, Segs));
                    double bu = 0;
                    if (j + 1 < ts.Count)
                    {
                        int seg = (int)Math.Floor(ts[j] % Segs); double frac = ts[j + 1] - ts[j];
                        bu = Math.Tan(Math.Atan(v[seg].Bulge) * frac);
                    }
                    // The pieces get zero widths here, while AutoCAD's split pieces keep the
                    // widths of the original.
                    pl.AddVertexAt(pl.NumberOfVertices, pt.Convert2d(), bu, 0, 0);
                }
                res.Add(pl);
            }
            if (res.Count == 0) res.Add((DBObject)Clone());
            return res;
        }
        public override void Explode(DBObjectCollection result)
        {
            for (int i = 0; i < Segs; i++)
            {
                Point2d c; double r, a0, sw; Curve e;
                if (ArcOf(i, out c, out r, out a0, out sw))
                    e = sw > 0 ? new Arc(new Point3d(c.X, c.Y, Elevation), r, a0, a0 + sw) : new Arc(new Point3d(c.X, c.Y, Elevation), r, a0 + sw, a0);
                else e = new Line(GetPoint3dAt(i), GetPoint3dAt((i + 1) % v.Count));
                e.SetPropertiesFrom(this); result.Add(e);
            }
        }
        public override object Clone() { var c = (Polyline)base.Clone(); c.v = new List<Vertex>(v); return c; }
    }
}
