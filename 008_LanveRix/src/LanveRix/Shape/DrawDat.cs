using System;
using System.Drawing;
using ValneBex.GisBase;

namespace LanveRix.Shape
{
    /// <summary>
    /// 显示范围改变
    /// </summary>
    public delegate void RangeEventHandler();

    /// <summary>
    /// 几何类型，数值与 OGR 的 wkbGeometryType 相同
    /// </summary>
    public enum skyGeometryType
    {
        /// <summary>
        /// These are the same numbers as OGR's, so a value casts directly to or from
        /// wkbGeometryType.
        /// </summary>
        wkbUnknown = 0, wkbPoint = 1, wkbLineString = 2, wkbPolygon = 3, wkbMultiPoint = 4, wkbMultiLineString = 5,
        wkbMultiPolygon = 6, wkbGeometryCollection = 7, wkbNone = 100, wkbLinearRing = 101
    }

    /// <summary>
    /// 画图数据：显示的数据范围 Coor 和画布的像素大小，坐标换算到像素
    /// </summary>
    public class DrawDat
    {
        public Range Coor;
        public int Width;
        public int Height;

        public DrawDat(Range Coor, int Width, int Height)
        {
            this.Coor = Coor;
            this.Width = Width;
            this.Height = Height;
        }
        /// <summary>
        /// 数据坐标转为画布像素，y 向下
        /// </summary>
        public Point GetCoorToPixe(V3d p)
        {
            // Coor.width and Coor.height must not be zero. For example, with x1 = 0, width = 100
            // and Width = 500, p.x = 10 lands on pixel 50. y counts down from y2.
            int x = (int)Math.Round((p.x - Coor.x1) / Coor.width * Width);
            int y = (int)Math.Round((Coor.y2 - p.y) / Coor.height * Height);
            return new Point(x, y);
        }
    }

    public partial class ShapeOP
    {
        /// <summary>
        /// 清除打开的数据源和图层记录
        /// </summary>
        public void Clear()
        {
            // Only drops the references; nothing is closed or disposed here.
            poDS = null;
            layer = null;
            featureCount = 0;
            layerType = OSGeo.OGR.wkbGeometryType.wkbNone;
        }
    }
}

namespace WelleZa.Exp
{
    /// <summary>
    /// 栏目（字段）说明：名称、类型、宽度、小数位数
    /// </summary>
    [Serializable]
    public class ZDDat
    {
        public string name;
        public OSGeo.OGR.FieldType type;
        public int size;
        public int Precision;
    }
}
