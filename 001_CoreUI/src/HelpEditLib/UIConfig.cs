/*
 * Holds the list of UIDat layout items and the form size, read from a .ion file in the run
 * directory through XmlBase.Read and saved again right away. Lookups work over the list: GetObj
 * finds an item by name, and GetSortZDName passes the list and IsBehind to SortSky before
 * collecting the names.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CoreSYS;

namespace HelpEditLib
{
    [Serializable]
    public class UIConfig : XmlBase
    {
        public List<UIDat> uis = new List<UIDat>(); //項目一覽表

        ////////////////////////////////////////////////////////////////

        public int formWidth;
        public int formHeight;


        /// <summary>
        /// Gives the list itself to SortSky, so other users of uis also see the order that call
        /// leaves. Empty names and names listed in NoName are skipped; for example, NoName {"ok"}
        /// drops an item named ok.
        /// </summary>
        public List<string> GetSortZDName(params string[] NoName)
        {
            LinqExp.SortSky<UIDat>(uis, IsBehind);

            List<string> names = new List<string>();
            foreach (UIDat ui in uis)
            {
                if (NoName.Where(t => t == ui.name).Count() == 0 && ui.name != "")
                {
                    names.Add(ui.name);
                }
            }
            return names;
        }


        /// <summary>
        /// Returns the first item whose name matches exactly, or null when no item matches.
        /// </summary>
        public UIDat GetObj( string name)
        {

            foreach (UIDat dat in uis)
            {
                if ( dat.name == name )
                {
                    return dat;
                }

            }
            return null;
        }


        //////////////////////////////////////////////////////////////////////////////

        #region クラス固有
        public static UIConfig Read(string name)//設定ファイルを読む
        {
            // A name of "Main" gives the run directory, a backslash, then Main.ion.
            string xmlpath = OSEnvironment.RunPath_Dir() + "\\" + name + ".ion";

            UIConfig obj = XmlBase.Read(xmlpath, XmlIO<UIConfig>.GetType(), () => { return new UIConfig(); }) as UIConfig;
            obj.Save();
            return obj;
        }

        //上下、左右の順で a が b より後ろか判定
        private static bool IsBehind(UIDat a, UIDat b)
        {
            // The row decides before the column. With a at (x=50, y=10) and b at (x=5, y=20), 10 >
            // 20 fails and the y values differ, so the result is false. Equal x and equal y also
            // give false.
            if (a.y > b.y)
            {
                return true;
            }
            if (a.y == b.y && a.x > b.x)
            {
                return true;
            }
            return false;
        }
        #endregion
    }
}
