/*
 * Lists plot devices and a device's paper sizes, then plots rectangular window areas of the
 * current space through an AutoCAD publish engine. CreatePlotInfo turns one SortBox into a
 * validated PlotInfo: a centred window plot, rotated a quarter turn when the box is taller than
 * wide. PrintOne and Print both switch BACKGROUNDPLOT off and wait until no plot is running before
 * creating the engine. They then drive the engine and a progress dialog through the nested
 * begin/end calls. Print emits every box as a page of one document, optionally marking matching
 * tree nodes and calling a callback per page, and returns an error text or an empty string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Collections.Specialized;

using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.PlottingServices;
using Autodesk.AutoCAD.DatabaseServices;

using AcAp = Autodesk.AutoCAD.ApplicationServices.Application;

using LanveRix;
using LanveRix.Engine.CadDatOp;

namespace LanriNex.Engine.Exp
{
    public partial class PrintfOp
    {
        public partial class prDat
        {
            /// <summary>
            /// Text shown to the user; ToString returns it, so list controls display this value.
            /// </summary>
            public string name;
            public string navName;
            public prDat(string name, string navName)
            {
                this.name = name;
                this.navName = navName;
            }
            public override string ToString()
            {
                return name;
            }
        }

        /// <summary>
        /// Canonical media names from the latest GetPageList call, in the same order as its result;
        /// replaced on each call and null before the first.
        /// </summary>
        List<string> zNameS;
        /// <summary>
        /// 选择打印机
        /// </summary>
        /// <returns></returns>
        public List<string> ChooseDeviceAndMedia()
        {
            // Copies the validator's device names into a List, keeping the validator's order.
            List<string> r = new List<string>();
            PlotSettingsValidator psv = PlotSettingsValidator.Current;
            StringCollection devs = psv.GetPlotDeviceList();
            for (int i = 0; i < devs.Count; i++)
            {
                r.Add(devs[i]);
            }
            return r;
        }

        /// <summary>
        /// 获取指定打印机纸张列表
        /// </summary>
        /// <param name="devname"></param>
        /// <returns></returns>
        public List<prDat> GetPageList(string devname)
        {
            PlotSettingsValidator psv = PlotSettingsValidator.Current;
            List<prDat> r = new List<prDat>();
            // Create PlotSettings with default configuration
            using (PlotSettings ps = new PlotSettings(true))
            {
                // Reset on every call, so the field only ever describes the most recent device.
                zNameS = new List<string>();
                // Set the device
                psv.SetPlotConfigurationName(ps, devname, null);
                // Refresh the canonical media name list
                psv.RefreshLists(ps);
                // return the canonical media name list
                StringCollection mName = psv.GetCanonicalMediaNameList(ps);
                for (int i = 0; i < mName.Count; i++)
                {
                    string cname = mName[i];
                    zNameS.Add(cname);
                    // The locale name is fetched by index i from the same refreshed settings, so
                    // it pairs with the canonical name at the same position.
                    string locname = psv.GetLocaleMediaName(ps, i);
                    // The list shows the locale name; navName keeps the canonical name that
                    // SetPlotConfigurationName takes.
                    r.Add(new prDat(locname, cname));
                }
            }
            return r;
        }

        /// <summary>
        /// 单张打印
        /// </summary>
        /// <param name="box"></param>
        /// <param name="printName"></param>
        /// <param name="pageName"></param>
        /// <param name="fileName"></param>
        private void PrintOne(SortBox box, string printName,
            string pageName, string fileName)
        {
            // BACKGROUNDPLOT 0 keeps plotting in the foreground; the loop then polls every 100 ms,
            // with no timeout, until any running plot has finished.
            AcAp.SetSystemVariable("BACKGROUNDPLOT", 0);
            PlotInfo pi = CreatePlotInfo(box, printName, pageName, fileName);
            while (PlotFactory.ProcessPlotState != ProcessPlotState.NotPlotting)
            {
                Thread.Sleep(100);
            }

            using (PlotEngine plotEngine = PlotFactory.CreatePublishEngine())
            using (PlotProgressDialog prDlg = new PlotProgressDialog(false, 1, true))
            {
                // Dialog captions are loaded from the string table by numeric id.
                prDlg.set_PlotMsgString(PlotMessageIndex.DialogTitle, Resources2.StringTable.GetString2(61856));
                prDlg.set_PlotMsgString(PlotMessageIndex.CancelJobButtonMessage, Resources2.StringTable.GetString2(61872));
                prDlg.set_PlotMsgString(PlotMessageIndex.CancelSheetButtonMessage, Resources2.StringTable.GetString2(61884));
                prDlg.set_PlotMsgString(PlotMessageIndex.SheetSetProgressCaption, Resources2.StringTable.GetString2(61896));
                prDlg.set_PlotMsgString(PlotMessageIndex.SheetProgressCaption, Resources2.StringTable.GetString2(61904));

                prDlg.LowerPlotProgressRange = 0;
                prDlg.UpperPlotProgressRange = 100;
                prDlg.PlotProgressPos = 0;
                prDlg.OnBeginPlot();
                prDlg.IsVisible = true;

                // The engine calls must nest in this order: plot, document, page, graphics, and
                // then the matching End calls in reverse.
                plotEngine.BeginPlot(prDlg, null);
                // One copy, plotToFile false, so output goes to the configured device rather than
                // a file.
                plotEngine.BeginDocument(pi, printName, null, 1, false, string.Empty);

                prDlg.OnBeginSheet();
                prDlg.LowerSheetProgressRange = 0;
                prDlg.UpperSheetProgressRange = 100;
                prDlg.SheetProgressPos = 0;

                PlotPageInfo ppi = new PlotPageInfo();
                // true marks this as the last page, since this method plots exactly one sheet.
                plotEngine.BeginPage(ppi, pi, true, null);
                plotEngine.BeginGenerateGraphics(null);
                plotEngine.EndGenerateGraphics(null);
                plotEngine.EndPage(null);

                prDlg.SheetProgressPos = 100;
                prDlg.OnEndSheet();

                plotEngine.EndDocument(null);
                prDlg.PlotProgressPos = 100;
                prDlg.OnEndPlot();
                plotEngine.EndPlot(null);
            }
        }

        /// <summary>
        /// 打印, 范围只是外接矩形
        /// </summary>
        /// <param name="boxs"></param>
        /// <param name="printName"></param>
        /// <param name="pageName"></param>
        /// <param name="fileName"></param>
        /// <param name="tns"></param>
        /// <param name="okImg"></param>
        /// <param name="tree"></param>
        /// <param name="button1"></param>
        /// <param name="fun"></param>
        public string Print(List<SortBox> boxs, string printName, 
            string pageName,string fileName,
            List<TreeNode> tns = null,int okImg = 1,
            CoreUI.SkyTree tree = null, Button button1 = null,
            PrintfOp.FunPrint fun = null)
        {
            // The file name is passed through a path helper before it is used as the document and
            // file name.
            fileName = CoreSYS.OSEnvironment.z防文件路径特殊字符(fileName);

            AcAp.SetSystemVariable("BACKGROUNDPLOT", 0);
            while (PlotFactory.ProcessPlotState != ProcessPlotState.NotPlotting)
            {
                Thread.Sleep(100);
            }

            // Create a Publish (batch plotting) engine 
            PlotEngine plotEngine = PlotFactory.CreatePublishEngine();
            using (plotEngine)
            {
                // Track the plot progress with a Progress dialog
                PlotProgressDialog prDlg = ShowPlotProgress();

                using (prDlg)
                {
                    // This PlotInfo only opens the document; each page gets its own below. boxs
                    // must hold at least one box, or indexing [0] throws.
                    PlotInfo pi = CreatePlotInfo(boxs[0], printName, pageName, fileName);

                    prDlg.OnBeginPlot();
                    prDlg.OnBeginSheet();

                    plotEngine.BeginPlot(null, null);
                    // The document is named by fileName, with one copy and plotToFile false.
                    plotEngine.BeginDocument(pi, fileName
                        , null, 1, false, fileName);

                    // Initiate plotting
                    for (int i = 0; i < boxs.Count; i++)
                    {
                        CadUtil.DoEvents(100);
                        GC.Collect();

                        // Nodes match boxes by index; boxes past tns.Count are plotted without
                        // node updates. EnsureVisible runs whenever tns is given, but the text
                        // suffix is added only when tree is also given.
                        if (tns != null && i < tns.Count)
                        {
                            tns[i].EnsureVisible();
                            if (tree != null)
                            {
                                tns[i].Text = tns[i].Text + "(正在打印...)";
                                tree.SelectedNode = tns[i];
                            }
                            CadUtil.DoEvents(1);
                        }
                        SortBox box = boxs[i];
                        PlotInfo pi1 = CreatePlotInfo(box, printName, pageName, fileName);

                        PlotPageInfo ppi = new PlotPageInfo();
                        bool log3 = false;
                        // Only the final page is flagged as last. For example, with 3 boxes, i = 0
                        // and 1 pass false and i = 2 passes true, telling the engine that no page
                        // follows.
                        if (i == boxs.Count - 1)
                        {
                            log3 = true;
                        }

                        CadUtil.DoEvents(1);
                        plotEngine.BeginPage(ppi, pi1, log3, null);

                        try
                        {
                            CadUtil.DoEvents(100);
                            GC.Collect();
                            plotEngine.BeginGenerateGraphics(null);
                        }
                        catch (Exception e5)
                        {
                            string rr = "打印错误*" + e5.Message;
                            RalvoDor.CadConsole.Print(rr, new object[0]);
                            return rr;
                        }

                        try
                        {
                            CadUtil.DoEvents(100);
                            GC.Collect();
                            plotEngine.EndGenerateGraphics(null);
                        }
                        catch (Exception e5)
                        {
                            string rr = "打印错误*" + e5.Message;
                            RalvoDor.CadConsole.Print(rr, new object[0]);
                            return rr;
                        }

                        CadUtil.DoEvents(1);
                        plotEngine.EndPage(null);

                        if (tns != null && i < tns.Count)
                        {
                            // The finished node shows the okImg icon whether or not it is
                            // selected.
                            tns[i].ImageIndex = okImg;
                            tns[i].SelectedImageIndex = okImg;
                            CadUtil.DoEvents(1);
                        }

                        if (tns != null && i < tns.Count)
                        {
                            tns[i].EnsureVisible();
                            if (tree != null)
                            {
                                // Swaps the "printing" suffix for "printed"; this matches, because
                                // the suffix was added under the same tree != null condition.
                                tns[i].Text = tns[i].Text.Replace("(正在打印...)", "(已打印)"); 
                            }
                            CadUtil.DoEvents(1);
                        }

                        // The optional callback runs once after each page has ended, before the
                        // next box.
                        if (fun != null)
                        {
                            fun();
                        }
                    }

                    // The dialog is finished and released before the engine closes the document
                    // and the plot.
                    prDlg.SheetProgressPos = 100;
                    prDlg.OnEndPlot();
                    prDlg.OnEndSheet();
                    prDlg.Destroy();
                    prDlg.Dispose();

                    plotEngine.EndDocument(null);
                    plotEngine.EndPlot(null);
                }
                plotEngine.Destroy();
                plotEngine.Dispose();
            }
            // An empty string means every page went through; failures always start with the error
            // prefix.
            return "";
        }

        /// <summary>
        /// 打印界面
        /// </summary>
        /// <returns></returns>
        private PlotProgressDialog ShowPlotProgress()
        {
            // Not a preview, one sheet, with a cancel-sheet button shown.
            PlotProgressDialog prDialog = new PlotProgressDialog(false, 1, true);
            prDialog.set_PlotMsgString(PlotMessageIndex.DialogTitle, Resources2.StringTable.GetString2(61914));
            prDialog.set_PlotMsgString(PlotMessageIndex.CancelJobButtonMessage, Resources2.StringTable.GetString2(61872));
            prDialog.set_PlotMsgString(PlotMessageIndex.CancelSheetButtonMessage, Resources2.StringTable.GetString2(61884));
            prDialog.set_PlotMsgString(PlotMessageIndex.SheetSetProgressCaption, Resources2.StringTable.GetString2(61896));
            prDialog.set_PlotMsgString(PlotMessageIndex.SheetProgressCaption, Resources2.StringTable.GetString2(61904));

            prDialog.LowerPlotProgressRange = 0;
            prDialog.UpperPlotProgressRange = 100;
            prDialog.PlotProgressPos = 0;

            // Kept hidden; the caller works with the dialog without showing it.
            prDialog.IsVisible = false;

            return prDialog;
        }

        /// <summary>
        /// 创建打印信息
        /// </summary>
        /// <param name="box"></param>
        /// <param name="printName"></param>
        /// <param name="pageName"></param>
        /// <param name="fileName"></param>
        /// <returns></returns>
        private PlotInfo CreatePlotInfo(SortBox box, 
            string printName, string pageName, string fileName)
        {
            PlotInfo pi = new PlotInfo();
            // Works on the working database inside its own transaction. It only reads, so it ends
            // without Commit.
            CadUtil.RunInTrans(z =>
            {
                Database db = HostApplicationServices.WorkingDatabase;
                using (Transaction t = db.TransactionManager.StartTransaction())
                {
                    // Attach the Layout object to the PlotInfo
                    BlockTableRecord b = 
                        (BlockTableRecord)t.GetObject(db.CurrentSpaceId, OpenMode.ForRead);
                    Layout l = (Layout)t.GetObject(b.LayoutId,
                                OpenMode.ForRead);

                    // The plot targets the layout that owns the current space, either model space
                    // or a paper-space layout.
                    pi.Layout = b.LayoutId;

                    // Set the device and media name on PlotConfigInfo
                    pi.OverrideSettings = new PlotSettings(l.ModelType);

                    PlotSettingsValidator psv = PlotSettingsValidator.Current;

                    PlotSettings ps = pi.OverrideSettings;
                    // pageName should be a canonical media name, such as prDat.navName from
                    // GetPageList, not the localized display name.
                    psv.SetPlotConfigurationName(ps, printName,pageName);

                    // Set the plot type
                    psv.SetPlotWindowArea(ps, new Extents2d(box.BotLeft, box.TopRight));
                    psv.SetPlotType(
                         ps, PlotType.Window);

                    psv.SetPlotCentered(
                      ps, true);

                    // Portrait boxes are turned a quarter turn. A box 420 wide and 297 high plots
                    // at 0°; a box 297 wide and 420 high plots at 90°; a square box stays at 0°.
                    PlotRotation r = PlotRotation.Degrees000;

                    if (box.Width < box.Height)
                    {
                        r = PlotRotation.Degrees090;
                    }

                    psv.SetPlotRotation(ps, r);

                    pi.OverrideSettings = ps;
                    // Validating with MatchEnabled lets the validator match the requested media
                    // while completing the PlotInfo before it is returned.
                    PlotInfoValidator piv = new PlotInfoValidator();
                    piv.MediaMatchingPolicy = MatchingPolicy.MatchEnabled;
                    piv.Validate(pi);
                }
            });
            return pi;
        }

        /// <summary>
        /// Signature of the per-page callback that Print takes as fun.
        /// </summary>
        public delegate void FunPrint();
    }
}
