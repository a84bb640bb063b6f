/*
 * Holds the inputs for one clipping pass and, in Cur, filters candidate entities against 图形裁剪范围
 * before passing them to CurMath.Cur_ with 图框输出范围 and a fixed CurConfig. The overload that also
 * takes the 原始 and 目标 point arrays runs only when 地块不规则裁剪_原始 is set, conf enables 启用不规则裁剪 and 是否旋转
 * is false.
 */
using System.Collections.Generic;
using System.Linq;
using LanveRix.Engine.CadDatOp;
using ValneBex.GisBase;
using Autodesk.AutoCAD.DatabaseServices;
using TDQQ.s9.ZDTConfig;
using System.Windows.Forms;
using LanriNex;



namespace BellaLor
{
    /// <summary>
    /// 进行实际裁剪的核心参数类
    /// </summary>
    public class CurPar
    {
        public ObjDat WorkingTrimObject;
        public ObjDat NextTrimObject;
        /// <summary>
        /// 当前裁剪对象
        /// </summary>
        public ObjDat 当前裁剪对象;

        /// <summary>
        /// 不规则裁剪起始点
        /// </summary>
        public List<Point3d2> 地块不规则裁剪_原始;
        /// <summary>
        /// 不规则裁剪终止点
        /// </summary>
        public List<Point3d2> 地块不规则裁剪_目标;
        /// <summary>
        /// 是否旋转
        /// </summary>
        public bool 是否旋转;

        public RalvoDor._3输出.导航.MapForm.CuttingMainDat conf;
        public SortBox 图框输出范围;
        public SortBox 图形裁剪范围;

        public void Rotate(Angle ang)
        {
        }


        public LanriNex.curOp Cur(List<Entity> 待裁实体)
        {

            // Entities are first tested for bounding-box overlap with the clip range at a 0.0001
            // tolerance.
            List<Entity> datss = 图形裁剪范围.包围盒是否重叠(待裁实体, 0.0001);

            LanriNex.curOp dd = null;

            // Text and circle zoom are both on, at factor 1 with nothing added.
            LanriNex.CurConfig conf1 = new LanriNex.CurConfig();
            conf1.textZoom = 1.0;
            conf1.TextZoomAddNum = 0.0;
            conf1.isTextZoom = true;
            conf1.circelZoom = 1;
            conf1.CircelZoomAddNum = 0.0;
            conf1.isCircelZoom = true;


            // conf must be non-null once 原始 is set, and 地块不规则裁剪_目标 is then read without a null
            // check.
            if ((this.地块不规则裁剪_原始 != null) && (this.conf.不满幅.启用不规则裁剪) && !this.是否旋转)
            {
                dd = CurMath.Cur_(datss, 图形裁剪范围, 图框输出范围, this.地块不规则裁剪_原始.ToArray(), this.地块不规则裁剪_目标.ToArray(), conf1);
            }
            else
            {
                dd = CurMath.Cur_(datss, 图形裁剪范围, 图框输出范围, conf1);
            }

            return dd;
        }

        public static Angle GetRotateAngle(ObjDat obj)
        {
            return Angle.MaxValue;
        }
    }
}
