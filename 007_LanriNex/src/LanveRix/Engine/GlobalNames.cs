// The engine's names for classes that stand in other parts under another name:
// Point3d2 is the geometry point ValneBex.GisBase.V3d (009_SuperExcel, more of it in 008), GeometryMath is the point
// arithmetic ValneBex.GisBase.Cal (008), DatLabelOperations/DatLabel are the attribute-label set CoreSYS2.LabNode and
// its label CoreSYS2.DatLab (004), named in GlobalNames.Lab.cs.
global using Point3d2 = ValneBex.GisBase.V3d;
global using GeometryMath = ValneBex.GisBase.Cal;

/// <summary>
/// 无参数的回调 (CadEvent 的事件, 006 ScriptEditor.TimeFun)
/// </summary>
public delegate void voidFun();
