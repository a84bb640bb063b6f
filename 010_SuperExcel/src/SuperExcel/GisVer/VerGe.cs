/*
 * Converts between OGR geometries, GeoAPI coordinates and GisBase.V3d points, and stores the
 * results as a tree of vertex lists. VerGe's static helpers flatten a geometry into V3d arrays.
 * GetPolygon walks an OGR geometry and its sub-geometries recursively: it puts each level's vertex
 * lists into one VersObj and the next level into that node's body. VersObj treats its first Vers
 * as the shell, which is also its point or line, and any later Vers as inner rings. Vers holds one
 * ordered vertex list.
 */
using OSGeo.OGR;
using System.Collections.Generic;
using System.Linq;

namespace SuperExcel.GisVer
{
    /// <summary>
    /// 地球类型的线
    /// </summary>
    public class VerGe
    {
        public Geometry ge;

        public VersObj vs;
        /// <summary>
        /// Casts OGR's geometry type code straight to SHP.GisType. This reads ge, which the
        /// constructor does not set, so ge must be assigned first or the getter throws.
        /// </summary>
        public SHP.GisType type { get => (SHP.GisType)ge.GetGeometryType(); }
        #region 构造
        public VerGe(List<List<GisBase.V3d>> ps)
        {
            vs = new VersObj();
            // The first list becomes the outer line. Later non-empty lists go into a new child
            // body.
            vs = new VersObj(ps);

        }
        #endregion
        #region 静态方法
        /// <summary>
        /// Returns the first direct vertex with its Z. Returns null when the geometry is null or
        /// has no direct vertices.
        /// </summary>
        public static GisBase.V3d GetPoint(Geometry ge)
        {

            if (ge == null)
            {
                return null;
            }

            if (ge.GetPointCount() == 0)
            {
                return null;
            }
            return new GisBase.V3d(ge.GetX(0), ge.GetY(0), ge.GetZ(0));
        }
        /// <summary>
        /// 线转v3d
        /// </summary>
        public static GisBase.V3d[] GetLine(GeoAPI.Geometries.ILineString line)
        {
            return CoorToV3d(line.Coordinates);
        }
        /// <summary>
        /// 单个v3d转coordinate
        /// </summary>
        public static GeoAPI.Geometries.Coordinate V3dToCoor(GisBase.V3d v)
        {
            // Z is dropped here because the coordinate is built from x and y only.
            return new GeoAPI.Geometries.Coordinate(v.x, v.y);
        }
        public static List<GeoAPI.Geometries.Coordinate> V3dToCoor(List<GisBase.V3d> vs)
        {
            List<GeoAPI.Geometries.Coordinate> v3ds = new List<GeoAPI.Geometries.Coordinate>();
            foreach (var item in vs)
            {
                v3ds.Add(V3dToCoor(item));
            }
            return v3ds;
        }
        public static GeoAPI.Geometries.Coordinate[] V3dToCoor(GisBase.V3d[] vs)
        {
            GeoAPI.Geometries.Coordinate[] v3ds = null;
            v3ds = new GeoAPI.Geometries.Coordinate[vs.Length];


            for (int i = 0; i < vs.Length; i++)
            {
                v3ds[i] = V3dToCoor(vs[i]);
            }

            return v3ds;
        }
        public static GisBase.V3d CoorToV3d(GeoAPI.Geometries.Coordinate coor)
        {
            // Only X and Y are read, so any Z on the coordinate is not carried over.
            return new GisBase.V3d(coor.X, coor.Y);
        }
        public static GisBase.V3d[] CoorToV3d(GeoAPI.Geometries.Coordinate[] coor)
        {
            GisBase.V3d[] v3ds = null;

            v3ds = new GisBase.V3d[coor.Length];
            for (int i = 0; i < coor.Length; i++)
            {
                v3ds[i] = CoorToV3d(coor[i]);
            }

            return v3ds;
        }
        public static List<GisBase.V3d> CoorToV3d(List<GeoAPI.Geometries.Coordinate> coors)
        {
            List<GisBase.V3d> v3ds = new List<GisBase.V3d>();
            foreach (var item in coors)
            {
                v3ds.Add(CoorToV3d(item));
            }
            return v3ds;
        }
        /// <summary>
        /// geometry的icoordinate转换为gisbase       
        /// </summary>
        public static GisBase.V3d[] GetLine(GeoAPI.Geometries.IGeometry ge)
        {
            GisBase.V3d[] v3ds = null;
            // A null geometry gives an empty array, not null, so callers can loop over the result
            // without checking.
            if (ge == null)
            {
                return new GisBase.V3d[0];
            }
            v3ds = new GisBase.V3d[ge.Coordinates.Length];

            for (int i = 0; i < v3ds.Length; i++)
            {
                v3ds[i] = CoorToV3d(ge.Coordinates[i]);
            }
            return v3ds;
        }

        public static GisBase.V3d[] GetLine(Geometry ge)
        {
            List<GisBase.V3d> v3ds = null;

            if (ge == null)
            {
                return new GisBase.V3d[0];
            }
            v3ds = new List<GisBase.V3d>();
            int num = ge.GetPointCount();
            for (int i = 0; i < num; i++)
            {

                // Z is forced to 0 here, unlike GetPoint, which reads GetZ.
                v3ds.Add(new GisBase.V3d(ge.GetX(i), ge.GetY(i), 0));
            }

            return v3ds.ToArray();
        }

        /// <summary>
        /// Recursively fills vobj: each geometry in ges adds one Vers of its direct vertices at
        /// this Depth. Its sub-geometries then recurse into vobj.body at Depth + 1. It returns
        /// false only when ges is null. vobj and its list v must already exist.
        /// </summary>
        public static bool GetPolygon(Geometry[] ges, ref VersObj vobj, int Depth = 0)
        {
            if (ges == null)
            {
                return false;
            }
            vobj.Depth = Depth;
            VersObj body = null;
            for (int i = 0; i < ges.Length; i++)
            {
                Geometry item = ges[i];
                // A geometry with no direct vertices of its own still adds a Vers, which is empty.
                vobj.v.Add(new Vers(VerGe.GetLine(item)));
                Geometry[] child = GetGeometryChildOBJ(ges[i]);
                if (child == null || child.Length == 0)
                {
                    continue;
                }

                // body is created once per call, and this replaces any body vobj already had. The
                // children of every geometry at this level are appended to that same child
                // VersObj. For example, ges = [poly1, poly2], each with one ring, gives two Vers
                // at depth 0 and both rings in one depth-1 body.
                if (body == null)
                {
                    body = new VersObj();
                    body.par = vobj;
                    vobj.body = body;
                }
                // The field is passed by ref, and the nested call's return value is ignored.
                GetPolygon(child, ref vobj.body, Depth + 1);
            }
            return true;
        }
        /// <summary>
        /// 获取geometry的孩子
        /// </summary>
        public static Geometry[] GetGeometryChildOBJ(Geometry ge)
        {
            if (ge == null)
            {
                return null;
            }
            Geometry[] points;

            // There is one slot per sub-geometry. A geometry with none yields an empty array,
            // which GetPolygon treats as a leaf.
            points = new Geometry[ge.GetGeometryCount()];

            if (points == null)
            {
                return null;
            }
            for (int j0 = 0; j0 < points.Length; j0++)
            {
                points[j0] = ge.GetGeometryRef(j0);
            }


            return points;
        }

        #endregion
    }
    /// <summary>
    /// 地球上的线描述
    /// </summary>
    public partial class VersObj
    {

        /// <summary>
        /// par links back to the enclosing level, and body holds the next nested level.
        /// </summary>
        public VersObj par;
        public VersObj body;
        public int Depth;
        /// <summary>
        /// 同一个环线內,有多個头尾拼接的线
        /// </summary>
        public List<Vers> v;

        public List<GisBase.V3d> sheel
        {
            // Throws when v is empty. Returns the live list, not a copy.
            get { return v[0].vs; }
        }
        public List<List<GisBase.V3d>> neihuan
        {
            get
            {
                List<List<GisBase.V3d>> neihuan = new List<List<GisBase.V3d>>();
                // Starts at 1 to skip the shell. The lists are added as they are, so editing them
                // edits the Vers.
                for (int i = 1; i < v.Count; i++)
                {
                    neihuan.Add(v[i].vs);
                }
                return neihuan;
            }
        }

        public VersObj()
        {
            v = new List<Vers>();
            ResetDepth(this);
        }
        public VersObj(List<List<GisBase.V3d>> vs)
        {
            v = new List<Vers>();

            // Throws if vs is empty. The Line setter clears v and stores vs[0] as its only Vers.
            Line = vs[0];

            if (vs.Count > 1)
            {
                body = new VersObj();
                for (int i = 1; i < vs.Count; i++)
                {
                    // Empty or null lists are skipped. For example, [outer, [], hole] gives v =
                    // [outer] and body.v = [hole].
                    if (vs[i] == null || vs[i].Count == 0)
                    {
                        continue;
                    }
                    body.v.Add(new Vers(vs[i].ToArray()));
                }
            }
        }
        /// <summary>
        /// Returns each Vers's own list without copying, so changes to them affect this object.
        /// </summary>
        public List<List<GisBase.V3d>> ShpV3d()
        {
            List<List<GisBase.V3d>> vs = new List<List<GisBase.V3d>>();
            foreach (var item in this.v)
            {
                vs.Add(item.vs);
            }
            return vs;
        }
        /// <summary>
        /// Builds a new array on each read, so changing the array does not change v.
        /// </summary>
        public Vers[] vArray { get => v.ToArray(); }
        public GisBase.V3d Point { get => GetPoint(); set => SetPoint(value); }
        public List<GisBase.V3d> Line { get => GetLine(); set => SetLine(value); }

        #region get/set
        /// <summary>
        ///  点
        /// </summary>
        private GisBase.V3d GetPoint()
        {
            if (v.Count != 0 && v[0].vs.Count != 0)
            {
                return v[0].vs[0];
            }
            return null;
        }

        private void SetPoint(GisBase.V3d value)
        {
            // Setting Point or Line removes every Vers in v, including inner rings, but leaves
            // body as it is.
            v.Clear();
            v.Add(new Vers(new GisBase.V3d[] { value }));
        }

        /// <summary>
        /// 线
        /// </summary>
        private List<GisBase.V3d> GetLine()
        {
            if (v.Count != 0)
            {
                return v[0].vs;
            }
            return null;
        }

        private void SetLine(List<GisBase.V3d> value)
        {
            v.Clear();
            v.Add(new Vers(value.ToArray()));
        }
        #endregion
    }
    /// <summary>
    /// 地球环线上的描述,一般外边1个,里面n个
    /// </summary>
    public partial class Vers
    {
        /// <summary>
        /// The ordered vertices of one ring or line. vsArray copies them on each read.
        /// </summary>
        public List<GisBase.V3d> vs;
        public GisBase.V3d[] vsArray { get => vs.ToArray(); }
        public Vers()
        {
            vs = new List<GisBase.V3d>();
            ResetDepth(this);
        }
    }
}
