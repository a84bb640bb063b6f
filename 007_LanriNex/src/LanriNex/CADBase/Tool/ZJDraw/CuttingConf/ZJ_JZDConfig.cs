/*
 * Draws one boundary-point marker in AutoCAD from a code object. The label text is drawn first and
 * split into two strings, and those strings tag each extra entity this code creates. Unless it is
 * turned off, a circle is added at the point, and it can get a solid hatch and a white inner disc
 * as a mask. When block drawing is on, a block reference with a matching ZJ_土名 value is copied to
 * the point and given the same tag. The matching block's id is cached in static fields, so every
 * instance and every later call shares it.
 */
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.DatabaseServices;
using LanriNex.Engine.CadDatOp;
using LanveRix;
using LanveRix.Engine.CadDatOp;
using ValneBex.GisBase;

namespace LanriNex.CADBase.Tool.ZJDraw.CuttingConf
{
    public class ZJ_JZDConfig
    {
        /// <summary>
        /// 界址点注记的固定文字: 没有文字部分时用的土名, 写进扩展数据的土名字段名
        /// </summary>
        static class Label
        {
            public const string 土名 = "土名";
            public const string ZJ_土名 = "ZJ_土名";
        }

        public TextStyleConfig 注记 = new TextStyleConfig();
        /// <summary>
        /// When true, the circle, its XData and the masking hatches are all skipped.
        /// </summary>
        public bool 圆圈不绘制;
        public double 圆圈半径;
        public string 圆圈颜色;
        public string 圆圈图层;
        public bool 绘制内部填充;
        public double 填充半径;
        public string 填充颜色;
        public string 填充图层;
        public bool 自动消隐;
        public bool 是否块参照绘制;
        public string 块参照ID;

        /// <summary>
        /// Returns the drawn label, or null when the label yields nothing. v is the insertion
        /// point, and zoom scales every radius.
        /// </summary>
        public ObjDat Draw(ObjDat code, double zoom, Point3d2 v)
        {
            var v1 = 注记.Draw(code, zoom, false);
            if (v1 == null)
            {
                return null;
            }
            string labelText = v1.DBText.TextString;
            string s = "";
            string s1 = "";
            // Splits the label into s and s1, which become the two values after the ZJ_土名 tag in
            // the XData.
            CoreSYS.BoxSelector.TextToTextOrNum(labelText, out s, out s1);
            if (!圆圈不绘制)
            {
                CadUtil.TabOps.layer.CreateLayer_(new string[] { 圆圈图层 });
                // Empty parts fall back to the 土名 constant and the code's PointNumber value, but
                // only on this circle path.
                if (s == "")
                {
                    s = Label.土名;
                }
                if (s1 == "")
                {
                    s1 = code.RunLab("PointNumber");
                }
                // The radius is scaled, so 圆圈半径 2 with zoom 0.5 gives 1. The colour name is parsed
                // to the CADColor enum.
                var v2 = ObjDat.CreateCircle_(v, 圆圈半径 * zoom, 圆圈图层, (int)CoreSYS.enumOp.TextToEnum<CADColor>(圆圈颜色));
                // The LanveRix application is registered before XData that names it is assigned.
                CadUtil.TabOps.app.AddRegApp_(new string[] { "LanveRix" });
                v2.en.XData = new ResultBuffer(new TypedValue((int)DxfCode.ExtendedDataRegAppName, "LanveRix"),
                  new TypedValue((int)DxfCode.ExtendedDataAsciiString, Label.ZJ_土名),
                  new TypedValue((int)DxfCode.ExtendedDataAsciiString, s),
                  new TypedValue((int)DxfCode.ExtendedDataAsciiString, s1)
                );

                // Masking runs only when 自动消隐 is set and 绘制内部填充 is not.
                if (!绘制内部填充 && 自动消隐)
                {
                    CadUtil.TabOps.layer.CreateLayer_(new string[] { 填充图层 });
                    HatchOp.Instance.CreateHatch(v2.en.ObjectId, "solid", HatchType.预定义, 0, 1, 填充图层, (int)CoreSYS.enumOp.TextToEnum<CADColor>(圆圈颜色));
                    // A second circle is made at 0.8 of the outer radius, so radius 1 gives 0.8.
                    // Its hatch is then forced to RGB white, regardless of 填充颜色.
                    ObjDat v3 = ObjDat.CreateCircle_(v, 圆圈半径 * zoom * 0.8, 填充图层, (int)CoreSYS.enumOp.TextToEnum<CADColor>(圆圈颜色));
                    Hatch v4 = HatchOp.Instance.CreateHatch(v3.en.ObjectId, "solid", HatchType.预定义, 0, 1, 填充图层, (int)CoreSYS.enumOp.TextToEnum<CADColor>(填充颜色));
                    v4.Color = Color.FromRgb(255, 255, 255);
                    // Only this inner boundary circle is deleted; v4, the hatch built on it, is
                    // not.
                    v3.Del();
                    // Adds an optional centre dot of 填充半径 * zoom at elevation 1. Values at or
                    // below 1e-05 skip it.
                    if (填充半径 > 1e-05)
                    {
                        v3 = ObjDat.CreateCircle_(v, 填充半径 * zoom, 填充图层, (int)CoreSYS.enumOp.TextToEnum<CADColor>(填充颜色));
                        Hatch v5 = HatchOp.Instance.CreateHatch(v3.en.ObjectId, "solid", HatchType.预定义, 0, 1, 填充图层, (int)CoreSYS.enumOp.TextToEnum<CADColor>(填充颜色));
                        // The ByAlso value makes the dot black.
                        if (填充颜色 == "ByAlso")
                        {
                            v5.Color = Color.FromRgb(0, 0, 0);
                        }
                        v5.Elevation = 1;
                    }
                }
            }
            if (是否块参照绘制)
            {
                // The drawing is scanned only while no id is cached for this 块参照ID; when several
                // block references match, the last one visited wins.
                if (块参照ObjectID == null || 块参照ObjectID_块参照ID != 块参照ID)
                {
                    块参照ObjectID = null;
                    块参照ObjectID_块参照ID = 块参照ID;
                    CadUtil.ForEachObj((v3) =>
                    {
                        if (v3.type.typeCAD == CadObjType.BlockReference)
                        {
                            v3.ReadZD_(false);
                            if (v3.ExtendedData.GetZDvalue(Label.ZJ_土名, "", CADCode.字符串) == 块参照ID)
                            {
                                var vs = v3.en.ObjectId;
                                块参照ObjectID = vs.OldId.ToString();
                            }
                        }
                    }, OpenMode.ForWrite);
                }
                // If the cache is null or holds no integer, the parse fails and no block is
                // copied.
                int id = 0;
                if (int.TryParse(块参照ObjectID, out id))
                {
                    var v6 = CadUtil.GetEn_(new ObjectId(id), OpenMode.ForWrite);
                    if (v6 != null)
                    {
                        // The found block reference is copied, tagged with s and s1 like the
                        // circle, and moved to v. When 圆圈不绘制 is set, s and s1 here are the raw
                        // split values and may be empty.
                        Entity v10 = CadUtil.CopyEntity_(v6);
                        CadUtil.TabOps.app.AddRegApp_(new string[] { "LanveRix" });
                        v10.XData = new ResultBuffer(new TypedValue((int)DxfCode.ExtendedDataRegAppName, "LanveRix"),
                        new TypedValue((int)DxfCode.ExtendedDataAsciiString, Label.ZJ_土名),
                        new TypedValue((int)DxfCode.ExtendedDataAsciiString, s),
                        new TypedValue((int)DxfCode.ExtendedDataAsciiString, s1)
                        );
                        MatrixOp.MoveToPoint(v10, v, false);
                    }
                }
            }
            // Returns the label, not the circle or the block copy.
            return v1;
        }

        /// <summary>
        /// Copies field by field. 注记 goes through its own Copy; the other fields are values or
        /// strings.
        /// </summary>
        public ZJ_JZDConfig Copy()
        {
            ZJ_JZDConfig z = new ZJ_JZDConfig();
            z.注记 = this.注记.Copy();
            z.圆圈不绘制 = this.圆圈不绘制;
            z.圆圈半径 = this.圆圈半径;
            z.圆圈颜色 = this.圆圈颜色;
            z.圆圈图层 = this.圆圈图层;
            z.绘制内部填充 = this.绘制内部填充;
            z.填充半径 = this.填充半径;
            z.填充颜色 = this.填充颜色;
            z.填充图层 = this.填充图层;
            z.自动消隐 = this.自动消隐;
            z.是否块参照绘制 = this.是否块参照绘制;
            z.块参照ID = this.块参照ID;
            return z;
        }
        /// <summary>
        /// Shared by every instance and never reset by Copy: once a matching block is found its id
        /// is reused by later Draw calls for the same 块参照ID (块参照ObjectID_块参照ID).
        /// </summary>
        public static string 块参照ObjectID;
        static string 块参照ObjectID_块参照ID;
    }
}
