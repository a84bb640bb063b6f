/*
 * Wraps an AutoCAD Group so callers can read and change its members, properties and extended data
 * through one object. The constructor stores the group, copies its name, creates empty reference
 * holders for parent and child links, and loads extended data through ReadZD_. GetGroupEn caches
 * the member ids, and GetGroupObjdats_ and FindGroup reuse that cache until a caller asks for a
 * refresh. The Add, Remove and Clear methods change the group directly and leave the cached id
 * array as it was. The property accessors read and write the underlying group.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Autodesk.AutoCAD.DatabaseServices;
using LanveRix.Engine.CadDatOp;

namespace LanriNex.Engine.Exp.SysTab
{
    /// <summary>
    /// group放数据简化类，因为此类操作较频繁，简化操作
    /// </summary>
    public class GroupDat : TabObj
    {
        #region 定义
        /// <summary>
        /// 常用参数（好像就用这个，其他三个都是预留，主要是借鉴参考示例中的设定）
        /// </summary>
        public ObjZD ExtendedData;
        #region 预留参数
        /// <summary>
        /// 父体数据
        /// </summary>
        public ObjRefOp<ObjDat> ParentObjDat;
        /// <summary>
        /// 父体数据
        /// </summary>
        public ObjRefOp<object> ParentObject;
        /// <summary>
        /// 父体数据
        /// </summary>
        public ObjRefOp<GroupDat> ParentGroup;
        /// <summary>
        /// 子体数据
        /// </summary>
        public ObjRefOp<GroupDat> body;
        /// <summary>
        /// 子体数据
        /// </summary>
        public ObjRefOp<ObjDat> body_;
        /// <summary>
        /// 子体数据
        /// </summary>
        public ObjRefOp<object> body__;
        /// <summary>
        /// 数据
        /// </summary>
        public Object tag;
        /// <summary>
        /// 编号
        /// </summary>
        public int index;
        /// <summary>
        /// 标记
        /// </summary>
        public bool tagBool;
        /// <summary>
        /// 数据
        /// </summary>
        public ObjDat tagObjDat;
        /// <summary>
        /// 数据
        /// </summary>
        public string tagText;
        #endregion
        /// <summary>
        /// 域容器
        /// </summary>
        public Group group;
        /// <summary>
        /// 组
        /// </summary>
        ObjectId[] ids;
        #endregion

        public GroupDat(Group group)
        {
            Name = group.Name;
            this.group = group;
            ParentObjDat = new ObjRefOp<ObjDat>();
            ParentObject = new ObjRefOp<object>();
            ParentGroup = new ObjRefOp<GroupDat>();
            body = new ObjRefOp<GroupDat>();
            body_ = new ObjRefOp<ObjDat>();
            body__ = new ObjRefOp<object>();
            // This runs after group is assigned because ReadZD_ builds ExtendedData from that
            // field.
            ReadZD_();
        }
        #region 方法
        #region 下放
        /// <summary>
        /// 删除
        /// </summary>
        public void Del()
        {
            // The members are removed from the group before the group object itself is erased.
            group.Clear();
            group.Erase(true); //真正删除
        }
        public void SetXdat(List<ZDdat> dats)
        {
            // A new ObjZD is built from the list and written to the group. ExtendedData is not
            // updated here, so call ReadZD_ again to see the saved values.
            var zdt = new ObjZD(dats);
            zdt.SaveObjZD_forDB(group);
        }
        public void ReadZD_(bool 强制读 = false)
        {
            // When 强制读 is true, the read goes ahead even if group is null.
            if (group != null|| 强制读)
            {
                ExtendedData = new ObjZD(group);
            }
        }
        #region 属性res
        public string Description { get { return group.Description; } set { group.Description = value; } }
        public bool IsAnonymous { get { return group.IsAnonymous; } }
        public bool IsNotAccessible { get { return group.IsNotAccessible; } }
        public string name { get { return group.Name;} set { group.Name = value; }}
        public int NumEntities { get { return group.NumEntities; } }
        public bool Selectable { get { return group.Selectable; } set { group.Selectable = value; } }
        #endregion
        /// <summary>
        /// 组获取集合
        /// </summary>
        /// <param name="isUp">是否重新读取</param>
        /// <returns>组内实体id</returns>
        public ObjectId[] GetGroupEn(bool isUp = false)
        {
            // Setting the cache to null makes the check below reload the ids from the group.
            if (isUp)
            {
                ids = null;
            }
            // After the first load, later calls return the same array instance. Entities added or
            // removed afterwards show up only after a call with isUp set to true.
            if (ids == null)
            {
                ids = group.GetAllEntityIds();
            }
            return ids;
        }
        /// <summary>
        /// 获取组里面
        /// </summary>
        /// <returns></returns>
        public List<ObjDat> GetGroupObjdats_(bool isUp = false)
        {
            var list = new List<ObjDat>();
            // Uses the cached id array unless isUp is true, in which case the members are re-read
            // from the group first.
            var aIds = GetGroupEn(isUp);
            for (int i = 0; i < aIds.Length; i++)
            {
                var item = aIds[i];
                // Each id is opened for read and wrapped in an ObjDat, so the list keeps the order
                // of the id array.
                var objDat = new ObjDat(LanveRix.CadUtil.GetEn_(item, OpenMode.ForRead), true, false);
                list.Add(objDat);
            }
            return list;
        }
        /// <summary>
        /// 查找是否存在组内
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public bool FindGroup(ObjectId id)
        {
            // This uses the cached ids, so an entity added after the cache was filled is not found
            // until GetGroupEn(true) is called.
            ObjectId[] groupIds = GetGroupEn();
            for (int i = 0; i < groupIds.Length; i++)
            {
                ObjectId item = groupIds[i];
                // Ids are matched by their OldId values rather than by ObjectId equality.
                if (item.OldId == id.OldId)
                    return true;
            }
            return false;
        }
        /// <summary>
        /// 清理数据
        /// </summary>
        public void Clear()
        {
            group.Clear();
        }
        /// <summary>
        /// 添加组内容
        /// </summary>
        /// <param name="id"></param>
        public void Add(ObjectId id)
        {
            group.Append(id);
        }
        public void Add(params ObjectId[] ids)
        {
            // The params array is copied into a list and passed to the list overload, which
            // appends each id in order.
            Add(ids.ToList<ObjectId>());
        }
        public void Add(params ObjDat[] ids)
        {
            Add(ids.ToList<ObjDat>());
        }
        public void Add(List<ObjectId> ids)
        {
            foreach (var item in ids)
            {
                group.Append(item);
            }
        }
        public void Add(List<ObjDat> ids)
        {
            foreach (var item in ids)
            {
                // Each wrapper adds the ObjectId of its entity, read through item.en.
                group.Append(item.en.ObjectId);
            }
        }
        /// <summary>
        /// 组内删除去除
        /// </summary>
        /// <param name="id"></param>
        public void Remove(ObjectId id)
        {
            group.Remove(id);
        }

        #endregion
        public override string ToString()
        {
            // This returns the group's current name, read from the group each time, not the Name
            // copied in the constructor.
            return group.Name;
        }
        #endregion
    }

}
