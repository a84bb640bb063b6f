/*
 * Static helpers that scale, move, rotate and mirror AutoCAD entities in the XY plane by building
 * a Matrix3d and calling TransformBy. Every pivot, offset and mirror line is placed at z = 0, so Z
 * components of Point3d2 inputs are ignored. With isCopy set, each method replaces its entity with
 * the result of CopyEntity_ and transforms that instead. Only Move(Entity, Point3d2) and
 * Rotation(Entity, Angle, ...) return the transformed entity, so they are the only way a caller
 * gets the copy back. The MoveToPoint overloads compute an offset and delegate to Move.
 */
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Runtime;
using ValneBex;
using LanveRix.Engine.CadDatOp;
using LanveRix;
using LanriNex.Engine.Exp;
using ValneBex.GisBase;
using Autodesk.AutoCAD.Geometry;

namespace LanriNex
{
    public class MatrixOp
    {
        #region 内部

        #region 缩放与平移

        /// <summary>
        /// 实体中心缩放
        /// </summary>
        public static void Zoom(Entity en,double zoom,bool isCopy=false)
        {
            
            {
                if (isCopy)
                {
                    // From here on en refers to what CopyEntity_ returned, so the transform below
                    // is applied to it rather than to the passed entity.
                    en = LanveRix.CadUtil.CopyEntity_(en);
                }
                SortBox box = new SortBox(en);
                // Scales about the bounding-box centre: with zoom 2 and centre (10,5), a point at
                // (12,5) moves to (14,5).
                Matrix3d matrix = Matrix3d.Scaling(zoom, new Point3d(box.CenX, box.CenY, 0));
                en.TransformBy(matrix);
            }
        }


        /// <summary>
        /// 按指定点缩放
        /// </summary>
        public static void Zoom(Entity en, Point3d2 zoomPoint, double zoom, bool isCopy = false)
        {
            {
                if (isCopy)
                {
                    en = LanveRix.CadUtil.CopyEntity_(en);
                }
                // The pivot's z is replaced by 0.
                Matrix3d matrix = Matrix3d.Scaling(zoom, new Point3d(zoomPoint.x, zoomPoint.y, 0));
                en.TransformBy(matrix);
            }
        }


        /// <summary>
        /// 移动=>指定偏移量
        /// </summary>
        /// <param name="Offset">偏移量</param>
        public static Entity Move(Entity en, Point3d2 Offset,bool isCopy=false)
        {
            Matrix3d matrix = new Matrix3d();
            if (isCopy)
            {
                en = LanveRix.CadUtil.CopyEntity_(en);
            }
            // This replaces the empty matrix assigned above. Only X and Y of Offset are used:
            // offset (3,-2) moves (1,1) to (4,-1).
            matrix = Matrix3d.Displacement(new Vector3d(Offset.x, Offset.y, 0));
            en.TransformBy(matrix);
            return en;
        }

        /// <summary>
        /// 移动=>指定偏移量
        /// </summary>
        public static void Move(Entity en, double xPy, double yPy, bool isCopy = false)
        {
            Matrix3d matrix = new Matrix3d();
            if (isCopy)
            {
                {
                    en = LanveRix.CadUtil.CopyEntity_(en);
                }

            }
            matrix = Matrix3d.Displacement(new Vector3d(xPy, yPy, 0));
            en.TransformBy(matrix);
        }

        /// <summary>
        /// 移动=到指定点
        /// </summary>
        public static void MoveToPoint(Entity en, double pointX,double pointY, bool isCopy = false)
        {
            // The target is built with z = 0 and handled by the Point3d2 overload.
            MoveToPoint(en, new Point3d2(pointX,pointY,0), isCopy);
        }

        /// <summary>
        /// 移动=到指定点
        /// </summary>
        public static void MoveToPoint(Entity en, Point3d2 point, bool isCopy = false)
        {
            Point3d2 Offset;
            {
                if (isCopy)
                {
                    en = LanveRix.CadUtil.CopyEntity_(en);
                }
                Point3d2 CenPoint = new SortBox(en).CenV3d;
                // The offset runs from the bounding-box centre to the target: centre (2,3) and
                // target (10,10) give offset (8,7).
                Offset = new Point3d2(point.x - CenPoint.x, point.y - CenPoint.y, 0);
                // isCopy is not passed on because the copy already exists; passing it would copy a
                // second time and leave this entity unmoved.
                Move(en, Offset);
            }
        }

        /// <summary>
        /// 移动=>指定点 从源点到指定点
        /// </summary>
        public static void MoveToPoint(Entity en, Point3d2 codeP, Point3d2 okP, bool isCopy = false)
        {
            Point3d2 Offset;

            {
                if (isCopy)
                {
                    
                        en = LanveRix.CadUtil.CopyEntity_(en);
                    
                }
                Point3d2 CenPoint = codeP;
                // The offset is from codeP to okP, so codeP acts as a reference point whose
                // position on the entity is not checked.
                Offset = new Point3d2(okP.x - CenPoint.x, okP.y - CenPoint.y, 0);
                Move(en, Offset);
            }
        }


        #endregion

        #region 旋转

        /// <summary>
        /// 旋转实体
        /// </summary>
        /// <param name="ang">度数</param>
        /// <param name="isCopy">是否复制源数据旋转</param>
        public static Entity Rotation(Entity en, Angle ang, Point3d2 center, bool isCopy = false)
        {
            Matrix3d matrix;

            // A NaN angle skips the rotation and recolours the passed entity, with no copy made
            // even when isCopy is set.
            if (double.IsNaN(ang.Degrees))
            {
                en.ColorIndex = CADColorIndex.白;
                return en;
            }

            if (isCopy)
            {
                en = LanveRix.CadUtil.CopyEntity_(en);
            }

            // Rotation is about the Z axis, so positive angles turn counterclockwise when viewed
            // from +Z.
            Vector3d vector = new Vector3d(0, 0, 1);

            // A null center falls back to the entity's bounding-box centre.
            if (center == null)
            {
                SortBox box = new SortBox(en);
                matrix = Matrix3d.Rotation(ang.Radians, vector, new Point3d(box.CenX, box.CenY, 0));
            }
            else
            {
                matrix = Matrix3d.Rotation(ang.Radians, vector, new Point3d(center.x, center.y, 0));
            }

            en.TransformBy(matrix);
            return en;
        }

        /// <summary>
        /// 旋转实体
        /// </summary>
        /// <param name="deg">度数</param>
        /// <param name="isCopy">是否复制源数据旋转</param>
        public static void Rotation(Entity en, double deg, Point3d2 center, bool isCopy = false)
        {
            // Degrees are converted through Angle.FromDegrees and the returned entity is
            // discarded: 90 turns (1,0) about the origin to (0,1).
            Rotation(en, Angle.FromDegrees(deg), center, isCopy);
        }
        #endregion

        #region 镜像

        /// <summary>
        /// 镜像Entity
        /// </summary>
        ///<param name="v1">镜像线起点</param> 
        ///<param name="v2">镜像线重点</param> 
        public static void Mirroring(Entity en, Point3d2 v1, Point3d2 v2, bool isCopy = false)
        {
            {
                Matrix3d matrix;
                {
                    Point3d p1 = new Point3d(v1.x, v1.y, 0);
                    Point3d p2 = new Point3d(v2.x, v2.y, 0);
                    // The mirror line passes through v1 and v2 at z = 0; the line (0,0)-(1,0) maps
                    // (2,3) to (2,-3).
                    matrix = Matrix3d.Mirroring(new Line3d(p1, p2));
                }


                // The matrix depends only on v1 and v2, so building it before making the copy does
                // not change the result.
                if (isCopy)
                {
                    en = LanveRix.CadUtil.CopyEntity_(en);
                }
                en.TransformBy(matrix);
            }
        }



        #endregion

        #endregion

    }
}
