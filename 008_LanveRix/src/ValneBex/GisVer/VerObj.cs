/*
 * Wraps one OGR feature of a Lay together with its vertex data (VerGe) and a ZDop built either
 * from the feature or from string values. Objects made from an existing feature get Ge filled
 * later by ReadVer or ReadAll. Objects made from vertex lists and values get Ge and zd at once.
 * SetGeometry goes the other way: it builds an OGR geometry from Ge according to lay.Type, sets it
 * on fe and writes fe back through lay.lay.SetFeature, so fe and Ge must both be assigned before
 * it is called.
 */
namespace ValneBex.GisVer
{
    using ValneBex.GisBase;
    using LanveRix.Shape;
    using System;
    using System.Collections.Generic;

    public class VerObj : IDisposable
    {
        public object tag;
        public Lay lay;
        /// <summary>
        /// The OGR feature this object reads from and writes to; Dispose disposes it.
        /// </summary>
        public OSGeo.OGR.Feature fe;
        /// <summary>
        /// Vertex data whose vs supplies the Point, Line, body, sheel and neihuan values read by
        /// SetGeometry.
        /// </summary>
        public VerGe Ge;
        public ZDop zd;

        /// <summary>
        /// Each lay.Type check is separate; a type matching none of them leaves fe's geometry as it
        /// was.
        /// </summary>
        public void SetGeometry()
        {
            OSGeo.OGR.Geometry geometryPoint = null, geometryPolygon = null;

            if (lay.Type == GisType.点 || lay.Type == GisType.点25D)
            {
                geometryPoint = ShapeOP.CreateGeometryPoint(Ge.vs.Point);
                fe.SetGeometry(geometryPoint);
            }

            if (lay.Type == GisType.点集 || lay.Type == GisType.点集25D)
            {
                OSGeo.OGR.Geometry geometryMultiPoint = ShapeOP.CreateGeometryMultiPoint(Ge.vs.Line);
                fe.SetGeometry(geometryMultiPoint);
            }

            if (lay.Type == GisType.线 || lay.Type == GisType.线25D)
            {
                OSGeo.OGR.Geometry geometryLine = ShapeOP.CreateGeometryLine(Ge.vs.Line.ToArray());
                fe.SetGeometry(geometryLine);
            }

            if (lay.Type == GisType.面 || lay.Type == GisType.面25D)
            {
                geometryPolygon = null;
                if (Ge.vs.body != null)
                {
                    geometryPolygon = ShapeOP.AddPolygon(Ge.vs.Line.ToArray(), Ge.vs.body.ShpV3d());
                }
                else
                {
                    geometryPolygon = ShapeOP.AddPolygon(Ge.vs.Line.ToArray());
                }

                // When Ge.vs.v holds two or more entries, the polygon built just above is replaced
                // by one made from sheel and neihuan, so the Line/body result only stands when v
                // has fewer than two entries.
                if (Ge.vs.v.Count >= 2)
                {
                    var v0_0 = Ge.vs.sheel;
                    var neihuan = Ge.vs.neihuan;
                    var arr = v0_0.ToArray();
                    geometryPolygon = ShapeOP.AddPolygon(arr, neihuan);
                }

                fe.SetGeometry(geometryPolygon);
            }

            // Runs for every layer type, so fe is written to the layer even when no branch above
            // set a geometry.
            lay.lay.SetFeature(fe);
        }

        public void Dispose()
        {
            // Ge.ge, when present, is taken and disposed before Ge is cleared; the
            // OGR feature, when present, is disposed last, after the wrapper drops its references.
            var ge = Ge?.ge;
            ge?.Dispose();
            Ge = null;
            zd = null;
            fe?.Dispose();
            fe = null;
        }

        public VerObj()
        {
        }

        /// <summary>
        /// Attributes are read at once through ZDop, while Ge stays null until ReadVer or ReadAll
        /// runs.
        /// </summary>
        public VerObj(OSGeo.OGR.Feature fe, Lay lay)
        {
            this.lay = lay;
            this.fe = fe;
            zd = new ZDop(fe, lay);
        }

        /// <summary>
        /// The single vertex is wrapped in a one-element array so VerGe gets the same kind of input
        /// as the list constructors.
        /// </summary>
        public VerObj(Lay lay, ValneBex.GisBase.V3d v, params string[] vals)
        {
            this.lay = lay;
            Ge = new VerGe(new ValneBex.GisBase.V3d[] { v });
            zd = new ZDop(lay, vals);
        }

        public VerObj(Lay lay, ValneBex.GisBase.V3d v, List<string> vals)
        {
            this.lay = lay;
            Ge = new VerGe(new ValneBex.GisBase.V3d[] { v });
            zd = new ZDop(lay, vals.ToArray());
        }

        public VerObj(Lay lay, List<ValneBex.GisBase.V3d> vs, List<string> vals)
        {
            this.lay = lay;
            Ge = new VerGe(vs.ToArray());
            zd = new ZDop(lay, vals.ToArray());
        }

        public VerObj(Lay lay, List<List<ValneBex.GisBase.V3d>> vs, List<string> vals)
        {
            this.lay = lay;
            Ge = new VerGe(vs);
            zd = new ZDop(lay, vals.ToArray());
        }

        public VerObj(Lay lay, List<List<ValneBex.GisBase.V3d>> vs, params string[] vals)
        {
            this.lay = lay;
            Ge = new VerGe(vs);
            zd = new ZDop(lay, vals);
        }

        public VerObj(Lay lay, List<ValneBex.GisBase.V3d> vs, params string[] vals)
        {
            this.lay = lay;
            Ge = new VerGe(vs.ToArray());
            zd = new ZDop(lay, vals);
        }

        public bool ReadVer()
        {
            return this.ReadVer(null);
        }

        /// <summary>
        /// Uses t when given, otherwise fe's own geometry; returns false and keeps the old Ge when
        /// fe is null or no geometry is found.
        /// </summary>
        public bool ReadVer(OSGeo.OGR.Geometry t)
        {
            if (fe == null)
            {
                return false;
            }

            if (t == null)
            {
                t = fe.GetGeometryRef();
            }

            if (t == null)
            {
                return false;
            }

            Ge = new VerGe(t);
            return true;
        }

        public bool ReadAll()
        {
            return this.ReadAll(null);
        }

        /// <summary>
        /// Even when reading vertices fails, ReadZD still runs so zd can be filled from fe; true
        /// comes back only when both steps succeed.
        /// </summary>
        public bool ReadAll(OSGeo.OGR.Geometry t)
        {
            if (fe == null)
            {
                return false;
            }

            if (!ReadVer(t))
            {
                ReadZD();
                return false;
            }

            if (ReadZD())
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// An existing zd is kept; a new one is built from fe and lay only when zd is null, so
        /// false comes back only when zd and fe are both null.
        /// </summary>
        public bool ReadZD()
        {
            if (zd == null)
            {
                if (fe == null)
                {
                    return false;
                }
                zd = new ZDop(fe, lay);
            }
            return true;
        }

        public override string ToString()
        {
            string.Format(Ge.ToString(), new object[0]);
            return base.ToString();
        }
    }
}
