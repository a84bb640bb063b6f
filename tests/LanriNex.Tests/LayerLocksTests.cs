using System;
using System.IO;
using System.Linq;
using OSGeo.OGR;
using Xunit;

namespace LanriNex.Tests
{
    /// <summary>
    /// Layer locks kept by the palette's 图层 tab, the property editor's highlight, and a renamed layer keeping
    /// its parcels, run through the host (rows and cells as in LayersTests: row 0 at y 11, 图层1 at 33, 图层2
    /// at 55; the 锁定 cell at x 110, 显示 at 70).
    /// </summary>
    public class LayerLocksTests : TempFolderTests
    {
        public LayerLocksTests() : base("lanrinex-locks") { }

        [Fact]
        public void LocksSetOneAfterTheOtherStayThroughRefreshAndAnotherRowAndAnUnlockHolds()
        {
            var output = LayersTests.Run("@mouse 新建 5,5", "@item 新建图层", "@mouse 新建 5,5", "@item 新建图层",
                "@mouse LayerCon 110,55", "@mouse LayerCon 110,33", "@layers",
                "@mouse 刷新 5,5", "@mouse LayerCon 70,11", "@layers",
                "@mouse LayerCon 110,55", "@layers");
            Assert.Contains("0  on  color 7  current\n图层1  on locked  color 7\n图层2  on locked  color 7", output);
            Assert.Contains("0  off  color 7  current\n图层1  on locked  color 7\n图层2  on locked  color 7", output);
            // Unlocking a row that the palette's own bracket found locked is not locked again at its end.
            Assert.Contains("0  off  color 7  current\n图层1  on locked  color 7\n图层2  on  color 7", output);
        }

        [Fact]
        public void PropertyEditorStepsThroughThreeParcelsWithItsHatchHighlight()
        {
            var shp = LayersTests.Shapefile(dir, "zd", wkbGeometryType.wkbPolygon, "POLYGON((0 0,100 0,100 100,0 100,0 0))", "DK001", "张三",
                "POLYGON((200 0,300 0,300 100,200 100,200 0))", "DK002", "李四", "POLYGON((400 0,500 0,500 100,400 100,400 0))", "DK003", "王五");
            var output = LayersTests.Run("LXSHPIN", "@file " + shp, "@end", "@click 确定", "LXPOL", "ALL", "", "@wait 1000",
                "@click 应用R", "@wait 400", "@click 应用R", "@wait 400", "@click 恢复", "@wait 400", "@click 恢复", "@wait 400",
                "@list ALL", "@layers");
            Assert.DoesNotContain("Exception", output);
            // The highlight's hatch is made on its layer JS and erased after flashing: no hatch is left behind.
            Assert.Contains("\nJS  on  color 7", output);
            Assert.Equal(3, output.Split('\n').Count(l => l.StartsWith("POLYLINE  Layer: \"zd\"")));
            Assert.DoesNotContain("HATCH", output);
        }

        [Fact]
        public void RenamedLayerKeepsItsParcels()
        {
            var output = LayersTests.Run(new[] { "@mouse 新建 5,5", "@item 新建图层", "@mouse LayerCon 10,33" }
                .Concat(LayersTests.Square(0, 0, 100)).Concat(LayersTests.Square(200, 0, 100))
                .Concat(new[] { "@mouse LayerCon 150,33 double", "@set txtCoor 宗地", "@click 确定", "@wait 300", "@list ALL" }).ToArray());
            Assert.Equal(2, output.Split('\n').Count(l => l.StartsWith("POLYLINE  Layer: \"宗地\"")));
            Assert.DoesNotContain("Layer: \"图层1\"", output);
        }
    }
}
