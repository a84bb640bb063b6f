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
    }
}
