// Stand-in for the AutoCAD .NET API, namespace Autodesk.AutoCAD.DatabaseServices (not Autodesk code):
// hatches (their loops taken from the boundary curves, with the area they enclose), groups, and the
// host application services (the working database).
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.Geometry;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public enum HatchPatternType { UserDefined = 0, PreDefined = 1, CustomDefined = 2 }
    public enum HatchObjectType { HatchObject = 0, GradientObject = 1 }
    public enum HatchStyle { Normal = 0, Outer = 1, Ignore = 2 }
    [Flags]
    public enum HatchLoopTypes { Default = 0, External = 1, Polyline = 2, Derived = 4, Textbox = 8, Outermost = 16, NotClosed = 32, SelfIntersecting = 64, TextIsland = 128, Duplicate = 256 }

    /// <summary>One boundary of a hatch, kept as the points of its outline.</summary>
    [Serializable]
    public partial class HatchLoop
    {
        internal HatchLoop(HatchLoopTypes type, List<Point3d> points) { LoopType = type; Points = points; }
        public HatchLoopTypes LoopType { get; }
        /// <summary>
        /// Always true in this stub; AutoCAD gives true only for loops stored as polylines.
        /// </summary>
        public bool IsPolyline { get { return true; } }
        internal List<Point3d> Points { get; set; }
        internal double SignedArea { get { double s = 0; for (int i = 0; i < Points.Count; i++) { var a = Points[i]; var b = Points[(i + 1) % Points.Count]; s += a.X * b.Y - b.X * a.Y; } return s / 2; } }
    }

    [Serializable]
    public partial class Hatch : Entity
    {
        List<HatchLoop> loops = new List<HatchLoop>();
        [NonSerialized] List<ObjectIdCollection> sources = new List<ObjectIdCollection>();
        public HatchObjectType HatchObjectType { get; set; }
        public HatchPatternType PatternType { get; private set; } = HatchPatternType.PreDefined;
        public string PatternName { get; private set; } = "SOLID";
        public double PatternAngle { get; set; }
        public double PatternScale { get; set; } = 1;
        public double PatternSpace { get; set; } = 1;
        public bool PatternDouble { get; set; }
        public HatchStyle HatchStyle { get; set; }
        public bool Associative { get; set; }
        public bool IsSolidFill { get { return string.Equals(PatternName, "SOLID", StringComparison.OrdinalIgnoreCase); } }
        public Vector3d Normal { get; set; } = Vector3d.ZAxis;
        public double Elevation { get; set; }
        public int NumberOfLoops { get { return loops.Count; } }
        public Colors.Color BackgroundColor { get; set; } = Colors.Color.FromColorIndex(Colors.ColorMethod.None, 257);
        public void SetHatchPattern(HatchPatternType type, string name) { PatternType = type; PatternName = name; }
        public HatchLoop GetLoopAt(int i) { return loops[i]; }
        public HatchLoopTypes LoopTypeAt(int i) { return loops[i].LoopType; }
        public void RemoveLoopAt(int i) { loops.RemoveAt(i); }
        /// <summary>Adds a boundary made of the given curves, joined in order (each curve taken along its length).</summary>
        public void AppendLoop(HatchLoopTypes type, ObjectIdCollection ids)
        {
            var pts = new List<Point3d>();
            foreach (ObjectId id in ids)
            {
                var c = id.GetObject(OpenMode.ForRead) as Curve;
                if (c == null) throw new Runtime.Exception(ErrorStatus.InvalidInput, "eInvalidInput");
                foreach (var s in c.Segments()) { if (pts.Count == 0 || !pts[pts.Count - 1].IsEqualTo(s.Item1)) pts.Add(s.Item1); pts.Add(s.Item2); }
            }
            if (pts.Count > 1 && pts[0].IsEqualTo(pts[pts.Count - 1])) pts.RemoveAt(pts.Count - 1);
            if (pts.Count < 3) throw new Runtime.Exception(ErrorStatus.InvalidInput, "eInvalidInput");
            loops.Add(new HatchLoop(type, pts));
            if (sources == null) sources = new List<ObjectIdCollection>();
            sources.Add(ids);
        }
        public ObjectIdCollection GetAssociatedObjectIds() { var r = new ObjectIdCollection(); if (sources != null) foreach (var s in sources) r.AddRange(s); return r; }
        /// <summary>
        /// Does nothing in this stub; AutoCAD works out the hatch fill here from the loops and
        /// pattern.
        /// </summary>
        public void EvaluateHatch(bool underEstimateNumLines) { }
        /// <summary>The first loop's area less the holes inside it.</summary>
        public double Area { get { return loops.Count == 0 ? 0 : Math.Abs(loops[0].SignedArea) - loops.Skip(1).Sum(l => Math.Abs(l.SignedArea)); } }
        public override Extents3d GeometricExtents { get { return Extents3d.Of(loops.SelectMany(l => l.Points)); } }
        public override void TransformBy(Matrix3d m) { foreach (var l in loops) l.Points = l.Points.Select(p => p.TransformBy(m)).ToList(); PatternScale *= m.Scale; }
        public override object Clone()
        {
            var c = (Hatch)base.Clone();
            c.loops = loops.Select(l => new HatchLoop(l.LoopType, new List<Point3d>(l.Points))).ToList();
            c.sources = new List<ObjectIdCollection>();
            return c;
        }
        internal IEnumerable<List<Point3d>> Outlines() { return loops.Select(l => l.Points); }
    }

    /// <summary>A named set of entities, kept in the group dictionary under its name.</summary>
    [Serializable]
    public partial class Group : DBObject
    {
        readonly List<ObjectId> members = new List<ObjectId>();
        public Group() { }
        public Group(string description, bool selectable) { Description = description; Selectable = selectable; }
        public string Description { get; set; } = "";
        public bool Selectable { get; set; } = true;
        public string Name
        {
            get { var d = OwnerId.obj as DBDictionary; return d?.KeyOf(ObjectId) ?? ""; }
            set { var d = OwnerId.obj as DBDictionary; if (d == null) return; var k = d.KeyOf(ObjectId); if (k != null) d.Remove(k); d.SetAt(value, this); }
        }
        public bool IsAnonymous { get { return Name.StartsWith("*"); } }
        public bool IsNotAccessible { get { return false; } }
        public int NumEntities { get { return members.Count(m => !m.IsErased); } }
        public ObjectId[] GetAllEntityIds() { return members.Where(m => !m.IsErased).ToArray(); }
        public void Append(ObjectId id) { if (!members.Contains(id)) members.Add(id); }
        public void Append(ObjectIdCollection ids) { foreach (ObjectId id in ids) Append(id); }
        public void Remove(ObjectId id) { members.Remove(id); }
        public void Clear() { members.Clear(); }
        public bool Has(Entity e) { return members.Contains(e.ObjectId); }
    }

    /// <summary>What the host application gives the database layer: the drawing being worked on.</summary>
    public abstract partial class HostApplicationServices
    {
        public static Database WorkingDatabase
        {
            get { return working ?? ApplicationServices.Application.DocumentManager.MdiActiveDocument?.Database; }
            set { working = value; }
        }
        static Database working;
        public static HostApplicationServices Current { get; } = new Services();
        /// <summary>
        /// This stub looks only at the name as given and beside the program; AutoCAD also searches
        /// its support file search paths.
        /// </summary>
        public virtual string FindFile(string fileName, Database database, FindFileHint hint)
        {
            if (System.IO.File.Exists(fileName)) return fileName;
            var p = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, fileName);
            if (System.IO.File.Exists(p)) return p;
            throw new Runtime.Exception(ErrorStatus.FilerError, "eFileNotFound");
        }
        public string Program { get { return "AcadHost"; } }
        sealed class Services : HostApplicationServices { }
    }
    public enum FindFileHint { Default = 0, FontFile = 1, CompiledShapeFile = 2, TrueTypeFontFile = 3, EmbeddedImageFile = 4, XRefDrawing = 5, PatternFile = 6, ArxApplication = 7, FontMapFile = 8, UnderlayFile = 9 }
}
