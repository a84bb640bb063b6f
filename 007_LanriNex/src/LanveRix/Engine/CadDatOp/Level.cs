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

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public Level(ObjDat obj)
			: base(obj)
		{
		}
	}
}
