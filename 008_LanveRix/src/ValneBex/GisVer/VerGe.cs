/*
 * Turns OGR geometries, NetTopologySuite coordinates and plain point lists into a VersObj tree of
 * point lists. The Geometry constructor matches on the masked type code. Points, line strings and
 * multipoints become one flat list. Any other type goes to GetPolygon, which reads the children
 * recursively into body levels linked by par. The conversions between V3d and Coordinate keep only
 * X and Y, while the OGR readers also take Z.
 */
using Coordinate = NetTopologySuite.Geometries.Coordinate;
using OSGeo.OGR;
using ValneBex.GisBase;

using System.Collections.Generic;
using System.Linq;


namespace ValneBex.GisVer
{
    /// <summary>
    /// OGR_G_Swap... 未支持
    /// OGR_G_Value 未支持
    /// OGR_G_GetLinearGeometry 未支持
    /// OGR_G_GetCurveGeometry 未支持
    /// OGR_G_Workaround... 未支持
    /// OGR_G_CreateFromGML 未支持
    /// OGR_G_ExportToGML 未支持
    /// OGR_G_CreateFromGMLTree 未支持
    /// OGR_G_ExportToGMLTreeEx 未支持
    /// OGR_G_ExportEnvelopeToGMLTreeEx 未支持
    /// OGR_G_ExportToJson 未支持
    /// OGR_G_CreateFromJson 未支持
    /// OGR_G_ExportToKML 未支持
    /// EsriShape API 未支持
    /// OGR_G_ForceTo 未支持
    /// OGR_G_GetCoordinateDimension 暂时不支持
    /// OGR_G_CoordinateDimension 暂时不支持
    /// </summary>
    public class VerGe
    {
        /// <summary>
        /// 几何数据类型 点线面
        /// </summary>
        public GisType type
        {
            // The getter reads ge, which only the Geometry constructor sets.
            get
            {
                // The raw OGR type code is cast to GisType without the masking the constructor
                // applies.
                return (GisType)ge.GetGeometryType();
            }
        }
        /// <summary>
        /// 底层几何数据类型
        /// </summary>
        public Geometry ge;
        /// <summary>
        /// 图形数据
        /// </summary>
        public VersObj vs;

        /// <summary>
        /// The first list becomes the outer line and the later non-empty lists go into vs.body, as
        /// the VersObj constructor arranges.
        /// </summary>
        public VerGe(List<List<V3d>> ps)
        {
            vs = new VersObj();
            vs = new VersObj(ps);
        }
        /// <summary>
        /// 一组点构成的单层数据（点、线或面的外轮廓）
        /// </summary>
        public VerGe(V3d[] ps)
        {
            // Wraps the points as the single entry of vs, leaving ge null.
            vs = new VersObj(ps);
        }
        /// <summary>
        /// 读取 OGR 几何：点、线、点集各成一组点；面的 v[0] 为外轮廓，其后为内环；
        /// 其他集合按子几何读取
        /// </summary>
        public VerGe(Geometry ge)
        {
            // The reference is kept so that type can query it later.
            this.ge = ge;
            vs = new VersObj();
            // Only the low eight bits of the type code are matched, so codes that differ only in
            // higher bits reach the same case.
            switch ((wkbGeometryType)((int)ge.GetGeometryType() & 0xFF))
            {
                case wkbGeometryType.wkbPoint:
                    // Point stores a single entry, which is null if the point has no vertices.
                    vs.Point = GetPoint(ge);
                    break;
                case wkbGeometryType.wkbLineString:
                    vs.Line = GetLine(ge).ToList();
                    break;
                case wkbGeometryType.wkbMultiPoint:
                    // Each child point becomes one item of a single line, so vs.Point returns the
                    // first one.
                    vs.Line = GetPoints(ge);
                    break;
                default:
                    // Polygons and other collections are read child by child, with nested children
                    // going one level deeper into vs.body.
                    GetPolygon(GetGeometryChildOBJ(ge), ref vs);
                    break;
            }
        }
        #region V<->Coor
        /// <summary>
        /// Returns null for a null or vertex-less geometry, otherwise the first vertex including Z.
        /// </summary>
        public static V3d GetPoint(Geometry ge)
        {
            if (ge == null)
                return null;
            if (ge.GetPointCount() == 0)
                return null;
            return new V3d(ge.GetX(0), ge.GetY(0), ge.GetZ(0));
        }
        /// <summary>
        /// Adds one entry per child, so an empty child point puts a null into the list at its
        /// index.
        /// </summary>
        public static List<V3d> GetPoints(Geometry ge)
        {
            var r = new List<V3d>();
            for (int i = 0; i < ge.GetGeometryCount(); i++)
            {
                var p = GetPoint(ge.GetGeometryRef(i));
                r.Add(p);
            }
            return r;
        }
        /// <summary>
        /// Z is lost here because CoorToV3d copies only X and Y.
        /// </summary>
        public static V3d[] GetLine(NetTopologySuite.Geometries.LineString line)
        {
            return CoorToV3d(line.Coordinates);
        }
        /// <summary>
        /// Only x and y are copied, so V3d(1,2,5) becomes Coordinate(1,2).
        /// </summary>
        public static Coordinate V3dToCoor(V3d v)
        {
            return new Coordinate(v.x, v.y);
        }
        public static List<Coordinate> V3dToCoor(List<V3d> vs)
        {
            var cs = new List<Coordinate>();
            foreach (var item in vs)
            {
                cs.Add(V3dToCoor(item));
            }
            return cs;
        }
        public static Coordinate[] V3dToCoor(V3d[] vs)
        {
            Coordinate[] r = new Coordinate[vs.Length];
            for (int i = 0; i < vs.Length; i++)
            {
                r[i] = V3dToCoor(vs[i]);
            }
            return r;
        }
        public static V3d CoorToV3d(Coordinate coor)
        {
            return new V3d(coor.X, coor.Y);
        }
        public static V3d[] CoorToV3d(Coordinate[] coor)
        {
            V3d[] r = new V3d[coor.Length];
            for (int i = 0; i < coor.Length; i++)
            {
                r[i] = CoorToV3d(coor[i]);
            }
            return r;
        }
        public static List<V3d> CoorToV3d(List<Coordinate> coors)
        {
            var vs = new List<V3d>();
            foreach (var item in coors)
            {
                vs.Add(CoorToV3d(item));
            }
            return vs;
        }
        /// <summary>
        /// A null geometry yields an empty array; otherwise every coordinate of the geometry is
        /// converted in order, without Z.
        /// </summary>
        public static V3d[] GetLine(NetTopologySuite.Geometries.Geometry ge)
        {
            if (ge == null)
                return new V3d[0];
            var r = new V3d[ge.Coordinates.Length];
            for (int i = 0; i < r.Length; i++)
            {
                r[i] = CoorToV3d(ge.Coordinates[i]);
            }
            return r;
        }
        /// <summary>
        /// Unlike the NetTopologySuite overloads, this reads Z for each vertex through GetZ.
        /// </summary>
        public static V3d[] GetLine(Geometry ge)
        {
            List<V3d> l;
            if (!(ge == null))
            {
                l = new List<V3d>();
                for (int i = 0; i < ge.GetPointCount(); i++)
                {
                    l.Add(new V3d(ge.GetX(i), ge.GetY(i), ge.GetZ(i)));
                }
            }
            else
                return new V3d[0];
            return l.ToArray();
        }
        #endregion 
        #region Ogr

        /// <summary>
        /// Adds one Vers per child to vobj.v. The first child that has children of its own creates
        /// vobj.body with par pointing back, and every such child feeds that same body at Depth+1.
        /// For example, two children with two sub-children each give two entries at depth 0 and
        /// four in body at depth 1. It returns false only for a null array.
        /// </summary>
        public static bool GetPolygon(Geometry[] ges, ref VersObj vobj, int Depth = 0)
        {
            if (ges == null)
                return false;
            vobj.Depth = Depth;
            bool bodyMade = false;
            for (int i = 0; i < ges.Length; i++)
            {
                vobj.v.Add(new Vers { vs = GetLine(ges[i]).ToList() });
                var ges_ = GetGeometryChildOBJ(ges[i]);
                if (ges_ == null || ges_.Length == 0)
                    continue;
                if (!bodyMade)
                {
                    vobj.body = new VersObj();
                    vobj.body.par = vobj;
                    bodyMade = true;
                }
                GetPolygon(ges_, ref vobj.body, Depth + 1);
            }
            return true;
        }
       /// <summary>
       /// Returns null for a null geometry and an empty array when there are no children, which
       /// GetPolygon treats as a leaf.
       /// </summary>
       public static Geometry[] GetGeometryChildOBJ(Geometry ge)
        {
            Geometry[] ges;
             if (ge == null)
                 return null;
             ges = new Geometry[ge.GetGeometryCount()];
             for (int i = 0; i < ges.Length; i++)
             {
                 ges[i] = ge.GetGeometryRef(i);
             }
             return ges;
        }
        #endregion
    }
}
