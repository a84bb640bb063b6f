/*
 * Finds the active AutoCAD application, document manager, document, database and editor, each read
 * fresh on every access. db and edit return null when no document is available.
 */
using System;

using LanveRix;
using ValneBex;
using LanriNex;
using LanveRix.Engine;
using CoreSYS;

using Drawing = System.Drawing;
using Windows = System.Windows;

using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.Windows;




using LanveRix.Engine.CadDatOp;





namespace LanveRix
{
	public static partial class CadUtil
	{
		#region 图档相关

		public static Autodesk.AutoCAD.Interop.AcadApplication appCom
		{
			get
			{
				// Casts the application's COM object to its typed interop interface.
				return (Autodesk.AutoCAD.Interop.AcadApplication)Autodesk.AutoCAD.ApplicationServices.Application.AcadApplication;
			}
		}

		public static DocumentCollection docMang
		{
			get
			{
				return Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager;
			}
		}

		public static void docGetFocus()
		{
			if (doc != null)
			{
				CoreSYS.OsHelper.SetFocus(doc.Editor.Document.Window.Handle);
			}
		}

		public static Document doc
		{
			get
			{
				// Returns null when there is no document manager or no open document.
				if (Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager == null)
				{
					return null;
				}

				if (Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.Count ==
					0)
				{
					return null;
				}

				try
				{
					// When no MDI document is active, the COM active document is activated first,
					// so a document can be returned.
					if (Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument == null)
					{
						if (appCom.ActiveDocument != null)
						{
							appCom.ActiveDocument.Activate();
						}
					}

					return Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument;
				}
				catch (Autodesk.AutoCAD.Runtime.Exception)
				{
					// After an AutoCAD runtime error, this activates the COM document and reads
					// the active document once more.
					appCom.ActiveDocument.Activate();
				}

				return Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument;
			}
		}

		public static Database db
		{
			get
			{
				if (doc == null)
				{
					return null;
				}
				return doc.Database;
			}
		}
		public static Editor edit
		{
			get
			{
				if (doc == null)
				{
					return null;
				}
				// Reads the editor from MdiActiveDocument directly, not from the cached doc.
				return Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument.Editor;
			}
		}
		#endregion
	}
}
