/*
 * A WinForms user control that shows layer names as tick boxes inside a titled panel and turns the
 * ticked names into a CurLayers object and back. LoadLayers fills the view with names from a
 * zdCachOp. GetSelectedLayers reads the ticked names back out, and SetSelectedLayers pushes them
 * in. The view field is created in InitializeComponent, so the constructor must run it before any
 * of these methods are used.
 */
using System.Collections.Generic;
using System.Linq;
using System.Data.Common;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using CoreUI;
using System.Drawing.Drawing2D;
using RalvoDor;
using SuperExcel;
using RalvoDor._3输出.导航.MapForm;
using RalvoDor._3输出.导航.MapForm.Conf;
namespace LayerSelection
{
    class LayerSelectPanel : UserControl
    {
        private System.ComponentModel.IContainer components;
        private SuperExcel.LaySelsView layerSelsView;
        private CoreUI.SkyTitlePanel titlePanel;

        public LayerSelectPanel()
        {
            InitializeComponent();
            layerSelsView.Xnum = 2;
        }
        #region 当前图层指定
        public bool IsAvailable()
        {
            // Always true, since the panel has no state that could make it unavailable.
            return true;
        }
        public void LoadLayers(zdCachOp xmlcontrol)
        {
            // Replaces the whole name list shown in the view. A null xmlcontrol throws.
            layerSelsView.namesText = xmlcontrol.GetLayers();
        }

        //当前图层配置
        public CurLayers GetSelectedLayers()
        {
            CurLayers curLayers = new CurLayers();
            // Each call builds a new CurLayers object around the names the view reports as ticked.
            curLayers.curLayers = layerSelsView.GetSelNamesText();
            return curLayers;
        }
        /// <summary>
        /// Ticks the names that are passed in; SelCheck unticks every other name, so no earlier
        /// tick remains. A null curLayers list throws.
        /// </summary>
        public void SetSelectedLayers(CurLayers curLayers)
        {
            layerSelsView.SelCheck(true, curLayers.curLayers.ToArray());
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The view sits at y=30, just under the 29-pixel title bar. It is anchored on all four
        /// sides, so it resizes with the docked title panel.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new CoreUI.Properties.BlankResourceManager(typeof(LayerSelectPanel).FullName, typeof(LayerSelectPanel).Assembly);
            this.layerSelsView = new SuperExcel.LaySelsView();
            this.titlePanel = new CoreUI.SkyTitlePanel();
            this.titlePanel.SuspendLayout();
            this.SuspendLayout();

            this.layerSelsView.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.layerSelsView.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
            this.layerSelsView.Location = new System.Drawing.Point(1, 30);
            this.layerSelsView.Name = Resources2.StringTable.GetString2(5962);
            this.layerSelsView.names = (List<object>)resources.GetObject(Resources2.StringTable.GetString2(5990));
            this.layerSelsView.namesText = (List<string>)resources.GetObject(Resources2.StringTable.GetString2(6030));
            this.layerSelsView.Size = new System.Drawing.Size(515, 229);
            this.layerSelsView.TabIndex = 1;
            this.layerSelsView.Xnum = 2;

            this.titlePanel.aliType = CoreUI.AliType.中;
            this.titlePanel.AllCon = this.layerSelsView;
            this.titlePanel.BodyNoBackColor = false;
            this.titlePanel.Controls.Add(this.layerSelsView);
            this.titlePanel.direction = CoreUI.Direction.横向;
            this.titlePanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.titlePanel.Location = new System.Drawing.Point(0, 0);
            this.titlePanel.Name = Resources2.StringTable.GetString2(8672);
            this.titlePanel.Size = new System.Drawing.Size(517, 260);
            this.titlePanel.TabIndex = 1;
            this.titlePanel.TitleHeight = 29;
            this.titlePanel.TitleText = Resources2.StringTable.GetString2(26548);
            this.titlePanel.内容填充颜色 = System.Drawing.Color.FromArgb(250, 250, 250);
            this.titlePanel.字体颜色 = System.Drawing.Color.FromArgb(0, 0, 0);
            this.titlePanel.是否自动颜色 = false;
            this.titlePanel.标题填充颜色 = System.Drawing.Color.FromArgb(230, 230, 230);
            this.titlePanel.边框颜色 = System.Drawing.Color.FromArgb(180, 180, 180);

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.titlePanel);
            this.Name = Resources2.StringTable.GetString2(26560);
            this.Size = new System.Drawing.Size(517, 260);
            this.titlePanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
