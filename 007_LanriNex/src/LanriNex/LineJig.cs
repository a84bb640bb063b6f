/*
 * Runs a drag jig behind the yyy command: the command reads a start point, passes the jig to
 * Editor.Drag, then prints both points. While dragging, Sampler stores each cursor point in
 * EndPoint and WorldDraw previews a line.
 */
using System;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.GraphicsInterface;
using Autodesk.AutoCAD.Runtime;

namespace LanriNex
{
    public class LineJig : DrawJig
    {
        public Point3d StartPoint { get; set; }
        public Point3d EndPoint { get; set; }
        public Editor MgdEditor { get { return Application.DocumentManager.MdiActiveDocument.Editor; } }

        protected override bool WorldDraw(Autodesk.AutoCAD.GraphicsInterface.WorldDraw draw)
        {
            // The preview ends 10 units along +X from StartPoint, e.g. (2,3,0) to (12,3,0),
            // regardless of EndPoint.
            return draw.Geometry.WorldLine(StartPoint, new Point3d(StartPoint.X + 10, StartPoint.Y, StartPoint.Z));
        }

        protected override SamplerStatus Sampler(JigPrompts prompts)
        {
            this.EndPoint = prompts.AcquirePoint().Value;

            return SamplerStatus.OK;
        }
        [CommandMethod("yyy")]
        public void TestLineJig_Method()
        {
            this.StartPoint = MgdEditor.GetPoint("Pick up start point").Value;

            MgdEditor.Drag(this);

            MgdEditor.WriteMessage(String.Format("Start point:{0}    End point{1}", this.StartPoint, this.EndPoint));
        }



    }
}
