/*
 * Wraps an AutoCAD layer table record held in obj, which must be assigned before any member is
 * used. Properties read and write the record. Renaming, freezing, locking and the current-layer
 * check consult CadContext.图层 and CadContext.lockLayers. Making the layer current sets the CLAYER
 * system variable by name. Deletion hands the name to CadContext.图层.删除.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace RalvoDor
{
    /// <summary>
    /// 图层
    /// </summary>
    public class 图层 : 管理基类
    {
           
        public Autodesk.AutoCAD.DatabaseServices.LayerTableRecord obj;

        public 图层() { getIDFunction_ = () => obj.Name; }

        #region 属性
        public string 名称
        {
            get { return obj.Name; }
            set
            {
                if (value == null) return;
                // A rename is skipped when another member with a different record already has that
                // exact name, and also when value is null.
                if (CadContext.图层.成员集.Where(t => t.obj != obj && value == t.名称).Count() != 0) return;
                obj.Name = value;
            }
        }
        public string 备注
        {
            get { return obj.Description; }
            set { obj.Description = value; }
        }
        public System.Drawing.Color 颜色
        {
            get { return obj.Color.ColorValue; }
            // Only red, green and blue are copied, so the alpha of the System.Drawing.Color is
            // dropped.
            set { obj.Color = Autodesk.AutoCAD.Colors.Color.FromRgb(value.R, value.G, value.B); }
        }
        public bool 是否冻结
        {
            get { return obj.IsFrozen; }
            set
            {
                // When this layer is the current one, both freezing and thawing are skipped, since
                // AutoCAD cannot freeze the current layer.
                if (名称 == CadContext.图层.当前.名称) return;
                obj.IsFrozen = value;
            }
        }
        public bool 是否锁定
        {
            get { return obj.IsLocked; }
            set
            {
                // An unchanged value does nothing. Unlocking removes the name from
                // CadContext.lockLayers before clearing the flag, but locking does not add it.
                if (value == obj.IsLocked) return;
                if (!value) CadContext.lockLayers.Remove(名称);
                obj.IsLocked = value;
            }
        }
        public bool 是否隐藏
        {
            get { return obj.IsOff; }
            set { obj.IsOff = value; }
        }
        public bool 是否为当前图层
        {
            get
            {
                // Layers are matched by name only, against CadContext.图层.当前.
                if (CadContext.图层.当前.名称 == 名称) return true;
                else return false;
            }
        }

        #endregion


        #region 方法
        /// <summary>
        /// 置当前图层
        /// </summary>
        public void 置当前图层()
        {
            CadContext.appCom.ActiveDocument.SetVariable("CLAYER", 名称);
        }
        /// <summary>
        /// 是否空图层
        /// </summary>
        public bool 是否空图层
        {
            // True when the record's IsUsed flag is false.
            get { return !obj.IsUsed; }
        }
        public void 清空图层_dev()
        {
            bool b = 是否空图层;
        }
        public void 删除()
        {
            // Passes a one-element array holding this layer's name.
            CadContext.图层.删除(new string[]{名称});
        }
        public override string ToString()
        {
            return 名称; 
        }
        #endregion

    }
}
