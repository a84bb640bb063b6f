/*
 * Shows the favourite commands as a list and lets the user remove one through a context menu.
 * list() reads every node of the launcher's item list and keeps copies of those whose MenuCommand
 * default command is in AppState.Favorites.Commands. It puts them in that collection's order and
 * hands them to listView through page. A right-click on a command item records it in selected. The
 * remove item's click handler then deletes that command from the favourites, saves them and
 * rebuilds the list through the static CadMenuBuilder instance.
 */
using RalvoDor;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using CoreUI;
using ScriptMenus;
using LanriNex;

namespace ItemBrowser
{
    internal class ItemBrowserControl : UserControl
    {
        ItemPage page;
        public static ItemBrowserControl CadMenuBuilder;
        /// <summary>
        /// Set by the right-click handler and read by the remove handler.
        /// </summary>
        MenuCommand selected;
        private IContainer components;
        public SkyListView listView;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem removeToolStripMenuItem;

        public ItemBrowserControl()
        {
            InitializeComponent();
            // The favourites page that list() fills.
            page = new ItemPage("");
        }

        private void listView_onSkyDialogMode(SkyListView.EventDat obj)
        {
            // Only the 右键菜单项 event on an item tagged with a MenuCommand opens the menu, and the
            // menu appears 5 pixels below the cursor.
            if (obj.item.tag is MenuCommand && obj.type == SkyListView.EventType.右键菜单项)
            {
                selected = obj.item.tag as MenuCommand;
                contextMenuStrip1.Show(Control.MousePosition.X, Control.MousePosition.Y + 5);
            }
        }

        public void list()
        {
            var AllNodes = AppLauncher.AppLauncherControl.Instance.ItemListView.AllNodes;
            var _items = new List<ItemBase>();
            foreach (var i in AllNodes)
            {
                if (i.tag is MenuCommand)
                {
                    var btn = i.tag as MenuCommand;
                    var cmd = btn.Feature.默认命令;
                    // A node is kept only when its command appears exactly once in the favourites,
                    // so a command listed twice is left out.
                    if (LanriNex.AppState.Favorites.Commands.Where((t) => { return t == cmd; }).Count() == 1)
                    {
                        _items.Add(i.Copy());
                        continue;
                    }
                }
            }

            List<ItemBase> _list = new List<ItemBase>();

            // Orders the result by position in the favourites, taking the first matching copy for
            // each; for example, favourites [b, a] with nodes a, b yields [b, a].
            for (int i = 0; i < LanriNex.AppState.Favorites.Commands.Count; i++)
            {
                foreach(var j in _items)
                {
                    if((j.tag as MenuCommand).Feature.默认命令 == LanriNex.AppState.Favorites.Commands[i])
                    {
                        _list.Add(j);
                        break;
                    }
                }
            }
            page.Items = _list;

            listView.init(page);
        }

        private void removeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string cmd;
            if (selected != null)
            {
                cmd = selected.Feature.默认命令;
                LanriNex.AppState.Favorites.Commands.Remove(cmd);
                LanriNex.AppState.Favorites.Save();
                // Refreshes CadMenuBuilder rather than this, so the list that is rebuilt is that
                // static instance's.
                CadMenuBuilder.list();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new CoreUI.Properties.BlankResourceManager(typeof(ItemBrowserControl).FullName, typeof(ItemBrowserControl).Assembly);
            this.listView = new CoreUI.SkyListView();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.removeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // listView
            // 
            this.listView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listView.Location = new System.Drawing.Point(0, 0);
            this.listView.Name = Resources2.StringTable.GetString2(33808);
            this.listView.scrollBar = 0d;
            this.listView.Size = new System.Drawing.Size(354, 353);
            this.listView.TabIndex = 1;
            this.listView.Text = Resources2.StringTable.GetString2(33808);
            this.listView.TimeLeft = -1L;
            this.listView.EventListView += new CoreUI.SkyListView.ListViewEventFunction(this.listView_onSkyDialogMode);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.removeToolStripMenuItem});
            this.contextMenuStrip1.Name = Resources2.StringTable.GetString2(13642);
            this.contextMenuStrip1.Size = new System.Drawing.Size(153, 48);
            // 
            // removeToolStripMenuItem
            // 
            this.removeToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject(Resources2.StringTable.GetString2(33688))));
            this.removeToolStripMenuItem.Name = Resources2.StringTable.GetString2(33748);
            this.removeToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.removeToolStripMenuItem.Text = Resources2.StringTable.GetString2(33796);
            this.removeToolStripMenuItem.Click += new System.EventHandler(this.removeToolStripMenuItem_Click);
            // 
            // ItemBrowserControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.listView);
            this.Name = Resources2.StringTable.GetString2(42600);
            this.Size = new System.Drawing.Size(354, 353);
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
