/*
 * Wraps OGR geometry calls and builds trees of nested geometries. The static helpers take plain
 * objects, cast them to Geometry and forward to the matching OGR method, so a non-Geometry
 * argument throws InvalidCastException. PolygonDat holds a vertex array. GeometryChain wraps a
 * geometry and recursively wraps the children returned by ShapeOP.GetGeometryChildOBJ. Nodes whose
 * ChainList is null are leaves, and both collectors walk the tree depth-first and gather only
 * those leaves, in child order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValneBex.GisBase;
using OSGeo.OGR;

namespace LanveRix.Shape
{
    public class OSGGis
    {
        private Geometry ReferenceGeometryApi()
        {
            Geometry gem = new Geometry(wkbGeometryType.wkbPoint);
            GeometryArea(gem);
            gem.Contains(null);
            gem.Crosses(null);
            gem.Difference(null);
            gem.Disjoint(null);
            gem.Distance(null);
            GeometryEqual(gem, null);
            GeometryGetArea(gem);
            GeometryBoundary(gem);
            GeometryCount(gem);
            gem.Intersect(null);
            gem.Intersection(null);
            GeometryIntersects(gem, null);
            GeometryIsEmpty(gem);
            gem.IsRing();
            gem.Overlaps(null);
            gem.Simplify(0);
            GeometryTouches(gem, null);
            gem.Union(null);
            gem.Within(null);
            return null;
        }

        internal static double GeometryArea(object a)
        {
            return ((Geometry)a).Area();
        }

        /// <summary>两个图形是否完全重合。</summary>
        internal static bool GeometryEqual(object a, object b)
        {
            return ((Geometry)a).Equal((Geometry)b);
        }

        internal static double GeometryGetArea(object a)
        {
            return ((Geometry)a).GetArea();
        }

        /// <summary>获取图形的边界</summary>
        internal static object GeometryBoundary(object a)
        {
            return ((Geometry)a).GetBoundary();
        }

        /// <summary>
        /// 如果是复合图形，则返回图形数的个数，那么调用GetGeometryRef(int)返回各个分量。如果不是复合图形，返回0。
        /// </summary>
        internal static int GeometryCount(object a)
        {
            return ((Geometry)a).GetGeometryCount();
        }

        /// <summary>如果两个图形相交，返回true。否则，返回false。（相切则被视为相交）</summary>
        internal static bool GeometryIntersects(object a, object b)
        {
            return ((Geometry)a).Intersects((Geometry)b);
        }

        /// <summary>检查指定的几何图形是否为空。</summary>
        internal static bool GeometryIsEmpty(object a)
        {
            return ((Geometry)a).IsEmpty();
        }

        /// <summary>
        /// 如果两个图形的边界有接触点(或同有一个点重合),而内部没有交集。返回true
        /// </summary>
        internal static bool GeometryTouches(object a, object b)
        {
            return ((Geometry)a).Touches((Geometry)b);
        }
    }

    [Serializable]
    public class PolygonDat
    {
        public V3d[] vs;
        /// <summary>
        /// The parameterless constructor leaves vs null.
        /// </summary>
        public PolygonDat()
        {
        }
        public PolygonDat(V3d[] vs)
        {
            this.vs = vs;
        }
    }

    //生成几何图形树
    public class GeometryChain
    {
        /// <summary>
        /// The geometry this node wraps. It is set for every node built by GetGeometryChain,
        /// including inner nodes, though only leaf geometries are collected.
        /// </summary>
        public Geometry ge;
        /// <summary>
        /// Null marks a leaf. A node whose children were all null gets an empty list instead, so it
        /// contributes nothing to either collector.
        /// </summary>
        public List<GeometryChain> ChainList;
        public GeometryChain()
        {
        }
        public GeometryChain(Geometry g)
        {
            ge = g;
        }
        /// <summary>
        /// Appends to the caller's list without clearing it, so repeated calls accumulate entries.
        /// </summary>
        public void GetLineList(List<V3d[]> vlist)
        {
            if (ChainList == null)
            {
                vlist.Add(ShapeOP.GetLine(ge));
                return;
            }
            foreach (GeometryChain g in ChainList)
            {
                g.GetLineList(vlist);
            }
        }
        /// <summary>
        /// Example: a root with children A and B, neither of which has children, returns [A, B] and
        /// not the root itself.
        /// </summary>
        public List<Geometry> GetGeometryList()
        {
            List<Geometry> geolist = new List<Geometry>();
            this.GetGeometryList(geolist);
            return geolist;
        }
        private void GetGeometryList(List<Geometry> geolist)
        {
            if (ChainList == null)
            {
                geolist.Add(this.ge);
                return;
            }
            foreach (GeometryChain g in ChainList)
            {
                g.GetGeometryList(geolist);
            }
        }
        //生成几何图形Chain树
        public static GeometryChain GetGeometryChain(Geometry g)
        {
            // A null input yields null rather than an empty node.
            if (g != null)
            {
                GeometryChain gc = new GeometryChain(g);
                Geometry[] subg = ShapeOP.GetGeometryChildOBJ(g);
                // ChainList is created only when there is at least one child, so a geometry
                // without children stays a leaf.
                if (subg != null && subg.Length > 0)
                {
                    gc.ChainList = new List<GeometryChain>();
                    for (int i = 0; i < subg.Length; i++)
                    {
                        // Null children are skipped, so ChainList can be shorter than subg.
                        if (subg[i] != null)
                        {
                            gc.ChainList.Add(GetGeometryChain(subg[i]));
                        }
                    }
                }
                return gc;
            }
            return null;
        }
    }



}
