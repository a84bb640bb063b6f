/*
 * Builds a window that lays out every FontAwesome icon as menu items across side-by-side list
 * views sized to the screen's working area. The constructor creates the list, applies the form
 * settings, then fills the columns before hooking FormClosed. On close, each list view created by
 * InitPage is handed to ConMove.m.DelCon, including columns that were removed from Controls.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using CoreSYS;
using RalvoDor;

namespace CoreUI
{
    public class SelectIcoForm: SkyFormBase
    {
        /// <summary>
        /// Holds every column list view in creation order, so index i matches page i in InitPage.
        /// </summary>
        List<SkyListView> TabPageS;
        private System.ComponentModel.IContainer components = null;

        public SelectIcoForm()
        {
            TabPageS = new List<SkyListView>();
            InitializeComponent();
            InitPage();
            FormClosed += SelectIcoForm_FormClosed;
        }

        private void SelectIcoForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            foreach (SkyListView tabPage in TabPageS)
            {
                ConMove.m.DelCon(tabPage);
            }
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // SelectIcoForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(756, 501);
            this.BackColor = System.Drawing.Color.White;
            this.Name = "SelectIcoForm";
            this.Text = "选择图标";
            this.tabConX1.Location = new System.Drawing.Point(6, 30);
            this.tabConX1.Size = new System.Drawing.Size(516, 0);
            this.ResumeLayout(false);
        }

        private void InitPage()
        {
            Rectangle area = Screen.GetWorkingArea(this);
            // Number of columns, allowing 48 pixels each after an 8-pixel margin; e.g. width 1928
            // gives 1920 / 48 = 40 columns.
            int pageWidth = (area.Width - 8) / 48;
            int pageHeight = area.Height; // 每个页面的高度
            // Actual column width; with width 1928 and 40 columns this is 48 pixels.
            int linePerWidth = area.Width / pageWidth;

            for (int i = 0; i < pageWidth; i++)
            {
                SkyListView tabPage = new SkyListView();
                tabPage.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Top;
                // Columns sit edge to edge from a 4-pixel left offset, below a 32-pixel top band.
                tabPage.Location = new Point(linePerWidth * i + 4, 32);
                tabPage.scrollBar = 0;
                tabPage.Size = new Size(linePerWidth, pageHeight - 32);
                TabPageS.Add(tabPage);
                Controls.Add(tabPage);
            }

            // Icons per column, rounded up by adding one; e.g. 700 icons over 40 columns gives 700
            // / 40 + 1 = 18.
            int pageCount = FontAwesome.TypeDict.Count / pageWidth + 1;

            List<ItemPage> IPL = new List<ItemPage>();
            for (int i = 0; i < pageWidth; i++)
            {
                IPL.Add(new ItemPage($"{i + 1}"));
            }

            int j = 0;            

            foreach (var icon in FontAwesome.TypeDict)
            {
                // Fills columns in dictionary order; with 18 per column, icon 699 lands in column
                // 38, and any index past the end is clamped to the last column.
                int index = j / pageCount;
                if (index >= IPL.Count)
                {
                    index = IPL.Count - 1;
                }

                string name = icon.Key;
                ItemBase itemBase = new ItemBase(name, ItemType.菜单项, 0, "");
                // The dictionary value is cast to a char, and that single character becomes the
                // item's icon text.
                itemBase.ico = ((char)icon.Value).ToString();
                IPL[index].Items.Add(itemBase);

                j++;
            }

            for (int i = 0; i < pageWidth; i++)
            {
                // Columns left without icons, such as column 39 in the example above, are taken
                // off the form instead of being initialised.
                if (IPL[i].Items.Count == 0)
                {
                    Controls.Remove(TabPageS[i]);
                }
                else
                {
                    TabPageS[i].init(IPL[i]);
                }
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
    }
}
