/*
 * Turns the features of a ShapeOP layer into drawable pieces for the view rectangle held in a
 * DrawDat's Coor. The layer is given at construction and read by GetScanPointList, GetScanLineList
 * and GetScanPolygonList, each of which first checks the layer's geometry type and returns null on
 * a mismatch. Line and polygon features are split by GeometryChain into parts whose vertex arrays
 * go through GetScanLine, which appends visible two-point segments to a caller-owned list.
 * GetScanLine2 is an alternative that clips runs of vertices against the view border. Each output
 * item keeps the GetFeatureZD result and the feature's index in the layer.
 */
using System.Collections.Generic;
using ValneBex.GisBase;
using LanveRix.GisMath;
using System;

namespace LanveRix.Shape
{
    public class ShapeToBmp
    {
         /// <summary>
         /// Layer read by the three list methods; it stays null when the parameterless constructor
         /// is used.
         /// </summary>
         ShapeOP SHP;

         public ShapeToBmp(ShapeOP SHP)
         {
             this.SHP = SHP;
         }

         /// <summary>
         /// 获取显示的散点点串
         /// </summary>
         /// <param name="DD"></param>
         /// <returns></returns>
         public List<ScanPointDat> GetScanPointList(DrawDat DD)
         {
             // Only point layers are handled; any other type gives null rather than an empty list,
             // so callers must check for null.
             if (SHP.SHPType != skyGeometryType.wkbPoint)
                 return null;
             List<ScanPointDat> dl = new List<ScanPointDat>();

             for (int i = 0; i < SHP.Count; i++)
             {
                 V3d point=SHP.GetPoint(i);
                 // Strict comparisons, so a point lying exactly on the view border is left out;
                 // with x1 >= x2 or y1 >= y2 no point can pass.
                 if (point.x > DD.Coor.x1 && point.x < DD.Coor.x2 && point.y > DD.Coor.y1 && point.y < DD.Coor.y2)
                 {
                     // The layer index i is stored so a drawn point can be traced back to its
                     // feature.
                     dl.Add(new ScanPointDat(point, SHP.GetFeatureZD(i), i));
                 } 
             }
             return dl;
         }

         /// <summary>
         /// 将多点转换为多线段 
         /// </summary>
         /// <param name="ps">原始点串</param>
         /// <param name="DD">画图数据结构体</param>
         /// <param name="pl">输出点串</param>
         /// <returns>转换成功与否</returns>
         public bool GetScanLine(V3d[] ps, DrawDat DD,ref List<PointLine> pl)
         {
            global::GisMath.Matrix matrix = DD.Coor.ToMatrix();
            // The whole part is tested first, with the false flag; if it fails, pl is left
            // unchanged and false tells the caller to skip this part.
            if (global::GisMath.GisSelect.GeometryInMatrix(matrix, ps, false))
            {
                // Each consecutive vertex pair is tested on its own and kept as a separate
                // two-point PointLine; failing pairs are dropped, so the output can have gaps.
                // Results are appended to pl without clearing it, and true is returned even when
                // no pair was added.
                for (int j = 1; j < ps.Length; j++)
                {
                    if (global::GisMath.GisSelect.GeometryInMatrix(matrix, new V3d[] { ps[j - 1], ps[j] }))
                    {
                        List<V3d> l = new List<V3d>();
                        l.Add(ps[j - 1]);
                        l.Add(ps[j]);
                        pl.Add(new PointLine(l));
                    }
                }
                return true;
            }
            else
                return false;
        }

        public bool GetScanLine2(V3d[] ps, DrawDat DD, ref List<PointLine> pl)
        {
            global::GisMath.Matrix matrix = DD.Coor.ToMatrix();
            // Border of the view as a vertex array, used for every crossing computation below.
            V3d[] lines = matrix.ToLines();
            //判断是否在范围内
            if (global::GisMath.GisSelect.GeometryInMatrix(matrix, ps, false))
            {
                // IsInCanvas tells whether the previous vertex was inside, iStart marks where the
                // current inside run began, and IsFirst is true only while index 0 is handled.
                bool IsInCanvas = false;
                int iStart = 0;
                bool IsFirst = true;
                for (int i = 0; i < ps.Length; i++)
                {
                    if (global::GisMath.GisSelect.GeometryInMatrix(matrix, new V3d[] { ps[i] }))
                    {
                        if (!IsInCanvas)
                        {
                            IsInCanvas = true;
                            iStart = i;
                            // A lone inside vertex at the end of the array, entered from outside:
                            // emit the piece from the entry crossing, or the previous vertex if no
                            // crossing is returned, to that vertex.
                            if (!IsFirst && i == ps.Length - 1)
                            {
                                List<V3d> vList = new List<V3d>();
                                V3d pInt = LineMath1.PointToPolygonIntersect(lines, ps[i - 1], ps[i]);
                                if (pInt != null)
                                {
                                    vList.Add(pInt);
                                }
                                else
                                {
                                    vList.Add(ps[i - 1]);
                                }
                                vList.Add(ps[i]);
                                if (vList.Count >= 2)
                                {
                                    pl.Add(new PointLine(vList));
                                }
                            }
                            // Set to false, since a previous point now exists and later segments
                            // outside the view are searched for crossings.
                            IsFirst = false;
                        }
                        else if (i == ps.Length - 1)
                        {
                            List<V3d> vList = new List<V3d>();
                            if (iStart > 0)
                            {
                                V3d vS1 = ps[iStart - 1];
                                V3d vS2 = ps[iStart];
                                V3d vSInt = LineMath1.PointToPolygonIntersect(lines, vS1, vS2);
                                if (vSInt != null)
                                {
                                    vList.Add(vSInt);
                                }
                                else
                                {
                                    vList.Add(vS1);
                                }
                            }
                            for (int j = iStart; j < ps.Length; j++)
                            {
                                vList.Add(ps[j]);
                            }
                            pl.Add(new PointLine(vList));
                        }
                    }
                    else
                    {
                        // Leaving the view closes the run as entry crossing, inside vertices
                        // iStart..i-1, then exit crossing. Example: for A out, B in, C in, D out
                        // this emits [cross(A,B), B, C, cross(C,D)], with A or D used where no
                        // crossing is returned.
                        if (IsInCanvas)
                        {
                            IsInCanvas = false;
                            List<V3d> vList = new List<V3d>();
                            if (iStart > 0)
                            {
                                V3d vS1 = ps[iStart - 1];
                                V3d vS2 = ps[iStart];
                                V3d vSInt = LineMath1.PointToPolygonIntersect(lines, vS1, vS2);
                                if (vSInt != null)
                                {
                                    vList.Add(vSInt);
                                }
                                else
                                {
                                    vList.Add(vS1);
                                }
                            }
                            for (int j = iStart; j < i; j++)
                            {
                                vList.Add(ps[j]);
                            }

                            V3d pInt = LineMath1.PointToPolygonIntersect(lines, ps[i - 1], ps[i]);
                            if (pInt != null)
                            {
                                vList.Add(pInt);
                            }
                            else
                            {
                                vList.Add(ps[i]);
                            }
                            pl.Add(new PointLine(vList));
                        }
                        else
                        {
                            //判断画布和线的交点
                            if (IsFirst)
                            {
                                IsFirst = false;
                                continue;
                            }
                            List<V3d> vList = new List<V3d>();
                            // Collects the segment's crossings with the view border into vList.
                            LineMath1.PointToPolygonIntersect(lines, ps[i - 1], ps[i], ref vList);
                            // With fewer than two crossings found, the segment's end vertices are
                            // appended, so every outside-to-outside segment after index 0 adds a
                            // PointLine.
                            if (vList.Count < 2)
                            {
                                vList.Add(ps[i - 1]);
                                vList.Add(ps[i]);
                            }
                            //画出区域内的线
                            pl.Add(new PointLine(vList));
                        }
                    }
                }
                // True means the array passed the initial range test, not that any piece was
                // appended.
                return true;
            }
            else
                return false;
        }


        /// <summary>
        /// 将多线条转换为多线段
        /// </summary>
        /// <param name="DD">画图数据结构体</param>
        /// <returns>多线段</returns>
        public List<ScanLineDat> GetScanLineList(DrawDat DD)
        {
            // Accepts line strings, linear rings and multi-line strings; other layer types give
            // null.
            if (SHP.SHPType == skyGeometryType.wkbLineString || SHP.SHPType == skyGeometryType.wkbLinearRing || SHP.SHPType == skyGeometryType.wkbMultiLineString)
            {
                List<ScanLineDat> dl = new List<ScanLineDat>();
                for (int i = 0; i < SHP.Count; i++)
                {
                    GeometryChain gc = GeometryChain.GetGeometryChain(SHP.GetGeometry(i));
                    // Features whose chain cannot be built are skipped.
                    if (gc != null)
                    {
                        foreach (OSGeo.OGR.Geometry g in gc.GetGeometryList())
                        {                            
                            // A fresh list per part, so a multi-part feature yields one
                            // ScanLineDat per passing part, all sharing index i.
                            List<PointLine> pl = new List<PointLine>();
                            if (this.GetScanLine(ShapeOP.GetLine(g), DD, ref pl))
                            {
                                dl.Add(new ScanLineDat(pl, SHP.GetFeatureZD(i), i));
                            }
                        }
                    }
                }
                return dl;
            }
            return null;
        }

        /// <summary>
        /// 将多多边形转换为多线段
        /// </summary>
        /// <param name="DD">画图数据结构体</param>
        /// <returns>多线段</returns>
        public List<ScanLineDat> GetScanPolygonList(DrawDat DD)
        {
            // Only polygon layers are handled; others give null.
            if (SHP.SHPType != skyGeometryType.wkbPolygon)
                return null;
            List<ScanLineDat> dl = new List<ScanLineDat>();
            for (int i = 0; i < SHP.Count; i++)
            {
                bool drawed = false;
                // Unlike GetScanLineList, all parts of a feature share one list, so each feature
                // yields at most one ScanLineDat holding the outline segments of every passing
                // part.
                List<PointLine> pl = new List<PointLine>();
                GeometryChain gc = GeometryChain.GetGeometryChain(SHP.GetGeometry(i));
                if (gc != null)
                {
                    List<OSGeo.OGR.Geometry> gL = gc.GetGeometryList();
                    for (int j = 0; j < gL.Count; j++)
                    {
                        if (this.GetScanLine(ShapeOP.GetLine(gL[j]), DD, ref pl))
                            drawed = true;
                    }
                    // Added when at least one part passed GetScanLine, even if no segment was
                    // appended.
                    if (drawed)
                        dl.Add(new ScanLineDat(pl, SHP.GetFeatureZD(i), i));
                }
            }
            return dl;
        }
        /// <summary>
        /// Leaves SHP unset; GetScanLine and GetScanLine2 do not read SHP, while the list methods
        /// do.
        /// </summary>
        public ShapeToBmp()
        {
            
        }
    }
}
