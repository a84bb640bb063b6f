/*
 * Describes one shapefile entry by display name, file name, expected geometry type and source
 * path, and checks the source file against that type. 校验shp must run first, because it opens the
 * file into Shp. Every failure clears Shp, so GetShp then returns null and GetZDNames returns an
 * empty list.
 */
using CoreSYS;
using System;
using System.Collections.Generic;

namespace LanriNex
{
    [Serializable ]
   public  class ShapeFileData
    {
        public string 中文名称;
        public string SHP文件名;
        public LanveRix.Shape.skyGeometryType SHP类型;
        public string 源文件路径;
        LanveRix.Shape.ShapeOP Shp;
        public LanveRix.Shape.ShapeOP GetShp()
        {
            return Shp;
        }
        public List<string> GetZDNames
        {
            get
            {
                List<string> r = new List<string>();
                if (Shp != null)
                foreach (var v in Shp.ZDName)
                    {
                        r.Add(v.name);
                    }
                return r;
            }
        }
        /// <summary>
        /// Returns an empty string on success and an error message otherwise; an error from opening
        /// the file is passed back unchanged.
        /// </summary>
        public string 校验shp()
        {
            Shp = new LanveRix.Shape.ShapeOP(源文件路径);
            string err = Shp.error;
            if (err != "")
            {
                Shp = null;
                return err;
            }
            // A file with no features skips the type check and is reported as a mismatch below.
            if ( Shp.Count >0 )
            {
                if (Shp.SHPType != SHP类型)
                {
                    LanveRix.Shape.skyGeometryType shpType = Shp.SHPType;
                    Shp = null;
                    return (中文名称 + "的数据与[" + OSEnvironment.GetDirName (源文件路径)+ "]文件的要素类型不匹配，文件要素与选用文件的类型需要一致！" + "选定文件类型为:" + shpType.ToString () + ")");
                }
                return err;
            }
            Shp = null;
            return (中文名称 + "的数据与[" + OSEnvironment.GetDirName(源文件路径) 
                + "]文件不匹配。");
         
        }
        public bool 源文件是否存在{ get { return System.IO.File.Exists(源文件路径); } }
    }
}
