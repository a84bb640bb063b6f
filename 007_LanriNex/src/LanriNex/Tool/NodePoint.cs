/*
 * Builds and queries a one-way adjacency graph of 3D points used by routing lines. Nodes are
 * matched by position within a 0.001 radius, and every lookup walks the whole graph reachable from
 * the node it is called on, so queries are made on the root returned by CreatePoint. CreatePoint
 * either chains a point list or grows a graph from several objects' point lists until the node
 * count stops changing. GetPol and GetPathV3d then find the nodes at two points and enumerate
 * routes between them through CollectPaths.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LanveRix.Engine.CadDatOp;
using ValneBex.GisBase;
using CoreSYS;

namespace LanriNex.Tool
{
	/// <summary>
	/// 构网算法市的路由线使用的临接图点
	/// </summary>
	public partial class NodePoint
	{
        public Point3d2 Position;
        /// <summary>
        /// Outgoing edges only; a node reaches just the nodes linked from it or further downstream.
        /// </summary>
        public List<NodePoint> nodes;

        /// <summary>
        /// 点重合的判定半径
        /// </summary>
        double toler = 0.001;

        public NodePoint(Point3d2 position)
        {
            Position = position;
            nodes = new List<NodePoint>();
        }

        public bool AddNode(NodePoint p)
        {
            // Returns false without adding when p is already listed (compared with ==), so
            // repeated linking keeps one edge.
            foreach (var n in nodes)
            {
                if (n == p)
                {
                    return false;
                }
            }
            nodes.Add(p);
            return true;
        }

        public bool IsEar(Point3d2 p)
        {
            // A distance strictly below 0.001 counts as the same point.
            if (GeometryMath.Distance(p, this.Position) < toler)
                return true;
            return false;
        }

        public NodePoint GetNode(Point3d2 p)
        {
            // Walks every node reachable from this one, so cost grows with graph size; if several
            // nodes lie within tolerance, the first in traversal order wins.
            foreach (var node in GetNodeList())
            {
                if (node.IsEar(p))
                {
                    return node;
                }
            }
            return null;
        }

        public List<NodePoint> GetNodeList()
        {
            var result = new List<NodePoint>();
            TravelAdd(result);
            return result;
        }

        #region 临接图的查询
        // 所有的路径节点集合
        Stack<NodePoint> path;
        /// <summary>
        /// 遍历把节点添加到指定的集合
        /// </summary>
        bool TravelAdd(List<NodePoint> ns, NodePoint a, bool isadd = true)
        {
            // Returns true if a is already present; otherwise appends it, unless isadd is false,
            // and returns false, so isadd false is a pure membership test.
            foreach (var n in ns)
            {
                if (n == a)
                    return true;
            }
            if (isadd)
                ns.Add(a);
            return false;
        }

        void TravelAdd(List<NodePoint> ns)
        {
            // isboth records whether this node was already visited. A listed child is skipped only
            // when this node was also already visited. When this node is new, every child is
            // entered, and a visited child then skips its own visited children. For a cycle A→B→A:
            // A is added, B is added, B enters A, and A finds B listed and stops.
            bool isboth = TravelAdd(ns, this);
            foreach (var n in this.nodes)
            {
                if (TravelAdd(ns, n, false))
                {
                    if (isboth)
                    {
                        continue;
                    }
                }
                n.TravelAdd(ns);
            }
        }
        // 不同节点之间的点关联
        public bool AddNodePoint(Point3d2 codeP, Point3d2 newP, bool isone = true)
        {
            // The edge runs from the node at codeP to the node at newP, reusing an existing node
            // at newP or creating one.
            var node = GetNode(codeP);
            if (node != null)
            {
                var newnode = GetNode(newP);
                if (newnode == null)
                {
                    newnode = new NodePoint(newP);
                }
                node.AddNode(newnode);
                return true;
            }
            else
            {
                if (isone)
                {
                    // codeP is not in the graph, so newP is tried as the anchor and the edge then
                    // points from newP to codeP. isone false stops a second swap, and the method
                    // returns false when neither point is found.
                    return AddNodePoint(newP, codeP, false);
                }
            }
            return false;
        }
        public List<Point3d2> GetPolOne(List<Point3d2> codeLine)
        {
            var polys = this.GetPol(codeLine);
            if (polys == null)
            {
                return null;
            }
            if (polys.Count == 0)
            {
                return null;
            }
            return polys[0];
        }
        public List<List<Point3d2>> GetPol(List<Point3d2> codeLine)
        {
            if (codeLine.Count < 2)
            {
                return null;
            }
            // Picks the middle segment of the line. For 5 points idx=2 and idx2=3; for 2 points
            // idx2 would be 2, out of range, so both shift down to 0 and 1.
            var idx = codeLine.Count / 2;
            var idx2 = idx + 1;
            if (idx2 == codeLine.Count)
            {
                idx = idx - 1;
                idx2 = idx2 - 1;
            }
            return GetPathV3d(codeLine[idx], codeLine[idx2]);
        }
        /// <summary>
        /// 查询某两点之间的全部路线
        /// </summary>
        /// <param name="sp"></param>
        /// <param name="ep"></param>
        /// <returns></returns>
        public List<List<Point3d2>> GetPathV3d(Point3d2 sp, Point3d2 ep)
        {
            var s = GetNode(sp);
            if (s == null)
            {
                return null;
            }
            var e = GetNode(ep);
            if (e == null)
            {
                return null;
            }
            var ns = GetPathNode(s, e);

            var result = new List<List<Point3d2>>();
            foreach (var n in ns)
            {
                var vs = new List<Point3d2>();
                foreach (var nn in n)
                {
                    vs.Add(nn.Position);
                }
                result.Add(vs);
            }
            // Routes are ordered with LinqExp.SortSky using a comparison of GeometryMath.Distances
            // of each route; GetPolOne returns whichever route this puts at index 0.
            LinqExp.SortSky(result, (a0, b0) => {
                return GeometryMath.Distances(a0) > GeometryMath.Distances(b0);
            });
            return result;
        }
        /// <summary>
        /// 查询指定两个节点之间的所有路径
        /// </summary>
        public List<List<NodePoint>> GetPathNode(NodePoint snode, NodePoint enode)
        {
            // oks is one visited list shared by every branch of the search, while each branch gets
            // its own copy of the node log.
            path = new Stack<NodePoint>();
            var oklist = new List<List<NodePoint>>();
            var logs = new List<NodePoint>();
            var oks = new List<NodePoint>();
            snode.CollectPaths(oks, snode, enode, snode, logs, oklist);
            return oklist;
        }
        /// <summary>
        /// 测试算法
        /// </summary>
        /// <param name="sN"></param>
        /// <param name="eN"></param>
        /// <param name="upN"></param>
        /// <param name="log">如果向上查询已经查询过的log则不查询</param>
        /// <param name="okPaths">查询过得路径</param>
        public void CollectPaths(List<NodePoint> oks, NodePoint sN, NodePoint eN, NodePoint upN,List<NodePoint> log, List<List<NodePoint>> okPaths)
        {
            log.Add(this);
            // upN is sN on the first call, so reaching eN with sN as the previous node (the single
            // direct edge) is not recorded. A recorded log is not changed afterwards because
            // children get copies, and the search continues past eN.
            if (this == eN && upN !=sN)
            {
                okPaths.Add(log);
            }
            bool isboth = TravelAdd(oks, this);
            foreach (var n in nodes)
            {
                // Same skip rule as TravelAdd: an already visited child is skipped only if this
                // node was already visited.
                if (TravelAdd(oks, n, false))
                {
                    if (isboth)
                    {
                        continue;
                    }
                }
                n.CollectPaths(oks, sN, eN, this, log.ToList(), okPaths);
            }
        }
        #endregion


        /// <summary>
        /// 从线段组合成图结构
        /// </summary>
        /// <param name="ps"></param>
        /// <returns></returns>
        public static NodePoint CreatePoint(List<Point3d2> ps)
        {
            return CreatePoint(ps.ToArray());
        }
        /// <summary>
        /// 从线段组合成图结构
        /// </summary>
        /// <param name="ps"></param>
        /// <returns></returns>
        public static NodePoint CreatePoint(params Point3d2[] ps)
        {
            if (ps == null)
            {
                return null;
            }
            if (ps.Length == 0)
            {
                return null;
            }
            // Each point becomes a new node linked one way to the next, and coincident points are
            // not merged. Returns the head, or null for null or empty input.
            var res = new NodePoint(ps[0]);
            var pre = res;
            for (int i = 1; i < ps.Length; i++)
            {
                var d = new NodePoint(ps[i]);
                pre.nodes.Add(d);
                pre = d;
            }
            return res;
        }
        public static NodePoint CreatePoint(List<ObjDat> objs)
        {
            if (objs == null||objs.Count == 0)
            {
                return null;
            }
            // The first object's points form the root chain; other objects join only where one of
            // their points lies on an existing node.
            var first = CreatePoint(objs[0].Version.ps.ToArray());
            int cnt = 0;
            int cntnew = first.GetNodeList().Count;
            // Passes repeat until the node count stops changing, so an object touching nodes added
            // later in the same pass is picked up on the next pass. GetNode and AddNode reuse
            // nodes and edges, so repeated passes add no duplicates.
            while (cnt != cntnew)
            {
                cnt = cntnew;
                for (int i = 1; i < objs.Count; i++)
                {
                    var obj = objs[i];
                    for (int j = 0; j < obj.Version.ps.Count; j++)
                    {
                        if (first.GetNode(obj.Version.ps[j]) != null)
                        {
                            // From the matched point j, link backwards toward index 0 with edges
                            // from ps[n+1] to ps[n], then forwards with edges from ps[n-1] to
                            // ps[n]. Edges therefore point away from the touching point along the
                            // object.
                            for (int n = j - 1; n >= 0; n--)
                            {
                                if (n >= 0 && n < obj.Version.ps.Count && n + 1 >= 0 && n + 1 < obj.Version.ps.Count)
                                {
                                    first.AddNodePoint(obj.Version.ps[n + 1], obj.Version.ps[n], true);
                                }
                            }
                            for (int n = j + 1; n < obj.Version.ps.Count; n++)
                            {
                                if (n >= 0 && n < obj.Version.ps.Count && n - 1 >= 0 && n - 1 < obj.Version.ps.Count)
                                {
                                    first.AddNodePoint(obj.Version.ps[n - 1], obj.Version.ps[n], true);
                                }
                            }
                        }
                    }
                }
                cntnew = first.GetNodeList().Count;
            }

            return first;
        }
	}
}
