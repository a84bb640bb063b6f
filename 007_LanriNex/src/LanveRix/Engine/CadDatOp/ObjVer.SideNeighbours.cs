/*
 * Splits an object's boundary segments into east, south, west and north runs, and names the
 * labelled objects found outside each segment. Get四至方位3 rotates the vertex list ps about the box
 * centre in one-degree steps while the half perimeter shrinks. It takes the vertices nearest the
 * rotated box corners as side breakpoints, can move those onto vertices shared with other objects
 * (via 根据重叠设置四至点 and 点是否重叠), and cuts the segment list with CopyLineRange. Read四至 takes its sides
 * from Get四至方位2, probes outward from each segment with Set四至, fills empty segments with a fallback
 * text, stores the result in 四至 and repeats this for inner rings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValneBex.GisBase;
using LanriNex.Engine;
using System.Windows.Forms;
using CoreSYS;

namespace LanveRix.Engine.CadDatOp
{
    public partial class ObjVer : ObjBase
    {
        /// <summary>
        /// Moves one line across the boundary between two adjacent runs: the last line of v or the
        /// first line of item. Both candidates are first tagged with their side, the given
        /// distance, and the length and count of their own run, so that selector can decide from
        /// them. If selector returns anything other than V1ToV2 or V2ToV1, both lists stay
        /// unchanged but the tags remain set.
        /// </summary>
        private void SwapLineEnds(List<V3dLine> v, List<V3dLine> item, EndpointSelector selector, szEnum s1, szEnum s2, double dis)
        {
            // An empty run has no end line to offer, so nothing is tagged or moved.
            if (v.Count == 0 || item.Count == 0)
            {
                return;
            }

            var line1 = v[v.Count - 1];
            line1.tagsz = s1;
            var line2 = item[0];
            line2.tagsz = s2;

            line1.tagCoutDis = dis;
            line2.tagCoutDis = dis;
            var dis1 = V3dLine.GetDisCout(v);
            var dis2 = V3dLine.GetDisCout(item);
            line1.tagDis = dis1;
            line2.tagDis = dis2;
            line1.tagCout = v.Count;
            line2.tagCout = item.Count;

            var xss = selector(line1, line2);
            if (xss == XSType.V1ToV2)
            {
                item.Insert(0, line1);
                v.RemoveAt(v.Count - 1);
            }
            else if (xss == XSType.V2ToV1)
            {
                v.Add(line2);
                item.RemoveAt(0);
            }

        }
        /// <summary>
        /// Returns the part of jzx that runs from the first line collinear with szline's first line
        /// up to and including the first line after it that is collinear with szline's last line.
        /// When szline is empty, the same list object is returned rather than a copy.
        /// </summary>
        public List<V3dLine> Bug串线补丁(List<V3dLine> jzx, List<V3dLine> szline)
        {
            if (szline.Count == 0)
            {
                return szline;
            }
            var list = new List<V3dLine>();
            var b = false;
            var b2 = false;
            foreach (var jz in jzx)
            {
                if (b == false)
                {
                    b = jz.是否共线(szline[0]);
                }

                if (b)
                {
                    list.Add(jz);

                    if (jz.是否共线(szline[szline.Count - 1]))
                    {
                        b2 = true;
                        break;
                    }
                }

            }
            // The end line was not reached before jzx ran out, so collection wraps to the start of
            // jzx and stops at the first line collinear with szline's last line. If no line ever
            // matched the start, this loop alone fills the result; if no line matches the end, all
            // of jzx is appended.
            if (!b2)
            {
                foreach (var jz in jzx)
                {
                    list.Add(jz);
                    if (jz.是否共线(szline[szline.Count - 1]))
                    {
                        b2 = true;
                        break;
                    }
                }
            }
            return list;
        }


        /// <summary>
        /// Copies indices s up to e, excluding e, and wraps past the end when s &gt; e. For
        /// example, with 10 lines, s = 8 and e = 2 yields indices 8, 9, 0, 1. Indices outside the
        /// list are skipped, and s == e yields an empty list.
        /// </summary>
        private List<V3dLine> CopyLineRange(List<V3dLine> alllines, int s, int e)
        {
            List<V3dLine> list = new List<V3dLine>();
            if (s > e)
            {
                for (int i = s; i < alllines.Count; i++)
                {
                    list.Add(alllines[i]);
                }
                // The tail has been copied, so the remaining part starts again from index 0.
                s = 0;
            }
            for (int i = s; i < e; i++)
            {
                if (i >= 0 && i < alllines.Count)
                {
                    list.Add(alllines[i]);
                }

            }
            return list;
        }

        /// <summary>
        /// 获取东南西北四至线
        /// </summary>
        /// <param name="旋转纠偏度数">“四至”旋转视觉提高</param>
        /// <returns></returns>
        public SZLine Get四至方位3(double 旋转纠偏度数 = 35)
        {


            // Vertex indices found below are used directly as indices into these segments, so
            // segment k is taken to start at vertex k.
            var aa = BuildSegments(true, false);
            SZLine result = new SZLine();
            result.lines = aa;

            var nn = this.box.CenV3d;
            var hh = new RotatedPolyline(ps, 0, nn);
            var angv = 旋转纠偏度数;

            // This search stops at the first angle that does not strictly shrink the half
            // perimeter, so it finds a local minimum rather than testing every angle.
            for (double ang = -1; ang >= -angv; ang--)
            {
                var tem = new RotatedPolyline(ps, ang, nn);
                if (hh.HalfPerimeter > tem.HalfPerimeter)
                {
                    hh = tem;
                }
                else
                {
                    break;
                }
            }
            // The positive side is compared against the best result so far, which may already be a
            // negative angle. So it only wins if it beats that angle.
            for (double ang = 1; ang <= angv; ang++)
            {
                var tem = new RotatedPolyline(ps, ang, nn);
                if (hh.HalfPerimeter > tem.HalfPerimeter)
                {
                    hh = tem;
                }
                else
                {
                    break;
                }
            }

            // Each breakpoint is the vertex index that DistanceQZ picks for one corner of the
            // rotated box: top-left, top-right, bottom-right, bottom-left. These become the starts
            // of north, east, south and west.
            int p1 = GeometryMath.DistanceQZ(hh.Points, hh.box.TopLeftV3D, hh.box.Height, hh.box.Width, true);
            int p2 = GeometryMath.DistanceQZ(hh.Points, hh.box.TopRightV3D, hh.box.Height, hh.box.Width, true);
            int p3 = GeometryMath.DistanceQZ(hh.Points, hh.box.BotRightV3D, hh.box.Height, hh.box.Width, false);
            int p4 = GeometryMath.DistanceQZ(hh.Points, hh.box.BotLeftV3D, hh.box.Height, hh.box.Width, false);
            // Only p2, p3 and p4 are adjusted, each within the span bounded by its neighbours; p1
            // stays fixed. The third call uses the last vertex index as its end.
            if (LanveRix.CadUtil.Config.sz四至微调)
            {
                if (obj != null)
                {
                    var objs = obj.body.GetObjRef(Resources2.StringTable.GetString2(9490)).objs;
                    根据重叠设置四至点(p1, ref p2, p3, objs);
                    根据重叠设置四至点(p2, ref p3, p4, objs);
                    根据重叠设置四至点(p3, ref p4, ps.Count - 1, objs);
                }
            }

            // Only adjacent pairs are compared, after any earlier bump. For example, 2,2,5,7
            // becomes 2,3,5,7, but 3,3,3,5 becomes 3,4,3,5.
            List<int> pps = new List<int> { p1, p2, p3, p4 };
            for (int s = 1; s < pps.Count; s++)
            {
                if (pps[s - 1] == pps[s])
                {
                    pps[s] += 1;
                }
            }
            p1 = pps[0];
            p2 = pps[1];
            p3 = pps[2];
            p4 = pps[3];

            // West runs from p4 back round to p1, which CopyLineRange handles by wrapping whenever
            // p4 > p1.
            result.东 = CopyLineRange(aa, p2, p3);
            result.南 = CopyLineRange(aa, p3, p4);
            result.西 = CopyLineRange(aa, p4, p1);
            result.北 = CopyLineRange(aa, p1, p2);

            return result;

        }


        /// <summary>
        /// Moves the breakpoint cp to the nearest vertex between sp and ep where this boundary
        /// meets another object, provided that vertex is clearly closer. Nothing changes if sp is
        /// out of range, if the span holds fewer than two steps, or if cp itself already counts as
        /// such a meeting vertex.
        /// </summary>
        public void 根据重叠设置四至点(int sp,ref int cp,int ep, List<ObjDat> objs)
        {
            if (sp < 0 || sp >= ps.Count)
            {
                return;
            }
            if (ep - sp < 2)
            {
                return;
            }

            if (点是否重叠(objs, cp))
            {
                return;
            }
           
            //5.通过重叠顶点和始点,假设需要确定的顶点为西顶点
            //7.首先，增加西顶点的左侧的末尾，计算这个回路的长度。
            var distance1 = 0.0;//第一个距离是总距离
            var distance2 = 0.0; //第二个距离是总距离
            List<Point3d2> v1 = new List<Point3d2>();
            for (int i = sp; i <= cp; i++)
            {
                if (i >= 0 && i < ps.Count)
                {
                    v1.Add(ps[i]);
                }

            }

            distance1 = GeometryMath.Distances(v1);
            List<Point3d2> v2 = new List<Point3d2>();
            for (int i = cp; i <= ep; i++)
            {
                if (i >= 0 && i < ps.Count)
                {
                    v2.Add(ps[i]);
                }

            }
            distance2 = GeometryMath.Distances(v2);
            //8.自己减少顶点，每次计算距离。




            var v11 = new List<Point3d2>();
            v11.Add(ps[cp]);
            double dist11 = distance1;
            int t11 = -1;
            // The walk back from cp toward sp, with sp itself excluded, collects points until the
            // first meeting vertex. The length of that partial path becomes dist11. If no meeting
            // vertex is found, dist11 keeps the whole length, giving a ratio of 1.
            for (int i = cp - 1; i > sp; i--)
            {
                if (i >= 0 && i < ps.Count)
                {
                    var pp = ps[i];
                    v11.Add(pp);
                    if (点是否重叠(objs, i))
                    {
                        t11 = i;
                        dist11 = GeometryMath.Distances(v11);
                        break;
                    }
                }
            }
            var v22 = new List<Point3d2>();
            v22.Add(ps[cp]);
            double dist22 = distance2;
            int t22 = -1;
            // This is the same walk forward toward ep, with ep excluded, and it yields t22 and
            // dist22.
            for (int i = cp + 1; i < ep; i++)
            {
                var pp = ps[i];
                v22.Add(pp);
                if (点是否重叠(objs, i))
                {
                    t22 = i;
                    dist22 = GeometryMath.Distances(v22);
                    break;
                }
            }

            // Each ratio is the share of its side that must be walked to reach a meeting vertex.
            // For example, a 30-long walk on a 100-long side gives 0.3.
            var wc1 = dist11 / distance1;
            var wc2 = dist22 / distance2;

            var vv1 = 0.8;
            var vv2 = 0.8;
            // A move happens only below 0.8 and only to the strictly closer side. With wc1 = 0.3
            // and wc2 = 0.9, cp becomes t11. With equal ratios, or with a NaN from a zero-length
            // side, cp is kept.
            if (wc1 < vv1 && wc1 < wc2)
            {
                cp = t11;
                return;
            }

            if (wc2 < vv2 && wc2 < wc1)
            {
                cp = t22;
                return;
            }

        }

        /// <summary>
        /// A negative a counts from the end, so -1 becomes Count-1. Index 0 wraps to Count-2, not
        /// Count-1, which skips the final entry; a single-point list returns its only point. Any
        /// index that still falls outside the list is caught and returns null.
        /// </summary>
        private Point3d2 GetPrevVertex(List<Point3d2> v1, int a)
        {
            Point3d2 result;
            try
            {
                if (a < 0)
                {
                    a = v1.Count + a;
                }


                if (a == 0)
                {
                    if (v1.Count - 2 >= 0)
                    {
                        var aasz = v1[v1.Count - 2];
                        result = aasz;
                    }
                    else
                    {
                        var aasz = v1[v1.Count - 1];
                        result = aasz;
                    }
                }
                else
                {
                    var aasz = v1[a - 1];
                    result = aasz;
                }
            }
            catch (Exception)
            {
                result = null;
            }

            return result;

        }

        /// <summary>
        /// This mirrors GetPrevVertex. The last index wraps to entry 1, skipping entry 0, and a
        /// single-point list returns entry 0. An out-of-range index returns null through the catch.
        /// </summary>
        private Point3d2 GetNextVertex(List<Point3d2> v1, int a)
        {
            Point3d2 result;
            try
            {
                if (a < 0)
                {
                    a = v1.Count + a;
                }

                if (a == v1.Count - 1)
                {
                    if (v1.Count >= 2)
                    {
                        var aasz = v1[1];
                        result = aasz;
                    }

                    else
                    {
                        var aasz = v1[0];
                        result = aasz;
                    }

                }
                else
                {
                    var aasz = v1[a + 1];
                    result = aasz;
                }
            }
            catch (Exception)
            {
                result = null;
            }

            return result;


        }

        /// <summary>
        /// Reports whether vertex i of ps coincides with a vertex of some other object's point list
        /// where the two boundaries part. If both of i's neighbours also match neighbours of that
        /// vertex, the edge is shared straight through and does not count. Only one matching
        /// neighbour, or none, does count.
        /// </summary>
        public bool 点是否重叠(List<ObjDat> objs, int i)
        {
            var sp = GetPrevVertex(ps, i);
            var ep = GetNextVertex(ps, i);
            Point3d2 cp = null;
            if (i >= 0 && i < ps.Count)
            {
                cp = ps[i];
            }

            var pcp = false;
            foreach (var vv in objs)
            {
                for (int ii = 0; ii < vv.Version.ps.Count; ii++)
                {
                    // Single-point objects are skipped because they have no neighbours to compare.
                    if (vv.Version.ps.Count != 1)
                    {
                        var cc1 = GetPrevVertex(vv.Version.ps, ii);
                        var cc = vv.Version.ps[ii];
                        var cc2 = GetNextVertex(vv.Version.ps, ii);
                        if (cp != null && cp.Sameto(cc))
                        {

                            var yy = 0;
                            if (sp != null)
                            {
                                if (sp.Sameto(cc1) || sp.Sameto(cc2))
                                {
                                    yy++;
                                }
                            }
                            if (ep != null)
                            {
                                if (ep.Sameto(cc1) || ep.Sameto(cc2))
                                {
                                    yy++;
                                }
                            }

                            // The break only leaves the current object's vertices; the remaining
                            // objects are still scanned, but the result stays true.
                            if (yy <= 1)
                            {
                                pcp = true;
                                break;
                            }
                        }
                    }


                }

            }

            return pcp;
        }

        /// <summary>
        /// Draws each side's lines as one polyline on the given layer, creating the layer first.
        /// Each side gets one of four colour values picked at random. Sides that are null, or that
        /// produce fewer than two points, are not drawn.
        /// </summary>
        public void DrawSZLine(SZLine s, string lay = "0")
        {

            CadUtil.TabOps.layer.CreateLayer1_(lay, "", 1, true);

            var cols = new int[] { 5, 3, 6, 7 };
            foreach (List<V3dLine> item2 in s.四至线)
            {
                if (item2 != null)
                {
                    var ps2 = V3dLine.LinesToPolyline(item2);
                    if (ps2.Count >= 2)
                    {
                        ObjDat.CreatePolyline_(ps2, cols[randomSource.Next(0, 4)], lay, false);
                    }
                }
            }
        }

        public static void SetNodeItem(LanriNex.Engine.DatError.NodeItem par, List<V3dLine> ls,int ico=0)
        {
            for (int i = 0; i < ls.Count; i++)
            {
                V3dLine line = ls[i];

                string str = "";
                if (line.朝向四至 == szEnum.东)
                {
                    str = "东至" + line.四至;
                }
                if (line.朝向四至 == szEnum.北)
                {
                    str = "北至" + line.四至;
                }
                if (line.朝向四至 == szEnum.南)
                {
                    str = line.四至 + "南至";
                }
                if (line.朝向四至 == szEnum.西)
                {
                    str = "西至" + line.四至;
                }
                // A line whose 朝向四至 matches none of the four sides gets an empty label. The node
                // is passed par and the segment's two end points, and it is not stored here.
                new LanriNex.Engine.DatError.NodeItem(str, par, (ContextMenuStrip)null, false, new Point3d2[] { line.p1, line.p2 }) {ICO=ico };

            }
        }
        /// <summary>
        /// Fills each boundary segment's 线外地物 with the labels of objects found outside it. The
        /// first attempt uses dis and qsx. If nothing is found and the secondary search is enabled,
        /// a second attempt uses the configured outward distance and qsx2.
        /// </summary>
        public void Read四至(bool 是否处理内环, double dis, List<ObjDat> qsx, List<ObjDat> qsx2, List<ObjDat> sz, string drawLayer = "0")
        {
            List<ObjDat> nearby = new List<ObjDat>();
            foreach (var objDat in sz)
            {
                // Every candidate's version is read here. The farther list below then uses Bounds
                // without reading again, so it relies on this loop running first.
                objDat.ReadVer_(false);
                if (objDat.Version.Bounds.包围盒是否重叠(box, dis))
                {
                    nearby.Add(objDat);
                }
            }
            List<ObjDat> farther = new List<ObjDat>();
            foreach (var temobj in sz)
            {
                if (temobj.Version.Bounds.包围盒是否重叠(box, CadUtil.Config.sz二次外推距离))
                {
                    farther.Add(temobj);
                }
            }
            var line = Get四至方位2(35);
            foreach (var item in line.lines)
            {
                Set四至(item, dis, qsx, nearby);
                // A hit from the farther search is not named: its labels are replaced by the
                // configured secondary text.
                if (item.线外地物.Count == 0 && CadUtil.Config.sz启用二次默认四至)
                {

                    Set四至(item, CadUtil.Config.sz二次外推距离, qsx2, farther);
                    if (item.线外地物.Count != 0)
                    {
                        item.线外地物.Clear();
                        item.线外地物.Add(CadUtil.Config.sz二次四至文本);
                    }
                    
                }
            }
            // Segments that are still empty get the same fallback text, so after this point no
            // segment has an empty 线外地物.
            foreach (var item in line.lines)
            {
                if (item.线外地物.Count == 0)
                {
                    item.线外地物.Add(CadUtil.Config.sz二次四至文本);
                }
            }
            四至 = line;

            // Each inner ring gets its own version processed by Read四至内环, with the same inputs.
            if (obj.PolygonData != null)
            {
                var objs = obj.PolygonData.GetObjDatForNeiHuan();
                for (int i = 0; i < objs.Count; i++)
                {
                    objs[i].Version.Read四至内环(dis, qsx, qsx2, sz, drawLayer);
                }
            }

        }

        /// <summary>
        /// Repeats the outer-boundary process for an inner ring. It does not recurse into further
        /// rings.
        /// </summary>
        public void Read四至内环(double dis, List<ObjDat> qsx, List<ObjDat> qsx2, List<ObjDat> sz, string drawLayer = "0")
        {
            List<ObjDat> nearby = new List<ObjDat>();
            foreach (var objDat in sz)
            {
                objDat.ReadVer_(false);
                if (objDat.Version.Bounds.包围盒是否重叠(box, dis))
                {
                    nearby.Add(objDat);
                }
            }
            List<ObjDat> farther = new List<ObjDat>();
            foreach (var s in sz)
            {
                if (s.Version.Bounds.包围盒是否重叠(box, CadUtil.Config.sz二次外推距离))
                {
                    farther.Add(s);
                }
            }
            var line = Get四至方位2(35);

            // Adding 180 to each line's 旋转角度 before probing is the only step that differs from
            // Read四至.
            foreach (var item in line.lines)
            {
                item.旋转角度 = item.旋转角度 + 180;
            }


            foreach (var item in line.lines)
            {

                Set四至(item, dis, qsx, nearby);
                if (item.线外地物.Count == 0 && CadUtil.Config.sz启用二次默认四至)
                {
                    Set四至(item, CadUtil.Config.sz二次外推距离, qsx2, farther);
                    if (item.线外地物.Count != 0)
                    {
                        item.线外地物.Clear();
                        item.线外地物.Add(CadUtil.Config.sz二次四至文本);
                    }
                }
            }
            foreach (var item in line.lines)
            {
                if (item.线外地物.Count == 0)
                {
                    item.线外地物.Add(CadUtil.Config.sz二次四至文本);
                }
            }
            四至 = line;
        }

        /// <summary>
        /// Probes outward from line at a distance of dis, at three positions along it (0.5, 0.25
        /// and 0.75). At each position, qsx parcels are matched first and then sz objects. The
        /// best-ranked match per position adds its label, and the labels are deduplicated at the
        /// end.
        /// </summary>
        public void Set四至(V3dLine line, double dis, List<ObjDat> qsx, List<ObjDat> sz)
        {
            List<double> distl = new List<double>();
            distl.Add(dis * 1);

            List<double> postls = new List<double>();
            postls.Add(0.5);
            postls.Add(0.25);
            postls.Add(0.75);

            List<Point3d2> tem = null;
            for (int i = 0; i < distl.Count; i++)
            {
                double d = distl[i];

                foreach (var post in postls)
                {
                    Point3d2 szp;
                    // GetSZtest returns a probe point szp and, through tem, a probe segment whose
                    // first two points are tested for intersection below.
                    szp = line.GetSZtest(d, out tem, post);
                    List<EntityRecord> txtQs = new List<EntityRecord>();
                    //先处理地块
                    foreach (var t1 in qsx)
                    {
                        // This skips the object itself, objects whose box is not within 2d, and
                        // objects without a non-blank tagText.
                        if (t1 != this.obj && 包围盒是否重叠(t1.Version, d * 2) && t1.tagText != null && t1.tagText.Trim() != "")
                        {
                            double ddd;
                            // A crossing gives its distance in ddd. Otherwise, a probe point
                            // inside the polygon counts as a hit at distance d.
                            bool bbb = t1.Version.是否与指定线段相交(tem[0], tem[1], out ddd);
                            if (!bbb)
                            {
                                ddd = d;
                                if (t1.Version.点是否在多边形内(szp))
                                {
                                    bbb = true;
                                }

                            }




                            if (bbb)
                            {
                                var tx1 = t1.tagText;
                                if (t1.SZtagBool)
                                {
                                    // The SZtagText1 prefix is added only when both tag texts
                                    // exist and the parcel's SZtagText2 differs from this object's
                                    // own.
                                    if (t1.SZtagText1 != null && t1.SZtagText2 != null && obj.SZtagText2 != t1.SZtagText2)
                                    {
                                        tx1 = t1.SZtagText1 + tx1;
                                    }
                                }
                                var szItem = new EntityRecord(t1, "邻" + tx1, false, ddd);
                                txtQs.Add(szItem);
                            }
                        }
                    }
                    // The best-ranked parcel alone becomes 四至外地块, even though it may later lose to
                    // an sz match.
                    txtQs.SortSky((a, b) => a.SortKey > b.SortKey);
                    if (txtQs.Count != 0)
                    {
                        var 宗地 = txtQs[0];
                        line.四至外地块 = 宗地.Source;

                    }

                    // sz matches are added to the same list as the parcels and ranked together
                    // with them below. Their third constructor argument is true, while parcels get
                    // false.
                    foreach (var t1 in sz)
                    {
                        if (t1 != this.obj && 包围盒是否重叠(t1.Version, d * 2) && t1.tagText != null && t1.tagText.Trim() != "")
                        {
                            double ddd;
                            bool bbb = t1.Version.是否与指定线段相交(tem[0], tem[1], out ddd);
                            // For sz objects, the point-inside test only applies to closed ones;
                            // open ones need a crossing.
                            if (!bbb && t1.Version.isClosed)
                            {
                                ddd = d;
                                if (t1.Version.点是否在多边形内(szp))
                                {
                                    bbb = true;
                                }

                            }

                            if (bbb)
                            {
                                var szItem = new EntityRecord(t1, t1.tagText, true, ddd);
                                txtQs.Add(szItem);
                            }
                        }
                    }

                    if (txtQs.Count != 0)
                    {
                        txtQs.SortSky((a, b) => a.SortKey > b.SortKey);
                        var 宗地 = txtQs[0];
                        if (qsx.Contains(宗地.Source))
                        {
                            line.四至是否为地块 = true;
                        }


                        // Closed is false only for records made from qsx, so this branch handles a
                        // winning parcel: it marks adjacency and checks the parcel's segments for
                        // collinearity. If several of those segments are collinear, the last one
                        // wins.
                        if (宗地.Closed == false)
                        {
                            line.线外地物.Add(宗地.Label);

                            line.邻接 = true;
                            line.毗邻地块 = 宗地.Source;
                            if (i == 0)
                            {
                                foreach (var v1 in 宗地.Source.Version.BuildSegments(true, false))
                                {
                                    if (line.是否共线(v1))
                                    {
                                        line.共线 = true;
                                        line.共线对象 = v1;
                                        line.位置 = "内";
                                    }
                                }
                            }
                        }
                        else
                        {
                            line.线外地物.Add(宗地.Label);
                        }
                    }
                }
            }
            // Labels gathered from the three probe positions often repeat, so duplicates are
            // dropped while first-seen order is kept.
            line.线外地物 = line.线外地物.Distinct().ToList();

        }
    }
}
