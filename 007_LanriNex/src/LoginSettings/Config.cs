/*
 * Stores login settings in login.dat in the run directory as JSON, compressed and Base64 encoded
 * through PayloadCodec. LoginState loads the file once in its static constructor, on first access
 * to LoginState.
 */
using System;

namespace LoginSettings
{
    //配置文件
    public static class LoginState
    {
        public static Config Current;
        public static bool isDeleteLoginFile;
        static LoginState()
        {
            Current = Config.Read();
            isDeleteLoginFile = true;
        }
    }
    public class Config
    {
        public string user;
        public string pasmd5;
        public bool isAutoLogin;
        public void Save()
        {
            string j = CoreNet.JsonOp.ToText(this);
            // Must match the decoding in Read; if encoding fails, the empty string it returns is
            // what gets written.
            j = Codec.PayloadCodec.CompressAndEncode(j);
            CoreSYS.TextFileOp t = new CoreSYS.TextFileOp(CoreSYS.OSEnvironment.RunPath_Dir() + "\\login.dat", true);
            t.Write(j);
            t.Close();
        }
        public static Config Read()
        {
            Config e = new Config();
            string fn = CoreSYS.OSEnvironment.RunPath_Dir() + "\\login.dat";
            // A missing file yields a Config with default field values.
            if (!System.IO.File.Exists(fn))
            {
                return e;
            }
            // Any read, decode or parse error is ignored and the default Config is returned.
            try
            {
                CoreSYS.TextFileOp tf = new CoreSYS.TextFileOp(fn);
                string j = tf.ReadAll();
                tf.Close();
                j = Codec.PayloadCodec.DecodeAndDecompress(j);
                e = CoreNet.JsonOp.ToObj<Config>(j);
            }
            catch (Exception)
            {

            }
            return e;
        }
    }
}
