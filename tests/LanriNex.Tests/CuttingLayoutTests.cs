using System.Linq;
using Sky.Script;
using Xunit;

namespace LanriNex.Tests
{
    /// <summary>
    /// Cutting layout and label texts, through the host as a user runs them: the batch cut of
    /// CuttingTests (LXZJSET's frame template and settings palette, LXZJQG) with a fixed layout of several
    /// columns and a multi-row label, and the text label of LabelsTests (LXTEXT) with its preset box and
    /// label functions; what was drawn read back with LIST.
    /// </summary>
    public class CuttingLayoutTests
    {
        [Fact]
        public void AFixedLayoutOfOneRowAndTwoColumnsPutsTwoParcelsSideBySideInATwoCellGrid()
        {
            var list = CuttingTests.Run(CuttingTests.Sheets, new[] { "@set cbRow 1", "@set cbCol 2", "@set chkAdaptive 0", "LXZJQG", "W -10,-10 265,70", "", "0,-100" });
            // each sheet's inner frame (x 20..190) split into two cells
            Assert.Matches("\"图幅网格\" .* Vertices = \\(20,-377\\) \\(105,-377\\) \\(105,-120\\) \\(20,-120\\)", list);
            Assert.Matches("\"图幅网格\" .* Vertices = \\(105,-377\\) \\(190,-377\\) \\(190,-120\\) \\(105,-120\\)", list);
            Assert.Matches("\"图幅网格\" .* Vertices = \\(105,-674\\) \\(190,-674\\) \\(190,-417\\) \\(105,-417\\)", list);
            // A001 in the left cell and A002 in the right one, both at the page's largest scale, A003 on the next sheet
            Assert.Contains("Text = \"A001、A002\"  Position = (30,-112)", list);
            Assert.Matches("\"_0_主图形\" .* Vertices = \\(36.6602,-264.0039\\) \\(88.3398,-264.0039\\)", list);
            Assert.Matches("\"_0_主图形\" .* Vertices = \\(126.8282,-264.0039\\) \\(168.1718,-264.0039\\)", list);
            Assert.Matches("\"_0_主图形\" .* Vertices = \\(33.3242,-567.3818\\) \\(91.6758,-567.3818\\)", list);
        }

        [Fact]
        public void MultiRowLabelRowsSitLineHeightTimesFontSizeApart()
        {
            var list = CuttingTests.Run(CuttingTests.Sheets, new[]
            {
                "@click 面积注记设置", "@set contentTextBox [宗地代码]\\n第二行\\n第三行", "@set fontCombo Standard", "@set sizeTextBox 3",
                "@set lineHeightTextBox 1.2", "@set colorCombo 白", "@set layerCombo 0", "@set anchorPanel/layerCombo 0",
                "@set conditionCombo 仅对主图形有效", "@set referenceCombo 图形", "@set positionCombo 定位点", "@set alignCombo 居中", "@click 确定",
                "LXZJQG", "0,30", "", "0,-100",
            });
            // three rows of size 3, 3 × 1.2 apart, the block centred on the parcel (y -250)
            Assert.Contains("Height = 3  Text = \"A001\"  Position = (100.5,-246.4)", list);
            Assert.Contains("Height = 3  Text = \"第二行\"  Position = (100.5,-250)", list);
            Assert.Contains("Height = 3  Text = \"第三行\"  Position = (100.5,-253.6)", list);
        }

        [Fact]
        public void TypingInThePresetBoxGivesTheLabelWhatWasTyped()
        {
            var list = LabelsTests.Run(LabelsTests.TwoParcels, "LXTEXT", "W -1,-1 200,100", "", "@type src_Com AB", "@set 文本图层 0", "@click Cancel");
            Assert.Equal(2, list.Split('\n').Count(l => l.Contains("Text = \"AB\"")));
        }

        [Fact]
        public void LabelFunctionsCutAfterTheWholeStartMarkerAndPadAtTheEndWithZeros()
        {
            var list = LabelsTests.Run(LabelsTests.TwoParcels, "LXTEXT", "W -1,-1 200,100", "",
                "@set src文本 [宗地代码->高级截取`\"JC\"`5]|[宗地代码->后补位`24]|[宗地代码->前补位`24]", "@set 文本图层 0", "@click Cancel");
            Assert.Contains("Text = \"00001|361102001001JC0000100000|00000361102001001JC00001\"", list);
            Assert.Contains("Text = \"00002|361102001001JC0000200000|00000361102001001JC00002\"", list);
            // the script apps' text function cuts the same way
            Assert.Equal("00011", "440101001001JC00011".区间截取("JC", 5));
        }
    }
}
