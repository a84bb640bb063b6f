/*
 * Builds and draws a small bordered table of up to five label/value columns. Headers col1 to col5
 * and values val1 to val5 are filtered by ColIndexs, so only columns with a non-empty header
 * appear. GetTableHead and GetTableVals turn them into tabDat rows for Draw. Draw renders each
 * cell's text, sizes every column to its widest cell and lays cells out in a grid growing downward
 * from the origin. It then optionally adds a centred title above and passes the result to the
 * anchor config for final placement.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LanveRix.Engine.CadDatOp;
using ValneBex.GisBase;
using TDQQ.s9.ZDTConfig;

namespace LanriNex.CADBase.Tool.ZJDraw.CuttingConf
{
    public class ZJ_DisTableConfig
    {
        public TextStyleOneConfig 字体样式 = new TextStyleOneConfig();

        public AnchorConfig 定位 = new AnchorConfig();

        public string title = "";

        public string col1 = "里程(km)";
        public string val1 = "";
        public string col2 = "层厚(M)";
        public string val2 = "";
        public string col3 = "工期(天)";
        public string val3 = "";
        public string col4 = "";
        public string val4 = "";
        public string col5 = "";
        public string val5 = "";

        /// <summary>
        /// A new list is built on every read, in fixed order col1 to col5, so its indices 0 to 4
        /// match those used by ColIndexs, Cols and Vals.
        /// </summary>
        public List<string> allCols => new List<string>() { col1, col2, col3, col4, col5 };

        /// <summary>
        /// 获取列的列索引
        /// </summary>
        public List<int> ColIndexs
        {
            // A column is kept only when its header is not an empty string; the value is not
            // checked, so a header with an empty value still shows. Example: col1 to col3 set and
            // col4, col5 empty give [0, 1, 2].
            get
            {
                var colsAll = allCols;

                var inds = new List<int>();

                for (int i = 0; i < colsAll.Count; i++)
                {
                    if (colsAll[i] != "")
                    {
                        inds.Add(i);
                    }
                }

                return inds;
            }
        }

        /// <summary>
        /// 获取列
        /// </summary>
        public List<string> Cols
        {
            get
            {
                var col = new List<string>() { col1, col2, col3, col4, col5 };

                var outs = new List<string>();

                foreach (var c in ColIndexs)
                {
                    outs.Add(col[c]);
                }

                return outs;
            }
        }

        /// <summary>
        /// 获取值
        /// </summary>
        public List<string> Vals
        {
            // Values are picked by the header indices, so Vals has the same count and order as
            // Cols, keeping the head row and the value row aligned.
            get
            {
                var vals = new List<string>() { val1, val2, val3, val4, val5 };

                var outs = new List<string>();

                foreach (var c in ColIndexs)
                {
                    outs.Add(vals[c]);
                }

                return outs;
            }
        }



        /// <summary>
        /// 获取表格的表头数据
        /// </summary>
        /// <returns></returns>
        public List<tabDat> GetTableHead()
        {
            List<tabDat> outs = new List<tabDat>();

            foreach (var v in Cols)
            {
                outs.Add(new tabDat(v));
            }

            return outs;
        }

        /// <summary>
        /// 获取表格的数据
        /// </summary>
        /// <returns></returns>
        public List<tabDat> GetTableVals()
        {
            List<tabDat> outs = new List<tabDat>();

            foreach (var v in Vals)
            {
                outs.Add(new tabDat(v));
            }

            return outs;
        }

        /// <summary>
        /// 绘制表
        /// </summary>
        /// <param name="tabs"></param>
        /// <param name="conf"></param>
        /// <param name="dat"></param>
        /// <param name="code"></param>
        /// <param name="zoom"></param>
        /// <param name="par"></param>
        /// <param name="rotCen"></param>
        /// <param name="boxRotation"></param>
        /// <param name="move"></param>
        public void Draw(List<List<tabDat>> tabs, CurDatConf conf, curOKDat dat,
            ObjDat code, double zoom, BellaLor.CurPar par, Point3d2 rotCen, boxPar boxRotation,
            MoveBase move)
        {
            // h becomes the text height of the first cell whose box height is positive; every row
            // then uses this one height rather than its own.
            double h = 0;
            //计算每一行的高度

            foreach (var v1 in tabs)
            {
                foreach (var v2 in v1)
                {
                    v2.txtObj = 字体样式.Draw(v2.val, zoom);

                    if (h <= 0)
                    {
                        h = v2.txtObj.Version.box.Height;
                    }
                }
            }

            //一列一列计算在列方向上的大小
            //算出宽度
            for (int i = 0; i < tabs[0].Count; i++)
            {
                // The column count comes from tabs[0], so tabs needs at least one row, and each
                // row needs at least as many cells as the first.
                var ws = new List<double>();

                for (int j = 0; j < tabs.Count; j++)
                {
                    ws.Add(tabs[j][i].txtObj.Version.box.Width);
                }

                // wMax is written into maxWidth of every cell in column i, so a whole column
                // shares one width.
                var wMax = ws.Max(t => t);

                //一列的最大宽度
                for (int j = 0; j < tabs.Count; j++)
                {
                    ws.Add(tabs[j][i].maxWidth = wMax);
                }
            }

            //计算行间的间隔，高度的1/5
            //默认为间隔
            var ss_h = h * 0.2;

            //计算列间的间隔，高度的1/5
            var ss_w = h * 0.2;

            // Padding is a fifth of h on each side. Example: h = 10 gives padding 2, so a column
            // whose widest text is 30 gets cells 30 + 2*2 = 34 wide and 10 + 2*2 = 14 high.
            double y = 0;

            var outs = new List<ObjDat>();

            //绘制主体部分
            for (int r = 0; r < tabs.Count; r++)
            {
                var tab = tabs[r];

                double x = 0;

                for (int c = 0; c < tab.Count; c++)
                {
                    var p1 = new Point3d2(x, y);

                    // p1 is the top-left and p2 the bottom-right corner, because y decreases for
                    // each new row.
                    var p2 = new Point3d2(x + tab[c].maxWidth + ss_w * 2, y - h - ss_h * 2);

                    var box = new SortBox(new SortBox(new List<Point3d2>() { p1, p2 }));

                    // The text is centred in its cell, and its stored box is rebuilt from the
                    // moved entity so later bounding boxes see the new position.
                    MatrixOp.MoveToPoint(tab[c].txtObj.en, box.CenV3d);
                    tab[c].txtObj.Version.box = new SortBox(tab[c].txtObj.en);

                    outs.Add(tab[c].txtObj);

                    var obj_ = ObjDat.CreatePolyline_(box.GetPs(), CADColorIndex.白, 字体样式.绘制图层, isClose: true);

                    outs.Add(obj_);

                    x += tab[c].maxWidth + ss_w * 2;
                }

                y -= (h + ss_h * 2);
            }

            var main = new CurDrawDat();

            foreach (var o in outs)
            {
                main.objs.Add(o.en);
            }

            // This box covers only the grid and is used to place the title; it is rebuilt after
            // the title is added.
            main.box = new SortBox(outs);

            //绘制标题部分
            if (title.Trim() != "")
            {
                // The title's centre is put at the grid's centre X and half a row height above its
                // top edge, as if in one extra row.
                var objTit = 字体样式.Draw(title, zoom);
                //将标题移动到顶部

                MatrixOp.MoveToPoint(objTit.en, objTit.Version.box.CenV3d, new Point3d2(main.box.CenX, main.box.TopLeft.Y + (h + ss_h * 2)*0.5));

                outs.Add(objTit);

                main.objs.Add(objTit.en);
            }

            main.box = new SortBox(outs);

            //平移到指定位置
            var move_add = new MoveBase();

            定位.Move(main, conf, dat, move_add, zoom);
        }

    }

    public class tabDat
    {
        public string val;

        /// <summary>
        /// Set by Draw to the rendered text of val, then moved into its cell.
        /// </summary>
        public ObjDat txtObj;

        /// <summary>
        /// Set by Draw to the widest text width in this cell's column.
        /// </summary>
        public double maxWidth;

        public tabDat(string val)
        {
            this.val = val;
        }
    }

}
