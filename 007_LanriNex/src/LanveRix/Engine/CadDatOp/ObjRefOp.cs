using System.Collections.Generic;
using System.Linq;

namespace LanveRix.Engine.CadDatOp
{
	/// <summary>
	/// Holds named groups; ObjItem must be set before any call, as none of these methods create it.
	/// </summary>
	public class ObjRefOp<T>
	{
		public List<ObjRef<T>> ObjItem;

		public ObjRefOp()
		{
			ObjItem = new List<ObjRef<T>>();
		}

		public ObjRef<T> GetObjRef(string name = "")
		{
			// Lookup creates a missing group, so even a read such as Cout adds an empty entry.
			foreach (ObjRef<T> item in ObjItem)
			{
				if (item.name == name)
				{
					return item;
				}
			}
			// A group made here starts with an empty list, so its callers read Cout 0 and objs empty.
			ObjRef<T> objRef = new ObjRef<T> { name = name, objs = new List<T>() };
			ObjItem.Add(objRef);
			return objRef;
		}

		public List<T> GetObjRefObjDats(params string[] name)
		{
			List<string> names = name.ToList();
			List<T> list = new List<T>();
			foreach (ObjRef<T> o in ObjItem)
			{
				// Adds a group only when its name appears exactly once in the arguments; passing
				// the same name twice skips it.
				if (names.Where((string t) => t == o.name).Count() == 1)
				{
					// A group that is still empty adds nothing: GetObjRef gives every new group an
					// empty list.
					list.AddRange(o.objs);
				}
			}
			return list;
		}

		public int Cout(string name)
		{
			return GetObjRef(name).Cout;
		}

		public void Add(string name, T obj)
		{
			ObjRef<T> objRef = GetObjRef(name);
			// GetObjRef never returns null, so this branch does not run.
			if (objRef == null)
			{
				objRef = new ObjRef<T> { name = name };
				ObjItem.Add(objRef);
			}
			objRef.Add(obj);
		}

		public void Adds(string name, List<T> objs)
		{
			ObjRef<T> objRef = GetObjRef(name);
			if (objRef == null)
			{
				objRef = new ObjRef<T> { name = name };
				ObjItem.Add(objRef);
			}
			objRef.Adds(objs);
		}
	}
}
