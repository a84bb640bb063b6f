/*
 * Copies CAD entities that lie in a source region into a target region, clipping their geometry to
 * the source polygon and moving each kept coordinate to the same relative position inside the
 * target's bounding box. A Cur_ or Cur2_ call first stores the uniform scale from GetAutoZoomPar
 * in box.tagDouble, skips entities whose bounding boxes do not overlap the source box, and passes
 * each remaining entity to a Cut method. The new entities a Cut method returns have already been
 * added to the drawing through CadUtil.AddEn_; GetCur pairs them with their source entity, and the
 * pairs are gathered into one curOp. Shapes with vertices go through ClipByBox, which splits a
 * point list into the runs inside the polygon, and then through BoxMoveZoom; point-like and
 * bounded shapes are kept or dropped whole and moved by their centre.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using LanveRix;
using Autodesk.AutoCAD.Geometry;

using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;

using ValneBex;
using ValneBex.GisBase;

using LanveRix.Engine;
using LanveRix.Engine.CadDatOp;

using LanveRix.GisMath;

namespace LanriNex
{
    public class CurMath
    {
        /// <summary>
        /// Wraps the copies made from one source entity together with that entity. The source goes
        /// first in the curDat constructor, even though it is the second parameter here.
        /// </summary>
        public static LanriNex.curDat GetCur(List<Entity> ens, Autodesk.AutoCAD.DatabaseServices.Entity code)
        { 
            return new curDat(code,ens);
        }
        /// <param name="box">所有对象的整体范围</param>
        public static LanriNex.curOp Cur_(List<Autodesk.AutoCAD.DatabaseServices.Entity> ens, SortBox box, SortBox newBox, CurConfig cur)
        {
            // Uses each box's own corner points as the clipping polygon and as the target shape,
            // so the clip region is exactly the source box.
            return Cur_(ens, box, newBox, box.BoxPS, newBox.BoxPS, cur);
        }
        /// <summary>
        /// Chooses a Cut method by exact runtime type. A subclass of Line, Circle and so on does
        /// not match its base-type branch and falls through to CutOther.
        /// </summary>
        public static LanriNex.curOp Cur2_(List<Autodesk.AutoCAD.DatabaseServices.Entity> ens, SortBox box, SortBox newBox, Point3d2[] boxPS, Point3d2[] newBoxPS, CurConfig cur)
        {

            List<LanriNex.curDat> _curdats = new List<curDat>();
            // This must run before any Cut call, because the Cut methods read box.tagDouble for
            // line-type, text, circle and whole-entity scaling.
            box.tagDouble = GetAutoZoomPar(box, newBox);
            foreach (var en in ens)
            {
                // A quick bounding-box test with a 0.0001 tolerance. Entities that fail it add no
                // curDat at all, so the result can hold fewer entries than ens.
                if (box.包围盒是否重叠(new SortBox(en), 0.0001))
                {
                    if (en.GetType() == typeof(Autodesk.AutoCAD.DatabaseServices.DBPoint))
                    {
                        _curdats.Add(GetCur(CutPoint(en as Autodesk.AutoCAD.DatabaseServices.DBPoint, boxPS, newBoxPS, cur), en));
                    }
                    else if (en.GetType() == typeof(Autodesk.AutoCAD.DatabaseServices.DBText))
                    {
                        _curdats.Add(GetCur(CutText(en as Autodesk.AutoCAD.DatabaseServices.DBText, boxPS, newBoxPS, box, newBox, cur), en));
                    }
                    else if (en.GetType() == typeof(Autodesk.AutoCAD.DatabaseServices.Circle))
                    {
                        _curdats.Add(GetCur(CutCircle(en as Autodesk.AutoCAD.DatabaseServices.Circle, boxPS, newBoxPS, box, newBox, cur), en));
                    }
                    else if (en.GetType() == typeof(Autodesk.AutoCAD.DatabaseServices.Line))
                    {
                        _curdats.Add(GetCur(CutLine(en as Autodesk.AutoCAD.DatabaseServices.Line, boxPS, newBoxPS, box, newBox, cur), en));
                    }
                    else if (en.GetType() == typeof(Autodesk.AutoCAD.DatabaseServices.Polyline))
                    {
                        _curdats.Add(GetCur(CutPolyline(en as Autodesk.AutoCAD.DatabaseServices.Polyline, boxPS, newBoxPS, box, newBox, cur), en));
                    }
                    else
                    {
                        // Unlisted types are copied whole only when they fit inside box; they are
                        // never clipped.
                        _curdats.Add(GetCur(CutOther(en, box, newBox, cur), en));
                    }
                }
            }
            return new curOp(_curdats);// 初始化
        }
        /// <summary>
        /// General path: every overlapping entity goes through CutEntity, which reads its vertices
        /// through ObjDat instead of branching on the type.
        /// </summary>
        public static LanriNex.curOp Cur_(List<Autodesk.AutoCAD.DatabaseServices.Entity> ens, SortBox box, SortBox newBox, Point3d2[] boxPS, Point3d2[] newBoxPS, CurConfig cur)
        {

            List<LanriNex.curDat> _curdats = new List<curDat>();
            box.tagDouble = GetAutoZoomPar(box, newBox);
            foreach (var en in ens)
            {
                if (box.包围盒是否重叠(new SortBox(en), 0.0001))
                {
                    _curdats.Add(GetCur(CutEntity(en, boxPS, newBoxPS, box, newBox, cur), en));
                }
            }
            return new curOp(_curdats);// 初始化
        }
        /// <summary>
        /// Entities with two or more vertices are clipped into pieces, and each piece becomes its
        /// own clone. Entities with fewer vertices are either copied whole, moved by their
        /// bounding-box centre and scaled by tagDouble, or dropped.
        /// </summary>
        private static List<Autodesk.AutoCAD.DatabaseServices.Entity> CutEntity(Autodesk.AutoCAD.DatabaseServices.Entity entity, Point3d2[] boxPs, Point3d2[] newBoxPs, SortBox box, SortBox newBox, CurConfig config)
        {
            var _output = new List<Entity>();
    
            var _ver = new ObjDat(entity, false, true);
            _ver.ReadVer_(false);
            if (_ver.Version.ps.Count >= 2)
            {
                // Clipping is done in source coordinates, and only afterwards are the surviving
                // pieces mapped into the target box.
                var _newPss = BoxMoveZoom(ClipByBox(_ver.Version.ps, boxPs), boxPs, newBoxPs);
                foreach (var _newps in _newPss)
                {
                    // One clone is made per clipped piece, so a shape cut by the polygon into
                    // three runs yields three entities.
                    var _newEn = (entity as ICloneable).Clone() as Entity;
                    CadUtil.AddEn_(_newEn);
                    var _vernew = new ObjDat(_newEn, true, true);

                    // The piece's vertices replace the cloned vertex list, and SaveVer_ writes
                    // them back to the new entity.
                    _vernew.Version.ps = _newps;
                    _vernew.Version.SaveVer_();
                    var _closeed = false;
                    // A piece whose first and last points coincide within 0.000001 is marked
                    // closed; otherwise the clone is opened, even if the source was closed.
                    if (GeometryMath.Distance2(_newps[0], _newps[_newps.Count - 1]) < 0.000001)
                    {
                        _closeed = true;
                    }
                    if (_vernew.en is Polyline)
                    {
                        Polyline _tempPl = _vernew.en as Polyline;
                        _tempPl.Closed = _closeed;

                        if (entity is Polyline)
                        {
                            Polyline _p = entity as Polyline;
                            var _width = _p.ConstantWidth;
                            try
                            {
                                // The width is copied only when the source width is positive and
                                // differs. AutoCAD rejects some width changes, so that exception
                                // is caught and reported on the console instead of stopping the
                                // copy.
                                if (_tempPl.ConstantWidth != _p.ConstantWidth
                                    && _p.ConstantWidth > 0.0)
                                _tempPl.ConstantWidth = _p.ConstantWidth;
                            }
                            catch (Autodesk.AutoCAD.Runtime.Exception ex)
                            {
                                RalvoDor.CadConsole.Print("存在负宽度，不能修改宽度");
                            }
                            // Line-type scale grows with the geometric scale. For example, with
                            // tagDouble 0.5 a linetype scale of 2 becomes 1, so dash patterns keep
                            // their look relative to the shrunken shape.
                            _tempPl.LinetypeScale = _tempPl.LinetypeScale * box.tagDouble;
                        }
                        if (entity is Polyline2d)
                        {
                            Polyline2d _p = entity as Polyline2d;
                            _tempPl.ConstantWidth = _p.DefaultStartWidth;
                            _tempPl.LinetypeScale = _tempPl.LinetypeScale * box.tagDouble;
                        }



                    }
                    // 2D polylines take both default widths from the source unchanged; only the
                    // linetype scale follows tagDouble.
                    if (_vernew.en is Polyline2d)
                    {
                        Polyline2d _tempPl = _vernew.en as Polyline2d;
                        _tempPl.Closed = _closeed;
                        Polyline2d _p = entity as Polyline2d;
                        _tempPl.DefaultStartWidth = _p.DefaultStartWidth;
                        _tempPl.DefaultEndWidth = _p.DefaultEndWidth;
                        _tempPl.LinetypeScale = _tempPl.LinetypeScale * box.tagDouble;
                    }
                    if (_vernew.en is Polyline3d)
                    {
                        Polyline3d _tempPl = _vernew.en as Polyline3d;
                        _tempPl.Closed = _closeed;
                        _tempPl.LinetypeScale = _tempPl.LinetypeScale * box.tagDouble;
                    }

                    _output.Add(_vernew.en);
                }
            }
            else
            {
                // With no usable vertex list, the entity is kept only if LinesInPolygon accepts
                // the corners of its bounding box against the clip polygon.
                bool kk = GisMath.GisBool.LinesInPolygon(_ver.Version.box.GetPs().ToArray(), boxPs);
                if (kk)
                {
                    var _newEn = (entity as ICloneable).Clone() as Entity;
                    CadUtil.AddEn_(_newEn);
                    // Only the centre is mapped through BoxMoveZoom; the size comes from Zoom with
                    // tagDouble, so the shape is not stretched unevenly even when the two boxes
                    // differ in aspect ratio.
                    var _newCenter = CurMath.BoxMoveZoom(_ver.Version.box.CenV3d, boxPs, newBoxPs);
                    MatrixOp.MoveToPoint(_newEn, _newCenter, false);
                    MatrixOp.Zoom(_newEn, box.tagDouble, false);
                    _output.Add(_newEn);
                }

            }
            return _output;
        }


        /// <summary>
        /// Reads vertices by index, so arc bulges are not part of the clipped point list. The
        /// precondition is at least one vertex, because _Ps[0] is read without a check.
        /// </summary>
        private static List<Autodesk.AutoCAD.DatabaseServices.Entity> CutPolyline(Polyline polyline, Point3d2[] boxPs, Point3d2[] newBoxPs, SortBox box, SortBox newBox, CurConfig config)
        {
            var _output = new List<Entity>();

            var _Ps = new List<Point3d2>();
            for (int i = 0;i < polyline.NumberOfVertices; i++)
            {
                var _ver = polyline.GetPoint3dAt(i);
                _Ps.Add(new Point3d2(_ver.X, _ver.Y, _ver.Z));
            }
            // An end point within 0.00001 of the start is snapped to an exact copy of it, so
            // ClipByBox's end-to-start merge sees a closed ring. An open-ended but Closed polyline
            // gets the start point appended instead.
            if(GeometryMath.Distance(_Ps[0], _Ps[_Ps.Count - 1]) < 0.00001)
            {
                _Ps[_Ps.Count - 1] = new Point3d2(_Ps[0]);
            }
            else if (polyline.Closed)
            {
                _Ps.Add(new Point3d2(_Ps[0]));
            }
            // Each clipped run becomes its own polyline clone, whose vertices ObjVer.SetPolyline
            // replaces before the clone is added.
            var _newPss = BoxMoveZoom(ClipByBox(_Ps, boxPs), boxPs, newBoxPs);
            foreach (var _newps in _newPss)
            {
                var _newEn = (polyline as ICloneable).Clone() as Polyline;
                ObjVer.SetPolyline(_newEn, _newps);
                CadUtil.AddEn_(_newEn);
                _output.Add(_newEn);
            }
            return _output;
        }

        /// <summary>
        /// Copies the entity whole or not at all; there is no partial clipping.
        /// </summary>
        private static List<Autodesk.AutoCAD.DatabaseServices.Entity> CutOther(Entity entity, SortBox box, SortBox newBox, CurConfig config)
        {
            var _output = new List<Entity>();
            var _box = new SortBox(entity);
            // The test is done on the entity's bounding box against box itself, not on the clip
            // polygon points used by the other Cut methods.
            if (box.是否包含(_box))
            {
                var _newEn = (entity as ICloneable).Clone() as Entity;
                CadUtil.AddEn_(_newEn);
                // Here the SortBox overload of BoxMoveZoom is used, so the centre is mapped
                // between the two boxes' extents.
                var _newCenter = CurMath.BoxMoveZoom(_box.CenV3d, box, newBox);
                MatrixOp.MoveToPoint(_newEn, _newCenter, false);
                MatrixOp.Zoom(_newEn, box.tagDouble, false);
                _output.Add(_newEn);
            }

            return _output;
        }

        /// <summary>
        /// A point is kept only if its position lies inside the clip polygon; otherwise the list
        /// comes back empty.
        /// </summary>
        private static List<Autodesk.AutoCAD.DatabaseServices.Entity> CutPoint(Autodesk.AutoCAD.DatabaseServices.DBPoint point, Point3d2[] boxPs, Point3d2[] newBoxPs, CurConfig config)
        {
            var _output = new List<Entity>();
            Point3d2 _newCenter;
            if (GetPointInPolygon(new Point3d2(point.Position.X, point.Position.Y), boxPs) != null)
            {
                var _newEn = point.Clone() as DBPoint;
                _newCenter = BoxMoveZoom(new Point3d2(point.Position.X, point.Position.Y), boxPs, newBoxPs);
                // The mapped position is written with Z = 0, so any source elevation is dropped.
                _newEn.Position = new Point3d(_newCenter.x, _newCenter.y, 0);
                CadUtil.AddEn_(_newEn);
                _output.Add(_newEn);
            }
            return _output;
        }

        /// <summary>
        /// Text is judged by the centre of its bounding box, resized, moved, and then kept only if
        /// the whole resized box fits the target polygon.
        /// </summary>
        private static List<Autodesk.AutoCAD.DatabaseServices.Entity> CutText(Autodesk.AutoCAD.DatabaseServices.DBText text, Point3d2[] boxPs, Point3d2[] newBoxPs, SortBox box, SortBox newBox, CurConfig config)
        {
            var _output = new List<Entity>();
            var _sb = new SortBox(text as Autodesk.AutoCAD.DatabaseServices.Entity);
            Point3d2 _newCenter;

            // The inside test uses only the centre, so text that straddles the source edge still
            // goes on to the fit check.
            if(GetPointInPolygon(new Point3d2(_sb.CenV3d), boxPs) != null)
            {
                Point3d2 _v = new Point3d2(_sb.CenV3d);


                var _newEn = text.Clone() as DBText;

                // If setting the scaled height throws, the exception is swallowed and the clone
                // keeps its original height.
                if (config.isTextZoom)
                {
                    try
                    {
                        _newEn.Height = _newEn.Height * box.tagDouble;
                    }
                    catch (System.Exception e1)
                    {

                    }
                }
                else
                {
                    // Fixed rule instead of the box scale: with height 2.5, textZoom 0.5 and
                    // TextZoomAddNum 1, the new height is 2.5 × 0.5 + 1 = 2.25.
                    _newEn.Height = _newEn.Height * config.textZoom + config.TextZoomAddNum;
                }

                // The text is added before it is moved, so a text that fails the fit check below
                // has to be removed with DelEn_.
                CadUtil.AddEn_(_newEn);
                _newCenter = BoxMoveZoom(_v, boxPs, newBoxPs);
                MatrixOp.MoveToPoint(_newEn, _newCenter, false);
                // 扩展 包络 有可能会超出去
                SortBox _newSb = new SortBox(_newEn as Entity);


                // Kept only if all corners of the resized text's box survive clipping as one set
                // of points; the fit is checked against the target polygon after the text is
                // moved, and a text that would spill over is deleted again, because it was already
                // added.
                if(CoreSYS.ListCounter.GetListListCount(ClipByBox(_newSb.BoxPS.ToList(), newBoxPs)) == _newSb.BoxPS.Length)
                {
                    _output.Add(_newEn);
                }
                else
                {
                    CadUtil.DelEn_(_newEn);
                }

            }

            return _output;
        }

        /// <summary>
        /// A circle is kept whole when its centre is inside the clip polygon. It is never trimmed,
        /// so part of it can lie outside the target.
        /// </summary>
        private static List<Autodesk.AutoCAD.DatabaseServices.Entity> CutCircle(Autodesk.AutoCAD.DatabaseServices.Circle circle, Point3d2[] boxPs, Point3d2[] newBoxPs, SortBox box, SortBox newBox, CurConfig config)
        {
            var _output = new List<Entity>();
            Point3d2 _newCenter;
            if (GetPointInPolygon(new Point3d2(circle.Center.X, circle.Center.Y,0.0), boxPs) != null)
            {
                Circle _newEn = circle.Clone() as Circle;
                // For example, radius 10 with tagDouble 0.5 gives 5. Otherwise, radius ×
                // circelZoom + CircelZoomAddNum is used.
                if (config.isCircelZoom)
                {
                    _newEn.Radius = _newEn.Radius * box.tagDouble;
                }
                else
                {
                    _newEn.Radius = _newEn.Radius * config.circelZoom + config.CircelZoomAddNum;
                }


                // The centre is mapped with Z = 0, and the circle is added only after it has been
                // moved and resized.
                _newCenter = BoxMoveZoom(new Point3d2(circle.Center.X, circle.Center.Y),boxPs,newBoxPs);
                MatrixOp.MoveToPoint(_newEn, _newCenter, false);
                CadUtil.AddEn_(_newEn);
                _output.Add(_newEn);
            }
            return _output;
        }

        /// <summary>
        /// The line is clipped as a two-point list at Z = 0. For a box from (0,0) to (10,10), the
        /// line (-5,5)→(5,5) becomes the single piece (0,5)→(5,5).
        /// </summary>
        private static List<Autodesk.AutoCAD.DatabaseServices.Entity> CutLine(Autodesk.AutoCAD.DatabaseServices.Line line, Point3d2[] boxPs, Point3d2[] newBoxPs, SortBox box, SortBox newBox, CurConfig config)
        {
            var _output = new List<Entity>();
            var _Ps = new List<Point3d2>() { new Point3d2(line.StartPoint.X, line.StartPoint.Y, 0), new Point3d2(line.EndPoint.X, line.EndPoint.Y, 0) };
            var _newPss = BoxMoveZoom(ClipByBox(_Ps, boxPs), boxPs, newBoxPs);
            foreach(var _newps in _newPss)
            {
                var _newEn = line.Clone() as Autodesk.AutoCAD.DatabaseServices.Line;
                // Only pieces with exactly two points become lines; a piece with any other count
                // is skipped and its clone is not added.
                if (_newps.Count == 2)
                {
                    _newEn.StartPoint = new Point3d(_newps[0].x, _newps[0].y, 0);
                    _newEn.EndPoint = new Point3d(_newps[1].x, _newps[1].y, 0);
                    CadUtil.AddEn_(_newEn);
                    _output.Add(_newEn);
                }
            }
            return _output;
        }
        /// <summary>
        /// Returns the target-to-source ratios per axis: a 100×50 box and a 200×100 target give (2,
        /// 2).
        /// </summary>
        private static Point3d2 GetZoomRatio(SortBox box, SortBox newBox)
        {
            return new Point3d2(newBox.Width / box.Width, newBox.Height / box.Height);
        }
        /// <summary>
        /// Picks the smaller axis ratio so that a uniform scale fits both sides. For a 100×50
        /// source and a 200×50 target, the ratios are (2, 1), so the result is 1.
        /// </summary>
        public static double GetAutoZoomPar(SortBox box, SortBox newBox)
        {

            var _newmun = GetZoomRatio(box, newBox);
            if (_newmun.x > _newmun.y)
            {
                return _newmun.y;
            }
            return _newmun.x; // 根据宽度
        }
        /// <summary>
        /// The box overload clips against the box's corner points.
        /// </summary>
        private static System.Collections.Generic.List<System.Collections.Generic.List<ValneBex.GisBase.V3d>> ClipByBox(System.Collections.Generic.List<ValneBex.GisBase.V3d> points, LanveRix.Engine.CadDatOp.SortBox box)
        {
            return ClipByBox(points, box.GetPs().ToArray());
        }
        private static List<List<Point3d2>> ClipByBox(System.Collections.Generic.List<ValneBex.GisBase.V3d> points, List<Point3d2> boxPs)
        {
            return ClipByBox(points, boxPs.ToArray());
        }
        /// <summary>
        /// Splits a point path into the runs that lie inside the polygon or on its edge. Crossing
        /// points with the boundary are inserted where the path enters or leaves.
        /// </summary>
        private static List<List<Point3d2>> ClipByBox(List<Point3d2> points, Point3d2[] boxPs)
        {
            var box = boxPs.ToList();

            List<List<Point3d2>> _output = new List<List<Point3d2>>();
            // One tolerance, 0.001, serves the on-edge test, the corner test, the crossing search
            // and the run-merge check.
            double _ze = 0.001;
            var _all = true;
            var _curlist = new List<Point3d2>();
            int _kai = 0;
            // First pass: a point counts as inside when it is on an edge, within the polygon, or
            // within tolerance of a corner. The first point that is none of these stops the scan.
            for (int i = 0; i < points.Count; i++)
            {
                if (
                    !GisMath.GisBool.PointInLines2(box, points[i], _ze) 
                    && !GisMath.GisBool.PointInPolygon(points[i], boxPs)
                    )
                {
                    bool _cc = false;
                    foreach (var _box in boxPs)
                    {
                        if (GeometryMath.Distance2(_box, points[i]) < _ze)
                        {
                            _cc = true;
                            break;
                        }
                    }
                    if (!_cc)
                    {
                        _all = false;
                        break;
                    }
                }
            }
            // When every point passes, the input list itself is returned as the only run, with no
            // copy and no crossings added.
            if (_all)
            {
                var _ou = new List<List<Point3d2>>();
                _ou.Add(points);
                return _ou; 
            }
            else
            {
                _curlist = new List<Point3d2>();
                // Second pass, with _kai as state: 0 before any point, 1 after an inside point, -1
                // after an outside point. points[i - 1] is read only when _kai is not 0, so i is
                // at least 1 there.
                for (int i = 0; i < points.Count; i++)
                {
                    if (
                    GisMath.GisBool.PointInPolygon(points[i], boxPs)
                    || GisMath.GisBool.PointInLines2(box, points[i], _ze)
                    )
                    {
                        // Coming from outside, the entry crossing of the previous segment is added
                        // first, so the run starts on the boundary.
                        if (_kai == -1)
                        {
                            // 智能判断，从外入 从内出
                            var _mix = LineMath1.GetLineIntersectOne(boxPs, points[i - 1], points[i], _ze);
                            if (_mix != null)
                            {
                                _curlist.Add(_mix);
                            }

                        }
                        _curlist.Add(points[i]);
                        _kai = 1;
                    }
                    else
                    {
                        // Leaving the polygon: the exit crossing ends the current run, which is
                        // stored, and a new run begins.
                        if (_kai == 1)
                        {
                            // 智能判断，从外入 从内出
                            var _mix = LineMath1.GetLineIntersectOne(boxPs, points[i - 1], points[i], _ze);
                            if (_mix != null)
                            {
                                _curlist.Add(_mix);
                            }

                            else
                            {
                                var _mix2 = LineMath1.GetLineIntersectOne(boxPs, points[i - 1], points[i], _ze);
                            }


                            _output.Add(_curlist);
                            _curlist = new List<Point3d2>();

                        }

                        else if (_kai == -1)
                        {
                            // Both ends of this segment are outside, but it may pass through the
                            // polygon. Exactly two crossings are stored as a two-point run of
                            // their own; any other count adds nothing.
                            var _mixAll = LineMath1.GetLineIntersect(boxPs, points[i - 1], points[i], _ze);
                            if (_mixAll.Count == 2)
                            {
                                _output.Add(_mixAll);
                            }
                        }
                        // The path starts with _kai at 0, so a leading outside point adds no
                        // crossing; only later segments are checked against the boundary.
                        _kai = -1;
                    }
                }
                // A path that ends inside leaves an open run, which is stored here.
                if (_curlist.Count != 0)
                {
                    _output.Add(_curlist);
                }

                // In a closed ring that starts inside, the first run and the last run are halves
                // of one piece. When the first run starts where the last run ends, the first run,
                // minus its duplicate start point, is appended to the last run and then removed.
                if (_output.Count >= 2)
                {
                    List<Point3d2> _one = _output[0];
                    List<Point3d2> _end = _output[_output.Count - 1];
                    if (GeometryMath.Distance(_one[0], _end[_end.Count - 1]) < _ze)
                    {
                        for (int i = 1; i < _one.Count; i++)
                        {
                            _end.Add(_one[i]);
                        }
                        _output.RemoveAt(0);
                    }
                }
                return _output;
            }
        }

        /// <summary>
        /// Returns the point itself when it lies inside the box's corner polygon, and null
        /// otherwise; callers use it only as a yes/no test.
        /// </summary>
        private static Point3d2 GetPointInBox(Point3d2 point, SortBox box)
        {
            return GetPointInPolygon(point, box.BoxPS);
        }
        /// <summary>
        /// Returns the point itself when it lies inside the polygon, and null otherwise; callers
        /// use it only as a yes/no test.
        /// </summary>
        private static Point3d2 GetPointInPolygon(Point3d2 point, Point3d2[] polygon)
        {
            if (GisMath.GisBool.PointInPolygon(point, polygon))
            {
                return point;
            }
            return null;
        }
        /// <summary>
        /// 返回点在新范围中的对应位置
        /// </summary>
        /// <param name="v"></param>
        /// <param name="box">source</param>
        /// <param name="newbox">cover</param>
        /// <returns></returns>
        public static Point3d2 BoxMoveZoom(Point3d2 v, Point3d2[] box, Point3d2[] newbox)
        {
            // Each call builds two SortBox objects from the arrays, so the mapping uses the
            // bounding boxes of the polygons, not their exact shapes.
            return BoxMoveZoom(v, new SortBox(box), new SortBox(newbox));
        }
        /// <summary>
        /// Keeps the point's fractional position, with each axis mapped on its own.
        /// </summary>
        public static Point3d2 BoxMoveZoom(Point3d2 v, SortBox box, SortBox newbox)
        {
            try
            {
                // For example, v = (30,10) in a box from (0,0) sized 100×50 gives fractions 0.3
                // and 0.2. In a target from (1000,2000) sized 200×100, that maps to (1060, 2020).
                var _disx = (v.x - box.minX) / box.Width;
                double _disy;
                _disy = (v.y - box.minY) / box.Height;

                return new Point3d2(newbox.minX + newbox.Width * _disx, newbox.minY + newbox.Height * _disy);
            }
            catch (System.Exception e)
            {
                var _disx = (v.x - box.minX) / box.Width;
                var _disy = (v.y - box.minY) / box.Height;
                var _ver = new Point3d2(newbox.minX + newbox.Width * _disx, newbox.minY + newbox.Height * _disy);
                return null;
            }
        }
        /// <summary>
        /// Passes the boxes' corner arrays on, and these are turned back into SortBox objects for
        /// each point.
        /// </summary>
        public static List<Point3d2> BoxMoveZoom(List<Point3d2> vs, SortBox box, SortBox newbox)
        {
            return BoxMoveZoom(vs, box.BoxPS, newbox.BoxPS);
        }
        /// <summary>
        /// Maps each point in order; the output list has the same length as vs.
        /// </summary>
        public static List<Point3d2> BoxMoveZoom(List<Point3d2> vs, Point3d2[] box, Point3d2[] newbox)
        {
            var _output = new List<Point3d2>();
            for (int i = 0; i < vs.Count; i++)
            {
                _output.Add(BoxMoveZoom(vs[i], box, newbox));
            }
            return _output;
        }
        public static List<List<Point3d2>> BoxMoveZoom(List<List<Point3d2>> vs, SortBox box, SortBox newbox)
        {
            var _output = new List<List<Point3d2>>();
            for (int i = 0; i < vs.Count; i++)
            {
                _output.Add(BoxMoveZoom(vs[i], box, newbox));
            }
            return _output;
        }
        /// <summary>
        /// Maps every clipped run separately and keeps the runs in their order.
        /// </summary>
        public static List<List<Point3d2>> BoxMoveZoom(List<List<Point3d2>> vs, Point3d2[] box, Point3d2[] newbox)
        {
            var _output = new List<List<Point3d2>>();
            for (int i = 0; i < vs.Count; i++)
            {
                _output.Add(BoxMoveZoom(vs[i], box, newbox));
            }
            return _output;
        }
    }
}
