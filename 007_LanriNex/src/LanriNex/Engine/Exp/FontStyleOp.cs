using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Windows;
using LanveRix;

using Application = Autodesk.AutoCAD.ApplicationServices.Application;
using Leader = Autodesk.AutoCAD.DatabaseServices.Leader;

namespace LanriNex.Engine.Exp
{
    /// <summary>
    /// 自定义的TextStyle列表
    /// </summary>
    public class FontStyleOp : TabsBase<FontCAD>
    {
        /// <summary>
        /// 建立时读入当前图的文字样式表，事务之外也能取到样式（如 TextConf 取第一个样式）
        /// </summary>
        public FontStyleOp()
        {
            Database d = LanveRix.CadUtil.db;
            if (d == null) return;
            using (Transaction tr = d.TransactionManager.StartTransaction())
            {
                Up_(tr, null, null);
                tr.Commit();
            }
        }

        public void Up_(Transaction tr, BlockTable bt, BlockTableRecord btr)
        {
            // Rebuilds the list from the drawing's text style table, as LineTypeOp.Up_ does.
            objs.Clear();
            TextStyleTable table = (TextStyleTable)tr.GetObject(LanveRix.CadUtil.db.TextStyleTableId, OpenMode.ForRead);
            foreach (ObjectId item in table)
            {
                objs.Add(new FontCAD((TextStyleTableRecord)tr.GetObject(item, OpenMode.ForWrite)));
            }
        }
    }
}
