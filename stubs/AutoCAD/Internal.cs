// Stand-in for the AutoCAD .NET API, namespace Autodesk.AutoCAD.Internal (not Autodesk code): commands
// that a plug-in registers at run time, kept on the host's command line like the [CommandMethod]s.
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Runtime;
using AcadStandIn;

namespace Autodesk.AutoCAD.EditorInput
{
    public delegate void CommandCallback();
}

namespace Autodesk.AutoCAD.Internal
{
    public static partial class Utils
    {
        public static void AddCommand(string groupName, string globalName, string localName, CommandFlags flags, CommandCallback func)
        {
            CommandLine.Register(globalName, () => func());
        }
        public static void RemoveCommand(string groupName, string globalName) { CommandLine.Unregister(globalName); }
    }
}
