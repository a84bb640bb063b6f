/*
 * Helpers nested in ObjVer: object-to-key readers and greater-than predicates for sorting,
 * line-pair classifiers, a rotated copy of a point list with its bounding box, and builders that
 * copy a source 2D or 3D polyline's display properties onto a new Polyline. Each builder needs
 * both SourcePolyline and Owner set before use, because the vertices come from the owner's ps and
 * isClosed. The static delegate fields in each ComparerCache match the signatures of its instance
 * methods.
 */
using System;
using System.Collections.Generic;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;
using LanriNex.Engine;
using RalvoDor;
using ValneBex;
using ValneBex.GisBase;
using CoreSYS;
using AcWindows = Autodesk.AutoCAD.Windows;
namespace LanveRix.Engine.CadDatOp
{
  public partial class ObjVer : ObjBase
  {
    private partial class LinePath
    {
      /// <summary>
      /// Casts the untyped argument directly, so passing anything other than a LineGroup throws
      /// InvalidCastException.
      /// </summary>
      internal static double ReadSortValue(object a)
      {
        return ((LineGroup) a).TotalLength;
      }

      internal static int ReadSortRank(object a)
      {
        return ((LineGroup) a).SegmentCount;
      }

      internal static int CountLines(object a)
      {
        return ((List<V3dLine>) a).Count;
      }

      /// <summary>
      /// Returns the SZLine's GetDisCout value as the key, under the same unchecked cast rule as
      /// the readers above.
      /// </summary>
      internal static double ReadDiscount(object a)
      {
        return ((SZLine) a).GetDisCout;
      }

      [Serializable]
      internal sealed class ComparerCache
      {
        public static readonly ComparerCache Default = new ComparerCache();
        public static LinqExp.SortPredicate<LineGroup> AscendingSort;
        public static LinqExp.SortPredicate<LineGroup> DescendingSort;

        /// <summary>
        /// Strict greater-than, so two groups of equal TotalLength compare false in either order;
        /// the method below is identical.
        /// </summary>
        internal bool CompareSortValue(LineGroup a, LineGroup b)
        {
          return a.TotalLength > b.TotalLength;
        }

        internal bool CompareSortValueWithHelper(LineGroup a, LineGroup b)
        {
          return a.TotalLength > b.TotalLength;
        }
      }
    }

    public class RotatedPolyline
    {
      public List<Point3d2> Points;
      public SortBox box;

      public double HalfPerimeter
      {
        get
        {
          // Width plus height of the rotated box, e.g. a 3 by 4 box gives 7.
          return this.box.Width + this.box.Height;
        }
      }

      /// <summary>
      /// Each point is rotated about cen by angDel degrees, so 90 turns (1,0) about the origin to
      /// (0,1).
      /// </summary>
      public RotatedPolyline(List<Point3d2> ps, double angDel, Point3d2 cen)
      {
        this.Points = new List<Point3d2>();
        Angle angle = Angle.FromDegrees(angDel);
        for (int index = 0; index < ps.Count; ++index)
          this.Points.Add(GeometryMath.Rotate(cen, angle, ps[index]));
        // Built after the loop, so the box bounds the rotated points rather than the inputs.
        this.box = new SortBox(this.Points);
      }

      public void Draw() => ObjDat.CreatePolyline_(this.Points, 1, Resources2.StringTable.GetString2(9912), false);
    }

    private class EntityRecord
    {
      public ObjDat Source;
      public bool Closed;
      public double SortKey;
      public string Label;

      /// <summary>
      /// Argument order differs from field order: b is the Label, c is Closed and d is the SortKey.
      /// </summary>
      public EntityRecord(ObjDat a, string b, bool c, double d)
      {
        this.Source = a;
        this.Closed = c;
        this.SortKey = d;
        this.Label = b;
      }
    }

    private sealed class Polyline2dBuilder
    {
      public Polyline2d SourcePolyline2d;
      public ObjVer Owner;

      internal void CopyPropertiesTo(Polyline z)
      {
        ((Entity) z).Layer = ((Entity) this.SourcePolyline2d).Layer;
        ((Entity) z).ColorIndex = ((Entity) this.SourcePolyline2d).ColorIndex;
        ((Entity) z).Linetype = ((Entity) this.SourcePolyline2d).Linetype;
        z.Elevation = this.SourcePolyline2d.Elevation;
        z.Thickness = this.SourcePolyline2d.Thickness;
        z.Closed = this.SourcePolyline2d.Closed;
        // Runs after Closed is copied, with vertices and closure from Owner.ps and Owner.isClosed;
        // a null Owner throws here.
        ObjVer.SetPolyline(z, this.Owner.ps, this.Owner.isClosed);
      }
    }

    [Serializable]
    private sealed class ComparerCache
    {
      public static readonly ComparerCache SharedInstance = new ComparerCache();
      public static Func<Point3d2, double> ZOfPointSelector;
      public static Func<Point3d2, double> ZOfPointSelectorAlt;
      public static Func<Point3d2, string> Point2DTextSelector;
      public static SkyExtensions.一参数<InterDat> InterDatArgSelector;
      public static EndpointSelector LineComparerOne;
      public static EndpointSelector LineComparerTwo;
      public static EndpointSelector LineComparerThree;
      public static EndpointSelector LineComparerFour;
      public static LinqExp.SortPredicate<EntityRecord> EntityAscending;
      public static LinqExp.SortPredicate<EntityRecord> EntityDescending;
      public static Func<string, string> TextIdentity;

      internal double ZOfPoint(Point3d2 t)
      {
        return t.z;
      }

      internal double ZOfPointAlt(Point3d2 t)
      {
        return t.z;
      }

      internal string Point2DText(Point3d2 t)
      {
        return t.ToString2D();
      }

      internal object GetInterArg(InterDat t)
      {
        return t.Arge;
      }

      /// <summary>
      /// Pairs count as V1ToV2 only when both lines share 朝向四至, a.Dis is strictly greater than
      /// b.Dis, and a.tagCout is at least 2.
      /// </summary>
      internal XSType ClassifyLinePairOverlap(V3dLine a, V3dLine b)
      {
        if (a.朝向四至 != b.朝向四至)
          return XSType.None;
        if (!(a.Dis > b.Dis))
          return XSType.None;
        if (a.tagCout < 2)
          return XSType.None;
        return XSType.V1ToV2;
      }

      internal XSType ClassifyLinePairTag(V3dLine a, V3dLine b)
      {
        // With a.tagDis of 10, b.Dis must be below 2.
        if (!(b.Dis < a.tagDis * 0.2))
          return XSType.None;
        if (b.tagCout != 1)
          return XSType.None;
        if (a.tagCout < 2)
          return XSType.None;
        // With a.tagDis 10, a.Dis 6 and a.tagCoutDis 15, the gap of 4 exceeds 3, so the pair
        // passes.
        if (!(a.tagDis - a.Dis > a.tagCoutDis * 0.2))
          return XSType.None;
        return XSType.V1ToV2;
      }

      /// <summary>
      /// Mirror of the check above with a and b swapped, returning V2ToV1; b.Dis is allowed up to
      /// half of b.tagCoutDis instead of 20 percent.
      /// </summary>
      internal XSType ClassifyLinePairFlow(V3dLine a, V3dLine b)
      {
        if (!(a.tagDis < b.tagDis * 0.2))
          return XSType.None;
        if (a.tagCout != 1)
          return XSType.None;
        if (b.tagCout < 2)
          return XSType.None;
        if (!(b.Dis < b.tagCoutDis * 0.5))
          return XSType.None;
        return XSType.V2ToV1;
      }

      internal XSType ClassifyLinePairOrientation(V3dLine a, V3dLine b)
      {
        if (a.朝向四至 != b.朝向四至)
          return XSType.None;
        // Compares a.tagsz against b's 朝向四至, so a's tag must point the way both lines face.
        if (a.tagsz != b.朝向四至)
          return XSType.None;
        if (b.tagCout < 2)
          return XSType.None;
        // With b.tagDis of 10, b.Dis must be below 3.
        if (!(b.Dis < b.tagDis * 0.3))
          return XSType.None;
        return XSType.V2ToV1;
      }

      /// <summary>
      /// Strict greater-than on SortKey; equal keys compare false both ways.
      /// </summary>
      internal bool CompareEntityWeight(EntityRecord aa, EntityRecord bb)
      {
        return aa.SortKey > bb.SortKey;
      }

      internal bool CompareEntityWeightAlt(EntityRecord aa, EntityRecord bb)
      {
        return aa.SortKey > bb.SortKey;
      }

      internal string IdentityText(string t)
      {
        return t;
      }
    }

    private sealed class Polyline3dBuilder
    {
      public Autodesk.AutoCAD.DatabaseServices.Polyline3d SourcePolyline3d;
      public ObjVer Owner;

      /// <summary>
      /// Unlike the 2D builder, Elevation and Thickness are not copied, so the new Polyline keeps
      /// its own values for them.
      /// </summary>
      internal void CopyPropertiesTo3d(Polyline z)
      {
        ((Entity) z).Layer = ((Entity) this.SourcePolyline3d).Layer;
        ((Entity) z).ColorIndex = ((Entity) this.SourcePolyline3d).ColorIndex;
        ((Entity) z).Linetype = ((Entity) this.SourcePolyline3d).Linetype;
        z.Closed = this.SourcePolyline3d.Closed;
        ObjVer.SetPolyline(z, this.Owner.ps, this.Owner.isClosed);
      }
    }
  }
}
