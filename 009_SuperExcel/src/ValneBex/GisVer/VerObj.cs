/*
 * Wraps one vertex geometry (VerGe) together with an optional set of attribute values (ZDop), tied
 * to a layer and optionally to an OGR feature. The constructors build it in memory from points and
 * string values. ReadVer, ReadZD and ReadAll fill it from fe instead. Dispose frees the native
 * geometry and feature it holds.
 */
using System;
using System.Collections.Generic;
using System.Linq;

#pragma warning disable 1591

namespace ValneBex.GisVer
{
    public class VerObj : IDisposable
    {
        public SuperExcel.SHP.Lay lay;
        /// <summary>
        /// While this is null, ReadVer, ReadAll and ReadZD all return false without changing
        /// anything.
        /// </summary>
        public OSGeo.OGR.Feature fe;
        public VerGe Ge;
        /// <summary>
        /// 可以为空，此时他做的就只是一个纯粹的VerGe
        /// </summary>
        public ZDop zd;

        /// <summary>
        /// Disposes the native geometry inside Ge and the feature, then nulls them, so a second
        /// call does nothing; lay is left set and is not disposed.
        /// </summary>
        public void Dispose()
        {
            if (Ge != null)
            {
                Ge.ge?.Dispose();
                Ge = null;
            }
            if (fe != null)
            {
                fe.Dispose();
                fe = null;
            }
            zd = null;
        }

        public VerObj(SuperExcel.SHP.Lay lay, ValneBex.GisBase.V3d v, params string[] vals)
        {
            if (lay != null)
            {
                this.lay = lay;
            }
            // A single point is wrapped in a one-element array, so the same VerGe array
            // constructor serves points and vertex lists.
            Ge = new VerGe(new ValneBex.GisBase.V3d[] { v });
            zd = new ZDop(lay, vals);
        }
        public VerObj(
            SuperExcel.SHP.Lay lay, ValneBex.GisBase.V3d v, List<string> vals)
        {
            this.lay = lay;
            Ge = new VerGe(new ValneBex.GisBase.V3d[] { v });
            zd = new ZDop(lay, vals.ToArray());
        }
        public VerObj(
            SuperExcel.SHP.Lay lay, List<GisBase.V3d> vs, List<string> vals)
        {
            this.lay = lay;
            Ge = new VerGe(vs.ToArray());
            zd = new ZDop(lay, vals.ToArray());
        }
        public VerObj(
    SuperExcel.SHP.Lay lay, List<List<GisBase.V3d>> vs, List<string> vals)
        {
            this.lay = lay;
            // Each inner list goes to VerGe as its own vertex list, not flattened into one.
            Ge = new VerGe(vs);
            zd = new ZDop(lay, vals.ToArray());
        }

        public VerObj(SuperExcel.SHP.Lay lay, List<List<GisBase.V3d>> vs, params string[] vals)
        {
            this.lay = lay;
            Ge = new VerGe(vs);
            zd = new ZDop(lay, vals);
        }

        public VerObj(SuperExcel.SHP.Lay lay, List<GisBase.V3d> vs, params string[] vals)
        {
            this.lay = lay;
            Ge = new VerGe(vs.ToArray());
            zd = new ZDop(lay, vals);
        }

        public bool ReadVer()
        {
            return ReadVer(null);
        }
        /// <summary>
        /// An explicit geometry takes precedence over the feature's own. If there is no feature or
        /// no geometry from either source, it returns false and Ge keeps its previous value.
        /// </summary>
        public bool ReadVer(OSGeo.OGR.Geometry t)
        {
            if (fe == null) return false;
            if (t == null)
            {
                t = fe.GetGeometryRef();
            }
            if (t != null)
            {
                Ge = new VerGe(t);
                return true;
            }
            return false;
        }

        public bool ReadAll()
        {
            return ReadAll(null);
        }
        public bool ReadAll(OSGeo.OGR.Geometry t)
        {
            if (fe == null) return false;
            // Attributes are still read when the geometry fails, so zd can be filled even though
            // the call returns false.
            if (!ReadVer(t))
            {
                ReadZD();
                return false;
            }
            if (!ReadZD()) return false;
            return true;
        }

        public bool ReadZD()
        {
            // An existing zd, such as one set by a constructor, is kept, and the feature's values
            // are not reread over it.
            if (zd != null) return true;
            if (fe == null)
            {
                return false;
            }
            zd = new ZDop(fe, lay);
            return true;
        }

        public override string ToString()
        {
            // The text comes from the geometry alone; attribute values are not included.
            string data = string.Format(Ge.ToString());

            return data;
        }

    }
}
