/*
 * Holds the vertex list of one drawing object, either read from the CAD entity of an owning ObjDat
 * or given directly as one or more point rings, and copies points between that list and the
 * entity. The constructor that takes a DBObject runs a chain of type-specific readers. Each reader
 * checks obj.type.typeCAD, and the first that matches fills ps. SaveVer_ runs the matching writers
 * in the same order to push ps back into the entity. Polyline vertices are replaced through
 * SetPolyline, and bounding boxes come from initBox or lazily from Bounds.
 */
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using OSGeo.OGR;
using LanriNex.Engine.CadDatOp;
using ValneBex.GisBase;
using ValneBex.GisVer;
using System;
using System.Collections.Generic;
using System.Linq;
using Polyline = Autodesk.AutoCAD.DatabaseServices.Polyline;
using NetTopologySuite.Geometries;
using Geometry = OSGeo.OGR.Geometry;
using GisMath;

namespace LanveRix.Engine.CadDatOp
{
    public partial class ObjVer : ObjBase
    {
        /// <summary>
        /// Box set by initBox. The DBObject constructor does not call initBox, so box stays null
        /// there until it is called.
        /// </summary>
        public SortBox box;
        public List<SortBox> polBoxs;
        minBoxS _boxs;
        public object tag;
        /// <summary>
        /// Single ring of points. It stays null when the list constructor receives several rings,
        /// which go to PolsV3d instead.
        /// </summary>
        public List<Point3d2> ps;
        public List<List<Point3d2>> PolsV3d;
        /// <summary>
        /// Set by CloseRing while reading, and by IsPsClosed in the point-list constructor.
        /// </summary>
        public bool isClosed;
        public Circle_ gis圆;
        public global::Autodesk.AutoCAD.DatabaseServices.Circle cad圆;


        public List<Point3d2> z删除的回头点;
        public List<Point3d2> z共线相切结果;
        private NetTopologySuite.Geometries.Geometry cachedGeometry;
        private Geometry cachedGdalGeometry;
        private Point3d2 cachedPoint;
        private bool hasBestDistance;
        private double bestPointDistance;
        public List<V3dLine> LineSegments;
        public LanriNex.Engine.SZLine 四至;

        public object Clone()
        {
            // MemberwiseClone is shallow, so the copy shares ps, PolsV3d, box and the owner with
            // the original, and editing a list through one shows in the other.
            return this.MemberwiseClone();
        }
        public ObjVer CloneObjVer()
        {
            return this.Clone() as ObjVer;
        }
        public List<Point3d2> GetMiniBoxForV3D()
        {
            // Needs box to be set. A null result from the fitter is passed on as null instead of a
            // vertex list.
            var res = BoxFitter.FindMinBox(GetConvexHull(), box.Height + box.Width);
            if (res == null) return null;
            return res.Vertices;
        }
        public boxPar GetMiniBoxForBox()
        {
            return BoxFitter.FindMinBox(GetConvexHull(), box.Height + box.Width);
        }

        public minBoxS Bounds
        {
            get
            {
                // Built on first read and then reused for every later read.
                if (_boxs == null) _boxs = new minBoxS(this);
                return _boxs;
            }
        }

        
        public List<List<Point3d2>> GetShpVers()
        {
            List<List<Point3d2>> list = new List<List<Point3d2>>();
            // Without owner polygon data the object's own points are used: PolsV3d when ps is
            // null, otherwise ps wrapped as the only ring.
            if (obj == null || obj.PolygonData==null)
            {
                if (this.ps == null && this.PolsV3d != null) return this.PolsV3d;
                list.Add(this.ps);
                return list;
            }

            else
            {
               // When the owner has polygon data, its rings take priority over ps and PolsV3d.
               return obj.PolygonData.GetV3dlist();
            }


        }
         public List<Point3d2> AllV3d {
            get {
                List<List<Point3d2>> x = GetShpVers();
                List<Point3d2> re = new List<Point3d2>();

                // Rings are concatenated in order, so ring boundaries are lost, and a closed
                // ring's repeated first point appears twice.
                foreach (var item in x)
                {
                    re.AddRange(item);
                }
                return re;
            }
        }

        

        public bool IsPsClosed
        {
            get
            {

                // Two points or fewer cannot form a ring.
                if (ps == null || ps.Count <= 2)
                {
                    return false;
                }
                if (ps.Count == 3)
                {
                    // Three points whose ends coincide, such as A, B, A, are a back-and-forth line
                    // rather than a ring, so this returns false.
                    if (GeometryMath.Distance2(ps[0], ps[ps.Count - 1]) < 0.0001) return false;
                }
                // Four or more points are closed when the first and last are less than 0.0001
                // apart by Distance2.
                if (GeometryMath.Distance2(ps[0], ps[ps.Count - 1]) < 0.0001)
                {
                    return true;
                }

                return false;

            }
        }

        public Point3d2[] psArray
        {
            get
            {
                // Builds a new array on every read.
                return ps.ToArray();
            }
        }
        public override string ToString()
        {
            return Point3d2.ToStringS2D(ps.ToArray());
        }
        public Entity SourceEntity
        {

            get
            {
                // Objects built from bare point lists have no owner and so have no entity.
                if (obj == null) return null;
                return obj.en;
            }
        }
        public VerObj shpObj
        {
            get
            {

                return obj.shpObj;

            }

        }
        public ObjVer(List<List<Point3d2>> ps) : base(null)
        {
            // Each instance gets its own generator, separate from the static SharedRandom.
            randomSource = new System.Random();
            // One ring goes to ps. Several rings go to PolsV3d and leave ps null, and isClosed is
            // not computed here.
            if (ps.Count == 1)
            {
                this.ps = ps[0];
            }
            else
            {
                this.PolsV3d = ps;
            }
            initBox();

        }
        public static System.Random SharedRandom = new Random();
        /// <summary>
        /// Reads the points of the owner's entity; the readers are tried in the order SaveVer_
        /// writes them, and Polyline3d comes last.
        /// </summary>
        public ObjVer(DBObject db, ObjDat obj) : base(obj)
        {
            randomSource = new Random();
            ps = new List<Point3d2>();
            // The || chain stops at the first reader whose type test passes. ps was just created
            // empty, so that reader appends into a fresh list. Only when no reader claims the type
            // does the Polyline3d reader run.
            if (!(ReadPointEntity() || ReadTextEntity() || ReadBlockReference() || ReadLineEntity() || ReadPolylineEntity()
                || ReadPolyline2dVertices() || ReadCircle() || ReadArc() || ReadMText() || ReadSpline() || ReadEllipse()
                || ReadHatch() || ReadXline() || ReadRasterImage()))
            {
                ReadPolyline3dVertices();
            }
        }
        System.Random randomSource ;
        public ObjVer(List<Point3d2> ps, ObjDat obj = null) : base(obj)
        {
            randomSource = new Random();
            // Null or empty input leaves ps null and box unset.
            if (ps == null || ps.Count == 0) return;
            this.ps = ps;
            initBox();
            isClosed = IsPsClosed;
        }

        public void initBox()
        {
            if (ps != null)
            {
                // When an entity exists, the box is built from the entity rather than from ps.
                if (obj != null && SourceEntity != null)
                {
                    box = new SortBox(SourceEntity);
                    return;
                }

                // An empty ps falls back to the first ring of PolsV3d, so this path relies on
                // PolsV3d holding at least one ring.
                if (ps.Count == 0)
                {
                    box = new SortBox(PolsV3d[0]);
                    return;

                }
                box = new SortBox(ps);
            }
            else if (PolsV3d != null && PolsV3d.Count != 0)
            {
                box = new SortBox(PolsV3d[0]);
            }
        }


        public bool SaveVer_()
        {
            // Writing needs an entity and at least one point. The writers then run in the reader
            // order, and each returns true once it has handled its own type.
            if (SourceEntity == null) return false;
            if (ps == null) return false;
            if (ps.Count == 0) return false;
            if (WritePointEntity()) return false;
            if (WriteTextEntity()) return false;//TEXT
            if (WriteBlockReference()) return false;//BLOCKREF
            if (WriteLineEntity()) return false;//Line
            if (WritePolylineEntity()) return false;// Polyline
            if (WritePolyline2d()) return false;
            if (WriteCircle()) return false;
            if (WriteArc()) return false;
            if (WriteMText()) return false;
            if (WriteSpline()) return false;
            if (WriteEllipse()) return false;
            // Covers Hatch and Xline in one step. Polyline3d is the fallback when no earlier
            // writer matched.
            if (WriteOtherEntity()) return false;
            WritePolyline3d();

            return false;
        }

        private bool WriteOtherEntity()
        {
            return WriteHatch() || WriteXline();
        }

        private bool ReadPointEntity()
        {
            if (obj.type.typeCAD != CadObjType.DBPoint)
            {
                return false;
            }
            var dbpoint = (DBPoint)this.SourceEntity;
            var pos = dbpoint.Position;
            this.ps.Add(new Point3d2(pos.X, pos.Y, pos.Z));

            return true;
        }
        private bool WritePointEntity(bool isUpdateBox = false)
        {
            if (obj.type.typeCAD != CadObjType.DBPoint)
            {
                return false;
            }
            var dbpoint = (DBPoint)this.SourceEntity;

            // Point-like entities keep a single position, so only ps[0] is written.
            dbpoint.Position = PointConverter.V3dToPoint3d(ps[0]);
            return true;

        }

        private bool ReadTextEntity()
        {
            if (obj.type.typeCAD != CadObjType.DBText)
            {
                return false;
            }
            var dbtext = (DBText)this.SourceEntity;
            var pos = dbtext.Position;
            this.ps.Add(new Point3d2(pos.X, pos.Y, pos.Z));

            return true;
        }

        private bool WriteTextEntity(bool isUpdateBox = false)
        {
            if (obj.type.typeCAD != CadObjType.DBText)
            {
                return false;
            }
            var dbtext = (DBText)this.SourceEntity;

            dbtext.Position = PointConverter.V3dToPoint3d(this.ps[0]);
            return true;
        }
        private bool ReadBlockReference()
        {
            if (obj.type.typeCAD != CadObjType.BlockReference)
            {
                return false;
            }
            var dbtext = (BlockReference)this.SourceEntity;
            var pos = dbtext.Position;
            this.ps.Add(new Point3d2(pos.X, pos.Y, pos.Z));

            return true;
        }
        private bool WriteBlockReference(bool isUpdateBox = false)
        {
            if (obj.type.typeCAD != CadObjType.BlockReference)
            {
                return false;
            }
            var dbtext = (BlockReference)this.SourceEntity;

            // A block reference is moved by its insertion position only; any other points in ps
            // are ignored.
            dbtext.Position = PointConverter.V3dToPoint3d(this.ps[0]);
            return true;
        }

        private bool ReadLineEntity()
        {
            if (obj.type.typeCAD != CadObjType.Line)
            {
                return false;
            }
            var line = (Line)this.SourceEntity;
            this.ps.Add(new Point3d2(line.StartPoint.X, line.StartPoint.Y, line.StartPoint.Z));
            this.ps.Add(new Point3d2(line.EndPoint.X, line.EndPoint.Y, line.EndPoint.Z));

            return true;
        }
        private bool WriteLineEntity(bool isUpdateBox = false)
        {
            if (obj.type.typeCAD != CadObjType.Line)
            {
                return false;
            }
            var line = (Line)this.SourceEntity;
            // A Line needs two points; points after ps[1] are ignored.
            if (ps.Count < 2) return false;
            line.StartPoint = PointConverter.V3dToPoint3d(ps[0]);
            line.EndPoint = PointConverter.V3dToPoint3d(ps[1]);
            return true;
        }
        private bool ReadPolylineEntity()
        {
            if (obj.type.typeCAD != CadObjType.Polyline)
            {
                return false;
            }


            var objX = (Polyline)this.SourceEntity;
            for (int i = 0; i < objX.NumberOfVertices; i++)
            {
                Point3d2 v3d;
                var Vertex = objX.GetPoint3dAt(i);
                v3d = new Point3d2(Vertex.X, Vertex.Y, Vertex.Z);
                // Each vertex takes the polyline's Elevation as its z, since a lightweight
                // polyline lies in one plane.
                v3d.z = objX.Elevation;
                v3d.starWidth = objX.GetStartWidthAt(i);
                v3d.endWidth = objX.GetEndWidthAt(i);
                // Bulge and widths are kept per vertex so that SetPolyline can restore arcs and
                // widths when writing back.
                v3d.bulge = objX.GetBulgeAt(i);
                ps.Add(v3d);
            }
            // Passes the entity's Closed flag so the ring is made explicit in ps.
            CloseRing(objX.Closed);
            return true;
        }
        private bool WritePolylineEntity()
        {
            if (obj.type.typeCAD != CadObjType.Polyline)
            {
                return false;
            }
            if (ps.Count < 2) return false;
            var objX = (Polyline)this.SourceEntity;
            // Uses the overload that leaves the polyline's Closed flag and Elevation as they are.
            SetPolyline(objX, ps, false);
            return true;
        }

        public static void SetPolyline(Polyline d, List<Point3d2> ps)
        {
            if (ps.Count <= 1) return;
            var oldCount = d.NumberOfVertices;

            // Two placeholder vertices are appended before the old ones are removed, so the
            // polyline never falls below two vertices. With 4 old vertices and 5 new points the
            // count goes 4, 6, 2, 7 and ends at 5.
            d.AddVertexAt(oldCount, new Point2d(0, 0), 0, 0, 0);
            d.AddVertexAt(oldCount + 1, new Point2d(0, 0), 0, 0, 0);
            for (int i = 0; i < oldCount; i++)
            {
                d.RemoveVertexAt(0);
            }
            bool isclose = false;
            // First and last points within 0.000001 of each other mark the ring as closed.
            if (GeometryMath.Distance(ps[0], ps[ps.Count - 1]) < 0.000001)
            {
                isclose = true;
            }
            var count = ps.Count;
            // Closed is read before it is set below, so the repeated last point is dropped only
            // when the polyline was already closed. The Closed flag then draws the closing
            // segment.
            if (d.Closed & isclose)
            {
                count = count - 1;
            }



            d.Closed = isclose;
            // Lightweight polylines have one elevation, taken from the first point.
            d.Elevation = ps[0].z;
            for (int i = 0; i < count; i++)
            {
                // New vertices go after the two placeholders, at index i + 2.
                d.AddVertexAt(i + 2, PointConverter.V3dToPoint2d(ps[i]), ps[i].bulge, ps[i].starWidth, ps[i].endWidth);
            }
            // Removes the two placeholders, which sit at index 0 once the old vertices are gone.
            d.RemoveVertexAt(0);
            d.RemoveVertexAt(0);
        }

        
        /// <summary>
        /// Same replacement as the two-argument overload, but Closed and Elevation are left
        /// unchanged and the bool argument is not read.
        /// </summary>
        public static void SetPolyline(Polyline d, List<Point3d2> ps, bool xxx)
        {
            if (ps.Count <= 1) return;
            var oldCount = d.NumberOfVertices;

            d.AddVertexAt(oldCount, new Point2d(0, 0), 0, 0, 0);
            d.AddVertexAt(oldCount + 1, new Point2d(0, 0), 0, 0, 0);
            for (int i = 0; i < oldCount; i++)
            {
                d.RemoveVertexAt(0);
            }
            bool isclose = false;
            if (GeometryMath.Distance(ps[0], ps[ps.Count - 1]) < 0.000001)
            {
                isclose = true;
            }
            var count = ps.Count;
            if (d.Closed & isclose)
            {
                count = count - 1;
            }

            for (int i = 0; i < count; i++)
            {
                d.AddVertexAt(i + 2, PointConverter.V3dToPoint2d(ps[i]), ps[i].bulge, ps[i].starWidth, ps[i].endWidth);
            }
            d.RemoveVertexAt(0);
            d.RemoveVertexAt(0);
        }
        
        private void CloseRing(bool closed)
        {
            // Fewer than three points cannot form a ring and are left unchanged.
            if (ps.Count < 3)
            {
                return;
            }
            // An end point within CadUtil.Tolerance of the start is replaced by a point built from
            // the start, so the two ends match exactly.
            if (GeometryMath.Distance2(ps[0], ps[ps.Count - 1]) <= CadUtil.Tolerance)
            {
                ps[ps.Count - 1] = new Point3d2(ps[0]);
                isClosed = true;
                return;
            }
            // For an entity marked closed whose list is open, a point built from the first is
            // appended. A closed square of 4 vertices becomes 5 points.
            if (closed)
            {
                ps.Add(new Point3d2(ps[0]));
                isClosed = true;
            }
        }
    }
}
