/*
 * Keeps an axis-aligned 2D rectangle as four public bounds and uses it to test overlap, edge
 * crossing, containment and distance between shapes, to resize and move boxes, and to build code
 * strings from its corners. Constructors fill minX, minY, maxX and maxY from AutoCAD entities,
 * point lists, other boxes, objects or envelopes. GetPs turns the bounds into a closed five-point
 * ring, and the segment tests, the containment checks, objVer and the BoxPS cache all build on
 * that ring. The overlap tests compare plain rectangles, but switch to the part boxes in polBox
 * when polDat is set. objVer and BoxPS are filled on demand and refreshed only by UpObj or GetPs,
 * so after Zoom, Offset or AddBox those must be called before the caches are read.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.DatabaseServices;
using ValneBex.GisBase;
using CoreSYS;
using LanveRix.GisMath;
using LanriNex;
using GisBool = global::GisMath.GisBool;
using Matrix = global::GisMath.Matrix;

namespace LanveRix.Engine.CadDatOp
{
    public partial class SortBox
    {
        /// <summary>
        /// 将几何求行列式。
        /// </summary>
        /// <param name="v1"></param>
        /// <param name="v2"></param>
        /// <param name="v3"></param>
        /// <param name="v4"></param>
        /// <returns></returns>
        public static double determinant(double v1, double v2, double v3, double v4)  // 行列式
        {
            // Returns the determinant of the 2x2 matrix with rows (v1, v2) and (v3, v4);
            // intersect3 uses it to apply Cramer's rule.
            return (v1 * v4 - v2 * v3);
        }
        ///<summary>
        ///线段相交判断公用算法
        ///返回值：true 相交；false 不相交
        ///</summary>
        public static bool intersect3(Point3d2 aa, Point3d2 bb, Point3d2 cc, Point3d2 dd)
        {
            // Solves aa + t(bb-aa) = cc + s(dd-cc) by Cramer's rule: delta is the determinant with
            // columns bb-aa and cc-dd, and it is zero when the two segments are parallel or
            // collinear.
            double delta = determinant(bb.x - aa.x, cc.x - dd.x, bb.y - aa.y, cc.y - dd.y);
            // The tolerance is absolute, so it is compared against a value that grows with the
            // product of the segment lengths; parallel and collinear pairs, overlapping ones
            // included, are reported as not crossing.
            if (delta <= 1e-06 && delta >= -1e-06)    //delta接近0，说明l1与l2平行
            {
                return false;
            }
            // namenda is the parameter t along aa→bb; outside [0, 1] the crossing lies on the line
            // but beyond the first segment. Example: aa(0,0), bb(2,0), cc(1,-1), dd(1,1) give
            // delta -4 and namenda -2 / -4 = 0.5.
            double namenda = determinant(cc.x - aa.x, cc.x - dd.x, cc.y - aa.y, cc.y - dd.y) / delta;
            if (namenda > 1 || namenda < 0)
            {
                return false;
            }
            // miu is the parameter s along cc→dd; in the same example it is -2 / -4 = 0.5, so both
            // values are in range and the segments cross at (1,0). Endpoints count, since 0 and 1
            // pass.
            double miu = determinant(bb.x - aa.x, cc.x - aa.x, bb.y - aa.y, cc.y - aa.y) / delta;
            if (miu > 1 || miu < 0)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// 是否图形线段穿过界限
        /// </summary>
        /// <param name="ps"></param>
        /// <returns></returns>
        public bool 线段是否相交(List<Point3d2> ps)
        {
            // p1 is the closed five-point ring from GetPs, so the outer loop visits the four box
            // edges. ps is walked as an open polyline of consecutive pairs, so a ring must repeat
            // its first point for its closing edge to be tested, and fewer than two points give
            // false.
            List<Point3d2> p1 = GetPs();
            for (int i = 0; i < p1.Count - 1; i++)
            {
                Point3d2 aa = p1[i];
                Point3d2 bb = p1[i + 1];
                for (int j = 0; j < ps.Count - 1; j++)
                {
                    Point3d2 cc = ps[j];
                    Point3d2 dd = ps[j + 1];
                    if (intersect3(aa, bb, cc, dd))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        //多边形
        public LanriNex.Engine.CadDatOp.PolsDat polDat;

        /// <summary>
        /// Cached outline object built from this box's corners. Zoom, Offset and AddBox do not
        /// rebuild it, so call UpObj after changing the bounds.
        /// </summary>
        ObjVer _obj;
        public ObjVer objVer
        {
            get
            {
                if (_obj == null)
                {
                    UpObj();
                }
                return _obj;
            }
        }
        public ObjVer UpObj()
        {
            // Rebuilds the cached outline from the current bounds through GetPs, which also
            // refreshes the BoxPS cache.
            _obj = new ObjVer(this.GetPs(), (ObjDat)null);
            return _obj;
        }
        //缩小匹配
        public SortBox z配准纵横比_缩小(SortBox box)
        {
            // Both inputs are copied, so neither this box nor box changes; only the returned copy
            // is resized about its centre.
            SortBox b = new SortBox(this);
            SortBox ret = new SortBox(box);
            if (ret.WidthRatio > b.WidthRatio)
            {
                // ret.Height / HeightRatio * WidthRatio equals ret.Height * Width / Height of this
                // box, which is the width ret needs to match this box's shape; half the difference
                // is taken from each side. Example: this box 2x1 and box 4x1 give WidthRatio 0.8 >
                // 0.667, target width 2, zoom -1, result 2x1.
                double zoom = (ret.Height / b.HeightRatio * b.WidthRatio - ret.Width) * 0.5;
                ret.Zoom(zoom, 0);
            }
            else
            {
                // Here ret is relatively taller, so its height is cut to ret.Width * Height /
                // Width. Example: this box 2x1 and box 1x4 give target height 0.5, zoom (0.5 - 4)
                // * 0.5 = -1.75, result 1x0.5.
                double zoom = (ret.Width / b.WidthRatio * b.HeightRatio - ret.Height) * 0.5;
                ret.Zoom(0, zoom);
            }
            return ret;
        }
        //放大匹配
        public SortBox z配准纵横比_放大(SortBox box)
        {
            SortBox b = new SortBox(this);
            SortBox ret = new SortBox(box);
            // Mirror of the shrinking match: the side that is too short grows instead. Example:
            // this box 2x1 and box 1x1 give WidthRatio 0.5 < 0.667, target width 1 * 2 = 2, zoom
            // 0.5 per side, result 2x1.
            if (ret.WidthRatio < b.WidthRatio)
            {
                double zoom = (ret.Height / b.HeightRatio * b.WidthRatio - ret.Width) * 0.5;
                ret.Zoom(zoom, 0);
            }
            else
            {
                double zoom = (ret.Width / b.WidthRatio * b.HeightRatio - ret.Height) * 0.5;
                ret.Zoom(0, zoom);
            }
            return ret;
        }

        //宽比
        public double WidthRatio
        {
            get
            {
                // Share of the width in width plus height, from 0 to 1; a box with zero width and
                // zero height divides 0 by 0 and gives NaN.
                return Width / (Width + Height);
            }
        }
        //宽高之和
        public double Leng
        {
            get
            {
                return Width + Height;
            }
        }
        //高比
        public double HeightRatio
        {
            get
            {
                return Height / (Width + Height);
            }
        }
        /// <summary>
        /// Part boxes used by the overlap tests: only this box when polDat is null, otherwise the
        /// box of each entry in polDat.dats, in order.
        /// </summary>
        public List<SortBox> polBox
        {
            get
            {
                if (polDat == null)
                {
                    List<SortBox> vs = new List<SortBox>();
                    vs.Add(this);
                    return vs;
                }
                else
                {
                    List<SortBox> vs = new List<SortBox>();
                    foreach (ObjDat item in polDat.dats)
                    {
                        vs.Add(item.Version.box);
                    }
                    return vs;
                }
            }
        }

        /// <summary>
        /// 判断包围盒之间是否有重叠
        /// </summary>
        /// <param name="box"></param>
        /// <returns></returns>
        public bool 包围盒是否重叠(ObjVer obj, double rc = 0.0001)
        {
            // When either side has parts, every part of this box is tested against every part of
            // the other. The first overlapping pair ends the search, and false is returned only
            // when no pair overlaps.
            if (obj.box.polDat != null || this.polDat != null) //如果为多边形的包围盒类型，那么将采用组合判断办法
            {
                List<SortBox> rs = this.polBox;
                List<SortBox> rs2 = obj.box.polBox;
                foreach (SortBox item1 in rs)
                {
                    foreach (SortBox item2 in rs2)
                    {
                        if (item1.包围盒是否重叠(item2, rc))
                        {
                            return true;
                        }
                    }
                }
                return false;
            }
            // Neither side has parts, so the plain rectangle test is used.
            return 包围盒是否重叠(obj.box, rc);
        }
        /// <summary>
        /// 重叠或碰到边界算作相交
        /// </summary>
        /// <param name="t"></param>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static bool 包围盒是否交叉(ObjVer t, ObjVer obj, double rc = 0.0001)
        {
            // The rectangle check is a quick filter and always uses 0.0001, not rc; the edges and
            // distances are examined only when it passes.
            if (t.包围盒是否重叠(obj, 0.0001))
            {
                // Each ring from GetPs repeats its first point, so the pairs (i-1, i) cover all
                // four edges of each box.
                List<Point3d2> ps1 = obj.box.GetPs();//多边形已经包含前后封闭
                List<Point3d2> ps2 = t.box.GetPs();//多边形已经包含前后封闭
                for (int i = 1; i < ps1.Count; i++)
                {
                    for (int j = 1; j < ps2.Count; j++)
                    {
                        // Any non-null result from GetLineIntersect with tolerance 1e-08 is taken
                        // as a crossing of one edge pair.
                        var ret = LineMath1.GetLineIntersect(ps1[i - 1], ps1[i], ps2[j - 1], ps2[j], 1e-08);
                        if (ret != null)
                        {
                            return true; //已经有交叉了
                        }
                    }
                }
                // With no edge crossing, the shapes still count as touching when their vertex
                // lists ps lie closer than twice rc. PolToPolDisPoint may stop as soon as it finds
                // a distance below rc.
                if (SortBox.PolToPolDisPoint(t.ps, obj.ps, rc) < rc * 2) //最后只要小于设置的最小距离，那么也返回真
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// 多边形对多边形之间的最近距离
        /// </summary>
        /// <param name="ps1"></param>
        /// <param name="ps2"></param>
        /// <param name="mindis"></param>
        /// <returns></returns>
        public static double PolToPolDisPoint(List<Point3d2> ps1, List<Point3d2> ps2, double mindis)
        {
            // Starts at double.MaxValue, which is also the result when both lists are empty.
            double min = double.MaxValue;
            // Measures each vertex of ps1 against the segments of ps2, then each vertex of ps2
            // against ps1. For segments that do not cross, the closest distance between them is
            // reached at an endpoint of one of them, so checking vertices against segments in both
            // directions covers that case.
            foreach (Point3d2 item in ps1)
            {
                double dis = GetPointToPolDis(item, ps2, mindis);
                if (min > dis)
                {
                    min = dis;
                }
                // Early exit: any distance below mindis is returned at once, so a result under
                // mindis is only an upper bound, not the true minimum.
                if (min < mindis)
                {
                    return min;
                }
            }
            foreach (Point3d2 item in ps2)
            {
                double dis = GetPointToPolDis(item, ps1, mindis);
                if (min > dis)
                {
                    min = dis;
                }
                if (min < mindis)
                {
                    return min;
                }
            }
            return min;
        }
        /// <summary>
        /// 多边形到点的最小距离，多边形要首尾相连
        /// </summary>
        /// <param name="v"></param>
        /// <param name="ps"></param>
        /// <param name="mindis"></param>
        /// <returns></returns>
        public static double GetPointToPolDis(Point3d2 v, List<Point3d2> ps, double mindis)
        {
            // A polygon with fewer than two points has no segment and yields double.MaxValue.
            double min = double.MaxValue;
            Point3d2 tm = default(Point3d2);
            for (int i = 1; i < ps.Count; i++)
            {
                // Each pair (i-1, i) is one segment, so the closing edge is measured only when the
                // last point repeats the first; the nearest point written to tm is not used.
                double dis = LineMath.GetPointXJ(ps[i - 1], ps[i], v, out tm);
                if (min > dis)
                {
                    min = dis;
                }
                // Same early exit as PolToPolDisPoint, which relies on it to stop scanning.
                if (min < mindis) //最后只要小于设置的最小距离，那么也返回真
                {
                    return min;
                }
            }
            return min;
        }

        /// <summary>
        /// 取重叠包围盒数据
        /// </summary>
        /// <param name="objs"></param>
        /// <returns></returns>
        public List<ObjDat> 取重叠对象(List<ObjDat> objs, ObjDat 排除 = null)
        {
            List<ObjDat> vs = new List<ObjDat>();
            foreach (var item in objs)
            {
                // Each object is tested through its Version, so part boxes in polDat are taken
                // into account.
                if (包围盒是否重叠(item.Version))
                {
                    vs.Add(item);
                }
            }
            if (排除 != null)
            {
                // List.Remove drops only the first matching entry and does nothing if 排除 was not
                // among the overlaps.
                vs.Remove(排除);
            }
            return vs;
        }
        /// <summary>
        /// 是否包含对象
        /// </summary>
        /// <param name="p"></param>
        /// <returns></returns>
        public bool 是否包含(Point3d2 p)
        {
            // Tests the point against the closed five-point ring of the box;
            // GisBool.PointInPolygon decides how points on an edge count.
            return GisBool.PointInPolygon(p, this.GetPs().ToArray());
        }
        /// <summary>
        /// 是否全部包含该包围盒
        /// </summary>
        /// <param name="p"></param>
        /// <returns></returns>
        public bool 是否包含(SortBox box)
        {
            // All five points of box's ring are tested, the first corner twice, and any corner
            // outside ends the loop with false. The ring of this box is rebuilt on each pass.
            foreach (var item in box.GetPs())
            {
                if (!GisBool.PointInPolygon(item, this.GetPs().ToArray()))
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// 取重叠包围盒数据
        /// </summary>
        /// <param name="objs"></param>
        /// <returns></returns>
        public List<Entity> 包围盒是否重叠(List<Entity> ens, double rc = 0.0001)
        {
            List<Entity> vs = new List<Entity>();
            foreach (var item in ens)
            {
                // Each entity's box is taken fresh from its GeometricExtents on every call.
                if (包围盒是否重叠(new SortBox(item), rc))
                {
                    vs.Add(item);
                }
            }
            return vs;
        }
        /// <summary>
        /// 判断之间是否有重叠
        /// </summary>
        public bool 包围盒是否重叠(SortBox box, double rc = 0.0001)
        {
            // Interval overlap: only this box is widened by rc on every side before the intervals
            // are intersected. Example: this box spans x 0..1, box spans x 1.00005..2, and rc is
            // 0.0001, so minX = 1.00005, maxx = 1.0001, and x overlaps.
            double minX = Math.Max(this.minX - rc, box.minX);
            double miny = Math.Max(this.minY - rc, box.minY);
            double maxx = Math.Min(this.maxX + rc, box.maxX);
            double maxy = Math.Min(this.maxY + rc, box.maxY);
            if (minX <= maxx)
            {
                if (miny <= maxy)
                {
                    return true;
                }
            }
            // These checks run only when the widened intervals did not both overlap: first each
            // box's centre is tested inside the other's rectangle, then each corner.
            if (GisBool.PointInMatrix(box.CenV3d, new Matrix(this.minX, this.minY, this.maxX, this.maxY)))
            {
                return true;
            }
            if (GisBool.PointInMatrix(this.CenV3d, new Matrix(box.minX, box.minY, box.maxX, box.maxY)))
            {
                return true;
            }
            //判断两点是否在内为另一个矩阵区域范围内
            Point3d2[] ps = box.BoxPS;
            for (int i = 0; i < ps.Length; i++)
            {
                if (GisBool.PointInMatrix(ps[i], new Matrix(this.minX, this.minY, this.maxX, this.maxY)))
                {
                    return true;
                }
            }
            ps = this.BoxPS;
            for (int i = 0; i < ps.Length; i++)
            {
                if (GisBool.PointInMatrix(ps[i], new Matrix(box.minX, box.minY, box.maxX, box.maxY)))
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// 将边界值缩放
        /// </summary>
        /// <param name="zoom"></param>
        public void Zoom(double zoom)
        {
            // Scales about the centre, with each side moving by half the growth. Example: width 10
            // and zoom 1.2 give x = 12, so minX drops by 1 and maxX rises by 1; a factor below 1
            // shrinks the box.
            double x = this.Width * zoom;
            double y = this.Height * zoom;
            Zoom((x - Width) * 0.5, (y - Height) * 0.5);
        }
        public void ZoomWidth(double expW)
        {
            double f = expW / this.Width;
            double h = this.Height * f;
            this.Zoom(expW, h);
        }
        public void ZoomHeight(double expH)
        {
            double f = expH / this.Height;
            double w = this.Width * f;
            this.Zoom(w, expH);
        }

        public void Zoom(double expX, double expY)
        {
            // Adds expX to both horizontal sides and expY to both vertical sides, so the centre
            // stays put and the width grows by 2 * expX. Negative values shrink the box, and
            // shrinking by more than half its size makes min exceed max.
            this.minX -= expX;
            this.minY -= expY;
            this.maxX += expX;
            this.maxY += expY;
        }

        /// <summary>
        /// 偏移包围盒。
        /// </summary>
        /// <param name="beY"></param>
        public void Offset(double x, double y)
        {
            // Moves all four bounds by the same amounts, so width and height stay the same; the
            // objVer and BoxPS caches are not updated.
            this.minY += y;
            this.maxY += y;
            this.minX += x;
            this.maxX += x;
        }
        /// <summary>
        /// 偏移包围盒。
        /// </summary>
        /// <param name="beY"></param>
        public void Offset(Point3d2 v)
        {
            Offset(v.x, v.y);
        }

        public void OffsetCen(Point3d2 newCen)
        {
            // The shift carries the current centre onto newCen; the size is unchanged.
            double dsy = newCen.y - this.CenY;
            double dsx = newCen.x - this.CenX;
            this.Offset(dsx, dsy);
        }
        /// <summary>
        /// 宽度
        /// </summary>
        public double Width
        {
            get
            {
                return this.maxX - this.minX;
            }
        }
        /// <summary>
        /// 最大的宽度和高度
        /// </summary>
        public double maxWidthorHeight
        {
            get
            {
                return Math.Max(this.Width, this.Height);
            }
        }
        /// <summary>
        /// 高度
        /// </summary>
        public double Height
        {
            get
            {
                return this.maxY - this.minY;
            }
        }
        public Point3d2 CenV3d
        {
            get
            {
                return new Point3d2(CenX, CenY);
            }
        }
        /// <summary>
        /// 中心Y坐标
        /// </summary>
        public double CenY
        {
            get
            {
                // Midpoint of the bounds, computed as min plus half the height.
                return this.minY + (this.maxY - this.minY) * 0.5;
            }
        }
        /// <summary>
        /// 中心X坐标
        /// </summary>
        public double CenX
        {
            get
            {
                return this.minX + (this.maxX - this.minX) * 0.5;
            }
        }
        /// <summary>
        /// 左上角
        /// </summary>
        public Point2d TopLeft
        {
            get
            {
                // Corner properties build a new value from the current bounds on each read; the
                // Point2d ones use the AutoCAD type, and the V3D ones use Point3d2 with the same
                // corners.
                return new Point2d(minX, maxY);
            }
        }
        /// <summary>
        /// 右上角
        /// </summary>
        public Point2d TopRight
        {
            get
            {
                return new Point2d(maxX, maxY);
            }
        }
        /// <summary>
        /// 左下角
        /// </summary>
        public Point2d BotLeft
        {
            get
            {
                return new Point2d(minX, minY);
            }
        }
        /// <summary>
        /// 右下角
        /// </summary>
        public Point2d BotRight
        {
            get
            {
                return new Point2d(maxX, minY);
            }
        }
        /// <summary>
        /// 左上角
        /// </summary>
        public Point3d2 TopLeftV3D
        {
            get
            {
                return new Point3d2(minX, maxY);
            }
        }
        /// <summary>
        /// 右上角
        /// </summary>
        public Point3d2 TopRightV3D
        {
            get
            {
                return new Point3d2(maxX, maxY);
            }
        }
        /// <summary>
        /// 左下角
        /// </summary>
        public Point3d2 BotLeftV3D
        {
            get
            {
                return new Point3d2(minX, minY);
            }
        }
        /// <summary>
        /// 右下角
        /// </summary>
        public Point3d2 BotRightV3D
        {
            get
            {
                return new Point3d2(maxX, minY);
            }
        }
        /// <summary>
        /// 验证该数据是否为极值
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private bool IsInvalidValue(double value)
        {
            // Flags NaN and the double.MaxValue and double.MinValue seeds that the list
            // constructors start from, since these are not real coordinates.
            if (value == double.MaxValue || value == double.MinValue)
            {
                return true;
            }
            else
            {
                if (double.IsNaN(value))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        public static SortBox ForEns(List<Entity> ens)
        {
            // Null or empty input gives null rather than an empty box, so callers must check the
            // result.
            if (ens == null || ens.Count == 0)
            {
                return null;
            }
            SortBox box = new SortBox(ens[0]);
            // A flat first box gets 0.00001 added above and below, 0.00002 in all. AddBox only
            // widens, so the merged height is then at least 0.00002; a zero width gets no such
            // treatment.
            if (box.Height == 0)
            {
                box.Zoom(0, 0.00001);
            }
            for (int i = 1; i < ens.Count; i++)
            {
                box.AddBox(new SortBox(ens[i]));
            }
            return box;
        }
        public static SortBox ForBoxs(List<SortBox> boxs)
        {
            SortBox box = null;
            foreach (var item in boxs)
            {
                if (box == null)
                {
                    // The first box itself, not a copy, becomes the result, so AddBox widens that
                    // instance in place; an empty list returns null.
                    box = item;
                }
                else
                {
                    box.AddBox(item);
                }
            }
            return box;
        }
        //合并包围盒
        public void AddBox(SortBox box)
        {
            // Each bound takes the outer value, which gives the smallest box that holds both; box
            // is not changed.
            if (this.minX > box.minX)
            {
                this.minX = box.minX;
            }
            if (this.minY > box.minY)
            {
                this.minY = box.minY;
            }
            if (this.maxX < box.maxX)
            {
                this.maxX = box.maxX;
            }
            if (this.maxY < box.maxY)
            {
                this.maxY = box.maxY;
            }
        }
        public double tagDouble;
        public double minX;
        public double minY;
        public double maxX;
        public double maxY;
        /// <summary>
        /// The box of one entity, from its geometric extents.
        /// </summary>
        public SortBox(Entity en)
        {
            // Only X and Y of the AutoCAD extents are kept; Z is dropped.
            Extents3d e = en.GeometricExtents;
            this.minX = e.MinPoint.X;
            this.minY = e.MinPoint.Y;
            this.maxX = e.MaxPoint.X;
            this.maxY = e.MaxPoint.Y;
        }
        /// <summary>
        /// A copy, so moving or zooming it leaves box unchanged.
        /// </summary>
        public SortBox(SortBox box)
        {
            this.minX = box.minX;
            this.minY = box.minY;
            this.maxX = box.maxX;
            this.maxY = box.maxY;
        }
        /// <summary>
        /// Forwards the points to the List&lt;Point3d2&gt; constructor.
        /// </summary>
        public SortBox(params Point3d2[] ps) : this(ps.ToList())
        {
        }
        /// <summary>
        /// The box of the object's vertices (its Version must have been read).
        /// </summary>
        public SortBox(ObjDat obj) : this(obj.Version.box)
        {
        }
        public SortBox(NetTopologySuite.Geometries.Envelope env)
        {
            // Copies the NetTopologySuite envelope bounds as they are.
            this.minX = env.MinX;
            this.minY = env.MinY;
            this.maxX = env.MaxX;
            this.maxY = env.MaxY;
        }
        public SortBox(List<Entity> ens)
        {
            // The seeds are inverted so that any real coordinate replaces them. An empty list
            // keeps them, and Width and Height then overflow to negative infinity.
            this.minX = double.MaxValue;
            this.minY = double.MaxValue;
            this.maxX = double.MinValue;
            this.maxY = double.MinValue;
            var vs = new List<SortBox>();
            foreach (var item in ens)
            {
                vs.Add(new SortBox(item));
            }
            if (vs.Count != 0)
            {
                // Seeding from the first box and then scanning every box, the first included,
                // gives the same bounds as scanning alone; the seed only replaces the sentinels
                // when the list is not empty.
                var v = vs[0];
                this.minX = v.minX;
                this.minY = v.minY;
                this.maxX = v.maxX;
                this.maxY = v.maxY;
            }
            foreach (var item in vs)
            {
                if (this.minX > item.minX)
                {
                    this.minX = item.minX;
                }
                if (this.minY > item.minY)
                {
                    this.minY = item.minY;
                }
                if (this.maxX < item.maxX)
                {
                    this.maxX = item.maxX;
                }
                if (this.maxY < item.maxY)
                {
                    this.maxY = item.maxY;
                }
            }
        }
        public SortBox(Point3d[] ps)
        {
            // Same inverted seeds, and each point can only pull the bounds outward. Example:
            // points (1,5) and (3,2) give minX 1, maxX 3, minY 2, maxY 5.
            this.minX = double.MaxValue;
            this.minY = double.MaxValue;
            this.maxX = double.MinValue;
            this.maxY = double.MinValue;
            foreach (Point3d item in ps)
            {
                if (this.minX > item.X)
                {
                    this.minX = item.X;
                }
                if (this.minY > item.Y)
                {
                    this.minY = item.Y;
                }
                if (this.maxX < item.X)
                {
                    this.maxX = item.X;
                }
                if (this.maxY < item.Y)
                {
                    this.maxY = item.Y;
                }
            }
        }
        public SortBox(List<Point3d2> ps)
        {
            // Same seeding as the Point3d constructor; an empty list leaves the sentinels in
            // place.
            this.minX = double.MaxValue;
            this.minY = double.MaxValue;
            this.maxX = double.MinValue;
            this.maxY = double.MinValue;
            try
            {
                foreach (Point3d2 item in ps)
                {
                    if (this.minX > item.X)
                    {
                        this.minX = item.X;
                    }
                    if (this.minY > item.Y)
                    {
                        this.minY = item.Y;
                    }
                    if (this.maxX < item.X)
                    {
                        this.maxX = item.X;
                    }
                    if (this.maxY < item.Y)
                    {
                        this.maxY = item.Y;
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
        public SortBox(List<SortBox> boxs)
        {
            // An empty list leaves the inverted seeds in place.
            this.minX = double.MaxValue;
            this.minY = double.MaxValue;
            this.maxX = double.MinValue;
            this.maxY = double.MinValue;
            if (boxs.Count != 0)
            {
                var box = boxs[0];
                minX = box.minX;
                minY = box.minY;
                maxX = box.maxX;
                maxY = box.maxY;
            }
            foreach (var item in boxs)
            {
                if (this.minX > item.minX)
                {
                    this.minX = item.minX;
                }
                if (this.minY > item.minY)
                {
                    this.minY = item.minY;
                }
                if (this.maxX < item.maxX)
                {
                    this.maxX = item.maxX;
                }
                if (this.maxY < item.maxY)
                {
                    this.maxY = item.maxY;
                }
            }
        }
        public SortBox(List<ObjDat> list)
        {
            this.minX = double.MaxValue;
            this.minY = double.MaxValue;
            this.maxX = double.MinValue;
            this.maxY = double.MinValue;
            if (list.Count != 0)
            {
                // Reads each object's Version.box, so every Version must be available.
                var box = list[0].Version.box;
                minX = box.minX;
                minY = box.minY;
                maxX = box.maxX;
                maxY = box.maxY;
            }
            foreach (var item in list)
            {
                var box = item.Version.box;
                if (this.minX > box.minX)
                {
                    this.minX = box.minX;
                }
                if (this.minY > box.minY)
                {
                    this.minY = box.minY;
                }
                if (this.maxX < box.maxX)
                {
                    this.maxX = box.maxX;
                }
                if (this.maxY < box.maxY)
                {
                    this.maxY = box.maxY;
                }
            }
        }
        /// <summary>
        /// Ring cache filled only by GetPs; it is not cleared when the bounds change.
        /// </summary>
        Point3d2[] boxPoints;
        public Point3d2[] BoxPS
        {
            get
            {
                if (boxPoints == null)
                {
                    this.GetPs();
                }
                return boxPoints;
            }
        }
        public List<Point3d2> GetPs()
        {
            List<Point3d2> vs = new List<Point3d2>();
            // Counter-clockwise ring that starts and ends at the bottom-left corner, so
            // consecutive pairs give all four edges and the segment loops need no wrap-around.
            vs.Add(new Point3d2(minX, minY, 0));
            vs.Add(new Point3d2(maxX, minY, 0));
            vs.Add(new Point3d2(maxX, maxY, 0));
            vs.Add(new Point3d2(minX, maxY, 0));
            vs.Add(new Point3d2(minX, minY, 0));
            // Refreshes the BoxPS cache as a side effect on every call.
            boxPoints = vs.ToArray();
            return vs;
        }
        public string GetTFH(int backBit = 1, int nextValue = 100, string fgf = "，")
        {
            string ret = "";
            List<string> vs;
            {
                var rs = new List<string>();
                // Corners go in the order bottom-left, bottom-right, top-left, top-right; backBit
                // and nextValue are passed straight to TFHOp.GetTFH.
                rs.Add(ValneBex.TFHOp.GetTFH(BotLeft.X, BotLeft.Y, backBit, nextValue));
                rs.Add(ValneBex.TFHOp.GetTFH(BotRight.X, BotRight.Y, backBit, nextValue));
                rs.Add(ValneBex.TFHOp.GetTFH(TopLeft.X, TopLeft.Y, backBit, nextValue));
                rs.Add(ValneBex.TFHOp.GetTFH(TopRight.X, TopRight.Y, backBit, nextValue));
                // Duplicates are dropped, so a box whose corners all map to the same code returns
                // that single code with no separator.
                vs = rs.Distinct(t => t).ToList();
            }
            // Puts fgf only between items, never after the last one.
            for (int i = 0; i < vs.Count; i++)
            {
                ret += vs[i];
                if (i < vs.Count - 1)
                {
                    ret += fgf;
                }
            }
            return ret;
        }
        public override string ToString()
        {
            // Shows only the size, not the position.
            return string.Format("W:{0} H:{1}", Width, Height);
        }
        public string GetTFH(bool 是否颠倒, int 分幅大小, int 小数点位, int 保留小数点, int 分幅大小Y, int 小数点位Y, int 保留小数点Y, int 横向删字, int 纵向删字, int 最大保留数量, string fgf = ",")
        {
            List<string> rs = new List<string>();
            rs.Add(ValneBex.TFHOp.GetTFH(是否颠倒, BotLeft.X, BotLeft.Y, 分幅大小, 小数点位, 保留小数点, 分幅大小Y, 小数点位Y, 保留小数点Y, 横向删字, 纵向删字));
            // 最大保留数量 caps how many corners are coded, in the order bottom-left, bottom-right,
            // top-left, top-right; any value below 2 still codes bottom-left.
            if (最大保留数量 >= 2)
            {
                rs.Add(ValneBex.TFHOp.GetTFH(是否颠倒, BotRight.X, BotRight.Y, 分幅大小, 小数点位, 保留小数点, 分幅大小Y, 小数点位Y, 保留小数点Y, 横向删字, 纵向删字));
            }
            if (最大保留数量 >= 3)
            {
                rs.Add(ValneBex.TFHOp.GetTFH(是否颠倒, TopLeft.X, TopLeft.Y, 分幅大小, 小数点位, 保留小数点, 分幅大小Y, 小数点位Y, 保留小数点Y, 横向删字, 纵向删字));
            }
            if (最大保留数量 >= 4)
            {
                rs.Add(ValneBex.TFHOp.GetTFH(是否颠倒, TopRight.X, TopRight.Y, 分幅大小, 小数点位, 保留小数点, 分幅大小Y, 小数点位Y, 保留小数点Y, 横向删字, 纵向删字));
            }
            string ret = "";
            // Same de-duplication and join as the other overload, but the default separator is an
            // ASCII comma rather than a full-width one.
            List<string> vs = rs.Distinct(t => t).ToList();
            for (int i = 0; i < vs.Count; i++)
            {
                ret += vs[i];
                if (i < vs.Count - 1)
                {
                    ret += fgf;
                }
            }
            return ret;
        }
        public string GetTFH()
        {
            // Every setting is read from AppState.AppConfig at each call.
            return this.GetTFH(AppState.AppConfig.TFH颠倒XY, AppState.AppConfig.TFH分幅大小X, AppState.AppConfig.TFH小数点位X, AppState.AppConfig.TFH保留小数点X, AppState.AppConfig.TFH分幅大小Y, AppState.AppConfig.TFH小数点位Y, AppState.AppConfig.TFH保留小数点Y, AppState.AppConfig.TFH删除X前缀, AppState.AppConfig.TFH删除Y前缀, AppState.AppConfig.TFH最大保留数量);
        }
    }
}
