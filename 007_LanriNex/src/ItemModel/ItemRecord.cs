/*
 * Holds one listed item's path, level, order and label; Key and Tag are not set by either
 * constructor and need direct assignment.
 */
namespace ItemModel
{
	internal partial class ItemRecord
	{
		public string Key;
		public int Level;
		public int Order;
		public string Label;
		public object Tag;
		public string Path;
		public ItemRecord()
		{
		}
		public ItemRecord(string path, int level, int order, string label)
		{
			this.Path = path;
			this.Level = level;
			this.Order = order;
			this.Label = label;
		}
		static ItemRecord()
		{
		}
	}
}
