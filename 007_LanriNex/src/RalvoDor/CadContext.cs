/*
 * Gives static access to the running AutoCAD session: the COM application, the document manager,
 * and the active document with its database and editor. 读写 opens one transaction on the active
 * database, stores the transaction, block table and model space in static fields, and passes a
 * 事务存取 to a callback. GetDB_, AddEn_ and CopyEntity_ read those stored fields, so they work only
 * while a 读写 callback is running. A nested 读写 call reuses the outer transaction through the
 * isInTransaction flag. The file also holds delegate types and string helpers for help text and
 * list joining.
 */
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using LanveRix;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace RalvoDor
{
    public class CadContext
    {
        /// <summary>
        /// 读写 sets this to its open transaction and does not clear it afterward, and GetDB_ and
        /// AddEn_ use it.
        /// </summary>
        public static Transaction CurrentTransaction;
        public static BlockTable tab;
        public static BlockTableRecord ModelSpace;
        public static Autodesk.AutoCAD.Interop.AcadApplication appCom
        {
            get
            {
                return (Autodesk.AutoCAD.Interop.AcadApplication)Autodesk.AutoCAD.ApplicationServices.Application.AcadApplication;
            }
        }
        public static DocumentCollection docOp
        {
            get
            {
                return Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager;
            }
        }
        public static Document ActiveDocument
        {
            get
            {
                // When no MDI document is active, the getter tries to activate the COM
                // application's active document. Any exception in that attempt makes the getter
                // return null.
                if (docOp.MdiActiveDocument == null)
                {
                    try
                    {
                        if (appCom.ActiveDocument != null)
                            appCom.ActiveDocument.Activate();
                    }
                    catch (Exception)
                    {
                        return null;
                    }
                }
                if (Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager!=null)
                    return docOp.MdiActiveDocument;
                return null;
            }
            set
            {
                if (value == null) return;
                docOp.MdiActiveDocument = value;
            }
        }
        public static Database ActiveDatabase
        {
            get
            {
                // ActiveDocument is read twice here, and each read runs its activation logic
                // again.
                if (ActiveDocument == null)
                    return null;
                return ActiveDocument.Database;
            }
        }
        public static Autodesk.AutoCAD.EditorInput.Editor Editor
        {
            get
            {
                if (ActiveDocument == null)
                    return null;
                return ActiveDocument.Editor;
            }
        }

        /// <summary>
        /// Opens the object in CurrentTransaction for write by default. Any exception yields null,
        /// including the one thrown when no transaction has been stored yet.
        /// </summary>
        public static DBObject GetDB_(ObjectId id,OpenMode mode=OpenMode.ForWrite)//获取数据库对象
        {
            try
            {
                return CurrentTransaction.GetObject(id, mode);
            }
            catch (Exception)
            {
                return null;
            }
        }
        /// <summary>
        /// Appends the entity to the stored model space and registers it with the stored
        /// transaction. A null entity returns false and touches neither.
        /// </summary>
        public static bool AddEn_(Entity en)//添加实体
        {
            if(en!=null)
            {
                ModelSpace.AppendEntity(en);
                CurrentTransaction.AddNewlyCreatedDBObject(en, true);
                return true;
            }
            return false;
        }
        public static Entity CopyEntity_(Entity en)
        {
            // If Clone does not produce an Entity, p is null, AddEn_ returns false and null is
            // returned.
            var p = en.Clone() as Entity;
            AddEn_(p);
            return p;
        }

        public static void 读写(ReadWriteFunction 函数)
        {
            // This is read before the flag changes, so the catch can tell whether this call owns
            // the transaction.
            bool isOuter = !isInTransaction;
            try
            {
                if (isInTransaction)//如果已经开启事务，则将事务座位参数函数接受
                {
                    // In a nested call the callback runs inside the outer transaction, and the
                    // layer handling and commit are left to the outer call.
                    函数(事务);
                    return;
                }
                else
                {
                    isInTransaction = true;
                    // 刷新 is called on 文档 and 图层 before the transaction starts.
                    文档.刷新();
                    图层.刷新();
                    using (var Tran = ActiveDatabase.TransactionManager.StartTransaction())
                    {
                        var tab = Tran.GetObject(ActiveDatabase.BlockTableId, OpenMode.ForWrite) as Autodesk.AutoCAD.DatabaseServices.BlockTable;
                        var btr = Tran.GetObject(tab[Autodesk.AutoCAD.DatabaseServices.BlockTableRecord.ModelSpace], OpenMode.ForWrite) as Autodesk.AutoCAD.DatabaseServices.BlockTableRecord;
                        CurrentTransaction = Tran;CadContext.tab = tab;CadContext.ModelSpace = btr;
                        CadUtil.TranOpen(Tran, tab, btr, true);
                        CadUtil.CurrentBlockTable = tab;CadUtil.CurrentBlockRecord = btr;
                        // Each locked layer is unlocked and its name is recorded in lockLayers, so
                        // the callback can write to entities on that layer.
                        foreach (var t in 事务.图层.成员集)
                        {
                            if (t.是否锁定)
                            {
                                t.是否锁定 = false;
                                lockLayers.Add(t.名称);
                            }
                        }
                        CadConsole.文件 = 文档;CadConsole.图层 = 图层;
                        函数(事务);
                        // Layers named in lockLayers are locked again before the commit. For
                        // example, if A and C were locked and B was not, then A and C are relocked
                        // and B stays unlocked.
                        foreach(var t in 事务.图层.成员集)
                        {
                            if (lockLayers.Where(l => l == t.名称).Count() > 0)
                                t.是否锁定 = true;
                        }
                        lockLayers.Clear();
                        btr.Close();
                        tab.Close();
                        // The commit is reached only when the callback returns normally. If an
                        // exception is thrown, the using block disposes the uncommitted
                        // transaction and its changes are discarded.
                        Tran.Commit();
                        CadUtil.TranEnd(Tran, tab, btr, true);
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure inside a nested call is passed to the outer call, which owns the
                // transaction and the flag.
                if (!isOuter) throw;
                // For the outer call, the exception text and stack trace are shown in a message
                // box, and the exception is not rethrown.
                string message = ex.Message + "堆栈框架正确位置" + ex.StackTrace;
                isInTransaction = false;
                if (message.Contains("callExceptionWarn"))
                {
                    message = "特殊提出报错::提出报错加载修复";
                    MessageBox.Show(message);
                }
                else
                {
                    MessageBox.Show(message);
                }
            }
            // This is reached after an outer call succeeds or after a failure is handled. A nested
            // call returns earlier and leaves the flag set.
            isInTransaction = false;
        }
        public static bool isInTransaction = false;
        static CadContext()
        {
            文档 = new 文件管理器();
            图层 = new 图层管理器();
            事务 = new 事务存取();
            isInTransaction = false;
        }
        public static 文件管理器 文档;
        public static 图层管理器 图层;
        public static 事务存取 事务;
        /// <summary>
        /// Holds the names of the layers unlocked by the current outer 读写 call, and is cleared
        /// after they are relocked.
        /// </summary>
        public static List<string> lockLayers = new List<string>();

        public delegate void ReadWriteFunction(事务存取 事务);
    }
    public class 事务存取
    {
        /// <summary>
        /// Returns the shared CadContext.图层 instance.
        /// </summary>
        public 图层管理器 图层 { get { return CadContext.图层; } }
    }
    public class Delegate
    {
        public delegate string GetIDFunction();
    }
    public class DelegateT<T>
    {
        public delegate List<T> UpdateFunction();
    }
    public static class OtherBase
    {
        /// <summary>
        /// CRLF pairs are removed, the marker is replaced by "命令_?", and the prefix is added once
        /// more. For example, "[命令];[解释函数]:x" becomes "命令_?命令_?x".
        /// </summary>
        public static string GetHelpMsg(string message) 
        {
            string helplong = "", helplongname = "";
            helplongname = "命令";
            helplong = "_?";
            string wrapper = "";
            message = message.Replace("\r\n", "");
            message = message.Replace("[命令];[解释函数]:", $"{wrapper}{helplongname}{helplong}");
            return $"{wrapper}{helplongname}{helplong}{message}{wrapper}";
        }

        #region 列表转换数组或字符串
        /// <summary>
        /// Joins the ToString of each item with the separator, with no separator after the last
        /// item. For example, [1,2,3] gives "1,2,3", an empty list gives an empty string, and a
        /// null item throws.
        /// </summary>
        public static string ListToText<T>(List<T> 列表, string 分隔符 = ",")
        {
            System.Text.StringBuilder s = new System.Text.StringBuilder();
            for (int i = 0; i < 列表.Count; i++)
            {
                s.Append(列表[i].ToString());
                if (i != 列表.Count - 1)
                {
                    s.Append(分隔符);
                }
            }
            return s.ToString();
        }
        #endregion
    }
}
