/*
 * Fetches, copies, adds and erases objects through the transaction bound by TranOpen. Fetch
 * helpers turn open failures into null or false, and the copy and delete helpers build on them. It
 * also converts colours between AutoCAD and System.Drawing, and wraps a text codec.
 */
using System;
using System.Collections.Generic;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Windows = System.Windows;





using ValneBex;
using LanveRix.Engine.CadDatOp;
using LanriNex;
using LanriNex.Engine.Exp;
namespace LanveRix
{
	public static partial class CadUtil
	{

		/// <summary>
		/// InText compresses and encodes, and OutText reverses it, so OutText(InText(s)) gives back
		/// s.
		/// </summary>
		public static string InText(string t)
		{
			return Codec.PayloadCodec.CompressAndEncode(t);
		}
		public static string OutText(string t)
		{
			return Codec.PayloadCodec.DecodeAndDecompress(t);
		}
		#region Db操作 进行Id转换

		public static DBObject GetDB_(ObjectId id, OpenMode mode = OpenMode.ForWrite)
		{
			DBObject db;
			// Any exception from GetObject, such as an erased or foreign id, produces null
			// instead.
			try
			{
				db = CurrentTransaction.GetObject(id, mode);
			}
			catch (Exception)
			{
				db = null;
			}

			return db;
		}

		public static Entity GetEn_(this ObjectId id, OpenMode mode = OpenMode.ForWrite)
		{
			DBObject db = GetDB_(id, mode);

			// A non-null object is cast directly to Entity.
			if (db != null) return (Entity)db;

			return null;
		}

		public static void Update()
		{
			appCom.Update();
		}

		public static Entity GetEn_(this string id, OpenMode mode = OpenMode.ForWrite)
		{
			// The id string is parsed as an integer outside the try, so non-numeric text throws
			// instead of returning null.
			DBObject db = GetDB_(new ObjectId(int.Parse(id)), mode);

			if (db != null) return (Entity)db;

			return null;
		}

		#endregion

		#region 操作方法
		#region 获取
		/// <summary>
		/// On failure this returns false with db left null.
		/// </summary>
		public static bool GetDB_try(ObjectId id, out DBObject db, OpenMode mode = OpenMode.ForWrite)
		{
			db = null;

			try
			{
				db = CurrentTransaction.GetObject(id, mode);
			}
			catch (Exception)
			{
				return false;
			}

			return true;
		}

		public static bool GetEn_try(ObjectId id, out Entity en, OpenMode mode = OpenMode.ForWrite)
		{
			DBObject db = GetDB_(id, mode);

			if (db == null)
			{
				en = null;
				return false;
			}

			en = (Entity)db;

			return true;
		}

		public static bool GetEn_try(string id, out Entity en, OpenMode mode = OpenMode.ForWrite)
		{

			DBObject db = GetDB_(new ObjectId(int.Parse(id)), mode);

			if (db == null)
			{

				en = null;
				return false;
			}

			en = (Entity)db;

			return true;
		}
		#endregion

		#region 复制
		public static ObjDat CopyObjDat_(ObjDat obj)
		{
			// Reopens the entity by id in the current transaction, then clones it into model
			// space. Returns null when the source cannot be opened.
			Entity en = GetEn_(obj.en.ObjectId);
			if (en != null)
			{

				return new ObjDat(CopyEntity_(en) as DBObject, true, true);
			}
			return null;

		}

		public static void DelObjdat(ObjDat obj)
		{
			if (obj.en != null)
			{
				Entity odb = GetEn_(obj.en.ObjectId);

				if (odb != null)
				{
					DelEn_(odb);
				}
			}

		}

		/// <summary>
		/// The clone is added to CurrentBlockRecord, so a TranOpen scope must be open.
		/// </summary>
		public static Entity CopyEntity_(Entity en)
		{
			var ok = en.Clone() as Entity;

			AddEn_(ok);

			return ok;
		}

		public static bool AddEn_(Entity en)
		{
			if (en == null) return false;

			// Appending gives the entity its id in model space. Registering it with the
			// transaction afterwards makes the commit keep it.
			CurrentBlockRecord.AppendEntity(en);

			CurrentTransaction.AddNewlyCreatedDBObject(en, true);

			return true;
		}

		public static bool DelEn_(Entity en)
		{
			if (en == null) return false;

			// Reopens by id, for write by default, so Erase works even when the caller holds a
			// read-only copy.
			en = GetEn_(en.ObjectId);

			if (en == null) return false;

			en.Erase(true);

			return true;
		}

		public static bool DelEn_(ObjectId id)
		{
			Entity en = GetEn_(id);
			if (en != null)
			{
				// Returns true once the entity opens, whatever the inner erase reports.
				DelEn_(en);
				return true;
			}

			return false;
		}
		public static System.Drawing.Color CadToColor(Color color)
		{
			// Alpha becomes 255 here. On the way back, ColorToCad keeps only the red, green and
			// blue values.
			return System.Drawing.Color.FromArgb(color.Red, color.Green, color.Blue);
		}

		public static Color ColorToCad(System.Drawing.Color color)
		{
			return Color.FromRgb(color.R, color.G, color.B);
		}
		#endregion
		public static Entity CopyEntity_(ObjectId id)
		{
			Entity en = GetEn_(id);
			if (en != null)
			{
				return CopyEntity_(en);
			}
			return null;
		}
		#endregion
		#region 组件操作

		public static List<ObjectId> ensToids(List<Entity> ens)
		{
			List<ObjectId> ok = new List<ObjectId>();
			foreach (Entity en in ens)
			{
				ok.Add(en.ObjectId);
			}
			return ok;
		}


		#endregion
	}
}
