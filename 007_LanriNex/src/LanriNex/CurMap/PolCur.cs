/*
 * Builds a closed polygon's points into a circular, doubly linked ring of vertex nodes and walks
 * that ring forward or backward, node by node or edge by edge. PolCur.Cur only checks that the
 * input ring is closed. ProcessPolygon builds a ring and pairs every edge with every edge.
 */
using ValneBex.GisBase;
using LanveRix.Engine.CadDatOp;
using System;
using System.Collections.Generic;
using System.Linq;

namespace LanriNex.CurMap
{
    public class V3dNode
    {
        /// <summary>
        /// Prev and Next stay null until SetUN links the node.
        /// </summary>
        public Point3d2 Vertex;
        public V3dNode Prev;
        public V3dNode Next;

        public double DistToPrev
        {
            get { return GeometryMath.Distance( Vertex, Prev.Vertex); }
        }
        public double DistToNext
        {
            get { return GeometryMath.Distance(Vertex, Next.Vertex); }
        }

        public V3dNode()
        {
            ;
        }

        public V3dNode(Point3d2 v)
        {
            this.Vertex = v;
        }

        public void SetUN(V3dNode u, V3dNode n)
        {
            this.Prev = u;
            this.Next = n;
        }

        public static V3dNode CreateNode(ObjVer obj)
        {
            return CreateNode(obj.ps);
        }

        public static V3dNode CreateNode(List<Point3d2> vs)
        {
            // Three points give two nodes after the closing point is dropped, so this is the
            // smallest input that yields a ring.
            if (vs==null || vs.Count<=2)
            {
                return null;
            }

            List<V3dNode> vns = new List<V3dNode>();
            // The last point is left out, so A,B,C,D,A gives the four nodes A,B,C,D.
            for (int i = 0; i < vs.Count-1; i++)
            {
                vns.Add(new V3dNode( vs[i]));
            }

            for (int i = 0; i < vns.Count; i++)
            {
                if (i == 0)
                {
                    // The first node's Prev wraps to the last node, and the last node's Next wraps
                    // to the first, which closes the ring.
                    vns[i].SetUN( vns[vns.Count - 1], vns[i + 1]);
                }
                else if (i == vns.Count - 1)
                {
                    vns[i].SetUN( vns[i - 1], vns[0]);
                }
                else
                {
                    vns[i].SetUN( vns[i - 1], vns[i + 1]);
                }
            }

            return vns[0];
        }

        public delegate void NodeAction(V3dNode x);
        /// <summary>
        /// Visits each node once, starting with this one, and stops on returning to it.
        /// </summary>
        public void ForNext(NodeAction fun)
        {
            V3dNode x = this;
            fun(x);
            x = x.Next;
            while (x != this)
            {
                fun(x);
                x = x.Next;
            }
        }
        public void ForUp(NodeAction fun)
        {
            V3dNode x = this;
            fun(x);
            x = x.Prev;
            while (x != this)
            {
                fun(x);
                x = x.Prev;
            }
        }

        public delegate void ForLineFun(Point3d2 a, Point3d2 b);
        public void ForNextLine(ForLineFun fun)
        {
            ForNext(x => fun(x.Vertex, x.Next.Vertex));
        }

        public void ForUpLine(ForLineFun fun)
        {
            // Walks backward but still pairs each vertex with its Next, so it yields the same
            // edges as ForNextLine in reverse order.
            ForUp(x => fun(x.Vertex, x.Next.Vertex));
        }
    }

    public class PolCur
    {
        public bool Cur(List<Point3d2> cs, double Area, out List<Point3d2> oc, out List<Point3d2> ok)
        {
            // The ObjVer is built with no data, only to test IsPsClosed.
            ObjVer ov = new ObjVer(cs, (ObjDat)null);
            oc = new List<Point3d2>();
            ok = new List<Point3d2>();
            if (!ov.IsPsClosed)
            {
                return false;
            }
            
            // Both output lists are always returned empty.
            return true;
        }

        public void ProcessPolygon(ObjVer ov)
        {
            V3dNode vn = V3dNode.CreateNode(ov);

            // The walk is nested, so a ring of n nodes makes n×n edge-pair calls, each to an empty
            // action.
            vn.ForNextLine
                ((a, b) => vn.ForNextLine
                ((c, d) => { }));
        }
    }
}
