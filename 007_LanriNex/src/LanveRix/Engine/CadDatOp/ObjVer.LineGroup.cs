/*
 * Splits an ordered ring of V3dLine edges into runs of edges that share the same 朝向四至 facing, and
 * picks one of four direction labels for a value by comparing it with four stored bounds.
 * LinePath's constructor does the run work in order: it cuts the edges into LineGroup runs through
 * AppendOrSplit, folds runs shorter than 0.3 into a neighbour, inserts at most one corner run
 * built from two adjacent runs by MergeRuns, then numbers the runs. Neither LinePath nor LineGroup
 * uses BoundSet, whose ResolveLabel places a value inside, below or above the bounds, falling back
 * to the nearest bound.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.ApplicationServices;
using System.IO.Compression;

using ValneBex.GisBase;
using System.Windows.Forms;
using CoreSYS;
namespace LanveRix.Engine.CadDatOp
{
    public partial class ObjVer : ObjBase
    {

        /// <summary>
        /// Holds four integer bounds in the order Bounds returns them and picks a direction label
        /// from them; DatFile is only stored here.
        /// </summary>
        class BoundSet
        {
            //板块的四至值
            public int FirstBound, SecondBound, ThirdBound, FourthBound;
            //板块Dat文件
            public ObjDat DatFile;

            //左下_右下_右上_左上
            public int[] Bounds
            {
                get
                {
                    // A new array is built on each read, so writing into it leaves the bound
                    // fields unchanged.
                    return new int[] { FirstBound, SecondBound, ThirdBound, FourthBound };
                }
            }


            //是否恰好大于其中3个值
            public bool CheckLowerBand(int tr)
            {
                // Passing one of the bounds itself gives true only when that bound is strictly
                // greater than the other three, which is how ResolveLabel finds the largest bound.
                // With bounds 10, 20, 30, 40, both 40 and 35 give true.
                int count = 0;
                if (tr > FirstBound)
                {
                    count++;
                }
                if (tr > SecondBound)
                {
                    count++;
                }
                if (tr > ThirdBound)
                {
                    count++;
                }
                if (tr > FourthBound)
                {
                    count++;
                }

                if (count == 3)
                {
                    return true;
                }

                return false;
            }

            //是否恰好小于其中3个值
            public bool CheckUpperBand(int tr)
            {
                // Passing a bound gives true only when it is strictly smaller than the other
                // three, so a tie for the minimum gives false.
                int count = 0;
                if (tr < FirstBound)
                {
                    count++;
                }
                if (tr < SecondBound)
                {
                    count++;
                }
                if (tr < ThirdBound)
                {
                    count++;
                }
                if (tr < FourthBound)
                {
                    count++;
                }

                if (count == 3)
                {
                    return true;
                }

                return false;
            }

            /// <summary>
            /// After the swap only the smaller of a and b is tested, and the first rule below that
            /// matches gives the label.
            /// </summary>
            public string ResolveLabel(int a, int b)
            {
                int[] aArr = Bounds;
                int gfph = 1000000;
                int gfphIndex = 0;

                if (a > b)
                {
                    CoreSYS.ListCounter.Swap(ref a, ref b);
                }

                // The ranges are half-open, so a value equal to a bound belongs to the range that
                // starts there. With bounds 10, 20, 30, 40 and a of 25, 南 is returned.
                if (a >= FirstBound && a < SecondBound)
                {
                    return "东";
                }
                if (a >= SecondBound && a < ThirdBound)
                {
                    return "南";
                }
                if (a >= ThirdBound && a < FourthBound)
                {
                    return "西";
                }
                if (a >= FourthBound && a < FirstBound)
                {
                    return "北";
                }

                // For a value below the strict minimum bound, the label is that of the range
                // ending at that bound. With bounds 10, 20, 30, 40 and a of 5, FirstBound is the
                // minimum and 北 is returned.
                if (CheckUpperBand(FirstBound) && a < FirstBound)
                {
                    return "北";
                }
                if (CheckUpperBand(SecondBound) && a < SecondBound)
                {
                    return "东";
                }
                if (CheckUpperBand(ThirdBound) && a < ThirdBound)
                {
                    return "南";
                }
                if (CheckUpperBand(FourthBound) && a < FourthBound)
                {
                    return "西";
                }

                // For a value at or above the strict maximum bound, the label is that of the range
                // starting at it. With bounds 10, 20, 30, 40 and a of 45, 北 is returned.
                if (CheckLowerBand(FirstBound) && a >= FirstBound)
                {
                    return "东";
                }
                if (CheckLowerBand(SecondBound) && a >= SecondBound)
                {
                    return "南";
                }
                if (CheckLowerBand(ThirdBound) && a >= ThirdBound)
                {
                    return "西";
                }
                if (CheckLowerBand(FourthBound) && a >= FourthBound)
                {
                    return "北";
                }

                // This is reached when no rule matched, for example when two bounds tie for the
                // minimum. The nearest bound wins, with the lower index winning on equal distance,
                // and distances of 1000000 or more leave index 0.
                for (int i = 0; i < aArr.Length; i++)
                {
                    int distance = Math.Abs(aArr[i] - a);
                    if (distance < gfph)
                    {
                        gfph = distance;
                        gfphIndex = i;
                    }
                }

                // Index 0 falls to the default and gives 东, the label of the range that starts at
                // FirstBound.
                switch (gfphIndex)
                {
                    //处理四角的4点
                    case 1:
                        return "南";
                    case 2:
                        return "西";
                    case 3:
                        return "北";
                    default:
                        break;
                }
                return "东";
            }
        }

        //描述单一面状的类
        partial class LineGroup
        {

            /// <summary>
            /// Builds an empty run facing 东1; MergeRuns sets its facing afterwards.
            /// </summary>
            public LineGroup()
            {
            }

            /// <summary>
            /// 以一条边开始一段, 朝向取这条边的朝向
            /// </summary>
            public LineGroup(V3dLine a)
            {
                lines.Add(a);
                Direction = a.朝向四至;
            }

            /// <summary>
            /// Holds the run's edges in the order they were added; LinePath moves edges into and
            /// out of this list directly.
            /// </summary>
            public List<V3dLine> lines=new List<V3dLine>();
            
            /// <summary>
            /// Set by LinePath only after all folding and merging are done; until then it is -1.
            /// </summary>
            public int Index= -1;//顺序
            public szEnum Direction=szEnum.东1;
            public bool IsMarked;

            //添加一个边框
            //排除不同朝向到边
            //返回下一个
            public LineGroup AppendOrSplit(V3dLine a)
            {
                // The edge is added only when its facing equals this run's facing. Otherwise it
                // starts a new run that the caller must append, and this run is left unchanged.
                if (a.朝向四至 == Direction)
                {
                    lines.Add(a);
                    return null;
                }
                else
                {
                    return new LineGroup ( a);
                }
            }

            //获取边框四至字符串
            public static string DirectionName( szEnum a)
            {
                // Only 西3, 东1 and 北4 are matched; every other value, 南2 included, gives 南.
                switch (a)
                {
                    case szEnum.西3:
                        return "西";
                    case szEnum.东1:
                        return "东";
                    case szEnum.北4:
                        return "北";
                    default:
                      
                        break;
                }
                return "南";
            }

            //获取边框总长度
            public double TotalLength
            {
                get
                {
                    // Dis is summed afresh on each read, and an empty run gives 0.
                    double total = 0;
                    foreach (var item in lines)
                    {
                        total += item.Dis;
                    }
                    return total;
                }
            }

            //边框线数量
            public int SegmentCount
            {
                get
                {
                    return lines.Count;
                }
            }

            public override string ToString()
            {
                return (DirectionName(Direction) + "_" + TotalLength.ToString() + "_"+ Direction);
            }
            //边框线集合
            public V3dLine[] Segments
            {
                get
                {
                    // ToArray returns a new array, but the V3dLine objects in it are the same ones
                    // the run holds.
                    return lines.ToArray();
                }
            }
        }



        //描述面话的类
        partial class LinePath
        {
            //面状的类集合，一个图斑只管一环
            public List<LineGroup> Nodes;

            /// <summary>
            /// Keeps the list passed to the constructor, not a copy.
            /// </summary>
            public List<V3dLine> Lines;

            //面状数组
            public LineGroup[] RunArray
            {
                get
                {
                    return Nodes.ToArray();
                }
            }

            //面数量
            public int RunCount
            {
                get
                {
                    return Nodes.Count;
                }
            }

            double minRatio = 0.168;

            //获取除自身外的其他索引
            public List<int> OtherIndices(int tr, bool ty = false)
            {
                // Lists every other index in ring order, starting after tr and wrapping to 0: with
                // 5 runs and tr 2 the result is 3, 4, 0, 1. When ty is true, the list goes through
                // ListCounter.Invertj before it is returned.
                List<int> ra = new List<int>();
                for (int i = tr + 1; i < Nodes.Count; i++)
                {
                    ra.Add(i);
                }

                for (int i = 0; i < tr; i++)
                {
                    ra.Add(i);
                }
                if (ty == true)
                {

                    ra = ListCounter.Invertj(ra);
                }

                return ra;
            }
            //重组集合
            private LineGroup MergeRuns(LineGroup first, LineGroup second)
            {
                
                // Both runs must be at least 1 long and hold two or more edges, so each one still
                // has an edge left after giving one up.
                szEnum ncg=szEnum.东1;
                bool sdf1 = false;
                LineGroup merged = null;
                if (first.TotalLength < 1)
                {
                    return null;
                }
                else if (second.TotalLength < 1)
                {
                    return null;
                }
                if (first.lines.Count <= 1 || second.lines.Count <= 1)
                {
                    return null;
                }

                sdf1 = false;
                // Only two pairings produce a run: 西3 followed by 东1 gives a 北4 run, and 南2
                // followed by 北4 gives a 西3 run.
                if (first.Direction == szEnum.西3 && second.Direction == szEnum.东1)
                {
                    ncg = szEnum.北4;
                    sdf1 = true;
                }
                if (first.Direction == szEnum.南2 && second.Direction == szEnum.北4)
                {
                    ncg = szEnum.西3;
                    sdf1 = true;
                }

                merged = new LineGroup();
                if (sdf1)
                {
                    merged.Direction = ncg;
                    // The edges are moved, not copied, so each source run loses one edge and some
                    // of its TotalLength.
                    merged.lines.Add(first.lines[first.lines.Count - 1]);
                    first.lines.RemoveAt(first.lines.Count - 1);
                    merged.lines.Add(second.lines[0]);
                    second.lines.RemoveAt(0);

                    return merged;
                }
                return null;
            }

            //转换
            public LinePath(List<V3dLine> lines)
            {
                Nodes = new List<LineGroup>();
                Lines = lines;
                // With null or no edges, Nodes stays empty.
                if (lines == null || lines.Count == 0)
                {
                    return;
                }

                //创建第一个点
                Nodes.Add(new LineGroup(lines[0]));
                // The first run is labelled 南2 whatever lines[0] faces, so the following edges
                // join it only when they face 南2.
                Nodes[0].Direction = szEnum.南2;
                //循环添加
                for (int i = 1; i < lines.Count; i++)
                {
                    // Runs keep edge order, and adjacent runs differ in facing.
                    LineGroup next = Nodes[Nodes.Count - 1].AppendOrSplit(lines[i]);

                    if (next != null)
                    {
                        Nodes.Add(next);
                    }
                }

                //过滤钻头替换线
                for (int i = 0; i < Nodes.Count; i++)
                {
                    LineGroup current = Nodes[i];
                    // A short run's edges go to a neighbour, which keeps its own facing, and i--
                    // revisits the same index, which now holds the next run. A lone short run
                    // stays as it is.
                    if (current.TotalLength < 0.3)
                    {
                        if(i != 0)
                        {
                            Nodes[i - 1].lines.AddRange(current.lines);
                            Nodes.RemoveAt(i);
                            i--;

                        }
                        else if(i+ 1 < Nodes.Count)
                        {
                            // The first run has no previous run, so its edges go in front of the
                            // next run's edges.
                            Nodes[i + 1].lines.InsertRange(0,current.lines);
                            Nodes.RemoveAt(i);
                            i--;
                        }

                    }
                }


                //赋值，为第二步筛选使用
                for (int i = 0; i < Nodes.Count; i++)
                {
                    LineGroup current = null;
                    LineGroup following = null;
                    // The last run is paired with the first, closing the ring.
                    if (Nodes.Count - 1 != i)
                    {
                        current = Nodes[i];
                        following = Nodes[i + 1];

                    }
                    else
                    {
                        current = Nodes[i];
                        following = Nodes[0];
                    }
                  

                    LineGroup merged = MergeRuns(current, following);
                    if (merged != null)
                    {
                        // For the last pair, i+1 equals Count, so the corner run goes at the end,
                        // built from the first run's first edge.
                        Nodes.Insert(i + 1, merged);

                        // Stopping here means at most one corner run is inserted, and the new run
                        // is never checked for merging.
                        break;
                    }
                    continue;
              
                }

                // Index matches each run's final position after folding and the corner insert.
                for (int i = 0; i < Nodes.Count; i++)
                {
                    Nodes[i].Index = i;
                }
            }
        }


    }
}
