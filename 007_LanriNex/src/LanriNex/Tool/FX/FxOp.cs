/*
 * Snaps nearby vertices of CAD polyline objects onto one another within a tolerance and records
 * every move. run and RunAndCount walk the objects in order. For each vertex of an object, they
 * call MergeToPoint on each neighbour returned by the bounding-box search. MergeToPoint rewrites
 * that neighbour's vertex list in place, so later objects see positions that have already moved.
 * Moves are recorded in three levels: MearDat per object, MergeVertex per target vertex, and MearP
 * per moved neighbour; each level's GetNode builds its part of a TreeNode tree. RunAndCount first
 * collapses close vertices inside each object and returns how many target vertices pulled in
 * points.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Windows;
using LanriNex.Tool;
using ValneBex.GisBase;
using LanveRix;
using LanveRix.Engine;
using LanveRix.Engine.CadDatOp;
using LanveRix.GisMath;
using MearUI;

namespace LanriNex.Tool.FX
{
    public partial class FxOp
    {
        /// <summary>
        /// rc is the snap distance, and the neighbour search is given rc*2+1. With isSave false
        /// nothing is saved here, and the recorded moves are shown in a palette instead.
        /// </summary>
        public static void run(List<ObjDat> obj, double rc, bool isSave = true)
        {
            foreach (var v in obj)
            {
                // MergeToPoint replaces moved vertices with new objects rather than editing them,
                // so the entries kept in tag still hold the pre-merge positions.
                v.tag = v.Version.ps.ToList();
            }
            var 门挡 = new List<MearDat>();
            int count = 0;
            foreach (var v in obj)
            {
                count++;
                // Reports progress once every 500 objects.
                if (count % 500 == 0) CadUtil.Exp.sel.OutMsg($"进行{count}/{obj.Count}");
                var 寻找包围盒 = v.Version.寻找包围盒(obj, "", rc * 2 + 1);
                var mh = new MearDat(v);

                // The loop runs over a copy, so if MergeToPoint rewrites this object's own list,
                // the vertices being visited here are not disturbed.
                var ver拷贝 = v.Version.ps.ToList();
                // A closed list repeats its first point at the end; dropping it stops that point
                // acting as a target twice.
                if (Point3d2.z是否闭合(ver拷贝, 0.00001))
                {
                    ver拷贝.RemoveAt(ver拷贝.Count - 1);
                }

                for (int i = 0; i < ver拷贝.Count; i++)
                {
                    var mhhj = new MergeVertex(ver拷贝[i], i);
                    foreach (var vp in 寻找包围盒)
                    {
                        // Every neighbour vertex closer than rc to this vertex is moved onto it,
                        // and the move is recorded in mhhj.
                        MergeToPoint(ver拷贝[i], vp.Version.ps, rc, mhhj, vp);
                    }

                    // Only vertices that pulled in at least one point are kept, and only objects
                    // with such vertices reach 门挡.
                    if (mhhj.Entries.Count != 0)
                    {
                        mh.Vertices.Add(mhhj);
                    }
                }


                if (mh.Vertices.Count != 0)
                {
                    门挡.Add(mh);
                }
            }

            if (isSave)
            {
                foreach (var v in obj)
                {
                    v.Version.SaveVer_();
                }
                CoreSYS.Steep.SteepShowhd((IntPtr)((Autodesk.AutoCAD.Interop.IAcadApplication)CadUtil.appCom).HWND, "处理完成");
            }
            else
            {
                // Here the moves stay unsaved by this method and are only listed in the tree
                // palette.
                var va = new DatTreeControl(门挡);
                var pp = CadUtil.Exp.ui.CreatePalette("11", "11", va, DockSides.None | DockSides.Left, PaletteSetStyles.NameEditable);
                va.Palette = pp;
            }

        }

        public partial class MearP
        {
            /// <summary>
            /// 汇聚图形 is the object whose vertices were moved. z汇聚前 and Indices are parallel lists:
            /// each pairs an original position with its index in that object's list, closing point
            /// excluded.
            /// </summary>
            public ObjDat 汇聚图形;
            public MergeVertex Vertex;
            public List<Point3d2> z汇聚前;
            public List<int> Indices;

            public MearP(ObjDat 汇聚图形, MergeVertex vertex)
            {
                this.汇聚图形 = 汇聚图形;
                Vertex = vertex;
                z汇聚前 = new List<Point3d2>();
                Indices = new List<int>();
            }

            /// <summary>
            /// Builds one node per moved point, labelled with its old 2D position and its distance
            /// to the merge point, plus a child node naming the source object's handle.
            /// </summary>
            public List<TreeNode> GetNode()
            {
                var l = new List<TreeNode>();
                for (int i = 0; i < Indices.Count; i++)
                {
                    var v = z汇聚前[i];

                    var color = "";
                    var d = GeometryMath.Distance(v, Vertex.z汇聚点);
                    // A distance below 0.00001 is shown as 0.00001, so an exact coincidence never
                    // prints as zero.
                    if (d < 0.00001)
                    {
                        d = 0.00001;
                    }

                    var node = new TreeNode(v.ToString2D() + " " + d + "(米) " + color, 6, 6);
                    node.Name = "AA";
                    node.Tag = v;

                    var node2 = new TreeNode($"汇聚图形:{汇聚图形.en.Handle.ToString()}", 1, 1);
                    node2.Tag = 汇聚图形;
                    node.Nodes.Add(node2);

                    l.Add(node);
                }

                return l;
            }

            public int Cout => z汇聚前.Count;
        }

        public class MergeVertex
        {
            /// <summary>
            /// z汇聚点 is the point that other vertices were moved onto. Index is its position in its
            /// owner's vertex list without the closing point.
            /// </summary>
            public Point3d2 z汇聚点;
            public int Index;

            public List<MearP> Entries;

            /// <summary>
            /// Sums the moved points over all entries; Entries.Count instead counts neighbour
            /// objects.
            /// </summary>
            public int CoutPoint
            {
                get
                {
                    int cout = 0;
                    foreach (var v in Entries)
                    {
                        cout += v.Cout;
                    }

                    return cout;
                }
            }

            public TreeNode GetNode()
            {
                TreeNode node;
                node = new TreeNode("找到位置<" + Entries.Count + ">汇聚点:" + z汇聚点.ToString2D(), 6, 6);
                node.Name = "AA";
                node.Tag = this;
                foreach (var v in Entries)
                {
                    node.Nodes.AddRange(v.GetNode().ToArray());
                }


                return node;
            }


            public MergeVertex(Point3d2 z汇聚点, int index)
            {
                this.z汇聚点 = z汇聚点;
                this.Index = index;
                Entries = new List<MearP>();
            }
        }

        public partial class MearDat
        {
            /// <summary>
            /// Vertices holds only those vertices of obj that attracted points from neighbours.
            /// </summary>
            public ObjDat obj;
            public List<MergeVertex> Vertices;

            public MearDat(ObjDat obj)
            {
                this.obj = obj;
                Vertices = new List<MergeVertex>();
            }

            public TreeNode GetNode()
            {
                TreeNode node;
                node = new TreeNode($"标注块:{obj.en.Handle.ToString()}({Vertices.Count})", 1, 1);
                node.Tag = this;
                foreach (var v in Vertices)
                {
                    node.Nodes.Add(v.GetNode());
                }

                node.Name = "AA";
                return node;
            }
        }


        /// <summary>
        /// Same merge as run, preceded by a self-merge step. The result counts target vertices with
        /// at least one entry, each counted once however many points it pulled in.
        /// </summary>
        public static int RunAndCount(List<ObjDat> obj, double rc, bool isSave = true)
        {
            int cout = 0;

            foreach (var objDat in obj)
            {
                // tag gets new Point3d2 copies because the step below edits the shared points' x
                // and y in place.
                objDat.tag = objDat.Version.ps.Select(p => new Point3d2(p)).ToList();
                List<List<Point3d2>> shaixuan = new List<List<Point3d2>>();
                // A group holds v1 and every later vertex within rc of v1, but not of each other.
                // So a vertex can join several groups: vertices 0, 1 and 2 all within rc give
                // {0,1,2} and then {1,2}.
                for (int i = 0; i < objDat.Version.ps.Count; i++)
                {
                    Point3d2 v1 = objDat.Version.ps[i];
                    List<Point3d2> 同位置 = null;
                    for (int j = i + 1; j < objDat.Version.ps.Count; j++)
                    {
                        Point3d2 v2 = objDat.Version.ps[j];
                        if (GeometryMath.Distance(v1, v2) < rc)
                        {
                            if (同位置 == null)
                            {
                                同位置 = new List<Point3d2> {v1, v2};
                            }
                            else
                            {
                                同位置.Add(v2);
                            }
                        }
                    }

                    if (同位置 != null)
                    {
                        shaixuan.Add(同位置);
                    }
                }

                foreach (var v in shaixuan)
                {
                    // Each group is moved to the centre reported by SortBox; only x and y change.
                    // A vertex in two groups ends at whichever centre is applied last.
                    var sb = new SortBox(v);
                    foreach (var v2 in v)
                    {
                        v2.x = sb.CenX;
                        v2.y = sb.CenY;
                    }
                }
            }

            var 门挡 = new List<MearDat>();
            int count = 0;
            foreach (var v in obj)
            {
                count++;
                if (count % 500 == 0) CadUtil.Exp.sel.OutMsg($"进行{count}/{obj.Count}");
                // Uses 寻找包围盒2 for the neighbours; the rest of the loop matches run.
                var 寻找包围盒 = v.Version.寻找包围盒2(obj, rc * 2 + 1);
                var mh = new MearDat(v);

                var ver拷贝 = v.Version.ps.ToList();
                if (Point3d2.z是否闭合(ver拷贝, 0.00001))
                {
                    ver拷贝.RemoveAt(ver拷贝.Count - 1);
                }

                for (int i = 0; i < ver拷贝.Count; i++)
                {
                    var mhhj = new MergeVertex(ver拷贝[i], i);
                    foreach (var vp in 寻找包围盒)
                    {
                        MergeToPoint(ver拷贝[i], vp.Version.ps, rc, mhhj, vp);
                    }


                    if (mhhj.Entries.Count != 0)
                    {
                        mh.Vertices.Add(mhhj);
                        cout++;
                    }
                }


                if (mh.Vertices.Count != 0)
                {
                    门挡.Add(mh);
                }
            }

            if (isSave)
            {
                foreach (var v in obj)
                {
                    v.Version.SaveVer_();
                }
            }


            return cout;
        }

        /// <summary>
        /// Moves every vertex of points strictly closer than tolerance onto target. Example: target
        /// (0,0), closed list [(0.03,0),(1,0),(0.03,0)], tolerance 0.1. The copy is
        /// [(0.03,0),(1,0)], index 0 moves, and points becomes [(0,0),(1,0),(0,0)].
        /// </summary>
        private static void MergeToPoint(Point3d2 target, List<Point3d2> points, double tolerance, MergeVertex vertex, ObjDat source)
        {
            List<Point3d2> ver拷贝 = points.ToList();
            bool isBh = Point3d2.z是否闭合(ver拷贝, 0.00001);
            if (isBh)
            {
                ver拷贝.RemoveAt(ver拷贝.Count - 1);
            }

            MearP ms = new MearP(source, vertex);
            for (int i = 0; i < ver拷贝.Count; i++)
            {
                Point3d2 v = ver拷贝[i];
                if (GeometryMath.Distance(target, v) < tolerance)
                {
                    var z汇聚点 = new Point3d2(ver拷贝[i]);

                    // Each moved vertex gets its own new copy of target, so no two lists share
                    // that instance.
                    ver拷贝[i] = new Point3d2(target);
                    ms.Indices.Add(i);
                    ms.z汇聚前.Add(z汇聚点);
                }
            }

            // A MearP is recorded only when something moved; the list is still rewritten either
            // way.
            if (ms.z汇聚前.Count != 0)
            {
                vertex.Entries.Add(ms);
            }

            // Clearing and refilling the same list lets the caller's Version.ps see the moves.
            points.Clear();
            for (int i = 0; i < ver拷贝.Count; i++)
            {
                points.Add(ver拷贝[i]);
            }

            if (isBh)
            {
                // Re-closes the shape with the possibly moved first vertex.
                points.Add(ver拷贝[0]);
            }
        }

        /// <summary>
        /// For each point, finds the nearest segment of line. If it is within tolerance, the method
        /// creates a yellow polyline to the foot point, moves the point, and edits a copy of line.
        /// It returns the moved points; both input lists are only copied.
        /// </summary>
        private static List<Point3d2> SnapToLine(List<Point3d2> points, List<Point3d2> line, double tolerance)
        {
            double ofset = 0.00001;
            List<Point3d2> CoutlabdList = points.ToList();
            if (Point3d2.z是否闭合(CoutlabdList, 0.00001d))
            {
                CoutlabdList.RemoveAt(CoutlabdList.Count - 1);
            }


            List<Point3d2> Coutlabd2 = line.ToList();

            List<Point3d2> 生成点 = new List<Point3d2>();
            Point3d2 po2 = null;
            for (int i = 0; i < CoutlabdList.Count; i++)
            {
                Point3d2 Coutlabd = CoutlabdList[i];

                int id = -1;
                double min = double.MaxValue;
                Point3d2 res = null;
                // If line has fewer than two points, this loop never runs, min stays at MaxValue
                // and the point is skipped.
                for (int j = 0; j < Coutlabd2.Count - 1; j++)
                {
                    // The returned value is compared as a distance; res keeps the out point of the
                    // segment with the smallest one.
                    double po = LineMath.GetPointXJ(Coutlabd2[j], Coutlabd2[j + 1], Coutlabd, out po2);

                    if (po < min)
                    {
                        min = po;
                        id = j;
                        res = po2;
                    }
                }

                if (min < tolerance)
                {
                    ObjDat.CreatePolyline_(CADColorIndex.黄, Coutlabd, res);
                    Point3d2 a2 = GeometryMath.Extend(Coutlabd, res, -min * 0.5);
                    生成点.Add(a2);
                    CoutlabdList[i] = a2;
                    // If the foot lies within ofset of either end of the segment, that line vertex
                    // is replaced by the original point. Otherwise a2 is inserted after the
                    // segment start, and later points search the edited line.
                    if (GeometryMath.Distance(res, Coutlabd2[id]) < ofset)
                    {
                        Coutlabd2[id] = Coutlabd;
                    }
                    else if (GeometryMath.Distance(res, Coutlabd2[id + 1]) < ofset)
                    {
                        Coutlabd2[id + 1] = Coutlabd;
                    }
                    else
                    {
                        Coutlabd2.Insert(id + 1, a2);
                        id++;
                    }
                }
            }
            return 生成点;
        }
    }
}
