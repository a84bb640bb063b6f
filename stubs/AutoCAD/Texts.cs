// Stand-in for the AutoCAD .NET API, namespace Autodesk.AutoCAD.DatabaseServices (not Autodesk code):
// points, texts, block references and attributes, hatches.
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.Geometry;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public enum TextHorizontalMode { TextLeft = 0, TextCenter = 1, TextRight = 2, TextAlign = 3, TextMid = 4, TextFit = 5 }
    public enum TextVerticalMode { TextBase = 0, TextBottom = 1, TextVerticalMid = 2, TextTop = 3 }
    public enum AttachmentPoint { TopLeft = 1, TopCenter = 2, TopRight = 3, MiddleLeft = 4, MiddleCenter = 5, MiddleRight = 6, BottomLeft = 7, BottomCenter = 8, BottomRight = 9, BaseLeft = 10, BaseCenter = 11, BaseRight = 12 }

    [Serializable]
    public partial class DBPoint : Entity
    {
        public DBPoint() { }
        public DBPoint(Point3d p) { Position = p; }
        public Point3d Position { get; set; }
        public override Extents3d GeometricExtents { get { return new Extents3d(Position, Position); } }
        public override void TransformBy(Matrix3d m) { Position = Position.TransformBy(m); }
    }

    [Serializable]
    public partial class DBText : Entity
    {
        public Point3d Position { get; set; }
        public Point3d AlignmentPoint { get; set; }
        public string TextString { get; set; } = "";
        public double Height { get; set; } = 2.5;
        public double Rotation { get; set; }
        public double WidthFactor { get; set; } = 1;
        public double Oblique { get; set; }
        public ObjectId TextStyleId { get; set; }
        public ObjectId TextStyle { get { return TextStyleId; } set { TextStyleId = value; } }
        public string TextStyleName { get { return (TextStyleId.obj as TextStyleTableRecord)?.Name ?? "Standard"; } }
        public TextHorizontalMode HorizontalMode { get; set; }
        public TextVerticalMode VerticalMode { get; set; }
        public AttachmentPoint Justify { get; set; } = AttachmentPoint.BaseLeft;
        public bool IsMirroredInX { get; set; }
        public bool IsMirroredInY { get; set; }
        public Vector3d Normal { get; set; } = Vector3d.ZAxis;
        public double Thickness { get; set; }
        /// <summary>Moves the insertion point to where the alignment puts the text's left baseline.</summary>
        public void AdjustAlignment(Database db) { if (Aligned) Position = LeftBase(); }
        bool Aligned { get { return HorizontalMode != TextHorizontalMode.TextLeft || VerticalMode != TextVerticalMode.TextBase; } }
        internal Point3d LeftBase()
        {
            if (!Aligned) return Position;
            double w = TextWidth(TextString, Height * WidthFactor), h = Height;
            double dx = HorizontalMode == TextHorizontalMode.TextCenter || HorizontalMode == TextHorizontalMode.TextMid ? -w / 2 : HorizontalMode == TextHorizontalMode.TextRight ? -w : 0;
            double dy = VerticalMode == TextVerticalMode.TextVerticalMid || HorizontalMode == TextHorizontalMode.TextMid ? -h / 2 : VerticalMode == TextVerticalMode.TextTop ? -h : 0;
            return AlignmentPoint + new Vector3d(dx * Math.Cos(Rotation) - dy * Math.Sin(Rotation), dx * Math.Sin(Rotation) + dy * Math.Cos(Rotation), 0);
        }
        /// <summary>Box of the text taken as (characters × height × width factor) by height, wide characters counted twice.</summary>
        public override Extents3d GeometricExtents
        {
            get
            {
                double w = TextWidth(TextString, Height * WidthFactor), h = Height;
                var basePt = LeftBase();
                var ux = new Vector3d(Math.Cos(Rotation), Math.Sin(Rotation), 0); var uy = new Vector3d(-Math.Sin(Rotation), Math.Cos(Rotation), 0);
                return Extents3d.Of(new[] { basePt, basePt + ux * w, basePt + uy * h, basePt + ux * w + uy * h });
            }
        }
        internal static double TextWidth(string s, double h) { return (s ?? "").Sum(c => c > 255 ? 1.0 : 0.7) * h; }
        public override void TransformBy(Matrix3d m)
        {
            var dir = new Vector3d(Math.Cos(Rotation), Math.Sin(Rotation), 0).TransformBy(m);
            Height *= m.Scale; Position = Position.TransformBy(m); AlignmentPoint = AlignmentPoint.TransformBy(m);
            Rotation = Math.Atan2(dir.Y, dir.X);
        }
    }

    [Serializable]
    public partial class MText : Entity
    {
        public Point3d Location { get; set; }
        public string Contents { get; set; } = "";
        /// <summary>
        /// Only \P paragraph breaks are turned into newlines in this stub; AutoCAD's Text also
        /// drops the other formatting codes of Contents.
        /// </summary>
        public string Text { get { return System.Text.RegularExpressions.Regex.Replace(Contents ?? "", @"\\P", "\n"); } }
        public double TextHeight { get; set; } = 2.5;
        public double Height { get; set; }
        public double Width { get; set; }
        public double Rotation { get; set; }
        public double LineSpacingFactor { get; set; } = 1;
        public ObjectId TextStyleId { get; set; }
        public AttachmentPoint Attachment { get; set; } = AttachmentPoint.TopLeft;
        public Vector3d Direction { get { return new Vector3d(Math.Cos(Rotation), Math.Sin(Rotation), 0); } set { Rotation = Math.Atan2(value.Y, value.X); } }
        public Vector3d Normal { get; set; } = Vector3d.ZAxis;
        public double ActualWidth { get { return Text.Split('\n').Max(l => DBText.TextWidth(l, TextHeight)); } }
        public double ActualHeight { get { return Text.Split('\n').Length * TextHeight * 1.6667 * LineSpacingFactor; } }
        public override Extents3d GeometricExtents
        {
            get
            {
                double w = ActualWidth, h = ActualHeight; int a = (int)Attachment;
                double dx = (a - 1) % 3 == 1 ? -w / 2 : (a - 1) % 3 == 2 ? -w : 0;
                double dy = a <= 3 ? -h : a <= 6 ? -h / 2 : 0;
                var p = Location + new Vector3d(dx, dy, 0);
                return Extents3d.Of(new[] { p, p + new Vector3d(w, h, 0) });
            }
        }
        public override void TransformBy(Matrix3d m) { var d = Direction.TransformBy(m); TextHeight *= m.Scale; Width *= m.Scale; Location = Location.TransformBy(m); Rotation = Math.Atan2(d.Y, d.X); }
        public override void Explode(DBObjectCollection result)
        {
            var lines = Text.Split('\n');
            for (int i = 0; i < lines.Length; i++)
                result.Add(new DBText { TextString = lines[i], Height = TextHeight, Rotation = Rotation, Position = Location + new Vector3d(0, -(i + 1) * TextHeight * 1.6667, 0), LayerId = LayerId, Color = Color });
        }
    }

    [Serializable]
    public partial class AttributeDefinition : DBText
    {
        public string Tag { get; set; } = "";
        public string Prompt { get; set; } = "";
        public bool Invisible { get; set; }
        public bool Constant { get; set; }
    }

    [Serializable]
    public partial class AttributeReference : DBText
    {
        public string Tag { get; set; } = "";
        public bool Invisible { get; set; }
        public void SetAttributeFromBlock(AttributeDefinition def, Matrix3d transform)
        {
            // This stub copies neither WidthFactor, Oblique, Justify nor Invisible from the
            // definition, and takes its Rotation without turning it by the transform; AutoCAD sets
            // the attribute from all of the definition's properties under the transform.
            Tag = def.Tag; TextString = def.TextString; Height = def.Height * transform.Scale; Rotation = def.Rotation;
            Position = def.Position.TransformBy(transform); AlignmentPoint = def.AlignmentPoint.TransformBy(transform);
            HorizontalMode = def.HorizontalMode; VerticalMode = def.VerticalMode; TextStyleId = def.TextStyleId; LayerId = def.LayerId;
        }
    }

    [Serializable]
    public partial class AttributeCollection : List<ObjectId>
    {
        readonly BlockReference owner;
        internal AttributeCollection(BlockReference owner) { this.owner = owner; }
        public ObjectId AppendAttribute(AttributeReference a)
        {
            var id = owner.Database.AddInternal(a);
            a.OwnerId = owner.ObjectId; Add(id); return id;
        }
    }

    [Serializable]
    public partial class BlockReference : Entity
    {
        AttributeCollection attributes;
        public BlockReference(Point3d position, ObjectId blockTableRecord) { Position = position; BlockTableRecord = blockTableRecord; }
        public Point3d Position { get; set; }
        public ObjectId BlockTableRecord { get; set; }
        public string Name { get { return (BlockTableRecord.obj as BlockTableRecord)?.Name; } }
        public double Rotation { get; set; }
        public Scale3d ScaleFactors { get; set; } = new Scale3d(1);
        public Vector3d Normal { get; set; } = Vector3d.ZAxis;
        public AttributeCollection AttributeCollection { get { return attributes ?? (attributes = new AttributeCollection(this)); } }
        public ObjectId DynamicBlockTableRecord { get { return BlockTableRecord; } }
        /// <summary>
        /// Always false in this stub, even for dynamic blocks, for which AutoCAD answers true.
        /// DynamicBlockTableRecord likewise gives the block's own record rather than the dynamic
        /// definition.
        /// </summary>
        public bool IsDynamicBlock { get { return false; } }
        public Matrix3d BlockTransform
        {
            get
            {
                var o = (BlockTableRecord.obj as BlockTableRecord)?.Origin ?? Point3d.Origin;
                return Matrix3d.Displacement(Position.GetAsVector()) * Matrix3d.Rotation(Rotation, Vector3d.ZAxis, Point3d.Origin)
                    * new Matrix3d(new double[] { ScaleFactors.X, 0, 0, 0, 0, ScaleFactors.Y, 0, 0, 0, 0, ScaleFactors.Z, 0, 0, 0, 0, 1 })
                    * Matrix3d.Displacement(-o.GetAsVector());
            }
        }
        IEnumerable<Entity> Parts() { var b = BlockTableRecord.obj as BlockTableRecord; return b == null ? Enumerable.Empty<Entity>() : b.entities.Select(i => i.obj).OfType<Entity>().Where(e => !e.IsErased); }
        public override Extents3d GeometricExtents
        {
            get
            {
                var pts = new List<Point3d>();
                foreach (var e in Parts()) { try { var x = e.GetTransformedCopy(BlockTransform).GeometricExtents; pts.Add(x.MinPoint); pts.Add(x.MaxPoint); } catch (Runtime.Exception) { } }
                foreach (var id in AttributeCollection) { var x = ((Entity)id.obj).GeometricExtents; pts.Add(x.MinPoint); pts.Add(x.MaxPoint); }
                if (pts.Count == 0) pts.Add(Position);
                return Extents3d.Of(pts);
            }
        }
        public override void TransformBy(Matrix3d m)
        {
            var dir = new Vector3d(Math.Cos(Rotation), Math.Sin(Rotation), 0).TransformBy(m);
            double s = m.Scale; ScaleFactors = new Scale3d(ScaleFactors.X * s, ScaleFactors.Y * s, ScaleFactors.Z * s);
            Position = Position.TransformBy(m); Rotation = Math.Atan2(dir.Y, dir.X);
            foreach (var id in AttributeCollection) ((Entity)id.obj).TransformBy(m);
        }
        public override void Explode(DBObjectCollection result) { foreach (var e in Parts()) result.Add(e.GetTransformedCopy(BlockTransform)); }
    }

    [Serializable]
    public partial struct Scale3d
    {
        public Scale3d(double s) { X = Y = Z = s; }
        public Scale3d(double x, double y, double z) { X = x; Y = y; Z = z; }
        public double X { get; }
        public double Y { get; }
        public double Z { get; }
    }
}
