/*
 * Reads a registration authorization, first from a USB hardware key through the ET99 API and
 * otherwise from a key file on disk. GetRegAuthorize drives the key session: open by product ID,
 * verify the PIN, read the serial and the RSA-encrypted payload, then close. ReadKey decrypts the
 * payload with the embedded public key and deserializes it from XML. The static fields keyID, SN,
 * isGO and ISOK_ carry the session handle and the results between these calls. UsingLicense lets
 * the user install a .key file as the disk-side fallback.
 */
using CoreSYS;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;

namespace CalbeVio
{
    /// <summary>
    /// 用户注册
    /// </summary>
    public static class UserReg
    {

        private static string publickey = "PUBLIC_KEY_XML_PLACEHOLDER";
        private static string PID = "PRODUCT_ID_PLACEHOLDER";
        /// <summary>
        /// Token handle filled by et_OpenToken and used by every later ET99 call until ColoseKey.
        /// </summary>
        private static IntPtr keyID;
        private static string PIN = "PIN_PLACEHOLDER";
        /// <summary>
        /// 是否为检查注册
        /// </summary>
        public static bool isGO = false;
        /// <summary>
        /// Status byte copied from the key header by ReadKey; any nonzero value makes ISOK true.
        /// </summary>
        private static int ISOK_ = 0;
        public static string SN = "";
        /// <summary>
        /// 获取机器码字符串(唯一)
        /// </summary>
        /// <param name="ProductCode"></param>
        /// <returns></returns>
        public static string GetCode(string ProductCode)
        {
            return new PublicLib.Reg.MachineCode(ProductCode).GetCode();
        }

        /// <summary>
        /// 点击日期标签触发的使用注册码界面
        /// </summary>
        public static void UsingLicense(bool isExit = true)
        {
            OpenFileDialog Open = new OpenFileDialog();
            Open.Title = "请选择注册码文件...";
            Open.Filter = "注册文件(*.key)|*.key";
            Open.ValidateNames = true;
            Open.CheckPathExists = true;
            Open.CheckFileExists = true;
            DialogResult d = Open.ShowDialog();
            if (d == DialogResult.Cancel) return;
            // Overwrites any existing authorization file, then deletes the time file at licePath
            // before restarting the application.
            File.Copy(Open.FileName, PublicLib.Reg.Authorize.KyePath, true);
            File.Delete(PublicLib.Reg.UserTime.licePath);
            MessageBox.Show("已经证实是Key", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            if (isExit)
                Application.Restart();
        }

        /// <summary>
        /// 登录KEY
        /// </summary>
        /// <param name="Pin"></param>
        /// <returns></returns>
        private static bool LogeKey(string Pin)
        {
            byte[] bPin = Encoding.ASCII.GetBytes(Pin);
            // The ET99 calls here treat a return code of 0 as success, and every other code as
            // failure.
            uint ret = ET99Tools.ET99_API.et_Verify(keyID, 0, bPin);
            if (ret == 0)
                return true;
            else
                return false;
        }

        /// <summary>
        /// 加载Key
        /// </summary>
        /// <returns></returns>
        private static bool OpenKey(string pid)
        {
            byte[] initCode;
            uint ret;
            initCode = Encoding.ASCII.GetBytes(pid);
            ret = ET99Tools.ET99_API.et_OpenToken(ref keyID, initCode, 1);
            if (ret == 0)
                return true;
            else
                return false;
        }

        /// <summary>
        /// 释放KEY
        /// </summary>
        /// <returns></returns>
        private static bool ColoseKey()
        {
            uint ret = ET99Tools.ET99_API.et_CloseToken(keyID);
            if (ret == 0)
                return true;
            else
                return false;
        }

        /// <summary>
        /// 读取公约
        /// </summary>
        /// <returns></returns>
        private static PublicLib.Reg.Authorize ReadKey(out int isok)
        {
            // Reset first, so isok stays 0 if the header read fails.
            isok = 0;
            byte[] data7B = new byte[5];
            uint ret1 = ET99Tools.ET99_API.et_Read(keyID, 0, data7B.Length, data7B);
            if (ret1 != 0)
                return null;
            // Header layout: byte 0 is the status flag, and bytes 1 to 4 hold the payload length
            // as an Int32 in platform byte order.
            isok = data7B[0];
            byte[] data4B = new byte[4];
            for (int k = 0; k < data4B.Length; k++)
            {
                data4B[k] = data7B[k + 1];
            }
            int length = BitConverter.ToInt32(data4B, 0);
            List<byte> btbyte = new List<byte>();
            int id = 0;
            bool lost = false;
            while (true)
            {
                byte[] data5B = new byte[50];
                // Block id is read from offset 5 + id*50. Once id*50 exceeds length, the block
                // shrinks to 50 - (id*50 - length) bytes, and the loop ends after reading it. For
                // length 120, the blocks read are 50, 50, 50 and then 20 bytes.
                if (id * 50 > length)
                {
                    data5B = new byte[50 - (id * 50 - length)];
                    lost = true;
                }
                uint ret = ET99Tools.ET99_API.et_Read(keyID, (ushort)(5 + id * 50), data5B.Length, data5B);
                if (ret != 0)
                    return null;
                btbyte.AddRange(data5B);
                if (lost) break;
                id++;
            }
            RSAExtensions.SkyRSA rsa = new RSAExtensions.SkyRSA();
            rsa.FromXmlString(publickey);
            // The collected bytes are decrypted with the public key, and the resulting text is
            // parsed as Authorize XML.
            var s = rsa.DecryptByPublicKey(btbyte.ToArray());
            return XmlIO<PublicLib.Reg.Authorize>.XmlToObjText(s);
        }

        /// <summary>
        /// 获取sn序列号
        /// </summary>
        /// <returns></returns>
        private static string GetSN()
        {
            byte[] sn = new byte[8];
            uint ret = ET99Tools.ET99_API.et_GetSN(keyID, sn);
            if (ret == 0)
            {
                string str = "";
                for (int i = 0; i < 8; i++)
                {
                    // The 8 serial bytes become 16 uppercase hex characters. An empty string is
                    // returned if et_GetSN fails.
                    str += string.Format("{0:X2}", sn[i]);
                }
                return str;
            }
            return "";
        }

        /// <summary>
        /// 是否通过注册Key
        /// </summary>
        public static bool ISOK
        {
            get
            {
                if (ISOK_ == 0) return false;
                else
                    return true;
            }
        }

        /// <summary>
        /// 获得注册授权信息
        /// </summary>
        /// <returns></returns>
        public static PublicLib.Reg.Authorize GetRegAuthorize()
        {
            PublicLib.Reg.Authorize auth = null;
            if (OpenKey(PID))
            {
                // Set as soon as a token opens, even if the PIN check or the read later fails.
                isGO = true;
                auth = null;
                if (LogeKey(PIN))
                {
                    SN = GetSN();
                    // Also updates ISOK_ through the out parameter. If the PIN check fails, ISOK_
                    // keeps its earlier value.
                    auth = ReadKey(out ISOK_);
                }
                // Closes the session whether or not the login and read succeeded.
                ColoseKey();
                if (auth!=null)
                {
                    return auth;
                }
            }
            // Reached when no token opens or the token yields no authorization. The file at
            // KyePath is then read using the same public key.
            return (PublicLib.Reg.Authorize)PublicLib.Reg.Authorize.ForRSAOBJ(publickey, PublicLib.Reg.Authorize.KyePath);
        }

    }
}
