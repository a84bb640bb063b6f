using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using LanriNex.CADBase.Tool.ZJDraw.CuttingConf;
using LanriNex.CurMap;
using LanveRix;
using LanveRix.Engine.CadDatOp;
using RalvoDor.SuperZJ;
using Xunit;
using AcApp = Autodesk.AutoCAD.ApplicationServices.Application;
using Point3d2 = ValneBex.GisBase.V3d;
using static LanriNex.Tests.CuttingTests;

namespace LanriNex.Tests
{
    /// <summary>
    /// Label cutting: LXZJ and its label windows, the batch cut's neighbour pieces, a label item copied in
    /// the settings palette, and where LXFS leaves a fraction label. Through the host as a user runs them (parcels
    /// drawn with PLINE, their 宗地代码 given with XDATA, what was drawn read back with LIST); the windows' field lists,
    /// which no script line prints, in-process as CuttingTests drives them.
    /// </summary>
    public class LabelCuttingTests : IClassFixture<EngineTests.Start>, IDisposable
    {
        public LabelCuttingTests(EngineTests.Start start) { }

        public void Dispose() { if (before != null) AcApp.DocumentManager.MdiActiveDocument = before; }

        // A001 and A002 side by side on layer 0, and C001 apart from them.
        static readonly string[] ThreeParcels =
        {
            "@close", "PLINE", "0,0", "100,0", "100,60", "0,60", "C", "@xdata 0,30 宗地代码 A001",
            "PLINE", "100,0", "180,0", "180,60", "100,60", "C", "@xdata 140,0 宗地代码 A002",
            "PLINE", "300,0", "310,0", "310,10", "300,10", "C", "@xdata 300,5 宗地代码 C001",
        };

        [Fact]
        public void LxzjLabelsEachSelectedParcelWithTheLabelItsWindowSaved()
        {
            var list = HostRun.Script(ThreeParcels.Concat(new[]
            {
                "LXZJ", "@click 单行注记", "@set layerCombo 0", "@set conditionCombo 总是", "@set referenceCombo 图形", "@set positionCombo 定位点",
                "@set alignCombo 居中", "@set comboBox2 [宗地代码]", "@set comboBox1 Standard", "@set txtCoor 3", "@click 确定", "@click 确定",
                "W -10,-10 185,70", "", "@list ALL",
            }).ToArray()).Replace("\r", "");
            Assert.Contains("Height = 3  Text = \"A001\"  Position = (45.8,28.5)", list);
            Assert.Contains("Height = 3  Text = \"A002\"  Position = (135.8,28.5)", list);
            Assert.Equal(2, Regex.Matches(list, "DBTEXT").Count);
        }

        static List<string> Items(Control c, string field)
        {
            var box = (ComboBox)c.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(c);
            return box.Items.Cast<object>().Select(x => x.ToString()).ToList();
        }

        [Fact]
        public void BoundaryLineAndPointWindowsTakeALayerAndListTheirFieldsAndEachConditionIsOneTheCutKnows()
        {
            var ids = TwoParcels();
            var form = new SuperZJForm(Cache(), Empty());
            List<string> lineFields = null, pointFields = null, conditions = null;
            string title = null, conditionLabel = null;
            Drive(() => form.ShowDialog(),
                On("SuperZJForm", f => Click(f, "沿线注记")),
                On("MoveDisConfigForm", f =>
                {
                    title = f.Text;
                    Set(Of(f, "LayerLabelControl"), "layerBox", "宗地");
                    lineFields = Items(Of(f, "TextStyleSettingsControl"), "annotationCombo");
                    f.Close();
                }),
                On("SuperZJForm", f => Click(f, "界址点")),
                On("MoveForm", f =>
                {
                    var anchor = Of(f, "AnchorSettingsPanel");
                    Set(anchor, "layerCombo", "宗地");
                    pointFields = Items(Of(f, "TextStyleSettingsControl"), "annotationCombo");
                    conditions = Items(anchor, "conditionCombo");
                    conditionLabel = anchor.Controls.Find("conditionLabel", true)[0].Text;
                    f.Close();
                }),
                On("SuperZJForm", f => f.Close()));
            Assert.Equal("沿线注记", title);
            Assert.Contains("[Length]", lineFields);
            Assert.Contains("[S1]", lineFields);
            Assert.Contains("[SoucePID]", pointFields);
            Assert.Contains("[JZDNUM]", pointFields);
            Assert.Contains("[JZDX]", pointFields);
            Assert.Contains("[JZDY]", pointFields);
            Assert.DoesNotContain("[Length]", pointFields);
            Assert.Equal("生效条件：", conditionLabel);
            // each condition offered draws on some piece of the cut: a main parcel, a neighbour, an inner or outer piece
            CadUtil.RunInTrans(t =>
            {
                var code = new ObjDat(CadUtil.GetDB_(ids[0]), true, true);
                foreach (string c in conditions)
                {
                    var a = new AnchorConfig { 作用图层 = "宗地", 生效条件 = c };
                    bool draws = Enum.GetValues(typeof(curType)).Cast<curType>()
                        .Any(type => a.isDraw(new curOKDat(code.en, type, code, true), code) || a.isDraw(new curOKDat(code.en, type, code, false), code));
                    Assert.True(draws, c);
                }
            });
        }

        [Fact]
        public void BatchCutLabelsTheClippedNeighbourWithAConditionForNeighboursOnly()
        {
            var list = Run(Sheets, MainLabel("[宗地代码]", "3").Select(l => l.Replace("仅对主图形有效", "仅对邻宗有效")).ToArray(),
                new[] { "LXZJQG", "0,30", "", "0,-100" });
            // on A001's sheet its neighbour A002, cut off at the frame's edge (x = 173.4 .. 190), is labelled, A001 is not
            Assert.Contains("Height = 3  Text = \"A002\"  Position = (177.4997,-250)", list);
            Assert.DoesNotContain("Height = 3  Text = \"A001\"", list);
        }

        [Fact]
        public void ALabelItemCopiedInThePaletteKeepsItsOffsetAndItsRotation()
        {
            // T001, tall and narrow, beside the parcels of the frame template's drawing (picked on its east edge)
            var tall = new[] { "PLINE", "300,0", "330,0", "330,100", "300,100", "C", "@xdata 300,50 宗地代码 T001" };
            var item = new[] { "@set layerCombo 0", "@set conditionCombo 仅对主图形有效", "@set comboBox2 [宗地代码]", "@set comboBox1 Standard" };
            var list = Run(Sheets, tall,
                // 3 high, 6 above the north edge's midpoint, its top left corner there; copied
                new[] { "@click 单行注记", "@set referenceCombo 边框", "@set positionCombo 北边中点外侧", "@set alignCombo 左上", "@set distanceBox 6", "@set txtCoor 3" },
                item, new[] { "@click 确定", "@mouse ZJDraw 8,8 right", "@item 复制" },
                // 15 high, its bottom right corner on the centre: too wide for the parcel, turned upright to fit; copied
                new[] { "@click 单行注记", "@set referenceCombo 图形", "@set positionCombo 定位点", "@set alignCombo 右下", "@set rotateCheck 1", "@set txtCoor 15" },
                item, new[] { "@click 确定", "@mouse ZJDraw 3,3 right", "@item 复制" },
                new[] { "LXZJQG", "330,50", "", "0,-100" });
            Assert.Equal(2, Regex.Matches(list, Regex.Escape("Height = 3  Text = \"T001\"  Position = (105,-125.2352)")).Count);
            Assert.Equal(2, Regex.Matches(list, Regex.Escape("Height = 15  Text = \"T001\"  Position = (91.5,-262)")).Count);
        }

        [Fact]
        public void FractionLabelStaysOnAParcelItFitsAndANarrowParcelsLabelStaysAtItsCentreHeight()
        {
            // W 100 wide, N 8 wide beside it (its label, 20 wide, does not fit), the trapezoid T beside N
            var parcels = new[]
            {
                "PLINE", "0,0", "100,0", "100,60", "0,60", "C", "@xdata 0,30 宗地代码 361102001001JC00001",
                "PLINE", "100,0", "108,0", "108,60", "100,60", "C", "@xdata 104,0 宗地代码 361102001001JC00002",
                "PLINE", "108,0", "158,0", "158,40", "108,30", "C", "@xdata 158,20 宗地代码 361102001001JC00003",
            };
            var list = LabelsTests.Run(parcels, new[] { "LXFS", "W -1,-1 200,100", "" }.Concat(LabelsTests.FractionParts).Concat(new[] { "@click okButton" }).ToArray());
            // T's label where it was drawn, on T's middle (x = 133), with no marker
            Assert.Contains("Text = \"361102001001JC00003\"  Position = (126.35,15)", list);
            Assert.Contains("Vertices = (123.025,15) (142.975,15)", list);
            // N's label at N's centre height (y = 30), its line ending at the marker in N
            Assert.Contains("Text = \"361102001001JC00002\"  Position = (87.375,30)", list);
            Assert.Contains("Vertices = (84.05,30) (104,30)", list);
            Assert.Single(Regex.Matches(list, "HATCH  Layer: \"牵引小标\""));
        }

        [Fact]
        public void ALabelBoxClearOfTheOtherLabelsDoesNotOverlapThemAndOneCrossingALabelDoes()
        {
            // TractionLineOps.是否不压注记 has no caller a command reaches: called here
            var other = new LandParcel(new List<Entity> { new Line(new Point3d(0, 0, 0), new Point3d(10, 2, 0)) });
            Assert.True(TractionLineOps.是否不压注记(new SortBox(new Point3d2(20, 0), new Point3d2(30, 2)), new List<LandParcel> { other }));
            Assert.False(TractionLineOps.是否不压注记(new SortBox(new Point3d2(5, 1), new Point3d2(15, 3)), new List<LandParcel> { other }));
        }
    }
}
