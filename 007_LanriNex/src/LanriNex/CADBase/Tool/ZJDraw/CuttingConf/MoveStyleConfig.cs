/*
 * Applies a configured style change to CAD entities. The collection Draw walks every curDat and
 * each of its curOKDat entries, passing the parent's codeObjDat down to the single-entry Draw.
 * That Draw first asks the 定位 anchor config whether the entry qualifies, and only then rewrites
 * its color and width. The overridden members expose label text, anchor and disabled state to
 * MoveBase.
 */
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using CoreSYS;
using LanveRix.Engine.CadDatOp;
using TDQQ.s9.ZDTConfig;

namespace LanriNex.CADBase.Tool.ZJDraw.CuttingConf
{
    public class MoveStyleConfig : MoveBase
    {
        /// <summary>
        /// 位置样式
        /// </summary>
        public AnchorConfig 定位;
        /// <summary>
        /// 图形类型
        /// </summary>
        public string 图形类型;

        public bool is修改颜色;

        public string up颜色;

        public bool is修改线宽;

        public string up线宽;

        public bool is修改线型;

        public string up线型;

        public bool is修改字体;

        public string up字体;

        public void Draw(CurDatConf conf, curOp curs,double zoom)
        {
            foreach (curDat item in curs.curs)
            {
                foreach (curOKDat dat in item.curs2)
                {
                    Draw(conf, dat, item.codeObjDat, zoom);
                }
            }
        }

        public void Draw(CurDatConf conf, curOKDat dat,ObjDat code,double zoom)
        {
            // Entries rejected by 定位.isDraw are left untouched, so neither their color nor their
            // width changes.
            if (定位.isDraw(dat, code))
            {
                if (is修改颜色 && enumOp.TextToEnumYZ<CADColor>(up颜色, CADColor.绿))
                {
                    CADColor clo = enumOp.TextToEnum<CADColor>(up颜色);
                    // The enum's integer value is used directly as the AutoCAD color index, and it
                    // is set on BoundEntity rather than on curObj.en.
                    dat.BoundEntity.ColorIndex = (int)clo;
                }
                if (is修改线宽)
                {
                    double 线宽 = 0;
                    // Text that does not parse as a double leaves every width unchanged; for
                    // example, "0.5" gives a width of 0.5.
                    if (double.TryParse(up线宽, out 线宽))
                    {
                        // Line and Circle take the value as Thickness, Polyline takes it as
                        // ConstantWidth, and Polyline2d takes it as both default widths; other
                        // types are skipped.
                        if (dat.curObj.type.typeCAD == CadObjType.Line)
                        {
                            (dat.curObj.en as Line).Thickness = 线宽;
                        }
                        if (dat.curObj.type.typeCAD == CadObjType.Circle)
                        {
                            (dat.curObj.en as Circle).Thickness = 线宽;
                        }
                        if (dat.curObj.type.typeCAD == CadObjType.Polyline)
                        {
                            (dat.curObj.en as Polyline).ConstantWidth = 线宽;
                        }

                        if (dat.curObj.type.typeCAD == CadObjType.Polyline2d)
                        {
                            (dat.curObj.en as Polyline2d).DefaultStartWidth = 线宽;
                            (dat.curObj.en as Polyline2d).DefaultEndWidth = 线宽;
                        }
                    }
                }
            }
        }

        public override string 注记内容 => 图形类型 + Resources2.StringTable.GetString2(58500);

        /// <summary>
        /// Parses the 定位.对齐方式 text into an AnchorDat each time this is read.
        /// </summary>
        public override AnchorDat anchor => enumOp.TextToEnum<AnchorDat>(定位.对齐方式);

        public override bool is禁用 => false;
    }
}
