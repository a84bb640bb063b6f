/*
 * Static wrappers around the HKEY_LOCAL_MACHINE hive: each method takes a subkey path relative to
 * that root, opens or creates it per call and keeps no state. Failures become return values
 * instead of exceptions: false for the bool methods and the text "strException" for ReadRegistry.
 * WriteRegistry creates the path first, while ReadRegistry and EditRegistry need the key to exist
 * already.
 */
using System;
using System.Security.AccessControl;
using Microsoft.Win32;

namespace LanveRix.Sys
{
    /// <summary>
    /// 注册表操作
    /// </summary>
    public static class RegistryHelper
    {
        /// <summary>
        /// 检查注册表项是否存在
        /// </summary>
        public static bool CheckRegistry(string path)
        {
            bool ret = false;
            try
            {
                // False comes both for a missing key and for any exception, such as denied access,
                // so the result does not tell the two apart.
                if (Registry.LocalMachine.OpenSubKey(path) == null)
                {
                    return false;
                }
                ret = true;
            }
            catch (Exception)
            {
                return false;
            }
            return ret;
        }

        /// <summary>
        /// 读取注册表的某一项的值，若读取的结果为Null或NULL，则返回Null。否则返回值
        /// </summary>
        public static string ReadRegistry(string path, string key)
        {
            string ret = null;
            try
            {
                // A missing key makes OpenSubKey return null and a missing value makes GetValue
                // return null; either way the chained call throws and the catch yields
                // "strException".
                string str = Registry.LocalMachine.OpenSubKey(path).GetValue(key).ToString();
                if (string.IsNullOrEmpty(str))
                    return null;

                ret = str;
            }
            catch (Exception)
            {
                ret = "strException";
            }
            return ret;
        }

        /// <summary>
        /// 修改注册表
        /// </summary>
        public static bool EditRegistry(string path, string key, string value)
        {
            try
            {
                RegistryKey regKey = Registry.LocalMachine.OpenSubKey(path, true);
                // Only the access rules are read; the owner and group become the Administrators
                // account, and passing false first lets the key inherit rules from its parent,
                // with the second argument ignored.
                RegistrySecurity rs = regKey.GetAccessControl(AccessControlSections.Access);
                rs.SetGroup(new System.Security.Principal.NTAccount("Administrators"));
                rs.SetOwner(new System.Security.Principal.NTAccount("Administrators"));
                rs.SetAccessRuleProtection(false, false);
                regKey.SetAccessControl(rs);
                // The string is stored as a DWord, so text that cannot be converted to a 32-bit
                // integer makes SetValue throw and the method return false.
                regKey.SetValue(key, value, RegistryValueKind.DWord);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 写入注册表
        /// </summary>
        public static bool WriteRegistry(string path, string key, string value)
        {
            try
            {
                // CreateSubKey makes any missing levels of the path or just opens the key if
                // present, so the writable reopen below does not fail for lack of a key.
                Registry.LocalMachine.CreateSubKey(path);
                Registry.LocalMachine.OpenSubKey(path, true).SetValue(key, value);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 写入注册表
        /// </summary>
        public static bool WriteRegistry(string path, string key, object value, RegistryValueKind type)
        {
            try
            {
                Registry.LocalMachine.CreateSubKey(path);
                Registry.LocalMachine.OpenSubKey(path, true).SetValue(key, value, type);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 删除注册表项
        /// </summary>
        public static bool DeleteRegistry(string path)
        {
            try
            {
                // DeleteSubKey throws, giving false, when the key is missing or still has subkeys.
                Registry.LocalMachine.DeleteSubKey(path);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
