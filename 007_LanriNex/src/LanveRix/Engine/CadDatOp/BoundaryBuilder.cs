/*
 * Splits a closed outline's vertex ring into boundary chains (BoundarySegment runs of V3dLine),
 * then links, lists and numbers their end points. The constructor flags each vertex of
 * obj.Version.ps as a junction (where the outline stops following a box outline), a sharp turn or
 * a 四至 key point. It then picks which flagged vertices become boundary points, under an optional
 * cap. Next it cuts the 四至 lines at those points and applies optional maximum and minimum chain
 * lengths. Objects with polygon data and isBody instead collect chains from each outer and inner
 * ring's own Boundary. BuildExtentChains rebuilds Chains by a priority scheme, while ShellChains
 * and jzxsbodyList feed GetJZXS, BoundaryPoints, 编号 and 拆分界址线, which change the chains' links and
 * points in place.
 */
using System;
using System.Collections.Generic;
using ValneBex.GisBase;
using LanveRix.Engine;
using LanveRix.Engine.CadDatOp;

namespace LanveRix.Engine.CadDatOp
{
    public class BoundaryBuilder
    {
        public ObjDat obj;
        /// <summary>
        /// All chains of the outline. In the ring path it holds outer and inner ring chains
        /// together. BuildExtentChains replaces it without touching ShellChains.
        /// </summary>
        public List<BoundarySegment> Chains;
        /// <summary>
        /// Outer-ring chains, read by GetJZXS, BoundaryPoints, 编号 and 拆分界址线. In the single-ring
        /// path it ends up as the same list instance as Chains.
        /// </summary>
        public List<BoundarySegment> ShellChains;

        /// <summary>
        /// Chains of all inner rings flattened into one list.
        /// </summary>
        public List<BoundarySegment> BodyChains;

        /// <summary>
        /// Chains of each inner ring kept as a separate list, so each ring can be linked, listed
        /// and numbered as its own closed loop.
        /// </summary>
        public List<List<BoundarySegment>> jzxsbodyList;


        /// <summary>
        /// 界址线分割 暂存列表
        /// </summary>
        public List<Point3d2> tem界址点暂存;

        /// <summary>
        /// 界址点误差 暂存列表
        /// </summary>
        public List<ObjDat> tem包围盒暂存;

        /// <summary>
        /// 是否是折点的算法--初始化一遍进去
        /// </summary>
        public BoundaryBuilder(bool isBody, ObjDat obj, BoundaryPointConfig j, List<ObjDat> boxs)
        {
            //界址点记录点之间的线
            Chains = new List<BoundarySegment>();
            // These start empty so the ring path can append to them. In the single-ring path
            // BodyChains and jzxsbodyList stay empty.
            ShellChains = new List<BoundarySegment>();
            BodyChains = new List<BoundarySegment>();
            jzxsbodyList = new List<List<BoundarySegment>>();
            this.obj = obj;
            // Single-ring path, taken when there is no polygon data or isBody is false.
            if (obj.PolygonData == null || !isBody)
            {
                //裸地物体走这个---------------------------
                //box判断
                for (int i = 0; i < obj.Version.ps.Count; i++)
                {
                    // ps is treated as a closed ring whose last point repeats the first, so
                    // neighbours wrap past that duplicate (see GetPrevious and GetNext).
                    var vlast = GetPrevious(obj.Version.ps, i);
                    var v = obj.Version.ps[i];
                    var vnext = GetNext(obj.Version.ps, i);

                    // isInQr becomes true when v coincides with a vertex of some box and at most
                    // one of v's two neighbours matches a neighbour of that box vertex, i.e. where
                    // the two outlines part. Example: if both neighbours match around v2, cQsds is
                    // 2 and v is not a junction; if only one matches, cQsds is 1 and it is.
                    var isInQr = false;
                    foreach (ObjDat bo in boxs)
                    {
                        for (int n = 0; n < bo.Version.ps.Count; n++)
                        {
                            var vlast2 = GetPrevious(bo.Version.ps, n);
                            var v2 = bo.Version.ps[n];
                            var vnext2 = GetNext(bo.Version.ps, n);

                            if (v.Sameto(v2))
                            {
                                int cQsds = 0;
                                if (vlast.Sameto(vlast2) || vlast.Sameto(vnext2))
                                {
                                    cQsds = cQsds + 1;
                                }
                                if (vnext.Sameto(vlast2) || vnext.Sameto(vnext2))
                                {
                                    cQsds = cQsds + 1;
                                }

                                if (cQsds <= 1)
                                {
                                    isInQr = true;
                                    // break leaves only this box's vertex loop; later boxes are
                                    // still scanned, which cannot reset isInQr.
                                    break;
                                }

                            }
                        }
                    }

                    // Sharp turn: the angle at v between its neighbours reaches the 保留角度
                    // threshold.
                    if (GeometryMath.angle_弯道(v, vlast, vnext) >= j.保留角度)
                    {
                        v.z是否大角度拐弯 = true;
                    }
                    if (isInQr)
                        v.z是否是交点 = true;
                }

                // dqs counts vertices chosen to produce boundary points and is compared against
                // the cap.
                int dqs = 0;
                // With the cap on, every junction is kept even past the cap, then sharp turns are
                // added in ring order while dqs is below dbcjzd最大界址点数量.
                if (j.dbcjzd开启最大界址点限制)
                {
                    for (int i = 0; i < obj.Version.ps.Count; i++)
                    {
                        var v = obj.Version.ps[i];
                        if (v.z是否是交点)
                        {
                            v.z是否产生界址点 = true;
                            dqs = dqs + 1;
                        }
                    }

                    for (int i = 0; i < obj.Version.ps.Count; i++)
                    {
                        var v = obj.Version.ps[i];
                        if (v.z是否产生界址点 == false && v.z是否大角度拐弯 && dqs < j.dbcjzd最大界址点数量)
                        {
                            v.z是否产生界址点 = true;
                            dqs = dqs + 1;
                        }
                    }
                }
                else
                {
                    // Without a cap every junction and every sharp turn produces a boundary point.
                    for (int i = 0; i < obj.Version.ps.Count; i++)
                    {
                        var v = obj.Version.ps[i];
                        if (v.z是否是交点 || v.z是否大角度拐弯)
                        {
                            v.z是否产生界址点 = true;
                            dqs = dqs + 1;
                        }
                    }
                }

                // Key points are flagged first and only added in a later pass, so under the cap
                // junctions and turns take precedence over them.
                for (int i = 0; i < obj.Version.ps.Count; i++)
                {
                    var v = obj.Version.ps[i];
                    if (obj.Version.四至.isKeyPoint(v))
                    {
                        v.z是否是四至关键点 = true;
                    }
                }
                for (int i = 0; i < obj.Version.ps.Count; i++)
                {
                    var v = obj.Version.ps[i];
                    if (!v.z是否产生界址点)
                    {
                        // Once the cap is reached the scan stops, so key points later in the ring
                        // are dropped.
                        if (j.dbcjzd开启最大界址点限制 && dqs >= j.dbcjzd最大界址点数量)
                        {
                            break;
                        }

                        if (v.z是否是四至关键点 && !v.z是否产生界址点)
                        {
                            v.z是否产生界址点 = true;
                            dqs = dqs + 1;
                        }
                    }
                }

                //生成界址线----
                Chains = new List<BoundarySegment>();
                List<V3dLine> line = new List<V3dLine>();

                for (int i = 0; i < obj.Version.四至.lines.Count; i++)
                {
                    var v = obj.Version.四至.lines[i];
                    line.Add(v);
                    if (v.p2.z是否产生界址点 || i == obj.Version.四至.lines.Count - 1)
                    {
                        Chains.Add(new BoundarySegment(line));
                        line = new List<V3dLine>();
                    }
                }
                if (line.Count != 0)
                {
                    Chains.Add(new BoundarySegment(line));
                }

                //对多出界址线的处理
                if (j.是否限制长度)
                {
                    // Each chain is replaced by the pieces 按长度分隔 returns for 限制长度.
                    var temArr = new List<BoundarySegment>();
                    for (int i = 0; i < Chains.Count; i++)
                    {
                        List<BoundarySegment> jzxsx = Chains[i].按长度分隔(j.限制长度);
                        if (j.dbcjzd开启最大界址点限制)
                        {
                            temArr.AddRange(jzxsx);
                        }
                        else
                        {
                            temArr.AddRange(jzxsx);
                        }
                    }
                    Chains = temArr;
                }
                if (j.是否限制最小长度)
                {
                    // Consecutive chains are gathered until their summed length exceeds 限制最小长度,
                    // then merged into one. Example with a minimum of 4: lengths 2, 3, 10 give
                    // 2+3=5 merged and 10 alone. The final group is flushed even if it is still
                    // shorter.
                    List<BoundarySegment> temArr = new List<BoundarySegment>();
                    var temLine = new List<BoundarySegment>();
                    for (int i = 0; i < Chains.Count; i++)
                    {
                        var v = Chains[i];
                        temLine.Add(v);
                        if (BoundarySegment.GetListDis(temLine) > j.限制最小长度 || i == Chains.Count - 1)
                        {
                            temArr.Add(BoundarySegment.Merger(temLine));
                            temLine = new List<BoundarySegment>();
                        }
                    }

                    Chains = temArr;
                }
                // From here ShellChains and Chains refer to the same list instance.
                ShellChains = Chains;
            }
            else 
            {
                //内开口物体走这个-----------------------------------
                List<ObjDat> temObjDat1 = obj.PolygonData.GetObjDatForSheel();
                for (int i = 0; i < temObjDat1.Count; i++)
                {
                    ObjDat OBJ = temObjDat1[i];
                    OBJ.ReadVerJ( false, j, boxs, false);
                    Chains.AddRange(OBJ.Boundary.Chains);
                    ShellChains.AddRange(OBJ.Boundary.Chains);
                }

                // Inner rings go to Chains, to the flat BodyChains and, one list per ring, to
                // jzxsbodyList. jzxsbodyList holds the ring's own Boundary.Chains list instance,
                // so later changes to that list show up here.
                List<ObjDat> temObjDat2 = obj.PolygonData.GetObjDatForNeiHuan();
                for (int i = 0; i < temObjDat2.Count; i++)
                {
                    ObjDat OBJ = temObjDat2[i];
                    OBJ.ReadVerJ( false, j, boxs, false);
                    Chains.AddRange(OBJ.Boundary.Chains);
                    BodyChains.AddRange(OBJ.Boundary.Chains);    //物体
                    jzxsbodyList.Add(OBJ.Boundary.Chains);    //物体
                }
            }
        }

        /// <summary>
        /// 上一个点（闭合环，首点取倒数第二个）
        /// </summary>
        private T GetPrevious<T>(List<T> list, int index)
        {
            // Index 0 skips the last element, which repeats the first: for A,B,C,A the previous of
            // index 0 is C. The list needs at least two elements.
            if (index == 0)
            {
                return list[list.Count - 2];
            }
            return list[index - 1];
        }

        /// <summary>
        /// 下一个点（闭合环，末点取第二个）
        /// </summary>
        private T GetNext<T>(List<T> list, int index)
        {
            // The last index wraps to index 1, past the duplicate first point: for A,B,C,A the
            // next of index 3 is B.
            if (index == list.Count - 1)
            {
                return list[1];
            }
            return list[index + 1];
        }


        /// <summary>
        /// 拆分当前 界址线 拐点
        /// </summary>
        public void BuildExtentChains(ObjDat obj, BoundaryPointConfig j)
        {
            // Only obj and Chains are reset; ShellChains and jzxsbodyList keep their constructor
            // values.
            this.obj = obj;
            Chains = new List<BoundarySegment>();
            if (j.启用精简界址点)
            {
                // A line's priority comes from its start p1. A shared point gets 0 if it is a 四至
                // key point, else 1. Otherwise a sharp turn (measured against the previous line's
                // start and this line's end) gets 1, a key point 0 and anything else 4.
                for (int i = 0; i < obj.Version.四至.lines.Count; i++)
                {
                    V3dLine v = obj.Version.四至.lines[i];
                    V3dLine vlast = i == 0
                        ? obj.Version.四至.lines[obj.Version.四至.lines.Count - 1]
                        : obj.Version.四至.lines[i - 1];
                    if (v.p1.z是否共点)
                    {
                        if (obj.Version.四至.isKeyPoint(v.p1))
                        {
                            v.优先级 = 0;
                        }
                        else
                        {
                            v.优先级 = 1;
                        }
                    }
                    else if (GeometryMath.angle_弯道(v.p1, vlast.p1, v.p2) >= j.保留角度)
                    {
                        v.优先级 = 1;
                    }
                    else if (obj.Version.四至.isKeyPoint(v.p1))
                    {
                        v.优先级 = 0;
                    }
                    else
                    {
                        v.优先级 = 4;
                    }
                }
                // Priorities are copied to intTem, adjusted there, then copied back.
                foreach (var v in obj.Version.四至.lines)
                {
                    v.intTem = v.优先级;
                }

                //装配level
                for (int i = 1; i < obj.Version.四至.lines.Count - 1; i++)
                {
                    V3dLine lineL = obj.Version.四至.lines[i - 1];
                    V3dLine line = obj.Version.四至.lines[i];
                    V3dLine lineR = obj.Version.四至.lines[i + 1];
                    if (lineL.四至 == line.四至)
                    {
                        //非同侧点
                        if (!obj.Version.四至.isKeyPoint(line.p1))
                        {
                            line.intTem = 4;
                        }
                    }
                } 
                foreach (var v in obj.Version.四至.lines)
                {
                    v.优先级 = v.intTem;
                }
                // Priority 1 is folded into 0, so in the end 0 starts a new chain and 4 continues
                // the current one.
                for (int m = 0; m < obj.Version.四至.lines.Count; m++)
                {
                    V3dLine a = obj.Version.四至.lines[m];
                    if (a.优先级 == 1)
                    {
                        a.优先级 = 0;
                    }
                }

                //已经装配好的-----优先级为0的线开始新的界址线
                List<V3dLine> ll = new List<V3dLine>();
                for (int i = 0; i < obj.Version.四至.lines.Count; i++)
                {
                    V3dLine v = obj.Version.四至.lines[i];
                    if (v.优先级 == 0)
                    {
                        if (ll.Count != 0)
                            Chains.Add(new BoundarySegment(ll));
                        ll = new List<V3dLine>();
                    }
                    ll.Add(v);
                }
                if (ll.Count != 0)
                {
                    Chains.Add(new BoundarySegment(ll));
                }

                ////重布界址线---控制最大长度
                if (j.是否限制长度)
                {
                    // Same maximum and minimum length handling as in the constructor.
                    List<BoundarySegment> ts = new List<BoundarySegment>();
                    foreach (BoundarySegment xt in Chains)
                    {
                        ts.AddRange(xt.按长度分隔(j.限制长度));
                    }
                    Chains = ts;
                }

                //对太小的线---
                if (j.是否限制最小长度)
                {
                    List<BoundarySegment> t2 = new List<BoundarySegment>();
                    List<BoundarySegment> tem = new List<BoundarySegment>();
                    for (int iii = 0; iii < Chains.Count; iii++)
                    {
                        BoundarySegment arr = Chains[iii];
                        tem.Add(arr);
                        if (BoundarySegment.GetListDis(tem) > j.限制最小长度 || (iii == Chains.Count - 1))
                        {
                            t2.Add(BoundarySegment.Merger(tem));
                            tem = new List<BoundarySegment>();
                        }
                    }
                    Chains = t2;
                }
            }
            else
            {
                // 每条线单独生成界址线
                for (int ee = 0; ee < obj.Version.四至.lines.Count; ee++)
                {
                    List<V3dLine> ll = new List<V3dLine>();
                    ll.Add(obj.Version.四至.lines[ee]);
                    Chains.Add(new BoundarySegment(ll));
                }
            }

            //处理最后一小段
            if (Chains.Count > 1
                && !Chains[Chains.Count - 1].StartPoint.z是否共点
                && Chains[Chains.Count - 1].多拐点s.Count == 1
                && Chains[Chains.Count - 1].z长度 < 3)
            {
                //短线，并入前一条界址线
                BoundarySegment jzxdd = Chains[Chains.Count - 1];
                Chains.Remove(jzxdd);
                Chains[Chains.Count - 1].多拐点s.AddRange(jzxdd.多拐点s);
            }
        }

        /// <summary>
        /// 获取界址线并首尾相连
        /// </summary>
        public List<BoundarySegment> GetJZXS(bool ishuandao)
        {
            // Sets each chain's next to the following chain and the last chain's next to the
            // first, forming circular lists on the shared chain objects. Shell chains come first
            // in the result, then each inner ring when ishuandao is true.
            List<BoundarySegment> all = new List<BoundarySegment>();
            for (int i = 0; i < ShellChains.Count; i++)
            {
                if (i != ShellChains.Count - 1)
                {
                    ShellChains[i].next = ShellChains[i + 1];
                }
                else
                {
                    ShellChains[i].next = ShellChains[0];
                }
            }
            all.AddRange(ShellChains);
            if (ishuandao)
            {
                foreach (List<BoundarySegment> jzxsbodyy in jzxsbodyList)
                {
                    for (int i = 0; i < jzxsbodyy.Count; i++)
                    {
                        if (i != jzxsbodyy.Count - 1)
                        {
                            jzxsbodyy[i].next = jzxsbodyy[i + 1];
                        }
                        else
                        {
                            jzxsbodyy[i].next = jzxsbodyy[0];
                        }
                    }
                    all.AddRange(jzxsbodyy);
                }
            }
            return all;
        }


        public List<Point3d2> BoundaryPoints
        {
            get
            {
                // Each shell chain's start point is tagged with obj, the chain leaving it (line_s)
                // and the chain arriving at it (line_e, wrapping to the last chain for i 0).
                List<Point3d2> jz = new List<Point3d2>();
                for (int i = 0; i < ShellChains.Count; i++)
                {
                    var start = ShellChains[i].StartPoint;
                    start.line_s = ShellChains[i];
                    int lastindex = i - 1;
                    if (i == 0)
                    {
                        lastindex = ShellChains.Count - 1;
                    }
                    start.line_e = ShellChains[lastindex];
                    start.Objdat = obj;
                    jz.Add(start);
                }
                // The last chain's end point is appended too, with line_s the first chain and
                // line_e the last, so n chains yield n+1 entries.
                if (ShellChains.Count != 0)
                {
                    ShellChains[ShellChains.Count - 1].EndPoint.Objdat = obj;

                    var end = ShellChains[ShellChains.Count - 1].EndPoint;
                    end.line_s = ShellChains[0];
                    end.line_e = ShellChains[ShellChains.Count - 1];
                    jz.Add(end);
                }

                // Inner rings are listed the same way after the shell, each closed by its own end
                // point.
                foreach (List<BoundarySegment> jzxsbodyy in jzxsbodyList)
                {
                    for (int i = 0; i < jzxsbodyy.Count; i++)
                    {
                        var start = jzxsbodyy[i].StartPoint;
                        start.line_s = jzxsbodyy[i];
                        int lastindex = i - 1;
                        if (i == 0)
                        {
                            lastindex = jzxsbodyy.Count - 1;
                        }
                        start.line_e = jzxsbodyy[lastindex];
                        start.Objdat = obj;
                        jz.Add(start);
                    }
                    if (jzxsbodyy.Count != 0)
                    {
                        jzxsbodyy[jzxsbodyy.Count - 1].EndPoint.Objdat = obj;

                        var end = jzxsbodyy[jzxsbodyy.Count - 1].EndPoint;
                        end.line_s = jzxsbodyy[0];
                        end.line_e = jzxsbodyy[jzxsbodyy.Count - 1];
                        jz.Add(end);
                    }
                }
                return jz;
            }
        }

        /// <summary>
        /// 四至关键点（含首点）
        /// </summary>
        public List<Point3d2> 四至关键点
        {
            get
            {
                // Walks ps except its closing last point and keeps flagged 四至 key points; index 0
                // is always included.
                List<Point3d2> jz = new List<Point3d2>();
                for (int i = 0; i < obj.Version.ps.Count - 1; i++)
                {
                    var start = obj.Version.ps[i];
                    if (start.z是否是四至关键点 || i == 0)
                    {
                        jz.Add(start);
                    }
                }

                return jz;
            }
        }

        public int Cout
        {
            get
            {
                // Counts the start point of every line in Chains plus one closing point. Example:
                // chains of 3 and 2 lines give 6. Chains includes inner-ring chains in the ring
                // path and is not changed by 拆分界址线.
                List<Point3d2> tem = new List<Point3d2>();
                foreach (BoundarySegment jz in Chains)
                {
                    foreach (V3dLine ex in jz.多拐点s)
                    {
                        tem.Add(ex.p1);
                    }

                }
                return tem.Count + 1;
            }
        }


        /// <summary>
        /// 编号
        /// </summary>
        public int 编号(int strP)
        {
            // Shell start points get consecutive numbers from strP. Each end point first gets
            // start+1, then the last end is reset to the first start's number to close the ring.
            // Example: strP 1 and three chains give starts 1,2,3, ends 2,3,1 and a return of 4.
            for (int i = 0; i < ShellChains.Count; i++)
            {
                ShellChains[i].StartPoint.JZDnum = strP;
                ShellChains[i].EndPoint.JZDnum = strP + 1;
                strP = strP + 1;
            }
            if (ShellChains.Count != 0)
            {
                ShellChains[ShellChains.Count - 1].EndPoint.JZDnum = ShellChains[0].StartPoint.JZDnum;
            }

            // Inner rings continue the count on start points only; each ring's last end point
            // takes that ring's first number. The returned value is the next unused number.
            foreach (List<BoundarySegment> jzxsbodyy in jzxsbodyList)
            {
                for (int i = 0; i < jzxsbodyy.Count; i++)
                {
                    jzxsbodyy[i].StartPoint.JZDnum = strP;
                    strP = strP + 1;
                }
                if (jzxsbodyy.Count != 0)
                {
                    jzxsbodyy[jzxsbodyy.Count - 1].EndPoint.JZDnum = jzxsbodyy[0].StartPoint.JZDnum;
                }
            }

            return strP;
        }

        /// <summary>
        /// 拆分界址线 拐点
        /// </summary>
        /// <param name="v">界址点</param>
        /// <param name="rc">距离</param>
        public int 拆分界址线(Point3d2 v, double rc)
        {
            // i totals the split positions over the shell and every inner ring through the ref
            // argument and is returned.
            int i = 0;
            ShellChains = SplitChainsNearPoint(ShellChains, v, rc, ref i);

            for (int k = 0; k < jzxsbodyList.Count; k++)
            {
                jzxsbodyList[k] = SplitChainsNearPoint(jzxsbodyList[k], v, rc, ref i);
            }
            return i;
        }

        /// <summary>
        /// Cuts chains before each line whose start p1 lies strictly within rc of v. Index 0 is
        /// skipped because it already starts a chain. Example: lines L0-L4 with hits at 2 and 4
        /// become [L0,L1], [L2,L3], [L4].
        /// </summary>
        private static List<BoundarySegment> SplitChainsNearPoint(List<BoundarySegment> jzxss, Point3d2 v, double rc, ref int knc)
        {
            int i = 0;
            List<List<int>> removeArr = new List<List<int>>();
            for (int j = 0; j < jzxss.Count; j++)
            {
                List<int> netIntArr = new List<int>();
                for (int i2 = 1; i2 < jzxss[j].多拐点s.Count; i2++)
                {
                    Point3d2 p1 = jzxss[j].多拐点s[i2].p1;
                    if (GeometryMath.Distance(v, p1) < rc)
                    {
                        netIntArr.Add(i2);
                        i = i + 1;
                    }
                }
                removeArr.Add(netIntArr);
            }
            //执行操作
            var returnL = jzxss;
            // With no hits the input list instance is returned as is. Otherwise a new list is
            // built, with untouched chains passed through in order.
            if (i != 0)
            {
                returnL = new List<BoundarySegment>();
                for (int j = 0; j < removeArr.Count; j++)
                {
                    var jzx = jzxss[j];//现有的界址点--分割成多条界址线
                    if (removeArr[j].Count == 0)
                    {
                        returnL.Add(jzx);
                        continue;
                    }
                    List<V3dLine> tem = new List<V3dLine>();
                    tem.Add(jzx.多拐点s[0]);

                    for (int k = 1; k < jzx.多拐点s.Count; k++)
                    {
                        // Each hit list is in ascending order, so only its front index is
                        // compared, and it is removed once used.
                        if (removeArr[j].Count != 0 && removeArr[j][0] == k)
                        {
                            //add
                            returnL.Add(new BoundarySegment(tem));
                            tem = new List<V3dLine>();
                            //remove
                            removeArr[j].RemoveAt(0);
                        }
                        tem.Add(jzx.多拐点s[k]);
                    }
                    if (tem.Count != 0)
                    {
                        returnL.Add(new BoundarySegment(tem));
                    }
                }
            }
            // knc grows by this list's hit count.
            knc = knc + i;

            return returnL;
        }
    }

}
