/*
 * Holds one map object, made of its layer, an optional OGR feature, its vertex geometry (Ge) and
 * its attribute set (zd). The constructors build Ge from coordinates and zd from value strings
 * matched by position to the layer's field headers, and they leave fe unset. Once fe is attached,
 * ReadAll fills Ge through ReadVer and then zd through ReadZD. Dispose frees the native geometry
 * and the feature.
 */
using OSGeo.OGR;
using SuperExcel.CAD;
using SuperExcel.GisBase;
using SuperExcel.SHP;
using System;
using System.Collections.Generic;
using System.Linq;
using SuperExcel.GDAL;

namespace SuperExcel.GisVer
{
    /// <summary>
    /// 图元对象
    /// </summary>
    public class VerObj : IDisposable
    {
        /// GIS图层
        public Lay lay;
        /// <summary>
        /// GIS要素
        /// </summary>
        public Feature fe;
        /// <summary>
        /// 几何顶点
        /// </summary>
        public VerGe Ge;
        /// <summary>
        /// 要素属性
        /// </summary>
        public ZDop zd;
        public void Dispose()
        {
            // Releases the native geometry before dropping the wrapper; parts that were never
            // set, such as fe for objects built by the constructors here, are skipped.
            Ge?.ge?.Dispose();
            Ge = null;
            zd = null;
            fe?.Dispose();
            fe = null;
        }

        /// 创建几何图元
        public VerObj(Lay lay, V3d v, params string[] vals)
        {
            this.lay = lay;
            // A single point is wrapped in a one-element array, so it goes through the same VerGe
            // constructor as a vertex list.
            Ge = new VerGe(new V3d[] { v });
            // Values are paired with the layer's field headers by index, so their order must
            // follow the layer's field order.
            zd = new ZDop(lay, vals);
        }
        /// 创建几何图元
        public VerObj(Lay lay, V3d v, List<string> vals)
        {
            this.lay = lay;
            Ge = new VerGe(new V3d[] { v });
            zd = new ZDop(lay, vals.ToArray());
        }
        /// 创建几何图元
        public VerObj(Lay lay, List<V3d> vs, List<string> vals)
        {
            this.lay = lay;
            Ge = new VerGe(vs.ToArray());
            zd = new ZDop(lay, vals.ToArray());
        }
        /// 创建几何图元
        public VerObj(Lay lay, List<List<V3d>> vs, List<string> vals)
        {
            this.lay = lay;
            Ge = new VerGe(vs);
            zd = new ZDop(lay, vals.ToArray());
        }
        /// 创建几何图元
        public VerObj(Lay lay, List<List<V3d>> vs, params string[] vals)
        {
            this.lay = lay;
            Ge = new VerGe(vs);
            zd = new ZDop(lay, vals);
        }
        /// 创建几何图元
        public VerObj(Lay lay, List<V3d> vs, params string[] vals)
        {
            this.lay = lay;
            Ge = new VerGe(vs.ToArray());
            zd = new ZDop(lay, vals);
        }


        /// 读取要素
        public bool ReadVer()
        {
            // Passing null makes ReadVer take the geometry from fe itself.
            return ReadVer(null);
        }
        /// 读取要素
        public bool ReadVer(Geometry t)
        {
            if (fe == null)
            {
                return false;
            }
            if (t == null)
            {
                // A geometry passed in by the caller takes priority, and the feature's own
                // geometry is only the fallback.
                t = fe.GetGeometryRef();
            }
            if (t == null)
            {
                return false;
            }
            // Ge is replaced whenever a geometry is found, so any vertices built earlier by a
            // constructor are dropped.
            Ge = new VerGe(t);
            return true;
        }

        /// 读取要素
        public bool ReadAll()
        {
            return ReadAll(null);
        }
        /// 读取要素
        public bool ReadAll(Geometry t)
        {
            if (fe == null)
            {
                return false;
            }
            // The attributes are still read when the geometry fails. For example, a feature with
            // no geometry still gets zd filled, but ReadAll returns false.
            if (!ReadVer(t))
            {
                ReadZD();
                return false;
            }
            if (!ReadZD())
            {
                return false;
            }
            return true;
        }
        /// 读取属性
        public bool ReadZD()
        {
            // A zd that already exists, such as one set by a constructor, is kept as it is. Only a
            // null zd is rebuilt from fe, so ReadZD returns true without reading the feature in
            // that case.
            if (zd == null)
            {
                if (fe != null)
                {
                    zd = new ZDop(fe, lay);
                    return true;
                }
                return false;
            }
            return true;
        }


        /// 几何文本
        public override string ToString()
        {
            string.Format(Ge.ToString());
            return base.ToString();
        }
    }
}
