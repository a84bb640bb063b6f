/*
 * Keeps a list of Lay wrappers that mirrors the layers of a data source, in the same order, and
 * looks them up by name or position. UpLayers rebuilds the whole list. CreateLayer and DeleteLayer
 * call it after they change the data source, so that list positions keep matching data source
 * indices. Close disposes each native layer and then drops the list.
 */
using System.Collections.Generic;
using System.Linq;

using OSGeo.OGR;
using OSGeo.OSR;
using ValneBex.GisBase;

namespace SuperExcel.SHP
{
	public class Lays : GV
	{
		public List<Lay> lays;
		public Lay[] layArray
		{
			get
			{
				return lays.ToArray();
			}
		}

		public void UpLayers()
		{
			lays.Clear();
			for (int i = 0; i < gv.ds.GetLayerCount(); i++)
			{
				lays.Add(new Lay(gv, i));
			}
		}

		/// <summary>
		/// 获取shp图层
		/// </summary>
		public Lay GetLay(string name)
		{
			foreach (Lay lay in lays)
				if (lay.name == name)
					return lay;
			return null;
		}

		/// <summary>
		///<para>获取shp图层索引</para>
		/// </summary>
		public int GetLayIndex(Lay lay)
		{
			// The match is by name rather than by reference, so a Lay kept from an earlier rebuild
			// still finds its position; the result is -1 when no layer matches.
			for (int i = 0; i < lays.Count; i++)
				if (lays[i].name == lay.name)
					return i;
			return -1;
		}

		/// <summary>
		///<para>获取shp图层索引</para>
		/// </summary>
		public int GetLayIndex(string name)
		{
			for (int i = 0; i < lays.Count; i++)
				if (lays[i].name == name)
					return i;
			return -1;
		}

		/// <summary>
		/// 创建层
		/// </summary>
		public Lay CreateLayer(string layName, GisType gisType, string wtk = "")
		{
			SpatialReference sou = new SpatialReference(wtk);
			Layer lay = gv.ds.CreateLayer(layName, sou, (wkbGeometryType)gisType, null);
			if (lay == null)
			{
				// On failure the message goes into the shared GisVerOp.error and the caller gets
				// null.
				GisVerOp.error = string.Format(V.Instance.m2(5904), layName);
				return null;
			}
			UpLayers();
			return GetLay(layName);
		}

		public bool DeleteLayer(string layName)
		{
			Lay lay = GetLay(layName);
			if (lay == null)
				return false;
			// A list position can be used as a data source index because UpLayers adds layers in
			// data source order.
			gv.ds.DeleteLayer(GetLayIndex(layName));
			UpLayers();
			return true;
		}

		public bool DeleteLayer(Lay l)
		{
			return DeleteLayer(l.name);
		}

		public void Close()
		{
			if (lays == null)
				return;
			foreach (Lay lay in lays)
				lay.lay.Dispose();
			lays = null;
		}

		public override string ToString()
		{
			string a = "";
			for (int i = 0; i < lays.Count; i++)
				a += string.Format(V.Instance.m2(5954), lays[i].ToString());
			// This drops the last character of the built text; with no layers the result stays
			// empty.
			if (a != "")
				a = a.Substring(0, a.Length - 1);
			return a;
		}

	}
}
