/*
 * Converts between V3d points and NetTopologySuite Coordinate values, and manages the catalogues
 * of coordinate systems the program offers. The CoorOp static constructor loads two Coors
 * catalogues from XML files in the Dat folder under the directory of OSE.RunPath_File(), and
 * shares them through sysCoor and myCoor. Coors.CreateCoors rebuilds the system catalogue by
 * walking the Dat\Coor folder tree. Each folder becomes a CoorDir and each txt file in it becomes
 * a CoorDat, and the result is saved over CoorSys.xml. CoorDir and CoorDat supply display text in
 * either a plain or a bracketed form.
 */
using NetTopologySuite.Geometries;
using ValneBex.GisBase;
using System;
using System.Collections.Generic;
using OSE = CoreSYS.OSEnvironment;

namespace ValneBex.CoorExp
{
    public class CoorOp
    {
        /// <summary>
        /// System catalogue read from CoorSys.xml, loaded once by the static constructor and shared
        /// by every caller.
        /// </summary>
        public static Coors sysCoor;
        /// <summary>
        /// User catalogue read from CoorMy.xml, loaded at the same moment as sysCoor.
        /// </summary>
        public static Coors myCoor;

        /// <summary>
        /// Only x and y are carried into the Coordinate. The list and array overloads below apply
        /// this to each element and keep the input order.
        /// </summary>
        public static Coordinate V3dToCoor(V3d v)
        {
            return new Coordinate(v.x, v.y);
        }
        public static List<Coordinate> V3dToCoor(List<V3d> vs)
        {
            List<Coordinate> coords=new List<Coordinate>();
            foreach(V3d v in vs)
            {
                coords.Add(V3dToCoor(v));
            }
            return coords;
        }
        public static Coordinate[] V3dToCoor(V3d[] vs)
        {
            Coordinate[] coords = new Coordinate[vs.Length];
            for (int i = 0; i < vs.Length; i++)
            {
                coords[i]=V3dToCoor(vs[i]);
            }
            return coords;
        }

        /// <summary>
        /// Reverse of V3dToCoor, again taking only X and Y. The overloads return a new collection
        /// of the same length as the input.
        /// </summary>
        public static V3d CoorToV3d(Coordinate coor)
        {
            return new V3d(coor.X, coor.Y);
        }
        public static V3d[] CoorToV3d(Coordinate[] coor)
        {
            V3d[] vs = new V3d[coor.Length];
            for (int i = 0; i < coor.Length; i++)
            {
                vs[i] = CoorToV3d(coor[i]);
            }
            return vs;
        }
        public static List<V3d> CoorToV3d(List<Coordinate> coors)
        {
            List<V3d> vs = new List<V3d>();
            foreach (var coor in coors)
            {
                vs.Add(CoorToV3d(coor));
            }
            return vs;
        }

        /// <summary>
        /// Shows the selection dialog modally and returns the chosen CoorDat only when the form
        /// reports isOk; closing it any other way gives null.
        /// </summary>
        public static CoorDat ShowSelectCoor()
        {
            SelectCoorForm form=new SelectCoorForm();
            form.ShowDialog();
            if (form.isOk)
            {
                return form.SelectCoor;
            }
            return null;
        }

        /// <summary>
        /// Runs before the first use of CoorOp, so both catalogues are read from disk at that
        /// point.
        /// </summary>
        static CoorOp()
        {
            sysCoor = Coors.Read();

            myCoor = Coors.ReadMy();
        }
    }

    [Serializable]
    public class Coors
    {
        public List<CoorDir> coorDir;
        public List<CoorDat> coors;
        /// <summary>
        /// Set by Read, ReadMy and CreateCoors; Save writes to whatever path is stored here.
        /// </summary>
        string savePath;

        public Coors()
        {

        }

        public void Save()
        {
            CoreSYS.XmlIO<Coors>.ObjToXml(this, savePath);
        }

        public static Coors Read()
        {
            var path = OSE.GetDir(OSE.RunPath_File()) + @"\Dat\CoorSys.xml";
            var coors = CoreSYS.XmlIO<Coors>.XmlToObj(path);
            coors.savePath = path;
            // Lists absent from the XML are replaced with empty ones, so callers can iterate
            // coorDir and coors directly.
            if (coors.coorDir == null)
                coors.coorDir = new List<CoorDir>();
            if (coors.coors == null)
                coors.coors = new List<CoorDat>();
            return coors;
        }
        public static Coors ReadMy()
        {
            var path = OSE.GetDir(OSE.RunPath_File()) + @"\Dat\CoorMy.xml";
            var coors = CoreSYS.XmlIO<Coors>.XmlToObj(path);
            coors.savePath = path;
            // Only coorDir is defaulted here; coors keeps whatever the XML held.
            if (coors.coorDir == null)
                coors.coorDir = new List<CoorDir>();
            return coors;
        }

        /// <summary>
        /// The top-level coors list stays empty, and every entry lives under the CoorDir tree.
        /// Folders are taken in SortType.Time order, and the saved file replaces the current
        /// CoorSys.xml.
        /// </summary>
        public static Coors CreateCoors()
        {
            Coors coors = new Coors();
            coors.coorDir = new List<CoorDir>();
            coors.coors = new List<CoorDat>();
            CoreSYS.FileDat[] fileDat = OSE.GetDirectorys(OSE.GetDir(OSE.RunPath_File())+@"\Dat\Coor\", CoreSYS.SortType.Time);
            foreach (var d in fileDat)
            {
                CoorDir coor = new CoorDir();
                // The CoorDir is added before it is filled, and the recursive call fills that same
                // object, so the list holds the result.
                coors.coorDir.Add(coor);
                CreateCoors(d.PathName, ref coor);
            }

            coors.savePath = (OSE.GetDir(OSE.RunPath_File()) + @"\Dat\CoorSys.xml");
            coors.Save();
            return coors;
        }
        /// <summary>
        /// Recursion depth follows folder nesting. bodyCoorDir and coors stay null when a folder
        /// has no subfolders or no txt files, so readers must check for null. Example: a folder
        /// with two txt files and no subfolders gets two coors entries and a null bodyCoorDir.
        /// </summary>
        public static void CreateCoors(string dir, ref CoorDir coorDir)
        {
            coorDir.dirName = OSE.GetDirName(dir);
            var dirs = OSE.GetDirectorys(dir, CoreSYS.SortType.Time);
            if (dirs.Length != 0)
            {
                coorDir.bodyCoorDir = new List<CoorDir>();
                foreach (var d in dirs)
                {
                    CoorDir c = new CoorDir();
                    coorDir.bodyCoorDir.Add(c);
                    CreateCoors(d.PathName, ref c);
                }
            }
            var txts = OSE.GetFiles(dir, "txt", CoreSYS.SortType.Time);
            if (txts.Length != 0)
            {
                coorDir.coors = new List<CoorDat>();
                foreach (var f in txts)
                {
                    // The whole file text goes to the CoorDat constructor, along with the name
                    // from getNameOnKZM.
                    var txt = new CoreSYS.TextFileOp(f.PathName, false).ReadForText();
                    CoorDat d = new CoorDat(f.getNameOnKZM(), txt);
                    coorDir.coors.Add(d);
                }
            }
        }
    }
    [Serializable]
    public class CoorDir
    {
        public string dirName;
        public string name;
        public List<CoorDat> coors;
        public List<CoorDir> bodyCoorDir;

        public override string ToString()
        {
            // Falls back to dirName only when name is exactly empty; a null name is returned as
            // null.
            if (name != "")
                return name;
            return dirName;
        }


        /// <summary>
        /// true=中文,false=系统命名
        /// </summary>
        public string ToString(bool isCN)
        {
            if (isCN)
                return name;
            return "["+dirName+"][" + name + "]";
        }
    }
    [Serializable]
    public partial class CoorDat
    {
        public string fileName;
        public string fileNameToCn;
        public string name;
        public string WKT;
        public void SetName()
        {
            object wkt = Wkt.NET.WktConvert.Deserialize(WKT);
            // The name is reset first, so a WKT whose first element is not a string leaves name
            // empty rather than stale.
            name = "";
            Wkt.NET.Linq.WktNode wktNode = wkt as Wkt.NET.Linq.WktNode;
            if (wktNode != null && wktNode.Count > 0 && ((Wkt.NET.Linq.WktValue)wktNode[0]).Value is string) name = ((Wkt.NET.Linq.WktValue)wktNode[0]).Value.ToString();
        }
        public string ToMsgText()
        {
            // The message line is followed by name and WKT, each on its own line.
            return string.Format("栅格点坐标系统不支持\n{0}\n{1}", name, WKT);
        }
        public override string ToString()
        {
            // Same rule as CoorDir.ToString: fileName unless it is exactly empty, then name.
            if (fileName != "")
                return fileName;
            return name;
        }

        /// <summary>
        /// true=中文,false=系统命名
        /// </summary>
        public string ToString(bool isCN)
        {
            if (isCN)
                return fileNameToCn;
            return "[" + fileName + "][" + fileNameToCn + "]";
        }
    }
}
