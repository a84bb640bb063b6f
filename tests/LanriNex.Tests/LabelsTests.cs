using System;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace LanriNex.Tests
{
    /// <summary>
    /// Parcel labels, run through the host as a user would: parcels drawn with PLINE and given
    /// their 宗地代码 with XDATA, a label tool of the 宗地工具 app (LXZJ1, LXTEXT, LXFS, LXFSMJ, LXSZ), its
    /// settings windows filled in, and what it drew read back with LIST. The stand-in draws a text
    /// 0.7 × its height wide per character.
    /// </summary>
    public class LabelsTests
    {
        // Parcel 17 (100 × 60 = 6000 m², 9 mu) and parcel 19 beside it (80 × 60 = 4800 m², 7.2 mu), each with its code.
        internal static readonly string[] TwoParcels =
        {
            "PLINE", "0,0", "100,0", "100,60", "0,60", "C", "@xdata 17 宗地代码 361102001001JC00001",
            "PLINE", "100,0", "180,0", "180,60", "100,60", "C", "@xdata 19 宗地代码 361102001001JC00002",
        };

        // Numerator, denominator (and area) on layer 0, the fraction line on layer 0 at 1.5 times the wider text.
        internal static readonly string[] FractionParts =
        {
            "@click 设置参数", "@set 文本图层 0", "@click Cancel", "@click 下载", "@set 文本图层 0", "@click Cancel",
            "@click 设置注记方式", "@set layerComboBox 0", "@set scaleTextBox 1.5", "@click saveButton",
        };

        /// <summary>Runs the host on the parcels and the lines, with the label settings as shipped, and lists the drawing.</summary>
        internal static string Run(string[] parcels, params string[] lines)
        {
            var output = HostRun.Script(parcels.Concat(lines).Concat(new[] { "@list ALL" }).ToArray()).Replace("\r", "");
            Assert.DoesNotContain("执行过程中发现错误", output);
            return output;
        }

        [Fact]
        public void AreaLabelWritesEachFieldLineCentredOnTheParcel()
        {
            var list = Run(TwoParcels, "LXZJ1", "W -1,-1 200,100", "",
                "@set noteTextBox [宗地代码]\\n[面积Mu-2]亩", "@set txtCoor 2.5", "@set valueTextBox 3", "@set comboBox1 0", "@click 确定");
            // two lines 3 apart, left-aligned, the block centred on the parcel's centre (50,30) and (140,30)
            Assert.Contains("Color = 1  Style = \"Standard\"  Height = 2.5  Text = \"361102001001JC00001\"  Position = (33.375,30.25)", list);
            Assert.Contains("Height = 2.5  Text = \"9.00亩\"  Position = (33.375,27.25)", list);
            Assert.Contains("Text = \"361102001001JC00002\"  Position = (123.375,30.25)", list);
            Assert.Contains("Text = \"7.20亩\"  Position = (123.375,27.25)", list);
        }

        [Fact]
        public void TextLabelWritesOneTextPerParcel()
        {
            var list = Run(TwoParcels, "LXTEXT", "W -1,-1 200,100", "",
                "@set src文本 [宗地代码] [面积m^2-2]", "@set 文本图层 0", "@set 字体大小Edit 2", "@set 字体颜色 黄", "@click Cancel");
            Assert.Contains("Color = 2  Style = \"Standard\"  Height = 2  Text = \"361102001001JC00001 6000.00\"", list);
            Assert.Contains("Text = \"361102001001JC00002 4800.00\"", list);
        }

        [Fact]
        public void FractionLabelPutsTheCodeOverTheAreaSplitByALineOfTheConfiguredLength()
        {
            var list = Run(TwoParcels, new[] { "LXFS", "W -1,-1 200,100", "" }.Concat(FractionParts).Concat(new[] { "@click okButton" }).ToArray());
            // the code (19 characters, 13.3 wide) over the area, the line 1.5 × 13.3 long between them
            Assert.Contains("Text = \"361102001001JC00001\"  Position = (43.35,30)", list);
            Assert.Contains("Text = \"6000.00\"  Position = (47.55,29)", list);
            Assert.Contains("Open  Length = 19.95  Area = 0  Vertices = (40.025,30) (59.975,30)", list);
            Assert.Contains("Text = \"4800.00\"  Position = (137.55,29)", list);
            Assert.Contains("Vertices = (130.025,30) (149.975,30)", list);
        }

        [Fact]
        public void FractionAreaLabelPutsTheAreaBesideTheFractionAndLeavesAnEmptyFieldOut()
        {
            var parcels = TwoParcels.Concat(new[] { "@xdata 17 地类编码 0702" }).ToArray();
            var list = Run(parcels, "LXFSMJ", "W -1,-1 200,100", "",
                "@click button2", "@set 文本图层 0", "@click Cancel", "@click button3", "@set 文本图层 0", "@click Cancel",
                "@click button4", "@set 文本图层 0", "@set src文本 [面积Mu-3]亩", "@click Cancel",
                "@click button1", "@set layerComboBox 0", "@set scaleTextBox 1.2", "@click saveButton", "@click 确定");
            Assert.Contains("Text = \"0702\"  Position = (46.35,29)", list);
            Assert.Contains("Text = \"9.000亩\"  Position = (55.73,29.5)", list);
            Assert.Contains("Vertices = (39.77,30) (55.73,30)", list);
            // parcel 19 has no 地类编码: its code, line and area are drawn, no denominator
            Assert.Contains("Text = \"7.200亩\"", list);
            Assert.Equal(5, Regex.Matches(list, "DBTEXT").Count);
        }

        [Fact]
        public void LabelThatDoesNotFitItsParcelIsLedOutsideWithALeader()
        {
            // parcel 19 is 8 wide: its label (13.3 wide) does not fit
            var narrow = new[]
            {
                "PLINE", "0,0", "100,0", "100,60", "0,60", "C", "@xdata 17 宗地代码 361102001001JC00001",
                "PLINE", "100,0", "108,0", "108,60", "100,60", "C", "@xdata 19 宗地代码 361102001001JC00002",
            };
            var list = Run(narrow, new[] { "LXFS", "W -1,-1 200,100", "", "@set 智能牵引注记 1" }.Concat(FractionParts).Concat(new[] { "@click okButton" }).ToArray());
            Assert.Contains("Text = \"361102001001JC00001\"  Position = (43.35,30)", list);
            Assert.Contains("Text = \"361102001001JC00002\"  Position = (114.6136,30)", list);
            // the label and its line right of the parcel (x > 108), the leader from inside it to them
            Assert.Contains("Vertices = (111.2886,30) (131.2386,30)", list);
            Assert.Contains("POLYLINE  Layer: \"星空数据处理系统\"", list);
            Assert.Contains("Vertices = (107.5042,30) (109.05,30) (109.8522,30)", list);
        }

        [Fact]
        public void ParcelWithoutCodeGetsNoFractionWhenAnEmptyFieldSkipsTheLabel()
        {
            // parcel 17 first, without a code: the run goes on to parcel 19
            var parcels = new[]
            {
                "PLINE", "0,0", "100,0", "100,60", "0,60", "C",
                "PLINE", "100,0", "180,0", "180,60", "100,60", "C", "@xdata 180,30 宗地代码 361102001001JC00002",
            };
            var list = Run(parcels, new[] { "LXFS", "W -1,-1 200,100", "", "@set 任意字段值为空不绘制 1" }.Concat(FractionParts).Concat(new[] { "@click okButton" }).ToArray());
            Assert.Contains("Text = \"361102001001JC00002\"", list);
            Assert.Contains("Text = \"4800.00\"", list);
            Assert.DoesNotContain("6000.00", list);
        }

        [Fact]
        public void AreaIsGivenInTheUnitAndDecimalsTheLabelNames()
        {
            // 24.69 × 50 = 1234.5 m² = 1.85175 mu
            var parcel = new[] { "PLINE", "0,0", "24.69,0", "24.69,50", "0,50", "C" };
            var list = Run(parcel, "LXTEXT", "W -1,-1 200,100", "",
                "@set src文本 [面积m^2-2]|[面积m^2-3]|[面积Mu-2]|[面积Mu-3]", "@set 文本图层 0", "@click Cancel");
            Assert.Contains("Text = \"1234.50|1234.500|1.85|1.852\"", list);
        }

        [Fact]
        public void SiZhiNamesTheNeighbourOnEachSideAndDrawsTheSides()
        {
            var parcels = TwoParcels.Concat(new[] { "PLINE", "0,60", "180,60", "180,100", "0,100", "C", "@xdata 90,100 宗地代码 361102001001JC00003" }).ToArray();
            var output = Run(parcels, "LXSZ", "W -1,-1 200,200", "");
            Assert.Contains("361102001001JC00001 东至：邻361102001001JC00002 南至： 西至： 北至：邻361102001001JC00003", output);
            Assert.Contains("361102001001JC00002 东至： 南至： 西至：邻361102001001JC00001 北至：邻361102001001JC00003", output);
            Assert.Contains("361102001001JC00003 东至： 南至：邻361102001001JC00001_邻361102001001JC00002 西至： 北至：", output);
            // one line per side of each parcel, e.g. parcel 17's east side
            Assert.Equal(12, Regex.Matches(output, "Layer: \"四至线\"").Count);
            Assert.Contains("Open  Length = 60  Area = 0  Vertices = (100,60) (100,0)", output);
        }
    }
}
