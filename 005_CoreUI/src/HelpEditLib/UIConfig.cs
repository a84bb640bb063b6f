/*
 * Keeps a form's size and a list of per-control layout records loaded from an XML file, and
 * answers lookups by control name. Read builds the config and saves it, and then GetObj and
 * GetSortZDName query the uis list.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using CoreSYS;
namespace HelpEditLib
{
    [Serializable]
    public class UIConfig:XmlBase
    {
        public List<UIDat> uis;
        public int formWidth, formHeight;
        public List<string> GetSortZDName(params string[] NoName)
        {
            LinqExp.SortSky(uis, (a, b) =>
            {
                // Returns true when a is lower than b, or on the same row but further right. The
                // sort reorders uis in place.
                if (a.y == b.y && a.x > b.x) { return true; }
                else if (a.y > b.y) { return true; }
                return false;
            });
            List<string> ls = new List<string>();
            foreach (var ui in uis)
            {
                // Skips names passed in NoName and empty names, keeping the sorted order.
                if (NoName.Where(t => t == ui.name).Count() == 0)
                {
                    if (ui.name != "")
                        ls.Add(ui.name);
                }
            }
            return ls;
        }
        public UIDat GetObj(string name)
        {
            UIDat ret = null;
            // The first match wins, and the result is null when no name matches.
            foreach (var ui in uis)
            {
                if (ui.name == name)
                {
                    ret = ui;
                    break;
                }
            }
            return ret;
        }
        static public UIConfig Read(string name)
        {
            // The path is the run directory plus DatDir, name and DatEXT. The lambda gives Read a
            // config with an empty uis list.
            var ret = Read(OSEnvironment.RunPath_Dir() + HelpEditConfig.DatDir + name + HelpEditConfig.DatEXT, XmlIO<UIConfig>.GetType(), () => { return new UIConfig() { uis = new List<UIDat>() }; }) as UIConfig;
            ret.Save();
            return ret;
        }
    }
    [Serializable]
    public class UIDat
    {
        public string name;
        public int x, y, width, height;
        public bool isWrap;
        public string YZText;
        public string HelpTextName;
        public bool isList;
        public override string ToString()
        {
            return string.Format("name:{0},help:{1},YZText:{2}", name, HelpTextName, YZText);
        }
    }
}
