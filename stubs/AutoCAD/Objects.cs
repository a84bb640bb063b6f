// Stand-in for the AutoCAD .NET API, namespace Autodesk.AutoCAD.DatabaseServices (not Autodesk code):
// database objects, symbol tables and records, dictionaries, xdata (ResultBuffer/TypedValue).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.Geometry;

namespace Autodesk.AutoCAD.DatabaseServices
{
    [Serializable]
    public abstract partial class DBObject : RXObject, ICloneable
    {
        [NonSerialized] internal Database db;
        internal ObjectId id;
        internal ObjectId owner;
        internal Handle handle;
        [NonSerialized] internal int oldId;
        internal bool erased;
        /// <summary>Xdata by registered application name, each list starting with its 1001 entry.</summary>
        internal Dictionary<string, List<TypedValue>> xdata = new Dictionary<string, List<TypedValue>>(StringComparer.OrdinalIgnoreCase);

        public Database Database { get { return db; } internal set { db = value; } }
        public ObjectId ObjectId { get { return id; } internal set { id = value; } }
        public ObjectId Id { get { return id; } }
        public ObjectId OwnerId { get { return owner; } internal set { owner = value; } }
        public Handle Handle { get { return handle; } internal set { handle = value; } }
        public bool IsErased { get { return erased; } }
        public bool IsNewObject { get { return false; } }
        /// <summary>
        /// These flags are always true, and UpgradeOpen and the calls below keep no open state. In
        /// AutoCAD the open mode decides these flags, and writing to an object opened for read
        /// throws.
        /// </summary>
        public bool IsWriteEnabled { get { return true; } }
        public bool IsReadEnabled { get { return true; } }
        public ObjectId ExtensionDictionary { get; private set; }
        public void CreateExtensionDictionary()
        {
            if (!ExtensionDictionary.IsNull || db == null) return;
            ExtensionDictionary = db.AddInternal(new DBDictionary { OwnerId = id });
        }
        public void UpgradeOpen() { }
        public void DowngradeOpen() { }
        public void Close() { }
        public void Cancel() { }
        public virtual void Erase() { Erase(true); }
        public virtual void Erase(bool erasing) { if (erased == erasing) return; erased = erasing; db?.RaiseErased(this, erasing); }
        public bool IsAProxy { get { return false; } }

        public ResultBuffer XData
        {
            get
            {
                if (xdata.Count == 0) return null;
                return new ResultBuffer(xdata.Values.SelectMany(l => l).ToArray());
            }
            set
            {
                if (value == null) return;
                List<TypedValue> cur = null;
                foreach (TypedValue tv in value)
                {
                    if (tv.TypeCode == (short)DxfCode.ExtendedDataRegAppName)
                    {
                        string app = Convert.ToString(tv.Value);
                        if (db != null && !((RegAppTable)db.RegAppTableId.obj).Has(app))
                            throw new Runtime.Exception(ErrorStatus.KeyNotFound, "eRegappIdNotFound");
                        cur = new List<TypedValue> { tv };
                        xdata[app] = cur;
                    }
                    else if (cur != null) cur.Add(tv);
                }
                // An application name alone removes that application's xdata.
                foreach (var k in xdata.Where(kv => kv.Value.Count == 1).Select(kv => kv.Key).ToList()) xdata.Remove(k);
            }
        }

        public ResultBuffer GetXDataForApplication(string app)
        {
            List<TypedValue> l;
            return xdata.TryGetValue(app, out l) ? new ResultBuffer(l.ToArray()) : null;
        }

        /// <summary>Copy of this object, outside any database.</summary>
        public virtual object Clone()
        {
            var c = (DBObject)MemberwiseClone();
            c.db = null; c.id = ObjectId.Null; c.owner = ObjectId.Null; c.oldId = 0;
            c.xdata = xdata.ToDictionary(kv => kv.Key, kv => new List<TypedValue>(kv.Value), StringComparer.OrdinalIgnoreCase);
            return c;
        }

        /// <summary>Called when the object has been given its id in a database (owned objects follow it in).</summary>
        internal virtual void OnAdded() { }

        /// <summary>Takes the object out of its database (transaction aborted).</summary>
        internal virtual void Remove()
        {
            if (db != null) db.objects.Remove(handle.Value);
            var o = owner.obj as BlockTableRecord;
            if (o != null) o.entities.Remove(id);
            erased = true;
        }
    }

    public enum DxfCode : short
    {
        Invalid = -9999, Start = 0, Text = 1, XTextString = 3, LayerName = 8, XCoordinate = 10, Real = 40, Int16 = 70, Int32 = 90,
        Color = 62, ExtendedDataAsciiString = 1000, ExtendedDataRegAppName = 1001, ExtendedDataControlString = 1002,
        ExtendedDataLayerName = 1003, ExtendedDataBinaryChunk = 1004, ExtendedDataHandle = 1005, ExtendedDataXCoordinate = 1010,
        ExtendedDataWorldXCoordinate = 1011, ExtendedDataReal = 1040, ExtendedDataDist = 1041, ExtendedDataScale = 1042,
        ExtendedDataInteger16 = 1070, ExtendedDataInteger32 = 1071, Operator = -4
    }

    [Serializable]
    public partial struct TypedValue
    {
        public TypedValue(int typeCode) { TypeCode = (short)typeCode; Value = null; }
        public TypedValue(int typeCode, object value) { TypeCode = (short)typeCode; Value = value; }
        public short TypeCode { get; }
        public object Value { get; }
        public override string ToString() { return "(" + TypeCode + "," + Value + ")"; }
    }

    [Serializable]
    public partial class ResultBuffer : DisposableWrapper, IEnumerable
    {
        readonly List<TypedValue> values = new List<TypedValue>();
        public ResultBuffer() { }
        public ResultBuffer(params TypedValue[] values) { this.values.AddRange(values); }
        public void Add(TypedValue v) { values.Add(v); }
        public TypedValue[] AsArray() { return values.ToArray(); }
        public IEnumerator GetEnumerator() { return values.GetEnumerator(); }
    }

    [Serializable]
    public abstract partial class SymbolTableRecord : DBObject
    {
        public string Name { get; set; }
        /// <summary>
        /// These values are fixed here. In AutoCAD, records that come from an external reference
        /// report IsDependent as true.
        /// </summary>
        public bool IsDependent { get { return false; } }
        public bool IsResolved { get { return true; } }
    }

    [Serializable]
    public abstract partial class SymbolTable : DBObject, IEnumerable
    {
        internal readonly List<ObjectId> records = new List<ObjectId>();
        internal IEnumerable<SymbolTableRecord> Records() { return records.Select(r => (SymbolTableRecord)r.obj).Where(r => !r.IsErased); }
        public ObjectId Add(SymbolTableRecord record)
        {
            if (string.IsNullOrEmpty(record.Name)) throw new Runtime.Exception(ErrorStatus.InvalidInput, "eInvalidInput");
            if (Has(record.Name)) throw new Runtime.Exception(ErrorStatus.DuplicateRecordName, "eDuplicateRecordName");
            var id = db.AddInternal(record);
            record.OwnerId = ObjectId;
            records.Add(id);
            return id;
        }
        public bool Has(string name) { return Records().Any(r => string.Equals(r.Name, name, StringComparison.OrdinalIgnoreCase)); }
        public bool Has(ObjectId id) { return records.Contains(id) && !id.IsErased; }
        public ObjectId this[string name]
        {
            get
            {
                var r = Records().FirstOrDefault(x => string.Equals(x.Name, name, StringComparison.OrdinalIgnoreCase));
                if (r == null) throw new Runtime.Exception(ErrorStatus.KeyNotFound, "eKeyNotFound");
                return r.ObjectId;
            }
        }
        public SymbolTableEnumerator GetEnumerator() { return new SymbolTableEnumerator(Records().Select(r => r.ObjectId).ToList()); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
        /// <summary>
        /// Erased records are still skipped, because Records filters them out. In AutoCAD,
        /// IncludingErased also yields erased records.
        /// </summary>
        public SymbolTable IncludingErased { get { return this; } }
    }

    public partial class SymbolTableEnumerator : IEnumerator<ObjectId>
    {
        readonly List<ObjectId> ids; int i = -1;
        internal SymbolTableEnumerator(List<ObjectId> ids) { this.ids = ids; }
        public ObjectId Current { get { return ids[i]; } }
        object IEnumerator.Current { get { return Current; } }
        public bool MoveNext() { return ++i < ids.Count; }
        public void Reset() { i = -1; }
        public void Dispose() { }
    }

    [Serializable] public partial class BlockTable : SymbolTable { }
    [Serializable] public partial class LayerTable : SymbolTable { }
    [Serializable] public partial class TextStyleTable : SymbolTable { }
    [Serializable] public partial class LinetypeTable : SymbolTable
    {
        /// <summary>
        /// The file is never read. Only an empty record with the name is added, where AutoCAD loads
        /// the linetype definition from the file.
        /// </summary>
        public void LoadLineTypeFile(string name, string file) { if (!Has(name)) Add(new LinetypeTableRecord { Name = name }); }
    }
    [Serializable] public partial class RegAppTable : SymbolTable { }
    [Serializable] public partial class DimStyleTable : SymbolTable { }
    [Serializable] public partial class ViewportTable : SymbolTable { }
    [Serializable] public partial class ViewTable : SymbolTable { }
    [Serializable] public partial class UcsTable : SymbolTable { }

    [Serializable] public class RegAppTableRecord : SymbolTableRecord { }
    [Serializable] public class DimStyleTableRecord : SymbolTableRecord { }
    [Serializable] public class ViewTableRecord : SymbolTableRecord
    {
        public Point2d CenterPoint { get; set; }
        public double Height { get; set; } = 100;
        public double Width { get; set; } = 100;
        public Point3d Target { get; set; }
        public Vector3d ViewDirection { get; set; } = Vector3d.ZAxis;
        public double ViewTwist { get; set; }
    }
    [Serializable] public class ViewportTableRecord : ViewTableRecord { }

    [Serializable]
    public partial class LinetypeTableRecord : SymbolTableRecord
    {
        public string AsciiDescription { get; set; } = "";
        public double PatternLength { get; set; }
        public int NumDashes { get; set; }
        public bool IsScaledToFit { get; set; }
        public string Comments { get; set; } = "";
    }

    [Serializable]
    public partial class TextStyleTableRecord : SymbolTableRecord
    {
        public string FileName { get; set; } = "txt.shx";
        public string BigFontFileName { get; set; } = "";
        public double TextSize { get; set; }
        public double XScale { get; set; } = 1;
        public double ObliquingAngle { get; set; }
        public GraphicsInterface.FontDescriptor Font { get; set; }
        public bool IsShapeFile { get; set; }
        public double PriorSize { get; set; } = 2.5;
        public bool IsVertical { get; set; }
        public byte FlagBits { get; set; }
    }

    [Serializable]
    public partial class LayerTableRecord : SymbolTableRecord
    {
        public Colors.Color Color { get; set; } = Colors.Color.FromColorIndex(Colors.ColorMethod.ByAci, 7);
        public bool IsFrozen { get; set; }
        public bool IsOff { get; set; }
        public bool IsHidden { get; set; }
        public bool IsLocked { get; set; }
        public bool IsPlottable { get; set; } = true;
        public ObjectId LinetypeObjectId { get; set; }
        public LineWeight LineWeight { get; set; } = LineWeight.ByLineWeightDefault;
        public string Description { get; set; } = "";
        public Transparency Transparency { get; set; }
        /// <summary>
        /// Always true here. In AutoCAD, IsUsed reflects real usage only after
        /// Database.GenerateUsageData.
        /// </summary>
        public bool IsUsed { get { return true; } }
        public bool ViewportVisibilityDefault { get; set; }
        public string PlotStyleName { get; set; } = "Normal";
        public ObjectId PlotStyleNameId { get; set; }
    }

    [Serializable]
    public partial struct Transparency
    {
        public Transparency(byte alpha) { Alpha = alpha; }
        public byte Alpha { get; }
    }

    public enum LineWeight { ByLineWeightDefault = -3, ByBlock = -2, ByLayer = -1, LineWeight000 = 0, LineWeight005 = 5, LineWeight009 = 9, LineWeight013 = 13, LineWeight015 = 15, LineWeight018 = 18, LineWeight020 = 20, LineWeight025 = 25, LineWeight030 = 30, LineWeight035 = 35, LineWeight040 = 40, LineWeight050 = 50, LineWeight053 = 53, LineWeight060 = 60, LineWeight070 = 70, LineWeight080 = 80, LineWeight090 = 90, LineWeight100 = 100 }

    [Serializable]
    public partial class BlockTableRecord : SymbolTableRecord, IEnumerable
    {
        public const string ModelSpace = "*Model_Space";
        public const string PaperSpace = "*Paper_Space";
        internal List<ObjectId> entities = new List<ObjectId>();
        public Point3d Origin { get; set; }
        public string Comments { get; set; } = "";
        public bool IsLayout { get { return Name == ModelSpace || Name == PaperSpace; } }
        public bool IsAnonymous { get { return Name != null && Name.StartsWith("*") && !IsLayout; } }
        public bool IsFromExternalReference { get { return false; } }
        public bool HasAttributeDefinitions { get { return entities.Any(e => e.obj is AttributeDefinition); } }
        public ObjectId LayoutId { get; set; }
        /// <summary>
        /// Both ids are null here, where AutoCAD returns the ids of the block's begin and end
        /// objects.
        /// </summary>
        public ObjectId BlockBeginId { get { return ObjectId.Null; } }
        public ObjectId BlockEndId { get { return ObjectId.Null; } }
        [NonSerialized] DrawOrderTable drawOrder;
        /// <summary>The block's draw order: the order of its entities, which the renderer draws first to last.</summary>
        public ObjectId DrawOrderTableId
        {
            get
            {
                if (drawOrder == null || drawOrder.Database != db) { drawOrder = new DrawOrderTable(this); db.AddInternal(drawOrder); }
                return drawOrder.ObjectId;
            }
        }
        public BlockScaling BlockScaling { get; set; }
        public bool Explodable { get; set; } = true;
        public bool IsDynamicBlock { get { return false; } }
        public bool IsFromOverlayReference { get { return false; } }
        public bool IsUnloaded { get; set; }
        public string PathName { get; set; } = "";
        [NonSerialized] System.Drawing.Bitmap preview;
        public System.Drawing.Bitmap PreviewIcon { get { return preview; } set { preview = value; } }
        public bool HasPreviewIcon { get { return preview != null; } }
        public UnitsValue Units { get; set; }
        public XrefStatus XrefStatus { get { return XrefStatus.NotAnXref; } }

        public ObjectId AppendEntity(Entity entity)
        {
            if (db == null) throw new Runtime.Exception(ErrorStatus.NotApplicable, "eNoDatabase");
            var id = db.AddInternal(entity);
            entity.OwnerId = ObjectId;
            entities.Add(id);
            if (entity.LayerId.IsNull) entity.LayerId = db.Clayer;
            return id;
        }
        public BlockTableRecordEnumerator GetEnumerator() { return new BlockTableRecordEnumerator(entities.Where(e => !e.IsErased).ToList()); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
        /// <summary>
        /// Erased entities are still skipped, because GetEnumerator filters them out. In AutoCAD,
        /// IncludingErased also yields erased entities.
        /// </summary>
        public BlockTableRecord IncludingErased { get { return this; } }
        public ObjectIdCollection GetBlockReferenceIds(bool directOnly, bool forceValidity)
        {
            var r = new ObjectIdCollection();
            if (db == null) return r;
            foreach (var o in db.objects.Values.OfType<BlockReference>()) if (!o.IsErased && o.BlockTableRecord == ObjectId) r.Add(o.ObjectId);
            return r;
        }
        public override object Clone() { var c = (BlockTableRecord)base.Clone(); c.entities = new List<ObjectId>(); return c; }
    }

    public enum BlockScaling { Any = 0, Uniform = 1 }
    public enum XrefStatus { NotAnXref = 0, Resolved = 1, Unloaded = 2, Unreferenced = 3, FileNotFound = 4, Unresolved = 5 }
    public enum UnitsValue { Undefined = 0, Inches = 1, Feet = 2, Millimeters = 4, Centimeters = 5, Meters = 6, Kilometers = 7 }

    public partial class BlockTableRecordEnumerator : IEnumerator<ObjectId>
    {
        readonly List<ObjectId> ids; int i = -1;
        internal BlockTableRecordEnumerator(List<ObjectId> ids) { this.ids = ids; }
        public ObjectId Current { get { return ids[i]; } }
        object IEnumerator.Current { get { return Current; } }
        public bool MoveNext() { return ++i < ids.Count; }
        public void Reset() { i = -1; }
        public void Dispose() { }
    }

    [Serializable]
    public partial class DBDictionary : DBObject, IEnumerable<DBDictionaryEntry>
    {
        readonly Dictionary<string, ObjectId> entries = new Dictionary<string, ObjectId>(StringComparer.OrdinalIgnoreCase);
        public ObjectId SetAt(string key, DBObject value)
        {
            var id = value.ObjectId.IsNull || value.Database != db ? db.AddInternal(value) : value.ObjectId;
            value.OwnerId = ObjectId;
            entries[key] = id;
            return id;
        }
        public bool Contains(string key) { return entries.ContainsKey(key) && !entries[key].IsErased; }
        public ObjectId GetAt(string key)
        {
            if (!Contains(key)) throw new Runtime.Exception(ErrorStatus.KeyNotFound, "eKeyNotFound");
            return entries[key];
        }
        public void Remove(string key) { entries.Remove(key); }
        public void Remove(ObjectId id) { var k = KeyOf(id); if (k != null) entries.Remove(k); }
        internal string KeyOf(ObjectId id) { return entries.FirstOrDefault(e => e.Value == id).Key; }
        public string NameAt(ObjectId id) { return KeyOf(id); }
        public bool Contains(ObjectId id) { return entries.ContainsValue(id) && !id.IsErased; }
        public int Count { get { return entries.Count; } }
        public ObjectId this[string key] { get { return GetAt(key); } }
        public IEnumerator<DBDictionaryEntry> GetEnumerator() { return entries.Where(e => !e.Value.IsErased).Select(e => new DBDictionaryEntry(e.Key, e.Value)).GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public enum SubentityType { Null = 0, Face = 1, Edge = 2, Vertex = 3 }
    public partial struct SubentityId
    {
        public SubentityId(SubentityType type, IntPtr index) { Type = type; IndexPtr = index; }
        public SubentityType Type { get; }
        public IntPtr IndexPtr { get; }
    }
    /// <summary>A path to an entity (and a part of it) through the blocks that hold it.</summary>
    public partial struct FullSubentityPath
    {
        readonly ObjectId[] ids;
        public FullSubentityPath(ObjectId[] objectIds, SubentityId subentId) { ids = objectIds; SubentId = subentId; }
        public ObjectId[] GetObjectIds() { return ids ?? new ObjectId[0]; }
        public SubentityId SubentId { get; }
    }

    public partial struct DBDictionaryEntry
    {
        public DBDictionaryEntry(string key, ObjectId value) { Key = key; Value = value; }
        public string Key { get; }
        public ObjectId Value { get; }
        public static implicit operator System.Collections.DictionaryEntry(DBDictionaryEntry e) { return new System.Collections.DictionaryEntry(e.Key, e.Value); }
    }

    [Serializable]
    public partial class Xrecord : DBObject
    {
        public ResultBuffer Data { get; set; }
    }

    public partial class DrawOrderTable : DBObject
    {
        readonly BlockTableRecord block;
        internal DrawOrderTable(BlockTableRecord block) { this.block = block; OwnerId = block.ObjectId; }
        void Move(ObjectIdCollection ids, bool top)
        {
            var moved = block.entities.Where(ids.Contains).ToList();
            block.entities.RemoveAll(ids.Contains);
            if (top) block.entities.AddRange(moved); else block.entities.InsertRange(0, moved);
        }
        public void MoveToTop(ObjectIdCollection ids) { Move(ids, true); }
        public void MoveToBottom(ObjectIdCollection ids) { Move(ids, false); }
        public ObjectIdCollection GetFullDrawOrder(byte honorSortentsMask) { return new ObjectIdCollection(block.entities.ToArray()); }
    }
}
