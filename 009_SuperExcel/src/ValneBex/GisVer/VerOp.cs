/*
 * Wraps an OGR layer held by a Lay and turns its features into VerObj objects, either streamed in
 * order with a callback or fetched by feature index. ForObj rewinds the layer and walks it with
 * GetNextFeature, while GetObj and GetObjs fetch by index and split multipolygons into parts
 * before each VerObj reads a geometry. AddPolygon and AddLineRing build OGR polygons from V3d
 * point lists, and GetObjs uses them to merge the parts of a multipolygon into one polygon with
 * holes. SetZD writes string values into a feature's fields by position, and DelVerObj removes a
 * feature by its FID.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using OSGeo.OGR;
using SuperExcel.SHP;
using ValneBex.GisBase;

namespace ValneBex.GisVer
{
    /// <summary>
    /// 图层矢量
    /// </summary>
    public partial class VerOp
    {
        /// <summary>
        /// Holds the OGR layer (lay.lay), its feature count (lay.Cout, used as the progress total
        /// and index bound) and the field list that SetZD checks.
        /// </summary>
        public Lay lay;
        /// <summary>
        /// Stored from the constructor; the field-count checks in SetZD read lay.zdOp instead of
        /// this field.
        /// </summary>
        public ZDOp zdOp;

        public VerOp(Lay lay, ZDOp zdOp)
        {
            this.zdOp = zdOp;
            this.lay = lay;
        }

        /// <summary>
        /// 指定对象读入属性
        /// </summary>
        public int ForObj(DelForLayer fun)
        {
            int gks;
            int bfb = 0;
            long c = 0;
            int error = 0;
            Layer al = lay.lay;
            gks = lay.Cout;
            // Rewinds sequential reading so the walk always starts at the first feature, whatever
            // an earlier read left behind.
            al.SetNextByIndex(0);
            // The loop ends when GetNextFeature returns null or when the callback returns false.
            while (true)
            {
                try
                {
                    Feature f = (Feature)al.GetNextFeature();
                    if (f == null)
                        break;
                    VerObj p = new VerObj(f, lay);
                    // Every feature is passed on with the progress value at its position.
                    int nd = NorvaFen.Dop.GetBFB((int)c, gks);
                    // A false return stops the walk at once, skipping the counter increment and
                    // the periodic call below.
                    if (!fun(p, nd, (int)c))
                        break;
                    // The last progress value is kept for the periodic call, which has no feature
                    // of its own.
                    bfb = nd;
                }
                catch (Exception)
                {
                    // A feature that throws is counted and skipped; c still advances, so later
                    // indexes keep their positions.
                    error++;
                }
                c++;
                // Every 100 features the callback also gets a null object, e.g. after index 99 c
                // becomes 100 and fun(null, bfb, 99) is called, giving it another chance to
                // cancel.
                if (c % 100 == 0)
                    if (!fun(null, bfb, (int)c - 1))
                        break;
            }
            // Returns the number of features that threw, not the number read.
            return error;
        }

        /// <summary>
        /// 获取对象
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public VerObj GetObj(int index = 0)
        {
            // Indexes at or past lay.Cout return null without touching the layer.
            if (index >= lay.Cout)
                return null;
            Feature f = null;
            try
            {
                f = lay.lay.GetFeature(index);
                // A null first fetch is tried once more; if it is still null, GetGeometryRef
                // throws and the catch returns null.
                if (f == null)
                    f = lay.lay.GetFeature(index);
                List<OSGeo.OGR.Geometry> lgs = new List<OSGeo.OGR.Geometry>();
                OSGeo.OGR.Geometry geo = f.GetGeometryRef();
                if (geo != null)
                {
                    GisType type = geo.GetGeometryType();
                    // Only GisType.面集 is split here; any other type is read as one geometry.
                    if (type == GisType.面集)
                    {
                        int c = geo.GetGeometryCount();
                        for (int i = 0; i < c; i++)
                            lgs.Add(geo.GetGeometryRef(i));
                    }
                    else
                        lgs.Add(geo);

                    // Returns the first part that ReadAll accepts, so a multipolygon yields one
                    // object; if no part is accepted the method returns null.
                    foreach (OSGeo.OGR.Geometry g in lgs)
                    {
                        VerObj p = new VerObj(f, lay);
                        if (p.ReadAll(g))
                            return p;
                    }
                }
                else
                {
                    // A feature without geometry still yields an object, filled with attributes
                    // only through ReadZD.
                    VerObj p = new VerObj(f, lay);
                    p.ReadZD();
                    return p;
                }

                return null;
            }
            catch (Exception)
            {
                return null;
            }
        }
        /// <summary>
        /// 获取多个对象
        /// </summary>
        public VerObj[] GetObjs(out int error, OutMsg funJD)
        {
            // error counts parts that ReadAll rejected, while c counts features that threw; the
            // two are reported separately.
            error = 0;
            VerObj[] Os;
            List<VerObj> os = new List<VerObj>();
            int c = 0, gks;
            gks = lay.Cout;     //获取对象个数
            for (int i = 0; i < gks; i++)
            {
                // Progress is reported every 100 features, e.g. at i = 99 the message shows [100].
                if ((i + 1) % 100 == 0 && funJD != null)
                    funJD(String.Format("正在读取[{0}]，共[{1}]个图形", i + 1, lay.Cout));
                try
                {
                    Feature f = null;
                    f = lay.lay.GetFeature(i);
                    if (f == null)
                        f = lay.lay.GetFeature(i);
                    List<OSGeo.OGR.Geometry> lgs = new List<OSGeo.OGR.Geometry>();
                    OSGeo.OGR.Geometry geo = f.GetGeometryRef();
                    // Features without geometry are skipped and counted in neither error nor c.
                    if (geo == null)
                        continue;
                    GisType type = geo.GetGeometryType();
                    // When the layer itself is a multipolygon layer, every part becomes a separate
                    // object, with no hole merging.
                    if (lay.Type == GisType.面集 || lay.Type == GisType.面集25D)
                    {
                        int cp = geo.GetGeometryCount();
                        for (int h = 0; h < cp; h++)
                            lgs.Add(geo.GetGeometryRef(h));
                    }
                    else if (type == GisType.面集 || type == GisType.面集25D)
                    {
                        List<OSGeo.OGR.Geometry> ags = new List<OSGeo.OGR.Geometry>();
                        int cp = geo.GetGeometryCount();
                        for (int h = 0; h < cp; h++)
                            ags.Add(geo.GetGeometryRef(h));

                        // A multipolygon with a single part is read as that part.
                        if (ags.Count == 1)
                            lgs.Add(ags[0]);
                        else
                        {
                            // Otherwise the first readable part becomes the outer ring and the
                            // rest inside it become holes, while parts outside it are read on
                            // their own. If no part is readable, homs[0] throws and the feature
                            // is counted as unreadable.
                            List<List<V3d>> homs = new List<List<V3d>>();
                            foreach (OSGeo.OGR.Geometry ag in ags)
                            {
                                // ReferenceEquals matches the list's own first element, so ags[0]
                                // is always read as a candidate outer ring.
                                if (!ReferenceEquals(ag, ags[0]) && !ag.Within(ags[0]))
                                {
                                    lgs.Add(ag);
                                    continue;
                                }
                                VerObj p = new VerObj(f, lay);
                                if (p.ReadAll(ag))
                                    homs.Add(p.Ge.vs.Line);
                            }
                            List<List<V3d>> sell = new List<List<V3d>>();
                            for (int ph = 1; ph < homs.Count;ph++ )
                                sell.Add(homs[ph]);
                            // The rebuilt polygon keeps only x and y of each point.
                            OSGeo.OGR.Geometry gc = AddPolygon(homs[0].ToArray(), sell);
                            lgs.Add(gc);
                        }
                    }
                    else
                        lgs.Add(geo);

                    // Each geometry gets its own VerObj over the same feature f, so one feature
                    // can produce several objects.
                    foreach (OSGeo.OGR.Geometry g in lgs)
                    {
                        VerObj p = new VerObj(f, lay);
                        if (p.ReadAll(g))
                            os.Add(p);
                        else
                            error++;
                    }
                }
                catch (Exception)
                {
                    c++;
                }
            }
            // The count of features that threw is shown in a modal message box after the loop.
            if (c != 0)
                System.Windows.Forms.MessageBox.Show(String.Format("[{0}]个对象无法显示", c));
            Os = os.ToArray();
            return Os;
        }
        /// <summary>
        /// 添加面
        /// </summary>
        /// <param name="sheel"></param>
        /// <param name="hor"></param>
        /// <returns></returns>
        public static OSGeo.OGR.Geometry AddPolygon(V3d[] sheel, List<List<V3d>> hor)
        {
            if (sheel == null)
                return null;
            // Fewer than three points cannot form a ring, so null is returned.
            if (sheel.Length <= 2)
                return null;
            OSGeo.OGR.Geometry ge = new OSGeo.OGR.Geometry(wkbGeometryType.wkbPolygon);
            try
            {
                OSGeo.OGR.Geometry polyg = AddLineRing(sheel);
                // The first ring added is the outer ring; every ring after it is a hole, in list
                // order.
                ge.AddGeometryDirectly(polyg);
                foreach (List<V3d> vsl in hor)
                {
                    OSGeo.OGR.Geometry poly = AddLineRing(vsl.ToArray());
                    ge.AddGeometryDirectly(poly);
                }
            }
            catch (Exception)
            {
                // Any exception while adding rings makes the whole result null rather than a
                // partial polygon.
                return null;
            }
            return ge;
        }
        /// <summary>
        /// 添加线列
        /// </summary>
        /// <param name="vs"></param>
        /// <returns></returns>
        public static OSGeo.OGR.Geometry AddLineRing(V3d[] vs)
        {
            OSGeo.OGR.Geometry ge;
            // Rings of fewer than three points return null.
            if (vs.Length <= 2)
                return null;
            ge = new OSGeo.OGR.Geometry(wkbGeometryType.wkbLinearRing);
            for (int i = 0; i < vs.Length; i++)
                ge.AddPoint_2D(vs[i].x, vs[i].y);
            return ge;
        }

        /// <summary>
        /// 设置增加字段值
        /// </summary>
        /// <param name="ft"></param>
        /// <param name="Value"></param>
        public int SetZD(Feature ft, string[] Value)
        {
            int count = 0;
            // Writes Value[i] into field i by position and stops at the shorter of the two, e.g.
            // five values and three fields write three and return 3.
            for (int i = 0; i < Value.Length && i < lay.zdOp.ZDpros.Count; i++)
            {
                ft.SetField(i, Value[i]);
                count++;
            }
            return count;
        }
        /// <summary>
        /// 设置增加字段值
        /// </summary>
        /// <param name="ft"></param>
        /// <param name="Value"></param>
        public int SetZD(bool hx, Feature ft, string[] Value)
        {
            int count = 0;
            // Loops over all fields and skips indexes past the end of Value, giving the same count
            // as the other overload.
            for (int i = 0; i < lay.zdOp.ZDpros.Count; i++)
            {
                if (i >= Value.Length)
                    continue;
                ft.SetField(i, Value[i]);
                count++;
            }
            return count;
        }

        /// <summary>
        /// 删除对象
        /// </summary>
        /// <param name="obj"></param>
        public void DelVerObj(VerObj obj)
        {
            // Deletion goes by the feature's FID, not by its position in the layer.
            lay.lay.DeleteFeature(obj.fe.GetFID());
        }
        /// <summary>
        /// 修改矢量
        /// </summary>
        /// <param name="obj"></param>
        public void UpVerObj(VerObj obj)
        {

        }

    }
}
