/*
 * Holds a table's look and layout: header visibility, column fractions, shrink bar, scroll bar,
 * colors and row height. CreateDef loads a saved config from an XML file in the UIConfig\Table
 * folder under the run path. If the loaded config has no ShrinkBar, CreateDef builds a new one
 * with the given factory, such as CreateTilesDisk or CreateTrade, and writes it back. Save writes
 * to the path that CreateDef recorded.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace CoreUI.TableDraw
{
    [Serializable]
    public class TableConfig
    {/// <summary>
        /// 是否可视
        /// </summary>
        public bool headeIsVis;
        public List<double> heade;
        public ShrinkBar exp;
        public ScrollBar bar;
        public ARGB backColor;
        public ARGB bkColor;
        public ARGB lineColor;

        public int CellHeight = 10;
        public TableConfig()
        {
        }
        /// <summary>
        /// Only CreateDef sets this path, and Save writes to it, so a config built any other way
        /// has no path to save to.
        /// </summary>
        string savepath;
        //------------------------------------
        public static TableConfig CreateTilesDisk(string name)
        {
            TableConfig conf = new TableConfig();

            conf.backColor = new ARGB(0, 255, 255, 255);
            conf.bkColor = new ARGB(0, 255, 255, 255);
            conf.lineColor = new ARGB(0, 255, 255, 255);

            conf.exp = new ShrinkBar();
            conf.bar = new ScrollBar();
            conf.bar.isVis = false;

            conf.CellHeight = 10;
            return conf;
        }

        //------------------------------------
        public static TableConfig CreateTrade(string name)
        {
            TableConfig conf = new TableConfig();

            //表头显示
            conf.headeIsVis = true;
            // Five fractions that sum to 1.0, one per column; GetRect takes the last column's
            // width from what is left.
            conf.heade = new List<double>();
            conf.heade.Add(0.1);
            conf.heade.Add(0.3);
            conf.heade.Add(0.2);
            conf.heade.Add(0.3);
            conf.heade.Add(0.1);
            conf.backColor = CC.back;
            conf.bkColor = CC.Back2;
            conf.lineColor = new ARGB(0, 255, 255);

            //滚动条
            conf.bar = new ScrollBar();
            conf.bar.isVis = true;
            conf.bar.width = 12;
            conf.bar.backColor = CC.Back2;
            conf.bar.ButColor = CC.Back3;
            conf.bar.ButFire = CC.Text3;


            conf.CellHeight = 18;

            conf.exp = new ShrinkBar();
            conf.exp.isVis = true;

            return conf;
        }
        public delegate TableConfig CreateConfig(string name);

        public static TableConfig CreateDef(string name, CreateConfig FunCreate)
        {
            string savepath = CoreSYS.OSEnvironment.RunPath + "\\UIConfig\\Table\\" + name + ".xml";
            TableConfig res = CoreSYS.XmlIO<TableConfig>.XmlToObj(savepath);
            try
            {
                // A null result and a missing exp both end in the catch: a null result makes this
                // line throw, and GetRect needs exp.
                if (res.exp == null)
                    throw new Exception();
                res.savepath = savepath;
            }
            catch (Exception e)
            {
                // The factory's config replaces the file, so the next load finds exp set.
                res = FunCreate(name);
                res.savepath = savepath;
                res.Save();
            }
            return res;
        }
        public void Save()
        {
            CoreSYS.XmlIO<TableConfig>.ObjToXml(this, savepath);
        }
    }
}
