namespace LanveRix.Engine.CadDatOp
{
	/// <summary>
	/// These are DXF extended-data group codes. Y is X plus 10 and Z is X plus 20, so 1011 pairs
	/// with 1021 and 1031.
	/// </summary>
	public enum CADCode
	{
		未知 = 0,
		字符串 = 1000,
		应用程序名称 = 1001,
		控制字符串 = 1002,
		图层名称 = 1003,
		二进制 = 1004,
		图元句柄 = 1005,
		三维点X = 1010,
		三维点Y = 1020,
		三维点Z = 1030,
		位置追踪X = 1011,
		位置追踪Y = 1021,
		位置追踪Z = 1031,
		位置追踪1x = 1012,
		位置追踪1y = 1022,
		位置追踪1z = 1032,
		位置追踪2x = 1013,
		位置追踪2y = 1023,
		位置追踪2z = 1033,
		小数 = 1040,
		位置追踪3 = 1041,
		位置追踪4 = 1042,
		整数16 = 1070,
		整数32 = 1071
	}

	// CadObjType: the copy built is in ObjType.cs (its order is the one TypeForCn/CnForType list).

	public enum GisType
	{
		No = 0,
		Point = 1,
		Line = 2,
		Polygon = 3,
		LineOrPolygon = 4
	}

	public enum InterType
	{
		无 = 0,
		共点 = 1,
		共线 = 2,
		交集 = 3,
		包含 = 4,
		被包含 = 5
	}
}
