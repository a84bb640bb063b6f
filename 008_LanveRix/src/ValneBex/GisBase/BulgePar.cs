/*
 * Plain container of public fields describing an arc between a start point and an end point, with
 * its centres, midpoint, length and related slopes and angles. It has no logic of its own, so the
 * code that fills it decides which fields are set and in what order. The only computed member,
 * Cen, reads the dCenterX and dCenterY fields.
 */
using System.Windows;
using CoreSYS;
using ValneBex.GisBase;

namespace ValneBex.GisBase
{
    public class BulgePar
    {
        public double dConvexityDegree;
        public double theta_arc, theta_degree;
        /// <summary>
        /// 椭圆倾角
        /// </summary>
        public double dAngle;
        public double dStarX, dStarY, dEndX, dEndY;
        /// <summary>
        /// 起点到中点的弦对应的圆心角
        /// </summary>
        public double dStarC;
        /// <summary>
        /// 未点到终点的弦对应的圆心角
        /// </summary>
        public double dEndC;

        /// <summary>
        /// 椭圆圆弧中点
        /// </summary>
        public double dmiddleX, dmiddleY;

        /// <summary>
        /// 椭圆中心点
        /// </summary>
        public double dCenterX, dCenterY;

        /// <summary>
        /// 第一个圆心
        /// </summary>
        public double dCenterX1, dCenterY1;

        /// <summary>
        /// 第二个圆心
        /// </summary>
        public double dCenterX2, dCenterY2;

        /// <summary>
        /// 椭圆圆弧长度
        /// </summary>
        public double dLength;

        public double dfR;

        /// <summary>
        /// 弓高
        /// </summary>
        public double dH;

        public double dAmass;

        public double dDirectionAngel;
        public double dD;//圆弧中点到弦的垂直距离
        public double dNslope;

        public double dK;
        public double dNAngel;

        public double dX, dY;

        public double num1, num2;

        public double k;

        public double k_verticle;

        public double mid_x;

        public double mid_y;

        public double a, b, c;


        public double angleChordX;
        public int direction;

        public bool isMinorArc;
        public double dStartVale;
        public double dEndVale;

        public double dis;
        public double angleDis;


        /// <summary>
        /// Cen builds a new V3d from dCenterX and dCenterY on every read, so it always reflects
        /// their current values. It does not use dCenterX1/dCenterY1 or dCenterX2/dCenterY2.
        /// </summary>
        public V3d Cen { get { return new V3d(dCenterX, dCenterY); } }

        public  double ang;

    }
}
