/*
 * Planar geometry helpers for point lists whose points may carry a bulge, so a segment can be a
 * straight line or an arc. Distance sends a point with a nonzero bulge to the arc-length routine,
 * so polyline lengths and nearest-point searches count arcs. Signed angles, rotation and extension
 * build on each other; GetMaxArgeIndex walks a closed ring (last point repeating the first) to
 * find a vertex with a real bend. GetBeelineBox and GetIntersectionBox cut an infinite line
 * against each segment and keep two hits. Expression strings are evaluated either through
 * DataTable.Compute or by compiling C# in memory.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.CodeDom.Compiler;
using System.Data;
using Microsoft.CSharp;
using CoreSYS;
using GisMath;
using PartStrings;

namespace ValneBex.GisBase
{
    public partial class Cal
    {
        #region Func

        public partial class temzz
        {
            /// <summary>
            /// Per-vertex record for DistanceQZ2: p is the vertex index, xdis/ydis are absolute
            /// offsets from the test point, and xbl/ybl are those offsets divided by the width and
            /// height.
            /// </summary>
            public int p;
            public double xdis;
            public double xbl;
            public double ydis;
            public double ybl;
            /// <summary>
            /// The parameter order is xdis, ydis, xbl, ybl, which differs from the order the fields
            /// are declared in.
            /// </summary>
            public temzz(int p, double xdis, double ydis, double xbl, double ybl)
            {
                this.p = p;
                this.xdis = xdis;
                this.ydis = ydis;
                this.xbl = xbl;
                this.ybl = ybl;
            }
        }
        /// <summary>
        /// Evaluates the expression with DataTable.Compute and returns the result as text. For
        /// example, "1+2*3" gives "7". Any exception, such as a syntax error, returns a fixed entry
        /// from the string table instead.
        /// </summary>
        public static string CpuExp(string exp)
        {
            DataTable dt = new DataTable();
            try
            {
                var obj = dt.Compute(exp, null);
                return obj.ToString();
            }
            catch (Exception)
            {
                return LanveRixStrings.Get(5362);
            }
        }
        public static double CpuExpD(string exp)
        {
            // Text that doesn't parse as a double gives 0, so a nonnumeric result can't be told
            // apart from a real zero.
            if (double.TryParse(CpuExp(exp), out var v)) return v;
            return 0;
        }
        /// <summary>
        /// Finds two points with the same X. x1 sits x2x above a, and x2 sits x1x below a. The span
        /// x1x2 is split in proportion to the tangents of the angles that ab and ac make with the x
        /// axis. Example: a=(0,0), b=(1,1), c=(1,-1), x1x2=2. Both angles are 45°, so x2x=1 and
        /// x1x=1, and x1b=1/tan45°=1. This gives x1=(1,1) and x2=(1,-1). A zero-length ab makes
        /// Abs(0)/0 NaN.
        /// </summary>
        public static void GetX1X2(V3d a, V3d b, V3d c, double x1x2, out V3d x1, out V3d x2)
        {
            x2 = new V3d();
            // rb converts degrees to radians and ribl converts radians to degrees. The angles are
            // stored in degrees and converted back before Tan.
            double rb = Math.PI / 180.0;
            double ribl = 180 / Math.PI;
            var ab2 = Math.Sqrt(Math.Pow(b.X - a.X, 2) + Math.Pow(b.Y - a.Y, 2));
            var AngleAB2 = Math.Acos(Math.Abs(b.X - a.X) / ab2) * ribl;
            var ac2 = Math.Sqrt(Math.Pow(c.X - a.X, 2) + Math.Pow(c.Y - a.Y, 2));
            var AngleAC2 = Math.Acos(Math.Abs(c.X - a.X) / ac2) * ribl;
            // With equal angles, the tangents cancel and x2x is half of x1x2.
            double x2x = x1x2 * Math.Tan(AngleAB2 * rb) / (Math.Tan(AngleAB2 * rb) + Math.Tan(AngleAC2 * rb));
            var x1x = x1x2 - x2x;
            // x1b is the horizontal run along ab needed to rise x2x. The two checks below put it
            // on the same side of a as b.
            double x1b = x2x / Math.Tan(AngleAB2 * rb);
            x1 = new V3d();
            if (b.X >= a.X)
                x1.X = a.X + x1b;
            if (b.X < a.X)
                x1.X = a.X - x1b;
            x1.Y = a.Y + x2x;
            x2.X = x1.X;
            x2.Y = a.Y - x1x;
        }
        /// <summary>
        /// 计算角度
        /// </summary>
        public static double From0to360(double ang)
        {
            // Only one 360 step is applied in each direction, so only inputs in [-360, 720) land
            // in [0, 360). For example, -30 becomes 330 and 370 becomes 10, but 725 stays at 365.
            if (ang >= 360)
                ang -= 360;
            if (ang < 0)
                ang += 360;
            return ang;
        }
        /// <summary>
        /// Splits the circle into num equal sectors and snaps startAng to the centre of the sector
        /// containing it. The sector centres are ang plus whole multiples of 360/num. Example:
        /// ang=10, num=8, startAng=50. The width is 45 and startDegree is 347.5. At i=2 the sector
        /// is 32.5..77.5, so the result is 55, which is 10+45. The tests are strict, so a startAng
        /// lying exactly on a boundary matches no sector and gives 0.
        /// </summary>
        public static Angle GetApproachingAngle(double ang, int num, double startAng)
        {
            //起始角度
            Angle angle = Angle.FromDegrees(ang);
            //热区一度角度
            double 一等分角度 = 360.0 / num;
            //起始度数
            double startDegree = angle.Degrees360;

            // Both angles pass through Degrees360, so they are compared on the same scale.
            startAng = Angle.FromDegrees(startAng).Degrees360;

            // Shifting back by half a sector makes each sector centred on one of the snap
            // directions rather than starting at it.
            startDegree -= 一等分角度 * 0.5;
            if (startDegree < 0)
            {
                startDegree += 360;
            }

            for (int i = 0; i < num; i++)
            {
                // startDegree is in [0, 360) and i-1 runs from -1 to num-2, so a single From0to360
                // wrap keeps both bounds in range.
                var one = From0to360(startDegree + 一等分角度 * (i - 1));
                var sec = From0to360(startDegree + 一等分角度 * (i));

                // A sector that wraps past 360 holds the angles above its start or below its end.
                if (one <= sec ? startAng > one && startAng < sec : startAng > one || startAng < sec)
                {
                    return Angle.FromDegrees360(From0to360(one + 一等分角度 * 0.5));
                }
            }
            return Angle.FromDegrees360(0);
        }

        /// <summary>
        /// 计算鼠标点到最近的角度之间的线VECTOR
        /// </summary>
        /// <param name="v1">最近的VECTOR</param>
        /// <param name="v2">最近的VECTOR</param>
        /// <param name="mouseP">鼠标点</param>
        public static V3d GetApproachingVector3d(V3d v1, V3d v2, V3d mouseP)
        {
            // The result keeps the distance from v2 to the mouse point but snaps its direction to
            // one of 8 directions, 45° apart, aligned with the direction v1→v2. Distance uses v2's
            // bulge, so a bulged v2 measures an arc here.
            var dis = Distance(v2, mouseP);

            V3d v11 = new V3d(v2.x + 100, v2.y);

            // Pairing o with o+(100,0) gives the signed angle of v1→v2 measured from the +x axis.
            var ang1 = angle(v1, new V3d(v1.x + 100, v1.y), v2);
            var ang22 = angle(v2, v11, mouseP);
            var ang33 = GetApproachingAngle(ang1.Degrees, 8, ang22.Degrees);
            // Places a point dis along +x from v2, then turns it about v2 by the snapped angle.
            return Rotate(v2, ang33, new V3d(v2.x + dis, v2.y));
        }
        /// <summary>
        /// 计算弧长
        /// </summary>
        public static double DistanceAngleBulge(V3d v1, V3d v2, double bulge)
        {
            BulgePar par;
            // Same result, discarding the intermediate values.
            return DistanceAngleBulge(v1, v2, bulge, out par);
        }
        /// <summary>
        /// Arc length of a bulged segment, using the bulge convention that the included angle is
        /// 4·atan(|bulge|). Radius = (chord/2) / sin(angle/2). Example: bulge 1 gives angle π (a
        /// semicircle); with chord 2, R=1, the centre is the chord midpoint, the sweep is about
        /// 180°, and the length is about π. par receives every intermediate value.
        /// </summary>
        public static double DistanceAngleBulge(V3d v1, V3d v2, double bulge, out BulgePar par)
        {
            par = new BulgePar();
            par.dConvexityDegree = bulge;

            // A zero bulge returns the straight distance, and par keeps only dConvexityDegree.
            if (0 == par.dConvexityDegree) return Cal.Distance2(v1, v2);
            par.theta_degree = 4 * Math.Atan(Math.Abs(par.dConvexityDegree));
            par.dStarX = v1.x;
            par.dStarY = v1.y;
            par.dEndX = v2.x;
            par.dEndY = v2.y;

            par.dLength = Math.Sqrt(Math.Pow(par.dStarX - par.dEndX, 2) + Math.Pow(par.dStarY - par.dEndY, 2));

            par.dfR = Math.Abs(0.5 * par.dLength / Math.Sin(0.5 * par.theta_degree));       //半径

            par.k = (par.dEndY - par.dStarY) / (par.dEndX - par.dStarX);

            // Both candidate centres lie on the chord's perpendicular bisector at distance R from
            // the endpoints. Substituting the bisector line into the circle equation gives a
            // quadratic in x, and the two roots are the candidates.
            if (par.k != 0)
            {
                par.k_verticle = -1 / par.k;
                par.mid_x = (par.dStarX + par.dEndX) / 2.0;
                par.mid_y = (par.dStarY + par.dEndY) / 2.0;
                par.a = 1 + par.k_verticle * par.k_verticle;
                par.b = -2 * par.mid_x - par.k_verticle * par.k_verticle * (par.dStarX + par.dEndX);
                par.c = par.mid_x * par.mid_x + par.k_verticle * par.k_verticle * (par.dStarX + par.dEndX) * (par.dStarX + par.dEndX) / 4.0 - (par.dfR * par.dfR - ((par.mid_x - par.dStarX) * (par.mid_x - par.dStarX) + (par.mid_y - par.dStarY) * (par.mid_y - par.dStarY)));
                par.dCenterX1 = (-1 * par.b + Math.Sqrt(par.b * par.b - 4 * par.a * par.c)) / (2 * par.a);
                par.dCenterX2 = (-1 * par.b - Math.Sqrt(par.b * par.b - 4 * par.a * par.c)) / (2 * par.a);

                par.dCenterY1 = par.k_verticle * par.dCenterX1 - par.k_verticle * par.mid_x + par.mid_y;
                par.dCenterY2 = par.k_verticle * par.dCenterX2 - par.k_verticle * par.mid_x + par.mid_y;
            }
            else
            {
                // For a horizontal chord, the candidates sit straight above and below the
                // midpoint, offset by sqrt(R² − (chord/2)²).
                par.dCenterX1 = (par.dStarX + par.dEndX) / 2;
                par.dCenterX2 = (par.dStarX + par.dEndX) / 2;
                par.dCenterY1 = par.dStarY + Math.Sqrt(par.dfR * par.dfR - (par.dStarX - par.dEndX) * (par.dStarX - par.dEndX) / 4);
                par.dCenterY2 = par.dEndY - Math.Sqrt(par.dfR * par.dfR - (par.dStarX - par.dEndX) * (par.dStarX - par.dEndX) / 4);
            }

            // |bulge| ≤ 1 means an included angle of at most 180°, so this is the minor arc.
            if (Math.Abs(par.dConvexityDegree) <= 1)
            {
                par.isMinorArc = true;
            }
            else { par.isMinorArc = false; }

            // The code tags a negative bulge as direction 2 and a positive bulge as direction 3.
            if (0 > par.dConvexityDegree)
            {
                par.direction = 2;
            }
            else { par.direction = 3; }

            // Angle of the chord from +x in degrees. Acos gives 0..180, and the sign is flipped
            // below when the chord points downward, so the range becomes (-180, 180].
            par.angleChordX = Math.Acos((1 * (par.dEndX - par.dStarX) +
                0 * (par.dEndY - par.dStarY)) / par.dLength) * 180 / Math.PI;

            if (par.dEndY - par.dStarY < 0)
            {
                par.angleChordX *= -1;
            }

            // The chord's heading (upper half-plane or not), the bulge sign and minor versus major
            // arc together select which root is the centre. Flipping any one of these swaps the
            // choice.
            if (par.angleChordX > 0 && par.angleChordX < 180 || par.angleChordX == 180)
            {
                if (par.direction == 2)
                {
                    if (par.isMinorArc)
                    {
                        par.dCenterX = par.dCenterX1;
                        par.dCenterY = par.dCenterY1;
                    }
                    else
                    {
                        par.dCenterX = par.dCenterX2;
                        par.dCenterY = par.dCenterY2;
                    }
                }
                else if (par.direction == 3)
                {
                    if (par.isMinorArc)
                    {
                        par.dCenterX = par.dCenterX2;
                        par.dCenterY = par.dCenterY2;
                    }
                    else
                    {
                        par.dCenterX = par.dCenterX1;
                        par.dCenterY = par.dCenterY1;
                    }
                }
            }
            else
            {
                if (par.direction == 2)
                {
                    if (!par.isMinorArc)
                    {
                        par.dCenterX = par.dCenterX1;
                        par.dCenterY = par.dCenterY1;
                    }
                    else
                    {
                        par.dCenterX = par.dCenterX2;
                        par.dCenterY = par.dCenterY2;
                    }
                }
                else if (par.direction == 3)
                {
                    if (par.isMinorArc)
                    {
                        par.dCenterX = par.dCenterX1;
                        par.dCenterY = par.dCenterY1;
                    }
                    else
                    {
                        par.dCenterX = par.dCenterX2;
                        par.dCenterY = par.dCenterY2;
                    }
                }
            }

            // Rounding can push the ratio just past ±1, and Acos would then return NaN. Clamping
            // keeps it in range.
            par.dStartVale = (par.dStarX - par.dCenterX) / par.dfR;
            if (par.dStartVale > 1)
            {
                par.dStartVale = 1;
            }

            if (par.dStartVale < -1)
            {
                par.dStartVale = -1;
            }

            // Start angle around the centre in [0, 2π): the Acos value is mirrored when the point
            // lies below the centre. dStarC and dEndC are stored in par only; the length below
            // does not use them.
            par.dStarC = Math.Acos(par.dStartVale);
            par.num1 = par.dStarY - par.dCenterY;
            if (par.num1 < 0)
            {
                par.dStarC = Math.PI * 2 - par.dStarC;
            }

            par.dEndVale = (par.dEndX - par.dCenterX) / par.dfR;


            if (par.dEndVale > 1)
            {
                par.dEndVale = 1;
            }
            if (par.dEndVale < -1)
            {
                par.dEndVale = -1;
            }


            par.dEndC = Math.Acos(par.dEndVale);
            par.num2 = par.dEndY - par.dCenterY;
            if (par.num2 < 0)
            {
                par.dEndC = Math.PI * 2 - par.dEndC;
            }

            var radius = par.dfR;
            // Signed sweep from centre→v1 to centre→v2, read through Degrees360. A negative bulge
            // takes 360 minus it, so the sweep is measured the other way round.
            Angle centerAngle = angle(new V3d(par.dCenterX, par.dCenterY, 0), v1, v2);
            double ang = centerAngle.Degrees360;
            if (par.dConvexityDegree < 0)
            {
                ang = 360 - ang;
            }
            par.ang = ang;

            // par.dis is the full circumference, and the arc length is the sweep's fraction of it.
            par.dis = 2 * Math.PI * radius;
            double arcLength = ang / 360 * par.dis;
            par.angleDis = arcLength;
            return arcLength;
        }
        /// <summary>
        /// 计算两线段之间夹角
        /// </summary>
        public static Angle angle(V3d o, V3d s, V3d e)
        {
            // Signed angle from vector os to vector oe. The size comes from the dot product over
            // the product of the lengths, and the sign from the cross product dsx·dey − dsy·dex. A
            // zero-length vector makes norm 0, so cosfi is NaN, fails both checks, and the result
            // is built from NaN.
            double cosfi, fi, norm;
            double dsx = s.x - o.x;
            double dsy = s.y - o.y;
            double dex = e.x - o.x;
            double dey = e.y - o.y;
            cosfi = dsx * dex + dsy * dey;
            norm = (dsx * dsx + dsy * dsy) * (dex * dex + dey * dey);
            cosfi /= Math.Sqrt(norm);
            // These checks catch rounding past ±1. Same-direction vectors give 0, and opposite
            // vectors give the constant -3.1415926.
            if (cosfi >= 1.0) return Angle.FromRadians(0);
            if (cosfi <= -1.0) return Angle.FromRadians(-3.1415926);
            fi = Math.Acos(cosfi);
            if (dsx * dey - dsy * dex > 0) return Angle.FromRadians(fi);     // //说明矢量os 在矢量 oe的顺时针方向
            return Angle.FromRadians(-fi);
        }

        /// <summary>
        /// 计算两线段之间夹角
        /// </summary>
        public static double angle_弯道(V3d o, V3d s, V3d e)
        {
            //1.推算o的延长线的一个端点
            V3d onew = Extend(s, o, 5);
            // onew continues the line s→o 5 units past o, so the angle measured at o is the turn
            // from the incoming direction to o→e. Example: s=(0,0), o=(1,0), e=(2,1) gives 45, and
            // e=(2,0) gives 0. Values above 180 are folded so the result is in [0, 180].
            var ang = angle(o, onew, e);
            var ang_deg = ang.Degrees360;


            if (ang_deg > 180)
            {
                ang_deg = 360 - ang_deg;
            }

            return ang_deg;
        }

        /// <summary>
        /// 点到点集的最小距离
        /// </summary>
        public static double DistanceMin(List<V3d> vs, V3d p)
        {
            // An empty list returns double.MaxValue. Each item is the first argument to Distance,
            // so an item's bulge makes this an arc length.
            double dis = double.MaxValue;
            foreach (var item in vs)
            {
                var t = Distance(item, p);
                if (dis > t)
                {
                    dis = t;
                }
            }
            return dis;
        }
        /// <summary>
        /// LineVSLine
        /// </summary>
        public static bool LineVSLine(List<V3d> vs1, List<V3d> vs2, double rc = 0.001)
        {
            // Two point lists match when they are equal point by point within rc, in the same
            // order or reversed. Lists of different lengths never match, and two empty lists
            // match.
            if (vs1.Count != vs2.Count)
                return false;

            bool ok1 = true;
            for (int i = 0; i < vs1.Count; i++)
            {
                if (Distance(vs1[i], vs2[i]) > rc)
                {
                    ok1 = false;
                    break;
                }
            }
            if (ok1)
                return true;


            for (int i = 0; i < vs1.Count; i++)
            {
                if (Distance(vs1[i], vs2[vs2.Count - 1 - i]) > rc)
                    return false;
            }


            return true;
        }

        /// <summary>
        /// 判断两线是否重合
        /// </summary>
        public static bool Distance重复(V3d a1, V3d a2, V3d b1, V3d b2, double rc = 0.001)
        {
            // Uses straight distance only, comparing with strict < rc, and accepts the segment in
            // either direction.
            if (Distance2(a1, b1) < rc)
            {
                if (Distance2(a2, b2) < rc)
                    return true;
            }
            if (Distance2(a1, b2) < rc)
            {
                if (Distance2(a2, b1) < rc)
                    return true;
            }
            return false;
        }
        /// <summary>
        /// 两V的弧长，可以选择是否弧长
        /// </summary>
        public static double Distance(V3d a, V3d b)
        {
            // The bulge stored on the first point describes the arc from a to b.
            if (a.bulge != 0)
            {
                return DistanceAngleBulge(a, b, a.bulge);
            }
            return Distance2(a, b);
        }
        /// <summary>
        /// 两V距离，不考虑弧长
        /// </summary>
        public static double Distance2(V3d a, V3d b)
        {
            double dX = (b.x - a.x) * (b.x - a.x);
            double dY = (b.y - a.y) * (b.y - a.y);
            return Math.Sqrt(dX + dY);
        }

        /// <summary>
        /// 判断三条线的点是否在范围内
        /// </summary>
        public static bool AinB(List<V3d> As, List<V3d> Bs, List<V3d> Cs, double rc = 0.00001)
        {
            // True when every point of As lies on Bs or on Cs, as tested by GisBool.PointInLines
            // with tolerance rc. A null list is skipped. When both lists are null, or As is empty,
            // the result is true.
            if (Bs == null && Cs == null)
                return true;
            foreach (var item in As)
            {
                if ((Bs == null || !GisBool.PointInLines(item, Bs.ToArray(), rc))
                    && (Cs == null || !GisBool.PointInLines(item, Cs.ToArray(), rc)))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// 多段线总长度
        /// </summary>
        public static double Distances(List<V3d> vs)
        {
            // Sums consecutive segment lengths, with arcs taken from each earlier vertex's bulge.
            // Fewer than two points gives 0.
            var all = 0.0;
            for (int i = 1; i < vs.Count; i++)
            {
                all += Distance(vs[i - 1], vs[i]);
            }
            return all;
        }
        /// <summary>
        /// DistanceMinIndex
        /// </summary>
        public static int DistanceMinIndex(List<V3d> list, V3d testP)
        {
            // An empty list returns -1. On equal distances the earlier index wins, because the
            // test is strict.
            double min = double.MaxValue;
            int indexmin = -1;
            for (int i = 0; i < list.Count; i++)
            {
                var a = list[i];
                var dis = Distance(a, testP);
                if (dis < min)
                {
                    min = dis;
                    indexmin = i;
                }
            }

            return indexmin;
        }

        /// <summary>
        /// Picks the vertex nearest testP by score, then refines it. The score is the x offset
        /// divided by w plus the y offset divided by h. The last vertex is skipped as the ring's
        /// repeat of the first. Example: with w=h=10 and offset (2, 9.6), the score is 0.2+0.96. In
        /// top mode a ratio above 0.95 gains 22, giving 23.16, which pushes such vertices out.
        /// </summary>
        public static int DistanceQZ(List<V3d> list, V3d testP, double h, double w, bool isTop)
        {
            List<double> tt = new List<double>();
            for (int i = 0; i < list.Count - 1; i++)
            {
                V3d v = list[i];
                double xbl = Math.Abs(v.x - testP.x) / w;
                double ybl = Math.Abs(v.y - testP.y) / h;
                if (isTop)
                {
                    if (ybl > 0.95) ybl += 22;
                }
                else
                {
                    if (xbl > 0.95) xbl += 22;
                }
                tt.Add(xbl + ybl);
            }
            var index = -1;
            double mint = double.MaxValue;
            for (int i = 0; i < tt.Count; i++)
            {
                if (tt[i] < mint)
                {
                    index = i;
                    mint = tt[i];
                }
            }

            // Any exception thrown by the refinement falls back to the raw lowest-score index.
            try
            {
                return GetMaxArgeIndex(list, index, 5);
            }
            catch (Exception ex)
            {
                return index;
            }
        }


        /// <summary>
        /// Returns false if any index lies outside [0, Count); with no indexes given it returns
        /// true.
        /// </summary>
        static bool IndexesInRange(List<V3d> list, params int[] indexs)
        {
            foreach (var item in indexs)
            {
                if (item < 0 || item >= list.Count)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Returns cp when the turn at cp is at least deg. Otherwise it steps outward around the
        /// ring in both directions at once, checking the forward list before the backward list at
        /// each step. It returns the first vertex whose turn exceeds deg, or cp if none does or
        /// cp's neighbours fall out of range. With fewer than two points, cp is -1 and fails the
        /// range check.
        /// </summary>
        public static int GetMaxArgeIndex(List<V3d> ps, int cp, double deg = 5)
        {


            GetIndex(ps.Count, cp, out var pb, out var pe);
            if (!IndexesInRange(ps, cp, pb, pe))
                return cp;
            if (angle_弯道(ps[cp], ps[pb], ps[pe]) >= deg)
                return cp;

            var bList = GetIndexB(ps.Count, cp);
            var bs = GetAngles(ps, bList);
            var eList = GettIndexE(ps.Count, cp);
            var es = GetAngles(ps, eList);
            // es is read with the same i as bs, so the backward list must be at least as long as
            // the forward list.
            for (int i = 0; i < bs.Count; i++)
            {
                if (bs[i] > deg)
                {
                    return bList[i];
                }
                if (es[i] > deg)
                {
                    return eList[i];
                }
            }
            return cp;
        }

        static List<double> GetAngles(List<V3d> ps, List<int> indexs)
        {
            List<double> vs = new List<double>();
            foreach (var item in indexs)
            {
                GetIndex(ps.Count, item, out var pb, out var pe);
                // GetIndex wraps the neighbours, so the ring's end points get angles too.
                var t = angle_弯道(ps[item], ps[pb], ps[pe]);
                vs.Add(t);
            }
            return vs;
        }
        /// <summary>
        /// Lists every index after cp and then wraps round to the ones before it. Example: a=6,
        /// cp=2 gives [3,4,5,0,1]. When cp is the last index it is treated as 0, since on a closed
        /// ring both are the same point; a=6, cp=5 gives [1,2,3,4,5].
        /// </summary>
        static List<int> GetIndexB(int a, int cp)
        {
            if (cp == a - 1)
            {
                cp = 0;
            }
            List<int> bList = new List<int>();
            for (int i = cp + 1; i < a; i++)
            {
                bList.Add(i);
            }
            for (int i = 0; i < cp; i++)
            {
                bList.Add(i);
            }

            return bList;
        }

        static List<int> GettIndexE(int a, int cp)
        {
            // The backward order comes from GetIndexB's list passed through Z.Invertj.
            return Z.Invertj(GetIndexB(a, cp));
        }

        /// <summary>
        /// Neighbours on a closed ring whose last point repeats the first. The duplicate is skipped
        /// on each wrap. Example: a=5, b=0 gives pb=3, pe=1, and b=4 also gives pb=3, pe=1.
        /// </summary>
        static void GetIndex(int a, int b, out int pb, out int pe)
        {
            pb = b - 1;
            pe = b + 1;

            if (pb == -1)
                pb = a - 2;
            if (pe == a)
                pe = 1;
        }
        /// <summary>
        /// DistanceQZ2
        /// </summary>
        public static int DistanceQZ2(List<V3d> list, V3d testP, double h, double w, bool isH)
        {
            // Builds one temzz per vertex except the last.
            List<temzz> ts = new List<temzz>();
            for (int i = 0; i < list.Count - 1; i++)
            {
                V3d v = list[i];
                var xdis = Math.Abs(v.x - testP.x);

                var ydis = Math.Abs(v.y - testP.y);
                double xbl = xdis / w;
                double ybl = ydis / h;
                temzz t = new temzz(i, xdis, ydis, xbl, ybl);
                ts.Add(t);
            }

            ts.ToList().SortSky((a, b) => a.xdis > b.xdis);
            var vTempXL = ts.ToList();
            // vTempXL is a copy of ts ordered by SortSky with the ydis comparison.
            vTempXL.SortSky((a, b) => a.ydis > b.ydis);



            if (isH)
            {
                // Keeps only vertices within half a height (or, below, half a width) of testP,
                // then takes the first after SortSky with the ratio comparison. It returns -1 when
                // nothing qualifies.
                var xlList = vTempXL.Where(t => t.ybl < 0.5).ToList();
                xlList.SortSky((a, b) => a.xbl < b.xbl);
                if (xlList.Count == 0) return -1;
                return xlList[0].p;
            }
            else
            {
                var xlList2 = vTempXL.Where(t => t.xbl < 0.5).ToList();
                xlList2.SortSky((a, b) => a.ybl < b.ybl);
                if (xlList2.Count == 0) return -1;
                return xlList2[0].p;
            }
        }


        /// <summary>
        /// 点绕中心旋转角度
        /// </summary>
        public static V3d Rotate(V3d o, Angle angle, V3d p)
        {
            double Ang = 0;

            // Works on new copies, so the subtraction below does not change the caller's points.
            o = new V3d(o.x, o.y, o.z);
            p = new V3d(p.x, p.y, p.z);
            Ang = angle.Radians;

            V3d v = new V3d();
            p.x -= o.x;
            p.y -= o.y;
            // Standard rotation about o. A positive angle turns counter-clockwise when y points
            // up; for example, (1,0) about the origin by 90° gives (0,1). z is not set.
            v.x = p.x * Math.Cos(Ang) - p.y * Math.Sin(Ang) + o.x;
            v.y = p.y * Math.Cos(Ang) + p.x * Math.Sin(Ang) + o.y;
            return v;
        }
        /// <summary>
        /// 一个点 得到两条线的交点
        /// </summary>
        public static V3d GetIntersection(V3d a1, V3d a2, V3d b1, V3d b2)
        {
            // Intersection of the infinite lines through a1a2 and b1b2, from their slopes. Bit 1
            // of state means line a is not vertical and bit 2 means line b is not vertical. Two
            // vertical lines or equal slopes return null. Example: slope 1 through (0,0) and slope
            // -1 through (0,2) meet at (1,1).
            double a = 0;
            double b = 0;
            int state = 0;
            if (a1.X != a2.X)
            {
                a = (a2.Y - a1.Y) / (a2.X - a1.X);
                state |= 1;
            }
            if (b1.X != b2.X)
            {
                b = (b2.Y - b1.Y) / (b2.X - b1.X);
                state |= 2;
            }
            switch (state)
            {
                case 0: if (a1.X == b1.X) return null;//Error:parallel without common part  
                    else return null;//Error:parallel with no intersection  
                case 1://若线段cd平行y轴
                    var x = b1.X;
                    var y = (a1.X - x) * -a + a1.Y;
                    return new V3d(x, y);

                case 2://若线段ab平行y轴
                    x = a1.X;
                    var y2 = (b1.X - x) * -b + b1.Y;
                    return new V3d(x, y2);
                case 3:
                    if (a == b) return null;//Error:parallel without common part  
                    var x3 = (a * a1.X - b * b1.X - a1.Y + b1.Y) / (a - b);
                    var y3 = a * x3 - a * a1.X + a1.Y;
                    return new V3d(x3, y3);
            }
            return null;
        }

        /// <summary>
        /// 获取相交的一个范围
        /// </summary>
        /// <param name="ps"></param>
        /// <param name="a1"></param>
        /// <param name="a2"></param>
        /// <returns></returns>
        public static List<InterV3d> GetBeelineBox(List<V3d> ps, V3d a1, V3d a2)
        {
            // The threshold v is the height of the points' box, or its width when the line's 朝向四至
            // is 北至上 or 南至下. The pair of intersections returned must be farther apart than v.
            var cb = new CalBox(ps);

            var aLine = new V3dLine(a1, a2);
            double v = cb.Height;
            if (aLine.朝向四至 == szEnum.北至上 || aLine.朝向四至 == szEnum.南至下)
            {
                v = cb.Width;
            }
            List<InterV3d> ins = new List<InterV3d>();
            List<InterV3d> otherIns = new List<InterV3d>();
            for (int i = 1; i < ps.Count; i++)
            {
                V3d b1 = ps[i - 1];
                V3d b2 = ps[i];
                V3d p = GetIntersection(a1, a2, b1, b2);
                if (p != null)
                {
                    InterV3d item = new InterV3d(p, new V3dLine(ps[i - 1], ps[i], i - 1, i, 0, 0));
                    // A hit goes into ins when GetPointXJ reports it within 0.0001. Otherwise it
                    // goes into otherIns.
                    if (LanveRix.GisMath.LineMath.GetPointXJ(ps[i - 1], ps[i], p, out var pbefore) < 0.0001)
                        ins.Add(item);
                    else
                        otherIns.Add(item);
                }
            }

            // Exactly two such hits that are far enough apart are returned at once.
            if (ins.Count == 2)
            {
                if (Distance(ins[0].v, ins[1].v) > v)
                {
                    return ins;
                }
            }

            var insT = ins;
            if (insT.Count == 0)
            {
                insT = otherIns;
            }

            //寻找max
            var otherInsT = otherIns;

            // max holds the smallest amount by which a pair's distance exceeds v so far. If no
            // pair qualifies, both returned entries are null.
            double max = double.MaxValue;
            InterV3d i1 = null, i2 = null;
            foreach (var item in insT)
            {
                foreach (var item2 in otherInsT)
                {
                    // When ins was empty, insT is otherIns itself, so the reference check skips
                    // pairing a hit with itself.
                    if (item == item2) continue;
                    var dd = Distance(item.v, item2.v);
                    if (dd > v)
                    {
                        var deift = dd - v;
                        if (max > deift)
                        {
                            max = deift;
                            i1 = item;
                            i2 = item2;
                        }
                    }
                }
            }
            var retitem = new List<InterV3d>();
            retitem.Add(i1);
            retitem.Add(i2);

            return retitem;
        }
        public static void Swap<T>(ref T a, ref T b)
        {
            T c = a;
            a = b;
            b = c;
        }
        /// <summary>
        /// 获取相交的一个范围
        /// </summary>
        /// <param name="ps"></param>
        /// <param name="a1"></param>
        /// <param name="a2"></param>
        /// <param name="ok1">大于</param>
        /// <param name="ok2"></param>
        /// <returns></returns>
        public static bool GetIntersectionBox(List<V3d> ps, V3d a1, V3d a2, out InterV3d ok1, out InterV3d ok2)
        {
            // Returns false when GetBeelineBox found no usable pair. Otherwise the hits are
            // ordered along their dominant axis: ok1 gets the smaller x when they are mostly
            // horizontal apart, or the larger y when mostly vertical.
            ok1 = null;
            ok2 = null;
            var mbs = GetBeelineBox(ps, a1, a2);

            if (mbs.Count != 2 || mbs[0] == null || mbs[1] == null)
                return false;
            var b1 = mbs[0];
            var b2 = mbs[1];
            //交换
            if (Math.Abs(b1.v.x - b2.v.x) > Math.Abs(b1.v.y - b2.v.y))
            {
                if (b1.v.x > b2.v.x)
                {
                    Swap(ref b1, ref b2);
                }
            }
            else
            {
                if (b1.v.y < b2.v.y)
                {
                    Swap(ref b1, ref b2);
                }
            }
            ok1 = b1;
            ok2 = b2;

            return true;
        }
        /// <summary>
        /// Point on the ray a→b at distance |ab|+distance from a, so a negative distance stops
        /// short of b. Example: a=(0,0), b=(3,4), distance 5 gives (6,8). Distance honours a's
        /// bulge.
        /// </summary>
        public static V3d Extend(V3d a, V3d b, double distance)
        {
            var ab = Distance(a, b) + distance;
            V3d ac = new V3d(a.x + 100, a.y);
            var ang = angle(a, ac, b);

            return Rotate(a, ang, new V3d(a.x + ab, a.y));
        }


        /// <summary>
        /// 偏移若干
        /// </summary>
        public static List<V3d> PolZoomOffset(List<V3d> closevs, double pyl)
        {
            // Consecutive points closer than 0.0001 are dropped first, so zero-length edges cannot
            // produce degenerate angles.
            List<V3d> oks = new List<V3d>();
            for (int i = 0; i < closevs.Count; i++)
            {
                V3d each = closevs[i];
                if (oks.Count == 0)
                {
                    oks.Add(each);
                    continue;
                }
                V3d last = oks[oks.Count - 1];
                if (Distance2(each, last) > 0.0001)
                {
                    oks.Add(each);
                }
            }
            closevs = oks;
            List<V3d> outvs = new List<V3d>();

            // The ring is expected to be closed, so vertex 0's predecessor is the second-to-last
            // point. Each vertex except the repeated last one is moved pyl along its angle
            // bisector; a negative pyl moves it the opposite way.
            for (int i = 0; i < closevs.Count - 1; i++)
            {

                V3d a, b, c;

                if (i == 0)
                {
                    a = closevs[closevs.Count - 1 - 1];
                }
                else
                {
                    a = closevs[i - 1];
                }
                b = closevs[i];
                c = closevs[i + 1];

                var ang = Cal.angle(b, a, c);

                // Rotating a about b by half the angle from ba to bc puts a11 on the bisector
                // line. This can be either the inner or outer bisector, which is why the inside
                // test below is needed.
                var a11 = Cal.Rotate(b, Angle.FromDegrees360(ang.Degrees360 * 0.5), a);


                var o1 = Cal.Extend(a11, closevs[i], 0.001);
                var o2 = Cal.Extend(a11, closevs[i], -0.001);
                // o1 lies 0.001 beyond b on the far side from a11, and o2 lies 0.001 before b.
                // Whichever is kept, the direction from it through b points away from the
                // polygon's inside, so the extension below moves b outward by pyl.
                if (GisBool.PointInPolygon(o1, closevs))
                {
                    a11 = o1;
                }
                else
                {
                    a11 = o2;
                }



                //start
                var v2 = Cal.Extend(a11, closevs[i], pyl);

                outvs.Add(v2);
            }
            // The first offset point is repeated to close the ring. If fewer than two distinct
            // points remain, outvs is empty and outvs[0] throws.
            outvs.Add(outvs[0]);
            return outvs;
        }
        #endregion


        #region Cal算法编辑器
        /// <summary>
        /// 表达式编译成.NET代码,直接运行
        /// </summary>
        /// <param name="exp"></param>
        /// <returns></returns>
        public static string CShapExp(string exp)
        {

            // Inserts exp into a source template from the string table, compiles it in memory,
            // then calls a named static member with no arguments and returns its text. On compile
            // errors, only the first error is written to the console and "" is returned.
            CompilerResults rtNet;

            CSharpCodeProvider csharp = new CSharpCodeProvider();
            System.CodeDom.Compiler.CompilerParameters dotNetCompilerParameters = new CompilerParameters();
            string code = LanveRixStrings.Get(5372);

            code = code.Replace(LanveRixStrings.Get(5990), exp);
            dotNetCompilerParameters.CompilerOptions = LanveRixStrings.Get(6006);
            dotNetCompilerParameters.GenerateInMemory = true;


            rtNet = csharp.CompileAssemblyFromSource(dotNetCompilerParameters, new string[] { code });

            if (rtNet.Errors.Count > 0)
            {
                Console.WriteLine(rtNet.Errors[0].ToString());
                return "";
            }

            // A null target with BindingFlags.InvokeMethod calls the member as a static method.
            return rtNet.CompiledAssembly.GetType(LanveRixStrings.Get(6030)).
                InvokeMember(LanveRixStrings.Get(6052), BindingFlags.InvokeMethod, null, null, null).ToString();


        }
        /// <summary>
        /// Like Extend, but the direction a→b is first turned by ang, so the point lies
        /// |ab|+distance from a along the rotated heading.
        /// </summary>
        public static V3d RotateExtend2(V3d a, V3d b, double distance, Angle ang)
        {
            var ab = Distance(a, b) + distance;


            ang += angle(a, new V3d(a.x + 100, a.y), b);
            return Rotate(a, ang, new V3d(a.x + ab, a.y));
        }

        /// <summary>
        /// Extends a→b by distance, then turns that point about b rather than a. Example: a=(0,0),
        /// b=(1,0), distance 1 gives c=(2,0); a 90° turn gives (1,1).
        /// </summary>
        public static V3d RotateExtend(V3d a, V3d b, double distance, Angle ang)
        {
            var c = Extend(a, b, distance);

            return Rotate(b, ang, c);
        }
        #endregion
        /// <summary>
        /// Pairs an intersection point with the segment it was cut from. GetBeelineBox builds that
        /// segment with the vertex indices i-1 and i.
        /// </summary>
        public class InterV3d
        {
            public V3d v;
            public V3dLine l;
            public InterV3d(V3d v, V3dLine l)
            {
                this.v = v;
                this.l = l;
            }
        }
    }
}
