/*
 * Holds one entry of a hierarchical check-result tree and turns it into WinForms TreeNodes,
 * colouring and counting entries on the way. Nodes link both ways: each constructor that receives
 * a parent appends the new node to that parent's body, and GetNode walks body recursively, pushing
 * the parent's isError/isOK flags down and summing leaf counts up. A node carries CAD objects,
 * plain points or a flyP1/flyP2 pair, and FlyTo zooms the drawing view to them. FlyTo is throttled
 * through static state shared by every node, then queues ApplyFly under a CAD lock, which draws
 * temporary marks before zooming. Other members delete the carried entities or run attached
 * per-object delegates.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;

using RalvoDor;
using ValneBex.GisBase;
using LanveRix;
using LanveRix.Engine;
using LanveRix.Engine.CadDatOp;
using LanriNex.Engine.CadDatOp;
using LanriNex.Engine.Exp;


namespace LanriNex.Engine.DatError
{
    public partial class NodeItem
    {
        /// <summary>
        /// ImageList indices passed to TreeNode: IcoItem for leaf entries, IcoGroup for nodes with
        /// children, roots and nodes without any payload.
        /// </summary>
        private const int IcoItem = 6;
        private const int IcoGroup = 12;

        /// <summary>
        /// Display title; when it is empty, GetNode shows the GetID string instead.
        /// </summary>
        public string text = "";
        public string tagText = "";
        /// <summary>
        /// Child nodes in insertion order, filled by the constructors of the children themselves.
        /// </summary>
        public List<NodeItem> body = new List<NodeItem>();
        /// <summary>
        /// Parent link; null marks a root, which NodeICO and GetNode treat as a directory.
        /// </summary>
        public NodeItem par;
        /// <summary>
        /// Entities this node points at; ApplyFly and FlyInternal may replace this list in place.
        /// </summary>
        public List<ObjDat> objs;

        /// <summary>
        /// Static, so the 300 ms throttle in FlyTo is shared by all nodes, not kept per node.
        /// </summary>
        private static Stopwatch flyWatch;
        private static long lastFlyTime;

        /// <summary>
        /// When greater than zero, FlyTo uses it instead of the zoom argument passed in.
        /// </summary>
        public double defZoom;
        /// <summary>
        /// Optional wider context: when set, ApplyFly frames these objects together with the marks
        /// and sizes the marks from their bounding box.
        /// </summary>
        public List<ObjDat> flyObjs;
        /// <summary>
        /// Target points used when no object is attached; a non-null list also makes GetID build a
        /// coordinate string.
        /// </summary>
        public List<Point3d2> points;
        /// <summary>
        /// Makes GetID list the coordinates even when text is set, so the point list is shown
        /// instead of the title.
        /// </summary>
        public bool isUpVer;

        /// <summary>
        /// 这是一个特殊的属性
        /// </summary>
        public bool isError;
        /// <summary>
        /// 这是一个特殊的属性
        /// </summary>
        public bool isOK;

        /// <summary>
        /// 控制是否开启XF临时标记
        /// </summary>
        public bool hasTransform;
        /// <summary>
        /// 控制是否开启当前临时标记
        /// </summary>
        public bool isRunTransform = true;
        /// <summary>
        /// 执行临时标记
        /// </summary>
        public delegate void delegateXF(ObjDat obj);
        /// <summary>
        /// Bulk variant of delegateXF: RunXF calls it once with the whole tagObjs list after the
        /// per-object pass.
        /// </summary>
        public delegate void delegateXF2(List<ObjDat> objs);
        public delegateXF XFcode;
        /// <summary>
        /// 执行临时标记
        /// </summary>
        public delegateXF2 XFcode2;
        /// <summary>
        /// 临时进度条
        /// </summary>
        public int progressInterval = 1000;

        /// <summary>
        /// 节点的右键菜单
        /// </summary>
        public ContextMenuStrip menu;
        /// <summary>
        /// 存储额外的临时信息
        /// </summary>
        public object tag;
        /// <summary>
        /// 存储额外的临时信息 -二
        /// </summary>
        public object tag2;
        /// <summary>
        /// 此属性,仅对于tag中有物体的对象
        /// </summary>
        public List<ObjDat> tagObjs = new List<ObjDat>();
        /// <summary>
        /// 在一个树形节点中指定方向
        /// </summary>
        public bool isOnDir;

        /// <summary>
        /// Alternate fly target: ApplyFly passes flyP1, flyP2 and flyObj to flyPointp1p2, and a
        /// non-null flyP1 alone is enough for a node to count as an item.
        /// </summary>
        private Point3d2 flyP1;
        private Point3d2 flyP2;
        private ObjDat flyObj;

        /// <summary>
        /// 直接设置ICO
        /// </summary>
        public int ICO = -1; //-1表示系统自行处理

        /// <summary>
        /// Set only by SetFontColor; GetNode then applies fontColor last, overriding the colour
        /// chosen from the error state.
        /// </summary>
        private bool isSetFontColor;
        private Color fontColor = Color.Black;

        /// <summary>
        /// 获取此节点的高亮颜色
        /// </summary>
        public int errorColor; //0:黑，1：红 2：桔黄 3：绿

        /// <summary>
        /// 是否显示统计信息
        /// </summary>
        public bool is是否显示统计信息 = true;

        /// <summary>
        /// 存储treeview节点
        /// </summary>
        public TreeNode treeNode;

        /// <summary>
        /// 此属性,仅对于tag中有物体的对象
        /// </summary>
        public string minTitle = "";

        /// <summary>
        /// 这是当前节点及其子节点的错误数量
        /// </summary>
        public int ErrorNum;

        /// <summary>
        /// Builds a TreeNode for each given node, recursing through its children, and returns them
        /// in the same order as the input.
        /// </summary>
        public static List<TreeNode> NodesToTree(List<NodeItem> ns) 
        {
            var re = new List<TreeNode>();
            foreach (var n in ns) 
            {
                re.Add(n.GetNode());
            }
            return re;
        }

        /// <summary>
        /// Walks direct children: every non-directory child adds one when this node's own isError
        /// is set, while a directory child is added through a recursive count only if that child's
        /// isError is set.
        /// </summary>
        public int GetErrorCout() 
        {
            int errorCount = 0;
            foreach (var b in body)
            {
                if (b.NodeICO != ErrorIco.目录)
                {
                    if (isError)
                        errorCount++;
                }
                else 
                {
                    if (b.isError)
                    {
                        errorCount += b.GetErrorCout();
                    }
                }
            }
            return errorCount;
        }

        /// <summary>
        /// 直接调用设置或获取第一个对象
        /// </summary>
        public ObjDat FirstObj
        {
            // Returns null when objs is null or empty instead of throwing, so callers can test
            // FirstObj != null as "has an object".
            get
            {
                if (this.objs == null)
                {
                    return null;
                }
                else
                {
                    if (this.objs.Count == 0)
                    {
                        return null;
                    }
                    else
                    {
                        return this.objs[0];
                    }
                }
            }
            // Replaces any existing list contents, leaving exactly one entry, the assigned value.
            set
            {
                if (this.objs == null)
                {
                    this.objs = new List<ObjDat>();
                }
                this.objs.Clear();
                this.objs.Add(value);
            }
        }

        /// <summary>
        /// 追踪定位对象
        /// </summary>
        /// <param name="zoom"></param>
        public void flyhd(double zoom = 60, bool isTC = true)
        {
            // Same as FlyTo but with ishd set, which lets FlyInternal expand a polyline into its
            // PolygonData objects first.
            FlyTo(zoom, isTC, true);
        }

        /// <summary>
        /// 追踪定位对象
        /// </summary>
        /// <param name="zoom"></param>
        public void FlyTo(double zoom = 60, bool isTC = true, bool ishd = false)
        {
            //避免短时间多次触发fly内容
            if (flyWatch != null)
            {
                // Example: calls at 0 ms and 200 ms mean the second is dropped; a call at 350 ms
                // passes because 350 - 0 >= 300. Dropped calls do not move lastFlyTime.
                if (flyWatch.ElapsedMilliseconds - lastFlyTime < 300)
                {
                    return;//判断是否在短时间内连续触发过一次此功能
                }
            }
            else 
            {
                // The stopwatch starts on the first call, so that call always proceeds and records
                // about 0 ms.
                flyWatch = new Stopwatch();
                flyWatch.Start();//定义定时器
            }
            // Stamped before the zoom work runs, so the throttle measures from the moment a call
            // was accepted.
            lastFlyTime = flyWatch.ElapsedMilliseconds;//修改定时状态

            if (defZoom > 0 )
            {
                FlyInternal(defZoom, isTC, ishd);
            }
            else 
            {
                FlyInternal(zoom, isTC, ishd);
            }
        }

        public void FlyInternal(double zoom = 60, bool isTC = true, bool ishd = false)
        {
            //polyline代理到PolDat上
            if (FirstObj != null && ishd) 
            {
                if (this.FirstObj.PolygonData != null)
                {
                    // Replaces this node's objs permanently with the polygon's member objects, so
                    // later calls see the expanded list too.
                    objs = this.FirstObj.PolygonData.dats;
                }
            }

            if (isOnDir)
            {
                // Directory-like or empty nodes do no CAD work; they only set FlyManager.isFly and
                // return.
                FlyManager.isFly = true;
                return;
            }

            if (FirstObj == null && (points == null || points.Count == 0) && (object)flyP1 == null)
            {
                FlyManager.isFly = true;
                return;
            }

            // The CAD work is queued through sRun.AddFunOne with 100 as its second argument, and
            // runs inside LockCAD_t because ApplyFly creates hatches and entities in the drawing.
            CadUtil.Exp.eve.sRun.AddFunOne(new SleepRun.RunFun(delegate ()
            {
                CadUtil.LockCAD_t(new CadUtil.ObjMangFunction(delegate (object t)
                {
                    ApplyFly(zoom, isTC);
                }), true, true);
            }), 100);
        }

        private void ApplyFly(double zoom, bool isTC)
        {
            //类型0
            if (FirstObj == null)
            {
                // Point-only node: one point zooms directly; several points get a line or polyline
                // plus enlarged point markers before zooming.
                if (points != null && points.Count != 0)
                {
                    if (points.Count == 1)
                    {
                        if (flyObjs != null)
                        {
                            CadUtil.Exp.fly.flyPoint(flyObjs, points[0], zoom, 0.5);
                        }
                        else
                        {
                            CadUtil.Exp.fly.flyPoint(points[0], zoom, 0.5);
                        }
                    }
                    else
                    {
                        // Marker size is 2% of the larger box side; for example a 500-unit box
                        // gives R = 10. A flyObjs box takes precedence over the points' box.
                        var box = new SortBox(points);
                        if (flyObjs != null)
                        {
                            box = new SortBox(flyObjs);
                        }
                        double R = box.maxWidthorHeight * 0.02;

                        ObjDat shape;
                        // With exactly two points a Line joins points[0] and points[1]; three or
                        // more become a Polyline through every point in order.
                        if (points.Count < 3)
                        {
                            shape = ObjDat.CreateLine((Line z) =>
                            {
                                z.Layer = cyd.cydClass.新插入图层;
                                z.StartPoint = new Point3d(points[0].x, points[0].y, 0);
                                z.EndPoint = new Point3d(points[1].x, points[1].y, 0);
                            });
                        }
                        else
                        {
                            shape = ObjDat.CreatePolyline((Polyline z) =>
                            {
                                z.Layer = cyd.cydClass.新插入图层;
                                for (int i = 0; i < points.Count; i++)
                                {
                                    z.AddVertexAt(i, new Point2d(points[i].x, points[i].y), 0, 0, 0);
                                }
                            });
                        }

                        List<ObjDat> ps2 = CadUtil.Exp.fly.CreatePoint(R, points.ToArray());
                        ps2.Add(shape);
                        if (flyObjs != null)
                        {
                            CadUtil.Exp.fly.FlyFire(flyObjs, ps2, true, zoom, true, null);
                        }
                        else
                        {
                            CadUtil.Exp.fly.FlyFire(ps2, true, zoom, true, null);
                        }
                    }
                }

                // Runs after any point zoom above, so a node that has both points and flyP1
                // performs both zooms.
                if ((object)this.flyP1 != null)
                {
                    CadUtil.Exp.fly.flyPointp1p2(this.flyP1, flyP2, flyObj, zoom, 0.5);
                }
                return;
            }

            //类型1
            ObjDat circleMark = null;
            ObjDat hLine = null;
            ObjDat vLine = null;
            ObjDat hatchMark = null;
            ObjDat closedMark = null;
            List<ObjDat> objspoint = new List<ObjDat>();
            List<ObjectId> ids = new List<ObjectId>();
            List<ObjDat> l = new List<ObjDat>();

            // Keeps only objects that still have an entity and can still be opened for write,
            // skipping erased or missing ones; if none remain the method does nothing.
            foreach (var op in objs)
            {
                if (op.en == null)
                {
                    continue;
                }
                if (CadUtil.GetEn_(op.en.ObjectId, OpenMode.ForWrite) == null)
                {
                    continue;
                }
                l.Add(op);
            }

            if (l.Count == 0)
                return;
            // Writes the filtered list back to the node, so objects that failed the check are
            // dropped from objs for good.
            objs = l.ToList();

            foreach (var op in objs)
            {
                if (op != null && op.Version == null)
                {
                    // Lazily reads the cached version data, whose box, ps and isClosed the rest of
                    // this loop relies on.
                    op.ReadVer_(false);
                }

                if (op != null && objs.Count == 1)
                {
                    // The crosshair mark applies only when the node holds exactly one object of
                    // these five types.
                    if (op.type.typeCAD == CadObjType.BlockReference ||
                        op.type.typeCAD == CadObjType.Circle ||
                        op.type.typeCAD == CadObjType.DBText ||
                        op.type.typeCAD == CadObjType.Line ||
                        op.type.typeCAD == CadObjType.DBPoint)
                    {
                        // R is the crosshair half-length: 0.5 by default, the radius for circles,
                        // the box width for text, or 5% of the flyObjs box when that is set.
                        var cen = op.Version.box.CenV3d;
                        var R = 0.5;
                        if (op.type.typeCAD == CadObjType.Circle)
                        {
                            var circle = op.en as Circle;
                            R = circle.Radius;
                        }
                        if (op.type.typeCAD == CadObjType.DBText)
                        {
                            R = op.Version.box.Width;
                        }

                        if (flyObjs != null)
                        {
                            var sb = new SortBox(flyObjs);
                            R = sb.maxWidthorHeight * 0.05;
                        }

                        // A NaN size aborts the whole fly with a console message, before any mark
                        // is created.
                        if (double.IsNaN(R)) 
                        {
                            CadConsole.Print("图形长度之和未正确获取，请稍后再试", new object[0]);
                            return;
                        }
                        if (R <= 0)
                        {
                            R = 0.001;
                        }

                        // The invisible circle exists only as the boundary for the white hatch;
                        // for a circle of radius 20 it has radius 1 and the crosshair spans cen.x
                        // - 20 to cen.x + 20.
                        circleMark = ObjDat.CreateCircle((Circle x) => 
                        {
                            x.Layer = cyd.cydClass.新插入图层;
                            x.Center = new Point3d(cen.x, cen.y, 0);
                            x.Radius = R * 0.05;
                            x.Visible = false;
                        });//定义点样式
                        hatchMark = new ObjDat(CadUtil.TabOps.hatch.CreateHatch(circleMark.en.ObjectId, cyd.cydClass.新插入图层, HatchType.预定义, 0, 1, cyd.cydClass.新插入图层, CADColorIndex.白), false, true);

                        hLine = ObjDat.CreateLine((Line x) => 
                        {
                            x.Layer = cyd.cydClass.新插入图层;
                            x.StartPoint = new Point3d(cen.x - R, cen.y, 0);
                            x.EndPoint = new Point3d(cen.x + R, cen.y, 0);
                            x.Visible = false;
                        });
                        vLine = ObjDat.CreateLine((Line x) =>
                        {
                            x.Layer = cyd.cydClass.新插入图层; 
                            x.StartPoint = new Point3d(cen.x, cen.y - R, 0);
                            x.EndPoint = new Point3d(cen.x, cen.y + R, 0);
                            x.Visible = false;
                        });
                    }

                    // Single closed object with isTC set: a green hatch of the object itself is
                    // tried first, and a copy of the entity is used if hatching throws.
                    if (op.Version.isClosed && objs.Count == 1 && isTC)
                    {
                        Hatch h = null;
                        try
                        {
                            h = CadUtil.TabOps.hatch.CreateHatch(op.en.ObjectId, cyd.cydClass.新插入图层, HatchType.预定义, 0, 1, cyd.cydClass.新插入图层, CADColorIndex.绿);
                            closedMark = new ObjDat(h, false, false);
                        }
                        catch (Exception)
                        {
                            closedMark = null;
                        }
                        if (closedMark == null)
                        {
                            // Both branches wrap the result with true as the third ObjDat
                            // argument, which the try block's first wrap did not use.
                            closedMark = new ObjDat(CadUtil.CopyEntity_(op.en) as Entity, false, true);
                        }
                        else 
                        {
                            closedMark = new ObjDat(h, false, true);
                        }
                    }

                    // Objects with two or more vertices get enlarged point markers sized at 2% of
                    // their box's larger side.
                    if (op.Version.ps.Count >= 2)//点数>=2开始生成放大的点
                    {
                        var R = op.Version.box.maxWidthorHeight * 0.02;
                        objspoint = CadUtil.Exp.fly.CreatePoint(R, op.Version.ps.ToArray());
                    }
                }

                ids.Add(op.en.ObjectId);
            }

            // Order of precedence: crosshair marks first, then the closed-shape fill or vertex
            // markers, then green fills when every object is closed, and plain object ids last.
            if (circleMark != null && objs.Count == 1)
            {
                var marks = new List<ObjDat>();
                marks.Add(circleMark);
                marks.Add(hLine);
                marks.Add(vLine);
                marks.Add(hatchMark);
                if (this.flyObjs != null)
                {
                    CadUtil.Exp.fly.FlyFire(flyObjs, marks, true, zoom, true, null);
                    return;
                }

                CadUtil.Exp.fly.FlyFire(marks, true, zoom, true, null);
                return;
            }

            if (closedMark != null || objspoint.Count != 0)
            {
                if (closedMark != null)
                    objspoint.Add(closedMark);

                if (flyObjs != null)
                {
                    //追踪到整个路线
                    CadUtil.Exp.fly.FlyFire(flyObjs, objspoint, true, zoom, true, null);
                    return;
                }

                //追踪到单个节点
                CadUtil.Exp.fly.FlyFire(objspoint, true, zoom, true, null);
                return;
            }

            // Reached only when no mark was built; each closed object with area above 0.000001
            // gets a green hatch, and zero-area shapes are skipped.
            if (objs.Where(x => x.Version.isClosed).Count() == objs.Count)
            {
                List<ObjectId> ids2 = new List<ObjectId>();
                foreach (var l2 in objs)
                {
                    if (l2.Version.Geometry != null)
                    {
                        if (l2.Version.Geometry.Area > 0.000001)
                        {
                            var hhs = CadUtil.TabOps.hatch.CreateHatch(l2.en.ObjectId, cyd.cydClass.新插入图层, HatchType.预定义, 0, 1, cyd.cydClass.新插入图层, CADColorIndex.绿);
                            ids2.Add(hhs.ObjectId);
                        }
                    }
                }
                if (flyObjs != null)
                {
                    var allObjs = flyObjs.ToList();
                    allObjs.AddRange(objs);
                    // flyObjs and this node's objs are merged and de-duplicated so the zoom frames
                    // both without repeats.
                    allObjs = SkyExtensions.sc删除重复<ObjDat>(allObjs, x => x);
                    CadUtil.Exp.fly.FlyFire(allObjs, ids2, true, zoom, true, null);
                }
                else
                {
                    CadUtil.Exp.fly.FlyFire(ids2, true, zoom, true, null);
                }
                return;
            }

            if (flyObjs != null)
            {
                // Plain fallback: zoom to the raw entity ids, with false as the second FlyFire
                // argument where the marked paths pass true.
                CadUtil.Exp.fly.FlyFire(flyObjs, ids, false, zoom, true, null);
                return;
            }
            CadUtil.Exp.fly.FlyFire(ids, false, zoom, true, null);
        }

        #region 删除
        /// <summary>
        /// 删除对应的对象
        /// </summary>
        public void Del()
        {
            // Deletes only the first object; the entity is reopened by ObjectId inside the
            // command, and an entity that can no longer be opened is skipped.
            if (this.FirstObj != null)
            {
                CadUtil.RunCmdT(
                    new CmdFun(
                        delegate (object a)
                        {
                            var daf = CadUtil.GetEn_(this.FirstObj.en.ObjectId, OpenMode.ForWrite);
                            if (daf != null)
                            {
                                CadUtil.DelEn_(daf);
                            }
                        }), "", true, true);
            }
        }

        /// <summary>
        /// 删除所有的对象，并通知数量
        /// </summary>
        public void DelAll()
        {
            // Recursively deletes this node's objects and those of every descendant, then reports
            // the total.
            int co = DeleteObjects();
            CadUtil.Exp.sel.OutMsg(string.Format("已删除数据：{0}款", co));
        }

        /// <summary>
        /// 删除所有的对象。私有方法
        /// </summary>
        /// <returns></returns>
        private int DeleteObjects()
        {
            // Counts only deletions that DelEn_ reports as successful, so entities already gone do
            // not add to co.
            int co = 0;
            if (this.objs != null)
            {
                foreach (var en in this.objs)
                {
                    var eneren = CadUtil.GetEn_(en.en.ObjectId, OpenMode.ForWrite);
                    if (eneren != null && CadUtil.DelEn_(eneren))
                    {
                        co++;
                    }
                }
            }
            if (this.body != null)
            {
                foreach (var b in body)
                {
                    // Recurses depth-first, so the returned number covers the whole subtree below
                    // this node.
                    co += b.DeleteObjects();
                }
            }
            return co;
        }
        #endregion

        /// <summary>
        /// 获取ID值。
        /// </summary>
        /// <returns></returns>
        public string GetID()
        {
            string s = "";
            if (this.points != null)
            {
                // A titled point node returns an empty id unless isUpVer is set, and GetNode then
                // shows the title alone.
                if (text != "" && !isUpVer)
                {
                    return s;
                }
                // Each point adds "(x,y" followed by spaces; for two points (1,2) and (3,4) the id
                // reads "objId:(1,2     (3,4     ".
                s = "objId:";
                for (int i = 0; i < this.points.Count; i++)
                {
                    var p = this.points[i];
                    s += string.Format("({0},{1}     ", p.x, p.y);
                    if (i != this.points.Count - 1)
                    {
                        s += "";
                    }
                }
            }
            else if (this.FirstObj != null)
            {
                // Object nodes use the entity's OldId after the literal prefix "({0})-objId:".
                s = "({0})-objId:" + this.FirstObj.en.ObjectId.OldId.ToString() + "";
            }
            return s;
        }

        /// <summary>
        /// 使用此功能，请确定此节点属性为空
        /// </summary>
        public void RunXF()
        {
            // Both flags must be set; isRunTransform defaults to true while hasTransform defaults
            // to false, so nodes run nothing unless enabled.
            if (isRunTransform == false)
            {
                return;
            }

            if (hasTransform == false)
            {
                return;
            }

            if (this.XFcode != null)
            {
                for (int i = 0; i < tagObjs.Count; i++)
                {
                    // With the default interval of 1000, progress messages appear after items
                    // 1000, 2000 and so on, followed by one completion message.
                    if ((i + 1) % this.progressInterval == 0)
                    {
                        CadUtil.Exp.sel.OutMsg(string.Format("正在执行 {0}  {1}/{2}", this.text, i + 1, tagObjs.Count));
                    }
                    ObjDat obj = tagObjs[i];

                    this.XFcode(obj);
                }

                CadUtil.Exp.sel.OutMsg(string.Format("已执行 {0}  {1}次", this.text, tagObjs.Count, tagObjs.Count));
            }

            // Runs after the per-object pass, so a node with both delegates applies XFcode to each
            // object first, then XFcode2 to the full list.
            if ((this.hasTransform == true && isRunTransform) && this.XFcode2 != null)
            {
                this.XFcode2(this.tagObjs);
            }
        }

        public NodeItem(ObjDat obj, NodeItem par, bool isError = true)
        {
            this.FirstObj = obj;
            this.par = par;
            this.isError = isError;
            if (par != null)
            {
                // Attaching to the parent here means construction order fixes the order of
                // children in the tree.
                par.body.Add(this);
            }
        }

        public NodeItem(List<ObjDat> objs, NodeItem par, bool isError = true)
        {
            this.objs = objs;
            this.par = par;
            this.isError = isError;
            if (par != null)
            {
                par.body.Add(this);
            }
        }

        public NodeItem(ObjDat obj, NodeItem par, string text, bool isError = true)
            : this(obj, par, isError)
        {
            this.text = text;
        }

        public NodeItem(List<ObjDat> objs, NodeItem par, string text, bool isError = true)
        {
            this.objs = objs;
            this.par = par;
            if (par != null)
            {
                par.body.Add(this);
            }
            this.text = text;
            this.isError = isError;
        }

        public NodeItem(List<Point3d2> ps, NodeItem par, string text, bool isUpVer = false, bool isError = true)
        {
            this.points = ps;
            this.par = par;
            if (par != null)
            {
                par.body.Add(this);
            }
            this.text = text;
            this.isUpVer = isUpVer;
            this.isError = isError;
        }

        /// <summary>
        /// 根节点 (没有上级), 只有标题和状态
        /// </summary>
        public NodeItem(string text, bool isError, bool isOK, bool hasTransform)
        {
            this.text = text;
            this.isError = isError;
            this.isOK = isOK;
            this.hasTransform = hasTransform;
        }

        /// <summary>
        /// 带右键菜单的文字节点; 给出点时, 点击节点飞到这些点
        /// </summary>
        public NodeItem(string text, NodeItem par, ContextMenuStrip menu, bool isError = true, params Point3d2[] ps)
        {
            this.text = text;
            this.par = par;
            if (par != null)
            {
                par.body.Add(this);
            }
            this.menu = menu;
            this.isError = isError;
            if (ps != null && ps.Length != 0)
            {
                // Points are stored only when some were given, so without them the node keeps a
                // null points list and NodeICO reports it as a directory.
                this.points = ps.ToList();
            }
        }

        public TreeNode GetNode()
        {
            int errornum;
            return GetNode(out errornum);
        }

        public void SetFontColor(Color color)
        {
            this.fontColor = color;
            this.isSetFontColor = true;
        }

        #region 获取图标
        /// <summary>
        /// Roots and nodes with no object, point list, objs list or flyP1 are directories; any of
        /// these, even an empty objs list, makes a non-root node an error item.
        /// </summary>
        public ErrorIco NodeICO
        {
            get
            {
                if (par == null)
                {
                    return ErrorIco.目录;
                }
                if (FirstObj != null || points != null || this.objs != null || (object)this.flyP1 != null)
                {
                    return ErrorIco.错误;
                }
                return ErrorIco.目录;
            }
        }
        #endregion

        /// <summary>
        /// 获取返回treeview节点
        /// </summary>
        /// <returns></returns>
        public TreeNode GetNode(out int errorNum)
        {
            errorNum = 0;
            int ico = IcoItem;

            if (par != null)
            {
                // The parent's flags overwrite this node's own on every build; since a parent runs
                // this before recursing, the root's flags reach every descendant.
                isError = par.isError;
                isOK = par.isOK;//控制合并节点信息
            }

            if (body != null && body.Count != 0)
            {
                ico = IcoGroup;
            }
            if (par == null)
            {
                ico = IcoGroup;
            }
            if (FirstObj == null && points == null && objs == null && (object)this.flyP1 == null)
            {
                ico = IcoGroup;
            }
            if (ICO > -1)
            {
                ico = ICO;
            }

            // A leaf counts as one finding when it has an object, a non-empty point list, isOnDir,
            // or flyP1; an OK node additionally sets its ErrorNum field to -1.
            if (FirstObj != null || (points != null && points.Count != 0) || isOnDir || (object)this.flyP1 != null)
            {
                errorNum = 1;
                if (isOK)
                {
                    ErrorNum = -1;
                }
            }

            string id = GetID();
            TreeNode tn = null;

            // Text choice: the title when both title and id are set, the id when there is no
            // title, otherwise the title, which may be empty.
            if (text != "" && id != "")
            {
                tn = new TreeNode(text, ico, ico);
            }
            else
            {
                if (text == "")
                {
                    tn = new TreeNode(id, ico, ico);
                }
                if (id == "")
                {
                    tn = new TreeNode(text, ico, ico);
                }
            }
            if (tn == null)
            {
                tn = new TreeNode("", ico, ico);
            }

            // The TreeNode keeps a back reference to this NodeItem, so selection and menu handlers
            // can reach the node.
            tn.Tag = this;
            tn.ContextMenuStrip = menu;
            if (body.Count != 0)
            {
                // A parent's own count is dropped; only the children's counts are added back, and
                // only while the icon is IcoGroup, so an ICO override skips the summing.
                errorNum = 0;
            }

            foreach (NodeItem n in body)
            {
                int en;
                tn.Nodes.Add(n.GetNode(out en));
                if (ico == IcoGroup)
                {
                    // Example: a group whose three leaf children each report one finding ends with
                    // errorNum = 3.
                    errorNum += en;
                }
            }

            // Error nodes are black with no findings, red when not OK and orange when OK;
            // non-error nodes are green when OK and black with no findings, and otherwise keep
            // their previous colour and code.
            if (isError)
            {
                if (errorNum == 0)
                {
                    tn.ForeColor = Color.Black;
                    errorColor = 0;
                }
                else if (!isOK)
                {
                    tn.ForeColor = Color.Red;
                    errorColor = 1;
                }
                else
                {
                    tn.ForeColor = Color.FromArgb(255, 132, 0);
                    errorColor = 2;
                }
            }
            else
            {
                if (isOK)
                {
                    tn.ForeColor = Color.FromArgb(0, 128, 0);
                    errorColor = 3;
                }
                else if (errorNum == 0)
                {
                    tn.ForeColor = Color.Black;
                    errorColor = 0;
                }
            }

            #region 显示统计信息
            // Groups without findings get a pass suffix unless green; groups with findings store
            // the count in ErrorNum and, when enabled, show it with minTitle or a suffix chosen by
            // colour.
            if (ico == IcoGroup)
            {
                if (errorNum == 0)
                {
                    if (errorColor != 3)
                    {
                        tn.Text = tn.Text + "   [结果：通过]";
                    }
                }
                else
                {
                    ErrorNum = errorNum;
                    if (is是否显示统计信息)
                    {
                        if (minTitle != "")
                        {
                            tn.Text = tn.Text + "  [" + minTitle + " " + errorNum.ToString() + "]";
                        }
                        else if (errorColor == 1)
                        {
                            tn.Text = tn.Text + "   [结果：" + errorNum.ToString() + "]";
                        }
                        else if (errorColor == 2)
                        {
                            tn.Text = tn.Text + "   [" + errorNum.ToString() + "]";
                        }
                        else if (errorColor == 3)
                        {
                            tn.Text = tn.Text + "  [" + errorNum.ToString() + "]";
                        }
                    }
                }
            }
            #endregion

            // Kept so the node can reach its last built TreeNode; calling GetNode again replaces
            // it.
            treeNode = tn;
            if (isSetFontColor)
            {
                treeNode.ForeColor = fontColor;
            }
            return tn;
        }
    }
}
