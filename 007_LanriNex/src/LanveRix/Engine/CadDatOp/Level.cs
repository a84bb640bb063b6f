using Autodesk.AutoCAD.DatabaseServices;

namespace LanveRix.Engine.CadDatOp
{
	public partial class Level : ObjBase
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void MoveToTop()
		{
			MoveToTop_();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void MoveToBott()
		{
			MoveToBott_();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void MoveToTop_()
		{
			// Assumes obj.en holds a database object; the cast throws otherwise.
			ToTop_(((DBObject)obj.en).ObjectId);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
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
			return (DrawOrderTable)CadUtil.CurrentTransaction.GetObject(CadUtil.CurrentBlockRecord.DrawOrderTableId, OpenMode.ForWrite);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public Level(ObjDat obj)
			: base(obj)
		{
		}
	}
}
