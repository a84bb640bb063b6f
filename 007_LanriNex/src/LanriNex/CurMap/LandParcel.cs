/*
 * Groups the CAD entities of one annotation and keeps their bounding boxes, so placement code can
 * test candidate positions without moving anything. UpBox builds an overall box and one slightly
 * enlarged box per entity. The constructor, MoveEntity and Offset all call it, which keeps box and
 * bodyBoxs in step with the entities. The Move overloads and MoveBodyBoxs only return translated
 * copies of the boxes for trial placements. A horizontal polyline among the entities is read as
 * the leader, and its vertical gap to the box centre is exposed as 注记中心偏移量.
 */
using System;
using System.Collections.Generic;
using Autodesk.AutoCAD.DatabaseServices;
using LanveRix.Engine.CadDatOp;
using ValneBex.GisBase;
using LanriNex.Engine.Exp.SysTab;
using Autodesk.AutoCAD.Geometry;

namespace LanriNex.CurMap
{
    /// <summary>
    /// 注记
    /// </summary>
    public class LandParcel
    {
        /// <summary>
        /// 每层注记
        /// </summary>
        public List<Entity> Entities;
        /// <summary>
        /// 注记整体信息盒子
        /// </summary>
        public SortBox box;
        /// <summary>
        /// 牵引线附近的注记盒子
        /// </summary>
        public List<SortBox> bodyBoxs;
		/// <summary>
		/// 地块
		/// </summary>
		public ObjDat obj;
        /// <summary>
        /// 分组数据
        /// </summary>
        public GroupDat groupDat;
		/// <summary>
		/// 取出牵引线
		/// </summary>
		/// <returns></returns>
		public ObjDat GetZJLine()
        {
            // Returns the first Polyline found, wrapped and with its vertices read; later
            // polylines are ignored, and null comes back when the list holds none.
            foreach (Entity n in Entities)
            {
                if (n is Polyline)
                {
                    ObjDat o = new ObjDat(n, false, true);
                    o.ReadVer_(false);
                    return o;
                }
            }
            return null;
        }
        /// <summary>
        /// 此处属性表示为：在注记h和牵引线起点之间的注记距离
        /// </summary>
        public double 注记中心偏移量
        {
            get
            {
                ObjDat dat = null;
                foreach (Entity n in Entities)
                {
                    if (n is Polyline)
                    {
                        dat = new ObjDat(n, false, true);
                        dat.ReadVer_(false);
                        // Only a polyline whose box is under 0.001 high, that is a horizontal one,
                        // counts, and the first such polyline gives the result.
                        if (dat.Version.box.Height < 0.001)//误差范围小于1毫米
                        {
                            // Positive when the centre lies above the leader's first vertex; e.g.
                            // CenY 12.5 and vertex y 10 give 2.5, which the TractionLabel
                            // constructor adds back above the text point.
                            return box.CenY - dat.Version.ps[0].y;
                        }
                    }
                }
                // With no horizontal polyline there is no offset, so the centre sits on the text
                // point.
                return 0;
            }
        }
        /// <summary>
        /// 标记
        /// </summary>
        public void 标记()
        {
            foreach (Entity n in Entities)
            {
                n.ColorIndex = (short)CADColorIndex.绿;
            }
        }
        /// <summary>
        /// 对于注记，一般都会插入(这些During,Term等其实会多次插入，应该是一次属性一个显示项次，标为明显)在对应的图层中，
        /// 所以需要将注记分割开来，当然，另一方面，这也支持了注记为多对象组合的形式[此时容老绘制代码方式]
        /// </summary>
        public void UpBox()
        {
            // Both boxes are rebuilt from scratch, so no size from before a move survives;
            // Entities must not be null.
            box = new SortBox();
            bodyBoxs = new List<SortBox>();
            foreach (Entity n in Entities)
            {
                SortBox b = new SortBox(n);
                // Each entity box is grown by 5% of its own width and height before merging, so
                // touching parts get a small gap in collision tests.
                b.Zoom(b.Width * 0.05, b.Height * 0.05);    //稍微分开点
                box.AddBox(b);
                bodyBoxs.Add(b);
            }
        }
        /// <summary>
        /// 注记中心
        /// </summary>
        public Point3d2 Center { get { return box.CenV3d; } }
		/// <summary>
		/// 获取偏移向量
		/// </summary>
		/// <param name="newCen"></param>
		/// <returns></returns>
		public Point3d2 GetOffset(Point3d2 newCen)
        {
            // Vector from the current box centre to newCen; e.g. centre (10,5) and newCen (13,9)
            // give (3,4).
            double x = newCen.x - Center.x;
            double y = newCen.y - Center.y;
            return new Point3d2(x, y);
        }
		/// <summary>
		/// 从新的中心位置移动
		/// </summary>
		/// <param name="newCen"></param>
		/// <returns></returns>
		public SortBox Move(Point3d2 newCen)
        {
            Point3d2 v = GetOffset(newCen);
            // Only a translated copy is returned; with v = (3,4), a minX of 8 becomes 11.
            SortBox b = new SortBox();
            b.minX = this.box.minX + v.x;
            b.minY = this.box.minY + v.Y;
            b.maxX = this.box.maxX + v.x;
            b.maxY = this.box.maxY + v.Y;
            return b;
        }
		/// <summary>
        /// 按偏移量移动
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        public SortBox Move(double x, double y)
        {
            // Same as Move(newCen), but the offset is given directly instead of through a target
            // centre.
            Point3d2 v = new Point3d2(x, y);
            SortBox b = new SortBox();
            b.minX = this.box.minX + v.x;
            b.minY = this.box.minY + v.Y;
            b.maxX = this.box.maxX + v.x;
            b.maxY = this.box.maxY + v.Y;
            return b;
        }
		/// <summary>
		/// 移动注记盒子
		/// </summary>
		/// <param name="newCen"></param>
		/// <returns></returns>
		public List<SortBox> MoveBodyBoxs(Point3d2 newCen)
        {
            // One shifted copy per entity box, in bodyBoxs order, all using the same vector as the
            // whole box.
            List<SortBox> lbox = new List<SortBox>();
            Point3d2 v = GetOffset(newCen);
            foreach (SortBox n in bodyBoxs)
            {
                SortBox b = new SortBox();
                b.minX = n.minX + v.x;
                b.minY = n.minY + v.Y;
                b.maxX = n.maxX + v.x;
                b.maxY = n.maxY + v.Y;
                lbox.Add(b);
            }
            return lbox;
        }
		/// <summary>
		/// 从新的中心位置移动（实例，从原地方取出，绘制到牵引宿主上[已取消]）
		/// </summary>
		/// <param name="newCen"></param>
		/// <returns></returns>
		public void MoveEntity(Point3d2 newCen)
        {
            Point3d2 v = GetOffset(newCen);
            foreach (Entity n in Entities)
            {
                MatrixOp.Move(n, v, false);
            }
            // The entities have moved, so the boxes are rebuilt to match them.
            UpBox();
        }
		/// <summary>
		/// 移动
		/// </summary>
		/// <param name="x"></param>
		/// <param name="y"></param>
		public void Offset(double x, double y)
        {
            Point3d2 v = new Point3d2(x, y);
            foreach (Entity n in Entities)
            {
                MatrixOp.Move(n, v, false);
            }
            UpBox();
        }
        /// <summary>
        /// new
        /// </summary>
        /// <param name="ens"></param>
        public LandParcel(List<Entity> ens, ObjDat obj = null)
        {
            this.Entities = ens;
			this.obj = obj;
            // Boxes are built at once, so every instance starts with box and bodyBoxs set.
            UpBox();
        }
    }
}
