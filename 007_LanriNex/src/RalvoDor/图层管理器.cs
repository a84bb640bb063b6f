/*
 * Wraps the drawing's layer table as a collection of 图层 objects and adds batch operations: reading
 * and setting the current layer through the CLAYER system variable, erasing layers, and switching
 * their hidden and frozen flags. 取图层集 loads the layers from the current transaction, so these
 * operations belong inside an active CadContext transaction. Each batch method removes duplicate
 * arguments first. The name overloads skip names the indexer does not find, and the 图层 overloads
 * skip null entries.
 */
namespace RalvoDor
{
	using System;
	using System.Linq;
	using Autodesk.AutoCAD.ApplicationServices;
	using Autodesk.AutoCAD.DatabaseServices;
	using Autodesk.AutoCAD.Runtime;
	using Autodesk.AutoCAD.Colors;
	
	public class 图层管理器:管理器<图层>
	{
		public 图层管理器() : base(取图层集) { }

		// 读 当前事务 中的层表（在 CadContext.读写 之内调用），层表记录以写方式打开，供各属性直接修改
		static System.Collections.Generic.List<图层> 取图层集()
		{
			var list = new System.Collections.Generic.List<图层>();
			var db = CadContext.ActiveDatabase;
			var tr = CadContext.CurrentTransaction;
			// Without an active database or transaction, this returns an empty list instead of
			// throwing.
			if (db == null || tr == null) return list;
			var lt = (LayerTable)tr.GetObject(db.LayerTableId, OpenMode.ForRead);
			foreach (ObjectId id in lt)
				list.Add(new 图层 { obj = (LayerTableRecord)tr.GetObject(id, OpenMode.ForWrite) });
			return list;
		}

		public 图层 当前
		{
			get
			{
				try
				{
					string LayerName = CadContext.appCom.ActiveDocument.GetVariable(strs.CLAYER).ToString();
					return this[LayerName];
				}
				catch (System.Exception)
				{
					// The catch runs the same lookup one more time, and an exception from this
					// second try propagates.
					var v = CadContext.appCom.ActiveDocument.GetVariable(strs.CLAYER).ToString();
					return this[v];
				}
			}
			set 
			{
				if (value == null)
					return;
				// Skips the system-variable write when the requested layer is already current.
				if (当前 != null && 当前.名称 == value.名称)
					return;
				CadContext.appCom.ActiveDocument.SetVariable(strs.CLAYER,value.名称);
			}
		}
		
		#region  对集合的操作封装
		
		public void 删除(params 图层[] 图层集)
		{
			图层集 = SkyExtensions.sc删除重复<图层>(图层集).ToArray();
			刷新();
			// If the current layer is in the batch, it switches to layer "0" before erasing,
			// because AutoCAD does not erase the current layer.
			if (图层集.Where(a => a != null && a.名称 == 当前.名称).Count() != 0)
				当前 = this[strs.b0];
			
			var array = 图层集;
			foreach(var item in array)
			{
				if(item != null && item.名称 != strs.b0)
				{
					// 清空图层_dev runs before the erase. Errors from UpgradeOpen or Erase are
					// swallowed so the remaining layers are still processed.
					item.清空图层_dev();
					try
					{
						item.obj.UpgradeOpen();
						item.obj.Erase(true);
					}
					catch(System.Exception){}
				}
			}
			// Reloads the collection after erasing, so the erased records are no longer in it.
			刷新();
		}
		public void 删除(params string[] 名称集)
		{
			名称集 = SkyExtensions.sc删除重复<string>(名称集).ToArray();
			刷新();
			// Compares names directly, so a null name in the array simply does not match.
			if (名称集.Where(a => a == 当前.名称).Count() != 0)
				当前 = this[strs.b0];
			
			var array = 名称集;
			foreach(var 层名称 in array)
			{
				if(层名称 != strs.b0)
				{
					var 层 = 层名称 != strs.b0 ? this[层名称] : null;
					if (层 != null)
					{
						层.清空图层_dev();
						try
						{
							层.obj.UpgradeOpen();
							层.obj.Erase(true);
						}
						catch(System.Exception)
						{
							continue;
						}
					}
				}
			}
			刷新();
		}
		
		#region  可见性

		public void 隐藏(params string[] 名称集)
		{
			名称集 = SkyExtensions.sc删除重复<string>(名称集).ToArray();
			刷新();
			
			foreach(var 名称 in 名称集)
			{
				if(this[名称] == null)
					continue;
				this[名称].是否隐藏 = true;
			}
		}
		public void 隐藏(params 图层[] 图层集)
		{
			图层集 = SkyExtensions.sc删除重复<图层>(图层集).ToArray();
			foreach(var l in 图层集)
			{
				if(l == null)
					continue;
				l.是否隐藏 = true;
			}
		}
		
		public void 显示(params string[] 名称集)
		{
			名称集 = SkyExtensions.sc删除重复<string>(名称集).ToArray();
			刷新();
			
			foreach(var 名称 in 名称集)
			{
				if(this[名称]== null)
					continue;
				this[名称].是否隐藏 = false;
			}
		}
		public void 显示(params 图层[] 图层集)
		{
			图层集 = SkyExtensions.sc删除重复<图层>(图层集).ToArray();
			foreach(var l in 图层集)
			{
				if(l == null)
					continue;
				l.是否隐藏 = false;
			}
		}
		#endregion
		
		#region  冻结
		
		/// <summary>
		/// Unlike 隐藏 and 显示 by name, this does not call 刷新 first, so names are looked up in the
		/// collection as it was last loaded.
		/// </summary>
		public void 冻结(params string[] 名称集)
		{
			名称集 = SkyExtensions.sc删除重复<string>(名称集).ToArray();
			foreach(var 名称 in 名称集)
			{
				if(this[名称]== null)
					continue;
				this[名称].是否冻结 = true;
			}
		}
		public void 冻结(params 图层[] 图层集)
		{
			图层集 = SkyExtensions.sc删除重复<图层>(图层集).ToArray();
			foreach(var l in 图层集)
			{
				if(l == null)
					continue;
				l.是否冻结 = true;
			}
		}

		public void 解冻(params string[] 名称集)
		{
			名称集 = SkyExtensions.sc删除重复<string>(名称集).ToArray();
			foreach(var 名称 in 名称集)
			{
				if(this[名称]== null)
					continue;
				this[名称].是否冻结 = false;
			}
		}
		public void 解冻(params 图层[] 图层集)
		{
			图层集 = SkyExtensions.sc删除重复<图层>(图层集).ToArray();
			foreach(var l in 图层集)
			{
				if(l == null)
					continue;
				l.是否冻结 = false;
			}
		}
		#endregion
		#endregion
	}

	/// <summary>图层管理器 用到的系统变量名与图层名</summary>
	static class strs
	{
		public const string CLAYER = "CLAYER";
		/// <summary>
		/// Name of the default layer. Deletion never erases it and falls back to it as the current
		/// layer.
		/// </summary>
		public const string b0 = "0";
	}
}
