using System.Collections.Generic;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.GraphicsInterface;

namespace LanriNex
{
    /// <summary>
    /// 拖动绘制矩形：从左下角拖到对角点，Corners 是 UCS 中的四个角点（逆时针），UCS 为拖动时的用户坐标系
    /// </summary>
    public class DrawJigger9 : DrawJig
    {
        /// <summary>
        /// start is combined directly with the UCS-space cursor point below, so it is taken as a
        /// UCS coordinate.
        /// </summary>
        Point3d start;
        public List<Point3d> Corners = new List<Point3d>();
        public Matrix3d UCS;

        public DrawJigger9(Point3d start)
        {
            this.start = start;
            // The UCS is read once, so a UCS change during the drag is not picked up.
            UCS = Application.DocumentManager.MdiActiveDocument.Editor.CurrentUserCoordinateSystem;
        }

        protected override SamplerStatus Sampler(JigPrompts prompts)
        {
            JigPromptPointOptions o = new JigPromptPointOptions("\n指定对角点: ");
            o.UseBasePoint = true;
            o.BasePoint = start;
            o.Cursor = CursorType.RubberBand;
            PromptPointResult r = prompts.AcquirePoint(o);
            // Any non-OK status cancels the jig, and Corners keeps the last sampled rectangle.
            if (r.Status != PromptStatus.OK) return SamplerStatus.Cancel;
            // AcquirePoint gives a WCS point. The inverse UCS brings it into UCS so the sides
            // follow the UCS axes.
            Point3d end = r.Value.TransformBy(UCS.Inverse());
            // All corners sit at start.Z. Start (0,0) and end (5,3) give (0,0),(5,0),(5,3),(0,3),
            // which is counter-clockwise only when end is up and to the right.
            Corners = new List<Point3d> { start, new Point3d(end.X, start.Y, start.Z), new Point3d(end.X, end.Y, start.Z), new Point3d(start.X, end.Y, start.Z) };
            return SamplerStatus.OK;
        }

        protected override bool WorldDraw(WorldDraw draw)
        {
            Point3dCollection pts = new Point3dCollection();
            // Geometry is drawn in WCS. An empty Corners draws an empty polygon.
            foreach (Point3d p in Corners) pts.Add(p.TransformBy(UCS));
            return draw.Geometry.Polygon(pts);
        }
    }
}
