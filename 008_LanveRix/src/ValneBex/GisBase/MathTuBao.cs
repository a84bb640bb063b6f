/*
 * Computes a 2D convex hull by brute force, using only X and Y. Com pairs every two distinct
 * points into a Segment. It drops any segment that IsHullSegment finds a remaining point strictly
 * left of, judged by IsLeftOf. It then returns the endpoints of the kept segments, and
 * Segment.contains decides which points count as endpoints by value equality.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ValneBex.GisBase
{
    public class MathTuBao
    {
        //凸包算法
        public static List<V3d> Com(List<V3d> vs)
        {
            #region 寻找凸包矩阵
            // Three or fewer points come back as the same list, unchecked and in input order.
            if (vs.Count <= 3)
            {
                return vs;
            }
            List<SuperPoint> sps = new List<SuperPoint>();
            for (int i = 0; i < vs.Count; i++)
            {
                sps.Add(new SuperPoint(vs[i], i));

            }
            List<Segment> SgPP = new List<Segment>();
            // Both directions of each pair are created, so four points give 12 segments, and only
            // a direction that has the other points on its right side can survive.
            for (int i = 0; i < sps.Count; i++)
            {
                for (int j = 0; j < sps.Count; j++)
                {
                    if (i != j)
                    {
                        Segment sg = new Segment();
                        V3d P1 = sps[i].P; V3d P2 = sps[j].P;
                        sg.p = P1; sg.q = P2;
                        SgPP.Add(sg);
                    }
                } 
            }
            List<SuperPoint> spsInCV = new List<SuperPoint>();//待检测点集
            int m = 0; int n = 0;
            while (m < SgPP.Count)
            {
                // Each segment is tested against a fresh copy of all points minus its endpoints;
                // every point equal to an endpoint is removed, and the scan restarts at zero
                // because Remove shifts later items.
                spsInCV = new List<SuperPoint>(sps);
                n = 0;
                while (n < spsInCV.Count)
                {
                    if (SgPP[m].contains(spsInCV[n]))
                    {
                        spsInCV.Remove(spsInCV[n]); n = 0;
                    }
                    else
                    {
                        n++;
                    }
                }
                if (!IsHullSegment(spsInCV, SgPP[m]))
                {
                    // Resetting m to zero re-tests segments already kept, which gives the same
                    // outcome, only with more work.
                    SgPP.Remove(SgPP[m]); m = 0;
                }
                else
                {
                    m++;
                }
            }
            #endregion 寻找凸包矩阵
            #region 遍历
          
            // Each kept segment adds both endpoints, so each hull vertex appears at least twice,
            // in pair-creation order rather than around the hull.
            List<V3d> verList = new List<V3d>();
            foreach (Segment item in SgPP)
            {
                verList.Add(item.p);
                verList.Add(item.q);
            }
            #endregion 遍历
            return verList;
        }

        /// <summary>
        /// 找凸包矩阵
        /// </summary>
        /// <param name="points"></param>
        /// <param name="a"></param>
        /// <returns></returns>
        private static bool IsHullSegment(List<SuperPoint> points, Segment a)
        {
            for (int i = 0; i < points.Count; i++)
            {
                if (IsLeftOf(a, points[i].P)) { return false; }
            }

            return true;
        }
        /// <summary>
        /// 判定是否在某点同方向
        /// </summary>
        /// <returns></returns>
        private static bool IsLeftOf(Segment a, V3d point)
        {
            double px = a.p.X; double py = a.p.Y;
            double qx = a.q.X; double qy = a.q.Y;
            double x = point.X; double y = point.Y;
            // Cross product of q−p with point−p, where positive means left; for p=(1,0), q=(0,0)
            // and point (0,1) it is (−1)(1)−(0)(−1)=−1, so the point is not left, and collinear
            // points (zero) do not reject a segment either.
            return !(qx * y - qy * x - px * (y - qy) + py * (x - qx) <= 0.0);
        }

        /// <summary>
        /// 线
        /// </summary>
        public struct Segment
        {
            public V3d p, q;

            /// <summary>
            /// 判断点是否在线段上
            /// </summary>
            /// <param name="point"></param>
            /// <returns></returns>
            
            public bool contains(SuperPoint point)
            {
                //点是否为两个端点
                if (p.Equals(point.P) || q.Equals(point.P))
                {
                    // Only endpoint matches count; a point lying inside the segment returns false.
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// 点集
        /// </summary>
        public struct SuperPoint
        {
            public V3d P;//点
            public int ID;//索引号
          
            public SuperPoint(V3d p, int id)
            {
                P = p;
                ID = id;
            }

        }
    }
}
