using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CoreUI;
using CoreUI.Cons;
using CoreUI.Cons.baseCon;
using CoreUI.TabMenu;
using CoreUI.TableDraw;
using Xunit;

namespace LanriNex.Tests
{
    /// <summary>The jobs of CoreUI (001/005): tab strip, skinned form and panels, table drawing, check item, file box, script views, pinyin.</summary>
    public class CoreUITests
    {
        [Fact]
        public void TabConViewAddsSelectsAndRefusesATabTwice()
        {
            var view = new TabConView { Size = new Size(600, 300) };
            var layers = new Label();
            Assert.True(view.AddTab("图层", layers));
            Assert.True(view.AddTab("应用", new Label()));
            Assert.Equal(1, view.tabConX1.SelectTab_);
            Assert.False(view.AddTab("图层", layers));
            Assert.Equal(0, view.tabConX1.SelectTab_);
            Assert.True(view.SelectTab("应用"));
            Assert.Equal(new[] { "图层", "应用" }, view.tabConX1.TabList.Select(t => t.text));
            Assert.Equal(view.tabConX1.tabSkin.TabXStyle.TabStyle.GetHeight(), view.tabConX1.TabList[0].rect.Height);
            using (var bmp = new Bitmap(600, 25))
            {
                view.tabConX1.DrawToBitmap(bmp, new Rectangle(0, 0, 600, 25));
                Assert.NotEqual(bmp.GetPixel(10, 10).ToArgb(), bmp.GetPixel(590, 10).ToArgb());
            }
        }

        [Fact]
        public void TabFormShowsOnlyTheSelectedPage()
        {
            using (var form = new TabForm { Size = new Size(500, 300) })
            {
                form.Show();
                var one = new Label(); var two = new Label();
                form.AddTab(one);
                form.AddTab(two);
                Assert.Equal(2, form.tabConX1.TabList.Count);
                Assert.True(two.Visible && !one.Visible);
                form.tabConX1.SelectTab_ = 0;
                form.UpVis();
                Assert.True(one.Visible && !two.Visible);
            }
        }

        [Fact]
        public void SkyFormPaintsTheDefaultSkin()
        {
            using (var form = new SkyForm { Text = "窗体", Size = new Size(300, 200) })
            using (var bmp = new Bitmap(300, 200))
            {
                form.DrawToBitmap(bmp, new Rectangle(0, 0, 300, 200));
                Assert.Equal(Color.FromArgb(73, 73, 73).ToArgb(), bmp.GetPixel(0, 100).ToArgb());
                Assert.Equal(Color.FromArgb(246, 246, 247).ToArgb(), bmp.GetPixel(150, 150).ToArgb());
            }
        }

        [Fact]
        public void SkyTitlePanelPlacesItsBodyUnderOrBesideTheTitle()
        {
            var panel = new SkyTitlePanel { Size = new Size(200, 100), TitleHeight = 24, direction = Direction.横向 };
            var body = new SkyPanel();
            panel.SetALLCon(body);
            Assert.Equal(new Rectangle(1, 25, 198, 74), body.Bounds);
            panel.direction = Direction.纵向;
            panel.SetALLCon(body, c => c.Height -= 10);
            Assert.Equal(new Rectangle(24, 1, 175, 88), body.Bounds);
            Assert.Single(panel.Controls);
        }

        [Fact]
        public void TableDrwFillsRowsFromItsConfigAndDrawsTheHeader()
        {
            var table = new TableDrw { Size = new Size(400, 200) };
            table.init();
            Assert.Equal(100, table.table.Count);
            Assert.Equal("100", table.table[0, 99].text);
            Assert.Equal(table.conf.heade.Count, table.table[99].cells.Count);
            Assert.Null(table.table[0, 100]);
            using (var bmp = new Bitmap(400, 200))
            {
                table.DrawToBitmap(bmp, new Rectangle(0, 0, 400, 200));
                Assert.Equal(Color.Red.ToArgb(), bmp.GetPixel(200, 5).ToArgb());
            }
        }

        [Fact]
        public void PsCheckRaisesItsClickAndShowsTheSelection()
        {
            var check = new PsCheck();
            PsCheck clicked = null;
            check.ClickControlEvent += s => clicked = s;
            check.skyPanel1_MouseDown(check, null);
            Assert.Same(check, clicked);
            check.IsSelect = true;
            Assert.Equal(Color.FromArgb(51, 153, 255).ToArgb(), check.Controls.Cast<Control>().First(c => c is SkyPanel).BackColor.ToArgb());
        }

        [Fact]
        public void SkyFileDialogReportsWhetherTheTypedPathExists()
        {
            var box = new SkyFileDialog { otype = OpenFileType.打开目录 };
            string path = null; bool exists = false;
            box.PathChangeEvent += (s, p, e) => { path = p; exists = e; };
            box.Text = Path.GetTempPath();
            Assert.True(exists);
            box.Text = Path.Combine(Path.GetTempPath(), "no-such-dir-of-coreui");
            Assert.False(exists);
            Assert.Equal(box.Text, path);
        }

        [Fact]
        public void ScriptViewsNameTheirPartsFromTheStringTable()
        {
            var script = new CoreSYS.Script.ScriptView();
            Assert.Equal("ScriptView", script.Name);
            var par = new ScriptParView();
            Assert.Equal("ScriptParView", par.Name);
            Assert.Equal("skyPanel1", par.Controls[0].Name);
            Assert.Contains(par.Controls[0].Controls.Cast<Control>(), c => c.Name == "textBox1");
        }

        [Fact]
        public void PinyinGivesInitialsAndFullSpellingAndKeepsOtherCharacters()
        {
            Assert.Equal("ZDT1", NPinyin.Pinyin.GetInitials("宗地图1"));
            Assert.Equal("zhongguo-A", NPinyin.Pinyin.GetPinyin("中国-A"));
            Assert.Equal("", NPinyin.Pinyin.GetPinyin(null));
        }
    }
}
