/*
 * Two-part variant of the fraction label: numerator and denominator text with a fraction line
 * between them. It follows the same disable, validate and refresh flow as the three-part label.
 * Draw builds both texts from the feature's Lab data at the given zoom and passes them with the
 * line to AnnotationOp.Draw2_, together with boxObj for collision-box checks. Unlike the
 * three-part default, the denominator defaults to area and the position defaults to
 * "autoPosition".
 */
using Autodesk.AutoCAD.DatabaseServices;
using CoreSYS2;
using LanriNex.CurMap;
using ValneBex.GisBase;
using LanveRix.Engine.CadDatOp;
using System;
using System.Collections.Generic;
using FractionLabelSettings;

namespace LanriNex
{
	/// <summary>
	/// 二行注记
	/// </summary>
	[Serializable]
	public class FractionLabel
	{
		/// <summary>分子注记文本</summary>
		public ZJTextConf 分子;
		/// <summary>分母注记文本</summary>
		public ZJTextConf 分母;
		/// <summary>分数线配置</summary>
		public lineConfig 分数线;
		/// <summary>是否禁用</summary>
		public bool 是否禁用;
		/// <summary>任意字段值为空不绘制</summary>
		public bool 任意字段值为空不绘制;
		/// <summary>压线绘制为绿色</summary>
		public bool 压线绘制为绿色;
		/// <summary>允许牵引到零星地</summary>
		public bool 智能牵引注记;
		/// <summary>允许牵引到邻地</summary>
		public bool 允许牵引到邻地;
		/// <summary>
		/// 注记位置(多个以,分割) "面积文本","默认位置","分子左框下方中点对齐","分子上框下方",等等
		/// </summary>
		public string 注记位置;

		/// <summary>
		/// 默认: 分子为宗地代码, 分母为面积, 分数线与较宽的文字等长
		/// </summary>
		public FractionLabel() {
			分子 = new ZJTextConf { name = "[宗地代码]" };
			分母 = new ZJTextConf { name = "[面积m^2-2]" };
			分数线 = new lineConfig { BeiZen = 1, layer = "图形数据", isDraw = true };
			注记位置 = "autoPosition";
		}

		/// <summary>
		/// 显示调试Ui
		/// </summary>
		/// <param name="zdnames">字段名称组</param>
		/// <param name="删掉比例尺">界面隐藏比例尺字段设置项</param>
		/// <returns></returns>
		public bool ShowBox(List<string> zdnames, bool 删掉比例尺 = false, bool 禁用牵引 = false) {
			// The dialog receives this instance itself, and the result is PositionConfirmed rather
			// than a general change flag.
			LabelSettingsForm editZj = new LabelSettingsForm(this, zdnames, 删掉比例尺, 禁用牵引);
			editZj.ShowDialog();
			return editZj.PositionConfirmed;
		}

		/// <summary>
		/// 设置为向下兼容
		/// </summary>
		public void Refresh() {
			// Disabled labels skip refreshing, so their parts are left as they are.
			if (是否禁用) {
				return;
			}
			分子.EnsureFontAndLayer();
			分母.EnsureFontAndLayer();
			分数线.EnsureLayerExists();
		}

		/// <summary>
		/// 是否配置合法
		/// </summary>
		/// <returns></returns>
		public bool IsValid() {
			// Disabled counts as valid, so it never fails this check.
			if (是否禁用) {
				return true;
			}
			// The numerator is checked first; its failure returns false before the denominator or
			// line is tested.
			if (分子.IsValid()) {
				if (!分母.IsValid()) {
					return false;
				}
				if (!分数线.isOK()) {
					return false;
				}
				return true;
			}
			return false;
		}

		/// <summary>
		/// 绘制注记
		/// </summary>
		/// <param name="point">锚点</param>
		/// <param name="obj">注记所属地物</param>
		/// <param name="zoom">缩放</param>
		/// <param name="boxObj">通过该地物，检测碰撞框</param>
		/// <returns></returns>
		public LandParcel Draw(Point3d2 point, ObjDat obj, double zoom, ObjDat boxObj, bool isKey = true) {
			// Returns null when disabled, before any text is resolved.
			if (是否禁用) {
				return null;
			}
			DBTextPar dBTextPar = ZJTextConf.CreateDBText(分子, obj.Lab, zoom, isKey);
			DBTextPar dBTextPar2 = ZJTextConf.CreateDBText(分母, obj.Lab, zoom,isKey);
			FenShuLine line = lineConfig.CreateLine(分数线);
			// boxObj may differ from obj: obj supplies the text and owns the label, and boxObj
			// supplies the collision box.
			return AnnotationOp.Draw2_(obj, point, dBTextPar, dBTextPar2, line, 任意字段值为空不绘制, boxObj);
		}
	}
}
