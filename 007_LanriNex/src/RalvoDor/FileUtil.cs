using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.VisualBasic;
using System.IO;

namespace RalvoDor
{

    ///<summary>
    ///文件操作模块
    ///</summary>
    public static class FileUtil
    {

        ///<summary>
        ///将不管什么对象直接写入文件（json方式）
        ///</summary>
        ///<param name="欲保存的对象">将欲保存的对象传入</param>
        ///<param name="保存路径">将文件的保存路径或Key传入[1]</param>
        public static bool dxdwj对象到文件<T>(T 欲保存的对象, string 保存路径)
        {
            // Serialization goes through the JSON helper, so T must be something that helper can
            // write.
            return CoreNet.JsonOp.ObjToFile( 欲保存的对象, 保存路径);
        }

        ///<summary>
        ///读取文件直接写到一个对象里(json方式)
        ///</summary>
        ///<param name="文件路径">将文件的路径或Key传入[1]</param>
        public static T wjddx文件到对象<T>(string 文件路径)
        {
            // T must match the type written by dxdwj对象到文件, or the JSON cannot be mapped back.
            return CoreNet.JsonOp.FileToObj<T>(文件路径);
        }

        ///<summary>
        ///弹出Windows的文件选择对话框,返回所选文件路径
        ///</summary>
        ///<param name="提示信息">要显示在文件选择窗口上的提示</param>
        ///<param name="扩展名描述">要显示的扩展名描述</param>
        ///<param name="扩展名">扩展名列表 (jpg,png,bmp这种格式)</param>
        public static string dkwj打开文件对话框(string 提示信息, string 扩展名描述, string 扩展名)
        {
            // The description and extension list are first turned into a single filter string, so
            // the extension format rules of MakeFileDialogFilter apply here too.
            return CoreSYS.OSEnvironment.OpenFileDialogOne(提示信息, MakeFileDialogFilter(扩展名描述, 扩展名));
        }

        ///<summary>
        ///弹出多选文件选择窗口,选择并返回文件路径列表
        ///</summary>
        ///<param name="提示信息">要显示在文件选择窗口上的提示</param>
        ///<param name="扩展名描述">要显示的扩展名描述</param>
        ///<param name="扩展名">扩展名列表</param>
        public static List<string> dkwj打开多个文件对话框(string 提示信息, string 扩展名描述, string 扩展名)
        {
            // Multi-select is switched on here. The returned array is converted straight to a
            // list, so the caller always receives a List.
            string[] paths = CoreSYS.OSEnvironment.OpenFileDialog(提示信息, MakeFileDialogFilter(扩展名描述, 扩展名), true);
            return paths.ToList<string>();
        }

        ///<summary>
        ///保存文件对话框,选择文件保存位置及文件名,返回保存的文件路径.(暂时不支持多个文件路径)
        ///</summary>
        ///<param name="提示信息">要显示在文件选择窗口上的提示</param>
        ///<param name="扩展名描述">要显示的扩展名描述</param>
        ///<param name="扩展名">扩展名</param>
        ///<param name="默认文件名">打开窗口的默认文件名(这个一般没啥用)</param>
        ///<param name="默认目录">打开窗口的默认目录(尽量不要用)</param>
        public static string bcwj保存文件对话框(string 提示信息, string 扩展名描述,
         string 扩展名,  string 默认文件名 = "", string 默认目录 = "")
        {
            // Empty strings for the default name and directory are passed through unchanged,
            // leaving the dialog to choose its own start.
            return CoreSYS.OSEnvironment.SaveFileDialog(提示信息, MakeFileDialogFilter(扩展名描述, 扩展名), 默认文件名, 默认目录);
        }

        static string MakeFileDialogFilter(string 扩展名描述, string 扩展名)
        {
            // Extensions are split on commas only, so each one must come without spaces or dots. A
            // single extension with no comma gives one entry.
            string[] exts = 扩展名.Split(',');
            string filter = 扩展名描述 + "|";

            // Each extension is appended and separated by ';', with no separator after the last,
            // so the whole list forms the one pattern after the '|'.
            for (int i = 0; i < exts.Length; i++)
            {
                filter = filter + "*." + exts[i];
                if (i != exts.Length - 1)
                    filter = filter + ";";
            }

            return filter;
        }

        ///<summary>
        ///判断一个文件是否存在
        ///</summary>
        ///<param name="文件路径">请传入文件路径</param>
        public static bool wjsfcz文件是否存在(string 文件路径)
        {
            return File.Exists(文件路径);

        }

        ///<summary>
        ///判断一个目录是否存在
        ///</summary>
        ///<param name="目录路径">请传入目录路径</param>
        public static bool mlsfcz目录是否存在(string 目录路径)
        {
            return Directory.Exists(目录路径);

        }

        ///<summary>
        ///判断一个文件是否被占用
        ///</summary>
        ///<param name="文件路径">请传入文件路径</param>
        public static bool wjsfbzy文件是否被占用(string 文件路径)
        {
            return CoreSYS.OsHelper.IsFileInUse(文件路径);
        }

        ///<summary>
        ///打开资源管理器浏览指定路径
        ///</summary>
        ///<param name="文件或文件夹的路径">文件或文件夹的路径</param>
        public static void llwjj浏览文件夹(string 文件或文件夹的路径)
        {
            CoreSYS.OSEnvironment.OpenFileBrow(文件或文件夹的路径);
        }

        ///<summary>
        ///创建文件夹(如果文件夹已经被创建,则不创建)
        ///文件夹结构: c:/a/b/c/d/
        ///可一次性创建多个文件夹
        ///</summary>
        ///<param name="目录路径">目录路径</param>
        public static bool cjwjj创建文件夹(string 目录路径)
        {
            // Nested folders are created in one call; an existing folder does not count as a
            // failure.
            return CoreSYS.OSEnvironment.CreateDirectory(目录路径);
        }

        ///<summary>
        ///取文件名(不含扩展名)，格式：readme
        ///</summary>
        ///<param name="文件路径">文件路径</param>
        public static string qwjm取文件名(string 文件路径)
        {
            // Returns the last path segment without its extension, the same name ShapeFile uses
            // for its layer.
            return CoreSYS.OSEnvironment.GetDirNameNoKZM(文件路径);
        }

        ///<summary>
        ///取文件的扩展名,比如文件名是: readme.txt. 返回: txt
        ///</summary>
        ///<param name="文件路径">文件路径</param>
        public static string qwjkzm取文件扩展名(string 文件路径)
        {
            return CoreSYS.OSEnvironment.GetKZM(文件路径);
        }

        ///<summary>
        ///取文件名全名(含扩展名)，格式：readme.txt
        ///</summary>
        ///<param name="文件路径">文件路径</param>
        public static string qwjqm取文件全名(string 文件路径)
        {
            // This is the same helper used for the directory name, applied to the full path, so
            // the last segment including its extension is returned.
            return CoreSYS.OSEnvironment.GetDirName(文件路径);
        }

        ///<summary>
        ///取路径的目录部分
        ///</summary>
        ///<param name="路径">文件路径</param>
        public static string qml取目录(string 路径)
        {
            return CoreSYS.OSEnvironment.GetDir(路径);
        }

        ///<summary>
        ///取路径的目录名称，比如路径是：c:\data\current.txt. 那么方法返回对象是：data
        ///</summary>
        ///<param name="路径">文件路径</param>
        public static string qmlmc取目录名称(string 路径)
        {
            // The directory part is taken first and then its last segment, so for
            // c:\data\current.txt the result is data.
            return CoreSYS.OSEnvironment.GetDirName(CoreSYS.OSEnvironment.GetDir(路径));
        }

    }
}
