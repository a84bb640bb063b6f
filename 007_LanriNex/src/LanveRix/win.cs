/*
 * Bundles drawing-table helpers and editor helpers into two holder classes whose fields each build
 * their helper when the holder is created; only the group helper has an extra lazy preparation
 * step, run on first read of SharedGroupOp.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Autodesk.AutoCAD.Windows;
using Autodesk.AutoCAD.ApplicationServices;
using LanriNex.Engine.Exp.SysTab;
using LanriNex.Engine.Exp;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
namespace LanveRix
{
    public class CoreTab
    {
        public LanriNex.Engine.CadDatOp.HatchOp hatch = new LanriNex.Engine.CadDatOp.HatchOp();
        public LayerOp layer = new LayerOp();
        public FontStyleOp font = new FontStyleOp();
        public LineTypeOp line = new LineTypeOp();
        public BlockTabOp block = new BlockTabOp();
        public AppReg app = new AppReg();

        /// <summary>
        /// Public, so code reading this field directly skips the preparation done in SharedGroupOp.
        /// </summary>
        public GroupOp GroupOpCache = new GroupOp();
        /// <summary>
        /// A null objs marks the cache unprepared: the first read installs an empty list before
        /// calling Up_, and later reads return the same instance untouched while objs stays
        /// non-null.
        /// </summary>
        public GroupOp SharedGroupOp
        {
            get
            {
                if (GroupOpCache.objs == null)
                {
                    GroupOpCache.objs = new List<GroupDat>();
                    GroupOpCache.Up_();
                }
                return GroupOpCache;
            }
        }
    }



    public class CoreExp
    {
        public ProductMes pro = new ProductMes();
        public Engine.Select sel = new Engine.Select();
        public LanriNex.Engine.Exp.Sys.Cmd cmd = new LanriNex.Engine.Exp.Sys.Cmd();
        public LanriNex.Engine.UI.CadUI ui = new LanriNex.Engine.UI.CadUI();
        public LanriNex.Engine.Exp.Fly fly = new LanriNex.Engine.Exp.Fly();
        public LanriNex.Engine.Exp.SysVar sv = new LanriNex.Engine.Exp.SysVar();
        public LanriNex.Engine.Exp.CadEvent eve = new LanriNex.Engine.Exp.CadEvent();
    }
}
