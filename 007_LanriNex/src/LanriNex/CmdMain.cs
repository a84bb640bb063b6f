/*
 * Loaded by AutoCAD as an extension, it prints version and load-time messages, checks a registry
 * value, starts the client host and sets its login callbacks, checks for updates, and builds a
 * left-docked palette whose visibility follows AppState.Engine.isShowUI. Work is handed to AutoCAD
 * through a pending-command handoff: RunCmd stores a CommandItem in the static CurrentFunction and
 * issues "skycad_", and RunSkyCommand runs it, keeps repeatable items in fun_back, then clears
 * CurrentFunction. When skycad_ is invoked with nothing pending, the item kept in fun_back is run
 * again. The other commands open forms, tag or rotate selected entities, draw a jigged polyline,
 * or list the entities of a drawing file read from disk.
 */
using System;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.ApplicationServices;
using CSScriptLibrary;
using CoreSYS;
using LanriNex.SystemPlugin.WebControl;
using Autodesk.AutoCAD.Windows;
using LanveRix;
using System.Diagnostics;
using System.Windows.Forms;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Colors;

namespace LanriNex
{
    /// <summary>
    /// AutoCAD calls Initialize on load and Terminate on unload because of IExtensionApplication;
    /// the static fields are shared by every instance.
    /// </summary>
    public class CmdMain : IExtensionApplication
    {
        /// <summary>
        /// Pending item set by RunCmd; RunSkyCommand runs it and then resets it to null.
        /// </summary>
        public static CommandItem CurrentFunction = null;
        /// <summary>
        /// Item run again by RunSkyCommand when no CurrentFunction is pending; set by RunSkyCommand
        /// for repeatable items and by z置重复运行函数.
        /// </summary>
        public static CommandItem fun_back = null;

        /// <summary>
        /// Set only by CheckForUpdates, so OnUpdateDownloaded shows a message for that manual check
        /// and drops messages from the check started in Initialize.
        /// </summary>
        bool isMsg = false;

        /// <summary>
        /// Started and stopped in Initialize to report load time in seconds.
        /// </summary>
        public static Stopwatch timer = new Stopwatch();
        private CoreSYS.ThreadOp threadOp;
        /// <summary>
        /// Palette content, created once by ShowMainUI and used by ShowUI and the login callbacks.
        /// </summary>
        public static MainTool mainTool;

        public static void z置重复运行函数(CmdFun fun_)
        {
            // Replaces the repeat target without running anything; the item has an empty command
            // name and true as the third argument, the position RunCmd uses for isTar_.
            fun_back = new CommandItem(fun_, "", true);
        }
        [CommandMethod("skycad_")]
        public void RunSkyCommand()
        {
            // Example: RunCmd(f, ...) with is是否重复_ true, then skycad_ runs f and stores it in
            // fun_back; a later skycad_ with CurrentFunction null runs f again. With is是否重复_
            // false, f runs once and fun_back keeps its earlier item.
            if (CurrentFunction != null)
            {
                if (CurrentFunction.is是否重复)
                {
                    fun_back = CurrentFunction;
                    CurrentFunction.Run();
                }
                else
                    CurrentFunction.Run();
            }
            else
            {
                if (fun_back != null)
                {
                    fun_back.Run();
                }
            }
            // Cleared after running so a pending item runs only once; fun_back is kept for
            // repeats.
            CurrentFunction = null;
        }
        /// <summary>
        /// With is是否执行命令 false the item is only stored and waits until skycad_ is invoked some
        /// other way.
        /// </summary>
        public static void RunCmd(CmdFun fun_, string cmd_, bool isTar_ = false, bool isLay_ = true, bool is是否重复_ = true,bool is是否执行命令 = true)
        {
            CurrentFunction = new CommandItem(fun_, cmd_, isTar_, isLay_, is是否重复_);
            if (is是否执行命令)
            {
                // The stored item is run by RunSkyCommand when the host executes skycad_.
                LanveRix.CadUtil.Exp.cmd.RunCmd("skycad_");
            }
        }



        [CommandMethod("sky")]
        public void ShowSkyTool()
        {
            // Toggled value is saved before ShowUI reads it to set the palette state.
            AppState.Engine.isShowUI = !AppState.Engine.isShowUI;
            AppState.Engine.Save();
            ShowUI();
        }

        [CommandMethod("sky1")]
        public void ShowSkyToolConfig()
        {
            PluginSettings.MainForm form = new PluginSettings.MainForm(this);
            form.ShowDialog(Autodesk.AutoCAD.ApplicationServices.Application.MainWindow);
        }
        [CommandMethod("sky2")]
        public void CheckForUpdates()
        {
            LanveRix.CadUtil.Exp.sel.OutMsg(dll.s30008);
            // Marks this as a manual check so the result message from OnUpdateDownloaded is shown.
            isMsg = true;
            this.RunUpdate(true);
        }

        [CommandMethod("sky3")]
        public void ShowUpdateForm()
        {
            CoreSYS.UpSoft.UpdateFormMsg xxx = new CoreSYS.UpSoft.UpdateFormMsg("", false);
            xxx.Show();
        }

        [CommandMethod("sky4")]
        public void ShowSupportDialog()
        {
            Notices.NoticeForm form = new Notices.NoticeForm();
            form.ShowDialog();
        }

        [CommandMethod("skyzbz")]
        public void RotateSelectedBlocks()
        {
            var ids = LanveRix.CadUtil.Exp.sel.SelectObjs(dll.s30030);
            LanveRix.CadUtil.RunInTrans(delegate (object z)
            {
                int count = 0;
                for (int i = 0; i < ids.Count; i++)
                {
                    Autodesk.AutoCAD.DatabaseServices.Entity en = LanveRix.CadUtil.GetEn_(ids[i], OpenMode.ForWrite);
                    if (en != null)
                    {
                        LanveRix.Engine.CadDatOp.ObjDat obj = new LanveRix.Engine.CadDatOp.ObjDat(en, false, true);
                        // Only block references whose ".ID" value equals dll.s65532 are rotated;
                        // other entities are opened for write but left unchanged.
                        if (obj.type.typeCAD == LanveRix.Engine.CadDatOp.CadObjType.BlockReference)
                        {
                            obj.ReadVer_(false);
                            obj.ReadZD_(false);
                            if (obj.ExtendedData.GetZDvalue(".ID", "", LanveRix.Engine.CadDatOp.CADCode.字符串) == dll.s65532)
                            {
                                Autodesk.AutoCAD.DatabaseServices.BlockReference brr = obj.en as Autodesk.AutoCAD.DatabaseServices.BlockReference;
                                double cc = brr.Rotation;
                                // New rotation is 2π minus the old one: π/6 becomes 11π/6, and 0
                                // becomes 2π.
                                double cc2 = 0;
                                if (cc < Math.PI)
                                {
                                    cc2 = Math.PI * 2 - cc;
                                }
                                else
                                {
                                    cc2 = Math.PI * 2 - cc;
                                }
                                brr.Rotation = cc2;
                                count++;
                            }
                        }
                    }
                }
                // Prints how many blocks were rotated, from inside the transaction delegate.
                RalvoDor.CadConsole.Print(string.Format(dll.s65542, count));
            });
        }

        private void RunUpdate(bool showMsg = false)
        {
            string updateSource = dll.s30076;
            CoreSYS.Product product = SystemInfo.SystemProbe.ProductInfo;
            string updateName = dll.s30142;
            // The first delegate ends the current process when OsHelper.Update invokes it;
            // OnUpdateDownloaded receives the message string, and showMsg is passed through.
            CoreSYS.OsHelper.Update(updateSource, product, updateName, delegate ()
            {
                Process.GetCurrentProcess().Kill();
            }, new CoreSYS.OsHelper.fileDowFun(OnUpdateDownloaded), showMsg);
        }

        private static void CheckRegistry()
        {
            // On a mismatch the key is deleted, recreated with DWORD 0 and read back once; if it
            // still differs, a message box is shown and nothing more is tried.
            if (LanveRix.Sys.RegistryHelper.ReadRegistry(dll.s30152, dll.s30268) != dll.s9912)
            {
                LanveRix.Sys.RegistryHelper.DeleteRegistry(dll.s30152);
                LanveRix.Sys.RegistryHelper.WriteRegistry(dll.s30152, dll.s30268, 0, Microsoft.Win32.RegistryValueKind.DWord);
                if (LanveRix.Sys.RegistryHelper.ReadRegistry(dll.s30152, dll.s30268) != dll.s9912)
                {
                    MessageBox.Show(dll.s30286);
                }
            }
        }

        private void OnLoginError()
        {
            // Clears the login flag, auto-login and the stored pasmd5 value, then saves, so the
            // next start does not log in automatically.
            GalvaLia.SkyZmq.ClientHost.login.是否登录成功 = false;
            LoginSettings.LoginState.Current.isAutoLogin = false;
            LoginSettings.LoginState.Current.pasmd5 = "";
            LoginSettings.LoginState.Current.Save();
            mainTool.RefLoginText(true);
        }

        private void OnLoginOk()
        {
            mainTool.RefLoginText(true);
        }

        private CadPointTracking.SelectionTracker selectionTracker;

        public virtual void Initialize()
        {
            string exePath = System.Windows.Forms.Application.ExecutablePath;
            // ProductInfo is set first because the version message and RunUpdate both read it.
            SystemInfo.SystemProbe.ProductInfo = new CoreSYS.Product(CoreSYS.OSEnvironment.RunPath_File(this));
            SystemInfo.SystemProbe.ProductInfo.path = exePath;
            RalvoDor.CadConsole.输出(string.Format(dll.s30670, SystemInfo.SystemProbe.ProductInfo.ProVer_Short));

            timer.Start();
            CheckRegistry();
            GalvaLia.SkyZmq.ClientHost.init();
            // Both callbacks refresh the login text through mainTool.
            GalvaLia.SkyZmq.ClientHost.msg.LoginErrorFunction = new GalvaLia.SkyZmq.SkyClient.DelegateLoginError(this.OnLoginError);
            GalvaLia.SkyZmq.ClientHost.msg.LoginOKFunction = new GalvaLia.SkyZmq.SkyClient.DelegateLoginError(this.OnLoginOk);
            this.selectionTracker = new CadPointTracking.SelectionTracker();

            // Automatic check; isMsg is false here, so its result message is dropped.
            this.RunUpdate(false);
            CoreSYS.Steep.SteepShowXY(dll.s30710, -10000, -10000);
            ShowMainUI();

            // Hidden and docked left first, then shown only when isShowUI is true.
            mainTool.Palette.Visible = false;
            mainTool.Palette.Dock = DockSides.Left;
            if (AppState.Engine.isShowUI)
            {
                mainTool.Palette.Visible = true;
            }
            else { mainTool.Palette.Visible = false; }

            // Milliseconds over 1000d give fractional seconds, e.g. 2350 ms gives 2.35.
            double seconds = timer.ElapsedMilliseconds / 1000d;
            timer.Stop();
            RalvoDor.CadConsole.输出(string.Format(dll.s30722, SystemInfo.SystemProbe.ProductInfo.ProVer_Short, seconds));
        }
        /// <summary>
        /// 显示用户界面
        /// </summary>
        void ShowMainUI()
        {
            // Builds the palette only on the first call; later calls leave visibility to the
            // caller.
            if (mainTool == null)
            {
                mainTool = new MainTool();

                // The palette set hosts mainTool and docks on the left.
                PaletteSet pal = LanveRix.CadUtil.Exp.ui.CreateLanveRix(dll.s30774, dll.s30788, mainTool, DockSides.Left, PaletteSetStyles.NameEditable);
                mainTool.Palette = pal;
                if (!AppState.Engine.isShowUI)
                {
                    pal.Visible = false;
                    RalvoDor.CadConsole.输出(dll.s30800);
                }
            }
        }

        /// <summary>
        /// 启动（CAD 菜单的第一项）：按设置显示面板
        /// </summary>
        [CommandMethod("LXCAD")]
        public void ShowUI()
        {
            ShowMainUI();
            if (AppState.Engine.isShowUI)
            {
                mainTool.Palette.Dock = DockSides.Left;
                mainTool.Palette.Visible = true;
            }
            else
            {
                mainTool.Palette.Visible = false;
                RalvoDor.CadConsole.输出(dll.s30866);
            }
            // Adds a first tab when the list is empty; with one or more tabs nothing is added.
            if (mainTool.tabConX1.TabList.Count == 0)
            {
                mainTool.AddTab();
            }
        }

        public virtual void Terminate()
        {
            // Runs before Kill, because Kill ends the process and no code after it runs.
            WebConView.Exit();

            System.Diagnostics.Process p = System.Diagnostics.Process.GetCurrentProcess();
            p.Kill();
        }
        [CommandMethod("skyid")]
        public void skyid()
        {
            // TagEntity runs in a transaction only when the selected id's OldId is not
            // int.MinValue.
            SelectedEntityTagger id = new SelectedEntityTagger();
            id.id = LanveRix.CadUtil.Exp.sel.SelectObj(dll.s30948);
            if (id.id.OldId != int.MinValue)
            LanveRix.CadUtil.RunInTrans(new LanveRix.CadUtil.ObjMangFunction(id.TagEntity));
        }
        [CommandMethod("ts")]
        public void test()
        {
            mainTool.RefLoginText(true);
        }

        public static DrawJigger9 jigger;

        [CommandMethod("ttt")]
        public static void TestDrawJigger9_Method()
        {
            try
            {
                Database db = Autodesk.AutoCAD.DatabaseServices.HostApplicationServices.WorkingDatabase;
                Editor ed = CadUtil.edit;

                //从用户获取我们绘制图形的左下角
                PromptPointOptions p = new PromptPointOptions(dll.s30968);
                PromptPointResult ppr = ed.GetPoint(p);

                // If the point prompt does not return OK, no jig runs and nothing is drawn.
                if (ppr.Status == PromptStatus.OK)
                {
                    jigger = new DrawJigger9(ppr.Value);    //实例化拖动类
                    // The corners read below are the ones the jig gathered while dragging.
                    ed.Drag(jigger);    //执行拖动

                    //获取鼠标拖动的数据            
                    using (Transaction trans = db.TransactionManager.StartTransaction())
                    {
                        BlockTableRecord record = (BlockTableRecord)trans.GetObject(db.CurrentSpaceId, OpenMode.ForWrite);

                        Polyline ply = new Polyline();
                        ply.SetDatabaseDefaults();  //设置与数据库相关的属性

                        // Each corner becomes vertex i with bulge 0 and start and end width
                        // Plinewid; Z is dropped before TransformBy applies the jig's UCS.
                        for (int i = 0; i < jigger.Corners.Count; i++)
                        {
                            Autodesk.AutoCAD.Geometry.Point3d cor = jigger.Corners[i];

                            //将点转换为2位点
                            Autodesk.AutoCAD.Geometry.Point2d c = new Autodesk.AutoCAD.Geometry.Point2d(cor.X, cor.Y);

                            ply.AddVertexAt(i, c, 0, db.Plinewid, db.Plinewid);
                        }
                        //实现首尾闭合
                        ply.Closed = true;

                        //将拖动得到的数据转换到当前的坐标系中
                        ply.TransformBy(jigger.UCS);

                        //将数据写入数据库
                        record.AppendEntity(ply);
                        trans.AddNewlyCreatedDBObject(ply, true);

                        trans.Commit(); //保存修改
                    }
                }

            }
            catch (System.Exception ex)
            {
                // Any exception is written in full to the command line instead of reaching
                // AutoCAD.
                CadUtil.edit.WriteMessage(ex.ToString());
            }
        }

        [CommandMethod("test")]
        public void skytest()
        {
            Document doc = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument;
            // Side database with no default drawing and no document; the using block disposes it.
            using (Database db = new Database(false, true))
            {
                try
                {
                    // read the dwg file as read only
                    string sFileName = @"D:\WW\Path\t2.dwg";
                    // FileShare.ReadWrite allows opening a file another process has open;
                    // CloseInput(true) loads the whole drawing so it can be read after the file is
                    // closed.
                    db.ReadDwgFile(sFileName, System.IO.FileShare.ReadWrite, false, "");
                    db.CloseInput(true);
                }
                catch (System.Exception)
                {
                    // Any read failure ends the command after this message.
                    doc.Editor.WriteMessage("\nExample: Unable to read drawing file.");
                    return;
                }

                // 之后就可以了正常操作了
                using (Transaction tr = db.TransactionManager.StartTransaction())
                {
                    MessageBox.Show("1");
                    BlockTable bt = tr.GetObject(db.BlockTableId, OpenMode.ForRead) as BlockTable;
                    BlockTableRecord btr = tr.GetObject(bt[BlockTableRecord.ModelSpace], OpenMode.ForRead) as BlockTableRecord;

                    DBObject obj = null;
                    Entity en = null;


                    // Walks model space; objects that are not entities are skipped.
                    foreach (ObjectId id in btr)
                    {
                        obj = tr.GetObject(id, OpenMode.ForRead);

                        if (obj is Entity)
                        {
                            en = obj as Entity;
                        }
                        else
                        {
                            continue;
                        }
                        doc.Editor.WriteMessage("\nhandle:{0},type:{1},layer:{2},color:{3}", en.Id, en.GetType().ToString(), en.Layer, en.Color.ToString());
                    }
                }
            }
        }

        private void OnUpdateDownloaded(string msg)
        {
            // Drops messages unless a manual check set isMsg, then resets it so only one message
            // is shown per check.
            if (!isMsg)
            {
                return;
            }
            isMsg = false;
            // Shows the message later through AddFunOne with 100 rather than inside the download
            // callback.
            LanveRix.CadUtil.Exp.eve.sRun.AddFunOne(new LanriNex.Engine.Exp.SleepRun.RunFun(delegate ()
            {
                LanveRix.CadUtil.Exp.sel.OutMsg(msg);
            }), 100);
        }

        /// <summary>
        /// Keeps the selected id between the prompt and the transaction callback.
        /// </summary>
        private sealed class SelectedEntityTagger
        {
            public ObjectId id;

            internal void TagEntity(object t)
            {
                LanveRix.Engine.CadDatOp.ObjDat obj = new LanveRix.Engine.CadDatOp.ObjDat(LanveRix.CadUtil.GetEn_(id, OpenMode.ForWrite), true, true);
                string value = obj.ExtendedData.GetZDvalue(dll.s57462, "", LanveRix.Engine.CadDatOp.CADCode.字符串);
                // A new GUID is written only when the value is empty or whitespace; an existing
                // value is kept and only reported.
                if (value.Trim() == "")
                {
                    value = Guid.NewGuid().ToString();
                    obj.ExtendedData.SetZDvalue(dll.s57462, value, true, false, LanveRix.Engine.CadDatOp.CADCode.字符串);
                    obj.ExtendedData.SaveObjZD_();
                }
                LanveRix.CadUtil.Exp.sel.OutMsg(dll.s65578 + value);
            }
        }
    }
}
