/*
 * Reads and replaces the spatial reference of one OGR layer through WKT text, given directly or
 * read from a text file. The constructor takes the Layer held by a parent Lay, so that Lay must
 * already hold its layer. Every read and write goes through whatever object GetSpatialRef returns;
 * when it returns null, reads give an empty string and writes change nothing.
 */
using System.IO;
using CoreSYS;
using SuperExcel.GisBase;
using OSGeo.OSR;
using OSGeo.OGR;
using CoreSYS.MapTool;

namespace SuperExcel.SHP {
	/// <summary>
	/// 空间参考系操作
	/// </summary>
	public class Coor {
		public Layer lay;      //图层指针
		public Lay par;				//父指针		
		public object coorObj;  //对象指针

		/// <summary>
		/// 获得参考坐标系WTK
		/// </summary>
		public string CoorWKT {
			get {
				SpatialReference sr;
				string xstr;
				sr = lay.GetSpatialRef();
				if (sr != null) {
					// ExportToWkt fills xstr through its out parameter.
					sr.ExportToWkt(out xstr);
					return (xstr);
				}
				return ("");
			}
			set {
				object xx = lay.GetSpatialRef();
				string yy = value;
				// Any error code from ImportFromWkt is dropped here, unlike SetCoor, which reports
				// it.
				if (xx != null) {
					((SpatialReference)xx).ImportFromWkt(ref yy);
				}
			}
		}

		/// <summary>
		/// 设置参考坐标系
		/// </summary>
		/// <param name="WKT">WKT</param>
		/// <returns></returns>
		public bool SetCoor(string WKT) {
			SpatialReference sr;
			sr = lay.GetSpatialRef();
			if (sr != null) {
				// An OGR error code of 0 means success, so any other code falls through to false.
				if (0 == sr.ImportFromWkt(ref WKT)) {
					return (true);
				}
			}
			return (false);
		}

		/// <summary>
		/// 从WKT文件设置坐标系
		/// </summary>
		/// <param name="file"></param>
		/// <returns></returns>
		public bool SetCoorForFile(string file) {
			TextFileOp tf;
			// A missing file returns false before any attempt to open it.
			if (!File.Exists(file)) {
				return false;
			}
			tf = new TextFileOp(file, false);
			string wtk = tf.ReadForText();
			// The file is closed before the import, so a failed import leaves no file open.
			tf.Close();
			return SetCoor(wtk);
		}

		/// <summary>
		/// 坐标系名称
		/// </summary>
		public string CoorName {
			get {
				return ("");
			}
		}

		/// <summary>
		/// 构造函数
		/// </summary>
		/// <param name="lay"></param>
		public Coor(Lay lay) {
			this.lay = lay.lay;
			par = lay;
		}
	}
}
