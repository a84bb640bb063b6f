/*
 * Finds a minimum-area bounding rectangle for a closed point ring, and supplies many one-line
 * static accessors that cast an object argument to a CAD, geometry or project type and read or set
 * one member. FindMinBox closes the ring, keeps edges that pass a length and outside-probe test,
 * and has BuildBox fit a rectangle on each kept edge. It then sorts the candidates with an area
 * predicate that is built once and cached on AremComparer, and returns the first one. The
 * accessors share no state with the box code. The static constructor seeds SharedRandom once per
 * type load.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.Geometry;
using ValneBex.GisBase;
using ValneBex.GisVer;
using CoreSYS;
using System.Xml.Serialization;
using NetTopologySuite.Geometries;
using LanveRix.GisMath;

namespace LanveRix.Engine.CadDatOp
{
    public partial class ObjVer : ObjBase
    {
        #region 最小外接矩形
        private partial class BoxFitter
        {
            /// <summary>
            /// 获取凸线框的最小外包矩形
            /// </summary>
            public static boxPar FindMinBox(List<Point3d2> points, double ex)
            {
                // ToList copies the list, so appending the closing point below never changes the
                // caller's list.
                points = points.ToList();
                // Two or fewer points cannot enclose an area, so there is no box and the method
                // returns null.
                if (points.Count <= 2)
                {
                    return null;
                }
                else if (GeometryMath.Distance2(points[0], points[points.Count - 1]) > 0.0001)
                {
                    // The first and last points are more than 0.0001 apart by Distance2, so the
                    // ring is closed by repeating the first point at the end.
                    points.Add(points[0]);
                }
                // A closed ring needs three distinct points plus the repeat. For example, three
                // open points become four and pass, but a list of three whose last point equals
                // its first stays at three and returns null.
                if (points.Count <= 3)
                {
                    return null;
                }
                var zt = new List<boxPar>();
                // Each consecutive pair is a candidate base edge, including the closing edge, so
                // there are Count - 1 candidates.
                for (int i = 1; i < points.Count; i++)
                {
                    var o1 = points[i - 1]; var o2 = points[i];

                    // The two probe points come from extending the edge by 0.0001 at each end.
                    // They test whether the edge's continuation runs into the shape.
                    var d1 = GeometryMath.Extend(o1, o2, 0.0001); var d2 = GeometryMath.Extend(o2, o1, 0.0001);
                    // Edges of length 0.001 or less are skipped, so repeated or nearly repeated
                    // points never become a base.
                    if (GeometryMath.Distance2(o1, o2) > 0.001)
                    {
                        // An edge becomes a base only when neither probe falls inside the polygon
                        // as PointInPolygon judges it.
                        if (!global::GisMath.GisBool.PointInPolygon(d1, points) && !global::GisMath.GisBool.PointInPolygon(d2, points))
                        {
                            var b = BuildBox(points, o1, o2, ex);
                            zt.Add(b);
                        }
                    }
                }
                // The sort predicate is built from AremComparer.Instance on the first call and
                // reused from the static field after that.
                LinqExp.SortPredicate<boxPar> comparer = AremComparer.SortComparer;
                if (comparer == null)
                {
                    comparer = new LinqExp.SortPredicate<boxPar>(AremComparer.Instance.IsAremGreater);
                    AremComparer.SortComparer = comparer;
                }
                // Candidates are sorted with the area predicate, and the first entry after sorting
                // is taken as the result.
                zt.SortSky(comparer);
                // If every edge was rejected, the list is empty and the method returns null.
                if (zt.Count != 0)
                {
                    return zt[0];
                }
                return null;
            }
            /// <summary>
            /// ipPolygon 必须是逆时针方向或o1所在的边是最左
            /// </summary>
            static boxPar BuildBox(List<Point3d2> ipPolygon, Point3d2 o1, Point3d2 o2, double ex)
            {
                // The base edge length is used later to tell whether a projected vertex lands
                // between o1 and o2.
                double dis = GeometryMath.Distance2(o1, o2);
                // exn1 and exn2 are the edge extended by ex. They form the reference line that
                // every vertex is projected onto.
                Point3d2 exn1 = GeometryMath.Extend(o2, o1, ex);
                Point3d2 exn2 = GeometryMath.Extend(o1, o2, ex);
                #region
                // maxdis and mp track the vertex farthest from the base line. That vertex fixes
                // the side of the box opposite the base.
                double maxdis = -1;
                Point3d2 mp = null;
                // chu1 and chu2 start at the edge ends. They are pushed outward to the farthest
                // projection found beyond each end.
                double mindis1 = -1;
                Point3d2 chu1 = o1;
                double mindis2 = -1; Point3d2 chu2 = o2;
                Point3d2 intp = null;
                // The last entry is skipped because it repeats the first point of the closed ring.
                for (int i = 0; i < ipPolygon.Count - 1; i++)
                {
                    var mm = ipPolygon[i];
                    // GetPointMinDis gives the vertex's distance to the reference line, and intp
                    // receives the foot of that projection.
                    double maingdis = GisMath.LineMath.GetPointMinDis(exn1, exn2, mm, out intp);
                    if (maxdis < maingdis)
                    {
                        maxdis = maingdis;
                        mp = mm;
                    }
                    var a3 = GeometryMath.Distance2(intp, o1);
                    var a4 = GeometryMath.Distance2(intp, o2);
                    // A foot inside the segment has a3 + a4 equal to dis, so it cannot widen the
                    // box. For example, with dis 10 a foot 4 from o1 sums to 10 and is skipped,
                    // while a foot 2 beyond o1 gives 2 + 12 = 14 and is kept.
                    if (a3 + a4 <= dis + 0.000000001)
                    {
                        continue;
                    }
                    // The nearer end decides which side the foot extends. Each side keeps only its
                    // largest overshoot.
                    if (a3 < a4)
                    {
                        if (mindis1 < a3)
                        {
                            mindis1 = a3;
                            chu1 = intp;
                        }
                    }
                    else
                    {
                        if (mindis2 < a4)
                        {
                            mindis2 = a4;
                            chu2 = intp;
                        }
                    }
                }
                #endregion
                #region //计算最长边距离较远的点
                // Rotating the extended point by ±90° about chu1 gives a line through chu1
                // perpendicular to the base.
                var exn12 = GeometryMath.Extend(chu1, chu2, ex);
                ////c1-----------
                Point3d2 jg1c1 = GeometryMath.Rotate(chu1, Angle.FromDegrees(90), exn12);
                Point3d2 jg2c1 = GeometryMath.Rotate(chu1, Angle.FromDegrees(-90), exn12);
                Point3d2 jg3c1 = null;
                // The foot of the farthest vertex mp on that perpendicular is the far corner above
                // chu1, at the box's full depth.
                GisMath.LineMath.GetPointMinDis(jg1c1, jg2c1, mp, out jg3c1);///找到旋转线
                ////c2-----------
                var exn22 = GeometryMath.Extend(chu2, chu1, ex);

                Point3d2 jg1c2 = GeometryMath.Rotate(chu2, Angle.FromDegrees(90), exn22);
                Point3d2 jg2c2 = GeometryMath.Rotate(chu2, Angle.FromDegrees(-90), exn22);
                Point3d2 jg3c2 = null;
                // The same projection at chu2 gives the second far corner, so the four corners
                // form a rectangle.
                GisMath.LineMath.GetPointMinDis(jg1c2, jg2c2, mp, out jg3c2);
                #endregion
                // The vertices form a closed ring. width is the depth from the base to the far
                // side, height is the length along the base direction, and code keeps the source
                // edge.
                var box = new boxPar()
                {
                    Vertices = new List<Point3d2>() { chu1, jg3c1, jg3c2, chu2, chu1 },
                    width = GeometryMath.Distance2(chu1, jg3c1),
                    height = GeometryMath.Distance2(jg3c1, jg3c2),
                    code = new List<Point3d2> { o1, o2 }
                };
                // The area comes from building an ObjVer over the rectangle's vertices with no
                // ObjDat and reading its Arem.
                box.arem = new ObjVer(box.Vertices, (ObjDat)null).Arem;
                return box;
            }

            [Serializable]
            internal sealed partial class AremComparer
            {
                /// <summary>
                /// This single shared instance supplies the method that the cached sort predicate
                /// wraps.
                /// </summary>
                public static readonly AremComparer Instance = new AremComparer();

                /// <summary>
                /// a comes after b when its area is greater, so the smallest box sorts first.
                /// </summary>
                internal bool IsAremGreater(boxPar a, boxPar b)
                {
                    // The comparison is strict, so two boxes of equal area both report false.
                    return a.arem > b.arem;
                }
                /// <summary>
                /// This field is null until the first FindMinBox call stores the predicate. Later
                /// calls reuse it.
                /// </summary>
                public static LinqExp.SortPredicate<boxPar> SortComparer;
            }
        }
        #endregion

        /// <summary>
        /// The seed is the current millisecond, which ranges from 0 to 999. Two loads in the same
        /// millisecond would produce identical random sequences.
        /// </summary>
        static ObjVer()
        {
            SharedRandom = new Random(DateTime.Now.Millisecond);
        }

        /// <summary>
        /// Each accessor casts its object argument to the expected type. A wrong type throws
        /// InvalidCastException, and a null argument fails when the member is read.
        /// </summary>
        internal static int CountV3dList(object list)
        {
            return ((List<Point3d2>)list).Count;
        }
        internal static double DistanceBetween(object first, object second)
        {
            return GeometryMath.Distance((Point3d2)first, (Point3d2)second);
        }
        internal static object ToV3dArray(object list)
        {
            return ((List<Point3d2>)list).ToArray();
        }
        internal static bool AreSameWrapper(object first, object second)
        {
            // Both arguments are cast to DisposableWrapper, so == is resolved on that type, and
            // any operator it defines applies.
            return (DisposableWrapper)first == (DisposableWrapper)second;
        }
        internal static ValneBex.GisVer.GisType GetGisType(object ver)
        {
            return ((VerGe)ver).type;
        }
        internal static Point3d GetDbPointPosition(object point)
        {
            return ((DBPoint)point).Position;
        }
        internal static Point3d ToPoint3d(object point)
        {
            return global::LanriNex.Engine.CadDatOp.PointConverter.V3dToPoint3d((Point3d2)point);
        }
        internal static Point3d GetTextPosition(object text)
        {
            return ((DBText)text).Position;
        }
        /// <summary>
        /// Setting a property on an AutoCAD DBObject requires the object to be opened for write.
        /// </summary>
        internal static void SetTextPosition(object text, Point3d position)
        {
            ((DBText)text).Position = position;
        }
        internal static Point3d GetLineStart(object line)
        {
            return ((Line)line).StartPoint;
        }
        internal static Point3d GetLineEnd(object line)
        {
            return ((Line)line).EndPoint;
        }
        internal static void SetLineStart(object line, Point3d point)
        {
            ((Line)line).StartPoint = point;
        }
        internal static void SetLineEnd(object line, Point3d point)
        {
            ((Line)line).EndPoint = point;
        }
        internal static Point3d GetPolylinePoint(object polyline, int index)
        {
            return ((Polyline)polyline).GetPoint3dAt(index);
        }
        internal static double GetPolylineStartWidth(object polyline, int index)
        {
            return ((Polyline)polyline).GetStartWidthAt(index);
        }
        internal static double GetPolylineBulge(object polyline, int index)
        {
            return ((Polyline)polyline).GetBulgeAt(index);
        }
        /// <summary>
        /// Current is valid only after MoveNextItem has returned true on the same enumerator.
        /// </summary>
        internal static object GetCurrent(object enumerator)
        {
            return ((System.Collections.IEnumerator)enumerator).Current;
        }
        internal static Vertex2dType GetVertexType(object vertex)
        {
            return ((Vertex2d)vertex).VertexType;
        }
        internal static Point3d GetVertexPosition(object vertex)
        {
            return ((Vertex2d)vertex).Position;
        }
        internal static double GetVertexBulge(object vertex)
        {
            return ((Vertex2d)vertex).Bulge;
        }
        internal static object GetVertexEnumerator(object polyline)
        {
            return ((Polyline3d)polyline).GetEnumerator();
        }
        internal static Vertex3dType GetPolyVertexType(object vertex)
        {
            return ((PolylineVertex3d)vertex).VertexType;
        }
        internal static Point3d GetPolyVertexPosition(object vertex)
        {
            return ((PolylineVertex3d)vertex).Position;
        }
        /// <summary>
        /// This returns false once the sequence is exhausted. Callers loop on it before reading
        /// GetCurrent.
        /// </summary>
        internal static bool MoveNextItem(object enumerator)
        {
            return ((System.Collections.IEnumerator)enumerator).MoveNext();
        }
        /// <summary>
        /// The argument is a curve parameter, not a length. The result is the arc length from the
        /// curve start up to that parameter.
        /// </summary>
        internal static double GetCurveDistance(object curve, double parameter)
        {
            return ((Curve)curve).GetDistanceAtParameter(parameter);
        }
        internal static object CreatePolylineFromSetup(object setup)
        {
            return ObjDat.CreatePolyline_((ObjDat.SetFun3)setup);
        }
        internal static object GetEntity(object dat)
        {
            return ((ObjDat)dat).en;
        }
        internal static void SetElevation(object polyline, double elevation)
        {
            ((Polyline)polyline).Elevation = elevation;
        }
        /// <summary>
        /// The object is cast to DBObject before being handed to SaveObjZD_forDB.
        /// </summary>
        internal static void SaveToDb(object zd, object obj)
        {
            ((ObjZD)zd).SaveObjZD_forDB((DBObject)obj);
        }
        internal static bool DeleteEntity(object entity)
        {
            return CadUtil.DelEn_((Entity)entity);
        }
        internal static Point3d GetArcCenter(object arc)
        {
            return ((Arc)arc).Center;
        }
        internal static void SetArcCenter(object arc, Point3d center)
        {
            ((Arc)arc).Center = center;
        }
        internal static Point3d GetMTextLocation(object text)
        {
            return ((MText)text).Location;
        }
        internal static Point3d GetEllipseCenter(object ellipse)
        {
            return ((Ellipse)ellipse).Center;
        }
        internal static void SetEllipseCenter(object ellipse, Point3d center)
        {
            ((Ellipse)ellipse).Center = center;
        }
        internal static int CountPoints(object points)
        {
            return ((Point3dCollection)points).Count;
        }
        internal static object ToCoordinateArray(object list)
        {
            return ((List<Coordinate>)list).ToArray();
        }
        internal static object BuildLinearRing(object factory, object coordinates)
        {
            // NetTopologySuite rejects a LinearRing whose coordinates are not closed or that has
            // fewer than four points.
            return ((GeometryFactory)factory).CreateLinearRing((Coordinate[])coordinates);
        }
        internal static object BuildPolygon(object factory, object ring)
        {
            // The ring becomes the shell of a polygon with no holes.
            return ((GeometryFactory)factory).CreatePolygon((LinearRing)ring);
        }
        internal static object BuildLineString(object factory, object coordinates)
        {
            return ((GeometryFactory)factory).CreateLineString((Coordinate[])coordinates);
        }
        internal static OgcGeometryType GetOgcGeometryType(object geometry)
        {
            return ((Geometry)geometry).OgcGeometryType;
        }
        internal static int CountGeometries(object list)
        {
            return ((List<Geometry>)list).Count;
        }
        internal static double GetBoxCenterX(object box)
        {
            return ((SortBox)box).CenX;
        }
        internal static double GetBoxCenterY(object box)
        {
            return ((SortBox)box).CenY;
        }
        internal static object GetBoxCenter(object box)
        {
            return ((SortBox)box).CenV3d;
        }
        internal static object FindLineIntersect(object a1, object a2, object b1, object b2, double tolerance)
        {
            return GisMath.LineMath1.GetLineIntersect((Point3d2)a1, (Point3d2)a2, (Point3d2)b1, (Point3d2)b2, tolerance);
        }
        internal static object GetPolygonGroup(object dat)
        {
            return ((ObjDat)dat).PolsGroup;
        }
        internal static object GetGeometry(object ver)
        {
            return ((ObjVer)ver).Geometry;
        }
        /// <summary>
        /// In NetTopologySuite, Contains is false when the other geometry only touches the
        /// boundary.
        /// </summary>
        internal static bool GeometryContains(object geometry, object other)
        {
            return ((Geometry)geometry).Contains((Geometry)other);
        }
        internal static int CountLines(object list)
        {
            return ((List<V3dLine>)list).Count;
        }
        /// <summary>
        /// InteriorPoint always lies on the geometry. The centroid from GetCentroid can fall
        /// outside a concave shape.
        /// </summary>
        internal static object GetInteriorPoint(object geometry)
        {
            return ((Geometry)geometry).InteriorPoint;
        }
        internal static double GetPointY(object point)
        {
            return ((Point)point).Y;
        }
        internal static double GetPointX(object point)
        {
            return ((Point)point).X;
        }
        /// <summary>
        /// String == compares contents rather than references, and two nulls compare equal.
        /// </summary>
        internal static bool AreStringsEqual(object first, object second)
        {
            return (string)first == (string)second;
        }
        internal static object GetCentroid(object geometry)
        {
            return ((Geometry)geometry).Centroid;
        }
        internal static object ExtendPoint(object from, object to, double distance)
        {
            return GeometryMath.Extend((Point3d2)from, (Point3d2)to, distance);
        }
        internal static double GetBoxWidth(object box)
        {
            return ((SortBox)box).Width;
        }
        internal static double GetBoxHeight(object box)
        {
            return ((SortBox)box).Height;
        }
        internal static object FindPointToPolygonIntersect(object polygon, object from, object to)
        {
            return GisMath.LineMath1.PointToPolygonIntersectMin((Point3d2[])polygon, (Point3d2)from, (Point3d2)to);
        }
        /// <summary>
        /// A NaN is detected with IsNaN because NaN == NaN is false.
        /// </summary>
        internal static bool IsNotANumber(double value)
        {
            return double.IsNaN(value);
        }
        internal static Angle ToAngleFromDegrees(double degrees)
        {
            return Angle.FromDegrees(degrees);
        }
        internal static object CallBuild(object set, int first, int second)
        {
            // Both integers are passed straight to ResolveLabel on the BoundSet.
            return ((BoundSet)set).ResolveLabel(first, second);
        }
        internal static double GetSegmentLength(object segment)
        {
            // The value returned is the segment's HalfPerimeter.
            return ((RotatedPolyline)segment).HalfPerimeter;
        }
        internal static object GetBoxBottomLeft(object box)
        {
            return ((SortBox)box).BotLeftV3D;
        }
    }
}
