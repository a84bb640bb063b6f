/*
 * Data holders for overlay results between GIS objects. vsObj keeps one vertex ring with tag
 * fields and an optional computed area. InterDat sorts a NetTopologySuite overlay geometry into
 * point, line or area results, turning each polygon's outer ring into a vsObj. Static helpers on
 * InterDat then test a list of results for area parts and add up their areas. minBoxS gathers one
 * SortBox per ring of an ObjVer, so two objects' boxes can be compared pair by pair.
 */
using System.Collections.Generic;
using ValneBex.GisBase;
using System.Windows.Forms;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.Windows;
using System.Management;
using NetTopologySuite.Geometries;
using GisMath;
using NetTopologySuite.IO;
using NetTopologySuite.Operation.Overlay;

namespace LanveRix.Engine.CadDatOp
{
    public class vsObj
    {
        public ObjDat tag_qsx;//数据对象信息
        public ObjDat tag_fw;//范围图层的选择矢量
        public vsObj tag_fw重叠区域_当前;//对应的范围图层的范围矢量
        public List<InterDat> tag_fw重叠区域_全部;//对应的范围图层的范围矢量

        public string tag;//附加属性
        public int tag_int;//附加属性
        public double tag_double;//附加属性

        public string layer1;//附加属性
        public string layer2;//附加属性

        public List<Point3d2> vs;//顶点序列
        public ObjDat 重叠判断对象1;//重叠判断对象1
        public ObjDat 重叠判断对象2;//重叠判断对象2
        /// <summary>
        /// 面积(有的面积没有计算)
        /// </summary>
        public double Area;
        /// <summary>
        /// Area is computed from vs only when ar is nonzero; passing 0 leaves Area at 0. The list
        /// is stored as given, not copied.
        /// </summary>
        public vsObj(List<Point3d2> vs, double ar)
        {
            layer1 = "";
            layer2 = "";
            this.vs = vs;
            if (ar != 0)
            {
                this.Area = GisCalc.calcArea(vs);
            }
        }
    }

    /// <summary>
    /// 一个交集的类型和组成信息的类
    /// </summary>
    public class InterDat
    {
        /// <summary>
        /// 交集的类型
        /// </summary>
        public InterType type;//交集的类型

        /// <summary>
        /// 组成信息
        /// </summary>
        public List<vsObj> vs;//组成对象集合(可以为null)

        /// <summary>
        /// 空间计算的GIS的空间图形对象
        /// </summary>
        public NetTopologySuite.Geometries.Geometry g;

        /// <summary>
        /// 用来记录面积的数值
        /// </summary>
        public double Arge;//面积(主要针对相交的地方,记录数量,或者面积)

        /// <summary>
        /// 用来记录面积的数值
        /// </summary>
        public int ArgeInt;//面积(主要针对相交的地方,记录数量)

        public int typeInt { get { return (int)type; } }

        /// <summary>
        /// Returns null when vs is empty; vs is never null after the constructor below.
        /// </summary>
        public vsObj one { get { if (this.vs.Count == 0) return null; return vs[0]; } }

        /// <summary>
        /// The result g of overlaying v1 with v2 (either may be null): points are 共点, lines 共线,
        /// areas 交集, each polygon's outer ring kept as one vsObj.
        /// </summary>
        public InterDat(NetTopologySuite.Geometries.Geometry g, ObjVer v1, ObjVer v2)
        {
            this.g = g;
            vs = new List<vsObj>();
            type = InterType.无;
            // Null or empty input leaves type 无, an empty vs and both counts at 0.
            if (g == null || g.IsEmpty)
                return;
            if (g.Dimension == NetTopologySuite.Geometries.Dimension.Point)
            {
                type = InterType.共点;
                // For points, ArgeInt counts vertices; for curves it counts component geometries.
                ArgeInt = g.NumPoints;
            }
            else if (g.Dimension == NetTopologySuite.Geometries.Dimension.Curve)
            {
                type = InterType.共线;
                ArgeInt = g.NumGeometries;
            }
            else
            {
                type = InterType.交集;
                // Arge is the whole geometry's area, while each kept ring also gets its own area
                // from GisCalc.calcArea.
                Arge = g.Area;
                for (int i = 0; i < g.NumGeometries; i++)
                {
                    var pol = g.GetGeometryN(i) as NetTopologySuite.Geometries.Polygon;
                    // Parts that are not polygons are skipped, so ArgeInt can be lower than
                    // NumGeometries.
                    if (pol == null) continue;
                    var ring = new List<Point3d2>();
                    // Only the exterior ring is kept, so holes do not reduce the vsObj area. NTS
                    // rings repeat their first coordinate at the end.
                    foreach (var c in pol.ExteriorRing.Coordinates)
                        ring.Add(new Point3d2(c.X, c.Y));
                    var v = new vsObj(ring, 1);
                    v.重叠判断对象1 = v1 == null ? null : v1.obj;
                    v.重叠判断对象2 = v2 == null ? null : v2.obj;
                    vs.Add(v);
                }
                ArgeInt = vs.Count;
            }
        }


        /// <summary>
        /// True on the first entry with typeInt of at least 3 that has one or more vsObj; a null
        /// list or null entries give false.
        /// </summary>
        public static bool IsArge(List<InterDat> dats)
        {
            if (dats == null) return false;
            foreach (var d in dats)
            {
                if (d != null && d.typeInt >= 3)
                {
                    foreach (var v in d.vs)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Adds up each vsObj.Area inside entries with typeInt of at least 3, not Arge; a null list
        /// gives 0.
        /// </summary>
        public static double GetAreaCout(List<InterDat> dats)
        {
            if (dats == null) return 0;
            double a = 0;
            foreach (var d in dats)
            {
                if (d != null && d.typeInt >= 3)
                {
                    foreach (var v in d.vs)
                    {
                        a += v.Area;
                    }
                }
            }
            return a;
        }
    }

    public class minBoxS
    {
        public List<SortBox> boxs;

        /// <summary>
        /// One box for each ring of ver, or its single box.
        /// </summary>
        public minBoxS(ObjVer ver)
        {
            boxs = new List<SortBox>();
            // Multi-ring objects get one box per ring. If there are no rings and no box, boxs
            // stays empty and every overlap test returns false.
            if (ver.PolsV3d != null && ver.PolsV3d.Count != 0)
            {
                foreach (var ring in ver.PolsV3d)
                    boxs.Add(new SortBox(ring));
            }
            else if (ver.box != null)
            {
                boxs.Add(ver.box);
            }
        }

        /// <summary>
        /// True as soon as any stored box overlaps box within tolerance rc.
        /// </summary>
        public bool 包围盒是否重叠(SortBox box, double rc = 0.0001)
        {
            foreach (var d in boxs)
            {
                if (d.包围盒是否重叠(box, rc))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Checks every pair of this object's boxes against ver's boxes and stops at the first
        /// overlap.
        /// </summary>
        public bool 包围盒是否重叠(ObjVer ver, double rc = 0.0001)
        {
            foreach (var d in boxs)
            {
                foreach (var b in ver.Bounds.boxs)
                {
                    if (d.包围盒是否重叠(b, rc))
                    {
                        return true;
                    }
                }
            }
            return false;
        }
    }
}
