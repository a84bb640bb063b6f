/*
 * Reads features from an OGR layer, wrapped in SHP.Lay, into VerObj instances, and writes field
 * values and deletions back to that layer. ForObj walks the features in sequence and passes each
 * to a callback that can stop the walk. GetObj fetches one feature by index. GetObjs reads every
 * feature, splitting multipart polygons and rebuilding parts that lie inside the first part into
 * one polygon with holes through AddPolygon and AddLineRing. All instance methods work through the
 * layer handle, its read cursor and the feature count held by lay.
 */
using OSGeo.OGR;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using SuperExcel.GisBase;

namespace SuperExcel.GisVer
{
    /// <summary>
    /// 图层矢量对象操作
    /// </summary>
    public partial class VerOp
    {
        /// <summary>
        /// 图层
        /// </summary>
        public SHP.Lay lay;
        /// <summary>
        /// 自定义字段操作
        /// </summary>
        public SHP.ZDOp zdOp;
        /// <param name="lay">图层</param>
        /// <param name="zdOp">自定义字段操作</param>
        public VerOp(SHP.Lay lay, SHP.ZDOp zdOp)
        {
            this.lay = lay;
            // SetZD takes its field count from lay.zdOp, not from this field.
            this.zdOp = zdOp;
        }
        /// <summary>
        /// 根据图层循环对象
        /// </summary>
        /// <param name="fun"></param>
        public int ForObj(DelForLayer fun)
        {
            Feature fe = null;
            int Cout = this.lay.Cout;
            int index = 0;
            int Err = 0;
            // Rewinds the layer's read cursor, so the walk starts at the first feature whatever
            // earlier GetNextFeature calls left behind.
            this.lay.lay.SetNextByIndex(0);
            try
            {
                while ((fe = (Feature)this.lay.lay.GetNextFeature()) != null)
                {
                    VerObj obj = new VerObj(fe, this.lay);
                    // bfb is computed from the current position and lay.Cout, and is passed to the
                    // callback together with index.
                    int bfb = NorvaFen.Dop.GetBFB(index, Cout);
                    // A true return from the callback ends the loop early; index counts only the
                    // features handed to the callback.
                    if (fun(obj, bfb, index))
                    {
                        break;
                    }
                    index++;
                }
            }
            catch (Exception)
            {
                // An exception ends the whole walk, not just one feature, so Err is at most 1. A
                // result of 0 means the loop finished or the callback stopped it.
                Err++;
            }
            return Err;
        }

        /// <summary>
        /// 根据index获取对象信息
        /// </summary>
        /// <param name="index"></param>
        public VerObj GetObj(int index = 0)
        {
            // Negative indexes are not rejected here; an index at or past Cout gives null without
            // touching the layer.
            if (index >= this.lay.Cout)
            {
                return null;
            }
            try
            {
                Feature fe = (Feature)this.lay.lay.GetFeature(index);
                // The same call is retried once. If it still yields null, GetGeometryRef below
                // throws and the catch returns null.
                if (fe == null)
                {
                    fe = this.lay.lay.GetFeature(index);
                }
                List<Geometry> gs = new List<Geometry>();
                Geometry geometry = fe.GetGeometryRef();
                if (geometry != null)
                {
                    // For a multipolygon, each part is tried in turn and the first one ReadAll
                    // accepts is returned. A feature with parts A and B yields A unless A fails to
                    // read.
                    if (geometry.GetGeometryType() == wkbGeometryType.wkbMultiPolygon)
                    {
                        for (int i = 0, count = geometry.GetGeometryCount(); i < count; i++)
                        {
                            gs.Add((Geometry)geometry.GetGeometryRef(i));
                        }
                    }
                    else
                    {
                        gs.Add(geometry);
                    }
                    foreach (Geometry g in gs)
                    {
                        VerObj obj = new VerObj(fe, this.lay);
                        if (obj.ReadAll(g))
                        {
                            return obj;
                        }
                    }
                }
                else
                {
                    // A feature with no geometry still yields an object, filled only by ReadZD,
                    // with no geometry read.
                    VerObj obj = new VerObj(fe, this.lay);
                    obj.ReadZD();
                    return obj;
                }
            }
            catch (Exception)
            {
                return null;
            }
            // Reached when every part failed ReadAll.
            return null;
        }
        /// <summary>
        /// 读取图层中的所有对象
        /// </summary>
        /// <param name="error">读取失败的图形个数</param>
        /// <param name="funJD">进度消息</param>
        public VerObj[] GetObjs(out int error, OutMsg funJD)
        {
            List<VerObj> objs = new List<VerObj>();
            error = 0;
            int err = 0;
            int index = 0;
            Feature fe = null;
            for (int i = 0; i < lay.Cout; i++)
            {
                // index runs one ahead of i, so progress is reported after 100, 200, … features;
                // for example, the first message comes when i is 99.
                index++;
                if (index % 100 == 0 && funJD != null)
                {
                    funJD(string.Format("已经读取{0}在{1}", index, lay.Cout));
                }
                try
                {
                    fe = (Feature)this.lay.lay.GetFeature(i);
                    if (fe == null)
                    {
                        fe = this.lay.lay.GetFeature(i);
                    }
                    List<Geometry> gs = new List<Geometry>();
                    Geometry ge = fe.GetGeometryRef();

                    // A null geometry throws here, and the feature is counted in err.
                    SHP.GisType type = (SHP.GisType)ge.GetGeometryType();
                    // When the layer itself is typed as a polygon set, every part becomes its own
                    // object, with no hole reconstruction.
                    if (lay.Type == SHP.GisType.面集 || lay.Type == SHP.GisType.面集25D)
                    {
                        for (int j = 0, Count = ge.GetGeometryCount(); j < Count; j++)
                        {
                            gs.Add((Geometry)ge.GetGeometryRef(j));
                        }
                    }
                    else if (type == SHP.GisType.面集 || type == SHP.GisType.面集25D)
                    {
                        // Otherwise, a feature whose own geometry is a multipolygon has its parts
                        // collected; a single part is used as is.
                        List<Geometry> ggs = new List<Geometry>();
                        for (int j = 0, Count = ge.GetGeometryCount(); j < Count; j++)
                        {
                            ggs.Add(ge.GetGeometryRef(j));
                        }
                        if (ggs.Count == 1)
                        {
                            gs.Add(ggs[0]);
                        }
                        else
                        {
                            List<List<V3d>> huis = new List<List<V3d>>();//所有的汇流点
                            foreach (Geometry g in ggs)
                            {
                                // The first part is always read as the shell. A later part inside
                                // it is treated as a hole; any other part is kept as a separate
                                // object.
                                if (!ReferenceEquals(g, ggs[0]) && !g.Within(ggs[0]))
                                {
                                    gs.Add(g);
                                    continue;
                                }
                                VerObj obj = new VerObj(fe, lay);
                                if (obj.ReadAll(g))
                                {
                                    huis.Add(obj.Ge.vs.Line);
                                    continue;
                                }
                            }
                            List<List<V3d>> huiss = new List<List<V3d>>();
                            // Starting at 1 skips the shell ring, leaving only the hole rings.
                            for (int j = 1; j < huis.Count; j++)
                            {
                                huiss.Add(huis[j]);
                            }
                            // The first ring read back becomes the outer shell and every later
                            // ring inside the first part a hole, while parts outside it are read
                            // on their own, so ring order here decides which part encloses the
                            // others; if no part reads, huis[0] throws and the catch counts the
                            // feature in err.
                            Geometry aa = AddPolygon(huis[0].ToArray(), huiss);
                            gs.Add(aa);
                        }
                    }
                    else
                    {
                        gs.Add(ge);
                    }
                    // Each part that reads successfully adds one object, so one feature can
                    // contribute several. Each failed read raises the out error count, while
                    // exceptions go to err.
                    foreach (Geometry g in gs)
                    {
                        VerObj obj = new VerObj(fe, this.lay);
                        if (obj.ReadAll(g))
                        {
                            objs.Add(obj);
                        }
                        else
                        {
                            error++;
                        }
                    }
                }
                catch (Exception)
                {
                    err++;
                }
            }
            // Exceptions are reported to the user in a message box rather than returned; the error
            // count covers only ReadAll failures.
            if (err != 0)
            {
                MessageBox.Show(string.Format("发现{0}个出错图形", err));
            }
            return objs.ToArray();
        }
        /// <summary>
        /// 创建多面
        /// </summary>
        /// <param name="sheel">外环</param>
        /// <param name="hor">内环</param>
        public static Geometry AddPolygon(V3d[] sheel, List<List<V3d>> hor)
        {
            if (sheel == null)
            {
                return null;
            }
            // A ring needs at least three points, so fewer returns null before any geometry is
            // built.
            if (sheel.Length <= 2)
            {
                return null;
            }
            Geometry group = new Geometry(wkbGeometryType.wkbPolygon);
            try
            {
                Geometry g = AddLineRing(sheel);
                // AddGeometryDirectly hands the ring over to the polygon, so the shell comes first
                // and each hole follows in list order. Any exception while adding rings, for
                // instance from a null hor, makes the method return null.
                group.AddGeometryDirectly(g);
                foreach (List<V3d> item in hor)
                {
                    Geometry gg = AddLineRing(item.ToArray());
                    group.AddGeometryDirectly(gg);
                }
            }
            catch (Exception)
            {
                return null;
            }
            return group;
        }
        /// <summary>
        /// 创建线环
        /// </summary>
        /// <param name="vs"></param>
        public static Geometry AddLineRing(V3d[] vs)
        {
            if (vs == null)
            {
                return null;
            }
            if (vs.Length <= 2)
            {
                return null;
            }
            Geometry g;
            // Points are added as given in 2D, dropping z. The ring is closed only if the last
            // point repeats the first, since none is appended here.
            g = new Geometry(wkbGeometryType.wkbLinearRing);
            for (int i = 0; i < vs.Length; i++)
            {
                g.AddPoint_2D(vs[i].x, vs[i].y);
            }
            return g;
        }
        /// <summary>
        /// 设置自定义字段
        /// </summary>
        /// <param name="ft"></param>
        /// <param name="Value"></param>
        public int SetZD(Feature ft, string[] Value)
        {
            int ok = 0;
            // Fields are set by position, so Value[j] goes to field j. With 5 fields and 3 values,
            // fields 0 to 2 are set and 3 is returned; values beyond the field count are ignored.
            for (int j = 0; j < this.lay.zdOp.ZDpros.Count; j++)
            {
                if (j >= Value.Length)
                {
                    continue;
                }
                ft.SetField(j, Value[j]);
                ok++;
            }
            return ok;
        }
        /// <summary>
        /// 设置自定义字段
        /// </summary>
        /// <param name="hx"></param>
        /// <param name="ft"></param>
        /// <param name="Value"></param>
        public int SetZD(bool hx, Feature ft, string[] Value)
        {
            int ok = 0;
            // Gives the same result as the other overload, but the loop stops at the shorter of
            // Value and the field list instead of skipping the missing entries.
            for (int j = 0; j < Value.Length && j < this.lay.zdOp.ZDpros.Count; j++)
            {
                ft.SetField(j, Value[j]);
                ok++;
            }
            return ok;
        }
        /// <summary>
        /// 删除矢量对象
        /// </summary>
        /// <param name="obj"></param>
        public void DelVerObj(VerObj obj)
        {
            // Deletes by the FID of the feature held in obj, so obj is expected to come from this
            // same layer.
            this.lay.lay.DeleteFeature(obj.fe.GetFID());
        }
        /// <summary>
        /// 更新矢量对象
        /// </summary>
        /// <param name="obj"></param>
        public void UpVerObj(VerObj obj)
        {
        }
    }
}
