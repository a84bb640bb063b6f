/*
 * Creates, looks up and deletes AutoCAD groups through GroupDat wrappers kept in the inherited
 * objs list. Up_ rebuilds that list, and the separate Pols list, from the drawing's group
 * dictionary inside the current transaction, erasing empty groups on the way. Lookups and
 * deletions walk only these cached lists, so they reflect the drawing as of the last Up_ call, and
 * GetPols needs Up_ to have run first. The CreateGroup overloads all funnel into the first one.
 */
using Autodesk.AutoCAD.DatabaseServices;
using LanveRix;
using System.Collections.Generic;
using System.Linq;

namespace LanriNex.Engine.Exp.SysTab
{
    /// <summary>
    /// 群组操作类
    /// </summary>
    public class GroupOp : TabsBase<GroupDat>
    {
        /// <summary>
        /// Groups whose Description equals string-table entry 14934; assigned only by ToGroup and
        /// read by GetPols.
        /// </summary>
        List<GroupDat> Pols;
        /// <summary>
        /// 新建一个群组，
        /// </summary>
        /// <param name="name">群组名</param>
        /// <param name="isSel">在命令框中选择图形对象是否属于这个群组</param>
        /// <param name="Description">群组说明，在这个类中主要的作用是绑定关联数据</param>
        /// <returns>新建的群组</returns>
        public GroupDat CreateGroup(string name, bool isSel = true, string Description = "")
        {

            // The group's description comes from Description and its selectable flag from isSel;
            // name serves only as the dictionary key.
            Group group = new Group(Description, isSel);
            DBDictionary gd = (DBDictionary)CadUtil.CurrentTransaction.GetObject(CadUtil.db.GroupDictionaryId, OpenMode.ForRead);
            gd.UpgradeOpen();
            gd.SetAt(name, group);
            // Registers the new group with the current transaction; the returned GroupDat is not
            // in objs until the next Up_.
            CadUtil.CurrentTransaction.AddNewlyCreatedDBObject(group, true);
            return new GroupDat(group);
        }

        /// <summary>
        /// 实体列表类型转换ObjectId列表
        /// </summary>
        /// <param name="ens">列表</param>
        /// <returns></returns>
        public static List<ObjectId> ensToids(List<Entity> ens)
        {
            // Keeps the order of ens; an empty list gives an empty result.
            List<ObjectId> re = new List<ObjectId>();
            
                foreach (Entity en in ens)
                {
                    re.Add(en.ObjectId);
                } 
                return re;
            
        }


        //为群组添加图形对象
        /// <summary>
        /// 新建的群组，不仅仅帮助将图形归入群组，它是带有关联数据的，这样的好处是帮助实现了实体元素搜索的功能。如果XADta为NULL，则由AutoCAD控制可在设计界面进行选择图形对象。
        /// </summary>
        /// <param name="name">群组名称</param>
        /// <param name="ids">图形对象的ID</param>
        /// <returns></returns>
        public GroupDat CreateGroup(string name,params ObjectId[] ids)
        {
            GroupDat group = default(GroupDat);

            // Binds to the first overload, so the group is selectable with an empty description.
            group = CreateGroup(name,true);
            ObjectId[] items = ids;
            // Ids are added in the given order, e.g. {A, B} gives a group holding A then B; with
            // no ids the group stays empty and the next Up_ erases it.
            for (int i = 0; i < items.Length; i++)
            {
                ObjectId item = items[i];
                group.Add(item);
            }
            return group;
        }
        /// <summary>
        ///     新建的群组，不仅仅帮助将图形归入群组，它是带有关联数据的，这样的好处是帮助实现了实体元素搜索的功能。如果XADta为NULL，则由AutoCAD控制可在设计界面进行选择图形对象。
        /// </summary>
        /// <param name="name"></param>
        /// <param name="dats">用于与群组关联的数据</param>
        /// <returns></returns>
        public GroupDat CreateGroup(string name, params LanveRix.Engine.CadDatOp.ZDdat[] dats)
        {
            // With only a name this binds to the non-params overload rather than either params
            // form; the dats are then attached as a list.
            var a = CreateGroup(name);
            a.SetXdat(dats.ToList());
            return a;
        }

         
         //查询该图形（对象）归属的群组有哪些
         /// <summary>
         /// 查询该图形（对象）归属的群组有哪些
         /// </summary>
         /// <param name="id">图形对象ID</param>
         /// <returns></returns>
        public List<GroupDat> GetGroup(ObjectId id)
        {
            // Result is an empty list, not null, when no cached group contains the id.
            List<GroupDat> q = new List<GroupDat>();
            foreach (var item in objs)
            { 
                if (item.FindGroup(id)) q.Add(item);
            }
            return q;     
        }
        //查询多段线
        /// <summary>
        /// 查询符合匹配面要求的多段线
        /// </summary>
        /// <param name="id">多段线</param>
        /// <returns></returns>
        public GroupDat GetPols(ObjectId id)
        {
            GroupDat group = default(GroupDat);//用于保存图形所归属的编码群组
            // Returns the first Pols group that contains the id and matches entry 14934, or null
            // if none does.
            foreach (GroupDat d in Pols)//编码群组
                if (d.Description == Resources2.StringTable.GetString2(14934) && d.FindGroup(id))//如果图形归属于该编码群组
                {
                    group = d;//就将该编码群组赋给输出值
                    break;
                }
            if (group != null)//如果输出值不为空
                return group;//返回值
            return null;//否则返回空
        }
         //根据编码查找群组
          /// <summary>
         /// 根据编码查找群组
         /// </summary>
         /// <param name="Description">编码</param>
         /// <returns></returns>
        public GroupDat GetGroupForDes(string Description)
        {
            GroupDat group = default(GroupDat);
            // Linear scan; with duplicate descriptions the earlier entry in objs wins, and no
            // match gives null.
            foreach (GroupDat g in objs)
                if (g.Description == Description)
                {
                    group = g;
                    break;
                }
            if (group != null)
                return group;
            return null;
        }
         //删除空群组
         /// <summary>
         /// 删除空群组
         /// </summary>
        public void DelForVoid()
        {
            // Groups are judged by their cached wrappers, not reread from the drawing.
            foreach (GroupDat g in objs)
                if (g.NumEntities == 0)
                    g.Del();
        }
        /// <summary>
        /// 删除符合条件的群组
        /// </summary>
        /// <param name="fun"></param>
        public void DelFoFun(DelFun fun)
        {
            // A null predicate deletes nothing; otherwise each cached group it returns true for is
            // deleted.
            if (fun == null)
                return;
            foreach (GroupDat g in objs)//遍历表格
            {
                if (fun.Invoke(g) == true)
                    g.Del();
            }
           
        }
         //更新群组清单
         /// <summary>
         /// 更新群组清单
         /// </summary>
        public void Up_()
        {
            // Without an active transaction the cached lists are left unchanged.
            if (CadUtil.CurrentTransaction != null)
                this.ToGroup(CadUtil.CurrentTransaction, CadUtil.CurrentBlockTable, CadUtil.CurrentBlockRecord);
        }
          //转换群组表为GroupDat对象列表
          /// <summary>
         ///转换群组表为GroupDat对象列表
         /// </summary>
         /// <param name="tr"></param>
         /// <param name="bt"></param>
         /// <param name="ms"></param>
        void ToGroup(Transaction tr, BlockTable bt, BlockTableRecord ms)
        {
            // Both caches are rebuilt from scratch, so groups removed elsewhere drop out here.
            objs.Clear();//清空缓存
            // Opened for write because empty groups are erased during the walk.
            var groups = (DBDictionary)tr.GetObject(CadUtil.db.GroupDictionaryId, OpenMode.ForWrite);//获取群组表格
            bool isClosed = false;
            int processedCount = 0;
            int position = 0;//检查数量
            Pols = new List<GroupDat>();
            CadUtil.ForTime(new CadUtil.LoadFun(() =>
            {
                foreach (DBDictionaryEntry item in groups)//遍历群组
                {
                    position = position + 1;//图元分类数量统计
                    Group group = (Group)tr.GetObject(item.Value, OpenMode.ForWrite);//获取群组
                    // Empty groups are erased and skipped, so they never reach objs or Pols.
                    if (group.NumEntities == 0)//如果不包含图元对象
                    {
                        group.Erase(true);//将群组删除
                        processedCount++;
                        isClosed = true;
                        continue;//一下代码跳过，不执行
                    }
                    GroupDat g = null;
                    if (objs == null)
                        this.objs = new List<GroupDat>();
                    g = new GroupDat(group);//否则根据群组建立一个编码群组
                    objs.Add(g);//将编码群组add至list
                    // Matching groups are listed in Pols as well as in objs.
                    if (g.Description == Resources2.StringTable.GetString2(14934))//如果是匹配对象
                        Pols.Add(g);//add至匹配列表
                }

            }), "读取群组", "读取群组");

        }
        /// <summary>
        /// 找到符合条件就删除
        /// </summary>
        /// <param name="g"></param>
        /// <returns></returns>
        public delegate bool DelFun(GroupDat g);

    }
}
