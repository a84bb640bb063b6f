/*
 * Keeps a license record that is RSA-encrypted with a private key into a file and read back with
 * the public key, then checked against a product ID and the current machine code. IsReg returns -1
 * when the product ID is not among the '@'-separated entries in bsm or the machine code differs, 0
 * for a trial, 2 once ut reports OutTime, and 1 otherwise. initKey starts a background thread
 * running KeyYZ, which repeats the product and machine check every 3.5 seconds and shows KeyForm
 * on the given form after every third failing round. CPcode links the two: KeyYZ checks the
 * product ID last passed to IsReg.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Threading;
using CoreSYS;

namespace PublicLib.Reg
{
    [Serializable]
    public partial class Authorize
    {
        /// <summary>
        /// The file name is appended directly to the RunPath_Dir() result, with no separator added
        /// between them.
        /// </summary>
        public static string KyePath = OSEnvironment.RunPath_Dir()+ "machine.lic";

        public string AuthorizedUsers;
        public DateTime regTime;
        public DateTime endTime;
        public bool isTry;

        public string machineCode;
        public string bsm;
        public string ProductName;
        public string Remark;
        UserTime ut;
        Thread keyTh;
        Form form;
        string CPcode;
        /// <summary>
        /// Counts failing rounds in KeyYZ; it is not reset by a passing round, so any three
        /// failures trigger the dialog.
        /// </summary>
        int p = 0;
        public string GetBanBenType()
        {
            if (isTry) return "试用版";
            return "正式版";
        }
        public bool IsReg___(string djh)
        {
            bool r=false;

            // True when the first six characters of djh appear anywhere in Remark; a djh shorter
            // than six characters makes Substring throw, even for the Remark match below.
            if (Remark.Contains(djh.Substring(0, 6)))
                r = true;

            if(Remark == "fgjcsz")
                r = true;

            return r;
        }

        public void KeyYZ()
        {
            
            while (true)
            {
                System.Threading.Thread.Sleep(3500);

                bool isNo = false;
                // bsm comes from the record GetRegAuthorize returns on each round, while the
                // machine code is compared with this instance's machineCode.
                Authorize au = (Authorize)CalbeVio.UserReg.GetRegAuthorize();
                String[] kk = au.bsm.Split('@');
                if (kk.Where(t => t == CPcode).Count () == 0)
                {
                    isNo = false;
                }
                else
                {
                    isNo = true;
                }

                MachineCode mmcod = new MachineCode();
                string key = mmcod.GetCode();
                // In isGO mode a non-empty SN replaces the computed machine code, the same rule
                // IsReg uses.
                if (CalbeVio.UserReg.isGO)
                {
                    if (CalbeVio.UserReg.SN != "")
                        key = CalbeVio.UserReg.SN;
                }

                if (key != this.machineCode)
                {
                    isNo = false;
                }
                if (!isNo)
                {
                    p++;
                    if (p >= 3)
                    {
                        // Invoke runs ShowKey on the form's UI thread and blocks this loop until
                        // the modal dialog closes, so no round runs while it is open.
                        this.form.Invoke(new MethodInvoker(ShowKey));
                        p = 0;
                    }
                }
            }


        }
        private void ShowKey()
        {
            // The static kf stops a second dialog opening while one is showing.
            if (kf == null || kf.IsDisposed)
            {
                kf = new KeyForm();
                kf.ShowDialog(form);
                kf.Dispose();
            }
        }
        public void initKey(Form form)
        {
            this.form = form;
            keyTh = new Thread(KeyYZ);
            keyTh.IsBackground = true;
            // A background thread does not keep the process alive after the forms close.
            keyTh.Priority = ThreadPriority.Lowest;
            keyTh.Start();
        }
        public Authorize()
        {
            AuthorizedUsers = "";
            isTry = true;
            bsm= "";
            Remark = "";
            regTime = DateTime.Now;
            endTime = DateTime.Now;
            ut = (UserTime)UserTime.read();
            machineCode = "";
            ProductName = "";
            CPcode = "";
        }
        public static KeyForm kf;

        public int IsReg(string productID,ref string messsage)
        {
            string[] ids = bsm.Split('@');

            CPcode = productID;
            if (ids.Where(t => t == productID).Count () == 0)
            {
                messsage = "此产品未授权";
                return -1;
            }

            MachineCode macCode = new MachineCode();
            string code = macCode.GetCode();
            if (CalbeVio.UserReg.isGO)
            {
                if(CalbeVio.UserReg.SN != "")
                    code = CalbeVio.UserReg.SN;
            }

            if (code != machineCode)
            {
                messsage = "此产品未授权";
                return -1;
            }

            // Trials return 0 before any expiry check; AuthorizedUsers supplies the trial end
            // text.
            if (isTry)
            {
                messsage = "软件仅供试用,为试用期至：" + AuthorizedUsers;
                return 0;
            }

            messsage = "已注册,客户姓名:" + AuthorizedUsers;

            // When isOutTime reports a problem but OutTime is still false, a suffix is added and,
            // outside isGO mode, the license file is deleted; the result stays 1.
            if (ut.isOutTime(endTime, regTime) && !ut.OutTime)
            {
                messsage += "校验异常";
                if (!CalbeVio.UserReg.isGO)
                {
                    System.IO.File.Delete(KyePath);
                }
            }
           
            if (ut.OutTime)
            {
                messsage = "使用期限已过";
                return 2;
            }

            return 1;
        }
        /// <summary>
        /// 获的注册错误错误提示
        /// </summary>
        /// <returns></returns>
        public string GetRegMessage(string ProductCode)
        {
            string messages="";
            IsReg(ProductCode, ref messages);
            return messages;
        }
        public override string ToString()
        {
            // GetStrList splits this text on commas, so a comma inside any value adds extra
            // entries.
            return String.Format("AuthorizedUsers={0},regTime={1},endTime={2},isTry={3},machineCode={4},key={5},productName={6},k3={7}",
                AuthorizedUsers, regTime.ToString(), endTime.ToString(), GetBanBenType(), machineCode, bsm, ProductName,Remark);
        }
        public string[] GetStrList()
        {
            String ss = ToString();
            return ss.Split(',');
        }
        public string[] GetStrList(int p)
        {
            String ss = ToString();
            // Prepends the parameter p, which hides the field; p=3 gives "3" as the first element,
            // then "AuthorizedUsers=...".
            ss  = p.ToString() + ","+ss;
            return ss.Split(',');
        }
        /// <summary>
        /// 保存注册文件
        /// </summary>
        /// <param name="key"></param>
        /// <param name="path"></param>
        /// <returns></returns>
        public bool SaveLicense(string key, string path)
        {
            string xml;
            RSAExtensions.SkyRSA rsa;
            byte[] bytes;
            BinaryWriter bw;
            rsa = new RSAExtensions.SkyRSA();
            rsa.FromXmlString(key);
            xml = XmlIO<Authorize>.ObjToXmlText(this);
            // Only the matching public key, as used in ForRSAOBJ, turns these bytes back into XML.
            bytes = rsa.EncryptByPrivateKey(xml);
           
            try
            {
                FileStream stream = new FileStream(path, FileMode.Create);
                bw = new BinaryWriter(stream);
                bw.Write(bytes);
                bw.Close();
                stream.Close();
            }
            catch (System.IO.IOException)
            {
                // Only IOException maps to false; other exceptions propagate.
                return false;
            }
            return true;
        }
        public byte[] GetLicense(string key,string KeySN)
        {
            string xml;
            RSAExtensions.SkyRSA rsa;
            byte[] bytes;
            rsa = new RSAExtensions.SkyRSA();
            rsa.FromXmlString(key);
            // Overwrites this object's machineCode before serializing, so the license is bound to
            // KeySN and the change remains afterwards.
            machineCode = KeySN;
            xml = XmlIO<Authorize>.ObjToXmlText(this);
            bytes = rsa.EncryptByPrivateKey(xml);
            return bytes;
        }
        /// <summary>
        /// 取得注册对像
        /// </summary>
        /// <param name="key"></param>
        /// <param name="path"></param>
        /// <returns></returns>

        public static Authorize ForRSAOBJ(string key, string path)
        {
            FileStream fs;
            byte[] bytes;
            RSAExtensions.SkyRSA rsa;
            string xml;
            Authorize auth;
            if (!File.Exists(path))
            {
                // The default record is a trial with empty bsm; "".Split('@') gives one empty
                // entry, so IsReg returns -1 for any non-empty product ID.
                return new Authorize();
            }
            fs = new FileStream(path, FileMode.Open, FileAccess.Read);
            bytes = new byte[fs.Length];
            // Reads the whole file with one Read call; the length is cast to int.
            fs.Read(bytes, 0, (int)fs.Length);
            fs.Close();
            rsa = new RSAExtensions.SkyRSA();
            rsa.FromXmlString(key);
            xml = rsa.DecryptByPublicKey(bytes);
            auth = XmlIO<Authorize>.XmlToObjText(xml);
            return auth;
        }
    }
}
