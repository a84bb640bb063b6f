/*
 * Looks up the field names of a table across the sources held by a DatEngine and caches them under
 * the requested name. GetCachZDnames checks the cache and falls back to AllZdName on a miss.
 * Before returning, a fixed set of shared field names is marked with "(*)". The cache lasts until
 * CloseCache replaces it.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace SuperExcel.MdbCore
{
    public class EngZD
    {
		public DatEngine eng;
		
		
		private FieldCache fieldCache;

        /// <summary>
        /// 对于有重复项的字段进行可视化
        /// </summary>
        /// <param name="fields"></param>
        /// <returns></returns>
        private List<string> MarkSharedFields(List<string> fields)
        {
            var zds = fields;
            if (zds == null)
            {
                return null;
            }
            //对于有重复项的字段进行可视化
            List<string> backDIR = new List<string>
            {"PKID","GxxbH","GyxbZ","GfxmC","GdwditxmC","GdkxmdC","JdayC"};
            // Edits the list in place, so a list that came from the cache keeps the marks. An
            // already-marked name such as "PKID(*)" no longer matches, so it is not marked twice.
            for (var i = 0; i < zds.Count; i++)
            {
                if (backDIR.Where(t => t == zds[i]).Count() == 1)
                {
                    zds[i] += "(*)";
                }
            }
            return zds;
        }

		public List<string> AllZdName(string name)
		{
			List<string> zds = null;
			var names = name.Split('.');
			var ebt = "";
			var etb = "";
			// A name like "x.t" limits the search to sources whose path gives "x" from
			// GetDirNameNoKZM, and a bare "t" searches every source. With more dots, both parts
			// stay empty.
			if(names.Length == 2)
			{
				ebt = names[0];
				etb = names[1];
			}
			if (names.Length == 1)
			{				
				etb = name;
			}
			// Later matches overwrite earlier ones, so the last matching source wins, in the order
			// mdbs, dbs, xlss, shps.
			foreach (var m in eng.mdbs)
			{
				if (CoreSYS.OSEnvironment.GetDirNameNoKZM(m.file) == ebt || ebt == "")
                {
					if (m.tab.isTable(etb))
					{
						zds = m.zd.AllZdName(etb);
					}
				}
			}
			foreach (var mdb in eng.dbs)
            {
				if (CoreSYS.OSEnvironment.GetDirNameNoKZM(mdb.dbPath) == ebt || ebt == "")
				{
					if(mdb.IsWorkNameCon(etb))
					{
						zds = mdb.GetTableZD(etb);
					}
				}
			}
			foreach (var exc in eng.xlss)
			{
				if (CoreSYS.OSEnvironment.GetDirNameNoKZM(exc.path) == ebt || ebt == "")
				{
					if (exc.IsWorkNameCon(new string[] { etb }))
					{
						zds = exc.GetTableZD(etb);
					}
				}
			}
			foreach (var shp in eng.shps)
			{
				if (CoreSYS.OSEnvironment.GetDirNameNoKZM(shp.file) == ebt || ebt == "")
				{
					if (shp.IsWorkNameCon(etb))
					{
						zds = shp.GetTableZD(etb);
					}
				}
			}
			// A null result is cached too, but Get then returns null, so the next GetCachZDnames
			// call searches again.
			fieldCache.Set(name, zds);
			return MarkSharedFields(zds);
		}
		/// <summary>
		/// 清空字段数据
		/// </summary>
		public void CloseCache()
		{
			fieldCache = new FieldCache();
		}
		/// <summary>
		/// 获取缓存中的字段名称
		/// </summary>
		/// <param name="tableName"></param>
		/// <returns></returns>
		public List<string> GetCachZDnames(string tableName)
		{
			var ld = fieldCache.Get(tableName);
			if (ld == null)
			{
				var na = AllZdName(tableName);
				if (na == null)
				{
					// This message is returned in place of field names and is not cached.
					na = new List<string> { "找不到"+tableName+"表的字段" };
				}
				return na;
			}
			return MarkSharedFields(ld);			
		}

		public EngZD(DatEngine eng)
		{
			fieldCache = new FieldCache();
			this.eng = eng;
		}

		private class FieldCacheItem
		{
			public string TableName;
			public List<string> FieldNames;

			public FieldCacheItem(string tableName, List<string> fieldNames)
			{
				TableName = "";
				FieldNames = new List<string>();
				TableName = tableName;
				FieldNames = fieldNames;
			}
		}

		private partial class FieldCache
		{
			public List<FieldCacheItem> Items;

			public void Set(string tableName, List<string> fieldNames)
			{
				// Removes every entry with this name, stepping b back after each removal so the
				// shifted next item is not skipped.
				for (int b = 0; b < Items.Count; b++)
				{
					if (Items[b].TableName == tableName)
					{
						Items.RemoveAt(b);
						b--;
					}
				}

				Items.Add(new FieldCacheItem(tableName, fieldNames));
			}

			public List<string> Get(string tableName)
			{
				foreach (var item in Items)
				{
					if (item.TableName == tableName)
					{
						return item.FieldNames;
					}
				}
				return null;
			}
		}
    }
}
