using System.Linq;
using Xunit;

namespace LanriNex.Tests
{
    /// <summary>
    /// Layers and attribute data (the layer palette, layer editing, SHP import, the attribute grid, Excel, the
    /// property editor), run through the host as a user would. The palette's rows are drawn by the plug-in
    /// (LayerCon): a row is 22 px high and its cells are 20 px wide in the order 当前, 表, 颜色, 显示, 冻结, 锁定,
    /// 删除, then the name. Each script opens the palette's 图层 tab and goes back to 应用 at its end (the
    /// palette keeps the tab it shows in its settings).
    /// </summary>
    public class LayersTests
    {
        static readonly string[] Open = { "@mouse TabConX 150,10", "@wait 800" };
        static readonly string[] Close = { "@mouse TabConX 20,10" };

        static string Run(params string[] lines)
        {
            return HostRun.Script(Open.Concat(lines).Concat(Close).ToArray()).Replace("\r", "");
        }

        static string[] Square(int x, int y, int size)
        {
            return new[] { "PLINE", x + "," + y, (x + size) + "," + y, (x + size) + "," + (y + size), x + "," + (y + size), "C" };
        }

        [Fact]
        public void PaletteMakesAFocusLayerAndSetsTheLayersStates()
        {
            var output = Run(new[] { "@mouse 新建 5,5", "@item 新建图层", "@mouse LayerCon 10,33" }
                .Concat(Square(0, 0, 100))
                .Concat(new[] { "LIST", "ALL", "",
                    "@mouse LayerCon 70,33 right", "@item 除此图层外全部【显示】", "-LAYER", "?",
                    "@mouse LayerCon 90,11 right", "@item 只【冻结】此图层", "-LAYER", "?",
                    "@mouse 锁定 5,5", "@mouse 锁定 5,5", "-LAYER", "?" }).ToArray());
            Assert.Contains("POLYLINE  Layer: \"图层1\"", output);
            Assert.Contains("0  on  color 7\n图层1  off  color 7  current", output);
            Assert.Contains("0  on frozen  color 7\n图层1  off  color 7  current", output);
            // The header button is pressed, then released: released, every layer is locked.
            Assert.Contains("0  on frozen locked  color 7\n图层1  off locked  color 7  current", output);
        }

        [Fact]
        public void LayerEditRenamesTheLayerAndKeepsLayerZero()
        {
            var output = Run("@mouse 新建 5,5", "@item 新建图层", "@mouse LayerCon 150,33 double",
                "@set txtCoor 宗地", "@set descriptionTextBox 宗地图层", "@click 确定", "@wait 300",
                "@mouse LayerCon 150,11 double", "@dump", "-LAYER", "?");
            Assert.Contains("[dialog] 图层属性 - 图层1", output);
            Assert.Contains("宗地  on  color 7  \"宗地图层\"", output);
            Assert.Contains("\"图层 0 是系统图层，不能修改\"", output);
            Assert.DoesNotContain("[dialog] 图层属性 - 0", output);
        }
    }
}
