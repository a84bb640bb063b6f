/*
 * Holds the label settings for a numbered named item and draws that label as AutoCAD single-line
 * text. ZJdat keeps the text style, an anchor and a relative position inside a box.
 * ApplyFontSettings makes its layer and font point at entries that exist, and the Draw overloads
 * then build the text from those settings. curOKDat and curDat group entities around one code
 * entity, and curDat.Del_ keeps its two lists in step with the drawing when one of them is
 * deleted.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;
using LanveRix.Engine.CadDatOp;
using LanriNex.Engine.Exp;
using ValneBex.GisBase;

namespace LanriNex
{
    [Serializable]
    public class ZJdat
    {
        /// <summary>
        /// Picks which point of the text's bounds is pinned to the target point in the box-based
        /// Draw.
        /// </summary>
        public AnchorDat anchor;
        /// <summary>
        /// 序号
        /// </summary>
        public int zdNum;
        /// <summary>
        /// 找界桩名
        /// </summary>
        public string zjzdName;

        public TextConf TextSettings;

        /// <summary>
        /// Relative horizontal position inside the box: 0 is the left edge, 1 the right edge.
        /// </summary>
        public double XRatio;

        /// <summary>
        /// Relative vertical position measured down from the top edge, so 0 is the top and 1 the
        /// bottom.
        /// </summary>
        public double YRatio;

        /// <summary>
        /// Swaps in a fallback when the stored layer or font style is not found, so later drawing
        /// can use them. It is skipped entirely when the settings are disabled.
        /// </summary>
        public void ApplyFontSettings()
        {
            if (TextSettings.is禁用)
                return;

            if (LanveRix.CadUtil.TabOps.layer.GetLayer(TextSettings.字体图层) == null)
                TextSettings.字体图层 = Resources2.StringTable.GetString2(9912);

            // Falls back to the first entry in the font table, so that table must not be empty.
            if (LanveRix.CadUtil.TabOps.font.GetObj(TextSettings.字体样式) == null)
                TextSettings.字体样式 = LanveRix.CadUtil.TabOps.font.objs[0].Name;

        }

        public ZJdat()
        {
            zjzdName = "";
            TextSettings = new TextConf();
            XRatio = 0.5;
            YRatio = 0.5;
            // Runs last, so a new instance starts with a layer and style that resolve.
            ApplyFontSettings();
        }

        public void ForCopy(ZJdat z)
        {
            zdNum = z.zdNum;
            zjzdName = z.zjzdName;
            anchor = z.anchor;
            // Builds a new TextConf from the source so the copy does not share it. The other
            // fields are plain values, including the Rectangle struct.
            TextSettings = new TextConf(z.TextSettings);
            XRatio = z.XRatio;
            YRatio = z.YRatio;
            rect = z.rect;
        }


        public Rectangle rect;

        public void Draw(SortBox tk, double zoom,string text,bool isPrint)
        {
            ObjDat t;
            Point3d2 cn;
            SortBox boxt;

            // Y is flipped: with minY 0, Height 40 and YRatio 0.2 this gives 0 + 40 × 0.8 = 32,
            // which is near the top.
            cn = new Point3d2(tk.minX + tk.Width * XRatio, tk.minY + tk.Height * (1- YRatio));

            t = ObjDat.CreateDBText_((p) =>
            {
                
                var z = (p as DBText);
                
                z.Height = TextSettings.字体大小 * zoom;

                z.Layer = TextSettings.字体图层;
                z.ColorIndex = (int)TextSettings.字体颜色;

                FontCAD a = LanveRix.CadUtil.TabOps.font.GetObj(TextSettings.字体样式);

                if (a == null)
                    a = LanveRix.CadUtil.TabOps.font.objs[0];

                z.TextStyle = a.font.ObjectId;
                // The text is built at the origin and placed afterwards with MoveToPoint.
                z.Position = new Point3d(0,0,0);
                z.TextString = text;
            });

            // Shifts the text by half its own box size from cn before its bounds are measured for
            // anchoring.
            MatrixOp.MoveToPoint(t.en, new Point3d2(cn.x + t.Version.box.Width * 0.5, cn.y + t.Version.box.Height * 0.5), false);

            // Reads the text's bounds after the first move, so the anchor points below come from
            // where it now sits.
            boxt = new SortBox(t.en);

            if (anchor == AnchorDat.上中)
                MatrixOp.MoveToPoint(t.en, new Point3d2(boxt.CenX, boxt.maxY),cn, false);

            if (anchor == AnchorDat.居中)
                MatrixOp.MoveToPoint(t.en, boxt.CenV3d,cn, false);

            if (anchor == AnchorDat.下中)
                MatrixOp.MoveToPoint(t.en, new Point3d2(boxt.CenX, boxt.minY),cn, false);

            // Compares against the enum value zero, which is the case not covered by a named
            // check.
            if (anchor == 0)
                MatrixOp.MoveToPoint(t.en, new Point3d2(boxt.minX, boxt.maxY),cn, false);

            if (anchor == AnchorDat.左中)
                MatrixOp.MoveToPoint(t.en, new Point3d2(boxt.minX, boxt.CenY),cn, false);

            if (anchor == AnchorDat.左下)
                MatrixOp.MoveToPoint(t.en, new Point3d2(boxt.minX, boxt.minY),cn, false);

            if ( anchor == AnchorDat.右上)
                MatrixOp.MoveToPoint(t.en, new Point3d2(boxt.maxX, boxt.maxY),cn, false);

            if (anchor == AnchorDat.右中)
                MatrixOp.MoveToPoint(t.en, new Point3d2(boxt.maxX, boxt.CenY),cn, false);

            if (anchor == AnchorDat.右下)
                MatrixOp.MoveToPoint(t.en, new Point3d2(boxt.maxX, boxt.minY),cn, false);
        }

        /// <summary>
        /// Creates the text positioned at cen and returns it, so the caller can work with the new
        /// object.
        /// </summary>
        public ObjDat Draw(Point3d2 cen, double zoom, string text)
        {
            ObjDat t;
            
            t = ObjDat.CreateDBText_((p) =>
            {
                var z = (p as DBText);

                z.Height = TextSettings.字体大小 * zoom;

                z.Layer = TextSettings.字体图层;
                z.ColorIndex = (int)TextSettings.字体颜色;

                FontCAD a = LanveRix.CadUtil.TabOps.font.GetObj(TextSettings.字体样式);

                if (a == null)
                    a = LanveRix.CadUtil.TabOps.font.objs[0];

                z.TextStyle = a.font.ObjectId;
                z.Position = new Point3d(cen.x, cen.y, 0);
                z.TextString = text;
            });


            MatrixOp.MoveToPoint(t.en, cen, false);

            return t;
        }

        public override string ToString()
        {
            return string.Format("类型:{0} 序号:{1} ", zjzdName, zdNum);
        }
    }

    public class curOKDat
    {
        public curOKDat()
        { }

        public curOKDat(Autodesk.AutoCAD.DatabaseServices.Entity boundEntity, curType type, ObjDat curObj, bool 是否隶属于主图形)
        {
            this.BoundEntity = boundEntity;
            this.type = type;
            this.curObj = curObj;
            this.是否隶属于主图形 = 是否隶属于主图形;
        }

        public Autodesk.AutoCAD.DatabaseServices.Entity BoundEntity;
        public curType type;
        public bool 是否隶属于主图形;
        public ObjDat curObj;

    }

    public class curDat
    {
        public Autodesk.AutoCAD.DatabaseServices.Entity code;

        public ObjDat codeObjDat;

        public List<Autodesk.AutoCAD.DatabaseServices.Entity> curs;

        public List<curOKDat> curs2;

        public List<Autodesk.AutoCAD.DatabaseServices.Entity> dels;

        public bool isDel;

        /// <summary>
        /// Matches by ObjectId.OldId and removes only the first hit in each list before deleting
        /// the entity. curs and curs2 must be set, because the parameterless constructor leaves
        /// them null.
        /// </summary>
        public void Del_(Autodesk.AutoCAD.DatabaseServices.Entity en)
        {
            for (int i = 0; i < curs.Count; i++)
            {
                if (curs[i].ObjectId.OldId == en.ObjectId.OldId)
                {
                    curs.RemoveAt(i);
                    break;
                }
            }

            for (int i = 0; i < curs2.Count; i++)
            {
                if (curs2[i].BoundEntity.ObjectId.OldId == en.ObjectId.OldId)
                {
                    curs2.RemoveAt(i);
                    break;
                }
            }

            LanveRix.CadUtil.DelEn_(en);
        }

        public curDat()
        {
        }

        /// <summary>
        /// Leaves curs2 and dels unset, and Del_ needs curs2.
        /// </summary>
        public curDat(Autodesk.AutoCAD.DatabaseServices.Entity code, List<Autodesk.AutoCAD.DatabaseServices.Entity> curs)
        {
            this.code = code;
            this.curs = curs;
        }
    }
}
