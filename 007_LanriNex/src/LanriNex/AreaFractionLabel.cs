/*
 * Holds a serializable three-part label setup (numerator, denominator and area text plus a
 * fraction line) and turns it into a drawn annotation. Draw builds text parameters for the three
 * parts from the feature's Lab data at the given zoom, builds the line from 分数线, and passes
 * everything to AnnotationOp.Draw3_. IsValid and Refresh check and prepare the same four parts.
 * Draw, IsValid and Refresh all return early when 是否禁用 is set.
 */
using Autodesk.AutoCAD.DatabaseServices;
using CoreSYS2;
using LanriNex.CurMap;
using ValneBex.GisBase;
using LanveRix.Engine.CadDatOp;
using System;
using System.Collections.Generic;
using AnnotationSettings;

namespace LanriNex
{
	/// <summary>
	/// 三行注记
	/// </summary>
	[Serializable]
	public class AreaFractionLabel
	{
		/// <summary>分子注记文本</summary>
		public ZJTextConf 分子;
		/// <summary>分母注记文本</summary>
		public ZJTextConf 分母;
		/// <summary>面积注记文本</summary>
		public ZJTextConf 面积;
		/// <summary>分数线配置</summary>
		public lineConfig 分数线;
		/// <summary>注记位置(多个以,分割) "面积文本","默认位置","分子左框下方中点对齐","分子上框下方",等等</summary>
		public string 注记位置;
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
		/// 默认: 分子为宗地代码, 分母为地类编码, 面积在右侧, 分数线与较宽的文字等长
		/// </summary>
		public AreaFractionLabel() {
			// Bracketed names are expressions that ZJTextConf.CreateDBText resolves per feature
			// through RunScript.
			分子 = new ZJTextConf { name = "[宗地代码]" };
			分母 = new ZJTextConf { name = "[地类编码]" };
			面积 = new ZJTextConf { name = "[面积m^2-2]" };
			分数线 = new lineConfig { BeiZen = 1, layer = "图形数据", isDraw = true };
			注记位置 = "无";
		}

		/// <summary>
		/// 显示调试Ui
		/// </summary>
		/// <param name="zdnames">字段名称组</param>
		/// <param name="删掉比例尺">界面隐藏比例尺字段设置项</param>
		/// <returns></returns>
		public bool ShowBox(List<string> zdnames, bool 删掉比例尺=false,bool 禁用牵引=false) {
			// The form is given this instance itself, not a copy, and ShowDialog blocks until it
			// closes; Modified is then read from the closed form.
			AnnotationSettingsForm editZj2或 = new AnnotationSettingsForm(this, zdnames, 删掉比例尺, 禁用牵引);
			editZj2或.ShowDialog();
			return editZj2或.Modified;
		}

		/// <summary>
		/// 绘制
		/// </summary>
		/// <param name="point">注记锚点</param>
		/// <param name="obj">所属要素</param>
		/// <returns></returns>
		public LandParcel Draw(Point3d2 point, ObjDat obj, double zoom,bool isKey=true,List<LandParcel> zjens=null,List<ObjDat> polEns=null, ObjDat curPol=null) {

			// A disabled label returns null instead of a parcel, so callers must handle null.
			if (是否禁用) {
				return null;
			}
			// With isKey false, CreateDBText may replace a resolved text with random characters.
			DBTextPar dBTextPar = ZJTextConf.CreateDBText(分子, obj.Lab, zoom, isKey);
			DBTextPar dBTextPar2 = ZJTextConf.CreateDBText(分母, obj.Lab,zoom, isKey);
			DBTextPar dBTextPar3 = ZJTextConf.CreateDBText(面积, obj.Lab,zoom, isKey);
			FenShuLine line = lineConfig.CreateLine(分数线);

			// The texts are built in a fixed order: numerator, denominator, then area.
			return AnnotationOp.Draw3_(obj, point, dBTextPar, dBTextPar2, dBTextPar3, line, 任意字段值为空不绘制,true);
		}

		/// <summary>
		/// 检查语义合法性
		/// </summary>
		/// <returns></returns>
		public bool IsValid() {
			// A disabled label passes validation whatever its parts contain.
			if (是否禁用) {
				return true;
			}
			// All four parts must pass; a failing numerator returns false without checking the
			// others.
			if (分子.IsValid()) {
				if (!分母.IsValid()) {
					return false;
				}
				if (!面积.IsValid()) {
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
		/// 设置为向下兼容
		/// </summary>
		public void Refresh() {
			// The parts of a disabled label are left untouched.
			if (是否禁用) {
				return;
			}
			分子.EnsureFontAndLayer();
			分母.EnsureFontAndLayer();
			面积.EnsureFontAndLayer();
			分数线.EnsureLayerExists();
		}
	}
}
