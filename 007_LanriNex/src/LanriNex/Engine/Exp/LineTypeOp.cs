/*
 * Rebuilds the cached linetype list from the current database's linetype table inside the caller's
 * transaction.
 */
using Autodesk.AutoCAD.DatabaseServices;


namespace LanriNex.Engine.Exp
{
    /// <summary>
    /// 图形的线集合 用来管理全部线
    /// </summary>
    public class LineTypeOp:TabsBase<LintTypeCAD>
    {

        public void Up_(Transaction tr, BlockTable bt, BlockTableRecord btr) {
        
            // Clearing first means repeated calls reflect the table as it is now, with no stale or
            // doubled entries.
            objs.Clear();
            LinetypeTable lineTable = (LinetypeTable)tr.GetObject(LanveRix.CadUtil.db.LinetypeTableId, OpenMode.ForRead);
            foreach (ObjectId item in lineTable)
            {
                LinetypeTableRecord acCurEntityLines = (LinetypeTableRecord)tr.GetObject(item, OpenMode.ForRead);
                objs.Add(new LintTypeCAD(acCurEntityLines));
            }
        }
    }
}
