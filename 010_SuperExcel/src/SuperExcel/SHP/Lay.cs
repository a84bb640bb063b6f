/*
 * Wraps one OGR Layer and adds a name, geometry type, feature counts and a text summary.
 * CreateData builds the field, feature and coordinate helpers, and each of them holds this Lay.
 * Feature counts come from Cout, which is cached in Cout_. The three classifying counts fetch
 * features by id from 0 to Cout-1, so together they add up to Cout.
 */
using System.Collections.Generic;
using SuperExcel.GisVer;
using OSGeo.OGR;
using OSGeo.OSR;
using SuperExcel.GisBase;
using CoreSYS;

namespace SuperExcel.SHP {

public class Lay : GV {
	public Layer lay;                       //图层
	public int Cout_;                        //要素个数
	public ZDOp zdOp;                       //字段操作
	public VerOp verOp;                     //要素操作
	public Coor coor;                       //坐标系操作

	/// <summary>
	/// 图层名称
	/// </summary>
	public string name { get { return lay.GetName(); } }

	/// <summary>
	/// 获得要素个数
	/// </summary>
	public int Cout {
		get {
			if (Cout_ == -1) {
				// Passing 1 forces OGR to count the features even when that is slow. The result is
				// kept until Cout_ is set back to -1.
				Cout_ = lay.GetFeatureCount(1);
			}
			return Cout_;
		}
	}

	/// <summary>
	/// 获得含有几何信息的要素个数
	/// </summary>
	public int CoutGeNum {
		get {
			int i2 = 0;
			for (int i = 0; i < Cout; i++) {
				// The using block disposes each fetched feature after its test, and it also allows
				// a null feature.
				Feature f = (Feature)lay.GetFeature(i);
				using (f) {
					if (f!=null && f.GetGeometryRef() != null)
						i2++;
				}
			}
			return (i2);
		}
	}

	/// <summary>
	/// 获得含有纯ZD属性值的要素个数
	/// </summary>
	public int CoutZDNum {
		get {
			int i2 = 0,i;
			for (i=0;i<Cout;i++) {
				Feature f = (Feature)lay.GetFeature(i);
				using(f) { 
					// Features that exist but have no geometry are counted here.
					if(f!=null && f.GetGeometryRef()==null) {
						i2++;
					}
				}
			}
			return (i2);
		}
	}

	/// <summary>
	/// 获得含有几何信息为NULL的要素个数
	/// </summary>
	public int CoutVoidNum {
		get {
			int i2 = 0, i;
			for (i = 0; i < Cout; i++) {
				Feature f = (Feature)lay.GetFeature(i);
				using(f) { 
					// Counts ids that fetch no feature. For example, if Cout is 5 and id 2 is
					// missing, the result is 1.
					if (f == null) {
						i2++;
					}
				}
			}
			return (i2);
		}
	}

	public GisType Type { get { return lay.GetGeomType(); } }
	public int index { get { return gv.ls.GetLayIndex(this); } }

	/// <summary>
	/// 获得包围盒,因为包围盒不支持3D,所以此函数暂时不可用
	/// </summary>
	/// <returns></returns>
	public List<V3d> GetBox() {
		// Always returns an empty list.
		return (new List<V3d>());
	}

	/// <summary>
	/// 建立对象数据实例
	/// </summary>
	private void CreateData() {
		// zdOp has to exist before VerOp, which takes it as an argument. Coor reads the lay field,
		// so lay must be set before this runs.
		zdOp = new ZDOp(this);
		verOp = new VerOp(this, zdOp);
		coor = new Coor(this);
	}
	public string TextMsg {
		get {
			// Needs coor and zdOp from CreateData, and reading Cout may run the feature count.
			return string.Format("图层名称:{0}\r\n图层类型:{1}\r\n要素个数:{2}\r\n空间参考系:{3}\r\n坐标系WKT:{4}\r\n数据文件:{5}\r\n字段信息:{6}",
				new object[] {name,Type,Cout,coor.CoorName,coor.CoorWKT,gv.filePath,zdOp.ToString()});
		}
	}

	/// <summary>
	/// 保存
	/// </summary>
	/// <returns></returns>
	public bool Save() {
		// SyncToDisk returns 0 on success.
		if (lay.SyncToDisk() == 0)
			return (true);
		return (false);
	}

	public override string ToString() {
		return (name.ToString());
	}
}
}
