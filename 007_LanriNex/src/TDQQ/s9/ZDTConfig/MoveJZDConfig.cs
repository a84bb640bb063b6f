/*
 * Builds boundary-point annotations for a map frame. For each drawn parcel shape, the parcel's
 * boundary points and lines are generated once and cached on its 四至. Each vertex of the drawn
 * shape is then mapped back into source coordinates and matched to a boundary point, and an
 * annotation is drawn and positioned through the anchor settings. Create界址点界址线 must run before the
 * matching loop, because aotu界址线 and aotu界址点 read the 四至 it fills. Copy and the overridden
 * properties expose the anchor and annotation settings to the base class.
 */
using CoreSYS;
using CoreSYS2;
using LanriNex;
using BellaLor;
using LanriNex.CADBase.Tool.ZJDraw.CuttingConf;
using LanriNex.Tool;
using ValneBex;
using ValneBex.GisBase;
using LanveRix.Engine.CadDatOp;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Windows.Forms;
using Autodesk.AutoCAD.Geometry;
using System.Data.Common;

namespace TDQQ.s9.ZDTConfig
{
    public  class MoveJZDConfig:MoveBase
    {

        public AnchorConfig 定位 = new AnchorConfig();

        public ZJ_JZDConfig 注记 = new ZJ_JZDConfig();

        /// <summary>
        /// 绘制界址点注记
        /// </summary>
        public List<CurDrawDat> Draw(CurDatConf conf, curOp curs, double zoom,CurPar par,Point3d2 rotCen,boxPar boxRotation)
        {
            var outs = new List<CurDrawDat>();
            // Results from every inner item are merged. An item whose Draw returns null adds
            // nothing, but the loop still goes on.
            foreach (var cur in curs.curs)
            {
                foreach (var c in cur.curs2)
                {
                    List<CurDrawDat> ss = Draw(conf, c, cur.codeObjDat, zoom, par, rotCen, boxRotation);
                    if(ss!=null ) outs.AddRange(ss);

                }
            }

            return outs;
        }

        /// <summary>
        /// 生成界址线的属性
        /// </summary>
        public static void aotu界址线( ObjDat qsx, ObjDat lineObj, V3dLine line)
        {
            
                // The line object keeps the V3dLine itself as its tag, plus a two-point geometry
                // from p1 to p2.
                lineObj.tag = line;

                DatLabelOperations d = new DatLabelOperations();

                lineObj.DataLabel = d;

                lineObj.Version = new ObjVer(new List<Point3d2> { line.p1, line.p2 }, null);


            d.dats.Add(new DatLabel("SoucePID", qsx.en.ObjectId.OldId + "", false));
                // The X labels take the y coordinate and the Y labels take the x coordinate, here
                // and for the second point.
                d.dats.Add(new DatLabel("Epoint1X", line.p1.y + "", false));
                d.dats.Add(new DatLabel("Epoint1Y", line.p1.x + "", false));



            d.dats.Add(new DatLabel("Epoint2X", line.p2.y + "", false));
            d.dats.Add(new DatLabel("Epoint2Y", line.p2.x + "",false));
                // S1 and S2 carry JZDnum, while Qy and Tagg below carry the 1-based index set in
                // Create界址点界址线.
                d.dats.Add(new DatLabel("S1", line.p1.JZDnum+"",false)); //编号
                d.dats.Add(new DatLabel("S2", line.p2.JZDnum+"",false));
            d.dats.Add(new DatLabel("Qy", line.p1.index + "", false));

            d.dats.Add(new DatLabel("Tagg", line.p2.index + "", false));

            d.dats.Add(new DatLabel("Length", line.Dis+"",false));
            d.dats.Add(new DatLabel("Korientation",line.朝向角度+"", false));
            d.dats.Add(new DatLabel("KorientationD", line.朝向角度名称,false));


            d.dats.Add(new DatLabel("T_orientation", line.走向角度+"",  false));
            d.dats.Add(new DatLabel("T_orientationD", line.走向方位,false));

            // Reads qsx.Version.四至, so 四至 must already be set. The count is the number of boundary
            // lines of the whole parcel, not of this line.
            d.dats.Add(new DatLabel("界址线数量", qsx.Version.四至.lines.Count+"", false));


            d.dats.Add(new DatLabel("六至", line.所属四至, false));

        }

        /// <summary>
        /// 生成界址点的属性
        /// </summary>
        public static void aotu界址点(ObjDat qsx, ObjDat pointObj, V3dLine line)
        {
            
                pointObj.tag = line;

                DatLabelOperations d = new DatLabelOperations();
                pointObj.DataLabel = d;

                // The point sits at the line's start p1, so each boundary line yields one point,
                // and the point list matches the line list by position.
                pointObj.Version = new ObjVer(new List<Point3d2>() { line.p1 }, null);

                d.dats.Add(new DatLabel("SoucePID", qsx.en.ObjectId.OldId + "", false));
                d.dats.Add(new DatLabel("JZDX", line.p1.y + "",false));
                d.dats.Add(new DatLabel("JZDY", line.p1.x + "", false));
                d.dats.Add(new DatLabel("JZDNUM", line.p1.index + "",false));
                d.dats.Add(new DatLabel("界址线数量", qsx.Version.四至.lines.Count + "",false));

        }


        public static void Create界址点界址线( ObjDat code)
        {


            // The work is done once per parcel: if boundary lines already exist, the cached lists
            // are reused and nothing is rebuilt.
            if (code.Version.四至 != null && code.Version.四至.jzxs.Count != 0) return;

            // Numbers the vertices from 1; a four-vertex list gets indexes 1 to 4, which the point
            // and line labels later report.
            for(int i = 0; i < code.Version.ps.Count ; i++)
            {
                code.Version.ps[i].index = (i + 1);
            }

            //计算每个点的四至
            code.Version.四至 = code.Version.Get四至方位2(35d);
            code.Version.四至.Create所属四至();

            code.Version.四至.jzds = new List<ObjDat>();
            code.Version.四至.jzxs = new List<ObjDat>();


            for (int j = 0; j < code.Version.四至.lines.Count; j++)
            {
                V3dLine line = code.Version.四至.lines[j];


                ObjDat ob = new ObjDat();//界址线
                ObjDat ob2 = new ObjDat();//界址点
                aotu界址线(code, ob, line);
                aotu界址点(code, ob2, line);

                // The same copied node, renamed Parent, is shared by both new objects and placed
                // ahead of the parcel's own parent nodes.
                CoreSYS2.LabNode  par = code.Lab.Copy();
                par.name = "Parent";
                ob.Lab.parbodys.Add(par);
                ob2.Lab.parbodys.Add(par);
                ob.Lab.parbodys.AddRange(code.Lab.parbodys);
                ob2.Lab.parbodys.AddRange(code.Lab.parbodys);
                code.Version.四至.jzxs.Add(ob);
                code.Version.四至.jzds.Add(ob2);
            }
      
        }
        public static Point3d2 fanzhuan(Point3d2 v,Point3d2 rotCen, boxPar boxRotation,CurPar par )
        {

         
            // Undoes the frame rotation. The rotation centre is moved from the clipping extent
            // into the output extent and passed to RotationFan. With no centre or no rotation, the
            // point comes back unchanged.
            if (rotCen != null)
            {
                
                var vv = CurMath.BoxMoveZoom(rotCen , par.图形裁剪范围, par.图框输出范围);
                if (boxRotation != null) 
                    return  boxRotation.RotationFan(	v, vv);
            }
            return v;
        }
        public List<CurDrawDat> Draw(CurDatConf conf, curOKDat dat, ObjDat code, double zoom,CurPar par,Point3d2 rotCen,boxPar boxRotation)
        {

            List<CurDrawDat> outs = new List<CurDrawDat>();
            if (定位.isDraw(dat, code ))
            {

                // Fills the cached boundary points that the search below matches against.
                Create界址点界址线(code);

                // The last vertex of the drawn shape is skipped.
                for (int i = 0; i < dat.curObj.Version.ps.Count - 1; i++)
                {
                    Point3d2 p = dat.curObj.Version.ps[i];
                    // The output-space vertex is un-rotated, then mapped from the output extent
                    // back to the clipping extent, so it can be compared with boundary points in
                    // source coordinates.
                    Point3d2 pp = CurMath.BoxMoveZoom(fanzhuan(p,rotCen,boxRotation,par), par.图框输出范围, par.图形裁剪范围);
                    
                    ObjDat jzd = null;
                    int jzdindex = -1;
                    for (int j = 0; j < code.Version.四至.jzds.Count; j++)
                    {
                        ObjDat ji = code.Version.四至.jzds[j];
                        // The first boundary point within 0.000001 wins, and its position j is
                        // passed to MoveJZD as the point index.
                        if (GeometryMath.Distance2(pp, ji.Version.ps[0]) <= 0.000001)
                        {
                            jzd = ji;
                            jzdindex = j;
                            break;
                        }
                    }



                    if (jzd != null)
                    {
                        // The annotation is built at the output-space point p, not at the matched
                        // source point.
                        ObjDat jzdzji = 注记.Draw( jzd, zoom,p);
                        // A null annotation aborts the whole call and discards the results already
                        // gathered for earlier vertices.
                        if (jzdzji == null) return null;
                        CurDrawDat res = new CurDrawDat();

                        res.objs.Add(jzdzji.en);
                        List<SortBox> box = new List<SortBox>(); box.Add(jzdzji.Version.box);
                        res.box = new SortBox(box);
                        定位.MoveJZD(res, code,jzdindex,zoom, par  );
                        // When the text equals string-table entry 7616, the annotation is deleted
                        // and the call returns null, dropping all results for this item.
                        if (jzdzji.DBTextString == Resources2.StringTable.GetString2(7616))
                        {
                            jzdzji.Del();
                            res.objs.Remove(jzdzji.en);
                            return null;
                        }
                        outs.Add(res);
                    }
                }



            }


            return outs;
        }

        /// <summary>
        /// Duplicates both settings objects through their own Copy methods.
        /// </summary>
        public MoveJZDConfig Copy()
        {
            MoveJZDConfig res = new MoveJZDConfig();
            res.定位= 定位.Copy();
            res.注记= 注记.Copy();
            return res;
        }
        public override string 注记内容 { get {
                return 注记.注记.注记内容;
            }}
        /// <summary>
        /// The alignment text in 定位.对齐方式 is parsed into AnchorDat on each read.
        /// </summary>
        public override AnchorDat anchor { get { return enumOp.TextToEnum<AnchorDat>(定位.对齐方式); } }
        public override bool is禁用 { get { return 注记.注记.是否禁用; } }
    }
}
