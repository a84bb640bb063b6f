using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Windows;
using Core.UI2;
using LanveRix;
using ModelingKit;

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
