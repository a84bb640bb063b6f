/*
 * Reads features of the OGR layer held by a Lay into VerObj instances and writes VerObj instances
 * back as new features. ForObj walks features in order with GetNextFeature after moving the cursor
 * back to the start. GetObj and GetObjs instead fetch features by index up to lay.Cout and split
 * multipolygons into parts, each checked with VerObj.ReadAll. Writing builds a geometry based on
 * the layer's GisType, copies field values by position through SetZD, then calls CreateFeature.
 * DelVerObj removes a feature by the FID of the feature a VerObj came from.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using OSGeo.OSR;
using OSGeo.OGR;
using OSGeo.GDAL;

using NorvaFen;
using LanveRix;
using ValneBex.GisBase;

namespace ValneBex.GisVer
{
    public class VerOp
    {
        public Lay lay;
        public ZDOp zdOp;
        /// <summary>
        /// Callback for ForObj: gets the wrapped feature, a progress value from Dop.GetBFB and the
        /// zero-based feature index; returning true stops the walk.
        /// </summary>
        public delegate bool DelForLayer(VerObj li, int bfb, int index);
        /// <summary>
        /// Receives progress text from GetObjs.
        /// </summary>
        public delegate void OutMsg(string msg);

        public VerOp(Lay lay, ZDOp zdOp)
        {
            this.zdOp = zdOp;
            this.lay = lay;
        }

        /// <summary>
        /// Moves the read cursor to the first feature so each walk starts at the beginning, then
        /// wraps every feature and hands it to fun until the layer runs out or fun returns true.
        /// Any exception also ends the loop, so the result is 0 or 1, not a count of failed
        /// features.
        /// </summary>
        public int ForObj(DelForLayer fun)
        {
            this.lay.lay.SetNextByIndex(0);
            // The total is read once and only feeds the progress value.
            int cout = this.lay.Cout;
            int index = 0;
            int error = 0;
            VerObj obj;
            while (true)
            {
                try
                {
                    Feature f = this.lay.lay.GetNextFeature();
                    if (f == null)
                    {
                        break;
                    }
                    obj = new VerObj(f, this.lay);
                    int b = Dop.GetBFB(index, cout);
                    if (fun(obj, b, index))
                    {
                        break;
                    }
                }
                catch (Exception e)
                {
                    error++;
                    break;
                }
                // Reached only when fun returned false, so index matches the feature's position in
                // the walk.
                index++;
            }
            return error;
        }

        /// <summary>
        /// Returns null when index is not below lay.Cout or when reading throws. For a multipolygon
        /// it returns the first part that ReadAll accepts, or null if none is accepted. Any other
        /// geometry is tried as one part. A feature without geometry comes back with only its
        /// fields read through ReadZD.
        /// </summary>
        public VerObj GetObj(int index = 0)
        {
            VerObj result;
            if (index >= lay.Cout)
            {
                return null;
            }
            Feature f = null;
            try
            {
                f = lay.lay.GetFeature(index);
                if (f == null)
                {
                    // Retried once. If it is still null, the next call on f throws and the catch
                    // returns null.
                    f = lay.lay.GetFeature(index);
                }
                List<Geometry> ls = new List<Geometry>();
                Geometry g = f.GetGeometryRef();
                if (g != null)
                {
                    if (g.GetGeometryType() == wkbGeometryType.wkbMultiPolygon)
                    {
                        int c = g.GetGeometryCount();
                        for (int i = 0; i < c; i++)
                        {
                            ls.Add(g.GetGeometryRef(i));
                        }
                    }
                    else
                    {
                        ls.Add((g));
                    }
                    foreach (Geometry gs in ls)
                    {
                        VerObj obj;
                        if (!(obj = new VerObj(f, this.lay)).ReadAll(gs))
                            continue;
                        result = obj;
                        return result;
                    }
                    return null;
                }
                else
                {
                    VerObj obj = new VerObj(f, this.lay);
                    obj.ReadZD();
                    return obj;
                }
            }
            catch (Exception e)
            {
                return null;
            }
        }

        /// <summary>
        /// Reads features 0 to Cout-1 by index, and one feature can yield several objects. error
        /// counts parts that ReadAll rejects. Features that throw are counted separately in bfb and
        /// reported once at the end. With Cout 250, progress messages are sent at 100 and 200.
        /// </summary>
        public VerObj[] GetObjs(out int error, OutMsg funJD)
        {
            int bfb = 0;
            int count = 0;
            int i = 0;
            error = 0;
            List<VerObj> os;

            os = new List<VerObj>();
            for (i = 0; i < lay.Cout; i++)
            {
                count++;
                if (count % 100 == 0 && funJD != null)
                {
                    funJD(string.Format("加载{0}/{1}", count, this.lay.Cout));
                }
                Feature f = null;
                try
                {
                    f = lay.lay.GetFeature(i);
                    if (f == null)
                    {
                        f = lay.lay.GetFeature(i);
                    }
                    List<Geometry> ls = new List<Geometry>();
                    Geometry g = f.GetGeometryRef();
                    // The cast lets OGR's geometry code be compared directly with GisType values.
                    GisType gis = (GisType)g.GetGeometryType();
                    // In a multipolygon layer, every part becomes its own object.
                    if (lay.Type == GisType.面集 || lay.Type == GisType.面集25D)
                    {
                        int c = g.GetGeometryCount();
                        for (int j = 0; j < c; j++)
                        {
                            ls.Add(g.GetGeometryRef(j));
                        }
                    }
                    else
                    {
                        // In any other layer, a multipolygon feature is merged into one polygon: a
                        // single part is used as is; otherwise the first readable part is the
                        // outer ring and every later readable part inside it becomes a hole,
                        // while parts outside it are read on their own.
                        if (gis == GisType.面集 || gis == GisType.面集25D)
                        {
                            List<Geometry> gs = new List<Geometry>();
                            int c = g.GetGeometryCount();
                            for (int j = 0; j < c; j++)
                            {
                                gs.Add(g.GetGeometryRef(j));
                            }
                            if (gs.Count == 1)
                            {
                                ls.Add(gs[0]);
                            }
                            else
                            {
                                List<List<V3d>> line = new List<List<V3d>>();
                                foreach (Geometry geomet in gs)
                                {
                                    // The first part always passes because of the reference check.
                                    // Example: parts A, B and C, where B lies inside A and C
                                    // outside. A and B go into line and C is added to ls alone,
                                    // giving polygon A with hole B, plus C.
                                    if (!ReferenceEquals(geomet, gs[0]) && !geomet.Within(gs[0]))
                                    {
                                        ls.Add(geomet);
                                        continue;
                                    }
                                    VerObj verObj = new VerObj(f, this.lay);
                                    if (!verObj.ReadAll(geomet))
                                    {
                                        continue;
                                    }
                                    line.Add(verObj.Ge.vs.Line);
                                }
                                List<List<V3d>> xl = new List<List<V3d>>();
                                // Index 0 is the outer ring. If ReadAll rejected every part, line
                                // is empty, so line[0] throws and the feature is counted in bfb.
                                for (int j = 1; j < line.Count; j++)
                                {
                                    xl.Add(line[j]);
                                }
                                Geometry geome = LanveRix.Shape.ShapeOP.AddPolygon(line[0].ToArray(), xl);
                                ls.Add(geome);
                            }
                        }
                        else
                        {
                            ls.Add(g);
                        }
                    }
                    // Each collected geometry is read into a fresh VerObj, and a rejected one only
                    // raises error.
                    foreach (Geometry gs in ls)
                    {
                        VerObj obj = new VerObj(f, this.lay);
                        if (!obj.ReadAll(gs))
                        {
                            error++;
                            continue;
                        }
                        
                        os.Add(obj);
                    }
                }
                catch (Exception e)
                {
                    bfb++;
                    continue;
                }
            }
            // The message appears only when at least one feature threw.
            if (bfb != 0)
            {
                MessageBox.Show(string.Format("加{0}个对象失败", bfb));
            }
            return os.ToArray();
        }

        /// <summary>
        /// Writes Value[k] into field k for every k below the number of entries in lay.zdOp.ZDpros
        /// and returns how many were written. With 5 fields and 3 values, 3 fields are set and the
        /// rest stay untouched. Values beyond the field count are ignored.
        /// </summary>
        public int SetZD(Feature ft, String[] Value)
        {
            int r = 0;
            for (int k = 0; k < lay.zdOp.ZDpros.Count; k++)
            {
                if (k >= Value.Length)
                {
                    continue;
                }
                ft.SetField(k, Value[k]);
                r++;
            }
            return r;
        }
        /// <summary>
        /// Performs the same positional copy as the overload above and is the one AddVerObj calls.
        /// </summary>
        public int SetZD(bool hx, Feature ft, String[] Value)
        {
            int r = 0;
            for (int k = 0; k < lay.zdOp.ZDpros.Count; k++)
            {
                if (k >= Value.Length)
                {
                    continue;
                }
                ft.SetField(k, Value[k]);
                r++;
            }
            return r;
        }
        /// <summary>
        /// 添加对象
        /// </summary>
        public void AddVerObj(VerObj obj,bool hx=false)
        {
            // ft stays null for any layer type not handled below, and then nothing is written.
            OSGeo.OGR.Feature ft=null;
            if (lay.Type == GisType.点集)
            {
                ft = new Feature(lay.lay.GetLayerDefn());
                // A point-set layer stores every vertex of the object's line as one multipoint.
                Geometry gs = LanveRix.Shape.ShapeOP.CreateGeometryMultiPoint(obj.Ge.vs.Line);
                ft.SetGeometry(gs);
            }
            else if (lay.Type == GisType.点集25D)
            {
                ft = new Feature(lay.lay.GetLayerDefn());
                Geometry gs = LanveRix.Shape.ShapeOP.CreateGeometryMultiPoint(obj.Ge.vs.Line);
                ft.SetGeometry(gs);
            }
            else if (lay.Type == GisType.点 || lay.Type == GisType.点25D)
            {
                ft = new Feature(lay.lay.GetLayerDefn());
                // A single point comes from vs.Point, not from the line.
                Geometry gs = LanveRix.Shape.ShapeOP.CreateGeometryPoint(obj.Ge.vs.Point);
                ft.SetGeometry(gs);
            }
            else if (lay.Type == GisType.线 || lay.Type == GisType.线25D)
            {
                ft = new Feature(lay.lay.GetLayerDefn());
                Geometry gs = LanveRix.Shape.ShapeOP.CreateGeometryLine(obj.Ge.vs.Line.ToArray());
                ft.SetGeometry(gs);
            }
            else if (lay.Type == GisType.面)
            {
                ft = new Feature(lay.lay.GetLayerDefn());
                Geometry gs;
                // The outer ring comes from Line, with holes from body when it exists. When vs.v
                // holds two or more entries, that result is replaced by a polygon built from sheel
                // with neihuan as rings.
                if (obj.Ge.vs.body == null)
                    gs = LanveRix.Shape.ShapeOP.AddPolygon(obj.Ge.vs.Line.ToArray());
                else
                    gs = LanveRix.Shape.ShapeOP.AddPolygon(obj.Ge.vs.Line.ToArray(), obj.Ge.vs.body.ShpV3d());
                if (obj.Ge.vs.v.Count >= 2)
                {
                    gs = LanveRix.Shape.ShapeOP.AddPolygon(obj.Ge.vs.sheel.ToArray(), obj.Ge.vs.neihuan);
                }
                ft.SetGeometry(gs);
            }
            else if (lay.Type == GisType.面25D)
            {
                ft = new Feature(lay.lay.GetLayerDefn());
                Geometry gs;
                if (obj.Ge.vs.body == null)
                    gs = LanveRix.Shape.ShapeOP.AddPolygon(obj.Ge.vs.Line.ToArray());
                else
                    gs = LanveRix.Shape.ShapeOP.AddPolygon(obj.Ge.vs.Line.ToArray(), obj.Ge.vs.body.ShpV3d());
                // Same ring rules as the plain polygon layer above.
                if (obj.Ge.vs.v.Count >= 2)
                {
                    gs = LanveRix.Shape.ShapeOP.AddPolygon(obj.Ge.vs.sheel.ToArray(), obj.Ge.vs.neihuan);
                }
                ft.SetGeometry(gs);
            }

             if (ft != null)
            {
                // Fields are set after the geometry and before CreateFeature, so the stored
                // feature carries both.
                SetZD(hx, ft, obj.zd.GetZDValues().ToArray());
                lay.lay.CreateFeature(ft);
            }
        }


        /// <summary>
        /// Adds each object in list order with the same hx flag, one CreateFeature per object.
        /// </summary>
        public void AddVerObjs(List<VerObj> obj, bool hx = false)
        {
            foreach (VerObj p in obj)
            {
                AddVerObj(p,hx);
            }
        }
        /// <summary>
        /// Needs obj.fe to be the feature the object was read from, because its FID picks the
        /// feature to delete.
        /// </summary>
        public void DelVerObj(VerObj obj)
        {
            lay.lay.DeleteFeature(obj.fe.GetFID());
        }
        public void UpVerObj(VerObj obj)
        {

        }

    }
}
