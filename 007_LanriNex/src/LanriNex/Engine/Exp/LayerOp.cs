/*
 * Keeps an in-memory list of Layer wrappers built from the layer table of the current AutoCAD
 * transaction, and runs layer operations against that list. The constructor and Up_ rebuild the
 * list, while the create and delete methods change both the database and the list so later lookups
 * stay in step. Name lookups through GetLayer ignore case, but the visibility setters and entity
 * matching compare names exactly. ReadObjs_ scans the drawing's entities once and files each one
 * under its layer. The isRead flag makes later calls reuse that scan until the table is read
 * again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using CoreSYS;
using ProgressDialogs;
using LanveRix;

namespace LanriNex.Engine.Exp
{
    public partial class LayerOp
    {
        public List<Layer> layers;
        public bool isRead;

        public List<string> layerNames { get {
                List<string> s = new List<string>();
                foreach (Layer layer in layers)
                    s.Add(layer.Name);
                return s;
            } }

        public override string ToString()
        {
            string str = "";
            // The early return is needed because Substring with a length of -1 would throw on an
            // empty string. Otherwise the final character of the built string is cut off.
            if(layers.Count==0)
                return str;
            foreach (Layer layer in layers)
                str += "[" + layer.Name + "]";
            return str.Substring(0, str.Length - 1);
        }

        public Layer[] LayerArray { get { return layers.ToArray(); } } 
        /// <summary>
        /// Only layers named in the list change, and their IsOff is set to the opposite of the
        /// flag. Layers not in the list keep their state, unlike SetLayerVis, which sets every
        /// layer.
        /// </summary>
        public void SetLayer可视(bool 是否显示, List<String> names)
        {
            foreach (var lay in LayerArray)
                foreach (var name in names)
                    if (lay.Name == name)
                        lay.IsOff = !是否显示;
            
        }
        public void SetLayerVis(bool isVis, params string[] names)
        {
            // A null or empty list returns without touching any layer. Duplicates are removed
            // before the per-layer check, and the match is case-sensitive.
            if (names == null || names.Length==0)
                return;
            names = names.Distinct().ToArray();
            Layer[] ls = LayerArray;
            for (int i = 0; i < ls.Length; i++)
            {
                Layer layer = ls[i];
                if (names.Where(t => t == layer.Name).Count() == 0)
                {
                    layer.IsOff = isVis;
                    continue;
                }
                // Layers named in the list are shown when isVis is set, and every other layer gets
                // the opposite state.
                layer.IsOff = !isVis;
            }
        }
        public void SetAllLaysVis(bool isVis)
        {
            // Every layer name is passed, so each layer ends shown when isVis is set.
            SetLayerVis(isVis,layerNames,"","","","");
        }

        public void SetLayerVis(bool isVis,List<string> names,string a="",string b="",string c="",string d="")
        {
            // ToList copies the list, so the extra names are never added to the caller's list.
            // Empty strings in a to d are skipped.
            names = names.ToList();
            if (a != "") names.Add(a);
            if (b != "") names.Add(b);
            if (c != "") names.Add(c);
            if (d != "") names.Add(d);
            SetLayerVis(isVis,names.ToArray());
        }

        /// <summary>
        /// The list is filled at once from CadUtil.CurrentTransaction. With no open transaction it
        /// stays empty until Up_ is called.
        /// </summary>
        public LayerOp()
        {
            layers = new List<Layer>();
            ReadLayers();
        }

        /// <summary>
        /// 从当前事务读图层表; 没有事务时列表为空
        /// </summary>
        void ReadLayers()
        {
            // Resetting isRead makes the next ReadObjs_ scan again, because the Layer objects are
            // rebuilt without their collected entities.
            layers.Clear();
            isRead = false;
            Transaction tr = LanveRix.CadUtil.CurrentTransaction;
            if (tr == null)
                return;
            LayerTable lt = (LayerTable)tr.GetObject(LanveRix.CadUtil.db.LayerTableId, OpenMode.ForRead);
            foreach (ObjectId id in lt)
            {
                // Each record is opened for write in the current transaction.
                layers.Add(new Layer((LayerTableRecord)tr.GetObject(id, OpenMode.ForWrite)));
            }
        }

        /// <summary>
        /// 换了事务就重读图层表
        /// </summary>
        public void Up_(Transaction tr, BlockTable bt, BlockTableRecord btr)
        {
            // None of the three arguments is used. The table is always read from the current
            // transaction.
            ReadLayers();
        }

        /// <summary>
        /// 新建没有的图层, 已有的不变
        /// </summary>
        public void CreateLayer_(params string[] names)
        {
            foreach (string name in names)
            {
                // Because CreateLayer_(ltr) adds the new layer to the list, a name repeated in the
                // array is skipped the second time. Names are also compared without regard to
                // case.
                if (string.IsNullOrEmpty(name) || isLayer(name))
                    continue;
                LayerTableRecord ltr = new LayerTableRecord();
                ltr.Name = name;
                CreateLayer_(ltr);
            }
        }

        /// <summary>
        /// 把图层记录加入图层表
        /// </summary>
        public void CreateLayer_(LayerTableRecord ltr)
        {
            // There is no null check here, so a current transaction must be open. Adding the layer
            // to the list lets isLayer and GetLayer find it at once.
            Transaction tr = LanveRix.CadUtil.CurrentTransaction;
            LayerTable lt = (LayerTable)tr.GetObject(LanveRix.CadUtil.db.LayerTableId, OpenMode.ForWrite);
            lt.Add(ltr);
            tr.AddNewlyCreatedDBObject(ltr, true);
            layers.Add(new Layer(ltr));
        }

        /// <summary>
        /// 新建图层并给说明和颜色; 图层已有时返回 false
        /// </summary>
        public bool CreateLayer1_(string name, string description, System.Drawing.Color color)
        {
            // An existing layer is left unchanged and false is returned.
            if (isLayer(name))
                return false;
            CreateLayer_(name);
            Layer lay = GetLayer(name);
            lay.Description = description;
            lay.Color = color;
            return true;
        }

        /// <summary>
        /// 新建图层并给说明和颜色号; isUpdate 时已有的图层也改成这个说明和颜色
        /// </summary>
        public bool CreateLayer1_(string name, string description, int colorIndex, bool isUpdate = false)
        {
            // Example: if "Walls" exists and isUpdate is true, CreateLayer_ skips it, its
            // description and colour are overwritten, and the method returns false. The result is
            // true only when a layer was actually created.
            bool isNew = !isLayer(name);
            if (!isNew && !isUpdate)
                return false;
            CreateLayer_(name);
            Layer lay = GetLayer(name);
            lay.Description = description;
            lay.layObj.Color = Autodesk.AutoCAD.Colors.Color.FromColorIndex(Autodesk.AutoCAD.Colors.ColorMethod.ByAci, (short)colorIndex);
            return isNew;
        }

        /// <summary>
        /// 锁上或解开图层; 没有这个图层时返回 false
        /// </summary>
        public bool SetLayerIsLock(string name, bool isLock)
        {
            // The lookup ignores case, and false is returned only when no layer matches.
            Layer lay = GetLayer(name);
            if (lay == null)
                return false;
            lay.IsLocked = isLock;
            return true;
        }

        public Layer ReadObjs_(bool isReadVer=false,bool isReadZD=false,bool isShowForm=false,string layName="")
        {
            // After the first scan, the method only looks up layName, which returns null when no
            // layer matches, including for the default empty name.
            if (isRead)
                return GetLayer(layName);
                
            LanveRix.CadUtil.ForTime(() =>
            {
                if(isShowForm)
                {
                    // When the form is shown, the dialog runs in place of the scan below, and
                    // isRead is still set afterwards.
                    new ProgressDialog(isReadVer, isReadZD, "").ShowDialog();
                    return;
                }
                LanveRix.CadUtil.ForEachObjTimed(OpenMode.ForWrite, eve =>
                {
                    // An empty layName applies ReadVer_ and ReadZD_ to every entity. The filing
                    // loop below runs for every entity regardless of layName.
                    if (layName == "" || eve.en.Layer == layName)
                    {
                        if (isReadVer)
                            eve.ReadVer_(false);
                        if (isReadZD)
                            eve.ReadZD_(false);
                    }
                    foreach (Layer l in layers)
                    {
                        // This match is case-sensitive, so an entity is filed only under a layer
                        // whose name is spelled exactly the same.
                        if (l.Name != eve.en.Layer)
                            continue;
                        l.ObjDats_.AddObj(eve);
                        break;
                    }
                });
            }, "", "");
            isRead = true;
            return GetLayer(layName);
        }

        /// <summary>
        /// 按名字清空图层并在cad数据库里删除图层
        /// </summary>
        /// <param name="names">要删除的图层名</param>
        /// <returns>是否删除成功</returns>
        public bool DelLayer_(params string[] names)
        {
            // Makes layer 0 current first so the current layer is never one erased below (an
            // empty name is no layer and is refused).
            LanveRix.CadUtil.Exp.sv.焦点图层 = "0";
            for (int i = 0; i < names.Length; i++)
            {
                Layer lay = GetLayer(names[i]);
                if (lay!=null)
                {
                    // The layer's contents are cleared before the record is upgraded to write and
                    // erased.
                    lay.Clear_();
                    lay.layObj.UpgradeOpen();
                    try
                    {
                        lay.layObj.Erase(true);
                        layers.Remove(lay);
                    }
                    catch (Exception)
                    {
                        // If the erase throws, the layer stays in the list and a message is queued
                        // through AddFunOne instead.
                        LanveRix.CadUtil.Exp.eve.sRun.AddFunOne((() =>
                        {
                            CoreSYS.Steep.SteepShow("当前图层被锁定，无法删除");
                        }), 100);
                    }
                }

            }
            return true;
        }
        public bool isLayer(string name)
        {
            if (GetLayer(name) == null)
                return false;
            return true;
        }
        public Layer GetLayer(string name)
        {
            foreach (Layer z in layers)
            { 
                // Both sides are upper-cased, and the first match is returned. A null name throws
                // here.
                if (z.Name.ToUpper() == name.ToUpper())
                {
                    return z;
                }
            }         
            return null;
        }
        public List<Layer> GetAllLayer()
        {
            // This is a new list, so adding or removing items does not change layers, but the
            // Layer objects are shared.
            List<Layer> lays = new List<Layer>();
            foreach (Layer l in layers)
                lays.Add(l);
            return lays;
        }
        public List<Entity> GetLayerEndID(params string[] name)
        {
            List<Entity> endids = new List<Entity>(); ;
            foreach (ObjectId objId in CadUtil.CurrentBlockRecord)
            {
                // Every entity is opened for write, even when its layer does not match. The break
                // keeps each entity from being added more than once.
                Entity en = objId.GetEn_(OpenMode.ForWrite);
                for (int i = 0; i < name.Length; i++)
                    if (name[i] == en.Layer)
                    {
                        endids.Add(en);
                        break;
                    }
            }
            return endids;
        }
        public bool GetLayerIsOK(string name, ref Layer lay)
        {
            // The loop body runs only once. The result is true only when the layer exists and
            // ObjDats.objs is not empty, and lay holds the found layer either way.
            while (true)
            {
                lay = GetLayer(name);
                if (lay == null)
                    return false;
                if (lay.ObjDats.objs.Count == 0)
                    break;
                return true;
            }
            return false;
        }
        public bool GetLayerIsOK(string name)
        {
            Layer lay = null;
            return GetLayerIsOK(name, ref lay);
        }
    }
}
