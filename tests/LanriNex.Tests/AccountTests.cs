/*
 * Drives the plug-in's account forms through host scripts against a local SkyNetServer. After each
 * run it checks three things: the dumped form text, what the server logged for each request, and
 * the stored accounts or the encoded login.dat. Every test goes through WithServer, which seeds
 * one account in a fresh data file and starts the server on the port taken from the plug-in's own
 * address. Afterwards WithServer stops the server and deletes the palette settings, login.dat and
 * the data file. Stored and Send reach the server directly, beside the host's own traffic, to read
 * accounts or to act as a second client.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using SkyNetServer;
using Xunit;

namespace LanriNex.Tests
{
    /// <summary>
    /// The account jobs (sign-in, registration, password reset, ...) run in the host against the stand-in of the
    /// sign-in service (stubs/SkyNetServer), started here in-process on the address the plug-in reads from its
    /// string table. Each script opens the palette's login tab first (the palette remembers its tab in DevEP.xml,
    /// removed after each test).
    /// </summary>
    public class AccountTests
    {
        /// <summary>
        /// The seeded account's phone and plain password; the server stores only Server.MD5 of the
        /// password, while scripts type the plain text into the password box.
        /// </summary>
        const string Phone = "13800000001", Password = "secret1";
        /// <summary>
        /// Folder of this test assembly; login.dat and DevEP.xml are read, written and deleted
        /// here.
        /// </summary>
        static readonly string Dir = AppDomain.CurrentDomain.BaseDirectory;

        /// <summary>The plug-in's codec of its address (string 42) and of login.dat.</summary>
        static string Codec(string method, string text)
        {
            // Finds Codec.PayloadCodec in the plug-in assembly by reflection and calls the named
            // static method with one string; a missing type or method shows up as a
            // NullReferenceException at run time.
            return (string)typeof(LanriNex.AppState).Assembly.GetType("Codec.PayloadCodec").GetMethod(method).Invoke(null, new object[] { text });
        }

        /// <summary>
        /// The server must listen where the plug-in connects, so the port is read from the
        /// plug-in's own encoded address rather than chosen here.
        /// </summary>
        static int Port() { return new Uri(Codec("DecodeAndDecompress", Resources2.StringTable.GetString2(42))).Port; }

        /// <summary>login.dat beside the plug-in that the host runs (this process runs a shadow copy of it).</summary>
        static LoginSettings.Config SavedLogin()
        {
            // login.dat holds the JSON of LoginSettings.Config passed through the codec, so it is
            // decoded before it is deserialized.
            return JsonConvert.DeserializeObject<LoginSettings.Config>(Codec("DecodeAndDecompress", File.ReadAllText(Path.Combine(Dir, "login.dat"))));
        }

        /// <summary>Runs body with the stand-in started on one registered account; what it prints goes to log.</summary>
        internal static void WithServer(Action<Server, StringWriter> body)
        {
            // A fresh file per run keeps tests from sharing accounts; the server reads and
            // rewrites it, as Stored shows.
            var data = Path.Combine(Path.GetTempPath(), "skynet-" + Guid.NewGuid().ToString("N") + ".json");
            var d = new Data();
            // Only the MD5 is stored, computed with the server's own helper so that sign-ins
            // typing Password match it.
            d.accounts.Add(new Account { 手机号 = Phone, pasmd5 = Server.MD5(Password), 姓名 = "李四", 单位名称 = "某某测绘有限公司", 职务 = "工程师" });
            File.WriteAllText(data, JsonConvert.SerializeObject(d));
            var log = new StringWriter();
            // The server's printed lines go to log, where the tests look for request records
            // shaped like "[type] user=... phone=... -> answer".
            var server = new Server(Port(), data) { Out = log };
            // Another test run on this machine may hold the port for a while.
            for (int i = 0; ; i++)
            {
                // Retries once a second; the filter swallows failures while i < 120, so the 121st
                // failed start (i == 120) escapes and fails the test after about two minutes.
                try { server.Start(); break; }
                catch (Exception) when (i < 120) { Thread.Sleep(1000); }
            }
            try { body(server, log); }
            finally
            {
                server.Stop();
                // Removing the remembered tab and login.dat keeps one test's sign-in from carrying
                // into the next; File.Delete does not throw for a file that is already gone.
                foreach (var f in new[] { Path.Combine(Dir, "DevEP.xml"), Path.Combine(Dir, "login.dat"), data }) File.Delete(f);
            }
        }

        /// <summary>
        /// Reads the text under a lock on the writer itself, so the read does not overlap code that
        /// writes while holding the same lock; tests also poll this from another thread.
        /// </summary>
        internal static string Log(StringWriter log) { lock (log) return log.ToString(); }

        static Account Stored(Server server, string phone)
        {
            // Reads the data file afresh on each call, so it sees what the server last saved;
            // Single throws unless exactly one account has that phone.
            return JsonConvert.DeserializeObject<Data>(File.ReadAllText(server.DataFile)).accounts.Single(a => a.手机号 == phone);
        }

        static string Send(Server server, RequestType type, object dat)
        {
            // Calls the server's handler in-process as another client would, with a new guid and
            // the payload serialized to JSON; the handler's reply string is returned.
            return server.Handle(new Message { guid = Guid.NewGuid().ToString(), type = type, dat = JsonConvert.SerializeObject(dat) });
        }

        /// <summary>
        /// Script lines that click the tab control TabConX at two spots; the tests use them to
        /// reach the login tab and the app list.
        /// </summary>
        const string LoginTab = "@mouse TabConX 215,10", AppsTab = "@mouse TabConX 20,10";

        /// <summary>A control's Name, from the string table as the forms take it.</summary>
        static string N(int key) { return Resources2.StringTable.GetString2(key); }

        /// <summary>
        /// Control Names looked up once; the registration, reset and card forms reuse these same
        /// Names for other fields, as the scripts below show.
        /// </summary>
        static readonly string PhoneBox = N(3604), PassBox = N(11342), LoginButton = N(3574);

        /// <summary>The script lines that sign in from the palette's login tab.</summary>
        static string[] SignIn(params string[] then)
        {
            // The waits give the tab, and then the sign-in reply, time before the next line; the
            // caller's lines run after the sign-in.
            return new[] { LoginTab, "@wait 3300", "@set " + PhoneBox + " " + Phone, "@set " + PassBox + " " + Password, "@click " + LoginButton, "@wait 2000" }.Concat(then).ToArray();
        }

        [Fact]
        public void PaletteSignInRefusesAWrongPasswordAndSignsInTheAccountUnderItsServiceCode()
        {
            WithServer((server, log) =>
            {
                // Signs in twice in one run: first with a wrong password, dumping the refusal;
                // then, after 3.2 s, with the right one, dumping again. Both dumps land in output.
                var output = HostRun.Script(LoginTab, "@wait 3300", "@set " + PhoneBox + " " + Phone, "@set " + PassBox + " wrong99", "@click " + LoginButton, "@wait 2000", "@dump",
                    "@wait 3200", "@set " + PassBox + " " + Password, "@click " + LoginButton, "@wait 2000", "@dump");
                Assert.Contains("Label  \"密码错误\"", output);
                Assert.Contains("PhoneLoginView PhoneLoginView \"" + Phone + "\"", output);
                var saved = SavedLogin();
                // login.dat keeps the phone, the password hash and the auto sign-in flag; the hash
                // must agree with both MD5Encoding overloads.
                Assert.Equal(Phone, saved.user);
                Assert.Equal(CoreSYS.MD5Op.MD5Encoding(Password), saved.pasmd5);
                Assert.Equal(saved.pasmd5, CoreSYS.MD5Op.MD5Encoding(Password, null));
                Assert.True(saved.isAutoLogin);

                // Before the sign-in, requests go under the client's anonymous id (the sign-in itself too); after it,
                // under the service code the sign-in was given, with the phone number.
                var text = Log(log);
                // Takes the anonymous id from the refused sign-in's record: a 36-character
                // lowercase guid with hyphens, followed by an empty phone.
                var client = Regex.Match(text, @"\[new\] user=([0-9a-f-]{36}) phone= -> 密码错误").Groups[1].Value;
                Assert.Contains("[查询商用信息] user=" + client + " phone= -> 请先登录", text);
                Assert.Contains("[new] user=" + client + " phone= -> {", text);
                // After the sign-in, the same query carries the account's stored service code and
                // the phone, and is answered with an empty list.
                Assert.Contains("[查询商用信息] user=" + Stored(server, Phone).服务码 + " phone=" + Phone + " -> []", text);
            });
        }

        [Fact]
        public void AutoSignInAtStartAndASignInElsewhereSignsOutAndClearsTheSavedPassword()
        {
            WithServer((server, log) =>
            {
                // An encoded login.dat with auto sign-in on is written before the host starts, so
                // the host signs in without any typing.
                var saving = new LoginSettings.Config { user = Phone, pasmd5 = CoreSYS.MD5Op.MD5Encoding(Password), isAutoLogin = true };
                File.WriteAllText(Path.Combine(Dir, "login.dat"), Codec("CompressAndEncode", JsonConvert.SerializeObject(saving)));
                // Once the host has signed in and asked for its subscriptions, the account signs in on another machine.
                var elsewhere = Task.Run(() =>
                {
                    // Polls the log every 100 ms, at most 200 times (about 20 s), for the
                    // signed-in account's subscription answer, then waits one more second.
                    for (int i = 0; i < 200 && !Log(log).Contains("phone=" + Phone + " -> []"); i++) Thread.Sleep(100);
                    Thread.Sleep(1000);
                    // A second sign-in for the same account, sent straight to the handler, acts as
                    // the other machine.
                    Send(server, RequestType.@new, new { 手机号 = Phone, pasmd5 = Server.MD5(Password) });
                });
                var output = HostRun.Script(LoginTab, "@wait 3300", "@dump", "@wait 1000", "ts", "@wait 2000", "@dump");
                elsewhere.Wait();
                // The split expects one Canvas line per dump: piece 0 is what came before the
                // first dump, piece 1 is the first dump (signed in) and piece 2 is the second
                // (pushed out).
                var dumps = output.Split(new[] { "  Canvas " }, StringSplitOptions.None);
                Assert.Contains("PhoneLoginView PhoneLoginView \"" + Phone + "\"", dumps[1]);
                Assert.Contains("PhoneLoginView PhoneLoginView \"登录\"", dumps[2]);
                // The server logged the kick text, and login.dat lost both the password hash and
                // auto sign-in.
                Assert.Contains(Server.KickedText, Log(log));
                var saved = SavedLogin();
                Assert.Equal("", saved.pasmd5);
                Assert.False(saved.isAutoLogin);
            });
        }

        [Fact]
        public void RegistrationWithTheCodeSentToThePhoneShowsTheAboutWindowAndTheAccountSignsIn()
        {
            WithServer((server, log) =>
            {
                const string phone = "13900000002";
                // The code the phone received (asked for again by the form, the service sends the same one).
                Assert.Equal("ok", Send(server, RequestType.验证手机, new { 手机号 = phone }));
                // Two form steps. The first fills company, name, position and phone into fields
                // whose Names match PhoneBox, PassBox, N(3660) and N(17138), then submits; the
                // second types the code and the new password twice. The login tab then signs in
                // with newpass9.
                var output = HostRun.Script(LoginTab, "@wait 3300", "@click " + N(17450),
                    "@set " + PhoneBox + " 某某测绘有限公司", "@set " + PassBox + " 王五", "@set " + N(3660) + " 工程师", "@set " + N(17138) + " " + phone, "@click " + N(5754), "@wait 2000", "@end",
                    "@set " + PhoneBox + " " + server.Code(phone), "@set " + N(17138) + " newpass9", "@set " + PassBox + " newpass9", "@click " + N(5754), "@wait 2000",
                    "@dump", "@end",
                    "@wait 3200", "@set " + PassBox + " newpass9", "@click " + LoginButton, "@wait 2000", "@dump");
                Assert.Contains("[dialog] 关于", output);
                Assert.Contains("注册成功，账号：" + phone, output);
                Assert.Contains("PhoneLoginView PhoneLoginView \"" + phone + "\"", output);
                var a = Stored(server, phone);
                // The stored profile follows the order in which the script filled the fields,
                // confirming which Name holds which value.
                Assert.Equal(new[] { "王五", "某某测绘有限公司", "工程师" }, new[] { a.姓名, a.单位名称, a.职务 });
            });
        }

        [Fact]
        public void AForgottenPasswordIsResetWithTheCodeSentToThePhone()
        {
            WithServer((server, log) =>
            {
                // Requests a reset code for the seeded account, so that server.Code(Phone) has one
                // to give when the script types it.
                Assert.Equal("ok", Send(server, RequestType.CheckPickApplication, new { 手机号 = Phone }));
                // Opens the reset form and submits the phone, then types the code and the new
                // password twice; a final sign-in with another7 shows the reset worked.
                var output = HostRun.Script(LoginTab, "@wait 3300", "@click " + N(3916),
                    "@set " + N(17138) + " " + Phone, "@click " + LoginButton, "@wait 2000", "@end",
                    "@set " + PhoneBox + " " + server.Code(Phone), "@set " + N(17138) + " another7", "@set " + PassBox + " another7", "@click " + N(5754), "@wait 2000",
                    "@dump", "@wait 3200", "@set " + PassBox + " another7", "@click " + LoginButton, "@wait 2000", "@dump");
                Assert.Contains("[dialog] 重置密码", output);
                Assert.Contains("Label  \"密码已重置，请用新密码登录\"", output);
                // The server now stores the hash of the new password.
                Assert.Equal(Server.MD5("another7"), Stored(server, Phone).pasmd5);
                Assert.Contains("PhoneLoginView PhoneLoginView \"" + Phone + "\"", output);
            });
        }

        [Fact]
        public void MyProfileIsChangedOnTheService()
        {
            WithServer((server, log) =>
            {
                // After signing in, the script types the LXUSER command, gives the profile
                // dialog's name field a new name and submits it.
                var output = HostRun.Script(SignIn("LXUSER", "@set " + N(18258) + " 李小四", "@click " + N(5754), "@wait 2000", "@end"));
                Assert.Contains("[dialog] 我的资料", output);
                Assert.Contains("[message] 资料修改成功", output);
                Assert.Equal("李小四", Stored(server, Phone).姓名);
            });
        }

        [Fact]
        public void TheAppListShowsTheSubscriptionAndItsPurchaseAnswersUnpaid()
        {
            WithServer((server, log) =>
            {
                // The app's subscription pill shows once the status has come; a click on it opens the purchase.
                var output = HostRun.Script(SignIn(AppsTab, "@wait 500", "@mouse ItemListView 250,22", "@wait 2000", "@dump"));
                // Clicking the pill of an account without a subscription opens the purchase
                // dialog, and its label reports the subscription as no longer valid.
                Assert.Contains("[dialog] 宗地工具 - 购买", output);
                Assert.Contains("Label stateLabel \"宗地工具：商用订阅时间：已失效\"", output);
            });
        }

        [Fact]
        public void SignOutForgetsThePasswordAndAPurchaseAsksToSignInFirst()
        {
            WithServer((server, log) =>
            {
                // Signs in, signs out with LXEXIT, then clicks the same pill as the purchase test;
                // while signed out it opens the member sign-in dialog, and no purchase dialog
                // appears.
                var output = HostRun.Script(SignIn("LXEXIT", "ts", AppsTab, "@wait 500", "@dump", "@mouse ItemListView 250,22", "@close"));
                Assert.Contains("已退出登录", output);
                Assert.Contains("PhoneLoginView PhoneLoginView \"登录\"", output);
                Assert.Equal("", SavedLogin().pasmd5);
                Assert.Contains("[dialog] 会员登录", output);
                Assert.DoesNotContain("购买", output);
            });
        }

        [Fact]
        public void TransfersToAPhoneNumberAndOfPointCardsAreRefused()
        {
            WithServer((server, log) =>
            {
                // First a phone transfer through the LXPHONE form, whose refusal the server logs.
                // Then LXCARD reuses the login Names for the card form's fields, typing Password
                // into N(45396).
                var output = HostRun.Script(SignIn("LXPHONE", "@set phoneTextBox 13900000002", "@set nameTextBox 王五", "@click transferButton", "@wait 2000", "@end", "@dump",
                    "@wait 3200", "LXCARD", "@set " + PhoneBox + " 13900000002", "@set " + PassBox + " 王五", "@set " + N(3660) + " 10", "@set " + N(45396) + " " + Password, "@click " + LoginButton, "@end", "@dump"));
                // The transfer reached the server under the account's service code and phone.
                Assert.Contains("[Transfer] user=" + Stored(server, Phone).服务码 + " phone=" + Phone + " -> 账户余额不足，不能转账", Log(log));
                Assert.Contains("Label  \"账户余额不足，不能转账\"", output);
                // The point card holds nothing, so the form refuses before anything is sent.
                Assert.Contains("余额不足，当前余额 0 点\"", output);
                Assert.DoesNotContain("_转zmq点卡验证", Log(log));
            });
        }

        [Fact]
        public void TheSignInLinkOpensTheServicePageForTheAccount()
        {
            WithServer((server, log) =>
            {
                // The browser: a program that fetches the page it is given.
                var bin = Path.Combine(Path.GetTempPath(), "browser-" + Guid.NewGuid().ToString("N"));
                Directory.CreateDirectory(bin);
                // A shell script named xdg-open that fetches its first argument with curl, so
                // opening the link sends a request to the local server, which logs it.
                File.WriteAllText(Path.Combine(bin, "xdg-open"), "#!/bin/sh\ncurl -s \"$1\" > /dev/null\n");
                Process.Start("chmod", "+x " + Path.Combine(bin, "xdg-open")).WaitForExit();
                var path = Environment.GetEnvironmentVariable("PATH");
                // The temp folder goes first on PATH, so this xdg-open is found before any
                // installed one; the finally restores PATH and removes the folder even if the run
                // fails.
                Environment.SetEnvironmentVariable("PATH", bin + ":" + path);
                try { HostRun.Script(SignIn("LXSHARE", "@wait 2000")); }
                finally { Environment.SetEnvironmentVariable("PATH", path); Directory.Delete(bin, true); }
                // The logged link carries the account's name as percent-encoded UTF-8, a kcgy
                // value and the phone.
                Assert.Contains("[link] /&xm=%e6%9d%8e%e5%9b%9b&kcgy=abc&sj=" + Phone, Log(log));
            });
        }
    }
}
