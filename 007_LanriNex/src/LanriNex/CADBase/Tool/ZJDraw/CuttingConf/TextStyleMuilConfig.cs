using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using LanriNex.CurMap;
using LanriNex.Engine.Exp;
using LanveRix;
using LanveRix.Engine.CadDatOp;
using System.Collections.Generic;

namespace LanriNex.CADBase.Tool.ZJDraw.CuttingConf
{
    /// <summary>
    /// 新的文字连写样式配置
    /// </summary>
    public class TextStyleMuilConfig
    {
        /// <summary>
        /// 注记内容，多行就是文字连写，按\n分割
        /// </summary>
        public string 注记内容;

        /// <summary>
        /// 绘制使用字体样式表名称
        /// </summary>
        public string 字体样式;

        /// <summary>
        /// 绘制使用字体大小，0.8表示0.8米大小
        /// </summary>
        public double 字体大小 = 1;

        /// <summary>
        /// 绘制字体颜色
        /// </summary>
        public string 字体颜色;

        /// <summary>
        /// 绘制字体图层
        /// </summary>
        public string 绘制图层;

        /// <summary>
        /// 绘制的字体高，1表示两个连续的文字一个字体大小
        /// </summary>
        public double 行高 = 1.2;

        /// <summary>
        /// 是否禁用文字连写绘制
        /// </summary>
        public bool 是否禁用;

        /// <summary>
        /// 根据实体来执行绘制
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="zoom"></param>
        /// <returns></returns>
        public List<ObjDat> Draw(ObjDat obj, double zoom)
        {
            // When disabled this returns null rather than an empty list, so callers must check for
            // null.
            if (是否禁用)
                return null;
            // Both a literal backslash-n and a real newline split rows, and carriage returns are
            // dropped first so Windows line ends leave no stray characters. Each row yields one
            // text entity, including empty rows.
            var strs = 注记内容.Replace("\\n", "\n").Replace("\r", "").Split('\n');
            List<Entity> ens = new List<Entity>();
            //L + 字体的高度 就表示该行输出的位置
            double L  = 0;
            foreach (var item in strs)
            {
                DBText dBText = new DBText();
                // Rows stack downward from the origin: with 字体大小 3, 行高 1.2 and zoom 1, rows
                // sit at Y 0, -3.6, -7.2.
                dBText.Position = new Point3d(0, L, 0);
                dBText.TextString = obj.RunLab(item);
                // Height and row step both scale by 字体大小 and zoom: rows sit 行高 text heights apart.
                dBText.Height = this.字体大小 * zoom;
                //--设置层
                CadUtil.TabOps.layer.CreateLayer_(new string[] { this.绘制图层 });
                dBText.Layer = this.绘制图层;
                //--设置颜色样式
                dBText.ColorIndex = (int)CoreSYS.enumOp.TextToEnum<CADColor>(this.字体颜色);
                FontCAD fd = CadUtil.TabOps.font.GetObj(this.字体样式);
                // An unknown style name falls back to the first loaded font style, which must
                // exist.
                if (fd == null)
                    fd = CadUtil.TabOps.font.objs[0];
                dBText.TextStyle = fd.font.ObjectId;
                ens.Add(dBText);
                CadUtil.AddEn_(dBText);
                L -= 行高 * this.字体大小 * zoom;
            }
            LandParcel zz = new LandParcel(ens);
            // The group links the drawn rows back to the source entity through the 附属实体 value
            // stored below.
            zz.groupDat = CadUtil.TabOps.SharedGroupOp.CreateGroup("单行多字显示", LanriNex.Engine.Exp.SysTab.GroupOp.ensToids(ens).ToArray());
            zz.groupDat.group.Description = "处理组";
            ObjZD objZD = new ObjZD(zz.groupDat.group);
            objZD.SetZDvalue("附属实体", obj.en.Id.OldId.ToString());

            objZD.SaveObjZD_();
            List<ObjDat> objs = new List<ObjDat>();
            foreach (var item in ens)
            {
                objs.Add(new ObjDat(item, true, true));
            }
            return objs;
        }

        /// <summary>
        /// 复制一份
        /// </summary>
        /// <returns></returns>
        public TextStyleMuilConfig Copy()
        {
            // Every field is a string, double or bool, so a member-by-member copy shares no
            // mutable state.
            TextStyleMuilConfig tmcf = new TextStyleMuilConfig();
            tmcf.注记内容 = this.注记内容;
            tmcf.字体样式 = this.字体样式;
            tmcf.字体大小 = this.字体大小;
            tmcf.字体颜色 = this.字体颜色;
            tmcf.绘制图层 = this.绘制图层;
            tmcf.行高 = this.行高;
            tmcf.是否禁用 = this.是否禁用;
            return tmcf;
        }
    }
}
