/*
 * Provides the name-carrying base for table wrappers and a generic list of them with name lookup,
 * name listing and a settings command. TabObj copies a symbol table record's name once. TabsBase
 * holds the wrappers in insertion order and searches them linearly.
 */
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using LanveRix;
using System.Collections.Generic;

namespace LanriNex.Engine.Exp
{
    public class TabObj
    { 
        public string Name;

        /// <summary>
        /// Leaves Name null, and ToString and GetObj then treat the entry as having a null name.
        /// </summary>
        public TabObj()
        { 
        }

        public TabObj(SymbolTableRecord obj)
        {
            Name = obj.Name;
        }
    }

    public partial class TabsBase<T> where T : TabObj
    {
        public List<T> objs; 
        public string cmd; 
        public TabsBase()
        {
            objs = new List<T>();
        }

        /// <summary>
        /// cmd is the command that opens the settings of this table (see ShowConfig).
        /// </summary>
        public TabsBase(string cmd) : this()
        {
            this.cmd = cmd;
        }

        public delegate bool DelFun(T obj);

        public override string ToString()
        { 
            string str = "";
            foreach (var item in objs)
            {
                // Two entries named A and B produce "A","B" once the trailing comma is cut off,
                // and an empty list returns an empty string.
                str += "\"" + item.Name + "\",";
            }
            if (str.Length == 0)
                return str;
            return str.Substring(0,str.Length-1);
        }
        public string[] Names
        {
            get
            {
                List<string> strs = null;
                strs = new List<string>();
                foreach (var item in objs)
                {
                    strs.Add(item.Name);
                }
                return strs.ToArray();
            }
        }
        public T[] ObjectArray
        {
            get
            { return objs.ToArray(); }
        }

        public bool IsObj(string name)
        {
            if (GetObj(name) == null)
            {
                return false;
            }
            return true;
        }

        public T GetObj(string name)
        { 
            foreach (var item in objs)
            {
                // This is plain string equality, so the match is case-sensitive, and among
                // duplicate names the first one added wins.
                if (item.Name == name)
                { return item; }
            }
            return null;
        }
        public T GetObj(DelFun fun)
        {
            foreach (var item in objs)
            {
                if (fun(item))
                { return item; }
            }
            return null;
        }
        /// <summary>
        /// Passes cmd on as stored, and with the parameterless constructor cmd stays null.
        /// </summary>
        public void ShowConfig()
        { CadUtil.Exp.cmd.RunCmd(cmd); }
    }
}
