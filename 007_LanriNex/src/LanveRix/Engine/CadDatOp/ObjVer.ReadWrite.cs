/*
 * Translates between AutoCAD entities and this object's vertex list ps. Each Read method checks
 * that obj.type.typeCAD matches its entity kind, returns false otherwise, and copies positions
 * from SourceEntity into ps. Each Write method pushes ps back onto the drawing. Circles, arcs,
 * ellipses and MText carry one point, while polylines and raster images carry a vertex list.
 * Polyline writes replace the source with a new lightweight Polyline built from ps, move the
 * extended data onto it and delete the original. IsReadVer and IsWriteVer tell callers which kinds
 * take part in each direction, and ps_coor exposes ps as 2D NetTopologySuite coordinates.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Runtime;
using V3dCollection = System.Collections.Generic.List<ValneBex.GisBase.V3d>;
using Autodesk.AutoCAD.Geometry;
using NetTopologySuite.Geometries;
using GisMath;

using Autodesk.AutoCAD;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Colors;
using LanriNex.Engine.CadDatOp;

namespace LanveRix.Engine.CadDatOp
{
    public partial class ObjVer : ObjBase
    {
        //读HATCH
        private bool ReadHatch()
        {
            // Hatch reading only validates the type and casts; no points are added to ps, in line
            // with IsReadVer excluding Hatch.
            if (obj.type.typeCAD != CadObjType.Hatch)
                return false;
            Hatch en_ = (Hatch)this.SourceEntity;
            return true;
        }

        //读Xline
        private bool ReadXline()
        {
            if (obj.type.typeCAD != CadObjType.Xline)
                return false;
            Xline en_ = (Xline)this.SourceEntity;
            return true;
        }

        //读RasterImage
        private bool ReadRasterImage()
        {
            // The image vertices are appended without clearing ps, so a meaningful result needs ps
            // to be empty beforehand.
            if (obj.type.typeCAD != CadObjType.RasterImage)
                return false;

            global::Autodesk.AutoCAD.Geometry.Point3dCollection vertial = ((RasterImage)SourceEntity).GetVertices();
            for (int i = 0; i < vertial.Count; i++)
            {
                ps.Add(new Point3d2(vertial[i].X, vertial[i].Y, vertial[i].Z));
            }

            return true;

        }

        //读 
        public bool IsReadVer()
        {
            // Hatch, Spline and Xline have no vertex reading; every other value, including kinds
            // without a Read method, reports true.
            if ((obj.type.typeCAD == CadObjType.Hatch) || (obj.type.typeCAD == CadObjType.Spline) || (obj.type.typeCAD == CadObjType.Xline))
                return false;
            return true;
        }
        //写 
        public bool IsWriteVer()
        {
            // Same exclusions as IsReadVer plus RasterImage, whose vertices are read but never
            // written back.
            if ((obj.type.typeCAD == CadObjType.Hatch) || (obj.type.typeCAD == CadObjType.Spline) || (obj.type.typeCAD == CadObjType.Xline) || (obj.type.typeCAD == CadObjType.RasterImage))
                return false;
            return true;
        }


        /// <summary>
        /// Falls back to a one-point list holding ps[0] when simplification returns null, so ps
        /// must be non-empty; reading this property also overwrites z删除的回头点 through
        /// RemoveBacktrackPoints.
        /// </summary>
        public List<Coordinate> ps_coor_删除直线点回头点 { get { return V3dToCoor(RemoveBacktrackPoints(ps) ?? new List<Point3d2> { ps[0] }); } }
        public List<Coordinate> ps_coor { get { return V3dToCoor(ps); } }
        /// <summary>
        ///  Point3d2 转 Coordinate
        /// </summary>
        public static List<Coordinate> V3dToCoor(V3dCollection ps)
        {
            // Z is dropped: each Point3d2 (10, 20, 5) becomes Coordinate(10, 20); order and count
            // are kept.
            List<Coordinate> meshtemp = new List<Coordinate>();
            for (int i = 0; i < ps.Count; i++)
            {
                double x = ps[i].x, y = ps[i].y;
                meshtemp.Add(new Coordinate(x, y));
            }
            return meshtemp;
        }

        private List<Point3d2> RemoveBacktrackPoints(V3dCollection points)
        {
            // Every call stores the removed points in the field z删除的回头点 as a side effect.
            return ExtractSimplifiedRing(points, out z删除的回头点);
        }

        public bool 删除回头线和直线点()
        {
            // The original end point is kept before simplification replaces ps; ps must be
            // non-empty here.
            Point3d2 p = ps[ps.Count - 1];
            var vs_ = RemoveBacktrackPoints(this.ps);
            // A null result leaves ps untouched and reports false.
            if (vs_ == null)
                return false;
            ps = vs_;
            //有删除回头点，所以加闭合线点
            if (isClosed)
            {
                // Simplification can drop the repeated closing vertex, so a closed ring gets ps[0]
                // appended again when its first and last points are farther apart than
                // CadUtil.Tolerance.
                if (GeometryMath.Distance(ps[0], ps[ps.Count - 1]) > LanveRix.CadUtil.Tolerance)
                    ps.Add(ps[0]);
            }
            else
            {
                // For an open line the original end point p is restored if simplification removed
                // it, so the line still ends where it did.
                if (GeometryMath.Distance(ps[ps.Count - 1], p) > LanveRix.CadUtil.Tolerance)
                    ps.Add(p);
            }



            return true;
        }



        private bool ReadPolyline2dVertices()
        {
            if (obj.type.typeCAD == CadObjType.Polyline2d)
            {
                Polyline2d en_ = (Polyline2d)this.SourceEntity;
                // Unlike the single-point readers, the polyline readers start a fresh ps and
                // discard earlier content.
                ps = new V3dCollection();
                foreach (ObjectId id in en_)
                {
                    Vertex2d info = LanveRix.CadUtil.GetEn_(id, OpenMode.ForRead) as Vertex2d;
                    // Curve-fit vertices are the generated points of a fitted polyline; skipping
                    // them keeps only the defining vertices.
                    if (info.VertexType == Vertex2dType.CurveFitVertex)
                    {
                        continue;
                    }
                    {

                        Point3d2 rec1_ = new Point3d2(info.Position.X, info.Position.Y, info.Position.Z);
                        rec1_.starWidth = rec1_.starWidth;
                        rec1_.endWidth = rec1_.endWidth;
                        // bulge is set only for nonzero values, so straight segments keep the
                        // Point3d2 default.
                        if (info.Bulge > 0 || info.Bulge < 0)
                            rec1_.bulge = info.Bulge;

                        ps.Add(rec1_);
                    }
                }

                // The entity's Closed flag is passed to CloseRing after all vertices are
                // collected.
                CloseRing(en_.Closed);
                return true;
            }
            return false;
        }
        private bool ReadPolyline3dVertices()
        {
            if (obj.type.typeCAD == CadObjType.Polyline3d)
            {
                Polyline3d en_ = (Polyline3d)this.SourceEntity;
                ps = new V3dCollection();
                foreach (ObjectId id in en_)
                {
                    PolylineVertex3d info = LanveRix.CadUtil.GetEn_(id, OpenMode.ForRead) as PolylineVertex3d;
                    // Control vertices belong to the spline frame rather than the drawn path, so
                    // they are skipped.
                    if (info.VertexType == Vertex3dType.ControlVertex)
                    {
                        continue;
                    }
                    Point3d2 rec1_ = new Point3d2(info.Position.X, info.Position.Y, info.Position.Z);
                    rec1_.starWidth = rec1_.starWidth;
                    rec1_.endWidth = rec1_.endWidth;
                    ps.Add(rec1_);


                }

                CloseRing(en_.Closed);
                GeometryMath.Distances(ps);
                GetCurveDistance(en_, en_.EndParam);
                return true;
            }
            return false;
        }
        private bool WritePolyline2d()
        {
            Polyline2dBuilder builder = new Polyline2dBuilder();
            builder.Owner = this;

            if (obj.type.typeCAD != CadObjType.Polyline2d)
                return false;
            // With fewer than two points no polyline is built and the source entity is left in
            // place.
            if (ps.Count < 2)
                return false;
            builder.SourcePolyline2d = SourceEntity as Polyline2d;

            {
                // The builder holds this object as Owner and the source polyline, and its
                // CopyPropertiesTo callback is handed to CreatePolyline_ to fill the new entity.
                ObjDat b = ObjDat.CreatePolyline_(new ObjDat.SetFun3(builder.CopyPropertiesTo));

                if (ps.Count >= 1)
                    (b.en as Polyline).Elevation = ps.Max(z => z.z);
                // Extended data is saved onto the new entity and DbObject is switched, so obj
                // refers to the new entity by the time the source is deleted.
                obj.ExtendedData.SaveObjZD_forDB(b.en);
                //en赋值
                obj.DbObject = b.DbObject;

            }

            // Deletion comes last, after the new entity has taken over the data.
            LanveRix.CadUtil.DelEn_(builder.SourcePolyline2d);
            return true;
        }
        private bool WritePolyline3d()
        {
            Polyline3dBuilder builder = new Polyline3dBuilder();
            builder.Owner = this;

            if (obj.type.typeCAD != CadObjType.Polyline3d)
                return false;
            if (ps.Count < 2)
                return false;
            builder.SourcePolyline3d = SourceEntity as Polyline3d;

            {
                // A 3D polyline is also rebuilt as a lightweight Polyline, so its per-vertex
                // heights end up as one elevation, the maximum z.
                ObjDat b = ObjDat.CreatePolyline_(new ObjDat.SetFun3(builder.CopyPropertiesTo3d));

                if (ps.Count >= 1)
                    (b.en as Polyline).Elevation = ps.Max(z => z.z);
                obj.ExtendedData.SaveObjZD_forDB(b.en);
                //en赋值
                obj.DbObject = b.DbObject;

            }

            LanveRix.CadUtil.DelEn_(builder.SourcePolyline3d);

            return true;
        }
        private bool ReadCircle()
        {
            if (obj.type.typeCAD != CadObjType.Circle)
                return false;
            Circle info_ = (Circle)this.SourceEntity;
            // gis圆 below is built from ps[0], which is this center only if ps was empty before the
            // call.
            ps.Add(new Point3d2(info_.Center.X, info_.Center.Y, info_.Center.Z));
            this.cad圆 = info_;
            //和dll里的圆有属性重叠
            gis圆 = new Circle_(ps[0], info_.Radius);
            return true;
        }


        private bool WriteCircle(bool b刷新 = false)
        {
            if (obj.type.typeCAD != CadObjType.Circle)
                return false;
            Circle info_ = (Circle)SourceEntity;

            // Only the center moves and the radius is unchanged; AutoCAD requires SourceEntity to
            // be open for write when a property is set.
            info_.Center = LanriNex.Engine.CadDatOp.PointConverter.V3dToPoint3d(ps[0]);
            return true;
        }


        private bool ReadArc()
        {
            if (obj.type.typeCAD != CadObjType.Arc)
                return false;
            Arc info_ = (Arc)this.SourceEntity;
            ps.Add(new Point3d2(info_.Center.X, info_.Center.Y, info_.Center.Z));
            return true;
        }
        private bool WriteArc(bool b刷新 = false)
        {
            if (obj.type.typeCAD != CadObjType.Arc)
                return false;
            Arc info_ = (Arc)SourceEntity;

            // Moves the arc to the center in ps[0]; radius and angles are unchanged.
            info_.Center = LanriNex.Engine.CadDatOp.PointConverter.V3dToPoint3d(ps[0]);
            return true;
        }

        private bool ReadMText()
        {
            if (obj.type.typeCAD != CadObjType.MText)
                return false;
            MText info_ = (MText)this.SourceEntity;
            ps.Add(new Point3d2(info_.Location.X, info_.Location.Y, info_.Location.Z));
            return true;
        }
        private bool WriteMText(bool b刷新 = false)
        {
            if (obj.type.typeCAD != CadObjType.MText)
                return false;
            MText info_ = (MText)SourceEntity;
            // The MText insertion point is taken from ps[0], the single point ReadMText stored.
            info_.Location = LanriNex.Engine.CadDatOp.PointConverter.V3dToPoint3d(ps[0]);
            return true;
        }

        private bool ReadSpline()
        {
            if (obj.type.typeCAD != CadObjType.Spline)
                return false;
            // Spline reading only casts, which throws if SourceEntity is not a Spline, and adds no
            // points.
            Spline en_ = (Spline)this.SourceEntity;

            return true;
        }
        private bool WriteSpline(bool b刷新 = false)
        {
            // Returns true without changing the spline, so callers see success with no write.
            if (obj.type.typeCAD != CadObjType.Spline)
                return false;
            return true;
        }

        private bool ReadEllipse()
        {
            if (obj.type.typeCAD != CadObjType.Ellipse)
                return false;
            Ellipse info_ = (Ellipse)this.SourceEntity;
            ps.Add(new Point3d2(info_.Center.X, info_.Center.Y, info_.Center.Z));
            return true;
        }
        private bool WriteEllipse(bool b刷新 = false)
        {
            if (obj.type.typeCAD != CadObjType.Ellipse)
                return false;
            Ellipse info_ = (Ellipse)SourceEntity;
            // Only the center moves; axes and ratio stay as they are.
            info_.Center = LanriNex.Engine.CadDatOp.PointConverter.V3dToPoint3d(ps[0]);
            return true;
        }

        private bool WriteHatch(bool b刷新 = false)
        {
            // The Hatch write reports success without touching the entity.
            if (obj.type.typeCAD != CadObjType.Hatch)
                return false;
            return true;
        }

        private bool WriteXline(bool b刷新 = false)
        {
            // The Xline write likewise only checks the type and reports success.
            if (obj.type.typeCAD != CadObjType.Xline)
                return false;

            return true;
        }
    }


}
