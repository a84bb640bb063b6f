/*
 * Holds global state: a settable callback that fills product and module strings for a code through
 * ref parameters, plus a shared flag.
 */
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;

namespace LanriNex.FireSteep
{
	public static class CassHelp
	{
		public delegate void CodeToNameFunction(string code, ref string products, ref string modules);

		public static CodeToNameFunction CodeToName;

		public static bool isOffSXView;
	}
}
