/*
 * Builds one AutoCAD DBText entity at the origin from stored style settings (font style, height,
 * colour name, layer, disabled flag), adds it to the drawing and returns it wrapped in an ObjDat.
 * Copy gives a separate settings object holding the same five values.
 */
using System;
using System.Windows.Forms;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.DatabaseServices;
using LanveRix.Engine.CadDatOp;
using CoreSYS;
using LanriNex.Engine.Exp;
using TDQQ;
namespace LanriNex
{
    public class TextStyleOneConfig
    {
        /// <summary>
        /// 文本的字体样式
        /// </summary>
        public string 字体样式 = "句柄不存在时用";
        /// <summary>
        /// 文本字体大小
        /// </summary>
        public double 字体大小 = 1;
        /// <summary>
        /// 文本颜色
        /// </summary>
        public string 字体颜色 = "随层";
        /// <summary>
        /// 绘制图层
        /// </summary>
        public string 绘制图层 = "0";
        /// <summary>
        /// 是否禁用
        /// </summary>
        public bool 是否禁用=false;
        /// <summary>
        /// 绘制时，可以强行绘制。
        /// 如果不是强制，可以判断是否启用
        /// </summary>
        /// <param name="txt"></param>
        /// <param name="zoom">字体大小的缩放比例</param>
        /// <param name="强行绘制"></param>
        /// <returns></returns>
        public ObjDat Draw(string txt,double zoom, bool 强行绘制 = false)
        {
            //不强行绘制，看是否禁用了，禁用了就跳过了
            if (是否禁用 && !强行绘制)
            {
                // A disabled style draws nothing, so callers get null unless they pass 强行绘制.
                return null;
            }
            DBText db = new DBText();
            db.Position = new Point3d(0, 0, 0);

            // Blank or whitespace-only text is replaced by the SVGException placeholder text.
            if (txt.Trim() == "")
            {
                txt = EnumText.SVGException.GetText();
            }
            db.TextString = txt;
            // Height is the stored size times zoom, e.g. 2.5 × 2 gives 5.
            db.Height = this.字体大小 * zoom;
            LanveRix.CadUtil.TabOps.layer.CreateLayer_(this.绘制图层);
            db.Layer = this.绘制图层;
            // The colour name is parsed into CADColor, and its integer value becomes the colour
            // index.
            db.ColorIndex = (int)enumOp.TextToEnum<CADColor>(字体颜色);
            //设置字体样式
            var selectfont = LanveRix.CadUtil.TabOps.font.GetObj(this.字体样式);
            // An unknown style name falls back to the first font in the table.
            if (selectfont == null)
            {
                selectfont = LanveRix.CadUtil.TabOps.font.objs[0];
            }
            db.TextStyle = selectfont.font.ObjectId;
            LanveRix.CadUtil.AddEn_(db);
            // This matches both substituted placeholders and callers passing that same text.
            if (txt == EnumText.SVGException.GetText())
            {
                //尺寸线的替换符文字内容 ins+E，没法转文本了。所以这里设置为空，不让赋值了。
                TDQQ.s9.ZDTConfig.moveVoidText.Entities.Add(db);
            }
            return new ObjDat(db, true, true);
        }
        /// <summary>
        /// 复制出来一个新的有该属性的设置
        /// </summary>
        public TextStyleOneConfig Copy()
        {
            // The copy is made field by field, so later edits to either object leave the other
            // unchanged.
            TextStyleOneConfig rn = new TextStyleOneConfig();
            rn.字体样式 = this.字体样式;
            rn.字体大小 = this.字体大小;
            rn.字体颜色 = this.字体颜色;
            rn.绘制图层 = this.绘制图层;
            rn.是否禁用 = this.是否禁用;
            return rn;
        }
    }
}
