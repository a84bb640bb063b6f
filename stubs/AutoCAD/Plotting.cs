// Stand-in for the AutoCAD .NET API, namespaces Autodesk.AutoCAD.PlottingServices and the layout and
// plot settings of DatabaseServices (not Autodesk code). The devices are the two file writers AutoCAD
// ships (and the printers the system knows); every page plotted is drawn to a PNG file: beside the
// file named in BeginDocument ("NAME-1.png", "NAME-2.png", ...), or in the temp folder when no file
// is named. The command line reports each page written.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public enum PlotType { Display = 0, Extents = 1, Limits = 2, View = 3, Window = 4, Layout = 5 }
    public enum PlotRotation { Degrees000 = 0, Degrees090 = 1, Degrees180 = 2, Degrees270 = 3 }
    public enum PlotPaperUnit { Inches = 0, Millimeters = 1, Pixels = 2 }
    public enum StdScaleType { ScaleToFit = 0, StdScale1To1 = 16 }

    [Serializable]
    public partial struct Extents2d
    {
        public Extents2d(Point2d min, Point2d max) { MinPoint = min; MaxPoint = max; }
        public Extents2d(double minX, double minY, double maxX, double maxY) : this(new Point2d(minX, minY), new Point2d(maxX, maxY)) { }
        public Point2d MinPoint { get; }
        public Point2d MaxPoint { get; }
    }

    [Serializable]
    public partial class PlotSettings : DBObject
    {
        public PlotSettings(bool modelType) { ModelType = modelType; }
        public bool ModelType { get; internal set; }
        public string PlotSettingsName { get; set; } = "";
        public string PlotConfigurationName { get; internal set; } = "None";
        public string CanonicalMediaName { get; internal set; } = "";
        public PlotType PlotType { get; internal set; } = PlotType.Display;
        public bool PlotCentered { get; internal set; }
        public PlotRotation PlotRotation { get; internal set; }
        public Extents2d PlotWindowArea { get; internal set; }
        public PlotPaperUnit PlotPaperUnits { get; internal set; } = PlotPaperUnit.Millimeters;
        public StdScaleType StdScaleType { get; internal set; }
        public bool UseStandardScale { get; internal set; }
        public string CurrentStyleSheet { get; internal set; } = "";
        public bool ScaleLineweights { get; set; }
        public bool PrintLineweights { get; set; } = true;
        public bool PlotHidden { get; set; }
        public bool PlotPlotStyles { get; set; } = true;
        public Point2d PlotPaperSize { get { var m = PlotSettingsValidator.PaperOf(CanonicalMediaName); return new Point2d(m.Width, m.Height); } }
        public void CopyFrom(PlotSettings o)
        {
            PlotConfigurationName = o.PlotConfigurationName; CanonicalMediaName = o.CanonicalMediaName; PlotType = o.PlotType; PlotCentered = o.PlotCentered;
            PlotRotation = o.PlotRotation; PlotWindowArea = o.PlotWindowArea; PlotPaperUnits = o.PlotPaperUnits; StdScaleType = o.StdScaleType;
            UseStandardScale = o.UseStandardScale; CurrentStyleSheet = o.CurrentStyleSheet;
        }
    }

    /// <summary>A layout (Model or a paper layout) with its plot settings.</summary>
    [Serializable]
    public partial class Layout : PlotSettings
    {
        public Layout() : base(false) { }
        public string LayoutName { get; set; } = "";
        public int TabOrder { get; set; }
        public bool TabSelected { get; set; }
        public ObjectId BlockTableRecordId { get; set; }
        public void Initialize() { }
        /// <summary>
        /// Always empty here, where AutoCAD returns the ids of the layout's viewports. Initialize
        /// likewise creates nothing.
        /// </summary>
        public ObjectIdCollection GetViewports() { return new ObjectIdCollection(); }
    }

    /// <summary>Checks and sets a plot's device and paper. The stand-in's devices and their papers (ISO sizes, in mm).</summary>
    public partial class PlotSettingsValidator
    {
        public static PlotSettingsValidator Current { get; } = new PlotSettingsValidator();
        static readonly string[] files = { "DWG To PDF.pc3", "PublishToWeb PNG.pc3" };
        static readonly Dictionary<string, SizeF> papers = new Dictionary<string, SizeF>
        {
            { "A4", new SizeF(297, 210) }, { "A3", new SizeF(420, 297) }, { "A2", new SizeF(594, 420) }, { "A1", new SizeF(841, 594) }, { "A0", new SizeF(1189, 841) }
        };
        static string Canonical(string a, SizeF s) { return string.Format(CultureInfo.InvariantCulture, "ISO_full_bleed_{0}_({1:0.00}_x_{2:0.00}_MM)", a, s.Width, s.Height); }
        /// <summary>The paper size (mm) a canonical media name gives, e.g. "ISO_full_bleed_A4_(297.00_x_210.00_MM)".</summary>
        internal static SizeF PaperOf(string media)
        {
            var m = Regex.Match(media ?? "", @"([\d.]+)_x_([\d.]+)_(MM|Inches)", RegexOptions.IgnoreCase);
            if (!m.Success) return new SizeF(297, 210);
            float k = m.Groups[3].Value.Equals("MM", StringComparison.OrdinalIgnoreCase) ? 1 : 25.4f;
            return new SizeF(float.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture) * k, float.Parse(m.Groups[2].Value, CultureInfo.InvariantCulture) * k);
        }
        public StringCollection GetPlotDeviceList()
        {
            var r = new StringCollection { "None" };
            r.AddRange(files);
            try { foreach (string p in System.Drawing.Printing.PrinterSettings.InstalledPrinters) r.Add(p); } catch (System.Exception) { }
            return r;
        }
        /// <summary>
        /// A fixed list here, where AutoCAD lists the plot style tables found in its plot styles
        /// folder.
        /// </summary>
        public StringCollection GetPlotStyleSheetList() { return new StringCollection { "acad.ctb", "monochrome.ctb" }; }
        /// <summary>
        /// Does nothing here, where AutoCAD rereads the device and media lists for the settings.
        /// </summary>
        public void RefreshLists(PlotSettings ps) { }
        public StringCollection GetCanonicalMediaNameList(PlotSettings ps)
        {
            var r = new StringCollection();
            if (ps.PlotConfigurationName != "None") foreach (var p in papers) r.Add(Canonical(p.Key, p.Value));
            return r;
        }
        public string GetLocaleMediaName(PlotSettings ps, int index)
        {
            var c = GetCanonicalMediaNameList(ps)[index];
            return c.Replace("_(", " (").Replace("_MM)", " mm)").Replace('_', ' ');
        }
        public string GetLocaleMediaName(PlotSettings ps, string canonicalName)
        {
            var l = GetCanonicalMediaNameList(ps);
            return GetLocaleMediaName(ps, l.IndexOf(canonicalName));
        }
        public void SetPlotConfigurationName(PlotSettings ps, string device, string media)
        {
            if (!GetPlotDeviceList().Contains(device)) throw new Runtime.Exception(ErrorStatus.InvalidInput, "eInvalidInput");
            ps.PlotConfigurationName = device;
            if (media == null) return;
            var l = GetCanonicalMediaNameList(ps);
            if (!l.Contains(media)) throw new Runtime.Exception(ErrorStatus.InvalidInput, "eInvalidInput");
            ps.CanonicalMediaName = media;
        }
        public void SetCanonicalMediaName(PlotSettings ps, string media) { SetPlotConfigurationName(ps, ps.PlotConfigurationName, media); }
        public void SetPlotType(PlotSettings ps, PlotType type) { ps.PlotType = type; }
        public void SetPlotCentered(PlotSettings ps, bool centered) { ps.PlotCentered = centered; }
        public void SetPlotRotation(PlotSettings ps, PlotRotation rotation) { ps.PlotRotation = rotation; }
        public void SetPlotWindowArea(PlotSettings ps, Extents2d window) { ps.PlotWindowArea = window; }
        public void SetPlotPaperUnits(PlotSettings ps, PlotPaperUnit units) { ps.PlotPaperUnits = units; }
        public void SetStdScaleType(PlotSettings ps, StdScaleType type) { ps.StdScaleType = type; }
        public void SetUseStandardScale(PlotSettings ps, bool use) { ps.UseStandardScale = use; }
        public void SetCurrentStyleSheet(PlotSettings ps, string sheet) { ps.CurrentStyleSheet = sheet; }
        public void SetZoomToPaperOnUpdate(PlotSettings ps, bool zoom) { }
    }
}

namespace Autodesk.AutoCAD.PlottingServices
{
    public enum ProcessPlotState { NotPlotting = 0, ForegroundPlotting = 1, BackgroundPlotting = 2 }
    public enum PlotMessageIndex { DialogTitle = 0, CancelJobButtonMessage = 1, CancelSheetButtonMessage = 2, SheetSetProgressCaption = 3, SheetProgressCaption = 4, Status = 5 }
    [Flags]
    public enum PreviewEngineFlags { Plot = 1, NextSheet = 2, PreviousSheet = 4 }
    public enum MatchingPolicy { MatchDisabled = 1, MatchEnabled = 2, MatchEnabledCustom = 3, MatchEnabledTmpCustom = 4 }

    public static partial class PlotFactory
    {
        internal static int running;
        public static ProcessPlotState ProcessPlotState { get { return running > 0 ? ProcessPlotState.ForegroundPlotting : ProcessPlotState.NotPlotting; } }
        public static PlotEngine CreatePublishEngine() { return new PlotEngine(); }
        public static PlotEngine CreatePreviewEngine(int flags) { return new PlotEngine(); }
    }

    /// <summary>What to plot: the layout, and settings that override the layout's own.</summary>
    public partial class PlotInfo : DisposableWrapper
    {
        public ObjectId Layout { get; set; }
        public PlotSettings OverrideSettings { get; set; }
        public PlotSettings ValidatedSettings { get; internal set; }
        public string DeviceOverride { get; set; }
        public bool IsValidated { get { return ValidatedSettings != null; } }
        /// <summary>The settings the plot uses: the layout's, with the overrides over them.</summary>
        internal PlotSettings Settings
        {
            get
            {
                if (ValidatedSettings != null) return ValidatedSettings;
                if (OverrideSettings != null) return OverrideSettings;
                return Layout.IsNull ? new PlotSettings(true) : (PlotSettings)Layout.GetObject(OpenMode.ForRead);
            }
        }
    }

    public partial class PlotInfoValidator : DisposableWrapper
    {
        public MatchingPolicy MediaMatchingPolicy { get; set; }
        public void Validate(PlotInfo info)
        {
            var s = info.Settings;
            if (string.IsNullOrEmpty(s.PlotConfigurationName) || s.PlotConfigurationName == "None") throw new Runtime.Exception(ErrorStatus.InvalidInput, "eInvalidInput");
            info.ValidatedSettings = s;
        }
    }

    public partial class PlotPageInfo : DisposableWrapper
    {
        public int EntityCount { get; internal set; }
    }

    public partial class PlotConfig : DisposableWrapper { }

    /// <summary>Plots pages: each page is drawn to a PNG file (see the top of this file).</summary>
    public partial class PlotEngine : DisposableWrapper
    {
        string docName, file;
        int page;
        PlotInfo current;
        PlotPageInfo pageInfo;
        public bool IsBackgroundPlotting { get { return false; } }
        public void BeginPlot(PlotProgressDialog dialog, object parameters) { PlotFactory.running++; }
        public void BeginDocument(PlotInfo info, string documentName, object parameters, int copies, bool plotToFile, string fileName)
        {
            // The copies and plotToFile arguments are ignored. A PNG is written for every page
            // even when plotToFile is false, where AutoCAD sends the job to the device.
            docName = documentName; file = fileName; page = 0;
        }
        public void BeginPage(PlotPageInfo pageInfo, PlotInfo info, bool lastPage, object parameters) { current = info; this.pageInfo = pageInfo; page++; }
        public void BeginGenerateGraphics(object parameters) { }
        /// <summary>Draws the page: the window (or the drawing's extents) fitted to the paper, turned as the settings say.</summary>
        public void EndGenerateGraphics(object parameters)
        {
            var s = current.Settings;
            var db = current.Layout.IsNull ? ApplicationServices.Application.DocumentManager.MdiActiveDocument.Database : current.Layout.Database;
            var paper = PlotSettingsValidator.PaperOf(s.CanonicalMediaName);
            bool turn = s.PlotRotation == PlotRotation.Degrees090 || s.PlotRotation == PlotRotation.Degrees270;
            const float pxPerMm = 96 / 25.4f;
            int w = (int)((turn ? paper.Height : paper.Width) * pxPerMm), h = (int)((turn ? paper.Width : paper.Height) * pxPerMm);
            var win = s.PlotWindowArea;
            Extents3d area = s.PlotType == PlotType.Window && win.MaxPoint.X > win.MinPoint.X
                ? new Extents3d(new Point3d(win.MinPoint.X, win.MinPoint.Y, 0), new Point3d(win.MaxPoint.X, win.MaxPoint.Y, 0))
                : new Extents3d(db.Extmin, db.Extmax);
            string dir = string.IsNullOrEmpty(file) ? System.IO.Path.Combine(System.IO.Path.GetTempPath(), "AcadHost-plot") : System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(file));
            System.IO.Directory.CreateDirectory(dir);
            string name = System.IO.Path.GetFileNameWithoutExtension(string.IsNullOrEmpty(file) ? docName ?? "plot" : file);
            string path = System.IO.Path.Combine(dir, name + "-" + page + ".png");
            using (var bmp = new Bitmap(Math.Max(1, w), Math.Max(1, h)))
            {
                using (var g = Graphics.FromImage(bmp))
                {
                    g.Clear(Color.White);
                    int n = AcadStandIn.Render.Draw(g, db, area, new Rectangle(0, 0, bmp.Width, bmp.Height), true);
                    if (pageInfo != null) pageInfo.EntityCount = n;
                }
                bmp.Save(path, System.Drawing.Imaging.ImageFormat.Png);
            }
            AcadStandIn.CommandLine.Write("[plot] " + s.PlotConfigurationName + " page " + page + " -> " + path + "\n");
        }
        public void EndPage(object parameters) { current = null; }
        public void EndDocument(object parameters) { }
        public void EndPlot(object parameters) { if (PlotFactory.running > 0) PlotFactory.running--; }
        public void Destroy() { }
    }

    /// <summary>The progress window of a plot: the stand-in keeps its texts and positions, it shows nothing.</summary>
    public partial class PlotProgressDialog : DisposableWrapper
    {
        readonly Dictionary<PlotMessageIndex, string> messages = new Dictionary<PlotMessageIndex, string>();
        public PlotProgressDialog(bool isPreview, int numberOfSheets, bool showCancelSheetButton) { }
        public void set_PlotMsgString(PlotMessageIndex index, string text) { messages[index] = text; }
        public string get_PlotMsgString(PlotMessageIndex index) { string t; return messages.TryGetValue(index, out t) ? t : ""; }
        public int LowerPlotProgressRange { get; set; }
        public int UpperPlotProgressRange { get; set; }
        public int PlotProgressPos { get; set; }
        public int LowerSheetProgressRange { get; set; }
        public int UpperSheetProgressRange { get; set; }
        public int SheetProgressPos { get; set; }
        public bool IsVisible { get; set; }
        /// <summary>
        /// Never true here, so a loop that checks for cancelling always runs to the end. In AutoCAD
        /// these become true when the user cancels.
        /// </summary>
        public bool IsPlotCancelled { get { return false; } }
        public bool IsSheetCancelled { get { return false; } }
        public string StatusMsgString { get; set; }
        public void OnBeginPlot() { }
        public void OnEndPlot() { }
        public void OnBeginSheet() { }
        public void OnEndSheet() { }
        public void Destroy() { }
    }
}
