/*
 * Writes a chosen set of drawing entities out to a separate DWG file. ToDwg first tags each entity
 * with a fresh GUID, runs a command and asks the user to finish a manual step. It then queues a
 * callback that copies the file named by LanveRix.CadUtil.Exp.sv.File to the target path. The
 * callback opens that copy as a side database and erases every model-space entity whose tag is not
 * one of the recorded GUIDs. The caller waits in a message loop until the callback clears isRun,
 * then gets back an empty string or an error message.
 */
using System;
using System.Collections.Generic;
using Autodesk.AutoCAD.DatabaseServices;
using LanveRix.Engine.CadDatOp;
using Autodesk.AutoCAD.Geometry;
using LanriNex.CADBase.Engine;
using Autodesk.AutoCAD.EditorInput;

namespace LanriNex.CADBase.Engine
{
    public class DwgCopy 
    {
        public static string ToDwg(string file, List<ObjectId> ids)
        {
            string error = "";
            // Only the keys are looked up later, and Add throws if a GUID repeats.
            Dictionary<string, int> guids = new Dictionary<string, int>();
            LanveRix.CadUtil.RunInTrans(delegate(object t)
            {
                foreach (ObjectId id in ids)
                {
                    ObjZD zd = new ObjZD((DBObject)LanveRix.CadUtil.GetEn_(id, OpenMode.ForWrite));
                    string guid;
                    Guid g;
                    g = Guid.NewGuid();
                    guid = g.ToString();
                    // The same resource key is read back during filtering, so both calls must use
                    // the same key.
                    zd.SetZDvalue(Resources2.StringTable.GetString2(57462), guid, true, false, CADCode.字符串);
                    zd.SaveObjZD_();
                    guids.Add(guid,0);
                }
            });
            LanveRix.CadUtil.Exp.cmd.RunCmd(Resources2.StringTable.GetString2(60290));
            bool isRun = true;
            System.Windows.Forms.MessageBox.Show("请您按回车或空格删除不需要的内容，如部分图层数据，然后拷贝到ZD分支的TMP节点下完成后安回车。");
            // The callback and the wait loop share error and isRun through the closure.
            LanveRix.CadUtil.Exp.eve.sRun.AddFunOne(delegate()
            {
                try
                {
                System.Windows.Forms.MessageBox.Show(Resources2.StringTable.GetString2(24764));
                // File.Copy without overwrite throws if the target exists, so any old file is
                // removed first.
                if (System.IO.File.Exists(file)) System.IO.File.Delete(file);
                object obj = LanveRix.CadUtil.Exp.sv.File;
                if (!System.IO.File.Exists((string)obj))
                {
                    error = "发生客户端错误，代表该尝试失败！！！";
                    isRun = false;
                    // The finally block still runs after this return.
                    return;
                }
                System.IO.File.Copy((string)obj, file);

                Database database = new Database(false, true);
                // The copy is read, not the source file, so only the copy is edited.
                database.ReadDwgFile(file, System.IO.FileShare.ReadWrite, true, "");
                database.CloseInput(true);
                var transaction = database.TransactionManager.StartTransaction();
                BlockTable blockTable = transaction.GetObject(database.BlockTableId, OpenMode.ForWrite) as BlockTable;
                BlockTableRecord btr = (BlockTableRecord)transaction.GetObject(blockTable[BlockTableRecord.ModelSpace], OpenMode.ForWrite) as BlockTableRecord;

                foreach (var objectId in btr)
                {

                    Entity en = transaction.GetObject(objectId, OpenMode.ForWrite) as Entity;
                    string guid = new ObjZD((DBObject)en).GetZDvalue(Resources2.StringTable.GetString2(57462), "", CADCode.字符串);


                    int value;
                    // Untagged entities return "" and so are erased. For example, if three ids
                    // were tagged and the copy holds five entities, the two extra entities are
                    // removed.
                    if (guids.TryGetValue(guid, out value))
                    {
                        continue;
                    }
                    else
                    {
                        en.Erase(true);
                    }

                }
                btr.Close();
                blockTable.Close();
                transaction.Commit();
                // Overwrites the same file the copy was read from.
                database.SaveAs(file, DwgVersion.AC1800);
                btr.Dispose();
                blockTable.Dispose();
                blockTable.Dispose();
                database.Dispose();
                }
                catch (Exception ex)
                {
                    error = ex.Message;
                }
                finally
                {
                    // The flag is cleared on success, early return and exception alike, so the
                    // wait loop always ends.
                    isRun = false;
                }
            }, 1000);
            
            while (isRun)
            {
                // Pumping messages lets the user's keypresses and the queued callback run while
                // ToDwg waits.
                System.Windows.Forms.Application.DoEvents();
                
            }
            return error;
        }
    }
}
