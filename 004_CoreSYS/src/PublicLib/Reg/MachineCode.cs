/*
 * Builds machine-identifying strings from WMI queries and scrambles text into restricted character
 * sets. GetSerial, GetHDid and GetMachineId each open a ManagementClass whose class and property
 * names come from Resources2.StringTable, enumerate its instances and read property values.
 * EncryptCode and CombineCodes join a text with a key character by character, and EncryptCode
 * relies on NormalizeChar to fold every sum into digits or ASCII letters. The methods share no
 * state, and each call queries WMI afresh.
 */
using System.Management;

namespace PublicLib.Reg
{
    /// <summary>
    /// 机器码操作,硬盘ID -> 序列号
    /// </summary>
    public class MachineCode
    {
        public MachineCode()
        {
        }

        public MachineCode(string code)
        {
        }

        /// <summary>
        /// 加密
        /// </summary>
        private string EncryptCode(string text, string key)
        {
            // Adds each text character code to the key character at the same position, restarting
            // the key when it runs out, so "AB" with key "1" uses '1' twice; 'A'(65)+'1'(49)=114
            // is already valid and comes back from NormalizeChar as 'r'.
            string result = "";
            int keyIndex = 0;
            for (int i = 0; i < text.Length; i++)
            {
                // An empty key also resets to 0 here, and key[0] then throws
                // IndexOutOfRangeException.
                if (keyIndex >= key.Length)
                {
                    keyIndex = 0;
                }
                int code = text[i] + key[keyIndex];
                result += NormalizeChar(code).ToString();
                keyIndex++;
            }
            return result;
        }

        /// <summary>
        /// Folds a code into 48–57, 65–90 or 97–122 by reflecting it about the boundary it crossed
        /// and retrying until no rule fires; for example 60 becomes 70 'F', 93 becomes 101 'e' and
        /// 130 becomes 114 'r'.
        /// </summary>
        private char NormalizeChar(int code)
        {
            bool valid = true;
            // The checks run in sequence on the updated value, so 0 reflects to 96 here and then
            // to 98 'b' in the lowercase gap below.
            if (code < 48)
            {
                code = 48 + (48 - code);
                valid = false;
            }
            if (code > 57)
            {
                if (code < 65)
                {
                    code = 65 + (65 - code);
                    valid = false;
                }
                if (code > 90 && code < 97)
                {
                    code = 97 + (97 - code);
                    valid = false;
                }
            }
            if (code > 122)
            {
                code = 122 - (code - 122);
                valid = false;
            }
            if (valid)
            {
                return (char)code;
            }
            // A reflected value can land in another gap, so it is checked again rather than
            // returned directly.
            return NormalizeChar(code);
        }

        private string CombineCodes(string text, string key)
        {
            string result = "";
            // The output length is the shorter of text and key, because positions past the end of
            // the key are skipped.
            for (int i = 0; i < text.Length; i++)
            {
                if (i >= key.Length)
                {
                    continue;
                }
                int code = text[i] + key[i];
                // Sums up to 26 are kept and larger ones are reduced mod 26 before 64 is added:
                // '1'+'2'=99 gives 21 and 'U', while a sum of 104 gives 0 and '@', so the output
                // can include '@' as well as letters.
                if (code > 26)
                {
                    code %= 26;
                }
                code += 64;
                result += ((char)code).ToString();
            }
            return result;
        }

        /// <summary>
        /// 编号
        /// </summary>
        private string GetSerial()
        {
            // Prefix from the string table; if the query yields no instance, only this prefix is
            // returned.
            string uduid = Resources2.StringTable.GetString(4376);
            ManagementClass managementClass = new ManagementClass(Resources2.StringTable.GetString(4416));
            try
            {
                using (ManagementObjectCollection.ManagementObjectEnumerator managementObjectEnumerator = managementClass.GetInstances().GetEnumerator())
                {
                    // Only the first instance is read.
                    if (managementObjectEnumerator.MoveNext())
                    {
                        ManagementObject management = (ManagementObject)managementObjectEnumerator.Current;
                        uduid += management.Properties[Resources2.StringTable.GetString(4450)].Value.ToString();
                        management.Dispose();
                        return uduid;
                    }
                }
            }
            finally
            {
                if (managementClass != null)
                {
                    managementClass.Dispose();
                }
            }
            return uduid;
        }

        /// <summary>
        /// 获取硬盘ID
        /// </summary>
        public static string GetHDid()
        {
            ManagementClass managementClass = new ManagementClass(Resources2.StringTable.GetString(4476));
            ManagementObjectCollection instances = managementClass.GetInstances();
            string result = null;
            using (ManagementObjectCollection.ManagementObjectEnumerator enumerator = instances.GetEnumerator())
            {
                // Returns the first non-empty value; with no instances the result is null, and if
                // every value is empty the last empty string is returned.
                while (enumerator.MoveNext())
                {
                    result = ((ManagementObject)enumerator.Current).Properties[Resources2.StringTable.GetString(4518)].Value.ToString();
                    if (!string.IsNullOrEmpty(result))
                    {
                        break;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// 获取机器码
        /// </summary>
        private string GetMachineId()
        {
            string result = Resources2.StringTable.GetString(4376);
            ManagementClass managementClass = new ManagementClass(Resources2.StringTable.GetString(4546));
            try
            {
                using (ManagementObjectCollection.ManagementObjectEnumerator enumerator = managementClass.GetInstances().GetEnumerator())
                {
                    // Unlike GetSerial, every instance is visited, and the values of those whose
                    // boolean property is true are concatenated after the prefix in enumeration
                    // order.
                    while (enumerator.MoveNext())
                    {
                        ManagementObject managementObject = (ManagementObject)enumerator.Current;
                        if ((bool)managementObject[Resources2.StringTable.GetString(4616)])
                        {
                            result += managementObject[Resources2.StringTable.GetString(4638)].ToString();
                        }
                        managementObject.Dispose();
                    }
                }
            }
            finally
            {
                if (managementClass != null)
                {
                    managementClass.Dispose();
                }
            }
            return result;
        }
    }
}
