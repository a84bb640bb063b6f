/*
 * Holds per-object frame settings and the per-label drawing state used when placing annotation
 * entities, plus two ways to score how much a label would overlap other objects. 是否压盖 first
 * rejects a candidate centre point against the optional inclusion and exclusion polygons. It then
 * sums the crossing length of a label-sized box with each overlap object. 压盖测试_交集 scores overlap
 * by area instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using LanveRix.Engine.CadDatOp;
using LanriNex;
using LanveRix.GisMath;
using ValneBex.GisBase;
using LanriNex.CADBase;
using LanriNex.CADBase.Tool.ZJDraw.CuttingConf;

namespace TDQQ.s9.ZDTConfig
{
    public class moveVoidText
    {
        /// <summary>
        /// Static, so every caller reads and changes the same list.
        /// </summary>
        public static List<Entity> Entities = new List<Entity>();
    }
    //一个对象一个配置
    public class CurDatConf
    {
        public ObjDat 外图框;
        public ObjDat 内图框;
        public SortBox 版面区; //内图框[不包含图廓]/版面区[包含图廓]
        public SortBox 版面区加留白;
        public SortBox 图框输出范围;
    }
    public class CurDrawDat
    {
        /// <summary>
        /// Entities that make up one label; box gives the size of the test box in 是否压盖.
        /// </summary>
        public List<Entity> objs = new List<Entity>();
        public SortBox box;
        public ObjDat 焦点对象;
        public List<ObjDat> obj_压盖;
        public ObjDat obj_包含; //新的包含对象
        public ObjDat obj_反包含; //新的反包含对象

        public ObjDat 距离线;
        public List<Point3d2> 距离防压盖引导线;
        public List<Point3d2> 距离防压盖引导线_反向;

        public List<ObjDat> 距离线_合并;

        public MoveDisConfig.DistanceSegment disPar;

        public bool isDel;
        public bool isDelOK;

        /// <summary>
        /// Returns false when p is outside obj_包含 or inside obj_反包含. Otherwise it returns true with
        /// 压盖距离 set to the summed crossing length, where lower means less overlap. obj_压盖 must not
        /// be null, because AddRange is called on it.
        /// </summary>
        public bool 是否压盖(Point3d2 p, out double 压盖距离)
        {
            压盖距离 = 0;
            List<Point3d2> box2ps;
            if (obj_包含 != null && !obj_包含.Version.点是否在多边形内(p))
            {
                return false;
            }
            if (obj_反包含 != null && obj_反包含.Version.点是否在多边形内(p))
            {
                return false;
            }
            List<Point3d2> boxps = new List<Point3d2>();
            // The box is centred on p: a 10 by 4 box at (100,50) has corners (95,48) and (105,52).
            boxps.Add(new Point3d2(p.x - this.box.Width * 0.5, p.y - this.box.Height * 0.5));
            boxps.Add(new Point3d2(p.x + this.box.Width * 0.5, p.y + this.box.Height * 0.5));
            box2ps = (new SortBox(boxps)).GetPs();

            List<ObjDat> tobjs = new List<ObjDat>();
            tobjs.AddRange(this.obj_压盖);
            // The inclusion object is tested too, so a box that pokes past its boundary adds to
            // the score.
            if (this.obj_包含 != null)
            {
                tobjs.Add(this.obj_包含);
            }
            List<double> dis = new List<double>();
            foreach (ObjDat od in tobjs)
            {
                dis.Add(压盖测试_交叉距离(box2ps, od.Version.ps));
            }
            压盖距离 = dis.Sum(t => t);
            return true;
        }


        //交叉距离
        public static double 压盖测试_交叉距离(List<Point3d2> zjbox, List<Point3d2> testps)
        {
            List<List<Point3d2>> lps2 = new List<List<Point3d2>>();
            Point3d2 p1 = null;

            // A segment with two or more hits on the box adds those points as one piece. A lone
            // hit is paired with the first lone hit seen, so a line entering through one segment
            // and leaving through another still gives a piece. With fewer than two points the
            // result is 0.
            for (int i = 1; i < testps.Count; i++)
            {
                Point3d2 v1 = testps[i - 1];
                Point3d2 v2 = testps[i];
                var lps1 = LineMath1.GetLineIntersect(zjbox.ToArray(), v1, v2, 0.00000001);
                if (lps1.Count > 1)
                {
                    lps2.Add(lps1);
                }
                if (lps1.Count == 1)
                {
                    if (p1 == null)
                    {
                        p1 = lps1[0];
                    }
                    else
                    {
                        lps2.Add(new List<Point3d2>() { p1, lps1[0] });

                    }
                }
            }
            return lps2.Sum(t => ValneBex.GisBase.Cal.Distances(t));
        }
        //交集
        public static double 压盖测试_交集(ObjDat codeObj, ObjDat objTest)
        {
            // Skips null entries and those with typeInt below 3, and sums the areas of the rest. A
            // positive sum returns codeObj's Arem minus that sum, otherwise 0; a null check result
            // returns double.MaxValue.
            List<InterDat> dat = codeObj.Version.qjj交集检查(objTest.Version);
            double res = 0;
            if (dat != null)
            {
                foreach (InterDat t in dat)
                {
                    if (t == null)
                    {
                        continue;
                    }
                    if (t.typeInt < 3)
                    {
                        continue;
                    }
                    foreach (vsObj v in t.vs)
                    {
                        res += v.Area;
                    }
                }
                if (res > 0)//t.dat重合面积大于0
                {
                    return codeObj.Version.Arem - res;
                }
                return 0;//不交叉
            }
            return double.MaxValue; //包含
        }
    }
}
