// Stand-in for the product's sign-in and billing service (the SkyNet server that the plug-in's
// GalvaLia.SkyZmq.SkyClient reaches through MessageRelay.RelayWorker), not its code: a small HTTP server
// on 127.0.0.1. A POST carries one message (the JSON of SkyNet.MsgDat, in GB2312, compressed with
// Simplicit.Net.Lzo and Base64-encoded, as Codec.PayloadCodec does) and is answered with one in the
// same form, made from what it was sent. Accounts, profiles and the verification codes it hands out
// are kept in a JSON file (--data); each code handed out is also printed on the console. It is a
// billing stand-in: the commercial subscriptions of an account are only those its entry in the file
// holds (none unless a test wrote them), and money and point-card transfers are refused.
// A GET of the address followed by "&name=value..." is a sign-in or share link opened in a browser: it is
// printed and answered with a short page. A GET under /up/ is the update host's part: the file of that path
// in the folder given with --up (the update list UpList.xml, the files it lists under UpList/, the log).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Simplicit.Net.Lzo;

namespace SkyNetServer
{
    /// <summary>The request types of SkyNet.RequestType, in the same order (they travel as numbers).</summary>
    public enum RequestType
    {
        @new, reply_message, Register, 验证手机, CheckPickApplication, 修改密码, 客户修改,
        Transfer, _转zmq点卡验证, 查询商用信息
    }

    public class Message
    {
        public string guid = "", userGuid = "", 手机号 = "";
        public RequestType type;
        public string dat = "";
    }

    public class Subscription
    {
        public string 软件名称 = "", 商用描述 = "";
    }

    public class Account
    {
        public string 手机号 = "", pasmd5 = "", 姓名 = "", 单位名称 = "", 职务 = "", 介绍 = "", 引荐人 = "";
        public DateTime 生日 = new DateTime(1990, 1, 1);
        /// <summary>the customer number, given at registration</summary>
        public string 客户码 = "";
        /// <summary>the service code of the newest sign-in; requests under an older one are signed out</summary>
        public string 服务码 = "";
        public List<Subscription> 商用 = new List<Subscription>();
    }

    /// <summary>The data file: the accounts and the verification codes handed out and not yet used (phone -> code).</summary>
    public class Data
    {
        public List<Account> accounts = new List<Account>();
        public Dictionary<string, string> codes = new Dictionary<string, string>();
    }

    public class Server
    {
        public const string KickedText = "您的账号已在其他地方登录，请重新登录";
        readonly int port;
        /// <summary>the data file: accounts and the codes handed out</summary>
        public readonly string DataFile;
        HttpListener listener;
        readonly Random random = new Random();
        /// <summary>where each request and each code handed out is printed</summary>
        public TextWriter Out = Console.Out;
        /// <summary>the folder served under /up/ (--up), or null</summary>
        public string UpFolder;

        public Server(int port, string dataFile)
        {
            this.port = port;
            DataFile = Path.GetFullPath(dataFile);
        }

        public string Address { get { return "http://127.0.0.1:" + port + "/"; } }

        public void Start()
        {
            listener = new HttpListener();
            listener.Prefixes.Add(Address);
            listener.Start();
            new Thread(Serve) { IsBackground = true, Name = "SkyNetServer" }.Start();
        }

        public void Stop()
        {
            listener.Close();
        }

        /// <summary>The verification code handed out to the phone and not used yet, or null.</summary>
        public string Code(string phone)
        {
            lock (this) { string c; return Load().codes.TryGetValue(phone, out c) ? c : null; }
        }

        void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext c;
                try { c = listener.GetContext(); }
                catch (Exception) { return; }
                try { Reply(c); }
                catch (Exception ex) { Print("[error] " + ex.Message); }
            }
        }

        void Reply(HttpListenerContext c)
        {
            string text;
            if (c.Request.HttpMethod == "POST")
            {
                string body;
                using (var r = new StreamReader(c.Request.InputStream, Encoding.UTF8)) body = r.ReadToEnd();
                var m = JsonConvert.DeserializeObject<Message>(Decode(body));
                string dat = Handle(m);
                Print(string.Format("[{0}] user={1} phone={2} -> {3}", m.type, m.userGuid, m.手机号, dat));
                var reply = new Message { guid = m.guid, 手机号 = m.手机号, type = m.type, dat = dat };
                text = Encode(JsonConvert.SerializeObject(reply));
            }
            else if (c.Request.Url.AbsolutePath.StartsWith("/up/") && UpFolder != null)
            {
                var file = Path.GetFullPath(Path.Combine(UpFolder, Uri.UnescapeDataString(c.Request.Url.AbsolutePath.Substring(4)).TrimStart('/')));
                Print("[up] " + c.Request.Url.AbsolutePath);
                bool found = file.StartsWith(Path.GetFullPath(UpFolder)) && File.Exists(file);
                c.Response.StatusCode = found ? 200 : 404;
                byte[] data = found ? File.ReadAllBytes(file) : new byte[0];
                c.Response.ContentLength64 = data.Length;
                c.Response.OutputStream.Write(data, 0, data.Length);
                c.Response.Close();
                return;
            }
            else if (!c.Request.RawUrl.StartsWith("/&"))
            {
                // Only the sign-in and share links (the address followed by "&name=value"...) are pages of this service.
                c.Response.StatusCode = 404;
                text = "";
            }
            else
            {
                Print("[link] " + c.Request.RawUrl);
                c.Response.ContentType = "text/html; charset=utf-8";
                text = "<html><body><p>会员服务（替身）</p><p>" + WebUtility.HtmlEncode(WebUtility.UrlDecode(c.Request.RawUrl)) + "</p></body></html>";
            }
            byte[] bytes = Encoding.UTF8.GetBytes(text);
            c.Response.ContentLength64 = bytes.Length;
            c.Response.OutputStream.Write(bytes, 0, bytes.Length);
            c.Response.Close();
        }

        void Print(string line)
        {
            lock (Out) { Out.WriteLine(line); Out.Flush(); }
        }

        /// <summary>Answers a message as if it had been sent (a test's own call: another client, a phone asking for a code).</summary>
        public string Handle(Message m)
        {
            lock (this) return Answer(m);
        }

        string Answer(Message m)
        {
            var d = Load();
            JObject q = null;
            try { q = JObject.Parse(m.dat); } catch (Exception) { q = new JObject(); }
            string phone = (string)q["手机号"] ?? "";
            Account a = d.accounts.FirstOrDefault(x => x.手机号 == phone);
            switch (m.type)
            {
                case RequestType.@new:
                    if (a == null) return "该手机号未注册";
                    if (a.pasmd5 != (string)q["pasmd5"]) return "密码错误";
                    a.服务码 = Guid.NewGuid().ToString("N");
                    Save(d);
                    return JsonConvert.SerializeObject(new
                    {
                        是否登录成功 = true, a.服务码, a.手机号, 其他信息 = "", a.客户码, a.姓名, a.生日, a.单位名称, a.职务, a.介绍
                    });
                case RequestType.验证手机:
                    if (a != null) return "该手机号已注册";
                    return SendCode(d, phone);
                case RequestType.CheckPickApplication:
                    if (a == null) return "该手机号未注册";
                    return SendCode(d, phone);
                case RequestType.Register:
                    if (a != null) return "该手机号已注册";
                    if (!UseCode(d, phone, (string)q["验证码"])) return "验证码错误";
                    d.accounts.Add(new Account
                    {
                        手机号 = phone, pasmd5 = MD5((string)q["密码"]), 姓名 = (string)q["姓名"] ?? "", 单位名称 = (string)q["单位名称"] ?? "",
                        职务 = (string)q["职务"] ?? "", 引荐人 = (string)q["引荐人"] ?? "", 客户码 = (10000 + d.accounts.Count + 1).ToString()
                    });
                    Save(d);
                    return "ok";
                case RequestType.修改密码:
                    if (a == null) return "该手机号未注册";
                    if (!UseCode(d, phone, (string)q["验证码"])) return "验证码错误";
                    a.pasmd5 = MD5((string)q["密码"]);
                    Save(d);
                    return "ok";
            }
            // The rest are asked by a signed-in client: under the service code of the phone's newest sign-in.
            Account me = d.accounts.FirstOrDefault(x => x.手机号 == m.手机号 && m.手机号 != "");
            if (me == null) return "请先登录";
            if (me.服务码 == "" || me.服务码 != m.userGuid) return KickedText;
            switch (m.type)
            {
                case RequestType.客户修改:
                    me.姓名 = (string)q["姓名"] ?? me.姓名;
                    me.单位名称 = (string)q["单位名称"] ?? me.单位名称;
                    me.职务 = (string)q["职务"] ?? me.职务;
                    me.介绍 = (string)q["介绍"] ?? me.介绍;
                    if (q["生日"] != null) me.生日 = (DateTime)q["生日"];
                    Save(d);
                    return "ok";
                case RequestType.查询商用信息:
                    return JsonConvert.SerializeObject(me.商用);
                case RequestType.Transfer:
                    return "账户余额不足，不能转账";
                case RequestType._转zmq点卡验证:
                    return "点卡余额不足，转账未完成";
            }
            return "不支持的请求";
        }

        string SendCode(Data d, string phone)
        {
            // A code not used yet is sent again, as an SMS service does while the code is valid.
            string code;
            if (!d.codes.TryGetValue(phone, out code))
            {
                code = random.Next(100000, 1000000).ToString();
                d.codes[phone] = code;
                Save(d);
            }
            Print("[验证码] " + phone + " " + code);
            return "ok";
        }

        static bool UseCode(Data d, string phone, string code)
        {
            string c;
            if (!d.codes.TryGetValue(phone, out c) || c != code) return false;
            d.codes.Remove(phone);
            return true;
        }

        /// <summary>The MD5 of the password as the client sends it at sign-in (upper-case hex of its UTF-8).</summary>
        public static string MD5(string password)
        {
            using (var md5 = System.Security.Cryptography.MD5.Create())
                return string.Concat(md5.ComputeHash(Encoding.UTF8.GetBytes(password ?? "")).Select(b => b.ToString("X2")));
        }

        Data Load()
        {
            return File.Exists(DataFile) ? JsonConvert.DeserializeObject<Data>(File.ReadAllText(DataFile, Encoding.UTF8)) ?? new Data() : new Data();
        }

        void Save(Data d)
        {
            File.WriteAllText(DataFile, JsonConvert.SerializeObject(d, Formatting.Indented), new UTF8Encoding(false));
        }

        static string Decode(string text)
        {
            return Encoding.GetEncoding("GB2312").GetString(new LZOCompressor().Decompress(Convert.FromBase64String(text.Trim())));
        }

        static string Encode(string text)
        {
            return Convert.ToBase64String(new LZOCompressor().Compress(Encoding.GetEncoding("GB2312").GetBytes(text)));
        }
    }

    static class Program
    {
        static void Main(string[] args)
        {
            int port = 8720;
            string data = "skynet-accounts.json", up = null;
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                if (args[i] == "--port") port = int.Parse(args[i + 1]);
                else if (args[i] == "--data") data = args[i + 1];
                else if (args[i] == "--up") up = args[i + 1];
            }
            var server = new Server(port, data) { UpFolder = up };
            server.Start();
            Console.WriteLine("SkyNet stand-in on " + server.Address + " (data: " + Path.GetFullPath(data) + ")");
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
