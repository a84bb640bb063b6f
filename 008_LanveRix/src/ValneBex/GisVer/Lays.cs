using System;
using System.Collections.Generic;
using System.Linq;

namespace ValneBex.GisVer
{
	/// <summary>
	/// 层数据管理类
	/// </summary>
	public class Lays : GV
	{
		/// <summary>
		/// 层编号
		/// </summary>
		public List<Lay> lays;

		/// <summary>
		/// 构造：读取数据源的全部图层
		/// </summary>
		public Lays(GisVerOp gv)
		{
			this.gv = gv;
			lays = new List<Lay>();
			UpLayers();
		}

		public Lay[] layArray
		{
			get { return lays.ToArray(); }
		}

		/// <summary>
		/// 刷新，重新读取数据层。
		/// </summary>
		public void UpLayers()
		{
			// The list is rebuilt in data-source order, so a list position equals the layer index
			// used by the data source.
			lays.Clear();
			for (int i = 0; i < gv.ds.GetLayerCount(); i++)
			{
				lays.Add(new Lay(gv,(i)));
			}
		}

		/// <summary>
		/// 弹出选择层页面
		/// </summary>
		/// <returns></returns>
		public string ShowSelectLayerDialog()
		{
			return (SelectLayerForm.ShowSelectLay(gv));
		}

		/// <summary>
		/// 根据名称截取数据层
		/// </summary>
		/// <param name="name"></param>
		/// <returns></returns>
		public Lay GetLay(string name)
		{
			foreach (Lay l in lays)
			{
				if (l.name == name) return l;
			}
			return null;
		}

		/// <summary>
		/// 根据数据层结构获得序号
		/// </summary>
		/// <param name="lay"></param>
		/// <returns></returns>
		public int GetLayIndex(Lay lay)
		{
			for (int i = 0; i < lays.Count; i++)
			{
				if (lays[i].name == lay.name) return i;
			}
			return -1;
		}

		/// <summary>
		/// 根据数据层名称，获得序号
		/// </summary>
		/// <param name="name"></param>
		/// <returns></returns>
		public int GetLayIndex(string name)
		{
			for (int i = 0; i < lays.Count; i++)
			{
				if (lays[i].name == name) return i;
			}
			return -1;
		}

		/// <summary>
		/// 创建数据层
		/// </summary>
		/// <param name="layName"></param>
		/// <param name="gisType"></param>
		/// <param name="wtk"></param>
		/// <returns></returns>
		public Lay CreateLayer(string layName, GisType gisType, string wtk = "")
		{
			OSGeo.OSR.SpatialReference re = new OSGeo.OSR.SpatialReference(wtk);
			gv.wtk = wtk;

			// gv.wtk is already overwritten above, even when creation fails.
			OSGeo.OGR.Layer la = gv.ds.CreateLayer(layName, re, (OSGeo.OGR.wkbGeometryType)gisType, null);
			if (la == null)
			{
				GisVerOp.error = string.Format(@"创建数据层{0}失败！",layName);
				return null;
			}

			UpLayers();
			// With duplicate names, this returns the first match.
			return GetLay(layName);
		}

		/// <summary>
		/// 删除层
		/// </summary>
		/// <param name="layName"></param>
		/// <returns></returns>
		public bool DeleteLayer(string layName)
		{
			if (GetLay(layName) == null) return false;
			// The list position can serve as the data-source index only because UpLayers keeps
			// both in the same order.
			gv.ds.DeleteLayer(GetLayIndex(layName));
			// Indexes shift after a delete, so the list is reloaded.
			UpLayers();
			return true;
		}

		/// <summary>
		/// 删除层
		/// </summary>
		/// <param name="l"></param>
		/// <returns></returns>
		public bool DeleteLayer(Lay l)
		{
			return DeleteLayer(l.name);
		}

		/// <summary>
		/// 关闭gdal
		/// </summary>
		public void Close()
		{
			if (lays != null)
			{
				foreach (var a in lays)
				{
					// Every wrapped layer is disposed before the list is dropped.
					a.lay.Dispose();
				}
				lays = null;
			}
		}

		/// <summary>
		/// 将内容编程字符
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			string text = "";
			for (int i = 0; i < lays.Count; i++)
			{
				text += String.Format("{0};", lays[i].ToString());
			}
			if (text != "")
			{
				// This removes the trailing ';' so that items are separated, not terminated.
				text = text.Substring(0, text.Length - 1);
			}
			return text;
		}
	}
}
