/*
 * Holds the transaction plumbing shared by the CadUtil partial class. RunBase and LockCAD_base
 * each open a committed transaction with the block table and model space open for write, and run a
 * delegate through CmdMain.mainTool. RunInTrans and LockCAD_t chain three such transactions: one
 * unlocks locked layers and records their names, one runs the caller's work with the Current*
 * statics bound by TranOpen, and one relocks the recorded layers. The LockCAD variants also hold a
 * document lock around each transaction. The layer state lives in the static layerNames list and
 * the isLock flag.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;

using LanriNex;
using LanriNex.Engine.Exp;
using LanveRix.Engine;
using LanveRix.Engine.CadDatOp;


using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.Interop;


using ValneBex.GisBase;
using Drawing = System.Drawing;



namespace LanveRix
{
	public static partial class CadUtil
	{
		/// <summary>
		/// Counts DoEvents calls made without an argument, so the message queue is pumped only now
		/// and then.
		/// </summary>
		private static int doEventsCount = 0;
		public static bool IsShowError = true;

		/// <summary>
		/// These three are set by TranOpen and cleared by TranEnd; helpers such as AddEn_ and
		/// GetDB_ read them and need an open scope.
		/// </summary>
		public static Transaction CurrentTransaction;
		public static BlockTable CurrentBlockTable;
		public static BlockTableRecord CurrentBlockRecord;

		/// <summary>
		/// Holds names of layers unlocked by LockCache.sh until LockCache.si locks them again and
		/// clears the list.
		/// </summary>
		internal static List<string> layerNames = new List<string>();
		/// <summary>
		/// False between a layer-unlock begin and the matching end, and true otherwise.
		/// </summary>
		public static bool isLock = true;

		public static CoreExp Exp = new CoreExp();
		public static CoreTab TabOps = new CoreTab();
		public static double Tolerance = 1e-05;
		public static ExpTool Tool = new ExpTool();
		public static PrintfOp Printf = new PrintfOp();
		/// <summary>
		/// Read once, when the class is first used.
		/// </summary>
		public static LanriNex.Engine.EngineConfig Config = LanriNex.Engine.EngineConfig.Read();

		/// <summary>
		/// 事务体: 当前事务与模型空间; 对象遍历; 计时体
		/// </summary>
		public delegate void ObjMangFunction_Base(Transaction tr, BlockTable bt, BlockTableRecord btr);
		/// <summary>
		/// RunInTrans and LockCAD_t always invoke this with null.
		/// </summary>
		public delegate void ObjMangFunction(object t);
		public delegate void ObjMangFunctionObj(ObjDat obj);
		public delegate void ObjMangFunctionObj1(Entity en);
		public delegate bool ObjMangFunctionObjBool(ObjDat obj);
		public delegate void LoadFun();

		/// <summary>
		/// With p == 0 the queue is pumped on the 33rd call and the counter resets. Counting from
		/// 0, the counter passes 32 on call 33, so calls 1 to 32 do nothing. Any positive p pumps
		/// the queue p times right away.
		/// </summary>
		public static void DoEvents(int p = 0)
		{
			if (p == 0)
			{
				doEventsCount++;
				if (doEventsCount > 32)
				{
					doEventsCount = 0;
					System.Windows.Forms.Application.DoEvents();
				}
				return;
			}

			for (int a = 0; a < p; a++)
			{
				System.Windows.Forms.Application.DoEvents();
			}
		}

		/// <summary>
		/// Besides binding the statics, this refreshes the TabOps layer, line-type, font, block and
		/// app caches from the new transaction, and drops the group cache so it is rebuilt against
		/// this transaction.
		/// </summary>
		public static void TranOpen(Transaction tr, BlockTable bt, BlockTableRecord btr, bool isLay = true)
		{
			CurrentTransaction = tr;
			CurrentBlockTable = bt;
			CurrentBlockRecord = btr;
			TabOps.layer.Up_(tr, bt, btr);
			TabOps.line.Up_(tr, bt, btr);
			TabOps.font.Up_(tr, bt, btr);
			TabOps.block.LoadBlockTabs(tr, bt, btr);
			TabOps.app.LoadFromTable(tr, bt, btr);
			TabOps.GroupOpCache.objs = null;
		}
		public static void TranEnd(Transaction tr, BlockTable bt, BlockTableRecord btr, bool isLay = true)
		{
			CurrentTransaction = null;
			CurrentBlockTable = null;
			CurrentBlockRecord = null;
		}
		/// <summary>
		/// Runs the relock in a separate transaction only when the begin step actually unlocked
		/// something. The delegate is created once and kept in LockCache.
		/// </summary>
		public static void layEnd(bool isLayer)
		{
			if (isLayer)
			{
				isLock = true;
				if (layerNames.Count != 0)
				{
					ObjMangFunction_Base c = LockCache.LayerLockEnd;
					if (c == null)
					{
						c = new ObjMangFunction_Base(LockCache.Instance.si);
						LockCache.LayerLockEnd = c;
					}

					RunBase(c);
				}
			}
		}

		/// <summary>
		/// AutoCAD runtime exceptions from the delegate or the commit are shown in a message box
		/// and go no further. A message containing "chineseChar" is replaced by a fixed notice.
		/// Other exception types still propagate.
		/// </summary>
		public static void LockCAD_base(ObjMangFunction_Base fun)
		{
			try
			{
				using (DocumentLock dl = doc.LockDocument())
				{
					using (Transaction tr = db.TransactionManager.StartTransaction())
					{
						BlockTable bt = tr.GetObject(db.BlockTableId, OpenMode.ForWrite) as BlockTable;
						BlockTableRecord btr =
							tr.GetObject(bt[BlockTableRecord.ModelSpace],
								OpenMode.ForWrite) as
								BlockTableRecord;
						// If no main tool is registered, the transaction still commits, with
						// nothing changed.
						RunWithMainTool(fun, tr, bt, btr);
						btr.Close();
						bt.Close();
						tr.Commit();
					}
				}
			}
			catch (Autodesk.AutoCAD.Runtime.Exception ex)
			{
				string se = ex.Message + "\r\n" + ex.StackTrace;
				if (se.Contains("chineseChar"))
				{
					se = "请不要修改工程文档中的“标题”、“绘图比例”、“字体类型”。修改后提交，再重新修改，如果还不可以请联系客服";
					MessageBox.Show(se);

					return;
				}

				MessageBox.Show(se);
			}
		}
		static void RunWithMainTool(ObjMangFunction_Base fun, Transaction tr, BlockTable bt, BlockTableRecord btr)
		{
			if (fun != null)
			{
				if (CmdMain.mainTool != null)
				{
					CmdMain.mainTool.RunFunction(fun, tr, bt, btr);
				}
			}
		}
		/// <summary>
		/// The caller's work runs in its own transaction, between the unlock and relock
		/// transactions. The unlock is committed before the work starts.
		/// </summary>
		public static void RunInTrans(ObjMangFunction Function, bool isLay = true)
		{
			LayBegin(isLay);
			RunBase(new ObjMangFunction_Base((a, b, f) =>
			{
				CadUtil.TranOpen(a, b, f);
				Function(null);
				CadUtil.TranEnd(a, b, f);
			}));
			layEnd(isLay);
		}
		/// <summary>
		/// A call that passes only the delegate binds to this overload, because C# prefers the
		/// candidate that needs no default arguments.
		/// </summary>
		public static void RunInTrans(ObjMangFunction Function)
		{
			LayBegin(true);
			RunBase(new ObjMangFunction_Base((tr, bt, btr) =>
			{
				CadUtil.TranOpen(tr, bt, btr);
				Function(null);
				CadUtil.TranEnd(tr, bt, btr);
			}));
			layEnd(true);
		}
		private static void LayBegin(bool isLay)
		{
			if (isLay)
			{
				ObjMangFunction_Base e = LockCache.LockBegin;
				if (e == null)
				{
					e = new ObjMangFunction_Base(LockCache.Instance.sh);
					LockCache.LockBegin = e;
				}

				RunBase(e);
				isLock = false;
			}
		}
		/// <summary>
		/// Same as LockCAD_base but without taking a document lock.
		/// </summary>
		static void RunBase(ObjMangFunction_Base fun)
		{
			try
			{
				using (Transaction tr = db.TransactionManager.StartTransaction())
				{
					BlockTable bt = tr.GetObject(db.BlockTableId, OpenMode.ForWrite) as BlockTable;
					BlockTableRecord btr =
						tr.GetObject(bt[BlockTableRecord.ModelSpace], OpenMode.ForWrite) as
							BlockTableRecord;
					RunWithMainTool(fun, tr, bt, btr);
					btr.Close();
					bt.Close();
					tr.Commit();
				}
			}
			catch (Autodesk.AutoCAD.Runtime.Exception ex)
			{
				string se = ex.Message + "\r\n" + ex.StackTrace;
				if (se.Contains("chineseChar"))
				{
					se = "请不要修改工程文档中的“标题”、“绘图比例”、“字体类型”。修改后提交，再重新修改，如果还不可以请联系客服";
					MessageBox.Show(se);

					return;
				}

				MessageBox.Show(se);
			}
		}

		public static void RunCmd(LanriNex.CmdFun fun_, string cmd_ = "", bool isLay_ = true, bool is是否重复_ = true)
		{
			LanriNex.CmdMain.RunCmd(fun_, cmd_, false, isLay_, is是否重复_, true);
		}

		public static void RunCmdT(LanriNex.CmdFun fun_, string cmd_ = "", bool isLay_ = true, bool is是否重复_ = true)
		{
			LanriNex.CmdMain.RunCmd(fun_, cmd_, true, isLay_, is是否重复_, true);
		}

		public static void RunCmdT_One(LanriNex.CmdFun fun_)
		{
			LanriNex.CmdMain.RunCmd(fun_, "", true, true, false, true);
		}

		public static void RunCmdT_One_普通方式执行命令(LanriNex.CmdFun fun_)
		{
			LanriNex.CmdMain.RunCmd(fun_, "", true, true, false, false);
			// After the command runs, this queues a fixed string from the string table on the
			// command line.
			doc.SendStringToExecute(Resources2.StringTable.GetString2(9352), true, false, true);
		}

		/// <summary>
		/// The current layer is passed as the form's initial list. Returns false when the dialog is
		/// cancelled or confirmed with nothing chosen; otherwise only the first chosen layer is
		/// written back.
		/// </summary>
		public static bool ShowSelLayer(string title, ref string layer)
		{
			LanriNex.Tool.SelLayerForm form = new LanriNex.Tool.SelLayerForm(title, true, new List<string> { layer });
			form.ShowDialog();
			if (!form.isOK || form.lays.Count == 0)
			{
				return false;
			}

			layer = form.lays[0];
			return true;
		}

		/// <summary>
		/// On confirm, the caller's list is replaced in place, even by an empty selection. On
		/// cancel it is left untouched.
		/// </summary>
		public static bool ShowSelLayers(string title, ref List<string> lays)
		{
			LanriNex.Tool.SelLayerForm form = new LanriNex.Tool.SelLayerForm(title, false, null);
			form.ShowDialog();
			if (!form.isOK)
			{
				return false;
			}

			lays.Clear();
			lays.AddRange(form.lays);
			return true;
		}

		public static bool LockCAD_t(ObjMangFunction Function, bool isLay = true, bool isUpdate = true)
		{
			// AutoCAD runtime exceptions are already caught inside LockCAD_base, so only other
			// exception types reach this handler and make the method return false.
			try
			{
				LayBegin_lock(isLay);
				LockCAD_base(new ObjMangFunction_Base((a, b, f) =>
				{
					CadUtil.TranOpen(a, b, f);
					Function(null);
					CadUtil.TranEnd(a, b, f);
				}));
				layEnd_lock(isLay);
				if (isUpdate)
				{
					// Refreshes the application window through COM once all three transactions
					// have finished.
					appCom.Update();
				}

				return true;
			}
			catch (System.Exception e)
			{
				MessageBox.Show(e.ToString());

				return false;
			}
		}

		#region 内部实现函数

		/// <summary>
		/// Same order as LayBegin, but the unlock runs under a document lock and uses its own
		/// cached delegate.
		/// </summary>
		private static void LayBegin_lock(bool isLay)
		{
			if (isLay)
			{
				ObjMangFunction_Base b = LockCache.UnlockBegin;
				if (b == null)
				{
					b = new ObjMangFunction_Base(LockCache.Instance.sk);
					LockCache.UnlockBegin = b;
				}

				LockCAD_base(b);
				isLock = false;
			}
		}


		public static void layEnd_lock(bool isLayer)
		{
			if (isLayer)
			{
				isLock = true;
				if (layerNames.Count != 0)
				{
					ObjMangFunction_Base c = LockCache.LayerLockEndAlt;
					if (c == null)
					{
						c = new ObjMangFunction_Base(LockCache.Instance.sl);
						LockCache.LayerLockEndAlt = c;
					}

					LockCAD_base(c);
				}
			}
		}

		#endregion

		private sealed partial class LockCache
		{
			/// <summary>
			/// The four static fields below cache delegates bound to Instance, so each begin or end
			/// step creates its delegate only once.
			/// </summary>
			public static readonly LockCache Instance = new LockCache();
			public static ObjMangFunction_Base LockBegin;
			public static ObjMangFunction_Base LayerLockEnd;
			public static ObjMangFunction_Base UnlockBegin;
			public static ObjMangFunction_Base LayerLockEndAlt;
		}

		private sealed partial class LockCache
		{
			/// <summary>
			/// 开始: 解开锁定的图层, 记下它们的名字, 让事务体能改其上的对象; 套在另一个开始里时
			/// 名字加在外层记下的后面, 所以内层的结束连外层解开的也一并锁回
			/// </summary>
			internal void sh(Transaction tr, BlockTable bt, BlockTableRecord btr)
			{
				LayerTable lt = (LayerTable)tr.GetObject(db.LayerTableId, OpenMode.ForRead);
				foreach (ObjectId id in lt)
				{
					// Every layer is opened for write, including ones already unlocked, because
					// the lock flag may be changed.
					LayerTableRecord ltr = (LayerTableRecord)tr.GetObject(id, OpenMode.ForWrite);
					if (ltr.IsLocked)
					{
						layerNames.Add(ltr.Name);
						ltr.IsLocked = false;
					}
				}
			}

			/// <summary>
			/// 结束: 把开始时解开的图层重新锁上
			/// </summary>
			internal void si(Transaction tr, BlockTable bt, BlockTableRecord btr)
			{
				LayerTable lt = (LayerTable)tr.GetObject(db.LayerTableId, OpenMode.ForRead);
				foreach (string name in layerNames)
				{
					// Layers removed since the unlock are skipped instead of causing an error.
					if (lt.Has(name))
					{
						((LayerTableRecord)tr.GetObject(lt[name], OpenMode.ForWrite)).IsLocked = true;
					}
				}
				layerNames.Clear();
			}

			/// <summary>
			/// The lock-variant entries forward to sh and si, so both paths record and relock
			/// through the same list.
			/// </summary>
			internal void sk(Transaction tr, BlockTable bt, BlockTableRecord btr) { sh(tr, bt, btr); }

			internal void sl(Transaction tr, BlockTable bt, BlockTableRecord btr) { si(tr, bt, btr); }
		}

	}
}
