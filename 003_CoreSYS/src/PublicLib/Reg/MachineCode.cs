/*
 * Builds a machine code string from a disk value, with WMI helpers that read processor, disk and
 * network adapter identifiers. GetCode takes the text of Steep.GetDiskCode, maps it through fg32
 * into digit and letter characters, then interleaves the mapped and source characters. GetChar
 * folds any integer into the digit or letter ranges and is what fg32 uses. The remaining helpers
 * each query one WMI class and return a string.
 */
using System;
using System.Windows.Forms;
using System.Management;
using CoreSYS;

namespace PublicLib.Reg
{
    /// <summary>
    /// 机器码操作类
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
        /// 获取机器码
        /// </summary>
        /// <returns>机器码字符串</returns>
        public string GetCode()
        {
            // The disk value is used as text, so its length sets the length of the result.
            string s = Steep.GetDiskCode().ToString();
            // fg32 returns exactly one character per input character, so a has the same length as
            // s.
            string a = fg32(s, "a28b#$2fa64");
            string b = "";
            // This interleaves the mapped and source characters: with a = "XY" and s = "12", b
            // becomes "X1Y2", which is twice the length of s.
            for (int i = 0; i < a.Length; i++)
            {
                b += a[i];
                if (i < s.Length)
                {
                    b = b + s[i];
                }
            }
            return b;
        }

        /// <summary>
        /// 根据密码对字符串进行加密
        /// </summary>
        /// <param name="str">需要加密的字符串</param>
        /// <returns>加密后字符串</returns>
        private string fg32(string str, string pass)
        {
            string s = "";
            int o = 0;
            for (int i = 0; i < str.Length; i++)
            {
                if (o >= pass.Length)
                    o = 0;
                // The sum of two character codes always needs GetChar to bring it back into the
                // digit or letter ranges.
                int num = str[i] + pass[o];
                s += GetChar(num);
            }
            return s;
        }

        /// <summary>
        /// 将数值折算到数字或字母的字符范围内
        /// </summary>
        /// <param name="num">字符</param>
        /// <returns>字符</returns>
        private char GetChar(int num)
        {
            // f stays true only when num already lies in 48–57, 65–90 or 97–122 ('0'–'9', 'A'–'Z',
            // 'a'–'z').
            bool f = true;
            if (num < 48)
            {
                // Each branch reflects an out-of-range value across the nearest boundary and then
                // recurses. For example, 200 becomes 44 and then 52, which is '4'. The value 60
                // becomes 70 ('F').
                num = 48 + (48 - num);
                f = false;
            }
            if (num > 57 && num < 65)
            {
                num = 65 + (65 - num);
                f = false;
            }
            if (num > 90 && num < 97)
            {
                num = 97 + (97 - num);
                f = false;
            }
            if (num > 122)
            {
                num = 122 - (num - 122);
                f = false;
            }
            if (!f)
                return GetChar(num);
            return (char)num;
        }

        /// <summary>
        /// 获取加密后的字符串
        /// </summary>
        /// <param name="str">需要加密的字符串</param>
        /// <param name="pass">密码</param>
        /// <returns>加密后字符串</returns>
        private string GetStringCountNum(string str, string pass)
        {
            string s = "";
            for(int i=0; i<str.Length; i++)
            {
                // Characters beyond the length of pass are skipped, so the output is never longer
                // than pass.
                if (i >= pass.Length)
                    continue;
                int num = str[i] + pass[i];
                // A sum above 26 is reduced modulo 26 and then offset by 64. For example, 'A'+'B'
                // = 131 gives 1 and then 65 ('A'). Multiples of 26 give '@'.
                if (num > 26)
                {
                    num %= 26;
                }
                num += 64;
                s += (char)num;
            }
            return s;
        }

        /// <summary>
        /// 获取CPU信息
        /// </summary>
        /// <returns>CPU序列号</returns>
        private string GetCpuInfo()
        {
            String strCpu = null;
            using (ManagementClass myCpu = new ManagementClass("win32_Processor"))
            {
                ManagementObjectCollection myCpuConnection = myCpu.GetInstances();
                // Only the first processor instance is read, because the loop returns on its first
                // pass.
                foreach (ManagementObject myObject in myCpuConnection)
                {
                    strCpu = strCpu + myObject.Properties["Processorid"].Value.ToString();
                    myObject.Dispose();
                    return strCpu;
                }
            }
            return strCpu.ToString();
        }

        /// <summary>
        /// 获取硬盘ID
        /// </summary>
        public static String GetHDid()
        {
            ManagementClass cimobject1 = new ManagementClass("Win32_DiskDrive");
            ManagementObjectCollection moc1 = cimobject1.GetInstances();
            string strHardDiskID = null;
            // Returns the model of the first drive whose model is non-empty. It returns null when
            // no drive is enumerated.
            foreach (ManagementObject mo in moc1)
            {
                strHardDiskID = mo.Properties["Model"].Value.ToString();
                if (strHardDiskID != null && strHardDiskID.Length != 0) break;
            }
            return strHardDiskID;
        }

        /// <summary>
        /// 获取网卡硬件地址
        /// </summary>
        /// <returns>网卡硬件地址</returns>
        private string GetMoAddress()
        {
            string str = null;
            using (ManagementClass mc = new ManagementClass("Win32_NetworkAdapterConfiguration"))
            {
                ManagementObjectCollection moc2 = mc.GetInstances();
                foreach (ManagementObject mo in moc2)
                {
                    // The MAC addresses of all IP-enabled adapters are concatenated in enumeration
                    // order, with no separator.
                    if ((bool)mo["IPEnabled"] == true)
                    {
                        str = str + mo["MacAddress"].ToString();
                        mo.Dispose();
                    }
                    mo.Dispose();
                }
            }
            return str.ToString();
        }

    }
}
