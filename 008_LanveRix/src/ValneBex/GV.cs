/*
 * Base class holding one public GisVerOp reference that subclasses such as Lays assign.
 */
namespace ValneBex
{
	public class GV
	{
		public GisVerOp gv;
	}
}
