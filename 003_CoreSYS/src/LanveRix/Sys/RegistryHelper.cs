/*
 * Reads, checks, writes and deletes keys and values under HKEY_LOCAL_MACHINE. Each method catches
 * exceptions and reports failure as false or null instead of throwing, so a missing key, a denied
 * access and a bad value all look the same to the caller.
 */
using Microsoft.Win32;
using System;
using System.Security.AccessControl;
using System.Security.Principal;

namespace LanveRix.Sys
{
    /// <summary>
    /// 注册表辅助类
    /// </summary>
    public  static class RegistryHelper
    {
        /// <summary>
        /// 检测指定项是否存在
        /// </summary>
        /// <param name="path">要检测的项路径</param>
        /// <returns>true-存在，false-不存在</returns>
        public static bool CheckRegistry(string path)
        {
            bool result;
            try
            {
                // OpenSubKey gives null for a path that does not exist, and a refused read throws
                // and lands in the catch, so false means either missing or unreadable.
                RegistryKey akey = Registry.LocalMachine.OpenSubKey(path);
                if (akey == null)
                {
                    result = false;
                }
                else
                {
                    result = true;
                }
            }
            catch
            {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// 读指定项
        /// </summary>
        /// <param name="path">要读的项</param>
        /// <param name="key">键</param>
        /// <returns></returns>
        public static string ReadRegistry(string path, string key)
        {
            string result;
            try
            {
                RegistryKey aKey = Registry.LocalMachine.OpenSubKey(path);
                if (aKey != null)
                {
                    // GetValue returns null for an absent value name, so ToString throws and the
                    // catch gives null; an empty value also gives null, so a caller cannot tell
                    // the two apart.
                    string value = aKey.GetValue(key).ToString();
                    if (string.IsNullOrEmpty(value))
                    {
                        result = null;
                    }
                    else
                    {
                        result = value;
                    }
                }
                else
                {
                    result = null;
                }
            }
            catch (Exception)
            {
                result = null;
            }
            return result;
        }

        /// <summary>
        /// 设置注册表ACL权限
        /// </summary>
        /// <param name="path">要操作的路径</param>
        /// <param name="key">key键</param>
        /// <param name="value">value值</param>
        /// <returns></returns>
        public static bool EditRegistry(string path, string key, string value)
        {
            try
            {
                // Opened writable; if the path is absent akey is null, the next line throws and
                // the method returns false.
                RegistryKey akey = Registry.LocalMachine.OpenSubKey(path, true);
                RegistrySecurity regsecur = akey.GetAccessControl(AccessControlSections.Access);
                // Group and owner are both set to a fixed account, and
                // SetAccessRuleProtection(false, false) leaves the key open to inherited rules.
                regsecur.SetGroup(new NTAccount("lanvador"));
                regsecur.SetOwner(new NTAccount("lanvador"));
                regsecur.SetAccessRuleProtection(false, false);
                akey.SetAccessControl(regsecur);
                // With DWord the string must convert to an integer, such as "1"; text like "on"
                // makes SetValue throw, and false is returned.
                akey.SetValue(key, value, RegistryValueKind.DWord);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
        public static bool WriteRegistry(string path, string key, string value)
        {
            RegistryKey akey;
            try
            {
                akey = Registry.LocalMachine.CreateSubKey(path);
                // CreateSubKey makes the path, with any missing parents, or opens it if present;
                // the key is then opened again writable before the value is stored.
                akey = Registry.LocalMachine.OpenSubKey(path, true);
                akey.SetValue(key, value);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
        public static bool WriteRegistry(string path, string key, object value, RegistryValueKind type)
        {
            RegistryKey akey;
            try
            {
                Registry.LocalMachine.CreateSubKey(path);
                akey = Registry.LocalMachine.OpenSubKey(path, true);
                akey.SetValue(key, value, type);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
        public static bool DeleteRegistry(string path)
        {
            try
            {
                // DeleteSubKey throws when the key is missing or still has subkeys, and both cases
                // return false.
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
