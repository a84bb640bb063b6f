/*
 * Holds one file's name, folder and full path, plus a free `tag` object for other data. SetFile
 * fills all three from a single path using the OSEnvironment helpers. The base name and suffix are
 * not stored: they are worked out from `name` each time they are asked for, so `name` must be set
 * before calling them.
 */
using System;
using System.Linq;

namespace CoreSYS
{
    /// <summary>
    /// 文件信息数据类
    /// </summary>
    public class FileDat
    {
        /// <summary>
        /// 文件全名
        /// </summary>
        public string name;

        /// <summary>
        /// 文件全名无后缀名
        /// </summary>
        public string getNameOnKZM()
        {
            // Collects characters up to the first '.', so "a.b.txt" gives "a", a name without a
            // dot comes back whole, and ".cfg" gives "".
            string s = "";
            for (int i = 0; i < name.Length; i++)
            {
                if (name[i] == '.')
                    return s;
                else
                    s += name[i];
            }
            return s;
        }

        /// <summary>
        /// 文件后缀名(没有句号)
        /// </summary>
        /// <returns></returns>
        public string GetKZM()
        {
            string s = "";
            int j;
            // Walks backward from the end, putting each character in front of s, until it reaches
            // the last '.'; "a.b.txt" gives "txt".
            for (j = name.Length - 1; j >= 0; j--)
            {
                if (name[j] == '.')
                    break;
                s = name[j] + s;
            }

            // The loop ran past the start, so no dot was found and there is no suffix.
            if (j < 0)
                return "";

            // A backslash after the last dot means the dot was in a folder name, as in
            // "x.d\\file", so there is no suffix.
            if (s.Contains("\\"))
                return (s = "");
            else
                return s;
        }

        /// <summary>
        /// 文件后缀名(没有句号)
        /// </summary>
        public string KZM { get { return GetKZM(); } }

        /// <summary>
        /// 文件所在文件夹[没有\]
        /// </summary>
        public string path;

        /// <summary>
        /// 文件完整路径
        /// </summary>
        public string PathName;

        /// <summary>
        /// 文档内其它信息
        /// </summary>
        public object  tag;


        /// <summary>
        /// 根据路径 设置自己的文件信息
        /// </summary>
        /// <param name="filePath"></param>
        public void SetFile(string filePath)
        {
            this.PathName = filePath;
            // PathName is set first because the folder is derived from it.
            this.path = OSEnvironment.GetDir(PathName);
            name = (string)OSEnvironment.GetDirName(filePath);
           
        }
        /// <summary>
        /// 构造文件信息类
        /// </summary>
        public FileDat()
        {

        }

       


        public FileDat(string name, string path, string PathName)
        {
            this.name = name;
            this.path = path;
            this.PathName = PathName;

        }
    }
}
