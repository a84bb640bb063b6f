using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CoreUI;
using CoreUI.Cons;
using CoreUI.Cons.baseCon;
using CoreUI.TabMenu;
using CoreUI.TableDraw;
using HelpEditLib;
using LANRIVEX.Frame;
using RalvoDor;
using Xunit;

namespace LanriNex.Tests
{
    /// <summary>The jobs of CoreUI (001/005): tab strip, skinned form and panels, table drawing, check item, file box, script views, pinyin, help-text editor, list view, icon picker.</summary>
    public class CoreUITests
    {
        [Fact]
        public void TabConViewAddsSelectsAndRefusesATabTwice()
        {
            var view = new TabConView { Size = new Size(600, 300) };
            var layers = new Label();
            Assert.True(view.AddTab("图层", layers));
            Assert.True(view.AddTab("应用", new Label()));
            // The last added tab, "应用", is the one selected.
            Assert.Equal(1, view.tabConX1.SelectTab_);
            Assert.False(view.AddTab("图层", layers));
            Assert.Equal(0, view.tabConX1.SelectTab_);
            Assert.True(view.SelectTab("应用"));
            Assert.Equal(new[] { "图层", "应用" }, view.tabConX1.TabList.Select(t => t.text));
            // Every tab rectangle takes its height from the skin's tab style.
            Assert.Equal(view.tabConX1.tabSkin.TabXStyle.TabStyle.GetHeight(), view.tabConX1.TabList[0].rect.Height);
            using (var bmp = new Bitmap(600, 25))
            {
                view.tabConX1.DrawToBitmap(bmp, new Rectangle(0, 0, 600, 25));
                // The strip paints the tabs from the left, so a pixel over the first tab differs
                // from one in the empty space at the far right.
                Assert.NotEqual(bmp.GetPixel(10, 10).ToArgb(), bmp.GetPixel(590, 10).ToArgb());
            }
        }

        [Fact]
        public void TabFormShowsOnlyTheSelectedPage()
        {
            using (var form = new TabForm { Size = new Size(500, 300) })
            {
                // WinForms reports a child as not visible while its form is hidden, so the form is
                // shown before Visible is checked.
                form.Show();
                var one = new Label(); var two = new Label();
                form.AddTab(one);
                form.AddTab(two);
                Assert.Equal(2, form.tabConX1.TabList.Count);
                Assert.True(two.Visible && !one.Visible);
                // The visibility checks come only after UpVis, so the test asks no more of
                // SelectTab_ than the index.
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
                // The first pixel is on the left border and the second inside the client area.
                Assert.Equal(Color.FromArgb(73, 73, 73).ToArgb(), bmp.GetPixel(0, 100).ToArgb());
                Assert.Equal(Color.FromArgb(246, 246, 247).ToArgb(), bmp.GetPixel(150, 150).ToArgb());
            }
        }

        [Fact]
        public void SkyTitlePanelPlacesItsBodyUnderOrBesideTheTitle()
        {
            // With a 24-high title across the top, the body sits 1 pixel in from the border and
            // below the title: (1, 25) and 200 − 2 by 100 − 24 − 2.
            var panel = new SkyTitlePanel { Size = new Size(200, 100), TitleHeight = 24, direction = Direction.横向 };
            var body = new SkyPanel();
            panel.SetALLCon(body);
            Assert.Equal(new Rectangle(1, 25, 198, 74), body.Bounds);
            // Upright, the 24-wide title is on the left: 200 − 24 − 1 wide, and 100 − 2 high less
            // the 10 the callback removes, giving 88.
            panel.direction = Direction.纵向;
            panel.SetALLCon(body, c => c.Height -= 10);
            Assert.Equal(new Rectangle(24, 1, 175, 88), body.Bounds);
            // Setting the same body twice leaves a single child.
            Assert.Single(panel.Controls);
        }

        [Fact]
        public void TableDrwFillsRowsFromItsConfigAndDrawsTheHeader()
        {
            var table = new TableDrw { Size = new Size(400, 200) };
            // init fills 100 rows. Row 99 shows "100" in its first cell, so the shown numbers
            // start at 1.
            table.init();
            Assert.Equal(100, table.table.Count);
            Assert.Equal("100", table.table[0, 99].text);
            Assert.Equal(table.conf.heade.Count, table.table[99].cells.Count);
            // An index past the last row gives null rather than throwing.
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
            // The handler is called directly with null arguments, so it must not read its
            // EventArgs.
            check.skyPanel1_MouseDown(check, null);
            Assert.Same(check, clicked);
            check.IsSelect = true;
            Assert.Equal(Color.FromArgb(51, 153, 255).ToArgb(), check.Controls.Cast<Control>().First(c => c is SkyPanel).BackColor.ToArgb());
        }

        [Fact]
        public void SkyFileDialogReportsWhetherTheTypedPathExists()
        {
            // In directory mode, existence is checked for a folder; the temp path is one and the
            // made-up name is not.
            var box = new SkyFileDialog { otype = OpenFileType.打开目录 };
            string path = null; bool exists = false;
            box.PathChangeEvent += (s, p, e) => { path = p; exists = e; };
            // Setting Text alone raises PathChangeEvent, with no dialog involved.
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
            // Initials are upper case and keep digits; full spelling is lower case, joins
            // syllables with nothing between them and keeps other characters.
            Assert.Equal("ZDT1", NPinyin.Pinyin.GetInitials("宗地图1"));
            Assert.Equal("zhongguo-A", NPinyin.Pinyin.GetPinyin("中国-A"));
            Assert.Equal("", NPinyin.Pinyin.GetPinyin(null));
        }

        /// <summary>
        /// This calls the protected OnXxx handler through reflection, choosing the overload by the
        /// argument's runtime type, so input is simulated without a real mouse or keyboard.
        /// </summary>
        static void Raise(Control c, string on, EventArgs e) =>
            typeof(Control).GetMethod(on, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { e.GetType() }, null).Invoke(c, new object[] { e });

        static void Click(Control c, MouseButtons button, int x, int y)
        {
            // The move comes first so that hover state exists before the press. Refresh paints
            // synchronously in between.
            Raise(c, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, x, y, 0));
            c.Refresh();
            Raise(c, "OnMouseDown", new MouseEventArgs(button, 1, x, y, 0));
            Raise(c, "OnMouseUp", new MouseEventArgs(button, 1, x, y, 0));
        }

        [Fact]
        public void AutoHTViewChecksItsBoxesAndKeepsTheRuleEditedInLayoutMode()
        {
            // This name is both the view's Name and the stem of the .ion file deleted at the end.
            // The second form finds the saved rule under it.
            string name = "CoreUITestsHT";
            AutoHTView Open(Form form)
            {
                var view = new AutoHTView { Name = name, Dock = DockStyle.Fill };
                form.Controls.Add(view);
                var count = new HelpTextBox { Name = "count" };
                count.init(view, "数量", "%`1`");
                var note = new HelpTextBox { Name = "note" };
                note.init(view, "备注", "");
                view.init(count, note);
                form.Show();
                return view;
            }
            // This is a global list of values that the rule dialog's list option uses. It is reset
            // to null in finally so other tests never see it.
            kzOp.k.sxs = new List<KZSX> { new KZSX { name = "地类", names = { new kzdat("耕地"), new kzdat("林地") } } };
            try
            {
                using (var form = new Form { ClientSize = new Size(300, 60) })
                {
                    var view = Open(form);
                    var count = (HelpTextBox)view.Controls["count"];
                    Assert.Equal(new Point(5, 0), count.Location);
                    count.Value = "3";
                    // Under the rule "%`1`", "3" fails and "12" passes.
                    Assert.False(view.YZ());
                    count.Value = "12";
                    Assert.True(view.YZ());
                    // two clicks near both edges switch layout mode on; E on a box opens the rule dialog
                    Click(view, MouseButtons.Left, 2, 50);
                    Click(view, MouseButtons.Left, 298, 50);
                    // The rule dialog is modal, so OnKeyDown does not return until it closes. A
                    // WinForms timer ticks on the UI thread inside the dialog's message loop,
                    // fills the dialog in and confirms it.
                    var timer = new Timer { Interval = 50 };
                    timer.Tick += (s, e) =>
                    {
                        var dlg = Application.OpenForms.OfType<UIlib2.CheckGZForm>().FirstOrDefault();
                        // Ticks that come before the dialog exists do nothing.
                        if (dlg == null) return;
                        timer.Stop();
                        dlg.Controls["yzBox"].Text = "#`2`";
                        dlg.Controls["helpBox"].Text = "地类";
                        ((CheckBox)dlg.Controls["listBox"]).Checked = true;
                        ((Button)dlg.Controls["ok"]).PerformClick();
                    };
                    timer.Start();
                    Raise(count, "OnKeyDown", new KeyEventArgs(Keys.E));
                    // By now the dialog has been confirmed, and its values are on the box.
                    Assert.Equal("#`2`", count.hdd.YZText);
                    Assert.True(count.hdd.isTextList);
                    Click(view, MouseButtons.Left, 2, 50);
                    Click(view, MouseButtons.Left, 298, 50);
                }
                // A fresh view of the same name must load the rule that the first one saved.
                using (var form = new Form { ClientSize = new Size(300, 60) })
                {
                    var count = (HelpTextBox)Open(form).Controls["count"];
                    Assert.Equal("地类", count.hdd.tagText);
                    count.Value = "草地";
                    // With the list option on, only a value from the list set above passes: "草地"
                    // is not in it, "耕地" is.
                    Assert.False(count.IsYzOk);
                    count.Value = "耕地";
                    Assert.True(count.IsYzOk);
                }
            }
            finally
            {
                kzOp.k.sxs = null;
                File.Delete(Path.Combine(CoreSYS.OSEnvironment.RunPath_Dir(), name + ".ion"));
            }
        }

        [Fact]
        public void SkyListViewTogglesASwitchOpensASubPageAndReportsRightClicks()
        {
            var sw = new ItemBase("自动保存", ItemType.菜单开关项);
            var nav = new ItemBase("图层", ItemType.菜单项) { bodyPage = new ItemPage("图层") };
            var page = new ItemPage("应用");
            page.Items.Add(sw);
            page.Items.Add(nav);
            using (var form = new Form { ClientSize = new Size(300, 400) })
            {
                var list = new SkyListView { Dock = DockStyle.Fill };
                list.init(page);
                form.Controls.Add(list);
                form.Show();
                // The clicks aim at each item's rectDraw, so the list is painted before any click.
                list.Refresh();
                var events = new List<SkyListView.EventDat>();
                ItemPage opened = null;
                list.EventListView += events.Add;
                list.EventPageChange += (from, to) => opened = to;
                Click(list, MouseButtons.Left, 150, sw.rectDraw.Y + sw.rectDraw.Height / 2);
                Assert.True(sw.isON);
                // A right click on a menu item only reports 右键按下 and opens no page.
                Click(list, MouseButtons.Right, 150, nav.rectDraw.Y + nav.rectDraw.Height / 2);
                Assert.Null(opened);
                Click(list, MouseButtons.Left, 150, nav.rectDraw.Y + nav.rectDraw.Height / 2);
                Assert.Same(nav.bodyPage, opened);
                Assert.Equal(new[] { SkyListView.EventType.菜单开关项, SkyListView.EventType.右键按下, SkyListView.EventType.下一页 }, events.Select(e => e.type).ToArray());
                Assert.Same(nav, events[1].item);
            }
        }

        [Fact]
        public void SelectIcoFormListsEveryIconByNameInItsColumns()
        {
            using (var form = new SelectIcoForm())
            {
                // The icons are spread over several list views, so the items of all of them are
                // gathered.
                var items = form.Controls.OfType<SkyListView>().SelectMany(v => v.mainPage.Items).ToList();
                Assert.Equal(FontAwesome.TypeDict.Count, items.Count);
                Assert.Equal(FontAwesome.CtoT(FontAwesome.TypeDict["home"]), items.First(i => i.Text == "home").ico);
                form.Close();
            }
        }
    }
}
