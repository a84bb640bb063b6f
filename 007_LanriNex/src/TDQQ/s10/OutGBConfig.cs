/*
 * Holds a list of BaseList rows and loads it from files beside the running program through the
 * inherited Read. Each loader passes Read a path, the XmlIO type for this class and a delegate
 * that returns a config built in code. CreateExcel builds three fixed rows, and CreateDef wraps a
 * Read of TDQQOUTGB.cfg whose delegate is CreateExcel. The ReadDef variants delete their file
 * before reading, while Read, Read2 and ReadExcel leave it in place.
 */
using System;
using System.Collections.Generic;
using CoreSYS;

namespace TDQQ.s10
{
    [Serializable]
    public class OutGBConfig:XmlBase
    {
        /// <summary>
        /// Must be non-null before GetObj runs, because its loop reads the list directly.
        /// </summary>
        public List<BaseList> list;

        /// <summary>
        /// Returns the first row whose name equals the argument by ordinal comparison, so a later
        /// row with a duplicate name is never returned; null when nothing matches.
        /// </summary>
        public BaseList GetObj(string name)
        {
            foreach (BaseList fn in this.list)
            {
                if (fn.name == name)
                    return fn;
            }
            return null;
        }
        /// <summary>
        /// Leaves list null; of the code shown, only CreateExcel assigns it.
        /// </summary>
        public OutGBConfig()
        { 
        
        }
       

        public static OutGBConfig CreateExcel()
        {
            BaseList row1 = new BaseList("名称", "字段", "pszEntType");
            BaseList row2 = new BaseList("地籍元数据", "DJCode", "pszEntType");
            BaseList row3 = new BaseList("地籍图形", "DJCode", "pszEntType");
            List<BaseList> table = new List<BaseList>();
            table.Add(row1);
            table.Add(row2);
            table.Add(row3);
            OutGBConfig outcfg = new OutGBConfig();
            outcfg.list = table;
            return outcfg;
        }

        public static OutGBConfig CreateDef()
        {
            // The path is built by plain concatenation, so RunPath_Dir must already end with a
            // separator.
            object objPath = OSEnvironment.RunPath_Dir() + "TDQQOUTGB.cfg";
            return OutGBConfig.Read(
                (string)objPath,
                XmlIO<OutGBConfig>.GetType(),
                delegate() { return OutGBConfig.CreateExcel(); }) as OutGBConfig;
        }

        public static OutGBConfig ReadDef()
        {
            object file = OSEnvironment.RunPath_Dir() + "TDQQOUTGB.cfg";
            // File.Delete does nothing when the file is absent, so Read always starts with no file
            // at this path.
            System.IO.File.Delete((string)file);
            

            return OutGBConfig.Read(
                (string)file,
                XmlIO<OutGBConfig>.GetType(),
                delegate() { return OutGBConfig.CreateDef(); }) as OutGBConfig;
        }

        public static OutGBConfig ReadDef2()
        {
            
            // This path differs from the TDQQOUTGB.cfg that CreateDef reads, so the delegate's
            // config comes from that other file.
            object file = OSEnvironment.RunPath_Dir() + "_OUTGB.cfg";

                System.IO.File.Delete((string)file);
            

            return OutGBConfig.Read(
                (string)file,
                XmlIO<OutGBConfig>.GetType(),
                delegate() { return OutGBConfig.CreateDef(); }) as OutGBConfig;
        }

        public static OutGBConfig ReadDefExcel()
        {
            object file = OSEnvironment.RunPath_Dir() + "TDQQOUTGB.xml";
            System.IO.File.Delete((string) file);


            return OutGBConfig.Read(
                (string)file,
                XmlIO<OutGBConfig>.GetType(),
                delegate() { return OutGBConfig.CreateExcel(); }) as OutGBConfig;
        }

        public static OutGBConfig Read()
        {
            object factPath = OSEnvironment.RunPath_Dir() + "TDQQOUTGB.cfg";
            return OutGBConfig.Read(
                (string)factPath,
                XmlIO<OutGBConfig>.GetType(),
                delegate() { return OutGBConfig.CreateDef(); }) as OutGBConfig;
        }

        public static OutGBConfig Read2()
        {
            // Counterpart of ReadDef2 that keeps any existing file.
            string file = OSEnvironment.RunPath_Dir() + "_OUTGB.cfg";
            return OutGBConfig.Read(
                     file,
                XmlIO<OutGBConfig>.GetType(),
                delegate() { return OutGBConfig.CreateDef(); }) as OutGBConfig;
        }

        public static OutGBConfig ReadExcel()
        {
            string factPath = OSEnvironment.RunPath_Dir() + "TDQQOUTGB.xml";
            return OutGBConfig.Read(
                factPath,
                XmlIO<OutGBConfig>.GetType(),
                delegate() { return OutGBConfig.CreateExcel(); }) as OutGBConfig;
        }
    }
    


}
