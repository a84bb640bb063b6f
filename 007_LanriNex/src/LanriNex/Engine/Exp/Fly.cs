/*
 * Moves the AutoCAD view to framed entities, points or boxes and then flashes figures there. A
 * bounding box becomes a ZoomPoint whose x and y are the box center and whose z is the value later
 * handed to ZoomCenter. FlyObject merges the boxes of the given entities, clamps that value and
 * animates the view toward it in three steps via FlyPoint, which blocks until the animation ends.
 * FireObject then collects the readable entities, turns line weight display on for the duration if
 * it was off, and hands them with the ZoomPoint to FlyManager. The FlyFire overloads pair these
 * two stages, letting one set of objects frame the view while another is flashed. The flyPoint
 * family and CreatePoint first build invisible marker geometry around a point (small circles, a
 * cross and sometimes a solid hatch) to serve as either set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValneBex.GisBase;
using LanveRix.Engine.CadDatOp;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.DatabaseServices;
using LanveRix;
using Autodesk.AutoCAD.Interop;
using Autodesk.AutoCAD.Interop.Common;
using CoreSYS;
using RalvoDor;
using LanriNex.Engine.CadDatOp;
namespace LanriNex.Engine.Exp
{
    /// <summary>
    /// 飞行模块，用于视图飞行，飞行动画，飞行功能封装
    /// </summary>
    public partial class Fly
    {
        /// <summary>
        /// 闪烁结束后调用, 参数是闪烁过的对象
        /// </summary>
        public delegate void FireOKFun(List<Fdat> ids);

        /// <summary>
        /// 生成的飞行坐标对象，实例化时对象和对象的世界坐标角全部计算出存放到飞行坐标对象中
        /// </summary>
        /// <param name="box">实体的包裹矩形</param>
        /// <param name="zoomFactor">缩放比率，用于大致的调整飞行高度，直观感觉，默认100倍</param>
        public ZoomPoint BoxToFlyPoint(SortBox box, double zoomFactor = 100)
        {
            // The box center becomes x and y; z holds the zoom value that GotoPoint later passes
            // to ZoomCenter, not a drawing elevation.
            ZoomPoint vp = new ZoomPoint();
            vp.point.x = box.CenX;
            vp.point.y = box.CenY;

            // The tests are written as !(v > 0), so NaN counts as invalid just like zero or a
            // negative value. A non-positive factor, or a box with neither positive height nor
            // width, falls back to the configured zoom height and is flagged with isBoxZer.
            if (!(zoomFactor > 0) || (!(box.Height > 0) && !(box.Width > 0)))
            {
                vp.point.z = CadUtil.Exp.sv.缩放高度;
                vp.isBoxZer = true;
                return vp;
            }

            // The height alone is passed as the zoom height, so a box wider than the screen's
            // height-to-width ratio would spill off the sides. Such a box is given the height that
            // its width needs on this screen (width × pbs), so the width fits instead.
            double pbs = CadUtil.Exp.sv.屏幕纵横比;
            double pbsy = box.Height / box.Width;
            double fitHeight = box.Height;
            if (pbsy < pbs)
            {
                // Example: box 10 high and 40 wide gives pbsy 0.25. With a screen ratio of 0.75
                // the height to fit is 40*0.75 = 30 instead of 10; a flat box (zero height) is
                // fitted by its width the same way. A box with zero width gives an infinite pbsy,
                // which skips this step.
                fitHeight = box.Width * pbs;
            }
            // Factor 100 means the height equals the height to fit.
            vp.point.z = fitHeight * 100 / zoomFactor;
            // For the 10 by 40 box above, fitHeight 30 with factor 200 stores z = 15 and factor 50
            // stores z = 60, so a larger factor gives a smaller zoom value.
            vp.isBoxZer = false;

            return vp;
        }

        /// <summary>
        /// 世界坐标点到设置飞行高度和飞行区域的转换函数
        /// </summary>
        /// <param name="x">以x为核心</param>
        /// <param name="y">以y为核心</param>
        /// <param name="zoom">高度，不要负值</param>
        public void GotoPoint(double x, double y, double zoom,bool isUp=false)
        {
            // The COM application object is cast to IAcadApplication. ZoomCenter gets the center
            // at z 0 and receives zoom unchanged as its second argument; nothing here checks the
            // non-negative value the doc note asks for.
            object MyAc = CadUtil.appCom;
            ((IAcadApplication)MyAc).ZoomCenter(new double[] { x, y, 0 }, zoom);
           
            // isUp adds UpFly, which refreshes the application and re-activates the active
            // document after the zoom.
            if(isUp)
            {
                UpFly();
            }
        }

        public void GotoPoint(Point3d2 v, bool isUp = false)
        {
            // This form reads the zoom value from v.z, which is how ZoomPoint.point from
            // BoxToFlyPoint carries it.
            object MyAc = CadUtil.appCom;
            ((IAcadApplication)MyAc).ZoomCenter(new double[] { v.x, v.y, 0 }, v.z);

            if (isUp)
            {
                UpFly();
            }

        }

        /// <summary>
        /// 根据实体的定义飞行到指定的位置
        /// </summary>
        /// <param name="obj">实体定义</param>
        /// <param name="isUp">飞行后是否更新视口</param>
        public void GotoPoint(ObjDat obj, double zoom = 100,bool isUp = false)
        {
            // Here zoom is a zoom factor for BoxToFlyPoint, not the value passed to ZoomCenter. A
            // box with no positive size lands at the configured default height. The view jumps
            // straight there, without the FlyPoint animation.
            ZoomPoint v = BoxToFlyPoint(obj.Version.box, zoom);
            GotoPoint(v.point,isUp);
        }

        /// <summary>
        /// 根据实体的定义飞行到指定的位置
        /// </summary>
        /// <param name="obj">实体定义</param>
        /// <param name="isUp">飞行后是否更新视口</param>
        public void GotoPoint(List<ObjDat> obj, double zoom = 100, bool isUp = false)
        {
            // The list is merged into one SortBox, so the view frames all of the objects together.
            ZoomPoint v = BoxToFlyPoint(new SortBox(obj), zoom);
            GotoPoint(v.point, isUp);
        }

        /// <summary>
        /// 动画
        /// 世界坐标点飞行到设置飞行高度和飞行区域的转换函数
        /// </summary>
        /// <param name="x">以x为核心</param>
        /// <param name="y">以y为核心</param>
        /// <param name="zoom">高度，不要负值</param>
        /// <param name="isUp">飞行后是否更新视口</param>
        public void FlyPoint(double x, double y, double zoom,bool isUp = false)
        {
            // pe packs the target center and zoom value the same way as ZoomPoint.point, so its z
            // is interpolated along with x and y.
            Point3d2 pe = new Point3d2(x, y, zoom);
            // The start is the current screen center taken from settings; its z is moved toward
            // zoom just like x and y.
            Point3d2 p = CadUtil.Exp.sv.屏幕中心点;
            List<Point3d2> vs = new List<Point3d2>();
            // The move is split into p_d equal steps, and vs holds the intermediate points, the
            // last of which equals pe. Example: from (0, 0, 10) to (30, 60, 40) the steps are (10,
            // 20, 10), giving points (10, 20, 20), (20, 40, 30) and (30, 60, 40).
            int p_d = 3;
            double dx = (pe.x - p.x) / p_d;
            double dy = (pe.y - p.y) / p_d;
            double dz = (pe.z - p.z) / p_d;
            for (int i = 1; i <= p_d; i++)
                vs.Add(new Point3d2(p.x + (dx * i),
                    p.y + (dy * i),
                    p.z + (dz * i)));

            // Each EventTimer call with tick t shows vs[t - 1], so ticks are taken as counting
            // from 1, and a tick outside the list is ignored.
            FlyOp Fk = new FlyOp(p_d, 3);
            Fk.EventTimer += t =>
            {
                // Each view change runs inside CadUtil.LockCAD_t. Update is called after the lock
                // so the new view is drawn before the next tick.
                CadUtil.LockCAD_t(z =>
                  {

                      if (t - 1 < vs.Count)
                      {
                          if (vs[t - 1] != null)
                          {


                              GotoPoint(vs[t - 1], isUp);
                          }
                      }
                  }, true, true);
                ((IAcadApplication)CadUtil.appCom).Update();
                return false;
            };
            // isWait keeps FlyPoint from returning until the end handler has landed exactly on pe
            // and cleared the flag.
            bool isWait = true;
            Fk.EventTimeEnd += t =>
            {
                CadUtil.LockCAD_t(z =>
                {
                    GotoPoint(pe,isUp);
                    ((IAcadApplication)CadUtil.appCom).Update();
                }, true, true);

                isWait = false;
            };
            // Busy-waits while pumping events with OsHelper.DoEvents(0) between checks; FlyPoint
            // returns only after EventTimeEnd has fired.
            while (isWait)
            {
                OsHelper.DoEvents(0);
            }
            OsHelper.DoEvents(0);
        }

        /// <summary>
        /// 更新视图并激活当前文档
        /// </summary>
        public void UpFly()
        {
            ((IAcadApplication)CadUtil.appCom).Update();
            ((IAcadApplication)CadUtil.appCom).ActiveDocument.Activate();
            ((IAcadApplication)CadUtil.appCom).Update();
        }

        /// <summary>
        /// 根据点（点需要设置范围）创建飞行图形
        /// </summary>
        /// <returns>创建好的飞行</returns>
        public List<ObjDat> CreatePoint(double pyl=0.5, params Point3d2[] vs)
        {
            // Four objects are added per point in a fixed order: the circle, the horizontal line,
            // the vertical line, then the hatch. An empty vs yields an empty list.
            List<ObjDat> objDats = new List<ObjDat>();
            foreach (Point3d2 v in vs)
            {
                // A tiny invisible circle of radius 0.005 gives the hatch its boundary. The hatch
                // is built from the circle's ObjectId, so the circle has to exist first.
                ObjDat ObjDat_b = ObjDat.CreateCircle(delegate(Circle z)
                {
                    z.Layer = "0";
                    z.Center = new Point3d(v.x, v.y, 0);
                    z.Visible = false;
                    z.Radius = 0.005;
                });
                ObjDat hatchObj = null;

                // The hatch is created through CadUtil.TabOps.hatch with pattern SOLID on layer 0
                // and wrapped in an ObjDat.
                hatchObj = new ObjDat(CadUtil.TabOps.hatch.CreateHatch(ObjDat_b.en.ObjectId, "SOLID"
                                   , HatchType.预定义, 0, 1
                                   , "0", 7), false, false);

                // objy1 and objx1 form a cross through v, with arms reaching pyl each way. With
                // pyl 0.5 at (10, 20), objy1 runs from (9.5, 20) to (10.5, 20) and objx1 from (10,
                // 19.5) to (10, 20.5).
                ObjDat objy1 = ObjDat.CreateLine(delegate(Line z)
                  {
                      z.Layer = "0";
                      z.StartPoint = new Point3d(v.x-pyl, v.y, 0);
                      z.Visible = false;
                      z.EndPoint = new Point3d(v.x+pyl, v.y, 0);
                  });
                ObjDat objx1 = ObjDat.CreateLine(delegate(Line z)
                {
                    z.Layer = "0";
                    z.StartPoint = new Point3d(v.x, v.y-pyl, 0);
                    z.Visible = false;
                    z.EndPoint = new Point3d(v.x, v.y+pyl, 0);
                });
                objDats.Add(ObjDat_b);
                objDats.Add(objy1);
                objDats.Add(objx1);
                objDats.Add(hatchObj);
            }
            return objDats;
        }

        /// <summary>
        /// 把点转换为飞行模式飞向点的位置
        /// </summary>
        public void flyPoint(List<ObjDat> flyObjs, Point3d2 v, double zoom,double pyl=0.5)
        {
            // Here the marker circle's radius is half of pyl, so it sits inside the cross, and no
            // hatch is made.
            ObjDat ObjDat_b = ObjDat.CreateCircle(delegate(Circle z)
            {
                z.Layer = "0";
                z.Center = new Point3d(v.x, v.y, 0);
                z.Visible = false;
                z.Radius = pyl * 0.5;
            });

            ObjDat objy1 = ObjDat.CreateLine(delegate(Line z)
            {
                z.Layer = "0";
                z.StartPoint = new Point3d(v.x - pyl, v.y, 0);
                z.Visible = false;
                z.EndPoint = new Point3d(v.x + pyl, v.y, 0);
            });
            ObjDat objx1 = ObjDat.CreateLine(delegate(Line z)
            {
                z.Layer = "0";
                z.StartPoint = new Point3d(v.x, v.y - pyl, 0);
                z.Visible = false;
                z.EndPoint = new Point3d(v.x, v.y + pyl, 0);
            });

            // The view is framed on flyObjs alone, not on the marker, with isUp forced true. If no
            // entity in flyObjs can be read, FlyObject returns null and that null is handed on to
            // FireObject.
            var zoomPoint = FlyObject(flyObjs, zoom, true);
            List<ObjDat> flyObj = new List<ObjDat>();
            flyObj.Add(ObjDat_b);
            flyObj.Add(objy1);
            flyObj.Add(objx1);

            // Only the circle and the two lines are flashed, with isDel true.
            FireObject(flyObj, zoomPoint, true);
        }

        /// <summary>
        /// 把点转换为飞行模式飞向点的位置
        /// </summary>
        public void flyPoint(Point3d2 v, double zoom, double pyl = 0.5)
        {
            // This builds the same marker as one point of CreatePoint: a tiny circle, a SOLID
            // hatch and a cross with arms of pyl.
            ObjDat ObjDat_b = ObjDat.CreateCircle(delegate(Circle z)
            {
                z.Layer = "0";
                z.Center = new Point3d(v.x, v.y, 0);
                z.Visible = false;
                z.Radius = 0.005;
            });
            ObjDat hatchObj =null;

            hatchObj = new ObjDat(CadUtil.TabOps.hatch.CreateHatch(ObjDat_b.en.ObjectId, "SOLID"
                               , HatchType.预定义, 0, 1
                               , "0", 7), false, false);

            ObjDat objy1 = ObjDat.CreateLine(delegate(Line z)
            {
                z.Layer = "0";
                z.StartPoint = new Point3d(v.x - pyl, v.y, 0);
                z.Visible = false;
                z.EndPoint = new Point3d(v.x + pyl, v.y, 0);
            });
            ObjDat objx1 = ObjDat.CreateLine(delegate(Line z)
            {
                z.Layer = "0";
                z.StartPoint = new Point3d(v.x, v.y - pyl, 0);
                z.Visible = false;
                z.EndPoint = new Point3d(v.x, v.y + pyl, 0);
            });


            // The work goes through the shared CadUtil.Exp.fly instance, not this one. That
            // FlyFire overload frames and flashes the same four objects, with isDel and isUp both
            // true. With pyl 0.5 the marker box is 1 by 1; at a screen ratio of 0.75,
            // BoxToFlyPoint gives z = 1 * 100 / zoom.
            Fly fly = CadUtil.Exp.fly;
            List<ObjDat> flyObj = new List<ObjDat>();
            flyObj.Add(ObjDat_b);
            flyObj.Add(objy1);
            flyObj.Add(objx1);
            flyObj.Add(hatchObj);
            fly.FlyFire(flyObj, true, zoom, true);
        }

        /// <summary>
        /// 把点转换为飞行模式飞向点的位置
        /// </summary>
        public void flyPointp1p2(Point3d2 p1,Point3d2 p2,ObjDat obj, double zoom, double pyl = 0.5)
        {
            // Markers for both points are built: at p1 a tiny circle, a circle of radius pyl and a
            // cross; at p2 a tiny circle and a cross.
            ObjDat ObjDat_1 = ObjDat.CreateCircle(delegate(Circle z)
            {
                z.Layer = "0";
                z.Center = new Point3d(p1.x, p1.y, 0);
                z.Visible = false;
                z.Radius = 0.005;
            });

            Entity v1 = null;
           
            if (CadUtil.GetEn_(obj.en.ObjectId, OpenMode.ForWrite)!=null)
            {
                v1 = CadUtil.CopyEntity_(obj.en);
                v1.Visible = false;
            }
            
            ObjDat ObjDat1 = ObjDat.CreateCircle(delegate(Circle z)
            {
                z.Layer = "0";
                z.Center = new Point3d(p1.x, p1.y, 0);
                z.Radius = pyl;
                z.Visible = false;
               
            });
            ObjDat objy1 = ObjDat.CreateLine(delegate(Line z)
            {
                z.Layer = "0";
                z.StartPoint = new Point3d(p1.x - pyl, p1.y, 0);
                z.Visible = false;
                z.EndPoint = new Point3d(p1.x + pyl, p1.y, 0);
               
            });
            ObjDat objx1 = ObjDat.CreateLine(delegate(Line z)
            {
                z.Layer = "0";
                z.StartPoint = new Point3d(p1.x, p1.y - pyl, 0);
                z.Visible = false;
                z.EndPoint = new Point3d(p1.x, p1.y + pyl, 0);
               
            });
            ObjDat ObjDat_2= ObjDat.CreateCircle(delegate(Circle z)
            {
                z.Layer = "0";
                z.Center = new Point3d(p2.x, p2.y, 0);
                z.Visible = false;
                z.Radius = 0.005;
            });
            ObjDat objy2 = ObjDat.CreateLine(delegate(Line z)
            {
                z.Layer = "0";
                z.StartPoint = new Point3d(p2.x - pyl, p2.y, 0);
                z.Visible = false;
                z.EndPoint = new Point3d(p2.x + pyl, p2.y, 0);
              
            });
            ObjDat objx2 = ObjDat.CreateLine(delegate(Line z)
            {
                z.Layer = "0";
                z.StartPoint = new Point3d(p2.x, p2.y - pyl, 0);
                z.Visible = false;
                z.EndPoint = new Point3d(p2.x, p2.y + pyl, 0);
            
            });

            

            // All seven markers go to the shared CadUtil.Exp.fly as one set, so the view covers
            // both points. Example: p1 (0, 0), p2 (10, 0) and pyl 0.5 give a box 11 wide and 1
            // high. At a screen ratio of 0.75 that yields fitHeight 8.25 and z = 825 / zoom.
            Fly fly = CadUtil.Exp.fly;
            List<ObjDat> flyObj = new List<ObjDat>();
            flyObj.Add(ObjDat1);
            flyObj.Add(ObjDat_2);
            flyObj.Add(objy2);
            flyObj.Add(objx2);
            flyObj.Add(ObjDat_1);
            flyObj.Add(objy1);
            flyObj.Add(objx1);
           
            fly.FlyFire(flyObj, true, zoom, true);
        }


        /// <summary>
        /// 根据点（点需要设置范围）的飞行+闪烁图形同时向任意点飞行开火
        /// </summary>
        public void FlyFire(Point3d2 v, double r=0.25,double zoomF=100, bool isUp = false, FireOKFun okFun = null)
        {
            // The red circle of radius r is created inside CadUtil.RunInTrans. obj is captured
            // from the lambda, then flown to and flashed with isDel true.
            ObjDat obj = null;
            CadUtil.RunInTrans(z=>{
                obj = ObjDat.CreateCircle_(v, CADColorIndex.红, r);
            });
          FlyFire(obj, true,zoomF,isUp, okFun);
        }

        /// <summary>
        /// 根据点（点需要设置范围）的飞行+闪烁图形同时向任意点飞行开火
        /// </summary>
        public void FlyFire(List<Point3d2> vs, double zoomF=100,bool isUp = false, FireOKFun okFun = null)
        {
            ObjDat obj = null;
            CadUtil.RunInTrans(z => {
                // Two or more points become a red polyline through them in order, and one point
                // becomes a red circle of radius 0.25. With no points the lambda returns early and
                // obj stays null; that return leaves only the lambda, not FlyFire.
                if (vs.Count >= 2)
                {
                    obj = ObjDat.CreatePolyline_(CADColorIndex.红
                        , vs.ToArray());
                }
                else if (vs.Count != 1)
                {
                    return;
                }
                else
                {
                    obj = ObjDat.CreateCircle_(vs[0], CADColorIndex.红, 0.25);
                }
            });
            // An empty list makes no figure, so there is nothing to fly to.
            if (obj == null) return;
            FlyFire(obj,true, zoomF,isUp, okFun);
        }

        /// <summary>
        /// 根据任意一组实体的飞行+闪烁图形同时向任意点飞行开火
        /// </summary>
        public void FlyFire(ObjectId obj,bool isDel=false, double zoomF=100,bool isUp = false, FireOKFun okFun = null)
        {
            // The returned ZoomPoint is where FireObject flashes. When the entity cannot be read,
            // FireObject finds nothing to flash and returns.
            ZoomPoint z = FlyObject(obj, zoomF,isUp);
            FireObject(obj, z,isDel, okFun);
        }

        /// <summary>
        /// 根据一组飞行任意一组一组实体的飞行+闪烁图形同时向任意点飞行开火
        /// </summary>
        public void FlyFire(List<ObjDat> objsFly, ObjectId obj,bool isDel=false, double zoomF=100,bool isUp = false, FireOKFun okFun = null)
        {
           
            ZoomPoint z = null;
            // objsFly only chooses the view; a null list falls back to framing obj itself. Only
            // obj is flashed either way.
            if (objsFly != null)
            {
                 z = FlyObject(objsFly, zoomF,isUp);
            }
            else
            {
                 z = FlyObject(obj, zoomF,isUp);
            }
            FireObject(obj, z, isDel, okFun);
        }

        /// <summary>
        /// 根据一组飞行任意一组一组实体的飞行+闪烁图形同时向任意点飞行开火
        /// </summary>
        public void FlyFire(List<ObjDat> objsFly, List<ObjectId> objs, bool isDel = false, double zoomF = 100, bool isUp = false, FireOKFun okFun = null)
        {
            ZoomPoint z = null;
            // This is the same split as the overload above, for a list of ids: frame objsFly when
            // given, otherwise objs; only objs are flashed.
            if (objsFly != null)
            {
                z = FlyObject(objsFly, zoomF, isUp);
            }
            else
            {
                z = FlyObject(objs, zoomF, isUp);
            }
            FireObject(objs, z, isDel, okFun);
        }

        /// <summary>
        /// 根据任意一组实体的飞行+闪烁图形同时向任意点飞行开火
        /// </summary>
        public void FlyFire(List<ObjectId> objs,bool isDel = false, double zoomF = 100, bool isUp = false, FireOKFun okFun = null)
        {
            // The same ids both frame the view and are flashed.
            ZoomPoint z = FlyObject(objs, zoomF,isUp);
            FireObject(objs, z, isDel, okFun);
        }

        /// <summary>
        /// 根据一个实体的飞行+闪烁图形同时向任意点飞行开火
        /// </summary>
        public void FlyFire(List<ObjDat> objFly,ObjDat objFire,bool isDel=false, double zoomF=100,bool isUp = false, FireOKFun okFun = null)
        {
            // A null objFly is replaced by a one-element list holding objFire, so the view frames
            // the flashed object.
            if (objFly == null)
            {
                List<ObjDat> objc = new List<ObjDat>();
                objc.Add(objFire);
                objFly = objc;
            }
            ZoomPoint z = FlyObject(objFly, zoomF,isUp);
            FireObject(objFire, z,isDel, okFun);
        }

        /// <summary>
        /// 根据一个实体的飞行+闪烁图形同时向任意点飞行开火
        /// </summary>
        public void FlyFire(ObjDat obj,bool isDel = false, double zoomF = 100, bool isUp = false, FireOKFun okFun = null)
        {
            // FlyObject and FireObject both read obj.en.ObjectId, so obj and its entity must be
            // set.
            ZoomPoint z = FlyObject(obj, zoomF,isUp);
            
            FireObject(obj, z,isDel, okFun);
        }

        /// <summary>
        /// 根据一组实体的飞行+闪烁图形同时向任意点飞行开火
        /// </summary>
        public void FlyFire(List<ObjDat> objsFly, List<ObjDat> objsFire, bool isDel = false, double zoomF = 100, bool isUp = false, FireOKFun okFun = null)
        {
            // With no fly list, the fire list frames itself.
            if (objsFly == null)
            {
                objsFly =objsFire;
            }
            List<ObjDat> objs = new List<ObjDat>();
            // ToList copies objsFly, so adding objsFire leaves the caller's list unchanged. The
            // combined list, passed through sc删除重复 with each item as its own key, is framed, while
            // only objsFire is flashed. Example: fly {A, B} and fire {B, C} frame the box around
            // A, B and C and flash B and C.
            objs = objsFly.ToList();
            objs.AddRange(objsFire);
            objs = objs.sc删除重复(t=>t);

            ZoomPoint z = FlyObject(objs, zoomF,isUp);
            FireObject(objsFire, z,isDel, okFun);
        }

        /// <summary>
        /// 根据若干个实体的飞行+闪烁图形同时向任意点飞行开火
        /// </summary>
        public void FlyFire(List<ObjDat> objs, bool isDel = false, double zoomF = 100, bool isUp = false, FireOKFun okFun = null)
        {
            // The same list frames and flashes.
            ZoomPoint z = FlyObject(objs, zoomF,isUp);
            FireObject(objs, z,isDel, okFun);
        }

        /// <summary>
        /// 飞行+闪烁图形同时向任意点飞行开火
        /// </summary>
        public void Fire(List<ObjDat> objs, ZoomPoint point, bool isDel = false, double zoomF = 100, bool isUp = false, FireOKFun okFun = null)
        {
            // Flashes at a ZoomPoint the caller already has, without moving the view.
            FireObject(objs, point,isDel, okFun);
        }

        /// <summary>
        /// 飞行+闪烁实体同时向任意点飞行开火
        /// </summary>
        public void FireObject(ObjectId obj, ZoomPoint zoomPoint,bool isDel = false,FireOKFun okFun=null)
        {
            // Wraps the single id in a list for the list overload, which does the work.
            FireObject(new List<ObjectId> { obj }, zoomPoint,isDel, okFun);
        }

        /// <summary>
        /// 飞行+闪烁实体同时向任意点飞行开火
        /// </summary>
        public void FireObject(ObjDat obj, ZoomPoint zoomPoint,bool isDel = false, FireOKFun okFun=null)
        {
            // Reads the ObjectId from obj.en, so obj.en must not be null.
            FireObject(obj.en.ObjectId, zoomPoint,isDel, okFun);
        }

        /// <summary>
        /// 飞行+闪烁实体同时向任意点飞行开火
        /// </summary>
        public void FireObject(List<ObjDat> objs, ZoomPoint zoomPoint, bool isDel = false, FireOKFun okFun=null)
        {
            // Every ObjDat must carry an entity; ids keep the input order, including duplicates.
            List<ObjectId> ids = new List<ObjectId>();
            foreach (ObjDat en in objs)
            {
                ids.Add(en.en.ObjectId);
            }
            FireObject(ids, zoomPoint,isDel, okFun);
        }

        /// <summary>
        /// 飞行+闪烁实体同时向任意点飞行开火
        /// </summary>
        public void FireObject(List<ObjectId> objs, ZoomPoint zoomPoint, bool isDel = false, FireOKFun okFun=null)
        {
            // ens collects an Fdat for each entity that can still be read.
            List<Fdat> ens = new List<Fdat>();
            // The current line weight setting is saved so it can be switched back after the flash,
            // but only when it was off to start with; a setting that is already on is left
            // untouched.
            bool lineWeightOn = CadUtil.Exp.sv.开启线宽;
            if(!lineWeightOn)
            {
                CadUtil.Exp.sv.开启线宽 = true;
            }

            CadUtil.LockCAD_t(z => {
                foreach (ObjectId en in objs)
                {
                    // Ids for which GetEn_ returns null are skipped without notice.
                    Entity e = CadUtil.GetEn_(en, OpenMode.ForRead);
                    if (e == null)
                    {
                        continue;
                    }
                    ens.Add(new Fdat(e,false));
                }
            },true,true);
            // When nothing could be read, the setting is restored and no FlyManager is created, so
            // okFun is not called on this path.
            if (ens.Count == 0)
            {
                if (!lineWeightOn)
                {
                    CadUtil.Exp.sv.开启线宽 = false;
                }
                return;
            }
            // FlyManager receives the entities and the ZoomPoint, and okFun and isDel are handed
            // to its Fire. The setting is restored after Fire returns.
            new FlyManager(ens, zoomPoint).Fire(okFun,isDel);
            if (!lineWeightOn)
            {
                CadUtil.Exp.sv.开启线宽 = false;
            }
        }

        /// <summary>
        /// 给出能飞行到目标实体的必要参数
        /// </summary>
        public ZoomPoint FlyObject(ObjectId obj, double zoomF=100,bool isUp = false)
        {
            // A single id becomes a one-element list, and the list overload does the work.
            List<ObjectId> objs = new List<ObjectId> { obj };
            return FlyObject(objs, zoomF,isUp);
        }

        /// <summary>
        /// 给出能飞行到目标实体的必要参数
        /// </summary>
        public ZoomPoint FlyObject(ObjDat obj, double zoomF=100,bool isUp = false)
        {
            return FlyObject(obj.en.ObjectId, zoomF,isUp);
        }

        /// <summary>
        /// 给出能飞行到目标实体的必要参数
        /// </summary>
        public ZoomPoint FlyObject(List<ObjDat> obj, double zoomF=100,bool isUp = false)
        {
            // Ids are taken in list order from each ObjDat's entity.
            List<ObjectId> ids = new List<ObjectId>();
            foreach (ObjDat en in obj)
            {
                ids.Add(en.en.ObjectId);
            }
            return FlyObject(ids, zoomF,isUp);
        }

        /// <summary>
        /// 给出能飞行到目标实体的必要参数
        /// </summary>
        public ZoomPoint FlyObject(List<ObjectId> obj, double zoomF=100,bool isUp = false)
        {
            // Builds one SortBox per readable entity; unreadable ids are skipped.
            List<SortBox> boxs = new List<SortBox>();
            SortBox box = null;
            foreach (ObjectId en in obj)
            {
                Entity e = CadUtil.GetEn_(en, OpenMode.ForRead);
                if (e == null) continue;
                boxs.Add(new SortBox(e));
            }
            // With no readable entity, this returns null before the view moves. Callers pass that
            // null straight on to FireObject.
            if(boxs.Count==0)return null;
            // SortBox.ForBoxs merges the boxes into the single box the view must frame.
            box = SortBox.ForBoxs(boxs);

            ZoomPoint vp = BoxToFlyPoint(box, zoomF);
            // The zoom value is clamped to at least 0.01, also when BoxToFlyPoint fell back to the
            // configured height. Example: a 0.001 by 0.001 box with factor 100 and screen ratio
            // 0.75 gives z 0.001, which is raised here to 0.01.
            double t = 0.01;
            if (vp.point.z < t)
            {
                vp.point.z = t;
            }
            // The animated flight runs to completion before the ZoomPoint is returned, because
            // FlyPoint waits for its end event.
            FlyPoint(vp.point.x, vp.point.y, vp.point.z,isUp);
            return vp;
        }

        /// <summary>
        /// 飞行路径，不回退，路径必须大于3
        /// </summary>
        public void FlyPolyline(List<Point3d2> vs, double zoomF = 100, bool isUp = false)
        {
            // An empty list returns at once.
            if (vs.Count == 0)
            {
                return;
            }
            // Shorter paths are padded with their last point up to four points, and the padding is
            // added to the caller's list. Example: [A, B] becomes [A, B, B, B]; a list of four or
            // more is left as it is.
            Point3d2 v = vs[vs.Count - 1];
            for (int i = vs.Count; i <= 3; i++)
            {
                vs.Add(v);
            }
            // The points become a polyline on layer 0 in list order, with zero bulge and zero
            // widths at each vertex; Z values are dropped by the Point2d conversion.
            ObjDat vbyy = ObjDat.CreatePolyline(delegate(Polyline z)
              {
                  z.Layer = "0";
                  for (int i = 0; i < vs.Count; i++)
                      z.AddVertexAt(i, new Point2d(vs[i].x, vs[i].y), 0, 0, 0);
              });
        }

        /// <summary>
        /// 飞行到坐标点
        /// </summary>
        public void FlyCircleAt(double x, double y, bool isUp = false, bool isDel = true)
        {
            // Creates a circle of radius 0.3 centered at (x, y) on layer 0; unlike the marker
            // helpers, it leaves Visible at its default.
            ObjDat obj = ObjDat.CreateCircle(delegate(Circle z)
             {
                 z.Layer = "0";
                 z.Center = new Point3d(x, y, 0);
                 z.Radius = 0.3;
             });

        }
    }
}
