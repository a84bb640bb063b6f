/*
 * Sorts an AutoCAD DBObject into the CadObjType enum by its exact runtime type, and from that
 * derives a GIS geometry kind and Chinese display names. The constructor passes the ObjDat to
 * ObjBase and stores the classification once in typeCAD. After that, typeGis, typeCADcn, typeGisCn
 * and ToString are recomputed from typeCAD on every access, so they follow any later change to
 * typeCAD or to the inherited obj. GetGisType looks at obj only for polylines, where the closed
 * flag of its Version decides between Polygon and LineOrPolygon. TypeForCn and CnForType translate
 * between the enum and Chinese names through parallel arrays built on each call.
 */
using System;
using Autodesk.AutoCAD.DatabaseServices;
using ValneBex.GisVer;
namespace LanveRix.Engine.CadDatOp
{
    /// <summary>
    /// 自定义的AutoCAD对象类型,用于对CAD对象进行分类
    /// </summary>
    public enum CadObjType { 
        /// <summary>
        /// 点
        /// </summary>
        DBPoint, 
        /// <summary>
        /// 文本
        /// </summary>
        DBText, 
        /// <summary>
        /// 复杂对象(用于存放块)
        /// </summary>
        BlockReference, 
        /// <summary>
        /// 线
        /// </summary>
        Line, 
        /// <summary>
        /// 聚合线
        /// </summary>
        Polyline, 
        /// <summary>
        /// 二维聚合线
        /// </summary>
        Polyline2d, 
        /// <summary>
        /// 园
        /// </summary>
        Circle, 
        /// <summary>
        /// 弧线
        /// </summary>
        Arc, 
        /// <summary>
        /// 多行
        /// </summary>
        MText, 
        /// <summary>
        /// 曲线
        /// </summary>
        Spline, 
        /// <summary>
        /// 椭圆
        /// </summary>
        Ellipse, 
        /// <summary>
        /// 面
        /// </summary>
        Hatch,
        /// <summary>
        /// 构造线
        /// </summary>
        Xline, 
        /// <summary>
        /// 光栅对象
        /// </summary>
        RasterImage, 
        /// <summary>
        /// 三维聚合线
        /// </summary>
        Polyline3d, 
        /// <summary>
        /// 图像对象
        /// </summary>
        Image, 
        /// <summary>
        /// 未知类型
        /// </summary>
        ON };
    /// <summary>
    /// CAD类型到地理地图类型转换枚举
    /// </summary>
    public enum CadGisType { 
        /// <summary>
        /// 点
        /// </summary>
        Point, 
        /// <summary>
        /// 线
        /// </summary>
        LineString, 
        /// <summary>
        /// 面
        /// </summary>
        Polygon,
        /// <summary>
        /// 未知类型
        /// </summary>
        no };
    /// <summary>
    /// 自定义的类型,对AutoCAD对象进行再次分类
    /// </summary>
    public class ObjType:ObjBase
    {
        /// <summary>
        /// 是否可以保存到地理shp文件,如:果对象是shp将可以进行逆保存
        /// 也就是已经打开了的shp文件上点击转化图标不会有任何显示
        /// </summary>
        public bool IsShape = false;
        /// <summary>
        /// 该对象CAD中的类型
        /// </summary>
        public CadObjType typeCAD=CadObjType.ON;
        /// <summary>
        /// shp文件中的地理类型
        /// </summary>
        public ValneBex.GisVer.GisType shpType;

        /// <summary>
        /// The base class receives obj before typeCAD is set, and a null db gives CadObjType.ON
        /// rather than an exception. shpType and IsShape keep their defaults here.
        /// </summary>
        public ObjType(DBObject db, ObjDat obj) : base(obj)
        {
            typeCAD = GetType_(db);
        }

        /// <summary>
        /// 将CAD中的对象类型转换为GIS中的地理类型
        /// </summary>
        /// <param name="type">要转换的CAD中类型</param>
        /// <param name="obj">该对象的具体信息</param>
        /// <returns>转化之后的GIS中的类型,如:地图对象可能是点线面中的一种</returns>
        static public GisType GetGisType(CadObjType type, ObjDat obj=null)
        {
            // Types with no case here (Arc, Spline, Hatch, BlockReference, Xline, RasterImage,
            // Image and ON) reach default and map to No, and obj is ignored for every non-polyline
            // type.
            switch (type)
            {
                case CadObjType.DBText: return GisType.Point;
                case CadObjType.MText: return GisType.Point;
                case CadObjType.Circle: return GisType.Point;
                case CadObjType.Ellipse: return GisType.Point;
                case CadObjType.Line: return GisType.Line;
                case CadObjType.Polyline:
                case CadObjType.Polyline2d:
                case CadObjType.Polyline3d:
                    // A polyline becomes Polygon only when its ObjDat and Version are both present
                    // and Version reports isClosed. A missing obj or Version, or an open polyline,
                    // yields LineOrPolygon, so callers must settle that ambiguous case themselves.
                    if (obj == null)
                        return GisType.LineOrPolygon;
                    if (obj.Version == null)
                        return GisType.LineOrPolygon;
                    if (obj.Version.isClosed)
                        return GisType.Polygon;
                    return GisType.LineOrPolygon;
                
                
                case CadObjType.DBPoint: return GisType.Point;
                    
                
                default: return GisType.No;
            }
        }
        /// <summary>
        /// 分析出AutoCAD对象的类型
        /// </summary>
        /// <param name="obj">AutoCAD对象</param>
        /// <returns>分析处理的CAD对象类型</returns>
        static public CadObjType GetType_(DBObject obj)
        {
            // A null object is classified as unknown instead of throwing. Each test below compares
            // the exact runtime type rather than using "is", so a class derived from any listed
            // type falls through to ON, and the order of the tests does not change the result.
            if (obj == null)
                return CadObjType.ON;
//判断对象类型********************
            if (obj.GetType() == typeof(DBPoint))return CadObjType.DBPoint;
            if (obj.GetType() == typeof(DBText))return CadObjType.DBText;
            if (obj.GetType() == typeof(BlockReference)) return CadObjType.BlockReference;
            if (obj.GetType() == typeof(Line)) return CadObjType.Line;
            if (obj.GetType() == typeof(Polyline)) return CadObjType.Polyline;
            if (obj.GetType() == typeof(Spline)) return CadObjType.Spline;
            if (obj.GetType() == typeof(Ellipse)) return CadObjType.Ellipse;
            if (obj.GetType() == typeof(Autodesk.AutoCAD.DatabaseServices.Hatch)) return CadObjType.Hatch;
            if (obj.GetType() == typeof(Polyline2d)) return CadObjType.Polyline2d;
            if (obj.GetType() == typeof(Autodesk.AutoCAD.DatabaseServices.Circle)) return CadObjType.Circle;
            if (obj.GetType() == typeof(Autodesk.AutoCAD.DatabaseServices.Xline)) return CadObjType.Xline;
            if (obj.GetType() == typeof(RasterImage)) return CadObjType.RasterImage;
            if (obj.GetType() == typeof(Polyline3d)) return CadObjType.Polyline3d;
            if (obj.GetType() == typeof(Image)) return CadObjType.Image;
            if (obj.GetType() == typeof(MText)) return CadObjType.MText;
            if (obj.GetType() == typeof(Arc)) return CadObjType.Arc;
            // Reached by any entity type not listed above, including subclasses of listed types.
            return CadObjType.ON;//以上不包含在以上的类型
        }
        /// <summary>
        /// 对象可读的中文名称
        /// </summary>
        public string typeCADcn
        {
            get
            {
                // Looked up afresh from typeCAD on each read; for example, Circle gives "园".
                return TypeForCn(typeCAD);
            }
        }
        /// <summary>
        /// 该对象转换为GIS中的地理坐标类型
        /// </summary>
        public GisType typeGis
        {
            get
            {
                // Passes the inherited obj so polylines can be told apart as closed or open.
                // Because this runs on every read, the result follows the current Version state.
                return GetGisType(typeCAD, obj);
            }
        }
        /// <summary>
        /// 地理类型的中文名称
        /// </summary>
        public string typeGisCn
        {
            get
            {
                // The zero value of GisType is tested first and gets its text from the resource
                // table. After that, Line, Polygon and Point get fixed names, and any other value,
                // such as LineOrPolygon when it is not the zero value, falls through to 未知类型.
                if (typeGis == default(GisType))
                    return Resources2.StringTable.GetString2(15704);
                if (typeGis == GisType.Line)
                    return "简单线";
                if (typeGis == GisType.Polygon)
                    return "简单面";
                if (typeGis == GisType.Point)
                    return "点";
                return "未知类型";
            }
        }
        /// <summary>
        /// 对象类型及地理类型的文字描述
        /// </summary>
        /// <returns>描述文字</returns>
        public override string ToString()
        {
            // The resource string is used as a format, with typeCADcn as argument 0 and typeGisCn
            // as argument 1.
            return string.Format(Resources2.StringTable.GetString2(15726), typeCADcn, typeGisCn);
        }
        /// <summary>
        /// 静态类型对象转换为中文名字
        /// </summary>
        /// <param name="type">静态类型</param>
        /// <returns>转换之后的中文名字</returns>
        public static string TypeForCn(CadObjType type)
        {
            // type1 and CadName1 are parallel: the name at index i belongs to the type at index i,
            // so an entry added to one array must go at the same position in the other. Both
            // arrays are rebuilt on every call.
            CadObjType[] type1 = new CadObjType[]{
                CadObjType.DBPoint,
                CadObjType.DBText,
                CadObjType.BlockReference,
                CadObjType.Line,
                CadObjType.Polyline,
                CadObjType.Polyline2d,
                CadObjType.Circle,
                CadObjType.Arc,
                CadObjType.MText,
                CadObjType.Spline,
                CadObjType.Ellipse,
                CadObjType.Hatch,
                CadObjType.Xline,
                CadObjType.RasterImage,
                CadObjType.Polyline3d,
                CadObjType.Image,
                CadObjType.ON 
            };
            string[] CadName1 = new string[]{
                "点",
                "文本",
                "块",
                "线",
                "聚合线",
                "二维聚合线",
                "园",
                "弧线",
                "多行",
                "曲线",
                "椭圆",
                "面",
                "构造线",
                "光栅对象",
                "三维聚合线",
                "图像对象",
                "未知类型"
            };
            // If the two tables differ in length, every input returns 未知类型 instead of indexing
            // past the end of CadName1.
            if(type1.Length!=CadName1.Length)
                return "未知类型";
            // Linear search: Arc sits at index 7 and yields "弧线". A value not in type1, such as an
            // integer cast to the enum, ends at 未知类型.
            for (int i = 0; i < type1.Length; i++)
            {
                if(type1[i]==type)
                    return CadName1[i];
            }
            return "未知类型";
        }
        /// <summary>
        /// 中文名称转换为静态的类型
        /// </summary>
        /// <param name="cadNmae">CAD类型中文名字</param>
        /// <returns>同名的静态类型</returns>
        public static CadObjType CnForType(string cadNmae)
        {
            // This table has no Image entry, so "图像对象" is not recognised and comes back as ON.
            // Apart from that, it holds the same pairs in the same order as TypeForCn.
            CadObjType[] type1 = new CadObjType[]{
                CadObjType.DBPoint,
                CadObjType.DBText,
                CadObjType.BlockReference,
                CadObjType.Line,
                CadObjType.Polyline,
                CadObjType.Polyline2d,
                CadObjType.Circle,
                CadObjType.Arc,
                CadObjType.MText,
                CadObjType.Spline,
                CadObjType.Ellipse,
                CadObjType.Hatch,
                CadObjType.Xline,
                CadObjType.RasterImage,
                CadObjType.Polyline3d,
                CadObjType.ON 
            };
            string[] CadName1 = new string[]{
                "点",
                "文本",
                "块",
                "线",
                "聚合线",
                "二维聚合线",
                "园",
                "弧线",
                "多行",
                "曲线",
                "椭圆",
                "面",
                "构造线",
                "光栅对象",
                "三维聚合线",
                "未知类型"
            };
            if (type1.Length != CadName1.Length)
                return CadObjType.ON;
            for (int i = 0; i < type1.Length; i++)
            {
                // Uses whole-string, case-sensitive equality, so "聚合线" returns Polyline, not
                // Polyline2d. A null or unrecognised name matches nothing and ends at ON.
                if (CadName1[i] == cadNmae)
                    return type1[i];
            }
            return CadObjType.ON;
        }
    }
}
