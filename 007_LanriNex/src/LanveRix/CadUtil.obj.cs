/*
 * Visits model-space objects in the current transaction and wraps each one as ObjDat. ForEachObj
 * opens every object before calling back. GetAllObjs_ builds on it to unhide objects, report
 * progress, filter by layer and optionally read extra data. tFor_Bool stops early, and
 * ForEachObjInTrans runs the timed walk inside RunInTrans.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using CoreSYS;

using LanveRix;
using ValneBex;


using LanriNex;
using LanriNex.Engine.Exp;


using LanveRix.Engine;
using LanveRix.Engine.CadDatOp;





using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using System.Drawing;



using Font = System.Drawing.Font;
using Autodesk.AutoCAD.GraphicsInterface;
using Autodesk.AutoCAD.Windows.ToolPalette;
using Autodesk.AutoCAD.Windows;





namespace LanveRix
{
	public static partial class CadUtil
	{
		#region 实体的操作

		public static List<ObjDat> GetAllObjs_(params string[] lays)
		{
			List<ObjDat> ok = new List<ObjDat>();
			int p = 1;

			ForEachObj(obj =>
			{
				if (!obj.en.Visible) obj.en.Visible = true;
				// p counts every object visited, including those filtered out, so the message
				// appears on the 1000th, 2000th, and so on.
				if (p % 1000 == 0)
				{
					Exp.sel.OutMsg("显示块:" + p.ToString());
				}

				p++;

				// An empty lays argument keeps every object. With lays {"A"}, an object on layer
				// "B" is dropped but still counted.
				if (!lays.Contains(obj.en.Layer) && lays.Length != 0) return;

				ok.Add(obj);
			}, OpenMode.ForWrite);

			return ok;
		}

		public static List<ObjDat> GetAllObjs_(bool readVer, bool readZD, bool readLab, params string[] lays)
		{
			List<ObjDat> ok = new List<ObjDat>();
			int p = 1;

			ForEachObj(obj =>
			{
				if (!obj.en.Visible) obj.en.Visible = true;
				if (p % 1000 == 0)
				{
					Exp.sel.OutMsg("显示块:" + p.ToString());
				}

				p++;

				if (!lays.Contains(obj.en.Layer) && lays.Length != 0) return;

				// The reads happen only for objects that pass the layer filter, just before they
				// are collected.
				if (readVer)
				{
					obj.ReadVer_(false);
				}

				if (readZD)
				{
					obj.ReadZD_(false);
				}

				if (readLab)
				{
					obj.ReadDatLab(false);
				}

				ok.Add(obj);
			}, OpenMode.ForWrite);

			return ok;
		}


		public static void ForEachObj(ObjMangFunctionObj odFun, OpenMode openMode = OpenMode.ForWrite)
		{
			RalvoDor.CadConsole.Print("遍历创建对象中");

			// Every object is opened before any callback runs, so entities the callback appends
			// are not visited in this pass.
			List<DBObject> objs = new List<DBObject>();
			foreach (ObjectId id in CadUtil.CurrentBlockRecord)
			{
				DBObject obj = CadUtil.CurrentTransaction.GetObject(id, openMode);
				objs.Add(obj);
			}

			foreach (DBObject de in objs)
			{
				ObjDat obj = new ObjDat(de, false, true);

				odFun(obj);
			}

			RalvoDor.CadConsole.Print("遍历创建对象完毕");
		}

		public static void tFor_Bool(ObjMangFunctionObjBool odFun, OpenMode openMode = OpenMode.ForWrite)
		{
			RalvoDor.CadConsole.Print("遍历创建对象中");

			foreach (ObjectId id in CadUtil.CurrentBlockRecord)
			{
				ObjDat obj = new ObjDat(CadUtil.CurrentTransaction.GetObject(id, openMode), false, true);
				// Stops at the first object for which the callback returns true.
				if (!odFun(obj)) continue;
				break;
			}
		}

		public static void ForEachObjInTrans(OpenMode openMode, ObjMangFunctionObj odFun)
		{
			// The timed walk runs between the layer unlock and relock that RunInTrans performs.
			RunInTrans(z => { ForEachObjTimed(openMode, odFun); });
		}

		#endregion
	}
}
