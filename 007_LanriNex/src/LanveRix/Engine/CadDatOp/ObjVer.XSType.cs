/*
 * Helpers nested in ObjVer that carry an origin point or an index into comparison and labelling
 * code. CollinearSortContext and IntersectionKey measure points against a stored Origin, for
 * ordering by distance and for a strictly-farther test. LabelBuilder writes angle text onto a
 * DBText and reads the segment number from an IndexHolder, which several builders can share.
 * EndpointSelector and XSType express which of two lines at a shared corner moves to the other
 * side.
 */
using System;
using System.Linq;
using Autodesk.AutoCAD.Geometry;
using ValneBex.GisBase;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.Windows;
using System.Management;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using NetTopologySuite.IO;
using NetTopologySuite.Geometries;
using NetTopologySuite.LinearReferencing;
using GisMath;
using NetTopologySuite.Operation.Overlay;
using System.Windows.Forms;
using Autodesk.AutoCAD.ApplicationServices;
using NetTopologySuite.Operation.Valid;
using LanveRix.Engine.CadDatOp;


namespace LanveRix.Engine.CadDatOp
{
    /// <summary>
    /// 一个记录找对方对象的关系记录类(和实体中间的信息)
    /// </summary>
    public partial class ObjVer : ObjBase
    {
        /// <summary>
        /// Holds the origin that a point comparison measures distances from.
        /// </summary>
        private sealed class CollinearSortContext
        {
            public Point3d2 Origin;
            public Comparison<Point3d2> SortComparison;

            /// <summary>
            /// Orders points by ascending distance from Origin, scaled by 10000 and rounded. For
            /// example, distances 1.2 and 1.0 give 2000, so the first sorts later. Differences
            /// under 0.00005 round to 0 and count as equal. A difference above about 214748 makes
            /// Convert.ToInt32 throw.
            /// </summary>
            internal int CompareByDistance(Point3d2 a3, Point3d2 b3)
            {
                double b = GeometryMath.Distance(a3, Origin);
                double a = GeometryMath.Distance(b3, Origin);
                return Convert.ToInt32((b - a) * 10000);
            }
        }

        private sealed class IntersectionKey
        {
            public Point3d2 Origin;

            /// <summary>
            /// True only when a is strictly farther from Origin than b under Distance2; ties return
            /// false.
            /// </summary>
            internal bool IsFarther(Point3d2 a, Point3d2 b)
            {
                return GeometryMath.Distance2(Origin, a) > GeometryMath.Distance2(Origin, b);
            }
        }

        /// <summary>
        /// A reference holder, so every builder that shares one instance sees the current Index
        /// when it runs.
        /// </summary>
        private sealed class IndexHolder
        {
            public int Index;
        }

        /// <summary>
        /// Settings for one angle label; IndexState must be set before either method runs, or the
        /// index read fails.
        /// </summary>
        private sealed class LabelBuilder
        {
            public Point3d2 StartPoint;
            public Point3d2 EndPoint;
            public double Degrees;
            public double rdeg;
            public Point3d2 Anchor;
            public IndexHolder IndexState;

            /// <summary>
            /// Builds a V3dLine for segment indexes Index-1 and Index and labels it. For example,
            /// Degrees 45.678 gives "45.68" followed by the line's 朝向角度名称. The label sits at Anchor
            /// with z set to 0, on layer 内农范围角度标注 with height 0.1.
            /// </summary>
            internal void SetLabelText(DBText z)
            {
                var d = new V3dLine(this.StartPoint, this.EndPoint, this.IndexState.Index - 1, this.IndexState.Index, this.Degrees, this.rdeg);
                z.TextString = this.Degrees.ToString("0.00") + d.朝向角度名称;
                z.Layer = "内农范围角度标注";
                z.Height = 0.1;
                z.Position = new Point3d(this.Anchor.x, this.Anchor.y, 0);
            }

            /// <summary>
            /// Sets the same text, layer, height and position as SetLabelText.
            /// </summary>
            internal void ApplyLabelProperties(DBText z)
            {
                var d = new V3dLine(this.StartPoint, this.EndPoint, this.IndexState.Index - 1, this.IndexState.Index, this.Degrees, this.rdeg);
                z.TextString = this.Degrees.ToString("0.00") + d.朝向角度名称;
                z.Layer = "内农范围角度标注";
                z.Height = 0.1;
                z.Position = new Point3d(this.Anchor.x, this.Anchor.y, 0);
            }
        }

        /// <summary>
        /// 对应矢量的类型
        /// </summary>
        /// <summary>
        /// Chooses which of two lines at a shared corner moves to the other side.
        /// </summary>
        public delegate XSType EndpointSelector(V3dLine a, V3dLine b);

        /// <summary>
        /// None is 0, so an unset XSType field reads as None.
        /// </summary>
        public enum XSType
        {
            /// <summary>
            /// 不存在
            /// </summary>
            None = 0,
            /// <summary>
            /// v1=>v2
            /// </summary>
            V1ToV2 = 1,
            /// <summary>
            /// v2=>v1
            /// </summary>
            V2ToV1 = 2,
        }
    }
}
