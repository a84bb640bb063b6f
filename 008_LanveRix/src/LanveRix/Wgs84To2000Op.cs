/*
 * Converts between geographic latitude/longitude in degrees and Gauss–Krüger plane coordinates in
 * metres. The forward path, Wgs84To2000 → GetXY, picks a central meridian from the longitude and
 * the zone width, then returns the northing in x and the easting, with 500000 added, in y. The
 * inverse path, c2000ToWgs84, gets a central meridian in radians from gaussLongToDegreen and
 * passes it to xyTowgs84. That method solves for the footpoint latitude, applies the inverse
 * series, and converts the radian results to degrees through rad2dms and dms2dec. The only shared
 * state is the constant SecondsPerRadian.
 */
using System;

namespace LanveRix
{
    public partial class Wgs84To2000Op
    {
        //每弧度对应的秒数
        private static double SecondsPerRadian = 206264.80624709636;

        public partial class Tuple
        {
            /// <summary>
            /// Holds a coordinate pair; the parameterless constructor leaves both values at 0.
            /// </summary>
            public double x;
            public double y;

            public Tuple()
            {
            }
            public Tuple(double x, double y)
            {
                this.x = x;
                this.y = y;
            }
        }

#pragma warning disable
        /// <summary>
        /// 将地理坐标（经纬度）转换为2000坐标
        /// </summary>
        /// <param name="纬度"></param>
        /// <param name="经度"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        public static void Wgs84To2000(double 纬度, double 经度, out double x, out double y)
        {

            // A zone width of 3 sends GetXY down its non-6 branch, so the central meridian is a
            // multiple of 3°.
            Tuple xy = GetXY(纬度, 经度, 3);
            x = xy.x;
            y = xy.y;
        }








        /// <summary>
        /// 将2000坐标转为经纬度坐标
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="纬度"></param>
        /// <param name="经度"></param>

        public static void c2000ToWgs84(double x, double y, out double 纬度, out double 经度,int 带号=3)
        {
            // gaussLongToDegreen uses only its L argument, so this call always yields 114° in
            // radians: 115.40/3 ≈ 38.47 rounds to 38, and 38·3 = 114. The zone argument passed
            // here does not change the result.
            double L0 = gaussLongToDegreen(37.203267527777776, 115.40381543333334, 带号);
            Tuple xw = xyTowgs84(x, y, L0);
            纬度 = xw.x;
            经度 = xw.y;
        }




        //从高斯坐标系转到大地坐标系
        //x,y 为高斯坐标
        //L0为中央经度
        //返回一个Tuple，result.x，result.y为大地坐标,单位为经纬度
        public static Tuple xyTowgs84(double x, double y, double L0)
        {
            // The semi-major axis a is in metres, and e2 and ep2 are the first and second
            // eccentricity squared; m0..m8 and a0..a8 build the meridian arc series that the loop
            // below inverts.
            double a = 6378137;
            double e2 = 0.0066943799901413;//第一偏心率平方
            double ep2 = 0.0067394967422764;//第二偏心率平方
            // This removes the 500000 m false easting that GetXY adds, so y becomes the offset
            // from the central meridian.
            y = y - 500000;
            double m0 = a * (1 - e2);
            double m2 = 1.5 * e2 * m0;
            double m4 = e2 * m2 * 5 / 4;
            double m6 = e2 * m4 * 7 / 6;
            double m8 = e2 * m6 * 9 / 8;
            double a0 = m0 + m2 / 2 + m4 * 3 / 8 + m6 * 5 / 16 + m8 * 35 / 128;
            double a2 = m2 / 2 + m4 / 2 + m6 * 15 / 32 + m8 * 7 / 16;
            double a4 = m4 / 8 + m6 * 3 / 16 + m8 * 7 / 32;
            double a6 = m6 / 32 + m8 / 16;
            double a8 = m8 / 128;
            //迭代求底点纬度
            double Bf = x / a0;
            double temp1 = 0;

            // With temp1 starting at 0, the loop runs only if x/a0 is at least 0.0001 rad. It then
            // stops once an update changes Bf by less than that, or lowers it.
            while ((Bf - temp1) >= 0.0001)
            {
                temp1 = Bf;
                double F = -a2 * Math.Sin(2 * Bf) / 2 + a4 * Math.Sin(4 * Bf) / 4 - a6 * Math.Sin(6 * Bf) / 6 + a8 * Math.Sin(8 * Bf) / 8;

                Bf = (x - F) / a0;
            }
            double W = Math.Sqrt(1 - e2 * Math.Sin(Bf) * Math.Sin(Bf));
            double Nf = a / W;
            double Mf = a * (1 - e2) / Math.Pow(W, 3);
            double eta2 = ep2 * Math.Cos(Bf) * Math.Cos(Bf);
            double tf = Math.Tan(Bf);
            double B = Bf - tf * y * y / (2 * Mf * Nf) + tf * (5 + 3 * tf * tf + eta2 - 9 * eta2 * tf * tf) * Math.Pow(y, 4) / (24 * Mf * Math.Pow(Nf, 3)) - tf * (61 + 90 * tf * tf + 45 * Math.Pow(tf, 4)) * Math.Pow(y, 6) / (720 * Mf * Math.Pow(Nf, 5));
            // L0 must already be in radians here, as gaussLongToDegreen returns, because this sum
            // is converted to degrees below.
            double L = y / (Nf * Math.Cos(Bf)) - (1 + 2 * tf * tf + eta2) * Math.Pow(y, 3) / (6 * Math.Pow(Nf, 3) * Math.Cos(Bf)) + (5 + 28 * tf * tf + 24 * Math.Pow(tf, 4)) * Math.Pow(y, 5) / (120 * Math.Pow(Nf, 5) * Math.Cos(Bf)) + L0;//计算经度
            // Going through rad2dms and back splits the result into degrees, minutes and seconds
            // before it is turned into decimal degrees.
            double degB = dms2dec(rad2dms(B));
            double degL = dms2dec(rad2dms(L));
            return new Tuple(degB, degL);
        }

        //由经度取得3度带中央经度
        //result=3度带带号*3/180 π
        public static double gaussLongToDegreen(double B, double L, int N)
        {
            // Rounding is to the nearest multiple of 3°, and Math.Round sends exact midpoints to
            // the even multiple; π is truncated to 3.1415926.
            double F = (double)Math.Round(L / 3) * 3 / 180 * 3.1415926;
            return F;
        }

        //弧度转度分秒
        //返回double[3],分别表示度，分，秒
        public static double[] rad2dms(double rad)
        {
            double[] dms = new double[3];
            // dec is in arc seconds. For example, 0.5 rad gives 103132.40″, which becomes 28°, 38′
            // and 52.40″.
            double dec = rad * SecondsPerRadian;
            dms[0] = Math.Floor(dec / 3600);
            dms[1] = Math.Floor((dec - dms[0] * 3600) / 60);
            dms[2] = dec - dms[0] * 3600 - dms[1] * 60;
            return dms;
        }

        //度分秒化为十进制度数
        //dms=[度，分，秒]
        //dec=度+分/60+秒/3600
        //result为十进制度数
        public static double dms2dec(double[] dms)
        {
            // This sums exactly what rad2dms split off, so the round trip equals
            // rad·SecondsPerRadian/3600 even for negative angles.
            return dms[0] + dms[1] / 60 + dms[2] / 3600;
        }
        public static Tuple GetXY(double B, double L, double degree)
        {
            double[] x;
            double a = 6378137;
            double b = 6356752.314245179;
            double e = 0.081819190842621;
            double e2 = 0.0820944379496957;

            double L0 = 0;
            int N;
            if (degree == 6)
            {
                // For 6° zones, the central meridian is the middle of the zone: L = 115.4 gives N
                // = round(118.4/6) = 20, so L0 = 117.
                N = (int)Math.Round((L + degree / 2) / degree);
                L0 = degree * N - degree / 2;
            }
            else
            {
                // L = 115.4 with 3° zones gives N = 38 and L0 = 114.
                N = (int)Math.Round(L / degree);
                L0 = degree * N;
            }
            double l = B * Math.PI / 180;
            double radL = ((L - L0)) * Math.PI / 180;
            // Here e2 is the second eccentricity itself, not squared, so it is squared here and
            // eta2 is squared where it is used; e is the first eccentricity.
            double N1 = a * a / b / Math.Sqrt(1 + e2 * e2 * Math.Cos(l) * Math.Cos(l));
            double a0 = 1 + (3.0 / 4) * e * e + (45.0 / 64) * Math.Pow(e, 4) + (175.0 / 256) * Math.Pow(e, 6) + (11025.0 / 16384) * Math.Pow(e, 8);
            double a2 = (3.0 / 4) * e * e + (15.0 / 16) * Math.Pow(e, 4) + (525.0 / 512) * Math.Pow(e, 6) + (2205.0 / 2048) * Math.Pow(e, 8);
            double a4 = (15.0 / 64) * Math.Pow(e, 4) + (105.0 / 256) * Math.Pow(e, 6) + (2205.0 / 4096) * Math.Pow(e, 8);
            double a6 = (35.0 / 512) * Math.Pow(e, 6) + (315.0 / 2048) * Math.Pow(e, 8);
            double a8 = (315.0 / 131072) * Math.Pow(e, 8);
            double tanl = Math.Tan(l);
            double eta2 = e2 * Math.Cos(l);
            // X is the meridian arc length from the equator to latitude l, in metres.
            double X = a * (1 - e * e) * (a0 * l - a2 * Math.Sin(2 * l) / 2 + a4 * Math.Sin(4 * l) / 4 - a6 * Math.Sin(6 * l) / 6 + a8 * Math.Sin(8 * l));

            x = new double[2];
            x[0] = X + (N1 * Math.Sin(l) * Math.Cos(l) * Math.Pow(radL, 2) * (1 + Math.Pow(radL * Math.Cos(l), 2) * (5 - tanl * tanl + 9 * eta2 * eta2 + 4 * Math.Pow(eta2, 4)) / 12 + Math.Pow(radL * Math.Cos(l), 4) * (61 - 58 * tanl * tanl + Math.Pow(tanl, 4)) / 360)) / 2;
            // The easting gets a 500000 m false easting but no zone number prefix.
            x[1] = N1 * radL * Math.Cos(l) * (1 + Math.Pow(radL * Math.Cos(l), 2) * (1 - tanl * tanl + eta2 * eta2) / 6 + Math.Pow(radL * Math.Cos(l), 4) * (5 - 18 * tanl * tanl + Math.Pow(tanl, 4) - 14 * eta2 * eta2 - 58 * eta2 * eta2 * tanl * tanl) / 120) + 500000;

            return new Tuple(x[0],x[1]);
        }
#pragma warning restore

    }
}
