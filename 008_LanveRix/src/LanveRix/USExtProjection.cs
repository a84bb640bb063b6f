/*
 * Converts between longitude/latitude in degrees and Gauss-Krüger plane coordinates in metres. The
 * ellipsoid's semi-axes live in the USExtProjection base class and are chosen with set_ellipsoid
 * or set_semi. Each forward or inverse call reruns init_ellipsoid first, so a change of axes takes
 * effect on the next call with no other step. The forward call derives the zone and central
 * meridian from the longitude and writes the zone into the easting as zone × 1,000,000 + 500,000.
 * The inverse reads the zone back from the millions of the easting. The central meridian and false
 * easting are instance fields that every call overwrites.
 */
using System;

namespace LanveRix
{
    public class GaussProjection : USExtProjection
    {
        private int zone_wide;

        private double m_scale;

        /// <summary>
        /// Central meridian in radians, recomputed from the zone on every forward or inverse call.
        /// </summary>
        private double W_L0;

        private double m_lat_origin;

        /// <summary>
        /// M11, M12, M13 and M24 are series coefficients for the meridian arc length, a·(M11·φ −
        /// M12·sin2φ + M13·sin4φ − M24·sin6φ), filled by init_ellipsoid.
        /// </summary>
        private double M11;

        private double M12;

        private double M13;

        private double M24;

        private double m_e;

        private double m_es;

        private double m_esp;

        /// <summary>
        /// Meridian arc length at m_lat_origin; it is 0 while the origin stays at the equator.
        /// </summary>
        private double m_ml0;

        private double m_false_northing;

        /// <summary>
        /// Recomputed per call as zone × 1,000,000 + 500,000, for example 20,500,000 for zone 20.
        /// </summary>
        private double m_false_easting;

        /// <summary>
        /// 高斯-克吕格投影：6度带，比例因子1，纬度原点为赤道
        /// </summary>
        public GaussProjection()
        {
            zone_wide = 6;
            m_scale = 1.0;
            m_lat_origin = 0.0;
            m_false_northing = 0.0;
        }

        /// <summary>
        /// Brings an angle toward [−π, π] by taking off whole turns of 2π. For example, a = 4 gives
        /// 4/π ≈ 1.27, so the first branch applies and the result is 4 − 2π ≈ −2.283. Larger angles
        /// take off many turns at once. The loop stops after five passes even if the angle is still
        /// outside the range.
        /// </summary>
        private double rad360(double a)
        {
            long count = 0;
            double max_int = int.MaxValue;
            double max_long = 4.61168601e+18;
            while (Math.Abs(a) > Math.PI)
            {
                if ((int)Math.Abs(a / Math.PI) < 2)
                {
                    a -= ((a < 0.0) ? (-1.0) : 1.0) * Math.PI * 2.0;
                }
                else if ((int)Math.Abs(a / (Math.PI * 2.0)) < max_int)
                {
                    a -= (double)(int)(a / (Math.PI * 2.0)) * Math.PI * 2.0;
                }
                else if ((int)Math.Abs(a / (max_int * Math.PI * 2.0)) < max_int)
                {
                    a -= (double)(int)(a / (max_int * Math.PI * 2.0)) * (2.0 * Math.PI * max_int);
                }
                else if ((int)Math.Abs(a / (max_long * Math.PI * 2.0)) < max_int)
                {
                    a -= (double)(int)(a / (max_long * Math.PI * 2.0)) * (2.0 * Math.PI * max_long);
                }
                else
                {
                    a -= ((a < 0.0) ? (-1.0) : 1.0) * Math.PI * 2.0;
                }

                count++;
                if (count > 4)
                {
                    break;
                }
            }

            return a;
        }

        /// <summary>
        /// Only the value 6 selects the six-degree formulas. Any other width takes the alternative
        /// branch in both projection methods.
        /// </summary>
        public void set_zone_wide(int wide)
        {
            zone_wide = wide;
        }

        /// <summary>
        /// Derives e² from the axis ratio, then the arc-length coefficients, the arc at the
        /// latitude origin, and the second eccentricity squared e²/(1−e²) kept in m_esp.
        /// </summary>
        private void init_ellipsoid()
        {
            m_es = 1.0 - Math.Pow(m_semi_minor / m_semi_major, 2.0);
            m_e = Math.Sqrt(m_es);
            M11 = 1.0 - 0.25 * m_es * (1.0 + m_es / 16.0 * (3.0 + 1.25 * m_es));
            M12 = 0.375 * m_es * (1.0 + 0.25 * m_es * (1.0 + 0.46875 * m_es));
            M13 = 0.05859375 * m_es * m_es * (1.0 + 0.75 * m_es);
            M24 = m_es * m_es * m_es * 0.011393229166666666;
            m_ml0 = m_semi_major * (M11 * m_lat_origin - M12 * Math.Sin(2.0 * m_lat_origin) + M13 * Math.Sin(4.0 * m_lat_origin) - M24 * Math.Sin(6.0 * m_lat_origin));
            m_esp = m_es / (1.0 - m_es);
        }

        /// <summary>
        /// Longitude and latitude are in degrees. coord_x receives the easting including its zone
        /// prefix, and coord_y the northing. The method returns true on every path.
        /// </summary>
        public bool projection_caculate(double longitude, double latitude, out double coord_x, out double coord_y)
        {
            coord_x = 0.0;
            coord_y = 0.0;
            double lam = degree_to_radian(longitude);
            double phi = degree_to_radian(latitude);
            init_ellipsoid();

            int zone = 0;
            if (6 == zone_wide)
            {
                // Six-degree zones: zone = trunc(lon/6) + 1 and central meridian = zone·6 − 3. For
                // example, 117° gives zone 20 with meridian 117°.
                zone = (int)(longitude / (double)zone_wide) + 1;
                W_L0 = degree_to_radian((double)(zone * zone_wide - (zone_wide >> 1)));
            }
            else
            {
                // Other widths: zone = trunc((lon − 1.5)/w) + 1 and meridian = zone·w. With w = 3,
                // 117° gives trunc(38.5) + 1 = 39 and meridian 117°.
                zone = (int)((longitude - 1.5) / (double)zone_wide) + 1;
                W_L0 = degree_to_radian((double)(zone * zone_wide));
            }

            m_false_easting = (double)(1000000L * zone + 500000L);
            // Wrapping keeps the longitude difference near zero even when the meridian sits across
            // the ±180° seam.
            double dlam = rad360(lam - W_L0);
            double sinphi = Math.Sin(phi);
            double cosphi = Math.Cos(phi);
            double al = cosphi * dlam;
            double als = Math.Pow(al, 2.0);
            double n = m_esp * Math.Pow(cosphi, 2.0);
            double t = Math.Tan(phi);
            double ts = Math.Pow(t, 2.0);
            double con = 1.0 - m_es * Math.Pow(sinphi, 2.0);
            double nn = m_semi_major / Math.Sqrt(con);
            double ml = m_semi_major * (M11 * phi - M12 * Math.Sin(2.0 * phi) + M13 * Math.Sin(4.0 * phi) - M24 * Math.Sin(6.0 * phi));
            // Easting series in A = cosφ·Δλ, scaled by k·N, plus the false easting that carries
            // the zone.
            coord_x = m_scale * nn * al * (1.0 + als / 6.0 * (1.0 - ts + n + als / 20.0 * (5.0 - 18.0 * ts + Math.Pow(ts, 2.0) + 72.0 * n - 58.0 * m_esp))) + m_false_easting;
            // Northing is the arc length from the origin plus the series terms in A², all scaled
            // by k.
            coord_y = m_scale * (ml - m_ml0 + nn * t * (als * (0.5 + als / 24.0 * (5.0 - ts + 9.0 * n + 4.0 * Math.Pow(n, 2.0) + als / 30.0 * (61.0 - 58.0 * ts + Math.Pow(ts, 2.0) + 600.0 * n - 330.0 * m_esp))))) + m_false_northing;
            return true;
        }

        /// <summary>
        /// coord_x must carry the zone in its millions, as produced by projection_caculate with the
        /// same zone width.
        /// </summary>
        public bool projection_inverse_caculate(double coord_x, double coord_y, out double longitude, out double latitude)
        {
            longitude = 0.0;
            latitude = 0.0;
            init_ellipsoid();

            int zone = (int)(coord_x / 1000000.0);
            if (6 == zone_wide)
            {
                // zone_wide/2 equals the forward call's zone_wide >> 1 for a width of 6, so both
                // directions use the same meridian.
                W_L0 = degree_to_radian((double)(zone * zone_wide - zone_wide / 2));
            }
            else
            {
                W_L0 = degree_to_radian((double)(zone * zone_wide));
            }

            m_false_easting = (double)(1000000L * zone + 500000L);
            double x = coord_x - m_false_easting;
            double y = coord_y - m_false_northing;
            // Rectifying value for the footpoint latitude. The loop solves M(φ)/a = arg by
            // fixed-point steps until a step is no larger than 1e-10 rad.
            double arg = (m_ml0 + y / m_scale) / m_semi_major;
            double phi = arg;
            double delta;
            do
            {
                delta = (arg + M12 * Math.Sin(2.0 * phi) - M13 * Math.Sin(4.0 * phi) + M24 * Math.Sin(6.0 * phi)) / M11 - phi;
                phi += delta;
            }
            while (Math.Abs(delta) > 1e-10);

            // At or past ±π/2 the series below is skipped and the method returns early with true.
            if (!(Math.Abs(phi) < Math.PI / 2.0))
            {
                longitude = radian_to_degree(Math.PI * ((y < 0.0) ? (-1.0) : 1.0) / 2.0);
                latitude = radian_to_degree(W_L0);
                return true;
            }

            double sinphi = Math.Sin(phi);
            double cosphi = Math.Cos(phi);
            double t = Math.Tan(phi);
            double n = m_esp * Math.Pow(cosphi, 2.0);
            double ns = Math.Pow(n, 2.0);
            double ts = Math.Pow(t, 2.0);
            double tss = Math.Pow(ts, 2.0);
            double con = 1.0 - m_es * Math.Pow(sinphi, 2.0);
            double nn = m_semi_major / Math.Sqrt(con);
            // Radius of curvature in the meridian, used to scale the latitude correction.
            double rho = nn * (1.0 - m_es) / con;
            // Easting offset divided by the prime-vertical radius and the scale. It is the small
            // quantity in which the series are expanded.
            double d = x / (nn * m_scale);
            double ds = Math.Pow(d, 2.0);
            double lat = phi - nn * t * ds / rho * (0.5 - ds / 24.0 * (5.0 + 3.0 * ts + 10.0 * n - 4.0 * ns - 9.0 * m_esp - ds / 30.0 * (61.0 + 90.0 * ts + 298.0 * n + 45.0 * tss - 252.0 * m_esp - 3.0 * ns)));
            // The longitude series is added to the central meridian and wrapped back into range
            // before conversion to degrees.
            double lon = rad360(W_L0 + d * (1.0 - ds / 6.0 * (1.0 + 2.0 * ts + n - ds / 20.0 * (5.0 - 2.0 * n + 28.0 * ts - 3.0 * ns + 8.0 * m_esp + 24.0 * tss))) / cosphi);
            longitude = radian_to_degree(lon);
            latitude = radian_to_degree(lat);
            return true;
        }
    }
}

namespace LanveRix
{
    /// <summary>
    /// 椭球：CGCS2000、西安80、北京54、WGS84
    /// </summary>
    public enum USExtEllipsoidType
    {
        ELLIPSOID_NTL2K,
        ELLIPSOID_XA80,
        ELLIPSOID_BJ54,
        ELLIPSOID_WGS84
    }

    /// <summary>
    /// Holds the ellipsoid semi-axes and degree/radian helpers. By default it uses the same axes
    /// that set_ellipsoid assigns for ELLIPSOID_XA80.
    /// </summary>
    public class USExtProjection
    {
        public const double US_PRJ_SEMI_MAJOR_54 = 6378245.0;

        public const double US_PRJ_SEMI_MINOR_54 = 6356863.0187730473;

        public const double US_PRJ_SEMI_MAJOR_80 = 6378140.0;

        public const double US_PRJ_SEMI_MINOR_80 = 6356755.2881575283;

        public const double US_PRJ_SEMI_MAJOR_84 = 6378137.0;

        public const double US_PRJ_SEMI_MINOR_84 = 6356752.3142451793;

        public const double US_PRJ_SEMI_MAJOR_2K = 6378137.0;

        public const double US_PRJ_SEMI_MINOR_2K = 6356752.3141403561;

        protected double m_semi_major;

        protected double m_semi_minor;

        public USExtProjection()
        {
            m_semi_major = US_PRJ_SEMI_MAJOR_80;
            m_semi_minor = US_PRJ_SEMI_MINOR_80;
        }

        /// <summary>
        /// A zero or negative axis returns false and leaves both stored axes unchanged.
        /// </summary>
        public bool set_semi(double major, double minor)
        {
            if (major <= 0.0)
            {
                return false;
            }

            if (minor <= 0.0)
            {
                return false;
            }

            m_semi_major = major;
            m_semi_minor = minor;
            return true;
        }

        /// <summary>
        /// A value outside the four listed members matches no case and leaves the axes as they
        /// were.
        /// </summary>
        public void set_ellipsoid(USExtEllipsoidType ellp_type)
        {
            switch (ellp_type)
            {
                case USExtEllipsoidType.ELLIPSOID_NTL2K:
                    m_semi_major = US_PRJ_SEMI_MAJOR_2K;
                    m_semi_minor = US_PRJ_SEMI_MINOR_2K;
                    break;
                case USExtEllipsoidType.ELLIPSOID_XA80:
                    m_semi_major = US_PRJ_SEMI_MAJOR_80;
                    m_semi_minor = US_PRJ_SEMI_MINOR_80;
                    break;
                case USExtEllipsoidType.ELLIPSOID_BJ54:
                    m_semi_major = US_PRJ_SEMI_MAJOR_54;
                    m_semi_minor = US_PRJ_SEMI_MINOR_54;
                    break;
                case USExtEllipsoidType.ELLIPSOID_WGS84:
                    m_semi_major = US_PRJ_SEMI_MAJOR_84;
                    m_semi_minor = US_PRJ_SEMI_MINOR_84;
                    break;
            }
        }

        public double degree_to_radian(double deg)
        {
            return deg * Math.PI / 180.0;
        }

        public double radian_to_degree(double rad)
        {
            return rad * 180.0 / Math.PI;
        }
    }
}
