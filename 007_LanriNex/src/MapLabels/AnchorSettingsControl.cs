/*
 * Edits one anchor configuration (draw position, X offset, layer, condition and level) in a
 * WinForms control. A caller first binds a zdCachOp cache and a set of target combo boxes through
 * one of the three Bind methods. Choosing a layer then refills every target box with that layer's
 * labels, and the cache query used depends on the bound mode. ValidateInputs is meant to run
 * before BuildAnchorConfig, which reads the boxes into an AnchorConfig; ApplyAnchorConfig writes
 * one back and refreshes the label lists.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CoreSYS;
using CoreUI;
using CoreUI.Cons.baseCon;
using RalvoDor._3输出.导航.MapForm;
using LanriNex.CADBase.Tool.ZJDraw.CuttingConf;
using LanriNex.CADBase.Tool.ZJDraw.MapForm;
namespace MapLabels;

internal class AnchorSettingsControl : UserControl
{
	/// <summary>
	/// Set by BindCacheToBoxes; OnLayerSelectedIndexChanged dereferences it, so binding must come
	/// before any layer change or ApplyAnchorConfig.
	/// </summary>
	private zdCachOp cacheOp;

	private ComboBox[] targetBoxes;

	private bool labelMode;

	/// <summary>
	/// If both mode flags are set, jzdMode decides the cache query and its presets replace the
	/// labelMode ones.
	/// </summary>
	private bool jzdMode;

	private LabBrowseForm labBrowseForm;

	private IContainer components;

	private SkyTitlePanel titlePanel;

	private ComboBox offsetXComboBox;

	private ComboBox positionComboBox;

	private Label offsetXLabel;

	private Label positionLabel;

	private ComboBox layerComboBox;

	private Label layerLabel;

	private ComboBox conditionComboBox;

	private Label conditionLabel;

	private ComboBox levelComboBox;

	private Label noteLabel;

	private HelpButtion levelHelpButton;

	private HelpButtion layerHelpButton;

	private HelpButtion conditionHelpButton;

	private HelpButtion positionHelpButton;

	private HelpButtion offsetXHelpButton;

	private Button advancedEditButton;

	public AnchorSettingsControl()
	{
		InitializeComponent();
	}

	/// <summary>
	/// Adds one layer item per cached dat, in cache order, keeping duplicates; existing items are
	/// not cleared.
	/// </summary>
	public void BindCacheToBoxes(zdCachOp cache, params ComboBox[] zdBoxs)
	{
		cacheOp = cache;
		targetBoxes = zdBoxs;
		List<string> layers = new List<string>();
		foreach (zdCachDat dat in cache.dats)
		{
			layers.Add(dat.layer);
		}
		foreach (string layer in layers)
		{
			layerComboBox.Items.Add(layer);
		}
		layerComboBox.SelectedIndexChanged += OnLayerSelectedIndexChanged;
	}

	public void BindCacheForJzd(zdCachOp cache, params ComboBox[] zdBoxs)
	{
		BindCacheToBoxes(cache, zdBoxs);
		jzdMode = true;
	}

	public void BindCacheAsLabels(zdCachOp cache, params ComboBox[] zdBoxs)
	{
		BindCacheToBoxes(cache, zdBoxs);
		labelMode = true;
	}

	private void OnLayerSelectedIndexChanged(object sender, EventArgs e)
	{
		List<object> list;
		if (jzdMode)
		{
			list = cacheOp.GetLayerLabsForObjListForJZD(layerComboBox.Text);
		}
		else if (labelMode)
		{
			list = cacheOp.GetLayerLabsForObjListForJZX(layerComboBox.Text);
		}
		else
		{
			list = cacheOp.GetLayerLabsForObjList(layerComboBox.Text);
		}
		List<string> presets = new List<string>();
		// With no cached labels for the layer, the mode's preset labels go first, followed by the
		// general labels. presets stays empty in every other case, so LoadLab gets presets only from
		// this branch.
		if (list.Count == 0)
		{
			if (labelMode)
			{
				presets = new List<string>
				{
					"0", "编号_整数", "编号_文本", "高程H1_文本", "基础面ZBM_文本", "深度层厚HC_文本", "孔径_整数", "桩长_文本", "桩标标高_文本", "理论桩长_文本",
					"工法类型_整数", "成桩工艺_整数", "地头_整数", "设计单位_整数"
				};
			}
			if (jzdMode)
			{
				presets = new List<string> { "0", "已施工时间_文本", "已完成_文本", "已施工桩数_文本", "完成比例_文本" };
			}
			list = new List<object>();
			foreach (string item in presets)
			{
				list.Add(item);
			}
			list.AddRange(cacheOp.GetLayerLabsForObjList(layerComboBox.Text));
		}
		else if (labelMode)
		{
			// When the layer already has cached labels, labelMode appends this one extra entry
			// instead of presets.
			list.Add("桩身混凝土_文本");
		}
		// Every target box gets the same entries, replacing whatever it held.
		for (int i = 0; i < targetBoxes.Length; i++)
		{
			ComboBox box = targetBoxes[i];
			box.Items.Clear();
			box.Items.AddRange(list.ToArray());
		}
		// Non-null only while the browse form is open, because the Closed handler clears it.
		if (labBrowseForm != null)
		{
			zdCachDat dat = cacheOp.GetLayerDatLabOpObject(layerComboBox.Text);
			labBrowseForm.labView1.LoadLab(dat, false, false, true, presets);
		}
	}

	/// <summary>
	/// Checks stop at the first failing box; offset and level must parse as decimals.
	/// </summary>
	public bool ValidateInputs()
	{
		if (!BoxSelector.isBoxSel(positionComboBox, true))
		{
			return false;
		}
		if (!BoxSelector.con是否为小数(offsetXComboBox))
		{
			return false;
		}
		if (!BoxSelector.isBoxSel(layerComboBox, true))
		{
			return false;
		}
		if (!BoxSelector.isBoxSel(conditionComboBox, true))
		{
			return false;
		}
		if (!BoxSelector.con是否为小数(levelComboBox))
		{
			return false;
		}
		return true;
	}

	public AnchorConfig BuildAnchorConfig()
	{
		AnchorConfig anchorConfig = new AnchorConfig();
		anchorConfig.绘制位置 = positionComboBox.Text;
		// A failed parse leaves the field at 0, for example "2.5" gives 2.5 but "abc" gives 0; Y偏移
		// is always 0.
		double.TryParse(offsetXComboBox.Text, out anchorConfig.X偏移);
		anchorConfig.Y偏移 = 0d;
		anchorConfig.作用图层 = layerComboBox.Text;
		anchorConfig.生效条件 = conditionComboBox.Text;
		double.TryParse(levelComboBox.Text, out anchorConfig.压盖级别);
		return anchorConfig;
	}

	public void ApplyAnchorConfig(AnchorConfig config)
	{
		positionComboBox.Text = config.绘制位置;
		offsetXComboBox.Text = config.X偏移.ToString();
		layerComboBox.Text = config.作用图层;
		conditionComboBox.Text = config.生效条件;
		levelComboBox.Text = config.压盖级别.ToString();
		// Called directly with null arguments so the target boxes follow the applied layer; the
		// handler never reads sender or e.
		OnLayerSelectedIndexChanged(null, null);
	}

	private void OnAdvancedEditClick(object sender, EventArgs e)
	{
		// Each click creates a new form, docked to the parent's right edge with the parent's
		// height: a parent at (100,50) with width 400 puts it at (500,50).
		labBrowseForm = new LabBrowseForm();
		labBrowseForm.Show(ParentForm);
		Point location = ParentForm.Location;
		int x = location.X + ParentForm.Width;
		location = ParentForm.Location;
		labBrowseForm.Location = new Point(x, location.Y);
		Size size = labBrowseForm.Size;
		labBrowseForm.Size = new Size(size.Width, ParentForm.Height);
		labBrowseForm.Shown += OnLabBrowseFormShown;
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	/// <summary>
	/// levelComboBox, its help button and noteLabel are hidden here, yet ValidateInputs still
	/// checks levelComboBox, whose default text "0" passes.
	/// </summary>
	private void InitializeComponent()
	{
		titlePanel = new SkyTitlePanel();
		advancedEditButton = new Button();
		offsetXHelpButton = new HelpButtion();
		offsetXComboBox = new ComboBox();
		positionHelpButton = new HelpButtion();
		positionComboBox = new ComboBox();
		conditionHelpButton = new HelpButtion();
		conditionComboBox = new ComboBox();
		layerHelpButton = new HelpButtion();
		layerComboBox = new ComboBox();
		levelHelpButton = new HelpButtion();
		levelComboBox = new ComboBox();
		noteLabel = new Label();
		conditionLabel = new Label();
		layerLabel = new Label();
		offsetXLabel = new Label();
		positionLabel = new Label();
		titlePanel.SuspendLayout();
		SuspendLayout();
		titlePanel.aliType = AliType.中;
		titlePanel.AllCon = null;
		titlePanel.BodyNoBackColor = false;
		titlePanel.Controls.Add(advancedEditButton);
		titlePanel.Controls.Add(offsetXHelpButton);
		titlePanel.Controls.Add(positionHelpButton);
		titlePanel.Controls.Add(conditionHelpButton);
		titlePanel.Controls.Add(layerHelpButton);
		titlePanel.Controls.Add(levelHelpButton);
		titlePanel.Controls.Add(levelComboBox);
		titlePanel.Controls.Add(conditionComboBox);
		titlePanel.Controls.Add(layerComboBox);
		titlePanel.Controls.Add(positionComboBox);
		titlePanel.Controls.Add(offsetXComboBox);
		titlePanel.Controls.Add(noteLabel);
		titlePanel.Controls.Add(conditionLabel);
		titlePanel.Controls.Add(layerLabel);
		titlePanel.Controls.Add(offsetXLabel);
		titlePanel.Controls.Add(positionLabel);
		titlePanel.direction = Direction.纵向;
		titlePanel.Dock = DockStyle.Fill;
		titlePanel.Location = new Point(0, 0);
		titlePanel.Name = "skyTitlePanel1";
		titlePanel.Size = new Size(394, 203);
		titlePanel.TabIndex = 70;
		titlePanel.TitleHeight = 25;
		titlePanel.TitleText = "-";
		titlePanel.内容填充颜色 = Color.FromArgb(250, 250, 250);
		titlePanel.字体颜色 = Color.FromArgb(0, 0, 0);
		titlePanel.是否自动颜色 = false;
		titlePanel.标题填充颜色 = Color.FromArgb(230, 230, 230);
		titlePanel.边框颜色 = Color.FromArgb(180, 180, 180);
		advancedEditButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
		advancedEditButton.Location = new Point(290, 30);
		advancedEditButton.Name = "button1";
		advancedEditButton.Size = new Size(74, 23);
		advancedEditButton.TabIndex = 90;
		advancedEditButton.Text = "高级编辑";
		advancedEditButton.UseVisualStyleBackColor = true;
		advancedEditButton.Click += OnAdvancedEditClick;
		offsetXHelpButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
		offsetXHelpButton.BackColor = Color.FromArgb(250, 250, 250);
		offsetXHelpButton.Cursor = Cursors.Hand;
		offsetXHelpButton.HelpCon = offsetXComboBox;
		offsetXHelpButton.HelpText = "锚点在X方向上的偏移量";
		offsetXHelpButton.Location = new Point(367, 115);
		offsetXHelpButton.Name = "helpButtion7";
		offsetXHelpButton.Size = new Size(24, 24);
		offsetXHelpButton.TabIndex = 84;
		offsetXHelpButton.Text = "helpButtion7";
		offsetXComboBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
		offsetXComboBox.BackColor = Color.White;
		offsetXComboBox.FormattingEnabled = true;
		offsetXComboBox.Items.AddRange(new object[9] { "1", "2", "3", "4", "5", "6", "7", "8", "9" });
		offsetXComboBox.Location = new Point(79, 118);
		offsetXComboBox.Name = "comboBox2";
		offsetXComboBox.Size = new Size(285, 20);
		offsetXComboBox.TabIndex = 67;
		offsetXComboBox.Text = "0";
		positionHelpButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
		positionHelpButton.BackColor = Color.FromArgb(250, 250, 250);
		positionHelpButton.Cursor = Cursors.Hand;
		positionHelpButton.HelpCon = positionComboBox;
		positionHelpButton.HelpText = "如果绘制锚点和文字方向相同时，锚点上下两侧压盖，反之，锚点四周压盖";
		positionHelpButton.Location = new Point(367, 90);
		positionHelpButton.Name = "helpButtion5";
		positionHelpButton.Size = new Size(24, 24);
		positionHelpButton.TabIndex = 83;
		positionHelpButton.Text = "helpButtion5";
		positionComboBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
		positionComboBox.BackColor = Color.White;
		positionComboBox.FormattingEnabled = true;
		positionComboBox.Items.AddRange(new object[2] { "上方", "下方" });
		positionComboBox.Location = new Point(79, 90);
		positionComboBox.Name = "comboBox_绘制位置";
		positionComboBox.Size = new Size(285, 20);
		positionComboBox.TabIndex = 20;
		positionComboBox.Text = "居中";
		conditionHelpButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
		conditionHelpButton.BackColor = Color.FromArgb(250, 250, 250);
		conditionHelpButton.Cursor = Cursors.Hand;
		conditionHelpButton.HelpCon = conditionComboBox;
		conditionHelpButton.HelpText = "三个属性不为空且同时满足这些条件时将绘制锚点";
		conditionHelpButton.Location = new Point(367, 58);
		conditionHelpButton.Name = "helpButtion4";
		conditionHelpButton.Size = new Size(24, 24);
		conditionHelpButton.TabIndex = 81;
		conditionHelpButton.Text = "helpButtion4";
		conditionComboBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
		conditionComboBox.BackColor = Color.White;
		conditionComboBox.FormattingEnabled = true;
		conditionComboBox.Items.AddRange(new object[5] { "1=1", "条件1=条件2", "条件1=<>", "条件1>条件2", "条件1<条件2" });
		conditionComboBox.Location = new Point(79, 61);
		conditionComboBox.Name = "comboBox7";
		conditionComboBox.Size = new Size(285, 20);
		conditionComboBox.TabIndex = 76;
		conditionComboBox.Text = "1=1";
		layerHelpButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
		layerHelpButton.BackColor = Color.FromArgb(250, 250, 250);
		layerHelpButton.Cursor = Cursors.Hand;
		layerHelpButton.HelpCon = layerComboBox;
		layerHelpButton.HelpText = "绘制图层，留空时默认与当前激活图层相同";
		layerHelpButton.Location = new Point(367, 32);
		layerHelpButton.Name = "helpButtion2";
		layerHelpButton.Size = new Size(24, 24);
		layerHelpButton.TabIndex = 80;
		layerHelpButton.Text = "helpButtion2";
		layerComboBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
		layerComboBox.BackColor = Color.White;
		layerComboBox.FormattingEnabled = true;
		layerComboBox.Location = new Point(79, 32);
		layerComboBox.Name = "comboBox_绘制图层";
		layerComboBox.Size = new Size(205, 20);
		layerComboBox.TabIndex = 74;
		levelHelpButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
		levelHelpButton.BackColor = Color.FromArgb(250, 250, 250);
		levelHelpButton.Cursor = Cursors.Hand;
		levelHelpButton.HelpCon = levelComboBox;
		levelHelpButton.HelpText = "当与其他图层发生压盖时，会通过压盖级别来提升或降低绘制优先级来实现压盖规则";
		levelHelpButton.Location = new Point(367, 145);
		levelHelpButton.Name = "helpButtion3";
		levelHelpButton.Size = new Size(24, 24);
		levelHelpButton.TabIndex = 79;
		levelHelpButton.Text = "helpButtion3";
		levelHelpButton.Visible = false;
		levelComboBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
		levelComboBox.BackColor = Color.White;
		levelComboBox.FormattingEnabled = true;
		levelComboBox.Items.AddRange(new object[10] { "0", "1", "2", "3", "4", "5", "6", "7", "8", "9" });
		levelComboBox.Location = new Point(128, 146);
		levelComboBox.Name = "textBox_层次";
		levelComboBox.Size = new Size(236, 20);
		levelComboBox.TabIndex = 78;
		levelComboBox.Text = "0";
		levelComboBox.Visible = false;
		noteLabel.AutoSize = true;
		noteLabel.BackColor = Color.FromArgb(250, 250, 250);
		noteLabel.Location = new Point(5, 149);
		noteLabel.Name = "ttta1";
		noteLabel.Size = new Size(125, 12);
		noteLabel.TabIndex = 77;
		noteLabel.Text = "该配置仅在压灌模式下生效！";
		noteLabel.Visible = false;
		conditionLabel.AutoSize = true;
		conditionLabel.BackColor = Color.FromArgb(250, 250, 250);
		conditionLabel.Location = new Point(15, 65);
		conditionLabel.Name = "label1";
		conditionLabel.Size = new Size(65, 12);
		conditionLabel.TabIndex = 75;
		conditionLabel.Text = "生效压盖图层";
		layerLabel.AutoSize = true;
		layerLabel.BackColor = Color.FromArgb(250, 250, 250);
		layerLabel.Location = new Point(15, 35);
		layerLabel.Name = "label2";
		layerLabel.Size = new Size(65, 12);
		layerLabel.TabIndex = 73;
		layerLabel.Text = "绘制图层";
		offsetXLabel.AutoSize = true;
		offsetXLabel.BackColor = Color.FromArgb(250, 250, 250);
		offsetXLabel.Location = new Point(15, 121);
		offsetXLabel.Name = "label_层次";
		offsetXLabel.Size = new Size(65, 12);
		offsetXLabel.TabIndex = 66;
		offsetXLabel.Text = "压盖级别";
		positionLabel.AutoSize = true;
		positionLabel.BackColor = Color.FromArgb(250, 250, 250);
		positionLabel.Location = new Point(15, 93);
		positionLabel.Name = "label3";
		positionLabel.Size = new Size(65, 12);
		positionLabel.TabIndex = 2;
		positionLabel.Text = "绘制位置X偏移";
		AutoScaleDimensions = new SizeF(6f, 12f);
		AutoScaleMode = AutoScaleMode.Font;
		Controls.Add(titlePanel);
		Name = "AnchorPointConfigPanel";
		Size = new Size(394, 203);
		titlePanel.ResumeLayout(false);
		titlePanel.PerformLayout();
		ResumeLayout(false);
	}

	/// <summary>
	/// Runs once the form is first displayed: it hooks Closed, then loads the current layer's
	/// labels into the form.
	/// </summary>
	private void OnLabBrowseFormShown(object sender, EventArgs e)
	{
		labBrowseForm.Closed += OnLabBrowseFormClosed;
		OnLayerSelectedIndexChanged(null, null);
	}

	private void OnLabBrowseFormClosed(object sender, EventArgs e)
	{
		labBrowseForm = null;
	}
}
