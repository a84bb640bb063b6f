// Stand-in for the AutoCAD .NET API, namespace Autodesk.AutoCAD.DatabaseServices (not Autodesk code):
// an in-memory drawing database with its symbol tables, objects, ids, transactions and xdata.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.Geometry;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public enum OpenMode { ForRead = 0, ForWrite = 1, ForNotify = 2 }

    [Serializable]
    public partial struct Handle
    {
        public Handle(long value) { Value = value; }
        public long Value { get; }
        public override string ToString() { return Value.ToString("X"); }
        public override bool Equals(object o) { return o is Handle h && h.Value == Value; }
        public override int GetHashCode() { return Value.GetHashCode(); }
        public static bool operator ==(Handle a, Handle b) { return a.Value == b.Value; }
        public static bool operator !=(Handle a, Handle b) { return a.Value != b.Value; }
    }

    /// <summary>Refers to one object of a database; the stand-in keeps the object itself. Its old id (OldId,
    /// as AutoCAD's 32-bit API has it) is a number unique in the session, and new ObjectId(oldId) finds the
    /// object again; an old id that names no object makes an id that keeps just that number.</summary>
    [Serializable]
    public partial struct ObjectId : IComparable<ObjectId>
    {
        internal readonly DBObject obj;
        readonly int raw;
        static int lastOld;
        static readonly Dictionary<int, WeakReference> byOld = new Dictionary<int, WeakReference>();
        internal ObjectId(DBObject o) { obj = o; raw = 0; Register(o); }
        /// <summary>Gives the object its session-wide old id (once).</summary>
        internal static void Register(DBObject o) { if (o.oldId == 0) { o.oldId = ++lastOld; byOld[o.oldId] = new WeakReference(o); } }
        public ObjectId(int oldId) { WeakReference w; obj = byOld.TryGetValue(oldId, out w) ? w.Target as DBObject : null; raw = oldId; }
        public ObjectId(IntPtr oldIdPtr) : this(oldIdPtr.ToInt32()) { }
        public static ObjectId Null { get { return default(ObjectId); } }
        public bool IsNull { get { return obj == null; } }
        public bool IsValid { get { return obj != null; } }
        public bool IsErased { get { return obj != null && obj.IsErased; } }
        public bool IsEffectivelyErased { get { return IsErased; } }
        public Handle Handle { get { return obj == null ? new Handle(0) : obj.Handle; } }
        public Database Database { get { return obj?.Database; } }
        public RXClass ObjectClass { get { return obj == null ? null : RXObject.GetClass(obj.GetType()); } }
        public int OldId { get { return obj != null ? obj.oldId : raw; } }
        public IntPtr OldIdPtr { get { return new IntPtr(OldId); } }
        public DBObject GetObject(OpenMode mode) { return GetObject(mode, false); }
        public DBObject GetObject(OpenMode mode, bool openErased)
        {
            if (obj == null) throw new Runtime.Exception(ErrorStatus.NullObjectId);
            if (obj.IsErased && !openErased) throw new Runtime.Exception(ErrorStatus.WasErased);
            return obj;
        }
        public DBObject Open(OpenMode mode) { return GetObject(mode); }
        public int CompareTo(ObjectId other) { return OldId.CompareTo(other.OldId); }
        public override bool Equals(object o) { return o is ObjectId id && id == this; }
        public override int GetHashCode() { return OldId; }
        public static bool operator ==(ObjectId a, ObjectId b) { return a.obj != null || b.obj != null ? ReferenceEquals(a.obj, b.obj) : a.raw == b.raw; }
        public static bool operator !=(ObjectId a, ObjectId b) { return !(a == b); }
        public override string ToString() { return "(" + OldId + ")"; }
    }

    [Serializable]
    public partial class ObjectIdCollection : List<ObjectId>
    {
        public ObjectIdCollection() { }
        public ObjectIdCollection(ObjectId[] ids) : base(ids) { }
        public new void Add(ObjectId id) { base.Add(id); }
    }

    public partial class Database : DisposableWrapper
    {
        internal long nextHandle = 1;
        internal readonly Dictionary<long, DBObject> objects = new Dictionary<long, DBObject>();

        public Database() : this(true, true) { }
        /// <summary>
        /// Both flags are ignored: a default drawing is always built, where AutoCAD leaves the
        /// database empty for ReadDwgFile when buildDefaultDrawing is false.
        /// </summary>
        public Database(bool buildDefaultDrawing, bool noDocument)
        {
            TransactionManager = new TransactionManager(this);
            BlockTableId = AddInternal(new BlockTable());
            LayerTableId = AddInternal(new LayerTable());
            TextStyleTableId = AddInternal(new TextStyleTable());
            LinetypeTableId = AddInternal(new LinetypeTable());
            RegAppTableId = AddInternal(new RegAppTable());
            DimStyleTableId = AddInternal(new DimStyleTable());
            ViewportTableId = AddInternal(new ViewportTable());
            ViewTableId = AddInternal(new ViewTable());
            UcsTableId = AddInternal(new UcsTable());
            NamedObjectsDictionaryId = AddInternal(new DBDictionary());
            GroupDictionaryId = AddInternal(new DBDictionary());
            LayoutDictionaryId = AddInternal(new DBDictionary());
            var bt = (BlockTable)BlockTableId.obj;
            var layouts = (DBDictionary)LayoutDictionaryId.obj;
            foreach (var space in new[] { BlockTableRecord.ModelSpace, BlockTableRecord.PaperSpace })
            {
                var btr = new BlockTableRecord { Name = space };
                var layout = new Layout { LayoutName = space == BlockTableRecord.ModelSpace ? "Model" : "Layout1", ModelType = space == BlockTableRecord.ModelSpace };
                layout.BlockTableRecordId = bt.Add(btr);
                btr.LayoutId = layouts.SetAt(layout.LayoutName, layout);
                layout.TabOrder = layouts.Count - 1;
            }
            var layer0 = new LayerTableRecord { Name = "0" };
            Clayer = ((LayerTable)LayerTableId.obj).Add(layer0);
            Textstyle = ((TextStyleTable)TextStyleTableId.obj).Add(new TextStyleTableRecord { Name = "Standard" });
            var lt = (LinetypeTable)LinetypeTableId.obj;
            Celtype = lt.Add(new LinetypeTableRecord { Name = "ByLayer" });
            lt.Add(new LinetypeTableRecord { Name = "ByBlock" });
            layer0.LinetypeObjectId = lt.Add(new LinetypeTableRecord { Name = "Continuous" });
            ((RegAppTable)RegAppTableId.obj).Add(new RegAppTableRecord { Name = "ACAD" });
            CurrentSpaceId = bt[BlockTableRecord.ModelSpace];
        }

        internal ObjectId AddInternal(DBObject o)
        {
            if (o.Database == this && !o.ObjectId.IsNull) return o.ObjectId;
            o.Database = this;
            o.Handle = new Handle(nextHandle++);
            o.ObjectId = new ObjectId(o);
            objects[o.Handle.Value] = o;
            o.OnAdded();
            ObjectAppended?.Invoke(this, new ObjectEventArgs(o));
            return o.ObjectId;
        }

        public event ObjectEventHandler ObjectAppended;
        public event ObjectEventHandler ObjectModified;
        public event ObjectErasedEventHandler ObjectErased;
        internal void RaiseErased(DBObject o, bool erased) { ObjectErased?.Invoke(this, new ObjectErasedEventArgs(o, erased)); }
        internal void RaiseModified(DBObject o) { ObjectModified?.Invoke(this, new ObjectEventArgs(o)); }

        public TransactionManager TransactionManager { get; }
        public ObjectId BlockTableId { get; private set; }
        public ObjectId LayerTableId { get; private set; }
        public ObjectId TextStyleTableId { get; private set; }
        public ObjectId LinetypeTableId { get; private set; }
        public ObjectId RegAppTableId { get; private set; }
        public ObjectId DimStyleTableId { get; private set; }
        public ObjectId ViewportTableId { get; private set; }
        public ObjectId ViewTableId { get; private set; }
        public ObjectId UcsTableId { get; private set; }
        public ObjectId NamedObjectsDictionaryId { get; private set; }
        public ObjectId GroupDictionaryId { get; private set; }
        public ObjectId LayoutDictionaryId { get; private set; }
        public ObjectId CurrentSpaceId { get; set; }
        public ObjectId Clayer { get; set; }
        public ObjectId Textstyle { get; set; }
        public ObjectId Celtype { get; set; }
        public Colors.Color Cecolor { get; set; } = Colors.Color.FromColorIndex(Colors.ColorMethod.ByLayer, 256);
        public double Celtscale { get; set; } = 1;
        public double Ltscale { get; set; } = 1;
        public int Pdmode { get; set; }
        public double Pdsize { get; set; }
        public double Textsize { get; set; } = 2.5;
        public double Plinewid { get; set; }
        public bool TileMode { get; set; } = true;
        public string Filename { get; internal set; } = "";
        public string OriginalFileName { get { return Filename; } }
        public Point3d Extmin { get { return Extents().MinPoint; } }
        public Point3d Extmax { get { return Extents().MaxPoint; } }
        public Point3d Limmin { get; set; }
        public Point3d Limmax { get; set; } = new Point3d(420, 297, 0);
        public Point3d Insbase { get; set; }
        public int Insunits { get; set; } = 6;
        /// <summary>
        /// This stub always gives null, while AutoCAD gives the database behind a native pointer.
        /// </summary>
        public static Database FromHandle(IntPtr p) { return null; }

        /// <summary>The drawing's tables and current settings, as a file keeps them.</summary>
        internal object[] Header()
        {
            return new object[] { BlockTableId, LayerTableId, TextStyleTableId, LinetypeTableId, RegAppTableId, DimStyleTableId, ViewportTableId, ViewTableId, UcsTableId,
                NamedObjectsDictionaryId, GroupDictionaryId, LayoutDictionaryId, CurrentSpaceId, Clayer, Textstyle, Celtype, Cecolor, Celtscale, Ltscale, Pdmode, Pdsize,
                Textsize, Plinewid, TileMode, Limmin, Limmax, Insbase, Insunits };
        }
        internal void Header(object[] h)
        {
            int i = 0;
            BlockTableId = (ObjectId)h[i++]; LayerTableId = (ObjectId)h[i++]; TextStyleTableId = (ObjectId)h[i++]; LinetypeTableId = (ObjectId)h[i++];
            RegAppTableId = (ObjectId)h[i++]; DimStyleTableId = (ObjectId)h[i++]; ViewportTableId = (ObjectId)h[i++]; ViewTableId = (ObjectId)h[i++];
            UcsTableId = (ObjectId)h[i++]; NamedObjectsDictionaryId = (ObjectId)h[i++]; GroupDictionaryId = (ObjectId)h[i++]; LayoutDictionaryId = (ObjectId)h[i++];
            CurrentSpaceId = (ObjectId)h[i++]; Clayer = (ObjectId)h[i++]; Textstyle = (ObjectId)h[i++]; Celtype = (ObjectId)h[i++]; Cecolor = (Colors.Color)h[i++];
            Celtscale = (double)h[i++]; Ltscale = (double)h[i++]; Pdmode = (int)h[i++]; Pdsize = (double)h[i++]; Textsize = (double)h[i++]; Plinewid = (double)h[i++];
            TileMode = (bool)h[i++]; Limmin = (Point3d)h[i++]; Limmax = (Point3d)h[i++]; Insbase = (Point3d)h[i++]; Insunits = (int)h[i++];
        }

        Extents3d Extents()
        {
            var ms = (BlockTableRecord)((BlockTable)BlockTableId.obj)[BlockTableRecord.ModelSpace].obj;
            Extents3d? e = null;
            foreach (var id in ms)
            {
                var ent = id.obj as Entity;
                if (ent == null || ent.IsErased) continue;
                try { var x = ent.GeometricExtents; if (e == null) e = x; else { var y = e.Value; y.AddExtents(x); e = y; } } catch { }
            }
            return e ?? new Extents3d(Point3d.Origin, Point3d.Origin);
        }

        public ObjectId GetObjectId(bool createIfNotFound, Handle h, int reserved)
        {
            DBObject o;
            if (objects.TryGetValue(h.Value, out o)) return o.ObjectId;
            throw new Runtime.Exception(ErrorStatus.KeyNotFound);
        }
        public bool TryGetObjectId(Handle h, out ObjectId id)
        {
            DBObject o;
            id = objects.TryGetValue(h.Value, out o) ? o.ObjectId : ObjectId.Null;
            return !id.IsNull;
        }

        /// <summary>Copies the objects into the owner (the stand-in's deep clone: entities are cloned, tables matched by name).</summary>
        public void WblockCloneObjects(ObjectIdCollection ids, ObjectId owner, IdMapping mapping, DuplicateRecordCloning cloning, bool deferTranslation)
        {
            var btr = (BlockTableRecord)owner.obj;
            foreach (var id in ids)
            {
                var ent = id.obj as Entity;
                if (ent == null) continue;
                var copy = (Entity)ent.Clone();
                var target = owner.Database;
                copy.ObjectId = ObjectId.Null;
                copy.Database = null;
                copy.OwnerId = ObjectId.Null;
                btr.AppendEntity(copy);
                if (!string.IsNullOrEmpty(ent.Layer))
                {
                    var lt = (LayerTable)target.LayerTableId.obj;
                    if (!lt.Has(ent.Layer)) lt.Add(new LayerTableRecord { Name = ent.Layer });
                    copy.Layer = ent.Layer;
                }
                foreach (var name in ent.xdata.Keys)
                {
                    var rt = (RegAppTable)target.RegAppTableId.obj;
                    if (!rt.Has(name)) rt.Add(new RegAppTableRecord { Name = name });
                }
                mapping?.Add(new IdPair(id, copy.ObjectId, true));
            }
        }

        public void Save() { SaveAs(Filename, DwgVersion.Current); }
        /// <summary>
        /// version is ignored here; the file is always written in this stub's own format, while
        /// AutoCAD saves in the DWG version asked for.
        /// </summary>
        public void SaveAs(string fileName, DwgVersion version) { DwgFile.Save(this, fileName); Filename = fileName; }
        public void SaveAs(string fileName, bool bBakAndRename, DwgVersion version, object security) { SaveAs(fileName, version); }
        /// <summary>
        /// mode, allowCPConversion and password are ignored in this stub.
        /// </summary>
        public void ReadDwgFile(string fileName, System.IO.FileShare mode, bool allowCPConversion, string password) { DwgFile.Load(this, fileName); Filename = fileName; }
        public void ReadDwgFile(string fileName, FileOpenMode mode, bool allowCPConversion, string password) { DwgFile.Load(this, fileName); Filename = fileName; }
        public void CloseInput(bool closeFile) { }
        public void UpdateExt(bool bExact) { }
        /// <summary>
        /// ids is left as given here, while AutoCAD removes from it the objects that are still
        /// referenced and so cannot be purged.
        /// </summary>
        public void Purge(ObjectIdCollection ids) { }
        public static DwgVersion LastSavedAsVersion { get { return DwgVersion.Current; } }
        public override void Dispose() { base.Dispose(); }
    }

    public enum DwgVersion { Current = 0, AC1015 = 23, AC1800 = 27, AC1021 = 27, AC1024 = 29, AC1027 = 31, Newest = 31 }

    public partial class ObjectEventArgs : EventArgs
    {
        internal ObjectEventArgs(DBObject o) { DBObject = o; }
        public DBObject DBObject { get; }
    }
    public delegate void ObjectEventHandler(object sender, ObjectEventArgs e);
    public partial class ObjectErasedEventArgs : EventArgs
    {
        internal ObjectErasedEventArgs(DBObject o, bool erased) { DBObject = o; Erased = erased; }
        public DBObject DBObject { get; }
        public bool Erased { get; }
    }
    public delegate void ObjectErasedEventHandler(object sender, ObjectErasedEventArgs e);
    public enum FileOpenMode { OpenForReadAndReadShare = 1, OpenForReadAndWriteNoShare = 2, OpenForReadAndAllShare = 3, OpenTryForReadShare = 4 }
    public enum DuplicateRecordCloning { NotApplicable = 0, Ignore = 1, Replace = 2, XrefMangleName = 3, MangleName = 4 }

    public partial class IdPair
    {
        public IdPair(ObjectId key, ObjectId value, bool isCloned) { Key = key; Value = value; IsCloned = isCloned; }
        public ObjectId Key { get; }
        public ObjectId Value { get; }
        public bool IsCloned { get; }
    }

    public partial class IdMapping : DisposableWrapper, IEnumerable<IdPair>
    {
        readonly List<IdPair> pairs = new List<IdPair>();
        public void Add(IdPair p) { pairs.Add(p); }
        public IdPair this[ObjectId key] { get { return pairs.First(p => p.Key == key); } }
        public IEnumerator<IdPair> GetEnumerator() { return pairs.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public partial class TransactionManager : DisposableWrapper
    {
        readonly Database db;
        readonly Stack<Transaction> open = new Stack<Transaction>();
        internal TransactionManager(Database db) { this.db = db; }
        public Transaction StartTransaction() { var t = new Transaction(db, this); open.Push(t); return t; }
        public Transaction StartOpenCloseTransaction() { return StartTransaction(); }
        public Transaction TopTransaction { get { return open.Count == 0 ? null : open.Peek(); } }
        public int NumberOfActiveTransactions { get { return open.Count; } }
        public DBObject GetObject(ObjectId id, OpenMode mode) { return id.GetObject(mode); }
        public DBObject GetObject(ObjectId id, OpenMode mode, bool openErased) { return id.GetObject(mode, openErased); }
        /// <summary>
        /// This does nothing in this stub, so objects handed to the manager are not taken out on
        /// abort, unlike AutoCAD, which gives them to the top transaction.
        /// </summary>
        public void AddNewlyCreatedDBObject(DBObject obj, bool add) { }
        public void QueueForGraphicsFlush() { }
        public void FlushGraphics() { }
        internal void Ended(Transaction t) { if (open.Count > 0 && open.Peek() == t) open.Pop(); }
    }

    /// <summary>A unit of work. Objects added in it are taken out again when it ends without Commit.</summary>
    public partial class Transaction : DisposableWrapper
    {
        readonly Database db;
        readonly TransactionManager tm;
        readonly List<DBObject> created = new List<DBObject>();
        bool ended;
        internal Transaction(Database db, TransactionManager tm) { this.db = db; this.tm = tm; }
        public TransactionManager TransactionManager { get { return tm; } }
        /// <summary>
        /// The open mode is ignored here: an object opened for read can be changed, where AutoCAD
        /// throws until it is opened for write.
        /// </summary>
        public DBObject GetObject(ObjectId id, OpenMode mode) { return id.GetObject(mode); }
        public DBObject GetObject(ObjectId id, OpenMode mode, bool openErased) { return id.GetObject(mode, openErased); }
        /// <summary>
        /// forceOpenOnLockedLayer is ignored, so objects on a locked layer always open here, while
        /// AutoCAD refuses to open them for write unless it is true.
        /// </summary>
        public DBObject GetObject(ObjectId id, OpenMode mode, bool openErased, bool forceOpenOnLockedLayer) { return id.GetObject(mode, openErased); }
        public void AddNewlyCreatedDBObject(DBObject obj, bool add) { if (add) created.Add(obj); }
        public void Commit() { ended = true; tm.Ended(this); }
        public void Abort()
        {
            if (ended) return;
            ended = true;
            foreach (var o in created) o.Remove();
            tm.Ended(this);
        }
        public override void Dispose() { if (!ended) Abort(); base.Dispose(); }
    }

    /// <summary>Saves a stand-in database to a file and reads it back (the stand-in's own format, not DWG):
    /// every object with its tables, dictionaries, blocks, xdata, and the drawing's current settings.</summary>
    static class DwgFile
    {
        const string Tag = "AcadStandIn drawing 1";
        static System.Runtime.Serialization.Formatters.Binary.BinaryFormatter Formatter() { return new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter(); }

        internal static void Save(Database db, string path)
        {
            var state = new object[] { Tag, db.objects.Values.ToList(), db.Header() };
            using (var f = System.IO.File.Create(path)) Formatter().Serialize(f, state);
        }

        internal static void Load(Database db, string path)
        {
            if (!System.IO.File.Exists(path)) throw new Runtime.Exception(ErrorStatus.FilerError, "eFileNotFound");
            object[] state;
            try { using (var f = System.IO.File.OpenRead(path)) state = (object[])Formatter().Deserialize(f); }
            catch (System.Exception) { throw new Runtime.Exception(ErrorStatus.FilerError, "eBadDwgHeader"); }
            if (!Tag.Equals(state[0])) throw new Runtime.Exception(ErrorStatus.FilerError, "eBadDwgHeader");
            db.objects.Clear();
            long last = 0;
            foreach (var o in (List<DBObject>)state[1])
            {
                o.db = db; ObjectId.Register(o);
                db.objects[o.Handle.Value] = o; last = Math.Max(last, o.Handle.Value);
            }
            db.nextHandle = last + 1;
            db.Header((object[])state[2]);
        }
    }
}
