/*
 * Represents a triangle by three vertex references and derives its centroid, circumcenter and area
 * from the x and y coordinates only. The circumcenter is built with z = 0, and the centroid's z is
 * whatever new V3d() sets.
 */
using ValneBex.GisBase;

namespace GisMath
{
    public class Trigon
    {

        GisCalc gc;
        // 三角形的三个顶点
        public V3d pointA;
        public V3d pointB;
        public V3d pointC;

        public Trigon(V3d pointA, V3d pointB, V3d pointC)
        {
            this.pointA = pointA;
            this.pointB = pointB;
            this.pointC = pointC;
        }

        public V3d Barycenter()
        {
            V3d result = new V3d();
            {
                // The centroid is the mean of the vertices: (0,0), (3,0), (0,3) gives (1,1).
                result.x = (pointA.x + pointB.x + pointC.x) / 3.0;
                result.y = (pointA.y + pointB.y + pointC.y) / 3.0;
            }

            return result;
        }

        public V3d Circumcenter()
        {
            double x1 = pointA.x, y1 = pointA.y;
            double x2 = pointB.x, y2 = pointB.y;
            double x3 = pointC.x, y3 = pointC.y;

            double b, c, d;
            // d is |B|²−|A|² and b is |C|²−|A|², while c is twice the cross product of AB and BC.
            // Solving the two perpendicular-bisector equations by Cramer's rule gives the center.
            // For (0,0), (2,0), (0,2): d = 4, b = 4, c = 8, so the center is (1,1).
            d = (x2 - x1) * (x2 + x1) + (y2 - y1) * (y2 + y1);
            b = (x3 - x1) * (x3 + x1) + (y3 - y1) * (y3 + y1);
            c = ((x2 - x1) * (y3 - y2) - (y2 - y1) * (x3 - x2)) * 2;

            var x000 = (
                      (y3 - y1) * d - (y2 - y1) * b
                      ) / c;

            var y000 = (
                (x2 - x1) * b - (x3 - x1) * d
                ) / c;

            return new V3d(x000, y000, 0);
        }

        public double Area()
        {
            // 注意当前算法仅对平面投影坐标成立
            V3d dirAB = new V3d(this.pointA, this.pointB);
            V3d dirAC = new V3d(this.pointA, this.pointC);

            return GisCalc.Area(dirAB, dirAC);
        }
    }
}
