/*
 * Defines a simple geometry model in which a 矢量 holds one of a 点, a 线 or a 面, and these nest: 面
 * holds a list of 线 rings, 线 holds a list of 坐标, and 点 holds one 坐标. GetV3ds flattens whichever
 * shape is set into nested Point3d2 lists, and 取坐标集 converts that result back into 坐标 lists.
 */
using ValneBex.GisBase;
using ValneBex.GisVer;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace RalvoDor
{
    public class 矢量
    {
        public 点 点;
        public 线 线;
        public 面 面;
        /// <summary>
        /// Checks 点, then 线, then 面, so when more than one is set the first non-null one decides
        /// the type; when none is set it returns default(GisType).
        /// </summary>
        public GisType 矢量类型
        {
            get
            {
                if (点 != null) return GisType.点;
                if (线 != null) return GisType.线;
                if (面!= null) return GisType.面;
                return default(GisType);
            }
        }
        /// <summary>
        /// Returns one inner list per ring. A 点 gives one list holding one point, and a 线 gives one
        /// list. A 面 gives one list per 线, followed by an extra empty list. For two rings that is
        /// three lists. Anything else gives an empty outer list.
        /// </summary>
        public List<List<Point3d2>> GetV3ds()
        {
            if(矢量类型==GisType.点&&点!=null)
            {
                List<List<Point3d2>> result = new List<List<Point3d2>>();
                List<Point3d2> list = new List<Point3d2>();
                // Throws if 点坐标 is null.
                list.Add(new Point3d2(点.点坐标.x, 点.点坐标.y, 点.点坐标.z));
                result.Add(list);

                return result;
            }
            else if(矢量类型==GisType.线 && 线!=null)
            {
                List<List<Point3d2>> result = new List<List<Point3d2>>();
                result.Add(线.线坐标.Select(x => new Point3d2(x.x, x.y, x.z)).ToList());
                return result;
            }
            else if (矢量类型 == GisType.面 && 面!=null)
            {
                List<List<Point3d2>> result = new List<List<Point3d2>>();

                int i = 0;
                for (; i < 面.面坐标.Count; i = i + 1)
                {
                    result.Add(面.面坐标[i].线坐标.Select(x => new Point3d2(x.x, x.y, x.z)).ToList());
                }

                // The appended empty list makes the result one entry longer than 面坐标.
                result.Add(new List<Point3d2>());
                return result;
            }
            return new List<List<Point3d2>>();
        }
        /// <summary>
        /// Mirrors the shape of GetV3ds, including the trailing empty list for a 面. The new 坐标 are
        /// built from x, y and z only, so m stays 0.
        /// </summary>
        public List<List<坐标>> 取坐标集()
        {
            List<List<Point3d2>> v3ds = GetV3ds();
            List<List<坐标>> result = new List<List<坐标>>();
            int i = 0;
            for (; i < v3ds.Count; i = i + 1)
            {
                List<坐标> coords = new List<坐标>();
                List<Point3d2> ring = v3ds[i];
                int j = 0;
                for (; j < ring.Count; j = j + 1)
                {
                    coords.Add(new 坐标(ring[j].x, ring[j].y, ring[j].z));
                }
                result.Add(coords);
            }
            return result;
        }
    }

    public class 坐标
    {
        public double x;
        public double y;
        public double z;
        public double m;
        public static 坐标 ForV3d(Point3d2 v)
        {
            return new 坐标(v.x, v.y, v.z);
        }
        public static List<坐标> ForV3ds(List<Point3d2> v)
        {
            List<坐标> 坐标集 = new List<坐标>();
            int i = 0;
            for (; i < v.Count; i = i + 1)
            {
                坐标集.Add(坐标.ForV3d(v[i]));
            }
            return 坐标集;
        }
        /// <summary>
        /// z and m stay 0.
        /// </summary>
        public 坐标(double x,double y)
        {
            this.x = x;
            this.y = y;
        }
        public 坐标(double x, double y,double z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
        /// <summary>
        /// m is printed after a "、" separator rather than a comma.
        /// </summary>
        public override string ToString()
        {
            return string.Format("x={0}, y={1},z={2}、m={3}", x, y, z,this.m);
        }
    }

    public class 点
    {
        public 坐标 点坐标;

        public 点()
        {
        }
        public 点(坐标 点坐标)
        {
            this.点坐标 = 点坐标;
        }
        public override string ToString()
        {
            return 点坐标.ToString();
        }
    }

    public class 线
    {
        public List<坐标> 线坐标;
        public 线()
        {
            线坐标 = new List<坐标>();
        }

        /// <summary>
        /// Keeps the caller's list itself, so later changes to that list show up here. A null
        /// argument makes ToString throw.
        /// </summary>
        public 线(List<坐标> 线坐标)
        {
            this.线坐标 = new List<坐标>();
            this.线坐标 = 线坐标;
        }

        /// <summary>
        /// Joins each 坐标 with commas and no outer brackets, and an empty list gives "".
        /// </summary>
        public override string ToString()
        {
            StringBuilder str = new StringBuilder();
            for(int i=0; i<线坐标.Count; i++)
            {
                str.Append(线坐标[i].ToString());

                if (i < 线坐标.Count - 1)
                {
                    str.Append(",");
                }
            }

            return str.ToString();

        }

    }

    public class 面
    {
        public List<线> 面坐标;

        public 面(List<线> 面坐标)
        {
            this.面坐标 = new List<线>();
            this.面坐标 = 面坐标;
        }

        /// <summary>
        /// Wraps a single ring as the only entry of 面坐标.
        /// </summary>
        public 面(线 线)
        {
            this.面坐标 = new List<线>() { 线 };
        }

        /// <summary>
        /// Writes "sk:" plus the ring count, then each ring in parentheses separated by commas. Two
        /// rings give "sk:2(…),(…)", and no rings give "".
        /// </summary>
        public override string ToString()
        {
            StringBuilder str = new StringBuilder();
            for (int i = 0; i < 面坐标.Count; i++)
            {
                if (i == 0)
                {
                    str.Append("sk:" + 面坐标.Count);
                }
                else
                {
                    str.Append(",");
                }

                str.Append("(" + 面坐标[i].ToString() + ")");
            }


            return str.ToString();

        }

    }

}
