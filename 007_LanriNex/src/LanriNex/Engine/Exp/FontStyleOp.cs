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
