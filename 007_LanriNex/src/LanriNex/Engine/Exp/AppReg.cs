/*
 * Keeps AppTab wrappers over the drawing's registered application records and edits that table.
 * LoadFromTable rebuilds the list through a caller's transaction. AddRegApp_ and DelRegApp_ use
 * LanveRix.CadUtil's current transaction to create records or erase the ones found by GetObj.
 */
using System;
using System.Windows.Forms;
using Autodesk.AutoCAD.DatabaseServices;

namespace LanriNex.Engine.Exp
{
    /// <summary>
    /// </summary>
    public class AppReg : TabsBase<AppTab>
    {
        /// <summary>
        /// </summary>
        public AppReg() : base("")
        {
        }

        /// <summary>
        /// </summary>
        /// <param name="tr"></param>
        /// <param name="bt"></param>
        /// <param name="btr"></param>
        public void LoadFromTable(Transaction tr, BlockTable bt, BlockTableRecord btr)
        {
            // Emptied first so that a repeated load replaces the list instead of appending to it.
            objs.Clear();
            //读取
            var lt = tr.GetObject(LanveRix.CadUtil.db.RegAppTableId, OpenMode.ForWrite) as RegAppTable;
            foreach (ObjectId item in lt)
            {
                // Records are opened through tr, so the wrappers hold objects that are usable only
                // while tr stays open.
                var app = tr.GetObject(item, OpenMode.ForWrite) as RegAppTableRecord;
                objs.Add(new AppTab(app));
            }
        }

        /// <summary>
        ///     添加程序
        /// </summary>
        /// <param name="name"></param>
        public void AddRegApp_(params string[] name)
        {
            var lt = LanveRix.CadUtil.CurrentTransaction.GetObject(LanveRix.CadUtil.db.RegAppTableId, OpenMode.ForWrite) as RegAppTable;
            foreach (var item in name)
            {
                // A name already in the table is skipped, so no second record is created for it.
                if (!lt.Has(item))
                {
                    try
                    {
                        //添加工程文件登记
                        var app = new RegAppTableRecord();
                        app.Name = item;
                        lt.UpgradeOpen();
                        lt.Add(app);
                        // Registers the new record with the current transaction so that it is
                        // committed or rolled back with it.
                        LanveRix.CadUtil.CurrentTransaction.AddNewlyCreatedDBObject(app, true);
                        objs.Add(new AppTab(app));
                    }
                    catch (Exception e)
                    {
                        // A failure for one name shows a message naming it, and the loop moves on
                        // to the next name.
                        MessageBox.Show(string.Format(Resources2.StringTable.GetString2(62174), item));
                    }
                }
            }
        }

        /// <summary>
        ///     移除程序
        /// </summary>
        /// <param name="name"></param>
        public void DelRegApp_(params string[] name)
        {
            foreach (var item in name)
            {
                var app = GetObj(item);
                if (app == null)
                {
                    continue;
                }

                app.app.UpgradeOpen();
                // Only the database record is marked erased; its wrapper stays in objs.
                app.app.Erase(true);
            }
        }
    }
}
