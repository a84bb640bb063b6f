/*
 * Builds an editable SourceGrid table from a LayObjs set, with one row per object and one column
 * per field name returned by GetZDList, plus a fixed first column and a header row. UpGrid stores
 * the set and field list, fills the cells and sizes them. Each row header's Tag carries its
 * ObjDat, so a header click can start FlyCommand through CadUtil.RunCmdT on that object's
 * ObjectId.
 */
using System;
using System.Collections.Generic;
using CoreSYS;
using LanriNex;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;
using LanriNex.Engine;
using LanriNex.Engine.Exp;
using System.Windows.Forms;
using LanveRix.Engine;
using LanveRix.Engine.CadDatOp;
using Autodesk.AutoCAD.ApplicationServices;


namespace LanveRix.InDat
{
    public class GridOp
    {
        private SourceGrid.Grid dg;

        private LanriNex.Engine.Exp.LayObjs objs;
        List<string> ZDs;

        public GridOp(SourceGrid.Grid dg)
        {
            this.dg = dg;
        }


        public void UpGrid(LanriNex.Engine.Exp.LayObjs objs)
        {
            int i;
            int j;
            int max;
            int len;
            int[] dglens;

            LanveRix.Engine.CadDatOp.ObjDat od;
            LanveRix.Engine.CadDatOp.ZDdat zd;
            string s;

            this.objs = objs;

            ZDs = objs.GetZDList();

            // One extra row for the header and one extra column for the ID; for example, 3 objects
            // and 2 fields give a 4 by 3 grid.
            dg.Redim(objs.Objs.Count+1, ZDs.Count+1 );


            dglens = new int[ZDs.Count + 1];

            dg[0, 0] = new SourceGrid.Cells.ColumnHeader("ID");
            for (i = 0; i < ZDs.Count; i++)
            {
                s = ZDs[i];

                dglens[i + 1] = ListCounter.GetPaceLeng(s)+3;
                dg[0, i + 1] = new SourceGrid.Cells.ColumnHeader(s);
            }

            // A single text editor instance is shared by every data cell.
            SourceGrid.Cells.Editors.TextBox tb = new SourceGrid.Cells.Editors.TextBox(typeof(System.String));

            SourceGrid.Cells.Controllers.CustomEvents ce = new SourceGrid.Cells.Controllers.CustomEvents();
            // One controller serves all row headers; the clicked row is identified later through
            // the header cell's Tag, not by index.
            ce.Click += new EventHandler(OnHeaderClick);

            dg.FixedColumns = 1;
            dg.SelectionMode = SourceGrid.GridSelectionMode.Row;

            for (i = 0; i < objs.Objs.Count; i++)
            {
                od = objs.Objs[i];

                string s1 = ((DBObject)od.en).ObjectId.OldId.ToString();

                len = ListCounter.GetPaceLeng(s1);

                if (len > dglens[0]) dglens[0] = len;

                dg[i + 1, 0] = new SourceGrid.Cells.Header(s1);
                // The click handler reads this Tag back to know which object to act on.
                dg[i + 1, 0].Tag = od;
                dg[i + 1, 0].Controller.AddController(ce);

                for (j = 0; j < ZDs.Count; j++)
                {
                    zd = od.ExtendedData.GetZDALLNamedat (ZDs[j], false, LanveRix.Engine.CadDatOp.CADCode.字符串, true);

                    SourceGrid.Cells.Cell c;

                    // A field the object lacks still gets an empty editable cell, but with no Tag,
                    // unlike cells backed by field data.
                    if (zd == null)
                    {
                        c = new SourceGrid.Cells.Cell("");
                        c.Editor = tb;
                        dg[i + 1, j + 1] = c;
                        continue;
                    }

                    max = ListCounter.GetPaceLeng(zd.value);

                    if (max > dglens[j + 1]) dglens[j + 1] = max;

                    c = new SourceGrid.Cells.Cell (zd.value);
                    c.Editor = tb;
                    // Keeping the field data object in Tag ties the displayed value to its source.
                    c.Tag = zd;
                    dg[i + 1, j + 1] = c;
                }
            }

            // Autosizing measures only the header row and at most the first ten data rows; with 50
            // objects it covers rows 0 to 10.
            int lastRow = dg.Rows.Count - 1;
            if (lastRow > 10) lastRow = 10;

            SourceGrid.Range rg = new SourceGrid.Range(0, 0, lastRow, dg.Columns.Count-1);
            dg.AutoSizeCells(rg);

            return;
        }




        private void OnHeaderClick(object o, EventArgs e)
        {
            SourceGrid.Cells.Header h = ((SourceGrid.CellContext)o).Cell as SourceGrid.Cells.Header;

            FlyCommand c = new FlyCommand();

            // FlyCommand carries the object because the CmdFun delegate passed to RunCmdT receives
            // only one object argument.
            c.objDat = h.Tag as LanveRix.Engine.CadDatOp.ObjDat;



            CadUtil.RunCmdT(new LanriNex.CmdFun(c.RunFlyCommand), "", true, true);

             return;

        }


        private sealed class FlyCommand
        {
            public LanveRix.Engine.CadDatOp.ObjDat objDat;

            internal void RunFlyCommand(object z)
            {
                ObjectId id = ((DBObject)objDat.en).ObjectId;

                CadUtil.Exp.fly.FireObject(id, CadUtil.Exp.fly.FlyObject(id, 80d, true), false, null);
            }
        }


    }
}
