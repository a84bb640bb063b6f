/*
 * Wraps one AutoCAD layer record and exposes its name, description, color, visibility, linetype
 * and lineweight as properties, adding a few rules on writes. Renames are refused when another
 * wrapped layer in LanveRix.CadUtil.TabOps.layer.layers already has that name, freezing is skipped
 * for the layer named by sv.焦点图层, and unlocking also updates CadUtil.layerNames. Clear_,
 * GetEnCout_ and ObjectIds each walk the drawing's objects through ForEachObjTimed and match
 * entities to this layer by comparing their Layer string with Name. ObjDats makes the shared layer
 * table read its objects when its isRead flag is false, then returns this layer's own LayObjsOp.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.Colors;
using CoreSYS;
using LanveRix;
using Autodesk.AutoCAD.DatabaseServices;
using LanveRix.Engine.CadDatOp;


namespace LanriNex.Engine.Exp
{ 
    /// <summary>
    /// 图层类
    /// </summary>
    public class Layer
    {
        /// <summary>
        /// 图层的CAD对象
        /// </summary>
        public LayerTableRecord layObj;//这个可以设置为public

        public Layer(LayerTableRecord layObj)
        {
            this.layObj = layObj;
            // The ObjDats getter returns this same instance every time.
            ObjDats_ = new LayObjsOp();
        }

        /// <summary>
        ///是否上冻结成功
        /// </summary>
        public bool IsFrozenUp = false;
        /// <summary>
        ///是否上锁成功
        /// </summary>
        public bool IsLockedUp = false;

        /// <summary>
        /// 是否为无效图层
        /// </summary>
        public bool isVoid
        {
            get
            {
                //如果图层未使用则返回true；否则返回false。
                return !layObj.IsUsed;
            }
        }


        /// <summary>
        /// 复制图层
        /// </summary>
        /// <param name="newName"></param>
        public void CopyLayer(string newName)
        {            
            LayerTableRecord newLayer;
            // If the name is taken, the method returns without copying or reporting anything.
            if (LanveRix.CadUtil.TabOps.layer.isLayer(newName))//已存在此图层名
            {
                return;
            }
            else
            {
                // The copy is renamed before it goes to CreateLayer_.
                newLayer = this.layObj.Clone() as LayerTableRecord;
            }
            newLayer.Name = newName;
            LanveRix.CadUtil.TabOps.layer.CreateLayer_(newLayer);
        }

        public string Name
        {
            get { return layObj.Name; }
            set
            {                
                // Layers are told apart by record reference, not by name, so giving a layer the
                // name it already has still passes. The == test is case-sensitive, so "Wall" and
                // "wall" count as different names.
                if (System.Linq.Enumerable.Count(from z in LanveRix.CadUtil.TabOps.layer.layers where
                                                      z.layObj != this.layObj &&
                                                      value == z.Name
                                                      select z) == 0)
                {
                    // A rejected name leaves the layer unchanged, and the caller is not told.
                    layObj.Name = value;
                }
            }
        }
        public string Description
        {
            get { return layObj.Description; }
            set { layObj.Description = value; }
        }
        /// <summary>
        /// 图层中图形的颜色
        /// </summary>
        public System.Drawing.Color Color
        {
            get
            {
                return layObj.Color.ColorValue;
            }
            set
            {
                // Only R, G and B are copied, so any alpha in the incoming color is lost.
                layObj.Color = Autodesk.AutoCAD.Colors.Color.FromRgb(value.R, value.G, value.B);
            }
        }

        /// <summary>
        /// 冻结图层
        /// </summary>
        public bool IsFrozen
        {
            get
            {
                return layObj.IsFrozen;
            }
            set
            {
                // The check uses the layer's current name, so the focus layer ignores both
                // freezing and thawing.
                if (Name != LanveRix.CadUtil.Exp.sv.焦点图层)
                {
                    layObj.IsFrozen = value;
                }
            }
        }
     

        /// <summary>
        /// 锁定图层
        /// </summary>
        public bool IsLocked
        {
            get
            {
                return layObj.IsLocked;
            }
            set
            {
                layObj.IsLocked = value;
                // Unlocking also drops the name from the layers the lock bracket gives back.
                if (!value) LanveRix.CadUtil.layerNames.Remove(Name);
            }
        }
        /// <summary>
        /// 打开图层
        /// </summary>
        public bool IsOff
        {
            get
            {
                return layObj.IsOff; //返回true则图层被关闭了
            }
            set
            {
                layObj.IsOff = value;//是否打开，是否你关闭，返回true则图层被关闭了。
            }
        }

        /// <summary>
        /// 图层中实体的线型
        /// </summary>
        public LintTypeCAD LinetypeObjectId
        {
            get
            {
                // The linetype wrapper is found by matching its record's ObjectId against the
                // layer's linetype id.
                return LanveRix.CadUtil.TabOps.line.GetObj(
                    (LintTypeCAD a) =>
                    {
                        return a.line.ObjectId == layObj.LinetypeObjectId;
                    }
                    );
            }
        }
        /// <summary>
        /// 图层中实体的线宽;
        /// </summary>
        public LineWeight LineWeight
        {
            get { return layObj.LineWeight; }
            set { layObj.LineWeight = value; }
        }
        /// <summary>
        /// 图层中图形的线宽名称
        /// </summary>
        public string LineWeightName
        {
            get
            {
                string txt = "", txt_ = ""; char b;
                LineWeight lineweigth = LineWeight;
                // The enum name is split into a text part and a digit part. For LineWeight025, a
                // digit part of "025" would be returned here as "0.25".
                CoreSYS.BoxSelector.TextToTextOrNum(lineweigth.ToString(), out txt, out txt_);

                if (txt_ != "")
                {
                    b = txt_[0];
                    return b + "." + txt_.Substring(1, txt_.Length - 1);
                }
                // Values whose names hold no digits give an empty string.
                return "";
            }
        }
        /// <summary>
        /// 图层中线宽的值
        /// </summary>
        public int LineWeightNum
        {
            get
            {
                string txt = "", txt_ = ""; char b;
                LineWeight lineweigth = LineWeight;
                CoreSYS.BoxSelector.TextToTextOrNum(lineweigth.ToString(), out txt, out txt_);

                if (txt_ != "")
                {
                    b = txt_[0];
                    // A decimal point goes after the first digit, and the value is divided by 0.1
                    // before the int cast truncates it. For example, "025" becomes 0.25, then 2.5,
                    // then 2, and "211" becomes 2.11, then 21.1, then 21.
                    return (int)(Convert.ToDecimal(b + "." + txt_.Substring(1, txt_.Length - 1)) / 0.1m);
                }

                // A lineweight with no digit part gives 1, not 0.
                return 1;
            }
        }

        /// <summary>
        /// 图层的打印样式
        /// </summary>
        public string PlotStyleName
        {
            get { return layObj.PlotStyleName; }
        }
        /// <summary>
        /// 图层的打印样式的索引
        /// </summary>
        public ObjectId PlotStyleNameId
        {
            get { return layObj.PlotStyleNameId; }
        }


        public override string ToString()
        {
            return Name;
        }

        public int Clear_()
        {
            int p = 0;
            // Each entity whose Layer string equals Name is deleted and counted, and the return
            // value is the number deleted.
            LanveRix.CadUtil.ForEachObjTimed(OpenMode.ForWrite, new LanveRix.CadUtil.ObjMangFunctionObj(
                delegate(LanveRix.Engine.CadDatOp.ObjDat z)
                {
                    if (z.en.Layer == this.Name)
                    {
                        z.Del();
                        p++;
                    }
                }
            )
            );
            return p;
        }
        public int GetEnCout_()
        {
            int p = 0;
            // This uses the same match as Clear_ but only counts.
            LanveRix.CadUtil.ForEachObjTimed(OpenMode.ForWrite, new LanveRix.CadUtil.ObjMangFunctionObj(
                delegate(LanveRix.Engine.CadDatOp.ObjDat z)
                {
                    if (z.en.Layer == this.Name)
                    {
                        p++;
                    }
                }
            )
            );
            return p;
        }

        public List<ObjectId> ObjectIds
        {
            get
            {
                List<ObjectId> oks = new List<ObjectId>();

                // A new list is built by a full walk on every get, so callers that read it more
                // than once should store it.
                LanveRix.CadUtil.ForEachObjTimed(OpenMode.ForWrite, new LanveRix.CadUtil.ObjMangFunctionObj(
                    delegate(LanveRix.Engine.CadDatOp.ObjDat z)
                    {
                        if (z.en.Layer == this.Name)
                        {
                            oks.Add(z.en.ObjectId);
                        }
                    }
                )
                );

                return oks;
            }
        }

        public LayObjsOp ObjDats
        {
            get
            {
                // A read happens only while the shared table's isRead flag is false, so calls
                // after that return the cached LayObjsOp.
                if (LanveRix.CadUtil.TabOps.layer.isRead == false)
                {
                    LanveRix.CadUtil.TabOps.layer.ReadObjs_(false,false,false,"");
                }
                return ObjDats_;
            }
        }
        /// <summary>
        /// Reading this field directly skips the read check in the ObjDats getter.
        /// </summary>
        public LayObjsOp ObjDats_;
    }
}
