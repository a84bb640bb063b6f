/*
 * Builds closed polygons from the polylines on layers the user picks, and writes them back to the
 * CAD drawing. The form fills its controls from Config. On OK, b_init checks the options and saves
 * them. BuildPolygons then collects matching polylines inside a transaction and hands them to
 * TopToPol. TopToPol_ adds vertices where lines cross or touch, feeds the deduplicated segments to
 * the NetTopologySuite Polygonizer, and filters the polygons it gets back. It then rebuilds the
 * unused edges of each source as open polylines and deletes the source entities.
 * TopToPol_20180728作废 repeats that pass and copies data and colour from the sources onto the
 * results, while the point helpers below strip near-duplicate, spike and collinear vertices.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Autodesk.AutoCAD.DatabaseServices;
using LanriNex.Engine.DatError;
using NetTopologySuite.Geometries;
using NetTopologySuite.Operation.Polygonize;
using LanriNex.CADBase.Engine.CadDatOp;
using LanveRix.Engine.CadDatOp;
using LanveRix.GisMath;
using ValneBex.GisBase;
using ValneBex.CoorExp;

namespace LanveRix
{
    public class AutoPolForm : Form
    {
        /// <summary>
        /// Layer names of the drawing. OnLoadTimer fills this inside a transaction, and it stays
        /// null until then.
        /// </summary>
        List<string> layers = null;
        /// <summary>
        /// Source layers ticked in laySelsView. b_init refreshes this list, and LaySelVis tests
        /// entity layers against it.
        /// </summary>
        List<string> buttons = null;
        /// <summary>
        /// Output layer and minimum polygon area. b_init writes both through ref parameters before
        /// any polygon build reads them.
        /// </summary>
        string 构面输出图层;
        double 构面最小面积;

        private System.ComponentModel.IContainer components = null;
        private CoreUI.SkyTitlePanel titlePanelLayers;
        private CoreUI.SkyTitlePanel titlePanelOptions;
        private System.Windows.Forms.ComboBox comboOutputLayer;
        private System.Windows.Forms.Label labelOutputLayer;
        private System.Windows.Forms.Button buttonOk;
        private System.Windows.Forms.PictureBox pictureBoxLogo;
        private CoreUI.SkyPanel panelHeader;
        private System.Windows.Forms.RichTextBox richTextBoxInfo;
        private SuperExcel.LaySelsViewTitle laySelsView;
        private System.Windows.Forms.CheckBox checkBoxDelete;
        private System.Windows.Forms.Label labelMinArea;
        private System.Windows.Forms.TextBox textBoxMinArea;

        /// <summary>
        /// Callback for CadUtil.RunInTrans; the sender argument is not used.
        /// </summary>
        void OnLoadTimer(object sender)
        {
            layers = CadUtil.TabOps.layer.layerNames;
        }

        /// <summary>
        /// Reads the layer list first, then restores the last used source layers, output layer,
        /// minimum area and delete flag from Config.
        /// </summary>
        public AutoPolForm()
        {
            this.buttons = new List<string>();
            InitializeComponent();
            // 图层列表在事务中读出, 上次选的原始图层、输出图层、最小面积由 Config 填入
            CadUtil.RunInTrans(OnLoadTimer);
            // This depends on RunInTrans having run OnLoadTimer just above; otherwise layers is
            // still null here.
            laySelsView.namesText = layers;
            laySelsView.SelCheck(true, CadUtil.Config.构面原始图层.ToArray());
            comboOutputLayer.Items.AddRange(layers.ToArray());
            comboOutputLayer.Text = CadUtil.Config.构面输出图层;
            textBoxMinArea.Text = CadUtil.Config.构面最小面积.ToString();
            checkBoxDelete.Checked = CadUtil.Config.构面删除;
        }

        /// <summary>
        /// Validates the dialog and persists it. It returns false with a message on the layer view
        /// when no layer is ticked, and also when the combo box or the area text box fails its
        /// BoxSelector check. Config is written and saved only after every check passes, so a
        /// rejected input leaves the saved settings as they were.
        /// </summary>
        bool b_init()
        {
            buttons = this.laySelsView.GetSelNamesText();
            if (!(buttons.Count > 0))
            {
                CoreSYS.Steep.SteepShowhd(this.laySelsView, "正在读取数据");
                return false;
            }
            // isBoxSel stores the combo box choice in 构面输出图层 through ref; IsDoubleEdit does the
            // same for the minimum area.
            if (!CoreSYS.BoxSelector.isBoxSel(this.comboOutputLayer, ref 构面输出图层, true)) return false;
            if (!CoreSYS.BoxSelector.IsDoubleEdit(textBoxMinArea, ref 构面最小面积, 0))
            {
                return false;
            }
            CadUtil.Config.构面原始图层 = buttons;
            CadUtil.Config.构面输出图层 = 构面输出图层;
            CadUtil.Config.构面最小面积 = 构面最小面积;

            CadUtil.Config.构面删除 = this.checkBoxDelete.Checked;
            CadUtil.Config.Save();
            return true;
        }



        /// <summary>
        /// Exact, case-sensitive match against buttons. It returns false for every layer until
        /// b_init has filled buttons.
        /// </summary>
        bool LaySelVis(string a)
        {
            foreach (var name in this.buttons)
            {
                if (name == a)
                {
                    return true;
                }
            }
            return false;
        }


        /// <summary>
        /// Click handler of buttonOk. It validates, runs the whole build in one transaction, then
        /// reports and closes the form.
        /// </summary>
        void saveButton(object a, EventArgs b)
        {
            if (!b_init())
            {
                return;
            }
            CadUtil.RunInTrans(BuildPolygons);
            CoreSYS.Steep.SteepShow("构面完成");
            this.Close();
        }

        /// <summary>
        /// Runs inside the transaction opened by saveButton. It calls b_init again, so buttons and
        /// the numeric options are current before the scan.
        /// </summary>
        void BuildPolygons(object a)
        {
            if (!b_init())
            {
                return;
            }
            List<ObjDat> objs = new List<ObjDat>();
            // Entities are opened ForWrite because the later steps delete sources and change
            // colours. Only polylines on a ticked layer are kept, and ReadVer_ loads their
            // vertices before they are collected.
            CadUtil.ForEachObjTimed(OpenMode.ForWrite, z =>
            {
                if (LaySelVis(z.en.Layer))
                {
                    if (z.type.typeCAD != CadObjType.Polyline)
                    {
                        return;
                    }
                    z.ReadVer_();
                    objs.Add(z);
                }
            });
            // After the build, layer visibility is set for the source layers, the output layer and
            // one more fixed layer name.
            AutoPolForm.TopToPol(objs, this.checkBoxDelete.Checked, 构面最小面积, 构面输出图层);
            CadUtil.TabOps.layer.SetLayerVis(true, CadUtil.Config.构面原始图层, CadUtil.Config.构面输出图层, "资源管理器");
        }



        /// <summary>
        /// Entry point used by the form. It prompts on leftover flagged objects and discards the
        /// returned list.
        /// </summary>
        public static void TopToPol(List<ObjDat> objs, bool isDel, double 构面最小面积, string 构面输出图层)
        {
            TopToPol_20180728作废(objs, isDel, 构面最小面积, 构面输出图层, true);
        }

        /// <summary>
        /// Runs TopToPol_ repeatedly, feeding each pass the objects the previous pass produced,
        /// because a single pass can leave self-intersecting or overlapping results. It then
        /// transfers attributes from the original sources onto the results and deals with objects
        /// still flagged by tagBool.
        /// </summary>
        public static List<ObjDat> TopToPol_20180728作废(List<ObjDat> objs, bool isDel, double 构面最小面积, string 构面输出图层, bool 是否提示 = true)
        {
            //是否再次执行计数
            int i = 0;
            // Counts passes. It starts at 0 and is tested after the message, so the passes go 0
            // through 4 and the loop breaks on the fifth check: at most five calls to TopToPol_.
            int 构面执行次数 = 0;
            foreach (var d in objs)
            {
                // Runs on every source before any pass. The originals' ExtendedData is copied onto
                // the results later, after TopToPol_ has already deleted their entities.
                d.ReadZD_(false);
            }
            // A copy, so objs keeps the original sources for the inheritance step while vsPol is
            // replaced on each pass.
            List<ObjDat> vsPol = objs.ToList();
            while (true)
            {
                // i counts consecutive passes whose output size equals their input size; any
                // change resets it to 0.
                var ve = vsPol.Count;
                vsPol = TopToPol_(vsPol, isDel, 构面最小面积, 构面输出图层);
                if (vsPol.Count == ve)
                {
                    i++;
                }
                else
                {
                    i = 0;
                }
                if (i > 6)
                {
                    break;
                }
                CadUtil.Exp.sel.OutMsg($"自相交重构面第{构面执行次数 + 1}次");
                if (构面执行次数 > 3)
                {
                    break;
                }

                构面执行次数++;
            }

            // Each result takes data and colour from the first closed source in objs order whose
            // bounding box overlaps it within 0.0001 and which contains the result's z质心最佳点.
            foreach (var o in vsPol)
            {
                bool isFind = false;
                //层切图层继承
                foreach (var objTem in objs)
                {
                    if (objTem.Version.isClosed && objTem.Version.box.包围盒是否重叠(o.Version, 0.0001) && objTem.Version.点是否在多边形内(o.Version.z质心最佳点))
                    {
                        objTem.ExtendedData.SaveObjZD_forDB(o.DbObject);
                        o.en.ColorIndex = objTem.en.ColorIndex;
                        isFind = true;
                        break;
                    }
                }
                //相交线继承
                if (!isFind)
                {
                    // Fallback for results inside no closed source. Open sources with an
                    // overlapping box are scored by how many vertex pairs coincide within
                    // 0.000001, a score below 2 is ignored, and the highest score wins, the
                    // earlier source on ties. Example: sharing 3 vertices with line A and 2 with
                    // line B picks A; sharing one vertex with every line picks none.
                    ObjDat objxj = null;
                    int maxXian = 0;
                    foreach (var objTem in objs)
                    {
                        if (!objTem.Version.isClosed && objTem.Version.box.包围盒是否重叠(o.Version, 0.0001))
                        {
                            int count = 0;
                            //相切要多个
                            foreach (var p in o.Version.ps)
                            {
                                foreach (var t in objTem.Version.ps)
                                {
                                    if (p.is重叠(t, 0.000001))
                                    {
                                        count++;
                                    }
                                }
                            }
                            if (count >= 2)
                            {
                                if (count > maxXian)
                                {
                                    maxXian = count;
                                    objxj = objTem;
                                }
                            }
                        }
                    }

                    if (objxj != null)
                    {
                        objxj.ExtendedData.SaveObjZD_forDB(o.DbObject);
                        o.en.ColorIndex = objxj.en.ColorIndex;
                    }
                }

            }
            // tagBool is true on the open leftover-edge polylines that TopToPol_ creates, so these
            // are what remain flagged after the last pass.
            var vsError = vsPol.Where(t => t.tagBool == true).ToList();
            if (vsError.Count() > 0)
            {
                // With the prompt on and ShowBox returning false, flagged objects stay in the
                // drawing and are recoloured instead: green, or yellow if already green, so the
                // mark still shows. The full list including them is returned. With 是否提示 false this
                // condition is false, so flagged objects are deleted without asking.
                if (是否提示 && !CoreSYS.OSEnvironment.ShowBox("警告，当前处理完后仍存在面异常，请自行检查是否有混淆数据，您是否继续输出存在异常的面？", "是"))
                {
                    foreach (var o in vsPol)
                    {
                        //将原始图层标记为异常图层
                        if (o.tagBool)
                        {
                            if (o.en.ColorIndex != LanriNex.CADColorIndex.绿)
                            {
                                o.en.ColorIndex = LanriNex.CADColorIndex.绿;
                            }
                            else
                            {
                                o.en.ColorIndex = LanriNex.CADColorIndex.黄;
                            }
                        }
                    }
                    return vsPol;
                }
                foreach (var o in vsPol)
                {
                    if (o.tagBool)
                    {
                        CadUtil.DelEn_(o.en);
                    }
                }
            }
            // Only the unflagged objects are returned after the flagged ones were deleted.
            return vsPol.Where(t => t.tagBool == false).ToList();
        }

        /// <summary>
        /// One build pass. It repairs and nods the lines, polygonizes them, and filters the
        /// candidates by area, closure, self-intersection, duplicates and containment. Then it
        /// writes the survivors as closed polylines on 构面输出图层 with colour index 3. Every input
        /// entity is deleted, and the returned list holds the new polygons plus open polylines,
        /// flagged with tagBool, for source edges that ended up in no polygon.
        /// </summary>
        public static List<ObjDat> TopToPol_(List<ObjDat> objs, bool isDel, double 构面最小面积, string 构面输出图层)
        {
            {
                // Each line is first noded against itself: crossing points, then touching points,
                // with the single-line list ll as reference.
                ContourRepair.重构(objs);
                foreach (var o in objs)
                {
                    var ver = o.Version;
                    var errors = new List<Point3d2>();
                    List<ObjDat> ll = new List<ObjDat>();
                    ll.Add(o);
                    ver.ps = 相交加点(ver.ps, ll, 0.0001, out errors);

                }
                foreach (var o in objs)
                {
                    var ver = o.Version;
                    var errors = new List<Point3d2>();
                    List<ObjDat> ll = new List<ObjDat>();
                    ll.Add(o);
                    ver.ps = 相切加点(ver.ps, ll, 0.0001, out errors);
                }
                // Builds bounding-box relations between all objects, so the next loop compares
                // each line only with its related objects and not with every object.
                ContourRepair.jlbwh建立包围盒(objs, objs, Resources2.StringTable.GetString2(9478), 100, 0.01);
                foreach (var o in objs)
                {
                    var Objs = o.body.GetObjRefObjDats(new string[] { Resources2.StringTable.GetString2(9478) });
                    var errors = new List<Point3d2>();
                    o.Version.ps = 相交加点(o.Version.ps, Objs, 0.0001, out errors);
                    errors = new List<Point3d2>();
                    o.Version.ps = 相切加点(o.Version.ps, Objs, 0.0001, out errors);
                }
            }
            //构面
            var polls = BuildPolygonizer(objs, null).GetPolygons();
            List<ObjDat> bigp = new List<ObjDat>();
            // A face is kept when its area is strictly above the minimum, its first and last
            // coordinates lie within 0.00001 of each other, and 计算多边形自相交 finds nothing at
            // tolerance 0.001.
            foreach (var eee in polls)
            {
                CadUtil.DoEvents();
                if (eee.Area > 构面最小面积)
                {
                    List<Point3d2> vvv;
                    vvv = CoorOp.CoorToV3d(eee.Coordinates).ToList();
                    if (GeometryMath.Distance(vvv[0], vvv[vvv.Count - 1]) < 0.00001)
                    {
                        if (ObjVer.计算多边形自相交(vvv, 0.001).Count == 0)
                        {
                            bigp.Add(new ObjDat(vvv));
                        }
                    }
                }
            }
            {
                // Closed sources also compete as candidates. tagBool is reset here on every
                // source, and false then means kept for the filters below.
                foreach (var o in objs)
                {
                    CadUtil.DoEvents();
                    o.tagBool = false;
                    if (o.Version.isClosed)
                    {
                        bigp.Add(o);
                    }
                }
            }
            // For each kept candidate, any other kept candidate that sfcd是否完全重叠 reports as
            // identical to it is dropped, so of two duplicates the earlier one in bigp survives.
            // Generated faces precede closed sources in bigp, so they win over identical sources.
            // A self-intersecting candidate is dropped as well.
            foreach (var o in bigp)
            {
                CadUtil.DoEvents();
                //自相交
                if (!o.tagBool)
                {
                    foreach (var p in bigp)
                    {
                        if (o != p)
                        {
                            bool isJb = p.tagBool == false && o.Version.sfcd是否完全重叠(p.Version.ps);
                            if (isJb)
                            {
                                p.tagBool = true;
                            }
                        }
                    }
                }
                if (ObjVer.是否自相交(o.Version.ps))
                {
                    o.tagBool = true;
                }
            }
            bigp = bigp.Where(t => t.tagBool == false).ToList();
            // Containment filter: when the overlap area of two candidates equals the smaller one's
            // area within 0.01, the larger one is dropped. Example: o has area 10, p has area 50,
            // overlap 10, so p is flagged and o stays. With equal areas neither branch fires.
            foreach (var o in bigp)
            {
                CadUtil.DoEvents();
                if (!o.tagBool)
                {
                    foreach (var p in bigp)
                    {
                        if (o != p)
                        {
                            if (p.tagBool == false && o.Version.包围盒是否重叠(p.Version, 0.0001))
                            {
                                double acount = InterDat.GetAreaCout(o.Version.qjj交集检查(p.Version));
                                if (acount > 0.00000001)
                                {
                                    double aaa, bbb;
                                    aaa = o.Version.Geometry.Area;
                                    bbb = p.Version.Geometry.Area;
                                    if (Math.Abs(acount - o.Version.Geometry.Area) < 0.01 && bbb > aaa)
                                    {
                                        p.tagBool = true;
                                    }
                                    else
                                    if (Math.Abs(acount - p.Version.Geometry.Area) < 0.01 && aaa > bbb)
                                    {
                                        o.tagBool = true;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            bigp = bigp.Where(t => t.tagBool == false).ToList();
            bigp = bigp.Where(t => t.tagBool == false).ToList();
            bigp = bigp.Where(t => t.tagBool == false).ToList();
            List<ObjDat> outObjs = new List<ObjDat>();
            //删除面
            foreach (var d in objs)
            {
                CadUtil.DoEvents();
                List<V3dLine> jzx0 = d.Version.ReadJZX(false);
                foreach (var td in bigp)
                {
                    if (td.Version.包围盒是否重叠(d.Version, 0.0001))
                    {
                        td.Version.ReadJZX();
                        jzx0 = td.Version.ExcludeCollinear(jzx0);
                    }
                }
                // The source's LineSegments is overwritten with only the unused segments, so later
                // reads see the reduced set.
                d.Version.LineSegments = jzx0;
                List<List<Point3d2>> @in = new List<List<Point3d2>>();
                for (int i = 0; i < d.Version.LineSegments.Count; i++)
                {
                    AppendToChain(@in, d.Version.LineSegments[i]);
                }
                foreach (var w in @in)
                {
                    if (w.Count >= 2)
                    {
                        try
                        {
                            var line = ObjDat.CreatePolyline_(zz =>
                            {
                                zz.Layer = d.en.Layer;
                                zz.Color = d.en.Color;
                                ObjVer.SetPolyline(zz, w, false);
                            });
                            line.tagBool = true;
                            outObjs.Add(line);
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
                // The source entity is deleted once its leftover chains are written, so each pass
                // consumes the entities it was given.
                CadUtil.DelEn_(d.en);
            }
            foreach (var d in objs)
            {
                CadUtil.DelEn_(d.en);
            }
            // Kept polygons, whether generated or closed sources, are written as new polylines on
            // the output layer with colour index 3. Their SetPolyline call passes true, where the
            // leftover chains pass false.
            foreach (var d in bigp)
            {
                CadUtil.DoEvents();
                var p = ObjDat.CreatePolyline_(t =>
                {
                    t.Layer = 构面输出图层;
                    t.ColorIndex = 3;
                    ObjVer.SetPolyline(t, d.Version.ps, true);
                });
                outObjs.Add(p);
            }
            return outObjs;
        }
        /// <summary>
        /// Runs CleanPoints p times, three by default, because removing one vertex can turn a
        /// neighbour into a new near point, spike or collinear point.
        /// </summary>
        public static List<Point3d2> Get重构(List<Point3d2> vs, double rc, double angrc, int p = 3)
        {
            List<Point3d2> t = vs.ToList();
            for (int i = 0; i < p; i++)
            {
                t = CleanPoints(t, rc, angrc);
            }
            return t;
        }
        /// <summary>
        /// Drops spike vertices, where the angle at v2 between v1 and v3 lies within angrc of 0 or
        /// 360 degrees. The angle is stored in tagAngle as the smaller side, and the triple goes
        /// into errors. Example with angrc 5: 358 degrees is dropped with tagAngle 2, and 90
        /// degrees is kept. tagIndex records each point's original position.
        /// </summary>
        public static List<Point3d2> Get回头线(List<Point3d2> ddx, double rc, double angrc, out List<List<Point3d2>> errors)
        {
            for (int i = 0; i < ddx.Count; i++)
            {
                ddx[i].tagIndex = i;
            }
            List<Point3d2> vss = ddx.ToList();
            errors = new List<List<Point3d2>>();
            while (true)
            {
                List<Point3d2> vsTemp = new List<Point3d2>();//输出点
                List<Point3d2> errorsTemp = new List<Point3d2>();//夹角点
                if (vss.Count > 0)
                {
                    vsTemp.Add(vss[0]);
                }
                for (int i = 1; i < vss.Count; i++)
                {
                    Point3d2 v1, v2, v3;
                    if (i < vss.Count - 1)
                    {
                        v1 = vss[i - 1];
                        v2 = vss[i];
                        v3 = vss[i + 1];
                    }
                    else
                    {
                        // For an open line the last point is always kept. For a closed one its
                        // next neighbour is vss[1], since vss[0] repeats the last point.
                        if (!isClose(vss, rc))
                        {
                            //闭合判断
                            vsTemp.Add(vss[i]);
                            break;
                        }
                        else
                        {
                            v1 = vss[i - 1];
                            v2 = vss[i];
                            v3 = vss[1];
                        }
                    }
                    double ii;
                    var e = GeometryMath.angle(v2, v1, v3);
                    ii = e.Degrees360;


                    if (Math.Abs(ii - 360) < angrc || ii < angrc)
                    {
                        if (ii > 270)
                        {
                            ii = 360 - ii;
                        }
                        v2.tagAngle = ii;
                        errors.Add(new List<Point3d2>()
                        {
                            v1,v2,v3
                        });
                        //如果是闭合线段，则首点的动向要调整的
                        if (i == vss.Count - 1)
                        {
                            // Dropping the closing vertex would open the ring, so the first point
                            // is replaced by a copy of the last kept point.
                            vsTemp[0] = vsTemp[vsTemp.Count - 1].Copy();
                        }
                    }
                    else
                    {
                        vsTemp.Add(v2);
                    }
                }
                vss = vsTemp.ToList();
                if (errorsTemp.Count == 0)
                {
                    break;
                }
            }
            return vss;
        }
        /// <summary>
        /// Needs at least 4 points, so a closed triangle (3 distinct points plus the repeated
        /// first) is the smallest ring. The end gap may equal rc.
        /// </summary>
        public static bool isClose(List<Point3d2> vs, double rc)
        {
            if (vs.Count < 4)
            {
                return false;
            }
            if (GeometryMath.Distance(vs[0], vs[vs.Count - 1]) <= rc)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Drops a point closer than rc to the last kept point, so a run of near points keeps
        /// every point that lies rc or more from the one kept before it.
        /// </summary>
        public static List<Point3d2> Get重叠点(List<Point3d2> vs, double rc, out List<Point3d2> errors)
        {
            List<Point3d2> vsOut = new List<Point3d2>();
            errors = new List<Point3d2>();
            if (vs.Count > 0)
            {
                vsOut.Add(vs[0]);
            }
            for (int i = 1; i < vs.Count; i++)
            {

                // Compares with the last kept point, not the previous input point. With rc 1 and
                // points at x = 0, 0.6, 1.2, the point at 0.6 goes to errors and 1.2 is kept.
                var vs1 = vsOut[vsOut.Count - 1];
                var vs2 = vs[i];
                if (GeometryMath.Distance(vs1, vs2) < rc)
                {
                    errors.Add(vs2);
                }
                else
                {
                    vsOut.Add(vs2);
                }
            }
            return vsOut;
        }
        /// <summary>
        /// The order matters: near points go first, so the angle tests see distinct neighbours. a
        /// is the distance tolerance and b the angle tolerance in degrees; the spike triples are
        /// discarded.
        /// </summary>
        static List<Point3d2> CleanPoints(List<Point3d2> jsvs, double a, double b)
        {
            List<List<Point3d2>> c;
            List<Point3d2> errors = new List<Point3d2>();
            jsvs = jsvs.ToList();
            jsvs = Get重叠点(jsvs, a, out errors);
            jsvs = Get回头线(jsvs, a, b, out c);
            jsvs = Get直线删点(jsvs, a, b, out errors);
            return jsvs;
        }
        /// <summary>
        /// Drops vertices whose angle is within angrc of 180 degrees and stores the deviation in
        /// tagAngle. Example with angrc 1: 179.5 degrees gives 0.5 and is dropped, and 178 degrees
        /// is kept. The last point is handled as in Get回头线.
        /// </summary>
        public static List<Point3d2> Get直线删点(List<Point3d2> vs, double rc, double angrc, out List<Point3d2> 直线点)
        {
            List<Point3d2> vsOut = new List<Point3d2>();
            直线点 = new List<Point3d2>();
            if (vs.Count > 0)
            {
                vsOut.Add(vs[0]);
            }
            for (int i = 1; i < vs.Count; i++)
            {
                Point3d2 v1, v2, v3;
                if (i < vs.Count - 1)
                {
                    v1 = vs[i - 1];
                    v2 = vs[i];
                    v3 = vs[i + 1];
                }
                else
                {
                    if (!isClose(vs, rc))
                    {
                        //闭合判断
                        vsOut.Add(vs[i]);
                        break;
                    }
                    else
                    {
                        v1 = vs[i - 1];
                        v2 = vs[i];
                        v3 = vs[1];
                    }
                }
                var e = GeometryMath.angle(v2, v1, v3);
                var ii = Math.Abs(e.Degrees360 - 180);
                if (ii < angrc)
                {
                    v2.tagAngle = ii;
                    直线点.Add(v2);
                    //如果是闭合线段，则首点的动向要调整的
                    if (i == vs.Count - 1)
                    {
                        vsOut[0] = vsOut[vsOut.Count - 1].Copy();
                    }
                }
                else
                {
                    vsOut.Add(v2);
                }
            }
            return vsOut;
        }
        /// <summary>
        /// Nodes each ring against every ring in vss, itself included, at tolerance 0.001, and
        /// returns new lists.
        /// </summary>
        public static List<List<Point3d2>> 相切加点(List<List<Point3d2>> vss)
        {
            List<List<Point3d2>> vsOut = new List<List<Point3d2>>();
            for (int i = 0; i < vss.Count; i++)
            {
                var errors = new List<Point3d2>();
                List<Point3d2> sss = 相切加点(vss[i], vss, 0.001, out errors);
                vsOut.Add(sss);

            }
            return vsOut;
        }
        public static List<List<Point3d2>> 相交加点(List<List<Point3d2>> vss)
        {
            List<List<Point3d2>> vsOut = new List<List<Point3d2>>();
            for (int i = 0; i < vss.Count; i++)
            {
                var errors = new List<Point3d2>();
                List<Point3d2> sss = 相交加点(vss[i], vss, 0.001, out errors);
                vsOut.Add(sss);
            }
            return vsOut;
        }
        public static List<Point3d2> 相交加点(List<Point3d2> v3d, List<ObjDat> box, double rc, out List<Point3d2> addPoints)
        {
            return 相交加点(v3d, box.Select(t => t.Version.ps).ToList(), rc, out addPoints);
        }
        /// <summary>
        /// For each segment v1 to v2 it gathers crossings with every segment of every reference
        /// line, sorts them by distance from v1 with SortSky, and inserts them between v1 and v2.
        /// Crossings within rc of either end are skipped, so existing vertices are not doubled.
        /// addPoints collects all inserted points.
        /// </summary>
        public static List<Point3d2> 相交加点(List<Point3d2> v3d, List<List<Point3d2>> box, double rc, out List<Point3d2> addPoints)
        {
            List<Point3d2> vsOut = new List<Point3d2>();
            if (v3d.Count >= 1)
            {
                vsOut.Add(v3d[0]);
            }
            addPoints = new List<Point3d2>();
            for (int i = 1; i < v3d.Count; i++)
            {
                Point3d2 v1 = v3d[i - 1];
                var v2 = v3d[i];
                var fullvs = new List<Point3d2>();
                foreach (var l in box)
                {
                    var popos = GetIntersectPoints(v1, v2, l, rc);
                    addPoints.AddRange(popos);
                    fullvs.AddRange(popos);
                }
                CoreSYS.LinqExp.SortSky(fullvs, (a, b) => GeometryMath.Distance(v1, a) > GeometryMath.Distance(v1, b));
                vsOut.AddRange(fullvs);
                vsOut.Add(v2);
            }
            return vsOut;
        }
        /// <summary>
        /// For each reference point, GetPointXJ yields a distance to the segment and a point cr;
        /// when that distance is below c, cr becomes a new vertex unless it lies within c of an
        /// endpoint. A vertex of another line resting on this segment thus becomes a shared node.
        /// </summary>
        static List<Point3d2> GetTouchingPoints(Point3d2 a, Point3d2 b, List<Point3d2> refPoints, double c)
        {
            var v1 = a;
            List<Point3d2> output = new List<Point3d2>();
            int i = 0;
            Point3d2 cr = default(Point3d2);
            while (i < refPoints.Count)
            {
                Point3d2 c1;
                c1 = refPoints[i];
                if (LineMath.GetPointXJ(v1, b, c1, out cr) < c)
                {
                    if (cr.is重叠(a, c) || cr.is重叠(b, c))
                    { }
                    else
                    {
                        output.Add(cr);
                    }
                }
                i++;
            }
            if (output.Count >= 2)
            {
                CoreSYS.LinqExp.SortSky(output, (aa, bb) => GeometryMath.Distance(v1, aa) > GeometryMath.Distance(v1, bb));
            }
            return output;
        }

        /// <summary>
        /// Tests the segment against each consecutive pair of refLine. A null from GetLineIntersect
        /// means no crossing, and crossings near a or b are skipped.
        /// </summary>
        static List<Point3d2> GetIntersectPoints(Point3d2 a, Point3d2 b, List<Point3d2> refLine, double c)
        {
            var v1 = a;
            List<Point3d2> output = new List<Point3d2>();
            int i = 1;
            while (i < refLine.Count)
            {
                var c1 = refLine[i - 1];
                var c2 = refLine[i];
                var c3 = LineMath1.GetLineIntersect(v1, b, c1, c2);
                if (c3 != null)
                {
                    if (c3.is重叠(a, c) || c3.is重叠(b, c))
                    { }
                    else
                    {
                        output.Add(c3);
                    }
                }
                i++;
            }
            if (output.Count >= 2)
            {
                CoreSYS.LinqExp.SortSky(output, (aa, bb) => GeometryMath.Distance(v1, aa) > GeometryMath.Distance(v1, bb));
            }
            return output;
        }
        public static List<Point3d2> 相切加点(List<Point3d2> v3d, List<ObjDat> box, double rc, out List<Point3d2> addPoints)
        {
            return 相切加点(v3d, box.Select(t => t.Version.ps).ToList(), rc, out addPoints);
        }
        /// <summary>
        /// Same structure as 相交加点, but it inserts the projected touching points from
        /// GetTouchingPoints.
        /// </summary>
        public static List<Point3d2> 相切加点(List<Point3d2> v3d, List<List<Point3d2>> box, double rc, out List<Point3d2> addPoints)
        {
            List<Point3d2> vsOut = new List<Point3d2>();
            if (v3d.Count >= 1)
            {
                vsOut.Add(v3d[0]);
            }
            addPoints = new List<Point3d2>();
            for (int i = 1; i < v3d.Count; i++)
            {
                Point3d2 v1 = v3d[i - 1];
                var v2 = v3d[i];
                var fullvs = new List<Point3d2>();
                foreach (var l in box)
                {
                    var popos = GetTouchingPoints(v1, v2, l, rc);
                    addPoints.AddRange(popos);
                    fullvs.AddRange(popos);
                }
                CoreSYS.LinqExp.SortSky(fullvs, (a, b) => GeometryMath.Distance(v1, a) > GeometryMath.Distance(v1, b));
                vsOut.AddRange(fullvs);
                vsOut.Add(v2);
            }
            return vsOut;
        }
        /// <summary>
        /// Fixed tolerance 0.000001 with no length check; an empty list makes the index throw.
        /// </summary>
        public static bool isClose(List<Point3d2> codePS)
        {
            if (GeometryMath.Distance(codePS[0], codePS[codePS.Count - 1]) < 0.000001)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Attaches a segment to the first chain whose start or end lies within 0.0001 of either
        /// end of the segment, extending that side, and returns true; otherwise it starts a new
        /// chain. Chains are never joined, so order matters: AB, CD, BC gives [A,B,C] and [C,D].
        /// </summary>
        static bool AppendToChain(List<List<Point3d2>> chains, V3dLine a)
        {
            foreach (var b in chains)
            {
                if (GeometryMath.Distance(b[0], a.p1) < 0.0001)
                {
                    b.Insert(0, a.p2);
                    return true;
                }
                if (GeometryMath.Distance(b[0], a.p2) < 0.0001)
                {
                    b.Insert(0, a.p1);
                    return true;
                }
                if (GeometryMath.Distance(b[b.Count - 1], a.p1) < 0.0001)
                {
                    b.Add(a.p2);
                    return true;
                }
                if (GeometryMath.Distance(b[b.Count - 1], a.p2) < 0.0001)
                {
                    b.Add(a.p1);
                    return true;
                }
            }
            chains.Add(new List<Point3d2>() { a.p1, a.p2 });
            return false;
        }

        /// <summary>
        /// 构造单边分析区域
        /// </summary>
        /// <returns></returns>
        /// <summary>构面时是否把每条参与构面的边记入错误树 a（调试用）</summary>
        static bool AddEdgeError = false;

        /// <summary>
        /// First stage: each segment of an object is dropped when it is collinear with a segment
        /// stored in the tag of an object related by ①所有面层切. That tag holds the segments the
        /// related object kept when it was processed earlier in this loop, so a shared edge
        /// survives on one side only. Second stage: IsNewLine removes repeats across all objects,
        /// and each new segment is added to the Polygonizer as a LineString.
        /// </summary>
        static Polygonizer BuildPolygonizer(List<ObjDat> objs, NodeItem a)
        {
            GeometryFactory geometryFactory = new NetTopologySuite.Geometries.GeometryFactory();
            Polygonizer p = new Polygonizer();
            {
                foreach (var a0 in objs)
                {
                    CadUtil.DoEvents();
                    //输出的点，需要检测重合的点不要
                    List<V3dLine> lineTemp = new List<V3dLine>();
                    for (int i = 1; i < a0.Version.ps.Count; i++)
                    {
                        V3dLine b = new V3dLine(a0.Version.ps[i - 1], a0.Version.ps[i]);
                        bool isSave = true;
                        foreach (var body in a0.body.GetObjRef("①所有面层切").objs)
                        {
                            if (body.tag != null)
                            {
                                List<V3dLine> bj = body.tag as List<V3dLine>;
                                foreach (var ddd in bj)
                                {
                                    if (ddd.是否共线(b))
                                    {
                                        //与对象共用线
                                        isSave = false;
                                        break;
                                    }
                                }
                            }
                            if (!isSave)
                            {
                                break;
                            }
                        }
                        if (isSave)
                        {
                            lineTemp.Add(b);
                        }
                    }
                    a0.tag = lineTemp;
                }
            }
            //第二层，需要去重
            List<V3dLine> Vs = new List<V3dLine>();
            {
                foreach (var a0 in objs)
                {
                    CadUtil.DoEvents();
                    List<V3dLine> c = (List<V3dLine>)a0.tag;
                    foreach (var b in c)
                    {
                        if (IsNewLine(Vs, b))
                        {
                            Vs.Add(b);
                            LineString lineStringN = geometryFactory.CreateLineString(CoorOp.V3dToCoor(b.ps).ToArray());
                            p.Add(lineStringN);
                            if (a != null && AddEdgeError)
                            {
                                new NodeItem(b.ps, a, "", false, true);
                            }
                        }
                    }
                }
            }
            return p;
        }
        /// <summary>
        /// Rejects segments shorter than 0.000001 and any segment collinear with one already
        /// accepted.
        /// </summary>
        static bool IsNewLine(List<V3dLine> lines, V3dLine a)
        {
            if (a.Dis < 0.000001)
            {
                return false;
            }
            foreach (var b in lines)
            {
                if (b.是否共线(a))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Variant pipeline. It removes overlap points, relates objects by bounding box under
        /// ①所有面层切, and adds touching vertices with 共线相切加点, then polygonizes and filters as
        /// TopToPol_ does. It writes no polygons and deletes no sources, and returns the kept
        /// candidates. With isDel true and delAll false, each source's unused edges are written as
        /// open polylines, and creation errors inside the callback are swallowed.
        /// </summary>
        public static List<ObjDat> TopToPol2(List<ObjDat> objs, bool isDel, double 构面最小面积, string 构面输出图层, bool delAll = false)
        {
            foreach (var o in objs)
            {
                CadUtil.DoEvents();
                o.Version.删除重叠点();
            }
            foreach (var o in objs)
            {
                CadUtil.DoEvents();
                o.Version.寻找包围盒(objs, "①所有面层切");
            }
            foreach (var o in objs)
            {
                CadUtil.DoEvents();
                o.Version.ps = o.Version.共线相切加点(o.body.GetObjRef("①所有面层切").objs);
            }
            //构面
            ICollection<Geometry> lines = BuildPolygonizer(objs, null).GetPolygons();
            List<ObjDat> bigp = new List<ObjDat>();
            foreach (var eee in lines)
            {
                CadUtil.DoEvents();
                if (eee.Area > 构面最小面积)
                {
                    List<Point3d2> vvv;
                    vvv = CoorOp.CoorToV3d(eee.Coordinates).ToList();
                    if (GeometryMath.Distance(vvv[0], vvv[vvv.Count - 1]) < 0.00001)
                    {
                        if (ObjVer.计算多边形自相交(vvv, 0.001).Count == 0)
                        {
                            bigp.Add(new ObjDat(vvv));
                        }
                    }
                }
            }
            {
                foreach (var o in objs)
                {
                    CadUtil.DoEvents();
                    o.tagBool = false;
                    if (o.Version.isClosed)
                    {
                        bigp.Add(o);
                    }
                }
            }
            foreach (var o in bigp)
            {
                CadUtil.DoEvents();
                //自相交
                if (!o.tagBool)
                {
                    foreach (var p in bigp)
                    {
                        if (o != p)
                        {
                            bool isJb = p.tagBool == false && o.Version.sfcd是否完全重叠(p.Version.ps);
                            if (isJb)
                            {
                                p.tagBool = true;
                            }
                        }
                    }
                }
                if (ObjVer.是否自相交(o.Version.ps))
                {
                    o.tagBool = true;
                }
            }
            bigp = bigp.Where(t => t.tagBool == false).ToList();
            foreach (var o in bigp)
            {
                CadUtil.DoEvents();
                if (!o.tagBool)
                {
                    foreach (var p in bigp)
                    {
                        if (o != p)
                        {
                            if (p.tagBool == false && o.Version.包围盒是否重叠(p.Version, 0.0001))
                            {
                                double acount = InterDat.GetAreaCout(o.Version.qjj交集检查(p.Version));
                                if (acount > 0.00000001)
                                {
                                    double aaa, bbb;
                                    aaa = o.Version.Geometry.Area;
                                    bbb = p.Version.Geometry.Area;
                                    if (Math.Abs(acount - o.Version.Geometry.Area) < 0.01 && bbb > aaa)
                                    {
                                        p.tagBool = true;
                                    }
                                    else
                                    if (Math.Abs(acount - p.Version.Geometry.Area) < 0.01 && aaa > bbb)
                                    {
                                        o.tagBool = true;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            bigp = bigp.Where(t => t.tagBool == false).ToList();
            bigp = bigp.Where(t => t.tagBool == false).ToList();
            bigp = bigp.Where(t => t.tagBool == false).ToList();
            if (isDel)
            {
                //删除面
                foreach (var d in objs)
                {
                    CadUtil.DoEvents();
                    if (!delAll)
                    {
                        List<V3dLine> jzx0 = d.Version.ReadJZX(false);
                        foreach (var td in bigp)
                        {
                            if (td.Version.包围盒是否重叠(d.Version, 0.0001))
                            {
                                td.Version.ReadJZX();
                                jzx0 = td.Version.ExcludeCollinear(jzx0);
                            }
                        }
                        d.Version.LineSegments = jzx0;
                        List<List<Point3d2>> @in = new List<List<Point3d2>>();
                        for (int i = 0; i < d.Version.LineSegments.Count; i++)
                        {
                            AppendToChain(@in, d.Version.LineSegments[i]);
                        }
                        foreach (var w in @in)
                        {
                            ObjDat.CreatePolyline_(zz =>
                            {
                                try
                                {
                                    zz.Layer = d.en.Layer;
                                    zz.Color = d.en.Color;
                                    ObjVer.SetPolyline(zz, w, false);
                                }
                                catch (Exception)
                                {
                                }
                            });
                        }
                    }
                }
            }
            return bigp;
        }
        /// <summary>
        /// Disposes the designer component container, then the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. Names and captions come from Resources2.StringTable by ID, the logo and
        /// the laySelsView lists come from the resource manager, and buttonOk.Click is wired to
        /// saveButton.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new CoreUI.Properties.BlankResourceManager(typeof(AutoPolForm).FullName, typeof(AutoPolForm).Assembly);
            this.titlePanelLayers = new CoreUI.SkyTitlePanel();
            this.laySelsView = new SuperExcel.LaySelsViewTitle();
            this.titlePanelOptions = new CoreUI.SkyTitlePanel();
            this.textBoxMinArea = new System.Windows.Forms.TextBox();
            this.labelMinArea = new System.Windows.Forms.Label();
            this.checkBoxDelete = new System.Windows.Forms.CheckBox();
            this.comboOutputLayer = new System.Windows.Forms.ComboBox();
            this.labelOutputLayer = new System.Windows.Forms.Label();
            this.buttonOk = new System.Windows.Forms.Button();
            this.pictureBoxLogo = new System.Windows.Forms.PictureBox();
            this.panelHeader = new CoreUI.SkyPanel();
            this.richTextBoxInfo = new System.Windows.Forms.RichTextBox();
            this.titlePanelLayers.SuspendLayout();
            this.titlePanelOptions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLogo)).BeginInit();
            this.panelHeader.SuspendLayout();
            this.SuspendLayout();
            // 
            // titlePanelLayers
            // 
            this.titlePanelLayers.aliType = CoreUI.AliType.Center;
            this.titlePanelLayers.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.titlePanelLayers.Controls.Add(this.laySelsView);
            this.titlePanelLayers.direction = CoreUI.Direction.Top;
            this.titlePanelLayers.Location = new System.Drawing.Point(12, 199);
            this.titlePanelLayers.Name = Resources2.StringTable.GetString2(5264);
            this.titlePanelLayers.Size = new System.Drawing.Size(552, 102);
            this.titlePanelLayers.TabIndex = 0;
            this.titlePanelLayers.TitleHeight = 25;
            this.titlePanelLayers.TitleText = Resources2.StringTable.GetString2(9500);
            this.titlePanelLayers.内容填充颜色 = System.Drawing.Color.FromArgb(250, 250, 250);
            this.titlePanelLayers.字体颜色 = System.Drawing.Color.FromArgb(0, 0, 0);
            this.titlePanelLayers.标题填充颜色 = System.Drawing.Color.FromArgb(230, 230, 230);
            this.titlePanelLayers.边框颜色 = System.Drawing.Color.FromArgb(180, 180, 180);
            // 
            // laySelsView
            // 
            this.laySelsView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.laySelsView.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
            this.laySelsView.Location = new System.Drawing.Point(3, 28);
            this.laySelsView.Name = Resources2.StringTable.GetString2(5962);
            this.laySelsView.names = resources.GetObject(Resources2.StringTable.GetString2(5990)) as System.Collections.Generic.List<object> ?? new System.Collections.Generic.List<object>();
            this.laySelsView.namesText = resources.GetObject(Resources2.StringTable.GetString2(6030)) as System.Collections.Generic.List<string> ?? new System.Collections.Generic.List<string>();
            this.laySelsView.Size = new System.Drawing.Size(546, 70);
            this.laySelsView.TabIndex = 0;
            this.laySelsView.Xnum = 5;
            // 
            // titlePanelOptions
            // 
            this.titlePanelOptions.aliType = CoreUI.AliType.Center;
            this.titlePanelOptions.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.titlePanelOptions.Controls.Add(this.textBoxMinArea);
            this.titlePanelOptions.Controls.Add(this.labelMinArea);
            this.titlePanelOptions.Controls.Add(this.checkBoxDelete);
            this.titlePanelOptions.Controls.Add(this.comboOutputLayer);
            this.titlePanelOptions.Controls.Add(this.labelOutputLayer);
            this.titlePanelOptions.direction = CoreUI.Direction.Top;
            this.titlePanelOptions.Location = new System.Drawing.Point(12, 316);
            this.titlePanelOptions.Name = Resources2.StringTable.GetString2(8672);
            this.titlePanelOptions.Size = new System.Drawing.Size(552, 129);
            this.titlePanelOptions.TabIndex = 1;
            this.titlePanelOptions.TitleHeight = 25;
            this.titlePanelOptions.TitleText = Resources2.StringTable.GetString2(9526);
            this.titlePanelOptions.内容填充颜色 = System.Drawing.Color.FromArgb(250, 250, 250);
            this.titlePanelOptions.字体颜色 = System.Drawing.Color.FromArgb(0, 0, 0);
            this.titlePanelOptions.标题填充颜色 = System.Drawing.Color.FromArgb(230, 230, 230);
            this.titlePanelOptions.边框颜色 = System.Drawing.Color.FromArgb(180, 180, 180);
            // 
            // textBoxMinArea
            // 
            this.textBoxMinArea.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
            this.textBoxMinArea.Location = new System.Drawing.Point(240, 96);
            this.textBoxMinArea.Name = Resources2.StringTable.GetString2(3604);
            this.textBoxMinArea.Size = new System.Drawing.Size(50, 21);
            this.textBoxMinArea.TabIndex = 7;
            this.textBoxMinArea.Text = Resources2.StringTable.GetString2(9554);
            // 
            // labelMinArea
            // 
            this.labelMinArea.AutoSize = true;
            this.labelMinArea.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
            this.labelMinArea.Location = new System.Drawing.Point(86, 99);
            this.labelMinArea.Name = Resources2.StringTable.GetString2(3526);
            this.labelMinArea.Size = new System.Drawing.Size(323, 12);
            this.labelMinArea.TabIndex = 6;
            this.labelMinArea.Text = Resources2.StringTable.GetString2(9560);
            // 
            // checkBoxDelete
            // 
            this.checkBoxDelete.AutoSize = true;
            this.checkBoxDelete.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
            this.checkBoxDelete.Location = new System.Drawing.Point(86, 72);
            this.checkBoxDelete.Name = Resources2.StringTable.GetString2(5400);
            this.checkBoxDelete.Size = new System.Drawing.Size(240, 16);
            this.checkBoxDelete.TabIndex = 5;
            this.checkBoxDelete.Text = Resources2.StringTable.GetString2(9628);
            this.checkBoxDelete.UseVisualStyleBackColor = false;
            // 
            // comboOutputLayer
            // 
            this.comboOutputLayer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.comboOutputLayer.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
            this.comboOutputLayer.FormattingEnabled = true;
            this.comboOutputLayer.Location = new System.Drawing.Point(86, 39);
            this.comboOutputLayer.Name = Resources2.StringTable.GetString2(8842);
            this.comboOutputLayer.Size = new System.Drawing.Size(453, 20);
            this.comboOutputLayer.TabIndex = 1;
            // 
            // labelOutputLayer
            // 
            this.labelOutputLayer.AutoSize = true;
            this.labelOutputLayer.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
            this.labelOutputLayer.Location = new System.Drawing.Point(15, 42);
            this.labelOutputLayer.Name = Resources2.StringTable.GetString2(3962);
            this.labelOutputLayer.Size = new System.Drawing.Size(65, 12);
            this.labelOutputLayer.TabIndex = 0;
            this.labelOutputLayer.Text = Resources2.StringTable.GetString2(9668);
            // 
            // buttonOk
            // 
            this.buttonOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOk.Location = new System.Drawing.Point(475, 460);
            this.buttonOk.Name = Resources2.StringTable.GetString2(3574);
            this.buttonOk.Size = new System.Drawing.Size(89, 43);
            this.buttonOk.TabIndex = 2;
            this.buttonOk.Text = Resources2.StringTable.GetString2(9682);
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.Click += new System.EventHandler(this.saveButton);
            // 
            // pictureBoxLogo
            // 
            this.pictureBoxLogo.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.pictureBoxLogo.Image = ((System.Drawing.Image)(resources.GetObject(Resources2.StringTable.GetString2(9694))));
            this.pictureBoxLogo.Location = new System.Drawing.Point(101, 12);
            this.pictureBoxLogo.Name = Resources2.StringTable.GetString2(9732);
            this.pictureBoxLogo.Size = new System.Drawing.Size(347, 112);
            this.pictureBoxLogo.TabIndex = 3;
            this.pictureBoxLogo.TabStop = false;
            // 
            // panelHeader
            // 
            this.panelHeader.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelHeader.BackColor = System.Drawing.Color.Black;
            this.panelHeader.ColorBK = System.Drawing.Color.FromArgb(180, 180, 180);
            this.panelHeader.Controls.Add(this.richTextBoxInfo);
            this.panelHeader.Controls.Add(this.pictureBoxLogo);
            this.panelHeader.Location = new System.Drawing.Point(12, 12);
            this.panelHeader.Name = Resources2.StringTable.GetString2(5356);
            this.panelHeader.Size = new System.Drawing.Size(552, 181);
            this.panelHeader.TabIndex = 4;
            // 
            // richTextBoxInfo
            // 
            this.richTextBoxInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.richTextBoxInfo.BackColor = System.Drawing.Color.Black;
            this.richTextBoxInfo.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.richTextBoxInfo.ForeColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.richTextBoxInfo.Location = new System.Drawing.Point(13, 138);
            this.richTextBoxInfo.Name = Resources2.StringTable.GetString2(3726);
            this.richTextBoxInfo.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            this.richTextBoxInfo.Size = new System.Drawing.Size(532, 36);
            this.richTextBoxInfo.TabIndex = 28;
            this.richTextBoxInfo.Text = Resources2.StringTable.GetString2(9758);
            // 
            // AutoPolForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(576, 512);
            this.Controls.Add(this.panelHeader);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.titlePanelOptions);
            this.Controls.Add(this.titlePanelLayers);
            this.Name = Resources2.StringTable.GetString2(9866);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = Resources2.StringTable.GetString2(9892);
            this.titlePanelLayers.ResumeLayout(false);
            this.titlePanelOptions.ResumeLayout(false);
            this.titlePanelOptions.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLogo)).EndInit();
            this.panelHeader.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
