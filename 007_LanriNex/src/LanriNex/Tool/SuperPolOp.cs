/*
 * Builds closed polygons from a set of line objects and writes them back to the drawing. Each
 * public entry point passes the objects and an output layer name to BuildPolygons, along with one
 * of three search strategies. One is a recursive walk over shared vertices (TopCpu); the other two
 * use a NodePoint graph and return either one ring or all rings, starting from the first object's
 * points. BuildPolygons drops any result with two or fewer points. It then rewrites every open
 * input object as polylines and deletes the original, and finally draws each ring on the output
 * layer.
 */
using ValneBex.GisBase;
using LanveRix;
using LanveRix.Engine.CadDatOp;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
#pragma warning disable CS0436 // 类型与导入的类型冲突

namespace LanriNex.Tool
{
    /// <summary>
    /// 组面操作
    /// </summary>
    public partial class SuperPolOp
    {
        /// <summary>由线对象组出面的一种算法</summary>
        private delegate List<ObjDat> PolCpu(List<ObjDat> objs);

        /// <summary>
        /// 是否已经闭合
        /// </summary>
        /// <param name="codePS"></param>
        /// <returns></returns>
        public static bool isClose(List<Point3d2> codePS)
        {
            // A ring counts as closed when its first and last points lie within 1e-6 of each
            // other.
            if (GeometryMath.Distance(codePS[0], codePS[codePS.Count - 1]) < 0.000001)
                return true;
            return false;
        }
        /// <summary>
        /// Attaches the segment to the first chain whose start or end lies within 1e-4 of either
        /// segment endpoint, and returns true. For example, chain [A,B] and segment B→C give
        /// [A,B,C]. If no chain matches, it starts a new two-point chain and returns false. Chains
        /// are never joined to each other, so the order of the segments decides how many chains
        /// come out.
        /// </summary>
        private static bool AppendSegment(List<List<Point3d2>> chains, V3dLine line)
        {
            foreach (var c in chains)
            {
                if (GeometryMath.Distance(c[0], line.p1) < 0.0001)
                {
                    c.Insert(0, line.p2);
                    return true;
                }
                if (GeometryMath.Distance(c[0], line.p2) < 0.0001)
                {
                    c.Insert(0, line.p1);
                    return true;
                }
                if (GeometryMath.Distance(c[c.Count - 1], line.p1) < 0.0001)
                {
                    c.Add(line.p2);
                    return true;
                }
                if (GeometryMath.Distance(c[c.Count - 1], line.p2) < 0.0001)
                {
                    c.Add(line.p1);
                    return true;
                }
            }
            chains.Add(new List<Point3d2>() { line.p1, line.p2 });
            return false;
        }

        /// <summary>
        /// 递归组合
        /// </summary>
        /// <param name="objs"></param>
        /// <param name="codePS">当前记录点</param>
        /// <param name="parObj"></param>
        public static void TopCpu(List<Point3d2> codePS, List<ObjDat> objs, ObjDat parObj, List<ObjDat> ok)
        {
            // Tolerance for treating two vertices of different objects as the same node.
            double d = 0.001;
            // Two working copies grow independently: codePS1 takes points walked toward higher
            // indices, codePS2 toward lower ones. Both persist across all candidates in the loops
            // below, so earlier insertions stay in place for later candidates.
            List<Point3d2> codePS1 = codePS.ToList();
            List<Point3d2> codePS2 = codePS.ToList();
            foreach (var v in objs)
            {
                if (v != parObj)
                {
                    for (int i = 0; i < v.Version.ps.Count; i++)
                    {
                        var vp = v.Version.ps[i];
                        // A neighbouring object qualifies when one of its vertices coincides with
                        // the chain's current head, codePS[0].
                        if (GeometryMath.Distance(codePS[0], vp) < d)
                        {
                            for (int k = i + 1; k < v.Version.ps.Count; k++)
                            {
                                var com = v.Version.ps[k];
                                // Skips a point that matches the chain's second point, which would
                                // retrace the edge just walked. This indexing needs at least two
                                // points in the chain.
                                if (GeometryMath.Distance(com, codePS1[1]) > d)
                                {
                                    codePS1.Insert(0, com);
                                    // On closure the ring is recorded and the whole call returns,
                                    // abandoning the remaining candidates at this level.
                                    if (isClose(codePS1))
                                    {
                                        ok.Add(new ObjDat(codePS1));
                                        return;
                                    }
                                    else
                                    if (!codePS1.Skip(1).Any(p => GeometryMath.Distance(com, p) < d))
                                        TopCpu(codePS1, objs, v, ok);
                                }
                            }
                            // Same step as above, walking the neighbour's vertices toward index 0.
                            for (int k = i - 1; k >= 0; k--)
                            {
                                var com = v.Version.ps[k];
                                if (GeometryMath.Distance(com, codePS2[1]) > d)
                                {
                                    codePS2.Insert(0, com);
                                    if (isClose(codePS2))
                                    {
                                        ok.Add(new ObjDat(codePS2));
                                        return;
                                    }
                                    else
                                    if (!codePS2.Skip(1).Any(p => GeometryMath.Distance(com, p) < d))
                                        TopCpu(codePS2, objs, v, ok);
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 选择线组成面
        /// </summary>
        /// <param name="objs"></param>
        /// <param name="构面输出图层"></param>
        public static void Pol_递归组合(List<ObjDat> objs, string 构面输出图层)
        {
            // Polygons come from the recursive vertex walk.
            BuildPolygons(objs, 构面输出图层, RecursiveCombine);
        }
        
        /// <summary>
        /// 无向图寻路_最近
        /// </summary>
        /// <param name="objs"></param>
        /// <param name="构面输出图层"></param>
        public static void Pol_无向图寻路_最近(List<ObjDat> objs, string 构面输出图层)
        {
            // Takes one ring from the node graph.
            BuildPolygons(objs, 构面输出图层, GraphPathNearest);
        }
        /// <summary>
        /// 无向图寻路_全部
        /// </summary>
        /// <param name="objs"></param>
        /// <param name="构面输出图层"></param>
        public static void Pol_无向图寻路_全部(List<ObjDat> objs, string 构面输出图层)
        {
            // Takes every ring the node graph yields.
            BuildPolygons(objs, 构面输出图层, GraphPathAll);
        }

        private static List<ObjDat> RecursiveCombine(List<ObjDat> objs)
        {
            List<ObjDat> ok_s = new List<ObjDat>();
            //递归组合无结点寻路
            TopCpu(objs[0].Version.ps.ToList(), objs, objs[0], ok_s);
            return ok_s;
        }
        private static List<ObjDat> GraphPathNearest(List<ObjDat> objs)
        {
            List<ObjDat> ok_s = new List<ObjDat>();
            //无向图寻路 最近
            List<Point3d2> codePS = NodePoint.CreatePoint(objs).GetPolOne(objs[0].Version.ps);
            ok_s.Add(new ObjDat(codePS));
            return ok_s;
        }
        private static List<ObjDat> GraphPathAll(List<ObjDat> objs)
        {
            List<ObjDat> ok_s = new List<ObjDat>();
            //无向图寻路 全部
            foreach (var codePS in NodePoint.CreatePoint(objs).GetPol(objs[0].Version.ps))
            {
                ok_s.Add(new ObjDat(codePS));
            }

            return ok_s;
        }

        /// <summary>
        /// 组面
        /// </summary>
        /// <param name="objs"></param>
        /// <param name="构面输出图层"></param>
        /// <param name="polCpu"></param>
        private static void BuildPolygons(List<ObjDat> objs, string 构面输出图层, PolCpu polCpu)
        {
            // Null or empty input draws and deletes nothing.
            if (objs == null || objs.Count == 0)
                return;
            var ok_s = polCpu(objs);

            for (int i = 0; i < ok_s.Count; i++)
            {
                // Two or fewer points cannot enclose an area; the i-- keeps the index on the
                // element that shifted into the removed slot.
                if (ok_s[i].Version.ps.Count <= 2)
                {
                    ok_s.RemoveAt(i);
                    i--;
                }
            }

            //先把构面修改掉
            foreach (var d in objs)
            {
                // Only open objects are rewritten; closed inputs stay in the drawing untouched.
                if (d.Version.isClosed == false)
                {
                    var JZX = d.Version.ReadJZX(false);
                    foreach (var v in ok_s)
                    {
                        var JZX1 = v.Version.ReadJZX(false);
                        // The segment list is fed through ExcludeCollinear of each result in turn,
                        // each call taking the previous call's output.
                        JZX = v.Version.ExcludeCollinear(JZX);
                    }
                    d.Version.LineSegments = JZX;
                    // The remaining segments are regrouped into connected chains before redrawing.
                    var o = new List<List<Point3d2>>();
                    for (int i = 0; i < d.Version.LineSegments.Count; i++)
                    {
                        AppendSegment(o, d.Version.LineSegments[i]);
                    }
                    //根据JZX图向量 生成构面 颜色插件
                    foreach (var w in o)
                    {
                        // Each chain becomes a new polyline that keeps the source object's layer
                        // and colour.
                        ObjDat.CreatePolyline_(zz =>
                        {
                            zz.Layer = d.en.Layer;
                            zz.Color = d.en.Color;
                            ObjVer.SetPolyline(zz, w);
                        });
                    }
                    // The source entity is deleted only after its replacement chains have been
                    // created.
                    LanveRix.CadUtil.DelEn_(d.en);
                }
            }

            //创建构面
            foreach (var v in ok_s)
            {
                // Rings are created last, after the open inputs have been replaced, on the
                // caller's layer with colour index 3.
                ObjDat.CreatePolyline_(t =>
                {
                    t.Layer = 构面输出图层;
                    t.ColorIndex = 3;
                    ObjVer.SetPolyline(t, v.Version.ps, true);
                });
            }
        }
    }
}
