/*
 * Holds a BlockTab wrapper for each block table record in LanveRix.CadUtil's database.
 * LoadBlockTabs clears the list and refills it, opening every record for write through the given
 * transaction, so the wrappers stay usable only while that transaction is open.
 */
using System.Windows.Forms;
using Autodesk.AutoCAD.DatabaseServices;
using Color = System.Drawing.Color;

namespace LanriNex.Engine.Exp
{
    public class BlockTabOp : TabsBase<BlockTab>
    {
        /// <summary>
        /// </summary>
        /// <param name="tr"></param>
        /// <param name="bt"></param>
        /// <param name="btr"></param>
        public void LoadBlockTabs(Transaction tr, BlockTable bt, BlockTableRecord btr)
        {
            objs.Clear();
            var lt = tr.GetObject(LanveRix.CadUtil.db.BlockTableId, OpenMode.ForWrite) as BlockTable;
            foreach (ObjectId item in lt)
            {
                var t = tr.GetObject(item, OpenMode.ForWrite) as BlockTableRecord;
                objs.Add(new BlockTab(t));
            }
        }
    }
}
