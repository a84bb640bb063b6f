/*
 * Holds the settings for one text label and draws that label as an AutoCAD text entity for a given
 * object. Draw resolves the label content through the object and scales the height by zoom. It
 * makes sure the layer exists and picks a font style, then adds the entity and wraps it in an
 * ObjDat. Copy duplicates the settings, and the constructor fills them with defaults from the
 * string table.
 */
using LanveRix.Engine.CadDatOp;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using CoreSYS;
using LanriNex.Engine.Exp;

namespace LanriNex {
    public class TextStyleConfig {
        public string 注记内容;
        public string 字体样式;
        public double 字体大小;
        public string 字体颜色;
        public string 绘制图层;
        public bool 是否禁用;

        public ObjDat Draw(ObjDat obj, double zoom, bool 强行绘制 = false) {
            DBText txt;
            string txtStr;

            FontCAD fon;
            // A disabled config yields null unless 强行绘制 is set, so callers must handle null.
            if (是否禁用 && !强行绘制) {
                return null;
            }

            LanveRix.CadUtil.TabOps.layer.CreateLayer_(绘制图层);
            txt = new DBText();
            txt.Position = new Point3d(0, 0, 0);

            txtStr = obj.RunLab(注记内容);
            if (txtStr.Trim() == "") {
                txtStr = Resources2.StringTable.GetString2(7616);
            }
            txt.TextString = txtStr;
            // For example, size 1.0 at zoom 2.5 gives a height of 2.5.
            txt.Height = 字体大小 * zoom;

            LanveRix.CadUtil.TabOps.layer.CreateLayer_(绘制图层);
            txt.Layer = 绘制图层;
            txt.ColorIndex = (int)CoreSYS.enumOp.TextToEnum<CADColor>(字体颜色);

            fon = LanveRix.CadUtil.TabOps.font.GetObj(字体样式);
            if (fon == null) {
                // An unknown style name falls back to the first registered font, which requires at
                // least one font to exist.
                fon = LanveRix.CadUtil.TabOps.font.objs[0];
            }

            txt.TextStyle = fon.font.ObjectId;
            LanveRix.CadUtil.AddEn_(txt);
            if (txtStr == Resources2.StringTable.GetString2(7616)) {
                TDQQ.s9.ZDTConfig.moveVoidText.Entities.Add(txt);
            }
            return new ObjDat(txt, true, true);
        }

        public TextStyleConfig Copy() {
            return new TextStyleConfig {
                注记内容 = 注记内容,
                字体样式 = 字体样式,
                字体大小 = 字体大小,
                字体颜色 = 字体颜色,
                绘制图层 = 绘制图层,
                是否禁用 = 是否禁用
            };
        }
        public TextStyleConfig() {
            this.注记内容 = Resources2.StringTable.GetString2(27654);
            this.字体样式 = Resources2.StringTable.GetString2(3718);
            this.字体大小 = 1.0;
            this.字体颜色 = Resources2.StringTable.GetString2(27470);
            this.绘制图层 = Resources2.StringTable.GetString2(9912);
        }
    }
}
