/*
 * Stores drawing styles and scan data (points, and sets of polylines or polygons) and renders them
 * onto a Graphics. DrawStyle holds a list of per-indicator styles whose isDraw flags pick which
 * indicator index gets drawn. ScanPointDat draws its node through CoreUI.Dr, then writes the text
 * of the first flagged indicator to the right of the node. ScanLineDat draws each of its PointLine
 * polylines with the style's background colour and size, and ScanPolygonDat inherits that drawing.
 */
using ValneBex.GisBase;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using GisMath;
using CoreUI;
namespace LanveRix.Shape
{
    // 绘制样式类
    [Serializable]
    public class DrawStyle
    {    
        /// <summary>
        /// Entries are matched by position to each scan item's ZD array, so GetStyle, GetDrawList
        /// and DrawZD all rely on the two having the same order. It must be non-null before
        /// GetZDstyObj, GetStyle or GetDrawList is called.
        /// </summary>
        public List<LanveRix.Shape.ZDDrawStyle> ZDStyle = null; //指标样式列表
        public CoreUI.ARGB Color_BK;                          //绘制节点的背景颜色
        public CoreUI.ARGB Color_TC;                          //绘制节点的填充颜色
        public int Size = 1;                                  //绘制大小
        public bool isShowPoint = false;                      //绘制节点的指标数值
        public CoreUI.ARGB PointColorBK;                      //绘制节点的背景颜色
        public CoreUI.ARGB PointColorTC;                      //绘制节点的填充颜色
        public int PointSize;                                 //绘制大小

        // 通过指标名获取指标样式类
        public ZDDrawStyle GetZDstyObj(string zdName)
        {            
            // Linear search that returns the first style whose ZDStr.name equals zdName, so later
            // duplicates are never reached. It returns null when nothing matches.
            foreach (ZDDrawStyle sty in ZDStyle)
            {
                if (sty.ZDStr.name == zdName)
                {
                    return sty;
                }
            }
            return null;
        }

        // 用指标名设置是否绘制
        public bool SetIsDraw(string ZDName, Boolean isDraw)
        {
            ZDDrawStyle zds = null;
            zds = GetZDstyObj(ZDName);
            // Returns false when no style has that name, which lets the caller know the flag was
            // not set.
            if (zds != null)
            {
                zds.isDraw = isDraw;
                return true;
            }
            return false;
        }

        // 通过下表获取对应的绘制样式类
        public ZDDrawStyle GetStyle(int p)
        {
            // An index at or past Count yields null instead of throwing. For example, p=3 with
            // three styles returns null.
            if (p < ZDStyle.Count)
            {
                return ZDStyle[p];
            }
            return null;
        }

        // 获取指标样式类指标名列表
        public string[] GetZDNameStr()
        {
            List<string> strl = null;
            // A null ZDStyle gives null, while an empty list gives an empty array.
            if (ZDStyle != null)
            {
                strl = new List<string>();
            }
            else
            {
                return null;
            }
            foreach (ZDDrawStyle zds in ZDStyle)
            {

                strl.Add(zds.ZDStr.name);
            }
            return strl.ToArray();
        }

        // 获取样式列表中的绘制样式列表
        public List<int> GetDrawList()
        {
            List<int> outList = new List<int>();
            // Collects positions rather than the styles themselves. For example, flags
            // [false,true,true] give [1,2].
            for (int i = 0; i < ZDStyle.Count; i++)
            {
                if (ZDStyle[i].isDraw)
                {
                    outList.Add(i);
                }
            }
            return outList;
        }

    }


    /// <summary>
    /// 扫描点属性
    /// </summary>
    public class ScanPointDat
    {
        public V3d P;               //扫描点
        public string[] ZD;              //指标
        public int n;                 //数据量

        public ScanPointDat(V3d P, string[] ZD, int n)
        {
            this.P = P;
            this.ZD = ZD;
            this.n = n;
        }

        //绘制节点
        public void DrawGraph(Point p, DrawStyle style, Graphics g)
        {
            CoreUI.Dr.DrawEllipse(p.X, p.Y, style.Size, g, style.Color_BK, style.Color_TC);
        }



        //在节点后绘制指标文本
        public void DrawZD(Point p, DrawStyle style, Graphics g)
        {
            List<int> drawI = style.GetDrawList();
            // When no indicator is flagged, only the node is drawn.
            if (drawI.Count <= 0)
            {
                return;
            }
            // Only the first flagged index is written, and any later flagged indices are ignored.
            // For example, [1,2] draws ZD[1] with style 1.
            ZDDrawStyle zd = style.GetStyle(drawI[0]);
            // For p=(100,50), Size 4 and FontSize 10, the text is placed at x=105, y=44, which is
            // one pixel past the node and roughly centred vertically.
            g.DrawString(ZD[drawI[0]], zd.ZDFont.GetFont(), zd.Color_Font.GetBrush(), p.X + (float)style.Size + 1, (float)p.Y - zd.ZDFont.FontSize / 2 - 1);
        }

        //绘制图形
        public void Draw(Graphics g, DrawStyle style, DrawDat DD)
        {
            // The node is drawn before the text, so the text lies on top of it.
            Point p = DD.GetCoorToPixe(P);
            DrawGraph(p, style, g);
            DrawZD(p, style, g);
        }
    }

    /// <summary>
    /// 扫描线属性，一个扫描线是一个线
    /// </summary>
    public class PointLine
    {
        public static Random rd = new Random();
        public List<V3d> plsit; //线数据，只有xy数据

        public PointLine(List<V3d> plsit)
        {
            this.plsit = plsit;
        }

        //绘制线
        public void Draw(Graphics g, DrawStyle style, DrawDat DD)
        {
            Pen p = style.Color_BK.GetPen();
            // The line width uses the same Size that ScanPointDat uses for its node.
            p.Width = style.Size;
            Point[] ps = new Point[plsit.Count];
            for (int i = 0; i < plsit.Count; i++)
            {
                ps[i] = DD.GetCoorToPixe(plsit[i]);
            }
            // Any exception from DrawLines is swallowed, for example with fewer than two points,
            // so a caller looping over many lines keeps going.
            try
            {
                g.DrawLines(p, ps);
            }
            catch (Exception)
            {
            }
        }

        //获取线的长度
        public double GetDis()
        {
            // A single point has zero length. An empty list also returns 0, because the loop does
            // not run.
            if (plsit.Count == 1)
            {
                return 0;
            }
            double dis = 0;
            for (int i = 1; i < plsit.Count; i++)
            {
                // Sums the consecutive segment distances. For example, three points with segments
                // of 3 and 4 give 7.
                dis = dis + GisCalc.Distance(plsit[i - 1], plsit[i]);
            }
            return dis;
        }
    }

    /// <summary>
    /// 扫描线种类
    /// </summary>
    public class ScanLineDat
    {
        public List<PointLine> LineList; //每条线的list
        public string[] ZD;              //指标
        public int n;                    //数据量
        public ScanLineDat(List<PointLine> LineList, string[] ZD, int n)
        {
            this.LineList = LineList;
            this.ZD = ZD;
            this.n = n;
        }

        //绘制线
        public void Draw(Graphics g, DrawStyle style, DrawDat DD)
        {
            double maxDis = 0;
            double n;
            for (int i = 0; i < LineList.Count; i++)
            {
                PointLine line = LineList[i];
                // Every line in the list is drawn with the same style.
                line.Draw(g, style, DD);
                //寻找长度最大的,用于绘制指标文本
                n = line.GetDis();
                if (n > maxDis)
                {
                    maxDis = n;
                }
            }
        }
    }

    /// <summary>
    /// 扫描面种类
    /// </summary>
    public class ScanPolygonDat : ScanLineDat
    {
        /// <summary>
        /// A polygon reuses the line list, the indicator storage and the line drawing from
        /// ScanLineDat.
        /// </summary>
        public ScanPolygonDat(List<PointLine> LineList, string[] ZD, int n)
            : base(LineList, ZD, n)
        {
        }

        public void DrawFill(Graphics g, ARGB ColorTC, DrawDat DD)
        {
        }
    }
}
