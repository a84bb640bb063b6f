/*
 * Flashes a set of drawing entities by switching each one between its kept colour and a flash
 * colour on a timer, then restores them. Fdat records each entity's object id, colour and
 * lineweight, and FlyManager holds a list of these records. Fire calls UpColor on each timer tick.
 * When the timer ends it calls ReColor, then the callback, then Del if asked. The static isFly
 * flag is false while a flash runs. UndoRun and the end of Fire share the static tt flag, so the
 * closing console command runs only after the opening one.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.Interop;
using LanveRix;

namespace LanriNex.Engine.Exp
{
    public class FlyManager
    {
       
        /// <summary>
        /// Never null after construction, because both constructors fall back to an empty list when
        /// given null.
        /// </summary>
        public List<Fdat> ids;
        public static bool isFly = true;

        public FlyManager(params Fdat[] ids)
        {
            if (ids != null)
                this.ids = ids.ToList();
            else
                this.ids = new List<Fdat>();
        }

        public FlyManager(List<Fdat> ids, ZoomPoint zoomPoint)
        {
            this.ids = new List<Fdat>();
            if (ids == null)
                return;
            this.ids = ids;
        }

        public void SetVis(bool vis)
        {
            // The loop runs inside RunInTrans, and any entity whose lookup returns null is
            // skipped.
            LanveRix.CadUtil.RunInTrans(z =>
            {
                foreach (var id in this.ids)
                {
                    var en = CadUtil.GetEn_(id.objid, OpenMode.ForWrite);
                    if (en != null)
                        en.Visible = vis;
                }
            });
        }

        public void UpColor()
        {
            foreach (var fdat in this.ids)
            {
                var en = LanveRix.CadUtil.GetEn_(fdat.objid, OpenMode.ForWrite);
                if (en == null)
                    continue;
                // A flashing entity on a switched-off layer could not be seen, so its layer is
                // switched on.
                var layer = LanveRix.CadUtil.TabOps.layer.GetLayer(en.Layer);
                if (layer.IsOff)
                {
                    layer.IsOff = false;
                }

                // A hidden entity is shown for the flash and marked in isVisON, so that ReColor
                // hides it again.
                if (en.Visible == false)
                {
                    fdat.isVisON = true;
                    en.Visible = true;
                }

                // Entities are matched by RGB, so each call flips the entity: a blue entity turns
                // red with a 0.30 mm lineweight on one call, then back to blue with its kept width
                // on the next.
                if (Fdat.IsEar(en.Color, fdat.codeColor))
                {
                    en.Color = Fdat.CopyColor(fdat.fireColor);
                    en.LineWeight = LineWeight.LineWeight030;
                }
                else
                {
                    en.Color = Fdat.CopyColor(fdat.codeColor);
                    en.LineWeight = fdat.width;
                }
            }
        }

        public void ReColor()
        {
            // Restores the kept colour and lineweight whatever the current state, and hides again
            // any entity that UpColor had to make visible.
            foreach (var fdat in this.ids)
            {
                var en = LanveRix.CadUtil.GetEn_(fdat.objid, OpenMode.ForWrite);
                if (en == null)
                    continue;
                en.Color = fdat.codeColor.Clone() as Color;
                en.LineWeight = fdat.width;
                if (fdat.isVisON)
                    en.Visible = false;
            }
        }

        public void Del()
        {
            foreach (var item in this.ids)
            {
                var en = LanveRix.CadUtil.GetEn_(item.objid, OpenMode.ForWrite);
                if (en != null)
                    en.Erase(true);
            }
        }

        public static void UndoRun()
        {
            // The tt guard stops the command from running twice before the end of a Fire clears
            // it.
            if (tt)
                return;
            tt = true;
            RalvoDor.CadConsole.执行( Resources2.StringTable.GetString2(61782) );
        }

        static bool tt = false;

        /// <summary>
        /// 闪烁间隔(秒)
        /// </summary>
        public static int fire_闪烁间隔 = 5;
        /// <summary>
        /// 闪烁周期次数
        /// </summary>
        public static int fire_闪烁次数 = 3;


        /// <summary>
        /// The interval and count are read from the statics when this is called, so changing them
        /// affects only later flashes.
        /// </summary>
        public void Fire(Fly.FireOKFun okFun,bool isDel = false)
        {
            isFly = false;
            FlyOp f = new FlyOp(fire_闪烁间隔, fire_闪烁次数);
            f.EventTimer += (t) =>
            {
                // Each tick recolours under LockCAD_t, then asks the application to update so the
                // change is seen.
                LanveRix.CadUtil.LockCAD_t(z=>this.UpColor(), true, true);
                ((IAcadApplication)LanveRix.CadUtil.appCom).Update();
                return false;
            };
            f.EventTimeEnd += (t) =>
            {
                
                LanveRix.CadUtil.LockCAD_t(z =>
                {                 
                    // Order matters: colours are restored before okFun receives the entries, and
                    // Del runs last, after the callback.
                    this.ReColor();
                    if(okFun != null)
                        okFun(this.ids);
                    if(isDel)
                    {
                        this.Del();
                    }
                },true,true);
                ((IAcadApplication)LanveRix.CadUtil.appCom).Update();
                // Runs the closing command only if UndoRun ran its opening one, then clears tt so
                // UndoRun can run again.
                if (tt)
                {
                    RalvoDor.CadConsole.执行( Resources2.StringTable.GetString2(67954) );
                    tt = false;
                }

                isFly = true;
            };
        }
    }

    public class Fdat
    {
        public ObjectId objid;
        public Color codeColor;
        public Color fireColor;
        public LineWeight width;
        public bool isDel = false;
        public bool isVisON = false;

        /// <summary>
        /// Keeps the entity's colour and lineweight to restore them after flashing; it flashes red.
        /// </summary>
        public Fdat(Entity en, bool isDel)
        {
            objid = en.ObjectId;
            codeColor = CopyColor(en.Color);
            fireColor = Color.FromColorIndex(ColorMethod.ByAci, (short)LanriNex.CADColorIndex.红);
            width = en.LineWeight;
            this.isDel = isDel;
        }

        public static Color CopyColor(Color c)
        {
            return c.Clone() as Color;
        }

        /// <summary>
        /// Compares only the red, green and blue values, so colours with equal RGB count as equal.
        /// </summary>
        public static bool IsEar(Color a, Color b)
        {
            if (a.Red == b.Red)
            {
                if (a.Green == b.Green)
                {
                    if (a.Blue == b.Blue)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
    }


}
