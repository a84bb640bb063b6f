/*
 * Holds an axis-aligned rectangle as two corner coordinates and derives width, height and aspect
 * ratio from them. AspToRang and AspToRangWdith fit a data rectangle to a pixel viewport's
 * proportions. They keep one data axis and stretch the other around its centre, writing the result
 * into this instance. Other members turn the rectangle into a closed point ring, an OGR polygon or
 * a Matrix, intersect two ranges, zoom about the centre and translate in place. SetRange reports
 * whether any coordinate actually changed.
 */
using global::System;
using global::System.Collections.Generic;
using global::System.Linq;
using global::System.Text;
using global::System.Threading.Tasks;
using GisMath;

using ValneBex.GisBase;
using OSGeo.OGR;

namespace LanveRix.Shape
{
    /// <summary>
    /// 数据显示范围 矩形
    /// </summary>
    public partial class Range
    {
        /// <summary>
        /// x1,y1 is one corner and x2,y2 the opposite one; no member reorders them, so width and
        /// height come out negative when x2 &lt; x1 or y2 &lt; y1.
        /// </summary>
        public double x1, y1, x2, y2;
        public double m_AspectRatio
        {
            // Plain double division: a zero height gives infinity, or NaN when the width is zero
            // as well.
            get { return width / height; }
        }
        /// <summary>
        /// 模拟显示范围的宽高拉伸之前的宽高和数据显示范围
        /// </summary>
        public void AspToRangWdith(Range PixeR, Range DatRange)
        {
            // Picks the kept axis from the data shape alone and ignores the viewport's shape;
            // square data keeps its height.
            if (DatRange.width > DatRange.height)//根据宽度拉伸 模拟显示宽高
            {
                //计算模拟显示范围
                SimulateRangByWdith(PixeR, DatRange);
                return;
            }
            //计算模拟显示范围
            SimulateRangByHeight(PixeR, DatRange);
        }
        /// <summary>
        /// 模拟显示范围的宽高拉伸之前的宽高和数据显示范围
        /// </summary>
        public void AspToRang(Range PixeR, Range DatRange)
        {
            // Square data uses the height branch, and so does square data paired with a square
            // viewport. Tall data uses the width branch only when the viewport is taller in
            // proportion than the data.
            if (DatRange.width > DatRange.height)//根据宽
            {
                if (PixeR.width > PixeR.height)//根据宽
                {
                    //计算模拟显示范围
                    SimulateRangByWdith(PixeR, DatRange);
                    return;
                }
                else if (PixeR.width < PixeR.height)//根据高
                {
                    //计算模拟显示范围
                    SimulateRangByWdith(PixeR, DatRange);
                    return;
                }
                else
                {
                    //计算模拟显示范围
                    SimulateRangByHeight(PixeR, DatRange);
                    return;
                }

            }
            else if (DatRange.width < DatRange.height)//根据高
            {
                if (PixeR.width > PixeR.height)//根据宽
                {
                    //计算模拟显示范围
                    SimulateRangByHeight(PixeR, DatRange);
                    return;
                }
                else if (PixeR.height * DatRange.width > DatRange.height * PixeR.width)//根据高
                {
                    //计算模拟显示范围
                    SimulateRangByWdith(PixeR, DatRange);
                    return;
                }
                else
                {
                    //计算模拟显示范围
                    SimulateRangByHeight(PixeR, DatRange);
                    return;
                }
            }
            else
            {
                //计算模拟显示范围
                SimulateRangByHeight(PixeR, DatRange);
                return;
            }
        }
        /// <summary>
        /// Keeps b's x extent and derives the y extent from viewport a's proportions. x1 and x2
        /// must be assigned first, because width then reads b's width, making scale data units per
        /// pixel. Example: a is 800x600 pixels and b spans x 0..400, y 0..100, giving scale 0.5,
        /// OrHei 300 and centre 50, so y becomes -100..200.
        /// </summary>
        void SimulateRangByWdith(Range a, Range b)
        {
            x1 = b.x1;
            x2 = b.x2;
            double scale = width / a.width;
            double OrHei = a.height * scale;

            double y = OrHei * 0.5;
            double cx = b.y1 + (b.y2 - b.y1) * 0.5;
            y1 = cx - y;
            y2 = cx + y;
        }
        /// <summary>
        /// Mirror of SimulateRangByWdith. It keeps b's y extent, so y1 and y2 must be set before
        /// height is read. It then spreads a width of a.width times (data height per pixel) around
        /// b's horizontal centre.
        /// </summary>
        void SimulateRangByHeight(Range a, Range b)
        {
            y1 = b.y1;
            y2 = b.y2;
            double scale = height / a.height;
            double OrWid = a.width * scale;

            double y = OrWid * 0.5;
            double cx = b.x1 + (b.x2 - b.x1) * 0.5;
            x1 = cx - y;
            x2 = cx + y;
        }
        public event RangeEventHandler EventRangeChange;
        void DOEventRangeChange()
        {
            // The null check avoids a NullReferenceException when nothing has subscribed.
            if (this.EventRangeChange != null)
            {
                EventRangeChange();
            }
        }
        /// <summary>
        /// 重复区域
        /// </summary>
        /// <param name="r"></param>
        /// <returns></returns>
        public Range GetRepeatRange(Range r)
        {
            // Builds OGR polygons for both ranges and intersects them. A missing or empty
            // intersection returns null. Otherwise the first sub-geometry is passed through
            // ShapeOP.GetLine and then ShapeOP.GetMatrix; for a polygon result this is its
            // exterior ring.
            OSGeo.OGR.Geometry pGeo = null;
            OSGeo.OGR.Geometry thisGeo = this.GetGeometry();
            OSGeo.OGR.Geometry rGeo = r.GetGeometry();
            pGeo = thisGeo.Intersection(rGeo);
            if (pGeo != null && pGeo.GetGeometryCount() > 0)
            {
                return ShapeOP.GetMatrix(ShapeOP.GetLine(pGeo.GetGeometryRef(0)));
            }
            return null;
        }

        #region 范围关系

        public double lat1
        {
            get { return x1; }
        }

        public double lat2
        {
            get { return x2; }
        }

        /// <summary>
        /// lon1 maps to the second y value y2 and lon2 to y1, the reverse of the order used by the
        /// lat pair.
        /// </summary>
        public double lon1
        {
            get { return y2; }
        }

        public double lon2
        {
            get { return y1; }
        }

        public double width
        {
            get { return x2 - x1; }
        }

        public double height
        {
            get { return y2 - y1; }
        }
        #endregion

        #region 范围关系
        public Range()
        {
        }
        /// <summary>
        /// Copies only the four coordinates; handlers attached to EventRangeChange stay with the
        /// source object.
        /// </summary>
        public Range(Range r)
        {
            x1 = r.x1;
            y1 = r.y1;
            x2 = r.x2;
            y2 = r.y2;
        }
        public Range(double x1, double y1, double x2, double y2)
        {
            this.x1 = x1;
            this.y1 = y1;
            this.x2 = x2;
            this.y2 = y2;
        }

        /// <summary>
        /// Exact floating-point comparison of all four values; any NaN coordinate makes the result
        /// false.
        /// </summary>
        public bool isEqual(Range r)
        {
            if (x1 == r.x1)
            {
                if (y1 == r.y1)
                {
                    if (x2 == r.x2)
                    {
                        return (y2 == r.y2);
                    }
                }
            }
            return false;
        }

        #endregion

        /// <summary>
        /// 设置范围。如果发生了变化则返回 true
        /// </summary>
        /// <param name="r"></param>
        /// <returns></returns>
        public bool SetRange(Range r)
        {
            return SetRange(r.x1, r.y1, r.x2, r.y2);
        }
        public bool SetRange(double x_1, double y_1, double x_2, double y_2)
        {
            // Returns true when any coordinate differs, then overwrites all four. Since NaN never
            // equals itself, a range holding NaN reports a change on every call. Neither overload
            // raises EventRangeChange.
            if (x1 != x_1 || y1 != y_1 || x2 != x_2 || y2 != y_2)
            {
                x1 = x_1;
                y1 = y_1;
                x2 = x_2;
                y2 = y_2;
                return true;
            }
            return false;
        }

        public ValneBex.GisBase.V3d[] GetPointList()
        {
            // Five points with the first repeated last to close the ring, in the order (x1,y1),
            // (x2,y1), (x2,y2), (x1,y2).
            return new ValneBex.GisBase.V3d[]
            {
                new ValneBex.GisBase.V3d(x1, y1),
                new ValneBex.GisBase.V3d(x2, y1),
                new ValneBex.GisBase.V3d(x2, y2),
                new ValneBex.GisBase.V3d(x1, y2),
                new ValneBex.GisBase.V3d(x1, y1),
            };
        }
        public Geometry GetGeometry()
        {
            // Uses the same closed ring order as GetPointList; an OGR polygon ring must be closed,
            // hence the repeated first point.
            OSGeo.OGR.Geometry pGeo = new OSGeo.OGR.Geometry(OSGeo.OGR.wkbGeometryType.wkbLinearRing);
            pGeo.AddPoint_2D(x1, y1);
            pGeo.AddPoint_2D(x2, y1);
            pGeo.AddPoint_2D(x2, y2);
            pGeo.AddPoint_2D(x1, y2);
            pGeo.AddPoint_2D(x1, y1);

            Geometry ngeo = new OSGeo.OGR.Geometry(OSGeo.OGR.wkbGeometryType.wkbPolygon);
            ngeo.AddGeometry(pGeo);

            return ngeo;
        }
        public V3d[] GetPolygon()
        {
            return null;
        }

        /// <summary>
        /// Returns a new Range scaled about the centre and leaves this one unchanged. Example: x
        /// 0..10 with ZoomValue 2 gives centre 5 and half-width 10, so -5..15. Values below 1
        /// shrink the range, and a negative value swaps the corners.
        /// </summary>
        public Range Zoom(double ZoomValue)
        {
            Range r = new Range();
            //X
            double w = (x2 - x1) * .5;
            double c = x1 + w;
            double wz = w * ZoomValue;
            r.x1 = c - wz;
            r.x2 = c + wz;
            //Y
            double h = (y2 - y1) * .5;
            double ch = y1 + h;
            double hz = h * ZoomValue;
            r.y1 = ch - hz;
            r.y2 = ch + hz;
            return r;
        }

        /// <summary>
        /// 平移 数据位置移动 
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        public void SetPY(double x, double y)
        {
            // Translates in place by (x, y); width and height are unchanged.
            x1 += x;
            x2 += x;
            y1 += y;
            y2 += y;
        }
        /// <summary>
        /// 返回方形的直线
        /// </summary>
        /// <returns></returns>
        public V3d[] ToLines()
        {
            Matrix pLines = new Matrix(x1, y1, x2, y2);//显示区域顺序 左上角开始
            return pLines.ToLines();
        }
        public Matrix ToMatrix()
        {
            return new Matrix(x1, y1, x2, y2);
        }
    }
}
