/*
 * Wraps the layer at a given position in a GisVerOp's data source. The constructor fetches the
 * layer and then builds the ZDOp, VerOp and Coor helpers, which all share it. The counting
 * properties walk feature ids 0 to Cout-1 and dispose of each fetched feature. TextMsg gathers the
 * layer's details into one message, and Save flushes edits.
 */
using System;
using System.Collections.Generic;
using OSGeo.OGR;
using OSGeo.OSR;
using ValneBex.GisBase;
using System.Windows.Forms;
using CoreSYS;

namespace ValneBex.GisVer
{
    /// <summary>
    /// 针对Layer的基础层
    /// Layer可以间接性表示要素类别，或数据块
    /// 又派生出Lay类，针对不同要素类别或数据块构造出新的类型，由Lay类使用
    /// </summary>
    public class Lay : GV
    {
        public Layer lay;               //gdal定义的要素对象
        public string name { get { return lay.GetName(); } }      //名称
        /// <summary>
        /// A value of -1 means not yet counted. Cout fills it once, and setting it back to -1
        /// forces a recount.
        /// </summary>
        public int Cout_ = -1;          //基础控制
        /// <summary>
        /// 构造：数据源中第 index 个图层，及其栏目、要素、坐标操作
        /// </summary>
        public Lay(GisVerOp gv, int index)
        {
            this.gv = gv;
            lay = gv.ds.GetLayerByIndex(index);
            SetVar();
        }
        /// <summary>
        /// GetFeatureCount(1) forces OGR to count even when that means scanning every feature.
        /// </summary>
        public int Cout { get { if (Cout_ == -1) { Cout_ = lay.GetFeatureCount(1); } return Cout_; } }
        public int CoutGeNum
        //获取有值要素个数
        {
            get
            {
                int xNu = 0;
                // An id with no feature gives null and is not counted here. CoutZDNum and
                // CoutVoidNum count the rest.
                for (int i = 0; i < Cout; i++)
                {
                    using (Feature feat = lay.GetFeature(i))
                    {
                        if (feat != null && feat.GetGeometryRef() != null) { xNu += 1; }
                    }
                }
                return xNu;
            }
        }
        /// <summary>
        /// Each id in 0 to Cout-1 falls into exactly one of the three counts. For example, with
        /// Cout 5, id 2 lacking geometry and id 4 missing, the counts are 3, 1 and 1.
        /// </summary>
        public int CoutZDNum
        //获取无值要素个数
        {
            get
            {
                int xNu = 0;
                for (int i = 0; i < Cout; i++)
                {
                    Feature feat = lay.GetFeature(i);

                    try
                    {
                        if (feat != null)
                        {
                            if (feat.GetGeometryRef() == null) { xNu += 1; }
                        }
                    }
                    finally
                    {
                        if (feat != null)
                        {
                            feat.Dispose();
                        }
                    }
                }
                return xNu;
            }
        }
        //获取为空要素个数
        public int CoutVoidNum
        {
            get
            {
                int xNu = 0;
                for (int i = 0; i < Cout; i++)
                {
                    Feature feat = null;
                    try
                    {
                        feat = lay.GetFeature(i);
                        if (feat == null) { xNu += 1; }
                    }
                    finally
                    {
                        if (feat != null)
                        {
                            feat.Dispose();
                        }
                    }
                }
                return xNu;
            }
        }
        /// <summary>
        /// Looked up in the owner's layer list on each read, not stored.
        /// </summary>
        public int index { get { return gv.ls.GetLayIndex(this); } } //本层索引号
        public GisType Type { get { return (GisType)lay.GetGeomType(); } }       //类型
        public List<V3d> GetBox()
        {
            return new List<V3d>();
        }
        //设置ZD相关属性，设置坐标相关属性，设置空间操作相关属性
        void SetVar()
        {
            // ZDOp must exist before VerOp, because VerOp takes it in its constructor.
            zdOp = new ZDOp(this);
            verOp = new VerOp(this, zdOp);
            coor = new Coor { lay = lay, par = this };
        }
        public ZDOp zdOp;
        public VerOp verOp;
        public Coor coor;
        public string TextMsg
        {
            get
            {
                // The format string comes from resource 3506 and takes these seven arguments in
                // this order.
                return String.Format(PartStrings.LanveRixStrings.Get(3506),
                    name, Type,
                    Cout, coor.CoorName, coor.CoorWKT,
                    gv.filePath,
                     zdOp.ToString());
            }
        }
        //保存文件的修改
        public bool Save()
        {
            // SyncToDisk returns an OGR error code, and only 0 is reported as success.
            if (lay.SyncToDisk() == 0) { return true; }
            return false;
        }
        public override string ToString()
        {
            return name.ToString();
        }
    }
}
