/*
 * Builds a three-point leader from a parcel edge out to an annotation, tests whether the
 * annotation fits at the resulting centre, and draws the leader. Create picks a point on the edge
 * and finds which side lies inside the parcel. It then builds inner and outer ends, a horizontal
 * traction point and the text midpoint beyond it. The constructor lifts that midpoint by the
 * annotation's offset to get 注记中心, which the two 是否可牵引 methods use to place the annotation box for
 * their checks.
 */
using System;
using System.Collections.Generic;
using ValneBex.GisBase;
using LanveRix;
using LanveRix.Engine.CadDatOp;

namespace LanriNex.CurMap
{
    /// <summary>
    /// 牵引线
    /// </summary>
    public partial class TractionLabel
    {
        /// <summary>
        /// 实际对应地块位置
        /// </summary>
        public Point3d2 内坐标;

        /// <summary>
        /// 牵引线指向的坐标
        /// </summary>
        public Point3d2 外坐标;

        /// <summary>
        /// 牵引指向的那个点
        /// </summary>
        public Point3d2 牵引点;

        /// <summary>
        /// 注记中心
        /// </summary>
        public Point3d2 注记中心;

        /// <summary>
        /// 所有牵引线
        /// </summary>
        public List<Point3d2> Vertices { get { List<Point3d2> v = new List<Point3d2>(); 
            // A new list is built on each call, in leader order: inner point, outer point,
            // traction point; the annotation centre is not part of the line.
            v.Add(内坐标); v.Add(外坐标); v.Add(牵引点); return v; } }

		/// <summary>
		/// 内坐标、外坐标、牵引点; 注记中心在注记点 (牵引线上文字的中点) 上方, 高出注记中心偏移量
		/// </summary>
		public TractionLabel(Point3d2 内坐标, Point3d2 外坐标, Point3d2 牵引点, Point3d2 注记点, double 注记中心偏移量)
		{
			this.内坐标 = 内坐标;
			this.外坐标 = 外坐标;
			this.牵引点 = 牵引点;
			// Raising the point by the offset restores the vertical gap the annotation had above
			// its own horizontal leader.
			this.注记中心 = new Point3d2(注记点.x, 注记点.y + 注记中心偏移量);
		}

		/// <summary>
		/// 绘制牵引线
		/// </summary>
		public void Draw(string lay)
		{
            ObjDat.CreatePolyline_((z) =>
            {
                // The layer is created when it does not exist yet, so drawing does not depend on
                // it being present.
                if (!CadUtil.TabOps.layer.isLayer(lay))
                {
                    CadUtil.TabOps.layer.CreateLayer_(lay);
                }
                z.Layer = lay;
                ObjVer.SetPolyline(z, this.Vertices, false);
                z.ColorIndex = (short)CADColorIndex.白;
            });
		}

		/// <summary>
		/// 是否可以牵引线
		/// </summary>
		/// <param name="zj"></param>
		/// <param name="expObjs"></param>
		/// <param name="expZJs"></param>
		/// <param name="牵引线"></param>
		/// <param name="其他牵引线">对应其他地块的牵引宿主居于的边界线(注记要分批处理地块)</param>
		/// <returns></returns>
		public bool 是否可牵引(LandParcel zj, List<ObjDat> expObjs, List<LandParcel> expZJs, TractionLabel 牵引线, List<TractionLabel> 其他牵引线)
        {
            //注记中心位置还在这些区域内
            SortBox br = zj.Move(注记中心);
            foreach (var n in expObjs)
            {
                if (n.Version.Geometry.Intersects(br.objVer.Geometry))
                {
                    return false;
                }
            }
            // Each placed annotation is checked twice: against the moved box and against the
            // leader's segments.
            foreach (LandParcel n in expZJs)
            {
                //与障碍物相交
                if (n.box.objVer.Geometry.Intersects(br.objVer.Geometry))
                {
                    return false;
                }
                //不与其他注记相交
                if (n.box.线段是否相交(牵引线.Vertices))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 不考虑牵引线过多问题 (复合地块属性指标比较多，需要计算正好在地块边界的问题 20190509)
        /// 是否可以牵引线
        /// </summary>
        /// <param name="zj"></param>
        /// <param name="expObjs"></param>
        /// <param name="expZJs"></param>
        /// <param name="牵引线"></param>
        /// <param name="其他牵引线">牵引线会出现压盖的情况，尽量将牵引线放在地块内部</param>
        /// <returns></returns>
        public bool 是否可牵引到邻地块(LandParcel zj, List<ObjDat> expObjs, List<LandParcel> expZJs, TractionLabel 牵引线, List<TractionLabel> 其他牵引线)
        {
            //注记中心位置还在这些区域内
            SortBox br = zj.Move(注记中心);
            // Unlike 是否可牵引, the box must lie wholly inside one of expObjs (Contains, not
            // Intersects), so here they act as target areas rather than obstacles.
            foreach (var n in expObjs)
            {
                if (n.Version.Geometry.Contains(br.objVer.Geometry))
                {
                    //牵引线也在这些区域内
                    bool b = true;
                    foreach (LandParcel n2 in expZJs)
                    {
                        //与障碍物相交
                        if (n2.box.objVer.Geometry.Intersects(br.objVer.Geometry))
                        {
                            b = false;
                            break;
                        }
                        //不与角度线相交
                        if (n2.box.线段是否相交(牵引线.Vertices))
                        {
                            b = false;
                            break;
                        }
                    }
                    if (b)
                    {
                        return true;
                    }
                }
            }
            // Reached when no area contained the box or every containing one failed the checks; an
            // empty expObjs always yields false.
            return false;
        }

        /// <summary>
        /// 创建牵引线
        /// </summary>
        /// <param name="zj">注记</param>
        /// <param name="v1">地块边线起点</param>
        /// <param name="v2">地块边线终点</param>
        /// <param name="obj">地块</param>
        /// <param name="牵引线内距离">牵引线结束实际距离地块内部距离</param>
        /// <param name="牵引线外距离">牵引线结束实际距离地块外部距离</param>
        /// <param name="角度线距离">角度线横向距离</param>
        /// <param name="cenDis">以起点开始，行进线段总距离的中点作为注记归宿，一般情况地块边线为细长形状，所以为0.5</param>
        /// <returns></returns>
        public static TractionLabel Create(LandParcel zj, Point3d2 v1, Point3d2 v2, ObjDat obj,
            double 牵引线内距离, double 牵引线外距离, double 角度线距离, double cenDis = 0.5)
        {
            Point3d2 ci;
            // Small step used to get directions across the edge; it is subtracted again from the
            // inner and outer distances.
            double l = 0.1;     //微距
            double ld = GeometryMath.Distance(v1, v2) * cenDis;
            // Edges whose ld is under 40% of the annotation height get no leader; e.g. a 20-long
            // edge with cenDis 0.5 gives 10, enough for heights up to 25.
            if (ld < zj.box.Height * 0.4)
            {
                return null;
            }
            // With the default cenDis of 0.5, this is the edge midpoint.
            ci = GeometryMath.Extend(v1, v2, -ld);
            Point3d2 cl = GeometryMath.Extend(v1, ci, l);
            //牵引线内点
            Point3d2 p1 = GeometryMath.Rotate(ci, Angle.FromDegrees360(90), cl);
            //牵引线外点，决定注记外牵引点 决定角度线远离而不是靠近地块 (地块形状不规则) 上边界
            Point3d2 p2 = GeometryMath.Rotate(ci, Angle.FromDegrees360(270), cl);
            // If the 270° point is inside the parcel the pair is swapped, so p2 ends up on the
            // side not found inside.
            if (obj.Version.点是否在多边形内(p2))
            {
                Point3d2 t = p1; p1 = p2; p2 = t;
            }
            //牵引线内点
            Point3d2 p3 = GeometryMath.Extend(ci, p1, 牵引线内距离 - l);
            //牵引线外点
            Point3d2 p4 = GeometryMath.Extend(ci, p2, 牵引线外距离 - l);
            //向左或右平移的牵引点
            int ptl = 1;
            // The horizontal leg goes left when the outer point lies left of the inner one, and
            // right otherwise.
            if (p4.x < p3.x)   //右侧
            {
                ptl = -1;//向左平移
            }
            Point3d2 p5 = new Point3d2(p4.x + 角度线距离 * ptl, p4.y);
            //平移到正上方的文字中点
            Point3d2 p6 = new Point3d2(p5.x + (zj.box.Width * 0.5 + zj.box.Width * 0.02) * ptl, p5.y);
            return new TractionLabel(p3, p4, p5, p6, zj.注记中心偏移量);
        }

    }
}
