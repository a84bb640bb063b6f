/*
 * Exercises CoreSYS and nearby libraries one job per test, mostly with small real inputs in temp
 * folders. HTTP tests talk to Serve, a loopback file server built on HttpServerOp, on a port
 * FreePort found free. The update test also writes its settings, downloads and log into the run
 * folder and removes them in finally. WaitFor polls a condition, optionally pumping this thread's
 * messages, while work runs on other threads. The last tests build one label set with Parcel and
 * check the label script's fields, functions, bodies and parent against it.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using CoreNet;
using CoreSYS;
using CoreSYS.IO;
using Xunit;

namespace LanriNex.Tests
{
    /// <summary>The jobs of CoreSYS (002/003/004): update check and log, HTTP client and server, zip, file helpers, threads, licence, debug window, single instance.</summary>
    public class CoreSYSTests
    {
        static string TempDir()
        {
            // A unique folder per call under the temp path, so tests never share files.
            var d = Path.Combine(Path.GetTempPath(), "coresys-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(d);
            return d;
        }

        static int FreePort()
        {
            // Port 0 lets the OS pick an unused port; the listener stops at once so the server can
            // bind that number.
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        /// <summary>A plain file server on 127.0.0.1 made of the code's own embedded server.</summary>
        static HttpServerOp Serve(string root, int port)
        {
            var server = new HttpServerOp();
            server.RequestEvent += (req, res, user) =>
            {
                // The path is unescaped and its leading slash trimmed, since Path.Combine would
                // otherwise return the rooted path and drop root.
                var file = Path.Combine(root, Uri.UnescapeDataString(req.Url.AbsolutePath).TrimStart('/'));
                // A POST echoes its body back as text, so a test sees exactly what the client
                // sent; a GET serves a file under root, or answers 404 if there is none.
                if (req.HttpMethod == "POST")
                    server.SenText(new StreamReader(req.InputStream).ReadToEnd(), res);
                else if (File.Exists(file))
                    server.SenFile(file, res);
                else
                    res.StatusCode = 404;
            };
            // Run must report success, so a failed bind fails the test here rather than at the
            // first request.
            Assert.True(server.Run(port, false));
            return server;
        }

        static bool WaitFor(Func<bool> done, int ms = 60000, bool pump = true)
        {
            var sw = Stopwatch.StartNew();
            // Checks every 20 ms until the condition holds or ms elapses; with pump on,
            // Application.DoEvents lets this thread's own windows handle their messages in the
            // meantime.
            while (!done() && sw.ElapsedMilliseconds < ms)
            {
                if (pump) Application.DoEvents();
                Thread.Sleep(20);
            }
            // Checks once more, so a condition that turns true right at the deadline still counts.
            return done();
        }

        [Fact]
        public void HttpClientTalksToTheEmbeddedServer()
        {
            var root = TempDir();
            File.WriteAllText(Path.Combine(root, "a.txt"), "你好");
            int port = FreePort();
            var server = Serve(root, port);
            try
            {
                var http = new HttpClient();
                string url = "http://127.0.0.1:" + port + "/";
                Assert.Equal("你好", http.Get_txt(url + "a.txt"));
                // The echo shows the body as name=value pairs joined with &, with the Chinese
                // value unescaped.
                Assert.Equal("name=张三&id=7", http.Post_txt(url + "p", "name", "张三", "id", "7"));
                var saved = Path.Combine(root, "b", "a.txt");
                // Folder b does not exist yet; Get_File still returns true and the content
                // matches, so it creates the folder.
                Assert.True(http.Get_File(url + "a.txt", saved));
                Assert.Equal("你好", File.ReadAllText(saved));
                // only the escapes' hex digits are upper-cased
                Assert.Equal("abc+%E4%B8%AD", HttpClient.Utf8ToUrl("abc 中"));
            }
            finally { server.End(); Directory.Delete(root, true); }
        }

        [Fact]
        public void SoftUpdateDownloadsChangedFilesAndShowsTheLog()
        {
            var root = TempDir();
            // The run folder receives the update's downloads, UP_SYS and UpTime.txt; all three are
            // removed in finally.
            var run = OSEnvironment.RunPath_Dir();
            var log = UpTimeLog.Read();
            int port = FreePort();
            // Pointing the saved log URL at the local server makes the update fetch uplog.rtf from
            // root.
            log.logUrl = "http://127.0.0.1:" + port + "/HttpData/uplog.rtf";
            log.Save();
            Directory.CreateDirectory(Path.Combine(root, "HttpData", "LanriNex"));
            File.WriteAllText(Path.Combine(root, "HttpData", "LanriNex", "a.txt"), "new");
            File.WriteAllText(Path.Combine(root, "HttpData", "uplog.rtf"), @"{\rtf1\ansi 1.2.3 fixes}");
            var list = new UpServer.UpXML { upList = new System.Collections.Generic.List<UpServer.UpStruct>() };
            // The update list holds one entry built from the file and its folder path, saved as
            // the LanriNex.xml that SoftUpdate is given.
            list.upList.Add(new UpServer.UpStruct(Path.Combine(root, "HttpData", "LanriNex", "a.txt"), Path.Combine(root, "HttpData", "LanriNex") + "/"));
            XmlIO<UpServer.UpXML>.ObjToXml(list, Path.Combine(root, "HttpData", "LanriNex.xml"));
            var server = Serve(root, port);
            // Collects the update's status messages; a concurrent queue, since the callback may
            // run on another thread.
            var messages = new System.Collections.Concurrent.ConcurrentQueue<string>();
            try
            {
                new SoftUpdate("http://127.0.0.1:" + port + "/HttpData/LanriNex.xml", new Product(), "LanriNex",
                    () => { }, m => messages.Enqueue(m), true);
                // Once every changed file is down, the check asks with UpSoftMessageForm; no answer keeps the old version.
                // The check's windows live in its own thread's loop. This thread waits without running its own loop: under
                // Mono the threads share one caret, and this thread's painting beside theirs crashed in X. (What their loop
                // sends to this thread's windows is queued for it, not waited for.)
                Assert.True(WaitFor(() => Application.OpenForms.OfType<CoreSYS.UpSoft.UpSoftMessageForm>().Any(), pump: false));
                var ask = Application.OpenForms.OfType<CoreSYS.UpSoft.UpSoftMessageForm>().First();
                // The form belongs to the update's thread, so Close runs there through Invoke.
                ask.Invoke(new MethodInvoker(ask.Close));
                Assert.Contains("Up更新下载中...", messages);
                // The file arrived in the run folder's freeway directory, and the saved log now
                // marks an update.
                Assert.Equal("new", File.ReadAllText(run + "freeway/a.txt"));
                Assert.True(UpTimeLog.Read().isUpdate);
                // Then the update's thread shows the log window and, over it, a notice: both are closed, so that
                // no window of that thread outlives the test.
                Func<Form> notice = () => Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == "Notificacion");
                Assert.True(WaitFor(() => notice() != null, pump: false));
                Assert.True(File.Exists(run + "/UP_SYS/uplog.rtf"));
                var window = Application.OpenForms.OfType<CoreSYS.UpSoft.UpdateFormMsg>().Single();
                // The log window's text is read on its own thread; it shows the RTF served from
                // root.
                Assert.Contains("1.2.3 fixes", (string)window.Invoke(new Func<string>(() => window.Controls.OfType<RichTextBox>().Single().Text)));
                // The log window is a dialog (ShowDialog) in the update's thread, and the notice is opened as it is shown:
                // the notice is answered first, then the window is closed, and that thread ends.
                var thread = (Thread)window.Invoke(new Func<Thread>(() => Thread.CurrentThread));
                var box = notice();
                box.Invoke(new MethodInvoker(box.Close));
                Assert.True(WaitFor(() => notice() == null, pump: false));
                window.Invoke(new MethodInvoker(window.Close));
                Assert.True(WaitFor(() => !thread.IsAlive, pump: false));
            }
            finally
            {
                // Runs even on failure: the server stops, and the update's files and folders in
                // the run folder are removed so later runs start fresh.
                server.End();
                Directory.Delete(root, true);
                File.Delete(run + "/UpTime.txt");
                if (Directory.Exists(run + "freeway")) Directory.Delete(run + "freeway", true);
                if (Directory.Exists(run + "/UP_SYS")) Directory.Delete(run + "/UP_SYS", true);
            }
        }

        [Fact]
        public void ZipOpPacksAFolderAndUnpacksIt()
        {
            var root = TempDir();
            var src = Path.Combine(root, "src");
            Directory.CreateDirectory(src);
            File.WriteAllText(Path.Combine(src, "a.txt"), "宗地");
            File.WriteAllBytes(Path.Combine(src, "b.bin"), new byte[] { 1, 2, 3 });
            var zip = Path.Combine(root, "src.zip");
            // Both calls return an empty string on success; a missing archive returns an error
            // message instead of throwing.
            Assert.Equal("", LorlaZo.Models.ZipOp.ZipDir(src, zip));
            Assert.Equal("", LorlaZo.Models.ZipOp.UnZipFile(zip, Path.Combine(root, "out")));
            Assert.Equal("宗地", File.ReadAllText(Path.Combine(root, "out", "a.txt")));
            Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(Path.Combine(root, "out", "b.bin")));
            Assert.Equal("压缩文件不存在！", LorlaZo.Models.ZipOp.UnZipFile(Path.Combine(root, "none.zip"), ""));
            Directory.Delete(root, true);
        }

        [Fact]
        public void FileHelpersListWriteAndReadBack()
        {
            var root = TempDir();
            Directory.CreateDirectory(Path.Combine(root, "sub"));
            File.WriteAllText(Path.Combine(root, "b.txt"), "");
            File.WriteAllText(Path.Combine(root, "a.shp"), "");
            File.WriteAllText(Path.Combine(root, "sub", "c.TXT"), "");
            // A recursive listing filtered to txt. The match ignores case, so c.TXT from sub is
            // listed while a.shp is not, and the results come sorted by name.
            var tree = new SkyDirectory(root, true, "txt", SortType.NameSort);
            Assert.Equal(new[] { "b.txt", "c.TXT" }, tree.GetFileList().Select(f => f.name));
            // GetKZM gives the extension without its dot.
            Assert.Equal("shp", OSEnvironment.GetKZM(Path.Combine(root, "a.shp")));

            // Opens t.txt with the second argument true; a list and a single string both append,
            // and Read returns every line in order.
            var txt = new TextFileOp(Path.Combine(root, "t.txt"), true);
            Assert.True(txt.AddText(new System.Collections.Generic.List<string> { "第一行", "第二行" }));
            Assert.True(txt.AddText("第三"));
            Assert.Equal(new[] { "第一行", "第二行", "第三" }, txt.Read());
            txt.Close();

            var file = Path.Combine(root, "x", "log.xml");
            // Folder x does not exist; Save returns true and the value reads back, so saving
            // creates the folder.
            var saved = UpTimeLog.Read(file);
            saved.isUpdate = true;
            Assert.True(saved.Save());
            Assert.True(UpTimeLog.Read(file).isUpdate);
            // ReplaceBetween swaps only the text between the delimiters and keeps them;
            // GetA__B_One returns the first enclosed value, 1 rather than 2.
            Assert.Equal("a[x]b", CoreSYS.Text.TextReOp.ReplaceBetween("a[123]b", "[", "]", "x", false, false));
            Assert.Equal("1", CoreSYS.Text.TextReOp.GetA__B_One("a[1]b[2]", "[", "]", true));
            Directory.Delete(root, true);
        }

        [Fact]
        public void AnExpressionIsCompiledAsCSharpAndItsValueReturned()
        {
            // Both entry points evaluate the expression and return its value as a string: 1+2
            // gives 3, and the string concatenation gives ab.
            Assert.Equal("3", OsHelper.CShapExp("1+2"));
            Assert.Equal("ab", OS.CShapExp("\"a\" + \"b\""));
        }

        [Fact]
        public void ThreadsAndDelayedActionsRunTheirCallbacks()
        {
            int calls = 0;
            // The callback counts its calls and returns true from the third call on; the test
            // waits for the count to reach 3.
            var op = new ThreadOp("t", name => Interlocked.Increment(ref calls) >= 3, 10, 1, ThreadPriority.Normal);
            op.Start();
            Assert.True(WaitFor(() => calls == 3, 5000));
            var seen = new System.Collections.Concurrent.ConcurrentDictionary<string, int>();
            // Two workers; each callback records the name it was given, expected to be "0" and
            // "1".
            var server = new ThreadServer(2, name => { seen.AddOrUpdate(name, 1, (k, v) => v + 1); return true; }, 0, 1);
            server.Start();
            Assert.True(WaitFor(() => seen.Count == 2, 5000));
            Assert.Equal(new[] { "0", "1" }, seen.Keys.OrderBy(k => k));
            bool ran = false;
            // The action runs after a delay; WaitFor pumps messages while waiting for it.
            RalvoDor.Timing.延时执行(10, () => ran = true);
            Assert.True(WaitFor(() => ran, 5000));
        }

        [Fact]
        public void LicenceRefusesARunWithoutLicenceFile()
        {
            // Relies on no key file being present: the check then answers -1 with the
            // not-authorized message, and ISOK stays false.
            Assert.False(File.Exists(PublicLib.Reg.Authorize.KyePath));
            string msg = "";
            var auth = CalbeVio.UserReg.GetRegAuthorize();
            Assert.Equal(-1, auth.IsReg("LanriNex", ref msg));
            Assert.Equal("此产品未授权", msg);
            Assert.False(CalbeVio.UserReg.ISOK);
        }

        [Fact]
        public void DebugOutWritesToTheDebugWindow()
        {
            using (var main = new Form())
            {
                // Once a main form is set, DebugOut writes into DebugForm.df; each entry ends with
                // a colon, the message and CRLF, the latest one last.
                DebugForm.MainForm = main;
                OSEnvironment.DebugOut("第一条");
                OSEnvironment.DebugOut("第二条");
                Assert.EndsWith(":第二条\r\n", DebugForm.df.textBox1.Text);
                Assert.Contains(":第一条\r\n", DebugForm.df.textBox1.Text);
                // Cleared so that later tests start without a main form.
                DebugForm.MainForm = null;
            }
        }

        [Fact]
        public void SingleInstanceCheckDoesNotStopTheProcessThatRuns()
        {
            // The first call's result is ignored; a second call in the same process returns false,
            // and the process keeps running.
            RunOne.IsRun();
            Assert.False(RunOne.IsRun());
        }

        [Fact]
        public void UpdateAskWindowPaintsItsPanelTones()
        {
            using (var form = new CoreSYS.UpSoft.UpSoftMessageForm())
            using (var bmp = new Bitmap(form.Width, form.Height))
            {
                // CreateControl builds the form's controls without showing it, so the panel can be
                // drawn to a bitmap.
                form.CreateControl();
                var panel = form.Controls.OfType<Panel>().Single(p => p.Name == "panel");
                using (var pb = new Bitmap(panel.Width, panel.Height))
                {
                    panel.DrawToBitmap(pb, new Rectangle(0, 0, panel.Width, panel.Height));
                    // Pixel (0, 200) of the panel must be the gray 180, 180, 180.
                    Assert.Equal(Color.FromArgb(180, 180, 180).ToArgb(), pb.GetPixel(0, 200).ToArgb());
                }
            }
        }

        [Fact]
        public void ValidatorRefusesBadInputWithATip()
        {
            using (var form = new Form())
            {
                var box = new TextBox { Text = "-3" };
                form.Controls.Add(box);
                form.Show();
                // -3 fails the positive-integer check, which puts a label with the tip on a
                // visible form; 12 then passes.
                Assert.False(BoxSelector.con是否为大于0的整数(box));
                var tip = Application.OpenForms.Cast<Form>().Where(f => f.Visible).SelectMany(f => f.Controls.OfType<Label>());
                Assert.Contains(tip, l => l.Text == "请输入大于0的整数!");
                box.Text = "12";
                Assert.True(BoxSelector.con是否为大于0的整数(box));
            }
            // A numeric rule compares numbers; a date pattern is tried first.
            Assert.True(TextYZ.GreaterNum("12", "%`5"));
            // 3 is not greater than 5, so the same rule fails.
            Assert.False(TextYZ.GreaterNum("3", "%`5"));
            Assert.True(TextYZ.Date("2021-02-05"));
            // a rule names each check by its whole token, joined with & | ^
            Assert.False(TextYZ.YZ(" ", "%"));
            // % and `integer` joined by & must both hold, which they do for 12; 1.5 fails
            // `integer` alone.
            Assert.True(TextYZ.YZ("12", "%&`integer`"));
            Assert.False(TextYZ.YZ("1.5", "`integer`"));
            Assert.True(TextYZ.YZ("2021-02-05", "date"));
        }

        [Fact]
        public void NationalStandardCodesLookUpTheHouseholdRelations()
        {
            var list = NationalStandardCodes.GetListForZDname("表Y015_1");
            // The lookup by table name returns the same shared list object, not a copy.
            Assert.Same(NationalStandardCodes.户主关系, list);
            Assert.Equal("户主", list.CodeToName("02"));
            // Lookups run both ways: code to name and name to code.
            Assert.Equal("46", list.NameToCode("孙女婿或外孙女婿"));
            Assert.Equal("独生女", list.CodeToName("31"));
            Assert.Equal("男", NationalStandardCodes.GetGBobj("表Y014 性别").CodeToName("1"));
            // a field's value is checked against its list's codes and names
            Assert.True(NationalStandardCodes.IsValidValue("表Y015_1", "02"));
            Assert.True(NationalStandardCodes.IsValidValue("表Y015_1", "户主"));
            // A value passes if it is one of the list's codes or names; the table's own name is
            // neither.
            Assert.False(NationalStandardCodes.IsValidValue("表Y015_1", "表Y015_1"));
        }

        /// <summary>A parcel's label set as ObjDat.ReadDatLab builds it: its fields, and 界址点 bodies with their own fields.</summary>
        static CoreSYS2.LabNode Parcel()
        {
            // Five top-level fields; 位数 holds 1, which a later test reads as a rounding argument.
            var lab = new CoreSYS2.LabNode(new System.Collections.Generic.List<CoreSYS2.DatLab>
            {
                new CoreSYS2.DatLab("ZDDM", "001"), new CoreSYS2.DatLab("面积m^2", "123.456"), new CoreSYS2.DatLab("权利人", "张村"),
                new CoreSYS2.DatLab("日期", "2021年3月5日"), new CoreSYS2.DatLab("位数", "1"),
            });
            // Three bodies named 界址点, each with a point name and an edge length of 2.5, for the
            // join, index, count and sum tests.
            foreach (var n in new[] { "J1", "J2", "J3" })
                lab.bodys.Add(new CoreSYS2.LabNode(new System.Collections.Generic.List<CoreSYS2.DatLab> { new CoreSYS2.DatLab("点号", n), new CoreSYS2.DatLab("边长", "2.5") }) { name = "界址点" });
            return lab;
        }

        [Fact]
        public void LabelScriptFillsFieldsAndKeepsWhatItIsAskedTo()
        {
            var lab = Parcel();
            // Bracketed names are replaced by field values and other text is copied; text with no
            // brackets comes back unchanged.
            Assert.Equal("宗地001面积123.456", lab.RunScript("宗地[ZDDM]面积[面积m^2]"));
            Assert.Equal("无标签", lab.RunScript("无标签"));
            // An unknown field becomes empty by default; with the extra arguments true, true it is
            // kept as written.
            Assert.Equal("a", lab.RunScript("a[没有]"));
            Assert.Equal("a[没有]001", lab.RunScript("a[没有][ZDDM]", "", true, true));
            // With % as the second argument, a bracket that starts with % stays literal while
            // [ZDDM] is filled.
            Assert.Equal("[%ZDDM]001", lab.RunScript("[%ZDDM][ZDDM]", "%"));
            // Once ScriptFunction is set, the result passes through it: 001 becomes 001!.
            lab.ScriptFunction = t => t + "!";
            Assert.Equal("001!", lab.RunScript("[ZDDM]"));
        }

        [Fact]
        public void LabelScriptRunsTheFunctionsAfterTheArrow()
        {
            var lab = Parcel();
            // Functions follow -> and take backtick-separated arguments: 123.456 rounded to 2
            // places is 123.46, and an argument may itself be a field, [位数] = 1 giving 123.5.
            Assert.Equal("123.46", lab.RunScript("[面积m^2->四舍五入`2]"));
            Assert.Equal("123.5", lab.RunScript("[面积m^2->四舍五入`[位数]]"));
            // Functions chain left to right, each taking the previous result; this chain ends with
            // 001 front-padded to five characters as 00001.
            Assert.Equal("00001", lab.RunScript("[ZDDM->后剔除补位`x->前补位`5]"));
            Assert.Equal("张社区", lab.RunScript("[权利人->替换`村`社区]"));
            // Both conditions hold (123.456 > 100, 张村 == 张村) and both return the last argument, so
            // the value for true comes after the one for false.
            Assert.Equal("大", lab.RunScript("[面积m^2->条件`[面积m^2]>100`小`大]"));
            Assert.Equal("是张村", lab.RunScript("[权利人->条件`[权利人]==张村`否`是张村]"));
            // An empty field name lets 计算 evaluate its argument alone: 123.456 * 2 = 246.912.
            Assert.Equal("246.912", lab.RunScript("[->计算`[面积m^2]*2]"));
            // Year and month are read from 2021年3月5日, giving 2021 and 3.
            Assert.Equal("2021-3", lab.RunScript("[日期->取年]-[日期->取月]"));
            // Fields are joined inside one bracket before the function runs; 截取 from 0 for 5 keeps
            // all five characters of 001张村.
            Assert.Equal("001张村", lab.RunScript("[[ZDDM][权利人]->截取`0`5]"));
        }

        [Fact]
        public void LabelScriptReadsBodiesAndTheParentParcel()
        {
            var lab = Parcel();
            // A dotted name reads the field from every body named 界址点, joined with 、 by default;
            // the fourth argument "`" sets a different separator.
            Assert.Equal("J1、J2、J3", lab.RunScript("[界址点.点号]"));
            Assert.Equal(new[] { "J1", "J2", "J3" }, lab.RunScript("[界址点.点号]", "", true, "`").Split('`'));
            // {n} picks one body counting from 1; {-1} picks the last.
            Assert.Equal("J2", lab.RunScript("[界址点.点号{2}]"));
            Assert.Equal("J3", lab.RunScript("[界址点.点号{-1}]"));
            // 【得总数】 counts the bodies: 3.
            Assert.Equal("3", lab.RunScript("[界址点.点号【得总数】]"));
            // 求和 adds the values, 2.5 × 3 = 7.5; 后补位`4`m pads each value to 4 characters with m,
            // so 2.5 becomes 2.5m.
            Assert.Equal("7.5", lab.RunScript("[界址点.边长->求和]"));
            Assert.Equal("2.5m、2.5m、2.5m", lab.RunScript("[界址点.边长->后补位`4`m]"));
            // A boundary line's record reads its parcel through the Parent copy (MoveJZDConfig.Create界址点界址线).
            var line = new CoreSYS2.LabNode(new System.Collections.Generic.List<CoreSYS2.DatLab> { new CoreSYS2.DatLab("S1", "J1") });
            // 【 after the name Parent reads ZDDM, 001, from that copy, beside the line's own S1.
            var par = lab.Copy();
            par.name = "Parent";
            line.parbodys.Add(par);
            Assert.Equal("001-J1", line.RunScript("[Parent【ZDDM]-[S1]"));
        }
    }
}
