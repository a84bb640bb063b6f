/*
 * ObjDat wraps one drawing object, a GIS shape record or a bare point list, and caches its
 * geometry (Version), field data (ExtendedData) and labels (DataLabel), which are read lazily on
 * first use. The constructors set up the reference holders, and the Read* methods and the Lab
 * getter fill the caches on demand. Static Create* factories build an entity, let a callback set
 * it up, add it through CadUtil.AddEn_ and wrap it. The sort routines order lists by bands of box
 * centres or by nearest-neighbour chaining, using tagBool as the visited mark. 计算界址点号 runs ordered
 * passes over shared state on Point3d2 and Boundary: build boundaries, split chains, number
 * points, merge coincident points, then gather attributes per point group.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using ValneBex.GisVer;
using ValneBex.GisBase;
using CoreSYS;
using CoreSYS2;
using RalvoDor;
using Autodesk.AutoCAD.EditorInput;
using LanriNex.Engine.Exp.SysTab;


namespace LanveRix.Engine.CadDatOp
{
    public partial class ObjDat : ICloneable
    {
        #region 回调
        /// <summary>
        /// 新建对象时设置其属性的回调, 按实体类型各一个
        /// </summary>
        public delegate void SetFun(DBPoint en);
        public delegate void SetFun1(DBText en);
        public delegate void SetFun2(Line en);
        public delegate void SetFun3(Polyline en);
        public delegate void SetFun4(Polyline2d en);
        public delegate void SetFun5(Circle en);
        public delegate void SetFun6(Arc en);
        public delegate void SetFun7(BlockReference en);
        public delegate void SetFun8(MText en);
        public delegate void SetFun9(Spline en);
        public delegate void SetFun10(Ellipse en);
        public delegate void SetFun11(Hatch en);
        public delegate void SetFun12(Xline en);
        public delegate void SetFun13(RasterImage en);
        /// <summary>
        /// 逐个主体对象: 主体对象, 原对象
        /// </summary>
        public delegate void bodyFunction(ObjDat body, ObjDat obj);
        /// <summary>
        /// 复制环岛的多段线后, 加入图中前改它们
        /// </summary>
        public delegate void CopyFunPols(List<Polyline> pls);
        #endregion

        #region 基本功能
        //是否为其他obj的子对象
        ObjDat parObjValue;
        /// <summary>
        /// Falls back to this object when no parent was assigned, so callers always get an owner
        /// and never null.
        /// </summary>
        public ObjDat parObj{
            get {
                if (parObjValue == null) return this;
                return parObjValue;
            }
            set {
                parObjValue = value;
            }
        } 

        /// <summary>
        /// Reads Lab on the owner. For a top-level object that is its own Lab, and the read may
        /// trigger ReadDatLab on first access.
        /// </summary>
        public DatLabelOperations ParentLabel
        {
            get{
                return parObj.Lab;
            }
        }

        /// <summary>
        /// Returns a list holding only this object unless PolygonData is set. In that case the list
        /// comes wholly from PolygonData.GetObjDatForSheelToNei, and this object is not added by
        /// this method.
        /// </summary>
        public List<ObjDat> GetBodyDat()
        {
            List<ObjDat> ls = new List<ObjDat>();
            ls.Add(this);
            if (PolygonData != null)
            {
                ls = new List<ObjDat>();
                ls = PolygonData.GetObjDatForSheelToNei();
            }
            return ls;
        }
  
        /// <summary>
        /// Calls fun once per body object and passes this object as the second argument each time.
        /// Without PolygonData it is a single call, fun(this, this).
        /// </summary>
        public void ForBody(bodyFunction fun)
        {
            List<ObjDat> objs = GetBodyDat();
            ObjDat old = this;
            foreach (var ob in objs){
                fun(ob, old);
            }
        }
        #endregion

        #region 基本功能
        /// <summary>
        /// MemberwiseClone makes a shallow copy. DbObject, ExtendedData, the lists, the ObjRefOp
        /// holders and levelOp all stay shared between the copies.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }

        /// <summary>
        /// Replaces only Version and DataLabel with the results of CloneObjVer and Lab.Copy, and
        /// everything else stays shared as in Clone. Version must already be read, or this throws.
        /// Reading Lab may load the source object's labels first.
        /// </summary>
        public ObjDat CloneObjDat()
        {
            ObjDat obj = Clone() as ObjDat;
            obj.Version = Version.CloneObjVer();
            obj.DataLabel = Lab.Copy();
            return obj;
        }

        /// <summary>
        /// Returns an empty string for objects without an entity, such as those built from shape
        /// records or point lists.
        /// </summary>
        public string layerName
        {
            get
            {
                if (en == null) return "";
                return en.Layer;
            }
        }
        //如果存在名称，赋值
        public bool AddLab(string name, string value)
        {
            // Going through Lab loads the labels if they are not loaded yet. The method returns
            // false only when that yields null, and otherwise it always ends with true.
            DatLabelOperations lab = Lab;
            if (lab != null)
            {
                // Only the first label with a matching name is updated. When no name matches, a
                // new label is appended with the third argument false.
                foreach (DatLabel dl in lab.dats)
                {
                    if (dl.name == name)
                    {
                        dl.value = value;
                        return true;
                    }
                }
                lab.dats.Add(new DatLabel(name, value, false));
                return true;
            }
            return false;
        }

        /// <summary>
        /// Evaluates script against this object's labels with fixed extra arguments, and returns
        /// the script text unchanged when there is no label set.
        /// </summary>
        public string RunLab(string script)
        {
            DatLabelOperations lop = RunLabDat;
            if (lop != null)
            {
                return lop.RunScript(script, "", true, "ж");
            }
            return script;
        }
        /// <summary>
        /// Same value as Lab, so reading it can trigger label loading.
        /// </summary>
        public DatLabelOperations RunLabDat
        {
            get
            {
                return Lab;
            }
        }
        #endregion
        #region 基础
        /// <summary>
        /// Every entry must have an entity, or en.ObjectId throws. ToIDs below skips entries that
        /// have none.
        /// </summary>
        public static List<ObjectId> ListToObjectId(List<ObjDat> objs)
        {
            List<ObjectId> ids = new List<ObjectId>();
            foreach (ObjDat db in objs)
            {
                ids.Add(db.en.ObjectId);
            }
            return ids;
        }
        Level levelOp;
        /// <summary>
        /// Created on first access and kept, so each ObjDat reuses one Level, and copies made by
        /// Clone share it.
        /// </summary>
        public Level LevelOp
        {
            get
            {
                if (levelOp == null)
                {
                    levelOp = new Level(this);
                }
                return levelOp;
            }
        }
        #endregion
        #region 要素标识
        /// <summary>
        /// Set by ReadVerJ. 计算界址点号 reads its Chains and BoundaryPoints and writes its tem fields.
        /// </summary>
        public BoundaryBuilder Boundary;

        /// <summary>
        /// Builds the boundary once. Later calls with different conf or boxs are ignored unless
        /// 强制刷新 is true.
        /// </summary>
        public void ReadVerJ(bool isBody,BoundaryPointConfig conf, List<ObjDat> boxs, bool 强制刷新 = false)
        {
            if (Boundary == null || 强制刷新)
            {
                Boundary = new BoundaryBuilder(isBody,this,conf, boxs);
            }
        }
        #endregion
        #region DataUtill

        public string layerName_虚拟;
        public bool 换行符;
        /// <summary>
        /// When set, GetBodyDat and ForBody take their body list from it instead of this object.
        /// </summary>
        public LanriNex.Engine.CadDatOp.PolsDat PolygonData;
        public int PolDat_Level;

        /// <summary>
        /// When non-null, CopyPolsVer_ copies one ring per entry and Del_包括环岛 deletes every entry.
        /// </summary>
        public List<ObjDat> PolsObjDats;

        /// <summary>
        /// Cache behind PolsGroup, filled by ReadPolsGroup.
        /// </summary>
        public GroupDat pols;


        /// <summary>
        /// Entries without an entity are skipped, so the result can be shorter than dats.
        /// </summary>
        public static List<Entity> ToEns(List<ObjDat> dats)
        {
            List<Entity> ens = new List<Entity>();
            foreach (ObjDat dat in dats)
            {
                if (dat.en != null)
                {
                    ens.Add(dat.en);
                }
            }
            return ens;
        }

        /// <summary>
        /// The filter checks en, but the value is Version.box. Entries must therefore have had
        /// ReadVer_ run. Shape-based objects, which have a Version but no entity, are left out.
        /// </summary>
        public static List<SortBox> ToSortBox(List<ObjDat> dats)
        {
            List<SortBox> sbs = new List<SortBox>();
            foreach (ObjDat dat in dats)
            {
                if (dat.en != null)
                {
                    sbs.Add(dat.Version.box);
                }
            }
            return sbs;
        }

        /// <summary>
        /// Same filter as ToEns. Entries without an entity are skipped instead of throwing.
        /// </summary>
        public static List<ObjectId> ToIDs(List<ObjDat> dats)
        {
            List<ObjectId> ids = new List<ObjectId>();
            foreach (ObjDat dat in dats)
            {
                if (dat.en != null)
                {
                    ids.Add(dat.en.ObjectId);
                }
            }
            return ids;
        }

        /// <summary>
        /// Reads the group on first access. If the lookup gives null, each later access looks it up
        /// again.
        /// </summary>
        public GroupDat PolsGroup
        {
            get
            {
                if (pols == null)
                {
                    ReadPolsGroup();
                }
                return pols;
            }
        }
        //功能块VER复制调用
        public List<ObjDat> CopyPolsVer_(CopyFunPols fun)
        {
            // With both a group and ring list, builds one polyline per ring object from its points
            // and closed flag. Otherwise builds a single polyline from this object's own Version.
            // For example, three ring objects give three polylines.
            List<Polyline> pls = new List<Polyline>();
            if (PolsGroup != null && PolsObjDats != null)
            {
                foreach (ObjDat od in PolsObjDats)
                {
                    Polyline pl = new Polyline();
                    ObjVer.SetPolyline(pl, od.Version.ps, od.Version.isClosed);
                    pls.Add(pl);
                }
            }
            else
            {
                Polyline pl = new Polyline();
                ObjVer.SetPolyline(pl, Version.ps, Version.isClosed);
                pls.Add(pl);
            }
            // fun runs before any polyline is added, so its edits land before the entities enter
            // the drawing. Entries it adds to or removes from pls change what the loop below adds.
            fun(pls);
            List<ObjDat> dats = new List<ObjDat>();
            foreach (Polyline pl in pls)
            {
                CadUtil.AddEn_(pl);
                // Each new entity is wrapped with isReadAll and isReadGroup true, so its geometry,
                // fields and group are read at once.
                dats.Add(new ObjDat(pl, true, true));
            }
            return dats;
        }
        public void ReadPolsGroup()
        {
            // Without an entity this does nothing and pols stays null.
            if (en == null) return;
            pols = CadUtil.TabOps.SharedGroupOp.GetPols(en.ObjectId);
        }

        #region 排序
        /// <summary>
        /// Walks bands of height yJG from maxY downward until the band start drops below minY -
        /// yJG. For example, maxY=10, minY=9 and yJG=0.5 give band starts 10, 9.5, 9 and 8.5. Each
        /// band is ordered right to left.
        /// </summary>
        public static List<ObjDat> Sort(List<ObjDat> SortList, double yJG = 0.5)
        {
            List<ObjDat> sorted = new List<ObjDat>();
            //得到方框大小
            SortBox bx = new SortBox(SortList);
            //计算可以分成多少行
            int s = 0;
            for (double n = bx.maxY; n >= bx.minY - yJG; n -= yJG)
            {
                ++s;
                //得到对应行数的对象
                List<ObjDat> row = new List<ObjDat>();
                foreach (ObjDat tt2 in SortList)
                {
                    // Both band ends are inclusive, so an object centred exactly on a band edge is
                    // picked up by two neighbouring bands.
                    if (tt2.Version.box.CenY >= n && tt2.Version.box.CenY <= n + yJG)
                    {
                        row.Add(tt2);
                    }
                }
                //按顺序排列
                row.Sort((a, b) =>
                {
                    // Comparing b to a gives descending centre X.
                    return b.Version.box.CenX.CompareTo(a.Version.box.CenX);
                });
                //储存
                sorted.AddRange(row);
            }
            // The combined list goes through sc删除重复 with the object itself as key, because edge
            // objects were appended twice.
            sorted = sorted.sc删除重复<ObjDat>((t) => { return t; });
            return sorted;
        }
        /// <summary>
        /// Same band scan, but upward from minY while the band start is at most maxY. For example,
        /// minY=0, maxY=1 and yJG=0.5 give starts 0, 0.5 and 1. Rows are still ordered by
        /// descending X.
        /// </summary>
        public static List<ObjDat> Sort_下到上(List<ObjDat> SortList, double yJG = 0.5)
        {
            List<ObjDat> sorted = new List<ObjDat>();
            //得到方框大小
            SortBox bx = new SortBox(SortList);
            //计算可以分成多少行
            int s = 0;
            for (double n = bx.minY; n <= bx.maxY; n += yJG)
            {
                ++s;
                //得到对应行数的对象
                List<ObjDat> row = new List<ObjDat>();
                foreach (ObjDat tt2 in SortList)
                {
                    if (tt2.Version.box.CenY >= n && tt2.Version.box.CenY <= n + yJG)
                    {
                        row.Add(tt2);
                    }
                }
                //按顺序排列
                row.Sort((a, b) =>
                {
                    return b.Version.box.CenX.CompareTo(a.Version.box.CenX);
                });
                //储存
                sorted.AddRange(row);
            }
            sorted = sorted.sc删除重复<ObjDat>((t) => { return t; });
            return sorted;
        }

        /// <summary>
        /// Greedy chaining that overwrites every item's tagBool. Each pass takes the unvisited
        /// object with the highest box top, then its nearest unvisited neighbour, and marks both.
        /// Each pass marks at least one object, so the loop ends. For example, A (top 10) with B
        /// nearby and a distant C (top 5) give A, B, C.
        /// </summary>
        public static List<ObjDat> Sort2(List<ObjDat> SortList)
        {
            //返回结果
            CadUtil.Exp.sel.OutMsg("开始位置排序...您接下来需要殷切等待一会...");
            List<ObjDat> dts = new List<ObjDat>();
            //初始化标记
            foreach (ObjDat item in SortList) item.tagBool = false;
            //一直取数据，直到取不到数据为止
            //取数据算法如下
            while (true)
            {
                //取到没有标记过的最大数据
                ObjDat ob1 = GetmaxY(SortList);
                // GetmaxY returns null only when every item is marked, which is the only exit.
                if (ob1 == null) break;
                //标记为取出
                ob1.tagBool = true;
                dts.Add(ob1);

                //查找离这个数据最近的数据，
                ObjDat ob2 = FindMinLength(SortList, ob1);
                if (ob2 != null)
                {
                    ob2.tagBool = true;
                    dts.Add(ob2);
                    // The progress check runs only after a neighbour is appended, so a count that
                    // reaches a multiple of 100 on a single pick prints nothing.
                    if (dts.Count % 100 == 0)
                    {
                        CadUtil.Exp.sel.OutMsg(string.Format("...正在查找排序,进度{0}/{1}...", dts.Count, SortList.Count));
                    }
                }
            }
            CadUtil.Exp.sel.OutMsg(string.Format("排序结束，总数量{0},总数据{1}", dts.Count, SortList.Count));
            return dts;
        }

        /// <summary>
        /// Candidates come from a.Version.寻找包围盒(list), not the whole list. Visited items and a
        /// itself are skipped. A strict comparison keeps the first of equal distances. Returns null
        /// when no candidate is left.
        /// </summary>
        static ObjDat FindMinLength(List<ObjDat> list, ObjDat a)
        {
            double re = double.MaxValue;
            ObjDat rp = null;
            //找到半径在5米距离里，周围对象
            //找到长度最近的途中对象，返回如果有就查找
            List<ObjDat> ls = a.Version.寻找包围盒(list);
            foreach (ObjDat oks in ls)
            {
                if (!oks.tagBool)
                {
                    if (oks != a)
                    {
                        double rr = ObjVer.qzdjl取两图像之间的最近距离(oks, a);
                        if (re > rr)
                        {
                            re = rr;
                            rp = oks;
                        }
                    }
                }
            }
            return rp;
        }

        /// <summary>
        /// Returns the first unvisited object with the largest box maxY, with ties kept at the
        /// first. Returns null for an empty list or when all items are marked.
        /// </summary>
        static ObjDat GetmaxY(List<ObjDat> list)
        {
            double rem = double.MinValue;
            ObjDat rfc = null;
            foreach (ObjDat oj in list)
            {
                if (oj.tagBool == false)
                {
                    if (oj.Version.box.maxY > rem)
                    {
                        rem = oj.Version.box.maxY;
                        rfc = oj;
                    }
                }
            }
            return rfc;
        }
        #endregion
        /// <summary>
        /// A direct cast, so a DbObject that is not an Entity throws InvalidCastException here
        /// instead of returning null.
        /// </summary>
        public Entity en
        {
            get
            {
                if (DbObject == null) return null;
                return (Entity)DbObject;
            }

        }

        //删除数据
        public bool Del_包括环岛()
        {
            // Non-drawing objects return false at once. Without PolsObjDats only this entity is
            // deleted, and DelEn_'s result is returned.
            if (!IsCad)
            {
                return false;
            }
            if (PolsObjDats == null)
            {
                return CadUtil.DelEn_(en.ObjectId);
            }
            // Multi-ring path: deletes the group, every ring entity and every object in
            // body.GetObjRef(). It returns true whatever the individual deletes report.
            if (PolsGroup != null)
            {
                PolsGroup.Del();
            }
            foreach (ObjDat item in PolsObjDats)
            {
                CadUtil.DelEn_(item.en.ObjectId);
            }
            foreach (ObjDat item in body.GetObjRef().objs)
            {
                CadUtil.DelEn_(item.en.ObjectId);
            }
            return true;
        }

        /// <summary>
        /// Deletes only this object's own entity. Ring objects and groups are left untouched.
        /// </summary>
        public bool Del()
        {
            if (IsCad)
            {
                return CadUtil.DelEn_(en.ObjectId);
            }
            return false;
        }

        /// <summary>
        /// Null when there is no entity or it is not a DBText.
        /// </summary>
        public DBText DBText
        {
            get
            {
                if (en == null) return null;
                return en as DBText;
            }
        }
        /// <summary>
        /// Requires an entity. Returns the numeric OldId of its ObjectId as text.
        /// </summary>
        public string id_Entity
        {
            get
            {
                int str = en.Id.OldId;
                return str.ToString();
            }
        }

#endregion
        #region 不可序列化
        /// <summary>
        /// The wrapped database object. en casts it, and every drawing operation in this class goes
        /// through it.
        /// </summary>
        public DBObject DbObject;
        /// <summary>
        /// Ends true only for the DBObject constructor. Del and Del_包括环岛 check it before deleting.
        /// </summary>
        public bool IsCad;
        public ObjType type;
        /// <summary>
        /// Filled by ReadVer_ or set directly by the shape and point-list constructors. Its box
        /// drives every sort routine.
        /// </summary>
        public ObjVer Version;
        public ObjZD ExtendedData;
        public ObjZD codeZD;
        public ValneBex.GisVer.VerObj shpObj;
        public DatLabelOperations codeLab;
        /// <summary>
        /// Label cache read through Lab, built by ReadDatLab and copied by CloneObjDat.
        /// </summary>
        public DatLabelOperations DataLabel;
        #endregion

        #region 临时区，一般不存
        /// <summary>
        /// Every constructor creates these four holders, so they are non-null after construction.
        /// </summary>
        public ObjRefOp<ObjDat> ParentRef;
        public ObjRefOp<object> ParentRefObject;
        public ObjRefOp<ObjDat> body;
        public ObjRefOp<object> body_;
        public List<GroupDat> Groups;

        public object tag;
        public object SecondaryTag;
        public object TertiaryTag;
        public object QuaternaryTag;
        public object QuinaryTag;
        public object SenaryTag;

        public object tagPageCell;
        public object tagPage;
        public List<Point3d2> CornerPoints;
        public string cdsText;
        public List<Point3d2> BoundaryPoints;
        public string bhsText;

        public double tagDouble;
        public double tagDouble2;
        #endregion

        #region 特殊
        public string DBTextString;
        public int index;
        /// <summary>
        /// Sort2 resets and sets this flag as its visited mark, so any other use of it is lost
        /// after sorting.
        /// </summary>
        public bool tagBool;
        public ObjDat tagObjDat;
        public string tagText;
        public string tagText2;
        //是否为Text标注
        public string temText;
        public string temText1;
        public string temText2;

        public bool SZtagBool;


        
        public string SZtagText1;
        public string SZtagText2;
        #endregion
        #region ReadOP
        /// <summary>
        /// Group reading goes through en, so a non-Entity DBObject with isReadGroup true throws.
        /// The factories below pass isReadGroup false.
        /// </summary>
        public ObjDat(DBObject db_, bool isReadAll = false, bool isReadGroup = true)
        {
            layerName_虚拟 = "";
            IsCad = true;
            cdsText = "";
            bhsText = "";
            ParentRef = new ObjRefOp<ObjDat>();
            ParentRefObject = new ObjRefOp<object>();
            body = new ObjRefOp<ObjDat>();
            body_ = new ObjRefOp<object>();
            this.DbObject = db_;
            if (isReadGroup)
            {
                ReadPolsGroup();
            }
            // type must exist before the text check, which reads type.typeCAD.
            type = new ObjType(db_, this);   
            if (type.typeCAD == CadObjType.DBText)
            {
                DBTextString = DBText.TextString;
            }
            // With isReadAll, geometry and field data are read immediately instead of on first
            // use.
            if (isReadAll)
            {
                this.ReadVer_();
                this.ReadZD_();
            }
        }
        #region 其他读标识
        /// <summary>
        /// Builds Version once unless forced. It stays null when there is no DbObject. initBox
        /// computes the box that the sort routines read.
        /// </summary>
        public void ReadVer_(bool 强制读 = false)
        {
            if (Version == null || 强制读)
            {
                if (DbObject != null)
                {
                    Version = new ObjVer(DbObject, this);
                    Version.obj = this;
                    Version.initBox();
                }
            }
        }
        /// <summary>
        /// Same caching as ReadVer_: ExtendedData is built once from the database object unless 强制读
        /// is true.
        /// </summary>
        public void ReadZD_(bool 强制读 = false)
        {
            if (DbObject == null) return;
            if ((ExtendedData == null) || 强制读)
            {
                if (DbObject != null)
                {
                    ExtendedData = new ObjZD(DbObject, this);
                    ExtendedData.obj = this;
                }
            }
        }
        /// <summary>
        /// 读标签: 扩展数据的字段, 再加面积/长度/图层等图形标签
        /// </summary>
        public void ReadDatLab(bool 强制读 = false)
        {
            // A forced read also re-reads the field data and geometry, because the flag is passed
            // through to both.
            if (DataLabel != null && !强制读) return;
            ReadZD_(强制读);
            // Shape-based objects have no entity, so their labels are only the field values.
            List<DatLabel> ls = ExtendedData != null ? ExtendedData.GetDatLab() : new List<DatLabel>();
            if (en != null)
            {
                ReadVer_(强制读);
                // Here en is non-null, which means DbObject is set, so ReadVer_ leaves a usable
                // Version for GetGeLab.
                ls.AddRange(GetGeLab(Version.Arem, Version.DisCout));
            }
            DataLabel = new DatLabelOperations(ls);
        }
        #endregion
        #region 不可序列化初始化
        /// <summary>
        /// 读 shp 对象: 各环进 Version (一个环放 ps, 多个环放 PolsV3d), 名称在 nameFilter 中的字段进
        /// ExtendedData (nameFilter 为 null 时取全部). 点图层的对象是 DBPoint, 其他是多段线.
        /// </summary>
        public ObjDat(ValneBex.GisVer.VerObj vo, string[] nameFilter = null) : this()
        {
            // this() runs first, so the holders exist and IsCad is false before the shape data is
            // taken.
            shpObj = vo;
            type = new ObjType(null, this);
            type.IsShape = true;
            type.shpType = vo.lay.Type;
            // Only the two point layer types map to DBPoint, and every other layer type becomes
            // Polyline.
            bool isPoint = vo.lay.Type == ValneBex.GisVer.GisType.点 || vo.lay.Type == ValneBex.GisVer.GisType.点25D;
            type.typeCAD = isPoint ? CadObjType.DBPoint : CadObjType.Polyline;
            // A record without geometry gets an empty ring list instead of null.
            Version = new ObjVer(vo.Ge != null ? vo.Ge.vs.ShpV3d() : new List<List<Point3d2>>());
            Version.obj = this;
            ExtendedData = new ObjZD(vo, nameFilter, this);
            ExtendedData.obj = this;
        }

        /// <summary>
        /// 空对象 (不是 CAD 对象), 由调用者填写几何和标签
        /// </summary>
        public ObjDat()
        {
            // Objects made here are not drawing objects, so Del returns false for them until
            // DbObject and IsCad are set.
            layerName_虚拟 = "";
            IsCad = false;
            cdsText = "";
            bhsText = "";
            ParentRef = new ObjRefOp<ObjDat>();
            ParentRefObject = new ObjRefOp<object>();
            body = new ObjRefOp<ObjDat>();
            body_ = new ObjRefOp<object>();
        }

        public ObjDat(List<Point3d2> ps)
        {
            layerName_虚拟 = "";
            IsCad = true;
            cdsText = "";
            bhsText = "";
            ParentRef = new ObjRefOp<ObjDat>();
            ParentRefObject = new ObjRefOp<object>();
            body = new ObjRefOp<ObjDat>();
            body_ = new ObjRefOp<object>();

            // Overrides the true above, so the final value is false. type and ExtendedData stay
            // null, and only Version is set.
            IsCad = false;
            Version = new ObjVer(ps, this);
        }
        /// <summary>
        /// error is whatever GetObjs reports, and its messages go to the output. For example, 2500
        /// records print progress at 1000 and 2000.
        /// </summary>
        public static ObjDat[] LayToObjDat(ValneBex.GisVer.Lay lay, out int error, string[] nameFilter = null)
        {
            ValneBex.GisVer.VerObj[] objs = lay.verOp.GetObjs(out error, (t) =>
            {
                CadUtil.Exp.sel.OutMsg(t);
            });
            List<ObjDat> ls = new List<ObjDat>();
            int cc = 0;
            foreach (ValneBex.GisVer.VerObj vo in objs)
            {
                cc++;
                if (cc % 1000 == 0)
                {
                    CadUtil.Exp.sel.OutMsg(string.Format("读图层,进度{0}/{1}", cc, objs.Length));
                }
                ObjDat dat = new ObjDat(vo, nameFilter);
                // Polygon, ring and multi-polygon layer types mark each object's Version as
                // closed. The ring check compares the layer type numerically with the OGR value.
                if (lay.Type == ValneBex.GisVer.GisType.面 || (int)lay.Type == (int)OSGeo.OGR.wkbGeometryType.wkbLinearRing || lay.Type == ValneBex.GisVer.GisType.面25D
                    || lay.Type == ValneBex.GisVer.GisType.面集 || lay.Type == ValneBex.GisVer.GisType.面集25D)
                {
                    dat.Version.isClosed = true;
                }
                ls.Add(dat);
            }
            return ls.ToArray();
        }
        /// <summary>
        /// Loads groups only inside an active transaction, and otherwise leaves Groups unchanged.
        /// Requires an entity.
        /// </summary>
        public void ReadGroup(bool 强制读 = false)
        {
            if (Groups == null || 强制读)
            {
                if (CadUtil.CurrentTransaction != null)
                {
                    Groups = CadUtil.TabOps.SharedGroupOp.GetGroup(en.ObjectId);
                }
            }
        }
        /// <summary>
        /// Loads the labels on first access, so any reader of Lab may trigger field and geometry
        /// reads.
        /// </summary>
        public DatLabelOperations Lab
        {
            get
            {
                if (DataLabel == null)
                {
                    ReadDatLab();
                }
                return DataLabel;
            }
        }

        /// <summary>
        /// Builds a fixed label list: area raw and rounded to 2, 3 and 4 places, the same for mu,
        /// length raw and rounded, then layer, type, colour, linetype and plot style. Requires an
        /// entity and type.
        /// </summary>
        public List<DatLabel> GetGeLab(double arem, double leng)
        {
            List<DatLabel> ls = new List<DatLabel>();
            ls.Add(new DatLabel("面积m^2", arem.ToString()));
            ls.Add(new DatLabel("面积m^2-2", RoundOp.RoundText(arem, 2, RoundType.四舍五入)));
            ls.Add(new DatLabel("面积m^2-3", RoundOp.RoundText(arem, 3, RoundType.四舍五入)));
            ls.Add(new DatLabel("面积m^2-4", RoundOp.RoundText(arem, 4, RoundType.四舍五入)));
            ls.Add(new DatLabel("面积Mu", LanriNex.AreaUnits.SquareMetersToMu(arem).ToString()));
            ls.Add(new DatLabel("面积Mu-2", RoundOp.RoundText(LanriNex.AreaUnits.SquareMetersToMu(arem), 2, RoundType.四舍五入).ToString()));
            ls.Add(new DatLabel("面积Mu-3", RoundOp.RoundText(LanriNex.AreaUnits.SquareMetersToMu(arem), 3, RoundType.四舍五入).ToString()));
            ls.Add(new DatLabel("面积Mu-4", RoundOp.RoundText(LanriNex.AreaUnits.SquareMetersToMu(arem), 4, RoundType.四舍五入).ToString()));

            ls.Add(new DatLabel("长度m", leng.ToString()));
            ls.Add(new DatLabel("长度m-2", RoundOp.RoundText(leng, 2, RoundType.四舍五入).ToString()));
            ls.Add(new DatLabel("长度m-3", RoundOp.RoundText(leng, 3, RoundType.四舍五入).ToString()));
            ls.Add(new DatLabel("长度m-4", RoundOp.RoundText(leng, 4, RoundType.四舍五入).ToString()));
            ls.Add(new DatLabel("layer", en.Layer));
            ls.Add(new DatLabel("类型", type.typeCADcn));
            ls.Add(new DatLabel("Color", en.ColorIndex.ToString()));
            ls.Add(new DatLabel("线型", en.Linetype));
            ls.Add(new DatLabel("打印样式", en.PlotStyleName));
            return ls;
        }
        #endregion
        #endregion

        #region 创建新对象

        public void CreateObj(string layName, CadObjType cadObj, string zdName = "")
        {
            // Multi-ring path: one closed polyline per ring, each carrying the field XData. It
            // returns without setting DbObject, so this object still wraps nothing afterwards.
            if (Version.PolsV3d != null)
            {
                ExtendedData.RegAppName();
                List<ObjectId> ids = new List<ObjectId>();
                foreach (List<Point3d2> vs in Version.PolsV3d)
                {
                    Polyline pl = new Polyline();
                    pl.Layer = layName;
                    pl.XData = ExtendedData.GetXdat();
                    ObjVer.SetPolyline(pl, vs, true);
                    // Rings of non-polygon shape types are coloured red.
                    if (type.shpType != ValneBex.GisVer.GisType.面 && type.shpType != ValneBex.GisVer.GisType.面25D)
                    {
                        pl.ColorIndex = LanriNex.CADColorIndex.红;
                    }
                    CadUtil.AddEn_(pl);
                    ids.Add(pl.ObjectId);
                }
                // For polygon shape types, all ring ids are put into one new group, which carries
                // the same XData.
                if (type.shpType == ValneBex.GisVer.GisType.面 || type.shpType == ValneBex.GisVer.GisType.面25D)
                {
                    GroupDat gp = CadUtil.TabOps.SharedGroupOp.CreateGroup("Pols", true, "Pols");
                    gp.group.XData = ExtendedData.GetXdat();
                    gp.Add(ids);
                }
                return;
            }
            // A point object becomes the requested kind, and type.typeCAD is updated to match.
            // Circles get radius 0.25, and text takes the value of field zdName.
            if (type.typeCAD == CadObjType.DBPoint)
            {
                type.typeCAD = cadObj;
                if (cadObj == CadObjType.Circle)
                {
                    Circle cl = new Circle();
                    cl.Radius = 0.25;
                    DbObject = cl;
                }
                else if (cadObj == CadObjType.DBText)
                {
                    DBText tx = new DBText();
                    tx.TextString = ExtendedData.GetZDvalue(zdName);
                    DbObject = tx;
                }
                else if (cadObj == CadObjType.MText)
                {
                    MText cl = new MText();
                    cl.Contents = ExtendedData.GetZDvalue(zdName, "");
                    DbObject = cl;
                }
                else
                {
                    DbObject = new DBPoint();
                }
            }
            else if (cadObj == CadObjType.Polyline3d)
            {
                // Copies each point's x, y and z into the Polyline3d, which gets its vertices in
                // the constructor.
                Point3d[] ay = new Point3d[Version.ps.Count];
                for (int i = 0; i < Version.ps.Count; i++)
                {
                    ay[i] = new Point3d(Version.ps[i].x, Version.ps[i].y, Version.ps[i].z);
                }
                Polyline3d pl = new Polyline3d(Poly3dType.SimplePoly, new Point3dCollection(ay), Version.isClosed);
                DbObject = pl;
                Version.obj = this;
                ExtendedData.obj = this;
            }
            else
            {
                Polyline mp = new Polyline();
                mp.Closed = Version.isClosed;
                DbObject = mp;
                if (Version.ps.Count != 0)
                {
                    // Uses the first point's z as the elevation. An empty point list keeps the
                    // default.
                    mp.Elevation = Version.ps[0].z;
                }
                Version.obj = this;
                ExtendedData.obj = this;
            }
            en.Layer = layName;
            // The Polyline3d already has its vertices from its constructor, and SaveVer_ is not
            // called for it.
            if (cadObj != CadObjType.Polyline3d)
            {
                Version.SaveVer_();
            }
            // Geometry and fields are written onto the object before it is added to the drawing.
            ExtendedData.SaveObjZD_();
            CadUtil.AddEn_(en);
        }
        /// <summary>
        /// The factories share one pattern: create, let fun set it up, add via AddEn_, then wrap
        /// with isReadAll true and isReadGroup false. This one and CreateDBPoint_ behave the same.
        /// </summary>
        public static ObjDat CreateDBPoint(SetFun fun)
        {
            DBPoint db;
            db = new DBPoint();
            fun(db);

            CadUtil.AddEn_(db);
            return new ObjDat(db,true,false);
        }
        public static ObjDat CreateDBPoint_(SetFun fun)
        {
            DBPoint db;

            db = new DBPoint();

            fun(db);
            CadUtil.AddEn_(db);
            return new ObjDat(db, true, false);
        }
        /// <summary>
        /// Opens the entity for write. Returns null when it is not a DBText.
        /// </summary>
        public static DBText ForDBText(ObjectId id)
        {
            Entity ee = CadUtil.GetEn_(id, OpenMode.ForWrite);
            if(ee is DBText)
            {
                return ee as DBText;
            }
            return null;
        }
        /// <summary>
        /// Non-text ids are skipped, and order follows ids.
        /// </summary>
        public static List<DBText> ForDBText(ObjectId[] ids)
        {
            List<DBText> ls = new List<DBText>();
            foreach (ObjectId id in ids)
            {
                DBText ee = ForDBText(id);
                if (ee != null)
                {
                    ls.Add(ee);
                }
            }
            return ls;
        }
        public static ObjDat CreateDBText(SetFun1 fun)
        {
            return CreateDBText_(fun);
        }
        public static ObjDat CreateDBText_(SetFun1 fun)
        {
            DBText db;

            db = new DBText();

            fun(db);
            CadUtil.AddEn_(db);
            return new ObjDat(db, true, false);
        }

        public static ObjDat CreateLine(SetFun2 fun)
        {
            return CreateLine_(fun);
        }
        public static ObjDat CreateLine_(SetFun2 fun)
        {
            Line db;

            db = new Line();

            fun(db);
            CadUtil.AddEn_(db);
            return new ObjDat(db, true, false);
        }

        public static ObjDat CreatePolyline(SetFun3 fun)
        {
            return CreatePolyline_(fun);
        }
        public static ObjDat CreatePolyline_(SetFun3 fun)
        {
            Polyline db;

            db = new Polyline();

            fun(db);
            CadUtil.AddEn_(db);
            return new ObjDat(db, true, false);
        }

        /// <summary>
        /// Geometry, layer and colour are set before fun, so the callback can override them.
        /// </summary>
        public static ObjDat CreatePolyline_(SetFun3 fun,List<Point3d2> ps,int color ,string layer="0",bool isClose=false)
        {
            Polyline db;

            db = new Polyline();
            ObjVer.SetPolyline(db, ps, isClose);
            db.Layer = layer;
            db.ColorIndex = color;

            fun(db);
            CadUtil.AddEn_(db);
            return new ObjDat(db, true, false);
        }
        /// <summary>
        /// Forwards with layer "0" and an open polyline.
        /// </summary>
        public static ObjDat CreatePolyline_(int color ,params Point3d2[] ps)
        {
            return CreatePolyline_(ps.ToList(),color);
        }
        /// <summary>
        /// No callback. Vertices come from CreatePolyLineVer instead of ObjVer.SetPolyline.
        /// </summary>
        public static ObjDat CreatePolyline_( List<Point3d2> ps, int color, string layer = "0", bool isClose = false)
        {
            Polyline db;

            db = new Polyline();
            CreatePolyLineVer(db, ps, isClose);
            db.Layer = layer;
            db.ColorIndex = color;

            CadUtil.AddEn_(db);
            return new ObjDat(db, true, false);
        }
        /// <summary>
        /// Adds each point with its bulge and widths. When closing, the last point is dropped if it
        /// lies within 0.000001 of the first, because Closed supplies that segment. For example, a
        /// square with 5 points and the last equal to the first gives 4 vertices.
        /// </summary>
        public static void CreatePolyLineVer(Polyline db, List<Point3d2> ps, bool isClose)
        {
            for (int i = 0; i < ps.Count; i++)
            {
                if (isClose && i == ps.Count - 1)
                {
                    if (GeometryMath.Distance(ps[0], ps[i]) > 0.000001)
                    {
                        db.AddVertexAt(i, new Point2d(ps[i].x, ps[i].y), ps[i].bulge, ps[i].starWidth, ps[i].endWidth);
                    }
                }
                else
                {
                    db.AddVertexAt(i, new Point2d(ps[i].x, ps[i].y), ps[i].bulge, ps[i].starWidth, ps[i].endWidth);
                }
            }
            db.Closed = isClose;
        }

        public static ObjDat CreatePolyline2d(SetFun4 fun)
        {
            Polyline2d db;

            db = new Polyline2d();

            fun(db);
            CadUtil.AddEn_(db);
            return new ObjDat(db, true, false);
        }

        public static ObjDat CreateCircle(SetFun5 fun)
        {
            return CreateCircle_(fun);
        }
        /// <summary>
        /// Radius and layer are set before fun, so the callback sees and can replace these
        /// defaults.
        /// </summary>
        public static ObjDat CreateCircle_(SetFun5 fun, double r=0.25, string layer = "0")
        {
            Circle db;

            db = new Circle();
            db.Radius = r;
            db.Layer = layer;
            fun(db);

            CadUtil.AddEn_(db);
            return new ObjDat(db, true, false);
        }
        /// <summary>
        /// 默认半径0.25
        /// </summary>
        /// <param name="cen"></param>
        /// <param name="color"></param>
        /// <param name="r"></param>
        /// <returns></returns>
        public static ObjDat CreateCircle_(Point3d2 cen,  double r = 0.25, string layer = "0",int color=1)
        {
            // Converts the point and forwards with the given layer and colour.
            return CreateCircle_(new Point3d(cen.x, cen.y, cen.z), r, layer,color);
        }
        /// <summary>
        /// Takes colour before radius and always uses layer "0".
        /// </summary>
        public static ObjDat CreateCircle_(Point3d2 cen, int color = 1,  double r = 0.25)
        {
            return CreateCircle_(new Point3d(cen.x, cen.y, cen.z), r, "0", color);
        }
        /// <summary>
        /// No callback. Centre, radius, layer and colour are set, then the circle is added.
        /// </summary>
        public static ObjDat CreateCircle_(Point3d cen, double r = 0.25, string layer = "0",int color=1)
        {
            Circle db;

            db = new Circle();
            db.Center = cen;
            db.Radius = r;
            db.Layer = layer;
            db.ColorIndex = color;
            CadUtil.AddEn_(db);
            return new ObjDat(db, true, false);
        }

        public static ObjDat CreateArc(SetFun6 fun)
        {
            Arc db;

            db = new Arc();

            fun(db);
            CadUtil.AddEn_(db);
            return new ObjDat(db, true, false);
        }

        /// <summary>
        /// The reference is built at position from the given block record before fun runs.
        /// </summary>
        public static ObjDat CreateBlockReference(Point3d position, ObjectId blockTableRecord, SetFun7 fun)
        {
            BlockReference db;
            db = new BlockReference(position, blockTableRecord);
            fun(db);

            CadUtil.AddEn_(db);
            return new ObjDat(db, true, false);
        }
        public static ObjDat CreateMText(SetFun8 fun)
        {
            MText db;
            db = new MText();
            fun(db);

            CadUtil.AddEn_(db);
            return new ObjDat(db, true, false);
        }

        public static ObjDat CreateSpline(SetFun9 fun)
        {
            Spline db;

            db = new Spline();

            fun(db);
            CadUtil.AddEn_(db);
            return new ObjDat(db, true, false);
        }

        public static ObjDat CreateEllipse(SetFun10 fun)
        {
            Ellipse db;

            db = new Ellipse();

            fun(db);
            CadUtil.AddEn_(db);
            return new ObjDat(db, true, false);
        }

        public static ObjDat CreateHatch(SetFun11 fun)
        {
            Hatch db;
            db = new Hatch();
            fun(db);

            CadUtil.AddEn_(db);
            return new ObjDat(db, true, false);
        }

        public static ObjDat CreateXline(SetFun12 fun)
        {
            Xline db;
                db = new Xline();
            fun(db);

            CadUtil.AddEn_(db);
            return new ObjDat(db, true, false);
        }

        public static ObjDat CreateRasterImage(SetFun13 fun)
        {
            RasterImage db;
            db = new RasterImage();
            fun(db);

            CadUtil.AddEn_(db);
            return new ObjDat(db, true, false);
        }
        #endregion
        public void SaveObj()
        {
            // Only switches the object to write mode. It writes nothing by itself.
            this.DbObject.UpgradeOpen();
        }
        public void Fly()
        {
            // Passes this entity's id to FlyFire with fixed arguments, so an entity is required.
            CadUtil.Exp.fly.FlyFire(this.en.ObjectId, false, 100, false, null);
        }

        #region 创世界址点号
        public static List<Point3d2> 计算界址点号(List<ObjDat> objs,int strP, bool one1, BoundaryPointConfig conf,bool isBody)
        {
            // Mutates the caller's conf. After this block 启用精简界址点 is always true, so the first
            // message is the one printed.
            if (conf.启用精简界址点 == false)
            {
                conf.启用精简界址点 = true;
                conf.dbcjzd开启最大界址点限制 = false;
                conf.是否限制最小长度 = true;
                conf.限制最小长度 = 0.01;
                conf.是否限制长度 = true;
                conf.限制长度 = 0.01;
                conf.保留角度 = 0.01;
            }

            if (conf.启用精简界址点)
            {
                CadUtil.Exp.sel.OutMsg("启用精简界址点");
            }
            else
            {
                CadUtil.Exp.sel.OutMsg("不启用精简界址点");
            }

            CadUtil.Exp.sel.OutMsg("计算与扩大包围盒");
            // Neighbours come from Version.GetBoxObjs(objs, 0.3) and are stored under "扩大盒". The
            // boundary is built only if missing, so an object with an existing Boundary keeps it.
            foreach (ObjDat ob in objs)
            {
                List<ObjDat> bodys = ob.Version.GetBoxObjs(objs, 0.3);
                ob.body.Adds("扩大盒", bodys);
                ob.ReadVerJ(isBody,conf, bodys);
            }

            CadUtil.Exp.sel.OutMsg("打断线");
            //拆分约草图
            foreach (ObjDat ob in objs)
            {
                // Splits this object's chains at every chain start of each neighbour and at the
                // last chain's end, with tolerance 0.000001. For example, a neighbour with 3
                // chains gives 4 split points. Neighbours need at least one chain.
                foreach (ObjDat ob2 in ob.body.GetObjRef("扩大盒").objs)
                {
                    if (ob2 != ob)
                    {
                        for (int i = 0; i < ob2.Boundary.Chains.Count; i++)
                        {
                            BoundarySegment jz = ob2.Boundary.Chains[i];
                            ob.Boundary.拆分界址线(jz.StartPoint, 0.000001);
                        }
                        ob.Boundary.拆分界址线(ob2.Boundary.Chains[ob2.Boundary.Chains.Count - 1].EndPoint, 0.000001);
                    }
                }
            }

            //获取界址点编号
            foreach (ObjDat ob in objs)
            {
                // Each object numbers its own points starting at 1 before the shared numbering
                // below.
                ob.Boundary.编号(1);
            }

            CadUtil.Exp.sel.OutMsg("合并界址点编号");

            //合并界址点编号
            foreach (ObjDat ob in objs)
            {
                List<ObjDat> obs2 = ob.body.GetObjRef("扩大盒").objs;
                // Snapshots each object's points and neighbour list, so the next loop can read its
                // neighbours' points.
                ob.Boundary.tem界址点暂存 = ob.Boundary.BoundaryPoints;
                ob.Boundary.tem包围盒暂存 = obs2;
            }
            List<Point3d2> all = new List<Point3d2>();

            // Each point gets one shared list of all points of its object's neighbours. all
            // collects every point of every object in object order.
            foreach (ObjDat ob in objs)
            {
                List<Point3d2> ls3 = new List<Point3d2>();
                foreach (ObjDat ob2 in ob.Boundary.tem包围盒暂存)
                {
                    ls3.AddRange(ob2.Boundary.tem界址点暂存);
                }
                foreach (Point3d2 vv in ob.Boundary.tem界址点暂存)
                {
                    vv.tag周围界址点 = ls3;
                    all.Add(vv);
                }
            }
            CadUtil.Exp.sel.OutMsg("计算共点");
            // When one1 is true, the numbers from 编号 are kept. Otherwise -1 marks every point as
            // unnumbered before renumbering.
            if (conf.启用精简界址点 && !one1)
            {
                foreach (Point3d2 vv in all)
                {
                    vv.JZDnum = -1;
                }


                // Example with strP = 1 and points A, B, C, where B lies within CadUtil.Tolerance
                // of A. A and B both get 1, C gets 2, and nextNumber ends at 3.
                int nextNumber = strP;
                for (int i = 0; i < all.Count; i++)
                {
                    if (i % 100000 == 0)
                    {
                        CadUtil.Exp.sel.OutMsg(string.Format("开始共点{0}/{1}", i, all.Count));
                    }
                    Point3d2 vv = all[i];
                    // With sharing on, the first unnumbered point takes nextNumber, and 共点同时编号
                    // gives the same number to every nearby point, so those are skipped later.
                    // Without sharing, each point gets the next number.
                    if (conf.允许共用界址点)
                    {
                        if (vv.JZDnum == -1)
                        {
                            vv.JZDnum = nextNumber;
                            ObjDat.共点同时编号(vv.tag周围界址点, vv, nextNumber, CadUtil.Tolerance);
                            ++nextNumber;
                        }
                    }
                    //不计算共点
                    else
                    {
                        vv.JZDnum = nextNumber;
                        ++nextNumber;
                    }
                }

            }
            CadUtil.Exp.sel.OutMsg("计算界址点属性");
            List<List<Point3d2>> vvs = new List<List<Point3d2>>();
            //添加共点情况
            foreach (Point3d2 v in all)
            {

                // With sharing and not one1, each point not absorbed into another contributes its
                // queue of coincident points. Otherwise each point forms its own group.
                if (!one1 && conf.允许共用界址点 && !one1)
                {
                    if(!v.tem忽略)
                        vvs.Add(v.tem共点队列);
                }
                else
                {
                    vvs.Add(new List<Point3d2>(){v});
                }
            }
            //计算要素数据情况
            //计算A-B-链接情况
            //设置 **宗地编码
            //设置 **农户编码
            //设置 ** 界址点描述
            List<Point3d2> objps = new List<Point3d2>();
            for (int i = 0; i < vvs.Count; i++)
            {
                // The first point of a group stands for it and receives all results. For example,
                // two points from parcels with one FBF_BM but different DKBM give one 发包方编码 and
                // two joined DKBM values.
                Point3d2 vv = vvs[i][0];
                if (i % 10000 == 0)
                {
                    CadUtil.Exp.sel.OutMsg(string.Format("计算共点属性{0}/{1}", i, vvs.Count));
                }
                List<string> cd = new List<string>();
                List<string> ch = new List<string>();
                List<string> ids = new List<string>();
                foreach (Point3d2 v3 in vvs[i])
                {
                    // Every point's Objdat must be an ObjDat with ExtendedData, or this throws.
                    ObjDat ob = v3.Objdat as ObjDat;
                    cd.Add(ob.ExtendedData.GetZDvalue("CBF_BM"));
                    ch.Add(ob.ExtendedData.GetZDvalue("FBF_BM"));
                    ids.Add(ob.ExtendedData.GetZDvalue("DKBM"));
                }
                // Duplicates are removed before joining, so parcels sharing a code list it once.
                cd = cd.Distinct().ToList();
                ch = ch.Distinct().ToList();
                ids = ids.Distinct().ToList();
                vv.发包方编码 = ListCounter.ListToText(ch, "ж", "");
                vv.承包方编码 = ListCounter.ListToText(cd, "ж", "");
                vv.地块编码 = ListCounter.ListToText(ids, "ж", "");

                vv.z界址点描述 = getStr(vv);


                // Records how many points were merged into this group.
                vv.共用点数 = vvs[i].Count;


                objps.Add(vv);


            }
            return objps;
        }
        static string getStr(Point3d2 a)
        {
            // Uses the end segment of line_s and the start segment of line_e. An empty 四至 becomes
            // "村", and "***" is appended when the point is shared.
            BoundarySegment jz1 = a.line_s as BoundarySegment;
            BoundarySegment jz2 = a.line_e as BoundarySegment;
            string endSide = jz1.z尾.四至;
            if (endSide == "") endSide = "村";
            string startSide = jz2.z首.四至;
            if (startSide == "") startSide = "村";
            string sharedMark = "***";
            if (!a.z是否共点) sharedMark = "";
            return string.Format("由北顺时针转[{0}]为[{1}]，由北顺时针转[{2}]为[{3}]" + sharedMark,
                jz1.z尾.朝向角度名称, endSide, jz2.z首.朝向角度名称, startSide);
        }
        public static Point3d2 查找相同点并设置为共点(List<Point3d2> vs, Point3d2 v, double rc = 0.001)
        {
            // Returns the first other point within rc, inclusive, and marks both as shared.
            // Returns null when none is found.
            foreach (Point3d2 vv in vs)
            {
                if (GeometryMath.Distance(vv, v) <= rc)
                {
                    if (vv != v)
                    {
                        vv.z是否共点 = true;
                        v.z是否共点 = true;
                        return vv;
                    }
                }
            }
            return null;
        }
        public static int 共点同时编号(List<Point3d2> vs, Point3d2 v, int p,double rc)
        {
            // v gets number p and a new queue starting with itself. Each other point within rc
            // joins the queue and is numbered p, shared and ignored. For example, one coincident
            // point returns 2.
            int pp = 1;
            v.JZDnum = p;

            v.tem共点队列 = new List<Point3d2>();
            v.tem共点队列.Add(v);

            foreach (Point3d2 vv in vs)
            {
                if (GeometryMath.Distance(vv, v) <= rc)
                {
                    if (vv != v)
                    {
                        v.tem共点队列.Add(vv);
                        vv.JZDnum = p;
                        vv.z是否共点 = true;
                        vv.tem忽略 = true;
                        v.z是否共点 = true;
                        v.JZDnum = p;

                        ++pp;
                    }
                }
            }
            return pp;
        }
        #endregion

        private class BoxedPointGroup
        {
            /// <summary>
            /// Holds a set of points with the box that the set lies in.
            /// </summary>
            public List<Point3d2> Points = new List<Point3d2>();
            public SortBox Bounds;

            public BoxedPointGroup()
            {
            }

            public BoxedPointGroup(List<Point3d2> points, SortBox box)
            {
                Points = points;
                Bounds = box;
            }
        }

        private class BoxedPointGroupSet
        {
            public List<BoxedPointGroup> Items;

            /// <summary>
            /// Returns the points of every group whose Bounds overlaps box with margin 0.25, in
            /// Items order. Items must be set.
            /// </summary>
            public List<Point3d2> FindPoints(Point3d2 point, SortBox box)
            {
                List<Point3d2> ls = new List<Point3d2>();
                foreach (BoxedPointGroup item in Items)
                {
                    if (item.Bounds.包围盒是否重叠(box, 0.25))
                    {
                        ls.AddRange(item.Points);
                    }
                }
                return ls;
            }
        }
    }
}
