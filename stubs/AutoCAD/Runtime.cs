// Stand-in for the AutoCAD .NET API, namespace Autodesk.AutoCAD.Runtime (not Autodesk code): the
// members the plug-in calls, written from its callers.
using System;

namespace Autodesk.AutoCAD.Runtime
{
    public interface IExtensionApplication
    {
        void Initialize();
        void Terminate();
    }

    [Flags]
    public enum CommandFlags { Modal = 0, Transparent = 1, UsePickSet = 2, Redraw = 4, NoPaperSpace = 8, NoTileMode = 16, NoInternalLock = 32, DocReadLock = 64, DocExclusiveLock = 128, Session = 256, Interruptible = 512, NoHistory = 1024, NoUndoMarker = 2048, NoBlockEditor = 4096 }

    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public partial class CommandMethodAttribute : Attribute
    {
        public CommandMethodAttribute(string globalName) { GlobalName = globalName; }
        public CommandMethodAttribute(string globalName, CommandFlags flags) { GlobalName = globalName; Flags = flags; }
        public CommandMethodAttribute(string groupName, string globalName, CommandFlags flags) { GroupName = groupName; GlobalName = globalName; Flags = flags; }
        public string GlobalName { get; }
        public string GroupName { get; }
        public CommandFlags Flags { get; }
    }

    public enum ErrorStatus { OK = 0, NotApplicable = 3, InvalidInput = 5, KeyNotFound = 52, DuplicateKey = 53, WasErased = 86, NullObjectId = 93, WrongObjectType = 101, InvalidIndex = 112, DuplicateRecordName = 110, NotOpenForWrite = 80, FilerError = 8, UserBreak = 5002 }

    public partial class Exception : System.Exception
    {
        public Exception() { }
        public Exception(ErrorStatus status) : base(status.ToString()) { ErrorStatus = status; }
        public Exception(ErrorStatus status, string message) : base(message) { ErrorStatus = status; }
        public ErrorStatus ErrorStatus { get; }
    }

    [Serializable]
    public abstract partial class DisposableWrapper : MarshalByRefObject, IDisposable
    {
        public bool IsDisposed { get; private set; }
        public virtual void Dispose() { IsDisposed = true; }
    }

    [Serializable]
    public partial class RXObject : DisposableWrapper
    {
        public static RXClass GetClass(Type type) { return RXClass.Of(type); }
    }

    public partial class RXClass : RXObject
    {
        readonly Type type;
        RXClass(Type type) { this.type = type; }
        internal static RXClass Of(Type t) { return new RXClass(t); }
        /// <summary>
        /// The name is built from the .NET type name, so DBText gives AcDbDBText and DBPoint gives
        /// AcDbDBPoint, unlike AutoCAD, where they are AcDbText and AcDbPoint.
        /// </summary>
        public string Name { get { return "AcDb" + type.Name; } }
        public string DxfName { get { return DxfNameOf(type); } }
        internal static string DxfNameOf(Type t)
        {
            switch (t.Name)
            {
                case "Polyline": return "LWPOLYLINE";
                case "DBText": return "TEXT";
                case "DBPoint": return "POINT";
                case "BlockReference": return "INSERT";
                case "AttributeDefinition": return "ATTDEF";
                case "AttributeReference": return "ATTRIB";
                case "Polyline2d": return "POLYLINE";
                case "Polyline3d": return "POLYLINE";
                default: return t.Name.ToUpperInvariant();
            }
        }
        public bool IsDerivedFrom(RXClass other) { return other.type.IsAssignableFrom(type); }
        public override bool Equals(object obj) { return obj is RXClass c && c.type == type; }
        public override int GetHashCode() { return type.GetHashCode(); }
        public static bool operator ==(RXClass a, RXClass b) { return Equals(a, b); }
        public static bool operator !=(RXClass a, RXClass b) { return !Equals(a, b); }
    }
}
