/*
 * Sorts drawing objects by their CAD object type. Each added object goes into one flat list and
 * also into the group whose type matches, and a group is created the first time a type is seen.
 * Lookups scan the groups in order. The text summary counts objects per group and in total. Each
 * group can also collect field names from its objects' extended data and forward the ReadVer_ and
 * ReadZD_ calls to them.
 */
namespace LanriNex.Engine.Exp
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Autodesk.AutoCAD.DatabaseServices;
    using LanveRix.Engine.CadDatOp;
    using Autodesk.AutoCAD.Geometry;
    using Autodesk.AutoCAD.Runtime;
    using CoreSYS;
    using LanveRix;

    /// <summary>
    /// 根据过滤器分类的obj集合
    /// </summary>
    public class LayObjsOp
    {
       /// <summary>
       /// Holds one group per CAD type only while objects arrive through AddObj; the list is
       /// public, so direct edits can break that.
       /// </summary>
       public  List<LayObjs> ObjTypes = new List<LayObjs>();
       public List<ObjDat> objs = new List<ObjDat>();

       /// <summary>
       /// Adding the same object twice puts it twice in both the flat list and its group.
       /// </summary>
       public void AddObj(ObjDat obj) {
           objs.Add(obj);
           LayObjs layT = GetTypeObj(obj.type.typeCAD);
           if (layT != null)
               layT.Objs.Add(obj);
           else
               ObjTypes.Add(new LayObjs(obj));
       }

       public LayObjs GetTypeObj(CadObjType type)
       {
           foreach (var item in ObjTypes)
           {
               if (item.type == type)
                   return item;
           }
           return null;
       }
       /// <summary>
       /// Unlike GetTypeObj, the loop does not stop at a match, so the last matching group is
       /// returned. With no match, a new empty group is returned that is not stored in ObjTypes.
       /// </summary>
       public LayObjs GetTypeObjNoNull(CadObjType type)
       {
           LayObjs layT=null;
           foreach (var item in ObjTypes)
           {
               if (item.type == type)
               {
                   layT = item;
                   continue;
               }
           }
           if (layT == null)
               layT = new LayObjs();
           layT.type = type;
           return layT;
       }
       public override string ToString()
       {
           string mag = "";

           for (int i = 0; i < ObjTypes.Count; i++)
           {
               var t = this.ObjTypes[i];
              mag = mag + string.Format("{0}类型对象数:{1}；", ObjType.TypeForCn(t.type), t.Objs.Count);
               // Groups are separated by \r\n with none after the last, so the total lands on the
               // last group's line; counts 3 and 2 give "…:3；\r\n…:2；总对象数:5；".
               if (i + 1 == ObjTypes.Count)
               {
                   break;
               }
               mag = mag + "\r\n";
           }
           mag = mag + string.Format("总对象数:{0}；", this.objs.Count);
           // An empty flat list replaces the whole message, whatever groups exist.
           if (this.objs.Count == 0) mag = "无对象。";
           return mag;
       }
    }
    public partial class LayObjs
    {
        public CadObjType type;
        public ObjType typeObj;
        public List<ObjDat> Objs = new List<ObjDat>();

        /// <summary>
        /// Leaves type at its default and typeObj null; GetTypeObjNoNull sets type afterwards.
        /// </summary>
        public LayObjs()
        {
        }

        /// <summary>
        /// A group for the type of obj, holding obj.
        /// </summary>
        public LayObjs(ObjDat obj)
        {
            type = obj.type.typeCAD;
            typeObj = obj.type;
            Objs.Add(obj);
        }

        public static List<string> GetZDnames(List<ObjDat> objs)
        {
            List<string> layers = new List<string>();
            foreach (var item in objs)
            {
                layers.AddRange(item.ExtendedData.GetZDnames());
            }
            // The selector maps each name to upper case, so names that differ only in letter case
            // share one key.
            return (from t in layers select t).Distinct((t) => { return t.ToUpper(); }).ToList();//按字段名重复去掉
        }
        public List<string> GetZDList()
        {
            return GetZDnames(this.Objs);
        }
        public void ReadVer_() {
            foreach (var item in Objs)
            {
                item.ReadVer_(false);
            }
        }
        public void ReadZD_() {
            foreach (var item in Objs)
            {
                item.ReadZD_(false);
            }
        }
    }
}
