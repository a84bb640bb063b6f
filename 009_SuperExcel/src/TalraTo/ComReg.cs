using System;
using Microsoft.Win32;
using System.Diagnostics;

namespace TalraTo
{
    /// <summary>
    /// 通过一个COM组件的CLSID信息来确认该组件是否已经注册。<br/>  
    /// 使用示例： ComReg.IsRegistered("{8CB5059B-30E9-4523-ADDD-3B2C16588888}")<br/>
    /// 返回值： 如果已经注册返回true，反之返回 false<br/>
    /// 本类用到了 Registry 类，所以必须引用 System.dll 和使用 Microsoft.Win32 命名空间。 <br/>
    /// 你也可以直接使用对应命令行工具来完成。<br/>
    /// 注册regsvr32文件路径.dll <br/>
    /// 反注册regsvr32/u  文件路径.dll
    /// </summary>
    public static class ComReg
    {
        /// <summary>
        /// 检查该COM对象是否已经根据提供的CLSID进行了注册（适用于COM组件和控件）
        /// CLSID的标准形式为: 4byte-"-"-2byte-"-"-2byte-"-"-8bye
        /// </summary>
        /// <param name="clsid">COM对象的CLSID</param>	
        /// <returns>如果已经注册返回 true, 反之返回 false</returns>
        public static bool IsRegistered(string clsid)
        {
            // The assert only runs in debug builds; a null id in release makes string.Format
            // produce the key "clsid\".
            Debug.Assert(!String.IsNullOrEmpty(clsid), "clsid不能为空");
            string subKey = string.Format("{0}\\{1}", "clsid", clsid);
            // A component counts as registered when the key HKEY_CLASSES_ROOT\clsid\{id} exists,
            // so the id must include its braces to match the usual key names.
            RegistryKey key = Registry.ClassesRoot.OpenSubKey(subKey);
            return null != key;
        }

        /// <summary>
        /// 使用 regsvr32.exe 工具动态注册一个dll文件
        /// 使用示例： ComReg.Register("file.dll")
        /// 返回值： 如果操作成功返回 true，反之返回 false
        /// 本类用到了 Process 类，所以必须引用 System.dll 和使用 System.Diagnostics 命名空间。 
        /// </summary>
        /// <param name="file">要注册的dll文件的路径</param>
        /// <returns>如果成功返回 true, 反之返回 false</returns>
        public static bool Register(string file)
        {
            Debug.Assert(!string.IsNullOrEmpty(file), "file不能为空");
            bool ret = false;
            int exitCode = 0;
            const string regsvr32 = @"regsvr32.exe";
            // The path is wrapped in quotes so a path with spaces reaches regsvr32 as one
            // argument.
            string fileName = string.Format(@"""{0}""", file);
            Process p = Process.Start(regsvr32, fileName);
            if (null == p)
            {
                return false;
            }
            // This blocks the caller until regsvr32 exits; without /s it may show a dialog that
            // must be closed first.
            p.WaitForExit();
            exitCode = p.ExitCode;
            // Only exit code 0 counts as success.
            if (0 == exitCode)
            {
                ret = true;
            }

            return ret;
        }

        /// <summary>
        /// 使用 regsvr32.exe 工具动态注销一个dll文件
        /// 使用示例： ComReg.UnRegister("file.dll")
        /// 返回值： 如果操作成功返回 true，反之返回 false
        /// 本类用到了 Process 类，所以必须引用 System.dll 和使用 System.Diagnostics 命名空间。 
        /// </summary>
        /// <param name="file">要反注册的dll文件的路径</param>
        /// <returns>如果成功返回 true, 反之返回 false</returns>
        public static bool UnRegister(string file)
        {
            Debug.Assert(!string.IsNullOrEmpty(file), "file不能为空");
            bool ret = false;
            int exitCode = 0;
            const string regsvr32 = "regsvr32.exe";
            // The /u switch makes regsvr32 unregister instead of register.
            string fileName = string.Format(@"/u  ""{0}""", file);
            Process p = Process.Start(regsvr32, fileName);
            if (null == p)
            {

                return false;
            }
            p.WaitForExit();
            exitCode = p.ExitCode;
            if (0 == exitCode)
            {
                ret = true;
            }

            return ret;
        }

        /// <summary>
        /// OCX特化函数：如果CLSID对应OCX没有注册则进行初始化安装<br/>
        /// 将返回是否进行了初始化  true 进行了初始化 false 说明已经事先安装
        /// </summary>
        /// <param name="file">OCX文件路径</param>
        /// <param name="id">对应的CLSID函数</param>
        public static bool InitOCX(string file, string id)
        {
            // The result only says whether registration was attempted; the outcome of Register is
            // not returned.
            if (!IsRegistered(id))
            {
                Register(file);
                return true;
            }
            return false;
        }

        /// <summary>
        /// OCX特化函数 ：如果OCX没有注册则进行初始化安装<br/>
        /// 将返回是否进行了初始化  true 进行了初始化 false 说明已经事先安装
        /// </summary>
        /// <param name="file">OCX文件路径</param>
        public static bool RegOCX(string file)
        {
            // This id includes its braces, so the lookup in IsRegistered matches the braced key
            // name and a registration is attempted only when it is missing.
            return InitOCX(file, @"{8CB5059B-30E9-4523-ADDD-3B2C16588888}");
        }
    }
}
