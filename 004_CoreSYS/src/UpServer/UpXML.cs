/*
 * Holds a named list of file entries for XML serialization, each entry pairing a path made
 * relative to a base directory with that file's MD5 hex digest.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.IO;

namespace UpServer
{
    [Serializable]
    public class UpStruct {
        public string FilePath;
        public string FileMd5;
        public UpStruct(string path,string dirPath) {
            // A missing file leaves both fields null.
            if (File.Exists(path)) {
                FilePath = path.Replace(dirPath, "");
                FileMd5 = BaseLib.Md5Utility.md5_hash(path);
            }
        }
        public override string ToString()
        {
            return string.Format(";{0},{1},1", FilePath, FileMd5);
        }
        public  UpStruct() {
        }
    }
    [Serializable]
    public class UpXML
    {
        public List<UpStruct> upList;
        public string name;
        public  UpXML() {
        }
    }
}
