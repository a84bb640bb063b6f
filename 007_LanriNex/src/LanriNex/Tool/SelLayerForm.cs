/*
 * Shows a modal dialog where the user ticks names from the layer table's layer names and hands
 * them back to the caller. The static helpers build the form, show it modally, then read isOK and
 * lays once it closes. The OK handler checks the selection, fills lays, sets isOK and closes the
 * form. If the form is closed any other way, isOK stays false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
namespace LanriNex.Tool

{
    public class SelLayerForm : Form
    {

        public bool isOK; public bool isOne;
        public List<string> lays = new List<string>();

        private System.ComponentModel.IContainer components;
        private CoreUI.SkyTitlePanel supPanel;
        private Button btn_ok;
        private SuperExcel.LaySelsViewTitle layView;

        public SelLayerForm(string title, bool isOne,List<string> selLayerName = null)
        {
            InitializeComponent();
            // Replaces whatever names InitializeComponent loaded from resources with the layer
            // table's current names.
            layView.namesText = LanveRix.CadUtil.TabOps.layer.layerNames.ToList();
            if (selLayerName != null)
            {
                layView.SelCheck(true, selLayerName.ToArray());
            }
            supPanel.TitleText = title; this.isOne=isOne;
        }

        //选择图层
        public static List<string> SelLayers(string title,List<string> selLayerName=null)
        {
            SelLayerForm form = new SelLayerForm(title, false,selLayerName);
            form.ShowDialog();
            if (form.isOK) { return form.lays; }
            else
            {
                // Null here tells the caller the dialog was not confirmed, while SelLayerOne
                // returns an empty string instead.
                return null;
            }
        }

        //选择图层
        public static string SelLayerOne(string title)
        {
            SelLayerForm form = new SelLayerForm(title, true);
            form.ShowDialog();
            if (form.isOK && form.lays.Count > 0)
            {
                return form.lays[0];
            }
            else
            {
                return "";
            }
        }



        private void btn_ok_Click(object sender, EventArgs e)
        {
            if (layView.namesText.Count == 0) { CoreSYS.Steep.SteepShowhd(layView, "没有可选择的图层!"); return; }
            // In single mode, ticking more than one name shows a message and keeps the dialog
            // open.
            if (layView.GetSelNamesText().Count> 1&&isOne) { CoreSYS.Steep.SteepShowhd(layView, "只能选择一个图层!"); return; }
            lays = layView.GetSelNamesText().ToList();
            isOK = true;
            this.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new CoreUI.Properties.BlankResourceManager(typeof(SelLayerForm).FullName, typeof(SelLayerForm).Assembly);
            this.supPanel = new CoreUI.SkyTitlePanel();
            this.layView = new SuperExcel.LaySelsViewTitle();
            this.btn_ok = new Button();
            this.supPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // supPanel
            // 
            this.supPanel.aliType = CoreUI.AliType.Center;
            this.supPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.supPanel.Controls.Add(this.layView);
            this.supPanel.direction = CoreUI.Direction.Horizontal;
            this.supPanel.Location = new System.Drawing.Point(12, 12);
            this.supPanel.Name = "supPanel";
            this.supPanel.Size = new System.Drawing.Size(314, 150);
            this.supPanel.TabIndex = 0;
            this.supPanel.TitleHeight = 25;
            this.supPanel.TitleText = "选择图层";
            this.supPanel.内容填充颜色 = System.Drawing.Color.FromArgb(250, 250, 250);
            this.supPanel.字体颜色 = System.Drawing.Color.FromArgb(0, 0, 0);
            this.supPanel.标题填充颜色 = System.Drawing.Color.FromArgb(230, 230, 230);
            this.supPanel.边框颜色 = System.Drawing.Color.FromArgb(180, 180, 180);
            // 
            // layView
            // 
            this.layView.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.layView.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
            this.layView.Location = new System.Drawing.Point(3, 27);
            this.layView.Name = "layView";
            this.layView.names = (List<object>)resources.GetObject("layView.names");
            this.layView.namesText = (List<string>)resources.GetObject("layView.namesText");
            this.layView.Size = new System.Drawing.Size(308, 120);
            this.layView.TabIndex = 1;
            this.layView.Xnum = 5;
            // 
            // btn_ok
            // 
            this.btn_ok.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btn_ok.Location = new System.Drawing.Point(251, 172);
            this.btn_ok.Name = "btn_ok";
            this.btn_ok.Size = new System.Drawing.Size(75, 38);
            this.btn_ok.TabIndex = 1;
            this.btn_ok.Text = "确定";
            this.btn_ok.UseVisualStyleBackColor = true;
            this.btn_ok.Click += new EventHandler(this.btn_ok_Click);
            // 
            // SelLayerForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(338, 215);
            this.Controls.Add(this.btn_ok);
            this.Controls.Add(this.supPanel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SelLayerForm";
            this.ShowIcon = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "选择图层";
            this.supPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
