/*
 * Keeps a named list that Add and Adds create on first use, while Cout and oneObj read it without
 * a null check.
 */
using System.Collections.Generic;

namespace LanveRix.Engine.CadDatOp
{
	public class ObjRef<T>
	{
		public List<T> objs;

		public string name;

		public int Cout
		{
			get
			{
				return objs.Count;
			}
		}

		public T oneObj
		{
			get
			{
				// Throws ArgumentOutOfRangeException when the list is empty.
				return objs[0];
			}
		}

		public void Add(T dat)
		{
			if (objs == null)
			{
				objs = new List<T>();
			}
			objs.Add(dat);
		}

		public void Adds(List<T> dats)
		{
			if (objs == null)
			{
				objs = new List<T>();
			}
			objs.AddRange(dats);
		}
	}
}
