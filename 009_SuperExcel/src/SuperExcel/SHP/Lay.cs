/*
 * Wraps one OGR layer and reports its name, geometry type and feature count, plus three tallies
 * made by reading every feature by index. The feature count is cached in Cout_, and the tally
 * loops use it as their bound. TextMsg joins the name, type, count, coordinate details, file path
 * and zdOp text into one formatted message. Save flushes pending changes to disk.
 */
using System;
using System.Collections.Generic;

using OSGeo.OGR;
using ValneBex.GisBase;
using ValneBex.GisVer;

namespace SuperExcel.SHP
{
	public partial class Lay : GV
	{
		public string name
		{
			get
			{
				return lay.GetName();
			}
		}
		public Layer lay;
		public int Cout_;
		public int Cout
		{
			get
			{
				// A value of -1 means the count has not been asked for yet; the force argument of
				// 1 makes OGR compute it even when that is costly.
				if (Cout_ == -1)
				{
					Cout_ = lay.GetFeatureCount(1);
				}
				return Cout_;
			}
		}

		public int CoutGeNum
		{
			get
			{
				int num = 0;
				// Each index lands in exactly one of three tallies (with geometry here, no
				// geometry in CoutZDNum, no feature in CoutVoidNum). So with Cout 5, one missing
				// index and one bare feature, the results are 3, 1 and 1.
				for (int i = 0; i < Cout; i++)
				{
					// Disposing each feature frees its native memory before the next read.
					using (Feature feature = lay.GetFeature(i))
					{
						if (feature != null)
						{
							Geometry geometry = feature.GetGeometryRef();
							if (geometry != null)
							{
								num++;
							}
						}
					}
				}

				return num;
			}
		}

		public int CoutZDNum
		{
			get
			{
				int num = 0;
				for (int i = 0; i < Cout; i++)
				{
					using (Feature feature = lay.GetFeature(i))
					{
						if (feature != null)
						{
							Geometry geometry = feature.GetGeometryRef();
							if (geometry == null)
							{
								num++;
							}
						}
					}
				}

				return num;
			}
		}

		public int CoutVoidNum
		{
			get
			{
				int num = 0;
				for (int i = 0; i < Cout; i++)
				{
					using (Feature feature = lay.GetFeature(i))
					{
						if (feature == null)
						{
							num++;
						}
					}
				}

				return num;
			}
		}

		public GisType Type
		{
			get
			{
				// The cast assumes GisType values equal OGR geometry type codes.
				return (GisType)lay.GetGeomType();
			}
		}

		public int index
		{
			get
			{
				return gv.ls.GetLayIndex(this);
			}
		}

		/// <summary>
		///<para>box</para>
		/// </summary>
		public List<V3d> GetBox()
		{
			List<V3d> l = new List<V3d>();
			return l;
		}

		/// <summary>
		///<para>initG</para>
		/// </summary>
		private void init()
		{
			zdOp = new ZDOp(this);
			verOp = new VerOp(this, zdOp);
			coor = new Coor(this);
		}

		public ZDOp zdOp;
		public VerOp verOp;
		public Coor coor;

		public string TextMsg
		{
			get
			{
				return string.Format(V.Instance.m2(5970), new object[] { name, Type, Cout, coor.CoorName, coor.CoorWKT, gv.filePath, zdOp.ToString() });
			}
		}

		/// <summary>
		///<para>Save</para>
		/// </summary>
		public bool Save()
		{
			// SyncToDisk returns an OGR error code, and 0 means success.
			if (lay.SyncToDisk() == 0)
				return true;
			return false;
		}

		public override string ToString()
		{
			return name.ToString();
		}
	}
}
