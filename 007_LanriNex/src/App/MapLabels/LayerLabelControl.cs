/*
 * A WinForms control that lets the user pick a layer and a condition, and builds an AnchorConfig
 * from the boxes. A Bind method fills layerBox from the cache's data entries and subscribes to its
 * selection changes. Each change asks the cache for that layer's label entries and copies them
 * into every target combo box given at binding, adding fixed string-table entries in label or dat
 * mode. A bind method must run before any selection change or LoadAnchorConfig, because the
 * refresh reads cacheOp and targetBoxes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using CoreSYS;
using LanriNex.CADBase.Tool.ZJDraw.CuttingConf;
using RalvoDor._3输出.导航.MapForm;
using LanriNex.CADBase.Tool.ZJDraw.MapForm;

namespace App.MapLabels
{
    internal class LayerLabelControl : UserControl
    {
        /// <summary>
        /// Set only by BindLayerBoxes; every refresh queries it with layerBox.Text.
        /// </summary>
        zdCachOp cacheOp;
        /// <summary>
        /// The combo boxes that receive the selected layer's entries; all get the same list.
        /// </summary>
        ComboBox[] targetBoxes;
        /// <summary>
        /// The refresh checks isDatMode before isLabelMode when choosing the cache query; with
        /// neither set, the general query is used.
        /// </summary>
        private Boolean isLabelMode = false;
        Boolean isDatMode = false;
        /// <summary>
        /// Non-null only while a browse form is open, so refreshes also reload that form.
        /// </summary>
        LabBrowseForm labBrowseForm;
        private IContainer components;
        private CoreUI.SkyTitlePanel titlePanel;
        private Label layerLabel;
        private ComboBox conditionBox;
        private Label conditionLabel;
        private ComboBox levelBox;
        private Label levelLabel;
        private CoreUI.Cons.baseCon.HelpButtion levelHelpButton;
        private CoreUI.Cons.baseCon.HelpButtion layerHelpButton;
        private CoreUI.Cons.baseCon.HelpButtion conditionHelpButton;
        private Button browseButton;
        public ComboBox layerBox;

        /// <summary>
        /// Items are appended without clearing, and the handler is subscribed on each call. A
        /// second call therefore lists every layer twice and refreshes twice per change.
        /// </summary>
        public void BindLayerBoxes(zdCachOp a, params ComboBox[] zdBoxs)
        {
            cacheOp = a;
            targetBoxes = zdBoxs;
            List<String> layers = new List<string>();
            foreach (zdCachDat item in a.dats)
            {
                layers.Add(item.layer);
            }
            foreach (String item in layers)
            {
                layerBox.Items.Add(item);
            }
            layerBox.SelectedIndexChanged += layerBox_SelectedIndexChanged;
        }

        public void BindLayersDatMode(zdCachOp a, params ComboBox[] zdBoxs)
        {
            // Adding items does not select one, so no refresh runs before the mode flag is set.
            BindLayerBoxes(a, zdBoxs);
            isDatMode = true;
        }

        public void BindLayersLabelMode(zdCachOp a, params ComboBox[] zdBoxs)
        {
            BindLayerBoxes(a, zdBoxs);
            isLabelMode = true;
        }

        /// <summary>
        /// Picks the mode-specific query. If it returns entries, label mode appends one extra
        /// string-table entry at the end. If it returns none, a mode-specific prefix is placed
        /// before the general query's entries. Example: dat mode, the specific query empty, the
        /// general query returning 3 entries, gives 5 prefix strings plus 3 entries, 8 items.
        /// </summary>
        private void layerBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            List<Object> labs = null;
            if (isDatMode)
            {
                labs = cacheOp.GetLayerLabsForObjListForJZD(layerBox.Text);
            }
            else if (isLabelMode)
            {
                labs = cacheOp.GetLayerLabsForObjListForJZX(layerBox.Text);
            }
            else
            {
                labs = cacheOp.GetLayerLabsForObjList(layerBox.Text);
            }
            // Stays empty when the specific query found entries, and also on the empty path when
            // neither mode is set. It is passed to the browse form as is.
            List<String> remarks = new List<string>();
            if (labs.Count != 0)
            {
                if (isLabelMode)
                {
                    labs.Add(Resources2.StringTable.GetString2(56304));
                }
            }
            else
            {
                if (isLabelMode)
                {
                    remarks = new List<string>()
                    {
                        Resources2.StringTable.GetString2(56164),
                        Resources2.StringTable.GetString2(56190),
                        Resources2.StringTable.GetString2(56206),
                        Resources2.StringTable.GetString2(56222),
                        Resources2.StringTable.GetString2(56238),
                        Resources2.StringTable.GetString2(56254),
                        Resources2.StringTable.GetString2(56272),
                        Resources2.StringTable.GetString2(56290),
                        Resources2.StringTable.GetString2(56304),
                        Resources2.StringTable.GetString2(56326),
                        Resources2.StringTable.GetString2(56344),
                        Resources2.StringTable.GetString2(56358),
                        Resources2.StringTable.GetString2(56376),
                        Resources2.StringTable.GetString2(56390),
                        Resources2.StringTable.GetString2(56408)
                    };
                }
                if (isDatMode)
                {
                    remarks = new List<string>()
                    {
                        Resources2.StringTable.GetString2(56164),
                        Resources2.StringTable.GetString2(56426),
                        Resources2.StringTable.GetString2(56438),
                        Resources2.StringTable.GetString2(56450),
                        Resources2.StringTable.GetString2(56390)
                    };
                }
                // A new list replaces the empty result, so the prefix strings come before the
                // cache entries.
                labs = new List<object>();
                foreach (String item in remarks)
                {
                    labs.Add(item);
                }
                labs.AddRange(cacheOp.GetLayerLabsForObjList(layerBox.Text));
            }
            // Each target box is cleared first, so earlier entries never stay behind.
            foreach (ComboBox zdBox in targetBoxes)
            {
                zdBox.Items.Clear();
                zdBox.Items.AddRange(labs.ToArray());
            }
            if ((Object)labBrowseForm != null)
            {
                // The browse form is fed the layer's data object plus remarks, matching what the
                // target boxes just got.
                zdCachDat datJ = cacheOp.GetLayerDatLabOpObject(layerBox.Text);
                labBrowseForm.labView1.LoadLab(datJ, false, true, false, remarks);
            }
        }

        /// <summary>
        /// Returns true only when layerBox and conditionBox pass BoxSelector.isBoxSel and levelBox
        /// passes con是否为小数. levelBox is checked even though it is hidden.
        /// </summary>
        public Boolean ValidateInput()
        {
            if (BoxSelector.isBoxSel(layerBox, true))
            {
                if (BoxSelector.isBoxSel(conditionBox, true))
                {
                    if (!BoxSelector.con是否为小数(levelBox))
                    {
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }

        public AnchorConfig BuildAnchorConfig()
        {
            AnchorConfig a = new AnchorConfig();
            // If the text does not parse, TryParse leaves 压盖级别 at 0.
            Double.TryParse(levelBox.Text, out a.压盖级别);
            a.Y偏移 = 0;
            a.作用图层 = layerBox.Text;
            a.生效条件 = conditionBox.Text;
            return a;
        }

        public void LoadAnchorConfig(AnchorConfig a)
        {
            levelBox.Text = a.压盖级别.ToString();
            conditionBox.Text = a.生效条件;
            layerBox.Text = a.作用图层;
            // Replays the refresh directly, so the target boxes match the loaded layer even when
            // setting the text raised no selection event.
            layerBox_SelectedIndexChanged(null, null);
        }

        private void browseButton_Click(object sender, EventArgs e)
        {
            // Each click creates a new form and overwrites the field. The form is placed against
            // the parent's right edge and given the parent's height.
            labBrowseForm = new LabBrowseForm();
            labBrowseForm.Show(this.ParentForm);
            labBrowseForm.Location = new Point(this.ParentForm.Location.X + this.ParentForm.Width, this.ParentForm.Location.Y);
            labBrowseForm.Size = new Size(labBrowseForm.Size.Width, this.ParentForm.Height);
            labBrowseForm.Shown += labBrowseForm_Shown;
        }

        private void labBrowseForm_Shown(object sender, EventArgs e)
        {
            // Closed is hooked only once the form is shown. The refresh then loads the current
            // layer into it.
            labBrowseForm.Closed += labBrowseForm_Closed;
            layerBox_SelectedIndexChanged(null, null);
        }

        private void labBrowseForm_Closed(object sender, EventArgs e)
        {
            // Clearing the field stops later refreshes from reloading a closed form.
            labBrowseForm = null;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
            return;
        }

        public LayerLabelControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The level label, box and help button are created hidden. levelBox still gets default
        /// text, which ValidateInput and BuildAnchorConfig read.
        /// </summary>
        private void InitializeComponent()
        {
            this.titlePanel = new CoreUI.SkyTitlePanel();
            this.browseButton = new Button();
            this.conditionHelpButton = new CoreUI.Cons.baseCon.HelpButtion();
            this.conditionBox = new ComboBox();
            this.layerHelpButton = new CoreUI.Cons.baseCon.HelpButtion();
            this.layerBox = new ComboBox();
            this.levelHelpButton = new CoreUI.Cons.baseCon.HelpButtion();
            this.levelBox = new ComboBox();
            this.levelLabel = new Label();
            this.conditionLabel = new Label();
            this.layerLabel = new Label();
            this.titlePanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // titlePanel
            // 
            this.titlePanel.aliType = CoreUI.AliType.中;
            this.titlePanel.AllCon = null;
            this.titlePanel.BodyNoBackColor = false;
            this.titlePanel.Controls.Add(this.browseButton);
            this.titlePanel.Controls.Add(this.conditionHelpButton);
            this.titlePanel.Controls.Add(this.layerHelpButton);
            this.titlePanel.Controls.Add(this.levelHelpButton);
            this.titlePanel.Controls.Add(this.levelBox);
            this.titlePanel.Controls.Add(this.conditionBox);
            this.titlePanel.Controls.Add(this.layerBox);
            this.titlePanel.Controls.Add(this.levelLabel);
            this.titlePanel.Controls.Add(this.conditionLabel);
            this.titlePanel.Controls.Add(this.layerLabel);
            this.titlePanel.direction = CoreUI.Direction.横向;
            this.titlePanel.Dock = DockStyle.Fill;
            this.titlePanel.Location = new Point(0, 0);
            this.titlePanel.Name = Resources2.StringTable.GetString2(5264);
            this.titlePanel.Size = new Size(394, 203);
            this.titlePanel.TabIndex = 70;
            this.titlePanel.TitleHeight = 25;
            this.titlePanel.TitleText = Resources2.StringTable.GetString2(56470);
            this.titlePanel.内容填充颜色 = Color.FromArgb(250, 250, 250);
            this.titlePanel.字体颜色 = Color.FromArgb(0, 0, 0);
            this.titlePanel.是否自动颜色 = false;
            this.titlePanel.标题填充颜色 = Color.FromArgb(230, 230, 230);
            this.titlePanel.边框颜色 = Color.FromArgb(180, 180, 180);
            // 
            // browseButton
            // 
            this.browseButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.browseButton.Location = new Point(290, 30);
            this.browseButton.Name = Resources2.StringTable.GetString2(3574);
            this.browseButton.Size = new Size(74, 23);
            this.browseButton.TabIndex = 91;
            this.browseButton.Text = Resources2.StringTable.GetString2(56478);
            this.browseButton.UseVisualStyleBackColor = true;
            this.browseButton.Click += new EventHandler(this.browseButton_Click);
            // 
            // conditionHelpButton
            // 
            this.conditionHelpButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.conditionHelpButton.BackColor = Color.FromArgb(250, 250, 250);
            this.conditionHelpButton.Cursor = Cursors.Hand;
            this.conditionHelpButton.HelpCon = this.conditionBox;
            this.conditionHelpButton.HelpText = Resources2.StringTable.GetString2(56492);
            this.conditionHelpButton.Location = new Point(367, 58);
            this.conditionHelpButton.Name = Resources2.StringTable.GetString2(23172);
            this.conditionHelpButton.Size = new Size(24, 24);
            this.conditionHelpButton.TabIndex = 81;
            this.conditionHelpButton.Text = Resources2.StringTable.GetString2(23172);
            // 
            // conditionBox
            // 
            this.conditionBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.conditionBox.BackColor = Color.White;
            this.conditionBox.FormattingEnabled = true;
            this.conditionBox.Items.AddRange(new object[] {
                Resources2.StringTable.GetString2(24946),
                Resources2.StringTable.GetString2(56522),
                Resources2.StringTable.GetString2(56536),
                Resources2.StringTable.GetString2(24930),
                Resources2.StringTable.GetString2(24958)});
            this.conditionBox.Location = new Point(79, 61);
            this.conditionBox.Name = Resources2.StringTable.GetString2(23752);
            this.conditionBox.Size = new Size(285, 20);
            this.conditionBox.TabIndex = 76;
            this.conditionBox.Text = Resources2.StringTable.GetString2(24946);
            // 
            // layerHelpButton
            // 
            this.layerHelpButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.layerHelpButton.BackColor = Color.FromArgb(250, 250, 250);
            this.layerHelpButton.Cursor = Cursors.Hand;
            this.layerHelpButton.HelpCon = this.layerBox;
            this.layerHelpButton.HelpText = Resources2.StringTable.GetString2(56550);
            this.layerHelpButton.Location = new Point(367, 32);
            this.layerHelpButton.Name = Resources2.StringTable.GetString2(22946);
            this.layerHelpButton.Size = new Size(24, 24);
            this.layerHelpButton.TabIndex = 80;
            this.layerHelpButton.Text = Resources2.StringTable.GetString2(22946);
            // 
            // layerBox
            // 
            this.layerBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.layerBox.BackColor = Color.White;
            this.layerBox.FormattingEnabled = true;
            this.layerBox.Location = new Point(79, 32);
            this.layerBox.Name = Resources2.StringTable.GetString2(8806);
            this.layerBox.Size = new Size(205, 20);
            this.layerBox.TabIndex = 74;
            // 
            // levelHelpButton
            // 
            this.levelHelpButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.levelHelpButton.BackColor = Color.FromArgb(250, 250, 250);
            this.levelHelpButton.Cursor = Cursors.Hand;
            this.levelHelpButton.HelpCon = this.levelBox;
            this.levelHelpButton.HelpText = Resources2.StringTable.GetString2(56578);
            this.levelHelpButton.Location = new Point(367, 89);
            this.levelHelpButton.Name = Resources2.StringTable.GetString2(23048);
            this.levelHelpButton.Size = new Size(24, 24);
            this.levelHelpButton.TabIndex = 79;
            this.levelHelpButton.Text = Resources2.StringTable.GetString2(23048);
            this.levelHelpButton.Visible = false;
            // 
            // levelBox
            // 
            this.levelBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.levelBox.BackColor = Color.White;
            this.levelBox.FormattingEnabled = true;
            this.levelBox.Items.AddRange(new object[] {
                Resources2.StringTable.GetString2(9912),
                Resources2.StringTable.GetString2(9554),
                Resources2.StringTable.GetString2(24764),
                Resources2.StringTable.GetString2(10750),
                Resources2.StringTable.GetString2(24770),
                Resources2.StringTable.GetString2(24776),
                Resources2.StringTable.GetString2(24782),
                Resources2.StringTable.GetString2(24788),
                Resources2.StringTable.GetString2(24794),
                Resources2.StringTable.GetString2(24800)});
            this.levelBox.Location = new Point(126, 90);
            this.levelBox.Name = Resources2.StringTable.GetString2(49088);
            this.levelBox.Size = new Size(238, 20);
            this.levelBox.TabIndex = 78;
            this.levelBox.Text = Resources2.StringTable.GetString2(56700);
            this.levelBox.Visible = false;
            // 
            // levelLabel
            // 
            this.levelLabel.AutoSize = true;
            this.levelLabel.BackColor = Color.FromArgb(250, 250, 250);
            this.levelLabel.Location = new Point(5, 93);
            this.levelLabel.Name = Resources2.StringTable.GetString2(3424);
            this.levelLabel.Size = new Size(125, 12);
            this.levelLabel.TabIndex = 77;
            this.levelLabel.Text = Resources2.StringTable.GetString2(56708);
            this.levelLabel.Visible = false;
            // 
            // conditionLabel
            // 
            this.conditionLabel.AutoSize = true;
            this.conditionLabel.BackColor = Color.FromArgb(250, 250, 250);
            this.conditionLabel.Location = new Point(15, 65);
            this.conditionLabel.Name = Resources2.StringTable.GetString2(17220);
            this.conditionLabel.Size = new Size(65, 12);
            this.conditionLabel.TabIndex = 75;
            this.conditionLabel.Text = Resources2.StringTable.GetString2(56734);
            // 
            // layerLabel
            // 
            this.layerLabel.AutoSize = true;
            this.layerLabel.BackColor = Color.FromArgb(250, 250, 250);
            this.layerLabel.Location = new Point(15, 35);
            this.layerLabel.Name = Resources2.StringTable.GetString2(17780);
            this.layerLabel.Size = new Size(65, 12);
            this.layerLabel.TabIndex = 73;
            this.layerLabel.Text = Resources2.StringTable.GetString2(56748);
            // 
            // LayerLabelControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.titlePanel);
            this.Name = Resources2.StringTable.GetString2(56762);
            this.Size = new Size(394, 203);
            this.titlePanel.ResumeLayout(false);
            this.titlePanel.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
