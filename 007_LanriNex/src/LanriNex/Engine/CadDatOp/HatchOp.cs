/*
 * Creates associative hatch entities in the model space of the working database, using the current
 * transaction from CadUtil.CurrentTransaction. The single-id overload wraps its id in a list and
 * calls the list overload. The list overload copies the ids into one ObjectIdCollection and
 * converts the angle, then has AddHatch build, add and pattern the hatch. Finally it sets layer,
 * color and associativity and appends the boundaries.
 */
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using LanveRix;
using LanveRix.Engine;
using System.Collections.Generic;
using SG = LanveRix;
using SK = LanveRix.Engine;

namespace LanriNex.Engine.CadDatOp
{
    /// <summary>
    /// 图案填充
    /// </summary>
    public class HatchOp
    {
        /// <summary>
        /// Shared instance. The class keeps no per-call state, so any caller can reuse it.
        /// </summary>
        public static HatchOp Instance = new HatchOp();
        /// <summary>
        /// 图案填充
        /// </summary>
        /// <param name="id">填充边界</param>
        /// <param name="hatchName">填充的名称</param>
        /// <param name="htype">类型（自定义可添加*变成图案文件）</param>
        /// <param name="angle">角度（360进制）</param>
        /// <param name="zoom">缩放</param>
        /// <param name="layerName">图层名称</param>
        /// <param name="color">颜色索引（专用）</param>
        public Hatch CreateHatch(ObjectId id, string hatchName = "SOLID",
            HatchType htype = HatchType.预定义, double angle = 0, double zoom = 1,
            string layerName = "0", int color = 7)

        {

            List<ObjectId> ids = new List<ObjectId>();
            ids.Add(id);
            return CreateHatch(ids, hatchName, htype, angle, zoom, layerName, color);
        }

        /// <summary>
        /// 图案填充
        /// </summary>
        /// <param name="ids">填充边界</param>
        /// <param name="hatchName">填充的名称</param>
        /// <param name="htype">类型（自定义可添加*变成图案文件）</param>
        /// <param name="angle">角度（360进制）</param>
        /// <param name="zoom">缩放</param>
        /// <param name="layerName">图层名称</param>
        /// <param name="color">颜色索引（专用）</param>
        public Hatch CreateHatch(List<ObjectId> ids, string hatchName = "SOLID",
            HatchType htype = HatchType.预定义, double angle = 0, double zoom = 1,
            string layerName = "0", int color = 7)

        {

            ObjectIdCollection idcoll = new ObjectIdCollection();
            foreach (ObjectId item in ids)
            {
                idcoll.Add(item);
            }
            // A one-element array holding every boundary id, so the loop below appends exactly one
            // loop of type 0, the default, rather than one loop per id.
            ObjectIdCollection[] idss = new ObjectIdCollection[1];
            idss.SetValue(idcoll, 0);
            ValneBex.GisBase.Angle a3 = ValneBex.GisBase.Angle.FromDegrees360(angle);
            // The cast maps HatchType to HatchPatternType by numeric value, so the two enums'
            // members must have matching values.
            Hatch hat = AddHatch((HatchPatternType)htype, hatchName, a3.Radians, zoom, LanveRix.CadUtil.CurrentTransaction);
            hat.Layer = layerName;
            hat.ColorIndex = color;
            // Set before AppendLoop so the hatch is tied to the boundary objects it is built from.
            hat.Associative = true;//关联性
            for (int i = 0; i < idss.Length; i++)
            { hat.AppendLoop(0, idss[i]); }
            return hat;
        }
        /// <summary>
        /// 图案填充
        /// </summary>
        private Hatch AddHatch(HatchPatternType a, string b, double c, double d, Transaction e)
        {
            Hatch w2 = null;
            w2 = new Hatch();

            w2.HatchObjectType = HatchObjectType.HatchObject;//类型默认 对象

            // Applies the database defaults first, so the angle and scale set after them are not
            // overwritten.
            w2.SetDatabaseDefaults();
            w2.PatternAngle = c;
            w2.PatternScale = d;
            var db = HostApplicationServices.WorkingDatabase;
            var bt = (BlockTable)e.GetObject(db.BlockTableId,
                            OpenMode.ForRead);
            ((BlockTableRecord)e.GetObject(bt[BlockTableRecord.ModelSpace],
                            OpenMode.ForWrite)).
                            AppendEntity(w2);
            // The new hatch is owned by model space and registered with the caller's transaction,
            // so it is committed or discarded with that transaction.
            e.AddNewlyCreatedDBObject(w2, true);

            //set pattern name
            w2.SetHatchPattern(a, b);
            return w2;
        }
    }
}
