using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Autodesk.AutoCAD.DatabaseServices;
using BellaLor;
using LanveRix;
using LanveRix.Engine.CadDatOp;
using LanriNex.CADBase.Tool.ZJDraw.CuttingConf;
using RalvoDor._3输出.导航.MapForm;
using RalvoDor.SuperZJ;
using TDQQ.s9.ZDTConfig;
using Xunit;
using Point3d2 = ValneBex.GisBase.V3d;
using AcApp = Autodesk.AutoCAD.ApplicationServices.Application;

namespace LanriNex.Tests
{
    /// <summary>
    /// Parcel-map cutting (宗地图切割) and its label-placement settings, run in-process on a drawing made in the
    /// run, the plug-in started as the host starts it. The settings windows are driven as a user drives them:
    /// their buttons open the dialogs, the dialogs' controls are filled and their OK buttons pressed. The batch cut
    /// runs through the host as a user runs it: LXZJSET (frame template, settings palette), LXZJQG (parcels, where
    /// the sheets go), LIST of what it drew.
    /// </summary>
    public class CuttingTests : IClassFixture<EngineTests.Start>, IDisposable
    {
        public CuttingTests(EngineTests.Start start) { }

        internal static Autodesk.AutoCAD.ApplicationServices.Document before;
        // the drawing the other tests work in is current again afterwards
        public void Dispose() { if (before != null) AcApp.DocumentManager.MdiActiveDocument = before; }

        class Host : Form { }

        // Two parcels side by side on layer 宗地 with their ZD fields, in a new drawing.
        internal static List<ObjectId> TwoParcels()
        {
            before = AcApp.DocumentManager.MdiActiveDocument;
            AcApp.DocumentManager.Add("");
            var ids = new List<ObjectId>();
            CadUtil.RunInTrans(t =>
            {
                CadUtil.TabOps.layer.CreateLayer_(new[] { "宗地" });
                ids.Add(Parcel("001", "张三", 0, 0, 100, 0, 100, 50, 0, 50));
                ids.Add(Parcel("002", "李四", 100, 0, 180, 0, 180, 50, 100, 50));
            });
            return ids;
        }

        static ObjectId Parcel(string code, string owner, params double[] xy)
        {
            var ps = new List<Point3d2>();
            for (int i = 0; i < xy.Length; i += 2) ps.Add(new Point3d2(xy[i], xy[i + 1]));
            ObjDat o = ObjDat.CreatePolyline_(ps, 7, "宗地", true);
            o.ExtendedData.SetZDvalue("ZDDM", code, true, false, CADCode.字符串);
            o.ExtendedData.SetZDvalue("QLR", owner, true, false, CADCode.字符串);
            o.ExtendedData.SaveObjZD_();
            return o.en.ObjectId;
        }

        internal static zdCachOp Cache()
        {
            var zd = new zdCachOp { dats = new List<zdCachDat>() };
            CadUtil.RunInTrans(t => zd.ReadToCAD());
            return zd;
        }

        static void Cut(List<ObjectId> ids, ZJConf conf)
        {
            CadUtil.RunInTrans(t => SuperZJ.RunZJ(ids.Select(id => new ObjDat(CadUtil.GetDB_(id), true, true)).ToList(), conf));
        }

        // The texts of the drawing: (layer, text, x, y).
        static List<Tuple<string, string, double, double>> Texts()
        {
            var db = AcApp.DocumentManager.MdiActiveDocument.Database;
            var r = new List<Tuple<string, string, double, double>>();
            using (var tr = db.TransactionManager.StartTransaction())
            {
                var bt = (BlockTable)tr.GetObject(db.BlockTableId, OpenMode.ForRead);
                foreach (ObjectId id in (BlockTableRecord)tr.GetObject(bt[BlockTableRecord.ModelSpace], OpenMode.ForRead))
                    if (tr.GetObject(id, OpenMode.ForRead) is DBText t)
                        r.Add(Tuple.Create(t.Layer, t.TextString, t.Position.X, t.Position.Y));
            }
            return r;
        }

        internal static ZJConf Empty()
        {
            var c = new ZJConf();
            c.FromMoveBaseList(new List<MoveBase>());
            return c;
        }

        // Runs show (which opens a modal window) and acts on each modal window as it comes up, in order.
        internal static void Drive(Action show, params Tuple<string, Action<Form>>[] steps)
        {
            int i = 0;
            Exception err = null;
            Form seen = null;
            var start = DateTime.Now;
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                var open = Application.OpenForms.Cast<Form>().Where(f => f.Visible && f.Modal).ToList();
                if (err != null || (DateTime.Now - start).TotalSeconds > 60) { open.ForEach(f => f.Close()); return; }
                if (i >= steps.Length || open.Count == 0 || open.Last().GetType().Name != steps[i].Item1) return;
                var top = open.Last();
                // acted on only once it has stayed on top for a whole tick: the window that just closed
                // may still be handing its result back to the one under it
                if (top != seen) { seen = top; return; }
                seen = null;
                var step = steps[i++];
                // acted on after the tick returns, so that a dialog this opens gets ticks of its own
                top.BeginInvoke((Action)(() => { try { step.Item2(top); } catch (Exception x) { err = x; } }));
            };
            timer.Start();
            try { show(); }
            finally { timer.Stop(); timer.Dispose(); }
            if (err != null) throw new Exception("step " + i, err);
            Assert.Equal(steps.Length, i);
        }

        internal static Tuple<string, Action<Form>> On(string form, Action<Form> act) { return Tuple.Create(form, act); }

        static IEnumerable<Control> All(Control c) { foreach (Control x in c.Controls) { yield return x; foreach (var y in All(x)) yield return y; } }
        internal static void Click(Control c, string text) { var b = All(c).OfType<Button>().FirstOrDefault(x => x.Text == text); if (b == null) throw new Exception(text + " not in " + string.Join(",", All(c).OfType<Button>().Select(x => x.Text))); b.PerformClick(); }
        internal static Control Of(Control c, string type) { return All(c).First(x => x.GetType().Name == type); }
        internal static void Set(Control c, string field, string text)
        {
            var f = c.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            ((Control)f.GetValue(c)).Text = text;
        }

        // The single-line label window, filled for a label of FIELD on the parcel's centre.
        static Action<Form> SingleLabel(string field)
        {
            return f =>
            {
                var a = Of(f, "AnchorSettingsPanel");
                Set(a, "layerCombo", "宗地"); Set(a, "conditionCombo", "总是"); Set(a, "referenceCombo", "图形");
                Set(a, "positionCombo", "定位点"); Set(a, "alignCombo", "居中");
                var t = Of(f, "TextStyleSettingsControl");
                Set(t, "annotationCombo", field); Set(t, "fontCombo", "Standard"); Set(t, "sizeTextBox", "2");
                Set(t, "colorCombo", "白"); Set(t, "layerCombo", "注记");
                Click(f, "确定");
            };
        }

        [Fact]
        public void SuperZJFormLabelsEachSelectedParcelWithTheSettingsItsWindowsSaved()
        {
            var ids = TwoParcels();
            var zd = Cache();
            var form = new SuperZJForm(zd, Empty());
            Drive(() => form.ShowDialog(),
                On("SuperZJForm", f => Click(f, "单行注记")),
                On("Move1ConfigForm", SingleLabel("[ZDDM]")),
                On("SuperZJForm", f => Click(f, "确定")));
            Assert.Single(form.okconf.单行注记);
            Cut(ids, form.okconf);
            var texts = Texts().Where(t => t.Item1 == "注记").ToList();
            Assert.Equal(new[] { "001", "002" }, texts.Select(t => t.Item2).OrderBy(x => x));
            // each label sits on its own parcel
            Assert.InRange(texts.Single(t => t.Item2 == "001").Item3, 0, 100);
            Assert.InRange(texts.Single(t => t.Item2 == "002").Item3, 100, 180);

            // The saved settings, opened again in the form and edited, change the next cut.
            var again = new SuperZJForm(zd, form.okconf);
            var item = form.okconf.单行注记[0];
            var draw = typeof(SuperZJForm).GetField("zjDraw", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(again);
            draw.GetType().GetField("SelectedItem")?.SetValue(draw, item);
            draw.GetType().GetProperty("SelectedItem")?.SetValue(draw, item);
            var edit = typeof(SuperZJForm).GetMethod("editToolStripMenuItem_Click", BindingFlags.Instance | BindingFlags.NonPublic);
            Drive(() => again.ShowDialog(),
                On("SuperZJForm", f => edit.Invoke(f, new object[] { null, null })),
                On("Move1ConfigForm", SingleLabel("[QLR]")),
                On("SuperZJForm", f => Click(f, "确定")));
            Cut(ids, again.okconf);
            Assert.Equal(new[] { "001", "002", "张三", "李四" }, Texts().Where(t => t.Item1 == "注记").Select(t => t.Item2).OrderBy(x => x));
        }
    
        [Fact]
        public void MapConfigViewOpensEachLabelSettingsWindowAndKeepsWhatItSaves()
        {
            TwoParcels();
            var view = new MapConfigView();
            var host = new Host { ClientSize = new System.Drawing.Size(1181, 777) };
            host.Controls.Add(view);
            view.init(Cache(), new List<string> { "宗地" }, new SortBox(new[] { new Point3d2(0, 0), new Point3d2(297, 210) }), new SortBox(new[] { new Point3d2(10, 10), new Point3d2(287, 200) }));
            var windows = new[]
            {
                Tuple.Create("单行注记", "Move1ConfigForm"), Tuple.Create("面积注记设置", "MultiMoveForm"), Tuple.Create("界址点", "MoveForm"),
                Tuple.Create("沿线注记", "MoveDisConfigForm"), Tuple.Create("分数注记", "MoveConfigForm"), Tuple.Create("分数面积注记", "MoveMapForm"),
                Tuple.Create("表格", "TableConfigDialog"), Tuple.Create("裁剪样式", "StyleConfigDialog"),
            };
            var steps = new List<Tuple<string, Action<Form>>>();
            foreach (var w in windows)
            {
                steps.Add(On("Host", f => Click(f, w.Item1)));
                steps.Add(On(w.Item2, f => f.Close()));
            }
            steps.Add(On("Host", f => Click(f, "单行注记")));
            steps.Add(On("Move1ConfigForm", SingleLabel("[QLR]")));
            steps.Add(On("Host", f => f.Close()));
            Drive(() => host.ShowDialog(), steps.ToArray());
            // The window confirmed last added its label; the view's settings carry it, as the cut reads them.
            var dat = view.UIToObj();
            Assert.Equal("[QLR]", dat.单行注记.Single().注记.注记内容);
            Assert.Equal("宗地", dat.单行注记.Single().定位.作用图层);
            Assert.Single(dat.ZJToUI());
        }

        [Fact]
        public void BoundaryPointSettingsWithABlockButNoFillComeBackAsSaved()
        {
            // the block box's handler ticks the fill and skip-circle boxes; a loaded setting keeps its own values
            var panel = (Control)Activator.CreateInstance(typeof(ZJ_JZDConfig).Assembly.GetType("CuttingConfig.CuttingConfigPanel"), true);
            var saved = new ZJ_JZDConfig { 是否块参照绘制 = true, 块参照ID = "J1" };
            panel.GetType().GetMethod("ApplyConfig").Invoke(panel, new object[] { saved });
            var back = (ZJ_JZDConfig)panel.GetType().GetMethod("GetConfig").Invoke(panel, null);
            Assert.True(back.是否块参照绘制);
            Assert.False(back.绘制内部填充 || back.圆圈不绘制);
            panel.Dispose();
        }

        [Fact]
        public void AnEmptySelectionOrAnEmptyLayoutCutsNothing()
        {
            var ids = TwoParcels();
            var form = new SuperZJForm(Cache(), Empty());
            // 确定 with no label refuses and leaves okconf unset
            Drive(() => form.ShowDialog(), On("SuperZJForm", f => { Click(f, "确定"); f.Close(); }));
            Assert.Null(form.okconf);
            int before = Texts().Count;
            var conf = Empty();
            var m1 = new Move1Config();
            m1.定位 = new LanriNex.CADBase.Tool.ZJDraw.CuttingConf.AnchorConfig { 作用图层 = "宗地", 生效条件 = "总是", 定位参考 = "图形", 绘制位置 = "定位点", 对齐方式 = "居中" };
            m1.注记 = new TextStyleConfig { 注记内容 = "[ZDDM]", 字体样式 = "Standard", 字体大小 = 2, 字体颜色 = "白", 绘制图层 = "注记" };
            conf.单行注记.Add(m1);
            Cut(new List<ObjectId>(), conf);
            Assert.Equal(before, Texts().Count);
            // a label for another layer is not drawn on these parcels
            m1.定位.作用图层 = "道路";
            Cut(ids, conf);
            Assert.Equal(before, Texts().Count);
        }

        // Parcels A001 and A002 side by side and A003 beside them on layer 0, each with its 宗地代码, and at 1000,0 a
        // frame template: the outer frame 210 × 297, the inner frame 20 in, the parcel's code and the sheet number above it.
        internal static readonly string[] Sheets =
        {
            "@close", "PLINE", "0,0", "100,0", "100,60", "0,60", "C", "@xdata 0,30 宗地代码 A001",
            "PLINE", "100,0", "180,0", "180,60", "100,60", "C", "@xdata 140,0 宗地代码 A002",
            "PLINE", "180,0", "260,0", "260,60", "180,60", "C", "@xdata 260,30 宗地代码 A003",
            "PLINE", "1000,0", "1210,0", "1210,297", "1000,297", "C", "PLINE", "1020,20", "1190,20", "1190,277", "1020,277", "C",
            "TEXT", "1030,285", "5", "0", "[宗地代码]", "TEXT", "1150,285", "5", "0", "[图幅序号]/[图幅总数]",
            "LXZJSET", "W 990,-10 1220,300", "", "@set MapCutLayer 0,0",
        };

        // The palette's single-line label window: TEXT of SIZE on the main parcel's centre.
        internal static string[] MainLabel(string text, string size)
        {
            return new[] { "@click 单行注记", "@set layerCombo 0", "@set conditionCombo 仅对主图形有效", "@set referenceCombo 图形", "@set positionCombo 定位点",
                "@set alignCombo 居中", "@set comboBox2 " + text, "@set comboBox1 Standard", "@set txtCoor " + size, "@click 确定" };
        }

        internal static string Run(params string[][] parts) { return HostRun.Script(parts.SelectMany(p => p).Concat(new[] { "@list ALL" }).ToArray()).Replace("\r", ""); }

        [Fact]
        public void BatchCutGivesEachParcelASheetWithItsFrameNumberNeighboursClippedAtTheFrameAndItsLabel()
        {
            var list = Run(Sheets, MainLabel("[宗地代码]", "3"), new[] { "LXZJQG", "W -10,-10 185,70", "", "0,-100" },
                MainLabel("第[图幅序号]幅", "2"), new[] { "LXZJQG", "0,30", "", "300,-100" });
            // a copy of the template per sheet, one under the other, its texts filled from the sheet's parcel and number
            Assert.Contains("Vertices = (0,-397) (210,-397) (210,-100) (0,-100)", list);
            Assert.Contains("Vertices = (0,-694) (210,-694) (210,-397) (0,-397)", list);
            Assert.Contains("Text = \"A001\"  Position = (30,-112)", list);
            Assert.Contains("Text = \"1/2\"  Position = (150,-112)", list);
            Assert.Contains("Text = \"A002\"  Position = (30,-409)", list);
            Assert.Contains("Text = \"2/2\"  Position = (150,-409)", list);
            // A001 scaled into the inner frame, its neighbour A002 cut off at the frame's edge (x = 190)
            Assert.Matches("\"_0_主图形\"  Handle = \\w+  Color = 256  Closed  Length = 437.7565  Area = 11228.3643  Vertices = \\(36.6005,-289.5397\\) \\(173.3995,-289.5397\\)", list);
            Assert.Matches("\"_0_其他\"  Handle = \\w+  Color = 256  Open  Length = 115.2804  Area = 1362.562  Vertices = \\(190,-207.4603\\) \\(173.3995,-207.4603\\) \\(173.3995,-289.5397\\) \\(190,-289.5397\\)", list);
            // on A002's sheet both neighbours are cut, at either edge
            Assert.Contains("Open  Length = 134.1577  Area = 1431.7648  Vertices = (20,-599.2634)", list);
            Assert.Contains("Open  Length = 134.1577  Area = 1431.7648  Vertices = (190,-491.7366)", list);
            // the label on the main parcel only
            Assert.Contains("Height = 3  Text = \"A001\"  Position = (100.8,-250)", list);
            Assert.Contains("Height = 3  Text = \"A002\"  Position = (100.8,-547)", list);
            Assert.DoesNotContain("Text = \"A003\"", list);
            // the label added in the window afterwards is drawn by the next cut (one sheet: 1/1), not before
            Assert.Contains("Text = \"1/1\"  Position = (450,-112)", list);
            Assert.Single(Regex.Matches(list, "Height = 2  Text = \"第1幅\""));
        }

        [Fact]
        public void ACutNeedsTheFrameAndAParcelAndFitsAParcelWiderThanTheFrame()
        {
            var list = Run(new[]
            {
                "@close", "PLINE", "0,0", "1000,0", "1000,20", "0,20", "C", "@xdata 500,0 宗地代码 W001",
                "PLINE", "2000,0", "2210,0", "2210,297", "2000,297", "C", "PLINE", "2020,20", "2190,20", "2190,277", "2020,277", "C",
                "TEXT", "2030,285", "5", "0", "[宗地代码] [比例尺]",
                "LXZJQG", "LXZJSET", "W 1990,-10 2220,300", "", "@set MapCutLayer 0,0", "LXZJQG", "", "LXZJQG", "W -10,-10 1010,30", "", "0,-100",
            });
            Assert.Contains("先用宗地图设置选图框模板", list);
            Assert.Contains("没有选中宗地", list);
            Assert.Equal(2, Regex.Matches(list, "Length = 1014").Count);
            // 1000 × 20 drawn at 1:10910 inside the inner frame (20..190), its shape kept
            Assert.Contains("Text = \"W001 1:10910\"", list);
            Assert.Matches("Layer: \"_0_主图形\" .* Closed  Length = 186.9844  Area = 168.0275  Vertices = \\(59.1705,-249.4166\\) \\(150.8295,-249.4166\\) \\(150.8295,-247.5834\\) \\(59.1705,-247.5834\\)", list);
        }
    }
}
