/*
 * Draws a fraction-style annotation for a CAD object, with numerator text above a fraction line
 * and denominator text below it. Draw renders both texts from the same object and stacks the
 * denominator under the numerator using the two gaps scaled by zoom. It then draws the line
 * between them and centers both texts on the line. Finally it deletes the disabled parts and wraps
 * the rest in a named group that records the annotated entity's id. Copy builds a new
 * configuration by copying each sub-style and both gaps.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using LanriNex.CurMap;
using LanveRix;
using LanveRix.Engine.CadDatOp;
using LanriNex.Engine.Exp.SysTab;

namespace LanriNex.CADBase.Tool.ZJDraw.CuttingConf
{
    public class x2Config
    {
        /// <summary>
        /// 分子（上级）文字样式
        /// </summary>
        public TextStyleConfig 分子 = new TextStyleConfig();
        /// <summary>
        /// 分母（下级）文字样式
        /// </summary>
        public TextStyleConfig 分母 = new TextStyleConfig();
        /// <summary>
        /// 分数线样式
        /// </summary>
        public ZJ_lineConfig 分数线 = new ZJ_lineConfig();
        /// <summary>
        /// 分数线与上级的间距
        /// </summary>
        public double 分子间隔;
        /// <summary>
        /// 分数线与下级的间距
        /// </summary>
        public double 分母间隔;

        /// <summary>
        /// 绘制标注
        /// </summary>
        public List<ObjDat> Draw(ObjDat obj, double zoom)
        {
            // 如果分子和分母和分数线都禁用则不绘制
            if (分子.是否禁用 && 分母.是否禁用 && 分数线.是否禁用)
                return null;

            // 绘制分子和分母
            var _分子 = 分子.Draw(obj, zoom);
            // Example: numerator bottom Y=10, 分子间隔=1, 分母间隔=2, zoom=2 and denominator height 3. The
            // denominator's bottom goes to 10-2-4-3=1, so its top sits at 5. The fraction line
            // sits at 10-2=8.
            var _分母 = 分母.Draw(obj, zoom);
            // 获取分母的实体
            var _分母_en = _分母.en;
            // 将分母的实体的左下角移动到分子实体的左下角之下 （后续通过分数线位置覆盖移动）
            // 在分子的左下角之下，留出分子间隔*缩放比例的空间，再留出分母间隔*缩放比例的空间
            MatrixOp.MoveToPoint(_分母_en,
                _分母.Version.box.BotLeftV3D,
                new ValneBex.GisBase.V3d(_分母.Version.box.BotLeftV3D.x, _分子.Version.box.BotLeft.Y - 分子间隔 * zoom - 分母间隔 * zoom - _分母.Version.box.Height));
            // 重新获取分母的ObjDat以获取新包围盒
            _分母 = new ObjDat(_分母.en);
            // 获取分数线y值
            var _分数线y = _分子.Version.box.BotLeft.Y - 分子间隔 * zoom;
            // 绘制分数线
            var _分数线 = 分数线.Draw(_分子, _分母, _分数线y);
            // Both texts move only horizontally, keeping their own center Y, so their centers line
            // up with this X.
            var _分数线中心x = _分数线.Version.box.CenX;

            // 将分子和分母的都移动的分数线中点位置
            // 移动分子
            MatrixOp.MoveToPoint(_分子.en,
                new ValneBex.GisBase.V3d(_分子.Version.box.CenX, _分子.Version.box.CenY),
                new ValneBex.GisBase.V3d(_分数线中心x, _分子.Version.box.CenY));
            // 移动分母
            MatrixOp.MoveToPoint(_分母.en,
                new ValneBex.GisBase.V3d(_分母.Version.box.CenX, _分母.Version.box.CenY),
                new ValneBex.GisBase.V3d(_分数线中心x, _分母.Version.box.CenY));

            // 最后要刷新以下ObjDat以获取新包围盒
            _分子 = new ObjDat(_分子.en);
            // The boxes read from ObjDat are stale after a move, so each entity is wrapped again
            // to get its current box.
            _分母 = new ObjDat(_分母.en);
            // 将两个ObjDat和分数线ObjDat放入一个集合中
            var _十字标注 = new List<ObjDat> { _分子, _分母,_分数线 };
            // 如果有禁用项，则删除禁用项
            if (分数线.是否禁用)
            {
                // Disabled parts are still drawn and used for layout, so the parts that remain
                // keep the positions they would have if all three were shown.
                _分数线.Del();
                _十字标注.Remove(_分数线);
            }
            if (分子.是否禁用)
            {
                _分子.Del();
                _十字标注.Remove(_分子);
            }
            if (分母.是否禁用)
            {
                _分母.Del();
                _十字标注.Remove(_分母);
            }

            // 创建组
            var _实体组 = new List<Autodesk.AutoCAD.DatabaseServices.Entity>();
            foreach (var item in _十字标注)
            {
                _实体组.Add(item.en);
            }
            var _zjEns = new LandParcel(_实体组);
            // The group's name and description are fixed strings that other logic appears to rely
            // on.
            _zjEns.groupDat = CadUtil.TabOps.SharedGroupOp.CreateGroup("症结标注", GroupOp.ensToids(_实体组).ToArray());
            _zjEns.groupDat.group.Description = "不要改组里的名字和描述，否则影响业务逻辑";
            // 写入扩展数据，记录被标注实体的Id
            var _ZD = new ObjZD(_zjEns.groupDat.group);
            // The annotated entity's OldId is stored on the group under the same key as the group
            // name, and then saved.
            _ZD.SetZDvalue("症结标注", obj.en.Id.OldId.ToString(), true);
            _ZD.SaveObjZD_();
            return _十字标注;
            }

        /// <summary>
        /// 拷贝
        /// </summary>
        public x2Config Copy()
        {
            // The gaps are plain doubles, while the three styles get their own Copy results.
            var _dat = new x2Config();
            _dat.分子 = 分子.Copy();
            _dat.分母 = 分母.Copy();
            _dat.分数线 = 分数线.Copy();
            _dat.分子间隔 = 分子间隔;
            _dat.分母间隔 = 分母间隔;
            return _dat;
        }
    }
}
