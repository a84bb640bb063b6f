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
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public ItemRecord()
		{
			// Both constructors run this first, so the second one's assignments override any
			// values it sets.
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public ItemRecord(string path, int level, int order, string label)
		{
			this.Path = path;
			this.Level = level;
			this.Order = order;
			this.Label = label;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		static ItemRecord()
		{
		}
	}
}
