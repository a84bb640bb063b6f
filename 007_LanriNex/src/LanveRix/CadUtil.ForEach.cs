/*
 * Walks every object in the current model space, makes hidden entities visible, and passes each
 * one to a callback. ForEachObjTimed wraps objects as ObjDat, reports progress and times the whole
 * walk through ForTime. ForEachEntity passes plain entities. Both need CurrentTransaction and
 * CurrentBlockRecord to be set by TranOpen first.
 */
using System.Diagnostics;

namespace LanveRix
{
	public static partial class CadUtil
	{
		public static void ForEachObjTimed(Autodesk.AutoCAD.DatabaseServices.OpenMode openMode, ObjMangFunctionObj odFun)
		{
			// The mode argument is replaced, so every object is opened for write whatever the
			// caller passes; setting Visible below requires a write-open object.
			openMode = Autodesk.AutoCAD.DatabaseServices.OpenMode.ForWrite;

			ForTime(() =>
			{
				int count = 0;
				int seconds = 0;
				int lastSeconds = 0;
				Stopwatch watch = new Stopwatch();
				watch.Start();

				foreach (Autodesk.AutoCAD.DatabaseServices.ObjectId id in CurrentBlockRecord)
				{
					count++;
					seconds = (int)watch.Elapsed.TotalSeconds;
					// Posts at most one progress line per even elapsed second, and only when an
					// object is reached during that second. For example, objects at 2.1s and 2.7s
					// give one message at 2s, while 3s gives none.
					if (seconds != 0 && seconds % 2 == 0 && lastSeconds != seconds)
					{
						Exp.sel.OutMsg(Resources2.StringTable.GetString2(65378) + count.ToString());
						lastSeconds = seconds;
					}

					var obj = new LanveRix.Engine.CadDatOp.ObjDat(CurrentTransaction.GetObject(id, openMode), false, true);
					if (!obj.en.Visible)
					{
						obj.en.Visible = true;
					}

					odFun(obj);
				}

				watch.Stop();
			}, Resources2.StringTable.GetString2(9252), Resources2.StringTable.GetString2(9280));
		}

		public static void ForEachEntity(Autodesk.AutoCAD.DatabaseServices.OpenMode openMode, ObjMangFunctionObj1 odFun)
		{
			foreach (var id in CurrentBlockRecord)
			{
				// GetEn_ returns null when the object cannot be opened, and such ids are skipped.
				var en = GetEn_(id, openMode);
				if (en != null)
				{
					if (!en.Visible)
					{
						en.Visible = true;
					}

					odFun(en);
				}
			}
		}
	}
}
