// Stand-in for the AutoCAD .NET API, namespace Autodesk.AutoCAD.EditorInput (not Autodesk code): the
// Editor's prompts take their answers from the host's command line (AcadStandIn.CommandLine), one
// line per answer: a point as "x,y[,z]", a keyword, a number, an entity as a handle or a point on it,
// a selection as ALL, L (last), handles, or "W x1,y1 x2,y2" / "C x1,y1 x2,y2" (window/crossing).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;
using AcadStandIn;

namespace Autodesk.AutoCAD.EditorInput
{
    public enum PromptStatus { None = 5000, Modeless = 5027, Other = 5028, OK = 5100, Keyword = -5005, Cancel = -5002, Error = -5001 }

    public partial class PromptResult
    {
        internal PromptResult(PromptStatus status, string s) { Status = status; StringResult = s; }
        public PromptStatus Status { get; }
        public string StringResult { get; }
        public override string ToString() { return "(" + Status + "," + StringResult + ")"; }
    }
    public partial class PromptPointResult : PromptResult
    {
        internal PromptPointResult(PromptStatus st, Point3d p, string s = null) : base(st, s) { Value = p; }
        public Point3d Value { get; }
    }
    public partial class PromptDoubleResult : PromptResult
    {
        internal PromptDoubleResult(PromptStatus st, double v, string s = null) : base(st, s) { Value = v; }
        public double Value { get; }
    }
    public partial class PromptIntegerResult : PromptResult
    {
        internal PromptIntegerResult(PromptStatus st, int v, string s = null) : base(st, s) { Value = v; }
        public int Value { get; }
    }
    public partial class PromptEntityResult : PromptResult
    {
        internal PromptEntityResult(PromptStatus st, ObjectId id, Point3d p, string s = null) : base(st, s) { ObjectId = id; PickedPoint = p; }
        public ObjectId ObjectId { get; }
        public Point3d PickedPoint { get; }
    }
    public partial class PromptSelectionResult
    {
        internal PromptSelectionResult(PromptStatus st, SelectionSet ss) { Status = st; Value = ss; }
        public PromptStatus Status { get; }
        public SelectionSet Value { get; }
    }

    public partial class SelectedObject
    {
        internal SelectedObject(ObjectId id) { ObjectId = id; }
        public ObjectId ObjectId { get; }
        /// <summary>
        /// Always PickPoint in this stub, even for window, crossing, handle or ALL answers, unlike
        /// AutoCAD, which reports the method that actually selected the object.
        /// </summary>
        public SelectionMethod SelectionMethod { get { return SelectionMethod.PickPoint; } }
    }
    public enum SelectionMethod { NonGraphical = 0, PickPoint = 1, Window = 2, Crossing = 3, Fence = 4, SubEntity = 5 }

    public partial class SelectionSet : IEnumerable
    {
        readonly List<ObjectId> ids;
        internal SelectionSet(IEnumerable<ObjectId> ids) { this.ids = ids.ToList(); }
        public static SelectionSet FromObjectIds(ObjectId[] ids) { return new SelectionSet(ids); }
        public int Count { get { return ids.Count; } }
        public ObjectId[] GetObjectIds() { return ids.ToArray(); }
        public SelectedObject this[int i] { get { return new SelectedObject(ids[i]); } }
        public IEnumerator GetEnumerator() { return ids.Select(i => new SelectedObject(i)).GetEnumerator(); }
    }

    public partial class SelectionFilter
    {
        public SelectionFilter(TypedValue[] values) { Values = values; }
        internal TypedValue[] Values { get; }

        internal bool Accepts(Entity e)
        {
            int i = 0;
            return And(e, Values, ref i, null);
        }
        static bool Wild(string pattern, string text)
        {
            return pattern.Split(',').Any(p => Regex.IsMatch(text ?? "", "^" + Regex.Escape(p.Trim()).Replace("\\*", ".*").Replace("\\?", ".") + "$", RegexOptions.IgnoreCase));
        }
        static bool One(Entity e, TypedValue v)
        {
            switch (v.TypeCode)
            {
                case 0: return Wild(Convert.ToString(v.Value), RXClass.DxfNameOf(e.GetType()));
                case 8: return Wild(Convert.ToString(v.Value), e.Layer);
                case 62: return e.Color.ColorIndex == Convert.ToInt32(v.Value);
                case 1001: return e.xdata.ContainsKey(Convert.ToString(v.Value));
                case 1: return e is DBText t ? Wild(Convert.ToString(v.Value), t.TextString) : e is MText m && Wild(Convert.ToString(v.Value), m.Contents);
                case 70: return e is Polyline p && (Convert.ToInt32(v.Value) & 1) == (p.Closed ? 1 : 0);
                default: return true;
            }
        }
        // Evaluates values[i..] up to the closing operator; op is "AND", "OR", "NOT" or null (top level: AND).
        static bool And(Entity e, TypedValue[] values, ref int i, string op)
        {
            var results = new List<bool>();
            while (i < values.Length)
            {
                var v = values[i++];
                if (v.TypeCode == -4)
                {
                    string s = Convert.ToString(v.Value).Trim().ToUpperInvariant();
                    if (s.StartsWith("<")) { results.Add(And(e, values, ref i, s.Substring(1))); continue; }
                    break;
                }
                results.Add(One(e, v));
            }
            if (op == "OR") return results.Any(x => x);
            if (op == "NOT") return !results.All(x => x);
            if (op == "XOR") return results.Count(x => x) == 1;
            return results.All(x => x);
        }
    }

    public abstract partial class PromptOptions
    {
        protected PromptOptions(string message) { Message = message; Keywords = new KeywordCollection(); }
        public string Message { get; set; }
        public KeywordCollection Keywords { get; }
        public bool AppendKeywordsToMessage { get; set; } = true;
        public void SetMessageAndKeywords(string message, string globalKeywords)
        {
            Message = message;
            foreach (var k in globalKeywords.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)) Keywords.Add(k);
        }
        internal string Text { get { return Message ?? ""; } }
    }

    public partial class Keyword
    {
        internal Keyword(string g, string l, string d) { GlobalName = g; LocalName = l; DisplayName = d; }
        public string GlobalName { get; }
        public string LocalName { get; }
        public string DisplayName { get; }
        public bool Visible { get; set; } = true;
        public bool Enabled { get; set; } = true;
    }
    public partial class KeywordCollection : IEnumerable
    {
        readonly List<Keyword> list = new List<Keyword>();
        public void Add(string name) { list.Add(new Keyword(name, name, name)); }
        public void Add(string g, string l, string d) { list.Add(new Keyword(g, l, d)); }
        public void Add(string g, string l, string d, bool visible, bool enabled) { list.Add(new Keyword(g, l, d) { Visible = visible, Enabled = enabled }); }
        public string Default { get; set; }
        public int Count { get { return list.Count; } }
        public void Clear() { list.Clear(); }
        public IEnumerator GetEnumerator() { return list.GetEnumerator(); }
        /// <summary>The keyword the answer names (its global or local name, or an unambiguous start of it).</summary>
        internal string Match(string s)
        {
            var k = list.FirstOrDefault(x => string.Equals(x.GlobalName, s, StringComparison.OrdinalIgnoreCase) || string.Equals(x.LocalName, s, StringComparison.OrdinalIgnoreCase))
                ?? list.FirstOrDefault(x => x.LocalName.StartsWith(s, StringComparison.OrdinalIgnoreCase));
            return k?.GlobalName;
        }
    }

    public partial class PromptPointOptions : PromptOptions
    {
        public PromptPointOptions(string message) : base(message) { }
        public PromptPointOptions(string message, string globalKeywords) : base(message) { SetMessageAndKeywords(message, globalKeywords); }
        public bool UseBasePoint { get; set; }
        public Point3d BasePoint { get; set; }
        public bool UseDashedLine { get; set; }
        public bool AllowNone { get; set; }
        public bool AllowArbitraryInput { get; set; }
    }
    public partial class PromptCornerOptions : PromptPointOptions
    {
        public PromptCornerOptions(string message, Point3d basePoint) : base(message) { BasePoint = basePoint; }
    }
    public partial class PromptStringOptions : PromptOptions
    {
        public PromptStringOptions(string message) : base(message) { }
        public bool AllowSpaces { get; set; } = true;
        public string DefaultValue { get; set; }
        public bool UseDefaultValue { get; set; }
    }
    public partial class PromptKeywordOptions : PromptOptions
    {
        public PromptKeywordOptions(string message) : base(message) { }
        public PromptKeywordOptions(string message, string globalKeywords) : base(message) { SetMessageAndKeywords(message, globalKeywords); }
        public bool AllowNone { get; set; }
        public bool AllowArbitraryInput { get; set; }
    }
    public partial class PromptNumericalOptions : PromptOptions
    {
        public PromptNumericalOptions(string message) : base(message) { }
        public bool AllowNone { get; set; }
        public bool AllowZero { get; set; } = true;
        public bool AllowNegative { get; set; } = true;
        public bool UseDefaultValue { get; set; }
        public bool AllowArbitraryInput { get; set; }
    }
    public partial class PromptDoubleOptions : PromptNumericalOptions
    {
        public PromptDoubleOptions(string message) : base(message) { }
        public double DefaultValue { get; set; }
    }
    public partial class PromptDistanceOptions : PromptDoubleOptions
    {
        public PromptDistanceOptions(string message) : base(message) { }
        public bool UseBasePoint { get; set; }
        public Point3d BasePoint { get; set; }
    }
    public partial class PromptAngleOptions : PromptDoubleOptions
    {
        public PromptAngleOptions(string message) : base(message) { }
    }
    public partial class PromptIntegerOptions : PromptNumericalOptions
    {
        public PromptIntegerOptions(string message) : base(message) { }
        public int DefaultValue { get; set; }
        public int LowerLimit { get; set; } = int.MinValue;
        public int UpperLimit { get; set; } = int.MaxValue;
    }
    public partial class PromptEntityOptions : PromptOptions
    {
        readonly List<Type> allowed = new List<Type>();
        string reject = "";
        public PromptEntityOptions(string message) : base(message) { }
        public bool AllowNone { get; set; }
        public bool AllowObjectOnLockedLayer { get; set; }
        public void SetRejectMessage(string message) { reject = message; }
        /// <summary>
        /// exactMatch is ignored here, so subclasses of the type are always accepted. In AutoCAD,
        /// exactMatch true admits only that exact class, and calling this before SetRejectMessage
        /// throws.
        /// </summary>
        public void AddAllowedClass(Type type, bool exactMatch) { allowed.Add(type); }
        internal bool Allows(Entity e) { return allowed.Count == 0 || allowed.Any(t => t.IsInstanceOfType(e)); }
        internal string Reject { get { return reject; } }
    }
    public partial class PromptNestedEntityOptions : PromptEntityOptions
    {
        public PromptNestedEntityOptions(string message) : base(message) { }
    }
    public partial class PromptSelectionOptions
    {
        public string MessageForAdding { get; set; } = "Select objects:";
        public string MessageForRemoval { get; set; } = "Remove objects:";
        public bool SingleOnly { get; set; }
        public bool SinglePickInSpace { get; set; }
        public bool AllowDuplicates { get; set; }
        public bool RejectObjectsOnLockedLayers { get; set; }
        public KeywordCollection Keywords { get; } = new KeywordCollection();
    }

    public enum SamplerStatus { OK = 0, NoChange = 1, Cancel = 2 }
    [Flags]
    public enum UserInputControls { Accept3dCoordinates = 2, NullResponseAccepted = 8, NoZeroResponseAccepted = 16, NoNegativeResponseAccepted = 32, GovernedByOrthoMode = 256, NoDwgLimitsChecking = 1, AcceptOtherInputString = 2048, AnyBlankTerminatesInput = 1024, UseBasePointElevation = 4096 }
    public enum CursorType { Crosshair = 0, RubberBand = 1, RectangularCursor = 2, NoSpecialCursor = -1 }

    public partial class JigPromptOptions : PromptOptions
    {
        public JigPromptOptions(string message) : base(message) { }
        public JigPromptOptions() : base("") { }
        public UserInputControls UserInputControls { get; set; }
        public CursorType Cursor { get; set; }
    }
    public partial class JigPromptPointOptions : JigPromptOptions
    {
        public JigPromptPointOptions() { }
        public JigPromptPointOptions(string message) : base(message) { }
        public bool UseBasePoint { get; set; }
        public Point3d BasePoint { get; set; }
    }
    public partial class JigPromptDistanceOptions : JigPromptOptions
    {
        public JigPromptDistanceOptions(string message) : base(message) { }
        public bool UseBasePoint { get; set; }
        public Point3d BasePoint { get; set; }
    }
    public partial class JigPromptAngleOptions : JigPromptDistanceOptions
    {
        public JigPromptAngleOptions(string message) : base(message) { }
    }

    /// <summary>In the stand-in a jig samples once per answer read from the command line.</summary>
    public partial class JigPrompts
    {
        readonly Editor ed;
        internal PromptStatus last = PromptStatus.OK;
        internal JigPrompts(Editor ed) { this.ed = ed; }
        public PromptPointResult AcquirePoint() { return AcquirePoint(new JigPromptPointOptions("Specify point: ")); }
        public PromptPointResult AcquirePoint(string message) { return AcquirePoint(new JigPromptPointOptions(message)); }
        public PromptPointResult AcquirePoint(JigPromptPointOptions o)
        {
            var r = ed.GetPoint(new PromptPointOptions(o.Message) { UseBasePoint = o.UseBasePoint, BasePoint = o.BasePoint });
            // Keywords on jig options are dropped here, so a keyword answer is never reported as
            // Keyword from a jig prompt, unlike AutoCAD, which accepts them.
            foreach (Keyword k in o.Keywords) { }
            last = r.Status; return r;
        }
        public PromptDoubleResult AcquireDistance(JigPromptDistanceOptions o) { var r = ed.GetDouble(new PromptDoubleOptions(o.Message)); last = r.Status; return r; }
        public PromptDoubleResult AcquireAngle(JigPromptAngleOptions o) { var r = ed.GetDouble(new PromptDoubleOptions(o.Message)); last = r.Status; return r; }
    }

    public abstract partial class Jig
    {
        protected abstract SamplerStatus Sampler(JigPrompts prompts);
        internal SamplerStatus RunSampler(JigPrompts p) { return Sampler(p); }
        internal virtual void Show() { }
    }
    public abstract partial class DrawJig : Jig
    {
        protected abstract bool WorldDraw(GraphicsInterface.WorldDraw draw);
        internal override void Show() { WorldDraw(new GraphicsInterface.WorldDraw()); }
    }
    public abstract partial class EntityJig : Jig
    {
        protected EntityJig(Entity entity) { Entity = entity; }
        protected Entity Entity { get; }
        public Entity GetEntity() { return Entity; }
        protected abstract bool Update();
        internal override void Show() { Update(); }
    }

    /// <summary>Where the pointer is over the drawing and what lies under it.</summary>
    public partial class PointMonitorEventArgs : EventArgs
    {
        public PointMonitorEventArgs(Point3d point, ObjectId[] picked) { Context = new InputPointContext(point, picked); }
        public InputPointContext Context { get; }
        /// <summary>
        /// Does nothing in this stub, unlike AutoCAD, where the text appears in the cursor tooltip.
        /// </summary>
        public void AppendToolTipText(string text) { }
    }
    public partial class InputPointContext
    {
        readonly ObjectId[] picked;
        internal InputPointContext(Point3d p, ObjectId[] picked) { ComputedPoint = RawPoint = p; this.picked = picked ?? new ObjectId[0]; }
        public Point3d ComputedPoint { get; }
        public Point3d RawPoint { get; }
        public FullSubentityPath[] GetPickedEntities() { return picked.Select(i => new FullSubentityPath(new[] { i }, new SubentityId(SubentityType.Null, IntPtr.Zero))).ToArray(); }
    }
    public delegate void PointMonitorEventHandler(object sender, PointMonitorEventArgs e);
    public partial class SelectionAddedEventArgs : EventArgs
    {
        internal SelectionAddedEventArgs(SelectionSet added) { AddedObjects = added; }
        public SelectionSet AddedObjects { get; }
    }
    public delegate void SelectionAddedEventHandler(object sender, SelectionAddedEventArgs e);

    public partial class ViewTableRecordStandIn { }

    public sealed partial class Editor
    {
        readonly Document doc;
        ObjectId[] implied = new ObjectId[0];
        ObjectId[] previous = new ObjectId[0];
        ViewTableRecord view = new ViewTableRecord();
        internal Editor(Document doc) { this.doc = doc; }
        public Document Document { get { return doc; } }
        public event PointMonitorEventHandler PointMonitor;
        public event SelectionAddedEventHandler SelectionAdded;
        public event EventHandler EnteringQuiescentState;
        public event EventHandler LeavingQuiescentState;
        /// <summary>The host reports the pointer over the drawing (and the entities under it).</summary>
        public void MonitorPoint(Point3d p, ObjectId[] picked) { PointMonitor?.Invoke(this, new PointMonitorEventArgs(p, picked)); }
        internal void Quiescent(bool entering) { (entering ? EnteringQuiescentState : LeavingQuiescentState)?.Invoke(this, EventArgs.Empty); }
        public Matrix3d CurrentUserCoordinateSystem { get; set; } = Matrix3d.Identity;
        public bool IsQuiescent { get { return doc.CommandInProgress == ""; } }

        public void WriteMessage(string message) { CommandLine.Write(message); }
        public void WriteMessage(string format, params object[] args) { CommandLine.Write(string.Format(format, args)); }

        static string Prompt(PromptOptions o)
        {
            string s = o.Text;
            if (o.AppendKeywordsToMessage && o.Keywords.Count > 0 && !s.Contains("["))
                s += " [" + string.Join("/", o.Keywords.Cast<Keyword>().Where(k => k.Visible).Select(k => k.DisplayName)) + "]";
            return s.EndsWith(" ") || s.EndsWith(":") ? s : s + ": ";
        }

        internal static bool TryPoint(string s, Point3d? basePoint, out Point3d p)
        {
            p = Point3d.Origin;
            s = s.Trim(); bool rel = s.StartsWith("@");
            if (rel) s = s.Substring(1);
            var parts = s.Split(',');
            if (parts.Length < 2 || parts.Length > 3) return false;
            var v = new double[3];
            for (int i = 0; i < parts.Length; i++) if (!double.TryParse(parts[i], NumberStyles.Float, CultureInfo.InvariantCulture, out v[i])) return false;
            p = new Point3d(v[0], v[1], v[2]);
            if (rel && basePoint.HasValue) p = basePoint.Value + p.GetAsVector();
            return true;
        }

        Point3d? lastPoint;
        public PromptPointResult GetPoint(string message) { return GetPoint(new PromptPointOptions(message)); }
        public PromptPointResult GetPoint(PromptPointOptions o)
        {
            while (true)
            {
                var a = CommandLine.Ask(Prompt(o));
                if (a == null) return new PromptPointResult(PromptStatus.Cancel, Point3d.Origin);
                if (a.Trim() == "") { if (o.AllowNone) return new PromptPointResult(PromptStatus.None, Point3d.Origin); continue; }
                Point3d p;
                if (TryPoint(a, o.UseBasePoint ? o.BasePoint : lastPoint, out p)) { lastPoint = p; return new PromptPointResult(PromptStatus.OK, p); }
                var k = o.Keywords.Match(a.Trim());
                if (k != null) return new PromptPointResult(PromptStatus.Keyword, Point3d.Origin, k);
                if (o.AllowArbitraryInput) return new PromptPointResult(PromptStatus.Keyword, Point3d.Origin, a.Trim());
                CommandLine.Write("Invalid point.\n");
            }
        }
        public PromptPointResult GetCorner(string message, Point3d basePoint) { return GetPoint(new PromptPointOptions(message) { UseBasePoint = true, BasePoint = basePoint }); }
        public PromptPointResult GetCorner(PromptCornerOptions o) { return GetPoint(o); }

        public PromptResult GetString(string message) { return GetString(new PromptStringOptions(message)); }
        /// <summary>
        /// AllowSpaces is ignored, so the whole line is always the answer. In AutoCAD, with
        /// AllowSpaces false, a space ends the input.
        /// </summary>
        public PromptResult GetString(PromptStringOptions o)
        {
            var a = CommandLine.Ask(Prompt(o));
            if (a == null) return new PromptResult(PromptStatus.Cancel, null);
            if (a == "" && o.UseDefaultValue) a = o.DefaultValue;
            return new PromptResult(PromptStatus.OK, a);
        }

        public PromptResult GetKeywords(string message, params string[] keywords)
        {
            var o = new PromptKeywordOptions(message); foreach (var k in keywords) o.Keywords.Add(k); return GetKeywords(o);
        }
        public PromptResult GetKeywords(PromptKeywordOptions o)
        {
            while (true)
            {
                var a = CommandLine.Ask(Prompt(o) + (o.Keywords.Default != null ? "<" + o.Keywords.Default + "> " : ""));
                if (a == null) return new PromptResult(PromptStatus.Cancel, null);
                if (a.Trim() == "")
                {
                    if (o.Keywords.Default != null) return new PromptResult(PromptStatus.OK, o.Keywords.Default);
                    if (o.AllowNone) return new PromptResult(PromptStatus.None, "");
                    continue;
                }
                var k = o.Keywords.Match(a.Trim());
                if (k != null) return new PromptResult(PromptStatus.OK, k);
                if (o.AllowArbitraryInput) return new PromptResult(PromptStatus.OK, a.Trim());
                CommandLine.Write("Invalid option keyword.\n");
            }
        }

        public PromptDoubleResult GetDouble(string message) { return GetDouble(new PromptDoubleOptions(message)); }
        public PromptDoubleResult GetDouble(PromptDoubleOptions o)
        {
            while (true)
            {
                var a = CommandLine.Ask(Prompt(o) + (o.UseDefaultValue ? "<" + o.DefaultValue.ToString(CultureInfo.InvariantCulture) + "> " : ""));
                if (a == null) return new PromptDoubleResult(PromptStatus.Cancel, 0);
                if (a.Trim() == "")
                {
                    if (o.UseDefaultValue) return new PromptDoubleResult(PromptStatus.OK, o.DefaultValue);
                    if (o.AllowNone) return new PromptDoubleResult(PromptStatus.None, 0);
                    continue;
                }
                double d;
                if (double.TryParse(a.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out d))
                {
                    if (!o.AllowZero && d == 0) { CommandLine.Write("Value must be nonzero.\n"); continue; }
                    if (!o.AllowNegative && d < 0) { CommandLine.Write("Value must be positive.\n"); continue; }
                    return new PromptDoubleResult(PromptStatus.OK, d);
                }
                var k = o.Keywords.Match(a.Trim());
                if (k != null) return new PromptDoubleResult(PromptStatus.Keyword, 0, k);
                CommandLine.Write("Requires numeric value.\n");
            }
        }
        public PromptDoubleResult GetDistance(string message) { return GetDouble(new PromptDoubleOptions(message)); }
        public PromptDoubleResult GetDistance(PromptDistanceOptions o) { return GetDouble(o); }
        /// <summary>
        /// Returns the number as typed, unlike AutoCAD, which reads the answer in the drawing's
        /// angular units and returns radians.
        /// </summary>
        public PromptDoubleResult GetAngle(PromptAngleOptions o) { return GetDouble(o); }

        public PromptIntegerResult GetInteger(string message) { return GetInteger(new PromptIntegerOptions(message)); }
        public PromptIntegerResult GetInteger(PromptIntegerOptions o)
        {
            while (true)
            {
                var a = CommandLine.Ask(Prompt(o) + (o.UseDefaultValue ? "<" + o.DefaultValue + "> " : ""));
                if (a == null) return new PromptIntegerResult(PromptStatus.Cancel, 0);
                if (a.Trim() == "")
                {
                    if (o.UseDefaultValue) return new PromptIntegerResult(PromptStatus.OK, o.DefaultValue);
                    if (o.AllowNone) return new PromptIntegerResult(PromptStatus.None, 0);
                    continue;
                }
                int d;
                if (int.TryParse(a.Trim(), out d))
                {
                    if (d < o.LowerLimit || d > o.UpperLimit) { CommandLine.Write("Value out of range.\n"); continue; }
                    if (!o.AllowZero && d == 0) { CommandLine.Write("Value must be nonzero.\n"); continue; }
                    if (!o.AllowNegative && d < 0) { CommandLine.Write("Value must be positive.\n"); continue; }
                    return new PromptIntegerResult(PromptStatus.OK, d);
                }
                var k = o.Keywords.Match(a.Trim());
                if (k != null) return new PromptIntegerResult(PromptStatus.Keyword, 0, k);
                CommandLine.Write("Requires an integer value.\n");
            }
        }

        IEnumerable<Entity> SpaceEntities()
        {
            var btr = (BlockTableRecord)doc.Database.CurrentSpaceId.GetObject(OpenMode.ForRead);
            return btr.Cast<ObjectId>().Select(i => (Entity)i.GetObject(OpenMode.ForRead));
        }

        static ObjectId? ByHandle(Database db, string s)
        {
            long h;
            s = s.Trim();
            if (s.StartsWith("H", StringComparison.OrdinalIgnoreCase)) s = s.Substring(1);
            if (!long.TryParse(s, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out h)) return null;
            ObjectId id;
            return db.TryGetObjectId(new Handle(h), out id) && !id.IsErased ? id : (ObjectId?)null;
        }

        /// <summary>Of the entities that the pick box (PICKBOX pixels each way of the point, as the host shows the drawing)
        /// touches, the nearest (its closest point, or the middle of its extents for non-curves); null when it touches none.</summary>
        Entity Nearest(Point3d p)
        {
            Entity best = null; double bd = double.MaxValue, box = Convert.ToDouble(Application.GetSystemVariable("PICKBOX")) * Host.PixelSize();
            foreach (var e in SpaceEntities())
            {
                double d;
                if (e is Curve c) { d = c.GetClosestPointTo(p, false).GetDistanceTo(p); if (d > box) continue; }
                else { try { var x = e.GeometricExtents; if (Math.Max(Math.Max(x.MinPoint.X - p.X, p.X - x.MaxPoint.X), Math.Max(x.MinPoint.Y - p.Y, p.Y - x.MaxPoint.Y)) > box) continue; d = new Point3d((x.MinPoint.X + x.MaxPoint.X) / 2, (x.MinPoint.Y + x.MaxPoint.Y) / 2, 0).GetDistanceTo(p); } catch (Runtime.Exception) { continue; } }
                if (d < bd) { bd = d; best = e; }
            }
            return best;
        }

        public PromptEntityResult GetEntity(string message) { return GetEntity(new PromptEntityOptions(message)); }
        public PromptEntityResult GetEntity(PromptEntityOptions o)
        {
            while (true)
            {
                var a = CommandLine.Ask(Prompt(o));
                if (a == null) return new PromptEntityResult(PromptStatus.Cancel, ObjectId.Null, Point3d.Origin);
                if (a.Trim() == "") { if (o.AllowNone) return new PromptEntityResult(PromptStatus.None, ObjectId.Null, Point3d.Origin); continue; }
                var k = o.Keywords.Match(a.Trim());
                if (k != null) return new PromptEntityResult(PromptStatus.Keyword, ObjectId.Null, Point3d.Origin, k);
                Point3d p; Entity e = null;
                if (TryPoint(a, null, out p)) e = Nearest(p);
                else { var id = a.Trim().Equals("L", StringComparison.OrdinalIgnoreCase) ? SpaceEntities().LastOrDefault()?.ObjectId : ByHandle(doc.Database, a); if (id.HasValue) e = (Entity)id.Value.GetObject(OpenMode.ForRead); if (e != null && e is Curve c0) p = c0.StartPoint; }
                if (e == null) { CommandLine.Write("Nothing selected.\n"); continue; }
                if (!o.Allows(e)) { CommandLine.Write((o.Reject ?? "") + "\n"); continue; }
                return new PromptEntityResult(PromptStatus.OK, e.ObjectId, e is Curve c1 ? c1.GetClosestPointTo(p, false) : p);
            }
        }
        public PromptNestedEntityResult GetNestedEntity(PromptNestedEntityOptions o) { var r = GetEntity(o); return new PromptNestedEntityResult(r.Status, r.ObjectId, r.PickedPoint); }

        static bool Inside(Extents3d x, Point3d a, Point3d b)
        {
            return x.MinPoint.X >= Math.Min(a.X, b.X) && x.MaxPoint.X <= Math.Max(a.X, b.X) && x.MinPoint.Y >= Math.Min(a.Y, b.Y) && x.MaxPoint.Y <= Math.Max(a.Y, b.Y);
        }
        static bool Touches(Extents3d x, Point3d a, Point3d b)
        {
            return x.MaxPoint.X >= Math.Min(a.X, b.X) && x.MinPoint.X <= Math.Max(a.X, b.X) && x.MaxPoint.Y >= Math.Min(a.Y, b.Y) && x.MinPoint.Y <= Math.Max(a.Y, b.Y);
        }

        /// <summary>Reads selection answers until an empty line (or the end of input).</summary>
        public PromptSelectionResult GetSelection() { return GetSelection(new PromptSelectionOptions(), null); }
        public PromptSelectionResult GetSelection(SelectionFilter filter) { return GetSelection(new PromptSelectionOptions(), filter); }
        public PromptSelectionResult GetSelection(PromptSelectionOptions o) { return GetSelection(o, null); }
        public PromptSelectionResult GetSelection(PromptSelectionOptions o, SelectionFilter filter)
        {
            var picked = new List<ObjectId>();
            while (true)
            {
                var a = CommandLine.Ask(o.MessageForAdding.EndsWith(" ") ? o.MessageForAdding : o.MessageForAdding + " ");
                if (a == null) { if (picked.Count == 0) return new PromptSelectionResult(PromptStatus.Cancel, null); break; }
                a = a.Trim();
                if (a == "") break;
                var ents = SpaceEntities().ToList();
                var found = new List<Entity>();
                var parts = a.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                string cmd = parts[0].ToUpperInvariant();
                Point3d p1, p2;
                if (cmd == "ALL") found.AddRange(ents);
                else if (cmd == "L") { if (ents.Count > 0) found.Add(ents.Last()); }
                else if (cmd == "P") found.AddRange(previous.Where(i => !i.IsErased).Select(i => (Entity)i.GetObject(OpenMode.ForRead)));
                else if ((cmd == "W" || cmd == "C") && parts.Length == 3 && TryPoint(parts[1], null, out p1) && TryPoint(parts[2], null, out p2))
                    found.AddRange(ents.Where(e => { try { var x = e.GeometricExtents; return cmd == "W" ? Inside(x, p1, p2) : Touches(x, p1, p2); } catch (Runtime.Exception) { return false; } }));
                else if (parts.Length == 1 && TryPoint(parts[0], null, out p1)) { var e = Nearest(p1); if (e != null) found.Add(e); }
                else foreach (var h in parts) { var id = ByHandle(doc.Database, h); if (id.HasValue) found.Add((Entity)id.Value.GetObject(OpenMode.ForRead)); }
                int n = 0;
                foreach (var e in found)
                    if ((filter == null || filter.Accepts(e)) && !picked.Contains(e.ObjectId)) { picked.Add(e.ObjectId); n++; }
                CommandLine.Write(n + " found\n");
                if (o.SingleOnly && picked.Count > 0) break;
            }
            if (picked.Count == 0) return new PromptSelectionResult(PromptStatus.Error, null);
            previous = picked.ToArray();
            var ss = new SelectionSet(picked);
            SelectionAdded?.Invoke(this, new SelectionAddedEventArgs(ss));
            return new PromptSelectionResult(PromptStatus.OK, ss);
        }

        public PromptSelectionResult SelectAll() { return SelectAll(null); }
        public PromptSelectionResult SelectAll(SelectionFilter filter)
        {
            var ids = SpaceEntities().Where(e => filter == null || filter.Accepts(e)).Select(e => e.ObjectId).ToList();
            return new PromptSelectionResult(ids.Count == 0 ? PromptStatus.Error : PromptStatus.OK, ids.Count == 0 ? null : new SelectionSet(ids));
        }
        public PromptSelectionResult SelectWindow(Point3d a, Point3d b) { return SelectWindow(a, b, null); }
        public PromptSelectionResult SelectWindow(Point3d a, Point3d b, SelectionFilter filter) { return Select(e => Inside(e.GeometricExtents, a, b), filter); }
        public PromptSelectionResult SelectCrossingWindow(Point3d a, Point3d b) { return SelectCrossingWindow(a, b, null); }
        public PromptSelectionResult SelectCrossingWindow(Point3d a, Point3d b, SelectionFilter filter) { return Select(e => Touches(e.GeometricExtents, a, b), filter); }
        /// <summary>
        /// Selects by the polygon's bounding box here, unlike AutoCAD, which tests against the
        /// polygon itself.
        /// </summary>
        public PromptSelectionResult SelectWindowPolygon(Point3dCollection poly, SelectionFilter filter) { var x = Extents3d.Of(poly); return SelectWindow(x.MinPoint, x.MaxPoint, filter); }
        public PromptSelectionResult SelectCrossingPolygon(Point3dCollection poly, SelectionFilter filter) { var x = Extents3d.Of(poly); return SelectCrossingWindow(x.MinPoint, x.MaxPoint, filter); }
        public PromptSelectionResult SelectCrossingPolygon(Point3dCollection poly) { return SelectCrossingPolygon(poly, null); }
        public PromptSelectionResult SelectWindowPolygon(Point3dCollection poly) { return SelectWindowPolygon(poly, null); }
        PromptSelectionResult Select(Func<Entity, bool> test, SelectionFilter filter)
        {
            var ids = SpaceEntities().Where(e => { try { return test(e); } catch (Runtime.Exception) { return false; } }).Where(e => filter == null || filter.Accepts(e)).Select(e => e.ObjectId).ToList();
            return new PromptSelectionResult(ids.Count == 0 ? PromptStatus.Error : PromptStatus.OK, ids.Count == 0 ? null : new SelectionSet(ids));
        }
        public PromptSelectionResult SelectImplied()
        {
            var ids = implied.Where(i => !i.IsErased).ToArray();
            return new PromptSelectionResult(ids.Length == 0 ? PromptStatus.Error : PromptStatus.OK, ids.Length == 0 ? null : new SelectionSet(ids));
        }
        public PromptSelectionResult SelectPrevious() { return new PromptSelectionResult(previous.Length == 0 ? PromptStatus.Error : PromptStatus.OK, previous.Length == 0 ? null : new SelectionSet(previous)); }
        public void SetImpliedSelection(ObjectId[] ids) { implied = ids ?? new ObjectId[0]; }
        public void SetImpliedSelection(SelectionSet ss) { implied = ss == null ? new ObjectId[0] : ss.GetObjectIds(); }

        /// <summary>Runs the jig: it samples once per answer until its sampler reports OK, then shows the result.</summary>
        public PromptResult Drag(Jig jig)
        {
            var prompts = new JigPrompts(this);
            while (true)
            {
                var s = jig.RunSampler(prompts);
                if (prompts.last == PromptStatus.Cancel || s == SamplerStatus.Cancel) return new PromptResult(PromptStatus.Cancel, null);
                jig.Show();
                if (prompts.last == PromptStatus.Keyword) return new PromptResult(PromptStatus.Keyword, null);
                if (prompts.last == PromptStatus.None) return new PromptResult(PromptStatus.None, null);
                return new PromptResult(PromptStatus.OK, null);
            }
        }

        public ViewTableRecord GetCurrentView() { return view; }
        public void SetCurrentView(ViewTableRecord v) { view = v; }
        /// <summary>
        /// Regen, UpdateScreen, UpdateTiledViewportsFromDatabase and PostCommandPrompt do nothing
        /// in this stub, unlike AutoCAD, which redraws or reprompts.
        /// </summary>
        public void Regen() { }
        public void UpdateScreen() { }
        public void UpdateTiledViewportsFromDatabase() { }
        public void PostCommandPrompt() { }
        /// <summary>
        /// Only queues the command text in this stub, unlike AutoCAD's Editor.Command, which runs
        /// the command before returning.
        /// </summary>
        public void Command(params object[] args) { doc.SendStringToExecute(string.Join(" ", args.Select(a => Convert.ToString(a, CultureInfo.InvariantCulture))) + "\n", true, false, false); }
    }

    public partial class PromptNestedEntityResult : PromptEntityResult
    {
        internal PromptNestedEntityResult(PromptStatus st, ObjectId id, Point3d p) : base(st, id, p) { }
        /// <summary>
        /// Always identity here, unlike AutoCAD, which gives the block transforms of the nesting.
        /// GetContainers is always empty for the same reason.
        /// </summary>
        public Matrix3d Transform { get { return Matrix3d.Identity; } }
        public ObjectId[] GetContainers() { return new ObjectId[0]; }
    }
}
