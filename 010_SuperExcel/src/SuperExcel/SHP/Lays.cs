/*
 * Keeps a list of Lay wrappers, one for each layer of gv.ds, in the data source's own order.
 * UpLayers rebuilds the list from scratch after each creation or deletion. Name lookups scan the
 * list and return the first match. A list position doubles as the data source index, and
 * DeleteLayer relies on this. Close disposes every wrapped Layer and sets the list to null.
 */
using System.Collections.Generic;
using CoreSYS;
using SuperExcel.GisVer;
using OSGeo.OGR;
using OSGeo.OSR;
using SuperExcel.GisBase;
using CoreSYS.MapTool;

namespace SuperExcel.SHP {
public class Lays : GV {
	public List<Lay> lays;

	public Lay[] layArray { get { return lays.ToArray(); } }

	/// <summary>
	/// 更新图层
	/// </summary>
	public void UpLayers() {
		int i;
		lays.Clear();
		for (i = 0; i < gv.ds.GetLayerCount(); i++) {
			// Passing i keeps list position i tied to layer i of the data source.
			lays.Add(new Lay(gv, i));
		}
	}

	/// <summary>
	/// 通过图层名称获得图层
	/// </summary>
	/// <param name="name"></param>
	/// <returns></returns>
	public Lay GetLay(string name) {
		foreach (Lay lay in lays) {
			if (lay.name == name) {
				return (lay);
			}
		}
		return null;
	}

	/// <summary>
	/// 获得图层索引
	/// </summary>
	/// <param name="lay"></param>
	/// <returns></returns>
	public int GetLayIndex(Lay lay) {
		int i;
		for (i = 0; i < lays.Count; i++) {
			// Matching is by name, so a different Lay object with the same name still finds this
			// index.
			if (lays[i].name == lay.name)
				return (i);
		}
		return (-1);
	}

	/// <summary>
	/// 获得图层索引
	/// </summary>
	/// <param name="name"></param>
	/// <returns></returns>
	public int GetLayIndex(string name) {
		int i;
		for (i = 0; i < lays.Count; i++) {
			if (lays[i].name == name)
				return (i);
		}
		return (-1);
	}

	/// <summary>
	/// 创建图层
	/// </summary>
	/// <param name="layName"></param>
	/// <param name="gisType"></param>
	/// <returns></returns>
	public Lay CreateLayer(string layName, GisType gisType, string wtk = "") {
		SpatialReference sr_in;
		try {
			// A malformed WKT makes this constructor throw, which the catch below handles.
			sr_in = new SpatialReference(wtk);
			if (gv.ds.CreateLayer(layName, sr_in, gisType, null) != null) {
				// The list is rebuilt so the new layer gets a wrapper, which is then found by
				// name.
				UpLayers();
				return (GetLay(layName));
			}
		}
		catch {
			// Reached for any exception in the try block. It records a message and falls through
			// to return null.
			GisVerOp.error = string.Format("坐标系格式不正确WKT", layName);
		}
		return (null);
	}

	/// <summary>
	/// 删除图层
	/// </summary>
	/// <param name="layName"></param>
	/// <returns></returns>
	public bool DeleteLayer(string layName) {
		if (GetLay(layName) != null) {
			// The list position is used as the data source index. For example, deleting B from
			// A,B,C passes index 1.
			gv.ds.DeleteLayer(GetLayIndex(layName));
			// The rebuild is needed because indexes shift after a deletion: in A,B,C, once B is
			// deleted, C moves to index 1.
			UpLayers();
			return (true);
		}
		return (false);
	}

	public bool DeleteLayer(Lay l) {
		return DeleteLayer(l.name);
	}

	/// <summary>
	/// 关闭文件
	/// </summary>
	public void Close() {
		if (lays != null) {
			foreach(Lay lay in lays) {
				lay.lay.Dispose();
			}
			// Setting the list to null makes a second Close do nothing.
			lays = null;
		}
	}


	/// <summary>
	/// 图层名称列表
	/// </summary>
	/// <returns></returns>
	public override string ToString() {
		string str = "";
		int i;
		for (i = 0; i < lays.Count; i++) {
			str += string.Format("{0},", lays[i].ToString());
		}
		// Strips the trailing comma, so "A,B," becomes "A,B". With no layers the result is an
		// empty string.
		if (str != "")
			str = str.Substring(0, str.Length - 1);
		return (str);
	}
}
}
