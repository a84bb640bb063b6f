/*
 * Holds a circle by center and radius and approximates it as a closed polyline of n points plus a
 * repeat of the first. The vertices are placed at z = 0, at the center's x and y.
 */
using System;
using ValneBex.GisBase;

namespace GisMath
{
    public class Circle_
    {
        public V3d center;
        public double radius;

        public Circle_(V3d center, double radius)
        {
            // A non-positive radius is raised to 0.00001 rather than rejected, so only a null
            // center reaches the exception below.
            if (radius <= 0)
            {
                radius = 0.00001;
            }

            if (center == null || radius <= 0)
                throw new Exception("圆心或者半径非法");
            this.center = center;

            this.radius = radius;
        }

        // n 被近似为次边形
        public V3d[] Tolines(int n)
        {
            // This is the step angle. Sampling starts at sk, not 0, so for n = 4 the vertices sit
            // at 90, 180, 270 and 360 degrees.
            double sk = 2.0 * Math.PI / n;
            double angle = sk;
            V3d[] workVertices = new V3d[n + 1];
            for (int k = 0; k < (n + 1); ++k)
            {
                var xk = radius * Math.Cos(angle);
                var yk = radius * Math.Sin(angle);
                if (k == n)
                {
                    // The extra last slot copies vertex 0 to close the ring.
                    workVertices[k] = new V3d(workVertices[0]);
                    break;
                }
                {
                    workVertices[k] = new V3d(this.center.x + xk, this.center.y + yk, 0);
                }

                angle += sk;
            }

            return workVertices;
        }

        public override string ToString()
        {
            return "center:" + this.center.ToString() + " radius:" + radius.ToString();
        }
    }

}
