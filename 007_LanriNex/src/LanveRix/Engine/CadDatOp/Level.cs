/*
 * Changes the drawing order of the wrapped entity: each public method passes the ObjectId of
 * obj.en to a static helper that reorders the current block record's DrawOrderTable.
 */
using Autodesk.AutoCAD.DatabaseServices;

namespace LanveRix.Engine.CadDatOp
{
	public partial class Level : ObjBase
	{
		public void MoveToTop()
		{
			MoveToTop_();
		}

		public void MoveToBott()
		{
			MoveToBott_();
		}

		public void MoveToTop_()
		{
			ToTop_(((DBObject)obj.en).ObjectId);
		}

		public void MoveToBott_()
		{
			ToToBottom_(((DBObject)obj.en).ObjectId);
		}

		/// <summary>
		/// 放到绘图次序的最前/最后 (当前事务的模型空间)
		/// </summary>
		static void ToTop_(ObjectId id)
		{
			DrawOrder(id).MoveToTop(new ObjectIdCollection(new ObjectId[] { id }));
		}

		static void ToToBottom_(ObjectId id)
		{
			DrawOrder(id).MoveToBottom(new ObjectIdCollection(new ObjectId[] { id }));
		}

		static DrawOrderTable DrawOrder(ObjectId id)
		{
			// The table is opened ForWrite because MoveToTop and MoveToBottom change it, so the
			// current transaction must be active.
			return (DrawOrderTable)CadUtil.CurrentTransaction.GetObject(CadUtil.CurrentBlockRecord.DrawOrderTableId, OpenMode.ForWrite);
		}

		public Level(ObjDat obj)
			: base(obj)
		{
		}
	}
}
