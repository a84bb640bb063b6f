/*
 * Wraps an OGR data source so a vector layer, usually a shapefile, can be read and edited. The
 * single-argument constructor copies the shapefile's sibling files into a fresh temporary
 * directory and opens that copy for update. It then records the first layer, its feature count and
 * its geometry type. The two-argument constructor opens the path read-only through a named driver.
 * Readers turn features into V3d points, lines, PolygonDat rings and string field values, writers
 * build OGR geometries and create or rewrite features on the current layer, Save copies the
 * temporary files back over the originals, and CloseSHP disposes the data source and removes the
 * temporary directory.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Windows.Forms;

using CoreSYS;
using ValneBex.GisBase;
using PartStrings;

namespace LanveRix.Shape
{
    public partial class ShapeOP
    {

        /// <summary>
        /// Path of the copied shapefile inside tempDir that the single-argument constructor opens
        /// poDS on.
        /// </summary>
        private String tempShpPath = null;
        /// <summary>
        /// Open data source; when opening fails it stays null and InitLayer records the failure in
        /// error instead of throwing.
        /// </summary>
        public OSGeo.OGR.DataSource poDS;

        /// <summary>
        /// Geometry type of the first feature with a geometry in layer 0, found once by InitLayer
        /// through GetLayerType2.
        /// </summary>
        private OSGeo.OGR.wkbGeometryType layerType;
        /// <summary>
        /// Current layer used by every instance reader and writer; GetLayer replaces it as a side
        /// effect of a successful lookup.
        /// </summary>
        public OSGeo.OGR.Layer layer;

        private OSGeo.OGR.wkbGeometryType[] geometryTypes;
        /// <summary>
        /// Feature count of layer 0 taken by InitLayer; Count returns this stored value rather than
        /// asking the layer again.
        /// </summary>
        private int featureCount;

        /// <summary>
        /// Message for a failure during construction; opening and InitLayer write here instead of
        /// throwing, so callers must check it after constructing.
        /// </summary>
        public string error;


        /// <summary>
        /// Path given to the constructor; Save copies the temporary files back into this path's
        /// directory.
        /// </summary>
        private string sourcePath;
        /// <summary>
        /// Prefix for temporary directories; the constructor appends the first number that gives a
        /// directory that does not exist yet.
        /// </summary>
        private string tempRoot;
        private string tempDir;
        private string shpFileName;

        public string ShpPath
        {
            get { return sourcePath; }
        }
        /// <summary>
        /// Copied originals and their temporary copies, kept at the same index; Save deletes the
        /// first list's files and copies the second list's files back.
        /// </summary>
        private List<string> sourceFiles;
        private List<string> tempFiles;

        /// <summary>
        /// Makes layer p current and returns true, or leaves the current layer as it was and
        /// returns false when p is out of range or no data source is open.
        /// </summary>
        public bool SetLayer(int p)
        {
            OSGeo.OGR.Layer v = GetLayer(p);
            if (v != null)
                layer = v;
            else
                return false;

            return true;
        }
        /// <summary>
        /// Returns layer p and also stores it in layer, so GetLayerName and GetLayerType switch the
        /// current layer too. Returns null without touching layer when poDS is null or p is not
        /// below the layer count.
        /// </summary>
        public OSGeo.OGR.Layer GetLayer(int p)
        {

            if (poDS == null)
                return null;
            if (p < poDS.GetLayerCount())
                layer = poDS.GetLayerByIndex(p);
            else
                return null;
            return layer;
        }
        public string GetLayerName(int p)
        {

            OSGeo.OGR.Layer v = GetLayer(p);
            if (v != null)
                return v.GetName();

            return "";
        }

        /// <summary>
        /// Calls GetLayerName for every index in order, so when the data source has layers the last
        /// one is current afterwards.
        /// </summary>
        public string[] GetLayersName()
        {
            string[] vs = new string[poDS.GetLayerCount()];
            for (int i = 0; i < vs.Length; i++)
            {
                vs[i] = GetLayerName(i);
            }
            return vs;
        }
        public OSGeo.OGR.wkbGeometryType GetLayerType(int p)
        {

            OSGeo.OGR.Layer v = GetLayer(p);
            if (v != null)
                return GetCachedLayerType(v);
            return OSGeo.OGR.wkbGeometryType.wkbNone;
        }
        private OSGeo.OGR.wkbGeometryType GetCachedLayerType(OSGeo.OGR.Layer lay)
        {
            return layerType;
        }
        /// <summary>
        /// Reads features by id from 0 to count-1 and returns the type of the first one whose
        /// geometry is not null; a null layer, an empty layer or one without geometries yields
        /// wkbNone.
        /// </summary>
        public OSGeo.OGR.wkbGeometryType GetLayerType2(OSGeo.OGR.Layer lay)
        {
            if (lay != null)
            {
                // A force flag of 0 lets OGR skip an expensive count and answer -1, in which case
                // the loop does not run and wkbNone is returned.
                int count = lay.GetFeatureCount(0);
                if (count > 0)
                {
                    for (int i = 0; i < count; i++)
                    {
                        OSGeo.OGR.Feature fe = lay.GetFeature(i);
                        if (fe != null)
                        {
                            OSGeo.OGR.Geometry geo = fe.GetGeometryRef();
                            if (geo != null)
                                return geo.GetGeometryType();
                        }
                    }
                }
            }
            return OSGeo.OGR.wkbGeometryType.wkbNone;
        }

        /// <summary>
        /// One entry per layer index; like GetLayersName, it leaves the last layer current because
        /// each GetLayerType call goes through GetLayer.
        /// </summary>
        public OSGeo.OGR.wkbGeometryType[] GetLayerTypes()
        {
            OSGeo.OGR.wkbGeometryType[] vs = new OSGeo.OGR.wkbGeometryType[poDS.GetLayerCount()];
            for (int i = 0; i < vs.Length; i++)
            {
                vs[i] = GetLayerType(i);
            }
            return vs;
        }

        /// <summary>
        /// Casts the stored OGR type to skyGeometryType by numeric value, so the comparison with
        /// skyGeometryType.wkbPoint in GetFillView matches only if the two enums share values.
        /// </summary>
        public skyGeometryType SHPType
        {
            get
            {
                return (skyGeometryType)GetCachedLayerType(layer);
            }

        }
        /// <summary>
        /// Well-known text of the current layer's spatial reference, or an empty string when the
        /// layer has none.
        /// </summary>
        public string Projection
        {
            get
            {
                OSGeo.OSR.SpatialReference d = layer.GetSpatialRef();
                if (d != null)
                {
                    string prjStr;
                    d.ExportToWkt(out prjStr);
                    return prjStr;
                }
                else
                    return "";
            }
        }
        public int Count
        {
            get { return featureCount; }
        }

        /// <summary>
        /// Builds a fresh description of the current layer's fields in field order on every read;
        /// positions in this array are the field indexes that SetZD and SetFieldByIndex write to.
        /// </summary>
        public WelleZa.Exp.ZDDat[] ZDName
        {
            get
            {
                OSGeo.OGR.FeatureDefn ft = layer.GetLayerDefn();
                WelleZa.Exp.ZDDat[] vs = new WelleZa.Exp.ZDDat[ft.GetFieldCount()];
                for (int i = 0; i < vs.Length; i++)
                {
                    OSGeo.OGR.FieldDefn fie = ft.GetFieldDefn(i);
                    vs[i] = new WelleZa.Exp.ZDDat { name = fie.GetName(), type = fie.GetFieldType(), size = fie.GetWidth(), Precision = fie.GetPrecision() };
                    fie.Dispose();
                }
                return vs;
            }
        }

        /// <summary>
        /// Fetches by feature id; any exception from OGR becomes null, so callers only need a null
        /// test.
        /// </summary>
        public OSGeo.OGR.Feature GetFeature(int p)
        {
            if (p > Count)
                return null;
            OSGeo.OGR.Feature fe = null;
            try
            {
                fe = layer.GetFeature(p);
            }
            catch (Exception)
            {
                fe = null;
            }
            return fe;
        }
        public static OSGeo.OGR.Geometry GetGeometry(OSGeo.OGR.Feature fe)
        {
            if (fe == null) return null;
            return fe.GetGeometryRef();
        }
        public OSGeo.OGR.Geometry GetGeometry(int p)
        {
            return GetGeometry(GetFeature(p));
        }
        public int GetGeometryChildOBJCount(int p)
        {
            return this.GetGeometryChildOBJCount(GetFeature(p));
        }
        public int GetGeometryChildOBJCount(OSGeo.OGR.Feature fe)
        {
            return GetGeometryChildOBJCount(GetGeometry(fe));
        }
        public static int GetGeometryChildOBJCount(OSGeo.OGR.Geometry ge)
        {

            return ge.GetGeometryCount();
        }
        public static OSGeo.OGR.Geometry[] GetGeometryChildOBJ(OSGeo.OGR.Feature fe)
        {
            if (fe == null) return null;
            return GetGeometryChildOBJ(GetGeometry(fe));

        }
        /// <summary>
        /// Collects references to the direct children, such as the rings of a polygon or the parts
        /// of a multi-geometry, in index order; a geometry with no children gives an empty array.
        /// </summary>
        public static OSGeo.OGR.Geometry[] GetGeometryChildOBJ(OSGeo.OGR.Geometry ge)
        {
            if (ge == null) return null;
            OSGeo.OGR.Geometry[] ges = new OSGeo.OGR.Geometry[ge.GetGeometryCount()];
            for (int i = 0; i < ges.Length; i++)
            {
                ges[i] = ge.GetGeometryRef(i);
            }
            return ges;

        }
        public OSGeo.OGR.Geometry[] GetGeometryChildOBJ(int p)
        {

            return GetGeometryChildOBJ(GetFeature(p));
        }
        /// <summary>
        /// Number of vertices in feature p's geometry, or 0 when the feature or its geometry is
        /// missing.
        /// </summary>
        public int GetVectorCount(int p)
        {
            OSGeo.OGR.Geometry fe = GetGeometry(p);
            if (fe == null) return 0;
            return GetVectorCount(fe);
        }
        public static int GetVectorCount(OSGeo.OGR.Geometry ge)
        {

            if (ge == null) return 0;
            return ge.GetPointCount();
        }
        public V3d GetPoint(int p)
        {
            return GetPoint(GetFeature(p));
        }
        public static V3d GetPoint(OSGeo.OGR.Feature fe)
        {

            return GetPoint(GetGeometry(fe));
        }
        /// <summary>
        /// Reads only vertex 0, so for a line or ring it gives the start point; null when there is
        /// no geometry or it has no vertices.
        /// </summary>
        public static V3d GetPoint(OSGeo.OGR.Geometry ge)
        {
            if (ge == null) return null;
            if (ge.GetPointCount() == 0) return null;
            return new V3d(ge.GetX(0), ge.GetY(0), ge.GetZ(0));
        }
        public V3d[] GetLine(int p)
        {
            return GetLine(GetFeature(p));
        }
        public static V3d[] GetLine(OSGeo.OGR.Feature fe)
        {

            return GetLine(GetGeometry(fe));
        }
        /// <summary>
        /// Converts every vertex in order. A null geometry yields an empty array rather than null,
        /// so callers such as GetFillView can pass the result to AddRange directly.
        /// </summary>
        public static V3d[] GetLine(OSGeo.OGR.Geometry ge)
        {
            if (ge == null) return new V3d[0];

            V3d[] vs = new V3d[ge.GetPointCount()];
            for (int i = 0; i < vs.Length; i++)
            {
                vs[i] = new V3d(ge.GetX(i), ge.GetY(i), ge.GetZ(i));
            }
            return vs;
        }
        /// <summary>
        /// Bounding box of the points: each bound starts as NaN, is seeded from the first point,
        /// then widened. For (1,5) and (3,2), x runs from 1 to 3 and y from 2 to 5, passed as
        /// minimum x, minimum y, maximum x, maximum y. An empty array leaves all four bounds NaN.
        /// </summary>
        public static Range GetMatrix(V3d[] vs)
        {
            double x1, x2, y1, y2;
            x1 = x2 = y1 = y2 = double.NaN;
            for (int i = 0; i < vs.Length; i++)
            {

                if (double.IsNaN(x1)) x1 = vs[i].x;
                if (double.IsNaN(x2)) x2 = vs[i].x;
                if (double.IsNaN(y1)) y1 = vs[i].y;
                if (double.IsNaN(y2)) y2 = vs[i].y;

                if (x2 < vs[i].x) x2 = vs[i].x;
                if (x1 > vs[i].x) x1 = vs[i].x;
                if (y1 > vs[i].y) y1 = vs[i].y;
                if (y2 < vs[i].y) y2 = vs[i].y;


            }
            return new Range(x1, y1, x2, y2);
        }
        public PolygonDat[] GetPolygon(int p)
        {
            return GetPolygon(GetFeature(p));
        }
        public static PolygonDat[] GetPolygon(OSGeo.OGR.Feature fe)
        {

            return GetPolygon(GetGeometryChildOBJ(fe));
        }
        public static PolygonDat[] GetPolygon(OSGeo.OGR.Geometry ge)
        {
            return GetPolygon(GetGeometryChildOBJ(ge));
        }
        /// <summary>
        /// Turns each child geometry into one PolygonDat built from its vertices, in child order;
        /// null input returns null and an empty array gives an empty result.
        /// </summary>
        public static PolygonDat[] GetPolygon(OSGeo.OGR.Geometry[] ges)
        {
            if (ges == null) return null;
            PolygonDat[] ps = new PolygonDat[ges.Length];
            for (int i = 0; i < ges.Length; i++)
            {
                ps[i] = new PolygonDat(GetLine(ges[i]));
            }
            return ps;
        }
        /// <summary>
        /// Every field value of the feature as text, indexed like ZDName; null for a null feature.
        /// </summary>
        public static string[] GetFeatureZD(OSGeo.OGR.Feature fe)
        {
            if (fe == null) return null;
            string[] ZD = new string[fe.GetFieldCount()];
            for (int i = 0; i < ZD.Length; i++)
            {
                ZD[i] = fe.GetFieldAsString(i);
            }
            return ZD;
        }
        public string[] GetFeatureZD(int p)
        {

            return GetFeatureZD(GetFeature(p));
        }
        /// <summary>
        /// Adds one string field of width 254 per name, in order. With no current layer it shows a
        /// message and returns false before creating any field; an empty name list returns true.
        /// </summary>
        public bool CreateZD(params string[] ZDName)
        {

            if (ZDName == null)
            {
                return false;
            }
            for (int i = 0; i < ZDName.Length; i++)
            {
                OSGeo.OGR.FieldDefn fdef = new OSGeo.OGR.FieldDefn(ZDName[i], OSGeo.OGR.FieldType.OFTString);
                if (layer != null)
                {
                    fdef.SetWidth(254);
                    layer.CreateField(fdef, 0);
                }
                else
                {
                    MessageBox.Show(LanveRixStrings.Get(530));
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Single-name form without the layer check, so a current layer must already be set.
        /// </summary>
        public bool CreateZD(string ZDName)
        {
            OSGeo.OGR.FieldDefn fdef = new OSGeo.OGR.FieldDefn(ZDName, OSGeo.OGR.FieldType.OFTString);
            fdef.SetWidth(254);
            layer.CreateField(fdef, 0);
            return true;
        }
        /// <summary>
        /// Writes Value[i] into field i for each field that has a matching entry and returns how
        /// many fields were written. With 5 fields and 3 values, fields 0 to 2 are set and 3 is
        /// returned; values beyond the field count are ignored.
        /// </summary>
        public int SetZD(OSGeo.OGR.Feature ft, string[] Value)
        {
            int setCount = 0;

            for (int i = 0; i < ZDName.Length; i++)
            {
                if (i >= Value.Length) continue;
                ft.SetField(i, Value[i]);
                setCount++;
            }
            return setCount;
        }
        /// <summary>
        /// Sets every field whose name equals fieldName exactly and reports whether at least one
        /// matched.
        /// </summary>
        private bool SetFieldByName(OSGeo.OGR.Feature ft, string value, string fieldName)
        {
            bool found = false;
            for (int i = 0; i < ZDName.Length; i++)
            {
                if (ZDName[i].name == fieldName)
                {
                    ft.SetField(i, value);
                    found = true;
                }
            }
            return found;
        }
        /// <summary>
        /// Writes by position after checking the index against the current field count.
        /// </summary>
        private bool SetFieldByIndex(OSGeo.OGR.Feature ft, string value, int index)
        {
            if (index >= ZDName.Length)
                return false;
            ft.SetField(index, value);
            return true;
        }
        /// <summary>
        /// The point is given x, y and z, so it carries a z coordinate.
        /// </summary>
        public static OSGeo.OGR.Geometry CreateGeometryPoint(V3d v)
        {
            OSGeo.OGR.Geometry geo = new OSGeo.OGR.Geometry(OSGeo.OGR.wkbGeometryType.wkbPoint);
            geo.AddPoint(v.x, v.y, v.z);
            return geo;
        }
        /// <summary>
        /// Each V3d becomes its own point geometry, added as one part of the multipoint.
        /// </summary>
        public static OSGeo.OGR.Geometry CreateGeometryMultiPoint(List<V3d> vs)
        {
            OSGeo.OGR.Geometry geo = new OSGeo.OGR.Geometry(OSGeo.OGR.wkbGeometryType.wkbMultiPoint);
            foreach (V3d v in vs)
            {
                geo.AddGeometry(CreateGeometryPoint(v));
            }
            return geo;
        }
        /// <summary>
        /// Builds the feature on the layer's current definition, fills its fields through SetZD and
        /// writes it as a new feature.
        /// </summary>
        public void AddPointFeature(V3d v, string[] ZD)
        {
            OSGeo.OGR.Feature ft = new OSGeo.OGR.Feature(layer.GetLayerDefn());
            OSGeo.OGR.Geometry geo = CreateGeometryPoint(v);
            ft.SetGeometry(geo);
            SetZD(ft, ZD);
            layer.CreateFeature(ft);
        }
        /// <summary>
        /// Replaces the geometry of an existing feature and rewrites it with SetFeature, which
        /// finds the record by the feature's id, so ft must come from this layer.
        /// </summary>
        public void UpPointFeature(V3d v, OSGeo.OGR.Feature ft)
        {
            OSGeo.OGR.Geometry geo = CreateGeometryPoint(v);
            ft.SetGeometry(geo);
            layer.SetFeature(ft);
        }
        public static OSGeo.OGR.Geometry CreateGeometryLine(V3d[] vs)
        {
            OSGeo.OGR.Geometry geo;
            geo = new OSGeo.OGR.Geometry(OSGeo.OGR.wkbGeometryType.wkbLineString);

            for (int i = 0; i < vs.Length; i++)
            {
                geo.AddPoint(vs[i].x, vs[i].y, vs[i].z);

            }
            return geo;
        }

        public void UpLineFeature(V3d[] vs, OSGeo.OGR.Feature ft)
        {
            OSGeo.OGR.Geometry geo;
            geo = CreateGeometryLine(vs);
            ft.SetGeometry(geo);
            layer.SetFeature(ft);
        }
        public void AddLineFeature(V3d[] vs, string[] ZD)
        {
            OSGeo.OGR.Feature ft = new OSGeo.OGR.Feature(layer.GetLayerDefn());
            OSGeo.OGR.Geometry geo = CreateGeometryLine(vs);
            ft.SetGeometry(geo);
            SetZD(ft, ZD);
            layer.CreateFeature(ft);
        }
        /// <summary>
        /// Builds a ring from the vertices exactly as given, without appending the first point to
        /// close it; fewer than 3 vertices return null.
        /// </summary>
        public static OSGeo.OGR.Geometry AddLineRing(V3d[] vs)
        {
            if (vs.Length <= 2) return null;
            OSGeo.OGR.Geometry geo = new OSGeo.OGR.Geometry(OSGeo.OGR.wkbGeometryType.wkbLinearRing);
            for (int i = 0; i < vs.Length; i++)
            {
                geo.AddPoint(vs[i].x, vs[i].y, vs[i].z);

            }
            return geo;
        }
        /// <summary>
        /// Fields are set first, then a polygon whose rings come from pds in order; by OGR
        /// convention the first ring is the outer boundary and later ones are holes.
        /// </summary>
        public void AddPolygonFeature(PolygonDat[] pds, params string[] ZD)
        {
            OSGeo.OGR.Feature ft;
            OSGeo.OGR.Geometry geo;


            ft = new OSGeo.OGR.Feature(layer.GetLayerDefn());

            SetZD(ft, ZD);
            geo = new OSGeo.OGR.Geometry(OSGeo.OGR.wkbGeometryType.wkbPolygon);
            for (int i = 0; i < pds.Length; i++)
            {
                geo.AddGeometry(AddLineRing(pds[i].vs));
            }
            ft.SetGeometry(geo);
            layer.CreateFeature(ft);
        }
        /// <summary>
        /// Single-ring polygon; null for null input, for fewer than 3 points, or for any exception
        /// while adding the ring.
        /// </summary>
        public static OSGeo.OGR.Geometry AddPolygon(V3d[] vs)
        {
            if (vs == null) return null;
            if (vs.Length <= 2) return null;
            OSGeo.OGR.Geometry geo = new OSGeo.OGR.Geometry(OSGeo.OGR.wkbGeometryType.wkbPolygon);
            try { geo.AddGeometry(AddLineRing(vs)); }
            catch (Exception) { return null; }
            return geo;
        }
        /// <summary>
        /// Polygon with outer ring sheel and one hole per list in hor. AddGeometryDirectly hands
        /// each ring to the polygon instead of copying it. Any exception makes the whole result
        /// null.
        /// </summary>
        public static OSGeo.OGR.Geometry AddPolygon(V3d[] sheel, List<List<V3d>> hor)
        {
            if (sheel == null)
                return null;
            if (sheel.Length <= 2)
                return null;
            OSGeo.OGR.Geometry geo = new OSGeo.OGR.Geometry(OSGeo.OGR.wkbGeometryType.wkbPolygon);
            try
            {
                OSGeo.OGR.Geometry geo_outring = AddLineRing(sheel);
                geo.AddGeometryDirectly(geo_outring);
                foreach (List<V3d> hor_i in hor)
                {
                    OSGeo.OGR.Geometry geo_inrring = AddLineRing(hor_i.ToArray());
                    geo.AddGeometryDirectly(geo_inrring);
                }
            }
            catch (Exception)
            {
                return null;
            }
            return geo;
        }
        /// <summary>
        /// Same ring layout as AddPolygonFeature, but replaces the geometry of an existing feature
        /// and rewrites it in place, leaving its field values as they were.
        /// </summary>
        public void UpPolygonFeature(PolygonDat[] pds, OSGeo.OGR.Feature ft)
        {
            OSGeo.OGR.Geometry geo;
            int i;
            geo = new OSGeo.OGR.Geometry(OSGeo.OGR.wkbGeometryType.wkbPolygon);

            for (i = 0; i < pds.Length; i++)
            {
                geo.AddGeometry(AddLineRing(pds[i].vs));
            }
            ft.SetGeometry(geo);
            layer.SetFeature(ft);
        }
        public ShapeOP(String shpPath)
        {
            geometryTypes = new OSGeo.OGR.wkbGeometryType[]{OSGeo.OGR.wkbGeometryType.wkbPoint25D, OSGeo.OGR.wkbGeometryType.wkbLineString25D
                , OSGeo.OGR.wkbGeometryType.wkbPolygon25D, OSGeo.OGR.wkbGeometryType.wkbMultiPoint25D
                , OSGeo.OGR.wkbGeometryType.wkbMultiLineString25D, OSGeo.OGR.wkbGeometryType.wkbMultiPolygon25D
                , OSGeo.OGR.wkbGeometryType.wkbGeometryCollection25D, OSGeo.OGR.wkbGeometryType.wkbUnknown
                , OSGeo.OGR.wkbGeometryType.wkbPoint, OSGeo.OGR.wkbGeometryType.wkbLineString, OSGeo.OGR.wkbGeometryType.wkbPolygon
                , OSGeo.OGR.wkbGeometryType.wkbMultiPoint, OSGeo.OGR.wkbGeometryType.wkbMultiLineString, OSGeo.OGR.wkbGeometryType.wkbMultiPolygon
                ,OSGeo.OGR.wkbGeometryType.wkbGeometryCollection ,OSGeo.OGR.wkbGeometryType.wkbNone, OSGeo.OGR.wkbGeometryType.wkbLinearRing};
            error = "";
            tempRoot = LanveRixStrings.Get(580);
            sourceFiles = new List<String>();
            tempFiles = new List<string>();
            this.Clear();
            RegOgr();
            sourcePath = shpPath;
            int n = 0;
            // Probes tempRoot followed by 0, 1, and so on, and takes the first that does not
            // exist; if the 0 and 1 directories exist, tempDir ends in 2.
            while (Directory.Exists(tempRoot + n.ToString()))
                n++;
            tempDir = tempRoot + n.ToString();
            CoreSYS.OSEnvironment.CreateDirectory(tempDir);
            // Each file in the shapefile's directory whose getNameOnKZM value equals this value is
            // copied into tempDir, unless its GetKZM value matches string 604. Copied files are
            // recorded in sourceFiles and tempFiles at the same position.
            String KZM = CoreSYS.OSEnvironment.GetDirNameNoKZM(shpPath);

            foreach (CoreSYS.FileDat FMC in CoreSYS.OSEnvironment.GetFiles(CoreSYS.OSEnvironment.GetDir(shpPath), "", CoreSYS.SortType.Name))
            {
                if (FMC.getNameOnKZM() == KZM)
                {
                    if (CoreSYS.OSEnvironment.GetKZM(FMC.PathName) != LanveRixStrings.Get(604))
                    {
                        sourceFiles.Add(FMC.PathName);
                        tempFiles.Add(tempDir + LanveRixStrings.Get(616) + FMC.name);
                        System.IO.File.Copy(FMC.PathName, tempDir + LanveRixStrings.Get(616) + FMC.name);
                    }
                }
            }
            shpFileName = CoreSYS.OSEnvironment.GetDirName(shpPath);
            tempShpPath = tempDir + LanveRixStrings.Get(616) + shpFileName;
            try
            {
                // Update flag 1 opens the copy for writing, so edits reach the original files only
                // through Save. An exception sets error, which InitLayer then replaces if poDS
                // stayed null.
                poDS = OSGeo.OGR.Ogr.Open(tempShpPath, 1);
            }
            catch (Exception)
            {
                error = LanveRixStrings.Get(622);
            }
            InitLayer();
        }


        /// <summary>
        /// Registers every OGR driver and sets one GDAL configuration option to an empty string;
        /// both constructors do this before opening anything.
        /// </summary>
        public static void RegOgr()
        {
            OSGeo.OGR.Ogr.RegisterAll();
            OSGeo.GDAL.Gdal.SetConfigOption(LanveRixStrings.Get(362), "");
        }

        /// <summary>
        /// Needs an open data source with at least one layer; otherwise it sets error and leaves
        /// layer, featureCount and layerType as they were. On success layer 0 becomes current.
        /// </summary>
        private void InitLayer()
        {
            if (poDS == null)
            {

                error = LanveRixStrings.Get(660);
                return;
            }
            if (poDS.GetLayerCount() < 1)
            {
                error = LanveRixStrings.Get(634);
                return;
            }
            layer = poDS.GetLayerByIndex(0);
            featureCount = layer.GetFeatureCount(0);
            layerType = GetLayerType2(layer);

        }
        /// <summary>
        /// Opens the path through the OGR driver named by code, read-only with flag 0 and without
        /// temporary copies, so sourceFiles and tempFiles stay empty and Save only flushes the
        /// layer. A missing driver or an exception sets error and returns before InitLayer.
        /// </summary>
        public ShapeOP(String shpPath, String code)
        {
            geometryTypes = new OSGeo.OGR.wkbGeometryType[]{OSGeo.OGR.wkbGeometryType.wkbPoint25D, OSGeo.OGR.wkbGeometryType.wkbLineString25D
                , OSGeo.OGR.wkbGeometryType.wkbPolygon25D, OSGeo.OGR.wkbGeometryType.wkbMultiPoint25D
                , OSGeo.OGR.wkbGeometryType.wkbMultiLineString25D, OSGeo.OGR.wkbGeometryType.wkbMultiPolygon25D
                , OSGeo.OGR.wkbGeometryType.wkbGeometryCollection25D, OSGeo.OGR.wkbGeometryType.wkbUnknown
                , OSGeo.OGR.wkbGeometryType.wkbPoint, OSGeo.OGR.wkbGeometryType.wkbLineString, OSGeo.OGR.wkbGeometryType.wkbPolygon
                , OSGeo.OGR.wkbGeometryType.wkbMultiPoint, OSGeo.OGR.wkbGeometryType.wkbMultiLineString, OSGeo.OGR.wkbGeometryType.wkbMultiPolygon
                ,OSGeo.OGR.wkbGeometryType.wkbGeometryCollection ,OSGeo.OGR.wkbGeometryType.wkbNone, OSGeo.OGR.wkbGeometryType.wkbLinearRing};
            error = "";
            tempRoot = LanveRixStrings.Get(580);
            sourceFiles = new List<string>();
            tempFiles = new List<string>();
            Clear();
            OSGeo.OGR.Ogr.RegisterAll();
            OSGeo.GDAL.Gdal.SetConfigOption(LanveRixStrings.Get(362), "");
            OSGeo.OGR.Driver poDriver = OSGeo.OGR.Ogr.GetDriverByName(code);
            if (poDriver == null)
            {
                error = LanveRixStrings.Get(660);
                return;
            }
            try
            {
                poDS = poDriver.Open(shpPath, 0);
            }
            catch (Exception)
            {
                error = LanveRixStrings.Get(660);
                return;
            }
            InitLayer();
        }

        /// <summary>
        /// 打开Shape文件，打开SDE在GetLayerByName一项输入SDE端的图层名称，仅限打开一个图层
        /// </summary>
        /// <param name="path">文件路径或SDE连接字符串</param>
        /// <param name="layerName">SDE端图层名称</param>
        private OSGeo.OGR.Layer OpenLayerByName(string path, string layerName)
        {
            // Opens the path read-only and returns the named layer. Any failure, including a null
            // data source, is rethrown as one generic exception carrying LanveRixStrings.Get(704).
            try
            {
                OSGeo.OGR.Ogr.RegisterAll();

                return OSGeo.OGR.Ogr.Open(path, 0).GetLayerByName(layerName);
            }
            catch
            {
                throw new Exception(LanveRixStrings.Get(704));
            }

        }

        /// <summary>
        /// 获取图层范围
        /// </summary>
        /// <param name="coorNum">返回图层坐标的个数</param>
        public Range GetFillView(out int coorNum)
        {
            List<V3d> ords;
            int i;
            V3d vd = null;
            List<V3d> all;
            if (this.SHPType == skyGeometryType.wkbPoint)
            {
                ords = new List<V3d>();
                for (i = 0; i < this.Count; i++)
                {

                    vd = this.GetPoint(i);
                    if (vd != null)
                        ords.Add(vd);
                }
                coorNum = ords.Count;
                return GetMatrix(ords.ToArray());
            }
            else
            {
                all = new List<V3d>();
                for (int c = 0; c < this.Count; c++)
                {
                    GeometryChain catc = GeometryChain.GetGeometryChain(this.GetGeometry(c));
                    if (catc != null)
                        foreach (OSGeo.OGR.Geometry g in catc.GetGeometryList())
                        {
                            all.AddRange(GetLine(g));
                        }

                }
                coorNum = all.Count;
            }
            return GetMatrix(all.ToArray());
        }

        /// <summary>
        /// 关闭SHP文档，删除实例中临时文件
        /// </summary>
        public void CloseSHP()
        {
            // The data source is disposed first so the temporary files are no longer held open;
            // the recursive delete then removes tempDir with everything in it, and is skipped when
            // tempDir is null.
            if (poDS != null)
                poDS.Dispose();
            if ((tempDir != null))
            {
                Directory.Delete(this.tempDir, true);
            }
        }
        /// <summary>
        /// 保存Shp文件
        /// </summary>
        public void Save()
        {
            // Flushes pending edits of the current layer into the temporary files, which the steps
            // below copy over the originals.
            layer.SyncToDisk();
            bool retry;
            do
            {
                retry = false;
                try
                {
                    // Originals are deleted before copying, and the copy step overwrites any that
                    // remain. A failure asks the user whether to retry, and declining continues
                    // to the copy step with whatever files remain.
                    foreach (String b in this.sourceFiles)
                    {
                        if (OSEnvironment.GetKZM(b) == LanveRixStrings.Get(604))
                            continue;
                        System.IO.File.Delete(b);
                    }
                }
                catch (Exception)
                {
                    retry = OSEnvironment.ShowBox(LanveRixStrings.Get(724), LanveRixStrings.Get(772));
                }
            } while (retry);
            // Each temporary file is copied into the source directory under its own file name,
            // overwriting. A failed copy does not stop the rest, and the first exception is
            // rethrown after every copy has been tried.
            Exception copyError = null;
            foreach (String b in this.tempFiles)
            {
                try
                {
                    System.IO.File.Copy(b, CoreSYS.OSEnvironment.GetDir(this.sourcePath) + LanveRixStrings.Get(616) + CoreSYS.OSEnvironment.GetDirName(b), true);
                }
                catch (Exception ex)
                {
                    if (copyError == null)
                        copyError = ex;
                }
            }
            if (copyError != null)
                throw copyError;
        }

    }
}
