/*
 * Window that hosts a buy view filling its whole client area inside a grey panel; the constructor
 * builds the controls, titles the window from the given name, then has the view load its data.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using CoreUI;

namespace Shop
{
    internal class BuyForm : CenForm
    {
        public BuyForm(string title_)
        {
            InitializeComponent();

            // Replaces the caption that InitializeComponent set, so it must come after that call.
            Text = title_ + Resources2.StringTable.GetString2(44908);
            buyView.appName = title_;

            // buyView exists only after InitializeComponent, and appName is assigned before this
            // refresh.
            buyView.UpdateDat();
        }

        /// <summary>
        /// Frees the designer's component container before the base form's resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region コンポーネント デザイナーで生成されたコード ////////////

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.byTermToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.resetToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.skyPanel8 = new CoreUI.SkyPanel();
            this.buyView = new LanriNex.MainUI.MainUI.Buy.BuyView();
            this.contextMenuStrip1.SuspendLayout();
            this.skyPanel8.SuspendLayout();
            this.SuspendLayout();
            //
            // contextMenuStrip1
            //
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.byTermToolStripMenuItem,
            this.resetToolStripMenuItem});
            this.contextMenuStrip1.Name = Resources2.StringTable.GetString2(10804);
            this.contextMenuStrip1.Size = new System.Drawing.Size(161, 48);
            //
            // byTermToolStripMenuItem
            //
            this.byTermToolStripMenuItem.Name = Resources2.StringTable.GetString2(44920);
            this.byTermToolStripMenuItem.Size = new System.Drawing.Size(160, 22);
            this.byTermToolStripMenuItem.Text = Resources2.StringTable.GetString2(44692);
            //
            // resetToolStripMenuItem
            //
            this.resetToolStripMenuItem.Name = Resources2.StringTable.GetString2(44966);
            this.resetToolStripMenuItem.Size = new System.Drawing.Size(160, 22);
            this.resetToolStripMenuItem.Text = Resources2.StringTable.GetString2(45018);
            //
            // skyPanel8
            //
            this.skyPanel8.ColorBK = System.Drawing.Color.FromArgb(((int)(((byte)(180)))), ((int)(((byte)(180)))), ((int)(((byte)(180)))));
            this.skyPanel8.Controls.Add(this.buyView);
            this.skyPanel8.Dock = System.Windows.Forms.DockStyle.Fill;
            this.skyPanel8.Location = new System.Drawing.Point(0, 0);
            this.skyPanel8.Name = Resources2.StringTable.GetString2(5356);
            this.skyPanel8.Size = new System.Drawing.Size(956, 762);
            this.skyPanel8.TabIndex = 20;
            //
            // buyView
            //
            this.buyView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buyView.Location = new System.Drawing.Point(0, 0);
            this.buyView.Name = Resources2.StringTable.GetString2(45036);
            this.buyView.Size = new System.Drawing.Size(956, 762);
            this.buyView.TabIndex = 2;
            //
            // BuyForm
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(956, 762);
            this.Controls.Add(this.skyPanel8);
            this.Name = Resources2.StringTable.GetString2(45056);
            this.Text = Resources2.StringTable.GetString2(45080);
            this.contextMenuStrip1.ResumeLayout(false);
            this.skyPanel8.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private IContainer components = null;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem byTermToolStripMenuItem;
        private ToolStripMenuItem resetToolStripMenuItem;
        private SkyPanel skyPanel8;
        private LanriNex.MainUI.MainUI.Buy.BuyView buyView;

        #endregion
    }
}
