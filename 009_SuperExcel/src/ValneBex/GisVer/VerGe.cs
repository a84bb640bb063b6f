/*
 * Converts geometry between GDAL/OGR Geometry objects, GeoAPI Coordinates and V3d points, and
 * holds polygons as a tree of point rings. VerGe's static helpers read points out of single
 * geometries. GetPolygon walks an OGR geometry's sub-geometries recursively: each level becomes a
 * VersObj whose v list holds one Vers per geometry, and whose body holds the next level down,
 * linked back by par and numbered by Depth. A VersObj can also be built straight from a list of
 * rings, where the first ring fills v and the rest go into body. Conversions to and from
 * Coordinate carry only x and y.
 */
using System.Collections.Generic;
using System.Linq;
using SuperExcel;
using OSGeo.OGR;
using SuperExcel.SHP;
using GeoAPI.Geometries;
using ValneBex.GisBase;

namespace ValneBex.GisVer
{
    /// <summary>
    /// 空间几何数据及其多边形结构
    /// </summary>
    public class VerGe
    {
        /// <summary>
        /// The constructor shown never assigns ge, so type can be read only after ge is set from
        /// outside.
        /// </summary>
        public Geometry ge;
        public VersObj vs;

        public GisType type
        {
            get
            {
                return ge.GetGeometryType();
            }
        }

        //通过范围点列表读取图
        /// <summary>
        ///  通过范围点列表读取图
        /// </summary>
        /// <param name="ps"></param>
        public VerGe(List<List<V3d>> ps)
        {
            vs = new VersObj();
            // Builds the ring structure from ps: ps[0] becomes the only ring in vs.v and the later
            // lists go into vs.body.
            vs = new VersObj(ps);
        }

        /// <summary>
        /// 读取点
        /// </summary>
        /// <param name="ge"></param>
        public static V3d GetPoint(Geometry ge)
        {
            // Returns null both for a null geometry and for one with no points; otherwise only the
            // first point, including its Z.
            if (ge == null)
            {
                return null;
            }
            int res = ge.GetPointCount();
            if (res == 0)
            {
                return null;
            }
            else
            {
                return new V3d(ge.GetX(0), ge.GetY(0), ge.GetZ(0));
            }
        }

        /// <summary>
        /// 读取直线
        /// </summary>
        /// <param name="line"></param>
        /// <returns></returns>
        public static V3d[] GetLine(ILineString line)
        {
            // Expects a non-null line; each coordinate goes through CoorToV3d, so only X and Y
            // reach the result.
            return CoorToV3d(line.Coordinates);
        }

        public static Coordinate V3dToCoor(V3d v)
        {
            // Only x and y are copied; any z on v is dropped.
            return new Coordinate(v.x, v.y);
        }

        public static List<Coordinate> V3dToCoor(List<V3d> vs)
        {
            List<Coordinate> re = new List<Coordinate>();
            foreach (V3d v in vs)
                re.Add(V3dToCoor(v));
            return re;
        }

        public static Coordinate[] V3dToCoor(V3d[] vs)
        {
            Coordinate[] re = new Coordinate[vs.Length];
            for (int i = 0; i < vs.Length; i++)
                re[i] = V3dToCoor(vs[i]);
            return re;
        }

        public static V3d CoorToV3d(Coordinate coor)
        {
            // Only X and Y are passed to V3d; the coordinate's Z is not carried over.
            return new V3d(coor.X, coor.Y);
        }

        public static V3d[] CoorToV3d(Coordinate[] coor)
        {
            V3d[] re = new V3d[coor.Length];
            for (int i = 0; i < coor.Length; i++)
                re[i] = CoorToV3d(coor[i]);
            return re;
        }

        public static List<V3d> CoorToV3d(List<Coordinate> coors)
        {
            List<V3d> re = new List<V3d>();
            foreach (Coordinate c in coors)
                re.Add(CoorToV3d(c));
            return re;
        }

        /// <summary>
        /// 读取直线
        /// </summary>
        /// <param name="ge"></param>
        /// <returns></returns>
        public static V3d[] GetLine(IGeometry ge)
        {
            //读取直线
            if (ge == null)
            {
                // A null geometry gives an empty array rather than null, so callers can loop over
                // the result without checking.
                return new V3d[0];
            }
            V3d[] res = new V3d[ge.Coordinates.Length];
            for (int i = 0; i < res.Length; i++)
            {
                res[i] = CoorToV3d(ge.Coordinates[i]);
            }
            return res;
        }

        /// <summary>
        /// 读取直线
        /// </summary>
        /// <param name="ge"></param>
        /// <returns></returns>
        public static V3d[] GetLine(Geometry ge)
        {
            //读取直线
            if (ge == null)
            {
                // As in the IGeometry overload, null yields an empty array.
                return new V3d[0];
            }
            List<V3d> res = new List<V3d>();
            int pointcount = ge.GetPointCount();
            for (int i = 0; i < pointcount; i++)
            {
                // Z is fixed at 0 here, unlike GetPoint, which reads GetZ. A geometry whose own
                // point count is zero yields an empty array.
                res.Add(new V3d(ge.GetX(i), ge.GetY(i), 0));
            }
            return res.ToArray();
        }

        /// <summary>
        /// 从几何数组构造含多个线的面
        /// </summary>
        /// <param name="ges"></param>
        /// <param name="vobj"></param>
        /// <param name="Depth"></param>
        public static bool GetPolygon(Geometry[] ges, ref VersObj vobj, int Depth = 0)
        {
            // Returns false only for a null array; an empty array returns true with Depth set and
            // nothing added.
            if (ges == null)
            {
                return false;
            }
            vobj.Depth = Depth;
            for (int i = 0; i < ges.Length; i++)
            {
                Geometry inge = ges[i];
                // Every geometry at this level adds one Vers, even an empty one, so the entries in
                // vobj.v line up with ges by index.
                vobj.v.Add(new Vers(GetLine(inge)));
                //获得边界的子节点,也就是内环
                Geometry[] inges = GetGeometryChildOBJ(ges[i]);
                // Children of all geometries at this level are appended to the same body. For
                // example, two geometries with 2 and 1 children give body.v three entries at Depth
                // + 1. Recursion stops at geometries with no children.
                if (inges != null && inges.Length != 0)
                {
                    // The first outer ring that has child geometries creates a body, shared by later
                    // rings, whose par points back here, so the structure can be walked up as well as down.
                    if (vobj.body == null)
                    {
                        vobj.body = new VersObj();
                        vobj.body.par = vobj;
                    }
                    //进入递归
                    GetPolygon(inges, ref vobj.body, Depth + 1);
                }
            }
            return true;
        }

        public static Geometry[] GetGeometryChildOBJ(Geometry ge)
        {
            if (ge == null)
            {
                return null;
            }
            // A count of 0 gives an empty array, which GetPolygon treats as having no children;
            // null comes back only for null input.
            Geometry[] re = new Geometry[ge.GetGeometryCount()];
            for (int i = 0; i < re.Length; i++)
            {
                re[i] = ge.GetGeometryRef(i);
            }
            return re;
        }
    }

    /// <summary>
    /// 多边形的数据结构
    /// </summary>
    public partial class VersObj
    {
        public VersObj par;   //上级图,可能为空

        /// <summary>
        /// Next level of rings; GetPolygon sets it with par and Depth, while the list constructor
        /// leaves both unset.
        /// </summary>
        public VersObj body;  //子图

        /// <summary>
        /// 0 for the level first passed to GetPolygon, plus one per level of body below it.
        /// </summary>
        public int Depth;   //深度

        /// <summary>
        /// Rings of this level; index 0 is what sheel, Point and Line treat as the first ring.
        /// </summary>
        public List<Vers> v;

        /// <summary>
        /// 多边形的第一个为面的外环
        /// </summary>
        public List<V3d> sheel
        {
            get
            {
                // Throws if v is empty. Returns the stored list itself, so changes to it change
                // this object.
                return v[0].vs;
            }
        }

        /// <summary>
        /// 多边形的第一个以后的都是内环
        /// </summary>
        public List<List<V3d>> neihuan
        {
            get
            {
                // Reads only this object's own v. The list constructor puts later rings into body,
                // so for such an object the result is empty.
                List<List<V3d>> re = new List<List<V3d>>();
                for (int i = 1; i < v.Count; i++)
                {
                    re.Add(v[i].vs);
                }
                return re;
            }
        }

        public List<List<V3d>> ShpV3d()
        {
            List<List<V3d>> re = new List<List<V3d>>();
            foreach (Vers vs in v)
            {
                // Adds the stored lists themselves, not copies.
                re.Add(vs.vs);
            }
            return re;
        }

        public Vers[] vArray
        {
            get
            {
                // Builds a new array on each call, holding the same Vers objects.
                return v.ToArray();
            }
        }

        public V3d Point
        {
            get
            {
                // Null when there are no rings or the first ring is empty.
                if (v.Count != 0 && v[0].vs.Count != 0)
                {
                    return v[0].vs[0];
                }
                return null;
            }
            set
            {
                // Replaces every ring in v with a single one-point ring; body is left as it was.
                v.Clear();
                v.Add(new Vers(value));
            }
        }

        public List<V3d> Line
        {
            get
            {
                if (v.Count != 0)
                {
                    return v[0].vs;
                }
                return null;
            }
            set
            {
                v.Clear();
                // ToArray copies the points, so later changes to the caller's list do not reach
                // this ring. A null value throws.
                v.Add(new Vers(value.ToArray()));
            }
        }

        public VersObj(List<List<V3d>> vs)
        {
            v = new List<Vers>();
            // vs must hold at least one list; an empty vs throws when vs[0] is read.
            Line = vs[0];
            if (vs.Count > 1)
            {
                // body is created whenever more than one list is given, even if every later list
                // is null or empty. For example, [outer of 5 points, empty, hole of 4 points]
                // gives v one ring of 5 and body.v one ring of 4.
                body = new VersObj();
                for (int i = 1; i < vs.Count; i++)
                {
                    if (vs[i] != null && vs[i].Count != 0)
                    {
                        body.v.Add(new Vers(vs[i].ToArray()));
                    }
                }
            }
        }
    }

    /// <summary>
    /// 路径结点
    /// </summary>
    public class Vers
    {
        public List<V3d> vs;
        public V3d[] vsArray
        {
            get
            {
                // Returns a new array on each call.
                return vs.ToArray();
            }
        }

        public Vers()
        {
            this.vs = new List<V3d>();
        }

        public Vers(params V3d[] vs)
        {
            // ToList copies the array, so later changes to the caller's array do not affect this
            // node.
            this.vs = vs.ToList();
        }
    }
}
