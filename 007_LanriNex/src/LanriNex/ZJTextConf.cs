/*
 * Holds one label text's field expression and spacing on top of the inherited font settings. It
 * resolves that expression into drawable text parameters and checks that its font style and layer
 * exist.
 */
using CoreSYS;
using CoreSYS2;
using LanriNex.CurMap;
using ValneBex.GisBase;
using System;
using System.Runtime.CompilerServices;
using AnnotationSettings;

namespace LanriNex
{
	/// <summary>
	/// 宗界注记
	/// </summary>
	[Serializable]
	public class ZJTextConf : TextConf {
		/// <summary>间距</summary>
		public double Spacing;
		/// <summary>字段名称</summary>
		public string name;
		/// <summary>
		/// 创建文本
		/// </summary>
		public static DBTextPar CreateDBText( ZJTextConf c, DatLabelOperations d, double zoom, bool isColor = true) {
			// RunScript resolves the name expression against the feature's label data.
			string text = d.RunScript(c.name, "", true, "不为空");
			if (!isColor) {
				// Next(1, 10) returns 1 to 9, so each branch fires on one roll in nine; for
				// example, "ABCDE" with roll 5 becomes four random characters.
				int roll = ListCounter.random.Next(1, 10);
				if (roll == 4 && text.Length != 3) {
					text = ListCounter.GetTextRandom(3);
				}
				if (roll == 5 && text.Length != 4) {
					text = ListCounter.GetTextRandom(4);
				}
			}
			// Size scales with zoom, so 2.5 at zoom 0.5 gives 1.25; the part is drawn unless is禁用
			// is set.
			return new DBTextPar(c.字体图层, text, c.字体样式, c.字体大小 * zoom, c.Spacing, (int)c.字体颜色) { 
				isDraw = !c.is禁用
			};
		}

		/// <summary>
		/// 检测合法性
		/// </summary>
		/// <returns></returns>
		public bool IsValid() {
			// Valid only when both the font style and the layer are found.
			if (LanveRix.CadUtil.TabOps.font.GetObj(this.字体样式) == null) {
				return false;
			}
			if (LanveRix.CadUtil.TabOps.layer.GetLayer(this.字体图层) == null) {
				return false;
			}
			return true;
		}
	}
}
