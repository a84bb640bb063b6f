/*
 * Reads and writes settings of the active drawing through AutoCAD COM system variables, and
 * resolves the current document's file path. File tries the database filename, then the document
 * name, then the window caption, keeping the first candidate that passes IsGeFile; FileDir,
 * FileNameNoKZM and FileName are all derived from that path. The COM-based properties query
 * LanveRix.CadUtil.appCom's ActiveDocument on every access, so nothing is cached between calls.
 */
using LanriNex;
using CoreSYS;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Interop;

namespace LanriNex.Engine.Exp
{
    public class SysVar
    {
        public string FileCache;

        public string File
        {
            get
            {
                string str = "";
                if (LanveRix.CadUtil.doc == null)
                {
                    // With no document open, the path is an empty string.
                    return "";
                }
                if (LanveRix.CadUtil.doc.Database != null && LanveRix.CadUtil.doc.Database.Filename != null)
                {
                    str = LanveRix.CadUtil.doc.Database.Filename;
                }
                // Each fallback replaces str only when the previous candidate fails IsGeFile; the
                // window caption is returned as it is, even if it fails the check too.
                if (!IsGeFile(str))
                {
                    str = LanveRix.CadUtil.doc.Name;
                }
                if (!IsGeFile(str))
                {
                    str = LanveRix.CadUtil.doc.Window.Text;
                }
                return str;
            }
        }

        private bool IsGeFile(string str)
        {
            // A string of three or fewer characters can never match a three-character suffix, so
            // it is rejected before Substring runs.
            if (str == "" || str.Length <= 3)
                return false;
            // The comparison is case-sensitive on the last three characters, e.g. "a.GE" has
            // length 4 and gives ".GE", which matches.
            string s = str.Substring(str.Length - 3, 3);
            if (s == ".GE" || s == Resources2.StringTable.GetString2(62456))
                return true;
            return false;
        }

        public string FileDir
        {
            get
            {
                return CoreSYS.OSEnvironment.GetDir(File);
            }
        }

        public string FileNameNoKZM
        {
            get
            {
                return CoreSYS.OSEnvironment.GetDirNameNoKZM(File);
            }
        }
        public string FileName
        {
            get
            {
                return CoreSYS.OSEnvironment.GetDirName(File);
            }
        }

        public double 屏幕纵横比
        {
            get
            {
                Point2d 屏幕大小 = this.屏幕大小;
                // Height over width, e.g. a SCREENSIZE of 1920 by 1080 gives 0.5625; a zero width
                // yields infinity or NaN instead of an exception.
                return 屏幕大小.Y / 屏幕大小.X;
            }
        }

        public Point2d 屏幕大小
        {
            get
            {
                return new Point2d((double[])((IAcadDocument)((IAcadApplication)LanveRix.CadUtil.appCom).ActiveDocument).GetVariable("SCREENSIZE"));
            }
        }

        public double 缩放高度
        {
            get
            {
                object variable = ((IAcadDocument)((IAcadApplication)LanveRix.CadUtil.appCom).ActiveDocument).GetVariable("VIEWSIZE");
                // VIEWSIZE comes back boxed, and this direct cast requires the box to hold a
                // double.
                return (double)variable;
            }
        }

        public bool IsCADCommandActive
        {
            get
            {
                if (LanveRix.CadUtil.doc == null)
                    return false;
                // CmdActive is a bit mask, and only bit 1 (an ordinary command) is tested, so a
                // transparent command or a script on its own reads as false.
                return ((short)((IAcadDocument)((IAcadApplication)LanveRix.CadUtil.appCom).ActiveDocument).GetVariable("CmdActive") & 1) != 0;
            }
        }

        public ValneBex.GisBase.V3d 屏幕中心点
        {
            get
            {
                object variable = ((IAcadApplication)LanveRix.CadUtil.appCom).ActiveDocument.GetVariable("VIEWCTR");
                Point2d point2d = new Point2d((double[])variable);
                // Z carries the view height from 缩放高度, not a coordinate.
                return new ValneBex.GisBase.V3d(point2d.X, point2d.Y, this.缩放高度);
            }
        }

        public bool 开启线宽
        {
            get
            {
                // Any value other than "0" counts as on.
                return ((IAcadDocument)((IAcadApplication)LanveRix.CadUtil.appCom).ActiveDocument).GetVariable("LWDISPLAY").ToString() != "0";
            }
            set
            {
                if (value)
                {
                    ((IAcadDocument)((IAcadApplication)LanveRix.CadUtil.appCom).ActiveDocument).SetVariable("LWDISPLAY", (object)1);
                }
                else
                {
                    ((IAcadDocument)((IAcadApplication)LanveRix.CadUtil.appCom).ActiveDocument).SetVariable("LWDISPLAY", (object)0);
                }
            }
        }

        public string 焦点图层
        {
            get
            {
                try
                {
                    return ((IAcadDocument)((IAcadApplication)LanveRix.CadUtil.appCom).ActiveDocument).GetVariable("CLAYER").ToString();
                }
                catch
                {
                    // If reading CLAYER throws, layer "0" is reported instead.
                    return "0";
                }
            }
            set
            {
                // A null value is ignored instead of being passed to SetVariable.
                if (value == null)
                    return;
                ((IAcadDocument)((IAcadApplication)LanveRix.CadUtil.appCom).ActiveDocument).SetVariable("CLAYER", (object)value);
            }
        }

    }



}
