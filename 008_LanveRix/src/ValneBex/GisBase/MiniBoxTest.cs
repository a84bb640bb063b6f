/*
 * Finds the smallest-area rectangle, possibly rotated, that encloses a set of points. The
 * constructor keeps the caller's list and has convexpack sort it with Comp and store the convex
 * hull as indices into it in CCR, with top as the hull vertex count. It then runs ComGeo and
 * discards the result, so callers call ComGeo again to read the dat. ComGeo measures the rectangle
 * aligned with each hull edge and keeps the smallest.
 */
using System;
using System.Collections.Generic;
using CoreSYS;

namespace ValneBex.GisBase
{
    public class MiniBoxTest
    {
        //当前求出的最小外接矩形面积
        public class dat
        {
            /// <summary>
            /// arem is the rectangle's area, width times height.
            /// </summary>
            public double arem;
            /// <summary>
            /// 最小外接矩形的四个点，并且同时按照逆时针方向顺序排列
            /// </summary>
            public List<V3d> ps;

        }//数据结构

        double eps = 0.0000000001;//精度

        //比较函数，比较两个数的大小，eps为精度，-1：x<y;0:x==y;1:x>y

        int dcmp(double a)
        {
            // Values within eps (1e-10) of zero count as zero, so nearly equal projections or
            // distances stop the caliper loops instead of advancing on rounding noise.
            if (Math.Abs(a) < eps)
            {
                return 0;
            }
            else
            {
                return a > 0 ? 1 : -1;
            }
        }

        //计算矢量pc在矢量ab上的投影值，投影值大于0，p离b更近；小于0，p离a更近
        private double project(V3d a, V3d b, V3d c)
        {
            double x1 = b.x - a.x;
            double y1 = b.y - a.y;
            double x2 = c.x - a.x;
            double y2 = c.y - a.y;
            // The dot product is not divided by |ab|, so it is the projection length times the
            // edge length. Comparisons for one edge stay consistent, and ComGeo divides by the
            // squared edge length later.
            return x1 * x2 + y1 * y2;
        }

        ////Y坐标相同时，按X坐标从小打到排序；Y坐标不同时，按Y坐标从大打到排序
        private bool typecmp(V3d a, V3d b)
        {
            if (Math.Abs(a.y - b.y) < eps)
            {
                return a.x < b.x;
            }
            else
            {
                return a.y < b.y;
            }
        }

        //点a是从点O出发的射线ob在X轴正方向的顺时针旋转，b是逆时针旋转,判断点a是否在点b的右边
        private bool judge(V3d a, V3d b, V3d c)
        {
            return (a.x - c.x) * (b.y - c.y) >= (b.x - c.x) * (a.y - c.y);
        }

        public MiniBoxTest(List<V3d> vs)
        {
            this.vs = vs;
            // The hull index buffer is sized to twice the point count, since the two passes write up to
            // top, which can go past Count-1; the last slot repeats index 0.
            CCR = new int[this.vs.Count * 2];
            convexpack();

            ComGeo();
        }

        private List<V3d> vs;
        private int[] CCR;//返回凸包点的一个index数组
        private int top;//用于维护凸包点的数组下标

        //求凸包顶点的时候返回的下标是逆时针的凸包点集
        //注：凸包的顶点是按逆时针方向顺序给出
        private void convexpack()
        {
            top = 1;

            vs.SortSky(Comp);//对几何点按X和Y坐标排序

            if (vs.Count == 0) return;

            CCR[0] = 0;//假定第一个点是凸包顶点

            if (vs.Count == 1) return;

            CCR[1] = 1;//假定第二个点是凸包顶点

            if (vs.Count == 2) return;


            CCR[2] = 2;//假定第三个点是凸包顶点

            // For each point, tail vertices are popped while judge holds, that is while the cross
            // product of (new-second last) and (last-second last) is zero or positive. Only
            // counterclockwise turns remain, and collinear points are dropped.
            for (int i = 2; i < vs.Count; i++)
            {
                while (top > 0 && judge(vs[i], vs[CCR[top]], vs[CCR[top - 1]])) top--;
                top++;
                CCR[top] = i;
            }
            int temptop = top;

            top++;
            CCR[top] = vs.Count - 2;

            // temptop stops this return pass from popping the first chain. The pass ends by
            // pushing index 0, so CCR[top] repeats the first vertex and CCR[0..top-1] hold the
            // distinct hull vertices that ComGeo indexes modulo top.
            for (int i = vs.Count - 3; i >= 0; i--)
            {
                while (top > temptop && judge(vs[i], vs[CCR[top]], vs[CCR[top - 1]])) top--;
                top++;
                CCR[top] = i;
            }


        }//凸包的算法结束

        //计算两点之间的距离
        private double lendis(V3d a, V3d b)
        {
            return Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));
        }

        //矢量ac在射线ab逆时针旋转的侧面积
        private double side(V3d a, V3d b, V3d c)
        {
            return (c.x - a.x) * (b.y - a.y) - (b.x - a.x) * (c.y - a.y);
        }

        public dat ComGeo()
        {
            int p = 0, q = 1, r = 1;

            int z;

            // ans starts with the largest possible arem, so the first area found replaces it.
            dat ans = new dat() { arem = double.MaxValue };

            double v1, v2, u1;

            double d1;


            for (z = 0; z < top; z++)    //枚举最小外面四边形的一条边
            {
                // r advances while the next vertex projects further along edge z, so it ends at
                // the farthest vertex in the edge's direction. r, q and p keep their positions
                // from the previous edge.
                v1 = project(vs[CCR[z]], vs[CCR[(z + 1) % top]], vs[CCR[(r + 1) % top]]);
                u1 = project(vs[CCR[z]], vs[CCR[(z + 1) % top]], vs[CCR[r]]);

                while (dcmp(v1 - u1) > 0)  //找出凸包在枚举边方向上最右的顶点
                {
                    r = (r + 1) % (top);
                    v1 = project(vs[CCR[z]], vs[CCR[(z + 1) % top]], vs[CCR[(r + 1) % top]]);
                    u1 = project(vs[CCR[z]], vs[CCR[(z + 1) % top]], vs[CCR[r]]);
                }

                if (z == 0)
                {
                    // On the first edge p starts at r, so its search for the smallest projection
                    // begins past the largest one.
                    p = r;
                }

                v1 = Math.Abs(side(vs[CCR[z]], vs[CCR[(z + 1) % top]], vs[CCR[(q + 1) % top]]));
                u1 = Math.Abs(side(vs[CCR[z]], vs[CCR[(z + 1) % top]], vs[CCR[q]]));

                while (dcmp(v1 - u1) >= 0)
                {
                    q = (q + 1) % (top);      //找出凸包距离枚举边最远的顶点
                    v1 = Math.Abs(side(vs[CCR[z]], vs[CCR[(z + 1) % top]], vs[CCR[(q + 1) % top]]));
                    u1 = Math.Abs(side(vs[CCR[z]], vs[CCR[(z + 1) % top]], vs[CCR[q]]));
                }


                v1 = project(vs[CCR[z]], vs[CCR[(z + 1) % top]], vs[CCR[(p + 1) % top]]);
                u1 = project(vs[CCR[z]], vs[CCR[(z + 1) % top]], vs[CCR[p]]);

                while (dcmp(v1 - u1) <= 0)
                {
                    p = (p + 1) % top % top;          //找出凸包距离枚举边最左的顶点
                    v1 = project(vs[CCR[z]], vs[CCR[(z + 1) % top]], vs[CCR[(p + 1) % top]]);
                    u1 = project(vs[CCR[z]], vs[CCR[(z + 1) % top]], vs[CCR[p]]);
                }


                d1 = lendis(vs[CCR[z]], vs[CCR[(z + 1) % top]]) * lendis(vs[CCR[z]], vs[CCR[(z + 1) % top]]);//枚举边的距离

                v2 = project(vs[CCR[z]], vs[CCR[(z + 1) % top]], vs[CCR[r]]);

                u1 = project(vs[CCR[z]], vs[CCR[(z + 1) % top]], vs[CCR[p]]);

                // Height is |side(q)|/|ab| and width is |v2-u1|/|ab|, so their product divides by
                // d1, the squared edge length. For example, take edge (0,0)-(2,0), q at (1,3), r
                // at (4,0) and p at (-1,0): side is 6, the projections are 8 and -2, d1 is 4, and
                // the area is 6*10/4 = 15, which is 3 by 5.
                double area = Math.Abs(side(vs[CCR[z]], vs[CCR[(z + 1) % top]], vs[CCR[q]])) *
                    Math.Abs(v2 - u1) / d1;

                // ps holds the hull vertices vs[CCR[z]], vs[CCR[r]], vs[CCR[q]] and vs[CCR[p]] in
                // that order, each touching one side of this rectangle.
                dat temp = new dat()
                {
                    arem = area,
                    ps = new List<V3d>() { vs[CCR[z]] ,
                    vs[CCR[r]] ,
                    vs[CCR[q]],
                    vs[CCR[p]]
                    }
                };

                if (area < ans.arem)
                {
                    ans = temp;
                }
            }

            return ans;
        }//最小外接矩形计算算法结束


        private bool Comp(V3d a, V3d b)
        {
            return typecmp(a, b);
        }
    }
}
