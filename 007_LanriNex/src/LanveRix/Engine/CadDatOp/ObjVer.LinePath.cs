/*
 * Groups a path's lines into four sides, north, east, south and west, and returns them as an
 * SZLine. BuildLoop drives the work: FindExtremeNode marks, for each direction, the group reaching
 * farthest that way; MergeNodeLines folds nearby groups of the same direction into the marked
 * ones; unmarked leftovers are absorbed by their predecessors; and a missing side is built from
 * lines taken from its two neighbours. The shared state is the Nodes list together with each
 * group's IsMarked flag and Index, and every merge renumbers Index. Finally TransferSideLines and
 * TrimSideLines shift runs of lines across each corner, north to east to south to west to north,
 * when the lines near a corner add up to more length facing the other side.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CoreSYS;
using ValneBex.GisBase;
using LanriNex.Engine;

namespace LanveRix.Engine.CadDatOp
{
    public partial class ObjVer : ObjBase
    {

        private partial class LinePath
        {
            /// <summary>
            /// Marks and returns the group of the given direction with the largest ReadSortValue.
            /// It returns null while max is still -1, which is the case when no group has that
            /// direction. Because -1 doubles as the "nothing yet" value, the first matching group
            /// always takes the first comparison. Ties keep the earlier group, since only a
            /// strictly larger value replaces it.
            /// </summary>
            public LineGroup FindMaxNode(szEnum direction)
            {
                int found = -1;
                double max = -1;
                for (int index = 0; index < Nodes.Count; index++)
                {
                    LineGroup node = Nodes[index];
                    if (node.Direction != direction)
                    {
                        continue;
                    }
                    if (max == -1 || max < ReadSortValue(node))
                    {
                        max = ReadSortValue(node);
                        found = index;
                    }
                }
                if (max == -1)
                {
                    return null;
                }
                Nodes[found].IsMarked = true;
                return Nodes[found];
            }

            /// <summary>
            /// Marks and returns the group of the given direction whose lines reach farthest that
            /// way: highest Y for north, lowest Y for south, lowest X for west and highest X for
            /// east. The first matching group seeds the extreme, and later groups replace it only
            /// when strictly beyond it, so ties keep the earlier group. It returns null, marking
            /// nothing, when no group has that direction.
            /// </summary>
            public LineGroup FindExtremeNode(szEnum direction)
            {
                double extreme = double.NaN, value = default(double);
                int found = -1;
                LineGroup node;
                for (int index = 0; index < Nodes.Count; index++)
                {
                    node = Nodes[index];
                    if (node.Direction != direction)
                    {
                        continue;
                    }
                    if (found == -1)
                    {
                        if (direction == szEnum.北)
                        {
                            extreme = V3dLine.GetMaxY(node.lines);
                        }
                        if (direction == szEnum.南)
                        {
                            extreme = V3dLine.GetMinY(node.lines);
                        }
                        if (direction == szEnum.西)
                        {
                            extreme = V3dLine.GetMinX(node.lines);
                        }
                        if (direction == szEnum.东)
                        {
                            extreme = V3dLine.GetMaxX(node.lines);
                        }
                        found = index;
                        continue;
                    }
                    value = 0d;
                    if (direction == szEnum.北)
                    {
                        value = V3dLine.GetMaxY(node.lines);
                    }
                    if (direction == szEnum.南)
                    {
                        value = V3dLine.GetMinY(node.lines);
                    }
                    if (direction == szEnum.西)
                    {
                        value = V3dLine.GetMinX(node.lines);
                    }
                    if (direction == szEnum.东)
                    {
                        value = V3dLine.GetMaxX(node.lines);
                    }
                    // North and east want a larger coordinate, south and west a smaller one. For
                    // example, for south with extremes 10 and then 7, the group at 7 wins.
                    if (direction == szEnum.北 || direction == szEnum.东)
                    {
                        if (extreme < value)
                        {
                            extreme = value;
                            found = index;
                        }
                    }
                    else if (extreme > value)
                    {
                        extreme = value;
                        found = index;
                    }
                }
                if (found == -1)
                {
                    return null;
                }
                Nodes[found].IsMarked = true;
                return Nodes[found];
            }

            /// <summary>
            /// Folds into node every group walked through OtherIndices, up to and including the
            /// first one that shares node's direction, then removes those groups and renumbers
            /// Index. If a marked group is met before such a match, the call ends with no change,
            /// so one marked side never swallows another. At most one merge happens per call, which
            /// is why BuildLoop repeats its calls until RunCount settles.
            /// </summary>
            void MergeNodeLines(LineGroup node, bool insertFirst = false)
            {
                if (node == null)
                {
                    return;
                }
                List<int> others = OtherIndices(node.Index, insertFirst);
                for (int d = 0; d < others.Count; d++)
                {
                    LineGroup other = Nodes[others[d]];
                    if (other.IsMarked)
                    {
                        return;
                    }
                    if (other.Direction != node.Direction)
                    {
                        continue;
                    }
                    List<LineGroup> merged = new List<LineGroup>();
                    for (int h = 0; h <= d; h++)
                    {
                        LineGroup item = Nodes[others[h]];
                        // With insertFirst each group is prepended in turn, so later groups end up
                        // before earlier ones: node [A] taking X and then Y becomes [Y, X, A].
                        // Without it the result is [A, X, Y].
                        if (insertFirst)
                        {
                            node.lines.InsertRange(0, item.lines);
                        }
                        else
                        {
                            node.lines.AddRange(item.lines);
                        }
                        merged.Add(item);
                    }
                    foreach (LineGroup item in merged)
                    {
                        Nodes.Remove(item);
                    }
                    // Index must match the list position again, because the next merge passes
                    // node.Index to OtherIndices.
                    for (int m = 0; m < Nodes.Count; m++)
                    {
                        Nodes[m].Index = m;
                    }
                    return;
                }
            }

            /// <summary>
            /// Returns the lines of the first marked group facing direction, or a new empty list
            /// when there is none. The group's own list is returned, so the transfers that follow
            /// edit the groups themselves.
            /// </summary>
            List<V3dLine> GetMarkedLines(szEnum direction)
            {
                foreach (LineGroup node in Nodes)
                {
                    if (node.Direction == direction)
                    {
                        if (node.IsMarked)
                        {
                            return node.lines;
                        }
                    }
                }
                return new List<V3dLine>();
            }

            /// <summary>
            /// Reshapes Nodes in place and returns an SZLine whose four sides are the lines of the
            /// marked groups.
            /// </summary>
            public SZLine BuildLoop()
            {
                List<LineGroup> sides = new List<LineGroup>();
                // The order north, east, south, west matters: corners keeps it, with nulls left in
                // place, and the gap filling below finds neighbours by position 0 to 3.
                sides.Add(FindExtremeNode(szEnum.北));
                sides.Add(FindExtremeNode(szEnum.东));
                sides.Add(FindExtremeNode(szEnum.南));
                sides.Add(FindExtremeNode(szEnum.西));
                List<LineGroup> corners = sides.ToList();

                if (sides.Count != 0)
                {
                    int count;
                    // Repeats until a pass leaves RunCount unchanged. Each pass drops null sides
                    // and sorts by one comparer, merges into the first side by appending, then
                    // re-sorts by the other comparer and merges into the new first side by
                    // prepending.
                    do
                    {
                        count = RunCount;
                        LinqExp.DelNull(sides);
                        LinqExp.SortSky(sides, new LinqExp.SortPredicate<LineGroup>(ComparerCache.Default.CompareSortValue));
                        if (sides.Count == 0)
                        {
                            // This is reached when all four lookups returned null; the later loops
                            // then run over an empty list.
                            break;
                        }
                        MergeNodeLines(sides[0], false);
                        LinqExp.DelNull(sides);
                        LinqExp.SortSky(sides, new LinqExp.SortPredicate<LineGroup>(ComparerCache.Default.CompareSortValueWithHelper));
                        MergeNodeLines(sides[0], true);
                    }
                    while (count != RunCount);
                }

                // Next, every remaining side, in its sorted order, takes merges by appending and
                // by prepending until RunCount stops changing.
                int countBefore;
                do
                {
                    countBefore = RunCount;
                    foreach (LineGroup side in sides)
                    {
                        MergeNodeLines(side, false);
                        MergeNodeLines(side, true);
                    }
                }
                while (countBefore != RunCount);

                // Every unmarked group is folded into the group before it, with the first wrapping
                // to the last, until only marked groups remain. A group whose predecessor was
                // folded in the same pass waits for the next pass, which is why the loop
                // repeats.
                while (true)
                {
                    List<LineGroup> removed = new List<LineGroup>();
                    for (int j = 0; j < Nodes.Count; j++)
                    {
                        LineGroup node = Nodes[j];
                        if (node.IsMarked)
                        {
                            continue;
                        }
                        if (j != 0 && removed.Contains(Nodes[j - 1]))
                        {
                            continue;
                        }
                        if (j != 0)
                        {
                            Nodes[j - 1].lines.AddRange(node.lines);
                        }
                        else
                        {
                            Nodes[Nodes.Count - 1].lines.AddRange(node.lines);
                        }
                        removed.Add(node);
                    }
                    if (removed.Count == 0)
                    {
                        break;
                    }
                    foreach (LineGroup node in removed)
                    {
                        Nodes.Remove(node);
                    }
                    for (int n = 0; n < Nodes.Count; n++)
                    {
                        Nodes[n].Index = n;
                    }
                }

                corners.ToArray();
                // From here sides is the fixed north, east, south, west list again, with null
                // where FindExtremeNode found nothing, so each slot o stands for one direction.
                sides = corners;
                for (int o = 0; o < sides.Count; o++)
                {
                    if (sides[o] != null)
                    {
                        continue;
                    }
                    // Neighbours wrap around. For west (o = 3), previous is south (2) and next is
                    // north (0); for north (o = 0), previous is west (3).
                    int previous = o - 1;
                    if (previous == -1)
                    {
                        previous = 3;
                    }
                    int next = o + 1;
                    if (next == 4)
                    {
                        next = 0;
                    }
                    LineGroup previousSide = sides[previous];
                    LineGroup nextSide = sides[next];
                    if (previousSide != null && nextSide != null)
                    {
                        // A missing side is created only when both of its neighbours exist. It
                        // gets direction o + 1 and takes the previous side's last line and the
                        // next side's first line, each only when that neighbour's count check
                        // passes.
                        sides[o] = new LineGroup();
                        sides[o].Direction = (szEnum)(o + 1);
                        if (previousSide.lines.Count >= 2)
                        {
                            sides[o].lines.Add(previousSide.lines[previousSide.lines.Count - 1]);
                            previousSide.lines.RemoveAt(ReadSortRank(previousSide) - 1);
                        }
                        if (CountLines(nextSide.lines) >= 2)
                        {
                            sides[o].lines.Add(nextSide.lines[0]);
                            nextSide.lines.RemoveAt(0);
                        }
                    }
                    if (sides[o] == null)
                    {
                        continue;
                    }
                    // The new side is marked and added to Nodes so that GetMarkedLines finds it.
                    sides[o].IsMarked = true;
                    Nodes.Add(sides[o]);
                }

                // Corners are balanced in order: north into east, east into south, south into west
                // and west into north, all measured against the loop's total length.
                try
                {
                    SZLine loop = new SZLine { lines = Lines };
                    loop.北 = GetMarkedLines(szEnum.北);
                    loop.东 = GetMarkedLines(szEnum.东);
                    loop.南 = GetMarkedLines(szEnum.南);
                    loop.西 = GetMarkedLines(szEnum.西);
                    double total = loop.GetDisCout;
                    TransferSideLines(loop.北, loop.东, szEnum.北, szEnum.东, total);
                    TransferSideLines(loop.东, loop.南, szEnum.东, szEnum.南, total);
                    TransferSideLines(loop.南, loop.西, szEnum.南, szEnum.西, total);
                    TransferSideLines(loop.西, loop.北, szEnum.西, szEnum.北, total);
                    return loop;
                }
                catch (Exception)
                {
                    // If anything above throws, the sides are read again and the transfers rerun,
                    // with ReadDiscount giving the total. Because GetMarkedLines hands out the
                    // groups' own lists, any transfers finished before the throw have already
                    // changed them.
                    SZLine loop = new SZLine { lines = Lines };
                    loop.北 = GetMarkedLines(szEnum.北);
                    loop.东 = GetMarkedLines(szEnum.东);
                    loop.南 = GetMarkedLines(szEnum.南);
                    loop.西 = GetMarkedLines(szEnum.西);
                    double total = ReadDiscount(loop);
                    TransferSideLines(loop.北, loop.东, szEnum.北, szEnum.东, total);
                    TransferSideLines(loop.东, loop.南, szEnum.东, szEnum.南, total);
                    TransferSideLines(loop.南, loop.西, szEnum.南, szEnum.西, total);
                    TransferSideLines(loop.西, loop.北, szEnum.西, szEnum.北, total);
                    return loop;
                }
            }

            /// <summary>
            /// Examines the front of nextLines: a leading run of lines facing nextSide, followed by
            /// a run facing side. When the second run is longer, at least two lines follow it and
            /// the size check passes, both runs are appended to sideLines and cut from nextLines.
            /// </summary>
            void TrimSideLines(List<V3dLine> sideLines, List<V3dLine> nextLines, szEnum side, szEnum nextSide, double total)
            {
                sideLines.ToArray();
                nextLines.ToArray();
                double sideLength = 0, nextLength = 0;
                int nextEnd = -1, sideEnd = -1;
                // The scan stops at the first line that fits neither run. A list that starts with
                // a line facing side has no leading run, so the scan stops at once.
                for (int i = 0; i < nextLines.Count; i++)
                {
                    V3dLine line = nextLines[i];
                    if ((line.朝向四至 == nextSide) && sideEnd == -1)
                    {
                        nextLength = nextLength + line.Dis;
                        nextEnd = i;
                    }
                    else
                    {
                        if (line.朝向四至 != side || nextEnd == -1)
                            break;

                        sideLength = sideLength + line.Dis;
                        sideEnd = i;
                    }
                }
                if (nextEnd != -1)
                {
                    if (sideEnd != -1)
                    {
                        if (nextLength > 0)
                        {
                            // For example, an east list [E 2, N 3, N 4, E, E] with side north
                            // gives nextEnd 0, nextLength 2, sideEnd 2 and sideLength 7. Two lines
                            // follow the run and 7 > 2, head ends up empty, and so the move rests
                            // on length exceeding total * minRatio; the first three lines then go
                            // to the end of north.
                            if ((nextLines.Count - sideEnd - 1 > 1) && sideLength > nextLength)
                            {
                                List<V3dLine> head = nextLines.ToList();
                                // length is taken before head is cut, so it covers all of
                                // nextLines. After the cut, head holds only the lines before
                                // nextEnd, so head.Count equals nextEnd.
                                double length = V3dLine.GetDisCout(head);
                                head.RemoveRange(nextEnd, head.Count - nextEnd);
                                if (head.Count > 2 || length > total * minRatio)
                                {
                                    for (int index = 0; index <= sideEnd; index++)
                                    {
                                        sideLines.Add(nextLines[index]);
                                    }
                                    nextLines.RemoveRange(0, sideEnd + 1);
                                }
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Takes the tail of sideLines that starts at its first line facing nextSide. If, from
            /// that point on, the lines facing nextSide are longer in total than the lines facing
            /// side, and at least one line faces side, the tail moves to the front of nextLines.
            /// This happens only when more than two lines stay before the tail or the whole list is
            /// longer than total * minRatio.
            /// </summary>
            void TransferSideLines(List<V3dLine> sideLines, List<V3dLine> nextLines, szEnum side, szEnum nextSide, double total)
            {
                double nextLength = 0, sideLength = 0;
                int start = -1, last = -1;
                for (int i = 0; i < sideLines.Count; i++)
                {
                    V3dLine line = sideLines[i];
                    if (line.朝向四至 == nextSide)
                    {
                        if (start == -1 && last == -1)
                            start = i;
                        nextLength = nextLength + line.Dis;
                    }
                    else if (start != -1)
                    {
                        last = i;
                        if (line.朝向四至 == side)
                        {
                            sideLength = sideLength + line.Dis;
                        }
                    }
                }
                // For example, north lines [N1, N2, N3, E1 5, N4 1, E2 4] with nextSide east give
                // start 3, nextLength 9 and sideLength 1. head keeps N1 to N3, so E1, N4 and E2
                // move to the start of east.
                if (start != -1 && sideLength > 0 && nextLength > sideLength)
                {
                    List<V3dLine> head = sideLines.ToList();
                    double length = V3dLine.GetDisCout(head);
                    head.RemoveRange(start, head.Count - start);
                    if (head.Count > 2 || length > total * minRatio)
                    {
                        // Inserting from the last index down to start keeps the moved lines in
                        // their original order at the front of nextLines.
                        for (int index = sideLines.Count - 1; index >= start; index--)
                        {
                            nextLines.Insert(0, sideLines[index]);
                        }
                        sideLines.RemoveRange(start, sideLines.Count - start);
                    }
                }

                // Runs afterwards so the front of nextLines, including any tail just moved there,
                // can hand a run back to sideLines.
                TrimSideLines(sideLines, nextLines, side, nextSide, total);
            }
        }
    }


}
