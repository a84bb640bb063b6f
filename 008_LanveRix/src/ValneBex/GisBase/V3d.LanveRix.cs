using System;
using System.Collections.Generic;

namespace ValneBex.GisBase
{
    /// <summary>
    /// 矢量路径坐标：LanveRix 用到的成员（其余成员在 009_SuperExcel/src/ValneBex/GisBase/V3d.cs，
    /// 从 008_LanveRix/src/ValneBex/GisBase/wDat.cs 的 V3d 移来）
    /// </summary>
    public partial class V3d
    {
        public V3d Copy() { return new V3d(x, y, z); }
        /// <summary>
        /// 判断是否与某点重叠
        /// </summary>
        public bool is重叠(V3d v, double rc)
        {
            if (Cal.Distance2(v, this) < rc) return true;
            return false;
        }
        /// <summary>
        /// 判断两段段是否重叠，方法为判断每段的端点是否重叠
        /// </summary>
        public static bool isLine重叠(V3d a1, V3d a2, V3d b1, V3d b2, double rc)
        {
            if (a1.is重叠(b1, rc) && a2.is重叠(b2, rc)) return true;
            if (a1.is重叠(b2, rc) && a2.is重叠(b1, rc)) return true;
            return false;
        }
        public static bool z是否闭合(List<V3d> vs, double rc = 1E-5)
        {
            if (vs.Count == 1) return false;
            if (Cal.Distance(vs[0], vs[vs.Count - 1]) < rc) return true;
            return false;
        }
        /// <summary>
        /// 临时的位置编号
        /// </summary>
        public int tagIndex;
        /// <summary>
        /// 标注角度
        /// </summary>
        public double tagAngle;
        /// <summary>
        /// 全局点的起始宽度和终止宽度
        /// </summary>
        public double starWidth, endWidth;
        /// <summary>
        /// 路径属性：中间点与前后的两线段为正切的曲线；
        /// 正反两条直线段（即前后两点与中间点成一线）则为：负无穷大
        /// </summary>
        public double bulge;
        /// <summary>
        /// 此点与下一个点的距离
        /// </summary>
        public double tagDis;
        /// <summary>
        /// 本体额外的数据
        /// </summary>
        public object tag;
        public string tagText;
        /// <summary>
        /// 存储的对应的对象的信息
        /// </summary>
        public object jzd;
        /// <summary>
        /// 判断与形参v3d的距离是否小于0.0001，是返回true
        /// </summary>
        public bool Sameto(V3d vector)
        {
            if (Cal.Distance(this, vector) < 0.0001)
            {
                return true;
            }
            return false;
        }
    }
}
