/*
 * Builds annotation drawings for each map object from a configuration, then deletes repeated
 * along-line labels that lie on the same line. The list entry point walks the objects one by one
 * with progress messages and hands each one to the single-object method. For one object, its box
 * serves as every frame, output range and trim range. The object is wrapped as the only
 * main-graphic curve set, and each annotation category in the configuration draws against that
 * shared state, each result kept with its overlap priority. Along-line labels can also emit a
 * table of segment values and feed the final collinear clean-up pass.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using CoreSYS;
using RalvoDor;
using LanriNex;
using LanriNex.CADBase.Tool.ZJDraw.CuttingConf;
using ValneBex.GisBase;
using LanveRix;
using LanveRix.Engine.CadDatOp;
using TDQQ.s9.ZDTConfig;

namespace BellaLor
{
    /// <summary>
    /// 绘制矢量图2.0 超级裁剪器
    /// </summary>
    public static partial class SuperZJ
    {
        /// <summary>
        /// Callback invoked once for each object that the traversal visits.
        /// </summary>
        public delegate void del检查器(ObjDat obj);

        /// <summary>
        /// Runs the checker on each element in list order and, when isOut is set, prints progress
        /// every 进度步长 items plus a final total. For example, 250 objects with a step of 100 print
        /// 100/250, 200/250, then 250/250. The step must be non-zero because it is used as a modulo
        /// divisor.
        /// </summary>
        public static void jcblq检查遍历器(List<ObjDat> objs, string title, del检查器 检查器,
            int 进度步长 = 100, bool isOut = true)
        {
            for (int i = 0; i < objs.Count; i++)
            {
                if ((i + 1) % 进度步长 == 0 && isOut)
                {
                    CadUtil.Exp.sel.OutMsg($"\r\n处理 {i + 1} / {objs.Count} --> {title}");
                }
                // A null checker still lets the loop report progress without processing anything.
                if (检查器 != null)
                {
                    检查器(objs[i]);
                }

            }
            if (isOut)
            {
                CadUtil.Exp.sel.OutMsg($"\r\n处理 {objs.Count} / {objs.Count} --> {title}");
            }
        }

        // 裁剪器
        public static void RunZJ(List<ObjDat> objs, ZJConf conf)
        {
            // A step of 1 prints a progress line for every object.
            jcblq检查遍历器(objs, "裁剪器启动", delegate (ObjDat obj) { SuperZJ.RunZJ(obj, conf); }, 1, true);
        }

        // 注记器
        public static void RunZJ(ObjDat obj, ZJConf conf)
        {
            // 第一步，获取图形信息
            CurDatConf cd = new CurDatConf();

            // 图框
            cd.外图框 = new ObjDat(obj.Version.box.GetPs());
            cd.内图框 = new ObjDat(obj.Version.box.GetPs());
            cd.版面区 = obj.Version.box;
            cd.图框输出范围 = obj.Version.box;
            cd.版面区加留白 = obj.Version.box;

            // Trim parameters take the outer frame as the working trim object and the inner frame
            // as the next one.
            CurPar n = new CurPar();
            n.WorkingTrimObject = cd.外图框;
            n.NextTrimObject = cd.内图框;

            n.当前裁剪对象 = obj;
            n.图框输出范围 = obj.Version.box;

            // 裁剪图像
            n.图形裁剪范围 = obj.Version.box;

            // 不规则裁剪
            n.地块不规则裁剪_原始 = obj.Version.box.GetPs();
            // The irregular-trim source and target are both the box outline.
            n.地块不规则裁剪_目标 = obj.Version.box.GetPs();

            List<ZJobjs> objs = new List<ZJobjs>();
            // One curve set holding only this object's entity, tagged as the main graphic; every
            // Draw call below receives this same set, and each is passed jj = 1.
            curOp allC = new curOp(new List<curDat>());
            {
                curDat ds = new curDat(obj.en, new List<Entity> { obj.en });
                ds.codeObjDat = obj;
                ds.curs2 = new List<curOKDat>();

                curOKDat ok = new curOKDat(obj.en, curType.主图形, obj, false);
                ds.curs2.Add(ok);
                allC.curs.Add(ds);
            }

            double jj = 1;
            foreach (var item in conf.单行注记)
            {
                ZJobjs zJobjs = new ZJobjs();
                zJobjs.CutDraws = item.Draw(cd, allC, jj);
                zJobjs.防压盖优先级 = item.定位.压盖级别;
                objs.Add(zJobjs);
            }

            foreach (var item in conf.多行注记)
            {
                ZJobjs zJobjs1 = new ZJobjs();
                zJobjs1.CutDraws = item.Draw(cd, allC, jj);
                zJobjs1.防压盖优先级 = item.定位.压盖级别;
                objs.Add(zJobjs1);
            }

            foreach (var item in conf.分子分母)
            {
                ZJobjs zJobjs2 = new ZJobjs();
                zJobjs2.CutDraws = item.Draw(cd, allC, jj);
                zJobjs2.防压盖优先级 = item.定位.压盖级别;
                objs.Add(zJobjs2);
            }

            foreach (var item in conf.分子分母面积)
            {
                ZJobjs zJobjs5 = new ZJobjs();
                zJobjs5.CutDraws = item.Draw(cd, allC, jj);
                zJobjs5.防压盖优先级 = item.定位.压盖级别;
                objs.Add(zJobjs5);
            }

            // Corner and along-line annotations also take the box centre as the grid point and a
            // null boxPar.
            Point3d2 pt网格 = obj.Version.box.CenV3d;
            boxPar boxPar = null;

            foreach (var item in conf.拐点注记)
            {
                ZJobjs zJobjs4 = new ZJobjs();
                zJobjs4.CutDraws = item.Draw(cd, allC, jj, n, pt网格, boxPar);
                zJobjs4.防压盖优先级 = item.定位.压盖级别;
                objs.Add(zJobjs4);
            }

            // 沿线标注压盖的专属更新
            bool isDel共线 = false;    // 如果九宫格有“共线不注记”的元素，则才需要遍历所有注记
                                       // 所以加这个是为了优化效率

            List<CurDrawDat> zjs = new List<CurDrawDat>();
            // Each along-line result is flagged isDel from its 共线不注记 setting and collected in zjs
            // for the collinear pass after the loop.
            foreach (var item in conf.沿线注记)
            {
                // Draw fills this list through ref with the distance segments it measured.
                List<MoveDisConfig.DistanceSegment> disPars = new List<MoveDisConfig.DistanceSegment>();
                if (item.注记.共线不注记)
                {
                    isDel共线 = true;
                }

                ZJobjs zJobjs3 = new ZJobjs();
                zJobjs3.CutDraws = item.Draw(cd, allC, jj, n, pt网格, boxPar, ref disPars, out curOKDat okDat, out ObjDat tabObj);
                foreach (CurDrawDat zd in zJobjs3.CutDraws)
                {
                    zd.isDel = item.注记.共线不注记;
                }

                zjs.AddRange(zJobjs3.CutDraws);

                zJobjs3.防压盖优先级 = item.定位.压盖级别;
                objs.Add(zJobjs3);

                // A table is drawn only when segments were produced and tables are enabled; its
                // first row is the header.
                if (disPars.Count > 0 && item.注记.is启用表格)
                {
                    List<List<tabDat>> qvalsList = new List<List<tabDat>>();
                    List<tabDat> qhead = item.注记.tab.GetTableHead();
                    qvalsList.Add(qhead);

                    List<MoveDisConfig.DistanceSegment> disParcs = new List<MoveDisConfig.DistanceSegment>();
                    // A segment with merged members is replaced by those members, so each member
                    // gets its own table row; other segments are used as they are.
                    foreach (var item1 in disPars)
                    {
                        if (item1.合并对象 != null)
                        {
                            disParcs.AddRange(item1.合并对象);
                            continue;
                        }
                        disParcs.Add(item1);
                    }

                    foreach (var item1 in disParcs)
                    {
                        // Each segment gets a fresh value row, and each cell's val is passed
                        // through that segment line's RunLab.
                        List<tabDat> qvals = item.注记.tab.GetTableVals();
                        foreach (var item2 in qvals)
                        {
                            item2.val = item1.LineObject.RunLab(item2.val);
                        }
                        qvalsList.Add(qvals);
                    }
                    item.注记.tab.Draw(qvalsList, cd, okDat, tabObj, jj, n, pt网格, boxPar, item);
                }
            }

            // 删掉共线的重复注记
            if (isDel共线)
            {
                // Groups results with AreCollinear; only groups of two or more can hold
                // duplicates.
                List<List<CurDrawDat>> groups = SkyExtensions.fz分组(zjs, AreCollinear);

                foreach (List<CurDrawDat> t in groups.Where(g => g.Count >= 2).ToList())
                {
                    // 按面积大小排序
                    LinqExp.SortSky(t, (x, y) => x.焦点对象.Version.Arem < y.焦点对象.Version.Arem);

                    // The first isDel item in the group is kept, every later isDel item has its
                    // entities deleted and isDelOK set, and items without isDel are never removed.
                    // For example, in [A false, B true, C true, D false], B stays, C is deleted
                    // and D stays.
                    bool something = false; // 做标记，记录是否需要删掉某线段
                    for (int i = 0; i < t.Count; i++)
                    {
                        bool isHas = something;
                        if (isHas)
                        {
                            if (t[i].isDel)
                            {
                                foreach (Entity deLine in t[i].objs)
                                {
                                    CadUtil.DelEn_(deLine);
                                }

                                t[i].isDelOK = true;
                            }
                            continue;
                        }

                        // 首次找到共线的线段
                        if (t[i].isDel)
                        {
                            something = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Two plain results are collinear when the first two points of their distance lines are
        /// collinear within 0.0001. A plain result never matches a merged one. Two merged results
        /// match when they have the same count and each line of a is collinear with some line of b,
        /// which need not be a one-to-one pairing.
        /// </summary>
        internal static bool AreCollinear(CurDrawDat a, CurDrawDat b)
        {
            if (a.距离线_合并 == null && b.距离线_合并 == null)
            {
                V3dLine lineA = new V3dLine(a.距离线.Version.ps[0], a.距离线.Version.ps[1]);
                V3dLine lineB = new V3dLine(b.距离线.Version.ps[0], b.距离线.Version.ps[1]);
                return lineA.是否共线(lineB, 0.0001);
            }

            if (a.距离线_合并 == null || b.距离线_合并 == null)
            {
                return false;
            }

            if (a.距离线_合并.Count != b.距离线_合并.Count)
            {
                return false;
            }

            foreach (ObjDat la in a.距离线_合并)
            {
                bool found = false;
                foreach (ObjDat lb in b.距离线_合并)
                {
                    V3dLine lineA = new V3dLine(la.Version.ps[0], la.Version.ps[1]);
                    V3dLine lineB = new V3dLine(lb.Version.ps[0], lb.Version.ps[1]);
                    if (lineA.是否共线(lineB, 0.0001))
                    {
                        found = true;
                        break;
                    }
                }
                if (!found)
                {
                    return false;
                }
            }
            return true;
        }
    }
}
